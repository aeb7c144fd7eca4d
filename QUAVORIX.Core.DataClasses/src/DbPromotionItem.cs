/*
 * Holds one promotion item row: group settings repeated on each item, the item's quantity range,
 * the article, menu or group it targets, and how its quantity is scaled. ItemFactor derives the
 * scaling from Divisor and Multiplier.
 */
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [DbTable("promotion_items")]
    [SerializationMap("DbPromotionItem-16c1ca0b-c7b7-446e-a575-73a3c4f11c11")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPromotionItem")]
    public class DbPromotionItem : LocalDBClassBase
    {
        [DbField("ID")]
        public int ID;

        [DbField("group_code")]
        public string GroupCode;

        [DbField("no_item_mix")]
        public bool GroupNoItemMix;

        [DbField("from_quantity")]
        public int FromQuantity;

        [DbField("to_quantity")]
        public int ToQuantity;

        [DbField("min_group_amount")]
        public decimal? MinGroupAmount;

        [DbField("promotion_id")]
        public int PromotionID;

        [DbField("promo_group_id")]
        public int PromotionItemGroupID;

        [DbField("excluded")]
        public bool Excluded;

        [DbField("multiplier")]
        public int Multiplier;

        /// <summary>
        /// Mapped to the quantity column despite its name.
        /// </summary>
        [DbField("quantity")]
        public int Divisor;

        [DbField("use_weight")]
        public bool UseWeight;

        [DbField("article_id")]
        public int ArticleID;

        [DbField("menu_id")]
        public int MenuID;

        /// <summary>
        /// UomUnitID, GroupID and ItemComplexFilterIndexID read a null column as 0.
        /// </summary>
        [DbField("uom_unit_id", Nullable = true, NullValue = 0)]
        public int UomUnitID;

        [DbField("group_letter")]
        public int GroupLetter;

        [DbField("group_id", Nullable = true, NullValue = 0)]
        public int GroupID;

        /// <summary>
        /// Starts at 1, is replaced by Divisor when positive, and is divided by Multiplier when
        /// positive; zero or negative values are skipped. Example: Divisor 6 and Multiplier 4 give
        /// 1.5; Divisor 0 and Multiplier 4 give 0.25; both 0 give 1.
        /// </summary>
        public decimal ItemFactor
        {
            get
            {
                decimal factor = 1;
                if (Divisor > 0)
                    factor = Divisor;
                if (Multiplier > 0)
                    factor /= Multiplier;

                return factor;
            }
        }

        [DbField("item_complex_filter_id", Nullable = true, NullValue = 0)]
        public int ItemComplexFilterIndexID;
    }
}
