/*
 * Maps a row of promo_complex_filter_abc that links a promo items filter id to an ABC id. The two
 * id arrays have no DbField attribute, and DbPromoItemsComplexFilter.Apply assigns them to each
 * ABC entry it builds.
 */
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [DbTable("promo_complex_filter_abc")]
    [SerializationMap("DbPromoItemsComplexFilterAbcGroups-8c188acd-858f-4e9e-8210-a7cce52e83ec")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPromoItemsComplexFilterAbcGroups")]
    public class DbPromoItemsComplexFilterAbcGroups : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;

        [DbField("promo_items_filter_id")]
        public int PromoItemsFilterID;

        [DbField("abc_id")]
        public int ABCID;

        public int[] ArticleIDsABCs;
        public int[] MenuIDsABCs;
    }
}
