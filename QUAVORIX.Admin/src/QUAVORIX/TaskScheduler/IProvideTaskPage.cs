/*
 * COM interface that returns a task property page handle, chosen by tpType, with a flag for
 * persisting changes.
 */
using System;
using System.Runtime.InteropServices;

namespace QUAVORIX.TaskScheduler;

[Guid("4086658a-cbbb-11cf-b604-00c04fd8d565")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
internal interface IProvideTaskPage
{
	void GetPage([In] int tpType, [In] bool fPersistChanges, out IntPtr phPage);
}
