/*
 * Merges equivalent lines of a sale transaction into single lines with summed quantity, total,
 * discount and promotion values, for screen display, production-center output and printing.
 * JoinTransactionItems and JoinForPrint work on a copy, while JoinSubItemsOfGiven changes the
 * given item in place. It first joins each line's own sub-items recursively, then collects later
 * sibling lines that pass CheckArticlesComparable or CheckMenusComparable against the current
 * pivot and merges them into it. Every removed item's ID is recorded against its survivor in a
 * shared idSubstitutions map, which is applied to dependant-item references once all merges are
 * done. The screenJoin and productionCenterJoin flags add comparison rules.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using System.Security;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Promotion.Interop;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public partial class BLogic : IBarcodeLogic, IArticleLogic, ITransactionLogic, IVersionRepository
    {
        /// <summary>
        /// Returns true only when two article lines may become one line: a chain of early returns
        /// rejects any pair that differs in article data ID, frozen or part-of-set state,
        /// supplements, counted state, sub-items, dependant items, quantity sign, unit of measure,
        /// price, subsidy, VAT, delete operator, exclusion, notification, concept store, or the IDs
        /// in their discount and promotion lists. A rejection by PM.CheckArticlesComparable also
        /// returns false, even when every local test passes.
        /// </summary>
        private bool CheckArticlesComparable(TransArticle art1, TransArticle art2, bool screenJoin, bool productionCenterJoin)
        {
            if (art1.Data.ID != art2.Data.ID)
                return false;

            if ((art1.IsFrozen()) || (art2.IsFrozen()))
                return false;

            if ((art1.Entered == TransItem.EnterMode.PartOfSet) || (art2.Entered == TransItem.EnterMode.PartOfSet))
                return false;

            if ((art1.SupplementArticleHashCode != art2.SupplementArticleHashCode) ||
                (art1.SupplementMenuHashCode != art2.SupplementMenuHashCode))
                return false;

            if (productionCenterJoin)
            {
                // Two lines without a course pass, and so do two lines whose courses share an ID.
                // One course against none is rejected, as are two different course IDs.
                if ((art1.Course != null) && (art2.Course != null) && (art1.Course.ID != art2.Course.ID) ||
                    (art1.Course != null) && (art2.Course == null) || (art1.Course == null) && (art2.Course != null))
                    return false;                
            }

            if (screenJoin)
            {
                if (art1.SeatNumber != art2.SeatNumber)
                    return false;
            }            

            // An uncounted article never joins, even with an identical uncounted one.
            if ((!art1.GetIsCountedArticle(this)) || (!art2.GetIsCountedArticle(this)))
                return false;

            if ((art1.SubItemsCount > 0) || (art2.SubItemsCount > 0))
            {
                // The sub-item trees must compare as equal (CompareItems returns 0), so two
                // coffees with different comments stay on separate lines.
                if (CompareItems(this, art1, art2, ItemsSetSelectLogics.SubItems, new List<long>(), false) != 0)
                    return false;
            }

            if ((art1.DependantItems.Count > 0) || (art2.DependantItems.Count > 0))
            {
                if (CompareItems(this, art1, art2, ItemsSetSelectLogics.DependantItems, new List<long>(), false) != 0)
                    return false;
            }

            // This is false only when both articles share the same non-null owner menu (a
            // reference comparison). Two articles in different menus, or two articles outside any
            // menu, count as unrelated.
            bool isNotRelatedToMenu = ((art1.OwnerMenu == null) && (art2.OwnerMenu == null) || (art1.OwnerMenu != art2.OwnerMenu));

            // A sale of +2 and a return of -1 of the same article stay separate, unless both sit
            // in the same menu.
            if (Math.Sign(art1.GetQuantity(this)) != Math.Sign(art2.GetQuantity(this)) && isNotRelatedToMenu)
                return false;

            // Both IDs go through the same conversion, so two lines that both lack a unit of
            // measure compare as equal.
            if (SafeConvert.ToInt32(art1.UOM?.ID) != SafeConvert.ToInt32(art2.UOM?.ID))
                return false;

            // The null-conditional makes this false for an article outside a menu, because a null
            // PriceType never equals FromMenuPrice.
            bool art1InPriceMenu = art1.OwnerMenu?.Data.PriceType == DbMenu.Prices.FromMenuPrice;
            bool art2InPriceMenu = art2.OwnerMenu?.Data.PriceType == DbMenu.Prices.FromMenuPrice;


            // Unit prices are compared only for lines outside a shared menu, or for lines whose
            // menus both take their price from the menu price. Inside one shared menu priced
            // another way, different unit prices do not block the join.
            if (art1.GetUnitPrice(this) != art2.GetUnitPrice(this) && (isNotRelatedToMenu || (art1InPriceMenu && art2InPriceMenu)))
            {
                if (MSM != null)
                {
                    // When MSM is set, a unit price difference is tolerated if the rounded totals
                    // differ by no more than RoundFactor. For example, with a factor of 0.01,
                    // rounded totals of 4.00 and 4.01 still join, while 4.00 and 4.02 do not.
                    if (Math.Abs((Util.Round(art1.GetTotalPrice(this), DB.SystemParameters.RoundFactor)- Util.Round(art2.GetTotalPrice(this),DB.SystemParameters.RoundFactor))) > DB.SystemParameters.RoundFactor)
                    {
                        return false;
                    }
                }

                else
                    return false;
            }
            
            if (art1.Subsidized != art2.Subsidized)
                return false;

            if (art1.GetVatID(this) != art2.GetVatID(this))
                return false;

            if (art1.DeleteOperatorID != art2.DeleteOperatorID)
                return false;

            if (art1.Excluded != art2.Excluded)
                return false;

            // The earlier test already made the Excluded flags equal, so this branch runs when
            // both are excluded and requires the same exclusion causal.
            if (art1.Excluded && art2.Excluded)
            {
                if (art1.ArticleCausal.Causal.ID != art2.ArticleCausal.Causal.ID)
                {
                    return false;
                }
            }

            if (art1.IsNotification != art2.IsNotification)
                return false;

            if (art1.ConceptStoreId != art2.ConceptStoreId)
                return false;

            // Rejects the pair when exactly one of the two discount lists is null. Two null lists
            // pass.
            if ((art1.DiscountValues == null) && (art2.DiscountValues != null) || (art1.DiscountValues != null) && (art2.DiscountValues == null))
                return false;

            if ((art1.DiscountValues != null) && (art2.DiscountValues != null))
            {
                if (art1.DiscountValues.Count != art2.DiscountValues.Count)
                    return false;

                // The match is by position, so two lists holding the same IDs in a different order
                // are rejected. JoinArticlesDiscountsPromotionValues relies on this positional
                // match when it sums the values.
                for (int i = 0; i < art1.DiscountValues.Count; i++)
                {
                    DiscountValue dv1 = art1.DiscountValues[i];
                    DiscountValue dv2 = art2.DiscountValues[i];
                    if (dv1.TransDiscountItemID != dv2.TransDiscountItemID || dv1.TransPromotionItemID != dv2.TransPromotionItemID)
                        return false;
                }
            }

            if ((art1.PromotionValues == null) && (art2.PromotionValues != null) || (art1.PromotionValues != null) && (art2.PromotionValues == null))
                return false;

            if ((art1.PromotionValues != null) && (art2.PromotionValues != null))
            {
                if (art1.PromotionValues.Count != art2.PromotionValues.Count)
                    return false;

                // The count check just above makes art2's count equal to art1's, so bounding the
                // loop by either list is equivalent.
                for (int i = 0; i < art2.PromotionValues.Count; i++)
                {
                    var pv1 = art1.PromotionValues[i];
                    var pv2 = art2.PromotionValues[i];
                    if (pv1.TransPromotionItemID != pv2.TransPromotionItemID)
                        return false;
                }
            }

            // A screen join also keeps lines apart by operator, print state, VAT, service, price
            // level and course, so the on-screen line still reflects a single origin.
            if (screenJoin)
            {
                if (art1.OperatorID != art2.OperatorID)
                    return false;

                if (art1.PrintedStatus != art2.PrintedStatus)
                    return false;

                if ((art1.GetVatID(this) != art2.GetVatID(this)) ||
                    (art1.GetVatPercent(this) != art2.GetVatPercent(this)))
                    return false;

                if (art1.GetServicePercent(this) != art2.GetServicePercent(this))
                    return false;

                if (art1.ExcludedFromService != art2.ExcludedFromService)
                    return false;

                if (art1.GetExcludedFromVAT(this) != art2.GetExcludedFromVAT(this))
                    return false;

                if (art1.GetPricelevelID(this) != art2.GetPricelevelID(this))
                    return false;               

                if ((art1.Course != null) && (art2.Course != null) && (art1.Course.ID != art2.Course.ID) ||
                    (art1.Course != null) && (art2.Course == null) || (art1.Course == null) && (art2.Course != null))
                    return false;               
            }
            // For a transaction that PPM reports as VAT-exempt (judged from art1's owner), the
            // taxable amounts must also match.
            if (PPM.IsVatExemptedTransaction(art1.OwnerTransaction) && art1.GetTaxableAmount(this) != art2.GetTaxableAmount(this))                                 
                return false;

            if (!PM.CheckArticlesComparable(art1, art2, screenJoin, productionCenterJoin))
                return false;

            return true;
        }

        /// <summary>
        /// Sets a new quantity and reports whether the item now holds exactly that value. The
        /// switch is on the exact runtime type name, so a subclass of these types falls to default
        /// and returns false without any change. When the read-back differs, the setter has still
        /// run, and whatever it stored stays in place.
        /// </summary>
        private bool SafeQuantitySet(TransItem transItem, decimal newQuantity)
        {
            bool result = false;

            switch (transItem.GetType().Name)
            {
                case "TransArticle":
                    TransArticle article = (TransArticle)transItem;
                    article.SetQuantity(this, newQuantity);
                    result = (article.GetQuantity(this) == newQuantity);
                    break;

                case "TransMenu":
                    TransMenu menu = (TransMenu)transItem;
                    menu.SetQuantity(this, newQuantity);
                    result = (menu.GetQuantity(this) == newQuantity);
                    break;            

                case "TransArticleComment":
                    TransArticleComment comment = (TransArticleComment)transItem;
                    // Comment quantities are whole numbers. Convert.ToInt32 rounds to even, so a
                    // requested 2.5 stores 2, the comparison 2 != 2.5 fails, and the merge is
                    // refused.
                    comment.SetQuantity(this, Convert.ToInt32(newQuantity));
                    result = (comment.Quantity == newQuantity);
                    break;

                default:                    
                    break;                
            }

            return result;
        }

        /// <summary>
        /// Same as the overload below, with joinComments set to true.
        /// </summary>
        public void JoinSingleItemSubitems(TransItem item, SortedList<long, long> idSubstitutions,
            bool screenJoin, bool productionCenterJoin)
        {
            JoinSingleItemSubitems(item, idSubstitutions, screenJoin, productionCenterJoin, true);
        }

        /// <summary>
        /// Recursively joins equal children under item. For each child i, later siblings are
        /// visited from the last one down to i+1, and each matching sibling is merged into child i
        /// and deleted. Because the scan runs backwards, a deletion shifts only positions that were
        /// already visited. A null item does nothing. Merged IDs go into idSubstitutions, which the
        /// caller applies later.
        /// </summary>
        public void JoinSingleItemSubitems(TransItem item, SortedList<long, long> idSubstitutions,
            bool screenJoin, bool productionCenterJoin, bool joinComments)
        {
            for (int i = 0; (item != null) && (i < item.SubItemsCount); i++)
            {
                TransItem item1 = item[i];

                // Children of different types, and children that are neither comments nor
                // articles, are never merged.
                for (int j = item.SubItemsCount - 1; j > i; j--)
                {
                    TransItem item2 = item[j];
                    if (item1.ItemType != item2.ItemType)
                        continue;

                    if (item1.ItemType == TransItem.ItemTypes.TransArticleComment)
                    {
                        TransArticleComment cm1 = (TransArticleComment)item1;
                        TransArticleComment cm2 = (TransArticleComment)item2;

                        if (cm1.Data.ID != cm2.Data.ID)
                            continue;

                        if (cm1.Deleted != cm2.Deleted || cm1.DeleteOperatorID != cm2.DeleteOperatorID)
                            continue;

                        string cm1Description = cm1.GetDescription(this);
                        string cm2Description = cm2.GetDescription(this);

                        // A comment with a quantity other than 1 is taken to describe itself with
                        // a "<quantity> X " prefix, and that prefix is cut off before comparing.
                        // For example, a quantity of 3 gives a prefix "3 X " of length 4, which is
                        // removed from the front of the description.
                        if (cm1.Quantity != 1)
                        {
                            int len1 = cm1.GetDescription(this).Length;
                            int prefixLen1 = (cm1.Quantity.ToString() + " X ").Length;
                            cm1Description = cm1.GetDescription(this).Substring(prefixLen1, len1 - prefixLen1);
                        }

                        if (cm2.Quantity != 1)
                        {
                            int len2 = cm2.GetDescription(this).Length;
                            int prefixLen2 = (cm2.Quantity.ToString() + " X ").Length;
                            cm2Description = cm2.GetDescription(this).Substring(prefixLen2, len2 - prefixLen2);
                        }

                        if (cm1Description != cm2Description)
                            continue;

                        // A false joinComments blocks every sub-item merge in this method,
                        // articles included, not only comments.
                        if (!joinComments || !SafeQuantitySet(cm1, cm1.Quantity + cm2.Quantity))
                            continue;

                        idSubstitutions[item2.ID] = item1.ID;
                        item.DeleteItem(this, item2, true);
                    }
                    else if (item1.ItemType == TransItem.ItemTypes.TransArticle)
                    {
                        if (!CheckArticlesComparable((TransArticle)item1, (TransArticle)item2, screenJoin, productionCenterJoin))
                            continue;

                        // The sum is captured before the quantity changes, because the quantity
                        // setter may recompute the total. The line-level totals, for example 3.33
                        // + 3.34 = 6.67, are then restored over any recomputed value.
                        decimal summedTotalPrice = ((TransArticle)item1).GetTotalPrice(this) + ((TransArticle)item2).GetTotalPrice(this); 

                        if (!joinComments || !SafeQuantitySet(item1, ((TransArticle)item1).GetQuantity(this) + ((TransArticle)item2).GetQuantity(this)))
                            continue;

                        if (((TransArticle)item1).GetTotalPrice(this) != summedTotalPrice)
                        {
                            ((TransArticle)item1).SetTotalPrice(summedTotalPrice);
                        }

                        // The discount and promotion values are added position by position, and
                        // then item2's own sub-items are merged into item1.
                        JoinArticlesDiscountsPromotionValues(item1 as TransArticle, item2 as TransArticle);
                        MergeSubItems((TransArticle)item1, (TransArticle)item2, idSubstitutions, joinComments);

                        idSubstitutions[item2.ID] = item1.ID;
                        // Only an automatic-addition article has its dependant list emptied before
                        // deletion. Any other article is deleted with its dependants as they are.
                        if (((TransArticle)item2).Data.IsAutomaticAddition)
                            item2.DependantItems.Clear();
                        item.DeleteItem(this, item2, true);
                    }
                }
            }            

            // A second pass recurses into each child that remains, so grandchildren are joined
            // after their parents have absorbed the merged siblings.
            for (int i = 0; (item != null) && (i < item.SubItemsCount); i++)
                JoinSingleItemSubitems(item[i], idSubstitutions, screenJoin, productionCenterJoin, joinComments);
        }

        /// <summary>
        /// Returns true only when two menu lines have the same menu data, price type, subsidy and
        /// number of entries, are both fully specified and not frozen, and match in structure
        /// position by position. Inside each menu item, article pairs must pass
        /// CheckArticlesComparable, while other child types are compared by type only. Discount and
        /// promotion lists follow the same null and positional ID rules as articles.
        /// </summary>
        private bool CheckMenusComparable(TransMenu menu, TransMenu checkMenu, bool screenJoin, bool productionCenterJoin)
        {
            if (menu.Data.ID != checkMenu.Data.ID)
                return false;

            if ((menu.IsFrozen()) || (checkMenu.IsFrozen()))
                return false;

            if (menu.Data.PriceType != checkMenu.Data.PriceType)
                return false;

            if (menu.SubItemsCount != checkMenu.SubItemsCount)
                return false;

            if ((!menu.GetFullySpecified(this)) || (!checkMenu.GetFullySpecified(this)))
                return false;

            if (menu.Subsidized != checkMenu.Subsidized)
                return false;

            if (screenJoin)
            {
                if ((menu.Data.ExcludedFromService != checkMenu.Data.ExcludedFromService) || (menu.SeatNumber != checkMenu.SeatNumber))
                    return false;
            }

            // Entries are compared by index, so the same choices in a different order make the
            // menus incomparable. MergeMenu later pairs children by the same indices.
            for (int i = 0; i < menu.SubItemsCount; i++)
            {
                if (menu[i].ItemType != checkMenu[i].ItemType)
                    return false;

                if (menu[i].ItemType == TransItem.ItemTypes.TransMenuItem)
                {
                    TransMenuItem tmi = (TransMenuItem)menu[i];
                    TransMenuItem checktmi = (TransMenuItem)checkMenu[i];

                    if (tmi.SubItemsCount != checktmi.SubItemsCount)
                        return false;

                    for (int j = 0; j < tmi.SubItemsCount; j++)
                    {
                        if (tmi[j].ItemType != checktmi[j].ItemType)
                            return false;

                        if (tmi[j].ItemType == TransItem.ItemTypes.TransArticle)
                        {
                            if (!CheckArticlesComparable((TransArticle)tmi[j], (TransArticle)checktmi[j], screenJoin, productionCenterJoin))
                                return false;
                        }
                    }
                }
            }

            // One null discount list against a non-null one rejects the pair, and the ID match
            // below is positional.
            if ((menu.DiscountValues == null) && (checkMenu.DiscountValues != null) || (menu.DiscountValues != null) && (checkMenu.DiscountValues == null))
                return false;

            if ((menu.DiscountValues != null) && (checkMenu.DiscountValues != null))
            {
                if (menu.DiscountValues.Count != checkMenu.DiscountValues.Count)
                    return false;

                for (int i = 0; i < menu.DiscountValues.Count; i++)
                {
                    DiscountValue dv1 = menu.DiscountValues[i];
                    DiscountValue dv2 = checkMenu.DiscountValues[i];
                    if (dv1.TransDiscountItemID != dv2.TransDiscountItemID || dv1.TransPromotionItemID != dv2.TransPromotionItemID)
                        return false;
                }
            }

            if ((menu.PromotionValues == null) && (checkMenu.PromotionValues != null) || (menu.PromotionValues != null) && (checkMenu.PromotionValues == null))
                return false;

            if ((menu.PromotionValues != null) && (checkMenu.PromotionValues != null))
            {
                if (menu.PromotionValues.Count != checkMenu.PromotionValues.Count)
                    return false;

                for (int i = 0; i < checkMenu.PromotionValues.Count; i++)
                {
                    var pv1 = menu.PromotionValues[i];
                    var pv2 = checkMenu.PromotionValues[i];
                    if (pv1.TransPromotionItemID != pv2.TransPromotionItemID)
                        return false;
                }
            }
            
            return true;
        }

        /// <summary>
        /// Joins a copy of the transaction with neither the screen rules nor the production-center
        /// rules.
        /// </summary>
        public Transaction JoinTransactionItems(Transaction transaction)
        {
            return JoinTransactionItems(transaction, false, false);
        }

        /// <summary>
        /// Builds a joined copy for printing and leaves the passed transaction untouched. Each
        /// article in the copy gets a taxable amount of -1 before JoinSubItemsForPrint runs.
        /// </summary>
        public Transaction JoinForPrint(Transaction transaction)
        {
            Transaction toJoin = (Transaction)transaction?.GetACopy(this, true, false, true);
            try
            {
                toJoin.GetTransactionItems<TransArticle>(true)
                    .ForEach(a => a.SetTaxableAmount(-1));
                toJoin.JoinSubItemsForPrint(this, null);
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, $"Could not join for print transaction {transaction.NF525DocumentNumber}, printing not joined", false);
                // On any failure, the partly changed copy is discarded and a fresh, unjoined copy
                // is returned, so the caller still receives a transaction to print.
                toJoin = (Transaction)transaction?.GetACopy(this, true, false, true);
            }
            
            return toJoin;
        }

        /// <summary>
        /// Joins the children of the given item in place. The steps run in order: join each pivot's
        /// own sub-items, merge later comparable siblings into it, optionally regroup articles by
        /// course, rewrite the dependant IDs with the collected map, and recalculate totals. A null
        /// item changes nothing.
        /// </summary>
        public void JoinSubItemsOfGiven(TransItem myTransItemToJoin, bool screenJoin, bool productionCenterJoin = false)
        {
            if (myTransItemToJoin != null)
            {
                SortedList<long, long> idSubstitutions = new SortedList<long, long>();
                Transaction t = null;
                if (myTransItemToJoin is Transaction)
                {
                    t = myTransItemToJoin as Transaction;
                }
                else
                {
                    t = myTransItemToJoin.OwnerTransaction;
                }

                // Comments are joined when there is no owning transaction or no production center.
                // Otherwise the production center's JoinComments setting decides.
                bool joinComments = t == null || t.ProductionCenter == null || t.ProductionCenter.JoinComments;

                Trace.Trc("JoinTransactionItems : {0} {1} start", screenJoin, productionCenterJoin);

                // Every path increments i, and all deletions hit positions after i, so i always
                // points to the next pivot that has not been processed.
                for (int i = 0; i < myTransItemToJoin.SubItemsCount;)
                {
                    TransItem pivotItem = myTransItemToJoin[i];

                    JoinSingleItemSubitems(pivotItem, idSubstitutions, screenJoin, productionCenterJoin, joinComments);

                    // An uncounted article keeps its joined children but is never used as a pivot
                    // for sibling merges.
                    if (pivotItem.ItemType == TransItem.ItemTypes.TransArticle && !((TransArticle)pivotItem).GetIsCountedArticle(this))
                    {
                        i++;
                        continue;
                    }

                    // All indices are gathered before any merge takes place. JoinItems returns the
                    // merged items as a finished list, and only afterwards are they deleted, so
                    // the indices stay valid during the merge.
                    List<int> transItemsToBeJoined = SearchForJoinableItem(screenJoin, productionCenterJoin, myTransItemToJoin, i, pivotItem);

                    foreach (TransItem item in JoinItems(myTransItemToJoin, idSubstitutions, joinComments, pivotItem, transItemsToBeJoined))
                    {
                        myTransItemToJoin.DeleteItem(this, item, true);
                    }
                    i++;
                }

                Trace.Trc("JoinTransactionItems end");
                
                // Moves every later article with the same data ID and course right after the
                // current one. For example, A(course 1), B(course 2), A(course 1), C, A(course 1)
                // becomes A, A, A, B, C. Each moved item shifts positions only between i+1 and j,
                // and those positions have already been checked.
                if (productionCenterJoin)
                {                    
                    for (int i = 0; i < myTransItemToJoin.SubItemsCount - 1; i++)
                    {
                        var currentArticle = myTransItemToJoin[i] as TransArticle;
                        if (currentArticle != null) {
                            // An article without a course groups under course ID 0.
                            var currentProductionCenter = currentArticle.Course == null ? 0 : currentArticle.Course.ID;
                            for (int j = i + 2; j < myTransItemToJoin.SubItemsCount; j++)
                            {
                                var followingArticle = myTransItemToJoin[j] as TransArticle;
                                if (followingArticle != null) {
                                    var followingProductionCenter = followingArticle.Course == null ? 0 : followingArticle.Course.ID;
                                    if (followingArticle.Data.ID == currentArticle.Data.ID && followingProductionCenter == currentProductionCenter) {
                                        // Move Item at position j to position i + 1, to join items separated by other productioncenter
                                        myTransItemToJoin.RemoveItem(followingArticle);
                                        myTransItemToJoin.InsertItem(this, i + 1, followingArticle);
                                    }
                                }
                            }
                        }
                    }
                }

                // This runs after every merge and move, so the map is complete. It maps each
                // removed item's ID to its survivor.
                myTransItemToJoin.SubstituteDependantItemIds(idSubstitutions);

                // t may be null when the item has no owning transaction.
                MC.CalculateTransTotalOnJoinSubItems(this, t);
            }
        }

        /// <summary>
        /// Works on a copy made with the same arguments as JoinForPrint, so the passed transaction
        /// keeps its lines.
        /// </summary>
        public Transaction JoinTransactionItems(Transaction transaction,
            bool screenJoin, bool productionCenterJoin)
        {
            Transaction transNew = (Transaction)transaction.GetACopy(this, true, false, true);

            JoinSubItemsOfGiven(transNew, screenJoin, productionCenterJoin);


            return transNew;
        }       

        /// <summary>
        /// Returns the indices of all later siblings that have the pivot's type and pass the
        /// article or menu comparison against the pivot itself, not against each other. Items of
        /// any other type are never listed. The list is in ascending order.
        /// </summary>
        private List<int> SearchForJoinableItem(bool screenJoin, bool productionCenterJoin, TransItem myTransItemToJoin, int startFrom, TransItem item)
        {
            List<int> transItemsToBeJoined = new List<int>();

            for (int j = startFrom + 1; j < myTransItemToJoin.SubItemsCount; j++)
            {
                // We don't know, if the check item is an article or a menu. So we compare both, with the
                // corresponding comparing function.
                TransItem sumItem = item;
                TransItem checkItem = myTransItemToJoin[j];

                /* Check, if they are the same type... */
                if (sumItem.ItemType == checkItem.ItemType)
                {
                    bool itemsEqual = false;
                    switch (sumItem.ItemType)
                    {
                        case TransItem.ItemTypes.TransArticle:
                            itemsEqual = CheckArticlesComparable((TransArticle)sumItem, (TransArticle)checkItem, screenJoin, productionCenterJoin);
                            break;
                        case TransItem.ItemTypes.TransMenu:
                            itemsEqual = CheckMenusComparable((TransMenu)sumItem, (TransMenu)checkItem, screenJoin, productionCenterJoin);
                            break;
                        default:
                            break;
                    }

                    if (itemsEqual)
                    {
                        transItemsToBeJoined.Add(j);
                    }
                }
            }

            return transItemsToBeJoined;
        }

        private TransItem BuildNormalizedItem(TransItem item)
        {
            if (item.ItemType == TransItem.ItemTypes.TransArticle)
            {
                TransArticle article = (TransArticle)item.GetACopy(this, true, false, true);
                // The copy keeps only the sign of its quantity: -3 becomes -1 and 0 stays 0. A
                // non-article is returned as the same instance, not as a copy.
                article.SetQuantity(this, Math.Sign(article.GetQuantity(this)));
                return article;
            }

            return item;
        }

        /// <summary>
        /// Merges each listed sibling into the pivot and returns only the siblings whose merge
        /// succeeded. An article whose summed quantity cannot be set stays in place and is not
        /// returned, so the caller will not delete it.
        /// </summary>
        private List<TransItem> JoinItems(TransItem myTransItemToJoin, SortedList<long, long> idSubstitutions, bool joinComments, TransItem pivotItem, List<int> transItemsToBeJoined)
        {
            List<TransItem> joinedItems = new List<TransItem>();
            foreach (int j in transItemsToBeJoined)
            {
                switch (pivotItem.ItemType)
                {
                    case TransItem.ItemTypes.TransArticle:
                        if (MergeArticle((TransArticle)pivotItem, (TransArticle)myTransItemToJoin[j], idSubstitutions, joinComments))
                        {
                            joinedItems.Add(myTransItemToJoin[j]);
                        }

                        break;
                    case TransItem.ItemTypes.TransMenu:
                        if (MergeMenu(this, (TransMenu)pivotItem, (TransMenu)(myTransItemToJoin[j]), idSubstitutions))
                        {
                            joinedItems.Add(myTransItemToJoin[j]);
                        }
                  
                        break;
                    default:
                        break;
                }
            }
            return joinedItems;
        }

        /// <summary>
        /// Merges checkItem into sumItem when both are articles or both are menus and they pass the
        /// matching comparison. Any other pair returns false.
        /// </summary>
        public bool JoinTransItems(TransItem sumItem, TransItem checkItem, SortedList<long, long> idSubstitutions, bool screenJoin, bool productionCenterJoin)
        {
            return JoinTransItems(sumItem, checkItem, idSubstitutions, screenJoin, productionCenterJoin, true);
        }

        public bool JoinTransItems(TransItem sumItem, TransItem checkItem, SortedList<long, long> idSubstitutions, bool screenJoin, bool productionCenterJoin, bool joinComments)
        {
            bool result = false;

            if (sumItem.ItemType == checkItem.ItemType)
            {
                switch (sumItem.ItemType)
                {
                    case TransItem.ItemTypes.TransArticle:
                        result = JoinTransArticles((TransArticle)sumItem, (TransArticle)checkItem, idSubstitutions, screenJoin, productionCenterJoin, joinComments);
                        break;
                    case TransItem.ItemTypes.TransMenu:
                        result = JoinTransMenus((TransMenu)sumItem, (TransMenu)checkItem, idSubstitutions, screenJoin, productionCenterJoin);
                        break;
                    default:
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Same as the overload below, with joinComments set to true.
        /// </summary>
        public bool JoinTransArticles(TransArticle sumArticle, TransArticle checkArticle, SortedList<long, long> idSubstitutions, 
            bool screenJoin, bool productionCenterJoin)
        {
            return JoinTransArticles(sumArticle, checkArticle, idSubstitutions, screenJoin, productionCenterJoin, true);
        }

        /// <summary>
        /// Frozen lines are refused before the comparison runs. The result is true only when the
        /// pair is comparable and MergeArticle succeeds.
        /// </summary>
        public bool JoinTransArticles(TransArticle sumArticle, TransArticle checkArticle, SortedList<long, long> idSubstitutions, 
            bool screenJoin, bool productionCenterJoin, bool joinComments)
        {
            if (sumArticle.IsFrozen())
                return false;

            if (checkArticle.IsFrozen())
                return false;

            bool result = false;

            if (CheckArticlesComparable(sumArticle, checkArticle, screenJoin, productionCenterJoin))
            {
                result = MergeArticle(sumArticle, checkArticle, idSubstitutions, joinComments);
            }
            return result;
        }

        /// <summary>
        /// Adds checkArticle into sumArticle. The quantity sum must be accepted first; if it is
        /// not, the method returns false before the totals, discount values, sub-items or ID map
        /// are touched. On success it also adjusts the discounted-item entries of the owning
        /// transaction's discounts.
        /// </summary>
        private bool MergeArticle(TransArticle sumArticle, TransArticle checkArticle, SortedList<long, long> idSubstitutions, bool joinComments)
        {
            // The total is captured before the quantity changes, because the quantity setter may
            // recompute it.
            decimal summedTotalPrice = sumArticle.GetTotalPrice(this);

            if (!SafeQuantitySet(sumArticle, sumArticle.GetQuantity(this) + checkArticle.GetQuantity(this)))
                return false;

            if (sumArticle.GetTotalPrice(this) != summedTotalPrice + checkArticle.GetTotalPrice(this))
            {
                sumArticle.SetTotalPrice(summedTotalPrice + checkArticle.GetTotalPrice(this));
            }

            JoinArticlesDiscountsPromotionValues(sumArticle, checkArticle);
            MergeSubItems(sumArticle, checkArticle, idSubstitutions, joinComments);

            idSubstitutions[checkArticle.ID] = sumArticle.ID;

            //Gestione diminuzioni di quantità di articoli computati in promozioni
            if (sumArticle.OwnerTransaction != null)
            {
                // In each discount, the entry for the removed article is deleted whenever it
                // exists. Its discounted quantity is added to the survivor's entry only when both
                // entries exist and neither quantity is null or -1. For example, entries of 2 and
                // 1 become a single entry of 3.
                foreach (TransDiscount t in sumArticle.OwnerTransaction.GetTransactionItems<TransDiscount>(true))
                {
                    // A null DiscountedItems array is treated as empty, and an array is written
                    // back even when nothing changed.
                    List<DiscountedItem> myDis = new List<DiscountedItem>(t.DiscountedItems??new DiscountedItem[0]);
                    int cd = -1;
                    int cdTmp = -1;
                    for (int k = 0; k < myDis.Count; k++)
                    {
                        if (myDis[k].ItemID == sumArticle.ID)
                            cd = k;

                        if (myDis[k].ItemID == checkArticle.ID)
                            cdTmp = k;
                    }

                    if (cd != -1 && cdTmp != -1 && myDis[cd].DiscountedQuantity != null && myDis[cd].DiscountedQuantity != -1)
                    {
                        if (myDis[cdTmp].DiscountedQuantity != null && myDis[cdTmp].DiscountedQuantity != -1)
                        {
                            myDis[cd].DiscountedQuantity = myDis[cd].DiscountedQuantity + myDis[cdTmp].DiscountedQuantity;
                        }

                    }
                    if (cdTmp != -1) myDis.RemoveAt(cdTmp);
                    t.DiscountedItems = myDis.ToArray();
                }
            }

            return true;
        }

        /// <summary>
        /// Adds the check article's discount and promotion quantities and amounts into the sum
        /// article, index by index. It relies on CheckArticlesComparable having already matched the
        /// counts and IDs position by position. The loop is bounded by the check article's lists.
        /// </summary>
        private void JoinArticlesDiscountsPromotionValues(TransArticle sumArticle, TransArticle checkArticle)
        {
            if ((sumArticle.DiscountValues != null) && (checkArticle.DiscountValues != null))
            {
                for (int i = 0; i < checkArticle.DiscountValues.Count; i++)
                {
                    DiscountValue dv1 = sumArticle.DiscountValues[i];
                    DiscountValue dv2 = checkArticle.DiscountValues[i];
                    dv1.Quantity = dv1.Quantity + dv2.Quantity;
                    dv1.Amount = dv1.Amount + dv2.Amount;
                }
            }

            if (sumArticle.PromotionValues != null && checkArticle.PromotionValues != null)
            {
                for (int i = 0; i < checkArticle.PromotionValues.Count; i++)
                {
                    PromotionValue pv1 = sumArticle.PromotionValues[i];
                    PromotionValue pv2 = checkArticle.PromotionValues[i];
                    pv1.Quantity += pv2.Quantity;
                    // A null promotion amount on the check side leaves the sum unchanged. A null
                    // on the sum side counts as 0, so null + 2.00 gives 2.00.
                    if (pv2.Amount.HasValue)
                        pv1.Amount = (pv1.Amount.HasValue ? pv1.Amount.Value : 0) + pv2.Amount.Value;
                }
            }
        }

        /// <summary>
        /// Frozen menus are refused, and the merge runs only after CheckMenusComparable accepts the
        /// pair.
        /// </summary>
        public bool JoinTransMenus(TransMenu sumMenu, TransMenu checkMenu, SortedList<long, long> idSubstitutions, bool screenJoin, bool productionCenterJoin)
        {
            if (sumMenu.IsFrozen())
                return false;

            if (checkMenu.IsFrozen())
                return false;

            bool result = false;

            if (CheckMenusComparable(sumMenu, checkMenu, screenJoin, productionCenterJoin))
            {
                result = MergeMenu(this, sumMenu, checkMenu, idSubstitutions);
            }

            return result;
        }
        /// <summary>
        /// Adds checkMenu into sumMenu, including the discount and promotion values of the articles
        /// inside each menu item at the same positions. Pairing children by index relies on
        /// CheckMenusComparable having matched the structure. Unlike MergeArticle, this merge has
        /// no failure path and always returns true.
        /// </summary>
        private static bool MergeMenu(BLogic bl, TransMenu sumMenu, TransMenu checkMenu, SortedList<long, long> idSubstitutions)
        {
            decimal summedTotalPrice = sumMenu.GetTotalPrice(bl);

            // ForceQuantity is used instead of SafeQuantitySet, so the new quantity is not read
            // back or checked.
            sumMenu.ForceQuantity(bl, sumMenu.GetQuantity(bl) + checkMenu.GetQuantity(bl));

            if ((sumMenu.DiscountValues != null) && (checkMenu.DiscountValues != null))
            {
                for (int i = 0; i < checkMenu.DiscountValues.Count; i++)
                {
                    DiscountValue dv1 = sumMenu.DiscountValues[i];
                    DiscountValue dv2 = checkMenu.DiscountValues[i];
                    dv1.Quantity = dv1.Quantity + dv2.Quantity;
                    dv1.Amount = dv1.Amount + dv2.Amount;
                }
            }

            if (sumMenu.PromotionValues != null && checkMenu.PromotionValues != null)
            {
                for (int i = 0; i < checkMenu.PromotionValues.Count; i++)
                {
                    var pv1 = sumMenu.PromotionValues[i];
                    var pv2 = checkMenu.PromotionValues[i];
                    pv1.Quantity += pv2.Quantity;
                    if (pv2.Amount.HasValue)
                        pv1.Amount = (pv1.Amount.HasValue ? pv1.Amount.Value : 0) + pv2.Amount.Value;
                }
            }

            for (int i = 0; i < sumMenu.SubItemsCount; i++)
            {
                if (sumMenu[i] is TransMenuItem tmi)
                {
                    TransMenuItem checktmi = (TransMenuItem)checkMenu[i];

                    for (int j = 0; j < tmi.SubItemsCount; j++)
                    {
                        if (tmi[j] is TransArticle tmiTransArticle)
                        {
                            TransArticle cm = (TransArticle)checktmi[j];
                            
                            // Only the sum side is null-checked here. The check article at the
                            // same position is assumed to hold a list of the same length.
                            if (tmiTransArticle.DiscountValues != null)
                            {
                                for (int i2 = 0; i2 < tmiTransArticle.DiscountValues.Count; i2++)
                                {
                                    DiscountValue dv1 = tmiTransArticle.DiscountValues[i2];
                                    DiscountValue dv2 = cm.DiscountValues[i2];
                                    dv1.Quantity = dv1.Quantity + dv2.Quantity;
                                    dv1.Amount = dv1.Amount + dv2.Amount;
                                }

                            }

                            if (tmiTransArticle.PromotionValues != null)
                            {
                                for (int i2 = 0; i2 < tmiTransArticle.PromotionValues.Count; i2++)
                                {
                                    var pv1 = tmiTransArticle.PromotionValues[i2];
                                    var pv2 = cm.PromotionValues[i2];
                                    pv1.Quantity += pv2.Quantity;
                                    if (pv2.Amount.HasValue)
                                        pv1.Amount = (pv1.Amount.HasValue ? pv1.Amount.Value : 0) + pv2.Amount.Value;
                                }

                            }
                            // Each inner article of the surviving menu gets a taxable amount of -1
                            // after its values are summed.
                            tmiTransArticle.SetTaxableAmount(-1);
                        }
                    }
                }
            }

            // The ID mapping is recorded before the total, and the caller deletes checkMenu
            // afterwards.
            idSubstitutions[checkMenu.ID] = sumMenu.ID;

            // The totals captured before the quantity change are restored, so the merged menu
            // shows the exact sum of both line totals.
            if (sumMenu.GetTotalPrice(bl) != summedTotalPrice + checkMenu.GetTotalPrice(bl))
            {
                sumMenu.SetTotalPrice(summedTotalPrice + checkMenu.GetTotalPrice(bl));
            }
            return true;
        }
    }
}
