namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// This event is called before a cancellation of a transaction is done
    /// </summary>
    public delegate void BeforeCancelTransactionEvent(ref bool abortCancel);
}
