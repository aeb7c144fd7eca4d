namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// This event is called before reprinting a transaction
    /// </summary>
    public delegate void BeforeReprintTransaction(Transaction transaction, BLogic.ReprintTransDocType docType, ref bool abortOperation);
}
