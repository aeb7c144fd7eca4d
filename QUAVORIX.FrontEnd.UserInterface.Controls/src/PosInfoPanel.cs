/*
 * A WinForms panel that paints an optional title, an optional scaled image and a block of body
 * text, and can host a media player child for distributed image and movie files. Painting runs in
 * two stages: OnPaintBackground clears or copies the parent's background, draws the square or
 * rounded frame and records the inner contentsRectangle. OnPaint then lays out the title, image
 * and body rectangles, which stay cached until ResetVariables zeroes them, and draws them in that
 * order. Body text comes from InfoText, a live clock or designer sample text, and is drawn all at
 * once, paged a screenful at a time, or pixel-scrolled from a cached bitmap. Thread-pool timers
 * drive paging, scrolling and the clock, and share the panel's own monitor with painting and
 * resets, while skin data can override fonts, colors and border style element by element.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.UserInterface.Controls.UITestability;
using System.Linq;
using QUAVORIX.Translation;
using QUAVORIX.GraphicsHelper;


namespace QUAVORIX.FrontEnd.UserInterface.Controls
{
    #region PosInfoPanel Class Definition
    /// <summary>
    /// All drawing is done by the panel itself. Layout rectangles, the scroll bitmap and the
    /// refresh timer are guarded by the panel's own monitor (lock on this), so a timer tick, a
    /// reset and a paint never run their guarded parts at the same time.
    /// </summary>
    public class PosInfoPanel : System.Windows.Forms.Panel, IMoveableControl, ICopyAndPasteControl
    {
        #region Inner Class
        /// <summary>
        /// Holds one localized value for one field in one language; Translate chooses entries by
        /// language and calls SetTranslation on each one it keeps.
        /// </summary>
        public class Translation
        {
            /// <summary>
            /// Compared by Translate with the requested language; 0 matches every language.
            /// </summary>
            public int LanguageID;
            public string FldName;
            /// <summary>
            /// FldName is upper-cased and compared with these two constants; any other field name
            /// leaves the panel's text unchanged but still drops the scroll bitmap.
            /// </summary>
            public const string FldNameTitle = "TITLE_TEXT";
            public const string FldNameInfo = "TEXT";
            public string Text;

            public Translation(int languageId, string fldName, string txtValue)
            {
                LanguageID = languageId;
                Text = txtValue;
                FldName = fldName;
            }

            public void SetTranslation(PosInfoPanel panel)
            {
                // Text made only of spaces counts as empty, so the existing title or text stays;
                // Text must not be null, because Replace is called on it.
                if (!string.IsNullOrEmpty(Text.Replace(" ", "")))
                {
                    switch (FldName.ToUpper())
                    {
                        case FldNameInfo:
                            // Line breaks in the stored value become separate InfoText entries,
                            // e.g. "A\r\nB" gives the two lines "A" and "B".
                            panel.InfoText = SplitInfoText(Text);
                            break;
                        case FldNameTitle:
                            panel.Title = Text;
                            break;
                    }
                }
                // Dropping the cached scroll bitmap makes the next Scroll-mode paint rebuild it
                // from the new text, since the InfoText setter alone leaves that bitmap in place.
                panel.bufferedImage = null;
            }
        }
        #endregion
        #region declare
        /// <summary>
        /// Used with Invoke to run CreatePlayer and DestroyPlayer on the UI thread.
        /// </summary>
        private delegate void CreateDestroyPlayerDelegate();
        /// <summary>
        /// When true, replacing or disposing the image leaves the old Image object alive, so an
        /// image that is also used elsewhere stays valid.
        /// </summary>
        public bool DoNotDisposeImage = false;

        /// <summary>
        /// Exists only in test mode; it overlays the panel and receives the title and body
        /// rectangles whenever they are reset or recomputed.
        /// </summary>
        private PosInfoPanelAdapter _posInfoPanelAdapter;
        /// <summary>
        /// None draws all text at once; Switch shows one screenful of lines and moves to the next
        /// every 2 seconds; Scroll moves a pre-rendered bitmap up 5 pixels per tick.
        /// </summary>
        public enum ScrollModes
        {
            None,
            Scroll,
            Switch
        }

        public enum PanelBorderStyles
        {
            None,
            Square,
            Rounded,
            BorderTopOnly,
            /// <summary>
            /// Alias with the same value as Square, so it gets the square frame. Rounded and
            /// BorderTopOnly both take the rounded-frame path in OnPaintBackground and the 10-pixel
            /// inset in CreatePlayer.
            /// </summary>
            BorderAllAround = Square
        }

        /// <summary>
        /// Order-sensitive equality used by SetDistributionItems to skip reloading the player when
        /// the same files arrive again: two lists are equal when their counts match and each
        /// position has the same FileName and ShowInterval.
        /// </summary>
        public class FileDistributionList : List<DistributionFileItem>
        {
            public override bool Equals(object obj)
            {
                if (obj is FileDistributionList)
                {
                    FileDistributionList list = obj as FileDistributionList;
                    if (list.Count != Count)
                        return false;

                    for (int c = 0; c < list.Count; c++)
                    {
                        if (list[c].FileName != this[c].FileName || list[c].ShowInterval != this[c].ShowInterval)
                            return false;
                    }

                    return true;
                }
                return false;
            }

            /// <summary>
            /// One constant for every list, which keeps lists that compare equal hashing alike
            /// whatever their contents.
            /// </summary>
            public override int GetHashCode()
            {
                return 0; //Lint
            }
        }

        /// <summary>
        /// The panel's own style; GetSkinnedPanelBorderStyle decides whether this or a skin value
        /// is painted.
        /// </summary>
        private PanelBorderStyles _panelBorderStyle = PanelBorderStyles.Square;
        private string _title = string.Empty;

        private InfoPanelTitlePositions _titlePosition = InfoPanelTitlePositions.None;

        /// <summary>
        /// Default title font; a skin can replace only its family, keeping this size and style.
        /// </summary>
        private Font _titleFont = new System.Drawing.Font("Microsoft Sans Serif", 8);
        private Color _titleBackColor = System.Drawing.Color.Transparent;
        private Color _titleForeColor = System.Drawing.SystemColors.ControlText;

        private Color _borderColor = Color.DimGray;

        private Image _image = null;
        private InfoPanelImagePositions _imagePosition = InfoPanelImagePositions.Center;

        /// <summary>
        /// Null until text is assigned; the getter rewrites null entries to empty strings.
        /// </summary>
        private string[] _infoText = null;
        private TextVerticalAlign _textVerticalAlign = TextVerticalAlign.Center;
        /// <summary>
        /// One alignment per column, left to right. While empty, body text is drawn as one block;
        /// otherwise each line is split on tabs into these columns.
        /// </summary>
        private readonly List<TextHorizontalAlign> columnDefinitions = new List<TextHorizontalAlign>();
        private TextHorizontalAlign _textHorizontalAlign = TextHorizontalAlign.Left;
        private ScrollModes _scrollMode = ScrollModes.None;

        /// <summary>
        /// A zero width or height means "not laid out yet": paint code recomputes such a rectangle,
        /// and ResetVariables zeroes all three together.
        /// </summary>
        private RectangleF _titleRect = new RectangleF(0f, 0f, 0f, 0f);
        private RectangleF _imageRect = new RectangleF(0f, 0f, 0f, 0f);
        private RectangleF _bodyTextRect = new RectangleF(0f, 0f, 0f, 0f);

        /// <summary>
        /// The last list accepted by SetDistributionItems; null when none has been set or the list
        /// was cleared.
        /// </summary>
        private FileDistributionList _distributionItems = null;
        private bool _videoDisabled = false;
        private string _videoDisabledReason = null;
        /// <summary>
        /// Child player control, created on the UI thread for a non-empty distribution list and
        /// removed when the list becomes empty.
        /// </summary>
        private PosPlayer player = null;

        public int PanelID; //Lint
        private int _functionCode;
        private int _functionParameter;

        [Browsable(false)]
        public bool ShowSampleText { get; set; }

        /// <summary>
        /// -1 means the Switch-mode page size is measured again on the next paint.
        /// </summary>
        private int _numLinesDisplayable = -1;
        /// <summary>
        /// Drives Switch paging or Scroll stepping; its callback OnTimer runs on a thread-pool
        /// thread.
        /// </summary>
        private System.Threading.Timer _refreshTimer;
        /// <summary>
        /// Set by StopTimer; OnTimer then returns at once while the timer object itself keeps
        /// firing.
        /// </summary>
        private bool timerStopped = false;
        /// <summary>
        /// First DisplayText index shown in Switch mode; advanced by one page per tick and wrapped
        /// to 0.
        /// </summary>
        private int currentLineIndex;
        /// <summary>
        /// Bitmap row shown at the top of the body area in Scroll mode; grows by 5 per tick.
        /// </summary>
        private int currentTopPixel;
        /// <summary>
        /// Pre-rendered body text for Scroll mode; rebuilt on the next paint whenever it is null.
        /// </summary>
        private Bitmap bufferedImage = null;
        /// <summary>
        /// Holds the part of the parent's background image that lies under this panel.
        /// </summary>
        private Bitmap bufferedImageBackground = null;
        private bool disposed = false;
        private bool _drawInvalid = false;
        private bool _drawFocusRectangle = false;

        /// <summary>
        /// Inner area left after the frame, set only by OnPaintBackground; OnPaint draws nothing
        /// while it is empty.
        /// </summary>
        private Rectangle contentsRectangle = new Rectangle(0, 0, 0, 0);

        /// <summary>
        /// Clock timer for the DateTime function; insideTimer drops overlapping callbacks, and
        /// lastTimerCheck keeps the time of the last repaint it triggered.
        /// </summary>
        private System.Threading.Timer tmrDateTime = null;
        private DateTime lastTimerCheck = DateTime.MinValue;
        private bool insideTimer = false;

        /// <summary>
        /// Applied by Translate in array order; entries are expected sorted by LanguageID
        /// ascending, because the loop stops at the first id above the requested one.
        /// </summary>
        public Translation[] Translations;

        #region Skin data
        private bool _displayCheckbox;
        /// <summary>
        /// Loaded once and shared by every panel; drawn in the bottom-right corner while
        /// DisplaySkinCheckbox is set.
        /// </summary>
        private static Bitmap skinCheckBoxImage = ControlHelper.GetBitmap("skins-ok.png");
        /// <summary>
        /// Optional overrides filled by AssignSkinData; a null or empty member means the panel's
        /// own property is used.
        /// </summary>
        private class SkinData
        {
            public string TitleFontName;
            public Color? TitleBackColor;
            public Color? TitleForeColor;
            public string ContentFontName;
            public Color? ContentBackColor;
            public Color? ContentForeColor;
            public Color? ContentBorderColor;
            public PanelBorderStyles? BorderStyle;
        }
        private SkinData skin = null;
        /// <summary>
        /// Fonts built from skin family names, each with its cache key; a font is disposed when its
        /// key changes or the panel is disposed.
        /// </summary>
        private Font skinnedTitleFont = null;
        private string skinnedTitleFontKey = null;
        private Font skinnedContentFont = null;
        private string skinnedContentFontKey = null;

        /// <summary>
        /// Elements that SkipSkinElement can exempt from the skin; border color has no entry, so a
        /// skin border color is used whenever one is set.
        /// </summary>
        public enum SkinElements
        {
            TitleBackColor,
            TitleForeColor,
            TitleFontName,
            ContentBackColor,
            ContentForeColor,
            ContentFontName,
            BorderStyle
        }
        /// <summary>
        /// True means the matching skin getter ignores the skin value and returns the panel's own
        /// property.
        /// </summary>
        private bool _skipTitleBackColor = false;
        private bool _skipTitleForeColor = false;
        private bool _skipTitleFontName = false;
        private bool _skipContentBackColor = false;
        private bool _skipContentForeColor = false;
        private bool _skipContentFontName = false;
        private bool _skipBorderStyle = false;
        #endregion
        #endregion

        #region Constructor
        public PosInfoPanel()
        {
            // UserPaint with AllPaintingInWmPaint routes all drawing to OnPaintBackground and
            // OnPaint in one paint message, and DoubleBuffer draws off-screen first, so the
            // timer-driven repaints do not flicker.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            // Keeps the panel from shrinking below 50 x 30 pixels.
            this.MinimumSize = new Size(50, 30);
            // Outside test mode _posInfoPanelAdapter stays null and every ?. call on it does
            // nothing.
            if (ControlHelper.IsTestMode)
            {
                CreateAdapter();
            }
        }

        private void CreateAdapter()
        {
            _posInfoPanelAdapter = new PosInfoPanelAdapter("PosInfoPanelAdapter", this);
            // Sized to the whole panel and brought in front of other children such as the player;
            // OnResize keeps its size in step.
            Controls.Add(_posInfoPanelAdapter);
            _posInfoPanelAdapter.Location = new Point(0, 0);
            _posInfoPanelAdapter.Size = new Size(Width, Height);
            _posInfoPanelAdapter.BringToFront();
        }
        #endregion

        /// <summary>
        /// Forwards to the player; does nothing when no player exists.
        /// </summary>
        public void EnablePlayer()
        {
            player?.Enable();
        }

        public void DisablePlayer()
        {
            player?.Disable();
        }

        protected override void OnResize(EventArgs eventArgs)
        {
            // A size change voids every cached rectangle, the page size and the scroll bitmap, and
            // stops the scroll timer; the next paint rebuilds them.
            ResetVariables();
            if (_posInfoPanelAdapter != null)
            {
                _posInfoPanelAdapter.Size = new Size(Width, Height);
            }

            Invalidate();
            base.OnResize(eventArgs);
        }

        #region PosInfoPanel Properties

        #region Frame properties
        /// <summary>
        /// Setters that change geometry (border, title text, title position and font, image, image
        /// position, alignment, scroll mode) call ResetVariables so the layout is rebuilt; setters
        /// that change only colors just repaint.
        /// </summary>
        [Category("Appearance")]
        public PanelBorderStyles PanelBorderStyle
        {
            get
            {
                return _panelBorderStyle;
            }
            set
            {
                _panelBorderStyle = value;
                ResetVariables();
                Invalidate();
            }
        }
        #endregion

        #region Title properties
        [Category("Title")]
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                // Compared by value, so assigning the same text does not reset the layout.
                if (value != _title)
                {
                    _title = value;
                    ResetVariables();
                    Invalidate();
                }
            }
        }

        [Category("Title"), DefaultValue(InfoPanelTitlePositions.None)]
        public InfoPanelTitlePositions TitlePosition
        {
            get
            {
                return _titlePosition;
            }
            set
            {
                if (value != _titlePosition)
                {
                    _titlePosition = value;
                    ResetVariables();
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Compared by reference; the previous font is not disposed here.
        /// </summary>
        [Category("Title")]
        public Font TitleFont
        {
            get
            {
                return _titleFont;
            }
            set
            {
                if (value != _titleFont)
                {
                    _titleFont = value;
                    ResetVariables();
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Color.Transparent means no fill is painted behind the title.
        /// </summary>
        [Category("Title"), DefaultValue(typeof(Color), "Color.Transparent")]
        public Color TitleBackColor
        {
            get
            {
                return _titleBackColor;
            }
            set
            {
                if (value != _titleBackColor)
                {
                    _titleBackColor = value;
                    Invalidate();
                }
            }
        }

        [Category("Title"), DefaultValue(typeof(Color), "SystemColors.ControlText")]
        public Color TitleForeColor
        {
            get
            {
                return _titleForeColor;
            }
            set
            {
                if (value != _titleForeColor)
                {
                    _titleForeColor = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Used for the frame unless a skin supplies ContentBorderColor.
        /// </summary>
        [DefaultValue(typeof(Color), "Color.DimGray")]
        public Color BorderColor
        {
            get
            {
                return _borderColor;
            }
            set
            {
                if (value != _borderColor)
                {
                    _borderColor = value;
                    Invalidate();
                }
            }
        }

        #endregion

        #region Image properties
        [Category("Image"), DefaultValue(null)]
        public Image Image
        {
            get
            {
                return _image;
            }
            set
            {
                // Reference comparison: assigning the same Image again changes nothing, while a
                // different one disposes the old one first unless DoNotDisposeImage is set, so by
                // default the panel owns images given to it.
                if (value != _image)
                {
                    DisposeImage();
                    _image = value;
                    ResetVariables();
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Disposes the current image unless DoNotDisposeImage is set; the _image reference itself
        /// is kept.
        /// </summary>
        public void DisposeImage()
        {
            if (!DoNotDisposeImage)
            {
                _image?.Dispose();
            }
        }

        /// <summary>
        /// Top and Bottom take at most 30% of the body height, Left and Right at most 30% of its
        /// width, and Center draws behind the whole body; see DrawImage.
        /// </summary>
        [Category("Image"), DefaultValue(InfoPanelImagePositions.Center)]
        public InfoPanelImagePositions ImagePosition
        {
            get
            {
                return _imagePosition;
            }
            set
            {
                if (value != _imagePosition)
                {
                    _imagePosition = value;
                    ResetVariables();
                    Invalidate();
                }
            }
        }
        #endregion

        #region Text properties
        /// <summary>
        /// Stored text as InfoText lines: CRLF, CR and LF each count as one line break.
        /// </summary>
        public static string[] SplitInfoText(string text)
        {
            // Listing CRLF before CR and LF makes a CRLF pair one break rather than two;
            // StringSplitOptions.None keeps empty lines, so "a\r\n\r\nb" gives "a", "" and "b".
            return text.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);
        }

        /// <summary>
        /// Compared by reference, so editing items of the current array and assigning it again does
        /// not repaint.
        /// </summary>
        [Category("Text"), DefaultValue(null)]
        /// <summary>
        /// Items from the array cannot be null
        /// </summary>
        public string[] InfoText
        {
            get
            {
                // Null entries are replaced inside the stored array itself, so later readers,
                // including DrawText's IndexOf calls, never see null.
                if (_infoText != null)
                {
                    for (int c = 0; c < _infoText.Length; c++)
                    {
                        if (_infoText[c] == null)
                        {
                            _infoText[c] = "";
                        }
                    }
                }
                return _infoText;
            }
            set
            {
                if (value != _infoText)
                {
                    _infoText = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Recomputed on each read: sample text in design view, the current time for the DateTime
        /// function, otherwise InfoText. Paint code reads it several times per paint, and each read
        /// may build a fresh array.
        /// </summary>
        private string[] DisplayText
        {
            get
            {
                if (ShowSampleText)
                {
                    return GetSampleText();
                }
                else if (FunctionCode == (int)InfoPanelFunctions.DateTime)
                {
                    // Formatted with the current culture's default date and time pattern.
                    return new string[] { DateTime.Now.ToString() };
                }
                return InfoText;
            }
        }

        private string[] GetSampleText()
        {
            // Starting from InfoText means FixedText, and any exception below, shows the panel's
            // real text.
            string[] sampleText = InfoText;
            try
            {
                // Enum.Parse on the number's string also accepts values not named in the enum;
                // those land in the default case.
                InfoPanelFunctions functionCode = (InfoPanelFunctions)Enum.Parse(typeof(InfoPanelFunctions), FunctionCode.ToString());
                switch (functionCode)
                {
                    case InfoPanelFunctions.FixedText:
                        break;
                    case InfoPanelFunctions.InfoText:
                        sampleText = new string[] {
                 Trl.T("Info text line 1"),
                 Trl.T("Info text line 2"),
                 Trl.T("Info text line 3"),
                 Trl.T("Info text line 4"),
                 Trl.T("Info text line 5"),
                 Trl.T("Info text line 6"),
                 Trl.T("Info text line 7"),
                 Trl.T("Info text line 8"),
                 Trl.T("Info text line 9"),
                 Trl.T("Info text line 10")};
                        break;
                    case InfoPanelFunctions.CurrentOperator:
                        sampleText = new string[] { Trl.T("123 Sample Operator") };
                        break;
                    case InfoPanelFunctions.Subtotal:
                        sampleText = new string[] { (1234.50M).ToString(Trl.AmountFormatString, Trl.LocalFormat) };
                        break;
                    case InfoPanelFunctions.ArticlesCount:
                        sampleText = new string[] { "123" };
                        break;
                    case InfoPanelFunctions.CurrentCourse:
                        // Parameter 1 gives the same text as the default; 2 and 3 select the other
                        // display variants.
                        sampleText = new string[] { Trl.T("12 Sample Course") };
                        if (FunctionParameter == 1)
                        {
                            sampleText = new string[] { Trl.T("12 Sample Course") };
                        }
                        if (FunctionParameter == 2)
                        {
                            sampleText = new string[] { Trl.T("Sample Course") };
                        }
                        if (FunctionParameter == 3)
                        {
                            sampleText = new string[] { Trl.T("Sample Course [12]") };
                        }
                        break;
                    case InfoPanelFunctions.AmountToPay:
                        sampleText = new string[] { (1234.50M).ToString(Trl.AmountFormatString, Trl.LocalFormat) };
                        break;
                    case InfoPanelFunctions.PaymentsResume:
                        sampleText = new string[] {
                 Trl.T("Payment 1: {0:N}", 1234.50M),
                 Trl.T("Payment 2: {0:N}", 1234.50M),
                 Trl.T("Payment 3: {0:N}", 1234.50M),
                 Trl.T("To pay: {0:N}", 1234.50M)};
                        break;
                    case InfoPanelFunctions.CurrentTable:
                        sampleText = new string[] { Trl.T("Hall {0} Table {1} Bill {2}", 1, 10, 1) };
                        break;
                    case InfoPanelFunctions.CurrentPricelevel:
                        sampleText = new string[] { Trl.T("12 Sample Pricelevel")};
                        break;
                    case InfoPanelFunctions.CustomerInfo:
                        sampleText = new string[] { Trl.T("123ABC Sample Customer Name") };
                        break;
                    case InfoPanelFunctions.CustomerInfoExtended:
                        sampleText = new string[] {
                            Trl.T("123ABC Sample Customer Name"),
                            Trl.T("Address"),
                            Trl.T("Town"),
                            Trl.T("Country"),
                            Trl.T("Fiscal Code")};
                        break;
                    case InfoPanelFunctions.DateTime:
                        sampleText = new string[] { "01/01/2007 13:32:45" };
                        break;
                    case InfoPanelFunctions.DistributionFiles:
                        sampleText = new string[] { Trl.T("[file set images"), Trl.T("and movies]") };
                        break;
                    case InfoPanelFunctions.ConnectAndSend:
                        sampleText = new string[] { Trl.T("Dialing...") };
                        break;
                    case InfoPanelFunctions.OnlineOffline:
                        sampleText = new string[] { Trl.T("Online") };
                        break;
                    case InfoPanelFunctions.PromotionSuggestedSale:
                        sampleText = new string[] { Trl.T("Suggested sale"), Trl.T("message...") };
                        break;
                    case InfoPanelFunctions.VATInfo:
                        sampleText = new string[] { Trl.T("Transaction VAT: n") };
                        break;
                    case InfoPanelFunctions.SplitDivideInfo:
                        sampleText = new string[] { Trl.T("Divide into in progress"), "", Trl.T("Split num.: 1 / 5"), Trl.T("Split global total: 4.00"), Trl.T("Split yet to pay: 2.00") };
                        break;
                    case InfoPanelFunctions.SelectedArticleInfo:
                        {
                            List<string> s = new List<string>();
                            s.Add(Trl.T("Selected article details"));
                            // A blank separator line appears only when the parameter is positive.
                            if (FunctionParameter > 0)
                            {
                                s.Add("");
                            }
                            // Values without a case here leave only the heading, plus the blank
                            // line if one was added.
                            switch ((InfoPanelSelectedArticleParameters)Enum.Parse(typeof(InfoPanelSelectedArticleParameters), FunctionParameter.ToString()))
                            {
                                case InfoPanelSelectedArticleParameters.Description:
                                    s.Add(Trl.T("Description"));
                                    break;
                                case InfoPanelSelectedArticleParameters.PrintoutNotes:
                                    s.Add(Trl.T("Printout notes"));
                                    break;
                                case InfoPanelSelectedArticleParameters.CurrentVATPercent:
                                    s.Add(Trl.T("VAT %"));
                                    break;
                                case InfoPanelSelectedArticleParameters.ShortDescription:
                                    s.Add(Trl.T("Short description"));
                                    break;
                            }
                            sampleText = s.ToArray();
                        }
                        break;
                    case InfoPanelFunctions.CurrentShop:
                        sampleText = new string[] { Trl.T("123 Sample Shop") };
                        break;
                    case InfoPanelFunctions.CurrentTill:
                        sampleText = new string[] { Trl.T("123 Sample Till") };
                        break;
                    case InfoPanelFunctions.CurrentSeatNumber:
                        sampleText = new string[] { Trl.T("Seat 3") };
                        break;
                    case InfoPanelFunctions.CurrentGuestsNumber:
                        sampleText = new string[] { Trl.T("Guests: 1") };
                        break;
                    case InfoPanelFunctions.HandheldLevels:
                        sampleText = new string[] { Trl.T("Battery 70%"), Trl.T("Radio 60%") };
                        break;
                    case InfoPanelFunctions.ComputerName:
                        sampleText = new string[] { Trl.T("Computer name") };
                        break;
                    case InfoPanelFunctions.SubtotalWithoutTax:
                        sampleText = new string[] {  (1234.50M).ToString(Trl.AmountFormatString, Trl.LocalFormat) };
                        break;
                    case InfoPanelFunctions.SoftwareVersion:
                        sampleText = new string[] { Trl.T("Software version") };
                        break;
                    case InfoPanelFunctions.TableOwner:
                        sampleText = new string[] { Trl.T("Table owner") };
                        break;
                    // Function codes not listed above show a generic placeholder.
                    default:
                        sampleText = new string[] { Trl.T("Plugin information") };
                        break;
                }
            }
            catch (Exception)
            {
            }
            // Exceptions from parsing or translation are swallowed, and the value assigned before
            // the failure, at first InfoText, is returned.
            return sampleText;
        }
        #endregion

        #region Text and Background properties
        /// <summary>
        /// Hides Control.ForeColor so a change repaints; a skin content fore color still takes
        /// precedence when painting.
        /// </summary>
        [Category("Text")]
        public new Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// DrawBodyText maps Top to Near, Bottom to Far and anything else to Center.
        /// </summary>
        [Category("Text"), DefaultValue(TextVerticalAlign.Center)]
        public TextVerticalAlign TextVerticalAlign
        {
            get
            {
                return _textVerticalAlign;
            }
            set
            {
                if (_textVerticalAlign != value)
                {
                    _textVerticalAlign = value;
                    ResetVariables();
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// DrawBodyText maps Left to Near, Center to Center and anything else to Far; column
        /// definitions override it per column in DrawText.
        /// </summary>
        [Category("Text"), DefaultValue(TextHorizontalAlign.Left)]
        public TextHorizontalAlign TextHorizontalAlign
        {
            get
            {
                return _textHorizontalAlign;
            }
            set
            {
                if (_textHorizontalAlign != value)
                {
                    _textHorizontalAlign = value;
                    ResetVariables();
                    Invalidate();
                }
            }
        }

        [Category("Text"), DefaultValue(ScrollModes.None)]
        public ScrollModes ScrollMode
        {
            get
            {
                return _scrollMode;
            }
            set
            {
                if (_scrollMode != value)
                {
                    // The lock keeps OnTimer out while the timer is replaced; the old timer is
                    // stopped and disposed, so no tick from the previous mode moves the new
                    // layout.
                    lock (this)
                    {
                        _scrollMode = value;
                        if (_refreshTimer != null)
                        {
                            StopTimer();
                            _refreshTimer.Dispose();
                        }
                        _refreshTimer = null;
                    }
                    ResetVariables();
                    Invalidate();
                }
            }
        }


        #endregion
        #endregion

        #region Reset variables

        /// <summary>
        /// Zeroes every cached layout value so the next OnPaint recomputes the title, image and
        /// body rectangles, the Switch page size and the Scroll bitmap, and it stops the refresh
        /// timer; DrawBodyText creates a new timer when the mode needs one.
        /// </summary>
        public void ResetVariables()
        {
            // Waits at most one second for the monitor held by painting and timer callbacks; if it
            // cannot get it, the reset is skipped and nothing is cleared.
            if (!Monitor.TryEnter(this, 1000))
            {
                return;
            }
            try
            {
                if (_refreshTimer != null)
                {
                    StopTimer();
                    _refreshTimer.Dispose();
                }
                _numLinesDisplayable = -1;
                currentTopPixel = 0;
                _titleRect = new RectangleF(0f, 0f, 0f, 0f);
                _imageRect = new RectangleF(0f, 0f, 0f, 0f);
                _bodyTextRect = new RectangleF(0f, 0f, 0f, 0f);

                // The adapter receives the zeroed rectangles now and the real ones once DrawTitle
                // lays out the title.
                _posInfoPanelAdapter?.SetRectangles(_titleRect, _bodyTextRect);

                _refreshTimer = null;
                // Disposing before nulling frees the bitmap's memory at once rather than at
                // garbage collection.
                bufferedImage?.Dispose();
                bufferedImage = null;
                Invalidate();
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        #endregion

        [Browsable(false)]
        public FileDistributionList DistributionItems
        {
            get
            {
                return _distributionItems;
            }
        }

        public void SetDistributionItems(FileDistributionList list, bool fadingDisabled)
        {
            // Without a parent nothing changes, since CreatePlayer also needs a parent before it
            // adds the player.
            if (Parent == null)
                return;

            // Work is done only when the list changes (see FileDistributionList.Equals); a null
            // list always passes and, because it has no items, removes the player.
            if (list == null || _distributionItems == null || !_distributionItems.Equals(list))
            {
                _distributionItems = list;
                if (_distributionItems != null && _distributionItems.Count > 0)
                {
                    if (player == null)
                    {
                        CreatePlayer();
                    }
                    if (player != null)
                    {
                        player.FadingDisabled = fadingDisabled;
                        // The out parameters report whether video is disabled and why;
                        // VideoDisabled and VideoDisabledReason read them back.
                        player.SetPlayerFiles(_distributionItems, out _videoDisabled, out _videoDisabledReason);
                    }
                }
                else if (player != null)
                {
                    // An empty or null list removes the player, and the panel shows body text
                    // again.
                    DestroyPlayer();
                }

                ResetVariables();
                Invalidate();
            }
        }

        [Browsable(false)]
        public bool VideoDisabled
        {
            get
            {
                return _videoDisabled;
            }
        }

        [Browsable(false)]
        public string VideoDisabledReason
        {
            get
            {
                return _videoDisabledReason;
            }
        }

        private void CreatePlayer()
        {
            // Off the UI thread the call is marshalled with Invoke. An InvalidOperationException,
            // for example while no window handle exists yet, is retried up to 20 times at 100 ms
            // intervals, about two seconds, and then dropped silently.
            if (this.InvokeRequired)
            {
                bool created = false;
                int retries = 0;
                while (!created && retries < 20)
                {
                    try
                    {
                        this.Invoke(new CreateDestroyPlayerDelegate(CreatePlayer));
                        created = true;
                    }
                    catch (System.InvalidOperationException)
                    {
                        retries++;
                        Thread.Sleep(100);
                    }
                }
                return;
            }

            // These checks run on the UI thread, where state may have changed since the marshalled
            // call was queued.
            if (player != null)
                return;

            if (Parent == null)
                return;

            player = new PosPlayer();

            // Placement mirrors contentsRectangle from OnPaintBackground: for a 200 x 100 panel
            // the square frame gives (2, 2) sized 195 x 95, and the other styles give (10, 10)
            // sized 179 x 79.
            Rectangle contentsPosition = new Rectangle(0, 0, Width - 1, Height - 1);
            Rectangle playerPosition;
            if (GetSkinnedPanelBorderStyle() == PanelBorderStyles.Square || (GetSkinnedPanelBorderStyle() == PanelBorderStyles.None && ShowSampleText))
            {
                playerPosition = new Rectangle(0, 0, contentsPosition.Width, contentsPosition.Height);
                playerPosition.Inflate(-2, -2);
            }
            else
            {
                playerPosition = new Rectangle(10, 10, contentsPosition.Width - 20, contentsPosition.Height - 20); //Rounded
            }
            player.Size = new Size(playerPosition.Width, playerPosition.Height);
            player.Location = new Point(playerPosition.Left, playerPosition.Top);

            Controls.Add(player);
        }

        private void DestroyPlayer()
        {
            // Runs on the UI thread through Invoke; exceptions from disposing or removing the
            // player are ignored, and the field is cleared either way.
            if (this.InvokeRequired)
            {
                this.Invoke(new CreateDestroyPlayerDelegate(DestroyPlayer));
                return;
            }

            if (player == null)
                return;
            try
            {
                player.Dispose();
                Controls.Remove(player);
            }
            catch (Exception)
            {
            }
            player = null;
        }

        #region Function Parameter
        /// <summary>
        /// Set to values from type InfoPanelFunctions
        /// </summary>
        public int FunctionCode
        {
            get
            {
                return _functionCode;
            }
            set
            {
                // Any change stops the clock timer first, so only the DateTime function keeps one
                // running.
                if (value != _functionCode)
                {
                    if (tmrDateTime != null)
                    {
                        tmrDateTime.Dispose();
                        tmrDateTime = null;
                    }

                    _functionCode = value;
                    // In sample mode the clock timer is not started; the sample shows a fixed date
                    // instead.
                    if (ShowSampleText)
                    {
                        Invalidate();
                        return;
                    }
                    if (value == Convert.ToInt32(InfoPanelFunctions.DateTime))
                    {
                        insideTimer = false;
                        lastTimerCheck = DateTime.MinValue;
                        // Polls every 300 ms after a 100 ms delay; DateTimeTimer repaints only
                        // when the second changes, so the clock updates about once per second.
                        tmrDateTime = new System.Threading.Timer(DateTimeTimer, null, 100, 300);
                    }
                }
            }
        }

        /// <summary>
        /// Set to values from type InfoPanelDisplayDishColumnParameters (default: 0) depending on FunctionCode = InfoPanelFunctions.CurrentCourse
        /// Set to values from type InfoPanelSelectedArticleParameters (default: 0) depending on FunctionCode = InfoPanelFunctions.SelectedArticleInfo
        /// </summary>
        public int FunctionParameter
        {
            get
            {
                return _functionParameter;
            }
            set
            {
                // Stored only: nothing is repainted or reset, so a change shows at the next
                // repaint.
                _functionParameter = value;
            }
        }
        #endregion

        #region Column definitions
        /// <summary>
        /// Clears column definitions previously set with AddColumnDefinition
        /// </summary>
        public void ClearColumnDefinitions()
        {
            // Changes take effect at the next paint or, in Scroll mode, once the bitmap is
            // rebuilt, since neither method repaints.
            columnDefinitions.Clear();
        }

        /// <summary>
        /// Adds column definition for text written into panel.
        /// Column count is columns added using this method. 
        /// InfoText is separated into columns using '\t' as separator
        /// </summary>
        public void AddColumnDefinition(TextHorizontalAlign align)
        {
            // Example: three columns Left, Center and Right split a body 300 px wide into three
            // 100 px columns.
            columnDefinitions.Add(align);
        }
        #endregion

        #region Timer

        public void StopTimer()
        {
            // OnTimer skips its ticks while this flag is set, and any video in the player is
            // stopped; the timer object keeps running until disposed.
            timerStopped = true;
            player?.VideoPlayer?.Stop();
        }

        /// <summary>
        /// Called right after each new refresh timer is created, so its ticks take effect.
        /// </summary>
        public void StartTimer()
        {
            timerStopped = false;
        }
        #endregion

        #region Drawing
        protected override void OnPaint(PaintEventArgs e)
        {
            // contentsRectangle is set by OnPaintBackground, so nothing is drawn until the
            // background stage has run once with a non-empty size.
            if (contentsRectangle.Width == 0 || contentsRectangle.Height == 0)
            {
                return;
            }

            // If a reset or timer tick holds the monitor for more than half a second the frame is
            // skipped; the next Invalidate paints again.
            if (!Monitor.TryEnter(this, 500))
            {
                return;
            }
            try
            {
                if (DrawInvalid)
                {
                    DrawRedCross(e);
                    return;
                }

                // With no title laid out, the body starts as the whole contents area; DrawTitle
                // and DrawImage then carve their parts out of it.
                if (_bodyTextRect.Width == 0f || _bodyTextRect.Height == 0f)
                {
                    _bodyTextRect = new RectangleF(contentsRectangle.Location, contentsRectangle.Size);
                }

                // Order matters: DrawTitle may replace the body rectangle, DrawImage shrinks it
                // for the image, and DrawBodyText uses what is left. Drawing the image first also
                // puts a centered image under the text.
                DrawTitle(e);
                DrawImage(e);
                DrawBodyText(e);

                if (DisplaySkinCheckbox && skinCheckBoxImage != null)
                {
                    e.Graphics.DrawImage(skinCheckBoxImage, new Point(Width - skinCheckBoxImage.Width, Height - skinCheckBoxImage.Height));
                }

                // Dashed lime outline over the full client area, drawn last so it lies above all
                // content.
                if (DrawFocusRectangle)
                {
                    using (Pen pen = new Pen(Color.Lime, 2f))
                    {
                        pen.DashStyle = DashStyle.DashDotDot;
                        Rectangle r = new Rectangle(0, 0, Width - 1, Height - 1);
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
        /// Chooses between placing the player, plain drawing, Switch paging and Scroll rendering,
        /// and creates the refresh timer the chosen mode needs.
        /// </summary>
        private void DrawBodyText(PaintEventArgs e)
        {
            if (_bodyTextRect.Width > 0f && _bodyTextRect.Height > 0f)
            {
                Rectangle contenetsPanelRect = new Rectangle(0, 0, Width, Height);

                // Disposed at the end of this method; DrawText may change its Alignment per
                // column.
                StringFormat format = new StringFormat();
                if (TextVerticalAlign == TextVerticalAlign.Top)
                {
                    format.LineAlignment = StringAlignment.Near;
                }
                else if (TextVerticalAlign == TextVerticalAlign.Bottom)
                {
                    format.LineAlignment = StringAlignment.Far;
                }
                else
                {
                    format.LineAlignment = StringAlignment.Center;
                }

                if (TextHorizontalAlign == TextHorizontalAlign.Left)
                {
                    format.Alignment = StringAlignment.Near;
                }
                else if (TextHorizontalAlign == TextHorizontalAlign.Center)
                {
                    format.Alignment = StringAlignment.Center;
                }
                else
                {
                    format.Alignment = StringAlignment.Far;
                }

                string text;
                // With no text, a distribution panel that has no files yet shows a download
                // message; other functions show nothing.
                if (DisplayText == null)
                {
                    text = "";
                    if (FunctionCode == Convert.ToInt32(InfoPanelFunctions.DistributionFiles) && (DistributionItems == null || DistributionItems.Count == 0))
                    {
                        text = Trl.T("...download...");
                    }
                }
                else
                {
                    // Lines are joined with LF so GDI+ draws one string that contains line breaks.
                    text = string.Join("\n", DisplayText);
                }

                // A distribution panel with a player only moves the player 1 px inside the body
                // area while their bounds differ; once they match, later paints go on to the text
                // branches below.
                if (FunctionCode == Convert.ToInt32(InfoPanelFunctions.DistributionFiles) && player != null && player.Bounds != Rectangle.Truncate(_bodyTextRect))
                {
                    _bodyTextRect.Inflate(-1, -1);
                    player.Bounds = Rectangle.Truncate(_bodyTextRect);
                }
                else if (DesignMode || Disposing || ScrollMode == ScrollModes.None)
                {
                    // Design view, disposing and ScrollMode None draw all text at once, with
                    // column definitions applied.
                    DrawText(e.Graphics, text, _bodyTextRect, format);
                }
                else if (ScrollMode == ScrollModes.Switch)
                {
                    if (_numLinesDisplayable < 0)
                    {
                        // Page size is measured once per reset; see CalculateDisplay.
                        CalculateDisplay(e.Graphics, _bodyTextRect);
                    }
                    if (DisplayText != null && _numLinesDisplayable < DisplayText.Length)
                    {
                        text = "";
                        for (int index = currentLineIndex; index < DisplayText.Length && index - currentLineIndex < _numLinesDisplayable; index++)
                        {
                            text += DisplayText[index] + "\n";
                        }

                        // The paging timer is created once, ticks every 2 seconds after a 2-second
                        // delay, and lasts until ResetVariables or a mode change disposes it.
                        if (_refreshTimer == null)
                        {
                            _refreshTimer = new System.Threading.Timer(OnTimer, null, 2000, 2000);
                            StartTimer();
                        }
                    }
                    // Switch mode calls DrawString directly, so column definitions do not apply
                    // here.
                    using (SolidBrush textBrush = new SolidBrush(GetSkinnedForeColor()))
                    {
                        e.Graphics.DrawString(text, GetSkinnedFont(), textBrush, _bodyTextRect, format);
                    }
                }
                else if (ScrollMode == ScrollModes.Scroll)
                {
                    // The bitmap is built once per reset; later paints only copy a slice of it.
                    if (bufferedImage == null)
                    {
                        // A running scroll timer is dropped because the new bitmap may no longer
                        // need scrolling.
                        if (_refreshTimer != null)
                        {
                            StopTimer();
                            _refreshTimer.Dispose();
                            _refreshTimer = null;
                        }
                        SizeF size = e.Graphics.MeasureString(text, GetSkinnedFont(), (int)_bodyTextRect.Width, format);
                        size.Width = _bodyTextRect.Width;
                        // The bitmap is as wide as the body and at least as tall, so short text
                        // still fills the whole area with the background color.
                        size.Height = Math.Max(size.Height, _bodyTextRect.Height);
                        // With columns the real height is known only after DrawText runs, so five
                        // times the height is reserved and the unused part is cut off below.
                        if (columnDefinitions.Count > 0)
                        {
                            size.Height *= 5;
                        }

                        // A Bitmap cannot have a zero dimension, so both sizes are held at 1 pixel
                        // or more.
                        if ((int)size.Width < 1)
                        {
                            size.Width = 1;
                        }
                        if ((int)size.Height < 1)
                        {
                            size.Height = 1;
                        }

                        bufferedImage?.Dispose();
                        bufferedImage = new Bitmap((int)size.Width, (int)size.Height);
                        using (Graphics bufferGraphics = Graphics.FromImage(bufferedImage))
                        {
                            // Clearing with the back color matters because the whole bitmap is
                            // later copied over the body area.
                            bufferGraphics.Clear(GetSkinnedBackColor());
                            RectangleF rect = new RectangleF(0f, 0f, size.Width, size.Height);
                            if (columnDefinitions.Count == 0)
                            {
                                using (SolidBrush textBrush = new SolidBrush(GetSkinnedForeColor()))
                                {
                                    bufferGraphics.DrawString(text, GetSkinnedFont(), textBrush, rect, format);
                                }
                            }
                            else
                            {
                                // DrawText returns the used height and the bitmap is cropped to
                                // it; e.g. 500 px reserved but 120 px used gives a 120 px bitmap,
                                // and that height also decides whether scrolling is needed.
                                rect = DrawText(bufferGraphics, text, rect, format);
                                if (rect.Height != size.Height)
                                {
                                    // DrawImageUnscaled copies the top rows of the old bitmap into
                                    // the smaller one before the old one is disposed.
                                    Bitmap bmp = new Bitmap((int)rect.Width, (int)rect.Height);
                                    using (Graphics bmpGraphics = Graphics.FromImage(bmp))
                                    {
                                        bmpGraphics.DrawImageUnscaled(bufferedImage, Rectangle.Round(rect));
                                    }
                                    bufferedImage?.Dispose();
                                    bufferedImage = bmp;
                                    size.Height = rect.Height;
                                }
                            }
                        }

                        // With an image centered behind the text, pixels in the background color
                        // become transparent so the image drawn earlier shows through.
                        if (Image != null && ImagePosition == InfoPanelImagePositions.Center)
                        {
                            bufferedImage.MakeTransparent(GetSkinnedBackColor());
                        }

                        // Scrolling starts only when the text is taller than the body area. The
                        // first step comes after 2 seconds, then one
                        // every 200 ms. At 5 pixels per tick that is 25 pixels per second.
                        if (size.Height > _bodyTextRect.Height)
                        {
                            _refreshTimer = new System.Threading.Timer(OnTimer, null, 2000, 200);
                            StartTimer();
                        }
                    }

                    // Without a timer the text fits, and the bitmap is drawn once at the body's
                    // top-left corner.
                    if (_refreshTimer == null)
                    {
                        e.Graphics.DrawImage(bufferedImage, _bodyTextRect.Left, _bodyTextRect.Top);
                    }
                    else
                    {
                        // Nearest-neighbour sampling copies the slice pixel for pixel, without
                        // blurring.
                        e.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
                        e.Graphics.DrawImage(bufferedImage,
                                                new RectangleF(_bodyTextRect.Left, _bodyTextRect.Top, _bodyTextRect.Width, _bodyTextRect.Height),
                                                new RectangleF(0f, currentTopPixel, _bodyTextRect.Width, _bodyTextRect.Height),
                                                GraphicsUnit.Pixel);

                        // Near the end of the bitmap its top rows fill the gap below, so the text
                        // loops continuously. Example: bitmap 300 px, body 100 px, currentTopPixel
                        // 250: rows 250-299 fill the top 50 px, rows 0-49 the bottom 50 px, and a
                        // gray line marks the join 50 px down.
                        if (bufferedImage.Height - currentTopPixel < _bodyTextRect.Height)
                        {
                            e.Graphics.DrawImage(bufferedImage,
                                                    new RectangleF(_bodyTextRect.Left,
                                                                    _bodyTextRect.Top + (bufferedImage.Height - currentTopPixel),
                                                                    _bodyTextRect.Width,
                                                                    _bodyTextRect.Height - (bufferedImage.Height - currentTopPixel)),
                                                    new RectangleF(0f, 0f,
                                                                    bufferedImage.Width,
                                                                    _bodyTextRect.Height - (bufferedImage.Height - currentTopPixel)),
                                                    GraphicsUnit.Pixel);

                            using (Pen pen = new Pen(Color.DarkGray))
                            {
                                e.Graphics.DrawLine(pen,
                                new PointF(_bodyTextRect.Left, _bodyTextRect.Top + (bufferedImage.Height - currentTopPixel)),
                                new PointF(_bodyTextRect.Left + _bodyTextRect.Width, _bodyTextRect.Top + (bufferedImage.Height - currentTopPixel)));
                            }
                        }
                    }
                }
                format.Dispose();
            }
        }

        /// <summary>
        /// Lays out the image once per reset, taking its space from the body rectangle, then draws
        /// it scaled into _imageRect on every paint.
        /// </summary>
        private void DrawImage(PaintEventArgs e)
        {
            if (Image != null)
            {
                if (_imageRect.Width == 0f || _imageRect.Height == 0f)
                {
                    RectangleF workRect;
                    if (ImagePosition == InfoPanelImagePositions.Top)
                    {
                        // The strip is the smaller of the image's own height and 30% of the body:
                        // a 40 px image in a 200 px body gets 40 px, a 100 px image gets 60 px.
                        float size = Math.Min(Image.Height, _bodyTextRect.Height * 0.3f);
                        workRect = new RectangleF(_bodyTextRect.X, _bodyTextRect.Y, _bodyTextRect.Width, size);
                        _bodyTextRect.Y += size;
                        _bodyTextRect.Height -= size;
                    }
                    else if (ImagePosition == InfoPanelImagePositions.Bottom)
                    {
                        float size = Math.Min(Image.Height, _bodyTextRect.Height * 0.3f);
                        workRect = new RectangleF(_bodyTextRect.X, _bodyTextRect.Bottom - size, _bodyTextRect.Width, size);
                        _bodyTextRect.Height -= size;
                    }
                    else if (ImagePosition == InfoPanelImagePositions.Left)
                    {
                        float size = Math.Min(Image.Width, _bodyTextRect.Width * 0.3f);
                        workRect = new RectangleF(_bodyTextRect.X, _bodyTextRect.Y, size, _bodyTextRect.Height);
                        _bodyTextRect.X += size;
                        _bodyTextRect.Width -= size;
                    }
                    else if (ImagePosition == InfoPanelImagePositions.Right)
                    {
                        float size = Math.Min(Image.Width, _bodyTextRect.Width * 0.3f);
                        workRect = new RectangleF(_bodyTextRect.Right - size, _bodyTextRect.Y, size, _bodyTextRect.Height);
                        _bodyTextRect.Width -= size;
                    }
                    else if (ImagePosition == InfoPanelImagePositions.Center)
                    {
                        // Center uses the whole body and leaves it unchanged, so the text is drawn
                        // over the image.
                        workRect = new RectangleF(_bodyTextRect.X, _bodyTextRect.Y, _bodyTextRect.Width, _bodyTextRect.Height);
                    }
                    else
                    {
                        // Any other position value puts the work area at the origin and does not
                        // shrink the body.
                        workRect = new RectangleF(0, 0, _bodyTextRect.Width, _bodyTextRect.Height);
                    }

                    CenterImage(workRect);
                }

                // The whole source image is stretched into _imageRect, which CenterImage sized to
                // keep the aspect ratio.
                RectangleF sourceRect = new RectangleF(0f, 0f, Image.Width, Image.Height);
                e.Graphics.DrawImage(Image, _imageRect, sourceRect, GraphicsUnit.Pixel);
            }
        }

        /// <summary>
        /// Fits the image into workRect keeping its aspect ratio, then positions it, returning
        /// unused width to the body when the image sits on the left.
        /// </summary>
        private void CenterImage(RectangleF workRect)
        {
            // The smaller scale factor wins: a 100 x 60 area and a 200 x 100 image give 0.5 and
            // 0.6, so 0.5, and the image becomes 100 x 50. The factor can exceed 1, enlarging
            // small images.
            float ratio = workRect.Width / Image.Width;
            ratio = Math.Min(ratio, workRect.Height / Image.Height);

            _imageRect = new RectangleF(workRect.X, workRect.Y, workRect.Width, workRect.Height);
            // Spare width: a Left image hands it back to the body (the body moves left and
            // widens), a Right image is pushed to the right edge, and other positions center it.
            if (Image.Width * ratio < workRect.Width)
            {
                float distance = workRect.Width - Image.Width * ratio;
                _imageRect.Width -= distance;
                switch (ImagePosition)
                {
                    case InfoPanelImagePositions.Left:
                        _bodyTextRect.X -= distance;
                        _bodyTextRect.Width += distance;
                        break;
                    case InfoPanelImagePositions.Right:
                        _imageRect.X += distance;
                        break;
                    case InfoPanelImagePositions.Top:
                    case InfoPanelImagePositions.Bottom:
                    case InfoPanelImagePositions.Center:
                        _imageRect.X += distance / 2f;
                        break;
                }
            }

            // Spare height is always split evenly above and below; in the 100 x 60 example the 10
            // px gap puts the image 5 px down.
            if (Image.Height * ratio < workRect.Height)
            {
                float distance = workRect.Height - Image.Height * ratio;
                _imageRect.Height -= distance;
                _imageRect.Y += distance / 2f;
            }
        }

        /// <summary>
        /// Measures and places the title once per reset, deriving the body rectangle again from
        /// contentsRectangle, then paints the title centered in its rectangle with an optional
        /// background fill.
        /// </summary>
        private void DrawTitle(PaintEventArgs e)
        {
            if (TitlePosition != InfoPanelTitlePositions.None && !string.IsNullOrEmpty(Title))
            {
                if (_titleRect.Width == 0f || _titleRect.Height == 0f)
                {
                    // The height of a sample with tall and descending letters sets a minimum title
                    // height, so a short title still gets a full line; a taller measured title,
                    // such as one with several lines, raises it.
                    SizeF size = e.Graphics.MeasureString("IOql", GetSkinnedTitleFont());
                    float maxSize = size.Height;

                    size = e.Graphics.MeasureString(Title, GetSkinnedTitleFont());
                    if (size.Height > maxSize)
                    {
                        maxSize = size.Height;
                    }

                    // Top and Bottom give the title the full width; Left and Right give it the
                    // measured title width, center it vertically, and leave the rest of the width
                    // to the body.
                    if (TitlePosition == InfoPanelTitlePositions.Top)
                    {
                        _titleRect = new RectangleF(contentsRectangle.Left, contentsRectangle.Top, contentsRectangle.Width, maxSize);
                        _bodyTextRect = new RectangleF(contentsRectangle.Left, _titleRect.Bottom, contentsRectangle.Width, contentsRectangle.Height - maxSize);
                    }
                    else if (TitlePosition == InfoPanelTitlePositions.Bottom)
                    {
                        _titleRect = new RectangleF(contentsRectangle.Left, contentsRectangle.Bottom - maxSize, contentsRectangle.Width, size.Height);
                        _bodyTextRect = new RectangleF(contentsRectangle.Left, contentsRectangle.Top, contentsRectangle.Width, contentsRectangle.Height - maxSize);
                    }
                    else if (TitlePosition == InfoPanelTitlePositions.Left)
                    {
                        _titleRect = new RectangleF(contentsRectangle.Left, contentsRectangle.Top + (contentsRectangle.Height - maxSize) / 2f, size.Width, size.Height);
                        _bodyTextRect = new RectangleF(contentsRectangle.Left + _titleRect.Width, contentsRectangle.Top, contentsRectangle.Width - _titleRect.Width, contentsRectangle.Height);
                    }
                    else if (TitlePosition == InfoPanelTitlePositions.Right)
                    {
                        _titleRect = new RectangleF(contentsRectangle.Right - size.Width, contentsRectangle.Top + (contentsRectangle.Height - maxSize) / 2f, size.Width, size.Height);
                        _bodyTextRect = new RectangleF(contentsRectangle.Left, contentsRectangle.Top, contentsRectangle.Width - _titleRect.Width, contentsRectangle.Height);
                    }
                    // The test adapter learns the new rectangles here.
                    _posInfoPanelAdapter?.SetRectangles(_titleRect, _bodyTextRect);
                }

                if (_titleRect.Width > 0f && _titleRect.Height > 0f)
                {
                    if (GetSkinnedTitleBackColor() != Color.Transparent)
                    {
                        using (SolidBrush brush = new SolidBrush(GetSkinnedTitleBackColor()))
                        {
                            e.Graphics.FillRectangle(brush, _titleRect);
                        }
                    }

                    StringFormat format = new StringFormat();
                    format.Alignment = StringAlignment.Center;
                    format.LineAlignment = StringAlignment.Center;

                    using (SolidBrush brush = new SolidBrush(GetSkinnedTitleForeColor()))
                    {
                        e.Graphics.DrawString(Title, GetSkinnedTitleFont(), brush, _titleRect, format);
                    }
                    format.Dispose();
                }
            }
        }

        /// <summary>
        /// Shown instead of all content while DrawInvalid is true: a light fill with two red
        /// diagonals across the contents area.
        /// </summary>
        private void DrawRedCross(PaintEventArgs e)
        {
            using (SolidBrush brush = new SolidBrush(Color.WhiteSmoke))
            {
                e.Graphics.FillRectangle(brush, contentsRectangle);
            }

            using (Pen pen = new Pen(Color.Red, 2f))
            {
                e.Graphics.DrawLine(pen, contentsRectangle.Left, contentsRectangle.Top, contentsRectangle.Right, contentsRectangle.Bottom);
                e.Graphics.DrawLine(pen, contentsRectangle.Right, contentsRectangle.Top, contentsRectangle.Left, contentsRectangle.Bottom);
            }
        }

        private void CalculateDisplay(Graphics g, RectangleF r)
        {
            SizeF size = g.MeasureString("lp", GetSkinnedFont());
            // Lines per page are the body height divided by the height of one line, rounded to the
            // nearest whole number: 50 px over 13 px is 3.85, so 4 lines, the last partly clipped.
            // Math.Round sends halves to the even number, so 2.5 gives 2.
            _numLinesDisplayable = (int)Math.Round(r.Height / size.Height, 0);
        }

        private void OnTimer(object state)
        {
            // Runs on a thread-pool thread; ticks are ignored while the panel is disposing or
            // after StopTimer.
            if (Disposing || timerStopped)
            {
                return;
            }
            // A tick that cannot get the monitor within 200 ms is dropped rather than queued.
            if (!Monitor.TryEnter(this, 200))
            {
                return;
            }
            try
            {
                if (ScrollMode == ScrollModes.Switch)
                {
                    // Moves one page on and wraps to 0 past the last line: 10 lines at 4 per page
                    // go 0, 4, 8, 0.
                    currentLineIndex += _numLinesDisplayable;
                    if (DisplayText == null || currentLineIndex >= DisplayText.Length)
                    {
                        currentLineIndex = 0;
                    }
                }
                else
                {
                    // Moves 5 px per tick and wraps once past the bitmap: a 300 px bitmap goes 0,
                    // 5 … 300, then 0, about 12 seconds per cycle at 200 ms.
                    currentTopPixel += 5;
                    if (bufferedImage == null || currentTopPixel > bufferedImage.Height)
                    {
                        currentTopPixel = 0;
                    }
                }
                // Invalidate only queues a repaint; the drawing itself happens later in OnPaint.
                Invalidate();
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Paints what lies behind the contents, draws the frame and sets contentsRectangle, which
        /// OnPaint needs before it draws anything.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            Rectangle fullRect = new Rectangle(0, 0, Width, Height);
            // Anti-aliasing smooths the arcs of the rounded frame.
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            if (Parent != null)
            {
                if (bufferedImageBackground == null)
                {
                    bufferedImageBackground = new Bitmap(fullRect.Width, fullRect.Height);
                }

                // Without a parent background image the parent's back color is used, so the panel
                // blends into a plain parent.
                if (Parent.BackgroundImage == null)
                {
                    Color col = Parent.BackColor;
                    e.Graphics.Clear(col);
                }
                else
                {
                    if (bufferedImageBackground != null)
                    {
                        bufferedImageBackground?.Dispose();
                    }
                    // Rebuilt on every background paint so it follows the panel's current position
                    // on the parent.
                    bufferedImageBackground = new Bitmap(fullRect.Width, fullRect.Height);
                    using (Graphics bufferGraphics = Graphics.FromImage(bufferedImageBackground))
                    {
                        // Parent coordinates of the area under this panel; copying that area from
                        // the parent's image makes the panel look see-through.
                        Rectangle workRect = new Rectangle(Left, Top, Width, Height);
                        // If the area lies inside the image it is copied directly; otherwise the
                        // image is first tiled across the parent's client area.
                        if (workRect.Right < Parent.BackgroundImage.Width && workRect.Bottom < Parent.BackgroundImage.Height)
                        {
                            bufferGraphics.DrawImage(Parent.BackgroundImage, new Rectangle(0, 0, bufferedImageBackground.Width, bufferedImageBackground.Height), workRect, GraphicsUnit.Pixel);
                        }
                        else
                        {
                            using (Bitmap tile = new Bitmap(Parent.ClientRectangle.Width, Parent.ClientRectangle.Height))
                            {
                                using (Graphics tileGraphics = Graphics.FromImage(tile))
                                {
                                    int x = 0;
                                    int y = 0;
                                    // Tiles row by row: a 64 x 64 image on a 200 x 150 parent is
                                    // drawn at x 0, 64, 128 and 192 on rows 0, 64 and 128, 12
                                    // tiles in all.
                                    while (x < tile.Width && y < tile.Height)
                                    {
                                        tileGraphics.DrawImage(Parent.BackgroundImage, new Point(x, y));
                                        x += Parent.BackgroundImage.Width;
                                        if (x >= tile.Width)
                                        {
                                            x = 0;
                                            y += Parent.BackgroundImage.Height;
                                        }
                                    }
                                }
                                bufferGraphics.DrawImage(tile, new Rectangle(0, 0, bufferedImageBackground.Width, bufferedImageBackground.Height), workRect, GraphicsUnit.Pixel);
                            }
                        }
                    }
                    e.Graphics.DrawImage(bufferedImageBackground, new Point(0, 0));
                }
            }

            Rectangle panelRect = new Rectangle(0, 0, fullRect.Width - 1, fullRect.Height - 1);
            // A frame is drawn unless the style is None; in sample mode a None panel still gets a
            // dashed outline so its bounds stay visible.
            if (GetSkinnedPanelBorderStyle() != PanelBorderStyles.None || ShowSampleText)
            {
                using (Pen pen = new Pen(GetSkinnedBorderColor(), 1f))
                {
                    if (GetSkinnedPanelBorderStyle() == PanelBorderStyles.Square || (GetSkinnedPanelBorderStyle() == PanelBorderStyles.None && ShowSampleText))
                    {
                        if (GetSkinnedPanelBorderStyle() == PanelBorderStyles.None && ShowSampleText)
                        {
                            pen.DashStyle = DashStyle.DashDotDot;
                        }

                        // The back color is filled only inside a frame; a None panel outside
                        // sample mode shows the parent's background behind its text.
                        using (SolidBrush brush = new SolidBrush(GetSkinnedBackColor()))
                        {
                            e.Graphics.FillRectangle(brush, panelRect);
                        }

                        e.Graphics.DrawRectangle(pen, panelRect);
                        // Contents sit 2 px inside the 1 px border; for a 200 x 100 panel that is
                        // (2, 2) sized 195 x 95.
                        contentsRectangle = new Rectangle(0, 0, panelRect.Width, panelRect.Height);
                        contentsRectangle.Inflate(-2, -2);
                    }
                    else
                    {
                        // Rounded outline built from four straight edges and four 90-degree arcs
                        // of a 20 px circle, giving a 10 px corner radius.
                        using (GraphicsPath roundRect = new GraphicsPath())
                        {
                            roundRect.AddLine(10, 0, 10 + panelRect.Width - 20, 0);
                            roundRect.AddArc(panelRect.Width - 20, 0, 20, 20, 270, 90);

                            roundRect.AddLine(panelRect.Width, 10, panelRect.Width, 10 + panelRect.Height - 20);
                            roundRect.AddArc(panelRect.Width - 20, panelRect.Height - 20, 20, 20, 0, 90);

                            roundRect.AddLine(10 + panelRect.Width - 20, panelRect.Height, 10, panelRect.Height);
                            roundRect.AddArc(0, panelRect.Height - 20, 20, 20, 90, 90);

                            roundRect.AddLine(0, 10 + panelRect.Height - 20, 0, 10);
                            roundRect.AddArc(0, 0, 20, 20, 180, 90);

                            using (SolidBrush brush = new SolidBrush(GetSkinnedBackColor()))
                            {
                                e.Graphics.FillPath(brush, roundRect);
                            }

                            e.Graphics.DrawPath(pen, roundRect);
                            // Contents sit 10 px in from every side, so text stays clear of the
                            // corners.
                            contentsRectangle = new Rectangle(10, 10, panelRect.Width - 20, panelRect.Height - 20);
                        }
                    }
                }
            }
            else
            {
                // Without a frame the whole client area, less its last row and column, is content.
                contentsRectangle = panelRect;
            }
        }

        /// <summary>
        /// Scales size, position and both fonts; fonts follow the vertical factor only, so a 10 pt
        /// font with yScaleFactor 1.5 becomes 15 pt.
        /// </summary>
        public void ScaleXY(float xScaleFactor, float yScaleFactor, bool scalePosition)
        {
            SuspendLayout();
            // Casting truncates: a width of 201 at 0.5 becomes 100.
            Width = (int)(Width * xScaleFactor);
            Height = (int)(Height * yScaleFactor);
            Left = (int)(Left * xScaleFactor);
            Top = (int)(Top * yScaleFactor);
            // The source is the skinned font, so an active skin font family becomes the panel's
            // own Font afterwards.
            Font = new Font(GetSkinnedFont().FontFamily, GetSkinnedFont().Size * yScaleFactor, GetSkinnedFont().Style);
            if (GetSkinnedTitleFont() != null)
            {
                TitleFont = new Font(GetSkinnedTitleFont().FontFamily, GetSkinnedTitleFont().Size * yScaleFactor, GetSkinnedTitleFont().Style);
            }
            ResetVariables();
            ResumeLayout();
            Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            // Runs once; later calls return at once.
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                // The refresh timer is stopped under the monitor only if it can be had within 500
                // ms.
                if (Monitor.TryEnter(this, 500))
                {
                    if (_refreshTimer != null)
                    {
                        StopTimer();
                        _refreshTimer.Dispose();
                        _refreshTimer = null;
                    }
                    Monitor.Exit(this);
                }

                // Removes the player on the UI thread, then stops the clock timer and frees the
                // cached skin fonts.
                DestroyPlayer();

                if (tmrDateTime != null)
                {
                    tmrDateTime.Dispose();
                    tmrDateTime = null;
                }
                skinnedTitleFont?.Dispose();
                skinnedTitleFont = null;
                skinnedContentFont?.Dispose();
                skinnedContentFont = null;
            }
            disposed = true;
            base.Dispose(disposing);
        }

        /// <summary>
        /// While true, OnPaint draws only the red cross.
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
                    Invalidate();
                }
            }
        }
        #endregion      

        public void SetVisible(bool visible)
        {
            Visible = visible;
        }

        /// <summary>
        /// While true, a dashed lime outline is drawn over the panel.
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
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Draws body text into mainRect and returns the area used. With no columns the given text
        /// is drawn in one call; with columns each DisplayText line is split on tabs into the
        /// defined columns and rows are stacked downward, so the text argument is used only in the
        /// no-column case.
        /// </summary>
        private RectangleF DrawText(Graphics g, string text, RectangleF mainRect, StringFormat sf)
        {
            // Without columns, or with no lines, the returned rectangle is mainRect unchanged.
            RectangleF retRect = mainRect;
            if (columnDefinitions.Count == 0)
            {
                using (SolidBrush textBrush = new SolidBrush(GetSkinnedForeColor()))
                {
                    g.DrawString(text, GetSkinnedFont(), textBrush, mainRect, sf);
                }
            }
            else if (DisplayText != null && DisplayText.Length != 0)
            {
                // All columns get equal widths.
                float width = mainRect.Width / columnDefinitions.Count;
                float top = mainRect.Top;

                for (int lineIndex = 0; lineIndex < DisplayText.Length; lineIndex++)
                {
                    string restOfLine = DisplayText[lineIndex];
                    float maxHeight = 0;

                    for (int columnIndex = 0; columnIndex < columnDefinitions.Count; columnIndex++)
                    {
                        string columnText;
                        // The last column takes the whole remainder, tabs included: with three
                        // columns, "1\tTea\t2.50\tX" gives "1", "Tea" and "2.50\tX".
                        if (columnIndex == columnDefinitions.Count - 1)
                        {
                            columnText = restOfLine;
                        }
                        else
                        {
                            // A tab at index 0 does not split: the whole line goes into this
                            // column and later columns get empty text.
                            int separatorIndex = restOfLine.IndexOf('\t');
                            if (separatorIndex > 0)
                            {
                                columnText = restOfLine.Substring(0, separatorIndex);
                                restOfLine = restOfLine.Substring(separatorIndex + 1);
                            }
                            else
                            {
                                columnText = restOfLine;
                                restOfLine = "";
                            }
                        }

                        // The caller's StringFormat is changed per column and keeps the last
                        // column's alignment afterwards.
                        TextHorizontalAlign align = columnDefinitions[columnIndex];
                        if (align == TextHorizontalAlign.Left)
                        {
                            sf.Alignment = StringAlignment.Near;
                        }
                        else if (align == TextHorizontalAlign.Center)
                        {
                            sf.Alignment = StringAlignment.Center;
                        }
                        else if (align == TextHorizontalAlign.Right)
                        {
                            sf.Alignment = StringAlignment.Far;
                        }
                        // Each column is measured at its own width and the row grows to the
                        // tallest column seen so far; earlier columns of the row were drawn with
                        // the height known at that time.
                        SizeF size = g.MeasureString(columnText, GetSkinnedFont(), (int)width, sf);
                        maxHeight = Math.Max(maxHeight, size.Height);
                        RectangleF workRect = new RectangleF(mainRect.X + width * columnIndex, top, width, maxHeight);

                        using (SolidBrush textBrush = new SolidBrush(GetSkinnedForeColor()))
                        {
                            g.DrawString(columnText, GetSkinnedFont(), textBrush, workRect, sf);
                        }
                    }
                    // The next row starts below the tallest column of this one.
                    top += maxHeight;
                }
                // The height is the final top coordinate, which equals the used height when
                // mainRect starts at y 0, as it does for the scroll bitmap.
                retRect = new RectangleF(mainRect.X, mainRect.Y, mainRect.Width, top);
            }
            return retRect;
        }
        #region ControlCube TransferData

        #region Define other data
        #endregion

        #region Get TransferData


        #region IDataRow
        #endregion

        #region IDataTransfer2DBase
        #endregion
        #endregion

        #region Set TransferData


        #region IDataRow
        #endregion

        #region IDataTransfer2DBase
        #endregion
        #endregion
        #endregion

        #region MouseDown

        /// <summary>
        /// Set only while a title is shown and laid out; otherwise the previous value stays.
        /// </summary>
        public bool LastMouseDownOnTitle { get; private set; }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (TitlePosition != InfoPanelTitlePositions.None && _titleRect.Width > 0f && _titleRect.Height > 0f)
            {
                LastMouseDownOnTitle = _titleRect.Contains(e.Location);
            }
            base.OnMouseDown(e);
        }
        #endregion

        #region DateTime
        /// <summary>
        /// Clock poll on a thread-pool thread; insideTimer drops a callback that starts while
        /// another is still running.
        /// </summary>
        private void DateTimeTimer(object o)
        {
            if (insideTimer)
            {
                return;
            }
            insideTimer = true;

            try
            {
                // Only the seconds field is compared; with checks every 300 ms that is enough to
                // repaint once per second.
                if (DateTime.Now.Second != lastTimerCheck.Second)
                {
                    lastTimerCheck = DateTime.Now;
                    Invalidate();
                }
            }
            finally
            {
                insideTimer = false;
            }
        }
        #endregion

        #region SetTranslations
        // *** TRANSLATIONS HANDLING ***
        public void Translate(int languageId)
        {
            // Entries with LanguageID 0 apply to every language. The loop stops at the first entry
            // whose id exceeds the requested one, so Translations must be sorted by LanguageID
            // ascending; a later matching entry overwrites an earlier one for the same field.
            if (Translations != null)
            {
                foreach (Translation thisTrans in Translations)
                {
                    if (thisTrans.LanguageID == languageId || thisTrans.LanguageID == 0)
                    {
                        thisTrans.SetTranslation(this);
                    }
                    else if (thisTrans.LanguageID > languageId)
                    {
                        break;
                    }
                }
            }
        }
        #endregion

        #region Skin handling

        /// <summary>
        /// While true, the shared check-mark bitmap is drawn in the bottom-right corner.
        /// </summary>
        public bool DisplaySkinCheckbox
        {
            get
            {
                return _displayCheckbox;
            }
            set
            {
                if (_displayCheckbox != value)
                {
                    _displayCheckbox = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Replaces the whole skin, so a field passed as null or DBNull falls back to the panel's
        /// own property even if an earlier skin set it. Colors go through ColorsHelper.GetColor,
        /// and only a repaint follows; the cached layout is kept.
        /// </summary>
        public void AssignSkinData
        (
            object titleFontNameField,
            object titleBackColorField,
            object titleForeColorField,
            object contentFontNameField,
            object contentBackColorField,
            object contentForeColorField,
            object borderStyleField,
            object contentBorderColor
        )
        {
            skin = new SkinData();
            if (titleFontNameField != null && titleFontNameField != DBNull.Value)
            {
                skin.TitleFontName = titleFontNameField.ToString();
            }
            if (titleBackColorField != null && titleBackColorField != DBNull.Value)
            {
                skin.TitleBackColor = QUAVORIX.Utilities.ColorsHelper.GetColor(titleBackColorField);
            }
            if (titleForeColorField != null && titleForeColorField != DBNull.Value)
            {
                skin.TitleForeColor = QUAVORIX.Utilities.ColorsHelper.GetColor(titleForeColorField);
            }
            if (contentFontNameField != null && contentFontNameField != DBNull.Value)
            {
                skin.ContentFontName = contentFontNameField.ToString();
            }
            if (contentBackColorField != null && contentBackColorField != DBNull.Value)
            {
                skin.ContentBackColor = QUAVORIX.Utilities.ColorsHelper.GetColor(contentBackColorField);
            }
            if (contentForeColorField != null && contentForeColorField != DBNull.Value)
            {
                skin.ContentForeColor = QUAVORIX.Utilities.ColorsHelper.GetColor(contentForeColorField);
            }
            if (borderStyleField != null && borderStyleField != DBNull.Value)
            {
                // Accepts an enum name or number; anything else makes Enum.Parse throw, leaving
                // the new skin partly filled.
                skin.BorderStyle = (PanelBorderStyles)Enum.Parse(typeof(PanelBorderStyles), borderStyleField.ToString());
            }
            if (contentBorderColor != null && contentBorderColor != DBNull.Value)
            {
                skin.ContentBorderColor = QUAVORIX.Utilities.ColorsHelper.GetColor(contentBorderColor);
            }
            Invalidate();
        }

        /// <summary>
        /// Panel properties apply again; cached skin fonts stay until their key changes or the
        /// panel is disposed.
        /// </summary>
        public void ClearSkinData()
        {
            skin = null;
            Invalidate();
        }

        public bool SkinApplied
        {
            get
            {
                return (skin != null);
            }
        }

        /// <summary>
        /// An exempted element uses the panel's own property even while a skin is applied; the
        /// change shows at the next paint because nothing is invalidated here.
        /// </summary>
        public void SkipSkinElement(SkinElements elementToSkip, bool skip)
        {
            switch (elementToSkip)
            {
                case SkinElements.TitleBackColor:
                    _skipTitleBackColor = skip;
                    break;
                case SkinElements.TitleForeColor:
                    _skipTitleForeColor = skip;
                    break;
                case SkinElements.TitleFontName:
                    _skipTitleFontName = skip;
                    break;
                case SkinElements.ContentBackColor:
                    _skipContentBackColor = skip;
                    break;
                case SkinElements.ContentForeColor:
                    _skipContentForeColor = skip;
                    break;
                case SkinElements.ContentFontName:
                    _skipContentFontName = skip;
                    break;
                case SkinElements.BorderStyle:
                    _skipBorderStyle = skip;
                    break;
            }
        }
        #endregion

        #region Skin Helpers
        private Font GetSkinnedTitleFont()
        {
            // The skin family is used only when it is set and not skipped; otherwise TitleFont is
            // returned as it is.
            if (skin == null || string.IsNullOrEmpty(skin.TitleFontName) || _skipTitleFontName)
            {
                return TitleFont;
            }
            return GetCachedFont(ref skinnedTitleFont, ref skinnedTitleFontKey, skin.TitleFontName, TitleFont);
        }

        /// <summary>
        /// The font is created once per family, size and style and reused. It keeps the given
        /// font's size and style and takes only the family from the skin.
        /// </summary>
        private static Font GetCachedFont(ref Font cache, ref string cacheKey, string fontName, Font template)
        {
            // The key joins family, size and style, e.g. family X at 12 pt bold gives "X|12|Bold",
            // so any change of the template's size or style builds a new font.
            string key = fontName + "|" + template.Size + "|" + template.Style;
            if (cache == null || cacheKey != key)
            {
                // The old cached font is disposed here, so a Font obtained earlier must not be
                // kept across such a change.
                cache?.Dispose();
                cache = FontEx.Create(fontName, template.Size, template.Style);
                cacheKey = key;
            }
            return cache;
        }

        /// <summary>
        /// Each skin getter returns the skin value only when a skin is applied, the value is set
        /// and the element is not skipped; otherwise it returns the panel's own property.
        /// </summary>
        private Color GetSkinnedTitleBackColor()
        {
            if (skin == null || skin.TitleBackColor == null || _skipTitleBackColor)
            {
                return TitleBackColor;
            }
            return skin.TitleBackColor.Value;
        }

        private Color GetSkinnedTitleForeColor()
        {
            if (skin == null || skin.TitleForeColor == null || _skipTitleForeColor)
            {
                return TitleForeColor;
            }
            return skin.TitleForeColor.Value;
        }

        /// <summary>
        /// Content font: the skin family with the base Font's size and style, or base.Font itself.
        /// </summary>
        private Font GetSkinnedFont()
        {
            if (skin == null || string.IsNullOrEmpty(skin.ContentFontName) || _skipContentFontName)
            {
                return base.Font;
            }
            return GetCachedFont(ref skinnedContentFont, ref skinnedContentFontKey, skin.ContentFontName, base.Font);
        }

        private Color GetSkinnedBackColor()
        {
            if (skin == null || skin.ContentBackColor == null || _skipContentBackColor)
            {
                return base.BackColor;
            }
            return skin.ContentBackColor.Value;
        }

        private Color GetSkinnedForeColor()
        {
            if (skin == null || skin.ContentForeColor == null || _skipContentForeColor)
            {
                return ForeColor;
            }
            return skin.ContentForeColor.Value;
        }

        /// <summary>
        /// No skip flag applies to the border color.
        /// </summary>
        private Color GetSkinnedBorderColor()
        {
            if (skin == null || skin.ContentBorderColor == null)
            {
                return BorderColor;
            }
            return skin.ContentBorderColor.Value;
        }

        /// <summary>
        /// OnPaintBackground and CreatePlayer both call this, so the painted frame and the player's
        /// position follow the same style.
        /// </summary>
        private PanelBorderStyles GetSkinnedPanelBorderStyle()
        {
            if (skin == null || skin.BorderStyle == null || _skipBorderStyle)
            {
                return PanelBorderStyle;
            }
            return skin.BorderStyle.Value;
        }
        #endregion
    }
    #endregion
}
