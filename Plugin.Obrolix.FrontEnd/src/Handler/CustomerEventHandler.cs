/*
 * Connects point-of-sale transaction events to a loyalty and coupon web service. Customer cards
 * and scanned barcodes are first matched against patterns from Library, then checked through
 * ObrolixConsumerInstance, and any warnings are shown through Library.BL. An accepted customer
 * card caches its points balance in _pointsBalance, and the two point events hand that value back
 * until a new transaction clears it. Before keys with function codes 19 or 45 take effect,
 * multisplit is checked against a profit-centre lock read from the database, and loyalty items are
 * removed after an optional confirmation. The remaining events return empty results.
 */
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using Valnotia.Diagnostic;
using Plugin.Obrolix.Consumer.DataClasses;
using Plugin.Obrolix.FrontEnd.Handlers;
using System;
using System.Text.RegularExpressions;
using Plugin.Obrolix.SharedClasses;
using QUAVORIX.Utilities;
using System.Linq;
using QUAVORIX.FrontEnd.Devices;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.Core.DataClasses;
using static QUAVORIX.FrontEnd.BusinessLogic.DataClasses.BusinessDataEvents;
using System.Collections.Generic;
using QUAVORIX.Promotion.Interop;
using System.Data;
using static QUAVORIX.FrontEnd.BusinessLogic.TransactionResumeData;
using QUAVORIX.Translation;

namespace Plugin.Obrolix.FrontEnd.Handler
{
    /// <summary>
    /// Implements each IEventsHandler member. Only _pointsBalance carries state from one event to
    /// the next.
    /// </summary>
    class CustomerEventHandler : BaseEventHandler, IEventsHandler
    {
        /// <summary>
        /// Holds the points balance of the last card accepted by OnAfterCustomerAdded. It stays
        /// zero until a balance lookup succeeds and is set back to zero when a transaction is
        /// initialised.
        /// </summary>
        int _pointsBalance = 0;

        public CustomerEventHandler(Library library) : base (library)
        {                    
        }

        /// <summary>
        /// Asks the service whether the card exists for the channel group and returns the
        /// response's Success flag. A failed call, or one that reports an error message, logs the
        /// error code and shows a "Card not found" warning.
        /// </summary>
        bool CheckCardNumber(string cardNum, string channelGroup)
        {
            string functionName = "CheckCardNumber";
            Trace.TrcStartMethod(functionName);
            WsResponseBase response = ObrolixConsumerInstance.CheckCustomer(new WsCustomerRequest(cardNum, channelGroup));
            if (!response.Success || (response.Success && !string.IsNullOrEmpty(response.ErrorMessage)))
            {
                Trace.Trc(functionName, "Card not found." + response.ErrorMessage + " Error Code " + response.ErrorCode);
                Library.BL.MsgWarning(Trl.T("Card not found"));
            }
            Trace.TrcEndMethod(functionName);
            return response.Success;
        }

        /// <summary>
        /// Copies points from the response before Success is checked, so the out value is set on
        /// both outcomes. OnAfterCustomerAdded uses it only when the method returns true.
        /// </summary>
        bool GetPointsBalance(string cardNum, string channelGroup, out int points)
        {
            string functionName = "GetPointsBalance";
            Trace.TrcStartMethod(functionName);
            WsPointBalanceResponse response = ObrolixConsumerInstance.GetPointsBalance(new WsCustomerRequest(cardNum, channelGroup));
            points = response.Points;
            Trace.TrcEndMethod(functionName);
            return response.Success;
        }       

        /// <summary>
        /// A card number that does not match CustomerPattern is accepted as it is (Result true)
        /// without any service call. A matching card that the service rejects ends with Handled
        /// true and Result false. An accepted card marks the customer, and Result becomes true only
        /// if the balance lookup also succeeds.
        /// </summary>
        public EventsResult OnAfterCustomerAdded(TransCustomer customer)
        {
            EventsResult eventResult = new EventsResult();
            eventResult.Handled = true;

            if (!Regex.IsMatch(customer.Data.CardNum, Library.CustomerPattern.ToString(), RegexOptions.IgnoreCase))
            {
                eventResult.Result = true;
                return eventResult;
            }
            if (!CheckCardNumber(customer.Data.CardNum, Library.GetChannelGroup(Library.BL.CurrentTransaction)))
            {
                return eventResult;
            }
            customer.IsObrolixCustomer(true);

            // Cleared before the lookup so that a failed lookup leaves zero rather than the
            // balance of an earlier customer.
            _pointsBalance = 0;
            if (GetPointsBalance(customer.Data.CardNum, Library.GetChannelGroup(Library.BL.CurrentTransaction), out int points))
            {
                _pointsBalance = points;
                eventResult.Result = true;
                // The item list is refreshed only after a successful lookup, once the balance is
                // known.
                Library.BL.RefreshTransactionItems(false);
            }
            
            return eventResult;
        }

        /// <summary>
        /// Returns the cached balance with Handled and Result true and makes no service call. The
        /// value is therefore whatever OnAfterCustomerAdded last stored, or zero after a reset.
        /// </summary>
        public EventsResult OnGetPointCampaignEvent(out int points)
        {
            string functionName = "OnGetPointCampaignEvent";
            points = 0;
            EventsResult eventResult = new EventsResult { Handled = true};
            try
            {                
                points = _pointsBalance;
                eventResult.Result = true;
            }
            catch (Exception ex)
            {
                Trace.TrcException(functionName, ex);
            }
            return eventResult;
        }

        /// <summary>
        /// Gives the same answer as OnGetPointCampaignEvent, so both point events always report the
        /// same number.
        /// </summary>
        public EventsResult OnGetPointSumEvent(out int points)
        {
            string functionName = "OnGetPointSumEvent";
            points = 0;
            EventsResult eventResult = new EventsResult { Handled = true };
            try
            {
                points = _pointsBalance;
                eventResult.Result = true;
            }
            catch (Exception ex)
            {
                Trace.TrcException(functionName, ex);
            }
            return eventResult;
        }

        /// <summary>
        /// A barcode that does not match CouponPattern returns with nothing set. Once the barcode
        /// matches, Handled is true whatever follows. Result becomes true only when the service
        /// accepts the coupon and the coupon is not already in the transaction, in which case it is
        /// added. Exceptions are traced and leave Result unset.
        /// </summary>
        public EventsResult OnBarcodeNotFound(BarcodeInfo barcodeInfo)
        {
            string functionName = "OnBarcodeNotFound";
            EventsResult eventResult = new EventsResult();
            try
            {
                if (!Regex.IsMatch(barcodeInfo.Barcode, Library.CouponPattern.ToString(), RegexOptions.IgnoreCase)) return eventResult;

                eventResult.Handled = true;
                if (!CheckCoupon(barcodeInfo.Barcode, Library.GetChannelGroup(Library.BL.CurrentTransaction), Library.BL.DB.DefaultLanguage)) return eventResult;

                // Looks up by coupon code so that scanning the same coupon twice shows a notice
                // instead of adding it a second time.
                if (Library.BL.CurrentTransaction.TransObrolixCouponByCode(barcodeInfo.Barcode))
                {
                    Library.BL.MsgInfo(Trl.T("Coupon already present in transaction"));
                    return eventResult;
                }
                Library.BL.CurrentTransaction.AddTransObrolixCoupon(Library.BL, barcodeInfo.Barcode);

                eventResult.Result = true;
            }
            catch (Exception ex)
            {
                Trace.TrcException(functionName, ex);
            }
            return eventResult;
        }

        /// <summary>
        /// Card reads are not handled here; a new result is returned with nothing set.
        /// </summary>
        public EventsResult OnCardRead(CardInfo info)
        {
            EventsResult eventResult = new EventsResult();

            return eventResult;
        }

        /// <summary>
        /// Validity comes from response.Valid alone. The message shown prefers ErrorMessage and
        /// falls back to Message when ErrorMessage is null or empty.
        /// </summary>
        bool CheckCoupon(string track, string channelGroup, string language)
        {
            string functionName = "CheckCoupon";
            Trace.TrcStartMethod(functionName);
            CouponResponse response = ObrolixConsumerInstance.CheckCoupon(new Coupon(track, channelGroup, language));            
            if (!response.Valid)
            {
                Library.BL.MsgInfo(string.Format(Trl.T("Coupon not valid: {0}"), (!string.IsNullOrEmpty(response.ErrorMessage) ? response.ErrorMessage : response.Message)));
            }
            Trace.TrcEndMethod(functionName);
            return response.Valid;
        }

        /// <summary>
        /// Acts only for function codes 19 and 45. If multisplit is blocked, or the user declines
        /// the removal question, the result is marked Handled and Result true and nothing is
        /// removed. Otherwise the customer, coupons and bonus items are removed, the items are
        /// refreshed, and the result returns without Handled or Result set.
        /// </summary>
        public EventsResult OnBeforeKeyPress(KeyData key)
        {
            EventsResult eventResult = new EventsResult();

            if (key.FunctionCode == 19 || key.FunctionCode == 45)
            {
                if (!IsMultisplitAllowed())
                {
                    Library.BL.MsgInfo(Trl.T("Multi split/divide into operation not allowed"));
                    eventResult.Handled = true; eventResult.Result = true;
                    return eventResult;
                }

                bool hasCustomer = Library.BL.CurrentTransaction.GetTransactionItems<TransCustomer>().Any();
                bool hasCoupon = Library.BL.CurrentTransaction.GetTransactionItems<TransObrolixCoupon>().Any();
                bool hasGift = Library.BL.CurrentTransaction.GetTransactionItems<TransArticle>().Any(item => item.ObrolixBonusItem());
                bool hasDiscount = Library.BL.CurrentTransaction.GetTransactionItems<TransDiscount>().Any(item => !string.IsNullOrEmpty(item.ObrolixPromotionCode()));

                // The question is asked only when at least one loyalty-related item is present;
                // with none, removal runs without asking. Each item that is present adds its own
                // translated line to the message, and the last argument supplies the closing
                // question.
                if (hasCustomer || hasCoupon || hasDiscount || hasGift)
                {
                    if (!Library.BL.MsgQuestion(string.Format(Trl.T("THE FOLLOWING ITEMS WILL BE REMOVED: {0}{1}{2}{3}{4}"),
                        hasCustomer ? Trl.T("CUSTOMER \n") : string.Empty,
                        hasCoupon ? Trl.T("COUPON \n") : string.Empty,
                        hasDiscount ? Trl.T("DISCOUNT \n") : string.Empty,
                        hasGift ? Trl.T("GIFT \n") : string.Empty,
                        Trl.T("DO YOU WANT TO PROCEED?"))))
                    {
                        eventResult.Handled = true; eventResult.Result = true;
                        return eventResult;
                    }
                }
                Library.BL.CurrentTransaction.RemoveCustomer(Library.BL);
                Library.BL.CurrentTransaction.RemoveObrolixCoupons();
                Library.BL.CurrentTransaction.RemoveObrolixBonusItem();
                Library.BL.RefreshTransactionItems(false);

            }
            return eventResult;
        }

        bool IsMultisplitAllowed()
        {
            // The profit-centre lock is consulted only for Zensaro orders that are neither dine-in
            // nor already paid.
            if (!Library.BL.CurrentTransaction.IsZensaroOrder()) return true;
            if (Library.BL.CurrentTransaction.IsDineIn()) return true;
            if (Library.BL.CurrentTransaction.IsOrderPaid()) return true;

            return !IsProfitCenterLocked();
        }

        /// <summary>
        /// Runs the lock query for the transaction's channel, converted to an integer, and reads
        /// lock_multisplit from the first row. An empty channel, no rows or any exception yields
        /// false, and false is also the default passed to SafeConvert.ToBoolean. Multisplit
        /// therefore stays allowed when the lock cannot be read.
        /// </summary>
        bool IsProfitCenterLocked()
        {
            string channel = Library.BL.CurrentTransaction.GetChannel(Library.BL);
            if (string.IsNullOrEmpty(channel)) return false;
            try
            {
                System.Data.DataTable datatable = Library.BL.DB.ExecuteDataTable(SqlQueryBuilder.ProfitCenterLockedStatement(SafeConvert.ToInt32(channel)));
                if (datatable != null && datatable.Rows.Count > 0)
                {
                    return SafeConvert.ToBoolean(datatable.Rows[0]["lock_multisplit"], false);
                }
                return false;
            }
            catch (Exception ex)
            {
                Trace.TrcException(ex);
                return false;
            }
        }

        /// <summary>
        /// Does no work and returns a new result with neither Handled nor Result set. The other
        /// empty handlers that follow behave the same way.
        /// </summary>
        public EventsResult OnBeforeCommitTransaction(Transaction transaction)
        {
            EventsResult eventResult = new EventsResult();

            return eventResult;
        }

        public EventsResult OnAfterCloseTransaction(Transaction transaction)
        {
            EventsResult eventResult = new EventsResult();
            
            return eventResult;
        }

        public EventsResult OnAfterDeleteItem(TransItem item)
        {
            EventsResult eventResult = new EventsResult();

            return eventResult;
        }

        public EventsResult OnAfterDeleteModifyTransaction(Transaction transaction, DeleteTypes deleteType, bool interactive)
        {
            EventsResult eventResult = new EventsResult();

            return eventResult;
        }

        public EventsResult OnBeforeDeleteModifyTransaction(Transaction transaction, DeleteTypes deleteType, bool interactive)
        {
            EventsResult eventResult = new EventsResult();

            return eventResult;
        }

        public EventsResult OnAfterAddItem(TransItem item)
        {
            EventsResult eventResult = new EventsResult();

            return eventResult;
        }

        public EventsResult OnAbortCloseTransaction(Transaction transaction, BLogic.CloseTransactionStatus status)
        {
            EventsResult eventResult = new EventsResult();

            return eventResult;
        }

        public EventsResult OnAfterManualChangeItemQuantityOrPrice(TransItem transItem)
        {
            EventsResult eventResult = new EventsResult();

            return eventResult;
        }

        public EventsResult OnAfterCalculateTransTotal(Transaction transaction)
        {
            EventsResult eventResult = new EventsResult();

            return eventResult;
        }

        public EventsResult OnPromoCheckWhoAndWhen(Transaction transaction, bool singleItemOnly, bool suggestedSale, List<TmpPromotion> validPromotions)
        {
            EventsResult eventResult = new EventsResult();

            return eventResult;
        }

        /// <summary>
        /// Clears the cached balance so that a new transaction does not report the previous
        /// customer's points.
        /// </summary>
        public void OnAfterInitTransaction()
        {
            _pointsBalance = 0;
            
        }

        public EventsResult OnBeforeDeleteItem(TransItem item)
        {
            EventsResult eventResult = new EventsResult();

            return eventResult;
        }        

        public EventsResult OnAllowCloseTransaction(Transaction transaction)
        {
            EventsResult eventResult = new EventsResult();

            return eventResult;
        }
    }
}
