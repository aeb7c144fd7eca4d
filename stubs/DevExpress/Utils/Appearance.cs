// Stand-in for DevExpress.Utils appearance types (AppearanceObject, TextOptions, AppearanceOptions, FormatInfo).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
        public VertAlignment VAlignment { get; set; }
        public WordWrap WordWrap { get; set; }
        public Trimming Trimming { get; set; }
        public HKeyPrefix HotkeyPrefix { get; set; }

        public void Assign(TextOptions o) { HAlignment = o.HAlignment; VAlignment = o.VAlignment; WordWrap = o.WordWrap; Trimming = o.Trimming; HotkeyPrefix = o.HotkeyPrefix; }

        /// <summary>A StringFormat that draws text the way these options say.</summary>
        public StringFormat GetStringFormat(HorzAlignment defaultH = HorzAlignment.Near)
        {
            var sf = new StringFormat();
            var h = HAlignment == HorzAlignment.Default ? defaultH : HAlignment;
            sf.Alignment = h == HorzAlignment.Center ? StringAlignment.Center : h == HorzAlignment.Far ? StringAlignment.Far : StringAlignment.Near;
            sf.LineAlignment = VAlignment == VertAlignment.Top ? StringAlignment.Near : VAlignment == VertAlignment.Bottom ? StringAlignment.Far : StringAlignment.Center;
            if (WordWrap == WordWrap.NoWrap) sf.FormatFlags |= StringFormatFlags.NoWrap;
            sf.Trimming = Trimming == Trimming.None ? StringTrimming.None : Trimming == Trimming.Word ? StringTrimming.Word : Trimming == Trimming.EllipsisWord ? StringTrimming.EllipsisWord
                : Trimming == Trimming.EllipsisPath ? StringTrimming.EllipsisPath : Trimming == Trimming.Character ? StringTrimming.Character : StringTrimming.EllipsisCharacter;
            sf.HotkeyPrefix = HotkeyPrefix == HKeyPrefix.Show ? System.Drawing.Text.HotkeyPrefix.Show : System.Drawing.Text.HotkeyPrefix.None;
            return sf;
        }

        /// <summary>The ContentAlignment matching the horizontal and vertical alignment.</summary>
        public ContentAlignment ToContentAlignment(HorzAlignment defaultH = HorzAlignment.Near)
        {
            var h = HAlignment == HorzAlignment.Default ? defaultH : HAlignment;
            int col = h == HorzAlignment.Center ? 1 : h == HorzAlignment.Far ? 2 : 0;
            int row = VAlignment == VertAlignment.Top ? 0 : VAlignment == VertAlignment.Bottom ? 2 : 1;
            return (ContentAlignment)(1 << (row * 4 + col));
        }

        public HorizontalAlignment ToHorizontalAlignment(HorzAlignment defaultH = HorzAlignment.Near)
        {
            var h = HAlignment == HorzAlignment.Default ? defaultH : HAlignment;
            return h == HorzAlignment.Center ? HorizontalAlignment.Center : h == HorzAlignment.Far ? HorizontalAlignment.Right : HorizontalAlignment.Left;
        }
    }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseTextOptions { get; set; }
        public bool UseBorderColor { get; set; }
        public bool UseImage { get; set; }
        public void Assign(AppearanceOptions o) { UseBackColor = o.UseBackColor; UseForeColor = o.UseForeColor; UseFont = o.UseFont; UseTextOptions = o.UseTextOptions; UseBorderColor = o.UseBorderColor; UseImage = o.UseImage; }
    }

    /// <summary>Colours, font and text layout of a visual element; setting a value switches its Use flag on.</summary>
    public class AppearanceObject : ICloneable
    {
        Color backColor, backColor2, foreColor, borderColor;
        Font font;
        Image image;
        public AppearanceObject() { }
        public AppearanceObject(AppearanceObject source) { if (source != null) Assign(source); }

        public event EventHandler Changed;
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();
        public System.Drawing.Drawing2D.LinearGradientMode GradientMode { get; set; }

        public Color BackColor { get => backColor; set { backColor = value; Options.UseBackColor = !value.IsEmpty; OnChanged(); } }
        public Color BackColor2 { get => backColor2; set { backColor2 = value; OnChanged(); } }
        public Color ForeColor { get => foreColor; set { foreColor = value; Options.UseForeColor = !value.IsEmpty; OnChanged(); } }
        public Color BorderColor { get => borderColor; set { borderColor = value; Options.UseBorderColor = !value.IsEmpty; OnChanged(); } }
        public Font Font { get => font ?? Control.DefaultFont; set { font = value; Options.UseFont = value != null; OnChanged(); } }
        FontStyle fontStyleDelta;
        /// <summary>Styles added to the font (bold, italic ...) on top of Font.</summary>
        public FontStyle FontStyleDelta { get => fontStyleDelta; set { fontStyleDelta = value; Options.UseFont = true; OnChanged(); } }
        public Image Image { get => image; set { image = value; Options.UseImage = value != null; OnChanged(); } }

        public Font GetFont() => fontStyleDelta == FontStyle.Regular ? Font : new Font(Font, Font.Style | fontStyleDelta);
        public Color GetBackColor(Color fallback) => Options.UseBackColor && !backColor.IsEmpty ? backColor : fallback;
        public Color GetForeColor(Color fallback) => Options.UseForeColor && !foreColor.IsEmpty ? foreColor : fallback;
        public StringFormat GetStringFormat() => TextOptions.GetStringFormat();

        protected void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);

        public virtual void Assign(AppearanceObject source)
        {
            backColor = source.backColor; backColor2 = source.backColor2; foreColor = source.foreColor; borderColor = source.borderColor;
            font = source.font; image = source.image; fontStyleDelta = source.fontStyleDelta; GradientMode = source.GradientMode;
            Options.Assign(source.Options); TextOptions.Assign(source.TextOptions); OnChanged();
        }

        public virtual void Reset()
        {
            backColor = backColor2 = foreColor = borderColor = Color.Empty; font = null; image = null; fontStyleDelta = FontStyle.Regular;
            Options.Assign(new AppearanceOptions()); TextOptions.Assign(new TextOptions()); OnChanged();
        }

        public object Clone() => new AppearanceObject(this);

        /// <summary>Puts the used colours and font onto a WinForms control.</summary>
        public void ApplyTo(Control c)
        {
            if (Options.UseBackColor && !backColor.IsEmpty)
                try { c.BackColor = backColor; } catch (ArgumentException) { c.BackColor = Color.FromArgb(255, backColor); }
            if (Options.UseForeColor && !foreColor.IsEmpty) c.ForeColor = foreColor;
            if (Options.UseFont && (font != null || fontStyleDelta != FontStyle.Regular)) c.Font = font != null ? GetFont() : new Font(c.Font, c.Font.Style | fontStyleDelta);
        }

        public void DrawString(Graphics g, string text, Rectangle bounds, Color defaultFore)
        {
            using (var sf = GetStringFormat())
            using (var b = new SolidBrush(GetForeColor(defaultFore)))
                g.DrawString(text ?? "", Font, b, bounds, sf);
        }
    }

    public class SerializableAppearanceObject : AppearanceObject
    {
        public SerializableAppearanceObject() { }
        public SerializableAppearanceObject(AppearanceObject source) : base(source) { }
    }

    public class AppearanceDefault
    {
        public AppearanceDefault(Color foreColor, Color backColor) { ForeColor = foreColor; BackColor = backColor; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
    }

    /// <summary>How a value is turned into text: numeric or date format string, or none.</summary>
    public class FormatInfo
    {
        public event EventHandler Changed;
        FormatType formatType;
        string formatString = "";
        public FormatType FormatType { get => formatType; set { formatType = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public string FormatString { get => formatString; set { formatString = value ?? ""; Changed?.Invoke(this, EventArgs.Empty); } }
        public IFormatProvider Format { get; set; }
        public bool IsEmpty => FormatType == FormatType.None && string.IsNullOrEmpty(FormatString);

        public void Assign(FormatInfo info) { formatType = info.formatType; formatString = info.formatString; Format = info.Format; }

        public virtual string GetDisplayText(object val)
        {
            if (val == null || val is DBNull) return "";
            if (Format is ICustomFormatter cf) return cf.Format(FormatString, val, Format);
            if (string.IsNullOrEmpty(FormatString) || FormatType == FormatType.None) return Convert.ToString(val);
            string fs = FormatString.Contains("{") ? FormatString : "{0:" + FormatString + "}";
            try { return string.Format(Format, fs, val); } catch (FormatException) { return Convert.ToString(val); }
        }
    }
}
