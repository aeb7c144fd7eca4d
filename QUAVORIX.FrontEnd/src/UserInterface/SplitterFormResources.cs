using System.Drawing;
using System.Drawing.Drawing2D;

namespace QUAVORIX.FrontEnd.UserInterface
{
    /// <summary>
    /// The arrow pictures of the split buttons. The original pictures are not at hand, so each is
    /// drawn: one arrow (move), two arrows (move all), a half arrow (move partially) or an arrow
    /// with a currency mark (move an amount), pointing the way the items go.
    /// </summary>
    public static class SplitterFormResources
    {
        private const int Size = 32;

        public static Bitmap GetLeft() { return Arrow(180, false, false, null); }
        public static Bitmap GetRight() { return Arrow(0, false, false, null); }
        public static Bitmap GetRightAll() { return Arrow(0, true, false, null); }
        public static Bitmap GetRightPartially() { return Arrow(0, false, true, null); }
        public static Bitmap GetRightAmount() { return Arrow(0, false, false, "$"); }
        public static Bitmap GetUp() { return Arrow(270, false, false, null); }
        public static Bitmap GetDown() { return Arrow(90, false, false, null); }
        public static Bitmap GetDownAll() { return Arrow(90, true, false, null); }

        /// <summary>
        /// Draws a right-pointing arrow turned by angle degrees (clockwise).
        /// </summary>
        private static Bitmap Arrow(float angle, bool doubled, bool half, string mark)
        {
            Bitmap bmp = new Bitmap(Size, Size);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.TranslateTransform(Size / 2f, Size / 2f);
                g.RotateTransform(angle);
                g.TranslateTransform(-Size / 2f, -Size / 2f);
                PointF[] head = { new PointF(14, 4), new PointF(28, 16), new PointF(14, 28) };
                using (Brush brush = new SolidBrush(Color.Black))
                {
                    g.FillRectangle(brush, 4, 12, 12, half ? 4 : 8);
                    g.FillPolygon(brush, head);
                    if (doubled)
                        g.FillPolygon(brush, new[] { new PointF(4, 4), new PointF(14, 16), new PointF(4, 28) });
                    if (mark != null)
                        using (Font font = new Font(FontFamily.GenericSansSerif, 9f, FontStyle.Bold))
                            g.DrawString(mark, font, Brushes.White, 14, 9);
                }
            }
            return bmp;
        }
    }
}
