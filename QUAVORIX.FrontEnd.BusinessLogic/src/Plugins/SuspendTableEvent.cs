using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// Notification about a suspended table; notification is true when it came from another till.
    /// </summary>
    public delegate void SuspendTableEvent(DbSuspendedTable table, bool notification);
}
