/*
 * Task states as fixed numeric codes; an unassigned member is one more than the member before it,
 * so Running is 267009.
 */
namespace QUAVORIX.TaskScheduler;

public enum TaskStatus
{
	Ready = 267008,
	Running,
	Disabled = 267010,
	NeverRun = 267011,
	NoMoreRuns,
	NotScheduled = 267013,
	Terminated,
	NoTriggers,
	NoTriggerTime
}
