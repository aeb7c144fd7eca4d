/*
 * Counts logged-in users per minute of one day: each AddLoggedInterval call raises the count of
 * every slot it covers, and the other methods read the peak or the sum until Reset zeroes them.
 */
using System;

namespace Report.ApplicationUsageStatistics
{
    class DayTimeSlots
    {
        protected const short slotMinutesDuration = 1;
        int numberOfSlots;
        short[] timeline;

        public DayTimeSlots()
        {
            // One-minute slots give 1440 entries, indices 0 to 1439.
            numberOfSlots = (24 * 60) / slotMinutesDuration;
            timeline = new short[numberOfSlots];
        }

        public void Reset()
        {
            for(int i = 0; i < timeline.Length; i++)
                timeline[i] = 0;
        }

        public void AddLoggedInterval(TimeSpan logonTime, TimeSpan logoffTime)
        {
            int hs = GetSlotIndex(logonTime);
            int he = GetSlotIndex(logoffTime);
            // Both ends count, so 10:30 to 10:32 adds 1 to slots 630, 631 and 632; a logoff slot
            // below the logon slot adds nothing.
            for (int h = hs; h <= he; h++)
                this.timeline[h]++;
        }

        public int GetMaxLoggedUsers()
        {
            int users = 0;
            for(short i = 0; i < timeline.Length; i++)
            {
                if (this.timeline[i] > users)
                    users = this.timeline[i];
            }
            return users;
        }

        public int GetTotalLoggedTime()
        {
            int total = 0;
            for (int i = 0; i < timeline.Length; i++)
                total += this.timeline[i];

            return total;
        }

        protected int GetSlotIndex(TimeSpan time)
        {
            // Only Hours and Minutes are used, so days and seconds are dropped; 00:00 maps to
            // slot 0, 00:01 to slot 1, and 10:30 maps to slot 630.
            return Math.Max(0, (time.Hours * 60 + time.Minutes) / slotMinutesDuration);
        }
    }
}
