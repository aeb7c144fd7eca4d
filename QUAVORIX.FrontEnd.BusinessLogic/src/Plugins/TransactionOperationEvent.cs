namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// Raised before an operation on a transaction; setting interruptOperation stops it.
    /// </summary>
    public delegate void TransactionOperationEvent(Transaction transaction, ref bool interruptOperation);
}
