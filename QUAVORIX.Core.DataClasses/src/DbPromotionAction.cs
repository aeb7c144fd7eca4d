/*
 * Maps one row of the promotion_actions table to an action of a promotion, with ActivationActions
 * naming what the action does and the other fields holding its parameters, such as amount,
 * article, discount or text. DbPromotion keeps these objects in its Actions array and scans them:
 * SingleItem turns false when any action is DiscountAllArticles, and IsGenerateMenuPromotion turns
 * true when any is CreateMenu. DbPromotion caches both results, so the array should be complete
 * before either property is first read.
 */
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    /// <summary>
    /// One action that a promotion performs when it triggers.
    /// </summary>
    [DbTable("promotion_actions")]
    [SerializationMap("DbPromotionAction-9c21b836-df2d-44eb-a117-78cbf24af919")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPromotionAction")]
    public class DbPromotionAction : LocalDBClassBase
    {
        /// <summary>
        /// Every member has an explicit number, so adding or reordering members leaves the values
        /// of existing ones unchanged, while changing a number changes what stored or serialized
        /// values mean.
        /// </summary>
        [SerializationMap("DbPromotionAction+ActivationActions-efad899d-762f-4e0a-875f-1473b2fae15e")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPromotionAction+ActivationActions")]
        public enum ActivationActions
        {
            ForceAmount = 1,
            DiscountCheapest = 2,
            DiscountExpensive = 3,
            DiscountPromotedArticles = 4,
            /// <summary>
            /// Any action with this value makes DbPromotion.SingleItem false, even when the
            /// promotion has a single group with quantity 1..1 and every item factor is 1.
            /// </summary>
            DiscountAllArticles = 5,
            SellArticle = 6,
            OfferCheapest = 7,
            OfferExpensive = 8,
            PrintBarcodeVoucher = 9,
            PrintText = 10,

            /// <summary>
            /// Set well apart from the numbered actions. DbPromotion.IsGenerateMenuPromotion looks
            /// for it.
            /// </summary>
            CreateMenu = 999,
            Bonus = 1000,
            DecreaseTotalPrice = 1001,
            DecreaseTotalPriceTax = 1002,
            DonateArticle1 = 1003,
            DonateArticle2 = 1004,
            DonateMoney = 1005,
            Fixed = 1006,
            FixedDiscount = 1007,
            GiveAmountDiscountInPoints = 1008,
            GiveAmountFromPoints = 1009,
            GiveAmountPoints = 1010,
            GiveArticlePoints = 1011,
            MenuGeneration = 1012,
            NumberOneFreePerTrans = 1013,
            NumberOneFreePerTransFromPool = 1014,
            Percent = 1015,
            PercentDiscount = 1016,
            PriceReduction = 1017,
            ReductionPercentage = 1018
        }

        [DbField("ID")]
        public int ID;

        [DbField("promotion_id")]
        public int PromotionID;

        [DbField("activation_action")]
        public ActivationActions Action;

        [DbField("promoted_amount")]
        public decimal PromotedAmount;

        [DbField("free_articles")]
        public int FreeArticles;

        [DbField("discount_id")]
        public int DiscountID;

        [DbField("article_id")]
        public int ArticleID;

        [DbField("promotion_item_group_id")]
        public int PromotionItemGroupID;

        [DbField("article_causal_id")]
        public int ArticleCausalID;

        [DbField("voucher_promotion_id")]
        public int VoucherPromotionID;

        [DbField("promotion_text", Nullable = true)]
        public string PromotionText;

        [DbField("promo_picture_id")]
        public int PromoPictureID;
    }
}
