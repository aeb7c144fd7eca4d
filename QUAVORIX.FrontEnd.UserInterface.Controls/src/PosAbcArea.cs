/*
 * A panel that lays out a caller-supplied array of PosButton2 buttons in a grid of Rows by
 * Columns, one page at a time. When the buttons exceed one page, it adds previous and next buttons
 * and a page counter. Until Setup first runs, it paints a dashed design outline and, once skin
 * data is assigned, a checkbox image. Setup rebuilds the layout: it removes old children, creates
 * the paging buttons before the inner panel so that panel can shrink away from them, and fills the
 * current page. The paging clicks refill the inner panel through ChangePage, while Translate and
 * the two AssignSkinData overloads update text and colours.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.UserInterface.Controls
{
    public sealed class PosAbcArea : Panel, IMoveableControl, ICopyAndPasteControl
    {
        public int PosAbcAreaID;
        public int LogicalAbcAreaID;

        /// <summary>
        /// The inner container for the grid buttons; each Setup creates it anew and may shrink it
        /// away from the paging buttons.
        /// </summary>
        private Panel ButtonsPanel;

        /// <summary>
        /// The paging controls exist only when the buttons exceed one page and are null otherwise,
        /// which the colour methods check before using them.
        /// </summary>
        private PosButton2 btnPrevPage;
        private PosButton2 btnPageNum;
        private PosButton2 btnNextPage;

        public int Rows { get; set; }
        public int Columns { get; set; }
        /// <summary>
        /// The buttons stay owned by the caller; Setup and paging move them into ButtonsPanel, and
        /// Translate skips null entries.
        /// </summary>
        public PosButton2[] Buttons { get; set; }
        /// <summary>
        /// AddScrollButtons overwrites Automatic with Horizontal or Vertical the first time it
        /// runs.
        /// </summary>
        public ScrollModes ScrollMode { get; set; }

        /// <summary>
        /// The image is loaded once for all instances; a missing resource gives a 1×1 bitmap from
        /// GetBitmap instead of null.
        /// </summary>
        private static Bitmap skinCheckBoxImage = ControlHelper.GetBitmap("skins-ok.png");

        /// <summary>
        /// This holds the last language passed to Translate; 0 means none, so Setup re-applies only
        /// a language that was actually chosen.
        /// </summary>
        private int currentLanguageID;

        // Skins properties
        public bool ApplySkin { get; set; }

        /// <summary>
        /// The flag is true until the first Setup, and nothing sets it back, so the design outline
        /// disappears for good after that call.
        /// </summary>
        private bool _designMode = true;

        /// <summary>
        /// Panel background color can be configured
        /// </summary>
        /// <param name="skinRecord"></param>
        public void AssignSkinData(DbDataRecord skinRecord)
        {
            if (skinRecord != null)
            {
                // The background uses info_cont_bg_color and falls back to background_color_1 when
                // the first lookup yields null; each colour has a system colour passed as its
                // default.
                BackColor = ColorsHelper.GetSavedOrDefault(skinRecord["info_cont_bg_color"] ?? skinRecord["background_color_1"], SystemColors.Control);
                ForeColor = ColorsHelper.GetSavedOrDefault(skinRecord["info_cont_fg_color"], SystemColors.ControlText);
                DisplaySkinCheckbox = true;
            }
            else
            {
                // A null record hides the checkbox without changing the colours.
                DisplaySkinCheckbox = false;
            }
            Invalidate();
        }

        private bool _displayCheckbox;
        public bool DisplaySkinCheckbox
        {
            get { return _displayCheckbox; }
            set
            {
                // The value is compared first so that only an actual change causes a repaint.
                if (_displayCheckbox != value)
                {
                    _displayCheckbox = value;
                    Invalidate();
                }
            }
        }

        // Pagination
        private int currentPage = 1;
        /// <summary>
        /// For example, 3 rows by 4 columns allows 12 buttons per page.
        /// </summary>
        private int MaxButtonsPerPage => Rows * Columns;
        /// <summary>
        /// The count is rounded up, so 13 buttons at 12 per page give 2 pages. Buttons must be
        /// non-null and the page size non-zero, or this throws.
        /// </summary>
        private int MaxPages => (int)Math.Ceiling((decimal)Buttons.Length / MaxButtonsPerPage);

        public PosAbcArea()
        {
            // User painting, painting only in WM_PAINT and double buffering together keep the
            // panel from flickering as it redraws.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            MinimumSize = new Size(50, 50);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (_designMode)
            {
                // Before the first Setup, the area shows its dashed bounds, plus the checkbox
                // image in the bottom-right corner when skin data is assigned.
                var rectangle = new Rectangle(0, 0, Width, Height);

                using (var pen = new Pen(Color.DarkGray, 2f))
                {
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    if (DisplaySkinCheckbox && skinCheckBoxImage != null)
                    {
                        e.Graphics.DrawImage(skinCheckBoxImage, new Point(Width - skinCheckBoxImage.Width, Height - skinCheckBoxImage.Height));
                    }

                    e.Graphics.DrawRectangle(pen, rectangle);
                }
            }
        }

        public void Setup()
        {
            SuspendLayout();
            // Clearing Controls detaches the old inner panel and paging buttons before they are
            // disposed below.
            Controls.Clear();
            if (ButtonsPanel != null)
            {
                // The buttons belong to the caller, so they are taken out before the panel goes.
                ButtonsPanel.Controls.Clear();
                ButtonsPanel.Dispose();
                ButtonsPanel = null;
            }
            // The old paging buttons are always disposed; new ones are created only if the current
            // button count still needs them.
            btnPrevPage?.Dispose();
            btnPrevPage = null;
            btnPageNum?.Dispose();
            btnPageNum = null;
            btnNextPage?.Dispose();
            btnNextPage = null;

            // Reset page
            currentPage = 1;

            _designMode = false;

            // Check if buttons panel will be filled.
            if (Buttons?.Length > MaxButtonsPerPage)
            {
                // This call must come before SetupButtonsPanel, which shrinks the inner panel only
                // if btnPrevPage is already among Controls. A null Buttons array makes the
                // comparison above false.
                AddScrollButtons();
            }

            // Buttons panel
            SetupButtonsPanel();
            // FillButtonsPanel relies on the ButtonsPanel created just above.
            FillButtonsPanel();

            // Check if buttons are already translated, in case configurator translates and then 
            // we need to update user control usage.
            if (currentLanguageID != 0)
            {
                Translate(currentLanguageID);
            }

            // Skinning
            if (ApplySkin)
            {
                SkinHelper.ApplySkinToControl(this);
            }

            ResumeLayout();
        }

        public void Translate(int languageId)
        {
            // The language is stored before the null check, so a later Setup can apply it once
            // buttons exist.
            currentLanguageID = languageId;

            if (Buttons == null)
            {
                return;
            }

            foreach (var button in Buttons.Where(posButton2 => posButton2 != null))
            {
                button.Translate(languageId);
            }
        }

        private void AddScrollButtons()
        {
            // Instantiate movement buttons
            btnPrevPage = new PosButton2
            {
                ButtonFillMode = PosButton2.FillModes.Flat,
                BackColor = SystemColors.ControlLight,
                DrawBorders = false,
                DrawTopBorder = false,
                AccessibleName = "btnPreviousPage",
                Name = "btnPreviousPage"
            };
            btnPrevPage.Click += btnPrevPageOnClick;
            Controls.Add(btnPrevPage);

            btnPageNum = new PosButton2
            {
                Text = $"{currentPage}/{MaxPages}",
                Font = new Font("Arial", 12.25F, FontStyle.Regular, GraphicsUnit.Point, 0), // If not defined a Tahoma 8.25 is used.
                ButtonFillMode = PosButton2.FillModes.Flat,
                BackColor = SystemColors.ControlLight,
                Clickable = false,
                DrawBorders = false,
                DrawTopBorder = false
            };
            Controls.Add(btnPageNum);

            btnNextPage = new PosButton2
            {
                ButtonFillMode = PosButton2.FillModes.Flat,
                BackColor = SystemColors.ControlLight,
                DrawBorders = false,
                DrawTopBorder = false,
                AccessibleName = nameof(btnNextPage),
                Name = nameof(btnNextPage)
            };
            btnNextPage.Click += btnNextPageOnClick;
            Controls.Add(btnNextPage);

            if (ScrollMode == ScrollModes.Automatic)
            {
                // An area narrower than it is tall gets a row of paging buttons along the bottom;
                // otherwise they form a column on the right. For example, 200×400 gives
                // Horizontal.
                ScrollMode = Size.Width < Size.Height ? ScrollModes.Horizontal : ScrollModes.Vertical;
            }
            if (ScrollMode == ScrollModes.Horizontal)
            {
                // Each of the three paging buttons takes a third of the width.
                var buttonWidth = Size.Width / 3;

                // Check height
                var buttonHeight = (Size.Height / 100) * 20;
                if (buttonHeight < 30)
                {
                    // Min size
                    buttonHeight = Math.Min(Size.Height, 30);
                }
                else if (buttonHeight > 50)
                {
                    // Max size
                    buttonHeight = 50;
                }
                var btnSize = new Size(buttonWidth, buttonHeight);

                // The icon from this library's resources is passed to SkinHelper as the fallback
                // image; GetIcon returns null for a missing resource, so these icons must be
                // embedded.
                btnPrevPage.Image = SkinHelper.GetSkinImage(SkinIconIdentifiers.Left, ControlHelper.GetIcon("NavigateLeft.ico").ToBitmap());
                btnPrevPage.Size = btnSize;
                // The previous button, counter and next button sit left to right along the bottom
                // edge.
                btnPrevPage.Location = new Point(0, Size.Height - btnSize.Height);

                btnPageNum.Size = btnSize;
                btnPageNum.Location = new Point(btnPrevPage.Right, Size.Height - btnSize.Height);

                btnNextPage.Image = SkinHelper.GetSkinImage(SkinIconIdentifiers.Right, ControlHelper.GetIcon("NavigateRight.ico").ToBitmap());
                btnNextPage.Size = btnSize;
                btnNextPage.Location = new Point(btnPageNum.Right, Size.Height - btnSize.Height);
            }
            else if (ScrollMode == ScrollModes.Vertical)
            {
                // Check width
                var buttonWidth = (Size.Width / 100) * 20;
                if (buttonWidth < 30)
                {
                    // Min size
                    buttonWidth = Math.Min(Size.Width, 30);
                }
                else if (buttonWidth > 50)
                {
                    // Max size
                    buttonWidth = 50;
                }

                var buttonHeight = Size.Height / 3;

                var btnSize = new Size(buttonWidth, buttonHeight);

                btnPrevPage.Image = SkinHelper.GetSkinImage(SkinIconIdentifiers.Left, ControlHelper.GetIcon("LineUP.ico").ToBitmap());
                btnPrevPage.Size = btnSize;
                // The buttons stack top to bottom along the right edge, each a third of the
                // height.
                btnPrevPage.Location = new Point(Size.Width - btnSize.Width, 0);

                btnPageNum.Size = btnSize;
                btnPageNum.Location = new Point(Size.Width - btnSize.Width, btnPrevPage.Bottom);

                btnNextPage.Image = SkinHelper.GetSkinImage(SkinIconIdentifiers.Right, ControlHelper.GetIcon("LineDN.ico").ToBitmap());
                btnNextPage.Size = btnSize;
                btnNextPage.Location = new Point(Size.Width - btnSize.Width, btnPageNum.Bottom);
            }

            // Apply skin
            if (SkinHelper.IsSkinAvailable)
            {
                // A skin key colour, when present, replaces the ControlLight background set at
                // creation.
                if (SkinHelper.CurrentSkinData.KeyBGColor != null)
                {
                    ApplyButtonsBackColor(SkinHelper.CurrentSkinData.KeyBGColor.Value);
                }
            }
        }

        private void ApplyButtonsBackColor(int color)
        {
            // The colour is packed as 0xRRGGBB, so 0x336699 gives 51, 102 and 153, fully opaque.
            var backColor = Color.FromArgb((color >> 16) & 0xFF, (color >> 8) & 0xFF, (color) & 0xFF);

            if (btnPrevPage != null)
            {
                btnPrevPage.BackColor = backColor;
            }

            if (btnPageNum != null)
            {
                btnPageNum.BackColor = backColor;
            }

            if (btnNextPage != null)
            {
                btnNextPage.BackColor = backColor;
            }
        }

        private void SetupButtonsPanel()
        {
            // The panel starts at the full area size; the check below may shrink it.
            ButtonsPanel = new Panel
            {
                Name = "buttonsPanel" + Name,
                AccessibleName = "buttonsPanel" + Name,
                Size = Size,
                Location = new Point(0, 0)
            };
            Controls.Add(ButtonsPanel);

            // Remove movement buttons from area.
            if (Controls.Contains(btnPrevPage) && ButtonsPanel.ClientRectangle.IntersectsWith(btnPrevPage.ClientRectangle))
            {
                int top = ButtonsPanel.Top, bottom = ButtonsPanel.Bottom, left = ButtonsPanel.Left, right = ButtonsPanel.Right;
                if (ScrollMode == ScrollModes.Horizontal)
                {
                    bottom = btnPrevPage.Top;
                }
                else if (ScrollMode == ScrollModes.Vertical)
                {
                    right = btnPrevPage.Left;
                }

                ButtonsPanel.Location = new Point(left, top);
                // Because the panel sits at (0,0), right and bottom serve as width and height. A
                // 300×200 area in Horizontal mode puts btnPrevPage.Top at 160, so the panel
                // becomes 300×160.
                ButtonsPanel.Size = new Size(right, bottom);
            }
        }

        public Size GetAbcAreaButtonsSize()
        {
            // This divides the whole area and ignores margins and paging buttons: 300×200 with 3
            // columns and 2 rows gives 100×100. Zero Rows or Columns throws.
            return new Size((Size.Width / Columns), (Size.Height / Rows));
        }

        private void FillButtonsPanel()
        {
            // Clear runs with redraw suspended, and ResumeDrawing then refreshes the emptied
            // panel.
            DrawingControl.SuspendDrawing(ButtonsPanel);
            ButtonsPanel.Controls.Clear();
            DrawingControl.ResumeDrawing(ButtonsPanel);

            // This is the index of the first button on the current page: page 2 with 12 per page
            // starts at index 12.
            var currentIndex = (currentPage - 1) * MaxButtonsPerPage;

            var locationPoint = new Point(0, 0);

            // Columns must also be non-zero, because it divides the width below.
            if (Rows > 0)
            {
                // Margins are counted only between cells: width 300, 3 columns and margin 3 give
                // (300 - 6) / 3 = 98 pixels per button.
                var btnSize = new Size((ButtonsPanel.Width - ((Columns - 1) * Margin.All)) / Columns,
                    (ButtonsPanel.Height - ((Rows - 1) * Margin.All)) / Rows);

                for (var row = 0; row < Rows; row++)
                {
                    for (var col = 0; col < Columns; col++)
                    {
                        // End of items to be placed
                        if (currentIndex >= (Buttons?.Length ?? 0))
                        {
                            // Returning ends both loops at once, so a partial last page leaves its
                            // remaining cells empty.
                            return;
                        }

                        // Every entry on the page must be non-null, because its properties are set
                        // directly.
                        var button = Buttons[currentIndex++];

                        button.Location = locationPoint;
                        button.Size = btnSize;

                        // Increment the below X position based on the panel margin
                        locationPoint.X += btnSize.Width + Margin.All;

                        if (ApplySkin)
                        {
                            SkinHelper.ApplySkinToControl(button);
                        }

                        // Adding the button gives it a new parent; the next Clear removes it
                        // without disposing it, since the caller owns it.
                        ButtonsPanel.Controls.Add(button);
                    }

                    // Position X return to 0;
                    locationPoint.X = 0;
                    // Just increment the below Y position based on the panel margin.
                    locationPoint.Y += btnSize.Height + Margin.All;

                }
            }
        }

        private void btnPrevPageOnClick(object sender, EventArgs eventArgs)
        {
            ChangePage(-1);
        }

        private void btnNextPageOnClick(object sender, EventArgs eventArgs)
        {
            ChangePage(1);
        }

        private void ChangePage(int direction)
        {
            // On page 2 of 2, pressing next gives 3, which exceeds MaxPages, so nothing changes.
            var page = currentPage + direction;

            // Less than first page or greater than the last page should not make changes.
            if (page < 1 || page > MaxPages)
            {
                return;
            }

            currentPage = page;
            // ChangePage is reached only from the paging buttons' clicks, and btnPageNum is
            // created together with them.
            btnPageNum.Text = $"{currentPage} / {MaxPages}";
            FillButtonsPanel();
        }

        /// <summary>
        /// Called from OPC
        /// </summary>
        /// <param name="contentBackColorField"></param>
        /// <param name="contentForeColorField"></param>
        /// <param name="contentBorderColor"></param>
        /// <param name="contentBorderStyle"></param>
        internal void AssignSkinData(object contentBackColorField, object contentForeColorField, object contentBorderColor, object contentBorderStyle)
        {
            // The background is chosen in this order: the given field when it is neither null nor
            // DBNull, then the skin key colour, then ControlLight.
            var contentBackColor = (contentBackColorField != null && contentBackColorField != DBNull.Value)
                ? ColorsHelper.GetColor(contentBackColorField)
                : SkinHelper.CurrentSkinData.KeyBGColor != null
                    ? ColorsHelper.GetColor(SkinHelper.CurrentSkinData.KeyBGColor.Value)
                    : SystemColors.ControlLight;

            // BackColor stays unchanged only when neither source exists, so the ControlLight
            // fallback never reaches the panel itself.
            if (SkinHelper.CurrentSkinData.KeyBGColor != null
                || (contentBackColorField != null && contentBackColorField != DBNull.Value))
            {
                BackColor = contentBackColor;
            }

            // In QUAVORIX graphics are informed on backContentColor, so should apply the content forecolor
            // but also we should apply the back content color if non-existence.
            if (contentForeColorField != null && contentForeColorField != DBNull.Value)
            {
                ForeColor = ColorsHelper.GetColor(contentForeColorField);
            }
            else if (SkinHelper.CurrentSkinData.KeyBGColor != null)
            {
                // Without an explicit fore colour but with a skin key colour, the text colour
                // becomes the same as the background.
                ForeColor = contentBackColor;
            }

            if (contentBorderStyle != null && contentBorderStyle != DBNull.Value)
            {
                // The value's text must name a BorderStyle member, such as FixedSingle, or
                // Enum.Parse throws.
                BorderStyle = (BorderStyle)Enum.Parse(typeof(BorderStyle), contentBorderStyle.ToString());
            }

            // Set colors to buttons as well.
            if (btnPrevPage != null)
            {
                btnPrevPage.BackColor = contentBackColor;
                // The button's current image is passed back to SkinHelper as its fallback.
                btnPrevPage.Image = SkinHelper.GetSkinImage(SkinIconIdentifiers.Left, (Bitmap)btnPrevPage.Image);
            }

            if (btnPageNum != null)
            {
                btnPageNum.BackColor = contentBackColor;
            }

            if (btnNextPage != null)
            {
                btnNextPage.BackColor = contentBackColor;
                btnNextPage.Image = SkinHelper.GetSkinImage(SkinIconIdentifiers.Right, (Bitmap)btnNextPage.Image);
            }
            Invalidate();
        }

        /// <summary>
        /// Like the other flags, this one repaints only when its value actually changes.
        /// </summary>
        public bool DrawInvalid
        {
            get { return _drawInvalid; }
            set
            {
                if (_drawInvalid != value)
                {
                    _drawInvalid = value;
                    Invalidate();
                }
            }
        }

        public void SetVisible(bool visible)
        {
            Visible = visible;
        }

        private bool _drawInvalid = false;

        public bool DrawFocusRectangle
        {
            get { return _drawFocusRectangle; }
            set
            {
                if (_drawFocusRectangle != value)
                {
                    _drawFocusRectangle = value;
                    Invalidate();
                }
            }
        }

        private bool _drawFocusRectangle = false;

        /// <summary>
        /// AddScrollButtons replaces Automatic with one of the two concrete modes, based on the
        /// area's proportions.
        /// </summary>
        public enum ScrollModes
        {
            Automatic = 0,
            Horizontal = 1,
            Vertical = 2
        }
    }
}
