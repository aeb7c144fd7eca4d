/*
 * Philippine country rules. Besides the code and name, it changes how a discount's base amount is
 * computed for an article.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.VATs;

namespace QUAVORIX.FrontEnd.BusinessLogic.MultiCountry
{
	public class Philippines : AMultiCountry
	{
		internal Philippines(IVATSystem vatSystem) : base(vatSystem) { }

		#region Override Members

		public override DbSystemParameters.CountryCodes Code => DbSystemParameters.CountryCodes.PH;
		public override string Name => Translation.Trl.T("Philippines");

		public override decimal RecalcDiscountableAmount(BLogic bl, DbDiscount dbDiscount, TransArticle article, decimal discountableAmount)
		{
			// For discounts listed in DiscountsOnNet, and articles whose VAT percent is not
			// decimal.MinValue, the gross amount is converted to net and rounded. Example: 112 at
			// 12% gives 112 / 1.12 = 100.
			if (bl.DB.SystemParameters.DiscountsOnNet.Exists(discount => discount.ID == dbDiscount.ID) && article.GetVatPercent(bl) != decimal.MinValue)
			{
				discountableAmount = bl.Round(discountableAmount / (1m + article.GetVatPercent(bl) / 100m));
			}
			return discountableAmount;
		}

		#endregion Override Members
	}
}
