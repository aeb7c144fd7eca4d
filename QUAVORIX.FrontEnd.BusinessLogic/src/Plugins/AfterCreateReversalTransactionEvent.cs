namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// This event is called right after the creation of the transaction that reverses the previously charged one, obtained
    /// by DbTransaction.CreateReversalTransactionAndCharge(); The expected behaviour for us is that will be charged with
    /// a set of SPO Check write/void operations coming from thypical payments.
    /// </summary>
    public delegate void AfterCreateReversalTransactionEvent(Transaction reversedTransaction, Transaction originalTransaction,
        TransactionResumeData.DeleteTypes deleteType, ref bool abortOperation);
}
