using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.UserInterface.Controls.UITestability;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.UserInterface.Controls
{
    /// <summary>
    /// Touch list of PosListBoxItem rows (the selling list and the lists of the pop-up forms) with
    /// a strip of scroll buttons on one side. A row is either a description with an amount on the
    /// right, preceded by its markers (smile, not-owner, check, tree state, seat, course, price
    /// level, VAT), or a row of cells whose widths are percentages of the list width. Rows are
    /// laid out from TopIndex downwards; the space left below the last whole row is spread over
    /// the visible rows so the list is always filled.
    /// </summary>
    public class PosListBox : Control, IPosListBox, IMoveableControl, ICopyAndPasteControl
    {
        /// <summary>
        /// Image shown on the print button.
        /// </summary>
        public enum ButtonIconTypes
        {
            PrintButton,
            MagnifierPlus
        }

        public delegate void ScrollEvent(ListBoxScrollDirection direction);

        /// <summary>
        /// Raised with the touched row. With a handler attached the handler decides about the
        /// selection; without one the row's selection is toggled here.
        /// </summary>
        public event ClickEvent ListClick;
        public event ClickEvent ListDoubleClick;
        /// <summary>
        /// Raised by the scroll buttons instead of scrolling while a row is selected and
        /// AutomaticScrollHandling is off: the listener moves the selection.
        /// </summary>
        public event ScrollEvent ListMoveItem;
        /// <summary>
        /// Raised when a row is swiped horizontally (at least a quarter of the list width).
        /// </summary>
        public event ClickEvent SwipeLeft;
        public event ClickEvent SwipeRight;
        public event EventHandler ListClose;
        public event EventHandler ListPrint;

        private const string CourseOrderFormat = "[{0}]";
        /// <summary>
        /// Doubled braces are escaped, so this formats as the code inside single braces.
        /// </summary>
        private const string PricelevelFormat = "{{{0}}}";
        private const string VATPercentFormat = "{0}%";
        private const int IconSize = 14;

        private static readonly Bitmap measureBitmap = new Bitmap(1, 1);
        private static readonly Bitmap skinCheckBoxImage = ControlHelper.GetBitmap("skins-ok.png");

        private readonly List<PosListBoxItem> items = new List<PosListBoxItem>();
        private readonly List<int> cellsHeight = new List<int>();
        /// <summary>
        /// cellsTop[k] is the y of the k-th visible row and cellsTop[k + 1] where it ends.
        /// </summary>
        private int[] cellsTop = new int[2];

        private readonly PosButton2 btnPageUp = new PosButton2();
        private readonly PosButton2 btnUp = new PosButton2();
        private readonly PosButton2 btnDown = new PosButton2();
        private readonly PosButton2 btnPageDown = new PosButton2();
        private readonly PosButton2 btnClose = new PosButton2();
        private readonly PosButton2 btnPrint = new PosButton2();
        private readonly PosButton2 btnSelectAll = new PosButton2();
        private readonly PosButton2 btnStatus = new PosButton2();

        private Bitmap smileImage;
        private Bitmap notOwnerImage;
        private Bitmap expandedImage;
        private Bitmap collapsedImage;

        private PosListBoxAdapter adapter;
        private bool settingUp;
        private int scrollButtonsWidth;
        private float fontFactor = 1f;
        private int lastHeight;
        private Point mouseDownPoint;
        private bool mouseIsDown;
        private PosListBoxItem doubleClickItem;

        public PosListBox()
        {
            settingUp = true;
            try
            {
                SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
                SetStyle(ControlStyles.Selectable, false);
                BackColor = SystemColors.Window;
                MinimumSize = new Size(50, 40);
                foreach (PosButton2 btn in new[] { btnPageUp, btnUp, btnDown, btnPageDown, btnClose, btnPrint, btnSelectAll, btnStatus })
                {
                    btn.MinimumSize = Size.Empty;
                    btn.DoubleClickToClick = true;
                    btn.DisplaySkinCheckbox = false;
                    btn.DrawInvalid = false;
                    Controls.Add(btn);
                }
                btnPageUp.Click += Button_Click;
                btnUp.Click += Button_Click;
                btnDown.Click += Button_Click;
                btnPageDown.Click += Button_Click;
                btnClose.Click += (s, e) => ListClose?.Invoke(this, e);
                btnPrint.Click += (s, e) => ListPrint?.Invoke(this, e);
                btnSelectAll.Click += btnSelectAll_Click;
                LoadImages();
                ButtonsColor = Color.LightGray;
                if (ControlHelper.IsTestMode)
                {
                    adapter = new PosListBoxAdapter("PosListBoxAdapter", OnMouseDown, OnClick, OnDoubleClick);
                    Controls.Add(adapter);
                }
            }
            finally
            {
                settingUp = false;
                LayoutButtons();
            }
        }

        #region Properties
        private Color defaultListBackColor = Color.White;
        [Category("Appearance")]
        public Color DefaultListBackColor
        {
            get { return defaultListBackColor; }
            set { defaultListBackColor = value; Invalidate(); }
        }

        private Color defaultListAlternateBackColor = Color.Transparent;
        [Category("Appearance")]
        public Color DefaultListAlternateBackColor
        {
            get { return defaultListAlternateBackColor; }
            set { defaultListAlternateBackColor = value; Invalidate(); }
        }

        private bool disableAlternateColors;
        [Category("Appearance"), DefaultValue(false)]
        public bool DisableAlternateColors
        {
            get { return disableAlternateColors; }
            set { disableAlternateColors = value; Invalidate(); }
        }

        private float itemHeightPercent = 130f;
        /// <summary>
        /// Row height as a percentage of one text line: 130 adds 30% of a line as spacing.
        /// </summary>
        [Category("Appearance"), DefaultValue(130f)]
        public float ItemHeightPercent
        {
            get { return itemHeightPercent; }
            set { itemHeightPercent = value; MeasureAll(); }
        }

        private int scrollButtonsPercentWidth = 13;
        /// <summary>
        /// Width of the button strip as a percentage of the list width.
        /// </summary>
        [Category("Appearance"), DefaultValue(13)]
        public int ScrollButtonsPercentWidth
        {
            get { return scrollButtonsPercentWidth; }
            set { scrollButtonsPercentWidth = value; LayoutButtons(); }
        }

        private Color buttonsColor;
        [Category("Appearance")]
        public Color ButtonsColor
        {
            get { return buttonsColor; }
            set
            {
                buttonsColor = value;
                ApplyButtonsColor();
            }
        }

        private bool automaticScrollHandling;
        /// <summary>
        /// MultiSelect always scrolls automatically, so a selection never turns the scroll
        /// buttons into ListMoveItem.
        /// </summary>
        [DefaultValue(false)]
        public bool AutomaticScrollHandling
        {
            get { return automaticScrollHandling || multiSelect; }
            set { automaticScrollHandling = value; }
        }

        private bool buttonsOnLeft;
        [DefaultValue(false)]
        public bool ButtonsOnLeft
        {
            get { return buttonsOnLeft; }
            set { buttonsOnLeft = value; LayoutButtons(); Invalidate(); }
        }

        private bool multiSelect;
        [DefaultValue(false)]
        public bool MultiSelect
        {
            get { return multiSelect; }
            set { multiSelect = value; }
        }

        private bool showCloseButton;
        [DefaultValue(false)]
        public bool ShowCloseButton
        {
            get { return showCloseButton; }
            set { showCloseButton = value; LayoutButtons(); }
        }

        private bool showPrintButton;
        [DefaultValue(false)]
        public bool ShowPrintButton
        {
            get { return showPrintButton; }
            set { showPrintButton = value; LayoutButtons(); }
        }

        private bool showSelectAllButton;
        /// <summary>
        /// Shows a button that selects all selectable rows (or clears them when all are selected).
        /// </summary>
        [DefaultValue(false)]
        public bool ShowSelectAllButton
        {
            get { return showSelectAllButton; }
            set { showSelectAllButton = value; LayoutButtons(); }
        }

        private bool showStatusPanel;
        /// <summary>
        /// Shows the connection state (online, offline, loading) as an icon under the buttons.
        /// </summary>
        [DefaultValue(false)]
        public bool ShowStatusPanel
        {
            get { return showStatusPanel; }
            set { showStatusPanel = value; LayoutButtons(); }
        }

        private bool showOfflineIcon;
        [DefaultValue(false)]
        public bool ShowOfflineIcon
        {
            get { return showOfflineIcon; }
            set { if (value != showOfflineIcon) { showOfflineIcon = value; StatusPanelChanged(); } }
        }

        private bool? showP2POfflineIcon;
        [DefaultValue(null)]
        public bool? ShowP2POfflineIcon
        {
            get { return showP2POfflineIcon; }
            set { if (value != showP2POfflineIcon) { showP2POfflineIcon = value; StatusPanelChanged(); } }
        }

        private bool showLoadingIcon;
        [DefaultValue(false)]
        public bool ShowLoadingIcon
        {
            get { return showLoadingIcon; }
            set { if (value != showLoadingIcon) { showLoadingIcon = value; StatusPanelChanged(); } }
        }

        private bool showTrainingBackground;
        /// <summary>
        /// Writes "Training" across the list, for a till in training mode.
        /// </summary>
        [DefaultValue(false)]
        public bool ShowTrainingBackground
        {
            get { return showTrainingBackground; }
            set { showTrainingBackground = value; Invalidate(); }
        }

        private ButtonIconTypes printButtonIcon = ButtonIconTypes.PrintButton;
        [DefaultValue(ButtonIconTypes.PrintButton)]
        public ButtonIconTypes PrintButtonIcon
        {
            get { return printButtonIcon; }
            set { printButtonIcon = value; LoadImages(); }
        }

        private bool autoScaleFonts;
        /// <summary>
        /// When set, the fonts grow and shrink with the height of the list as it is resized.
        /// </summary>
        [DefaultValue(false)]
        public bool AutoScaleFonts
        {
            get { return autoScaleFonts; }
            set { autoScaleFonts = value; lastHeight = Height; }
        }

        /// <summary>
        /// Always true: rows are drawn from their cells when they have any.
        /// </summary>
        [Browsable(false), DefaultValue(true)]
        public bool SkipItemColumns
        {
            get { return true; }
            set { }
        }

        /// <summary>
        /// Sort direction of each column of a sortable header.
        /// </summary>
        [Browsable(false)]
        public List<SortDirection> SortDirections { get; set; } = new List<SortDirection>();

        private bool allowSelect = true;
        [DefaultValue(true)]
        public bool AllowSelect
        {
            get { return allowSelect; }
            set { allowSelect = value; Invalidate(); }
        }

        private PosListBoxItem header;
        [Browsable(false), DefaultValue(null)]
        public PosListBoxItem Header
        {
            get { return header; }
            set { header = value; TopIndex = topIndex < 0 && items.Count > 0 ? 0 : topIndex; }
        }

        public int Count
        {
            get { return items.Count; }
        }

        public PosListBoxItem this[int index]
        {
            get { return items[index]; }
        }

        public List<PosListBoxItem> Items
        {
            get { return items; }
        }
        #endregion

        #region Items
        public void AddItem(PosListBoxItem item)
        {
            items.Add(item);
            cellsHeight.Add(MeasureItem(item));
            adapter?.AddItem(item);
            if (topIndex < 0)
            {
                TopIndex = 0;
            }
            else
            {
                Invalidate();
            }
        }

        public void RemoveItem(PosListBoxItem item)
        {
            int index = items.IndexOf(item);
            if (index < 0)
            {
                return;
            }
            items.RemoveAt(index);
            cellsHeight.RemoveAt(index);
            adapter?.RemoveItem(item);
            TopIndex = Math.Min(topIndex, items.Count - 1);
        }

        /// <summary>
        /// Empties the list; nothing is laid out until items come again.
        /// </summary>
        public void Clear()
        {
            items.Clear();
            cellsHeight.Clear();
            adapter?.Clear();
            topIndex = -1;
            bottomIndex = -1;
            Invalidate();
        }

        public void AssignListBoxItems(List<PosListBoxItem> newItems)
        {
            Clear();
            foreach (PosListBoxItem item in newItems)
            {
                items.Add(item);
                cellsHeight.Add(MeasureItem(item));
                adapter?.AddItem(item);
            }
            TopIndex = items.Count > 0 ? 0 : -1;
        }

        private int topIndex = -1;
        /// <summary>
        /// First row shown. Setting it lays the rows out; when the rows from it to the end leave
        /// room for the row above, the list moves up so no gap stays at the bottom.
        /// </summary>
        [DefaultValue(-1)]
        public int TopIndex
        {
            get { return topIndex; }
            set
            {
                topIndex = value < items.Count ? value : items.Count - 1;
                while (true)
                {
                    int slack = LayoutRows(out int visibleCount);
                    if (topIndex > 0 && bottomIndex == items.Count - 1 && slack > cellsHeight[topIndex - 1])
                    {
                        topIndex--;
                        continue;
                    }
                    DistributeSlack(visibleCount, slack);
                    break;
                }
                Invalidate();
            }
        }

        private int bottomIndex = -1;
        /// <summary>
        /// Last row shown. Setting it finds the first top row from which everything down to it
        /// fits and lays out from there.
        /// </summary>
        [Browsable(false)]
        public int BottomIndex
        {
            get { return bottomIndex; }
            set
            {
                int height = HeaderHeight;
                int top = 0;
                for (int i = Math.Min(value, items.Count - 1); i >= 0; i--)
                {
                    height += cellsHeight[i];
                    if (height > Height - 4)
                    {
                        top = i + 1;
                        break;
                    }
                }
                TopIndex = Math.Min(top, Math.Max(value, 0));
            }
        }

        public void ShowLastItem()
        {
            if (items.Count > 0)
            {
                BottomIndex = items.Count - 1;
            }
        }

        /// <summary>
        /// An item that is not in the list scrolls to the end; otherwise the view only moves when
        /// the item is outside it.
        /// </summary>
        public void ShowItem(PosListBoxItem item)
        {
            int index = items.IndexOf(item);
            if (index < 0)
            {
                ShowLastItem();
                return;
            }
            if (index < TopIndex)
            {
                TopIndex = index;
            }
            else if (index > BottomIndex)
            {
                BottomIndex = index;
            }
        }

        private int HeaderHeight
        {
            get { return header != null ? MeasureItem(header) : 0; }
        }

        /// <summary>
        /// Fills cellsTop from topIndex down and sets bottomIndex to the last row that starts
        /// inside the list. Returns the height left below the last row that fits whole.
        /// </summary>
        private int LayoutRows(out int visibleCount)
        {
            visibleCount = 0;
            int slack = 0;
            if (topIndex < 0)
            {
                bottomIndex = -1;
                return 0;
            }
            if (cellsTop.Length < items.Count + 2)
            {
                cellsTop = new int[items.Count + 2];
            }
            int height = HeaderHeight;
            cellsTop[0] = 2 + height;
            bottomIndex = topIndex;
            while (bottomIndex < items.Count)
            {
                int cellHeight = cellsHeight[bottomIndex];
                cellsTop[visibleCount + 1] = cellsTop[visibleCount] + cellHeight;
                height += cellHeight;
                if (height > Height - 4)
                {
                    slack = Height - 4 - (height - cellHeight);
                    break;
                }
                if (bottomIndex == items.Count - 1 && topIndex > 0)
                {
                    slack = Height - 4 - height;
                }
                visibleCount++;
                bottomIndex++;
            }
            bottomIndex--;
            if (bottomIndex < topIndex)
            {
                // Not even the first row fits whole: it is still shown, cut at the bottom.
                bottomIndex = topIndex;
            }
            return slack;
        }

        /// <summary>
        /// Spreads the leftover height over the visible rows; hidden rows get none.
        /// </summary>
        private void DistributeSlack(int numVisible, int slack)
        {
            if (slack <= 0)
            {
                return;
            }
            for (int i = 0; i < numVisible; i++)
            {
                int rowHeight = cellsHeight[topIndex + i];
                int deltaAdjust = rowHeight > 0 ? slack / (numVisible - i) : 0;
                cellsTop[i + 1] = cellsTop[i] + rowHeight + deltaAdjust;
                slack -= deltaAdjust;
            }
        }
        #endregion

        #region Buttons
        /// <summary>
        /// Puts the given images on the scroll and print buttons; a null image leaves the button's own.
        /// </summary>
        public void ForceButtonImages(Image pageUp, Image up, Image pageDown, Image down, Image printer)
        {
            btnPageUp.Image = pageUp ?? btnPageUp.Image;
            btnUp.Image = up ?? btnUp.Image;
            btnPageDown.Image = pageDown ?? btnPageDown.Image;
            btnDown.Image = down ?? btnDown.Image;
            btnPrint.Image = printer ?? btnPrint.Image;
        }

        private void LoadImages()
        {
            btnPageUp.Image = SkinHelper.GetSkinImage(SkinIconIdentifiers.ListboxPageUp, PosControlResources.GetPageUP());
            btnUp.Image = SkinHelper.GetSkinImage(SkinIconIdentifiers.ListboxUp, PosControlResources.GetLineUP());
            btnDown.Image = SkinHelper.GetSkinImage(SkinIconIdentifiers.ListboxDown, PosControlResources.GetLineDN());
            btnPageDown.Image = SkinHelper.GetSkinImage(SkinIconIdentifiers.ListboxPageDown, PosControlResources.GetPageDN());
            btnClose.Image = SkinHelper.GetSkinImage(SkinIconIdentifiers.Close, PosControlResources.GetClose());
            btnPrint.Image = printButtonIcon == ButtonIconTypes.MagnifierPlus
                ? SkinHelper.GetSkinImage(SkinIconIdentifiers.Preview, PosControlResources.GetPreview())
                : SkinHelper.GetSkinImage(SkinIconIdentifiers.Printer, PosControlResources.GetPrinter());
            btnSelectAll.Image = PosControlResources.GetSelectAll();
            smileImage = SkinHelper.GetSkinImage(SkinIconIdentifiers.Smile, PosControlResources.GetSmile());
            notOwnerImage = SkinHelper.GetSkinImage(SkinIconIdentifiers.NotOwner, PosControlResources.GetNotOwner());
            expandedImage = PosControlResources.GetExpandedTree();
            collapsedImage = PosControlResources.GetCollapsedTree();
            StatusPanelChanged();
        }

        private void ApplyButtonsColor()
        {
            Color color = skin != null && skin.ButtonsColor.HasValue ? skin.ButtonsColor.Value : buttonsColor;
            foreach (Control c in Controls)
            {
                if (c is PosButton2 btn)
                {
                    btn.BackColor = color;
                    btn.SetInvalidate();
                }
            }
        }

        /// <summary>
        /// The four scroll buttons share the height left by the square print, close, select-all
        /// and status buttons, which stack below them in that order.
        /// </summary>
        private void LayoutButtons()
        {
            if (settingUp)
            {
                return;
            }
            scrollButtonsWidth = Width * ScrollButtonsPercentWidth / 100;
            int h = Height;
            var squares = new List<PosButton2>();
            if (showPrintButton) squares.Add(btnPrint);
            if (showCloseButton) squares.Add(btnClose);
            if (showSelectAllButton) squares.Add(btnSelectAll);
            if (showStatusPanel) squares.Add(btnStatus);
            h -= squares.Count * scrollButtonsWidth;
            int left = ButtonsOnLeft ? 0 : Width - scrollButtonsWidth;

            btnPageUp.Bounds = new Rectangle(left, 0, scrollButtonsWidth, h / 4);
            btnUp.Bounds = new Rectangle(left, btnPageUp.Bottom + 1, scrollButtonsWidth, (h - btnPageUp.Bottom - 1) / 3);
            btnDown.Bounds = new Rectangle(left, btnUp.Bottom + 1, scrollButtonsWidth, (h - btnUp.Bottom - 1) / 2);
            btnPageDown.Bounds = new Rectangle(left, btnDown.Bottom + 1, scrollButtonsWidth, h - btnDown.Bottom - 1);
            int top = btnPageDown.Bottom;
            foreach (PosButton2 btn in new[] { btnPrint, btnClose, btnSelectAll, btnStatus })
            {
                btn.Visible = squares.Contains(btn);
                if (btn.Visible)
                {
                    btn.Bounds = new Rectangle(left, top, scrollButtonsWidth, scrollButtonsWidth);
                    top += scrollButtonsWidth;
                }
            }
            if (adapter != null)
            {
                adapter.Bounds = ListArea;
            }
            MeasureAll();
        }

        /// <summary>
        /// Area of the rows, inside the frame and beside the button strip.
        /// </summary>
        private Rectangle ListArea
        {
            get
            {
                int left = ButtonsOnLeft ? scrollButtonsWidth + 2 : 2;
                return new Rectangle(left, 2, Math.Max(0, Width - scrollButtonsWidth - 4), Math.Max(0, Height - 4));
            }
        }

        /// <summary>
        /// With a row selected and scrolling not automatic, the scroll buttons only raise
        /// ListMoveItem and the listener moves the selection; otherwise the list scrolls itself.
        /// </summary>
        private void Button_Click(object sender, EventArgs e)
        {
            bool selected = false;
            if (!AutomaticScrollHandling && allowSelect)
            {
                selected = items.Exists(i => i.Selected);
            }
            if (selected && ListMoveItem != null)
            {
                if (sender == btnUp) ListMoveItem(ListBoxScrollDirection.LineUp);
                else if (sender == btnPageUp) ListMoveItem(ListBoxScrollDirection.PageUp);
                else if (sender == btnDown) ListMoveItem(ListBoxScrollDirection.LineDown);
                else if (sender == btnPageDown) ListMoveItem(ListBoxScrollDirection.PageDown);
                return;
            }
            if (sender == btnUp)
            {
                if (TopIndex > 0) TopIndex--;
            }
            else if (sender == btnDown)
            {
                if (BottomIndex < items.Count - 1) BottomIndex = BottomIndex + 1;
            }
            else if (sender == btnPageUp)
            {
                // Steps back until the old top row is at the bottom, so one row stays in view.
                int oldTop = TopIndex;
                while (TopIndex > 0 && BottomIndex > oldTop)
                {
                    TopIndex--;
                }
            }
            else if (sender == btnPageDown)
            {
                int oldBottom = BottomIndex;
                while (BottomIndex < items.Count - 1 && TopIndex < oldBottom)
                {
                    BottomIndex = BottomIndex + 1;
                }
            }
        }

        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            if (!allowSelect)
            {
                return;
            }
            bool select = items.Exists(i => i.Selectable && !i.Selected);
            foreach (PosListBoxItem item in items)
            {
                if (item.Selectable)
                {
                    item.Selected = select;
                }
            }
            Invalidate();
        }

        /// <summary>
        /// Offline wins over loading, loading over peer-to-peer offline, which wins over online.
        /// </summary>
        private void StatusPanelChanged()
        {
            if (showOfflineIcon)
            {
                btnStatus.Image = !showP2POfflineIcon.HasValue || showP2POfflineIcon.Value
                    ? SkinHelper.GetSkinImage(SkinIconIdentifiers.Offline, PosControlResources.GetListboxStatus_Offline())
                    : SkinHelper.GetSkinImage(SkinIconIdentifiers.DBOffline, PosControlResources.GetListboxStatus_DBOffline());
            }
            else if (showLoadingIcon)
            {
                btnStatus.Image = SkinHelper.GetSkinImage(SkinIconIdentifiers.Refresh1, PosControlResources.GetListboxStatus_Loading1());
            }
            else if (showP2POfflineIcon.HasValue && showP2POfflineIcon.Value)
            {
                btnStatus.Image = SkinHelper.GetSkinImage(SkinIconIdentifiers.P2POffline, PosControlResources.GetListboxStatus_P2POffline());
            }
            else
            {
                btnStatus.Image = SkinHelper.GetSkinImage(SkinIconIdentifiers.Online, PosControlResources.GetListboxStatus_OK());
            }
            btnStatus.SetInvalidate();
        }
        #endregion

        #region Measuring and drawing
        private Font GetItemFont(PosListBoxItem item)
        {
            Font fnt = item.Font ?? Font;
            return fontFactor == 1f ? fnt : new Font(fnt.FontFamily, fnt.Size * fontFactor, fnt.Style);
        }

        private void MeasureAll()
        {
            for (int i = 0; i < items.Count; i++)
            {
                cellsHeight[i] = MeasureItem(items[i]);
            }
            if (items.Count > 0)
            {
                TopIndex = Math.Max(topIndex, 0);
            }
            else
            {
                Invalidate();
            }
        }

        /// <summary>
        /// Width taken by the markers drawn before the description.
        /// </summary>
        private int MarkersWidth(Graphics g, PosListBoxItem item, Font fnt)
        {
            int width = 0;
            if (item.DrawSmile) width += IconSize;
            if (item.DrawNotOwner) width += IconSize;
            if (item.TreeState != PosListBoxItem.Tree.None) width += IconSize;
            if (item.DrawCheck != PosListBoxItem.DrawCheckStyles.None) width += CheckSize(item) + 2;
            if (item.DrawSeatNumber) width += (int)g.MeasureString(item.SeatNumber + " ", fnt).Width;
            if (item.DrawCourse) width += (int)g.MeasureString(string.Format(CourseOrderFormat, item.CourseOrder), fnt).Width;
            if (item.DrawPricelevel) width += (int)g.MeasureString(string.Format(PricelevelFormat, item.PricelevelCode), fnt).Width;
            if (item.DrawVATPercent)
            {
                using (Font vatFont = new Font(fnt.FontFamily, 6f * fontFactor, fnt.Style))
                    width += (int)g.MeasureString(string.Format(VATPercentFormat, item.VATPercent), vatFont).Width;
            }
            return width;
        }

        private static int CheckSize(PosListBoxItem item)
        {
            return item.DrawCheck == PosListBoxItem.DrawCheckStyles.DrawBig || item.DrawCheck == PosListBoxItem.DrawCheckStyles.EmptyBig ? 20 : 12;
        }

        /// <summary>
        /// Pixel height a row needs at the current width: the wrapped description, or the tallest
        /// wrapped cell, plus the spacing of ItemHeightPercent. Hidden rows take no height.
        /// </summary>
        private int MeasureItem(PosListBoxItem item)
        {
            if (!item.Visible)
            {
                return 0;
            }
            using (Graphics g = Graphics.FromImage(measureBitmap))
            {
                Font fnt = GetItemFont(item);
                float textHeight;
                int width = Math.Max(1, Width - scrollButtonsWidth - 4);
                if (item.ItemCells == null)
                {
                    int freeWidth = item.Amount == null ? 0 : (int)g.MeasureString(item.Amount, fnt).Width;
                    freeWidth += (item.Level - 1) * 3 + 2 + 10;
                    freeWidth += MarkersWidth(g, item, fnt);
                    textHeight = g.MeasureString(item.Description ?? "", fnt, Math.Max(1, width - freeWidth)).Height;
                }
                else
                {
                    textHeight = 0;
                    foreach (PosListBoxItemCell cell in item.ItemCells)
                    {
                        int wid = Math.Max(1, width * cell.WidthPercent / 100);
                        textHeight = Math.Max(textHeight, g.MeasureString(cell.Text ?? "", fnt, wid).Height);
                    }
                }
                float moreHeight = itemHeightPercent != 100 ? g.MeasureString("Iq", fnt).Height * (itemHeightPercent - 100f) / 100f : 0;
                if (fnt != item.Font && fnt != Font)
                {
                    fnt.Dispose();
                }
                return (int)(textHeight + moreHeight);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle area = ListArea;
            using (Brush back = new SolidBrush(skinnedListBackColor))
            {
                g.FillRectangle(back, ClientRectangle);
            }
            int top = 2;
            if (header != null)
            {
                int height = MeasureItem(header);
                DrawItem(g, new Rectangle(area.Left, top, area.Width, height), header, 0);
            }
            if (topIndex >= 0)
            {
                for (int index = 0; index + topIndex < items.Count && cellsTop[index] < Height - 2; index++)
                {
                    var bounds = new Rectangle(area.Left, cellsTop[index], area.Width, cellsTop[index + 1] - cellsTop[index]);
                    DrawItem(g, bounds, items[topIndex + index], topIndex + index);
                    adapter?.SetItemRect(items[topIndex + index], bounds);
                    if (index + topIndex >= bottomIndex)
                    {
                        break;
                    }
                }
            }
            if (showTrainingBackground)
            {
                DrawTraining(g, area);
            }
            DrawFrame(g);
            if (DrawInvalid)
            {
                using (Pen recPen = new Pen(Color.Red, 2))
                {
                    g.DrawLine(recPen, 0, 0, Width, Height);
                    g.DrawLine(recPen, Width, 0, 0, Height);
                }
            }
            if (DrawFocusRectangle)
            {
                using (Pen pen = new Pen(Color.LimeGreen, 3))
                    g.DrawRectangle(pen, 1, 1, Width - 3, Height - 3);
            }
            if (DisplaySkinCheckbox && skinCheckBoxImage != null)
            {
                g.DrawImage(skinCheckBoxImage, new Point(area.Right - skinCheckBoxImage.Width, Height - skinCheckBoxImage.Height));
            }
            base.OnPaint(e);
        }

        private void DrawTraining(Graphics g, Rectangle area)
        {
            var state = g.Save();
            using (Font fnt = new Font(Font.FontFamily, Math.Max(8f, area.Width / 10f), FontStyle.Bold, GraphicsUnit.Pixel))
            using (Brush brush = new SolidBrush(Color.FromArgb(60, Color.Red)))
            using (StringFormat sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                g.TranslateTransform(area.Left + area.Width / 2f, area.Top + area.Height / 2f);
                g.RotateTransform(-30);
                g.DrawString(Trl.T("Training"), fnt, brush, 0, 0, sf);
            }
            g.Restore(state);
        }

        /// <summary>
        /// Two nested outlines, dark on the top-left and light on the bottom-right, give a sunken
        /// frame around the rows.
        /// </summary>
        private void DrawFrame(Graphics g)
        {
            int left = ButtonsOnLeft ? scrollButtonsWidth : 0;
            int right = ButtonsOnLeft ? Width - 1 : Width - scrollButtonsWidth - 1;
            int top = 0;
            int bottom = Height - 1;
            g.DrawLine(SystemPens.ControlDark, left, bottom - 1, left, top);
            g.DrawLine(SystemPens.ControlDark, left, top, right - 1, top);
            g.DrawLine(SystemPens.ControlLightLight, right, top, right, bottom);
            g.DrawLine(SystemPens.ControlLightLight, right, bottom, left, bottom);
            left++; top++; right--; bottom--;
            g.DrawLine(SystemPens.ControlDarkDark, left, bottom - 1, left, top);
            g.DrawLine(SystemPens.ControlDarkDark, left, top, right - 1, top);
            g.DrawLine(SystemPens.ControlLight, right, top, right, bottom);
            g.DrawLine(SystemPens.ControlLight, right, bottom, left, bottom);
        }

        /// <summary>
        /// Counts the top-level rows before realIndex, so nested rows share the band of their
        /// parent.
        /// </summary>
        private int GetAlternateColorCalcIndex(int realIndex)
        {
            int ind = 0;
            for (int j = 0; j < realIndex && j < items.Count; j++)
            {
                if (items[j].Level <= 1)
                {
                    ind++;
                }
            }
            return ind;
        }

        private Color RowBackColor(PosListBoxItem item, int index)
        {
            Color alternate = skinnedListAlternateBackColor;
            if (disableAlternateColors || alternate.IsEmpty || alternate == Color.Transparent)
            {
                return skinnedListBackColor;
            }
            int localIndex = 0;
            if (item.Level > 1)
            {
                for (int correctIndex = Math.Min(index, items.Count - 1); correctIndex >= 0; correctIndex--)
                {
                    if (items[correctIndex].Level < item.Level)
                    {
                        localIndex = GetAlternateColorCalcIndex(correctIndex);
                        break;
                    }
                }
            }
            else
            {
                localIndex = GetAlternateColorCalcIndex(index);
            }
            return localIndex % 2 != 0 ? alternate : skinnedListBackColor;
        }

        private void DrawItem(Graphics g, Rectangle bounds, PosListBoxItem item, int index)
        {
            if (!item.Visible || bounds.Height <= 0)
            {
                return;
            }
            Font fnt = GetItemFont(item);
            Color bgndColor = RowBackColor(item, index);
            Color foreColor, backColor;
            bool selected = item.Selected && allowSelect;
            // A selected row swaps its foreground and background colours.
            if (selected)
            {
                backColor = item.ForeColor.IsEmpty ? ForeColor : item.ForeColor;
                foreColor = item.BackColor.IsEmpty ? bgndColor : item.BackColor;
            }
            else
            {
                foreColor = item.ForeColor.IsEmpty ? ForeColor : item.ForeColor;
                backColor = item.BackColor.IsEmpty ? bgndColor : item.BackColor;
            }
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            using (Brush foreBrush = new SolidBrush(foreColor))
            using (Brush backBrush = new SolidBrush(backColor))
            {
                g.FillRectangle(backBrush, bounds);
                if (item.ItemCells == null)
                {
                    DrawDescriptionRow(g, bounds, item, index, fnt, foreColor, foreBrush);
                }
                else
                {
                    DrawCellsRow(g, bounds, item, fnt, foreColor, selected);
                }
                if (item.DrawTopLine)
                {
                    using (Pen pen = new Pen(Color.BlueViolet, 1f))
                        g.DrawLine(pen, bounds.Left, bounds.Top, bounds.Right, bounds.Top);
                }
                if (item.DrawBottomLine)
                {
                    using (Pen pen = new Pen(Color.BlueViolet, 1f))
                        g.DrawLine(pen, bounds.Left, bounds.Bottom - 1, bounds.Right, bounds.Bottom - 1);
                }
            }
            if (fnt != item.Font && fnt != Font)
            {
                fnt.Dispose();
            }
        }

        private void DrawDescriptionRow(Graphics g, Rectangle bounds, PosListBoxItem item, int index, Font fnt, Color foreColor, Brush foreBrush)
        {
            using (StringFormat fr = new StringFormat { LineAlignment = StringAlignment.Center })
            {
                float amountWidth = 0f;
                if (item.Amount != null)
                {
                    amountWidth = g.MeasureString(item.Amount, fnt).Width;
                    fr.Alignment = StringAlignment.Far;
                    g.DrawString(item.Amount, fnt, foreBrush, new RectangleF(bounds.Right - amountWidth, bounds.Top, amountWidth, bounds.Height), fr);
                }
                int lft = bounds.Left + (item.Level - 1) * 3 + 2;
                int iconTop = bounds.Top + (bounds.Height - IconSize) / 2;
                fr.Alignment = StringAlignment.Near;
                if (item.TreeState != PosListBoxItem.Tree.None)
                {
                    g.DrawImage(item.TreeState == PosListBoxItem.Tree.Expanded ? expandedImage : collapsedImage, lft, iconTop, IconSize, IconSize);
                    lft += IconSize;
                }
                if (item.DrawCheck != PosListBoxItem.DrawCheckStyles.None)
                {
                    int size = CheckSize(item);
                    var box = new Rectangle(lft, bounds.Top + (bounds.Height - size) / 2, size, size);
                    using (Pen pen = new Pen(foreColor, 1f))
                    {
                        g.DrawRectangle(pen, box);
                        if (item.DrawCheck == PosListBoxItem.DrawCheckStyles.DrawSmall || item.DrawCheck == PosListBoxItem.DrawCheckStyles.DrawBig)
                        {
                            g.DrawLines(pen, new[] { new Point(box.Left + 2, box.Top + size / 2), new Point(box.Left + size / 2 - 1, box.Bottom - 3), new Point(box.Right - 2, box.Top + 2) });
                        }
                    }
                    lft += size + 2;
                }
                if (item.DrawSmile)
                {
                    g.DrawImage(smileImage, lft, iconTop, IconSize, IconSize);
                    lft += IconSize;
                }
                if (item.DrawNotOwner)
                {
                    g.DrawImage(notOwnerImage, lft, iconTop, IconSize, IconSize);
                    lft += IconSize;
                }
                foreach (string marker in new[] {
                    item.DrawSeatNumber ? item.SeatNumber + " " : null,
                    item.DrawCourse ? string.Format(CourseOrderFormat, item.CourseOrder) : null,
                    item.DrawPricelevel ? string.Format(PricelevelFormat, item.PricelevelCode) : null })
                {
                    if (marker == null)
                    {
                        continue;
                    }
                    g.DrawString(marker, fnt, foreBrush, new RectangleF(lft, bounds.Top, bounds.Width, bounds.Height), fr);
                    lft += (int)g.MeasureString(marker, fnt).Width;
                }
                // The tax percent is drawn small, inside a pink box as wide as the text.
                if (item.DrawVATPercent)
                {
                    string txt = string.Format(VATPercentFormat, item.VATPercent);
                    using (Font vatFont = new Font(fnt.FontFamily, 6f * fontFactor, fnt.Style))
                    using (Pen pink = new Pen(Color.Pink, 1f))
                    {
                        int txtWidth = (int)g.MeasureString(txt, vatFont).Width;
                        g.DrawRectangle(pink, lft, bounds.Top, txtWidth, bounds.Height - 1);
                        g.DrawString(txt, vatFont, foreBrush, new RectangleF(lft, bounds.Top, txtWidth, bounds.Height), fr);
                        lft += txtWidth;
                    }
                }
                g.DrawString(item.Description ?? "", fnt, foreBrush, new RectangleF(lft, bounds.Top, Math.Max(1, bounds.Right - amountWidth - lft), bounds.Height), fr);

                // The guide line of a nested row takes the colour of the nearest shallower row.
                if (item.Level > 1)
                {
                    Color lineColor = foreColor;
                    for (int i = Math.Min(index, items.Count - 1); i >= 0; i--)
                    {
                        if (items[i].Level < item.Level)
                        {
                            lineColor = items[i].ForeColor.IsEmpty ? ForeColor : items[i].ForeColor;
                            break;
                        }
                    }
                    int x = bounds.Left + (item.Level - 1) * 3 + 2;
                    using (Pen p = new Pen(lineColor, 1f))
                        g.DrawLine(p, x, bounds.Top - 4, x, bounds.Bottom);
                }
                if (item.Strikeout || item.DotStrikeout)
                {
                    // Multi-line descriptions are struck at 70% of the height.
                    int y = bounds.Top + ((item.Description ?? "").IndexOf("\n") >= 0 ? bounds.Height * 70 / 100 : bounds.Height / 2);
                    using (Pen pen = new Pen(foreColor) { DashStyle = item.DotStrikeout ? DashStyle.Dot : DashStyle.Solid })
                        g.DrawLine(pen, bounds.Left + (item.Level - 1) * 3 + 2, y, bounds.Right - 2, y);
                }
            }
        }

        private void DrawCellsRow(Graphics g, Rectangle bounds, PosListBoxItem item, Font fnt, Color foreColor, bool selected)
        {
            int lft = bounds.Left;
            int width = bounds.Width;
            if (item.DrawSeatNumber)
            {
                int seatWidth = (int)g.MeasureString(item.SeatNumber + " ", fnt).Width;
                using (Brush brush = new SolidBrush(foreColor))
                using (StringFormat sf = new StringFormat { LineAlignment = StringAlignment.Center })
                    g.DrawString(item.SeatNumber, fnt, brush, new RectangleF(lft, bounds.Top, seatWidth, bounds.Height), sf);
                lft += seatWidth;
                width -= seatWidth;
            }
            int cellIndex = 0;
            foreach (PosListBoxItemCell cell in item.ItemCells)
            {
                int wid = width * cell.WidthPercent / 100;
                var rct = new RectangleF(lft, bounds.Top, wid, bounds.Height);
                lft += wid;
                cell.GetCellColors(selected, foreColor, out Color cellFore, out Color cellBack);
                if (cellBack != Color.Transparent && !cellBack.IsEmpty)
                {
                    using (Brush b = new SolidBrush(cellBack))
                        g.FillRectangle(b, rct);
                }
                using (StringFormat fr = new StringFormat())
                using (Brush brush = new SolidBrush(cellFore))
                {
                    // The column of the alignment decides the horizontal, its row the vertical
                    // alignment.
                    int a = (int)cell.Alignment;
                    fr.Alignment = (a & 0x111) != 0 ? StringAlignment.Near : (a & 0x222) != 0 ? StringAlignment.Center : StringAlignment.Far;
                    fr.LineAlignment = (a & 0x00F) != 0 ? StringAlignment.Near : (a & 0x0F0) != 0 ? StringAlignment.Center : StringAlignment.Far;
                    g.DrawString(cell.Text ?? "", fnt, brush, rct, fr);
                }
                if (cell.DrawGrid != null)
                {
                    using (Pen pen = new Pen(Color.DarkGray))
                    {
                        if (cell.DrawGrid.DrawTop) g.DrawLine(pen, rct.Left, rct.Top, rct.Right, rct.Top);
                        if (cell.DrawGrid.DrawRight) g.DrawLine(pen, rct.Right, rct.Top, rct.Right, rct.Bottom);
                        if (cell.DrawGrid.DrawBottom) g.DrawLine(pen, rct.Left, rct.Bottom - 1f, rct.Right, rct.Bottom - 1f);
                        if (cell.DrawGrid.DrawLeft) g.DrawLine(pen, rct.Left, rct.Top, rct.Left, rct.Bottom);
                    }
                }
                adapter?.SetItemCellRect(item, cellIndex++, rct);
            }
        }
        #endregion

        #region Mouse
        /// <summary>
        /// Index of the row under y, or -1.
        /// </summary>
        private int RowAt(int y)
        {
            if (topIndex < 0)
            {
                return -1;
            }
            for (int i = 0; i + topIndex <= bottomIndex; i++)
            {
                // Strict comparisons, so a click exactly on a row border hits no row.
                if (y > cellsTop[i] && y < cellsTop[i + 1])
                {
                    return i + topIndex;
                }
            }
            return -1;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            mouseDownPoint = e.Location;
            mouseIsDown = true;
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!mouseIsDown)
            {
                return;
            }
            mouseIsDown = false;
            Rectangle area = ListArea;
            if (!area.Contains(mouseDownPoint))
            {
                return;
            }
            int index = RowAt(mouseDownPoint.Y);
            if (index < 0)
            {
                return;
            }
            PosListBoxItem item = items[index];
            int dx = e.X - mouseDownPoint.X;
            if (Math.Abs(dx) >= area.Width / 4 && Math.Abs(e.Y - mouseDownPoint.Y) < Math.Abs(dx) / 2)
            {
                (dx < 0 ? SwipeLeft : SwipeRight)?.Invoke(item);
                return;
            }
            if (RowAt(e.Y) != index)
            {
                return;
            }
            // The clicked cell is found from x as a percent of the list width.
            item.ClickedItemCellIndex = -1;
            if (item.ItemCells != null && area.Width > 0)
            {
                int percWidth = 100 * (e.X - area.Left) / area.Width;
                int startPerc = 0;
                for (int j = 0; j < item.ItemCells.Count; j++)
                {
                    if (item.ItemCells[j].WidthPercent + startPerc >= percWidth)
                    {
                        item.ClickedItemCellIndex = j;
                        break;
                    }
                    startPerc += item.ItemCells[j].WidthPercent;
                }
            }
            doubleClickItem = item;
            if (ListClick != null)
            {
                ListClick(item);
            }
            else if (item.Selectable && allowSelect)
            {
                item.Selected = !item.Selected;
                // Without MultiSelect a click clears every other selection.
                if (!MultiSelect)
                {
                    foreach (PosListBoxItem other in items)
                    {
                        if (!ReferenceEquals(other, item))
                        {
                            other.Selected = false;
                        }
                    }
                }
            }
            Invalidate();
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (doubleClickItem != null && items.Contains(doubleClickItem))
            {
                ListDoubleClick?.Invoke(doubleClickItem);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            if (autoScaleFonts && lastHeight > 0 && Height > 0 && Height != lastHeight)
            {
                fontFactor *= (float)Height / lastHeight;
            }
            lastHeight = Height;
            base.OnResize(e);
            LayoutButtons();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            MeasureAll();
        }
        #endregion

        #region IMoveableControl, ICopyAndPasteControl
        private bool drawInvalid;
        [DefaultValue(false)]
        public bool DrawInvalid
        {
            get { return drawInvalid; }
            set { if (drawInvalid != value) { drawInvalid = value; Invalidate(); } }
        }

        private bool drawFocusRectangle;
        [Browsable(false), DefaultValue(false)]
        public bool DrawFocusRectangle
        {
            get { return drawFocusRectangle; }
            set { if (drawFocusRectangle != value) { drawFocusRectangle = value; Invalidate(); } }
        }

        public void SetVisible(bool visible)
        {
            Visible = visible;
        }

        private bool displayCheckbox;
        [DefaultValue(false)]
        public bool DisplaySkinCheckbox
        {
            get { return displayCheckbox; }
            set { if (displayCheckbox != value) { displayCheckbox = value; Invalidate(); } }
        }
        #endregion

        #region Skin
        private SkinData skin;

        /// <summary>
        /// Colours of the skin for the list, its alternate rows and its buttons (the key
        /// background colour). Each may be null or DBNull and then leaves the list's own colour;
        /// values are packed 0xRRGGBB integers.
        /// </summary>
        public void AssignSkinData(object backColorField, object alternateBackColorField, object buttonsColorField)
        {
            skin = new SkinData
            {
                BackColor = ToColor(backColorField),
                AlternateBackColor = ToColor(alternateBackColorField),
                ButtonsColor = ToColor(buttonsColorField)
            };
            LoadImages();
            ApplyButtonsColor();
            Invalidate();
        }

        public void ClearSkinData()
        {
            skin = null;
            LoadImages();
            ApplyButtonsColor();
            Invalidate();
        }

        [Browsable(false)]
        public bool SkinApplied
        {
            get { return skin != null; }
        }

        private static Color? ToColor(object field)
        {
            if (field == null || field == DBNull.Value)
            {
                return null;
            }
            int value = Convert.ToInt32(field);
            return Color.FromArgb((value >> 16) & 0xff, (value >> 8) & 0xff, value & 0xff);
        }

        private Color skinnedListBackColor
        {
            get { return skin != null && skin.BackColor.HasValue ? skin.BackColor.Value : (BackColor.IsEmpty ? defaultListBackColor : BackColor); }
        }

        private Color skinnedListAlternateBackColor
        {
            get { return skin != null && skin.AlternateBackColor.HasValue ? skin.AlternateBackColor.Value : defaultListAlternateBackColor; }
        }

        private class SkinData
        {
            public Color? BackColor;
            public Color? AlternateBackColor;
            public Color? ButtonsColor;
        }
        #endregion
    }
}
