/*
 * Shows tills with their shop and current plugin set in a grid, lets the user pick a new plugin
 * set per row, writes those choices to the tills table, and exports plugin set contents to Excel.
 * On load, PrepareComponents builds the till type and plugin set editors and the id-to-item map
 * _psetComboItems, then SelectData fills a DataTable whose newpset_id column holds each row's
 * pending choice as a PluginSetComboItem. The apply button and grid edits set that column; the
 * form's Update action checks licensing per till, runs one UPDATE per pending row and reloads,
 * while Undo only reloads. Export picks an inner or left join from the checkbox and passes the
 * query, translated headers and value converters to ExcelWriter.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using ConverterResult = QUAVORIX.Admin.ExcelWriter.ConverterResult;

namespace QUAVORIX.Admin
{
    public class PluginSetDistributionWizardForm : QUAVORIX.Admin.Components.FormBase
    {

        /// <summary>
        /// Maps the integer till_type stored in each row to a translated label in the grid; built
        /// in PrepareComponents and attached to the till_type column.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox _riTillType;

        private const string ExportSheetName = "QUAVORIX plugin sets export";
        /// <summary>
        /// Each header lines up with the column at the same position in ExportSqlQuery, 13 headers
        /// for 13 selected columns, so adding or reordering a column means changing both.
        /// </summary>
        private readonly string[] HeaderNamesForFileExport = { "Plugin set code",
                                                                "Plugin set description",
                                                                "Shop code",
                                                                "Shop description",
                                                                "Till code",
                                                                "Till description",
                                                                "Till type",
                                                                "Plugin name",
                                                                "Plugin description",
                                                                "Plugin enabled",
                                                                "Function name",
                                                                "Function description",
                                                                "Function enabled"};
        /// <summary>
        /// Each {0} is filled by BuildSql with "LEFT" or nothing. Both enabled columns default to
        /// enabled: plugin_enabled falls back to 1 when the plugin row has no value, and
        /// function_enabled falls back to the plugin's value and then to 1. For example, a plugin
        /// with enabled 0 and a function row with no enabled value gives function_enabled '0'. A
        /// plugin with no functions still yields one row, with empty function fields, because of
        /// the LEFT JOIN on pluginset_functions.
        /// </summary>
        private const string ExportSqlQuery = @"SELECT  pset.code AS pset_code, 
                                                    pset.description AS pset_desc, 
                                                    s.code AS shop_code,
                                                    s.description AS shop_desc,
                                                    t.code AS till_code,
                                                    t.description AS till_description,
                                                    t.till_type AS till_type,
                                                    psetpl.plugin_name AS plugin_name,
                                                    psetpl.plugin_description AS plugin_description,
                                                    COALESCE(psetpl.enabled, 1) AS plugin_enabled,
                                                    psetf.function_name AS function_name, 
                                                    psetf.function_description AS function_description,
                                                    CAST(COALESCE(psetf.enabled, COALESCE(psetpl.enabled, 1)) AS CHAR) AS function_enabled
                                            FROM tills t
                                              JOIN shops s ON s.id = t.shop_id
                                              {0} JOIN plugin_sets pset ON pset.id = t.plugin_set_id
                                              {0} JOIN pluginset_plugins psetpl ON psetpl.plugin_set_id = pset.id
                                              LEFT JOIN pluginset_functions psetf ON psetf.pluginset_plugin_id = psetpl.id
                                            ORDER BY pset.code, s.code, t.code, psetpl.plugin_name, psetf.function_name";
        /// <summary>
        /// Each converter returns the field as plain text with a false flag when the field is not
        /// one it handles, and returns a converted value with true when it is.
        /// </summary>
        private readonly Func<DbDataRecord, string, ConverterResult>[] ConvertersForExport =
        {
            (dbDataRecord, fieldName) => TryConvertTillType(dbDataRecord, fieldName),
            (dbDataRecord, fieldName) => TryConvertBooleanType(dbDataRecord, fieldName),
        };

        public PluginSetDistributionWizardForm()
        {
            // InitializeComponent also wires the Load, BeforeActionUndo and BeforeActionUpdate
            // handlers below.
            InitializeComponent(); 
        }

        private void PluginSetDistributionWizardForm_Load(object sender, EventArgs e)
        {
            // PrepareComponents must run first so that the till_type and newpset_id columns
            // already have their editors when SelectData binds the table.
            PrepareComponents();
            SelectData();
        }

        /// <summary>
        /// Stored directly in the newpset_id cells; ToString returns Description so the grid and
        /// combo show the text, while ID carries the plugin set id, or -1 for "No plugin set".
        /// </summary>
        public class PluginSetComboItem
        {
            public int ID;
            public string Description;

            public PluginSetComboItem(int id, string description)
            {
                ID = id;
                Description = description;
            }

            public override string ToString()
            {
                return Description;
            }
        }

        /// <summary>
        /// Keyed by plugin set id, with -1 for "No plugin set"; btnApplyPluginSet_Click looks up
        /// items here so cells share the same instances as the grid combo. Dictionary.Add throws on
        /// a duplicate key, so PrepareComponents must run only once per form.
        /// </summary>
        Dictionary<int, PluginSetComboItem> _psetComboItems = new Dictionary<int, PluginSetComboItem>();

        private void PrepareComponents()
        {
            _riTillType = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            _riTillType.Name = "riTillType";
            _riTillType.Items.Add(new ImageComboBoxItem(Trl.T(""), (int)DbTill.Types.POS));
            _riTillType.Items.Add(new ImageComboBoxItem(Trl.T("Handheld"), (int)DbTill.Types.Handheld));
            _riTillType.Items.Add(new ImageComboBoxItem(Trl.T("Card Loader"), (int)DbTill.Types.CardLoader));
            _riTillType.Items.Add(new ImageComboBoxItem(Trl.T("Kitchen Monitor"), (int)DbTill.Types.KitchenMonitor));
            _riTillType.Items.Add(new ImageComboBoxItem(Trl.T("Vending Machine"), (int)DbTill.Types.RestApiClient));
            _riTillType.Items.Add(new ImageComboBoxItem(Trl.T("Info Terminal"), (int)DbTill.Types.InfoTerminal));
            _riTillType.Items.Add(new ImageComboBoxItem(Trl.T("Virtual Till"), (int)DbTill.Types.VirtualTill));
            _riTillType.Items.Add(new ImageComboBoxItem(Trl.T("") + " " + Trl.T("(OLD)"), (int)DbTill.Types.POS_Old));
            _riTillType.Items.Add(new ImageComboBoxItem(Trl.T("Handheld") + " " + Trl.T("(OLD)"), (int)DbTill.Types.Handheld_Old));
            vwPluginSets.GridControl.RepositoryItems.Add(_riTillType);

            vwPluginSets.Columns["till_type"].ColumnEdit = _riTillType;

            // Each descr is the plugin set code followed by a space and its description, giving
            // the text shown in the newpset_id dropdown.
            DataTable dataTable = Globals.SelectDataTable("SELECT id, CAST(code AS VARCHAR(30))||' '||description AS descr FROM plugin_sets WHERE 1=1 ORDER BY code");

            RepositoryItemComboBox ricb = new RepositoryItemComboBox();

            ricb.Items.Clear();
            // The -1 entry is added first so it appears at the top of the dropdown and gives
            // Update a way to clear a till's plugin set.
            var po = new PluginSetComboItem(-1, Trl.T("No plugin set"));
            _psetComboItems.Add(po.ID, po);
            ricb.Items.Add(po);
            foreach (DataRow row in dataTable.Rows)
            {
                po = new PluginSetComboItem(SafeConvert.ToInt32(row["id"]), row["descr"].ToString());
                _psetComboItems.Add(po.ID, po);
                ricb.Items.Add(po);
            }

            vwPluginSets.GridControl.RepositoryItems.Add(ricb);

            vwPluginSets.Columns["newpset_id"].ColumnEdit = ricb;

            // An empty selection in cbPluginSet reads back as DbValue 0, which
            // btnApplyPluginSet_Click turns into the -1 entry.
            cbPluginSet.Nullable = true;
            cbPluginSet.NullDescription = Trl.T("No plugin set");
            cbPluginSet.FillComboBox();
        }

        /// <summary>
        /// Rebuilds the grid's table from the database, which throws away any pending newpset_id
        /// choices. The Admin.PM hook gets the empty table and the query by ref and may add columns
        /// or rewrite the SQL. Rows are copied by column name, so every column the query returns
        /// must exist in dt, or the DataRow indexer throws.
        /// </summary>
        private void SelectData()
        {
            System.Data.DataTable dt = new System.Data.DataTable();
            dt.Columns.Add("till_id", typeof(int));
            dt.Columns.Add("shop_code", typeof(string));
            dt.Columns.Add("shop_desc", typeof(string));
            dt.Columns.Add("till_code", typeof(string));
            dt.Columns.Add("till_desc", typeof(string));
            dt.Columns.Add("till_type", typeof(int));
            dt.Columns.Add("pset_id", typeof(int));
            dt.Columns.Add("pset_code", typeof(string));
            dt.Columns.Add("pset_desc", typeof(string));
            // Left empty (DBNull) for every loaded row; a value here means a change waiting for
            // Update.
            dt.Columns.Add("newpset_id", typeof(PluginSetComboItem));
            // The LEFT JOIN keeps tills with no plugin set, which appear with empty pset columns.
            string sql = "SELECT t.id AS till_id, s.code AS shop_code, s.description AS shop_desc, t.code AS till_code, t.description AS till_desc, t.till_type AS till_type, p.id AS pset_id, p.code AS pset_code, p.description AS pset_desc FROM shops s, tills t LEFT JOIN plugin_sets p ON p.id = t.plugin_set_id WHERE s.id = t.shop_id ORDER BY s.code, t.code";
            
            Admin.PM.PluginSetWizardSelectData(dt, ref sql);

            System.Data.DataTable tillsTable = Globals.SelectDataTable(sql);
            foreach (System.Data.DataRow tillRow in tillsTable.Rows)
            {
                System.Data.DataRow dtrow = dt.NewRow();
                foreach (System.Data.DataColumn dtcol in tillsTable.Columns)
                {
                    dtrow[dtcol.ColumnName] = tillRow[dtcol.ColumnName];
                }
                dt.Rows.Add(dtrow);
            }

            // Rebinding replaces the previous table, so edits made before this call are lost.
            grdPluginSets.DataSource = dt;
            vwPluginSets.BestFitColumns();
        }

        private void btnApplyPluginSet_Click(object sender, EventArgs e)
        {
            // The id must be one loaded into _psetComboItems by PrepareComponents, since the
            // lookup below uses the indexer.
            int psetId = SafeConvert.ToInt32(cbPluginSet.DbValue);
            if (psetId == 0) psetId = -1; // selecting empty
            PluginSetComboItem po = _psetComboItems[psetId];
            // DataRowCount and GetDataRow use the view's row handles, so only rows passing the
            // current auto-filter get the choice, as the button caption says.
            for (int i = 0; i < vwPluginSets.DataRowCount; i++)
            {
                vwPluginSets.GetDataRow(i)["newpset_id"] = po;
            }
        }

        private void vwPluginSets_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            DataRow dr = vwPluginSets.GetDataRow(e.RowHandle);
            if (dr == null) return;
            // Fills the cell bounds gold whenever the row has a pending plugin set choice, marking
            // rows that Update will write.
            if ((dr["newpset_id"] != null) && (dr["newpset_id"] != System.DBNull.Value))
            {
                e.Graphics.FillRectangle(Brushes.Gold, e.Bounds);
            }
        }

        private bool PluginSetDistributionWizardForm_BeforeActionUndo()
        {
            // Undo only reloads from the database, discarding all pending choices.
            SelectData();
            return true;
        }

        private bool PluginSetDistributionWizardForm_BeforeActionUpdate()
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                // Pushes a dropdown value still open in the editor into the DataTable so the loop
                // below sees it.
                vwPluginSets.CloseEditor();
                vwPluginSets.UpdateCurrentRow();
                bool errorOccured = false;
                DataTable dt = (grdPluginSets.DataSource as DataTable);
                if (dt != null)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        int tillId = SafeConvert.ToInt32(dr["till_id"]);
                        PluginSetComboItem dropDownItem = (dr["newpset_id"] as PluginSetComboItem);
                        // Only rows with a pending choice are written. An ID of -1 clears the
                        // till's plugin set; positive IDs assign one.
                        if ((tillId > 0) && (dropDownItem != null) && (dropDownItem.ID != 0))
                        {
                            // Check if this till or the plugin set are licensed
                            int oldPluginSetId = -1;
                            int newPluginSetId = -1;
                            // -1 stands for "no plugin set" on both sides of the license check;
                            // for example a till with pset_id 0 or DBNull moving to plugin set 7
                            // is checked as -1 to 7.
                            if (SafeConvert.ToInt32(dr["pset_id"]) > 0)
                                oldPluginSetId = SafeConvert.ToInt32(dr["pset_id"]);
                            if (dropDownItem.ID > 0)
                                newPluginSetId = dropDownItem.ID;

                            if (!PluginSetLicenseChecker.CheckLicensedPluginsForTill(new List<int>() { tillId }, oldPluginSetId, newPluginSetId, false, out string tillPluginSetCheckMessage))
                            {
                                Cursor = Cursors.Default;
                                QUAVORIXMessageBox.Show(tillPluginSetCheckMessage, Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                errorOccured = true;
                                // Stops at the first till that fails; tills already written in
                                // this loop stay written, and SelectData is skipped so the
                                // remaining rows keep their pending choices on screen.
                                break;
                            }

                            // For example ID -1 and till 12 give "UPDATE tills SET plugin_set_id =
                            // NULL WHERE id = 12", and ID 7 gives "plugin_set_id = 7".
                            string psetId = dropDownItem.ID == -1 ? "NULL" : dropDownItem.ID.ToString();
                            string sql = string.Format("UPDATE tills SET plugin_set_id = {0} WHERE id = {1}", psetId, tillId);
                            Globals.Server.ExecuteSql(Globals.DbAlias, sql);
                            // Clearing the cell marks this row as done, so rows written before a
                            // later failure are not written again on the next Update.
                            dr["newpset_id"] = null;
                        }
                    }
                }
                if (!errorOccured)
                {
                    SelectData();
                }
                // Returns true even after a license failure; the failure is reported only through
                // the message box.
                return true;
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// With isLeftJoinType true both placeholder joins become LEFT JOIN, so tills without a
        /// plugin set, and plugin sets without plugins, still produce rows; with false they become
        /// plain inner joins and such rows drop out.
        /// </summary>
        private string BuildSql(string sql, bool isLeftJoinType)
        {
            string query = string.Format(sql, isLeftJoinType ? "LEFT" : string.Empty);
            // The hook receives the checkbox state directly and may rewrite the query after the
            // join type is set.
            Admin.PM.PluginSetWizardSelectDataForExport(chkIncludeTillsNoPset.Checked, ref query);
            return query;
        }

        #region Export
        /// <summary>
        /// Headers are translated first, then the Admin.PM hook may change the collection, so it
        /// sees the translated text.
        /// </summary>
        private static System.Collections.Specialized.StringCollection GetHeaderNamesForExport(string[] headerNames)
        {
            System.Collections.Specialized.StringCollection retValue = new System.Collections.Specialized.StringCollection();
            retValue.AddRange(headerNames.Select(headerName => Trl.T(headerName)).ToArray());
            Admin.PM.PluginSetWizardCustomizeExcelHeaders(retValue);
            return retValue;
        }

        private void BtnExcelExport_Click(object sender, System.EventArgs e)
        {
            // Nothing is queried or written when the save dialog is cancelled.
            if (sfdExcelExport.ShowDialog() != DialogResult.OK) return;

            try
            {
                // The checkbox decides the join type, so "Include tills with no plugin set" is
                // what turns the joins into LEFT JOINs.
                ExcelWriter.ExportDataSet(BuildSql(ExportSqlQuery, chkIncludeTillsNoPset.Checked), sfdExcelExport.FileName,
                    GetHeaderNamesForExport(HeaderNamesForFileExport), ExportSheetName, ConvertersForExport);

                QUAVORIXMessageBox.Show(Trl.T("Operation complete"), Trl.T("Information"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
            catch (System.Exception ex)
            {
                // Any exception from building the query or writing the file is shown to the user
                // and not rethrown.
                QUAVORIXMessageBox.Show(Trl.T("Error while exporting:\n{0}", ex.Message), Trl.T("Error"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        private static ConverterResult TryConvertTillType(DbDataRecord record, string fieldName)
        {
            // The name match ignores case; the stored integer is cast to DbTill.Types and shown as
            // its translated enum name.
            if (fieldName.ToLower() != "till_type")
            {
                return new ConverterResult(record[fieldName].ToString(), false);
            }

            return new ConverterResult(Trl.TrlEnum((DbTill.Types)SafeConvert.ToInt32(record[fieldName])), true);
        }

        private static ConverterResult TryConvertBooleanType(DbDataRecord record, string fieldName)
        {
            // Matches every field whose name contains "enabled" in any case, which in
            // ExportSqlQuery means plugin_enabled and function_enabled.
            if (!fieldName.ToLower().Contains("enabled"))
            {
                return new ConverterResult(record[fieldName].ToString(), false);
            }

            return new ConverterResult(SafeConvert.ToBoolean(record[fieldName]).ToString(), true);
        }
        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        public DevExpress.XtraGrid.GridControl grdPluginSets;
        /// <summary>
        /// Auto-filter row is on, so the rows it shows decide which rows btnApplyPluginSet_Click
        /// changes.
        /// </summary>
        public DevExpress.XtraGrid.Views.Grid.GridView vwPluginSets;
        protected DevExpress.XtraGrid.Columns.GridColumn colShopCode;
        protected DevExpress.XtraGrid.Columns.GridColumn colShopDescription;
        protected DevExpress.XtraGrid.Columns.GridColumn colTillCode;
        protected DevExpress.XtraGrid.Columns.GridColumn colTillDescription;
        protected DevExpress.XtraGrid.Columns.GridColumn colTillType;
        protected DevExpress.XtraGrid.Columns.GridColumn colPluginSetCode;
        protected DevExpress.XtraGrid.Columns.GridColumn colPluginSetDescription;
        protected DevExpress.XtraGrid.Columns.GridColumn colNewPluginSet;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblPluginSet;
        /// <summary>
        /// Filled from its ComboFillSql; its DbValue is the plugin set id that
        /// btnApplyPluginSet_Click copies to the visible rows.
        /// </summary>
        protected QUAVORIX.Admin.Components.DbComboBox cbPluginSet;
        protected DevExpress.XtraEditors.GroupControl grpApplyPluginSet;
        protected DevExpress.XtraEditors.SimpleButton btnApplyPluginSet;
        protected DevExpress.XtraGrid.Columns.GridColumn colTillID;
        protected DevExpress.XtraEditors.PanelControl pnlBottom;
        protected DevExpress.XtraEditors.GroupControl grpExcelExport;
        protected DevExpress.XtraEditors.SimpleButton btnExcelExport;
        protected DevExpress.XtraGrid.Columns.GridColumn colPluginSetID;
        /// <summary>
        /// Read by both BtnExcelExport_Click and BuildSql; it affects only the export, not the
        /// grid.
        /// </summary>
        protected DevExpress.XtraEditors.CheckEdit chkIncludeTillsNoPset;

        protected DevExpress.XtraEditors.XtraSaveFileDialog sfdExcelExport;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes components, which owns sfdExcelExport, before the base form cleans up.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PluginSetDistributionWizardForm));
            this.grdPluginSets = new DevExpress.XtraGrid.GridControl();
            this.vwPluginSets = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colTillID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colShopCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colShopDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTillCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTillDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTillType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPluginSetID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPluginSetCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPluginSetDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNewPluginSet = new DevExpress.XtraGrid.Columns.GridColumn();
            this.lblPluginSet = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbPluginSet = new QUAVORIX.Admin.Components.DbComboBox();
            this.grpApplyPluginSet = new DevExpress.XtraEditors.GroupControl();
            this.btnApplyPluginSet = new DevExpress.XtraEditors.SimpleButton();
            this.pnlBottom = new DevExpress.XtraEditors.PanelControl();
            this.grpExcelExport = new DevExpress.XtraEditors.GroupControl();
            this.chkIncludeTillsNoPset = new DevExpress.XtraEditors.CheckEdit();
            this.btnExcelExport = new DevExpress.XtraEditors.SimpleButton();
            this.sfdExcelExport = new DevExpress.XtraEditors.XtraSaveFileDialog(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdPluginSets)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwPluginSets)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPluginSet.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpApplyPluginSet)).BeginInit();
            this.grpApplyPluginSet.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBottom)).BeginInit();
            this.pnlBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpExcelExport)).BeginInit();
            this.grpExcelExport.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeTillsNoPset.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.pnlBottom);
            this.pnlControls.Controls.Add(this.grdPluginSets);
            this.pnlControls.Location = new System.Drawing.Point(0, 0);
            this.pnlControls.Size = new System.Drawing.Size(974, 601);
            // 
            // grdPluginSets
            // 
            this.grdPluginSets.Dock = System.Windows.Forms.DockStyle.Top;
            this.grdPluginSets.Location = new System.Drawing.Point(2, 2);
            this.grdPluginSets.MainView = this.vwPluginSets;
            this.grdPluginSets.Name = "grdPluginSets";
            this.grdPluginSets.Size = new System.Drawing.Size(970, 511);
            this.grdPluginSets.TabIndex = 9;
            this.grdPluginSets.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwPluginSets});
            // 
            // vwPluginSets
            // 
            this.vwPluginSets.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colTillID,
            this.colShopCode,
            this.colShopDescription,
            this.colTillCode,
            this.colTillDescription,
            this.colTillType,
            this.colPluginSetID,
            this.colPluginSetCode,
            this.colPluginSetDescription,
            this.colNewPluginSet});
            this.vwPluginSets.GridControl = this.grdPluginSets;
            this.vwPluginSets.Name = "vwPluginSets";
            this.vwPluginSets.OptionsMenu.EnableFooterMenu = false;
            this.vwPluginSets.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwPluginSets.OptionsView.EnableAppearanceEvenRow = true;
            this.vwPluginSets.OptionsView.EnableAppearanceOddRow = true;
            this.vwPluginSets.OptionsView.ShowAutoFilterRow = true;
            this.vwPluginSets.OptionsView.ShowGroupPanel = false;
            this.vwPluginSets.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.vwPluginSets_CustomDrawCell);
            // 
            // colTillID
            // 
            this.colTillID.Caption = "Till ID";
            this.colTillID.Name = "colTillID";
            this.colTillID.OptionsColumn.AllowEdit = false;
            // 
            // colShopCode
            // 
            this.colShopCode.Caption = "Shop code";
            this.colShopCode.FieldName = "shop_code";
            this.colShopCode.Name = "colShopCode";
            this.colShopCode.OptionsColumn.AllowEdit = false;
            this.colShopCode.Visible = true;
            this.colShopCode.VisibleIndex = 0;
            // 
            // colShopDescription
            // 
            this.colShopDescription.Caption = "Shop description";
            this.colShopDescription.FieldName = "shop_desc";
            this.colShopDescription.Name = "colShopDescription";
            this.colShopDescription.OptionsColumn.AllowEdit = false;
            this.colShopDescription.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Contains;
            this.colShopDescription.Visible = true;
            this.colShopDescription.VisibleIndex = 1;
            // 
            // colTillCode
            // 
            this.colTillCode.Caption = "Till code";
            this.colTillCode.FieldName = "till_code";
            this.colTillCode.Name = "colTillCode";
            this.colTillCode.OptionsColumn.AllowEdit = false;
            this.colTillCode.Visible = true;
            this.colTillCode.VisibleIndex = 2;
            // 
            // colTillDescription
            // 
            this.colTillDescription.Caption = "Till description";
            this.colTillDescription.FieldName = "till_desc";
            this.colTillDescription.Name = "colTillDescription";
            this.colTillDescription.OptionsColumn.AllowEdit = false;
            this.colTillDescription.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Contains;
            this.colTillDescription.Visible = true;
            this.colTillDescription.VisibleIndex = 3;
            // 
            // colTillType
            // 
            this.colTillType.Caption = "Till type";
            this.colTillType.FieldName = "till_type";
            this.colTillType.Name = "colTillType";
            this.colTillType.OptionsColumn.AllowEdit = false;
            this.colTillType.OptionsFilter.FilterPopupMode = DevExpress.XtraGrid.Columns.FilterPopupMode.CheckedList;
            this.colTillType.Visible = true;
            this.colTillType.VisibleIndex = 4;
            // 
            // colPluginSetID
            // 
            this.colPluginSetID.Caption = "gridColumn1";
            this.colPluginSetID.FieldName = "pset_id";
            this.colPluginSetID.Name = "colPluginSetID";
            // 
            // colPluginSetCode
            // 
            this.colPluginSetCode.Caption = "Plugin set code";
            this.colPluginSetCode.FieldName = "pset_code";
            this.colPluginSetCode.Name = "colPluginSetCode";
            this.colPluginSetCode.OptionsColumn.AllowEdit = false;
            this.colPluginSetCode.Visible = true;
            this.colPluginSetCode.VisibleIndex = 5;
            // 
            // colPluginSetDescription
            // 
            this.colPluginSetDescription.Caption = "Plugin set description";
            this.colPluginSetDescription.FieldName = "pset_desc";
            this.colPluginSetDescription.Name = "colPluginSetDescription";
            this.colPluginSetDescription.OptionsColumn.AllowEdit = false;
            this.colPluginSetDescription.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Contains;
            this.colPluginSetDescription.Visible = true;
            this.colPluginSetDescription.VisibleIndex = 6;
            // 
            // colNewPluginSet
            // 
            this.colNewPluginSet.Caption = "New plugin set";
            this.colNewPluginSet.FieldName = "newpset_id";
            this.colNewPluginSet.Name = "colNewPluginSet";
            this.colNewPluginSet.OptionsFilter.FilterPopupMode = DevExpress.XtraGrid.Columns.FilterPopupMode.CheckedList;
            this.colNewPluginSet.Visible = true;
            this.colNewPluginSet.VisibleIndex = 7;
            // 
            // lblPluginSet
            // 
            this.lblPluginSet.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblPluginSet.Appearance.Options.UseBackColor = true;
            this.lblPluginSet.Appearance.Options.UseTextOptions = true;
            this.lblPluginSet.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblPluginSet.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblPluginSet.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblPluginSet.Location = new System.Drawing.Point(14, 29);
            this.lblPluginSet.Name = "lblPluginSet";
            this.lblPluginSet.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblPluginSet.Size = new System.Drawing.Size(114, 34);
            this.lblPluginSet.TabIndex = 32;
            this.lblPluginSet.Text = "Plugin set";
            this.lblPluginSet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbPluginSet
            // 
            this.cbPluginSet.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbPluginSet.ComboFillSql = new string[] {
        "SELECT ps.id, ps.code||\' \'||ps.description ",
        "FROM plugin_sets ps",
        "WHERE 1=1",
        "ORDER BY ps.code"};
            this.cbPluginSet.DbController = null;
            this.cbPluginSet.DbFieldName = "";
            this.cbPluginSet.LabelControl = this.lblPluginSet;
            this.cbPluginSet.Location = new System.Drawing.Point(140, 36);
            this.cbPluginSet.Name = "cbPluginSet";
            this.cbPluginSet.NullDescription = "No plugin set";
            this.cbPluginSet.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbPluginSet.Properties.PopupSizeable = true;
            this.cbPluginSet.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbPluginSet.Size = new System.Drawing.Size(285, 20);
            this.cbPluginSet.TabIndex = 33;
            // 
            // grpApplyPluginSet
            // 
            this.grpApplyPluginSet.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpApplyPluginSet.Controls.Add(this.btnApplyPluginSet);
            this.grpApplyPluginSet.Controls.Add(this.cbPluginSet);
            this.grpApplyPluginSet.Controls.Add(this.lblPluginSet);
            this.grpApplyPluginSet.Location = new System.Drawing.Point(10, 3);
            this.grpApplyPluginSet.Name = "grpApplyPluginSet";
            this.grpApplyPluginSet.Size = new System.Drawing.Size(598, 70);
            this.grpApplyPluginSet.TabIndex = 34;
            this.grpApplyPluginSet.Text = "Apply plugin set";
            // 
            // btnApplyPluginSet
            // 
            this.btnApplyPluginSet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnApplyPluginSet.Location = new System.Drawing.Point(431, 29);
            this.btnApplyPluginSet.Name = "btnApplyPluginSet";
            this.btnApplyPluginSet.Size = new System.Drawing.Size(161, 35);
            this.btnApplyPluginSet.TabIndex = 34;
            this.btnApplyPluginSet.Text = "Apply to visible rows";
            this.btnApplyPluginSet.Click += new System.EventHandler(this.btnApplyPluginSet_Click);
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.grpExcelExport);
            this.pnlBottom.Controls.Add(this.grpApplyPluginSet);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(2, 516);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(970, 83);
            this.pnlBottom.TabIndex = 35;
            // 
            // grpExcelExport
            // 
            this.grpExcelExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.grpExcelExport.Controls.Add(this.chkIncludeTillsNoPset);
            this.grpExcelExport.Controls.Add(this.btnExcelExport);
            this.grpExcelExport.Location = new System.Drawing.Point(609, 3);
            this.grpExcelExport.Name = "grpExcelExport";
            this.grpExcelExport.Size = new System.Drawing.Size(351, 70);
            this.grpExcelExport.TabIndex = 35;
            this.grpExcelExport.Text = "Export to excel";
            // 
            // chkIncludeTillsNoPset
            // 
            this.chkIncludeTillsNoPset.Location = new System.Drawing.Point(5, 26);
            this.chkIncludeTillsNoPset.Name = "chkIncludeTillsNoPset";
            this.chkIncludeTillsNoPset.Properties.AutoHeight = false;
            this.chkIncludeTillsNoPset.Properties.Caption = "Include tills with no plugin set";
            this.chkIncludeTillsNoPset.Size = new System.Drawing.Size(215, 39);
            this.chkIncludeTillsNoPset.TabIndex = 36;
            // 
            // btnExcelExport
            // 
            this.btnExcelExport.Location = new System.Drawing.Point(220, 29);
            this.btnExcelExport.Name = "btnExcelExport";
            this.btnExcelExport.Size = new System.Drawing.Size(126, 35);
            this.btnExcelExport.TabIndex = 35;
            this.btnExcelExport.Text = "Export all data";
            this.btnExcelExport.Click += new System.EventHandler(this.BtnExcelExport_Click);
            // 
            // sfdExcelExport
            // 
            this.sfdExcelExport.DefaultExt = "*.xlsx";
            this.sfdExcelExport.Filter = "Excel files|*.xlsx|All files|*.*";
            this.sfdExcelExport.Title = "Export to Excel";
            // 
            // PluginSetDistributionWizardForm
            // 
            this.AutoResize = false;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(974, 601);
            this.EnableToolbarClean = false;
            this.EnableToolbarDelete = false;
            this.EnableToolbarInsert = false;
            this.EnableToolbarSearch = false;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "Plugin Set Distribution";
            this.Name = "PluginSetDistributionWizardForm";
            this.RibbonPageGroupName = "Tools";
            this.RibbonPageName = "System";
            this.Text = "Plugin Sets Distribution Wizard";
            this.BeforeActionUndo += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.PluginSetDistributionWizardForm_BeforeActionUndo);
            this.BeforeActionUpdate += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.PluginSetDistributionWizardForm_BeforeActionUpdate);
            this.Load += new System.EventHandler(this.PluginSetDistributionWizardForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdPluginSets)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwPluginSets)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPluginSet.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpApplyPluginSet)).EndInit();
            this.grpApplyPluginSet.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlBottom)).EndInit();
            this.pnlBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpExcelExport)).EndInit();
            this.grpExcelExport.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeTillsNoPset.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
