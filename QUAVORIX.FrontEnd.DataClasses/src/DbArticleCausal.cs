/*
 * Declares an article causal from article_causals, typed as an offer or a discard, with flags for
 * the VAT report, the production center and coupon printing.
 */
namespace QUAVORIX.FrontEnd.DataClasses
{
    [DbTable("article_causals")]
    public class DbArticleCausal : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;
        [DbField("code", IsUniqueKeyMember = true)]
        public int Code;
        [DbField("description")]
        public string Description;
        /// <summary>
        /// Types starts at 1, so an unset CausalType is 0, which is no member.
        /// </summary>
        [DbField("causal_type")]
        public Types CausalType;
        [DbField("in_vat_report")]
        public bool InVATReport;
        [DbField("send_to_prodcenter")]
        public bool SendToProductionCenter = false;
        [DbField("print_coupon")]
        public bool PrintCoupon = false;

        public enum Types
        {
            Offer = 1,
            Discard = 2
        }
    }
}
