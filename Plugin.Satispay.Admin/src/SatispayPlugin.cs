/*
 * Hooks Satispay into the admin application. Register subscribes to the plugin manager's form and
 * keyboard events and lists the plugin as deactivable. When a form is initialized, till and shop
 * forms receive a Satispay tab page taken from CustomizationsForm, and each payments form gets a
 * check that runs before saving. The check reads the Satispay payment from the sp_setup row with
 * id 0, which is the row the setup form edits.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using QUAVORIX.Admin;
using QUAVORIX.Admin.Plugins;
using QUAVORIX.Admin.Components;
using QUAVORIX.Translation;
using DevExpress.XtraTab;
using QUAVORIX.Utilities;

namespace Plugin.Satispay.Admin
{
    public class SatispayPlugin : IPlugin
    {
        public bool Register(PluginManager PM, MainForm mainForm)
        {

            PM.OnFormBaseInitialized += new Globals.FormBaseInitializedEvent(PM_OnFormBaseInitialized);
            PM.OnKeyboardDefined += new KeyboardDefinedEvent(PM_OnKeyboardDefined);

            QUAVORIX.Admin.Admin.AddDeactivablePlugin("satispay",
                                          "Satispay",
                                          null);
           
            return false;
        }

        private void PM_OnKeyboardDefined(ParametersList keyParameters)
        {
             keyParameters.Add(new KeyType(Trl.T("Satispay QR Payment"), 21860, Trl.T("Satispay Pagamento QR code"),
                                        null,
                             	        null, null));
        }

        private void PM_OnFormBaseInitialized(FormBase form)
        {

            if (form is TillsForm)
            {
                CustomizeTillsForm(form);
                return;
            }
            if (form is ShopsForm)
            {
                CustomizeShopsForm(form);
                return;
            }

            // Each payments form gets its own handler, which checks that form.
            PaymentsForm pf = form as PaymentsForm;
            if (pf != null)
            {
                pf.dbController.BeforeUpdate += new CheckUserInputEvent(() => PaymentsFormBeforeUpdate(pf));
            }
        }

        private bool PaymentsFormBeforeUpdate(PaymentsForm paymentsForm)
        {
            // Only the first selected record is checked, and its ID is compared with
            // satispay_payment_id from the setup row.
            QUAVORIX.SharedData.DbData.DbDataRecord record = paymentsForm.dbController.SelectedRecords.GetRecord(0);
            int id = record.ID;
            int spId = SafeConvert.ToInt32(Globals.SelectRecord("SELECT * FROM sp_setup WHERE id = 0")["satispay_payment_id"]);
            // Skip the check for other payments, and when the Satispay payment is not configured
            // (zero) or the record is new (zero).
            if (spId == 0 || spId != id)
            {
                return true;
            }
            
            // With satispay_payment_id 5, saving payment 5 with immediate authorization set shows
            // the warning, resets the field to 0 and returns false, while saving it with the flag
            // cleared returns true. This keeps the payment inside the setup form's payment list,
            // which offers type 3 payments only when they have no immediate authorization.
            bool immediateAuth = SafeConvert.ToBoolean(record["authorization_immediate"], false);
            if (immediateAuth)
            {
                 QUAVORIX.Admin.Components.QUAVORIXMessageBox.Show(QUAVORIX.Translation.Trl.T("This payment is part of Satispay settings.\nChange the immediate authorization is not permitted."), "Satispay ::: Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                record["authorization_immediate"] = 0;
                paymentsForm.Refresh();
            }
            return !immediateAuth;
        }
        private void CustomizeTillsForm(FormBase form)
        {
            // CustomizationsForm only supplies the tab page, built over the host form's
            // dbController. The page is removed from its own tab control and then added to the
            // first control named tabControl, which is searched for recursively in the host form.
            var c = new CustomizationsForm(form.dbController);

            var tabCotrol = form.Controls.Find("tabControl", true)[0] as XtraTabControl;
            c.TabControl.TabPages.Remove(c.tabPageTillsSatispay);
            tabCotrol.TabPages.Add(c.tabPageTillsSatispay);
        }
        private void CustomizeShopsForm(FormBase form)
        {
            // This is the same move as for tills, using the shops tab page instead.
            var c = new CustomizationsForm(form.dbController);

            var tabCotrol = form.Controls.Find("tabControl", true)[0] as XtraTabControl;
            c.TabControl.TabPages.Remove(c.tabShopsSatispay);
            tabCotrol.TabPages.Add(c.tabShopsSatispay);
        }


    }
}
