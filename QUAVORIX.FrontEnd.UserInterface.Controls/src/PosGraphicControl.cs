/*
 * A Windows Forms panel that paints a shape (rectangle, rounded rectangle, circle, arrow or line)
 * over a copy of what its parent shows behind it. On every background paint, OnPaintBackground
 * disposes the last buffer and asks GenerateImage for a new bitmap. That bitmap holds the parent's
 * color, or the matching part of its background image, with the figure drawn on top, and it is
 * drawn to the screen unless SkipBackgroundPaint is set. GenerateImage also fills
 * contentsRectangle, which OnPaint needs, so OnPaint draws nothing until a background paint has
 * run. OnPaint then draws the invalid marker or the focus rectangle while holding a lock on the
 * control. Each appearance setter invalidates the control, so a change shows on the next paint.
 */
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Threading;

namespace QUAVORIX.FrontEnd.UserInterface.Controls
{
    public class PosGraphicControl : Panel, IMoveableControl, ICopyAndPasteControl
    {
        private Color _borderColor = Color.Red;
        private Color _fillColor = Color.Yellow;
        private int _radius = 10;
        private ArrowDirection _arrowShape = ArrowDirection.Right;
        private int _borderWidth = 1;
        private GraphicTypes _graphicType;
        private LineDirections _lineDirection;
        private bool _drawInvalid;
        private bool _drawFocusRectangle;
        public int GraphicID;

        /// <summary>
        /// The latest rendered background and figure. It is replaced, and the old bitmap disposed,
        /// on each background paint.
        /// </summary>
        private Image bufferedBackground;        
        /// <summary>
        /// When true, OnPaintBackground still rebuilds the buffer but lets the base class paint the
        /// background instead of drawing the buffer.
        /// </summary>
        private bool _skipBackgroundPaint;
        /// <summary>
        /// Holds the last value passed to SetVisible, apart from any later direct change to
        /// Visible. It starts as true.
        /// </summary>
        private bool _forcedVisible = true;

        public PosGraphicControl()
        {
            // Both background and foreground painting happen inside WM_PAINT and are composed
            // off-screen, so the copied parent background and the overlay appear together without
            // flicker.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            BackColor = Color.Transparent;
            // Keeps Width and Height positive, which the bitmaps sized from them in GenerateImage
            // depend on.
            MinimumSize = new Size(20, 20);
        }
        
        [Category("Appearance")]
        public GraphicTypes GraphicType
        {
            get { return _graphicType; }
            set
            {
                _graphicType = value;
                Invalidate();
            }
        }

        [Category("Appearance")]
        public Color BorderColor
        {
            get { return _borderColor; }
            set
            {
                _borderColor = value;
                Invalidate();
            }
        }

        [Category("Appearance")]
        public Color FillColor
        {
            get { return _fillColor; }
            set
            {
                _fillColor = value;
                Invalidate();
            }
        }

        [Category("Appearance")]
        public int Radius
        {
            get { return _radius; }
            set
            {
                _radius = value;
                Invalidate();
            }
        }

        [Category("Appearance")]
        public ArrowDirection ArrowShape
        {
            get { return _arrowShape; }
            set
            {
                _arrowShape = value;
                Invalidate();
            }
        }

        [Category("Appearance")]
        public LineDirections LineDirection
        {
            get { return _lineDirection; }
            set
            {
                _lineDirection = value;
                Invalidate();
            }
        }

        [Category("Appearance")]
        public int BorderWidth
        {
            get { return _borderWidth; }
            set
            {
                // Negative widths are clamped to 0, so the pen and the half-border inset in
                // GenerateImage never get a negative width.
                if (value < 0) value = 0;
                _borderWidth = value;
                Invalidate();
            }
        }

        public bool DrawInvalid
        {
            get
            {
                return _drawInvalid;
            }
            set
            {
                // Returning early when the value is unchanged avoids a needless repaint.
                if (_drawInvalid == value) return;
                _drawInvalid = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Sets Visible and the recorded flag together, so ForcedVisible reports the state asked
        /// for here.
        /// </summary>
        public void SetVisible(bool visible)
        {
            Visible = visible;
            _forcedVisible = visible;
        }

        public bool ForcedVisible
        {
            get
            {
                return _forcedVisible;
            }
        }

        public bool DrawFocusRectangle
        {
            get
            {
                return this._drawFocusRectangle;
            }
            set
            {
                if (_drawFocusRectangle == value)
                {
                    return;
                }
                _drawFocusRectangle = value;
                Invalidate();
            }
        }

        public bool SkipBackgroundPaint
        {
            get
            {
                return _skipBackgroundPaint;
            }
            set
            {
                // This setter does not invalidate, so the new value only takes effect on the next
                // paint.
                _skipBackgroundPaint = value;
            }
        }

        /// <summary>
        /// Set through the out parameter of GenerateImage and used by OnPaint as the area to cover.
        /// It starts empty, which makes OnPaint skip drawing until the first background paint.
        /// </summary>
        private Rectangle contentsRectangle = new Rectangle(0, 0, 0, 0);
        
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Without a parent the background falls back to the system control color, with no
            // image and an empty client rectangle.
            Color parentBackgroundColor = SystemColors.Control;            
            Rectangle rect = new Rectangle(this.Location, this.Size);
            Rectangle parentRect = new Rectangle(0, 0, 0, 0);
            Image parentBackgroundImage = null;
            if (Parent != null)
            {
                parentBackgroundColor = Parent.BackColor;
                parentBackgroundImage = Parent.BackgroundImage;
                parentRect = Parent.ClientRectangle;
            }

            // The previous bitmap is disposed before it is replaced, so the control holds only one
            // buffer at a time.
            if (bufferedBackground != null)
            {
                bufferedBackground.Dispose();
            }
            // The buffer is rebuilt even when SkipBackgroundPaint is set, so contentsRectangle
            // always matches the current size.
            bufferedBackground = GenerateImage(parentBackgroundColor, parentBackgroundImage, parentRect,out contentsRectangle);          
            
            // In this mode the base class paints the background and the generated figure is not
            // shown.
            if (SkipBackgroundPaint)
            {
                base.OnPaintBackground(e);
                return;
            }
            // The buffer has the control's own size, so it is drawn at the client origin.
            e.Graphics.DrawImage(bufferedBackground, new Point(0, 0));            
        }
     
        protected override void OnPaint(PaintEventArgs e)
        {
            // The rectangle is empty until OnPaintBackground has run at least once.
            if (contentsRectangle.Width == 0 || contentsRectangle.Height == 0)
                return;
            // Waits up to 500 ms for the lock on this control. If the lock is still held after
            // that, the overlay for this paint is skipped rather than blocking the UI thread. The
            // same thread can enter again because Monitor locks are reentrant.
            if (!Monitor.TryEnter(this, 500))
                return;
            try
            {
                // The invalid state hides the figure: the whole area is filled WhiteSmoke and a
                // red X is drawn from corner to corner. The early return means the focus rectangle
                // is not drawn in this state.
                if (DrawInvalid)
                {                    
                    using (var borderBrush = new SolidBrush(System.Drawing.Color.WhiteSmoke))
                    {
                        e.Graphics.FillRectangle(borderBrush, contentsRectangle);
                    }

                    using (var borderPen = new Pen(System.Drawing.Color.Red, 2.0F))
                    {                        
                        e.Graphics.DrawLine(borderPen, contentsRectangle.Left,
                                                               contentsRectangle.Top, contentsRectangle.Right,
                                                               contentsRectangle.Bottom);
                        e.Graphics.DrawLine(borderPen, contentsRectangle.Right,
                                                               contentsRectangle.Top, contentsRectangle.Left,
                                                               contentsRectangle.Bottom);
                    }
                    return;
                }
                if (DrawFocusRectangle)
                {
                    using (var pen = new Pen(Color.Lime, 2))
                    {
                        pen.DashStyle = DashStyle.DashDotDot;
                        // Using Width-1 and Height-1 keeps the right and bottom edges of the
                        // dashed frame inside the client area.
                        var r = new Rectangle(0, 0, Width-1, Height-1);
                        e.Graphics.DrawRectangle(pen, r);
                    }
                }            
            }
            finally
            {
                Monitor.Exit(this);
            }
        }        
        
        /// <summary>
        /// Size and position are each multiplied by their own factor and cut to an int. The border
        /// uses the smaller factor and is rounded. Example: Width 100 with x factor 1.5 becomes
        /// 150; BorderWidth 3 with factors 1.5 and 0.8 uses 0.8, giving 2.4, which rounds to 2.
        /// Layout is suspended so the four bounds changes are applied in one pass.
        /// </summary>
        public void ScaleXY(float xScaleFactor, float yScaleFactor, bool scalePosition)
        {            
            SuspendLayout();

            Width = (int)(Width * xScaleFactor);
            Height = (int)(Height * yScaleFactor);
            Left = (int)(Left * xScaleFactor);
            Top = (int)(Top * yScaleFactor);

            var scaleFactor = Math.Min(xScaleFactor, yScaleFactor);
            BorderWidth = (int)Math.Round(BorderWidth * scaleFactor);
            ResumeLayout();
            Invalidate();
        }

        /// <summary>
        /// A public overload for callers that only need the image; the rectangle from the private
        /// overload is thrown away.
        /// </summary>
        public Image GenerateImage(Color parentBackColor, Image parentBackgroundImage, Rectangle parentClientRectangle)
        {
            Rectangle rec;
            return GenerateImage(parentBackColor, parentBackgroundImage, parentClientRectangle, out rec);
        }

        /// <summary>
        /// Builds a bitmap of the control's size. It first paints the part of the parent's
        /// background that lies under the control, then draws the figure on top. borderRect reports
        /// the area OnPaint covers.
        /// </summary>
        private Image GenerateImage(Color parentBackColor, Image parentBackgroundImage, Rectangle parentClientRectangle,out Rectangle borderRect)
        {
            Rectangle rect = new Rectangle(0, 0, Width, Height);
            Image buffer = new Bitmap(Width, Height);

            using (var bufferGraphic = Graphics.FromImage(buffer))
            {                
                bufferGraphic.SmoothingMode = SmoothingMode.AntiAlias;

                Color parentBackgroundColor = SystemColors.Control;       

                // The control is direct over the background image of the container
                Bitmap background = null;
                // With no parent image, the buffer is simply cleared to the parent's back color.
                if (parentBackgroundImage == null)
                {
                    parentBackgroundColor = parentBackColor;
                    bufferGraphic.Clear(parentBackgroundColor);
                }
                else
                {
                    using (background = new Bitmap(rect.Width, rect.Height))
                    {
                        using (Graphics backgroundGraphic = Graphics.FromImage(background))
                        {
                            // Left and Top are relative to the parent's client area, so this
                            // rectangle is the part of the parent image that lies under the
                            // control.
                            Rectangle toDraw = new Rectangle(Left, Top, Width, Height);

                            // The direct copy is only used when the control lies strictly inside
                            // the image. Example: image 800x600 with the control at 700,500 and
                            // size 100x50 gives Right = 800, which is not below 800, so the tiled
                            // path is taken.
                            if (toDraw.Right < parentBackgroundImage.Width && toDraw.Bottom < parentBackgroundImage.Height)
                            {
                                backgroundGraphic.DrawImage(parentBackgroundImage, new Rectangle(0, 0, background.Width, background.Height), toDraw, GraphicsUnit.Pixel);
                            }
                            else
                            {
                                // Otherwise the image is repeated across the parent's whole client
                                // rectangle, and the same region under the control is cut from
                                // that tiled copy.
                                using (Bitmap imageBuffer = new Bitmap(parentClientRectangle.Width,parentClientRectangle.Height))
                                {
                                    using (Graphics g = Graphics.FromImage(imageBuffer))
                                    {
                                        int x = 0;
                                        int y = 0;
                                        // Tiles the image row by row. x wraps once it reaches
                                        // the buffer width, so the last tile in a row may be
                                        // clipped. The loop ends once y reaches the buffer height.
                                        while (x < imageBuffer.Width && y < imageBuffer.Height)
                                        {
                                            g.DrawImage(parentBackgroundImage, new Point(x, y));
                                            // Example: image width 300 and buffer width 800 put
                                            // tiles at x = 0, 300 and 600; the next step gives
                                            // 900, which wraps x to 0 and moves down one image
                                            // height.
                                            x = x + parentBackgroundImage.Width;
                                            if (x >= imageBuffer.Width)
                                            {
                                                x = 0;
                                                y += parentBackgroundImage.Height;
                                            }
                                        }
                                    }
                                    backgroundGraphic.DrawImage(imageBuffer, new Rectangle(0, 0, background.Width, background.Height), toDraw, GraphicsUnit.Pixel);
                                }

                            }
                        }
                        // The assembled background goes into the buffer before the figure is drawn
                        // over it.
                        bufferGraphic.DrawImage(background, new Point(0, 0));
                    }
                }
                
                // A pen strokes on the centre of its path, so the figure is moved in by half the
                // border width to keep the stroke inside the bitmap. The extra -1 keeps the right
                // and bottom stroke pixels in range. Example: 100x50 with BorderWidth 4 gives
                // halfBorder 2 and the rectangle (2, 2, 95, 45).
                int halfBorder = BorderWidth / 2;
                Rectangle rectWithNoBorder = new Rectangle(halfBorder, halfBorder, rect.Width - halfBorder * 2 - 1, rect.Height - halfBorder * 2 - 1);
                // DrawFigure returns this rectangle unchanged for every shape, so
                // contentsRectangle always covers the full client area.
                borderRect = new Rectangle(0, 0, rect.Width, rect.Height);

                using (var borderPen = new Pen(BorderColor, BorderWidth))
                {
                    borderRect = DrawFigure(borderRect,bufferGraphic, rectWithNoBorder, borderPen);
                }
            }
            return buffer;
        }

        /// <summary>
        /// Chooses the drawing routine from GraphicType. Square has the same value as Rectangle, so
        /// it takes the first branch. A line is only drawn when BorderColor is not transparent; the
        /// other shapes make their own checks inside their helpers.
        /// </summary>
        private Rectangle DrawFigure(Rectangle rectWithBorder, Graphics bufferGraphic, Rectangle rectWithNoBorder, Pen borderPen)
        {
            if (GraphicType == GraphicTypes.Rectangle)
            {
                DrawRectangle(bufferGraphic, rectWithNoBorder, borderPen);
            }
            else if (GraphicType == GraphicTypes.RoundRectangle)
            {
                DrawRoundedRectangle(rectWithBorder, bufferGraphic, rectWithNoBorder, borderPen);
            }
            else if (GraphicType == GraphicTypes.Circle)
            {
                DrawCircle(bufferGraphic, rectWithNoBorder, borderPen);
            }
            else if (GraphicType == GraphicTypes.Arrow)
            {
                DrawArrow(bufferGraphic, rectWithNoBorder, borderPen);
            }
            else if (GraphicType == GraphicTypes.Line)
            {
                if (BorderColor != Color.Transparent)
                {
                    rectWithBorder = DrawLine(rectWithBorder, bufferGraphic, borderPen);
                }                
            }
            return rectWithBorder;
        }

        /// <summary>
        /// Draws edge to edge through the middle of the full, not inset, rectangle. Example: 100x20
        /// horizontal runs from (0,10) to (100,10); vertical at that size runs from (50,0) to
        /// (50,20).
        /// </summary>
        private Rectangle DrawLine(Rectangle rectWithBorder, Graphics bufferGraphic, Pen borderPen)
        {
            if (LineDirection == LineDirections.Horizontal)
            {
                bufferGraphic.DrawLine(borderPen,
                                       new Point(rectWithBorder.X, rectWithBorder.Y + rectWithBorder.Height / 2),
                                       new Point(rectWithBorder.X + rectWithBorder.Width,
                                                 rectWithBorder.Y + rectWithBorder.Height / 2));
            }
            else
            {
                bufferGraphic.DrawLine(borderPen,
                                       new Point(rectWithBorder.X + rectWithBorder.Width / 2, rectWithBorder.Y),
                                       new Point(rectWithBorder.X + rectWithBorder.Width / 2,
                                                 rectWithBorder.Y + rectWithBorder.Height));
            }
            return rectWithBorder;
        }

        /// <summary>
        /// Builds a seven-point polygon for an arrow pointing right or down. Left and Up arrows are
        /// the same polygon turned 180 degrees about the centre.
        /// </summary>
        private void DrawArrow(Graphics bufferGraphic, Rectangle rectWithNoBorder, Pen borderPen)
        {
            using (var path = new GraphicsPath())
            {
                PointF[] points = new PointF[7];
                if (ArrowShape == ArrowDirection.Left || ArrowShape == ArrowDirection.Right)
                {
                    // The integer divisions truncate before the conversion to float.
                    float hHeight = rectWithNoBorder.Height / 2;
                    float hWidth = rectWithNoBorder.Width / 3;

                    // Example: inset rectangle (0,0,90,60) gives hHeight 30 and hWidth 30. The
                    // points are then (0,45), (0,15), (60,15), (60,0), (90,30), (60,60) and
                    // (60,45): a shaft half the height tall, with the head filling the last third
                    // of the width.
                    points[0] = new PointF(rectWithNoBorder.X, rectWithNoBorder.Height / 2 + hHeight / 2);
                    points[1] = new PointF(rectWithNoBorder.X, rectWithNoBorder.Height / 2 - hHeight / 2);
                    points[2] = new PointF(rectWithNoBorder.Width - hWidth, rectWithNoBorder.Height / 2 - hHeight / 2);
                    points[3] = new PointF(rectWithNoBorder.Width - hWidth, rectWithNoBorder.Y);
                    points[4] = new PointF(rectWithNoBorder.Width, rectWithNoBorder.Height / 2);
                    points[5] = new PointF(rectWithNoBorder.Width - hWidth, rectWithNoBorder.Height);
                    points[6] = new PointF(rectWithNoBorder.Width - hWidth, rectWithNoBorder.Height / 2 + hHeight / 2);

                    path.AddPolygon(points);
                    path.CloseFigure();

                    if (ArrowShape == ArrowDirection.Left)
                    {
                        //rotate left arrow shape 
                        using (Matrix matrix = new Matrix())
                        {
                            matrix.RotateAt(180, new PointF(rectWithNoBorder.X + rectWithNoBorder.Width / 2, rectWithNoBorder.Y + rectWithNoBorder.Height / 2));
                            path.Transform(matrix);
                        }

                    }
                }
                else
                {
                    // For Up and Down, the shaft is half the width wide and the head takes the
                    // bottom third of the height.
                    float wWidth = rectWithNoBorder.Width / 2;
                    float hHeight = rectWithNoBorder.Height / 3;

                    points[0] = new PointF(rectWithNoBorder.Width / 2 - wWidth / 2, rectWithNoBorder.Y);
                    points[1] = new PointF(rectWithNoBorder.Width / 2 + wWidth / 2, rectWithNoBorder.Y);
                    points[2] = new PointF(rectWithNoBorder.Width / 2 + wWidth / 2, rectWithNoBorder.Height - hHeight);
                    points[3] = new PointF(rectWithNoBorder.Width, rectWithNoBorder.Height - hHeight);
                    points[4] = new PointF(rectWithNoBorder.Width / 2, rectWithNoBorder.Height);
                    points[5] = new PointF(rectWithNoBorder.X, rectWithNoBorder.Height - hHeight);
                    points[6] = new PointF(rectWithNoBorder.Width / 2 - wWidth / 2, rectWithNoBorder.Height - hHeight);
                    path.AddPolygon(points);
                    path.CloseFigure();

                    // Any value other than Up keeps the downward shape.
                    if (ArrowShape == ArrowDirection.Up)
                    {
                        //rotate up arrow shape 
                        using (Matrix matrix = new Matrix())
                        {
                            matrix.RotateAt(180, new PointF(rectWithNoBorder.X + rectWithNoBorder.Width / 2, rectWithNoBorder.Y + rectWithNoBorder.Height / 2));
                            path.Transform(matrix);
                        }
                    }

                }

                // The fill goes first so that the border stroke stays on top of it.
                if (FillColor != Color.Transparent)
                {
                    using (var fillBrush = new SolidBrush(FillColor))
                    {
                        bufferGraphic.FillPath(fillBrush, path);
                    }
                }
                if (BorderColor != Color.Transparent)
                {
                    bufferGraphic.DrawPath(borderPen, path);
                }
            }
        }

        /// <summary>
        /// Unlike the other shapes, the outline is drawn before the fill, so the fill paints over
        /// the inner half of the stroke. No transparency check is made here.
        /// </summary>
        private void DrawCircle(Graphics bufferGraphic, Rectangle rectWithNoBorder, Pen borderPen)
        {
            using (GraphicsPath path = new GraphicsPath())
            {
                bufferGraphic.DrawEllipse(borderPen, rectWithNoBorder);
                using (SolidBrush fillBrush = new SolidBrush(FillColor))
                {
                    bufferGraphic.FillEllipse(fillBrush, rectWithNoBorder);
                }
            }
        }

        /// <summary>
        /// With Radius 0 the shape falls back to a plain rectangle: the full rectangle is filled
        /// and the inset rectangle is outlined. Otherwise four corner arcs of diameter 2*Radius are
        /// joined into one closed path. Example: Radius 10 on (0,0,90,60) puts the top-right arc
        /// box at (70,0,20,20) and the bottom-right box at (70,40,20,20).
        /// </summary>
        private void DrawRoundedRectangle(Rectangle rectWithBorder, Graphics bufferGraphic, Rectangle rectWithNoBorder, Pen borderPen)
        {
            if (Radius == 0)
            {
                if (FillColor != Color.Transparent)
                {
                    using (SolidBrush fillBrush = new SolidBrush(FillColor))
                    {
                        bufferGraphic.FillRectangle(fillBrush, rectWithBorder);
                    }
                }
                DrawBorder(bufferGraphic, rectWithNoBorder, borderPen);
            }
            else
            {
                using (GraphicsPath path = new GraphicsPath())
                {
                    path.StartFigure();
                    // The arcs run clockwise from the top-right corner, starting at 270 degrees.
                    // The path joins the end of each arc to the start of the next with a straight
                    // edge.
                    path.AddArc(rectWithNoBorder.Width - Radius * 2, rectWithNoBorder.Y, Radius * 2, Radius * 2, 270, 90);
                    path.AddArc(rectWithNoBorder.Width - Radius * 2, rectWithNoBorder.Height - Radius * 2, Radius * 2, Radius * 2, 0, 90);
                    path.AddArc(rectWithNoBorder.X, rectWithNoBorder.Height - Radius * 2, Radius * 2, Radius * 2, 90, 90);
                    path.AddArc(rectWithNoBorder.X, rectWithNoBorder.Y, Radius * 2, Radius * 2, 180, 90);
                    path.CloseFigure();

                    if (FillColor != Color.Transparent)
                    {
                        using (SolidBrush fillBrush = new SolidBrush(FillColor))
                        {
                            bufferGraphic.FillPath(fillBrush, path);
                        }
                    }
                    if (BorderColor != Color.Transparent)
                    {
                        bufferGraphic.DrawPath(borderPen, path);
                    }
                }
            }
        }

        /// <summary>
        /// The fill covers the same inset rectangle the border outlines, and the border is drawn
        /// after it so it stays visible.
        /// </summary>
        private void DrawRectangle(Graphics bufferGraphic, Rectangle rectWithNoBorder, Pen borderPen)
        {
            if (FillColor != Color.Transparent)
            {
                using (SolidBrush fillBrush = new SolidBrush(FillColor))
                {
                    bufferGraphic.FillRectangle(fillBrush, rectWithNoBorder);
                }
            }
            DrawBorder(bufferGraphic, rectWithNoBorder, borderPen);
        }

        private void DrawBorder(Graphics bufferGraphic, Rectangle drawRect, Pen borderPen)
        {
            // Drawing the outline is skipped when BorderColor is transparent.
            if (BorderColor != Color.Transparent)
            {
                bufferGraphic.DrawRectangle(borderPen, drawRect);
            }
        }


        /// <summary>
        /// Square is set equal to Rectangle, so both names compare equal and draw the same figure.
        /// </summary>
        public enum GraphicTypes
        {
            Rectangle,
            RoundRectangle,
            Circle,
            Arrow,
            Line,
            Square = Rectangle,
        }

        /// <summary>
        /// Only read when GraphicType is Line; any value other than Horizontal gives a vertical
        /// line.
        /// </summary>
        public enum LineDirections
        {
            Horizontal,
            Vertical
        }
    }
}
