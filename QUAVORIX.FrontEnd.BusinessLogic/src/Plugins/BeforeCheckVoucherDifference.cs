/*
 * The handler may change ref askDifference and abortOperation for the given transaction.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void BeforeCheckVoucherDifference(Transaction transaction, ref bool askDifference, ref bool abortOperation);
}
