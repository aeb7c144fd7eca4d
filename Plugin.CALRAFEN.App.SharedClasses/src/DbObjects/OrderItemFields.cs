/*
 * Column names of app_order_items used by OrderItem's attributes. SerializeToPrinter lower-cases
 * some of them into XML tag names, e.g. ARTICLE_ID becomes article_id.
 */
namespace Plugin.CALRAFEN.App.SharedClasses.DbObjects
{
    public class OrderItemFields
    {
        public const string TableName = "app_order_items";
        public const string ID = "ID";
        public const string OrderID = "ORDER_ID";
        public const string ArticleID = "ARTICLE_ID";
        public const string Quantity = "QUANTITY";
        public const string ItemState = "ITEM_STATE";
        public const string UnitPrice = "UNIT_PRICE";
        public const string UserComment = "USER_COMMENT";
        public const string ParentItemID = "PARENT_ITEM_ID";
        public const string OrderItemLevel = "ORDER_ITEM_LEVEL";
    }
}
