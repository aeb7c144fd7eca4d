using System;
using QUAVORIX.Admin.Components;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
	/// <summary>
	/// The local setup of one till (tills_local_setup with its detail rows), opened from the tills
	/// form for the till selected there.
	/// </summary>
	public partial class TillLocalSetupForm : FormBase
	{
		/// <summary>
		/// The ID of the till whose local setup is shown; 0 before SetupForm.
		/// </summary>
		public int FormTillID { get; private set; }

		public TillLocalSetupForm()
			: base()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Shows the local setup of the till selected in the tills form: the stored one, or a new
		/// one for the till when it has none yet.
		/// </summary>
		public void SetupForm(DbController tillsController)
		{
			DbDataRecord till = tillsController.SelectedRecords.GetRecord(0);
			FormTillID = till.ID;
			lblTillDescription.Text = Trl.T("Till {0} - {1}", till["CODE"], till["DESCRIPTION"]);

			DbDataRecord localSetup = Globals.SelectRecord("TILLS_LOCAL_SETUP", FormTillID, "TILL_ID");
			dbController.Clear();
			dbController.AddRecord(localSetup == null ? 0 : SafeConvert.ToInt32(localSetup["ID"]));
			Activate();
		}

		private void dbController_SaveExtraRecordData(DbDataRecord record)
		{
			// A new local setup belongs to the till the form was opened for.
			if (SafeConvert.ToInt32(record["TILL_ID"]) != FormTillID)
				record["TILL_ID"] = FormTillID;
		}

		private void dbController_AssignUnboundedControls(DbDataTable table)
		{
			// The detail rows show every column of the table except the keys.
			vwDetails.PopulateColumns();
			foreach (string key in new[] { "ID", "LOCAL_SETUP_ID" })
			{
				var column = vwDetails.Columns.ColumnByFieldName(key);
				if (column != null)
					column.Visible = false;
			}
		}
	}
}
