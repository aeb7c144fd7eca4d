/*
 * Maps a row of all_tills: a till's ID, code, description and owning shop. ShopId starts at 0
 * until a value is assigned.
 */
using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [Serializable]
    [SerializationMap("DbAllTill-fef897cd-a76f-46b7-9300-daf1e22420a3")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbAllTill")]
    [DbTable("all_tills")]
    public class DbAllTill : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;
        [DbField("code")]
        public string Code;
        [DbField("description")]
        public string Description;
        [DbField("shop_id")]
        public int ShopId = 0;
    }
}
