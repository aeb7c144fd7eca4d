/*
 * Daily trigger data: a single 16-bit day interval, overlaid in TriggerTypeData.
 */
namespace QUAVORIX.TaskScheduler;

internal struct Daily
{
	public ushort DaysInterval;
}
