// Stand-in for DevExpress.XtraEditors non-text editors: CheckEdit, RadioGroup, PictureEdit, ProgressBarControl, TrackBarControl, ZoomTrackBarControl.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using ContentAlignment = System.Drawing.ContentAlignment;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>Check box (or radio button) whose EditValue is ValueChecked / ValueUnchecked / ValueGrayed.</summary>
    public class CheckEdit : BaseEdit
    {
        CheckState lastState;
        public CheckEdit()
        {
            SetStyle(ControlStyles.Selectable | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.SupportsTransparentBackColor, true);
            Size = new Size(75, 19);
            BeginUpdate(); EditValue = Properties.ValueUnchecked; EndUpdate();
            lastState = CheckState;
        }
        public new RepositoryItemCheckEdit Properties => (RepositoryItemCheckEdit)base.Properties;
        public override string EditorTypeName => "CheckEdit";
        public event EventHandler CheckedChanged { add => Properties.CheckedChanged += value; remove => Properties.CheckedChanged -= value; }
        public event EventHandler CheckStateChanged { add => Properties.CheckStateChanged += value; remove => Properties.CheckStateChanged -= value; }
        public bool Checked { get => CheckState == CheckState.Checked; set => CheckState = value ? CheckState.Checked : CheckState.Unchecked; }
        public CheckState CheckState { get => Properties.GetCheckState(EditValue); set => EditValue = Properties.GetValue(value); }
        public override string Text { get => Properties.Caption; set => Properties.Caption = value; }

        /// <summary>Next state on click: radio buttons only check; grayed only with AllowGrayed.</summary>
        public void Toggle()
        {
            if (Properties.ReadOnly) return;
            if (Properties.IsRadio) { Checked = true; return; }
            CheckState = CheckState == CheckState.Unchecked ? CheckState.Checked : CheckState == CheckState.Checked && Properties.AllowGrayed ? CheckState.Indeterminate : CheckState.Unchecked;
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            var st = CheckState;
            if (st == lastState) return;
            lastState = st;
            if (st == CheckState.Checked && Properties.RadioGroupIndex >= 0 && Parent != null)
                foreach (var other in Parent.Controls.OfType<CheckEdit>().Where(c => c != this && c.Properties.RadioGroupIndex == Properties.RadioGroupIndex && c.Checked)) other.Checked = false;
            Properties.RaiseCheckedChanged(this);
        }

        protected override void OnClick(EventArgs e) { Focus(); Toggle(); base.OnClick(e); }
        protected override void OnKeyDown(KeyEventArgs e) { base.OnKeyDown(e); if (e.KeyCode == Keys.Space) { Toggle(); e.Handled = true; } }
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Invalidate(); }
        protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); Invalidate(); }

        protected override void UpdateDisplay()
        {
            if (Properties.AutoWidth) Width = 20 + TextRenderer.MeasureText(Properties.Caption, Properties.Appearance.Font).Width;
            Invalidate();
        }

        /// <summary>Glyph and caption side by side, at the current height.</summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            using (var g = CreateGraphics())
                return new Size(CheckBoxRenderer.GetGlyphSize(g, CheckBoxState.UncheckedNormal).Width + 5 + TextRenderer.MeasureText(Properties.Caption, Font).Width, Height);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var app = Enabled ? Properties.Appearance : Properties.AppearanceDisabled;
            if (app.Options.UseBackColor) using (var b = new SolidBrush(app.BackColor)) e.Graphics.FillRectangle(b, ClientRectangle);
            var size = Properties.IsRadio ? RadioButtonRenderer.GetGlyphSize(e.Graphics, RadioButtonState.UncheckedNormal) : CheckBoxRenderer.GetGlyphSize(e.Graphics, CheckBoxState.UncheckedNormal);
            bool right = Properties.GlyphAlignment == HorzAlignment.Far;
            bool center = Properties.GlyphAlignment == HorzAlignment.Center;
            int gx = right ? Width - size.Width - 2 : center ? (Width - size.Width) / 2 : 2;
            var glyph = new Point(gx, (Height - size.Height) / 2);
            var st = CheckState;
            if (Properties.IsRadio)
                RadioButtonRenderer.DrawRadioButton(e.Graphics, glyph, st == CheckState.Checked ? (Enabled ? RadioButtonState.CheckedNormal : RadioButtonState.CheckedDisabled) : (Enabled ? RadioButtonState.UncheckedNormal : RadioButtonState.UncheckedDisabled));
            else
                CheckBoxRenderer.DrawCheckBox(e.Graphics, glyph, st == CheckState.Checked ? (Enabled ? CheckBoxState.CheckedNormal : CheckBoxState.CheckedDisabled)
                    : st == CheckState.Indeterminate ? (Enabled ? CheckBoxState.MixedNormal : CheckBoxState.MixedDisabled) : (Enabled ? CheckBoxState.UncheckedNormal : CheckBoxState.UncheckedDisabled));
            if (center) return;
            var tr = right ? new Rectangle(0, 0, gx - 2, Height) : new Rectangle(gx + size.Width + 3, 0, Width - gx - size.Width - 3, Height);
            var flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | (Properties.Appearance.TextOptions.WordWrap == WordWrap.Wrap ? TextFormatFlags.WordBreak : 0) | (right ? TextFormatFlags.Right : 0);
            TextRenderer.DrawText(e.Graphics, Properties.Caption, app.Options.UseFont ? app.Font : Font, tr, Enabled ? app.GetForeColor(ForeColor) : SystemColors.GrayText, flags);
            if (Focused && ShowFocusCues) ControlPaint.DrawFocusRectangle(e.Graphics, tr);
        }
    }

    /// <summary>Group of radio buttons, one per Properties.Items entry; EditValue is the chosen item's value.</summary>
    public class RadioGroup : BaseEdit
    {
        readonly List<RadioButton> buttons = new List<RadioButton>();
        bool building;
        int lastIndex = -1;
        public RadioGroup() { SetStyle(ControlStyles.SupportsTransparentBackColor, true); Size = new Size(100, 96); }
        public new RepositoryItemRadioGroup Properties => (RepositoryItemRadioGroup)base.Properties;
        public override string EditorTypeName => "RadioGroup";
        public event EventHandler SelectedIndexChanged { add => Properties.SelectedIndexChanged += value; remove => Properties.SelectedIndexChanged -= value; }
        public int SelectedIndex { get => Properties.Items.GetItemIndexByValue(EditValue); set => EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value].Value : null; }
        /// <summary>The chosen item's caption; writing it (a translation written back) leaves the value that the designer or the user chose.</summary>
        public override string Text { get => base.Text; set { } }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            int i = SelectedIndex;
            if (i != lastIndex) { lastIndex = i; Properties.RaiseSelectedIndexChanged(this); }
        }

        protected override void UpdateDisplay()
        {
            if (buttons.Count != Properties.Items.Count || buttons.Where((b, i) => b.Tag != Properties.Items[i]).Any()) Rebuild();
            building = true;
            int sel = SelectedIndex;
            for (int i = 0; i < buttons.Count; i++)
            {
                buttons[i].Checked = i == sel;
                buttons[i].Enabled = Properties.Items[i].Enabled && !Properties.ReadOnly;
                buttons[i].Text = Properties.Items[i].Description;
                ApplyAppearance(buttons[i]);
                if (!Properties.Appearance.Options.UseBackColor) buttons[i].BackColor = Color.Transparent;
            }
            building = false;
            if (Properties.Appearance.Options.UseBackColor) BackColor = Properties.Appearance.BackColor;
            PerformLayout();
        }

        void Rebuild()
        {
            foreach (var b in buttons) { Controls.Remove(b); b.Dispose(); }
            buttons.Clear();
            for (int i = 0; i < Properties.Items.Count; i++)
            {
                var item = Properties.Items[i];
                var rb = new RadioButton { Tag = item, AutoSize = Properties.ItemsLayout == RadioGroupItemsLayout.Flow, TextAlign = ContentAlignment.MiddleLeft };
                rb.CheckedChanged += (s, e) => { if (!building && rb.Checked) EditValue = item.Value; };
                ForwardEvents(rb);
                buttons.Add(rb);
                Controls.Add(rb);
            }
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            if (buttons.Count == 0) return;
            var r = new Rectangle(4, 2, Math.Max(1, Width - 8), Math.Max(1, Height - 4));
            if (Properties.ItemsLayout == RadioGroupItemsLayout.Flow)
            {
                int x = r.Left, y = r.Top;
                foreach (var b in buttons) { var s = b.PreferredSize; if (x + s.Width > r.Right && x > r.Left) { x = r.Left; y += s.Height; } b.SetBounds(x, y, s.Width, s.Height); x += s.Width + 6; }
                return;
            }
            int cols = Properties.Columns > 0 ? Properties.Columns : buttons.Count;
            int rows = (buttons.Count + cols - 1) / cols;
            int w = r.Width / cols, h = r.Height / rows;
            for (int i = 0; i < buttons.Count; i++) buttons[i].SetBounds(r.Left + (i % cols) * w, r.Top + (i / cols) * h, w, h);
        }
    }

    /// <summary>Picture editor: EditValue is an Image (PictureStoreMode.Image, or Default when the value is an Image) or its bytes.</summary>
    public class PictureEdit : BaseEdit
    {
        readonly PictureBox box = new PictureBox { Dock = DockStyle.Fill };
        public PictureEdit()
        {
            Controls.Add(box);
            ForwardEvents(box);
            box.ContextMenuStrip = new ContextMenuStrip();
            box.ContextMenuStrip.Opening += (s, e) => { e.Cancel = !Properties.ShowMenu; if (Properties.ShowMenu) FillMenu(box.ContextMenuStrip); };
            Size = new Size(100, 96);
        }
        public new RepositoryItemPictureEdit Properties => (RepositoryItemPictureEdit)base.Properties;
        public override string EditorTypeName => "PictureEdit";

        public Image Image
        {
            get => EditValue as Image ?? (EditValue is byte[] b && b.Length > 0 ? ImageFromBytes(b) : null);
            set => EditValue = value != null && (Properties.PictureStoreMode == PictureStoreMode.ByteArray || Properties.PictureStoreMode == PictureStoreMode.Default && !(EditValue is Image)) ? ToBytes(value) : value;
        }

        static Image ImageFromBytes(byte[] b) { try { return Image.FromStream(new MemoryStream(b)); } catch (ArgumentException) { return null; } }
        static byte[] ToBytes(Image img) { using (var ms = new MemoryStream()) { img.Save(ms, img.RawFormat.Guid == Guid.Empty || img.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.MemoryBmp) ? System.Drawing.Imaging.ImageFormat.Png : img.RawFormat); return ms.ToArray(); } }

        protected override void UpdateDisplay()
        {
            var img = Image;
            box.Image = img;
            var m = Properties.SizeMode;
            box.SizeMode = m == PictureSizeMode.Stretch ? PictureBoxSizeMode.StretchImage : m == PictureSizeMode.Zoom ? PictureBoxSizeMode.Zoom
                : m == PictureSizeMode.Squeeze ? (img != null && (img.Width > Width || img.Height > Height) ? PictureBoxSizeMode.Zoom : PictureBoxSizeMode.CenterImage)
                : m == PictureSizeMode.Clip ? PictureBoxSizeMode.CenterImage : PictureBoxSizeMode.StretchImage;
            box.BorderStyle = Properties.BorderStyle == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            ApplyAppearance(box);
        }

        /// <summary>Asks for an image file and loads it.</summary>
        public void LoadImage()
        {
            if (Properties.ReadOnly) return;
            using (var dlg = new OpenFileDialog { Filter = "Images|*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.ico;*.tif;*.tiff|All files|*.*" })
                if (dlg.ShowDialog(FindForm()) == DialogResult.OK) Image = ImageFromBytes(File.ReadAllBytes(dlg.FileName));
        }

        public void SaveImage()
        {
            if (Image == null) return;
            using (var dlg = new SaveFileDialog { Filter = "PNG|*.png|JPEG|*.jpg|Bitmap|*.bmp" })
                if (dlg.ShowDialog(FindForm()) == DialogResult.OK) Image.Save(dlg.FileName);
        }

        void FillMenu(ContextMenuStrip m)
        {
            Func<StringId, string> t = id => Localizer.Active.GetLocalizedString(id);
            bool ro = Properties.ReadOnly, has = Image != null;
            m.Items.Clear();
            m.Items.Add(t(StringId.PictureEditMenuCut), null, (s, e) => { Clipboard.SetImage(Image); Image = null; }).Enabled = has && !ro;
            m.Items.Add(t(StringId.PictureEditMenuCopy), null, (s, e) => Clipboard.SetImage(Image)).Enabled = has;
            m.Items.Add(t(StringId.PictureEditMenuPaste), null, (s, e) => Image = Clipboard.GetImage()).Enabled = !ro && Clipboard.ContainsImage();
            m.Items.Add(t(StringId.PictureEditMenuDelete), null, (s, e) => Image = null).Enabled = has && !ro;
            m.Items.Add(new ToolStripSeparator());
            m.Items.Add(t(StringId.PictureEditMenuLoad), null, (s, e) => LoadImage()).Enabled = !ro;
            m.Items.Add(t(StringId.PictureEditMenuSave), null, (s, e) => SaveImage()).Enabled = has;
        }
    }

    /// <summary>Progress bar drawn from Minimum to Maximum with Position as EditValue.</summary>
    public class ProgressBarControl : BaseEdit
    {
        public ProgressBarControl() { SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true); Size = new Size(100, 18); BeginUpdate(); EditValue = 0; EndUpdate(); }
        public new RepositoryItemProgressBar Properties => (RepositoryItemProgressBar)base.Properties;
        public override string EditorTypeName => "ProgressBarControl";
        // A text given as the control's Text (the Admin translates each form's texts) is no position: the minimum.
        public int Position { get => decimal.TryParse(Convert.ToString(EditValue, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out decimal p) ? (int)p : Properties.Minimum; set => EditValue = Math.Max(Properties.Minimum, Math.Min(Properties.Maximum, value)); }
        public void Increment(int value) { Position += value; Update(); }
        public void PerformStep() { Position += Properties.Step; Update(); }
        public void Reset() => Position = Properties.Minimum;
        public override string DisplayText
        {
            get
            {
                int range = Math.Max(1, Properties.Maximum - Properties.Minimum);
                object v = Properties.PercentView ? (Position - Properties.Minimum) * 100 / range + "%" : Position;
                return Properties.GetDisplayText(v);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var r = ClientRectangle;
            var app = Properties.Appearance;
            using (var bg = new SolidBrush(app.GetBackColor(SystemColors.Control))) e.Graphics.FillRectangle(bg, r);
            int range = Math.Max(1, Properties.Maximum - Properties.Minimum);
            var fill = new Rectangle(r.X + 1, r.Y + 1, (int)((r.Width - 2L) * (Position - Properties.Minimum) / range), r.Height - 2);
            if (fill.Width > 0)
            {
                Color c1 = Properties.StartColor.IsEmpty ? SystemColors.Highlight : Properties.StartColor, c2 = Properties.EndColor.IsEmpty ? c1 : Properties.EndColor;
                using (var b = new System.Drawing.Drawing2D.LinearGradientBrush(new Rectangle(r.X, r.Y, Math.Max(1, r.Width), Math.Max(1, r.Height)), c1, c2, 0f)) e.Graphics.FillRectangle(b, fill);
                if (Properties.ProgressViewStyle == ProgressViewStyle.Broken)
                    using (var p = new Pen(app.GetBackColor(SystemColors.Control), 2)) for (int x = fill.Left + 10; x < fill.Right; x += 10) e.Graphics.DrawLine(p, x, fill.Top, x, fill.Bottom);
            }
            ControlPaint.DrawBorder(e.Graphics, r, SystemColors.ControlDark, ButtonBorderStyle.Solid);
            if (Properties.ShowTitle) TextRenderer.DrawText(e.Graphics, DisplayText, app.Options.UseFont ? app.Font : Font, r, app.GetForeColor(ForeColor), TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }

    /// <summary>Track bar whose Value is the EditValue.</summary>
    public class TrackBarControl : BaseEdit
    {
        readonly TrackBar bar = new TrackBar { Dock = DockStyle.Fill };
        public TrackBarControl()
        {
            Controls.Add(bar);
            ForwardEvents(bar);
            bar.ValueChanged += (s, e) => { if (bar.Value != Value) EditValue = bar.Value; };
            Size = new Size(104, 45);
            BeginUpdate(); EditValue = 0; EndUpdate();
        }
        public new RepositoryItemTrackBar Properties => (RepositoryItemTrackBar)base.Properties;
        public override string EditorTypeName => "TrackBarControl";
        public event EventHandler ValueChanged;
        public int Value { get => EditValue == null || EditValue is DBNull ? Properties.Minimum : Convert.ToInt32(EditValue); set => EditValue = value; }
        /// <summary>The text is the value: the text it shows, set again (the Admin's translation of a form), changes nothing.</summary>
        public override string Text { get => base.Text; set => EditValue = int.TryParse(value, out int v) ? v : value; }
        protected override void OnEditValueChanged() { base.OnEditValueChanged(); ValueChanged?.Invoke(this, EventArgs.Empty); }
        protected override void UpdateDisplay()
        {
            var p = Properties;
            bar.Minimum = Math.Min(p.Minimum, p.Maximum); bar.Maximum = p.Maximum; bar.LargeChange = p.LargeChange; bar.SmallChange = p.SmallChange;
            bar.TickFrequency = p.TickFrequency; bar.TickStyle = p.TickStyle; bar.Orientation = p.Orientation; bar.AutoSize = p.AutoSize; bar.Enabled = !p.ReadOnly;
            bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, Value));
            ApplyAppearance(bar);
        }
    }

    public class ZoomTrackBarControl : TrackBarControl
    {
        public new RepositoryItemZoomTrackBar Properties => (RepositoryItemZoomTrackBar)base.Properties;
        public override string EditorTypeName => "ZoomTrackBarControl";
    }
}
