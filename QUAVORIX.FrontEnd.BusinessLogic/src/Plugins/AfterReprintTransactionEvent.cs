namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// This event is called after reprinting a transaction
    /// </summary>
    /// <remarks>
    /// from QUAVORIX.FrontEnd.BusinessLogic.BLogic.ReprintTransaction( DbTransaction transaction, ref Transaction reprintTransaction )
    /// </remarks>
    public delegate void AfterReprintTransactionEvent(Transaction reprintTransaction);
}
