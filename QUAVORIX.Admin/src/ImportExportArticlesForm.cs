/*
 * Lets a user edit article import/export configurations, each a code, a description, a header flag
 * and a grid of mapping rows that tie a numbered Excel source column to a destination table and
 * field. The header record lives in ARTICLES_IMPEXP_MAP and its mapping rows in
 * ARTICLES_IMPEXP_MAP_FIELDS, linked through ARTICLES_MAPPING_ID. The inherited dbController calls
 * back into this form to validate before insert or update, to remove child rows before a delete
 * and to set the source column sort after setup. The Load handler fills the shared combo editors
 * and the mandatory field list, and validation later depends on that list. Grid cells pick one of
 * those shared editors per row and refill it from database schema or data queries when editing
 * starts. A tooltip handler explains the column order rules that apply to a row's destination
 * table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTab;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Properties;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Utilities;
using System.Linq;

namespace QUAVORIX.Admin
{
    /// <summary>
    // <description>Visualizes forms for articles import/export configuration</description>
    /// </summary>
    public class ImportExportArticlesForm : QUAVORIX.Admin.Components.FormBase
    {
        /// <summary>
        /// Destination table choices shared by the DEST_TABLE_NAME cell of every row. It is filled
        /// once in the Load handler with a fixed list.
        /// </summary>
        RepositoryItemComboBox comboTables = new RepositoryItemComboBox();
        /// <summary>
        /// Keys are the lowercase names of the articles columns that must be mapped, added once by
        /// LoadMandatoryFields and checked by CheckMandatoryFields. Only the keys are compared.
        /// </summary>
        Dictionary<string, bool> mandatoryFields = new Dictionary<string, bool>();
        /// <summary>
        /// One field list shared by all rows. Its items are replaced whenever a table is chosen or
        /// a DEST_FIELD_NAME cell starts editing, so it always holds the columns of the last table
        /// loaded.
        /// </summary>
        RepositoryItemComboBox comboFields = new RepositoryItemComboBox();
        /// <summary>
        /// Holds the current values of the referenced column. LoadReferenceValues refills it each
        /// time a REFERENCE_VALUE cell is edited.
        /// </summary>
        RepositoryItemComboBox comboReferenceValues = new RepositoryItemComboBox();
        /// <summary>
        /// Fixed list of tables a mapping row can point to for lookups, filled in the Load handler.
        /// </summary>
        RepositoryItemComboBox comboReferenceTables = new RepositoryItemComboBox();
        /// <summary>
        /// Holds a single entry at a time, course_order for courses and code for every other table.
        /// </summary>
        RepositoryItemComboBox comboReferenceFields = new RepositoryItemComboBox();
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private DevExpress.XtraTab.XtraTabControl tabInterfaceParameters;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private DevExpress.XtraTab.XtraTabPage tabFieldMapping;
        /// <summary>
        /// Child grid of ARTICLES_IMPEXP_MAP_FIELDS rows for the current configuration, ordered by
        /// SRC_COLUMN and using ttcHints for its cell hints.
        /// </summary>
        private QUAVORIX.Admin.Components.DbGrid grdMapping;
        private DevExpress.XtraGrid.Views.Grid.GridView vwMapping;
        protected DevExpress.XtraEditors.Repository.RepositoryItemTextEdit riIntColumnEdit;
        protected QUAVORIX.Admin.Components.DbTextEdit edCode;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCode;
        protected QUAVORIX.Admin.Components.DbTextEdit edDescription;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDescription;
        protected DevExpress.Utils.ToolTipController ttcHints;
        /// <summary>
        /// Bound to HAS_HEADER. comboTables_SelectedIndexChanged sets it when the prices table is
        /// chosen.
        /// </summary>
        protected QUAVORIX.Admin.Components.DbCheckEdit chkHasHeader;

        /// <summary>
        /// Constructor
        /// </summary>
        public ImportExportArticlesForm()
        {
            // This creates the controls and attaches every event handler, including Load and the
            // dbController callbacks, so none of them run before this call.
            InitializeComponent();
        }

        /// <summary>
        /// This is the validation for both insert and update. The &amp;&amp; chain stops at the
        /// first failure, so only one error message is shown per attempt.
        /// </summary>
        bool DbControllerBeforeInsertOrUpdate()
        {
            // The text is not used here, because each AskForValue call already shows its own
            // message when showMessage is true.
            string errorMsg;
            return AskForValue(this.edCode, this.lblCode.Text, true, out errorMsg)
                   && AskForValue(this.edDescription, this.lblDescription.Text, true, out errorMsg)
                   && CheckMandatoryFields();
        }

        /// <summary>
        /// Returns true only when every key in mandatoryFields is mapped by some articles row. For
        /// example, if the keys were code and vat_id and only code were mapped, the message would
        /// end with a line for vat_id and the result would be false.
        /// </summary>
        bool CheckMandatoryFields()
        {
            bool result = true;
            // Becomes false at the first unmapped field and never goes back to true, while result
            // is reset for each field.
            bool allPresent = true;
            // Each missing field name is appended to this text on its own line.
            string msg = QUAVORIX.Translation.Trl.T("Some of the mandatory fields in 'articles' table are missing. Please check.\n");
            // Each mandatory field must appear in at least one mapping row whose destination table
            // is articles. The matching compares the field name exactly, so the stored field name
            // must be in the lowercase form that LoadMandatoryFields produces.
            foreach (var item in this.mandatoryFields)
            {
                // The flag is reset for every field, so a match found for an earlier field does
                // not carry over to this one.
                result = false;

                for (int i = 0; i < vwMapping.DataRowCount; i++)
                {
                    DataRow row = vwMapping.GetDataRow(i);
                    // The table name is upper-cased first, so "Articles" and "articles" both
                    // match. The null check skips handles that have no DataRow.
                    if (row != null && SafeConvert.ToString(row["dest_table_name"]).ToUpper() == "ARTICLES"
                        && SafeConvert.ToString(row["dest_field_name"]) == item.Key)
                    {
                        result = true;
                        break;
                    }
                }
                if (!result)
                {
                    msg += "\n" + item.Key;
                    allPresent = false;
                }
            }
            // All missing fields are listed in a single message rather than stopping at the first
            // one. If mandatoryFields is empty, the check always passes.
            if (!allPresent)
            {
                // The message is shown once for all missing fields, then the grid itself is
                // focused and flashed.
                NotifyErrorOnControl(msg, grdMapping);
            }
            return allPresent;
        }

        /// <summary>
        /// A null control or label skips the check and passes. The message is shown only when the
        /// check fails and showMessage is set.
        /// </summary>
        static bool AskForValue(DbTextEdit tbox, string lbl, bool showMessage, out string errorMsg)
        {
            bool ret = true;
            errorMsg = null;
            if (tbox != null && lbl != null)
            {
                // Only null or empty text fails, so a value made only of spaces passes this check.
                if (string.IsNullOrEmpty(tbox.Text))
                {
                    ret = false;
                    errorMsg = QUAVORIX.Translation.Trl.T("{0} input is mandatory", lbl);
                }
            }
            else
            {
                // With nothing to check, ret stays true and the caller carries on.
                QUAVORIX.Core.Debug.Trace.Trc("No control to check!");
            }
            // ret can only be false inside the branch where tbox was not null, so the control
            // passed on here is always a real control.
            if (!ret & showMessage)
            {
                NotifyErrorOnControl(errorMsg, tbox);
            }
            return ret;
        }

        /// <summary>
        /// After the message box is closed, this brings the control's tab page to the front,
        /// focuses the control and flashes it red three times. The flash blocks the UI thread for
        /// about 300 ms in total (six 50 ms sleeps). DoEvents is called so each colour change is
        /// actually painted.
        /// </summary>
        static void NotifyErrorOnControl(string errorMsg, Control ctrl)
        {
            QUAVORIXMessageBox.Show(errorMsg, QUAVORIX.Translation.Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            // Only a standard WinForms TabPage parent is switched to here. A control placed
            // directly on any other container is just focused.
            TabPage page = ctrl.Parent as TabPage;
            // The controls on this form sit on an XtraTabPage, which is not a TabPage, so for them
            // this branch does not run and they are only focused.
            if (page != null)
            {
                ((TabControl)page.Parent).SelectedTab = page;
            }
            // Focus is set before the flash so the user sees which control the message refers to.
            ctrl.Focus();
            // The original colour is saved first so the control is restored after every flash.
            Color cback = ctrl.BackColor;
            // Each pass turns the control red and then back, giving three visible blinks.
            for (int i = 0; i < 3; i++)
            {
                ctrl.BackColor = Color.Red;
                Application.DoEvents();
                Thread.Sleep(50);
                ctrl.BackColor = cback;
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// The mandatory field list is filled here, so CheckMandatoryFields finds nothing to check
        /// unless this handler has run first. The field combo starts with the articles columns
        /// because a new row has no table yet.
        /// </summary>
        private void ImportExportArticlesForm_Load(object sender, EventArgs e)
        {
            // Load tables
            comboTables.Items.Clear();
            // Only these five tables can be chosen as a destination.
            comboTables.Items.Add("articles");
            comboTables.Items.Add("barcodes");
            comboTables.Items.Add("groups");
            comboTables.Items.Add("prices");
            comboTables.Items.Add("articles_prod_centers");
            // The handler is attached to the repository item, so it fires for the in-place editor
            // of any row, and the sender is that editor.
            comboTables.SelectedIndexChanged += comboTables_SelectedIndexChanged;

            // Load fields
            LoadFields("articles", comboFields);

            // Load mandatory fields
            LoadMandatoryFields();

            // Load reference tables
            comboReferenceTables.Items.Clear();
            // Only these eight tables can be chosen as a reference table.
            comboReferenceTables.Items.Add("articles");
            comboReferenceTables.Items.Add("courses");
            comboReferenceTables.Items.Add("groups");
            comboReferenceTables.Items.Add("popup_layers");
            comboReferenceTables.Items.Add("pricelevels");
            comboReferenceTables.Items.Add("production_centers");
            comboReferenceTables.Items.Add("vats");
            comboReferenceTables.Items.Add("visibility_criteria");
            // Choosing a reference table here also resets the reference field choices to match it.
            comboReferenceTables.SelectedIndexChanged += comboReference_selectedIndexChange;
        }

        /// <summary>
        /// Reloads the shared field list with the columns of the newly chosen table, so the
        /// DEST_FIELD_NAME editor offers only that table's columns.
        /// </summary>
        void comboTables_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBoxEdit cb = sender as ComboBoxEdit;
            // With no selection the field list keeps its previous contents.
            if (cb != null && cb.SelectedItem != null)
            {
                LoadFields(SafeConvert.ToString(cb.SelectedItem), comboFields);
            }
            // Choosing the prices table forces the header flag on.
            if(SafeConvert.ToString(cb.SelectedItem).ToUpper() == "PRICES")
            {
               // The comparison ignores case. Picking another table afterwards does not clear the
               // flag.
               chkHasHeader.Checked = true;
            }
        }

        /// <summary>
        /// Applies the same courses-or-code rule that vwMapping_CustomRowCellEditForEditing uses
        /// when it builds the reference field editor.
        /// </summary>
        void comboReference_selectedIndexChange(object sender, EventArgs e)
        {
            ComboBoxEdit cb = sender as ComboBoxEdit;
            // The courses table is referenced by course_order. Every other reference table is
            // referenced by code.
            if (SafeConvert.ToString(cb.SelectedItem).ToLower() == "courses")
            {
                comboReferenceFields.Items.Clear();
                comboReferenceFields.Items.Add("course_order");
            }
            else
            {
                comboReferenceFields.Items.Clear();
                comboReferenceFields.Items.Add("code");
            }
        }

        /// <summary>
        /// For example, vats and course_order pass, while 2col, a-b and names with spaces fail.
        /// </summary>
        static bool IsValidIdentifier(string name)
        {
            // An identifier must start with a letter or underscore, followed by letters, digits or
            // underscores. Null and empty strings return false.
            return !string.IsNullOrEmpty(name) && Regex.IsMatch(name, "^[A-Za-z_][A-Za-z0-9_]*$");
        }

        /// <summary>
        /// Fills comboReferenceValues with every value of the given column in the given table, in
        /// the order the query returns them. Duplicates are kept.
        /// </summary>
        void LoadReferenceValues(string tableName, string referenceFieldName)
        {
            try
            {
                // Both names are formatted directly into the SQL text, so only plain identifiers
                // of letters, digits and underscores are accepted. A name that starts with a digit
                // is rejected.
                if (!IsValidIdentifier(tableName) || !IsValidIdentifier(referenceFieldName))
                {
                    // A rejected name leaves the combo with its previous values.
                    QUAVORIXMessageBox.Show(QUAVORIX.Translation.Trl.T("Invalid reference field name."), QUAVORIX.Translation.Trl.T("QUAVORIX Import/Export articles"));
                    return;
                }
                // For example, the table vats with the field code gives the query "select code
                // from vats".
                DbDataTable t = Globals.SelectTable(string.Format("select {0} from {1}", referenceFieldName, tableName));
                // The list is cleared only after the query succeeds. If the query throws, the
                // previous values stay in the combo.
                comboReferenceValues.Items.Clear();
                foreach (DbDataRecord r in t)
                {
                    comboReferenceValues.Items.Add(SafeConvert.ToString(r[referenceFieldName]));
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a connection error, shows this same message, and the full
                // exception only goes to the log.
                QUAVORIXMessageBox.Show(QUAVORIX.Translation.Trl.T("Invalid reference field name."), QUAVORIX.Translation.Trl.T("QUAVORIX Import/Export articles"));
                QUAVORIX.Core.Debug.Trace.LogException(ex);
            }
        }

        /// <summary>
        /// Fills the combo with the lowercase column names of a table, excluding id and sorted by
        /// name. Query errors are not caught here and reach the calling handler.
        /// </summary>
        void LoadFields(string tableName, RepositoryItemComboBox comboBox)
        {
            string sql = "";
            // Single quotes are doubled because the table name goes inside a SQL string literal.
            string safeTableName = tableName == null ? null : tableName.Replace("'", "''");
            // SQL Server and PostgreSQL both read information_schema. Any other provider falls
            // through to the user_tab_columns dictionary view, which compares names in upper case.
            if (Globals.DbProviderType == ProviderType.SqlServer)
            {
                sql = string.Format("select LOWER(column_name) column_name from information_schema.columns where table_name='{0}' and column_name <> 'id' order by column_name", safeTableName);
            }
            else if (Globals.DbProviderType == ProviderType.Postgres)
            {
                // PostgreSQL stores unquoted table names in lower case in information_schema, so
                // the lowercase names from comboTables match here.
                sql = string.Format("select LOWER(column_name) column_name from information_schema.columns where table_name='{0}' and column_name <> 'id' order by column_name", safeTableName);
            }
            else
            {
                // For example, prices becomes table_name = upper('prices'), so it matches the
                // upper-case names this view holds.
                sql = string.Format("select LOWER(column_name) column_name from user_tab_columns where table_name =upper('{0}') and column_name <> upper('id') order by column_name", safeTableName);
            }
            DbDataTable t = Globals.SelectTable(sql);
            // The list is cleared only after the query has returned, so a failed query leaves the
            // old items in place.
            comboBox.Items.Clear();
            foreach (DbDataRecord r in t)
            {
                comboBox.Items.Add(SafeConvert.ToString(r["column_name"]));
            }
        }

        /// <summary>
        /// A column counts as mandatory when it is not nullable, has no default and is not id. Such
        /// a column has to be supplied when an articles row is inserted.
        /// </summary>
        void LoadMandatoryFields()
        {
            string sql = "";
            if (Globals.DbProviderType == ProviderType.SqlServer)
            {
                // Only the articles table is checked. Other destination tables have no mandatory
                // field test.
                sql = "select LOWER(column_name) column_name from information_schema.columns where table_name='articles' and is_nullable='NO' and column_name <> 'id' and column_default is null";
            }
            else if (Globals.DbProviderType == ProviderType.Postgres)
            {
                sql = "select LOWER(column_name) column_name from information_schema.columns where table_name='articles' and is_nullable='NO' and column_name <> 'id' and column_default is null";
            }
            else
            {
                // This branch sorts the names. The others return them unsorted, and that order is
                // the order in which missing fields are listed in the error message.
                sql = "select LOWER(column_name) column_name from user_tab_columns where table_name =upper('articles') and column_name <> upper('id') and nullable = 'N' and data_default IS NULL order by column_name";
            }
            DbDataTable t = Globals.SelectTable(sql);
            foreach (DbDataRecord r in t)
            {
                // This method adds entries without clearing the dictionary first. It is only
                // called once, from the Load handler, and calling it again would throw on the
                // duplicate keys.
                mandatoryFields.Add(SafeConvert.ToString(r["column_name"]), false);
            }

        }

        /// <summary>
        /// Fill List Box Keeping Selections
        /// </summary>
        /// <param name="dbbclb"></param>
        protected void FillListBoxKeepingSelections(DbBoundCheckedListBox dbbclb)
        {
            // The checked IDs are captured before refilling, because FillListBox rebuilds the
            // list. They are checked again afterwards.
            int[] arZoneTypes = dbbclb.GetSelectedItemsIDs();
            dbbclb.FillListBox();
            // With no checked items the array is empty, so nothing is checked again.
            foreach (int id in arZoneTypes)
            {
                dbbclb.CLB.SetItemChecked(id, true);
            }
        }

        void vwMapping_CustomColumnSort(object sender, CustomColumnSortEventArgs e)
        {
            // This runs only after dbController_AfterSetupControls has switched SRC_COLUMN to
            // custom sorting. Any other column keeps the grid's default comparison.
            if (e.Column.FieldName == "SRC_COLUMN" && e.Column.SortMode == ColumnSortMode.Custom)
            {
                // Setting Handled makes the grid use e.Result instead of its own comparison for
                // this pair.
                e.Handled = true;

                // Both values go through SafeConvert, so an empty or unparsable source column
                // compares as 0 here.
                int v1 = SafeConvert.ToInt32(e.Value1);
                // For source columns 3, 0 and 1 the order is 1, 3, 0, so rows with no column
                // number go to the end. Values 1 and 3 give a result of -2, which places 1 first.
                int v2 = SafeConvert.ToInt32(e.Value2);
                // Ascending order
                if (v1 == v2)
                    e.Result = 0;
                else if (v1 == 0)
                    e.Result = 1;
                else if (v2 == 0)
                    e.Result = -1;
                else
                    e.Result = v1 - v2;
            }
        }

        /// <summary>
        /// Each cell gets its editor from the row's own values. The field list follows that row's
        /// destination table, and the reference values follow its reference table and field.
        /// </summary>
        void vwMapping_CustomRowCellEditForEditing(object sender, CustomRowCellEditEventArgs e)
        {
            // A handle with no DataRow keeps the grid's default editor.
            DataRow row = vwMapping.GetDataRow(e.RowHandle);
            if (row == null)
                return;

            // Each branch returns after choosing, so at most one editor is chosen per cell.
            // Columns not listed here keep their default editor.
            if (e.Column.FieldName == "DEST_TABLE_NAME")
            {
                e.RepositoryItem = comboTables;
                return;
            }
            if (e.Column.FieldName == "DEST_FIELD_NAME")
            {
                // A row with no destination table yet is offered the articles columns.
                string str = "articles";
                if (!string.IsNullOrEmpty(SafeConvert.ToString(row["DEST_TABLE_NAME"])))
                {
                    str = SafeConvert.ToString(row["DEST_TABLE_NAME"]);
                }
                // The field list is rebuilt from the database each time this cell starts editing,
                // so it matches this row's table and not the last row edited.
                LoadFields(str, comboFields);
                e.RepositoryItem = comboFields;
                return;
            }
            if (e.Column.FieldName == "SRC_COLUMN")
            {
                // This editor only accepts positive whole numbers and stores a cleared cell as
                // NULL.
                e.RepositoryItem = riIntColumnEdit;
                return;
            }
            if (e.Column.FieldName == "REFERENCE_TABLE")
            {
                e.RepositoryItem = comboReferenceTables;
                return;
            }
            if (e.Column.FieldName == "REFERENCE_FIELD")
            {
                // The reference field editor is only attached once a reference table is set.
                // Otherwise the cell keeps its default editor.
                if (!string.IsNullOrEmpty(SafeConvert.ToString(row["REFERENCE_TABLE"])))
                {
                    comboReferenceFields.Items.Clear();
                    // Only one choice is offered, so the reference field is fixed by the reference
                    // table.
                    comboReferenceFields.Items.Add(SafeConvert.ToString(row["REFERENCE_TABLE"]).ToLower() == "courses" ? "course_order" : "code");
                    e.RepositoryItem = comboReferenceFields;
                }
                return;
            }
            if (e.Column.FieldName == "REFERENCE_VALUE")
            {
                // Both the table and the field are needed to build the lookup query. Without them
                // the cell keeps its default editor.
                if (!string.IsNullOrEmpty(SafeConvert.ToString(row["REFERENCE_TABLE"])) && !string.IsNullOrEmpty(SafeConvert.ToString(row["REFERENCE_FIELD"])))
                {
                    string tableName = SafeConvert.ToString(row["REFERENCE_TABLE"]);
                    string referenceName = SafeConvert.ToString(row["REFERENCE_FIELD"]);

                    // The values are reloaded from the database every time the cell is edited, so
                    // the combo always shows the current rows of the referenced table.
                    LoadReferenceValues(tableName, referenceName);

                    e.RepositoryItem = comboReferenceValues;
                }
                return;
            }

        }

        /// <summary>
        /// Prevent negative integers
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void riIntColumnEdit_EditValueChanging(object sender, ChangingEventArgs e)
        {
            // An empty string is let through so the cell can be cleared. ColumnEdit_ParseEditValue
            // then stores the cleared cell as NULL.
            if  (e.NewValue is string && string.IsNullOrEmpty((string)e.NewValue))
                return;
            try
            {
                // Zero, negatives and text that Convert.ToInt32 rejects or overflows on are all
                // refused, so an entered column number is always at least 1.
                if (Convert.ToInt32(e.NewValue) <= 0)
                    e.Cancel = true;
            }
            catch (Exception)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Stores blank strings entered in the repository edits as NULL
        /// </summary>
        private void ColumnEdit_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            // Whitespace-only input counts as blank too, so "  " is saved as DBNull rather than as
            // spaces.
            if (e.Value is string && ((string)e.Value).Trim() == string.Empty)
                e.Value = DBNull.Value;
        }

        /// <summary>
        /// The form is set to single selection, so this loop normally runs once. Its result decides
        /// whether the controller goes on to delete the parent record.
        /// </summary>
        private bool dbController_BeforeDelete()
        {
            // The child mapping rows are deleted before the parent record. If any delete reports a
            // negative result, this returns false so the parent is kept.
            for (int i = 0; i < dbController.SelectedRecords.RecordCount; i++)
            {
                DbDataRecord mappingRecord = dbController.SelectedRecords.GetRecord(i);
                // The record ID is a number, so it is written into the statement without quotes.
                var sqlForMapFields = string.Format("delete from articles_impexp_map_fields where articles_mapping_id={0}", mappingRecord.ID);
                // Only a negative result counts as failure. A result of zero, meaning there were
                // no mapping rows to delete, still lets the delete go on.
                if (Globals.Server.ExecuteSql(Globals.DbAlias, sqlForMapFields) < 0)
                {
                    QUAVORIXMessageBox.Show(
                        QUAVORIX.Translation.Trl.T("Cannot delete the current articles import/export configuration"),
                        QUAVORIX.Translation.Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Both settings are needed. Without Custom mode vwMapping_CustomColumnSort ignores
        /// SRC_COLUMN, and without a sort order no sorting happens at all.
        /// </summary>
        private void dbController_AfterSetupControls()
        {
            (vwMapping.Columns["SRC_COLUMN"]).SortOrder = ColumnSortOrder.Ascending;
            (vwMapping.Columns["SRC_COLUMN"]).SortMode = ColumnSortMode.Custom;

        }

        /// <summary>
        /// Chooses the hint for the hovered grid cell. Only the two value columns and rows whose
        /// destination table is prices, barcodes or groups get a hint, and the DEST_TABLE_NAME
        /// column never does.
        /// </summary>
        void ttcHints_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            DevExpress.Utils.ToolTipControlInfo info = null;
            string text = "";

            try
            {
                // only display hints if a cell is hovered
                GridView gridView = grdMapping.GetViewAt(e.ControlMousePosition) as GridView;
                // The finally block still runs when this returns early, so e.Info is set to null
                // and no hint is shown.
                if (gridView == null)
                    return;

                // Positions outside a data cell, such as headers or empty space, get no hint.
                GridHitInfo hitInfo = gridView.CalcHitInfo(e.ControlMousePosition);
                if (hitInfo.InRowCell)
                {
                    // The row is only needed by the table-specific branch, which is also the only
                    // branch that checks it for null.
                    DataRow row = gridView.GetDataRow(hitInfo.RowHandle);
                    if (hitInfo.Column.FieldName == "REFERENCE_VALUE")
                    {
                        text = QUAVORIX.Translation.Trl.T("This value is meaningful only for export");
                        info = new DevExpress.Utils.ToolTipControlInfo(new CellToolTipInfo(hitInfo.RowHandle, hitInfo.Column, "cell"), text);
                    }
                    else if (hitInfo.Column.FieldName == "DEFAULT_VALUE")
                    {
                        text = QUAVORIX.Translation.Trl.T("This value is meaningful only for import and only for new records.");
                        info = new DevExpress.Utils.ToolTipControlInfo(new CellToolTipInfo(hitInfo.RowHandle, hitInfo.Column, "cell"), text);
                    }
                    else if (hitInfo.Column.FieldName != "DEST_TABLE_NAME")
                    {
                        if (row == null)
                            return;
                        string tableName = SafeConvert.ToString(row["DEST_TABLE_NAME"]);
                        // Rows for articles, articles_prod_centers or with no table yet fall
                        // through all three tests and get no hint.
                        if (tableName.ToLower() == "prices")
                        {
                            // The whole text is passed to the translator as one string, tags
                            // included.
                            text = QUAVORIX.Translation.Trl.T("To import/export values from the 'prices' table you have to follow a specific columns order." +
                                "<br>The first column has to be the price level code." +
                                "<br>The following columns will refer to this level until the next column definition of price level code." +
                                "<br><br><b>i.e.</b>" +
                                "<br><b>Col  Table    Field           Ref table    Ref field</b>" +
                                "<br><i>04   prices   pricelevel_id   pricelevels  code</i>" +
                                "<br><i>05   prices   price</i>");
                            info = new DevExpress.Utils.ToolTipControlInfo(new CellToolTipInfo(hitInfo.RowHandle, hitInfo.Column, "cell"), text);
                        }
                        else if (tableName.ToLower() == "barcodes")
                        {
                            text = QUAVORIX.Translation.Trl.T("To import/export values from the 'barcodes' table you have to follow a specific columns order." +
                                "<br>The first column has to be the barcode." +
                                "<br>The following columns will refer to this barcode until the next column definition of barcode." +
                                "<br><br><b>i.e.</b>" +
                                "<br><b>Col  Table    Field</b>" +
                                "<br><i>04  barcodes barcode</i>" +
                                "<br><i>05  barcodes description</i>");
                            info = new DevExpress.Utils.ToolTipControlInfo(new CellToolTipInfo(hitInfo.RowHandle, hitInfo.Column, "cell"), text);
                        }
                        else if (tableName.ToLower() == "groups")
                        {
                            text = QUAVORIX.Translation.Trl.T("To import/export values from the 'groups' table you have to follow a specific columns order." +
                                "<br>The first column has to be the group code and has to be related to one of the four groups of the article." +
                                "<br>The following columns will refer to this group until the next column definition of group code." +
                                "<br><br><b>i.e.</b>" +
                                "<br><b>Col  Table     Field        Ref table  Ref field</b>" +
                                "<br><i>04  articles  group_a_id   groups     code</i>" +
                                "<br><i>04  groups    description</i>" +
                                "<br><i>05  groups    notes1</i>");
                            info = new DevExpress.Utils.ToolTipControlInfo(new CellToolTipInfo(hitInfo.RowHandle, hitInfo.Column, "cell"), text);
                        }
                    }

                    // The hint text contains <br>, <b> and <i> tags, so AllowHtmlText must be
                    // enabled for the tags to be rendered.
                    if (info != null)
                    {
                        //HTML text
                        info.SuperTip = new SuperToolTip();
                        SuperToolTipSetupArgs sttSetupArgs = new SuperToolTipSetupArgs();
                        // The hint title is the caption of the hovered column, for example Export
                        // reference value.
                        sttSetupArgs.Title.Text = hitInfo.Column.Caption;
                        sttSetupArgs.Title.Image = QUAVORIX.Admin.Properties.Resources.About;
                        sttSetupArgs.Contents.Text = text;
                        info.SuperTip.Setup(sttSetupArgs);
                        info.SuperTip.AllowHtmlText = DefaultBoolean.True;
                        info.ToolTipType = ToolTipType.SuperTip;
                    }
                }
            }
            finally
            {
                // This is assigned in finally so that every path, including an early return or an
                // exception, leaves e.Info with a value, which may be null.
                e.Info = info;
                if (e.Info != null)
                    e.Info.HideHintOnMouseMove = false; //Keep the tooltip displayed
            }
        }

        /// <summary>
        /// Runs when the search grid is filled and sets its starting sort to the CODE column.
        /// </summary>
        private void ImportExportArticlesForm_FillingSearchGrid(GridControl grdSearch, GridView vwSearch)
        {
            // Default order: CODE ascending
            ApplySpecialSortToSearchGrid("CODE", DbSortMode.Default);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds ttcHints, so disposing it also releases the tooltip controller.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportExportArticlesForm));
            this.riIntColumnEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.tabInterfaceParameters = new DevExpress.XtraTab.XtraTabControl();
            this.tabFieldMapping = new DevExpress.XtraTab.XtraTabPage();
            this.chkHasHeader = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.edDescription = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.grdMapping = new QUAVORIX.Admin.Components.DbGrid();
            this.vwMapping = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.ttcHints = new DevExpress.Utils.ToolTipController(this.components);
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.riIntColumnEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabInterfaceParameters)).BeginInit();
            this.tabInterfaceParameters.SuspendLayout();
            this.tabFieldMapping.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkHasHeader.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdMapping)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwMapping)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.tabInterfaceParameters);
            // 
            // dbController
            // 
            this.dbController.DbTableName = "ARTICLES_IMPEXP_MAP";
            this.dbController.MultipleSelection = false;
            this.dbController.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.dbController.SearchStatement = new string[] {
        "select id,code,description from ARTICLES_IMPEXP_MAP"};
            this.dbController.BeforeInsert += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.DbControllerBeforeInsertOrUpdate);
            this.dbController.BeforeUpdate += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.DbControllerBeforeInsertOrUpdate);
            this.dbController.BeforeDelete += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_BeforeDelete);
            this.dbController.AfterSetupControls += new QUAVORIX.Admin.Components.SimpleEvent(this.dbController_AfterSetupControls);
            // 
            // riIntColumnEdit
            // 
            this.riIntColumnEdit.AutoHeight = false;
            this.riIntColumnEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.riIntColumnEdit.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.riIntColumnEdit.Name = "riIntColumnEdit";
            this.riIntColumnEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.riIntColumnEdit_EditValueChanging);
            this.riIntColumnEdit.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.ColumnEdit_ParseEditValue);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.DefaultExt = "*.xlsx";
            this.openFileDialog1.Filter = "Excel files|*.xlsx";
            // 
            // tabInterfaceParameters
            // 
            this.tabInterfaceParameters.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabInterfaceParameters.Location = new System.Drawing.Point(6, 5);
            this.tabInterfaceParameters.Name = "tabInterfaceParameters";
            this.tabInterfaceParameters.SelectedTabPage = this.tabFieldMapping;
            this.tabInterfaceParameters.Size = new System.Drawing.Size(766, 591);
            this.tabInterfaceParameters.TabIndex = 0;
            this.tabInterfaceParameters.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabFieldMapping});
            // 
            // tabFieldMapping
            // 
            this.tabFieldMapping.Controls.Add(this.chkHasHeader);
            this.tabFieldMapping.Controls.Add(this.edDescription);
            this.tabFieldMapping.Controls.Add(this.lblDescription);
            this.tabFieldMapping.Controls.Add(this.edCode);
            this.tabFieldMapping.Controls.Add(this.lblCode);
            this.tabFieldMapping.Controls.Add(this.grdMapping);
            this.tabFieldMapping.Name = "tabFieldMapping";
            this.tabFieldMapping.Size = new System.Drawing.Size(760, 563);
            this.tabFieldMapping.Text = "Fields mapping";
            // 
            // chkHasHeader
            // 
            this.chkHasHeader.DbController = this.dbController;
            this.chkHasHeader.DbFieldName = "HAS_HEADER";
            this.chkHasHeader.Location = new System.Drawing.Point(319, 19);
            this.chkHasHeader.Name = "chkHasHeader";
            this.chkHasHeader.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.chkHasHeader.Properties.Appearance.Options.UseBackColor = true;
            this.chkHasHeader.Properties.Appearance.Options.UseFont = true;
            this.chkHasHeader.Properties.Caption = "Has columns header";
            this.chkHasHeader.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.chkHasHeader.Size = new System.Drawing.Size(195, 19);
            this.chkHasHeader.TabIndex = 2;
            // 
            // edDescription
            // 
            this.edDescription.DbController = this.dbController;
            this.edDescription.DbFieldName = "DESCRIPTION";
            this.edDescription.LabelControl = this.lblDescription;
            this.edDescription.Location = new System.Drawing.Point(128, 48);
            this.edDescription.Name = "edDescription";
            this.edDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edDescription.Size = new System.Drawing.Size(386, 20);
            this.edDescription.TabIndex = 4;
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
            this.lblDescription.Location = new System.Drawing.Point(11, 45);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDescription.Size = new System.Drawing.Size(106, 26);
            this.lblDescription.TabIndex = 3;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edCode
            // 
            this.edCode.DbController = this.dbController;
            this.edCode.DbFieldName = "CODE";
            this.edCode.LabelControl = this.lblCode;
            this.edCode.Location = new System.Drawing.Point(128, 18);
            this.edCode.Name = "edCode";
            this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edCode.Size = new System.Drawing.Size(161, 20);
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
            this.lblCode.Location = new System.Drawing.Point(11, 15);
            this.lblCode.Name = "lblCode";
            this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCode.Size = new System.Drawing.Size(106, 26);
            this.lblCode.TabIndex = 0;
            this.lblCode.Text = "Code";
            this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // grdMapping
            // 
            this.grdMapping.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdMapping.CanMerge = false;
            this.grdMapping.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdMapping.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("SRC_COLUMN", "Excel source column", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, 2147483647, 0, null, System.Drawing.Color.Red, 0, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("DEST_TABLE_NAME", "QUAVORIX table", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, 2147483647, 0, null, System.Drawing.Color.Red, 0, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("DEST_FIELD_NAME", "QUAVORIX field", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, 2147483647, 0, null, System.Drawing.Color.Red, 0, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("REFERENCE_TABLE", "Reference table", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, 2147483647, 0, null, System.Drawing.Color.Red, 0, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("REFERENCE_FIELD", "Reference field", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, 2147483647, 0, null, System.Drawing.Color.Red, 0, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("REFERENCE_VALUE", "Export reference value", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, 2147483647, 0, null, System.Drawing.Color.Red, 0, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("DEFAULT_VALUE", "Import default value", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, 2147483647, 0, null, System.Drawing.Color.Red, 0, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdMapping.DbController = this.dbController;
            this.grdMapping.DbTableName = "ARTICLES_IMPEXP_MAP_FIELDS";
            this.grdMapping.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdMapping.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdMapping.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdMapping.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdMapping.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdMapping.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdMapping.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdMapping.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdMapping.ForeignKeyField = "ARTICLES_MAPPING_ID";
            this.grdMapping.Location = new System.Drawing.Point(11, 83);
            this.grdMapping.MainView = this.vwMapping;
            this.grdMapping.Name = "grdMapping";
            this.grdMapping.OrderBy = "SRC_COLUMN";
            this.grdMapping.Size = new System.Drawing.Size(741, 474);
            this.grdMapping.TabIndex = 5;
            this.grdMapping.ToolTipController = this.ttcHints;
            this.grdMapping.UseEmbeddedNavigator = true;
            this.grdMapping.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwMapping});
            // 
            // vwMapping
            // 
            this.vwMapping.GridControl = this.grdMapping;
            this.vwMapping.Name = "vwMapping";
            this.vwMapping.OptionsCustomization.AllowColumnMoving = false;
            this.vwMapping.OptionsCustomization.AllowFilter = false;
            this.vwMapping.OptionsCustomization.AllowGroup = false;
            this.vwMapping.OptionsCustomization.AllowQuickHideColumns = false;
            this.vwMapping.OptionsView.EnableAppearanceEvenRow = true;
            this.vwMapping.OptionsView.EnableAppearanceOddRow = true;
            this.vwMapping.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwMapping.OptionsView.ShowGroupPanel = false;
            this.vwMapping.CustomRowCellEditForEditing += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.vwMapping_CustomRowCellEditForEditing);
            this.vwMapping.CustomColumnSort += new DevExpress.XtraGrid.Views.Base.CustomColumnSortEventHandler(this.vwMapping_CustomColumnSort);
            // 
            // ttcHints
            // 
            this.ttcHints.AutoPopDelay = 15500;
            this.ttcHints.Rounded = true;
            this.ttcHints.ShowBeak = true;
            this.ttcHints.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.ttcHints_GetActiveObjectInfo);
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "*.xlsx";
            this.saveFileDialog.Filter = "Excel files|*.xlsx";
            // 
            // ImportExportArticlesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(974, 601);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "Import/Export Articles Configuration";
            this.Name = "ImportExportArticlesForm";
            this.RelativeItemTypeName = "";
            this.RibbonPageGroupName = "Tools";
            this.RibbonPageName = "System";
            this.Text = "Import/Export Articles Configuration";
            this.Load += new System.EventHandler(this.ImportExportArticlesForm_Load);
            this.FillingSearchGrid += new QUAVORIX.Admin.Components.FormBase.FillSearchGridEvent(this.ImportExportArticlesForm_FillingSearchGrid);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.riIntColumnEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabInterfaceParameters)).EndInit();
            this.tabInterfaceParameters.ResumeLayout(false);
            this.tabFieldMapping.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkHasHeader.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdMapping)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwMapping)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
