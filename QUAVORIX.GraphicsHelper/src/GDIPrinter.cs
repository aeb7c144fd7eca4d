using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Drawing2D;

#pragma warning disable 1591

namespace QUAVORIX.GraphicsHelper
{
    /// <summary>
    /// Simulates a receipt printer on a Graphics surface: a text cursor moves along the line and
    /// verticalPosition down the page, with printer-style modes switching the current font.
    /// </summary>
    public class GDIPrinter
    {
        readonly Graphics g;
        readonly float pageWidth;

        public float FontAWidth;
        public float FontBWidth;
        public float FontWidth;

        public float RightMargin;

        public float LeftMargin;

        private Image backgroundImage;

        readonly int yOffset;
        public string FontAName;
        float fontASize;
        float fontAHeight;
        public string FontBName;
        float fontBSize;

        Font currentFont;
        Brush currentBrush;
        bool ownsBrush = false;
        bool boldOn = false, underlineOn = false, fontBOn = false, reverseOn = false;

        int heightFactor;
        readonly bool isPrinter;

        bool doubleHeightUsed = false;

        public int WidthFactor;
        public float CursorPosition;

        float verticalPosition = 0;

        public int CharsPerLine { get; set; } = 40;
        public Image BackgroundImage
        {
            get
            {
                return backgroundImage;
            }
            set
            {
                backgroundImage = value;
            }
        }
        public int PrintedHeight
        {
            get
            {
                // Rounded to the nearest pixel; can be negative right after StartDocument when
                // yOffset is positive.
                return Convert.ToInt32(verticalPosition);
            }
        }
        public GDIPrinter(Graphics g, float rightMargin, float leftMargin, int yOffset, string fontAName, string fontBName, bool isPrinter)
        {
            // Pixel units are set before reading VisibleClipBounds so pageWidth and all font sizes
            // share the same unit.
            g.PageUnit = GraphicsUnit.Pixel;
            this.g = g;
            pageWidth = g.VisibleClipBounds.Width;
            RightMargin = rightMargin;
            LeftMargin = leftMargin;
            this.yOffset = yOffset;
            FontAName = fontAName;
            FontBName = fontBName;
            this.isPrinter = isPrinter;
        }
        private void SetCurrentFont()
        {
            FontStyle fontStyle;
            if (boldOn && underlineOn)
                fontStyle = FontStyle.Bold | FontStyle.Underline;
            else if (underlineOn)
                fontStyle = FontStyle.Underline;
            else if (boldOn)
                fontStyle = FontStyle.Bold;
            else
                fontStyle = FontStyle.Regular;

            float size;
            string name;
            if (fontBOn)
            {
                size = fontBSize;
                name = FontBName;
                FontWidth = FontBWidth;
            }
            else
            {
                size = fontASize;
                name = FontAName;
                FontWidth = FontAWidth;
            }
            // Bold Lucida Console is shrunk 3% to keep its column width equal to the regular face.
            if (name == "Lucida Console" && boldOn)
                size *= 0.97f; // Due to an Error in the .net design, the spaces are shorter when font is bold
            var oldFont = currentFont;
            currentFont = new Font(name, size, fontStyle, GraphicsUnit.Pixel);
            oldFont?.Dispose();
        }

        public void EndDocument()
        {
        }
        public void StartDocument()
        {
            // Starting at minus yOffset means the first yOffset pixels of output are drawn above
            // the visible area.
            verticalPosition = -1 * yOffset;
        }
        /// <summary>
        /// Resets size, colour, bold, underline and font B, but not reverse mode, then recomputes
        /// fonts for the current CharsPerLine.
        /// </summary>
        public void StartPage()
        {
            CursorPosition = 0;
            WidthFactor = 1;
            heightFactor = 1;
            ReplaceBrush(Brushes.Black, false);
            boldOn = false;
            underlineOn = false;
            fontBOn = false;
            SetGraphics();
        }

        public void SetGraphics()
        {
            // Get the font which has its width to character count aligned with the CharsPerLine property
            FontAWidth = (pageWidth - 1 - RightMargin - LeftMargin) / CharsPerLine;
            FontBWidth = FontAWidth * 0.8f;
            fontASize = 5; // must not be smaller or size comparison becomes unreliable
            // We need this to test the size of a string, so all chars are used at some test string
            var testString = "";
            // The test string cycles through '0'..'z' so its measured width reflects a mix of
            // glyphs rather than one character.
            int nr = '0';
            for (var i = 0; i < CharsPerLine; i++)
            {
                testString += ((char)nr++).ToString();
                if (nr > 'z')
                    nr = '0';
            }
            // measure size
            var size = pageWidth - RightMargin - LeftMargin;
            var font = new Font(FontAName, fontASize, GraphicsUnit.Pixel);
            var msize = g.MeasureString(testString, font);
            // Scales the 5 pixel probe font linearly to the target width to get a close first
            // estimate before the fine search.
            fontASize *= size / msize.Width;
            fontASize -= 1; // must start smaller to be sure that an amount of chars will fit in (e.g. no 41 chars if asked for only 40 chars), needed for jpos printers
            if (fontASize < 0)
                fontASize = 0;
            // Grows in 0.1 pixel steps until the test string reaches the usable width; the step
            // back afterwards leaves the largest size that still fits.
            do
            {
                fontASize += 0.1f;
                font.Dispose();
                font = new Font(FontAName, fontASize, GraphicsUnit.Pixel);
                msize = g.MeasureString(testString, font);
            } while (msize.Width < size);
            font.Dispose();
            fontASize -= 0.1f; // must be smaller, avoid cases like 41.48 -> its more than the available size and will not fit in -> so go back to 41.38
            if (fontASize <= 0.1)
                fontASize = 0.1f; // Never be 0 or less.
            // Line height is taken from the last measurement, which is at the size one step larger
            // than the final font.
            fontAHeight = msize.Height;
            // Font B is fixed at 80% of font A, matching FontBWidth.
            fontBSize = fontASize * 0.8f;
            SetCurrentFont();
            if (BackgroundImage != null)
                SetBackGround();
        }
        private void SetBackGround()
        {
            g.DrawImage(BackgroundImage, g.VisibleClipBounds, new RectangleF(0, 0, BackgroundImage.Width, BackgroundImage.Height), GraphicsUnit.Pixel);
        }

        public void EndPage()
        {
            // Print a little indent if its not going to a printer
            if (!isPrinter)
            {
                LineFeed();
                // On screen output a 4 pixel high bar marks the end of the page, then half a line
                // of spacing is added.
                g.DrawRectangle(Pens.Black, LeftMargin, verticalPosition, pageWidth - RightMargin - LeftMargin, 4);
                verticalPosition += (4 + fontAHeight / 2);
            }
            else
            {
                // On a printer each page restarts at the top, so yOffset from StartDocument is not
                // applied again.
                verticalPosition = 0;
            }
        }

        #region IJPOSPrinter Members

        public void SetPosition(float pixel)
        {
            CursorPosition = pixel;
        }

        public float GetCharsWidth(string chars)
        {
            return g.MeasureString(chars, currentFont).Width * WidthFactor;
        }

        /// <summary>
        /// Advances one line; if any text in the line was double height the advance is 1.8 lines
        /// and the flag is cleared, so double height affects only that line's spacing.
        /// </summary>
        public void LineFeed()
        {
            // double height may be active, then the height of the print line goes twice as high and the call to PrintToPaper
            // resets the CursorPosition to 0. So LineFeed() is called but the CursorPosition must only reset if 
            // a specific flag is set, at this place we dont know what has to be done, better do all
            // pending operations first
            // Operations:
            // * Change line height when DH is used for just one line
            // * Reset CursorPosition even if doubleHeightUsed is set (it has also to be set in case of double height)

            if (doubleHeightUsed)
            {
                doubleHeightUsed = false;
                verticalPosition += fontAHeight * 1.8f; // 1.8 to consider the spacing between lines in case of DH
            }
            else
            {
                verticalPosition += fontAHeight;
            }
            CursorPosition = 0;
        }

        public void EmphasizedOn() { boldOn = true; SetCurrentFont(); }
        public void EmphasizedOff() { boldOn = false; SetCurrentFont(); }

        public void UnderlineOn() { underlineOn = true; SetCurrentFont(); }
        public void UnderlineOff() { underlineOn = false; SetCurrentFont(); }

        public void ReverseOn() { reverseOn = true; }
        public void ReverseOff() { reverseOn = false; }

        public void PrintRed() { ReplaceBrush(Brushes.Red, false); }
        public void PrintBlack() { ReplaceBrush(Brushes.Black, false); }
        /// <summary>
        /// Creates a new brush on each call; the previous one is disposed if it was created here.
        /// </summary>
        public void SetTextColor(Color color) { ReplaceBrush(new SolidBrush(color), true); }

        private void ReplaceBrush(Brush brush, bool owned)
        {
            if (ownsBrush && currentBrush != null)
                currentBrush.Dispose();
            currentBrush = brush;
            ownsBrush = owned;
        }

        public void FontA() { fontBOn = false; SetCurrentFont(); }
        public void FontB() { fontBOn = true; SetCurrentFont(); }

        /// <summary>
        /// Size modes do not alter the font itself; the factors are applied as a scale transform in
        /// AddString.
        /// </summary>
        public void DoubleWidth() { WidthFactor = 2; heightFactor = 1; SetCurrentFont(); }
        public void DoubleHeight() { WidthFactor = 1; heightFactor = 2; SetCurrentFont(); }

        public void QuadrupleSize() { heightFactor = 2; WidthFactor = 2; SetCurrentFont(); }

        public void NormalSize() { WidthFactor = 1; heightFactor = 1; SetCurrentFont(); }
        #endregion

        /// <summary>
        /// Empty or blank data prints nothing. Without a type attribute the symbology is guessed
        /// from content: any A-Z letter gives CODE39, otherwise length 13, 8 or 12 gives EAN13,
        /// EAN8 or UPCA, and an even length above 13 gives Interleaved2of5.
        /// </summary>
        public void PrintBarcode(NameValueCollection attributes, string barcode)
        {
            var upperBarcode = barcode.ToUpper();
            if (upperBarcode.Trim().Length == 0)
                return;
            var type = BarcodeTypes.CODE39;
            if (attributes["type"] == null)
            {
                var containsAlpha = false;
                for (int i = 0; i < barcode.Length; i++)
                {
                    // Only uppercase letters are checked on the original string, so lowercase
                    // letters do not force CODE39 here.
                    if (barcode[i] >= 'A' && barcode[i] <= 'Z')
                    {
                        containsAlpha = true;
                        break;
                    }
                }
                if (containsAlpha)
                    type = BarcodeTypes.CODE39;
                else if (barcode.Length == 13)
                    type = BarcodeTypes.EAN13;
                else if (barcode.Length == 8)
                    type = BarcodeTypes.EAN8;
                else if (barcode.Length == 12)
                    type = BarcodeTypes.UPCA;
                else if (barcode.Length > 13 && barcode.Length % 2 == 0) // binary barcode even in length
                    type = BarcodeTypes.Interleaved2of5;
            }
            else
                type = DecodeBarcodeType(Convert.ToString(attributes["type"]));
            // don't print out special data types for barcodes in case it contains invalid characters like Navi split char '"' and Navi concat char '#'
            if (type != BarcodeTypes.QR && upperBarcode.IndexOfAny(new char[] { '?', '#' }) >= 0)
                return;
            var bg = new BarcodeGenerator();
            Image image = null;
            if (attributes["printhrilabel"] == null || attributes["printhrilabel"].ToUpper() != "FALSE")
            {
                // The HRI text is generated only for linear codes; QR and PDF417 are always drawn
                // without it.
                if (type != BarcodeTypes.QR && type != BarcodeTypes.PDF417)
                {
                    bg.Encode(type, barcode, Color.Black, Color.White, null);
                    image = bg.GenerateLabel(false);
                }
                else
                    image = bg.Encode(type, barcode, Color.Black, Color.White, attributes["errorcorrectionlevel"]);
            }
            else
                image = bg.Encode(type, barcode, Color.Black, Color.White, attributes["errorcorrectionlevel"]);
            int height;
            if (attributes["height"] == null)
                height = 30;
            else
                height = Convert.ToInt32(attributes["height"]);
            SizeF size;
            if (type != BarcodeTypes.QR)
            {
                float barWidth;
                if (attributes["width"] == null)
                    barWidth = 1;
                else
                    barWidth = Convert.ToSingle(attributes["width"], System.Globalization.NumberFormatInfo.InvariantInfo);
                // Height is in tenths of a text line, e.g. the default 30 gives three line
                // heights; width is twice the encoded image width times the bar width factor.
                size = new SizeF(barWidth * image.Width * 2, height * fontAHeight / 10);
            }
            else
            {
                // QR codes are drawn square, both sides taken from the height attribute.
                size = new SizeF(height * fontAHeight / 10, height * fontAHeight / 10);
            }
            float verticalPos = verticalPosition;
            float cursorPos = CursorPosition + LeftMargin;
            // Centre and right alignment ignore CursorPosition and LeftMargin. The barcode does
            // not advance verticalPosition, so the caller must feed lines past it.
            if (attributes["alignment"] != null && attributes["alignment"].ToUpper() == "CENTER")
                cursorPos = pageWidth / 2 - size.Width / 2 - RightMargin;
            else if (attributes["alignment"] != null && attributes["alignment"].ToUpper() == "RIGHT")
                cursorPos = pageWidth - size.Width - RightMargin;
            PointF location = new PointF(cursorPos, verticalPos);
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.DrawImage(image, new RectangleF(location, size));
            image.Dispose();
        }

        /// <summary>
        /// The x and width attributes are in character columns, converted using the full page
        /// width, e.g. width 20 of 40 on a 400 pixel page gives 200 pixels.
        /// </summary>
        public void PrintBitmap(Bitmap bitmap, NameValueCollection attributes)
        {
            if (CharsPerLine <= 0) return;
            var leftMargin = (int)Math.Truncate((Convert.ToInt32(attributes["x"])) * pageWidth / CharsPerLine);
            var y = (int)verticalPosition;
            var width = (attributes["width"] != null) ? (int)Math.Truncate((Convert.ToInt32(attributes["width"])) * pageWidth / CharsPerLine) : (int)pageWidth;
            // Without a valid bitmap a square placeholder with a crossed rectangle is drawn, so
            // the layout still reserves the space.
            var height = width;
            if (bitmap != null && bitmap.Width > 0)
            {
                height = width * bitmap.Height / bitmap.Width;
                g.DrawImage(bitmap, new RectangleF(new PointF(leftMargin, y), new SizeF(width, height)));
            }
            else
            {
                using (var penRed = new Pen(Color.Black, 2))
                {
                    g.DrawRectangle(penRed, new Rectangle(new Point(leftMargin, y), new Size(width, height)));
                    g.DrawLine(penRed, new PointF(leftMargin, y), new PointF(leftMargin + width, y + height));
                    g.DrawLine(penRed, new PointF(leftMargin, y + height), new PointF(leftMargin + width, y));
                }
            }
            verticalPosition += height;
        }

        /// <summary>
        /// Unknown or invalid type names fall back to CODE39 rather than throwing.
        /// </summary>
        private BarcodeTypes DecodeBarcodeType(string type)
        {
            try
            {
                return (BarcodeTypes)Enum.Parse(typeof(BarcodeTypes), type, true);
            }
            catch
            {
                return BarcodeTypes.CODE39;
            }
        }

        /// <summary>
        /// Draws the text at the cursor, advances the cursor by the scaled width and clears the
        /// caller's string so the same buffer is not printed twice.
        /// </summary>
        public void AddString(ref string data)
        {
            if (data == "")
                return;
            var size = g.MeasureString(data, currentFont);
            float verticalPos;
            var cursorPos = CursorPosition + LeftMargin;
            CursorPosition += size.Width * WidthFactor;
            GraphicsState state = null;
            if (WidthFactor > 1 || heightFactor > 1)
            {
                state = g.Save();
                g.ScaleTransform(WidthFactor, heightFactor);
                // Under the scale transform coordinates are divided by the factors so the text
                // still lands at the unscaled position.
                cursorPos = (float)((cursorPos) / WidthFactor);
                verticalPos = (verticalPosition) / heightFactor;
            }
            else
            {
                verticalPos = verticalPosition;
            }
            if (reverseOn)
            {
                // this seems to work only for one line
                // whenever a linefeed is generated no reverse font is displayed even if this has been set
                // observe the side effect of the trailing "^" at the end of the next line after the reverse font
                // tested on the simulator with *_reverse_off -> demo_reverse_on -> demo_reverse_off -> new this side effect is visible
                g.FillRectangle(currentBrush, cursorPos, verticalPos, size.Width, size.Height);
                g.DrawString(data, currentFont, Brushes.White, cursorPos, verticalPos);
            }
            else
                g.DrawString(data, currentFont, currentBrush, cursorPos, verticalPos);


            // The transform must be restored before any later drawing, otherwise barcodes and
            // following text would be scaled as well.
            if (state != null)
                g.Restore(state);
            data = "";
            // Remembers double height until the next LineFeed so that line gets the taller
            // advance.
            doubleHeightUsed = doubleHeightUsed || heightFactor > 1;
        }
    }
}

#pragma warning restore 1591
