// Stand-in for the DevExpress.XtraBars.Ribbon backstage view (tab, button and separator items with client pages) and the gallery controls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Localization;
using DevExpress.XtraBars.Ribbon.Gallery;
using DevExpress.XtraEditors;

namespace DevExpress.XtraBars.Ribbon
{
    public class BackstageViewItemEventArgs : EventArgs
    {
        public BackstageViewItemEventArgs(BackstageViewItemBase item) { Item = item; }
        public BackstageViewItemBase Item { get; private set; }
    }
    public delegate void BackstageViewItemEventHandler(object sender, BackstageViewItemEventArgs e);

    public class BackstageViewItemImageOptions
    {
        public BackstageViewItemImage ItemNormal { get; } = new BackstageViewItemImage();
    }

    /// <summary>The image of an item in one state.</summary>
    public class BackstageViewItemImage
    {
        public Image Image { get; set; }
    }

    [ToolboxItem(false), DesignTimeVisible(false)]
    public abstract class BackstageViewItemBase : Component
    {
        bool enabled = true, visible = true;
        public string Name { get; set; }
        public object Tag { get; set; }
        public bool Enabled { get { return enabled; } set { enabled = value; Owner?.RebuildNavigation(); } }
        public bool Visible { get { return visible; } set { visible = value; Owner?.RebuildNavigation(); } }
        internal BackstageViewControl Owner;
    }

    public abstract class BackstageViewItem : BackstageViewItemBase
    {
        string caption = "";
        public string Caption { get { return caption; } set { caption = value ?? ""; Owner?.RebuildNavigation(); } }
        public BackstageViewItemImageOptions ImageOptions { get; set; } = new BackstageViewItemImageOptions();
    }

    public class BackstageViewItemSeparator : BackstageViewItemBase { }

    public class BackstageViewButtonItem : BackstageViewItem
    {
        public event BackstageViewItemEventHandler ItemClick;
        internal void RaiseItemClick() { ItemClick?.Invoke(this, new BackstageViewItemEventArgs(this)); }
    }

    public class BackstageViewTabItem : BackstageViewItem
    {
        BackstageViewClientControl content;
        public BackstageViewClientControl ContentControl
        {
            get { return content; }
            set { content = value; if (value != null) { value.Dock = DockStyle.Fill; value.Visible = Selected; } }
        }
        /// <summary>Whether this tab's page is the one shown.</summary>
        public bool Selected
        {
            get { return Owner != null ? Owner.SelectedTab == this : selected; }
            set { selected = value; if (value && Owner != null) Owner.SelectedTab = this; }
        }
        bool selected;
        public event BackstageViewItemEventHandler ItemPressed;
        internal void RaiseItemPressed() { ItemPressed?.Invoke(this, new BackstageViewItemEventArgs(this)); }
    }

    public class BackstageViewItemCollection : Collection<BackstageViewItemBase>
    {
        readonly BackstageViewControl owner;
        internal BackstageViewItemCollection(BackstageViewControl owner) { this.owner = owner; }
        public void AddRange(BackstageViewItemBase[] items) { foreach (var i in items) Add(i); }
        protected override void InsertItem(int index, BackstageViewItemBase item)
        {
            item.Owner = owner;
            base.InsertItem(index, item);
            if (item is BackstageViewTabItem tab && tab.ContentControl != null && tab.ContentControl.Parent != owner) owner.Controls.Add(tab.ContentControl);
            owner.RebuildNavigation();
        }
        protected override void RemoveItem(int index) { this[index].Owner = null; base.RemoveItem(index); owner.RebuildNavigation(); }
    }

    /// <summary>The page of a backstage tab.</summary>
    public class BackstageViewClientControl : XtraUserControl
    {
        public BackstageViewClientControl() { Visible = false; }
    }

    /// <summary>The full-window application menu: a column of commands and tabs at the left, the selected tab's page at the right.</summary>
    public class BackstageViewControl : Control, ISupportInitialize
    {
        readonly FlowLayoutPanel navigation = new FlowLayoutPanel { Dock = DockStyle.Left, Width = 210, FlowDirection = FlowDirection.TopDown, WrapContents = false, BackColor = SystemColors.Highlight, AutoScroll = true };
        BackstageViewTabItem selected;

        public BackstageViewControl()
        {
            Items = new BackstageViewItemCollection(this);
            Controls.Add(navigation);
            base.Visible = false;
        }

        public BackstageViewItemCollection Items { get; private set; }
        public RibbonControl OwnerControl { get; set; }
        public bool VisibleInDesignTime { get; set; }
        public event BackstageViewItemEventHandler SelectedTabChanged;
        public event EventHandler BackButtonClick;
        public event EventHandler Shown;
        public event EventHandler Hidden;

        public BackstageViewTabItem SelectedTab
        {
            get { return selected; }
            set
            {
                if (selected == value) return;
                selected = value;
                foreach (var tab in Items.OfType<BackstageViewTabItem>())
                    if (tab.ContentControl != null)
                    {
                        tab.ContentControl.Dock = DockStyle.Fill;
                        tab.ContentControl.Visible = tab == selected;
                        if (tab == selected) tab.ContentControl.BringToFront();
                    }
                RebuildNavigation();
                if (value != null) SelectedTabChanged?.Invoke(this, new BackstageViewItemEventArgs(value));
            }
        }

        /// <summary>Index of the selected tab among the tab items.</summary>
        public int SelectedTabIndex
        {
            get { return Items.OfType<BackstageViewTabItem>().ToList().IndexOf(selected); }
            set
            {
                var tabs = Items.OfType<BackstageViewTabItem>().ToList();
                if (value >= 0 && value < tabs.Count) SelectedTab = tabs[value];
            }
        }

        public void BeginInit() { }
        public void EndInit() { RebuildNavigation(); }

        /// <summary>Shows the backstage over the form's client area.</summary>
        public void ShowBackstage()
        {
            Dock = DockStyle.Fill;
            if (selected == null) SelectedTab = Items.OfType<BackstageViewTabItem>().FirstOrDefault(t => t.Enabled && t.Visible);
            base.Visible = true;
            BringToFront();
            RebuildNavigation();
            Shown?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Hides the backstage.</summary>
        public void Close()
        {
            if (!base.Visible) return;
            base.Visible = false;
            Hidden?.Invoke(this, EventArgs.Empty);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape && base.Visible) { BackButtonClick?.Invoke(this, EventArgs.Empty); Close(); return true; }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        internal void RebuildNavigation()
        {
            foreach (Control c in navigation.Controls.Cast<Control>().ToArray()) c.Dispose();
            navigation.Controls.Clear();
            var back = NavButton("\u2190 " + BarLocalizer.Active.GetLocalizedString(BarString.BackstageBackButton), null);
            back.Click += (s, e) => { BackButtonClick?.Invoke(this, EventArgs.Empty); Close(); };
            navigation.Controls.Add(back);
            foreach (BackstageViewItemBase item in Items.Where(i => i.Visible))
            {
                if (item is BackstageViewItemSeparator)
                {
                    navigation.Controls.Add(new Label { Height = 2, Width = navigation.Width - 10, BorderStyle = BorderStyle.Fixed3D, Margin = new Padding(5, 6, 5, 6) });
                    continue;
                }
                var vi = (BackstageViewItem)item;
                Button b = NavButton(vi.Caption, vi.ImageOptions.ItemNormal.Image);
                b.Enabled = vi.Enabled;
                if (vi == selected) b.BackColor = SystemColors.HotTrack;
                if (vi is BackstageViewTabItem tab) b.Click += (s, e) => { SelectedTab = tab; tab.RaiseItemPressed(); };
                else if (vi is BackstageViewButtonItem btn) b.Click += (s, e) => btn.RaiseItemClick();
                navigation.Controls.Add(b);
            }
        }

        Button NavButton(string text, Image image)
        {
            return new Button
            {
                Text = text, Image = image, ImageAlign = ContentAlignment.MiddleLeft, TextAlign = ContentAlignment.MiddleLeft, TextImageRelation = TextImageRelation.ImageBeforeText,
                FlatStyle = FlatStyle.Flat, ForeColor = SystemColors.HighlightText, BackColor = SystemColors.Highlight, Width = navigation.Width - 10, Height = 36, FlatAppearance = { BorderSize = 0 }
            };
        }
    }

    public class GalleryItem
    {
        bool isChecked;
        public string Caption { get; set; }
        public string Description { get; set; }
        public object Value { get; set; }
        public object Tag { get; set; }
        public Image Image { get; set; }
        public Image HoverImage { get; set; }
        public bool Visible { get; set; } = true;
        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                if (value && Gallery != null && (Gallery.ItemCheckMode == ItemCheckMode.SingleCheck || Gallery.ItemCheckMode == ItemCheckMode.SingleRadio))
                    foreach (GalleryItem other in Gallery.GetAllItems()) if (other != this) other.Checked = false;
                Gallery?.RaiseItemCheckedChanged(this);
            }
        }
        internal BaseGallery Gallery;
    }

    public class GalleryItemCollection : Collection<GalleryItem>
    {
        internal GalleryItemGroup Group;
        public void AddRange(GalleryItem[] items) { foreach (var i in items) Add(i); }
        protected override void InsertItem(int index, GalleryItem item) { item.Gallery = Group?.Gallery; base.InsertItem(index, item); Group?.Gallery?.OnChanged(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Group?.Gallery?.OnChanged(); }
        protected override void ClearItems() { base.ClearItems(); Group?.Gallery?.OnChanged(); }
    }

    public class GalleryItemGroup
    {
        public GalleryItemGroup() { Items = new GalleryItemCollection { Group = this }; }
        public string Caption { get; set; }
        public bool Visible { get; set; } = true;
        public GalleryItemCollection Items { get; private set; }
        internal BaseGallery Gallery;
    }

    public class GalleryItemGroupCollection : Collection<GalleryItemGroup>
    {
        readonly BaseGallery gallery;
        internal GalleryItemGroupCollection(BaseGallery gallery) { this.gallery = gallery; }
        public void AddRange(GalleryItemGroup[] groups) { foreach (var g in groups) Add(g); }
        protected override void InsertItem(int index, GalleryItemGroup item)
        {
            item.Gallery = gallery;
            foreach (GalleryItem i in item.Items) i.Gallery = gallery;
            base.InsertItem(index, item);
            gallery.OnChanged();
        }
        protected override void ClearItems() { base.ClearItems(); gallery.OnChanged(); }
    }

    public class GalleryItemClickEventArgs : EventArgs
    {
        public GalleryItemClickEventArgs(BaseGallery gallery, GalleryItem item) { Gallery = gallery; Item = item; }
        public BaseGallery Gallery { get; private set; }
        public GalleryItem Item { get; private set; }
    }
    public delegate void GalleryItemClickEventHandler(object sender, GalleryItemClickEventArgs e);

    public class GalleryItemEventArgs : EventArgs
    {
        public GalleryItemEventArgs(BaseGallery gallery, GalleryItem item) { Gallery = gallery; Item = item; }
        public BaseGallery Gallery { get; private set; }
        public GalleryItem Item { get; private set; }
    }
    public delegate void GalleryItemEventHandler(object sender, GalleryItemEventArgs e);

    public class InplaceGalleryEventArgs : EventArgs
    {
        public InplaceGalleryEventArgs(InDropDownGallery popupGallery) { PopupGallery = popupGallery; }
        public InDropDownGallery PopupGallery { get; private set; }
    }
    public delegate void InplaceGalleryEventHandler(object sender, InplaceGalleryEventArgs e);

    public enum GallerySizeMode { None, Vertical, Both }

    /// <summary>Groups of pickable picture items.</summary>
    public class BaseGallery
    {
        public BaseGallery() { Groups = new GalleryItemGroupCollection(this); }
        public GalleryItemGroupCollection Groups { get; private set; }
        public ItemCheckMode ItemCheckMode { get; set; }
        public Size ImageSize { get; set; } = new Size(32, 32);
        public bool ShowItemText { get; set; }
        public bool AllowFilter { get; set; } = true;
        public bool ClearSelectionOnClickEmptySpace { get; set; }
        public int RowCount { get; set; }
        public int ColumnCount { get; set; }
        public Locations ItemImageLocation { get; set; }
        public GallerySizeMode SizeMode { get; set; }
        public event GalleryItemClickEventHandler ItemClick;
        public event GalleryItemEventHandler ItemCheckedChanged;
        internal event EventHandler Changed;

        public List<GalleryItem> GetAllItems() { return Groups.SelectMany(g => g.Items).ToList(); }
        public List<GalleryItem> GetCheckedItems() { return GetAllItems().Where(i => i.Checked).ToList(); }
        internal void OnChanged() { Changed?.Invoke(this, EventArgs.Empty); }
        internal void RaiseItemCheckedChanged(GalleryItem item) { ItemCheckedChanged?.Invoke(this, new GalleryItemEventArgs(this, item)); }

        internal void Click(GalleryItem item)
        {
            if (ItemCheckMode != ItemCheckMode.None) item.Checked = ItemCheckMode == ItemCheckMode.SingleRadio || !item.Checked;
            ItemClick?.Invoke(this, new GalleryItemClickEventArgs(this, item));
        }

        /// <summary>Fills a panel with one button per visible item, grouped under captions.</summary>
        internal void Fill(FlowLayoutPanel panel, Action afterClick)
        {
            foreach (Control c in panel.Controls.Cast<Control>().ToArray()) c.Dispose();
            panel.Controls.Clear();
            foreach (GalleryItemGroup g in Groups.Where(x => x.Visible))
            {
                if (!string.IsNullOrEmpty(g.Caption)) { var l = new Label { Text = g.Caption, AutoSize = true, Font = new Font(panel.Font, FontStyle.Bold) }; panel.Controls.Add(l); panel.SetFlowBreak(l, true); }
                Control last = null;
                foreach (GalleryItem item in g.Items.Where(x => x.Visible))
                {
                    GalleryItem it = item;
                    var b = new CheckBox
                    {
                        Appearance = Appearance.Button, Checked = item.Checked, Image = item.Image, Text = ShowItemText || item.Image == null ? item.Caption : "",
                        TextImageRelation = TextImageRelation.ImageAboveText, AutoSize = false, Size = new Size(Math.Max(ImageSize.Width + 12, item.Image == null ? 140 : 0), ImageSize.Height + (ShowItemText || item.Image == null ? 28 : 12))
                    };
                    b.Click += (s, e) => { Click(it); afterClick?.Invoke(); };
                    panel.Controls.Add(b);
                    last = b;
                }
                if (last != null) panel.SetFlowBreak(last, true);
            }
        }
    }

    public class GalleryControlGallery : BaseGallery { }
    public class InDropDownGallery : BaseGallery { }

    public class InRibbonGallery : BaseGallery
    {
        public event InplaceGalleryEventHandler InitDropDownGallery;
        internal void RaiseInitDropDownGallery(InDropDownGallery g) { InitDropDownGallery?.Invoke(this, new InplaceGalleryEventArgs(g)); }
    }

    /// <summary>A gallery shown in a window area.</summary>
    public class GalleryControl : Control, ISupportInitialize
    {
        readonly FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
        public GalleryControl()
        {
            Gallery = new GalleryControlGallery();
            Gallery.Changed += (s, e) => Refill();
            Gallery.ItemCheckedChanged += (s, e) => Refill();
            Controls.Add(panel);
        }
        public GalleryControlGallery Gallery { get; private set; }
        void Refill() { Gallery.Fill(panel, null); }
        public void BeginInit() { }
        public void EndInit() { Refill(); }
    }

    /// <summary>The client area of a gallery control, kept for designer compatibility.</summary>
    public class GalleryControlClient : Control
    {
        public GalleryControl GalleryControl { get; set; }
    }

    /// <summary>A gallery that opens as a drop-down window.</summary>
    public class GalleryDropDown : Component, ISupportInitialize
    {
        public GalleryDropDown() { }
        public GalleryDropDown(IContainer container) { container?.Add(this); }
        public InDropDownGallery Gallery { get; } = new InDropDownGallery();
        public string Name { get; set; }
        public BarManager Manager { get; set; }
        public RibbonControl Ribbon { get; set; }
        public void BeginInit() { }
        public void EndInit() { }

        public void ShowPopup(Point screenPoint)
        {
            var form = new Helpers.RibbonBasePopupForm { Size = new Size(420, 360), Location = screenPoint };
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, BorderStyle = BorderStyle.FixedSingle };
            form.Controls.Add(panel);
            Gallery.Fill(panel, () => form.Close());
            form.Deactivate += (s, e) => form.Close();
            form.Show();
        }
    }
}

namespace DevExpress.XtraBars.Ribbon.Gallery
{
    public enum ItemCheckMode { None, Multiple, SingleCheck, SingleRadio }
}

namespace DevExpress.XtraBars
{
    using DevExpress.XtraBars.Ribbon;

    /// <summary>A gallery on a ribbon page group; its drop-down arrow opens the drop-down gallery.</summary>
    public class RibbonGalleryBarItem : BarItem
    {
        public InRibbonGallery Gallery { get; } = new InRibbonGallery();
        public GalleryDropDown GalleryDropDown { get; set; }

        internal override ToolStripItem CreateView(BarItemLink link, bool inMenu, bool large)
        {
            var t = new ToolStripDropDownButton { TextImageRelation = TextImageRelation.ImageAboveText };
            t.DropDownOpening += (s, e) =>
            {
                t.DropDownItems.Clear();
                BaseGallery g = Gallery;
                if (GalleryDropDown != null) { Gallery.RaiseInitDropDownGallery(GalleryDropDown.Gallery); g = GalleryDropDown.Gallery; }
                foreach (GalleryItemGroup group in g.Groups)
                {
                    if (t.DropDownItems.Count > 0) t.DropDownItems.Add(new ToolStripSeparator());
                    foreach (GalleryItem item in group.Items.Where(i => i.Visible))
                    {
                        GalleryItem it = item;
                        BaseGallery owner = g;
                        var mi = new ToolStripMenuItem(item.Caption, item.Image) { Checked = item.Checked };
                        mi.Click += (o, a) => owner.Click(it);
                        t.DropDownItems.Add(mi);
                    }
                }
                PerformClick(link);
            };
            t.DropDownItems.Add(new ToolStripMenuItem(" "));
            return Track(t, link, large);
        }
    }
}
