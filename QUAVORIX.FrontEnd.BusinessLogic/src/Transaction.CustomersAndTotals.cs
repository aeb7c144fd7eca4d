/*
 * Copies transaction items into menu items, completes unfinished menus with a filler article,
 * attaches and removes customers with their price-level, subsidy, macro and allergen side effects,
 * and computes transaction totals. CalculateTransTotal is the central path. Under a monitor lock
 * on the transaction it clears discount values and sums the sub-items. It then applies the
 * collected discounts against a shrinking limit, adds service supplements and the cover charge,
 * and computes taxes. If the subsidy tax changed, the subsidy step runs again. The fields total,
 * notPrintedTotal, nonFoodAmount, taxTotal and taxTotalSubsidies are the shared state these total
 * methods write, and the customer methods end by recalculating through CalculateTransTotal.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Autofac;
using System.Linq;
using QUAVORIX.Compression;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Core.Configuration;
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Promotion;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.Translation;
using QUAVORIX.Update.Components;
using QUAVORIX.Utilities;
using QUAVORIX.SharedLogic;
using QUAVORIX.Serialization.XMLs;
using Newtonsoft.Json;
using QUAVORIX.Serialization;
using Trace = QUAVORIX.Core.Debug.Trace;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public partial class Transaction : TransItem, ITransaction
    {
        #region Fill_Menu_With_FillerArticle
        /// <summary>
        /// Serve a creare un articolo o commento dagli item di una transazione
        /// </summary>
        /// <param name="bl"></param>
        /// <param name="oldItem"></param>
        /// <param name="newArticle"></param>
        /// <param name="newComment"></param>
        internal void fillTransMenuItem(BLogic bl, TransItem oldItem, ref TransMenuItem newMenuItem, out TransArticle newArticle, out TransArticleComment newComment)
        {
            // Both out values are created up front so every path has a result; each branch below
            // then nulls the one it does not produce.
            newArticle = new TransArticle();
            newComment = new TransArticleComment();

            if (oldItem is TransArticle)
            {
                TransArticle oldArticle = oldItem as TransArticle;
                // A deleted article is dropped only when its owning menu is still alive; if the
                // whole menu is deleted, the article is copied anyway and keeps its delete details
                // through DeletedInThisSession and DeleteOperatorID below.
                if (oldArticle.Deleted == true && oldArticle.OwnerMenu.Deleted == false)
                {
                    newArticle = null;
                    newComment = null;
                    return;
                }

                // The new article shares the old article's catalogue data and prices but gets its
                // own item ID from the till counters and belongs to the given menu item.
                newArticle.Data = oldArticle.Data;
                newArticle.Owner = newMenuItem;
                newArticle.Init(bl.DB.Counters.GetNextTransItemID(), bl.DB.Till.ID, bl.CurrentOperator, bl.DB.Till.ID);
                // Quantity is carried over only for counted articles; not-counted articles carry
                // their weight factor and not-counted quantity instead (see the opposite test
                // below).
                if (oldArticle.GetIsCountedArticle(bl))
                {
                    newArticle.SetQuantity(bl, oldArticle.GetQuantity(bl));
                }

                newArticle.SetForcedPricelevelID(bl, oldArticle.ForcedPricelevelID);
                newArticle.ForcedServiceAmount = oldArticle.ForcedServiceAmount;
                newArticle.ForcedVATIndex = oldArticle.ForcedVATIndex;
                if (!oldArticle.GetIsCountedArticle(bl))
                {
                    newArticle.SetForcedWeightFactor(bl, oldArticle.GetForcedWeightFactor(bl));
                    newArticle.SetNotCountedQty(bl, oldArticle.GetNotCountedQty(bl));
                }
                newArticle.SetArticleCausal(bl, oldArticle.ArticleCausal);
                newArticle.Course = oldArticle.Course;
                newArticle.DeletedInThisSession = oldArticle.DeletedInThisSession;
                newArticle.SetDeleteOperatorID(bl, oldArticle.DeleteOperatorID);
                newArticle.Entered = oldArticle.Entered;
                newArticle.PriceModificationCausal = oldArticle.PriceModificationCausal;
                newArticle.UOM = oldArticle.UOM;
                newArticle.Prices = oldArticle.Prices;
                newArticle.SeatNumber = oldArticle.SeatNumber;
                newArticle.ServiceAmount = oldArticle.ServiceAmount;
                newArticle.SetTaxableAmount(oldArticle.GetTaxableAmount(bl));
                // The unit price is set explicitly only when it was entered by hand; other prices
                // are not copied here beyond the Prices assignment above.
                if (oldArticle.ManualPrice)
                {
                    newArticle.SetUnitPrice(oldArticle.GetUnitPrice(bl));
                }
                // The article branch never yields a comment.
                newComment = null;
                //se l'articolo non è in modalità preconto collego e spacchetto i subitem
                if (!newArticle.Data.IsAddition)
                {
                    // Each sub-item is copied by a recursive call, and whichever article or
                    // comment comes back is attached under the new article.
                    foreach (TransItem subItem in oldArticle.GetItems(typeof(TransItem), false))
                    {
                        TransArticle newSubArtToFill = null;
                        TransArticleComment newSubCommToFill = null;
                        TransMenuItem newMenuSubArticleFill = null;
                        fillTransMenuItem(bl, subItem, ref newMenuSubArticleFill, out newSubArtToFill, out newSubCommToFill);
                        if (newSubArtToFill != null)
                        {
                            newArticle.AddItem(bl, newSubArtToFill);
                        }
                        if (newSubCommToFill != null)
                        {
                            newArticle.AddItem(bl, newSubCommToFill);
                        }
                    }
                    // Only this branch adds the new article to the menu item; in the addition
                    // branch the article is returned only through the out parameter, and the
                    // caller has to place it.
                    newMenuItem.AddItem(bl, newArticle);
                }
                else
                {
                    // This loop walks the items of the old article, so that its comment sub-items
                    // are copied to the new article.
                    foreach (TransItem subItem in oldArticle.GetItems(typeof(TransItem), false))
                    {
                        // Only comment copies are kept in this branch; any article produced by the
                        // recursion for a sub-item is discarded.
                        TransArticleComment newSubCommToFill = null;
                        TransArticle newSubArtToFill = null;

                        TransMenuItem newMenuSubArticleFill = null;
                        fillTransMenuItem(bl, subItem, ref newMenuSubArticleFill, out newSubArtToFill, out newSubCommToFill);
                        if (newSubCommToFill != null)
                        {
                            newArticle.AddItem(bl, newSubCommToFill);
                        }
                    }
                }
            }
            else if (oldItem is TransArticleComment)
            {
                TransArticleComment oldComment = oldItem as TransArticleComment;
                // Same rule as for articles: a deleted comment is skipped unless the menu owning
                // its article is deleted too. The owner must be a TransArticle for this cast to
                // succeed.
                if (oldComment.Deleted == true && ((TransArticle)oldComment.Owner).OwnerMenu.Deleted == false)
                {
                    newArticle = null;
                    newComment = null;
                    return;
                }

                newComment.Data = oldComment.Data;
                // The comment gets the old quantity and a new item ID, but no owner; the caller
                // attaches it with AddItem.
                newComment.SetQuantity(bl, oldComment.Quantity);
                newComment.Init(bl.DB.Counters.GetNextTransItemID(), bl.DB.Till.ID, bl.CurrentOperator, bl.DB.Till.ID);
                newArticle = null;
            }
            else
            {
                // Any other item type produces neither an article nor a comment.
                newArticle = null;
                newComment = null;
            }
        }

        /// <summary>
        /// Riempie i menu che non sono stati completati con filler article
        /// </summary>
        /// <param name="bl"></param>
        /// <param name="fillerArticleID"></param>
        public bool ForceMenuCompletition(BLogic bl, int fillerArticleID)
        {
            // An ID of zero means no filler article, so nothing is changed and false is returned.
            if (fillerArticleID == 0) return false;
            // The filler must resolve to an article through its code under the transaction's
            // current price level; otherwise no menu is touched and the result is false.
            if (bl.SelectArticleByCode(bl.DB.GetArticleCodeByID(fillerArticleID), Pricelevel?.ID, true) == null)
            {
                return false;
            }
            // Only menus reporting themselves not fully specified are visited. True is returned
            // whenever the filler was valid, even if no menu needed it.
            foreach (TransMenu trnMenu in this.GetItems(ItemTypes.TransMenu, true))
            {
                if (trnMenu.GetFullySpecified(bl) == false)
                {
                    for (int curApp = 0; curApp < trnMenu.SubItemsCount; curApp++)
                    {
                        TransMenuItem curApple = trnMenu[curApp] as TransMenuItem;
                        if (curApple != null)
                        {
                            // Every menu slot that still has an unspecified quantity is pointed at
                            // the filler article and then specified through SpecifyLaterItems.
                            if (curApple.GetUnspecifiedQuantity(bl) != 0)
                            {
                                curApple.Data.ArticleID = fillerArticleID;
                                curApple.SpecifyLaterItems(bl, true, true, false, true);
                            }
                        }
                    }
                }
            }
            return true;
        }
        #endregion

        #region GetMenuFullySpecified
        /// <summary>
        /// Scans the direct sub-items by index and returns false at the first menu that is not
        /// fully specified; a transaction with no menus counts as fully specified.
        /// </summary>
        public bool GetMenuFullySpecified(BLogic bl)
        {
            for (int curItem = 0; curItem < this.SubItemsCount; curItem++)
            {
                TransItem curTransItem = this[curItem];
                if (curTransItem.ItemType == TransItem.ItemTypes.TransMenu)
                {
                    TransMenu curTransMenu = curTransItem as TransMenu;
                    if (curTransMenu != null)
                    {
                        if (curTransMenu.GetFullySpecified(bl) == false)
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Unlike GetMenuFullySpecified, this returns true as soon as any direct sub-item menu
        /// reports being filled with the configured incomplete-menu article, and false when none
        /// does or there are no menus.
        /// </summary>
        public bool GetMenuFullyFillerSpecified(BLogic bl)
        {
            for (int curItem = 0; curItem < this.SubItemsCount; curItem++)
            {
                TransMenu curTransMenu = this[curItem] as TransMenu;
                if (curTransMenu != null)
                {
                    if (curTransMenu.GetFullyFillerSpecified(bl.DB.SystemParameters.IncompleteMenuArticleID) == true)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion

        public void AddTransactionCausal(BLogic bl, DbTransactionCausal transCausal)
        {
            // The causal item is bound to this transaction, added to its items, shown on every
            // display through the delegate, and logged.
            TransTransCausal transTransCausal = new TransTransCausal(bl.DB.Counters.GetNextTransItemID(), bl.DB.Till.ID, bl.CurrentOperator, bl.DB.Till.ID, this, transCausal);
            this.AddItem(bl, transTransCausal);
            bl.UpdateDisplays(delegate (PosDisplay display) { display.TransactionCausal(transTransCausal); });
            Trace.Log("Transaction causal: {0} {1} (in statistics: {2}", transCausal.Code, transCausal.Description, transCausal.InStatistics);
        }

        #region AddCustomer
        [Obsolete("Obsolete from version 4.3.11")]
        public void AddCustomer(BLogic bl, DbCustomer customer, CardInfo info, bool subsidyAndMacro)
        {
            // Forwards with prompt amounts disallowed and no suspended transaction.
            AddCustomer(bl, customer, info, subsidyAndMacro, false, null);
        }
        public void AddCustomer(BLogic bl, DbCustomer customer, CardInfo info, bool subsidyAndMacro, bool allowPromptAmount, byte[] suspendedTransaction = null)
        {
            // The customer item is added and displayed before the price level is chosen, so the
            // price level change applies to a transaction that already holds the customer.
            TransCustomer cus = new TransCustomer(bl.DB.Counters.GetNextTransItemID(), bl.DB.Till.ID, bl.CurrentOperator, bl.DB.Till.ID, this, customer, info);
            this.AddItem(bl, cus);
            bl.UpdateDisplays(delegate (PosDisplay display) { display.Customer(cus); });
            // The card type picks which of the customer's price levels applies; a configured ID of
            // zero keeps the current price level, and card types not listed leave it unchanged.
            switch (cus.CardType)
            {
                case DbCustomer.Types.Credit:
                    if (customer.CreditPricelevelID != 0)
                    {
                        SetPricelevel(bl, bl.DB.GetPricelevelByID(customer.CreditPricelevelID));
                    }
                    break;
                case DbCustomer.Types.Identification:
                    if (customer.IdentificationPricelevelID != 0)
                    {
                        SetPricelevel(bl, bl.DB.GetPricelevelByID(customer.IdentificationPricelevelID));
                    }
                    break;
                case DbCustomer.Types.Prepayment:
                    if (customer.PrepayPricelevelID != 0)
                    {
                        SetPricelevel(bl, bl.DB.GetPricelevelByID(customer.PrepayPricelevelID));
                    }
                    break;
            }
            // Subsidies apply only when requested and the customer has at least one. The quantity
            // buffer is truncated to an integer with a floor of 1: a buffer of 3.7 gives 3, and 0
            // or 0.5 gives 1.
            if (subsidyAndMacro && customer.Subsidies.Count() > 0)
            {
                int qty = (int)GetQuantityBuffer(bl, true, null, true);
                if (qty < 1) qty = 1;
                cus.ApplySubsidy(bl, qty, allowPromptAmount, suspendedTransaction);
            }

            Trace.Log("Customer {0}-{1}, type {2} assigned to transaction", customer.CardNum, customer.Description, cus.CardType);
            if (cus.CardType == DbCustomer.Types.Prepayment)
            {
                Trace.Log("Prepay balance={0:N} (Cash={1:N}, Voucher={2:N}, Bonus={3:N})", customer.PrepayBalance, customer.PrepayBalanceCash, customer.PrepayBalanceVoucher, customer.PrepayBalanceBonus);
            }
            else if (cus.CardType == DbCustomer.Types.Credit)
            {
                Trace.Log("Credit balance = {0:N}", customer.CreditBalance);
            }
        }

        public void PostCustomerAdd(BLogic bl, DbCustomer customer, bool subsidyAndMacro)
        {
            // The macro key runs only when requested, when the customer has a macro, and on tills
            // that are not B2C, Floating or FloatingAdvanced; the total is brought up to date
            // first so the macro runs against current amounts.
            if (subsidyAndMacro && customer.MacroID != 0
                        && bl.DB.Till.TillType != DbTill.Types.B2C
                        && bl.DB.Till.TillType != DbTill.Types.Floating
                        && bl.DB.Till.TillType != DbTill.Types.FloatingAdvanced)
            {
                CalculateTransTotal(bl);
                bl.ProcessMacroKey(customer.MacroID, true);
            }

            // The allergen check runs whether or not subsidyAndMacro is set.
            CleanTransactionInBaseOfDietary(bl);

            // Aggiorno gli items (il transCustomer) nell'albero della UI
            if (customer.DietaryAttributes != null && customer.DietaryAttributes.Count > 0)
            {
                // Windows are invalidated only when the customer carries dietary attributes, so
                // the customer item is redrawn in the UI tree.
                bl.CoordinEvent(BLogic.BLogicEvents.InvalidateWindows, null, null);
            }

            // A final recalculation and item refresh covers the changes made by the macro and by
            // any voided items.
            this.CalculateTransTotal(bl);
            bl.CoordinEvent(BLogic.BLogicEvents.RefreshTransactionItems, null);
        }

        public void CleanTransactionInBaseOfDietary(BLogic bl)
        {
            // With no dietary filter active there is nothing to check.
            if (DietaryAttributesToFilter.Count == 0) return;

            string desc = "";
            List<TransItem> toVoid = new List<TransItem>();
            // Articles and menus that are already deleted or discarded are ignored. An item is
            // marked for voiding when the category check reports hasAll for the active filter
            // attributes.
            foreach (TransArticle trn in this.GetTransactionItems<TransArticle>(true, null))
            {
                if (trn.Deleted || trn.Discarded)
                {
                    continue;
                }
                bl.DB.CheckCurrentCategories(typeof(DbArticle), trn.Data.ID, out var hasAll, out var hasOne, DietaryAttributesToFilter);
                if (hasAll)
                {
                    toVoid.Add(trn);
                    // A description is added only if the collected text does not already contain
                    // it, so repeated items are listed once.
                    if (!desc.Contains(trn.GetDescription(bl))) desc += trn.GetDescription(bl) + "\n";
                }
            }

            foreach (TransMenu trn in this.GetTransactionItems<TransMenu>(true, null))
            {
                if (trn.Deleted || trn.Discarded)
                {
                    continue;
                }
                bl.DB.CheckCurrentCategories(typeof(DbMenu), trn.Data.ID, out var hasAll, out _, DietaryAttributesToFilter);
                if (hasAll)
                {
                    toVoid.Add(trn);
                    if (!desc.Contains(trn.GetDescription(bl))) desc += trn.GetDescription(bl) + "\n";
                }
            }

            if (desc != "")
            {
                var warning = Trl.T("WARNING!!!\nThe customer is allergic to some items in transaction:\n\n{0}\nDo you want to void these items from the transaction?",desc);
                // Nothing is voided unless the operator answers the question positively; Cancel is
                // passed as the default result.
                if (bl.MsgQuestion("CHECK_ALLERGENS", warning,int.MaxValue,Functions.FunctionResult.Cancel))
                {
                    foreach (TransItem trnItem in toVoid)
                    {
                        // Items that already have a delete operator are skipped, so none is voided
                        // twice.
                        if((trnItem as TransArticle)?.DeleteOperatorID > 0) continue;
                        if((trnItem as TransMenu)?.DeleteOperatorID > 0) continue;
                        
                        bl.VoidItem(trnItem,"VoidArticle", false);
                    }
                }
            }
        }
        #endregion

        public bool RemoveCustomer(BLogic bl, bool doEject = true)
        {
            return RemoveCustomer(bl, doEject, true);
        }

        public bool RemoveCustomer(BLogic bl, bool doEject, bool insertInDeletedItems)
        {
            return RemoveCustomer(bl, doEject, insertInDeletedItems, true);
        }
        /// <summary>
        /// Returns true when there is no customer or the removal completes; false only when
        /// deleting the customer item itself fails, leaving the later steps undone.
        /// </summary>
        public bool RemoveCustomer(BLogic bl, bool doEject, bool insertInDeletedItems, bool calculatePromotions)
        {
            Transaction thisTrans = this;
            if (Customer != null)
            {
                SuspendedCardNum = null;
                if (Customer.Payment != null)
                {
                    // The customer's payment is deleted before the customer, with the same
                    // deleted-items choice.
                    DeleteItem(bl, Customer.Payment, insertInDeletedItems);
                }

                // The manual promotions created by the customer's macro are collected now, because
                // GetManualPromotions reads Customer and must run before the customer item is
                // deleted.
                IEnumerable<TransManualPromotion> manualPromoList = GetManualPromotions();

                if (doEject)
                {
                    bl.EjectCard(Customer, false, true);
                }
                if (!DeleteItem(bl, Customer, insertInDeletedItems))
                {
                    return false;
                }

                // Only the first bonus discount found is deleted; the loop stops after it.
                foreach (TransDiscount thisDisc in thisTrans.GetItems(typeof(TransDiscount), true))
                {
                    if (thisDisc.Entered == TransItem.EnterMode.DiscountBonus)
                    {
                        DeleteItem(bl, thisDisc, insertInDeletedItems);
                        break;
                    }
                }
                //se avevo inserito promozioni manuali applicate dal customer
                //cancello le promozioni manuali.
                foreach (TransManualPromotion manualPromo in manualPromoList)
                {
                    // Customer-created manual promotions are taken out with RemoveItem rather than
                    // DeleteItem.
                    RemoveItem(manualPromo);
                }
                // Promotions are recalculated after the customer's discounts and promotions are
                // gone, unless the caller opts out.
                if(calculatePromotions)
                    bl.PRM.CalculatePromotions(this, false);

                //Remove attributes set by customer
                if (DietaryAttributesToFilter.Count > 0)
                {
                    // Filters that came only from the customer are cleared. Filters set by hand
                    // are kept in a new dictionary, keyed by each attribute's ID, with every flag
                    // false: an entry (attrA, true) becomes attrA.ID → (attrA, false).
                    if (!DietaryFiltersSetManually)
                    {
                        DietaryAttributesToFilter.Clear();
                    }
                    else
                    {
                        //Leave atrributes in the dictionary, but set to noFilter
                        var attributesToFilter = new Dictionary<int, KeyValuePair<DbCustomAttribute, bool>>();
                        foreach (int key in DietaryAttributesToFilter.Keys)
                        {
                            var keyValue = new KeyValuePair<DbCustomAttribute, bool>(DietaryAttributesToFilter[key].Key, false);
                            attributesToFilter.Add(DietaryAttributesToFilter[key].Key.ID, keyValue);
                        }

                        DietaryAttributesToFilter = attributesToFilter;
                    }
                }
            }
            return true;
        }

        private IEnumerable<TransManualPromotion> GetManualPromotions()
        {
            // Starts empty and stays empty unless the customer has performed a macro; Customer
            // must be non-null here, as it is at the only call site shown.
            IEnumerable<TransManualPromotion> res = new TransManualPromotion[0];
            if (Customer.MacroVirtualIDPerformed != null)
            {
                foreach (TransManualPromotion tmanProm in GetItems(typeof(TransManualPromotion), true))
                {
                    int? mvid = Customer.MacroVirtualIDPerformed;
                    int manPrommvid = tmanProm.CreatorMacroVirtualID;
                    // A promotion matches when its creator macro ID equals the customer's
                    // performed macro ID; each match is appended to the sequence.
                    if (mvid == manPrommvid)
                    {
                        res = res.Concat(new TransManualPromotion[] { tmanProm });
                    }
                }
            }
            return res;
        }

        public void RemoveTransItemType(BLogic bl, TransItem.ItemTypes transItemType, TransItem.EnterMode enterMode)
        {
            // Every item of the given type whose entry mode matches is deleted and recorded in the
            // deleted items.
            foreach (TransItem cancardPayment in this.GetItems(transItemType, true))
            {
                if (cancardPayment.Entered == enterMode)
                {
                    DeleteItem(bl, cancardPayment, true);
                }
            }
        }

        /// <summary>
        /// Calculates the current transaction's total
        /// </summary>
        public void CalculateTransTotalsWithoutRecalc(BLogic bl, out decimal totalTrn, out decimal notPrintedTotalTrn, out decimal nonFoodAmountTrn)
        {
            // Only sums what the items report: no promotion, discount or tax step is run, and the
            // stored total fields are not touched.
            notPrintedTotalTrn = 0;
            nonFoodAmountTrn = 0;
            totalTrn = 0;

            for (int subTransItemIndex = 0; subTransItemIndex < SubItemsCount; subTransItemIndex++)
            {
                TransItem transItem = this[subTransItemIndex];
                // The plugin hook can adjust the running sums through the refs and ask for the
                // item to be skipped; menus still get their supplements recalculated when skipped.
                bool skip = bl.PM.BeforeCalculateTransTotalOnItem(transItem, ref totalTrn, ref notPrintedTotalTrn, ref nonFoodAmountTrn);
                TransMenu transMenu = transItem as TransMenu;
                if (transMenu != null)
                {
                    bl.SupplementsManager.RecalculateTransactionMenus(transMenu);
                }

                if (!skip)
                {
                    // Somma l'importo dell'elemento attuale all'importo corrente
                    totalTrn += transItem.CalculateItemTotal(bl);

                    // Se l'elemento è un articolo, somma al complesso delle somme
                    // di fuori scontrino e degli articoli non food l'importo dell'articolo
                    if (transItem.ItemType == ItemTypes.TransArticle)
                    {
                        TransArticle transArt = (TransArticle)transItem;
                        // Subsidy, deleted and excluded articles add nothing to the side totals.
                        // Do-not-print articles add their full price, and non-food articles add
                        // their discounted price: a non-food article priced 10 and discounted to 8
                        // adds 8 to nonFoodAmountTrn.
                        if (transArt.Entered != EnterMode.Subsidy && !transArt.Deleted && !transArt.Excluded)
                        {
                            if (transArt.GetDoNotPrint(bl)) notPrintedTotalTrn += transArt.GetTotalPrice(bl);
                            if (transArt.Data.NotFood) nonFoodAmountTrn += transArt.GetTotalDiscountedPrice(bl);
                        }
                    }
                }
            }

            // The after-hook may change the final total before supplements refresh the items.
            bl.PM.AfterCalculateTransTotal(this, ref totalTrn);
            bl.SupplementsManager.RefreshTransactionItems(this);
        }

        /// <summary>
        /// Overwrites the current transaction's total values in order to prevent recalculation.
        /// Warning! Use this function with caution!
        /// </summary>
        /// <param name="bl"></param>
        public void CalculateAndOverwriteTransTotalsWithoutRecalc(BLogic bl)
        {
            // The three fields are overwritten by the out parameters below; the tax from the last
            // full calculation is added back without recomputing it.
            total = 0;
            notPrintedTotal = 0;
            nonFoodAmount = 0;
            CalculateTransTotalsWithoutRecalc(bl, out total, out notPrintedTotal, out nonFoodAmount);
            if (taxTotal.HasValue)
            {
                total += taxTotal.Value;
            }
        }

        /// <summary>
        /// Calculates the current transaction's total
        /// </summary>
        public decimal CalculateTransTotal(BLogic bl)
        {
            Stopwatch sw = Stopwatch.StartNew();
            Trace.Trc("CalculateTransTotal start");

            // Waits up to one second for the lock on this transaction. On failure it logs the
            // captured stack and returns the last stored Total without recalculating.
            bool locked = System.Threading.Monitor.TryEnter(this, 1000);
            System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
            string inStack = ", stack :\n" + st?.ToString();
            int managedThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;

            if (locked)
            {
                Trace.TrcFull("Entering Lock() from thread {0}-{1}", managedThreadId, System.Threading.Thread.CurrentThread.Name);
            }
            else
            {
                Trace.Trc("Failed entering Lock() from thread thread {0}-{1}{2}", managedThreadId, System.Threading.Thread.CurrentThread.Name, inStack);
                // else skip to next
                return this.Total;
            }

            try
            {
                // The plugin hook can take over the whole calculation; the stored total, possibly
                // changed through the ref, is returned, and the finally block still releases the
                // lock.
                if (bl.PM.BeforeCalculateTransTotal(this, ref total))
                {
                    return this.total;
                }

                decimal totalTrn;
                notPrintedTotal = 0;
                nonFoodAmount = 0;

                // The subsidy's automatic discount is added before the sub-items are summed.
                TransSubsidy subsidy = this.Subsidy;
                if (subsidy != null)
                {
                    subsidy.AddAutomaticDiscount(bl);
                }

                totalTrn = 0;

                // Storno transactions keep their existing discount values; others have article and
                // menu discounts cleared before they are computed again.
                if(!IsStornoTransaction)
                {
                    foreach (TransArticle transTmpArticle in this.GetTransactionItems<TransArticle>())
                    {
                        transTmpArticle.ClearDiscountValues(false,false);
                    }
                    foreach (TransMenu transTmpMenu in this.GetTransactionItems<TransMenu>())
                    {
                        transTmpMenu.ClearDiscountValues(false,false);
                    }
                }
                
                List<TransDiscount> transDiscounts = new List<TransDiscount>();
                decimal? subitemtotalLimit = null;
                
                bool coverChargeFound = false; 
                bool totalLimitDiscountFound = false;

                // The subtotal pass also collects the discounts to apply afterwards and reports
                // whether a cover charge and a total-limit discount were found.
                totalTrn += CalculateTransSubTotal(bl, this, transDiscounts, ref subitemtotalLimit, ref coverChargeFound, ref totalLimitDiscountFound);


                // With both a cover charge and a total-limit discount there is no cap on
                // discounts; otherwise the cap is the subtotal, so a subtotal of 50 caps the
                // combined discounts at 50.
                if (coverChargeFound && totalLimitDiscountFound)
                {
                    subitemtotalLimit = null;
                }
                else
                {
                    subitemtotalLimit = totalTrn;
                }

                foreach (TransDiscount transDiscount in transDiscounts)
                {
                    // For the subsidy's settlement discount, the cap is raised by the balance
                    // article's total price, or by 0 when there is none.
                    if (subsidy?.GetSettlementItem(bl) == transDiscount)
                    {
                        decimal balanceTotal = subsidy.BalanceArticle?.GetTotalPrice(bl) ?? 0;
                        subitemtotalLimit = subitemtotalLimit + balanceTotal;
                    }
                    // Each discount adds its clamped amount to the total and uses up part of the
                    // cap for the discounts after it.
                    totalTrn += CalculateTransDiscountSubTotal(bl, transDiscount, totalTrn, ref subitemtotalLimit);
                }

                // Service supplements are added, then the cover charge may adjust the total
                // through the ref.
                decimal totalSubsidies = ServiceManager.RefreshServiceSupplements(bl, this);
                totalTrn += totalSubsidies;
                ServiceManager.RefreshCoverCharge(bl, this, ref totalTrn);

                if (subsidy != null)
                {
                    subsidy.CalculateTransTotal(bl, ref totalTrn);
                }

                bl.PM.AfterCalculateTransTotal(this, ref totalTrn);
                // The previous subsidy tax is kept to decide below whether the subsidy must be
                // calculated again.
                decimal? oldTaxTotalSubsidies = taxTotalSubsidies;

                // Taxes are computed only when the country and price level call for added taxes;
                // otherwise all tax results are cleared.
                if (DbSystemParameters.AddTaxes(bl.DB.SystemParameters.Country, this.pricelevel))
                {
                    this.VatDetails = null;

                    TransactionTaxesList trnTaxLst = DistributeArticlesInTaxes(bl);
                    ApplyTaxOverrides(bl, trnTaxLst);

                    decimal taxedArtTot = 0;
                    // Sconto a pagamento in FR (sconto rotondo gestito alla fine)
                    if (bl.DB.SystemParameters.Country != DbSystemParameters.CountryCodes.FR)
                        taxedArtTot += totalSubsidies;

                    foreach (TransDiscount tDisc in GetTransactionItems<TransDiscount>())
                    {
                        if (tDisc.Entered == EnterMode.PaymentDifference)
                        {
                            taxedArtTot -= tDisc.TotalDiscount;
                        }
                    }

                    // The article tax details yield a scanning tax and a manual tax total, each
                    // with a separate subsidy part.
                    List<TaxDetail> taxDetails = this.GenerateArticleTaxDetails(bl, trnTaxLst, taxedArtTot,
                        out var scanningTax,
                        out var manualTax,
                        out var scanningTaxSub,
                        out var manualTaxSub);


                    // Manual tax entries add to both totals, and the plugin hook may still change
                    // the details and totals before they are stored.
                    decimal manualTaxTotal = GenerateManualTaxesDetails(bl, taxDetails);

                    scanningTax += manualTaxTotal;
                    manualTax += manualTaxTotal;
                    bl.PM.BeforeTaxesApplication(this, ref taxDetails, ref manualTax, ref manualTaxSub, ref scanningTax, ref scanningTaxSub);
                    this.TransactionTaxes = taxDetails;

                    // A tax exempt code leaves no tax. Otherwise per-tax rounding uses the manual
                    // totals, and the scanning totals are rounded with the system round factor;
                    // the tax is added to the transaction total.
                    if(this.TaxExemptCode == null)
                    {
                        // FR rounded Tax amount before composing the tax total.
                        if (bl.MC.IsTaxRoundIndividually)
                        {
                            this.taxTotal = manualTax;
                            this.taxTotalSubsidies = manualTaxSub;
                        }
                        else 
                        {
                            this.taxTotal = Util.Round(scanningTax, bl.DB.SystemParameters.RoundFactor);
                            this.taxTotalSubsidies = Util.Round(scanningTaxSub, bl.DB.SystemParameters.RoundFactor);                        
                        }
                        totalTrn += this.taxTotal.Value;
                    }
                    else
                    {
                        this.taxTotal = null;
                        this.taxTotalSubsidies = null;
                    }
                }
                else
                {
                    this.TransactionTaxes = null;
                    this.taxTotal = null;
                    this.taxTotalSubsidies = null;
                }
                // proseguiamo con il calcolo dei subsidies se ci sono ulteriori 
                // modifiche rispetto all'ultima chiamata
                if(!this.taxTotalSubsidies.Equals(oldTaxTotalSubsidies))
                {
                    // Nullable Equals treats two nulls as equal, so without taxes the subsidy is
                    // not run again; when it is, it sees the total including tax.
                    if (subsidy != null)
                    {
                        subsidy.CalculateTransTotal(bl, ref totalTrn);
                    }
                }

                this.total = totalTrn;

                bl.SupplementsManager.RefreshTransactionItems(this);

                Trace.Trc("CalculateTransTotal end, {0}ms , total={1:0.00}", sw.ElapsedMilliseconds, total);

                return this.Total;
            }
            finally
            {
                // Only the locked path reaches this block, since a failed TryEnter returns before
                // the try, so Exit is never called without owning the lock.
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Ricalcola le promozioni, gli sconti e il totale della transazione.
        /// Se CalculateAllPromotions == true, effettua un ricalcolo delle promozioni, degli sconti e del total della transazione.
        /// Se CalculateAllPromotions == false, effettua solo il ricalcolo del total della transazione.
        /// </summary>
        /// <param name="bl"></param>
        public void RecalculatePromotionsDiscountsAndTotal(BLogic bl)
        {
            // With the flag false, nothing is recalculated here; SetCalculateAllPromotions is
            // called with true instead.
            if(CalculateAllPromotions == true)
            {
                bl.PRM.CalculatePromotions(this);
                this.CalculateTransTotal(bl);
            }
            else
            {
                this.SetCalculateAllPromotions(bl, true);
            }
        }

        private decimal CalculateTransDiscountSubTotal(BLogic bl, TransDiscount disc, decimal subtotal, ref decimal? subitemtotalLimit)
        {
            // Storno transactions use the discount as stored; others recalculate it against the
            // current cap.
            if (!IsStornoTransaction)
            {
                disc.CalculateDiscount(bl,true, subitemtotalLimit);
            }

            decimal thisDisc = disc.TotalDiscount;
            if (subitemtotalLimit != null)
            {
                // The discount is clamped when it goes past a negative cap, goes past a positive
                // cap, or when the cap is zero, which forces it to 0. A cap of 50 and a discount
                // of 60 give 50; a cap of -30 and a discount of -40 give -30.
                if (((decimal)subitemtotalLimit < 0 && thisDisc < (decimal)subitemtotalLimit)
                    || ((decimal)subitemtotalLimit > 0 && thisDisc > (decimal)subitemtotalLimit)
                    || ((decimal)subitemtotalLimit == 0)
                    )
                {
                    thisDisc = (decimal)subitemtotalLimit;
                    if (disc.ForcedUnitDiscount != null)
                    {
                        // After clamping, the unit discount is spread over the quantity: a clamped
                        // 50 with quantity 2 gives 25 per unit. The forced unit discount is
                        // updated only when one is already set.
                        disc.ForcedUnitDiscount = thisDisc / disc.Quantity;
                    }
                    disc.UnitDiscount = thisDisc / disc.Quantity;
                }
            }

            // The cap shrinks by the applied discount; in the example of 50 against 60, the cap
            // drops to 0, so every later discount is forced to 0.
            subitemtotalLimit = subitemtotalLimit != null ? subitemtotalLimit - thisDisc : null;

            TransPromotion promo = disc.Owner as TransPromotion;
            if (promo != null)
            {
                // A discount owned by a promotion adds its final amount to that promotion's
                // Discount.
                promo.Discount += thisDisc;
            }

            return thisDisc;
        }
    }
}
