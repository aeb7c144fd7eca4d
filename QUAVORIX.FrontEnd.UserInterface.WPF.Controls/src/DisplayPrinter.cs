/*
 * Draws receipt-style printer output onto a WPF Canvas by implementing the PrinterBase callbacks.
 * StartPage must run before AddString or LineFeed, because it creates the list of normal-height
 * blocks that both of them use. Formatting calls only set flags and factors; AddString reads them
 * when it builds each TextBlock and places it at the left margin plus CursorPosition, at the
 * current verticalPosition. SetGraphics picks a font A size so that CharsPerLine characters fill
 * the space between the margins. LineFeed, EndPage and EndDocument move verticalPosition down and
 * finally size the canvas to it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Collections.Specialized;
using System.Collections.Generic;
using System;
using System.Windows.Media;
using System.Windows.Shapes;
using QUAVORIX.FrontEnd.UserInterface.Controls;

namespace QUAVORIX.FrontEnd.UserInterface.WPF.Controls
{
    public class DisplayPrinter : PrinterBase
    {
        readonly Canvas canvas;
        int leftMargin;
        int rightMargin;
        FontFamily fontA;
        FontFamily fontB;
        double fontASize;
        double fontAHeight;
        double fontBSize;
        bool boldOn;
        bool underlineOn;
        bool fontBOn;
        bool reverseOn;
        SolidColorBrush currentBrush;
        int heightFactor;
        /// <summary>
        /// Blocks on the current line drawn at normal height; LineFeed moves them down when the
        /// line also holds double-height text.
        /// </summary>
        List<TextBlock> nonHighLineBlocks;
        /// <summary>
        /// Y coordinate where the next line starts; EndDocument copies it into the canvas height.
        /// </summary>
        double verticalPosition;
        /// <summary>
        /// Most recent page separator, kept so EndDocument can remove it if nothing follows it.
        /// </summary>
        Rectangle lastEndPage;
        /// <summary>
        /// Set by AddString when any segment on the current line is double height, and cleared by
        /// LineFeed.
        /// </summary>
        bool doubleHeightUsed;

        /// <summary>
        /// Font sizes and widths are not worked out here, because they depend on
        /// canvas.ActualWidth; PageSetup or StartPage computes them through SetGraphics.
        /// </summary>
        public DisplayPrinter(Canvas canvas, int leftMargin, int rightMargin, string fontAName, string fontBName, int charsPerLine)
        {
            this.canvas = canvas;
            this.leftMargin = leftMargin;
            this.rightMargin = rightMargin;
            fontA = new FontFamily(fontAName);
            fontB = new FontFamily(fontBName);
            CharsPerLine = charsPerLine;
        }

        /// <summary>
        /// A missing key keeps the current value, and a number that Convert.ToInt32 rejects is
        /// ignored. The font metrics are then recomputed with whatever values are now in effect.
        /// </summary>
        protected override void PageSetup(NameValueCollection attributes)
        {
            string fA = attributes["FontA"];
            if (fA != null)
            {
                fontA = new FontFamily(fA);
            }
            fA = attributes["FontB"];
            if (fA != null)
            {
                fontB = new FontFamily(fA);
            }
            fA = attributes["LeftMargin"];
            if (fA != null)
            {
                try
                {
                    leftMargin = Convert.ToInt32(fA);
                }
                catch { }
            }

            fA = attributes["RightMargin"];
            if (fA != null)
            {
                try
                {
                    rightMargin = Convert.ToInt32(fA);
                }
                catch { }
            }
            fA = attributes["CharsPerLine"];
            if (fA != null)
            {
                try
                {
                    CharsPerLine = Convert.ToInt32(fA);
                }
                catch { }
            }


        SetGraphics();
        }



        public void SetGraphics()
        {
            // Example: ActualWidth 401, margins 20 and 20, 36 chars per line gives (401 - 1 - 40)
            // / 36 = 10 per character.
            FontAWidth = (float)(canvas.ActualWidth - 1 - rightMargin - leftMargin) / CharsPerLine;

            FontBWidth = (float)(FontAWidth * 0.8f);
            //Find size of font which fits exactly the width of line
            TextBlock test = new TextBlock();
            // The sample text cycles through character codes 48 to 122 and wraps back to 48 once
            // it passes 122.
            int x = 48;
            for (int i = 0; i < CharsPerLine; i++)
            {
                test.Text += (char)x++;
                if (x > 122)
                {
                    x = 48;
                }
            }
            test.FontFamily = fontA;
            test.FontSize = 5;
            double width = canvas.ActualWidth - rightMargin - leftMargin;
            // The size grows in 0.1 steps until the sample is at least as wide as the line. The
            // step back afterwards gives the last size tried before that, so the result is never
            // below the starting size of 5.
            do
            {
                test.FontSize = test.FontSize + 0.1f;
                test.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            }
            while (test.DesiredSize.Width < width);
            fontASize = test.FontSize - 0.1f;
            if (fontASize <= 0.1)
            {
                fontASize = 0.1f;
            }
            // The line pitch comes from the last measured size, which is one step larger than
            // fontASize, plus 5%.
            fontAHeight = test.DesiredSize.Height * 1.05;
            fontBSize = fontASize * 0.8f;
        }

        protected override void StartDocument()
        {
            canvas.Children.Clear();
            canvas.Background = Brushes.White;
            verticalPosition = 0;
        }

        /// <summary>
        /// EndPage leaves only 4 units plus half a line after a separator. With a line height of 20
        /// that gap is 14, which is less than 20, so a separator with nothing after it is removed
        /// and the position moves back to its top.
        /// </summary>
        protected override void EndDocument()
        {
            //Remove last page break if too less vertical space
            if (lastEndPage != null)
            {
                double endPageTop = Canvas.GetTop(lastEndPage);
                if (verticalPosition - endPageTop < fontAHeight)
                {
                    canvas.Children.Remove(lastEndPage);
                    verticalPosition = endPageTop;
                }
            }
            canvas.Height = verticalPosition;
        }

        /// <summary>
        /// Resets the cursor, size factors, colour, bold, underline and font choice. SetGraphics
        /// runs again so each page matches the current canvas width.
        /// </summary>
        protected override void StartPage()
        {
            nonHighLineBlocks = new List<TextBlock>();
            CursorPosition = 0;
            WidthFactor = 1;
            heightFactor = 1;
            currentBrush = Brushes.Black;
            boldOn = false;
            underlineOn = false;
            fontBOn = false;
            SetGraphics();
        }

        protected override void EndPage()
        {
            // Ends any unfinished line before the separator is drawn below it.
            LineFeed();
            const int borderHeight = 4;
            Rectangle rect = new Rectangle
            {
                Width = canvas.ActualWidth- rightMargin - leftMargin ,
                Height = borderHeight,
                Stroke = Brushes.Black,
                StrokeThickness = 2,
                Fill = Brushes.White
            };
            canvas.Children.Add(rect);
            Canvas.SetLeft(rect, leftMargin);
            Canvas.SetTop(rect, verticalPosition);
            verticalPosition += rect.Height + fontAHeight / 2;
            lastEndPage = rect;
        }

        protected override void SetPosition(float pixel)
        {
            CursorPosition = pixel;
        }

        /// <summary>
        /// Measures the text with the same font, size and weight choices that AddString uses,
        /// scaled by WidthFactor. Like AddString, it also sets FontWidth for the selected font.
        /// </summary>
        protected override float GetCharsWidth(string chars)
        {
            var test = new TextBlock { Text = chars };
            if (fontBOn)
            {
                test.FontFamily = fontB;
                test.FontSize = fontBSize;
                FontWidth = FontBWidth;
            }
            else
            {
                test.FontFamily = fontA;
                test.FontSize = fontASize;
                FontWidth = FontAWidth;
            }
            if (boldOn)
            {
                test.FontWeight = FontWeights.Bold;
            }
            test.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            return (float)(test.DesiredSize.Width * WidthFactor);
        }

        protected override void LineFeed()
        {
            // Normal-height blocks move down 0.8 of a line so they sit near the bottom of the
            // taller line, and the line advances 1.8 lines. Example: with a line height of 20 they
            // move to 16 below the line top, and the next line starts 36 lower.
            if (doubleHeightUsed)
            {
                foreach (TextBlock blk in nonHighLineBlocks)
                {
                    Canvas.SetTop(blk, verticalPosition + fontAHeight * 0.8);
                }
                doubleHeightUsed = false;
                verticalPosition += fontAHeight * 1.8;
            }
            else
            {
                verticalPosition += fontAHeight;
            }
            nonHighLineBlocks.Clear();
            CursorPosition = 0;
        }

        protected override void EmphasizedOn()
        {
            boldOn = true;
        }

        protected override void EmphasizedOff()
        {
            boldOn = false;
        }

        protected override void ReverseOn()
        {
            reverseOn = true;
        }

        protected override void ReverseOff()
        {
            reverseOn = false;
        }

        protected override void UnderlineOn()
        {
            underlineOn = true;
        }

        protected override void UnderlineOff()
        {
            underlineOn = false;
        }

        protected override void PrintRed()
        {
            currentBrush = Brushes.Red;
        }

        protected override void PrintBlack()
        {
            currentBrush = Brushes.Black;
        }

        protected override void SetTextColor(System.Drawing.Color color)
        {
            currentBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B));
        }


        protected override void FontA()
        {
            fontBOn = false;
        }

        protected override void FontB()
        {
            fontBOn = true;
        }

        /// <summary>
        /// DoubleWidth, DoubleHeight, QuadrupleSize and NormalSize each set both factors, so each
        /// size mode replaces the previous one rather than combining with it.
        /// </summary>
        protected override void DoubleWidth()
        {
            WidthFactor = 2;
            heightFactor = 1;
        }

        protected override void DoubleHeight()
        {
            WidthFactor = 1;
            heightFactor = 2;
        }

        protected override void QuadrupleSize()
        {
            heightFactor = 2;
            WidthFactor = 2;
        }

        protected override void NormalSize()
        {
            WidthFactor = 1;
            heightFactor = 1;
        }

        protected override void PrintBarcode(NameValueCollection attributes, string barcode)
        {

        }

        protected override void AddString(ref string data)
        {
            // An empty result after conversion adds nothing and leaves the cursor where it was.
            ConvertAmp(ref data);
            if (data == "")
            {
                return;
            }
            TextBlock textBlock = new TextBlock
            {
                Text = data
            };
            if (fontBOn)
            {
                textBlock.FontFamily = fontB;
                textBlock.FontSize = fontBSize;
                FontWidth = FontBWidth;
            }
            else
            {
                textBlock.FontFamily = fontA;
                textBlock.FontSize = fontASize;
                FontWidth = FontAWidth;
            }
            if (boldOn)
            {
                textBlock.FontWeight = FontWeights.Bold;
            }
            if (underlineOn)
            {
                textBlock.TextDecorations = TextDecorations.Underline;
            }
            if (reverseOn)
            {
                textBlock.Background = currentBrush;
                // Reverse text uses the canvas background, set to white in StartDocument, as its
                // foreground.
                textBlock.Foreground = canvas.Background;
            }
            else
            {
                textBlock.Foreground = currentBrush;
            }
            // The width is measured before the scale is applied; a RenderTransform does not change
            // layout size, so the cursor advance below multiplies it by WidthFactor.
            textBlock.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            double width = textBlock.DesiredSize.Width;

            if (WidthFactor > 1 || heightFactor > 1)
            {
                // The scale pivots on the block's top-left corner, so enlarged text grows to the
                // right and downward from its position.
                textBlock.RenderTransform = new ScaleTransform(WidthFactor, heightFactor);
            }

            double xLeft = leftMargin + CursorPosition;
            canvas.Children.Add(textBlock);
            Canvas.SetLeft(textBlock, xLeft);
            Canvas.SetTop(textBlock, verticalPosition);
            // Double-height blocks stay at the line top; only normal-height ones are recorded for
            // the shift in LineFeed.
            if (heightFactor == 1)
            {   //Add blocks for later adjustment
                nonHighLineBlocks.Add(textBlock);
            }
            // Clearing the ref argument tells the caller the text was used.
            data = "";
            CursorPosition += (float)width * WidthFactor;
            // The OR keeps the flag set once any segment on the line has been double height.
            doubleHeightUsed |= heightFactor > 1;
        }
    }
}
