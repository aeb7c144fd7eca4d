/*
 * Registers two deactivable plugin entries and then subscribes to two plugin-manager events. The
 * keyboard handler adds one key type in the "Alleria" group. The form handler runs as each admin
 * form initializes and adds Alleria settings to shops, tills, promotions, customers and
 * transactions forms. The transactions tab is also wired into that form's database controller, so
 * its extra data loads and saves with the record.
 */
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Plugins;
using Plugin.ZWebServiceSettingsProfiles.Admin.Forms;
using Plugin.Alleria.Admin.Forms;

namespace Plugin.Alleria.Admin
{
    internal sealed class AlleriaPlugin : IPlugin
    {
        public bool Register(PluginManager PM, MainForm mainForm)
        {
            QUAVORIX.Admin.Admin.AddDeactivablePlugin("AlleriaPlugin", "Alleria Loyalty Integration", null);
            QUAVORIX.Admin.Admin.AddDeactivablePlugin("AlleriaSCOPlugin", "Alleria Loyalty Integration SCO", null);

            // These handlers run only after registration, each time the manager raises the
            // matching event.
            PM.OnFormBaseInitialized += PM_OnFormBaseInitialized;
            PM.OnKeyboardDefined += PM_OnKeyboardDefined;

            return false;
        }

        /// <summary>
        /// This is the function code of the "Search Customer" key added in PM_OnKeyboardDefined.
        /// </summary>
        private readonly int SearchCustomerFunctionCode = 23110;

        private void PM_OnKeyboardDefined(ParametersList keyParameters)
        {
            keyParameters.Add(new KeyType("Alleria", SearchCustomerFunctionCode, QUAVORIX.Translation.Trl.T("Search Customer"), null, null, null));
        }

        private void PM_OnFormBaseInitialized(FormBase form)
        {
            // Every branch except the last returns, so a form gets at most one injection.
            if (form is ShopsForm)
            {
                // Shops get a web-service profile selector bound to the alleria_zws_id field
                // rather than a custom tab.
                FormBaseExtensions.InjectZwsProfileControl(form, "tabZwsFieldHandler", "tabControl", "alleria_zws_id", out FieldHandlerBase zwsHandler);
                return;
            }
            if (form is TillsForm)
            {
                TillsCustomizationForm alleria = null;
                FormBase.InjectControl("tabAlleria", form, "tabControl", ref alleria);
                return;
            }
            if (form is PromotionsForm)
            {
                PromotionsCustomizationForm alleria = null;
                FormBase.InjectControl("tabAlleria", form, "tabControl", ref alleria);
                return;
            }
            if (form is CustomersForm)
            {
                CustomersCustomizationForm alleria = null;
                FormBase.InjectControl("tabAlleria", form, "tabControl", ref alleria);
                return;
            }
            if (form is TransactionsForm)
            {
                AlleriaTransactionForm alleria = null;
                FormBase.InjectControl("tabAlleria", form, "tabControl", ref alleria);
                // The tab starts as null and is passed by ref, so it can still be null here;
                // binding its method groups would then throw.
                if (alleria != null)
                {
                    form.dbController.LoadExtraRecordData += alleria.LoadExtraRecordData;
                    form.dbController.SaveExtraRecordData += alleria.SaveExtraRecordData;
                    form.dbController.ClearExtraControls += alleria.ClearExtraControls;
                    form.dbController.AssignUnboundedControls += alleria.AssignUnboundedControls;
                }
            }
        }
    }
}
