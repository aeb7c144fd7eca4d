/*
 * Describes a promotion applied to a transaction as an IItem. It holds its DbPromotion record and
 * settable totals: amount, discount, promoted, offered and automatic amounts. It also records the
 * activating barcode, the operator, the supervisor, a timestamp, the IDs of the promoted items and
 * its simple actions.
 */
using System;
using System.Collections.Generic;
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.Promotion.Interop
{
        public interface IPromotion : IItem
        {
                DbPromotion Data { get; }
                decimal Amount { get; set; }
                int Quantity { get; set; }
                decimal Discount { get; set; }
                decimal PromotedItemsAmount { get; set; }
                decimal OfferedAmount { get; set; }
                decimal AutomaticAmount { get; set; }
                string ActivationBarcode { get; set; }
                string ActivationVariableBarcode { get; set; }
                DbPromotionBarcode ActivationBarcodeRecord { get; set; }
                int OperatorID { get; set; }
                int SupervisorID { get; set; }
                DateTime Timestamp { get; set; }
                List<long> PromotedItems { get; }
                string LegendChar { get; set; }
                List<DbPromotionSimpleAction> SimpleActions { get; set; }

                /// <summary>
                /// voucherValue is optional and defaults to null, so a voucher promotion can be
                /// added without a value.
                /// </summary>
                void AddVoucherPromotion(int promotionID, string promoText, int promoPictureID, decimal? voucherValue = null);
                void AddPromotionText(string text);
        }
}
