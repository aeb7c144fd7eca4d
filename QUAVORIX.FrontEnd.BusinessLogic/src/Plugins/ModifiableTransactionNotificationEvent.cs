namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// Notification carrying a transaction the handler may replace.
    /// </summary>
    public delegate void ModifiableTransactionNotificationEvent(ref Transaction transaction);
}
