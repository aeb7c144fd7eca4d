/*
 * Shows transaction articles and menus on a point-of-sale display: the description, then the
 * quantity left-aligned and the supplement-inclusive price right-aligned.
 */
using System;
using QUAVORIX.Translation;
using QUAVORIX.FrontEnd.SharedClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.SupplementsManager
{
	class SupplementDisplay : PosDisplay
	{
		public override void Article(TransArticle article)
		{
			decimal totalPrice = 0;
			// An invalid price leaves the base total at 0, but supplements are still added at the
			// end.
			if (article.GetIsPriceValid(BL))
			{
				totalPrice = article.GetTotalPrice(BL);
			}
			string quantity = SupplementsManager.GetQuantityDescription(BL, article);
			// Only an article with exactly one promotion, and that one using simple actions, shows
			// the discounted price and the "Qty: " label.
			if (article.PromotionValues != null && article.PromotionValues.Count == 1 && article.PromotionValues[0].UseSimpleActions == true)
			{
				totalPrice = article.GetTotalDiscountedPrice(BL);
				quantity = Trl_T("Qty: ") + article.GetQuantityDescriptionNoUnitPrice(BL);
			}
			totalPrice = SupplementsManager.TransArticleTotalPriceGetWithSupplements(BL, article, totalPrice);
			
			Display(article.ShortDescription, PosDisplay.AlignLeftRight(quantity, totalPrice.ToString("N", QUAVORIX.Translation.Trl.LocalFormat)));
			
		}

        public SupplementDisplay(BLogic businessLogic, bool operatorDisplay)
			: base(businessLogic, operatorDisplay)
		{
        }

        public override void Menu(TransMenu menu)
		{
			string priceStr = String.Empty;
			// A menu without a valid price shows only its description, with an empty second line.
			if (menu.GetIsPriceValid(BL))
			{
				decimal price = menu.GetTotalPrice(BL);
				price = SupplementsManager.TransMenuTotalPriceGetWithSupplements(BL, menu, price);
				priceStr = PosDisplay.AlignLeftRight(SupplementsManager.GetQuantityDescription(BL, menu), price.ToString("N", QUAVORIX.Translation.Trl.LocalFormat));
			}
			Display(menu.GetDescription(BL), priceStr);
		}
	}
}
