namespace QUAVORIX.FrontEnd.DataClasses
{
    /// <summary>
    /// The key functions whose keys an operator can disable one by one (KeyStatusManager): the
    /// article keys (KeyData.KeyArticle) and the article comment keys (KeyData.KeyArticleComment),
    /// which the plug-ins ask about by that number.
    /// </summary>
    public enum KeyTypes
    {
        PluDef = 2,
        GroupDef = 29
    }
}
