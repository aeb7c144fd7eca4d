/*
 * Draws a custom push button itself. On the first paint after an appearance change it builds three
 * bitmaps of the button's size: a normal, a pressed and a disabled look. Later paints only copy
 * the one that matches Enabled and Pushed. Each bitmap starts as a slice of the nearest ancestor's
 * background image or colour, then receives the shape for the chosen fill mode, with an optional
 * shadow, the borders, the image and the caption. Appearance setters, resizes, moves and skin
 * changes call SetInvalidate, which drops the normal bitmap and so forces all three to be rebuilt.
 * An optional skin overrides single appearance values through the Skinned properties unless
 * SkipSkinElement masks them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Forms;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using System.Collections.Generic;
using QUAVORIX.GraphicsHelper;
using System.Linq;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.UserInterface.Controls
{
    /// <summary>
    /// Derives from ButtonBase but takes over all drawing, and supplies DialogResult, NotifyDefault
    /// and PerformClick itself so a form can use it as its accept or cancel button through
    /// IButtonControl.
    /// </summary>
    public class PosButton2 : ButtonBase, IMoveableControl, ICopyAndPasteControl, IPosButton, IButtonControl
    {
        /// <summary>
        /// One caption for one language; Translate chooses the entry whose LanguageID matches and
        /// treats LanguageID 0 as the fallback.
        /// </summary>
        public class Translation
        {
            public int LanguageID;
            public string Text;

            public Translation(int languageID, string text)
            {
                LanguageID = languageID;
                Text = text;
            }            
        }

        /// <summary>
        /// Records every handler added through the Click event declared below, so ClearClickEvents
        /// can detach them all; handlers attached through a ButtonBase or Control reference go
        /// straight to the base event, are not recorded and are not cleared.
        /// </summary>
        private readonly List<EventHandler> clickEvents = new List<EventHandler>();
        private bool _doubleClickToClick = true;
        /// <summary>
        /// When DoubleClickToClick is on, a double click is raised as a Click instead of a
        /// DoubleClick. The call goes to base.OnClick directly, so this class's OnClick override,
        /// which copies DialogResult to the form and notifies accessibility clients, does not run
        /// for that click.
        /// </summary>
        protected override void OnDoubleClick(System.EventArgs e)
        {
            if (DoubleClickToClick)
                base.OnClick(e);
            else
                base.OnDoubleClick(e);
        }

        public bool DoubleClickToClick
        {
            get { return _doubleClickToClick; }
            set { _doubleClickToClick = value; }
        }

        /// <summary>
        /// Hides the inherited Click event: each handler is forwarded to base.Click and also
        /// recorded. Adding the same handler twice records it twice, and List.Remove drops only one
        /// record, which matches the multicast delegate removing one copy per removal.
        /// </summary>
        public event EventHandler Click
        {
            add
            {
                this.clickEvents.Add(value);
                base.Click += value;
            }
            remove
            {
                base.Click -= value;
                this.clickEvents.Remove(value);
            }
        }
        /// <summary>
        /// Detaches every recorded handler from base.Click, once per record, then forgets them, so
        /// a handler added twice is removed twice and none is left behind.
        /// </summary>
        public void ClearClickEvents()
        {
            foreach (var evt in clickEvents)            
                base.Click -= evt;

            clickEvents.Clear();
        }
        /// <summary>
        /// Pixel offset of the drop shadow; the shape is shrunk by it and then shifted up-left by
        /// it so the shadow shows along the bottom and right.
        /// </summary>
        public int ShadowBorderDepth { get; set; } = 7;

        public int KeyID;
        public int KeyPlaceholderID;
        public int FunctionCode;
        public int FunctionParameter;
        public int SecondaryFunctionParameter;
        public Translation[] Translations;
        public string ArticleCode;
        public int AccessLevel;
        private bool _drawShadow;
        private bool _drawInvalid;
        private bool _drawFocusRectangle;
        private bool clickable = true;
        /// <summary>
        /// IDs of reminder icons. While any exist, OnPaint shortens the text and image area by
        /// ImageDraw.ReminderImageHeight, and DrawImageReminder paints the icons over the copied
        /// buffer on every paint.
        /// </summary>
        private List<int> imageReminderImagesIDList = new List<int>();
        /// <summary>
        /// Static, so it is loaded once and shared by every instance; OnPaint draws it in the
        /// bottom-right corner when DisplaySkinCheckbox is set and the load returned a bitmap.
        /// </summary>
        private static Bitmap skinCheckBoxImage = ControlHelper.GetBitmap("skins-ok.png");
        /// <summary>
        /// Cached renders of the normal, pressed and disabled looks. OnPaint rebuilds all three
        /// whenever bufferMainImage is null, so clearing only that one, as SetInvalidate does,
        /// refreshes all of them.
        /// </summary>
        private Bitmap bufferMainImage, bufferPushedImage, bufferDisabledImage;
        /// <summary>
        /// When set, replaces Parent as the control whose background is copied under the button and
        /// as the start of the ancestor walk.
        /// </summary>
        private Control forcedParent;
        /// <summary>
        /// Held by OnPaint while it builds or copies the buffers and by InvertedColors while it
        /// swaps colours, so a swap never lands in the middle of a render.
        /// </summary>
        private object paintLock = new object();

        /// <summary>
        /// Turns on user painting, double buffering and painting only during WM_PAINT, so each
        /// frame comes from OnPaint as a whole.
        /// </summary>
        public PosButton2()
        {
            SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
            SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(System.Windows.Forms.ControlStyles.DoubleBuffer, true);
            MinimumSize = new System.Drawing.Size(30, 20);
        }
        private DialogResult _DialogResult;

        /// <summary>
        /// Floor for the width and height ModifyRectangle leaves after removing padding, so thick
        /// borders on a small button never give an empty or negative layout area.
        /// </summary>
        private const int MinButtonWidth = 5;
        private const int MinButtonHeight = 5;

        /// <summary>
        /// The setter silently ignores values that are not members of DialogResult and keeps the
        /// previous one.
        /// </summary>
        public DialogResult DialogResult
        {
            get
            {
                return this._DialogResult;
            }
            set
            {
                if (Enum.IsDefined(typeof(DialogResult), value))
                {
                    this._DialogResult = value;
                }
            }
        }

        /// <summary>
        /// Called by the form when it makes this its default button; IsDefault is written only when
        /// the value differs.
        /// </summary>
        public void NotifyDefault(bool value)
        {
            if (this.IsDefault != value)
            {
                this.IsDefault = value;
            }
        }

        /// <summary>
        /// Runs the click path only when CanSelect is true, so a hidden or disabled button ignores
        /// the call.
        /// </summary>
        public void PerformClick()
        {
            if (this.CanSelect)
            {
                this.OnClick(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Before the Click handlers run, a DialogResult other than None is copied to the
        /// containing form, which closes a modal form; when no form is found only the handlers run.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            if (this._DialogResult != DialogResult.None)
            {
                Form form = this.FindForm();
                if (form != null)
                {
                    form.DialogResult = this._DialogResult;
                }
            }
            this.AccessibilityNotifyClients(AccessibleEvents.StateChange, -1);
            this.AccessibilityNotifyClients(AccessibleEvents.NameChange, -1);
            base.OnClick(e);
        }

        /// <summary>
        /// Last value assigned through the hiding Visible property below.
        /// </summary>
        private bool buttonVisible = true;
        /// <summary>
        /// Hides Control.Visible: the getter returns the last value set here even when an ancestor
        /// is hidden and base.Visible would report false. Setting Visible through a Control
        /// reference does not update buttonVisible.
        /// </summary>
        public new bool Visible
        {
            get { return buttonVisible; }
            set
            {
                base.Visible = value;
                buttonVisible = value;
            }
        }

        /// <summary>
        /// Takes the first entry whose LanguageID equals languageID and stops there; otherwise the
        /// last LanguageID 0 entry seen becomes the caption. Example: entries (0,"A") and (2,"B")
        /// give "B" for language 2 and "A" for language 3. With a null array, or no match and no 0
        /// entry, Text stays unchanged; the Text setter rebuilds the buffers only when the caption
        /// actually changes.
        /// </summary>
        public void Translate(int languageID)
        {
            if (Translations != null)
            {
                string newCaption = null;
                foreach (Translation translation in Translations)
                {
                    if (translation.LanguageID == languageID)
                    {
                        newCaption = translation.Text;
                        break;
                    }
                    else if (translation.LanguageID == 0) // Secondary match with cultureId 0
                    {
                        newCaption = translation.Text;
                    }
                        
                }
                if (newCaption != null) 
                    this.Text = newCaption;
            }
        }
        /// <summary>
        /// Raised at the end of OnPaint, after the buffer, checkbox and reminder icons are drawn
        /// and after paintLock is released, so subscribers can draw on top without holding the
        /// lock.
        /// </summary>
        public event EventHandler<PaintEventArgs> AfterPaint;
        protected void DoAfterPaint(object sender,PaintEventArgs e)
        {
            AfterPaint?.Invoke(sender, e);
        }

        /// <summary>
        /// Raised only by the DrawPushed setter, and only when its value actually changes.
        /// </summary>
        public event ControlNotificationEvent OnDrawPushedChanged;
        protected void DrawPushedChanged(Control sender)
        {
            OnDrawPushedChanged?.Invoke(sender);
        }

        #region - Public props

        bool _drawBorders = true;
        int _borderWidth = 1;
        bool _drawTopBorder = true;
        bool _drawRightBorder = true;
        bool _drawBottomBorder = true;
        bool _drawLeftBorder = true;
        FillModes _buttonFillMode = FillModes.Radial;
        ImgPosition _imagePosition = ImgPosition.Center;
        float _imageTransparency = 1;
        int _radiusPercent = 20;
        bool _cornerRoundedTopLeft = true;
        bool _cornerRoundedTopRight = true;
        bool _cornerRoundedBottomRight = true;
        bool _cornerRoundedBottomLeft = true;
        /// <summary>
        /// Percent of the inner height given to the caption band when the image sits above or below
        /// it.
        /// </summary>
        byte _textArea = 35;
        QUAVORIX.Core.DataClasses.SizeMode _imageSizeMode = Core.DataClasses.SizeMode.Fit;
        
        /// <summary>
        /// When true, the whole outline is stroked (or four straight sides with a thick shadowed
        /// border); when false, only the sides whose DrawXxxBorder flag is set are drawn. Like most
        /// setters here it rebuilds the buffers only on an actual change.
        /// </summary>
        [Category("Appearance"), DefaultValue(true)]
        public bool DrawBorders
        {
            get
            {
                return this._drawBorders;
            }
            set
            {
                if (this._drawBorders != value)
                {
                    this._drawBorders = value;
                    this.SetInvalidate();
                }
            }
        }
        /// <summary>
        /// Besides the pen width, it is the padding GetRectangleWithBorders removes before laying
        /// out image and text, and straight side lines are inset by BorderWidth / 2 in integer
        /// division.
        /// </summary>
        [Category("Appearance"), DefaultValue(1)]
        public int BorderWidth
        {
            get
            {
                return this._borderWidth;
            }
            set
            {
                if (this._borderWidth != value)
                {
                    this._borderWidth = value;
                    this.SetInvalidate();
                }
            }
        }

        /// <summary>
        /// This and the other three side flags are drawn only when SkinnedDrawBorders is false, and
        /// they count as layout padding only when the unskinned DrawBorders is false.
        /// </summary>
        [Category("Appearance"), DefaultValue(true)]
        public bool DrawTopBorder
        {
            get
            {
                return this._drawTopBorder;
            }
            set
            {
                if (this._drawTopBorder != value)
                {
                    this._drawTopBorder = value;
                    this.SetInvalidate();
                }
            }
        }

        [Category("Appearance"), DefaultValue(true)]
        public bool DrawRightBorder
        {
            get
            {
                return this._drawRightBorder;
            }
            set
            {
                if (this._drawRightBorder != value)
                {
                    this._drawRightBorder = value;
                    this.SetInvalidate();
                }
            }
        }

        [Category("Appearance"), DefaultValue(true)]
        public bool DrawBottomBorder
        {
            get
            {
                return this._drawBottomBorder;
            }
            set
            {
                if (this._drawBottomBorder != value)
                {
                    this._drawBottomBorder = value;
                    this.SetInvalidate();
                }
            }

        }
        [Category("Appearance"), DefaultValue(true)]
        public bool DrawLeftBorder
        {
            get
            {
                return this._drawLeftBorder;
            }
            set
            {
                if (this._drawLeftBorder != value)
                {
                    this._drawLeftBorder = value;
                    this.SetInvalidate();
                }
            }

        }

        /// <summary>
        /// The getter reports false in Flat mode whatever was stored, so a flat button never
        /// reserves shadow space or shifts its reminder icons for one.
        /// </summary>
        [Category("Appearance"), DefaultValue(false)]
        public bool DrawShadow
        {
            get
            {
                return this._drawShadow && this._buttonFillMode != FillModes.Flat;
            }
            set
            {
                if (this._drawShadow != value)
                {
                    this._drawShadow = value;
                    this.SetInvalidate();
                }
            }
        }

        /// <summary>
        /// Chooses the OnPaint branch that fills the shape; a skin's fill mode overrides it through
        /// SkinnedButtonFillMode.
        /// </summary>
        [Category("Appearance"), DefaultValue(FillModes.Radial)]
        public FillModes ButtonFillMode
        {
            get
            {
                return this._buttonFillMode;
            }
            set
            {
                if (this._buttonFillMode != value)
                {
                    this._buttonFillMode = value;
                    this.SetInvalidate();
                }
            }
        }

        /// <summary>
        /// Chooses how GetImageArea and GetTextArea split the inner area; only Top and Bottom
        /// reserve a caption band of TextAreaPercent.
        /// </summary>
        [Category("Appearance"), DefaultValue(ImgPosition.Center)]
        public ImgPosition ImagePosition
        {
            get
            {
                return this._imagePosition;
            }
            set
            {
                if (this._imagePosition != value)
                {
                    this._imagePosition = value;
                    this.SetInvalidate();
                }
            }
        }

        /// <summary>
        /// Written on every DrawTextImage call: Item1 is the clip region the image may occupy and
        /// Item2 the rectangle it is drawn into. Both keep the values from the last render built,
        /// the disabled one.
        /// </summary>
        public (Rectangle, Rectangle) ImageArea { get; private set; }
        /// <summary>
        /// Rectangle the caption was centred in during the last render.
        /// </summary>
        public Rectangle TextArea { get; private set; }
        /// <summary>
        /// Unlike most setters, this one rebuilds the buffers even when the value is unchanged.
        /// </summary>
        [Category("Appearance"), DefaultValue(35)]
        public byte TextAreaPercent
        {
            get { return _textArea; }
            set
            {
                _textArea = value;
                SetInvalidate();
            }
        }

        /// <summary>
        /// Alpha multiplier for the image in the normal render: 1 draws it directly, and smaller
        /// values go through a ColorMatrix, so 0.5 draws it half opaque. The pressed and disabled
        /// renders use 0.4 regardless.
        /// </summary>
        [Category("Appearance"), DefaultValue(1f)]
        public float ImageTransparency
        {
            get
            {
                return this._imageTransparency;
            }
            set
            {
                if (this._imageTransparency != value)
                {
                    this._imageTransparency = value;
                    this.SetInvalidate();
                }
            }
        }

        /// <summary>
        /// Corner radius as a percentage of the shape's height, not its width. Example: a
        /// 43-pixel-high shape at 20 percent gets radius 8 in the outline path, where the division
        /// is done on integers, and 8.6 in the straight side borders; any result below 1 becomes 1.
        /// </summary>
        [Category("Appearance"), DefaultValue(20)]
        public int RadiusPercent
        {
            get
            {
                return this._radiusPercent;
            }
            set
            {
                if (this._radiusPercent != value)
                {
                    this._radiusPercent = value;
                    this.SetInvalidate();
                }
            }
        }
        /// <summary>
        /// Rounds this corner of the outline except in Flat and ImageOnly modes, which always draw
        /// square corners; the straight side borders are still shortened for it in every mode.
        /// </summary>
        [Category("Appearance"), DefaultValue(true)]
        public bool CornerRoundedTopLeft
        {
            get
            {
                return this._cornerRoundedTopLeft;
            }
            set
            {
                if (this._cornerRoundedTopLeft != value)
                {
                    this._cornerRoundedTopLeft = value;
                    this.SetInvalidate();
                }
            }
        }
        [Category("Appearance"), DefaultValue(true)]
        public bool CornerRoundedTopRight
        {
            get
            {
                return this._cornerRoundedTopRight;
            }
            set
            {
                if (this._cornerRoundedTopRight != value)
                {
                    this._cornerRoundedTopRight = value;
                    this.SetInvalidate();
                }
            }
        }
        [Category("Appearance"), DefaultValue(true)]
        public bool CornerRoundedBottomRight
        {
            get
            {
                return this._cornerRoundedBottomRight;
            }
            set
            {
                if (this._cornerRoundedBottomRight != value)
                {
                    this._cornerRoundedBottomRight = value;
                    this.SetInvalidate();
                }
            }
        }
        [Category("Appearance"), DefaultValue(true)]
        public bool CornerRoundedBottomLeft
        {
            get
            {
                return this._cornerRoundedBottomLeft;
            }
            set
            {
                if (this._cornerRoundedBottomLeft != value)
                {
                    this._cornerRoundedBottomLeft = value;
                    this.SetInvalidate();
                }
            }
        }

        /// <summary>
        /// Paints the face WhiteSmoke instead of the back colour and crosses the inner area with
        /// two red diagonals in all three renders.
        /// </summary>
        public bool DrawInvalid
        {
            get
            {
                return _drawInvalid;
            }
            set
            {
                if (_drawInvalid != value)
                {
                    _drawInvalid = value;
                    this.SetInvalidate();
                }
            }
        }

        /// <summary>
        /// Goes through the hiding Visible property so buttonVisible stays in step with
        /// base.Visible.
        /// </summary>
        public void SetVisible(bool visible)
        {
            this.Visible = visible;
        }

        /// <summary>
        /// Adds a dashed lime frame around the whole control, drawn into the normal render only, so
        /// it disappears while the button shows pressed or disabled.
        /// </summary>
        public bool DrawFocusRectangle
        {
            get
            {
                return _drawFocusRectangle;
            }
            set
            {
                if (_drawFocusRectangle != value)
                {
                    _drawFocusRectangle = value;
                    SetInvalidate();
                }
            }
        }

        /// <summary>
        /// Assigning it rebuilds the buffers even when the value is the same, because the
        /// background source may change.
        /// </summary>
        public Control ForcedParent
        {
            get
            {
                return forcedParent;
            }
            set
            {
                forcedParent = value;
                this.SetInvalidate();
            }
        }

        /// <summary>
        /// Used by GetImageSize for the Top and Bottom layouts only; the other positions size the
        /// image with ImageHelper.ResizeImageForArea.
        /// </summary>
        [Category("Appearance"), DefaultValue(Core.DataClasses.SizeMode.Fit)]
        public Core.DataClasses.SizeMode ImageSizeMode {
            get { return _imageSizeMode; } 
            set { 
                _imageSizeMode = value;
                SetInvalidate();
            }
        }

        /// <summary>
        /// ForcedParent when set, else the real parent; null until the button is placed, which
        /// OnPaint checks before copying any background.
        /// </summary>
        Control GetParent()
        {
            return forcedParent ?? this.Parent;
        }

        /// <summary>
        /// Walks up from GetParent() while the colour is Transparent and returns the first opaque
        /// one; if the chain ends first, the last Transparent colour found is returned. OnPaint
        /// calls it only when GetParent() is not null.
        /// </summary>
        Color GetParentColor()
        {
            var parent = GetParent();
            var parentColor = parent.BackColor;
            while (parent != null && parentColor == Color.Transparent)
            {
                parent = parent.Parent;
                if (parent != null)
                    parentColor = parent.BackColor;
            }
            return parentColor;
        }

        /// <summary>
        /// Walks up until an ancestor has a background image or an opaque colour, and returns that
        /// image, or null when the colour came first. deltaX and deltaY add up the Left and Top of
        /// each control passed, giving GetParent()'s offset inside the image owner. Example: a
        /// transparent panel at (40,60) on a form with an image gives delta (40,60); a button at
        /// (10,5) in it reads the image at (50,65).
        /// </summary>
        Image GetParentImage(out int deltaX, out int deltaY)
        {
            deltaX = 0;
            deltaY = 0;
            Control parent = GetParent();
            Image parentImage = parent.BackgroundImage;
            Color parentColor = parent.BackColor;
            while (parent != null && (parentImage == null && parentColor == Color.Transparent))
            {
                var child = parent;
                parent = parent.Parent;
                if (parent != null)
                {
                    deltaX += child.Left;
                    deltaY += child.Top;
                    parentImage = parent.BackgroundImage;
                    parentColor = parent.BackColor;
                }
            }

            return parentImage;
        }

        bool _drawPushed;
        /// <summary>
        /// Draws the button's pushed state.
        /// </summary>
        public bool DrawPushed
        {
            get
            {
                return _drawPushed;
            }
            set
            {
                if (value != _drawPushed)
                {
                    _drawPushed = value;
                    // Invalidate alone is enough here: the pressed render already exists and
                    // OnPaint only needs to copy the other buffer.
                    this.Invalidate();
                    DrawPushedChanged(this);
                }
            }
        }

        bool _pushed;
        /// <summary>
        /// True while the mouse holds the button down or while DrawPushed forces the pressed look;
        /// either way OnPaint copies the pressed render.
        /// </summary>
        public bool Pushed
        {
            get
            {
                return _pushed || _drawPushed;
            }
            private set
            {
                if (_pushed != value)
                {
                    _pushed = value;
                    this.Invalidate();
                }
            }
        }
       
        private Color _borderColor;

        [Browsable(false)]
        public object ObjectLink;

        /// <summary>
        /// When false, the mouse overrides below return at once: Pushed never changes, and the base
        /// handlers are skipped, so MouseDown, MouseUp, MouseEnter and MouseLeave are not raised.
        /// </summary>
        [Category("Appearance"), DefaultValue(true)]
        public bool Clickable {
            get { return clickable; }
            set {
                clickable = value;
            }
        }


        #endregion

        /// <summary>
        /// Drops only the normal render, since OnPaint tests that one alone and then rebuilds all
        /// three; Invalidate queues the repaint.
        /// </summary>
        public void SetInvalidate()
        {
            bufferMainImage?.Dispose();
            bufferMainImage = null;
            this.Invalidate();
        }

        /// <summary>
        /// Base handling runs first and MouseDown subscribers see the button before it turns
        /// pressed; setting Pushed then queues the repaint.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs mEvent)
        {
            if (!clickable)
                return;            
            base.OnMouseDown(mEvent);
            Pushed = true;
        }

        /// <summary>
        /// Pushed is cleared before base handling, so the released look is already queued when
        /// MouseUp subscribers run.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs mEvent)
        {
            if (!clickable)
                return;
            Pushed = false;
            base.OnMouseUp(mEvent);
        }

        /// <summary>
        /// Leaving while the button is held drops the pressed look, and coming back does not
        /// restore it, since OnMouseEnter also clears Pushed.
        /// </summary>
        protected override void OnMouseLeave(EventArgs eventargs)
        {
            if (!clickable)
                return;
            base.OnMouseLeave(eventargs);
            Pushed = false;
        }

        protected override void OnMouseEnter(EventArgs eventargs)
        {
            if (!clickable)
                return;
            base.OnMouseEnter(eventargs);
            Pushed = false;
        }
        #region - Paint

        /// <summary>
        /// Waits up to two seconds for paintLock; if InvertedColors or another paint holds it, this
        /// paint draws nothing. The try block starts only after TryEnter succeeds, so Monitor.Exit
        /// never runs without the lock. Only when bufferMainImage is null does the costly rebuild
        /// happen; otherwise a paint is one bitmap copy plus the checkbox and reminder icons.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pEvent)
        {            
            if (!System.Threading.Monitor.TryEnter(paintLock, 2000))
                return;            
            Graphics g = null;
            Graphics gP = null;
            Graphics gD = null;
            try
            {
                // Whole client area in control coordinates; each buffer and the background slice
                // have exactly this size.
                Rectangle buttonArea = new Rectangle(0, 0, Width, Height);
                if (bufferMainImage == null)
                {
                    // Background used when there is no parent; replaced by the ancestor colour
                    // when no ancestor image is found.
                    var parentColor = SystemColors.Control;
                    Bitmap imageBuffer = null;
                    if (GetParent() != null)
                    {
                        int deltaX, deltaY;
                        var image = GetParentImage(out deltaX, out deltaY);
                        // No image anywhere up the chain: the opaque colour is also painted
                        // straight onto the screen graphics, and parentColor later fills the three
                        // buffers.
                        if (image == null)
                        {
                            parentColor = GetParentColor();
                            using (SolidBrush sBrush = new SolidBrush(parentColor))
                                pEvent.Graphics.FillRectangle(sBrush, buttonArea);
                        }
                        else
                        {
                            // Prepare background image in the imageBuffer
                            imageBuffer = new Bitmap(buttonArea.Width, buttonArea.Height);
                            Graphics bufferGraphics = Graphics.FromImage(imageBuffer);

                            // Button position in the coordinate space of the ancestor whose image
                            // was found.
                            var buttonRectangle = new Rectangle(Left + deltaX, Top + deltaY, Width, Height);
                            // Copies directly only when the button lies wholly inside the image at
                            // native size. Example: a 100x80 image and a 50x30 button at (120,10)
                            // give Right 170, not below 100, so the image is tiled instead.
                            if (buttonRectangle.Right < image.Width && buttonRectangle.Bottom < image.Height)
                                bufferGraphics.DrawImage(image, new Rectangle(0, 0, imageBuffer.Width, imageBuffer.Height), buttonRectangle, GraphicsUnit.Pixel);
                            else // Must redraw the image on a virtual form
                            {
                                // The virtual bitmap is sized from GetParent(), widened to cover
                                // the button rectangle when the image was found further up the chain.
                                using (var vImageForm = new Bitmap(Math.Max(GetParent().ClientRectangle.Width, buttonRectangle.Right), Math.Max(GetParent().ClientRectangle.Height, buttonRectangle.Bottom)))
                                using (Graphics vGraphics = Graphics.FromImage(vImageForm))
                                {
                                    int x = 0, y = 0;
                                    // Tiles are laid out left to right. A new row starts once x
                                    // reaches the width, so the last tile in a row may be clipped
                                    // at the edge.
                                    while (x < vImageForm.Width && y < vImageForm.Height)
                                    {
                                        vGraphics.DrawImage(image, new Point(x, y));
                                        x += image.Width;
                                        if (x >= vImageForm.Width)
                                        {
                                            x = 0;
                                            y += image.Height;
                                        }
                                    }
                                    // Crops the button's rectangle out of the tiled bitmap into
                                    // imageBuffer, which matches the button's size.
                                    bufferGraphics.DrawImage(vImageForm, new Rectangle(0, 0, imageBuffer.Width, imageBuffer.Height), buttonRectangle, GraphicsUnit.Pixel);
                                }
                            }
                            bufferGraphics.Dispose();
                        }
                    }

                    // Each render starts as its own copy of the same background, so the shapes
                    // drawn next blend over the parent's look rather than over an empty bitmap.
                    bufferMainImage?.Dispose();
                    bufferMainImage = new Bitmap(buttonArea.Width, buttonArea.Height);
                    g = Graphics.FromImage(bufferMainImage);
                    if (imageBuffer != null)
                        g.DrawImage(imageBuffer, new Point(0, 0));
                    else
                    {
                        using (SolidBrush sBrush = new SolidBrush(parentColor))
                            g.FillRectangle(sBrush, buttonArea);
                    }


                    bufferPushedImage?.Dispose();
                    bufferPushedImage = new Bitmap(buttonArea.Width, buttonArea.Height);
                    gP = Graphics.FromImage(bufferPushedImage);
                    if (imageBuffer != null)
                        gP.DrawImage(imageBuffer, new Point(0, 0));
                    else
                    {
                        using (SolidBrush sBrush = new SolidBrush(parentColor))
                            gP.FillRectangle(sBrush, buttonArea);
                    }

                    bufferDisabledImage?.Dispose();
                    bufferDisabledImage = new Bitmap(buttonArea.Width, buttonArea.Height);
                    gD = Graphics.FromImage(bufferDisabledImage);
                    if (imageBuffer != null)
                        gD.DrawImage(imageBuffer, new Point(0, 0));
                    else
                    {
                        using (SolidBrush sBrush = new SolidBrush(parentColor))
                            gD.FillRectangle(sBrush, buttonArea);
                    }

                    // The background is now in all three renders, so the temporary slice is
                    // disposed.
                    if (imageBuffer != null)
                    {
                        imageBuffer.Dispose();
                        imageBuffer = null;
                    }

                    // Draw the rounded button
                    Rectangle rndButtonArea = ApplyShadowBorderIfPresent(buttonArea);
                    // Starts as the whole button; the branches that build a path replace it with
                    // the path's bounds, and text, image, red cross and overlays are placed within
                    // it.
                    Rectangle drawingAreaRectangle = new Rectangle(buttonArea.X, buttonArea.Y, buttonArea.Width, buttonArea.Height);
                    Color currentBackColor = DrawInvalid ? Color.WhiteSmoke : SkinnedBackColor;
                    // Linear, LinearAqua and Solid share one path: each render gets its own brush
                    // (back colour for normal, gold for pressed, gray for disabled) over the same
                    // outline. The gradients run diagonally across the whole button, from a
                    // ColorsHelper blend of white and the colour to the pure colour.
                    if (SkinnedButtonFillMode == FillModes.Linear || SkinnedButtonFillMode == FillModes.LinearAqua || SkinnedButtonFillMode == FillModes.Solid)
                    {
                        Color gradientEndColor1 = ColorsHelper.ConvertColor(Color.White, currentBackColor, 80);
                        Color gradientEndColor2 = currentBackColor;
                        Brush stdFillBrush, highlightFillBrush, disabledFillBrush;
                        if (SkinnedButtonFillMode == FillModes.Solid)
                        {
                            stdFillBrush =new SolidBrush(currentBackColor);
                            highlightFillBrush = new SolidBrush(Color.Gold);
                            disabledFillBrush = new SolidBrush(Color.Gray);
                        }
                        else
                        {
                            stdFillBrush = new LinearGradientBrush(buttonArea, gradientEndColor1, gradientEndColor2, LinearGradientMode.ForwardDiagonal);
                            gradientEndColor1 = ColorsHelper.ConvertColor(Color.White, Color.Gold, 80);
                            gradientEndColor2 = Color.Gold;
                            highlightFillBrush = new LinearGradientBrush(buttonArea, gradientEndColor1, gradientEndColor2, LinearGradientMode.ForwardDiagonal);
                            gradientEndColor1 = ColorsHelper.ConvertColor(Color.White, Color.Gray, 80);
                            gradientEndColor2 = Color.Gray;
                            disabledFillBrush = new LinearGradientBrush(buttonArea, gradientEndColor1, gradientEndColor2, LinearGradientMode.ForwardDiagonal);
                        }
                        using  (stdFillBrush)
                        using (highlightFillBrush)
                        using (disabledFillBrush)
                        using (GraphicsPath buttonPath = DrawRndRect(g, gP, gD, rndButtonArea, stdFillBrush, highlightFillBrush, disabledFillBrush, SkinnedButtonFillMode == FillModes.LinearAqua, out drawingAreaRectangle))
                        {
                            // Borders are stroked after the fill so they stay on top of it in each
                            // render.
                            SetBorder(g, buttonPath);
                            SetBorder(gP, buttonPath);
                            SetBorder(gD, buttonPath);
                        }
                    }
                    else if (SkinnedButtonFillMode == FillModes.Radial)
                    {
                        // Radial: the shadow and outline come first, then FillPaths fills the
                        // shape with an elliptical gradient in each render, and the bounds of the
                        // shifted outline become the layout area.
                        using (GraphicsPath buttonPath = CreateShadowAndPath(g, gP, gD, rndButtonArea))
                        {
                            FillPaths(g, gP, gD, buttonPath, rndButtonArea, currentBackColor);
                            SetBorder(g, buttonPath);
                            SetBorder(gP, buttonPath);
                            SetBorder(gD, buttonPath);
                            var drawingAreaF = buttonPath.GetBounds();
                            drawingAreaRectangle = new Rectangle((int)drawingAreaF.X, (int)drawingAreaF.Y, (int)drawingAreaF.Width, (int)drawingAreaF.Height);
                        }
                    }
                    else if (SkinnedButtonFillMode == FillModes.ImageOnly)
                    {
                        // ImageOnly leaves the normal render as bare background; only the pressed
                        // (gold) and disabled (gray) renders get a gradient rectangle, and borders
                        // are straight, one pixel inside the right and bottom edges.
                        Color gradientEndColor1 = ColorsHelper.ConvertColor(Color.White, Color.Gold, 80);
                        Color gradientEndColor2 = Color.Gold;
                        using (LinearGradientBrush gradientBrush = new LinearGradientBrush(buttonArea, gradientEndColor1, gradientEndColor2, LinearGradientMode.ForwardDiagonal))
                            gP.FillRectangle(gradientBrush, drawingAreaRectangle);

                        gradientEndColor1 = ColorsHelper.ConvertColor(Color.White, Color.Gray, 80);
                        gradientEndColor2 = Color.Gray;
                        using (LinearGradientBrush gradientBrush = new LinearGradientBrush(buttonArea, gradientEndColor1, gradientEndColor2, LinearGradientMode.ForwardDiagonal))
                            gD.FillRectangle(gradientBrush, drawingAreaRectangle);
                        var rectToDraw = new Rectangle(0, 0, buttonArea.Width - 1, buttonArea.Height - 1);
                        
                        SetBorders(g, rectToDraw);
                        SetBorders(gP, rectToDraw);
                        SetBorders(gD, rectToDraw);
                    }
                    else if(SkinnedButtonFillMode == FillModes.Flat)
                    {
                        // Flat: a solid back colour over the whole button with no path and no
                        // shadow, and straight borders around the full area.
                        using (var backgroundFillBrush = new SolidBrush(currentBackColor))
                        {
                            g.FillRectangle(backgroundFillBrush, buttonArea);
                            gP.FillRectangle(backgroundFillBrush, buttonArea);
                            gD.FillRectangle(backgroundFillBrush, buttonArea);
                        }
                        SetBorders(g, drawingAreaRectangle);
                        SetBorders(gP, drawingAreaRectangle);
                        SetBorders(gD, drawingAreaRectangle);
                    }

                    //Draw text&image
                    if (imageReminderImagesIDList.Count > 0)
                        drawingAreaRectangle.Height -= ImageDraw.ReminderImageHeight;

                    // The normal render uses the image's own transparency and the fore colour;
                    // pressed and disabled draw the image at 40 percent alpha, and disabled text
                    // in DimGray. When reminder icons exist, drawingAreaRectangle has just lost
                    // ImageDraw.ReminderImageHeight at the bottom, so text and image keep clear of
                    // them.
                    DrawTextImage(g, drawingAreaRectangle);
                    DrawTextImage(gP, drawingAreaRectangle, 0.4f, SkinnedForeColor);
                    DrawTextImage(gD, drawingAreaRectangle, 0.4f, Color.DimGray);
                    // Flat renders get no gold or gray fill, so pressed and disabled are marked by
                    // a half-opaque black layer (alpha 127) laid over their text and image.
                    if (SkinnedButtonFillMode == FillModes.Flat)
                    {                        
                        using (var flatShade = new SolidBrush(Color.FromArgb(127, Color.Black)))
                        {
                            gP.FillRectangle(flatShade, drawingAreaRectangle);
                            gD.FillRectangle(flatShade, drawingAreaRectangle);
                        }
                    }

                    if (DrawInvalid)
                    {
                        using (Pen penInvalid = new Pen(Color.Red, 2))
                        {
                            g.DrawLine(penInvalid, drawingAreaRectangle.Left, drawingAreaRectangle.Top, drawingAreaRectangle.Right, drawingAreaRectangle.Bottom);
                            g.DrawLine(penInvalid, drawingAreaRectangle.Right, drawingAreaRectangle.Top, drawingAreaRectangle.Left, drawingAreaRectangle.Bottom);
                            gP.DrawLine(penInvalid, drawingAreaRectangle.Left, drawingAreaRectangle.Top, drawingAreaRectangle.Right, drawingAreaRectangle.Bottom);
                            gP.DrawLine(penInvalid, drawingAreaRectangle.Right, drawingAreaRectangle.Top, drawingAreaRectangle.Left, drawingAreaRectangle.Bottom);
                            gD.DrawLine(penInvalid, drawingAreaRectangle.Left, drawingAreaRectangle.Top, drawingAreaRectangle.Right, drawingAreaRectangle.Bottom);
                            gD.DrawLine(penInvalid, drawingAreaRectangle.Right, drawingAreaRectangle.Top, drawingAreaRectangle.Left, drawingAreaRectangle.Bottom);
                        }
                    }

                    if (DrawFocusRectangle)
                    {
                        using (var penFocus = new Pen(Color.Lime, 2))
                        {
                            penFocus.DashStyle = DashStyle.DashDotDot;
                            Rectangle focusRectangle = new Rectangle(0, 0, Width - 1, Height - 1);
                            g.DrawRectangle(penFocus, focusRectangle);
                        }
                    }
                }

                // The buffer is chosen on every paint, so toggling Pushed or DrawPushed needs only
                // Invalidate. Disabled takes precedence over pressed.
                if (!Enabled)
                    pEvent.Graphics.DrawImage(bufferDisabledImage, new Point(0, 0));
                else
                {
                    // The pressed render is shown while pushed, except for a borderless ImageOnly
                    // button with no image, which keeps its normal look when pressed.
                    bool drawMainBufferImage =
                        !Pushed
                        || (!SkinnedDrawBorders && SkinnedButtonFillMode == FillModes.ImageOnly && Image == null);
                    pEvent.Graphics.DrawImage(drawMainBufferImage ? bufferMainImage : bufferPushedImage, new Point(0, 0));
                }

                // The checkbox and reminder icons are drawn onto the screen graphics on every
                // paint rather than into the buffers, so changing them needs no rebuild.
                if (DisplaySkinCheckbox && skinCheckBoxImage != null)
                    pEvent.Graphics.DrawImage(skinCheckBoxImage, new Point(Width - skinCheckBoxImage.Width, Height - skinCheckBoxImage.Height));
                DrawImageReminder(pEvent);
            }
            finally
            {
                g?.Dispose();
                gP?.Dispose();
                gD?.Dispose();
                // Released inside finally, so an exception during a rebuild cannot leave later
                // paints and InvertedColors waiting for the lock.
                Monitor.Exit(paintLock);
            }
            DoAfterPaint(this, pEvent);
        }

        /// <summary>
        /// With a shadow, the shape rectangle moves right and down by ShadowBorderDepth and shrinks
        /// by the same amount; CreateShadow later shifts the outline back up-left, leaving the
        /// shadow at bottom-right. Example: 100x50 with depth 7 gives (7,7,93,43), and the button
        /// is drawn at (0,0,93,43). Without a shadow it is one pixel smaller, so the outline's
        /// right and bottom edges stay inside the bitmap.
        /// </summary>
        private Rectangle ApplyShadowBorderIfPresent(Rectangle buttonArea)
        {
            if (SkinnedDrawShadow)
                return new Rectangle(buttonArea.X + ShadowBorderDepth, buttonArea.Y + ShadowBorderDepth, buttonArea.Width - ShadowBorderDepth, buttonArea.Height - ShadowBorderDepth);
            else
                return new Rectangle(buttonArea.X, buttonArea.Y, buttonArea.Width - 1, buttonArea.Height - 1);
        }

        /// <summary>
        /// Fills the outline in each render with its own brush and reports the outline's bounds,
        /// which OnPaint uses as the layout area. The aqua gloss, a vertical gradient from opaque
        /// to transparent white over the same shape, goes on the normal and pressed renders only,
        /// so a disabled aqua button has no gloss.
        /// </summary>
        private GraphicsPath DrawRndRect(Graphics stdGraphics, Graphics highlightGraphics, Graphics disabledGraphics, Rectangle containerRect, Brush stdFillBrush, Brush highlightFillBrush, Brush disabledFillBrush, bool aquaButton, out Rectangle buttonRectangle)
        {
            var path = CreateShadowAndPath(stdGraphics, highlightGraphics, disabledGraphics, containerRect);
            stdGraphics.FillPath(stdFillBrush, path);
            highlightGraphics.FillPath(highlightFillBrush, path);
            disabledGraphics.FillPath(disabledFillBrush, path);
            var pathRectangle = path.GetBounds();
            buttonRectangle = new Rectangle((int)pathRectangle.X, (int)pathRectangle.Y, (int)pathRectangle.Width, (int)pathRectangle.Height);

            //Draw the aqua effect
            if (aquaButton)
            {
                var aquaRectangle = buttonRectangle;
                using (var aquaPath = CalculateButtonPath(aquaRectangle))
                using (var aquaBrush = new LinearGradientBrush(new Rectangle(aquaRectangle.X, aquaRectangle.Y, aquaRectangle.Width + 1, aquaRectangle.Height + 1), Color.FromArgb(255, Color.White), Color.FromArgb(0, Color.White), LinearGradientMode.Vertical))
                {
                    stdGraphics.FillPath(aquaBrush, aquaPath);
                    highlightGraphics.FillPath(aquaBrush, aquaPath);
                }
            }
            return path;
        }
        /// <summary>
        /// Returns at once when full borders are off and BorderWidth is 0. Straight side lines use
        /// the button less one pixel, or less ShadowBorderDepth when shadowed. With full borders, a
        /// shadow with BorderWidth above 2 (SkipArcs) swaps the curved outline for four straight
        /// sides; otherwise the outline path itself is stroked.
        /// </summary>
        private void SetBorder(Graphics g, GraphicsPath grPath)
        {            
            if (!SkinnedDrawBorders && BorderWidth == 0)
                return;

            Rectangle rect;
            if (!SkinnedDrawShadow)
                rect = new Rectangle(0, 0, Width - 1, Height - 1);
            else
                rect = new Rectangle(0, 0, Width - ShadowBorderDepth, Height - ShadowBorderDepth);

            GraphicsPath borderPath;
            if (SkinnedDrawBorders)
            {
                using (Pen borderPen = new Pen(SkinnedBorderColor, SkinnedBorderWidth))
                {
                    if (SkipArcs())
                    {
                        DrawBorderOnAllSides(g, rect, borderPen);
                    }
                    else
                        g.DrawPath(borderPen, grPath);
                }
            }
            else
            {
                // Only the sides selected by their DrawXxxBorder flags, each a straight line
                // shortened where its corners are rounded.
                borderPath = null;
                using (Pen borderPen = new Pen(SkinnedBorderColor, SkinnedBorderWidth))
                {
                    if (DrawLeftBorder)
                    {
                        using (borderPath = CalculateButtonPath(rect, Border3DSide.Left))
                        g.DrawPath(borderPen, borderPath);
                    }
                    if (DrawTopBorder)
                    {
                        using (borderPath = CalculateButtonPath(rect, Border3DSide.Top))
                        g.DrawPath(borderPen, borderPath);
                    }
                    if (DrawRightBorder)
                    {
                        using (borderPath = CalculateButtonPath(rect, Border3DSide.Right))
                        g.DrawPath(borderPen, borderPath);
                    }
                    if (DrawBottomBorder)
                    {
                        using (borderPath = CalculateButtonPath(rect, Border3DSide.Bottom))
                        g.DrawPath(borderPen, borderPath);
                    }
                }
                borderPath?.Dispose();
                
            }
        }

        private bool SkipArcs()
        {
            return SkinnedDrawShadow && BorderWidth > 2;
        }

        /// <summary>
        /// Each side is its own open path, so no line is drawn across the corners between them.
        /// </summary>
        private void DrawBorderOnAllSides(Graphics g, Rectangle bordersRect, Pen borderPen)
        {
            using (GraphicsPath borderPath = CalculateButtonPath(bordersRect, Border3DSide.Top))
                g.DrawPath(borderPen, borderPath);
            using (GraphicsPath borderPath = CalculateButtonPath(bordersRect, Border3DSide.Right))
                g.DrawPath(borderPen, borderPath);
            using (GraphicsPath borderPath = CalculateButtonPath(bordersRect, Border3DSide.Bottom))
                g.DrawPath(borderPen, borderPath);
            using (GraphicsPath borderPath = CalculateButtonPath(bordersRect, Border3DSide.Left))
                g.DrawPath(borderPen, borderPath);
        }

        /// <summary>
        /// Rectangular borders through ControlPaint.DrawBorder. When skin borders are on with a
        /// positive skinned width, all four sides are drawn; otherwise only the sides whose flags
        /// are set, and the rest get width 0 and style None. Both branches draw at the unskinned
        /// BorderWidth.
        /// </summary>
        private void SetBorders(Graphics g, Rectangle currentRect)
        {
            if (SkinnedDrawBorders && SkinnedBorderWidth > 0)
            {
                ControlPaint.DrawBorder(g, currentRect,
                SkinnedBorderColor, BorderWidth, ButtonBorderStyle.Solid,
                SkinnedBorderColor, BorderWidth, ButtonBorderStyle.Solid,
                SkinnedBorderColor, BorderWidth, ButtonBorderStyle.Solid,
                SkinnedBorderColor, BorderWidth, ButtonBorderStyle.Solid);
            }
            else
            {
                ControlPaint.DrawBorder(g, currentRect,
                SkinnedBorderColor, DrawLeftBorder ? BorderWidth : 0, DrawLeftBorder ? ButtonBorderStyle.Solid : ButtonBorderStyle.None,
                SkinnedBorderColor, DrawTopBorder ? BorderWidth : 0, DrawTopBorder ? ButtonBorderStyle.Solid : ButtonBorderStyle.None,
                SkinnedBorderColor, DrawRightBorder ? BorderWidth : 0, DrawRightBorder ? ButtonBorderStyle.Solid : ButtonBorderStyle.None,
                SkinnedBorderColor, DrawBottomBorder ? BorderWidth : 0, DrawBottomBorder ? ButtonBorderStyle.Solid : ButtonBorderStyle.None);
            }
        }

        /// <summary>
        /// Builds the closed outline clockwise from the top edge. Each straight edge is shortened
        /// by the radius at each rounded end, and a quarter arc fills each rounded corner, with
        /// GraphicsPath joining consecutive segments. Example: rect (0,0,93,43) at 20 percent gives
        /// radius 860/100 = 8. The top line then runs from x 8 to 85, and the top-right arc sits in
        /// the box (77,0,16,16), sweeping from 270 to 360 degrees.
        /// </summary>
        private GraphicsPath CalculateButtonPath(Rectangle containerRect)
        {
            // Height and percent are both ints, so the product is divided as integers before it
            // becomes a float.
            float radius = containerRect.Height * SkinnedRadiusPercent / 100;
            float X = containerRect.Left;
            float Y = containerRect.Top;
            if (radius < 1)
                radius = 1;

            var pathArea = new GraphicsPath();

            //Calc the path
            //Top line
            bool cornerRounded = SkinnedButtonFillMode != FillModes.Flat && SkinnedButtonFillMode != FillModes.ImageOnly;
            // deflSX is where an edge starts after its first corner; deflDX is the total taken off
            // the edge's length by both rounded ends.
            float deflSX = 0;
            if (cornerRounded && SkinnedCornerRoundedTopLeft)
                deflSX = radius;
            float deflDX = 0;
            if (cornerRounded && SkinnedCornerRoundedTopRight)
                deflDX += radius;
            if (cornerRounded && SkinnedCornerRoundedTopLeft)
                deflDX += radius;

            pathArea.AddLine(X + deflSX, Y, X + deflSX + containerRect.Width - deflDX, Y);
            if (cornerRounded && SkinnedCornerRoundedTopRight)
                pathArea.AddArc(X + containerRect.Width - radius * 2, Y, radius * 2, radius * 2, 270, 90);

            //Right line
            float deflCh = 0;
            if (cornerRounded && SkinnedCornerRoundedTopRight)
                deflCh = radius;
            deflSX = 0;
            if (cornerRounded && SkinnedCornerRoundedTopRight)
                deflSX += radius;
            if (cornerRounded && SkinnedCornerRoundedBottomRight)
                deflSX += radius;

            pathArea.AddLine(X + containerRect.Width, Y + deflCh, X + containerRect.Width, Y + deflCh + containerRect.Height - deflSX);
            if (cornerRounded && SkinnedCornerRoundedBottomRight)
                pathArea.AddArc(X + containerRect.Width - radius * 2, Y + containerRect.Height - radius * 2, radius * 2, radius * 2, 0, 90);

            //Bottom line
            deflSX = 0;
            if (cornerRounded && SkinnedCornerRoundedBottomLeft)
                deflSX = radius;
            deflDX = 0;
            if (cornerRounded && SkinnedCornerRoundedBottomRight)
                deflDX += radius;
            if (cornerRounded && SkinnedCornerRoundedBottomLeft)
                deflDX += radius;

            // The bottom edge runs right to left, and the left edge below runs upward, so the
            // outline stays one continuous figure.
            pathArea.AddLine(X + deflSX + containerRect.Width - deflDX, Y + containerRect.Height, X + deflSX, Y + containerRect.Height);
            if (cornerRounded && SkinnedCornerRoundedBottomLeft)
                pathArea.AddArc(X, Y + containerRect.Height - radius * 2, radius * 2, radius * 2, 90, 90);
            //Left line
            deflCh = 0;
            if (cornerRounded && SkinnedCornerRoundedTopLeft)
                deflCh = radius;
            deflSX = 0;
            if (cornerRounded && SkinnedCornerRoundedTopLeft)
                deflSX += radius;
            if (cornerRounded && SkinnedCornerRoundedBottomLeft)
                deflSX += radius;

            pathArea.AddLine(X, Y + deflCh + containerRect.Height - deflSX, X, Y + deflCh);
            if (cornerRounded && SkinnedCornerRoundedTopLeft)
                pathArea.AddArc(X, Y, radius * 2, radius * 2, 180, 90);

            return pathArea;
        }

        /// <summary>
        /// Open path for one side, all four for All and none for Middle, used for straight borders.
        /// The 1f factor keeps the radius's fraction here. Each line is inset by BorderWidth / 2 in
        /// integer division, so a thick pen stays inside the rectangle: width 4 shifts the line by
        /// 2, width 1 by 0.
        /// </summary>
        private GraphicsPath CalculateButtonPath(Rectangle containerRect, Border3DSide border)
        {
            float radius = containerRect.Height * 1f * SkinnedRadiusPercent / 100;
            float X = containerRect.Left;
            float Y = containerRect.Top;
            if (radius < 1)
                radius = 1;

            var pathArea = new GraphicsPath();
            switch (border)
            {
                case Border3DSide.Left:
                    AddLeftBorderLine(containerRect, radius, X, Y, pathArea);                    
                    break;
                case Border3DSide.Top:
                    AddTopBorderLine(containerRect, radius, X, Y, pathArea);
                    break;
                case Border3DSide.Right:
                    AddRightBorderLine(containerRect, radius, X, Y, pathArea);
                    break;
                case Border3DSide.Bottom:
                    AddBottomBorderLine(containerRect, radius, X, Y, pathArea);
                    break;
                case Border3DSide.All:
                    AddLeftBorderLine(containerRect, radius, X, Y, pathArea);
                    AddTopBorderLine(containerRect, radius, X, Y, pathArea);
                    AddRightBorderLine(containerRect, radius, X, Y, pathArea);
                    AddBottomBorderLine(containerRect, radius, X, Y, pathArea);
                    break;
                case Border3DSide.Middle:
                    break;
            }

            return pathArea;
        }

        /// <summary>
        /// Shortens the edge for the skinned corner flags, without the Flat and ImageOnly check the
        /// outline applies. Example: width 93 with both bottom corners rounded at radius 8.6 gives
        /// a line from x 84.4 back to 8.6.
        /// </summary>
        private void AddBottomBorderLine(Rectangle containerRect, float radius, float X, float Y, GraphicsPath path)
        {
            float deflCh = 0;
            if (SkinnedCornerRoundedBottomLeft)
                deflCh = radius;
            float deflSX = 0;
            if (SkinnedCornerRoundedBottomRight)
                deflSX += radius;
            if (SkinnedCornerRoundedBottomLeft)
                deflSX += radius;

            path.AddLine(X + (float)(deflCh) + containerRect.Width - deflSX, Y + containerRect.Height - BorderWidth / 2, X + (float)(deflCh), Y + containerRect.Height - BorderWidth / 2);
        }

        /// <summary>
        /// Same scheme on the right edge, running top to bottom and inset from the right.
        /// </summary>
        private void AddRightBorderLine(Rectangle containerRect, float radius, float X, float Y, GraphicsPath path)
        {
            float deflCh = 0;
            if (SkinnedCornerRoundedTopRight)
                deflCh = radius;
            float deflSX = 0;
            if (SkinnedCornerRoundedTopRight)
                deflSX += radius;
            if (SkinnedCornerRoundedBottomRight)
                deflSX += radius;

            path.AddLine(X + containerRect.Width - BorderWidth / 2, Y + deflCh, X + containerRect.Width - BorderWidth / 2, Y + deflCh + containerRect.Height - deflSX);
        }

        private void AddTopBorderLine(Rectangle containerRect, float radius, float X, float Y, GraphicsPath path)
        {
            float deflCh = 0;
            if (SkinnedCornerRoundedTopLeft)
                deflCh = radius;
            float deflSX = 0;
            if (SkinnedCornerRoundedTopRight)
                deflSX += radius;
            if (SkinnedCornerRoundedTopLeft)
                deflSX += radius;

            path.AddLine(X + (float)(deflCh), Y + BorderWidth / 2, X + (float)(deflCh) + containerRect.Width - deflSX, Y + BorderWidth / 2);
        }

        private void AddLeftBorderLine(Rectangle containerRect, float radius, float X, float Y, GraphicsPath path)
        {
            float deflCh = 0;
            if (SkinnedCornerRoundedTopLeft)
                deflCh = radius;
            float deflSX = 0;
            if (SkinnedCornerRoundedTopLeft)
                deflSX += radius;
            if (SkinnedCornerRoundedBottomLeft)
                deflSX += radius;

            path.AddLine(X + BorderWidth / 2, Y + deflCh + containerRect.Height - deflSX, X + BorderWidth / 2, Y + deflCh);
        }

        /// <summary>
        /// Turns on antialiasing for all three renders, and the setting stays for the drawing that
        /// follows. It then returns the outline, or, when a shadow is wanted, the outline after
        /// CreateShadow has painted the shadow and moved it.
        /// </summary>
        private GraphicsPath CreateShadowAndPath(Graphics stdGraphics, Graphics highlightGraphics, Graphics disabledGraphics, Rectangle containerRect)
        {
            stdGraphics.SmoothingMode = SmoothingMode.AntiAlias;
            highlightGraphics.SmoothingMode = SmoothingMode.AntiAlias;
            disabledGraphics.SmoothingMode = SmoothingMode.AntiAlias;
            try
            {
                var pathArea = CalculateButtonPath(containerRect);

                if (!SkinnedDrawShadow)
                    return pathArea;

                return CreateShadow(stdGraphics, highlightGraphics, disabledGraphics, pathArea);
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Paints the shadow with the outline itself, then moves that same GraphicsPath object
        /// up-left by ShadowBorderDepth and returns it, so the fill drawn next covers all but a
        /// bottom-right band. In the colour blend, position 0 is the path's edge and 1 its centre:
        /// the edge fades to transparent over the outer tenth, and the rest is DimGray at alpha
        /// 180.
        /// </summary>
        private GraphicsPath CreateShadow(Graphics stdGraphics, Graphics highlightGraphics, Graphics disabledGraphics, GraphicsPath path)
        {
            using (PathGradientBrush pgBrush = new PathGradientBrush(path))
            {

                pgBrush.WrapMode = WrapMode.Clamp;
                ColorBlend cBlend = new ColorBlend(3);
                cBlend.Colors = new Color[] { Color.Transparent, Color.FromArgb(180, Color.DimGray), Color.FromArgb(180, Color.DimGray) };
                cBlend.Positions = new float[] { 0f, 0.1f, 1f };
                pgBrush.InterpolationColors = cBlend;

                stdGraphics.FillPath(pgBrush, path);
                highlightGraphics.FillPath(pgBrush, path);
                disabledGraphics.FillPath(pgBrush, path);
            }
            using (Matrix transform = new Matrix())
            {
                transform.Translate(-ShadowBorderDepth, -ShadowBorderDepth);
                path.Transform(transform);
            }

            return path;
        }
        /// <summary>
        /// Fills the outline with an elliptical gradient whose ellipse is larger than the shape and
        /// shifted left and up. Example: containerRect (0,0,100,40) gives bounds (-45,-6,170,92),
        /// centred at (40,40), so the colour peaks 40 pixels in along the bottom edge and lightens
        /// outward. Each render first gets a solid fill in the outer colour, because the gradient
        /// brush paints only inside its ellipse.
        /// </summary>
        private void FillPaths(Graphics stdGraphics, Graphics highlightGraphics, Graphics disabledGraphics, GraphicsPath buttonPath, Rectangle containerRect, Color currentBackColor)
        {
            RectangleF bounds = containerRect;
            bounds.X -= containerRect.Width * 0.45f;
            bounds.Y -= containerRect.Height * 0.15f;
            bounds.Width *= 1.7f;
            bounds.Height *= 2.3f;
            using (var ellipsePath = new GraphicsPath())
            {
                ellipsePath.AddEllipse(bounds);
                ellipsePath.CloseFigure();

                using (PathGradientBrush pgBrush = new PathGradientBrush(ellipsePath))
                {
                    pgBrush.CenterColor = currentBackColor;
                    Color backgroundEndColor = ColorsHelper.ConvertColor(Color.White, currentBackColor, 75);
                    pgBrush.SurroundColors = new Color[] { backgroundEndColor };

                    using (var bgFillBrush = new SolidBrush(backgroundEndColor))
                        stdGraphics.FillPath(bgFillBrush, buttonPath);
                    stdGraphics.FillPath(pgBrush, buttonPath);

                    pgBrush.CenterColor = Color.Gold;
                    Color goldEndColor = ColorsHelper.ConvertColor(Color.White, Color.Gold, 80);
                    pgBrush.SurroundColors = new Color[] { goldEndColor };

                    using (var bgFillBrush = new SolidBrush(goldEndColor))
                    {
                        highlightGraphics.FillPath(bgFillBrush, buttonPath);
                        highlightGraphics.FillPath(pgBrush, buttonPath);

                        pgBrush.CenterColor = Color.LightGray;
                        goldEndColor = ColorsHelper.ConvertColor(Color.White, Color.Gray, 70);
                        pgBrush.SurroundColors = new Color[] { goldEndColor };

                        disabledGraphics.FillPath(bgFillBrush, buttonPath);
                        disabledGraphics.FillPath(pgBrush, buttonPath);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Size and position both change which slice of the parent background lies under the
        /// button, so each rebuilds the buffers.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {            
            SetInvalidate();
            base.OnResize(e);
        }

        protected override void OnMove(EventArgs e)
        {
            SetInvalidate();
            base.OnMove(e);
        }

        /// <summary>
        /// A change to base.BackColor raises OnBackColorChanged, which rebuilds the buffers.
        /// </summary>
        public override Color BackColor
        {
            get { return base.BackColor; }
            set
            {
                if (base.BackColor != value)
                {
                    base.BackColor = value;
                }
            }
        }
        /// <summary>
        /// Color.Empty means unset and yields DimGray. The setter does not rebuild, so a new colour
        /// appears only after the next SetInvalidate.
        /// </summary>
        public Color BorderColor
        {
            get
            {
                if (this._borderColor == Color.Empty)
                    return Color.DimGray;
                return this._borderColor;
            }
            set
            {
                this._borderColor = value;
            }
        }
        protected override void OnBackColorChanged(EventArgs e)
        {
            SetInvalidate();
            base.OnBackColorChanged(e);
        }
        /// <summary>
        /// Hides ButtonBase.Image so a change rebuilds the buffers; assigning through a base
        /// reference does not trigger that rebuild.
        /// </summary>
        public new Image Image
        {
            get { return base.Image; }
            set
            {
                if (base.Image != value)
                {
                    base.Image = value;
                    SetInvalidate();
                }
            }
        }
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                if (base.Text != value)
                {
                    base.Text = value;
                    SetInvalidate();
                }
            }
        }
        /// <summary>
        /// Enabled also affects what goes inside the renders, since DrawTextImage greys the image
        /// when disabled, so a change rebuilds them.
        /// </summary>
        public new bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                if (base.Enabled != value)
                {
                    base.Enabled = value;
                    SetInvalidate();
                }
            }
        }
        public new Font Font
        {
            get { return base.Font; }
            set
            {
                if (base.Font != value)
                {
                    base.Font = value;
                    SetInvalidate();
                }
            }
        }
        public new Color ForeColor
        {
            get { return base.ForeColor; }
            set
            {
                if (base.ForeColor != value)
                {
                    base.ForeColor = value;
                    SetInvalidate();
                }
            }
        }
        /// <summary>
        /// Scales size, position and font size; the casts truncate, so width 125 at 0.75 becomes
        /// 93. The new font takes SkinnedFont's family and style, so a skin's font name becomes the
        /// button's own font.
        /// </summary>
        public void ScaleXY(float xScaleFactor, float yScaleFactor, bool scalePosition)
        {
            SuspendLayout();
            Width = (int)(Width * xScaleFactor);
            Height = (int)(Height * yScaleFactor);
            Left = (int) (Left * xScaleFactor);
            Top = (int)(Top * yScaleFactor);
            Font = new Font(SkinnedFont.FontFamily, SkinnedFont.Size * yScaleFactor, SkinnedFont.Style);
            ResumeLayout();
            SetInvalidate();
        }

        /// <summary>
        /// Measured caption size; for Top and Bottom layouts the height is replaced by
        /// TextAreaPercent of the area, whatever was measured. Example: area height 60 at 35
        /// percent gives 21.
        /// </summary>
        private Size GetTextSize(Graphics g, Rectangle buttonArea)
        {
            SizeF sizef = g.MeasureString(Text, SkinnedFont);
            Size textSize = new Size((int)Math.Ceiling(sizef.Width), (int)Math.Ceiling(sizef.Height));

            textSize.Height = ShouldApplyTextSizeLimit() ? buttonArea.Height * TextAreaPercent / 100 : textSize.Height;
            return textSize;
        }

        private bool ShouldApplyTextSizeLimit()
        {
            return ImagePosition == ImgPosition.Top || ImagePosition == ImgPosition.Bottom;
        }

        /// <summary>
        /// Shrinks by the padding, with MinButtonWidth and MinButtonHeight as floors, and moves by
        /// the left and top padding. Example: (0,0,100,50) with padding 2 gives (2,2,96,46).
        /// </summary>
        private Rectangle ModifyRectangle(Rectangle rectangle, Padding padding)
        {
            rectangle.Width = Math.Max(rectangle.Width - padding.Horizontal, MinButtonWidth);
            rectangle.Height = Math.Max(rectangle.Height - padding.Vertical, MinButtonHeight);
            rectangle.Offset(padding.Left, padding.Top);
            return rectangle;
        }

        /// <summary>
        /// Fit and Crop are delegated to ImageHelper; Stretch returns the area's size, so the image
        /// fills it whatever its proportions. Callers only use it when Image is set.
        /// </summary>
        private Size GetImageSize(SizeMode imageSizeMode, Rectangle imageRect, Rectangle buttonRect)
        {
            switch (imageSizeMode)
            {
                case SizeMode.Fit:
                    return ImageHelper.RescaleImageToFit(Image.Size, imageRect.Size);
                case SizeMode.Stretch:
                    return imageRect.Size;
                case SizeMode.Crop:
                    return ImageHelper.RescaleImageToCrop(Image, imageRect, buttonRect);
                default:
                    return ImageHelper.ResizeImageForArea(Image, imageRect);
            }
        }

        #region - DrawImage&Text

        /// <summary>
        /// Normal render: a forced transparency of 0 means ImageTransparency applies.
        /// </summary>
        private void DrawTextImage(Graphics g, Rectangle buttonArea)
        {
            DrawTextImage(g, buttonArea, 0, SkinnedForeColor);
        }

        /// <summary>
        /// Lays out text and image inside the border padding and publishes both areas through
        /// TextArea and ImageArea. It then draws the image clipped to its area and the caption
        /// centred in its rectangle. A forcedTransparency of 0 means none is forced; any other
        /// value replaces ImageTransparency.
        /// </summary>
        private void DrawTextImage(Graphics g, Rectangle buttonArea, float forcedTransparency, Color foreColor)
        {
            var buttonAreaWithBorders = GetRectangleWithBorders(buttonArea);

            TextArea = GetTextArea(g, buttonAreaWithBorders);
            ImageArea = GetImageArea(g, buttonAreaWithBorders);

            g.CompositingQuality = CompositingQuality.HighQuality;
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            if (Image != null)
            {
                using (ImageAttributes attributes = new ImageAttributes())
                {
                    // Clipping keeps an enlarged or cropped image inside its area; ResetClip below
                    // lets the caption draw anywhere.
                    g.SetClip(ImageArea.Item1);

                    if (Enabled)
                    {
                        if (ImageTransparency == 1 && forcedTransparency == 0)
                        {
                            g.DrawImage(Image, ImageArea.Item2);
                        }
                        else
                        {
                            float transp = forcedTransparency == 0 ? ImageTransparency : forcedTransparency;
                            // Identity matrix apart from the alpha entry, so only opacity changes:
                            // 0.4 keeps 40 percent of each pixel's alpha.
                            ColorMatrix matrix = new ColorMatrix(
                                  new float[][]{new float[]{1, 0, 0, 0, 0},
                new float[]{0, 1, 0, 0, 0},
                new float[]{0, 0, 1, 0, 0},
                new float[]{0, 0, 0, transp, 0},
                new float[]{0, 0, 0, 0, 1}});

                            attributes.SetColorMatrix(
                              matrix,
                              ColorMatrixFlag.Default,
                              ColorAdjustType.Bitmap);

                            g.DrawImage(Image, ImageArea.Item2, 0, 0, Image.Width, Image.Height, GraphicsUnit.Pixel, attributes);
                        }
                    }
                    else
                    {
                        // A disabled button draws the image in greyscale in every render, whatever
                        // transparency was asked for.
                        attributes.SetColorMatrix(ImageHelper.GreyScaleMatrix);
                        g.DrawImage(Image, ImageArea.Item2, 0, 0, Image.Width, Image.Height, GraphicsUnit.Pixel, attributes);
                    }
                }
            }

            g.ResetClip();
            using (Brush brush = new SolidBrush(foreColor))
            {
                using (StringFormat stringFormat = new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                g.DrawString(Text, SkinnedFont, brush, TextArea, stringFormat);
            }
        }

        /// <summary>
        /// Returns the clip area and the image rectangle for the current ImagePosition. With no
        /// image the size stays zero and only the area is used.
        /// </summary>
        private (Rectangle, Rectangle) GetImageArea(Graphics g, Rectangle buttonAreaWithBorders)
        {
            Size imageSize = Image == null ? default : ImageHelper.ResizeImageForArea(Image, buttonAreaWithBorders);
            var textSize = GetTextSize(g, buttonAreaWithBorders);

            var areaToDrawImage = buttonAreaWithBorders;
            switch (ImagePosition)
            {
                // Top: the image gets the part above the caption band and is centred both ways in
                // it.
                case ImgPosition.Top:
                    areaToDrawImage = new Rectangle(
                        buttonAreaWithBorders.Left,
                        buttonAreaWithBorders.Top,
                        buttonAreaWithBorders.Width,
                        buttonAreaWithBorders.Height - textSize.Height);
                    imageSize = Image == null ? imageSize : GetImageSize(ImageSizeMode, areaToDrawImage, buttonAreaWithBorders);
                    return
                        (areaToDrawImage,
                        new Rectangle(
                        areaToDrawImage.X + (areaToDrawImage.Width / 2 - imageSize.Width / 2), // centrifica orizzontalmente
                        areaToDrawImage.Y + (areaToDrawImage.Height / 2 - imageSize.Height / 2),  //centrifica anche verticalmente eliminando del tutto ImagePosition
                        imageSize.Width,
                        imageSize.Height));

                // Bottom: the caption band is on top and the image area lies below it.
                case ImgPosition.Bottom:
                    areaToDrawImage = new Rectangle(
                        buttonAreaWithBorders.Left,
                        buttonAreaWithBorders.Top + textSize.Height,
                        buttonAreaWithBorders.Width,
                        buttonAreaWithBorders.Height - textSize.Height);
                    imageSize = Image == null ? imageSize : GetImageSize(ImageSizeMode, areaToDrawImage, buttonAreaWithBorders);
                    return
                        (areaToDrawImage,
                        new Rectangle(
                        areaToDrawImage.X + (areaToDrawImage.Width / 2 - imageSize.Width / 2), // centrifica orizzontalmente
                        areaToDrawImage.Y + (areaToDrawImage.Height / 2 - imageSize.Height / 2), //centrifica anche verticalmente eliminando del tutto ImagePosition
                        imageSize.Width,
                        imageSize.Height));

                // Left: image and caption are centred as one group. Example: width 200, image 40
                // and text 60 put the image at X+50, and GetTextArea starts the caption at the
                // image's right edge.
                case ImgPosition.Left:
                    return
                        (areaToDrawImage,
                        new Rectangle(
                        areaToDrawImage.X + (areaToDrawImage.Width - imageSize.Width - textSize.Width) / 2,
                        areaToDrawImage.Y + (areaToDrawImage.Height - imageSize.Height) / 2,
                        imageSize.Width,
                        imageSize.Height));

                // Right: mirror of Left, with the caption ending at the image's left edge.
                case ImgPosition.Right:
                    return
                        (areaToDrawImage,
                        new Rectangle(
                        areaToDrawImage.Right - imageSize.Width - (areaToDrawImage.Width - imageSize.Width - textSize.Width) / 2,
                        areaToDrawImage.Y + (areaToDrawImage.Height - imageSize.Height) / 2,
                        imageSize.Width,
                        imageSize.Height));

                case ImgPosition.CenterResized:
                    imageSize.Width *= 1000;
                    imageSize.Height *= 1000;
                    imageSize = ImageHelper.ResizeImageForArea(buttonAreaWithBorders, imageSize);
                    return
                        (areaToDrawImage,
                        new Rectangle(
                        buttonAreaWithBorders.Left + (buttonAreaWithBorders.Width - imageSize.Width) / 2,
                        buttonAreaWithBorders.Top + (buttonAreaWithBorders.Height - imageSize.Height) / 2,
                        imageSize.Width,
                        imageSize.Height));

                // Center: the image is centred over the whole area, and GetTextArea returns that
                // same area, so the caption is drawn over the image.
                default: //Center
                    return
                        (areaToDrawImage,
                        new Rectangle(
                        buttonAreaWithBorders.Left + (buttonAreaWithBorders.Width - imageSize.Width) / 2,
                        buttonAreaWithBorders.Top + (buttonAreaWithBorders.Height - imageSize.Height) / 2,
                        imageSize.Width,
                        imageSize.Height));
            }
        }

        /// <summary>
        /// For Left and Right, the caption rectangle is placed against the image rectangle, so
        /// GetImageArea runs again here.
        /// </summary>
        private Rectangle GetTextArea(Graphics g, Rectangle buttonAreaWithBorders)
        {
            var textSize = GetTextSize(g, buttonAreaWithBorders);
            switch (ImagePosition)
            {
                // Top puts the caption band along the bottom of the area; Bottom puts it along the
                // top.
                case ImgPosition.Top:
                    return new Rectangle(
                        buttonAreaWithBorders.Left,
                        buttonAreaWithBorders.Bottom - textSize.Height,
                        buttonAreaWithBorders.Width - 1,
                        textSize.Height - 1);
                case ImgPosition.Bottom:
                    return new Rectangle(
                        buttonAreaWithBorders.Left,
                        buttonAreaWithBorders.Top,
                        buttonAreaWithBorders.Width - 1,
                        textSize.Height - 1);
                case ImgPosition.Left:
                    var imgx = GetImageArea(g, buttonAreaWithBorders).Item2;
                    return new Rectangle(
                        imgx.Right,
                        buttonAreaWithBorders.Top,
                       textSize.Width,
                        buttonAreaWithBorders.Height - 1);
                case ImgPosition.Right:
                    var imgy = GetImageArea(g, buttonAreaWithBorders).Item2;
                    return new Rectangle(
                        imgy.Left - textSize.Width,
                       buttonAreaWithBorders.Top,
                        textSize.Width,
                        buttonAreaWithBorders.Height);
                default:
                    return buttonAreaWithBorders;
            }
        }

        /// <summary>
        /// Padding comes from the unskinned DrawBorders and BorderWidth: all four sides when
        /// DrawBorders is on, otherwise only the flagged sides.
        /// </summary>
        private Rectangle GetRectangleWithBorders(Rectangle buttonArea)
        {
            if (!DrawBorders)
            {
                return ModifyRectangle(buttonArea,
                    new Padding()
                    {
                        Left = GetBorderWidth(DrawLeftBorder),
                        Top = GetBorderWidth(DrawTopBorder),
                        Right = GetBorderWidth(DrawRightBorder),
                        Bottom = GetBorderWidth(DrawBottomBorder),
                    });
            }
            else
            {
                return ModifyRectangle(buttonArea, new Padding(BorderWidth));
            }
        }

        private int GetBorderWidth(bool drawBorder)
        {
            if (!drawBorder)
                return 0;
            return BorderWidth;
        }

        #endregion

        public void ClearImageReminderList()
        {
            imageReminderImagesIDList.Clear();
        }
        public void AddImageToReminderList(int ID)
        {
            imageReminderImagesIDList.Add(ID);
        }
        /// <summary>
        /// Returns the live list, so changes made through it show at the next paint; adding or
        /// removing IDs does not itself request a repaint.
        /// </summary>
        public List<int> GetImageReminderList()
        {
            return imageReminderImagesIDList;
        }
        /// <summary>
        /// Places reminder icons right to left from the bottom-right corner, inset by the border
        /// (or 2 pixels) and by the shadow. Example: Width 100, a 16-pixel icon and BorderWidth 1
        /// without shadow give x 82; a rounded bottom-right corner at height 50 and 20 percent
        /// (radius 10) subtracts 10/4 = 2, giving 80. Each later icon goes left of those drawn;
        /// icons starting left of or above 0 are skipped and shift nothing.
        /// </summary>
        public void DrawImageReminder(PaintEventArgs e)
        {
            if (imageReminderImagesIDList.Count == 0)
                return;

            using (Brush brushHide = new SolidBrush(Color.Transparent))
            {
                Graphics g = e.Graphics;
                int imgTotalWidth = 0;
                foreach (int id in imageReminderImagesIDList)
                {
                    var image = ImageDraw.ImagesReminderDictionary[id];
                    if (image != null)
                    {
                        int delta = Width;
                        int imageX = Width - image.Width - imgTotalWidth - (DrawBorders || DrawRightBorder ? BorderWidth : 2) - 1;
                        var imageY = Height - ImageDraw.ReminderImageHeight - (DrawBorders || DrawBottomBorder ? BorderWidth : 2) - 1;
                        if (DrawShadow)
                        {
                            imageX -= ShadowBorderDepth;
                            imageY -= ShadowBorderDepth;
                        }
                        if (DrawBorders)
                        {
                            delta -= RadiusPercent;
                        }
                        if (CornerRoundedBottomRight)
                        {
                            var radius = Height * 1f * SkinnedRadiusPercent / 100;
                            imageX -= (int)radius / 4;
                        }
                        if ((imageX >= 0) && (imageY >= 0) && (delta > 0))
                        {
                            var rect = new Rectangle(imageX, imageY, delta, ImageDraw.ReminderImageHeight);
                            imgTotalWidth += image.Width;
                            g.FillRectangle(brushHide, rect);
                            g.DrawImageUnscaled(image, rect);
                        }
                    }
                }
            }
        }

        bool _colorsInverted;
        /// <summary>
        /// Swaps fore and back colours, and the skin's colours when the skin has a back colour,
        /// under paintLock so no render is built with half-swapped colours. If the lock is not free
        /// within a second, the request is dropped and the flag keeps its old value. Setting it
        /// twice restores the colours, and the colour setters rebuild the buffers.
        /// </summary>
        public bool InvertedColors
        {
            get { return _colorsInverted; }
            set
            {
                if (_colorsInverted != value)
                {
                    if (!Monitor.TryEnter(paintLock, 1000))
                        return;
                    _colorsInverted = value;
                    try
                    {
                        var bg = this.BackColor;
                        var fg = this.ForeColor;
                        this.ForeColor = bg;
                        this.BackColor = fg;
                        if (skin?.BackColor != null)
                        {
                            var temp = skin.BackColor.Value;
                            skin.BackColor = skin.ForeColor;
                            skin.ForeColor = temp;
                        }
                    }
                    finally
                    {
                        Monitor.Exit(paintLock);
                    }
                }
            }
        }

        /// <summary>
        /// Frees all three renders; the next paint rebuilds them. Dispose also calls it.
        /// </summary>
        public void ReleaseBitmaps()
        {
            bufferMainImage?.Dispose();
            bufferPushedImage?.Dispose();
            bufferDisabledImage?.Dispose();
            bufferMainImage = null;
            bufferPushedImage = null;
            bufferDisabledImage = null;
        }

        bool _displayCheckbox;
        /// <summary>
        /// Only Invalidate: the checkbox is drawn over the buffers on each paint.
        /// </summary>
        public bool DisplaySkinCheckbox
        {
            get { return _displayCheckbox; }
            set
            {
                if (_displayCheckbox != value)
                {
                    _displayCheckbox = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Null means no skin, and then every Skinned property returns the button's own value.
        /// </summary>
        private SkinData skin = null;

        /// <summary>
        /// Colours fall back to system colours when no value is saved, and an unset fill mode
        /// becomes Linear, so a skin from this overload overrides ButtonFillMode unless that
        /// element is masked.
        /// </summary>
        public void AssignSkinData(SkinHelper.SkinData skinData)
        {
            skin = new SkinData()
            {
                BackColor = ColorsHelper.GetSavedOrDefault(skinData.KeyBGColor, SystemColors.Control),
                ForeColor = ColorsHelper.GetSavedOrDefault(skinData.KeyFGColor, SystemColors.ControlText),
                BorderColor = ColorsHelper.GetSavedOrDefault(skinData.KeyBorderColor, SystemColors.ControlText),
                ButtonFillMode = skinData.KeyFillMode.HasValue ? (FillModes)Enum.Parse(typeof(FillModes), skinData.KeyFillMode.ToString()) : FillModes.Linear,
                FontName = skinData.KeyFontName,
                DrawBorders = skinData.KeyDrawBorders,
                BorderWidth = skinData.KeyBorderWidth,
                DrawShadow = skinData.KeyDrawShadow,
                CornerBottomLeft = skinData.KeyCornerBottomLeft,
                CornerBottomRight = skinData.KeyCornerBottomRight,
                CornerTopLeft = skinData.KeyCornerTopLeft,
                CornerTopRight = skinData.KeyCornerTopRight,
                CornerRadius = skinData.KeyCornerRadius,
            };
            SetInvalidate();
        }
        /// <summary>
        /// Reads the same values by column name from a database record. A missing or DBNull fill
        /// mode stays null here, so the button's own ButtonFillMode keeps applying, unlike with the
        /// other overload.
        /// </summary>
        public void AssignSkinData(DbDataRecord skinRecord)
        {
            skin = new SkinData()
            {
                BackColor = ColorsHelper.GetSavedOrDefault(skinRecord["key_bg_color"], SystemColors.Control),
                ForeColor = ColorsHelper.GetSavedOrDefault(skinRecord["key_fg_color"], SystemColors.ControlText),
                BorderColor = ColorsHelper.GetSavedOrDefault(skinRecord["key_border_color"], SystemColors.ControlText),
            };
            var recordVal = skinRecord["key_fill_mode"];
            if (recordVal != null && recordVal != DBNull.Value)
                skin.ButtonFillMode = (FillModes)Enum.Parse(typeof(FillModes), recordVal.ToString());
            skin.FontName = SafeConvert.ToString(skinRecord["key_font_name"]);
            skin.DrawBorders = SafeConvert.ToNullableBoolean(skinRecord["key_draw_borders"]);
            skin.BorderWidth = SafeConvert.ToNullableInt32(skinRecord["key_border_width"]);
            skin.DrawShadow = SafeConvert.ToNullableBoolean(skinRecord["key_draw_shadow"]);
            skin.CornerBottomLeft = SafeConvert.ToNullableBoolean(skinRecord["key_corner_bottomleft"]);
            skin.CornerBottomRight = SafeConvert.ToNullableBoolean(skinRecord["key_corner_bottomright"]);
            skin.CornerTopLeft = SafeConvert.ToNullableBoolean(skinRecord["key_corner_topleft"]);
            skin.CornerTopRight = SafeConvert.ToNullableBoolean(skinRecord["key_corner_topright"]);
            skin.CornerRadius = SafeConvert.ToNullableInt32(skinRecord["key_corner_radius"]);
            SetInvalidate();
        }

        /// <summary>
        /// Drops the skin, so the button's own appearance properties apply again, and rebuilds.
        /// </summary>
        public void ClearSkinData()
        {
            skin = null;
            SetInvalidate();
        }

        /// <summary>
        /// FillFromColor0ToColor1 and FillColor are aliases with the values of Linear and Solid, so
        /// they compare equal to them and paint the same way.
        /// </summary>
        public enum FillModes
        {
            Linear,
            Radial,
            LinearAqua,
            ImageOnly,
            Flat,
            Solid,
            KeepIconSize,
            FillFromColor0ToColor1 = Linear,
            FillColor = Solid
        }

        /// <summary>
        /// Every field is nullable: null means the skin leaves that value to the button's own
        /// property.
        /// </summary>
        private class SkinData
        {
            public Color? BackColor;
            public Color? ForeColor;
            public Color? BorderColor;
            public FillModes? ButtonFillMode;
            public string FontName;
            public bool? DrawBorders;
            public int? BorderWidth;
            public bool? DrawShadow;
            public bool? CornerBottomLeft;
            public bool? CornerBottomRight;
            public bool? CornerTopLeft;
            public bool? CornerTopRight;
            public int? CornerRadius;
        }

        public bool SkinApplied => skin != null;

        /// <summary>
        /// Values that SkipSkinElement can mask.
        /// </summary>
        public enum SkinElements
        {
            BackColor,
            ForeColor,
            ButtonFillMode,
            FontName,
            DrawBorders,
            DrawShadow,
            BorderWidth,
            CornerBottomLeft,
            CornerBottomRight,
            CornerTopLeft,
            CornerTopRight,
            CornerRadius,
            // The skin carries no image, text or background image: skipping these leaves the button as it is.
            Image,
            Text,
            BackgroundImage,
            ImageActive,
        }

        /// <summary>
        /// Set by SkipSkinElement; a true flag makes the matching Skinned property ignore the
        /// skin's value.
        /// </summary>
        private bool skipBackColor;
        private bool skipForeColor;
        private bool skipBorderColor;
        private bool skipFillMode;
        private bool skipFontName;
        private bool skipDrawBorders;
        private bool skipBorderWidth;
        private bool skipDrawShadow;
        private bool skipCornerBottomLeft;
        private bool skipCornerBottomRight;
        private bool skipCornerTopLeft;
        private bool skipCornerTopRight;
        private bool skipCornerRadius;

        /// <summary>
        /// Toggles one mask, and calling it with false restores the skin's value for that element.
        /// No repaint is requested here, so the change shows at the next rebuild.
        /// </summary>
        public void SkipSkinElement(SkinElements elementToSkip, bool skip)
        {
            switch (elementToSkip)
            {
                case SkinElements.BackColor:
                    skipBackColor = skip; break;
                case SkinElements.ForeColor:
                    skipForeColor = skip; break;
                case SkinElements.ButtonFillMode:
                    skipFillMode = skip; break;
                case SkinElements.FontName:
                    skipFontName = skip; break;
                case SkinElements.DrawBorders:
                    skipDrawBorders = skip; break;
                case SkinElements.BorderWidth:
                    skipBorderWidth = skip; break;
                case SkinElements.DrawShadow:
                    skipDrawShadow = skip; break;
                case SkinElements.CornerBottomLeft:
                    skipCornerBottomLeft = skip; break;
                case SkinElements.CornerBottomRight:
                    skipCornerBottomRight = skip; break;
                case SkinElements.CornerTopLeft:
                    skipCornerTopLeft = skip; break;
                case SkinElements.CornerTopRight:
                    skipCornerTopRight = skip; break;
                case SkinElements.CornerRadius:
                    skipCornerRadius = skip; break;
            }
        }

        /// <summary>
        /// Each Skinned property returns the skin's value only when a skin exists, holds that value
        /// and it is not masked; otherwise it returns the button's own property. SkinnedDrawShadow
        /// also ignores a skin shadow in Flat mode. SkinnedFont builds a new font from the skin's
        /// name at the button's size and style on every read.
        /// </summary>
        public Color SkinnedBorderColor => skin?.BorderColor != null && !skipBorderColor ? skin.BorderColor.Value : BorderColor;
        public Color SkinnedBackColor => skin?.BackColor != null && !skipBackColor ? skin.BackColor.Value : BackColor;
        public Color SkinnedForeColor => skin?.ForeColor != null && !skipForeColor ? skin.ForeColor.Value : ForeColor;
        public FillModes SkinnedButtonFillMode => skin?.ButtonFillMode != null && !skipFillMode ? skin.ButtonFillMode.Value : ButtonFillMode;
        public Font SkinnedFont => skin != null && !string.IsNullOrEmpty(skin.FontName) && !skipFontName ? FontEx.Create(skin.FontName, Font.Size, Font.Style) : Font;
        public bool SkinnedDrawBorders => skin?.DrawBorders != null && !skipDrawBorders ? skin.DrawBorders.Value : DrawBorders;
        public int SkinnedBorderWidth => skin?.BorderWidth != null && !skipBorderWidth ? skin.BorderWidth.Value : BorderWidth;
        public bool SkinnedDrawShadow => skin?.DrawShadow != null && !skipDrawShadow ? skin.DrawShadow.Value && SkinnedButtonFillMode != FillModes.Flat : DrawShadow;
        public bool SkinnedCornerRoundedBottomLeft => skin?.CornerBottomLeft != null && !skipCornerBottomLeft ? skin.CornerBottomLeft.Value : CornerRoundedBottomLeft;
        public bool SkinnedCornerRoundedBottomRight => skin?.CornerBottomRight != null && !skipCornerBottomRight ? skin.CornerBottomRight.Value : CornerRoundedBottomRight;
        public bool SkinnedCornerRoundedTopLeft => skin?.CornerTopLeft != null && !skipCornerTopLeft ? skin.CornerTopLeft.Value : CornerRoundedTopLeft;
        public bool SkinnedCornerRoundedTopRight => skin?.CornerTopRight != null && !skipCornerTopRight ? skin.CornerTopRight.Value : CornerRoundedTopRight;
        public int SkinnedRadiusPercent => skin?.CornerRadius != null && !skipCornerRadius? skin.CornerRadius.Value : RadiusPercent;


        /// <summary>
        /// Disposes the assigned Image unless DoNotDisposeImage is set; the Image reference itself
        /// stays assigned.
        /// </summary>
        public void DisposeImage()
        {
            if (!DoNotDisposeImage)
                Image?.Dispose();
        }

        public bool DoNotDisposeImage;

        #region - Boh

        /// <summary>
        /// On managed disposal it releases the image (unless DoNotDisposeImage is set), the three
        /// render buffers and the container before base disposal; the static checkbox bitmap is
        /// left alone, since all instances share it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                DisposeImage();
                ReleaseBitmaps();
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components;

        /// <summary>
        /// Creates the components container that Dispose releases.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }


        #endregion
    }
}
