/*
 * Exposes an item's nullable article, menu and per-family group ids plus IsJolly; IsNull checks
 * one such id.
 */
using QUAVORIX.Core.DataClasses;
namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.ItemsActionsResolver
{
    public interface IItemSelector
    {
        int? ArticleId { get; }
        int? MenuId { get; }
        int? GetGroupId(GroupFamilyWithSubsidy family);
        bool IsNull(int? id);
        bool IsJolly { get; }
    }
}
