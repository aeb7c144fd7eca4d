using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.UserInterface.Controls;

using QUAVORIX.Translation;

namespace Plugin.Additions.FrontEnd {
    class AdditiralvoTor : PosDisplay {
        public AdditiralvoTor(BLogic BL, bool operatorDisplay)
            : base(BL, operatorDisplay) {
        }

        public override void Article(TransArticle article) {
            decimal price = 0;
            if (article.IsPriceValid) {
                price = article.TotalPrice;
            }
            string description = Plugin.GetQuantityDescription(article);
            // A single promotion with simple actions replaces the price with the discounted amount
            // and drops the unit price from the quantity text.
            if (article.PromotionValues != null && article.PromotionValues.Count == 1 && article.PromotionValues[0].UseSimpleActions) {
                price = article.DiscountedAmount;
                description = Trl.T("Qty: ") + article.QuantityDescriptionNoUnitPrice;
            }
            // Supplements are added last, on top of whichever base price was chosen above.
            price = Plugin.TransArticleTotalPriceGetWithSupplements(article, price);
            base.Display(article.ShortDescription, PosDisplay.AlignLeftRight(description, price.ToString("N", Trl.LocalFormat)));
        }

        public override void Menu(TransMenu menu) {
            string s;
            // With no valid price the second display line stays empty instead of showing a zero
            // total.
            if (menu.IsPriceValid) {
                decimal price = Plugin.TransMenuTotalPriceGetWithSupplements(menu, menu.TotalPrice);
                s = PosDisplay.AlignLeftRight(Plugin.GetQuantityDescription(menu), price.ToString("N", Trl.LocalFormat));
            } else {
                s = "";
            }
            // The cast picks the TransItem description, not a member a TransMenu may declare
            // itself.
            base.Display(((TransItem)menu).Description, s);
        }
    }
}
