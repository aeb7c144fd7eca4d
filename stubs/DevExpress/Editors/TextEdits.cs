// Stand-in for DevExpress.XtraEditors text editors: TextEdit, ButtonEdit, SpinEdit, TimeEdit, TimeSpanEdit, MemoEdit, HyperLinkEdit (a WinForms TextBox with side buttons).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.ViewInfo
{
    public class EditorButtonObjectCollection : List<EditorButton>
    {
        internal int width;
        public int Width => width;
    }

    public class ButtonEditViewInfo : BaseEditViewInfo
    {
        public ButtonEditViewInfo(RepositoryItem item) : base(item) { }
        public EditorButtonObjectCollection LeftButtons { get; } = new EditorButtonObjectCollection();
        public EditorButtonObjectCollection RightButtons { get; } = new EditorButtonObjectCollection();
    }
    public class PopupBaseEditViewInfo : ButtonEditViewInfo { public PopupBaseEditViewInfo(RepositoryItem item) : base(item) { } }
    public class ComboBoxViewInfo : PopupBaseEditViewInfo { public ComboBoxViewInfo(RepositoryItem item) : base(item) { } }
    public class ImageComboBoxEditViewInfo : ComboBoxViewInfo { public ImageComboBoxEditViewInfo(RepositoryItem item) : base(item) { } }
}

namespace DevExpress.XtraEditors.Drawing
{
    public class TextEditPainter : BaseEditPainter { }
    public class ButtonEditPainter : TextEditPainter { }
}

namespace DevExpress.XtraEditors
{
    /// <summary>Single-line text editor: a TextBox whose text is parsed into EditValue as the user types.</summary>
    public class TextEdit : BaseEdit
    {
        protected readonly TextBox textBox;
        bool updatingText, typing;

        public TextEdit()
        {
            textBox = new TextBox { BorderStyle = System.Windows.Forms.BorderStyle.None, Multiline = IsMultiline };
            textBox.TextChanged += (s, e) => { if (!updatingText) OnUserTextChanged(); };
            textBox.KeyPress += (s, e) => { if (!Properties.Mask.AcceptsChar(e.KeyChar)) e.Handled = true; };
            textBox.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter && Properties.ValidateOnEnterKey) DoValidate(); };
            textBox.Enter += (s, e) => ShowText(true);
            textBox.Leave += (s, e) => CommitText();
            textBox.LostFocus += (s, e) => OnLostFocus(e); // the editor loses the focus its text box had
            textBox.ContextMenuStrip = new ContextMenuStrip();
            textBox.ContextMenuStrip.Opening += (s, e) => { e.Cancel = true; ShowTextMenu(textBox.PointToClient(Cursor.Position)); };
            ForwardEvents(textBox);
            Controls.Add(textBox);
            BackColor = SystemColors.Window;
            Padding = new Padding(3, 2, 2, 2);
            Size = new Size(100, 20);
        }

        public new RepositoryItemTextEdit Properties => (RepositoryItemTextEdit)base.Properties;
        public override string EditorTypeName => "TextEdit";
        protected virtual bool IsMultiline => false;
        public TextBox MaskBox => textBox;
        public int SelectionStart { get => textBox.SelectionStart; set => textBox.SelectionStart = value; }
        public int SelectionLength { get => textBox.SelectionLength; set => textBox.SelectionLength = value; }
        public string SelectedText { get => textBox.SelectedText; set => textBox.SelectedText = value; }
        public override void SelectAll() => textBox.SelectAll();
        public void Select(int start, int length) => textBox.Select(start, length);
        public void DeselectAll() => textBox.DeselectAll();
        public void ScrollToCaret() => textBox.ScrollToCaret();
        public void Copy() => textBox.Copy();
        public void Cut() => textBox.Cut();
        public void Paste() => textBox.Paste();
        public void Undo() => textBox.Undo();
        public bool CanUndo => textBox.CanUndo;
        public override string Text { get => textBox.Text; set => textBox.Text = value ?? ""; }
        public new bool Focus() => textBox.Focus();
        public override bool Focused => textBox.Focused || base.Focused;

        /// <summary>Text typed by the user: parsed and stored as EditValue; a cancelled change puts the old text back.</summary>
        protected virtual void OnUserTextChanged()
        {
            object v = ParseText(textBox.Text);
            bool parsed = !(v is string) || !(Properties.ParseValue(textBox.Text) is string) || Properties.Mask.MaskType == Mask.MaskType.None || Properties.Mask.MaskType == Mask.MaskType.RegEx;
            if (parsed)
            {
                typing = true;
                try
                {
                    if (!SetEditValueCore(v)) { int pos = Math.Max(0, textBox.SelectionStart - 1); ShowText(true); textBox.SelectionStart = Math.Min(pos, textBox.TextLength); }
                }
                finally { typing = false; }
            }
            OnTextChanged(EventArgs.Empty);
        }

        /// <summary>Checks the typed text against the mask on leaving and shows the display form of the value.</summary>
        protected virtual void CommitText()
        {
            if (!Properties.Mask.IsMatch(textBox.Text)) { ShowText(false); return; }
            ShowText(false);
        }

        protected void ShowText(bool editing)
        {
            updatingText = true;
            try { textBox.Text = editing ? Properties.GetEditText(EditValue) : DisplayText; }
            finally { updatingText = false; }
        }

        protected override void UpdateDisplay()
        {
            var p = Properties;
            textBox.ReadOnly = p.ReadOnly || (p is RepositoryItemButtonEdit b && b.TextEditStyle != TextEditStyles.Standard);
            textBox.MaxLength = p.MaxLength > 0 ? p.MaxLength : 32767;
            textBox.PasswordChar = p.PasswordChar;
            textBox.UseSystemPasswordChar = p.UseSystemPasswordChar;
            textBox.CharacterCasing = p.CharacterCasing;
            textBox.TextAlign = p.Appearance.TextOptions.ToHorizontalAlignment();
            ApplyAppearance(textBox);
            BackColor = textBox.BackColor;
            if (!typing) ShowText(textBox.Focused);
            PerformLayout();
            Invalidate();
        }

        void ShowTextMenu(Point p)
        {
            var menu = new DXPopupMenu();
            Func<StringId, string> t = id => Localizer.Active.GetLocalizedString(id);
            menu.Items.Add(new DXMenuItem(t(StringId.TextEditMenuUndo), (s, e) => textBox.Undo()) { Enabled = textBox.CanUndo && !textBox.ReadOnly });
            menu.Items.Add(new DXMenuItem(t(StringId.TextEditMenuCut), (s, e) => textBox.Cut()) { Enabled = textBox.SelectionLength > 0 && !textBox.ReadOnly, BeginGroup = true });
            menu.Items.Add(new DXMenuItem(t(StringId.TextEditMenuCopy), (s, e) => textBox.Copy()) { Enabled = textBox.SelectionLength > 0 });
            menu.Items.Add(new DXMenuItem(t(StringId.TextEditMenuPaste), (s, e) => textBox.Paste()) { Enabled = !textBox.ReadOnly && Clipboard.ContainsText() });
            menu.Items.Add(new DXMenuItem(t(StringId.TextEditMenuDelete), (s, e) => textBox.SelectedText = "") { Enabled = textBox.SelectionLength > 0 && !textBox.ReadOnly });
            menu.Items.Add(new DXMenuItem(t(StringId.TextEditMenuSelectAll), (s, e) => textBox.SelectAll()) { BeginGroup = true });
            var args = new BeforeShowMenuEventArgs(menu, p);
            Properties.RaiseBeforeShowMenu(this, args);
            if (menu.Items.Count > 0) menu.Show(textBox, p);
        }

        /// <summary>Visible side buttons (none for a plain text editor).</summary>
        protected virtual IList<Control> SideButtons => new Control[0];

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            var r = DisplayRectangle;
            int left = r.Left, right = r.Right;
            foreach (var b in SideButtons)
            {
                var eb = (EditorButton)b.Tag;
                b.Height = ClientSize.Height - 2; b.Top = 1;
                if (eb.IsLeft) { b.Left = left - Padding.Left + 1; left += b.Width; } else { right = Math.Min(right, ClientSize.Width - 1) - b.Width; b.Left = right; }
            }
            int h = textBox.Multiline ? r.Height : textBox.PreferredHeight;
            textBox.SetBounds(left, textBox.Multiline ? r.Top : r.Top + Math.Max(0, (r.Height - h) / 2), Math.Max(0, right - left - 1), Math.Min(h, r.Height));
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (!IsMultiline && Properties.AutoHeight && !(Parent is DataGridView)) height = textBox.PreferredHeight + Padding.Vertical + 2;
            base.SetBoundsCore(x, y, width, height, specified);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Properties.BorderStyle != BorderStyles.NoBorder)
                ControlPaint.DrawBorder(e.Graphics, ClientRectangle, Properties.Appearance.Options.UseBorderColor ? Properties.Appearance.BorderColor : SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }

        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); textBox.Focus(); }
    }

    /// <summary>Text editor with buttons (EditorButton) at its sides.</summary>
    public class ButtonEdit : TextEdit
    {
        readonly List<Control> buttons = new List<Control>();
        public ButtonEdit() { }
        public new RepositoryItemButtonEdit Properties => (RepositoryItemButtonEdit)base.Properties;
        public override string EditorTypeName => "ButtonEdit";
        public event ButtonPressedEventHandler ButtonClick { add => Properties.ButtonClick += value; remove => Properties.ButtonClick -= value; }
        public event ButtonPressedEventHandler ButtonPressed { add => Properties.ButtonPressed += value; remove => Properties.ButtonPressed -= value; }
        protected override IList<Control> SideButtons => buttons;

        protected override void UpdateDisplay()
        {
            RebuildButtons();
            textBox.Visible = Properties.TextEditStyle != TextEditStyles.HideTextEditor;
            base.UpdateDisplay();
        }

        void RebuildButtons()
        {
            var wanted = Properties.Buttons.Where(b => b.Visible).ToList();
            if (buttons.Count == wanted.Count && buttons.Select(b => b.Tag).SequenceEqual(wanted) && buttons.All(b => b.Text == ((EditorButton)b.Tag).GetDisplayCaption() && b.Enabled == ((EditorButton)b.Tag).Enabled)) return;
            foreach (var b in buttons) { Controls.Remove(b); b.Dispose(); }
            buttons.Clear();
            foreach (var eb in wanted)
            {
                var img = eb.ImageOptions.GetImage();
                var b = new SideButton(eb, img, IsSpin && (eb.Kind == ButtonPredefines.Combo || eb.Kind == ButtonPredefines.SpinUp));
                b.Width = eb.Width > 0 ? eb.Width : Math.Max(18, img != null ? img.Width + 4 : TextRenderer.MeasureText(b.Text, Font).Width + 6);
                if (!string.IsNullOrEmpty(eb.ToolTip)) ToolTipController.DefaultController.SetToolTip(b, eb.ToolTip);
                b.Click += (s, e) => PerformButtonClick(eb);
                buttons.Add(b);
                Controls.Add(b);
            }
        }

        protected virtual bool IsSpin => false;

        /// <summary>A side button: flat background with the button's image, caption or arrow.</summary>
        sealed class SideButton : Control
        {
            readonly EditorButton button; readonly Image image; readonly bool spin; bool pressed;
            public SideButton(EditorButton button, Image image, bool spin)
            {
                this.button = button; this.image = image; this.spin = spin; Tag = button; Enabled = button.Enabled; TabStop = false;
                Text = image != null && button.Kind == ButtonPredefines.Glyph ? "" : button.GetDisplayCaption();
                SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
                SetStyle(ControlStyles.Selectable, false);
            }
            protected override void OnMouseDown(MouseEventArgs e) { pressed = true; Invalidate(); base.OnMouseDown(e); }
            protected override void OnMouseUp(MouseEventArgs e) { pressed = false; Invalidate(); base.OnMouseUp(e); }
            protected override void OnPaint(PaintEventArgs e)
            {
                var g = e.Graphics; var r = ClientRectangle;
                g.FillRectangle(pressed ? SystemBrushes.ControlDark : SystemBrushes.Control, r);
                Color fore = Enabled ? SystemColors.ControlText : SystemColors.GrayText;
                Point c = new Point(r.Width / 2, r.Height / 2);
                Action<int, bool> tri = (cy, up) => { using (var br = new SolidBrush(fore)) g.FillPolygon(br, up ? new[] { new Point(c.X - 4, cy + 2), new Point(c.X + 4, cy + 2), new Point(c.X, cy - 2) } : new[] { new Point(c.X - 4, cy - 2), new Point(c.X + 4, cy - 2), new Point(c.X, cy + 2) }); };
                if (spin) { tri(r.Height / 4, true); tri(r.Height * 3 / 4, false); return; }
                switch (button.Kind)
                {
                    case ButtonPredefines.Combo: case ButtonPredefines.DropDown: case ButtonPredefines.Down: case ButtonPredefines.SpinDown: tri(c.Y, false); return;
                    case ButtonPredefines.Up: case ButtonPredefines.SpinUp: tri(c.Y, true); return;
                }
                if (image != null) g.DrawImage(image, (r.Width - image.Width) / 2, (r.Height - image.Height) / 2, image.Width, image.Height);
                if (Text.Length > 0) TextRenderer.DrawText(g, Text, Parent?.Font ?? Font, r, fore, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
            }
        }

        /// <summary>Raises ButtonPressed and ButtonClick for a button, as a mouse click does.</summary>
        public void PerformClick(EditorButton button) => PerformButtonClick(button);

        protected virtual void PerformButtonClick(EditorButton button)
        {
            if (!button.Enabled) return;
            var e = new ButtonPressedEventArgs(button);
            Properties.RaiseButtonPressed(this, e);
            Properties.RaiseButtonClick(this, e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            var b = Properties.Buttons.FirstOrDefault(x => x.Visible && x.Shortcut != null && x.Shortcut.IsExist && x.Shortcut.Key == e.KeyData);
            if (b != null) { PerformButtonClick(b); e.Handled = true; }
        }

        public override BaseEditViewInfo GetViewInfo()
        {
            var vi = CreateViewInfo();
            vi.Bounds = ClientRectangle; vi.EditValue = EditValue; vi.DisplayText = DisplayText;
            foreach (var b in buttons) { var eb = (EditorButton)b.Tag; var list = eb.IsLeft ? vi.LeftButtons : vi.RightButtons; list.Add(eb); list.width += b.Width; }
            return vi;
        }
        protected virtual ButtonEditViewInfo CreateViewInfo() => new ButtonEditViewInfo(Properties);
    }

    /// <summary>Editor whose up/down keys, mouse wheel and spin button step the value.</summary>
    public abstract class BaseSpinEdit : ButtonEdit
    {
        protected BaseSpinEdit() { textBox.KeyDown += (s, e) => { if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down) { Spin(e.KeyCode == Keys.Up); e.Handled = true; } }; textBox.MouseWheel += (s, e) => { if (textBox.Focused) Spin(e.Delta > 0); }; }
        protected abstract void Spin(bool up);
        protected override bool IsSpin => true;
        protected override void PerformButtonClick(EditorButton button)
        {
            if (button.Kind == ButtonPredefines.Combo || button.Kind == ButtonPredefines.SpinUp || button.Kind == ButtonPredefines.SpinDown)
            {
                if (Properties.ReadOnly) return;
                bool up = button.Kind == ButtonPredefines.SpinUp || (button.Kind == ButtonPredefines.Combo && PointToClient(Cursor.Position).Y < Height / 2);
                Spin(up);
            }
            base.PerformButtonClick(button);
        }
    }

    public class SpinEdit : BaseSpinEdit
    {
        public new RepositoryItemSpinEdit Properties => (RepositoryItemSpinEdit)base.Properties;
        public override string EditorTypeName => "SpinEdit";
        public decimal Value { get => EditValue == null || EditValue is DBNull ? 0m : Convert.ToDecimal(EditValue); set => EditValue = Properties.Fit(value); }
        public event EventHandler ValueChanged { add => Properties.EditValueChanged += value; remove => Properties.EditValueChanged -= value; }
        protected override void Spin(bool up) => Value = Properties.Fit(Value + (up ? Properties.Increment : -Properties.Increment));
    }

    public class TimeEdit : BaseSpinEdit
    {
        public new RepositoryItemTimeEdit Properties => (RepositoryItemTimeEdit)base.Properties;
        public override string EditorTypeName => "TimeEdit";
        public DateTime Time { get => EditValue is DateTime d ? d : DateTime.MinValue; set => EditValue = value; }
        protected override void Spin(bool up)
        {
            string f = Properties.Mask.DateFormat;
            var step = f.Contains("s") ? TimeSpan.FromSeconds(1) : f.Contains("m") || f == "T" || f == "t" ? TimeSpan.FromMinutes(1) : TimeSpan.FromHours(1);
            Time = Time + (up ? step : step.Negate());
        }
    }

    public class TimeSpanEdit : TimeEdit
    {
        public new RepositoryItemTimeSpanEdit Properties => (RepositoryItemTimeSpanEdit)base.Properties;
        public override string EditorTypeName => "TimeSpanEdit";
        public TimeSpan TimeSpan { get => EditValue is TimeSpan t ? t : TimeSpan.Zero; set => EditValue = value; }
        protected override void Spin(bool up) => TimeSpan = TimeSpan + TimeSpan.FromMinutes(up ? 1 : -1);
    }

    /// <summary>Multi-line text editor.</summary>
    public class MemoEdit : TextEdit
    {
        public MemoEdit() { textBox.Multiline = true; Size = new Size(100, 96); }
        public new RepositoryItemMemoEdit Properties => (RepositoryItemMemoEdit)base.Properties;
        public override string EditorTypeName => "MemoEdit";
        protected override bool IsMultiline => true;
        // Null lines empty the memo, as in Windows Forms (Mono's TextBox throws on them).
        public string[] Lines { get => textBox.Lines; set => textBox.Lines = value ?? new string[0]; }
        protected override void UpdateDisplay()
        {
            textBox.ScrollBars = Properties.ScrollBars;
            textBox.WordWrap = Properties.WordWrap;
            textBox.AcceptsReturn = Properties.AcceptsReturn;
            textBox.AcceptsTab = Properties.AcceptsTab;
            base.UpdateDisplay();
        }
    }

    /// <summary>Text editor whose value is a link that opens on click.</summary>
    public class HyperLinkEdit : ButtonEdit
    {
        public HyperLinkEdit() { textBox.Font = new Font(textBox.Font, FontStyle.Underline); textBox.ForeColor = Color.Blue; textBox.Cursor = Cursors.Hand; textBox.Click += (s, e) => ShowBrowser(); }
        public new RepositoryItemHyperLinkEdit Properties => (RepositoryItemHyperLinkEdit)base.Properties;
        public override string EditorTypeName => "HyperLinkEdit";
        public event OpenLinkEventHandler OpenLink { add => Properties.OpenLink += value; remove => Properties.OpenLink -= value; }
        public void ShowBrowser()
        {
            var e = new OpenLinkEventArgs(EditValue);
            Properties.RaiseOpenLink(this, e);
            if (!e.Handled && e.EditValue != null) try { System.Diagnostics.Process.Start(Convert.ToString(e.EditValue)); } catch (Exception) { }
        }
    }
}
