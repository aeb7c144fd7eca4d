using System;

namespace QUAVORIX.FrontEnd.DataClasses
{
    /// <summary>
    /// Same window rule as DbSubsidyConversion, applied to ABC ids instead of subsidy ids.
    /// </summary>
    public class DbAbcConversion: LocalDBClassBase
    {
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
