/*
 * Declares the swap kinds and two validation hooks: menus are checked on their own, articles
 * together with the BLogic instance, each returning a bool.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic.Result;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.SwapManager
{
    public enum SwapType { Article, Menu, Transaction }

    public interface IMenuPreconditions
    {
        bool ValidateMenu(TransMenu menu);
    }

    public interface IArticlePreconditions
    {
        bool ValidateArticle(BLogic bl, TransArticle article);
    }
}
