namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// Notification about a suspended transaction; notification is true when it came from another till.
    /// </summary>
    public delegate void SuspendTransactionEvent(Transaction transaction, bool notification);
}
