/*
 * A plain holder of dashboard values with no logic. Every field is a public string, including the
 * ids. Each entity (shop, till, restaurant hall, concept store, profit center, business channel)
 * carries an id with its code or description text.
 */
namespace Plugin.Calrafen.TransactionExtension.Admin.DataClasses
{
    public class DashBoardData
    {
        public string ShopId;
        public string ShopCodeDescription;

        public string TillId;
        public string TillCode;
        public string TillDescription;
        public string TillCodeDescription;

        public string RestaurantHallId;
        public string RestaurantHallCode;
        public string RestaurantHallDescription;
        public string RestaurantHallCodeDescription;

        public string ConceptStoreId;
        public string ConceptStoreCodeDescription;

        /// <summary>
        /// The Old-suffixed pairs hold a second id and text for the same entity next to the current
        /// ones; nothing in this class fills or compares them.
        /// </summary>
        public string ConceptStoreIdOld;
        public string ConceptStoreCodeDescriptionOld;

        public string ProfitCenterId;
        public string ProfitCenterCodeDescription;

        public string ProfitCenterIdOld;
        public string ProfitCenterCodeDescriptionOld;

        public string BusinessChannelId;
        public string BusinessChannelDescription;

        public string BusinessChannelIdOld;
        public string BusinessChannelDescriptionOld;
    }
}
