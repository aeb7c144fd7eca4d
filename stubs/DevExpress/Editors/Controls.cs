// Stand-in for DevExpress.XtraEditors plain controls: LabelControl, HyperlinkLabelControl, SimpleButton, CheckButton, PanelControl, GroupControl, SplitContainerControl, XtraScrollableControl.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    /// <summary>Text label drawn with its Appearance; sizes itself to the text unless AutoSizeMode is None.</summary>
    public class LabelControl : BaseStyleControl
    {
        LabelAutoSizeMode autoSizeMode;
        public LabelControl()
        {
            SetStyle(ControlStyles.Selectable, false);
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            BackColor = Color.Transparent;
            TabStop = false;
        }
        public LabelAutoSizeMode AutoSizeMode { get => autoSizeMode; set { autoSizeMode = value; AdjustSize(); } }
        public SimpleButtonImageOptions ImageOptions { get; } = new SimpleButtonImageOptions();
        public Image Image { get => ImageOptions.Image; set { ImageOptions.Image = value; AdjustSize(); Invalidate(); } }
        public ImageAlignToText ImageAlignToText { get; set; }
        public bool AllowHtmlString { get; set; }
        public bool UseMnemonic { get; set; } = true;
        public bool LineVisible { get; set; }
        public override string Text { get => base.Text; set { base.Text = value; AdjustSize(); Invalidate(); } }

        /// <summary>Text without html-like tags (when AllowHtmlString).</summary>
        protected string PlainText => AllowHtmlString ? Regex.Replace(Text ?? "", "<[^>]*>", "") : Text ?? "";

        protected override void OnAppearanceChanged() { base.OnAppearanceChanged(); AdjustSize(); }
        protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); AdjustSize(); }

        /// <summary>In Default mode a label anchored to both sides keeps the width they give it, as in None, and wraps its text.</summary>
        LabelAutoSizeMode SizeMode => autoSizeMode == LabelAutoSizeMode.Default && (Anchor & (AnchorStyles.Left | AnchorStyles.Right)) == (AnchorStyles.Left | AnchorStyles.Right) ? LabelAutoSizeMode.None : autoSizeMode;

        /// <summary>A label that sizes itself keeps its text's size when a layout gives it another, as DevExpress's does.</summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            base.SetBoundsCore(x, y, width, height, specified);
            if (!adjusting && (specified & BoundsSpecified.Size) != 0) { adjusting = true; AdjustSize(); adjusting = false; }
        }
        bool adjusting;

        protected void AdjustSize()
        {
            if (SizeMode == LabelAutoSizeMode.None) return;
            var font = Appearance.Options.UseFont ? Appearance.Font : Font;
            var img = Image;
            if (autoSizeMode == LabelAutoSizeMode.Vertical)
            {
                var s = TextRenderer.MeasureText(PlainText, font, new Size(Math.Max(1, Width), int.MaxValue), TextFormatFlags.WordBreak);
                Height = Math.Max(s.Height, img?.Height ?? 0);
            }
            else
            {
                var s = TextRenderer.MeasureText(PlainText.Length == 0 ? " " : PlainText, font);
                Size = new Size(s.Width + (img != null ? img.Width + 4 : 0), Math.Max(s.Height, img?.Height ?? 0));
            }
        }

        protected TextFormatFlags TextFlags
        {
            get
            {
                var to = Appearance.TextOptions;
                var f = (to.WordWrap == WordWrap.Wrap || autoSizeMode == LabelAutoSizeMode.Vertical || SizeMode != autoSizeMode ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine) | (UseMnemonic ? 0 : TextFormatFlags.NoPrefix);
                f |= to.HAlignment == HorzAlignment.Center ? TextFormatFlags.HorizontalCenter : to.HAlignment == HorzAlignment.Far ? TextFormatFlags.Right : TextFormatFlags.Left;
                f |= to.VAlignment == VertAlignment.Center ? TextFormatFlags.VerticalCenter : to.VAlignment == VertAlignment.Bottom ? TextFormatFlags.Bottom : TextFormatFlags.Top;
                if (to.Trimming != Trimming.None && to.Trimming != Trimming.Default) f |= TextFormatFlags.EndEllipsis;
                return f;
            }
        }

        protected virtual Color TextColor => Enabled ? Appearance.GetForeColor(ForeColor) : SystemColors.GrayText;
        protected virtual Font TextFont => Appearance.Options.UseFont ? Appearance.Font : Font;

        protected override void OnPaint(PaintEventArgs e)
        {
            var r = ClientRectangle;
            if (Appearance.Options.UseBackColor && Appearance.BackColor != Color.Transparent) using (var b = new SolidBrush(Appearance.BackColor)) e.Graphics.FillRectangle(b, r);
            var img = Image;
            if (img != null)
            {
                if (ImageAlignToText == ImageAlignToText.TopCenter) { e.Graphics.DrawImage(img, (r.Width - img.Width) / 2, 0); r = new Rectangle(0, img.Height, r.Width, r.Height - img.Height); }
                else { e.Graphics.DrawImage(img, 0, (r.Height - img.Height) / 2); r = new Rectangle(img.Width + 4, 0, r.Width - img.Width - 4, r.Height); }
            }
            TextRenderer.DrawText(e.Graphics, PlainText, TextFont, r, TextColor, TextFlags);
            if (LineVisible) { int w = TextRenderer.MeasureText(PlainText, TextFont).Width + 4; e.Graphics.DrawLine(SystemPens.ControlDark, w, Height / 2, Width, Height / 2); }
            if (BorderStyle != BorderStyles.Default && BorderStyle != BorderStyles.NoBorder) DrawBorder(e.Graphics, ClientRectangle);
        }
    }

    /// <summary>Label whose text (or its &lt;href&gt; part) is a link raising HyperlinkClick.</summary>
    public class HyperlinkLabelControl : LabelControl
    {
        public HyperlinkLabelControl() { Cursor = Cursors.Hand; AllowHtmlString = true; }
        public event HyperlinkClickEventHandler HyperlinkClick;
        protected override Color TextColor => Enabled ? (Appearance.Options.UseForeColor ? Appearance.ForeColor : Color.Blue) : SystemColors.GrayText;
        protected override Font TextFont => new Font(base.TextFont, base.TextFont.Style | FontStyle.Underline);
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            var m = Regex.Match(Text ?? "", "<href\\s*=\\s*\"?([^\">]*)\"?>(.*?)</href>", RegexOptions.IgnoreCase);
            HyperlinkClick?.Invoke(this, new HyperlinkClickEventArgs { Link = m.Success ? m.Groups[1].Value : PlainText, Text = m.Success ? m.Groups[2].Value : PlainText, MouseArgs = e });
        }
    }

    /// <summary>Painted push button that can be a form's accept or cancel button.</summary>
    public class BaseButton : BaseStyleControl, IButtonControl
    {
        bool pressed, hot, isDefault;
        public BaseButton()
        {
            SetStyle(ControlStyles.Selectable | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.StandardClick, true);
            Size = new Size(75, 23);
        }
        public DialogResult DialogResult { get; set; }
        public bool AllowFocus { get => GetStyle(ControlStyles.Selectable); set => SetStyle(ControlStyles.Selectable, value); }
        public void NotifyDefault(bool value) { isDefault = value; Invalidate(); }
        public void PerformClick() { if (CanSelect || Enabled) OnClick(EventArgs.Empty); }
        protected override void OnClick(EventArgs e)
        {
            var f = FindForm();
            if (f != null && DialogResult != DialogResult.None) f.DialogResult = DialogResult;
            base.OnClick(e);
        }
        protected override void OnKeyUp(KeyEventArgs e) { base.OnKeyUp(e); if (e.KeyCode == Keys.Space) PerformClick(); }
        protected override bool IsInputKey(Keys keyData) => keyData == Keys.Enter || base.IsInputKey(keyData);
        protected override void OnKeyDown(KeyEventArgs e) { base.OnKeyDown(e); if (e.KeyCode == Keys.Enter) { PerformClick(); e.Handled = true; } }
        protected override void OnMouseDown(MouseEventArgs e) { if (e.Button == MouseButtons.Left) { pressed = true; if (AllowFocus) Focus(); Invalidate(); } base.OnMouseDown(e); }
        protected override void OnMouseUp(MouseEventArgs e) { pressed = false; Invalidate(); base.OnMouseUp(e); }
        protected override void OnMouseEnter(EventArgs e) { hot = true; Invalidate(); base.OnMouseEnter(e); }
        protected override void OnMouseLeave(EventArgs e) { hot = false; Invalidate(); base.OnMouseLeave(e); }
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Invalidate(); }
        protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); Invalidate(); }
        protected override void OnEnabledChanged(EventArgs e) { base.OnEnabledChanged(e); Invalidate(); }
        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); Invalidate(); }
        protected virtual bool IsDown => pressed;
        protected virtual Image ButtonImage => null;
        protected virtual ImageLocation ButtonImageLocation => ImageLocation.Default;

        protected override void OnPaint(PaintEventArgs e)
        {
            var r = ClientRectangle;
            var state = !Enabled ? PushButtonState.Disabled : IsDown ? PushButtonState.Pressed : hot ? PushButtonState.Hot : isDefault || Focused ? PushButtonState.Default : PushButtonState.Normal;
            if (Appearance.Options.UseBackColor && Appearance.BackColor.A > 0)
            {
                using (var b = new SolidBrush(IsDown ? ControlPaint.Dark(Appearance.BackColor, 0.1f) : Appearance.BackColor)) e.Graphics.FillRectangle(b, r);
                ControlPaint.DrawBorder(e.Graphics, r, SystemColors.ControlDark, ButtonBorderStyle.Solid);
            }
            else ButtonRenderer.DrawButton(e.Graphics, r, state);
            var inner = Rectangle.Inflate(r, -4, -3);
            var img = ButtonImage;
            var loc = ButtonImageLocation;
            string text = Text ?? "";
            if (img != null)
            {
                var ir = new Rectangle(Point.Empty, img.Size);
                if (text.Length == 0 || loc == ImageLocation.MiddleCenter) ir.Location = new Point(inner.X + (inner.Width - img.Width) / 2, inner.Y + (inner.Height - img.Height) / 2);
                else if (loc == ImageLocation.TopCenter) { ir.Location = new Point(inner.X + (inner.Width - img.Width) / 2, inner.Y); inner = new Rectangle(inner.X, ir.Bottom, inner.Width, inner.Bottom - ir.Bottom); }
                else if (loc == ImageLocation.MiddleRight) { ir.Location = new Point(inner.Right - img.Width, inner.Y + (inner.Height - img.Height) / 2); inner.Width -= img.Width + 3; }
                else
                {
                    int tw = TextRenderer.MeasureText(text, Font).Width;
                    int x = loc == ImageLocation.TopLeft || loc == ImageLocation.MiddleLeft ? inner.X : inner.X + Math.Max(0, (inner.Width - img.Width - 3 - tw) / 2);
                    ir.Location = new Point(x, inner.Y + (inner.Height - img.Height) / 2); inner = new Rectangle(ir.Right + 3, inner.Y, inner.Right - ir.Right - 3, inner.Height);
                }
                if (Enabled) e.Graphics.DrawImage(img, ir); else ControlPaint.DrawImageDisabled(e.Graphics, img, ir.X, ir.Y, Color.Transparent);
            }
            if (text.Length > 0 && (img == null || loc != ImageLocation.MiddleCenter))
            {
                var to = Appearance.TextOptions;
                var flags = TextFormatFlags.VerticalCenter | (to.WordWrap == WordWrap.Wrap ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis)
                    | (to.HAlignment == HorzAlignment.Near ? TextFormatFlags.Left : to.HAlignment == HorzAlignment.Far ? TextFormatFlags.Right : TextFormatFlags.HorizontalCenter);
                TextRenderer.DrawText(e.Graphics, text, Appearance.Options.UseFont ? Appearance.Font : Font, inner, Enabled ? Appearance.GetForeColor(SystemColors.ControlText) : SystemColors.GrayText, flags);
            }
            if (Focused && ShowFocusCues && AllowFocus) ControlPaint.DrawFocusRectangle(e.Graphics, Rectangle.Inflate(r, -3, -3));
        }
    }

    public class SimpleButton : BaseButton
    {
        public SimpleButtonImageOptions ImageOptions { get; } = new SimpleButtonImageOptions();
        public SimpleButton() { ImageOptions.Changed += (s, e) => Invalidate(); }
        public Image Image { get => ImageOptions.Image; set => ImageOptions.Image = value; }
        public ImageLocation ImageLocation { get => ImageOptions.Location; set { ImageOptions.Location = value; Invalidate(); } }
        public object ImageList { get => ImageOptions.Images; set => ImageOptions.Images = value; }
        public int ImageIndex { get => ImageOptions.ImageIndex; set => ImageOptions.ImageIndex = value; }
        public BorderStyles ButtonStyle { get; set; }
        public bool AutoWidthInLayoutControl { get; set; }
        protected override Image ButtonImage => ImageOptions.GetImage();
        protected override ImageLocation ButtonImageLocation => ImageOptions.Location;
    }

    /// <summary>Button that stays down while Checked; buttons sharing a GroupIndex act like radio buttons.</summary>
    public class CheckButton : SimpleButton
    {
        bool isChecked;
        public CheckButton() { }
        public CheckButton(bool check) { isChecked = check; }
        public int GroupIndex { get; set; } = -1;
        public bool AllowAllUnchecked { get; set; }
        public event EventHandler CheckedChanged;
        public bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                if (value && GroupIndex >= 0 && Parent != null) foreach (Control c in Parent.Controls) if (c is CheckButton cb && cb != this && cb.GroupIndex == GroupIndex) cb.Checked = false;
                Invalidate();
                CheckedChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        protected override bool IsDown => isChecked || base.IsDown;
        protected override void OnClick(EventArgs e)
        {
            if (GroupIndex < 0 || !isChecked || AllowAllUnchecked) Checked = !isChecked;
            base.OnClick(e);
        }
    }

    /// <summary>Container with a border and the Appearance back colour.</summary>
    public class PanelControl : BaseStyleControl
    {
        public PanelControl() { SetStyle(ControlStyles.ContainerControl | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true); SetStyle(ControlStyles.Selectable, false); Size = new Size(200, 100); }
        public Image ContentImage { get; set; }
        public override BorderStyles BorderStyle { get => base.BorderStyle; set { base.BorderStyle = value; PerformLayout(); } }
        protected int BorderWidth => BorderStyle == BorderStyles.NoBorder ? 0 : BorderStyle == BorderStyles.Style3D ? 2 : 1;
        public override Rectangle DisplayRectangle { get { var r = ClientRectangle; r.Inflate(-BorderWidth, -BorderWidth); return new Rectangle(r.X + Padding.Left, r.Y + Padding.Top, Math.Max(0, r.Width - Padding.Horizontal), Math.Max(0, r.Height - Padding.Vertical)); } }
        protected override void OnPaint(PaintEventArgs e)
        {
            if (Appearance.Options.UseBackColor) using (var b = new SolidBrush(Appearance.BackColor)) e.Graphics.FillRectangle(b, ClientRectangle);
            if (ContentImage != null) e.Graphics.DrawImage(ContentImage, 0, 0);
            DrawBorder(e.Graphics, ClientRectangle);
            base.OnPaint(e);
        }
    }

    /// <summary>Panel with a caption bar.</summary>
    public class GroupControl : PanelControl
    {
        bool showCaption = true;
        public GroupControl() { AppearanceCaption.Changed += (s, e) => { PerformLayout(); Invalidate(); }; CaptionImageOptions.Changed += (s, e) => Invalidate(); }
        public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();
        public GroupCaptionImageOptions CaptionImageOptions { get; } = new GroupCaptionImageOptions();
        public bool ShowCaption { get => showCaption; set { showCaption = value; PerformLayout(); Invalidate(); } }
        public Locations CaptionLocation { get; set; }
        public ButtonCollection CustomHeaderButtons { get; } = new ButtonCollection();
        public event ButtonPressedEventHandler CustomButtonClick;
        public override string Text { get => base.Text; set { base.Text = value; Invalidate(); } }
        int CaptionHeight => showCaption ? (AppearanceCaption.Options.UseFont ? AppearanceCaption.Font : Font).Height + 8 : 0;
        public override Rectangle DisplayRectangle { get { var r = base.DisplayRectangle; return new Rectangle(r.X, r.Y + CaptionHeight, r.Width, Math.Max(0, r.Height - CaptionHeight)); } }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!showCaption) return;
            var cr = new Rectangle(BorderWidth, BorderWidth, Width - 2 * BorderWidth, CaptionHeight);
            using (var b = new SolidBrush(AppearanceCaption.GetBackColor(SystemColors.ControlLight))) e.Graphics.FillRectangle(b, cr);
            var tr = Rectangle.Inflate(cr, -6, 0);
            var img = CaptionImageOptions.GetImage();
            if (img != null)
            {
                int tw = TextRenderer.MeasureText(Text, Font).Width;
                int x = CaptionImageOptions.Location == GroupElementLocation.AfterText ? tr.X + tw + 4 : tr.X;
                e.Graphics.DrawImage(img, x, cr.Y + (cr.Height - img.Height) / 2);
                if (CaptionImageOptions.Location != GroupElementLocation.AfterText) tr.X += img.Width + 4;
            }
            TextRenderer.DrawText(e.Graphics, Text, AppearanceCaption.Options.UseFont ? AppearanceCaption.Font : Font, tr, AppearanceCaption.GetForeColor(ForeColor),
                TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | (AppearanceCaption.TextOptions.HAlignment == HorzAlignment.Center ? TextFormatFlags.HorizontalCenter : 0));
            e.Graphics.DrawLine(SystemPens.ControlDark, cr.Left, cr.Bottom - 1, cr.Right, cr.Bottom - 1);
        }
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (CustomButtonClick != null && e.Y < CaptionHeight && CustomHeaderButtons.Count > 0) CustomButtonClick(this, new ButtonPressedEventArgs(CustomHeaderButtons[0]));
        }
    }

    public class ButtonCollection : NotifyCollection<EditorButton> { public void AddRange(EditorButton[] buttons) => base.AddRange(buttons); }

    /// <summary>Scrollable container raising its own Scroll event.</summary>
    public class XtraScrollableControl : ScrollableControl, ISupportInitialize
    {
        public XtraScrollableControl()
        {
            AutoScroll = true;
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ContainerControl, true);
            Appearance.Changed += (s, e) => { Appearance.ApplyTo(this); Invalidate(); };
            base.Scroll += (s, e) => Scroll?.Invoke(this, new XtraScrollEventArgs(e.Type, e.OldValue, e.NewValue, e.ScrollOrientation));
        }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
        public bool AlwaysScrollActiveControlIntoView { get; set; } = true;
        public bool FireScrollEventOnMouseWheel { get; set; }
        public new event XtraScrollEventHandler Scroll;
        public void BeginInit() { }
        public void EndInit() { }
        protected override Point ScrollToControl(Control activeControl) => AlwaysScrollActiveControlIntoView ? base.ScrollToControl(activeControl) : DisplayRectangle.Location;
    }

    /// <summary>One side of a SplitContainerControl.</summary>
    public class SplitGroupPanel : XtraScrollableControl
    {
        public SplitGroupPanel() { AutoScroll = false; Dock = DockStyle.Fill; }
        public int MinSize { get; set; }
        public bool ShowCaption { get; set; }
    }

    /// <summary>Two panels with a movable splitter (a WinForms SplitContainer).</summary>
    public class SplitContainerControl : BaseStyleControl
    {
        readonly SplitContainer split = new SplitContainer { Dock = DockStyle.Fill };
        int splitterPosition = -1;
        SplitFixedPanel fixedPanel = SplitFixedPanel.Panel1;
        public SplitContainerControl()
        {
            Controls.Add(split);
            split.Panel1.Controls.Add(Panel1);
            split.Panel2.Controls.Add(Panel2);
            split.SplitterMoved += (s, e) => { splitterPosition = CurrentPosition; SplitterPositionChanged?.Invoke(this, EventArgs.Empty); SplitterMoved?.Invoke(this, EventArgs.Empty); };
            Size = new Size(200, 100);
        }
        public SplitGroupPanel Panel1 { get; } = new SplitGroupPanel { Text = "Panel1" };
        public SplitGroupPanel Panel2 { get; } = new SplitGroupPanel { Text = "Panel2" };
        public event EventHandler SplitterPositionChanged;
        public event EventHandler SplitterMoved;
        public bool Horizontal { get => split.Orientation == Orientation.Vertical; set { split.Orientation = value ? Orientation.Vertical : Orientation.Horizontal; ApplyPosition(); } }
        public SplitFixedPanel FixedPanel { get => fixedPanel; set { fixedPanel = value; split.FixedPanel = value == SplitFixedPanel.Panel1 ? System.Windows.Forms.FixedPanel.Panel1 : value == SplitFixedPanel.Panel2 ? System.Windows.Forms.FixedPanel.Panel2 : System.Windows.Forms.FixedPanel.None; ApplyPosition(); } }
        public bool IsSplitterFixed { get => split.IsSplitterFixed; set => split.IsSplitterFixed = value; }
        public SplitPanelVisibility PanelVisibility { get => split.Panel1Collapsed ? SplitPanelVisibility.Panel2 : split.Panel2Collapsed ? SplitPanelVisibility.Panel1 : SplitPanelVisibility.Both; set { split.Panel1Collapsed = value == SplitPanelVisibility.Panel2; split.Panel2Collapsed = value == SplitPanelVisibility.Panel1; } }
        public bool Collapsed { get => split.Panel1Collapsed || split.Panel2Collapsed; set { split.Panel1Collapsed = value && fixedPanel == SplitFixedPanel.Panel1; split.Panel2Collapsed = value && fixedPanel == SplitFixedPanel.Panel2; } }
        public SplitFixedPanel CollapsePanel { get; set; }
        public bool UseDisabledStatePainter { get; set; }
        public int SplitterPosition { get => CurrentPosition; set { splitterPosition = value; ApplyPosition(); } }

        /// <summary>Distance of the splitter from the fixed panel's side (from Panel2's side when Panel2 is fixed).</summary>
        int CurrentPosition => fixedPanel == SplitFixedPanel.Panel2 ? (Horizontal ? split.Width : split.Height) - split.SplitterDistance - split.SplitterWidth : split.SplitterDistance;

        void ApplyPosition()
        {
            if (splitterPosition < 0) return;
            int total = Horizontal ? split.Width : split.Height;
            int d = fixedPanel == SplitFixedPanel.Panel2 ? total - splitterPosition - split.SplitterWidth : splitterPosition;
            d = Math.Max(split.Panel1MinSize, Math.Min(total - split.Panel2MinSize - split.SplitterWidth, d));
            if (d > 0 && d != split.SplitterDistance) try { split.SplitterDistance = d; } catch (InvalidOperationException) { }
        }
        protected override void OnLayout(LayoutEventArgs e) { base.OnLayout(e); split.Panel1MinSize = Math.Max(0, Panel1.MinSize); split.Panel2MinSize = Math.Max(0, Panel2.MinSize); ApplyPosition(); }
        protected override void OnAppearanceChanged() { base.OnAppearanceChanged(); Appearance.ApplyTo(split); }
    }
}
