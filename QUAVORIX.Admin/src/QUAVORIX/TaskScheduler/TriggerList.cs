using System.Runtime.InteropServices;

namespace QUAVORIX.TaskScheduler;

/// <summary>
/// The triggers of a task; Add creates the trigger in the task at once (kept on Save).
/// </summary>
public class TriggerList
{
	private readonly ITask task;

	internal TriggerList(ITask task)
	{
		this.task = task;
	}

	public void Add(Trigger trigger)
	{
		ushort index;
		ITaskTrigger taskTrigger;
		task.CreateTrigger(out index, out taskTrigger);
		try
		{
			taskTrigger.SetTrigger(ref trigger.Data);
		}
		finally
		{
			Marshal.ReleaseComObject(taskTrigger);
		}
	}
}
