/*
 * Abstract base for address records that maps an integer ID, a customer name, the usual postal and
 * phone columns, a landmark and three free-text info columns. It declares no table itself, so a
 * concrete subclass such as DBOrderAddress names the table through its own DbTable attribute.
 */
using System;
using QUAVORIX.Core.DataClasses;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    [Serializable]
    public abstract class DBAddressBase : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;

        [DbField("customer_name")]
        public string CustomerName;

        [DbField("street")]
        public string Street;

        /// <summary>
        /// The only nullable field in the base: an address may have no area zone, and int? keeps
        /// that as null rather than as a number.
        /// </summary>
        [DbField("ond_area_zone_id",
                 Nullable = true)]
        public int? AreaZoneId;

        [DbField("zip_code")]
        public string ZipCode;

        [DbField("city")]
        public string City;

        [DbField("state")]
        public string State;

        [DbField("country")]
        public string Country;

        [DbField("phone")]
        public string Phone;

        [DbField("landmark")]
        public string Landmark;

        [DbField("other_infos1")]
        public string OtherInfo1;

        [DbField("other_infos2")]
        public string OtherInfo2;

        [DbField("other_infos3")]
        public string OtherInfo3;
    }
}
