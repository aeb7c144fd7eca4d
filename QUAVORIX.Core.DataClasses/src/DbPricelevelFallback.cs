/*
 * Maps a row of pricelevel_fallbacks, linking a shop and a price level to an alternative price
 * level with a decimal priority; no field is marked as a unique key member.
 */
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [DbTable("pricelevel_fallbacks")]
    [SerializationMap("DbPricelevelFallback-3e03264e-6b7b-47c1-9508-adba80020d73")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPricelevelFallback")]
    public class DbPricelevelFallback : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;

        [DbField("shop_id")]
        public int ShopId;

        [DbField("pricelevel_id")]
        public int PricelevelId;

        [DbField("alt_pricelevel_id")]
        public int AltPricelevelId;

        [DbField("priority")]
        public decimal Priority;
    }
}
