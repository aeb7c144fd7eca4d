// Stand-in for the DevExpress printing document: laid-out pages of text, lines, boxes and pictures, drawn with System.Drawing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    internal enum ItemKind { Text, Line, Image, Box }

    /// <summary>One drawn element of a page; measures are in hundredths of an inch.</summary>
    internal class PageItem
    {
        public ItemKind Kind;
        public RectangleF Rect;
        public string Text;
        public Font Font;
        public Color ForeColor = Color.Black, BackColor = Color.Empty, BorderColor = Color.Black;
        public BorderSide Borders;
        public float BorderWidth = 1f;
        public BorderDashStyle DashStyle;
        public TextAlignment Alignment;
        public bool WordWrap = true;
        /// <summary>Inner distances between the frame and the text.</summary>
        public float PadL, PadT, PadR, PadB;
        public Image Image;
        public ImageSizeMode Sizing;
        public PointF P1, P2;
        public float LineWidth = 1f;
        /// <summary>Page number texts wait until the page count is known.</summary>
        public PageInfo PageInfo;
        public string Format;
        public int StartPageNumber = 1;
        /// <summary>The data value behind the text, for spreadsheet export.</summary>
        public object Value;

        public PageItem Offset(float dx, float dy)
        {
            var c = (PageItem)MemberwiseClone();
            c.Rect.Offset(dx, dy);
            c.P1 = new PointF(P1.X + dx, P1.Y + dy);
            c.P2 = new PointF(P2.X + dx, P2.Y + dy);
            return c;
        }
    }

    internal class ReportPage
    {
        public SizeF Size;
        public readonly List<PageItem> Items = new List<PageItem>();
    }

    /// <summary>The pages a report was laid out into.</summary>
    internal class ReportDocument
    {
        public readonly List<ReportPage> Pages = new List<ReportPage>();
        public bool Landscape;
        public System.Drawing.Printing.PaperKind PaperKind;

        /// <summary>Draws one page; the graphics must measure in hundredths of an inch.</summary>
        public static void DrawPage(Graphics g, ReportPage page)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            foreach (PageItem it in page.Items) DrawItem(g, it);
        }

        static void DrawItem(Graphics g, PageItem it)
        {
            if (it.BackColor != Color.Empty && it.BackColor.A > 0 && it.Kind != ItemKind.Line)
                using (var b = new SolidBrush(it.BackColor)) g.FillRectangle(b, it.Rect);
            switch (it.Kind)
            {
                case ItemKind.Text:
                    if (!string.IsNullOrEmpty(it.Text))
                        using (var b = new SolidBrush(it.ForeColor))
                        using (var sf = Format(it))
                            g.DrawString(it.Text, it.Font, b, TextRect(it), sf);
                    break;
                case ItemKind.Line:
                    using (var p = new Pen(it.ForeColor, Math.Max(0.5f, it.LineWidth)))
                        g.DrawLine(p, it.P1, it.P2);
                    break;
                case ItemKind.Image:
                    if (it.Image != null) g.DrawImage(it.Image, ImageRect(ImageSize(it.Image), it.Rect, it.Sizing));
                    break;
            }
            DrawBorders(g, it);
        }

        static void DrawBorders(Graphics g, PageItem it)
        {
            if (it.Borders == BorderSide.None || it.Kind == ItemKind.Line) return;
            using (var p = new Pen(it.BorderColor == Color.Empty ? Color.Black : it.BorderColor, Math.Max(0.5f, it.BorderWidth * 100f / 96f)))
            {
                if (it.DashStyle == BorderDashStyle.Dot) p.DashStyle = DashStyle.Dot;
                else if (it.DashStyle == BorderDashStyle.Dash) p.DashStyle = DashStyle.Dash;
                else if (it.DashStyle == BorderDashStyle.DashDot) p.DashStyle = DashStyle.DashDot;
                else if (it.DashStyle == BorderDashStyle.DashDotDot) p.DashStyle = DashStyle.DashDotDot;
                RectangleF r = it.Rect;
                if ((it.Borders & BorderSide.Left) != 0) g.DrawLine(p, r.Left, r.Top, r.Left, r.Bottom);
                if ((it.Borders & BorderSide.Top) != 0) g.DrawLine(p, r.Left, r.Top, r.Right, r.Top);
                if ((it.Borders & BorderSide.Right) != 0) g.DrawLine(p, r.Right, r.Top, r.Right, r.Bottom);
                if ((it.Borders & BorderSide.Bottom) != 0) g.DrawLine(p, r.Left, r.Bottom, r.Right, r.Bottom);
            }
        }

        public static RectangleF TextRect(PageItem it)
        {
            return new RectangleF(it.Rect.X + it.PadL, it.Rect.Y + it.PadT, Math.Max(1, it.Rect.Width - it.PadL - it.PadR), Math.Max(1, it.Rect.Height - it.PadT - it.PadB));
        }

        public static StringFormat Format(PageItem it)
        {
            var sf = new StringFormat();
            if (!it.WordWrap) sf.FormatFlags |= StringFormatFlags.NoWrap;
            sf.Trimming = StringTrimming.None;
            int a = (int)it.Alignment;
            if (a >= (int)TextAlignment.TopJustify) a = (a - (int)TextAlignment.TopJustify) * 3;
            sf.LineAlignment = a / 3 == 0 ? StringAlignment.Near : a / 3 == 1 ? StringAlignment.Center : StringAlignment.Far;
            sf.Alignment = a % 3 == 0 ? StringAlignment.Near : a % 3 == 1 ? StringAlignment.Center : StringAlignment.Far;
            return sf;
        }

        /// <summary>A picture's natural size in hundredths of an inch.</summary>
        public static SizeF ImageSize(Image img) { return new SizeF(img.Width * 100f / 96f, img.Height * 100f / 96f); }

        /// <summary>Where a picture lands inside its frame for a sizing mode.</summary>
        public static RectangleF ImageRect(SizeF img, RectangleF r, ImageSizeMode mode)
        {
            switch (mode)
            {
                case ImageSizeMode.StretchImage:
                case ImageSizeMode.AutoSize:
                    return r;
                case ImageSizeMode.ZoomImage:
                case ImageSizeMode.Squeeze:
                    {
                        float k = Math.Min(r.Width / Math.Max(1, img.Width), r.Height / Math.Max(1, img.Height));
                        if (mode == ImageSizeMode.Squeeze) k = Math.Min(1f, k);
                        float w = img.Width * k, h = img.Height * k;
                        return new RectangleF(r.X + (r.Width - w) / 2, r.Y + (r.Height - h) / 2, w, h);
                    }
                case ImageSizeMode.CenterImage:
                    return new RectangleF(r.X + (r.Width - img.Width) / 2, r.Y + (r.Height - img.Height) / 2, img.Width, img.Height);
                default:
                    return new RectangleF(r.X, r.Y, img.Width, img.Height);
            }
        }
    }
}
