/*
 * Turns off the toolbar delete option on every TransactionsForm as it initializes, by subscribing
 * to the plugin manager's form-initialized event. Register returns true.
 */
using System.Windows.Forms;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Plugins;
using QUAVORIX.SharedData;

namespace Plugin.Api.Admin
{
    public class StornoManagementPlugin : IPlugin
    {
        public bool Register(PluginManager pm, MainForm mainForm)
        {
            pm.OnFormBaseInitialized += OnFormBaseInitialized;
            return true;
        }

        private void OnFormBaseInitialized(QUAVORIX.Admin.Components.FormBase form)
        {

            if (form is TransactionsForm transactionsForm)
            {
                transactionsForm.EnableToolbarDelete = false;
                // The flag is set again each time the dbController raises AssignUnboundedControls,
                // so the setting holds after that event.
                transactionsForm.dbController.AssignUnboundedControls += (t) =>
                {
                    transactionsForm.EnableToolbarDelete = false;
                };
            }
        }
    }
}
