/*
 * Maps one profit_center_sched row, which assigns a till to a profit center for a day and a time
 * range. StartTime and EndTime hold minutes since midnight, and From and To convert them to and
 * from TimeSpan.
 */
using System;
using QUAVORIX.Core.DataClasses;

namespace Plugin.ProfitCenters.Shared
{
    [DbTable("profit_center_sched")]
    public class DbProfitCenterScheduling : DbScheduleBase
    {
        [DbField("profit_center_id")]
        public Int32 ProfitCenterID;
        [DbField("start_time")]
        public Int32 StartTime;
        [DbField("end_time")]
        public Int32 EndTime;
        [DbField("day_of_week")]
        private Int32 _day;
        [DbField("till_id")]
        public Int32 TillID;

        /// <summary>
        /// Setting From or To keeps only hours and minutes, so 01:30 stores 90.
        /// </summary>
        public override TimeSpan From
        {
            get { return MinutesToTimeSpan(StartTime); }
            set { StartTime = TimeSpanToMinutes(value); }
        }
        public override TimeSpan To
        {
            get { return MinutesToTimeSpan(EndTime); }
            set { EndTime = TimeSpanToMinutes(value); }
        }

        public override Days Day
        {
            get { return (Days)_day; }
            set { _day = (int)value; }
        }

        /// <summary>
        /// The owner is the till, not the profit center, so overlap checks group these rows by
        /// till.
        /// </summary>
        public override int OwnerRecordId
        {
            get
            {
                return TillID;
            }
            set
            {
                TillID = value;
            }
        }
    }
}
