/*
 * Lets an operator set, for each customer field in CustomerAvailableFields.Fields, its order,
 * whether it is shown, whether searching on it is mandatory, its search mode and a linked search
 * field name, and persists these as CUSTOMER_SHOW_FIELDS records. On Load the form fills the
 * search-field-name combo, builds an in-memory table with one default row per available field and
 * binds the grid to it. The LoadExtraRecordData handler overlays stored values matched by field
 * identifier. SaveExtraRecordData writes every grid row back, inserting rows whose ID is still
 * negative and updating the rest. Choosing search mode 1 or 2 asks for confirmation and logs an
 * acceptance.
 */
using DevExpress.XtraEditors.Repository;
using System;
using System.Data;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Core.Debug;
using System.Windows.Forms;
using QUAVORIX.Utilities;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin
{
    public class CustomerSearchFieldsForm : FormBase
    {
        #region Private fields
        /// <summary>
        /// Source of temporary row IDs: each new row takes the current value and then decrements
        /// it, giving -1, -2 … -23 for the 23 fields. A negative ID means the row is not yet
        /// stored. The value is never reset, so a later refresh keeps going below the last one and
        /// the keys stay unique.
        /// </summary>
        private int newID = -1;
        /// <summary>
        /// Re-entrancy guard for RiImageComboColumnSearchMode_SelectedValueChanged; it is true only
        /// between the two assignments in that handler's No branch.
        /// </summary>
        private bool restoringSearchMode;
        /// <summary>
        /// Created in the Load handler. The save and load handlers reach its rows through the view,
        /// so before Load runs the view has no rows and both handlers do nothing.
        /// </summary>
        private DataTable memTable;
        #endregion

        #region Member controls
        protected RepositoryItemTextEdit riIntColumnEdit;
        protected RepositoryItemTextEdit riDecimalColumnEdit;
        private DevExpress.XtraGrid.GridControl grdFieldsToShow;
        private DevExpress.XtraGrid.Views.Grid.GridView vwFieldsToShow;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox riImageComboColumnSearchMode;
        #endregion

        #region Designer generated code
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer component container only on explicit disposal, then passes the
        /// call on to FormBase.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Creates the grid and its repository editors, registers them with the grid, and wires the
        /// dbController load and save events and the form Load event. It turns off column moving,
        /// filtering and grouping. This matters because the save and load handlers walk the view's
        /// rows, not the table's, and a filter or grouping would change which rows they reach.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomerSearchFieldsForm));
            grdFieldsToShow = new DevExpress.XtraGrid.GridControl();
            vwFieldsToShow = new DevExpress.XtraGrid.Views.Grid.GridView();
            riIntColumnEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            riDecimalColumnEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            riImageComboColumnSearchMode = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            riImageComboSearchFieldName = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            ((System.ComponentModel.ISupportInitialize)pnlControls).BeginInit();
            pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)grdFieldsToShow).BeginInit();
            ((System.ComponentModel.ISupportInitialize)vwFieldsToShow).BeginInit();
            ((System.ComponentModel.ISupportInitialize)riIntColumnEdit).BeginInit();
            ((System.ComponentModel.ISupportInitialize)riDecimalColumnEdit).BeginInit();
            ((System.ComponentModel.ISupportInitialize)riImageComboColumnSearchMode).BeginInit();
            ((System.ComponentModel.ISupportInitialize)riImageComboSearchFieldName).BeginInit();
            SuspendLayout();
            // 
            // pnlControls
            // 
            pnlControls.Controls.Add(grdFieldsToShow);
            pnlControls.Location = new System.Drawing.Point(0, 0);
            pnlControls.Size = new System.Drawing.Size(884, 562);
            // 
            // dbController
            // 
            dbController.LoadExtraRecordData += new RecordHandlingEvent(dbController_LoadExtraRecordData);
            dbController.SaveExtraRecordData += new RecordHandlingEvent(dbController_SaveExtraRecordData);
            // 
            // grdFieldsToShow
            // 
            grdFieldsToShow.Dock = System.Windows.Forms.DockStyle.Fill;
            grdFieldsToShow.Location = new System.Drawing.Point(2, 2);
            grdFieldsToShow.MainView = vwFieldsToShow;
            grdFieldsToShow.Name = "grdFieldsToShow";
            grdFieldsToShow.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { riIntColumnEdit, riDecimalColumnEdit, riImageComboColumnSearchMode, riImageComboSearchFieldName });
            grdFieldsToShow.Size = new System.Drawing.Size(880, 558);
            grdFieldsToShow.TabIndex = 1;
            grdFieldsToShow.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { vwFieldsToShow });
            // 
            // vwFieldsToShow
            // 
            vwFieldsToShow.GridControl = grdFieldsToShow;
            vwFieldsToShow.Name = "vwFieldsToShow";
            vwFieldsToShow.OptionsCustomization.AllowColumnMoving = false;
            vwFieldsToShow.OptionsCustomization.AllowFilter = false;
            vwFieldsToShow.OptionsCustomization.AllowGroup = false;
            vwFieldsToShow.OptionsDetail.AllowExpandEmptyDetails = true;
            vwFieldsToShow.OptionsDetail.AllowOnlyOneMasterRowExpanded = true;
            vwFieldsToShow.OptionsDetail.AllowZoomDetail = false;
            vwFieldsToShow.OptionsDetail.EnableDetailToolTip = true;
            vwFieldsToShow.OptionsDetail.ShowDetailTabs = false;
            vwFieldsToShow.OptionsView.EnableAppearanceEvenRow = true;
            vwFieldsToShow.OptionsView.EnableAppearanceOddRow = true;
            vwFieldsToShow.OptionsView.ShowGroupPanel = false;
            // 
            // riIntColumnEdit
            // 
            riIntColumnEdit.AutoHeight = false;
            riIntColumnEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            riIntColumnEdit.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            riIntColumnEdit.Name = "riIntColumnEdit";
            // 
            // riDecimalColumnEdit
            // 
            riDecimalColumnEdit.AutoHeight = false;
            riDecimalColumnEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            riDecimalColumnEdit.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            riDecimalColumnEdit.Name = "riDecimalColumnEdit";
            // 
            // riImageComboColumnSearchMode
            // 
            riImageComboColumnSearchMode.AutoHeight = false;
            riImageComboColumnSearchMode.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            riImageComboColumnSearchMode.Name = "riImageComboColumnSearchMode";
            riImageComboColumnSearchMode.SelectedValueChanged += RiImageComboColumnSearchMode_SelectedValueChanged;
            // 
            // riImageComboSearchFieldName
            // 
            riImageComboSearchFieldName.AutoHeight = false;
            riImageComboSearchFieldName.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            riImageComboSearchFieldName.Name = "riImageComboSearchFieldName";
            // 
            // CustomerSearchFieldsForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            ClientSize = new System.Drawing.Size(884, 562);
            EnableToolbarClean = false;
            EnableToolbarDelete = false;
            EnableToolbarInsert = false;
            EnableToolbarSearch = false;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            MenuText = "Search fields to show";
            Name = "CustomerSearchFieldsForm";
            RelativeItemTypeName = "CustomersForm";
            RibbonPageGroupName = "Customers";
            RibbonPageName = "Environment";
            Text = "Customer search fields to show";
            Load += CustomerSearchFieldsForm_Load;
            ((System.ComponentModel.ISupportInitialize)pnlControls).EndInit();
            pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)grdFieldsToShow).EndInit();
            ((System.ComponentModel.ISupportInitialize)vwFieldsToShow).EndInit();
            ((System.ComponentModel.ISupportInitialize)riIntColumnEdit).EndInit();
            ((System.ComponentModel.ISupportInitialize)riDecimalColumnEdit).EndInit();
            ((System.ComponentModel.ISupportInitialize)riImageComboColumnSearchMode).EndInit();
            ((System.ComponentModel.ISupportInitialize)riImageComboSearchFieldName).EndInit();
            ResumeLayout(false);
        }

        #endregion
        /// <summary>
        /// Created in InitializeComponent, filled by FillFieldNamesCombo and bound to the
        /// SEARCH_FIELD_NAME_ID column in the Load handler.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox riImageComboSearchFieldName;

        public CustomerSearchFieldsForm()
        {
            InitializeComponent();
            // Must run after InitializeComponent, which creates the editor. The item values are
            // the strings 0 to 3 so they match the string SEARCH_FIELD column, and -1 gives an
            // item no image.
            riImageComboColumnSearchMode.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] 
            {
                new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", "0", -1),
                new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Trl.T("Like"), "1", -1),
                new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Trl.T("Begin"), "2", -1),
                new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Trl.T("Exact"), "3", -1),
            });
        }

        /// <summary>
        /// Order matters here. The combo is filled and the table gets its rows before the grid is
        /// bound. The column lookups that follow rely on the view having created a column for each
        /// table column when the data source was set.
        /// </summary>
        private void CustomerSearchFieldsForm_Load(object sender, EventArgs e)
        {
            FillFieldNamesCombo();

            // Create a new DataSet object
            DataSet ds = new DataSet("FieldsToShowDataSet");

            //define the DataTable to which you want to add records
            memTable = new DataTable();
            // ID is the primary key, so every row needs a distinct ID; adding a duplicate would
            // throw, which the decrementing newID prevents.
            DataColumn dtId = memTable.Columns.Add("ID", typeof(int));
            memTable.Columns.Add("FIELD_ID", typeof(string));
            memTable.Columns.Add("ORDER_NUM", typeof(int));
            memTable.Columns.Add("FIELD_DESC", typeof(string));
            memTable.Columns.Add("FIELD_DESC_DISPLAY", typeof(string));
            memTable.Columns.Add("SHOW_FIELD", typeof(bool));
            // A string rather than an int, to match the string values of the search-mode items.
            memTable.Columns.Add("SEARCH_FIELD", typeof(string));
            memTable.Columns.Add("MANDATORY_SEARCH", typeof(bool));
            // Holds DBNull when no search field name is linked, which matches the None item of the
            // combo.
            memTable.Columns.Add("SEARCH_FIELD_NAME_ID", typeof(int));
            memTable.PrimaryKey = new DataColumn[] { dtId };

            PrepareGridData(memTable);

            // Add the dataTable
            ds.Tables.Add(memTable);

            // Add the grid
            vwFieldsToShow.GridControl.DataSource = memTable;
            // ID, FIELD_ID and FIELD_DESC stay in the table for saving and matching but are hidden
            // from the operator.
            vwFieldsToShow.Columns["ID"].Visible = false;
            vwFieldsToShow.Columns["FIELD_ID"].Visible = false;
            vwFieldsToShow.Columns["ORDER_NUM"].Caption = Trl.T("Order");
            vwFieldsToShow.Columns["FIELD_DESC"].Visible = false;
            vwFieldsToShow.Columns["FIELD_DESC_DISPLAY"].Caption = Trl.T("Field");
            // The field label is read-only and skipped by keyboard focus, because it comes from
            // the field list and not from the user.
            vwFieldsToShow.Columns["FIELD_DESC_DISPLAY"].OptionsColumn.AllowEdit = false;
            vwFieldsToShow.Columns["FIELD_DESC_DISPLAY"].OptionsColumn.AllowFocus = false;
            vwFieldsToShow.Columns["SHOW_FIELD"].Caption = Trl.T("Show");
            vwFieldsToShow.Columns["MANDATORY_SEARCH"].Caption = Trl.T("Mandatory Search");
            vwFieldsToShow.Columns["SEARCH_FIELD"].Caption = Trl.T("Search Mode");
            vwFieldsToShow.Columns["SEARCH_FIELD"].ColumnEdit = riImageComboColumnSearchMode;
            vwFieldsToShow.Columns["SEARCH_FIELD_NAME_ID"].Caption = Trl.T("Search field name");
            vwFieldsToShow.Columns["SEARCH_FIELD_NAME_ID"].ColumnEdit = riImageComboSearchFieldName;
        }

        private void FillFieldNamesCombo()
        {
            // The None item carries DBNull, the same value PrepareGridData and the load and save
            // handlers put in SEARCH_FIELD_NAME_ID when nothing is linked, so such rows display
            // None.
            DevExpress.XtraEditors.Controls.ImageComboBoxItem imageComboBoxItem = new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Trl.T("None"), System.DBNull.Value, -1);
            this.riImageComboSearchFieldName.Items.Add(imageComboBoxItem);
            // Each name comes from the current-language row, else the main-language row, else the
            // base description, through COALESCE, and items are sorted by that name. Items are
            // appended without clearing, so the method is meant to run once per form.
            foreach (DbDataRecord record in Globals.SelectTable(new SqlParser(@"SELECT csf.id AS ID, COALESCE(lcsf.description, lcsfm.description, csf.description) AS SEARCH_FIELD_NAME_DESCRIPTION FROM customer_search_fields csf LEFT JOIN lan_customer_search_fields lcsf ON (lcsf.field_name = 'DESCRIPTION' AND lcsf.language_id = !!CurrentLanguageID AND lcsf.parent_id = csf.id) LEFT JOIN lan_customer_search_fields lcsfm ON (lcsfm.field_name = 'DESCRIPTION' AND lcsfm.language_id = !!MainLanguageID AND lcsfm.parent_id = csf.id) WHERE 1 = 1 ORDER BY SEARCH_FIELD_NAME_DESCRIPTION").ToString()))
            {
                // The item value is the search field's id, which is the value SEARCH_FIELD_NAME_ID
                // holds for a linked row.
                imageComboBoxItem = new DevExpress.XtraEditors.Controls.ImageComboBoxItem(record["SEARCH_FIELD_NAME_DESCRIPTION"].ToString(), record["ID"], -1);
                this.riImageComboSearchFieldName.Items.Add(imageComboBoxItem);
            }
        }


        private void PrepareGridData(DataTable table)
        {
            // empty the rows (for a refresh)
            table.Rows.Clear();

            // Adds one row per available field in list order, each with defaults: order 0, not
            // shown, not mandatory, search mode 0 and no linked name.
            foreach (AvailableField obj in CustomerAvailableFields.Fields)
            {
                DataRow row = table.NewRow();
                row["ID"] = newID--;
                row["FIELD_ID"] = obj.FieldIdentifier;
                row["ORDER_NUM"] = 0;
                row["FIELD_DESC"] = obj.FieldDescription;
                row["FIELD_DESC_DISPLAY"] = obj.FieldDescriptiralvoTor;
                row["SHOW_FIELD"] = false;
                row["MANDATORY_SEARCH"] = false;
                row["SEARCH_FIELD"] = "0";
                row["SEARCH_FIELD_NAME_ID"] = System.DBNull.Value;
                table.Rows.Add(row);
            }
        }

        /// <summary>
        /// Walks the rows in view order. A row that still has a temporary negative ID becomes a new
        /// CUSTOMER_SHOW_FIELDS record. Any other row reloads its record by ID and overwrites the
        /// editable columns.
        /// </summary>
        private void dbController_SaveExtraRecordData(DbDataRecord record)
        {
            for (int i = 0; i < vwFieldsToShow.RowCount; i++)
            {
                DataRow row = vwFieldsToShow.GetDataRow(i);
                // A zero id is written as null, so 0 and no link are stored alike.
                if (SafeConvert.ToInt32(row["SEARCH_FIELD_NAME_ID"]) == 0)
                    row["SEARCH_FIELD_NAME_ID"] = DBNull.Value;
                if (SafeConvert.ToInt32(row["ID"]) < 0)
                {
                    DbDataRecord rec = new DbDataRecord("CUSTOMER_SHOW_FIELDS");          // insert a new record
                    // -1 is passed as the ID of the new record; the ID assigned by InsertRecord is
                    // read back afterwards.
                    rec["ID"] = -1;
                    rec["ORDER_NUM"] = row["ORDER_NUM"];
                    rec["FIELD_IDENTIFIER"] = row["FIELD_ID"];
                    rec["FIELD_DESCRIPTION"] = row["FIELD_DESC"];
                    rec["SHOW_FIELD"] = row["SHOW_FIELD"];
                    rec["MANDATORY_SEARCH"] = row["MANDATORY_SEARCH"];
                    rec["SEARCH_FIELD"] = row["SEARCH_FIELD"];
                    rec["SEARCH_FIELD_NAME_ID"] = row["SEARCH_FIELD_NAME_ID"];
                    Globals.InsertRecord(ref rec, true);
                    // Storing the assigned ID makes this row positive, so the next save updates
                    // the same record instead of inserting a duplicate.
                    row["ID"] = rec.ID;
                }
                else                                                    // update an existing record
                {
                    // FIELD_IDENTIFIER is not rewritten, since it is the key the load handler
                    // matches on. FIELD_DESCRIPTION is rewritten from the field list's English
                    // text, because the load handler does not copy the stored description into the
                    // row.
                    DbDataRecord rec = Globals.SelectRecord("CUSTOMER_SHOW_FIELDS", SafeConvert.ToInt32(row["ID"]));
                    rec["ORDER_NUM"] = row["ORDER_NUM"];
                    rec["SHOW_FIELD"] = row["SHOW_FIELD"];
                    rec["MANDATORY_SEARCH"] = row["MANDATORY_SEARCH"];
                    rec["FIELD_DESCRIPTION"] = row["FIELD_DESC"];
                    rec["SEARCH_FIELD"] = row["SEARCH_FIELD"];
                    rec["SEARCH_FIELD_NAME_ID"] = row["SEARCH_FIELD_NAME_ID"];
                    Globals.UpdateRecord(ref rec);
                }
            }
        }
        private void dbController_LoadExtraRecordData(DbDataRecord record)
        {
            // Reads every stored show-field row, ordered by order_num. Each row gets a description
            // for its linked search field, taken from the current language, then the main
            // language, then field_description.
            SqlParser qry = new SqlParser(@"SELECT csfts.*, COALESCE(lcsf.description, lcsfm.description, csf.field_description) AS SEARCH_FIELD_NAME_DESCRIPTION FROM customer_show_fields csfts LEFT JOIN customer_show_fields csf ON (csfts.search_field_name_id = csf.id) LEFT JOIN lan_customer_search_fields lcsf ON (lcsf.field_name = 'DESCRIPTION' AND lcsf.language_id = !!CurrentLanguageID AND lcsf.parent_id = csf.id) LEFT JOIN lan_customer_search_fields lcsfm ON (lcsfm.field_name = 'DESCRIPTION' AND lcsfm.language_id = !!MainLanguageID AND lcsfm.parent_id = csf.id) WHERE 1 = 1 ORDER BY csfts.order_num");
            DbDataTable tShowFields = Globals.SelectTable(qry.ToString());
            // Matching is on FIELD_IDENTIFIER, which holds the upper-cased identifier saved from
            // FIELD_ID. A row with no stored record keeps its negative ID and defaults, so the
            // next save inserts it.
            for (int i = 0; i < vwFieldsToShow.RowCount; i++)
            {
                DataRow row = vwFieldsToShow.GetDataRow(i);
                DbDataRecord rec = tShowFields.GetRecordByFieldValue("FIELD_IDENTIFIER", row["FIELD_ID"].ToString());
                if (rec != null)
                {
                    // Copying the stored ID makes the row positive, so the save handler updates it
                    // instead of inserting.
                    row["ID"] = rec.ID;
                    row["ORDER_NUM"] = SafeConvert.ToInt32(rec["ORDER_NUM"]);
                    row["SHOW_FIELD"] = SafeConvert.ToBoolean(rec["SHOW_FIELD"]);
                    row["MANDATORY_SEARCH"] = SafeConvert.ToBoolean(rec["MANDATORY_SEARCH"]);
                    row["SEARCH_FIELD"] = SafeConvert.ToString(rec["SEARCH_FIELD"]);
                    // A null stored link becomes DBNull so the combo shows None; any other value
                    // is converted to int.
                    if (rec["SEARCH_FIELD_NAME_ID"] == null)
                        row["SEARCH_FIELD_NAME_ID"] = DBNull.Value;
                    else
                        row["SEARCH_FIELD_NAME_ID"] = SafeConvert.ToInt32(rec["SEARCH_FIELD_NAME_ID"]);
                }
            }
        }

        /// <summary>
        /// Fires on every selection change in the editor. Declining the prompt restores the value
        /// the editor held before, and accepting writes one trace entry and one activity log entry.
        /// </summary>
        private void RiImageComboColumnSearchMode_SelectedValueChanged(object sender, EventArgs e)
        {
            // Setting EditValue further down raises this event again, so the flag check comes
            // first. Senders that are not ImageComboBoxEdit are ignored.
            if (restoringSearchMode || !(sender is DevExpress.XtraEditors.ImageComboBoxEdit item))
                return;

            // Modes 0 and 3 return at once; only modes 1 and 2 reach the question.
            if (item.EditValue.ToString() == "0" || item.EditValue.ToString() == "3")
            {
                // Above values are GDPR compliant, exit without checks
                return;
            }

            // The editor already holds the new value while the question is shown.
            var messageBoxResult = QUAVORIXMessageBox.Show(Trl.T("The selected parameter is not GDPR compliant.\nDo you want to continue anyway?"), Trl.T("GDPR compliancy"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);

            if (messageBoxResult == DialogResult.No)
            {
                // The restored value is not asked about again.
                restoringSearchMode = true;
                item.EditValue = item.OldEditValue;
                restoringSearchMode = false;
                return;
            }

            //When the customer accept to use a non compliant function, a log must be inserted.
            var logText = $"GDPR Warning ignored: Operator with code {Globals.Operator["code"]} configured the customer search field form to use a function not compliant with the GDPR regulamentation";
            // The text records the operator code from Globals.Operator. It is written as soon as
            // the user accepts, whether or not the grid is saved later.
            Trace.Trc(logText);
            ActivityLogManager.Log(DbActivityLog.ActivityTypes.Other, null, logText);
        }
    }
}
