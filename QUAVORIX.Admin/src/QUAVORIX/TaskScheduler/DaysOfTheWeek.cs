using System;

namespace QUAVORIX.TaskScheduler;

/// <summary>
/// Week days as the bits of a weekly trigger (Sunday = 1 ... Saturday = 0x40).
/// </summary>
[Flags]
public enum DaysOfTheWeek : short
{
	Sunday = 0x1,
	Monday = 0x2,
	Tuesday = 0x4,
	Wednesday = 0x8,
	Thursday = 0x10,
	Friday = 0x20,
	Saturday = 0x40
}
