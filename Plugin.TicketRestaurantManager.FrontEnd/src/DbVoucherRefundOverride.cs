/*
 * Maps one row of the voucher_refund_overrides table onto fields, each tagged with the column it
 * binds to.
 */
using System;

using QUAVORIX.Core.DataClasses;

namespace Plugin.TicketRestaurantManager.FrontEnd
{
    [DbTableAttribute("voucher_refund_overrides")]
    public class DbVoucherRefundOverride : LocalDBClassBase
    {
        [DbFieldAttribute("id")]
        public int       ID;
        [DbFieldAttribute("shop_id")]
        public int       ShopID;
        [DbFieldAttribute("voucher_id")]
        public int       VoucherID;

        /// <summary>
        /// Nullable, so a row can leave the refund voucher unset.
        /// </summary>
        [DbFieldAttribute("refund_voucher_id")]
        public int?      RefundVoucherID;

        /// <summary>
        /// Each bound is nullable on its own, so a row may set neither, one, or both.
        /// </summary>
        [DbFieldAttribute("min_refund_amount")]
        public Decimal?  MinRefundAmount;

        [DbFieldAttribute("max_refund_amount")]
        public Decimal?  MaxRefundAmount;
    }
}
