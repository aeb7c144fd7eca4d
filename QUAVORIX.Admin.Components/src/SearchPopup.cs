using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// The drop-down of the search combo boxes: the rows of the combo's query (id, code,
    /// description ...; a READONLY column marks rows that cannot be chosen), filtered by the text
    /// typed above them (code or description contains it, or with ExactMatch the code equals it).
    /// A click or Enter chooses the row: the combo gets its ID.
    /// </summary>
    public class SearchPopup : PopupContainerControl
    {
        private readonly object owner;
        private readonly TextEdit searchEdit = new TextEdit { Dock = DockStyle.Top };
        private readonly GridControl grid = new GridControl { Dock = DockStyle.Fill };
        private readonly GridView view = new GridView();
        protected SqlParser parser;
        protected DataTable data;
        protected DataView rows;
        private string searchTableAlias;

        /// <summary>
        /// The column of the code (the ID is column 0).
        /// </summary>
        protected virtual int CodeColumn => 1;

        public SearchPopup(DbSearchComboBox owner) : this((object)owner)
        {
        }

        public SearchPopup(GridSearchComboBox owner) : this((object)owner)
        {
            owner.ParseEditValue += (sender, e) => // a code typed into the cell gives its record's ID; a text that finds none stays, refused by the grid
            {
                if (!(e.Value is string code) || code.Trim().Length == 0 || owner.ComboFillSql == null)
                    return;
                if (data == null)
                    owner.LoadPopupData();
                object id = GetRecordIDByCode(code.Trim());
                e.Handled = !(id is DBNull);
                if (e.Handled)
                    e.Value = id;
            };
        }

        protected SearchPopup(object owner)
        {
            this.owner = owner;
            Size = new Size(420, 260);
            grid.MainView = view;
            view.OptionsBehavior.Editable = false;
            Controls.Add(grid);
            Controls.Add(searchEdit);
            searchEdit.EditValueChanged += (sender, e) => ApplyFilter();
            searchEdit.KeyDown += (sender, e) => { if (e.KeyCode == Keys.Enter) Choose(view.FocusedRowHandle >= 0 ? view.FocusedRowHandle : 0); };
            view.RowClick += (sender, e) => { if (e.Button == MouseButtons.Left) Choose(e.RowHandle); };
            view.KeyDown += (sender, e) => { if (e.KeyCode == Keys.Enter) Choose(view.FocusedRowHandle); };
        }

        public string[] AlphanumSortedColumns { get; set; }

        public bool ExactMatch { get; set; }

        public Color ReadOnlyColor { get; set; }

        public string SearchTableAlias
        {
            get { return searchTableAlias ?? parser?.FirstTableNameOrAlias ?? ""; }
            set { searchTableAlias = value; }
        }

        public int RecordCount => rows?.Count ?? 0;

        protected virtual string[] ColumnNames => (owner as DbSearchComboBox)?.SearchColumnNames ?? (owner as GridSearchComboBox)?.SearchColumnNames;

        /// <summary>
        /// Takes the combo's query; with fetch the rows are read now and the record preselected.
        /// </summary>
        public void Initialize(SqlParser parser, bool fetch, int selectedRecordID)
        {
            this.parser = parser;
            if (fetch)
                Load(parser);
            Select(selectedRecordID);
        }

        public void RefreshParser(SqlParser parser)
        {
            this.parser = parser;
            Clear();
        }

        protected void Load(SqlParser query, bool nullable = false, string nullDescription = "")
        {
            SqlParser sql = query.GetACopy();
            Globals.ModifyFillComboSQL(owner, sql);
            data = Order(new MemDataTable(Globals.GetCompressedLookupValues(sql.ToString()), nullable, nullDescription));
            if (AlphanumSortedColumns != null && AlphanumSortedColumns.Length > 0 && data.Columns.Count > CodeColumn)
            {
                var comparer = ItemDescriptionsComparer<string>.GetComparer(true);
                var sorted = data.Rows.Cast<DataRow>().OrderBy(r => Convert.ToString(r[CodeColumn]), comparer).Select(r => r.ItemArray).ToList();
                data.Rows.Clear();
                foreach (object[] values in sorted)
                    data.Rows.Add(values);
            }
            rows = new DataView(data);
            grid.DataSource = rows;
            view.PopulateColumns();
            string[] names = ColumnNames;
            for (int i = 0; i < view.Columns.Count; i++)
            {
                string field = view.Columns[i].FieldName;
                view.Columns[i].Visible = i >= CodeColumn && field != "READONLY" && field != "PARENT_ID";
                if (names != null && i >= CodeColumn && i - CodeColumn < names.Length)
                    view.Columns[i].Caption = names[i - CodeColumn];
            }
            ApplyFilter();
        }

        /// <summary>
        /// The order the rows are shown in.
        /// </summary>
        protected virtual DataTable Order(DataTable table) => table;

        private void ApplyFilter()
        {
            if (rows == null)
                return;
            string text = searchEdit.Text.Trim().Replace("'", "''").Replace("[", "[[]").Replace("*", "[*]").Replace("%", "[%]");
            if (text == "")
            {
                rows.RowFilter = "";
                return;
            }
            var conditions = new List<string>();
            for (int i = CodeColumn; i < data.Columns.Count; i++)
            {
                string column = "Convert([" + data.Columns[i].ColumnName + "], 'System.String')";
                conditions.Add(ExactMatch && i == CodeColumn ? column + " = '" + text + "'" : ExactMatch ? null : column + " LIKE '%" + text + "%'");
            }
            rows.RowFilter = string.Join(" OR ", conditions.Where(c => c != null));
        }

        private void Select(int recordID)
        {
            if (rows == null)
                return;
            for (int i = 0; i < rows.Count; i++)
                if (SafeConvert.ToInt32(rows[i][0]) == recordID)
                {
                    view.FocusedRowHandle = i;
                    return;
                }
        }

        private void Choose(int index)
        {
            if (index < 0 || index >= RecordCount || IsReadOnlyRow(rows[index].Row))
                return;
            if (OwnerEdit != null)
            {
                OwnerEdit.EditValue = GetRecordID(index);
                OwnerEdit.ClosePopup();
            }
        }

        private bool IsReadOnlyRow(DataRow row)
        {
            return row.Table.Columns.Contains("READONLY") && Convert.ToString(row["READONLY"]).Trim() == "1";
        }

        /// <summary>
        /// Forgets the rows read and the search text.
        /// </summary>
        public void Clear()
        {
            searchEdit.Text = "";
            data = null;
            rows = null;
            grid.DataSource = null;
        }

        /// <summary>
        /// The kind of value of the code column (read from the query's structure when no rows were
        /// read).
        /// </summary>
        public TextEditEditTypes GetEditType()
        {
            DataTable structure = data ?? (parser == null ? null : Globals.GetQueryStructure(parser.ToString()));
            if (structure == null || structure.Columns.Count <= CodeColumn)
                return TextEditEditTypes.String;
            Type type = structure.Columns[CodeColumn].DataType;
            return type == typeof(int) || type == typeof(long) || type == typeof(short) ? TextEditEditTypes.Integer
                : type == typeof(decimal) ? TextEditEditTypes.Currency
                : type == typeof(double) || type == typeof(float) ? TextEditEditTypes.Float : TextEditEditTypes.String;
        }

        /// <summary>
        /// The ID of the record with this code among the rows read (DBNull when there is none).
        /// </summary>
        public object GetRecordIDByCode(string code)
        {
            DataRow row = data?.Rows.Cast<DataRow>().FirstOrDefault(r => string.Equals(Convert.ToString(r[CodeColumn]), code, StringComparison.OrdinalIgnoreCase));
            return row == null ? DBNull.Value : SafeConvert.ToInt32(row[0]);
        }

        public object GetRecordID(int index)
        {
            return index >= 0 && index < RecordCount ? rows[index][0].ToInt32() : DBNull.Value;
        }

        /// <summary>
        /// The code and description (the other columns) of a record among the rows read.
        /// </summary>
        public bool GetCodeDescription(int recordID, out string code, out string description, out bool readOnly)
        {
            code = "";
            description = "";
            readOnly = false;
            DataRow row = data?.Rows.Cast<DataRow>().FirstOrDefault(r => SafeConvert.ToInt32(r[0]) == recordID);
            if (row == null)
                return false;
            code = Convert.ToString(row[CodeColumn]);
            description = string.Join(" ", Enumerable.Range(CodeColumn + 1, data.Columns.Count - CodeColumn - 1)
                .Where(i => data.Columns[i].ColumnName != "READONLY").Select(i => Convert.ToString(row[i])).Where(s => s != ""));
            readOnly = IsReadOnlyRow(row);
            return true;
        }

        public bool GetCodeDescription(object recordID, out string code, out string description)
        {
            if (recordID == null || recordID is DBNull)
            {
                code = "";
                description = "";
                return true;
            }
            return GetCodeDescription(SafeConvert.ToInt32(recordID), out code, out description, out bool readOnly);
        }
    }
}
