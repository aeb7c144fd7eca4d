namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// This event is called when cover charge is recalculated either by using ggernal method RefreshCoverCharge() or
    /// before calculating transaction total, and the number of covers changes in the meanwhile
    /// </summary>
    /// <param name="transaction">Transaction for which cover charge need to be recalculated</param>
    /// <param name="subtotal">Transaction subtotal (excluding cover charge)</param>
    /// <param name="skipStandard">Whether or not skip standard way of calculating cover charges</param>
    public delegate void BeforeRefreshCoverChargeEvent(Transaction transaction, ref decimal subTotal, ref bool skipStandard);
}
