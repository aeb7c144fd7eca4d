namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// This event is called before invoking supplement add or delete operation
    /// </summary>
    public delegate void BeforeAddDeleteSupplementEvent(TransArticle parent, TransArticle child, ref bool abortOperation);
}
