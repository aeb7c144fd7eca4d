/*
 * The handler receives the DbWithdrawalTransaction as its only argument and returns nothing.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void AfterWithdrawalTransactionEvent(DbWithdrawalTransaction trans);
}
