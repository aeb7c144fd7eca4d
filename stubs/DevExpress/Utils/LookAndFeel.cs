// Stand-in for DevExpress.LookAndFeel (UserLookAndFeel), DevExpress.Skins (skin elements and painter) and DevExpress.Accessibility.
using System;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Drawing;

namespace DevExpress.LookAndFeel
{
    /// <summary>Style and skin name of a control, falling back to Default while UseDefaultLookAndFeel is set.</summary>
    public class UserLookAndFeel
    {
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel(null);
        readonly object owner;
        string skinName = "DevExpress Style";
        LookAndFeelStyle style = LookAndFeelStyle.Skin;
        public UserLookAndFeel(object owner) { this.owner = owner; }
        public event EventHandler StyleChanged;
        public bool UseDefaultLookAndFeel { get; set; } = true;
        public bool UseWindowsXPTheme { get; set; }
        public UserLookAndFeel ParentLookAndFeel { get; set; }
        public UserLookAndFeel ActiveLookAndFeel => UseDefaultLookAndFeel && this != Default ? (ParentLookAndFeel ?? Default).ActiveLookAndFeel : this;
        public string SkinName { get => skinName; set { skinName = value; OnChanged(); } }
        public LookAndFeelStyle Style { get => style; set { style = value; UseDefaultLookAndFeel = false; OnChanged(); } }
        public string ActiveSkinName => ActiveLookAndFeel.skinName;
        public LookAndFeelStyle ActiveStyle => ActiveLookAndFeel.style;
        public void SetSkinStyle(string name) { skinName = name; style = LookAndFeelStyle.Skin; UseDefaultLookAndFeel = false; OnChanged(); }
        public void SetStyle(LookAndFeelStyle style, bool useWindowsXPTheme, bool useDefaultLookAndFeel)
        { this.style = style; UseWindowsXPTheme = useWindowsXPTheme; UseDefaultLookAndFeel = useDefaultLookAndFeel; OnChanged(); }
        public void SetFlatStyle() => SetStyle(LookAndFeelStyle.Flat, false, false);
        public void SetUltraFlatStyle() => SetStyle(LookAndFeelStyle.UltraFlat, false, false);
        public void SetDefaultStyle() => SetStyle(LookAndFeelStyle.Skin, false, true);
        public void Assign(UserLookAndFeel source) { skinName = source.skinName; style = source.style; UseDefaultLookAndFeel = source.UseDefaultLookAndFeel; OnChanged(); }
        void OnChanged() => StyleChanged?.Invoke(this, EventArgs.Empty);
    }

    public class DefaultLookAndFeel : Component
    {
        public DefaultLookAndFeel() { }
        public DefaultLookAndFeel(IContainer container) { container?.Add(this); }
        public UserLookAndFeel LookAndFeel => UserLookAndFeel.Default;
    }
}

namespace DevExpress.Skins
{
    public class SkinElement
    {
        public SkinElement(string name, Color color) { ElementName = name; Color = color; }
        public string ElementName { get; }
        public Color Color { get; set; }
    }

    public class Skin
    {
        readonly System.Collections.Generic.Dictionary<string, SkinElement> elements = new System.Collections.Generic.Dictionary<string, SkinElement>();
        public SkinElement this[string name] { get => elements.TryGetValue(name, out var e) ? e : null; set => elements[name] = value; }
    }

    public static class CommonSkins
    {
        public const string SkinHighlightedItem = "HighlightedItem";
        static readonly Skin common = new Skin { [SkinHighlightedItem] = new SkinElement(SkinHighlightedItem, SystemColors.Highlight) };
        public static Skin GetSkin(object lookAndFeel) => common;
    }

    public class SkinElementInfo : ObjectInfoArgs
    {
        public SkinElementInfo(SkinElement element, Rectangle bounds) : base(bounds) { Element = element; }
        public SkinElement Element { get; }
        public int ImageIndex { get; set; }
    }

    /// <summary>Fills the element's bounds with its colour.</summary>
    public class SkinElementPainter : ObjectPainter
    {
        public static readonly SkinElementPainter Default = new SkinElementPainter();
        public override void DrawObject(ObjectInfoArgs e)
        {
            var info = e as SkinElementInfo;
            Color c = info?.Element?.Color ?? SystemColors.Highlight;
            e.Cache.FillRectangle(info != null && info.ImageIndex == 0 ? Color.FromArgb(96, c) : c, e.Bounds);
        }
    }
}

namespace DevExpress.Accessibility
{
    /// <summary>Accessibility object of an editor, named in editor registrations.</summary>
    public class BaseEditAccessible : System.Windows.Forms.AccessibleObject { }
    public class PopupEditAccessible : BaseEditAccessible { }
}
