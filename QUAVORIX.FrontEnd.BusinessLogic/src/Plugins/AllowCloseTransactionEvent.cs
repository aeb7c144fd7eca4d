namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// This event is called when some operation requires to close the transaction
    /// </summary>
    public delegate void AllowCloseTransactionEvent(Transaction transaction, ref bool proceed);
}
