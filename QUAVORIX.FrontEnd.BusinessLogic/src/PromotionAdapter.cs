/*
 * Lets the promotion engine reach BLogic through IPromotionAdapter. Each method forwards to the
 * BLogic instance given at construction, to its DB or MC members, or to its rounding, message and
 * refresh methods. Item creation gives each new article, menu or promotion the next transaction
 * item ID from the counters, plus the till ID and the current operator. Items, menus and
 * transactions passed in through interfaces are cast back to BLogic's own TransItem, TransMenu and
 * Transaction classes. Any other implementation of those interfaces therefore throws
 * InvalidCastException.
 */
using System;
using System.Collections.Generic;
using QUAVORIX.Core.Debug;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.DataClasses.SuggestedSale;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Utilities;
using QUAVORIX.SharedLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Extensions;
using QUAVORIX.FrontEnd.BusinessLogic.Managers;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public class PromotionAdapter : IPromotionAdapter
    {
        private readonly BLogic _bl;

        public PromotionAdapter(BLogic bl)
        {
            _bl = bl;
        }

        // create/copy extended data used for this item by the adapter
        public object GetBLObj()
        {
            // Returns the BLogic instance as an untyped object, so callers must cast it back.
            return _bl;
        }

        // copy article with possible subitems into the transaction
        public IArticle CreateTransArticle(IItem owner, DbArticle data, DbPrice[] prices)
        {
            // The till ID is passed twice, in the second and fourth positions; owner is cast to
            // TransItem, so a null owner passes through, while any other IItem class throws
            // InvalidCastException.
            return new TransArticle(_bl.DB.Counters.GetNextTransItemID(), _bl.DB.Till.ID, _bl.CurrentOperator, _bl.DB.Till.ID,
                _bl, (TransItem)owner, data, prices);
        }

        // copy menu into the transaction
        public IMenu CreateTransMenu(IItem owner, DbMenu data, decimal quantity)
        {
            return new TransMenu(_bl.DB.Counters.GetNextTransItemID(), _bl.DB.Till.ID, _bl.CurrentOperator, _bl.DB.Till.ID,
                _bl, (TransItem)owner, data, quantity);
        }

        /// copy promo info into the transaction
        public IPromotion CreateTransPromotion(IItem owner, DbPromotion data)
        {
            // Unlike the article and menu constructors, the promotion constructor is not given the
            // BLogic instance.
            return new TransPromotion(_bl.DB.Counters.GetNextTransItemID(), _bl.DB.Till.ID, _bl.CurrentOperator, _bl.DB.Till.ID,
                (TransItem)owner, data);
        }

        // get system time
        public DateTime GetSysTime()
        {
            return _bl.SystemTime;
        }

        // granularity
        public decimal GetCentFactor()
        {
            return _bl.CentFactor;
        }

        public decimal Round(decimal amount)
        {
            amount = _bl.Round(amount);
            return amount;
        }

        public Func<decimal, decimal> Round()
        {
            // Returns BLogic's Round as a delegate bound to that instance, so the engine can round
            // later without going through the adapter.
            return _bl.Round;
        }

        // Check if a certain validity entry is active (for rush hours, happy hour...)
        public bool IsDateTimeInPeriod(DateTime dayTime, DbPromotionShopValidity psv)
        {
            return dayTime.IsDateTimeInPeriod(psv.DayOfWeek, psv.StartTime, psv.EndTime);
        }


        public int GetCurrentOperatorID()
        {
            // Throws NullReferenceException when CurrentOperator is null;
            // IsCurrentOperatorAvailable below is the check to call first.
            return _bl.CurrentOperator.ID;
        }

        public bool IsCurrentOperatorAvailable()
        {
            return _bl.CurrentOperator != null;
        }

        public void JoinSubItemsOfGiven(IItem item, bool screenJoin, bool productionCenterJoin)
        {
            _bl.JoinSubItemsOfGiven((TransItem)item, screenJoin, productionCenterJoin);
        }

        public void ShowSuggestedSale(List<SuggestedSaleInfo> suggestedSaleInfoList)
        {
            _bl.ShowSuggestedSale(suggestedSaleInfoList);
        }

        public void CoordinEventUpdateInfoReceivers(string message)
        {
            // Sends the message to the information receivers under the suggested-sale information
            // identifier.
            _bl.CoordinEvent(BLogic.BLogicEvents.UpdateInfoReceivers, UserInterface.InformationIdentifiers.SuggestedSaleInfo, message);
        }

        public void RefreshTransactionItems()
        {
            _bl.RefreshTransactionItems(false);
        }

        public void MsgInfo(string message)
        {
            _bl.MsgInfo(message, int.MaxValue);
        }

        public void MsgWarning(string message)
        {
            _bl.MsgWarning(message, int.MaxValue);
        }

        public bool IsMultiSplitManagerAvailable()
        {
            return _bl.MSM != null || (_bl.MSM != null && _bl.MSM.DivideIntoInProgress);
        }

        /// <summary>
        /// The parameter order differs from CheckUnitPriceInitialization below, where manualPrice
        /// comes second; named arguments keep the two calls from being mixed up.
        /// </summary>
        public void InitializeUnitPrice(IItem item, bool interactive = true, bool canSetMissingPrices = true, decimal manualPrice = decimal.MinValue)
        {
            _bl.InitializeUnitPrice((TransItem)item, interactive, canSetMissingPrices, manualPrice);
        }

        public bool CheckUnitPriceInitialization(IMenu menu, decimal manualPrice = decimal.MinValue, bool interactive = true, bool canSetMissingPrices = true)
        {
            return _bl.CheckUnitPriceInitialization((TransMenu)menu, manualPrice, interactive, canSetMissingPrices);
        }

        public decimal GetRoundFactor()
        {
            return _bl.DB.SystemParameters.RoundFactor;
        }

        public void GetArticleAndPricesByCode(ITransaction transaction, int id, out DbArticle article, out DbPrice[] prices)
        {
            Transaction transactionBl = (Transaction)transaction;
            // The article ID is turned into a code first, then looked up as in the string
            // overload; prices are taken for the bookkeeping date when
            // PriceChangeByBookkeepingDate is set, otherwise for the calendar date of the
            // transaction.
            _bl.DB.GetArticleAndPricesByCode(_bl.DB.GetArticleCodeByID(id), transactionBl, out article, out prices,
                _bl.DB.SystemParameters.PriceChangeByBookkeepingDate ? transactionBl.BookkeepingDate : transactionBl.GetTransDate(_bl).Date);
        }

        public DbArticleCausal GetArticleCausalByID(int id)
        {
            return _bl.DB.GetArticleCausalByID(id);
        }

        public bool IsValidVisibility(int id)
        {
            return _bl.DB.IsValidVisibility(id);
        }

        public DbPromotionBarcode GetFirstPromotionActivationRecordNoWildcard(int id)
        {
            return _bl.DB.GetFirstPromotionActivationRecordNoWildcard(id);
        }

        public DbPromotion GetPromotionByID(int id)
        {
            return _bl.DB.GetPromotionByID(id);
        }

        public DbMenu GetMenuByID(int id)
        {
            return _bl.DB.GetMenuByID(id);
        }

        public DbDiscount GetDiscountByID(int id, bool skipCheckLanguage)
        {
            return _bl.DB.GetDiscountByID(id, skipCheckLanguage);
        }

        public void GetArticleAndPricesByCode(ITransaction transaction, string articleCode, out DbArticle article, out DbPrice[] prices)
        {
            Transaction transactionBl = (Transaction)transaction;
            // The same date rule as the ID overload applies: with PriceChangeByBookkeepingDate
            // off, .Date drops the time of day from the transaction date.
            _bl.DB.GetArticleAndPricesByCode(articleCode, transactionBl, out article, out prices,
                _bl.DB.SystemParameters.PriceChangeByBookkeepingDate ? transactionBl.BookkeepingDate : transactionBl.GetTransDate(_bl).Date);
        }

        public string GetArticleCodeByID(int id)
        {
            return _bl.DB.GetArticleCodeByID(id);
        }

        public void CheckItemMultiLanguage(LocalDBClassBase item)
        {
            _bl.DB.CheckItemMultiLanguage(item);
        }

        public DbPromoItemsComplexFilter GetItemComplexFilterByID(int id)
        {
            return _bl.DB.ComplexFilterHelper.GetItemComplexFilterByID(id);
        }

        public DbGroup GetGroupByID(int id)
        {
            return _bl.DB.GetGroupByID(id);
        }

        public DbUOMUnit GetUOMByID(int id)
        {
            return _bl.DB.GetUOMByID(id);
        }

        public DbArticle GetArticleByID(int id)
        {
            return _bl.DB.GetArticleByID(id);
        }

        public bool IsMenuAllowed(DbMenu menu)
        {
            return _bl.MC.IsMenuAllowed(_bl, menu);
        }

        public DbShop GetShop()
        {
            return _bl.DB.Shop;
        }
    }
}
