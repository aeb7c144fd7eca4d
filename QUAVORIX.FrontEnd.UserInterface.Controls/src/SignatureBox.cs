/*
 * Records a freehand signature drawn with the left mouse button as figures in one GraphicsPath,
 * repaints it on every mouse move, and exports it as an image. MouseDown starts a new figure, and
 * MouseMove appends the current point, which GraphicsPath joins to the figure's previous point.
 * GetSignature snapshots the control and scales it into a bitmap of the requested size,
 * GetSignatureBuffer encodes that bitmap as PNG, and Clear replaces the path.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace QUAVORIX.FrontEnd.UserInterface.Controls
{
    public class SignatureBox : PictureBox
    {
        /// <summary>
        /// One figure per stroke; PointCount drives IsEmpty.
        /// </summary>
        private System.Drawing.Drawing2D.GraphicsPath _signature = new System.Drawing.Drawing2D.GraphicsPath();

        public SignatureBox() : base()
        {
            BackColor = Color.White;
            this.Paint += SignatureBox_Paint;
            this.MouseDown += SignatureBox_MouseDown;
            this.MouseMove += SignatureBox_MouseMove;
        }

        private void SignatureBox_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                try
                {
                    // A zero-length line per sample is enough because each new line is joined to
                    // the last point of the open figure.
                    _signature.AddLine(e.X, e.Y, e.X, e.Y);
                }
                catch
                { }
            }
            (sender as PictureBox).Invalidate();
        }

        private void SignatureBox_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                Pen pen;
                // Pen width converts 0.7 mm to pixels from the parent's AutoScaleDimensions; with
                // 96 by 96 that is 0.7 / 25.4 * 96, about 2.6 px.
                if (Parent is ContainerControl)
                {
                    var containerControl = Parent as ContainerControl;
                    var dims = containerControl.AutoScaleDimensions;
                    var thicknessInMm = 0.7F;
                    pen = new Pen(Color.Black, thicknessInMm / 25.4F * ((dims.Width + dims.Height) / 2));
                }
                else
                {
                    pen = new Pen(Color.Black, 0.3F);
                }
                using (pen)
                {
                    e.Graphics.DrawPath(pen, _signature);
                }
            }
            catch
            { }
        }

        private void SignatureBox_MouseDown(object sender, MouseEventArgs e)
        {
            // A new figure keeps this stroke from being joined to the end of the previous one.
            if (e.Button == MouseButtons.Left)
                _signature.StartFigure();
        }

        public bool IsEmpty => _signature == null || _signature.PointCount == 0;

        public Bitmap GetSignature(float width = -1, float height = -1)
        {
            // If either size is negative, both fall back to the control's own size.
            if (width < 0 || height < 0)
            {
                width = Width;
                height = Height;
            }

            var bmScreen = new Bitmap(Width, Height);
            DrawToBitmap(bmScreen, new Rectangle(0, 0, Width, Height));

            // The smaller ratio keeps the aspect ratio. For a 400 by 100 control and a 200 by 200
            // request, ratio is 0.5, giving a 200 by 50 image placed at (0, 75).
            var ratio = Math.Min(width / bmScreen.Width, height / bmScreen.Height);

            var bitmap = new Bitmap((int)width, (int)height);
            using (var graphics = Graphics.FromImage(bitmap))
            {
                var actualWidth = (int)(bmScreen.Width * ratio);
                var actualHeight = (int)(bmScreen.Height * ratio);

                using (var br = new SolidBrush(Color.White))
                {
                    graphics.FillRectangle(br, new RectangleF(0, 0, width, height));
                }
                graphics.DrawImage(bmScreen, new Rectangle(((int)width - actualWidth) / 2, ((int)height - actualHeight) / 2, actualWidth, actualHeight));
            }
            bmScreen.Dispose();

            return bitmap;
        }

        public byte[] GetSignatureBuffer(float width = -1, float height = -1)
        {
            byte[] buffer = null;
            var bitmap = GetSignature(width, height);
            // An empty signature yields an empty array, not a blank PNG; the bitmap is still
            // rendered.
            if (IsEmpty)
                buffer = new byte[0];
            else
            {
                using (var stream = new System.IO.MemoryStream())
                {
                    bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                    // MemoryStream.ToArray still returns the written bytes after Close.
                    stream.Close();

                    buffer = stream.ToArray();
                }
            }
            bitmap.Dispose();
            return buffer;
        }

        public void Clear()
        {
            _signature?.Dispose();
            // A fresh path is set and the control is invalidated so the old strokes disappear.
            _signature = new System.Drawing.Drawing2D.GraphicsPath();
            Invalidate();
        }
    }
}
