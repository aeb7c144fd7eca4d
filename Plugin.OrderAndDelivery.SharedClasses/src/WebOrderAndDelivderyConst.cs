/*
 * String keys for custom fields. Two are prefixes, and CustomFieldItemIsModifiable itself starts
 * with the CustomFieldPrefix text "WONDJSON_". The rest are fixed field names used for auto-added
 * items, the owning customer, item confirmation and split handling.
 */
namespace Plugin.OrderAndDelivery.SharedClasses
{
    public class WebOrderAndDelivderyConst
    {
        public const string CustomFieldPrefix = "WONDJSON_";
        public const string CustomFieldOrderPrefix = "WONDORDER_";
        public const string WebItemField = "ZENSARO_ITEM";
        public const string CustomFieldAutoAdded = "ond_auto_added";
        public const string CustomFieldOwnerCustomerId = "zensaro_owner_customer_id";
        public const string CustomFieldItemIsModifiable = "WONDJSON_is_modifiable";
        public const string CustomFieldItemToBeConfirmed = "items_to_be_confirmed";
		public const string CustomFieldRemoveOriginalArticlesAndMenusInSplit = "zensaro_remove_original_articles_and_menus_in_split";
		public const string CustomFieldRemovedDiscountsInSplit = "zensaro_removed_discount_in_split";
    }
}
