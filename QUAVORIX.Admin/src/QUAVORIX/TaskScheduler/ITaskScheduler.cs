using System;
using System.Runtime.InteropServices;

namespace QUAVORIX.TaskScheduler;

/// <summary>
/// The Task Scheduler 1.0 service (mstask). Method order must match the COM vtable; do not reorder.
/// </summary>
[Guid("148BD527-A2AB-11CE-B11F-00AA00530503")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
internal interface ITaskScheduler
{
	void SetTargetComputer([MarshalAs(UnmanagedType.LPWStr)] string Computer);

	void GetTargetComputer(out IntPtr Computer);

	void Enum([MarshalAs(UnmanagedType.Interface)] out IEnumWorkItems EnumWorkItems);

	void Activate([MarshalAs(UnmanagedType.LPWStr)] string Name, [In] ref Guid riid, [MarshalAs(UnmanagedType.IUnknown)] out object obj);

	void Delete([MarshalAs(UnmanagedType.LPWStr)] string Name);

	void NewWorkItem([MarshalAs(UnmanagedType.LPWStr)] string TaskName, [In] ref Guid rclsid, [In] ref Guid riid, [MarshalAs(UnmanagedType.IUnknown)] out object obj);

	void AddWorkItem([MarshalAs(UnmanagedType.LPWStr)] string TaskName, [MarshalAs(UnmanagedType.IUnknown)] object WorkItem);

	void IsOfType([MarshalAs(UnmanagedType.LPWStr)] string TaskName, [In] ref Guid riid);
}
