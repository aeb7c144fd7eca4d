/*
 * Record for an info text panel on a till. It holds body text and title text, each with its own
 * colors, font and font flags, plus an image, position, size, border style, skinning and an array
 * of translations. The title fields mirror the body fields, and TitlePosition decides where the
 * title goes.
 */
namespace QUAVORIX.FrontEnd.DataClasses
{
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
    using QUAVORIX.DbHelper;

    public class DbTillInfoText : LocalDBClassBase
    {
        /// <summary>
        /// Same flag values as DbEnhancedKey. Combine them in FontAttributes or TitleFontAttributes
        /// with bitwise OR, for example 2 | 4 = 6 for italic and underlined.
        /// </summary>
        public const int FontAttributeBold = 1;
        public const int FontAttributeItalic = 2;
        public const int FontAttributeUnderline = 4;

        [DbField("id")]
        public int ID;
        [DbField("function_num")]
        public int FunctionNum;
        [DbField("data_id")]
        public int DataID;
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
        [DbField("text")]
        public string Text;
        [DbField("title_position")]
        public TitlePositions TitlePosition;
        [DbField("title_fg_color")]
        public int TitleFGColor;
        [DbField("title_bg_color")]
        public int TitleBGColor;
        [DbField("title_font_name")]
        public string TitleFontName;
        [DbField("title_font_size")]
        public float TitleFontSize;
        [DbField("title_font_attributes")]
        public int TitleFontAttributes;
        [DbField("title_text")]
        public string TitleText;
        /// <summary>
        /// A plain integer, unlike TitlePosition and BorderStyle, so no enum limits its values
        /// here.
        /// </summary>
        [DbField("bitmap_position")]
        public int BitmapPosition;
        [DbField("icon_transparent")]
        public bool IconTransparent;
        [DbField("bitmap_file")]
        public byte[] BitmapFile;
        [DbField("location_x")]
        public int LocationX;
        [DbField("location_y")]
        public int LocationY;
        [DbField("width")]
        public int Width;
        [DbField("height")]
        public int Height;
        [DbField("border_style")]
        public PanelBorderStyles BorderStyle;
        [DbField("apply_skin")]
        public bool ApplySkin;

        /// <summary>
        /// No DbField tag, so it is not a column of this record. It holds DbTillInfoTextTranslation
        /// rows, each naming its parent ID, field and language.
        /// </summary>
        public DbTillInfoTextTranslation[] Translations;       //713W
        
        /// <summary>
        /// Indica il tipo di cornice per il testo informativo
        /// </summary>
        //<suds>0,schema.sql,include_sql.rb,sql_template_schema.rb DbTillInfoText</suds>
        public enum PanelBorderStyles
        {
            /// <summary>
            /// Nessun bordo attorno al testo
            /// </summary>
            None = 0,
            /// <summary>
            /// Bordo attorno al testo quadrato
            /// </summary>
            Square = 1,
            /// <summary>
            /// Bordo attorno al testo arrotondato
            /// </summary>
            Rounded = 2
        }

        /// <summary>
        /// None = 0 is also the default value of the TitlePosition field.
        /// </summary>
        public enum TitlePositions
        {
            None = 0,
            Top = 1,
            Bottom = 2,
            Left = 3,
            Right = 4
        }
    }
}
