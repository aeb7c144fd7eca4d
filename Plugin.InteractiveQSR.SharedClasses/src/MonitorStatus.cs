namespace Plugin.InteractiveQSR.SharedClasses
{
    /// <summary>
    /// Kitchen progress of an order line, in the order it moves: a later status compares greater.
    /// </summary>
    public enum MonitorStatus
    {
        ToBePrepared,
        Cooking,
        Cooked,
        Prepared,
        Delivered
    }
}
