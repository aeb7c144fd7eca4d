/*
 * Spreads promotion amounts over an article's individual units and reads them back, so a later
 * lookup for a quantity returns the amounts already recorded on those units. Each slot holds a
 * used quantity capped at 1 and an accumulated amount. SetPreviousPromosAmount fills the
 * least-used slots first, the GetPreviousPromosAmount overloads pick slots by the least-used or
 * least-amount rule, and GetAllPreviousPromosAmount totals every slot. All calls share one
 * fixed-size array, so results depend on the order in which amounts were set.
 */
using System;
using System.Linq;
using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities;

namespace QUAVORIX.Promotion.Interop
{
        public class TmpPromosAmountContainer
        {
                /// <summary>
                /// Fixed-size slot array; each slot's Amount accumulates every share written to it.
                /// </summary>
                private readonly TmpPromosAmountItem[] items;

                /// <summary>
                /// articleQuantity becomes the slot count. SetPreviousPromosAmount and
                /// GetPreviousPromosAmount(bool) index the chosen slot without checking the length,
                /// so they need at least one slot.
                /// </summary>
                public TmpPromosAmountContainer(int articleQuantity)
                {
                        this.items = new TmpPromosAmountItem[articleQuantity];
                }

                /// <summary>
                /// Splits amount over the slots in proportion to quantity: each pass takes the slot
                /// with the least |QuantityUsed| and fills its free part. Example, with three empty
                /// slots, quantityToUse 1.5, amount 3 and not promoted: slot 0 takes quantity 1 and
                /// 1 × 3 / 1.5 = 2, leaving 0.5 and 1 to place; slot 1 then takes 0.5 and the
                /// remaining 1, giving slots (1, 2), (0.5, 1), (0, 0).
                /// </summary>
                public void SetPreviousPromosAmount(decimal quantityToUse, decimal amount, bool applyToPromotedArticles)
                {
                        // Tracks the amount not yet assigned, so the last slot reached receives
                        // the exact remainder and the slot amounts add up to amount.
                        decimal quantityRemainingToDistribute = amount;
                        decimal quantityToDistribute = Util.Round(quantityToUse, 0.001m, Util.RoundingMethod.RoundToEven);

                        while (Math.Abs(quantityToDistribute) > 0)
                        {
                                int itemToUseIndex = 0;
                                // Starting at decimal.MinValue makes the absolute value the
                                // largest decimal, so the first slot is always a candidate. Strict
                                // < keeps the earliest slot on ties, and a slot at zero ends the
                                // search.
                                decimal minItemQuantityUsed = decimal.MinValue;
                                for (int i = 0; i < this.items.Length; i++)
                                {
                                        if (Math.Abs(this.items[i].QuantityUsed) < Math.Abs(minItemQuantityUsed))
                                        {
                                                minItemQuantityUsed = this.items[i].QuantityUsed;
                                                itemToUseIndex = i;
                                                if (minItemQuantityUsed == 0) break;
                                        }
                                }
                                decimal itemAvailableQuantity = Decimal.One - Math.Abs(this.items[itemToUseIndex].QuantityUsed);
                                // When promoted articles are targeted, or the chosen slot is
                                // already full, the slot offers a whole unit again, so amounts
                                // stack onto used slots and the cap below holds QuantityUsed at 1.
                                if (applyToPromotedArticles || itemAvailableQuantity == 0)
                                {
                                        itemAvailableQuantity = 1;
                                }
                                // For a negative quantity the capacity is negated so it has the
                                // same sign as quantityToDistribute, and the subtraction below
                                // moves toward zero.
                                if (quantityToUse < 0)
                                {
                                        itemAvailableQuantity = -itemAvailableQuantity;
                                }

                                if (Math.Abs(itemAvailableQuantity) >= Math.Abs(quantityToDistribute))
                                {
                                        this.items[itemToUseIndex].QuantityUsed += quantityToDistribute;
                                        if (this.items[itemToUseIndex].QuantityUsed > 1)
                                        {
                                                this.items[itemToUseIndex].QuantityUsed = 1; //Force current item quantity to 1
                                        }
                                        this.items[itemToUseIndex].Amount += quantityRemainingToDistribute;
                                        quantityToDistribute = 0;
                                }
                                else
                                {
                                        this.items[itemToUseIndex].QuantityUsed += itemAvailableQuantity;
                                        if (this.items[itemToUseIndex].QuantityUsed > 1)
                                        {
                                                this.items[itemToUseIndex].QuantityUsed = 1; //Force current item quantity to 1
                                        }

                                        // The slot's share is proportional to the quantity it
                                        // took, and the signs of itemAvailableQuantity and
                                        // quantityToUse cancel out. The divisor is the unrounded
                                        // quantityToUse.
                                        decimal amountToDistribute = itemAvailableQuantity * amount / quantityToUse;
                                        this.items[itemToUseIndex].Amount += amountToDistribute;

                                        quantityToDistribute -= itemAvailableQuantity;
                                        quantityRemainingToDistribute -= amountToDistribute;
                                }
                        }
                }

                /// <summary>
                /// Sums the amounts of the slots that would cover quantityToCheck, visiting each
                /// slot at most once in least-used order, or in least-|Amount| order when
                /// applyToPromotedArticles is set. With the slots from the example above and no
                /// promotion, 1.5 takes slot 2 (free 1) and then slot 1 (free 0.5), returning 0 + 1
                /// = 1.
                /// </summary>
                public decimal GetPreviousPromosAmount(decimal quantityToCheck, bool applyToPromotedArticles)
                {
                        System.Collections.Generic.List<int> itemIndexes = new System.Collections.Generic.List<int>();

                        quantityToCheck = Util.Round(Math.Abs(quantityToCheck), 0.001m, Util.RoundingMethod.RoundToEven);
                        int itemToUseIndex;
                        do
                        {
                                itemToUseIndex = -1;
                                if (applyToPromotedArticles)
                                {
                                        decimal minValue = decimal.MaxValue;
                                        for (int i = 0; i < this.items.Length; i++)
                                        {
                                                if (Math.Abs(this.items[i].Amount) < Math.Abs(minValue) && !itemIndexes.Contains(i))
                                                {
                                                        minValue = this.items[i].Amount;
                                                        itemToUseIndex = i;
                                                        if (minValue == 0) break;
                                                }
                                        }
                                }
                                else
                                {
                                        decimal minValue = decimal.MinValue;
                                        for (int i = 0; i < items.Length; i++)
                                        {
                                                if (Math.Abs(this.items[i].QuantityUsed) < Math.Abs(minValue) && !itemIndexes.Contains(i))
                                                {
                                                        minValue = this.items[i].QuantityUsed;
                                                        itemToUseIndex = i;
                                                        if (minValue == 0) break;
                                                }
                                        }
                                }

                                // A slot counts for its free quantity, or for a whole unit when
                                // promoted or already full, which mirrors the capacity rule used
                                // when writing.
                                if (itemToUseIndex >= 0)
                                {
                                        itemIndexes.Add(itemToUseIndex);
                                        decimal itemAvailableQuantity = Decimal.One - Math.Abs(this.items[itemToUseIndex].QuantityUsed);
                                        if (applyToPromotedArticles || itemAvailableQuantity == 0)
                                        {
                                                itemAvailableQuantity = 1;
                                        }
                                        quantityToCheck -= itemAvailableQuantity;
                                }
                        } while (quantityToCheck > 0 && itemToUseIndex >= 0);

                        decimal previousPromosAmount = 0;
                        foreach (int itemIndex in itemIndexes)
                        {
                                previousPromosAmount += this.items[itemIndex].Amount;
                        }

                        // If the slots run out first, the partial sum is still returned and only a
                        // trace message records the shortfall.
                        if (quantityToCheck > 0)
                        {
                                Trace.Trc("***** ERROR: GetPreviousPromosAmount didn't find enough slots, remaining quantity is {0}", quantityToCheck);
                        }

                        return previousPromosAmount;
                }

                /// <summary>
                /// Returns one slot's Amount: the slot with the smallest |Amount| when
                /// checkMinimumAmount is set, otherwise the slot with the least |QuantityUsed|, the
                /// earliest one on ties.
                /// </summary>
                public decimal GetPreviousPromosAmount(bool checkMinimumAmount)
                {
                        if (checkMinimumAmount)
                        {
                                int itemToUseIndex = 0;
                                decimal minValue = decimal.MinValue;
                                for (int i = 0; i < items.Length; i++)
                                {
                                        if (Math.Abs(this.items[i].Amount) < Math.Abs(minValue))
                                        {
                                                minValue = this.items[i].Amount;
                                                itemToUseIndex = i;
                                                if (minValue == 0) break;
                                        }
                                }
                                return this.items[itemToUseIndex].Amount;
                        }
                        else
                        {
                                int itemToUseIndex = 0;
                                decimal minValue = decimal.MinValue;
                                for (int i = 0; i < items.Length; i++)
                                {
                                        if (Math.Abs(this.items[i].QuantityUsed) < Math.Abs(minValue))
                                        {
                                                minValue = items[i].QuantityUsed;
                                                itemToUseIndex = i;
                                                if (minValue == 0) break;
                                        }
                                }
                                return this.items[itemToUseIndex].Amount;
                        }
                }

                /// <summary>
                /// Totals every slot, used or not; for the example slots it returns 2 + 1 + 0 = 3,
                /// the full amount written.
                /// </summary>
                public decimal GetAllPreviousPromosAmount()
                {
                        decimal previousPromosAmount = 0;
                        for (int i = 0; i < items.Length; i++)
                        {
                                previousPromosAmount += this.items[i].Amount;
                        }
                        return previousPromosAmount;
                }
        }
}
