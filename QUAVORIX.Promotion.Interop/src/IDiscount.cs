/*
 * Describes a discount applied to items: its DbDiscount record, its quantity, its per-unit and
 * capped amounts, and the items it covers.
 */
using System;
using System.Collections.Generic;
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.Promotion.Interop
{
        public interface IDiscount : IItem
        {
                DbDiscount Data { get; }
                decimal TotalDiscount { get; }
                decimal MaxDiscount { get; set; }
                /// <summary>
                /// TmpPromotionAction.CalculateDiscount writes this after rounding it, and caps it
                /// so that |UnitDiscount × Quantity| stays within MaxDiscount.
                /// </summary>
                decimal UnitDiscount { get; set; }
                /// <summary>
                /// The same method sets this and ForcedDiscountableQuantity to the amount and
                /// quantity it was given, so later steps can reuse those values.
                /// </summary>
                decimal? ForcedDiscountableAmount { get; set; }
                decimal? ForcedDiscountableQuantity { get; set; }
                decimal Quantity { get; }
                void SetQuantity(object bl, decimal value);
                decimal? ForcedUnitDiscount { get; set; }
                DiscountedItem[] DiscountedItems { get; }
                decimal CalculateDiscountAmount(object source, decimal discountableAmount, decimal discountableQuantity, Func<decimal, decimal> round);

                /// <summary>
                /// Get Current Discounted Articles based on current cursors; this value will change if operator change cursor
                /// </summary>
                /// <returns></returns>
                List<IItem> GetCurrentDiscountedArticles();
        }
}
