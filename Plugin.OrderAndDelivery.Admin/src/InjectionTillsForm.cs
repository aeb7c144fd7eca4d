/*
 * Adds order-and-delivery settings to the host tills editor: controls bound to till fields, a
 * per-till time slot capacity grid and an order status effects grid. InitForm takes over the
 * host's dbController and hooks its events. When records load, AssignUnboundedControls sets which
 * controls are visible and rebuilds the time slot grid from the set in cbTimeSlotSet. For a
 * single-till save, BeforeInsertUpdate first checks the default-till flag, the production center
 * sums and the auto printer flag. AfterUpdate then compares every expanded master and detail row
 * with the set's originals and inserts, updates or deletes the per-till rows. The grid is bound to
 * plain DataTables rather than the controller, so it must be built and expanded before a save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;


using DevExpress.XtraEditors;
using DevExpress.XtraTab;

using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Utilities;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.Translation;
using System.Data.SqlClient;
using DevExpress.XtraEditors.Controls;

namespace Plugin.OrderAndDelivery.Admin
{
    /// <summary>
    /// Adds the order-and-delivery pages to the host tills form. It holds no records of its own: it
    /// shares the host's dbController and hooks that controller's insert and update events.
    /// Per-till time slot values and production center values are written separately, after the
    /// till record is saved.
    /// </summary>
    internal class InjectionTillsForm : FormBase
    {
        #region fields
        /// <summary>
        /// Host tab page found by name in InitForm. It is null when the host has no such control or
        /// the control is another type, and it is shown for till type 11 in
        /// AssignUnboundedControls.
        /// </summary>
        private XtraTabPage _tableServicePage = null;
        /// <summary>
        /// This grid and the two below are found and handled like _tableServicePage: looked up by
        /// name, possibly null, and made visible for till type 11.
        /// </summary>
        private DbGrid _vwProductionCenterOverride = null;
        private DbGrid _grsSharedPrinterOverride = null;
        private DbGrid _grdTillHalls = null;
        /// <summary>
        /// Holds the three pages built in InitializeComponent: main settings, additional parameters
        /// and order status.
        /// </summary>
        private XtraTabControl xtraTabControl1;
        private XtraTabPage xtpOndTillsForm;
        private XtraTabPage xtpOndTillsAdditionalForm;
        /// <summary>
        /// Bound to OND_TIME_SLOT_SET_ID. Its value chooses which set's slots fill the time slot
        /// grid, and a change rebuilds that grid.
        /// </summary>
        private DbComboBox cbTimeSlotSet;
        /// <summary>
        /// Master view of the time slot grid. Its single detail level is created again at run time
        /// each time the grid is set up.
        /// </summary>
        private GridView vwTimeSlotValues;
        /// <summary>
        /// Its Visible flag also decides whether BeforeInsertUpdate runs the capacity check.
        /// </summary>
        private GroupControl gbTimeSlotValues;
        /// <summary>
        /// A plain GridControl, not a DbGrid, so nothing saves it through the controller;
        /// AfterUpdate writes its rows by hand.
        /// </summary>
        private DevExpress.XtraGrid.GridControl grdTimeSlotValues;
        /// <summary>
        /// Shown only for till type 11, the only type whose flag is checked against the shop's
        /// other tills.
        /// </summary>
        private DbCheckEdit edOndDefaultTill;
        /// <summary>
        /// Its check state shows or hides the printer fields below. When it is checked on a till
        /// not of type 11, saving clears the same flag on the shop's other such tills.
        /// </summary>
        private DbCheckEdit edOndBillPrinterAutoTill;
        private QUAVORIXLabelControl lblOndPrinterPollingTime;
        private DbTextEdit edOndPrinterPollingTime;
        private QUAVORIXLabelControl lblOndPrinterAutoOperator;
        private DbComboBox cbOndPrinterAutoOperator;
        private DbComboBox cbOndPrinterAuto;
        private QUAVORIXLabelControl lblOndPrinterAuto;
        private DbCheckEdit edOndPrintInvoice;
        private DbCheckEdit edOndTillStatusMonitoring;
        private QUAVORIXLabelControl lblTimeSlotSet;
        private QUAVORIXLabelControl lblDefaultPreparationTime;
        private DbTextEdit edDefaultPreparationTime;
        private QUAVORIXLabelControl lblKitchenPrintType;
        /// <summary>
        /// Fixed items 0 to 3 are set in InitializeComponent; a null value is shown as "None".
        /// </summary>
        private DbComboBox cbKitchenPrintType;
        protected GroupControl grpPriceLevelsOrderTypes;
        /// <summary>
        /// Child grid of the till, linked through TILL_ID and ordered by ORDER_TYPE.
        /// </summary>
        protected DbGrid grdPriceLevelsOrderType;
        protected GridView vwPriceLevelOrderTypes;
        private DbTextEdit edValidityDelta;
        private QUAVORIXLabelControl lblValidityDelta;
        private XtraTabPage xtpOndStatusTill;
        private QUAVORIXLayoutControl quavorixLayoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        /// <summary>
        /// Bound to OND_CHANGE_STATUS_EFFECTS through TILL_ID. It is enabled only for a single
        /// touch screen till, and its status list is refilled whenever its data source changes.
        /// </summary>
        private DbGrid grdOrderStatus;
        private QUAVORIXGridView vwOrderStatus;
        /// <summary>
        /// Hidden for till type 11 by AssignUnboundedControls.
        /// </summary>
        private DbCheckEdit cbPrintPaymentConfirmations;
        private GroupControl gbBlogicParams;
        private DbTextEdit edOndDbRefreshInterval;
        private QUAVORIXLabelControl lblOndDbRefreshInterval;
        #endregion


        public InjectionTillsForm()
        {
            // Builds the controls only. The host's controller and the event handlers are attached
            // later by InitForm.
            InitializeComponent();
        }



        #region public methods
        /// <summary>
        /// Must be called once with the host form before the page is used. Calling it again
        /// subscribes every handler a second time. The host controls are looked up by name and may
        /// be missing, so each one is null-checked wherever it is used.
        /// </summary>
        public void InitForm(TillsForm form)
        {
            // From here on, every handler and every query that reads dbController.SelectedRecords
            // works on the host's current till.
            this.dbController = form.dbController;
            // Insert and update both end in the same save routine, which writes the time slot rows
            // once the till id exists.
            dbController.AfterInsert += new QUAVORIX.Admin.Components.RecordHandlingEvent(this.TillsForm_dbController_AfterInsert);
            dbController.AfterUpdate += new QUAVORIX.Admin.Components.RecordHandlingEvent(this.TillsForm_dbController_AfterUpdate);
            // Runs when the host loads records. It sets which controls are visible and refills the
            // time slot grid.
            dbController.AssignUnboundedControls += new QUAVORIX.Admin.Components.TableHandlingEvent(this.TillsForm_dbController_AssignUnboundedControls);
            // Returning false from either check handler rejects the save.
            dbController.BeforeInsert += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.TillsForm_dbController_BeforeInsert);
            dbController.BeforeUpdate += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.TillsForm_dbController_BeforeUpdate);
            // Rebuilds or empties the grid whenever another set is chosen.
            this.cbTimeSlotSet.SelectedValueChanged += new EventHandler(this.TillsForm_cbTimeSlotSet_SelectedValueChanged);
            this.edOndBillPrinterAutoTill.CheckStateChanged += new EventHandler(this.edOndBillPrinterAutoTill_CheckStateChanged);
            // The "as" casts give null for a missing or differently typed control instead of
            // throwing.
            this._tableServicePage = form.GetControlByName("tabTableService") as XtraTabPage;
            this._vwProductionCenterOverride = form.GetControlByName("vwProductionCenterOverride") as DbGrid;
            this._grsSharedPrinterOverride = form.GetControlByName("grsSharedPrinterOverride") as DbGrid;
            this._grdTillHalls = form.GetControlByName("grdTillHalls") as DbGrid;
            // Without this, the CHANGE_STATUS column would keep its empty designer item list.
            grdOrderStatus.DataSourceChanged += new EventHandler(this.grdOrderStatus_DataSourceChanged);
        }
        #endregion

        #region private methods
        /// <summary>
        /// Also called directly with null arguments when the shop changes. A DBNull, zero or
        /// negative set id empties the grid instead of querying it.
        /// </summary>
        private void TillsForm_cbTimeSlotSet_SelectedValueChanged(object sender, EventArgs e)
        {
            // Stays 0 when the combo holds DBNull, which leads to the empty-grid branch.
            int ond_time_slot_set_id = 0;
            if (cbTimeSlotSet.DbValue != DBNull.Value)
            {
                ond_time_slot_set_id = SafeConvert.ToInt32(cbTimeSlotSet.DbValue);
            }
            // Only a positive id can be a real set, so 0 or a negative result clears the grid.
            if (ond_time_slot_set_id > 0)
            {
                TillsForm_SetupTimeSlotGrid(ond_time_slot_set_id);
            }
            else
            {
                TillsForm_ClearTimeSlotGrid();
            }
        }
        /// <summary>
        /// Builds a two-level grid. Each master row is a time slot of the chosen set, showing this
        /// till's value where one is stored, or else the set's own value. The detail rows hold the
        /// production center capacities for that slot.
        /// </summary>
        private void TillsForm_SetupTimeSlotGrid(int timeslotSetId)
        {
            // Master and detail tables must share one DataSet so that a DataRelation can link
            // them.
            DataSet ds = new DataSet("timeSlotsDataSet");
            // For each slot of the set, left joined to this till's own row: ID is the stored row's
            // id, or else the slot id negated (slot 7 with no stored row gives -7), which
            // AfterUpdate reads as "insert". Translated labels have their apostrophes removed
            // because they sit inside SQL string literals. ORIGINAL_VALUE and ORIGINAL_PRINT_TIME
            // keep the set's values for the comparison made when saving.
            System.Data.DataTable timeslotTable = Globals.SelectDataTable(
                   "SELECT "
                   + "COALESCE(otsv.id,-ots.id) AS id, "
                   + "ots.id original_id, "
                   + $"COALESCE(otsv.till_id,{dbController.SelectedRecords["id"]}) AS till_id, "
                   + "CASE day_of_week "
                   + "WHEN 1 THEN '" + Trl.T("Monday").Replace("'", "") + "' "
                   + "WHEN 2 THEN '" + Trl.T("Tuesday").Replace("'", "") + "' "
                   + "WHEN 3 THEN '" + Trl.T("Wednesday").Replace("'", "") + "' "
                   + "WHEN 4 THEN '" + Trl.T("Thursday").Replace("'", "") + "' "
                   + "WHEN 5 THEN '" + Trl.T("Friday").Replace("'", "") + "' "
                   + "WHEN 6 THEN '" + Trl.T("Saturday").Replace("'", "") + "' "
                   + "WHEN 7 THEN '" + Trl.T("Sunday").Replace("'", "") + "' "
                   + "WHEN 8 THEN '" + Trl.T("Monday-Friday").Replace("'", "") + "' "
                   + "WHEN 9 THEN '" + Trl.T("Weekend").Replace("'", "") + "' "
                   + "ELSE '" + Trl.T("Everyday").Replace("'", "") + "' END day_of_week, "
                   + "ots.id AS ond_time_slot_id, "
                   + "CAST(ots.start_time AS VARCHAR(5)) AS start_time, "
                   + "CAST(ots.end_time AS VARCHAR(5)) AS end_time,"
                   + "CASE ots.order_type "
                   + "WHEN 0 THEN '" + Trl.T("None").Replace("'", "") + "' "
                   + "WHEN 1 THEN '" + Trl.T("Dine in").Replace("'", "") + "' "
                   + "WHEN 2 THEN '" + Trl.T("Take away").Replace("'", "") + "' "
                   + "ELSE '" + Trl.T("Delivery").Replace("'", "") + "' END order_type, "
                   + "COALESCE(otsv.value,ots.value) as value, "
                   + "CAST(COALESCE(otsv.print_time,ots.print_time) AS VARCHAR(5)) AS print_time, "
                   + "ots.value as original_value, "
                   + "CAST(ots.print_time AS VARCHAR(5)) AS original_print_time "
                   + "FROM ond_time_slots ots "
                   + $"LEFT JOIN ond_time_slot_values otsv ON (otsv.ond_time_slot_id = ots.id AND otsv.till_id = {dbController.SelectedRecords["id"]}) "
                   + $"WHERE ots.ond_time_slot_set_id = {timeslotSetId} "
                   + "ORDER BY ots.start_time");
            // The table must be in the DataSet before its column can be used in the relation
            // below.
            ds.Tables.Add(timeslotTable);
            // Master rows are linked to detail rows on the slot id, not on ID. ID is negative for
            // slots that have no per-till value yet.
            System.Data.DataColumn parentColumn = timeslotTable.Columns["ORIGINAL_ID"];
            // START_TIME, END_TIME and PRINT_TIME arrive as text casts of minute counts, so these
            // string columns can receive "HH:mm" text in place.
            foreach (System.Data.DataRow dr in timeslotTable.Rows)
            {
                // For example, "90" converts to 90 and is later shown as "01:30".
                int minsStart = SafeConvert.ToInt32(dr["START_TIME"]);
                // Times are stored as minutes since midnight, so 90 becomes "01:30". Only the time
                // part is kept, which makes the use of today's date harmless.
                DateTime startTime = DateTime.Now.Date.AddMinutes(minsStart);
                // Only hours and minutes are kept, so a count of a day or more wraps around: 1500
                // becomes "01:00".
                dr["START_TIME"] = startTime.ToString("HH:mm");
                int minsEnd = SafeConvert.ToInt32(dr["END_TIME"]);
                DateTime endTime = DateTime.Now.Date.AddMinutes(minsEnd);
                dr["END_TIME"] = endTime.ToString("HH:mm");
                // A null print time stays null and is shown as an empty cell.
                if (dr["PRINT_TIME"] != DBNull.Value)
                {
                    int minsPrint = SafeConvert.ToInt32(dr["PRINT_TIME"]);
                    DateTime printTime = DateTime.Now.Date.AddMinutes(minsPrint);
                    dr["PRINT_TIME"] = printTime.ToString("HH:mm");
                }
            }
            // Holds repainting while the columns are set up, until EndUpdate further down.
            this.vwTimeSlotValues.BeginUpdate();
            // Binding creates one grid column per table column. The lookups below go by column
            // name, so the query aliases must keep these names.
            this.grdTimeSlotValues.DataSource = timeslotTable;
            // Key columns stay hidden but remain in the DataRows that AfterUpdate reads.
            this.vwTimeSlotValues.Columns["ID"].Visible = false;
            this.vwTimeSlotValues.Columns["ORIGINAL_ID"].Visible = false;
            this.vwTimeSlotValues.Columns["TILL_ID"].Visible = false;
            this.vwTimeSlotValues.Columns["OND_TIME_SLOT_ID"].Visible = false;
            this.vwTimeSlotValues.Columns["DAY_OF_WEEK"].Caption = Trl.T("Day of week");
            this.vwTimeSlotValues.Columns["START_TIME"].Caption = Trl.T("Start time");
            // Start, end and order type are read-only. Value and print time are the fields
            // AfterUpdate compares and saves.
            this.vwTimeSlotValues.Columns["START_TIME"].OptionsColumn.ReadOnly = true;
            this.vwTimeSlotValues.Columns["END_TIME"].Caption = Trl.T("End time");
            this.vwTimeSlotValues.Columns["END_TIME"].OptionsColumn.ReadOnly = true;
            this.vwTimeSlotValues.Columns["ORDER_TYPE"].Caption = Trl.T("Order Type");
            this.vwTimeSlotValues.Columns["ORDER_TYPE"].OptionsColumn.ReadOnly = true;
            this.vwTimeSlotValues.Columns["VALUE"].Caption = Trl.T("Production capacity");
            this.vwTimeSlotValues.Columns["PRINT_TIME"].Caption = Trl.T("Print time");
            this.vwTimeSlotValues.Columns["ORIGINAL_VALUE"].Visible = false;
            this.vwTimeSlotValues.Columns["ORIGINAL_PRINT_TIME"].Visible = false;
            // Production centers are grouped by their target after this till's overrides. When
            // several source centers map to one target, they appear as a single row whose value
            // and original value are the sums over those sources.
            DataTable detailTable = Globals.SelectDataTable(
                "SELECT otsp.ond_time_slot_id AS parent_id, "
                + $"COALESCE(otspv.till_id,{dbController.SelectedRecords["id"]}) till_id, "
                + "CONCAT(CONCAT(CAST(pc.code as varchar(8)), ' '), pc.description) AS prod_center, "
                + "SUM(COALESCE(otspv.value,otsp.value)) AS VALUE, "
                + "SUM(otsp.value) AS original_value, "
                + "COALESCE(tpo.to_prod_center_id,otsp.production_center_id) prod_center_id "
                + "FROM ond_time_slot_prodcenters otsp "
                + $"LEFT JOIN ond_timeslot_prdcnt_values otspv ON (otspv.ond_time_slot_prodcenter_id = otsp.id AND otspv.till_id = {dbController.SelectedRecords["id"]}) "
                + $"LEFT JOIN till_prodcenter_overrides tpo ON tpo.till_id={dbController.SelectedRecords["id"]} AND tpo.from_prod_center_id = otsp.production_center_id "
                + "JOIN production_centers pc ON pc.id = COALESCE(tpo.to_prod_center_id,otsp.production_center_id) "
                + "JOIN ond_time_slots ots ON otsp.ond_time_slot_id = ots.id "
                + $"WHERE ots.ond_time_slot_set_id = {timeslotSetId} "
                + $"GROUP BY otsp.ond_time_slot_id, COALESCE(otspv.till_id,{dbController.SelectedRecords["id"]}), "
                + "CONCAT(CONCAT(CAST(pc.code AS varchar(8)), ' '), pc.description), "
                + "COALESCE(tpo.to_prod_center_id,otsp.production_center_id) "
                + "ORDER BY CONCAT(CONCAT(CAST(pc.code AS varchar(8)), ' '), pc.description) ");
            // A fixed name for the detail table, so the two tables in the DataSet can be told
            // apart.
            detailTable.TableName = "TIMESLOTVALUESDETAILS";
            ds.Tables.Add(detailTable);
            // The relation requires a parent row for every PARENT_ID. Both sides come from the
            // same set filter, so each detail slot also appears as a master row.
            System.Data.DataColumn childColumn = detailTable.Columns["PARENT_ID"];
            // The relation name must equal the LevelTree node name added below, or the detail view
            // is not attached.
            DataRelation relation = ds.Relations.Add("MasterDetails", parentColumn, childColumn);
            // A new detail view is made on every setup. Clearing the level tree below drops the
            // view made by the previous setup.
            DevExpress.XtraGrid.Views.Grid.GridView childView = new GridView(this.vwTimeSlotValues.GridControl);
            childView.Name = "gvTimeSlotValuesDetails";
            // Clearing the tree stops repeated set changes from stacking extra detail levels.
            this.vwTimeSlotValues.GridControl.LevelTree.Nodes.Clear();
            this.vwTimeSlotValues.GridControl.LevelTree.Nodes.Add("MasterDetails", childView);
            // Columns are generated from the table before any of them is hidden or captioned by
            // name.
            childView.PopulateColumns(detailTable);
            childView.Name = "TimeSlotValuesDetails";
            childView.Columns["PARENT_ID"].Visible = false;
            childView.Columns["TILL_ID"].Visible = false;
            childView.Columns["ORIGINAL_VALUE"].Visible = false;
            childView.Columns["PROD_CENTER_ID"].Visible = false;
            childView.Columns["PROD_CENTER"].Caption = Trl.T("Production Center");
            childView.Columns["VALUE"].Caption = Trl.T("Production capacity");
            childView.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            childView.OptionsView.ShowGroupPanel = false;
            // Lets a slot with no production centers still expand, so every master row can be
            // expanded.
            childView.OptionsDetail.AllowExpandEmptyDetails = true;
            childView.OptionsCustomization.AllowGroup = false;
            childView.OptionsCustomization.AllowColumnMoving = false;
            childView.OptionsCustomization.AllowFilter = false;
            // Sorting, filtering, grouping and moving are turned off, so the detail rows keep the
            // order given by the query.
            childView.OptionsCustomization.AllowSort = false;
            childView.OptionsView.ShowViewCaption = false;
            vwTimeSlotValues.OptionsView.ShowChildrenInGroupPanel = false;
            // With only one relation, detail tabs would add nothing.
            vwTimeSlotValues.OptionsDetail.ShowDetailTabs = false;
            this.vwTimeSlotValues.EndUpdate();
            // Every master row is expanded because the save and check code reads only the detail
            // views that exist. Collapsed rows would have their production center values ignored.
            for (int i = 0; i < this.vwTimeSlotValues.RowCount; i++)
            {
                // The relation index is looked up by the name "MasterDetails", the name used for
                // both the relation and the level tree node.
                vwTimeSlotValues.SetMasterRowExpanded(this.vwTimeSlotValues.GetRowHandle(i), vwTimeSlotValues.GetRelationIndex(this.vwTimeSlotValues.GetRowHandle(i), "MasterDetails"), true);
                this.vwTimeSlotValues.RefreshData();
            }
        }
        /// <summary>
        /// Removing the data source leaves no rows, so neither the save nor the check finds
        /// anything to process.
        /// </summary>
        private void TillsForm_ClearTimeSlotGrid()
        {
            // The old level tree node stays until the next setup clears it.
            this.vwTimeSlotValues.BeginUpdate();
            this.grdTimeSlotValues.DataSource = null;
            this.vwTimeSlotValues.EndUpdate();
        }
        /// <summary>
        /// on after insert event
        /// </summary>
        private void TillsForm_dbController_AfterInsert(DbDataRecord record)
        {
            // Insert and update persist the grid in exactly the same way. The till id is known
            // only after the insert.
            TillsForm_dbController_AfterUpdate(record);
        }
        /// <summary>
        /// on after update event
        /// </summary>
        private void TillsForm_dbController_AfterUpdate(DbDataRecord record)
        {
            // Commits any cell still being edited, so the typed value is saved.
            this.vwTimeSlotValues.CloseEditor();
            // Moves edits held in the focused row into its DataRow, so the loop below reads the
            // typed values.
            this.vwTimeSlotValues.UpdateCurrentRow();
            // Per-till rows need a real till id.
            if (SafeConvert.ToInt32(record["id"]) > 0)
            {
                this.vwTimeSlotValues.CloseEditor();
                for (int i = 0; i < this.vwTimeSlotValues.RowCount; i++)
                {
                    DataRow dr = this.vwTimeSlotValues.GetDataRow(i);
                    if (dr != null)
                    {
                        DbDataRecord rec = null;
                        // A positive ID is an existing ond_time_slot_values row; a negative one is
                        // the negated slot id of a row not stored yet.
                        int val_id = Convert.ToInt32(dr["ID"]);
                        // Only rows with a positive ID already have a stored override to load.
                        if (val_id > 0)
                        {
                            rec = Globals.SelectRecord(string.Format(
                                         "SELECT * FROM ond_time_slot_values WHERE ID = {0}", val_id));
                        }
                        decimal printTimeInMinutes;
                        // A blank print time means the slot's original print time is used.
                        if (string.IsNullOrWhiteSpace(SafeConvert.ToString(dr["print_time"])))
                        {
                            // A blank cell keeps the set's print time, so only the value can make
                            // this row differ from the set.
                            printTimeInMinutes = SafeConvert.ToDecimal(dr["original_print_time"]);
                        }
                        else
                        {
                            DateTime printTime;
                            // Accepts "09:05" as well as "9:05"; any other text is rejected.
                            if (!DateTime.TryParseExact(dr["print_time"].ToString(), "HH:mm",
                            CultureInfo.InvariantCulture, DateTimeStyles.None, out printTime) &&
                            !DateTime.TryParseExact(dr["print_time"].ToString(), "H:mm",
                            CultureInfo.InvariantCulture, DateTimeStyles.None, out printTime))
                            {
                                QUAVORIXMessageBox.Show(Trl.T("Print time for timeslot from [{0}] to [{1}] is not correct", dr["START_TIME"], dr["END_TIME"]), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                // A bad print time skips the whole slot, including its production
                                // center rows. The till record itself is already saved.
                                continue;
                            }
                            // Converts back to minutes since midnight, so 14:05 becomes 845.
                            printTimeInMinutes = printTime.Hour * 60 + printTime.Minute;
                        }
                        // When both the value and the print time match the set, any override is
                        // deleted so the till inherits the set's values again. Nothing is stored
                        // for an unchanged row.
                        if (SafeConvert.ToDecimal(dr["value"]) == SafeConvert.ToDecimal(dr["original_value"]) &&
                            printTimeInMinutes == SafeConvert.ToDecimal(dr["original_print_time"]))
                        {
                            if (rec != null)
                            {
                                Globals.DeleteRecord(rec);
                            }
                        }
                        else
                        {
                            if (rec == null)
                            {
                                rec = new DbDataRecord("ond_time_slot_values");
                            }
                            // A new row gets DBNull so that the insert assigns the id.
                            rec["ID"] = val_id > 0 ? val_id : DBNull.Value;
                            // Uses the saved till's id, which after an insert is the newly
                            // assigned one.
                            rec["till_id"] = record["id"];
                            // The slot id; ID cannot be used here because it is negative for
                            // unsaved rows.
                            rec["ond_time_slot_id"] = dr["ond_time_slot_id"];
                            rec["value"] = dr["value"];
                            rec["print_time"] = printTimeInMinutes;
                            if (val_id < 0)
                            {
                                // For example, row -7 becomes a stored row whose new id replaces
                                // -7 in the grid.
                                Globals.InsertRecord(ref rec, true);
                                // Writes the new id back so a second save updates this row instead
                                // of inserting another.
                                dr["ID"] = rec["ID"];
                            }
                            else
                            {
                                // The row loaded earlier by its positive ID is written back with
                                // the new value and print time.
                                Globals.UpdateRecord(ref rec);
                            }
                        }
                        // Returns null for a row whose detail view was never created. In that case
                        // only the master row is saved.
                        DevExpress.XtraGrid.Views.Grid.GridView detailView = this.vwTimeSlotValues.GetDetailView(i, 0) as DevExpress.XtraGrid.Views.Grid.GridView;
                        // Detail views exist only for expanded rows, which is why the grid setup
                        // expands every master row.
                        if (detailView != null)
                        {
                            for (int d = 0; d < detailView.RowCount; d++)
                            {
                                // dr is reused for the detail row, so the master row is no longer
                                // reachable in the rest of this loop pass.
                                dr = detailView.GetDataRow(d);
                                if (dr != null)
                                {
                                    // The slot id, taken from the relation column.
                                    int timeSlotId = SafeConvert.ToInt32(dr["parent_id"]);
                                    int tillId = SafeConvert.ToInt32(record["id"]);
                                    // The target center after this till's overrides, not
                                    // necessarily the center stored in ond_time_slot_prodcenters.
                                    int prodCenter = SafeConvert.ToInt32(dr["prod_center_id"]);
                                    decimal currentValue = SafeConvert.ToDecimal(dr["value"]);
                                    decimal originalValue = SafeConvert.ToDecimal(dr["original_value"]);
                                    // An unchanged total removes the overrides for the target
                                    // center and for every source center mapped to it by this
                                    // till's overrides.
                                    if (currentValue == originalValue)
                                    {
                                        // For example, with sources A and B mapped to C, the
                                        // stored rows of this till for C, A and B in this slot are
                                        // all deleted, so the set's values apply again.
                                        Globals.Server.ExecuteSql(Globals.DbAlias, string.Format(
                                            "DELETE FROM ond_timeslot_prdcnt_values WHERE till_id={0} AND ond_time_slot_prodcenter_id IN ", tillId) +
                                                $"(SELECT id FROM ond_time_slot_prodcenters WHERE ond_time_slot_id={timeSlotId} " +
                                                    string.Format("AND (production_center_id={0} OR production_center_id IN ", prodCenter) +
                                                string.Format("(SELECT from_prod_center_id FROM till_prodcenter_overrides WHERE till_id={0} AND to_prod_center_id={1})", tillId, prodCenter) + "))");
                                    }
                                    else
                                    {
                                        // The edited value belongs to the target center, but the
                                        // values are stored per source center. With no override
                                        // mapping to the target, the target center is its own only
                                        // source.
                                        List<int> centerIds = new List<int>();
                                        // Lists the source centers that this till maps to the
                                        // target center.
                                        DataTable centerTable = Globals.SelectDataTable(
                                            $"SELECT from_prod_center_id FROM till_prodcenter_overrides WHERE till_id={tillId} AND to_prod_center_id={prodCenter}");
                                        if (centerTable.Rows.Count == 0)
                                        {
                                            // No mapping means the target center itself holds the
                                            // value.
                                            centerIds.Add(prodCenter);
                                        }
                                        else
                                        {
                                            foreach (DataRow centerRow in centerTable.Rows)
                                            {
                                                // Each mapped source gets a share of the edited
                                                // total below.
                                                centerIds.Add(SafeConvert.ToInt32(centerRow[0]));
                                            }
                                        }
                                        // Splits the value evenly, and the last source takes the
                                        // remainder. For example, 10 over 3 sources gives 3, 3, 4.
                                        // Math.Round rounds half to even, so 2.5 becomes 2. A
                                        // share that rounds to 0 is raised to 1, unless the
                                        // shares would then exceed the value; shares are then
                                        // rounded down.
                                        decimal denominator = (int)Math.Round((currentValue / centerIds.Count) + 0.0M);
                                        // Case 2 over 3 sources: 0.67 rounds to 1, and 1×3 exceeds
                                        // 2, so the share falls to Math.Floor(0.67) = 0 and the
                                        // shares are 0, 0, 2. Case 1 over 4: 0.25 rounds to 0, is
                                        // raised to 1, exceeds 1, drops back to 0, and the last
                                        // source gets 1.
                                        if (denominator == 0)
                                        {
                                            denominator = 1;
                                        }
                                        if (denominator * centerIds.Count > currentValue)
                                        {
                                            denominator = Math.Floor(currentValue / centerIds.Count);
                                        }
                                        // Whatever the equal shares leave over goes to the last
                                        // source only.
                                        decimal surplus = currentValue - (denominator * centerIds.Count);
                                        for (int j = 0; j < centerIds.Count; j++)
                                        {
                                            int pcId = centerIds[j];
                                            // Looks up the slot/center row each source maps to. A
                                            // missing row converts to 0.
                                            int prod_center_id = SafeConvert.ToInt32(Globals.Server.ExecuteScalar(Globals.DbAlias,
    string.Format("SELECT id FROM ond_time_slot_prodcenters WHERE ond_time_slot_id={0} AND production_center_id={1}", timeSlotId, pcId)));
                                            // Loads this till's stored row for the source's
                                            // slot/center row, if there is one.
                                            DbDataRecord prdcRec = Globals.SelectRecord(string.Format(
                                                "SELECT * FROM ond_timeslot_prdcnt_values WHERE ond_time_slot_prodcenter_id={0} AND till_id={1}", prod_center_id, tillId));
                                            if (prdcRec == null)
                                            {
                                                // ID 0 marks the record as new for the branch below.
                                                prdcRec = new DbDataRecord("ond_timeslot_prdcnt_values") { ID = 0 };
                                            }
                                            prdcRec["ond_time_slot_prodcenter_id"] = prod_center_id;
                                            prdcRec["till_id"] = tillId;
                                            // Equal share for each source, plus the surplus for
                                            // the last one, so the shares always add up to the
                                            // edited total.
                                            prdcRec["value"] = denominator + (j == centerIds.Count - 1 ? surplus : 0.0M);
                                            // A record loaded from the database keeps its nonzero
                                            // ID and is updated.
                                            if (prdcRec.ID == 0)
                                            {
                                                Globals.InsertRecord(ref prdcRec, true);
                                            }
                                            else
                                            {
                                                Globals.UpdateRecord(ref prdcRec);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// central check time slot grid on insert or update
        /// </summary>
        private bool TillsForm_dbController_BeforeInsertUpdate(bool isInsert)
        {
            // Multi-record edits, or edits with no controller, skip all of these checks and the
            // side effects below.
            if (dbController == null || dbController.SelectedRecords.RecordCount != 1)
            {
                // Returning true lets the host go on with the save.
                return true;
            }
            // Exactly one record is selected at this point.
            DbDataRecord record = dbController.SelectedRecords.GetRecord(0);
            // NewValue gives the edited value, so changing the type during this edit already
            // counts.
            int tillType = SafeConvert.ToInt32(record.GetField("TILL_TYPE").NewValue);
            // On insert, 0 matches no existing till, so the "id <>" filters exclude nothing.
            int tillID_edit = isInsert ? 0 : SafeConvert.ToInt32(record.ID);
            int shopId, cnt;
            // Till type 11 is handled separately here and in AssignUnboundedControls. Only that
            // type carries the default-till flag.
            if (tillType == 11)
            {
                // The shop as edited, so that moving a till to another shop is checked against the
                // new shop.
                shopId = SafeConvert.ToInt32(record.GetField("SHOP_ID").NewValue);
                // Only one till of type 11 per shop may be the default. Answering Yes clears the
                // flag on every other till in the shop, whatever its type, and accepts the save.
                // Answering No or Cancel rejects the save.
                if (SafeConvert.ToBoolean(record.GetField("OND_DEFAULT_TILL").NewValue, false) &&
                    SafeConvert.ToInt32(Globals.Server.ExecuteScalar(
                    Globals.DbAlias, $"SELECT COUNT(*) FROM tills WHERE till_type={11} AND shop_id = {shopId} AND id <> {tillID_edit} AND ond_default_till=1")) > 0)
                {
                    // Yes, No and Cancel are the only answers; only Yes lets the save go on.
                    if (QUAVORIXMessageBox.Show(Trl.T("There is another default OrderAndDelivery Till for selected Shop.\r\nDo you want to change default till to this till?"), Trl.T("Warning"),
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        Globals.Server.ExecuteSql(Globals.DbAlias, string.Format("UPDATE tills SET ond_default_till=0 WHERE id <> {0} AND shop_id={1}", tillID_edit, shopId));
                        // Returning here skips the capacity check below.
                        return true;
                    }
                    // Keeps the default flag unchanged on the other tills and stops this save.
                    return false;
                }
            }
            // The capacity check runs only while the time slot group is shown, and only for a till
            // that already exists.
            if (gbTimeSlotValues != null && gbTimeSlotValues.Visible &&
                record.ID > 0)
            {
                // Commits a cell still being edited, so its value is part of the comparison.
                this.vwTimeSlotValues.CloseEditor();
                for (int i = 0; i < this.vwTimeSlotValues.RowCount; i++)
                {
                    DataRow dr = this.vwTimeSlotValues.GetDataRow(i);
                    if (dr != null)
                    {
                        decimal currentValue = SafeConvert.ToDecimal(dr["value"]);
                        // Despite its name, this variable holds the sum of the edited production
                        // center values for the slot.
                        decimal originalValue = 0.0M;
                        // Null for a row whose detail was never created; that slot's sum then
                        // stays 0 and always passes.
                        DevExpress.XtraGrid.Views.Grid.GridView detailView = this.vwTimeSlotValues.GetDetailView(i, 0) as DevExpress.XtraGrid.Views.Grid.GridView;
                        if (detailView != null)
                        {
                            for (int d = 0; d < detailView.RowCount; d++)
                            {
                                DataRow detailRow = detailView.GetDataRow(d);
                                if (detailRow != null)
                                {
                                    originalValue += SafeConvert.ToDecimal(detailRow["value"]);
                                }
                            }
                        }
                        // The production centers may not exceed the slot's capacity. With a slot
                        // value of 10 and centers of 6 and 5, the sum is 11, so the save is
                        // rejected. A sum equal to the value is allowed.
                        if (originalValue > currentValue)
                        {
                            // Shows the slot times and both numbers, then rejects the save.
                            QUAVORIXMessageBox.Show(Trl.T("Sum of Production Center values for record [from {0} to {1}] is {2} that is greater than the value of that record ({3})",
                                dr["START_TIME"], dr["END_TIME"], originalValue, currentValue), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }
                }
            }
            // Reads the check box itself rather than the record. These updates run during the
            // check, before the till record is written.
            if (tillType != 11 && SafeConvert.ToBoolean(edOndBillPrinterAutoTill.EditValue))
            {
                shopId = SafeConvert.ToInt32(record["SHOP_ID"]);
                // Every other till in the same shop that is not of type 11; on insert the "id <>"
                // filter excludes nothing.
                DbDataTable tills = Globals.SelectTable(string.Format("SELECT id, ond_printer_auto FROM tills WHERE till_type <> {0} AND shop_id={1} AND id <> {2} ", 11, shopId, tillID_edit));
                for (int i = 0; i < tills.RecordCount; i++)
                {
                    DbDataRecord rec = tills.GetRecord(i);
                    // Clears the auto bill printer flag, so only the till being saved keeps it
                    // among the shop's tills not of type 11.
                    rec["ond_printer_auto"] = 0;
                    Globals.UpdateRecord(ref rec);
                }
            }
            // All checks passed, or none applied.
            return true;
        }
        /// <summary>
        /// on before update event
        /// </summary>
        private bool TillsForm_dbController_BeforeUpdate()
        {
            // false marks an update, so the till's own id is used to exclude it from the shop
            // queries.
            return TillsForm_dbController_BeforeInsertUpdate(false);
        }
        /// <summary>
        /// on before insert event
        /// </summary>
        private bool TillsForm_dbController_BeforeInsert()
        {
            // true marks an insert, so the till id is taken as 0.
            return TillsForm_dbController_BeforeInsertUpdate(true);
        }
        /// <summary>
        /// on add controls event
        /// </summary>
        private void TillsForm_dbController_AssignUnboundedControls(DbDataTable table)
        {
            // Hidden by default. The group is shown again only when the shop's ond_date_time_type
            // is present and not 1.
            gbTimeSlotValues.Visible = false;
            // Shows the host's table service parts for till type 11. Nothing here hides them for
            // other types.
            if (table["till_type"] != DBNull.Value && SafeConvert.ToInt32(table["till_type"]) == 11)
            {
                // Each host control is null-checked because the lookup in InitForm may have found
                // nothing.
                if (this._tableServicePage != null)
                {
                    this._tableServicePage.PageVisible = true;
                }
                if (this._vwProductionCenterOverride != null)
                {
                    this._vwProductionCenterOverride.Visible = true;
                }
                if (this._grsSharedPrinterOverride != null)
                {
                    this._grsSharedPrinterOverride.Visible = true;
                }
                if (this._grdTillHalls != null)
                {
                    this._grdTillHalls.Visible = true;
                }
            }
            // Without a shop the grid group stays hidden and the grid keeps its old contents.
            if (table["shop_id"] != DBNull.Value)
            {
                DataTable dt = Globals.SelectDataTable(string.Format(
                    "SELECT ond_date_time_type FROM shops WHERE ID={0}", SafeConvert.ToInt32(table["shop_id"])));
                // No shop row, or a date-time type of 1, leaves the time slot group hidden.
                if (dt.Rows.Count > 0 && SafeConvert.ToInt32(dt.Rows[0][0]) != 1)
                {
                    gbTimeSlotValues.Visible = true;
                    // Refills the grid for the set bound to the current record.
                    TillsForm_cbTimeSlotSet_SelectedValueChanged(null, null);
                }
            }
            // The default-till flag applies only to type 11. Auto bill printing and payment
            // printing apply only to the other types.
            edOndDefaultTill.Visible = SafeConvert.ToInt32(table["till_type"]) == 11;
            // The opposite of the default-till rule above: shown for every type except 11.
            edOndBillPrinterAutoTill.Visible = !(SafeConvert.ToInt32(table["till_type"]) == 11);
            cbPrintPaymentConfirmations.Visible = !(SafeConvert.ToInt32(table["till_type"]) == 11);
            // Named "visible" but decides Enabled: the grid stays shown and is only greyed out.
            bool visible = false;
            // The order status grid is editable only when a single Bar or Terminal till is
            // selected: the touch screen tills (old and enhanced type).
            if (table.RecordCount == 1)
            {
                // The numeric till type is read as a DbTill.Types value.
                DbTill.Types tillType = (DbTill.Types)SafeConvert.ToInt32(table["till_type"]);
                visible = tillType == DbTill.Types.TouchScreen || tillType == DbTill.Types.EnhancedTouch;
            }


            // With several records selected the grid is always disabled.
            grdOrderStatus.Enabled = visible;
        }
        /// <summary>
        /// on linked edit changed event
        /// </summary>
        private void edOndBillPrinterAutoTill_CheckStateChanged(object sender, EventArgs e)
        {
            // The fields are shown only while the box is fully checked; the indeterminate state
            // hides them.
            DbCheckEdit chk = sender as DbCheckEdit;
            // This handler is attached only to edOndBillPrinterAutoTill, so the cast always
            // succeeds. The printer fields are shown only while the box is fully checked. The
            // indeterminate state hides them.
            lblOndPrinterPollingTime.Visible = edOndPrinterPollingTime.Visible = lblOndPrinterAuto.Visible =
                 cbOndPrinterAuto.Visible = lblOndPrinterAutoOperator.Visible = edOndPrintInvoice.Visible =
                cbOndPrinterAutoOperator.Visible = (chk.CheckState == CheckState.Checked);

        }

        /// <summary>
        /// on data source changed
        /// </summary>
        private void grdOrderStatus_DataSourceChanged(object sender, EventArgs e)
        {
            // The list is cleared first, so a reload does not add the status items twice.
            grdOrderStatus.DbColumns["CHANGE_STATUS"].ComboItems.Clear();
            // Items come from OrderAndDeliveryAdmin and are added again on every data source
            // change.
            ComboItem[] arrStatus = OrderAndDeliveryAdmin.GetStatusItemCombo();
            grdOrderStatus.DbColumns["CHANGE_STATUS"].ComboItems.AddRange(arrStatus);
            // SetCellStyle is called after the items are added, so the column's editor shows the
            // new list.
            grdOrderStatus.SetCellStyle(grdOrderStatus.DbColumns["CHANGE_STATUS"]); // the column's editor was made before its items
        }
        #endregion

        #region component designer
        /// <summary>
        /// The forms designer generates this layout. Nearly every control is bound to a field of
        /// the tills table through dbController.
        /// </summary>
        private void InitializeComponent()
        {
            this.xtraTabControl1 = new XtraTabControl();
            this.xtpOndTillsForm = new XtraTabPage();
            this.grpPriceLevelsOrderTypes = new GroupControl();
            this.grdPriceLevelsOrderType = new DbGrid();
            this.vwPriceLevelOrderTypes = new GridView();
            this.gbTimeSlotValues = new GroupControl();
            this.cbTimeSlotSet = new DbComboBox();
            this.lblTimeSlotSet = new QUAVORIXLabelControl();
            this.grdTimeSlotValues = new DevExpress.XtraGrid.GridControl();
            this.vwTimeSlotValues = new GridView();
            this.lblDefaultPreparationTime = new QUAVORIXLabelControl();
            this.edDefaultPreparationTime = new DbTextEdit();
            this.lblOndPrinterPollingTime = new QUAVORIXLabelControl();
            this.edOndPrinterPollingTime = new DbTextEdit();
            this.lblOndPrinterAuto = new QUAVORIXLabelControl();
            this.cbOndPrinterAuto = new DbComboBox();
            this.lblOndPrinterAutoOperator = new QUAVORIXLabelControl();
            this.cbOndPrinterAutoOperator = new DbComboBox();
            this.lblKitchenPrintType = new QUAVORIXLabelControl();
            this.cbKitchenPrintType = new DbComboBox();
            this.edOndDefaultTill = new DbCheckEdit();
            this.edOndTillStatusMonitoring = new DbCheckEdit();
            this.edOndBillPrinterAutoTill = new DbCheckEdit();
            this.edOndPrintInvoice = new DbCheckEdit();
            this.xtpOndTillsAdditionalForm = new XtraTabPage();
            this.edValidityDelta = new DbTextEdit();
            this.lblValidityDelta = new QUAVORIXLabelControl();
            this.xtpOndStatusTill = new XtraTabPage();
            this.grdOrderStatus = new DbGrid();
            this.vwOrderStatus = new QUAVORIXGridView();
            this.quavorixLayoutControl1 = new QUAVORIXLayoutControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.cbPrintPaymentConfirmations = new DbCheckEdit();
            this.gbBlogicParams = new GroupControl();
            this.lblOndDbRefreshInterval = new QUAVORIXLabelControl();
            this.edOndDbRefreshInterval = new DbTextEdit();
            ((ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtpOndTillsForm.SuspendLayout();
            ((ISupportInitialize)(this.grpPriceLevelsOrderTypes)).BeginInit();
            this.grpPriceLevelsOrderTypes.SuspendLayout();
            ((ISupportInitialize)(this.grdPriceLevelsOrderType)).BeginInit();
            ((ISupportInitialize)(this.vwPriceLevelOrderTypes)).BeginInit();
            ((ISupportInitialize)(this.gbTimeSlotValues)).BeginInit();
            this.gbTimeSlotValues.SuspendLayout();
            ((ISupportInitialize)(this.cbTimeSlotSet.Properties)).BeginInit();
            ((ISupportInitialize)(this.grdTimeSlotValues)).BeginInit();
            ((ISupportInitialize)(this.vwTimeSlotValues)).BeginInit();
            ((ISupportInitialize)(this.edDefaultPreparationTime.Properties)).BeginInit();
            ((ISupportInitialize)(this.edOndPrinterPollingTime.Properties)).BeginInit();
            ((ISupportInitialize)(this.cbOndPrinterAuto.Properties)).BeginInit();
            ((ISupportInitialize)(this.cbOndPrinterAutoOperator.Properties)).BeginInit();
            this.gbBlogicParams.SuspendLayout();
            ((ISupportInitialize)(this.edOndDbRefreshInterval.Properties)).BeginInit();
            ((ISupportInitialize)(this.cbKitchenPrintType.Properties)).BeginInit();
            ((ISupportInitialize)(this.edOndDefaultTill.Properties)).BeginInit();
            ((ISupportInitialize)(this.edOndTillStatusMonitoring.Properties)).BeginInit();
            ((ISupportInitialize)(this.edOndBillPrinterAutoTill.Properties)).BeginInit();
            ((ISupportInitialize)(this.edOndPrintInvoice.Properties)).BeginInit();
            this.xtpOndTillsAdditionalForm.SuspendLayout();
            ((ISupportInitialize)(this.edValidityDelta.Properties)).BeginInit();
            this.xtpOndStatusTill.SuspendLayout();
            ((ISupportInitialize)(this.grdOrderStatus)).BeginInit();
            ((ISupportInitialize)(this.vwOrderStatus)).BeginInit();
            ((ISupportInitialize)(this.quavorixLayoutControl1)).BeginInit();
            ((ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((ISupportInitialize)(this.cbPrintPaymentConfirmations.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.xtraTabControl1);
            this.pnlControls.Size = new Size(758, 561);
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Dock = DockStyle.Fill;
            this.xtraTabControl1.Location = new Point(2, 2);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtpOndTillsForm;
            this.xtraTabControl1.Size = new Size(754, 557);
            this.xtraTabControl1.TabIndex = 0;
            this.xtraTabControl1.TabPages.AddRange(new XtraTabPage[] {
                this.xtpOndTillsForm,
                this.xtpOndTillsAdditionalForm,
                this.xtpOndStatusTill});
            // 
            // xtpOndTillsForm
            // 
            this.xtpOndTillsForm.Controls.Add(this.grpPriceLevelsOrderTypes);
            this.xtpOndTillsForm.Controls.Add(this.gbTimeSlotValues);
            this.xtpOndTillsForm.Controls.Add(this.gbBlogicParams);
            this.xtpOndTillsForm.Controls.Add(this.lblDefaultPreparationTime);
            this.xtpOndTillsForm.Controls.Add(this.edDefaultPreparationTime);
            this.xtpOndTillsForm.Controls.Add(this.lblOndPrinterPollingTime);
            this.xtpOndTillsForm.Controls.Add(this.edOndPrinterPollingTime);
            this.xtpOndTillsForm.Controls.Add(this.lblOndPrinterAuto);
            this.xtpOndTillsForm.Controls.Add(this.cbOndPrinterAuto);
            this.xtpOndTillsForm.Controls.Add(this.lblOndPrinterAutoOperator);
            this.xtpOndTillsForm.Controls.Add(this.cbOndPrinterAutoOperator);
            this.xtpOndTillsForm.Controls.Add(this.lblKitchenPrintType);
            this.xtpOndTillsForm.Controls.Add(this.cbKitchenPrintType);
            this.xtpOndTillsForm.Controls.Add(this.edOndDefaultTill);
            this.xtpOndTillsForm.Controls.Add(this.edOndTillStatusMonitoring);
            this.xtpOndTillsForm.Controls.Add(this.cbPrintPaymentConfirmations);
            this.xtpOndTillsForm.Controls.Add(this.edOndBillPrinterAutoTill);
            this.xtpOndTillsForm.Controls.Add(this.edOndPrintInvoice);
            this.xtpOndTillsForm.Name = "xtpOndTillsForm";
            this.xtpOndTillsForm.Size = new Size(748, 529);
            this.xtpOndTillsForm.Text = "Order And Delivery";
            // 
            // gbBlogicParams
            // 
            this.gbBlogicParams.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            this.gbBlogicParams.Appearance.BackColor = Color.Transparent;
            this.gbBlogicParams.Appearance.Options.UseBackColor = true;
            this.gbBlogicParams.Controls.Add(this.edOndDbRefreshInterval);
            this.gbBlogicParams.Controls.Add(this.lblOndDbRefreshInterval);
            this.gbBlogicParams.Location = new Point(13, 334);
            this.gbBlogicParams.Name = "gbBlogicParams";
            this.gbBlogicParams.Size = new Size(320, 100);
            this.gbBlogicParams.TabIndex = 13;
            this.gbBlogicParams.Text = "BLogic parameters";
            this.gbBlogicParams.Visible = false;
            // 
            // grpPriceLevelsOrderTypes
            // 
            this.grpPriceLevelsOrderTypes.Appearance.BackColor = Color.Transparent;
            this.grpPriceLevelsOrderTypes.Appearance.Options.UseBackColor = true;
            this.grpPriceLevelsOrderTypes.Controls.Add(this.grdPriceLevelsOrderType);
            this.grpPriceLevelsOrderTypes.Location = new Point(405, 56);
            this.grpPriceLevelsOrderTypes.Name = "grpPriceLevelsOrderTypes";
            this.grpPriceLevelsOrderTypes.Size = new Size(313, 183);
            this.grpPriceLevelsOrderTypes.TabIndex = 46;
            this.grpPriceLevelsOrderTypes.Text = "PriceLevel By Order Type";
            // 
            // grdPriceLevelsOrderType
            // 
            this.grdPriceLevelsOrderType.CanMerge = false;
            this.grdPriceLevelsOrderType.ChildGrids = new DbGrid[0];
            this.grdPriceLevelsOrderType.DbColumns.AddRange(new GridColumnData[] {
                new GridColumnData("ORDER_TYPE", "Order Type", null, DbSearchMode.Like, new ComboItem[] {
                    new ComboItem(0, "None"),
                    new ComboItem(1, "Dine in"),
                    new ComboItem(2, "Take Away"),
                    new ComboItem(3, "Delivery")}, "", null, false, int.MaxValue, ColumnModes.Normal, null, Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default),
                new GridColumnData("PRICELEVEL_ID", "Pricelevel", new string[] {
                    "SELECT ",
                    "pl.id,",
                    "pl.code, COALESCE(lolplm.description, lslplm.description, pl.description) ",
                    "FROM pricelevels pl",
                    "LEFT JOIN lan_pricelevels lolplm ON (lolplm.field_name = 'DESCRIPTION' AND lolplm.language_id = !!CurrentLanguageID AND lolplm.parent_id = pl.id)",
                    "LEFT JOIN lan_pricelevels lslplm ON (lslplm.field_name = 'DESCRIPTION' AND lslplm.language_id = !!MainLanguageID AND lslplm.parent_id = pl.id)",
                    "WHERE 1=1",
                    "ORDER BY pl.code"}, DbSearchMode.Like, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, Color.Red, GridColumnFieldTypes.List, false, DbSortMode.Default)});
            this.grdPriceLevelsOrderType.DbController = this.dbController;
            this.grdPriceLevelsOrderType.DbTableName = "OND_TILL_PRCLVL_OT";
            this.grdPriceLevelsOrderType.Dock = DockStyle.Fill;
            this.grdPriceLevelsOrderType.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdPriceLevelsOrderType.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdPriceLevelsOrderType.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdPriceLevelsOrderType.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdPriceLevelsOrderType.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdPriceLevelsOrderType.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdPriceLevelsOrderType.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdPriceLevelsOrderType.EmbeddedNavigator.CustomButtons.AddRange(new NavigatorCustomButton[] {
                new NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdPriceLevelsOrderType.ForeignKeyField = "TILL_ID";
            this.grdPriceLevelsOrderType.Location = new Point(2, 20);
            this.grdPriceLevelsOrderType.MainView = this.vwPriceLevelOrderTypes;
            this.grdPriceLevelsOrderType.Name = "grdPriceLevelsOrderType";
            this.grdPriceLevelsOrderType.OrderBy = "ORDER_TYPE";
            this.grdPriceLevelsOrderType.Size = new Size(309, 161);
            this.grdPriceLevelsOrderType.TabIndex = 0;
            this.grdPriceLevelsOrderType.UseEmbeddedNavigator = true;
            this.grdPriceLevelsOrderType.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
                this.vwPriceLevelOrderTypes});
            // 
            // vwPriceLevelOrderTypes
            // 
            this.vwPriceLevelOrderTypes.GridControl = this.grdPriceLevelsOrderType;
            this.vwPriceLevelOrderTypes.Name = "vwPriceLevelOrderTypes";
            this.vwPriceLevelOrderTypes.OptionsCustomization.AllowFilter = false;
            this.vwPriceLevelOrderTypes.OptionsCustomization.AllowGroup = false;
            this.vwPriceLevelOrderTypes.OptionsMenu.EnableColumnMenu = false;
            this.vwPriceLevelOrderTypes.OptionsMenu.EnableFooterMenu = false;
            this.vwPriceLevelOrderTypes.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwPriceLevelOrderTypes.OptionsView.EnableAppearanceEvenRow = true;
            this.vwPriceLevelOrderTypes.OptionsView.EnableAppearanceOddRow = true;
            this.vwPriceLevelOrderTypes.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
            this.vwPriceLevelOrderTypes.OptionsView.ShowGroupPanel = false;
            // 
            // gbTimeSlotValues
            // 
            this.gbTimeSlotValues.Appearance.BackColor = Color.Transparent;
            this.gbTimeSlotValues.Appearance.Options.UseBackColor = true;
            this.gbTimeSlotValues.AutoSize = true;
            this.gbTimeSlotValues.Controls.Add(this.cbTimeSlotSet);
            this.gbTimeSlotValues.Controls.Add(this.lblTimeSlotSet);
            this.gbTimeSlotValues.Controls.Add(this.grdTimeSlotValues);
            this.gbTimeSlotValues.Location = new Point(13, 286);
            this.gbTimeSlotValues.Name = "gbTimeSlotValues";
            this.gbTimeSlotValues.Size = new Size(716, 225);
            this.gbTimeSlotValues.TabIndex = 13;
            this.gbTimeSlotValues.Text = "Time slots";
            this.gbTimeSlotValues.Visible = false;
            // 
            // cbTimeSlotSet
            // 
            this.cbTimeSlotSet.ComboFillSql = new string[] {
                "SELECT id,CAST(code AS VARCHAR(30))||' '||description ",
                "FROM ond_time_slot_sets",
                "WHERE 1=1",
                "ORDER BY code"};
            this.cbTimeSlotSet.DbController = this.dbController;
            this.cbTimeSlotSet.DbFieldName = "OND_TIME_SLOT_SET_ID";
            this.cbTimeSlotSet.EditValue = "";
            this.cbTimeSlotSet.LabelControl = this.lblTimeSlotSet;
            this.cbTimeSlotSet.Location = new Point(122, 28);
            this.cbTimeSlotSet.Name = "cbTimeSlotSet";
            this.cbTimeSlotSet.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo)});
            this.cbTimeSlotSet.Properties.PopupSizeable = true;
            this.cbTimeSlotSet.SearchMode = DbSearchMode.Equal;
            this.cbTimeSlotSet.Size = new Size(198, 20);
            this.cbTimeSlotSet.TabIndex = 14;
            // 
            // lblTimeSlotSet
            // 
            this.lblTimeSlotSet.Appearance.Options.UseTextOptions = true;
            this.lblTimeSlotSet.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTimeSlotSet.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTimeSlotSet.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblTimeSlotSet.Location = new Point(5, 25);
            this.lblTimeSlotSet.Name = "lblTimeSlotSet";
            this.lblTimeSlotSet.Padding = new Padding(3, 0, 3, 0);
            this.lblTimeSlotSet.Size = new Size(111, 26);
            this.lblTimeSlotSet.TabIndex = 12;
            this.lblTimeSlotSet.Text = "Timeslot set";
            this.lblTimeSlotSet.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // grdTimeSlotValues
            // 
            this.grdTimeSlotValues.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.grdTimeSlotValues.Location = new Point(10, 63);
            this.grdTimeSlotValues.MainView = this.vwTimeSlotValues;
            this.grdTimeSlotValues.Name = "grdTimeSlotValues";
            this.grdTimeSlotValues.Size = new Size(695, 144);
            this.grdTimeSlotValues.TabIndex = 11;
            this.grdTimeSlotValues.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
                this.vwTimeSlotValues});
            // 
            // vwTimeSlotValues
            // 
            this.vwTimeSlotValues.GridControl = this.grdTimeSlotValues;
            this.vwTimeSlotValues.Name = "vwTimeSlotValues";
            this.vwTimeSlotValues.OptionsView.EnableAppearanceEvenRow = true;
            this.vwTimeSlotValues.OptionsView.ShowGroupPanel = false;
            // 
            // edOndDbRefreshInterval
            // 
            this.edOndDbRefreshInterval.DbController = null;
            this.edOndDbRefreshInterval.DbFieldName = "OND_AUTOREFRESH_MINS";
            this.edOndDbRefreshInterval.EditType = TextEditEditTypes.Integer;
            this.edOndDbRefreshInterval.LabelControl = this.lblOndDbRefreshInterval;
            this.edOndDbRefreshInterval.Location = new Point(218, 40);
            this.edOndDbRefreshInterval.Name = "edOndDbRefreshInterval";
            this.edOndDbRefreshInterval.Properties.Appearance.Options.UseTextOptions = true;
            this.edOndDbRefreshInterval.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.edOndDbRefreshInterval.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edOndDbRefreshInterval.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edOndDbRefreshInterval.Size = new Size(74, 20);
            this.edOndDbRefreshInterval.TabIndex = 42;
            this.edOndDbRefreshInterval.ToolTip = "Interval between automatic refresh of the local DB in minutes (The minimum is 60 min)";
            // 
            // lblOndDbRefreshInterval
            // 
            this.lblOndDbRefreshInterval.Appearance.BackColor = Color.Transparent;
            this.lblOndDbRefreshInterval.Appearance.Options.UseBackColor = true;
            this.lblOndDbRefreshInterval.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblOndDbRefreshInterval.Location = new Point(5, 43);
            this.lblOndDbRefreshInterval.Name = "lblOndDbRefreshInterval";
            this.lblOndDbRefreshInterval.Padding = new Padding(3, 0, 3, 0);
            this.lblOndDbRefreshInterval.Size = new Size(218, 26);
            this.lblOndDbRefreshInterval.TabIndex = 41;
            this.lblOndDbRefreshInterval.Text = "Automatic db refresh interval (mins)";
            this.lblOndDbRefreshInterval.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblDefaultPreparationTime
            // 
            this.lblDefaultPreparationTime.Appearance.BackColor = Color.Transparent;
            this.lblDefaultPreparationTime.Appearance.Options.UseBackColor = true;
            this.lblDefaultPreparationTime.Appearance.Options.UseTextOptions = true;
            this.lblDefaultPreparationTime.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDefaultPreparationTime.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDefaultPreparationTime.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblDefaultPreparationTime.Location = new Point(13, 35);
            this.lblDefaultPreparationTime.Name = "lblDefaultPreparationTime";
            this.lblDefaultPreparationTime.Padding = new Padding(3, 0, 3, 0);
            this.lblDefaultPreparationTime.Size = new Size(143, 26);
            this.lblDefaultPreparationTime.TabIndex = 15;
            this.lblDefaultPreparationTime.Text = "Default Preparation minutes";
            this.lblDefaultPreparationTime.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // edDefaultPreparationTime
            // 
            this.edDefaultPreparationTime.DbController = this.dbController;
            this.edDefaultPreparationTime.DbFieldName = "OND_DEFAULT_PREPARATION_TIME";
            this.edDefaultPreparationTime.EditValue = "";
            this.edDefaultPreparationTime.LabelControl = this.lblDefaultPreparationTime;
            this.edDefaultPreparationTime.Location = new Point(160, 38);
            this.edDefaultPreparationTime.Name = "edDefaultPreparationTime";
            this.edDefaultPreparationTime.Size = new Size(173, 20);
            this.edDefaultPreparationTime.TabIndex = 16;
            // 
            // lblOndPrinterPollingTime
            // 
            this.lblOndPrinterPollingTime.Appearance.BackColor = Color.Transparent;
            this.lblOndPrinterPollingTime.Appearance.Options.UseBackColor = true;
            this.lblOndPrinterPollingTime.Appearance.Options.UseTextOptions = true;
            this.lblOndPrinterPollingTime.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblOndPrinterPollingTime.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblOndPrinterPollingTime.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblOndPrinterPollingTime.Location = new Point(13, 216);
            this.lblOndPrinterPollingTime.Name = "lblOndPrinterPollingTime";
            this.lblOndPrinterPollingTime.Padding = new Padding(3, 0, 3, 0);
            this.lblOndPrinterPollingTime.Size = new Size(143, 26);
            this.lblOndPrinterPollingTime.TabIndex = 21;
            this.lblOndPrinterPollingTime.Text = "Polling frequency in seconds";
            this.lblOndPrinterPollingTime.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // edOndPrinterPollingTime
            // 
            this.edOndPrinterPollingTime.DbController = this.dbController;
            this.edOndPrinterPollingTime.DbFieldName = "OND_PRINTER_AUTO_POLLING_TIME";
            this.edOndPrinterPollingTime.EditValue = "";
            this.edOndPrinterPollingTime.LabelControl = this.lblOndPrinterPollingTime;
            this.edOndPrinterPollingTime.Location = new Point(160, 219);
            this.edOndPrinterPollingTime.Name = "edOndPrinterPollingTime";
            this.edOndPrinterPollingTime.Size = new Size(173, 20);
            this.edOndPrinterPollingTime.TabIndex = 22;
            // 
            // lblOndPrinterAuto
            // 
            this.lblOndPrinterAuto.Appearance.BackColor = Color.Transparent;
            this.lblOndPrinterAuto.Appearance.Options.UseBackColor = true;
            this.lblOndPrinterAuto.Appearance.Options.UseTextOptions = true;
            this.lblOndPrinterAuto.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblOndPrinterAuto.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblOndPrinterAuto.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblOndPrinterAuto.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblOndPrinterAuto.Location = new Point(13, 155);
            this.lblOndPrinterAuto.Name = "lblOndPrinterAuto";
            this.lblOndPrinterAuto.Padding = new Padding(3, 0, 3, 0);
            this.lblOndPrinterAuto.Size = new Size(141, 26);
            this.lblOndPrinterAuto.TabIndex = 24;
            this.lblOndPrinterAuto.Text = "Printer Auto";
            this.lblOndPrinterAuto.TextAlign = ContentAlignment.MiddleLeft;
            this.lblOndPrinterAuto.ToolTip = "None value is the system printer if exist";
            // 
            // cbOndPrinterAuto
            // 
            this.cbOndPrinterAuto.ComboFillSql = new string[] {
                "SELECT id,CAST(code AS VARCHAR(30))||' '||description ",
                "FROM shared_printers ",
                "!!VisibilityChildFilter",
                "ORDER BY code"};
            this.cbOndPrinterAuto.DbController = this.dbController;
            this.cbOndPrinterAuto.DbFieldName = "OND_PRINTER_AUTO_ID";
            this.cbOndPrinterAuto.LabelControl = this.lblOndPrinterAuto;
            this.cbOndPrinterAuto.Location = new Point(160, 158);
            this.cbOndPrinterAuto.Name = "cbOndPrinterAuto";
            this.cbOndPrinterAuto.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo)});
            this.cbOndPrinterAuto.Properties.PopupSizeable = true;
            this.cbOndPrinterAuto.Size = new Size(173, 20);
            this.cbOndPrinterAuto.TabIndex = 25;
            this.cbOndPrinterAuto.ToolTip = "None value is the system printer if exist";
            // 
            // lblOndPrinterAutoOperator
            // 
            this.lblOndPrinterAutoOperator.Appearance.BackColor = Color.Transparent;
            this.lblOndPrinterAutoOperator.Appearance.Options.UseBackColor = true;
            this.lblOndPrinterAutoOperator.Appearance.Options.UseTextOptions = true;
            this.lblOndPrinterAutoOperator.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblOndPrinterAutoOperator.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblOndPrinterAutoOperator.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblOndPrinterAutoOperator.Location = new Point(13, 246);
            this.lblOndPrinterAutoOperator.Name = "lblOndPrinterAutoOperator";
            this.lblOndPrinterAutoOperator.Padding = new Padding(3, 0, 3, 0);
            this.lblOndPrinterAutoOperator.Size = new Size(141, 26);
            this.lblOndPrinterAutoOperator.TabIndex = 25;
            this.lblOndPrinterAutoOperator.Text = "Operator for closing";
            this.lblOndPrinterAutoOperator.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cbOndPrinterAutoOperator
            // 
            this.cbOndPrinterAutoOperator.ComboFillSql = new string[] {
                "SELECT id,CAST(code AS VARCHAR(30))||' '||description ",
                "FROM operators ",
                "!!VisibilityChildFilter",
                "ORDER BY code"};
            this.cbOndPrinterAutoOperator.DbController = this.dbController;
            this.cbOndPrinterAutoOperator.DbFieldName = "OND_PRINTER_AUTO_OPERATOR_ID";
            this.cbOndPrinterAutoOperator.LabelControl = this.lblOndPrinterAutoOperator;
            this.cbOndPrinterAutoOperator.Location = new Point(160, 249);
            this.cbOndPrinterAutoOperator.Name = "cbOndPrinterAutoOperator";
            this.cbOndPrinterAutoOperator.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo)});
            this.cbOndPrinterAutoOperator.Properties.PopupSizeable = true;
            this.cbOndPrinterAutoOperator.Size = new Size(173, 20);
            this.cbOndPrinterAutoOperator.TabIndex = 26;
            // 
            // lblKitchenPrintType
            // 
            this.lblKitchenPrintType.Appearance.BackColor = Color.Transparent;
            this.lblKitchenPrintType.Appearance.Options.UseBackColor = true;
            this.lblKitchenPrintType.Appearance.Options.UseTextOptions = true;
            this.lblKitchenPrintType.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblKitchenPrintType.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblKitchenPrintType.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblKitchenPrintType.Location = new Point(13, 65);
            this.lblKitchenPrintType.Name = "lblKitchenPrintType";
            this.lblKitchenPrintType.Padding = new Padding(3, 0, 3, 0);
            this.lblKitchenPrintType.Size = new Size(141, 26);
            this.lblKitchenPrintType.TabIndex = 17;
            this.lblKitchenPrintType.Text = "Kitchen print type";
            this.lblKitchenPrintType.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cbKitchenPrintType
            // 
            this.cbKitchenPrintType.ComboFillSql = null;
            this.cbKitchenPrintType.DbController = this.dbController;
            this.cbKitchenPrintType.DbFieldName = "OND_KITCHEN_PRINT_TYPE";
            this.cbKitchenPrintType.LabelControl = this.lblKitchenPrintType;
            this.cbKitchenPrintType.Location = new Point(160, 68);
            this.cbKitchenPrintType.Name = "cbKitchenPrintType";
            this.cbKitchenPrintType.NullDescription = "None";
            this.cbKitchenPrintType.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo)});
            this.cbKitchenPrintType.Properties.Items.AddRange(new ImageComboBoxItem[] {
                new ImageComboBoxItem("Print on calculated time", 0, -1),
                new ImageComboBoxItem("Print immediatly", 1, -1),
                new ImageComboBoxItem("Print at the begin of the day", 2, -1),
                new ImageComboBoxItem("Print at fixed hour", 3, -1)});
            this.cbKitchenPrintType.Properties.PopupSizeable = true;
            this.cbKitchenPrintType.Size = new Size(173, 20);
            this.cbKitchenPrintType.TabIndex = 18;
            // 
            // edOndDefaultTill
            // 
            this.edOndDefaultTill.DbController = this.dbController;
            this.edOndDefaultTill.DbFieldName = "OND_DEFAULT_TILL";
            this.edOndDefaultTill.Location = new Point(349, 11);
            this.edOndDefaultTill.Name = "edOndDefaultTill";
            this.edOndDefaultTill.Properties.Caption = "Default OrderAndDelivery till";
            this.edOndDefaultTill.SearchMode = DbSearchMode.Equal;
            this.edOndDefaultTill.Size = new Size(196, 19);
            this.edOndDefaultTill.TabIndex = 19;
            this.edOndDefaultTill.Visible = false;
            // 
            // edOndTillStatusMonitoring
            // 
            this.edOndTillStatusMonitoring.DbController = this.dbController;
            this.edOndTillStatusMonitoring.DbFieldName = "OND_TILL_STATUS_MONITORING";
            this.edOndTillStatusMonitoring.Location = new Point(160, 11);
            this.edOndTillStatusMonitoring.Name = "edOndTillStatusMonitoring";
            this.edOndTillStatusMonitoring.Properties.Caption = "Till status monitoring";
            this.edOndTillStatusMonitoring.SearchMode = DbSearchMode.Equal;
            this.edOndTillStatusMonitoring.Size = new Size(143, 19);
            this.edOndTillStatusMonitoring.TabIndex = 31;
            // 
            // edOndBillPrinterAutoTill
            // 
            this.edOndBillPrinterAutoTill.DbController = this.dbController;
            this.edOndBillPrinterAutoTill.DbFieldName = "OND_PRINTER_AUTO";
            this.edOndBillPrinterAutoTill.Location = new Point(13, 130);
            this.edOndBillPrinterAutoTill.Name = "edOndBillPrinterAutoTill";
            this.edOndBillPrinterAutoTill.Properties.Caption = "OND Bill printer Auto on till";
            this.edOndBillPrinterAutoTill.SearchMode = DbSearchMode.Equal;
            this.edOndBillPrinterAutoTill.Size = new Size(198, 19);
            this.edOndBillPrinterAutoTill.TabIndex = 20;
            // 
            // edOndPrintInvoice
            // 
            this.edOndPrintInvoice.DbController = this.dbController;
            this.edOndPrintInvoice.DbFieldName = "OND_PRINT_INVOICE";
            this.edOndPrintInvoice.Location = new Point(13, 190);
            this.edOndPrintInvoice.Name = "edOndPrintInvoice";
            this.edOndPrintInvoice.Properties.Caption = "print the invoice";
            this.edOndPrintInvoice.SearchMode = DbSearchMode.Equal;
            this.edOndPrintInvoice.Size = new Size(160, 19);
            this.edOndPrintInvoice.TabIndex = 30;
            // 
            // xtpOndTillsAdditionalForm
            // 
            this.xtpOndTillsAdditionalForm.Controls.Add(this.edValidityDelta);
            this.xtpOndTillsAdditionalForm.Controls.Add(this.lblValidityDelta);
            this.xtpOndTillsAdditionalForm.Name = "xtpOndTillsAdditionalForm";
            this.xtpOndTillsAdditionalForm.Size = new Size(767, 569);
            this.xtpOndTillsAdditionalForm.Text = "Order And Delivery Additional Parameters";
            // 
            // edValidityDelta
            // 
            this.edValidityDelta.DbController = this.dbController;
            this.edValidityDelta.DbFieldName = "WONDCARDS_DELTA_VLDTY";
            this.edValidityDelta.EditType = TextEditEditTypes.Integer;
            this.edValidityDelta.LabelControl = this.lblValidityDelta;
            this.edValidityDelta.Location = new Point(224, 34);
            this.edValidityDelta.Name = "edValidityDelta";
            this.edValidityDelta.Properties.Appearance.Options.UseTextOptions = true;
            this.edValidityDelta.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.edValidityDelta.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edValidityDelta.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edValidityDelta.Size = new Size(151, 20);
            this.edValidityDelta.TabIndex = 42;
            // 
            // lblValidityDelta
            // 
            this.lblValidityDelta.Appearance.BackColor = Color.Transparent;
            this.lblValidityDelta.Appearance.Options.UseBackColor = true;
            this.lblValidityDelta.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblValidityDelta.Location = new Point(18, 30);
            this.lblValidityDelta.Name = "lblValidityDelta";
            this.lblValidityDelta.Padding = new Padding(3, 0, 3, 0);
            this.lblValidityDelta.Size = new Size(196, 26);
            this.lblValidityDelta.TabIndex = 41;
            this.lblValidityDelta.Text = "Wondcards validity QRCode delta (min)";
            this.lblValidityDelta.TextAlign = ContentAlignment.TopLeft;
            // 
            // xtpOndStatusTill
            // 
            this.xtpOndStatusTill.Controls.Add(this.grdOrderStatus);
            this.xtpOndStatusTill.Name = "xtpOndStatusTill";
            this.xtpOndStatusTill.Size = new Size(766, 572);
            this.xtpOndStatusTill.Text = "Order and Delivery Order Status";
            // 
            // grdOrderStatus
            // 
            this.grdOrderStatus.CanMerge = false;
            this.grdOrderStatus.ChildGrids = new DbGrid[0];
            this.grdOrderStatus.DbColumns.AddRange(new GridColumnData[] {
                new GridColumnData("CHANGE_STATUS", "Order Status", null, DbSearchMode.Like, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, Color.Transparent, GridColumnFieldTypes.String, false, DbSortMode.Default),
                new GridColumnData("BLINK_TIMEOUT", "Timeout Blink", null, DbSearchMode.Like, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, Color.Transparent, GridColumnFieldTypes.String, false, DbSortMode.Default),
                new GridColumnData("SOUND_TIMEOUT", "Timeout Sound", null, DbSearchMode.Like, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, Color.Transparent, GridColumnFieldTypes.String, false, DbSortMode.Default),
                new GridColumnData("KILL_ORDER_TIMEOUT", "Timeout Delete Order", null, DbSearchMode.Like, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, Color.Transparent, GridColumnFieldTypes.String, false, DbSortMode.Default),
                new GridColumnData("FILTER_ID", "Filter", new string[] {
                    "select id, code, description ",
                    "from ond_order_filters",
                    "order by code"}, DbSearchMode.Like, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, Color.Transparent, GridColumnFieldTypes.List, false, DbSortMode.Default)});
            this.grdOrderStatus.DbController = this.dbController;
            this.grdOrderStatus.DbTableName = "OND_CHANGE_STATUS_EFFECTS";
            this.grdOrderStatus.Dock = DockStyle.Fill;
            this.grdOrderStatus.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdOrderStatus.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdOrderStatus.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdOrderStatus.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdOrderStatus.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdOrderStatus.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdOrderStatus.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdOrderStatus.EmbeddedNavigator.CustomButtons.AddRange(new NavigatorCustomButton[] {
                new NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdOrderStatus.ExtraFilter = new string[0];
            this.grdOrderStatus.ForeignKeyField = "TILL_ID";
            this.grdOrderStatus.Location = new Point(0, 0);
            this.grdOrderStatus.MainView = this.vwOrderStatus;
            this.grdOrderStatus.Name = "grdOrderStatus";
            this.grdOrderStatus.OrderBy = "CHANGE_STATUS";
            this.grdOrderStatus.Size = new Size(766, 572);
            this.grdOrderStatus.TabIndex = 2;
            this.grdOrderStatus.UseEmbeddedNavigator = true;
            this.grdOrderStatus.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
                this.vwOrderStatus});
            // 
            // vwOrderStatus
            // 
            this.vwOrderStatus.BestFitEnabled = true;
            this.vwOrderStatus.GridControl = this.grdOrderStatus;
            this.vwOrderStatus.Name = "vwOrderStatus";
            this.vwOrderStatus.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
            this.vwOrderStatus.OptionsView.ShowGroupPanel = false;
            // 
            // quavorixLayoutControl1
            // 
            this.quavorixLayoutControl1.Location = new Point(0, 0);
            this.quavorixLayoutControl1.Name = "quavorixLayoutControl1";
            this.quavorixLayoutControl1.Root = this.layoutControlGroup1;
            this.quavorixLayoutControl1.Size = new Size(180, 120);
            this.quavorixLayoutControl1.TabIndex = 0;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new Size(180, 120);
            // 
            // cbPrintPaymentConfirmations
            // 
            this.cbPrintPaymentConfirmations.DbController = this.dbController;
            this.cbPrintPaymentConfirmations.DbFieldName = "OND_PRINT_ONLINE_PAYMENTS";
            this.cbPrintPaymentConfirmations.Location = new Point(13, 100);
            this.cbPrintPaymentConfirmations.Name = "cbPrintPaymentConfirmations";
            this.cbPrintPaymentConfirmations.Properties.Caption = "Print online dine-in payments";
            this.cbPrintPaymentConfirmations.SearchMode = DbSearchMode.Equal;
            this.cbPrintPaymentConfirmations.Size = new Size(320, 20);
            this.cbPrintPaymentConfirmations.TabIndex = 20;
            // 
            // InjectionTillsForm
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.ClientSize = new Size(955, 561);
            this.Name = "InjectionTillsForm";
            ((ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtpOndTillsForm.ResumeLayout(false);
            this.xtpOndTillsForm.PerformLayout();
            ((ISupportInitialize)(this.grpPriceLevelsOrderTypes)).EndInit();
            this.grpPriceLevelsOrderTypes.ResumeLayout(false);
            ((ISupportInitialize)(this.grdPriceLevelsOrderType)).EndInit();
            ((ISupportInitialize)(this.vwPriceLevelOrderTypes)).EndInit();
            ((ISupportInitialize)(this.gbTimeSlotValues)).EndInit();
            this.gbTimeSlotValues.ResumeLayout(false);
            ((ISupportInitialize)(this.cbTimeSlotSet.Properties)).EndInit();
            ((ISupportInitialize)(this.grdTimeSlotValues)).EndInit();
            ((ISupportInitialize)(this.vwTimeSlotValues)).EndInit();
            ((ISupportInitialize)(this.edDefaultPreparationTime.Properties)).EndInit();
            ((ISupportInitialize)(this.edOndPrinterPollingTime.Properties)).EndInit();
            ((ISupportInitialize)(this.cbOndPrinterAuto.Properties)).EndInit();
            ((ISupportInitialize)(this.cbOndPrinterAutoOperator.Properties)).EndInit();
            ((ISupportInitialize)(this.cbKitchenPrintType.Properties)).EndInit();
            ((ISupportInitialize)(this.edOndDefaultTill.Properties)).EndInit();
            ((ISupportInitialize)(this.edOndTillStatusMonitoring.Properties)).EndInit();
            ((ISupportInitialize)(this.edOndBillPrinterAutoTill.Properties)).EndInit();
            ((ISupportInitialize)(this.edOndDbRefreshInterval.Properties)).EndInit();
            this.gbBlogicParams.ResumeLayout(false);
            ((ISupportInitialize)(this.edOndPrintInvoice.Properties)).EndInit();
            this.xtpOndTillsAdditionalForm.ResumeLayout(false);
            ((ISupportInitialize)(this.edValidityDelta.Properties)).EndInit();
            this.xtpOndStatusTill.ResumeLayout(false);
            ((ISupportInitialize)(this.grdOrderStatus)).EndInit();
            ((ISupportInitialize)(this.vwOrderStatus)).EndInit();
            ((ISupportInitialize)(this.quavorixLayoutControl1)).EndInit();
            ((ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((ISupportInitialize)(this.cbPrintPaymentConfirmations.Properties)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
