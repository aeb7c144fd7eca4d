/*
 * Maps ond_area_zones: each zone is a row with an id, a short code and a description.
 */
using QUAVORIX.Core.DataClasses;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    [DbTable("ond_area_zones")]
    public class DbOrderAndDeliveryAreaZones : LocalDBClassBase
    {
        [DbField("id")]
        public int Id;

        [DbField("code")]
        public string Code;

        [DbField("description")]
        public string Description;
    }
}
