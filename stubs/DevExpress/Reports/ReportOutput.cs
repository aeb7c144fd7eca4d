// Stand-in for the DevExpress print preview, printing and export: a preview window, PrintDocument printing, PDF (PDFsharp), Excel (ClosedXML) and CSV.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Localization;
using PdfSharp.Drawing;
using PdfSharp.Fonts;

namespace DevExpress.XtraReports.UI
{
    internal static class ReportPrinter
    {
        public static PrintDocument CreatePrintDocument(XtraReport report)
        {
            ReportDocument doc = report.Document;
            var pd = new PrintDocument { DocumentName = report.DisplayName ?? report.Name ?? "Report" };
            bool mono = Type.GetType("Mono.Runtime") != null;
            if (doc.Pages.Count > 0)
            {
                SizeF s = doc.Pages[0].Size;
                // Under Mono (CUPS) only the first page keeps Landscape: there the paper takes the page's own width and height.
                bool turn = s.Width > s.Height && !mono;
                pd.DefaultPageSettings.Landscape = turn;
                pd.DefaultPageSettings.PaperSize = new PaperSize("Report", (int)(turn ? s.Height : s.Width), (int)(turn ? s.Width : s.Height));
                pd.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
            }
            int next = 0;
            pd.BeginPrint += (o, e) => next = pd.PrinterSettings.PrintRange == PrintRange.SomePages ? Math.Max(0, pd.PrinterSettings.FromPage - 1) : 0;
            pd.PrintPage += (o, e) =>
            {
                int last = pd.PrinterSettings.PrintRange == PrintRange.SomePages ? Math.Min(doc.Pages.Count, pd.PrinterSettings.ToPage) : doc.Pages.Count;
                if (next < doc.Pages.Count)
                {
                    // Mono's printer graphics (libgdiplus' PostScript) places text in points whatever its PageUnit (lines follow it),
                    // and keeps its transform from page to page: there it measures in points, scaled to hundredths of an inch.
                    if (mono) { e.Graphics.PageUnit = GraphicsUnit.Point; e.Graphics.ResetTransform(); e.Graphics.ScaleTransform(0.72f, 0.72f); }
                    else e.Graphics.PageUnit = GraphicsUnit.Display;
                    e.Graphics.TranslateTransform(-e.PageSettings.HardMarginX, -e.PageSettings.HardMarginY);
                    ReportDocument.DrawPage(e.Graphics, doc.Pages[next]);
                }
                next++;
                e.HasMorePages = next < last;
            };
            return pd;
        }

        /// <summary>A picture of one page at a resolution; pixels are hundredths of an inch scaled by dpi/100.</summary>
        public static Bitmap RenderPage(ReportPage page, float dpi)
        {
            float zoom = dpi / 100f;
            var bmp = new Bitmap(Math.Max(1, (int)(page.Size.Width * zoom)), Math.Max(1, (int)(page.Size.Height * zoom)));
            bmp.SetResolution(100f, 100f);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                g.PageUnit = GraphicsUnit.Pixel;
                g.ScaleTransform(zoom, zoom);
                ReportDocument.DrawPage(g, page);
            }
            return bmp;
        }
    }

    /// <summary>Shows the pages of a report, one at a time, with printing and export.</summary>
    internal class ReportPreviewForm : Form
    {
        readonly XtraReport report;
        readonly ReportDocument doc;
        readonly Panel scroller = new Panel { Dock = DockStyle.Fill, AutoScroll = true, BackColor = Color.Gray };
        readonly PictureBox pageView = new PictureBox { SizeMode = PictureBoxSizeMode.AutoSize, Location = new Point(10, 10) };
        readonly ToolStripLabel pageLabel = new ToolStripLabel();
        int pageIndex;
        float zoom = 1f;

        public ReportPreviewForm(XtraReport report)
        {
            this.report = report;
            doc = report.Document;
            PreviewLocalizer loc = PreviewLocalizer.Active;
            Text = loc.GetLocalizedString(PreviewStringId.PreviewForm_Caption) + (string.IsNullOrEmpty(report.DisplayName) ? "" : " - " + report.DisplayName);
            Size = new Size(1000, 800);
            StartPosition = FormStartPosition.CenterScreen;
            var bar = new ToolStrip();
            bar.Items.Add(new ToolStripButton(loc.GetLocalizedString(PreviewStringId.MenuItem_Print), null, (o, e) => report.PrintDialog()));
            var export = new ToolStripDropDownButton(loc.GetLocalizedString(PreviewStringId.MenuItem_Export));
            export.DropDownItems.Add(loc.GetLocalizedString(PreviewStringId.ExportPdf), null, (o, e) => Export("pdf", report.ExportToPdf));
            export.DropDownItems.Add(loc.GetLocalizedString(PreviewStringId.ExportXlsx), null, (o, e) => Export("xlsx", report.ExportToXlsx));
            export.DropDownItems.Add(loc.GetLocalizedString(PreviewStringId.ExportCsv), null, (o, e) => Export("csv", report.ExportToCsv));
            bar.Items.Add(export);
            bar.Items.Add(new ToolStripSeparator());
            bar.Items.Add(new ToolStripButton("|<", null, (o, e) => ShowPage(0)));
            bar.Items.Add(new ToolStripButton("<", null, (o, e) => ShowPage(pageIndex - 1)));
            bar.Items.Add(pageLabel);
            bar.Items.Add(new ToolStripButton(">", null, (o, e) => ShowPage(pageIndex + 1)));
            bar.Items.Add(new ToolStripButton(">|", null, (o, e) => ShowPage(doc.Pages.Count - 1)));
            bar.Items.Add(new ToolStripSeparator());
            bar.Items.Add(new ToolStripButton("+", null, (o, e) => { zoom = Math.Min(4f, zoom * 1.25f); ShowPage(pageIndex); }));
            bar.Items.Add(new ToolStripButton("-", null, (o, e) => { zoom = Math.Max(0.25f, zoom / 1.25f); ShowPage(pageIndex); }));
            bar.Items.Add(new ToolStripSeparator());
            bar.Items.Add(new ToolStripButton(loc.GetLocalizedString(PreviewStringId.MenuItem_Close), null, (o, e) => Close()));
            scroller.Controls.Add(pageView);
            Controls.Add(scroller);
            Controls.Add(bar);
            ShowPage(0);
        }

        void ShowPage(int index)
        {
            PreviewLocalizer loc = PreviewLocalizer.Active;
            if (doc.Pages.Count == 0) { pageLabel.Text = loc.GetLocalizedString(PreviewStringId.Msg_NoPages); return; }
            pageIndex = Math.Max(0, Math.Min(doc.Pages.Count - 1, index));
            Image old = pageView.Image;
            pageView.Image = ReportPrinter.RenderPage(doc.Pages[pageIndex], 96f * zoom);
            old?.Dispose();
            pageLabel.Text = string.Format("{0} {1} / {2}", loc.GetLocalizedString(PreviewStringId.Page), pageIndex + 1, doc.Pages.Count);
        }

        void Export(string ext, Action<string> save)
        {
            using (var dlg = new SaveFileDialog { Filter = ext.ToUpperInvariant() + "|*." + ext, DefaultExt = ext, FileName = (report.Name ?? "Report") + "." + ext })
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    try { save(dlg.FileName); }
                    catch (Exception ex) { Application.OnThreadException(ex); } // an item chosen by keys runs outside the dispatch where Mono hands errors to the handler
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            pageView.Image?.Dispose();
            base.OnFormClosed(e);
        }
    }

    internal static class ReportExporter
    {
        #region PDF

        public static void ToPdf(ReportDocument doc, Stream stream)
        {
            PdfFontResolver.Register();
            var pdf = new PdfSharp.Pdf.PdfDocument();
            foreach (ReportPage page in doc.Pages)
            {
                var p = pdf.AddPage();
                p.Width = XUnit.FromPoint(page.Size.Width * 0.72);
                p.Height = XUnit.FromPoint(page.Size.Height * 0.72);
                using (XGraphics g = XGraphics.FromPdfPage(p))
                {
                    g.ScaleTransform(0.72);
                    foreach (PageItem it in page.Items) DrawPdf(g, it);
                }
            }
            if (doc.Pages.Count == 0) pdf.AddPage();
            pdf.Save(stream, false);
        }

        static XRect R(RectangleF r) { return new XRect(r.X, r.Y, r.Width, r.Height); }

        static void DrawPdf(XGraphics g, PageItem it)
        {
            if (it.BackColor != Color.Empty && it.BackColor.A > 0 && it.Kind != ItemKind.Line)
                g.DrawRectangle(new XSolidBrush(XColor.FromArgb(it.BackColor.ToArgb())), R(it.Rect));
            if (it.Kind == ItemKind.Line)
                g.DrawLine(new XPen(XColor.FromArgb(it.ForeColor.ToArgb()), Math.Max(0.5, it.LineWidth)), it.P1.X, it.P1.Y, it.P2.X, it.P2.Y);
            else if (it.Kind == ItemKind.Image && it.Image != null)
            {
                var ms = new MemoryStream();
                it.Image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                ms.Position = 0;
                using (XImage img = XImage.FromStream(ms))
                    g.DrawImage(img, R(ReportDocument.ImageRect(ReportDocument.ImageSize(it.Image), it.Rect, it.Sizing)));
            }
            else if (it.Kind == ItemKind.Text && !string.IsNullOrEmpty(it.Text)) DrawPdfText(g, it);
            if (it.Borders != BorderSide.None && it.Kind != ItemKind.Line)
            {
                var pen = new XPen(XColor.FromArgb((it.BorderColor == Color.Empty ? Color.Black : it.BorderColor).ToArgb()), Math.Max(0.5, it.BorderWidth * 100 / 96.0));
                if (it.DashStyle == BorderDashStyle.Dot) pen.DashStyle = XDashStyle.Dot;
                else if (it.DashStyle == BorderDashStyle.Dash) pen.DashStyle = XDashStyle.Dash;
                RectangleF r = it.Rect;
                if ((it.Borders & BorderSide.Left) != 0) g.DrawLine(pen, r.Left, r.Top, r.Left, r.Bottom);
                if ((it.Borders & BorderSide.Top) != 0) g.DrawLine(pen, r.Left, r.Top, r.Right, r.Top);
                if ((it.Borders & BorderSide.Right) != 0) g.DrawLine(pen, r.Right, r.Top, r.Right, r.Bottom);
                if ((it.Borders & BorderSide.Bottom) != 0) g.DrawLine(pen, r.Left, r.Bottom, r.Right, r.Bottom);
            }
        }

        /// <summary>Breaks the text into lines that fit the frame and draws them with the item's alignment.</summary>
        static void DrawPdfText(XGraphics g, PageItem it)
        {
            Font f = it.Font ?? SystemFonts.DefaultFont;
            var style = (f.Bold ? XFontStyleEx.Bold : 0) | (f.Italic ? XFontStyleEx.Italic : 0) | (f.Underline ? XFontStyleEx.Underline : 0);
            // Graphics units are hundredths of an inch, so the point size is scaled by 100/72.
            var font = new XFont(f.FontFamily.Name, f.SizeInPoints * 100.0 / 72.0, style);
            RectangleF r = ReportDocument.TextRect(it);
            var lines = new List<string>();
            foreach (string para in it.Text.Replace("\r\n", "\n").Split('\n'))
            {
                if (!it.WordWrap) { lines.Add(para); continue; }
                string line = "";
                foreach (string word in para.Split(' '))
                {
                    string test = line.Length == 0 ? word : line + " " + word;
                    if (line.Length > 0 && g.MeasureString(test, font).Width > r.Width) { lines.Add(line); line = word; }
                    else line = test;
                }
                lines.Add(line);
            }
            double lh = font.GetHeight();
            double total = lh * lines.Count;
            int a = (int)it.Alignment;
            if (a >= (int)TextAlignment.TopJustify) a = (a - (int)TextAlignment.TopJustify) * 3;
            double y = a / 3 == 0 ? r.Y : a / 3 == 1 ? r.Y + (r.Height - total) / 2 : r.Bottom - total;
            XStringFormat fmt = a % 3 == 0 ? XStringFormats.TopLeft : a % 3 == 1 ? XStringFormats.TopCenter : XStringFormats.TopRight;
            var brush = new XSolidBrush(XColor.FromArgb(it.ForeColor.ToArgb()));
            g.Save();
            g.IntersectClip(new XRect(it.Rect.X, it.Rect.Y, it.Rect.Width, it.Rect.Height));
            foreach (string line in lines)
            {
                g.DrawString(line, font, brush, new XRect(r.X, y, r.Width, lh), fmt);
                y += lh;
            }
            g.Restore();
        }

        /// <summary>Finds TrueType files of the system for the fonts the report names.</summary>
        class PdfFontResolver : IFontResolver
        {
            static bool registered;
            readonly Dictionary<string, string> files = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            public static void Register()
            {
                if (registered) return;
                registered = true;
                if (GlobalFontSettings.FontResolver == null) GlobalFontSettings.FontResolver = new PdfFontResolver();
            }

            PdfFontResolver()
            {
                var dirs = new[] { "/usr/share/fonts", "/usr/local/share/fonts", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".fonts"),
                    Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "/Library/Fonts", "/System/Library/Fonts" };
                foreach (string d in dirs)
                {
                    if (string.IsNullOrEmpty(d) || !Directory.Exists(d)) continue;
                    foreach (string f in Directory.GetFiles(d, "*.*", SearchOption.AllDirectories))
                        if (f.EndsWith(".ttf", StringComparison.OrdinalIgnoreCase)) files[Path.GetFileNameWithoutExtension(f)] = f;
                }
            }

            public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
            {
                string fam = familyName.Replace(" ", "").ToLowerInvariant();
                var bases = new List<string>();
                if (fam.Contains("times") || fam.Contains("serif") && !fam.Contains("sans")) bases.AddRange(new[] { "times", "LiberationSerif", "DejaVuSerif" });
                else if (fam.Contains("courier") || fam.Contains("mono")) bases.AddRange(new[] { "cour", "LiberationMono", "DejaVuSansMono" });
                bases.AddRange(new[] { familyName.Replace(" ", ""), "arial", "LiberationSans", "DejaVuSans" });
                string[] suffixes = isBold && isItalic ? new[] { "-BoldItalic", "-BoldOblique", "bi", "z" } : isBold ? new[] { "-Bold", "bd", "b" } : isItalic ? new[] { "-Italic", "-Oblique", "i" } : new string[0];
                foreach (string b in bases)
                {
                    foreach (string s in suffixes) if (files.ContainsKey(b + s)) return new FontResolverInfo(b + s);
                    if (files.ContainsKey(b)) return new FontResolverInfo(b, isBold, isItalic);
                }
                if (files.Count > 0) return new FontResolverInfo(files.Keys.First(), isBold, isItalic);
                return new FontResolverInfo("*wp", isBold, isItalic);
            }

            public byte[] GetFont(string faceName)
            {
                if (faceName == "*wp") return PdfSharp.WPFonts.FontDataHelper.SegoeWP;
                return File.ReadAllBytes(files[faceName]);
            }
        }

        #endregion

        #region Tables

        /// <summary>The texts of all pages as a grid: a row per printed line, a column per text position.</summary>
        static List<List<PageItem>> Grid(ReportDocument doc, out List<float> columns)
        {
            var texts = doc.Pages.SelectMany((p, i) => p.Items.Where(t => t.Kind == ItemKind.Text && !string.IsNullOrEmpty(t.Text)).Select(t => new { Page = i, Item = t })).ToList();
            columns = texts.Select(t => (float)Math.Round(t.Item.Rect.X / 5) * 5).Distinct().OrderBy(x => x).ToList();
            var rows = new List<List<PageItem>>();
            foreach (var line in texts.GroupBy(t => new { t.Page, Top = (int)Math.Round(t.Item.Rect.Y / 3) }).OrderBy(g => g.Key.Page).ThenBy(g => g.Key.Top))
            {
                var row = new List<PageItem>(new PageItem[columns.Count]);
                foreach (var t in line) row[columns.IndexOf((float)Math.Round(t.Item.Rect.X / 5) * 5)] = t.Item;
                rows.Add(row);
            }
            return rows;
        }

        public static void ToXlsx(ReportDocument doc, Stream stream)
        {
            List<float> columns;
            var grid = Grid(doc, out columns);
            using (var wb = new ClosedXML.Excel.XLWorkbook())
            {
                var ws = wb.Worksheets.Add("Report");
                for (int r = 0; r < grid.Count; r++)
                    for (int c = 0; c < grid[r].Count; c++)
                    {
                        PageItem it = grid[r][c];
                        if (it == null) continue;
                        var cell = ws.Cell(r + 1, c + 1);
                        decimal d;
                        if (it.Value != null && !(it.Value is string) && DataHelper.TryDecimal(it.Value, out d)) cell.Value = d;
                        else if (it.Value is DateTime dt) cell.Value = dt;
                        else cell.SetValue(it.Text);
                        if (it.Font != null && it.Font.Bold) cell.Style.Font.Bold = true;
                    }
                for (int c = 0; c < columns.Count; c++)
                {
                    float w = c + 1 < columns.Count ? columns[c + 1] - columns[c] : 150;
                    ws.Column(c + 1).Width = Math.Max(4, w / 7.5);
                }
                wb.SaveAs(stream);
            }
        }

        public static void ToCsv(ReportDocument doc, Stream stream)
        {
            List<float> columns;
            var grid = Grid(doc, out columns);
            string sep = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
            var w = new StreamWriter(stream, new UTF8Encoding(true));
            foreach (var row in grid)
                w.WriteLine(string.Join(sep, row.Select(it => it == null ? "" : Quote(it.Text, sep))));
            w.Flush();
        }

        static string Quote(string s, string sep)
        {
            if (s.Contains(sep) || s.Contains("\"") || s.Contains("\n")) return "\"" + s.Replace("\"", "\"\"") + "\"";
            return s;
        }

        #endregion
    }
}
