/*
 * The handler gets the DbWithdrawalTransaction and may set ref processed.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void BeforeWithdrawalTransactionEvent(DbWithdrawalTransaction trans, ref bool processed);
}
