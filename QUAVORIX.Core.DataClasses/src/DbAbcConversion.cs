/*
 * Row that maps a shop, a weekday and a time window to a switch from one Abc ID to another.
 * StartTime and EndTime are plain integers whose unit this class does not fix.
 */
using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [SerializationMap("DbAbcConversion-e25f70f1-b6d1-4981-8475-62fa94680e03")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbAbcConversion")]
    public class DbAbcConversion : LocalDBClassBase
	{
        [DbField("shop_id")]
	    public int ShopID;
        [DbField("day_of_week")]
        public Days DayOfWeek;
        [DbField("start_time")]
        public int StartTime;
        [DbField("end_time")]
        public int EndTime;
        [DbField("from_abc_id")]
        public int FromAbcID;
        [DbField("to_abc_id")]
        public int ToAbcID;
    }
}
