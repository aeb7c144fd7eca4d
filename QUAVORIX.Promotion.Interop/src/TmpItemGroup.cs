using QUAVORIX.Core.DataClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Utilities;

namespace QUAVORIX.Promotion.Interop
{
    /// <summary>
    /// One item group of a TmpPromotion; holds the candidate items and works out how many times the
    /// group's From/To quantity range is met.
    /// </summary>
    public class TmpItemGroup
    {
        private readonly IPromotionAdapter _adapter;
        private readonly IPromotionNotifier _notifier;
        public readonly TmpPromotion Owner;
        public readonly PromotionItemGroup Group;
        private readonly List<TmpPromoItem> items;

        internal TmpItemGroup(IPromotionAdapter adapter, IPromotionNotifier notifier, TmpPromotion owner, PromotionItemGroup group)
        {
            _adapter = adapter;
            _notifier = notifier;
            Owner = owner;
            Group = group;
            items = new List<TmpPromoItem>();
        }

        /// <summary>
        /// Deep-copies the item list but shares Owner, Group, adapter and notifier. Each copied
        /// item starts with zero used and promotion quantities.
        /// </summary>
        public TmpItemGroup GetACopy()
        {
            TmpItemGroup i = new TmpItemGroup(_adapter, _notifier, Owner, Group);
            foreach (TmpPromoItem item in items)
            {
                i.items.Add(item.GetACopy());
            }
            return i;
        }

        public bool ItemExist(IItem item) => items.FirstOrDefault(x => x.Item.ID == item.ID) != null;

        public void AddItem(IItem item, decimal itemFactor, int itemIndex, int itemGroupID, bool useWeight)
        {
            items.Add(new TmpPromoItem(_adapter, this, item, itemFactor, itemIndex, itemGroupID, useWeight));
        }

        public void GetItemsQuantity(out int soldQuantity, out int returnedQuantity)
        {
            GetItemsQuantity(out soldQuantity, out returnedQuantity, out _);
        }

        /// <summary>
        /// Sums available quantity per distinct ItemIndex, sold and returned apart. Each sum is
        /// rounded down to cents before the factor is applied and then floored. Example: 2.999 sold
        /// with the 1.03 factor gives 2.99 * 1.03 = 3.0797, which floors to 3.
        /// </summary>
        public void GetItemsQuantity(out int soldQuantity, out int returnedQuantity, out bool thereAreReturned)
        {
            decimal qtyFactor = decimal.One;
            // The 1.03 factor lets quantities a little under a whole unit still count as that
            // unit. Example: 0.98 * 1.03 = 1.0094, which floors to 1.
            if (_adapter.IsMultiSplitManagerAvailable())
            {
                qtyFactor = 1.03M;
            }

            soldQuantity = 0;
            returnedQuantity = 0;
            thereAreReturned = false;

            var itemsIndexes = items.Select(i => i.ItemIndex).Distinct();

            foreach (var itemIndex in itemsIndexes)
            {
                decimal soldItemQty = default(decimal);
                decimal retItemQty = default(decimal);
                for (int i = 0; i < items.Count; i++)
                {
                    var item = items[i];

                    if (item.ItemIndex == itemIndex)
                    {
                        if (item.ItemSign < 0)
                        {
                            // Returned items have negative available quantity, so subtracting
                            // keeps retItemQty positive.
                            retItemQty -= item.QuantityAvailable;
                        }
                        else
                        {
                            soldItemQty += item.QuantityAvailable;
                        }
                    }
                }

                if (soldItemQty != 0)
                {
                    soldItemQty = Util.Round(soldItemQty, 0.01M, Util.RoundingMethod.ToNegInf);
                    soldQuantity += Convert.ToInt32(Math.Floor(soldItemQty * qtyFactor));
                }
                if (retItemQty != 0)
                {
                    thereAreReturned = true;
                    retItemQty = Util.Round(retItemQty, 0.01M, Util.RoundingMethod.ToNegInf);
                    returnedQuantity += Convert.ToInt32(Math.Floor(retItemQty * qtyFactor));
                }
            }
        }

        /// <summary>
        /// Works out how many promotions the sold and returned items allow. int.MaxValue means
        /// unlimited; int.MaxValue - 1 marks the wide range that starts at 0 and ends at 999 or
        /// more.
        /// </summary>
        public void CheckPromoQuantity(out int soldPromos, out int returnedPromos)
        {
            GetItemsQuantity(out var soldQty, out var returnedQty, out var thereAreReturned);

            // With no returns at all and a zero FromQuantity, returned promos are unlimited and
            // soldQty is left unchanged.
            if (returnedQty == 0 && Group.FromQuantity == 0 && !thereAreReturned)
            {
                returnedPromos = int.MaxValue;
            }
            else
            {
                // Divides by ToQuantity, so a zero ToQuantity throws. Example: 7 returned with
                // From 2 and To 3 gives 2 full promos and a remainder of 1; 1 < 2, so the 1 is
                // deducted from soldQty.
                returnedPromos = returnedQty / Group.ToQuantity;
                returnedQty -= returnedPromos * Group.ToQuantity;
                if (returnedQty >= Group.FromQuantity)
                {
                    returnedPromos++;
                    returnedQty = 0;
                }

                soldQty -= returnedQty;
            }

            /*
             -> caso "promozione 1 euro"
            In questo caso abbiamo definito la promo più larga, diciamo da 0 in poi. 
            Il controllo dovrebbe valutare l'importo di tutti gli articoli al posto della quantità totale.
            */
            if (Group.FromQuantity == 0 && !(Group.ToQuantity < 999))
            {
                // The wide-range case is limited only by MinGroupAmount when one is set.
                soldPromos = int.MaxValue - 1;

                bool isReturn = returnedPromos != 0 && returnedPromos != int.MaxValue;

                if (isReturn)
                {
                    returnedPromos = int.MaxValue - 1;
                }

                if (Group.MinGroupAmount != null)
                {
                    List<TmpPromoItem> promotedItems = new List<TmpPromoItem>();
                    // Collects one promotion's worth of items with the matching sign, then sums
                    // their discounted amounts.
                    GetPromotedItems(promotedItems, isReturn, 1);
                    decimal amount = 0;
                    for (int i = 0; i < promotedItems.Count; i++)
                    {
                        amount += promotedItems[i].DiscountedAmount;
                    }

                    // Example: |amount| 25 with MinGroupAmount 10 allows 2 promotions.
                    int ipromos = Convert.ToInt32(Math.Floor(Math.Abs(amount) / Group.MinGroupAmount.Value));

                    if (isReturn)
                    {
                        returnedPromos = Math.Min(returnedPromos, ipromos);
                    }
                    else
                    {
                        soldPromos = Math.Min(soldPromos, ipromos);
                    }
                }

                return; //~ esco dal metodo
            }
            else if (soldQty == 0 && Group.FromQuantity == 0)
            {
                soldPromos = int.MaxValue;

                return; //~ esco dal metodo
            }

            // Example: 8 sold with From 2 and To 3 gives 2 full promos and a remainder of 2; 2 >=
            // 2, so the result is 3.
            soldPromos = soldQty / Group.ToQuantity;
            soldQty -= soldPromos * Group.ToQuantity;

            if (soldQty >= Group.FromQuantity) soldPromos++;
        }

        public void SortArticlesByPrice(bool cheaperFirst)
        {
            TmpPromoItem.SortItemsByPrice(_adapter, items, cheaperFirst);
        }

        public void AddAllItems(List<TmpPromoItem> list)
        {
            list.AddRange(items);
        }

        /// <summary>
        /// Appends to promotedItems the items covering numPromotions times the group range, with
        /// the matching sign and optional price-level filter.
        /// </summary>
        public void GetPromotedItems(List<TmpPromoItem> promotedItems, bool returned, int numPromotions)
        {
            GetPromotedItems(promotedItems, returned, numPromotions, null);
        }

        /// <summary>
        /// Re-sorts the group's own items list in place, so item order changes for later callers.
        /// Items already in promotedItems before the call are never removed here.
        /// </summary>
        public void GetPromotedItems(List<TmpPromoItem> promotedItems, bool returned, int numPromotions, List<int> filterPriceLevelIDs)
        {
            var totalQuantity = 0M;
            int i = 0;
            int initialPromotedItemsCount = promotedItems.Count;
            var groupToQuantity = Group.ToQuantity * numPromotions;
            var groupFromQuantity = Group.FromQuantity * numPromotions;

            // When ApplyToPromotedArticles is set, items with smaller previous promo amounts come
            // first, then price order, then other tie-breakers.
            if (Owner.Promotion.ApplyToPromotedArticles)
            {
                items.Sort((TmpPromoItem i1, TmpPromoItem i2) =>
                {
                    decimal result = 0;
                    if (Math.Abs(i1.QuantityAvailable) > 0 && Math.Abs(i2.QuantityAvailable) > 0)
                    {
                        result = Math.Abs(i1.PreviousPromosAmount) - Math.Abs(i2.PreviousPromosAmount);
                    }

                    if (result == 0)
                    {
                        result = TmpPromoItem.ComparePromoItems(_adapter, i1, i2, Owner.Promotion.ApplyToCheaperArticles);
                    }

                    // On ties, larger available quantity comes first, but an item whose quantity
                    // exactly equals the requested quantity comes before all others.
                    if (result == 0 && groupToQuantity >= 1)
                    {
                        result = Math.Abs(i2.QuantityAvailable) - Math.Abs(i1.QuantityAvailable);

                        if (result != 0)
                        {
                            if (Math.Round(Math.Abs(i2.QuantityAvailable), 5) == Math.Abs(groupToQuantity))
                            {
                                result = 1;
                            }

                            if (Math.Round(Math.Abs(i1.QuantityAvailable), 5) == Math.Abs(groupToQuantity))
                            {
                                result = -1;
                            }
                        }
                    }

                    if (result == 0)
                    {
                        result = i2.Item.ItemType - i1.Item.ItemType;
                    }

                    if (result == 0)
                    {
                        if (i2.IsArticle && i1.IsArticle)
                        {
                            result = string.Compare(i2.GetArticle().Data.Code, i1.GetArticle().Data.Code, false, System.Globalization.CultureInfo.InvariantCulture);
                        }
                        else if (!i2.IsArticle && !i1.IsArticle)
                        {
                            result = string.Compare(i2.GetMenu().Data.Code, i1.GetMenu().Data.Code, false, System.Globalization.CultureInfo.InvariantCulture);
                        }

                        if (result == 0)
                        {
                            // The hash-code difference is the last tie-breaker, keeping the order
                            // stable among otherwise equal items.
                            result = i2.Item.GetHashCode() - i1.Item.GetHashCode();
                        }
                    }

                    return result > 0 ? 1 : (result < 0 ? -1 : 0);
                });
            }
            else
            {
                items.Sort((TmpPromoItem i1, TmpPromoItem i2) =>
                {
                    decimal result = TmpPromoItem.ComparePromoItems(_adapter, i1, i2, Owner.Promotion.ApplyToCheaperArticles);

                    if (result == 0 && groupToQuantity >= 1)
                    {
                        result = Math.Abs(i2.QuantityAvailable) - Math.Abs(i1.QuantityAvailable);

                        if (result != 0)
                        {
                            if (Math.Round(Math.Abs(i2.QuantityAvailable), 5) == Math.Abs(groupToQuantity))
                            {
                                result = 1;
                            }

                            if (Math.Round(Math.Abs(i1.QuantityAvailable), 5) == Math.Abs(groupToQuantity))
                            {
                                result = -1;
                            }
                        }
                    }

                    if (result == 0)
                    {
                        result = i2.Item.ItemType - i1.Item.ItemType;
                    }

                    if (result == 0)
                    {
                        if (i2.IsArticle && i1.IsArticle)
                        {
                            result = string.Compare(i2.GetArticle().Data.Code, i1.GetArticle().Data.Code, false, System.Globalization.CultureInfo.InvariantCulture);
                        }
                        else if (!i2.IsArticle && !i1.IsArticle)
                        {
                            result = string.Compare(i2.GetMenu().Data.Code, i1.GetMenu().Data.Code, false, System.Globalization.CultureInfo.InvariantCulture);
                        }

                        if (result == 0)
                        {
                            result = i2.Item.GetHashCode() - i1.Item.GetHashCode();
                        }
                    }

                    return result > 0 ? 1 : (result < 0 ? -1 : 0);
                });
            }

            int itmCount = items.Count;

            // Rounding to 5 places stops tiny decimal leftovers from taking one more item.
            while (Math.Round(totalQuantity,5) < groupToQuantity && i < itmCount)
            {
                var tpi = items[i++];

                if ((tpi.ItemSign < 0) != returned)
                    continue;

                if (filterPriceLevelIDs?.Count > 0)
                {
                    var priceLevelID = tpi.IsArticle ? tpi.GetArticle().GetPricelevelID(_adapter.GetBLObj()) : tpi.GetMenu().GetPricelevelID(_adapter.GetBLObj());
                    if (!filterPriceLevelIDs.Contains(priceLevelID)) continue;
                }

                var howMuchStillAvailable = Math.Abs(tpi.QuantityAvailable);
                // Only whole units already taken count toward the remaining quantity. A fractional
                // total can therefore let the last item push the sum above groupToQuantity; the
                // trim below handles that.
                var alreadySum = Math.Truncate(Math.Round(totalQuantity,5));

                if (howMuchStillAvailable > groupToQuantity - alreadySum)
                {
                    tpi.PromotionQuantity = groupToQuantity - alreadySum;
                }
                else
                {
                    tpi.PromotionQuantity = howMuchStillAvailable;
                }

                if (tpi.PromotionQuantity > 0)
                {
                    totalQuantity += tpi.PromotionQuantity;
                    promotedItems.Add(tpi);
                }
            }

            // If the minimum is not reached, only the items added by this call are removed
            // again.
            if (Math.Round(totalQuantity) < groupFromQuantity)
            {
                for (int k = initialPromotedItemsCount; k < promotedItems.Count; k++)
                {
                    promotedItems[k].PromotionQuantity = 0;
                }
                promotedItems.RemoveRange(initialPromotedItemsCount, promotedItems.Count - initialPromotedItemsCount);
                totalQuantity = default(decimal);
            }

            // Drops items from the end whose quantity exactly divides the excess, but only while
            // the total stays at or above groupToQuantity.
            if (totalQuantity > groupToQuantity)
            {
                for (i = promotedItems.Count - 1; i >= initialPromotedItemsCount && totalQuantity > groupToQuantity; i--)
                {
                    var tpi = promotedItems[i];
                    decimal rest = totalQuantity - groupToQuantity;

                    if ((rest % tpi.PromotionQuantity == 0) && (totalQuantity - tpi.PromotionQuantity >= groupToQuantity))
                    {
                        totalQuantity -= tpi.PromotionQuantity;
                        tpi.PromotionQuantity = 0;

                        promotedItems.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Marks as used, in the first matching target item, the quantity that source consumed in a
        /// promotion. Composite promotions also match articles linked through their components.
        /// </summary>
        public void DeductItem(TmpPromoItem source)
        {
            foreach (TmpPromoItem target in items)
            {
                if (target.Item.ItemType != source.Item.ItemType)
                    continue;

                bool isComposite = false;

                if (target.Owner.Owner.Promotion.IsComposite)
                {
                    if (target.IsArticle)
                    {
                        isComposite = source.GetArticle().GetArticles(false).Any(x => x.ID == target.Item.ID) ||
                                      target.GetArticle().GetArticles(false).Any(x => x.ID == source.Item.ID);
                    }
                }

                // The non-short-circuit | evaluates both sides; with bools the result is the same
                // as ||.
                if (target.Item.ID == source.Item.ID | isComposite)
                {
                    if (target.UseWeight == source.UseWeight)
                    {
                        // Compares in base units (quantity * ItemFactor) at 0.001 precision, so
                        // items with different factors can be matched.
                        if (Math.Abs(Util.Round(target.QuantityAvailable * target.ItemFactor, 0.001m)) >= Util.Round(source.PromotionQuantity * source.ItemFactor, 0.001m))
                        {
                            bool cancel = true;
                            decimal itemFactor = target.ItemFactor;
                            int itemIndex = target.ItemIndex;
                            // The notifier can clear cancel to skip this target and keep looking
                            // at the next one.
                            _notifier.PromotionDistributeItem(target.Item, source.Item, source, target, null, ref itemFactor, ref itemIndex, ref cancel);
                            if (cancel)
                            {
                                // Converts source base units back into target units. Example: 2 at
                                // factor 6 into a target with factor 12 gives 1.
                                target.QuantityUsed += Util.Round(source.PromotionQuantity * source.ItemFactor / target.ItemFactor, 0.001m);
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (target.UseWeight)
                        {
                            // A weighted target is fully consumed against a unit-counted source.
                            target.QuantityUsed += Util.Round(Math.Abs(target.QuantityAvailable), 0.001m);

                            break;
                        }

                        if (source.UseWeight) target.QuantityUsed += 1;
                    }
                }
            }
        }
    }

    /// <summary>
    /// One sale line as seen by a promotion item group. Quantities are in group units, meaning line
    /// quantity divided by ItemFactor.
    /// </summary>
    public class TmpPromoItem
    {
        private readonly IPromotionAdapter _adapter;
        public readonly TmpItemGroup Owner;
        public IItem Item;
        public decimal QuantityUsed;   //Quantity of articles destroied in promotion application process
        public decimal PromotionQuantity; //Quantity of articles used in this promotion

        public decimal FreeQuantity;    //Quantity obtained in promotion application process
        public decimal OfferedQuantity;        //Quantity offered to obtain a promotion
        public readonly int ItemIndex;
        public readonly decimal ItemFactor;
        public readonly bool UseWeight;
        public readonly int ItemGroupID;
        public readonly int ItemSign;

        /// <summary>
        /// An Item that is neither an article nor a menu makes GetArticle and GetMenu throw; the
        /// constructor refuses such items.
        /// </summary>
        public bool IsArticle => Item != null && Item is IArticle;

        public IArticle GetArticle()
        {
            if (Item != null && Item is IArticle)
            {
                return Item as IArticle;
            }
            else
            {
                throw new ApplicationException("Item not assigned or not TransArticle");
            }
        }

        public IMenu GetMenu()
        {
            if (Item != null && Item is IMenu)
            {
                return Item as IMenu;
            }
            else
            {
                throw new ApplicationException("Item not assigned or not TransMenu");
            }
        }

        public decimal DiscountedAmount
        {
            get
            {
                if (IsArticle)
                {
                    IArticle article = GetArticle();
                    decimal discountedValueToReturn = article.GetTotalDiscountedPrice(_adapter.GetBLObj());
                    if (Owner.Owner.Promotion.IsComposite)
                    {
                        //--~ Consider also the discounted value of the BOM components ( based on the relative reductions)

                        var discountableAtricles = article.GetArticles(false)
                            .Where(x => !x.ExcludedFromPromotions);

                        foreach (IArticle bomArticle in discountableAtricles)
                        {
                            discountedValueToReturn += bomArticle.GetTotalDiscountedPrice(_adapter.GetBLObj());
                        }
                    }

                    return discountedValueToReturn;
                }
                else
                {
                    return GetMenu().GetTotalDiscountedPrice(_adapter.GetBLObj());
                }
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
                else
                {
                    return GetMenu().TmpPromosAmount;
                }
            }
        }

        public decimal PreviousPromosAmount
        {
            get
            {
                if (TmpPromosAmount == null)
                {
                    return decimal.Zero;
                }
                else
                    return TmpPromosAmount.GetPreviousPromosAmount(Owner.Owner.Promotion.ApplyToPromotedArticles);
            }
            // The setter throws when TmpPromosAmount is null, unlike the getter, which returns
            // zero.
            set
            {
                TmpPromosAmount.SetPreviousPromosAmount(PromotionQuantity * ItemFactor, value, Owner.Owner.Promotion.ApplyToPromotedArticles);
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
                else
                {
                    return GetMenu().PromotionValues;
                }
            }
        }

        public decimal GetPreviousPromosAmountOverMultipleSlots(decimal quantityToCheck)
        {
            if (TmpPromosAmount == null)
            {
                return decimal.Zero;
            }
            else
                return TmpPromosAmount.GetPreviousPromosAmount(quantityToCheck, Owner.Owner.Promotion.ApplyToPromotedArticles);
        }

        public decimal AllPreviousPromosAmount
        {
            get
            {
                if (TmpPromosAmount == null)
                {
                    return decimal.Zero;
                }
                else
                    return TmpPromosAmount.GetAllPreviousPromosAmount();
            }
        }

        public decimal ItemAmount
        {
            get
            {
                decimal value;

                if (IsArticle)
                {
                    value = GetArticleAmount(GetArticle());
                }
                else
                {
                    // Promotion quantity is capped at the line quantity. The menu price is per
                    // unit times ItemSign, so returned lines give negative values.
                    decimal prQty = Math.Min(PromotionQuantity, Math.Abs(Quantity));
                    value = Util.Round(prQty * GetMenu().GetTotalPrice(_adapter.GetBLObj()) / GetMenu().GetQuantity(_adapter.GetBLObj()) * ItemFactor * ItemSign, _adapter.GetCentFactor());
                }
                return value;
            }
        }

        public decimal GetArticleAmount(IArticle article)
        {
            decimal prQty = Math.Min(PromotionQuantity, Math.Abs(Quantity));
            decimal value = default(decimal);

            if (!article.GetIsCountedArticle(_adapter.GetBLObj()))
            {
                //~ handle discounted price and equivalent quantity of non counted items diversely
                value = UseWeight
                    ? Util.Round(prQty * article.GetTotalPrice(_adapter.GetBLObj()) / article.GetNotCountedQty(_adapter.GetBLObj()) * ItemFactor * ItemSign, _adapter.GetCentFactor())
                    : Util.Round(prQty * article.GetTotalPrice(_adapter.GetBLObj()) * ItemFactor, _adapter.GetCentFactor());
            }
            else
            {
                value = Util.Round(prQty * article.GetUnitPrice(_adapter.GetBLObj()) * ItemFactor * ItemSign, _adapter.GetCentFactor());
            }

            if (Owner.Owner.Promotion.IsComposite)
            {
                //--~ Consider also the value of the BOM components ( based on the relative reductions)

                var discountableAtricles = article.GetArticles(false)
                    .Where(x => !x.ExcludedFromPromotions);

                foreach (IArticle bomArticle in discountableAtricles)
                {
                    // Recursive: component articles that are themselves composite add their own
                    // components too.
                    value += GetArticleAmount(bomArticle);
                }
            }

            return value;
        }

        /// <summary>
        /// QuantityUsed is stored positive. ItemSign keeps the available quantity on the same side
        /// of zero as Quantity: sold lines lose quantity, returned lines gain toward zero.
        /// </summary>
        public decimal QuantityAvailable => Quantity - QuantityUsed * ItemSign;

        public decimal Quantity
        {
            get
            {
                decimal value;

                if (IsArticle)
                {
                    IArticle article = GetArticle();
                    value = UseWeight
                        ? Util.Round(article.GetNotCountedQty(_adapter.GetBLObj()), 0.0001m)
                        : article.GetSafeQuantity(_adapter.GetBLObj());
                }
                else
                {
                    value = GetMenu().GetQuantity(_adapter.GetBLObj());
                }

                // Weighted quantities round up to cents. Example: 0.3333 kg with factor 1 gives
                // 0.34.
                return UseWeight ? Util.Round(value / ItemFactor, 0.01m, Util.RoundingMethod.ToPosInf) : Util.Round(value / ItemFactor, 0.0001m);
            }
        }

        internal TmpPromoItem(IPromotionAdapter adapter, TmpItemGroup owner, IItem item, decimal factor, int itemIndex, int itemGroupID, bool useWeight)
        {
            _adapter = adapter;
            Owner = owner;
            Item = item;
            ItemFactor = factor;
            UseWeight = useWeight;
            ItemIndex = itemIndex;
            ItemGroupID = itemGroupID;

            if (item is IArticle art)
            {
                // Only a negative quantity with a non-negative price counts as a return. A
                // negative quantity with a negative price is still treated as sold.
                ItemSign = art.GetSafeQuantity(_adapter.GetBLObj()) < 0 && art.GetUnitPrice(_adapter.GetBLObj()) >= 0 ? -1 : 1;
            }
            else if (item is IMenu menu)
            {
                ItemSign = menu.GetQuantity(_adapter.GetBLObj()) < 0 && menu.GetMenuPrice(_adapter.GetBLObj()) >= 0 ? -1 : 1;
            }
            else
            {
                throw new ApplicationException($"Error, the item type {Item.GetType().Name} not supported by TmpPromoItem");
            }
        }

        public TmpPromoItem GetACopy()
        {
            TmpPromoItem i = new TmpPromoItem(_adapter, Owner, Item, ItemFactor, ItemIndex, ItemGroupID, UseWeight);

            return i;
        }

        public static void SortItemsByPrice(IPromotionAdapter adapter, List<TmpPromoItem> items, bool cheaperFirst)
        {
            SortItemsByPrice(adapter, items, cheaperFirst, 1);
        }

        public static void SortItemsByPrice(IPromotionAdapter adapter, List<TmpPromoItem> items, bool cheaperFirst, int priorityQuantity)
        {
            items.Sort((TmpPromoItem i1, TmpPromoItem i2) =>
            {
                decimal result = ComparePromoItems(adapter, i1, i2, cheaperFirst);

                // When prices tie, an item whose available quantity equals priorityQuantity comes
                // first. A priorityQuantity of 0 disables this rule.
                if (result == 0 && priorityQuantity != 0 && i1.QuantityAvailable != i2.QuantityAvailable)
                {
                    if (i1.QuantityAvailable == priorityQuantity)
                    {
                        result = -1; //~ i1 is first
                    }
                    else if (i2.QuantityAvailable == priorityQuantity)
                    {
                        result = 1; //~ i2 is first
                    }
                }

                if (result > 0)
                {
                    return 1;
                }
                else if (result < 0)
                {
                    return -1;
                }
                else
                    return 0;
            });
        }

        private static decimal GetPrice(IPromotionAdapter adapter, TmpPromoItem item)
        {
            decimal value;

            if (item.IsArticle)
            {
                //~ changed from UnitPrice to TotalPrice to account for discounted prices of non counted items
                if (!item.GetArticle().GetIsCountedArticle(adapter.GetBLObj()))
                {
                    value = item.GetArticle().GetTotalPrice(adapter.GetBLObj()) * item.ItemFactor;
                }
                else
                {
                    value = item.GetArticle().GetUnitPrice(adapter.GetBLObj()) * item.ItemFactor;
                }

                if (item.Owner.Owner.Promotion.IsComposite)
                {
                    //--~ Consider also the price of the BOM components ( based on the relative reductions)

                    var discountableAtricles = item.GetArticle()
                        .GetArticles(false)
                        .Where(x => !x.ExcludedFromPromotions);

                    foreach (IArticle bomArticle in discountableAtricles)
                    {
                        if (!bomArticle.GetIsCountedArticle(adapter.GetBLObj()))
                        {
                            value += bomArticle.GetTotalPrice(adapter.GetBLObj()) * item.ItemFactor;
                        }
                        else
                        {
                            value += bomArticle.GetUnitPrice(adapter.GetBLObj()) * item.ItemFactor;
                        }
                    }
                }
            }
            else
            {
                // Menu price per single unit. A zero menu quantity makes this division throw.
                value = item.GetMenu().GetTotalPrice(adapter.GetBLObj()) / item.GetMenu().GetQuantity(adapter.GetBLObj()) * item.ItemFactor;
            }

            return value;
        }

        internal static decimal ComparePromoItems(IPromotionAdapter adapter, TmpPromoItem item0, TmpPromoItem item1, bool cheaperFirst)
        {
            decimal price0 = GetPrice(adapter, item0);
            decimal price1 = GetPrice(adapter, item1);

            // Rounding to 6 places keeps tiny price differences from deciding the order; with
            // cheaperFirst the sign is flipped.
            decimal result = Math.Round(price1 - price0, 6);

            if (cheaperFirst)
            {
                result = -result;
            }

            return result;
        }

        public override string ToString()
        {
            if (Item == null)
                return base.ToString() + ": No item";

            string s = IsArticle ? "Art.: " : "Menu: ";
            s += Item.GetDescription(_adapter.GetBLObj()) + ", Qty " + Quantity.ToString() + ", Avail. " + QuantityAvailable.ToString() + ", Used " + QuantityUsed.ToString();
            return s;
        }
    }
}
