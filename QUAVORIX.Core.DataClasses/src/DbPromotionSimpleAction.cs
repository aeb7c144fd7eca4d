/*
 * Holds one direct price action of a promotion: ForceAmount, DiscountAmount or DiscountPercent,
 * applied with ActionAmount to the article, menu, group or filter it names. DbPromotion keeps
 * these in SimpleActions. When UseSimpleActions is set, SingleItem skips the item groups. The
 * class has no DbTable attribute.
 */
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [SerializationMap("DbPromotionSimpleAction-6a8d3bbf-c509-4983-988a-24cc6b0206b1")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPromotionSimpleAction")]
    public class DbPromotionSimpleAction : LocalDBClassBase
    {
        [SerializationMap("DbPromotionSimpleAction+SimpleActivationActions-ea9e852e-e3c6-479f-ae2f-0992193b98b3")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPromotionSimpleAction+SimpleActivationActions")]
        public enum SimpleActivationActions
        {
            ForceAmount = 1,
            DiscountAmount = 2,
            DiscountPercent = 3
        }

        [DbField("ID")]
        public int ID;

        [DbField("promotion_id")]
        public int PromotionID;

        [DbField("article_id")]
        public int ArticleID;

        [DbField("menu_id")]
        public int MenuID;

        [DbField("group_letter")]
        public int GroupLetter;

        /// <summary>
        /// GroupID and ItemComplexFilterIndexID read a null column as 0.
        /// </summary>
        [DbField("group_id", Nullable = true, NullValue = 0)]
        public int GroupID;

        [DbField("item_complex_filter_id", Nullable = true, NullValue = 0)]
        public int ItemComplexFilterIndexID;

        [DbField("activation_action")]
        public SimpleActivationActions Action;

        [DbField("action_amount")]
        public decimal ActionAmount;
    }
}
