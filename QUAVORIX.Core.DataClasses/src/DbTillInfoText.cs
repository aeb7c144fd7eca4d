/*
 * Stores one text panel on a till layout. The panel has body text with its font and colors, an
 * optional title with its own font, colors and position, a bitmap, a border style and a bounding
 * box. Font style is packed into integers using the three constants, and both enums are stored as
 * their numbers. Per-language text is held in Translations, which has no column binding and is not
 * part of the stored row.
 */
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Translation;


namespace QUAVORIX.Core.DataClasses
{
    [SerializationMap("DbTillInfoText-984a6f59-b333-4f61-a4f2-67620f521a35")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbTillInfoText")]
    public class DbTillInfoText : LocalDBClassBase
    {
        /// <summary>
        /// Each constant is a distinct bit, so styles combine by OR: bold plus underline is 1 | 4 =
        /// 5, and 0 has no style bit set.
        /// </summary>
        public const int FontAttributeBold      = 1;
        public const int FontAttributeItalic    = 2;
        public const int FontAttributeUnderline = 4;

        [DbField("id")]                                                  public int                ID;
        [DbField("function_num")]                                        public int                FunctionNum;
        [DbField("data_id")]                                             public int                DataID;
        /// <summary>
        /// Unlike the nullable colors of other till records, these color columns are plain int, so
        /// every row holds a value.
        /// </summary>
        [DbField("fg_color")]                                            public int                FGColor;
        [DbField("bg_color")]                                            public int                BGColor;
        [DbField("border_color")]                                        public int                BorderColor;
        [DbField("font_name")]                                           public string             FontName;
        [DbField("font_size")]                                           public float              FontSize;
        /// <summary>
        /// Test a style with a bit mask, for example (FontAttributes &amp; FontAttributeItalic) !=
        /// 0, since several bits can be set at once.
        /// </summary>
        [DbField("font_attributes")]                                     public int                FontAttributes;
        [DbField("text")]                                                public string             Text;
        [DbField("title_position")]                                      public TitlePositions     TitlePosition;
        [DbField("title_fg_color")]                                      public int                TitleFGColor;
        [DbField("title_bg_color")]                                      public int                TitleBGColor;
        [DbField("title_font_name")]                                     public string             TitleFontName;
        [DbField("title_font_size")]                                     public float              TitleFontSize;
        [DbField("title_font_attributes")]                               public int                TitleFontAttributes;
        [DbField("title_text")]                                          public string             TitleText;
        /// <summary>
        /// This is a plain int, not an enum like TitlePosition, so its allowed values are not
        /// listed in this class.
        /// </summary>
        [DbField("bitmap_position")]                                     public int                BitmapPosition;
        [DbField("icon_transparent")]                                    public bool               IconTransparent;
        /// <summary>
        /// Image bytes kept in the row; IconTransparent is a separate flag stored beside them.
        /// </summary>
        [DbField("bitmap_file")]                                         public byte[]             BitmapFile;
        [DbField("location_x")]                                          public int                LocationX;
        [DbField("location_y")]                                          public int                LocationY;
        [DbField("width")]                                               public int                Width;
        [DbField("height")]                                              public int                Height;
        [DbField("border_style")]                                        public PanelBorderStyles  BorderStyle;
        [DbField("apply_skin")]                                          public bool               ApplySkin;
        // *** SERVER SIDE FIELDS ***
        public DbTillInfoTextTranslation[]  Translations;


        // *** ENUMERATORS ***
        [SerializationMap("DbTillHalls+TitlePositions-e3ef2f1d-1d73-4bad-8d96-cab4040062d0")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbTillHalls+TitlePositions")]
        public enum TitlePositions
        {
            /// <summary>
            /// None is 0, so a field left at its default means no title; PanelBorderStyles below
            /// follows the same pattern for borders.
            /// </summary>
            None   = 0,
            Top    = 1,
            Bottom = 2,
            Left   = 3,
            Right  = 4
        }


        [SerializationMap("DbTillHalls+PanelBorderStyles-e71d9163-401c-46ed-9179-26e026800471")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbTillHalls+PanelBorderStyles")]
        public enum PanelBorderStyles
        {
            None    = 0,
            Square  = 1,
            Rounded = 2
        }
    }
}
