// Stand-in for DevExpress.XtraGrid.Views.Base (BaseView, ColumnView): rows of a DataTable / DataView / list, filtered and sorted, with their values, edits and row events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    public abstract class BaseView : Component, ISupportInitialize
    {
        GridControl grid;
        protected int updateCount;
        public string Name { get; set; } = "";
        public object Tag { get; set; }
        public string ViewCaption { get; set; }
        public int DetailHeight { get; set; } = 350;
        public BorderStyles BorderStyle { get; set; }
        public BaseView ParentView { get; internal set; }
        public bool IsDetailView => ParentView != null;
        public int SourceRowHandle { get; internal set; } = GridControl.InvalidRowHandle;
        public bool IsFocusedView => grid != null && grid.FocusedView == this;
        public virtual GridControl GridControl
        {
            get => grid;
            set { if (grid == value) return; grid = value; if (value != null && !value.ViewCollection.Contains(this)) value.ViewCollection.Add(this); OnGridControlChanged(); }
        }
        protected virtual void OnGridControlChanged() { }
        public abstract int RowCount { get; }
        public abstract object GetRow(int rowHandle);
        public abstract void RefreshData();
        public virtual void LayoutChanged() => RefreshData();
        public virtual void Invalidate() { }
        public bool IsUpdating => updateCount > 0;
        public virtual void BeginUpdate() => updateCount++;
        public virtual void EndUpdate() { if (updateCount > 0 && --updateCount == 0) LayoutChanged(); }
        public void CancelUpdate() { if (updateCount > 0) updateCount--; }
        public void BeginInit() => BeginUpdate();
        public void EndInit() => EndUpdate();
        public void BeginSort() => BeginUpdate();
        public void EndSort() => EndUpdate();
        public void BeginDataUpdate() => BeginUpdate();
        public void EndDataUpdate() => EndUpdate();

        public event EventHandler Click;
        public event EventHandler DoubleClick;
        public event EventHandler GotFocus;
        public event EventHandler LostFocus;
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;
        public event KeyPressEventHandler KeyPress;
        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseUp;
        public event MouseEventHandler MouseMove;
        protected internal void RaiseClick(EventArgs e) => Click?.Invoke(this, e);
        protected internal void RaiseDoubleClick(EventArgs e) => DoubleClick?.Invoke(this, e);
        protected internal void RaiseGotFocus() => GotFocus?.Invoke(this, EventArgs.Empty);
        protected internal void RaiseLostFocus() => LostFocus?.Invoke(this, EventArgs.Empty);
        protected internal void RaiseKeyDown(KeyEventArgs e) => KeyDown?.Invoke(this, e);
        protected internal void RaiseKeyUp(KeyEventArgs e) => KeyUp?.Invoke(this, e);
        protected internal void RaiseKeyPress(KeyPressEventArgs e) => KeyPress?.Invoke(this, e);
        protected internal void RaiseMouseDown(MouseEventArgs e) => MouseDown?.Invoke(this, e);
        protected internal void RaiseMouseUp(MouseEventArgs e) => MouseUp?.Invoke(this, e);
        protected internal void RaiseMouseMove(MouseEventArgs e) => MouseMove?.Invoke(this, e);

        /// <summary>The WinForms control that shows the view.</summary>
        protected internal abstract Control ViewControl { get; }
        protected internal abstract void SetDataSource(object dataSource, string dataMember);

        // Members callers reach through a BaseView (GridControl.MainView, casts to BaseView).
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public ColumnViewOptionsBehavior OptionsBehavior { get; } = new ColumnViewOptionsBehavior();
        public ColumnViewOptionsView OptionsView { get; } = new ColumnViewOptionsView();
        public abstract GridColumnCollection Columns { get; }
        public abstract int FocusedRowHandle { get; set; }
        public abstract GridColumn FocusedColumn { get; set; }
        public abstract int DataRowCount { get; }
        public abstract BaseEdit ActiveEditor { get; }
        public abstract DataRow GetDataRow(int rowHandle);
        public DataRow GetFocusedDataRow() => GetDataRow(FocusedRowHandle);
        public abstract int LocateByValue(string fieldName, object value);
        public abstract void SetColumnError(GridColumn column, string errorText);
        public abstract bool UpdateCurrentRow();
        public abstract bool CloseEditor();
        public abstract void ShowEditor();
        public abstract void AddNewRow();
        public virtual void SetMasterRowExpandedEx(int rowHandle, int relationIndex, bool expanded) { }
    }

    public class ViewFilter
    {
        readonly ColumnView view;
        string nonColumnFilter = "";
        internal ViewFilter(ColumnView view) { this.view = view; }
        public string NonColumnFilter { get => nonColumnFilter; set { nonColumnFilter = value ?? ""; view.RefreshData(); } }
        public void Clear() => NonColumnFilter = "";
        public bool IsEmpty => nonColumnFilter.Length == 0;
        public override string ToString() => nonColumnFilter;
    }

    /// <summary>
    /// Data part of a grid view. Row handles 0..DataRowCount-1 are the shown rows (after filter and sort);
    /// GridControl.NewItemRowHandle is the row being added.
    /// </summary>
    public class ColumnView : BaseView, INavigatableControl
    {
        object dataSource; string dataMember = "";
        IList list;
        HashSet<string> fields = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        protected readonly List<int> rows = new List<int>();
        protected object pendingNew;
        /// <summary>The user opened an editor on the new-item row and changed no value yet: leaving it adds no row, as in DevExpress.</summary>
        protected bool pendingNewUntouched;
        /// <summary>The row (pending new row or an existing row in edit) whose changes are not committed yet.</summary>
        protected object editingRow;
        protected bool rowModified => editingRow != null;
        readonly Dictionary<object, Dictionary<string, object>> unbound = new Dictionary<object, Dictionary<string, object>>();
        readonly Dictionary<string, string> columnErrors = new Dictionary<string, string>(); // the focused row's (SetColumnError): another row focused, they go, as in DevExpress
        string activeFilterString = "";
        bool activeFilterEnabled = true;

        public ColumnView()
        {
            columns = new GridColumnCollection(this);
            SortInfo = new GridColumnSortInfoCollection(this);
            ActiveFilter = new ViewFilter(this);
            OptionsBehavior.Changed += (s, e) => LayoutChanged();
            OptionsView.Changed += (s, e) => LayoutChanged();
            OptionsSelection.Changed += (s, e) => LayoutChanged();
        }

        readonly GridColumnCollection columns;
        public override GridColumnCollection Columns => columns;
        public GridColumnSortInfoCollection SortInfo { get; }
        public ColumnViewOptionsSelection OptionsSelection { get; } = new ColumnViewOptionsSelection();
        public ColumnViewOptionsFilter OptionsFilter { get; } = new ColumnViewOptionsFilter();
        public ColumnViewOptionsFind OptionsFind { get; } = new ColumnViewOptionsFind();
        public OptionsLayoutGrid OptionsLayout { get; } = new OptionsLayoutGrid();
        public ColumnViewOptionsMenu OptionsMenu { get; } = new ColumnViewOptionsMenu();
        public ColumnViewOptionsNavigation OptionsNavigation { get; } = new ColumnViewOptionsNavigation();
        public ViewPrintOptions OptionsPrint { get; } = new ViewPrintOptions();
        public ViewFilter ActiveFilter { get; }
        public string ActiveFilterString { get => activeFilterString; set { activeFilterString = value ?? ""; RefreshData(); } }
        public bool ActiveFilterEnabled { get => activeFilterEnabled; set { activeFilterEnabled = value; RefreshData(); } }
        public virtual object DataSource => list;
        public override int RowCount => rows.Count;
        public override int DataRowCount => rows.Count;
        public IEnumerable<GridColumn> VisibleColumnsOrdered => Columns.Where(c => c.Visible).OrderBy(c => c.Fixed == FixedStyle.Left ? 0 : c.Fixed == FixedStyle.Right ? 2 : 1).ThenBy(c => c.VisibleIndex);
        public GridColumnReadOnlyCollection VisibleColumns => new GridColumnReadOnlyCollection(VisibleColumnsOrdered);
        public override int FocusedRowHandle { get; set; } = GridControl.InvalidRowHandle;
        public override GridColumn FocusedColumn { get; set; }

        public event CancelEventHandler ShowingEditor;
        public event EventHandler ShownEditor;
        public event EventHandler HiddenEditor;
        public event CellValueChangedEventHandler CellValueChanged;
        public event CellValueChangedEventHandler CellValueChanging;
        public event Grid.InitNewRowEventHandler InitNewRow;
        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event FocusedColumnChangedEventHandler FocusedColumnChanged;
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
        public event CustomColumnDataEventHandler CustomUnboundColumnData;
        public event CustomColumnSortEventHandler CustomColumnSort;
        public event ValidateRowEventHandler ValidateRow;
        public event InvalidRowExceptionEventHandler InvalidRowException;
        public event BaseContainerValidateEditorEventHandler ValidatingEditor;
        public event RowObjectEventHandler RowUpdated;
        public event RowDeletingEventHandler RowDeleting;
        public event RowDeletedEventHandler RowDeleted;
        public event EventHandler RowCountChanged;
        public event EventHandler ColumnFilterChanged;
        public event EventHandler DataSourceChanged;
        public event EventHandler NavigatableChanged;
        protected bool RaiseShowingEditor() { var e = new CancelEventArgs(); ShowingEditor?.Invoke(this, e); return !e.Cancel; }
        protected void RaiseShownEditor() => ShownEditor?.Invoke(this, EventArgs.Empty);
        protected void RaiseHiddenEditor() => HiddenEditor?.Invoke(this, EventArgs.Empty);
        protected void RaiseCellValueChanging(CellValueChangedEventArgs e) => CellValueChanging?.Invoke(this, e);
        protected bool RaiseValidatingEditor(BaseContainerValidateEditorEventArgs e) { ValidatingEditor?.Invoke(this, e); return e.Valid; }
        protected void RaiseFocusedRowChanged(int prev, int now) { columnErrors.Clear(); FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(prev, now)); NavigatableChanged?.Invoke(this, EventArgs.Empty); }
        protected void RaiseFocusedColumnChanged(GridColumn prev, GridColumn now) => FocusedColumnChanged?.Invoke(this, new FocusedColumnChangedEventArgs(prev, now));

        // ---- data source ----
        protected internal override void SetDataSource(object ds, string member)
        {
            HideEditor(); // an editor of the old rows closes unposted
            if (list is IBindingList old) old.ListChanged -= OnListChanged;
            dataSource = ds; dataMember = member ?? "";
            pendingNew = null; editingRow = null; unbound.Clear();
            rows.Clear(); // the shown rows are indexes into the old list
            list = ds == null ? null : ListSourceHelper.GetRows(ds, dataMember);
            fields = Fields();
            if (list is IBindingList bl) bl.ListChanged += OnListChanged;
            if (Columns.Count == 0 && OptionsBehavior.AutoPopulateColumns && ds != null) PopulateColumns();
            RefreshData();
            DataSourceChanged?.Invoke(this, EventArgs.Empty);
        }

        HashSet<string> Fields() => new HashSet<string>(dataSource == null ? new string[0] : ListSourceHelper.GetFields(dataSource, dataMember).Cast<PropertyDescriptor>().Select(p => p.Name), StringComparer.OrdinalIgnoreCase);

        bool internalChange;
        /// <summary>The focused row was deleted since the last refresh: the row that takes its place is focused anew.</summary>
        protected bool focusedRowGone;
        void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (internalChange) return;
            if (e.ListChangedType == ListChangedType.Reset || e.ListChangedType == ListChangedType.PropertyDescriptorChanged) fields = Fields(); // a binding source given its list
            if (e.ListChangedType == ListChangedType.ItemDeleted) // until the refresh the shown rows keep their rows; a deleted one (the focused one too) is none
                for (int i = 0; i < rows.Count; i++) rows[i] = rows[i] == e.NewIndex ? -1 : rows[i] > e.NewIndex ? rows[i] - 1 : rows[i];
            if (IsDataRow(FocusedRowHandle) && rows[FocusedRowHandle] < 0) focusedRowGone = true;
            if (e.ListChangedType == ListChangedType.ItemChanged && OptionsBehavior.ImmediateUpdateRowPosition && (SortInfo.Count > 0 || Columns.Any(c => c.GroupIndex >= 0))) RefreshData(); // a row changed from outside moves to its sorted place at once
            else if (e.ListChangedType == ListChangedType.ItemChanged) Invalidate();
            else if (e.ListChangedType != ListChangedType.PropertyDescriptorChanged) ScheduleRefresh();
        }

        bool refreshScheduled;
        void ScheduleRefresh()
        {
            var c = ViewControl;
            if (c == null || !c.IsHandleCreated) { RefreshData(); return; }
            if (refreshScheduled) return;
            refreshScheduled = true;
            c.BeginInvoke(() => { refreshScheduled = false; RefreshData(); });
        }

        /// <summary>Adds a visible column for every field of the data source.</summary>
        public void PopulateColumns()
        {
            BeginUpdate();
            try { PopulateColumnsCore(); } finally { CancelUpdate(); }
            LayoutChanged();
        }

        void PopulateColumnsCore()
        {
            Columns.Clear();
            if (dataSource == null) return;
            int i = 0;
            foreach (PropertyDescriptor p in ListSourceHelper.GetFields(dataSource, dataMember))
            {
                if (typeof(IList).IsAssignableFrom(p.PropertyType) && p.PropertyType != typeof(byte[])) continue;
                var c = new GridColumn { FieldName = p.Name, Caption = p.DisplayName, Name = "col" + p.Name };
                Columns.Add(c); c.VisibleIndex = i++;
            }
        }
        public void PopulateColumns(object dataSource) { SetDataSource(dataSource, ""); PopulateColumns(); }

        /// <summary>Filters and sorts the list into the shown rows and tells the display (after EndUpdate while updating).</summary>
        public override void RefreshData()
        {
            object focusedRow = IsValidRowHandle(FocusedRowHandle) && FocusedRowHandle >= 0 ? GetRow(FocusedRowHandle) : null;
            int oldCount = rows.Count;
            rows.Clear();
            if (list != null)
            {
                IEnumerable<int> idx = Enumerable.Range(0, list.Count).Where(i => !ReferenceEquals(list[i], pendingNew));
                string filter = CombinedFilter;
                if (filter.Length > 0 && activeFilterEnabled && list is DataView dv)
                {
                    try
                    {
                        var fv = new DataView(dv.Table, filter, "", DataViewRowState.CurrentRows);
                        var keep = new HashSet<DataRow>(fv.Cast<DataRowView>().Select(r => r.Row));
                        idx = idx.Where(i => keep.Contains(((DataRowView)list[i]).Row)).ToList();
                    }
                    catch (Exception) { }
                }
                if (SortInfo.Count > 0 || Columns.Any(c => c.GroupIndex >= 0)) idx = idx.OrderBy(i => i, Comparer<int>.Create(CompareRows));
                rows.AddRange(idx);
            }
            if (updateCount > 0) return; // the rows count at once (a row added between BeginUpdate and EndUpdate is there)
            OnDataRefreshed(focusedRow);
            if (oldCount != rows.Count) RowCountChanged?.Invoke(this, EventArgs.Empty);
            NavigatableChanged?.Invoke(this, EventArgs.Empty);
        }

        string CombinedFilter
        {
            get
            {
                var parts = new[] { activeFilterString, ActiveFilter.NonColumnFilter }.Where(s => !string.IsNullOrWhiteSpace(s)).ToList();
                return parts.Count == 0 ? "" : parts.Count == 1 ? parts[0] : "(" + string.Join(") AND (", parts) + ")";
            }
        }

        int CompareRows(int a, int b)
        {
            foreach (var s in Columns.Where(c => c.GroupIndex >= 0).OrderBy(c => c.GroupIndex).Select(c => SortInfo[c] ?? new GridColumnSortInfo(c, ColumnSortOrder.Ascending)).Concat(SortInfo)) // grouped columns first
            {
                if (s.SortOrder == ColumnSortOrder.None) continue;
                object va = GetListValue(a, s.Column), vb = GetListValue(b, s.Column);
                int r;
                var e = new CustomColumnSortEventArgs(s.Column, va, vb, a, b, s.SortOrder);
                if (s.Column.SortMode == ColumnSortMode.Custom && CustomColumnSort != null) { CustomColumnSort(this, e); }
                if (e.Handled) r = e.Result;
                else if (s.Column.SortMode == ColumnSortMode.DisplayText) r = string.Compare(DisplayTextFor(-1, a, s.Column, va), DisplayTextFor(-1, b, s.Column, vb), StringComparison.CurrentCulture);
                else r = CompareValues(va, vb);
                if (r != 0) return s.SortOrder == ColumnSortOrder.Descending ? -r : r;
            }
            return a.CompareTo(b);
        }

        static int CompareValues(object a, object b)
        {
            bool na = a == null || a is DBNull, nb = b == null || b is DBNull;
            if (na || nb) return na && nb ? 0 : na ? -1 : 1;
            if (a.GetType() == b.GetType() && a is IComparable c) return c.CompareTo(b);
            if (a is IConvertible && b is IConvertible && !(a is string) && !(b is string)) try { return Convert.ToDecimal(a).CompareTo(Convert.ToDecimal(b)); } catch (Exception) { }
            return string.Compare(Convert.ToString(a), Convert.ToString(b), StringComparison.CurrentCulture);
        }

        /// <summary>Tells the display that rows changed; <paramref name="focusedRow"/> is the row to keep focused.</summary>
        protected virtual void OnDataRefreshed(object focusedRow) { }

        // ---- rows and values ----
        public bool IsValidRowHandle(int rowHandle) => (rowHandle >= 0 && rowHandle < rows.Count) || (rowHandle == GridControl.NewItemRowHandle && pendingNew != null);
        public bool IsNewItemRow(int rowHandle) => rowHandle == GridControl.NewItemRowHandle;
        public bool IsGroupRow(int rowHandle) => rowHandle < 0 && rowHandle != GridControl.NewItemRowHandle && rowHandle != GridControl.InvalidRowHandle && rowHandle != GridControl.AutoFilterRowHandle;
        public bool IsDataRow(int rowHandle) => rowHandle >= 0 && rowHandle < rows.Count;
        public int GetVisibleRowHandle(int rowVisibleIndex) => rowVisibleIndex >= 0 && rowVisibleIndex < rows.Count ? rowVisibleIndex : GridControl.InvalidRowHandle;
        public int GetVisibleIndex(int rowHandle) => IsDataRow(rowHandle) ? rowHandle : rowHandle == GridControl.NewItemRowHandle ? rows.Count : -1;
        public int GetDataSourceRowIndex(int rowHandle) => IsDataRow(rowHandle) ? rows[rowHandle] : rowHandle == GridControl.NewItemRowHandle && pendingNew != null && list != null ? list.IndexOf(pendingNew) : -1;
        public int GetRowHandle(int dataSourceIndex) { int i = rows.IndexOf(dataSourceIndex); return i >= 0 ? i : GridControl.InvalidRowHandle; }
        /// <summary>Until the refresh a shown row keeps its list index: a deleted row, or one past the end of a cleared or refilled list, is none.</summary>
        public override object GetRow(int rowHandle) => IsDataRow(rowHandle) ? (rows[rowHandle] < 0 || rows[rowHandle] >= list.Count ? null : list[rows[rowHandle]]) : rowHandle == GridControl.NewItemRowHandle ? pendingNew : null;
        public object GetFocusedRow() => GetRow(FocusedRowHandle);
        public override DataRow GetDataRow(int rowHandle) { var r = GetRow(rowHandle); return r as DataRow ?? (r as DataRowView)?.Row; }
        public object GetRowCellValue(int rowHandle, string fieldName) => GetRowCellValue(rowHandle, Columns.ColumnByFieldName(fieldName) ?? new GridColumn { FieldName = fieldName });
        public object GetRowCellValue(int rowHandle, GridColumn column) => GetRowValue(GetRow(rowHandle), GetDataSourceRowIndex(rowHandle), column);
        public object GetFocusedRowCellValue(string fieldName) => GetRowCellValue(FocusedRowHandle, fieldName);
        public object GetFocusedRowCellValue(GridColumn column) => GetRowCellValue(FocusedRowHandle, column);
        public object GetListSourceRowCellValue(int listSourceRowIndex, string fieldName) => GetListValue(listSourceRowIndex, Columns.ColumnByFieldName(fieldName) ?? new GridColumn { FieldName = fieldName });
        public object GetListSourceRowCellValue(int listSourceRowIndex, GridColumn column) => GetListValue(listSourceRowIndex, column);
        public string GetRowCellDisplayText(int rowHandle, string fieldName) => GetRowCellDisplayText(rowHandle, Columns.ColumnByFieldName(fieldName));
        public string GetRowCellDisplayText(int rowHandle, GridColumn column) => column == null ? "" : DisplayTextFor(rowHandle, GetDataSourceRowIndex(rowHandle), column, GetRowCellValue(rowHandle, column));
        public string GetFocusedDisplayText() => GetRowCellDisplayText(FocusedRowHandle, FocusedColumn);
        public Type GetColumnType(GridColumn c) => ListSourceHelper.GetFields(dataSource, dataMember)?.Find(c.FieldName, true)?.PropertyType ?? typeof(object);

        object GetListValue(int listIndex, GridColumn col) => list != null && listIndex >= 0 && listIndex < list.Count ? GetRowValue(list[listIndex], listIndex, col) : null;

        bool IsUnbound(GridColumn c) => c.UnboundType != UnboundColumnType.Bound || !fields.Contains(c.FieldName);

        object GetRowValue(object row, int listIndex, GridColumn col)
        {
            if (row == null || col == null) return null;
            if (!IsUnbound(col)) return ListSourceHelper.GetValue(row, col.FieldName);
            object stored = unbound.TryGetValue(row, out var d) && d.TryGetValue(col.FieldName, out var v) ? v : null;
            if (CustomUnboundColumnData == null) return stored;
            var e = new CustomColumnDataEventArgs(col, listIndex, stored, true, row);
            CustomUnboundColumnData(this, e);
            return e.Value;
        }

        public void SetRowCellValue(int rowHandle, string fieldName, object value) => SetRowCellValue(rowHandle, Columns.ColumnByFieldName(fieldName) ?? new GridColumn { FieldName = fieldName }, value);

        /// <summary>Stores a value in the row (an edit of the focused row is committed by UpdateCurrentRow) and raises CellValueChanged.</summary>
        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            if (rowHandle == GridControl.NewItemRowHandle && pendingNew == null) AddNewRowCore();
            var row = GetRow(rowHandle);
            if (row == null || column == null) return;
            internalChange = true;
            try
            {
                if (IsUnbound(column))
                {
                    if (!unbound.TryGetValue(row, out var d)) unbound[row] = d = new Dictionary<string, object>();
                    d[column.FieldName] = value;
                    CustomUnboundColumnData?.Invoke(this, new CustomColumnDataEventArgs(column, GetDataSourceRowIndex(rowHandle), value, false, row));
                }
                else
                {
                    if (rowHandle == FocusedRowHandle && editingRow != row && row != pendingNew && row is IEditableObject eo) eo.BeginEdit();
                    SetField(row, column.FieldName, value);
                }
            }
            finally { internalChange = false; }
            if (rowHandle == FocusedRowHandle || row == pendingNew) editingRow = row;
            if (row == pendingNew) pendingNewUntouched = false;
            InvalidateRow(rowHandle);
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, value));
        }
        public void SetFocusedRowCellValue(string fieldName, object value) => SetRowCellValue(FocusedRowHandle, fieldName, value);
        public void SetFocusedRowCellValue(GridColumn column, object value) => SetRowCellValue(FocusedRowHandle, column, value);
        public void SetFocusedValue(object value) => SetRowCellValue(FocusedRowHandle, FocusedColumn, value);

        static void SetField(object row, string field, object value)
        {
            if (row is DataRowView drv) row = drv.Row;
            if (row is DataRow dr)
            {
                var dc = dr.Table.Columns[field];
                if (dc == null) return;
                object v = value == null ? DBNull.Value : ConvertTo(value, dc.DataType);
                if (!Equals(dr[dc], v)) dr[dc] = v;
                return;
            }
            var pd = TypeDescriptor.GetProperties(row).Find(field, true);
            if (pd != null && !pd.IsReadOnly) pd.SetValue(row, value == null || value is DBNull ? null : ConvertTo(value, Nullable.GetUnderlyingType(pd.PropertyType) ?? pd.PropertyType));
        }

        protected static object ConvertTo(object value, Type t)
        {
            if (value is DBNull || t.IsInstanceOfType(value)) return value;
            try { return t.IsEnum ? Enum.ToObject(t, value) : value is IConvertible ? Convert.ChangeType(value, t, CultureInfo.CurrentCulture) : value; }
            catch (Exception) { return value; }
        }

        /// <summary>Text of a cell: the column editor's or DisplayFormat text, then CustomColumnDisplayText.</summary>
        protected internal string DisplayTextFor(int rowHandle, int listIndex, GridColumn col, object value)
        {
            var item = DisplayEditItem(rowHandle, col);
            string text;
            if (item != null && !(item is RepositoryItemCheckEdit)) text = item.GetDisplayText(col.DisplayFormat.IsEmpty ? item.DisplayFormat : col.DisplayFormat, value);
            else if (!col.DisplayFormat.IsEmpty) text = col.DisplayFormat.GetDisplayText(value);
            else text = value == null || value is DBNull ? "" : value is DateTime d ? (d.TimeOfDay == TimeSpan.Zero ? d.ToShortDateString() : d.ToString("g")) : Convert.ToString(value);
            if (CustomColumnDisplayText != null)
            {
                var e = new CustomColumnDisplayTextEventArgs(rowHandle, listIndex, col, value, text);
                CustomColumnDisplayText(this, e);
                text = e.DisplayText;
            }
            return text ?? "";
        }

        /// <summary>The editor whose text a cell shows.</summary>
        protected internal virtual RepositoryItem DisplayEditItem(int rowHandle, GridColumn col) => col.ColumnEdit;

        /// <summary>The editor a column uses when it has no ColumnEdit (check box for booleans, date editor for dates, text otherwise).</summary>
        protected internal virtual RepositoryItem GetDefaultEditItem(GridColumn col)
        {
            var t = Nullable.GetUnderlyingType(col.ColumnType) ?? col.ColumnType;
            if (t == typeof(bool)) return defaultCheck ?? (defaultCheck = new RepositoryItemCheckEdit());
            if (t == typeof(DateTime)) return defaultDate ?? (defaultDate = new RepositoryItemDateEdit());
            if (t == typeof(decimal) || t == typeof(double) || t == typeof(float) || t == typeof(int) || t == typeof(long) || t == typeof(short))
                return defaultNumber ?? (defaultNumber = new RepositoryItemTextEdit { Mask = { MaskType = XtraEditors.Mask.MaskType.Numeric } });
            return defaultText ?? (defaultText = new RepositoryItemTextEdit());
        }
        RepositoryItem defaultCheck, defaultDate, defaultNumber, defaultText;

        public override int LocateByValue(string fieldName, object value) => LocateByValue(0, Columns.ColumnByFieldName(fieldName) ?? new GridColumn { FieldName = fieldName }, value);
        public int LocateByValue(int startRowHandle, GridColumn column, object value)
        {
            for (int h = Math.Max(0, startRowHandle); h < rows.Count; h++) if (ImageComboBoxItemCollection.ValueEquals(GetRowCellValue(h, column), value)) return h;
            return GridControl.InvalidRowHandle;
        }
        public int LocateByDisplayText(int startRowHandle, GridColumn column, string text)
        {
            for (int h = Math.Max(0, startRowHandle); h < rows.Count; h++) if (GetRowCellDisplayText(h, column) == text) return h;
            return GridControl.InvalidRowHandle;
        }

        // ---- adding, committing and deleting rows ----
        /// <summary>Starts a new row (NewItemRowHandle), focuses it and raises InitNewRow.</summary>
        public override void AddNewRow()
        {
            if (!UpdateCurrentRow()) return;
            if (!AddNewRowCore()) return;
            FocusNewRow();
        }

        protected bool AddNewRowCore()
        {
            if (list == null || pendingNew != null) return pendingNew != null;
            internalChange = true;
            try
            {
                if (list is IBindingList bl && bl.AllowNew) pendingNew = bl.AddNew();
                else if (!list.IsFixedSize && !list.IsReadOnly)
                {
                    var t = ListSourceHelper.GetItemType(list);
                    if (t == null || t.GetConstructor(Type.EmptyTypes) == null) return false;
                    pendingNew = Activator.CreateInstance(t);
                }
            }
            finally { internalChange = false; }
            if (pendingNew == null) return false;
            pendingNewUntouched = false;
            editingRow = pendingNew;
            OnDataRefreshed(null);
            InitNewRow?.Invoke(this, new Grid.InitNewRowEventArgs(GridControl.NewItemRowHandle));
            return true;
        }
        protected virtual void FocusNewRow() => FocusedRowHandle = GridControl.NewItemRowHandle;

        /// <summary>Posts the editor, validates the focused row (ValidateRow) and commits it; false when it stays invalid.</summary>
        public override bool UpdateCurrentRow() => CloseEditor() && CommitRow(FocusedRowHandle, true);

        protected bool CommitRow(int rowHandle, bool refocus)
        {
            var row = GetRow(rowHandle);
            if (row == null || row != editingRow) return true;
            if (row == pendingNew && pendingNewUntouched) { CancelUpdateCurrentRow(); return true; }
            var v = new ValidateRowEventArgs(rowHandle, row);
            ValidateRow?.Invoke(this, v);
            if (!v.Valid && !HandleInvalidRow(rowHandle, row, v.ErrorText)) return false;
            if (!v.Valid) return true;
            internalChange = true;
            try
            {
                if (row == pendingNew)
                {
                    if (list is ICancelAddNew can) can.EndNew(list.IndexOf(row));
                    if (row is IEditableObject eo) eo.EndEdit();
                    if (!list.Contains(row)) list.Add(row);
                }
                else if (row is IEditableObject eo) eo.EndEdit();
            }
            catch (Exception ex) { internalChange = false; return HandleInvalidRow(rowHandle, row, ex.Message) && false; }
            finally { internalChange = false; }
            if (row == pendingNew) pendingNew = null;
            editingRow = null;
            RefreshData();
            int h = list.IndexOf(row) >= 0 ? GetRowHandle(list.IndexOf(row)) : GridControl.InvalidRowHandle;
            if (refocus && h >= 0 && rowHandle == GridControl.NewItemRowHandle) FocusedRowHandle = h;
            RowUpdated?.Invoke(this, new RowObjectEventArgs(h, row));
            return true;
        }

        /// <summary>InvalidRowException decides: show the error and ask, keep the row, throw, or drop the changes. True when the changes were dropped.</summary>
        bool HandleInvalidRow(int rowHandle, object row, string errorText)
        {
            var e = new InvalidRowExceptionEventArgs(rowHandle, row, errorText);
            InvalidRowException?.Invoke(this, e);
            switch (e.ExceptionMode)
            {
                case ExceptionMode.Ignore: CancelUpdateCurrentRow(); return true;
                case ExceptionMode.ThrowException: throw new InvalidOperationException(e.ErrorText);
                case ExceptionMode.NoAction: return false;
                default:
                    if (MessageBox.Show(e.ErrorText + Environment.NewLine + Environment.NewLine + "Do you want to correct the value?", e.WindowCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes) return false;
                    CancelUpdateCurrentRow(); return true;
            }
        }

        /// <summary>Drops the changes of the focused row (and the row being added).</summary>
        public virtual void CancelUpdateCurrentRow()
        {
            HideEditor();
            internalChange = true;
            try
            {
                if (pendingNew != null)
                {
                    if (list is ICancelAddNew can && list.IndexOf(pendingNew) >= 0) can.CancelNew(list.IndexOf(pendingNew));
                    else if (pendingNew is IEditableObject eo) eo.CancelEdit();
                    pendingNew = null;
                }
                else if (editingRow is IEditableObject eo) eo.CancelEdit();
            }
            finally { internalChange = false; }
            editingRow = null;
            RefreshData();
        }

        public virtual void DeleteRow(int rowHandle)
        {
            if (rowHandle == GridControl.NewItemRowHandle) { CancelUpdateCurrentRow(); return; }
            if (!IsDataRow(rowHandle)) return;
            var row = GetRow(rowHandle);
            var e = new RowDeletingEventArgs(rowHandle, row);
            RowDeleting?.Invoke(this, e);
            if (e.Cancel) return;
            HideEditor();
            if (row == editingRow) editingRow = null;
            internalChange = true;
            try { if (row is DataRowView drv) drv.Delete(); else list.Remove(row); }
            finally { internalChange = false; }
            unbound.Remove(row);
            rows.Clear(); // the shown rows are indexes into the list the delete changed
            RefreshData();
            RowDeleted?.Invoke(this, new RowDeletedEventArgs(rowHandle, row));
        }

        public virtual void DeleteSelectedRows() { foreach (var r in GetSelectedRows().Select(GetRow).ToList()) { int i = list.IndexOf(r); if (i >= 0) DeleteRow(GetRowHandle(i)); } }

        // ---- selection and navigation ----
        public virtual int[] GetSelectedRows() => IsValidRowHandle(FocusedRowHandle) ? new[] { FocusedRowHandle } : new int[0];
        public virtual int SelectedRowsCount => GetSelectedRows().Length;
        public virtual void SelectRow(int rowHandle) { }
        public virtual void UnselectRow(int rowHandle) { }
        public virtual void SelectAll() { }
        public virtual void ClearSelection() { }
        public virtual void MakeRowVisible(int rowHandle) { }
        public virtual void MakeRowVisible(int rowHandle, bool invalidate) => MakeRowVisible(rowHandle);
        public void MoveFirst() { if (rows.Count > 0) FocusedRowHandle = 0; }
        public void MoveLast() { if (rows.Count > 0) FocusedRowHandle = rows.Count - 1; }
        public void MoveNext() { if (FocusedRowHandle >= 0 && FocusedRowHandle < rows.Count - 1) FocusedRowHandle++; }
        public void MovePrev() { if (FocusedRowHandle > 0) FocusedRowHandle--; }
        public void MoveBy(int delta) { if (rows.Count > 0) FocusedRowHandle = Math.Max(0, Math.Min(rows.Count - 1, Math.Max(0, FocusedRowHandle) + delta)); }

        // ---- filter and sorting ----
        public void ClearColumnsFilter() { activeFilterString = ""; ActiveFilter.Clear(); ColumnFilterChanged?.Invoke(this, EventArgs.Empty); }
        public void ClearSorting() => SortInfo.Clear();
        public void ClearGrouping() { SortInfo.GroupCount = 0; foreach (var c in Columns) c.GroupIndex = -1; RefreshData(); }

        // ---- column errors ----
        public override void SetColumnError(GridColumn column, string errorText) => SetColumnError(column, errorText, XtraEditors.DXErrorProvider.ErrorType.Default);
        public void SetColumnError(GridColumn column, string errorText, XtraEditors.DXErrorProvider.ErrorType errorType)
        {
            string key = column?.FieldName ?? "";
            if (string.IsNullOrEmpty(errorText)) columnErrors.Remove(key); else columnErrors[key] = errorText;
            if (GetDataRow(FocusedRowHandle) is DataRow dr)
            {
                if (column == null) dr.RowError = errorText ?? "";
                else if (dr.Table.Columns.Contains(column.FieldName)) dr.SetColumnError(column.FieldName, errorText ?? "");
            }
            Invalidate();
        }
        public string GetColumnError(GridColumn column) => columnErrors.TryGetValue(column?.FieldName ?? "", out var s) ? s : "";
        public bool HasColumnErrors => columnErrors.Count > 0;
        public void ClearColumnErrors() { columnErrors.Clear(); if (GetDataRow(FocusedRowHandle) is DataRow dr) dr.ClearErrors(); Invalidate(); }

        // ---- editor (shown by the display) ----
        public override BaseEdit ActiveEditor => null;
        public virtual object EditingValue { get => null; set { } }
        public bool IsEditing => ActiveEditor != null;
        public override void ShowEditor() { }
        public virtual void HideEditor() { }
        public virtual bool PostEditor() => true;
        public override bool CloseEditor() => PostEditor();
        public virtual void RefreshRow(int rowHandle) => InvalidateRow(rowHandle);
        public virtual void InvalidateRow(int rowHandle) => Invalidate();
        public virtual void BestFitColumns() { }
        protected internal virtual void BestFitColumn(GridColumn column) { }
        protected internal virtual void InvalidateView() => Invalidate();
        protected internal virtual void OnColumnChanged(GridColumn column) => LayoutChanged();
        protected internal void ReorderVisibleIndex(GridColumn moved)
        {
            var ordered = Columns.Where(c => c.Visible && c != moved).OrderBy(c => c.VisibleIndex).ToList();
            if (moved.Visible) ordered.Insert(Math.Min(moved.VisibleIndex, ordered.Count), moved);
            for (int i = 0; i < ordered.Count; i++) ordered[i].SetVisibleIndexQuiet(i);
        }
        protected internal override Control ViewControl => null;

        // ---- navigator ----
        int INavigatableControl.Position { get => FocusedRowHandle == GridControl.NewItemRowHandle ? rows.Count : IsDataRow(FocusedRowHandle) ? FocusedRowHandle : -1; set => FocusedRowHandle = value; }
        int INavigatableControl.RecordCount => rows.Count;
        bool INavigatableControl.IsActionEnabled(NavigatorButtonType t)
        {
            bool edit = OptionsBehavior.Editable && !OptionsBehavior.ReadOnly;
            switch (t)
            {
                case NavigatorButtonType.First: case NavigatorButtonType.Prev: case NavigatorButtonType.PrevPage: return FocusedRowHandle > 0;
                case NavigatorButtonType.Last: case NavigatorButtonType.Next: case NavigatorButtonType.NextPage: return FocusedRowHandle >= 0 && FocusedRowHandle < rows.Count - 1;
                case NavigatorButtonType.Append: return edit && OptionsBehavior.AllowAddRows != DefaultBoolean.False && list != null;
                case NavigatorButtonType.Remove: return edit && OptionsBehavior.AllowDeleteRows != DefaultBoolean.False && IsValidRowHandle(FocusedRowHandle);
                case NavigatorButtonType.EndEdit: case NavigatorButtonType.CancelEdit: return rowModified || IsEditing;
                default: return edit;
            }
        }
        void INavigatableControl.DoAction(NavigatorButtonType t)
        {
            switch (t)
            {
                case NavigatorButtonType.First: MoveFirst(); break;
                case NavigatorButtonType.Last: MoveLast(); break;
                case NavigatorButtonType.Prev: MovePrev(); break;
                case NavigatorButtonType.Next: MoveNext(); break;
                case NavigatorButtonType.PrevPage: MoveBy(-20); break;
                case NavigatorButtonType.NextPage: MoveBy(20); break;
                case NavigatorButtonType.Append: AddNewRow(); break;
                case NavigatorButtonType.Remove: DeleteSelectedRows(); break;
                case NavigatorButtonType.Edit: ShowEditor(); break;
                case NavigatorButtonType.EndEdit: UpdateCurrentRow(); break;
                case NavigatorButtonType.CancelEdit: CancelUpdateCurrentRow(); break;
            }
        }
    }


    public class GridColumnReadOnlyCollection : List<GridColumn>
    {
        public GridColumnReadOnlyCollection(IEnumerable<GridColumn> columns) : base(columns) { }
        public GridColumn this[string fieldName] => Find(c => c.FieldName == fieldName);
    }
}
