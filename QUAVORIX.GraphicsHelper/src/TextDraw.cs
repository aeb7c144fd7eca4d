/*
 * Static helpers that draw text onto a Graphics and return the rectangle it occupies. One path
 * builds an Arial Black outline as a GraphicsPath, fills it with a red-to-yellow gradient and can
 * also be run to measure only. The others draw bold blue Verdana, or white or black Verdana given
 * a one-pixel contrasting border computed pixel by pixel in an off-screen bitmap. DrawText and
 * DrawTextHighlight accept a null Graphics, measuring on a temporary bitmap and drawing nothing.
 * Each public method returns Rectangle.Empty for empty text.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
namespace QUAVORIX.GraphicsHelper
{
    public class TextDraw
    {
        /// <summary>
        /// Draws with calculateOnly false, so g is painted on.
        /// </summary>
        public static Rectangle DrawTextGradient(string text, Point origin, int fontSize, Graphics g, bool topLeft, bool drawBorder)
        {
            return DrawTextGradient(text, origin, fontSize, g, topLeft, drawBorder, false);
        }
        /// <summary>
        /// Runs the same layout with topLeft true and no Graphics, returning the rectangle the
        /// topLeft drawing would occupy without drawing anything.
        /// </summary>
        public static Rectangle CalculateTextGradientBounds(string text, Point origin, int fontSize)
        {
            return DrawTextGradient(text, origin, fontSize, null, true, false, true);
        }

        private static Rectangle DrawTextGradient(string text, Point origin, int fontSize, Graphics g, bool topLeft, bool drawBorder, bool calculateOnly)
        {
            if (text == "")
                return Rectangle.Empty;
            GraphicsPath path = new GraphicsPath();

            // The division is integer arithmetic before conversion to float: fontSize 10 gives
            // 1000/72 = 13, not 13.89, as the em size passed to AddString.
            float fSize = 100 * fontSize / 72;
            // finalOrigin keeps the caller's point, because origin is moved below when topLeft is
            // set.
            var finalOrigin = origin;
            path.AddString(text, new FontFamily("Arial Black"), (int)FontStyle.Regular, fSize, origin, new StringFormat());
            //bounds not zero based aber rauspickelt, deshalb adjust
            var bounds = path.GetBounds();
            if (topLeft)
            {
                // The path's ink starts below and right of origin, so the gap is subtracted and
                // the path rebuilt: origin Y 10 with ink top 14.3 floors to a gap of 4, moving
                // origin to 6 so the ink begins at about 10.
                origin.Y -= ((int)Math.Floor(bounds.Top) - origin.Y);
                origin.X -= ((int)Math.Floor(bounds.Left) - origin.X);
                path?.Dispose();
                path = new GraphicsPath();
                path.AddString(text, new FontFamily("Arial Black"), (int)FontStyle.Regular, fSize, origin, new StringFormat());
                bounds = path.GetBounds();
            }
            // Width and height round up the ink box, then the position is replaced by the caller's
            // origin.
            var b = new Rectangle((int)Math.Round(bounds.X), (int)Math.Round(bounds.Y), (int)Math.Ceiling(bounds.Width), (int)Math.Ceiling(bounds.Height));
            b.X = finalOrigin.X;
            b.Y = finalOrigin.Y;
            //kleingeits passt bounding rect nicht immer, deshalb adjustieren
            var bottom = (int)Math.Ceiling(bounds.Bottom);
            // Placed at finalOrigin the box can end short of the ink: Y 10 with height 20 ends at
            // 30, and ink ending at 31.2 ceils to 32, so height grows to 22. The same applies to
            // the right edge.
            if (b.Bottom < bottom)
            {
                b.Height += bottom - b.Bottom;
            }
            var right = (int)Math.Ceiling(bounds.Right);
            if (b.Right < right)
            {
                b.Width += right - b.Right;
            }
            // Draw the path to the screen.
            if (!calculateOnly)
            {
                Brush bgBrush;
                // The semi-transparent grey box is filled first so it sits behind the glyphs.
                if (drawBorder)
                {
                    using (var solidBrush = new SolidBrush(Color.FromArgb(120, Color.Gray)))
                    {
                        g.FillRectangle(solidBrush, b);
                    }
                }

                // The gradient spans the ink bounds, so red at the top and yellow at the bottom
                // stretch over the glyph height wherever the text is placed; a one-pixel black
                // outline is then drawn over the fill.
                bgBrush = new LinearGradientBrush(
                    bounds,
                    Color.Red,
                    Color.Yellow,
                    LinearGradientMode.Vertical);
                g.FillPath(bgBrush, path);
                bgBrush.Dispose();
                using (var p = new Pen(Color.Black, 1f))
                {
                    g.DrawPath(p, path);
                }
            }
            path.Dispose();
            return b;
        }
        public static Rectangle DrawText(string text, Point origin, int fontSize, Graphics g, bool backGround)
        {
            if (text == "")
                return Rectangle.Empty;
            Font font = new Font("Verdana", fontSize, FontStyle.Bold);
            SizeF sizeF = MeasureWith(g, text, font);
            // The measured size is truncated to whole pixels.
            var rect = new Rectangle(origin.X, origin.Y, (int)sizeF.Width, (int)sizeF.Height);
            if (g != null)
            {
                if (backGround)
                {
                    using (var solidBrush = new SolidBrush(Color.FromArgb(200, Color.DarkGray)))
                    {
                        g.FillRectangle(solidBrush, rect);
                    }
                }
                using (var brush = new SolidBrush(Color.Blue))
                {
                    g.DrawString(text, font, brush, origin);
                }
            }
            font.Dispose();
            return rect;
        }

        /// <summary>
        /// Gives the same rectangle DrawText would, but measures on g directly.
        /// </summary>
        public static Rectangle MeasureText(string text, Point origin, int fontSize, Graphics g)
        {
            if (text == "")
                return Rectangle.Empty;
            Font font = new Font("Verdana", fontSize, FontStyle.Bold);
            SizeF sizeF = g.MeasureString(text, font);
            var rect = new Rectangle(origin.X, origin.Y, (int)sizeF.Width, (int)sizeF.Height);
            font.Dispose();
            return rect;
        }

        /// <summary>
        /// With no Graphics a 1x1 bitmap supplies one for measuring, and both are disposed before
        /// the size is returned.
        /// </summary>
        private static SizeF MeasureWith(Graphics g, string text, Font font)
        {
            if (g != null)
                return g.MeasureString(text, font);
            using (var bmp = new Bitmap(1, 1))
            using (var mg = Graphics.FromImage(bmp))
            {
                return mg.MeasureString(text, font);
            }
        }

        /// <summary>
        /// Out-of-range coordinates are ignored, so glyph pixels on the bitmap edge can test x-1 =
        /// -1. Pixels already in the interior or border colour are left alone, so glyph pixels are
        /// never overwritten and repeated calls change nothing.
        /// </summary>
        private static void CheckPixel(Bitmap bmp, int x, int y, Color interior, Color exterior)
        {
            if (x < 0 || x >= bmp.Width)
                return;
            if (y < 0 || y >= bmp.Height)
                return;
            var pixel = bmp.GetPixel(x, y);
            if (pixel.ToArgb() == interior.ToArgb() || pixel.ToArgb() == exterior.ToArgb())
                return;
            bmp.SetPixel(x, y, exterior);
        }

        public static Rectangle DrawTextHighlight(string text, Point origin, int fontSize, Graphics g, bool backGround, Color backColor)
        {
            if (text == null || text == "")
                return Rectangle.Empty;
            Font font = new Font("Verdana", fontSize, FontStyle.Bold);
            SizeF sizeF = MeasureWith(g, text, font);
            var rect = new Rectangle(origin.X, origin.Y, (int)sizeF.Width, (int)sizeF.Height);
            var foreColor = Color.White;
            var borderColor = Color.Black;
            // Light backgrounds, with every channel above 128, swap to black text with a white
            // border: (200,200,200) swaps, but (200,100,200) keeps white text because green is not
            // above 128.
            if (backColor != Color.Empty)
            {
                var r = backColor.R;
                var gy = backColor.G;
                var b = backColor.B;
                if (r > 128 && gy > 128 && b > 128)
                {
                    var tmp = foreColor;
                    foreColor = borderColor;
                    borderColor = tmp;
                }
            }
            if (g != null)
            {
                if (backGround)
                {
                    using (var solidBrush = new SolidBrush(Color.FromArgb(200, Color.DarkGray)))
                    {
                        g.FillRectangle(solidBrush, rect);
                    }
                }
                // The bitmap takes its resolution from g and its size from the truncated
                // measurement; the text is drawn into it at 0,0.
                using (var bmp = new Bitmap((int)sizeF.Width, (int)sizeF.Height, g))
                {
                    using (var bmpg = Graphics.FromImage(bmp))
                    {

                        using (var brush = new SolidBrush(foreColor))
                        {
                            bmpg.DrawString(text, font, brush, new Point(0, 0));
                        }
                    }
                    // Loop bounds use the fractional size, so with a width of 50.4 x reaches 50,
                    // which the inner checks skip against the 50-pixel bitmap.
                    for (int y = 0; y < sizeF.Height; y++)
                    {
                        for (int x = 0; x < sizeF.Width; x++)
                        {
                            if (x >= 0 && x < bmp.Width)
                            {
                                if (y >= 0 && y < bmp.Height)
                                {
                                    var pixel = bmp.GetPixel(x, y);
                                    // Only pixels exactly in the text colour count as glyph.
                                    // Neighbours set during the scan take the border colour, not
                                    // the text colour, so they never spread further and the border
                                    // stays one pixel thick.
                                    if (pixel.ToArgb() == foreColor.ToArgb())
                                    {
                                        CheckPixel(bmp, x - 1, y, foreColor, borderColor);
                                        CheckPixel(bmp, x + 1, y, foreColor, borderColor);
                                        CheckPixel(bmp, x, y - 1, foreColor, borderColor);
                                        CheckPixel(bmp, x, y + 1, foreColor, borderColor);
                                    }
                                }
                            }
                        }
                    }
                    // The whole bitmap is copied 1:1 into rect.
                    g.DrawImage(bmp, rect, 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel);
                }
            }
            font.Dispose();
            return rect;
        }

    }


}
