/*
 * Decides whether articles and menus in a transaction may be swapped for others, and performs the
 * swap. Validation runs an ordered list of precondition objects, the nested rule classes, and
 * stops at the first one that fails. SwapMenu and SwapArticle each build the replacement, put it
 * in place of the old item and notify PM.AfterSwapItem with the old and new items. Any exception
 * they meet is logged and rethrown as a non-severe SwapException with a generic message.
 */
using System;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.SwapManager;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.SwapManager
{
    /// <summary>
    /// Every SwapException thrown here passes false for IsSevere.
    /// </summary>
    public class SwapException : Exception
    {
        public bool IsSevere { get; }

        public SwapException(string message, bool isSevere) : base(message)
        {
            IsSevere = isSevere;
        }
    }
    public class SwapManager
    {
        #region Perform Actions 
        /// <summary>
        /// Frozen items are never swappable, and only articles and menus are considered; any
        /// exception counts as not swappable after it is logged.
        /// </summary>
        internal static bool IsValidForSwap(BLogic bl, TransItem selectedItem)
        {
            try
            {
                if(selectedItem.IsFrozen())
                {
                    return false;
                }
                var article = selectedItem as TransArticle;
                if (article != null)
                {
                    return IsArticleSwappable(bl, article);
                }

                var menu = selectedItem as TransMenu;
                if (menu != null)
                {
                    return IsMenuSwappable(menu);
                }

                return false;
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Uses the article rules without NotBelongToMenu, so an article inside a menu can pass.
        /// </summary>
        private static bool IsMenuItemSwappable(BLogic bl, TransArticle article)
        {
            #region Check transaction validity 
            var valid = true;
            var validate = new System.Collections.Generic.List<IArticlePreconditions>
            {
                new CanSwap(),
                new HasSwappingSet(),
                new HasNoComments(),
                new NotSentToProductionCenter(),
            };

            foreach (var v in validate)
            {
                // The &= with break stops at the first failing rule, so later rules are not
                // evaluated and their order in the list matters.
                valid &= v.ValidateArticle(bl, article);
                if (!valid)
                    break;
            }
            #endregion
            return valid;
        }

        private static bool IsArticleSwappable(BLogic bl, TransArticle article)
        {
            #region Check transaction validity 
            var valid = true;
            var validate = new System.Collections.Generic.List<IArticlePreconditions>
            {
                new CanSwap(),
                new HasSwappingSet(),
                new HasNoComments(),
                new NotSentToProductionCenter(),
                new NotBelongToMenu(),
            };

            foreach (var v in validate)
            {
                valid &= v.ValidateArticle(bl, article);
                if (!valid)
                    break;
            }
            #endregion
            return valid;
        }

        private static bool IsMenuSwappable(TransMenu menu)
        {
            #region Check transaction validity 
            var valid = true;
            var validate = new System.Collections.Generic.List<IMenuPreconditions>
            {
                new CanSwap(),
                new HasSwappingSet(),
                new HasNoPopupArticles(),
            };

            foreach (var v in validate)
            {
                valid &= v.ValidateMenu(menu);
                if (!valid)
                    break;
            }
            #endregion
            return valid;
        }

        private static bool IsTransactionSwappable(BLogic bl, Transaction transaction)
        {
            #region Check transaction validity 
            var valid = true;

            // Menus are checked before articles, and one failure ends the result as false.
            foreach (TransMenu menu in transaction.GetItems(TransItem.ItemTypes.TransMenu, true))
            {
                valid &= IsMenuSwappable(menu);
                if (!valid)
                    break;
            }

            foreach (TransArticle article in transaction.GetItems(TransItem.ItemTypes.TransArticle, true))
            {
                valid &= IsArticleSwappable(bl, article);
                if (!valid)
                    break;
            }
            #endregion
            return valid;
        }
        #endregion

        public static void SwapMenu(BLogic bl, TransMenu menu, int newMenuId)
        {
            try
            {
                var transaction = menu.OwnerTransaction;
                var newDbMenu = bl.DB.GetMenuByID(newMenuId);
                // This TransMenu is built only for the item-count comparison; the menu actually
                // added comes from AddMenu below.
                var newMenu = new TransMenu(
                                bl.DB.Counters.GetNextTransItemID(),
                                bl.DB.Till.ID,  
                                bl.CurrentOperator,
                                bl.DB.Till.ID,
                                bl,
                                transaction, 
                                newDbMenu,
                                menu.GetQuantity(bl));

                // This SwapException is caught by the handler below and replaced, so its detailed
                // message reaches only the log.
                if(!(new MatchItemsNumber(newMenu)).ValidateMenu(menu))
                    throw new SwapException("Menus '" + menu.GetDescription(bl) + "' and '" + newMenu.GetDescription(bl) + "' have different number of articles - swapping not executed", false);

                transaction.RemoveItem(menu);
                // The old menu is removed before the new one is added from the database menu.
                var result = transaction.AddMenu(bl, newDbMenu, false);
                bl.PM.AfterSwapItem(menu, result); 
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
                throw new SwapException("Swap Menu: Error occured.", false);
            }
        }

        public static void SwapArticle(BLogic bl, TransArticle article, int newArticleID, TransItem newOwner = null)
        {
            try
            {
                var owner = article.Owner;
                // Without a new owner the replacement stays with the article's current owner.
                if (newOwner == null)
                {
                    newOwner = owner;
                }
                var transaction = article.OwnerTransaction;
                var result = transaction.CreateTransArticle(bl, newOwner, newArticleID);
                // The replacement article takes over the old article's quantity.
                result.SetQuantity(bl, article.GetQuantity(bl));

                // When the owner type is unchanged, the replacement goes into the old article's
                // position, which is read before the removal; otherwise it is appended.
                if (owner.GetType() != newOwner.GetType())
                {
                    newOwner.AddItemNoCheck(bl, result);
                }
                else
                {
                    newOwner.InsertItem(bl, owner.IndexOf(article), result);
                }
                owner.RemoveItem(article);

                // The old article's child items are moved onto the replacement.
                foreach (TransItem itm in article.GetItems(typeof(TransItem), false))
                {
                    result.AddItemNoCheck(bl, itm);
                }

                bl.PM.AfterSwapItem(article, result);
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
                throw new SwapException("Swap Article: Error occured.", false);
            }
        }

        

        #region Validation rules for articles swapping 
        // Validate if the article has swap code in tblArticleData keyset is nonempty
        public class HasSwappingSet : IArticlePreconditions, IMenuPreconditions
        {
            public bool ValidateArticle(BLogic bl, TransArticle article)
            { 
                return article.Data.HasSwappingSet();
            }

            public bool ValidateMenu(TransMenu menu)
            { 
                return menu.Data.HasSwappingSet();
        }
        }

        // Validate if the item is enabled for swapping
        public class CanSwap : IArticlePreconditions , IMenuPreconditions
        {
            public bool ValidateArticle(BLogic bl, TransArticle article)
            {
                return article.Data.CanSwap;
            }

            public bool ValidateMenu(TransMenu menu)
            {
                return menu.Data.CanSwap;
            }
        }

        // Article must not have comments on it
        public class HasNoComments : IArticlePreconditions , IMenuPreconditions
        {
            public bool ValidateArticle(BLogic bl, TransArticle article)
            {
                // An article with any comment item beneath it is rejected.
                return article.GetItems(typeof(TransArticleComment), true).Count == 0;
            }

            public bool ValidateMenu(TransMenu menu)
            {
                return menu.GetItems(TransItem.ItemTypes.TransArticleComment, true).Count == 0;
            }
        }

        // Checking if the article does not belong to a menu
        public class NotBelongToMenu : IArticlePreconditions
        {
            public bool ValidateArticle(BLogic bl, TransArticle article)
            {
                return !article.BelongsToMenu;
            }
        }

        // Checking if the article has not already been sent to the production center
        public class NotSentToProductionCenter : IArticlePreconditions
        {
            public bool ValidateArticle(BLogic bl, TransArticle article)
            {
                // GetCourseCalled being true means the article has already been sent, which blocks
                // the swap.
                return !article.GetCourseCalled(bl);
            }
        }

        // The number of articles must match the number of articles on the new menu
        public class MatchItemsNumber : IMenuPreconditions
        {
            private TransMenu _swapMenu;
            public MatchItemsNumber(TransMenu newMenu)
            {
                _swapMenu = newMenu;
            }

            public bool ValidateMenu(TransMenu menu)
            {
                // The menus match when both have the same number of menu items.
                return menu.GetItems(TransItem.ItemTypes.TransMenuItem, true).Count == _swapMenu.GetItems(TransItem.ItemTypes.TransMenuItem, true).Count;
            }
        }

        //The menu must not contain any article with popup
        public class HasNoPopupArticles : IMenuPreconditions
        {
            public bool ValidateMenu(TransMenu menu)
            {
                var valid = true;
                var items = menu.GetItems(TransItem.ItemTypes.TransMenuItem, true);
                foreach (TransMenuItem item in items)
                {
                    // Every menu item is visited without an early exit; any non-zero PopupID fails
                    // the menu, and a menu with no items passes.
                    valid &= item.Data.PopupID == 0;
                }
                return valid;
            }
        }
        #endregion
    }
}
