using System;
using System.Runtime.InteropServices;

namespace QUAVORIX.TaskScheduler;

/// <summary>
/// A scheduled task (IScheduledWorkItem followed by the first ITask methods). Method order must
/// match the COM vtable; do not reorder. Slots that nothing calls keep raw pointer arguments.
/// </summary>
[Guid("148BD524-A2AB-11CE-B11F-00AA00530503")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
internal interface ITask
{
	void CreateTrigger(out ushort NewTriggerIndex, [MarshalAs(UnmanagedType.Interface)] out ITaskTrigger Trigger);

	void DeleteTrigger(ushort TriggerIndex);

	void GetTriggerCount(out ushort Count);

	void GetTrigger(ushort TriggerIndex, [MarshalAs(UnmanagedType.Interface)] out ITaskTrigger Trigger);

	void GetTriggerString(ushort TriggerIndex, out IntPtr TriggerString);

	void GetRunTimes(IntPtr Begin, IntPtr End, ref ushort Count, out IntPtr TaskTimes);

	void GetNextRunTime(IntPtr NextRun);

	void SetIdleWait(ushort IdleMinutes, ushort DeadlineMinutes);

	void GetIdleWait(out ushort IdleMinutes, out ushort DeadlineMinutes);

	void Run();

	void Terminate();

	void EditWorkItem(IntPtr hParent, uint dwReserved);

	void GetMostRecentRunTime(IntPtr LastRun);

	void GetStatus(out int Status);

	void GetExitCode(out uint ExitCode);

	void SetComment([MarshalAs(UnmanagedType.LPWStr)] string Comment);

	void GetComment([MarshalAs(UnmanagedType.LPWStr)] out string Comment);

	void SetCreator([MarshalAs(UnmanagedType.LPWStr)] string Creator);

	void GetCreator([MarshalAs(UnmanagedType.LPWStr)] out string Creator);

	void SetWorkItemData(ushort DataLen, IntPtr Data);

	void GetWorkItemData(out ushort DataLen, out IntPtr Data);

	void SetErrorRetryCount(ushort RetryCount);

	void GetErrorRetryCount(out ushort RetryCount);

	void SetErrorRetryInterval(ushort RetryInterval);

	void GetErrorRetryInterval(out ushort RetryInterval);

	void SetFlags(uint Flags);

	void GetFlags(out uint Flags);

	void SetAccountInformation([MarshalAs(UnmanagedType.LPWStr)] string AccountName, IntPtr Password);

	void GetAccountInformation([MarshalAs(UnmanagedType.LPWStr)] out string AccountName);

	void SetApplicationName([MarshalAs(UnmanagedType.LPWStr)] string ApplicationName);

	void GetApplicationName([MarshalAs(UnmanagedType.LPWStr)] out string ApplicationName);
}
