namespace Plugin.ProfitCenters.Shared
{
    /// <summary>
    /// The promotion profit center error status, used for communication between P4W RestAPI and POS
    /// </summary>
    public enum PromotionProfitCenterError
    {
        /// <summary>
        /// Values start at 2 and are exchanged between systems, so keep the existing numbers when
        /// adding members.
        /// </summary>
        INVALID_SALES_OUTLET = 2,
        INVALID_PROFIT_CENTER = 3,
        MANDATORY_ERROR = 4
    }
}
