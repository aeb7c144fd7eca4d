namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// This event is called after after a scheduled CloseTransaction() is aborted
    /// by one of the plugins, or by the system itself because of the lack of information
    /// in the current transaction memory instance.
    /// 
    /// (by the way the problem should be checked on the conclusion of the SpoolOpenTransLoop() spooling cycle
    /// and not right after the thrown of CloseTransactionException ).
    /// one of the plugins will so be able to catch the event invoking this event, 
    /// and edit the transaction memory instance properly to finally close the transaction.
    /// </summary>
    public delegate void AbortCloseTransactionEvent(Transaction transaction, BLogic.CloseTransactionStatus status);
}
