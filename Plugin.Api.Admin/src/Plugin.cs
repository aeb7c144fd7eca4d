/*
 * Plugin that, on each PaymentsForm, injects the debit-behavior page into the form's tabControl,
 * fills that page's combo with the three behavior choices, and ties the combo's enabled state to
 * the selected payment type. Register also adds ApiConfigurationForm to the application's forms.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.SharedData.Licensing;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using static QUAVORIX.Admin.Plugins.PluginManager;

namespace Plugin.Api.Admin
{
    public class Plugin : QUAVORIX.Admin.Plugins.IPlugin
    {
        /// <summary>
        /// These fields hold the controls of the most recently initialized PaymentsForm; the
        /// value-changed handler reads them rather than its sender.
        /// </summary>
        Control _debitBehaviorPage;
        DbComboBox _cbDebitBehavior;
        DbComboBox _cbPaymentType;
        public bool Register(QUAVORIX.Admin.Plugins.PluginManager pm, QUAVORIX.Admin.MainForm mainForm)
        {
            pm.OnFormBaseInitialized += PM_OnFormBaseInitialized;

            QUAVORIX.Admin.Admin.CurrentApp.AddForm(typeof(ApiConfigurationForm), true);
                       
            return true;
        }

        private void PM_OnFormBaseInitialized(FormBase form)
        {
            if (form is PaymentsForm paymentsForm)
            {
                DebitorPaymentBehaviorForm debitBehaviorForm = null;
                _debitBehaviorPage = FormBase.InjectControl("debitBehaviorPage", paymentsForm, "tabControl", ref debitBehaviorForm);
                // Items are added only when the injected page contains a DbComboBox named
                // cbDebitBehavior; the values 0, 1 and 2 match those used by
                // DebitorPaymentBehaviorForm.
                if(_debitBehaviorPage.Controls.ContainsKey("cbDebitBehavior"))
                {
                    if(_debitBehaviorPage.Controls["cbDebitBehavior"] is DbComboBox cb)
                    {
                        _cbDebitBehavior = cb;
                        _cbDebitBehavior.Properties.Items.Add(Trl.T("Standard"), 0, -1);
                        _cbDebitBehavior.Properties.Items.Add(Trl.T("Only this payment in transaction"), 1, -1);
                        _cbDebitBehavior.Properties.Items.Add(Trl.T("Other software debitor"), 2, -1);
                    }
                }
                
                if(paymentsForm.GetControlByName("cbPaymentType") is DbComboBox cbPaymentType)
                {
                    _cbPaymentType = cbPaymentType;
                    _cbPaymentType.SelectedValueChanged += CbPaymentType_SelectedValueChanged;
                }
            }
        }

        /// <summary>
        /// Converts the payment-type combo's DbValue to an int with SafeConvert and casts it to
        /// DbPayment.PaymentType; the behavior combo is enabled only for Debitor and disabled for
        /// any other value.
        /// </summary>
        private void CbPaymentType_SelectedValueChanged(object sender, EventArgs e)
        {
            DbPayment.PaymentType paymentType = (DbPayment.PaymentType)SafeConvert.ToInt32(_cbPaymentType.DbValue);
            _cbDebitBehavior.Enabled = (paymentType == DbPayment.PaymentType.Debitor);
        }
    }
}
