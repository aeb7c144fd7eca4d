using QUAVORIX.FrontEnd.BusinessLogic;

namespace Plugin.BrareVik.Frontend
{
    /// <summary>
    /// Provides extension for Article (e.g. inferring the article's GrsAmount, VatAmount, NetAmount)
    /// </summary>
    public static class TransArticleExtension
    {
        public static decimal GrsAmout(this TransArticle ta)
        {
            return ta.TotalPrice - ta.Discount - ta.PromotionDiscount;
        }

        /// <summary>
        /// Extracts VAT from a tax-inclusive gross, the same formula the summary tables use.
        /// </summary>
        public static decimal VatAmout(this TransArticle ta)
        {
            return ta.GrsAmout() * (ta.VatPercent / (100M + ta.VatPercent));
        }

        public static decimal NetAmout(this TransArticle ta)
        {
            return ta.GrsAmout() - ta.VatAmout();
        }
    }
}
