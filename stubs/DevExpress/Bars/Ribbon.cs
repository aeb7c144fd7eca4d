// Stand-in for DevExpress.XtraBars.Ribbon: ribbon form, ribbon control with pages, page groups and item links shown as clickable tool strips, status bar, quick access toolbar.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars.Localization;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars.Ribbon
{
    [Flags] public enum RibbonItemStyles { Default = 0, Large = 1, SmallWithText = 2, SmallWithoutText = 4, All = 7 }
    public enum RibbonControlStyle { Default, Office2007, Office2010, Office2013, MacOffice, TabletOffice, OfficeUniversal, Office2019 }
    public enum RibbonQuickAccessToolbarLocation { Default, Above, Below, Hidden }

    /// <summary>A list that tells its ribbon when it changes.</summary>
    public class RibbonList<T> : Collection<T>
    {
        internal event EventHandler Changed;
        internal void OnChanged() { Changed?.Invoke(this, EventArgs.Empty); }
        public void AddRange(T[] items) { foreach (T i in items) Add(i); }
        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); OnChanged(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); OnChanged(); }
        protected override void SetItem(int index, T item) { base.SetItem(index, item); OnChanged(); }
        protected override void ClearItems() { base.ClearItems(); OnChanged(); }
    }

    public class RibbonPageCollection : RibbonList<RibbonPage> { }
    public class RibbonPageGroupCollection : RibbonList<RibbonPageGroup> { }
    public class RibbonQuickToolbarItemLinkCollection : BarItemLinkCollection { }

    [ToolboxItem(false), DesignTimeVisible(false)]
    public class RibbonPage : Component
    {
        string text = "";
        bool visible = true;
        public RibbonPage() { Groups.Changed += (s, e) => Ribbon?.RequestRebuild(); }
        public RibbonPage(string text) : this() { Text = text; }
        public string Name { get; set; }
        public string Text { get { return text; } set { text = value ?? ""; Ribbon?.RequestRebuild(); } }
        public bool Visible { get { return visible; } set { visible = value; Ribbon?.RequestRebuild(); } }
        public object Tag { get; set; }
        public RibbonPageGroupCollection Groups { get; } = new RibbonPageGroupCollection();
        public RibbonControl Ribbon { get; internal set; }
        public override string ToString() { return Text; }
    }

    [ToolboxItem(false), DesignTimeVisible(false)]
    public class RibbonPageGroup : Component
    {
        string text = "";
        bool visible = true, enabled = true;
        public RibbonPageGroup() { ItemLinks = new BarItemLinkCollection(this); ItemLinks.Changed += (s, e) => Changed(); }
        public RibbonPageGroup(string text) : this() { Text = text; }
        public string Name { get; set; }
        public string Text { get { return text; } set { text = value ?? ""; Changed(); } }
        public bool Visible { get { return visible; } set { visible = value; Changed(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; Changed(); } }
        public Image Glyph { get; set; }
        public bool ShowCaptionButton { get; set; } = true;
        public bool AllowTextClipping { get; set; } = true;
        public DefaultBoolean CaptionButtonVisible { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public object Tag { get; set; }
        public BarItemLinkCollection ItemLinks { get; private set; }
        public event EventHandler CaptionButtonClick;
        internal RibbonPage Page { get { return Ribbon?.Pages.FirstOrDefault(p => p.Groups.Contains(this)); } }
        internal RibbonControl Ribbon;
        internal void RaiseCaptionButtonClick() { CaptionButtonClick?.Invoke(this, EventArgs.Empty); }
        void Changed() { Ribbon?.RequestRebuild(); }
        public override string ToString() { return Text; }
    }

    public class RibbonQuickAccessToolbar
    {
        internal RibbonQuickAccessToolbar(RibbonQuickToolbarItemLinkCollection links) { ItemLinks = links; }
        public RibbonQuickToolbarItemLinkCollection ItemLinks { get; private set; }
        public bool ShowCustomizeItem { get; set; } = true;
    }

    /// <summary>The bar manager behind a ribbon; it owns the ribbon's items.</summary>
    public class RibbonBarManager : BarManager
    {
        internal RibbonBarManager(RibbonControl ribbon) { Ribbon = ribbon; }
        public RibbonControl Ribbon { get; private set; }
        internal override void Refresh() { Ribbon?.RequestRebuild(); }
    }

    /// <summary>Pages of command groups under a row of page tabs, with an application button and quick access toolbar.</summary>
    public class RibbonControl : Control, ISupportInitialize, IDXMenuManager
    {
        readonly ToolStrip header = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Top, CanOverflow = true };
        readonly Panel content = new Panel { Dock = DockStyle.Fill };
        readonly Button scrollBack = new Button { Text = "<", Dock = DockStyle.Left, Width = 18, FlatStyle = FlatStyle.Flat, Visible = false };
        readonly Button scrollOn = new Button { Text = ">", Dock = DockStyle.Right, Width = 18, FlatStyle = FlatStyle.Flat, Visible = false };
        RibbonPage selectedPage, shownPage;
        int scrollX, pageWidth;
        bool minimized, pageShown, rebuildPending, initializing; // pageShown: the page a tab click shows on a minimized ribbon
        RibbonStatusBar statusBar;
        const int ContentHeight = 96;

        public RibbonControl()
        {
            Manager = new RibbonBarManager(this);
            Pages.Changed += (s, e) => RequestRebuild();
            Toolbar = new RibbonQuickAccessToolbar(new RibbonQuickToolbarItemLinkCollection());
            Toolbar.ItemLinks.Changed += (s, e) => RequestRebuild();
            PageHeaderItemLinks.Changed += (s, e) => RequestRebuild();
            ExpandCollapseItem = new BarButtonItem { Name = "ExpandCollapseItem", Manager = Manager, Visibility = BarItemVisibility.Never };
            ExpandCollapseItem.ItemClick += (s, e) => Minimized = !Minimized;
            Manager.ItemClick += (s, e) => { if (pageShown) { pageShown = false; UpdateHeight(); } }; // a command chosen hides the page again
            SearchEditItem = new BarEditItem { Name = "SearchEditItem", Manager = Manager, Visibility = BarItemVisibility.Never };
            Dock = DockStyle.Top;
            scrollBack.Click += (s, e) => ScrollPage(-1);
            scrollOn.Click += (s, e) => ScrollPage(1);
            content.Resize += (s, e) => ScrollPage(0);
            content.Controls.Add(scrollBack);
            content.Controls.Add(scrollOn);
            Controls.Add(content);
            Controls.Add(header);
            UpdateHeight();
        }

        public RibbonBarManager Manager { get; private set; }
        public BarItems Items { get { return Manager.Items; } }
        public RibbonPageCollection Pages { get; } = new RibbonPageCollection();
        public BarManagerCategoryCollection Categories { get { return Manager.Categories; } }
        public BarItemLinkCollection PageHeaderItemLinks { get; } = new BarItemLinkCollection();
        public RibbonQuickAccessToolbar Toolbar { get; set; }
        public RibbonQuickToolbarItemLinkCollection QuickToolbarItemLinks { get { return Toolbar.ItemLinks; } }
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public BarButtonItem ExpandCollapseItem { get; set; }
        public BarEditItem SearchEditItem { get; private set; }
        public object Images { get { return Manager.Images; } set { Manager.Images = value; } }
        public object LargeImages { get { return Manager.LargeImages; } set { Manager.LargeImages = value; } }
        public int MaxItemId { get { return Manager.MaxItemId; } set { Manager.MaxItemId = value; } }
        public object ApplicationButtonDropDownControl { get; set; }
        public string ApplicationButtonText { get; set; }
        public bool AllowMinimizeRibbon { get; set; } = true;
        public bool AutoSizeItems { get; set; }
        public RibbonControlStyle RibbonStyle { get; set; }
        public bool ShowToolbarCustomizeItem { get; set; } = true;
        public DefaultBoolean ShowExpandCollapseButton { get; set; }
        public RibbonQuickAccessToolbarLocation ToolbarLocation { get; set; }
        public event EventHandler SelectedPageChanged;
        public event ItemClickEventHandler ItemClick { add { Manager.ItemClick += value; } remove { Manager.ItemClick -= value; } }

        public RibbonStatusBar StatusBar
        {
            get { return statusBar; }
            set { statusBar = value; if (value != null && value.Ribbon != this) value.Ribbon = this; }
        }

        public bool Minimized
        {
            get { return minimized; }
            set { minimized = value; pageShown = false; UpdateHeight(); }
        }

        public RibbonPage SelectedPage
        {
            get { return selectedPage != null && Pages.Contains(selectedPage) && selectedPage.Visible ? selectedPage : Pages.FirstOrDefault(p => p.Visible); }
            set
            {
                if (selectedPage == value) return;
                selectedPage = value;
                RequestRebuild();
                SelectedPageChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        void UpdateHeight() { bool hidden = minimized && !pageShown; Height = header.Height + (hidden ? 0 : ContentHeight); content.Visible = !hidden; }

        public void BeginInit() { initializing = true; }
        public void EndInit() { initializing = false; RequestRebuild(); }

        /// <summary>Rebuilds the page tabs and the selected page once the current changes are done.</summary>
        internal void RequestRebuild()
        {
            if (initializing || rebuildPending) return;
            if (!IsHandleCreated) return;
            rebuildPending = true;
            BeginInvoke(Rebuild);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Rebuild();
        }

        void Rebuild()
        {
            rebuildPending = false;
            foreach (RibbonPage p in Pages) { p.Ribbon = this; foreach (RibbonPageGroup g in p.Groups) g.Ribbon = this; }
            SuspendLayout();
            Clear(header.Items);
            var app = new ToolStripButton(string.IsNullOrEmpty(ApplicationButtonText) ? BarLocalizer.Active.GetLocalizedString(BarString.ApplicationButton) : ApplicationButtonText)
            { BackColor = SystemColors.Highlight, ForeColor = SystemColors.HighlightText };
            app.Click += (s, e) => ShowApplicationMenu(app);
            header.Items.Add(app);
            if (ToolbarLocation != RibbonQuickAccessToolbarLocation.Hidden && Toolbar.ItemLinks.Count > 0)
            {
                BarItemLinkCollection.CreateViews(Toolbar.ItemLinks, header.Items, false, false);
                header.Items.Add(new ToolStripSeparator());
            }
            RibbonPage selected = SelectedPage;
            foreach (RibbonPage page in Pages.Where(p => p.Visible))
            {
                RibbonPage current = page;
                var tab = new ToolStripButton(page.Text) { Checked = page == selected, CheckOnClick = false, DoubleClickEnabled = true };
                tab.Click += (s, e) => { if (minimized) { pageShown = true; UpdateHeight(); } SelectedPage = current; };
                tab.DoubleClick += (s, e) => { if (AllowMinimizeRibbon) Minimized = !Minimized; };
                header.Items.Add(tab);
            }
            int before = header.Items.Count;
            BarItemLinkCollection.CreateViews(PageHeaderItemLinks, header.Items, false, false);
            for (int i = before; i < header.Items.Count; i++) header.Items[i].Alignment = ToolStripItemAlignment.Right;
            BuildPage(selected);
            UpdateHeight();
            ResumeLayout(true);
        }

        static void Clear(ToolStripItemCollection items)
        {
            foreach (ToolStripItem i in items.Cast<ToolStripItem>().ToArray()) i.Dispose();
            items.Clear();
        }

        /// <summary>Lays out the groups of a page side by side, each with its items and caption.</summary>
        void BuildPage(RibbonPage page)
        {
            foreach (Control c in content.Controls.Cast<Control>().Except(new Control[] { scrollBack, scrollOn }).ToArray()) c.Dispose();
            if (page != shownPage) scrollX = 0;
            shownPage = page;
            pageWidth = 0;
            if (page == null) { ScrollPage(0); return; }
            int x = 2;
            foreach (RibbonPageGroup group in page.Groups.Where(g => g.Visible))
            {
                var strip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.None, CanOverflow = false, AutoSize = true, Location = new Point(0, 2), RenderMode = ToolStripRenderMode.System };
                foreach (BarItemLink link in group.ItemLinks)
                {
                    if (link.BeginGroup && strip.Items.Count > 0) strip.Items.Add(new ToolStripSeparator());
                    RibbonItemStyles st = link.Item.RibbonStyle;
                    bool large = (st & RibbonItemStyles.Large) != 0 || (st == RibbonItemStyles.Default && link.Item.LargeGlyph != null);
                    ToolStripItem view = link.Item.CreateView(link, false, large);
                    BarItem item = link.Item;
                    view.MouseUp += (s, e) => { if (e.Button == MouseButtons.Right) ShowItemMenu(item); };
                    strip.Items.Add(view);
                }
                var caption = new Label { Text = group.Text, AutoSize = false, Height = 16, Dock = DockStyle.Bottom, TextAlign = ContentAlignment.MiddleCenter, ForeColor = SystemColors.GrayText };
                var box = new Panel { Location = new Point(x - scrollX, 0), Size = new Size(0, ContentHeight - 2), Enabled = group.Enabled, BorderStyle = BorderStyle.None };
                box.Paint += (s, e) => e.Graphics.DrawLine(SystemPens.ControlDark, box.Width - 1, 4, box.Width - 1, box.Height - 4);
                box.Controls.Add(strip); // measured once in the box: Mono counts an entry's image only in a strip with a parent
                int w = Math.Max(strip.PreferredSize.Width, TextRenderer.MeasureText(group.Text, caption.Font).Width + 10) + 4;
                box.Width = w;
                box.Controls.Add(caption);
                content.Controls.Add(box);
                x += w + 2;
            }
            pageWidth = x;
            ScrollPage(0);
        }

        /// <summary>The menu a right click on an entry of a page shows: puts the entry on the quick access toolbar, or takes it off.</summary>
        void ShowItemMenu(BarItem item)
        {
            bool onToolbar = Toolbar.ItemLinks.Any(l => l.Item == item);
            var menu = new ContextMenuStrip();
            menu.Items.Add(BarLocalizer.Active.GetLocalizedString(onToolbar ? BarString.RibbonToolbarRemoveItem : BarString.RibbonToolbarAddItem), null,
                (s, e) => { if (onToolbar) Toolbar.ItemLinks.Remove(item); else Toolbar.ItemLinks.Add(item); });
            menu.Show(Cursor.Position);
        }

        /// <summary>Moves a page wider than the ribbon by half the ribbon's width (direction -1 or 1; 0 keeps it in range),
        /// so an entry cut at one side is shown whole after one move; the arrow buttons at the sides show where more of the page lies.</summary>
        void ScrollPage(int direction)
        {
            int view = content.ClientSize.Width - 2 * scrollOn.Width;
            int x = Math.Max(0, Math.Min(scrollX + direction * Math.Max(view / 2, 20), pageWidth - view));
            foreach (Control c in content.Controls) if (c != scrollBack && c != scrollOn) c.Left -= x - scrollX;
            scrollX = x;
            scrollBack.Visible = scrollX > 0;
            scrollOn.Visible = pageWidth - scrollX > content.ClientSize.Width;
            scrollBack.BringToFront();
            scrollOn.BringToFront();
        }

        void ShowApplicationMenu(ToolStripItem button)
        {
            if (ApplicationButtonDropDownControl is BackstageViewControl bv) bv.ShowBackstage();
            else if (ApplicationButtonDropDownControl is PopupMenu pm) pm.ShowPopup(header.PointToScreen(new Point(button.Bounds.Left, button.Bounds.Bottom)));
        }

        public void ShowPopupMenu(DXPopupMenu menu, Control control, Point pos)
        {
            MenuManagerHelper.ShowMenu(menu, null, null, control, pos);
        }

        public RibbonPage GetPageByName(string name) { return Pages.FirstOrDefault(p => p.Name == name); }
    }

    /// <summary>The status bar of a ribbon form.</summary>
    public class RibbonStatusBar : Control
    {
        readonly StatusStrip strip = new StatusStrip { SizingGrip = false, Dock = DockStyle.Fill };
        RibbonControl ribbon;
        bool pending;

        public RibbonStatusBar()
        {
            Dock = DockStyle.Bottom;
            Height = 26;
            Controls.Add(strip);
            ItemLinks.Changed += (s, e) => RequestRebuild();
        }

        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public RibbonControl Ribbon
        {
            get { return ribbon; }
            set { ribbon = value; if (value != null && value.StatusBar != this) value.StatusBar = this; }
        }

        void RequestRebuild()
        {
            if (pending || !IsHandleCreated) return;
            pending = true;
            BeginInvoke(Rebuild);
        }

        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); Rebuild(); }

        void Rebuild()
        {
            pending = false;
            foreach (ToolStripItem i in strip.Items.Cast<ToolStripItem>().ToArray()) i.Dispose();
            strip.Items.Clear();
            BarItemLinkCollection.CreateViews(ItemLinks, strip.Items, false, false);
        }
    }

    /// <summary>A form with a ribbon at the top and a ribbon status bar at the bottom.</summary>
    public class RibbonForm : XtraForm
    {
        RibbonControl ribbon;
        public RibbonControl Ribbon { get { return ribbon ?? Controls.OfType<RibbonControl>().FirstOrDefault(); } set { ribbon = value; } }
        public RibbonStatusBar StatusBar { get; set; }
        public DefaultBoolean AllowFormGlass { get; set; }
        public bool RibbonVisibility { get; set; } = true;
    }
}

namespace DevExpress.XtraBars.Ribbon.Helpers
{
    /// <summary>Popup windows the ribbon opens (menus, galleries); owned forms of this kind are not documents.</summary>
    public class RibbonBasePopupForm : Form
    {
        public RibbonBasePopupForm() { FormBorderStyle = FormBorderStyle.None; ShowInTaskbar = false; StartPosition = FormStartPosition.Manual; }
    }
}
