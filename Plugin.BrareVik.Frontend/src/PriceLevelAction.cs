namespace Plugin.BrareVik.Frontend
{
    /// <summary>
    /// What a price level layer does when a table is opened: nothing, force the till's price level,
    /// or force the transaction's price level.
    /// </summary>
    public enum PriceLevelAction
    {
        NoAction,
        ForceTillPriceLevel,
        ForceTransactionPriceLevel
    }
}
