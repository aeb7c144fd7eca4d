/*
 * Maps one row of shop_plevel_conversions, pairing a shop ID with a source and a target price
 * level ID. The class holds only these integer columns and does no conversion itself.
 */
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    /// <summary>
    /// Represent the Database's record of the same name.
    /// </summary>
    [SerializationMap("DbShopPricelevelConversion-6fcbc9ea-7a85-4f8d-bf99-fd704b697014")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbShopPricelevelConversion")]
    [DbTable("shop_plevel_conversions")]
    public class DbShopPricelevelConversion : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;
        [DbField("shop_id")]
        public int ShopID;
        [DbField("from_pricelevel_id")]
        public int FromPricelevelID;
        [DbField("to_pricelevel_id")]
        public int ToPricelevelID;

        public DbShopPricelevelConversion()
        {}
    }
}
