// Stand-in for DevExpress.XtraBars.BarManager with its bars, dock controls, popup menus, controller, skin gallery helper and localizer.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars.Ribbon;

namespace DevExpress.XtraBars
{
    public class BarOptions
    {
        public bool AllowQuickCustomization { get; set; } = true;
        public bool DisableCustomization { get; set; }
        public bool DrawDragBorder { get; set; } = true;
        public bool UseWholeRow { get; set; }
        public bool MultiLine { get; set; }
        public bool DrawBorder { get; set; } = true;
    }

    /// <summary>A tool bar, main menu or status bar of a bar manager.</summary>
    public class Bar
    {
        public Bar() { ItemLinks = new BarItemLinkCollection(this); LinksPersistInfo = new LinksInfo(ItemLinks); ItemLinks.Changed += (s, e) => Manager?.Refresh(); }
        public Bar(BarManager manager, string name) : this() { Manager = manager; BarName = name; Text = name; manager?.Bars.Add(this); }
        public BarManager Manager { get; set; }
        public string BarName { get; set; }
        public string Text { get; set; }
        public BarCanDockStyle CanDockStyle { get; set; } = BarCanDockStyle.All;
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; } = BarDockStyle.Top;
        public bool Visible { get; set; } = true;
        public BarOptions OptionsBar { get; set; } = new BarOptions();
        public BarItemLinkCollection ItemLinks { get; private set; }
        public LinksInfo LinksPersistInfo { get; private set; }
        public void AddItem(BarItem item) { ItemLinks.Add(item); }
    }

    public class Bars : Collection<Bar>
    {
        readonly BarManager manager;
        internal Bars(BarManager manager) { this.manager = manager; }
        public Bar this[string name] { get { return this.FirstOrDefault(b => b.BarName == name); } }
        public void AddRange(Bar[] bars) { foreach (var b in bars) Add(b); }
        protected override void InsertItem(int index, Bar item) { if (Contains(item)) return; item.Manager = manager; base.InsertItem(index, item); manager.Refresh(); }
    }

    /// <summary>The strip at one side of a form that holds the bars docked there.</summary>
    [ToolboxItem(false)]
    public class BarDockControl : Panel
    {
        public BarDockControl() { AutoSize = true; AutoSizeMode = AutoSizeMode.GrowAndShrink; }
        public BarManager Manager { get; set; }
        internal BarDockStyle Side
        {
            get { return Dock == DockStyle.Top ? BarDockStyle.Top : Dock == DockStyle.Bottom ? BarDockStyle.Bottom : Dock == DockStyle.Left ? BarDockStyle.Left : Dock == DockStyle.Right ? BarDockStyle.Right : BarDockStyle.None; }
        }
    }

    public class BarDockControls : Collection<BarDockControl>
    {
        readonly BarManager manager;
        internal BarDockControls(BarManager manager) { this.manager = manager; }
        protected override void InsertItem(int index, BarDockControl item) { item.Manager = manager; base.InsertItem(index, item); }
    }

    /// <summary>Owns the items and bars of a form and shows the bars as tool strips in the form's dock controls.</summary>
    public class BarManager : Component, ISupportInitialize, IDXMenuManager
    {
        Control form;
        int updating;

        public BarManager() { Items = new BarItems(this); Bars = new Bars(this); DockControls = new BarDockControls(this); }
        public BarManager(IContainer container) : this() { container?.Add(this); }

        public BarItems Items { get; private set; }
        public Bars Bars { get; private set; }
        public BarDockControls DockControls { get; private set; }
        public BarManagerCategoryCollection Categories { get; } = new BarManagerCategoryCollection();
        public Bar MainMenu { get; set; }
        public Bar StatusBar { get; set; }
        public int MaxItemId { get; set; }
        public object Images { get; set; }
        public object LargeImages { get; set; }
        public bool AllowCustomization { get; set; } = true;
        public bool AllowMoveBarOnToolbar { get; set; } = true;
        public bool AllowQuickCustomization { get; set; } = true;
        public bool AllowShowToolbarsPopup { get; set; } = true;
        public BarAndDockingController Controller { get; set; }
        public event ItemClickEventHandler ItemClick;

        public Control Form
        {
            get { return form; }
            set
            {
                form = value;
                if (form != null) form.HandleCreated += (s, e) => Refresh();
                Refresh();
            }
        }

        internal void RaiseItemClick(BarItem item, BarItemLink link) { ItemClick?.Invoke(this, new ItemClickEventArgs(item, link)); }

        public void BeginInit() { updating++; }
        public void EndInit() { updating--; Refresh(); }
        public void BeginUpdate() { updating++; }
        public void EndUpdate() { updating--; Refresh(); }

        /// <summary>Rebuilds the tool strips of all bars in their dock controls.</summary>
        internal virtual void Refresh()
        {
            if (updating > 0 || form == null) return;
            foreach (BarDockControl dc in DockControls)
            {
                foreach (Control old in dc.Controls.Cast<Control>().ToArray()) old.Dispose();
                dc.Controls.Clear();
            }
            foreach (Bar bar in Bars.Where(b => b.Visible).OrderByDescending(b => b.DockRow))
            {
                BarDockControl dc = DockControls.FirstOrDefault(d => d.Side == bar.DockStyle);
                if (dc == null) continue;
                ToolStrip strip = bar == StatusBar ? new StatusStrip { SizingGrip = false } : bar == MainMenu ? new MenuStrip() : new ToolStrip();
                strip.GripStyle = ToolStripGripStyle.Hidden;
                strip.Text = bar.Text;
                bool vertical = dc.Side == BarDockStyle.Left || dc.Side == BarDockStyle.Right;
                strip.Dock = vertical ? DockStyle.Left : DockStyle.Top;
                if (vertical) strip.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
                BarItemLinkCollection.CreateViews(bar.ItemLinks, strip.Items, false, false);
                dc.Controls.Add(strip);
            }
        }

        /// <summary>Shows a DX popup menu as a context menu.</summary>
        public void ShowPopupMenu(DXPopupMenu menu, Control control, Point pos)
        {
            MenuManagerHelper.ShowMenu(menu, null, null, control, pos);
        }
    }

    /// <summary>A context menu of bar item links.</summary>
    public class PopupMenu : Component, ISupportInitialize
    {
        ContextMenuStrip strip;
        public PopupMenu() { ItemLinks = new BarItemLinkCollection(this); LinksPersistInfo = new LinksInfo(ItemLinks); }
        public PopupMenu(IContainer container) : this() { container?.Add(this); }
        // Designer code brackets its setup with these; nothing waits for the end of it.
        public void BeginInit() { }
        public void EndInit() { }
        public PopupMenu(BarManager manager) : this() { Manager = manager; }
        public BarManager Manager { get; set; }
        public RibbonControl Ribbon { get; set; }
        public string Name { get; set; }
        public MenuDrawMode MenuDrawMode { get; set; }
        public BarItemLinkCollection ItemLinks { get; private set; }
        public LinksInfo LinksPersistInfo { get; private set; }
        public bool Visible { get { return strip != null && strip.Visible; } }
        public event CancelEventHandler BeforePopup;
        public event EventHandler Popup;
        public event EventHandler CloseUp;

        public BarItemLink AddItem(BarItem item) { return ItemLinks.Add(item); }
        public void AddItems(BarItem[] items) { ItemLinks.AddRange(items); }

        internal void FillItems(ToolStripItemCollection target)
        {
            BarItemLinkCollection.CreateViews(ItemLinks, target, true, MenuDrawMode == MenuDrawMode.LargeImagesText);
        }

        /// <summary>Opens the menu at a screen point.</summary>
        public void ShowPopup(Point screenPoint)
        {
            var e = new CancelEventArgs();
            BeforePopup?.Invoke(this, e);
            if (e.Cancel) return;
            HidePopup();
            strip = new ContextMenuStrip();
            FillItems(strip.Items);
            strip.Closed += (s, a) => CloseUp?.Invoke(this, EventArgs.Empty);
            Popup?.Invoke(this, EventArgs.Empty);
            strip.Show(screenPoint);
        }

        public void ShowPopup(BarManager manager, Point screenPoint) { Manager = manager; ShowPopup(screenPoint); }

        public void HidePopup()
        {
            if (strip == null) return;
            strip.Close();
            strip.Dispose();
            strip = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) HidePopup();
            base.Dispose(disposing);
        }
    }

    public class BarAndDockingControllerDockingProperties
    {
        public DevExpress.XtraBars.Docking2010.Views.DockingViewStyle ViewStyle { get; set; }
    }

    public class BarAndDockingController : Component, ISupportInitialize
    {
        public BarAndDockingControllerDockingProperties PropertiesDocking { get; } = new BarAndDockingControllerDockingProperties();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class DefaultBarAndDockingController : Component
    {
        public DefaultBarAndDockingController() { }
        public DefaultBarAndDockingController(IContainer container) { container?.Add(this); }
        public BarAndDockingController Controller { get; set; } = new BarAndDockingController();
    }
}

namespace DevExpress.XtraBars.Helpers
{
    /// <summary>Fills a gallery with the look-and-feel skins the user can pick.</summary>
    public static class SkinHelper
    {
        static readonly string[] Skins = { "Office 2019 Colorful", "Office 2019 White", "Office 2019 Black", "Office 2019 Dark Gray", "Basic", "The Bezier" };

        public static void InitSkinGallery(GalleryControl gallery)
        {
            var group = new GalleryItemGroup { Caption = "Skins" };
            foreach (string s in Skins)
                group.Items.Add(new GalleryItem { Caption = s, Value = s, Checked = UserLookAndFeel.Default.SkinName == s });
            gallery.Gallery.ItemCheckMode = DevExpress.XtraBars.Ribbon.Gallery.ItemCheckMode.SingleRadio;
            gallery.Gallery.Groups.Clear();
            gallery.Gallery.Groups.Add(group);
            gallery.Gallery.ItemClick += (o, e) => UserLookAndFeel.Default.SetSkinStyle(Convert.ToString(e.Item.Value));
        }
    }
}

namespace DevExpress.XtraBars.Localization
{
    public enum BarString
    {
        RibbonToolbarAddItem, RibbonToolbarRemoveItem, RibbonToolbarMinimizeRibbon, RibbonToolbarAbove, RibbonToolbarBelow,
        RibbonToolbarCustomize, RibbonUnMinimizeRibbon, BackstageBackButton, ApplicationButton
    }

    /// <summary>Gives bars and ribbons their built-in texts; a subclass set as Active translates them.</summary>
    public class BarLocalizer
    {
        static BarLocalizer active;
        public static BarLocalizer Active { get { return active ?? (active = new BarLocalizer()); } set { active = value; } }

        public virtual string GetLocalizedString(BarString id)
        {
            switch (id)
            {
                case BarString.RibbonToolbarAddItem: return "Add to Quick Access Toolbar";
                case BarString.RibbonToolbarRemoveItem: return "Remove from Quick Access Toolbar";
                case BarString.RibbonToolbarMinimizeRibbon: return "Minimize the Ribbon";
                case BarString.RibbonUnMinimizeRibbon: return "Expand the Ribbon";
                case BarString.RibbonToolbarAbove: return "Show Quick Access Toolbar Above the Ribbon";
                case BarString.RibbonToolbarBelow: return "Show Quick Access Toolbar Below the Ribbon";
                case BarString.RibbonToolbarCustomize: return "Customize Quick Access Toolbar";
                case BarString.BackstageBackButton: return "Back";
                case BarString.ApplicationButton: return "File";
            }
            return id.ToString();
        }
    }
}
