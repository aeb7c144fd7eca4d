/*
 * The handler gets the DbWithdrawal and may set ref processed.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void BeforeWithdrawalDepositEvent(DbWithdrawal withdrawal, ref bool processed);
}
