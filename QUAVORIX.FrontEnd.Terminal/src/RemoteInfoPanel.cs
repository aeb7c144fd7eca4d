/*
 * Draws a status panel into a frame buffer and hands it to its owner: a title strip, an optional
 * image that keeps its aspect ratio, and text that is drawn either as one block or split by tabs
 * into aligned columns. Paint builds cached title, image and text rectangles by cutting pieces off
 * the content area. Each setter that affects layout clears that cache through ResetVariables
 * before calling Refresh, so the next paint rebuilds it. Setting FunctionCode to the date/time
 * function starts a thread-pool timer that refreshes the panel whenever the clock's second
 * changes, and a lock keeps that background paint and a UI-thread paint from drawing into the
 * shared buffer at the same time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.SharedClasses;

namespace QUAVORIX.FrontEnd.Terminal
{
    /// <summary>
    /// Draws with G, FrameBuffer, Owner, Bounds and Refresh, none of which are declared in this
    /// class.
    /// </summary>
    public class RemoteInfoPanel : RemotePanel
    {
        #region members
        /// <summary>
        /// An empty title counts as no title in Paint, so no title strip is laid out.
        /// </summary>
        private String _title = "";
        /// <summary>
        /// ScaleXY replaces both fonts with scaled copies, so these 8-point defaults only hold
        /// until the first scaling.
        /// </summary>
        private Font _titleFont = new Font("Microsoft Sans Serif", 8);
        private Font _font = new Font("Microsoft Sans Serif", 8);
        private Color _titleBackColor = Color.Transparent;
        private Color _titleForeColor = SystemColors.ControlText;
        private InfoPanelTitlePositions _titlePosition;
        private Image _image = null;
        /// <summary>
        /// Holds the array passed to InfoText by reference: one entry per line in block mode, or
        /// one row per entry in column mode.
        /// </summary>
        private String[] _infoText = null;
        private InfoPanelImagePositions _imagePosition = InfoPanelImagePositions.Left;
        private TextVerticalAlign _textVerticalAlign = TextVerticalAlign.Center;
        private TextHorizontalAlign _textHorizontalAlign;
        /// <summary>
        /// One alignment per column, left to right; when the list is empty, DrawText draws the
        /// joined text as a single block.
        /// </summary>
        private List<TextHorizontalAlign> columnDefinitions = new List<TextHorizontalAlign>();

        //Variablen die vom Designer nicht gesetzt werden können
        public int PanelID;
        /// <summary>
        /// Backing value for FunctionCode; only the property setter starts or stops the date/time
        /// timer.
        /// </summary>
        private int _functionCode;
        public int FunctionParameter;
        internal Image OriginalImage;

        //temporäre Variablen
        private RectangleF titleRect = new RectangleF(0, 0, 0, 0);
        /// <summary>
        /// A zero width or height in these cached rectangles means "not computed", and Paint
        /// rebuilds that rectangle on its next pass.
        /// </summary>
        private RectangleF imageRect = new RectangleF(0, 0, 0, 0);
        private RectangleF textRect = new RectangleF(0, 0, 0, 0);
        /// <summary>
        /// Not cached like the others: DoPaintBackground recomputes it on every paint from the
        /// current size.
        /// </summary>
        private Rectangle contentsRectangle = new Rectangle(0, 0, 0, 0);
        private readonly object bufferLock = new object();
        /// <summary>
        /// Set while a timer callback runs, so an overlapping callback, which
        /// System.Threading.Timer can start on another pool thread, returns at once.
        /// </summary>
        private Boolean insideTimer = false;
        /// <summary>
        /// Exists only while FunctionCode is the date/time function; it is disposed whenever the
        /// code changes.
        /// </summary>
        private System.Threading.Timer tmrDateTime;
        /// <summary>
        /// Holds the time of the last refresh; only its Second part is compared, and MinValue makes
        /// the first tick compare against second 0.
        /// </summary>
        private DateTime lastTimerCheck = DateTime.MinValue;

        //localized texts
        public Translation[] Translations = null;
        #endregion

        #region eventhandlers
        protected override void OnResize()
        {
            // The cache must be cleared before painting, otherwise Paint would reuse rectangles
            // computed for the old size.
            ResetVariables();
            Paint();
            base.OnResize();
        }
        #endregion

        #region properties

        public String Title
        {
            get { return _title; }
            set
            {
                // Only Refresh is called here, not ResetVariables, so a cached Left or Right title
                // rectangle keeps the width measured for the earlier text until something clears
                // the cache.
                if (value != _title)
                {
                    _title = value;
                    Refresh();
                }
            }
        }

        public InfoPanelTitlePositions TitlePosition
        {
            get { return _titlePosition; }
            set
            {
                if (value != _titlePosition)
                {
                    _titlePosition = value;
                    ResetVariables();
                    Refresh();
                }
            }
        }

        public Font TitleFont
        {
            get { return _titleFont; }
            set
            {
                // Fonts compare by reference, so assigning a new Font with identical settings
                // still resets the layout and refreshes.
                if (value != _titleFont)
                {
                    _titleFont = value;
                    ResetVariables();
                    Refresh();
                }
            }
        }

        public Font Font
        {
            get { return _font; }
            set
            {
                if (value != _font)
                {
                    _font = value;
                    ResetVariables();
                    Refresh();
                }
            }
        }

        public Color TitleBackColor
        {
            get { return _titleBackColor; }
            set
            {
                // Colors do not change geometry, so the cached rectangles are kept and only a
                // repaint is requested.
                if (value != _titleBackColor)
                {
                    _titleBackColor = value;
                    Refresh();
                }
            }
        }

        public Color TitleForeColor
        {
            get { return _titleForeColor; }
            set
            {
                if (value != _titleForeColor)
                {
                    _titleForeColor = value;
                    Refresh();
                }
            }
        }

        public Image Image
        {
            get { return _image; }
            set
            {
                if (value != _image)
                {
                    _image = value;
                    ResetVariables();
                    Refresh();
                }
            }
        }

        public InfoPanelImagePositions ImagePosition
        {
            get { return _imagePosition; }
            set
            {
                if (value != _imagePosition)
                {
                    _imagePosition = value;
                    ResetVariables();
                    Refresh();
                }
            }
        }

        public String[] InfoText
        {
            // Replaces null entries with empty strings in place; because the setter stores the
            // caller's array without copying, the caller's array changes too. DrawText's tab split
            // depends on entries being non-null.
            get
            {
                if (_infoText != null)
                {
                    for (int i = 0; i < _infoText.Length; i++)
                        if (_infoText[i] == null)
                            _infoText[i] = "";
                }
                return _infoText;
            }
            set
            {
                // The comparison is by reference: changing elements of the same array and
                // assigning it again does not refresh.
                if (value != _infoText)
                {
                    _infoText = value;
                    Refresh();
                }
            }
        }

        private String[] DisplayText
        {
            get
            {
                // In date/time mode, each read builds a new one-line array from DateTime.Now in
                // the current culture's default format, and InfoText is ignored.
                if (FunctionCode == (int)InfoPanelFunctions.DateTime)
                    return new string[] { DateTime.Now.ToString() };
                else
                    return InfoText;
            }
        }
        #region overrides
        /// <summary>
        /// This hides the base property, so only assignments through a RemoteInfoPanel reference
        /// reach this setter; it has no equality check, so every assignment refreshes.
        /// </summary>
        public new Color ForeColor
        {
            get { return base.ForeColor; }
            set
            {
                base.ForeColor = value;
                Refresh();
            }
        }
        #endregion

        public TextVerticalAlign TextVerticalAlign
        {
            get { return _textVerticalAlign; }
            set
            {
                if (_textVerticalAlign != value)
                {
                    _textVerticalAlign = value;
                    ResetVariables();
                    Refresh();
                }
            }
        }

        public TextHorizontalAlign TextHorizontalAlign
        {
            get { return _textHorizontalAlign; }
            set
            {
                if (_textHorizontalAlign != value)
                {
                    _textHorizontalAlign = value;
                    ResetVariables();
                    Refresh();
                }
            }
        }

        /// <summary>
        /// All three are cleared together because image layout subtracts its slice from textRect;
        /// clearing imageRect alone would shrink the text area a second time on the next paint.
        /// </summary>
        public void ResetVariables()
        {
            titleRect = new RectangleF(0, 0, 0, 0);
            imageRect = new RectangleF(0, 0, 0, 0);
            textRect = new RectangleF(0, 0, 0, 0);
        }
        #endregion

        ~RemoteInfoPanel()
        {
            // Stops the timer when the panel is finalized, so its callbacks end with the panel.
            if (tmrDateTime != null)
            {
                tmrDateTime.Dispose();
                tmrDateTime = null;
            }
        }

        public int FunctionCode
        {
            get { return _functionCode; }
            set
            {
                if (value != _functionCode)
                {
                    // The old timer is disposed before the code changes, so switching away from
                    // date/time stops the updates.
                    if (tmrDateTime != null)
                    {
                        tmrDateTime.Dispose();
                        tmrDateTime = null;
                    }
                    _functionCode = value;
                    if (value == Convert.ToInt32(InfoPanelFunctions.DateTime))
                    {
                        // The flags are reset so the new timer's first tick is not blocked by the
                        // state of an earlier timer.
                        insideTimer = false;
                        lastTimerCheck = DateTime.MinValue;
                        // The first tick comes after 100 ms and then every 300 ms, so a change of
                        // second is seen within about 300 ms.
                        tmrDateTime = new System.Threading.Timer(DateTimeTimer, null, 100, 300);
                    }
                }
            }
        }

        /// <summary>
        /// Column changes do not refresh; they take effect on the next Paint.
        /// </summary>
        public void ClearColumnDefinitions()
        {
            columnDefinitions.Clear();
        }

        public void AddColumnDefinition(TextHorizontalAlign align)
        {
            columnDefinitions.Add(align);
        }


        public override void Paint()
        {
            // When the panel is not visible in the form, nothing is drawn and the owner receives
            // no buffer.
            if (!VisibleInForm)
                return;
            DoPaintBackground();

            // The content area is one pixel smaller than the panel, so a panel 1 pixel or less in
            // either dimension exits here, after the background but before the owner is updated.
            if (contentsRectangle.Width == 0 || contentsRectangle.Height == 0)
                return;

            // Lock guard so a timer-thread Refresh and a UI-thread paint do not draw into the
            // shared buffer at the same time; the finally block always releases it, even when
            // drawing throws.
            Monitor.Enter(bufferLock);
            Graphics g = null;
            try
            {
                // This Graphics is disposed in the finally block, even if drawing throws.
                g = G;
                Rectangle workingRect = new Rectangle(0, 0, Width, Height);

                #region calculate text rectangle if necessary
                // Text starts with the whole content area; the title and then the image cut their
                // pieces from it.
                if (textRect.Width == 0 || textRect.Height == 0)
                    textRect = new RectangleF(contentsRectangle.Location, contentsRectangle.Size);
                #endregion

                #region calculate positions of title & text

                // With position None or an empty title, this whole block is skipped and textRect
                // keeps its current area.
                if ((TitlePosition != InfoPanelTitlePositions.None) && (Title != null) && (Title != ""))
                {

                    if (titleRect.Width == 0 || titleRect.Height == 0)
                    {
                        // titleHeight is at least the height of one measured sample line, and it
                        // grows when the title itself measures taller, for example when it
                        // contains line breaks.
                        SizeF sampleTitleSize = g.MeasureString("IOql", TitleFont);
                        float titleHeight = sampleTitleSize.Height;
                        SizeF titleSize = g.MeasureString(Title, TitleFont);
                        if (titleSize.Height > titleHeight)
                            titleHeight = titleSize.Height;
                        switch (TitlePosition)
                        {
                            case InfoPanelTitlePositions.Top:
                                // Example: content 0,0,199,99 with titleHeight 13 gives title
                                // 0,0,199,13 and text 0,13,199,86.
                                titleRect = new RectangleF(contentsRectangle.Left, contentsRectangle.Top, contentsRectangle.Width, titleHeight);
                                textRect = new RectangleF(contentsRectangle.Left, titleRect.Bottom, contentsRectangle.Width, contentsRectangle.Height - titleHeight);
                                break;
                            case InfoPanelTitlePositions.Bottom:
                                // The title is anchored to the bottom edge, and the text keeps the
                                // top part of the content area.
                                titleRect = new RectangleF(contentsRectangle.Left, contentsRectangle.Bottom - titleHeight, contentsRectangle.Width, titleSize.Height);
                                textRect = new RectangleF(contentsRectangle.Left, contentsRectangle.Top, contentsRectangle.Width, contentsRectangle.Height - titleHeight);
                                break;
                            case InfoPanelTitlePositions.Left:
                                // Left and Right titles are only as wide as their measured text
                                // and are centered vertically; with content height 99 and
                                // titleHeight 13, the title's top is 43.
                                titleRect = new RectangleF(contentsRectangle.Left, contentsRectangle.Top + (contentsRectangle.Height - titleHeight) / 2, titleSize.Width, titleSize.Height);
                                textRect = new RectangleF(contentsRectangle.Left + titleRect.Width, contentsRectangle.Top, contentsRectangle.Width - titleRect.Width, contentsRectangle.Height);
                                break;
                            case InfoPanelTitlePositions.Right:
                                titleRect = new RectangleF(contentsRectangle.Right - titleSize.Width, contentsRectangle.Top + (contentsRectangle.Height - titleHeight) / 2, titleSize.Width, titleSize.Height);
                                textRect = new RectangleF(contentsRectangle.Left, contentsRectangle.Top, contentsRectangle.Width - titleRect.Width, contentsRectangle.Height);
                                break;
                        }
                    }
                    if (titleRect.Width > 0 && titleRect.Height > 0)
                    {
                        // Transparent skips the fill, so the panel background shows behind the
                        // title.
                        if (TitleBackColor != Color.Transparent)
                            using (SolidBrush titleBackBrush = new SolidBrush(TitleBackColor))
                                g.FillRectangle(titleBackBrush, titleRect);

                        using (StringFormat sf = new StringFormat())
                        using (SolidBrush titleForeBrush = new SolidBrush(TitleForeColor))
                        {
                            sf.Alignment = StringAlignment.Center;
                            sf.LineAlignment = StringAlignment.Center;
                            g.DrawString(Title, TitleFont, titleForeBrush, titleRect, sf);
                        }
                    }
                }
                #endregion

                #region draw image if any
                if (Image != null)
                {
                    #region calculate image rectangle if necessary
                    if (imageRect.Width == 0 || imageRect.Height == 0)
                    {
                        RectangleF workingImageRect;
                        switch (ImagePosition)
                        {
                            case InfoPanelImagePositions.Top:

                                {
                                    // Top and Bottom take a strip whose height is the smaller of
                                    // the image's pixel height and 30% of the text height; text 86
                                    // high with a 64-pixel image gives 25.8, and the text shrinks
                                    // by the same amount.
                                    float height = Math.Min(Image.Height, textRect.Height * .3f);
                                    workingImageRect = new RectangleF(textRect.X, textRect.Y, textRect.Width, height);
                                    textRect.Y += height;
                                    textRect.Height -= height;
                                    break;
                                }
                            case InfoPanelImagePositions.Bottom:
                                {
                                    float height = Math.Min(Image.Height, textRect.Height * .3f);
                                    workingImageRect = new RectangleF(textRect.X, textRect.Bottom - height, textRect.Width, height);
                                    textRect.Height -= height;
                                    break;
                                }
                            case InfoPanelImagePositions.Left:
                                {
                                    // Left and Right work the same way on width: a 199-wide text
                                    // area with a 100-pixel-wide image gives min(100, 59.7) =
                                    // 59.7.
                                    float width = Math.Min(Image.Width, textRect.Width * .3f);
                                    workingImageRect = new RectangleF(textRect.X, textRect.Y, width, textRect.Height);
                                    textRect.X += width;
                                    textRect.Width -= width;
                                    break;
                                }
                            case InfoPanelImagePositions.Right:
                                {
                                    float width = Math.Min(Image.Width, textRect.Width * .3f);
                                    workingImageRect = new RectangleF(textRect.Right - width, textRect.Y, width, textRect.Height);
                                    textRect.Width -= width;
                                    break;
                                }
                            case InfoPanelImagePositions.Center:
                                {
                                    // Center overlays the text area without reducing textRect, so
                                    // the text is drawn on top of the image.
                                    workingImageRect = new RectangleF(textRect.X, textRect.Y, textRect.Width, textRect.Height);
                                    break;
                                }
                            default:
                                {
                                    workingImageRect = new RectangleF(0, 0, textRect.Width, textRect.Height);
                                    break;
                                }
                        }

                        //calculate Image size
                        float scaleFactor = (float)workingImageRect.Width / Image.Width;
                        // Taking the smaller ratio keeps the aspect ratio: a 59.7×86 area with a
                        // 100×50 image gives min(0.597, 1.72) = 0.597, so the image is drawn
                        // 59.7×29.85.
                        scaleFactor = Math.Min(scaleFactor, (float)workingImageRect.Height / Image.Height);
                        imageRect = new RectangleF(workingImageRect.X, workingImageRect.Y, workingImageRect.Width, workingImageRect.Height);
                        // Horizontal slack is handled by position: Left gives it back to the text,
                        // Right pushes the image flush right, and Top and Bottom center the image.
                        // Center leaves the image at the left of its area.
                        if (Image.Width * scaleFactor < workingImageRect.Width)
                        {
                            float emptyWidth = workingImageRect.Width - Image.Width * scaleFactor;
                            imageRect.Width -= emptyWidth;
                            switch (ImagePosition)
                            {
                                case InfoPanelImagePositions.Left:
                                    textRect.X -= emptyWidth;
                                    textRect.Width += emptyWidth;
                                    break;
                                case InfoPanelImagePositions.Right:
                                    imageRect.X += emptyWidth;
                                    break;
                                case InfoPanelImagePositions.Top:
                                case InfoPanelImagePositions.Bottom:
                                    imageRect.X += emptyWidth / 2;
                                    break;
                            }
                        }
                        // Vertical slack is always split evenly: in the 59.7×86 example, 56.15 is
                        // left over and the image moves down by 28.075.
                        if (Image.Height * scaleFactor < workingImageRect.Height)
                        {
                            float emptyHeight = workingImageRect.Height - Image.Height * scaleFactor;
                            imageRect.Height -= emptyHeight;
                            imageRect.Y += emptyHeight / 2;
                        }
                    }
                    #endregion
                    RectangleF origImageRect = new RectangleF(0, 0, Image.Width, Image.Height);
                    // The whole source image, in pixels, is scaled into imageRect.
                    g.DrawImage(Image, imageRect, origImageRect, GraphicsUnit.Pixel);
                }

                if (textRect.Width > 0 && textRect.Height > 0)
                {
                    StringFormat sf = new StringFormat();

                    #region check text orientation
                    // Any vertical value other than Top or Bottom centers the text, and any
                    // horizontal value other than Left or Center aligns it right (Far).
                    if (TextVerticalAlign == TextVerticalAlign.Top)
                        sf.LineAlignment = StringAlignment.Near;
                    else if (TextVerticalAlign == TextVerticalAlign.Bottom)
                        sf.LineAlignment = StringAlignment.Far;
                    else
                        sf.LineAlignment = StringAlignment.Center;

                    if (TextHorizontalAlign == TextHorizontalAlign.Left)
                        sf.Alignment = StringAlignment.Near;
                    else if (TextHorizontalAlign == TextHorizontalAlign.Center)
                        sf.Alignment = StringAlignment.Center;
                    else
                        sf.Alignment = StringAlignment.Far;
                    #endregion

                    #region draw text itself

                    String drawText;
                    // Entries are joined with "\n", so in block mode each entry is drawn on its
                    // own line.
                    if (DisplayText == null)
                        drawText = "";
                    else
                        drawText = String.Join("\n", DisplayText);
                    // Paint ignores the returned area.
                    DrawText(g, drawText, textRect, sf);
                    sf.Dispose();
                    #endregion
                }
                #endregion
                // The finished buffer goes to the owner at the panel's location; this is skipped
                // if drawing throws.
                Owner.PaintControl(Bounds.Location, FrameBuffer);
            }
            finally
            {
                if (g != null)
                    g.Dispose();
                // The lock is released only after the Graphics is disposed, so no drawing can
                // overlap another paint.
                Monitor.Exit(bufferLock);
            }
        }

        /// <summary>
        /// Draws the text as one block when no columns are defined; otherwise each DisplayText
        /// entry becomes one row, split into columns at tab characters.
        /// </summary>
        private RectangleF DrawText(Graphics g, String text, RectangleF mainRect, StringFormat sf)
        {
            RectangleF usedArea = mainRect;
            if (columnDefinitions.Count == 0 && text != null)
            {
                using (SolidBrush textBrush = new SolidBrush(ForeColor))
                    g.DrawString(text, Font, textBrush, mainRect, sf);
            }
            else if (columnDefinitions.Count != 0 && DisplayText != null && DisplayText.Length > 0)
            {
                // Columns share the width equally: 180 wide with 3 columns gives 60 each.
                float columnWidth = mainRect.Width / columnDefinitions.Count;
                float top = mainRect.Top;
                // Rows stack downward from mainRect.Top; this loop does not check them against the
                // rectangle's bottom.
                for (int i = 0; i < DisplayText.Length; i++)
                {
                    String workingText = DisplayText[i];
                    float lineHeight = 0;
                    for (int d = 0; d < columnDefinitions.Count; d++)
                    {
                        String drawText;
                        // The last column takes all remaining text, including further tabs:
                        // "A\tB\tC\tD" in 3 columns gives "A", "B" and "C\tD".
                        if (d == columnDefinitions.Count - 1)
                            drawText = workingText;
                        else
                        {
                            int tbIndex = workingText.IndexOf('\t');
                            // A tab at index 0 separates an empty field; without a tab this column
                            // gets the whole remaining text and later columns get empty strings.
                            if (tbIndex >= 0)
                            {
                                drawText = workingText.Substring(0, tbIndex);
                                workingText = workingText.Substring(tbIndex + 1);
                            }
                            else
                            {
                                drawText = workingText;
                                workingText = "";
                            }
                        }
                        // The column's alignment replaces the panel's horizontal alignment and
                        // stays set on sf after this method returns; the vertical alignment is
                        // kept.
                        switch (columnDefinitions[d])
                        {
                            case TextHorizontalAlign.Left:
                                sf.Alignment = StringAlignment.Near;
                                break;
                            case TextHorizontalAlign.Center:
                                sf.Alignment = StringAlignment.Center;
                                break;
                            case TextHorizontalAlign.Right:
                                sf.Alignment = StringAlignment.Far;
                                break;
                        }
                        // Measuring with the column width makes wrapped text report its full
                        // wrapped height.
                        SizeF textSize = g.MeasureString(drawText, Font, (int)columnWidth, sf);
                        lineHeight = Math.Max(lineHeight, textSize.Height);
                        // The height is the running maximum, so a field is as tall as the tallest
                        // column drawn so far in this row, but not as tall as columns still to
                        // come.
                        RectangleF fieldRect = new RectangleF(mainRect.X + columnWidth * d, top, columnWidth, lineHeight);
                        using (SolidBrush cellBrush = new SolidBrush(ForeColor))
                            g.DrawString(drawText, Font, cellBrush, fieldRect, sf);
                    }
                    // The next row starts below the tallest field of this row.
                    top += lineHeight;
                }
                usedArea = new RectangleF(mainRect.X, mainRect.Y, mainRect.Width, top);
            }
            return usedArea;
        }
        #region interface Implementations
        #region IScalableControl
        public void ScaleXY(float xScaleFactor, float yScaleFactor, bool scalePosition)
        {
            // Size and position are truncated to whole pixels: a width of 101 scaled by 0.5
            // becomes 50.
            Width = (int)(Width * xScaleFactor);
            Height = (int)(Height * yScaleFactor);
            Left = (int)(Left * xScaleFactor);
            Top = (int)(Top * yScaleFactor);
            // Both fonts scale by the vertical factor only, so 8 pt with a factor of 1.5 becomes
            // 12 pt; the font setters reset the layout and refresh.
            Font = new Font(Font.FontFamily, Font.Size * yScaleFactor, Font.Style);
            if (TitleFont != null)
                TitleFont = new Font(TitleFont.FontFamily, TitleFont.Size * yScaleFactor, TitleFont.Style);
            // Clears any rectangles computed during the refreshes above, so the next paint uses
            // the new size and fonts.
            ResetVariables();
        }
        #endregion
        #endregion

        private void DateTimeTimer(object o)
        {
            // Runs on a pool thread; if an earlier tick is still running, this tick is skipped
            // instead of waiting.
            if (insideTimer)
                return;
            insideTimer = true;
            try
            {
                // Only the Second part is compared; with 300 ms ticks, this refreshes about once
                // per second.
                if (DateTime.Now.Second != lastTimerCheck.Second)
                {
                    lastTimerCheck = DateTime.Now;
                    // Refresh runs on the timer thread; the lock in Paint keeps it apart from a
                    // UI-thread paint.
                    Refresh();
                }
            }
            finally
            {
                // Cleared in finally so an exception in Refresh does not block every later tick.
                insideTimer = false;
            }
        }
        #region painting

        protected void DoPaintBackground()
        {
            Rectangle clientRect = new Rectangle(0, 0, Width, Height);
            // The whole buffer is cleared to the owner's back color only when an owner is set.
            if (Owner != null)
            {
                Color backgroundColor = SystemColors.Control;
                backgroundColor = Owner.BackColor;
                using (Graphics g = G)
                    g.Clear(backgroundColor);
            }
            // The content area is one pixel smaller in each direction, so a 200×100 panel gives
            // 199×99, leaving the right column and bottom row in the owner's color.
            contentsRectangle = new Rectangle(clientRect.Left, clientRect.Top,
                clientRect.Width - 1, clientRect.Height - 1);
            // Paint calls this first, so it also refreshes contentsRectangle before any layout is
            // computed.
            using (SolidBrush backBrush = new SolidBrush(BackColor))
            using (Graphics g = G)
                g.FillRectangle(backBrush, contentsRectangle);
        }

        #endregion

        #region ILanguageSupport Members
        //Diese Methode dient nur Kompatibilität mit den POS-Dialogen
        public void Translate(int languageId)
        {
            // Translate Control
            if (Translations != null)
                foreach (Translation translation in Translations)
                    if (translation.LanguageID == languageId || translation.LanguageID == 0)
                        translation.SetTranslation(this);
                    else if (translation.LanguageID > languageId)
                        break;
        }
        #endregion
    }
}
