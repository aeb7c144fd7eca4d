namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// Raised before a transaction is sent to the production centers; the handler gets a copy and an empty transaction to fill.
    /// </summary>
    public delegate void PrepareTransactionOnProductionCentersEvent(Transaction transaction, Transaction emptyTransaction);
}
