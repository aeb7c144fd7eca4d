// Stand-in for DevExpress.XtraLayout (LayoutControl, groups, items, empty space, labels, splitters, tabbed groups) and XtraLayout.Utils: places the items' controls and draws their labels.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout.Utils
{
    public enum LayoutVisibility { Always, Never, OnlyInCustomization, OnlyInRuntime }

    /// <summary>Item or group padding (left, right, top, bottom).</summary>
    public struct Padding
    {
        public Padding(int all) : this(all, all, all, all) { }
        public Padding(int left, int right, int top, int bottom) { Left = left; Right = right; Top = top; Bottom = bottom; }
        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }
        public int All { get => Left == Right && Right == Top && Top == Bottom ? Left : -1; set { Left = Right = Top = Bottom = value; } }
        public int Width => Left + Right;
        public int Height => Top + Bottom;
        public static readonly Padding Empty = new Padding(0);
        public Rectangle Deflate(Rectangle r) => new Rectangle(r.X + Left, r.Y + Top, Math.Max(0, r.Width - Width), Math.Max(0, r.Height - Height));
    }
}

namespace DevExpress.XtraLayout
{
    public enum SizeConstraintsType { Default, SupportHorzAlignment, Custom }
    public enum TextAlignModeItem { UseParentOptions, AutoSize, CustomSize, UseDefault }
    public enum TextAlignModeGroup { UseParentOptions, AlignLocal, AlignWithChildren, AutoSize, CustomSize }

    public class OptionsItemText { public TextAlignModeGroup TextAlignMode { get; set; } public int TextToControlDistance { get; set; } = 5; }
    public class OptionsTableLayoutItem { public int ColumnIndex { get; set; } public int RowIndex { get; set; } public int ColumnSpan { get; set; } = 1; public int RowSpan { get; set; } = 1; }
    public class OptionsCustomizationForm { public Rectangle DesignTimeCustomizationFormPositionAndSize { get; set; } public bool ShowLoadButton { get; set; } = true; public bool ShowSaveButton { get; set; } = true; }
    public class OptionsFocus { public bool AllowFocusControlOnLabelClick { get; set; } public bool EnableAutoTabOrder { get; set; } = true; }
    public class LayoutOptionsView { public bool HighlightFocusedItem { get; set; } public bool UseDefaultDragAndDropRendering { get; set; } = true; public bool DrawItemBorders { get; set; } }

    /// <summary>An element of a layout: a rectangle (Location, Size in its group's coordinates) with an optional caption.</summary>
    public abstract class BaseLayoutItem : Component, ISupportInitialize
    {
        string text;
        internal Rectangle bounds;
        public string Name { get; set; } = "";
        public string Text { get => text ?? ""; set { text = value; Owner?.Invalidate(); } }
        public string CustomizationFormText { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }
        public int Width { get => Size.Width; set => Size = new Size(value, Size.Height); }
        public int Height { get => Size.Height; set => Size = new Size(Size.Width, value); }
        public Size MinSize { get; set; }
        public Size MaxSize { get; set; }
        public SizeConstraintsType SizeConstraintsType { get; set; }
        public Utils.Padding Padding { get; set; } = new Utils.Padding(2);
        public Utils.Padding Spacing { get; set; }
        public bool TextVisible { get; set; } = true;
        public Size TextSize { get; set; }
        public Locations TextLocation { get; set; }
        public int TextToControlDistance { get; set; } = 5;
        public TextAlignModeItem TextAlignMode { get; set; }
        public LayoutVisibility Visibility { get; set; }
        public bool AllowHotTrack { get; set; }
        public bool ShowInCustomizationForm { get; set; } = true;
        public AppearanceObject AppearanceItemCaption { get; } = new AppearanceObject();
        public OptionsTableLayoutItem OptionsTableLayoutItem { get; } = new OptionsTableLayoutItem();
        public object Tag { get; set; }
        public LayoutControlGroup Parent { get; internal set; }
        public LayoutControl Owner => Parent?.Owner ?? (this as LayoutControlGroup)?.ownerControl;
        public bool IsHidden => Visibility == LayoutVisibility.Never || Visibility == LayoutVisibility.OnlyInCustomization;
        public Rectangle Bounds => bounds;
        public void BeginInit() { }
        public void EndInit() { }
        internal abstract void Arrange(Rectangle r, bool visible);
        internal virtual void Paint(Graphics g, Font font) { }
        protected void PaintText(Graphics g, Font font, Rectangle r, TextFormatFlags align)
        {
            var a = AppearanceItemCaption;
            var f = a.Options.UseFont ? a.GetFont() : font;
            var to = a.Options.UseTextOptions ? a.TextOptions : null;
            var flags = align | TextFormatFlags.EndEllipsis | (to?.WordWrap == WordWrap.Wrap ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine)
                | (to?.HAlignment == HorzAlignment.Far ? TextFormatFlags.Right : to?.HAlignment == HorzAlignment.Center ? TextFormatFlags.HorizontalCenter : 0);
            TextRenderer.DrawText(g, Text, f, r, a.GetForeColor(SystemColors.ControlText), flags);
        }
    }

    /// <summary>An item holding one control, with its caption at the left or top.</summary>
    public class LayoutControlItem : BaseLayoutItem
    {
        Rectangle textRect;
        public Control Control { get; set; }
        public ContentAlignment ControlAlignment { get; set; } = ContentAlignment.MiddleCenter;
        public bool FillControlToClientArea { get; set; } = true;
        public bool TrimClientAreaToControl { get; set; } = true;
        public int BestFitWeight { get; set; } = 100;
        public Image Image { get; set; }

        internal override void Arrange(Rectangle r, bool visible)
        {
            bounds = r;
            bool show = visible && !IsHidden;
            if (Control != null) Control.Visible = show;
            if (!show) { textRect = Rectangle.Empty; return; }
            var inner = Padding.Deflate(r);
            textRect = Rectangle.Empty;
            if (TextVisible && (Text.Length > 0 || TextSize.Width > 0))
            {
                var ts = TextSize.IsEmpty ? TextRenderer.MeasureText(Text, Owner?.Font ?? Control.DefaultFont) : TextSize;
                if (TextLocation == Locations.Top) { textRect = new Rectangle(inner.X, inner.Y, inner.Width, ts.Height); inner = new Rectangle(inner.X, inner.Y + ts.Height + TextToControlDistance, inner.Width, Math.Max(0, inner.Height - ts.Height - TextToControlDistance)); }
                else if (TextLocation == Locations.Right) { textRect = new Rectangle(inner.Right - ts.Width, inner.Y, ts.Width, inner.Height); inner.Width = Math.Max(0, inner.Width - ts.Width - TextToControlDistance); }
                else if (TextLocation == Locations.Bottom) { textRect = new Rectangle(inner.X, inner.Bottom - ts.Height, inner.Width, ts.Height); inner.Height = Math.Max(0, inner.Height - ts.Height - TextToControlDistance); }
                else { textRect = new Rectangle(inner.X, inner.Y, ts.Width, inner.Height); inner = new Rectangle(inner.X + ts.Width + TextToControlDistance, inner.Y, Math.Max(0, inner.Width - ts.Width - TextToControlDistance), inner.Height); }
            }
            if (Control == null) return;
            if (Control is BaseControl { AutoSizeInLayoutControl: true }) inner.Width = Math.Min(inner.Width, Control.GetPreferredSize(inner.Size).Width);
            Control.Bounds = inner;
            if (Control.Height < inner.Height) Control.Top = inner.Top + (inner.Height - Control.Height) / 2;
            if (textRect.Height > 0 && TextLocation == Locations.Default && Control.Height < inner.Height) textRect = new Rectangle(textRect.X, Control.Top, textRect.Width, Control.Height);
        }

        internal override void Paint(Graphics g, Font font)
        {
            if (textRect.IsEmpty || Text.Length == 0) return;
            PaintText(g, font, textRect, TextLocation == Locations.Top ? TextFormatFlags.Bottom : TextFormatFlags.VerticalCenter);
        }
    }

    public class EmptySpaceItem : BaseLayoutItem
    {
        public EmptySpaceItem() { TextVisible = false; }
        internal override void Arrange(Rectangle r, bool visible) => bounds = r;
    }

    public class SimpleLabelItem : BaseLayoutItem
    {
        bool visible;
        internal override void Arrange(Rectangle r, bool visible) { bounds = r; this.visible = visible && !IsHidden; }
        internal override void Paint(Graphics g, Font font) { if (visible) PaintText(g, font, Padding.Deflate(bounds), TextFormatFlags.VerticalCenter); }
    }

    public class SplitterItem : BaseLayoutItem
    {
        bool visible;
        internal override void Arrange(Rectangle r, bool visible) { bounds = r; this.visible = visible; }
        internal override void Paint(Graphics g, Font font)
        {
            if (!visible) return;
            if (bounds.Width >= bounds.Height) g.DrawLine(SystemPens.ControlDark, bounds.Left, bounds.Top + bounds.Height / 2, bounds.Right, bounds.Top + bounds.Height / 2);
            else g.DrawLine(SystemPens.ControlDark, bounds.Left + bounds.Width / 2, bounds.Top, bounds.Left + bounds.Width / 2, bounds.Bottom);
        }
    }

    public class LayoutGroupItemCollection : List<BaseLayoutItem>
    {
        readonly LayoutControlGroup owner;
        public LayoutGroupItemCollection(LayoutControlGroup owner) { this.owner = owner; }
        public new void Add(BaseLayoutItem item) { item.Parent = owner; base.Add(item); owner.Owner?.PerformLayout(); }
        public void AddRange(BaseLayoutItem[] items) { foreach (var i in items) i.Parent = owner; base.AddRange(items); owner.Owner?.PerformLayout(); }
    }

    /// <summary>
    /// A group of items laid out in its own coordinates. When the group grows, widths stretch in proportion and the
    /// extra height goes to the rows holding growable controls (grids, memos, panels) and empty space.
    /// </summary>
    public class LayoutControlGroup : BaseLayoutItem
    {
        internal LayoutControl ownerControl;
        Rectangle captionRect;
        public LayoutControlGroup() { Items = new LayoutGroupItemCollection(this); Padding = new Utils.Padding(-1); }
        public LayoutGroupItemCollection Items { get; }
        public bool GroupBordersVisible { get; set; } = true;
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
        public OptionsItemText OptionsItemText { get; } = new OptionsItemText();
        public AppearanceObject AppearanceGroup { get; } = new AppearanceObject();
        public LayoutControlItem AddItem(string text, Control control) { var i = new LayoutControlItem { Text = text, Control = control }; Items.Add(i); return i; }

        Utils.Padding EffectivePadding => Padding.Left >= 0 ? Padding : GroupBordersVisible || EnableIndentsWithoutBorders != DefaultBoolean.False || Parent == null ? new Utils.Padding(10) : new Utils.Padding(0);
        int CaptionHeight(Font f) => GroupBordersVisible && TextVisible ? f.Height + 8 : 0;

        internal override void Arrange(Rectangle r, bool visible)
        {
            bounds = r;
            var font = Owner?.Font ?? Control.DefaultFont;
            int ch = CaptionHeight(font);
            captionRect = new Rectangle(r.X, r.Y, r.Width, ch);
            var content = EffectivePadding.Deflate(new Rectangle(r.X, r.Y + ch, r.Width, Math.Max(0, r.Height - ch)));
            ArrangeChildren(ContentItems, content, visible && !IsHidden);
        }

        protected virtual IEnumerable<BaseLayoutItem> ContentItems => Items;

        protected void ArrangeChildren(IEnumerable<BaseLayoutItem> children, Rectangle content, bool visible)
        {
            var items = children.ToList();
            if (items.Count == 0) return;
            int dw = Math.Max(1, items.Max(i => i.Location.X + i.Size.Width)), dh = Math.Max(1, items.Max(i => i.Location.Y + i.Size.Height));
            var grow = Intervals(items.Where(IsGrowable).Select(i => (i.Location.Y, i.Location.Y + i.Size.Height)));
            double total = grow.Sum(g => g.Item2 - g.Item1), extra = content.Height - dh;
            Func<int, int> fy = y => extra >= 0 && total > 0 ? y + (int)(extra * Covered(grow, y) / total) : (int)((long)y * content.Height / dh);
            Func<int, int> fx = x => (int)((long)x * content.Width / dw);
            foreach (var i in items)
            {
                int x0 = fx(i.Location.X), x1 = fx(i.Location.X + i.Size.Width), y0 = fy(i.Location.Y), y1 = fy(i.Location.Y + i.Size.Height);
                i.Arrange(new Rectangle(content.X + x0, content.Y + y0, x1 - x0, y1 - y0), visible && !Owner.IsHiddenItem(i));
            }
        }

        static bool IsGrowable(BaseLayoutItem i)
            => i is EmptySpaceItem || i is LayoutControlGroup || (i is LayoutControlItem li && li.Control != null && !(li.Control is TextEdit && !(li.Control is MemoEdit)) && !(li.Control is CheckEdit) && !(li.Control is LabelControl) && !(li.Control is BaseButton) && !(li.Control is Label) && !(li.Control is TextBoxBase && !((TextBoxBase)li.Control).Multiline) && !(li.Control is ComboBox) && !(li.Control is ButtonBase));

        static List<(int, int)> Intervals(IEnumerable<(int, int)> spans)
        {
            var res = new List<(int, int)>();
            foreach (var s in spans.OrderBy(s => s.Item1))
                if (res.Count > 0 && s.Item1 <= res[res.Count - 1].Item2) res[res.Count - 1] = (res[res.Count - 1].Item1, Math.Max(res[res.Count - 1].Item2, s.Item2)); else res.Add(s);
            return res;
        }
        static double Covered(List<(int, int)> spans, int y) => spans.Sum(s => Math.Max(0, Math.Min(y, s.Item2) - s.Item1));

        internal override void Paint(Graphics g, Font font)
        {
            if (IsHidden) return;
            if (GroupBordersVisible && Parent != null)
            {
                g.DrawRectangle(SystemPens.ControlDark, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
                if (captionRect.Height > 0) { g.FillRectangle(SystemBrushes.ControlLight, captionRect.X + 1, captionRect.Y + 1, captionRect.Width - 2, captionRect.Height - 1); PaintText(g, font, Rectangle.Inflate(captionRect, -6, 0), TextFormatFlags.VerticalCenter); }
            }
            foreach (var i in ContentItems) if (!Owner.IsHiddenItem(i)) i.Paint(g, font);
        }
    }

    /// <summary>Group showing one of its pages (groups) at a time under clickable tab headers.</summary>
    public class TabbedControlGroup : LayoutControlGroup
    {
        LayoutControlGroup selected;
        readonly List<(LayoutControlGroup page, Rectangle rect)> tabs = new List<(LayoutControlGroup, Rectangle)>();
        public TabbedControlGroup() { TabPages = new LayoutGroupItemCollection(this); }
        public LayoutGroupItemCollection TabPages { get; }
        public LayoutControlGroup SelectedTabPage { get => selected ?? TabPages.OfType<LayoutControlGroup>().FirstOrDefault(); set { selected = value; Owner?.PerformLayout(); Owner?.Invalidate(); } }
        public int SelectedTabPageIndex { get => TabPages.IndexOf(SelectedTabPage); set => SelectedTabPage = TabPages.ElementAtOrDefault(value) as LayoutControlGroup; }
        public event LayoutTabPageChangedEventHandler SelectedPageChanged;

        internal override void Arrange(Rectangle r, bool visible)
        {
            bounds = r;
            var font = Owner?.Font ?? Control.DefaultFont;
            int h = font.Height + 8, x = r.X + 2;
            tabs.Clear();
            foreach (var p in TabPages.OfType<LayoutControlGroup>().Where(p => !p.IsHidden))
            {
                int w = TextRenderer.MeasureText(p.Text, font).Width + 16;
                tabs.Add((p, new Rectangle(x, r.Y, w, h))); x += w;
            }
            var content = Padding.Deflate(new Rectangle(r.X, r.Y + h, r.Width, Math.Max(0, r.Height - h)));
            foreach (var p in TabPages) p.Arrange(content, visible && p == SelectedTabPage);
        }

        internal override void Paint(Graphics g, Font font)
        {
            foreach (var (p, rect) in tabs)
            {
                g.FillRectangle(p == SelectedTabPage ? SystemBrushes.Window : SystemBrushes.Control, rect);
                g.DrawRectangle(SystemPens.ControlDark, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
                TextRenderer.DrawText(g, p.Text, font, rect, SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
            SelectedTabPage?.Paint(g, font);
        }

        internal bool Click(Point p)
        {
            foreach (var (page, rect) in tabs)
                if (rect.Contains(p) && page != SelectedTabPage) { var prev = SelectedTabPage; SelectedTabPage = page; SelectedPageChanged?.Invoke(this, new LayoutTabPageChangedEventArgs(prev, page)); return true; }
            return SelectedTabPage != null && ClickIn(SelectedTabPage, p);
        }
        static bool ClickIn(LayoutControlGroup g, Point p) => g.Items.OfType<TabbedControlGroup>().Any(t => t.Click(p));
    }

    public class LayoutTabPageChangedEventArgs : EventArgs
    {
        public LayoutTabPageChangedEventArgs(LayoutControlGroup prevPage, LayoutControlGroup page) { PrevPage = prevPage; Page = page; }
        public LayoutControlGroup PrevPage { get; }
        public LayoutControlGroup Page { get; }
    }
    public delegate void LayoutTabPageChangedEventHandler(object sender, LayoutTabPageChangedEventArgs e);

    public class ReadOnlyItemCollection : List<BaseLayoutItem> { public void AddRange(BaseLayoutItem[] items) => base.AddRange(items); }

    /// <summary>Container that places its controls by the item tree of Root and draws the item captions.</summary>
    public class LayoutControl : Control, ISupportInitialize, IStyleController
    {
        LayoutControlGroup root;
        bool initializing;
        public LayoutControl()
        {
            SetStyle(ControlStyles.ContainerControl | ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            Root = new LayoutControlGroup { Name = "Root", GroupBordersVisible = false, TextVisible = false };
            Size = new Size(200, 200);
        }
        public LayoutControlGroup Root
        {
            get => root;
            set { if (root != null) root.ownerControl = null; root = value; if (value != null) { value.ownerControl = this; value.Parent = null; } PerformLayout(); }
        }
        public ReadOnlyItemCollection HiddenItems { get; } = new ReadOnlyItemCollection();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool AllowCustomization { get; set; } = true;
        public OptionsCustomizationForm OptionsCustomizationForm { get; } = new OptionsCustomizationForm();
        public OptionsFocus OptionsFocus { get; } = new OptionsFocus();
        public LayoutOptionsView OptionsView { get; } = new LayoutOptionsView();
        public OptionsItemText OptionsItemText { get; } = new OptionsItemText();
        public IEnumerable<BaseLayoutItem> Items { get { IEnumerable<BaseLayoutItem> all(LayoutControlGroup g) => g.Items.SelectMany(i => new[] { i }.Concat(i is TabbedControlGroup t ? t.TabPages.OfType<LayoutControlGroup>().SelectMany(p => new BaseLayoutItem[] { p }.Concat(all(p))) : i is LayoutControlGroup c ? all(c) : new BaseLayoutItem[0])); return root == null ? new BaseLayoutItem[0] : all(root); } }
        internal bool IsHiddenItem(BaseLayoutItem i) => HiddenItems.Contains(i);
        public LayoutControlItem GetItemByControl(Control c) => Items.OfType<LayoutControlItem>().FirstOrDefault(i => i.Control == c);
        public void BeginInit() => initializing = true;
        public void EndInit() { initializing = false; PerformLayout(); Invalidate(); }
        public void BeginUpdate() => SuspendLayout();
        public void EndUpdate() { ResumeLayout(); PerformLayout(); Invalidate(); }
        public void BestFit() => PerformLayout();

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            if (initializing || root == null) return;
            foreach (var hidden in HiddenItems.OfType<LayoutControlItem>()) if (hidden.Control != null) hidden.Control.Visible = false;
            root.Arrange(ClientRectangle, true);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (Appearance.Options.UseBackColor) using (var b = new SolidBrush(Appearance.BackColor)) e.Graphics.FillRectangle(b, ClientRectangle);
            root?.Paint(e.Graphics, Font);
            base.OnPaint(e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (root == null) return;
            foreach (var t in root.Items.OfType<TabbedControlGroup>()) if (t.Click(e.Location)) return;
            if (OptionsFocus.AllowFocusControlOnLabelClick)
                foreach (var i in Items.OfType<LayoutControlItem>()) if (i.Bounds.Contains(e.Location) && i.Control != null && i.Control.Visible) { i.Control.Focus(); return; }
        }
    }
}
