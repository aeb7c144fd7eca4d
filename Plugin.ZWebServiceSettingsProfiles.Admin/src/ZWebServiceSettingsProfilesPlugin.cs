/*
 * Plugin entry point for the admin host; its Register does no setup.
 */
using Plugin.ZWebServiceSettingsProfiles.Admin.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Plugins;

namespace Plugin.ZWebServiceSettingsProfiles.Admin
{
    public class ZWebServiceSettingsProfilesPlugin : IPlugin
    {
        public bool Register(PluginManager PM, QUAVORIX.Admin.MainForm mainForm)
        {
            // Returns false without using PM or mainForm.
            return false;
        }
    }
}
