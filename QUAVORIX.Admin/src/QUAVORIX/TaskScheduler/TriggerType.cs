namespace QUAVORIX.TaskScheduler;

/// <summary>
/// Native TASK_TRIGGER_TYPE numbers.
/// </summary>
internal enum TriggerType
{
	RunOnce,
	RunDaily,
	RunWeekly,
	RunMonthly,
	RunMonthlyDOW,
	OnIdle,
	OnSystemStart,
	OnLogon
}
