/*
 * The handler gets the TransItem and may set ref abortOperation.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void BeforeDeleteItemEvent(TransItem item, ref bool abortOperation);
}
