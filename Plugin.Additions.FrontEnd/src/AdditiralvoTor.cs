/*
 * Drives a POS display for articles and menus: each override works out a caption, a quantity text
 * and a price, adds supplement prices through Plugin, and shows a left-aligned description beside
 * a right-aligned, locally formatted price.
 */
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
            if (article.GetIsPriceValid(BL)) {
                price = article.GetTotalPrice(BL);
            }
            string description = Plugin.GetQuantityDescription(BL, article);
            // When there is exactly one promotion and it uses simple actions, the discounted total
            // and a quantity text without unit price replace the defaults.
            if (article.PromotionValues != null && article.PromotionValues.Count == 1 && article.PromotionValues[0].UseSimpleActions) {
                price = article.GetTotalDiscountedPrice(BL);
                description = Trl.T("Qty: ") + article.GetQuantityDescriptionNoUnitPrice(BL);
            }
            price = Plugin.TransArticleTotalPriceGetWithSupplements(BL, article, price);
            base.Display(article.ShortDescription, PosDisplay.AlignLeftRight(description, price.ToString("N", Trl.LocalFormat)));
        }

        public override void Menu(TransMenu menu) {
            string s;
            if (menu.GetIsPriceValid(BL)) {
                decimal price = Plugin.TransMenuTotalPriceGetWithSupplements(BL, menu, menu.GetTotalPrice(BL));
                s = PosDisplay.AlignLeftRight(Plugin.GetQuantityDescription(BL, menu), price.ToString("N", Trl.LocalFormat));
            } else {
                // If the menu price is invalid, the second display line is left blank.
                s = "";
            }
            base.Display(menu.GetDescription(BL), s);
        }
    }
}
