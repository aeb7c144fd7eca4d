/*
 * Column names of app_order_promotions. Unlike the other field classes, these are lower case
 * except ID, and SQL built from them uses them exactly as written.
 */
namespace Plugin.CALRAFEN.App.SharedClasses.DbObjects
{
    public class OrderPromotionFields
    {
        public const string TableName = "app_order_promotions";

        public const string ID = "ID";
        public const string OrderId = "order_id";
        public const string PromotionCode = "promotion_code";
        public const string DiscountAmount = "discount_amount";
        public const string DiscountPercent = "discount_percent";
        public const string Barcode = "barcode";
        public const string CouponCode = "couponcode";
    }
}
