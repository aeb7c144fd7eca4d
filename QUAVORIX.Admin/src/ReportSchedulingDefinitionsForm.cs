/*
 * Lets operators maintain the rows of REPORT_SCHEDULING_SERVICES in a grid bound to dbController,
 * where each row links a recipient group, a scheduling group, a schedulable report and a parameter
 * set. The report is shown and stored in REPORT_NAME by its translated name, and the grid handlers
 * map that name back to an Admin.SchedulableReports key kept in REPORT_TYPE. The same mapping
 * limits the parameter-set lookup to the chosen report and to sets owned by the current operator.
 * Ownership rests on OPERATOR_ID: InitNewRow stamps it, ShowingEditor and BeforeDeleteRow block
 * changes to rows owned by other operators, and ApplyFilter hides those rows unless the checkbox
 * asks for them. ApplyFilter runs after the controller has set up the grid and again whenever the
 * checkbox changes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using QUAVORIX.Admin.Components;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using Globals = QUAVORIX.Admin.Components.Globals;

namespace QUAVORIX.Admin
{
    public class ReportSchedulingDefinitionsForm : FormBase
    {
        #region Designer fields

        protected GroupControl grpServices;
        /// <summary>
        /// Bound to the REPORT_SCHEDULING_SERVICES table through dbController; its BeforeDeleteRow
        /// event applies the ownership rule to deletions.
        /// </summary>
        protected DbGrid grdServices;
        /// <summary>
        /// Bound to no database field, because DbController and DbFieldName are both null, so it
        /// only drives the view filter.
        /// </summary>
        private DbCheckEdit chkShowAllUsers;
        protected GridView vwServices;
        private System.ComponentModel.IContainer components;

        #endregion

        #region Lifecycle and initialization

        public ReportSchedulingDefinitionsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Releases the designer's component container only when disposing; base.Dispose runs in
        /// both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Events

        #region Grid events

        private void vwServices_InitNewRow(object sender, InitNewRowEventArgs e)
        {
            // Stamps each new row with the current operator, which the edit and delete checks rely
            // on.
            this.vwServices.GetDataRow(e.RowHandle)["OPERATOR_ID"] = Globals.Operator.ID;
        }

        /// <summary>
        /// Called each time the grid asks for a cell's editor, so the report combo and the
        /// parameter lookup are rebuilt on every request rather than cached.
        /// </summary>
        private void vwServices_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            // Used only by the REPORT_TYPE case.
            string reportName;
            switch (e.Column.FieldName)
            {
                case "REPORT_NAME":
                    {
                        // The combo lists translated display names, so REPORT_NAME stores the
                        // translated text. Every lookup back to a key therefore compares against
                        // Trl.T of each entry.
                        RepositoryItemComboBox riReportsComboEdit = new RepositoryItemComboBox();
                        riReportsComboEdit.Name = "riReportsComboEdit";
                        foreach (var kvp in Admin.SchedulableReports)
                        {
                            // Items follow the enumeration order of SchedulableReports, and each
                            // entry is added as its translated text.
                            riReportsComboEdit.Items.Add(Trl.T(Admin.SchedulableReports[kvp.Key]));
                        }

                        e.RepositoryItem = riReportsComboEdit;
                        break;
                    }
                case "PARAMETERS_ID":
                    {
                        DataRow row = this.vwServices.GetDataRow(e.RowHandle);
                        // When the handle has no data row, no editor is assigned and the grid
                        // keeps its default.
                        if (row == null)
                        {
                            return;
                        }

                        // REPORT_TYPE may still be empty on a new or just-edited row. In that case
                        // the translated name is passed, and GetSearchComboBox resolves it back to
                        // the report.
                        string reporttype = SafeConvert.ToString(row["REPORT_TYPE"]);
                        if (string.IsNullOrEmpty(reporttype))
                        {
                            foreach (var kvp in Admin.SchedulableReports)
                            {
                                // The loop has no break, so the last matching entry wins; if none
                                // matches, reporttype stays empty and GetSearchComboBox resolves
                                // no report name.
                                if (Trl.T(Admin.SchedulableReports[kvp.Key]) == SafeConvert.ToString(row["REPORT_NAME"]))
                                {
                                    reporttype = Trl.T(Admin.SchedulableReports[kvp.Key]);
                                }
                            }
                        }
                        e.RepositoryItem = this.GetSearchComboBox(reporttype);
                        break;
                    }
                case "REPORT_TYPE":
                    {
                        // Same null guard as above; without a data row there is nothing to derive.
                        DataRow row = this.vwServices.GetDataRow(e.RowHandle);
                        if (row == null)
                        {
                            return;
                        }

                        object value = row["REPORT_NAME"];
                        reportName = SafeConvert.ToString(value);

                        // Derives REPORT_TYPE from the displayed REPORT_NAME when the cell
                        // editor is requested and the stored value differs. This works because
                        // REPORT_TYPE is a read-only column that the user never sets.
                        foreach (var kvp in Admin.SchedulableReports)
                        {
                            if (Trl.T(Admin.SchedulableReports[kvp.Key]) == reportName && SafeConvert.ToString(row["REPORT_TYPE"]) != kvp.Key)
                            {
                                row["REPORT_TYPE"] = kvp.Key;
                            }
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Fires while the value is still being edited, so e.Value is the newly chosen text and
        /// REPORT_TYPE follows the choice at once.
        /// </summary>
        private void vwServices_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            DataRow row = this.vwServices.GetDataRow(e.RowHandle);
            if (row == null)
            {
                return;
            }
            switch (e.Column.FieldName)
            {
                case "REPORT_NAME":
                    // A parameter set belongs to one report, so changing the report clears the
                    // chosen set and its lookup text. Otherwise a set saved for another report
                    // would be kept.
                    row["PARAMETERS_ID"] = DBNull.Value;
                    row["PARAMETERS_ID_LOOKUP"] = DBNull.Value;
                    // Cleared first so that a name matching no schedulable report leaves
                    // REPORT_TYPE null rather than the previous type.
                    row["REPORT_TYPE"] = DBNull.Value;
                    foreach (var kvp in Admin.SchedulableReports)
                    {
                        // For example, if key A maps to a name whose translation is "Sales",
                        // choosing "Sales" sets REPORT_TYPE to A and leaves PARAMETERS_ID empty.
                        if (Trl.T(Admin.SchedulableReports[kvp.Key]) == SafeConvert.ToString(e.Value))
                        {
                            row["REPORT_TYPE"] = kvp.Key;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Accepts either a SchedulableReports key or a translated report name, because the
        /// PARAMETERS_ID cell may pass either one. A key match is tried first, then a match on the
        /// translated name.
        /// </summary>
        private RepositoryItem GetSearchComboBox(string reporttype)
        {
            // Holds the untranslated SchedulableReports value, which is what
            // ad_report_parameters.report_name is compared against in the query below.
            string reportname = string.Empty;
            foreach (var kvp in Admin.SchedulableReports)
            {
                if (kvp.Key == reporttype)
                {
                    reportname = Admin.SchedulableReports[kvp.Key];
                }
            }
            // Runs only when the value was not a key, i.e. it is a translated name.
            if (string.IsNullOrEmpty(reportname))
            {
                foreach (var kvp in Admin.SchedulableReports)
                {
                    if (Trl.T(Admin.SchedulableReports[kvp.Key]) == reporttype)
                    {
                        reportname = Admin.SchedulableReports[kvp.Key];

                    }
                }
            }
            // Both branches use the last match when several entries qualify. Only the current
            // operator's parameter sets for the resolved report are offered, so a row can only
            // pick sets its own operator saved.
            GridSearchComboBox searchComboBox = new GridSearchComboBox(this.grdServices, this.vwServices.Name);
            searchComboBox.Name = "PARAMETERS_ID";
            searchComboBox.Nullable = true;
            searchComboBox.ComboFillSql = new SqlParser(new string[] {
                "SELECT ad_report_parameters.id, ad_report_parameters.description",
                    "FROM ad_report_parameters",
                    "WHERE " + "ad_report_parameters.operator_id = " + Globals.Operator.ID,
                        "AND report_name = " + SqlHelper.Quote(reportname),
                   "ORDER BY ad_report_parameters.description" }
                    );

            searchComboBox.SearchColumnNames = new string[] { "description" };
            // Runs the query when the editor is built, so the list reflects the table as it is at
            // the moment the cell editor is requested.
            searchComboBox.LoadPopupData();
            return searchComboBox;
        }

        #endregion

        #region dbController events

        /// <summary>
        /// Wired to dbController.AfterSetupControls in InitializeComponent, so it runs only once
        /// the controller has created the grid columns.
        /// </summary>
        private void dbController_AfterSetupControls()
        {
            // OPERATOR_ID is set only by InitNewRow. Locking the column keeps ownership from being
            // changed by hand.
            this.vwServices.Columns["OPERATOR_ID"].OptionsColumn.AllowEdit = false;
            // The filter is applied after the controller has set up the grid, so the initial view
            // shows only the current operator's rows.
            this.ApplyFilter();
        }

        #endregion

        #endregion

        #region grid event handlers

        /// <summary>
        /// Reads the owner from the focused row, the row whose editor is about to open.
        /// </summary>
        private void vwServices_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            GridView view = (GridView)sender;
            int operatorId = SafeConvert.ToInt32(view.GetRowCellValue(view.FocusedRowHandle, view.Columns["OPERATOR_ID"]));
            // An operator of 0 means the row is new or not yet stamped, so it stays editable. Rows
            // stamped with another operator cannot be edited.
            if (operatorId == 0 || operatorId == Globals.Operator.ID)
            {
                e.Cancel = false;
            }
            else
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Refilters as soon as the checkbox changes, with no reload from the database.
        /// </summary>
        private void chkShowAllUsers_CheckedChanged(object sender, EventArgs e)
        {
            this.ApplyFilter();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// For example, with Globals.Operator.ID equal to 7 and the box unchecked, the filter
        /// becomes [OPERATOR_ID] = 7.
        /// </summary>
        private void ApplyFilter()
        {
            // Only the Unchecked state restricts rows to the current operator. Checked and
            // Indeterminate both clear the filter and show every operator's rows.
            this.vwServices.ActiveFilterString = this.chkShowAllUsers.CheckState == CheckState.Unchecked ? string.Format("[OPERATOR_ID] = {0}", Globals.Operator.ID) : string.Empty;
        }

        /// <summary>
        /// Setting abort through the ref parameter tells the grid to cancel the deletion; the
        /// warning is shown only on that path.
        /// </summary>
        private void grdServices_BeforeDeleteRow(GridView view, int focusedRowHandle, ref bool abort)
        {
            int operatorId = SafeConvert.ToInt32(view.GetRowCellValue(focusedRowHandle, view.Columns["OPERATOR_ID"]));
            // The same ownership rule as editing: unstamped rows and the current operator's rows
            // may be deleted.
            if (operatorId == 0 || operatorId == Globals.Operator.ID)
            {
                abort = false;
            }
            else
            {
                abort = true;
                QUAVORIXMessageBox.Show("Unable to delete rows created by others operators", "Action aborted", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region Designer generated code

        /// <summary>
        /// Builds the layout, grid columns and event wiring. Each GridColumnData lookup query
        /// supplies the column's search list. The static PARAMETERS_ID query is replaced per cell
        /// by CustomRowCellEdit. The navigator shows only the custom export button, and the form's
        /// insert, delete, clean and search toolbar actions are disabled, so rows are added through
        /// the new-item row at the bottom of the view.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportSchedulingDefinitionsForm));
            this.grpServices = new GroupControl();
            this.grdServices = new DbGrid();
            this.vwServices = new GridView();
            this.chkShowAllUsers = new DbCheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpServices)).BeginInit();
            this.grpServices.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdServices)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwServices)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowAllUsers.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.chkShowAllUsers);
            this.pnlControls.Controls.Add(this.grpServices);
            this.pnlControls.Location = new System.Drawing.Point(0, 0);
            this.pnlControls.Size = new System.Drawing.Size(785, 546);
            // 
            // dbController
            // 
            this.dbController.MultipleSelection = false;
            this.dbController.AfterSetupControls += new SimpleEvent(this.dbController_AfterSetupControls);
            // 
            // grpServices
            // 
            this.grpServices.Controls.Add(this.grdServices);
            this.grpServices.Location = new System.Drawing.Point(12, 12);
            this.grpServices.Name = "grpServices";
            this.grpServices.Size = new System.Drawing.Size(761, 497);
            this.grpServices.TabIndex = 97;
            this.grpServices.Text = "Scheduling services";
            // 
            // grdServices
            // 
            this.grdServices.CanMerge = false;
            this.grdServices.ChildGrids = new DbGrid[0];
            this.grdServices.DbColumns.AddRange(new GridColumnData[] {
                new GridColumnData("RECIP_GROUP_ID", "Recipient", new string[] {
                        "SELECT report_ss_recip_groups.id, report_ss_recip_groups.code, report_ss_recip_groups.description",
                        "FROM report_ss_recip_groups",
                        "WHERE",
                        "ORDER BY report_ss_recip_groups.code"}, DbSearchMode.Like, null, "", new string[] {
                        "code",
                        "description"}, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default),
                new GridColumnData("SCHED_GROUP_ID", "Scheduling", new string[] {
                        "SELECT report_ss_sched_groups.id, report_ss_sched_groups.code, report_ss_sched_groups.description",
                        "FROM report_ss_sched_groups",
                        "WHERE",
                        "ORDER BY report_ss_sched_groups.code"}, DbSearchMode.Like, null, "", new string[] {
                        "code",
                        "description"}, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default),
                new GridColumnData("REPORT_NAME", "Report name", null, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Transparent, GridColumnFieldTypes.String, false, DbSortMode.Default),
                new GridColumnData("REPORT_TYPE", "Report type", null, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Transparent, GridColumnFieldTypes.String, false, DbSortMode.Default),
                new GridColumnData("PARAMETERS_ID", "Parameter Set", new string[] {
                        "SELECT ad_report_parameters.id, ad_report_parameters.description",
                        "FROM ad_report_parameters",
                        "WHERE",
                        "ORDER BY ad_report_parameters.description"}, DbSearchMode.Like, null, "", new string[] {
                        "description"}, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default),
                new GridColumnData("IS_FILTERED", "Additional filter shop", null, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Transparent, GridColumnFieldTypes.Bool, false, DbSortMode.Default),
                new GridColumnData("OPERATOR_ID", "Created by", new string[] {
                        "SELECT op.id, CAST(op.code AS VARCHAR(30))||\' \'||op.description",
                        "FROM operators op",
                        "!!VisibilityChildFilter",
                        "ORDER BY op.code"}, DbSearchMode.Like, null, "", new string[] {
                        "Code",
                        "Description"}, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default)});
            this.grdServices.DbController = this.dbController;
            this.grdServices.DbTableName = "REPORT_SCHEDULING_SERVICES";
            this.grdServices.Dock = DockStyle.Fill;
            this.grdServices.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdServices.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdServices.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdServices.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdServices.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdServices.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdServices.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdServices.EmbeddedNavigator.CustomButtons.AddRange(new NavigatorCustomButton[] {
                new NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdServices.Location = new System.Drawing.Point(2, 20);
            this.grdServices.MainView = this.vwServices;
            this.grdServices.Name = "grdServices";
            this.grdServices.Size = new System.Drawing.Size(757, 474);
            this.grdServices.TabIndex = 5;
            this.grdServices.UseEmbeddedNavigator = true;
            this.grdServices.ViewCollection.AddRange(new BaseView[] {
                this.vwServices});
            this.grdServices.BeforeDeleteRow += new DbGrid.BeforeDeleteRowDelegate(this.grdServices_BeforeDeleteRow);
            // 
            // vwServices
            // 
            this.vwServices.GridControl = this.grdServices;
            this.vwServices.Name = "vwServices";
            this.vwServices.OptionsCustomization.AllowFilter = false;
            this.vwServices.OptionsCustomization.AllowGroup = false;
            this.vwServices.OptionsMenu.EnableColumnMenu = false;
            this.vwServices.OptionsMenu.EnableFooterMenu = false;
            this.vwServices.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwServices.OptionsView.EnableAppearanceEvenRow = true;
            this.vwServices.OptionsView.EnableAppearanceOddRow = true;
            this.vwServices.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
            this.vwServices.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
            this.vwServices.OptionsView.ShowGroupPanel = false;
            this.vwServices.CustomRowCellEdit += new CustomRowCellEditEventHandler(this.vwServices_CustomRowCellEdit);
            this.vwServices.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.vwServices_ShowingEditor);
            this.vwServices.InitNewRow += new InitNewRowEventHandler(this.vwServices_InitNewRow);
            this.vwServices.CellValueChanging += new CellValueChangedEventHandler(this.vwServices_CellValueChanging);
            // 
            // chkShowAllUsers
            // 
            this.chkShowAllUsers.DbController = null;
            this.chkShowAllUsers.DbFieldName = null;
            this.chkShowAllUsers.Location = new System.Drawing.Point(14, 515);
            this.chkShowAllUsers.Name = "chkShowAllUsers";
            this.chkShowAllUsers.Properties.Caption = "Show all users scheduled services";
            this.chkShowAllUsers.Size = new System.Drawing.Size(400, 19);
            this.chkShowAllUsers.TabIndex = 98;
            this.chkShowAllUsers.CheckedChanged += new EventHandler(this.chkShowAllUsers_CheckedChanged);
            // 
            // ReportSchedulingDefinitionsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(785, 546);
            this.EnableToolbarClean = false;
            this.EnableToolbarDelete = false;
            this.EnableToolbarInsert = false;
            this.EnableToolbarSearch = false;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "Scheduling services";
            this.MinimumSize = new System.Drawing.Size(640, 517);
            this.Name = "ReportSchedulingDefinitionsForm";
            this.RibbonBigButton = true;
            this.RibbonButtonGroupName = "Report scheduling service";
            this.RibbonPageGroupName = "Report scheduling service";
            this.RibbonPageName = "Scheduler";
            this.RelativeRibbonPageName = "Scheduling";
            this.Text = "Report sched. services";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpServices)).EndInit();
            this.grpServices.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdServices)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwServices)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowAllUsers.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
