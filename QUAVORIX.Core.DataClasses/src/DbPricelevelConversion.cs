/*
 * Maps a row of pricelevel_conversions, which for a shop, a day of the week and a span from
 * StartTime to EndTime names a source price level and a target price level.
 */
using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [DbTable("pricelevel_conversions")]
    [SerializationMap("DbPricelevelConversion-dcee6ddc-acf7-4145-9d49-4513af9f022b")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPricelevelConversion")]
    public class DbPricelevelConversion : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;

        /// <summary>
        /// The unique key is shop, day, start time and source price level together. Two rows
        /// therefore may not share all four of these, whatever their EndTime or ToPricelevelID.
        /// </summary>
        [DbField("shop_id", IsUniqueKeyMember = true)]
        public int ShopID;

        [DbField("day_of_week", IsUniqueKeyMember = true)]
        public Days DayOfWeek;

        [DbField("start_time", IsUniqueKeyMember = true)]
        public int StartTime;

        [DbField("end_time")]
        public int EndTime;

        [DbField("from_pricelevel_id", IsUniqueKeyMember = true)]
        public int FromPricelevelID;

        [DbField("to_pricelevel_id")]
        public int ToPricelevelID;
    }
}
