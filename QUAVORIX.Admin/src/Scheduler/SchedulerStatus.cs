/*
 * Scheduler status codes, On 1, Suspend 2 and Off 3, visible only inside the assembly.
 */
namespace QUAVORIX.Admin.Scheduler;

public static class SchedulerStatus
{
	internal const int On = 1;

	internal const int Off = 3;

	internal const int Suspend = 2;
}
