/*
 * Holds a font setting for one item type: name, size, attribute bits and color. Equals compares
 * only how the font looks, not which record or item type it belongs to. DefaultItemFont hands out
 * one shared instance, built on first use.
 */
using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [SerializationMap("DbItemFont-da782f7d-b1ef-46f7-b6e9-402f37a842b2")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbItemFont")]
    public class DbItemFont : LocalDBClassBase, IEquatable<DbItemFont>
    {
        [DbField("id")]
        public int ID;

        [DbField("item_code")]
        public Types ItemType;

        [DbField("font_name")]
        public string FontName;

        [DbField("font_size")]
        public float FontSize;

        /// <summary>
        /// Holds the bold, italic and underline bits plus DO_STRIKE_OUT (8), so a bold, struck-out
        /// font stores 9.
        /// </summary>
        [DbField("font_attributes")]
        public int FontAttributes;

        [DbField("font_color")]
        public int FontColor;

        [SerializationMap("DbItemFont+Types-7ad382b5-b7d9-4bc3-85bc-7ab511da1795")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbItemFont+Types")]
        public enum Types
        {
            // Order MUST remain unchanged to maintain compatibility with serialized
            // fonts in configuration files!!!!
            Article = 1,
            AutomaticArticle = 2,
            SubsidizedArticle = 3,
            Discount = 4,
            Menu = 5,
            Comment = 6,
            Payment = 7,
            TransactionCausal = 8,
            CourseIndicator = 9,
            Table = 10,
            Promotion = 11,
            NegativeArticle = 12,
            MenuArticle = 13,
            Customer = 14,
            Subsidy = 15,
            TaxSubtotal = 16,
            OfferedArticle = 17,
            DiscardedArticle = 18,
            VoidedArticle = 19,
            VoidedMenu = 20,
            VoidedArticleComment = 21,
            VoidedMenuArticle = 22,
            SeatIndicator = 23,
            AdditionArticle = 24,
            CourseCaller = 25,
            PaymentsPaid = 26,
            FrozenItem = 27,
            voucheritem = 28,
            // Asked for by the enhanced second display (039); the same numbers in fonts and columns.
            ManualSearchArticle = 29,
            HeaderComment = 30,
            Service = 31,
            Ruling = 32,
            Available = 33
        }

        /// <summary>
        /// Bits of FontAttributes beyond bold (1), italic (2) and underline (4): the Admin stores a
        /// struck-out font with FontStyle.Strikeout.
        /// </summary>
        [Flags]
        public enum FontAttributeFlags
        {
            DO_STRIKE_OUT = 8
        }

        /// <summary>
        /// Compares name, size, attributes and color but not ID or ItemType, so fonts for different
        /// item types can be equal. Sizes count as equal within 0.01: 10 and 10.005 match, 10 and
        /// 10.02 do not. A null argument gives false.
        /// </summary>
        public bool Equals(DbItemFont other)
        {
            if (other == null)
            {
                return false;
            }
            return FontName == other.FontName &&
                   Math.Abs(FontSize - other.FontSize) < 0.01 &&
                   FontAttributes == other.FontAttributes &&
                   FontColor == other.FontColor;
        }

        /// <summary>
        /// Filled by DefaultItemFont and kept in a static field, so every caller shares it.
        /// </summary>
        static DbItemFont _defaultItemFont;

        /// <summary>
        /// Creates the font on the first read, with Arial at size 10 and every other field at its
        /// default, so ID, attributes and color are 0. Each later read returns that same instance,
        /// so a change made through it is seen by every caller.
        /// </summary>
        public static DbItemFont DefaultItemFont
        {
            get
            {
                if (_defaultItemFont == null)
                {
                    _defaultItemFont = new DbItemFont();
                    _defaultItemFont.FontName = "Arial";
                    _defaultItemFont.FontSize = 10;
                }
                return _defaultItemFont;
            }
        }
    }
}
