/*
 * Describes one on-screen button as a row. It takes the function, data, article and text fields of
 * DbKeyBase and adds the key's own ID and access level, its placement and size, colors, font,
 * bitmap, border and corner settings. Every stored member carries a DbField column name. FillMode
 * is kept as a ButtonFillModes value under fill_mode, and the font constants give meaning to the
 * bit mask held in the int FontAttributes.
 */
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [SerializationMap("DbEnhancedKey-71451f02-6bae-4064-a56d-30cbaccc3ba7")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbEnhancedKey")]
    public class DbEnhancedKey : DbKeyBase
    {
        [DbField("id")]
        public int ID;
        [DbField("access_level")]
        public int AccessLevel;
        [SerializationMap("DbEnhancedKey+ButtonFillModes-f3fd7a97-67f7-4dee-9229-4d2c965ab8d7")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbEnhancedKey+ButtonFillModes")]
        public enum ButtonFillModes
        {
            Linear = 0,
            Radial = 1,
            Aqua = 2,
            ImageOnly = 3,
            Flat = 4,
            Solid = 5,
        }
        [DbField("fg_color")]
        public int FGColor;
        [DbField("bg_color")]
        public int BGColor;
        [DbField("border_color")]
        public int BorderColor;
        [DbField("font_name")]
        public string FontName;
        [DbField("font_size")]
        public float FontSize;
        /// <summary>
        /// Bit values for FontAttributes, combined with a bitwise OR: bold and underline together
        /// store 0x1 | 0x4 = 5, and a test such as (FontAttributes &amp; FontAttributeItalic) != 0
        /// reads a single bit.
        /// </summary>
        public const int FontAttributeBold = 0x1;
        public const int FontAttributeItalic = 0x2;
        public const int FontAttributeUnderline = 0x4;
        [DbField("font_attributes")]
        public int FontAttributes;
        [DbField("bitmap_position")]
        public int BitmapPosition;
        [DbField("icon_transparent")]
        public bool IconTransparent;
        [DbField("bitmap_file")]
        public byte[] BitmapFile;
        /// <summary>
        /// Stored in touch_key_text, apart from the KeyText that DbKeyBase maps to key_text, so the
        /// two texts can differ on the same button.
        /// </summary>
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
        /// <summary>
        /// Starts at 1 rather than 0, so a key built in code has a border width of one until
        /// another value is assigned.
        /// </summary>
        [DbField("border_width")]
        public int BorderWidth = 1;
        [DbField("left_border")]
        public bool LeftBorder;
        [DbField("top_border")]
        public bool TopBorder;
        [DbField("right_border")]
        public bool RightBorder;
        [DbField("bottom_border")]
        public bool BottomBorder;
        [DbField("corner_radius")]
        public int CornerRadius;

        [DbField("bitmap_transparency")]
        public double BitmapTransparency;

        [DbField("bitmap_sizemode")]
        public SizeMode BitmapSizemode;

        [DbField("text_area")]
        public byte TextArea;

        [DbField("apply_skin")]
        public bool ApplySkin;
    }
}
