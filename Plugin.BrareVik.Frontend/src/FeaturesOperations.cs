namespace Plugin.BrareVik.Frontend
{
    /// <summary>
    /// What an article feature comment does to its article: adds an ingredient or removes one.
    /// </summary>
    public enum FeaturesOperations
    {
        Add,
        Remove
    }
}
