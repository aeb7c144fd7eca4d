using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// Grid of the rows of a child table of the form's record (DbTableName, joined to the record by
    /// ForeignKeyField). The rows are loaded with the record into its child table and edited there:
    /// added rows get negative IDs and are inserted when the record is saved, deleted ones deleted.
    /// DbColumns gives the columns, their captions and editors (lookup combos, check boxes, dates,
    /// numbers); ChildGrids are detail grids whose tables hang below each row.
    /// </summary>
    public class DbGrid : GridControl, IMultilanguageGridControl
    {
        public delegate void BeforeDeleteRowDelegate(GridView view, int focusedRowHandle, ref bool abort);

        private string dbTableName;
        private string foreignKeyField = "";
        private string primaryKeyField = "ID";
        private string dbLanguageTableName;
        private DbDataTable shownTable;
        private readonly List<int> codeAddedRows = new List<int>();

        public DbGrid()
        {
            DbColumns = new GridColumnDataCollection();
            ChildGrids = new DbGrid[0];
        }

        #region Properties
        [Category("QUAVORIX Admin"), Description("The DbController object that owns the grid.")]
        public DbController DbController { get; set; }

        [Category("QUAVORIX Admin"), Description("The name of the table managed by the grid.")]
        public string DbTableName
        {
            get { return dbTableName; }
            set { dbTableName = value?.ToUpper(); }
        }

        [Category("QUAVORIX Admin"), Description("The field of the grid table that holds the ID of the master record."), DefaultValue("")]
        public string ForeignKeyField
        {
            get { return foreignKeyField; }
            set { foreignKeyField = value?.ToUpper() ?? ""; }
        }

        [Category("QUAVORIX Admin"), DefaultValue("ID")]
        public string PrimaryKeyField
        {
            get { return primaryKeyField; }
            set { primaryKeyField = value?.ToUpper() ?? ""; }
        }

        [Category("QUAVORIX Admin"), Description("The table of the texts per language of the grid rows")]
        public string DbLanguageTableName
        {
            get { return dbLanguageTableName; }
            set { dbLanguageTableName = string.IsNullOrEmpty(value) ? null : value.ToUpper(); }
        }

        [Category("QUAVORIX Admin"), Description("ORDER BY of the rows")]
        public string OrderBy { get; set; }

        [Category("QUAVORIX Admin"), Description("Conditions added to the query of the rows")]
        public string[] ExtraFilter { get; set; }

        [Category("QUAVORIX Admin"), Description("The list of columns handled in the grid"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GridColumnDataCollection DbColumns { get; }

        [Category("QUAVORIX Admin"), Description("Detail grids of the rows")]
        public DbGrid[] ChildGrids { get; set; }

        [Category("QUAVORIX Admin"), Description("With several records selected, show the rows of all of them"), DefaultValue(false)]
        public bool CanMerge { get; set; }

        [Category("QUAVORIX Admin"), Description("Open the details (ChildGrids) of the first row when the rows are shown"), DefaultValue(true)]
        public bool AutoExpandDetails { get; set; } = true;

        /// <summary>
        /// True while the grid shows the rows of several selected records (CanMerge).
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool MergedData { get; set; }

        /// <summary>
        /// The table of the shown rows (the selected record's child table, or the one set by code,
        /// shown after the table's structure and the columns); with no record shown an empty table.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DbDataTable DataSource
        {
            get { return shownTable ?? (base.DataSource == null ? new DbDataTable(DbTableName ?? "") : (base.DataSource as MemDataTable)?.DbDataTable); }
            set
            {
                shownTable = value;
                MergedData = false;
                // On a form of grids only the record carries the grids' rows: the rows set by code are its rows now.
                DbDataRecord record = value != null && DbController != null && string.IsNullOrEmpty(DbController.DbTableName) && DbController.SelectedRecords.RecordCount == 1 ? DbController.SelectedRecords.GetRecord(0) : null;
                if (record?.GetTable(value.DbTableName) != null)
                    record.AddOrReplaceTable(value);
                base.DataSource = value == null ? null : WithLookupColumns(new MemDataTable(value, Structure(DbTableName ?? value.DbTableName)));
            }
        }

        /// <summary>
        /// The shown rows get a text column FIELD_LOOKUP beside each lookup column: the grid editors
        /// and the forms write the looked-up description there.
        /// </summary>
        private DataTable WithLookupColumns(DataTable table)
        {
            foreach (GridColumnData column in DbColumns)
                if (column.LookupSql != null && column.DbFieldName != null && !table.Columns.Contains(column.DbFieldName + "_LOOKUP"))
                    table.Columns.Add(column.DbFieldName + "_LOOKUP", typeof(string));
            return table;
        }

        /// <summary>
        /// The grid view showing the rows.
        /// </summary>
        public new GridView MainView
        {
            get { return base.MainView as GridView; }
            set { base.MainView = value; }
        }

        public event BeforeDeleteRowDelegate BeforeDeleteRow;
        public event CustomizeSearch CustomizeSearch;
        #endregion

        #region Loading
        /// <summary>
        /// The query of the grid's rows of a master record: the table's fields, the columns computed
        /// by SQL (DbFieldSql), the lookup tables that ORDER BY, the extra filter, those columns or
        /// the form's conditions (CustomizeSearch) name, then those conditions.
        /// </summary>
        private string RowsQuery(object parentID)
        {
            var fields = new List<string> { DbTableName + ".*" };
            fields.AddRange(DbColumns.Cast<GridColumnData>().Where(c => c.DbFieldSql != null).Select(c => string.Join("\n", c.DbFieldSql)));
            string tables = DbTableName;
            var customized = new SqlParser("SELECT * FROM " + DbTableName);
            CustomizeSearch?.Invoke(customized); // the form's conditions may name lookup tables too
            string extra = (string.Join("\n", ExtraFilter ?? new string[0]) + "\n" + customized.AdditionalConditions).Replace("@#ID#@", SqlHelper.ToChar(parentID)); // the master record's id
            foreach (GridColumnData column in DbColumns)
            {
                if (!column.IsLookup)
                    continue;
                string alias = column.ParsedLookup.FirstTableNameOrAlias;
                string first = System.Text.RegularExpressions.Regex.Split(column.ParsedLookup.Tables, @"\s+(?:(?:LEFT|RIGHT|INNER|FULL|CROSS)\s+)?(?:OUTER\s+)?JOIN\s+|,", System.Text.RegularExpressions.RegexOptions.IgnoreCase)[0].Trim();
                string[] words = first.Split(new[] { ' ', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length > 2 && words[words.Length - 2].ToUpper() != "AS" || alias == DbTableName)
                    continue;
                if ((OrderBy ?? "").IndexOf(alias + ".", StringComparison.OrdinalIgnoreCase) >= 0 || extra.IndexOf(alias + ".", StringComparison.OrdinalIgnoreCase) >= 0
                    || DbColumns.Cast<GridColumnData>().Any(c => c.DbFieldSql != null && string.Join("\n", c.DbFieldSql).IndexOf(alias + ".", StringComparison.OrdinalIgnoreCase) >= 0)
                    || NamesColumnOnlyOf(words[0], extra))
                    tables += " LEFT JOIN " + first + " ON " + alias + ".id = " + DbTableName + "." + column.DbFieldName;
            }
            var parser = new SqlParser("SELECT " + string.Join(",\n", fields) + "\nFROM " + tables + (string.IsNullOrEmpty(ForeignKeyField) ? "" : "\nWHERE " + DbTableName + "." + ForeignKeyField + " = " + SqlHelper.ToChar(parentID)) + (string.IsNullOrEmpty(OrderBy) ? "" : "\nORDER BY " + OrderBy));
            if (extra.Trim() != "")
                parser.AdditionalConditions += " " + extra;
            return parser.ToString();
        }

        /// <summary>
        /// True when the conditions, as run (macros replaced, subqueries left out), name unqualified
        /// a column that the lookup table has and the grid's table lacks (the Active Operators View's
        /// !!PermissionProfilesLevelJoin and !!VisibilityChildFilter name the operators' columns).
        /// </summary>
        private bool NamesColumnOnlyOf(string lookupTable, string conditions)
        {
            if (conditions.Trim() == "" || !System.Text.RegularExpressions.Regex.IsMatch(lookupTable, @"^\w+$"))
                return false;
            var parser = new SqlParser("SELECT * FROM " + DbTableName);
            parser.AdditionalConditions += " " + conditions;
            string text = System.Text.RegularExpressions.Regex.Replace(parser.ToString(), @"\(\s*SELECT\b[^()]*\)", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            TableStructure own = Globals.GetTableStructure(DbTableName), lookup = Globals.GetTableStructure(lookupTable);
            return Enumerable.Range(0, lookup.FieldCount).Select(i => lookup[i].Name)
                .Any(name => own.IndexOf(name) < 0 && System.Text.RegularExpressions.Regex.IsMatch(text, @"(?<![\w.])" + System.Text.RegularExpressions.Regex.Escape(name) + @"(?!\w)", System.Text.RegularExpressions.RegexOptions.IgnoreCase));
        }

        private DbDataTable ReadRows(object parentID)
        {
            DbDataTable table = Globals.SelectTable(DbTableName, RowsQuery(parentID));
            table.ForeignKeyField = ForeignKeyField;
            table.PrimaryKeyFieldName = PrimaryKeyField;
            // The rows come with the text the lookup combos show (FIELD_LOOKUP, never saved).
            foreach (GridColumnData column in DbColumns)
            {
                string lookupField = column.DbFieldName + "_LOOKUP";
                RepositoryItem editor = RepositoryItems[column.DbFieldName ?? ""];
                if (!(editor is GridSearchComboBox || editor is GridComboBox) || !table.FieldPresent(column.DbFieldName) || table.FieldPresent(lookupField))
                    continue;
                table.AddFieldType(lookupField, typeof(string));
                foreach (DbDataRecord row in table)
                    row[lookupField] = LookupText(editor, row[column.DbFieldName]);
            }
            foreach (DbDataRecord row in table)
            {
                foreach (GridColumnData column in DbColumns)
                    if (column.Temporary && row.FieldPresent(column.DbFieldName))
                        row.GetField(column.DbFieldName).Temporary = true;
                foreach (DbGrid child in ChildGrids)
                    child.LoadRecordTable(row);
            }
            return table;
        }

        /// <summary>
        /// Loads the rows of the master record into its child table (empty for a new record).
        /// </summary>
        public void LoadRecordTable(DbDataRecord master)
        {
            object id = master.FieldPresent(master.CurrentPrimaryKeyFieldName) ? master[master.CurrentPrimaryKeyFieldName] : DBNull.Value;
            master.AddOrReplaceTable(ReadRows(id is DBNull ? 0 : id));
        }

        /// <summary>
        /// The rows of a master record, for a grid shown without a controller.
        /// </summary>
        public DbDataTable SelectData(int parentID = 0)
        {
            return ReadRows(parentID);
        }

        private TableStructure Structure(string tableName)
        {
            TableStructure structure = Globals.GetTableStructure(tableName);
            foreach (GridColumnData column in DbColumns)
                if (structure.IndexOf(column.DbFieldName) < 0)
                    structure.AddField(new FieldStructure { Name = column.DbFieldName, Type = ToFieldType(column.FieldType), Nullable = true });
            return structure;
        }

        private static FieldTypes ToFieldType(GridColumnFieldTypes type)
        {
            switch (type)
            {
                case GridColumnFieldTypes.Int: return FieldTypes.Int;
                case GridColumnFieldTypes.Currency: return FieldTypes.Currency;
                case GridColumnFieldTypes.Bool: return FieldTypes.Bool;
                case GridColumnFieldTypes.Date: return FieldTypes.Date;
                case GridColumnFieldTypes.DateTime: return FieldTypes.DateTime;
                case GridColumnFieldTypes.Float: return FieldTypes.Float;
                case GridColumnFieldTypes.Image: return FieldTypes.Image;
                default: return FieldTypes.String;
            }
        }

        /// <summary>
        /// Shows the grid table of the selected record; with several records the rows of all of
        /// them when CanMerge (read only), else nothing.
        /// </summary>
        public void ShowRecordTables(DbDataTable selected)
        {
            codeAddedRows.Clear();
            MergedData = false;
            if (selected.RecordCount == 1 && selected.GetRecord(0).GetTable(DbTableName) != null)
            {
                shownTable = selected.GetRecord(0).GetTable(DbTableName);
                object parentID = selected.GetRecord(0).FieldPresent(selected.PrimaryKeyFieldName) ? selected.GetRecord(0)[selected.PrimaryKeyFieldName] : null;
                var structures = new List<TableStructure> { Structure(DbTableName) };
                foreach (DbGrid child in ChildGrids)
                {
                    TableStructure childStructure = child.Structure(child.DbTableName);
                    childStructure.ForeignKeyField = child.ForeignKeyField;
                    structures.Add(childStructure);
                }
                var dataSet = new MemDataSet(shownTable, structures.ToArray(), () => SafeConvert.ToInt32(parentID));
                int rowsRead = shownTable.RecordCount;
                base.DataSource = WithLookupColumns(dataSet.MasterTable);
                // Rows the form adds as the rows are shown (its DataSourceChanged) are added by code.
                for (int i = rowsRead; i < shownTable.RecordCount; i++)
                    if (shownTable.GetRecord(i).FieldPresent(PrimaryKeyField))
                        CodeAddedRowModified(SafeConvert.ToInt32(shownTable.GetRecord(i)[PrimaryKeyField]));
                if (AutoExpandDetails && ChildGrids.Length > 0 && MainView.DataRowCount > 0)
                    MainView.SetMasterRowExpandedEx(0, 0, true);
                return;
            }
            shownTable = null;
            if (CanMerge && selected.RecordCount > 1)
            {
                var merged = new DataTable(DbTableName);
                foreach (DbDataRecord record in selected)
                {
                    DbDataTable table = record.GetTable(DbTableName);
                    if (table == null)
                        continue;
                    DataTable rows = WithLookupColumns(new MemDataTable(table.Copy(true), Structure(DbTableName)));
                    merged.Merge(rows, false, MissingSchemaAction.Add);
                }
                base.DataSource = merged;
                MergedData = true;
                return;
            }
            // No record: an empty table of the grid's fields, which the form's handlers may fill as a new record's.
            var empty = new DbDataTable(DbTableName);
            TableStructure structure = Structure(DbTableName);
            for (int i = 0; i < structure.FieldCount; i++)
                empty.AddFieldType(structure[i].Name, structure[i].Type == FieldTypes.String ? typeof(string) : structure[i].Type == FieldTypes.Date || structure[i].Type == FieldTypes.DateTime ? typeof(DateTime) : typeof(decimal));
            base.DataSource = WithLookupColumns(new MemDataTable(empty, structure));
        }

        /// <summary>
        /// Shows in the empty cells of the shown rows what the form's handlers put into their
        /// records after the rows were shown (the dietary information form's pictures).
        /// </summary>
        public void ShowRecordValues()
        {
            if (shownTable == null || !(base.DataSource is DataTable rows) || !rows.Columns.Contains(PrimaryKeyField))
                return;
            ILookup<object, DataRow> shown = rows.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted).ToLookup(r => r[PrimaryKeyField]);
            foreach (DataRow loaded in new MemDataTable(shownTable, Structure(DbTableName)).Rows)
                foreach (DataRow row in shown[loaded[PrimaryKeyField]])
                    foreach (DataColumn column in loaded.Table.Columns)
                        if (row[column.ColumnName] is DBNull && !(loaded[column] is DBNull))
                            row[column.ColumnName] = loaded[column];
        }

        /// <summary>
        /// Empties the grid.
        /// </summary>
        public void Clear()
        {
            shownTable = null;
            MergedData = false;
            base.DataSource = null;
        }

        /// <summary>
        /// True when rows were added, changed or deleted (rows added by code do not count).
        /// </summary>
        public bool IsDataModified()
        {
            if (shownTable == null)
                return false;
            if (shownTable.DeletedRecordCount > 0)
                return true;
            foreach (DbDataRecord row in shownTable)
            {
                int id = row.FieldPresent(PrimaryKeyField) ? SafeConvert.ToInt32(row[PrimaryKeyField]) : 0;
                if (codeAddedRows.Contains(id))
                    continue;
                if (id <= 0 && row.FieldPresent(PrimaryKeyField) || row.IsDataModified(null, true))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// A row added by code: it does not count as a change of the grid.
        /// </summary>
        public void CodeAddedRowModified(int rowID)
        {
            if (!codeAddedRows.Contains(rowID))
                codeAddedRows.Add(rowID);
            // The controller asks the record's tables whether they changed: it learns the row too
            // (under 0 when the record has no key, on a form of grids only).
            if (DbController != null && DbTableName != null && DbController.SelectedRecords.RecordCount == 1)
                DbController.AddCodeAddedRow(DbTableName, DbController.SelectedRecords.GetRecord(0).FieldPresent(DbController.DbPrimaryKeyFieldName) ? DbController.SelectedRecords.GetRecord(0).GetPrimaryKey(DbController.DbPrimaryKeyFieldName) : 0, rowID);
        }

        /// <summary>
        /// Adds a row by code to the shown rows (it gets its negative ID there); it does not count
        /// as a change of the grid.
        /// </summary>
        public DataRow AddRowByCode()
        {
            // A grid with no record shown yet gets an empty table to take the row.
            if (base.DataSource == null && DbTableName != null)
                DataSource = SelectData();
            if (!(base.DataSource is DataTable rows))
                return null;
            DataRow row = rows.NewRow();
            rows.Rows.Add(row);
            if (rows.Columns.Contains(PrimaryKeyField))
                CodeAddedRowModified(SafeConvert.ToInt32(row[PrimaryKeyField]));
            return row;
        }

        /// <summary>
        /// The language table of a row, read when the row has none yet (not with the rows: the shown
        /// data set takes the tables of its child grids only).
        /// </summary>
        public DbDataTable GetLanguageTable(DataRow gridRow)
        {
            if (DbLanguageTableName == null || gridRow == null || shownTable == null)
                return null;
            DbDataRecord record = shownTable.GetRecordByID(PrimaryKeyField, SafeConvert.ToInt32(gridRow[PrimaryKeyField]));
            if (record == null)
                return null;
            DbDataTable texts = record.GetTable(DbLanguageTableName);
            if (texts == null)
            {
                texts = Globals.SelectTable(DbLanguageTableName, "SELECT * FROM " + DbLanguageTableName + " WHERE parent_id = " + SafeConvert.ToInt32(record[PrimaryKeyField]));
                texts.ForeignKeyField = "PARENT_ID";
                record.AddTable(texts);
            }
            return texts;
        }

        /// <summary>
        /// Marks a cell of the row shown at the index as wrong.
        /// </summary>
        public void SetCellError(int rowIndex, string fieldName, string error)
        {
            if (MainView is GridView view && view.Columns.ColumnByFieldName(fieldName) is GridColumn column)
            {
                view.FocusedRowHandle = rowIndex;
                view.FocusedColumn = column;
                view.SetColumnError(column, error);
            }
        }
        #endregion

        #region Columns
        /// <summary>
        /// Makes the columns of DbColumns with their editors: fixed items, lookup combos (search or
        /// tree combos when the column says so), check boxes, dates, memos and numbers after the
        /// column's type; columns that mark rows colour them.
        /// </summary>
        public void Setup()
        {
            if (!(MainView is GridView view) || string.IsNullOrEmpty(DbTableName))
                return;
            TableStructure structure = Globals.Server == null ? null : Globals.GetTableStructure(DbTableName);
            view.Columns.Clear();
            RepositoryItems.Clear();
            foreach (GridColumnData data in DbColumns)
                SetCellStyle(data, view, structure);
            view.RowStyle -= HighlightRow;
            view.RowStyle += HighlightRow;
            view.KeyDown -= DeleteRowKey;
            view.KeyDown += DeleteRowKey;
            view.CustomColumnDisplayText -= ShowLookupText;
            view.CustomColumnDisplayText += ShowLookupText;
            view.CellValueChanged -= FillLookupText;
            view.CellValueChanged += FillLookupText;
            if (DbController == null && shownTable == null && Globals.Server != null)
                DataSource = Globals.SelectTable(DbTableName, "SELECT * FROM " + DbTableName + " WHERE 1=0"); // a grid the form fills itself starts empty
            foreach (DbGrid child in ChildGrids)
            {
                child.Setup();
                if (LevelTree.Nodes[child.DbTableName] == null) // the child's view shows the rows of its table's relation
                    LevelTree.Nodes.Add(child.DbTableName, child.MainView);
            }
        }

        /// <summary>
        /// Makes (or makes again) the grid column of one of DbColumns with its editor.
        /// </summary>
        public void SetCellStyle(GridColumnData data)
        {
            if (MainView is GridView view && !string.IsNullOrEmpty(DbTableName))
                SetCellStyle(data, view, Globals.Server == null ? null : Globals.GetTableStructure(DbTableName));
        }

        private void SetCellStyle(GridColumnData data, GridView view, TableStructure structure)
        {
            data.OwnerGrid = this;
            GridColumn column = view.Columns.ColumnByFieldName(data.DbFieldName);
            bool madeAgain = column != null;
            if (madeAgain)
                RepositoryItems.Remove(column.ColumnEdit);
            else
                column = view.Columns.AddVisible(data.DbFieldName, Trl.T(data.ColumnCaption));
            column.Visible = data.ColumnMode != ColumnModes.Hidden && data.ColumnMode != ColumnModes.HighlightHidden;
            if (column.Visible && !madeAgain) // a column made again keeps its place
                column.VisibleIndex = view.VisibleColumns.Count;
            if (data.ColumnWidth > 0)
                column.Width = data.ColumnWidth;
            RepositoryItem editor = CreateEditor(data, view, structure == null || structure.IndexOf(data.DbFieldName) < 0 ? null : structure[data.DbFieldName]);
            if (editor != null)
            {
                editor.Name = data.DbFieldName;
                RepositoryItems.Add(editor);
                column.ColumnEdit = editor;
            }
        }

        private RepositoryItem CreateEditor(GridColumnData data, GridView view, FieldStructure field)
        {
            if (data.ComboItems.Count > 0)
            {
                var combo = new RepositoryItemImageComboBox();
                foreach (ComboItem item in data.ComboItems)
                    combo.Items.Add(new ImageComboBoxItem(Trl.T(item.Description), item.ID, -1));
                return combo;
            }
            if (data.IsLookup)
            {
                if (data.UseTreeSearchCombo)
                    return new GridTreeSearchComboBox(this, view.Name) { ComboFillSql = data.ParsedLookup, SearchColumnNames = data.SearchColumnNames ?? new[] { Trl.T("Code"), Trl.T("Description") }, NullDescription = data.NullDescription, Nullable = field == null || field.Nullable };
                if (data.PageSize < int.MaxValue || data.ParsedLookup.Fields.Count > 2) // code and description: a search list
                    return new GridSearchComboBox(this, view.Name) { ComboFillSql = data.ParsedLookup, SearchColumnNames = data.SearchColumnNames ?? new[] { Trl.T("Code"), Trl.T("Description") }, NullDescription = data.NullDescription, PageSize = data.PageSize, Nullable = field == null || field.Nullable };
                var lookup = new GridComboBox(this) { ComboFillSql = data.ParsedLookup, NullDescription = data.NullDescription, Nullable = field == null || field.Nullable };
                if (Globals.Server != null)
                    lookup.FillComboBox();
                return lookup;
            }
            FieldTypes type = field?.Type ?? ToFieldType(data.FieldType);
            if (data.FieldType == GridColumnFieldTypes.Bool || type == FieldTypes.Bool)
                return new GridBooleanEditor();
            if (data.FieldType == GridColumnFieldTypes.Date || type == FieldTypes.Date)
                return new GridDateEditor();
            if (data.FieldType == GridColumnFieldTypes.DateTime || type == FieldTypes.DateTime)
                return new GridDateTimeEditor();
            if (data.FieldType == GridColumnFieldTypes.MemoString)
                return new GridMemoEditor(this);
            if (data.FieldType == GridColumnFieldTypes.Image || type == FieldTypes.Image)
                return new RepositoryItemPictureEdit();
            var text = new GridTextEditor(this) { Nullable = field == null || field.Nullable, Positive = field != null && field.Positive };
            text.SetEditType(type == FieldTypes.Int ? TextEditEditTypes.Integer : type == FieldTypes.Currency ? TextEditEditTypes.Currency : type == FieldTypes.Float ? TextEditEditTypes.Float : TextEditEditTypes.String,
                field?.NumericPrecision > 0 ? field.NumericPrecision : 18, field?.NumericScale ?? 0, field?.StringSize > 0 ? field.StringSize : 0); // an integer column of PostgreSQL has no precision
            if (DbLanguageTableName != null && text.EditType == TextEditEditTypes.String && Globals.MultilanguageEnabled)
                text.SetAsMultilanguage();
            return text;
        }

        private void HighlightRow(object sender, RowStyleEventArgs e)
        {
            var view = (GridView)sender;
            foreach (GridColumnData data in DbColumns)
            {
                if (data.ColumnMode != ColumnModes.HighlightHidden && data.ColumnMode != ColumnModes.HighlightShow)
                    continue;
                DataRow row = view.GetDataRow(e.RowHandle);
                if (row != null && row.Table.Columns.Contains(data.DbFieldName) && SafeConvert.ToInt32(row[data.DbFieldName]) == 1)
                    e.Appearance.BackColor = data.HighlightColor;
            }
        }

        /// <summary>
        /// A lookup cell shows the text of its own row's FIELD_LOOKUP (the search combos give the
        /// focused row's text, which other rows showed too).
        /// </summary>
        private void ShowLookupText(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs e)
        {
            DataRow row = ((GridView)sender).GetDataRow(e.RowHandle);
            string lookupField = e.Column.FieldName + "_LOOKUP";
            if (row != null && e.Value != null && !(e.Value is DBNull) && row.Table.Columns.Contains(lookupField) && !(row[lookupField] is DBNull))
                e.DisplayText = row[lookupField].ToString();
        }

        /// <summary>
        /// A value typed into a search combo cell (not chosen in its list), or chosen in a plain
        /// combo, gets its row's FIELD_LOOKUP as the rows read get theirs.
        /// </summary>
        private void FillLookupText(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            DataRow row = ((GridView)sender).GetDataRow(e.RowHandle);
            string lookupField = e.Column.FieldName + "_LOOKUP";
            RepositoryItem editor = RepositoryItems[e.Column.FieldName];
            if (row == null || !(editor is GridSearchComboBox || editor is GridComboBox) || !row.Table.Columns.Contains(lookupField))
                return;
            row[lookupField] = LookupText(editor, row[e.Column.FieldName]);
        }

        /// <summary>
        /// The text of a value in FIELD_LOOKUP: the code and description of a search combo, the
        /// item of a plain combo.
        /// </summary>
        private static object LookupText(RepositoryItem editor, object value)
        {
            if (value is DBNull)
                return DBNull.Value;
            if (editor is GridComboBox combo)
                return combo.Items.GetItem(value)?.Description ?? (object)DBNull.Value;
            ((GridSearchComboBox)editor).GetCodeDescription(value, out string code, out string text);
            return (code + " " + text).Trim();
        }

        private void DeleteRowKey(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode != System.Windows.Forms.Keys.Delete || !(sender is GridView view) || view.FocusedRowHandle < 0 || !view.OptionsBehavior.Editable || view.IsEditing)
                return;
            bool abort = false;
            BeforeDeleteRow?.Invoke(view, view.FocusedRowHandle, ref abort);
            if (!abort)
                view.DeleteRow(view.FocusedRowHandle);
            e.Handled = true;
        }

        /// <summary>
        /// Reads the items of the lookup combos again.
        /// </summary>
        public void RefreshComboValues()
        {
            foreach (RepositoryItem item in RepositoryItems)
                (item as GridComboBox)?.FillComboBox();
        }

        /// <summary>
        /// Reads the items of the lookup combo of one column again.
        /// </summary>
        public void RefreshComboValues(string fieldName)
        {
            foreach (RepositoryItem item in RepositoryItems)
                if (string.Equals(item.Name, fieldName, StringComparison.OrdinalIgnoreCase) && item is GridComboBox combo)
                {
                    combo.ComboFillSql = DbColumns[fieldName].ParsedLookup; // the column's lookup as last set
                    combo.FillComboBox();
                }
        }

        /// <summary>
        /// Forgets the rows the search combos have read.
        /// </summary>
        public void ClearComboCache()
        {
            foreach (RepositoryItem item in RepositoryItems)
            {
                (item as GridSearchComboBox)?.Clear();
                (item as GridTreeSearchComboBox)?.Clear();
            }
        }

        /// <summary>
        /// Forgets the rows the search combo of one column (index in DbColumns) has read.
        /// </summary>
        public void ClearComboCache(int columnIndex)
        {
            foreach (RepositoryItem item in RepositoryItems)
            {
                if (!string.Equals(item.Name, DbColumns[columnIndex].DbFieldName, StringComparison.OrdinalIgnoreCase))
                    continue;
                (item as GridSearchComboBox)?.Clear();
                (item as GridTreeSearchComboBox)?.Clear();
            }
        }
        #endregion

        /// <summary>
        /// The shown records (deleted ones left out), each as a T whose DbField fields are read from it.
        /// </summary>
        public List<T> GetRecords<T>() where T : class, new()
        {
            DbDataTable table = (base.DataSource as MemDataTable)?.DbDataTable ?? shownTable;
            var records = new List<T>();
            for (int i = 0; table != null && i < table.RecordCount; i++)
                records.Add(DataMgr.GetRecord<T>(table.GetRecord(i)));
            return records;
        }
    }
}
