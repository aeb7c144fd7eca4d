using System.Collections.Specialized;
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// The promotion_actions columns that an action type uses, as the promotion engine reads
    /// them (DbPromotionAction.ActivationActions); the type column itself is always valid. A new
    /// collection is returned on every call, so a decorating selector may add to it.
    /// </summary>
    public class DefaultValidColumnSelector : IValidColumnsSelector
    {
        public StringCollection GetValidColumns(int actionType)
        {
            var columns = new StringCollection { "activation_action" };
            switch ((DbPromotionAction.ActivationActions)actionType)
            {
                case DbPromotionAction.ActivationActions.ForceAmount:
                    columns.Add("promoted_amount");
                    break;
                case DbPromotionAction.ActivationActions.DiscountCheapest:
                case DbPromotionAction.ActivationActions.DiscountExpensive:
                    columns.AddRange(new[] { "promotion_item_group_id", "free_articles", "discount_id", "promoted_amount" });
                    break;
                case DbPromotionAction.ActivationActions.DiscountPromotedArticles:
                case DbPromotionAction.ActivationActions.DiscountAllArticles:
                    columns.AddRange(new[] { "promotion_item_group_id", "discount_id", "promoted_amount" });
                    break;
                case DbPromotionAction.ActivationActions.SellArticle:
                    columns.AddRange(new[] { "article_id", "free_articles", "promoted_amount" });
                    break;
                case DbPromotionAction.ActivationActions.OfferCheapest:
                case DbPromotionAction.ActivationActions.OfferExpensive:
                    columns.AddRange(new[] { "promotion_item_group_id", "free_articles" });
                    break;
                case DbPromotionAction.ActivationActions.PrintBarcodeVoucher:
                    columns.Add("voucher_promotion_id");
                    break;
                case DbPromotionAction.ActivationActions.PrintText:
                    columns.AddRange(new[] { "promotion_text", "promo_picture_id" });
                    break;
                case DbPromotionAction.ActivationActions.CreateMenu:
                    columns.Add("article_id");
                    break;
            }
            return columns;
        }
    }
}
