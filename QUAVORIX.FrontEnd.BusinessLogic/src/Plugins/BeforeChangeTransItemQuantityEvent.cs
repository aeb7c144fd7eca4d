/*
 * The handler gets the item and newQuantity and may set ref abortOperation.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void BeforeChangeTransItemQuantityEvent(TransItem item, decimal newQuantity, ref bool abortOperation);
}
