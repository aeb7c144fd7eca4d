using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

namespace QUAVORIX.FrontEnd.LocalDatabase
{
    /// <summary>
    /// Recognises the GS1-128 (EAN128) voucher coupons that activate a voucher promotion.
    /// </summary>
    public static class VoucherPromotionData
    {
        /// <summary>
        /// A voucher coupon is a GS1 code with a serial number (AI 21), the coupon's number, and
        /// no GTIN (AI 01), which only article codes carry.
        /// </summary>
        public static bool IsValidVoucherPromotionData(BarcodeInfo info)
        {
            GS1 gs1 = info?.Barcode == null ? null : info.GS1;
            return gs1 != null && !string.IsNullOrEmpty(gs1.SerialNumber) && string.IsNullOrEmpty(gs1.GTIN);
        }
    }
}
