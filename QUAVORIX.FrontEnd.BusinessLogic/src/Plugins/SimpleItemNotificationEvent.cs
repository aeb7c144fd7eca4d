namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// Notification about a transaction item.
    /// </summary>
    public delegate void SimpleItemNotificationEvent(TransItem item);
}
