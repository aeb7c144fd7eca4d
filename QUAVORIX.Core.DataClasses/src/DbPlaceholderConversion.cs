namespace QUAVORIX.Core.DataClasses
{
    using System;

    using QUAVORIX.Serialization.XMLs;

    /// <summary>
    /// Record of a placeholder conversion: target menu and article ids, the article's code and
    /// description, a unit of measure id, the conversion date and key text; it derives from
    /// DbKeyBase and declares no DbTable.
    /// </summary>
    [SerializationMap("DbPlaceholderConversion-38082f6d-8703-45f6-9b70-b336108a9fbc")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPlaceholderConversion")]
    public class DbPlaceholderConversion
        : DbKeyBase
    {
        [DbField("to_menu_id")]
        public int ToMenuID = 0;
        [DbField("to_article_id")]
        public int ToArticleID = 0;
        [DbField("to_article_code")]
        public string ToArticleCode = "";
        [DbField("to_article_description")]
        public string ToArticleDescription = "";
        [DbField("to_uom_unit_id")]
        public int ToUomUnitID = 0;
        [DbField("conversion_date")]
        public DateTime ConversionDate;
        /// <summary>
        /// Bound to the touch_key_text column and, unlike the other strings here, starts null
        /// rather than empty.
        /// </summary>
        [DbField("touch_key_text")]
        public string KeyText = null;
        [DbField("to_menu_description")]
        public string ToMenuDescription = "";
    }
}
