/*
 * Serializable mapping of one all_tills row, holding a till's ID, numeric code, description and
 * owning shop ID.
 */
using System;

namespace QUAVORIX.FrontEnd.DataClasses
{
    [Serializable]
    [DbTable("all_tills")]
    public class DbAllTill : LocalDBClassBase
    {
        [DbField("id")]
        public Int32 ID;
        [DbField("code")]
        public Int32 Code;
        [DbField("description")]
        public String Description;
        [DbField("shop_id")]
        public Int32 ShopId;
    }
}
