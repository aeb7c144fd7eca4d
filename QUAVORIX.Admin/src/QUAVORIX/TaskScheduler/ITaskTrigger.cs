using System;
using System.Runtime.InteropServices;

namespace QUAVORIX.TaskScheduler;

/// <summary>
/// One trigger of a task. Method order must match the COM vtable; do not reorder.
/// </summary>
[Guid("148BD52B-A2AB-11CE-B11F-00AA00530503")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
internal interface ITaskTrigger
{
	void SetTrigger([In] ref TaskTriggerData Trigger);

	void GetTrigger(ref TaskTriggerData Trigger);

	void GetTriggerString(out IntPtr TriggerString);
}
