// Stand-in for DevExpress.XtraTab (XtraTabControl, XtraTabPage, header buttons): pages with drawn headers, the selected one shown.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTab.Buttons;
using DevExpress.XtraTab.ViewInfo;

namespace DevExpress.XtraTab.Buttons
{
    public class CustomHeaderButton : EditorButton
    {
        public CustomHeaderButton() { }
        public CustomHeaderButton(ButtonPredefines kind) : base(kind) { }
        public CustomHeaderButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, EditorButtonImageOptions imageOptions, AppearanceObject appearance, string toolTip, object tag, SuperToolTip superTip)
            : base(kind, caption, width, enabled, visible, false, imageOptions, KeyShortcut.Empty, appearance, null, null, null, toolTip, tag, superTip, ToolTipAnchor.Default) { }
        public ImageLocation ImageLocation { get => ImageOptions.Location; set => ImageOptions.Location = value; }
    }

    public class CustomHeaderButtonCollection : NotifyCollection<CustomHeaderButton>
    {
        public void AddRange(CustomHeaderButton[] buttons) => base.AddRange(buttons);
        /// <summary>A change of a button (its caption, state, image) is a change of the collection.</summary>
        protected override void InsertItem(int index, CustomHeaderButton item) { item.HeaderCollectionChanged = OnChanged; base.InsertItem(index, item); }
    }
}

namespace DevExpress.XtraTab.ViewInfo
{
    public class CustomHeaderButtonEventArgs : EventArgs
    {
        public CustomHeaderButtonEventArgs(CustomHeaderButton button, IXtraTabPage activePage) { Button = button; ActivePage = activePage; }
        public CustomHeaderButton Button { get; }
        public IXtraTabPage ActivePage { get; }
    }
    public delegate void CustomHeaderButtonEventHandler(object sender, CustomHeaderButtonEventArgs e);

    public class ClosePageButtonEventArgs : EventArgs
    {
        public ClosePageButtonEventArgs(IXtraTabPage page) { Page = page; }
        public IXtraTabPage Page { get; }
    }
}

namespace DevExpress.XtraTab
{
    public enum ClosePageButtonShowMode { Default, InActiveTabPageHeader, InAllTabPageHeaders, InActiveTabPageHeaderAndOnMouseHover, InAllTabPagesAndTabControlHeader, InTabControlHeader }
    public enum TabButtonShowMode { Default, Always, WhenNeeded, Never }
    public enum TabHeaderLocation { Top, Bottom, Left, Right }
    public enum TabOrientation { Default, Horizontal, Vertical }
    [Flags] public enum TabButtons { None = 0, Prev = 1, Next = 2, Close = 4, Default = 8 }

    public interface IXtraTabPage { string Text { get; } }

    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page) { PrevPage = prevPage; Page = page; }
        public XtraTabPage PrevPage { get; }
        public XtraTabPage Page { get; }
    }
    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);
    public class TabPageChangingEventArgs : TabPageChangedEventArgs { public TabPageChangingEventArgs(XtraTabPage prev, XtraTabPage page) : base(prev, page) { } public bool Cancel { get; set; } }
    public delegate void TabPageChangingEventHandler(object sender, TabPageChangingEventArgs e);

    public class PageAppearance
    {
        public AppearanceObject Header { get; } = new AppearanceObject();
        public AppearanceObject HeaderActive { get; } = new AppearanceObject();
        public AppearanceObject HeaderDisabled { get; } = new AppearanceObject();
        public AppearanceObject HeaderHotTracked { get; } = new AppearanceObject();
        public AppearanceObject PageClient { get; } = new AppearanceObject();
    }

    /// <summary>A page: a scrollable panel whose header the tab control draws.</summary>
    public class XtraTabPage : Panel, IXtraTabPage
    {
        bool pageVisible = true, pageEnabled = true;
        public XtraTabPage() { Appearance.PageClient.Changed += (s, e) => { if (Appearance.PageClient.Options.UseBackColor) BackColor = Appearance.PageClient.BackColor; }; }
        public XtraTabPage(string text) : this() { Text = text; }
        public PageAppearance Appearance { get; } = new PageAppearance();
        public XtraTabControl TabControl => Parent as XtraTabControl;
        public bool PageVisible { get => pageVisible; set { pageVisible = value; TabControl?.OnPagesChanged(); } }
        public bool PageEnabled { get => pageEnabled; set { pageEnabled = value; TabControl?.OnPagesChanged(); } }
        public override string Text { get => base.Text; set { base.Text = value; TabControl?.OnPagesChanged(); } }
        public Image Image { get => ImageOptions.Image; set => ImageOptions.Image = value; }
        public ImageOptions ImageOptions { get; } = new ImageOptions();
        public int ImageIndex { get => ImageOptions.ImageIndex; set => ImageOptions.ImageIndex = value; }
        public string Tooltip { get; set; }
        public string TooltipTitle { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public DefaultBoolean ShowCloseButton { get; set; }
        public int TabPageWidth { get; set; }
        /// <summary>A page in a tab control fills its client area whoever sets its bounds, as in DevExpress.</summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (TabControl != null) { var r = TabControl.DisplayRectangle; x = r.X; y = r.Y; width = r.Width; height = r.Height; }
            base.SetBoundsCore(x, y, width, height, specified);
        }
    }

    public class XtraTabPageCollection : IEnumerable<XtraTabPage>
    {
        readonly XtraTabControl owner;
        readonly List<XtraTabPage> pages = new List<XtraTabPage>();
        internal XtraTabPageCollection(XtraTabControl owner) { this.owner = owner; }
        public int Count => pages.Count;
        public XtraTabPage this[int index] => pages[index];
        public XtraTabPage Add(string text) { var p = new XtraTabPage(text); Add(p); return p; }
        public void Add(XtraTabPage page) => Insert(pages.Count, page);
        public void AddRange(XtraTabPage[] newPages) { foreach (var p in newPages) Add(p); }
        public void Insert(int index, XtraTabPage page)
        {
            if (pages.Contains(page)) return;
            pages.Insert(Math.Min(index, pages.Count), page);
            page.Visible = false; page.Dock = DockStyle.None;
            if (page.Parent != owner) owner.Controls.Add(page);
            owner.OnPagesChanged();
        }
        public void Remove(XtraTabPage page) { if (pages.Remove(page)) { owner.Controls.Remove(page); owner.OnPagesChanged(); } }
        public void RemoveAt(int index) => Remove(pages[index]);
        public void Clear() { foreach (var p in pages.ToList()) Remove(p); }
        public bool Contains(XtraTabPage page) => pages.Contains(page);
        public int IndexOf(XtraTabPage page) => pages.IndexOf(page);
        public IEnumerator<XtraTabPage> GetEnumerator() => pages.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>Tab control: draws the visible pages' headers (and custom header buttons; headers that do not fit wrap into another row unless MultiLine is False) and shows the selected page below them.</summary>
    public class XtraTabControl : BaseStyleControl, ISupportInitialize
    {
        XtraTabPage selected;
        readonly List<(XtraTabPage page, Rectangle rect)> headers = new List<(XtraTabPage, Rectangle)>();
        readonly List<(CustomHeaderButton button, Rectangle rect)> buttonRects = new List<(CustomHeaderButton, Rectangle)>();
        int headerHeight = 24;
        DefaultBoolean showTabHeader = DefaultBoolean.Default, multiLine = DefaultBoolean.Default;
        TabHeaderLocation headerLocation;

        public XtraTabControl()
        {
            TabPages = new XtraTabPageCollection(this);
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.ContainerControl, true);
            CustomHeaderButtons.CollectionChanged += (s, e) => OnPagesChanged();
            Size = new Size(300, 200);
        }

        public XtraTabPageCollection TabPages { get; }
        public PageAppearance AppearancePage { get; } = new PageAppearance();
        public CustomHeaderButtonCollection CustomHeaderButtons { get; } = new CustomHeaderButtonCollection();
        public DefaultBoolean ShowTabHeader { get => showTabHeader; set { showTabHeader = value; OnPagesChanged(); } }
        public DefaultBoolean MultiLine { get => multiLine; set { multiLine = value; OnPagesChanged(); } }
        public DefaultBoolean HeaderAutoFill { get; set; }
        public TabHeaderLocation HeaderLocation { get => headerLocation; set { headerLocation = value; OnPagesChanged(); } }
        public TabOrientation HeaderOrientation { get; set; }
        public ClosePageButtonShowMode ClosePageButtonShowMode { get; set; }
        public TabButtonShowMode TabButtonShowMode { get; set; }
        public TabButtons HeaderButtons { get; set; }
        public TabButtonShowMode HeaderButtonsShowMode { get; set; }
        public object Images { get; set; }
        public int TabPageWidth { get; set; }
        public event TabPageChangedEventHandler SelectedPageChanged;
        public event TabPageChangingEventHandler SelectedPageChanging;
        public event CustomHeaderButtonEventHandler CustomHeaderButtonClick;

        public XtraTabPage SelectedTabPage
        {
            get => selected;
            set
            {
                if (value == selected || (value != null && !TabPages.Contains(value))) return;
                var prev = selected;
                var ch = new TabPageChangingEventArgs(prev, value);
                SelectedPageChanging?.Invoke(this, ch);
                if (ch.Cancel) return;
                selected = value;
                ShowSelected();
                Invalidate(); // the chosen header is drawn as the active one
                SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(prev, value));
            }
        }

        public int SelectedTabPageIndex { get => selected == null ? -1 : TabPages.IndexOf(selected); set => SelectedTabPage = value >= 0 && value < TabPages.Count ? TabPages[value] : null; }
        public void SelectNextPage() { var v = TabPages.Where(p => p.PageVisible && p.PageEnabled).ToList(); if (v.Count > 0) SelectedTabPage = v[(v.IndexOf(selected) + 1) % v.Count]; }

        bool HeaderShown => showTabHeader != DefaultBoolean.False;

        internal void OnPagesChanged()
        {
            if (selected != null && (!TabPages.Contains(selected) || !selected.PageVisible)) { var prev = selected; selected = null; SelectedTabPage = TabPages.FirstOrDefault(p => p.PageVisible); if (selected == null) SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(prev, null)); }
            else if (selected == null && TabPages.Any(p => p.PageVisible)) SelectedTabPage = TabPages.First(p => p.PageVisible);
            LayoutHeaders();
            ShowSelected();
            Invalidate();
        }

        void LayoutHeaders()
        {
            headers.Clear(); buttonRects.Clear();
            if (!HeaderShown) { headerHeight = 0; return; }
            var font = AppearancePage.Header.Options.UseFont ? AppearancePage.Header.Font : Font;
            int h = font.Height + 10, x = 2, row = 0, right = Width - 4;
            foreach (var b in CustomHeaderButtons.Where(b => b.Visible).Reverse())
            {
                int w = b.Width > 0 ? b.Width : Math.Max(20, TextRenderer.MeasureText(b.Caption ?? "", font).Width + (b.ImageOptions.GetImage()?.Width ?? 0) + 10);
                right -= w; buttonRects.Insert(0, (b, new Rectangle(right, 2, w, h - 4)));
            }
            foreach (var p in TabPages.Where(p => p.PageVisible))
            {
                var img = p.ImageOptions.GetImage() ?? ImageCollection.GetImageListImage(Images, p.ImageIndex);
                int w = p.TabPageWidth > 0 ? p.TabPageWidth : TextRenderer.MeasureText(p.Text ?? "", font).Width + 16 + (img != null ? img.Width + 4 : 0);
                if (x + w > right && x > 2 && multiLine != DefaultBoolean.False) { x = 2; row++; }
                headers.Add((p, new Rectangle(x, row * h, w, h)));
                x += w;
            }
            if (HeaderAutoFill == DefaultBoolean.True && multiLine != DefaultBoolean.True)
                foreach (var line in Enumerable.Range(0, headers.Count).GroupBy(i => headers[i].rect.Y).ToList()) // each row fills its own width
                {
                    int extra = Math.Max(0, right - headers[line.Last()].rect.Right) / line.Count(), off = 0;
                    foreach (int i in line) { var r = headers[i].rect; headers[i] = (headers[i].page, new Rectangle(r.X + off, r.Y, r.Width + extra, r.Height)); off += extra; }
                }
            headerHeight = (row + 1) * h;
            if (headerLocation == TabHeaderLocation.Bottom)
                for (int i = 0; i < headers.Count; i++) { var r = headers[i].rect; headers[i] = (headers[i].page, new Rectangle(r.X, Height - headerHeight + r.Y, r.Width, r.Height)); }
        }

        public override Rectangle DisplayRectangle
        {
            get
            {
                int top = headerLocation == TabHeaderLocation.Bottom ? 1 : headerHeight + 1;
                return new Rectangle(1, top, Math.Max(0, Width - 2), Math.Max(0, Height - headerHeight - 2));
            }
        }

        void ShowSelected()
        {
            foreach (var p in TabPages) { p.Bounds = DisplayRectangle; if (p != selected) p.Visible = false; } // every page has the client area's size, as in DevExpress
            if (selected == null) return;
            selected.Visible = true;
            selected.BringToFront();
        }

        protected override void OnResize(EventArgs e) { LayoutHeaders(); base.OnResize(e); }
        /// <summary>The pages take the client area in the control's layout, which waits while it is suspended (as in a Scale, before the pages and their anchored controls are scaled).</summary>
        protected override void OnLayout(LayoutEventArgs e) { base.OnLayout(e); foreach (var p in TabPages) p.Bounds = DisplayRectangle; }
        protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); LayoutHeaders(); ShowSelected(); }
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is XtraTabPage p && !TabPages.Contains(p)) TabPages.Add(p);
        }
        public override void BeginInit() { }
        public override void EndInit() => OnPagesChanged();

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            if (Appearance.Options.UseBackColor) using (var b = new SolidBrush(Appearance.BackColor)) g.FillRectangle(b, ClientRectangle);
            foreach (var (p, r) in headers)
            {
                bool active = p == selected;
                var app = active && AppearancePage.HeaderActive.Options.UseBackColor | AppearancePage.HeaderActive.Options.UseFont ? AppearancePage.HeaderActive : p.Appearance.Header.Options.UseBackColor ? p.Appearance.Header : AppearancePage.Header;
                using (var b = new SolidBrush(app.GetBackColor(active ? SystemColors.Window : SystemColors.Control))) g.FillRectangle(b, r);
                g.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - (active ? 0 : 1));
                var tr = Rectangle.Inflate(r, -6, 0);
                var img = p.ImageOptions.GetImage() ?? ImageCollection.GetImageListImage(Images, p.ImageIndex);
                if (img != null) { g.DrawImage(img, tr.X, r.Y + (r.Height - img.Height) / 2); tr.X += img.Width + 4; tr.Width -= img.Width + 4; }
                TextRenderer.DrawText(g, p.Text, app.Options.UseFont ? app.GetFont() : Font, tr, p.PageEnabled ? app.GetForeColor(ForeColor) : SystemColors.GrayText, TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter | TextFormatFlags.EndEllipsis);
            }
            foreach (var (b, r) in buttonRects)
            {
                ButtonRenderer.DrawButton(g, r, b.Enabled ? System.Windows.Forms.VisualStyles.PushButtonState.Normal : System.Windows.Forms.VisualStyles.PushButtonState.Disabled);
                var img = b.ImageOptions.GetImage();
                if (img != null) g.DrawImage(img, r.X + 3, r.Y + (r.Height - img.Height) / 2);
                TextRenderer.DrawText(g, b.Caption, Font, new Rectangle(r.X + (img != null ? img.Width + 4 : 0), r.Y, r.Width - (img != null ? img.Width + 4 : 0), r.Height), SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);
            }
            var d = DisplayRectangle;
            if (BorderStyle != BorderStyles.NoBorder) g.DrawRectangle(SystemPens.ControlDark, d.X - 1, d.Y - 1, d.Width + 1, d.Height + 1);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            foreach (var (b, r) in buttonRects)
                if (r.Contains(e.Location) && b.Enabled) { CustomHeaderButtonClick?.Invoke(this, new CustomHeaderButtonEventArgs(b, selected)); return; }
            foreach (var (p, r) in headers)
                if (r.Contains(e.Location) && p.PageEnabled) { SelectedTabPage = p; p.Focus(); return; }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.Control | Keys.Tab)) { SelectNextPage(); return true; }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
