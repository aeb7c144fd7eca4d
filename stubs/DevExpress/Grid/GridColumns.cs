// Stand-in for DevExpress.XtraGrid.Columns (GridColumn, column collection, sort info) and the grid summary items.
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns
{
    /// <summary>A grid column: which field it shows, how, where and sorted how.</summary>
    public class GridColumn
    {
        string caption, fieldName = "";
        bool visible;
        int visibleIndex = -1, width = 75;
        RepositoryItem columnEdit;
        public GridColumn()
        {
            DisplayFormat.Changed += (s, e) => Changed();
            AppearanceCell.Changed += (s, e) => View?.InvalidateView();
        }
        public string Name { get; set; } = "";
        public object Tag { get; set; }
        public ColumnView View { get; internal set; }
        public string Caption { get => caption ?? fieldName; set { caption = value; Changed(); } }
        public string CustomizationCaption { get; set; }
        public string FieldName { get => fieldName; set { fieldName = value ?? ""; Changed(); } }
        public string ToolTip { get; set; }
        public int Width { get => width; set { width = value; Changed(); } }
        public int MinWidth { get; set; } = 20;
        public int MaxWidth { get; set; }
        public RepositoryItem ColumnEdit { get => columnEdit; set { columnEdit = value; Changed(); } }
        public RepositoryItem RealColumnEdit => columnEdit ?? View?.GetDefaultEditItem(this);
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();
        public ColumnSortMode SortMode { get; set; }
        public FixedStyle Fixed { get; set; }
        public ColumnFilterMode FilterMode { get; set; }
        public UnboundColumnType UnboundType { get; set; }
        public string UnboundExpression { get; set; }
        public int GroupIndex { get; set; } = -1;
        public int AbsoluteIndex => View?.Columns.IndexOf(this) ?? -1;
        public Type ColumnType => View?.GetColumnType(this) ?? typeof(object);
        public string GetCaption() => Caption;
        public override string ToString() => Caption;

        public bool Visible
        {
            get => visible;
            set { if (visible == value) return; visible = value; visibleIndex = value ? (View?.Columns.Count(c => c.Visible && c != this) ?? 0) : -1; Changed(); }
        }

        public int VisibleIndex
        {
            get => visible ? visibleIndex : -1;
            set { visible = value >= 0; visibleIndex = value; View?.ReorderVisibleIndex(this); Changed(); }
        }

        public ColumnSortOrder SortOrder
        {
            get => View?.SortInfo.FirstOrDefault(s => s.Column == this)?.SortOrder ?? pendingSort;
            set
            {
                pendingSort = value;
                if (View == null) return;
                var si = View.SortInfo.FirstOrDefault(s => s.Column == this);
                if (value == ColumnSortOrder.None) { if (si != null) View.SortInfo.Remove(si); }
                else if (si != null) si.SortOrder = value; else View.SortInfo.Add(new GridColumnSortInfo(this, value));
                View.RefreshData();
            }
        }
        internal ColumnSortOrder pendingSort;
        internal void SetVisibleIndexQuiet(int i) => visibleIndex = i;
        internal void SetWidthQuiet(int w) => width = w;
        public int SortIndex { get => View?.SortInfo.FindIndex(s => s.Column == this) ?? -1; set { if (value >= 0 && SortOrder == ColumnSortOrder.None) SortOrder = ColumnSortOrder.Ascending; else if (value < 0) SortOrder = ColumnSortOrder.None; } }

        /// <summary>Makes the column as wide as its widest shown text.</summary>
        public void BestFit() => View?.BestFitColumn(this);
        /// <summary>The width that shows the caption and every shown value.</summary>
        public int GetBestWidth() { int w = width; View?.BestFitColumn(this); int best = width; if (View != null) { width = w; View.OnColumnChanged(this); } return best; }
        void Changed() => View?.OnColumnChanged(this);
    }

    public class GridColumnCollection : List<GridColumn>
    {
        readonly ColumnView view;
        public GridColumnCollection(ColumnView view) { this.view = view; }
        public new void Add(GridColumn column) { Attach(column); base.Add(column); view.OnColumnChanged(column); }
        public void AddRange(GridColumn[] columns) { foreach (var c in columns) Attach(c); base.AddRange(columns); view.OnColumnChanged(null); }
        public GridColumn AddField(string fieldName) { var c = new GridColumn { FieldName = fieldName, Name = "col" + fieldName }; Add(c); return c; }
        public GridColumn AddVisible(string fieldName, string caption = null) { var c = new GridColumn { FieldName = fieldName, Caption = caption, Name = "col" + fieldName }; Add(c); c.Visible = true; return c; }
        public new bool Remove(GridColumn c) { bool r = base.Remove(c); view.SortInfo.RemoveAll(s => s.Column == c); view.OnColumnChanged(null); return r; }
        public new void RemoveAt(int index) => Remove(this[index]);
        public new void Clear() { base.Clear(); view.SortInfo.Clear(); view.OnColumnChanged(null); }
        public GridColumn this[string fieldName] => ColumnByFieldName(fieldName) ?? ColumnByName(fieldName);
        public GridColumn ColumnByFieldName(string fieldName) => this.FirstOrDefault(c => string.Equals(c.FieldName, fieldName, StringComparison.OrdinalIgnoreCase));
        public GridColumn ColumnByName(string name) => this.FirstOrDefault(c => c.Name == name);
        void Attach(GridColumn c)
        {
            c.View = view;
            if (c.pendingSort != ColumnSortOrder.None && !view.SortInfo.Any(s => s.Column == c)) view.SortInfo.Add(new GridColumnSortInfo(c, c.pendingSort));
        }
    }

    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder) { Column = column; SortOrder = sortOrder; }
        public GridColumn Column { get; }
        public ColumnSortOrder SortOrder { get; set; }
    }

    public class GridColumnSortInfoCollection : List<GridColumnSortInfo>
    {
        readonly ColumnView view;
        public GridColumnSortInfoCollection(ColumnView view) { this.view = view; }
        /// <summary>Number of leading sort entries that are grouping columns.</summary>
        public int GroupCount { get; set; }
        public void ClearAndAddRange(GridColumnSortInfo[] infos, int groupCount = 0) { Clear(); AddRange(infos); GroupCount = groupCount; view.RefreshData(); }
        public void AddRange(GridColumnSortInfo[] infos) { base.AddRange(infos); view.RefreshData(); }
        public void Add(GridColumn column, ColumnSortOrder order) => Add(new GridColumnSortInfo(column, order));
        public new void Add(GridColumnSortInfo info) { RemoveAll(s => s.Column == info.Column); base.Add(info); view.RefreshData(); }
        public new void Clear() { base.Clear(); GroupCount = 0; view.RefreshData(); }
        public GridColumnSortInfo this[GridColumn column] => Find(s => s.Column == column);
    }
}

namespace DevExpress.XtraGrid
{
    public class GridSummaryItem
    {
        public GridSummaryItem() { }
        public GridSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat) { SummaryType = summaryType; FieldName = fieldName; DisplayFormat = displayFormat; }
        public SummaryItemType SummaryType { get; set; }
        public string FieldName { get; set; }
        public string DisplayFormat { get; set; }
        public object Tag { get; set; }
    }

    public class GridGroupSummaryItem : GridSummaryItem
    {
        public GridGroupSummaryItem() { }
        public GridGroupSummaryItem(SummaryItemType summaryType, string fieldName, Columns.GridColumn showInGroupColumnFooter, string displayFormat) : base(summaryType, fieldName, displayFormat) { ShowInGroupColumnFooter = showInGroupColumnFooter; }
        public Columns.GridColumn ShowInGroupColumnFooter { get; set; }
    }

    public class GridGroupSummaryItemCollection : List<GridGroupSummaryItem>
    {
        public void AddRange(GridSummaryItem[] items) => base.AddRange(items.OfType<GridGroupSummaryItem>());
        public GridGroupSummaryItem Add(SummaryItemType type, string fieldName, Columns.GridColumn column, string format) { var i = new GridGroupSummaryItem(type, fieldName, column, format); Add(i); return i; }
    }
}
