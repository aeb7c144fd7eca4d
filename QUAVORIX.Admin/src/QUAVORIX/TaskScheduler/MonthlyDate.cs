/*
 * Monthly date trigger data: a 32-bit days field followed by a 16-bit months field.
 */
namespace QUAVORIX.TaskScheduler;

internal struct MonthlyDate
{
	public uint Days;

	public ushort Months;
}
