// Stand-in for DevExpress.XtraEditors.DXErrorProvider, XtraEditors.Behaviors (magnifier) and XtraEditors.ColorPick.Picker (colour picker form).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Behaviors;

namespace DevExpress.XtraEditors.DXErrorProvider
{
    /// <summary>A validation condition; the base rule has none and accepts every value.</summary>
    public class ValidationRule
    {
        public string ErrorText { get; set; } = "";
        public ErrorType ErrorType { get; set; } = ErrorType.Default;
        public virtual bool Validate(Control control, object value) => true;
    }

    /// <summary>Shows an error icon with text beside a control.</summary>
    public class DXErrorProvider : Component
    {
        readonly ErrorProvider provider = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };
        public DXErrorProvider() { }
        public DXErrorProvider(IContainer container) { container?.Add(this); }
        public ContainerControl ContainerControl { get => provider.ContainerControl; set => provider.ContainerControl = value; }
        public void SetError(Control control, string text) => provider.SetError(control, text ?? "");
        public void SetError(Control control, string text, ErrorType type) => SetError(control, text);
        public string GetError(Control control) => provider.GetError(control);
        public void ClearErrors() => provider.Clear();
        protected override void Dispose(bool disposing) { if (disposing) provider.Dispose(); base.Dispose(disposing); }
    }

    /// <summary>Checks controls against their rules and marks the failing ones.</summary>
    public class DXValidationProvider : Component
    {
        readonly System.Collections.Generic.Dictionary<Control, ValidationRule> rules = new System.Collections.Generic.Dictionary<Control, ValidationRule>();
        readonly ErrorProvider provider = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };
        public DXValidationProvider() { }
        public DXValidationProvider(IContainer container) { container?.Add(this); }
        public void SetValidationRule(Control control, ValidationRule rule) { if (rule == null) rules.Remove(control); else rules[control] = rule; }
        public ValidationRule GetValidationRule(Control control) => rules.TryGetValue(control, out var r) ? r : null;
        public bool Validate() { bool ok = true; foreach (var c in rules.Keys) ok &= Validate(c); return ok; }
        public bool Validate(Control control)
        {
            if (!rules.TryGetValue(control, out var rule)) return true;
            bool ok = rule.Validate(control, control is BaseEdit be ? be.EditValue : control.Text);
            provider.SetError(control, ok ? "" : rule.ErrorText);
            return ok;
        }
    }
}

namespace DevExpress.XtraEditors.Behaviors
{
    /// <summary>Source kind of a magnifier (colour pick from the screen) for colour editors.</summary>
    public class MagnifierBehaviorSourceForColorEdit { }

    /// <summary>Eyedropper: a button on the colour editor that takes the screen colour under the cursor on the next click.</summary>
    public class MagnifierBehavior : Behavior
    {
        public float Zoom { get; private set; }
        public ColorFormat ColorFormat { get; private set; }
        public ImageOptions ButtonImageOptions { get; private set; }

        public static Behavior Create(Type sourceType, ImageOptions imageOptions, float zoom, bool showColorBox, bool closeOnClick, ColorFormat colorFormat, bool showGrid)
            => new MagnifierBehavior { Zoom = zoom, ColorFormat = colorFormat, ButtonImageOptions = imageOptions };

        public override void Attach(object target)
        {
            base.Attach(target);
            if (!(target is ColorEdit edit)) return;
            var button = new Controls.EditorButton(Controls.ButtonPredefines.Glyph) { Caption = "\u2316", ToolTip = "Pick a colour from the screen" };
            if (ButtonImageOptions?.Image != null) button.ImageOptions.Image = ButtonImageOptions.Image;
            edit.Properties.Buttons.Add(button);
            edit.ButtonClick += (s, e) => { if (e.Button == button) PickScreenColor(edit); };
        }

        static void PickScreenColor(ColorEdit edit)
        {
            var form = edit.FindForm();
            if (form == null) return;
            form.Capture = true;
            form.Cursor = Cursors.Cross;
            MouseEventHandler handler = null;
            handler = (s, e) =>
            {
                form.MouseDown -= handler; form.Capture = false; form.Cursor = Cursors.Default;
                using (var bmp = new Bitmap(1, 1)) using (var g = Graphics.FromImage(bmp)) { g.CopyFromScreen(Cursor.Position, Point.Empty, new Size(1, 1)); edit.Color = bmp.GetPixel(0, 0); }
            };
            form.MouseDown += handler;
        }
    }
}

namespace DevExpress.XtraEditors.ColorPick.Picker
{
    /// <summary>Colour picker dialog: the WinForms colour dialog with a sample label.</summary>
    public class FrmColorPicker : XtraForm
    {
        public FrmColorPicker(object owner) { }
        public Color SelectedColor { get; set; }
        public Label SampleLabel { get; } = new Label { Text = "Sample" };
        public new DialogResult ShowDialog() => ShowDialog(null);
        public new DialogResult ShowDialog(IWin32Window owner)
        {
            using (var dlg = new ColorDialog { Color = SelectedColor, FullOpen = true, AnyColor = true })
            {
                var r = owner == null ? dlg.ShowDialog() : dlg.ShowDialog(owner);
                if (r == DialogResult.OK) SelectedColor = dlg.Color;
                DialogResult = r;
                return r;
            }
        }
    }

    /// <summary>Page of the colour picker with the RGB fields (here only a container).</summary>
    public class RGBModelUserControl : UserControl { }

    /// <summary>Page of the colour picker with the HSV fields (here only a container).</summary>
    public class HSVModelUserControl : UserControl { }
}
