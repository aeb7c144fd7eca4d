// Stand-in for DevExpress.XtraBars items and links (buttons, check, static, sub menu, edit, gallery items), shown as Windows Forms tool strip items.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public enum BarButtonStyle { Default, DropDown, Check, CheckDropDown }
    [Flags] public enum BarCanDockStyle { None = 0, Floating = 1, Left = 2, Top = 4, Right = 8, Bottom = 16, Standalone = 32, All = 63 }
    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }
    public enum BarItemLinkAlignment { Default, Left, Right }
    public enum BarItemPaintStyle { Standard, Caption, CaptionInMenu, CaptionGlyph }
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
    public enum BarStaticItemSize { None, Content, Spring }
    public enum MenuDrawMode { Default, LargeImagesText, SmallImagesText, LargeImagesTextDescription }

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link) { Item = item; Link = link; }
        public BarItem Item { get; private set; }
        public BarItemLink Link { get; private set; }
    }
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemCancelEventArgs : CancelEventArgs
    {
        public ItemCancelEventArgs(BarItem item, BarItemLink link) { Item = item; Link = link; }
        public BarItem Item { get; private set; }
        public BarItemLink Link { get; private set; }
    }
    public delegate void ItemCancelEventHandler(object sender, ItemCancelEventArgs e);

    public class BarShortcut
    {
        public BarShortcut(Keys key) { Key = key; }
        public Keys Key { get; private set; }
    }

    public class BarManagerCategory
    {
        public BarManagerCategory() { Guid = Guid.NewGuid(); }
        public BarManagerCategory(string name, Guid guid) { Name = name; Guid = guid; }
        public string Name { get; set; }
        public Guid Guid { get; set; }
    }

    public class BarManagerCategoryCollection : Collection<BarManagerCategory>
    {
        public void AddRange(BarManagerCategory[] categories) { foreach (var c in categories) Add(c); }
    }

    /// <summary>Images of a bar item: small and large, given directly or as indexes into the manager's image lists.</summary>
    public class BarItemImageOptions
    {
        internal event EventHandler Changed;
        Image image, largeImage;
        int imageIndex = -1, largeImageIndex = -1;
        public Image Image { get { return image; } set { image = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public Image LargeImage { get { return largeImage; } set { largeImage = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public int ImageIndex { get { return imageIndex; } set { imageIndex = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public int LargeImageIndex { get { return largeImageIndex; } set { largeImageIndex = value; Changed?.Invoke(this, EventArgs.Empty); } }
    }

    public class BarItemAppearance
    {
        public AppearanceObject Normal { get; } = new AppearanceObject();
        public AppearanceObject Hovered { get; } = new AppearanceObject();
        public AppearanceObject Pressed { get; } = new AppearanceObject();
        public AppearanceObject Disabled { get; } = new AppearanceObject();
    }

    /// <summary>A command of a bar, menu or ribbon; each place that shows it holds a link to it.</summary>
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class BarItem : Component
    {
        string caption = "";
        bool enabled = true;
        BarItemVisibility visibility;
        readonly List<ToolStripItem> views = new List<ToolStripItem>();

        public BarItem()
        {
            ImageOptions = new BarItemImageOptions();
        }

        public BarManager Manager { get; set; }
        public string Name { get; set; }
        public int Id { get; set; }
        public object Tag { get; set; }
        public string Hint { get; set; }
        public string Description { get; set; }
        public Guid CategoryGuid { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public BarShortcut ItemShortcut { get; set; }
        public RibbonItemStyles RibbonStyle { get; set; }
        public BarItemPaintStyle PaintStyle { get; set; }
        public BarItemAppearance ItemAppearance { get; set; } = new BarItemAppearance();
        public virtual string Caption { get { return caption; } set { caption = value ?? ""; UpdateViews(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; UpdateViews(); } }
        public BarItemVisibility Visibility { get { return visibility; } set { visibility = value; UpdateViews(); } }
        public Image Glyph { get { return ImageOptions.Image; } set { ImageOptions.Image = value; } }
        public Image LargeGlyph { get { return ImageOptions.LargeImage; } set { ImageOptions.LargeImage = value; } }

        BarItemImageOptions imageOptions;
        public BarItemImageOptions ImageOptions
        {
            get { return imageOptions; }
            set { imageOptions = value ?? new BarItemImageOptions(); imageOptions.Changed += (s, e) => UpdateViews(); }
        }

        public event ItemClickEventHandler ItemClick;
        public event ItemClickEventHandler ItemPress;

        public void PerformClick() { PerformClick(null); }

        internal virtual void PerformClick(BarItemLink link)
        {
            if (!Enabled) return;
            ItemPress?.Invoke(this, new ItemClickEventArgs(this, link));
            ItemClick?.Invoke(this, new ItemClickEventArgs(this, link));
            Manager?.RaiseItemClick(this, link);
        }

        internal virtual BarItemLink CreateLink() { return new BarItemLink(this); }

        /// <summary>The image for a size, from the item or from the manager's image lists.</summary>
        internal Image GetImage(bool large)
        {
            BarItemImageOptions o = ImageOptions;
            if (large && o.LargeImage != null) return o.LargeImage;
            if (large && o.LargeImageIndex >= 0) { Image img = ImageCollection.GetImageListImage(Manager?.LargeImages, o.LargeImageIndex); if (img != null) return img; }
            if (o.Image != null) return o.Image;
            if (o.ImageIndex >= 0) return ImageCollection.GetImageListImage(Manager?.Images, o.ImageIndex);
            return large ? null : o.LargeImage;
        }

        /// <summary>Makes the tool strip item that shows one link of this item.</summary>
        internal virtual ToolStripItem CreateView(BarItemLink link, bool inMenu, bool large)
        {
            ToolStripItem t = inMenu ? new ToolStripMenuItem() : new ToolStripButton();
            t.Click += (s, e) => PerformClick(link);
            if (!inMenu && large) t.TextImageRelation = TextImageRelation.ImageAboveText;
            if (ItemShortcut != null && t is ToolStripMenuItem mi)
                try { mi.ShortcutKeys = ItemShortcut.Key; } catch (Exception) { }
            return Track(t, link, large);
        }

        internal ToolStripItem Track(ToolStripItem t, BarItemLink link, bool large)
        {
            t.Tag = new KeyValuePair<BarItemLink, bool>(link, large);
            views.Add(t);
            t.Disposed += (s, e) => views.Remove(t);
            SyncView(t);
            return t;
        }

        /// <summary>Brings every shown view of the item up to date with its caption, state and image.</summary>
        protected void UpdateViews()
        {
            foreach (ToolStripItem t in views.ToArray()) SyncView(t);
        }

        internal virtual void SyncView(ToolStripItem t)
        {
            var info = (KeyValuePair<BarItemLink, bool>)t.Tag;
            BarItemLink link = info.Key;
            bool large = info.Value;
            bool textless = (RibbonStyle & RibbonItemStyles.SmallWithoutText) != 0 && (RibbonStyle & (RibbonItemStyles.Large | RibbonItemStyles.SmallWithText)) == 0 && !(t is ToolStripMenuItem);
            t.Text = textless && GetImage(false) != null ? "" : Caption;
            t.ToolTipText = SuperTip?.ToString() ?? Hint ?? Caption;
            t.Enabled = Enabled;
            t.Visible = Visibility != BarItemVisibility.Never && Visibility != BarItemVisibility.OnlyInCustomizing && (link == null || link.Visible);
            t.Image = GetImage(large);
            t.ImageScaling = large ? ToolStripItemImageScaling.None : ToolStripItemImageScaling.SizeToFit;
            t.DisplayStyle = t.Image == null ? ToolStripItemDisplayStyle.Text : t.Text.Length == 0 ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.ImageAndText;
        }

        public override string ToString() { return Caption; }
    }

    public class BarButtonItem : BarItem
    {
        bool down;
        public BarButtonItem() { }
        public BarButtonItem(BarManager manager, string caption) { Manager = manager; Caption = caption; manager?.Items.Add(this); }
        public BarButtonItem(BarManager manager, string caption, int imageIndex) : this(manager, caption) { ImageOptions.ImageIndex = imageIndex; }
        public BarButtonStyle ButtonStyle { get; set; }
        public bool AllowAllUp { get; set; }
        public int GroupIndex { get; set; }
        public PopupMenu DropDownControl { get; set; }
        public event ItemClickEventHandler DownChanged;

        /// <summary>Pressed state of a check button; pressing one of a group releases the others.</summary>
        public bool Down
        {
            get { return down; }
            set
            {
                if (down == value) return;
                down = value;
                if (down && GroupIndex != 0 && Manager != null)
                    foreach (BarButtonItem other in Manager.Items.OfType<BarButtonItem>())
                        if (other != this && other.GroupIndex == GroupIndex && other.down) { other.down = false; other.UpdateViews(); }
                UpdateViews();
                DownChanged?.Invoke(this, new ItemClickEventArgs(this, null));
            }
        }

        internal override void PerformClick(BarItemLink link)
        {
            if (!Enabled) return;
            if (ButtonStyle == BarButtonStyle.Check || ButtonStyle == BarButtonStyle.CheckDropDown)
            {
                if (!Down) Down = true;
                else if (GroupIndex == 0 || AllowAllUp) Down = false;
            }
            base.PerformClick(link);
        }

        internal override BarItemLink CreateLink() { return new BarButtonItemLink(this); }

        internal override ToolStripItem CreateView(BarItemLink link, bool inMenu, bool large)
        {
            if (DropDownControl == null || inMenu) return base.CreateView(link, inMenu, large);
            var t = new ToolStripSplitButton();
            t.ButtonClick += (s, e) => PerformClick(link);
            t.DropDownOpening += (s, e) => { t.DropDownItems.Clear(); DropDownControl.FillItems(t.DropDownItems); };
            t.DropDownItems.Add(new ToolStripMenuItem(" "));
            return Track(t, link, large);
        }

        internal override void SyncView(ToolStripItem t)
        {
            base.SyncView(t);
            if (t is ToolStripButton b) b.Checked = Down;
            else if (t is ToolStripMenuItem m) m.Checked = Down;
        }
    }

    public class BarCheckItem : BarItem
    {
        bool isChecked;
        public BarCheckItem() { }
        public BarCheckItem(BarManager manager, bool check) { Manager = manager; isChecked = check; }
        public int GroupIndex { get; set; }
        public event ItemClickEventHandler CheckedChanged;

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                if (isChecked && GroupIndex != 0 && Manager != null)
                    foreach (BarCheckItem other in Manager.Items.OfType<BarCheckItem>())
                        if (other != this && other.GroupIndex == GroupIndex && other.isChecked) other.Checked = false;
                UpdateViews();
                CheckedChanged?.Invoke(this, new ItemClickEventArgs(this, null));
            }
        }

        public bool BindableChecked { get { return Checked; } set { Checked = value; } }

        internal override void PerformClick(BarItemLink link)
        {
            if (!Enabled) return;
            if (!Checked || GroupIndex == 0) Checked = !Checked;
            base.PerformClick(link);
        }

        internal override void SyncView(ToolStripItem t)
        {
            base.SyncView(t);
            if (t is ToolStripButton b) b.Checked = Checked;
            else if (t is ToolStripMenuItem m) m.Checked = Checked;
        }
    }

    /// <summary>Text (and image) that is shown but not pressed, such as a status bar field.</summary>
    public class BarStaticItem : BarItem
    {
        public BarItemLinkAlignment Alignment { get; set; }
        public BarStaticItemSize AutoSize { get; set; } = BarStaticItemSize.Content;
        public int Width { get; set; }
        public Size Size { get; set; }
        public StringAlignment TextAlignment { get; set; }
        public DevExpress.XtraEditors.Controls.BorderStyles Border { get; set; }
        public bool ShowImageInToolbar { get; set; } = true;

        internal override ToolStripItem CreateView(BarItemLink link, bool inMenu, bool large)
        {
            var t = new ToolStripStatusLabel { Spring = AutoSize == BarStaticItemSize.Spring };
            if (AutoSize == BarStaticItemSize.None && Width > 0) { t.AutoSize = false; t.Width = Width; }
            t.TextAlign = TextAlignment == StringAlignment.Center ? ContentAlignment.MiddleCenter : TextAlignment == StringAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
            if (Alignment == BarItemLinkAlignment.Right || link?.Alignment == BarItemLinkAlignment.Right) t.Alignment = ToolStripItemAlignment.Right;
            t.Click += (s, e) => PerformClick(link);
            return Track(t, link, false);
        }

        internal override void SyncView(ToolStripItem t)
        {
            base.SyncView(t);
            t.DisplayStyle = t.Image == null ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.ImageAndText;
            t.Text = Caption;
            if (ItemAppearance.Normal.ForeColor != Color.Empty) t.ForeColor = ItemAppearance.Normal.ForeColor;
            if (ItemAppearance.Normal.BackColor != Color.Empty) t.BackColor = ItemAppearance.Normal.BackColor;
        }

        /// <summary>Repaints the item's views after its caption changed.</summary>
        public void Refresh()
        {
            UpdateViews();
            foreach (var o in Manager?.Form?.FindForm()?.OwnedForms ?? new Form[0]) o.Refresh();
            Application.DoEvents();
        }
    }

    /// <summary>Holds links to other items and shows them in place.</summary>
    public class BarLinkContainerItem : BarItem
    {
        public BarLinkContainerItem()
        {
            ItemLinks = new BarItemLinkCollection(this);
            LinksPersistInfo = new LinksInfo(ItemLinks);
            ItemLinks.Changed += (s, e) => UpdateViews();
        }
        public BarItemLinkCollection ItemLinks { get; private set; }
        public LinksInfo LinksPersistInfo { get; private set; }

        public BarItemLink AddItem(BarItem item) { return ItemLinks.Add(item); }
        public BarItemLink InsertItem(BarItemLink before, BarItem item) { return ItemLinks.Insert(before, item); }
        public void RemoveLink(BarItemLink link) { ItemLinks.Remove(link); }
        public void ClearLinks() { ItemLinks.Clear(); }

        internal override ToolStripItem CreateView(BarItemLink link, bool inMenu, bool large)
        {
            var t = new ToolStripDropDownButton();
            t.DropDownOpening += (s, e) => Fill(t.DropDownItems);
            t.DropDownItems.Add(new ToolStripMenuItem(" "));
            return Track(t, link, large);
        }

        internal void Fill(ToolStripItemCollection target)
        {
            foreach (ToolStripItem old in target.Cast<ToolStripItem>().ToArray()) old.Dispose();
            target.Clear();
            BarItemLinkCollection.CreateViews(ItemLinks, target, true, false);
        }
    }

    public class BarButtonGroup : BarLinkContainerItem { }

    /// <summary>A drop-down menu of links.</summary>
    public class BarSubItem : BarLinkContainerItem
    {
        public BarSubItem() { }
        public BarSubItem(BarManager manager, string caption) { Manager = manager; Caption = caption; }
        public BarSubItem(BarManager manager, string caption, BarItem[] items) : this(manager, caption) { foreach (var i in items) AddItem(i); }
        public MenuDrawMode MenuDrawMode { get; set; }
        public bool AllowRightClickInMenu { get; set; }

        internal override ToolStripItem CreateView(BarItemLink link, bool inMenu, bool large)
        {
            ToolStripDropDownItem t = inMenu ? new ToolStripMenuItem() : new ToolStripDropDownButton();
            if (!inMenu && large) t.TextImageRelation = TextImageRelation.ImageAboveText;
            t.DropDownOpening += (s, e) => { Fill(t.DropDownItems); PerformClick(link); };
            t.DropDownItems.Add(new ToolStripMenuItem(" "));
            return Track(t, link, large);
        }
    }

    /// <summary>An editor from a repository item placed on a bar.</summary>
    public class BarEditItem : BarItem
    {
        object editValue;
        public RepositoryItem Edit { get; set; }
        public int EditWidth { get; set; } = 100;
        public int EditHeight { get; set; }
        public event EventHandler EditValueChanged;
        public event ItemCancelEventHandler ShowingEditor;
        readonly List<BaseEdit> editors = new List<BaseEdit>();

        public object EditValue
        {
            get { return editValue; }
            set
            {
                if (Equals(editValue, value)) return;
                editValue = value;
                foreach (BaseEdit e in editors) if (!Equals(e.EditValue, value)) e.EditValue = value;
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal override ToolStripItem CreateView(BarItemLink link, bool inMenu, bool large)
        {
            Control c;
            BaseEdit editor = Edit?.CreateEditor();
            if (editor != null)
            {
                editor.EditValue = editValue;
                editor.EditValueChanged += (s, e) => EditValue = editor.EditValue;
                editor.Enter += (s, e) =>
                {
                    var args = new ItemCancelEventArgs(this, link);
                    ShowingEditor?.Invoke(this, args);
                    if (args.Cancel) editor.Parent?.Focus();
                };
                editors.Add(editor);
                editor.Disposed += (s, e) => editors.Remove(editor);
                c = editor;
            }
            else c = new TextBox { Text = Convert.ToString(editValue) };
            c.Width = EditWidth;
            var panel = new FlowLayoutPanel { AutoSize = true, WrapContents = false, BackColor = Color.Transparent, Margin = Padding.Empty };
            if (!string.IsNullOrEmpty(Caption)) panel.Controls.Add(new Label { Text = Caption, AutoSize = true, Padding = new Padding(0, 4, 0, 0) });
            panel.Controls.Add(c);
            var host = new ToolStripControlHost(panel);
            // Disposed on the UI thread with the strip that shows it; one left undisposed is not finalized either, as the finalizer
            // would dispose the panel on the finalizer thread, where Mono's X11 ends the process.
            GC.SuppressFinalize(host);
            return Track(host, link, false);
        }

        internal override void SyncView(ToolStripItem t)
        {
            t.Enabled = Enabled;
            t.Visible = Visibility != BarItemVisibility.Never;
        }
    }

    public class BarItemLink
    {
        internal BarItemLink(BarItem item) { Item = item; }
        public BarItem Item { get; private set; }
        public bool BeginGroup { get; set; }
        public BarItemLinkAlignment Alignment { get; set; }
        public string Caption { get { return Item.Caption; } }
        bool visible = true;
        public bool Visible { get { return visible; } set { visible = value; Links?.OnChanged(); } }
        internal BarItemLinkCollection Links;
    }

    public class BarButtonItemLink : BarItemLink
    {
        internal BarButtonItemLink(BarButtonItem item) : base(item) { }
        public new BarButtonItem Item { get { return (BarButtonItem)base.Item; } }
    }

    /// <summary>The links of a bar, menu, page group or container item.</summary>
    public class BarItemLinkCollection : Collection<BarItemLink>
    {
        public BarItemLinkCollection() { }
        internal BarItemLinkCollection(object owner) { Owner = owner; }
        internal object Owner { get; private set; }
        internal event EventHandler Changed;
        internal void OnChanged() { Changed?.Invoke(this, EventArgs.Empty); }

        public BarItemLink Add(BarItem item) { return Add(item, false); }
        public BarItemLink Add(BarItem item, bool beginGroup)
        {
            BarItemLink link = item.CreateLink();
            link.BeginGroup = beginGroup;
            Add(link);
            return link;
        }
        public void AddRange(BarItem[] items) { foreach (var i in items) Add(i); }
        public BarItemLink Insert(int index, BarItem item)
        {
            BarItemLink link = item.CreateLink();
            Insert(Math.Max(0, Math.Min(Count, index)), link);
            return link;
        }
        public BarItemLink Insert(BarItemLink before, BarItem item) { return Insert(before == null ? Count : IndexOf(before), item); }
        public void Remove(BarItem item) { foreach (var l in this.Where(l => l.Item == item).ToList()) Remove(l); }

        protected override void InsertItem(int index, BarItemLink item) { item.Links = this; base.InsertItem(index, item); OnChanged(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); OnChanged(); }
        protected override void SetItem(int index, BarItemLink item) { item.Links = this; base.SetItem(index, item); OnChanged(); }
        protected override void ClearItems() { base.ClearItems(); OnChanged(); }

        /// <summary>Adds the views of links to a tool strip collection, with separators where groups begin.</summary>
        internal static void CreateViews(IEnumerable<BarItemLink> links, ToolStripItemCollection target, bool inMenu, bool large)
        {
            foreach (BarItemLink link in links)
            {
                if (link.BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
                if (link.Item is BarButtonGroup group && !inMenu)
                {
                    CreateViews(group.ItemLinks, target, false, false);
                    continue;
                }
                target.Add(link.Item.CreateView(link, inMenu, large));
            }
        }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) { Item = item; }
        public LinkPersistInfo(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
        public BarItem Item { get; private set; }
        public bool BeginGroup { get; private set; }
    }

    /// <summary>Designer form of a link list: adding entries adds links.</summary>
    public class LinksInfo : Collection<LinkPersistInfo>
    {
        readonly BarItemLinkCollection links;
        internal LinksInfo(BarItemLinkCollection links) { this.links = links; }
        public void AddRange(LinkPersistInfo[] infos) { foreach (var i in infos) Add(i); }
        protected override void InsertItem(int index, LinkPersistInfo item) { base.InsertItem(index, item); links.Add(item.Item, item.BeginGroup); }
    }

    /// <summary>The items of a bar manager or ribbon, found by index or name.</summary>
    public class BarItems : Collection<BarItem>
    {
        readonly BarManager manager;
        internal BarItems(BarManager manager) { this.manager = manager; }
        public BarItem this[string name] { get { return this.FirstOrDefault(i => i.Name == name); } }
        public void AddRange(BarItem[] items) { foreach (var i in items) if (i != null) Add(i); }
        protected override void InsertItem(int index, BarItem item)
        {
            if (Contains(item)) return;
            if (item.Manager == null) item.Manager = manager;
            base.InsertItem(index, item);
        }
    }
}
