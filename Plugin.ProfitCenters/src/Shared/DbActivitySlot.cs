/*
 * Maps one profit_actischeddetails row, which places an activity on a day and a time range within
 * an activity schedule. Times are stored as minutes since midnight and exposed as TimeSpan through
 * the base class converters, so the overlap checks in DbScheduleBase work on these rows.
 */
using System;
using QUAVORIX.Core.DataClasses;

namespace Plugin.ProfitCenters.Shared
{
    [DbTable("profit_actischeddetails")]
    public class DbActivitySlot : DbScheduleBase
    {
        /// <summary>
        /// Exposed as OwnerRecordId, so overlap grouping runs per activity schedule.
        /// </summary>
        [DbField("activityschedule_id")]
        private Int32 _ownerRecordId;
        [DbField("activity_id")]
        public Int32 ActivityId;
        [DbField("time_from")]
        private Int32 _minutesFrom;
        [DbField("time_to")]
        private Int32 _minutesTo;
        [DbField("day_of_week")]
        private Int32 _day;
        /// <summary>
        /// The attribute declares 0 as this column's null value.
        /// </summary>
        [DbField("pricelevel_id", Nullable = true, NullValue = 0)]
        public Int32? PricelevelId;

        public override int OwnerRecordId
        {
            get
            {
                return _ownerRecordId;
            }
            set
            {
                _ownerRecordId = value;
            }
        }

        public override TimeSpan From
        {
            get { return MinutesToTimeSpan(_minutesFrom); }
            set { _minutesFrom = TimeSpanToMinutes(value); }
        }
        public override TimeSpan To
        {
            get { return MinutesToTimeSpan(_minutesTo); }
            set { _minutesTo = TimeSpanToMinutes(value); }
        }

        public override Days Day
        {
            get { return (Days)_day; }
            set { _day = (int)value; }
        }
    }
}
