/*
 * Transaction-level helpers for the plugin's promotion discounts, send status, coupons, cart data
 * and gift or bonus articles. Promotion discounts are recognised only by a non-empty promotion
 * code. UpdateTransArticlesDiscounts writes those codes into the trans_article_discounts table,
 * and ClearObrolixTransDiscount removes those discounts from the transaction. One
 * TransObrolixStatus item records the send state and attempt counts, coupons are
 * TransObrolixCoupon items, and the cart response and counter live in custom fields. GetChannel
 * resolves a profit center id through the Calrafen extension or through the transaction, hall,
 * till and shop in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Plugin.Obrolix.SharedClasses;
using Plugin.Obrolix.SharedClasses.Enums;
using Plugin.OrderAndDelivery.SharedClasses;
using Plugin.Calrafen.TransactionExtension.FrontEnd;
using Plugin.Calrafen.TransactionExtension.FrontEnd.TransItems;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Utilities;
using Valnotia.Diagnostic;
using Plugin.Obrolix.Consumer.DataClasses;

namespace Plugin.Obrolix.FrontEnd
{
    internal static class TransactionExtensions
    {
        #region Extensions TransDiscount

        /// <summary>
        /// Saves the promotion code of each promotion discount owned by a TransArticle and skips
        /// discounts with other owners. Any exception is traced and swallowed, so it never reaches
        /// the caller.
        /// </summary>
        internal static void UpdateTransArticlesDiscounts(this Transaction transaction, BLogic bLogic)
        {
            const string methodName = "UpdateTransArticlesDiscounts";
            try
            {
                var obrolixDiscounts = ObrolixTransactionDiscount(transaction)
                    .Where(x => x.Owner is TransArticle);
                if (obrolixDiscounts == null)
                    return;

                obrolixDiscounts.ToList().ForEach(item => { UpdateTransArticleDiscount(item, bLogic); });
            }
            catch (Exception exception)
            {
                Trace.TrcException(methodName, exception);
            }
        }

        /// <summary>
        /// The owner is cast straight to TransArticle, so any other owner throws, and the error is
        /// only traced.
        /// </summary>
        private static void UpdateTransArticleDiscount(TransDiscount transDiscount, BLogic bLogic)
        {
            const string methodName = "UpdateTransArticleDiscount";
            try
            {
                // Rows are matched only where the stored article and discount hash codes equal
                // these runtime values. The numeric hash codes are inlined unquoted, and only the
                // promotion code and GUID go through SqlHelper.Quote.
                var code = ((TransArticle) transDiscount.Owner).GetHashCode().ToString();
                if (string.IsNullOrEmpty(code))
                    return;

                // The UPDATE runs as a PreStatement of an otherwise empty DbComplexRecord, and the
                // transaction_id subquery limits it to the transaction with this GUID.
                var complexRecord = new DbComplexRecord
                {
                    PreStatements = new List<string>
                    {
                        $@"UPDATE trans_article_discounts 
                        SET obrolix_promotion_code = {SqlHelper.Quote(transDiscount.ObrolixPromotionCode())} 
                        WHERE article_hash_code IN ({code}) 
                        AND discount_hash_code = {transDiscount.GetHashCode()}
                        AND transaction_id IN 
                        ( 
                          SELECT id 
                          FROM transactions 
                          WHERE guid = {SqlHelper.Quote(transDiscount.OwnerTransaction.GUID)}
                        )"
                    }
                };
                bLogic.DB.InsertComplexRecord(complexRecord, true);
            }
            catch (Exception exception)
            {
                Trace.TrcException(methodName, exception);
            }
        }

        /// <summary>
        /// Lazy query: callers that remove items take a ToList snapshot first, so the removals
        /// happen after the filter has run.
        /// </summary>
        private static IEnumerable<TransDiscount> ObrolixTransactionDiscount(this Transaction transaction)
        {
            return transaction.GetTransactionItems<TransDiscount>().Where(
                x => !string.IsNullOrEmpty(x.ObrolixPromotionCode()));
        }

        /// <summary>
        /// A null transaction is ignored. Each promotion discount is detached from both its owner
        /// and the transaction.
        /// </summary>
        internal static void ClearObrolixTransDiscount(this Transaction transaction)
        {
            if (transaction == null)
                return;

            var items = transaction.ObrolixTransactionDiscount();
            if (items == null)
                return;

            items.ToList().ForEach(RemoveTransDiscount);
        }

        internal static void RemoveTransDiscount(this TransDiscount toRemove)
        {
            // Both links are tried, and each step is skipped when its link is null.
            toRemove?.Owner?.RemoveItem(toRemove);
            toRemove?.OwnerTransaction?.RemoveItem(toRemove);
        }

        #endregion

        #region Extensions TransObrolixStatus

        internal static TransObrolixStatus TransObrolixStatus(this Transaction transaction)
        {
            return transaction.GetTransactionItems<TransObrolixStatus>().FirstOrDefault();
        }

        internal static void ClearTransObrolixStatus(this Transaction transaction)
        {
            transaction.GetTransactionItems<TransObrolixStatus>().ForEach(RemoveTransEvent);
        }

        /// <summary>
        /// Any earlier status is cleared first, so a transaction holds at most one status item;
        /// TransObrolixStatus reads only the first.
        /// </summary>
        private static void AddTransObrolixStatus(Transaction transaction, BLogic bLogic, ObrolixSendStatus sendStatus,
            int attempts, int maxAttempts)
        {
            transaction.ClearTransObrolixStatus();
            // Attempts holds the maximum and ResidualAttempts the remaining count. Both public
            // wrappers pass maxAttempts for both, so maxAttempts 3 starts as 3 of 3.
            var item = new TransObrolixStatus {Attempts = maxAttempts, ResidualAttempts = attempts, Status = sendStatus};
            transaction.AddItemNoCheck(bLogic, item);
        }

        /// <summary>
        /// Replaces any earlier status with ToSend and a full attempt budget. The DoNotSend variant
        /// below does the same with DoNotSend.
        /// </summary>
        internal static void AddTransObrolixStatusToSend(this Transaction transaction, BLogic bLogic, int maxAttempts)
        {
            AddTransObrolixStatus(transaction, bLogic, ObrolixSendStatus.ToSend, maxAttempts, maxAttempts);
        }

        internal static void AddTransObrolixStatusDoNotSend(this Transaction transaction, BLogic bLogic, int maxAttempts)
        {
            AddTransObrolixStatus(transaction, bLogic, ObrolixSendStatus.DoNotSend, maxAttempts, maxAttempts);
        }

        internal static void RemoveTransEvent(this TransObrolixStatus toRemove)
        {
            // The status is removed from its owning item when it has one, or else from the
            // transaction itself.
            var transItem = toRemove.Owner ?? toRemove.OwnerTransaction;
            transItem?.RemoveItem(toRemove);
        }

        #endregion

        #region Extensions TransObrolixCoupon

        /// <summary>
        /// Adds the coupon without checking for an existing one with the same code, so
        /// TransObrolixCouponByCode is the way to test first.
        /// </summary>
        internal static void AddTransObrolixCoupon(this Transaction transaction, BLogic bLogic, string couponCode)
        {
            transaction.AddItem(bLogic, new TransObrolixCoupon(transaction, couponCode));
        }

        internal static bool TransObrolixCouponByCode(this Transaction transaction, string couponCode)
        {
            // Returns only whether some coupon's Code equals the given code exactly.
            return transaction
                .GetTransactionItems<TransObrolixCoupon>()
                .Any(x => x.Code == couponCode);
        }

        internal static void RemoveObrolixCoupons(this Transaction transaction)
        {
            transaction.GetTransactionItems<TransObrolixCoupon>().ForEach(RemoveCoupon);
        }

        private static void RemoveCoupon(TransObrolixCoupon coupon)
        {
            var transItemOwner = coupon.Owner ?? coupon.OwnerTransaction;
            transItemOwner?.RemoveItem(coupon);
        }

        #endregion

        #region Transaction Extensions

        private static string _customFieldCart = "CART_ITEM";

        internal static void RemoveCartReponse(this Transaction transaction)
        {
            transaction.DeleteCustomField(_customFieldCart);
        }

        internal static void CartResponse(this Transaction transaction, WsCartResponse cartResponse)
        {
            // The response is serialized by Utils.GetDataFromObject under CART_ITEM, and the
            // reader below reverses this with GetObjectFromData.
            transaction.SetCustomField(_customFieldCart, Utils.GetDataFromObject(cartResponse));
        }

        internal static WsCartResponse CartResponse(this Transaction transaction)
        {
            // A missing field gives null without any attempt to deserialize. A value that fails to
            // deserialize also gives null instead of throwing.
            if (transaction.GetCustomField(_customFieldCart) == null)
                return null;
            try
            {
                return Utils.GetObjectFromData<WsCartResponse>(
                    SafeConvert.ToString(transaction.GetCustomField(_customFieldCart)));
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static string _customFieldCartCounter = "CART_COUNTER";

        internal static void CartCounter(this Transaction transaction, int value)
        {
            transaction.SetCustomField(_customFieldCartCounter, value);
        }

        internal static int CartCounter(this Transaction transaction)
        {
            return SafeConvert.ToInt32(transaction.GetCustomField(_customFieldCartCounter));
        }

        internal static void RemoveCartCounter(this Transaction transaction)
        {
            transaction.DeleteCustomField(_customFieldCartCounter);
        }

        internal static bool IsOrderPaid(this Transaction transaction)
        {
            // Needs at least one payment and an amount to pay of exactly zero. A zero-total
            // transaction with no payments is therefore not paid, and any remaining amount, of
            // either sign, gives false.
            return transaction.GetTransactionItems<TransPayment>().Any()
                   && transaction.AmountToPay() == 0;
        }

        internal static bool IsZensaroOrder(this Transaction transaction)
        {
            return transaction.TransOrder() != null;
        }

        internal static bool IsDineIn(this Transaction transaction)
        {
            var transOrder = transaction.TransOrder();
            // Dine-in needs a TransOrder whose OrderType is OrderTypes.DineIn, so no order means
            // false.
            return (transOrder != null) && (transOrder.OrderType == OrderTypes.DineIn);
        }

        internal static TransOrder TransOrder(this Transaction transaction)
        {
            return transaction.GetTransactionItems<TransOrder>().FirstOrDefault();
        }

        internal static int ProfitCenterId(this Transaction transaction)
        {
            // The transaction's own profit_center_id custom field, which is the first level that
            // CurrentProfitCenter checks.
            return SafeConvert.ToInt32(transaction.GetCustomField("profit_center_id"));
        }

        internal static TransCalrafenTransactions AdditionalTransactionInfo(this Transaction transaction)
        {
            return transaction.GetTransactionItems<TransCalrafenTransactions>().FirstOrDefault();
        }

        internal static string GetChannel(this Transaction transaction, BLogic bLogic)
        {
            const string methodName = "GetChannel";

            Trace.TrcStartMethod(methodName);
            var currentProfitCenter = new int?();
            try
            {
                // A Calrafen transaction record takes priority: when one is found, its
                // ProfitCenterId is returned and the hall, till and shop levels are never checked.
                var transCalrafenTransactions = CalrafenTransactionExtensionPlugin.GetCalrafenTransaction(transaction, bLogic,
                    true);
                if (transCalrafenTransactions != null)
                {
                    Trace.Trc(methodName, "channel retrieved from calrafen transaction extension: "
                                          + transCalrafenTransactions.ProfitCenterId);
                    return transCalrafenTransactions.ProfitCenterId.ToString();
                }

                // A transaction with no table or hall looks up hall id 0, and CurrentProfitCenter
                // accepts a null hall.
                var dbHall = bLogic.DB.GetHallByID(transaction.Table?.Hall?.ID ?? 0);

                currentProfitCenter = CurrentProfitCenter(transaction, dbHall, bLogic);
                // When no level gives a non-zero id, the nullable has no value and ToString
                // returns an empty string.
                return currentProfitCenter.ToString();
            }
            catch (Exception exception)
            {
                Trace.TrcException(methodName, exception);
                // currentProfitCenter is still null at every point that can throw, so a failure
                // also yields an empty string.
                return currentProfitCenter.ToString();
            }
            finally
            {
                Trace.TrcEndMethod(methodName);
            }
        }

        /// <summary>
        /// Moves to the next level while the id is still 0: transaction field, hall, till default,
        /// then shop default. With transaction 0, hall 0 and till 12 it returns 12 without reading
        /// the shop. With all four at 0 it returns null.
        /// </summary>
        private static int? CurrentProfitCenter(Transaction transaction, DbHall hall, BLogic bLogic)
        {
            var currentProfitCenter = transaction.ProfitCenterId();
            if (currentProfitCenter == 0)
                currentProfitCenter = hall?.ProfitCenter() ?? 0;
            if (currentProfitCenter == 0)
                currentProfitCenter = bLogic.DB.Till.DefaultProfitCenter();
            if (currentProfitCenter == 0)
                currentProfitCenter = bLogic.DB.Shop.DefaultProfitCenter();

            return currentProfitCenter == 0 ? new int?() : currentProfitCenter;
        }

        /// <summary>
        /// Adds the Discount of each article that is not in a menu, not deleted, not discarded and
        /// non-zero, plus each non-deleted menu's Discount, keeping the sign. An article with 2.00
        /// and a menu with 3.00 give 5.00.
        /// </summary>
        internal static decimal CalculateTotalDiscounts(this Transaction transaction)
        {
            var total = new decimal();
            transaction.GetTransactionItems<TransArticle>()
                .Where(x =>
                     !x.BelongsToMenu &&
                    !x.Deleted &&
                    !x.Discarded &&
                    Math.Abs(x.Discount) > 0)
               .ToList()
                .ForEach(transArticle => { total += transArticle.Discount; });

            transaction.GetTransactionItems<TransMenu>().Where(x => !x.Deleted)
                .ToList()
                .ForEach(transMenu => { total += transMenu.Discount; });
            return total;
        }

        #endregion

        #region Extensions Gift/Bonus Item

        /// <summary>
        /// Bonus articles are removed outright, from their owner item when they have one or else
        /// from the transaction.
        /// </summary>
        internal static void RemoveObrolixBonusItem(this Transaction transaction)
        {
            var giftItems = transaction.GetTransactionItems<TransArticle>()
                .Where(item => item.ObrolixBonusItem()).ToList();

            giftItems.ForEach(RemoveGift);
        }

        /// <summary>
        /// Gift articles stay in the transaction, but each loses its gift flag and the gift causal
        /// given by giftArticleCausalId.
        /// </summary>
        internal static void RemoveObrolixGift(this Transaction transaction, BLogic bl, int giftArticleCausalId)
        {
            var giftItems = transaction.GetTransactionItems<TransArticle>()
                .Where(item => item.ObrolixGift()).ToList();

            giftItems.ForEach(item => { item.RestoreOriginalArticle(bl, giftArticleCausalId); });
        }

        private static void RemoveGift(TransArticle article)
        {
            var transItemOwner = article.Owner ?? article.OwnerTransaction;
            transItemOwner?.RemoveItem(article);
        }

        private static void RestoreOriginalArticle(this TransArticle article, BLogic bl, int giftArticleCausalId)
        {
            var transItemOwner = article.Owner ?? article.OwnerTransaction;
            // Articles with no owner or transaction are left untouched.
            if (transItemOwner == null)
                return;

            article.RemoveObrolixGiftField();
            // The causal is removed through bl.CurrentTransaction with type
            // DbArticleCausal.Types.Gift.
            bl.RemoveTransactionItemCausal(bl.CurrentTransaction, article, giftArticleCausalId,
                DbArticleCausal.Types.Gift);
        }

        #endregion
    }
}
