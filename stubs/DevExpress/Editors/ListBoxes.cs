// Stand-in for DevExpress.XtraEditors list boxes: BaseListBoxControl, ListBoxControl, ImageListBoxControl, BaseCheckedListBoxControl, CheckedListBoxControl (over WinForms ListBox / CheckedListBox).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class ListBoxItemCollection : NotifyCollection<object>
    {
        public void AddRange(object[] items) => base.AddRange(items);
    }

    /// <summary>List box over a WinForms ListBox, filled from Items or from DataSource.</summary>
    public abstract class BaseListBoxControl : BaseStyleControl, ISupportInitialize
    {
        protected readonly ListBox list;
        object dataSource; string displayMember = "", valueMember = "";
        protected BaseListBoxControl()
        {
            list = CreateList();
            list.Dock = DockStyle.Fill; list.IntegralHeight = false; list.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            list.DrawMode = DrawMode.OwnerDrawFixed;
            list.DrawItem += OnListDrawItem;
            list.SelectedIndexChanged += (s, e) => { SelectedIndexChanged?.Invoke(this, EventArgs.Empty); SelectedValueChanged?.Invoke(this, EventArgs.Empty); };
            ForwardEvents(list);
            Controls.Add(list);
            Size = new Size(120, 95);
        }
        protected virtual ListBox CreateList() => new ListBox();
        public event EventHandler SelectedIndexChanged;
        public event EventHandler SelectedValueChanged;
        public event ListBoxDrawItemEventHandler DrawItem;
        public object DataSource { get => dataSource; set { dataSource = value; RefreshItems(); } }
        public string DisplayMember { get => displayMember; set { displayMember = value ?? ""; RefreshItems(); } }
        public string ValueMember { get => valueMember; set { valueMember = value ?? ""; RefreshItems(); } }
        public int SelectedIndex { get => list.SelectedIndex; set => list.SelectedIndex = Math.Min(value, list.Items.Count - 1); }
        public object SelectedItem { get => list.SelectedItem; set => list.SelectedItem = value; }
        public object SelectedValue { get => GetItemValue(SelectedIndex); set { for (int i = 0; i < ItemCount; i++) if (Equals(GetItemValue(i), value)) { SelectedIndex = i; return; } } }
        public ListBox.SelectedIndexCollection SelectedIndices => list.SelectedIndices;
        public ListBox.SelectedObjectCollection SelectedItems => list.SelectedItems;
        public SelectionMode SelectionMode { get => list.SelectionMode; set => list.SelectionMode = value; }
        public bool MultiColumn { get => list.MultiColumn; set => list.MultiColumn = value; }
        public int ColumnWidth { get => list.ColumnWidth; set => list.ColumnWidth = value; }
        public int ItemHeight { get => list.ItemHeight; set => list.ItemHeight = Math.Max(1, value); }
        public bool HorizontalScrollbar { get => list.HorizontalScrollbar; set => list.HorizontalScrollbar = value; }
        public bool HotTrackItems { get; set; }
        public bool Sorted { get => list.Sorted; set => list.Sorted = value; }
        public int ItemCount => list.Items.Count;
        public int TopIndex { get => list.TopIndex; set => list.TopIndex = value; }
        public override BorderStyles BorderStyle { get => base.BorderStyle; set { base.BorderStyle = value; list.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; } }
        public object GetItem(int index) => index >= 0 && index < list.Items.Count ? list.Items[index] : null;
        public virtual object GetItemValue(int index) { var o = GetItem(index); return dataSource != null ? ListSourceHelper.GetValue(o, valueMember) : o is ListBoxItem li ? li.Value : o; }
        public virtual string GetItemText(int index) { var o = GetItem(index); return dataSource != null ? Convert.ToString(ListSourceHelper.GetValue(o, displayMember)) : Convert.ToString(o); }
        public int IndexFromPoint(Point p) => list.IndexFromPoint(p);
        public Rectangle GetItemRectangle(int index) => list.GetItemRectangle(index);
        public void SetSelected(int index, bool value) => list.SetSelected(index, value);
        public bool GetSelected(int index) => list.GetSelected(index);
        public void ClearSelected() => list.ClearSelected();
        public void MakeItemVisible(int index) { if (index >= 0 && index < list.Items.Count) list.TopIndex = index; }
        public void BeginInit() { }
        public void EndInit() => RefreshItems();
        public new void Refresh() { list.Refresh(); base.Refresh(); }
        protected override void OnAppearanceChanged() { base.OnAppearanceChanged(); Appearance.ApplyTo(list); list.ItemHeight = Math.Max(list.ItemHeight, list.Font.Height + 2); }

        /// <summary>The objects to show: DataSource rows or Items.</summary>
        protected abstract IEnumerable GetSourceItems();
        protected void RefreshItems()
        {
            object sel = list.SelectedItem;
            list.BeginUpdate();
            list.Items.Clear();
            foreach (var o in dataSource != null ? ListSourceHelper.GetRows(dataSource) : GetSourceItems()) list.Items.Add(o);
            list.EndUpdate();
            if (sel != null && list.Items.Contains(sel)) list.SelectedItem = sel;
            OnItemsRefreshed();
        }
        protected virtual void OnItemsRefreshed() { }

        void OnListDrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= list.Items.Count) return;
            bool sel = (e.State & DrawItemState.Selected) != 0;
            var app = new AppearanceObject(Appearance) { BackColor = sel ? SystemColors.Highlight : Appearance.GetBackColor(list.BackColor), ForeColor = sel ? SystemColors.HighlightText : Appearance.GetForeColor(list.ForeColor) };
            if (!app.Options.UseFont) app.Font = list.Font;
            var args = new ListBoxDrawItemEventArgs(e.Graphics, app, e.Bounds, list.Items[e.Index], e.Index, e.State);
            args.DefaultDrawAction = () => DefaultDrawItem(args);
            DrawItem?.Invoke(this, args);
            if (!args.Handled) DefaultDrawItem(args);
        }

        protected virtual void DefaultDrawItem(ListBoxDrawItemEventArgs e)
        {
            using (var b = new SolidBrush(e.Appearance.BackColor)) e.Graphics.FillRectangle(b, e.Bounds);
            TextRenderer.DrawText(e.Graphics, GetItemText(e.Index), e.Appearance.Font, e.Bounds, e.Appearance.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
        }
    }

    public class ListBoxControl : BaseListBoxControl
    {
        public ListBoxControl() { Items.CollectionChanged += (s, e) => RefreshItems(); }
        public ListBoxItemCollection Items { get; } = new ListBoxItemCollection();
        protected override IEnumerable GetSourceItems() => Items;
    }

    public class ImageListBoxItemCollection : NotifyCollection<ImageListBoxItem>
    {
        public void AddRange(ImageListBoxItem[] items) => base.AddRange(items);
        public void Add(object value, int imageIndex) => Add(new ImageListBoxItem(value, imageIndex));
    }

    public class ImageListBoxControl : BaseListBoxControl
    {
        public ImageListBoxControl() { Items.CollectionChanged += (s, e) => RefreshItems(); }
        public ImageListBoxItemCollection Items { get; } = new ImageListBoxItemCollection();
        public object ImageList { get; set; }
        protected override IEnumerable GetSourceItems() => Items;
        protected override void DefaultDrawItem(ListBoxDrawItemEventArgs e)
        {
            using (var b = new SolidBrush(e.Appearance.BackColor)) e.Graphics.FillRectangle(b, e.Bounds);
            var r = e.Bounds;
            var img = e.Item is ImageListBoxItem i ? ImageCollection.GetImageListImage(ImageList, i.ImageIndex) : null;
            if (img != null) { e.Graphics.DrawImage(img, r.X + 1, r.Y + (r.Height - img.Height) / 2); r.X += img.Width + 3; r.Width -= img.Width + 3; }
            TextRenderer.DrawText(e.Graphics, GetItemText(e.Index), e.Appearance.Font, r, e.Appearance.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
        }
    }

    /// <summary>List of CheckedListBoxItem with check boxes (a WinForms CheckedListBox).</summary>
    public class BaseCheckedListBoxControl : BaseListBoxControl
    {
        bool syncing;
        public BaseCheckedListBoxControl()
        {
            Items.CollectionChanged += (s, e) => RefreshItems();
            Items.ItemStateChanged += item => { int i = list.Items.IndexOf(item); if (i >= 0 && !syncing) { syncing = true; Checked.SetItemCheckState(i, item.CheckState); syncing = false; list.Invalidate(); } };
            Checked.DrawMode = DrawMode.Normal;
            Checked.ItemCheck += OnInnerItemCheck;
        }
        protected override ListBox CreateList() => new CheckedListBox();
        CheckedListBox Checked => (CheckedListBox)list;
        public CheckedListBoxItemCollection Items { get; } = new CheckedListBoxItemCollection();
        public bool CheckOnClick { get => Checked.CheckOnClick; set => Checked.CheckOnClick = value; }
        public string CheckMember { get; set; }
        public CheckStyles CheckStyle { get; set; }
        public event DevExpress.XtraEditors.Controls.ItemCheckEventHandler ItemCheck;
        public event ItemCheckingEventHandler ItemChecking;
        public CheckedItemCollection CheckedItems => new CheckedItemCollection(Enumerable.Range(0, list.Items.Count).Where(i => Checked.GetItemCheckState(i) == CheckState.Checked).Select(i => list.Items[i]));
        public IList<int> CheckedIndices => Enumerable.Range(0, list.Items.Count).Where(i => Checked.GetItemCheckState(i) == CheckState.Checked).ToList();
        public int CheckedItemsCount => CheckedIndices.Count;
        public bool GetItemChecked(int index) => Checked.GetItemChecked(index);
        public CheckState GetItemCheckState(int index) => Checked.GetItemCheckState(index);
        public void SetItemChecked(int index, bool value) => SetItemCheckState(index, value ? CheckState.Checked : CheckState.Unchecked);
        /// <summary>As the commercial control, a state set by code raises ItemCheck at once, once the state is in place.</summary>
        public void SetItemCheckState(int index, CheckState state) { var outer = codeCheck; codeCheck = () => { }; Checked.SetItemCheckState(index, state); var raise = codeCheck; codeCheck = outer; raise(); }
        Action codeCheck;
        public void CheckAll() { for (int i = 0; i < list.Items.Count; i++) Checked.SetItemChecked(i, true); }
        public void UnCheckAll() { for (int i = 0; i < list.Items.Count; i++) Checked.SetItemChecked(i, false); }
        public void Clear() => Items.Clear();
        protected override IEnumerable GetSourceItems() => Items;
        public override string GetItemText(int index) => GetItem(index) is CheckedListBoxItem c && DataSource == null ? c.ToString() : base.GetItemText(index);

        protected override void OnItemsRefreshed()
        {
            syncing = true;
            for (int i = 0; i < list.Items.Count; i++)
                Checked.SetItemCheckState(i, list.Items[i] is CheckedListBoxItem c ? c.CheckState : CheckMember != null && DataSource != null && Convert.ToBoolean(ListSourceHelper.GetValue(list.Items[i], CheckMember) ?? false) ? CheckState.Checked : CheckState.Unchecked);
            syncing = false;
        }

        /// <summary>ItemChecking may cancel; then the item state follows and ItemCheck reports it.</summary>
        void OnInnerItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {
            if (syncing) return;
            var item = list.Items[e.Index] as CheckedListBoxItem;
            if (item != null && !item.Enabled) { e.NewValue = e.CurrentValue; return; }
            var ce = new ItemCheckingEventArgs(e.Index, e.NewValue, e.CurrentValue);
            ItemChecking?.Invoke(this, ce);
            if (ce.Cancel) { e.NewValue = e.CurrentValue; return; }
            e.NewValue = ce.NewValue;
            syncing = true;
            if (item != null) item.CheckState = e.NewValue;
            syncing = false;
            var st = e.NewValue; int idx = e.Index;
            Action raise = () => ItemCheck?.Invoke(this, new DevExpress.XtraEditors.Controls.ItemCheckEventArgs(idx, st));
            if (codeCheck != null) codeCheck = raise; else BeginInvoke(raise);
        }

        public class CheckedItemCollection : List<object>
        {
            public CheckedItemCollection(IEnumerable<object> items) : base(items) { }
        }
    }

    public class CheckedListBoxControl : BaseCheckedListBoxControl { }
}
