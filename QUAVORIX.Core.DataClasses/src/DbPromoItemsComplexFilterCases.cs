/*
 * Holds one row of promo_complex_filter_cases, tying a promotion item filter ID to a custom
 * attribute cases ID. CustomAttributes has no DbField attribute, so it is bound to no column,
 * unlike the three ID fields.
 */
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [DbTable("promo_complex_filter_cases")]
    [SerializationMap("DbPromoItemsComplexFilterCases-68399446-144e-4ffc-8a55-1b395ed6d77f")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPromoItemsComplexFilterCases")]
    public class DbPromoItemsComplexFilterCases : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;

        [DbField("promo_items_filter_id")]
        public int PromoItemsFilterID;


        [DbField("custom_attr_cases_id")]
        public int CustomAttrCasesID;

        public DbCustomAttribute[] CustomAttributes;
         
    }
}
