/*
 * Keeps running per-drawer totals of cash, foreign currency, vouchers, cheques and credit card
 * amounts, compares them against configured warning thresholds, and exchanges them with other
 * tills as XML. Initialize decides from the shop's shift types whether one shared entry or one
 * entry per operator is kept, and whether warnings are configured at all.
 * InitializeDrawerContentWarningAmount then creates an entry holding the thresholds, and
 * InitializeDrawerContentAmount fills its counters from a local report plus the shift's initial
 * count. After that, transactions and withdrawals adjust the counters through
 * IncreaseDrawerContents. The CheckDrawerContentWarning overloads read the counters, and
 * CounterToXML and UpdateRemoteDrawerContent serialize and merge entries.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic.Extensions;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using static QUAVORIX.FrontEnd.LocalDatabase.ReportGenerator;

namespace QUAVORIX.FrontEnd.BusinessLogic
{

    #region Drawer Content

    public class DrawerContents
    {
        /// <summary>
        /// Business logic facade used for the database, shifts, current operator, clock and
        /// notification sending.
        /// </summary>
        private readonly BLogic BL;
        /// <summary>
        /// Plugin manager, given a chance to alter report parameters before the drawer totals are
        /// queried.
        /// </summary>
        private readonly PluginManager PM;
        /// <summary>
        /// True when a single entry is shared by the whole till, false when each operator has an
        /// entry. When true, GetShopOperatorDrawerContent returns the first dictionary entry
        /// whatever its key.
        /// </summary>
        private bool uniqueDrawerContent;
        /// <summary>
        /// Entries keyed by operator ID, or by the ID passed at creation in shared mode (0 by
        /// default). A null value means nothing is tracked yet, and most methods return early on
        /// null.
        /// </summary>
        private Dictionary<int, ShopDrawerContent> drawerContent;
        /// <summary>
        /// Set when no warning thresholds are configured. It then turns every counter and check
        /// method into a no-op. Nothing in this class sets it back to false.
        /// </summary>
        private bool warningNotUsed;
        #region Constructor
        public DrawerContents(BLogic bl, PluginManager pm)
        {
            BL = bl;
            PM = pm;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Copies the current thresholds onto every existing entry without touching the counters,
        /// so it can run mid-shift. Each entry is matched against every warning row, so the last
        /// row of a given type wins. A currency threshold for a currency the entry lacks adds a new
        /// currency slot, using a translated placeholder when the currency is unknown.
        /// </summary>
        public void RefreshWarningAmount()
        {
            if (drawerContent == null) return;
            foreach (ShopDrawerContent content in drawerContent.Values)
            {
                foreach (DbShopDrawerWarnings w in BL.DB.ShopDrawerWarnings)
                {
                    if (w.CounterType == DbShopDrawerWarnings.CounterTypes.Cash)
                        content.WarningAmountCash = w.WarningAmount;
                    if (w.CounterType == DbShopDrawerWarnings.CounterTypes.Currency)
                    {
                        if (content.CurrencyCounter.ContainsKey(w.CurrencyID))
                            content.CurrencyCounter[w.CurrencyID].WarningAmount = w.WarningAmount;
                        else
                        {
                            DbCurrency currency = BL.DB.GetCurrencyByID((w.CurrencyID));
                            string currencyDescription = (currency != null) ? currency.Description : Trl.T("Currency description not found");
                            content.CurrencyCounter.Add(w.CurrencyID, new CurrencyAmountAndWarning(w.WarningAmount, currencyDescription));
                        }

                    }
                    if (w.CounterType == DbShopDrawerWarnings.CounterTypes.Voucher)
                        content.WarningAmountVoucher = w.WarningAmount;
                    if (w.CounterType == DbShopDrawerWarnings.CounterTypes.Cheque)
                        content.WarningAmountCheque = w.WarningAmount;
                    if (w.CounterType == DbShopDrawerWarnings.CounterTypes.CreditCard)
                        content.WarningAmountCreditCard = w.WarningAmount;
                    if (w.CounterType == DbShopDrawerWarnings.CounterTypes.GlobalCash)
                        content.WarningGlobalCash = w.WarningAmount;
                }
            }
        }

        /// <summary>
        /// This method initialize the drawer content
        /// if shop has primary or secondary type cutoff
        /// the drawer content will have an item for each operator, otherwise a unique drawer content will be used
        /// 
        /// </summary>

        public void Initialize()
        {
            // Creating the dictionary is what makes later calls see the object as initialized, so
            // repeated calls are no-ops until DeleteAllDrawerContents clears it.
            if (drawerContent != null) return;

            drawerContent = new Dictionary<int, ShopDrawerContent>();
            // Shared mode is the default. Either shift type being EndOfDay or ByOperator switches
            // to one entry per operator.
            uniqueDrawerContent = true;
            if (BL.DB.Shop.PrimaryShiftType == DbShift.ClosingType.EndOfDay ||
               BL.DB.Shop.PrimaryShiftType == DbShift.ClosingType.ByOperator)
            {
                uniqueDrawerContent = false;
            }
            if (BL.DB.Shop.SecondaryShiftType == DbShift.ClosingType.EndOfDay ||
                BL.DB.Shop.SecondaryShiftType == DbShift.ClosingType.ByOperator)
            {
                uniqueDrawerContent = false;
            }
            // With no thresholds configured, warningNotUsed is latched and the dictionary stays
            // empty.
            if (BL.DB.ShopDrawerWarnings.Length == 0)
            {
                warningNotUsed = true;
                return;
            }
        }

        /// <summary>
        /// Builds a fresh entry holding only thresholds and stores it under opId, replacing any
        /// existing entry and so discarding its accumulated counters. Counters are added afterwards
        /// by InitializeDrawerContentAmount. Two currency thresholds with the same CurrencyID make
        /// Dictionary.Add throw ArgumentException.
        /// </summary>
        internal void InitializeDrawerContentWarningAmount(int opId = 0)
        {
            if (warningNotUsed)
                return;
            Trace.Trc("InitializeDrawerContentWarningAmount for operator ID {0}", opId);
            var sdc = new ShopDrawerContent();
            sdc.CurrencyCounter = new Dictionary<int, CurrencyAmountAndWarning>();
            foreach (DbShopDrawerWarnings ddcList in BL.DB.ShopDrawerWarnings)
            {
                if (ddcList.CounterType == DbShopDrawerWarnings.CounterTypes.Cash)
                {
                    sdc.WarningAmountCash = ddcList.WarningAmount;
                    Trace.Trc("Drawer content operator: {0}, Amount Cash: {1}", opId, ddcList.WarningAmount);
                }
                if (ddcList.CounterType == DbShopDrawerWarnings.CounterTypes.Currency)
                {
                    DbCurrency currency = BL.DB.GetCurrencyByID((ddcList.CurrencyID));
                    string currencyDescription = (currency != null) ? currency.Description : Trl.T("Currency description not found");
                    sdc.CurrencyCounter.Add(ddcList.CurrencyID, new CurrencyAmountAndWarning(ddcList.WarningAmount, currencyDescription));
                    Trace.Trc("Drawer content operator: {0}, amount currency {1}: {2}", opId, currencyDescription, ddcList.WarningAmount);
                }
                if (ddcList.CounterType == DbShopDrawerWarnings.CounterTypes.Voucher)
                {
                    sdc.WarningAmountVoucher = ddcList.WarningAmount;
                    Trace.Trc("Drawer content operator: {0}, Amount voucher: {1}", opId, ddcList.WarningAmount);
                }
                if (ddcList.CounterType == DbShopDrawerWarnings.CounterTypes.Cheque)
                {
                    sdc.WarningAmountCheque = ddcList.WarningAmount;
                    Trace.Trc("Drawer content operator: {0}, Amount Cheque: {1}", opId, ddcList.WarningAmount);
                }
                if (ddcList.CounterType == DbShopDrawerWarnings.CounterTypes.CreditCard)
                {
                    sdc.WarningAmountCreditCard = ddcList.WarningAmount;
                    Trace.Trc("Drawer content operator: {0}, Amount CreditCard: {1}", opId, ddcList.WarningAmount);
                }
                if (ddcList.CounterType == DbShopDrawerWarnings.CounterTypes.GlobalCash)
                {
                    sdc.WarningGlobalCash = ddcList.WarningAmount;
                    Trace.Trc("Drawer content operator: {0}, Amount Global: {1}", opId, ddcList.WarningAmount);
                }
            }

            // Covers calls made before Initialize, so an entry can be added even when the
            // dictionary was never created.
            if (drawerContent == null)
                drawerContent = new Dictionary<int, ShopDrawerContent>();

            if (drawerContent.ContainsKey(opId))
                drawerContent[opId] = sdc;
            else
                drawerContent.Add(opId, sdc);
        }



        /// <summary>
        /// Builds an entry for an operator on first login. It skips the work when warnings are
        /// unused, or when shared mode already has its single entry. Thresholds are created first
        /// because InitializeDrawerContentAmount only adds into an existing entry. The result is
        /// then broadcast as XML. This assumes Initialize has already created the dictionary.
        /// </summary>
        public void OperatorLoginCheck(int operatorId)
        {
            if (warningNotUsed || (uniqueDrawerContent && drawerContent.Count > 0))
                return;

            ShopDrawerContent content;
            if (!drawerContent.TryGetValue(operatorId, out content))
            {
                Trace.Trc("LoginCheck - Computing drawer content for operator ID {0}", operatorId);
                InitializeDrawerContentWarningAmount(operatorId);
                InitializeDrawerContentAmount(operatorId);
                string xmlString;
                if (CounterToXML(operatorId, out xmlString))
                    BL.MSP.SendNotification(xmlString, "ShopCounterOperator", null);
            }
        }

        /// <summary>
        /// Rebuilds counters from local report data for the period in question. In per-operator
        /// mode an operatorId of 0 is rejected. Amounts are added through IncreaseDrawerContents,
        /// which writes into the entry returned by GetShopOperatorDrawerContent, meaning the
        /// current operator's entry or the shared one. That entry is not necessarily the one keyed
        /// by operatorId.
        /// </summary>
        internal void InitializeDrawerContentAmount(int operatorId = 0)
        {
            if (warningNotUsed || (!uniqueDrawerContent && operatorId == 0))
                return;

            Trace.Trc("InitializeDrawerContentAmount for operator ID {0} START", operatorId);
            ReportGenerator rg = new ReportGenerator(BL);

            // When both shifts are open, the secondary shift overrides the primary one.
            DbShift shift = null;
            if (BL.PrimaryShift != null)
                shift = BL.PrimaryShift;
            if (BL.SecondaryShift != null)
                shift = BL.SecondaryShift;


            ReportInputParameters rip = new ReportInputParameters();
            // An open shift that is not end-of-day is reported from its opening time up to now,
            // using real timestamps. Otherwise the whole bookkeeping day is used.
            if ((shift != null) && (shift.Type != DbShift.ClosingType.EndOfDay)
                && (shift.Type != DbShift.ClosingType.EndOfDay))
            {
                rip.StartDate = shift.OpeningDate;
                rip.EndDate = BL.SystemTime;
                rip.UseBookkeepingDate = false;
            }
            else
            {
                rip.StartDate = BL.BookkeepingDate;
                rip.EndDate = BL.BookkeepingDate;
                rip.UseBookkeepingDate = true;

            }
            // Shared mode filters by till and all operators, while per-operator mode filters by
            // operator across all tills. A value of 0 stands for no filter on that field.
            rip.TillID = uniqueDrawerContent ? BL.DB.Till.ID : 0;
            rip.ShopID = BL.DB.Shop.ID;
            rip.OperatorID = (uniqueDrawerContent ? 0 : operatorId);
            rip.OperatorLanguageID = 0;
            rip.UseLocalDB = true;
            rip.ShowMessages = false;
            rip.Purpose = ReportInputParameters.ReportPurpose.DrawerContent;
            // Plugins may adjust the parameters here before the query runs.
            PM.BeforeInitializeDrawerContentAmount(rip);
            List<P2PTill> temp1, temp2;
            // The two till lists returned by the report generator are not used here.
            DataSet result = rg.GetReportData(rip, false, out temp1, out temp2);
            if (result == null)
            {
                Trace.Trc("InitializeDrawerContentAmount returned Dataset is empty");
                return;
            }

            // Enum.Parse is case-insensitive and throws if a payment_type name is not a member of
            // PaymentType. A cash row with a null curr_code counts as local cash. With a currency
            // code, curr_amount goes to the foreign counter and sum_amounts to the local-currency
            // value. Rows whose code resolves to no currency are skipped.
            foreach (DataRow payment in result.Tables["StatPayments"].Rows)
            {
                DbPayment.PaymentType paymentType = (DbPayment.PaymentType)Enum.Parse(typeof(DbPayment.PaymentType), payment["payment_type"].ToString(), true);
                if (paymentType == DbPayment.PaymentType.Cash && payment["curr_code"] is DBNull)
                {
                    IncreaseDrawerContents(DrawerContentTypes.Cash, 0, SafeConvert.ToDecimal(payment["sum_amounts"]), 0);
                }
                if (paymentType == DbPayment.PaymentType.Cash && payment["curr_code"] != DBNull.Value)
                {
                    DbCurrency currency = BL.DB.GetCurrencyByID((BL.DB.GetCurrencyIdByCode(payment["curr_code"].ToString())));
                    if (currency != null)
                    {
                        IncreaseDrawerContents(DrawerContentTypes.Currency, currency.ID, SafeConvert.ToDecimal(payment["curr_amount"]), SafeConvert.ToDecimal(payment["sum_amounts"]));
                    }
                }
                if (paymentType == DbPayment.PaymentType.Voucher)
                {
                    IncreaseDrawerContents(DrawerContentTypes.Voucher, 0, SafeConvert.ToDecimal(payment["sum_amounts"]), 0);
                }
                if (paymentType == DbPayment.PaymentType.Cheque)
                {
                    IncreaseDrawerContents(DrawerContentTypes.Cheque, 0, SafeConvert.ToDecimal(payment["sum_amounts"]), 0);
                }
                if (paymentType == DbPayment.PaymentType.CreditCard)
                {
                    IncreaseDrawerContents(DrawerContentTypes.CreditCard, 0, SafeConvert.ToDecimal(payment["sum_amounts"]), 0);
                }
            }
            // Prepayments are accumulated exactly like payments.
            foreach (DataRow payment in result.Tables["StatPrepayments"].Rows)
            {
                DbPayment.PaymentType paymentType = (DbPayment.PaymentType)Enum.Parse(typeof(DbPayment.PaymentType), payment["payment_type"].ToString(), true);
                if (paymentType == DbPayment.PaymentType.Cash && payment["curr_code"] is DBNull)
                {
                    IncreaseDrawerContents(DrawerContentTypes.Cash, 0, SafeConvert.ToDecimal(payment["sum_amounts"]), 0);
                }
                if (paymentType == DbPayment.PaymentType.Cash && payment["curr_code"] != DBNull.Value)
                {
                    DbCurrency currency = BL.DB.GetCurrencyByID((BL.DB.GetCurrencyIdByCode(payment["curr_code"].ToString())));
                    if (currency != null)
                    {
                        IncreaseDrawerContents(DrawerContentTypes.Currency, currency.ID, SafeConvert.ToDecimal(payment["curr_amount"]), SafeConvert.ToDecimal(payment["sum_amounts"]));
                    }
                }
                if (paymentType == DbPayment.PaymentType.Voucher)
                {
                    IncreaseDrawerContents(DrawerContentTypes.Voucher, 0, SafeConvert.ToDecimal(payment["sum_amounts"]), 0);
                }
                if (paymentType == DbPayment.PaymentType.Cheque)
                {
                    IncreaseDrawerContents(DrawerContentTypes.Cheque, 0, SafeConvert.ToDecimal(payment["sum_amounts"]), 0);
                }
                if (paymentType == DbPayment.PaymentType.CreditCard)
                {
                    IncreaseDrawerContents(DrawerContentTypes.CreditCard, 0, SafeConvert.ToDecimal(payment["sum_amounts"]), 0);
                }
            }
            // Rows whose type is "withdrawal" (case-insensitive) subtract from the drawer, and any
            // other type adds. For example, a cash withdrawal row of 300 adds -300 to CashCounter,
            // while any other row type adds +300.
            foreach (DataRow w in result.Tables["StatWithdrawals"].Rows)
            {
                bool isWithdrawal = (w["withdrawal_type"].ToString().ToLower() == "withdrawal");
                DbWithdrawalTransItem.PaymentTypes paymentType = (DbWithdrawalTransItem.PaymentTypes)Enum.Parse(typeof(DbWithdrawalTransItem.PaymentTypes), w["payment_type"].ToString(), true);

                if (paymentType == DbWithdrawalTransItem.PaymentTypes.NotesCoins && isWithdrawal)
                {
                    IncreaseDrawerContents(DrawerContentTypes.Cash, 0, -SafeConvert.ToDecimal(w["sum_amounts"]), 0);
                }
                if (paymentType == DbWithdrawalTransItem.PaymentTypes.NotesCoins && !isWithdrawal)
                {
                    IncreaseDrawerContents(DrawerContentTypes.Cash, 0, SafeConvert.ToDecimal(w["sum_amounts"]), 0);
                }
                if (paymentType == DbWithdrawalTransItem.PaymentTypes.Currencies && isWithdrawal)
                {
                    DbCurrency currency = BL.DB.GetCurrencyByID((BL.DB.GetCurrencyIdByCode(w["curr_code"].ToString())));
                    if (currency != null)
                    {
                        IncreaseDrawerContents(DrawerContentTypes.Currency, currency.ID, -SafeConvert.ToDecimal(w["curr_amount"]), -SafeConvert.ToDecimal(w["sum_amounts"]));
                    }
                }
                if (paymentType == DbWithdrawalTransItem.PaymentTypes.Currencies && !isWithdrawal)
                {
                    DbCurrency currency = BL.DB.GetCurrencyByID((BL.DB.GetCurrencyIdByCode(w["curr_code"].ToString())));
                    if (currency != null)
                    {
                        IncreaseDrawerContents(DrawerContentTypes.Currency, currency.ID, SafeConvert.ToDecimal(w["curr_amount"]), SafeConvert.ToDecimal(w["sum_amounts"]));
                    }
                }
                if (paymentType == DbWithdrawalTransItem.PaymentTypes.Vouchers && isWithdrawal)
                {
                    IncreaseDrawerContents(DrawerContentTypes.Voucher, 0, -SafeConvert.ToDecimal(w["sum_amounts"]), 0);
                }
                if (paymentType == DbWithdrawalTransItem.PaymentTypes.Vouchers && !isWithdrawal)
                {
                    IncreaseDrawerContents(DrawerContentTypes.Voucher, 0, SafeConvert.ToDecimal(w["sum_amounts"]), 0);
                }
                if (paymentType == DbWithdrawalTransItem.PaymentTypes.Cheques && isWithdrawal)
                {
                    IncreaseDrawerContents(DrawerContentTypes.Cheque, 0, -SafeConvert.ToDecimal(w["sum_amounts"]), 0);
                }
                if (paymentType == DbWithdrawalTransItem.PaymentTypes.Cheques && !isWithdrawal)
                {
                    IncreaseDrawerContents(DrawerContentTypes.Cheque, 0, SafeConvert.ToDecimal(w["sum_amounts"]), 0);
                }
                if (paymentType == DbWithdrawalTransItem.PaymentTypes.CreditCards && isWithdrawal)
                {
                    IncreaseDrawerContents(DrawerContentTypes.CreditCard, 0, -SafeConvert.ToDecimal(w["sum_amounts"]), 0);
                }
                if (paymentType == DbWithdrawalTransItem.PaymentTypes.CreditCards && !isWithdrawal)
                {
                    IncreaseDrawerContents(DrawerContentTypes.CreditCard, 0, SafeConvert.ToDecimal(w["sum_amounts"]), 0);
                }
            }
            // The opening float from the shift's initial count is added on top of the report
            // totals. Only cash and voucher amounts are taken from the summary.
            if (shift != null && shift.InitialDrawerCount != null)
            {
                IncreaseDrawerContents(DrawerContentTypes.Cash, 0, shift.InitialDrawerCount.CountedCashAmount, 0);
                IncreaseDrawerContents(DrawerContentTypes.Voucher, 0, shift.InitialDrawerCount.CountedVouchersAmount, 0);
            }
            // Initial currency count lines add NewQuantity to the foreign amount and NewQuantity
            // times NewValue to the local value. For example, 50 units at 1.2 add 50 and 60. Lines
            // with CurrencyID 0 are skipped.
            if (shift != null && shift.InitialDrawerCountItems != null)
            {
                foreach (DbDrawerCountItem item in shift.InitialDrawerCountItems)
                {
                    if (item.CurrencyID != 0)
                    {
                        IncreaseDrawerContents(DrawerContentTypes.Currency, item.CurrencyID, item.NewQuantity, item.NewValue * item.NewQuantity);
                    }
                }
            }
            // The rest of the method only traces the resulting totals.
            ShopDrawerContent content = GetShopOperatorDrawerContent();
            if (content != null)
            {
                // In per-operator mode this trace dereferences BL.CurrentOperator, which
                // GetShopOperatorDrawerContent has already required to be non-null for content to
                // be found.
                if (!uniqueDrawerContent)
                    Trace.Trc("Drawer content for operator: {0}", BL.CurrentOperator.ID);
                else
                    Trace.Trc("Global Drawer content");
                Trace.Trc("Global value: {0}", content.GlobalCashCounter);
                Trace.Trc("Cash value: {0}", content.CashCounter);
                Trace.Trc("Cheque value: {0}", content.ChequeCounter);
                Trace.Trc("Credit value: {0}", content.CreditCardCounter);
                Trace.Trc("Voucher value: {0}", content.VoucherCounter);
                foreach (CurrencyAmountAndWarning currency in content.CurrencyCounter.Values)
                {
                    Trace.Trc("Currency {0}, value local currency: {1}", currency.Description, currency.Amount);
                    Trace.Trc("Currency {0}, value currency: {1}", currency.Description, currency.CurrencyAmount);
                }
            }
            Trace.Trc("InitializeDrawerContentAmount for operator ID {0} END", operatorId);
        }

        /// <summary>
        /// Drops the entry of the shift's operator. In shared mode the key may not match, in which
        /// case Dictionary.Remove simply returns false.
        /// </summary>
        public void RemoveDrawerContent(DbShift shift)
        {
            if (drawerContent != null)
                drawerContent.Remove(shift.OperatorID);
        }

        /// <summary>
        /// Resets tracking completely. The next Initialize recomputes the mode and starts from an
        /// empty dictionary.
        /// </summary>
        public void DeleteAllDrawerContents()
        {
            drawerContent = null;
        }

        /// <summary>
        /// Counter categories that IncreaseDrawerContents can adjust. The global cash counter has
        /// no category here.
        /// </summary>
        public enum DrawerContentTypes
        {
            Cash,
            Currency,
            Voucher,
            Cheque,
            CreditCard,
        }

        /// <summary>
        /// Adds a signed amount to one counter of the active entry. It does nothing when warnings
        /// are unused or no entry is active. For currencies, amount goes to the foreign amount and
        /// localCurrencyAmount to the local value. A currency with no slot in the entry is silently
        /// ignored, so only currencies with a configured threshold are tracked.
        /// </summary>
        private void IncreaseDrawerContents(DrawerContentTypes type, int currencyId, decimal amount, decimal localCurrencyAmount)
        {
            if (warningNotUsed)
                return;

            ShopDrawerContent content = GetShopOperatorDrawerContent();
            if (content == null)
                return;

            switch (type)
            {
                case DrawerContentTypes.Cash:
                    content.CashCounter += amount;
                    break;
                case DrawerContentTypes.Voucher:
                    content.VoucherCounter += amount;
                    break;
                case DrawerContentTypes.Cheque:
                    content.ChequeCounter += amount;
                    break;
                case DrawerContentTypes.CreditCard:
                    content.CreditCardCounter += amount;
                    break;
                case DrawerContentTypes.Currency:
                    if (content.CurrencyCounter.TryGetValue(currencyId, out CurrencyAmountAndWarning currency))
                    {
                        currency.CurrencyAmount += amount;
                        currency.Amount += localCurrencyAmount;
                    }
                    break;
            }
        }

        /// <summary>
        /// Maps the old flag onto the delete-type overload: true becomes ModifyTransaction and
        /// false means a normal, non-delete update.
        /// </summary>
        [Obsolete("This implementation is not well-defined, because different types of delete operations should be accounted differently: please use overloaded version with deleteType parameter")]
        public void AnalizeTransactionUpdateDrawerContent(Transaction transaction, bool deleteTransaction)
        {           
            AnalizeTransactionUpdateDrawerContent(transaction, deleteTransaction ? TransactionResumeData.DeleteTypes.ModifyTransaction : null);
        }

        /// <summary>
        /// Applies a transaction's payments to the counters. Training transactions are skipped. A
        /// transaction that is itself a change-payment storno is also skipped. If the attached
        /// additional transaction is such a storno, its payments are applied first with its own
        /// delete type, and then the main transaction's payments follow. In per-operator mode the
        /// operator's entry is broadcast afterwards.
        /// </summary>
        public void AnalizeTransactionUpdateDrawerContent(Transaction transaction, TransactionResumeData.DeleteTypes? deleteType = null)
        {
            if (transaction == null)
                return;
            if (transaction.Training)
                return;

            if (transaction.DeleteType == TransactionResumeData.DeleteTypes.StornoTransactionChangePayment)
            {
                return;
            }

            if (transaction.AdditionalTransaction != null && transaction.AdditionalTransaction.DeleteType == TransactionResumeData.DeleteTypes.StornoTransactionChangePayment)
            {
                
                    this.AnalyzeTransPayment(transaction.AdditionalTransaction, transaction.AdditionalTransaction.DeleteType);
                
            }
            
                this.AnalyzeTransPayment(transaction, deleteType);

            string xmlString;
            if (!uniqueDrawerContent && BL.CurrentOperator != null && CounterToXML(BL.CurrentOperator.ID, out xmlString))
                BL.MSP.SendNotification(xmlString, "ShopCounterOperator", null);
        }

        /// <summary>
        /// Payments are subtracted only when a delete type is given and IsStorno() returns false
        /// for it. With no delete type, or with a storno delete type, amounts are added as they
        /// stand.
        /// </summary>
        private void AnalyzeTransPayment(Transaction transaction, TransactionResumeData.DeleteTypes? deleteType)
        {
            this.AnalyzeTransPayment(transaction, deleteType.HasValue && !deleteType.Value.IsStorno());
        }

        /// <summary>
        /// Maps each payment to a counter category, skipping other payment types. Currency payments
        /// pass their foreign CurrencyAmount together with the local Amount, while all other
        /// payments pass Amount alone. A broadcast is sent once after all payments have been
        /// applied.
        /// </summary>
        private void AnalyzeTransPayment(Transaction transaction, bool invertAmountSign)
        {
            if (transaction != null)
            {
                foreach (TransPayment payment in transaction.GetPayments(BL))
                {
                    DrawerContentTypes type;

                    if (payment.Data.Type == DbPayment.PaymentType.Cash && !payment.IsCurrency)
                    {
                        type = DrawerContentTypes.Cash;
                    }
                    else if (payment.Data.Type == DbPayment.PaymentType.Cash && payment.IsCurrency)
                    {
                        type = DrawerContentTypes.Currency;
                    }
                    else if (payment.Data.Type == DbPayment.PaymentType.Voucher)
                    {
                        type = DrawerContentTypes.Voucher;
                    }
                    else if (payment.Data.Type == DbPayment.PaymentType.Cheque)
                    {
                        type = DrawerContentTypes.Cheque;
                    }
                    else if (payment.Data.Type == DbPayment.PaymentType.CreditCard)
                    {
                        type = DrawerContentTypes.CreditCard;
                    }
                    else
                    {
                        continue;
                    }
                    int currencyId = payment.CurrencyData != null ? payment.CurrencyData.ID : 0;
                    decimal paymentAmount = currencyId != 0 ? payment.CurrencyAmount : payment.Amount;
                    decimal localCurrencyAmount = currencyId != 0 ? payment.Amount : 0;

                    IncreaseDrawerContents(type, currencyId, invertAmountSign ? -paymentAmount : paymentAmount, localCurrencyAmount);
                }
                string xmlString;
                if (!uniqueDrawerContent && BL.CurrentOperator != null && CounterToXML(BL.CurrentOperator.ID, out xmlString))
                    BL.MSP.SendNotification(xmlString, "ShopCounterOperator", null);
            }
        }

        /// <summary>
        /// Applies a withdrawal document to the counters. Change documents add, while every other
        /// withdrawal type subtracts, and deleting the document flips both signs. Currency items
        /// move Quantity in foreign units and TotalAmount in local value, and other items move
        /// TotalAmount. For example, a cash withdrawal of 200 subtracts 200, and deleting it adds
        /// 200 back. One broadcast is sent per item applied.
        /// </summary>
        public void AnalizeWithdrawalsUpdateDrawerContent(DbWithdrawalTransaction data, bool deleteWithdrawal)
        {
            if (data == null)
                return;
            if (BL.Training)
                return;
            DrawerContentTypes type = DrawerContentTypes.Cash;
            int currencyId = 0;
            // Every recognised payment type sets this flag and unrecognised items skip the loop
            // body, so the flag is true whenever the check below is reached.
            bool isPayment = false;
            foreach (DbWithdrawalTransItem item in data.Items)
            {
                // Reset on each item so that a non-currency item never inherits the previous
                // item's currency ID.
                currencyId = 0;
                if (item.PaymentType == DbWithdrawalTransItem.PaymentTypes.NotesCoins)
                {
                    type = DrawerContentTypes.Cash;
                    isPayment = true;
                }
                else if (item.PaymentType == DbWithdrawalTransItem.PaymentTypes.Currencies)
                {
                    type = DrawerContentTypes.Currency;
                    currencyId = item.CurrencyID;
                    isPayment = true;
                }
                else if (item.PaymentType == DbWithdrawalTransItem.PaymentTypes.Vouchers)
                {
                    type = DrawerContentTypes.Voucher;
                    isPayment = true;
                }
                else if (item.PaymentType == DbWithdrawalTransItem.PaymentTypes.Cheques)
                {
                    type = DrawerContentTypes.Cheque;
                    isPayment = true;
                }
                else if (item.PaymentType == DbWithdrawalTransItem.PaymentTypes.CreditCards)
                {
                    type = DrawerContentTypes.CreditCard;
                    isPayment = true;
                }
                else
                {
                    continue;
                }

                decimal amount;
                if (data.WithdrawalType == DbWithdrawalTransaction.Types.Change)
                    amount = currencyId != 0 ? item.Quantity : item.TotalAmount;
                else
                    amount = currencyId != 0 ? -item.Quantity : -item.TotalAmount;

                decimal localCurrencyAmount = default;
                if (data.WithdrawalType == DbWithdrawalTransaction.Types.Change)
                    localCurrencyAmount = currencyId != 0 ? item.TotalAmount : 0;
                else
                    localCurrencyAmount = currencyId != 0 ? -item.TotalAmount : 0;

                // Deleting a withdrawal reverses the sign of both amounts.
                if (deleteWithdrawal)
                {
                    amount = -1 * amount;
                    localCurrencyAmount = -1 * localCurrencyAmount;
                }
                if (isPayment)
                {
                    IncreaseDrawerContents(type, currencyId, amount, localCurrencyAmount);
                    string xmlString;
                    if (!uniqueDrawerContent && BL.CurrentOperator != null && CounterToXML(BL.CurrentOperator.ID, out xmlString))
                        BL.MSP.SendNotification(xmlString, "ShopCounterOperator", null);
                }
            }
        }

        /// <summary>
        /// Returns the entry that counters and checks act on. In shared mode this is the first
        /// entry, and Enumerable.First throws InvalidOperationException if the dictionary is empty.
        /// In per-operator mode it is the current operator's entry, or null when no operator is
        /// logged in or no entry exists.
        /// </summary>
        public ShopDrawerContent GetShopOperatorDrawerContent()
        {
            if (drawerContent == null)
                return null;
            ShopDrawerContent content;
            if (uniqueDrawerContent)
            {
                content = drawerContent.First().Value;
            }
            else
            {
                if (BL.CurrentOperator == null)
                    return null;
                drawerContent.TryGetValue(BL.CurrentOperator.ID, out content);
            }

            return content;
        }

        /// <summary>
        /// Reports the first threshold reached, checked in this order: global cash, cash, voucher,
        /// each currency's foreign amount, cheque, credit card. A threshold of 0 disables its
        /// check, and reaching the threshold exactly already warns. For example, WarningAmountCash
        /// 500 with CashCounter 500 returns true with the cash message.
        /// </summary>
        public bool CheckDrawerContentWarning(bool? isTransactionTraining, out string warningMsg)
        {
            warningMsg = "";
            if (this.warningNotUsed)
            {
                Trace.TrcFull("no warningNotUsed");
                return false;
            }
            if (this.drawerContent == null)
            {
                Trace.TrcFull("no drawerContent");
                return false;
            }
            if (isTransactionTraining.HasValue && isTransactionTraining.Value)
            {
                return false;
            }
            var shopDrawerContent = GetShopOperatorDrawerContent();
            if (shopDrawerContent == null)
            {
                Trace.TrcFull("no shopDrawerContent");
                return false;
            }

            Trace.Trc("Global Cash amount = {0} ", shopDrawerContent.GlobalCashCounter);
            Trace.Trc("Warning Global Cash amount = {0} ", shopDrawerContent.WarningGlobalCash);
            if (shopDrawerContent.WarningGlobalCash != 0 && shopDrawerContent.GlobalCashCounter >= shopDrawerContent.WarningGlobalCash)
            {
                warningMsg = Trl.T("Global Drawer Cash amount greater than {0} withdrawal is required!", shopDrawerContent.WarningGlobalCash);
                return true;
            }

            Trace.TrcFull("Cash amount = {0} ", shopDrawerContent.CashCounter);
            Trace.TrcFull("Warning Cash amount = {0} ", shopDrawerContent.WarningAmountCash);
            if (shopDrawerContent.WarningAmountCash != 0 && shopDrawerContent.CashCounter >= shopDrawerContent.WarningAmountCash)
            {
                warningMsg = Trl.T("Drawer Cash amount greater than {0} withdrawal is required!", shopDrawerContent.WarningAmountCash);
                return true;
            }
            Trace.TrcFull("Voucher amount = {0} ", shopDrawerContent.VoucherCounter);
            Trace.TrcFull("Warning Voucher amount = {0} ", shopDrawerContent.WarningAmountVoucher);
            if (shopDrawerContent.WarningAmountVoucher != 0 && shopDrawerContent.VoucherCounter >= shopDrawerContent.WarningAmountVoucher)
            {
                warningMsg = Trl.T("Drawer Voucher amount greater than {0} withdrawal is required!", shopDrawerContent.WarningAmountVoucher);
                return true;
            }
            foreach (CurrencyAmountAndWarning currency in shopDrawerContent.CurrencyCounter.Values)
            {
                Trace.TrcFull("Currency {0} amount = {1} ", currency.Description, currency.CurrencyAmount);
                Trace.TrcFull("Warning Currency {0} amount = {1} ", currency.Description, currency.WarningAmount);
                if (currency.WarningAmount != 0 && currency.CurrencyAmount >= currency.WarningAmount)
                {
                    warningMsg = Trl.T("Drawer Currency amount greater than {0} withdrawal is required!", currency.WarningAmount);
                    return true;
                }
            }
            Trace.TrcFull("Cheque amount = {0} ", shopDrawerContent.ChequeCounter);
            Trace.TrcFull("Warning Cheque amount = {0} ", shopDrawerContent.WarningAmountCheque);
            if (shopDrawerContent.WarningAmountCheque != 0 && shopDrawerContent.ChequeCounter >= shopDrawerContent.WarningAmountCheque)
            {
                warningMsg = Trl.T("Drawer Cheque amount greater than {0} withdrawal is required!", shopDrawerContent.WarningAmountCheque);
                return true;
            }
            Trace.TrcFull("Credit Card amount = {0} ", shopDrawerContent.CreditCardCounter);
            Trace.TrcFull("Warning Credit Card amount = {0} ", shopDrawerContent.WarningAmountCreditCard);
            if (shopDrawerContent.WarningAmountCreditCard != 0 && shopDrawerContent.CreditCardCounter >= shopDrawerContent.WarningAmountCreditCard)
            {
                warningMsg = Trl.T("Drawer Credit Card amount greater than {0} withdrawal is required!", shopDrawerContent.WarningAmountCreditCard);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks whether a withdrawal would take out more than the drawer holds. Unlike the
        /// overload above, it collects every shortfall into one newline-separated message. Per-type
        /// totals are built from Value times Quantity and compared by absolute value. For example,
        /// a cash item with Value 50 and Quantity -4 totals 200, so a CashCounter of 150 triggers a
        /// warning.
        /// </summary>
        public bool CheckDrawerContentWarning(bool? isTransactionTraining, DbWithdrawalTransaction withdrawal, out string warningMsg)
        {
            warningMsg = "";

            // No check is made for a change document that has no storno details or is a storno. No
            // check is made either for a withdrawal document whose storno details mark it as not a
            // storno. All other cases continue to the checks below.
            if (withdrawal.WithdrawalType == DbWithdrawalTransaction.Types.Change && (withdrawal.StornoDetails == null || withdrawal.StornoDetails.StornoType != DbWithdrawalTransactionLink.StornoTypes.NotStorno) ||
                withdrawal.StornoDetails != null && withdrawal.StornoDetails.StornoType == DbWithdrawalTransactionLink.StornoTypes.NotStorno && withdrawal.WithdrawalType == DbWithdrawalTransaction.Types.Withdrawal)
                return false;

            if (this.warningNotUsed)
            {
                Trace.TrcFull("no warningNotUsed");
                return false;
            }
            if (this.drawerContent == null)
            {
                Trace.TrcFull("no drawerContent");
                return false;
            }
            if (BL.Training)
                return false;

            if (isTransactionTraining.HasValue && isTransactionTraining.Value)
            {
                return false;
            }
            var shopDrawerContent = GetShopOperatorDrawerContent();
            if (shopDrawerContent == null)
            {
                Trace.TrcFull("no shopDrawerContent");
                return false;
            }

            decimal cashAmount = 0;
            decimal voucherAmount = 0;
            decimal chequeAmount = 0;
            decimal creditCardAmount = 0;
            bool warning = false;

            foreach (DbWithdrawalTransItem item in withdrawal.Items)
            {
                if (item.PaymentType == DbWithdrawalTransItem.PaymentTypes.NotesCoins)
                    cashAmount = cashAmount + (item.Value * item.Quantity);
                else
                if (item.PaymentType == DbWithdrawalTransItem.PaymentTypes.Vouchers)
                    voucherAmount = voucherAmount + item.Value * item.Quantity;
                else
                if (item.PaymentType == DbWithdrawalTransItem.PaymentTypes.Cheques)
                    chequeAmount = chequeAmount + item.Value * item.Quantity;
                else
                if (item.PaymentType == DbWithdrawalTransItem.PaymentTypes.CreditCards)
                    creditCardAmount = creditCardAmount + item.Value * item.Quantity;
            }
            cashAmount = Math.Abs(cashAmount);
            voucherAmount = Math.Abs(voucherAmount);
            chequeAmount = Math.Abs(chequeAmount);
            creditCardAmount = Math.Abs(creditCardAmount);

            Trace.TrcFull("Cash amount = {0} ", shopDrawerContent.CashCounter);
            Trace.TrcFull("Cash withdrawal amount = {0} ", cashAmount);
            if (cashAmount != 0 && shopDrawerContent.CashCounter < cashAmount)
            {
                warningMsg += Trl.T("The Withdrawal amount {0:C} is greater than Drawer Cash amount!\n", cashAmount);
                warning = true;
            }
            Trace.TrcFull("Voucher amount = {0} ", shopDrawerContent.VoucherCounter);
            Trace.TrcFull("Voucher withdrawal  amount = {0} ", voucherAmount);
            if (voucherAmount != 0 && shopDrawerContent.VoucherCounter < voucherAmount)
            {
                warningMsg += Trl.T("The Withdrawal amount {0} is greater than Drawer Voucher amount!\n", voucherAmount);
                warning = true;
            }
            Trace.TrcFull("Cheque amount = {0} ", shopDrawerContent.ChequeCounter);
            Trace.TrcFull("Cheque withdrawal  amount = {0} ", chequeAmount);
            if (chequeAmount != 0 && shopDrawerContent.ChequeCounter < chequeAmount)
            {
                warningMsg += Trl.T("The Withdrawal amount {0} is greater than Drawer Cheque amount!\n", chequeAmount);
                warning = true;
            }
            Trace.TrcFull("Credit Card amount = {0} ", shopDrawerContent.CreditCardCounter);
            Trace.TrcFull("Credit Card withdrawal  amount = {0} ", creditCardAmount);
            if (creditCardAmount != 0 && shopDrawerContent.CreditCardCounter < creditCardAmount)
            {
                warningMsg += Trl.T("The Withdrawal amount {0} is greater than Drawer Credit Card amount!\n", creditCardAmount);
                warning = true;
            }
            // Currencies are compared in foreign units, using the absolute item quantity against
            // the slot's CurrencyAmount. Currencies without a slot in the entry are not checked.
            foreach (DbWithdrawalTransItem item in withdrawal.Items)
            {
                if (item.PaymentType == DbWithdrawalTransItem.PaymentTypes.Currencies)
                {
                    if (shopDrawerContent.CurrencyCounter.TryGetValue(item.CurrencyID, out CurrencyAmountAndWarning currency))
                    {
                        Trace.TrcFull("Currency {0} amount = {1} ", currency.Description, currency.CurrencyAmount);
                        Trace.TrcFull("Currency withdrawal {0} amount = {1} ", currency.Description, Math.Abs(item.Quantity));
                        if (currency.CurrencyAmount < Math.Abs(item.Quantity))
                        {
                            warningMsg += Trl.T("The Withdrawal amount {0}: {1} is greater than Drawer Currency amount!\n", currency.Description, Math.Abs(item.Quantity));
                            warning = true;
                        }
                    }
                }
            }
            // Removes only the trailing separator left by the last message, so an empty message
            // stays empty.
            warningMsg = warningMsg.TrimEnd('\n');
            return warning;
        }

        /// <summary>
        /// Serializes the operator's entry as XML in the shape UpdateRemoteDrawerContent reads. It
        /// covers the global cash threshold, cash and voucher amounts with their thresholds, and
        /// each currency slot. Cheque and credit card counters are not written. It returns false
        /// when no dictionary or no entry exists, and the partly written output is then discarded.
        /// </summary>
        public bool CounterToXML(int operatorId, out string xmlString)
        {
            xmlString = "";
            if (drawerContent == null)
                return false;
            XmlStringWriter writer = new XmlStringWriter();
            ShopDrawerContent content;
            writer.WriteStartElement("shop-drawer-content-operator");
            writer.WriteElement("operator-id", operatorId);
            // The lock is taken on the dictionary instance itself, which is the same object
            // UpdateRemoteDrawerContent locks while writing an entry.
            lock (drawerContent)
            {
                if (!drawerContent.TryGetValue(operatorId, out content))
                    return false;
                writer.WriteElement("global-cash-warning", content.WarningGlobalCash);
                writer.WriteElement("cash-amount", content.CashCounter);
                writer.WriteElement("cash-warning", content.WarningAmountCash);
                writer.WriteElement("voucher-amount", content.VoucherCounter);
                writer.WriteElement("voucher-warning", content.WarningAmountVoucher);
                foreach (KeyValuePair<int, CurrencyAmountAndWarning> pair in content.CurrencyCounter)
                {
                    writer.WriteStartElement("counter-currency");
                    writer.WriteElement("currency_id", pair.Key);
                    writer.WriteElement("currency-description", pair.Value.Description);
                    writer.WriteElement("currency-amount", pair.Value.CurrencyAmount);
                    writer.WriteElement("currency-warning", pair.Value.WarningAmount);
                    writer.WriteEndElement();
                }
            }
            writer.WriteEndElement();
            xmlString = writer.ToString();
            return true;
        }

        /// <summary>
        /// Stores an entry received from another till as XML produced by CounterToXML. The
        /// replacement is complete, so any existing entry for that operator is overwritten. A
        /// missing or zero operator-id is ignored. Missing elements leave their value at the
        /// default, with an empty description or zero for currencies. Repeated currency_id values
        /// make Dictionary.Add throw ArgumentException.
        /// </summary>
        public void UpdateRemoteDrawerContent(XmlDocument doc)
        {
            if (doc == null)
                return;
            XmlNode node = doc.DocumentElement;
            if (node == null)
                return;

            XmlNode operatorIdNode = node.SelectSingleNode("operator-id");
            if (operatorIdNode == null)
                return;
            int operatorId = SafeConvert.ToInt32(operatorIdNode.InnerText);
            if (operatorId == 0)
                return;

            ShopDrawerContent content = new ShopDrawerContent();
            content.CurrencyCounter = new Dictionary<int, CurrencyAmountAndWarning>();

            string currencyDescription;

            XmlNode n = node.SelectSingleNode("global-cash-warning");
            if (n != null)
                content.WarningGlobalCash = SafeConvert.ToDecimal(n.InnerText);
            n = node.SelectSingleNode("cash-amount");
            if (n != null)
                content.CashCounter = SafeConvert.ToDecimal(n.InnerText);
            n = node.SelectSingleNode("cash-warning");
            if (n != null)
                content.WarningAmountCash = SafeConvert.ToDecimal(n.InnerText);
            n = node.SelectSingleNode("voucher-amount");
            if (n != null)
                content.VoucherCounter = SafeConvert.ToDecimal(n.InnerText);
            n = node.SelectSingleNode("voucher-warning");
            if (n != null)
                content.WarningAmountVoucher = SafeConvert.ToDecimal(n.InnerText);

            XmlNodeList currencyNodes = node.SelectNodes("counter-currency");
            if (currencyNodes != null)
            {
                foreach (XmlNode currencyNode in currencyNodes)
                {
                    n = currencyNode.SelectSingleNode("currency_id");
                    int currencyID = 0;
                    if (n != null)
                        currencyID = SafeConvert.ToInt32(n.InnerText);

                    n = currencyNode.SelectSingleNode("currency-warning");
                    decimal currencyWarning = 0;
                    if (n != null)
                        currencyWarning = SafeConvert.ToDecimal(n.InnerText);

                    n = currencyNode.SelectSingleNode("currency-description");
                    currencyDescription = "";
                    if (n != null)
                        currencyDescription = n.InnerText;

                    CurrencyAmountAndWarning temp = new CurrencyAmountAndWarning(currencyWarning, currencyDescription);

                    n = currencyNode.SelectSingleNode("currency-amount");
                    decimal currencyAmount = 0;
                    if (n != null)
                        currencyAmount = SafeConvert.ToDecimal(n.InnerText);
                    temp.CurrencyAmount = currencyAmount;

                    content.CurrencyCounter.Add(currencyID, temp);
                }
            }

            // Initialize can leave the dictionary in place even when no warnings are configured,
            // so the null check after it is what decides whether the entry is stored.
            if (this.drawerContent == null)
                this.Initialize();

            if (drawerContent == null)
                return;
            lock (drawerContent)
            {
                drawerContent[operatorId] = content;
            }
        }

        #endregion


    }
    #endregion
}
