/*
 * Contracts that swap rules implement to approve an article or a menu, plus the kinds of item a
 * swap request can target.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.SwapManagement
{
#pragma warning disable 1591
    // No comments for interfaces.

    public interface IArticlePreconditions
    {
        bool ValidateArticle(TransArticle article);
    }

    public interface IMenuPreconditions
    {
        bool ValidateMenu(TransMenu menu);
    }

    public enum SwapType
    {
        Article = 0,
        Menu = 1,
        Transaction = 2,
        MenuItem = 3
    }

#pragma warning restore 1591
}
