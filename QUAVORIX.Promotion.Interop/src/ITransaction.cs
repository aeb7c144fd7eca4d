/*
 * Declares a transaction as promotion code sees it: an IItem with totals, customer, table, subsidy
 * and promotion flags, plus calls to create discounts, check prices, deconstruct menus and compute
 * totals. Every method takes an object source as its first argument.
 */
using System;
using System.Collections.Generic;
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.Promotion.Interop
{
	public interface ITransaction : IItem
	{
		DateTime BookkeepingDate { get; }
		ICustomer Customer { get; }
		int GuestsNum { get; }
		ITable Table { get; }
		int RecalcOriginalVATIndex { get; }
		decimal Total { get; }
		DbUOMUnit NextArticleUOM { get; set; }
		ISubsidy Subsidy { get; }
		bool InhibitAllPromotions { get; }
		List<int> SuggestedPromotions { get; set; }
		bool IsStornoTransaction { get; }
		bool ArticlesAddedByPromotions { get; set; }
		/// <summary>
		/// Read-only here; through this interface it is changed by SetCalculateAllPromotions.
		/// </summary>
		bool CalculateAllPromotions { get; }

		void SetCalculateAllPromotions(object source, bool value);

		/// <summary>
		/// Check validity of particular period or periods
		/// </summary>
		bool GetIsDayTimeValid(object source, DbDayTimeValidity[] periods);
		/// <summary>
		/// overriddenDiscountValues is optional and defaults to null, while manualDiscount is
		/// nullable but must be passed explicitly.
		/// </summary>
		IDiscount CreateTransDiscount(object source, DbDiscount data, DiscountedItem[] articles, bool fromPromotions, decimal? manualDiscount, DbDiscountValue[] overriddenDiscountValues = null);

		bool CheckUnitPriceInitialization(object source, IArticle transArticle, decimal manualPrice, bool interactive, bool canSetMissingPrices);
		bool CheckUnitPriceInitialization(object source, IMenu transMenu, decimal manualPrice, bool interactive, bool canSetMissingPrices);
		void DeconstructMenu(object source, IMenu menu, DbMenu.DeconstructionContext context = DbMenu.DeconstructionContext.Normal);
		bool PropagatePricelevel(object source, IMenu menu);
		decimal CalculateTransTotal(object source);
	}
}
