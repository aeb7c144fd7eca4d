/*
 * Holds a row that pairs a source and a target subsidy ID with a shop, a day of week, and a start
 * and end time stored as integers. Unlike its neighbours, it declares no DbTable attribute.
 */
using System;

namespace QUAVORIX.Core.DataClasses
{
    public class DbSubsidyConversion : LocalDBClassBase
    {
        [DbField("day_of_week")]
        public Days DayOfWeek;
        [DbField("start_time")]
        public int StartTime;
        [DbField("end_time")]
        public int EndTime;
        [DbField("from_subsidy_id")]
        public int FromSubsidyID;
        [DbField("to_subsidy_id")]
        public int ToSubsidyID;
        [DbField("shop_id")]
        public int ShopID;
    }
}
