namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <param name="screenJoin">
    /// Indicates if we are trying to join article together in transaction list screen
    /// </param>
    /// <param name="productionCenterJoin">
    /// Indicates when articles joinable are being considered for being printed
    /// together on the same production reocipe
    /// </param>
    public delegate void CheckArticlesComparableEvent(TransArticle art1, TransArticle art2, bool screenJoin, bool productionCenterJoin, ref bool equals);
}
