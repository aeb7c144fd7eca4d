/*
 * Three drawer count kinds: initial, final and print only.
 */
namespace QUAVORIX.Admin;

public enum DrawerCountType
{
	Initial,
	Final,
	PrintOnly
}
