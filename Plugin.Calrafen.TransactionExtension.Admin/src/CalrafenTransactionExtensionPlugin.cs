/*
 * Registers the extension as a deactivable plugin and listens for admin form initialization. When
 * a halls or tills form initializes, a matching control is injected into that form's "tabControl",
 * and the control's handlers are attached to the form's database controller so they run before
 * each insert and update.
 */
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Plugins;

using Plugin.Calrafen.TransactionExtension.Admin.Forms;

namespace Plugin.Calrafen.TransactionExtension.Admin
{
    public class CalrafenTransactionExtensionPlugin : IPlugin
    {
        public bool Register(PluginManager PM, MainForm mainForm)
        {
            QUAVORIX.Admin.Admin.AddDeactivablePlugin("CalrafenTransactionExtension", "Calrafen Transaction Extension", null);

            PM.OnFormBaseInitialized += PM_OnFormBaseInitialized;

            return false;
        }

        // Inject an user control at the FormBase
        void PM_OnFormBaseInitialized(FormBase form)
        {
            if (form is HallsForm)
            {
                InjectingHallForm ctrl = null;
                // InjectControl fills ctrl through the ref argument, so the event subscriptions
                // must come after this call.
                FormBase.InjectControl<InjectingHallForm>("HallsExtensions", form, "tabControl", ref ctrl);

                form.dbController.BeforeInsert += ctrl.dbController_BeforeInsert;
                form.dbController.BeforeUpdate += ctrl.dbController_BeforeUpdate;
            }

            if (form is TillsForm)
            {
                InjectingTillForm ctrl = null;
                // As with halls, ctrl is assigned here by reference before its handlers are
                // attached.
                FormBase.InjectControl<InjectingTillForm>("TillsExtensions", form, "tabControl", ref ctrl);

                form.dbController.BeforeInsert += ctrl.dbController_BeforeInsert;
                form.dbController.BeforeUpdate += ctrl.dbController_BeforeUpdate;
            }
        }
    }
}
