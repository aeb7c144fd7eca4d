// Stand-in for DevExpress.XtraEditors.Repository: the repository items (settings and events) of each editor.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemTextEdit : RepositoryItem
    {
        int maxLength; char passwordChar; bool useSystemPasswordChar;
        public RepositoryItemTextEdit() { Mask.Changed += (s, e) => OnPropertiesChanged(); }
        public override string EditorTypeName => "TextEdit";
        public MaskProperties Mask { get; } = new MaskProperties();
        public int MaxLength { get => maxLength; set { maxLength = value; OnPropertiesChanged(); } }
        public char PasswordChar { get => passwordChar; set { passwordChar = value; OnPropertiesChanged(); } }
        public bool UseSystemPasswordChar { get => useSystemPasswordChar; set { useSystemPasswordChar = value; OnPropertiesChanged(); } }
        public CharacterCasing CharacterCasing { get; set; }
        public string NullValuePrompt { get; set; }
        public bool NullValuePromptShowForEmptyValue { get; set; }
        public bool ValidateOnEnterKey { get; set; }
        public bool HideSelection { get; set; } = true;
        public TextEditAutoCompleteMode AutoComplete { get; set; }
        public event BeforeShowMenuEventHandler BeforeShowMenu;
        protected internal void RaiseBeforeShowMenu(object sender, BeforeShowMenuEventArgs e) => BeforeShowMenu?.Invoke(sender, e);

        /// <summary>Typed text to value through the mask; text that does not parse stays text.</summary>
        protected internal override object ParseValue(object text)
            => text is string s && Mask.MaskType != MaskType.None ? (s.Length == 0 ? null : Mask.Parse(s) ?? s) : text;

        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            if (Mask.UseMaskAsDisplayFormat && Mask.MaskType != MaskType.None && editValue != null && !(editValue is DBNull)) // the mask formats the text, DisplayFormat is ignored
                return base.GetDisplayText(new FormatInfo { FormatType = FormatType.Custom, Format = new MaskFormatter(Mask) }, editValue);
            return base.GetDisplayText(format, editValue);
        }

        /// <summary>Text shown while editing: EditFormat, else the mask form, else the value's text.</summary>
        public virtual string GetEditText(object editValue)
        {
            if (editValue == null || editValue is DBNull) return "";
            if (!EditFormat.IsEmpty) return EditFormat.GetDisplayText(editValue);
            if (Mask.MaskType != MaskType.None) return Mask.Format(editValue);
            return Convert.ToString(editValue);
        }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemTextEdit t) { Mask.Assign(t.Mask); maxLength = t.maxLength; passwordChar = t.passwordChar; useSystemPasswordChar = t.useSystemPasswordChar; }
        }

        class MaskFormatter : IFormatProvider, ICustomFormatter
        {
            readonly MaskProperties mask;
            public MaskFormatter(MaskProperties mask) { this.mask = mask; }
            public object GetFormat(Type t) => t == typeof(ICustomFormatter) ? this : null;
            public string Format(string format, object arg, IFormatProvider p) => mask.Format(arg);
        }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        TextEditStyles textEditStyle;
        public RepositoryItemButtonEdit()
        {
            Buttons.CollectionChanged += (s, e) => OnPropertiesChanged();
            Buttons.Loading = () => IsLoading;
            var d = CreateDefaultButton();
            if (d != null) { d.IsDefaultButton = true; Buttons.Add(d); }
        }
        protected virtual EditorButton CreateDefaultButton() => new EditorButton(ButtonPredefines.Ellipsis);
        public override string EditorTypeName => "ButtonEdit";
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public TextEditStyles TextEditStyle { get => textEditStyle; set { textEditStyle = value; OnPropertiesChanged(); } }
        public BorderStyles ButtonsStyle { get; set; }
        public event ButtonPressedEventHandler ButtonClick;
        public event ButtonPressedEventHandler ButtonPressed;
        protected internal void RaiseButtonPressed(object sender, ButtonPressedEventArgs e) { ButtonPressed?.Invoke(sender, e); }
        protected internal void RaiseButtonClick(object sender, ButtonPressedEventArgs e) { e.Button.RaiseClick(); ButtonClick?.Invoke(sender, e); }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemButtonEdit b) { textEditStyle = b.textEditStyle; ButtonClick = b.ButtonClick; ButtonPressed = b.ButtonPressed; Buttons.Clear(); Buttons.AddRange(b.Buttons.ToArray()); }
        }
    }

    /// <summary>Settings of editors with a drop-down window.</summary>
    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        protected override EditorButton CreateDefaultButton() => new EditorButton(ButtonPredefines.Combo);
        public override string EditorTypeName => "PopupBaseEdit";
        public bool PopupSizeable { get; set; } = true;
        public ShowDropDown ShowDropDown { get; set; }
        public DefaultBoolean AllowDropDownWhenReadOnly { get; set; }
        public bool ImmediatePopup { get; set; }
        public bool CloseOnOuterMouseClick { get; set; } = true;
        public bool ShowPopupCloseButton { get; set; }
        public Size PopupFormSize { get; set; }
        public Size PopupFormMinSize { get; set; }
        public PopupBorderStyles PopupBorderStyle { get; set; }
        public AppearanceObject AppearanceDropDown { get; } = new AppearanceObject();
        public event CancelEventHandler QueryPopUp;
        public event CancelEventHandler QueryCloseUp;
        public event EventHandler Popup;
        public event CloseUpEventHandler CloseUp;
        public event EventHandler Closed;
        protected internal void RaiseQueryPopUp(object sender, CancelEventArgs e) => QueryPopUp?.Invoke(sender, e);
        protected internal void RaiseQueryCloseUp(object sender, CancelEventArgs e) => QueryCloseUp?.Invoke(sender, e);
        protected internal void RaisePopup(object sender) => Popup?.Invoke(sender, EventArgs.Empty);
        protected internal void RaiseCloseUp(object sender, CloseUpEventArgs e) => CloseUp?.Invoke(sender, e);
        protected internal void RaiseClosed(object sender) => Closed?.Invoke(sender, EventArgs.Empty);
    }

    public class RepositoryItemPopupBaseAutoSearchEdit : RepositoryItemPopupBase { }

    public class RepositoryItemComboBox : RepositoryItemPopupBaseAutoSearchEdit
    {
        public RepositoryItemComboBox() { Items.CollectionChanged += (s, e) => OnPropertiesChanged(); }
        public override string EditorTypeName => "ComboBoxEdit";
        public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();
        public bool Sorted { get; set; }
        public int DropDownRows { get; set; } = 7;
        public int DropDownItemHeight { get; set; }
        public HighlightStyle HighlightedItemStyle { get; set; }
        public bool AutoComplete { get; set; } = true;
        public bool CaseSensitiveSearch { get; set; }
        public bool CycleOnDblClick { get; set; } = true;
        public bool UseCtrlScroll { get; set; }
        public event EventHandler SelectedIndexChanged;
        public event EventHandler SelectedValueChanged;
        public event ListBoxDrawItemEventHandler DrawItem;
        protected internal void RaiseSelectedIndexChanged(object sender) { SelectedIndexChanged?.Invoke(sender, EventArgs.Empty); SelectedValueChanged?.Invoke(sender, EventArgs.Empty); }
        protected internal virtual void RaiseDrawItem(object sender, ListBoxDrawItemEventArgs e) => DrawItem?.Invoke(sender, e);
        protected internal bool HasDrawItem => DrawItem != null;

        /// <summary>The objects shown in the drop-down list.</summary>
        protected internal virtual IList GetListItems() => Items;
        /// <summary>Value stored when the list item is chosen.</summary>
        protected internal virtual object GetItemValue(object item) => item;
        protected internal virtual int FindItemIndex(object value) { for (int i = 0; i < Items.Count; i++) if (Equals(GetItemValue(Items[i]), value) || Equals(Convert.ToString(Items[i]), Convert.ToString(value)) && value != null) return i; return -1; }
    }

    public class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        public RepositoryItemImageComboBox() { Items.CollectionChanged += (s, e) => OnPropertiesChanged(); }
        public override string EditorTypeName => "ImageComboBoxEdit";
        public new ImageComboBoxItemCollection Items { get; } = new ImageComboBoxItemCollection();
        public object SmallImages { get; set; }
        public object LargeImages { get; set; }
        public HorzAlignment GlyphAlignment { get; set; }
        protected internal override IList GetListItems() => Items;
        protected internal override object GetItemValue(object item) => item is ImageComboBoxItem i ? i.Value : item;
        protected internal override int FindItemIndex(object value) => Items.IndexOf(value);

        /// <summary>The description of the item holding the value; a value no item holds shows no text.</summary>
        public override string GetDisplayText(FormatInfo format, object editValue) => base.GetDisplayText(new FormatInfo(), Items.GetItem(editValue)?.Description);

        public override string GetEditText(object editValue) => GetDisplayText(editValue);
        public ImageComboBoxItem GetItem(object value) => Items.GetItem(value);
        public Image GetItemImage(ImageComboBoxItem item) => item == null ? null : ImageCollection.GetImageListImage(SmallImages ?? LargeImages, item.ImageIndex);
    }

    /// <summary>Font name combo: lists the installed font families.</summary>
    public class RepositoryItemFontEdit : RepositoryItemComboBox
    {
        public RepositoryItemFontEdit()
        {
            foreach (var f in FontFamily.Families) Items.Add(f.Name);
            DrawItem += (s, e) => DrawFontBoxItem(e, this);
        }
        public override string EditorTypeName => "FontEdit";
        public bool ShowSymbolFontPreview { get; set; } = true;
        public int RecentFontsItemsCount { get; set; } = 5;
        public List<object> RecentItems { get; } = new List<object>();
        protected virtual void DrawFontBoxItem(ListBoxDrawItemEventArgs e, RepositoryItem item) { }
        public void StoreRecentItem(object item) { RecentItems.Remove(item); RecentItems.Insert(0, item); while (RecentItems.Count > RecentFontsItemsCount) RecentItems.RemoveAt(RecentItems.Count - 1); }
    }

    public class RepositoryItemCheckedComboBoxEdit : RepositoryItemPopupBase
    {
        public RepositoryItemCheckedComboBoxEdit() { Items.CollectionChanged += (s, e) => OnPropertiesChanged(); }
        public override string EditorTypeName => "CheckedComboBoxEdit";
        public CheckedListBoxItemCollection Items { get; } = new CheckedListBoxItemCollection();
        object dataSource; string displayMember = "", valueMember = "";
        public object DataSource { get => dataSource; set { dataSource = value; FillFromDataSource(); } }
        public string DisplayMember { get => displayMember; set { displayMember = value ?? ""; FillFromDataSource(); } }
        public string ValueMember { get => valueMember; set { valueMember = value ?? ""; FillFromDataSource(); } }
        public char SeparatorChar { get; set; } = ',';
        public bool AllowMultiSelect { get; set; }
        public EditValueTypeCollection EditValueType { get; set; }
        public bool SelectAllItemVisible { get; set; } = true;
        public string SelectAllItemCaption { get; set; } = "(Select All)";
        public bool IncrementalSearch { get; set; }
        public bool ShowButtons { get; set; } = true;

        void FillFromDataSource()
        {
            if (dataSource == null) return;
            Items.BeginUpdate(); Items.Clear();
            foreach (object row in ListSourceHelper.GetRows(dataSource))
                Items.Add(new CheckedListBoxItem(ListSourceHelper.GetValue(row, valueMember), Convert.ToString(ListSourceHelper.GetValue(row, displayMember.Length > 0 ? displayMember : valueMember))));
            Items.EndUpdate();
        }

        /// <summary>The edit value for the checked items: separated text, or a list.</summary>
        protected internal object BuildEditValue()
        {
            var values = Items.Where(i => i.CheckState == CheckState.Checked).Select(i => i.Value).ToList();
            if (EditValueType == EditValueTypeCollection.List) return values;
            return string.Join(SeparatorChar + " ", values.Select(v => Convert.ToString(v)));
        }

        /// <summary>Checks the items named by an edit value.</summary>
        protected internal void ApplyEditValue(object value)
        {
            var parts = value is IEnumerable e && !(value is string) ? e.Cast<object>().Select(Convert.ToString).ToList()
                : (Convert.ToString(value) ?? "").Split(SeparatorChar).Select(p => p.Trim()).Where(p => p.Length > 0).ToList();
            foreach (var i in Items) i.CheckState = parts.Contains(Convert.ToString(i.Value)) ? CheckState.Checked : CheckState.Unchecked;
        }

        public override string GetEditText(object editValue) => GetDisplayText(editValue);
        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            var parts = editValue is IEnumerable e && !(editValue is string) ? e.Cast<object>().Select(Convert.ToString).ToList()
                : (Convert.ToString(editValue) ?? "").Split(SeparatorChar).Select(p => p.Trim()).Where(p => p.Length > 0).ToList();
            var text = string.Join(SeparatorChar + " ", parts.Select(p => Items.FirstOrDefault(i => Convert.ToString(i.Value) == p)?.ToString() ?? p));
            return base.GetDisplayText(new FormatInfo(), text.Length == 0 ? null : text);
        }
    }

    /// <summary>Reads rows and field values of a DataTable, DataView, DataSet member, list or IListSource.</summary>
    public static class ListSourceHelper
    {
        public static IList GetRows(object dataSource, string dataMember = "")
        {
            object src = dataSource;
            if (src is System.Data.DataSet ds && !string.IsNullOrEmpty(dataMember))
            {
                var parts = dataMember.Split('.');
                src = ds.Tables.Contains(parts[0]) ? ds.Tables[parts[0]] : null;
                dataMember = string.Join(".", parts.Skip(1));
            }
            if (src is IListSource ls) src = ls.GetList();
            if (!string.IsNullOrEmpty(dataMember) && src is IList l && l.Count > 0) src = GetValue(l[0], dataMember);
            if (src is IList list) return list;
            if (src is IEnumerable e && !(src is string)) return e.Cast<object>().ToList();
            return new object[0];
        }

        public static object GetValue(object row, string field)
        {
            if (row == null) return null;
            if (string.IsNullOrEmpty(field)) return row;
            if (row is System.Data.DataRowView drv) return drv.Row.Table.Columns.Contains(field) ? drv[field] : null;
            if (row is System.Data.DataRow dr) return dr.Table.Columns.Contains(field) ? dr[field] : null;
            var pd = TypeDescriptor.GetProperties(row).Find(field, true);
            return pd?.GetValue(row);
        }

        /// <summary>The fields of the rows: the typed list's properties, else the item type's (or first item's) properties.</summary>
        public static PropertyDescriptorCollection GetFields(object dataSource, string dataMember = "")
        {
            var rows = GetRows(dataSource, dataMember);
            if (rows is ITypedList tl) return tl.GetItemProperties(null);
            var t = GetItemType(rows);
            if (t != null && t != typeof(object)) return TypeDescriptor.GetProperties(t);
            return rows.Count > 0 && rows[0] != null ? TypeDescriptor.GetProperties(rows[0]) : new PropertyDescriptorCollection(new PropertyDescriptor[0]);
        }

        public static Type GetItemType(IList list)
        {
            var it = list.GetType().GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IList<>));
            if (it != null) return it.GetGenericArguments()[0];
            return list.GetType().IsArray ? list.GetType().GetElementType() : null;
        }
    }

    public class RepositoryItemLookUpEditBase : RepositoryItemPopupBase
    {
        object dataSource; string displayMember = "", valueMember = "";
        public object DataSource { get => dataSource; set { dataSource = value; OnPropertiesChanged(); } }
        public string DisplayMember { get => displayMember; set { displayMember = value ?? ""; OnPropertiesChanged(); } }
        public string ValueMember { get => valueMember; set { valueMember = value ?? ""; OnPropertiesChanged(); } }
        public int PopupWidth { get; set; }
        public int DropDownRows { get; set; } = 7;
        public BestFitMode BestFitMode { get; set; }
        public SearchMode SearchMode { get; set; }
        public bool ShowHeader { get; set; } = true;
        public bool ShowFooter { get; set; } = true;
        public IList GetRows() => ListSourceHelper.GetRows(dataSource);

        public object GetDataSourceRowByKeyValue(object keyValue)
        {
            foreach (object row in GetRows()) if (ImageComboBoxItemCollection.ValueEquals(ListSourceHelper.GetValue(row, valueMember), keyValue)) return row;
            return null;
        }
        public object GetDisplayValueByKeyValue(object keyValue) { var row = GetDataSourceRowByKeyValue(keyValue); return row == null ? null : ListSourceHelper.GetValue(row, DisplayField); }
        public object GetKeyValueByDisplayValue(object displayValue)
        {
            foreach (object row in GetRows()) if (Equals(Convert.ToString(ListSourceHelper.GetValue(row, DisplayField)), Convert.ToString(displayValue))) return ListSourceHelper.GetValue(row, valueMember);
            return null;
        }
        public object GetDataSourceValue(string fieldName, int rowIndex) { var rows = GetRows(); return rowIndex >= 0 && rowIndex < rows.Count ? ListSourceHelper.GetValue(rows[rowIndex], fieldName) : null; }
        public int GetDataSourceRowIndex(string fieldName, object value) { var rows = GetRows(); for (int i = 0; i < rows.Count; i++) if (ImageComboBoxItemCollection.ValueEquals(ListSourceHelper.GetValue(rows[i], fieldName), value)) return i; return -1; }
        string DisplayField => displayMember.Length > 0 ? displayMember : valueMember;
        public override string GetEditText(object editValue) => GetDisplayText(editValue);

        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            if (editValue == null || editValue is DBNull) return base.GetDisplayText(format, null);
            var row = GetDataSourceRowByKeyValue(editValue);
            return base.GetDisplayText(row != null ? new FormatInfo() : format, row != null ? ListSourceHelper.GetValue(row, DisplayField) : (dataSource == null ? editValue : null));
        }
    }

    public class RepositoryItemLookUpEdit : RepositoryItemLookUpEditBase
    {
        public override string EditorTypeName => "LookUpEdit";
        public LookUpColumnInfoCollection Columns { get; } = new LookUpColumnInfoCollection();
        public void PopulateColumns()
        {
            Columns.BeginUpdate(); Columns.Clear();
            foreach (PropertyDescriptor pd in ListSourceHelper.GetFields(DataSource)) Columns.Add(new LookUpColumnInfo(pd.Name, pd.DisplayName));
            Columns.EndUpdate();
        }
    }

    public class RepositoryItemDateEdit : RepositoryItemPopupBase
    {
        public RepositoryItemDateEdit()
        {
            Mask.MaskType = MaskType.DateTime; Mask.EditMask = "d";
            DisplayFormat.FormatType = FormatType.DateTime; DisplayFormat.FormatString = "d";
            EditFormat.FormatType = FormatType.DateTime; EditFormat.FormatString = "d";
        }
        public override string EditorTypeName => "DateEdit";
        public DateTime MinValue { get; set; } = DateTime.MinValue;
        public DateTime MaxValue { get; set; } = DateTime.MinValue;
        public object NullDate { get; set; } = DateTime.MinValue;
        public DefaultBoolean CalendarTimeEditing { get; set; }
        public RepositoryItemTimeEdit CalendarTimeProperties { get; } = new RepositoryItemTimeEdit();
        public DefaultBoolean VistaDisplayMode { get; set; }
        public DefaultBoolean VistaEditTime { get; set; }
        public DefaultBoolean ShowClear { get; set; }
        public bool ShowToday { get; set; } = true;
        public bool ShowWeekNumbers { get; set; }
        public DayOfWeek FirstDayOfWeek { get; set; } = CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
        public string EditMask { get => Mask.EditMask; set { Mask.EditMask = value; EditFormat.FormatString = value; } }

        protected internal override object ParseValue(object text)
        {
            if (!(text is string s)) return text;
            if (s.Trim().Length == 0) return null;
            return Mask.TryParseDate(s, out DateTime d) ? d : null;
        }

        public override string GetEditText(object editValue)
            => editValue is DateTime d ? (IsNullDate(d) ? "" : d.ToString(Mask.DateFormat, CultureInfo.CurrentCulture)) : base.GetEditText(editValue);

        public override string GetDisplayText(FormatInfo format, object editValue) => base.GetDisplayText(format, editValue is DateTime d && IsNullDate(d) ? null : editValue);
        internal bool IsNullDate(DateTime d) => NullDate is DateTime nd && d == nd && nd == DateTime.MinValue;
    }

    public class RepositoryItemBaseSpinEdit : RepositoryItemButtonEdit
    {
        protected override EditorButton CreateDefaultButton() => new EditorButton(ButtonPredefines.Combo);
    }

    public class RepositoryItemTimeEdit : RepositoryItemBaseSpinEdit
    {
        public RepositoryItemTimeEdit()
        {
            Mask.MaskType = MaskType.DateTime; Mask.EditMask = "T";
            DisplayFormat.FormatType = FormatType.DateTime; DisplayFormat.FormatString = "T";
        }
        public override string EditorTypeName => "TimeEdit";
        public string EditMask { get => Mask.EditMask; set { Mask.EditMask = value; DisplayFormat.FormatString = value; } }
        public int TimeEditStyle { get; set; }
        protected internal override object ParseValue(object text)
        {
            if (!(text is string s)) return text;
            if (s.Trim().Length == 0) return null;
            return DateTime.TryParseExact(s, Mask.DateFormat, CultureInfo.CurrentCulture, DateTimeStyles.NoCurrentDateDefault, out DateTime t) || DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.NoCurrentDateDefault, out t) ? t : null;
        }
        public override string GetEditText(object editValue) => editValue is DateTime d ? d.ToString(Mask.DateFormat, CultureInfo.CurrentCulture) : base.GetEditText(editValue);
    }

    public class RepositoryItemTimeSpanEdit : RepositoryItemTimeEdit
    {
        public RepositoryItemTimeSpanEdit() { Mask.MaskType = MaskType.TimeSpan; Mask.EditMask = ""; DisplayFormat.FormatType = FormatType.None; DisplayFormat.FormatString = ""; }
        public override string EditorTypeName => "TimeSpanEdit";
        protected internal override object ParseValue(object text)
            => text is string s ? (s.Trim().Length == 0 ? null : TimeSpan.TryParse(s, CultureInfo.CurrentCulture, out TimeSpan t) ? t : null) : text;
        public override string GetEditText(object editValue) => editValue is TimeSpan ? Mask.Format(editValue) : base.GetEditText(editValue);
        public override string GetDisplayText(FormatInfo format, object editValue)
            => editValue is TimeSpan ts && (format == null || format.IsEmpty) ? base.GetDisplayText(format, Mask.Format(ts)) : base.GetDisplayText(format, editValue);
    }

    public class RepositoryItemSpinEdit : RepositoryItemBaseSpinEdit
    {
        public RepositoryItemSpinEdit() { Mask.MaskType = MaskType.Numeric; Mask.EditMask = "N00"; }
        public override string EditorTypeName => "SpinEdit";
        public decimal MinValue { get; set; }
        public decimal MaxValue { get; set; }
        public decimal Increment { get; set; } = 1;
        public bool IsFloatValue { get; set; } = true;
        /// <summary>The value kept inside MinValue..MaxValue (when a range is set) and whole unless IsFloatValue.</summary>
        public decimal Fit(decimal v)
        {
            if (!IsFloatValue) v = Math.Round(v);
            if (MaxValue > MinValue) v = Math.Max(MinValue, Math.Min(MaxValue, v));
            return v;
        }
        protected internal override object ParseValue(object text)
        {
            if (!(text is string s)) return text;
            if (s.Trim().Length == 0) return null;
            return decimal.TryParse(s, NumberStyles.Any, CultureInfo.CurrentCulture, out decimal d) ? Fit(d) : null;
        }
        public override string GetEditText(object editValue) => editValue == null || editValue is DBNull ? "" : EditFormat.IsEmpty ? Convert.ToString(editValue) : EditFormat.GetDisplayText(editValue);
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        public override string EditorTypeName => "MemoEdit";
        public ScrollBars ScrollBars { get; set; } = ScrollBars.Vertical;
        public bool WordWrap { get; set; } = true;
        public bool AcceptsReturn { get; set; } = true;
        public bool AcceptsTab { get; set; }
        public int LinesCount { get; set; }
    }

    public class RepositoryItemMemoExEdit : RepositoryItemPopupBase
    {
        public override string EditorTypeName => "MemoExEdit";
        public bool AcceptsReturn { get; set; } = true;
        public bool AcceptsTab { get; set; }
        public bool ShowIcon { get; set; } = true;
        public ScrollBars ScrollBars { get; set; } = ScrollBars.Vertical;
        public bool WordWrap { get; set; } = true;
    }

    public class RepositoryItemPopupContainerEdit : RepositoryItemPopupBase
    {
        public override string EditorTypeName => "PopupContainerEdit";
        public PopupContainerControl PopupControl { get; set; }
        public bool CloseOnLostFocus { get; set; } = true;
        public event QueryResultValueEventHandler QueryResultValue;
        public event QueryDisplayTextEventHandler QueryDisplayText;
        protected internal void RaiseQueryResultValue(object sender, QueryResultValueEventArgs e) => QueryResultValue?.Invoke(sender, e);
        public override string GetEditText(object editValue) => GetDisplayText(editValue);
        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            string text = base.GetDisplayText(format, editValue);
            if (QueryDisplayText == null) return text;
            var e = new QueryDisplayTextEventArgs(editValue, text);
            QueryDisplayText(OwnerEdit ?? (object)this, e);
            return e.DisplayText ?? "";
        }
    }

    public class RepositoryItemColorEdit : RepositoryItemPopupBase
    {
        public override string EditorTypeName => "ColorEdit";
        public Popup.ColorDialogType ColorDialogType { get; set; }
        public Color[] CustomColors { get; set; } = new Color[0];
        public bool StoreColorAsInteger { get; set; }
        public bool ShowWebColors { get; set; } = true;
        public bool ShowSystemColors { get; set; } = true;
        public bool ShowCustomColors { get; set; } = true;
        public HorzAlignment ColorAlignment { get; set; }
        public ColorFormat ColorText { get; set; }
        protected internal override object ParseValue(object text)
        {
            if (!(text is string s)) return text;
            s = s.Trim();
            if (s.Length == 0) return Color.Empty;
            var parts = s.Split(',');
            if (parts.Length >= 3 && parts.All(p => int.TryParse(p.Trim(), out _)))
            {
                var n = parts.Select(p => Math.Max(0, Math.Min(255, int.Parse(p.Trim())))).ToArray();
                return n.Length == 4 ? Color.FromArgb(n[0], n[1], n[2], n[3]) : Color.FromArgb(n[0], n[1], n[2]);
            }
            if (s.StartsWith("#")) try { return ColorTranslator.FromHtml(s); } catch (Exception) { return null; }
            var c = Color.FromName(s);
            return c.IsKnownColor ? c : null;
        }
        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            if (editValue is int i) editValue = Color.FromArgb(i);
            if (editValue is Color c) return c.IsEmpty ? NullText : c.IsNamedColor ? c.Name : (c.A == 255 ? c.R + "," + c.G + "," + c.B : c.A + "," + c.R + "," + c.G + "," + c.B);
            return base.GetDisplayText(format, editValue);
        }
        public override string GetEditText(object editValue) => GetDisplayText(editValue);
    }

    public class ColorDialogOptions
    {
        public bool ShowArrows { get; set; } = true;
        public bool ShowMakeWebSafeButton { get; set; } = true;
        public bool AllowTransparency { get; set; } = true;
        public bool ShowPreview { get; set; } = true;
        public bool ShowTabs { get; set; } = true;
    }

    /// <summary>The recent colours of a colour picker, the newest first.</summary>
    public class RecentColorCollection : List<Color>
    {
        /// <summary>Puts the colour first (once).</summary>
        public void InsertColor(Color color) { Remove(color); Insert(0, color); }
    }

    public class RepositoryItemColorPickEdit : RepositoryItemColorEdit
    {
        public override string EditorTypeName => "ColorPickEdit";
        public Color AutomaticColor { get; set; } = Color.Black;
        public RecentColorCollection RecentColors { get; } = new RecentColorCollection();
        public ColorDialogOptions ColorDialogOptions { get; } = new ColorDialogOptions();
        public bool ShowMoreColorsButton { get; set; } = true;
        public bool ShowAutomaticColorButton { get; set; }
    }

    public class BaseRepositoryItemCheckEdit : RepositoryItem
    {
        string caption = "";
        public string Caption { get => caption; set { caption = value ?? ""; OnPropertiesChanged(); } }
        public HorzAlignment GlyphAlignment { get; set; }
        public VertAlignment GlyphVAlignment { get; set; }
        public bool AutoWidth { get; set; }
        public bool FullFocusRect { get; set; }
    }

    public class CheckBoxOptions { public CheckBoxStyle Style { get; set; } public Size SvgImageSize { get; set; } }

    /// <summary>Check box settings: the edit values for checked, unchecked and grayed, the style and radio group.</summary>
    public class RepositoryItemCheckEdit : BaseRepositoryItemCheckEdit
    {
        public override string EditorTypeName => "CheckEdit";
        public object ValueChecked { get; set; } = true;
        public object ValueUnchecked { get; set; } = false;
        public object ValueGrayed { get; set; }
        public bool AllowGrayed { get; set; }
        public CheckStyles CheckStyle { get; set; }
        public CheckBoxOptions CheckBoxOptions { get; } = new CheckBoxOptions();
        public int RadioGroupIndex { get; set; } = -1;
        public StyleIndeterminate NullStyle { get; set; } = StyleIndeterminate.Grayed;
        public event EventHandler CheckedChanged;
        public event EventHandler CheckStateChanged;
        public event QueryCheckStateByValueEventHandler QueryCheckStateByValue;
        protected internal void RaiseCheckedChanged(object sender) { CheckedChanged?.Invoke(sender, EventArgs.Empty); CheckStateChanged?.Invoke(sender, EventArgs.Empty); }
        internal bool IsRadio => CheckStyle == CheckStyles.Radio || CheckBoxOptions.Style == CheckBoxStyle.Radio || CheckBoxOptions.Style == CheckBoxStyle.SvgRadioButton1 || CheckBoxOptions.Style == CheckBoxStyle.SvgRadioButton2 || RadioGroupIndex >= 0;

        /// <summary>Check state of an edit value (also 1/0, "true"/"false" and numeric equals of ValueChecked).</summary>
        public CheckState GetCheckState(object value)
        {
            if (QueryCheckStateByValue != null) { var e = new QueryCheckStateByValueEventArgs(value); QueryCheckStateByValue(OwnerEdit ?? (object)this, e); if (e.Handled) return e.CheckState; }
            if (ImageComboBoxItemCollection.ValueEquals(value, ValueChecked) || Equals(Convert.ToString(value), Convert.ToString(ValueChecked)) && value != null) return CheckState.Checked;
            if (ImageComboBoxItemCollection.ValueEquals(value, ValueUnchecked) || Equals(Convert.ToString(value), Convert.ToString(ValueUnchecked)) && value != null) return CheckState.Unchecked;
            if (value is bool b) return b ? CheckState.Checked : CheckState.Unchecked;
            if (value == null || value is DBNull) return NullStyle == StyleIndeterminate.Unchecked ? CheckState.Unchecked : NullStyle == StyleIndeterminate.Checked ? CheckState.Checked : AllowGrayed ? CheckState.Indeterminate : CheckState.Unchecked;
            try { return Convert.ToDecimal(value) != 0 ? CheckState.Checked : CheckState.Unchecked; } catch (Exception) { return CheckState.Unchecked; }
        }

        public object GetValue(CheckState state) => state == CheckState.Checked ? ValueChecked : state == CheckState.Unchecked ? ValueUnchecked : ValueGrayed;
        public override string GetDisplayText(FormatInfo format, object editValue) => base.GetDisplayText(new FormatInfo(), GetCheckState(editValue) == CheckState.Checked ? "Checked" : "Unchecked");
    }

    public class QueryCheckStateByValueEventArgs : EventArgs
    {
        public QueryCheckStateByValueEventArgs(object value) { Value = value; }
        public object Value { get; }
        public CheckState CheckState { get; set; }
        public bool Handled { get; set; }
    }
    public delegate void QueryCheckStateByValueEventHandler(object sender, QueryCheckStateByValueEventArgs e);

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        public RepositoryItemRadioGroup() { Items.CollectionChanged += (s, e) => OnPropertiesChanged(); }
        public override string EditorTypeName => "RadioGroup";
        public RadioGroupItemCollection Items { get; } = new RadioGroupItemCollection();
        public int Columns { get; set; }
        public RadioGroupItemsLayout ItemsLayout { get; set; }
        public bool EnableFocusRect { get; set; }
        public HorzAlignment GlyphAlignment { get; set; }
        public event EventHandler SelectedIndexChanged;
        protected internal void RaiseSelectedIndexChanged(object sender) => SelectedIndexChanged?.Invoke(sender, EventArgs.Empty);
        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            int i = Items.GetItemIndexByValue(editValue);
            return i >= 0 ? Items[i].Description : base.GetDisplayText(format, editValue);
        }
    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        public override string EditorTypeName => "PictureEdit";
        public PictureSizeMode SizeMode { get; set; }
        public bool ShowMenu { get; set; } = true;
        public PictureStoreMode PictureStoreMode { get; set; }
        public ContentAlignment PictureAlignment { get; set; } = ContentAlignment.MiddleCenter;
        public DefaultBoolean ShowZoomSubMenu { get; set; }
        public int CustomHeight { get; set; }
        public override string GetDisplayText(FormatInfo format, object editValue) => editValue is Image || editValue is byte[] ? "" : base.GetDisplayText(format, editValue);
    }

    public class RepositoryItemProgressBar : RepositoryItem
    {
        public override string EditorTypeName => "ProgressBarControl";
        public int Minimum { get; set; }
        public int Maximum { get; set; } = 100;
        public int Step { get; set; } = 10;
        public bool ShowTitle { get; set; }
        public bool PercentView { get; set; } = true;
        public Color StartColor { get; set; }
        public Color EndColor { get; set; }
        public ProgressViewStyle ProgressViewStyle { get; set; }
        public Orientation ProgressKind { get; set; }
        public bool FlowAnimationEnabled { get; set; }
    }

    public class RepositoryItemTrackBar : RepositoryItem
    {
        public override string EditorTypeName => "TrackBarControl";
        public int Minimum { get; set; }
        public int Maximum { get; set; } = 10;
        public int LargeChange { get; set; } = 5;
        public int SmallChange { get; set; } = 1;
        public int TickFrequency { get; set; } = 1;
        public TickStyle TickStyle { get; set; } = TickStyle.BottomRight;
        public Orientation Orientation { get; set; }
        public bool AutoSize { get; set; } = true;
        public bool ShowValueToolTip { get; set; }
    }

    public class RepositoryItemZoomTrackBar : RepositoryItemTrackBar
    {
        public override string EditorTypeName => "ZoomTrackBarControl";
        public int Middle { get; set; } = 5;
    }

    public class RepositoryItemBreadCrumbEdit : RepositoryItemPopupBase
    {
        public override string EditorTypeName => "BreadCrumbEdit";
        public BreadCrumbNodeCollection Nodes { get; } = new BreadCrumbNodeCollection();
        public bool AllowEdit { get; set; } = true;
        public bool AllowNodeDropDown { get; set; } = true;
    }

    public class RepositoryItemHyperLinkEdit : RepositoryItemButtonEdit
    {
        public RepositoryItemHyperLinkEdit() { Buttons.Clear(); }
        public override string EditorTypeName => "HyperLinkEdit";
        public string Caption { get; set; }
        public bool SingleClick { get; set; }
        public event OpenLinkEventHandler OpenLink;
        protected internal void RaiseOpenLink(object sender, OpenLinkEventArgs e) => OpenLink?.Invoke(sender, e);
    }

    public class OpenLinkEventArgs : EventArgs
    {
        public OpenLinkEventArgs(object editValue) { EditValue = editValue; }
        public object EditValue { get; set; }
        public bool Handled { get; set; }
    }
    public delegate void OpenLinkEventHandler(object sender, OpenLinkEventArgs e);
}
