/*
 * Serves as the base for schedule rows that have an owner, a weekday code and a time range, and
 * supplies the minute conversions and overlap tests that both subclasses share. Subclasses store
 * minutes and map them to From and To. IsTimeSlotOverlapping combines the day test with the time
 * test, and GetOverlappingSlots calls it.
 */
using System;
using System.Linq;
using QUAVORIX.Core.DataClasses;

namespace Plugin.ProfitCenters.Shared
{
    public abstract class DbScheduleBase : LocalDBClassBase
    {
        [DbField("ID")]
        public int ID;
        public abstract int OwnerRecordId
        {
            get;set;
        }

        public abstract TimeSpan From
        {
            get;set;
        }
        public abstract TimeSpan To
        {
            get;set;
        }

        public abstract Days Day
        {
            get;set;
        }

        /// <summary>
        /// Keeps only the hour and minute parts, so 1500 minutes (one day and one hour) gives
        /// 01:00.
        /// </summary>
        public TimeSpan MinutesToTimeSpan(Int32 minutes)
        {
            TimeSpan time = TimeSpan.FromMinutes(minutes);
            return new TimeSpan(time.Hours, time.Minutes, 0);
        }

        public int TimeSpanToMinutes(TimeSpan myTimeSpan)
        {
            return (myTimeSpan.Hours * 60) + myTimeSpan.Minutes;
        }

        /// <summary>
        /// When From is after To, the range wraps past midnight: 22:00 to 02:00 contains 01:00 and
        /// 23:00 but not 12:00. Both ends are inclusive.
        /// </summary>
        public bool Contains(TimeSpan timeOfDay)
        {
            if (From <= To)
                return From <= timeOfDay && timeOfDay <= To;
            else
                return From <= timeOfDay || timeOfDay <= To;
        }

        public bool IsTimeSlotOverlapping(DbScheduleBase otherSlot)
        {
            return IsDayOfWeekOverlapping(otherSlot) && IsTimeOverlapping(otherSlot);
        }

        /// <summary>
        /// Tests the ends of each range against the other range, which also catches one range lying
        /// inside another. Ranges that only touch at an end count as overlapping. Returns false for
        /// null.
        /// </summary>
        public bool IsTimeOverlapping(DbScheduleBase otherSlot)
        {
            return otherSlot != null &&
                            (Contains(otherSlot.From)
                            || Contains(otherSlot.To)
                            || otherSlot.Contains(From)
                            || otherSlot.Contains(To));
        }

        public bool IsDayOfWeekOverlapping(DbScheduleBase otherSlot)
        {
            return (Day == Days.Everyday
                    || otherSlot.Day == Days.Everyday
                    || (Day == Days.Weekend && (otherSlot.Day == Days.Saturday || otherSlot.Day == Days.Sunday))
                    || (otherSlot.Day == Days.Weekend && (Day == Days.Saturday || Day == Days.Sunday))
                    || (Day == Days.MondayToFriday && (otherSlot.Day == Days.MondayToFriday || otherSlot.Day == Days.Monday || otherSlot.Day == Days.Tuesday || otherSlot.Day == Days.Wednesday || otherSlot.Day == Days.Thursday || otherSlot.Day == Days.Friday))
                    || (otherSlot.Day == Days.MondayToFriday && (Day == Days.Monday || Day == Days.MondayToFriday || Day == Days.Tuesday || Day == Days.Wednesday || Day == Days.Thursday || Day == Days.Friday))
                    || Day == otherSlot.Day);
        }
    }
}
