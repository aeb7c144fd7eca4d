/*
 * Defines an article causal record with a code, a description, a type and three flags for the VAT
 * report, the production center and coupon printing, mapped to the article_causals table.
 */
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    ///<summary>
    /// This is the class for article causal db representation.
    ///</summary>
    [SerializationMap("DbArticleCausal-4b551c59-fc41-4f9c-8cc5-fa8e04ec557a")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbArticleCausal")]
    [DbTable("article_causals")]
    public class DbArticleCausal: LocalDBClassBase
    {
        /// <summary>
        /// There are only five distinct values. articleOffer, ToOffer and OffertArticle are aliases
        /// for Offer (1), and ToDiscard and Discarded are aliases for Discard (2), so any of those
        /// names parses to the same value.
        /// </summary>
        [SerializationMap("DbArticleCausal+Types-49482f13-7ebc-4320-8e26-8bc824a289a6")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbArticleCausal+Types")]
        public enum Types
        {
            Offer = 1,
            Discard = 2,
            FixedPrice = 3,
            Supplement = 4,
            Gift = 5,
            articleOffer = Offer,
            ToOffer = Offer,
            OffertArticle = Offer,
            ToDiscard = Discard,
            Discarded = Discard
        }

        [DbField("id")]
        public int ID = 0;

        [DbField("code", IsUniqueKeyMember = true)]
        public int Code = 0;

        [DbField("description")]
        public string Description = null;

        /// <summary>
        /// Defaults to Offer.
        /// </summary>
        [DbField("causal_type")]
        public Types CausalType = Types.Offer;

        [DbField("in_vat_report")]
        public bool InVATReport = false;

        [DbField("send_to_prodcenter")]
        public bool SendToProductionCenter = false;

        [DbField("print_coupon")]
        public bool PrintCoupon = false;
    }
}
