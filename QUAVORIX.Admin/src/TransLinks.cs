namespace QUAVORIX.Admin
{
    /// <summary>
    /// The link_type of transaction_links rows (the till writes 1 for the reversal of a transaction).
    /// </summary>
    public enum TransLinks
    {
        ReversalTransaction = 1
    }
}
