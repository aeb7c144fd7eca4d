/*
 * Declares hooks called at steps of promotion processing: adding or auto-generating menus,
 * estimating actions, joining and sorting promotions, distributing items and suggesting sales.
 * Several hooks take ref parameters, so an implementation can change values the caller keeps
 * using. TmpPromosAmountItem pairs a used quantity with an amount.
 */
using System.Collections.Generic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.DataClasses.SuggestedSale;

namespace QUAVORIX.Promotion.Interop
{
	public interface IPromotionNotifier
	{
		void AfterEstimatePromotionAction(List<TmpPromotion> validPromotions, TmpPromotion promo, TmpPromotionAction action, ITransaction transaction);
		bool AfterPromotionsDistributeItems(List<TmpPromotion> validPromotions, List<IItem> allItems);
		/// <summary>
		/// The hook can overwrite both skip flags, and the caller sees the new values after it
		/// returns.
		/// </summary>
		bool BeforeAddMenu(DbMenu menu, ref bool skipValidityCheck, ref bool skipValidFromToCheck, ITransaction transaction);
		bool BeforeAutoGenerateMenu(DbMenu menu, ITransaction transaction);
		bool AfterAddMenu(IMenu transMenu);
		bool AfterAutoGenerateMenu(IMenu transMenu);
		void BeforeComputingPromotionPermutations(ITransaction transaction, List<TmpPromotion> notPermutated, List<TmpPromotion> permutated);
		bool BeforeEstimatePromotionAction(List<TmpPromotion> validPromotions, TmpPromotion promo, TmpPromotionAction action, ITransaction transaction, ITransaction promotedTransaction);
		bool BeforeJoinPromotion(List<TmpPromotion> validPromotions, TmpPromotion checkPromotion, bool skipJoin);
		bool BeforeSuggestedSale(SuggestedSaleInfo saleInfo);
		decimal CalculatePromoTransactionGrossAmount(DbPromotion promo, ITransaction transaction, decimal transactionGrossTotal);
		void CopyTransPromotionValues(IPromotion transPromo, TmpPromotion promo);
		void JoiningPromotionActions(TmpPromotion source, TmpPromotion destination, TmpPromotionAction sourceAction, TmpPromotionAction destinationAction);
		bool PromoCheckSimpleAction(DbPromotionSimpleAction psa, TmpPromoItem item);
		void PromoCheckWhoAndWhen(ITransaction transaction, bool singleItemOnly, bool suggestedSale, List<TmpPromotion> validPromotions);
		/// <summary>
		/// translatedMessage and skipMessage are ref, so the hook can replace the text or set the
		/// skip flag for the caller.
		/// </summary>
		void PromoNotActivated(TmpCheckPromoInstances instance, int unusedVouchers, string message, ref string translatedMessage, ref bool skipMessage);
		bool PromotionAllowExcludedItem(IItem item, TmpPromotion promo);
		bool PromotionAllowItem(IItem item, TmpPromotion promo, bool allowed);
		/// <summary>
		/// itemFactor, itemIndex and found are passed by ref and carry the hook's changes back to
		/// the caller.
		/// </summary>
		void PromotionDistributeItem(IItem item, IItem itemCompare, TmpPromoItem promoItem, TmpPromoItem promoItemCompare, PromotionItemGroup group, ref decimal itemFactor, ref int itemIndex, ref bool found);
		void SortPromotions(ITransaction transaction, List<TmpPromotion> validPromotions, bool estimate);
	}
	/// <summary>
	/// As a struct it is copied on assignment, so changing a copy's QuantityUsed or Amount leaves
	/// the original unchanged.
	/// </summary>
	public struct TmpPromosAmountItem
	{
		public decimal QuantityUsed;
		public decimal Amount;
	}
}
