/*
 * Monthly day-of-week trigger data as three 16-bit fields, overlaid in TriggerTypeData.
 */
namespace QUAVORIX.TaskScheduler;

internal struct MonthlyDOW
{
	public ushort WhichWeek;

	public ushort DaysOfTheWeek;

	public ushort Months;
}
