/*
 * Runs an editor for custom attribute categories, where dbController binds the header fields to
 * CUSTOM_ATTR_CATEGORIES and the grid to the CUSTOM_ATTRIBUTES rows linked by CATEGORY_ID.
 * Attributes of the List type keep their values in CUSTOM_ATTR_LIST_VALUES. On load, save and undo
 * the form queries those values, caches them per attribute and shows them comma-joined in the
 * ATTRIBUTE_VALUE cell. Editing a List cell opens a modal multilingual dialog and then commits and
 * saves the record at once. ShowingEditor limits which cells may open, CellValueChanged records
 * column errors on the DataRow, and CheckUserInput reads those errors to block saving.
 */
using DevExpress.Utils.Extensions;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData;
using QUAVORIX.Utilities;
using System.Reflection;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// Summary description for CustomAttributesForm.
    /// </summary>
    public class CustomAttributesForm : QUAVORIX.Admin.Components.FormBase
    {
        #region Fields

        /// <summary>
        /// Prefix for the names of per-type repository items. A full name is this prefix plus a
        /// GridColumnFieldTypes name, e.g. "CustomAttributeTypeList". CustomRowCellEdit looks items
        /// up by that same composed key, so both places must build it the same way.
        /// </summary>
        protected const string ColumnEditBaseName = "CustomAttributeType";

        // Main parameters group
        protected DevExpress.XtraTab.XtraTabControl tabControl;
        protected DevExpress.XtraTab.XtraTabPage tabMainParameters;
        protected QUAVORIX.Admin.Components.DbMultiLanguageEdit edDescription;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDescription;
        protected QUAVORIX.Admin.Components.DbTextEdit edCode;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCode;
        protected DevExpress.XtraEditors.GroupControl grpBarcodes;
        protected QUAVORIX.Admin.Components.DbGrid grdCustomAttributes;
        protected DevExpress.XtraGrid.Views.Grid.GridView vwCustomAttributes;
        protected QUAVORIX.Admin.Components.DbCheckEdit chkIsPrintable;
        protected QUAVORIX.Admin.Components.DbCheckEdit chkSystemCustomAttributes;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Maps each List attribute's ID to a table of its rows from custom_attr_list_values.
        /// PopulateAttributeListValues is the only code that fills it, and it clears the map before
        /// each rebuild.
        /// </summary>
        private Dictionary<int, DbDataTable> customAttrListValues = new Dictionary<int, DbDataTable>();

        #endregion



        #region Construction

        /// <summary>
        /// InitializeComponent also subscribes the dbController events, so the dbController_*
        /// handlers below run only through dbController.
        /// </summary>
        public CustomAttributesForm()
        {
            InitializeComponent();
        }

        #endregion



        #region Events

        /// <summary>
        /// In the designer the handler returns at once.
        /// </summary>
        private void GroupsForm_Load(object sender, System.EventArgs e)
        {
            if (this.DesignMode)
            {
                return;
            }
        }

        /// <summary>
        /// Runs before a grid cell opens its editor, and setting e.Cancel keeps that cell closed
        /// for this attempt only. The value column is checked first and is refused silently. The
        /// type column is refused with an error message.
        /// </summary>
        private void vwCustomAttributes_ShowingEditor(object sender, CancelEventArgs e)
        {
            // Do not allow changing the attribute value if attribute type is not List
            if (vwCustomAttributes.FocusedColumn == vwCustomAttributes.Columns["ATTRIBUTE_VALUE"])
            {
                e.Cancel = DenyAttributeValueEditing();
                return;
            }

            if (vwCustomAttributes.FocusedColumn == vwCustomAttributes.Columns["ATTRIBUTE_TYPE"])
            {
                // Do not allow changing the attribute type if value exist
                if (DenyAttributeTypeEditing())
                {
                    e.Cancel = true;
                    QUAVORIXMessageBox.Show(this, Trl.T("The List attribute type cannot be changed when values \u200B\u200Bare set."), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
        }

        /// <summary>
        /// Reads the focused row, and its result goes straight into e.Cancel, so true keeps the
        /// value cell closed.
        /// </summary>
        private bool DenyAttributeValueEditing()
        {
            object attrType = vwCustomAttributes.GetRowCellValue(this.vwCustomAttributes.FocusedRowHandle, "ATTRIBUTE_TYPE");
            // A null type, as on a new row, does not block editing. Any other type than List does.
            return attrType != null && SafeConvert.ToInt32(attrType) != (int)QUAVORIX.Admin.Components.GridColumnFieldTypes.List;
        }

        /// <summary>
        /// A value made only of whitespace counts as empty, so the type can still be changed in
        /// that case.
        /// </summary>
        private bool DenyAttributeTypeEditing()
        {
            object attrValue = vwCustomAttributes.GetRowCellValue(this.vwCustomAttributes.FocusedRowHandle, "ATTRIBUTE_VALUE");
            // Once a value is set, the type is locked so a List attribute cannot lose its values
            // by changing type.
            return attrValue != null && !string.IsNullOrWhiteSpace(SafeConvert.ToString(attrValue));
        }

        /// <summary>
        /// Runs after dbController has set up the controls. The button editor is registered under
        /// the name CustomRowCellEdit composes for the List type.
        /// </summary>
        private void dbController_AfterSetupControls()
        {
            // Create  the editor control which is specific for List type
            var customAttrListValueRepo = new RepositoryItemButtonEdit
            {
                Name = CustomAttributesForm.ColumnEditBaseName + QUAVORIX.Admin.Components.GridColumnFieldTypes.List.ToString()
            };
            // Parsing the edit value is where the multilingual list-values dialog is opened,
            // rather than a button click.
            customAttrListValueRepo.ParseEditValue += gridEditor_ParseEditValue;
            // CustomRowCellEdit resolves editors by name from this collection, so an item that is
            // not added here cannot be found.
            this.grdCustomAttributes.RepositoryItems.Add(customAttrListValueRepo);

            // This handler only returns, so it supplies no data for unbound columns.
            vwCustomAttributes.CustomUnboundColumnData += new CustomColumnDataEventHandler((s, e) =>
            {
                return;
            });
        }

        /// <summary>
        /// Finds the record behind the first selected grid row and lets the dialog edit that
        /// record's list values. The closing handler then rebuilds the cell text, and the row is
        /// committed and the whole record saved.
        /// </summary>
        void gridEditor_ParseEditValue(object sender, ConvertEditValueEventArgs eventArg)
        {
            int gridRowHandle = vwCustomAttributes.GetSelectedRows()[0];
            int dbControllerRowHandle = vwCustomAttributes.GetRowHandle(gridRowHandle);
            var cupomGrid = grdCustomAttributes.DataSource;
            var record = cupomGrid.GetRecord(dbControllerRowHandle);

            // The dialog receives the list-values table, its language table and the column that
            // links values to an attribute.
            MultiLanguageGridForm multiLanguageGridForm = new MultiLanguageGridForm("CUSTOM_ATTR_LIST_VALUES", "LAN_CUSTOM_ATTR_LIST_VALS", "CUSTOM_ATTRIBUTE_ID");
            multiLanguageGridForm.Init(record);
            multiLanguageGridForm.FormClosing += (s, e) =>
            {
                // The child table is read as the dialog left it. If the record has no such table,
                // the cell keeps its old text.
                DbDataTable valuesTable = record.GetTable("CUSTOM_ATTR_LIST_VALUES");

                if (valuesTable != null)
                {
                    // After the dialog closes, the cell text is rebuilt from the dialog's values
                    // with empty entries skipped, so a list with no values leaves the cell empty
                    // and validation reports it as mandatory.
                    string values = String.Join(",", GetRecords(valuesTable).ToList().Select(x => SafeConvert.ToString(x["VALUE"])).Where(x => !String.IsNullOrEmpty(x)));
                    // Setting the cell raises CellValueChanged, so ValidateAttributeValue
                    // re-checks the new text.
                    vwCustomAttributes.SetFocusedRowCellValue("ATTRIBUTE_VALUE", values);
                }
            };

            // The dialog is modal, so the row is committed and saved below only after the values
            // have been edited.
            multiLanguageGridForm.ShowDialog(this);
            // A form shown with ShowDialog is not disposed when it closes, so it is released here.
            multiLanguageGridForm.Dispose();

            // The row is committed and saved immediately so the list values edited in the dialog
            // are stored together with the attribute.
            vwCustomAttributes.UpdateCurrentRow();
            dbController.Update();
            this.vwCustomAttributes.RefreshRow(dbControllerRowHandle);
            this.vwCustomAttributes.ClearSelection();
            // The selection is cleared and focus moves on, leaving the saved row.
            this.vwCustomAttributes.MoveNext();
        }

        /// <summary>
        /// Chooses the editor for each cell. Only ATTRIBUTE_VALUE varies, and it follows the row's
        /// ATTRIBUTE_TYPE. For example, a List row gets the button editor registered in
        /// dbController_AfterSetupControls, which opens the values dialog.
        /// </summary>
        private void vwCustomAttributes_CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
        {
            // If the column is not ATTRIBUTE_VALUE, return
            if (e.Column != vwCustomAttributes.Columns["ATTRIBUTE_VALUE"])
            {
                return;
            }
            DataRow row = this.vwCustomAttributes.GetDataRow(e.RowHandle);
            if (row == null)
            {
                return;
            }

            // The stored integer is cast straight to the enum, so the ATTRIBUTE_TYPE values must
            // match GridColumnFieldTypes.
            GridColumnFieldTypes columnFieldType = (GridColumnFieldTypes)SafeConvert.ToInt32(row["ATTRIBUTE_TYPE"]);

            if (columnFieldType == GridColumnFieldTypes.Int
                || columnFieldType == GridColumnFieldTypes.Float
                || columnFieldType == GridColumnFieldTypes.Bool
                || columnFieldType == GridColumnFieldTypes.DateTime
                || columnFieldType == GridColumnFieldTypes.Date
                || columnFieldType == GridColumnFieldTypes.List)
            {
                // Each listed type must have a repository item registered under ColumnEditBaseName
                // plus the type name, or this indexer finds nothing. Text attributes keep the
                // column's default editor.
                e.RepositoryItem = this.grdCustomAttributes.RepositoryItems[CustomAttributesForm.ColumnEditBaseName + columnFieldType.ToString()];
            }
        }

        /// <summary>
        /// Called when dbController loads a record. It first fills the list-value cache and cell
        /// text, then applies the lock that DietaryInfoForm.IsDietaryCategory decides for this
        /// category ID.
        /// </summary>
        private void dbController_LoadExtraRecordData(DbDataRecord record)
        {
            PopulateAttributeListValues(record);

            // Dietary categories are read-only here except for the short name, and no new
            // attributes can be added to them.
            bool isCustomCategory = !DietaryInfoForm.IsDietaryCategory(record.ID);

            // The chained assignment gives all four header editors the same flag.
            chkIsPrintable.Enabled = chkSystemCustomAttributes.Enabled = edDescription.Enabled = edCode.Enabled = isCustomCategory;

            vwCustomAttributes.Columns.AsEnumerable().ForEach(t =>
            {
                t.OptionsColumn.AllowEdit = isCustomCategory;
            });
            
            // Short name stays editable even for dietary categories, so it is re-enabled after the
            // loop above.
            vwCustomAttributes.Columns["SHORT_ATTRIBUTE_NAME"].OptionsColumn.AllowEdit = true;
            vwCustomAttributes.OptionsView.NewItemRowPosition = isCustomCategory ? NewItemRowPosition.Bottom : NewItemRowPosition.None;
        }

        /// <summary>
        /// Only edits of ATTRIBUTE_VALUE are validated here. The errors set stay on the DataRow
        /// until a later value edit clears or replaces them.
        /// </summary>
        private void vwCustomAttributes_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            var view = sender as GridView;
            if (view == null)
            {
                return;
            }

            if (e.Column.FieldName == "ATTRIBUTE_VALUE")
            {
                var row = view.GetDataRow(e.RowHandle);
                ValidateAttributeValue(row);
            }
        }

        /// <summary>
        /// Writes its verdict as a column error on the DataRow, and dbController_CheckUserInput
        /// reads that error before saving. A null or DBNull value reads as empty through the
        /// as-cast. For example, a List row with "" gets the mandatory error, a Text row with "Red"
        /// gets the List-only error, and a Text row with "" has its old error cleared.
        /// </summary>
        private void ValidateAttributeValue(DataRow row)
        {
            if (row == null)
            {
                return;
            }

            // A List attribute must have a value, and any other type must have none. When neither
            // rule is broken, only this column's error is cleared, leaving other column errors in
            // place.
            if (SafeConvert.ToInt32(row["ATTRIBUTE_TYPE"]) == (int)GridColumnFieldTypes.List && string.IsNullOrEmpty(row["ATTRIBUTE_VALUE"] as string))
            {
                row.SetColumnError("ATTRIBUTE_VALUE", Trl.T("The field '{0}' is mandatory!", row.Table.Columns["ATTRIBUTE_VALUE"].Caption));
            }

            else if (SafeConvert.ToInt32(row["ATTRIBUTE_TYPE"]) != (int)GridColumnFieldTypes.List && !string.IsNullOrEmpty(row["ATTRIBUTE_VALUE"] as string))
            {
                row.SetColumnError("ATTRIBUTE_VALUE", Trl.T("The field '{0}' has to be filled only for List attributes.", row.Table.Columns["ATTRIBUTE_VALUE"].Caption));
            }

            else if (row.HasErrors)
            {
                // Column errors are cleared only for this column, so errors set by other code on
                // other columns survive.
                if (row.GetColumnsInError().Any(x => x.ColumnName == "ATTRIBUTE_VALUE"))
                {
                    row.SetColumnError("ATTRIBUTE_VALUE", null);
                }
            }
        }

        /// <summary>
        /// Saving is blocked by the first row with errors. The row error is shown if present,
        /// otherwise the ATTRIBUTE_VALUE column error.
        /// </summary>
        private bool dbController_CheckUserInput()
        {
            // Walks the view's rows by index. GetDataRow gives null for rows without a DataRow,
            // such as the new-item row, and those rows are skipped.
            for (int i = 0; i < this.vwCustomAttributes.RowCount; i++)
            {
                DataRow row = this.vwCustomAttributes.GetDataRow(i);

                if (row != null && row.HasErrors)
                {
                    // A row-level error wins over the column error, and only one message is shown
                    // before saving stops.
                    string errorMessage = row.RowError;

                    if (string.IsNullOrEmpty(errorMessage))
                    {
                        errorMessage = row.GetColumnError("ATTRIBUTE_VALUE");
                    }

                    QUAVORIXMessageBox.Show(this,
                        errorMessage,
                        Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// After a save the cache and the joined cell text are rebuilt from the saved record, so
        /// the grid shows the stored list values.
        /// </summary>
        private void dbController_AfterUpdate(DbDataRecord record)
        {
            PopulateAttributeListValues(record);
        }

        /// <summary>
        /// Finds the List attributes in the record's CUSTOM_ATTRIBUTES child table, loads all their
        /// values with one query and splits them per attribute. A List attribute with no value rows
        /// gets no cache entry, and its ATTRIBUTE_VALUE is left as it was.
        /// </summary>
        private void PopulateAttributeListValues(DbDataRecord record)
        {
            // The cache is rebuilt from scratch on every load, save and undo so it never holds
            // values from a previously shown category.
            this.customAttrListValues.Clear();
            var attributes = record.GetTable("CUSTOM_ATTRIBUTES");

            if (attributes != null)
            {
                var attributesWithList = new List<DbDataRecord>();
                // Records without an ATTRIBUTE_TYPE field are dropped before the type is read.
                attributesWithList.AddRange(GetRecords(attributes).Where(i=>i.FieldPresent("ATTRIBUTE_TYPE")).Where(i => SafeConvert.ToInt32(i["ATTRIBUTE_TYPE"]) == (int)GridColumnFieldTypes.List));

                if (attributesWithList.Any())
                {
                    // IDs are joined with commas for the IN clause, e.g. attributes 12 and 40 give
                    // "12,40". The Any check above guarantees at least one ID, because Aggregate
                    // throws on an empty sequence.
                    string parameters = attributesWithList.Select(i => i.ID.ToString()).Aggregate((a, b) => a + "," + b);
                    // The result holds value rows for every listed attribute together, which the
                    // loop below separates by CUSTOM_ATTRIBUTE_ID.
                    var tmpListValuesHolder = Globals.SelectTable(string.Format(@"SELECT * FROM custom_attr_list_values WHERE custom_attribute_id IN ({0})", parameters));

                    // Values are grouped by attribute so each List attribute gets its own table in
                    // customAttrListValues, keyed by attribute ID.
                    foreach (var item in GetRecords(tmpListValuesHolder).GroupBy(i => SafeConvert.ToInt32(i["CUSTOM_ATTRIBUTE_ID"])))
                    {
                        // Each per-attribute table reuses the source table's name.
                        var tmp = new DbDataTable(tmpListValuesHolder.DbTableName);
                        foreach (var listValue in item)
                        {
                            tmp.AddRecord(listValue);
                        }
                        // Dictionary.Add throws on a repeated key. GroupBy yields each ID once,
                        // and the map was cleared above, so each ID is added once.
                        this.customAttrListValues.Add(item.Key, tmp);

                        var attribute = attributesWithList.FirstOrDefault(i => i.ID == item.Key);
                        if (attribute != null)
                        {
                            // Marking the field temporary keeps the joined list text from being
                            // written back as a column value, since the real values live in
                            // CUSTOM_ATTR_LIST_VALUES.
                            attribute.GetField("ATTRIBUTE_VALUE").Temporary = true;
                            // The cell shows the list values joined by commas, e.g. rows "Red",
                            // "Green", "Blue" give "Red,Green,Blue".
                            attribute["ATTRIBUTE_VALUE"] = GetStringFromTable(tmp);
                        }
                    }
                }
            }
        }

        private string GetStringFromTable(DbDataTable table)
        {
            // Unlike the dialog's closing handler, empty values are kept here. For example, "Red",
            // "" and "Blue" give "Red,,Blue".
            var tmp = GetValuesFromTable(table);

            // Aggregate needs at least one element, so an empty table returns an empty string
            // instead.
            if (tmp.Any())
            {
                return tmp.Aggregate((a, b) => a + "," + b);
            }

            return string.Empty;
        }

        private IEnumerable<string> GetValuesFromTable(DbDataTable table)
        {
            var tmp = new List<string>();

            // Each VALUE is converted with SafeConvert.ToString in table order, so the joined text
            // follows record order.
            foreach (var item in GetRecords(table))
            {
                tmp.Add(SafeConvert.ToString(item["VALUE"]));
            }
            return tmp;
        }

        /// <summary>
        /// Records are yielded lazily by index, so the table must not change while the sequence is
        /// being enumerated.
        /// </summary>
        private IEnumerable<DbDataRecord> GetRecords(DbDataTable table)
        {
            // RecordCount is read on every pass, and each record is fetched by its index at that
            // moment.
            for (int i = 0; i < table.RecordCount; i++)
            {
                yield return table.GetRecord(i);
            }
        }

        /// <summary>
        /// On undo the cache and the displayed list text are rebuilt from the selected records so
        /// they match the restored data.
        /// </summary>
        private void dbController_UndoExtraControls()
        {
            // Each call clears the cache before it fills it. With several selected records, the
            // cache ends up holding only the last record's values, while each record's own cell
            // text is rebuilt.
            foreach (var currentRecord in GetRecords(this.dbController.SelectedRecords))
            {
                PopulateAttributeListValues(currentRecord);
            }
        }

        /// <summary>
        /// Clearing the form restores full editing, undoing any dietary-category lock applied on
        /// load.
        /// </summary>
        private void dbController_ClearExtraControls()
        {
            // Unlocks everything without checking the category. The dietary lock returns only when
            // dbController_LoadExtraRecordData runs for the next record.
            chkIsPrintable.Enabled = chkSystemCustomAttributes.Enabled = edDescription.Enabled = edCode.Enabled = true;
            vwCustomAttributes.Columns.AsEnumerable().ForEach(t =>
            {
                t.OptionsColumn.AllowEdit = true;
            });
            // Bottom matches the position set in InitializeComponent.
            vwCustomAttributes.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container exists only when the designer added components to it, hence
            // the null check. Base cleanup runs in every case.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Dispose

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomAttributesForm));
            this.tabMainParameters = new DevExpress.XtraTab.XtraTabPage();
            this.chkSystemCustomAttributes = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.chkIsPrintable = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.grpBarcodes = new DevExpress.XtraEditors.GroupControl();
            this.grdCustomAttributes = new QUAVORIX.Admin.Components.DbGrid();
            this.vwCustomAttributes = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.edDescription = new QUAVORIX.Admin.Components.DbMultiLanguageEdit();
            this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            this.tabMainParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkSystemCustomAttributes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsPrintable.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpBarcodes)).BeginInit();
            this.grpBarcodes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdCustomAttributes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwCustomAttributes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.tabControl);
            this.pnlControls.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.pnlControls.Size = new System.Drawing.Size(682, 561);
            // 
            // dbController
            // 
            this.dbController.DbLanguageTableName = "LAN_CUSTOM_ATTR_CATEGORIES";
            this.dbController.DbSearchTableAlias = "C";
            this.dbController.DbTableName = "CUSTOM_ATTR_CATEGORIES";
            this.dbController.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.dbController.SearchStatement = new string[] {
        "SELECT ",
        "c.id,",
        "c.code,",
        "COALESCE(lol.description, lsl.description, c.description)",
        "FROM custom_attr_categories c",
        "LEFT JOIN lan_custom_attr_categories lol ON (lol.field_name = \'DESCRIPTION\'  AND" +
            " lol.language_id = !!CurrentLanguageID AND lol.parent_id = c.id)",
        "LEFT JOIN lan_custom_attr_categories lsl ON (lsl.field_name = \'DESCRIPTION\'  AND" +
            " lsl.language_id = !!MainLanguageID AND lsl.parent_id = c.id)",
        "ORDER BY c.code"};
            this.dbController.LoadExtraRecordData += new QUAVORIX.Admin.Components.RecordHandlingEvent(this.dbController_LoadExtraRecordData);
            this.dbController.CheckUserInput += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_CheckUserInput);
            this.dbController.AfterUpdate += new QUAVORIX.Admin.Components.RecordHandlingEvent(this.dbController_AfterUpdate);

            this.dbController.ClearExtraControls += new QUAVORIX.Admin.Components.SimpleEvent(this.dbController_ClearExtraControls);
            this.dbController.UndoExtraControls += new QUAVORIX.Admin.Components.SimpleEvent(this.dbController_UndoExtraControls);
            this.dbController.AfterSetupControls += new QUAVORIX.Admin.Components.SimpleEvent(this.dbController_AfterSetupControls);

            // 
            // tabMainParameters
            // 
            this.tabMainParameters.Controls.Add(this.chkSystemCustomAttributes);

            this.tabMainParameters.Controls.Add(this.chkIsPrintable);
            this.tabMainParameters.Controls.Add(this.grpBarcodes);
            this.tabMainParameters.Controls.Add(this.edDescription);
            this.tabMainParameters.Controls.Add(this.edCode);
            this.tabMainParameters.Controls.Add(this.lblCode);
            this.tabMainParameters.Controls.Add(this.lblDescription);
            this.tabMainParameters.Name = "tabMainParameters";
            this.tabMainParameters.Size = new System.Drawing.Size(680, 539);
            this.tabMainParameters.Text = "Main parameters";
            // 
            // chkSystemCustomAttributes
            // 
            this.chkSystemCustomAttributes.DbController = this.dbController;
            this.chkSystemCustomAttributes.DbFieldName = "IS_SYSTEM";
            this.chkSystemCustomAttributes.Location = new System.Drawing.Point(491, 51);
            this.chkSystemCustomAttributes.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.chkSystemCustomAttributes.Name = "chkSystemCustomAttributes";
            this.chkSystemCustomAttributes.Properties.Caption = "System custom attributes";
            this.chkSystemCustomAttributes.Size = new System.Drawing.Size(177, 20);
            this.chkSystemCustomAttributes.TabIndex = 6;
            // 
            // chkIsPrintable
            // 
            this.chkIsPrintable.DbController = this.dbController;
            this.chkIsPrintable.DbFieldName = "IS_PRINTABLE";
            this.chkIsPrintable.Location = new System.Drawing.Point(265, 18);
            this.chkIsPrintable.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.chkIsPrintable.Name = "chkIsPrintable";
            this.chkIsPrintable.Properties.Caption = "Custom attributes printable";
            this.chkIsPrintable.Size = new System.Drawing.Size(207, 20);
            this.chkIsPrintable.TabIndex = 2;
            // 
            // grpBarcodes
            // 
            this.grpBarcodes.Controls.Add(this.grdCustomAttributes);
            this.grpBarcodes.Location = new System.Drawing.Point(15, 91);
            this.grpBarcodes.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.grpBarcodes.Name = "grpBarcodes";
            this.grpBarcodes.Size = new System.Drawing.Size(611, 395);
            this.grpBarcodes.TabIndex = 5;
            this.grpBarcodes.Text = "Custom attributes";
            // 
            // grdCustomAttributes
            // 
            this.grdCustomAttributes.CanMerge = false;
            this.grdCustomAttributes.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdCustomAttributes.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[]
            {
                new QUAVORIX.Admin.Components.GridColumnData("ATTRIBUTE_NAME","Attribute name",null,QUAVORIX.Admin.Components.DbSearchMode.None,null,"",null,false,int.MaxValue,QUAVORIX.Admin.Components.ColumnModes.Normal,null,System.Drawing.Color.Red,QUAVORIX.Admin.Components.GridColumnFieldTypes.String,false,QUAVORIX.Admin.Components.DbSortMode.Default),
                new QUAVORIX.Admin.Components.GridColumnData("SHORT_ATTRIBUTE_NAME","Short name",null,QUAVORIX.Admin.Components.DbSearchMode.None,null,"",null,false,int.MaxValue,QUAVORIX.Admin.Components.ColumnModes.Normal,null,System.Drawing.Color.Red,QUAVORIX.Admin.Components.GridColumnFieldTypes.String,false,QUAVORIX.Admin.Components.DbSortMode.Default),
                new QUAVORIX.Admin.Components.GridColumnData("ATTRIBUTE_TYPE","Type",null,QUAVORIX.Admin.Components.DbSearchMode.None,new QUAVORIX.Admin.Components.ComboItem[] {
                            new QUAVORIX.Admin.Components.ComboItem(0, "Text"),
                            new QUAVORIX.Admin.Components.ComboItem(1, "Integer"),
                            new QUAVORIX.Admin.Components.ComboItem(2, "Decimal number"),
                            new QUAVORIX.Admin.Components.ComboItem(3, "Yes / No"),
                            new QUAVORIX.Admin.Components.ComboItem(4, "Date"),
                            new QUAVORIX.Admin.Components.ComboItem(5, "Date and time"),
                            new QUAVORIX.Admin.Components.ComboItem(7, "List")},"",null,false,int.MaxValue,QUAVORIX.Admin.Components.ColumnModes.Normal,null,System.Drawing.Color.Red,QUAVORIX.Admin.Components.GridColumnFieldTypes.Int,false,QUAVORIX.Admin.Components.DbSortMode.Default),
                new QUAVORIX.Admin.Components.GridColumnData("ATTRIBUTE_VALUE","Value",null,QUAVORIX.Admin.Components.DbSearchMode.None,null,"",null,false,int.MaxValue,QUAVORIX.Admin.Components.ColumnModes.Normal,new string[] {"'' AS ATTRIBUTE_VALUE"},System.Drawing.Color.Red,QUAVORIX.Admin.Components.GridColumnFieldTypes.String,true,QUAVORIX.Admin.Components.DbSortMode.Default)
            });
            this.grdCustomAttributes.DbController = this.dbController;
            this.grdCustomAttributes.DbLanguageTableName = "LAN_CUSTOM_ATTRIBUTES";
            this.grdCustomAttributes.DbTableName = "CUSTOM_ATTRIBUTES";
            this.grdCustomAttributes.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // 
            // 
            this.grdCustomAttributes.EmbeddedNavigator.Buttons.Append.Visible = false;
            // 
            // 
            // 
            this.grdCustomAttributes.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            // 
            // 
            // 
            this.grdCustomAttributes.EmbeddedNavigator.Buttons.Edit.Visible = false;
            // 
            // 
            // 
            this.grdCustomAttributes.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            // 
            // 
            // 
            this.grdCustomAttributes.EmbeddedNavigator.Buttons.Next.Visible = false;
            // 
            // 
            // 
            this.grdCustomAttributes.EmbeddedNavigator.Buttons.Prev.Visible = false;
            // 
            // 
            // 
            this.grdCustomAttributes.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdCustomAttributes.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdCustomAttributes.ForeignKeyField = "CATEGORY_ID";
            this.grdCustomAttributes.Location = new System.Drawing.Point(2, 23);
            this.grdCustomAttributes.MainView = this.vwCustomAttributes;
            this.grdCustomAttributes.Name = "grdCustomAttributes";
            this.grdCustomAttributes.Size = new System.Drawing.Size(607, 370);
            this.grdCustomAttributes.TabIndex = 5;
            this.grdCustomAttributes.UseEmbeddedNavigator = true;
            this.grdCustomAttributes.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwCustomAttributes});
            // 
            // vwCustomAttributes
            // 
            this.vwCustomAttributes.GridControl = this.grdCustomAttributes;
            this.vwCustomAttributes.Name = "vwCustomAttributes";
            this.vwCustomAttributes.OptionsCustomization.AllowFilter = false;
            this.vwCustomAttributes.OptionsCustomization.AllowGroup = false;
            this.vwCustomAttributes.OptionsMenu.EnableColumnMenu = false;
            this.vwCustomAttributes.OptionsMenu.EnableFooterMenu = false;
            this.vwCustomAttributes.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwCustomAttributes.OptionsView.EnableAppearanceEvenRow = true;
            this.vwCustomAttributes.OptionsView.EnableAppearanceOddRow = true;
            this.vwCustomAttributes.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwCustomAttributes.OptionsView.ShowGroupPanel = false;
            this.vwCustomAttributes.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.vwCustomAttributes_CustomRowCellEdit);
            this.vwCustomAttributes.ShowingEditor += new CancelEventHandler(this.vwCustomAttributes_ShowingEditor);
            this.vwCustomAttributes.CellValueChanged += new CellValueChangedEventHandler(this.vwCustomAttributes_CellValueChanged);
            // 
            // edDescription
            // 
            this.edDescription.DbController = this.dbController;
            this.edDescription.DbFieldName = "DESCRIPTION";
            this.edDescription.LabelControl = this.lblDescription;
            this.edDescription.Location = new System.Drawing.Point(127, 51);
            this.edDescription.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.edDescription.Name = "edDescription";
            this.edDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edDescription.Size = new System.Drawing.Size(345, 20);
            this.edDescription.TabIndex = 3;
            // 
            // lblDescription
            // 
            this.lblDescription.Appearance.Options.UseTextOptions = true;
            this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDescription.Location = new System.Drawing.Point(23, 48);
            this.lblDescription.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDescription.Size = new System.Drawing.Size(98, 26);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edCode
            // 
            this.edCode.DbController = this.dbController;
            this.edCode.DbFieldName = "CODE";
            this.edCode.LabelControl = this.lblCode;
            this.edCode.Location = new System.Drawing.Point(127, 18);
            this.edCode.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.edCode.Name = "edCode";
            this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edCode.Size = new System.Drawing.Size(104, 20);
            this.edCode.TabIndex = 1;
            // 
            // lblCode
            // 
            this.lblCode.Appearance.Options.UseTextOptions = true;
            this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCode.Location = new System.Drawing.Point(23, 15);
            this.lblCode.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.lblCode.Name = "lblCode";
            this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCode.Size = new System.Drawing.Size(98, 26);
            this.lblCode.TabIndex = 0;
            this.lblCode.Text = "Code";
            this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabControl
            // 
            this.tabControl.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.tabMainParameters;
            this.tabControl.Size = new System.Drawing.Size(682, 564);
            this.tabControl.TabIndex = 12;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabMainParameters});
            // 
            // CustomAttributesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(884, 561);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MenuText = "Custom &attributes";
            this.MinimumSize = new System.Drawing.Size(640, 514);
            this.Name = "CustomAttributesForm";
            this.RibbonPageGroupName = "Sale items";
            this.RibbonPageName = "Sale items";
            this.Text = "Custom attributes definition";
            this.Load += new System.EventHandler(this.GroupsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            this.tabMainParameters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkSystemCustomAttributes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsPrintable.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpBarcodes)).EndInit();
            this.grpBarcodes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdCustomAttributes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwCustomAttributes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
