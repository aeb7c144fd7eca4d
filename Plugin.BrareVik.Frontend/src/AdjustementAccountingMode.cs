namespace Plugin.BrareVik.Frontend
{
    /// <summary>
    /// Which feature amounts of an article are accounted on the adjustment article: all of them,
    /// only the positive ones accounted, or only the positive ones adjusted.
    /// </summary>
    public enum AdjustementAccountingMode
    {
        All,
        AccountOnlyPositive,
        AdjustOnlyPositive
    }
}
