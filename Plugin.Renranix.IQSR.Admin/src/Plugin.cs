/*
 * Registers a deactivable admin plugin and subscribes to every IQSR admin event catcher already in
 * PluginInfos, so that monitor configuration initialization appends two translated order-footer
 * fields; catchers added later are not hooked.
 */
using System.Linq;
using QUAVORIX.Admin;
using static QUAVORIX.Admin.Components.Globals;
using QUAVORIX.Admin.Plugins;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Translation;
using Plugin.InteractiveQSR.SharedClasses.PluginExtensions;
using Plugin.Renranix.SharedClasses.Enums;

namespace Plugin.Renranix.IQSR.Admin
{
    public class Plugin : IPlugin
    {

        public string ModuleID
        {
            get
            {
                return "RenranixIQSR";
            }
        }

        public bool Register(PluginManager PM, MainForm mainForm)
        {
            QUAVORIX.Admin.Admin.AddDeactivablePlugin("RenranixIQSR", "RenranixIQSR", null);
            RegisterPlugin();
            return false;
        }

        private void RegisterPlugin()
        {
            PluginInfos.Values.SelectMany(x => x.RegisteredEventCatchers).Where(x => x is IPluginIQSRAdmin).Select(x => x as IPluginIQSRAdmin).ToList().ForEach(x =>
            {
                // Unsubscribing first keeps exactly one subscription per catcher if registration
                // runs again.
                x.OnMonitorConfigurationInitialize -= PluginIQSRAdmin_OnMonitorConfigurationInitialize;
                x.OnMonitorConfigurationInitialize += PluginIQSRAdmin_OnMonitorConfigurationInitialize;
            });
        }

        /// <summary>
        /// The till type is ignored, so every till type gets the same two fields, appended after
        /// any already in the list.
        /// </summary>
        private void PluginIQSRAdmin_OnMonitorConfigurationInitialize(DbTill.Types tillType, System.Collections.Generic.IList<string> orderFooterFields)
        {
            orderFooterFields.Add(Trl.TrlEnum(RenranixIQSRFields.InfoButton));
            orderFooterFields.Add(Trl.TrlEnum(RenranixIQSRFields.CallButton));
        }
    }
}
