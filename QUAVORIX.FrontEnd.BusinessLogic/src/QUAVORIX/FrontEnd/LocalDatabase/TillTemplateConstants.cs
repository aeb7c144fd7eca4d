namespace QUAVORIX.FrontEnd.LocalDatabase
{
    /// <summary>
    /// Values the key lookups of a till template put in their SQL: the stand-in for a missing data
    /// id and the sort ids that put the template's own keys before the keys inside popup layers.
    /// </summary>
    public enum TillTemplateConstants
    {
        TillTemplateNoDataID = 0,
        TillTemplateNoSecondaryDataID = 0,
        SortIdKeyFunctionsFirst = 1,
        SortIdPopupContentFirst = 3,
    }
}
