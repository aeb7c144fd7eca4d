using System;

namespace QUAVORIX.TaskScheduler;

/// <summary>
/// Native task flag bits; RunOnlyIfLoggedOn runs the task only while its account is logged on,
/// which needs no password.
/// </summary>
[Flags]
public enum TaskFlags : uint
{
	RunOnlyIfLoggedOn = 0x2000
}
