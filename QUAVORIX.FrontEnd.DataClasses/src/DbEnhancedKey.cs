/*
 * Record describing how a key button is drawn: colors, font, image, position, size, fill mode,
 * rounded corners, shadow, borders and skinning, together with a range of article IDs. Font
 * styling is a single integer of bit flags defined by the constants at the top. The fill mode is
 * one of the ButtonFillModes values.
 */
namespace QUAVORIX.FrontEnd.DataClasses
{
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
    using QUAVORIX.DbHelper;
    using QUAVORIX.Debug;

    public class DbEnhancedKey : DbKeyBase
    {
        /// <summary>
        /// Flags combined with bitwise OR in FontAttributes. For example, 1 | 4 = 5 means bold and
        /// underlined, and 7 means all three styles. Test a single style with (FontAttributes &amp;
        /// FontAttributeItalic) != 0.
        /// </summary>
        public const int FontAttributeBold = 1;
        public const int FontAttributeItalic = 2;
        public const int FontAttributeUnderline = 4;

        [DbField("id")]
        public int ID;
        [DbField("access_level")]
        public int AccessLevel;
        [DbField("fg_color")]
        public int FGColor;
        [DbField("bg_color")]
        public int BGColor;
        [DbField("font_name")]
        public string FontName;
        [DbField("font_size")]
        public float FontSize;
        [DbField("font_attributes")]
        public int FontAttributes;
        [DbField("bitmap_position")]
        public int BitmapPosition;
        [DbField("icon_transparent")]
        public bool IconTransparent;
        [DbField("bitmap_file")]
        public byte[] BitmapFile;
        [DbField("touch_key_text")]
        public string ConvertedKeyText;
        [DbField("from_article_id")]
        public int FromArticleID;
        [DbField("to_article_id")]
        public int ToArticleID;
        [DbField("location_x")]
        public int LocationX;
        [DbField("location_y")]
        public int LocationY;
        [DbField("width")]
        public int Width;
        [DbField("height")]
        public int Height;
        [DbField("fill_mode")]
        public ButtonFillModes FillMode;
        [DbField("corner_topleft")]
        public bool CornerTopLeft;
        [DbField("corner_bottomleft")]
        public bool CornerBottomLeft;
        [DbField("corner_topright")]
        public bool CornerTopRight;
        [DbField("corner_bottomright")]
        public bool CornerBottomRight;
        [DbField("draw_shadow")]
        public bool DrawShadow;
        [DbField("draw_borders")]
        public bool DrawBorders;
        [DbField("corner_radius")]
        public int CornerRadius;
        [DbField("bitmap_transparency")]
        public double BitmapTransparency;
        //AIO Performance
        [DbField("apply_skin")]
        public bool ApplySkin;
        /// <summary>
        /// Starts at 1 rather than 0, so a key built in code without setting a width still has a
        /// border one unit wide.
        /// </summary>
        [DbField("border_width")]
        public int BorderWidth = 1;

        /// <summary>
        /// Identifica la modalita' di riempimento
        /// del pulsante
        /// </summary>
        public enum ButtonFillModes
        {
            /// <summary>
            /// Each name has an explicit number, so adding or reordering names leaves the existing
            /// numbers unchanged.
            /// </summary>
            Linear = 0,
            Radial = 1,
            Aqua = 2,
            ImageOnly = 3,
            /// <summary>
            /// The new colored fill mode
            /// </summary>
            Flat = 4,
            /// <summary>
            /// A solid fill color
            /// </summary>
            Solid = 5
        }
    }
}
