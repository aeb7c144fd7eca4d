/*
 * A panel that draws its text as an outlined, filled glyph path instead of ordinary text. It
 * paints a copy of its parent's background behind the text so the panel looks transparent. It also
 * answers hit tests as transparent, so clicks pass through to whatever lies beneath. Setting
 * TextToDisplay triggers a repaint, while the public colour, alignment and width fields take
 * effect on the next repaint.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.UserInterface.Controls;

public class OutlinedTextPanel: Panel
{
    public string TextToDisplay
        {
            get
            {
                return _textToDisplay;
            }
            set
            {
                _textToDisplay = value;
                // Invalidate queues a repaint, so the new text shows without the caller forcing a
                // redraw.
                Invalidate();
            }
        }

        /// <summary>
        /// Setting OutlineColor to Color.Transparent skips the outline; InsideColor is always
        /// filled.
        /// </summary>
        public Color OutlineColor = Color.Red;
        public Color InsideColor = Color.Yellow;

        /// <summary>
        /// Right and Center shift the text; any other value leaves it at the left edge.
        /// </summary>
        public TextHorizontalAlign TextAlignment = TextHorizontalAlign.Right;
        public int BorderWidth = 2;
        private string _textToDisplay = "";

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            var rect = new Rectangle(0, 0, Width, Height);
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            // Without a parent, nothing is painted as background.
            if (Parent != null)
            {
                var backgroundColor = SystemColors.Control;
                Bitmap parentBackgroundImage = null;
                if (Parent.BackgroundImage == null)
                {
                    // With a plain parent colour, a single clear is enough.
                    backgroundColor = Parent.BackColor;
                    e.Graphics.Clear(backgroundColor);
                }
                else
                {
                    parentBackgroundImage = new Bitmap(rect.Width, rect.Height);
                    var backgroundGraphics = Graphics.FromImage(parentBackgroundImage);
                    // The panel's own bounds in parent coordinates act as the source rectangle
                    // taken from the parent's image.
                    var parentCoordinatesRectangle = new Rectangle(Left, Top, Width, Height);
                    // When the panel lies inside the image, the matching region is copied pixel
                    // for pixel, which treats the parent image as drawn at the origin without
                    // scaling.
                    if (parentCoordinatesRectangle.Right <= Parent.BackgroundImage.Width
                        && parentCoordinatesRectangle.Bottom <= Parent.BackgroundImage.Height)
                    {
                        backgroundGraphics.DrawImage(Parent.BackgroundImage,
                            new Rectangle(0, 0, parentBackgroundImage.Width, parentBackgroundImage.Height),
                            parentCoordinatesRectangle, GraphicsUnit.Pixel);
                    }
                    else if (Parent.ClientRectangle.Width > 0 && Parent.ClientRectangle.Height > 0)
                    {
                        // Otherwise the parent image is tiled across the parent's client area and
                        // the panel's region is copied from those tiles.
                        var bgParentImage = new Bitmap(Parent.ClientRectangle.Width, Parent.ClientRectangle.Height);
                        using (var gBg = Graphics.FromImage(bgParentImage))
                        {
                            int x = 0, y = 0;
                            // Tiles fill each row left to right before moving down one image
                            // height. With a 250-pixel-wide client and a 100-pixel image, tiles go
                            // at x = 0, 100 and 200, then the next row starts.
                            while (x < bgParentImage.Width && y < bgParentImage.Height)
                            {
                                gBg.DrawImage(Parent.BackgroundImage, new Point(x, y));
                                x = x + Parent.BackgroundImage.Width;
                                if (x >= bgParentImage.Width)
                                {
                                    x = 0;
                                    y = y + Parent.BackgroundImage.Height;
                                }
                            }
                        }
                        backgroundGraphics.DrawImage(bgParentImage,
                            new Rectangle(0, 0, parentBackgroundImage.Width, parentBackgroundImage.Height),
                            parentCoordinatesRectangle, GraphicsUnit.Pixel);
                            bgParentImage.Dispose();
                    }
                    else
                    {
                        // When the parent has no client area to tile, the background falls back to
                        // grey.
                        backgroundGraphics.Clear(Color.Gray);
                    }

                    backgroundGraphics.Dispose();
                    e.Graphics.DrawImage(parentBackgroundImage, new Point(0, 0));
                    parentBackgroundImage.Dispose();
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            e.Graphics.InterpolationMode =
            System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

            FontFamily family = new FontFamily("Arial");
            StringFormat format = new StringFormat();

            var path = new GraphicsPath();
            // This is integer division, so Height 70 gives emSize 10 and an em size of 60 in
            // AddString; style 0 is regular.
            float emSize = Height / 7;

            path.AddString(TextToDisplay, family, 0, Height - emSize, new PointF(0, 0), format);
            // The path bounds give the text width used for alignment, with a fixed 20-pixel margin
            // on the right.
            var rect = path.GetBounds();

            if (TextAlignment == TextHorizontalAlign.Right)
            {
                e.Graphics.TranslateTransform(Width - rect.Width - 20, 0);
            }
            // center
            else if (TextAlignment == TextHorizontalAlign.Center)
            {
                // With Width 200 and text 100 wide, the text is shifted by (200 - 100 - 20) / 2 =
                // 40.
                e.Graphics.TranslateTransform((Width - rect.Width - 20) / 2, 0);
            }

            // The outline is stroked before the fill, so the fill covers the inner half of the pen
            // and only the outer half stays visible.
            if (OutlineColor != Color.Transparent)
            {
                using (Pen pen = new Pen(OutlineColor, BorderWidth))
                {
                    pen.LineJoin = LineJoin.Round;
                    e.Graphics.DrawPath(pen, path);
                }
            }

            var brush = new SolidBrush(InsideColor);

            e.Graphics.FillPath(brush, path);

            family.Dispose();
            format.Dispose();
            path.Dispose();
            brush.Dispose();

            // The transform is reset so the alignment shift does not carry over into later drawing
            // on this Graphics.
            e.Graphics.ResetTransform();
        }

        private const Int32 WM_NCHITTEST = 0x0084;
        private const Int32 HTTRANSPARENT = (-1);

        protected override void WndProc(ref Message m)
        {
            // Answering WM_NCHITTEST with HTTRANSPARENT sends mouse input to the window
            // underneath, so the panel never receives clicks itself.
            if (m.Msg == WM_NCHITTEST)
            {
                m.Result = (IntPtr)HTTRANSPARENT;
            }
            else
            {
                base.WndProc(ref m);
            }
        }
}
