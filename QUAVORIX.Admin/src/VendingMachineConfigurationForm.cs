using System;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin
{
	/// <summary>
	/// The articles a vending machine till sells (vending_machine_articles), edited for one till.
	/// </summary>
	public partial class VendingMachineConfigurationForm : FormBase
	{
		private int tillID;

		public VendingMachineConfigurationForm()
			: base()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Shows the vending machine articles of the till in a dialog; Save stores the changes.
		/// </summary>
		public static void ConfigureVendingMachineArticles(int tillID)
		{
			using (var frm = new VendingMachineConfigurationForm())
			{
				frm.tillID = tillID;
				frm.ShowDialog();
			}
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// The form's load empties the controller, so the till is read once the dialog shows.
			dbController.AddRecord(tillID);
			DbDataRecord till = dbController.SelectedRecords.RecordCount == 1 ? dbController.SelectedRecords.GetRecord(0) : null;
			if (till != null)
				Text = Trl.T("Vending machine articles of till {0} - {1}", till["CODE"], till["DESCRIPTION"]);
		}

		private void dbController_AssignUnboundedControls(DbDataTable table)
		{
			// The rows show every column of the table except the keys.
			vwArticles.PopulateColumns();
			foreach (string key in new[] { "ID", "TILL_ID" })
			{
				var column = vwArticles.Columns.ColumnByFieldName(key);
				if (column != null)
					column.Visible = false;
			}
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			vwArticles.CloseEditor();
			vwArticles.UpdateCurrentRow();
			if (dbController.Update().Length > 0)
				Close();
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}
	}
}
