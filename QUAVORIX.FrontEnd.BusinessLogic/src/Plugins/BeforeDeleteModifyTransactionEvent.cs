/*
 * The handler gets the transaction, delete type and interactive flag and may set ref
 * abortOperation.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void BeforeDeleteModifyTransactionEvent(Transaction transaction, TransactionResumeData.DeleteTypes deleteType, bool interactive, ref bool abortOperation);
}
