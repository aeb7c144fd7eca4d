/*
 * Exposes the module ID string of a licensed admin plugin.
 */
namespace QUAVORIX.Admin.Plugins;

public interface ILicensedAdminPlugin
{
	string ModuleID { get; }
}
