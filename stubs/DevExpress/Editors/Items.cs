// Stand-in for DevExpress.XtraEditors item types: editor buttons, combo / image combo / list / checked list / radio items, look-up columns, bread crumb nodes, image options.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    /// <summary>A collection that tells its owner when it changes (batched between BeginUpdate and EndUpdate).</summary>
    public class NotifyCollection<T> : Collection<T>
    {
        int updateCount;
        public event EventHandler CollectionChanged;
        public void BeginUpdate() => updateCount++;
        public void EndUpdate() { if (updateCount > 0 && --updateCount == 0) OnChanged(); }
        public void AddRange(IEnumerable<T> items) { BeginUpdate(); foreach (var i in items) Add(i); EndUpdate(); }
        public void ForEach(Action<T> action) { foreach (var i in this.ToList()) action(i); }
        protected void OnChanged() { if (updateCount == 0) CollectionChanged?.Invoke(this, EventArgs.Empty); }
        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); OnChanged(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); OnChanged(); }
        protected override void SetItem(int index, T item) { base.SetItem(index, item); OnChanged(); }
        protected override void ClearItems() { base.ClearItems(); OnChanged(); }
    }

    public class SimpleButtonImageOptions : ImageOptions
    {
        public ImageLocation Location { get; set; }
        public Utils.DefaultBoolean AllowGlyphSkinning { get; set; }
    }

    public class GroupCaptionImageOptions : ImageOptions
    {
        public GroupElementLocation Location { get; set; }
    }

    public class BreadCrumbNodeCollection : NotifyCollection<BreadCrumbNode>
    {
        internal BreadCrumbNode Owner;
        protected override void InsertItem(int index, BreadCrumbNode item) { item.Parent = Owner; base.InsertItem(index, item); }
        public BreadCrumbNode FirstNode => Count > 0 ? this[0] : null;
        public BreadCrumbNode LastNode => Count > 0 ? this[Count - 1] : null;
    }

    /// <summary>A node of a BreadCrumbEdit; its Path is the captions from the root joined by '\'.</summary>
    public class BreadCrumbNode
    {
        public BreadCrumbNode() { ChildNodes.Owner = this; }
        public BreadCrumbNode(string caption, object value) : this() { Caption = caption; Value = value; }
        public string Caption { get; set; } = "";
        public object Value { get; set; }
        public Image Image { get; set; }
        public bool Persistent { get; set; }
        public bool PopulateOnDemand { get; set; }
        public BreadCrumbNode Parent { get; internal set; }
        public BreadCrumbNodeCollection ChildNodes { get; } = new BreadCrumbNodeCollection();
        public string Path => Parent == null ? Caption : Parent.Path + "\\" + Caption;
        public override string ToString() => Caption;
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public class EditorButtonImageOptions : ImageOptions
    {
        public ImageLocation Location { get; set; }
    }

    /// <summary>A button of a ButtonEdit (combo arrow, ellipsis, glyph ...).</summary>
    public class EditorButton
    {
        public EditorButton() : this(ButtonPredefines.Combo) { }
        public EditorButton(ButtonPredefines kind) { Kind = kind; }
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, ImageLocation imageLocation, Image image)
            : this(kind) { Caption = caption; Width = width; Enabled = enabled; Visible = visible; IsLeft = isLeft; ImageOptions.Location = imageLocation; ImageOptions.Image = image; }
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, ImageLocation imageLocation, Image image,
            KeyShortcut shortcut, AppearanceObject appearance, string toolTip, object tag, SuperToolTip superTip, bool enableImageTransparency)
            : this(kind, caption, width, enabled, visible, isLeft, imageLocation, image) { Shortcut = shortcut; if (appearance != null) Appearance.Assign(appearance); ToolTip = toolTip; Tag = tag; SuperTip = superTip; }
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, EditorButtonImageOptions imageOptions, KeyShortcut shortcut,
            AppearanceObject appearance, AppearanceObject appearanceHovered, AppearanceObject appearancePressed, AppearanceObject appearanceDisabled, string toolTip, object tag, SuperToolTip superTip, ToolTipAnchor toolTipAnchor)
            : this(kind) { Caption = caption; Width = width; Enabled = enabled; Visible = visible; IsLeft = isLeft; if (imageOptions != null) ImageOptions = imageOptions; Shortcut = shortcut; if (appearance != null) Appearance.Assign(appearance); ToolTip = toolTip; Tag = tag; SuperTip = superTip; }

        internal EditorButtonCollection Collection;
        internal Action HeaderCollectionChanged; // the notice of the custom header button collection holding the button
        ButtonPredefines kind; string caption = ""; bool enabled = true, visible = true, isLeft; int width = -1;
        public ButtonPredefines Kind { get => kind; set { kind = value; Changed(); } }
        public string Caption { get => caption; set { caption = value ?? ""; Changed(); } }
        public bool Enabled { get => enabled; set { enabled = value; Changed(); } }
        public bool Visible { get => visible; set { visible = value; Changed(); } }
        public bool IsLeft { get => isLeft; set { isLeft = value; Changed(); } }
        public int Width { get => width; set { width = value; Changed(); } }
        public bool IsDefaultButton { get; set; }
        public string ToolTip { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public object Tag { get; set; }
        public KeyShortcut Shortcut { get; set; } = KeyShortcut.Empty;
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public EditorButtonImageOptions ImageOptions { get; set; } = new EditorButtonImageOptions();
        public Image Image { get => ImageOptions.Image; set { ImageOptions.Image = value; Changed(); } }
        public int Index => Collection?.IndexOf(this) ?? -1;
        public event EventHandler Click;
        internal void RaiseClick() => Click?.Invoke(this, EventArgs.Empty);
        void Changed() { Collection?.RaiseChanged(); HeaderCollectionChanged?.Invoke(); }

        /// <summary>Text painted on the button for its kind.</summary>
        public string GetDisplayCaption()
        {
            switch (Kind)
            {
                case ButtonPredefines.Glyph: return Caption;
                case ButtonPredefines.Combo: case ButtonPredefines.DropDown: case ButtonPredefines.Down: return "\u25BC";
                case ButtonPredefines.Ellipsis: return "...";
                case ButtonPredefines.Plus: return "+";
                case ButtonPredefines.Minus: return "-";
                case ButtonPredefines.Delete: case ButtonPredefines.Close: case ButtonPredefines.Clear: return "\u2715";
                case ButtonPredefines.OK: return "OK";
                case ButtonPredefines.Up: case ButtonPredefines.SpinUp: return "\u25B2";
                case ButtonPredefines.Left: case ButtonPredefines.SpinLeft: return "\u25C4";
                case ButtonPredefines.Right: case ButtonPredefines.SpinRight: return "\u25BA";
                case ButtonPredefines.SpinDown: return "\u25BC";
                case ButtonPredefines.Search: return "\u2315";
                case ButtonPredefines.Undo: return "\u21B6";
                case ButtonPredefines.Redo: return "\u21B7";
                default: return Caption;
            }
        }
    }

    public class EditorButtonCollection : NotifyCollection<EditorButton>
    {
        public void AddRange(EditorButton[] buttons) => base.AddRange(buttons);
        internal void RaiseChanged() => OnChanged();
        internal Func<bool> Loading;
        /// <summary>
        /// A button the designer adds (while its repository item loads, or one of the default's kind) replaces the
        /// default one the repository item was created with; one code adds later stands beside it (a combo's + and -).
        /// </summary>
        protected override void InsertItem(int index, EditorButton item)
        {
            if (!item.IsDefaultButton && (Loading == null || Loading() || this.Any(b => b.IsDefaultButton && b.Kind == item.Kind)))
                for (int i = Count - 1; i >= 0; i--) if (this[i].IsDefaultButton) { base.RemoveItem(i); if (index > i) index--; }
            item.Collection = this; base.InsertItem(index, item);
        }
        public int VisibleCount => this.Count(b => b.Visible);
    }

    public class ComboBoxItem
    {
        public ComboBoxItem() { }
        public ComboBoxItem(object value) { Value = value; }
        public object Value { get; set; }
        public override string ToString() => Convert.ToString(Value);
    }

    public class ComboBoxItemCollection : NotifyCollection<object>
    {
        public void AddRange(object[] items) => base.AddRange(items);
        public new void AddRange(IEnumerable<object> items) => base.AddRange(items);
    }

    /// <summary>Item of an image combo box: shown as Description, stored as Value, drawn with an image.</summary>
    public class ImageComboBoxItem : ComboBoxItem
    {
        public ImageComboBoxItem() { }
        public ImageComboBoxItem(object value) : base(value) { Description = Convert.ToString(value); }
        public ImageComboBoxItem(string description, object value) : base(value) { Description = description; }
        public ImageComboBoxItem(object value, int imageIndex) : base(value) { Description = Convert.ToString(value); ImageIndex = imageIndex; }
        /// <summary>A number after the description is the item's value, as the forms fill their lists (language 0, day, ID).</summary>
        public ImageComboBoxItem(string description, int value) : base(value) { Description = description; }
        public ImageComboBoxItem(string description, object value, int imageIndex) : base(value) { Description = description; ImageIndex = imageIndex; }
        public string Description { get; set; } = "";
        public int ImageIndex { get; set; } = -1;
        public override string ToString() => Description;
    }

    public class ImageComboBoxItemCollection : NotifyCollection<ImageComboBoxItem>
    {
        public void AddRange(ImageComboBoxItem[] items) => base.AddRange(items);
        public void AddRange(object[] items) => base.AddRange(items.Select(i => i as ImageComboBoxItem ?? new ImageComboBoxItem(i)));
        public int Add(object value) { base.Add(value as ImageComboBoxItem ?? new ImageComboBoxItem(value)); return Count - 1; }
        public new int Add(ImageComboBoxItem item) { base.Add(item); return Count - 1; }
        public void Add(string description, object value) => base.Add(new ImageComboBoxItem(description, value));
        public void Add(string description, object value, int imageIndex) => base.Add(new ImageComboBoxItem(description, value, imageIndex));
        /// <summary>One item per value of the enumeration: its name shown, the value stored.</summary>
        public void AddEnum<T>() => AddEnum(typeof(T));
        public void AddEnum(Type enumType) { BeginUpdate(); foreach (var v in Enum.GetValues(enumType)) base.Add(new ImageComboBoxItem(v.ToString(), v)); EndUpdate(); }
        public ImageComboBoxItem GetItem(object value) => this.FirstOrDefault(i => ValueEquals(i.Value, value));
        public int IndexOf(object value) { for (int i = 0; i < Count; i++) if (ValueEquals(this[i].Value, value)) return i; return -1; }

        /// <summary>Equal values, also across numeric types (an int column value against a short item value).</summary>
        public static bool ValueEquals(object a, object b)
        {
            if (Equals(a, b)) return true;
            if (a == null || b == null || a is DBNull || b is DBNull) return false;
            if (a is IConvertible && b is IConvertible && !(a is string) && !(b is string))
                try { return Convert.ToDecimal(a) == Convert.ToDecimal(b); } catch (Exception) { return false; }
            return false;
        }
    }

    public class ListBoxItem
    {
        public ListBoxItem() { }
        public ListBoxItem(object value) { Value = value; }
        public object Value { get; set; }
        public object Tag { get; set; }
        public override string ToString() => Convert.ToString(Value);
    }

    public class ImageListBoxItem : ListBoxItem
    {
        public ImageListBoxItem() { }
        public ImageListBoxItem(object value) : base(value) { }
        public ImageListBoxItem(object value, int imageIndex) : base(value) { ImageIndex = imageIndex; }
        public ImageListBoxItem(object value, string description, int imageIndex) : base(value) { Description = description; ImageIndex = imageIndex; }
        public int ImageIndex { get; set; } = -1;
        public string Description { get; set; }
        public override string ToString() => Description ?? base.ToString();
    }

    /// <summary>Item of a checked list: Value, Description and check state.</summary>
    public class CheckedListBoxItem : ListBoxItem
    {
        CheckState state; bool enabled = true;
        internal CheckedListBoxItemCollection Collection;
        public CheckedListBoxItem() { }
        public CheckedListBoxItem(object value) : base(value) { }
        public CheckedListBoxItem(object value, bool isChecked) : base(value) { state = isChecked ? CheckState.Checked : CheckState.Unchecked; }
        public CheckedListBoxItem(object value, CheckState state) : base(value) { this.state = state; }
        public CheckedListBoxItem(object value, string description) : base(value) { Description = description; }
        public CheckedListBoxItem(object value, string description, CheckState state) : this(value, description) { this.state = state; }
        public CheckedListBoxItem(object value, string description, CheckState state, bool enabled) : this(value, description, state) { this.enabled = enabled; }
        public string Description { get; set; }
        public CheckState CheckState { get => state; set { if (state != value) { state = value; Collection?.ItemChanged(this); } } }
        public bool Enabled { get => enabled; set { enabled = value; Collection?.ItemChanged(this); } }
        public override string ToString() => Description ?? base.ToString();
    }

    public class CheckedListBoxItemCollection : NotifyCollection<CheckedListBoxItem>
    {
        internal event Action<CheckedListBoxItem> ItemStateChanged;
        internal void ItemChanged(CheckedListBoxItem item) => ItemStateChanged?.Invoke(item);
        public void AddRange(CheckedListBoxItem[] items) => base.AddRange(items);
        public void Add(object value) => base.Add(value as CheckedListBoxItem ?? new CheckedListBoxItem(value));
        public void Add(object value, bool isChecked) => base.Add(new CheckedListBoxItem(value, isChecked));
        public void Add(object value, CheckState state, bool enabled) => base.Add(new CheckedListBoxItem(value, null, state, enabled));
        public void Add(object value, string description, CheckState state) => base.Add(new CheckedListBoxItem(value, description, state));
        public void Add(object value, string description) => base.Add(new CheckedListBoxItem(value, description));
        public void Add(object value, string description, CheckState state, bool enabled) => base.Add(new CheckedListBoxItem(value, description, state, enabled));
        public new CheckedListBoxItem this[int index] { get => base[index]; set => base[index] = value; }
        public CheckedListBoxItem this[object value] => this.FirstOrDefault(i => Equals(i.Value, value));
        protected override void InsertItem(int index, CheckedListBoxItem item) { item.Collection = this; base.InsertItem(index, item); }
        public IEnumerable<CheckedListBoxItem> GetCheckedItems() => this.Where(i => i.CheckState == CheckState.Checked);
    }

    public class RadioGroupItem
    {
        public RadioGroupItem() { }
        public RadioGroupItem(object value, string description) { Value = value; Description = description; }
        public RadioGroupItem(object value, string description, bool enabled) : this(value, description) { Enabled = enabled; }
        public object Value { get; set; }
        public string Description { get; set; } = "";
        public bool Enabled { get; set; } = true;
        public object Tag { get; set; }
        public override string ToString() => Description;
    }

    public class RadioGroupItemCollection : NotifyCollection<RadioGroupItem>
    {
        public void AddRange(RadioGroupItem[] items) => base.AddRange(items);
        public int GetItemIndexByValue(object value) { for (int i = 0; i < Count; i++) if (ImageComboBoxItemCollection.ValueEquals(this[i].Value, value)) return i; return -1; }
    }

    public class LookUpColumnInfo
    {
        public LookUpColumnInfo() { }
        public LookUpColumnInfo(string fieldName) { FieldName = fieldName; Caption = fieldName; }
        public LookUpColumnInfo(string fieldName, string caption) { FieldName = fieldName; Caption = caption; }
        public LookUpColumnInfo(string fieldName, string caption, int width) : this(fieldName, caption) { Width = width; }
        public LookUpColumnInfo(string fieldName, int width) : this(fieldName) { Width = width; }
        public LookUpColumnInfo(string fieldName, string caption, int width, FormatType formatType, string formatString, bool visible, HorzAlignment alignment)
            : this(fieldName, caption, width) { FormatType = formatType; FormatString = formatString; Visible = visible; Alignment = alignment; }
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public int Width { get; set; } = 20;
        public bool Visible { get; set; } = true;
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; }
        public HorzAlignment Alignment { get; set; }
        public Data.ColumnSortOrder SortOrder { get; set; }
    }

    public class LookUpColumnInfoCollection : NotifyCollection<LookUpColumnInfo>
    {
        public void AddRange(LookUpColumnInfo[] columns) => base.AddRange(columns);
        public LookUpColumnInfo this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName);
        public int VisibleCount => this.Count(c => c.Visible);
    }
}
