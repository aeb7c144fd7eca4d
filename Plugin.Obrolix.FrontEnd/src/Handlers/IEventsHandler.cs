/*
 * Declares the transaction, item, device and promotion events that a handler answers. Every member
 * except OnAfterInitTransaction returns an EventsResult carrying Handled and Result flags. The two
 * point events also hand back a points value through an out parameter.
 */
using System.Collections.Generic;
using QUAVORIX.FrontEnd.BusinessLogic;
using static QUAVORIX.FrontEnd.BusinessLogic.DataClasses.BusinessDataEvents;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Core.DataClasses;
using static QUAVORIX.FrontEnd.BusinessLogic.TransactionResumeData;
using QUAVORIX.Promotion.Interop;


namespace Plugin.Obrolix.FrontEnd.Handlers
{
    public interface IEventsHandler
    {
        EventsResult OnBeforeKeyPress(KeyData key);
        EventsResult OnAfterCustomerAdded(TransCustomer customer);
        EventsResult OnBeforeCommitTransaction(Transaction transaction);
        EventsResult OnAfterCloseTransaction(Transaction transaction);
        EventsResult OnAfterDeleteItem(TransItem item);
        EventsResult OnAfterDeleteModifyTransaction(Transaction transaction, DeleteTypes deleteType, bool interactive);
        EventsResult OnBeforeDeleteModifyTransaction(Transaction transaction, DeleteTypes deleteType, bool interactive);
        EventsResult OnAfterAddItem(TransItem item);
        EventsResult OnAbortCloseTransaction(Transaction transaction, BLogic.CloseTransactionStatus status);
        EventsResult OnAfterCalculateTransTotal(Transaction transaction);
        EventsResult OnAfterManualChangeItemQuantityOrPrice(TransItem transItem);
        EventsResult OnCardRead(CardInfo info);
        EventsResult OnBarcodeNotFound(BarcodeInfo barcodeInfo);
        /// <summary>
        /// Implementations must assign points, as C# requires for out parameters, even on paths
        /// that report failure.
        /// </summary>
        EventsResult OnGetPointCampaignEvent(out int points);
        EventsResult OnGetPointSumEvent(out int points);
        EventsResult OnPromoCheckWhoAndWhen(Transaction transaction, bool singleItemOnly, bool suggestedSale, List<TmpPromotion> validPromotions);
        /// <summary>
        /// The only event that returns nothing, so an implementation cannot report handling or
        /// failure through it.
        /// </summary>
        void OnAfterInitTransaction();
        EventsResult OnBeforeDeleteItem(TransItem item);
        EventsResult OnAllowCloseTransaction(Transaction transaction);
    }
}
