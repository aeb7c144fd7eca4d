namespace QUAVORIX.TaskScheduler;

/// <summary>
/// Runs every week on the given days at the given time.
/// </summary>
public class WeeklyTrigger : Trigger
{
	public WeeklyTrigger(short hour, short minutes, DaysOfTheWeek daysOfTheWeek) : base(hour, minutes)
	{
		Data.Type = TriggerType.RunWeekly;
		Data.Data.weekly.WeeksInterval = 1;
		Data.Data.weekly.DaysOfTheWeek = (ushort)daysOfTheWeek;
	}
}
