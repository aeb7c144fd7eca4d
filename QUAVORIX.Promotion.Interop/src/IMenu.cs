/*
 * Describes a menu line as an IItem. It mirrors IArticle's pricing and promotion members, using
 * DbMenu and DbMenuPrice data in place of article data. It also holds a TmpPromosAmountContainer
 * for earlier promotion amounts and a flag that marks menus generated during deconstruction.
 */
using System.Collections.Generic;
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.Promotion.Interop
{
        public interface IMenu : IItem
        {
                DbMenu Data { get; }
                decimal GetQuantity(object source);
                decimal GetMenuPrice(object source);
                bool ExcludedFromPromotions { get; }
                int? ConceptStoreID { get; }
                bool ManualPrice { get; }
                DbMenuPrice[] Prices { get; }
                int GetPricelevelID(object source);
                List<PromotionValue> PromotionValues { get; }
                List<DiscountValue> DiscountValues { get; }
                decimal GetTotalDiscountedPrice(object source);
                TmpPromosAmountContainer TmpPromosAmount { get; set; }
                decimal GetTotalPrice(object source);
                /// <summary>
                /// Unlike the price getters this takes no source argument, so callers set the total
                /// without passing one through.
                /// </summary>
                void SetTotalPrice(decimal value);
                decimal Discount { get; }
                //IdArticleCausal data
                ArticleCausalData ArticleCausal { get; }
                void SetArticleCausal(object source, ArticleCausalData value);
                //IdAutomaticMenu is this menu generated during the deconstruction process?
                bool GeneratedAutomatically { get; set; }
                bool GetFullySpecified(object source);
                decimal GetPromotionDiscount(object source);
                void ClearDiscountValues(bool onlyPromotions, bool keepFirstLevelPromotions = false);
                DbMenu.DeconstructionMenuBlockType DeconstructionMenuBlockType { get; }

        }
}
