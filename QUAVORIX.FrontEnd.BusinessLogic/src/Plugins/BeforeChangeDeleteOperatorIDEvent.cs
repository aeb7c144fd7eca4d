namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// This event is called before changing operator ID. (cancellation or insert operator for price change)
    /// </summary>
    public delegate void BeforeChangeDeleteOperatorIDEvent(TransItem item, int currentValue, int newValue, ref bool abortOperation);
}
