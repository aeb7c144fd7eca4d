/*
 * COM import of the Task Scheduler work item enumerator. It is declared as IUnknown-based, so its
 * methods map to native vtable slots in order, and their declaration order must not change.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace QUAVORIX.TaskScheduler;

[Guid("148BD528-A2AB-11CE-B11F-00AA00530503")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
internal interface IEnumWorkItems
{
	/// <summary>
	/// PreserveSig makes Next return the raw HRESULT instead of throwing, so non-error codes such
	/// as S_FALSE reach the caller.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig)]
	int Next([In] uint RequestCount, out IntPtr Names, out uint Fetched);

	void Skip([In] uint Count);

	void Reset();

	void Clone([MarshalAs(UnmanagedType.Interface)] out IEnumWorkItems EnumWorkItems);
}
