/*
 * Kinds of dashboard tree node; TreeNodeLeaf filters its counts when the root is DeviceType.
 */
namespace QUAVORIX.Admin.DeviceDashboard.Model;

public enum TreeNodeTypes
{
	DeviceType,
	Region,
	Location,
	Shop,
	Till,
	Device
}
