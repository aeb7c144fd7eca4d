/*
 * Describes an article line as an IItem: its DbArticle record, its prices, quantity and unit of
 * measure, and the promotion and discount values attached to it. Most quantity, price and discount
 * members are methods that take a source object and hand it to the implementation, while plain
 * properties expose stored state. TmpPromosAmount holds a TmpPromosAmountContainer, which spreads
 * earlier promotion amounts over the article's units.
 */
using System.Collections.Generic;
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.Promotion.Interop
{
        public interface IArticle : IItem
        {
                DbArticle Data { get; }
                string Code { get; }
                bool Deleted { get; }
                bool Excluded { get; }
                decimal GetTotalPrice(object source);
                decimal GetTotalDiscountedPrice(object source);
                decimal GetSafeQuantity(object source);
                decimal GetUnitPrice(object source);
                int? ConceptStoreID { get; }
                bool IsMarkedForPromotion { get; }
                bool BelongsToMenu { get; }
                bool ExcludedFromPromotions { get; }
                DbPrice[] Prices { get; }
                bool ManualPrice { get; }
                IMenuItem OwnerMenuItem { get; }
                int GetPricelevelID(object source);
                List<PromotionValue> PromotionValues { get; }
                List<DiscountValue> DiscountValues { get; }
                DbUOMUnit UOM { get; }
                /// <summary>
                /// Settable, so callers can attach a TmpPromosAmountContainer built with one slot
                /// per unit and later read earlier promotion amounts back from it.
                /// </summary>
                TmpPromosAmountContainer TmpPromosAmount { get; set; }
                decimal GetNotCountedQty(object source);
                bool GetIsCountedArticle(object source);
                decimal Discount { get; }

                decimal GetQuantity(object source);
                void SetQuantity(object source, decimal value);
                ArticleCausalData ArticleCausal { get; }
                void SetArticleCausal(object source, ArticleCausalData value);
                bool IsCoverArticle { get; set; }
                bool GeneratedByMenuDeconstruction { get; set; }
                decimal GetPromotionDiscount(object source);
                decimal GetDiscount(bool includeBonusPrepayment);
                void AddArticleComment(object sender, DbArticleComment comment);

                DbUOMUnit AssignUOM(object sender, DbUOMUnit nextArticleUOM, bool inBackGround);

                void ClearDiscountValues(bool onlyPromotions, bool keepFirstLevelPromotions = false);
        }
}
