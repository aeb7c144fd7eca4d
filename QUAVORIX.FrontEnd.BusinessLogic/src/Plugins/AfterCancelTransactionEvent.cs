namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// This event is called when a cancellation of a transaction is done
    /// </summary>
    public delegate void AfterCancelTransactionEvent();
}
