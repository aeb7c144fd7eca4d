/*
 * Edits restaurant hall records through the dbController inherited from FormBase. Db* editors are
 * tied to record fields in InitializeComponent, while the five colour editors are filled by
 * AssignUnboundedControls, reset by ClearExtraControls and written back by SaveExtraRecordData.
 * The read* fields are the state those three handlers share: a colour is written only when its
 * editor no longer equals the matching read* value. Before an insert or update, the controller
 * calls the Before* handlers, which query production_centers and su_tables and return false to
 * cancel the save. Production-centre redirections live in a child grid keyed by HALL_ID, and its
 * rows are what the override check walks.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using QUAVORIX.SharedData.DbData;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Utilities;
using QUAVORIX.DbHelper;
using QUAVORIX.Translation;

using DevExpress.XtraTab;
using DevExpress.XtraGrid.Views.Grid;

namespace QUAVORIX.Admin
{
	/// <summary>
	/// Maintains restaurant_halls records. Colour editors are not data-bound and are loaded and
	/// saved by hand through the dbController events. Saving is vetoed by the BeforeInsert and
	/// BeforeUpdate checks.
	/// </summary>
	public class HallsForm : QUAVORIX.Admin.Components.FormBase
	{
		#region private members
        /// <summary>
        /// Controls whose types start with Db get DbController and DbFieldName in
        /// InitializeComponent, which ties each to a record field. The ColorEdit editors and
        /// chkExtendedSearch get neither, so no field is bound to them.
        /// </summary>
        protected DevExpress.XtraTab.XtraTabControl tabControl;
        protected DevExpress.XtraTab.XtraTabPage tabMainDefinitions;
        protected QUAVORIX.Admin.Components.DbCheckEdit cbConfirmTableClosing;
        protected DevExpress.XtraEditors.GroupControl gbColors;
        protected QUAVORIX.Admin.Components.DbTimeEdit edTableNotServedTimeout;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lbTableNotServedTimeout;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblTableNotServed;
        protected DevExpress.XtraEditors.ColorEdit ceTableNotServed;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblOccupiedTableCannotWork;
        protected DevExpress.XtraEditors.ColorEdit ceOccupiedTableCannotWork;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblOccupiedTableCanWork;
        protected DevExpress.XtraEditors.ColorEdit ceOccupiedTableCanWork;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblFreeTableColor;
        protected DevExpress.XtraEditors.ColorEdit ceFreeTable;
        protected QUAVORIX.Admin.Components.DbCheckEdit ckFillOccupiedTable;
        protected QUAVORIX.Admin.Components.DbCheckEdit ckShowFreetableBorders;
        protected QUAVORIX.Admin.Components.DbSearchComboBox cbVisibilityCriteria;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblVisibilityCriteria;
        protected QUAVORIX.Admin.Components.DbTextEdit edCode;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCode;
        protected QUAVORIX.Admin.Components.DbTextEdit edDescription;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDescription;
        protected DevExpress.XtraTab.XtraTabPage tabOtherParameters;
        protected QUAVORIX.Admin.Components.DbGrid vwProductionCenterOverride;
        private DevExpress.XtraGrid.Views.Grid.GridView grdProductionCenterOverride;
        /// <summary>
        /// Has no DbFieldName, so its state is not stored with the hall. It only changes how
        /// cbVisibilityCriteria takes part in searches.
        /// </summary>
        protected DevExpress.XtraEditors.CheckEdit chkExtendedSearch;
        protected QUAVORIX.Admin.Components.DbCheckEdit chkShowMonitorMessages;
		protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblTableLocked;
		protected DevExpress.XtraEditors.ColorEdit ceTableLocked;
        protected QUAVORIX.Admin.Components.DbSearchComboBox cbPricelevel;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblPricelevel;
        protected QUAVORIX.Admin.Components.DbCheckEdit chkCleanEmptyTables;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCleanEmptyTablesHour;
        protected QUAVORIX.Admin.Components.DbTimeEdit edCleanEmptyTablesHour;
        #endregion

        /// <summary>
        /// These are the colours last loaded into or reset on the editors. The save handler
        /// compares against them to decide which colour fields to write.
        /// </summary>
        private Color readFreeTableColor = Color.LightGreen;
        private Color readOccupTableColor = Color.Red;
        private Color readOtherTableColor = Color.Purple;
        private Color readNotServedTableColor = Color.Gold;
        /// <summary>
        /// Built with FromArgb rather than a named colour, and ClearExtraControls uses the same
        /// call. System.Drawing.Color equality also compares the known-colour name, so a named
        /// colour and an unnamed one with equal ARGB would count as a change on save.
        /// </summary>
        private Color readLockedTableColor = Color.FromArgb(0, 128, 128);

		public HallsForm()
		{			
			// Sets the controller's table and search statement and subscribes every dbController
			// and control handler. The constructor does no other setup.
			InitializeComponent();
		}

		#region DbController events

		/// <summary>
		/// The controller passes the loaded table, and only record 0 is read. FREETABLE_COLOR alone
		/// decides whether all five colour columns are loaded; the other four are converted once it
		/// is non-null.
		/// </summary>
		private void dbController_AssignUnboundedControls(DbDataTable table)
		{
			// With no record the colour editors keep their current values, but the hour editor
			// state below is still refreshed.
			if (table.RecordCount != 0 && !(table.GetRecord(0)["FREETABLE_COLOR"] is DBNull)) // a new hall keeps the defaults
			{				
				DbDataRecord dr = table.GetRecord(0);											
				int rgb = Convert.ToInt32(dr["FREETABLE_COLOR"]);
				// The column holds 0xRRGGBB. The bytes are split out and alpha is left at 255. For
				// example, 0x90EE90 gives R=144, G=238, B=144. read* keeps the loaded value so the
				// save handler can detect edits.
				this.ceFreeTable.Color = Color.FromArgb((rgb >> 16) & 0x00FF, (rgb >> 8) & 0x00FF, rgb & 0x00FF);
				// The editor's own colour is stored, not a separate FromArgb result, so the save
				// handler compares against exactly what the editor held after loading.
				this.readFreeTableColor = this.ceFreeTable.Color; 
				rgb = Convert.ToInt32(dr["OCCUPTABLE_COLOR"]);
				this.ceOccupiedTableCanWork.Color = Color.FromArgb((rgb >> 16) & 0x00FF, (rgb >> 8) & 0x00FF, rgb & 0x00FF);
				this.readOccupTableColor = this.ceOccupiedTableCanWork.Color; 
				rgb = Convert.ToInt32(dr["OTHERTABLE_COLOR"]);
				this.ceOccupiedTableCannotWork.Color = Color.FromArgb((rgb >> 16) & 0x00FF, (rgb >> 8) & 0x00FF, rgb & 0x00FF);
				this.readOtherTableColor = this.ceOccupiedTableCannotWork.Color; 
				rgb = Convert.ToInt32(dr["NOTSERVED_COLOR"]);
				this.ceTableNotServed.Color = Color.FromArgb((rgb >> 16) & 0x00FF, (rgb >> 8) & 0x00FF, rgb & 0x00FF);
				this.readNotServedTableColor = this.ceTableNotServed.Color;
				rgb = Convert.ToInt32(dr["LOCKEDTABLE_COLOR"]);
				this.ceTableLocked.Color = Color.FromArgb((rgb >> 16) & 0x00FF, (rgb >> 8) & 0x00FF, rgb & 0x00FF);
				this.readLockedTableColor = this.ceTableLocked.Color;
            }

            // The cleanup hour is editable only while cleaning at suspension is off. The same rule
            // is applied on check change.
            this.edCleanEmptyTablesHour.Enabled = !this.chkCleanEmptyTables.Checked;
		}

		/// <summary>
		/// These defaults must stay equal to the field initializers. A cleared form then compares
		/// unchanged colours as equal and writes none of them.
		/// </summary>
		private void dbController_ClearExtraControls()
		{            
			this.ceFreeTable.Color = Color.LightGreen;
			this.ceOccupiedTableCanWork.Color = Color.Red;
			this.ceOccupiedTableCannotWork.Color = Color.Purple;
			this.ceTableNotServed.Color = Color.Gold;
			this.ceTableLocked.Color = Color.FromArgb(0, 128, 128);

			this.readFreeTableColor = Color.LightGreen;
			this.readOccupTableColor = Color.Red;
			this.readOtherTableColor = Color.Purple;
			this.readNotServedTableColor = Color.Gold;
            this.readLockedTableColor = Color.FromArgb(0, 128, 128);
        }

		/// <summary>
		/// Alpha chosen in a picker is dropped by the mask. For example, FromArgb(128, 255, 0, 0)
		/// is not equal to a loaded opaque red, so it is written as 0xFF0000 and reloads as opaque
		/// red.
		/// </summary>
		private void dbController_SaveExtraRecordData(DbDataRecord record)
		{
			// Each colour goes back to the record only when it differs from the value loaded or
			// reset in the matching read* field. An untouched colour, including a default on a new
			// hall, leaves its field as it was.
			if (this.ceFreeTable.Color != this.readFreeTableColor)
			{
				// ToArgb includes the alpha byte, and the mask keeps only 0xRRGGBB to match what
				// the loader expects. For example, opaque LightGreen is 0xFF90EE90 and is stored
				// as 0x0090EE90.
				record["FREETABLE_COLOR"] = (this.ceFreeTable.Color.ToArgb() & 0x00FFFFFF);
			}
			if (this.ceOccupiedTableCanWork.Color != this.readOccupTableColor)
			{
				record["OCCUPTABLE_COLOR"] = (this.ceOccupiedTableCanWork.Color.ToArgb() & 0x00FFFFFF);
			}
			if (this.ceOccupiedTableCannotWork.Color != this.readOtherTableColor)
			{
				record["OTHERTABLE_COLOR"] = (this.ceOccupiedTableCannotWork.Color.ToArgb() & 0x00FFFFFF);
			}
			if (this.ceTableNotServed.Color != this.readNotServedTableColor)
			{
				record["NOTSERVED_COLOR"] = (this.ceTableNotServed.Color.ToArgb() & 0x00FFFFFF);
            }
            if (this.ceTableLocked.Color != this.readLockedTableColor)
            {
                record["LOCKEDTABLE_COLOR"] = (this.ceTableLocked.Color.ToArgb() & 0x00FFFFFF);
            }
        }

        /// <summary>
        /// Checks every production-centre redirection of the selected halls against the hall's
        /// visibility criteria. Both the source and the target centre must pass
        /// VisibilityAnalyser.VisibilityCompatibilityCheck. A null centre ID is skipped. A hall
        /// with no override rows or no visibility criteria is not checked. The first clash shows an error naming that centre
        /// and returns false, which blocks the save.
        /// </summary>
        private bool CheckProdCenterOverridesVisibility()
        {
            foreach (DbDataRecord hallData in this.dbController.SelectedRecords)
            {
                // Reads the hall's child rows from HALL_PRODCENTER_OVERRIDES, the table the
                // override grid is bound to through DbTableName and ForeignKeyField HALL_ID.
                var prodCenterOverridesData = hallData.GetTable("HALL_PRODCENTER_OVERRIDES");
                if (prodCenterOverridesData.RecordCount > 0 && hallData["VISIBILITY_CRITERIA_ID"] != DBNull.Value)
                {
                    // The hall's criteria is the second argument of every compatibility call, and
                    // the centre's own criteria is the first. Keep that order if the calls change.
                    var visibilityCriteriaId = Convert.ToInt32(hallData["VISIBILITY_CRITERIA_ID"]);

                    foreach (DbDataRecord overrideData in prodCenterOverridesData)
                    {
                        if (overrideData["FROM_PROD_CENTER_ID"] != DBNull.Value)
                        {
                            // The centre is fetched by ID for its VISIBILITY_CRITERIA_ID, and for
                            // CODE and DESCRIPTION, which fill {0} and {1} of the message.
                            var sql = "SELECT * FROM production_centers WHERE id = " + Convert.ToInt32(overrideData["FROM_PROD_CENTER_ID"]);
                            var productionCenterData = Globals.SelectRecord(sql);
                            var isCompatible = VisibilityAnalyser.VisibilityCompatibilityCheck(Convert.ToInt32(productionCenterData["VISIBILITY_CRITERIA_ID"]), visibilityCriteriaId);
                            if (!isCompatible)
                            {
                                QUAVORIXMessageBox.Show(Trl.T("Production center override error\nThe production center {0} {1}\nis not compatible with the hall visibility criteria",
                                    productionCenterData["CODE"],
                                    productionCenterData["DESCRIPTION"]),
                                    Trl.T("Error"),
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);

                                return false;
                            }
                        }

                        // The target centre is checked independently of the source, so a row with
                        // only TO_PROD_CENTER_ID set is still validated.
                        if (overrideData["TO_PROD_CENTER_ID"] != DBNull.Value)
                        {
                            var sql = "SELECT * FROM production_centers WHERE id = " + Convert.ToInt32(overrideData["TO_PROD_CENTER_ID"]);
                            var productionCenterData = Globals.SelectRecord(sql);
                            var isCompatible = VisibilityAnalyser.VisibilityCompatibilityCheck(Convert.ToInt32(productionCenterData["VISIBILITY_CRITERIA_ID"]), visibilityCriteriaId);
                            if (!isCompatible)
                            {
                                QUAVORIXMessageBox.Show(Trl.T("Production center override error\nThe production center {0} {1}\nis not compatible with the hall visibility criteria",
                                    productionCenterData["CODE"],
                                    productionCenterData["DESCRIPTION"]),
                                    Trl.T("Error"),
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);

                                return false;
                            }
                        }
                    }
                }
            }

            // Reached when no hall produced a clash. This includes an empty SelectedRecords and
            // halls skipped for having no overrides or no criteria.
            return true;
        }

        /// <summary>
        /// Inserts only run the override visibility check, with no open-table check.
        /// </summary>
        private bool dbController_BeforeInsert()
        {
            return this.CheckProdCenterOverridesVisibility();
        }

        /// <summary>
        /// A changed visibility criteria is refused while any su_tables row points at a table of
        /// this hall. That check runs before the override check, so open tables are reported first.
        /// A null count record counts as no open tables.
        /// </summary>
        bool dbController_BeforeUpdate()
        {
            // The combo's DbFieldName is VISIBILITY_CRITERIA_ID, the same field the override check
            // reads. The Modified flag therefore reflects a change made through this combo.
            var visFieldName = this.cbVisibilityCriteria.DbFieldName;
            foreach (DbDataRecord hall in this.dbController.SelectedRecords)
            {
                if (hall.GetField(visFieldName).Modified)
                {
                    var hallId = hall.ID;
                    // The count is aliased c so that it can be read back as rec["c"]. su_tables is
                    // reached only through restaurant_tables rows whose hall_id is this hall; for
                    // hall 7, any su_tables row pointing at a table of hall 7 counts.
                    var sql = @"SELECT COUNT(*) c FROM su_tables WHERE table_id IN (SELECT id FROM restaurant_tables WHERE hall_id = {0})";
                    var rec = Globals.SelectRecord(string.Format(sql, hallId));
                    if (rec != null && Convert.ToInt32(rec["c"]) > 0)
                    {
                        QUAVORIXMessageBox.Show(Trl.T("There are currently open tables, cannot change visibility"),
                            Trl.T("Error"),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);

                        // Returning here skips the override check, so the user sees only the
                        // open-tables warning for this save attempt.
                        return false;
                    }
                }
            }

            // Runs for every update, whether or not visibility changed, so edited override rows
            // are validated even when the criteria stays the same.
            return this.CheckProdCenterOverridesVisibility();
        }

        #endregion

        #region event handling
		/// <summary>
		/// Extended search turns off the combo's own LIKE filter on visibility.
		/// dbController_CustomizeSearch then adds a condition for all visibilities compatible with
		/// the selection.
		/// </summary>
		private void chkExtendedSearch_CheckedChanged(object sender, System.EventArgs e)
		{
			if (chkExtendedSearch.Checked)
			{
				cbVisibilityCriteria.SearchMode = DbSearchMode.None;
			}
			else
			{
				// Unchecking restores the Like mode that InitializeComponent gives the combo.
				cbVisibilityCriteria.SearchMode = DbSearchMode.Like;
			}
		}

		/// <summary>
		/// The controller passes its SqlParser before running a search. The compatible-visibility
		/// text is appended to AdditionalConditions, so conditions already there are kept.
		/// </summary>
		private void dbController_CustomizeSearch(SqlParser sql)
		{
			if (chkExtendedSearch.Checked)
			{
				// With no visibility selected, no extra condition is added, even in extended
				// search.
				if (cbVisibilityCriteria.DbValue != DBNull.Value)
				{
					// SafeConvert turns the selected ID into text, which is the form
					// GetCompatibleVisibilities takes.
					string selected = SafeConvert.ToString(cbVisibilityCriteria.DbValue);
					sql.AdditionalConditions += VisibilityAnalyser.GetCompatibleVisibilities(selected);
				}
			}

        }

        /// <summary>
        /// Keeps the hour editor enabled only when the checkbox is unchecked, as set on load.
        /// </summary>
        private void chkCleanEmptyTables_CheckedChanged(object sender, EventArgs e)
        {
            this.edCleanEmptyTablesHour.Enabled = !this.chkCleanEmptyTables.Checked;
        }

        #endregion

        /// <summary>
        /// Load fires once per form instance, so tills added while the form stays open are not seen
        /// until it is opened again.
        /// </summary>
        private void HallsForm_Load(object sender, EventArgs e)
        {
            // The designer has no database, so the query is skipped there.
            if (!this.DesignMode)
            {
                // The monitor messages option can be edited only when at least one till with
                // till_type 6 exists. A null result disables it.
                var rec = Globals.SelectRecord("SELECT COUNT(*) c FROM tills WHERE till_type = 6");
                if (rec != null && Convert.ToInt32(rec["c"]) > 0)
                {
                    this.chkShowMonitorMessages.Enabled = true;
                }
                else
                {
                    this.chkShowMonitorMessages.Enabled = false;
                }
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer's components container is released here. Child controls are
            // disposed by base.Dispose as part of normal WinForms form disposal.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Besides layout, this sets the controller table, MultipleSelection, the search statement
        /// and all handler subscriptions; the !! lines in the SQL arrays are passed on as written.
        /// edCleanEmptyTablesHour starts disabled because chkCleanEmptyTables starts checked, which
        /// matches the rule the handlers apply later. The override grid hides its own append and
        /// remove buttons and shows a new-item row at the bottom instead.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HallsForm));
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabMainDefinitions = new DevExpress.XtraTab.XtraTabPage();
            this.cbPricelevel = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblPricelevel = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.chkShowMonitorMessages = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.chkExtendedSearch = new DevExpress.XtraEditors.CheckEdit();
            this.cbConfirmTableClosing = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.gbColors = new DevExpress.XtraEditors.GroupControl();
            this.lblCleanEmptyTablesHour = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edCleanEmptyTablesHour = new QUAVORIX.Admin.Components.DbTimeEdit();
            this.chkCleanEmptyTables = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.lblTableLocked = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.ceTableLocked = new DevExpress.XtraEditors.ColorEdit();
            this.edTableNotServedTimeout = new QUAVORIX.Admin.Components.DbTimeEdit();
            this.lbTableNotServedTimeout = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblTableNotServed = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.ceTableNotServed = new DevExpress.XtraEditors.ColorEdit();
            this.lblOccupiedTableCannotWork = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.ceOccupiedTableCannotWork = new DevExpress.XtraEditors.ColorEdit();
            this.lblOccupiedTableCanWork = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.ceOccupiedTableCanWork = new DevExpress.XtraEditors.ColorEdit();
            this.lblFreeTableColor = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.ceFreeTable = new DevExpress.XtraEditors.ColorEdit();
            this.ckFillOccupiedTable = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.ckShowFreetableBorders = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.cbVisibilityCriteria = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblVisibilityCriteria = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edDescription = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.tabOtherParameters = new DevExpress.XtraTab.XtraTabPage();
            this.vwProductionCenterOverride = new QUAVORIX.Admin.Components.DbGrid();
            this.grdProductionCenterOverride = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabMainDefinitions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbPricelevel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowMonitorMessages.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkExtendedSearch.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbConfirmTableClosing.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbColors)).BeginInit();
            this.gbColors.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edCleanEmptyTablesHour.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCleanEmptyTables.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceTableLocked.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTableNotServedTimeout.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceTableNotServed.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceOccupiedTableCannotWork.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceOccupiedTableCanWork.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceFreeTable.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckFillOccupiedTable.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckShowFreetableBorders.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
            this.tabOtherParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vwProductionCenterOverride)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdProductionCenterOverride)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.tabControl);
            // 
            // dbController
            // 
            this.dbController.DbTableName = "RESTAURANT_HALLS";
            this.dbController.MultipleSelection = false;
            this.dbController.SearchStatement = new string[] {
        "SELECT id, code, description,",
        "!!ReadOnlyVisibility",
        "FROM restaurant_halls",
        "!!VisibilityChildFilter",
        "ORDER BY code"};
            this.dbController.BeforeInsert += dbController_BeforeInsert;
            this.dbController.BeforeUpdate += dbController_BeforeUpdate;
            this.dbController.SaveExtraRecordData += new QUAVORIX.Admin.Components.RecordHandlingEvent(this.dbController_SaveExtraRecordData);
            this.dbController.AssignUnboundedControls += new QUAVORIX.Admin.Components.TableHandlingEvent(this.dbController_AssignUnboundedControls);
            this.dbController.ClearExtraControls += new QUAVORIX.Admin.Components.SimpleEvent(this.dbController_ClearExtraControls);
            this.dbController.CustomizeSearch += new QUAVORIX.Admin.Components.CustomizeSearch(this.dbController_CustomizeSearch);
            // 
            // tabControl
            // 
            this.tabControl.Location = new System.Drawing.Point(1, 5);
            this.tabControl.MultiLine = DevExpress.Utils.DefaultBoolean.True;
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = tabMainDefinitions;
            this.tabControl.Size = new System.Drawing.Size(771, 596);
            this.tabControl.TabIndex = 0;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabMainDefinitions,
            this.tabOtherParameters});
            //
            // tabMainDefinitions
            //
            this.tabMainDefinitions.Appearance.PageClient.BackColor = System.Drawing.SystemColors.Control;
            this.tabMainDefinitions.Appearance.PageClient.Options.UseBackColor = true;
            this.tabMainDefinitions.Controls.Add(this.cbPricelevel);
            this.tabMainDefinitions.Controls.Add(this.lblPricelevel);
            this.tabMainDefinitions.Controls.Add(this.chkShowMonitorMessages);
            this.tabMainDefinitions.Controls.Add(this.chkExtendedSearch);
            this.tabMainDefinitions.Controls.Add(this.cbConfirmTableClosing);
            this.tabMainDefinitions.Controls.Add(this.gbColors);
            this.tabMainDefinitions.Controls.Add(this.ckFillOccupiedTable);
            this.tabMainDefinitions.Controls.Add(this.ckShowFreetableBorders);
            this.tabMainDefinitions.Controls.Add(this.cbVisibilityCriteria);
            this.tabMainDefinitions.Controls.Add(this.lblVisibilityCriteria);
            this.tabMainDefinitions.Controls.Add(this.edCode);
            this.tabMainDefinitions.Controls.Add(this.lblCode);
            this.tabMainDefinitions.Controls.Add(this.edDescription);
            this.tabMainDefinitions.Controls.Add(this.lblDescription);
            this.tabMainDefinitions.Name = "tabMainDefinitions";
            this.tabMainDefinitions.Size = new System.Drawing.Size(765, 568);
            this.tabMainDefinitions.Text = "Main definitions";
            //
            // cbPricelevel
            //
            this.cbPricelevel.AlphanumericSort = true;
            this.cbPricelevel.ComboFillSql = new string[] {
                "SELECT id, code, description",
                "FROM pricelevels",
                "ORDER BY code"};
            this.cbPricelevel.DbController = this.dbController;
            this.cbPricelevel.DbFieldName = "PRICELEVEL_ID";
            this.cbPricelevel.EditWidth = 80;
            this.cbPricelevel.LabelControl = this.lblPricelevel;
            this.cbPricelevel.Location = new System.Drawing.Point(125, 133);
            this.cbPricelevel.Name = "cbPricelevel";
            this.cbPricelevel.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbPricelevel.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbPricelevel.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbPricelevel.Size = new System.Drawing.Size(264, 20);
            this.cbPricelevel.TabIndex = 8;
            this.cbPricelevel.ToOpenFormName = null;
            //
            // lblPricelevel
            //
            this.lblPricelevel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblPricelevel.Appearance.Options.UseBackColor = true;
            this.lblPricelevel.Appearance.Options.UseTextOptions = true;
            this.lblPricelevel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblPricelevel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblPricelevel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblPricelevel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblPricelevel.Location = new System.Drawing.Point(10, 130);
            this.lblPricelevel.Name = "lblPricelevel";
            this.lblPricelevel.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblPricelevel.Size = new System.Drawing.Size(109, 26);
            this.lblPricelevel.TabIndex = 7;
            this.lblPricelevel.Text = "Pricelevel";
            this.lblPricelevel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkShowMonitorMessages
            // 
            this.chkShowMonitorMessages.DbController = this.dbController;
            this.chkShowMonitorMessages.DbFieldName = "SHOW_MONITOR_MESSAGES";
            this.chkShowMonitorMessages.Location = new System.Drawing.Point(236, 212);
            this.chkShowMonitorMessages.Name = "chkShowMonitorMessages";
            this.chkShowMonitorMessages.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.chkShowMonitorMessages.Properties.Appearance.Options.UseBackColor = true;
            this.chkShowMonitorMessages.Properties.Appearance.Options.UseFont = true;
            this.chkShowMonitorMessages.Properties.Caption = "Show monitor messages";
            this.chkShowMonitorMessages.Size = new System.Drawing.Size(184, 19);
            this.chkShowMonitorMessages.TabIndex = 12;
            // 
            // chkExtendedSearch
            // 
            this.chkExtendedSearch.Location = new System.Drawing.Point(398, 98);
            this.chkExtendedSearch.Name = "chkExtendedSearch";
            this.chkExtendedSearch.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.chkExtendedSearch.Properties.Appearance.Options.UseBackColor = true;
            this.chkExtendedSearch.Properties.Appearance.Options.UseFont = true;
            this.chkExtendedSearch.Properties.Caption = "Extended search";
            this.chkExtendedSearch.Size = new System.Drawing.Size(112, 19);
            this.chkExtendedSearch.TabIndex = 6;
            this.chkExtendedSearch.CheckedChanged += new System.EventHandler(this.chkExtendedSearch_CheckedChanged);
            // 
            // cbConfirmTableClosing
            // 
            this.cbConfirmTableClosing.DbController = this.dbController;
            this.cbConfirmTableClosing.DbFieldName = "CONFIRM_TABLE_CLOSING";
            this.cbConfirmTableClosing.Location = new System.Drawing.Point(236, 169);
            this.cbConfirmTableClosing.Name = "cbConfirmTableClosing";
            this.cbConfirmTableClosing.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.cbConfirmTableClosing.Properties.Appearance.Options.UseBackColor = true;
            this.cbConfirmTableClosing.Properties.Appearance.Options.UseFont = true;
            this.cbConfirmTableClosing.Properties.Caption = "Confirm table closing";
            this.cbConfirmTableClosing.Size = new System.Drawing.Size(180, 19);
            this.cbConfirmTableClosing.TabIndex = 10;
            // 
            // gbColors
            // 
            this.gbColors.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.gbColors.Appearance.Options.UseBackColor = true;
            this.gbColors.Controls.Add(this.lblCleanEmptyTablesHour);
            this.gbColors.Controls.Add(this.edCleanEmptyTablesHour);
            this.gbColors.Controls.Add(this.chkCleanEmptyTables);
            this.gbColors.Controls.Add(this.lblTableLocked);
            this.gbColors.Controls.Add(this.ceTableLocked);
            this.gbColors.Controls.Add(this.edTableNotServedTimeout);
            this.gbColors.Controls.Add(this.lbTableNotServedTimeout);
            this.gbColors.Controls.Add(this.lblTableNotServed);
            this.gbColors.Controls.Add(this.ceTableNotServed);
            this.gbColors.Controls.Add(this.lblOccupiedTableCannotWork);
            this.gbColors.Controls.Add(this.ceOccupiedTableCannotWork);
            this.gbColors.Controls.Add(this.lblOccupiedTableCanWork);
            this.gbColors.Controls.Add(this.ceOccupiedTableCanWork);
            this.gbColors.Controls.Add(this.lblFreeTableColor);
            this.gbColors.Controls.Add(this.ceFreeTable);
            this.gbColors.Location = new System.Drawing.Point(10, 247);
            this.gbColors.Name = "gbColors";
            this.gbColors.Size = new System.Drawing.Size(739, 246);
            this.gbColors.TabIndex = 13;
            this.gbColors.Text = "Colors";
            // 
            // lblCleanEmptyTablesHour
            // 
            this.lblCleanEmptyTablesHour.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblCleanEmptyTablesHour.Appearance.Options.UseBackColor = true;
            this.lblCleanEmptyTablesHour.Appearance.Options.UseTextOptions = true;
            this.lblCleanEmptyTablesHour.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblCleanEmptyTablesHour.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCleanEmptyTablesHour.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCleanEmptyTablesHour.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCleanEmptyTablesHour.Location = new System.Drawing.Point(485, 182);
            this.lblCleanEmptyTablesHour.Name = "lblCleanEmptyTablesHour";
            this.lblCleanEmptyTablesHour.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCleanEmptyTablesHour.Size = new System.Drawing.Size(144, 26);
            this.lblCleanEmptyTablesHour.TabIndex = 13;
            this.lblCleanEmptyTablesHour.Text = "Clean empty tables at hour";
            this.lblCleanEmptyTablesHour.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // edCleanEmptyTablesHour
            // 
            this.edCleanEmptyTablesHour.DbController = this.dbController;
            this.edCleanEmptyTablesHour.DbFieldName = "CLEAN_EMPTY_TABLES_HOUR";
            this.edCleanEmptyTablesHour.DbValue = (object)0;
            this.edCleanEmptyTablesHour.EditValue = new System.DateTime(2004, 5, 31, 0, 0, 0, 0);
            this.edCleanEmptyTablesHour.Enabled = false;
            this.edCleanEmptyTablesHour.LabelControl = this.lblCleanEmptyTablesHour;
            this.edCleanEmptyTablesHour.Location = new System.Drawing.Point(633, 186);
            this.edCleanEmptyTablesHour.Name = "edCleanEmptyTablesHour";
            this.edCleanEmptyTablesHour.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edCleanEmptyTablesHour.Properties.Mask.EditMask = "HH:mm";
            this.edCleanEmptyTablesHour.Size = new System.Drawing.Size(70, 20);
            toolTipTitleItem1.Text = "Clean empty tables hour";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "If set, it is the time in which the tables, containing only one reservation and n" +
    "o sales item, are deleted every day.\r\nDo not choose service hours!";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.edCleanEmptyTablesHour.SuperTip = superToolTip1;
            this.edCleanEmptyTablesHour.TabIndex = 14;
            // 
            // chkCleanEmptyTables
            // 
            this.chkCleanEmptyTables.DbController = this.dbController;
            this.chkCleanEmptyTables.DbFieldName = "CLEAN_EMPTY_TABLES";
            this.chkCleanEmptyTables.DefaultValue = true;
            this.chkCleanEmptyTables.EditValue = true;
            this.chkCleanEmptyTables.Location = new System.Drawing.Point(8, 189);
            this.chkCleanEmptyTables.Name = "chkCleanEmptyTables";
            this.chkCleanEmptyTables.Properties.Caption = "Clean empty tables at the suspension";
            this.chkCleanEmptyTables.Size = new System.Drawing.Size(211, 19);
            toolTipTitleItem2.Text = "Clean empty tables";
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = resources.GetString("toolTipItem2.Text");
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            this.chkCleanEmptyTables.SuperTip = superToolTip2;
            this.chkCleanEmptyTables.TabIndex = 10;
            this.chkCleanEmptyTables.CheckedChanged += new System.EventHandler(this.chkCleanEmptyTables_CheckedChanged);
            // 
            // lblTableLocked
            // 
            this.lblTableLocked.Appearance.Options.UseTextOptions = true;
            this.lblTableLocked.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTableLocked.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTableLocked.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblTableLocked.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTableLocked.Location = new System.Drawing.Point(8, 147);
            this.lblTableLocked.Name = "lblTableLocked";
            this.lblTableLocked.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTableLocked.Size = new System.Drawing.Size(152, 26);
            this.lblTableLocked.TabIndex = 8;
            this.lblTableLocked.Text = "Table locked";
            this.lblTableLocked.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ceTableLocked
            // 
            this.ceTableLocked.EditValue = System.Drawing.Color.Empty;
            this.ceTableLocked.Location = new System.Drawing.Point(175, 150);
            this.ceTableLocked.Name = "ceTableLocked";
            this.ceTableLocked.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ceTableLocked.Size = new System.Drawing.Size(152, 20);
            this.ceTableLocked.TabIndex = 9;
            // 
            // edTableNotServedTimeout
            // 
            this.edTableNotServedTimeout.DbController = this.dbController;
            this.edTableNotServedTimeout.DbFieldName = "NOTSERVED_TIMEOUT";
            this.edTableNotServedTimeout.DbValue = (object)0;
            this.edTableNotServedTimeout.DefaultValue = 1800;
            this.edTableNotServedTimeout.EditValue = new System.DateTime(2004, 5, 31, 0, 0, 0, 0);
            this.edTableNotServedTimeout.LabelControl = this.lbTableNotServedTimeout;
            this.edTableNotServedTimeout.Location = new System.Drawing.Point(633, 150);
            this.edTableNotServedTimeout.Name = "edTableNotServedTimeout";
            this.edTableNotServedTimeout.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edTableNotServedTimeout.Properties.Mask.EditMask = "HH:mm";
            this.edTableNotServedTimeout.Size = new System.Drawing.Size(70, 20);
            this.edTableNotServedTimeout.TabIndex = 12;
            // 
            // lbTableNotServedTimeout
            // 
            this.lbTableNotServedTimeout.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lbTableNotServedTimeout.Appearance.Options.UseBackColor = true;
            this.lbTableNotServedTimeout.Appearance.Options.UseTextOptions = true;
            this.lbTableNotServedTimeout.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lbTableNotServedTimeout.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lbTableNotServedTimeout.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lbTableNotServedTimeout.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lbTableNotServedTimeout.Location = new System.Drawing.Point(485, 147);
            this.lbTableNotServedTimeout.Name = "lbTableNotServedTimeout";
            this.lbTableNotServedTimeout.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lbTableNotServedTimeout.Size = new System.Drawing.Size(144, 26);
            this.lbTableNotServedTimeout.TabIndex = 11;
            this.lbTableNotServedTimeout.Text = "Timeout";
            this.lbTableNotServedTimeout.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblTableNotServed
            // 
            this.lblTableNotServed.Appearance.Options.UseTextOptions = true;
            this.lblTableNotServed.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTableNotServed.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTableNotServed.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblTableNotServed.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTableNotServed.Location = new System.Drawing.Point(8, 116);
            this.lblTableNotServed.Name = "lblTableNotServed";
            this.lblTableNotServed.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTableNotServed.Size = new System.Drawing.Size(152, 26);
            this.lblTableNotServed.TabIndex = 6;
            this.lblTableNotServed.Text = "Table not served";
            this.lblTableNotServed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ceTableNotServed
            // 
            this.ceTableNotServed.EditValue = System.Drawing.Color.Empty;
            this.ceTableNotServed.Location = new System.Drawing.Point(175, 119);
            this.ceTableNotServed.Name = "ceTableNotServed";
            this.ceTableNotServed.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ceTableNotServed.Size = new System.Drawing.Size(152, 20);
            this.ceTableNotServed.TabIndex = 7;
            // 
            // lblOccupiedTableCannotWork
            // 
            this.lblOccupiedTableCannotWork.Appearance.Options.UseTextOptions = true;
            this.lblOccupiedTableCannotWork.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblOccupiedTableCannotWork.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblOccupiedTableCannotWork.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblOccupiedTableCannotWork.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblOccupiedTableCannotWork.Location = new System.Drawing.Point(8, 86);
            this.lblOccupiedTableCannotWork.Name = "lblOccupiedTableCannotWork";
            this.lblOccupiedTableCannotWork.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblOccupiedTableCannotWork.Size = new System.Drawing.Size(152, 26);
            this.lblOccupiedTableCannotWork.TabIndex = 4;
            this.lblOccupiedTableCannotWork.Text = "Table not usable";
            this.lblOccupiedTableCannotWork.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ceOccupiedTableCannotWork
            // 
            this.ceOccupiedTableCannotWork.EditValue = System.Drawing.Color.Empty;
            this.ceOccupiedTableCannotWork.Location = new System.Drawing.Point(175, 89);
            this.ceOccupiedTableCannotWork.Name = "ceOccupiedTableCannotWork";
            this.ceOccupiedTableCannotWork.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ceOccupiedTableCannotWork.Size = new System.Drawing.Size(152, 20);
            this.ceOccupiedTableCannotWork.TabIndex = 5;
            // 
            // lblOccupiedTableCanWork
            // 
            this.lblOccupiedTableCanWork.Appearance.Options.UseTextOptions = true;
            this.lblOccupiedTableCanWork.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblOccupiedTableCanWork.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblOccupiedTableCanWork.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblOccupiedTableCanWork.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblOccupiedTableCanWork.Location = new System.Drawing.Point(8, 54);
            this.lblOccupiedTableCanWork.Name = "lblOccupiedTableCanWork";
            this.lblOccupiedTableCanWork.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblOccupiedTableCanWork.Size = new System.Drawing.Size(152, 26);
            this.lblOccupiedTableCanWork.TabIndex = 2;
            this.lblOccupiedTableCanWork.Text = "Occup.table (can work)";
            this.lblOccupiedTableCanWork.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ceOccupiedTableCanWork
            // 
            this.ceOccupiedTableCanWork.EditValue = System.Drawing.Color.Empty;
            this.ceOccupiedTableCanWork.Location = new System.Drawing.Point(175, 57);
            this.ceOccupiedTableCanWork.Name = "ceOccupiedTableCanWork";
            this.ceOccupiedTableCanWork.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ceOccupiedTableCanWork.Size = new System.Drawing.Size(152, 20);
            this.ceOccupiedTableCanWork.TabIndex = 3;
            // 
            // lblFreeTableColor
            // 
            this.lblFreeTableColor.Appearance.Options.UseTextOptions = true;
            this.lblFreeTableColor.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblFreeTableColor.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblFreeTableColor.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblFreeTableColor.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblFreeTableColor.Location = new System.Drawing.Point(8, 23);
            this.lblFreeTableColor.Name = "lblFreeTableColor";
            this.lblFreeTableColor.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblFreeTableColor.Size = new System.Drawing.Size(152, 26);
            this.lblFreeTableColor.TabIndex = 0;
            this.lblFreeTableColor.Text = "Free table";
            this.lblFreeTableColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ceFreeTable
            // 
            this.ceFreeTable.EditValue = System.Drawing.Color.Empty;
            this.ceFreeTable.Location = new System.Drawing.Point(175, 26);
            this.ceFreeTable.Name = "ceFreeTable";
            this.ceFreeTable.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ceFreeTable.Size = new System.Drawing.Size(152, 20);
            this.ceFreeTable.TabIndex = 1;
            // 
            // ckFillOccupiedTable
            // 
            this.ckFillOccupiedTable.DbController = this.dbController;
            this.ckFillOccupiedTable.DbFieldName = "FILL_OCCUPIED_TABLE";
            this.ckFillOccupiedTable.Location = new System.Drawing.Point(11, 212);
            this.ckFillOccupiedTable.Name = "ckFillOccupiedTable";
            this.ckFillOccupiedTable.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.ckFillOccupiedTable.Properties.Appearance.Options.UseBackColor = true;
            this.ckFillOccupiedTable.Properties.Appearance.Options.UseFont = true;
            this.ckFillOccupiedTable.Properties.Caption = "Fill occupied tables";
            this.ckFillOccupiedTable.Size = new System.Drawing.Size(184, 19);
            this.ckFillOccupiedTable.TabIndex = 11;
            // 
            // ckShowFreetableBorders
            // 
            this.ckShowFreetableBorders.DbController = this.dbController;
            this.ckShowFreetableBorders.DbFieldName = "SHOW_FREETABLE_BORDERS";
            this.ckShowFreetableBorders.DefaultValue = true;
            this.ckShowFreetableBorders.Location = new System.Drawing.Point(11, 169);
            this.ckShowFreetableBorders.Name = "ckShowFreetableBorders";
            this.ckShowFreetableBorders.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.ckShowFreetableBorders.Properties.Appearance.Options.UseBackColor = true;
            this.ckShowFreetableBorders.Properties.Appearance.Options.UseFont = true;
            this.ckShowFreetableBorders.Properties.Caption = "Show free tables borders";
            this.ckShowFreetableBorders.Size = new System.Drawing.Size(184, 19);
            this.ckShowFreetableBorders.TabIndex = 9;
            // 
            // cbVisibilityCriteria
            // 
            this.cbVisibilityCriteria.AlphanumericSort = true;
            this.cbVisibilityCriteria.ComboFillSql = new string[] {
        "SELECT ",
        "visibility_criteria.id,",
        "visibility_criteria.code,",
        "visibility_criteria.description,",
        "!!ReadOnlyVisibilityTable",
        "FROM visibility_criteria",
        "LEFT OUTER JOIN visibility_categories vc ON visibility_criteria.visibility_catego" +
            "ry_id = vc.id",
        "WHERE COALESCE (vc.apply_tables, 1) = 1",
        "!!VisibilityTableFilter",
        ""};
            this.cbVisibilityCriteria.DbController = this.dbController;
            this.cbVisibilityCriteria.DbFieldName = "VISIBILITY_CRITERIA_ID";
            this.cbVisibilityCriteria.EditWidth = 80;
            this.cbVisibilityCriteria.LabelControl = this.lblVisibilityCriteria;
            this.cbVisibilityCriteria.Location = new System.Drawing.Point(125, 97);
            this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
            this.cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbVisibilityCriteria.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbVisibilityCriteria.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbVisibilityCriteria.Size = new System.Drawing.Size(264, 20);
            this.cbVisibilityCriteria.TabIndex = 5;
            this.cbVisibilityCriteria.ToOpenFormName = null;
            // 
            // lblVisibilityCriteria
            // 
            this.lblVisibilityCriteria.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblVisibilityCriteria.Appearance.Options.UseBackColor = true;
            this.lblVisibilityCriteria.Appearance.Options.UseTextOptions = true;
            this.lblVisibilityCriteria.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblVisibilityCriteria.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblVisibilityCriteria.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblVisibilityCriteria.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblVisibilityCriteria.Location = new System.Drawing.Point(10, 94);
            this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
            this.lblVisibilityCriteria.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblVisibilityCriteria.Size = new System.Drawing.Size(109, 26);
            this.lblVisibilityCriteria.TabIndex = 4;
            this.lblVisibilityCriteria.Text = "Visibility criteria";
            this.lblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edCode
            // 
            this.edCode.DbController = this.dbController;
            this.edCode.DbFieldName = "CODE";
            this.edCode.LabelControl = this.lblCode;
            this.edCode.Location = new System.Drawing.Point(125, 15);
            this.edCode.Name = "edCode";
            this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edCode.Size = new System.Drawing.Size(136, 20);
            this.edCode.TabIndex = 1;
            // 
            // lblCode
            // 
            this.lblCode.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblCode.Appearance.Options.UseBackColor = true;
            this.lblCode.Appearance.Options.UseTextOptions = true;
            this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCode.Location = new System.Drawing.Point(10, 12);
            this.lblCode.Name = "lblCode";
            this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCode.Size = new System.Drawing.Size(109, 26);
            this.lblCode.TabIndex = 0;
            this.lblCode.Text = "Code";
            this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edDescription
            // 
            this.edDescription.DbController = this.dbController;
            this.edDescription.DbFieldName = "DESCRIPTION";
            this.edDescription.LabelControl = this.lblDescription;
            this.edDescription.Location = new System.Drawing.Point(125, 56);
            this.edDescription.Name = "edDescription";
            this.edDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edDescription.Size = new System.Drawing.Size(264, 20);
            this.edDescription.TabIndex = 3;
            // 
            // lblDescription
            // 
            this.lblDescription.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblDescription.Appearance.Options.UseBackColor = true;
            this.lblDescription.Appearance.Options.UseTextOptions = true;
            this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDescription.Location = new System.Drawing.Point(10, 53);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDescription.Size = new System.Drawing.Size(109, 26);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabOtherParameters
            // 
            this.tabOtherParameters.Controls.Add(this.vwProductionCenterOverride);
            this.tabOtherParameters.Name = "tabOtherParameters";
            this.tabOtherParameters.Size = new System.Drawing.Size(765, 568);
            this.tabOtherParameters.Text = "Other parameters";
            // 
            // vwProductionCenterOverride
            // 
            this.vwProductionCenterOverride.CanMerge = true;
            this.vwProductionCenterOverride.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.vwProductionCenterOverride.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("FROM_PROD_CENTER_ID", "From production center", new string[] {
                            "SELECT pfrom.id,CAST(pfrom.code AS VARCHAR(30))||' '||pfrom.description",
                            "FROM production_centers pfrom",
                            "!!VisibilityChildFilter",
                            "ORDER BY pfrom.code"}, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.List, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("TO_PROD_CENTER_ID", "To production center", new string[] {
                            "SELECT pto.id,CAST(pto.code AS VARCHAR(30))||' '||pto.description",
                            "FROM production_centers pto",
                            "!!VisibilityChildFilter",
                            "ORDER BY pto.code"}, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "None", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.List, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.vwProductionCenterOverride.DbController = this.dbController;
            this.vwProductionCenterOverride.DbTableName = "HALL_PRODCENTER_OVERRIDES";
            // 
            // vwProductionCenterOverride.EmbeddedNavigator
            // 
            this.vwProductionCenterOverride.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.vwProductionCenterOverride.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.vwProductionCenterOverride.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.vwProductionCenterOverride.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.vwProductionCenterOverride.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.vwProductionCenterOverride.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.vwProductionCenterOverride.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.vwProductionCenterOverride.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.vwProductionCenterOverride.ForeignKeyField = "HALL_ID";
            this.vwProductionCenterOverride.Location = new System.Drawing.Point(8, 14);
            this.vwProductionCenterOverride.MainView = this.grdProductionCenterOverride;
            this.vwProductionCenterOverride.Name = "vwProductionCenterOverride";
            this.vwProductionCenterOverride.OrderBy = "pfrom.code";
            this.vwProductionCenterOverride.Size = new System.Drawing.Size(742, 210);
            this.vwProductionCenterOverride.TabIndex = 1;
            this.vwProductionCenterOverride.UseEmbeddedNavigator = true;
            this.vwProductionCenterOverride.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grdProductionCenterOverride});
            // 
            // grdProductionCenterOverride
            // 
            this.grdProductionCenterOverride.GridControl = this.vwProductionCenterOverride;
            this.grdProductionCenterOverride.Name = "grdProductionCenterOverride";
            this.grdProductionCenterOverride.OptionsCustomization.AllowFilter = false;
            this.grdProductionCenterOverride.OptionsCustomization.AllowGroup = false;
            this.grdProductionCenterOverride.OptionsMenu.EnableColumnMenu = false;
            this.grdProductionCenterOverride.OptionsMenu.EnableFooterMenu = false;
            this.grdProductionCenterOverride.OptionsMenu.EnableGroupPanelMenu = false;
            this.grdProductionCenterOverride.OptionsView.EnableAppearanceEvenRow = true;
            this.grdProductionCenterOverride.OptionsView.EnableAppearanceOddRow = true;
            this.grdProductionCenterOverride.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.grdProductionCenterOverride.OptionsView.ShowGroupPanel = false;
            // 
            // HallsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(974, 601);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "Halls";
            this.MinimumSize = new System.Drawing.Size(640, 517);
            this.Name = "HallsForm";
            this.RibbonPageGroupName = "Table service";
            this.RibbonPageName = "Shops";
            this.Text = "Halls definition";
            this.Load += new System.EventHandler(this.HallsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabMainDefinitions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbPricelevel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowMonitorMessages.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkExtendedSearch.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbConfirmTableClosing.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbColors)).EndInit();
            this.gbColors.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edCleanEmptyTablesHour.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCleanEmptyTables.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceTableLocked.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTableNotServedTimeout.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceTableNotServed.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceOccupiedTableCannotWork.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceOccupiedTableCanWork.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceFreeTable.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckFillOccupiedTable.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckShowFreetableBorders.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
            this.tabOtherParameters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vwProductionCenterOverride)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdProductionCenterOverride)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
