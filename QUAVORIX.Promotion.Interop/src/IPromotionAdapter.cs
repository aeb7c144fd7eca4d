/*
 * Declares what promotion code needs from its host: building transaction articles, menus and
 * promotions from stored records, looking records up by id or code, price setup and rounding,
 * clock, operator and shop queries, and user messages.
 */
using System;
using System.Collections.Generic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.DataClasses.SuggestedSale;

namespace QUAVORIX.Promotion.Interop
{
	public interface IPromotionAdapter
	{
		object GetBLObj();
		IArticle CreateTransArticle(IItem owner, DbArticle data, DbPrice[] prices);
		IMenu CreateTransMenu(IItem owner, DbMenu data, decimal quantity);
		IPromotion CreateTransPromotion(IItem owner, DbPromotion data);
		void CoordinEventUpdateInfoReceivers(string message);
		decimal GetCentFactor();
		int GetCurrentOperatorID();
		DateTime GetSysTime();
		bool IsCurrentOperatorAvailable();
		bool IsDateTimeInPeriod(DateTime dayTime, DbPromotionShopValidity psv);
		bool IsMultiSplitManagerAvailable();
		void JoinSubItemsOfGiven(IItem item, bool screenJoin, bool productionCenterJoin);
		void MsgInfo(string message);
		void MsgWarning(string message);
		void RefreshTransactionItems();
		/// <summary>
		/// The two Round overloads differ in use: one rounds a single amount, the other returns the
		/// rounding as a function so it can be passed along and applied repeatedly.
		/// </summary>
		decimal Round(decimal amount);
		Func<decimal, decimal> Round();
		void ShowSuggestedSale(List<SuggestedSaleInfo> suggestedSaleInfoList);
		/// <summary>
		/// Optional parameters on an interface apply only when calling through the interface type.
		/// Here manualPrice defaults to decimal.MinValue and comes last, while
		/// CheckUnitPriceInitialization below puts it second, so positional calls must follow each
		/// signature.
		/// </summary>
		void InitializeUnitPrice(IItem item, bool interactive = true, bool canSetMissingPrices = true, decimal manualPrice = decimal.MinValue);
		bool CheckUnitPriceInitialization(IMenu menu, decimal manualPrice = decimal.MinValue, bool interactive = true, bool canSetMissingPrices = true);
		void CheckItemMultiLanguage(LocalDBClassBase item);
		/// <summary>
		/// Both overloads return the article and its prices through out parameters, found either by
		/// numeric id or by article code.
		/// </summary>
		void GetArticleAndPricesByCode(ITransaction transaction, int id, out DbArticle article, out DbPrice[] prices);
		void GetArticleAndPricesByCode(ITransaction transaction, string articleCode, out DbArticle article, out DbPrice[] prices);
		DbArticle GetArticleByID(int id);
		DbArticleCausal GetArticleCausalByID(int id);
		string GetArticleCodeByID(int id);
		DbDiscount GetDiscountByID(int id, bool skipCheckLanguage);
		DbGroup GetGroupByID(int id);
		DbPromoItemsComplexFilter GetItemComplexFilterByID(int id);
		DbMenu GetMenuByID(int id);
		DbPromotion GetPromotionByID(int id);
		decimal GetRoundFactor();
		DbUOMUnit GetUOMByID(int id);
		DbPromotionBarcode GetFirstPromotionActivationRecordNoWildcard(int id);
		bool IsValidVisibility(int id);
		bool IsMenuAllowed(DbMenu menu);
		DbShop GetShop();
	}
}
