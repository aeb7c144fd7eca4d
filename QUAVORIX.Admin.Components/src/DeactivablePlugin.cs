/*
 * Holds a plugin's name, description and licensed module name, with a map from function name to
 * description for the functions that can be turned off.
 */
using System.Collections.Generic;

namespace QUAVORIX.Admin.Components
{
	public class DeactivablePlugin
	{
		public string PluginName;
		public string Description;
		public string LicensedPluginModuleName;
		public Dictionary<string, string> DeactivableFunctions = new Dictionary<string, string>();

		public DeactivablePlugin(string pluginName, string pluginDescription, string licensedPluginModuleName)
		{
			this.PluginName = pluginName;
			this.Description = pluginDescription;
			this.LicensedPluginModuleName = licensedPluginModuleName;
		}

		public void AddDeactivableFunction(string functionName, string functionDescription)
		{
			// A repeated function name is ignored, so the first description given for it stays.
			if (!DeactivableFunctions.ContainsKey(functionName))
				DeactivableFunctions.Add(functionName, functionDescription);
		}
	}
}
