/*
 * Builds the settings object that a drawer count dialog or drawer printout works from, for a given
 * shift and kind of count. InitializeParameter first tries to reuse a stored dump-closing count.
 * Otherwise it fills the passed-in parameter object with lookup lists, the shift's time range, any
 * existing count and its items, and the tolerance and retry limits. For interactive final or
 * checked counts it also loads the expected payment totals. SetCurrencyDetailsInformation then
 * records, for each currency, whether it has denominations.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.DatabaseManager;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    /// <summary>
    /// BLogic is the core class of POS, all POS functions are implemented there. It contains the local database.
    /// All function implementations are distributed in many implementation files (BLxxxx.cs). Since this class
    /// is too big for coding it is devided this way.
    /// </summary>
    public partial class BLogic : MarshalByRefObject, IDisposable, IArticleLogic, IBarcodeLogic, ITransactionLogic, IVersionRepository
    {
        /// <summary>
        /// The passed-in param is filled in and returned as it is, unless a restored dump count is
        /// returned in its place.
        /// </summary>
        private DrawerContentsParameters InitializeParameter(DbShift currentShift, DrawerContentsParameters param, DrawerCountType drawerCountType, CallingDrawerCount callingDrawerCount, bool printExistingCount)
        {
            //if we are dumping the drawer and we are not printing Draweroutput try to
            //restore the last dump drawer count

            if (DB.Till.DumpClosing && drawerCountType != DrawerCountType.PrintOnly
                && drawerCountType != DrawerCountType.PrintOnlyAndCheck
                && RestoreDumpDrawerCount(out DrawerContentsParameters retParameters,
                    drawerCountType == DrawerCountType.Initial, CurrentOperator))
            {
                return retParameters;
            }
            // The voucher and payment lists are loaded in the current operator's language.
            param.CurrenciesDC = DB.GetCurrencies();
            param.CreditCardsDC = DB.GetCreditCards(false);
            param.VouchersDC = DB.GetVouchers(false, Trl.OperatorLanguageID);
            param.PaymentsDC = DB.GetPayments(Trl.OperatorLanguageID);
            param.NoteAmountsDC = DB.GetNoteAmounts();
            param.NoteInputMode = DB.Shop.DrawerCashCountMode;
            param.IsCalledByFunction = callingDrawerCount == CallingDrawerCount.ByFunction;
            if (currentShift != null)
            {
                param.ShiftOpeningDate = currentShift.OpeningDate;
                // For a shift that is still open, the range ends at the current system time.
                param.ShiftClosingDate = currentShift.Open ? SystemTime : currentShift.ClosingDate;
            }

            if (drawerCountType == DrawerCountType.Final)
            {
                // The payment filter setting is applied only to final counts.
                param.FilterPaymentItems = DB.Shop.DrawerFilterPayments;
            }

            // A new count record gets operator ID 0 when no operator is logged on.
            DbDrawerCount drawerCount = new DbDrawerCount()
            {
                OperatorID = CurrentOperator != null ? CurrentOperator.ID : 0
            };

            if (drawerCountType != DrawerCountType.PrintOnly)
            {
                // An existing initial or final count for the shift is reused, and its items are
                // appended to param.DrawerCountItems. The operator therefore sees the earlier
                // count and not an empty one.
                if (drawerCountType == DrawerCountType.Initial && currentShift.InitialDrawerCount != null)
                {
                    drawerCount = currentShift.InitialDrawerCount;
                    param.DrawerCountItems.AddRange(currentShift.InitialDrawerCountItems);
                }
                else if (drawerCountType == DrawerCountType.Final && currentShift.FinalDrawerCount != null)
                {
                    drawerCount = currentShift.FinalDrawerCount;
                    param.DrawerCountItems.AddRange(currentShift.FinalDrawerCountItems);
                }
                // The operator doing this count replaces the operator stored on a reused record.
                if (drawerCount != null && CurrentOperator != null)
                {
                    drawerCount.OperatorID = CurrentOperator.ID;
                }

                // Final and checked counts carry the shift's initial count: its new cash amount
                // goes into the parameters, and its counted cash and currency amounts are copied
                // into this count record.
                if (currentShift.InitialDrawerCount != null && (drawerCountType == DrawerCountType.Final || drawerCountType == DrawerCountType.PrintOnlyAndCheck))
                {
                    param.InitialDrawerCountAmount = currentShift.InitialDrawerCount.NewCashAmount;
                    drawerCount.InitialCashAmount = currentShift.InitialDrawerCount.CountedCashAmount;
                    drawerCount.InitialCurrenciesAmount = currentShift.InitialDrawerCount.CountedCurrenciesAmount;
                }

                // Background calls leave the flag and timestamp as they are, so a reused record
                // keeps its stored time.
                if (callingDrawerCount != CallingDrawerCount.BackGround)
                {
                    drawerCount.IsInitDrawerCount = drawerCountType == DrawerCountType.Initial;
                    drawerCount.TimeStamp = SystemTime;
                }

                param.FinalDrawerCountMandatory = DB.Shop.FinalDrawerCountMandatory;
                param.InitialDrawerCountMandatory = DB.Shop.InitialDrawerCountMandatory;
                // PrintOnlyAndCheck allows unlimited retries; other count types use the shop's
                // retry setting.
                param.MaxRetriesAllowed = (drawerCountType == DrawerCountType.PrintOnlyAndCheck) ? Int32.MaxValue : DB.Shop.DrawerCountRetries;
                param.MaxCashDifference = DB.Shop.MaxCashDifference;

                DbOperator shiftOperatorCredentials = DB.GetOperatorByID(currentShift.OperatorID);
                param.ShiftOperatorCredentials = shiftOperatorCredentials;
                param.DrawerUsed = currentShift.DrawerUsed;
                param.Training = this.Training;
                param.DrawerCount = drawerCount;
            }
            else
            {
                // For a plain printout, the maximum values remove the cash difference and retry
                // limits.
                param.MaxCashDifference = decimal.MaxValue;
                param.MaxRetriesAllowed = Int32.MaxValue;

                if (callingDrawerCount != CallingDrawerCount.BackGround)
                {
                    drawerCount.TimeStamp = SystemTime;
                }

                param.DrawerCount = drawerCount;

                if (CurrentOperator != null)
                {
                    // A plain printout does not read the shift, so the current operator stands in
                    // as the credentials.
                    param.ShiftOperatorCredentials = CurrentOperator;
                }
            }
            // PrintOnlyAndCheck counts as print-only but still shows the tolerance form; only
            // PrintOnly hides it.
            param.IsPrintOnly = drawerCountType == DrawerCountType.PrintOnly || drawerCountType == DrawerCountType.PrintOnlyAndCheck;
            param.HideToleranceForm = drawerCountType == DrawerCountType.PrintOnly;
            param.DrawerCreditCardsDetails = DB.Shop.DrawerCreditCardsDetails;
            param.DrawerChequesDetails = DB.Shop.DrawerChequesDetails;
            SetCurrencyDetailsInformation(param);
            var report = new ReportGenerator(this);
            // Expected payment totals are loaded only for interactive counts that are not reprints
            // of an existing count, and only for final or checked counts.
            if (drawerCountType != DrawerCountType.PrintOnly && !printExistingCount && callingDrawerCount != CallingDrawerCount.BackGround)
            {
                // A closing date of DateTime.MinValue means the shift has not been closed.
                bool isClosedShift = currentShift.ClosingDate > DateTime.MinValue;
                // Cached data is used when the database is offline, when offline transaction files
                // are pending, when files that failed to send fall within the shift's range, or
                // when the shift is an end-of-day shift.
                bool loadDataFromCacheIfOffline = !DBM.Online || DB.OfflineTransactionsFilesCount > 0 || DB.FailedToSendTransactionsFilesPresent(currentShift.OpeningDate, (isClosedShift) ? currentShift.ClosingDate : DateTime.Now) || currentShift.Type == DbShift.ClosingType.EndOfDay;
                if (drawerCountType == DrawerCountType.Final || drawerCountType == DrawerCountType.PrintOnlyAndCheck)
                {
                    // The totals cover the shift's till and operator, from its opening up to its
                    // closing date, or up to now if it is still open.
                    GetPaymentsAmount(report, param, currentShift.OpeningDate, (!currentShift.Open ? currentShift.ClosingDate : SystemTime), currentShift.TillID, currentShift.OperatorID, Trl.OperatorLanguageID, loadDataFromCacheIfOffline, Training);
                }
            }
            return param;

        }
        /// <summary>
        /// Sets one flag per currency row: true if at least one denomination row exists. For
        /// example, a currency with ID 3 and two denomination rows gives 3 → true; a currency with
        /// no rows gives false.
        /// </summary>
        private void SetCurrencyDetailsInformation(DrawerContentsParameters param)
         {
             DataTable allCurrencies = this.DB.ExecuteDataTable("SELECT * FROM currencies");

             foreach (DataRow currencyRow in allCurrencies.Rows)
             {
                // One denomination query runs for each currency, and the ID is converted through
                // SqlHelper.TO_NUMBER.
                string query = String.Format("select * from currency_denominations where currency_id={0}",
                    SqlHelper.TO_NUMBER(SafeConvert.ToInt32(currencyRow["ID"])));
                 DataTable dt = this.DB.ExecuteDataTable(query);
                 if (dt != null && dt.Rows.Count > 0)
                 {
                     param.DrawerCurrenciesDetails.Add(SafeConvert.ToInt32(currencyRow["ID"]), true);
                 }
                 else
                 {
                     param.DrawerCurrenciesDetails.Add(SafeConvert.ToInt32(currencyRow["ID"]), false);
                 }
             }
         }
    }
}
