/*
 * Exposes an article comment's DbArticleComment record as a node in the item tree.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.Promotion.Interop
{
    public interface IArticleComment : IItem
    {
        DbArticleComment Data { get; }
    }
}
