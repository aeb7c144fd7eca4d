/*
 * Answers whether a plugin, or one function of a plugin, is switched off by scanning the plugin
 * list held in the plugin set repository's Data. Plugin and function names are compared
 * case-insensitively through ToLower, and only the first plugin entry with a matching name is
 * used. Missing plugin data, or a name with no entry, counts as enabled. Each check that finds a
 * plugin entry also clears that entry's FirstCheck flag, so every overload, the function check
 * included, consumes it.
 */
using System;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public class DisabledPluginManager : IDisabledPluginManager
    {
        private readonly IPluginSetRepository _pluginSetRepository;

        public DisabledPluginManager(IPluginSetRepository pluginSetRepository)
        {
            _pluginSetRepository = pluginSetRepository;
        }


        /// <summary>
        /// firstCheck stays true when nothing matches; otherwise it returns the stored flag, which
        /// is then set to false, so a second call for the same name gives false. pluginName must
        /// not be null because ToLower is called on it.
        /// </summary>
        public bool IsPluginDisabled(string pluginName, out bool firstCheck)
        {
            firstCheck = true;

            var pluginSet = _pluginSetRepository.Data;

            if (pluginSet?.Plugins == null)
            {
                return false;
            }

            foreach (var dbPluginSetPlugin in pluginSet.Plugins)
            {
                if (dbPluginSetPlugin.PluginName.ToLower() == pluginName.ToLower())
                {
                    firstCheck = dbPluginSetPlugin.FirstCheck;
                    dbPluginSetPlugin.FirstCheck = false;
                    return !dbPluginSetPlugin.Enabled;
                }
            }

            return false;
        }

        public bool IsPluginDisabled(string pluginName)
        {
            bool fc;
            return IsPluginDisabled(pluginName, out fc);
        }

        /// <summary>
        /// Objects that are not IDeactivablePlugin, or that give a null or empty name, are treated
        /// as enabled.
        /// </summary>
        public bool IsPluginDisabled(object pluginClass)
        {
            var dp = pluginClass as IDeactivablePlugin;
            bool fc;
            return dp != null && !String.IsNullOrEmpty(dp.DeactivablePluginName) && IsPluginDisabled(dp.DeactivablePluginName, out fc);
        }

        public bool IsPluginFunctionDisabled(string pluginName, string functionName)
        {
            if (IsPluginDisabled(pluginName))
            {
                return true;
            }

            var pluginSet = _pluginSetRepository.Data;

            if (pluginSet?.Plugins == null)
            {
                return false;
            }

            foreach (var dbPluginSetPlugin in pluginSet.Plugins)
            {
                if (dbPluginSetPlugin.PluginName.ToLower() == pluginName.ToLower())
                {
                    // Only reached when the plugin itself is enabled; a function with no entry
                    // counts as enabled.
                    foreach (var function in dbPluginSetPlugin.Functions)
                    {
                        if (function.FunctionName.ToLower() == functionName.ToLower())
                        {
                            return !function.Enabled;
                        }
                    }

                    // Stops after the first matching plugin, so later entries with the same name
                    // are never consulted.
                    break;
                }
            }

            return false;
        }
    }
}
