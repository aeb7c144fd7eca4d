// Stand-in for DevExpress.XtraGrid.Views.Grid.GridView: shows a ColumnView's rows in a virtual-mode DataGridView, with in-place editors from the columns' repository items, the new-item row and one expanded detail.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridView : ColumnView
    {
        readonly DataGridView dgv;
        BaseEdit editor; int editorHandle; GridColumn editorColumn; object editorShownValue;
        int focusedHandle = GridControl.InvalidRowHandle; GridColumn focusedColumn;
        int dgvEventDepth; bool layoutPending, syncing, leaveRefused;
        Point lastClickCell = new Point(-1, -1);
        int expandedHandle = GridControl.InvalidRowHandle, expandedRelation; object expandedRow; GridView expandedDetail;
        List<int> rowMap; // while grouped: the handle of each grid row, a group row (-1, -2, …) before each group's rows

        public GridView()
        {
            dgv = new ViewGrid
            {
                VirtualMode = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, AutoGenerateColumns = false, EditMode = DataGridViewEditMode.EditProgrammatically,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, RowHeadersWidth = 26, BackgroundColor = SystemColors.Window, BorderStyle = System.Windows.Forms.BorderStyle.None,
                Dock = DockStyle.Fill, StandardTab = false, ShowCellToolTips = true, RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing,
                ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing, Stale = () => layoutPending && updateCount > 0, Refuses = RefusesClick, TabPastNewRow = TabPastNewRow
            };
            dgv.CellValueNeeded += (s, e) => Guard(() => e.Value = CellText(e.RowIndex, e.ColumnIndex));
            dgv.CellPainting += OnCellPainting;
            dgv.RowPostPaint += OnRowPostPaint;
            dgv.CurrentCellChanged += (s, e) => Guard(OnCurrentCellChanged);
            dgv.SelectionChanged += (s, e) => { if (!syncing && (IsValidRowHandle(focusedHandle) || dgv.SelectedRows.Count > 0 || dgv.RowCount == 0)) SelectionChanged?.Invoke(this, EventArgs.Empty); }; // after Mono's grid moved its selected rows, which it does after the current cell; not while it clears them to make a first row current (rows, none focused or selected, as after a deferred refresh gave an empty list its row), which DevExpress does not tell
            dgv.CellMouseClick += OnCellMouseClick;
            dgv.CellMouseDown += (s, e) => { lastClickCell = dgv.CurrentCell == null ? new Point(-1, -1) : new Point(dgv.CurrentCell.ColumnIndex, dgv.CurrentCell.RowIndex); };
            dgv.CellMouseDoubleClick += (s, e) => { if (e.RowIndex >= 0) RaiseDoubleClick(new DXMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta)); };
            dgv.MouseDoubleClick += (s, e) => { if (dgv.HitTest(e.X, e.Y).RowIndex < 0) RaiseDoubleClick(new DXMouseEventArgs(e)); };
            dgv.MouseClick += (s, e) => RaiseClick(new DXMouseEventArgs(e));
            dgv.MouseDown += (s, e) => RaiseMouseDown(new DXMouseEventArgs(e));
            dgv.MouseUp += (s, e) => { var t = dgv.HitTest(e.X, e.Y); if (t.Type == DataGridViewHitTestType.RowHeader && e.Button == MouseButtons.Left && Control.ModifierKeys == Keys.None) { int h = RowToHandle(t.RowIndex); FocusedRowHandle = h; if (GetRelationCount(h) > 0) SetMasterRowExpanded(h, !GetMasterRowExpanded(h)); } RaiseMouseUp(new DXMouseEventArgs(e)); }; // a click on a row's indicator focuses the row and toggles a master row's details: Mono's grid only selects it, its current cell stays, and it raises no RowHeaderMouseClick
            dgv.MouseMove += (s, e) => RaiseMouseMove(new DXMouseEventArgs(e));
            dgv.KeyDown += OnGridKeyDown;
            dgv.KeyUp += (s, e) => RaiseKeyUp(e);
            dgv.KeyPress += OnGridKeyPress;
            dgv.Enter += (s, e) => { if (GridControl != null) GridControl.FocusedView = this; RaiseGotFocus(); };
            dgv.Leave += (s, e) => { if (!(GridControl ?? (Control)dgv).Contains(FocusedControl()) && !UpdateCurrentRow()) leaveRefused = true; RaiseLostFocus(); }; // the focus leaves the grid for another control (not for its navigator or detail): its row is committed as on a move to another row, as DevExpress commits the row that loses the focus
            dgv.Validating += (s, e) => { e.Cancel = leaveRefused; leaveRefused = false; }; // a row that failed keeps the focus in the grid (and the clicked control gets no click)
            dgv.ColumnHeaderMouseClick += OnHeaderClick;
            dgv.ColumnWidthChanged += (s, e) => { if (!syncing && e.Column.Tag is GridColumn c) c.SetWidthQuiet(e.Column.Width); };
            dgv.ColumnDisplayIndexChanged += (s, e) => { if (!syncing) foreach (DataGridViewColumn dc in dgv.Columns) (dc.Tag as GridColumn)?.SetVisibleIndexQuiet(dc.DisplayIndex); };
            dgv.Scroll += (s, e) => CloseEditor();
            dgv.DataError += (s, e) => e.ThrowException = false;
            dgv.CellBeginEdit += (s, e) => e.Cancel = true; // the view's editors edit the cells: Mono's grid began its own text box on a click on the current cell, whatever its EditMode, and it stayed over the editor with the old text
            dgv.HandleCreated += (s, e) => { if (layoutPending) LayoutChanged(); };
        }
        public GridView(GridControl grid) : this() { GridControl = grid; }

        /// <summary>The view's grid: a press, release or click, once it moved the focus to the row clicked, goes on to the grid control's own mouse events, as the commercial grid raises them.</summary>
        sealed class ViewGrid : DataGridView
        {
            protected override void OnMouseDown(MouseEventArgs e) { base.OnMouseDown(e); (Parent?.Parent as GridControl)?.RaiseViewMouse(this, e, 0); }
            protected override void OnMouseUp(MouseEventArgs e) { base.OnMouseUp(e); (Parent?.Parent as GridControl)?.RaiseViewMouse(this, e, 1); }
            protected override void OnMouseClick(MouseEventArgs e) { base.OnMouseClick(e); (Parent?.Parent as GridControl)?.RaiseViewMouse(this, e, 2); }
            internal Func<bool> Stale;
            internal Func<Point, bool> Refuses;
            internal Func<bool> TabPastNewRow;
            protected override bool ProcessDialogKey(Keys keyData) => (keyData == Keys.Tab && Focused && TabPastNewRow()) || ((keyData & ~Keys.Shift) != Keys.Tab || !ContainsFocus || Focused) && base.ProcessDialogKey(keyData); // Tab in the last cell of the row being added adds it (also in OnGridKeyDown, where Mono's grid takes Tab as an input key); Tab in an open editor goes on to the editor, whose KeyDown moves to the next cell once its value is taken (Mono's grid moved its current cell itself, or the focus out of the grid, and left a refused editor behind)
            protected override void WndProc(ref Message m) { if (m.Msg == 0x201 && Refuses(new Point((short)(long)m.LParam, (short)((long)m.LParam >> 16)))) return; base.WndProc(ref m); } // a left press the open editor refuses (its value is invalid) is not taken: the editor keeps the focus and its text, as DevExpress keeps an invalid editor
            protected override void OnPaint(PaintEventArgs e) { if (Stale()) e.Graphics.Clear(BackgroundColor); else base.OnPaint(e); } // columns changed between BeginUpdate and EndUpdate: nothing is shown till EndUpdate lays them out, as the commercial grid paints nothing while it is locked
            protected override void OnScroll(ScrollEventArgs e) { base.OnScroll(e); if (HorizontalScrollBar.Value > 0 && IsHandleCreated && Columns.Cast<DataGridViewColumn>().All(c => c.AutoSizeMode == DataGridViewAutoSizeColumnMode.Fill)) BeginInvoke(() => { HorizontalScrollBar.Value = 0; OnResize(EventArgs.Empty); }); } // columns that fill the grid (ColumnAutoWidth) are not scrolled: Mono rounds their widths a pixel or two past the grid, then scrolls a whole column away to show the last one whole (the first column vanished once the focus went back to the last column); its scroll takes the first column back at a resize
        }

        protected internal override Control ViewControl => dgv;
        public GridViewAppearances AppearancePrint { get; } = new GridViewAppearances();
        public OptionsCustomization OptionsCustomization { get; } = new OptionsCustomization();
        public OptionsDetail OptionsDetail { get; } = new OptionsDetail();
        public OptionsEditForm OptionsEditForm { get; } = new OptionsEditForm();
        public GridGroupSummaryItemCollection GroupSummary { get; } = new GridGroupSummaryItemCollection();
        public string NewItemRowText { get; set; } = "";
        public string GroupPanelText { get; set; }
        public string PreviewFieldName { get; set; }
        public int RowHeight { get => dgv.RowTemplate.Height; set { if (value > 0) { dgv.RowTemplate.Height = value; LayoutChanged(); } } }
        public int ColumnPanelRowHeight { get => dgv.ColumnHeadersHeight; set { if (value > 0) dgv.ColumnHeadersHeight = value; } }
        public int FixedLineWidth { get; set; } = 2;
        public int IndicatorWidth { get => dgv.RowHeadersWidth; set { if (value > 0) dgv.RowHeadersWidth = value; } }
        public int HorizontalScrollStep { get; set; }
        public int VerticalScrollStep { get; set; }
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public ScrollVisibility HorzScrollVisibility { get; set; } = ScrollVisibility.Auto;
        public ScrollVisibility VertScrollVisibility { get; set; } = ScrollVisibility.Auto;
        public ScrollStyleFlags ScrollStyle { get; set; }
        public int TopRowIndex { get => dgv.FirstDisplayedScrollingRowIndex; set { if (value >= 0 && value < dgv.RowCount) dgv.FirstDisplayedScrollingRowIndex = value; } }

        public event RowCellCustomDrawEventHandler CustomDrawCell;
        public event RowObjectCustomDrawEventHandler CustomDrawGroupRow;
        public event RowCellStyleEventHandler RowCellStyle;
        public event RowStyleEventHandler RowStyle;
        public event CustomRowCellEditEventHandler CustomRowCellEdit;
        public event CustomRowCellEditEventHandler CustomRowCellEditForEditing;
        public event RowHeightEventHandler CalcRowHeight;
        public event RowCellClickEventHandler RowCellClick;
        public event RowClickEventHandler RowClick;
        public event MasterRowCanExpandEventHandler MasterRowExpanding;
        public event CustomMasterRowEventHandler MasterRowExpanded;
        public event MasterRowCanExpandEventHandler MasterRowCollapsing;
        public event CustomMasterRowEventHandler MasterRowCollapsed;
        public event MasterRowGetRelationNameEventHandler MasterRowGetRelationName;
        public event GroupLevelStyleEventHandler GroupLevelStyle;
        public event FilterPopupListBoxEventHandler ShowFilterPopupListBox;
        public event EventHandler SelectionChanged;

        void Guard(Action a) { dgvEventDepth++; try { a(); } finally { dgvEventDepth--; } }

        // ---- layout ----
        int RowToHandle(int rowIndex) => rowMap != null && rowIndex >= 0 ? (rowIndex < rowMap.Count ? rowMap[rowIndex] : rowIndex == rowMap.Count && ShowNewRow ? GridControl.NewItemRowHandle : GridControl.InvalidRowHandle)
            : rowIndex < 0 ? GridControl.InvalidRowHandle : rowIndex < rows.Count ? rowIndex : rowIndex == rows.Count && ShowNewRow ? GridControl.NewItemRowHandle : GridControl.InvalidRowHandle;
        int HandleToRow(int h) => rowMap != null && h != GridControl.NewItemRowHandle ? rowMap.IndexOf(h) : h >= 0 && h < rows.Count ? h : h == GridControl.NewItemRowHandle && ShowNewRow ? rowMap?.Count ?? rows.Count : -1;
        GridColumn GroupColumn => Columns.Where(c => c.GroupIndex >= 0).OrderBy(c => c.GroupIndex).FirstOrDefault(); // one level of grouping is shown
        bool CanAddRows => OptionsBehavior.AllowAddRows != DefaultBoolean.False && OptionsBehavior.Editable && !OptionsBehavior.ReadOnly && DataSource is IList l && (!l.IsFixedSize || l is IBindingList);
        bool ShowNewRow => pendingNew != null || (OptionsView.NewItemRowPosition != NewItemRowPosition.None && CanAddRows);
        /// <summary>The shown rows, the new-item row too when the grid shows one (DataRowCount leaves it out).</summary>
        public override int RowCount => rows.Count + (ShowNewRow ? 1 : 0);
        GridColumn ColumnAt(int columnIndex) => columnIndex >= 0 && columnIndex < dgv.Columns.Count ? dgv.Columns[columnIndex].Tag as GridColumn : null;
        int ColumnIndexOf(GridColumn c) { for (int i = 0; i < dgv.Columns.Count; i++) if (dgv.Columns[i].Tag == c) return i; return -1; }

        /// <summary>Rebuilds the DataGridView columns and options from the view's columns and options.</summary>
        public override void LayoutChanged()
        {
            if (updateCount > 0) return;
            layoutPending = false;
            syncing = true;
            try
            {
                var cols = VisibleColumnsOrdered.ToList();
                bool same = dgv.Columns.Count == cols.Count && cols.Select((c, i) => dgv.Columns[i].Tag == c).All(b => b);
                if (!same)
                {
                    HideEditor(); // the editor's column goes; with the same columns it stays open (across BeginSort/EndSort)
                    dgv.Columns.Clear();
                    foreach (var c in cols) dgv.Columns.Add(new DataGridViewTextBoxColumn { Tag = c, SortMode = DataGridViewColumnSortMode.Programmatic });
                }
                for (int i = 0; i < cols.Count; i++)
                {
                    var c = cols[i]; var dc = dgv.Columns[i];
                    dc.HeaderText = c.Caption; dc.Name = string.IsNullOrEmpty(c.Name) ? c.FieldName : c.Name; dc.ToolTipText = c.ToolTip ?? "";
                    dc.MinimumWidth = Math.Max(2, c.MinWidth);
                    dc.AutoSizeMode = OptionsView.ColumnAutoWidth && !c.OptionsColumn.FixedWidth ? DataGridViewAutoSizeColumnMode.Fill : DataGridViewAutoSizeColumnMode.None;
                    if (dc.AutoSizeMode == DataGridViewAutoSizeColumnMode.Fill) dc.FillWeight = Math.Max(1, c.Width); else dc.Width = Math.Max(dc.MinimumWidth, c.Width);
                    dc.Resizable = c.OptionsColumn.FixedWidth || !c.OptionsColumn.AllowSize || !OptionsCustomization.AllowColumnResizing ? DataGridViewTriState.False : DataGridViewTriState.True;
                    dc.Frozen = c.Fixed == FixedStyle.Left;
                    dc.HeaderCell.SortGlyphDirection = c.SortOrder == Data.ColumnSortOrder.Ascending ? SortOrder.Ascending : c.SortOrder == Data.ColumnSortOrder.Descending ? SortOrder.Descending : SortOrder.None;
                }
                dgv.ColumnHeadersVisible = OptionsView.ShowColumnHeaders;
                dgv.RowHeadersVisible = OptionsView.ShowIndicator;
                dgv.MultiSelect = OptionsSelection.MultiSelect;
                dgv.AllowUserToOrderColumns = OptionsCustomization.AllowColumnMoving;
                dgv.AllowUserToResizeColumns = OptionsCustomization.AllowColumnResizing;
                dgv.ScrollBars = HorzScrollVisibility == ScrollVisibility.Never ? ScrollBars.Vertical : ScrollBars.Both;
                var hp = Appearance.HeaderPanel;
                if (hp.Options.UseFont) dgv.ColumnHeadersDefaultCellStyle.Font = hp.Font;
                if (Appearance.Row.Options.UseFont) dgv.DefaultCellStyle.Font = Appearance.Row.Font;
                if (Appearance.Empty.Options.UseBackColor) dgv.BackgroundColor = Appearance.Empty.BackColor;
                dgv.AutoSizeRowsMode = OptionsView.RowAutoHeight ? DataGridViewAutoSizeRowsMode.AllCells : DataGridViewAutoSizeRowsMode.None;
            }
            finally { syncing = false; }
            SyncRowCount();
        }

        protected override void OnDataRefreshed(object focusedRow)
        {
            if (expandedDetail != null && (expandedRow == null || !rows.Select(GetRow).Contains(expandedRow))) CollapseAllDetails();
            else if (expandedDetail != null) { expandedHandle = rows.FindIndex(i => ReferenceEquals(DataSource is IList l ? l[i] : null, expandedRow)); expandedDetail.SourceRowHandle = expandedHandle; }
            if (dgvEventDepth > 0 && dgv.IsHandleCreated) { int fh = focusedHandle; dgv.BeginInvoke(() => RestoreFocus(focusedHandle == fh ? focusedRow : GetRow(focusedHandle))); return; } // a row focused meanwhile (the row an edited row was left for) stays focused
            RestoreFocus(focusedRow);
        }

        void RestoreFocus(object focusedRow)
        {
            SyncRowCount();
            int h = focusedRow == null ? (pendingNew != null && focusedHandle == GridControl.NewItemRowHandle ? GridControl.NewItemRowHandle : Math.Min(focusedHandle, rows.Count - 1))
                : Enumerable.Range(0, rows.Count).Where(i => ReferenceEquals(GetRow(i), focusedRow)).DefaultIfEmpty(-1).First();
            if (h == -1 || h == GridControl.InvalidRowHandle) h = rows.Count > 0 ? Math.Max(0, Math.Min(focusedHandle, rows.Count - 1)) : GridControl.InvalidRowHandle; // loaded rows focus the first one
            bool gone = focusedRowGone && h == focusedHandle && h >= 0; focusedRowGone = false;
            if (h != focusedHandle || (dgv.CurrentCell == null && h != GridControl.InvalidRowHandle) || (rowMap != null && dgv.CurrentCell != null && dgv.CurrentCell.RowIndex != HandleToRow(h))) FocusedRowHandle = h; // also when group rows moved its row
            if (gone) RaiseFocusedRowChanged(h, h); // the row in the focused row's place is focused: the same handle, another row, as DevExpress tells after a delete
            dgv.Invalidate();
        }

        void SyncRowCount()
        {
            if (updateCount > 0) return;
            var gc = GroupColumn;
            rowMap = gc == null ? null : new List<int>();
            for (int h = 0, g = 0; rowMap != null && h < rows.Count; h++)
            {
                if (h == 0 || !Equals(GetRowCellValue(h, gc), GetRowCellValue(h - 1, gc))) rowMap.Add(--g);
                rowMap.Add(h);
            }
            int n = dgv.Columns.Count == 0 ? 0 : (rowMap?.Count ?? rows.Count) + (ShowNewRow ? 1 : 0);
            if (dgv.RowCount != n)
            {
                syncing = true;
                try { if (n == 0) dgv.Rows.Clear(); else dgv.RowCount = n; }
                finally { syncing = false; }
            }
            if (CalcRowHeight != null && !OptionsView.RowAutoHeight)
                for (int i = 0; i < dgv.RowCount; i++) { var e = new RowHeightEventArgs(RowToHandle(i), dgv.RowTemplate.Height); CalcRowHeight(this, e); if (e.RowHeight > 2 && dgv.Rows[i].Height != e.RowHeight) dgv.Rows[i].Height = e.RowHeight; }
            dgv.Invalidate();
        }

        protected internal override void OnColumnChanged(GridColumn column) { if (updateCount == 0) LayoutChanged(); else layoutPending = true; }
        public override void EndUpdate() { if (updateCount == 1) { updateCount = 0; RefreshData(); LayoutChanged(); } else base.EndUpdate(); }
        public override void Invalidate() => dgv.Invalidate();
        public override void InvalidateRow(int rowHandle) { int r = HandleToRow(rowHandle); if (r >= 0 && r < dgv.RowCount) dgv.InvalidateRow(r); else dgv.Invalidate(); }
        public void InvalidateRowCell(int rowHandle, GridColumn column) => InvalidateRow(rowHandle);
        public void RefreshRowCell(int rowHandle, GridColumn column) => InvalidateRow(rowHandle);
        public override void BestFitColumns() { foreach (DataGridViewColumn dc in dgv.Columns) BestFitColumn((GridColumn)dc.Tag); }
        protected internal override void BestFitColumn(GridColumn c)
        {
            int i = ColumnIndexOf(c);
            if (i < 0) return;
            var font = dgv.DefaultCellStyle.Font ?? dgv.Font;
            int w = TextRenderer.MeasureText(c.Caption ?? "", dgv.ColumnHeadersDefaultCellStyle.Font ?? font).Width + 24;
            int max = OptionsView.BestFitMaxRowCount > 0 ? Math.Min(rows.Count, OptionsView.BestFitMaxRowCount) : rows.Count;
            for (int h = 0; h < max; h++) w = Math.Max(w, TextRenderer.MeasureText(GetRowCellDisplayText(h, c), font).Width + 10);
            if (c.MaxWidth > 0) w = Math.Min(w, c.MaxWidth);
            c.SetWidthQuiet(w);
            var dc = dgv.Columns[i];
            if (dc.AutoSizeMode == DataGridViewAutoSizeColumnMode.Fill) dc.FillWeight = w; else dc.Width = w;
        }
        public int CalcColumnBestWidth(GridColumn c) { BestFitColumn(c); return c.Width; }
        public void ExpandAllGroups() { }
        public void CollapseAllGroups() { }

        // ---- focus and selection ----
        public override int FocusedRowHandle
        {
            get => focusedHandle;
            set
            {
                int r = HandleToRow(value);
                if (r >= 0 && r < dgv.RowCount && dgv.Columns.Count > 0)
                {
                    int ci = dgv.CurrentCell?.ColumnIndex ?? Math.Max(0, ColumnIndexOf(focusedColumn));
                    try
                    {
                        try { dgv.CurrentCell = dgv.Rows[r].Cells[Math.Max(0, Math.Min(ci, dgv.Columns.Count - 1))]; }
                        catch (ArgumentOutOfRangeException) when (dgv.DisplayedRowCount(false) == 0) { } // Mono makes the cell current, then scrolls to it and reads the row above the first one of a grid that shows no row (on a hidden page)
                        if (!OptionsSelection.MultiSelect || !dgv.Rows[r].Selected) { dgv.ClearSelection(); dgv.Rows[r].Selected = true; }
                    }
                    catch (InvalidOperationException) { }
                    if (focusedHandle != value) SetFocus(value);
                }
                else if (focusedHandle != value && (IsValidRowHandle(value) || value == GridControl.InvalidRowHandle)) SetFocus(value);
            }
        }

        void SetFocus(int h)
        {
            int prev = focusedHandle;
            if (prev == h) return;
            if (prev != GridControl.InvalidRowHandle && !CommitRow(prev, false))
            {
                if (dgv.IsHandleCreated) dgv.BeginInvoke((Action)(() => FocusedRowHandle = prev));
                return;
            }
            focusedHandle = h;
            RaiseFocusedRowChanged(prev, h);
        }

        void OnCurrentCellChanged()
        {
            if (syncing) return;
            var cell = dgv.CurrentCell;
            if (cell == null && dgv.RowCount > 0) return;
            int h = cell == null ? GridControl.InvalidRowHandle : RowToHandle(cell.RowIndex);
            var col = cell == null ? focusedColumn : ColumnAt(cell.ColumnIndex);
            if (editor != null && (h != editorHandle || col != editorColumn) && !CloseEditor()) { if (dgv.IsHandleCreated) dgv.BeginInvoke(KeepEditorCell); return; } // a refused editor keeps its cell (Mono's grid moved its current cell itself, on a key the editor did not take), as DevExpress keeps an invalid editor open
            if (h != focusedHandle) SetFocus(h);
            if (col != focusedColumn) { var prev = focusedColumn; focusedColumn = col; RaiseFocusedColumnChanged(prev, col); }
        }

        void KeepEditorCell()
        {
            int r = HandleToRow(editorHandle), ci = ColumnIndexOf(editorColumn);
            if (editor == null || r < 0 || r >= dgv.RowCount || ci < 0) return;
            dgv.CurrentCell = dgv.Rows[r].Cells[ci];
            if (!editor.ContainsFocus) editor.Focus();
        }

        public override GridColumn FocusedColumn
        {
            get => focusedColumn ?? (rows.Count > 0 ? VisibleColumnsOrdered.FirstOrDefault() : null); // the first visible column once the view has rows, as the commercial grid has
            set { int ci = ColumnIndexOf(value); int r = HandleToRow(focusedHandle); if (ci >= 0 && r >= 0) dgv.CurrentCell = dgv.Rows[r].Cells[ci]; else if (value != focusedColumn) { var p = focusedColumn; focusedColumn = value; RaiseFocusedColumnChanged(p, value); } }
        }

        public override int[] GetSelectedRows()
        {
            var sel = dgv.SelectedRows.Cast<DataGridViewRow>().Select(r => RowToHandle(r.Index)).Where(h => h >= 0).OrderBy(h => h).ToArray();
            return sel.Length > 0 || !IsValidRowHandle(focusedHandle) ? sel : new[] { focusedHandle };
        }
        public override void SelectRow(int rowHandle) { int r = HandleToRow(rowHandle); if (r >= 0 && r < dgv.RowCount) dgv.Rows[r].Selected = true; }
        public override void UnselectRow(int rowHandle) { int r = HandleToRow(rowHandle); if (r >= 0 && r < dgv.RowCount) dgv.Rows[r].Selected = false; }
        public bool IsRowSelected(int rowHandle) { int r = HandleToRow(rowHandle); return r >= 0 && r < dgv.RowCount && dgv.Rows[r].Selected; }
        public override void SelectAll() => dgv.SelectAll();
        public override void ClearSelection() => dgv.ClearSelection();
        public override void MakeRowVisible(int rowHandle) { int r = HandleToRow(rowHandle); if (r >= 0 && r < dgv.RowCount && !dgv.Rows[r].Displayed) dgv.FirstDisplayedScrollingRowIndex = r; }
        protected override void FocusNewRow() { FocusedRowHandle = GridControl.NewItemRowHandle; MakeRowVisible(GridControl.NewItemRowHandle); }

        public GridHitInfo CalcHitInfo(Point p) => CalcHitInfo(p.X, p.Y);
        /// <summary>What is at a point given in the grid control's client coordinates.</summary>
        public GridHitInfo CalcHitInfo(int x, int y)
        {
            var pt = GridControl != null && dgv.Parent != null ? dgv.PointToClient(GridControl.PointToScreen(new Point(x, y))) : new Point(x, y);
            var t = dgv.HitTest(pt.X, pt.Y);
            var hi = new GridHitInfo { HitPoint = new Point(x, y) };
            switch (t.Type)
            {
                case DataGridViewHitTestType.Cell: hi.HitTest = GridHitTest.RowCell; hi.RowHandle = RowToHandle(t.RowIndex); hi.Column = ColumnAt(t.ColumnIndex); break;
                case DataGridViewHitTestType.RowHeader: hi.HitTest = GridHitTest.RowIndicator; hi.RowHandle = RowToHandle(t.RowIndex); break;
                case DataGridViewHitTestType.ColumnHeader: hi.HitTest = GridHitTest.Column; hi.Column = ColumnAt(t.ColumnIndex); break;
                case DataGridViewHitTestType.TopLeftHeader: hi.HitTest = GridHitTest.ColumnPanel; break;
                default: hi.HitTest = GridHitTest.EmptyRow; break;
            }
            return hi;
        }

        // ---- drawing ----
        string CellText(int rowIndex, int columnIndex)
        {
            int h = RowToHandle(rowIndex); var col = ColumnAt(columnIndex);
            if (col == null) return "";
            if (h == GridControl.NewItemRowHandle && pendingNew == null) return columnIndex == 0 ? NewItemRowText : "";
            return GetRowCellDisplayText(h, col);
        }

        static void Merge(AppearanceObject target, AppearanceObject src)
        {
            if (src.Options.UseBackColor) { target.BackColor = src.BackColor; target.BackColor2 = src.BackColor2; target.GradientMode = src.GradientMode; }
            if (src.Options.UseForeColor) target.ForeColor = src.ForeColor;
            if (src.Options.UseFont) target.Font = src.Font;
            if (src.Options.UseTextOptions) { target.TextOptions.Assign(src.TextOptions); target.Options.UseTextOptions = true; }
        }

        /// <summary>The appearance of a cell: row, even/odd, column cell, RowStyle and RowCellStyle, then focus and selection.</summary>
        AppearanceObject CellAppearance(int rowIndex, int h, GridColumn col)
        {
            var a = new AppearanceObject { BackColor = SystemColors.Window, ForeColor = SystemColors.WindowText };
            a.Options.UseBackColor = a.Options.UseForeColor = false;
            Merge(a, Appearance.Row);
            if (OptionsView.EnableAppearanceEvenRow && rowIndex % 2 == 1) Merge(a, Appearance.EvenRow);
            if (OptionsView.EnableAppearanceOddRow && rowIndex % 2 == 0) Merge(a, Appearance.OddRow);
            Merge(a, col.AppearanceCell);
            if (RowStyle != null) { var e = new RowStyleEventArgs(h, a); RowStyle(this, e); a = e.Appearance; }
            if (RowCellStyle != null) { var e = new RowCellStyleEventArgs(h, col, a) { CellValue = GetRowCellValue(h, col) }; RowCellStyle(this, e); a = e.Appearance; }
            bool selected = rowIndex < dgv.RowCount && dgv.Rows[rowIndex].Selected, focused = h == focusedHandle && h != GridControl.InvalidRowHandle;
            if ((selected || focused) && OptionsSelection.EnableAppearanceFocusedRow)
            {
                bool hasFocus = dgv.ContainsFocus;
                var sel = focused ? Appearance.FocusedRow : Appearance.SelectedRow;
                a.BackColor = sel.Options.UseBackColor ? sel.BackColor : hasFocus ? SystemColors.Highlight : SystemColors.ControlLight;
                a.ForeColor = sel.Options.UseForeColor ? sel.ForeColor : hasFocus ? SystemColors.HighlightText : SystemColors.ControlText;
                if (focused && col == focusedColumn && OptionsSelection.EnableAppearanceFocusedCell && Appearance.FocusedCell.Options.UseBackColor) Merge(a, Appearance.FocusedCell);
            }
            if (!a.Options.UseBackColor) a.BackColor = SystemColors.Window;
            if (!a.Options.UseForeColor) a.ForeColor = SystemColors.WindowText;
            return a;
        }

        void OnCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                if (e.RowIndex < 0 && ColumnAt(e.ColumnIndex) is GridColumn hc && (hc.AppearanceHeader.Options.UseBackColor || hc.AppearanceHeader.Options.UseForeColor || hc.AppearanceHeader.Options.UseFont || Appearance.HeaderPanel.Options.UseBackColor))
                {
                    var ha = new AppearanceObject(); Merge(ha, Appearance.HeaderPanel); Merge(ha, hc.AppearanceHeader);
                    if (ha.Options.UseBackColor) e.CellStyle.BackColor = ha.BackColor;
                    if (ha.Options.UseForeColor) e.CellStyle.ForeColor = ha.ForeColor;
                    if (ha.Options.UseFont) e.CellStyle.Font = ha.Font;
                }
                return;
            }
            int h = RowToHandle(e.RowIndex); var col = ColumnAt(e.ColumnIndex);
            if (col == null) return;
            if (IsGroupRow(h)) { Guard(() => DrawGroupCell(e, h)); e.Handled = true; return; }
            Guard(() =>
            {
                var app = CellAppearance(e.RowIndex, h, col);
                object value = h == GridControl.NewItemRowHandle && pendingNew == null ? null : GetRowCellValue(h, col);
                string text = CellText(e.RowIndex, e.ColumnIndex);
                var cache = new GraphicsCache(e.Graphics);
                var args = new RowCellCustomDrawEventArgs(cache, e.CellBounds, app, h, col, value, text) { Cell = new GridCellInfo(col, h, e.CellBounds, app) };
                args.DefaultDrawAction = () => DrawCell(e.Graphics, e.CellBounds, app, args.DisplayText, col, h, value);
                if (CustomDrawCell != null) CustomDrawCell(this, args);
                if (!args.Handled) DrawCell(e.Graphics, e.CellBounds, app, args.DisplayText, col, h, value);
                using (var p = new Pen(SystemColors.ControlLight)) { e.Graphics.DrawLine(p, e.CellBounds.Left, e.CellBounds.Bottom - 1, e.CellBounds.Right - 1, e.CellBounds.Bottom - 1); e.Graphics.DrawLine(p, e.CellBounds.Right - 1, e.CellBounds.Top, e.CellBounds.Right - 1, e.CellBounds.Bottom - 1); }
                string err = h == focusedHandle ? GetColumnError(col) : "";
                if (err.Length > 0) e.Graphics.FillEllipse(Brushes.Red, e.CellBounds.Right - 9, e.CellBounds.Top + 2, 6, 6);
                e.Handled = true;
            });
        }

        /// <summary>A cell of a group row: the row shows its group's text ("Caption: value", or what CustomDrawGroupRow makes it) on GroupRow's colours.</summary>
        void DrawGroupCell(DataGridViewCellPaintingEventArgs e, int h)
        {
            var gc = GroupColumn; int first = RowToHandle(e.RowIndex + 1);
            var app = new AppearanceObject { BackColor = SystemColors.ControlLight, ForeColor = SystemColors.ControlText }; Merge(app, Appearance.GroupRow);
            var ls = new GroupLevelStyleEventArgs(0, app); RaiseGroupLevelStyle(ls); app = ls.LevelAppearance;
            var info = new GridGroupRowInfo { RowHandle = h, Column = gc, EditValue = GetRowCellValue(first, gc), GroupText = gc.GetCaption() + ": " + GetRowCellDisplayText(first, gc) };
            var rr = dgv.GetRowDisplayRectangle(e.RowIndex, false); int left = rr.Left + (dgv.RowHeadersVisible ? dgv.RowHeadersWidth : 0);
            var r = new Rectangle(left, e.CellBounds.Top, Math.Max(e.CellBounds.Right, rr.Right) - left, e.CellBounds.Height);
            RaiseCustomDrawGroupRow(new RowObjectCustomDrawEventArgs(new GraphicsCache(e.Graphics), r, app, h, info));
            using (var b = new SolidBrush(app.BackColor)) e.Graphics.FillRectangle(b, e.CellBounds);
            var clip = e.Graphics.Clip; e.Graphics.SetClip(e.CellBounds);
            using (var f = new Font(dgv.DefaultCellStyle.Font ?? dgv.Font, FontStyle.Bold))
                TextRenderer.DrawText(e.Graphics, info.GroupText, f, Rectangle.Inflate(r, -4, 0), app.ForeColor, TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.PreserveGraphicsClipping);
            e.Graphics.Clip = clip;
        }

        /// <summary>Default cell drawing: background, then a check box, image, progress bar or the text.</summary>
        void DrawCell(Graphics g, Rectangle r, AppearanceObject app, string text, GridColumn col, int h, object value)
        {
            if (app.BackColor2.IsEmpty || app.BackColor2 == app.BackColor) using (var b = new SolidBrush(app.BackColor)) g.FillRectangle(b, r);
            else using (var b = new System.Drawing.Drawing2D.LinearGradientBrush(r, app.BackColor, app.BackColor2, app.GradientMode)) g.FillRectangle(b, r);
            var item = GetEditItem(h, col, false);
            if (item is RepositoryItemCheckEdit ce && !(h == GridControl.NewItemRowHandle && pendingNew == null))
            {
                var st = ce.GetCheckState(value);
                var sz = CheckBoxRenderer.GetGlyphSize(g, CheckBoxState.UncheckedNormal);
                var pt = new Point(r.Left + (r.Width - sz.Width) / 2, r.Top + (r.Height - sz.Height) / 2);
                if (ce.IsRadio) RadioButtonRenderer.DrawRadioButton(g, pt, st == CheckState.Checked ? RadioButtonState.CheckedNormal : RadioButtonState.UncheckedNormal);
                else CheckBoxRenderer.DrawCheckBox(g, pt, st == CheckState.Checked ? CheckBoxState.CheckedNormal : st == CheckState.Indeterminate ? CheckBoxState.MixedNormal : CheckBoxState.UncheckedNormal);
                return;
            }
            var tr = Rectangle.Inflate(r, -2, 0);
            Image img = item is RepositoryItemImageComboBox ic ? ic.GetItemImage(ic.Items.GetItem(value))
                : item is RepositoryItemPictureEdit || value is Image ? value as Image ?? (value is byte[] bytes && bytes.Length > 0 ? TryImage(bytes) : null) : null;
            if (item is RepositoryItemPictureEdit && img != null)
            {
                float k = Math.Min(1f, Math.Min((float)r.Width / img.Width, (float)r.Height / img.Height));
                int w = (int)(img.Width * k), hh = (int)(img.Height * k);
                g.DrawImage(img, r.Left + (r.Width - w) / 2, r.Top + (r.Height - hh) / 2, w, hh);
                return;
            }
            if (item is RepositoryItemProgressBar pb && value != null && !(value is DBNull))
            {
                int range = Math.Max(1, pb.Maximum - pb.Minimum);
                int w = (int)((r.Width - 4) * Math.Max(0, Math.Min(1.0, (Convert.ToDouble(value) - pb.Minimum) / range)));
                using (var b = new SolidBrush(pb.StartColor.IsEmpty ? SystemColors.Highlight : pb.StartColor)) g.FillRectangle(b, r.Left + 2, r.Top + 3, w, r.Height - 6);
            }
            if (img != null) { int ih = Math.Min(img.Height, r.Height - 2); g.DrawImage(img, tr.Left, r.Top + (r.Height - ih) / 2, Math.Min(img.Width, ih), ih); tr.X += ih + 3; tr.Width -= ih + 3; }
            var t = Nullable.GetUnderlyingType(col.ColumnType) ?? col.ColumnType;
            bool numeric = t == typeof(decimal) || t == typeof(double) || t == typeof(float) || t == typeof(int) || t == typeof(long) || t == typeof(short);
            var to = app.Options.UseTextOptions ? app.TextOptions : col.AppearanceCell.TextOptions;
            var flags = TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis | (to.WordWrap == WordWrap.Wrap || OptionsView.RowAutoHeight ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine)
                | (to.VAlignment == VertAlignment.Top ? TextFormatFlags.Top : to.VAlignment == VertAlignment.Bottom ? TextFormatFlags.Bottom : TextFormatFlags.VerticalCenter);
            var ha = to.HAlignment == HorzAlignment.Default ? (numeric && !(item is RepositoryItemImageComboBox) && !(item is RepositoryItemPopupContainerEdit) ? HorzAlignment.Far : HorzAlignment.Near) : to.HAlignment;
            flags |= ha == HorzAlignment.Far ? TextFormatFlags.Right : ha == HorzAlignment.Center ? TextFormatFlags.HorizontalCenter : TextFormatFlags.Left;
            TextRenderer.DrawText(g, text, app.Options.UseFont ? app.Font : dgv.DefaultCellStyle.Font ?? dgv.Font, tr, app.ForeColor, flags);
        }

        static Image TryImage(byte[] b) { try { return Image.FromStream(new System.IO.MemoryStream(b)); } catch (ArgumentException) { return null; } }

        void OnRowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            if (!dgv.RowHeadersVisible) return;
            int h = RowToHandle(e.RowIndex);
            string glyph = h == GridControl.NewItemRowHandle ? (pendingNew != null ? "\u270E" : "*") : GetRelationCount(h) > 0 ? (GetMasterRowExpanded(h) ? "\u2212" : "+") : h == focusedHandle && rowModified ? "\u270E" : null;
            if (glyph == null) return;
            var r = new Rectangle(e.RowBounds.Left, e.RowBounds.Top, dgv.RowHeadersWidth, e.RowBounds.Height);
            TextRenderer.DrawText(e.Graphics, glyph, dgv.Font, r, SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }

        // ---- mouse and keyboard ----
        void OnHeaderClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            var c = ColumnAt(e.ColumnIndex);
            if (c == null || e.Button != MouseButtons.Left || !OptionsCustomization.AllowSort || !c.OptionsColumn.AllowSort) return;
            if (!UpdateCurrentRow()) return;
            var order = c.SortOrder == Data.ColumnSortOrder.Ascending ? Data.ColumnSortOrder.Descending : Data.ColumnSortOrder.Ascending;
            if ((Control.ModifierKeys & Keys.Shift) == 0) { SortInfo.RemoveAll(s => s.Column != c); }
            c.SortOrder = order;
            LayoutChanged();
        }

        void OnCellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            int h = RowToHandle(e.RowIndex); var col = ColumnAt(e.ColumnIndex);
            var cellBounds = dgv.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
            var me = new MouseEventArgs(e.Button, e.Clicks, cellBounds.X + e.X, cellBounds.Y + e.Y, e.Delta);
            var rc = new RowCellClickEventArgs(me, h, col) { CellValue = GetRowCellValue(h, col) };
            RowCellClick?.Invoke(this, rc);
            RowClick?.Invoke(this, new RowClickEventArgs(me, CalcHitInfo(GridControl != null ? GridControl.PointToClient(dgv.PointToScreen(me.Location)) : me.Location)));
            if (e.Button != MouseButtons.Left || rc.Handled) return;
            bool wasCurrent = lastClickCell == new Point(e.ColumnIndex, e.RowIndex);
            if (GetEditItem(h, col, true) is RepositoryItemCheckEdit)
            {
                if (ShowEditor(null) && editor is CheckEdit chk) chk.Toggle();
            }
            else if (wasCurrent) ShowEditor(null);
        }

        void OnGridKeyDown(object sender, KeyEventArgs e)
        {
            RaiseKeyDown(e);
            if (e.Handled) return;
            if (e.KeyCode == Keys.F2 || (e.KeyCode == Keys.Enter && editor == null && IsValidOrNewRow(focusedHandle))) { e.Handled = ShowEditor(null); if (e.KeyCode == Keys.Enter) e.Handled = true; }
            else if (e.KeyCode == Keys.Escape && rowModified) { CancelUpdateCurrentRow(); e.Handled = true; }
            else if (e.KeyCode == Keys.Down && AddPendingRow()) e.Handled = true;
            else if (e.KeyData == Keys.Tab && TabPastNewRow()) e.Handled = true;
            else if (e.KeyCode == Keys.Space && GetEditItem(focusedHandle, focusedColumn, true) is RepositoryItemCheckEdit) { if (ShowEditor(null) && editor is CheckEdit chk) chk.Toggle(); e.Handled = true; }
            else if (e.KeyCode == Keys.Delete && e.Control && OptionsBehavior.AllowDeleteRows != DefaultBoolean.False && OptionsBehavior.Editable) { DeleteSelectedRows(); e.Handled = true; }
        }
        bool IsValidOrNewRow(int h) => IsValidRowHandle(h) || (h == GridControl.NewItemRowHandle && ShowNewRow);

        void OnGridKeyPress(object sender, KeyPressEventArgs e)
        {
            RaiseKeyPress(e);
            if (e.Handled || char.IsControl(e.KeyChar) || editor != null) return;
            if (ShowEditor(e.KeyChar)) e.Handled = true;
        }

        // ---- in-place editing ----
        /// <summary>The repository item of a cell: CustomRowCellEditForEditing (when editing), CustomRowCellEdit, ColumnEdit, else one for the column's type.</summary>
        public RepositoryItem GetRowCellRepositoryItem(int rowHandle, GridColumn column) => GetEditItem(rowHandle, column, false);

        /// <summary>The editor whose text a cell shows: CustomRowCellEdit's on a data row, else the column's.</summary>
        protected internal override RepositoryItem DisplayEditItem(int h, GridColumn col)
        {
            if (CustomRowCellEdit == null || !IsDataRow(h)) return col.ColumnEdit;
            var e = new CustomRowCellEditEventArgs(h, col, col.ColumnEdit) { CellValue = GetRowCellValue(h, col) }; CustomRowCellEdit(this, e); return e.RepositoryItem;
        }

        RepositoryItem GetEditItem(int h, GridColumn col, bool forEditing)
        {
            if (col == null) return null;
            var item = col.ColumnEdit ?? GetDefaultEditItem(col);
            if (CustomRowCellEdit != null) { var e = new CustomRowCellEditEventArgs(h, col, item) { CellValue = GetRowCellValue(h, col) }; CustomRowCellEdit(this, e); item = e.RepositoryItem ?? item; }
            if (forEditing && CustomRowCellEditForEditing != null) { var e = new CustomRowCellEditEventArgs(h, col, item) { CellValue = GetRowCellValue(h, col) }; CustomRowCellEditForEditing(this, e); item = e.RepositoryItem ?? item; }
            return item;
        }

        public override BaseEdit ActiveEditor => editor;
        public override object EditingValue { get => editor?.EditValue; set { if (editor != null) editor.EditValue = value; } }
        public override void ShowEditor() => ShowEditor(null);

        bool CanEdit(GridColumn c) => c != null && OptionsBehavior.Editable && !OptionsBehavior.ReadOnly && c.OptionsColumn.AllowEdit && !c.OptionsColumn.ReadOnly;

        bool ShowEditor(char? firstChar)
        {
            if (editor != null) return true;
            // The grid may have set its current cell itself as rows came (the new-item row of an empty grid), unseen by the view: the cell edited is the one shown current.
            var cell = dgv.CurrentCell;
            if (cell != null && (RowToHandle(cell.RowIndex) != focusedHandle || ColumnAt(cell.ColumnIndex) != focusedColumn)) OnCurrentCellChanged();
            int h = focusedHandle; var col = focusedColumn;
            if (!CanEdit(col) || !IsValidOrNewRow(h)) return false;
            if (!RaiseShowingEditor()) return false;
            if (h == GridControl.NewItemRowHandle && pendingNew == null) { if (!AddNewRowCore()) return false; pendingNewUntouched = true; }
            var item = GetEditItem(h, col, true);
            if (item == null) return false;
            int r = HandleToRow(h), ci = ColumnIndexOf(col);
            if (r < 0 || ci < 0) return false;
            var ed = item.CreateEditor();
            ed.BeginUpdate(); ed.EditValue = editorShownValue = GetRowCellValue(h, col); ed.EndUpdate(); ed.IsModified = false;
            editor = ed; editorHandle = h; editorColumn = col;
            item.EditValueChanged += OnEditorValueChanged;
            ed.KeyDown += OnEditorKeyDown;
            ed.Leave += OnEditorLeave;
            ed.Bounds = dgv.GetCellDisplayRectangle(ci, r, false);
            dgv.Controls.Add(ed);
            ed.Focus();
            if (firstChar != null && ed is TextEdit te && !te.Properties.ReadOnly) { te.Text = firstChar.ToString(); te.SelectionStart = te.Text.Length; }
            else if (ed is TextEdit t2) t2.SelectAll();
            RaiseShownEditor();
            return true;
        }

        void OnEditorValueChanged(object sender, EventArgs e)
        {
            if (sender == editor) RaiseCellValueChanging(new CellValueChangedEventArgs(editorHandle, editorColumn, editor.EditValue));
        }

        void OnEditorKeyDown(object sender, KeyEventArgs e)
        {
            if (sender != editor) return;
            bool popupOpen = editor is PopupBaseEdit p && p.IsPopupOpen;
            if (e.KeyCode == Keys.Escape && !popupOpen) { HideEditor(); e.Handled = true; }
            else if (e.KeyCode == Keys.Enter && !popupOpen && !(editor is MemoEdit)) { CloseEditor(); e.Handled = true; }
            else if (e.KeyCode == Keys.Tab) { if (CloseEditor()) MoveColumn(e.Shift ? -1 : 1); e.Handled = true; }
            else if ((e.KeyCode == Keys.Up || e.KeyCode == Keys.Down) && !popupOpen && !(editor is MemoEdit) && !(editor is BaseSpinEdit) && !(editor is ComboBoxEdit) && !e.Alt)
            { if (CloseEditor()) { int r = HandleToRow(focusedHandle) + (e.KeyCode == Keys.Down ? 1 : -1); if (r >= 0 && r < dgv.RowCount) FocusedRowHandle = RowToHandle(r); else if (e.KeyCode == Keys.Down) AddPendingRow(); } e.Handled = true; }
        }

        /// <summary>A move past the row being added (the last row) adds it, as in DevExpress: the new-item row below it is focused.</summary>
        bool AddPendingRow()
        {
            if (focusedHandle != GridControl.NewItemRowHandle || pendingNew == null || !UpdateCurrentRow()) return false;
            FocusedRowHandle = GridControl.NewItemRowHandle;
            return true;
        }

        /// <summary>Tab in the last cell of the row being added adds it, as Down does: the new-item row below it takes the focus, in its first cell (Mono's grid kept the focus in the row).</summary>
        bool TabPastNewRow()
        {
            if (dgv.CurrentCell?.ColumnIndex != dgv.Columns.Count - 1 || !AddPendingRow()) return false;
            var first = ColumnAt(0);
            dgv.BeginInvoke(() => { if (focusedHandle == GridControl.NewItemRowHandle) FocusedColumn = first; }); // after the refresh that shows the added row
            return true;
        }

        bool RefusesClick(Point p)
        {
            var t = dgv.HitTest(p.X, p.Y);
            return editor != null && !(t.Type == DataGridViewHitTestType.Cell && RowToHandle(t.RowIndex) == editorHandle && ColumnAt(t.ColumnIndex) == editorColumn) && !PostEditor();
        }

        void MoveColumn(int delta)
        {
            var cell = dgv.CurrentCell;
            if (cell == null) return;
            int ci = cell.ColumnIndex + delta, r = cell.RowIndex;
            if (ci >= dgv.Columns.Count) { ci = 0; r++; } else if (ci < 0) { ci = dgv.Columns.Count - 1; r--; }
            if (r >= 0 && r < dgv.RowCount) dgv.CurrentCell = dgv.Rows[r].Cells[ci];
            else if (delta > 0) TabPastNewRow();
            dgv.Focus();
        }

        void OnEditorLeave(object sender, EventArgs e)
        {
            if (!dgv.IsHandleCreated) { CloseEditor(); return; }
            Control active = FocusedControl();
            if (active != dgv && !dgv.Contains(active)) PostEditor(); // the focus goes to another control of the form (a button that reads the grid): the value is in the row before it acts, as DevExpress posts it on leaving the grid
            dgv.BeginInvoke(() =>
            {
                if (editor == sender && !editor.ContainsFocus && !(editor is PopupBaseEdit p && p.IsPopupOpen) && !(editor is ColorEdit)) CloseEditor();
            });
        }

        Control FocusedControl() { Control active = dgv.FindForm(); while (active is ContainerControl c && c.ActiveControl != null) active = c.ActiveControl; return active; }

        /// <summary>Stores the editor's value in the cell after ValidatingEditor accepts it.</summary>
        public override bool PostEditor()
        {
            if (editor == null) return true;
            var ve = new BaseContainerValidateEditorEventArgs(editor.EditValue);
            if (!RaiseValidatingEditor(ve)) { editor.ErrorText = string.IsNullOrEmpty(ve.ErrorText) ? "Invalid value" : ve.ErrorText; return false; }
            editor.ErrorText = "";
            // A modified editor posts its value (and CellValueChanged follows) even when its own handlers wrote it into the row already, as a search combo's popup does.
            // An unmodified one leaves a cell that code set while it was open (a picture the Admin's own Load Image menu put into the row).
            if (editor.IsModified || !ImageComboBoxItemCollection.ValueEquals(ve.Value, editorShownValue) || (ve.Value == null) != (editorShownValue == null))
            {
                object v = ve.Value is string s && s.Length == 0 && !(editorColumn.ColumnType == typeof(string)) ? null : ve.Value;
                try { SetRowCellValue(editorHandle, editorColumn, ConvertTo(v, Nullable.GetUnderlyingType(editorColumn.ColumnType) ?? editorColumn.ColumnType)); } // the value of the column's type, as CellValueChanged gives it
                catch (ArgumentException) { editor.ErrorText = "Invalid value"; return false; } // text the column's type cannot hold (a code typed into a lookup of ids): the editor stays, as DevExpress shows an invalid value
                if (editor != null) editorShownValue = ve.Value; // posted: closing it later posts it again only when changed again
            }
            if (editor != null) editor.IsModified = false; // CellValueChanged's handler may have closed it
            return true;
        }

        public override bool CloseEditor() { if (!PostEditor()) return false; HideEditor(); return true; }

        public override void HideEditor()
        {
            if (editor == null) return;
            var ed = editor; editor = null;
            ed.Properties.EditValueChanged -= OnEditorValueChanged;
            ed.KeyDown -= OnEditorKeyDown; ed.Leave -= OnEditorLeave;
            bool hadFocus = ed.ContainsFocus && dgv.Contains(FocusedControl()); // not when the focus is leaving the grid (its row committed on the way): it goes on to the control clicked
            dgv.Controls.Remove(ed);
            ed.ErrorText = ""; // its error icon goes with it
            ed.Dispose();
            if (hadFocus) dgv.Focus();
            dgv.Invalidate();
            RaiseHiddenEditor();
        }

        // ---- master-detail ----
        /// <summary>Relation names of this level: from the grid's level tree, else the DataTable's child relations.</summary>
        List<string> RelationNames
        {
            get
            {
                if (!OptionsDetail.EnableMasterViewMode || GridControl == null) return new List<string>();
                var nodes = GridControl.LevelTree.FindNodes(this)?.Where(n => !string.IsNullOrEmpty(n.RelationName)).ToList(); // a designer's node that names no relation leaves the data's relations
                if (nodes != null && nodes.Count > 0) return nodes.Select(n => n.RelationName).ToList();
                return DataSource is DataView dv ? dv.Table.ChildRelations.Cast<DataRelation>().Select(r => r.RelationName).ToList() : new List<string>();
            }
        }
        public int GetRelationCount(int rowHandle) => IsDataRow(rowHandle) ? RelationNames.Count : 0;
        public string GetRelationName(int rowHandle, int relationIndex)
        {
            var names = RelationNames;
            string n = relationIndex >= 0 && relationIndex < names.Count ? names[relationIndex] : null;
            if (MasterRowGetRelationName != null) { var e = new MasterRowGetRelationNameEventArgs(rowHandle, relationIndex, n); MasterRowGetRelationName(this, e); n = e.RelationName; }
            return n;
        }
        public string GetRelationDisplayName(int rowHandle, int relationIndex) => GetRelationName(rowHandle, relationIndex);
        public int GetRelationIndex(int rowHandle, string relationName) => RelationNames.IndexOf(relationName);
        public bool GetMasterRowExpanded(int rowHandle) => expandedDetail != null && expandedHandle == rowHandle;
        public bool GetMasterRowExpandedEx(int rowHandle, int relationIndex) => GetMasterRowExpanded(rowHandle) && (relationIndex < 0 || relationIndex == expandedRelation);
        public void ExpandMasterRow(int rowHandle) => SetMasterRowExpandedEx(rowHandle, 0, true);
        public void ExpandMasterRow(int rowHandle, int relationIndex) => SetMasterRowExpandedEx(rowHandle, relationIndex, true);
        public void CollapseMasterRow(int rowHandle) => SetMasterRowExpandedEx(rowHandle, -1, false);
        public void CollapseMasterRow(int rowHandle, int relationIndex) => SetMasterRowExpandedEx(rowHandle, relationIndex, false);
        public void SetMasterRowExpanded(int rowHandle, bool expand) => SetMasterRowExpandedEx(rowHandle, expand ? 0 : -1, expand);
        public void SetMasterRowExpanded(int rowHandle, int relationIndex, bool expand) => SetMasterRowExpandedEx(rowHandle, relationIndex, expand);
        public void CollapseAllDetails() { if (expandedDetail != null) SetMasterRowExpandedEx(expandedHandle, -1, false); }
        public BaseView GetDetailView(int rowHandle, int relationIndex) => GetMasterRowExpandedEx(rowHandle, relationIndex) ? expandedDetail : null;
        public BaseView GetVisibleDetailView(int rowHandle) => GetMasterRowExpanded(rowHandle) ? expandedDetail : null;

        /// <summary>Shows (or hides) the detail rows of a master row below the grid; only one master row is expanded at a time.</summary>
        public override void SetMasterRowExpandedEx(int rowHandle, int relationIndex, bool expanded)
        {
            if (!expanded)
            {
                if (!GetMasterRowExpandedEx(rowHandle, relationIndex)) return;
                var c = new MasterRowCanExpandEventArgs(rowHandle, expandedRelation, true);
                MasterRowCollapsing?.Invoke(this, c);
                if (!c.Allow) return;
                var d = expandedDetail; int rel = expandedRelation;
                expandedDetail = null; expandedHandle = GridControl.InvalidRowHandle; expandedRow = null;
                d.ParentView = null; d.SourceRowHandle = GridControl.InvalidRowHandle;
                GridControl?.ShowDetail(null);
                MasterRowCollapsed?.Invoke(this, new CustomMasterRowEventArgs(rowHandle, rel));
                dgv.Invalidate();
                return;
            }
            if (!IsDataRow(rowHandle) || relationIndex < 0 || relationIndex >= GetRelationCount(rowHandle) || GridControl == null) return;
            var e = new MasterRowCanExpandEventArgs(rowHandle, relationIndex, true);
            MasterRowExpanding?.Invoke(this, e);
            if (!e.Allow) return;
            CollapseAllDetails();
            string name = GetRelationName(rowHandle, relationIndex);
            var node = GridControl.LevelTree.FindNodes(this)?.FirstOrDefault(n => n.RelationName == name);
            if (node == null && GridControl.ShowOnlyPredefinedDetails) return;
            var detail = node?.LevelTemplate as GridView ?? new GridView();
            var row = GetRow(rowHandle);
            object child = row is DataRowView drv && name != null && drv.Row.Table.ChildRelations.Contains(name) ? drv.CreateChildView(name) : ListSourceHelper.GetValue(row, name);
            detail.ParentView = this; detail.SourceRowHandle = rowHandle;
            detail.GridControl = GridControl;
            detail.SetDataSource(child, "");
            expandedDetail = detail; expandedHandle = rowHandle; expandedRelation = relationIndex; expandedRow = row;
            GridControl.ShowDetail(detail);
            MasterRowExpanded?.Invoke(this, new CustomMasterRowEventArgs(rowHandle, relationIndex));
            dgv.Invalidate();
        }

        /// <summary>Column widths and rows for printing and export.</summary>
        internal IEnumerable<GridColumn> ExportColumns => VisibleColumnsOrdered;
        internal void RaiseFilterPopup(GridColumn c, RepositoryItemComboBox box) => ShowFilterPopupListBox?.Invoke(this, new FilterPopupListBoxEventArgs(c, box));
        internal void RaiseGroupLevelStyle(GroupLevelStyleEventArgs e) => GroupLevelStyle?.Invoke(this, e);
        internal void RaiseCustomDrawGroupRow(RowObjectCustomDrawEventArgs e) => CustomDrawGroupRow?.Invoke(this, e);
    }
}

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    /// <summary>Banded view: shown as a plain grid view.</summary>
    public class BandedGridView : Grid.GridView { }
}

namespace DevExpress.XtraGrid.Views.Card
{
    /// <summary>Card view: shown as a grid view.</summary>
    public class CardView : Grid.GridView { }
}

namespace DevExpress.XtraGrid.Views.Layout
{
    /// <summary>Layout view: shown as a grid view.</summary>
    public class LayoutView : Grid.GridView { }
}
