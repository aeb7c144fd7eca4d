using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace QUAVORIX.TaskScheduler;

/// <summary>
/// The tasks of the local Windows Task Scheduler (1.0 interface). Creating it fails with an
/// exception where that service does not exist (e.g. under Mono); callers treat it as a failed
/// scheduler call.
/// </summary>
public class ScheduledTasks : IDisposable
{
	private static readonly Guid CTaskSchedulerClsid = new Guid("148BD52A-A2AB-11CE-B11F-00AA00530503");
	private static readonly Guid CTaskClsid = new Guid("148BD520-A2AB-11CE-B11F-00AA00530503");
	private static readonly Guid ITaskIid = new Guid("148BD524-A2AB-11CE-B11F-00AA00530503");

	private ITaskScheduler scheduler;

	public ScheduledTasks()
	{
		Type type = Type.GetTypeFromCLSID(CTaskSchedulerClsid, true);
		scheduler = (ITaskScheduler)Activator.CreateInstance(type);
	}

	/// <summary>
	/// Names of the tasks (file names, e.g. "name.job") that start with the given text, ignoring case.
	/// </summary>
	public string[] GetTaskNames(string startsWith)
	{
		List<string> names = new List<string>();
		IEnumWorkItems items;
		scheduler.Enum(out items);
		try
		{
			IntPtr namesPtr;
			uint fetched;
			while (items.Next(10, out namesPtr, out fetched) >= 0 && fetched > 0)
			{
				for (int i = 0; i < fetched; i++)
				{
					IntPtr namePtr = Marshal.ReadIntPtr(namesPtr, i * IntPtr.Size);
					string name = Marshal.PtrToStringUni(namePtr);
					Marshal.FreeCoTaskMem(namePtr);
					if (name.StartsWith(startsWith ?? string.Empty, StringComparison.OrdinalIgnoreCase))
						names.Add(name);
				}
				Marshal.FreeCoTaskMem(namesPtr);
			}
		}
		finally
		{
			Marshal.ReleaseComObject(items);
		}
		return names.ToArray();
	}

	public Task OpenTask(string name)
	{
		Guid iid = ITaskIid;
		object task;
		scheduler.Activate(name, ref iid, out task);
		return new Task((ITask)task);
	}

	public Task CreateTask(string name)
	{
		Guid clsid = CTaskClsid, iid = ITaskIid;
		object task;
		scheduler.NewWorkItem(name, ref clsid, ref iid, out task);
		return new Task((ITask)task);
	}

	public void DeleteTask(string name)
	{
		scheduler.Delete(name);
	}

	public void Dispose()
	{
		if (scheduler != null)
			Marshal.ReleaseComObject(scheduler);
		scheduler = null;
	}
}
