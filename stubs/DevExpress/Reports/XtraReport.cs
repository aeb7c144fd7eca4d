// Stand-in for DevExpress.XtraReports.UI.XtraReport: page setup, styles, calculated fields, document building, preview, printing, export and layout files.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

namespace DevExpress.XtraReports.UI
{
    /// <summary>A field computed per row by its GetValue handlers or by its expression.</summary>
    public class CalculatedField : Component
    {
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string DataMember { get; set; }
        public object DataSource { get; set; }
        public string Expression { get; set; }
        public FieldType FieldType { get; set; }
        public event GetValueEventHandler GetValue;
        internal bool HasGetValueHandlers { get { return GetValue != null; } }

        internal object Evaluate(XtraReport report, object row)
        {
            if (GetValue != null)
            {
                var e = new GetValueEventArgs(report, row);
                GetValue(this, e);
                return e.Value;
            }
            if (string.IsNullOrEmpty(Expression) || !(row is System.Data.DataRowView drv)) return null;
            // An expression column added on the fly evaluates the expression for this row.
            System.Data.DataTable t = drv.Row.Table;
            string col = Name;
            if (!t.Columns.Contains(col))
                try { t.Columns.Add(col, DataHelper.TypeOf(FieldType), DataHelper.TranslateCriteria(Expression)); }
                catch (Exception) { return null; }
            return drv.Row[col];
        }
    }

    public class CalculatedFieldCollection : CollectionBase
    {
        public CalculatedField this[int index] { get { return (CalculatedField)List[index]; } }
        public CalculatedField this[string name]
        {
            get
            {
                foreach (CalculatedField f in List) if (f.Name == name) return f;
                return null;
            }
        }
        public int Add(CalculatedField field) { return List.Add(field); }
        public void AddRange(CalculatedField[] fields) { foreach (var f in fields) List.Add(f); }
    }

    /// <summary>A report: bands over a data source, laid out into pages that can be previewed, printed and exported.</summary>
    [DesignerCategory("Component")]
    public class XtraReport : XtraReportBase, ISupportInitialize
    {
        ReportUnit unit;
        PaperKind paperKind = PaperKind.Letter;
        bool landscape;
        internal ReportDocument document;

        public XtraReport()
        {
            Dpi = 100f;
            PageWidth = 850;
            PageHeight = 1100;
            Margins = new Margins(100, 100, 100, 100);
        }

        public override BandKind BandKind { get { return BandKind.DetailReport; } }
        public string DisplayName { get; set; }
        public string Version { get; set; }
        public bool DrawGrid { get; set; }
        public float SnapGridSize { get; set; }
        /// <summary>Turning the page swaps its width and height.</summary>
        public bool Landscape
        {
            get { return landscape; }
            set
            {
                if (value != landscape) { int w = PageWidth; PageWidth = PageHeight; PageHeight = w; }
                landscape = value;
            }
        }
        public Margins Margins { get; set; }
        public int PageWidth { get; set; }
        public int PageHeight { get; set; }
        public XRControlStyleSheet StyleSheet { get; } = new XRControlStyleSheet();
        public CalculatedFieldCollection CalculatedFields { get; } = new CalculatedFieldCollection();
        public FormattingRuleCollection FormattingRuleSheet { get; } = new FormattingRuleCollection();
        /// <summary>The subreport this report prints inside, if any.</summary>
        internal XRSubreport OwnerSubreport { get; set; }

        /// <summary>Measuring unit of the report; it sets the report's Dpi.</summary>
        public ReportUnit ReportUnit
        {
            get { return unit; }
            set
            {
                unit = value;
                Dpi = value == ReportUnit.TenthsOfAMillimeter ? 254f : value == ReportUnit.Pixels ? 96f : 100f;
            }
        }

        public PaperKind PaperKind
        {
            get { return paperKind; }
            set
            {
                paperKind = value;
                // Standard sizes in hundredths of an inch, turned into report units.
                int w = 0, h = 0;
                if (value == PaperKind.A4) { w = 827; h = 1169; }
                else if (value == PaperKind.Letter) { w = 850; h = 1100; }
                else if (value == PaperKind.A5) { w = 583; h = 827; }
                else if (value == PaperKind.Legal) { w = 850; h = 1400; }
                if (w == 0) return;
                float f = Dpi / 100f;
                if (Landscape) { int t = w; w = h; h = t; }
                PageWidth = (int)Math.Round(w * f);
                PageHeight = (int)Math.Round(h * f);
            }
        }

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>Runs the report over its data and keeps the pages for preview, printing and export.</summary>
        public void CreateDocument()
        {
            document = new ReportEngine(this).Build();
        }

        internal ReportDocument Document
        {
            get
            {
                if (document == null) CreateDocument();
                return document;
            }
        }

        /// <summary>Number of pages of the built document.</summary>
        public int PageCount { get { return Document.Pages.Count; } }

        public void ShowPreview() { new ReportPreviewForm(this).Show(); }
        public DialogResult ShowPreviewDialog() { return new ReportPreviewForm(this).ShowDialog(); }
        public void ShowRibbonPreview() { ShowPreview(); }
        public DialogResult ShowRibbonPreviewDialog() { return ShowPreviewDialog(); }

        /// <summary>Prints on the default printer.</summary>
        public void Print() { Print(null); }

        public void Print(string printerName)
        {
            using (PrintDocument pd = ReportPrinter.CreatePrintDocument(this))
            {
                if (!string.IsNullOrEmpty(printerName)) pd.PrinterSettings.PrinterName = printerName;
                pd.Print();
            }
        }

        /// <summary>Asks for a printer, then prints; returns whether it printed.</summary>
        public bool? PrintDialog()
        {
            using (PrintDocument pd = ReportPrinter.CreatePrintDocument(this))
            using (var dlg = new System.Windows.Forms.PrintDialog { Document = pd, UseEXDialog = true })
            {
                if (dlg.ShowDialog() != DialogResult.OK) return false;
                pd.Print();
                return true;
            }
        }

        public void ExportToPdf(string path) { using (var fs = File.Create(path)) ExportToPdf(fs); }
        public void ExportToPdf(Stream stream) { ReportExporter.ToPdf(Document, stream); }
        public void ExportToXlsx(string path) { using (var fs = File.Create(path)) ExportToXlsx(fs); }
        public void ExportToXlsx(Stream stream) { ReportExporter.ToXlsx(Document, stream); }
        public void ExportToCsv(string path) { using (var fs = File.Create(path)) ExportToCsv(fs); }
        public void ExportToCsv(Stream stream) { ReportExporter.ToCsv(Document, stream); }
        public void ExportToText(string path) { ExportToCsv(path); }
        public void ExportToText(Stream stream) { ExportToCsv(stream); }

        /// <summary>Writes the report's layout (positions, texts, looks, page setup) so that LoadLayout can restore it.</summary>
        public void SaveLayout(Stream stream) { ReportLayout.Save(this, stream); }
        public void SaveLayout(string fileName) { using (var fs = File.Create(fileName)) SaveLayout(fs); }
        public void LoadLayout(Stream stream) { ReportLayout.Load(this, stream); document = null; }
        public void LoadLayout(string fileName) { using (var fs = File.OpenRead(fileName)) LoadLayout(fs); }
    }
}
