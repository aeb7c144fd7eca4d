/*
 * Represents one DbPromotion while it is being evaluated against the current items. Items are
 * sorted into per-group buckets through AddItemInGroup. CalculatePromoQuantity then works out how
 * many times the promotion can fire, and FindPromotedItems picks the items it will act on, sorted
 * by price. DeductItems removes from these buckets the items a master promotion already took. Once
 * Actions is assigned, the Amount, Discount and related totals are computed from it and Activable
 * decides whether the promotion can be applied. Rounding and price-level lookups are delegated to
 * the adapter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.Utilities;
using static QUAVORIX.Core.DataClasses.DbPromotionAction;

namespace QUAVORIX.Promotion.Interop
{
        public class TmpPromotion
        {
                readonly IPromotionAdapter _adapter;
                readonly IPromotionNotifier _notifier;
                public readonly DbPromotion Promotion;
                /// <summary>
                /// Holds at most one TmpItemGroup per group Code, created on first use by
                /// AddItemInGroup; GetACopy is the only other place that fills it.
                /// </summary>
                private readonly List<TmpItemGroup> itemGroups;

                /// <summary>
                /// Stays null until FindPromotedItems runs; PromotedItemsAmount, DeductItems (on
                /// the master) and ComparePromotionItemsPriceLevels read it directly, so
                /// FindPromotedItems must be called first.
                /// </summary>
                public List<TmpPromoItem> PromotedItems;
                /// <summary>
                /// Assigned from outside this class. The total properties return 0 while it is
                /// null, but the non-simple branch of Activable and PromotedItemsAmount iterate it
                /// directly, so it must be set before they are used.
                /// </summary>
                public List<TmpPromotionAction> Actions;
                public int Quantity = 1;
                public bool Returned = false;
                public bool ForcedDisabled;
                public decimal Amount
                {
                        get
                        {
                                if (Actions == null)
                                        return 0;
                                // SellArticle amounts are summed as they are, while all other
                                // action amounts are summed first and rounded once as a total. If
                                // Round rounds to cents, two voucher actions of 0.333 give 0.666,
                                // which becomes 0.67, rather than 0.33 + 0.33.
                                decimal simpleActionAmount = 0;
                                decimal vouchersAmount = 0;
                                foreach (var action in this.Actions)
                                {
                                        if (action.Action.Action == ActivationActions.SellArticle)
                                        {
                                                simpleActionAmount += action.PromotionAmount;
                                        }
                                        else
                                        {
                                                vouchersAmount += action.PromotionAmount;
                                        }
                                }
                                vouchersAmount = _adapter.Round(vouchersAmount);

                                return simpleActionAmount + vouchersAmount;
                        }
                }
                /// <summary>
                /// Plain sum of each action's PluginAmount, with 0 when there are no actions;
                /// OfferedAmount, AutomaticAmount and Discount below follow the same pattern over
                /// their own action fields.
                /// </summary>
                public decimal PluginAmount
                {
                        get
                        {
                                if (this.Actions == null)
                                        return 0;
                                decimal amount = 0;
                                foreach (var action in this.Actions)
                                        amount += action.PluginAmount;
                                return amount;
                        }
                }
                public decimal OfferedAmount
                {
                        get
                        {
                                if (this.Actions == null)
                                        return 0;
                                decimal amount = 0;
                                foreach (var action in this.Actions)
                                        amount += action.PromotionOfferedAmount;
                                return amount;
                        }
                }
                public decimal AutomaticAmount
                {
                        get
                        {
                                if (this.Actions == null)
                                        return 0;
                                decimal amount = 0;
                                foreach (var action in this.Actions)
                                        amount += action.PromotionAutomaticAmount;
                                return amount;
                        }
                }
                public decimal Discount
                {
                        get
                        {
                                if (this.Actions == null)
                                        return 0;
                                decimal discount = 0;
                                foreach (var action in this.Actions)
                                        discount += action.PromotionDiscount;
                                return discount;
                        }
                }
                /// <summary>
                /// Checks are made in order. ForcedDisabled always wins. A nonzero Amount, Discount
                /// or PluginAmount is enough to activate. Simple-action promotions are always
                /// activable. Otherwise the first action of a deciding kind settles the result.
                /// </summary>
                public bool Activable
                {
                        get
                        {
                                if (this.ForcedDisabled) return false;

                                // True when Amount or Discount is nonzero, or PluginAmount is
                                // nonzero; reading Amount also calls the adapter's Round.
                                if (!(this.Amount == 0 && this.Discount == 0) || this.PluginAmount != 0) return true;

                                if (this.Promotion.UseSimpleActions)
                                {
                                        return true;
                                }
                                else
                                {
                                        foreach (var action in this.Actions)
                                        {
                                                switch (action.Action.Action)
                                                {
                                                        // Returns at once, so an action later in the list is
                                                        // never looked at; with Returned set, a PrintText
                                                        // placed after this action does not make the
                                                        // promotion activable.
                                                        case ActivationActions.PrintBarcodeVoucher:
                                                                {
                                                                        return !this.Returned;
                                                                }

                                                        case ActivationActions.PrintText:
                                                                return true;

                                                        // An offer action with no offered items does not
                                                        // decide anything; the break below leaves only the
                                                        // switch, so the loop moves on to the next action.
                                                        case ActivationActions.OfferCheapest:
                                                        case ActivationActions.OfferExpensive:
                                                                if (action.OfferedItems != null && action.OfferedItems.Count > 0)
                                                                        return true;
                                                                break;
                                                }
                                        }
                                        // Reached when no action was of a deciding kind, including
                                        // when the Actions list is empty.
                                        return false;
                                }
                        }
                }

                /// <summary>
                /// Only a second-level promotion that may not apply to promoted articles excludes
                /// anything; a null or empty PromotionValues list means the article is not yet
                /// promoted, so it is not excluded.
                /// </summary>
                public bool ExcludeArticleOnSecondLevelPromotion(IArticle articleItem)
                {
                        return this.Promotion.SecondLevelPromotion &&
                                !this.Promotion.ApplyToPromotedArticles &&
                                articleItem.PromotionValues != null &&
                                articleItem.PromotionValues.Count > 0;
                }

                /// <summary>
                /// Same rule as for articles, applied to a menu's PromotionValues.
                /// </summary>
                public bool ExcludeMenuOnSecondLevelPromotion(IMenu menuItem)
                {
                        return this.Promotion.SecondLevelPromotion &&
                                !this.Promotion.ApplyToPromotedArticles &&
                                menuItem.PromotionValues != null &&
                                menuItem.PromotionValues.Count > 0;
                }

                //Shared to all actions
                public Dictionary<string, object> PluginValues = new Dictionary<string, object>();
                public int OperatorId = 0;
                public int SupervisorId = 0;
                public DateTime Timestamp = new DateTime();

                public TmpPromotion(IPromotionAdapter adapter, IPromotionNotifier notifier, DbPromotion promotion)
                {
                        _adapter = adapter;
                        _notifier = notifier;
                        Promotion = promotion;
                        this.itemGroups = new List<TmpItemGroup>();
                        this.Quantity = 1;
                }

                /// <summary>
                /// Gives the copy its own copy of each item group. PromotedItems and Actions are
                /// left null, Quantity starts at 1, Returned and ForcedDisabled start false,
                /// PluginValues is a new empty dictionary, and the operator, supervisor and
                /// timestamp fields take their initial values.
                /// </summary>
                public TmpPromotion GetACopy()
                {
                        TmpPromotion copy = new TmpPromotion(this._adapter, this._notifier, this.Promotion);
                        foreach (var group in this.itemGroups)
                        {
                                copy.itemGroups.Add(group.GetACopy());
                        }
                        return copy;
                }

                /// <summary>
                /// Rebuilds PromotedItems from scratch on every call. Each group appends its
                /// candidates using the Returned flag, the promotion count and the price-level
                /// filter, and then the whole list is sorted by price in the direction set by
                /// ApplyToCheaperArticles.
                /// </summary>
                public void FindPromotedItems(int numPromotions, List<int> filterPriceLevelIDs)
                {
                        this.PromotedItems = new List<TmpPromoItem>();
                        foreach (var group in itemGroups)
                        {
                                group.GetPromotedItems(this.PromotedItems, this.Returned, numPromotions, filterPriceLevelIDs);
                        }
                        TmpPromoItem.SortItemsByPrice(_adapter, this.PromotedItems, Promotion.ApplyToCheaperArticles);
                }

                /// <summary>
                /// Generate-menu promotions search one price level at a time. Other promotions use
                /// the promotion's PricelevelIDs as the filter, which is passed as null when the
                /// promotion has none.
                /// </summary>
                public void FindPromotedItems(int numPromotions =1)
                {
                        if (Promotion.IsGenerateMenuPromotion)
                        {
                                GenerateMenuPromotionFindPromotedItems(numPromotions);
                        }
                        else
                        {
                                FindPromotedItems(numPromotions, Promotion.PricelevelIDs?.ToList());
                        }
                }

                /// <summary>
                /// Collects the distinct price levels of all items in the order they are first met,
                /// then runs the search with each level on its own. For item levels 2, 5, 2 it
                /// tries [2] and then [5].
                /// </summary>
                public void GenerateMenuPromotionFindPromotedItems(int numPromotions)
                {
                        List<int> priceLevelIDs = new List<int>();

                        foreach (TmpPromoItem tmpPromoItem in GetAllItems())
                        {
                                var priceLevelID = tmpPromoItem.IsArticle ? tmpPromoItem.GetArticle().GetPricelevelID(_adapter.GetBLObj()) : tmpPromoItem.GetMenu().GetPricelevelID(_adapter.GetBLObj());
                                if (!priceLevelIDs.Contains(priceLevelID))
                                        priceLevelIDs.Add(priceLevelID);
                        }

                        // If no level fills every group, PromotedItems keeps the result for the
                        // last level tried; with no items the loop never runs and PromotedItems
                        // keeps whatever it held before.
                        foreach (int priceLevelID in priceLevelIDs)
                        {
                                FindPromotedItems(numPromotions, new List<int> { priceLevelID });
                                // Compares the item count with the number of defined groups, so a
                                // level counts as complete when it yields as many promoted items
                                // as there are groups.
                                if (PromotedItems.Count == Promotion.ItemGroups.Length)
                                {
                                        //found promoted articles for all item groups
                                        break;
                                }
                        }
                }

                //Piattaforma 1.5: Some methods to calculate promotion volumes if taking into account primary promotions
                public List<TmpPromoItem> GetAllItems()
                {
                        // Flattens every group's items into a new list in group order; the groups
                        // themselves are not changed.
                        var allItems = new List<TmpPromoItem>();
                        foreach (var group in itemGroups)
                        {
                                group.AddAllItems(allItems);
                        }
                        return allItems;
                }

                /// <summary>
                /// Adds up, for each promoted item, its own amount, its earlier promotion amounts
                /// and those of its discounts that qualify. Worked example: ItemAmount 10,
                /// PreviousPromosAmount -1 and one promotion-created discount of -2 that no action
                /// here refers to gives 10 + (-1) + (-2) = 7.
                /// </summary>
                public decimal PromotedItemsAmount
                {
                        get
                        {
                                decimal sum = 0;
                                foreach (var item in PromotedItems)
                                {
                                        // When the item's PromotionQuantity is greater than the
                                        // absolute quantity still available, the amounts of all
                                        // earlier promotions are used; otherwise only
                                        // PreviousPromosAmount is used.
                                        decimal promotionDiscountedAmount = (item.PromotionQuantity > Math.Abs(item.QuantityAvailable)) ? item.AllPreviousPromosAmount : item.PreviousPromosAmount;
                                        sum += item.ItemAmount + promotionDiscountedAmount;

                                        var discountValues = item.IsArticle ? item.GetArticle().DiscountValues : item.GetMenu().DiscountValues;
                                        foreach (var discountValue in discountValues)
                                        {
                                                decimal discountAmount = discountValue.Amount;
                                                foreach (var action in this.Actions)
                                                {
                                                        // A discount that one of this promotion's own
                                                        // actions refers to, matched by owning promotion ID
                                                        // and discount item ID, adds 0, so its amount is not
                                                        // counted again.
                                                        if (action.Discount != null && discountValue.TransPromotionItemID == action.Discount.Owner.ID && discountValue.TransDiscountItemID == action.Discount.Data.ID)
                                                        {
                                                                // Il prodotto e lo sconto di riferimento hanno un'action
                                                                discountAmount = 0;
                                                                break;
                                                        }
                                                }

                                                //Si tiene conto dello sconto solo se possibile aggiungere il ricavo di promozioni a promozioni
                                                bool includeCurrentDiscountValue = discountValue.TransPromotionItemID > 0                                                                 //is an incentive created by a promorion
                                                        || this.Promotion.MinPromotedArticlesAmount > 0 && this.Promotion.UseNetAmount;           //add discounts to promoted item amount check

                                                // Discounts created by a promotion always count;
                                                // other discounts count only when the promotion has
                                                // a positive MinPromotedArticlesAmount and uses net
                                                // amounts.
                                                if (includeCurrentDiscountValue)
                                                        sum += discountAmount;
                                        }
                                }

                                return sum;
                        }
                }

                /// <summary>
                /// When this promotion applies to promoted articles and the caller allows it,
                /// nothing is deducted. Otherwise every item the master promoted is passed to every
                /// group here, so master.PromotedItems must already be filled.
                /// </summary>
                public void DeductItems(TmpPromotion master, bool allowAppliedToPromotedItems)
                {
                        if (this.Promotion.ApplyToPromotedArticles && allowAppliedToPromotedItems)
                        {
                        }
                        else
                        {
                                foreach (var item in master.PromotedItems)
                                {
                                        foreach (var group in itemGroups)
                                        {
                                                group.DeductItem(item);
                                        }
                                }
                        }
                }

                /// <summary>
                /// Finds the bucket by a linear search on group Code and creates it the first time
                /// that Code is seen, so repeated calls for one group always fill the same bucket.
                /// </summary>
                public void AddItemInGroup(PromotionItemGroup group, IItem item, decimal itemFactor, int itemIndex, bool useWeight)
                {
                        TmpItemGroup currItemGroup = null;
                        foreach (var itemGroup in itemGroups)
                        {
                                if (itemGroup.Group.Code == group.Code)
                                {
                                        currItemGroup = itemGroup;
                                        break;
                                }
                        }
                        if (currItemGroup == null)
                        {
                                currItemGroup = new TmpItemGroup(_adapter, _notifier, this, group);
                                itemGroups.Add(currItemGroup);
                        }
                        currItemGroup.AddItem(item, itemFactor, itemIndex, group.ID, useWeight);
                }

                /// <summary>
                /// Both outputs are set to 0 first, so every early return below reports 0 sold and
                /// 0 returned, meaning the promotion cannot fire.
                /// </summary>
                public void CalculatePromoQuantity(int previousSoldQuantity, int previousReturnedQuantity, out int soldQuantity, out int returnedQuantity)
                {
                        soldQuantity = 0;
                        returnedQuantity = 0;

                        int[] itemSoldQuantities = new int[Promotion.ItemGroups.Length];
                        int[] itemReturnedQuantities = new int[Promotion.ItemGroups.Length];
                        for (int i = 0; i < Promotion.ItemGroups.Length; i++)
                        {
                                TmpItemGroup group = null;
                                for (int j = 0; j < itemGroups.Count; j++)
                                {
                                        var itemgroup = itemGroups[j];
                                        if (itemgroup.Group.Code == Promotion.ItemGroups[i].Code)
                                        {
                                                group = itemgroup;
                                                break;
                                        }
                                }
                                // A defined group with no items blocks the promotion when it needs
                                // a minimum quantity or a minimum amount. Otherwise it is given
                                // Int32.MaxValue for both counts, so it never limits the minimum
                                // taken below.
                                if (group == null)
                                {
                                        if (Promotion.ItemGroups[i].FromQuantity > 0)
                                                //I non referred group doesn't have the required quantity
                                                return;
                                        if (Promotion.ItemGroups[i].MinGroupAmount != null)
                                                return;
                                        //i non referred group can have an infinite quantity
                                        itemSoldQuantities[i] = Int32.MaxValue;
                                        itemReturnedQuantities[i] = Int32.MaxValue;
                                }
                                else
                                {
                                        group.CheckPromoQuantity(out int sold, out int returned);

                                        // A present group that yields neither a sold nor a
                                        // returned count also blocks the promotion.
                                        if (sold == 0 && returned == 0)
                                                return;

                                        itemSoldQuantities[i] = sold;
                                        itemReturnedQuantities[i] = returned;
                                }
                        }

                        // The returned count is the smallest over all groups. When every group is
                        // unlimited it becomes 0, and a minimum of Int32.MaxValue - 1 is turned
                        // into 1.
                        returnedQuantity = Int32.MaxValue;
                        for (int i = 0; i < itemReturnedQuantities.Length; i++)
                        {
                                if (itemReturnedQuantities[i] < returnedQuantity)
                                        returnedQuantity = itemReturnedQuantities[i];
                        }

                        if (returnedQuantity == Int32.MaxValue)
                                returnedQuantity = 0;
                        else
                        {
                                if (returnedQuantity == Int32.MaxValue - 1)
                                        returnedQuantity = 1;
                        }

                        soldQuantity = Int32.MaxValue;
                        for (int i = 0; i < itemSoldQuantities.Length; i++)
                        {
                                // A finite group's sold count is reduced by its returns beyond the
                                // overall returned count. Example: group A sold 3 and returned 1,
                                // group B sold 2 and returned 0, so the returned count is 0. A
                                // becomes 3 - (1 - 0) = 2, B stays 2, and the sold count is 2.
                                if (itemSoldQuantities[i] != Int32.MaxValue && itemReturnedQuantities[i] != Int32.MaxValue)
                                        itemSoldQuantities[i] = itemSoldQuantities[i] - (itemReturnedQuantities[i] - returnedQuantity);

                                if (itemSoldQuantities[i] < soldQuantity)
                                        soldQuantity = itemSoldQuantities[i];
                        }
                        // Same handling of the sentinel values as for the returned count.
                        if (soldQuantity == Int32.MaxValue)
                                soldQuantity = 0;
                        else
                        {
                                if (soldQuantity == Int32.MaxValue - 1)
                                        soldQuantity = 1;
                        }
                        // Only the increase over earlier sales counts. It is clamped at 0 and
                        // capped at MaxPromotions, so with the example's 2 sold, 1 sold before and
                        // MaxPromotions 5 the result is 1.
                        soldQuantity = soldQuantity - previousSoldQuantity;
                        if (soldQuantity < 0)
                                soldQuantity = 0;
                        soldQuantity = Math.Min(soldQuantity, Promotion.MaxPromotions);

                        // Returns are likewise reduced by those already counted and clamped at 0,
                        // but they are not capped.
                        returnedQuantity = returnedQuantity - previousReturnedQuantity;
                        if (returnedQuantity < 0)
                                returnedQuantity = 0;
                }

                /// <summary>
                /// Returns the total number of units still missing across all groups and lists each
                /// short group with its shortfall. Example: group 1 needs 3 and has 1, group 2
                /// needs 2 and has none, so it returns 4 with shortfalls [2, 2].
                /// </summary>
                public int CalculateSuggestedSale(out List<PromotionItemGroup> missingArticleGroups, out List<int> missingQuantities)
                {
                        int missingArticles = 0;
                        missingArticleGroups = new List<PromotionItemGroup>();
                        missingQuantities = new List<int>();
                        for (int i = 0; i < Promotion.ItemGroups.Length; i++)
                        {
                                var group = Promotion.ItemGroups[i];
                                // Replaces the promotion group's ValidItems with a copy sorted by
                                // MenuID and then ArticleID, so the shared DbPromotion data is
                                // changed as a side effect.
                                group.ValidItems = group.ValidItems.OrderBy(x => x.MenuID).ThenBy(x => x.ArticleID).ToList();
                                int quantity = 0;
                                for (int j = 0; j < itemGroups.Count; j++)
                                {
                                        var itemGroup = itemGroups[j];
                                        if (itemGroup.Group.Code == group.Code)
                                        {
                                                // Only the quantity is used; the amount output is
                                                // discarded. A group with no bucket keeps a quantity
                                                // of 0 and counts as wholly missing.
                                                itemGroup.GetItemsQuantity(out quantity, out int ignoredAmount);
                                                break;
                                        }
                                }

                                if (quantity < group.FromQuantity)
                                {
                                        missingArticleGroups.Add(group);
                                        missingArticles += group.FromQuantity - quantity;
                                        missingQuantities.Add(group.FromQuantity - quantity);
                                }
                        }

                        return missingArticles;
                }

                /// <summary>
                /// Sorts each group's own articles by the promotion's price direction;
                /// PromotedItems is not touched.
                /// </summary>
                public void SortArticlesByPrice()
                {
                        foreach (TmpItemGroup itemGroup in itemGroups)
                        {
                                itemGroup.SortArticlesByPrice(this.Promotion.ApplyToCheaperArticles);
                        }
                }

                /// <summary>
                /// Falls back to "No promotion" when Promotion is null and appends the action count
                /// only once Actions has been set.
                /// </summary>
                public override string ToString()
                {
                        string description = "No promotion";

                        if (this.Promotion != null)
                                description = $"ID={Promotion.ID},Code={Promotion.Code},Order={Promotion.ActivationOrder}:{Promotion.Description}";

                        if (this.Actions != null)
                                description += $",Actions={Actions.Count}";

                        return description;
                }

                /// <summary>
                /// Compares the two promoted lists position by position, so both must already be
                /// filled and in matching order. Lists of different length give false, and two
                /// empty lists give true.
                /// </summary>
                public bool ComparePromotionItemsPriceLevels(TmpPromotion tmpPromo)
                {
                        if (PromotedItems.Count != tmpPromo.PromotedItems.Count)
                                return false;
                        bool comparison = true;
                        for (int i = 0; i < PromotedItems.Count; i++)
                        {
                                if (PromotedItems[i].IsArticle && tmpPromo.PromotedItems[i].IsArticle)
                                {
                                        if (PromotedItems[i].GetArticle().GetPricelevelID(_adapter.GetBLObj()) != tmpPromo.PromotedItems[i].GetArticle().GetPricelevelID(_adapter.GetBLObj()))
                                        {
                                                comparison = false;
                                                break;
                                        }
                                }
                                else
                                {
                                        // Short-circuit evaluation: an article paired with a menu
                                        // fails before GetMenu is called, so GetMenu is only
                                        // reached when both items are menus.
                                        if (PromotedItems[i].IsArticle || tmpPromo.PromotedItems[i].IsArticle || PromotedItems[i].GetMenu().GetPricelevelID(_adapter.GetBLObj()) != tmpPromo.PromotedItems[i].GetMenu().GetPricelevelID(_adapter.GetBLObj()))
                                        {
                                                comparison = false;
                                                break;
                                        }
                                }
                        }
                        return comparison;
                }
        }
}
