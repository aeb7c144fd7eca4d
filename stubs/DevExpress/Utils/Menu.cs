// Stand-in for DevExpress.Utils.Menu (DXMenuItem, DXSubMenuItem, DXPopupMenu), shown as a WinForms ContextMenuStrip.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Menu
{
    /// <summary>Something that can show a DX popup menu (a bar manager or ribbon).</summary>
    public interface IDXMenuManager
    {
        void ShowPopupMenu(DXPopupMenu menu, Control control, Point pos);
    }

    public class DXMenuItem
    {
        public DXMenuItem() { }
        public DXMenuItem(string caption) { Caption = caption; }
        public DXMenuItem(string caption, EventHandler click) : this(caption) { if (click != null) Click += click; }
        public DXMenuItem(string caption, EventHandler click, Image image) : this(caption, click) { Image = image; }
        public string Caption { get; set; } = "";
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public bool BeginGroup { get; set; }
        public Image Image { get; set; }
        public Keys Shortcut { get; set; }
        public object Tag { get; set; }
        public event EventHandler Click;
        public void PerformClick() => Click?.Invoke(this, EventArgs.Empty);

        protected internal virtual ToolStripItem CreateToolStripItem()
        {
            var t = new ToolStripMenuItem(Caption, Image) { Enabled = Enabled, Visible = Visible, ShortcutKeys = Shortcut, Tag = this };
            t.Click += (s, e) => PerformClick();
            return t;
        }
    }

    public class DXMenuCheckItem : DXMenuItem
    {
        public DXMenuCheckItem() { }
        public DXMenuCheckItem(string caption, bool check) : base(caption) { Checked = check; }
        public bool Checked { get; set; }
        public event EventHandler CheckedChanged;
        protected internal override ToolStripItem CreateToolStripItem()
        {
            var t = (ToolStripMenuItem)base.CreateToolStripItem();
            t.Checked = Checked;
            t.Click += (s, e) => { Checked = !Checked; CheckedChanged?.Invoke(this, EventArgs.Empty); };
            return t;
        }
    }

    public class DXMenuItemCollection : List<DXMenuItem> { }

    public class DXSubMenuItem : DXMenuItem
    {
        public DXSubMenuItem() { }
        public DXSubMenuItem(string caption) : base(caption) { }
        public DXMenuItemCollection Items { get; } = new DXMenuItemCollection();
        public event EventHandler BeforePopup;
        protected void OnBeforePopup() => BeforePopup?.Invoke(this, EventArgs.Empty);

        protected internal override ToolStripItem CreateToolStripItem()
        {
            var t = (ToolStripMenuItem)base.CreateToolStripItem();
            FillItems(t.DropDownItems);
            return t;
        }

        protected void FillItems(ToolStripItemCollection target)
        {
            foreach (var i in Items)
            {
                if (i.BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
                target.Add(i.CreateToolStripItem());
            }
        }
    }

    /// <summary>A popup menu; Show puts it up as a ContextMenuStrip.</summary>
    public class DXPopupMenu : DXSubMenuItem
    {
        public DXPopupMenu() { }
        public ContextMenuStrip CreateContextMenu()
        {
            OnBeforePopup();
            var cms = new ContextMenuStrip();
            FillItems(cms.Items);
            cms.Closed += (s, e) => cms.BeginInvoke(cms.Dispose);
            return cms;
        }
        public void Show(Control control, Point pos) => CreateContextMenu().Show(control, pos);
    }

    public static class MenuManagerHelper
    {
        public static void ShowMenu(DXPopupMenu menu, object lookAndFeel, IDXMenuManager manager, Control control, Point pos)
        {
            if (manager != null) manager.ShowPopupMenu(menu, control, pos); else menu.Show(control, pos);
        }
    }
}
