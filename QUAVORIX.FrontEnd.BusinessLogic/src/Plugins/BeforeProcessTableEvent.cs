/*
 * The handler gets the table and billNum and may set ref askGuests and processed.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void BeforeProcessTableEvent(DbTable table, int billNum, ref bool askGuests, ref bool processed);
}
