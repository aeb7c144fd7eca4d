/*
 * Decides whether a moment matches a calendar schedule and finds the next matching moment.
 * IsScheduled first checks the month. It then needs either a listed day of month or a listed
 * weekday in a listed week-of-month slot, and finally the time window. That window is either one
 * run per day from timeStart, or repeats between timeStart and timeStop every repeatPeriodMinutes
 * since the last run. NextScheduledDate starts from the last run's day at timeStart, tries to fit
 * a further repeat that same day, then steps one day at a time through IsScheduled for up to a
 * year.
 */
using System;

namespace QUAVORIX.Utilities
{
	public static class SchedulingLogic
	{
		/// <summary>
		/// Returns whether a particular date and time satisfies the scheduling parameters
		/// </summary>
		public static bool IsScheduled(DateTime dateTimeToCheck, string[] selectedDaysOfWeek, string[] selectedDayRecurrencesInMonth, string[] selectedDaysOfMonth, string[] selectedMonths, TimeSpan timeStart, bool repeatExec, TimeSpan timeStop, int repeatPeriodMinutes, DateTime latestExecutionDateTime)
		{
			var isScheduled = false;

			// Selections are numeric strings matched by exact text, so "3" matches March but "03"
			// does not. The arrays are sorted in place before BinarySearch, which reorders the
			// caller's arrays.
			Array.Sort(selectedMonths);
			if (Array.BinarySearch(selectedMonths, dateTimeToCheck.Month.ToString()) >= 0)
			{
				Array.Sort(selectedDaysOfMonth);
				if (Array.BinarySearch(selectedDaysOfMonth, dateTimeToCheck.Day.ToString()) >= 0)
				{
					isScheduled = true;
				}
				else
				{
					// Weekdays are numbered 1 = Monday to 7 = Sunday, remapping the framework's
					// Sunday = 0.
					string dow = System.Convert.ToInt16(dateTimeToCheck.DayOfWeek) == 0 ? "7" : System.Convert.ToInt16(dateTimeToCheck.DayOfWeek).ToString();
					Array.Sort(selectedDaysOfWeek);
					if (Array.BinarySearch(selectedDaysOfWeek, dow) >= 0)
					{
						// Integer division gives the week-of-month slot: days 1–7 are slot 1, days
						// 8–14 are slot 2, and so on. Day 29 gives (28/7)+1 = 5.
						int recurrence = System.Convert.ToInt16(Math.Truncate(System.Convert.ToDecimal((dateTimeToCheck.Day - 1) / 7))) + 1;
						Array.Sort(selectedDayRecurrencesInMonth);
						if (Array.BinarySearch(selectedDayRecurrencesInMonth, recurrence.ToString()) >= 0)
						{
							isScheduled = true;
						}
					}
				}
			}

			if (isScheduled)
			{
				if (repeatExec)
				{
					// Repeat mode requires the time to fall inside [timeStart, timeStop] and at
					// least repeatPeriodMinutes minus 30 seconds to have passed since the last
					// run. A 15-minute period needs 14:30 elapsed. A period of 0 gives -30
					// seconds, so any time in the window qualifies.
					isScheduled = dateTimeToCheck.TimeOfDay >= timeStart && dateTimeToCheck.TimeOfDay <= timeStop && (dateTimeToCheck - latestExecutionDateTime) >= (new TimeSpan(0, repeatPeriodMinutes - 1, 30));
				}
				else
				{
					// Single-run mode requires a time at or after timeStart today, and a last run
					// that was on an earlier day or earlier today before timeStart.
					isScheduled = (latestExecutionDateTime.Date < dateTimeToCheck.Date || (latestExecutionDateTime.Date == dateTimeToCheck.Date && latestExecutionDateTime.TimeOfDay < timeStart)) && dateTimeToCheck.TimeOfDay >= timeStart;
				}
			}

			return isScheduled;

		}


		/// <summary>
		/// Returns the next scheduled date and time based on provided scheduling parameters and LastExecution (latest past ececution date & time)
		/// </summary>
		public static DateTime NextScheduledDate(DateTime lastExecution, string[] selectedDaysOfWeek, string[] selectedDayRecurrencesInMonth, string[] selectedDaysOfMonth, string[] selectedMonths, TimeSpan timeStart, bool repeatExec, TimeSpan timeStop, int repeatPeriodMinutes)
		{
			DateTime thisSchedule;
			bool flagSchedFound;
			int counter;

			// With no previous run, yesterday minus one more hour places it 25 hours before now.
			if (lastExecution <= DateTime.MinValue)
			{
				var yesterday = DateTime.Now.AddDays(-1);
				// Initializing lastExecution to 24 hours ago to evaluate if the robot can execute "Immediately"
				lastExecution = yesterday.AddHours(-1);//24,1 hours ago to ensure immediate execution the first calculation
			}
			// The candidate starts on the last run's date at timeStart; the last run's own time
			// and any milliseconds are dropped.
			thisSchedule = new DateTime(lastExecution.Year,
									 lastExecution.Month,
									 lastExecution.Day,
									timeStart.Hours,
									timeStart.Minutes,
									timeStart.Seconds);

			// If repeat, check if one execution in same day is missing
			bool firstExecutionOfTheDay = true;
			// If the last run fell within today's window and another repeat still fits before
			// midnight and timeStop, the candidate jumps ahead by whole periods toward now. For
			// example, with a last run at 10:00, period 30, stop 12:00 and now 10:50, it ends at
			// 11:00. If every slot is already past now, it falls back to the day start so the day
			// loop advances.
			if (repeatExec && (repeatPeriodMinutes != 0) && (lastExecution.TimeOfDay >= timeStart))
			{
				DateTime nextRepeat = lastExecution + TimeSpan.FromMinutes(repeatPeriodMinutes);
				firstExecutionOfTheDay = nextRepeat.Date != lastExecution.Date || nextRepeat.TimeOfDay > timeStop;
				if (!firstExecutionOfTheDay)
				{
					var dayStart = thisSchedule;
					thisSchedule = nextRepeat;
					while (thisSchedule < DateTime.Now && thisSchedule.AddMinutes(repeatPeriodMinutes).Date == thisSchedule.Date && thisSchedule.AddMinutes(repeatPeriodMinutes).TimeOfDay <= timeStop)
					{
						thisSchedule = thisSchedule.AddMinutes(repeatPeriodMinutes);
					}
					if (thisSchedule < DateTime.Now)
					{
						thisSchedule = dayStart;
					}
				}
			}

			flagSchedFound = true;
			counter = 1;
			// Each pass moves one day and keeps the time of day, and candidates in the past are
			// rejected. Later days are still checked against the original lastExecution. After 367
			// day steps the search gives up and returns DateTime.MaxValue.
			while ((!IsScheduled(thisSchedule, selectedDaysOfWeek, selectedDayRecurrencesInMonth, selectedDaysOfMonth, selectedMonths, timeStart, repeatExec, timeStop, repeatPeriodMinutes, lastExecution) || thisSchedule < DateTime.Now)
				&& flagSchedFound)
			{
				thisSchedule = thisSchedule.AddDays(1);
				counter += 1;
				flagSchedFound = counter <= 367;
			}


			if (!flagSchedFound)
			{
				return DateTime.MaxValue;
			}
			else
			{
				return thisSchedule;
			}
		}
	}
}
