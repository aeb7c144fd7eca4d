// Stand-in for the DevExpress.XtraReports.UI report controls: label, table, line, panel, picture, page info, bar code, subreport, chart, check box.
using System;
using System.Collections;
using System.Drawing;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.BarCode;

namespace DevExpress.XtraReports.UI
{
    public class XRLabel : XRControl
    {
        public XRSummary Summary { get; set; }
        public bool AutoWidth { get; set; }
        /// <summary>Raised when a summary result is turned into text; a handler may change the text.</summary>
        public event TextFormatEventHandler SummaryCalculated;

        internal string OnSummaryCalculated(object value, string format)
        {
            var e = new TextFormatEventArgs(format, value);
            SummaryCalculated?.Invoke(this, e);
            return e.Text;
        }
    }

    public class XRTableCell : XRLabel
    {
        public XRTableCell() { Weight = 1; }
        /// <summary>Share of the row width this cell takes.</summary>
        public double Weight { get; set; }
        public XRTableRow Row { get { return Parent as XRTableRow; } }
    }

    public class XRTableRow : XRControl
    {
        readonly XRTableCellCollection cells;
        public XRTableRow() { Weight = 1; cells = new XRTableCellCollection(this); }
        /// <summary>Share of the table height this row takes.</summary>
        public double Weight { get; set; }
        public XRTableCellCollection Cells { get { return cells; } }
        public XRTable Table { get { return Parent as XRTable; } }
    }

    public class XRTableCellCollection : IEnumerable
    {
        readonly XRTableRow row;
        internal XRTableCellCollection(XRTableRow row) { this.row = row; }
        public int Count { get { return row.Controls.Count; } }
        public XRTableCell this[int index] { get { return (XRTableCell)row.Controls[index]; } }
        public void Add(XRTableCell cell) { row.Controls.Add(cell); }
        public void AddRange(XRTableCell[] cells) { foreach (var c in cells) row.Controls.Add(c); }
        public void Remove(XRTableCell cell) { row.Controls.Remove(cell); }
        public void RemoveAt(int index) { row.Controls.RemoveAt(index); }
        public void Insert(int index, XRTableCell cell) { row.Controls.Insert(index, cell); }
        public int IndexOf(XRTableCell cell) { return row.Controls.IndexOf(cell); }
        public IEnumerator GetEnumerator() { return row.Controls.GetEnumerator(); }
    }

    public class XRTable : XRControl, System.ComponentModel.ISupportInitialize
    {
        readonly XRTableRowCollection rows;
        public XRTable() { rows = new XRTableRowCollection(this); }
        public XRTableRowCollection Rows { get { return rows; } }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class XRTableRowCollection : IEnumerable
    {
        readonly XRTable table;
        internal XRTableRowCollection(XRTable table) { this.table = table; }
        public int Count { get { return table.Controls.Count; } }
        public XRTableRow this[int index] { get { return (XRTableRow)table.Controls[index]; } }
        public XRTableRow FirstRow { get { return Count > 0 ? this[0] : null; } }
        public XRTableRow LastRow { get { return Count > 0 ? this[Count - 1] : null; } }
        public void Add(XRTableRow row) { table.Controls.Add(row); }
        public void AddRange(XRTableRow[] rows) { foreach (var r in rows) table.Controls.Add(r); }
        public void Remove(XRTableRow row) { table.Controls.Remove(row); }
        public void RemoveAt(int index) { table.Controls.RemoveAt(index); }
        public void Insert(int index, XRTableRow row) { table.Controls.Insert(index, row); }
        public IEnumerator GetEnumerator() { return table.Controls.GetEnumerator(); }
    }

    public enum LineDirection { Horizontal, Vertical, Slant, BackSlant }

    public class XRLine : XRControl
    {
        public XRLine() { LineWidth = 1; }
        public float LineWidth { get; set; }
        public LineDirection LineDirection { get; set; }
        public System.Drawing.Drawing2D.DashStyle LineStyle { get; set; }
    }

    public class XRPanel : XRControl { }

    public class XRPictureBox : XRControl
    {
        public Image Image { get; set; }
        public string ImageUrl { get; set; }
        public ImageSizeMode Sizing { get; set; }
    }

    public class XRPageInfo : XRLabel
    {
        public XRPageInfo() { PageInfo = PageInfo.NumberOfTotal; }
        public PageInfo PageInfo { get; set; }
        /// <summary>Older name of the text format ({0} page number or date, {1} page count).</summary>
        public string Format { get { return TextFormatString; } set { TextFormatString = value; } }
        public int StartPageNumber { get; set; } = 1;
    }

    public class XRBarCode : XRControl
    {
        public XRBarCode() { ShowText = true; Symbology = new QRCodeGenerator(); }
        public BarCodeGeneratorBase Symbology { get; set; }
        public bool AutoModule { get; set; }
        /// <summary>Width of one bar code module, in the control's units.</summary>
        public float Module { get; set; } = 2f;
        public bool ShowText { get; set; }
    }

    public class XRCheckBox : XRControl
    {
        public bool Checked { get; set; }
    }

    /// <summary>Prints another report in place of this control.</summary>
    public class XRSubreport : XRControl
    {
        XtraReport source;
        public XtraReport ReportSource
        {
            get { return source; }
            set
            {
                if (source != null && source.OwnerSubreport == this) source.OwnerSubreport = null;
                source = value;
                if (source != null) source.OwnerSubreport = this;
            }
        }
        public Type ReportSourceType { get; set; }
        public bool GenerateOwnPages { get; set; }
    }

    /// <summary>A chart printed as a picture of its series.</summary>
    public class XRChart : XRControl
    {
        public DevExpress.XtraCharts.ChartTitleCollection Titles { get; } = new DevExpress.XtraCharts.ChartTitleCollection();
        public DevExpress.XtraCharts.SeriesCollection Series { get; } = new DevExpress.XtraCharts.SeriesCollection();
        public DevExpress.XtraCharts.Legend Legend { get; set; } = new DevExpress.XtraCharts.Legend();
        public object DataSource { get; set; }
        public string DataMember { get; set; }

        internal Image Render(Size size)
        {
            var bmp = new Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height));
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                DevExpress.XtraCharts.ChartPainter.Draw(g, new Rectangle(Point.Empty, size), Titles, Series, DataSource, DataMember, Legend, null);
            }
            return bmp;
        }
    }
}
