/*
 * A clock that can be shifted by a bias measured in days. The bias sits in a static field, so
 * every instance and BiasedDateTimeNow share it. Times are cut to whole seconds. SetFakeSystemTime
 * sets the bias directly, SetFakeSystemTimeFromMidnight turns a target time of day into the bias,
 * and IsNowInPeriod tests the shifted time.
 */
using System;

using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.Extensions;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.SystemTimeManager
{
    public class SystemTimeManager : ISystemTimeManager
    {
        private static double systemTimeBias;

        internal static DateTime BiasedDateTimeNow
        {
            get
            {
                DateTime dtNow = DateTime.Now;
                DateTime dt = new DateTime(dtNow.Year, dtNow.Month, dtNow.Day, dtNow.Hour, dtNow.Minute, dtNow.Second);
                if (systemTimeBias != 0)
                    dt = dt.AddDays(systemTimeBias);
                return dt;
            }
        }

        public DateTime SystemTime
        {
            get
            {
                DateTime dt = BiasedDateTimeNow;
                return new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
            }
        }

        public void SetFakeSystemTime(double dayFraction)
        {
            systemTimeBias = dayFraction;
        }

        public void SetFakeSystemTimeFromMidnight(double dayFraction)
        {
            DateTime now = DateTime.Now;
            TimeSpan curTime = now - now.Date;
            // Target minus the current time of day. For example, 0.5 (noon) at 09:00 (0.375) gives
            // 0.125, which is 3 hours, so the clock reads 12:00.
            dayFraction -= curTime.TotalDays;
            systemTimeBias = dayFraction;
        }

        public bool IsNowInPeriod(Days day, int startTime, int endTime)
        {
            return SystemTime.IsDateTimeInPeriod(day, startTime, endTime);
        }
    }
}
