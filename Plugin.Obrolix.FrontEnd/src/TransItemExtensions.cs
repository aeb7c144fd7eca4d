/*
 * Extensions on TransItem that attach promotion discounts and keep per-item flags in custom
 * fields. AddObrolixDiscount first asks TransDiscountByCode for a discount with the same code and
 * merges into it. Otherwise InternalCreateTransDiscount builds a discount through the owning
 * Transaction, and the new discount is tagged with the promotion code and added to the item. The
 * processed, bonus and gift flags are booleans stored under fixed custom-field keys and read back
 * with false as the fallback.
 */
using System;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Utilities;
using Trace = Valnotia.Diagnostic.Trace;

namespace Plugin.Obrolix.FrontEnd
{
    internal static class TransItemExtensions
    {
        private static string _customFieldProcessed = "OBROLIX_PROCESSED";

        internal static TransDiscount AddObrolixDiscount(
            this TransItem transItem,
            BLogic bLogic,
            DbDiscount data,
            DiscountedItem[] discountedItem,
            decimal discountValue,
            string discountCode)
        {
            // Discounts are merged by DbDiscount code, so a second call with the same code extends
            // the first discount instead of adding another.
            var transDiscount = transItem.TransDiscountByCode(data.Code);
            if (transDiscount != null)
            {
                var discountItems = transDiscount.DiscountedItems.ToList();
                discountItems.AddRange(discountedItem.ToList());
                transDiscount.DiscountedItems = discountItems.ToArray();
                // Amounts add up as absolute values: an existing 2.00 plus a call with -1.50 gives
                // 3.50. The promotion code set on the first call is kept.
                transDiscount.ManualDiscount += Math.Abs(discountValue);
                return transDiscount;
            }

            // The discount is created with fromPromotions false, the positive amount as its manual
            // discount and no overridden discount values.
            transDiscount = transItem?.InternalCreateTransDiscount(bLogic, data,
                discountedItem, false, Math.Abs(discountValue), null);

            // Null when the item is none of the three supported kinds, and then nothing is added.
            if (transDiscount == null)
                return null;

            transDiscount.ObrolixPromotionCode(discountCode);
            transItem.AddItem(bLogic, transDiscount);

            return transDiscount;
        }

        /// <summary>
        /// A Transaction always creates the discount. It is the item itself when the item is a
        /// Transaction, or else the OwnerTransaction of a TransMenu or TransArticle. Any other item
        /// kind gives null.
        /// </summary>
        private static TransDiscount InternalCreateTransDiscount(this TransItem transItem, BLogic bLogic, DbDiscount data,
            DiscountedItem[] discountedItem, bool fromPromotions, decimal manualDiscount,
            DbDiscountValue[] overriddenDiscountValues = null)
        {
            if (transItem is Transaction transaction)
            {
                return transaction.CreateTransDiscount(bLogic, data, discountedItem, fromPromotions,
                    Math.Abs(manualDiscount), overriddenDiscountValues);
            }

            if (transItem is TransMenu transMenu)
            {
                return transMenu.OwnerTransaction.CreateTransDiscount(bLogic, data, discountedItem, fromPromotions,
                    Math.Abs(manualDiscount), overriddenDiscountValues);
            }

            if (transItem is TransArticle transArticle)
            {
                return transArticle.OwnerTransaction.CreateTransDiscount(bLogic, data, discountedItem, fromPromotions,
                    Math.Abs(manualDiscount), overriddenDiscountValues);
            }

            return null;
        }

        internal static TransDiscount TransDiscountByCode(this TransItem transItem, string discountCode)
        {
            // Returns the first discount whose code matches exactly (ordinal and case-sensitive),
            // or null when none matches.
            return transItem.GetTransactionItems<TransDiscount>()
                .FirstOrDefault(c => c.Data.Code.Equals(discountCode));
        }

        internal static bool ObrolixProcessed(this TransItem transItem)
        {
            return SafeConvert.ToBoolean(transItem.GetCustomField(_customFieldProcessed), false);
        }

        internal static void ObrolixProcessed(this TransItem transItem, bool value)
        {
            transItem.SetCustomField(_customFieldProcessed, value);
        }

        #region CustomFields

        private static string _customFieldGift = "OBROLIX_GIFT";
        private static string _customFieldBonusItem = "OBROLIX_BONUS_ITEM";

        internal static bool ObrolixBonusItem(this TransItem transItem)
        {
            return SafeConvert.ToBoolean(transItem.GetCustomField(_customFieldBonusItem), false);
        }

        internal static void ObrolixBonusItem(this TransItem transItem, bool value)
        {
            transItem.SetCustomField(_customFieldBonusItem, value);
        }

        internal static bool ObrolixGift(this TransItem transItem)
        {
            return SafeConvert.ToBoolean(transItem.GetCustomField(_customFieldGift), false);
        }

        internal static void ObrolixGift(this TransItem transItem, bool value)
        {
            transItem.SetCustomField(_customFieldGift, value);
        }

        /// <summary>
        /// Deletes the field instead of setting it to false, so the item no longer carries a gift
        /// key at all.
        /// </summary>
        internal static void RemoveObrolixGiftField(this TransItem transItem)
        {
            transItem.DeleteCustomField(_customFieldGift);
        }

        #endregion
    }
}
