/*
 * Maps a display font for one item type, given as name, size, attribute bits and color, with a
 * shared default font and value equality. Two subclasses add the till id or the till template id,
 * plus a skin-font flag.
 */
using System;

namespace QUAVORIX.FrontEnd.DataClasses
{
    public class DbItemFont : LocalDBClassBase, IEquatable<DbItemFont>
    {
        [DbField("id")]
        public Int32 ID;
        [DbField("item_code")]
        public Types ItemType;
        [DbField("font_name")]
        public String FontName;
        [DbField("font_size")]
        public float FontSize;
        [DbField("font_attributes")]
        public Int32 FontAttributes;
        [DbField("font_color")]
        public Int32 FontColor;

        /// <summary>
        /// Numbered from 1 in order. This list is longer than DbItemColumns.Types, so equal names
        /// need not have equal numbers: CourseCaller is 25 here but also 25 there only because that
        /// enum jumps.
        /// </summary>
        public enum Types
        {
            Article = 1,
            AutomaticArticle,
            SubsidizedArticle,
            Discount,
            Menu,
            Comment,
            Payment,
            TransactionCausal,
            CourseIndicator,
            Table,
            Promotion,
            NegativeArticle,
            MenuArticle,
            Customer,
            Subsidy,
            TaxSubtotal,
            OfferedArticle,
            DiscardedArticle,
            VoidedArticle,
            VoidedMenu,
            VoidedArticleComment,
            VoidedMenuArticle,
            SeatIndicator,
            AdditionArticle,
            CourseCaller,
            PaymentsPaid

        }

        /// <summary>
        /// Built on first access and then always the same instance, so changing its fields changes
        /// the default for every caller. Only the name, Arial, and the size, 10, are set.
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

       /// <summary>
       /// Compares name, size within 0.01, attributes and color, and ignores ID and ItemType. For
       /// example, sizes 10 and 10.005 count as equal.
       /// </summary>
       public bool Equals(DbItemFont other)
        {
            if (other == null)
                return false;

            return (this.FontName == other.FontName &&
                Math.Abs(FontSize - other.FontSize) < 0.01 &&
                this.FontAttributes == other.FontAttributes &&
                this.FontColor == other.FontColor);
        }

        private static DbItemFont _defaultItemFont = null;
    }

    public class DbTillItemFont : DbItemFont
    {
        [DbField("till_id")]
        public int TillID;
    }

    public class DbTillTemplateItemFont : DbItemFont
    {
        [DbField("till_template_id")]
        public Int32 TillID;
        [DbField("use_skin_font")]
        public Boolean UseSkinFont;
    }

}
