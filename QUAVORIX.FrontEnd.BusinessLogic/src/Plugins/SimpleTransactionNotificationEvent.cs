namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// Notification about a transaction.
    /// </summary>
    public delegate void SimpleTransactionNotificationEvent(Transaction transaction);
}
