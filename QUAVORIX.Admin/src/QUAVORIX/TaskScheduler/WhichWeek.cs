/*
 * Week-of-month choices stored as short, numbered from 1 to 5, so 0 matches no member.
 */
namespace QUAVORIX.TaskScheduler;

public enum WhichWeek : short
{
	FirstWeek = 1,
	SecondWeek,
	ThirdWeek,
	FourthWeek,
	LastWeek
}
