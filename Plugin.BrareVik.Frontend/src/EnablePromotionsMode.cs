namespace Plugin.BrareVik.Frontend
{
    /// <summary>
    /// How long promotions stay on once an operator enables them on a till where they are disabled.
    /// </summary>
    public enum EnablePromotionsMode
    {
        currentTransaction,
        untilLogout,
        untilRestart
    }
}
