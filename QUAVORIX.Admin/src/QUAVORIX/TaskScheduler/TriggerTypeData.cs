/*
 * A union: all four trigger layouts start at offset 0 and share the same bytes, so only the member
 * that matches the trigger type holds meaningful values.
 */
using System.Runtime.InteropServices;

namespace QUAVORIX.TaskScheduler;

[StructLayout(LayoutKind.Explicit)]
internal struct TriggerTypeData
{
	[FieldOffset(0)]
	public Daily daily;

	[FieldOffset(0)]
	public Weekly weekly;

	[FieldOffset(0)]
	public MonthlyDate monthlyDate;

	[FieldOffset(0)]
	public MonthlyDOW monthlyDOW;
}
