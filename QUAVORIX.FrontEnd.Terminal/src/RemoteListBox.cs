/*
 * Draws a scrollable touch list of PosListBoxItem rows into the control's frame buffer, with a
 * column of page and line scroll buttons plus optional print, close and status buttons. AddItem
 * measures each row's height once and caches it in cellsHeight, which stays index-aligned with
 * items. The TopIndex setter turns those heights into pixel tops in cellsTop, and Paint and
 * OnMouseUp read them to draw rows and map a tap to a row. Scroll buttons either move the view or,
 * while an item is selected and automatic handling is off, raise ListScroll. Layout setters call
 * OnResize, which the constructor holds back through settingUp.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using System.Windows.Forms;

namespace QUAVORIX.FrontEnd.Terminal {
    public class RemoteListBox : RemoteControl, IPosListBox {
        private bool enabled;
        public virtual bool Enabled {
            get { return enabled; }
            set { enabled = value; }
        }

        /// <summary>
        /// Fallback font for items without their own font; when this is also null, GetItemFont
        /// builds a Tahoma 9 font scaled by FontFactor.
        /// </summary>
        public Font Font;

        /// <summary>
        /// Row height as a percentage of one text line: MeasureItem adds the measured height of
        /// "Iq" times (percent - 100) / 100, so the default 130 with a 14 px line adds 4.2 px to
        /// every row.
        /// </summary>
        private float itemHeightPercent;
        public float ItemHeightPercent {
            get { return itemHeightPercent; }
            set { itemHeightPercent = value; }
        }

        /// <summary>
        /// Share of the control width given to the button column; OnResize turns it into pixels, so
        /// a 400 px wide box at the default 13 gets a 52 px column.
        /// </summary>
        private int scrollButtonsPercentWidth;
        public int ScrollButtonsPercentWidth {
            get { return scrollButtonsPercentWidth; }
            set { scrollButtonsPercentWidth = value; OnResize(); }
        }

        private Color defaultListBackColor = Color.White;
        public Color DefaultListBackColor {
            get { return defaultListBackColor; }
            set { defaultListBackColor = value; }
        }

        /// <summary>
        /// Leaving this Transparent or empty turns off row banding in DrawItem even when
        /// DisableAlternateColors is false.
        /// </summary>
        private Color defaultListAlternateBackColor = Color.Transparent;
        public Color DefaultListAlternateBackColor {
            get { return defaultListAlternateBackColor; }
            set { defaultListAlternateBackColor = value; }
        }

        private bool disableAlternateColors = false;
        public bool DisableAlternateColors {
            get { return disableAlternateColors; }
            set { disableAlternateColors = value; }
        }

        private Color buttonsColor;
        public Color ButtonsColor {
            get { return buttonsColor; }
            // Pushes the colour to all seven buttons; the buttons are field-initialized, so this
            // is usable from the constructor.
            set {
                buttonsColor = value;
                btnPageUp.BackColor = value;
                btnUp.BackColor = value;
                btnDown.BackColor = value;
                btnPageDown.BackColor = value;
                btnClose.BackColor = value;
                btnPrint.BackColor = value;
                btnStatus.BackColor = value;
            }
        }

        private bool automaticScrollHandling = false;
        public bool AutomaticScrollHandling {
            // Reads as true whenever MultiSelect is on, so in multi-select mode the scroll buttons
            // always move the view and never raise ListScroll.
            get { return automaticScrollHandling || multiSelect; }
            set { automaticScrollHandling = value; }
        }

        /// <summary>
        /// When true, the TopIndex and BottomIndex setters enable the up buttons only if rows lie
        /// above the view and the down buttons only if rows lie below it.
        /// </summary>
        private bool disableInactiveScrollButtons = false;
        public bool DisableInactiveScrollButtons {
            get { return disableInactiveScrollButtons; }
            set { disableInactiveScrollButtons = value; }
        }

        private bool showCloseButton;
        public bool ShowCloseButton {
            get { return showCloseButton; }
            set { showCloseButton = value; OnResize(); }
        }

        private bool showPrintButton;
        public bool ShowPrintButton {
            get { return showPrintButton; }
            set { showPrintButton = value; OnResize(); }
        }

        private bool buttonsOnLeft;
        public bool ButtonsOnLeft {
            get { return buttonsOnLeft; }
            // Refresh is needed as well because Paint offsets every row and the border by the
            // button column's position.
            set { buttonsOnLeft = value; OnResize(); Refresh(); }
        }

        private bool multiSelect;
        public bool MultiSelect {
            get { return multiSelect; }
            set { multiSelect = value; }
        }

        /// <summary>
        /// Parallel to cellsHeight: cellsHeight[i] is the cached height of items[i], and AddItem
        /// and Clear change both lists together.
        /// </summary>
        private readonly List<PosListBoxItem> items = new List<PosListBoxItem>();

        public PosListBoxItem this[int index] { get { return items[index]; } }

        /// <summary>
        /// Drawn above the rows and never scrolled; its height is measured again on each layout and
        /// paint, and it pushes cellsTop[0] down.
        /// </summary>
        private PosListBoxItem header;
        public PosListBoxItem Header {
            get { return header; }
            set { header = value; }
        }

        private bool showStatusPanel = false;
        public bool ShowStatusPanel {
            get { return showStatusPanel; }
            set { showStatusPanel = value; OnResize(); }
        }

        private bool showOfflineIcon;
        public bool ShowOfflineIcon {
            get { return showOfflineIcon; }
            set {
                // Only a real change reloads the status image, so assigning the same value again
                // costs nothing.
                if (value != showOfflineIcon) {
                    showOfflineIcon = value;
                    StatusPanelChanged();
                }
            }
        }

        /// <summary>
        /// Three states read by StatusPanelChanged: null means no peer-to-peer state is known, true
        /// and false choose different images.
        /// </summary>
        private bool? showP2POfflineIcon = null;
        public bool? ShowP2POfflineIcon {
            get { return showP2POfflineIcon; }
            set {
                if (value != showP2POfflineIcon) {
                    showP2POfflineIcon = value;
                    StatusPanelChanged();
                }
            }
        }

        private bool showLoadingIcon;
        public bool ShowLoadingIcon {
            get { return showLoadingIcon; }
            set {
                if (value != showLoadingIcon) {
                    showLoadingIcon = value;
                    StatusPanelChanged();
                }
            }
        }

        private readonly List<int> cellsHeight = new List<int>();
        /// <summary>
        /// Pixel top of each laid-out row, relative to the control: slot k is the top of row
        /// TopIndex + k and slot k + 1 its bottom. The TopIndex setter and DistributeSlack fill it;
        /// Paint and OnMouseUp read it. It has room for 1000 slots.
        /// </summary>
        private readonly int[] cellsTop = new int[1000];

        private readonly RemoteButton btnPageUp = new RemoteButton();
        private readonly RemoteButton btnUp = new RemoteButton();
        private readonly RemoteButton btnDown = new RemoteButton();
        private readonly RemoteButton btnPageDown = new RemoteButton();
        private readonly RemoteButton btnClose = new RemoteButton();
        private readonly RemoteButton btnPrint = new RemoteButton();
        private readonly RemoteButton btnStatus = new RemoteButton();

        /// <summary>
        /// Pixel width of the button column, set by OnResize; MeasureItem and Paint subtract it
        /// from the width available for text.
        /// </summary>
        private int scrollButtonsWidth;

        private readonly Icon smileIcon;
        private readonly Icon notOwnerIcon;
        
        /// <summary>
        /// Status prefixes drawn before the description: course order 2 becomes "[2]", price level
        /// "A" becomes "{A}" (the doubled braces are literal braces), and VAT 21 becomes "21%".
        /// </summary>
        private const string CourseOrderFormat = "[{0}]";
        private const string PricelevelFormat = "{{{0}}}";
        private const string VATPercentFormat = "{0}%";

        private const int smileSize = 14;
        private const int notOwnerSize = 14;

        /// <summary>
        /// True only while the constructor runs, so the layout setters it calls don't lay out a
        /// half-built control.
        /// </summary>
        private bool settingUp;

        public event ClickEvent ListClick;
        /// <summary>
        /// Raised when the same item is touched twice within the system's double-click time.
        /// </summary>
        public event ClickEvent ListDoubleClick;
        private PosListBoxItem lastClickedItem;
        private DateTime lastClickTime;
        public event ScrollEvent ListScroll;
        public event EventHandler ListClose;
        public event EventHandler ListPrint;

        public delegate void ScrollEvent(ListBoxScrollDirection direction);


        /// <summary>
        /// Puts every setter call inside settingUp so OnResize returns early; the finally clears
        /// the flag and runs exactly one layout, even if loading an image throws.
        /// </summary>
        public RemoteListBox() {
            settingUp = true;
            try {
                Bounds = new Rectangle(0, 0, 10, 10);
                BackColor = SystemColors.Window;
                allowSelect = true;

                btnPageUp.BackColor = SystemColors.Control;
                btnUp.BackColor = SystemColors.Control;
                btnDown.BackColor = SystemColors.Control;
                btnPageDown.BackColor = SystemColors.Control;
                btnClose.BackColor = SystemColors.Control;
                btnPrint.BackColor = SystemColors.Control;
                btnStatus.BackColor = SystemColors.Control;

                btnPageUp.Click += new EventHandler(Button_Click);
                btnUp.Click += new EventHandler(Button_Click);
                btnDown.Click += new EventHandler(Button_Click);
                btnPageDown.Click += new EventHandler(Button_Click);
                btnClose.Click += new EventHandler(btnClose_Click);
                btnPrint.Click += new EventHandler(btnPrint_Click);

                btnPageUp.Image = GetTerminalBitmap("PageUP.bmp", null);
                btnUp.Image = GetTerminalBitmap("LineUP.bmp", null);
                btnDown.Image = GetTerminalBitmap("LineDN.bmp", null);
                btnPageDown.Image = GetTerminalBitmap("PageDN.bmp", null);
                btnClose.Image = GetTerminalBitmap("Close.bmp", null);
                btnPrint.Image = GetTerminalIcon("Printer.ico", null).ToBitmap();
                btnStatus.Image = GetTerminalBitmap("ListboxStatus-OK.png", null);

                AddControl(btnPageUp);
                AddControl(btnUp);
                AddControl(btnDown);
                AddControl(btnPageDown);
                AddControl(btnClose);
                AddControl(btnPrint);
                AddControl(btnStatus);

                items = new List<PosListBoxItem>();

                // Overrides the SystemColors.Control colour given to each button above.
                ButtonsColor = Color.LightGray;
                ScrollButtonsPercentWidth = 13;
                ItemHeightPercent = 130;

                this.smileIcon = GetTerminalIcon("Smile.ico", null);
                this.notOwnerIcon = GetTerminalIcon("NotOwner.ico", null);

                // Leaves topIndex and bottomIndex at -1, so Paint draws no rows until the caller
                // sets TopIndex or calls ShowLastItem.
                Clear();
            } finally {
                settingUp = false;
                OnResize();
            }
        }


        /// <summary>
        /// Recomputes the column width, then fills the height from the top: the four scroll buttons
        /// share what remains after each square extra button, and the extras are stacked below
        /// them.
        /// </summary>
        protected override void OnResize() {
            if (settingUp) return;
            scrollButtonsWidth = this.Width * ScrollButtonsPercentWidth / 100;

            btnPageUp.Width = scrollButtonsWidth;
            btnUp.Width = scrollButtonsWidth;
            btnDown.Width = scrollButtonsWidth;
            btnPageDown.Width = scrollButtonsWidth;
            btnClose.Width = scrollButtonsWidth;
            btnPrint.Width = scrollButtonsWidth;
            btnStatus.Width = scrollButtonsWidth;

            int Left;
            int h = Height;
            // Each shown extra button takes a square slot as tall as the column is wide.
            if (showStatusPanel) { h -= scrollButtonsWidth; }
            if (this.ShowPrintButton) { h -= scrollButtonsWidth; }
            if (this.ShowCloseButton) { h -= scrollButtonsWidth; }

            btnPageUp.Top = 0;
            // Page-up takes a quarter, and each later scroll button takes an equal share of what
            // lies below the one before it. With h = 196 page-up gets 49 px and the other three
            // split the rest, minus one-pixel gaps.
            btnPageUp.Height = h / 4;
            btnUp.Top = btnPageUp.Bottom + 1;
            btnUp.Height = (h - btnUp.Top) / 3;

            btnDown.Top = btnUp.Bottom + 1;
            btnDown.Height = (h - btnDown.Top) / 2;
            btnPageDown.Top = btnDown.Bottom + 1;
            btnPageDown.Height = h - btnPageDown.Top;

            // Extra buttons go in a fixed order below page-down: print, then close, then status.
            int top = btnPageDown.Bottom;
            if (this.ShowPrintButton) {
                btnPrint.Visible = true;
                btnPrint.Top = top;
                btnPrint.Height = scrollButtonsWidth;
                top += btnPrint.Height;
            } else {
                btnPrint.Visible = false;
            }

            if (this.ShowCloseButton) {
                btnClose.Visible = true;
                btnClose.Top = top;
                btnClose.Height = scrollButtonsWidth;
                top += btnClose.Height;
            } else {
                btnClose.Visible = false;
            }

            if (this.showStatusPanel) {
                btnStatus.Visible = true;
                btnStatus.Top = top;
                btnStatus.Height = scrollButtonsWidth;
            } else {
                btnStatus.Visible = false;
            }

            // Every button shares one Left, which OnMouseUp relies on to tell taps on the column
            // from taps on rows.
            if (ButtonsOnLeft) { Left = 0; } else { Left = this.Width - scrollButtonsWidth; }

            btnPageUp.Left = Left;
            btnUp.Left = Left;
            btnDown.Left = Left;
            btnPageDown.Left = Left;
            btnClose.Left = Left;
            btnPrint.Left = Left;
            btnStatus.Left = Left;
        }

        /// <summary>
        /// Measures the row against the current Width and button column when it is added. It
        /// neither refreshes nor lays out, so the caller sets TopIndex or calls ShowLastItem
        /// afterwards to show it.
        /// </summary>
        public void AddItem(PosListBoxItem item) {
            items.Add(item);
            cellsHeight.Add(MeasureItem(item));
        }

        public int Count {
            get { return items.Count; }
        }

        /// <summary>
        /// Both indices go back to -1, which Paint reads as "no rows to draw"; no Refresh happens
        /// here.
        /// </summary>
        public void Clear() {
            items.Clear();
            cellsHeight.Clear();
            topIndex = -1;
            bottomIndex = -1;
        }

        /// <summary>
        /// Copies the references one by one through AddItem, so each is measured and the caller's
        /// list itself isn't kept.
        /// </summary>
        public void AssignListBoxItems(List<PosListBoxItem> items) {
            Clear();
            foreach (PosListBoxItem item in items) { AddItem(item); }
        }

        private int topIndex = -1;
        /// <summary>
        /// Lays out rows from the new top until the next row would go past Height - 4 (two border
        /// pixels at top and bottom), then spreads the leftover pixels over the rows that fit. For
        /// example, with Height 104, no header and five 30 px rows, TopIndex 0 fits rows 0 to 2 (90
        /// px) and leaves slack 10. DistributeSlack turns that into tops 2, 35, 68, 102, so the
        /// next row starts at Height - 2 and Paint stops there.
        /// </summary>
        public int TopIndex {
            get { return topIndex; }
            set {
                int height = 0;
                int slack = 0;
                int visibleCount = 0;
                // Clamps to the last row, so on an empty list topIndex becomes -1 and the else
                // branch clears bottomIndex.
                topIndex = value < items.Count ? value : items.Count - 1;
                if (topIndex >= 0) {
                    cellsTop[0] = 2;
                    if (Header != null) {
                        cellsTop[0] += MeasureItem(Header);
                        height += MeasureItem(Header);
                    }

                    this.bottomIndex = this.topIndex;
                    // The row that overflows still gets its bottom written into cellsTop, but the
                    // break leaves bottomIndex on it, and the decrement after the loop moves it
                    // back to the last row that fits fully.
                    while (this.bottomIndex < items.Count) {
                        int cellHeight = cellsHeight[this.bottomIndex];
                        cellsTop[visibleCount + 1] = cellsTop[visibleCount] + cellHeight;
                        height += cellHeight;
                        if (height > Height - 4) {
                            slack = Height - 4 - (height - cellHeight);
                            break;
                        }
                        // Slack at the end of the list counts only when the view starts below row
                        // 0; a list shorter than the box and starting at row 0 keeps its natural
                        // heights with blank space below.
                        if ((this.bottomIndex == items.Count - 1) && (this.topIndex > 0)) { slack = Height - 4 - height; }
                        visibleCount++;
                        this.bottomIndex++;
                    }
                    this.bottomIndex--;

                    // When the list ends early and the free space could hold the previous row, the
                    // setter calls itself with one row less. With five 30 px rows and 100 px
                    // usable, TopIndex 4 leaves 70 px, so it steps to 3 (40 px left), then to 2
                    // (10 px left), and shows rows 2 to 4.
                    if ((this.topIndex > 0) && ((slack) > cellsHeight[this.topIndex - 1])) {
                        TopIndex--;
                    } else {
                        DistributeSlack(visibleCount, slack);
                    }
                } else {
                    this.bottomIndex = -1;
                }

                if (this.disableInactiveScrollButtons) {
                    btnUp.Enabled = this.TopIndex > 0;
                    btnPageUp.Enabled = this.TopIndex > 0;
                    btnDown.Enabled = this.bottomIndex < Count - 1;
                    btnPageDown.Enabled = this.bottomIndex < Count - 1;
                }

                Refresh();
            }
        }

        private int bottomIndex = -1;
        /// <summary>
        /// Finds the highest top row from which rows down to the given value fit, counting the
        /// header, then hands over to TopIndex. The value must be a valid row index, because
        /// cellsHeight is read at it directly. With 30 px rows and 100 px usable, value 4 adds rows
        /// 4, 3 and 2 (90 px) and overflows at row 1, so top becomes 2. If nothing overflows, top
        /// stays 0.
        /// </summary>
        public int BottomIndex {
            get { return bottomIndex; }
            set {
                int height = 0;
                if (Header != null) { height += MeasureItem(Header); }
                int top = 0;
                for (int i = value; i >= 0; i--) {
                    height += cellsHeight[i];
                    if (height > Height - 4) {
                        top = i + 1;
                        break;
                    }
                }
                // The TopIndex setter redoes the layout and can move bottomIndex past the
                // requested value if space remains.
                TopIndex = top;

                if (this.disableInactiveScrollButtons) {
                    btnUp.Enabled = this.TopIndex > 0;
                    btnPageUp.Enabled = this.TopIndex > 0;
                    btnDown.Enabled = this.bottomIndex < Count - 1;
                    btnPageDown.Enabled = this.bottomIndex < Count - 1;
                }
            }
        }

        public void ShowLastItem() {
            // Does nothing on an empty list, since BottomIndex would read cellsHeight at -1.
            if (items.Count > 0) { BottomIndex = items.Count - 1; }
        }

        /// <summary>
        /// Scrolls as little as needed: an unknown item scrolls to the end, a row above the view
        /// becomes the top, a row below becomes the bottom, and a visible row leaves the view as it
        /// is.
        /// </summary>
        public void ShowItem(PosListBoxItem item) {
            int index = items.IndexOf(item);
            if (index < 0) {
                ShowLastItem();
                return;
            }
            if (index < TopIndex) {
                TopIndex = index;
                return;
            }
            if (index > BottomIndex) { BottomIndex = index; }
        }

        /// <summary>
        /// Spreads the slack over the visible rows, giving each the remaining slack divided by the
        /// rows still left. Rounding down early pushes the remainder onto later rows: 10 px over
        /// three rows gives 3, 3, 4. Zero-height rows get nothing and take no space, and with slack
        /// of zero or less the tops from the TopIndex loop stay as they are.
        /// </summary>
        private void DistributeSlack(int numVisible, int slack) {
            if (slack > 0) {
                for (int i = 0; i < numVisible; i++) {
                    if (cellsHeight[TopIndex + i] > 0) {
                        int deltaAdjust = slack / (numVisible - i);
                        cellsTop[i + 1] = cellsTop[i] + cellsHeight[TopIndex + i] + deltaAdjust;
                        slack -= deltaAdjust;
                    } else {
                        cellsTop[i + 1] = cellsTop[i];
                    }
                }
            }
        }

        /// <summary>
        /// Returns the item's own font, a scaled copy of it when FontFactor isn't 1, the control's
        /// Font, or a new Tahoma font. Callers dispose the result only when it is neither item.Font
        /// nor Font, because only the copies and fallbacks are new objects.
        /// </summary>
        private Font GetItemFont(PosListBoxItem item) {
            Font fnt = null;
            if (item.Font == null) {
                fnt = Font;
            } else {
                if (FontFactor == 1f) {
                    fnt = item.Font;
                } else {
                    fnt = new Font(item.Font.Name, item.Font.Size * FontFactor, item.Font.Style);
                }
            }
            if (fnt == null) {
                fnt = new Font("Tahoma", 9f * FontFactor);
            }
            return fnt;
        }

        /// <summary>
        /// When false, DrawItem ignores Selected when choosing colours, taps don't toggle
        /// selection, and Button_Click treats no row as selected.
        /// </summary>
        private bool allowSelect = true;
        public bool AllowSelect {
            get { return this.allowSelect; }
            set { this.allowSelect = value; }
        }

        /// <summary>
        /// Returns 0 for hidden items, so they take no vertical space. Otherwise it returns the
        /// wrapped text height at the width left for the text, plus the ItemHeightPercent extra,
        /// cut down to whole pixels.
        /// </summary>
        private int MeasureItem(PosListBoxItem item) {
            if (!item.Visible) { return 0; }
            Graphics g = this.G;
            float fontHeight, moreHeight;
            Font fnt = GetItemFont(item);
            if (item.ItemCells == null) {
                // The width held back for a free-text row is the amount text, the level indent,
                // the button column and a 10 px margin. For Width 400, a 52 px column, a 40 px
                // amount and Level 2, that is 40 + 5 + 52 + 10 = 107, and a smile icon adds 14, so
                // the description wraps at 279 px.
                int freeWidth = item.Amount == null ? 0 : Convert.ToInt32(g.MeasureString(item.Amount, fnt).Width);
                freeWidth += (item.Level - 1) * 3 + 2;
                freeWidth += this.scrollButtonsWidth;
                freeWidth += 10;
                int statusLeft = 0;
                if (item.DrawSmile) {
                    statusLeft += 14;
                }
                if (item.DrawNotOwner) {
                    statusLeft += 14;
                }
                if (item.DrawCourse) {
                    statusLeft += Convert.ToInt32(g.MeasureString(String.Format(CourseOrderFormat, item.CourseOrder), fnt).Width);
                }
                if (item.DrawPricelevel) {
                    statusLeft += Convert.ToInt32(g.MeasureString(String.Format(PricelevelFormat, item.PricelevelCode), fnt).Width);
                }
                if (item.DrawVATPercent) {
                    Font vatFont = new Font(fnt.FontFamily, 6f * FontFactor, fnt.Style);
                    statusLeft += Convert.ToInt32(g.MeasureString(String.Format(VATPercentFormat, item.VATPercent), vatFont).Width);
                    vatFont.Dispose();
                }
                fontHeight = g.MeasureString(item.Description, fnt, Width - freeWidth - statusLeft).Height;
            } else {
                // A cell row is as tall as its tallest cell, each cell wrapped at its WidthPercent
                // of the width outside the button column.
                fontHeight = 0;
                int width = Width - scrollButtonsWidth;
                foreach (PosListBoxItemCell cell in item.ItemCells) {
                    int wid = width * cell.WidthPercent / 100;
                    fontHeight = Math.Max(fontHeight, g.MeasureString(cell.Text, fnt, wid).Height);
                }
            }
            if (ItemHeightPercent != 100) {
                moreHeight = g.MeasureString("Iq", fnt).Height * (ItemHeightPercent - 100f) / 100f;
            } else {
                moreHeight = 0;
            }
            g.Dispose();
            // Disposes only the fonts GetItemFont created for this call.
            if (fnt != item.Font && fnt != Font) { fnt.Dispose(); }
            return (int)(fontHeight + moreHeight);
        }

        /// <summary>
        /// Skips all work when the control isn't shown. It draws the header, the laid-out rows, a
        /// background fill, a two-pixel sunken border, and then the visible buttons, and finally
        /// hands the frame buffer to Owner at this control's location.
        /// </summary>
        public override void Paint() {
            if (!this.VisibleInForm) { return; }

            Graphics g = G;
            int left;
            int right;
            int top = 2;
            int width;
            // Rows are inset 2 px from the border and shifted right past the column when the
            // buttons are on the left.
            if (ButtonsOnLeft) { left = scrollButtonsWidth + 2; } else { left = 2; }
            if (ButtonsOnLeft) { width = Width - scrollButtonsWidth - 4; } else { width = Width - scrollButtonsWidth - 4; }
            if (Header != null) {
                int height = MeasureItem(Header);
                DrawItem(g, new Rectangle(left, top, width, height), -1);
                top += height;
            }
            int mainHeight = 0;
            if (topIndex >= 0) {
                // Stops at the first row whose top reaches Height - 2 or at the end of the list.
                // When no slack was spread, this can draw a clipped row below BottomIndex.
                for (int index = 0; cellsTop[index] < Height - 2 && index + topIndex < items.Count; index++) {
                    top = cellsTop[index];
                    mainHeight = cellsTop[index + 1] - top;
                    DrawItem(g, new Rectangle(left, top, width, mainHeight), topIndex + index);
                }
            }
            // After the loop top holds the last drawn row's top, so adding its height gives where
            // the background fill starts; with no rows drawn, it starts below the header.
            top += mainHeight;

            using (SolidBrush backBrush = new SolidBrush(this.BackColor)) {
                g.FillRectangle(backBrush, left, top, width, this.Height - 2 - top);
                if (ButtonsOnLeft) { g.FillRectangle(backBrush, 0, 0, this.scrollButtonsWidth, this.Height); } else { g.FillRectangle(backBrush, left + width, 0, this.Width - width, this.Height); }
            }

            if (ButtonsOnLeft) {
                left = this.scrollButtonsWidth;
                right = Width - 1;
            } else {
                left = 0;
                right = Width - this.scrollButtonsWidth - 1;
            }
            top = 0;
            int bottom = Height - 1;

            // An outer dark-over-light pair and an inner darker-over-lighter pair give the list
            // area a sunken look.
            g.DrawLine(SystemPens.ControlDark, left, bottom - 1, left, top);
            g.DrawLine(SystemPens.ControlDark, left, top, right - 1, top);
            g.DrawLine(SystemPens.ControlLightLight, right, top, right, bottom);
            g.DrawLine(SystemPens.ControlLightLight, right, bottom, left, bottom);
            left++;
            top++;
            right--;
            bottom--;
            g.DrawLine(SystemPens.ControlDarkDark, left, bottom - 1, left, top);
            g.DrawLine(SystemPens.ControlDarkDark, left, top, right - 1, top);
            g.DrawLine(SystemPens.ControlLight, right, top, right, bottom);
            g.DrawLine(SystemPens.ControlLight, right, bottom, left, bottom);
            g.Dispose();



            // Buttons are painted after the list so nothing drawn for the rows covers them.
            for (int i = 0; i < this.RemoteControls.Count; i++) {
                if (this.RemoteControls[i].Visible) { this.RemoteControls[i].Paint(); }
            }

            Owner.PaintControl(this.Bounds.Location, this.FrameBuffer);
        }

        /// <summary>
        /// Counts the top-level rows (Level 1 or less) before realIndex, so bands alternate per
        /// top-level group. With levels 1, 2, 2, 1, the last row gets 1 and takes the alternate
        /// colour.
        /// </summary>
        private int GetAlternateColorCalcIndex(int realIndex) {
            int ind = 0;
            for (int j = 0; j < realIndex; j++) {
                if (this[j].Level <= 1) {
                    ind++;
                }
            }
            return ind;
        }

        private void DrawItem(Graphics g, Rectangle bounds, int index) {
            RectangleF rct;
            Color foreColor, backColor;
            int statusLeft;
            PosListBoxItem item;
            // An index of -1 stands for the header; it is reset to 0 so the banding and connector
            // lookups below have a valid start.
            if (index < 0) {
                item = this.Header;
                index = 0;
            } else {
                item = this[index];
            }
            if (!item.Visible) { return; }

            Font fnt = GetItemFont(item);


            Color bgndColor = this.BackColor;
            if (!this.DisableAlternateColors) {
                if (!this.DefaultListAlternateBackColor.IsEmpty && this.DefaultListAlternateBackColor != Color.Transparent) {
                    int localIndex = 0;
                    // Child rows walk back to the nearest row with a lower level and take that
                    // row's band, so a group shares one colour.
                    if (item.Level > 1) {
                        for (int correctIndex = index; correctIndex >= 0; correctIndex--) {
                            if (this[correctIndex].Level < item.Level) {
                                localIndex = GetAlternateColorCalcIndex(correctIndex);
                                break;
                            }
                        }
                    } else {
                        localIndex = GetAlternateColorCalcIndex(index);
                    }
                    if (localIndex % 2 != 0) {
                        bgndColor = this.DefaultListAlternateBackColor;
                    }
                }
            }

            // A selected row swaps its foreground and background colours to show the highlight.
            if (item.Selected && this.allowSelect) {
                backColor = item.ForeColor.IsEmpty ? ForeColor : item.ForeColor;
                foreColor = item.BackColor.IsEmpty ? bgndColor : item.BackColor;
            } else {
                foreColor = item.ForeColor.IsEmpty ? ForeColor : item.ForeColor;
                backColor = item.BackColor.IsEmpty ? bgndColor : item.BackColor;
            }
            Brush foreBrush = new SolidBrush(foreColor);

            Brush backBrush = new SolidBrush(backColor);
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            g.FillRectangle(backBrush, bounds);
            // Free-text layout: the amount is right-aligned at the row's right edge, the indent is
            // 3 px per level beyond the first plus 2, the status marks are placed left to right by
            // advancing statusLeft, and the description fills the gap up to the amount, all
            // centred vertically.
            if (item.ItemCells == null) {
                StringFormat fr = new StringFormat();
                fr.LineAlignment = StringAlignment.Center;
                float width;
                if (item.Amount == null) {
                    width = 0f;
                } else {
                    width = g.MeasureString(item.Amount, fnt).Width;
                    rct = new RectangleF(bounds.Left + (float)bounds.Width - width, bounds.Top, width, bounds.Height);
                    fr.Alignment = StringAlignment.Far;
                    g.DrawString(item.Amount, fnt, foreBrush, rct, fr);
                }
                int lft = (item.Level - 1) * 3 + 2;
                statusLeft = 0;
                if (item.DrawSmile) {
                    // Icons are 14 px and centred vertically in the row.
                    g.DrawIcon(smileIcon, bounds.Left + lft + statusLeft, bounds.Top + (bounds.Height - 14) / 2);
                    statusLeft += 14;
                }
                if (item.DrawNotOwner) {
                    g.DrawIcon(notOwnerIcon, bounds.Left + lft + statusLeft + 2, bounds.Top + (bounds.Height - 14) / 2);
                    statusLeft += 14;
                }
                if (item.DrawCourse) {
                    string txt = String.Format(CourseOrderFormat, item.CourseOrder);
                    rct = new RectangleF(bounds.Left + (float)lft + statusLeft, bounds.Top, bounds.Width, bounds.Height);
                    fr.Alignment = StringAlignment.Near;
                    g.DrawString(txt, fnt, foreBrush, rct, fr);
                    statusLeft += Convert.ToInt32(g.MeasureString(txt, fnt).Width);
                }
                if (item.DrawPricelevel) {
                    string txt = String.Format(PricelevelFormat, item.PricelevelCode);
                    rct = new RectangleF(bounds.Left + (float)lft + statusLeft, bounds.Top, bounds.Width, bounds.Height);
                    fr.Alignment = StringAlignment.Near;
                    g.DrawString(txt, fnt, foreBrush, rct, fr);
                    statusLeft += Convert.ToInt32(g.MeasureString(txt, fnt).Width);
                }
                if (item.DrawVATPercent) {
                    string txt = String.Format(VATPercentFormat, item.VATPercent);
                    Font vatFont = new Font(fnt.FontFamily, 6f * FontFactor, fnt.Style);
                    rct = new RectangleF(bounds.Left + (float)lft + statusLeft, bounds.Top, bounds.Width, bounds.Height);
                    int txtWidth = Convert.ToInt32(g.MeasureString(txt, vatFont).Width);
                    fr.Alignment = StringAlignment.Near;
                    // The VAT mark uses a smaller font (6 pt times FontFactor) inside a box as
                    // wide as its text.
                    g.DrawRectangle(Pens.Pink, rct.X, rct.Y, txtWidth, rct.Height - 1f);
                    g.DrawString(txt, vatFont, foreBrush, rct, fr);
                    vatFont.Dispose();
                    statusLeft += txtWidth;
                }
                if (item.DrawTopLine) {
                    g.DrawLine(Pens.BlueViolet, new Point(bounds.Left, bounds.Top), new Point(bounds.Right, bounds.Top));
                }
                if (item.DrawBottomLine) {
                    g.DrawLine(Pens.BlueViolet, new Point(bounds.Left, bounds.Bottom), new Point(bounds.Right, bounds.Bottom));
                }
                rct = new RectangleF(bounds.Left + (float)lft + statusLeft, bounds.Top, bounds.Width - width - lft - statusLeft, bounds.Height);
                fr.Alignment = StringAlignment.Near;
                g.DrawString(item.Description, fnt, foreBrush, rct, fr);
                
                // Child rows draw a vertical connector at their indent in the nearest ancestor's
                // fore colour, or in their own colour when no ancestor exists. It starts 4 px
                // above the row so stacked child rows join up.
                if (item.Level > 1) {
                    Pen p = null;
                    for (int i = index; i >= 0; i--) {
                        PosListBoxItem il = this[i];
                        if (il.Level < item.Level) {
                            p = new Pen(il.ForeColor, 1f);
                            break;
                        }
                    }
                    if (p == null) {
                        p = new Pen(foreBrush, 1f);
                    }
                    g.DrawLine(p, bounds.Left + lft, bounds.Top - 4, bounds.Left + lft, bounds.Bottom);
                    p.Dispose();
                }
                // Multi-line descriptions are struck at 70% of the row height, single lines
                // through the middle.
                if (item.Strikeout) {
                    int top;
                    if (item.Description.IndexOf("\n") >= 0) {
                        top = bounds.Height * 70 / 100;
                    } else {
                        top = bounds.Height / 2;
                    }
                    using (Pen strikePen = new Pen(foreBrush)) { g.DrawLine(strikePen, bounds.Left + lft, bounds.Top + top, bounds.Right - 2, bounds.Top + top); }
                }
                fr.Dispose();
            } else {
                // Cell layout: each cell takes its WidthPercent of the row from left to right,
                // ContentAlignment is split into horizontal and vertical StringAlignment, and grid
                // edges are drawn per cell flags.
                int lft = bounds.Left;
                StringFormat fr = new StringFormat();
                statusLeft = 0;
                bounds.Width -= statusLeft;
                lft += statusLeft;
                foreach (PosListBoxItemCell cell in item.ItemCells) {
                    int wid = bounds.Width * cell.WidthPercent / 100;
                    rct = new RectangleF(lft, bounds.Top, wid, bounds.Bottom - bounds.Top);
                    lft += wid;
                    switch (cell.Alignment) {
                        case ContentAlignment.TopLeft:
                        case ContentAlignment.MiddleLeft:
                        case ContentAlignment.BottomLeft:
                            fr.Alignment = StringAlignment.Near;
                            break;
                        case ContentAlignment.TopCenter:
                        case ContentAlignment.MiddleCenter:
                        case ContentAlignment.BottomCenter:
                            fr.Alignment = StringAlignment.Center;
                            break;
                        case ContentAlignment.TopRight:
                        case ContentAlignment.MiddleRight:
                        case ContentAlignment.BottomRight:
                            fr.Alignment = StringAlignment.Far;
                            break;
                    }
                    switch (cell.Alignment) {
                        case ContentAlignment.BottomLeft:
                        case ContentAlignment.BottomCenter:
                        case ContentAlignment.BottomRight:
                            fr.LineAlignment = StringAlignment.Far;
                            break;
                        case ContentAlignment.MiddleLeft:
                        case ContentAlignment.MiddleCenter:
                        case ContentAlignment.MiddleRight:
                            fr.LineAlignment = StringAlignment.Center;
                            break;
                        case ContentAlignment.TopLeft:
                        case ContentAlignment.TopCenter:
                        case ContentAlignment.TopRight:
                            fr.LineAlignment = StringAlignment.Near;
                            break;
                    }
                    g.DrawString(cell.Text, fnt, foreBrush, rct, fr);
                    if (cell.DrawGrid.DrawTop) {
                        g.DrawLine(Pens.DarkGray,
                                   new PointF((float)rct.Left, (float)rct.Top),
                                   new PointF((float)rct.Right, (float)rct.Top));
                    }
                    if (cell.DrawGrid.DrawRight) {
                        g.DrawLine(Pens.DarkGray,
                                   new PointF((float)rct.Right, (float)rct.Top),
                                   new PointF((float)rct.Right, (float)rct.Bottom));
                    }
                    if (cell.DrawGrid.DrawBottom) {
                        // The bottom edge is drawn 1 px up so it stays inside the row and isn't
                        // covered by the next row.
                        g.DrawLine(Pens.DarkGray,
                                   new PointF((float)rct.Left, (float)rct.Bottom - 1f),
                                   new PointF((float)rct.Right, (float)rct.Bottom - 1f));
                    }
                    if (cell.DrawGrid.DrawLeft) {
                        g.DrawLine(Pens.DarkGray,
                                   new PointF((float)rct.Left, (float)rct.Top),
                                   new PointF((float)rct.Left, (float)rct.Bottom));
                    }
                }
                fr.Dispose();
            }
            foreBrush.Dispose();
            backBrush.Dispose();
            // Disposes only the font GetItemFont created for this row.
            if (fnt != item.Font && fnt != Font) { fnt.Dispose(); }
        }

        /// <summary>
        /// All tap handling happens on mouse up.
        /// </summary>
        protected override void OnMouseDown(int x, int y) {
        }

        /// <summary>
        /// Taps inside the button column's horizontal span are ignored; the buttons handle those
        /// themselves.
        /// </summary>
        protected override void OnMouseUp(int x, int y) {
            if (x >= btnUp.Left && x <= btnUp.Right) {
                return;
            }
            int index = -1;
            PosListBoxItem item;
            if (TopIndex >= 0) {
                // Only rows TopIndex to BottomIndex can be hit, so a clipped row below the view
                // can't be tapped. A y exactly on a row boundary matches no row.
                for (int i = 0; i + TopIndex <= BottomIndex; i++) {
                    if (y <= cellsTop[i] || y >= cellsTop[i + 1]) {
                        continue;
                    }
                    index = i + TopIndex;
                    item = this[index];
                    if (item == null) {
                        break;
                    }
                    item.ClickedItemCellIndex = -1;
                    if (item.ItemCells == null) {
                        break;
                    }
                    // Converts x into a percentage of the row width, and the first cell whose
                    // running percentage reaches it is the one clicked. With buttons on the right,
                    // Width 404 and a 52 px column, x = 150 gives 100 * 150 / 348 = 43, so cells
                    // of 30/40/30 pick cell 1. Free-text rows keep -1.
                    int percWidth = 100 * (x - (ButtonsOnLeft ? this.scrollButtonsWidth : 0)) / (Width - this.scrollButtonsWidth - 4);
                    int startPerc = 0;
                    for (int j = 0; j < item.ItemCells.Count; j++) {
                        PosListBoxItemCell itemCell = item.ItemCells[j];
                        if (itemCell.WidthPercent + startPerc >= percWidth) {
                            item.ClickedItemCellIndex = j;
                            break;
                        }
                        startPerc += itemCell.WidthPercent;
                    }
                    break;
                }
            }
            if (index >= 0) {
                item = this[index];
                // Two taps count as a double tap only on the same item instance within the system
                // double-click time. Clearing lastClickedItem afterwards makes a third tap start a
                // new pair.
                bool doubleClick = ReferenceEquals(item, lastClickedItem) && (DateTime.Now - lastClickTime).TotalMilliseconds <= SystemInformation.DoubleClickTime;
                lastClickedItem = doubleClick ? null : item;
                lastClickTime = DateTime.Now;
                // ListDoubleClick fires before ListClick, and ListClick still fires for both taps.
                if (doubleClick && ListDoubleClick != null) {
                    ListDoubleClick(item);
                }
                // With a ListClick handler attached, the box doesn't change selection itself.
                // Otherwise it toggles the row and, unless MultiSelect, deselects every other row.
                if (ListClick != null) {
                    ListClick(item);
                } else {
                    if (item.Selectable && allowSelect) {
                        item.Selected = !item.Selected;
                        if (!MultiSelect) {
                            for (int i = 0; i < items.Count; i++) {
                                if (i != index) {
                                    this[i].Selected = false;
                                }
                            }
                        }
                        Refresh();
                    }
                }
            }
        }

        private void btnClose_Click(object sender, EventArgs e) {
            if (ListClose != null) {
                ListClose(this, e);
            }
        }

        private void btnPrint_Click(object sender, EventArgs e) {
            if (ListPrint != null) {
                ListPrint(this, e);
            }
        }

        /// <summary>
        /// When automatic handling is off and a row is selected, the buttons only report a
        /// direction through ListScroll, and nothing happens without a subscriber. Otherwise they
        /// move the view.
        /// </summary>
        private void Button_Click(object sender, EventArgs e) {
            PosListBoxItem selected = null;
            if (!AutomaticScrollHandling) {
                for (int i = 0; i < items.Count; i++) {
                    if (this[i].Selected && allowSelect) {
                        selected = this[i];
                        break;
                    }
                }
            }
            if (selected == null) {
                if (sender == btnUp) {
                    if (TopIndex > 0) { TopIndex--; return; }
                } else if (sender == btnDown) {
                    // Line down goes through BottomIndex, so the next row becomes the last one
                    // fully visible and the top is recomputed to fit.
                    if (BottomIndex < items.Count - 1) { BottomIndex++; return; }
                } else if (sender == btnPageUp) {
                    // Steps back one row at a time until the old top row is at or above the
                    // bottom. With three 30 px rows visible from 6 to 8, this ends showing 4 to 6.
                    // Each step lays out and refreshes again.
                    int oldTop = TopIndex;
                    while (TopIndex > 0) {
                        if (this.BottomIndex <= oldTop)
                            break;
                        TopIndex--;
                    }
                    return;
                } else if (sender == btnPageDown) {
                    // Moves forward until the old bottom row becomes the top, for example from 6
                    // to 8 to 8 to 10.
                    int oldBottom = this.BottomIndex;
                    while (BottomIndex < items.Count - 1) {
                        if (this.TopIndex >= oldBottom)
                            break;
                        BottomIndex++;
                    }
                    return;
                }
            } else {
                if (ListScroll != null) {
                    if (sender == btnUp) {
                        ListScroll(ListBoxScrollDirection.LineUp);
                    } else if (sender == btnPageUp) {
                        ListScroll(ListBoxScrollDirection.PageUp);
                    } else if (sender == btnDown) {
                        ListScroll(ListBoxScrollDirection.LineDown);
                    } else if (sender == btnPageDown) {
                        ListScroll(ListBoxScrollDirection.PageDown);
                    }
                }
            }
        }

        /// <summary>
        /// Always reads true, and assignments are ignored.
        /// </summary>
        public bool SkipItemColumns {
            get { return true; }
            set { }
        }

        /// <summary>
        /// Chooses the status image by priority: offline first (the general offline image when the
        /// peer-to-peer state is unknown or true, the database image when it is false), then
        /// loading, then peer-to-peer offline alone, and otherwise OK.
        /// </summary>
        private void StatusPanelChanged() {
            if (this.ShowOfflineIcon) {
                if (!this.ShowP2POfflineIcon.HasValue || this.ShowP2POfflineIcon.Value)
                    btnStatus.Image = GetTerminalBitmap("ListboxStatus-Offline.png", null);
                else
                    btnStatus.Image = GetTerminalBitmap("ListboxStatus-DBOffline.png", null);
            } else if (this.ShowLoadingIcon) {
                btnStatus.Image = GetTerminalBitmap("ListboxStatus-Loading1.png", null);
            } else if (this.ShowP2POfflineIcon.HasValue && this.ShowP2POfflineIcon.Value) {
                btnStatus.Image = GetTerminalBitmap("ListboxStatus-P2POffline.png", null);
            } else {
                btnStatus.Image = GetTerminalBitmap("ListboxStatus-OK.png", null);
            }
            btnStatus.Refresh();
        }
    }
}
