/*
 * Declares a form that sets its ribbon placement, menu text and window title through properties
 * inherited from FormBase; it adds no controls or behaviour of its own.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;

namespace Plugin.PB.TALTATOR.Admin
{
	public class PayBackCTRLForm : FormBase 
	{
		public PayBackCTRLForm()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			// FormBase
			this.Name = "PayBackCTRLForm";
			this.RelativeItemTypeName = "";
			this.RelativeRibbonPageGroupName = "";
			this.RelativeRibbonPageName = "";
			this.RibbonBigButton = true;
			this.RibbonButtonGroupName = "";
			this.RibbonPageGroupName = "PayBack";
			this.RibbonPageName = "Shops";
			this.MenuText = "CTRL PayBack";
			// FormBase

			this.Text = "Controllo PayBack";
		}
	}
}
