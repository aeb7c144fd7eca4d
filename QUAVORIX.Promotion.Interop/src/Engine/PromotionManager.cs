/*
 * Calculates and applies till promotions on a transaction. A public entry point first clears the
 * engine's earlier results with RemovePromotions, then runs a fixed pipeline per seat and per
 * level. CheckWhoAndWhen turns the configured promotions that fit the customer, guests, date and
 * activations into TmpPromotion candidates. DistributeArticlesAndMenus puts each eligible article
 * or menu into the first matching item group, and DiscardPromosWithoutArticles drops empty
 * candidates. EstimatePromotions expands candidates into single instances and prices their
 * actions, trying permutations when candidates compete; JoinPromotions merges equal instances and
 * ApplyPromotions writes promotion lines, discounts, split lines, causals and menus into the
 * transaction. CalculateSuggestedSale then tells the operator which items would complete a
 * promotion, while a nesting counter exposes whether a calculation is running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Debug;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.DataClasses.SuggestedSale;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.Utilities;
using System.Diagnostics;
using QUAVORIX.Translation;
using Trace = QUAVORIX.Debug.Trace;


namespace QUAVORIX.Promotion
{
    /// <summary>
    /// The promotion engine behind IPromotionManager. It reaches the till only through the
    /// adapter (items, master data, rounding, messages) and the notifier (plug-in hooks).
    /// Without the promotions licence it calculates nothing.
    /// </summary>
    public class PromotionManager : IPromotionManager
    {

        #region Variables

        /// <summary>
        /// Set once by the constructor and used for every price, rounding factor, master-data
        /// lookup, probe item and operator message; no member replaces it later.
        /// </summary>
        private readonly IPromotionAdapter _adapter;
        /// <summary>
        /// Receives the plug-in hooks at fixed points of the pipeline. Several hooks can veto an
        /// item, replace an estimate, reorder the instance list or remove entries from it, so the
        /// loops here re-check the list after such calls.
        /// </summary>
        private readonly IPromotionNotifier _notifier;
        /// <summary>
        /// Read by CalculatePromotions, CalculateArticlePromotion and CalculateMenuPromotion, which
        /// return before touching the transaction when it is false.
        /// </summary>
        private readonly bool _licensed;

        // IItem.Entered and IItem.Positioning values (the till's IItem.EnterMode and ItemPositioning)
        private const int EnterManually = 0, EnterAutomatic = 2, EnterDrinkDispenser = 6, EnterPromotion = 9;
        /// <summary>
        /// GetManualPromotions ends its backward scan at the first item whose Positioning is at or
        /// below this value.
        /// </summary>
        private const int PositionTop = 1;

        /// <summary>
        /// Candidates that CheckWhoAndWhen scans for first-level, second-level and suggested-sale
        /// runs. Null makes the article, menu and suggested-sale entry points return at once.
        /// Entries are shared; a manual activation works on a copy, so the configured MaxPromotions
        /// of an entry stays as configured.
        /// </summary>
        public DbPromotion[] Promotions { get; set; }
        /// <summary>
        /// When false, CalculatePromotions stops after the first-level pass and never runs the
        /// second level.
        /// </summary>
        public bool SecondLevelPromotionsPresent { get; set; }
        /// <summary>
        /// Together with a non-null Promotions array it gates CalculateSuggestedSale; either one
        /// missing skips all suggestions.
        /// </summary>
        public bool SuggestedSalePresent { get; set; }

        /// <summary>
        /// Menu-generating promotions, checked by CheckWhoAndWhen after the ordinary ones. A
        /// non-null value also makes RemovePromotions take apart the menus that earlier runs
        /// generated and rejoin split lines.
        /// </summary>
        public DbPromotion[] MenuPromotions { get; set; }

        /// <summary>
        /// Menu IDs read by JoinPromotions: a menu-generating instance whose first action builds
        /// one of these menus is never merged with an earlier equal instance.
        /// </summary>
        public List<int> MenusSubjectToOfferPromotion { get; set; }

        /// <summary>
        /// When true, CalculatePromotions runs the pipeline once per distinct seat number, giving
        /// each run only the articles and menus of that seat.
        /// </summary>
        public bool ConsiderSeatNumber { get; set; }

        /// <summary>
        /// Incremented on entry and decremented in the finally blocks of both CalculatePromotions
        /// overloads, so it counts nested calculations and drops back even when one of them throws.
        /// </summary>
        private int calculatePromotionsInProgressLevel;

        /// <summary>
        /// Caps both the orders produced per activation-order group in CalculatePermutations and
        /// the number of orders tried in EstimatePromotions.
        /// </summary>
        private const int MaxNumOfPermutations = 120;

        /// <summary>
        /// Read only by EstimateDiscountPromoted: while false, the unit amount of an item matched
        /// by weight is multiplied by its absolute quantity before the discount is computed; when
        /// true the unit amount is used as it is.
        /// </summary>
        public bool WeightInvariantDiscount { get; set; }

        /// <summary>
        /// Probe menus keyed by menu ID, filled by EstimateMenuCreation and emptied at the start of
        /// each EstimatePromotions call that takes the permutation flag.
        /// </summary>
        Dictionary<int, IMenu> _transMenusInMemory = new Dictionary<int, IMenu>();

        /// <summary>
        /// Fetched from the adapter on every access and handed to item, transaction and discount
        /// methods that need the business-logic context.
        /// </summary>
        private object BLObj => _adapter.GetBLObj();
        #endregion

        #region Helper methods

        #region Member methods

        /// <summary>
        /// Only stores its collaborators; Promotions, MenuPromotions and the flags stay at their
        /// defaults until set from outside, and with both arrays null a calculation returns without
        /// doing any work.
        /// </summary>
        public PromotionManager(IPromotionAdapter adapter, IPromotionNotifier notifier, bool licensed)
        {
            _adapter = adapter;
            _notifier = notifier;
            _licensed = licensed;
            WeightInvariantDiscount = false;
        }

        #endregion

        #region Static methods

        /// <summary>
        /// Applies the who and when rules to one promotion and returns false on the first rule that
        /// fails. Guests must lie in the inclusive FromGuests to ToGuests range and the visibility
        /// criterion must pass; then the customer is judged in exactly one category, subsidized
        /// before registered before generic. Finally either a shop validity override or the
        /// promotion's own dates and day/time table decide. Example: 4 guests with a range of 2 to
        /// 6 pass; without a table the count is 0 and fails a range starting at 1.
        /// </summary>
        private bool ValidWhoAndWhen(DbPromotion promotion, int tableGuests, bool registeredCustomer, bool subsidized, ITransaction transaction)
        {
            //Who:
            if (tableGuests < promotion.FromGuests || tableGuests > promotion.ToGuests)
            {
                // Number of guests not allowed for this promotion
                return false;
            }

            // The visibility check is delegated to the adapter with the promotion's criterion ID;
            // its meaning is not decided in this class.
            if (!_adapter.IsValidVisibility(promotion.VisibilityCriteriaID))
            {
                return false;
            }

            // The categories exclude each other: a subsidized customer never falls back to the
            // registered rules, so ApplyToRegisteredCustomers is not consulted, while the
            // cost-center, company and subsidy filters must all pass.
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
                // A registered customer without a subsidy passes only the cost-center and company
                // filter; the promotion's subsidy list is not looked at in this branch.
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
                // This branch covers sales without a customer and also every menu-promotion check,
                // because CheckWhoAndWhen passes false for both customer flags there.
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
            if (promotion.PromotionValiditiesOverride != null && promotion.PromotionValiditiesOverride.Where(x => x.shopID == _adapter.GetShop().ID || x.shopID == 0).Count() > 0)
            {
                // Only the hour, minute and second of the system time are used below; its date is
                // dropped in favour of the bookkeeping date.
                DateTime nowDateTime = _adapter.GetSysTime();
                // Seconds since midnight, so 14:30:15 gives 50400 + 1800 + 15 = 52215.
                int secondsFromTransactionStart = nowDateTime.Hour * 3600 + nowDateTime.Minute * 60 + nowDateTime.Second;
                // The time of day comes from the system clock but is placed on the bookkeeping
                // date. A sale booked on the previous business day is therefore checked against
                // that day's weekday.
                DateTime promoDateTime = transaction.BookkeepingDate.AddSeconds(secondsFromTransactionStart);
                // Starts false, so when every override of the shop misses the bookkeeping date the
                // promotion is rejected, even if its own ValidFrom and ValidTo would accept it.
                bool matchingValidityFound = false;
                // Overrides for shop 0 are checked together with those for the current shop, and
                // the loop goes through all of them even after a match has been found.
                foreach (var val in promotion.PromotionValiditiesOverride.Where(x => x.shopID == _adapter.GetShop().ID || x.shopID == 0))
                {
                    // Both ends of the override range are inclusive and are compared with the
                    // bookkeeping date, not with the combined date and time built above.
                    if (val.ValidFrom <= transaction.BookkeepingDate && val.ValidTo >= transaction.BookkeepingDate)
                    {
                        // A negative StartTime means the override covers whole days. Any matching
                        // date range is then enough.
                        if (val.StartTime < 0)
                        {
                            // A whole-day override accepts the date without any look at the time
                            // of day.
                            matchingValidityFound = true;
                        }
                        else
                        {
                            // The OR keeps a match found by an earlier override, so one fitting
                            // time window among several is enough.
                            matchingValidityFound |= _adapter.IsDateTimeInPeriod(promoDateTime, val);
                        }
                    }
                }
                // The override path ends here, so the result is false when no override accepted
                // the date and time.
                return matchingValidityFound;
            }
            else
            {
                // Without an applicable override, the bookkeeping date is compared against the
                // promotion's own inclusive date range.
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
                // A missing or empty day/time table means the whole date range is valid, so the
                // transaction is not asked about weekdays or hours.
                if (promotion.DayTimeValidities == null || promotion.DayTimeValidities.Length == 0)
                {
                    return true;
                }
            }
            // The weekday and hour decision is left to the transaction, which receives the
            // business-logic object and the promotion's table.
            return transaction.GetIsDayTimeValid(BLObj, promotion.DayTimeValidities);
        }

        /// <summary>
        /// Applies two independent list filters of a promotion to the customer, first cost centers,
        /// then companies. An empty or null list imposes no limit; otherwise the matching Excluded
        /// flag turns the list into an exclusion list or an inclusion list. Both filters must pass
        /// for true. Example: an exclusion list holding cost center 5 rejects a customer with cost
        /// center 5, while an inclusion list with 5 and 7 rejects a customer with 9.
        /// </summary>
        private static bool ValidCostCenterAndCompany(DbPromotion promotion, ICustomer customer)
        {
            // CostCenters
            if (promotion.CostCenters != null && promotion.CostCenters.Length != 0)
            {
                bool found = false;
                for (int costCenterIdx = 0; costCenterIdx < promotion.CostCenters.Length; costCenterIdx++)
                {
                    // The search stops at the first entry with the customer's cost center, so
                    // repeated entries do not change the outcome.
                    if (promotion.CostCenters[costCenterIdx].CostCenterID == customer.Data.CostCenterID)
                    {
                        found = true;
                        break;
                    }
                }
                // With an exclusion list, finding the cost center rejects the customer; with an
                // inclusion list, not finding it rejects the customer.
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

            // The company filter runs only after the cost-center filter has passed and uses the
            // same include or exclude logic on CompanyID.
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

        /// <summary>
        /// Same include or exclude pattern as the cost-center filter, applied to the customer's
        /// SubsidyID; ValidWhoAndWhen calls it only for subsidized customers, and an empty or null
        /// list accepts anyone.
        /// </summary>
        private static bool ValidSubsidy(DbPromotion promotion, ICustomer customer)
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

        /// <summary>
        /// Collects manual activation items from the end of the transaction. With
        /// barcodePromotionsOnly, only activations carrying a fixed or variable activation barcode
        /// are kept. The returned list is newest first; GetManualDiscount, GetActivationBarcode and
        /// CheckWhoAndWhen rely on that order when they pick the activation for an instance.
        /// </summary>
        private List<IManualPromotion> GetManualPromotions(ITransaction transaction, bool barcodePromotionsOnly)
        {
            List<IManualPromotion> manualPromotions = new List<IManualPromotion>();
            // The scan runs backwards from the end and stops at the first closed position, so only
            // activations entered after the last closed block are returned, newest first.
            for (int itemIdx = transaction.SubItemsCount - 1; itemIdx >= 0; itemIdx--)
            {
                IItem item = transaction.GetItemAt(itemIdx);
                if (item.Positioning <= PositionTop)
                {
                    break;
                }

                // Items of other types between activations are stepped over; only a closed
                // position stops the scan.
                if (item is IManualPromotion)
                {
                    IManualPromotion actManualPromo = item as IManualPromotion;
                    if (barcodePromotionsOnly)
                    {
                        // Either barcode kind is enough; activations whose two barcode strings are
                        // both empty are left out in this mode.
                        if (!String.IsNullOrEmpty(actManualPromo.ActivationBarcode) ||
                            !String.IsNullOrEmpty(actManualPromo.ActivationVariableBarcode))
                        {
                            manualPromotions.Add((IManualPromotion)item);
                        }
                    }
                    else
                    {
                        manualPromotions.Add((IManualPromotion)item);
                    }
                }
            }
            return manualPromotions;
        }

        /// <summary>
        /// Builds the candidate list for one calculation. Ordinary promotions are filtered in this
        /// order: exclusion list, presence of actions, single-item mode, suggested-sale rules,
        /// level, who and when, minimum transaction amount, then activation mode. Automatic
        /// promotions become candidates directly; manual and barcode ones only when an activation
        /// exists, and then as a copy whose limit and quantity come from the activations.
        /// Menu-generating promotions are appended for full first-level runs, and the plug-in sees
        /// the final list before it is returned.
        /// </summary>
        private List<TmpPromotion> CheckWhoAndWhen(ITransaction transaction, bool singleItemOnly, bool secondLevelPromotions, bool suggestedSale, List<int> excludedPromotions)
        {
            //Who:
            bool registeredCustomer = false;
            bool subsidized = false;
            int tableGuests = 0;
            // Any customer makes the sale registered; a subsidy on the customer additionally makes
            // it subsidized, which ValidWhoAndWhen tests first.
            if (transaction.Customer != null)
            {
                registeredCustomer = true;

                if (transaction.Customer.Subsidy != null)
                {
                    subsidized = true;
                }
            }
            // Without a table the guest count stays 0, so guest ranges that start above 0 reject
            // the promotion.
            if (transaction.Table != null)
            {
                tableGuests = transaction.GuestsNum;
            }

            //When:
            List<IManualPromotion> manualPromotions = GetManualPromotions(transaction, false);

            //Amount
            decimal? transAmount = null;

            //Cycle
            List<TmpPromotion> validPromotions = new List<TmpPromotion>();
            // With no ordinary promotions configured, only menu-generating ones can end up in the
            // result.
            if (Promotions != null)
            {
                for (int promoIdx = 0; promoIdx < Promotions.Length; promoIdx++)
                {
                    DbPromotion promo = Promotions[promoIdx];

                    // The suggested-sale run passes the promotions already suggested in this
                    // transaction; other runs pass null and exclude nothing.
                    if (excludedPromotions != null && excludedPromotions.Contains(promo.ID))
                    {
                        continue;
                    }

                    // A promotion is dropped when the action list it uses is null or empty,
                    // because estimation could produce no effect from it.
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
                    // Single-item mode keeps only promotions flagged SingleItem.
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
                        // SuggestedSaleRemainingArticles is the largest number of missing items
                        // CalculateSuggestedSale may propose; zero or less disables suggestions
                        // for this promotion.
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
                    // The level flag must match, so a first-level run never sees second-level
                    // promotions and the reverse.
                    if (secondLevelPromotions != promo.SecondLevelPromotion)
                    {
                        continue;
                    }

                    // Who and when are checked only after the cheaper configuration filters above
                    // have passed.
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
                            // Only articles are summed, not menus; articles marked Excluded or
                            // Deleted add nothing to the amount.
                            transAmount = 0;
                            foreach (IArticle art in transaction.GetArticles(true))
                            {
                                if (!art.Excluded && !art.Deleted)
                                {
                                    transAmount += art.GetTotalPrice(BLObj);
                                }
                            }
                            decimal grossAmount = transAmount.Value;
                            // The plug-in may replace the gross amount; its result is what this
                            // and every later minimum comparison in the loop uses.
                            grossAmount = _notifier.CalculatePromoTransactionGrossAmount(promo, transaction, grossAmount);
                            transAmount = grossAmount;
                        }
                        // The absolute value is compared so that a return transaction with a
                        // negative total can still reach the minimum.
                        if (Math.Abs(transAmount.Value) < promo.MinTransactionAmount)
                        {
                            continue;
                        }
                    }

                    // Automatic promotions need no activation; manual and barcode promotions
                    // continue below only when an activation is found, and are otherwise dropped
                    // from this run.
                    if (promo.ActivationMode == DbPromotion.ActivationModes.Automatic)
                    {
                        validPromotions.Add(new TmpPromotion(_adapter, _notifier, promo));
                        continue;
                    }

                    //Manual check Id and number of activations:
                    if (manualPromotions.Any(mp => mp.Data.ID == promo.ID))
                    {
                        // Because manualPromotions is newest first, the last match kept by the
                        // loop below is the oldest activation; its operator, supervisor and
                        // timestamp go to the candidate.
                        IManualPromotion lastManual = null;
                        // A copy is used because MaxPromotions is rewritten from the activations.
                        // The shared Promotions entry must keep its configured limit.
                        DbPromotion dbPromo = (DbPromotion)promo.GetACopy();
                        // Starting from 0 makes the limit the sum of the activations' limits and
                        // nothing else.
                        dbPromo.MaxPromotions = 0;
                        foreach (IManualPromotion actManual in manualPromotions)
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
                                else if (dbPromo.MaxPromotions != Int32.MaxValue)
                                {
                                    dbPromo.MaxPromotions += actManual.Data.MaxPromotions;
                                }
                                lastManual = actManual;
                            }
                        }
                        // The candidate wraps the copy, so the summed limit applies only to this
                        // calculation.
                        TmpPromotion tmpProm = new TmpPromotion(_adapter, _notifier, dbPromo);
                        if (lastManual != null)
                        {
                            tmpProm.OperatorId = lastManual.OperatorID;
                            tmpProm.SupervisorId = lastManual.SupervisorID;
                            tmpProm.Timestamp = lastManual.Timestamp;
                            if (!String.IsNullOrWhiteSpace(lastManual.ActivationBarcode) || !String.IsNullOrWhiteSpace(lastManual.ActivationVariableBarcode))
                            {
                                // For barcode activations, each scanned barcode of this promotion
                                // adds one instance.
                                tmpProm.Quantity = manualPromotions.Count(mp => mp.Data.ID == lastManual.Data.ID);
                            }

                            // These counts come from the configured actions of the copied
                            // promotion.
                            int nOfActions = tmpProm.Promotion.Actions.Count();
                            int nOfArtActions = tmpProm.Promotion.Actions.Count(p => p.Action == DbPromotionAction.ActivationActions.DiscountAllArticles);
                            int nOfVoucherActions = tmpProm.Promotion.Actions.Count(p => p.Action == DbPromotionAction.ActivationActions.PrintBarcodeVoucher || p.Action == DbPromotionAction.ActivationActions.PrintText);
                            // When the only item actions are DiscountAllArticlesOfPromoted,
                            // optionally with vouchers or texts, the instance count is capped at
                            // the configured MaxPromotions and not at the summed limit.
                            if (nOfArtActions > 0 && nOfActions == nOfArtActions + nOfVoucherActions)
                            {
                                // Example: three scanned vouchers for a promotion configured with
                                // MaxPromotions 1 give a quantity of 1, not 3.
                                tmpProm.Quantity = tmpProm.Quantity > promo.MaxPromotions ? promo.MaxPromotions : tmpProm.Quantity;
                            }
                        }

                        // Candidates keep the order of the Promotions array, automatic and manual
                        // ones mixed as they appear there.
                        validPromotions.Add(tmpProm);
                    }
                }
            }

            // Menu-generating promotions are considered only for a full first-level calculation
            // and only when RecalcOriginalVATIndex is 0.
            if (!singleItemOnly && !secondLevelPromotions && MenuPromotions != null && transaction.RecalcOriginalVATIndex == 0)
            {
                // Menu promotions skip the exclusion list, action, level, amount and activation
                // filters used above. The suggested-sale run, which passes false for single-item
                // mode and level, receives them as well.
                for (int promoIdx = 0; promoIdx < MenuPromotions.Length; promoIdx++)
                {
                    DbPromotion promo = MenuPromotions[promoIdx];

                    // Menu promotions are checked as for a generic customer, whoever the actual
                    // customer is.
                    if (!ValidWhoAndWhen(promo, tableGuests, false, false, transaction))
                    {
                        continue;
                    }

                    // Each passing menu promotion gets a candidate that shares the configured
                    // promotion object.
                    validPromotions.Add(new TmpPromotion(_adapter, _notifier, promo));
                }
            }

            // The plug-in receives the list the caller continues with, so entries it adds, removes
            // or changes take effect.
            _notifier.PromoCheckWhoAndWhen(transaction, singleItemOnly, suggestedSale, validPromotions);
            return validPromotions;
        }

        /// <summary>
        /// Assigns each article and then each menu to the candidates it may join. For every item
        /// and candidate pair, the item is checked for exclusion, plug-in permission, price level
        /// and earlier discounts, and is placed in the first item group that contains it. An item
        /// that joins two or more candidates makes the result true, which later forces the
        /// permutation search; the plug-in can force it as well. An empty candidate list returns
        /// false without calling the plug-in.
        /// </summary>
        private bool DistributeArticlesAndMenus(List<TmpPromotion> validPromotions, List<IArticle> articles, List<IMenu> menus)
        {
            if (validPromotions.Count == 0)
            {
                return false;
            }
            bool commonItems = false;

            // Articles precede menus in this list, so every article is distributed before any
            // menu.
            List<IItem> items = new List<IItem>();
            foreach (IArticle art in articles)
            {
                items.Add(art);
            }
            if (menus != null)
            {
                foreach (IMenu menu in menus)
                {
                    items.Add(menu);
                }
            }

            // Identify valid groups for each item, accounting for the promotion validity
            foreach (IItem item in items)
            {
                // Counts how many candidates the current item has joined; it is reset per item,
                // not per candidate.
                int itemsCounter = 0;
                foreach (TmpPromotion promo in validPromotions)
                {
                    // Reset for every candidate, so no group or factor from the previous candidate
                    // carries over to this one.
                    bool itemIsUsed = false;
                    PromotionItemGroup usedGroup = null;
                    decimal itemFactor = 1;
                    bool useWeight = false;
                    int itemGroupID = 0;

                    if (item is IArticle)
                    {
                        IArticle art = item as IArticle;
                        // An article flagged ExcludedFromPromotions is skipped outright; an
                        // article that belongs to a menu is skipped unless the plug-in allows it
                        // for this candidate.
                        if (art.ExcludedFromPromotions || (art.BelongsToMenu && !_notifier.PromotionAllowExcludedItem(art, promo)))
                        {
                            continue;
                        }
                        // A manually priced item may still be promoted if it has no price list or
                        // if its article prompts for a price.
                        bool allowAppliedToPromotedItems = !art.ManualPrice || art.Prices == null || art.Prices.Length == 0
                            || art.Data.PromptPrice;
                        // The flag is not a filter by itself; PromotionAllowItem below receives it
                        // and decides. The article's own exclusion setting clears it except for
                        // menu-generating promotions.
                        if (!promo.Promotion.IsGenerateMenuPromotion
                            && art.Data.ExcludeFromPromotions)
                        {
                            allowAppliedToPromotedItems = false;
                        }
                        // An article that sits inside a menu item counts as promotable only for
                        // promotions that contain menus.
                        if (art.OwnerMenuItem != null && !promo.Promotion.ContainsMenus)
                        {
                            allowAppliedToPromotedItems = false;
                        }
                        // A second-level promotion without ApplyToPromotedArticles marks an
                        // article that already carries promotion values from the first level.
                        if (promo.Promotion.SecondLevelPromotion && !promo.Promotion.ApplyToPromotedArticles
                            && art.PromotionValues != null && art.PromotionValues.Count > 0)
                        {
                            allowAppliedToPromotedItems = false;
                        }
                        // The plug-in has the last word on whether the item takes part in this
                        // candidate.
                        if (!_notifier.PromotionAllowItem(art, promo, allowAppliedToPromotedItems))
                        {
                            continue;
                        }

                        // A null list means any price level; otherwise the item's price level must
                        // be listed.
                        if (promo.Promotion.PricelevelIDs != null && Array.IndexOf(promo.Promotion.PricelevelIDs, art.GetPricelevelID(BLObj)) < 0)
                        {
                            continue;
                        }
                        // Only discounts that are neither prepayment bonuses nor applied after
                        // promotions make the article count as discounted.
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
                                // The transaction discount behind each value is looked up; one
                                // whole-transaction discount among them is enough to keep the item
                                // marked as discounted.
                                foreach (DiscountValue discount in art.DiscountValues)
                                {
                                    if (art.GetDiscount(discount.TransDiscountItemID) != null &&
                                        art.GetDiscount(discount.TransDiscountItemID).Data.AppliedOn == DbDiscount.ApplicationType.WholeTransaction)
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
                            // Defaults for a promotion with no item groups, where the loop below
                            // does not run and the out parameters are never written.
                            itemFactor = 1;
                            useWeight = false;
                            itemGroupID = 0;
                            for (int groupIdx = 0; groupIdx < promo.Promotion.ItemGroups.Length; groupIdx++)
                            {
                                // Articles without a unit of measure are matched with unit ID 0.
                                int UOMUnitId = 0;
                                if (art.UOM != null)
                                {
                                    UOMUnitId = art.UOM.ID;
                                }
                                // ContainsArticle returns the factor, group ID and weight flag of
                                // the match through its out parameters; the first group that
                                // matches ends the loop.
                                if (promo.Promotion.ItemGroups[groupIdx].ContainsArticle(art.Data, UOMUnitId, out itemFactor, out itemGroupID, out useWeight))
                                {
                                    itemIsUsed = true;
                                    usedGroup = promo.Promotion.ItemGroups[groupIdx];
                                    break;
                                }
                            }

                            // The plug-in can change the factor, group ID and used flag; if it
                            // marks the item used when no group matched, usedGroup stays null when
                            // it is stored.
                            _notifier.PromotionDistributeItem(art, null, null, null, usedGroup, ref itemFactor, ref itemGroupID, ref itemIsUsed);
                        }
                    }
                    else if (item is IMenu)
                    {
                        IMenu menu = item as IMenu;

                        // Unlike articles, a menu flagged ExcludedFromPromotions may still take
                        // part when the plug-in allows it.
                        if (menu.ExcludedFromPromotions && !_notifier.PromotionAllowExcludedItem(menu, promo))
                        {
                            continue;
                        }
                        // Menus have no prompt-price exception, and their weight flag stays false
                        // because ContainsMenu returns no weight.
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
                        if (!_notifier.PromotionAllowItem(menu, promo, allowAppliedToPromotedItems))
                        {
                            continue;
                        }

                        // Same price-level filter as for articles.
                        if (promo.Promotion.PricelevelIDs != null && Array.IndexOf(promo.Promotion.PricelevelIDs, menu.GetPricelevelID(BLObj)) < 0)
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

                        // Menus get no whole-transaction exception for menu-generating promotions,
                        // so any counted discount keeps them out unless ApplyToDiscountedArticles
                        // is set.
                        if (promo.Promotion.ApplyToDiscountedArticles || discountedAmount == 0)
                        {
                            itemFactor = 1;
                            itemGroupID = 0;
                            for (int groupIdx = 0; groupIdx < promo.Promotion.ItemGroups.Length; groupIdx++)
                            {
                                if (promo.Promotion.ItemGroups[groupIdx].ContainsMenu(menu.Data, out itemFactor, out itemGroupID))
                                {
                                    itemIsUsed = true;
                                    usedGroup = promo.Promotion.ItemGroups[groupIdx];
                                    break;
                                }
                            }
                            _notifier.PromotionDistributeItem(menu, null, null, null, usedGroup, ref itemFactor, ref itemGroupID, ref itemIsUsed);
                        }
                    }

                    if (itemIsUsed)
                    {
                        // The item is stored in the candidate with the group, factor, group ID and
                        // weight flag found above.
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
            commonItems = _notifier.AfterPromotionsDistributeItems(validPromotions, items) || commonItems;
            return commonItems;
        }

        /// <summary>
        /// Sums the quantities and amounts of the entries in validPromotions[fromIndex..toIndex]
        /// that share the reference's CombinationID, separately for sold and returned entries. The
        /// amount of an entry is OfferedAmount + Amount + Discount. Without a count or amount limit
        /// on the reference the loop is skipped and every output stays 0; a range whose toIndex is
        /// below fromIndex, as for index 0, also yields zeros. Example: two earlier sold entries of
        /// quantity 1 with amounts -2 and -3 give 2 and -5.
        /// </summary>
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
                        // Entries are split by their Returned flag, so sold and returned budgets
                        // are counted apart.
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

        /// <summary>
        /// Walks the candidates from the end so removals do not shift entries still to be visited.
        /// A candidate whose items yield neither a sold nor a returned instance is removed.
        /// Remaining candidates may switch on the permutation search, and their items are sorted by
        /// price for estimation.
        /// </summary>
        private void DiscardPromosWithoutArticles(List<TmpPromotion> validPromotions, ref bool tryAllPermutations)
        {
            for (int i = validPromotions.Count - 1; i >= 0; i--)
            {
                TmpPromotion promo = validPromotions[i];
                int soldQuantity, returnedQuantity;
                // Passing 0 for the used quantities asks for the candidate's full potential,
                // before any other instance has consumed items.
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

                // The action scan is skipped once the search is already required.
                if (!tryAllPermutations)
                {
                    if (promo.Promotion.Actions != null)
                    {
                        foreach (DbPromotionAction action in promo.Promotion.Actions)
                        {
                            // DiscountAllArticlesOfPromoted reaches beyond the promotion's own
                            // items, so its outcome depends on order as well.
                            if (action.Action == DbPromotionAction.ActivationActions.DiscountAllArticles)
                            {
                                tryAllPermutations = true;
                                break;
                            }
                        }
                    }
                }

                // Only candidates that stay in the list are sorted.
                promo.SortArticlesByPrice();
            }
        }

        /// <summary>
        /// Turns candidates into single instances and estimates them in list order. First each
        /// candidate is expanded into as many entries as CalculatePromoQuantity allows; then every
        /// article and menu gets fresh temporary slots and the plug-in sorts the list. Each
        /// instance picks its items, estimates its actions, is trimmed to the remaining amount
        /// budget, and either takes its items from later entries or is removed. The list is changed
        /// in place and the slots are cleared at the end.
        /// </summary>
        private void EstimatePromotions(List<TmpPromotion> validPromotions, ITransaction transaction, ITransaction promotedTransaction, bool secondLevelPromotions)
        {
            int i = 0;
            while (i < validPromotions.Count)
            {
                // The entry at i is the reference; the copies inserted after it are stepped over
                // because i advances past them.
                TmpPromotion reference = validPromotions[i];
                int soldQuantity, returnedQuantity, sameReferenceSoldQuantity, sameReferenceReturnedQuantity;
                decimal soldAmount, returnedAmount;
                // Instances of the same combination that were already expanded before this entry
                // are subtracted, so MaxPromotions is shared across the combination.
                CalculateSamePromoQuantityAmount(validPromotions, reference, 0, i - 1, out sameReferenceSoldQuantity,
                                                 out sameReferenceReturnedQuantity, out soldAmount, out returnedAmount);
                // The quantity left for this reference after the earlier entries of the same
                // combination.
                reference.CalculatePromoQuantity(sameReferenceSoldQuantity, sameReferenceReturnedQuantity, out soldQuantity, out returnedQuantity);

                bool firstUsed = false;
                if (soldQuantity > 0)
                {
                    firstUsed = true;
                }
                else if (returnedQuantity > 0)
                {
                    // With nothing sold, a reference that still has returns becomes a returned
                    // instance.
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

            // Collects every item that receives temporary slots, so they can be cleared after the
            // loop.
            List<IItem> items = new List<IItem>();

            foreach (IArticle art in transaction.GetArticles(true))
            {
                items.Add(art);
                // Discount values from an earlier estimate are cleared first, so each permutation
                // trial starts from the same prices.
                art.ClearDiscountValues(true, secondLevelPromotions);
                // Each article gets one temporary slot per started unit, so a quantity of 2.5 gets
                // 3 slots. These slots record how much earlier promotions already took from each
                // unit.
                art.TmpPromosAmount = new TmpPromosAmountContainer((int)Math.Ceiling(Math.Abs(art.GetSafeQuantity(BLObj))));
            }

            // Menus are taken with GetMenus(false) while articles use GetArticles(true); both get
            // slots sized by their rounded-up absolute quantity.
            foreach (IMenu menu in transaction.GetMenus(false))
            {
                items.Add(menu);
                menu.ClearDiscountValues(true, secondLevelPromotions);
                menu.TmpPromosAmount = new TmpPromosAmountContainer((int)Math.Ceiling(Math.Abs((double)menu.GetQuantity(BLObj))));
            }
            // Sorting must happen after the expansion so that copies are ordered together with the
            // other promotions.
            _notifier.SortPromotions(transaction, validPromotions, true);

            // In this loop i advances only when the instance at i is kept; a removal at i leaves i
            // where it is.
            i = 0;
            while (i < validPromotions.Count)
            {
                bool deleteCurrentPromo = false;
                TmpPromotion promo = validPromotions[i];

                // Promoted items are chosen again for every instance, because earlier instances
                // have already deducted the quantities they used.
                promo.FindPromotedItems();
                // A fresh action list per instance, so results from an earlier trial are not
                // reused.
                promo.Actions = new List<TmpPromotionAction>();

                // The promoted amount is compared in absolute value so that returned instances,
                // which have negative amounts, pass the same minimum.
                if (Math.Abs(promo.PromotedItemsAmount) >= promo.Promotion.MinPromotedArticlesAmount)
                {
                    // With simple actions, the first promoted item that still has quantity and an
                    // accepted simple action with a non-zero result decides the instance; no
                    // further items are tried after it.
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
                                    // The plug-in picks the simple action that fits the item; the
                                    // first one it accepts is used.
                                    if (_notifier.PromoCheckSimpleAction(tmpSimpleAction, item))
                                    {
                                        simpleAction = tmpSimpleAction;
                                        break;
                                    }
                                }
                                if (simpleAction != null)
                                {
                                    DbPromotionAction action = new DbPromotionAction();
                                    // Every simple action is turned into a ForceAmount action, so
                                    // EstimateForceAmount computes the difference to the current
                                    // amount.
                                    action.Action = DbPromotionAction.ActivationActions.ForceAmount;
                                    switch (simpleAction.Action)
                                    {
                                        case DbPromotionSimpleAction.SimpleActivationActions.ForceAmount:
                                            if (item.IsArticle && !item.GetArticle().GetIsCountedArticle(BLObj))
                                            {
                                                // For a weighed article, the simple action price is
                                                // given per weight unit. For example, 0.5 kg at 12
                                                // becomes 6.
                                                action.PromotedAmount = Util.Round(Math.Abs(item.GetArticle().GetNotCountedQty(BLObj)) * simpleAction.ActionAmount, _adapter.GetRoundFactor());
                                            }
                                            else
                                            {
                                                // For counted articles and for menus the configured
                                                // amount is used as the forced total.
                                                action.PromotedAmount = simpleAction.ActionAmount;
                                            }
                                            break;
                                        case DbPromotionSimpleAction.SimpleActivationActions.DiscountAmount:
                                            // PromotedAmount holds the target price. An amount off
                                            // of 3 on a 20 total becomes a forced total of 17.
                                            action.PromotedAmount = Math.Abs(promo.PromotedItemsAmount) - simpleAction.ActionAmount;
                                            break;
                                        case DbPromotionSimpleAction.SimpleActivationActions.DiscountPercent:
                                            // A percentage off becomes the remaining price. For
                                            // example, 25% of 40 leaves 30.
                                            action.PromotedAmount = Math.Abs(promo.PromotedItemsAmount - promo.PromotedItemsAmount * simpleAction.ActionAmount / 100);
                                            break;
                                    }
                                    TmpPromotionAction tmp = new TmpPromotionAction(_adapter, action, promo);
                                    tmp.SimpleAction = simpleAction;

                                    EstimateForceAmount(promo, tmp);
                                    _notifier.AfterEstimatePromotionAction(validPromotions, promo, tmp, transaction);
                                    // The plugin hook may remove this instance from the list. The
                                    // instance is then dropped, and the loop index must not
                                    // advance.
                                    if (!validPromotions.Contains(promo))
                                    {
                                        deleteCurrentPromo = true;
                                        break;
                                    }
                                    // An action with no effect is not stored, and the next
                                    // promoted item is tried.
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
                        // Configured actions are estimated in their stored order, each on a new
                        // TmpPromotionAction owned by this instance.
                        for (int j = 0; j < promo.Promotion.Actions.Length; j++)
                        {
                            TmpPromotionAction tmp = new TmpPromotionAction(_adapter, promo.Promotion.Actions[j], promo);

                            // A true result from the plug-in means it estimated the action itself,
                            // so the built-in estimate and the after hook are both skipped.
                            if (!_notifier.BeforeEstimatePromotionAction(validPromotions, promo, tmp, transaction, promotedTransaction))
                            {
                                // PrintText and PrintBarcodeVoucher have no case here; they keep
                                // zero amounts and are handled by the voucher block and the
                                // acceptance test below.
                                switch (tmp.Action.Action)
                                {
                                    case DbPromotionAction.ActivationActions.ForceAmount:
                                        EstimateForceAmount(promo, tmp);
                                        break;
                                    case DbPromotionAction.ActivationActions.DiscountExpensive:
                                    case DbPromotionAction.ActivationActions.DiscountCheapest:
                                        EstimateDiscountArticles(validPromotions, i, promo, tmp, transaction);
                                        break;
                                    case DbPromotionAction.ActivationActions.OfferCheapest:
                                    case DbPromotionAction.ActivationActions.OfferExpensive:
                                        EstimateOfferArticles(promo, tmp);
                                        break;
                                    case DbPromotionAction.ActivationActions.DiscountPromotedArticles:
                                        EstimateDiscountPromoted(validPromotions, i, promo, tmp, transaction, false);
                                        break;
                                    case DbPromotionAction.ActivationActions.DiscountAllArticles:
                                        EstimateDiscountPromoted(validPromotions, i, promo, tmp, transaction, true);
                                        break;
                                    case DbPromotionAction.ActivationActions.SellArticle:
                                        EstimateSellArticle(promo, tmp, transaction);
                                        break;
                                    case DbPromotionAction.ActivationActions.CreateMenu:
                                        EstimateMenuCreation(promo, tmp, transaction);
                                        break;
                                }
                                _notifier.AfterEstimatePromotionAction(validPromotions, promo, tmp, transaction);
                            }
                            // The plug-in hooks may have removed this instance; the remaining
                            // actions are then not estimated.
                            if (!validPromotions.Contains(promo))
                            {
                                deleteCurrentPromo = true;
                                break;
                            }

                            // Returned instances never issue vouchers, so their barcode is not
                            // checked.
                            if (tmp.Action.Action == DbPromotionAction.ActivationActions.PrintBarcodeVoucher && !promo.Returned)
                            {
                                bool barcodeAvailable = false;
                                // The voucher refers to another promotion, whose barcode settings
                                // decide whether a code can be produced.
                                var voucherPromo = _adapter.GetPromotionByID(tmp.Action.VoucherPromotionID);
                                if (voucherPromo != null && voucherPromo.GenerateVariableBarcode && !String.IsNullOrEmpty(voucherPromo.VariableBarcodeFixedPart))
                                {
                                    barcodeAvailable = true;
                                }
                                else if (_adapter.GetFirstPromotionActivationRecordNoWildcard(tmp.Action.VoucherPromotionID) != null)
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
                                    // The instance is marked disabled and no further action of it
                                    // is estimated.
                                    promo.ForcedDisabled = true;
                                    break;
                                }

                                // A voucher value is computed only for a generated variable
                                // barcode that carries a non-zero discount; otherwise
                                // VoucherPromotionValue keeps its default.
                                if (voucherPromo != null && voucherPromo.GenerateVariableBarcode && voucherPromo.DiscountInBarcode && voucherPromo.BarcodeDiscountValue != 0)
                                {
                                    int discountId = 0;
                                    // The first discount action of the voucher promotion supplies
                                    // the discount record whose value the voucher will carry.
                                    foreach (DbPromotionAction voucherAction in voucherPromo.Actions)
                                    {
                                        if (voucherAction.Action == DbPromotionAction.ActivationActions.DiscountAllArticles || voucherAction.Action == DbPromotionAction.ActivationActions.DiscountPromotedArticles)
                                        {
                                            discountId = voucherAction.DiscountID;
                                            break;
                                        }
                                    }
                                    if (discountId == 0)
                                    {
                                        Trace.Trc("Unable to identify referenced promotion discount for barcode voucher");
                                        // A voucher promotion without such a discount action
                                        // cannot be valued, so the instance is disabled.
                                        promo.ForcedDisabled = true;
                                        break;
                                    }
                                    if (voucherPromo.BarcodeDiscountType == DbPromotion.BarcodeDiscountTypes.PercentOnTransaction
                                        || voucherPromo.BarcodeDiscountType == DbPromotion.BarcodeDiscountTypes.PercentOnPromotedItems)
                                    {
                                        // A synthetic action lets the voucher's discount be
                                        // estimated with the same routine as a real discount
                                        // action.
                                        DbPromotionAction dbVoucherAction = new DbPromotionAction();
                                        if (voucherPromo.BarcodeDiscountType == DbPromotion.BarcodeDiscountTypes.PercentOnTransaction)
                                        {
                                            dbVoucherAction.Action = DbPromotionAction.ActivationActions.DiscountAllArticles;
                                        }
                                        else
                                        {
                                            dbVoucherAction.Action = DbPromotionAction.ActivationActions.DiscountPromotedArticles;
                                        }
                                        dbVoucherAction.DiscountID = discountId;
                                        dbVoucherAction.PromotionID = promo.Promotion.ID;
                                        // The record is adjusted below; its changed type and
                                        // cached values are used for this voucher estimate.
                                        DbDiscount voucherDiscount = _adapter.GetDiscountByID(discountId, true);
                                        // Percentage types are turned into their separated form
                                        // and all other types into AmountSeparated, so the
                                        // estimated voucher discount stays apart from other
                                        // discounts.
                                        if (voucherDiscount.Type == DbDiscount.DiscountType.PercentDiscount || voucherDiscount.Type == DbDiscount.DiscountType.PercentSupplement)
                                        {
                                            voucherDiscount.Type = DbDiscount.DiscountType.PercentDiscount;
                                        }
                                        else
                                        {
                                            voucherDiscount.Type = DbDiscount.DiscountType.AmountDiscount;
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
                                        TmpPromotionAction voucherTmp = new TmpPromotionAction(_adapter, dbVoucherAction, promo);
                                        // The estimate runs as if the voucher were redeemed now:
                                        // on the whole transaction for PercentOnTransaction,
                                        // otherwise on this instance's promoted items.
                                        EstimateDiscountPromoted(validPromotions, i, promo, voucherTmp, transaction, voucherPromo.BarcodeDiscountType == DbPromotion.BarcodeDiscountTypes.PercentOnTransaction, voucherDiscount);
                                        //the voucher value derives from the discount that the referenced promotion would apply
                                        if (voucherTmp.Discount != null && voucherTmp.Discount.TotalDiscount != 0)
                                        {
                                            // The estimated total discount becomes the printed
                                            // voucher value.
                                            tmp.VoucherPromotionValue = voucherTmp.Discount.TotalDiscount;
                                        }
                                        else
                                        {
                                            Trace.Trc("Unable to evaluate referenced promotion discount for barcode voucher");
                                            promo.ForcedDisabled = true;
                                            break;
                                        }
                                    }
                                    else if (voucherPromo.BarcodeDiscountType == DbPromotion.BarcodeDiscountTypes.Amount)
                                    {
                                        // A fixed barcode value is printed as it is.
                                        tmp.VoucherPromotionValue = voucherPromo.BarcodeDiscountValue;
                                    }
                                    else if (voucherPromo.BarcodeDiscountType == DbPromotion.BarcodeDiscountTypes.TresholdAmount
                                        && (voucherPromo.BarcodeDiscountThreshold ?? 0) > 0)
                                    {
                                        // A missing repetition count means no cap on the number of
                                        // thresholds.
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
                            if (tmp.PromotionAmount != 0 || tmp.PromotionDiscount != 0 || tmp.PluginAmount != 0 || tmp.Action.Action == DbPromotionAction.ActivationActions.SellArticle || (tmp.Action.Action == DbPromotionAction.ActivationActions.PrintBarcodeVoucher && !promo.Returned) || tmp.Action.Action == DbPromotionAction.ActivationActions.PrintText || ((tmp.Action.Action == DbPromotionAction.ActivationActions.OfferCheapest || tmp.Action.Action == DbPromotionAction.ActivationActions.OfferExpensive) && (tmp.OfferedItems != null && tmp.OfferedItems.Count > 0)))
                            {
                                // Recording the effect in the item slots lets later instances see
                                // prices already reduced by this one.
                                DistributeTemporaryDiscounts(tmp);
                                promo.Actions.Add(tmp);
                            }
                        }
                    }
                }

                if (!deleteCurrentPromo)
                {
                    // The amount cap is applied only to sold instances; returned ones keep their
                    // estimated amounts.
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
                            // The budget shrinks by every action, even those left unchanged; a
                            // budget of 6 with actions of -4 and -5 keeps -4 and turns -5 into -2.
                            alreadyUsedAmount -= Math.Abs(actionTmp.PromotionAmount);
                        }
                    }

                    // Activable is decided by the instance from its estimated actions; a kept
                    // instance then takes its items from every later entry.
                    if (promo.Activable)
                    {
                        // Later instances are checked from the end, so removing entries does not
                        // shift the ones still to be visited.
                        for (int j = validPromotions.Count - 1; j > i; j--)
                        {
                            // Each later entry is checked against this instance's blocking rules
                            // and then loses the items this instance used.
                            TmpPromotion chkpromo = validPromotions[j];
                            bool deductArticles = true;

                            if (promo.Promotion.BlockedPromotions != null
                                && promo.Promotion.BlockedPromotions.ContainsKey(chkpromo.Promotion.ID))
                            {
                                // A blocked promotion is either removed completely or kept without
                                // giving up the items it shares. This depends on the configured
                                // exclusion behaviour.
                                if (promo.Promotion.BlockedPromotions[chkpromo.Promotion.ID] == DbPromotion.ExclusionBehavior.BlockPromotion)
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
                                && promo.Actions.Any(c => c != null && c.Action?.Action == DbPromotionAction.ActivationActions.DiscountAllArticles))
                            {
                                validPromotions.RemoveAt(j);
                                continue;
                            }

                            // A promotion that only proposes a menu leaves its items available,
                            // because the menu is built from them later.
                            if (promo.Promotion.Actions.Length == 1 && promo.Promotion.Actions[0].Action == DbPromotionAction.ActivationActions.CreateMenu)
                            {
                                deductArticles = false;
                            }

                            // The flag chosen above tells DeductItems whether this instance's
                            // items are taken away from the later entry.
                            chkpromo.DeductItems(promo, deductArticles);

                            int usedSoldQuantity, usedReturnedQuantity;
                            decimal soldAmount, returnedAmount;
                            // Instances after j that belong to the same combination are
                            // subtracted, so that j keeps only what the limit still allows.
                            CalculateSamePromoQuantityAmount(validPromotions, promo, j + 1, validPromotions.Count - 1, out usedSoldQuantity,
                                                             out usedReturnedQuantity, out soldAmount, out returnedAmount);

                            int soldQuantity, returnedQuantity;
                            // The later entry's remaining quantity is recomputed with the used
                            // items gone; if it can make no instance at all, it is removed.
                            chkpromo.CalculatePromoQuantity(usedSoldQuantity, usedReturnedQuantity, out soldQuantity, out returnedQuantity);
                            if (soldQuantity == 0 && returnedQuantity == 0)
                            {
                                validPromotions.RemoveAt(j);
                            }
                        }
                        // Only a kept instance moves the index forward.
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
                if (items[j] is IArticle)
                {
                    ((IArticle)items[j]).TmpPromosAmount = null;
                }
                else
                {
                    ((IMenu)items[j]).TmpPromosAmount = null;
                }
            }
        }

        /// <summary>
        /// Writes the effect of one estimated action into the temporary slots of the items it
        /// touched, so later instances price those items lower. Offered items lose their full
        /// price; a DiscountAllArticlesOfPromoted action spreads its discount over the discount's
        /// current items; other actions spread their discount plus amount over the activated items.
        /// In both spreading branches each item gets a share in proportion to its amount, and the
        /// running totals shrink so the last item takes the remainder. Menu-creating actions record
        /// nothing.
        /// </summary>
        private void DistributeTemporaryDiscounts(TmpPromotionAction action)
        {
            if (action.Action.Action != DbPromotionAction.ActivationActions.CreateMenu)
            {

                // Offered items take precedence; the other branches run only when the action has
                // no offered items.
                if (action.OfferedItems != null)
                {
                    foreach (TmpPromoItem item in action.OfferedItems)
                    {
                        if (item.IsArticle)
                        {
                            // Counted and weighed articles are priced the same way as in
                            // EstimateOfferArticles.
                            if (!item.GetArticle().GetIsCountedArticle(BLObj))
                            {
                                // Offered items lose their full price for the offered quantity. A
                                // weighed article uses its total price, and other items use the
                                // unit price.
                                item.PreviousPromosAmount -= item.GetArticle().GetTotalPrice(BLObj) * item.OfferedQuantity * item.ItemSign;
                            }
                            else
                            {
                                item.PreviousPromosAmount -= item.GetArticle().GetUnitPrice(BLObj) * item.OfferedQuantity * item.ItemSign;
                            }
                        }
                        else
                        {
                            // A menu's unit price is its total divided by its quantity.
                            item.PreviousPromosAmount -= item.GetMenu().GetTotalPrice(BLObj) / item.GetMenu().GetQuantity(BLObj) * item.OfferedQuantity * item.ItemSign;
                        }
                    }
                }
                else if (action.Action.Action == DbPromotionAction.ActivationActions.DiscountAllArticles)
                {
                    decimal totalDiscount = action.PromotionDiscount;
                    decimal discountableAmount = 0;
                    // Without a forced discountable amount the divisor stays 0, so every item gets
                    // a share of 0.
                    if (action.Discount.ForcedDiscountableAmount.HasValue)
                    {
                        discountableAmount = action.Discount.ForcedDiscountableAmount.Value;
                    }
                    foreach (IItem item in action.Discount.GetCurrentDiscountedArticles())
                    {
                        IArticle art = item as IArticle;
                        IMenu menu = item as IMenu;
                        if (art != null)
                        {
                            decimal removedDiscount = 0;
                            decimal articleDiscountableAmount = art.GetTotalDiscountedPrice(BLObj);
                            articleDiscountableAmount += art.TmpPromosAmount.GetAllPreviousPromosAmount();
                            if (discountableAmount != 0)
                            {
                                // The total discount is spread in proportion to each item's
                                // amount, and the last item takes the rounding remainder. For
                                // example, 3.00 over amounts of 10 and 20 gives 1.00 and then 2.00
                                // / 20 × 20 = 2.00.
                                removedDiscount = Util.Round((totalDiscount * articleDiscountableAmount) / discountableAmount, _adapter.GetCentFactor());
                            }
                            // The first argument is 1 here, while the activated-items branch
                            // passes the promoted quantity times the factor.
                            art.TmpPromosAmount.SetPreviousPromosAmount(1, removedDiscount,
                                                                        action.Owner.Promotion.ApplyToPromotedArticles);
                            totalDiscount -= removedDiscount;
                            discountableAmount -= articleDiscountableAmount;
                        }
                        else if (menu != null)
                        {
                            decimal removedDiscount = 0;
                            decimal menuDiscountableAmount = menu.GetTotalDiscountedPrice(BLObj);
                            menuDiscountableAmount += menu.TmpPromosAmount.GetAllPreviousPromosAmount();
                            if (discountableAmount != 0)
                            {
                                removedDiscount = Util.Round((totalDiscount * menuDiscountableAmount) / discountableAmount, _adapter.GetCentFactor());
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
                    // Here the discount and the plain promotion amount are spread together.
                    decimal totalDiscount = action.PromotionDiscount + action.PromotionAmount;
                    decimal discountableAmount = 0;
                    foreach (TmpPromoItem item in action.ActivatedItems)
                    {
                        discountableAmount += item.DiscountedAmount + item.PreviousPromosAmount;
                    }
                    // Example with a cent factor of 0.01: 1.00 over amounts 10, 20 and 30 gives
                    // 0.17, then 0.83 × 20 / 50 = 0.33, then 0.50 for the last item, adding up to
                    // 1.00.
                    foreach (TmpPromoItem item in action.ActivatedItems)
                    {
                        decimal removedDiscount = 0;
                        decimal itemDiscountableAmount = item.DiscountedAmount + item.PreviousPromosAmount;
                        if (discountableAmount != 0)
                        {
                            removedDiscount = Util.Round((totalDiscount * itemDiscountableAmount) / discountableAmount, _adapter.GetCentFactor());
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

        /// <summary>
        /// Estimates what a menu-creating action saves. A probe menu is inserted into the
        /// transaction with copies of the promoted articles, its price level is forced and its
        /// price read, and the saving is the menu price against the items' amount, clamped so that
        /// a dearer menu saves nothing. A failed price setup disables the instance. Once pricing
        /// has started, the finally block removes the probe again.
        /// </summary>
        private void EstimateMenuCreation(TmpPromotion promo, TmpPromotionAction action, ITransaction transaction)
        {
            IMenu discMenu;
            if (_transMenusInMemory.ContainsKey(action.Action.ArticleID))
            {
                // A cached probe is reused across instances and permutation trials of one
                // estimation call.
                discMenu = _transMenusInMemory[action.Action.ArticleID];
            }
            else
            {
                // The probe menu is cached per menu ID for one estimation run, so permutations do
                // not rebuild it.
                discMenu = _adapter.CreateTransMenu(transaction, _adapter.GetMenuByID(action.Action.ArticleID), 1);
                _transMenusInMemory.Add(action.Action.ArticleID, discMenu);
            }
            // Set on every use, cached or new, before the menu enters the transaction.
            discMenu.GeneratedAutomatically = true;

            // The menu is inserted into the transaction only to price it, using copies of the
            // articles. The finally block removes it again.
            InsertEmptyMenuInTransactionMovingDistinctArticles(discMenu, transaction, -1, promo, true);

            try
            {
                // A failed price-level propagation disables the instance, but the saving is still
                // computed below.
                if (!transaction.PropagatePricelevel(BLObj, discMenu))
                {
                    promo.ForcedDisabled = true;
                    Trace.Trc("The menu '{0}' has not been created in automatic, because could not force its pricelevel as required.", discMenu.Data.Description);
                }
                // Menus priced from something other than the menu price need a non-zero menu price
                // at the current price level.
                if (discMenu.Data.PriceType != DbMenu.Prices.FromMenuPrice && discMenu.GetMenuPrice(BLObj) == 0)
                {
                    promo.ForcedDisabled = true;

                    Trace.Trc("The menu '{0}' was not created in automatic, because it has not a valid price for the current pricelevel.",
                                discMenu.Data.Description);
                }

                if (promo.Returned)
                {
                    // For a returned instance the amounts are negative, so the saving is the menu
                    // price plus the promoted amount, clamped at zero when positive is wrong.
                    action.PromotionAmount = -(discMenu.GetMenuPrice(BLObj) + promo.PromotedItemsAmount);
                    // Example for a return: a menu price of 10 and a promoted amount of -12 give
                    // -(10 - 12) = 2; a result below 0 becomes 0.
                    if (action.PromotionAmount < 0)
                    {
                        action.PromotionAmount = 0;
                    }
                }
                else
                {
                    // The saving is the menu price minus the price of the separate items. A menu
                    // that costs more than the items gives 0.
                    action.PromotionAmount = discMenu.GetMenuPrice(BLObj) - promo.PromotedItemsAmount;
                    // Example: a menu price of 9 against items worth 12 gives -3; a menu of 14
                    // gives 2, which becomes 0.
                    if (action.PromotionAmount > 0)
                    {
                        action.PromotionAmount = 0;
                    }
                }
                if (action.PromotionAmount == 0)
                {
                    // If the prices applied by the menu are dinamic, consider the minimum plugin amount, otherwise
                    // if there is not any different application of prices the menu turns out utterly useless
                    if (discMenu.Data.PriceType == DbMenu.Prices.FromArticlePrice || discMenu.GetMenuPrice(BLObj) == promo.PromotedItemsAmount)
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
                // Removing the probe leaves the transaction's item list as it was before the
                // estimate.
                transaction.DeleteItem(BLObj, discMenu);
            }
        }

        /// <summary>
        /// Sets the amount that brings the instance's promoted items to the forced total, and marks
        /// every promoted item as activated.
        /// </summary>
        private void EstimateForceAmount(TmpPromotion promo, TmpPromotionAction action)
        {
            decimal usedAmount = Math.Abs(promo.PromotedItemsAmount);
            // A target above the absolute current amount would raise the price, so the action gets
            // no effect.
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
            // All promoted items are activated even when the amount is 0, which ApplyPromotions
            // uses to split the shares.
            action.ActivatedItems.AddRange(promo.PromotedItems);
        }

        /// <summary>
        /// Estimates a cheapest or most expensive item discount. The promoted items are sorted on a
        /// copy, filtered by the action's item group, and FreeArticles units are taken from them in
        /// that order; each chosen unit adds its amount, net or gross depending on the discount
        /// record. Without a discount record the action forces a target price on those units. With
        /// one, a transaction discount is created on the chosen units, capped by the budget left
        /// after earlier instances of the combination, and calculated from the collected amount and
        /// quantity.
        /// </summary>
        private void EstimateDiscountArticles(List<TmpPromotion> validPromotions, int promoIndex, TmpPromotion promo, TmpPromotionAction action, ITransaction transaction)
        {
            decimal usedQuantity = action.Action.FreeArticles;
            decimal discountableAmount = 0;
            decimal discountableQuantity = 0;
            List<DiscountedItem> intermediateDiscountedItems = new List<DiscountedItem>();
            List<TmpPromoItem> intermediateActivatedItems = new List<TmpPromoItem>();
            // A copy, so sorting does not change the order of promo.PromotedItems that later steps
            // read.
            List<TmpPromoItem> tempPromotedItems = new List<TmpPromoItem>(promo.PromotedItems);

            if (action.Action.Action == DbPromotionAction.ActivationActions.DiscountExpensive)
            {
                // Deunited discounts take the most expensive items first, and united discounts
                // take the cheapest first.
                TmpPromoItem.SortItemsByPrice(_adapter, tempPromotedItems, false);
            }
            else
            {
                TmpPromoItem.SortItemsByPrice(_adapter, tempPromotedItems, true);
            }

            // Gross amounts leave earlier discounts out; the flag comes from the action's discount
            // record when one exists.
            bool useGrossAmount = false;
            if (action.Action.DiscountID != 0)
            {
                DbDiscount tmpDiscount = _adapter.GetDiscountByID(action.Action.DiscountID, true);
                if (tmpDiscount != null)
                {
                    useGrossAmount = tmpDiscount.UseGrossAmount;
                }
            }

            foreach (TmpPromoItem item in tempPromotedItems)
            {
                // A group ID of 0 means the action applies to items of every group.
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
                    if (!item.GetArticle().GetIsCountedArticle(BLObj))
                    {
                        // Weighed articles use the line's total price per unit taken, counted ones
                        // the unit price.
                        itemAmount = item.GetArticle().GetTotalPrice(BLObj) * item.ItemSign * usedItemQuantity;
                    }
                    else
                    {
                        itemAmount = item.GetArticle().GetUnitPrice(BLObj) * item.ItemSign * usedItemQuantity;
                    }
                    if (!useGrossAmount)
                    {
                        // Without gross amounts, the item's own discount share and earlier
                        // promotion amounts are added, so the discount is calculated on the net
                        // value.
                        itemAmount += item.ItemSign * (item.GetArticle().Discount / item.GetArticle().GetSafeQuantity(BLObj) * usedItemQuantity)
                                    + item.PreviousPromosAmount * usedItemQuantity;
                    }
                }
                else
                {
                    // Menus use their total divided by their quantity as unit price, and the net
                    // correction below divides their discount the same way.
                    itemAmount = item.GetMenu().GetTotalPrice(BLObj) / item.GetMenu().GetQuantity(BLObj) * item.ItemSign * usedItemQuantity;
                    if (!useGrossAmount)
                    {
                        itemAmount += item.ItemSign * (item.GetMenu().Discount / item.GetMenu().GetQuantity(BLObj) * usedItemQuantity)
                                    + item.PreviousPromosAmount * usedItemQuantity;
                    }
                }
                // The chosen units are recorded in several places: the totals for the discount,
                // FreeQuantity on the item, a signed DiscountedItem and the action's activated
                // list.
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
                // Example: a target of 5 on chosen units worth 8 gives (5 - 8) × 1 = -3, while a
                // target of 10 gives 2, which becomes 0 on a sale.
                if (promo.Returned ? action.PromotionAmount < 0 : action.PromotionAmount > 0)
                {
                    action.PromotionAmount = 0;
                }
                // Only this path sets FreeItems, which ApplyPromotions later uses to spread the
                // amount over the chosen units.
                action.FreeItems = intermediateActivatedItems;
                return;
            }

            int samePromoSoldQuantity, samePromoReturnedQuantity;
            decimal samePromoSoldAmount, samePromoReturnedAmount;
            // Amounts of earlier instances of the same combination define the budget left for the
            // discount below.
            CalculateSamePromoQuantityAmount(validPromotions, promo, 0, promoIndex - 1, out samePromoSoldQuantity, out samePromoReturnedQuantity, out samePromoSoldAmount, out samePromoReturnedAmount);

            DbDiscount discountData = _adapter.GetDiscountByID(action.Action.DiscountID, true);
            if (discountData != null)
            {
                // The record comes fresh from GetDiscountByID, so forcing this flag affects only
                // this estimate.
                discountData.ApplyAfterPromotions = false; // force promotional discounts to be directly applied regardless of the setup in the POS GUI
                // A variable or barcode-valued discount takes its value from the activation that
                // belongs to this instance.
                decimal? manualDiscount = GetManualDiscount(discountData, promo, action, validPromotions, promoIndex, transaction);
                action.Discount = transaction.CreateTransDiscount(BLObj, discountData, intermediateDiscountedItems.ToArray(), true, manualDiscount, null);
                if (action.Discount == null)
                {
                    // If no transaction discount could be created, the action keeps zero amounts
                    // and is not accepted later.
                    return;
                }
            }
            // The owner is a transaction promotion created for the estimate; it is not added to
            // the transaction here.
            action.Discount.Owner = _adapter.CreateTransPromotion(transaction, promo.Promotion);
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
            // The discount is computed from the amount and quantity of the chosen units.
            action.CalculateDiscount(discountableAmount, discountableQuantity);
        }

        /// <summary>
        /// Estimates a cheapest or most expensive free item. The promoted items are sorted on a
        /// copy with FreeArticles passed to the sort, filtered by item group, and units are offered
        /// in that order until FreeArticles is used up; items already reduced by an earlier
        /// promotion are skipped. The offered amount is the negated price of those units, and the
        /// items go to OfferedItems, where ApplyPromotions later sets the causal.
        /// </summary>
        private void EstimateOfferArticles(TmpPromotion promo, TmpPromotionAction action)
        {
            decimal usedQuantity = action.Action.FreeArticles;
            decimal offeredAmount = 0;
            List<TmpPromoItem> intermediateFreeItems = new List<TmpPromoItem>();
            List<TmpPromoItem> tempPromotedItems = new List<TmpPromoItem>(promo.PromotedItems);

            if (action.Action.Action == DbPromotionAction.ActivationActions.OfferCheapest)
            {
                // FreeArticles is passed to the sort as well, unlike in EstimateDiscountArticles.
                TmpPromoItem.SortItemsByPrice(_adapter, tempPromotedItems, true, action.Action.FreeArticles);
            }
            else
            {
                TmpPromoItem.SortItemsByPrice(_adapter, tempPromotedItems, false, action.Action.FreeArticles);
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
                // Example: 2 free units over items with 1 and 3 units take 1 and then 1.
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
                    if (!item.GetArticle().GetIsCountedArticle(BLObj))
                    {
                        offeredAmount -= item.GetArticle().GetTotalPrice(BLObj) * item.ItemSign * usedItemQuantity;
                    }
                    else
                    {
                        offeredAmount -= item.GetArticle().GetUnitPrice(BLObj) * item.ItemSign * usedItemQuantity;
                    }
                }
                else
                {
                    offeredAmount -= item.GetMenu().GetTotalPrice(BLObj) / item.GetMenu().GetQuantity(BLObj) * item.ItemSign * usedItemQuantity;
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
            // The amount is the negated price times the item sign; one unit at 4 with sign 1 gives
            // -4.
            action.PromotionOfferedAmount = offeredAmount;
            // A non-null list, even an empty one, makes DistributeTemporaryDiscounts take its
            // offered-items branch.
            action.OfferedItems = intermediateFreeItems;
        }

        /// <summary>
        /// Estimates a discount on the promoted items or on the whole transaction. Without a
        /// discount record a fixed amount is set. Otherwise the discountable amount and quantity
        /// are collected, either from the transaction's top-level articles, their sub-articles and
        /// menus, or from this instance's promoted items of the action's group. A transaction
        /// discount is then created on them, with a barcode or manual value when one applies, and
        /// capped by the remaining budget. An override record, used for voucher estimates, replaces
        /// the looked-up record.
        /// </summary>
        private void EstimateDiscountPromoted(List<TmpPromotion> validPromotions, int promoIndex, TmpPromotion promo, TmpPromotionAction action, ITransaction transaction, bool allArticles, DbDiscount overrideDiscountData = null)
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
                discountData = _adapter.GetDiscountByID(action.Action.DiscountID, true);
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
                // The transaction's top-level items are scanned directly here rather than the
                // instance's promoted items.
                for (int i = 0; i < transaction.SubItemsCount; i++)
                {
                    IItem transItem = transaction.GetItemAt(i);
                    IArticle art = transaction.GetItemAt(i) as IArticle;
                    IMenu menu = transaction.GetItemAt(i) as IMenu;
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
                            IArticle item = art.GetItemAt(j) as IArticle;
                            if (item != null && !item.ExcludedFromPromotions && !promo.ExcludeArticleOnSecondLevelPromotion(item) && item.Data.DiscountsAllowed)
                            {
                                discountableAmount += GetDiscountedItemAmount(item, discountData.UseGrossAmount);
                                discountableQuantity += item.GetSafeQuantity(BLObj);
                                // A null quantity lets the discount cover the whole line.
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
                        discountableQuantity += art.GetSafeQuantity(BLObj);
                    }
                    else if (menu != null && !menu.ExcludedFromPromotions && !promo.ExcludeMenuOnSecondLevelPromotion(menu)
                        && menu.Data.DiscountsAllowed && (promo.Promotion.ApplyToDiscountedArticles || menu.Discount == 0))
                    {
                        // Menus need discounts allowed and, unless the promotion accepts
                        // discounted items, no existing discount.
                        discountableAmount += GetDiscountedItemAmount(menu, discountData.UseGrossAmount);
                        discountableQuantity += menu.GetQuantity(BLObj);
                    }
                    else
                    {
                        // Other item types add nothing and get no DiscountedItem entry.
                        continue;
                    }
                    discountedItems.Add(new DiscountedItem(transItem.ID, null));
                }
                // On this path every promoted item counts as activated, whether or not it is
                // discounted.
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
                    // ItemAmount is the item's base amount for this instance.
                    decimal itemAmount = item.ItemAmount;
                    if (item.UseWeight && !WeightInvariantDiscount)
                    {
                        itemAmount *= Math.Abs(item.Quantity);
                    }
                    if (!discountData.UseGrossAmount)
                    {
                        if (item.IsArticle)
                        {
                            // The net correction adds the item's discount per unit times the
                            // promoted quantity, signed by the instance, plus the earlier
                            // promotion amounts over the slots this item covers.
                            itemAmount += (item.GetArticle().GetDiscount(false) / item.GetArticle().GetSafeQuantity(BLObj)) * item.PromotionQuantity * (promo.Returned ? -1 : 1)
                                + item.GetPreviousPromosAmountOverMultipleSlots(item.PromotionQuantity * item.ItemFactor);
                        }
                        else
                        {
                            itemAmount += (item.GetMenu().Discount / item.GetMenu().GetQuantity(BLObj)) * item.PromotionQuantity * (promo.Returned ? -1 : 1)
                                + item.GetPreviousPromosAmountOverMultipleSlots(item.PromotionQuantity * item.ItemFactor);
                        }
                    }
                    // Items that end at 0 are left out, so they are neither discounted nor
                    // activated.
                    if (itemAmount != 0)
                    {
                        discountableAmount += itemAmount;
                        discountableQuantity += item.PromotionQuantity;
                        // The discounted quantity is the promoted quantity times the factor,
                        // signed like the item.
                        discountedItems.Add(new DiscountedItem(item.Item.ID, item.PromotionQuantity * item.ItemFactor * item.ItemSign));
                        action.ActivatedItems.Add(item);
                    }
                }
            }

            // With nothing to discount, the action keeps zero amounts.
            if (discountedItems.Count == 0)
            {
                return;
            }

            int samePromoSoldQuantity, samePromoReturnedQuantity;
            decimal samePromoSoldAmount, samePromoReturnedAmount;
            CalculateSamePromoQuantityAmount(validPromotions, promo, 0, promoIndex - 1, out samePromoSoldQuantity, out samePromoReturnedQuantity, out samePromoSoldAmount, out samePromoReturnedAmount);

            // The override record is reused when given; otherwise a fresh record is fetched, so
            // the changes below apply to this estimate.
            DbDiscount newDiscount = overrideDiscountData ?? _adapter.GetDiscountByID(action.Action.DiscountID, true);
            if (newDiscount != null)
            {
                newDiscount.ApplyAfterPromotions = false; // force promotional discounts to be directly applied regardless of the setup in the POS GUI
                decimal? manualDiscount = GetManualDiscount(newDiscount, promo, action, validPromotions, promoIndex, transaction);
                DbDiscountValue[] cachedDiscountValues = null;
                // Cached values from an override record are passed on unchanged.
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
                    newDiscount.Type = DbDiscount.DiscountType.AmountDiscount;
                    // A single cached value carries the barcode amount.
                    cachedDiscountValues = new DbDiscountValue[1];
                    cachedDiscountValues[0] = new DbDiscountValue()
                    {
                        DiscountID = newDiscount.ID,
                        Discount = manualDiscount.Value,
                        Threshold = 9999999999999m
                    };
                }

                // The cached values, when given, take the place of the record's own value table.
                action.Discount = transaction.CreateTransDiscount(BLObj, newDiscount, discountedItems.ToArray(), true,
                                                                        manualDiscount, cachedDiscountValues);
            }

            if (action.Discount == null)
            {
                return;
            }
            // The owner is a transaction promotion made for this estimate and is not added to the
            // transaction here.
            action.Discount.Owner = _adapter.CreateTransPromotion(transaction, promo.Promotion);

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

            // The discount is calculated from the collected amount and quantity.
            action.CalculateDiscount(discountableAmount, discountableQuantity);
        }

        /// <summary>
        /// Returns the value an activation gives for a variable discount or a barcode-valued
        /// discount, or null when neither applies. The activations of this promotion are narrowed
        /// to the one that belongs to the current instance: earlier activable instances of the same
        /// promotion are counted and divided by the instances each activation allows. The value is
        /// read from that activation for this action's ID, and 0 is returned when no activation
        /// remains.
        /// </summary>
        private decimal? GetManualDiscount(DbDiscount discount, TmpPromotion promo, TmpPromotionAction action, List<TmpPromotion> validPromotions, int promoIndex, ITransaction transaction)
        {
            if (!discount.IsVariable
                && !(promo.Promotion.ActivationMode == DbPromotion.ActivationModes.Barcode
                    && promo.Promotion.GenerateVariableBarcode && promo.Promotion.DiscountInBarcode))
            {
                return null;
            }

            // A fresh list per call, newest first, narrowed to this promotion below.
            List<IManualPromotion> manualPromotions = GetManualPromotions(transaction, false);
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
            // Only activable instances before this one count, so removed or failed instances do
            // not use up an activation.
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
                // The activation stores its value per action, so the action ID selects it.
                manualDiscountValue = manualPromotions[manualPromotions.Count - 1].GetManualDiscount(action.Action.ID);
            }
            // 0 rather than null is returned when a value was expected but no activation is left.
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
        private decimal GetDiscountedItemAmount(IItem item, bool useGrossAmount)
        {
            // The net amount adds the item's Discount and, while slots exist, its earlier
            // promotion amounts to the total price; the gross amount is the total price alone.
            if (item is IArticle)
            {
                IArticle article = (IArticle)item;
                decimal itemAmount = article.GetTotalPrice(BLObj);
                if (!useGrossAmount)
                {
                    itemAmount += article.Discount;
                    // TmpPromosAmount is null once EstimatePromotions has cleared it, and then
                    // only the discount is added.
                    if (article.TmpPromosAmount != null)
                    {
                        itemAmount += article.TmpPromosAmount.GetAllPreviousPromosAmount();
                    }
                }
                return itemAmount;
            }
            if (item is IMenu)
            {
                IMenu menu = (IMenu)item;
                decimal menuAmount = menu.GetTotalPrice(BLObj);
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
            // Only articles and menus are supported; other item types throw.
            throw new ApplicationException(String.Format("Item type {0} not supported by GetDiscountedItemAmount method", item.ItemType));
        }

        /// <summary>
        /// Returns the activation barcode data of the manual barcode activation matching the promotion instance.
        /// </summary>
        private void GetActivationBarcode(TmpPromotion promo, List<TmpPromotion> validPromotions, ITransaction transaction, out string activationBarcode, out string activationVariableBarcode, out DbPromotionBarcode activationBarcodeRecord)
        {
            // Empty strings and a null record are the results for non-barcode promotions and for
            // instances without a matching activation.
            activationBarcode = "";
            activationVariableBarcode = "";
            activationBarcodeRecord = null;
            if (promo.Promotion.ActivationMode != DbPromotion.ActivationModes.Barcode)
            {
                return;
            }

            // Only activations that carry a barcode are considered, unlike GetManualDiscount,
            // which looks at every activation.
            List<IManualPromotion> manualPromotions = GetManualPromotions(transaction, true);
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

            // Example: with 2 instances per activation, the third activable instance finds 2
            // earlier ones, so 2 / 2 = 1 drops the oldest activation and takes the next one.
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
                // The last remaining entry is the oldest activation not yet used up by earlier
                // instances.
                activationBarcode = manualPromotions[manualPromotions.Count - 1].ActivationBarcode;
                activationVariableBarcode = manualPromotions[manualPromotions.Count - 1].ActivationVariableBarcode;
                activationBarcodeRecord = manualPromotions[manualPromotions.Count - 1].ActivationBarcodeRecord;
            }
        }

        /// <summary>
        /// Estimates an action that adds an article. A probe article is created but not inserted,
        /// its quantity set to FreeArticles with the instance's sign, and the amount is the
        /// configured price minus the article's total price and the totals of its automatic
        /// additions. A zero result gets a 0.01 plug-in amount so the instance stays activable.
        /// Empty or opposite-signed promoted amounts, unknown articles, weighed articles and
        /// articles without a price or default unit leave the action without an amount.
        /// </summary>
        private void EstimateSellArticle(TmpPromotion promo, TmpPromotionAction action, ITransaction transaction)
        {
            if (promo.PromotedItems.Count == 0)
            {
                action.PromotionAmount = 0;
                return;
            }

            decimal sign = promo.Returned ? -1 : 1;
            // A sale needs a non-negative promoted amount, a return a non-positive one.
            if (promo.PromotedItemsAmount * sign < 0)
            {
                action.PromotionAmount = 0;
                return;
            }

            string articleCode = _adapter.GetArticleCodeByID(action.Action.ArticleID);
            if (articleCode == null)
            {
                action.PromotionAmount = 0;
                return;
            }

            DbArticle article;
            DbPrice[] prices;
            _adapter.GetArticleAndPricesByCode(transaction, articleCode, out article, out prices);

            IArticle newArticle = _adapter.CreateTransArticle(transaction, article, prices);
            // Weighed articles and articles priced at decimal.MaxValue return without setting any
            // amount.
            if (!newArticle.GetIsCountedArticle(BLObj) || newArticle.GetUnitPrice(BLObj) == decimal.MaxValue)
            {
                return;
            }

            if (action.Action.FreeArticles == 0)
            {
                // The 1 is written into the action record, so the SellArticle step in
                // ApplyPromotions reads 1 as well.
                action.Action.FreeArticles = 1;
            }
            newArticle.SetQuantity(BLObj, action.Action.FreeArticles * sign);
            newArticle.AssignUOM(BLObj, null, true);
            // An article in a unit group needs a default unit; without one the action gets no
            // amount.
            if (newArticle.Data.UOMGroupID != 0 && newArticle.UOM == null)
            {
                Trace.Trc("Article default UOM is missing, the article can not be added. Article {0} - {1}", newArticle.Data.Code, newArticle.Data.Description);
                return;
            }

            // Example: a promoted price of 1.00 for an article totalling 3.00 gives 1 - 3 = -2.00
            // on a sale.
            action.PromotionAmount = action.Action.PromotedAmount * sign - newArticle.GetTotalPrice(BLObj);
            foreach (IArticle subArticle in newArticle.GetArticles(false))
            {
                if (subArticle.Data.IsAutomaticAddition)
                {
                    action.PromotionAmount -= subArticle.GetTotalPrice(BLObj);
                }
            }
            // The probe's own total, kept apart from the amount saved.
            action.PromotionAutomaticAmount = newArticle.GetTotalPrice(BLObj);

            if (action.PromotionAmount == 0 && action.PluginAmount == 0)
            {
                action.PluginAmount = 0.01M;
            }

        }

        /// <summary>
        /// Merges instances that ended up equal, so the transaction gets one promotion line with a
        /// quantity instead of repeated lines. Entries are visited from the end; each is compared
        /// with the earlier entries, and the first equal one absorbs its quantity, item quantities
        /// and actions before the later entry is removed. Equal means the same promotion and, per
        /// position, the same item IDs, or for menu-generating promotions the same item price
        /// levels.
        /// </summary>
        private void JoinPromotions(List<TmpPromotion> validPromotions)
        {
            for (int i = validPromotions.Count - 1; i > 0; i--)
            {
                TmpPromotion promo = validPromotions[i];

                bool allowComparison = promo.Promotion.IsGenerateMenuPromotion;
                // The join loop below runs only while the flag is false; it starts true for
                // menu-generating promotions, so those are joined only when the plug-in returns
                // false.
                allowComparison = _notifier.BeforeJoinPromotion(validPromotions, promo, allowComparison);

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
                                // An instance that builds a menu listed in
                                // MenusSubjectToOfferPromotion is kept apart from the others.
                                promosAreEqual = !MenusSubjectToOfferPromotion.Contains(promo.Actions[0].Action.ArticleID);

                                //if promotions are equal we should compare their items
                                if (promosAreEqual)
                                {
                                    // Items are compared by position, so the same items in another
                                    // order count as different.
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
                                                if (promo.PromotedItems[s].GetArticle().GetPricelevelID(BLObj) != compare.PromotedItems[s].GetArticle().GetPricelevelID(BLObj))
                                                {
                                                    promosAreEqual = false;
                                                }
                                            }
                                            else
                                            {
                                                if (promo.PromotedItems[s].GetMenu().GetPricelevelID(BLObj) != compare.PromotedItems[s].GetMenu().GetPricelevelID(BLObj))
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
                                        // Ordinary promotions require the same item ID at every
                                        // position.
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
                            // Example: two instances of quantity 1 become one of quantity 2.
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
                                            // Quantities of the same article are added; new
                                            // articles are appended, so the menu can use distinct
                                            // article instances.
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
                                    // Items are aligned by position, which the equality test above
                                    // has checked.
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
                                            // Discount actions merge when they use the same
                                            // discount record, the same number of activated items
                                            // and the same unit discount.
                                            if (compareAction.Discount.Data.ID == promoAction.Discount.Data.ID
                                                 && compareAction.ActivatedItems.Count == promoAction.ActivatedItems.Count
                                                 && compareAction.Discount.UnitDiscount == promoAction.Discount.UnitDiscount)
                                            {
                                                // The merged discount takes the summed quantity and
                                                // forced totals, and its unit discount is fixed to
                                                // the merged one's value.
                                                compareAction.Discount.SetQuantity(BLObj, compareAction.Discount.Quantity + promoAction.Discount.Quantity);
                                                compareAction.Discount.ForcedDiscountableAmount += promoAction.Discount.ForcedDiscountableAmount;
                                                compareAction.Discount.ForcedDiscountableQuantity += promoAction.Discount.ForcedDiscountableQuantity;
                                                compareAction.Discount.ForcedUnitDiscount = promoAction.Discount.UnitDiscount;
                                                // Each discounted item of the surviving discount
                                                // adds the quantity of the first matching item of
                                                // the merged one.
                                                foreach (DiscountedItem promoDiscountedItem in compareAction.Discount.DiscountedItems)
                                                {
                                                    foreach (DiscountedItem promoActionDiscountedItem in promoAction.Discount.DiscountedItems)
                                                    {
                                                        if (promoDiscountedItem.ItemID == promoActionDiscountedItem.ItemID)
                                                        {

                                                            // Quantities equal to decimal.MaxValue are left
                                                            // unchanged.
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
                                                _notifier.JoiningPromotionActions(promo, compare, promoAction, compareAction);
                                            }
                                        }
                                    }
                                }
                                else if (promoAction.Discount == null && (promoAction.PromotionAmount != 0 || promoAction.PluginAmount != 0) && promoAction.ActivatedItems != null)
                                {
                                    // Amount-only actions merge when their activated items are the
                                    // same objects in the same order.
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
                                                    _notifier.JoiningPromotionActions(promo, compare, promoAction, compareAction);
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (promoAction.FreeItems != null)
                                {
                                    // Free-item actions merge when their free items are the same
                                    // objects in order; free quantities and amounts are then
                                    // added.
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
                                                    }
                                                    compareAction.PromotionAmount += promoAction.PromotionAmount;
                                                    actionIsMerged = true;
                                                    _notifier.JoiningPromotionActions(promo, compare, promoAction, compareAction);
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (promoAction.Action.Action == DbPromotionAction.ActivationActions.CreateMenu)
                                {
                                    // A menu-creating action reaching this branch is not copied;
                                    // the earlier instance's action stays and covers the combined
                                    // quantity.
                                    actionIsMerged = true;
                                }

                                if (!actionIsMerged)
                                {
                                    // Actions without a counterpart are appended to the surviving
                                    // instance.
                                    compare.Actions.Add(promoAction);
                                }

                            }
                            // The later instance is removed and the search for it ends.
                            validPromotions.RemoveAt(i);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the estimated instances into the transaction. Temporary discount values are
        /// cleared, then each instance with actions becomes a transaction promotion carrying its
        /// totals, activation barcode and operator data. Promoted items get promotion values with
        /// their share of the rounded fixed amount, discount actions are added to the promotion,
        /// and lines are split so discounts and causals cover only promoted units. Sold articles,
        /// texts, vouchers and generated menus are added, and the promotion is attached under a
        /// single item or to the transaction with a legend letter.
        /// </summary>
        private void ApplyPromotions(List<TmpPromotion> validPromotions, ITransaction transaction)
        {
            // The character used to refer to the legend
            char legendCounter = 'a';

            // All instances of one call come from one level, because CheckWhoAndWhen filtered by
            // the level flag, so the first entry tells which values to clear.
            bool secondLevelPromotions = false;
            if (validPromotions.Count > 0)
            {
                secondLevelPromotions = validPromotions[0].Promotion.SecondLevelPromotion;
            }
            foreach (IArticle art in transaction.GetArticles(true))
            {
                // Remove the previous (temporary) discount values assigned by the promotion calculations
                art.ClearDiscountValues(true, secondLevelPromotions);
            }

            foreach (IMenu menu in transaction.GetMenus(false))
            {
                // Remove the previous (temporary) discount values assigned by the promotion calculations
                menu.ClearDiscountValues(true, secondLevelPromotions);
            }

            foreach (TmpPromotion tmpPromo in validPromotions)
            {
                // Instances without accepted actions produce no promotion line.
                if (tmpPromo.Actions.Count == 0)
                {
                    continue;
                }

                _adapter.CheckItemMultiLanguage(tmpPromo.Promotion);
                IPromotion promo = _adapter.CreateTransPromotion(transaction, tmpPromo.Promotion);
                // Automatic entry is recorded even for manually activated promotions.
                promo.Entered = EnterAutomatic;
                promo.Amount = tmpPromo.Amount;
                promo.Quantity = tmpPromo.Quantity;
                promo.Discount = tmpPromo.Discount;
                promo.PromotedItemsAmount = tmpPromo.PromotedItemsAmount;
                promo.OfferedAmount = tmpPromo.OfferedAmount;
                promo.AutomaticAmount = tmpPromo.AutomaticAmount;
                string activationBarcode;
                string activationVariableBarcode;
                DbPromotionBarcode activationBarcodeRecord;
                // The barcode belongs to the activation whose discount this instance used, chosen
                // by the same counting as in GetManualDiscount.
                GetActivationBarcode(tmpPromo, validPromotions, transaction, out activationBarcode, out activationVariableBarcode, out activationBarcodeRecord);
                promo.ActivationBarcode = activationBarcode;
                promo.ActivationVariableBarcode = activationVariableBarcode;
                promo.ActivationBarcodeRecord = activationBarcodeRecord;
                promo.OperatorID = tmpPromo.OperatorId;
                promo.SupervisorID = tmpPromo.SupervisorId;
                promo.Timestamp = tmpPromo.Timestamp;
                List<TmpPromoItem> eventuallyUsedItems = new List<TmpPromoItem>();
                List<TmpPromoItem> activatedItems = new List<TmpPromoItem>();
                List<TmpPromoItem> otherItems = new List<TmpPromoItem>();
                foreach (TmpPromoItem item in tmpPromo.PromotedItems)
                {
                    // Each item ID is listed once, even when several promoted entries point at it.
                    if (item.Item != null && !promo.PromotedItems.Contains(item.Item.ID))
                    {
                        promo.PromotedItems.Add(item.Item.ID);
                    }

                    bool used = false;
                    foreach (TmpPromotionAction action in tmpPromo.Actions)
                    {
                        // An action with no activated items treats every promoted item as
                        // activated.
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
                    // Absolute amounts, so returns are weighted like sales.
                    activatedAmounts += Math.Abs(item.ItemAmount);
                }

                //Required to avoid that rounding mistakes lead to wrong promotion amounts
                decimal fixedAmount = 0;
                // Free-item, sell-article and menu-creation amounts are handled by their own
                // steps, so they stay out of the fixed amount.
                foreach (TmpPromotionAction action in tmpPromo.Actions)
                {
                    if (action.FreeItems == null && action.Action.Action != DbPromotionAction.ActivationActions.SellArticle
                            && action.Action.Action != DbPromotionAction.ActivationActions.CreateMenu)
                    {
                        fixedAmount += action.PromotionAmount;
                    }
                }
                // The sum is rounded once before being spread, so the item shares add up to the
                // rounded value.
                fixedAmount = _adapter.Round(fixedAmount);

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

                    // Example: -3.00 over items of 10 and 20 gives -1.00, then -2.00 × 20 / 20 =
                    // -2.00.
                    activatedAmounts -= amount;
                    fixedAmount -= discount;
                    // The promotion value records the share, the promoted quantity and the free
                    // quantity of the item.
                    item.PromotionValues.Add(new PromotionValue(promo, discount, item.PromotionQuantity, item.FreeQuantity));
                }

                foreach (TmpPromoItem item in otherItems)
                {
                    // Items that were not activated still get a promotion value, with a null
                    // amount.
                    item.PromotionValues.Add(new PromotionValue(promo, null, item.PromotionQuantity, item.FreeQuantity));
                }
                bool AddArticle = false;
                foreach (TmpPromotionAction action in tmpPromo.Actions)
                {
                    if (action.Discount != null)
                    {
                        _adapter.CheckItemMultiLanguage(action.Discount.Data);
                        // For instances with a quantity other than 1, the discount takes the
                        // instance count as its quantity and keeps its unit discount fixed.
                        if (promo.Quantity != 1)
                        {
                            action.Discount.SetQuantity(BLObj, promo.Quantity);
                            action.Discount.ForcedUnitDiscount = action.Discount.UnitDiscount;
                        }
                        // The discount becomes a sub-item of the promotion line.
                        promo.AddItem(BLObj, action.Discount);
                        action.Discount.Entered = EnterPromotion;
                    }

                    if (!tmpPromo.Promotion.UseSimpleActions) // NON usa le azioni semplici
                    {
                        // Lines are split only for actions that change a price: any discount, or a
                        // price action with a non-zero amount.
                        if (action.Discount != null || ((action.Action.Action == DbPromotionAction.ActivationActions.ForceAmount
                            || action.Action.Action == DbPromotionAction.ActivationActions.DiscountCheapest
                            || action.Action.Action == DbPromotionAction.ActivationActions.DiscountExpensive
                            || action.Action.Action == DbPromotionAction.ActivationActions.DiscountPromotedArticles) && action.PromotionAmount != 0))
                        {
                            for (int j = 0; j < otherItems.Count; j++)
                            {
                                TmpPromoItem item = otherItems[j];
                                if (item.IsArticle)
                                {
                                    IArticle art = item.GetArticle();
                                    // Only whole, keyboard-entered counted articles are split. The
                                    // part not used by the promotion moves to a new line, so the
                                    // discount affects only the promoted units. For example, a
                                    // line of 5 where 2 are promoted leaves 2 and adds a new line
                                    // of 3.
                                    if (art.Entered == EnterManually
                                        && art.GetIsCountedArticle(BLObj)
                                        && (art.GetQuantity(BLObj) % 1) == 0
                                        && (Util.Round(item.PromotionQuantity * item.ItemFactor, 0.01M) % 1) == 0
                                        && art.GetQuantity(BLObj) * item.ItemSign > Util.Round(item.PromotionQuantity * item.ItemFactor, 0.01M))
                                    {
                                        // restQuantity is the part outside the promotion.
                                        // SplitArticle leaves it on the existing line, and the
                                        // inserted copy keeps the promoted units; a line of 5 with
                                        // 2 promoted keeps 3 and adds a line of 2.
                                        decimal restQuantity = art.GetQuantity(BLObj) - Util.Round(item.PromotionQuantity * item.ItemFactor, 0.01M) * item.ItemSign;
                                        art = (IArticle)item.GetArticle().GetACopy(BLObj, true);
                                        SplitArticle(restQuantity, item.GetArticle(), art, action);
                                        // The existing line now lies outside the promotion, so its
                                        // promotion values are dropped; the copy keeps them.
                                        item.GetArticle().PromotionValues.Clear();

                                        transaction.InsertItem(BLObj, transaction.GetIndexOf(item.GetArticle()) + 1, art);
                                        // The promoted entry now points at the copy, which carries
                                        // the promoted units.
                                        otherItems[j].Item = art;
                                    }
                                }
                            }

                            for (int j = 0; j < action.ActivatedItems.Count; j++)
                            {
                                TmpPromoItem item = action.ActivatedItems[j];
                                if (item.IsArticle)
                                {
                                    IArticle art = item.GetArticle();
                                    if (art.Entered == EnterManually
                                        && art.GetIsCountedArticle(BLObj)
                                        && (art.GetQuantity(BLObj) % 1) == 0
                                        && (Util.Round(item.PromotionQuantity * item.ItemFactor, 0.01M) % 1) == 0)
                                    {
                                        // Starts with this action's own claim; claims of other
                                        // instances on the same line are added below.
                                        decimal promotionQuantitySum = Math.Abs(Util.Round(item.PromotionQuantity * item.ItemFactor, 0.01M));
                                        // The article is not split if other promotions together
                                        // already claim more than its quantity. Splitting would
                                        // then take units that those promotions count on.
                                        for (int x = 0; x < validPromotions.Count && promotionQuantitySum <= Math.Abs(art.GetQuantity(BLObj)); x++)
                                        {
                                            TmpPromotion checkPromo = validPromotions[x];
                                            if (!ReferenceEquals(checkPromo, tmpPromo))
                                            {
                                                for (int y = 0; y < checkPromo.Actions.Count && promotionQuantitySum <= Math.Abs(art.GetQuantity(BLObj)); y++)
                                                {
                                                    foreach (TmpPromoItem checkItem in checkPromo.Actions[y].ActivatedItems)
                                                    {
                                                        if (checkItem.IsArticle && ReferenceEquals(checkItem.GetArticle(), art))
                                                        {
                                                            promotionQuantitySum += Math.Abs(Util.Round(checkItem.PromotionQuantity * checkItem.ItemFactor, 0.01M));
                                                            if (promotionQuantitySum > Math.Abs(art.GetQuantity(BLObj)))
                                                            {
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        if (promotionQuantitySum > Math.Abs(art.GetQuantity(BLObj)))
                                        {
                                            continue;
                                        }
                                        // A line claimed entirely by this instance is not split.
                                        if (art.GetQuantity(BLObj) * item.ItemSign > Util.Round(item.PromotionQuantity * item.ItemFactor, 0.01M))
                                        {
                                            decimal restQuantity = art.GetQuantity(BLObj) - Util.Round(item.PromotionQuantity * item.ItemFactor, 0.01M) * item.ItemSign;
                                            art = (IArticle)item.GetArticle().GetACopy(BLObj, true);
                                            SplitArticle(restQuantity, item.GetArticle(), art, action);
                                            item.GetArticle().PromotionValues.Clear();
                                            foreach (IArticle sub in item.GetArticle().GetArticles(true))
                                            {
                                                for (int k = j + 1; k < action.ActivatedItems.Count; k++)
                                                {
                                                    // After a split, later activated entries that
                                                    // pointed at sub-articles of the original are moved
                                                    // to the matching sub-articles of the copy.
                                                    if (action.ActivatedItems[k].GetArticle().ID == sub.ID)
                                                    {
                                                        IArticle subInArt = art.GetItemAt(item.GetArticle().GetIndexOf(sub)) as IArticle;
                                                        // WARNING: The subitems of art will have a NEW ID, instead the subitems at item.GetArticle() will maintain their original id!!
                                                        if (subInArt != null && subInArt.Data.ID == sub.Data.ID)
                                                        {
                                                            action.ActivatedItems[k].Item = art.GetItemAt(item.GetArticle().GetIndexOf(sub)) as IArticle;
                                                        }
                                                    }
                                                }
                                            }
                                            transaction.InsertItem(BLObj, transaction.GetIndexOf(item.GetArticle()) + 1, art);
                                            // The activated entry now points at the copy that
                                            // holds the promoted units.
                                            action.ActivatedItems[j].Item = art;
                                        }
                                    }
                                }
                            }

                        }
                    }

                    if (action.FreeItems != null)
                    {
                        // The two variables are reused: activatedAmounts holds the amount left to
                        // spread and fixedAmount the free-item total still to cover.
                        activatedAmounts = action.PromotionAmount;
                        fixedAmount = 0;
                        foreach (TmpPromoItem item in action.FreeItems)
                        {
                            // Example: -3.00 over free items of 2 and 4 gives -1.00, then -2.00 ×
                            // 4 / 4 = -2.00.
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
                                // Only this promotion's values that already have an amount receive
                                // the share; values created with a null amount are skipped.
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
                            // Zero when no operator is available.
                            int replacementOperatorId = 0;
                            if (_adapter.IsCurrentOperatorAvailable())
                            {
                                replacementOperatorId = _adapter.GetCurrentOperatorID();
                            }
                            DbArticleCausal causalData = _adapter.GetArticleCausalByID(action.Action.ArticleCausalID);
                            // Without a causal record the offer keeps its amount, but no line gets
                            // a causal.
                            if (causalData != null)
                            {
                                IItem ti = item.Item;
                                // Only items entered by hand or by a drink dispenser get the
                                // causal.
                                if (ti.Entered == EnterManually || ti.Entered == EnterDrinkDispenser)
                                {
                                    // Weighed articles skip the whole-unit test and the split, and
                                    // get the causal directly.
                                    if (!item.IsArticle || item.GetArticle().GetIsCountedArticle(BLObj))
                                    {
                                        //if like 2.5x "Kaffee soluble" gets offered, the causal is not applied
                                        decimal quantity = (item.IsArticle ? item.GetArticle().GetQuantity(BLObj) : item.GetMenu().GetQuantity(BLObj));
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
                                            IArticle originalArt = item.GetArticle();
                                            // The existing line keeps the part that is not
                                            // offered; 3 units with 1 offered keep 2 there, and
                                            // the copy holds 1 and gets the causal.
                                            decimal originalQuantity = originalArt.GetQuantity(BLObj) - item.OfferedQuantity * item.ItemSign;
                                            originalArt = (IArticle)item.GetArticle().GetACopy(BLObj, true);
                                            SplitArticle(originalQuantity, item.GetArticle(), originalArt, action);
                                            foreach (PromotionValue splitValue in item.PromotionValues)
                                            {
                                                if (splitValue.TransPromotionItemID == promo.ID)
                                                {
                                                    // The line that keeps the rest records the rest as
                                                    // its quantity for this promotion.
                                                    splitValue.Quantity = originalQuantity;
                                                }
                                            }
                                            foreach (PromotionValue splitValue in originalArt.PromotionValues)
                                            {
                                                if (splitValue.TransPromotionItemID == promo.ID)
                                                {
                                                    // The copy records the offered units for this
                                                    // promotion.
                                                    splitValue.Quantity = item.OfferedQuantity * item.ItemSign;
                                                }
                                            }
                                            foreach (IArticle sub in item.GetArticle().GetArticles(true))
                                            {
                                                for (int k = j + 1; k < action.OfferedItems.Count; k++)
                                                {
                                                    if (action.OfferedItems[k].Item.ID == sub.ID)
                                                    {
                                                        IArticle subInArt = originalArt.GetItemAt(item.Item.GetIndexOf(sub)) as IArticle;
                                                        // WARNING: The subitems of art will have a NEW ID, instead the subitems at item.GetArticle() will maintain their original id!!
                                                        if (subInArt != null && subInArt.Data.ID == sub.Data.ID)
                                                        {
                                                            action.OfferedItems[k].Item = originalArt.GetItemAt(item.Item.GetIndexOf(sub)) as IArticle;
                                                        }
                                                    }
                                                }
                                            }
                                            transaction.InsertItem(BLObj, transaction.GetIndexOf(item.Item) + 1, originalArt);
                                            // The offered entry now points at the copy, so the
                                            // causal below goes on the offered units.
                                            action.OfferedItems[j].Item = originalArt;
                                        }
                                        //end of split section
                                    }

                                    // Sets causal reference to promotion
                                    ArticleCausalData causalDataNew = new ArticleCausalData(causalData, replacementOperatorId);
                                    // The promotion ID ties the causal to this promotion;
                                    // RemovePromotions clears only causals with a promotion ID.
                                    causalDataNew.PromotionID = promo.ID;
                                    if (item.IsArticle)
                                    {
                                        item.GetArticle().SetArticleCausal(BLObj, causalDataNew);
                                    }
                                    else
                                    {
                                        item.GetMenu().SetArticleCausal(BLObj, causalDataNew);
                                    }
                                }
                            }
                        }
                    }

                    switch (action.Action.Action)
                    {
                        case DbPromotionAction.ActivationActions.PrintBarcodeVoucher:
                            if (!tmpPromo.Returned)
                            {
                                // Vouchers go out only for sales, with the value estimated
                                // earlier.
                                promo.AddVoucherPromotion(action.Action.VoucherPromotionID, action.Action.PromotionText, action.Action.PromoPictureID, action.VoucherPromotionValue);
                            }
                            break;
                        case DbPromotionAction.ActivationActions.PrintText:
                            promo.AddPromotionText(action.Action.PromotionText);
                            break;
                        case DbPromotionAction.ActivationActions.SellArticle:
                            // An added article keeps the promotion off a single item and sends it
                            // to the transaction with a legend.
                            AddArticle = true;
                            DbArticle article;
                            DbPrice[] prices;
                            _adapter.GetArticleAndPricesByCode(transaction, action.Action.ArticleID, out article, out prices);
                            IArticle newArticle = _adapter.CreateTransArticle(promo, article, prices);
                            newArticle.Entered = EnterPromotion;
                            // The added quantity is per instance, and joined instances multiply
                            // it. It is negated for returns.
                            newArticle.SetQuantity(BLObj, action.Action.FreeArticles * tmpPromo.Quantity);
                            if (tmpPromo.Returned)
                            {
                                newArticle.SetQuantity(BLObj, -newArticle.GetQuantity(BLObj));
                            }
                            newArticle.AssignUOM(BLObj, null, true);

                            // The added article carries the estimated amount as its promotion
                            // value, with zero free quantity.
                            newArticle.PromotionValues.Add(new PromotionValue(promo, action.PromotionAmount, newArticle.GetQuantity(BLObj), 0));
                            promo.AddItem(BLObj, newArticle);
                            // ShowPromotionAddedArticles returns early unless this flag is set.
                            transaction.ArticlesAddedByPromotions = true;
                            break;
                        case DbPromotionAction.ActivationActions.CreateMenu:
                            // The menu is built now from the real articles, unlike the probe used
                            // during estimation.
                            GenerateMenu(tmpPromo, action, transaction);
                            break;
                    }
                    // Adding the action's items lets the single-item test below count them.
                    activatedItems.AddRange(action.ActivatedItems);
                    if (action.SimpleAction != null)
                    {
                        if (promo.SimpleActions == null)
                        {
                            promo.SimpleActions = new List<DbPromotionSimpleAction>();
                        }
                        // The simple actions used are kept on the promotion line.
                        promo.SimpleActions.Add(action.SimpleAction);
                    }
                }

                // Menu-generating promotions get no promotion line here; their result is the
                // generated menu.
                if (!promo.Data.IsGenerateMenuPromotion)
                {
                    TmpPromoItem offerItem = null;
                    // A promotion tied to one item is attached under that item. Otherwise it goes
                    // to the transaction with the next legend letter, which the receipt uses to
                    // mark the items it covers.
                    if (tmpPromo.PromotedItems.Count == 1 && tmpPromo.Promotion.SingleItem && !AddArticle)
                    {
                        // Check that the item is not a subsidy, but a normal item (avoids subsidy + promotion crash)
                        if (!(tmpPromo.PromotedItems[0].Item.Owner is ISubsidy))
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
                        offerItem.Item.AddItem(BLObj, promo);
                    }
                    else
                    {
                        // The counter restarts at 'a' on each call, so letters are unique only
                        // within one level and seat run.
                        promo.LegendChar = legendCounter.ToString();
                        legendCounter++;
                        transaction.AddItem(BLObj, promo);
                    }
                    // The plug-in may copy its own values from the instance to the line.
                    _notifier.CopyTransPromotionValues(promo, tmpPromo);
                }
            }
        }

        /// <summary>
        /// Puts a menu into the transaction and fills its menu items from the instance's promoted
        /// articles. A promoted article joins the menu item whose ID equals its group ID. During
        /// estimation copies are used, so the real lines stay as they are; otherwise the real
        /// article is moved, whole or split. The seat of the first article sets the menu's seat,
        /// articles from another seat are left out, and split lines inside the menu are joined at
        /// the end.
        /// </summary>
        private void InsertEmptyMenuInTransactionMovingDistinctArticles(IMenu menu, ITransaction transaction, int menuIndex, TmpPromotion promo, bool estimatePromotion = false)
        {
            if (menuIndex == -1)
            {
                // Index -1 appends the menu at the end with AddItemNoCheck.
                transaction.AddItemNoCheck(BLObj, menu);
            }
            else
            {
                transaction.InsertItem(BLObj, menuIndex, menu);
            }

            foreach (IMenuItem menuItem in menu.GetMenuItems(false))
            {
                foreach (TmpPromoItem tmpItem in promo.PromotedItems)
                {
                    // Group IDs of menu-generating promotions are compared with menu item IDs, and
                    // entries with no promoted quantity left are skipped.
                    if (tmpItem.ItemGroupID == menuItem.Data.ID && tmpItem.PromotionQuantity > 0)
                    {
                        IArticle art;

                        // if it's a promotion estimation, to avoid backreferences to transaction we need to clone the items of every menu
                        // and only at the end, after the transaction, we will place a reference to the original transaction items
                        if (estimatePromotion)
                        {
                            art = tmpItem.GetArticle().GetACopy(BLObj, true, true, true) as IArticle;
                        }
                        else
                        {
                            art = tmpItem.GetArticle();
                        }

                        art.GeneratedByMenuDeconstruction = false;
                        // Articles without a seat fit any menu; a menu still without a seat takes
                        // the first article's seat.
                        if (String.IsNullOrEmpty(art.SeatNumber) || art.SeatNumber == menu.SeatNumber)
                        {
                            if (String.IsNullOrEmpty(menu.SeatNumber))
                            {
                                menu.SeatNumber = art.SeatNumber;
                            }
                            // The first group is the fallback when none has the entry's group ID.
                            PromotionItemGroup grp = promo.Promotion.ItemGroups[0];
                            foreach (PromotionItemGroup g in promo.Promotion.ItemGroups)
                            {
                                if (g.ID == tmpItem.ItemGroupID)
                                {
                                    grp = g;
                                    break;
                                }
                            }

                            IArticle newArt = null;
                            // The promoted quantity fits in the menu at most promo.Quantity ×
                            // ToQuantity. Anything more is split off, and only promo.Quantity
                            // moves into the menu.
                            if (tmpItem.PromotionQuantity <= promo.Quantity * grp.ToQuantity)
                            {
                                if (tmpItem.PromotionQuantity < Math.Abs(art.GetSafeQuantity(BLObj)))
                                {
                                    // Only the promoted part moves into the menu; the rest stays
                                    // on the existing line.
                                    newArt = SplitArticleForMenuGeneration(tmpItem.PromotionQuantity * (promo.Returned ? -1 : 1), art);
                                    tmpItem.QuantityUsed += tmpItem.PromotionQuantity;
                                }
                                else
                                {
                                    if (art.GetIsCountedArticle(BLObj))
                                    {
                                        // Counted articles take the promoted quantity, negated for
                                        // returns; weighed ones keep their quantity.
                                        art.SetQuantity(BLObj, tmpItem.PromotionQuantity * (promo.Returned ? -1 : 1));
                                    }
                                    tmpItem.QuantityUsed += tmpItem.PromotionQuantity;
                                    newArt = art;

                                    // When the whole article moves into the menu, it is first
                                    // detached from the transaction so that it is not listed
                                    // twice.
                                    if (art?.OwnerTransaction != null)
                                    {
                                        art.OwnerTransaction.DeleteItem(BLObj, art, false);
                                    }
                                }
                            }
                            else
                            {
                                newArt = SplitArticleForMenuGeneration(promo.Quantity, art);
                                tmpItem.QuantityUsed += promo.Quantity;
                            }
                            // The moved or split article becomes a sub-item of the menu item.
                            menuItem.AddItem(BLObj, newArt);
                            // The check is repeated until it accepts the article's unit price.
                            do
                            {
                            } while (!transaction.CheckUnitPriceInitialization(BLObj, art, decimal.MinValue, true, true));
                        }
                    }
                }
            }
            // Lines split while building the menu are joined again inside the menu.
            _adapter.JoinSubItemsOfGiven(menu, true, false);
        }

        /// <summary>
        /// Splits a quantity off an article into a new copy for a menu. SplitArticle is called with
        /// the copy in the role of the part that takes the quantity, so the copy holds the menu
        /// units and the existing article keeps the rest; an article of 3 split for 1 leaves 2 on
        /// it and 1 on the copy. The existing article then loses its menu-generation promotion
        /// values.
        /// </summary>
        private IArticle SplitArticleForMenuGeneration(decimal quantity, IArticle originalArticle)
        {
            IArticle newArticle = null;
            if (originalArticle != null)
            {
                newArticle = (IArticle)originalArticle.GetACopy(BLObj, true, true, true);
                SplitArticle(quantity, newArticle, originalArticle, null);
                // The remaining line is no longer part of a generated menu.
                originalArticle.PromotionValues.RemoveAll(promotionValue => promotionValue.IsGenerateMenuPromotion);
            }
            return newArticle;
        }


        /// <summary>
        /// Builds the menu for a menu-creating action on the real transaction. The menu must be
        /// allowed and pass the plug-in hooks; it is created with the instance count, negated for
        /// returns, placed at the first matching promoted article or at the end, filled from the
        /// promoted articles and priced. If it cannot be filled or priced, or an after hook refuses
        /// it, it is taken apart so the articles return to the transaction.
        /// </summary>
        private void GenerateMenu(TmpPromotion promo, TmpPromotionAction action, ITransaction transaction)
        {
            DbMenu menu = _adapter.GetMenuByID(action.Action.ArticleID);
            bool menuAvailability = false;
            bool compositionAvailability = false;

            //Polish menu
            if (!_adapter.IsMenuAllowed(menu))
            {
                return;
            }

            if (!_notifier.BeforeAutoGenerateMenu(menu, transaction) || !_notifier.BeforeAddMenu(menu, ref menuAvailability, ref compositionAvailability, transaction))
            {
                return;
            }
            transaction.NextArticleUOM = null;

            //prepare the menu so that it can be added to transaction by calling AddTransMenu
            IMenu discMenu = _adapter.CreateTransMenu(transaction, menu, promo.Returned ? -promo.Quantity : promo.Quantity);
            // we need to set the GeneratedAutomatically flag to skip the order preparation receipt printout.
            discMenu.GeneratedAutomatically = true;

            // try to find the position of an article that is contained in the promotion
            // if well found, we set the position of the generated menu in the position of that article
            int menuIndex = -1;
            // The scan goes over the transaction's top-level items and stops at the first match.
            for (int i = 0; i < transaction.SubItemsCount; i++)
            {
                for (int j = 0; j < promo.PromotedItems.Count; j++)
                {
                    // The menu goes at the position of the first promoted article with the same
                    // price level and seat. If none matches, it goes at the end.
                    if (transaction.GetItemAt(i).Equals(promo.PromotedItems[j].GetArticle()))
                    {
                        if (!(transaction.GetItemAt(i) is IArticle)
                            || (((IArticle)transaction.GetItemAt(i)).GetPricelevelID(BLObj) == discMenu.GetPricelevelID(BLObj)
                                && ((IArticle)transaction.GetItemAt(i)).SeatNumber == discMenu.SeatNumber))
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

            // The real articles are moved into the menu here, since no estimation flag is passed.
            InsertEmptyMenuInTransactionMovingDistinctArticles(discMenu, transaction, menuIndex, promo);

            // The result is not checked here; the filling and price checks below decide whether
            // the menu stays.
            transaction.PropagatePricelevel(BLObj, discMenu);

            // If the menu cannot be filled, or its price cannot be set, the menu is taken apart
            // again, so the articles return to the transaction unchanged.
            if (!discMenu.GetFullySpecified(BLObj) || !transaction.CheckUnitPriceInitialization(BLObj, discMenu, decimal.MinValue, true, true))
            {
                //menu was not filled with all the necessary article, the DbMenu is rolledback and no Trans- items are added (no article added to transaction items)
                transaction.DeconstructMenu(BLObj, discMenu);
                // The menu is not kept; the caller gets no signal of the failure.
                return;
            }

            if (!_notifier.AfterAddMenu(discMenu) || !_notifier.AfterAutoGenerateMenu(discMenu))
            {
                transaction.DeconstructMenu(BLObj, discMenu);
                return;
            }
        }

        /// <summary>
        /// Divides one line into two: original takes quantity, and copy, which starts as a full
        /// copy, keeps the rest. Sub-articles are clamped to their parent, empty ones leave the
        /// copy, comments are re-added on both lines, promotions are removed from the copy, and the
        /// action's discount is moved to the copy.
        /// </summary>
        private void SplitArticle(decimal quantity, IArticle original, IArticle copy, TmpPromotionAction action)
        {
            // The first line takes exactly the given quantity.
            original.SetQuantity(BLObj, quantity);

            foreach (IArticle sub in original.GetArticles(false))
            {
                // Sub-articles cannot exceed their parent's quantity after a split.
                if (Math.Abs(sub.GetQuantity(BLObj)) > Math.Abs(original.GetQuantity(BLObj)))
                {
                    sub.SetQuantity(BLObj, original.GetQuantity(BLObj));
                }
            }

            // copy starts with the full quantity, so it keeps the rest. For example, a copy of 5
            // with quantity 2 keeps 3.
            copy.SetQuantity(BLObj, copy.GetQuantity(BLObj) - quantity);

            foreach (IArticle sub in copy.GetArticles(false))
            {
                if (Math.Abs(sub.GetQuantity(BLObj)) > Math.Abs(copy.GetQuantity(BLObj)))
                {
                    sub.SetQuantity(BLObj, copy.GetQuantity(BLObj));
                }

                // Sub-articles left with no quantity are removed from the copy.
                if (sub.GetQuantity(BLObj) == 0)
                {
                    copy.DeleteItem(BLObj, sub);
                }
            }

            // Move comments to newly splitted article
            foreach (IArticle art in new[] { original, copy })
            {
                // Comments are removed and added again, so each split line holds its own comment
                // items.
                foreach (IArticleComment comment in art.GetArticleComments(false))
                {
                    art.RemoveItem(comment);
                    art.AddArticleComment(BLObj, comment.Data);
                }
            }

            // Delete promotions of the new article, because it has its own promotions
            foreach (IPromotion promo in copy.GetPromotions(false))
            {
                copy.DeleteItem(BLObj, promo);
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

        #endregion


        /// <summary>
        /// Calculates the promotions for a single article.
        /// </summary>
        /// <param name="article"></param>
        public void CalculateArticlePromotion(IArticle article)
        {
            // Recalculates single-item promotions for one article. The licence, a configured
            // promotion list and the inhibit flag must allow it, and only top-level articles or
            // additions take part. The article's own promotion sub-items and values are removed
            // first, then the pipeline runs on this article alone in single-item mode, followed by
            // the suggested-sale check for the whole transaction.
            if (Promotions == null || !_licensed)
            {
                return;
            }
            // Only top-level articles are calculated individually. Additions are an exception.
            if (!(article.Owner is ITransaction) && !article.Data.IsAddition)
            {
                return;
            }
            if (article.OwnerTransaction.InhibitAllPromotions)
            {
                return;
            }

            // Backwards, so deleting a sub-item does not shift those still to check.
            for (int i = article.SubItemsCount - 1; i >= 0; i--)
            {
                if (article.GetItemAt(i) is IPromotion)
                {
                    article.DeleteItemAt(BLObj, i, false);
                }
            }

            // Earlier discount values from promotions are cleared together with the promotion
            // values before the new run.
            article.ClearDiscountValues(true, false);
            article.PromotionValues.Clear();

            List<IArticle> articles = new List<IArticle>();
            articles.Add(article);

            // No promoted transaction is given, so plug-in hooks receive null for it.
            CalculatePromotions(article.OwnerTransaction, null, articles, null, true, false);
            CalculateSuggestedSale(article.OwnerTransaction);
        }

        /// <summary>
        /// Same as CalculateArticlePromotion for one menu, without the exception for additions.
        /// </summary>
        public void CalculateMenuPromotion(IMenu menu)
        {
            if (Promotions == null || !_licensed)
            {
                return;
            }
            if (!(menu.Owner is ITransaction))
            {
                return;
            }
            if (menu.OwnerTransaction.InhibitAllPromotions)
            {
                return;
            }

            for (int i = menu.SubItemsCount - 1; i >= 0; i--)
            {
                if (menu.GetItemAt(i) is IPromotion)
                {
                    menu.DeleteItemAt(BLObj, i, false);
                }
            }

            menu.ClearDiscountValues(true, false);
            menu.PromotionValues.Clear();

            List<IMenu> menus = new List<IMenu>();
            menus.Add(menu);

            CalculatePromotions(menu.OwnerTransaction, null, null, menus, true, false);
            CalculateSuggestedSale(menu.OwnerTransaction);
        }

        /// <summary>
        /// A transaction that does not ask for all promotions is calculated in single-item mode.
        /// </summary>
        public void CalculatePromotions(ITransaction transaction)
        {
            CalculatePromotions(transaction, !transaction.CalculateAllPromotions);
        }

        /// <summary>
        /// Full recalculation. Storno and inhibited transactions, a missing licence and missing
        /// promotions return early. Otherwise a copy of the transaction is taken, all engine
        /// results are removed, and the pipeline runs for level 0 and, when present and not in
        /// single-item mode, for level 1, per seat when seats are considered; the suggested-sale
        /// check follows.
        /// </summary>
        public void CalculatePromotions(ITransaction transaction, bool singleItemOnly)
        {
            if (transaction.IsStornoTransaction)
            {
                return;
            }

            if (transaction.InhibitAllPromotions)
            {
                return;
            }

            // Without the promotions licence nothing is calculated.
            if (!_licensed || (Promotions == null && MenuPromotions == null))
            {
                return;
            }

            try
            {
                calculatePromotionsInProgressLevel++;
                // The copy is taken before the old promotions are removed. Estimation then sees
                // the transaction as it was, with its promotions.
                ITransaction state = transaction.GetACopy(BLObj, true, false, true) as ITransaction;
                // Removal also takes apart generated menus, with the engine as the deconstruction
                // context.
                RemovePromotions(transaction, DbMenu.DeconstructionContext.PromotionEngine);
                // Level 1 runs second-level promotions after the first level, and only in a full
                // calculation.
                for (int levelPromotions = 0; levelPromotions < 2; levelPromotions++)
                {
                    // Level 1 is skipped when there are no second-level promotions or in
                    // single-item mode.
                    if ((levelPromotions != 0) && ((!SecondLevelPromotionsPresent) || singleItemOnly))
                    {
                        break;
                    }
                    // With ConsiderSeatNumber each seat is calculated on its own, so one promotion
                    // does not combine items from different seats.
                    List<IArticle> allArticles = transaction.GetArticles(true);
                    // Items are read again for each level, so level 1 sees the lines and values
                    // that level 0 produced.
                    List<IMenu> allMenus = transaction.GetMenus(true);
                    // Seat numbers are distinct, and null counts as one seat; without seat
                    // handling the single null entry lets every item through the filters below.
                    List<string> seatNumbers = ConsiderSeatNumber ? allArticles.Select(t => t.SeatNumber).Concat(allMenus.Select(t => t.SeatNumber)).Distinct().ToList() : new List<string> { null };
                    foreach (string seatNumber in seatNumbers)
                    {
                        List<IArticle> articles = allArticles.Where(t => !ConsiderSeatNumber || t.SeatNumber == seatNumber).ToList();
                        List<IMenu> menus = allMenus.Where(t => !ConsiderSeatNumber || t.SeatNumber == seatNumber).ToList();
                        // Seats without items are skipped.
                        if (articles.Count > 0 || menus.Count > 0)
                        {
                            CalculatePromotions(transaction, state, articles, menus, singleItemOnly, levelPromotions == 1);
                        }
                    }
                }
                // Suggestions are computed once, after both levels.
                CalculateSuggestedSale(transaction);
            }
            finally
            {
                calculatePromotionsInProgressLevel--;
            }

        }

        /// <summary>
        /// True while any calculation runs, nested ones included.
        /// </summary>
        public bool CalculatePromotionsInProgress { get => calculatePromotionsInProgressLevel > 0; }

        /// <summary>
        /// Runs the pipeline once for one item set: candidates, distribution, discard, estimation,
        /// join, plug-in sort and application, timing each step in the trace. Null item lists count
        /// as empty. The transaction total is recalculated when at least one instance remains.
        /// </summary>
        private void CalculatePromotions(ITransaction transaction, ITransaction promotedTransaction, List<IArticle> articles, List<IMenu> menus, bool singleItemOnly, bool secondLevelPromotions)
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
                menus = new List<IMenu>();
            }
            if (articles == null)
            {
                articles = new List<IArticle>();
            }

            try
            {
                calculatePromotionsInProgressLevel++;
                Trace.TrcFull("Promotion calculation started on {0} articles and {1} menus", articles.Count, menus.Count);
                // The item listing is written only at the full trace level.
                if (Trace.Level == Trace.TraceLevel.Full)
                {
                    Trace.Trc(true, "Articles:");
                    foreach (IArticle article in articles)
                    {
                        string articleDesc = article.GetQuantityDescription(BLObj);
                        if (articleDesc != "")
                        {
                            articleDesc += " - ";
                        }
                        articleDesc += article.GetDescription(BLObj);
                        Trace.Trc(true, articleDesc);
                    }
                    Trace.Trc(true, "-------");
                    Trace.Trc(true, "Menus:");
                    foreach (IMenu menu in menus)
                    {
                        string menuDesc = menu.GetQuantityDescription(BLObj);
                        if (menuDesc != "")
                        {
                            menuDesc += " - ";
                        }
                        menuDesc += menu.GetDescription(BLObj);
                        Trace.Trc(true, menuDesc);
                    }
                    Trace.Trc(true, "-------");
                }

                Stopwatch stopWatch = Stopwatch.StartNew();
                List<TmpPromotion> validPromotions = CheckWhoAndWhen(transaction, singleItemOnly, secondLevelPromotions, false, null);
                Trace.TrcFull("Promotion WhoAndWhen filter made in {0}ms, {1} promotions selected", stopWatch.ElapsedMilliseconds, validPromotions.Count);

                stopWatch.Restart();
                // The permutation flag comes from item overlap and may be turned on later by
                // DiscardPromosWithoutArticles.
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
                // Joining runs on the chosen order, after the estimate has fixed every instance's
                // actions.
                JoinPromotions(validPromotions);
                Trace.TrcFull("Promotions joined to {0} in {1}ms", validPromotions.Count, stopWatch.ElapsedMilliseconds);

                // The second sort, with false, orders the final instances before they are applied.
                _notifier.SortPromotions(transaction, validPromotions, false);

                ApplyPromotions(validPromotions, transaction);
                if (validPromotions.Count > 0)
                {
                    // The total is recalculated only when instances remain.
                    transaction.CalculateTransTotal(BLObj);
                }
            }
            finally
            {
                calculatePromotionsInProgressLevel--;
            }
            // Logged after the finally block, so only on normal completion.
            Trace.Trc("Promotions total execution time {0}ms", totalStopWatch.ElapsedMilliseconds);
        }

        /// <summary>
        /// Chooses the estimation order. Without competition the list is estimated once as given.
        /// Otherwise candidates are split by CombinationID into interfering and non-interfering
        /// sets, the interfering ones are permuted within activation-order groups, each order is
        /// estimated on copies, and the order with the largest absolute total wins. Non-interfering
        /// candidates are then inserted by activation order, and the chosen list is estimated again
        /// on the real instances.
        /// </summary>
        private void EstimatePromotions(bool tryAllPermutations, ref List<TmpPromotion> validPromotions, ITransaction transaction, ITransaction promotedTransaction, bool secondLevelPromotions)
        {
            if (validPromotions.Count == 0)
            {
                return;
            }
            // The probe-menu cache starts empty on every call.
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
                                    // Interference is found through equal item IDs; the first
                                    // shared item is enough.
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
                    // Every CombinationID was added above, so the lookup succeeds for each
                    // candidate.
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

                // The plug-in may move candidates between the two lists before permutations are
                // built.
                _notifier.BeforeComputingPromotionPermutations(transaction, nonInterferingPromotions, interferingPromotions);

                List<List<TmpPromotion>> permutations = CalculatePermutationsByActivationOrder(interferingPromotions);
                // The cross product of the activation-order groups may exceed the limit, so only
                // the first 120 orders are tried. 120 is 5!, all orders of five promotions.
                permutations = permutations.Where((p, i) => i < MaxNumOfPermutations).ToList();
                Trace.Trc("Promotions permutations are {0}", permutations.Count);
                // Starting at 0 means a set of orders that all have no effect keeps the first
                // order.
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
                        // The total effect sums amount, discount, offered amount and plug-in
                        // amount of every trial instance.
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
                // The chosen order holds the real candidates, not the trial copies.
                validPromotions = permutations[bestPermutation];

                //reposition nonInterfering promos in the list
                foreach (TmpPromotion nonInterferingPromos in nonInterferingPromotions)
                {
                    // Non-interfering promotions are inserted after all interfering ones with the
                    // same or lower activation order.
                    int numPosition = 0;
                    // Example: interfering orders 1 and 3 and a non-interfering order 2 put it at
                    // index 1.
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

        /// <summary>
        /// Dispatches a recalculation: a full one when the transaction asks for all promotions,
        /// otherwise for the given article or menu, or, when asked, for every article and menu one
        /// by one after manual and barcode promotions are removed.
        /// </summary>
        private void CheckPromotionsToRecalculate(ITransaction transaction, IArticle article, IMenu menu, bool recalculateOnAllArticlesAndMenus = false)
        {
            if (transaction.InhibitAllPromotions) { return; }

            if (transaction.CalculateAllPromotions) { CalculatePromotions(transaction); }
            else if (article != null) { CalculateArticlePromotion(article); }
            else if (menu != null) { CalculateMenuPromotion(menu); }
            else if (recalculateOnAllArticlesAndMenus)
            {
                // Manual and barcode promotion lines are removed before the per-item runs.
                RemoveManualAndBarcodePromotions(transaction);
                foreach (IArticle artItem in transaction.GetArticles(true)) { CalculateArticlePromotion(artItem); }
                foreach (IMenu menuItem in transaction.GetMenus(true)) { CalculateMenuPromotion(menuItem); }
            }
        }

        /// <summary>
        /// Recalculates after a change to an article.
        /// </summary>
        public void CheckPromotionsToRecalculate(ITransaction transaction, IArticle article) { CheckPromotionsToRecalculate(transaction, article, null); }
        /// <summary>
        /// Recalculates after a change to a menu.
        /// </summary>
        public void CheckPromotionsToRecalculate(ITransaction transaction, IMenu menu) { CheckPromotionsToRecalculate(transaction, null, menu); }
        /// <summary>
        /// Recalculates the whole transaction when it asks for all promotions; otherwise only when
        /// recalculateOnAllArticlesAndMenus is set.
        /// </summary>
        public void CheckPromotionsToRecalculate(ITransaction transaction, bool recalculateOnAllArticlesAndMenus = false) { CheckPromotionsToRecalculate(transaction, null, null, recalculateOnAllArticlesAndMenus); }

        /// <summary>
        ///     This method splits the promotion group into subgroups based on their "ActivationOrder" value 
        ///     In a group with promotions A=> Product A, B => Product B, C => Product C
        ///     A with activationOrder 2 and BC with activation order 3 we would have we get a list of two subgroups
        ///     Permutation for A {A} 
        ///     Permutations for BC: {[B, C], [C, B]} => and returned value {[A, B, C], [A, C, B]}
        /// </summary>
        private List<List<TmpPromotion>> CalculatePermutationsByActivationOrder(List<TmpPromotion> data)
        {
            // Returns orders of the interfering candidates in which activation order is kept and
            // candidates are permuted only within their own order value.
            List<List<TmpPromotion>> permutations = new List<List<TmpPromotion>>();
            // An empty input gives one empty order, so the caller always finds an order at index
            // 0.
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
                // Each group is permuted separately, up to the permutation cap.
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
                // The lowest order's permutations are the seeds to which later groups are
                // appended.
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
                // Swaps each position into place, recurses on the prefix and swaps back, so data
                // returns to its order after each step. Each leaf stores a copy of the current
                // order; three items give 6 orders.
                for (int i = index; i >= 0; i--)
                {
                    Swap(data, i, index);
                    // The cap is checked before each recursion, so a large group stops at 120
                    // orders.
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
            // Equal or out-of-range indices leave the list unchanged.
            if (i == j) { return; }
            if (promotions == null || promotions.Count <= i || promotions.Count <= j) { return; }

            TmpPromotion promo0 = promotions[i];
            promotions[i] = promotions[j];
            promotions[j] = promo0;
        }

        private static Dictionary<int, List<TmpPromotion>> DivideByActivationOrder(List<TmpPromotion> promotions)
        {
            // Groups candidates by ActivationOrder, keeping the input order within each group;
            // with a sorted input the keys also come out ascending.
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
            // Builds the cross product recursively: each order so far is extended by each
            // permutation of the next group, so groups with 2 and 3 permutations give 6 orders.
            // The new lists are separate but share the same candidate objects.
            int[] keys = permutedSubsets.Keys.ToArray();
            if (index < keys.Length - 1)
            {
                List<List<TmpPromotion>> newPermutations = new List<List<TmpPromotion>>();
                foreach (List<TmpPromotion> permutation in permutations)
                {
                    foreach (List<TmpPromotion> permutationSubNext in permutedSubsets[keys[index + 1]])
                    {
                        TmpPromotion[] permutationCopy = new TmpPromotion[permutation.Count];
                        permutation.CopyTo(permutationCopy);
                        TmpPromotion[] subNextCopy = new TmpPromotion[permutationSubNext.Count];
                        permutationSubNext.CopyTo(subNextCopy);
                        List<TmpPromotion> newPermutation = new List<TmpPromotion>(permutationCopy);
                        newPermutation.AddRange(subNextCopy);
                        newPermutations.Add(newPermutation);
                    }
                }
                return ReassemblePermutedSubsets(newPermutations, permutedSubsets, index + 1);
            }
            return permutations;
        }

        /// <summary>
        /// Finds promotions the operator could still complete. Top-level articles and menus without
        /// promotion sub-items are distributed to suggested-sale candidates, and each candidate
        /// reports its missing groups and quantities. When few enough items are missing, a message
        /// listing them is built, sent to the info receivers, shown unless the plug-in stops it,
        /// and the promotion is recorded as suggested.
        /// </summary>
        private void CalculateSuggestedSale(ITransaction transaction)
        {
            if (Promotions == null || !SuggestedSalePresent)
            {
                return;
            }
            Stopwatch totalStopWatch = Stopwatch.StartNew();
            Trace.TrcFull("Promotion suggested sale started");

            List<IArticle> articles = new List<IArticle>();
            foreach (IArticle art in transaction.GetArticles(true))
            {
                // Articles inside a menu item are not used for suggestions.
                if (art.OwnerMenuItem == null)
                {
                    articles.Add(art);
                }
            }

            List<IMenu> menus = new List<IMenu>();
            foreach (IMenu menu in transaction.GetMenus(false))
            {
                menus.Add(menu);
            }

            // Items that already carry a promotion are not used for suggestions.
            for (int i = articles.Count - 1; i >= 0; i--)
            {
                IArticle art = articles[i];
                for (int j = 0; j < art.SubItemsCount; j++)
                {
                    if (art.GetItemAt(j) is IPromotion)
                    {
                        articles.RemoveAt(i);
                        break;
                    }
                }
            }

            for (int i = menus.Count - 1; i >= 0; i--)
            {
                IMenu menu = menus[i];
                for (int j = 0; j < menu.SubItemsCount; j++)
                {
                    if (menu.GetItemAt(j) is IPromotion)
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
                    IArticle article = articles[i];
                    string articleDesc = article.GetQuantityDescription(BLObj);
                    if (articleDesc != "")
                    {
                        articleDesc += " - ";
                    }
                    articleDesc += article.GetDescription(BLObj);
                    Trace.Trc(true, articleDesc);
                }
                Trace.Trc(true, "-------");
                Trace.Trc(true, "Menus:");
                foreach (IMenu menu in menus)
                {
                    string menuDesc = menu.GetQuantityDescription(BLObj);
                    if (menuDesc != "")
                    {
                        menuDesc += " - ";
                    }
                    menuDesc += menu.GetDescription(BLObj);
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
                // Returns the number of missing items, with parallel lists of the short groups and
                // their missing quantities.
                int missingCount = promo.CalculateSuggestedSale(out missingArticleGroups, out missingQuantities);
                // A suggestion is made only when some group is short and the missing count is
                // within the configured number of remaining articles.
                if (missingArticleGroups.Count > 0 && missingCount <= promo.Promotion.SuggestedSaleRemainingArticles)
                {
                    // Transaction items are refreshed before the message is built.
                    _adapter.RefreshTransactionItems();
                    SuggestedSaleInfo info = new SuggestedSaleInfo();
                    info.Promotion = promo.Promotion;
                    string operatorMsg = Trl.T("It is possible to activate the promotion\n\"{0}\"\nbuying the following items:\n\n", promo.Promotion.Description, missingCount);
                    bool msgWarningRequired = false;
                    for (int i = 0; i < missingArticleGroups.Count; i++)
                    {
                        PromotionItemGroup group = missingArticleGroups[i];
                        // Groups without valid items add nothing to the message.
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
                            // The item factor is both the suggested quantity and, when not 1, a
                            // prefix such as 2 x.
                            suggestedSaleInfoItem.ItemQty = promoItem.ItemFactor;
                            if (promoItem.ItemFactor != 1)
                            {
                                qtyDesc = promoItem.ItemFactor + " x ";
                            }
                            if (promoItem.ArticleID != 0)
                            {
                                DbArticle article = _adapter.GetArticleByID(promoItem.ArticleID);
                                suggestedSaleInfoItem.Article = article;
                                if (article != null)
                                {
                                    // The factor prefix goes before the unit and is then cleared,
                                    // so it is not printed again before the description.
                                    if (promoItem.UomUnitID != 0)
                                    {
                                        DbUOMUnit uom = _adapter.GetUOMByID(promoItem.UomUnitID);
                                        suggestedSaleInfoItem.UOMUnit = uom;
                                        if (uom != null)
                                        {
                                            operatorMsg += qtyDesc + uom.DisplayDescription + " ";
                                        }
                                        qtyDesc = "";
                                    }

                                    //get description
                                    operatorMsg += qtyDesc + article.Description + "\n";
                                    // A message box is needed only when at least one item found a
                                    // description.
                                    msgWarningRequired = true;
                                }
                            }
                            else if (promoItem.MenuID != 0)
                            {
                                DbMenu menu = _adapter.GetMenuByID(promoItem.MenuID);
                                suggestedSaleInfoItem.Menu = menu;
                                if (menu != null)
                                {
                                    operatorMsg += Trl.T("{0} (Menu) {1}", qtyDesc, menu.Description) + "\n";
                                    msgWarningRequired = true;
                                }
                            }
                            else if (promoItem.GroupID == 0 && promoItem.ItemComplexFilter != null)
                            {
                                DbPromoItemsComplexFilter filter = _adapter.GetItemComplexFilterByID(promoItem.ItemComplexFilter.ID);
                                suggestedSaleInfoItem.PromoItemsComplexFilter = filter;
                                if (filter != null)
                                {
                                    // Up to four groups form the filter; those found are joined
                                    // with and.
                                    DbGroup grpA = _adapter.GetGroupByID(filter.GroupAID);
                                    DbGroup grpB = _adapter.GetGroupByID(filter.GroupBID);
                                    DbGroup grpC = _adapter.GetGroupByID(filter.GroupCID);
                                    DbGroup grpD = _adapter.GetGroupByID(filter.GroupDID);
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
                                // A plain group names its family letter and description.
                                DbGroup grp = _adapter.GetGroupByID(promoItem.GroupID);
                                suggestedSaleInfoItem.DBGroup = grp;
                                if (grp != null)
                                {
                                    string message = Trl.T("Items with (");
                                    if (promoItem.Group == GroupFamily.A)
                                    {
                                        message += Trl.T(" Group A = \"{0}\" )", grp.Description);
                                    }
                                    else if (promoItem.Group == GroupFamily.B)
                                    {
                                        message += Trl.T(" Group B = \"{0}\" )", grp.Description);
                                    }
                                    else if (promoItem.Group == GroupFamily.C)
                                    {
                                        message += Trl.T(" Group C = \"{0}\" )", grp.Description);
                                    }
                                    else if (promoItem.Group == GroupFamily.D)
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
                    // A true result from the plug-in suppresses the message box; the info
                    // receivers still get the text.
                    bool stopShowingSuggestedSaleMessages = _notifier.BeforeSuggestedSale(info);
                    //send to plugin: the suggested sale got activated
                    _adapter.CoordinEventUpdateInfoReceivers(operatorMsg);
                    if (!stopShowingSuggestedSaleMessages && msgWarningRequired)
                    {
                        _adapter.MsgInfo(operatorMsg);
                    }
                    if (transaction.SuggestedPromotions == null)
                    {
                        transaction.SuggestedPromotions = new List<int>();
                    }
                    // Recording the ID keeps CheckWhoAndWhen from suggesting this promotion again
                    // in this transaction.
                    transaction.SuggestedPromotions.Add(promo.Promotion.ID);
                }
            }
            Trace.TrcFull("Suggested sale total execution time {0}ms", totalStopWatch.ElapsedMilliseconds);
        }

        /// <summary>
        /// Deletes top-level promotion lines whose promotion is manually or barcode activated;
        /// automatic ones stay.
        /// </summary>
        private void RemoveManualAndBarcodePromotions(ITransaction transaction)
        {
            foreach (IPromotion promo in transaction.GetPromotions(false))
            {
                if (promo.Data.ActivationMode == DbPromotion.ActivationModes.Manual || 
                    promo.Data.ActivationMode == DbPromotion.ActivationModes.Barcode)
                {
                    transaction.DeleteItem(BLObj, promo);
                }
            }
        }

        /// <summary>
        /// Removes everything the engine added. The promoted subtotal is kept on the table first,
        /// even for storno transactions, which then return. Generated menus are taken apart and,
        /// unless the multi-split manager is available, lines are rejoined. Promotion sub-items,
        /// promotion-set causals and discount and promotion values are removed from articles, their
        /// sub-articles and menus, top-level promotion lines are deleted, and the total is
        /// recalculated.
        /// </summary>
        public void RemovePromotions(ITransaction transaction, DbMenu.DeconstructionContext deconstructType = DbMenu.DeconstructionContext.TransactionRemove)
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

            // The flag is reset, so only a new SellArticle step sets it again.
            transaction.ArticlesAddedByPromotions = false;
            if (MenuPromotions != null)
            {
                // Backwards, because deconstruction changes the item list.
                for (int i = transaction.SubItemsCount - 1; i >= 0; i--)
                {
                    if (transaction.GetItemAt(i) is IMenu)
                    {
                        IMenu menu = (IMenu)transaction.GetItemAt(i);

                        // Only menus built by promotions are taken apart. Menus entered by the
                        // operator stay.
                        if (menu.GeneratedAutomatically)
                        {
                            transaction.DeconstructMenu(BLObj, menu, deconstructType);
                        }
                    }
                }
                if (!_adapter.IsMultiSplitManagerAvailable())
                {
                    // Lines split by menu generation are joined again.
                    _adapter.JoinSubItemsOfGiven(transaction, true, true);
                }
            }

            if (Promotions != null)
            {
                // Backwards, because top-level promotion lines are deleted during the scan.
                for (int i = transaction.SubItemsCount - 1; i >= 0; i--)
                {
                    IItem item = transaction.GetItemAt(i);
                    switch (item)
                    {
                        case IMenu _:
                            IMenu menu = (IMenu)item;

                            for (int j = item.SubItemsCount - 1; j >= 0; j--)
                            {
                                IItem subItem = item.GetItemAt(j);

                                if (subItem is IPromotion)
                                {
                                    // Promotion lines directly under a menu are deleted.
                                    item.DeleteItemAt(BLObj, j, false);
                                }
                                else if (subItem is IArticle)
                                {
                                    IArticle article = (IArticle)subItem;
                                    for (int k = subItem.SubItemsCount - 1; k >= 0; k--)
                                    {
                                        if (subItem.GetItemAt(k) is IPromotion)
                                        {
                                            subItem.DeleteItemAt(BLObj, k, false);
                                        }
                                    }
                                    // Only causals set by a promotion are cleared.
                                    if (article.ArticleCausal != null && article.ArticleCausal.PromotionID != 0)
                                    {
                                        article.SetArticleCausal(BLObj, null);
                                    }
                                    article.ClearDiscountValues(true, false);
                                    article.PromotionValues.Clear();

                                }
                            }

                            menu.ClearDiscountValues(true, false);
                            menu.PromotionValues.Clear();

                            if (menu.ArticleCausal != null && menu.ArticleCausal.PromotionID != 0)
                            {
                                menu.SetArticleCausal(BLObj, null);
                            }
                            break;
                        case IArticle _:
                            IArticle art = (IArticle)item;
                            for (int j = item.SubItemsCount - 1; j >= 0; j--)
                            {
                                IItem subItem = item.GetItemAt(j);

                                if (subItem is IPromotion)
                                {
                                    item.DeleteItemAt(BLObj, j, false);
                                }
                                else if (subItem is IArticle)
                                {
                                    IArticle article = (IArticle)subItem;
                                    for (int k = subItem.SubItemsCount - 1; k >= 0; k--)
                                    {
                                        if (subItem.GetItemAt(k) is IPromotion)
                                        {
                                            subItem.DeleteItemAt(BLObj, k, false);
                                        }
                                    }
                                    if (article.ArticleCausal != null && article.ArticleCausal.PromotionID != 0)
                                    {
                                        article.SetArticleCausal(BLObj, null);
                                    }
                                    article.ClearDiscountValues(true, false);
                                    article.PromotionValues.Clear();

                                }
                            }

                            // The top-level article itself is cleaned after its sub-items.
                            art.ClearDiscountValues(true, false);
                            art.PromotionValues.Clear();

                            if (art.ArticleCausal != null && art.ArticleCausal.PromotionID != 0)
                            {
                                art.SetArticleCausal(BLObj, null);
                            }
                            break;

                        case IPromotion _:
                            // Top-level promotion lines are removed.
                            transaction.DeleteItemAt(BLObj, i, false);
                            break;
                        default:
                            break;
                    }
                }
            }
            if (MenuPromotions != null || Promotions != null)
            {
                // For non-storno transactions the total is recalculated whenever any promotions
                // are configured.
                transaction.CalculateTransTotal(BLObj);
            }
        }

        /// <summary>
        /// Shows which articles the promotions added. Articles entered by a promotion directly
        /// under top-level promotion lines are summed per article ID, and one message lists each
        /// article with its total quantity.
        /// </summary>
        public void ShowPromotionAddedArticles(ITransaction transaction)
        {
            if (!transaction.ArticlesAddedByPromotions)
            {
                return;
            }

            List<decimal> quantities = new List<decimal>();
            List<DbArticle> articles = new List<DbArticle>();

            for (int i = 0; i < transaction.SubItemsCount; i++)
            {
                IItem item = transaction.GetItemAt(i);
                if (item is IPromotion)
                {
                    for (int j = 0; j < item.SubItemsCount; j++)
                    {
                        IArticle art = item.GetItemAt(j) as IArticle;
                        if (art != null && art.Entered == EnterPromotion)
                        {
                            bool found = false;
                            for (int k = 0; k < articles.Count; k++)
                            {
                                // Quantities of the same article from different promotion lines
                                // are added, so 1 and 2 give 3.
                                if (articles[k].ID == art.Data.ID)
                                {
                                    found = true;
                                    quantities[k] += art.GetSafeQuantity(BLObj);
                                    break;
                                }
                            }
                            if (!found)
                            {
                                articles.Add(art.Data);
                                quantities.Add(art.GetSafeQuantity(BLObj));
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

                _adapter.MsgInfo(message);
            }
        }

        /// <summary>
        /// Warns about manual activations the promotions did not use up. Activations are counted
        /// per promotion, applied promotion quantities are summed from the transaction, and the
        /// number of activations those instances needed is subtracted. A positive difference
        /// produces a message, which the plug-in may change or suppress.
        /// </summary>
        public void ShowUnusedManualActivations(ITransaction transaction)
        {
            // Without activations there is nothing to report.
            List<IManualPromotion> manualActivations = GetManualPromotions(transaction, false);
            if (manualActivations.Count == 0)
            {
                return;
            }

            List<TmpCheckPromoInstances> promoList = new List<TmpCheckPromoInstances>();
            foreach (IManualPromotion actManualPromo in manualActivations)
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

            // Applied quantities are summed per promotion over the promotion lines
            // GetPromotions(true) returns.
            foreach (IPromotion promo in transaction.GetPromotions(true))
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
                    // With no limit, one applied instance uses up every activation, and none uses
                    // none.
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
                    int nOfArtActions = checkPromo.Promotion.Actions.Count(p => p.Action == DbPromotionAction.ActivationActions.DiscountAllArticles);
                    int nOfVoucherActions = checkPromo.Promotion.Actions.Count(p => p.Action == DbPromotionAction.ActivationActions.PrintBarcodeVoucher || p.Action == DbPromotionAction.ActivationActions.PrintText);
                    // Mirrors the cap in CheckWhoAndWhen: for these action sets each applied
                    // instance counts as one activation.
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
                    // The wording depends on whether the promotion applied at all and on how many
                    // activations were left unused.
                    if (checkPromo.NumPromotions == 0)
                    {
                        if (unusedInstanceCount == 1)
                        {
                            // The panel text stays untranslated for the plug-in, while the
                            // operator text goes through translation.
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
                    // The plug-in may rewrite the operator message and stop the warning.
                    _notifier.PromoNotActivated(checkPromo, unusedInstanceCount, msgPanel, ref msgOperator, ref stopShowingUnusedManualActivationMessages);
                    if (!stopShowingUnusedManualActivationMessages)
                    {
                        _adapter.MsgWarning(msgOperator);
                    }
                }
            }
        }


    }
}
