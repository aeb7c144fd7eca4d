// Stand-in for the DevExpress report layout files: SaveLayout writes the report's settings and controls as XML that LoadLayout reads back.
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DevExpress.Utils;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    internal static class ReportLayout
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public static void Save(XtraReport report, Stream stream)
        {
            new XDocument(ReportElement(report)).Save(stream);
        }

        static XElement ReportElement(XtraReport report)
        {
            var root = new XElement("XtraReportsLayout",
                new XAttribute("Type", report.GetType().FullName),
                new XAttribute("PageWidth", report.PageWidth), new XAttribute("PageHeight", report.PageHeight),
                new XAttribute("Landscape", report.Landscape), new XAttribute("PaperKind", report.PaperKind),
                new XAttribute("Margins", string.Join(",", report.Margins.Left, report.Margins.Right, report.Margins.Top, report.Margins.Bottom)));
            if (!string.IsNullOrEmpty(report.FilterString)) root.Add(new XAttribute("FilterString", report.FilterString));
            foreach (Band band in report.Bands) AddControl(root, band);
            foreach (XRControlStyle s in report.StyleSheet)
            {
                var e = new XElement("Style", new XAttribute("Name", s.Name ?? ""));
                if (s.BackColor != Color.Empty) e.Add(new XAttribute("BackColor", s.BackColor.ToArgb()));
                if (s.ForeColor != Color.Empty) e.Add(new XAttribute("ForeColor", s.ForeColor.ToArgb()));
                if (s.Font != null) e.Add(new XAttribute("Font", new FontConverter().ConvertToInvariantString(s.Font)));
                root.Add(e);
            }
            return root;
        }

        static void AddControl(XElement parent, XRControl c)
        {
            var e = new XElement(c is Band ? "Band" : "Control",
                new XAttribute("Name", c.Name ?? ""), new XAttribute("Kind", c.GetType().Name),
                new XAttribute("Visible", c.Visible),
                new XAttribute("Bounds", string.Join(",", new[] { c.LeftF, c.TopF, c.WidthF, c.HeightF }.Select(v => v.ToString(Inv)))));
            if (!(c is Band) && c.DataBindings.Count == 0 && !string.IsNullOrEmpty(c.Text)) e.Add(new XAttribute("Text", c.Text));
            if (c.Font != null) e.Add(new XAttribute("Font", new FontConverter().ConvertToInvariantString(c.Font)));
            if (c.ForeColor != Color.Empty) e.Add(new XAttribute("ForeColor", c.ForeColor.ToArgb()));
            if (c.BackColor != Color.Empty) e.Add(new XAttribute("BackColor", c.BackColor.ToArgb()));
            if (c.borders.HasValue) e.Add(new XAttribute("Borders", c.borders.Value));
            if (c.textAlignment.HasValue) e.Add(new XAttribute("TextAlignment", c.textAlignment.Value));
            if (c is XRTableCell cell) e.Add(new XAttribute("Weight", cell.Weight.ToString(Inv)));
            if (c is XRSubreport sr && sr.ReportSource != null) e.Add(ReportElement(sr.ReportSource));
            foreach (XRControl child in c.Controls) AddControl(e, child);
            parent.Add(e);
        }

        public static void Load(XtraReport report, Stream stream)
        {
            XDocument doc = XDocument.Load(stream);
            if (doc.Root == null || doc.Root.Name != "XtraReportsLayout")
                throw new InvalidDataException("The stream holds no report layout.");
            Apply(report, doc.Root);
        }

        static void Apply(XtraReport report, XElement root)
        {
            report.Landscape = (bool?)root.Attribute("Landscape") ?? report.Landscape;
            report.PageWidth = (int?)root.Attribute("PageWidth") ?? report.PageWidth;
            report.PageHeight = (int?)root.Attribute("PageHeight") ?? report.PageHeight;
            string m = (string)root.Attribute("Margins");
            if (m != null)
            {
                int[] v = m.Split(',').Select(int.Parse).ToArray();
                report.Margins = new System.Drawing.Printing.Margins(v[0], v[1], v[2], v[3]);
            }
            string filter = (string)root.Attribute("FilterString");
            if (filter != null) report.FilterString = filter;
            foreach (XElement s in root.Elements("Style"))
            {
                XRControlStyle style = report.StyleSheet[(string)s.Attribute("Name")];
                if (style == null) continue;
                if (s.Attribute("BackColor") != null) style.BackColor = Color.FromArgb((int)s.Attribute("BackColor"));
                if (s.Attribute("ForeColor") != null) style.ForeColor = Color.FromArgb((int)s.Attribute("ForeColor"));
                if (s.Attribute("Font") != null) style.Font = (Font)new FontConverter().ConvertFromInvariantString((string)s.Attribute("Font"));
            }
            foreach (XElement b in root.Elements("Band"))
            {
                Band band = report.Bands[(string)b.Attribute("Name")];
                if (band != null) ApplyControl(band, b);
            }
        }

        static void ApplyControl(XRControl c, XElement e)
        {
            c.Visible = (bool?)e.Attribute("Visible") ?? c.Visible;
            string bounds = (string)e.Attribute("Bounds");
            if (bounds != null)
            {
                float[] v = bounds.Split(',').Select(x => float.Parse(x, Inv)).ToArray();
                if (!(c is Band)) c.LocationFloat = new PointFloat(v[0], v[1]);
                if (!(c is XRTableCell) && !(c is XRTableRow)) c.SizeF = new SizeF(c is Band ? c.WidthF : v[2], v[3]);
            }
            if (e.Attribute("Text") != null) c.Text = (string)e.Attribute("Text");
            if (e.Attribute("Font") != null) c.Font = (Font)new FontConverter().ConvertFromInvariantString((string)e.Attribute("Font"));
            if (e.Attribute("ForeColor") != null) c.ForeColor = Color.FromArgb((int)e.Attribute("ForeColor"));
            if (e.Attribute("BackColor") != null) c.BackColor = Color.FromArgb((int)e.Attribute("BackColor"));
            if (e.Attribute("Borders") != null) c.Borders = (BorderSide)Enum.Parse(typeof(BorderSide), (string)e.Attribute("Borders"));
            if (e.Attribute("TextAlignment") != null) c.TextAlignment = (TextAlignment)Enum.Parse(typeof(TextAlignment), (string)e.Attribute("TextAlignment"));
            if (c is XRTableCell cell && e.Attribute("Weight") != null) cell.Weight = double.Parse((string)e.Attribute("Weight"), Inv);
            if (c is XRSubreport sr && sr.ReportSource != null && e.Element("XtraReportsLayout") != null) Apply(sr.ReportSource, e.Element("XtraReportsLayout"));
            foreach (XElement ce in e.Elements("Control"))
            {
                XRControl child = c.Controls[(string)ce.Attribute("Name")];
                if (child != null) ApplyControl(child, ce);
            }
        }
    }
}
