/*
 * The handler gets the transaction and newPricelevel and may set ref abortChange.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void BeforeChangePricelevel(Transaction transaction, DbPricelevel newPricelevel, ref bool abortChange);
}
