// Stand-in for DevExpress.XtraGrid.GridControl with its levels, view registrators, localizer, export (ClosedXML; .xls with NPOI) and print preview.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public class ViewCollection : List<BaseView>
    {
        readonly GridControl grid;
        public ViewCollection(GridControl grid) { this.grid = grid; }
        public new void Add(BaseView view) { if (Contains(view)) return; base.Add(view); view.GridControl = grid; }
        public void AddRange(BaseView[] views) { foreach (var v in views) Add(v); }
    }

    public class GridLevelNodeCollection : List<GridLevelNode>
    {
        public GridLevelNode Add(string relationName, BaseView template) { var n = new GridLevelNode { RelationName = relationName, LevelTemplate = template }; Add(n); return n; }
        public void AddRange(GridLevelNode[] nodes) => base.AddRange(nodes);
        public GridLevelNode this[string relationName] => Find(n => n.RelationName == relationName);
    }

    public class GridLevelNode
    {
        public GridLevelNode() { }
        public string RelationName { get; set; }
        public BaseView LevelTemplate { get; set; }
        public GridLevelNodeCollection Nodes { get; } = new GridLevelNodeCollection();
        public bool HasChildren => Nodes.Count > 0;
    }

    /// <summary>The master-detail levels: the main view's relations are the tree's top nodes.</summary>
    public class GridLevelTree : GridLevelNode
    {
        internal GridControl Grid;
        /// <summary>The child nodes of the level that <paramref name="view"/> shows.</summary>
        public List<GridLevelNode> FindNodes(BaseView view)
        {
            if (view == Grid?.MainView) return Nodes;
            GridLevelNode Find(GridLevelNodeCollection nodes) { foreach (var n in nodes) { if (n.LevelTemplate == view) return n; var f = Find(n.Nodes); if (f != null) return f; } return null; }
            return Find(Nodes)?.Nodes;
        }
    }

    /// <summary>Shows its MainView (a grid view over DataSource), one expanded detail and the embedded navigator.</summary>
    public class GridControl : BaseControl
    {
        public const int InvalidRowHandle = int.MinValue;
        public const int NewItemRowHandle = -2147483647;
        public const int AutoFilterRowHandle = -2147483646;

        readonly Panel viewHost = new Panel { Dock = DockStyle.Fill };
        readonly Splitter splitter = new Splitter { Dock = DockStyle.Bottom, Visible = false };
        readonly Panel detailHost = new Panel { Dock = DockStyle.Bottom, Visible = false, Height = 200 };
        BaseView mainView;
        object dataSource; string dataMember = "";
        bool initializing, useNavigator, loaded;
        ToolTipController toolTipController;

        public GridControl()
        {
            ViewCollection = new ViewCollection(this);
            LevelTree = new GridLevelTree { Grid = this };
            EmbeddedNavigator = new ControlNavigator { Dock = DockStyle.Bottom, Visible = false, Name = "EmbeddedNavigator" };
            Controls.Add(viewHost); Controls.Add(splitter); Controls.Add(detailHost); Controls.Add(EmbeddedNavigator);
            Size = new Size(400, 200);
        }

        public ViewCollection ViewCollection { get; }
        public ViewCollection Views => ViewCollection;
        public GridLevelTree LevelTree { get; }
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public PersistentRepository ExternalRepository { get; set; }
        public ControlNavigator EmbeddedNavigator { get; }
        public bool UseEmbeddedNavigator { get => useNavigator; set { useNavigator = value; EmbeddedNavigator.Visible = value; } }
        public bool UseDisabledStatePainter { get; set; }
        /// <summary>Only the relations with a level in LevelTree open as details.</summary>
        public bool ShowOnlyPredefinedDetails { get; set; }
        public bool IsPrintingAvailable => true;
        public BaseView FocusedView { get; set; }
        public BaseView DefaultView => MainView;
        public event EventHandler Load;
        public event EventHandler DataSourceChanged;

        public BaseView MainView
        {
            get { if (mainView == null && !initializing) MainView = CreateDefaultView(); return mainView; }
            set
            {
                if (mainView == value) return;
                if (mainView?.ViewControl != null) viewHost.Controls.Remove(mainView.ViewControl);
                mainView = value;
                if (value == null) return;
                value.GridControl = this;
                if (value.ViewControl != null) viewHost.Controls.Add(value.ViewControl);
                EmbeddedNavigator.NavigatableControl = value as INavigatableControl;
                toolTipController?.AddClientControl(this, value.ViewControl);
                if (!initializing) value.SetDataSource(dataSource, dataMember);
            }
        }

        public object DataSource { get => dataSource; set { bool changed = dataSource != value; dataSource = value; if (!initializing) Bind(); if (changed) DataSourceChanged?.Invoke(this, EventArgs.Empty); } }
        public string DataMember { get => dataMember; set { dataMember = value ?? ""; if (!initializing) Bind(); } }
        void Bind() { ShowDetail(null); MainView?.SetDataSource(dataSource, dataMember); }

        public override ToolTipController ToolTipController
        {
            get => toolTipController;
            set { toolTipController = value; if (value != null && mainView?.ViewControl != null) value.AddClientControl(this, mainView.ViewControl); }
        }

        public override void BeginInit() { initializing = true; }
        public override void EndInit() { initializing = false; if (mainView == null) MainView = CreateDefaultView(); else Bind(); }
        public void BeginUpdate() { foreach (var v in ViewCollection) v.BeginUpdate(); }
        public void EndUpdate() { foreach (var v in ViewCollection) v.EndUpdate(); }
        public void ForceInitialize() { if (initializing) EndInit(); else if (mainView == null) MainView = CreateDefaultView(); }
        public void RefreshDataSource() { if (mainView != null) { var dv = mainView as ColumnView; if (dv?.DataSource == null) Bind(); else mainView.RefreshData(); } }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (!loaded) { loaded = true; ForceInitialize(); Load?.Invoke(this, EventArgs.Empty); }
        }

        /// <summary>The focused grid passes the focus on to its main view, which takes the keys.</summary>
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); mainView?.ViewControl?.Focus(); }

        /// <summary>A view's press (0), release (1) or click (2: Click and MouseClick) raised as the grid control's own, in its client coordinates.</summary>
        internal void RaiseViewMouse(Control view, MouseEventArgs e, int kind)
        {
            var p = PointToClient(view.PointToScreen(e.Location)); var a = new DXMouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta);
            if (kind == 0) OnMouseDown(a); else if (kind == 1) OnMouseUp(a); else { OnClick(a); OnMouseClick(a); }
        }

        /// <summary>The view under a point in client coordinates (the detail or the main view).</summary>
        public BaseView GetViewAt(Point p) => detailHost.Visible && detailHost.Bounds.Contains(p) && detailHost.Controls.Count > 0 ? ViewCollection.FirstOrDefault(v => v.ViewControl == detailHost.Controls[0]) : MainView;

        internal void ShowDetail(BaseView detail)
        {
            detailHost.Controls.Clear();
            if (detail?.ViewControl != null) { detailHost.Height = Math.Max(80, Math.Min(detail.DetailHeight, Height / 2)); detailHost.Controls.Add(detail.ViewControl); }
            detailHost.Visible = splitter.Visible = detail != null;
        }

        protected virtual void RegisterAvailableViewsCore(InfoCollection collection) => collection.Add(new GridInfoRegistrator());
        public InfoCollection AvailableViews { get { var c = new InfoCollection(); RegisterAvailableViewsCore(c); return c; } }
        public BaseView CreateView(string viewName) => (AvailableViews[viewName] ?? new GridInfoRegistrator()).CreateView(this);
        protected virtual BaseView CreateDefaultView() => CreateView("GridView");

        /// <summary>Writes the main view's shown rows and columns as a worksheet (ClosedXML; a .xls file with NPOI).</summary>
        public void ExportToXls(string filePath) => Export.GridExporter.ToSheet(MainView as ColumnView, filePath);
        public void ExportToXlsx(string filePath) => ExportToXls(filePath);

        /// <summary>Opens the print preview of the main view's rows.</summary>
        public void ShowPrintPreview()
        {
            using (var doc = Printing.GridPrinter.CreateDocument(MainView as ColumnView))
            using (var dlg = new PrintPreviewDialog { Document = doc, Width = 900, Height = 700 })
                dlg.ShowDialog(FindForm());
        }
        public void Print() { using (var doc = Printing.GridPrinter.CreateDocument(MainView as ColumnView)) doc.Print(); }
    }
}

namespace DevExpress.XtraGrid.Registrator
{
    /// <summary>Makes views of one kind by name.</summary>
    public class BaseInfoRegistrator
    {
        public virtual string ViewName => "BaseView";
        public virtual BaseView CreateView(GridControl grid) => new GridView(grid);
    }

    public class GridInfoRegistrator : BaseInfoRegistrator
    {
        public override string ViewName => "GridView";
    }

    public class InfoCollection : List<BaseInfoRegistrator>
    {
        public BaseInfoRegistrator this[string viewName] => FindLast(r => r.ViewName == viewName);
    }
}

namespace DevExpress.XtraGrid.Localization
{
    public enum GridStringId { GridGroupPanelText, PopupFilterAll, PopupFilterBlanks, PopupFilterCustom, PopupFilterNonBlanks, MenuColumnSortAscending, MenuColumnSortDescending, MenuColumnClearSorting, MenuColumnBestFit, CheckboxSelectorColumnCaption }
    public class GridLocalizer : DevExpress.Utils.Localization.XtraLocalizer<GridStringId>
    {
        protected override string GetDefaultString(GridStringId id)
        {
            switch (id)
            {
                case GridStringId.GridGroupPanelText: return "Drag a column header here to group by that column";
                case GridStringId.PopupFilterAll: return "(All)";
                case GridStringId.PopupFilterBlanks: return "(Blanks)";
                case GridStringId.PopupFilterCustom: return "(Custom)";
                case GridStringId.PopupFilterNonBlanks: return "(Non blanks)";
                default: return base.GetDefaultString(id);
            }
        }
    }
}

namespace DevExpress.XtraGrid.Export
{
    /// <summary>Grid to worksheet: the header row, then each shown row's values (numbers and dates as values, the rest as shown text).</summary>
    public static class GridExporter
    {
        public static void ToSheet(ColumnView view, string filePath)
        {
            if (string.Equals(System.IO.Path.GetExtension(filePath), ".xls", StringComparison.OrdinalIgnoreCase)) { ToXls(view, filePath); return; }
            using (var wb = new ClosedXML.Excel.XLWorkbook())
            {
                var ws = wb.Worksheets.Add(string.IsNullOrEmpty(view?.ViewCaption) ? "Sheet1" : view.ViewCaption.Length > 31 ? view.ViewCaption.Substring(0, 31) : view.ViewCaption);
                if (view != null)
                {
                    var cols = view.VisibleColumnsOrdered.ToList();
                    for (int c = 0; c < cols.Count; c++) { ws.Cell(1, c + 1).Value = cols[c].Caption; ws.Cell(1, c + 1).Style.Font.Bold = true; }
                    for (int h = 0; h < view.DataRowCount; h++)
                        for (int c = 0; c < cols.Count; c++)
                        {
                            var v = view.GetRowCellValue(h, cols[c]);
                            var cell = ws.Cell(h + 2, c + 1);
                            if (cols[c].ColumnEdit == null && (v is DateTime || v is decimal || v is double || v is float || v is int || v is long || v is short)) cell.Value = v;
                            else cell.SetValue(view.GetRowCellDisplayText(h, cols[c]));
                        }
                    ws.Columns().AdjustToContents();
                }
                wb.SaveAs(filePath);
            }
        }

        /// <summary>The same sheet as a BIFF8 .xls file (NPOI's HSSF), which ClosedXML cannot write.</summary>
        static void ToXls(ColumnView view, string filePath)
        {
            var wb = new NPOI.HSSF.UserModel.HSSFWorkbook();
            var ws = wb.CreateSheet(string.IsNullOrEmpty(view?.ViewCaption) ? "Sheet1" : view.ViewCaption.Length > 31 ? view.ViewCaption.Substring(0, 31) : view.ViewCaption);
            if (view != null)
            {
                var cols = view.VisibleColumnsOrdered.ToList();
                var bold = wb.CreateCellStyle(); var font = wb.CreateFont(); font.IsBold = true; bold.SetFont(font);
                var header = ws.CreateRow(0);
                for (int c = 0; c < cols.Count; c++) { var cell = header.CreateCell(c); cell.SetCellValue(cols[c].Caption); cell.CellStyle = bold; }
                for (int h = 0; h < view.DataRowCount; h++)
                {
                    var row = ws.CreateRow(h + 1);
                    for (int c = 0; c < cols.Count; c++)
                    {
                        var v = view.GetRowCellValue(h, cols[c]);
                        var cell = row.CreateCell(c);
                        if (cols[c].ColumnEdit == null && (v is decimal || v is double || v is float || v is int || v is long || v is short)) cell.SetCellValue(Convert.ToDouble(v));
                        else cell.SetCellValue(view.GetRowCellDisplayText(h, cols[c]));
                    }
                }
            }
            using (var file = System.IO.File.Create(filePath)) wb.Write(file);
        }
    }
}

namespace DevExpress.XtraGrid.Printing
{
    /// <summary>Prints a view's shown rows as a table, page by page.</summary>
    public static class GridPrinter
    {
        public static PrintDocument CreateDocument(ColumnView view)
        {
            var doc = new PrintDocument { DocumentName = view?.ViewCaption ?? "Grid" };
            int next = 0;
            doc.BeginPrint += (s, e) => next = 0;
            doc.PrintPage += (s, e) =>
            {
                var cols = view?.VisibleColumnsOrdered.ToList() ?? new List<GridColumn>();
                var r = e.MarginBounds;
                using (var font = new Font("Arial", 8f)) using (var bold = new Font(font, FontStyle.Bold))
                {
                    int total = Math.Max(1, cols.Sum(c => Math.Max(20, c.Width))), lh = font.Height + 4, y = r.Top;
                    int[] xs = new int[cols.Count + 1]; xs[0] = r.Left;
                    for (int i = 0; i < cols.Count; i++) xs[i + 1] = xs[i] + r.Width * Math.Max(20, cols[i].Width) / total;
                    for (int i = 0; i < cols.Count; i++) { e.Graphics.DrawString(cols[i].Caption, bold, Brushes.Black, new RectangleF(xs[i], y, xs[i + 1] - xs[i] - 2, lh)); }
                    y += lh; e.Graphics.DrawLine(Pens.Black, r.Left, y - 1, r.Right, y - 1);
                    while (view != null && next < view.DataRowCount && y + lh <= r.Bottom)
                    {
                        for (int i = 0; i < cols.Count; i++) e.Graphics.DrawString(view.GetRowCellDisplayText(next, cols[i]), font, Brushes.Black, new RectangleF(xs[i], y, xs[i + 1] - xs[i] - 2, lh));
                        y += lh; next++;
                    }
                    e.HasMorePages = view != null && next < view.DataRowCount;
                }
            };
            return doc;
        }
    }
}
