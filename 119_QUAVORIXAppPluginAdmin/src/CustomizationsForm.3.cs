using DevExpress.Utils;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTab;
namespace QUAVORIX.App.Plugin.Admin
{
	///<summary>
	///Handle the customizations
	///</summary>
	public partial class CustomizationsForm : FormBase
	{
		public CustomizationsForm()
		{
			this.tbTerminalNo.EditValue = General.DisplayTerminalNo;
			bool flag = SharedData.isRuleToExecute("_EVENTS", "RESTART_APPLICATION_ON_CUSTOMIZATION_SAVED");
			if (flag)
			{
				base.UseSaveExit = true;
			}
			bool showWmsButton = General.ShowWmsButton;
			if (showWmsButton)
			{
				// WMS texts are set up only when the feature is shown and the user may edit.
				bool canEdit = base.CanEdit;
				if (canEdit)
				{
					this.InitWmsTxts();
				}
			}
			else
			{
				// Copied to a list first so removing pages doesn't alter the collection being
				// enumerated.
				foreach (XtraTabPage xtraTabPage in (from XtraTabPage p in this.xtraTabControl1.TabPages
				where p.Name == "WMS"
				select p).ToList())
				{
					this.xtraTabControl1.TabPages.Remove(xtraTabPage);
				}
			}
		}
	}
}
