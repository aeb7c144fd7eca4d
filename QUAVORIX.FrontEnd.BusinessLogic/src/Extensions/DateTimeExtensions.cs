/*
 * Extension helpers on DateTime that test whether a moment falls in a weekday-and-time-of-day
 * window and build bookkeeping date ranges for searches. Both range builders treat
 * DateTime.MinValue and MaxValue as "no date given" and fall back to
 * GetUnconstrainedBokkeepingInterval, which then spans 150 years either side of today.
 */
using System;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic.Extensions;

namespace QUAVORIX.FrontEnd.BusinessLogic.Extensions
{
	public static class DateTimeExtensions
	{
		public static bool IsDateTimeInPeriod(this DateTime dayTime, Days day, int startTime, int endTime)
		{
			Days dayInInputTime;
			// Minutes since midnight, the same unit as startTime and endTime; e.g. 23:30 gives
			// 1410.
			int i = dayTime.Hour * 60 + dayTime.Minute;
			if (dayTime.DayOfWeek == System.DayOfWeek.Sunday)
			{
				dayInInputTime = Days.Sunday;
			}
			else
			{
				dayInInputTime = (Days)dayTime.DayOfWeek;
			}

			if (day == Days.EveryDay || day == dayInInputTime ||
			   (day == Days.FromMondayToFriday && dayInInputTime < Days.Saturday) ||
			   (day == Days.FromFridayToSunday && (dayInInputTime == Days.Sunday || dayInInputTime == Days.Saturday)))
			{
				// Bounds are inclusive and equal start and end match nothing. When start > end the
				// window wraps past midnight: start 1320, end 120 accepts 23:30 (1410) and 01:00
				// (60).
				if (startTime < endTime && i >= startTime && i <= endTime)
				{
					return true;
				}
				else if (startTime > endTime)
				{
					if (i >= startTime || i <= endTime)
					{
						return true;
					}
				}
			}

			return false;
		}

		public static void GetBookkeepingSearchRangeFromSolarDate(this DateTime solarDate,  out DateTime fromBookkeeping, out DateTime toBookkeeping)
		{

			if (solarDate != DateTime.MinValue && solarDate != DateTime.MaxValue)
			{
				// Solar date D searches bookkeeping dates D-1 through D+1, with the time of day
				// dropped.
				fromBookkeeping = solarDate.Date.AddDays(-1);
				toBookkeeping = solarDate.Date.AddDays(1);
				return;
			} else
			{
				GetUnconstrainedBokkeepingInterval(solarDate, out fromBookkeeping, out toBookkeeping);
			}
		}

		public static void GetBookkeepingSearchRangeFromBookkeepingDate(this DateTime bookkeepingDate, int maxSearchPastDays, out DateTime fromBookkeeping, out DateTime toBookkeeping)
		{
			if (bookkeepingDate != DateTime.MinValue && bookkeepingDate != DateTime.MaxValue)
			{
				toBookkeeping = bookkeepingDate.Date;
				// The window covers maxSearchPastDays days ending on the bookkeeping date; e.g. 3
				// gives D-2 through D.
				fromBookkeeping = toBookkeeping.Date.AddDays(1-maxSearchPastDays);
				return;
			} else
			{
				GetUnconstrainedBokkeepingInterval(bookkeepingDate, out fromBookkeeping, out toBookkeeping);
			}
		}

		public static void GetUnconstrainedBokkeepingInterval(this DateTime referenceDate, out DateTime fromBookkeeping, out DateTime toBookkeeping)
		{
			if (referenceDate == DateTime.MinValue || referenceDate == DateTime.MaxValue)
			{
				referenceDate = DateTime.Today;
			}

			int numYears = 150;


			fromBookkeeping = referenceDate.AddYears(-numYears);
			toBookkeeping = referenceDate.AddYears(numYears);
		}

		public static void AssertSearchBookkeepingOrSolarUsage(this DateTime bookkeepingDate, DateTime solarDate)
		{
		}
	}
}
