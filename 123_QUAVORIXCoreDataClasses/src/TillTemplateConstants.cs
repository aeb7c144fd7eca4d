namespace QUAVORIX.Core.DataClasses
{
    /// <summary>
    /// Values the till template key queries put in place of a missing data id and use to sort the
    /// template's own keys before the popup contents.
    /// </summary>
    public enum TillTemplateConstants
    {
        TillTemplateNoDataID = -1,
        TillTemplateNoSecondaryDataID = -1,
        SortIdKeyFunctionsFirst = 1,
        SortIdPopupContentFirst = 2
    }
}
