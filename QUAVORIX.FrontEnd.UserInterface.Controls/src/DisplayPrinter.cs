using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;

namespace QUAVORIX.FrontEnd.UserInterface.Controls
{
    /// <summary>
    /// Renders printer commands with GDI+ onto a Graphics, top to bottom, as a receipt preview.
    /// verticalPosition is the top of the current line; it starts at -yOffset so a scrolled
    /// preview draws its content moved up. The pieces of a line are kept until the line feed,
    /// so a double height piece can move the normal pieces of its line down to its baseline.
    /// </summary>
    public class DisplayPrinter : PrinterBase
    {
        private class Piece
        {
            public string Text;
            public float X;
            public Font Font;
            public Color Color;
            public bool Reverse;
            public int WidthFactor;
            public int HeightFactor;
        }

        readonly Graphics graphics;
        readonly float width;
        int leftMargin;
        int rightMargin;
        string fontAName;
        string fontBName;
        float fontASize;
        float fontAHeight;
        float fontBSize;
        bool boldOn;
        bool underlineOn;
        bool fontBOn;
        bool reverseOn;
        Color currentColor = Color.Black;
        int heightFactor = 1;
        float verticalPosition;
        float? pendingPageBreak;
        readonly List<Piece> line = new List<Piece>();

        public DisplayPrinter(Graphics graphics, int leftMargin, int rightMargin, int yOffset, string fontAName, string fontBName, int charsPerLine)
        {
            this.graphics = graphics;
            width = graphics.VisibleClipBounds.Width;
            this.leftMargin = leftMargin;
            this.rightMargin = rightMargin;
            this.fontAName = fontAName;
            this.fontBName = fontBName;
            verticalPosition = -yOffset;
            CharsPerLine = charsPerLine;
        }

        /// <summary>
        /// Bottom of the drawn content, in pixels from the top of the drawing area.
        /// </summary>
        public int PrintedHeight
        {
            get { return (int)Math.Ceiling(verticalPosition); }
        }

        protected override void PageSetup(NameValueCollection attributes)
        {
            fontAName = attributes["FontA"] ?? fontAName;
            fontBName = attributes["FontB"] ?? fontBName;
            int value;
            if (int.TryParse(attributes["LeftMargin"], out value))
                leftMargin = value;
            if (int.TryParse(attributes["RightMargin"], out value))
                rightMargin = value;
            if (int.TryParse(attributes["CharsPerLine"], out value))
                CharsPerLine = value;
            SetGraphics();
        }

        /// <summary>
        /// Fits font A so that CharsPerLine characters fill the width between the margins; font B
        /// is 80% of it.
        /// </summary>
        public void SetGraphics()
        {
            float usable = width - 1 - rightMargin - leftMargin;
            FontAWidth = usable / Math.Max(1, CharsPerLine);
            FontBWidth = FontAWidth * 0.8f;
            char[] sample = new char[Math.Max(1, CharsPerLine)];
            for (int i = 0; i < sample.Length; i++)
                sample[i] = (char)(48 + i % 75);
            using (Font test = new Font(fontAName, 10f))
            {
                float measured = graphics.MeasureString(new string(sample), test, PointF.Empty, StringFormat.GenericTypographic).Width;
                fontASize = Math.Max(0.1f, measured > 0 ? 10f * usable / measured : 10f);
            }
            using (Font fontA = new Font(fontAName, fontASize))
            {
                fontAHeight = fontA.GetHeight(graphics) * 1.05f;
            }
            fontBSize = fontASize * 0.8f;
        }

        protected override void StartDocument()
        {
            graphics.Clear(Color.White);
            pendingPageBreak = null;
        }

        protected override void EndDocument()
        {
            // The last page separator is dropped; the document ends where it would have stood.
            if (pendingPageBreak.HasValue)
            {
                verticalPosition = pendingPageBreak.Value;
                pendingPageBreak = null;
            }
        }

        protected override void StartPage()
        {
            CursorPosition = 0;
            WidthFactor = 1;
            heightFactor = 1;
            currentColor = Color.Black;
            boldOn = false;
            underlineOn = false;
            fontBOn = false;
            SetGraphics();
            if (pendingPageBreak.HasValue)
            {
                const int borderHeight = 4;
                using (Pen pen = new Pen(Color.Black, 2))
                    graphics.DrawRectangle(pen, leftMargin, pendingPageBreak.Value, width - rightMargin - leftMargin, borderHeight);
                pendingPageBreak = null;
            }
        }

        protected override void EndPage()
        {
            LineFeed();
            pendingPageBreak = verticalPosition;
            verticalPosition += 4 + fontAHeight / 2;
        }

        protected override void SetPosition(float pixel)
        {
            CursorPosition = pixel;
        }

        private Font CurrentFont()
        {
            FontStyle style = (boldOn ? FontStyle.Bold : FontStyle.Regular) | (underlineOn ? FontStyle.Underline : FontStyle.Regular);
            FontWidth = fontBOn ? FontBWidth : FontAWidth;
            return fontBOn ? new Font(fontBName, fontBSize, style) : new Font(fontAName, fontASize, style);
        }

        protected override float GetCharsWidth(string chars)
        {
            using (Font font = CurrentFont())
                return graphics.MeasureString(chars, font, PointF.Empty, StringFormat.GenericTypographic).Width * WidthFactor;
        }

        protected override void LineFeed()
        {
            bool tall = line.Exists(p => p.HeightFactor > 1);
            foreach (Piece piece in line)
            {
                // Normal pieces of a tall line sit on its baseline, 0.8 lines lower.
                float top = verticalPosition + (tall && piece.HeightFactor == 1 ? fontAHeight * 0.8f : 0);
                DrawPiece(piece, top);
                piece.Font.Dispose();
            }
            line.Clear();
            verticalPosition += tall ? fontAHeight * 1.8f : fontAHeight;
            CursorPosition = 0;
        }

        private void DrawPiece(Piece piece, float top)
        {
            var state = graphics.Save();
            graphics.TranslateTransform(leftMargin + piece.X, top);
            graphics.ScaleTransform(piece.WidthFactor, piece.HeightFactor);
            SizeF size = graphics.MeasureString(piece.Text, piece.Font, PointF.Empty, StringFormat.GenericTypographic);
            using (Brush brush = new SolidBrush(piece.Color))
            {
                if (piece.Reverse)
                {
                    // Reverse swaps the colours: white text on the current colour.
                    graphics.FillRectangle(brush, 0, 0, size.Width, size.Height);
                    graphics.DrawString(piece.Text, piece.Font, Brushes.White, 0, 0, StringFormat.GenericTypographic);
                }
                else
                {
                    graphics.DrawString(piece.Text, piece.Font, brush, 0, 0, StringFormat.GenericTypographic);
                }
            }
            graphics.Restore(state);
        }

        protected override void EmphasizedOn() { boldOn = true; }
        protected override void EmphasizedOff() { boldOn = false; }
        protected override void ReverseOn() { reverseOn = true; }
        protected override void ReverseOff() { reverseOn = false; }
        protected override void UnderlineOn() { underlineOn = true; }
        protected override void UnderlineOff() { underlineOn = false; }
        protected override void PrintRed() { currentColor = Color.Red; }
        protected override void PrintBlack() { currentColor = Color.Black; }
        protected override void SetTextColor(Color color) { currentColor = color; }
        protected override void FontA() { fontBOn = false; }
        protected override void FontB() { fontBOn = true; }
        protected override void DoubleWidth() { WidthFactor = 2; heightFactor = 1; }
        protected override void DoubleHeight() { WidthFactor = 1; heightFactor = 2; }
        protected override void QuadrupleSize() { WidthFactor = 2; heightFactor = 2; }
        protected override void NormalSize() { WidthFactor = 1; heightFactor = 1; }

        protected override void AddString(ref string data)
        {
            ConvertAmp(ref data);
            if (data == "")
            {
                return;
            }
            Font font = CurrentFont();
            float advance = graphics.MeasureString(data, font, PointF.Empty, StringFormat.GenericTypographic).Width * WidthFactor;
            line.Add(new Piece { Text = data, X = CursorPosition, Font = font, Color = currentColor, Reverse = reverseOn, WidthFactor = WidthFactor, HeightFactor = heightFactor });
            data = "";
            CursorPosition += advance;
        }
    }
}
