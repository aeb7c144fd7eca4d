using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    /// <summary>
    /// A weekday time window (minutes from midnight), read from the validity tables of menus and
    /// promotions.
    /// </summary>
    [Serializable]
    [SerializationMap("DbDayTimeValidity-baf527f6-3d0a-464c-a66b-9854fbb9aca9")]
    public class DbDayTimeValidity : LocalDBClassBase
    {
        [DbField("day_of_week")]
        public Days DayOfWeek;
        [DbField("start_time", Nullable = true, NullValue = -1)]
        public int StartTime;
        [DbField("end_time")]
        public int EndTime;
    }
}
