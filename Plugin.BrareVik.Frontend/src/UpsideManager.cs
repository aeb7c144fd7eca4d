/*
 * Replaces articles and menus in a transaction with the items named by their UPSIDE_ARTICLE_ID and
 * UPSIDE_MENU_ID data fields. ProcessConversion first validates the item with a Check method,
 * which reports the first problem through BL.MsgError, and only then calls the matching Convert
 * method. Each conversion inserts the new item where the old one stood, removes the old one and
 * moves its sub-items across. A menu's articles are converted into the new menu's categories by
 * position. Afterwards the transaction totals are recalculated and BL refreshes the transaction
 * items.
 */
using System;
using System.Linq;
using QUAVORIX.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Translation;

namespace Plugin.BrareVik.Frontend
{
    /// <summary>
    /// Manages TransItem conversion
    /// </summary>
    class UpsideManager
    {
        private BLogic BL;

        public UpsideManager(BLogic BL)
        {
            this.BL = BL;
        }

        /// <summary>
        /// Dispatches on ItemType; any other type is not converted but still triggers the
        /// recalculation, and an exception anywhere in the block is logged and makes the method
        /// return false.
        /// </summary>
        public bool ProcessConversion(TransItem item)
        {
            bool ok = true;
            try
            {
                switch (item.ItemType)
                {
                    case TransItem.ItemTypes.TransArticle:
                        {
                            if (CheckConvertibleArticle((TransArticle)item))
                            {
                                // A null new owner keeps the article in its current owner at the
                                // same position.
                                ConvertArticle((TransArticle)item, null);
                            }
                            break;
                        }
                    case TransItem.ItemTypes.TransMenu:
                        {
                            if (CheckConvertibleMenu((TransMenu)item))
                            {
                                ConvertMenu((TransMenu)item);
                            }
                            break;
                        }
                    case TransItem.ItemTypes.Transaction:
                        {
                            if (CheckConvertibleTransaction((Transaction)item))
                            {
                                ConvertTransaction((Transaction)item);
                            }
                            break;
                        }
                }

                if (ok)
                {
                    // An article or menu is recalculated through its OwnerTransaction, so that
                    // owner must be set.
                    if (item is Transaction)
                    {
                        ((Transaction)item).CalculateTransTotal();
                    }
                    else
                    {
                        item.OwnerTransaction.CalculateTransTotal();
                    }

                    BL.RefreshTransactionItems();
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, true);
                return false;
            }

            return ok;
        }

        /// <summary>
        /// Evaluate if transaction holds all items that are able to be converted
        /// </summary>
        /// <param name="transaction">Transaction</param>
        /// <returns>True if all items are convertible</returns>
        private bool CheckConvertibleTransaction(Transaction transaction)
        {
            bool ok = true;
            // Checking stops at the first failing item, so only one error message is shown, and
            // menus are checked before standalone articles.
            foreach (TransMenu menu in transaction.GetItems(TransItem.ItemTypes.TransMenu, false))
            {
                if (!ok) { break; }
                ok &= CheckConvertibleMenu(menu);
            }

            foreach (TransArticle article in transaction.GetItems(TransItem.ItemTypes.TransArticle, false))
            {
                if (!ok) { break; }
                ok &= CheckConvertibleArticle(article);
            }
            return ok;
        }

        /// <summary>
        /// Evaluate if article is eligible for upside conversion
        /// </summary>
        /// <param name="article">Transaction article</param>
        /// <returns>True if article has specific upside id and does not belong to a convertible menu</returns>
        private bool CheckConvertibleArticle(TransArticle article)
        {
            if (article.Deleted)
            {
                return true; //do not convert since article is not printable anyway
            }

            // The ID check runs before the menu check, so a menu article without an upside ID
            // reports the ID message.
            if (article.Data["UPSIDE_ARTICLE_ID"] == null || article.Data["UPSIDE_ARTICLE_ID"].SafeConvert<int>() <= 0)
            {
                BL.MsgError(Trl.T("The article {0} cannot be converted to another article.", article.GetDescription(BL)));
                return false;
            }
            else if (article.BelongsToMenu)
            {
                // Articles inside a menu are converted only together with their menu, through
                // ConvertMenu.
                BL.MsgError(Trl.T("The article {0} belongs to a menu, convert the whole menu.", article.GetDescription(BL)));
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Evaluate if menu is eligible for upside conversion
        /// </summary>
        /// <param name="menu">Transaction menu</param>
        /// <returns>True if menu and its underlying articles have specific upside id</returns>
        private bool CheckConvertibleMenu(TransMenu menu)
        {
            // Deleted menus pass, so they do not block a whole-transaction conversion; ConvertMenu
            // skips them as well.
            if (menu.Deleted)
            {
                return true;
            }

            if (menu.Data["UPSIDE_MENU_ID"] == null || menu.Data["UPSIDE_MENU_ID"].SafeConvert<int>() <= 0)
            {
                BL.MsgError(Trl.T("The menu {0} cannot be converted to another menu.", menu.GetDescription(BL)));
                return false;
            }

            // Every article in the menu needs its own upside ID because ConvertMenu converts each
            // one; the first failure ends the check with its message.
            foreach (TransArticle article in menu.GetItems(TransItem.ItemTypes.TransArticle, true))
            {
                if (article.Data["UPSIDE_ARTICLE_ID"] == null || article.Data["UPSIDE_ARTICLE_ID"].SafeConvert<int>() <= 0)
                {
                    BL.MsgError(Trl.T("The article {0} cannot be converted to another article.", article.GetDescription(BL)));
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Converts transaction
        /// </summary>
        /// <param name="transaction">Transaction</param>
        /// <returns>True if succeeded</returns>
        private bool ConvertTransaction(Transaction transaction)
        {
            bool ok = true;
            foreach (TransMenu menu in transaction.GetItems(TransItem.ItemTypes.TransMenu, false))
            {
                // A failing menu stops all further conversions, including the standalone articles
                // that follow.
                if (!ok) { break; }
                ok &= ConvertMenu(menu);
            }

            foreach (TransArticle article in transaction.GetItems(TransItem.ItemTypes.TransArticle, false))
            {
                if (!ok) { break; }
                ok &= ConvertArticle(article, transaction); //whichever owner for article
            }
            return ok;
        }

        /// <summary>
        /// Converts article
        /// </summary>
        /// <param name="article">Transaction article</param>
        /// <param name="newOwner">Article's new owner. If null, will be its current owner.</param>
        /// <returns>True if succeeded</returns>
        private bool ConvertArticle(TransArticle article, TransItem newOwner)
        {
            bool ok = true;

            // Deleted articles stay where they are and count as success.
            if (article.Deleted)
            {
                return ok;
            }

            try
            {
                TransItem oldOwner = article.Owner;

                if (newOwner == null)
                {
                    newOwner = oldOwner;
                }

                Transaction transaction = article.OwnerTransaction;
                // On the ProcessConversion path this ID was already checked to be positive.
                int articleId = article.Data["UPSIDE_ARTICLE_ID"].SafeConvert<int>();

                TransArticle newArticle = transaction.CreateTransArticle(BL, newOwner, articleId);
                newArticle.SetQuantity(BL, article.GetQuantity(BL));

                //Replace
                if (oldOwner.GetType() != newOwner.GetType())
                {
                    // When the owner changes type, e.g. from a menu category to the transaction,
                    // the new article is appended at the end of the new owner.
                    newOwner.AddItemNoCheck(BL, newArticle);
                }
                else
                {
                    // With owners of the same type, e.g. old and new menu categories, the new
                    // article takes the index the old one held; that index is read before
                    // RemoveItem shifts it.
                    newOwner.InsertItem(BL, oldOwner.IndexOf(article), newArticle);
                }

                oldOwner.RemoveItem(article);

                // Move sub-items to the new article after replacement
                foreach (TransItem empty in article.GetItems(typeof(TransItem), false))
                {
                    // Sub-items of the old article, read after it was removed from its owner, are
                    // re-attached to the new article.
                    newArticle.AddItemNoCheck(BL, empty);
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, true);
                return false;
            }
            return ok;
        }

        /// <summary>
        /// Converts menu
        /// </summary>
        /// <param name="menu">Transaction menu</param>
        /// <returns>True if succeeded</returns>
        private bool ConvertMenu(TransMenu menu)
        {
            bool ok = true;

            if (menu.Deleted)
            {
                return ok;
            }

            try
            {
                Transaction transaction = menu.OwnerTransaction;
                int menuId = menu.Data["UPSIDE_MENU_ID"].SafeConvert<int>();
                // The replacement menu keeps the old quantity and is inserted where the old menu
                // stood, before the old one is removed; its categories are still read from the
                // removed menu object below.
                DbMenu dbMenu = BL.DB.GetMenuByID(menuId);
                TransMenu newMenu = new TransMenu(BL.CurrentTransaction, dbMenu, menu.GetQuantity(BL));
                transaction.InsertItem(BL, transaction.IndexOf(menu), newMenu);
                transaction.RemoveItem(menu);

                foreach (TransMenuItem category in menu.GetItems(TransItem.ItemTypes.TransMenuItem, false))
                {
                    foreach (TransArticle article in category.GetItems(TransItem.ItemTypes.TransArticle, false))
                    {
                        // After one failed article conversion, the remaining articles of every
                        // category are skipped.
                        if (!ok) { break; }

                        TransItem owner = newMenu.GetLastItemOf<TransMenuItem>();
                        // Categories are matched by position, so an article from the old menu's
                        // second category goes into the new menu's second category.
                        int index = menu.IndexOf(category);

                        if (newMenu.SubItemsCount > index)
                        {
                            owner = (TransMenuItem)newMenu[index];
                            ok &= ConvertArticle(article, owner);
                        }
                        else //fallback: Add article at the end of the transaction (when new menu does not have enough menu items to host all articles from source menu)
                        {
                            // If the new menu has fewer categories, e.g. 2 against 3, articles of
                            // the third old category move unconverted to the end of the
                            // transaction without changing ok.
                            owner = transaction;
                            transaction.AddItemNoCheck(BL, article);    
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, true);
                return false;
            }
            return ok;
        }
    }
}
