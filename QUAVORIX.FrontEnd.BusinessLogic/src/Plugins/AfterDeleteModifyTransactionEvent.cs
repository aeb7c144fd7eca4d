/*
 * The handler gets the transaction, its delete type and the interactive flag.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void AfterDeleteModifyTransactionEvent(Transaction transaction, TransactionResumeData.DeleteTypes deleteType, bool interactive);
}
