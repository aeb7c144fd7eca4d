/*
 * Checks whether a selected transaction item can be swapped for another article or menu, and then
 * performs the swap. IsValidForSwap picks a list of small rule objects by swap type and runs them
 * in order until one fails. ProcessSwapping dispatches to the swap routines, which remove the old
 * item from its owner and add the replacement. Errors in both paths are logged and turned into a
 * false result, so callers never receive an exception.
 */
using System;
using System.Collections.Generic;
using QUAVORIX.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.Server;

namespace QUAVORIX.FrontEnd.BusinessLogic.SwapManagement
{
    internal class SwapManager
    {
        /// <summary>
        /// The cast must match the swap type; for example, a TransMenu passed with SwapType.Article
        /// throws InvalidCastException, which the catch logs before returning false.
        /// </summary>
        internal static bool IsValidForSwap(TransItem selectedItem, SwapType swapType)
        {
            try
            {
                switch (swapType)
                {
                    case SwapType.Article:
                        return IsArticleSwappable((TransArticle)selectedItem);
                    case SwapType.Menu:
                        return IsMenuSwappable((TransMenu)selectedItem);
                    case SwapType.Transaction:
                        return IsTransactionSwappable(selectedItem.OwnerTransaction);
                    case SwapType.MenuItem:
                    // MenuItem and any unlisted value share the article cast, but use the rule
                    // list without the menu-membership check.
                    default:
                        return IsMenuItemSwappable((TransArticle)selectedItem);
                }
            }
            catch (Exception E)
            {
                Trace.LogException(E, true);
                return false;
            }
        }

        /// <summary>
        /// Same rules as IsArticleSwappable minus NotBelongToMenu, because an item inside a menu
        /// naturally belongs to one.
        /// </summary>
        private static bool IsMenuItemSwappable(TransArticle article)
        {
            bool valid = true;
            List<IArticlePreconditions> swapArticlePreconditions = new List<IArticlePreconditions>()
            {
                new CanSwap(),
                new HasSwappingSet(),
                new HasNoComments(),
                new NotSentToProductionCenter()
            };

            foreach (IArticlePreconditions precondition in swapArticlePreconditions)
            {
                // Once valid is false the loop breaks, so later rules in the list are not
                // evaluated.
                valid &= precondition.ValidateArticle(article);
                if (!valid) break;
            }
            return valid;
        }

        private static bool IsArticleSwappable(TransArticle article)
        {
            bool valid = true;
            List<IArticlePreconditions> swapArticlePreconditions = new List<IArticlePreconditions>()
            {
                new CanSwap(),
                new HasSwappingSet(),
                new HasNoComments(),
                new NotSentToProductionCenter(),
                new NotBelongToMenu()
            };

            foreach (IArticlePreconditions precondition in swapArticlePreconditions)
            {
                valid &= precondition.ValidateArticle(article);
                if (!valid) break;
            }
            return valid;
        }

        /// <summary>
        /// Menus are not checked for comments or production state here, only for swap permission, a
        /// swapping set and the absence of popup items.
        /// </summary>
        private static bool IsMenuSwappable(TransMenu menu)
        {
            bool valid = true;
            List<IMenuPreconditions> menuSwapPreconditions = new List<IMenuPreconditions>() 
            { 
                new CanSwap(), 
                new HasSwappingSet(),
                new HasNoPopupArticles()
            };

            foreach (IMenuPreconditions precondition in menuSwapPreconditions)
            {
                valid &= precondition.ValidateMenu(menu);
                if (!valid) break;
            }
            return valid;
        }

        private static bool IsTransactionSwappable(Transaction transaction)
        {
            bool valid = true;
            // Each menu and each article is checked separately, and the result is false if any one
            // of them fails.
            foreach (TransMenu menu in transaction.GetItems(TransItem.ItemTypes.TransMenu, false))
            {
                valid &= IsMenuSwappable(menu);
                if (!valid) break;
            }
            foreach (TransArticle article in transaction.GetItems(TransItem.ItemTypes.TransArticle, false))
            {
                // Because &= always evaluates its right side, after a failed menu the first
                // article is still checked once before the break; the result stays false.
                valid &= IsArticleSwappable(article);
                if (!valid) break;
            }
            return valid;
        }

        /// <summary>
        /// The Tuple holds success plus a message for the user; the message is empty on success.
        /// </summary>
        internal static Tuple<bool, string> ProcessSwapping(BLogic BL, TransItem selectedItem, int newItemId, SwapType swapType)
        {
            bool checkPasssed = true;
            try
            {
                switch (swapType)
                {
                    case SwapType.Article:
                        return SwapArticle((TransArticle)selectedItem, newItemId, null);
                    case SwapType.Menu:
                        return SwapMenu(BL, (TransMenu)selectedItem, newItemId);
                    case SwapType.Transaction:
                        return SwapTransaction(BL, selectedItem.OwnerTransaction, newItemId);
                }
            }
            catch (Exception E)
            {
                Trace.LogException(E, true);
                return Tuple.Create(false, "Error occured.");
            }
            // Reached by any swap type without a case above, such as MenuItem, which then reports
            // success with an empty message.
            return Tuple.Create(checkPasssed, "");
        }

        /// <summary>
        /// Every menu is replaced by the same newItemId, whereas each article goes to the first
        /// entry of its own swapping set and is placed directly under the transaction.
        /// </summary>
        private static Tuple<bool, string> SwapTransaction(BLogic BL, Transaction transaction, int newItemId)
        {
            bool checkPasssed = true;
            foreach (TransMenu menu in transaction.GetItems(TransItem.ItemTypes.TransMenu, false))
            {
                // The check comes before the swap, so after the first failure no further items are
                // changed, but items already swapped stay swapped.
                if (!checkPasssed) break;
                checkPasssed &= SwapMenu(BL, menu, newItemId).Item1;
            }
            foreach (TransArticle article in transaction.GetItems(TransItem.ItemTypes.TransArticle, false))
            {
                if (!checkPasssed) break;
                // An article with an empty swapping set throws here; the exception reaches
                // ProcessSwapping's catch and is reported as "Error occured.".
                checkPasssed &= SwapArticle(article, article.Data.SwappingSet()[0].ID, transaction).Item1;
            }
            return Tuple.Create(checkPasssed, "");

        }

        private static Tuple<bool, string> SwapMenu(BLogic BL, TransMenu menu, int newMenuId)
        {
            bool checkPasssed = true;
            try
            {
                Transaction transaction = menu.OwnerTransaction;
                DbMenu newMenu = BL.DB.GetMenuByID(newMenuId);
                // A temporary TransMenu for the new menu is built only so its menu-item count can
                // be compared with the old one; for example, 3 items against 4 stops the swap
                // before anything is removed.
                if (!new MatchArticlesNumber(new TransMenu(transaction, newMenu, menu.Quantity)).ValidateMenu(menu))
                {
                    return Tuple.Create(false, "Menus with different number of articles - swapping not executed.");
                }
                // Removing the old menu and adding the new one happen only after the count check,
                // so a failed check leaves the transaction unchanged.
                transaction.RemoveItem(menu);
                transaction.AddMenu(newMenu, false);
            }
            catch (System.Exception E)
            {
                Trace.LogException(E, true);
                return Tuple.Create(false, "Error occured.");
            }
            return Tuple.Create(checkPasssed, "");
        }

        /// <summary>
        /// A null newOwner keeps the replacement under the article's current owner; SwapTransaction
        /// passes the transaction to move it there.
        /// </summary>
        private static Tuple<bool, string> SwapArticle(TransArticle article, int newArticleID, TransItem newOwner)
        {
            bool checkPasssed = true;
            try
            {
                TransItem oldOwner = article.Owner;
                if (newOwner == null)
                {
                    newOwner = oldOwner;
                }
                TransArticle newArticle = article.OwnerTransaction.CreateTransArticle(newOwner, newArticleID);
                newArticle.Quantity = article.Quantity;
                // Owners are compared by type, so the old index is reused whenever both owners are
                // the same kind of item.
                if (oldOwner.GetType() != newOwner.GetType())
                {
                    // if new owner is in different owner group, just add it... no preserve order :(
                    newOwner.AddItemNoCheck(newArticle);
                }
                else
                {
                    // The new article is inserted at the old one's index, pushing the old one down
                    // by one before it is removed; an article at index 2 moves to 3, the new one
                    // sits at 2, and after removal the position is unchanged.
                    newOwner.InsertItem(oldOwner.IndexOf(article), newArticle);
                }
                oldOwner.RemoveItem(article);

                // Child items such as comments are moved onto the new article after the old one
                // has been removed.
                foreach (TransItem item in article.GetItems(typeof(TransItem), false))
                {
                    newArticle.AddItemNoCheck(item);
                }
            }
            catch (System.Exception E)
            {
                Trace.LogException(E, true);
                return Tuple.Create(false, "Error occured.");
            }
            return Tuple.Create(checkPasssed, "");
        }

        #region Swapping rules

        public class HasSwappingSet : IArticlePreconditions, IMenuPreconditions
        {
            public bool ValidateArticle(TransArticle article)
            {
                return article.Data.HasSwappingSet();
            }

            public bool ValidateMenu(TransMenu menu)
            {
                return menu.Data.HasSwappingSet();
            }
        }

        public class CanSwap : IArticlePreconditions, IMenuPreconditions
        {
            public bool ValidateArticle(TransArticle article)
            {
                // The CanSwap value is boxed and passed through SafeConvert.ToBoolean rather than
                // used directly as a bool.
                return SafeConvert.ToBoolean((object)article.Data.CanSwap);
            }

            public bool ValidateMenu(TransMenu menu)
            {
                return SafeConvert.ToBoolean((object)menu.Data.CanSwap);
            }
        }

        public class HasNoComments : IArticlePreconditions, IMenuPreconditions
        {
            public bool ValidateArticle(TransArticle article)
            {
                // Only TransArticleComment children of the article count; one comment is enough to
                // reject the swap.
                return article.GetItems(typeof(TransArticleComment)).Count == 0;
            }

            public bool ValidateMenu(TransMenu menu)
            {
                return menu.GetItems(TransItem.ItemTypes.TransArticleComment, true).Count == 0;
            }
        }

        public class NotBelongToMenu : IArticlePreconditions
        {
            public bool ValidateArticle(TransArticle article)
            {
                return !article.BelongsToMenu;
            }
        }

        public class NotSentToProductionCenter : IArticlePreconditions
        {
            public bool ValidateArticle(TransArticle article)
            {
                // A course that has already been called blocks the swap.
                return !article.CourseCalled;
            }
        }

        /// <summary>
        /// Holds the candidate menu given at construction and compares it with the menu under test,
        /// so one instance serves a single candidate.
        /// </summary>
        public class MatchArticlesNumber : IMenuPreconditions
        {
            TransMenu _swapMenu;
            public MatchArticlesNumber(TransMenu newMenu)
            {
                _swapMenu = newMenu;
            }

            public bool ValidateMenu(TransMenu menu)
            {
                // Only the TransMenuItem counts are compared, not which articles the items hold.
                return menu.GetItems(TransItem.ItemTypes.TransMenuItem, false).Count == _swapMenu.GetItems(TransItem.ItemTypes.TransMenuItem, false).Count;
            }
        }

        public class HasNoPopupArticles : IMenuPreconditions
        {
            public bool ValidateMenu(TransMenu menu)
            {
                bool valid = true;
                foreach (TransMenuItem menuItem in menu.GetItems(TransItem.ItemTypes.TransMenuItem, false))
                {
                    // Every menu item is checked without breaking early; a single non-zero PopupID
                    // makes the whole menu invalid.
                    valid &= menuItem.Data.PopupID == 0;
                }
                return valid;
            }
        }

        #endregion
    }
}
