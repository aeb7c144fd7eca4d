// Stand-in for DevExpress.XtraEditors drop-down editors: PopupBaseEdit, ComboBoxEdit, ImageComboBoxEdit, FontEdit, CheckedComboBoxEdit, LookUpEdit, DateEdit, PopupContainerEdit, MemoExEdit, ColorEdit, ColorPickEdit, BreadCrumbEdit.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors
{
    /// <summary>Button editor with a drop-down window (a ToolStripDropDown hosting the editor's popup control).</summary>
    public class PopupBaseEdit : ButtonEdit
    {
        ToolStripDropDown dropDown;
        Control popupContent, contentParent;
        bool? closeAccept;

        public PopupBaseEdit()
        {
            textBox.KeyDown += (s, e) =>
            {
                if ((e.KeyCode == Keys.Down && e.Alt) || e.KeyCode == Keys.F4) { if (IsPopupOpen) ClosePopup(); else ShowPopup(); e.Handled = true; }
            };
            textBox.MouseDown += (s, e) => { if (e.Button == MouseButtons.Left && textBox.ReadOnly && Properties.TextEditStyle == TextEditStyles.DisableTextEditor && Properties.ShowDropDown != ShowDropDown.Never) ShowPopup(); };
        }
        public new RepositoryItemPopupBase Properties => (RepositoryItemPopupBase)base.Properties;
        public override string EditorTypeName => "PopupBaseEdit";
        public bool IsPopupOpen => dropDown != null && dropDown.Visible;
        public event CancelEventHandler QueryPopUp { add => Properties.QueryPopUp += value; remove => Properties.QueryPopUp -= value; }
        public event CancelEventHandler QueryCloseUp { add => Properties.QueryCloseUp += value; remove => Properties.QueryCloseUp -= value; }
        public event EventHandler Popup { add => Properties.Popup += value; remove => Properties.Popup -= value; }
        public event CloseUpEventHandler CloseUp { add => Properties.CloseUp += value; remove => Properties.CloseUp -= value; }
        public event EventHandler Closed { add => Properties.Closed += value; remove => Properties.Closed -= value; }

        /// <summary>The control shown in the drop-down (null: nothing to show).</summary>
        protected virtual Control GetPopupControl() => null;
        /// <summary>The value the popup holds when it closes with accept.</summary>
        protected virtual object GetPopupValue() => EditValue;
        /// <summary>Whether closing by a click outside or focus loss keeps the popup's value.</summary>
        protected virtual bool AcceptOnOuterClose => false;

        public virtual void ShowPopup()
        {
            if (IsPopupOpen || (Properties.ReadOnly && Properties.AllowDropDownWhenReadOnly != DefaultBoolean.True) || !Enabled) return;
            var q = new CancelEventArgs();
            Properties.RaiseQueryPopUp(this, q);
            if (q.Cancel) return;
            popupContent = GetPopupControl();
            if (popupContent == null) return;
            contentParent = popupContent.Parent;
            popupContent.Visible = true;
            var size = popupContent.Size;
            if (size.Width < Width) size.Width = Width;
            if (!Properties.PopupFormSize.IsEmpty) size = Properties.PopupFormSize;
            var host = new ToolStripControlHost(popupContent) { AutoSize = false, Size = size, Margin = Padding.Empty, Padding = Padding.Empty };
            dropDown = new ToolStripDropDown { Padding = Padding.Empty, AutoSize = true };
            dropDown.Items.Add(host);
            dropDown.Closing += (s, e) =>
            {
                if (e.CloseReason == ToolStripDropDownCloseReason.AppClicked && !Properties.CloseOnOuterMouseClick) { e.Cancel = true; return; }
                var qc = new CancelEventArgs();
                Properties.RaiseQueryCloseUp(this, qc);
                if (qc.Cancel && closeAccept != false) e.Cancel = true;
                else if (closeAccept == null) closeAccept = e.CloseReason != ToolStripDropDownCloseReason.Keyboard && AcceptOnOuterClose;
            };
            dropDown.Closed += (s, e) => OnPopupClosed();
            closeAccept = null;
            dropDown.Show(this, new Point(0, Height));
            OnPopupShown();
            Properties.RaisePopup(this);
        }

        protected virtual void OnPopupShown() => popupContent?.Focus();

        void OnPopupClosed()
        {
            bool accept = closeAccept == true;
            object value = accept ? GetPopupValue() : EditValue;
            var dd = dropDown; dropDown = null;
            var host = dd.Items[0];
            dd.Items.Clear();
            if (popupContent != null) { popupContent.Visible = false; popupContent.Parent = contentParent; }
            // Mono keeps a shown drop-down as its keyboard capture until a click dismisses it, and its run
            // loop fails on a disposed one: the capture is let go first (KeyboardActive is Mono's alone).
            typeof(ToolStrip).GetProperty("KeyboardActive", BindingFlags.Instance | BindingFlags.NonPublic)?.SetValue(dd, false);
            BeginInvoke(dd.Dispose);
            // A host left to the finalizer disposes its control on the finalizer thread, where Mono's X11 ends the process: the host
            // goes here on the UI thread, with the control made for this drop-down; a container edit's own control stays for the next one.
            if (this is PopupContainerEdit) GC.SuppressFinalize(host); else BeginInvoke(host.Dispose);
            var e = new CloseUpEventArgs(value, accept);
            Properties.RaiseCloseUp(this, e);
            if (e.AcceptValue && accept) { EditValue = e.Value; ShowText(false); }
            Properties.RaiseClosed(this);
            textBox.Focus();
        }

        public void ClosePopup() => ClosePopupCore(true);
        public void CancelPopup() => ClosePopupCore(false);
        protected void ClosePopupCore(bool accept) { if (!IsPopupOpen) return; closeAccept = accept; dropDown.Close(ToolStripDropDownCloseReason.CloseCalled); }

        protected override void PerformButtonClick(EditorButton button)
        {
            if ((button.Kind == ButtonPredefines.Combo || button.Kind == ButtonPredefines.DropDown) && Properties.ShowDropDown != ShowDropDown.Never && button.Enabled)
            { if (IsPopupOpen) ClosePopup(); else ShowPopup(); }
            base.PerformButtonClick(button);
        }

        protected override ButtonEditViewInfo CreateViewInfo() => new PopupBaseEditViewInfo(Properties);
    }

    /// <summary>Combo box: free text or one of Properties.Items chosen from a drop-down list.</summary>
    public class ComboBoxEdit : PopupBaseEdit
    {
        ListBox list;
        int lastIndex = -1;
        public ComboBoxEdit()
        {
            textBox.KeyDown += (s, e) =>
            {
                if (IsPopupOpen || e.Alt || Properties.ReadOnly || (e.KeyCode != Keys.Up && e.KeyCode != Keys.Down)) return;
                int n = Properties.GetListItems().Count, i = SelectedIndex + (e.KeyCode == Keys.Down ? 1 : -1);
                if (i >= 0 && i < n) SelectedIndex = i;
                e.Handled = true;
            };
        }
        public new RepositoryItemComboBox Properties => (RepositoryItemComboBox)base.Properties;
        public override string EditorTypeName => "ComboBoxEdit";
        public event EventHandler SelectedIndexChanged { add => Properties.SelectedIndexChanged += value; remove => Properties.SelectedIndexChanged -= value; }
        public event EventHandler SelectedValueChanged { add => Properties.SelectedValueChanged += value; remove => Properties.SelectedValueChanged -= value; }
        public event ListBoxDrawItemEventHandler DrawItem { add => Properties.DrawItem += value; remove => Properties.DrawItem -= value; }

        public virtual int SelectedIndex
        {
            get => Properties.FindItemIndex(EditValue);
            set { var items = Properties.GetListItems(); EditValue = value >= 0 && value < items.Count ? Properties.GetItemValue(items[value]) : null; }
        }

        public virtual object SelectedItem
        {
            get { int i = SelectedIndex; return i >= 0 ? Properties.GetListItems()[i] : null; }
            set => EditValue = Properties.GetItemValue(value);
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            int i = SelectedIndex;
            if (i != lastIndex) { lastIndex = i; Properties.RaiseSelectedIndexChanged(this); }
        }

        protected override Control GetPopupControl()
        {
            var items = Properties.GetListItems();
            // A new list each time: Mono's ListBox, its items cleared, draws from the first item again but keeps its scroll bar where it was.
            list?.Dispose();
            list = new ListBox { BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle, IntegralHeight = false, DrawMode = DrawMode.OwnerDrawFixed };
            list.DrawItem += DrawListItem;
            list.MouseClick += (s, e) => { if (list.IndexFromPoint(e.Location) >= 0) ClosePopup(); };
            list.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) ClosePopup(); else if (e.KeyCode == Keys.Escape) CancelPopup(); };
            list.Font = Properties.AppearanceDropDown.Options.UseFont ? Properties.AppearanceDropDown.Font : Font;
            list.ItemHeight = Math.Max(Properties.DropDownItemHeight, list.Font.Height + 3);
            list.BeginUpdate();
            foreach (var o in items) list.Items.Add(o);
            list.EndUpdate();
            list.SelectedIndex = Math.Min(SelectedIndex, list.Items.Count - 1);
            list.Size = new Size(Width, Math.Max(1, Math.Min(items.Count, Math.Max(1, Properties.DropDownRows))) * list.ItemHeight + 2);
            return list;
        }

        protected override object GetPopupValue() => list.SelectedIndex >= 0 ? Properties.GetItemValue(list.SelectedItem) : EditValue;

        void DrawListItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0) return;
            var item = list.Items[e.Index];
            bool sel = (e.State & DrawItemState.Selected) != 0;
            var app = new AppearanceObject(Properties.AppearanceDropDown);
            app.BackColor = sel ? SystemColors.Highlight : app.GetBackColor(SystemColors.Window);
            app.ForeColor = sel ? SystemColors.HighlightText : app.GetForeColor(SystemColors.WindowText);
            if (!app.Options.UseFont) app.Font = list.Font;
            var args = new ListBoxDrawItemEventArgs(e.Graphics, app, e.Bounds, item, e.Index, sel ? DrawItemState.Selected : DrawItemState.Default);
            args.DefaultDrawAction = () => DefaultDrawItem(args);
            Properties.RaiseDrawItem(this, args);
            if (!args.Handled) DefaultDrawItem(args);
        }

        protected virtual void DefaultDrawItem(ListBoxDrawItemEventArgs e)
        {
            using (var b = new SolidBrush(e.Appearance.BackColor)) e.Graphics.FillRectangle(b, e.Bounds);
            var r = e.Bounds;
            var img = GetItemImage(e.Item);
            if (img != null) { e.Graphics.DrawImage(img, r.Left + 2, r.Top + (r.Height - Math.Min(img.Height, r.Height)) / 2, Math.Min(img.Width, r.Height), Math.Min(img.Height, r.Height)); r.X += r.Height + 4; r.Width -= r.Height + 4; }
            TextRenderer.DrawText(e.Graphics, Convert.ToString(e.Item), e.Appearance.Font, r, e.Appearance.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
        }

        protected virtual Image GetItemImage(object item) => null;
        protected override ButtonEditViewInfo CreateViewInfo() => new ComboBoxViewInfo(Properties);
    }

    /// <summary>Combo box of ImageComboBoxItem: shows the description, stores the value.</summary>
    public class ImageComboBoxEdit : ComboBoxEdit
    {
        public new RepositoryItemImageComboBox Properties => (RepositoryItemImageComboBox)base.Properties;
        public override string EditorTypeName => "ImageComboBoxEdit";
        public new ImageComboBoxItem SelectedItem { get => (ImageComboBoxItem)base.SelectedItem; set => base.SelectedItem = value; }
        protected override Image GetItemImage(object item) => Properties.GetItemImage(item as ImageComboBoxItem);

        /// <summary>Typed text selects the item whose description it is, or (AutoComplete) the first that starts with it.</summary>
        protected override object ExtractParsedValue(ConvertEditValueEventArgs e)
        {
            if (e.Value is string s)
            {
                var item = Properties.Items.FirstOrDefault(i => string.Equals(i.Description, s, StringComparison.CurrentCultureIgnoreCase))
                    ?? Properties.Items.FirstOrDefault(i => Properties.AutoComplete && s.Length > 0 && i.Description?.StartsWith(s, StringComparison.CurrentCultureIgnoreCase) == true);
                return item != null ? item.Value : s.Length == 0 ? null : EditValue;
            }
            return base.ExtractParsedValue(e);
        }

        protected override ButtonEditViewInfo CreateViewInfo() => new ImageComboBoxEditViewInfo(Properties);
    }

    /// <summary>Font name picker.</summary>
    public class FontEdit : ComboBoxEdit
    {
        public new RepositoryItemFontEdit Properties => (RepositoryItemFontEdit)base.Properties;
        public override string EditorTypeName => "FontEdit";
    }

    /// <summary>Combo box with a checked list; EditValue is the checked values joined by SeparatorChar (or a list).</summary>
    public class CheckedComboBoxEdit : PopupBaseEdit
    {
        CheckedListBox list;
        public new RepositoryItemCheckedComboBoxEdit Properties => (RepositoryItemCheckedComboBoxEdit)base.Properties;
        public override string EditorTypeName => "CheckedComboBoxEdit";
        protected override bool AcceptOnOuterClose => true;
        public void SetEditValue(object value) { Properties.ApplyEditValue(value); EditValue = Properties.BuildEditValue(); } // checks the items of the value
        public void RefreshEditValue() { Properties.ApplyEditValue(EditValue); EditValue = Properties.BuildEditValue(); }
        public void CheckAll() { foreach (var i in Properties.Items) i.CheckState = CheckState.Checked; EditValue = Properties.BuildEditValue(); }
        public void SetEditValue(object value, bool check) => SetEditValue(value);

        protected override Control GetPopupControl()
        {
            Properties.ApplyEditValue(EditValue);
            list = new CheckedListBox { CheckOnClick = true, BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle, IntegralHeight = false, Font = Font };
            foreach (var i in Properties.Items) list.Items.Add(i, i.CheckState);
            list.Size = new Size(Width, Math.Min(Math.Max(1, Properties.Items.Count), 10) * list.ItemHeight + 4);
            list.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) ClosePopup(); else if (e.KeyCode == Keys.Escape) CancelPopup(); };
            return list;
        }

        protected override object GetPopupValue()
        {
            for (int i = 0; i < list.Items.Count; i++) ((CheckedListBoxItem)list.Items[i]).CheckState = list.GetItemCheckState(i);
            return Properties.BuildEditValue();
        }
    }

    /// <summary>Look-up editor: EditValue is a ValueMember value, the text its DisplayMember, chosen from a grid of DataSource rows.</summary>
    public class LookUpEditBase : PopupBaseEdit
    {
        public new RepositoryItemLookUpEditBase Properties => (RepositoryItemLookUpEditBase)base.Properties;
        protected override object ExtractParsedValue(ConvertEditValueEventArgs e)
            => e.Value is string s ? (s.Length == 0 ? null : Properties.GetKeyValueByDisplayValue(s) ?? EditValue) : base.ExtractParsedValue(e);
        public object GetSelectedDataRow() => Properties.GetDataSourceRowByKeyValue(EditValue);
        /// <summary>Text put in by code while the look-up has no focus (its SelectedText or Text) sets the value it names, and the look-up shows its value's text, not that text added to it.</summary>
        protected override void OnUserTextChanged() { base.OnUserTextChanged(); if (!textBox.Focused) ShowText(false); }
    }

    public class LookUpEdit : LookUpEditBase
    {
        DataGridView grid;
        public LookUpEdit() { }
        public new RepositoryItemLookUpEdit Properties => (RepositoryItemLookUpEdit)base.Properties;
        public override string EditorTypeName => "LookUpEdit";
        public int ItemIndex { get => Properties.GetDataSourceRowIndex(Properties.ValueMember, EditValue); set => EditValue = Properties.GetDataSourceValue(Properties.ValueMember, value); }

        protected override Control GetPopupControl()
        {
            var rows = Properties.GetRows();
            grid = new DataGridView
            {
                ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = false, ColumnHeadersVisible = Properties.ShowHeader, AutoGenerateColumns = false, BackgroundColor = SystemColors.Window, Font = Font
            };
            var cols = Properties.Columns.Count > 0 ? Properties.Columns.Where(c => c.Visible).ToList()
                : ListSourceHelper.GetFields(Properties.DataSource).Cast<PropertyDescriptor>().Select(p => new LookUpColumnInfo(p.Name)).Where(c => Properties.Columns.Count > 0 || c.FieldName == (Properties.DisplayMember.Length > 0 ? Properties.DisplayMember : Properties.ValueMember)).ToList();
            foreach (var c in cols) grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = c.Caption, Name = c.FieldName, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill, DefaultCellStyle = { Format = c.FormatString } });
            foreach (var r in rows) grid.Rows.Add(cols.Select(c => ListSourceHelper.GetValue(r, c.FieldName)).ToArray());
            int sel = ItemIndex;
            if (sel >= 0 && sel < grid.Rows.Count) grid.CurrentCell = grid.Rows[sel].Cells[0];
            grid.CellClick += (s, e) => { if (e.RowIndex >= 0) ClosePopup(); };
            grid.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) { e.Handled = true; ClosePopup(); } else if (e.KeyCode == Keys.Escape) CancelPopup(); };
            int h = (Math.Min(Math.Max(1, rows.Count), Properties.DropDownRows) + (Properties.ShowHeader ? 1 : 0)) * 22 + 4;
            grid.Size = new Size(Math.Max(Width, Properties.PopupWidth), h);
            return grid;
        }

        protected override object GetPopupValue() => grid.CurrentRow != null ? Properties.GetDataSourceValue(Properties.ValueMember, grid.CurrentRow.Index) : EditValue;
    }

    /// <summary>Date editor with a drop-down month calendar.</summary>
    public class DateEdit : PopupBaseEdit
    {
        MonthCalendar calendar;
        public new RepositoryItemDateEdit Properties => (RepositoryItemDateEdit)base.Properties;
        public override string EditorTypeName => "DateEdit";
        public DateTime DateTime { get => EditValue is DateTime d ? d : DateTime.MinValue; set => EditValue = value; }
        public event EventHandler DateTimeChanged { add => Properties.EditValueChanged += value; remove => Properties.EditValueChanged -= value; }

        protected override Control GetPopupControl()
        {
            calendar = new MonthCalendar { MaxSelectionCount = 1, ShowWeekNumbers = Properties.ShowWeekNumbers, ShowToday = Properties.ShowToday, FirstDayOfWeek = (Day)(((int)Properties.FirstDayOfWeek + 6) % 7) };
            if (Properties.MinValue > DateTime.MinValue) calendar.MinDate = Properties.MinValue;
            if (Properties.MaxValue > Properties.MinValue && Properties.MaxValue > DateTime.MinValue) calendar.MaxDate = Properties.MaxValue;
            var d = EditValue is DateTime cur && cur >= calendar.MinDate && cur <= calendar.MaxDate ? cur : DateTime.Today;
            calendar.SetDate(d);
            calendar.DateSelected += (s, e) => ClosePopup();
            calendar.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) ClosePopup(); else if (e.KeyCode == Keys.Escape) CancelPopup(); else if (e.KeyCode == Keys.Delete && Properties.AllowNullInput != DefaultBoolean.False) { CancelPopup(); EditValue = null; } };
            calendar.Size = calendar.PreferredSize;
            return calendar;
        }

        /// <summary>Once shown, the calendar has the drop-down's font (Mono's MonthCalendar sizes itself to it): the drop-down grows to at least the whole calendar.</summary>
        protected override void OnPopupShown()
        {
            if (calendar.Parent is ToolStrip strip && strip.Items.Count > 0)
                strip.Items[0].Size = new Size(Math.Max(strip.Items[0].Width, calendar.PreferredSize.Width), Math.Max(strip.Items[0].Height, calendar.PreferredSize.Height));
            base.OnPopupShown();
        }

        /// <summary>The chosen day, keeping the time of the old value.</summary>
        protected override object GetPopupValue()
        {
            var day = calendar.SelectionStart.Date;
            return EditValue is DateTime old ? day + old.TimeOfDay : day;
        }
    }

    /// <summary>Editor whose drop-down is a PopupContainerControl; the value comes from QueryResultValue.</summary>
    public class PopupContainerEdit : PopupBaseEdit
    {
        public new RepositoryItemPopupContainerEdit Properties => (RepositoryItemPopupContainerEdit)base.Properties;
        public override string EditorTypeName => "PopupContainerEdit";
        protected override bool AcceptOnOuterClose => true;
        public event QueryResultValueEventHandler QueryResultValue { add => Properties.QueryResultValue += value; remove => Properties.QueryResultValue -= value; }
        public event QueryDisplayTextEventHandler QueryDisplayText { add => Properties.QueryDisplayText += value; remove => Properties.QueryDisplayText -= value; }
        protected override Control GetPopupControl() { if (Properties.PopupControl != null) Properties.PopupControl.OwnerEdit = this; return Properties.PopupControl; }
        protected override object GetPopupValue()
        {
            var e = new QueryResultValueEventArgs { Value = EditValue };
            Properties.RaiseQueryResultValue(this, e);
            return e.Value;
        }
        public void RefreshEditValue() => UpdateDisplay();
    }

    /// <summary>Panel shown as the drop-down of a PopupContainerEdit; hidden while not dropped down.</summary>
    public class PopupContainerControl : PanelControl
    {
        public PopupContainerControl() { Visible = false; BorderStyle = BorderStyles.Simple; }
        public PopupContainerEdit OwnerEdit { get; set; }
    }

    public class MemoExEdit : PopupBaseEdit
    {
        TextBox memo;
        public new RepositoryItemMemoExEdit Properties => (RepositoryItemMemoExEdit)base.Properties;
        public override string EditorTypeName => "MemoExEdit";
        protected override Control GetPopupControl()
        {
            memo = new TextBox { Multiline = true, AcceptsReturn = Properties.AcceptsReturn, AcceptsTab = Properties.AcceptsTab, ScrollBars = Properties.ScrollBars, WordWrap = Properties.WordWrap, Text = Convert.ToString(EditValue), ReadOnly = Properties.ReadOnly, Size = new Size(Math.Max(Width, 250), 150) };
            memo.KeyDown += (s, e) => { if (e.KeyCode == Keys.Escape) CancelPopup(); else if (e.KeyCode == Keys.Enter && e.Control) ClosePopup(); };
            return memo;
        }
        protected override bool AcceptOnOuterClose => true;
        protected override object GetPopupValue() => memo.Text;
    }

    /// <summary>Colour editor: shows a swatch and the colour name; the drop-down is the colour dialog.</summary>
    public class ColorEdit : PopupBaseEdit
    {
        Color lastColor;
        public ColorEdit() { Padding = new Padding(22, 2, 2, 2); }
        public new RepositoryItemColorEdit Properties => (RepositoryItemColorEdit)base.Properties;
        public override string EditorTypeName => "ColorEdit";
        public event EventHandler ColorChanged;
        public Color Color
        {
            get => EditValue is Color c ? c : EditValue is int i ? Color.FromArgb(i) : Color.Empty;
            set => EditValue = Properties.StoreColorAsInteger ? value.ToArgb() : value;
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            if (Color != lastColor) { lastColor = Color; ColorChanged?.Invoke(this, EventArgs.Empty); }
            Invalidate();
        }

        public override void ShowPopup()
        {
            if (Properties.ReadOnly || !Enabled) return;
            var q = new CancelEventArgs();
            Properties.RaiseQueryPopUp(this, q);
            if (q.Cancel) return;
            using (var dlg = new System.Windows.Forms.ColorDialog { Color = Color, FullOpen = Properties.ColorDialogType == DevExpress.XtraEditors.Popup.ColorDialogType.Advanced, CustomColors = Properties.CustomColors.Select(c => c.R | c.G << 8 | c.B << 16).ToArray() })
            {
                Properties.RaisePopup(this);
                bool ok = dlg.ShowDialog(FindForm()) == DialogResult.OK;
                var e = new CloseUpEventArgs(ok ? dlg.Color : Color, ok);
                Properties.RaiseCloseUp(this, e);
                if (ok && e.AcceptValue) { if (this is ColorPickEdit cp) cp.AddRecentColor(dlg.Color); Color = e.Value is Color c ? c : dlg.Color; ShowText(false); }
                Properties.RaiseClosed(this);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var r = new Rectangle(4, 4, 14, ClientSize.Height - 8);
            if (!Color.IsEmpty) using (var b = new SolidBrush(Color)) e.Graphics.FillRectangle(b, r);
            e.Graphics.DrawRectangle(SystemPens.ControlDark, r);
        }
    }

    public class ColorPickEdit : ColorEdit
    {
        public new RepositoryItemColorPickEdit Properties => (RepositoryItemColorPickEdit)base.Properties;
        public override string EditorTypeName => "ColorPickEdit";
        internal void AddRecentColor(Color c) { Properties.RecentColors.Remove(c); Properties.RecentColors.Insert(0, c); }
    }

    /// <summary>Path editor over a tree of BreadCrumbNode; the drop-down lists the children of the selected node.</summary>
    public class BreadCrumbEdit : PopupBaseEdit
    {
        ListBox list;
        BreadCrumbNode selectedNode;
        public new RepositoryItemBreadCrumbEdit Properties => (RepositoryItemBreadCrumbEdit)base.Properties;
        public override string EditorTypeName => "BreadCrumbEdit";
        public event BreadCrumbPathChangedEventHandler PathChanged;

        public BreadCrumbNode SelectedNode
        {
            get => selectedNode;
            set { string old = Path; selectedNode = value; EditValue = Path; if (old != Path) PathChanged?.Invoke(this, new BreadCrumbPathChangedEventArgs(old, Path)); }
        }

        public string Path { get => selectedNode?.Path ?? ""; set => SelectedNode = FindNode(value); }

        BreadCrumbNode FindNode(string path)
        {
            var nodes = Properties.Nodes.Cast<BreadCrumbNode>();
            BreadCrumbNode found = null;
            foreach (var part in (path ?? "").Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries))
            {
                found = nodes.FirstOrDefault(n => string.Equals(n.Caption, part, StringComparison.CurrentCultureIgnoreCase));
                if (found == null) return selectedNode;
                nodes = found.ChildNodes;
            }
            return found;
        }

        protected override object ExtractParsedValue(ConvertEditValueEventArgs e) => e.Value is string s && Properties.AllowEdit ? s : EditValue;
        protected override void CommitText() { if (Properties.AllowEdit && textBox.Text != Path) Path = textBox.Text; base.CommitText(); }

        protected override Control GetPopupControl()
        {
            if (!Properties.AllowNodeDropDown) return null;
            list = new ListBox { BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle, IntegralHeight = false, Font = Font };
            if (selectedNode?.Parent != null || selectedNode != null) list.Items.Add("..");
            foreach (var n in (selectedNode?.ChildNodes ?? (System.Collections.Generic.IEnumerable<BreadCrumbNode>)Properties.Nodes)) list.Items.Add(n);
            list.Size = new Size(Width, Math.Min(Math.Max(1, list.Items.Count), 10) * list.ItemHeight + 4);
            list.MouseClick += (s, e) => { if (list.IndexFromPoint(e.Location) >= 0) ClosePopup(); };
            list.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) ClosePopup(); else if (e.KeyCode == Keys.Escape) CancelPopup(); };
            return list;
        }

        protected override object GetPopupValue()
        {
            if (list.SelectedItem is BreadCrumbNode n) SelectedNode = n;
            else if (Equals(list.SelectedItem, "..")) SelectedNode = selectedNode?.Parent;
            return Path;
        }
    }
}
