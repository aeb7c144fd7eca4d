namespace Plugin.InteractiveQSR.SharedClasses
{
    /// <summary>
    /// Where the till stands with an order: not yet registered (transaction number zero), registered
    /// but not paid, paid.
    /// </summary>
    public enum TillStatus
    {
        NotRegistered,
        NotPaid,
        Paid
    }
}
