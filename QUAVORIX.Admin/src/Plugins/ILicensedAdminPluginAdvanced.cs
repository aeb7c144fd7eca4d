/*
 * Reports whether a module must be unloaded, along with a message about it.
 */
namespace QUAVORIX.Admin.Plugins;

public interface ILicensedAdminPluginAdvanced
{
	bool ForceModuleUnload { get; }

	string ForceModuleUnloadMessage { get; }
}
