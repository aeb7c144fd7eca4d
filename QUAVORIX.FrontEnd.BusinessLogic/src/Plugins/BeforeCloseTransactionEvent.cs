namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// This event is called at the beginning of the method CloseTransaction
    /// </summary>
    public delegate void BeforeCloseTransactionEvent(Transaction transaction, ref bool abort);
}
