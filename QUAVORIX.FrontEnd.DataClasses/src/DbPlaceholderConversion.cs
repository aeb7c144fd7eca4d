/*
 * Maps a conversion of a key placeholder to a menu, article or unit of measure, with the
 * conversion date, the key text and target descriptions. The target code and descriptions default
 * to empty strings.
 */
using System;

namespace QUAVORIX.FrontEnd.DataClasses
{
    public class DbPlaceholderConversion : DbKeyBase
    {       
        [DbField("to_menu_id")]
        public Int32 ToMenuID;
        [DbField("to_article_id")]
        public Int32 ToArticleID;
        [DbField("to_uom_unit_id")]
        public Int32 ToUomUnitID;
        [DbField("conversion_date")]
        public DateTime ConversionDate;
        [DbField("touch_key_text")]
        public String KeyText;
        [DbField("to_article_code")]
        public String ToArticleCode = "";
        [DbField("to_article_description")]
        public String ToArticleDescription = "";
        [DbField("to_menu_description")]
        public String ToMenuDescription = "";
    }
}
