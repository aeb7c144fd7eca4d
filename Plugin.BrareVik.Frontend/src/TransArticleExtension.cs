/*
 * Derives an article's gross amount after discounts and splits it into its VAT share and net
 * remainder.
 */
using QUAVORIX.FrontEnd.BusinessLogic;

namespace Plugin.BrareVik.Frontend
{
    /// <summary>
    /// Provides extension for Article (e.g. inferring the article's GrsAmount, VatAmount, NetAmount)
    /// </summary>
    public static class TransArticleExtension
    {
        public static decimal GrsAmout(this TransArticle ta, BLogic bl)
        {
            return ta.GetTotalPrice(bl) - ta.Discount - ta.GetPromotionDiscount(bl);
        }

        public static decimal VatAmout(this TransArticle ta, BLogic bl)
        {
            // VAT is taken out of a tax-inclusive gross as percent/(100+percent), so gross 122 at
            // 22% gives VAT 22 and net 100.
            return ta.GrsAmout(bl) * (ta.GetVatPercent(bl) / (100M + ta.GetVatPercent(bl)));
        }

        public static decimal NetAmout(this TransArticle ta, BLogic bl)
        {
            return ta.GrsAmout(bl) - ta.VatAmout(bl);
        }
    }
}
