/*
 * Shows the shifts that are still open in a grid bound to the CLOSINGS table and lets an operator
 * queue a forced closing for one of them. The grid loads through the inherited dbController.
 * CustomizeSearch and the Load filter narrow the query, and every reload clears the grid and then
 * calls dbController.Update. A 10-second timer repeats that reload while its checkbox is ticked.
 * Focus changes set whether the force button is enabled, and the click handler checks the row
 * again before it inserts a till function request.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Admin.Components;
using QUAVORIX.Translation;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;

namespace QUAVORIX.Admin
{
	public class OpenedTillsForm : QUAVORIX.Admin.Components.FormBase
	{
		#region Controls

		protected QUAVORIX.Admin.Components.DbGrid grdOpenedTills;
		protected DevExpress.XtraGrid.Views.Grid.GridView vwOpenedTills;
		/// <summary>
		/// Owned by the components container, so Dispose releases it; it is started and stopped
		/// only through the checkbox and the Closing handler.
		/// </summary>
		private System.Windows.Forms.Timer tmOpenedTill;
		protected QUAVORIX.Admin.Components.DbCheckEdit chkAutomaticRefresh;
		/// <summary>
		/// Starts disabled in InitializeComponent; only the focus handler and the click handler
		/// change it.
		/// </summary>
		protected DevExpress.XtraEditors.SimpleButton btnForceClosing;
		private System.ComponentModel.IContainer components;
		#endregion

		#region Constructor

		public OpenedTillsForm() : base()
		{
			InitializeComponent();
		}
		#endregion

		/// <summary>
		/// Copies CONVERSION_DATE from the row just above the new one; when the previous handle
		/// gives no row, the new row keeps its default.
		/// </summary>
		private void vwOpenedTills_InitNewRow(object sender, DevExpress.XtraGrid.Views.Grid.InitNewRowEventArgs e)
		{
			DataRow previousRow = vwOpenedTills.GetDataRow(e.RowHandle - 1);
			DataRow thisRow = vwOpenedTills.GetDataRow(e.RowHandle);

			if (previousRow != null)
			{
				thisRow["CONVERSION_DATE"] = previousRow["CONVERSION_DATE"];
			}
		}

		private void grdOpenedTills_CustomizeSearch(SqlParser sql)
		{
			// Only shifts with no closing date are listed; rows without a shop are kept whatever
			// the shop filter says.
			sql.AdditionalConditions += " AND closing_date IS NULL ";

			sql.AdditionalConditions += " AND (1=1 !!ShopsFilter OR shops.id IS NULL) ";

			// Traces the query after both conditions have been appended.
			Trace.Trc(sql.ToString());
		}

		private void tmOpenedTill_Tick(object sender, System.EventArgs e)
		{
			// Skips refreshing while the form is hidden. The timer keeps running until the
			// checkbox is cleared or the form closes.
			if (this.Visible)
			{
				// Uses the same clear-then-update pair as the force click and the search hook.
				this.grdOpenedTills.Clear();
				this.dbController.Update();
			}
		}

		private void OpenedTillsForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Stops further ticks so no refresh starts while the form is closing.
			tmOpenedTill.Stop();
		}

		private void chkAutomaticRefresh_CheckedChanged(object sender, System.EventArgs e)
		{
			// Ticking the box starts the timer, so the first reload comes one full interval (10 s)
			// later, not at once.
			tmOpenedTill.Enabled = chkAutomaticRefresh.Checked;
		}

		private void dbController_AssignUnboundedControls(DbData.DbDataTable table)
		{
			// Resizes the columns to their contents each time the controller assigns fresh data.
			vwOpenedTills.BestFitColumns();
		}

		private void vwOpenedTills_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			// The button is enabled only when exactly one row is selected and no rule below rules
			// it out. A null closing_type leaves it enabled.
			int[] rows = vwOpenedTills.GetSelectedRows();

			if (rows.Length == 1)
			{
				btnForceClosing.Enabled = true;

				// Reads the selected row through the main view as a DataRowView, so columns are
				// reached by name.
				DataRowView currentRow = (DataRowView)grdOpenedTills.MainView.GetRow(rows[0]);

				// A positive forced count means a closing request is already queued for this
				// shift.
				if (currentRow["forced"] != System.DBNull.Value && (Convert.ToInt32(currentRow["forced"]) > 0))
				{
					btnForceClosing.Enabled = false;

					return;
				}

				if (currentRow["closing_type"] != System.DBNull.Value)
				{
					int closingType = Convert.ToInt32(currentRow["closing_type"]);

					// Example: on day 40, a type 0 shift opened on day 9 disables the button and
					// one opened on day 8 leaves it enabled. The click handler still refuses types
					// 0 and 3 whatever the date.
					DateTime openingDate = Convert.ToDateTime(currentRow["opening_date"]);
					DateTime today = DateTime.Now.Date;

					// -31 giorni per ritardare la validità del tasto in base a eventuali impostazioni di offset
					if ((openingDate >= today.AddDays(-31)) && (closingType == 0 || closingType == 3))
					{
						btnForceClosing.Enabled = false;

						return;
					}
				}
			}
			else
			{
				btnForceClosing.Enabled = false;

				return;
			}
		}

		/// <summary>
		/// Runs the same forced and closing-type checks as the focus handler, showing a warning for
		/// each refusal. It then checks the shop's timing for 24-hour closings and queues the
		/// request.
		/// </summary>
		private void btnForceClosing_Click(object sender, EventArgs e)
		{
			int[] rows = vwOpenedTills.GetSelectedRows();

			if (rows.Length == 1)
			{
				btnForceClosing.Enabled = true;

				DataRowView currentRow = (DataRowView)grdOpenedTills.MainView.GetRow(rows[0]);

				if (currentRow["forced"] != System.DBNull.Value && (Convert.ToInt32(currentRow["forced"]) > 0))
				{
					QUAVORIXMessageBox.Show(Trl.T("Closing request already enqueued"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

					return;
				}

				// Convert.ToInt32 does not accept DBNull and the focus handler does not exclude
				// rows with a null closing_type, so such rows are refused here.
				if (currentRow["closing_type"] == System.DBNull.Value)
				{
					QUAVORIXMessageBox.Show(Trl.T("Cannot force the closing for this closing type"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

					return;
				}

				int closingType = Convert.ToInt32(currentRow["closing_type"]);

				if (closingType == 0 || closingType == 3)
				{
					QUAVORIXMessageBox.Show(Trl.T("Cannot force the closing for this closing type"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

					return;
				}

				// The closing's own ID becomes trans_num below, which the FORCED subquery matches
				// against closings.id.
				int id = Convert.ToInt32(currentRow["ID"]);
				int tillID = Convert.ToInt32(currentRow["till_id"]);

				DbData.DbDataRecord record;

				if (closingType == 4)
				{
					DateTime bookingDate = Convert.ToDateTime(currentRow["bookkeeping_date"]);

					// Finds the till's shop by joining tills to shops, and reads its day offset
					// and its 24-hour interval in minutes.
					DbData.DbDataRecord shopSettings = Globals.SelectRecord("SELECT s.end_of_day_offset AS offset, s.INTERVAL_24HOURS_CLOSING AS interval FROM shops s, tills t WHERE s.id = t.shop_id AND t.id = " + tillID.ToString());

					// Read as a double, so AddDays also accepts a fractional day offset.
					double offset = Convert.ToDouble(shopSettings["offset"]);
					int interval = Convert.ToInt32(shopSettings["interval"]);

					// A 24-hour closing is allowed only once bookkeeping date + offset days +
					// interval minutes has passed. Example: bookkeeping date 10:00 on day 1,
					// offset 1, interval 60 gives 11:00 on day 2; clicking earlier is refused.
					if (bookingDate.AddDays(offset).AddMinutes(interval) > DateTime.Now)
					{
						QUAVORIXMessageBox.Show(Trl.T("It is not possible to perform the closing now, minimum interval not yet expired"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

						return;
					}
				}

				// Queues function code 7 for the till, with trans_num holding the closing ID. The
				// FORCED column counts exactly these rows, so after a refresh the row shows as
				// forced and a second request is blocked.
				record = new DbData.DbDataRecord("ad_till_execfunction");
				record["ID"] = -1;
				record["till_id"] = tillID;
				record["function_code"] = 7;
				record["trans_num"] = id;

				Globals.InsertRecord(ref record, true);

				grdOpenedTills.Clear();
				dbController.Update();
			}
		}

		#region Virtual methods

		protected virtual void OpenedTillsForm_Load(object sender, System.EventArgs e)
		{
			if (Admin.AdminShop != null && !Globals.Offline)
			{
				// Restricts the list to the administered shop, but only when online.
				grdOpenedTills.ExtraFilter = new string[] { string.Format("AND closings.shop_id = {0}", Admin.AdminShop.ID) };
			}
		}

		private bool OpenedTillsForm_BeforeActionSearch()
		{
			grdOpenedTills.Clear();
			dbController.Update();

			// Returning false leaves the grid already reloaded by the steps above.
			return false;
		}
		#endregion

		#region Component Designer generated code

		/// <summary>
		/// The components container holds the timer, so disposing it also disposes the timer.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Binds the grid to CLOSINGS through dbController and orders it by opening date, till code
		/// and closing level. The FORCED column is a subquery counting function code 7 rows for the
		/// same till and closing. Toolbar insert, update, delete, undo and clean are turned off,
		/// and the search grid is hidden, so refreshing and forcing are the form's only actions.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OpenedTillsForm));
			this.grdOpenedTills = new QUAVORIX.Admin.Components.DbGrid();
			this.vwOpenedTills = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.tmOpenedTill = new System.Windows.Forms.Timer(this.components);
			this.chkAutomaticRefresh = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.btnForceClosing = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
			this.pnlControls.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdOpenedTills)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.vwOpenedTills)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkAutomaticRefresh.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlControls
			// 
			this.pnlControls.Controls.Add(this.btnForceClosing);
			this.pnlControls.Controls.Add(this.chkAutomaticRefresh);
			this.pnlControls.Controls.Add(this.grdOpenedTills);
			this.pnlControls.Location = new System.Drawing.Point(0, 0);
			this.pnlControls.Margin = new System.Windows.Forms.Padding(4);
			this.pnlControls.Size = new System.Drawing.Size(980, 606);
			this.pnlControls.TabIndex = 0;
			// 
			// dbController
			// 
			this.dbController.AssignUnboundedControls += dbController_AssignUnboundedControls;
			// 
			// grdOpenedTills
			// 
			this.grdOpenedTills.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.grdOpenedTills.CanMerge = false;
			this.grdOpenedTills.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
			this.grdOpenedTills.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("SHOP_ID", "Shop", new string[] {
                        "SELECT shops.id, CAST(shops.code AS VARCHAR(30))||\' \'||shops.description",
                        "FROM shops"}, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", new string[] {
                        "Code",
                        "Description"}, false, int.MaxValue, default(QUAVORIX.Admin.Components.ColumnModes), null, System.Drawing.Color.Red, default(QUAVORIX.Admin.Components.GridColumnFieldTypes), false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("TILL_ID", "Till", new string[] {
                        "SELECT tills.id, CAST(tills.code as VARCHAR(30))||\' \'||tills.description",
                        "FROM tills"}, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", new string[] {
                        "Code",
                        "Description"}, false, int.MaxValue, default(QUAVORIX.Admin.Components.ColumnModes), null, System.Drawing.Color.Red, default(QUAVORIX.Admin.Components.GridColumnFieldTypes), false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("OPENING_DATE", "Opening date"),
            new QUAVORIX.Admin.Components.GridColumnData("BOOKKEEPING_DATE", "Bookkeeping date"),
            new QUAVORIX.Admin.Components.GridColumnData("OPERATOR_ID", "Operator", new string[] {
                        "SELECT op.id, CAST(op.code AS VARCHAR(30))||\' \'||op.description",
                        "FROM operators op",
                        "!!VisibilityChildFilter",
                        "ORDER BY op.code"}, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", new string[] {
                        "Code",
                        "Description"}),
            new QUAVORIX.Admin.Components.GridColumnData("CLOSING_LEVEL", "Closing level", null, QUAVORIX.Admin.Components.DbSearchMode.Like, new QUAVORIX.Admin.Components.ComboItem[] {
                        new QUAVORIX.Admin.Components.ComboItem(1, "Primary"),
                        new QUAVORIX.Admin.Components.ComboItem(2, "Secondary")}),
            new QUAVORIX.Admin.Components.GridColumnData("CLOSING_TYPE", "Closing type", null, QUAVORIX.Admin.Components.DbSearchMode.Like, new QUAVORIX.Admin.Components.ComboItem[] {
                        new QUAVORIX.Admin.Components.ComboItem(0, "End of day"),
                        new QUAVORIX.Admin.Components.ComboItem(1, "By till"),
                        new QUAVORIX.Admin.Components.ComboItem(2, "By till and operator"),
                        new QUAVORIX.Admin.Components.ComboItem(3, "By operator and shop"),
                        new QUAVORIX.Admin.Components.ComboItem(4, "24 hours")}),
            new QUAVORIX.Admin.Components.GridColumnData("DRAWER_USED", "Drawer"),
            new QUAVORIX.Admin.Components.GridColumnData("FORCED", "Forced close", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, new string[] {
                        "(SELECT COUNT(*) ",
                        "FROM ad_till_execfunction",
                        "WHERE till_id = closings.till_id",
                        "AND trans_num = closings.id",
                        "AND function_code = 7) AS forced"}, System.Drawing.Color.Orange)});
			this.grdOpenedTills.DbController = this.dbController;
			this.grdOpenedTills.DbTableName = "CLOSINGS";
			// 
			// grdOpenedTills.EmbeddedNavigator
			// 
			this.grdOpenedTills.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4);
			this.grdOpenedTills.Location = new System.Drawing.Point(6, 15);
			this.grdOpenedTills.MainView = this.vwOpenedTills;
			this.grdOpenedTills.Margin = new System.Windows.Forms.Padding(4);
			this.grdOpenedTills.Name = "grdOpenedTills";
			this.grdOpenedTills.OrderBy = "opening_date, tills.code, closing_level";
			this.grdOpenedTills.Size = new System.Drawing.Size(968, 550);
			this.grdOpenedTills.TabIndex = 0;
			this.grdOpenedTills.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwOpenedTills});
			this.grdOpenedTills.CustomizeSearch += new QUAVORIX.Admin.Components.CustomizeSearch(this.grdOpenedTills_CustomizeSearch);
			// 
			// vwOpenedTills
			// 
			this.vwOpenedTills.GridControl = this.grdOpenedTills;
			this.vwOpenedTills.Name = "vwOpenedTills";
			this.vwOpenedTills.OptionsBehavior.Editable = false;
			this.vwOpenedTills.OptionsMenu.EnableColumnMenu = false;
			this.vwOpenedTills.OptionsMenu.EnableFooterMenu = false;
			this.vwOpenedTills.OptionsMenu.EnableGroupPanelMenu = false;
			this.vwOpenedTills.OptionsView.EnableAppearanceEvenRow = true;
			this.vwOpenedTills.OptionsView.EnableAppearanceOddRow = true;
			this.vwOpenedTills.InitNewRow += new DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler(this.vwOpenedTills_InitNewRow);
			this.vwOpenedTills.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.vwOpenedTills_FocusedRowChanged);
			// 
			// tmOpenedTill
			// 
			this.tmOpenedTill.Interval = 10000;
			this.tmOpenedTill.Tick += new System.EventHandler(this.tmOpenedTill_Tick);
			// 
			// chkAutomaticRefresh
			// 
			this.chkAutomaticRefresh.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.chkAutomaticRefresh.DbController = null;
			this.chkAutomaticRefresh.DbFieldName = null;
			this.chkAutomaticRefresh.Location = new System.Drawing.Point(557, 574);
			this.chkAutomaticRefresh.Margin = new System.Windows.Forms.Padding(4);
			this.chkAutomaticRefresh.Name = "chkAutomaticRefresh";
			this.chkAutomaticRefresh.Properties.Caption = "Enable automatic refresh (every 10 seconds)";
			this.chkAutomaticRefresh.Size = new System.Drawing.Size(418, 20);
			this.chkAutomaticRefresh.TabIndex = 2;
			this.chkAutomaticRefresh.CheckedChanged += new System.EventHandler(this.chkAutomaticRefresh_CheckedChanged);
			// 
			// btnForceClosing
			// 
			this.btnForceClosing.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.btnForceClosing.Enabled = false;
			this.btnForceClosing.Location = new System.Drawing.Point(6, 571);
			this.btnForceClosing.Margin = new System.Windows.Forms.Padding(4);
			this.btnForceClosing.Name = "btnForceClosing";
			this.btnForceClosing.Size = new System.Drawing.Size(169, 29);
			this.btnForceClosing.TabIndex = 1;
			this.btnForceClosing.Text = "Force closing";
			this.btnForceClosing.Click += new System.EventHandler(this.btnForceClosing_Click);
			// 
			// OpenedTillsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
			this.ClientSize = new System.Drawing.Size(980, 606);
			this.EnableToolbarClean = false;
			this.EnableToolbarDelete = false;
			this.EnableToolbarInsert = false;
			this.EnableToolbarUndo = false;
			this.EnableToolbarUpdate = false;
			this.HideSearchGrid = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(4);
			this.MenuText = "&Open Shifts View";
			this.MinimumSize = new System.Drawing.Size(796, 635);
			this.Name = "OpenedTillsForm";
			this.RelativeItemTypeName = "ActiveOperatorsForm";
			this.RibbonBigButton = true;
			this.RibbonPageGroupName = "Monitoring";
			this.RibbonPageName = "Tasks";
			this.Text = "Open Shifts View";
			this.BeforeActionSearch += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.OpenedTillsForm_BeforeActionSearch);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OpenedTillsForm_Closing);
			this.Load += new System.EventHandler(this.OpenedTillsForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
			this.pnlControls.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grdOpenedTills)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.vwOpenedTills)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkAutomaticRefresh.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
