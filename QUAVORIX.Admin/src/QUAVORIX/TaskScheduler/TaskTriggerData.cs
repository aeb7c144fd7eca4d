using System.Runtime.InteropServices;

namespace QUAVORIX.TaskScheduler;

/// <summary>
/// The native TASK_TRIGGER (48 bytes); field order and widths are the layout.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal struct TaskTriggerData
{
	public ushort TriggerSize;
	public ushort Reserved1;
	public ushort BeginYear;
	public ushort BeginMonth;
	public ushort BeginDay;
	public ushort EndYear;
	public ushort EndMonth;
	public ushort EndDay;
	public ushort StartHour;
	public ushort StartMinute;
	public uint MinutesDuration;
	public uint MinutesInterval;
	public uint Flags;
	public TriggerType Type;
	public TriggerTypeData Data;
	public ushort Reserved2;
	public ushort RandomMinutesInterval;
}
