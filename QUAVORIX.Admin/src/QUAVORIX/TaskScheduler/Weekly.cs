/*
 * Weekly trigger data: a week interval and a days-of-week field, 16 bits each.
 */
namespace QUAVORIX.TaskScheduler;

internal struct Weekly
{
	public ushort WeeksInterval;

	public ushort DaysOfTheWeek;
}
