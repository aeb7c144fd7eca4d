using System;

namespace QUAVORIX.TaskScheduler;

/// <summary>
/// A trigger to add to a task: starts at the given time of day from today on, without end.
/// </summary>
public abstract class Trigger
{
	internal TaskTriggerData Data;

	protected Trigger(short hour, short minutes)
	{
		DateTime today = DateTime.Today;
		Data.TriggerSize = (ushort)System.Runtime.InteropServices.Marshal.SizeOf(typeof(TaskTriggerData));
		Data.BeginYear = (ushort)today.Year;
		Data.BeginMonth = (ushort)today.Month;
		Data.BeginDay = (ushort)today.Day;
		Data.StartHour = (ushort)hour;
		Data.StartMinute = (ushort)minutes;
	}
}
