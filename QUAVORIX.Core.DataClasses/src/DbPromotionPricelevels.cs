/*
 * Links a promotion to a price level. PromotionID and PricelevelID form the declared unique key,
 * so each pair appears at most once.
 */
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [DbTable("promotion_pricelevels")]
    [SerializationMap("DbPromotionPricelevels-8dc695ce-ef4e-47dc-aa18-89d96ef1a1e3")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPromotionPricelevels")]
    public class DbPromotionPricelevels : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;

        [DbField("promotion_id", IsUniqueKeyMember = true)]
        public int PromotionID;

        [DbField("pricelevel_id", IsUniqueKeyMember = true)]
        public int PricelevelID;
    }
}
