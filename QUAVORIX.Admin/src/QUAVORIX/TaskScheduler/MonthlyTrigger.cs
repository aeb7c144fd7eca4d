namespace QUAVORIX.TaskScheduler;

/// <summary>
/// Runs in every month on the given days of the month (1 to 31) at the given time.
/// </summary>
public class MonthlyTrigger : Trigger
{
	public MonthlyTrigger(short hour, short minutes, int[] daysOfMonth) : base(hour, minutes)
	{
		Data.Type = TriggerType.RunMonthly;
		uint days = 0;
		foreach (int day in daysOfMonth)
			if (day >= 1 && day <= 31)
				days |= 1u << (day - 1);
		Data.Data.monthlyDate.Days = days;
		Data.Data.monthlyDate.Months = 0xFFF;
	}
}
