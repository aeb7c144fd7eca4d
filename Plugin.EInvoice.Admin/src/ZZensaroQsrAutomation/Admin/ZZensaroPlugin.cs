/*
 * Subscribes to the plugin manager's form-initialized event and, as forms are initialized, injects
 * extension controls into the system parameters and transaction causals forms.
 */
using System.Windows.Forms;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Plugins;
using QUAVORIX.Admin.Components;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using Plugin.EInvoice.Admin;

namespace Plugin.ZZensaroQsrAutomation.Admin;

public class ZZensaroPlugin : IPlugin
{
	public bool Register(PluginManager PM, MainForm mainForm)
	{
		PM.OnFormBaseInitialized += new Globals.FormBaseInitializedEvent(PM_OnFormBaseInitialized);
		return false;
	}

	private void PM_OnFormBaseInitialized(FormBase form)
	{
		// The two type checks are independent; forms of any other type are left unchanged.
		if (form is SystemParametersForm)
			FormBase.InjectControl<SystemParametersExtensionForm>("tabZensaro", form, "tabControl");

		if (form is TransactionCausalsForm)
			FormBase.InjectControl<TransactionCausalsExtentionForm>("grpWQSRATransCausal", form, "pnlControls");
	}
}
