/*
 * Declares the promotion engine: computing promotions for a whole transaction or a single article
 * or menu, checking which need recomputing, removing them, and showing what they added or left
 * unused, alongside the promotion arrays and flags it holds.
 */
using System.Collections.Generic;
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.Promotion.Interop
{
	public interface IPromotionManager
	{
		/// <summary>
		/// Get-only here, so callers can read whether a calculation is running but cannot set it.
		/// </summary>
		bool CalculatePromotionsInProgress { get; }
		DbPromotion[] MenuPromotions { get; set; }
		List<int> MenusSubjectToOfferPromotion { get; set; }
		DbPromotion[] Promotions { get; set; }
		bool SecondLevelPromotionsPresent { get; set; }
		bool SuggestedSalePresent { get; set; }

		//Indicate if transITems are created and joined considering seat number
		bool ConsiderSeatNumber { get; set; }
		void CalculateArticlePromotion(IArticle article);
		void CalculateMenuPromotion(IMenu menu);
		void CalculatePromotions(ITransaction transaction);
		void CalculatePromotions(ITransaction transaction, bool singleItemOnly);
		void CheckPromotionsToRecalculate(ITransaction transaction, bool recalculateOnAllArticlesAndMenus = false);
		void CheckPromotionsToRecalculate(ITransaction transaction, IArticle article);
		void CheckPromotionsToRecalculate(ITransaction transaction, IMenu menu);
		/// <summary>
		/// context defaults to TransactionRemove, unlike ITransaction.DeconstructMenu, which
		/// defaults to Normal.
		/// </summary>
		void RemovePromotions(ITransaction transaction, DbMenu.DeconstructionContext context = DbMenu.DeconstructionContext.TransactionRemove);
		void ShowPromotionAddedArticles(ITransaction transaction);
		void ShowUnusedManualActivations(ITransaction transaction);
	}
}
