/*
 * Plugin entry point; Register gets the PluginManager and main form and returns a bool.
 */
namespace QUAVORIX.Admin.Plugins;

public interface IPlugin
{
	bool Register(PluginManager PM, MainForm mainForm);
}
