/*
 * Ties a hall to a pair of production center IDs, a from and a to, kept as plain ints in hall_id,
 * from_prod_center_id and to_prod_center_id.
 */
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [SerializationMap("DbHallProductionCenterOverride-154c83b0-e467-4297-95f6-0fdf105ee6f6")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbHallProductionCenterOverride")]
    public class DbHallProductionCenterOverride : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;

        [DbField("hall_id")]
        public int HallID;

        [DbField("from_prod_center_id")]
        public int FromProductionCenterID;

        [DbField("to_prod_center_id")]
        public int ToProductionCenterID;
    }
}
