using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using QUAVORIX.Debug;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.SharedLogic;
using QUAVORIX.Utilities;
using System.Diagnostics;
using QUAVORIX.Translation;
using QUAVORIX.Compression;
using QUAVORIX.Messaging;
using System.Windows.Forms;
using Trace = QUAVORIX.Debug.Trace;


namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public class PromotionManager
    {

        #region Variables

        private readonly BLogic BL;

        public DbPromotion[] Promotions;
        public bool SecondLevelPromotionsPresent;
        public bool SuggestedSalePresent;

        public DbPromotion[] MenuPromotions;

        public List<int> MenusSubjectToOfferPromotion;

        private int calculatePromotionsInProgressLevel;

        private const int MaxNumOfPermutations = 120;

        public bool WeightInvariantDiscount { get; set; }

        Dictionary<int, TransMenu> _transMenusInMemory = new Dictionary<int, TransMenu>();
        #endregion

        #region Helper methods

        #region Member methods

        public PromotionManager(BLogic bl)
        {
            BL = bl;
            WeightInvariantDiscount = false;
        }

        #endregion

        #region Static methods

        private bool ValidWhoAndWhen(DbPromotion promotion, int tableGuests, bool registeredCustomer, bool subsidized, Transaction transaction)
        {
            //Who:
            if (tableGuests < promotion.FromGuests || tableGuests > promotion.ToGuests)
            {
                // Number of guests not allowed for this promotion
                return false;
            }

            if (!BL.DB.IsValidVisibility(promotion.VisibilityCriteriaID))
            {
                return false;
            }

            if (subsidized)
            {
                if (!promotion.ApplyToSubsidizedCustomers)
                {
                    // Subsidized customers not allowed for this promotion
                    return false;
                }

                if (transaction.Customer == null)
                {
                    // No subsidized customers
                    return false;
                }

                // CostCenters/companies
                if (!ValidCostCenterAndCompany(promotion, transaction.Customer))
                {
                    // Not a valid Cost Center or Company
                    return false;
                }

                // Subsidies
                if (!ValidSubsidy(promotion, transaction.Customer))
                {
                    // Not a valid Subsidy
                    return false;
                }
            }
            else if (registeredCustomer)
            {
                if (!promotion.ApplyToRegisteredCustomers)
                {
                    // Registered customers not allowed for this promotion
                    return false;
                }

                if (transaction.Customer == null)
                {
                    // No registered customers
                    return false;
                }

                // CostCenters/companies
                if (!ValidCostCenterAndCompany(promotion, transaction.Customer))
                {
                    // Not a valid Cost Center or Company
                    return false;
                }
            }
            else
            {
                if (!promotion.ApplyToGenericCustomers)
                {
                    // Generic customers not allowed for this promotion
                    return false;
                }
            }

            //When:
            DateTime transactionDateTime;
            // A validity override for this shop, or for shop 0, replaces both the promotion's date
            // range and its day/time table.
            if (promotion.PromotionValiditiesOverride != null && promotion.PromotionValiditiesOverride.Where(x => x.shopID == BL.DB.Shop.ID || x.shopID == 0).Count() > 0)
            {
                DateTime nowDateTime = BL.SystemTime;
                int secondsFromTransactionStart = nowDateTime.Hour * 3600 + nowDateTime.Minute * 60 + nowDateTime.Second;
                // The time of day comes from the system clock but is placed on the bookkeeping
                // date. A sale booked on the previous business day is therefore checked against
                // that day's weekday.
                DateTime promoDateTime = transaction.BookkeepingDate.AddSeconds(secondsFromTransactionStart);
                bool matchingValidityFound = false;
                foreach (var val in promotion.PromotionValiditiesOverride.Where(x => x.shopID == BL.DB.Shop.ID || x.shopID == 0))
                {
                    if (val.ValidFrom <= transaction.BookkeepingDate && val.ValidTo >= transaction.BookkeepingDate)
                    {
                        // A negative StartTime means the override covers whole days. Any matching
                        // date range is then enough.
                        if (val.StartTime < 0)
                        {
                            matchingValidityFound = true;
                        }
                        else
                        {
                            matchingValidityFound |= BL.IsDateTimeInPeriod(promoDateTime, val.DayOfWeek, val.StartTime, val.EndTime);
                        }
                    }
                }
                return matchingValidityFound;
            }
            else
            {
                transactionDateTime = transaction.BookkeepingDate;
                if (promotion.ValidFrom > transactionDateTime)
                {
                    // Transaction before the validity start of the promotion
                    return false;
                }
                if (promotion.ValidTo < transactionDateTime)
                {
                    // Transaction after the validity end of the promotion
                    return false;
                }
                if (promotion.DayTimeValidities == null || promotion.DayTimeValidities.Length == 0)
                {
                    return true;
                }
            }
            return transaction.IsDayTimeValid(promotion.DayTimeValidities);
        }

        private static bool ValidCostCenterAndCompany(DbPromotion promotion, TransCustomer customer)
        {
            // CostCenters
            if (promotion.CostCenters != null && promotion.CostCenters.Length != 0)
            {
                bool found = false;
                for (int costCenterIdx = 0; costCenterIdx < promotion.CostCenters.Length; costCenterIdx++)
                {
                    if (promotion.CostCenters[costCenterIdx].CostCenterID == customer.Data.CostCenterID)
                    {
                        found = true;
                        break;
                    }
                }
                if (promotion.CostCentersExcluded)
                {
                    if (found)
                    {
                        // Prohibited Cost Center found
                        return false;
                    }
                }
                else
                {
                    if (!found)
                    {
                        // No valid Cost Center found
                        return false;
                    }
                }
            }

            if (promotion.Companies != null && promotion.Companies.Length != 0)
            {
                bool found = false;
                for (int companyIdx = 0; companyIdx < promotion.Companies.Length; companyIdx++)
                {
                    if (promotion.Companies[companyIdx].CompanyID == customer.Data.CompanyID)
                    {
                        found = true;
                        break;
                    }
                }
                if (promotion.CompaniesExcluded)
                {
                    if (found)
                    {
                        // Prohibited Company found
                        return false;
                    }
                }
                else
                {
                    if (!found)
                    {
                        // No valid Company found
                        return false;
                    }
                }
            }
            return true;
        }

        private static bool ValidSubsidy(DbPromotion promotion, TransCustomer customer)
        {
            if (promotion.Subsidies != null && promotion.Subsidies.Length != 0)
            {
                bool found = false;
                for (int subsidyIdx = 0; subsidyIdx < promotion.Subsidies.Length; subsidyIdx++)
                {
                    if (promotion.Subsidies[subsidyIdx].SubsidyID == customer.Data.SubsidyID)
                    {
                        found = true;
                        break;
                    }
                }
                if (promotion.SubsidiesExcluded)
                {
                    if (found)
                    {
                        // Prohibited Subsidy found
                        return false;
                    }
                }
                else
                {
                    if (!found)
                    {
                        // No valid Subsidy found
                        return false;
                    }
                }
            }
            return true;
        }

        private List<TransManualPromotion> GetManualPromotions(Transaction transaction, bool barcodePromotionsOnly)
        {
            List<TransManualPromotion> manualPromotions = new List<TransManualPromotion>();
            // The scan runs backwards from the end and stops at the first closed position, so only
            // activations entered after the last closed block are returned, newest first.
            for (int itemIdx = transaction.SubItemsCount - 1; itemIdx >= 0; itemIdx--)
            {
                TransItem item = transaction[itemIdx];
                if (item.Positioning <= TransItem.PosTypeFlags.Closed)
                {
                    break;
                }

                if (item.ItemType == TransItem.ItemTypes.TransManualPromotion)
                {
                    TransManualPromotion actManualPromo = item as TransManualPromotion;
                    if (barcodePromotionsOnly)
                    {
                        if (!String.IsNullOrEmpty(actManualPromo.ActivationBarcode) ||
                            !String.IsNullOrEmpty(actManualPromo.ActivationVariableBarcode))
                        {
                            manualPromotions.Add((TransManualPromotion)item);
                        }
                    }
                    else
                    {
                        manualPromotions.Add((TransManualPromotion)item);
                    }
                }
            }
            return manualPromotions;
        }

        private List<TmpPromotion> CheckWhoAndWhen(Transaction transaction, bool singleItemOnly, bool secondLevelPromotions, bool suggestedSale, List<int> excludedPromotions)
        {
            //Who:
            bool registeredCustomer = false;
            bool subsidized = false;
            int tableGuests = 0;
            if (transaction.Customer != null)
            {
                registeredCustomer = true;

                if (transaction.Customer.Subsidy != null)
                {
                    subsidized = true;
                }
            }
            if (transaction.Table != null)
            {
                tableGuests = transaction.GuestsNum;
            }

            //When:
            List<TransManualPromotion> manualPromotions = GetManualPromotions(transaction, false);

            //Amount
            decimal? transAmount = null;

            //Cycle
            List<TmpPromotion> validPromotions = new List<TmpPromotion>();
            if (Promotions != null)
            {
                for (int promoIdx = 0; promoIdx < Promotions.Length; promoIdx++)
                {
                    DbPromotion promo = Promotions[promoIdx];

                    if (excludedPromotions != null && excludedPromotions.Contains(promo.ID))
                    {
                        continue;
                    }

                    if (promo.UseSimpleActions)
                    {
                        if (promo.SimpleActions == null)
                        {
                            continue;
                        }
                        if (promo.SimpleActions.Length == 0)
                        {
                            continue;
                        }
                    }
                    else
                    {
                        if (promo.Actions == null || promo.Actions.Length == 0)
                        {
                            continue;
                        }
                    }
                    if (singleItemOnly && !promo.SingleItem)
                    {
                        continue;
                    }
                    // In single-item mode, promotions with a finite positive limit are skipped.
                    // Their instance count depends on the whole transaction.
                    if (singleItemOnly && promo.MaxPromotions < Int32.MaxValue && promo.MaxPromotions > 0)
                    {
                        continue;
                    }
                    if (suggestedSale)
                    {
                        if (promo.SuggestedSaleRemainingArticles <= 0)
                        {
                            continue;
                        }
                        // For suggested sales, a promotion with one group of exactly one item is
                        // skipped. Any single matching item would activate it directly, so nothing
                        // would be left to suggest.
                        if (promo.ItemGroups.Length == 1)
                        {
                            PromotionItemGroup grp = promo.ItemGroups[0];
                            if (grp.FromQuantity == 1 && grp.ToQuantity == 1)
                            {
                                continue;
                            }
                        }
                    }
                    if (secondLevelPromotions != promo.SecondLevelPromotion)
                    {
                        continue;
                    }

                    if (!ValidWhoAndWhen(promo, tableGuests, registeredCustomer, subsidized, transaction))
                    {
                        continue;
                    }

                    if (promo.MinTransactionAmount != null)
                    {
                        // The transaction amount is computed lazily once and then reused for every
                        // later promotion with a minimum amount. The gross-amount correction
                        // applied is the one for the first such promotion.
                        if (!transAmount.HasValue)
                        {
                            transAmount = 0;
                            foreach (TransArticle art in transaction.GetItems(TransItem.ItemTypes.TransArticle, true))
                            {
                                if (!art.Excluded && !art.Deleted)
                                {
                                    transAmount += art.TotalPrice;
                                }
                            }
                            decimal grossAmount = transAmount.Value;
                            BL.PM.CalculatePromoTransactionGrossAmount(promo, transaction, ref grossAmount);
                            transAmount = grossAmount;
                        }
                        // The absolute value is compared so that a return transaction with a
                        // negative total can still reach the minimum.
                        if (Math.Abs(transAmount.Value) < promo.MinTransactionAmount)
                        {
                            continue;
                        }
                    }

                    if (promo.ActivationMode == DbPromotion.ActivationModes.Automatic)
                    {
                        validPromotions.Add(new TmpPromotion(BL, promo));
                        continue;
                    }

                    //Manual check Id and number of activations:
                    if (manualPromotions.Any(mp => mp.Data.ID == promo.ID))
                    {
                        TransManualPromotion lastManual = null;
                        // A copy is used because MaxPromotions is rewritten from the activations.
                        // The shared Promotions entry must keep its configured limit.
                        DbPromotion dbPromo = (DbPromotion)promo.GetACopy();
                        dbPromo.MaxPromotions = 0;
                        foreach (TransManualPromotion actManual in manualPromotions)
                        {
                            if (actManual.Data.ID == promo.ID)
                            {
                                // One activation with an unlimited count makes the sum unlimited.
                                // Otherwise the limits add up, so two activations allowing 2 each
                                // give 4.
                                if (actManual.Data.MaxPromotions == Int32.MaxValue)
                                {
                                    dbPromo.MaxPromotions = Int32.MaxValue;
                                }
                                else
                                {
                                    dbPromo.MaxPromotions += actManual.Data.MaxPromotions;
                                }
                                lastManual = actManual;
                            }
                        }
                        TmpPromotion tmpProm = new TmpPromotion(BL, dbPromo);
                        if (lastManual != null)
                        {
                            tmpProm.OperatorId = lastManual.OperatorID;
                            tmpProm.SupervisorId = lastManual.SupervisorId;
                            tmpProm.Timestamp = lastManual.Timestamp;
                            if (!String.IsNullOrWhiteSpace(lastManual.ActivationBarcode) || !String.IsNullOrWhiteSpace(lastManual.ActivationVariableBarcode))
                            {
                                // For barcode activations, each scanned barcode of this promotion
                                // adds one instance.
                                tmpProm.Quantity = manualPromotions.Count(mp => mp.Data.ID == lastManual.Data.ID);
                            }

                            int nOfActions = tmpProm.Promotion.Actions.Count();
                            int nOfArtActions = tmpProm.Promotion.Actions.Count(p => p.Action == DbPromotionAction.ActivationActions.DiscountAllArticlesOfPromoted);
                            int nOfVoucherActions = tmpProm.Promotion.Actions.Count(p => p.Action == DbPromotionAction.ActivationActions.VoucherPromotion || p.Action == DbPromotionAction.ActivationActions.PrintText);
                            // When the only item actions are DiscountAllArticlesOfPromoted,
                            // optionally with vouchers or texts, the instance count is capped at
                            // the configured MaxPromotions and not at the summed limit.
                            if (nOfArtActions > 0 && nOfActions == nOfArtActions + nOfVoucherActions)
                            {
                                tmpProm.Quantity = tmpProm.Quantity > promo.MaxPromotions ? promo.MaxPromotions : tmpProm.Quantity;
                            }
                        }

                        validPromotions.Add(tmpProm);
                    }
                }
            }

            // Menu-generating promotions are considered only for a full first-level calculation
            // and only when RecalcOriginalVATIndex is 0.
            if (!singleItemOnly && !secondLevelPromotions && MenuPromotions != null && transaction.RecalcOriginalVATIndex == 0)
            {
                for (int promoIdx = 0; promoIdx < MenuPromotions.Length; promoIdx++)
                {
                    DbPromotion promo = MenuPromotions[promoIdx];

                    // Menu promotions are checked as for a generic customer, whoever the actual
                    // customer is.
                    if (!ValidWhoAndWhen(promo, tableGuests, false, false, transaction))
                    {
                        continue;
                    }

                    validPromotions.Add(new TmpPromotion(BL, promo));
                }
            }

            BL.PM.PromoCheckWhoAndWhen(transaction, singleItemOnly, suggestedSale, validPromotions);
            return validPromotions;
        }

        private bool DistributeArticlesAndMenus(List<TmpPromotion> validPromotions, List<TransArticle> articles, List<TransMenu> menus)
        {
            if (validPromotions.Count == 0)
            {
                return false;
            }
            bool commonItems = false;

            List<TransItem> items = new List<TransItem>();
            foreach (TransArticle art in articles)
            {
                items.Add(art);
            }
            if (menus != null)
            {
                foreach (TransMenu menu in menus)
                {
                    items.Add(menu);
                }
            }

            // Identify valid groups for each item, accounting for the promotion validity
            foreach (TransItem item in items)
            {
                int itemsCounter = 0;
                foreach (TmpPromotion promo in validPromotions)
                {
                    bool itemIsUsed = false;
                    PromotionItemGroup usedGroup = null;
                    decimal itemFactor = 1;
                    bool useWeight = false;
                    int itemGroupID = 0;

                    if (item.ItemType == TransItem.ItemTypes.TransArticle)
                    {
                        TransArticle art = item as TransArticle;
                        if (art.ExcludedFromPromotions || (art.BelongsToMenu && !BL.PM.PromotionAllowExcludedItem(art, promo)))
                        {
                            continue;
                        }
                        // A manually priced item may still be promoted if it has no price list or
                        // if its article prompts for a price.
                        bool allowAppliedToPromotedItems = !art.ManualPrice || art.Prices == null || art.Prices.Length == 0
                            || art.Data.PromptPrice;
                        if (!promo.Promotion.IsGenerateMenuPromotion
                            && art.Data.ExcludeFromPromotions)
                        {
                            allowAppliedToPromotedItems = false;
                        }
                        if (art.OwnerMenuItem != null && !promo.Promotion.ContainsMenus)
                        {
                            allowAppliedToPromotedItems = false;
                        }
                        if (promo.Promotion.SecondLevelPromotion && !promo.Promotion.ApplyToPromotedArticles
                            && art.PromotionValues != null && art.PromotionValues.Count > 0)
                        {
                            allowAppliedToPromotedItems = false;
                        }
                        if (!BL.PM.PromotionAllowItem(art, promo, allowAppliedToPromotedItems))
                        {
                            continue;
                        }

                        if (promo.Promotion.PricelevelIDs != null && Array.IndexOf(promo.Promotion.PricelevelIDs, art.PricelevelID) < 0)
                        {
                            continue;
                        }
                        decimal discountedAmount = 0;

                        // Not considering prepayments, the prepayment discounts should be considered in a second promotion level, 
                        // they represent the effect of using the cash card again.
                        foreach (DiscountValue discount in art.DiscountValues)
                        {
                            if (!discount.PrepaymentBonus && !discount.ApplyAfterPromotions)
                            {
                                discountedAmount += discount.Amount;
                            }
                        }

                        if (discountedAmount != 0)
                        {
                            // For menu-generating promotions, an item counts as discounted only if
                            // a gross (horizontal) transaction discount caused it. Other discounts
                            // are ignored, so the item can still be collected into a menu.
                            if (promo.Promotion.IsGenerateMenuPromotion)
                            {
                                //check if the discounted article is genearted by an horizontal discount
                                bool discountByDiscount = false;
                                foreach (DiscountValue discount in art.DiscountValues)
                                {
                                    if (art.GetItem(discount.TransDiscountItemID) is TransDiscount &&
                                        (art.GetItem(discount.TransDiscountItemID) as TransDiscount).Data.AppliedOn == DbDiscount.ApplicationType.Gross)
                                    {
                                        discountByDiscount = true;
                                    }
                                }
                                if (!discountByDiscount)
                                {
                                    discountedAmount = 0;
                                }
                            }
                        }

                        // A discounted item enters the promotion only when
                        // ApplyToDiscountedArticles is set. The first group containing the item
                        // wins.
                        if (promo.Promotion.ApplyToDiscountedArticles || discountedAmount == 0)
                        {
                            itemFactor = 1;
                            useWeight = false;
                            itemGroupID = 0;
                            for (int groupIdx = 0; groupIdx < promo.Promotion.ItemGroups.Length; groupIdx++)
                            {
                                int UOMUnitId = 0;
                                if (art.UOM != null)
                                {
                                    UOMUnitId = art.UOM.ID;
                                }
                                if (promo.Promotion.ItemGroups[groupIdx].ContainsArticle(art.Data, UOMUnitId, ref itemFactor, ref itemGroupID, ref useWeight))
                                {
                                    itemIsUsed = true;
                                    usedGroup = promo.Promotion.ItemGroups[groupIdx];
                                    break;
                                }
                            }

                            BL.PM.PromotionDistributeItem(art, null, null, null, usedGroup, ref itemFactor, ref itemGroupID, ref itemIsUsed);
                        }
                    }
                    else if (item.ItemType == TransItem.ItemTypes.TransMenu)
                    {
                        TransMenu menu = item as TransMenu;

                        if (menu.ExcludedFromPromotions && !BL.PM.PromotionAllowExcludedItem(menu, promo))
                        {
                            continue;
                        }
                        bool allowAppliedToPromotedItems = !menu.ManualPrice || menu.Prices == null || menu.Prices.Length == 0;
                        if (menu.Data.ExcludeFromPromotions)
                        {
                            allowAppliedToPromotedItems = false;
                        }
                        if (promo.Promotion.SecondLevelPromotion && !promo.Promotion.ApplyToPromotedArticles
                            && menu.PromotionValues != null && menu.PromotionValues.Count > 0)
                        {
                            allowAppliedToPromotedItems = false;
                        }
                        if (!BL.PM.PromotionAllowItem(menu, promo, allowAppliedToPromotedItems))
                        {
                            continue;
                        }

                        if (promo.Promotion.PricelevelIDs != null && Array.IndexOf(promo.Promotion.PricelevelIDs, menu.PricelevelID) < 0)
                        {
                            continue;
                        }
                        decimal discountedAmount = 0;

                        // Not considering prepayments, the prepayment discounts should be considered in a second promotion level, 
                        // they represent the effect of using the cash card again.
                        foreach (DiscountValue disc in menu.DiscountValues)
                        {
                            if (!disc.PrepaymentBonus && !disc.ApplyAfterPromotions)
                            {
                                discountedAmount += disc.Amount;
                            }
                        }

                        if (promo.Promotion.ApplyToDiscountedArticles || discountedAmount == 0)
                        {
                            itemFactor = 1;
                            itemGroupID = 0;
                            for (int groupIdx = 0; groupIdx < promo.Promotion.ItemGroups.Length; groupIdx++)
                            {
                                if (promo.Promotion.ItemGroups[groupIdx].ContainsMenu(menu.Data, ref itemFactor, ref itemGroupID))
                                {
                                    itemIsUsed = true;
                                    usedGroup = promo.Promotion.ItemGroups[groupIdx];
                                    break;
                                }
                            }
                            BL.PM.PromotionDistributeItem(menu, null, null, null, usedGroup, ref itemFactor, ref itemGroupID, ref itemIsUsed);
                        }
                    }

                    if (itemIsUsed)
                    {
                        promo.AddItemInGroup(usedGroup, item, itemFactor, itemGroupID, useWeight);
                        itemsCounter++;
                    }
                    // An item that lands in more than one promotion makes the promotions compete.
                    // The caller then tries permutations instead of a single pass.
                    if (itemsCounter > 1)
                    {
                        commonItems = true;
                    }
                }
            }
            // The plugin may add competing items. Its result is combined with OR so that it cannot
            // clear an overlap found here.
            commonItems = BL.PM.AfterPromotionsDistributeItems(validPromotions, items) || commonItems;
            return commonItems;
        }

        private void CalculateSamePromoQuantityAmount(List<TmpPromotion> validPromotions, TmpPromotion reference, int fromIndex, int toIndex, out int usedSoldQuantity, out int usedReturnedQuantity, out decimal soldAmount, out decimal returnedAmount)
        {
            usedSoldQuantity = 0;
            usedReturnedQuantity = 0;
            soldAmount = 0;
            returnedAmount = 0;
            if (reference.Promotion.MaxPromotions < Int32.MaxValue || reference.Promotion.MaxPromotionAmount < decimal.MaxValue)
            {
                for (int i = fromIndex; i <= toIndex; i++)
                {
                    TmpPromotion check = validPromotions[i];
                    if (check.Promotion.CombinationID == reference.Promotion.CombinationID)
                    {
                        if (check.Returned)
                        {
                            usedReturnedQuantity += check.Quantity;
                            returnedAmount += check.OfferedAmount + check.Amount + check.Discount;
                        }
                        else
                        {
                            usedSoldQuantity += check.Quantity;
                            soldAmount += check.OfferedAmount + check.Amount + check.Discount;
                        }
                    }
                }
            }
        }

        private void DiscardPromosWithoutArticles(List<TmpPromotion> validPromotions, ref bool tryAllPermutations)
        {
            for (int i = validPromotions.Count - 1; i >= 0; i--)
            {
                TmpPromotion promo = validPromotions[i];
                int soldQuantity, returnedQuantity;
                promo.CalculatePromoQuantity(0, 0, out soldQuantity, out returnedQuantity);
                if (soldQuantity == 0 && returnedQuantity == 0)
                {
                    validPromotions.RemoveAt(i);
                    continue;
                }

                if (promo.Promotion.BlockedPromotions != null)
                {
                    // Blocking rules between promotions depend on order, so their presence forces
                    // the permutation search.
                    tryAllPermutations = true;
                }

                if (!tryAllPermutations)
                {
                    if (promo.Promotion.Actions != null)
                    {
                        foreach (DbPromotionAction action in promo.Promotion.Actions)
                        {
                            // DiscountAllArticlesOfPromoted reaches beyond the promotion's own
                            // items, so its outcome depends on order as well.
                            if (action.Action == DbPromotionAction.ActivationActions.DiscountAllArticlesOfPromoted)
                            {
                                tryAllPermutations = true;
                                break;
                            }
                        }
                    }
                }

                promo.SortArticlesByPrice();
            }
        }

        private void EstimatePromotions(List<TmpPromotion> validPromotions, Transaction transaction, Transaction promotedTransaction, bool secondLevelPromotions)
        {
            int i = 0;
            while (i < validPromotions.Count)
            {
                TmpPromotion reference = validPromotions[i];
                int soldQuantity, returnedQuantity, sameReferenceSoldQuantity, sameReferenceReturnedQuantity;
                decimal soldAmount, returnedAmount;
                // Instances of the same combination that were already expanded before this entry
                // are subtracted, so MaxPromotions is shared across the combination.
                CalculateSamePromoQuantityAmount(validPromotions, reference, 0, i - 1, out sameReferenceSoldQuantity,
                                                 out sameReferenceReturnedQuantity, out soldAmount, out returnedAmount);
                reference.CalculatePromoQuantity(sameReferenceSoldQuantity, sameReferenceReturnedQuantity, out soldQuantity, out returnedQuantity);

                bool firstUsed = false;
                if (soldQuantity > 0)
                {
                    firstUsed = true;
                }
                else if (returnedQuantity > 0)
                {
                    reference.Returned = true;
                }
                i++;

                // The reference entry itself counts as the first sold instance, and copies are
                // inserted right after it. For example, with 3 sold and 1 returned, the reference
                // is followed by 2 sold copies and 1 returned copy. When nothing is sold, the
                // reference becomes the first returned instance.
                for (int singleIndex = (firstUsed ? 1 : 0); singleIndex < soldQuantity; singleIndex++)
                {
                    TmpPromotion copy = reference.GetACopy();
                    validPromotions.Insert(i++, copy);
                }
                for (int singleIndex = (firstUsed ? 0 : 1); singleIndex < returnedQuantity; singleIndex++)
                {
                    TmpPromotion copy = reference.GetACopy();
                    copy.Returned = true;
                    validPromotions.Insert(i++, copy);
                }
            }

            List<TransItem> items = new List<TransItem>();

            foreach (TransArticle art in transaction.GetItems(TransItem.ItemTypes.TransArticle, true))
            {
                items.Add(art);
                art.ClearDiscountValues(true, secondLevelPromotions);
                // Each article gets one temporary slot per started unit, so a quantity of 2.5 gets
                // 3 slots. These slots record how much earlier promotions already took from each
                // unit.
                art.TmpPromosAmount = new TmpPromosAmountContainer((int)Math.Ceiling(Math.Abs(art.SafeQuantity)));
            }

            foreach (TransMenu menu in transaction.GetItems(TransItem.ItemTypes.TransMenu, false))
            {
                items.Add(menu);
                menu.ClearDiscountValues(true, secondLevelPromotions);
                menu.TmpPromosAmount = new TmpPromosAmountContainer((int)Math.Ceiling(Math.Abs((double)menu.Quantity)));
            }
            // Sorting must happen after the expansion so that copies are ordered together with the
            // other promotions.
            BL.PM.SortPromotions(validPromotions, true);

            i = 0;
            while (i < validPromotions.Count)
            {
                bool deleteCurrentPromo = false;
                TmpPromotion promo = validPromotions[i];

                // Promoted items are chosen again for every instance, because earlier instances
                // have already deducted the quantities they used.
                promo.FindPromotedItems();
                promo.Actions = new List<TmpPromotionAction>();

                // The promoted amount is compared in absolute value so that returned instances,
                // which have negative amounts, pass the same minimum.
                if (Math.Abs(promo.PromotedItemsAmount) >= promo.Promotion.MinPromotedArticlesAmount)
                {
                    if (promo.Promotion.UseSimpleActions)
                    {
                        foreach (TmpPromoItem item in promo.PromotedItems)
                        {
                            if (item.QuantityAvailable != 0)
                            {
                                DbPromotionSimpleAction simpleAction = null;
                                for (int j = 0; j < promo.Promotion.SimpleActions.Length; j++)
                                {
                                    DbPromotionSimpleAction tmpSimpleAction = promo.Promotion.SimpleActions[j];
                                    if (BL.PM.PromoCheckSimpleAction(tmpSimpleAction, item))
                                    {
                                        simpleAction = tmpSimpleAction;
                                        break;
                                    }
                                }
                                if (simpleAction != null)
                                {
                                    DbPromotionAction action = new DbPromotionAction();
                                    action.Action = DbPromotionAction.ActivationActions.ForceTransactionTotal;
                                    switch (simpleAction.Action)
                                    {
                                        case DbPromotionSimpleAction.SimpleActivationActions.ArticlePrice:
                                            if (item.IsArticle && !item.GetArticle().IsCountedArticle)
                                            {
                                                // For a weighed article, the simple action price is
                                                // given per weight unit. For example, 0.5 kg at 12
                                                // becomes 6.
                                                action.PromotedAmount = Util.Round(Math.Abs(item.GetArticle().NotCountedQty) * simpleAction.ActionAmount, BL.DB.SystemParameters.RoundFactor);
                                            }
                                            else
                                            {
                                                action.PromotedAmount = simpleAction.ActionAmount;
                                            }
                                            break;
                                        case DbPromotionSimpleAction.SimpleActivationActions.AwayAmount:
                                            // PromotedAmount holds the target price. An amount off
                                            // of 3 on a 20 total becomes a forced total of 17.
                                            action.PromotedAmount = Math.Abs(promo.PromotedItemsAmount) - simpleAction.ActionAmount;
                                            break;
                                        case DbPromotionSimpleAction.SimpleActivationActions.Percentage:
                                            // A percentage off becomes the remaining price. For
                                            // example, 25% of 40 leaves 30.
                                            action.PromotedAmount = Math.Abs(promo.PromotedItemsAmount - promo.PromotedItemsAmount * simpleAction.ActionAmount / 100);
                                            break;
                                    }
                                    TmpPromotionAction tmp = new TmpPromotionAction(action, promo);
                                    tmp.SimpleAction = simpleAction;

                                    EstimateForceAmount(promo, tmp);
                                    BL.PM.AfterEstimatePromotionAction(validPromotions, promo, tmp, transaction);
                                    // The plugin hook may remove this instance from the list. The
                                    // instance is then dropped, and the loop index must not
                                    // advance.
                                    if (!validPromotions.Contains(promo))
                                    {
                                        deleteCurrentPromo = true;
                                        break;
                                    }
                                    if (tmp.PromotionAmount != 0)
                                    {
                                        DistributeTemporaryDiscounts(tmp);
                                        promo.Actions.Add(tmp);
                                        // Only the first simple action with a non-zero effect is
                                        // used for the instance.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        for (int j = 0; j < promo.Promotion.Actions.Length; j++)
                        {
                            TmpPromotionAction tmp = new TmpPromotionAction(promo.Promotion.Actions[j], promo);

                            if (!BL.PM.BeforeEstimatePromotionAction(validPromotions, promo, tmp, transaction, promotedTransaction))
                            {
                                switch (tmp.Action.Action)
                                {
                                    case DbPromotionAction.ActivationActions.ForceTransactionTotal:
                                        EstimateForceAmount(promo, tmp);
                                        break;
                                    case DbPromotionAction.ActivationActions.DiscountDeunitedArticles:
                                    case DbPromotionAction.ActivationActions.DiscountUnitedArticles:
                                        EstimateDiscountArticles(validPromotions, i, promo, tmp, transaction);
                                        break;
                                    case DbPromotionAction.ActivationActions.OfferUnitedArticles:
                                    case DbPromotionAction.ActivationActions.OfferDeunitedArticles:
                                        EstimateOfferArticles(promo, tmp);
                                        break;
                                    case DbPromotionAction.ActivationActions.DiscountAllUnitedArticlesOfPromoted:
                                        EstimateDiscountPromoted(validPromotions, i, promo, tmp, transaction, false);
                                        break;
                                    case DbPromotionAction.ActivationActions.DiscountAllArticlesOfPromoted:
                                        EstimateDiscountPromoted(validPromotions, i, promo, tmp, transaction, true);
                                        break;
                                    case DbPromotionAction.ActivationActions.AddArticle:
                                        EstimateSellArticle(promo, tmp, transaction);
                                        break;
                                    case DbPromotionAction.ActivationActions.ProposeMenu:
                                        EstimateMenuCreation(promo, tmp, transaction);
                                        break;
                                }
                                BL.PM.AfterEstimatePromotionAction(validPromotions, promo, tmp, transaction);
                            }
                            if (!validPromotions.Contains(promo))
                            {
                                deleteCurrentPromo = true;
                                break;
                            }

                            if (tmp.Action.Action == DbPromotionAction.ActivationActions.VoucherPromotion && !promo.Returned)
                            {
                                bool barcodeAvailable = false;
                                var voucherPromo = BL.DB.GetPromotionByID(tmp.Action.VoucherPromotionID);
                                if (voucherPromo != null && voucherPromo.GenerateVariableBarcode && !String.IsNullOrEmpty(voucherPromo.VariableBarcodeFixedPart))
                                {
                                    barcodeAvailable = true;
                                }
                                else if (BL.DB.GetFirstPromotionActivationRecordNoWildcard(tmp.Action.VoucherPromotionID) != null)
                                {
                                    barcodeAvailable = true;
                                }

                                // A voucher needs a barcode, either a generated variable one or a
                                // stored activation record. Otherwise the whole instance is
                                // disabled, so no voucher is printed without a code.
                                if (!barcodeAvailable)
                                {
                                    //We don't want to print the PromotionVoucher with an empty barcode -> cancel the whole promotion
                                    Trace.Trc("Unable to print the promotion voucher as no valid barcode was found");
                                    promo.ForcedDisabled = true;
                                    break;
                                }

                                if (voucherPromo != null && voucherPromo.GenerateVariableBarcode && voucherPromo.DiscountInBarcode && voucherPromo.BarcodeDiscountValue != 0)
                                {
                                    int discountId = 0;
                                    foreach (DbPromotionAction voucherAction in voucherPromo.Actions)
                                    {
                                        if (voucherAction.Action == DbPromotionAction.ActivationActions.DiscountAllArticlesOfPromoted || voucherAction.Action == DbPromotionAction.ActivationActions.DiscountAllUnitedArticlesOfPromoted)
                                        {
                                            discountId = voucherAction.DiscountID;
                                            break;
                                        }
                                    }
                                    if (discountId == 0)
                                    {
                                        Trace.Trc("Unable to identify referenced promotion discount for barcode voucher");
                                        promo.ForcedDisabled = true;
                                        break;
                                    }
                                    if (voucherPromo.BarcodeDiscountType == DbPromotion.BarcodeDiscountTypes.ArticlePercentage
                                        || voucherPromo.BarcodeDiscountType == DbPromotion.BarcodeDiscountTypes.ArticleAmount)
                                    {
                                        DbPromotionAction dbVoucherAction = new DbPromotionAction();
                                        if (voucherPromo.BarcodeDiscountType == DbPromotion.BarcodeDiscountTypes.ArticlePercentage)
                                        {
                                            dbVoucherAction.Action = DbPromotionAction.ActivationActions.DiscountAllArticlesOfPromoted;
                                        }
                                        else
                                        {
                                            dbVoucherAction.Action = DbPromotionAction.ActivationActions.DiscountAllUnitedArticlesOfPromoted;
                                        }
                                        dbVoucherAction.DiscountID = discountId;
                                        dbVoucherAction.PromotionID = promo.Promotion.ID;
                                        DbDiscount voucherDiscount = BL.DB.GetDiscountByID(discountId, true);
                                        // Percentage types are turned into their separated form
                                        // and all other types into AmountSeparated, so the
                                        // estimated voucher discount stays apart from other
                                        // discounts.
                                        if (voucherDiscount.Type == DbDiscount.DiscountType.Percentage || voucherDiscount.Type == DbDiscount.DiscountType.PercentageSeparated)
                                        {
                                            voucherDiscount.Type = DbDiscount.DiscountType.PercentageSeparated;
                                        }
                                        else
                                        {
                                            voucherDiscount.Type = DbDiscount.DiscountType.AmountSeparated;
                                        }
                                        // The single cached value with a high threshold makes the
                                        // barcode value apply whatever the discountable amount is.
                                        voucherDiscount.CachedDiscountValues = new DbDiscountValue[1];
                                        voucherDiscount.CachedDiscountValues[0] = new DbDiscountValue()
                                        {
                                            Discount = voucherPromo.BarcodeDiscountValue,
                                            DiscountID = discountId,
                                            Threshold = 99999,
                                        };
                                        TmpPromotionAction voucherTmp = new TmpPromotionAction(dbVoucherAction, promo);
                                        EstimateDiscountPromoted(validPromotions, i, promo, voucherTmp, transaction, voucherPromo.BarcodeDiscountType == DbPromotion.BarcodeDiscountTypes.ArticlePercentage, voucherDiscount);
                                        //the voucher value derives from the discount that the referenced promotion would apply
                                        if (voucherTmp.Discount != null && voucherTmp.Discount.TotalDiscount != 0)
                                        {
                                            tmp.VoucherPromotionValue = voucherTmp.Discount.TotalDiscount;
                                        }
                                        else
                                        {
                                            Trace.Trc("Unable to evaluate referenced promotion discount for barcode voucher");
                                            promo.ForcedDisabled = true;
                                            break;
                                        }
                                    }
                                    else if (voucherPromo.BarcodeDiscountType == DbPromotion.BarcodeDiscountTypes.AmountFixed)
                                    {
                                        tmp.VoucherPromotionValue = voucherPromo.BarcodeDiscountValue;
                                    }
                                    else if (voucherPromo.BarcodeDiscountType == DbPromotion.BarcodeDiscountTypes.AmountMultiple
                                        && (voucherPromo.BarcodeDiscountThreshold ?? 0) > 0)
                                    {
                                        int repetition = voucherPromo.BarcodeDiscountRepetition ?? int.MaxValue;
                                        // The voucher is worth one value per full threshold of the
                                        // transaction total, capped by the repetition count. For
                                        // example, a total of 57 with a threshold of 20 and a
                                        // value of 5 gives n = 2 and a voucher of 10.
                                        int n = Math.Min((int)(transaction.Total / voucherPromo.BarcodeDiscountThreshold.Value), repetition);
                                        tmp.VoucherPromotionValue = voucherPromo.BarcodeDiscountValue * n;
                                        if (tmp.VoucherPromotionValue == 0)
                                        {
                                            // A multiple voucher worth 0 is not added as an
                                            // action.
                                            continue;
                                        }
                                    }
                                }
                            }
                            // Actions that change no amount still count if they add an article,
                            // print text, issue a voucher on a sale, or offer items.
                            if (tmp.PromotionAmount != 0 || tmp.PromotionDiscount != 0 || tmp.PluginAmount != 0 || tmp.Action.Action == DbPromotionAction.ActivationActions.AddArticle || (tmp.Action.Action == DbPromotionAction.ActivationActions.VoucherPromotion && !promo.Returned) || tmp.Action.Action == DbPromotionAction.ActivationActions.PrintText || ((tmp.Action.Action == DbPromotionAction.ActivationActions.OfferUnitedArticles || tmp.Action.Action == DbPromotionAction.ActivationActions.OfferDeunitedArticles) && (tmp.OfferedItems != null && tmp.OfferedItems.Count > 0)))
                            {
                                DistributeTemporaryDiscounts(tmp);
                                promo.Actions.Add(tmp);
                            }
                        }
                    }
                }

                if (!deleteCurrentPromo)
                {
                    if (promo.Promotion.MaxPromotionAmount < decimal.MaxValue && !promo.Returned)
                    {
                        int sameReferenceSoldQuantity, sameReferenceReturnedQuantity;
                        decimal sameReferenceSoldAmount, sameReferenceReturnedAmount;
                        CalculateSamePromoQuantityAmount(validPromotions, promo, 0, i - 1, out sameReferenceSoldQuantity,
                                                         out sameReferenceReturnedQuantity, out sameReferenceSoldAmount, out sameReferenceReturnedAmount);
                        // This is the budget left for this instance. Earlier sold instances carry
                        // negative amounts, so adding them lowers the budget. For example, a
                        // maximum of 10 after an earlier -4 leaves 6.
                        decimal alreadyUsedAmount = promo.Promotion.MaxPromotionAmount + sameReferenceSoldAmount;

                        foreach (TmpPromotionAction actionTmp in promo.Actions)
                        {
                            if (Math.Abs(actionTmp.PromotionAmount) > alreadyUsedAmount)
                            {
                                // The amount is cut to the remaining budget and keeps its sign,
                                // and the budget shrinks for the next action.
                                actionTmp.PromotionAmount = alreadyUsedAmount * Math.Sign(actionTmp.PromotionAmount);
                            }
                            alreadyUsedAmount -= Math.Abs(actionTmp.PromotionAmount);
                        }
                    }

                    if (promo.Activable)
                    {
                        // Later instances are checked from the end, so removing entries does not
                        // shift the ones still to be visited.
                        for (int j = validPromotions.Count - 1; j > i; j--)
                        {
                            TmpPromotion chkpromo = validPromotions[j];
                            bool deductArticles = true;

                            if (promo.Promotion.BlockedPromotions != null
                                && promo.Promotion.BlockedPromotions.ContainsKey(chkpromo.Promotion.ID))
                            {
                                // A blocked promotion is either removed completely or kept without
                                // giving up the items it shares. This depends on the configured
                                // exclusion behaviour.
                                if (promo.Promotion.BlockedPromotions[chkpromo.Promotion.ID] == DbPromotion.ExclusionBehavior.RemovePromo)
                                {
                                    validPromotions.RemoveAt(j);
                                    continue;
                                }
                                deductArticles = false;
                            }

                            //if the same promotion can be applied to promoted articles, no further deduction is to be made
                            if (deductArticles && promo.Promotion.ApplyToPromotedArticles && chkpromo.Promotion.ID == promo.Promotion.ID
                                && promo.Actions.Count == 0)
                            {
                                deductArticles = false;
                            }
                            // Once DiscountAllArticlesOfPromoted has applied, later copies of the
                            // same promotion would discount the same articles again, so they are
                            // removed.
                            if (deductArticles && chkpromo.Promotion.ID == promo.Promotion.ID && promo.Actions.Count > 0
                                && promo.Actions.Any(c => c != null && c.Action?.Action == DbPromotionAction.ActivationActions.DiscountAllArticlesOfPromoted))
                            {
                                validPromotions.RemoveAt(j);
                                continue;
                            }

                            // A promotion that only proposes a menu leaves its items available,
                            // because the menu is built from them later.
                            if (promo.Promotion.Actions.Length == 1 && promo.Promotion.Actions[0].Action == DbPromotionAction.ActivationActions.ProposeMenu)
                            {
                                deductArticles = false;
                            }

                            chkpromo.DeductItems(promo, deductArticles);

                            int usedSoldQuantity, usedReturnedQuantity;
                            decimal soldAmount, returnedAmount;
                            // Instances after j that belong to the same combination are
                            // subtracted, so that j keeps only what the limit still allows.
                            CalculateSamePromoQuantityAmount(validPromotions, promo, j + 1, validPromotions.Count - 1, out usedSoldQuantity,
                                                             out usedReturnedQuantity, out soldAmount, out returnedAmount);

                            int soldQuantity, returnedQuantity;
                            chkpromo.CalculatePromoQuantity(usedSoldQuantity, usedReturnedQuantity, out soldQuantity, out returnedQuantity);
                            if (soldQuantity == 0 && returnedQuantity == 0)
                            {
                                validPromotions.RemoveAt(j);
                            }
                        }
                        i++;
                    }
                    else
                    {
                        for (int j = validPromotions.Count - 1; j > i; j--)
                        {
                            TmpPromotion chkpromo = validPromotions[j];

                            // When an instance yields nothing, its items are still taken from
                            // later copies of the same promotion. Those copies would otherwise
                            // pick the same items and fail the same way.
                            if (chkpromo.Promotion.ID == promo.Promotion.ID && promo.Actions.Count == 0)
                            {
                                chkpromo.DeductItems(promo, true);
                            }
                        }
                        // The index is not incremented, because removal already moves the next
                        // promotion to index i.
                        validPromotions.RemoveAt(i);
                    }
                }

            }

            // The temporary slots are valid only during estimation and are cleared so that they
            // cannot affect later pricing.
            for (int j = 0; j < items.Count; j++)
            {
                if (items[j].ItemType == TransItem.ItemTypes.TransArticle)
                {
                    ((TransArticle)items[j]).TmpPromosAmount = null;
                }
                else
                {
                    ((TransMenu)items[j]).TmpPromosAmount = null;
                }
            }
        }

        private void DistributeTemporaryDiscounts(TmpPromotionAction action)
        {
            if (action.Action.Action != DbPromotionAction.ActivationActions.ProposeMenu)
            {

                if (action.OfferedItems != null)
                {
                    foreach (TmpPromoItem item in action.OfferedItems)
                    {
                        if (item.IsArticle)
                        {
                            if (!item.GetArticle().IsCountedArticle)
                            {
                                // Offered items lose their full price for the offered quantity. A
                                // weighed article uses its total price, and other items use the
                                // unit price.
                                item.PreviousPromosAmount -= item.GetArticle().TotalPrice * item.OfferedQuantity * item.ItemSign;
                            }
                            else
                            {
                                item.PreviousPromosAmount -= item.GetArticle().UnitPrice * item.OfferedQuantity * item.ItemSign;
                            }
                        }
                        else
                        {
                            item.PreviousPromosAmount -= item.GetMenu().TotalPrice / item.GetMenu().Quantity * item.OfferedQuantity * item.ItemSign;
                        }
                    }
                }
                else if (action.Action.Action == DbPromotionAction.ActivationActions.DiscountAllArticlesOfPromoted)
                {
                    decimal totalDiscount = action.PromotionDiscount;
                    decimal discountableAmount = 0;
                    if (action.Discount.ForcedDiscountableAmount.HasValue)
                    {
                        discountableAmount = action.Discount.ForcedDiscountableAmount.Value;
                    }
                    foreach (TransItem item in action.Discount.GetCurrentDiscountedArticles())
                    {
                        TransArticle art = item as TransArticle;
                        TransMenu menu = item as TransMenu;
                        if (art != null)
                        {
                            decimal removedDiscount = 0;
                            decimal articleDiscountableAmount = art.DiscountedAmount;
                            articleDiscountableAmount += art.TmpPromosAmount.GetAllPreviousPromosAmount();
                            if (discountableAmount != 0)
                            {
                                // The total discount is spread in proportion to each item's
                                // amount, and the last item takes the rounding remainder. For
                                // example, 3.00 over amounts of 10 and 20 gives 1.00 and then 2.00
                                // / 20 × 20 = 2.00.
                                removedDiscount = Util.Round((totalDiscount * articleDiscountableAmount) / discountableAmount, BL.CentFactor);
                            }
                            art.TmpPromosAmount.SetPreviousPromosAmount(1, removedDiscount,
                                                                        action.Owner.Promotion.ApplyToPromotedArticles);
                            totalDiscount -= removedDiscount;
                            discountableAmount -= articleDiscountableAmount;
                        }
                        else if (menu != null)
                        {
                            decimal removedDiscount = 0;
                            decimal menuDiscountableAmount = menu.DiscountedAmount;
                            menuDiscountableAmount += menu.TmpPromosAmount.GetAllPreviousPromosAmount();
                            if (discountableAmount != 0)
                            {
                                removedDiscount = Util.Round((totalDiscount * menuDiscountableAmount) / discountableAmount, BL.CentFactor);
                            }
                            menu.TmpPromosAmount.SetPreviousPromosAmount(1, removedDiscount,
                                                                        action.Owner.Promotion.ApplyToPromotedArticles);
                            totalDiscount -= removedDiscount;
                            discountableAmount -= menuDiscountableAmount;
                        }
                    }
                }
                else if (action.ActivatedItems != null)
                {
                    decimal totalDiscount = action.PromotionDiscount + action.PromotionAmount;
                    decimal discountableAmount = 0;
                    foreach (TmpPromoItem item in action.ActivatedItems)
                    {
                        discountableAmount += item.DiscountedAmount + item.PreviousPromosAmount;
                    }
                    foreach (TmpPromoItem item in action.ActivatedItems)
                    {
                        decimal removedDiscount = 0;
                        decimal itemDiscountableAmount = item.DiscountedAmount + item.PreviousPromosAmount;
                        if (discountableAmount != 0)
                        {
                            removedDiscount = Util.Round((totalDiscount * itemDiscountableAmount) / discountableAmount, BL.CentFactor);
                        }

                        // The share is written into as many slots as the promoted quantity covers,
                        // scaled by the item factor.
                        item.TmpPromosAmount.SetPreviousPromosAmount(item.PromotionQuantity * item.ItemFactor, removedDiscount,
                                                                     item.Owner.Owner.Promotion.ApplyToPromotedArticles);
                        totalDiscount -= removedDiscount;
                        discountableAmount -= itemDiscountableAmount;
                    }
                }
            }
        }

        private void EstimateMenuCreation(TmpPromotion promo, TmpPromotionAction action, Transaction transaction)
        {
            TransMenu discMenu;
            if (_transMenusInMemory.ContainsKey(action.Action.ArticleID))
            {
                discMenu = _transMenusInMemory[action.Action.ArticleID];
            }
            else
            {
                // The probe menu is cached per menu ID for one estimation run, so permutations do
                // not rebuild it.
                discMenu = new TransMenu(transaction, BL.DB.GetMenuByID(action.Action.ArticleID), 1);
                _transMenusInMemory.Add(action.Action.ArticleID, discMenu);
            }
            discMenu.GeneratedAutomatically = true;

            // The menu is inserted into the transaction only to price it, using copies of the
            // articles. The finally block removes it again.
            InsertEmptyMenuInTransactionMovingDistinctArticles(discMenu, transaction, -1, promo, true);

            try
            {
                if (!transaction.PropagatePricelevel(discMenu))
                {
                    promo.ForcedDisabled = true;
                    Trace.Trc("The menu '{0}' has not been created in automatic, because could not force its pricelevel as required.", discMenu.Data.Description);
                }
                if (discMenu.Data.PriceType != DbMenu.Prices.priceOnMenu && discMenu.MenuPrice == 0)
                {
                    promo.ForcedDisabled = true;

                    Trace.Trc("The menu '{0}' was not created in automatic, because it has not a valid price for the current pricelevel.",
                                discMenu.Data.Description);
                }

                if (promo.Returned)
                {
                    // For a returned instance the amounts are negative, so the saving is the menu
                    // price plus the promoted amount, clamped at zero when positive is wrong.
                    action.PromotionAmount = -(discMenu.MenuPrice + promo.PromotedItemsAmount);
                    if (action.PromotionAmount < 0)
                    {
                        action.PromotionAmount = 0;
                    }
                }
                else
                {
                    // The saving is the menu price minus the price of the separate items. A menu
                    // that costs more than the items gives 0.
                    action.PromotionAmount = discMenu.MenuPrice - promo.PromotedItemsAmount;
                    if (action.PromotionAmount > 0)
                    {
                        action.PromotionAmount = 0;
                    }
                }
                if (action.PromotionAmount == 0)
                {
                    // If the prices applied by the menu are dinamic, consider the minimum plugin amount, otherwise
                    // if there is not any different application of prices the menu turns out utterly useless
                    if (discMenu.Data.PriceType == DbMenu.Prices.priceOnMenuMi || discMenu.MenuPrice == promo.PromotedItemsAmount)
                    {
                        // A 0.01 plugin amount keeps the instance activable when the menu saves
                        // nothing, either because its price is dynamic or because it costs exactly
                        // the same as the items.
                        action.PluginAmount = 0.01M;
                    }
                }
            }
            finally
            {
                transaction.DeleteItem(discMenu);
            }
        }

        private void EstimateForceAmount(TmpPromotion promo, TmpPromotionAction action)
        {
            decimal usedAmount = Math.Abs(promo.PromotedItemsAmount);
            if (action.Action.PromotedAmount > usedAmount)
            {
                action.PromotionAmount = 0;
            }
            else
            {
                // The result is the forced total minus the current amount, signed like the items.
                // For example, items of 12 forced to 10 give -2. A forced total above the current
                // amount gives 0.
                action.PromotionAmount = (action.Action.PromotedAmount - usedAmount) * Math.Sign(promo.PromotedItemsAmount);
            }
            action.ActivatedItems.AddRange(promo.PromotedItems);
        }

        private void EstimateDiscountArticles(List<TmpPromotion> validPromotions, int promoIndex, TmpPromotion promo, TmpPromotionAction action, Transaction transaction)
        {
            decimal usedQuantity = action.Action.FreeArticles;
            decimal discountableAmount = 0;
            decimal discountableQuantity = 0;
            List<DiscountedItem> intermediateDiscountedItems = new List<DiscountedItem>();
            List<TmpPromoItem> intermediateActivatedItems = new List<TmpPromoItem>();
            List<TmpPromoItem> tempPromotedItems = new List<TmpPromoItem>(promo.PromotedItems);

            if (action.Action.Action == DbPromotionAction.ActivationActions.DiscountDeunitedArticles)
            {
                // Deunited discounts take the most expensive items first, and united discounts
                // take the cheapest first.
                TmpPromoItem.SortItemsByPrice(tempPromotedItems, false);
            }
            else
            {
                TmpPromoItem.SortItemsByPrice(tempPromotedItems, true);
            }

            bool useGrossAmount = false;
            if (action.Action.DiscountID != 0)
            {
                DbDiscount tmpDiscount = BL.DB.GetDiscountByID(action.Action.DiscountID, true);
                if (tmpDiscount != null)
                {
                    useGrossAmount = tmpDiscount.UseGrossAmount;
                }
            }

            foreach (TmpPromoItem item in tempPromotedItems)
            {
                if (action.Action.PromotionItemGroupID != 0 && item.ItemGroupID != action.Action.PromotionItemGroupID)
                {
                    continue;
                }

                decimal usedItemQuantity;
                // FreeArticles is spread over the items until it is used up. For example, 3 free
                // units over items with 2 and 5 units take 2 and then 1.
                if (item.PromotionQuantity >= usedQuantity)
                {
                    usedItemQuantity = usedQuantity;
                }
                else
                {
                    usedItemQuantity = item.PromotionQuantity;
                }
                decimal itemAmount;
                if (item.IsArticle)
                {
                    if (!item.GetArticle().IsCountedArticle)
                    {
                        itemAmount = item.GetArticle().TotalPrice * item.ItemSign * usedItemQuantity;
                    }
                    else
                    {
                        itemAmount = item.GetArticle().UnitPrice * item.ItemSign * usedItemQuantity;
                    }
                    if (!useGrossAmount)
                    {
                        // Without gross amounts, the item's own discount share and earlier
                        // promotion amounts are added, so the discount is calculated on the net
                        // value.
                        itemAmount += item.ItemSign * (item.GetArticle().Discount / item.GetArticle().SafeQuantity * usedItemQuantity)
                                    + item.PreviousPromosAmount * usedItemQuantity;
                    }
                }
                else
                {
                    itemAmount = item.GetMenu().TotalPrice / item.GetMenu().Quantity * item.ItemSign * usedItemQuantity;
                    if (!useGrossAmount)
                    {
                        itemAmount += item.ItemSign * (item.GetMenu().Discount / item.GetMenu().Quantity * usedItemQuantity)
                                    + item.PreviousPromosAmount * usedItemQuantity;
                    }
                }
                discountableAmount += itemAmount;
                discountableQuantity += usedItemQuantity;
                usedQuantity -= usedItemQuantity;
                item.FreeQuantity += usedItemQuantity;
                intermediateDiscountedItems.Add(new DiscountedItem(item.Item.ID, usedItemQuantity * item.ItemSign));
                intermediateActivatedItems.Add(item);
                action.ActivatedItems.Add(item);
                if (usedQuantity <= 0)
                {
                    break;
                }

            }

            if (action.Action.DiscountID == 0)
            {
                // With no discount record, PromotedAmount is the target price of the chosen units.
                // A target above their value would raise the price, so it becomes 0.
                action.PromotionAmount = (action.Action.PromotedAmount - Math.Abs(discountableAmount)) * Math.Sign(discountableAmount);
                if (promo.Returned ? action.PromotionAmount < 0 : action.PromotionAmount > 0)
                {
                    action.PromotionAmount = 0;
                }
                action.FreeItems = intermediateActivatedItems;
                return;
            }

            int samePromoSoldQuantity, samePromoReturnedQuantity;
            decimal samePromoSoldAmount, samePromoReturnedAmount;
            CalculateSamePromoQuantityAmount(validPromotions, promo, 0, promoIndex - 1, out samePromoSoldQuantity, out samePromoReturnedQuantity, out samePromoSoldAmount, out samePromoReturnedAmount);

            DbDiscount discountData = BL.DB.GetDiscountByID(action.Action.DiscountID, true);
            if (discountData != null)
            {
                // The record comes fresh from GetDiscountByID, so forcing this flag affects only
                // this estimate.
                discountData.ApplyAfterPromotions = false; // force promotional discounts to be directly applied regardless of the setup in the POS GUI
                decimal? manualDiscount = GetManualDiscount(discountData, promo, action, validPromotions, promoIndex, transaction);
                action.Discount = transaction.CreateTransDiscount(discountData, intermediateDiscountedItems.ToArray(), true, manualDiscount, null);
                if (action.Discount == null)
                {
                    return;
                }
            }
            action.Discount.Owner = new TransPromotion(transaction, promo.Promotion);
            if (promo.Promotion.MaxPromotionAmount < decimal.MaxValue)
            {
                if (promo.Returned)
                {
                    // The remaining budget for discounts follows the same sign convention as the
                    // instances counted before this one.
                    action.Discount.MaxDiscount = promo.Promotion.MaxPromotionAmount + samePromoReturnedAmount;
                }
                else
                {
                    action.Discount.MaxDiscount = promo.Promotion.MaxPromotionAmount - samePromoSoldAmount;
                }
            }
            action.CalculateDiscount(discountableAmount, discountableQuantity);
        }

        private void EstimateOfferArticles(TmpPromotion promo, TmpPromotionAction action)
        {
            decimal usedQuantity = action.Action.FreeArticles;
            decimal offeredAmount = 0;
            List<TmpPromoItem> intermediateFreeItems = new List<TmpPromoItem>();
            List<TmpPromoItem> tempPromotedItems = new List<TmpPromoItem>(promo.PromotedItems);

            if (action.Action.Action == DbPromotionAction.ActivationActions.OfferUnitedArticles)
            {
                TmpPromoItem.SortItemsByPrice(tempPromotedItems, true, (int)action.Action.FreeArticles);
            }
            else
            {
                TmpPromoItem.SortItemsByPrice(tempPromotedItems, false, (int)action.Action.FreeArticles);
            }

            foreach (TmpPromoItem item in tempPromotedItems)
            {
                if (action.Action.PromotionItemGroupID != 0 && item.ItemGroupID != action.Action.PromotionItemGroupID)
                {
                    continue;
                }

                // Items that an earlier promotion already reduced are never offered again.
                if (item.PreviousPromosAmount != 0)
                {
                    continue;
                }

                decimal usedItemQuantity;
                if (item.PromotionQuantity >= usedQuantity)
                {
                    usedItemQuantity = usedQuantity;
                }
                else
                {
                    usedItemQuantity = item.PromotionQuantity;
                }

                if (item.IsArticle)
                {
                    if (!item.GetArticle().IsCountedArticle)
                    {
                        offeredAmount -= item.GetArticle().TotalPrice * item.ItemSign * usedItemQuantity;
                    }
                    else
                    {
                        offeredAmount -= item.GetArticle().UnitPrice * item.ItemSign * usedItemQuantity;
                    }
                }
                else
                {
                    offeredAmount -= item.GetMenu().TotalPrice / item.GetMenu().Quantity * item.ItemSign * usedItemQuantity;
                }

                usedQuantity -= usedItemQuantity;
                item.OfferedQuantity += usedItemQuantity;
                intermediateFreeItems.Add(item);
                action.ActivatedItems.Add(item);
                if (usedQuantity <= 0)
                {
                    break;
                }
            }
            action.PromotionOfferedAmount = offeredAmount;
            action.OfferedItems = intermediateFreeItems;
        }

        private void EstimateDiscountPromoted(List<TmpPromotion> validPromotions, int promoIndex, TmpPromotion promo, TmpPromotionAction action, Transaction transaction, bool allArticles, DbDiscount overrideDiscountData = null)
        {
            if (action.Action.DiscountID == 0)
            {
                // A fixed amount without a discount record is negative on a sale and positive on a
                // return. It stays 0 when no item belongs to the action's group.
                action.PromotionAmount = Math.Abs(action.Action.PromotedAmount) * (promo.Returned ? 1 : -1);
                foreach (TmpPromoItem item in promo.PromotedItems)
                {
                    if (action.Action.PromotionItemGroupID == 0 || item.ItemGroupID == action.Action.PromotionItemGroupID)
                    {
                        action.ActivatedItems.Add(item);
                    }
                }
                if (action.ActivatedItems.Count == 0)
                {
                    action.PromotionAmount = 0;
                }
                return;
            }

            DbDiscount discountData = overrideDiscountData;
            if (discountData == null)
            {
                discountData = BL.DB.GetDiscountByID(action.Action.DiscountID, true);
                if (discountData == null)
                {
                    Trace.Trc("Unable to estimate promotion {0} {1} because the associated discount with ID {2} was not found",
                                promo.Promotion.Code, promo.Promotion.Description, action.Action.DiscountID);
                    return;
                }
            }

            List<DiscountedItem> discountedItems = new List<DiscountedItem>();
            decimal discountableAmount = 0;
            decimal discountableQuantity = 0;
            if (allArticles)
            {
                for (int i = 0; i < transaction.SubItemsCount; i++)
                {
                    TransItem transItem = transaction[i];
                    TransArticle art = transaction[i] as TransArticle;
                    TransMenu menu = transaction[i] as TransMenu;
                    if (art != null && !art.ExcludedFromPromotions)
                    {
                        // The second-level exclusion applies to top-level articles and to their
                        // sub-articles, which are listed one by one.
                        if (promo.ExcludeArticleOnSecondLevelPromotion(art))
                        {
                            continue;
                        }
                        // If the article is a menu, search through its subarticles
                        for (int j = 0; j < art.SubItemsCount; j++)
                        {
                            TransArticle item = art[j] as TransArticle;
                            if (item != null && !item.ExcludedFromPromotions && !promo.ExcludeArticleOnSecondLevelPromotion(item) && item.Data.DiscountsAllowed)
                            {
                                discountableAmount += GetDiscountedItemAmount(item, discountData.UseGrossAmount);
                                discountableQuantity += item.SafeQuantity;
                                discountedItems.Add(new DiscountedItem(item.ID, null));
                            }
                        }
                        // A top-level article that refuses discounts is skipped, but its eligible
                        // sub-articles have already been added.
                        if (!art.Data.DiscountsAllowed || (!promo.Promotion.ApplyToDiscountedArticles && art.Discount != 0))
                        {
                            continue;
                        }
                        discountableAmount += GetDiscountedItemAmount(art, discountData.UseGrossAmount);
                        discountableQuantity += art.SafeQuantity;
                    }
                    else if (menu != null && !menu.ExcludedFromPromotions && !promo.ExcludeMenuOnSecondLevelPromotion(menu)
                        && menu.Data.DiscountsAllowed && (promo.Promotion.ApplyToDiscountedArticles || menu.Discount == 0))
                    {
                        discountableAmount += GetDiscountedItemAmount(menu, discountData.UseGrossAmount);
                        discountableQuantity += menu.Quantity;
                    }
                    else
                    {
                        continue;
                    }
                    discountedItems.Add(new DiscountedItem(transItem.ID, null));
                }
                action.ActivatedItems.AddRange(promo.PromotedItems);
            }
            else
            {
                foreach (TmpPromoItem item in promo.PromotedItems)
                {
                    if (action.Action.PromotionItemGroupID != 0 && item.ItemGroupID != action.Action.PromotionItemGroupID)
                    {
                        continue;
                    }
                    decimal itemAmount = item.ItemAmount;
                    if (item.UseWeight && !WeightInvariantDiscount)
                    {
                        itemAmount *= Math.Abs(item.Quantity);
                    }
                    if (!discountData.UseGrossAmount)
                    {
                        if (item.IsArticle)
                        {
                            itemAmount += (item.GetArticle().GetDiscount(false) / item.GetArticle().SafeQuantity) * item.PromotionQuantity * (promo.Returned ? -1 : 1)
                                + item.GetPreviousPromosAmountOverMultipleSlots(item.PromotionQuantity * item.ItemFactor);
                        }
                        else
                        {
                            itemAmount += (item.GetMenu().Discount / item.GetMenu().Quantity) * item.PromotionQuantity * (promo.Returned ? -1 : 1)
                                + item.GetPreviousPromosAmountOverMultipleSlots(item.PromotionQuantity * item.ItemFactor);
                        }
                    }
                    if (itemAmount != 0)
                    {
                        discountableAmount += itemAmount;
                        discountableQuantity += item.PromotionQuantity;
                        discountedItems.Add(new DiscountedItem(item.Item.ID, item.PromotionQuantity * item.ItemFactor * item.ItemSign));
                        action.ActivatedItems.Add(item);
                    }
                }
            }

            if (discountedItems.Count == 0)
            {
                return;
            }

            int samePromoSoldQuantity, samePromoReturnedQuantity;
            decimal samePromoSoldAmount, samePromoReturnedAmount;
            CalculateSamePromoQuantityAmount(validPromotions, promo, 0, promoIndex - 1, out samePromoSoldQuantity, out samePromoReturnedQuantity, out samePromoSoldAmount, out samePromoReturnedAmount);

            DbDiscount newDiscount = overrideDiscountData ?? BL.DB.GetDiscountByID(action.Action.DiscountID, true);
            if (newDiscount != null)
            {
                newDiscount.ApplyAfterPromotions = false; // force promotional discounts to be directly applied regardless of the setup in the POS GUI
                decimal? manualDiscount = GetManualDiscount(newDiscount, promo, action, validPromotions, promoIndex, transaction);
                DbDiscountValue[] cachedDiscountValues = null;
                if (overrideDiscountData != null && overrideDiscountData.CachedDiscountValues != null && overrideDiscountData.CachedDiscountValues.Length > 0)
                {
                    cachedDiscountValues = overrideDiscountData.CachedDiscountValues;
                }

                // The barcode value is used as a fixed amount even when the discount was set up as
                // a percentage. The large threshold lets it apply to any amount.
                if (manualDiscount != null && promo.Promotion.ActivationMode == DbPromotion.ActivationModes.Barcode
                    && promo.Promotion.GenerateVariableBarcode && promo.Promotion.DiscountInBarcode && overrideDiscountData == null)
                {
                    //the fact that the discount orignally was a percentual discount is ignored here!
                    newDiscount.Type = DbDiscount.DiscountType.Amount;
                    cachedDiscountValues = new DbDiscountValue[1];
                    cachedDiscountValues[0] = new DbDiscountValue()
                    {
                        DiscountID = newDiscount.ID,
                        Discount = manualDiscount.Value,
                        Threshold = 9999999999999m
                    };
                }

                action.Discount = transaction.CreateTransDiscount(newDiscount, discountedItems.ToArray(), true,
                                                                        manualDiscount, cachedDiscountValues);
            }

            if (action.Discount == null)
            {
                return;
            }
            action.Discount.Owner = new TransPromotion(transaction, promo.Promotion);

            if (promo.Promotion.MaxPromotionAmount < decimal.MaxValue)
            {
                if (promo.Returned)
                {
                    action.Discount.MaxDiscount = promo.Promotion.MaxPromotionAmount + samePromoReturnedAmount;
                }
                else
                {
                    action.Discount.MaxDiscount = promo.Promotion.MaxPromotionAmount - samePromoSoldAmount;
                }
            }

            action.CalculateDiscount(discountableAmount, discountableQuantity);
        }

        private decimal? GetManualDiscount(DbDiscount discount, TmpPromotion promo, TmpPromotionAction action, List<TmpPromotion> validPromotions, int promoIndex, Transaction transaction)
        {
            if (!discount.IsVariable
                && !(promo.Promotion.ActivationMode == DbPromotion.ActivationModes.Barcode
                    && promo.Promotion.GenerateVariableBarcode && promo.Promotion.DiscountInBarcode))
            {
                return null;
            }

            List<TransManualPromotion> manualPromotions = GetManualPromotions(transaction, false);
            for (int i = manualPromotions.Count - 1; i >= 0; i--)
            {
                if (manualPromotions[i].Data.ID != promo.Promotion.ID)
                {
                    manualPromotions.RemoveAt(i);
                }
            }
            int promosPerManualDiscount = promo.Promotion.MaxPromotions;
            if (promosPerManualDiscount != Int32.MaxValue)
            {
                // The promotion limit is shared evenly among the manual activations of the same
                // promotion. For example, a limit of 6 over 3 activations gives 2 instances per
                // activation.
                promosPerManualDiscount /= manualPromotions.Count;
            }

            int skipManualPromos = 0;
            for (int i = 0; i < promoIndex; i++)
            {
                if (validPromotions[i].Promotion.ID == promo.Promotion.ID
                    && validPromotions[i].Activable)
                {
                    skipManualPromos++;
                }
            }

            // This index selects the activation that the current instance belongs to. The list is
            // ordered newest first. Removing the last repetitionPromos entries and then taking the
            // new last one makes the earliest instances use the oldest activation. With 2
            // instances per activation, the fifth instance gives 4 / 2 = 2.
            int repetitionPromos = skipManualPromos / promosPerManualDiscount; // Integer division!

            // The index is clamped so that instances beyond the available activations reuse the
            // newest one.
            if (repetitionPromos >= manualPromotions.Count)
            {
                repetitionPromos = manualPromotions.Count - 1;
            }

            if (repetitionPromos > 0)
            {
                manualPromotions.RemoveRange(manualPromotions.Count - repetitionPromos, repetitionPromos);
            }

            decimal manualDiscountValue = 0;
            if (manualPromotions.Count > 0)
            {
                manualDiscountValue = manualPromotions[manualPromotions.Count - 1].GetManualDiscount(action.Action.ID);
            }
            return manualDiscountValue;
        }

        /// <summary>
        /// This method returns the total amount of the referenced item before any discount has eventually been applied to it.
        /// </summary>
        /// <param name="item">The item whose amount is to be returned</param>
        /// <param name="useGrossAmount">specifies how the discount is to be account</param>
        /// <returns>The total price of the item eventually corrected considering the discounts applied to it.</returns>
        /// <example>Let's suppose an article has an amount of -5.00€ (because a prior discount of 3€ has been applied): 
        /// if the useGrossAmount is set to false, the total amount calculated will be -5.00€-3€=-8.00€, otherwise it wil be -5€</example>
        private decimal GetDiscountedItemAmount(TransItem item, bool useGrossAmount)
        {
            if (item.ItemType == TransItem.ItemTypes.TransArticle)
            {
                TransArticle article = (TransArticle)item;
                decimal itemAmount = article.TotalPrice;
                if (!useGrossAmount)
                {
                    itemAmount += article.Discount;
                    if (article.TmpPromosAmount != null)
                    {
                        itemAmount += article.TmpPromosAmount.GetAllPreviousPromosAmount();
                    }
                }
                return itemAmount;
            }
            if (item.ItemType == TransItem.ItemTypes.TransMenu)
            {
                TransMenu menu = (TransMenu)item;
                decimal menuAmount = menu.TotalPrice;
                if (!useGrossAmount)
                {
                    menuAmount += menu.Discount;
                    if (menu.TmpPromosAmount != null)
                    {
                        menuAmount += menu.TmpPromosAmount.GetAllPreviousPromosAmount();
                    }
                }
                return menuAmount;
            }
            throw new ApplicationException(String.Format("Item type {0} not supported by GetDiscountedItemAmount method", item.ItemType));
        }

        /// <summary>
        /// Returns the activation barcode data of the manual barcode activation matching the promotion instance.
        /// </summary>
        private void GetActivationBarcode(TmpPromotion promo, List<TmpPromotion> validPromotions, Transaction transaction, out string activationBarcode, out string activationVariableBarcode, out DbPromotionBarcode activationBarcodeRecord)
        {
            activationBarcode = "";
            activationVariableBarcode = "";
            activationBarcodeRecord = null;
            if (promo.Promotion.ActivationMode != DbPromotion.ActivationModes.Barcode)
            {
                return;
            }

            List<TransManualPromotion> manualPromotions = GetManualPromotions(transaction, true);
            // Remove from the manual promotions collection the activation that are not responding to the correct promotion id
            for (int i = manualPromotions.Count - 1; i >= 0; i--)
            {
                if (manualPromotions[i].Data.ID != promo.Promotion.ID)
                {
                    manualPromotions.RemoveAt(i);
                }
            }
            // The same per-activation split as in GetManualDiscount is used here, so the barcode
            // stored on each instance matches the activation whose discount it used.
            int promosPerManualBarcode = promo.Promotion.MaxPromotions;
            if (promosPerManualBarcode != Int32.MaxValue)
            {
                promosPerManualBarcode /= manualPromotions.Count;
            }

            //count how many times the promotion has already been activated before this instance
            int skipManualPromos = 0;
            // Only activable earlier instances of the same promotion count. A removed or disabled
            // instance does not consume an activation.
            for (int i = 0; i < validPromotions.IndexOf(promo); i++)
            {
                if (validPromotions[i].Promotion.ID == promo.Promotion.ID
                    && validPromotions[i].Activable)
                {
                    skipManualPromos++;
                }
            }

            int repetitionPromos = skipManualPromos / promosPerManualBarcode;

            // Repetion cannot be any longer than the available amount of manual promotions
            if (repetitionPromos >= manualPromotions.Count)
            {
                repetitionPromos = manualPromotions.Count - 1;
            }

            if (repetitionPromos > 0)
            {
                manualPromotions.RemoveRange(manualPromotions.Count - repetitionPromos, repetitionPromos);
            }

            if (manualPromotions.Count > 0)
            {
                activationBarcode = manualPromotions[manualPromotions.Count - 1].ActivationBarcode;
                activationVariableBarcode = manualPromotions[manualPromotions.Count - 1].ActivationVariableBarcode;
                activationBarcodeRecord = manualPromotions[manualPromotions.Count - 1].ActivationBarcodeRecord;
            }
        }

        private void EstimateSellArticle(TmpPromotion promo, TmpPromotionAction action, Transaction transaction)
        {
            if (promo.PromotedItems.Count == 0)
            {
                action.PromotionAmount = 0;
                return;
            }

            decimal sign = promo.Returned ? -1 : 1;
            if (promo.PromotedItemsAmount * sign < 0)
            {
                action.PromotionAmount = 0;
                return;
            }

            string articleCode = BL.DB.GetArticleCodeByID(action.Action.ArticleID);
            if (articleCode == null)
            {
                action.PromotionAmount = 0;
                return;
            }

            DbArticle article;
            DbPrice[] prices;
            BL.DB.GetArticleAndPricesByCode(articleCode, transaction, out article, out prices, BL.DB.SystemParameters.PriceChangeByBookkeepingDate ? transaction.BookkeepingDate : transaction.TransDate.Date);

            TransArticle newArticle = new TransArticle(transaction, article, prices);
            if (!newArticle.IsCountedArticle || newArticle.UnitPrice == decimal.MaxValue)
            {
                return;
            }

            if (action.Action.FreeArticles == 0)
            {
                action.Action.FreeArticles = 1;
            }
            newArticle.Quantity = action.Action.FreeArticles * sign;
            newArticle.AssignUOM(null, true);
            if (newArticle.Data.UOMGroupID != 0 && newArticle.UOM == null)
            {
                Trace.Trc("Article default UOM is missing, the article can not be added. Article {0} - {1}", newArticle.Data.Code, newArticle.Data.Description);
                return;
            }

            action.PromotionAmount = action.Action.PromotedAmount * sign - newArticle.TotalPrice;
            foreach (TransArticle subArticle in newArticle.GetItems(TransItem.ItemTypes.TransArticle, false))
            {
                if (subArticle.Data.IsAutomaticAddition)
                {
                    action.PromotionAmount -= subArticle.TotalPrice;
                }
            }
            action.PromotionAutomaticAmount = newArticle.TotalPrice;

            if (action.PromotionAmount == 0 && action.PluginAmount == 0)
            {
                action.PluginAmount = 0.01M;
            }

        }

        private void JoinPromotions(List<TmpPromotion> validPromotions)
        {
            for (int i = validPromotions.Count - 1; i > 0; i--)
            {
                TmpPromotion promo = validPromotions[i];

                bool allowComparison = promo.Promotion.IsGenerateMenuPromotion;
                BL.PM.BeforeJoinPromotion(validPromotions, promo, ref allowComparison);

                //Special case: if we are dealing with menu creation promotions, two menus should be compared taking into account ONLY 
                //the promotion ID and the pricelevel of the associated menu/articles. So we should not consider the article/menus of the promotion!
                if (!allowComparison)
                {
                    for (int j = i - 1; j >= 0; j--)
                    {
                        TmpPromotion compare = validPromotions[j];
                        bool promosAreEqual = true;

                        if (promo.Promotion.ID == compare.Promotion.ID)
                        {
                            if (promo.Promotion.IsGenerateMenuPromotion)
                            {
                                promosAreEqual = !MenusSubjectToOfferPromotion.Contains(promo.Actions[0].Action.ArticleID);

                                //if promotions are equal we should compare their items
                                if (promosAreEqual)
                                {
                                    if (promo.PromotedItems.Count != compare.PromotedItems.Count)
                                    {
                                        promosAreEqual = false;
                                    }
                                    else
                                    {
                                        //Since the promotion and the article are the same we should compare the pricelevel of the articles who designate the
                                        //prices.
                                        for (int s = 0; s < promo.PromotedItems.Count; s++)
                                        {
                                            if (promo.PromotedItems[s].IsArticle && compare.PromotedItems[s].IsArticle)
                                            {
                                                if (promo.PromotedItems[s].GetArticle().PricelevelID != compare.PromotedItems[s].GetArticle().PricelevelID)
                                                {
                                                    promosAreEqual = false;
                                                }
                                            }
                                            else
                                            {
                                                if (promo.PromotedItems[s].GetMenu().PricelevelID != compare.PromotedItems[s].GetMenu().PricelevelID)
                                                {
                                                    promosAreEqual = false;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (promo.PromotedItems.Count != compare.PromotedItems.Count)
                                {
                                    promosAreEqual = false;
                                }
                                else
                                {
                                    for (int s = 0; s < promo.PromotedItems.Count; s++)
                                    {
                                        if (promo.PromotedItems[s].Item.ID != compare.PromotedItems[s].Item.ID)
                                        {
                                            promosAreEqual = false;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            promosAreEqual = false;
                        }

                        if (promosAreEqual)
                        {
                            compare.Quantity += promo.Quantity;

                            // For menus generation we need different article instances inside the same promotion
                            if (promo.Promotion.IsGenerateMenuPromotion)
                            {
                                foreach (TmpPromoItem pItem in promo.PromotedItems)
                                {
                                    bool isFound = false;
                                    foreach (TmpPromoItem pItemCompare in compare.PromotedItems)
                                    {
                                        //In promotion menu generation no menus are accepted
                                        if (pItem.IsArticle && pItemCompare.IsArticle && pItem.GetArticle().ID == pItemCompare.GetArticle().ID)
                                        {
                                            pItemCompare.PromotionQuantity += pItem.PromotionQuantity;
                                            isFound = true;
                                            break;
                                        }
                                    }
                                    if (!isFound)
                                    {
                                        compare.PromotedItems.Add(pItem);
                                    }
                                }
                            }
                            else
                            {
                                for (int s = 0; s < promo.PromotedItems.Count; s++)
                                {
                                    compare.PromotedItems[s].PromotionQuantity += promo.PromotedItems[s].PromotionQuantity;
                                }
                            }
                            foreach (TmpPromotionAction promoAction in promo.Actions)
                            {
                                bool actionIsMerged = false;
                                if (promoAction.Discount != null && promoAction.ActivatedItems != null)
                                {
                                    foreach (TmpPromotionAction compareAction in compare.Actions)
                                    {
                                        if (compareAction.Discount != null && compareAction.ActivatedItems != null)
                                        {
                                            if (compareAction.Discount.Data.ID == promoAction.Discount.Data.ID
                                                 && compareAction.ActivatedItems.Count == promoAction.ActivatedItems.Count
                                                 && compareAction.Discount.UnitDiscount == promoAction.Discount.UnitDiscount)
                                            {
                                                compareAction.Discount.Quantity += promoAction.Discount.Quantity;
                                                compareAction.Discount.ForcedDiscountableAmount += promoAction.Discount.ForcedDiscountableAmount;
                                                compareAction.Discount.ForcedDiscountableQuantity += promoAction.Discount.ForcedDiscountableQuantity;
                                                compareAction.Discount.ForcedUnitDiscount = promoAction.Discount.UnitDiscount;
                                                foreach (DiscountedItem promoDiscountedItem in compareAction.Discount.DiscountedItems)
                                                {
                                                    foreach (DiscountedItem promoActionDiscountedItem in promoAction.Discount.DiscountedItems)
                                                    {
                                                        if (promoDiscountedItem.ItemID == promoActionDiscountedItem.ItemID)
                                                        {

                                                            if (promoDiscountedItem.DiscountedQuantity != decimal.MaxValue
                                                                 && promoActionDiscountedItem.DiscountedQuantity != decimal.MaxValue)
                                                            {
                                                                promoDiscountedItem.DiscountedQuantity += promoActionDiscountedItem.DiscountedQuantity;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                                actionIsMerged = true;
                                                BL.PM.JoiningPromotionActions(promo, compare, promoAction, compareAction);
                                            }
                                        }
                                    }
                                }
                                else if (promoAction.Discount == null && (promoAction.PromotionAmount != 0 || promoAction.PluginAmount != 0) && promoAction.ActivatedItems != null)
                                {
                                    foreach (TmpPromotionAction compareAction in compare.Actions)
                                    {
                                        if (compareAction.Discount == null && (promoAction.PromotionAmount != 0 || promoAction.PluginAmount != 0) && compareAction.ActivatedItems != null)
                                        {
                                            if (compareAction.ActivatedItems.Count == promoAction.ActivatedItems.Count)
                                            {
                                                bool diffFound = false;
                                                for (int aIdx = 0; aIdx < promoAction.ActivatedItems.Count; aIdx++)
                                                {
                                                    if (!ReferenceEquals(promoAction.ActivatedItems[aIdx].Item, compareAction.ActivatedItems[aIdx].Item))
                                                    {
                                                        diffFound = true;
                                                        break;
                                                    }
                                                }
                                                if (!diffFound)
                                                {
                                                    compareAction.PromotionAmount += promoAction.PromotionAmount;
                                                    actionIsMerged = true;
                                                    BL.PM.JoiningPromotionActions(promo, compare, promoAction, compareAction);
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (promoAction.FreeItems != null)
                                {
                                    foreach (TmpPromotionAction compareAction in compare.Actions)
                                    {
                                        if (compareAction.FreeItems != null)
                                        {
                                            if (compareAction.FreeItems.Count == promoAction.FreeItems.Count)
                                            {
                                                bool diffFound = false;
                                                for (int aIdx = 0; aIdx < compareAction.FreeItems.Count; aIdx++)
                                                {
                                                    if (!ReferenceEquals(compareAction.FreeItems[aIdx].Item, promoAction.FreeItems[aIdx].Item))
                                                    {
                                                        diffFound = true;
                                                        break;
                                                    }
                                                }
                                                if (!diffFound)
                                                {
                                                    for (int aIdx = 0; aIdx < compareAction.FreeItems.Count; aIdx++)
                                                    {
                                                        compareAction.FreeItems[aIdx].FreeQuantity += promoAction.FreeItems[aIdx].FreeQuantity;
                                                        compareAction.PromotionAmount += promoAction.PromotionAmount;
                                                    }
                                                    actionIsMerged = true;
                                                    BL.PM.JoiningPromotionActions(promo, compare, promoAction, compareAction);
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (promoAction.Action.Action == DbPromotionAction.ActivationActions.ProposeMenu)
                                {
                                    actionIsMerged = true;
                                }

                                if (!actionIsMerged)
                                {
                                    compare.Actions.Add(promoAction);
                                }

                            }
                            validPromotions.RemoveAt(i);
                            break;
                        }
                    }
                }
            }
        }

        private void ApplyPromotions(List<TmpPromotion> validPromotions, Transaction transaction)
        {
            // The character used to refer to the legend
            char legendCounter = 'a';

            bool secondLevelPromotions = false;
            if (validPromotions.Count > 0)
            {
                secondLevelPromotions = validPromotions[0].Promotion.SecondLevelPromotion;
            }
            foreach (TransArticle art in transaction.GetItems(TransItem.ItemTypes.TransArticle, true))
            {
                // Remove the previous (temporary) discount values assigned by the promotion calculations
                art.ClearDiscountValues(true, secondLevelPromotions);
            }

            foreach (TransMenu menu in transaction.GetItems(TransItem.ItemTypes.TransMenu, false))
            {
                // Remove the previous (temporary) discount values assigned by the promotion calculations
                menu.ClearDiscountValues(true, secondLevelPromotions);
            }

            foreach (TmpPromotion tmpPromo in validPromotions)
            {
                if (tmpPromo.Actions.Count == 0)
                {
                    continue;
                }

                BL.DB.CheckItemMultiLanguage(tmpPromo.Promotion);
                TransPromotion promo = new TransPromotion(transaction, tmpPromo.Promotion);
                promo.Entered = TransItem.EnterMode.Automatic;
                promo.Amount = tmpPromo.Amount;
                promo.Quantity = tmpPromo.Quantity;
                promo.Discount = tmpPromo.Discount;
                promo.PromotedItemsAmount = tmpPromo.PromotedItemsAmount;
                promo.OfferedAmount = tmpPromo.OfferedAmount;
                promo.AutomaticAmount = tmpPromo.AutomaticAmount;
                string activationBarcode;
                string activationVariableBarcode;
                DbPromotionBarcode activationBarcodeRecord;
                GetActivationBarcode(tmpPromo, validPromotions, transaction, out activationBarcode, out activationVariableBarcode, out activationBarcodeRecord);
                promo.ActivationBarcode = activationBarcode;
                promo.ActivationVariableBarcode = activationVariableBarcode;
                promo.ActivationBarcodeRecord = activationBarcodeRecord;
                promo.OperatorID = tmpPromo.OperatorId;
                promo.SupervisorId = tmpPromo.SupervisorId;
                promo.Timestamp = tmpPromo.Timestamp;
                List<TmpPromoItem> eventuallyUsedItems = new List<TmpPromoItem>();
                List<TmpPromoItem> activatedItems = new List<TmpPromoItem>();
                List<TmpPromoItem> otherItems = new List<TmpPromoItem>();
                foreach (TmpPromoItem item in tmpPromo.PromotedItems)
                {
                    if (item.Item != null && !promo.PromotedItems.Contains(item.Item.ID))
                    {
                        promo.PromotedItems.Add(item.Item.ID);
                    }

                    bool used = false;
                    foreach (TmpPromotionAction action in tmpPromo.Actions)
                    {
                        if (action.ActivatedItems.Count == 0 || action.ActivatedItems.Contains(item))
                        {
                            used = true;
                            break;
                        }
                    }
                    if (used)
                    {
                        activatedItems.Add(item);
                    }
                    else
                    {
                        otherItems.Add(item);
                    }
                }

                decimal activatedAmounts = 0;
                foreach (TmpPromoItem item in activatedItems)
                {
                    activatedAmounts += Math.Abs(item.ItemAmount);
                }

                //Required to avoid that rounding mistakes lead to wrong promotion amounts
                decimal fixedAmount = 0;
                foreach (TmpPromotionAction action in tmpPromo.Actions)
                {
                    if (action.FreeItems == null && action.Action.Action != DbPromotionAction.ActivationActions.AddArticle
                            && action.Action.Action != DbPromotionAction.ActivationActions.ProposeMenu)
                    {
                        fixedAmount += action.PromotionAmount;
                    }
                }
                fixedAmount = BL.Round(fixedAmount);

                foreach (TmpPromoItem item in activatedItems)
                {
                    decimal amount = Math.Abs(item.ItemAmount);
                    decimal discount = 0;
                    if (activatedAmounts != 0)
                    {
                        // This spreads the rounded total across the activated items in the same
                        // way as DistributeTemporaryDiscounts, so the shares add up exactly to
                        // fixedAmount.
                        discount = Util.Round((fixedAmount * amount) / activatedAmounts, 0.01M);
                    }

                    activatedAmounts -= amount;
                    fixedAmount -= discount;
                    item.PromotionValues.Add(new PromotionValue(promo, discount, item.PromotionQuantity, item.FreeQuantity));
                }

                foreach (TmpPromoItem item in otherItems)
                {
                    item.PromotionValues.Add(new PromotionValue(promo, null, item.PromotionQuantity, item.FreeQuantity));
                }
                bool AddArticle = false;
                foreach (TmpPromotionAction action in tmpPromo.Actions)
                {
                    if (action.Discount != null)
                    {
                        BL.DB.CheckItemMultiLanguage(action.Discount.Data);
                        if (promo.Quantity != 1)
                        {
                            action.Discount.Quantity = promo.Quantity;
                            action.Discount.ForcedUnitDiscount = action.Discount.UnitDiscount;
                        }
                        promo.AddItem(action.Discount);
                        action.Discount.Entered = TransItem.EnterMode.Promotion;
                    }

                    if (!tmpPromo.Promotion.UseSimpleActions) // NON usa le azioni semplici
                    {
                        if (action.Discount != null || ((action.Action.Action == DbPromotionAction.ActivationActions.ForceTransactionTotal
                            || action.Action.Action == DbPromotionAction.ActivationActions.DiscountUnitedArticles
                            || action.Action.Action == DbPromotionAction.ActivationActions.DiscountDeunitedArticles
                            || action.Action.Action == DbPromotionAction.ActivationActions.DiscountAllUnitedArticlesOfPromoted) && action.PromotionAmount != 0))
                        {
                            for (int j = 0; j < otherItems.Count; j++)
                            {
                                TmpPromoItem item = otherItems[j];
                                if (item.IsArticle)
                                {
                                    TransArticle art = item.GetArticle();
                                    // Only whole, keyboard-entered counted articles are split. The
                                    // part not used by the promotion moves to a new line, so the
                                    // discount affects only the promoted units. For example, a
                                    // line of 5 where 2 are promoted leaves 2 and adds a new line
                                    // of 3.
                                    if (art.Entered == TransItem.EnterMode.Keyboard
                                        && art.IsCountedArticle
                                        && (art.Quantity % 1) == 0
                                        && (Util.Round(item.PromotionQuantity * item.ItemFactor, 0.01M) % 1) == 0
                                        && art.Quantity * item.ItemSign > Util.Round(item.PromotionQuantity * item.ItemFactor, 0.01M))
                                    {
                                        decimal restQuantity = art.Quantity - Util.Round(item.PromotionQuantity * item.ItemFactor, 0.01M) * item.ItemSign;
                                        art = (TransArticle)item.GetArticle().GetACopy(true);
                                        SplitArticle(restQuantity, item.GetArticle(), art, action);
                                        item.GetArticle().PromotionValues.Clear();

                                        transaction.InsertItem(transaction.IndexOf(item.GetArticle()) + 1, art);
                                        otherItems[j].Item = art;
                                    }
                                }
                            }

                            for (int j = 0; j < action.ActivatedItems.Count; j++)
                            {
                                TmpPromoItem item = action.ActivatedItems[j];
                                if (item.IsArticle)
                                {
                                    TransArticle art = item.GetArticle();
                                    if (art.Entered == TransItem.EnterMode.Keyboard
                                        && art.IsCountedArticle
                                        && (art.Quantity % 1) == 0
                                        && (Util.Round(item.PromotionQuantity * item.ItemFactor, 0.01M) % 1) == 0)
                                    {
                                        decimal promotionQuantitySum = Math.Abs(Util.Round(item.PromotionQuantity * item.ItemFactor, 0.01M));
                                        // The article is not split if other promotions together
                                        // already claim more than its quantity. Splitting would
                                        // then take units that those promotions count on.
                                        for (int x = 0; x < validPromotions.Count && promotionQuantitySum <= Math.Abs(art.Quantity); x++)
                                        {
                                            TmpPromotion checkPromo = validPromotions[x];
                                            if (!ReferenceEquals(checkPromo, tmpPromo))
                                            {
                                                for (int y = 0; y < checkPromo.Actions.Count && promotionQuantitySum <= Math.Abs(art.Quantity); y++)
                                                {
                                                    foreach (TmpPromoItem checkItem in checkPromo.Actions[y].ActivatedItems)
                                                    {
                                                        if (checkItem.IsArticle && ReferenceEquals(checkItem.GetArticle(), art))
                                                        {
                                                            promotionQuantitySum += Math.Abs(Util.Round(checkItem.PromotionQuantity * checkItem.ItemFactor, 0.01M));
                                                            if (promotionQuantitySum > Math.Abs(art.Quantity))
                                                            {
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        if (promotionQuantitySum > Math.Abs(art.Quantity))
                                        {
                                            continue;
                                        }
                                        if (art.Quantity * item.ItemSign > Util.Round(item.PromotionQuantity * item.ItemFactor, 0.01M))
                                        {
                                            decimal restQuantity = art.Quantity - Util.Round(item.PromotionQuantity * item.ItemFactor, 0.01M) * item.ItemSign;
                                            art = (TransArticle)item.GetArticle().GetACopy(true);
                                            SplitArticle(restQuantity, item.GetArticle(), art, action);
                                            item.GetArticle().PromotionValues.Clear();
                                            foreach (TransArticle sub in item.GetArticle().GetItems<TransArticle>())
                                            {
                                                for (int k = j + 1; k < action.ActivatedItems.Count; k++)
                                                {
                                                    // After a split, later activated entries that
                                                    // pointed at sub-articles of the original are moved
                                                    // to the matching sub-articles of the copy.
                                                    if (action.ActivatedItems[k].GetArticle().ID == sub.ID)
                                                    {
                                                        TransArticle subInArt = art[item.GetArticle().IndexOf(sub)] as TransArticle;
                                                        // WARNING: The subitems of art will have a NEW ID, instead the subitems at item.GetArticle() will maintain their original id!!
                                                        if (subInArt != null && subInArt.Data.ID == sub.Data.ID)
                                                        {
                                                            action.ActivatedItems[k].Item = art[item.GetArticle().IndexOf(sub)] as TransArticle;
                                                        }
                                                    }
                                                }
                                            }
                                            transaction.InsertItem(transaction.IndexOf(item.GetArticle()) + 1, art);
                                            action.ActivatedItems[j].Item = art;
                                        }
                                    }
                                }
                            }

                        }
                    }

                    if (action.FreeItems != null)
                    {
                        activatedAmounts = action.PromotionAmount;
                        fixedAmount = 0;
                        foreach (TmpPromoItem item in action.FreeItems)
                        {
                            fixedAmount += Math.Abs(item.ItemAmount);
                        }
                        foreach (TmpPromoItem item in action.FreeItems)
                        {
                            decimal amount = Math.Abs(item.ItemAmount);
                            decimal discount = 0;
                            if (fixedAmount != 0)
                            {
                                // The free-item amount is spread in proportion to price. The
                                // divisor here is the free-item amount, the reverse of the loop
                                // above.
                                discount = Util.Round((activatedAmounts * amount) / fixedAmount, 0.01M);
                            }

                            fixedAmount -= amount;
                            activatedAmounts -= discount;
                            foreach (PromotionValue value in item.PromotionValues)
                            {
                                if (value.TransPromotionItemID == promo.ID && value.Amount.HasValue)
                                {
                                    value.Amount += discount;
                                    break;
                                }
                            }
                        }
                    }

                    if (action.OfferedItems != null)
                    {
                        for (int j = 0; j < action.OfferedItems.Count; j++)
                        {
                            TmpPromoItem item = action.OfferedItems[j];
                            int replacementOperatorId = 0;
                            if (BL.CurrentOperator != null)
                            {
                                replacementOperatorId = BL.CurrentOperator.ID;
                            }
                            DbArticleCausal causalData = BL.DB.GetArticleCausalByID(action.Action.ArticleCausalID);
                            if (causalData != null)
                            {
                                TransItem ti = item.Item;
                                if (ti.Entered == TransItem.EnterMode.Keyboard || ti.Entered == TransItem.EnterMode.DrinkDispenser)
                                {
                                    if (!item.IsArticle || item.GetArticle().IsCountedArticle)
                                    {
                                        //if like 2.5x "Kaffee soluble" gets offered, the causal is not applied
                                        decimal quantity = (item.IsArticle ? item.GetArticle().Quantity : item.GetMenu().Quantity);
                                        // The causal marks whole units only. Fractional quantities
                                        // keep the offer without the causal.
                                        if ((quantity % 1) != 0 || (item.OfferedQuantity % 1) != 0)
                                        {
                                            continue;
                                        }
                                        //split the position so that the causal gets only applied to the offered quantity
                                        if (quantity != item.OfferedQuantity * item.ItemSign)
                                        {
                                            if (!item.IsArticle)
                                            {
                                                throw new NotImplementedException("Cannot split menus");
                                            }
                                            TransArticle originalArt = item.GetArticle();
                                            decimal originalQuantity = originalArt.Quantity - item.OfferedQuantity * item.ItemSign;
                                            originalArt = (TransArticle)item.GetArticle().GetACopy(true);
                                            SplitArticle(originalQuantity, item.GetArticle(), originalArt, action);
                                            foreach (PromotionValue splitValue in item.PromotionValues)
                                            {
                                                if (splitValue.TransPromotionItemID == promo.ID)
                                                {
                                                    splitValue.Quantity = originalQuantity;
                                                }
                                            }
                                            foreach (PromotionValue splitValue in originalArt.PromotionValues)
                                            {
                                                if (splitValue.TransPromotionItemID == promo.ID)
                                                {
                                                    splitValue.Quantity = item.OfferedQuantity * item.ItemSign;
                                                }
                                            }
                                            foreach (TransArticle sub in item.GetArticle().GetItems<TransArticle>())
                                            {
                                                for (int k = j + 1; k < action.OfferedItems.Count; k++)
                                                {
                                                    if (action.OfferedItems[k].Item.ID == sub.ID)
                                                    {
                                                        TransArticle subInArt = originalArt[item.Item.IndexOf(sub)] as TransArticle;
                                                        // WARNING: The subitems of art will have a NEW ID, instead the subitems at item.GetArticle() will maintain their original id!!
                                                        if (subInArt != null && subInArt.Data.ID == sub.Data.ID)
                                                        {
                                                            action.OfferedItems[k].Item = originalArt[item.Item.IndexOf(sub)] as TransArticle;
                                                        }
                                                    }
                                                }
                                            }
                                            transaction.InsertItem(transaction.IndexOf(item.Item) + 1, originalArt);
                                            action.OfferedItems[j].Item = originalArt;
                                        }
                                        //end of split section
                                    }

                                    // Sets causal reference to promotion
                                    ArticleCausalData causalDataNew = new ArticleCausalData(causalData, replacementOperatorId);
                                    causalDataNew.PromotionID = promo.ID;
                                    if (item.IsArticle)
                                    {
                                        item.GetArticle().ArticleCausal = causalDataNew;
                                    }
                                    else
                                    {
                                        item.GetMenu().ArticleCausal = causalDataNew;
                                    }
                                }
                            }
                        }
                    }

                    switch (action.Action.Action)
                    {
                        case DbPromotionAction.ActivationActions.VoucherPromotion:
                            if (!tmpPromo.Returned)
                            {
                                promo.AddVoucherPromotion(action.Action.VoucherPromotionID, action.Action.PromotionText, action.Action.PromoPictureID, action.VoucherPromotionValue);
                            }
                            break;
                        case DbPromotionAction.ActivationActions.PrintText:
                            promo.AddPromotionText(action.Action.PromotionText);
                            break;
                        case DbPromotionAction.ActivationActions.AddArticle:
                            AddArticle = true;
                            DbArticle article;
                            DbPrice[] prices;
                            BL.DB.GetArticleAndPricesByCode(BL.DB.GetArticleCodeByID(action.Action.ArticleID), transaction, out article, out prices, BL.DB.SystemParameters.PriceChangeByBookkeepingDate ? transaction.BookkeepingDate : transaction.TransDate.Date);
                            TransArticle newArticle = new TransArticle(promo, article, prices);
                            newArticle.Entered = TransItem.EnterMode.Promotion;
                            // The added quantity is per instance, and joined instances multiply
                            // it. It is negated for returns.
                            newArticle.Quantity = action.Action.FreeArticles * tmpPromo.Quantity;
                            if (tmpPromo.Returned)
                            {
                                newArticle.Quantity = -newArticle.Quantity;
                            }
                            newArticle.AssignUOM(null, true);

                            newArticle.PromotionValues.Add(new PromotionValue(promo, action.PromotionAmount, newArticle.Quantity, 0));
                            promo.AddItem(newArticle);
                            transaction.ArticlesAddedByPromotions = true;
                            break;
                        case DbPromotionAction.ActivationActions.ProposeMenu:
                            GenerateMenu(tmpPromo, action, transaction);
                            break;
                    }
                    activatedItems.AddRange(action.ActivatedItems);
                    if (action.SimpleAction != null)
                    {
                        if (promo.SimpleActions == null)
                        {
                            promo.SimpleActions = new List<DbPromotionSimpleAction>();
                        }
                        promo.SimpleActions.Add(action.SimpleAction);
                    }
                }

                if (!promo.Data.IsGenerateMenuPromotion)
                {
                    TmpPromoItem offerItem = null;
                    // A promotion tied to one item is attached under that item. Otherwise it goes
                    // to the transaction with the next legend letter, which the receipt uses to
                    // mark the items it covers.
                    if (tmpPromo.PromotedItems.Count == 1 && tmpPromo.Promotion.SingleItem && !AddArticle)
                    {
                        // Check that the item is not a subsidy, but a normal item (avoids subsidy + promotion crash)
                        if (!(tmpPromo.PromotedItems[0].Item.Owner is TransSubsidy))
                        {
                            offerItem = tmpPromo.PromotedItems[0];
                        }
                    }
                    else if (activatedItems.Count == 1 && activatedItems[0].PromotionQuantity == tmpPromo.Quantity && !AddArticle)
                    {
                        offerItem = activatedItems[0];
                    }
                    // Additions never carry the promotion line, so it goes to the transaction with
                    // a legend instead.
                    if (offerItem != null && (!offerItem.IsArticle || (offerItem.IsArticle && !offerItem.GetArticle().Data.IsAddition)))
                    {
                        offerItem.Item.AddItem(promo);
                    }
                    else
                    {
                        promo.LegendChar = legendCounter.ToString();
                        legendCounter++;
                        transaction.AddItem(promo);
                    }
                    BL.PM.CopyTransPromotionValues(promo, tmpPromo);
                }
            }
        }

        private void InsertEmptyMenuInTransactionMovingDistinctArticles(TransMenu menu, Transaction transaction, int menuIndex, TmpPromotion promo, bool estimatePromotion = false)
        {
            if (menuIndex == -1)
            {
                transaction.AddItemNoCheck(menu);
            }
            else
            {
                transaction.InsertItem(menuIndex, menu);
            }

            foreach (TransMenuItem menuItem in menu.GetItems(TransItem.ItemTypes.TransMenuItem, false))
            {
                foreach (TmpPromoItem tmpItem in promo.PromotedItems)
                {
                    if (tmpItem.ItemGroupID == menuItem.Data.ID && tmpItem.PromotionQuantity > 0)
                    {
                        TransArticle art;

                        // if it's a promotion estimation, to avoid backreferences to transaction we need to clone the items of every menu
                        // and only at the end, after the transaction, we will place a reference to the original transaction items
                        if (estimatePromotion)
                        {
                            art = tmpItem.GetArticle().GetACopy(true, true, true) as TransArticle;
                        }
                        else
                        {
                            art = tmpItem.GetArticle();
                        }

                        art.GeneratedByMenuDeconstruction = false;
                        if (String.IsNullOrEmpty(art.SeatNumber) || art.SeatNumber == menu.SeatNumber)
                        {
                            if (String.IsNullOrEmpty(menu.SeatNumber))
                            {
                                menu.SeatNumber = art.SeatNumber;
                            }
                            PromotionItemGroup grp = promo.Promotion.ItemGroups[0];
                            foreach (PromotionItemGroup g in promo.Promotion.ItemGroups)
                            {
                                if (g.ID == tmpItem.ItemGroupID)
                                {
                                    grp = g;
                                    break;
                                }
                            }

                            TransArticle newArt = null;
                            // The promoted quantity fits in the menu at most promo.Quantity ×
                            // ToQuantity. Anything more is split off, and only promo.Quantity
                            // moves into the menu.
                            if (tmpItem.PromotionQuantity <= promo.Quantity * grp.ToQuantity)
                            {
                                if (tmpItem.PromotionQuantity < Math.Abs(art.SafeQuantity))
                                {
                                    newArt = SplitArticleForMenuGeneration(tmpItem.PromotionQuantity * (promo.Returned ? -1 : 1), art);
                                    tmpItem.QuantityUsed += tmpItem.PromotionQuantity;
                                }
                                else
                                {
                                    if (art.IsCountedArticle)
                                    {
                                        art.Quantity = tmpItem.PromotionQuantity * (promo.Returned ? -1 : 1);
                                    }
                                    tmpItem.QuantityUsed += tmpItem.PromotionQuantity;
                                    newArt = art;

                                    // When the whole article moves into the menu, it is first
                                    // detached from the transaction so that it is not listed
                                    // twice.
                                    if (art?.OwnerTransaction != null)
                                    {
                                        art.OwnerTransaction.DeleteItem(art, false);
                                    }
                                }
                            }
                            else
                            {
                                newArt = SplitArticleForMenuGeneration(promo.Quantity, art);
                                tmpItem.QuantityUsed += promo.Quantity;
                            }
                            menuItem.AddItem(newArt);
                            // The check is repeated until it accepts the article's unit price.
                            do
                            {
                            } while (!transaction.CheckUnitPriceInitialization(art, art.Barcode, decimal.MinValue, true));
                        }
                    }
                }
            }
            // Lines split while building the menu are joined again inside the menu.
            BL.JoinSubItemsOfGiven(menu, true, false);
        }

        private TransArticle SplitArticleForMenuGeneration(decimal quantity, TransArticle originalArticle)
        {
            TransArticle newArticle = null;
            if (originalArticle != null)
            {
                newArticle = (TransArticle)originalArticle.GetACopy(true, true, true);
                SplitArticle(quantity, newArticle, originalArticle, null);
                originalArticle.PromotionValues.RemoveAll(promotionValue => promotionValue.IsGenerateMenuPromotion);
            }
            return newArticle;
        }


        private void GenerateMenu(TmpPromotion promo, TmpPromotionAction action, Transaction transaction)
        {
            DbMenu menu = BL.DB.GetMenuByID(action.Action.ArticleID);
            bool menuAvailability = false;
            bool compositionAvailability = false;

            //Polish menu
            if (!BL.IsPolandCompliantMenu(menu))
            {
                return;
            }

            if (!BL.PM.BeforeAddMenu(menu, null, ref menuAvailability, ref compositionAvailability))
            {
                return;
            }
            transaction.NextArticleUOM = null;

            //prepare the menu so that it can be added to transaction by calling AddTransMenu
            TransMenu discMenu = new TransMenu(transaction, menu, promo.Returned ? -promo.Quantity : promo.Quantity);
            // we need to set the GeneratedAutomatically flag to skip the order preparation receipt printout.
            discMenu.GeneratedAutomatically = true;

            // try to find the position of an article that is contained in the promotion
            // if well found, we set the position of the generated menu in the position of that article
            int menuIndex = -1;
            for (int i = 0; i < transaction.SubItemsCount; i++)
            {
                for (int j = 0; j < promo.PromotedItems.Count; j++)
                {
                    // The menu goes at the position of the first promoted article with the same
                    // price level and seat. If none matches, it goes at the end.
                    if (transaction[i].Equals(promo.PromotedItems[j].GetArticle()))
                    {
                        if (transaction[i].ItemType != TransItem.ItemTypes.TransArticle
                            || (((TransArticle)transaction[i]).PricelevelID == discMenu.PricelevelID
                                && ((TransArticle)transaction[i]).SeatNumber == discMenu.SeatNumber))
                        {
                            menuIndex = i;
                            break;
                        }
                    }
                }
                if (menuIndex != -1)
                {
                    break;
                }
            }

            InsertEmptyMenuInTransactionMovingDistinctArticles(discMenu, transaction, menuIndex, promo);

            transaction.PropagatePricelevel(discMenu);

            // If the menu cannot be filled, or its price cannot be set, the menu is taken apart
            // again, so the articles return to the transaction unchanged.
            if (!discMenu.FullySpecified || !transaction.CheckUnitPriceInitialization(discMenu, decimal.MinValue, true))
            {
                //menu was not filled with all the necessary article, the DbMenu is rolledback and no Trans- items are added (no article added to transaction items)
                transaction.DeconstructMenu(discMenu);
                return;
            }

            if (!BL.PM.AfterAddMenu(discMenu))
            {
                transaction.DeconstructMenu(discMenu);
                return;
            }
        }

        private static void SplitArticle(decimal quantity, TransArticle original, TransArticle copy, TmpPromotionAction action)
        {
            original.Quantity = quantity;

            foreach (TransArticle sub in original.GetItems(TransItem.ItemTypes.TransArticle, false))
            {
                // Sub-articles cannot exceed their parent's quantity after a split.
                if (Math.Abs(sub.Quantity) > Math.Abs(original.Quantity))
                {
                    sub.Quantity = original.Quantity;
                }
            }

            // copy starts with the full quantity, so it keeps the rest. For example, a copy of 5
            // with quantity 2 keeps 3.
            copy.Quantity -= quantity;

            foreach (TransArticle sub in copy.GetItems(TransItem.ItemTypes.TransArticle, false))
            {
                if (Math.Abs(sub.Quantity) > Math.Abs(copy.Quantity))
                {
                    sub.Quantity = copy.Quantity;
                }

                // Sub-articles left with no quantity are removed from the copy.
                if (sub.Quantity == 0)
                {
                    copy.DeleteItem(sub);
                }
            }

            // Move comments to newly splitted article
            foreach (TransArticle art in new[] { original, copy })
            {
                // Comments are removed and added again, so each split line holds its own comment
                // items.
                foreach (TransArticleComment comment in art.GetItems(TransItem.ItemTypes.TransArticleComment, false))
                {
                    art.RemoveItem(comment);
                    art.AddComment(comment.Data);
                }
            }

            // Delete promotions of the new article, because it has its own promotions
            foreach (TransPromotion promo in copy.GetItems(TransItem.ItemTypes.TransPromotion, false))
            {
                copy.DeleteItem(promo);
            }

            if (action != null && action.Discount != null && action.Discount.DiscountedItems.Length > 0)
            {
                for (int i = 0; i < action.Discount.DiscountedItems.Length; i++)
                {
                    if (action.Discount.DiscountedItems[i].ItemID == original.ID)
                    {
                        // The discount now points at the copy. The original line no longer carries
                        // it.
                        action.Discount.DiscountedItems[i].ItemID = copy.ID;
                        break;
                    }
                }
            }
        }

        #endregion

        #region Nested types

        public class TmpPromoItem
        {
            private readonly BLogic BL;

            public readonly TmpItemGroup Owner;
            public TransItem Item;

            public decimal QuantityUsed;
            public decimal PromotionQuantity;
            public decimal FreeQuantity;
            public decimal OfferedQuantity;

            public readonly int ItemIndex;
            public readonly decimal ItemFactor;
            public readonly bool UseWeight;
            public readonly int ItemGroupID;
            public readonly int ItemSign;

            public bool IsArticle
            {
                get { return Item != null && Item.ItemType == TransItem.ItemTypes.TransArticle; }
            }

            public TransArticle GetArticle()
            {
                if (Item != null && Item.ItemType == TransItem.ItemTypes.TransArticle)
                {
                    return Item as TransArticle;
                }
                throw new ApplicationException("Item not assigned or not TransArticle");
            }

            public TransMenu GetMenu()
            {
                if (Item != null && Item.ItemType == TransItem.ItemTypes.TransMenu)
                {
                    return Item as TransMenu;
                }
                throw new ApplicationException("Item not assigned or not TransMenu");

            }

            public DbPromoItemsComplexFilter[] GetItemComplexFilters()
            {
                return BL.DB.ItemComplexFilters;
            }

            /// <summary>
            /// Return the total amount of the referenced item.
            /// </summary>
            /// <returns>the accumulated, actual amount of the referenced item.</returns>
            public decimal DiscountedAmount
            {
                get
                {
                    if (IsArticle)
                    {
                        return GetArticle().DiscountedAmount;
                    }
                    return GetMenu().DiscountedAmount;
                }
            }

            public TmpPromosAmountContainer TmpPromosAmount
            {
                get
                {
                    if (IsArticle)
                    {
                        return GetArticle().TmpPromosAmount;
                    }
                    return GetMenu().TmpPromosAmount;
                }
            }

            public decimal PreviousPromosAmount
            {
                get
                {
                    if (TmpPromosAmount == null)
                    {
                        return 0;
                    }
                    return TmpPromosAmount.GetPreviousPromosAmount(Owner.Owner.Promotion.ApplyToPromotedArticles);
                }
                set
                {
                    TmpPromosAmount.SetPreviousPromosAmount(PromotionQuantity * ItemFactor, value,
                                                            Owner.Owner.Promotion.ApplyToPromotedArticles);
                }
            }

            public List<PromotionValue> PromotionValues
            {
                get
                {
                    if (IsArticle)
                    {
                        return GetArticle().PromotionValues;
                    }
                    return GetMenu().PromotionValues;
                }
            }


            public decimal GetPreviousPromosAmountOverMultipleSlots(decimal quantityToCheck)
            {
                if (TmpPromosAmount == null)
                {
                    return 0;
                }
                return TmpPromosAmount.GetPreviousPromosAmount(quantityToCheck, Owner.Owner.Promotion.ApplyToPromotedArticles);
            }

            public decimal AllPreviousPromosAmount
            {
                get
                {
                    if (TmpPromosAmount == null)
                    {
                        return 0;
                    }
                    return TmpPromosAmount.GetAllPreviousPromosAmount();
                }
            }

            public decimal ItemAmount
            {
                get
                {
                    decimal itemAmount;
                    if (IsArticle)
                    {
                        if (!GetArticle().IsCountedArticle)
                        {
                            if (UseWeight)
                            {
                                itemAmount = Util.Round(PromotionQuantity * GetArticle().TotalPrice / GetArticle().NotCountedQty
                                                        * ItemFactor * ItemSign, BL.CentFactor);
                            }
                            else
                            {
                                itemAmount = Util.Round(PromotionQuantity * GetArticle().TotalPrice * ItemFactor,
                                                    BL.CentFactor);
                            }
                        }
                        else
                        {
                            itemAmount = Util.Round(PromotionQuantity * GetArticle().UnitPrice * ItemFactor * ItemSign,
                                                    BL.CentFactor);
                        }
                    }
                    else
                    {
                        itemAmount = Util.Round(PromotionQuantity * GetMenu().TotalPrice / GetMenu().Quantity
                                                * ItemFactor * ItemSign, BL.CentFactor);
                    }
                    return itemAmount;
                }
            }

            public decimal QuantityAvailable
            {
                // The used quantity is stored in group units, and the sign turns it into the
                // item's signed quantity.
                get { return Quantity - QuantityUsed * ItemSign; }
            }

            public decimal Quantity
            {
                get
                {
                    decimal quantity;
                    if (IsArticle)
                    {
                        TransArticle article = GetArticle();
                        if (UseWeight)
                        {
                            quantity = Util.Round(article.NotCountedQty, 0.0001M);
                        }
                        else
                        {
                            quantity = article.SafeQuantity;
                        }
                    }
                    else
                    {
                        quantity = GetMenu().Quantity;
                    }
                    // The quantity is given in units of ItemFactor. For example, 6 pieces with a
                    // factor of 2 count as 3. Weighed quantities are rounded away from zero to
                    // cents.
                    if (!UseWeight)
                    {
                        return Util.Round(quantity / ItemFactor, 0.0001M);
                    }
                    return Util.Round(quantity / ItemFactor, 0.01M, Util.RoundingMethod.RoundAwayFromZero);
                }
            }

            public TmpPromoItem(BLogic bl, TmpItemGroup owner, TransItem item, decimal factor, int itemIndex, int itemGroupID, bool useWeight)
            {
                BL = bl;
                Owner = owner;
                Item = item;
                ItemFactor = factor;
                UseWeight = useWeight;
                ItemIndex = itemIndex;
                ItemGroupID = itemGroupID;
                if (item.ItemType == TransItem.ItemTypes.TransArticle)
                {
                    // Only a negative quantity at a non-negative price counts as a return. A
                    // negative price with a negative quantity stays positive.
                    ItemSign = (((((TransArticle)item).SafeQuantity < 0) && (((TransArticle)item).UnitPrice >= 0)) ? -1 : 1);
                }
                else if (item.ItemType == TransItem.ItemTypes.TransMenu)
                {
                    ItemSign = (((((TransMenu)item).Quantity < 0) && (((TransMenu)item).MenuPrice >= 0)) ? -1 : 1);
                }
                else
                {
                    throw new ApplicationException(String.Format("Error, the item type {0} not supported by TmpPromoItem", Item.ItemType));
                }
            }

            public TmpPromoItem GetACopy()
            {
                return new TmpPromoItem(BL, Owner, Item, ItemFactor, ItemIndex, ItemGroupID, UseWeight);
            }

            public static void SortItemsByPrice(List<TmpPromoItem> items, bool cheaperFirst)
            {
                SortItemsByPrice(items, cheaperFirst, 0);
            }

            /// <summary>
            /// This is a bubble sort, so items with equal prices keep their order. priorityQuantity
            /// breaks ties in favour of an item whose available quantity exactly matches what is
            /// needed.
            /// </summary>
            public static void SortItemsByPrice(List<TmpPromoItem> items, bool cheaperFirst, int priorityQuantity)
            {
                bool swapFlag;
                do
                {
                    swapFlag = false;
                    for (int i = 1; i < items.Count; i++)
                    {
                        TmpPromoItem item0 = items[i - 1];
                        TmpPromoItem item1 = items[i];
                        decimal sortResult = ComparePromoItems(item0, item1, cheaperFirst);
                        //stretch for pick the item exactly with the priority quantity available
                        if (sortResult == 0 && priorityQuantity != 0 && item0.QuantityAvailable != item1.QuantityAvailable)
                        {
                            if (item0.QuantityAvailable == priorityQuantity)
                            {
                                sortResult = -1;
                            }
                            else if (item1.QuantityAvailable == priorityQuantity)
                            {
                                sortResult = 1;
                            }
                        }

                        if (sortResult > 0)
                        {
                            items[i - 1] = item1;
                            items[i] = item0;
                            swapFlag = true;
                        }
                    }
                } while (swapFlag);
            }

            internal static decimal ComparePromoItems(TmpPromoItem item0, TmpPromoItem item1, bool cheaperFirst)
            {
                decimal price0;
                if (item0.IsArticle)
                {
                    if (!item0.GetArticle().IsCountedArticle)
                    {
                        price0 = item0.GetArticle().TotalPrice * item0.ItemFactor;
                    }
                    else
                    {
                        price0 = item0.GetArticle().UnitPrice * item0.ItemFactor;
                    }
                }
                else
                {
                    price0 = item0.GetMenu().TotalPrice / item0.GetMenu().Quantity * item0.ItemFactor;
                }
                decimal price1;
                if (item1.IsArticle)
                {
                    if (!item1.GetArticle().IsCountedArticle)
                    {
                        price1 = item1.GetArticle().TotalPrice * item1.ItemFactor;
                    }
                    else
                    {
                        price1 = item1.GetArticle().UnitPrice * item1.ItemFactor;
                    }
                }
                else
                {
                    price1 = item1.GetMenu().TotalPrice / item1.GetMenu().Quantity * item1.ItemFactor;
                }
                // The difference is rounded to 6 decimals, so tiny division remainders from menu
                // prices do not count as a price difference.
                decimal compareResult = Math.Round(price1 - price0, 6);
                if (cheaperFirst)
                {
                    compareResult = -compareResult;
                }
                return compareResult;
            }

            public override string ToString()
            {
                if (Item == null)
                {
                    return base.ToString() + ": No item";
                }
                string desc = (IsArticle ? "Art.: " : "Menu: ");
                desc += Item.Description + ", Qty " + Quantity + ", Avail. " + QuantityAvailable + ", Used " + QuantityUsed;
                return desc;
            }
        }

        public class TmpItemGroup
        {
            private readonly BLogic BL;

            public readonly TmpPromotion Owner;
            public readonly PromotionItemGroup Group;

            private readonly List<TmpPromoItem> items;

            public TmpItemGroup(BLogic bl, TmpPromotion owner, PromotionItemGroup group)
            {
                BL = bl;
                Owner = owner;
                Group = group;
                items = new List<TmpPromoItem>();
            }

            public TmpItemGroup GetACopy()
            {
                TmpItemGroup newGroup = new TmpItemGroup(BL, Owner, Group);
                foreach (TmpPromoItem item in items)
                {
                    newGroup.items.Add(item.GetACopy());
                }
                return newGroup;
            }

            public void AddItem(TransItem item, decimal itemFactor, int itemIndex, int itemGroupID, bool useWeight)
            {
                items.Add(new TmpPromoItem(BL, this, item, itemFactor, itemIndex, itemGroupID, useWeight));
            }

            /// <summary>
            /// Counts the available sold (positive) and returned (negative) item quantities of the group,
            /// handled separately per item index and per article/menu code.
            /// </summary>
            /// <param name="soldQuantity"></param>
            /// <param name="returnedQuantity"></param>
            public void GetItemsQuantity(out int soldQuantity, out int returnedQuantity)
            {
                int maxIndex = 0;
                int minIndex = int.MaxValue;

                for (int i = 0; i < items.Count; i++)
                {
                    TmpPromoItem item = items[i];
                    if (item.ItemIndex > maxIndex)
                    {
                        maxIndex = item.ItemIndex;
                    }
                    if (item.ItemIndex < minIndex)
                    {
                        minIndex = item.ItemIndex;
                    }
                }

                decimal multiplyFactor = 1;
                if (BL.SM != null || (BL.CurrentTransaction != null && BL.CurrentTransaction.SplitNum > 0))
                {
                    // The 1.03 factor lets a quantity a few percent under a whole number still
                    // count as that number before flooring. For example, 0.98 × 1.03 = 1.0094,
                    // which floors to 1. Without the factor it would floor to 0. It is used only
                    // when BL.SM is set or the current transaction has a split number above zero.
                    multiplyFactor = 1.03M;
                }
                soldQuantity = 0;
                returnedQuantity = 0;

                for (int itemIndex = minIndex; itemIndex <= maxIndex; itemIndex++)
                {
                    decimal positiveItemsQty = 0;
                    decimal negativeItemsQty = 0;
                    // Items are grouped per item index and per code, so several lines of the same
                    // article add up before sold and returned quantities cancel each other out.
                    var articlesListByIndex = items.Where(c => c.ItemIndex == itemIndex && c.Item.ItemType == TransItem.ItemTypes.TransArticle).GroupBy(x => ((TransArticle)x.Item).Data.Code).Select(y => y.First()).ToList();
                    articlesListByIndex.AddRange(items.Where(c => c.ItemIndex == itemIndex && c.Item.ItemType == TransItem.ItemTypes.TransMenu).GroupBy(x => ((TransMenu)x.Item).Data.Code).Select(y => y.First()).ToList());

                    for (int j = 0; j < articlesListByIndex.Count; j++)
                    {
                        TmpPromoItem itemCounter = articlesListByIndex[j];
                        decimal positiveItemTemporaryQty = 0;
                        decimal negativeItemTemporaryQty = 0;

                        if (itemCounter.Item.ItemType == TransItem.ItemTypes.TransArticle)
                        {
                            positiveItemTemporaryQty = items.Where(c => c.ItemIndex == itemIndex && c.ItemSign > 0 && c.Item.ItemType == TransItem.ItemTypes.TransArticle && ((TransArticle)c.Item).Data.Code == ((TransArticle)itemCounter.Item).Data.Code).Sum(y => y.QuantityAvailable);
                            negativeItemTemporaryQty = items.Where(c => c.ItemIndex == itemIndex && c.ItemSign < 0 && c.Item.ItemType == TransItem.ItemTypes.TransArticle && ((TransArticle)c.Item).Data.Code == ((TransArticle)itemCounter.Item).Data.Code).Sum(y => Math.Abs(y.QuantityAvailable));
                        }
                        else if (itemCounter.Item.ItemType == TransItem.ItemTypes.TransMenu)
                        {
                            positiveItemTemporaryQty = items.Where(c => c.ItemIndex == itemIndex && c.ItemSign > 0 && c.Item.ItemType == TransItem.ItemTypes.TransMenu && ((TransMenu)c.Item).Data.Code == ((TransMenu)itemCounter.Item).Data.Code).Sum(y => y.QuantityAvailable);
                            negativeItemTemporaryQty = items.Where(c => c.ItemIndex == itemIndex && c.ItemSign < 0 && c.Item.ItemType == TransItem.ItemTypes.TransMenu && ((TransMenu)c.Item).Data.Code == ((TransMenu)itemCounter.Item).Data.Code).Sum(y => Math.Abs(y.QuantityAvailable));
                        }
                        decimal tempQuantity = positiveItemTemporaryQty - negativeItemTemporaryQty;
                        // A code where returns outweigh sales counts only toward returned
                        // quantities, by the difference.
                        if (Math.Sign(tempQuantity) > 0)
                        {
                            positiveItemsQty += Math.Abs(tempQuantity);
                        }
                        else
                        {
                            negativeItemsQty += Math.Abs(tempQuantity);
                        }
                    }

                    if (positiveItemsQty != 0)
                    {
                        // Quantities are rounded up to cents before flooring, so a sum like 0.999
                        // still counts as 1.
                        positiveItemsQty = Util.Round(positiveItemsQty, 0.01M, Util.RoundingMethod.RoundToBigger);
                        soldQuantity += Convert.ToInt32(decimal.Floor(positiveItemsQty * multiplyFactor));
                    }

                    if (negativeItemsQty != 0)
                    {
                        negativeItemsQty = Util.Round(negativeItemsQty, 0.01M, Util.RoundingMethod.RoundToBigger);
                        returnedQuantity += Convert.ToInt32(decimal.Floor(negativeItemsQty * multiplyFactor));
                    }
                }
            }

            public void CheckPromoQuantity(out int soldPromos, out int returnedPromos)
            {
                int soldQuantity;
                int returnedQuantity;
                GetItemsQuantity(out soldQuantity, out returnedQuantity);
                if (returnedQuantity == 0 && Group.FromQuantity == 0)
                {
                    returnedPromos = int.MaxValue;
                }
                else
                {
                    // Returned instances are counted like sold ones: full groups of ToQuantity,
                    // plus one more if the remainder reaches FromQuantity.
                    returnedPromos = returnedQuantity / Group.ToQuantity;
                    returnedQuantity -= returnedPromos * Group.ToQuantity;
                    if (returnedQuantity >= Group.FromQuantity)
                    {
                        returnedPromos++;
                        returnedQuantity = 0;
                    }
                }
                // A group with FromQuantity 0 and ToQuantity 999 or more is treated as unlimited.
                // It reports int.MaxValue - 1 instead of int.MaxValue so that
                // CalculatePromoQuantity can tell it apart from an absent optional group and turn
                // it into exactly one instance.
                if (Group.FromQuantity == 0 && Group.ToQuantity >= 999)
                {
                    soldPromos = int.MaxValue - 1;
                    // The returned count is marked unlimited only when there really were returned
                    // instances. 0 means nothing was returned, and int.MaxValue means returns were
                    // never constrained.
                    bool unlimited = returnedPromos != 0 && returnedPromos != int.MaxValue;
                    if (unlimited)
                    {
                        returnedPromos = int.MaxValue - 1;
                    }
                    //in case of article group with minAmountFilter is defined, we should limit the soldPromos Num according to that amount!
                    if (Group.MinGroupAmount != null)
                    {
                        //compute the article items of the group
                        List<TmpPromoItem> tmpPromoItems = new List<TmpPromoItem>();
                        GetPromotedItems(tmpPromoItems, unlimited, 1);
                        decimal itemAmount = 0;
                        for (int z = 0; z < tmpPromoItems.Count; z++)
                        {
                            itemAmount += tmpPromoItems[z].DiscountedAmount;
                        }
                        //calculate the division and floor it in order to get an integer
                        int groupPromosBalance = Convert.ToInt32(Math.Floor((double)(Math.Abs(itemAmount) / (decimal)Group.MinGroupAmount)));
                        //we update the numbers regarding the promotions accoring to the left amount and to its sign
                        if (unlimited)
                        {
                            returnedPromos = Math.Min(returnedPromos, groupPromosBalance);
                        }
                        else
                        {
                            soldPromos = Math.Min(soldPromos, groupPromosBalance);
                        }
                    }
                    return;
                }
                // An optional group with nothing sold must not limit the promotion, so it reports
                // int.MaxValue. The caller then ignores it when taking the minimum.
                if (soldQuantity == 0 && Group.FromQuantity == 0)
                {
                    soldPromos = int.MaxValue;
                    return;
                }
                // Whole groups of ToQuantity each make one instance, and a remainder of at least
                // FromQuantity makes one more. With From 2 and To 3, a quantity of 8 gives 8 / 3 =
                // 2 with remainder 2, which is ≥ 2, so the result is 3.
                soldPromos = soldQuantity / Group.ToQuantity;
                soldQuantity -= soldPromos * Group.ToQuantity;
                if (soldQuantity >= Group.FromQuantity)
                {
                    soldPromos++;
                }
            }

            public void SortArticlesByPrice(bool cheaperFirst)
            {
                TmpPromoItem.SortItemsByPrice(items, cheaperFirst);
            }

            public void AddAllItems(List<TmpPromoItem> list)
            {
                list.AddRange(items);
            }

            public void GetPromotedItems(List<TmpPromoItem> promotedItems, bool returned, int numPromotions)
            {
                GetPromotedItems(promotedItems, returned, numPromotions, null);
            }

            public void GetPromotedItems(List<TmpPromoItem> promotedItems, bool returned, int numPromotions, List<int> filterPriceLevelIDs)
            {
                decimal consumedQty = 0;
                int t = 0;
                int startListCount = promotedItems.Count;
                int groupToQuantity = Group.ToQuantity * numPromotions;
                int min = Group.FromQuantity * numPromotions;

                if (Owner.Promotion.ApplyToPromotedArticles)
                {
                    // Items with the least earlier promotion value are preferred, then items by
                    // price, then items whose available quantity fills the group exactly. Code and
                    // hash code make the order deterministic.
                    items.Sort((i1, i2) =>
                    {
                        decimal compareResult = 0;
                        if (Math.Abs(i1.QuantityAvailable) > 0)
                        {
                            compareResult = Math.Abs(i1.PreviousPromosAmount) - Math.Abs(i2.PreviousPromosAmount);
                        }

                        if (compareResult == 0)
                        {
                            compareResult = TmpPromoItem.ComparePromoItems(i1, i2, Owner.Promotion.ApplyToCheaperArticles);
                        }

                        if (compareResult == 0 && groupToQuantity >= 1)
                        {
                            compareResult = Math.Abs(i2.QuantityAvailable) - Math.Abs(i1.QuantityAvailable);

                            if (compareResult != 0)
                            {
                                if (Math.Round(Math.Abs(i2.QuantityAvailable), 5) == Math.Abs(groupToQuantity))
                                {
                                    compareResult = 1;
                                }

                                if (Math.Round(Math.Abs(i1.QuantityAvailable), 5) == Math.Abs(groupToQuantity))
                                {
                                    compareResult = -1;
                                }
                            }
                        }

                        if (compareResult == 0)
                        {
                            compareResult = (int)i2.Item.ItemType - (int)i1.Item.ItemType;
                        }
                        if (compareResult == 0)
                        {
                            if (i2.IsArticle && i1.IsArticle)
                            {
                                compareResult = String.Compare((i2.GetArticle()).Data.Code, (i1.GetArticle()).Data.Code, false, System.Globalization.CultureInfo.InvariantCulture);
                            }
                            else if (!i2.IsArticle && !i1.IsArticle)
                            {
                                compareResult = (i2.GetMenu()).Data.Code - (i1.GetMenu()).Data.Code;
                            }

                            if (compareResult == 0)
                            {
                                compareResult = i2.Item.GetHashCode() - i1.Item.GetHashCode();
                            }
                        }

                        if (compareResult > 0)
                        {
                            return 1;
                        }
                        return (compareResult < 0) ? -1 : 0;
                    });
                }
                else
                {

                    items.Sort((i1, i2) =>
                    {
                        decimal compareResult = TmpPromoItem.ComparePromoItems(i1, i2, Owner.Promotion.ApplyToCheaperArticles);

                        if (compareResult == 0 && groupToQuantity >= 1)
                        {
                            compareResult = Math.Abs(i2.QuantityAvailable) - Math.Abs(i1.QuantityAvailable);

                            if (compareResult != 0)
                            {
                                if (Math.Round(Math.Abs(i2.QuantityAvailable), 5) == Math.Abs(groupToQuantity))
                                {
                                    compareResult = 1;
                                }

                                if (Math.Round(Math.Abs(i1.QuantityAvailable), 5) == Math.Abs(groupToQuantity))
                                {
                                    compareResult = -1;
                                }
                            }
                        }

                        if (compareResult == 0)
                        {
                            compareResult = (int)i2.Item.ItemType - (int)i1.Item.ItemType;
                        }
                        if (compareResult == 0)
                        {
                            if (i2.IsArticle && i1.IsArticle)
                            {
                                compareResult = String.Compare((i2.GetArticle()).Data.Code, (i1.GetArticle()).Data.Code, false, System.Globalization.CultureInfo.InvariantCulture);
                            }
                            else if (!i2.IsArticle && !i1.IsArticle)
                            {
                                compareResult = (i2.GetMenu()).Data.Code - (i1.GetMenu()).Data.Code;
                            }

                            if (compareResult == 0)
                            {
                                compareResult = i2.Item.GetHashCode() - i1.Item.GetHashCode();
                            }
                        }

                        if (compareResult > 0)
                        {
                            return 1;
                        }
                        return (compareResult < 0) ? -1 : 0;
                    });
                }

                // Items are consumed in sorted order until ToQuantity × instances is reached. Only
                // items with the requested sign are taken.
                while (Math.Round(consumedQty, 5) < groupToQuantity && t < items.Count)
                {
                    TmpPromoItem item = items[t++];
                    if (item.ItemSign < 0 == returned)
                    {
                        if (filterPriceLevelIDs != null && filterPriceLevelIDs.Count > 0)
                        {
                            int itemPricelevelID = item.IsArticle ? item.GetArticle().PricelevelID : item.GetMenu().PricelevelID;
                            if (!filterPriceLevelIDs.Contains(itemPricelevelID))
                            {
                                continue;
                            }
                        }
                        decimal itemQty = Math.Abs(item.QuantityAvailable);
                        decimal totalConsumedQty = Math.Truncate(Math.Round(consumedQty, 5));
                        if (itemQty > groupToQuantity - totalConsumedQty)
                        {
                            item.PromotionQuantity = groupToQuantity - totalConsumedQty;
                        }
                        else
                        {
                            item.PromotionQuantity = itemQty;
                        }
                        if (item.PromotionQuantity > 0)
                        {
                            consumedQty += item.PromotionQuantity;
                            promotedItems.Add(item);
                        }
                    }
                }

                // If the group minimum is not reached, nothing is taken for this call.
                if ((int)Math.Round(consumedQty) < min)
                {
                    promotedItems.Clear();
                    consumedQty = 0;
                }

                // Trailing items whose whole quantity is surplus are removed again, as long as
                // enough remains.
                if (consumedQty > groupToQuantity)
                {
                    t = promotedItems.Count - 1;
                    while ((t >= startListCount) && (consumedQty > groupToQuantity))
                    {
                        TmpPromoItem item = promotedItems[t];
                        if (((consumedQty - groupToQuantity) % item.PromotionQuantity == 0) && (consumedQty - item.PromotionQuantity >= groupToQuantity))
                        {
                            consumedQty -= item.PromotionQuantity;
                            item.PromotionQuantity = 0;
                            promotedItems.RemoveAt(t);
                        }
                        t--;
                    }
                }
            }

            public void DeductItem(TmpPromoItem item)
            {
                foreach (TmpPromoItem checkItem in items)
                {
                    if (checkItem.Item.ItemType != item.Item.ItemType || checkItem.Item.ID != item.Item.ID)
                    {
                        continue;
                    }
                    if (checkItem.UseWeight == item.UseWeight)
                    {
                        // Deduction applies only to an entry that still has enough available
                        // quantity. Quantities are compared in base units, so different factors
                        // match.
                        bool matchingItems = Math.Abs(Util.Round(checkItem.QuantityAvailable * checkItem.ItemFactor, 0.001M))
                                             >= Util.Round((item.PromotionQuantity * item.ItemFactor), 0.001M);
                        if (!matchingItems)
                        {
                            continue;
                        }
                        bool allowItemDeduction = true;
                        decimal itemFactor = checkItem.ItemFactor;
                        int maxItemIndex = checkItem.ItemIndex;
                        BL.PM.PromotionDistributeItem(checkItem.Item, item.Item, item, checkItem, null, ref itemFactor, ref maxItemIndex, ref allowItemDeduction);
                        if (!allowItemDeduction)
                        {
                            continue;
                        }
                        checkItem.QuantityUsed += Util.Round(item.PromotionQuantity * item.ItemFactor / checkItem.ItemFactor, 0.001M);
                        return;
                    }

                    // A weighed item used by another promotion counted in pieces is used up
                    // completely.
                    if (checkItem.UseWeight)
                    {
                        checkItem.QuantityUsed += Util.Round(checkItem.QuantityAvailable * checkItem.ItemFactor, 0.001M);
                        return;
                    }
                    if (item.UseWeight)
                    {
                        // A piece-counted item used by a weighed promotion loses one unit.
                        checkItem.QuantityUsed += 1;
                    }
                }
            }
        }

        public class TmpPromotionAction
        {
            public TmpPromotion Owner;
            public decimal PromotionAmount;
            public decimal PluginAmount;
            public decimal PromotionOfferedAmount;
            public decimal PromotionAutomaticAmount;
            public decimal? VoucherPromotionValue;
            public TransDiscount Discount;

            public readonly DbPromotionAction Action;
            public DbPromotionSimpleAction SimpleAction;

            //free or offered articles
            public List<TmpPromoItem> FreeItems;
            public List<TmpPromoItem> OfferedItems;

            //must be preserved because we indicate priority order in the case of DiscountAllArticlesOfPromoted,
            //while the transaction value would designate the article with any criteria
            public readonly List<TmpPromoItem> ActivatedItems;

            //Plugin values are used to overcome the problem of index misassociation, the plugin name
            //is used as unique marker in place of the index used by actionIdx if present
            public Dictionary<string, object> PluginValues = new Dictionary<string, object>();
            public decimal PromotionDiscount
            {
                get
                {
                    if (Discount == null)
                    {
                        return 0;
                    }
                    return Discount.TotalDiscount;
                }
            }

            public TmpPromotionAction(DbPromotionAction action, TmpPromotion owner)
            {
                Action = action;
                Owner = owner;
                ActivatedItems = new List<TmpPromoItem>();
            }

            internal void CalculateDiscount(decimal discountableAmount, decimal discountableQuantity)
            {
                if (Discount == null)
                {
                    return;
                }

                decimal removedDiscount = Discount.CalculateDiscountAmount(discountableAmount, discountableQuantity);
                // The discount is stored per unit and rounded, and its total is capped at
                // MaxDiscount with the sign kept.
                removedDiscount = removedDiscount / Discount.Quantity;
                removedDiscount = Discount.BL.Round(removedDiscount);

                if (Math.Abs(removedDiscount * Discount.Quantity) > Discount.MaxDiscount)
                {
                    removedDiscount = Discount.MaxDiscount * Math.Sign(removedDiscount);
                }

                Discount.UnitDiscount = removedDiscount;
                Discount.ForcedDiscountableAmount = discountableAmount;
                Discount.ForcedDiscountableQuantity = discountableQuantity;
            }
        }

        public class TmpPromotion
        {
            private readonly BLogic BL;

            public readonly DbPromotion Promotion;
            private readonly List<TmpItemGroup> itemGroups;
            public List<TmpPromoItem> PromotedItems;

            public int Quantity;
            public List<TmpPromotionAction> Actions;
            public bool Returned;
            public bool ForcedDisabled;
            public int OperatorId;
            public int SupervisorId;
            public DateTime Timestamp;

            public decimal Amount
            {
                get
                {
                    if (Actions == null)
                    {
                        return 0;
                    }

                    decimal amount = 0;
                    decimal amountCorrection = 0;

                    foreach (TmpPromotionAction tmpAction in Actions)
                    {
                        if (tmpAction.Action.Action == DbPromotionAction.ActivationActions.AddArticle)
                        {
                            amount += tmpAction.PromotionAmount;
                        }
                        else
                        {
                            amountCorrection += tmpAction.PromotionAmount;
                        }
                    }

                    // Only non-article amounts are rounded together. Added-article amounts stay
                    // exact.
                    amountCorrection = BL.Round(amountCorrection);

                    return amount + amountCorrection;
                }
            }

            public decimal PluginAmount
            {
                get
                {
                    if (Actions == null)
                    {
                        return 0;
                    }

                    decimal amount = 0;
                    foreach (TmpPromotionAction tmpAction in Actions)
                    {
                        amount += tmpAction.PluginAmount;
                    }

                    return amount;
                }
            }

            public decimal OfferedAmount
            {
                get
                {
                    if (Actions == null)
                    {
                        return 0;
                    }

                    decimal amount = 0;
                    foreach (TmpPromotionAction tmpAction in Actions)
                    {
                        amount += tmpAction.PromotionOfferedAmount;
                    }

                    return amount;
                }
            }

            public decimal AutomaticAmount
            {
                get
                {
                    if (Actions == null)
                    {
                        return 0;
                    }

                    decimal amount = 0;
                    foreach (TmpPromotionAction tmpAction in Actions)
                    {
                        amount += tmpAction.PromotionAutomaticAmount;
                    }

                    return amount;
                }
            }

            public decimal Discount
            {
                get
                {
                    if (Actions == null)
                    {
                        return 0;
                    }

                    decimal discount = 0;
                    foreach (TmpPromotionAction tmpAction in Actions)
                    {
                        discount += tmpAction.PromotionDiscount;
                    }

                    return discount;
                }
            }

            public bool Activable
            {
                get
                {
                    if (ForcedDisabled)
                    {
                        return false;
                    }
                    // An instance without any amount is still activable for simple actions, texts,
                    // vouchers on sales, or offered items.
                    if (Amount != 0 || Discount != 0 || PluginAmount != 0)
                    {
                        return true;
                    }

                    if (Promotion.UseSimpleActions)
                    {
                        return true;
                    }

                    foreach (TmpPromotionAction act in Actions)
                    {
                        switch (act.Action.Action)
                        {
                            case DbPromotionAction.ActivationActions.VoucherPromotion:
                                return !Returned;

                            case DbPromotionAction.ActivationActions.PrintText:
                                return true;

                            case DbPromotionAction.ActivationActions.OfferUnitedArticles:
                            case DbPromotionAction.ActivationActions.OfferDeunitedArticles:
                                if (act.OfferedItems != null && act.OfferedItems.Count > 0)
                                {
                                    return true;
                                }
                                break;
                        }
                    }
                    return false;
                }
            }

            /// <summary>
            /// In following functions we determine if item, we are checking, should be excluded from promotion
            /// because it has already been once applied to it, due to the fact that this is the promotion of second level.
            /// We also check if such promotion is not be applied to articles which have status ApplyToPromotedArticles is true,
            /// in that case we do not need to check if article has been applied to it.
            /// </summary>
            internal bool ExcludeArticleOnSecondLevelPromotion(TransArticle articleItem)
            {
                return Promotion.SecondLevelPromotion && !Promotion.ApplyToPromotedArticles &&
                        articleItem.PromotionValues != null && articleItem.PromotionValues.Count > 0;
            }

            internal bool ExcludeMenuOnSecondLevelPromotion(TransMenu menuItem)
            {
                return Promotion.SecondLevelPromotion && !Promotion.ApplyToPromotedArticles &&
                        menuItem.PromotionValues != null && menuItem.PromotionValues.Count > 0;
            }

            //Plugin values are used to overcome the problem of index misassociation, the plugin name
            //is used as unique marker in place of the index used by actionIdx if present
            public Dictionary<string, object> PluginValues = new Dictionary<string, object>();
            public TmpPromotion(BLogic bl, DbPromotion promotion)
            {
                BL = bl;
                Promotion = promotion;
                itemGroups = new List<TmpItemGroup>();
                Quantity = 1;
            }

            public TmpPromotion GetACopy()
            {
                // The copy takes the item groups but not the actions, quantity or returned flag.
                // These are set during estimation.
                TmpPromotion newPromo = new TmpPromotion(BL, Promotion);
                foreach (TmpItemGroup item in itemGroups)
                {
                    newPromo.itemGroups.Add(item.GetACopy());
                }

                return newPromo;
            }

            public void FindPromotedItems(int numPromotions, List<int> filterPriceLevelIDs)
            {
                PromotedItems = new List<TmpPromoItem>();
                foreach (TmpItemGroup gr in itemGroups)
                {
                    gr.GetPromotedItems(PromotedItems, Returned, numPromotions, filterPriceLevelIDs);
                }
                TmpPromoItem.SortItemsByPrice(PromotedItems, Promotion.ApplyToCheaperArticles);
            }
            public void FindPromotedItems()
            {
                if (Promotion.IsGenerateMenuPromotion)
                {
                    GenerateMenuPromotionFindPromotedItems(1);
                }
                else
                {
                    FindPromotedItems(1, Promotion.PricelevelIDs?.ToList());
                }
            }

            /// <summary>
            /// The method "GenerateMenuPromotionFindPromotedItems" is to be used for the generate menu promotions:
            /// Each itemGroup in fact, Only relates to a menu item, but with the unfortunate aspect that to each item
            /// corresponds a different pricelevel! In this way if more than one pricelevel is matched, it will be impossible
            /// to build the menu.
            /// This method adapt the selection of priceLevel to each itemGroup, by searching all the pricelevels matching,
            /// selecting those in which each pricelevel satisfies all the itemgroups.
            /// </summary>
            /// <param name="numPromotions"></param>
            public void GenerateMenuPromotionFindPromotedItems(int numPromotions)
            {
                List<int> pricelevelsCandidats = new List<int>();
                foreach (TmpPromoItem itemData in GetAllItems())
                {
                    int pricelevelid = itemData.IsArticle ? itemData.GetArticle().PricelevelID : itemData.GetMenu().PricelevelID;
                    if (!pricelevelsCandidats.Contains(pricelevelid))
                    {
                        pricelevelsCandidats.Add(pricelevelid);
                    }
                }

                // The first price level that fills every group is used. If none does, the last one
                // tried is kept.
                foreach (int pricelevelid in pricelevelsCandidats)
                {
                    FindPromotedItems(1, new List<int>() { pricelevelid });
                    if (PromotedItems.Count == Promotion.ItemGroups.Length)
                    {
                        break;
                    }
                }
            }

            public List<TmpPromoItem> GetAllItems()
            {
                List<TmpPromoItem> list = new List<TmpPromoItem>();
                foreach (TmpItemGroup gr in itemGroups)
                {
                    gr.AddAllItems(list);
                }
                return list;
            }

            public decimal PromotedItemsAmount
            {
                get
                {
                    decimal amount = 0;
                    foreach (TmpPromoItem item in PromotedItems)
                    {
                        amount += item.ItemAmount + item.PreviousPromosAmount;

                        foreach (DiscountValue disc in item.IsArticle ? item.GetArticle().DiscountValues : item.GetMenu().DiscountValues)
                        {
                            decimal discAmount = disc.Amount;

                            // Discounts created by this promotion's own actions are left out, so
                            // the promotion does not count its own effect.
                            foreach (TmpPromotionAction action in Actions)
                            {
                                if (action.Discount != null && disc.TransPromotionItemID == action.Discount.Owner.ID
                                    && disc.TransDiscountItemID == action.Discount.ID)
                                {
                                    discAmount = 0;
                                    break;
                                }
                            }

                            if (disc.TransPromotionItemID > 0)
                            {
                                amount += discAmount;
                            }
                        }
                    }
                    return amount;
                }
            }

            public void DeductItems(TmpPromotion master, bool allowAppliedToPromotedItems)
            {
                // A promotion that may reuse promoted articles keeps its items when deduction is
                // allowed.
                if (Promotion.ApplyToPromotedArticles & allowAppliedToPromotedItems)
                {
                    return;
                }
                foreach (TmpPromoItem masterItem in master.PromotedItems)
                {
                    foreach (TmpItemGroup group in itemGroups)
                    {
                        group.DeductItem(masterItem);
                    }
                }
            }

            public void AddItemInGroup(PromotionItemGroup group, TransItem item, decimal itemFactor, int itemIndex, bool useWeight)
            {
                TmpItemGroup dest = null;
                foreach (TmpItemGroup g in itemGroups)
                {
                    if (g.Group.Code == group.Code)
                    {
                        dest = g;
                        break;
                    }
                }
                if (dest == null)
                {
                    dest = new TmpItemGroup(BL, this, group);
                    itemGroups.Add(dest);
                }
                dest.AddItem(item, itemFactor, itemIndex, group.ID, useWeight);
            }

            /// <summary>
            /// Compares the number of sold and returned promotions of the different item groups
            /// and returns how many promotion instances can be activated.
            /// </summary>
            /// <param name="previousSoldQuantity"></param>
            /// <param name="previousReturnedQuantity"></param>
            /// <param name="soldQuantity"></param>
            /// <param name="returnedQuantity"></param>
            public void CalculatePromoQuantity(int previousSoldQuantity, int previousReturnedQuantity, out int soldQuantity, out int returnedQuantity)
            {
                soldQuantity = 0;
                returnedQuantity = 0;

                int[] soldList = new int[Promotion.ItemGroups.Length];
                int[] returnedList = new int[Promotion.ItemGroups.Length];

                for (int groupIdx = 0; groupIdx < Promotion.ItemGroups.Length; groupIdx++)
                {
                    TmpItemGroup tempGroup = null;
                    for (int tmpItemIdx = 0; tmpItemIdx < itemGroups.Count; tmpItemIdx++)
                    {
                        TmpItemGroup tmpItGroup = itemGroups[tmpItemIdx];
                        if (tmpItGroup.Group.Code == Promotion.ItemGroups[groupIdx].Code)
                        {
                            tempGroup = tmpItGroup;
                            break;
                        }
                    }
                    if (tempGroup == null)
                    {
                        // A missing group ends the calculation with zero instances if that group
                        // needs a minimum quantity or a minimum amount. Otherwise it is optional
                        // and does not limit the count.
                        if (Promotion.ItemGroups[groupIdx].FromQuantity > 0)
                        {
                            return;
                        }
                        if (Promotion.ItemGroups[groupIdx].MinGroupAmount != null)
                        {
                            return;
                        }
                        soldList[groupIdx] = int.MaxValue;
                        returnedList[groupIdx] = int.MaxValue;
                    }
                    else
                    {
                        int tmp1Sold, tmp1Returned;
                        tempGroup.CheckPromoQuantity(out tmp1Sold, out tmp1Returned);
                        // A group that yields no sold and no returned instance blocks the whole
                        // promotion, because the out values stay at zero.
                        if (tmp1Sold == 0 && tmp1Returned == 0)
                        {
                            return;
                        }
                        soldList[groupIdx] = tmp1Sold;
                        returnedList[groupIdx] = tmp1Returned;
                    }

                }
                returnedQuantity = int.MaxValue;
                for (int groupIdx = 0; groupIdx < returnedList.Length; groupIdx++)
                {
                    if (returnedList[groupIdx] < returnedQuantity)
                    {
                        returnedQuantity = returnedList[groupIdx];
                    }
                }

                //case in which the group has no From and To quantity
                if (returnedQuantity == int.MaxValue)
                {
                    returnedQuantity = 0;
                }
                else if (returnedQuantity == int.MaxValue - 1)
                {
                    // The unlimited sentinel set by CheckPromoQuantity counts as a single
                    // instance.
                    returnedQuantity = 1;
                }

                soldQuantity = int.MaxValue;
                for (int groupIdx = 0; groupIdx < soldList.Length; groupIdx++)
                {
                    if (soldList[groupIdx] != int.MaxValue && returnedList[groupIdx] != int.MaxValue)
                    {
                        // Each group's sold count is reduced by the returned instances it can
                        // supply beyond the common returned count, so returns are not counted
                        // twice. For example, if a group has sold 4 and returned 3 while the
                        // common returned count is 1, its sold count becomes 4 - 2 = 2.
                        soldList[groupIdx] -= (returnedList[groupIdx] - returnedQuantity);
                    }
                    if (soldList[groupIdx] < soldQuantity)
                    {
                        soldQuantity = soldList[groupIdx];
                    }
                }

                //case in which the group has no from and to quantity
                if (soldQuantity == int.MaxValue)
                {
                    soldQuantity = 0;
                }
                else if (soldQuantity == int.MaxValue - 1)
                {
                    soldQuantity = 1;
                }

                // Sold instances are capped by MaxPromotions before the instances already used by
                // earlier copies are subtracted. The remainder is then clamped at zero.
                soldQuantity = Math.Min(soldQuantity, Promotion.MaxPromotions);

                soldQuantity = soldQuantity - previousSoldQuantity;
                if (soldQuantity < 0)
                {
                    soldQuantity = 0;
                }

                returnedQuantity = returnedQuantity - previousReturnedQuantity;
                if (returnedQuantity < 0)
                {
                    returnedQuantity = 0;
                }
            }

            // Counts the number of missing articles to activate a suggested sale promotion
            // If the return value is 0, there are no missing articles
            internal int CalculateSuggestedSale(out List<PromotionItemGroup> missingArticleGroups, out List<int> missingQuantities)
            {
                missingArticleGroups = new List<PromotionItemGroup>();
                missingQuantities = new List<int>();
                int missingArticles = 0;

                for (int groupIdx = 0; groupIdx < Promotion.ItemGroups.Length; groupIdx++)
                {
                    PromotionItemGroup group = Promotion.ItemGroups[groupIdx];
                    int soldQuantity = 0;
                    for (int i = 0; i < itemGroups.Count; i++)
                    {
                        TmpItemGroup itemGroup = itemGroups[i];
                        if (itemGroup.Group.Code == group.Code)
                        {
                            int returnedQuantity;
                            itemGroup.GetItemsQuantity(out soldQuantity, out returnedQuantity);
                            break;
                        }
                    }
                    if (soldQuantity < group.FromQuantity)
                    {
                        missingArticleGroups.Add(group);
                        missingArticles += group.FromQuantity - soldQuantity;
                        missingQuantities.Add(group.FromQuantity - soldQuantity);
                    }
                }
                return missingArticles;
            }

            public void SortArticlesByPrice()
            {
                foreach (TmpItemGroup itemGroup in itemGroups)
                {
                    itemGroup.SortArticlesByPrice(Promotion.ApplyToCheaperArticles);
                }
            }

            public override string ToString()
            {
                string desc = "No promotion";
                if (Promotion != null)
                {
                    desc = "ID=" + Promotion.ID + ",Code=" + Promotion.Code
                           + ",Order=" + Promotion.ActivationOrder + ":" + Promotion.Description;
                }
                if (Actions != null)
                {
                    desc += ",Actions=" + Actions.Count;
                }
                return desc;
            }
        }

        private class TmpCheckPromoInstances
        {
            public DbPromotion Promotion;
            public int NumInstances;
            public int NumPromotions;
        }

        #endregion

        #endregion


        /// <summary>
        /// Calculates the promotions for a single article.
        /// </summary>
        /// <param name="article"></param>
        public void CalculateArticlePromotion(TransArticle article)
        {
            if (Promotions == null)
            {
                return;
            }
            // Only top-level articles are calculated individually. Additions are an exception.
            if (article.Owner.ItemType != TransItem.ItemTypes.Transaction && !article.Data.IsAddition)
            {
                return;
            }
            if (article.OwnerTransaction.InhibitAllPromotions)
            {
                return;
            }

            for (int i = article.SubItemsCount - 1; i >= 0; i--)
            {
                if (article[i].ItemType == TransItem.ItemTypes.TransPromotion)
                {
                    article.DeleteItemAt(i, false);
                }
            }

            article.ClearDiscountValues(true, false);
            article.PromotionValues.Clear();

            List<TransArticle> articles = new List<TransArticle>();
            articles.Add(article);

            CalculatePromotions(article.OwnerTransaction, null, articles, null, true, false);
            CalculateSuggestedSale(article.OwnerTransaction);
        }

        public void CalculateMenuPromotion(TransMenu menu)
        {
            if (Promotions == null)
            {
                return;
            }
            if (menu.Owner.ItemType != TransItem.ItemTypes.Transaction)
            {
                return;
            }
            if (menu.OwnerTransaction.InhibitAllPromotions)
            {
                return;
            }

            for (int i = menu.SubItemsCount - 1; i >= 0; i--)
            {
                if (menu[i].ItemType == TransItem.ItemTypes.TransPromotion)
                {
                    menu.DeleteItemAt(i, false);
                }
            }

            menu.ClearDiscountValues(true, false);
            menu.PromotionValues.Clear();

            List<TransMenu> menus = new List<TransMenu>();
            menus.Add(menu);

            CalculatePromotions(menu.OwnerTransaction, null, null, menus, true, false);
            CalculateSuggestedSale(menu.OwnerTransaction);
        }

        public void CalculatePromotions(Transaction transaction)
        {
            CalculatePromotions(transaction, !transaction.CalculateAllPromotions);
        }

        public void CalculatePromotions(Transaction transaction, bool singleItemOnly)
        {
            if (transaction.IsStornoTransaction)
            {
                return;
            }

            if (transaction.InhibitAllPromotions)
            {
                return;
            }

            if (Promotions == null && MenuPromotions == null)
            {
                return;
            }

            try
            {
                calculatePromotionsInProgressLevel++;
                // The copy is taken before the old promotions are removed. Estimation then sees
                // the transaction as it was, with its promotions.
                Transaction state = transaction.GetACopy(true, false, true) as Transaction;
                RemovePromotions(transaction, DbMenu.DeconstructFromEnum.CalculatePromotions);
                // Level 1 runs second-level promotions after the first level, and only in a full
                // calculation.
                for (int levelPromotions = 0; levelPromotions < 2; levelPromotions++)
                {
                    if ((levelPromotions != 0) && ((!SecondLevelPromotionsPresent) || singleItemOnly))
                    {
                        break;
                    }
                    // Each seat is calculated on its own, so one promotion does not combine items
                    // from different seats.
                    foreach (string seatNumber in transaction.GetItems<TransItem>().Cast<TransItem>().GroupBy(p => p.SeatNumber).Select(y => y.First()).Select(t => t.SeatNumber).ToList())
                    {
                        List<TransArticle> articles = transaction.GetItems<TransArticle>().Cast<TransArticle>().Where(t => t.SeatNumber == seatNumber).ToList();
                        List<TransMenu> menus = transaction.GetItems<TransMenu>().Cast<TransMenu>().Where(t => t.SeatNumber == seatNumber).ToList();
                        if (articles.Count > 0 || menus.Count > 0)
                        {
                            CalculatePromotions(transaction, state, articles, menus, singleItemOnly, levelPromotions == 1);
                        }
                    }
                }
                CalculateSuggestedSale(transaction);
            }
            finally
            {
                calculatePromotionsInProgressLevel--;
            }

        }

        public bool CalculatePromotionsInProgress { get => calculatePromotionsInProgressLevel > 0; }

        private void CalculatePromotions(Transaction transaction, Transaction promotedTransaction, List<TransArticle> articles, List<TransMenu> menus, bool singleItemOnly, bool secondLevelPromotions)
        {
            if (transaction.InhibitAllPromotions)
            {
                return;
            }

            if (transaction.IsStornoTransaction)
            {
                return;
            }

            Stopwatch totalStopWatch = Stopwatch.StartNew();

            if (menus == null)
            {
                menus = new List<TransMenu>();
            }
            if (articles == null)
            {
                articles = new List<TransArticle>();
            }

            try
            {
                calculatePromotionsInProgressLevel++;
                Trace.TrcFull("Promotion calculation started on {0} articles and {1} menus", articles.Count, menus.Count);
                if (Trace.Level == Trace.TraceLevel.Full)
                {
                    Trace.Trc(true, "Articles:");
                    foreach (TransArticle article in articles)
                    {
                        string articleDesc = article.QuantityDescription;
                        if (articleDesc != "")
                        {
                            articleDesc += " - ";
                        }
                        articleDesc += article.Description;
                        Trace.Trc(true, articleDesc);
                    }
                    Trace.Trc(true, "-------");
                    Trace.Trc(true, "Menus:");
                    foreach (TransMenu menu in menus)
                    {
                        string menuDesc = menu.QuantityDescription;
                        if (menuDesc != "")
                        {
                            menuDesc += " - ";
                        }
                        menuDesc += menu.Description;
                        Trace.Trc(true, menuDesc);
                    }
                    Trace.Trc(true, "-------");
                }

                Stopwatch stopWatch = Stopwatch.StartNew();
                List<TmpPromotion> validPromotions = CheckWhoAndWhen(transaction, singleItemOnly, secondLevelPromotions, false, null);
                Trace.TrcFull("Promotion WhoAndWhen filter made in {0}ms, {1} promotions selected", stopWatch.ElapsedMilliseconds, validPromotions.Count);

                stopWatch.Restart();
                bool tryAllPermutations = DistributeArticlesAndMenus(validPromotions, articles, menus);
                Trace.TrcFull("Article/menus distributed in promotion in {0}ms", stopWatch.ElapsedMilliseconds);

                stopWatch.Restart();
                DiscardPromosWithoutArticles(validPromotions, ref tryAllPermutations);
                Trace.TrcFull("Promotions DiscardArticles made in {0}ms, {1} promotions active:", stopWatch.ElapsedMilliseconds, validPromotions.Count);
                if (Trace.Level == Trace.TraceLevel.Full && validPromotions.Count > 0)
                {
                    foreach (TmpPromotion promo in validPromotions)
                    {
                        Trace.Trc(true, promo.Promotion.Code + "-" + promo.Promotion.Description);
                    }
                    Trace.Trc(true, "-------");
                }

                stopWatch.Restart();
                // EstimatePromotions may replace the list with the best permutation, so it is
                // passed by reference.
                EstimatePromotions(tryAllPermutations, ref validPromotions, transaction, promotedTransaction, secondLevelPromotions);
                Trace.TrcFull("{0} Promotions estimated in {1}ms", validPromotions.Count, stopWatch.ElapsedMilliseconds);

                stopWatch.Restart();
                JoinPromotions(validPromotions);
                Trace.TrcFull("Promotions joined to {0} in {1}ms", validPromotions.Count, stopWatch.ElapsedMilliseconds);

                BL.PM.SortPromotions(validPromotions, false);

                ApplyPromotions(validPromotions, transaction);
                if (validPromotions.Count > 0)
                {
                    transaction.CalculateTransTotal();
                }
            }
            finally
            {
                calculatePromotionsInProgressLevel--;
            }
            Trace.Trc("Promotions total execution time {0}ms", totalStopWatch.ElapsedMilliseconds);
        }

        private void EstimatePromotions(bool tryAllPermutations, ref List<TmpPromotion> validPromotions, Transaction transaction, Transaction promotedTransaction, bool secondLevelPromotions)
        {
            if (validPromotions.Count == 0)
            {
                return;
            }
            _transMenusInMemory.Clear();
            if (tryAllPermutations)
            {
                List<TmpPromotion> nonInterferingPromotions = new List<TmpPromotion>();
                List<TmpPromotion> interferingPromotions = new List<TmpPromotion>();

                List<TmpPromotion> calculatingPromotions = new List<TmpPromotion>();
                calculatingPromotions.AddRange(validPromotions);

                //store as "non interfering" the promotion who is a "single campaign" (no interference with other promotions)
                //store as "interfering" the promotion who may interfere with other promotions
                //"non-inteference" occurs either if a promotion or its blocking promotions involve the same article groups.
                Dictionary<long, bool> combinationIDInterferingStatus = new Dictionary<long, bool>();

                // Every combination starts as non-interfering. Any shared item or blocking rule
                // with another combination then marks both as interfering.
                for (int i = 0; i < calculatingPromotions.Count; i++)
                {
                    if (!combinationIDInterferingStatus.ContainsKey(calculatingPromotions[i].Promotion.CombinationID))
                    {
                        combinationIDInterferingStatus.Add(calculatingPromotions[i].Promotion.CombinationID, false);
                    }
                }

                for (int i = 0; i < calculatingPromotions.Count - 1; i++)
                {
                    TmpPromotion calculatingPromotion = calculatingPromotions[i];
                    List<TmpPromoItem> calculatingPromotionItems = calculatingPromotion.GetAllItems();
                    bool isArticleGroupInterferent = false;
                    for (int j = i + 1; j < calculatingPromotions.Count; j++)
                    {
                        TmpPromotion comparingPromotion = calculatingPromotions[j];
                        bool hasFoundInterferingPromotion = false;


                        //if we are not checking the groups with the same combinationID:
                        //group of promotion who potentially interferes are those who both use the same item.
                        //the check is should happen one way only, because ids are unique per group:
                        if (calculatingPromotion.Promotion.CombinationID != comparingPromotion.Promotion.CombinationID)
                        {
                            List<TmpPromoItem> comparingPromotionItems = comparingPromotion.GetAllItems();
                            // search for matching items
                            foreach (TmpPromoItem hostItem in calculatingPromotionItems)
                            {
                                foreach (TmpPromoItem comparingItem in comparingPromotionItems)
                                {
                                    if (hostItem.Item.ID == comparingItem.Item.ID)
                                    {
                                        isArticleGroupInterferent = true;
                                        hasFoundInterferingPromotion = true;
                                        break;
                                    }
                                }
                                if (hasFoundInterferingPromotion)
                                {
                                    break;
                                }
                            }

                            //if the promotions have an exclusion check box referencing the promotion, it is therefore considered
                            //a conflicting promotion group
                            if (calculatingPromotion.Promotion.BlockedPromotions != null && calculatingPromotion.Promotion.BlockedPromotions.ContainsKey(comparingPromotion.Promotion.ID))
                            {
                                isArticleGroupInterferent = true;
                                hasFoundInterferingPromotion = true;
                            }
                        }

                        //if the two promotion groups have been determinate who having conflicting system
                        //the comparing promotion is labeled as "interfering" for ALL matching combinatiionIDs,
                        //because every promotion of the same subgroup would either interfere or not...
                        // so equate the combinationIDs to the "interfering" state
                        if (hasFoundInterferingPromotion)
                        {
                            combinationIDInterferingStatus[comparingPromotion.Promotion.CombinationID] = true;
                        }


                    }

                    //if a conflicting promotion has been found for the hostPromotion, the whole promotion subgroup
                    //is labeled as "interfering"
                    if (isArticleGroupInterferent)
                    {
                        combinationIDInterferingStatus[calculatingPromotion.Promotion.CombinationID] = true;
                    }
                }

                for (int i = 0; i < calculatingPromotions.Count; i++)
                {
                    bool isInterfering;
                    if (combinationIDInterferingStatus.TryGetValue(calculatingPromotions[i].Promotion.CombinationID, out isInterfering))
                    {
                        if (isInterfering)
                        {
                            interferingPromotions.Add(calculatingPromotions[i]);
                        }
                        else
                        {
                            nonInterferingPromotions.Add(calculatingPromotions[i]);
                        }
                    }
                }

                BL.PM.BeforeComputingPromotionPermutations(nonInterferingPromotions, interferingPromotions);

                List<List<TmpPromotion>> permutations = CalculatePermutationsByActivationOrder(interferingPromotions);
                // The cross product of the activation-order groups may exceed the limit, so only
                // the first 120 orders are tried. 120 is 5!, all orders of five promotions.
                permutations = permutations.Where((p, i) => i < MaxNumOfPermutations).ToList();
                Trace.Trc("Promotions permutations are {0}", permutations.Count);
                decimal bestAmount = 0;
                int bestPermutation = 0;
                for (int i = 0; i < permutations.Count; i++)
                {
                    List<TmpPromotion> approvedPromotions = new List<TmpPromotion>();
                    for (int j = 0; j < permutations[i].Count; j++)
                    {
                        // Each trial works on copies, so one order's deductions do not affect the
                        // next.
                        approvedPromotions.Add(permutations[i][j].GetACopy());
                    }

                    EstimatePromotions(approvedPromotions, transaction, promotedTransaction, secondLevelPromotions);
                    decimal totalAmount = 0;
                    foreach (TmpPromotion checkPromo in approvedPromotions)
                    {
                        totalAmount += checkPromo.Amount + checkPromo.Discount + checkPromo.OfferedAmount + checkPromo.PluginAmount;
                    }

                    // The order with the largest absolute total effect wins. On a tie, the earlier
                    // order is kept.
                    if (Math.Abs(totalAmount) > bestAmount)
                    {
                        bestAmount = Math.Abs(totalAmount);
                        bestPermutation = i;
                    }
                }
                validPromotions = permutations[bestPermutation];

                //reposition nonInterfering promos in the list
                foreach (TmpPromotion nonInterferingPromos in nonInterferingPromotions)
                {
                    // Non-interfering promotions are inserted after all interfering ones with the
                    // same or lower activation order.
                    int numPosition = 0;
                    while (numPosition < interferingPromotions.Count &&
                            validPromotions[numPosition].Promotion.ActivationOrder <=
                            nonInterferingPromos.Promotion.ActivationOrder)
                    {
                        numPosition++;
                    }
                    validPromotions.Insert(numPosition, nonInterferingPromos);
                }
                // The winning order is estimated again on the original instances, because the
                // trial results were computed on copies.
                EstimatePromotions(validPromotions, transaction, promotedTransaction, secondLevelPromotions);
            }
            else
            {
                EstimatePromotions(validPromotions, transaction, promotedTransaction, secondLevelPromotions);
            }
        }

        private void CheckPromotionsToRecalculate(Transaction transaction, TransArticle article, TransMenu menu, bool recalculateOnAllArticlesAndMenus = false)
        {
            if (transaction.InhibitAllPromotions) { return; }

            if (transaction.CalculateAllPromotions) { CalculatePromotions(transaction); }
            else if (article != null) { CalculateArticlePromotion(article); }
            else if (menu != null) { CalculateMenuPromotion(menu); }
            else if (recalculateOnAllArticlesAndMenus)
            {
                RemoveManualAndBarcodePromotions(transaction);
                foreach (TransArticle artItem in transaction.GetItems<TransArticle>()) { CalculateArticlePromotion(artItem); }
                foreach (TransMenu menuItem in transaction.GetItems<TransMenu>()) { CalculateMenuPromotion(menuItem); }
            }
        }

        public void CheckPromotionsToRecalculate(Transaction transaction, TransArticle article) { CheckPromotionsToRecalculate(transaction, article, null); }
        public void CheckPromotionsToRecalculate(Transaction transaction, TransMenu menu) { CheckPromotionsToRecalculate(transaction, null, menu); }
        public void CheckPromotionsToRecalculate(Transaction transaction, bool recalculateOnAllArticlesAndMenus = false) { CheckPromotionsToRecalculate(transaction, null, null, recalculateOnAllArticlesAndMenus); }

        /// <summary>
        ///     This method splits the promotion group into subgroups based on their "ActivationOrder" value 
        ///     In a group with promotions A=> Product A, B => Product B, C => Product C
        ///     A with activationOrder 2 and BC with activation order 3 we would have we get a list of two subgroups
        ///     Permutation for A {A} 
        ///     Permutations for BC: {[B, C], [C, B]} => and returned value {[A, B, C], [A, C, B]}
        /// </summary>
        private List<List<TmpPromotion>> CalculatePermutationsByActivationOrder(List<TmpPromotion> data)
        {
            List<List<TmpPromotion>> permutations = new List<List<TmpPromotion>>();
            if (data.Count == 0)
            {
                permutations.Add(new List<TmpPromotion>(data));
                return permutations;
            }
            // sort data by binding value
            data = data.OrderBy(promo => promo.Promotion.ActivationOrder).ToList();
            Dictionary<int, List<List<TmpPromotion>>> expandedInterferingPromotions =
                new Dictionary<int, List<List<TmpPromotion>>>();

            //for every calculate and divide promotions
            foreach (KeyValuePair<int, List<TmpPromotion>> runningList in DivideByActivationOrder(data))
            {
                int key = runningList.Key;
                List<List<TmpPromotion>> tmpPermutations = new List<List<TmpPromotion>>();
                CalculatePermutations(tmpPermutations, runningList.Value, runningList.Value.Count - 1);
                expandedInterferingPromotions.Add(key, tmpPermutations);
            }
            int[] interferingOrderedkeys = expandedInterferingPromotions.Keys.ToArray();
            //take first list
            List<List<TmpPromotion>> firstResultingList;
            // The keys come out in insertion order, which follows the ascending activation order,
            // so the first key is the lowest order.
            if (expandedInterferingPromotions.TryGetValue(interferingOrderedkeys[0], out firstResultingList))
            {
                permutations = new List<List<TmpPromotion>>(firstResultingList);
            }
            //now reassemble the promislists
            return ReassemblePermutedSubsets(permutations, expandedInterferingPromotions, 0);
        }

        /// <summary>
        /// Support static method for the CalculatePromotions to handle "maximum permutations allowed => no of permutations << number of objects)
        /// </summary>
        /// <param name="permutations"></param>
        /// <param name="data"></param>
        /// <param name="index"></param>
        private static void CalculatePermutations(List<List<TmpPromotion>> permutations, List<TmpPromotion> data, int index)
        {
            // Positions are swapped recursively, and generation stops once the limit of
            // permutations is reached.
            if (index >= 1)
            {
                for (int i = index; i >= 0; i--)
                {
                    Swap(data, i, index);
                    if (permutations.Count >= MaxNumOfPermutations) { break; }
                    CalculatePermutations(permutations, data, index - 1);
                    Swap(data, i, index);
                }
            }
            else
            {
                permutations.Add(new List<TmpPromotion>(data));
            }
        }


        private static void Swap(List<TmpPromotion> promotions, int i, int j)
        {
            if (i == j) { return; }
            if (promotions == null || promotions.Count <= i || promotions.Count <= j) { return; }

            TmpPromotion promo0 = promotions[i];
            promotions[i] = promotions[j];
            promotions[j] = promo0;
        }

        private static Dictionary<int, List<TmpPromotion>> DivideByActivationOrder(List<TmpPromotion> promotions)
        {
            Dictionary<int, List<TmpPromotion>> promoDictionary = new Dictionary<int, List<TmpPromotion>>();
            // divide promotions
            foreach (TmpPromotion tmpPromo in promotions)
            {
                if (promoDictionary.ContainsKey(tmpPromo.Promotion.ActivationOrder))
                {
                    //append the promotion to the already existing list
                    List<TmpPromotion> resultingTmpPromoList;
                    if (promoDictionary.TryGetValue(tmpPromo.Promotion.ActivationOrder, out resultingTmpPromoList))
                    {
                        resultingTmpPromoList.Add(tmpPromo);
                    }
                }
                else
                {
                    //add a new list with the key entry
                    List<TmpPromotion> newTmpPromoList = new List<TmpPromotion> { tmpPromo };
                    promoDictionary.Add(tmpPromo.Promotion.ActivationOrder, newTmpPromoList);
                }
            }
            return promoDictionary;
        }

        private static List<List<TmpPromotion>> ReassemblePermutedSubsets(List<List<TmpPromotion>> permutations, Dictionary<int, List<List<TmpPromotion>>> permutedSubsets, int index)
        {
            int[] keys = permutedSubsets.Keys.ToArray();
            if (index < keys.Length - 1)
            {
                List<List<TmpPromotion>> newPermutations = new List<List<TmpPromotion>>();
                foreach (List<TmpPromotion> permutation in permutations)
                {
                    foreach (List<TmpPromotion> permutationSubNext in permutedSubsets[keys[index + 1]])
                    {
                        TmpPromotion[] defensiveCopy0 = new TmpPromotion[permutation.Count];
                        permutation.CopyTo(defensiveCopy0);
                        TmpPromotion[] defensiveCopy1 = new TmpPromotion[permutationSubNext.Count];
                        permutationSubNext.CopyTo(defensiveCopy1);
                        List<TmpPromotion> newPermutation = new List<TmpPromotion>(defensiveCopy0);
                        newPermutation.AddRange(defensiveCopy1);
                        newPermutations.Add(newPermutation);
                    }
                }
                return ReassemblePermutedSubsets(newPermutations, permutedSubsets, index + 1);
            }
            return permutations;
        }

        private void CalculateSuggestedSale(Transaction transaction)
        {
            if (Promotions == null || !SuggestedSalePresent)
            {
                return;
            }
            Stopwatch totalStopWatch = Stopwatch.StartNew();
            Trace.TrcFull("Promotion suggested sale started");

            List<TransArticle> articles = new List<TransArticle>();
            foreach (TransArticle art in transaction.GetItems(TransItem.ItemTypes.TransArticle, true))
            {
                if (art.OwnerMenuItem == null)
                {
                    articles.Add(art);
                }
            }

            List<TransMenu> menus = new List<TransMenu>();
            foreach (TransMenu menu in transaction.GetItems(TransItem.ItemTypes.TransMenu, false))
            {
                menus.Add(menu);
            }

            // Items that already carry a promotion are not used for suggestions.
            for (int i = articles.Count - 1; i >= 0; i--)
            {
                TransArticle art = articles[i];
                for (int j = 0; j < art.SubItemsCount; j++)
                {
                    if (art[j].ItemType == TransItem.ItemTypes.TransPromotion)
                    {
                        articles.RemoveAt(i);
                        break;
                    }
                }
            }

            for (int i = menus.Count - 1; i >= 0; i--)
            {
                TransMenu menu = menus[i];
                for (int j = 0; j < menu.SubItemsCount; j++)
                {
                    if (menu[j].ItemType == TransItem.ItemTypes.TransPromotion)
                    {
                        menus.RemoveAt(i);
                        break;
                    }
                }
            }
            Trace.TrcFull("Suggested sale made on {0} articles and {1} menus", articles.Count, menus.Count);
            if (Trace.Level == Trace.TraceLevel.Full)
            {
                Trace.Trc(true, "Articles:");
                for (int i = 0; i < articles.Count; i++)
                {
                    TransArticle article = articles[i];
                    string articleDesc = article.QuantityDescription;
                    if (articleDesc != "")
                    {
                        articleDesc += " - ";
                    }
                    articleDesc += article.Description;
                    Trace.Trc(true, articleDesc);
                }
                Trace.Trc(true, "-------");
                Trace.Trc(true, "Menus:");
                foreach (TransMenu menu in menus)
                {
                    string menuDesc = menu.QuantityDescription;
                    if (menuDesc != "")
                    {
                        menuDesc += " - ";
                    }
                    menuDesc += menu.Description;
                    Trace.Trc(true, menuDesc);
                }
                Trace.Trc(true, "-------");
            }

            Stopwatch stopWatch = Stopwatch.StartNew();
            // Promotions already suggested in this transaction are excluded, so each one is
            // suggested only once.
            List<TmpPromotion> validPromotions = CheckWhoAndWhen(transaction, false, false, true, transaction.SuggestedPromotions);
            Trace.TrcFull("Promotion WhoAndWhen filter made in {0}ms, {1} promotions selected", stopWatch.ElapsedMilliseconds, validPromotions.Count);

            stopWatch.Restart();
            DistributeArticlesAndMenus(validPromotions, articles, menus);
            Trace.TrcFull("Article distributed in promotion in {0}ms", stopWatch.ElapsedMilliseconds);

            foreach (TmpPromotion promo in validPromotions)
            {
                List<PromotionItemGroup> missingArticleGroups;
                List<int> missingQuantities;
                int missingCount = promo.CalculateSuggestedSale(out missingArticleGroups, out missingQuantities);
                // A suggestion is made only when some group is short and the missing count is
                // within the configured number of remaining articles.
                if (missingArticleGroups.Count > 0 && missingCount <= promo.Promotion.SuggestedSaleRemainingArticles)
                {
                    BL.RefreshTransactionItems();
                    SuggestedSaleInfo info = new SuggestedSaleInfo();
                    info.Promotion = promo.Promotion;
                    string operatorMsg = Trl.T("It is possible to activate the promotion\n\"{0}\"\nbuying the following items:\n\n", promo.Promotion.Description, missingCount);
                    bool msgWarningRequired = false;
                    for (int i = 0; i < missingArticleGroups.Count; i++)
                    {
                        PromotionItemGroup group = missingArticleGroups[i];
                        if (group.ValidItems.Count == 0)
                        {
                            continue;
                        }
                        operatorMsg += String.Format("{0} x \n", missingQuantities[i]);
                        foreach (PromotionItem promoItem in group.ValidItems)
                        {
                            string qtyDesc = "";
                            SuggestedSaleInfoItem suggestedSaleInfoItem = new SuggestedSaleInfoItem();
                            info.Items.Add(suggestedSaleInfoItem);
                            suggestedSaleInfoItem.ItemQty = promoItem.ItemFactor;
                            if (promoItem.ItemFactor != 1)
                            {
                                qtyDesc = promoItem.ItemFactor + " x ";
                            }
                            if (promoItem.ArticleID != 0)
                            {
                                DbArticle article = BL.DB.GetArticleByCode(BL.DB.GetArticleCodeByID(promoItem.ArticleID));
                                suggestedSaleInfoItem.Article = article;
                                if (article != null)
                                {
                                    if (promoItem.UomUnitID != 0)
                                    {
                                        DbUOMUnit uom = BL.DB.GetUOMByID(promoItem.UomUnitID);
                                        suggestedSaleInfoItem.UOMUnit = uom;
                                        if (uom != null)
                                        {
                                            operatorMsg += qtyDesc + uom.DisplayDescription + " ";
                                        }
                                        qtyDesc = "";
                                    }

                                    //get description
                                    operatorMsg += qtyDesc + article.Description + "\n";
                                    msgWarningRequired = true;
                                }
                            }
                            else if (promoItem.MenuID != 0)
                            {
                                DbMenu menu = BL.DB.GetMenuByID(promoItem.MenuID);
                                suggestedSaleInfoItem.Menu = menu;
                                if (menu != null)
                                {
                                    operatorMsg += Trl.T("{0} (Menu) {1}", qtyDesc, menu.Description) + "\n";
                                    msgWarningRequired = true;
                                }
                            }
                            else if (promoItem.GroupID == 0 && promoItem.ItemComplexFilter != null)
                            {
                                DbPromoItemsComplexFilter filter = BL.DB.GetItemComplexFilterByID(promoItem.ItemComplexFilter.ID);
                                suggestedSaleInfoItem.PromoItemsComplexFilter = filter;
                                if (filter != null)
                                {
                                    DbGroup grpA = BL.DB.GetGroupByID(filter.GroupAID);
                                    DbGroup grpB = BL.DB.GetGroupByID(filter.GroupBID);
                                    DbGroup grpC = BL.DB.GetGroupByID(filter.GroupCID);
                                    DbGroup grpD = BL.DB.GetGroupByID(filter.GroupDID);
                                    string message = Trl.T("Items with only (");
                                    if (grpA != null)
                                    {
                                        message += Trl.T(" Group A = \"{0}\"", grpA.Description);
                                    }
                                    if (grpB != null)
                                    {
                                        if (grpA != null)
                                        {
                                            message += Trl.T(" and");
                                        }
                                        message += Trl.T(" Group B = \"{0}\"", grpB.Description);
                                    }
                                    if (grpC != null)
                                    {
                                        if (grpA != null || grpB != null)
                                        {
                                            message += Trl.T(" and");
                                        }
                                        message += Trl.T(" Group C = \"{0}\"", grpC.Description);
                                    }
                                    if (grpD != null)
                                    {
                                        if (grpA != null || grpB != null || grpC != null)
                                        {
                                            message += Trl.T(" and");
                                        }
                                        message += Trl.T(" Group D = \"{0}\"", grpD.Description);
                                    }

                                    operatorMsg += String.Format("{0} {1}", qtyDesc, message + " )") + "\n";
                                    msgWarningRequired = true;
                                }
                            }
                            else
                            {
                                DbGroup grp = BL.DB.GetGroupByID(promoItem.GroupID);
                                suggestedSaleInfoItem.DBGroup = grp;
                                if (grp != null)
                                {
                                    string message = Trl.T("Items with (");
                                    if (promoItem.GroupLetter == (int)PromotionItemGroup.GroupLetters.GroupA)
                                    {
                                        message += Trl.T(" Group A = \"{0}\" )", grp.Description);
                                    }
                                    else if (promoItem.GroupLetter == (int)PromotionItemGroup.GroupLetters.GroupB)
                                    {
                                        message += Trl.T(" Group B = \"{0}\" )", grp.Description);
                                    }
                                    else if (promoItem.GroupLetter == (int)PromotionItemGroup.GroupLetters.GroupC)
                                    {
                                        message += Trl.T(" Group C = \"{0}\" )", grp.Description);
                                    }
                                    else if (promoItem.GroupLetter == (int)PromotionItemGroup.GroupLetters.GroupD)
                                    {
                                        message += Trl.T(" Group D = \"{0}\" )", grp.Description);
                                    }

                                    operatorMsg += Trl.T("{0} {1}", qtyDesc, message) + "\n";
                                    msgWarningRequired = true;
                                }
                            }
                        }

                        operatorMsg += "\n";
                    }
                    info.OperatorMessage = operatorMsg;
                    bool stopShowingSuggestedSaleMessages = BL.PM.BeforeSuggestedSale(info);
                    //send to plugin: the suggested sale got activated
                    BL.CoordinEvent(BLogic.BLogicEvents.UpdateInfoReceivers, InformationIdentifiers.SuggestedSaleOperatorMessage, operatorMsg);
                    if (!stopShowingSuggestedSaleMessages && msgWarningRequired)
                    {
                        BL.MsgInfo(operatorMsg, int.MaxValue);
                    }
                    if (transaction.SuggestedPromotions == null)
                    {
                        transaction.SuggestedPromotions = new List<int>();
                    }
                    transaction.SuggestedPromotions.Add(promo.Promotion.ID);
                }
            }
            Trace.TrcFull("Suggested sale total execution time {0}ms", totalStopWatch.ElapsedMilliseconds);
        }

        private void RemoveManualAndBarcodePromotions(Transaction transaction)
        {
            foreach (TransPromotion promo in transaction.GetItems(TransItem.ItemTypes.TransPromotion, false))
            {
                if (promo.Data.ActivationMode == DbPromotion.ActivationModes.Manual || 
                    promo.Data.ActivationMode == DbPromotion.ActivationModes.Barcode)
                {
                    transaction.DeleteItem(promo);
                }
            }
        }

        public void RemovePromotions(Transaction transaction, DbMenu.DeconstructFromEnum deconstructType = DbMenu.DeconstructFromEnum.Undefined)
        {
            // The subtotal including promotions is saved before they are removed. This happens for
            // storno transactions as well.
            if (transaction.Table != null)
            {
                transaction.Table.Data.PromotedSubtotal = transaction.Total;
            }

            if (transaction.IsStornoTransaction)
            {
                return;
            }

            transaction.ArticlesAddedByPromotions = false;
            if (MenuPromotions != null)
            {
                for (int i = transaction.SubItemsCount - 1; i >= 0; i--)
                {
                    if (transaction[i].ItemType == TransItem.ItemTypes.TransMenu)
                    {
                        TransMenu menu = (TransMenu)transaction[i];

                        // Only menus built by promotions are taken apart. Menus entered by the
                        // operator stay.
                        if (menu.GeneratedAutomatically)
                        {
                            transaction.DeconstructMenu(menu, deconstructType);
                        }
                    }
                }
                if (BL.DB.Till.PrintJoined && BL.MSM == null && BL.IsArticleJoinOnScreenAllowed)
                {
                    BL.JoinSubItemsOfGiven(transaction, true, true);
                }
            }

            if (Promotions != null)
            {
                for (int i = transaction.SubItemsCount - 1; i >= 0; i--)
                {
                    TransItem item = transaction[i];
                    switch (item.ItemType)
                    {
                        case TransItem.ItemTypes.TransMenu:
                            TransMenu menu = (TransMenu)item;

                            for (int j = item.SubItemsCount - 1; j >= 0; j--)
                            {
                                TransItem subItem = item[j];

                                if (subItem.ItemType == TransItem.ItemTypes.TransPromotion)
                                {
                                    item.DeleteItemAt(j, false);
                                }
                                else if (subItem.ItemType == TransItem.ItemTypes.TransArticle)
                                {
                                    TransArticle article = (TransArticle)subItem;
                                    for (int k = subItem.SubItemsCount - 1; k >= 0; k--)
                                    {
                                        if (subItem[k].ItemType == TransItem.ItemTypes.TransPromotion)
                                        {
                                            subItem.DeleteItemAt(k, false);
                                        }
                                    }
                                    // Only causals set by a promotion are cleared.
                                    if (article.ArticleCausal != null && article.ArticleCausal.PromotionID != 0)
                                    {
                                        article.ArticleCausal = null;
                                    }
                                    article.ClearDiscountValues(true, false);
                                    article.PromotionValues.Clear();

                                }
                            }

                            menu.ClearDiscountValues(true, false);
                            menu.PromotionValues.Clear();

                            if (menu.ArticleCausal != null && menu.ArticleCausal.PromotionID != 0)
                            {
                                menu.ArticleCausal = null;
                            }
                            break;
                        case TransItem.ItemTypes.TransArticle:
                            TransArticle art = (TransArticle)item;
                            for (int j = item.SubItemsCount - 1; j >= 0; j--)
                            {
                                TransItem subItem = item[j];

                                if (subItem.ItemType == TransItem.ItemTypes.TransPromotion)
                                {
                                    item.DeleteItemAt(j, false);
                                }
                                else if (subItem.ItemType == TransItem.ItemTypes.TransArticle)
                                {
                                    TransArticle article = (TransArticle)subItem;
                                    for (int k = subItem.SubItemsCount - 1; k >= 0; k--)
                                    {
                                        if (subItem[k].ItemType == TransItem.ItemTypes.TransPromotion)
                                        {
                                            subItem.DeleteItemAt(k, false);
                                        }
                                    }
                                    if (article.ArticleCausal != null && article.ArticleCausal.PromotionID != 0)
                                    {
                                        article.ArticleCausal = null;
                                    }
                                    article.ClearDiscountValues(true, false);
                                    article.PromotionValues.Clear();

                                }
                            }

                            art.ClearDiscountValues(true, false);
                            art.PromotionValues.Clear();

                            if (art.ArticleCausal != null && art.ArticleCausal.PromotionID != 0)
                            {
                                art.ArticleCausal = null;
                            }
                            break;

                        case TransItem.ItemTypes.TransPromotion:
                            transaction.DeleteItemAt(i, false);
                            break;
                        default:
                            break;
                    }
                }
            }
            if (MenuPromotions != null || Promotions != null)
            {
                transaction.CalculateTransTotal();
            }
        }

        public void ShowPromotionAddedArticles(Transaction transaction)
        {
            if (!transaction.ArticlesAddedByPromotions)
            {
                return;
            }

            List<decimal> quantities = new List<decimal>();
            List<DbArticle> articles = new List<DbArticle>();

            for (int i = 0; i < transaction.SubItemsCount; i++)
            {
                TransItem item = transaction[i];
                if (item.ItemType == TransItem.ItemTypes.TransPromotion)
                {
                    for (int j = 0; j < item.SubItemsCount; j++)
                    {
                        TransArticle art = item[j] as TransArticle;
                        if (art != null && art.Entered == TransItem.EnterMode.Promotion)
                        {
                            bool found = false;
                            for (int k = 0; k < articles.Count; k++)
                            {
                                if (articles[k].ID == art.Data.ID)
                                {
                                    found = true;
                                    quantities[k] += art.SafeQuantity;
                                    break;
                                }
                            }
                            if (!found)
                            {
                                articles.Add(art.Data);
                                quantities.Add(art.SafeQuantity);
                            }
                        }
                    }
                }
            }

            if (articles.Count > 0)
            {
                string message = Trl.T("The following articles were added automatically by the promotions\n");
                for (int i = 0; i < articles.Count; i++)
                {
                    message += String.Format("\n{0} x {1}", quantities[i], articles[i].Description);
                }

                BL.MsgInfo(message, int.MaxValue);
            }
        }

        public void ShowUnusedManualActivations(Transaction transaction)
        {
            List<TransManualPromotion> manualActivations = GetManualPromotions(transaction, false);
            if (manualActivations.Count == 0)
            {
                return;
            }

            List<TmpCheckPromoInstances> promoList = new List<TmpCheckPromoInstances>();
            foreach (TransManualPromotion actManualPromo in manualActivations)
            {
                bool found = false;
                foreach (TmpCheckPromoInstances checkPromo in promoList)
                {
                    if (actManualPromo.Data.ID == checkPromo.Promotion.ID)
                    {
                        checkPromo.NumInstances++;
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    promoList.Add(new TmpCheckPromoInstances { Promotion = actManualPromo.Data, NumInstances = 1 });
                }
            }

            foreach (TransPromotion promo in transaction.GetItems<TransPromotion>())
            {
                foreach (TmpCheckPromoInstances checkPromo in promoList)
                {
                    if (promo.Data.ID == checkPromo.Promotion.ID)
                    {
                        checkPromo.NumPromotions += promo.Quantity;
                        break;
                    }
                }
            }

            foreach (TmpCheckPromoInstances checkPromo in promoList)
            {
                int activatedInstanceCount = 0;
                if (checkPromo.Promotion.MaxPromotions == Int32.MaxValue)
                {
                    if (checkPromo.NumPromotions > 0)
                    {
                        activatedInstanceCount = checkPromo.NumInstances;
                    }
                }
                else
                {
                    // Each activation covers MaxPromotions instances. For example, 5 instances
                    // with a limit of 2 use ceil(2.5) = 3 activations.
                    activatedInstanceCount = Convert.ToInt32(Math.Ceiling(checkPromo.NumPromotions / (double)checkPromo.Promotion.MaxPromotions));
                    int nOfActions = checkPromo.Promotion.Actions.Count();
                    int nOfArtActions = checkPromo.Promotion.Actions.Count(p => p.Action == DbPromotionAction.ActivationActions.DiscountAllArticlesOfPromoted);
                    int nOfVoucherActions = checkPromo.Promotion.Actions.Count(p => p.Action == DbPromotionAction.ActivationActions.VoucherPromotion || p.Action == DbPromotionAction.ActivationActions.PrintText);
                    if (nOfArtActions > 0 && nOfActions == nOfArtActions + nOfVoucherActions)
                    {
                        activatedInstanceCount = checkPromo.NumPromotions;
                    }
                }
                int unusedInstanceCount = checkPromo.NumInstances - activatedInstanceCount;
                if (unusedInstanceCount > 0)
                {
                    string msgPanel;
                    string msgOperator;
                    if (checkPromo.NumPromotions == 0)
                    {
                        if (unusedInstanceCount == 1)
                        {
                            msgPanel = string.Format("The manual promotion '{0}'\nwas not activated.",
                                                            checkPromo.Promotion.Description);
                            msgOperator = Trl.T("The manual promotion '{0}'\nwas not activated.",
                                                            checkPromo.Promotion.Description);
                        }
                        else
                        {
                            msgPanel = string.Format("The manual promotion '{0}'\nwas not activated and {1} instances were not used.",
                                                            checkPromo.Promotion.Description, unusedInstanceCount);
                            msgOperator = Trl.T("The manual promotion '{0}'\nwas not activated and {1} instances were not used.",
                                                            checkPromo.Promotion.Description, unusedInstanceCount);
                        }
                    }
                    else
                    {
                        msgPanel = string.Format("The manual promotion '{0}'\nwas not completely activated and {1} instances were not used.",
                                                        checkPromo.Promotion.Description, unusedInstanceCount);
                        msgOperator = Trl.T("The manual promotion '{0}'\nwas not completely activated and {1} instances were not used.",
                                                        checkPromo.Promotion.Description, unusedInstanceCount);
                    }
                    //send to plugin: the promotion is not activated succesfull
                    bool stopShowingUnusedManualActivationMessages = false;
                    BL.PM.PromoNotActivated(checkPromo.Promotion, checkPromo.NumInstances, unusedInstanceCount, msgPanel, ref msgOperator, ref stopShowingUnusedManualActivationMessages);
                    if (!stopShowingUnusedManualActivationMessages)
                    {
                        BL.MsgWarning(msgOperator, int.MaxValue);
                    }
                }
            }
        }

        internal static void AddPrinterPromoLegend(TransItem item, XmlStringWriter writer, out List<TransPromotion> promotionMarkersStartToPrint, out List<TransPromotion> promotionMarkersEndToPrint)
        {
            promotionMarkersStartToPrint = new List<TransPromotion>();
            promotionMarkersEndToPrint = new List<TransPromotion>();
            if (item.ItemType != TransItem.ItemTypes.TransArticle && item.ItemType != TransItem.ItemTypes.TransMenu)
            {
                throw new ApplicationException(String.Format("AddPrinterPromoLegend does not support items of type {0}", item.ItemType));
            }
            // Items under a promotion line get no legend, because the promotion is printed with
            // them.
            if (item.OwnerTransaction != null && item.Owner.ItemType != TransItem.ItemTypes.TransPromotion)
            {
                string legend = "";
                Transaction trans = item.OwnerTransaction;
                List<long> promotionIDs = new List<long>();
                List<DiscountValue> discountValues;
                List<PromotionValue> promotionValues;
                ArticleCausalData causal;
                if (item.ItemType == TransItem.ItemTypes.TransArticle)
                {
                    discountValues = ((TransArticle)item).DiscountValues;
                    promotionValues = ((TransArticle)item).PromotionValues;
                    causal = ((TransArticle)item).ArticleCausal;
                }
                else
                {
                    discountValues = ((TransMenu)item).DiscountValues;
                    promotionValues = ((TransMenu)item).PromotionValues;
                    causal = ((TransMenu)item).ArticleCausal;
                }

                foreach (DiscountValue disc in discountValues)
                {
                    TransPromotion transDisc = trans.GetItem<TransPromotion>(disc.TransPromotionItemID);
                    if (transDisc != null)
                    {
                        if (transDisc.LegendChar == null)
                        {
                            if (!promotionIDs.Contains(transDisc.ID))
                            {
                                promotionIDs.Add(transDisc.ID);
                            }
                            // A promotion without a legend letter is printed right under the item.
                            transDisc.SerializeToPrinter(writer);
                        }
                        else
                        {
                            legend += transDisc.LegendChar;
                        }
                    }
                }

                foreach (PromotionValue value in promotionValues)
                {
                    TransPromotion transPromo = trans.GetItem<TransPromotion>(value.TransPromotionItemID);
                    if (transPromo != null && promotionIDs.IndexOf(transPromo.ID) <= -1)
                    {
                        if (transPromo.LegendChar == null)
                        {
                            // A promotion value without an amount is printed only when a causal is
                            // present.
                            if ((value.Amount != null && value.Amount.Value != 0) || causal != null)
                            {
                                transPromo.SerializeToPrinter(writer);
                            }
                        }
                        if (transPromo.LegendChar != null && !legend.Contains(transPromo.LegendChar) && value.Amount != null)
                        {
                            legend += transPromo.LegendChar;
                        }
                        if (!promotionIDs.Contains(transPromo.ID))
                        {
                            promotionIDs.Add(transPromo.ID);
                        }
                    }
                }

                writer.WriteElement("promotions-legend", legend);

                if (promotionIDs.Count > 0)
                {
                    writer.WriteStartElement("promotion-ids");
                    foreach (long pid in promotionIDs)
                    {
                        writer.WriteElement("promotion-id", pid);
                    }
                    writer.WriteEndElement();
                }

                if (item.Owner.ItemType == TransItem.ItemTypes.Transaction && promotionIDs.Count > 0)
                {
                    int itemIdx = trans.IndexOf(item);

                    foreach (long promoID in promotionIDs)
                    {
                        bool printStart = true;
                        // A start marker is printed when no earlier item in the transaction
                        // belongs to this promotion. An end marker is printed when no later item
                        // does.
                        for (int i = itemIdx - 1; i >= 0; i--)
                        {
                            if (trans[i].ItemType == TransItem.ItemTypes.TransArticle || trans[i].ItemType == TransItem.ItemTypes.TransMenu)
                            {
                                List<DiscountValue> itDiscountValues = new List<DiscountValue>();
                                List<PromotionValue> itPromotionValues = new List<PromotionValue>();

                                if (trans[i].ItemType == TransItem.ItemTypes.TransArticle)
                                {
                                    itDiscountValues = ((TransArticle)trans[i]).DiscountValues;
                                    itPromotionValues = ((TransArticle)trans[i]).PromotionValues;
                                }
                                else if (trans[i].ItemType == TransItem.ItemTypes.TransMenu)
                                {
                                    itDiscountValues = ((TransMenu)trans[i]).DiscountValues;
                                    itPromotionValues = ((TransMenu)trans[i]).PromotionValues;
                                }

                                foreach (DiscountValue disc in itDiscountValues)
                                {
                                    if (disc.TransPromotionItemID == promoID)
                                    {
                                        printStart = false;
                                        break;
                                    }
                                }
                                if (!printStart)
                                {
                                    break;
                                }

                                foreach (PromotionValue value in itPromotionValues)
                                {
                                    if (value.TransPromotionItemID == promoID)
                                    {
                                        printStart = false;
                                        break;
                                    }
                                }
                                if (!printStart)
                                {
                                    break;
                                }
                            }
                        }

                        bool printEnd = true;
                        for (int i = itemIdx + 1; i < trans.SubItemsCount; i++)
                        {
                            if (trans[i].ItemType == TransItem.ItemTypes.TransArticle || trans[i].ItemType == TransItem.ItemTypes.TransMenu)
                            {
                                List<DiscountValue> itDiscountValues = new List<DiscountValue>();
                                List<PromotionValue> itPromotionValues = new List<PromotionValue>();

                                if (trans[i].ItemType == TransItem.ItemTypes.TransArticle)
                                {
                                    itDiscountValues = ((TransArticle)trans[i]).DiscountValues;
                                    itPromotionValues = ((TransArticle)trans[i]).PromotionValues;
                                }
                                else if (trans[i].ItemType == TransItem.ItemTypes.TransMenu)
                                {
                                    itDiscountValues = ((TransMenu)trans[i]).DiscountValues;
                                    itPromotionValues = ((TransMenu)trans[i]).PromotionValues;
                                }

                                foreach (DiscountValue disc in itDiscountValues)
                                {
                                    if (disc.TransPromotionItemID == promoID)
                                    {
                                        printEnd = false;
                                        break;
                                    }
                                }
                                if (!printEnd)
                                {
                                    break;
                                }

                                foreach (PromotionValue value in itPromotionValues)
                                {
                                    if (value.TransPromotionItemID == promoID)
                                    {
                                        printEnd = false;
                                        break;
                                    }
                                }
                                if (!printEnd)
                                {
                                    break;
                                }
                            }
                        }
                        if (printEnd || printStart)
                        {
                            TransPromotion transPromo = (trans.GetItem(promoID)) as TransPromotion;
                            if (printStart && transPromo != null && !(promotionMarkersStartToPrint.Contains(transPromo)))
                            {
                                promotionMarkersStartToPrint.Add(transPromo);
                            }
                            if (printEnd && transPromo != null && !(promotionMarkersEndToPrint.Contains(transPromo)))
                            {
                                promotionMarkersEndToPrint.Add(transPromo);
                            }
                        }
                    }
                }
            }

        }


    }
}
