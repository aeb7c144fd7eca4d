/*
 * Article change states; None is -1, outside the zero-based status range.
 */
namespace Plugin.Renranix.SharedClasses.Enums
{
    public enum ArticleStatusEnum
    {
        None=-1,
        Inserted=0,
        Update=1,
        Deleted=2
    }
}
