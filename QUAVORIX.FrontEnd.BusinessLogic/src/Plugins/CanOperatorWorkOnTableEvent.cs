/*
 * The handler gets the table, operator, suspended table and showMessages, and may set ref
 * canWorkOnTable and processed.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void CanOperatorWorkOnTableEvent(DbTable table,
                DbOperator operatorDb,
                DbSuspendedTable suspendedTransaction,
                bool showMessages,
                ref bool canWorkOnTable,
                ref bool processed);
}
