/*
 * The partial LocalDB class here holds nested helper types and a few small members. Print requests
 * are kept as PrintJob records: TryToPrint hands one to the business logic as an event and tallies
 * it per printer, and IsPrintjobPending searches the shared printJobs list under a lock. Disable,
 * Enable and UpdateDbStructure forward to the database manager and log exceptions without
 * rethrowing them. The remaining types are data holders: price lookup keys, subsidy query
 * parameters, transaction list rows with display text, and enumerations for till commands, cache
 * selection and QRSetup checks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Timers;
using Autofac.Extras.AggregateService;
using Newtonsoft.Json;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.DatabaseManager;
using QUAVORIX.FrontEnd.BusinessLogic.Services;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Promotion;

namespace QUAVORIX.FrontEnd.LocalDatabase
{
    public partial class LocalDB : IDisposable,
        IArticleRepository,
        IDiscountRepository,
        IPaymentRepository,
        IPricelevelRepository,
        IPriceRepository,
        IShopRepository,
        IVisibilityRepository,
        ICustomerRepository,
        ICurrencyRepository,
        IVoucherRepository,
        IDigitalPaymentRepository,
        ICreditCardRepository,
        IOperatorsRepository,
        ICausalRepository
    {
        #region Printing related
        /// <summary>
        /// A spooled print request; Printer and Job are fixed at construction, while the
        /// timestamps, retry count, name and key can change afterwards.
        /// </summary>
        public class PrintJob
        {
            public readonly DbSharedPrinter Printer;
            public readonly string Job;
            /// <summary>
            /// SubmitTimestamp and LastTry start with the same value in the main constructor, and
            /// RenewPrintjob resets both together.
            /// </summary>
            public DateTime SubmitTimestamp, LastTry;
            public int Retries;
            public string JobName;
            /// <summary>
            /// No constructor here sets Key, so a job can only be found by IsPrintjobPending after
            /// Key has been assigned separately.
            /// </summary>
            public string Key;

            /// <summary>
            /// Delegates to the three-argument constructor with an empty job name.
            /// </summary>
            [Obsolete("Use PrintJob(DbSharedPrinter printer, string jobName, string job) instead.")]
            public PrintJob(DbSharedPrinter printer, string job) : this(printer, "", job)
            {
                // use constructor below
            }

            public PrintJob(DbSharedPrinter printer, string jobName, string job)
            {
                Printer = printer;
                Job = job;
                SubmitTimestamp = LastTry = DateTime.Now;
                JobName = jobName;
            }

            /// <summary>
            /// Leaves every field at its default, so the readonly Printer and Job stay null for a
            /// job built this way.
            /// </summary>
            public PrintJob()
            {
            }

            /// <summary>
            /// Restarts both timestamps from now; Retries, JobName and Key are left as they are.
            /// </summary>
            public void RenewPrintjob()
            {
                SubmitTimestamp = LastTry = DateTime.Now;
            }
        }
        /// <summary>
        /// The outcome depends only on networkAvailable: when it is false nothing is raised or
        /// counted. Otherwise the job is handed to the business logic through the PrintJobOnPrinter
        /// event with the printer's string form and the job text, logged as printed, counted, and
        /// reported as true.
        /// </summary>
        private bool TryToPrint(Dictionary<DbSharedPrinter, int> printedJobs, PrintJob job)
        {
            if (!networkAvailable)
            {
                return false;
            }

            BL.CoordinEvent(BLogic.BLogicEvents.PrintJobOnPrinter, job.Printer.ToString(), job.Job);
            Trace.Trc("Spooled printjob '{0}' was successfully printed on printer {1}-{2}", job.JobName,
                    job.Printer.Code, job.Printer.Description);
            // Per-printer tally in the caller's dictionary: the first job on a printer adds an
            // entry of 1, and each later one increments it, so three jobs on one printer leave 3.
            if (printedJobs.ContainsKey(job.Printer))
            {
                printedJobs[job.Printer]++;
            }
            else
            {
                printedJobs.Add(job.Printer, 1);
            }

            return true;
        }

        /// <summary>
        /// Linear search for a job whose Key equals the given key, using the key's Equals override,
        /// so two distinct but equal strings match. A null list or a null key on a job yields no
        /// match.
        /// </summary>
        public bool IsPrintjobPending(object key)
        {
            bool found = false;
            if (printJobs == null)
            {
                return false;
            }

            // Locking printJobs keeps this scan from overlapping with any other code that locks
            // the same list.
            lock (printJobs)
            {
                // Stops at the first match, so duplicate keys make no difference to the result.
                for (int i = 0; i < printJobs.Count; i++)
                {
                    PrintJob item = printJobs[i];
                    if (item.Key != null && item.Key.Equals(key))
                    {
                        found = true;
                        break;
                    }
                }
            }
            return found;
        }
        #endregion

        /// <summary>
        /// Record type that maps only the ID column, for queries where just the identifier is
        /// needed.
        /// </summary>
        public class DbRecordID : LocalDBClassBase
        {
            [DbField("ID")]
            public int ID;
        }

        /// <summary>
        /// Does nothing when there is no connection pool; any exception is logged and swallowed, so
        /// the caller never sees a failure.
        /// </summary>
        internal void Disable()
        {
            try
            {
                if (_dbm.ConnectionPool != null)
                {
                    _dbm.ConnectionPool.Disable();
                }
            }
            catch (Exception exc)
            {
                Trace.LogException(exc);
            }
        }

        /// <summary>
        /// Counterpart of Disable with the same null check and exception handling.
        /// </summary>
        internal void Enable()
        {
            try
            {
                if (_dbm.ConnectionPool != null)
                {
                    _dbm.ConnectionPool.Enable();
                }
            }
            catch (Exception exc)
            {
                Trace.LogException(exc);
            }
        }

        /// <summary>
        /// Passes the SQL XML scripts to the server for the current database alias and treats a
        /// null or empty result as success. If Server is null the call is skipped, the result is
        /// null, and true is returned. On an exception the method returns false with errorMessage
        /// still empty.
        /// </summary>
        public bool UpdateDbStructure(string[] sqlXmls, out string errorMessage)
        {
            var success = false;
            errorMessage = String.Empty;
            try
            {
                var result = _dbm.Server?.UpdateDbStructure(_dbm.DbAlias, sqlXmls);
                if (result == null || result.Length == 0)
                {
                    success = true;
                }
                else
                {
                    // A non-empty result is turned into readable text for the caller.
                    errorMessage = DbUpdate.Shared.Utils.DbUpdateUtils.GetErrorMessage(result);
                    success = false;
                }
            }
            catch (Exception exc)
            {
                Trace.LogException(exc);
            }
            return success;
        }

        // -----------------------------------------------------------------
        private class LoggedInOperator
        {
            public int OperatorID;
            public readonly string TillCode;
            public readonly string ShopCode;

            public LoggedInOperator(int operatorID, string tillCode, string shopCode)
            {
                OperatorID = operatorID;
                TillCode = tillCode;
                ShopCode = shopCode;
            }
        }

        // -----------------------------------------------------------------
        public struct PriceKey : IEquatable<PriceKey>
        {
            public int PLId;
            public int UOMId;

            public PriceKey(DbPrice prc)
            {
                PLId = prc.PricelevelID;
                UOMId = prc.UomUnitID;
            }

            public PriceKey(DbPriceModification prcMod)
            {
                PLId = prcMod.PricelevelID;
                UOMId = prcMod.UomUnitID;
            }

            /// <summary>
            /// Both IDs must match: (3, 1) equals (3, 1) but not (3, 2).
            /// </summary>
            public bool Equals(PriceKey other)
            {
                return this.PLId == other.PLId && this.UOMId == other.UOMId;
            }
        }

        // -----------------------------------------------------------------
        private class GetSubsidyPassagesAsyncData
        {
            public readonly string CardNum;
            public readonly int SubsidyID;
            public readonly DateTime StartDate;
            public readonly DateTime EndDate;
            public readonly int StartTimeSeconds;
            public readonly int EndTimeSeconds;
            public int NumPassages;
            public decimal AmountUsed;
            public bool Executed;

            public GetSubsidyPassagesAsyncData(int subisdyID, string cardNum, DateTime startDate, DateTime endDate,
                int startTimeSeconds, int endTimeSeconds)
            {
                CardNum = cardNum;
                SubsidyID = subisdyID;
                // Only the calendar day is kept, so 14:30 on a day becomes midnight of that day;
                // the time bounds travel separately as the integer second fields.
                StartDate = startDate.Date;
                EndDate = endDate.Date;
                StartTimeSeconds = startTimeSeconds;
                EndTimeSeconds = endTimeSeconds;
                Executed = false;
            }
        }

        #region GetTransactionList
        // -----------------------------------------------------------------
        public class TransactionListElement
        {
            public Transaction Transaction;
            public DateTime TransDate;
            public DateTime BookkeepingDate;
            public decimal Amount;
            public int GuestsNum;
            public int TransNum;
            public int InvoiceNum;
            public int ReceiptNum;
            public int SignatureTransNum;
            public string Signature;
            public string TotalSignature;
            public string TransXmlFileName;
            public int SplitNum;
            public DbTable Table;
            public int BillNum;
            public DbCustomer Customer;
            public DbOperator Operator;
            public DbTill Till;
            public DbPayment[] Payments;
            internal int PrintTemplateID;

            internal List<PrePrintData> PrePrintSignatures;
            internal List<RePrintData> RePrintSignatures;
            internal List<ExpNoteData> ExpNoteSignatures;
            
            public TransactionListElement()
            {
            }
            
            /// <summary>
            /// A null transaction leaves every field at its default. Table, customer and payments
            /// are taken through GetACopy rather than by reference, while operator and till are
            /// looked up in the database by ID.
            /// </summary>
            public TransactionListElement(BLogic bl, Transaction transaction, string transFileName = null)
            {
                if (transaction != null)
                {
                    Transaction = transaction;
                    TransDate = transaction.GetTransDate(bl);
                    BookkeepingDate = transaction.BookkeepingDate;
                    Amount = transaction.Total;
                    SignatureTransNum = transaction.SignatureTransNum;
                    Signature = transaction.Signature;
                    TotalSignature = transaction.TotalSignature;
                    InvoiceNum = transaction.InvoiceNum;
                    ReceiptNum = transaction.ReceiptNum;
                    TransNum = transaction.TransNum;
                    SplitNum = transaction.SplitNum;
                    GuestsNum = transaction.GuestsNum;
                    PrePrintSignatures = transaction.PrePrintSignatures;
                    RePrintSignatures = transaction.RePrintSignatures;
                    ExpNoteSignatures = transaction.ExpNoteSignatures;

                    if (transaction.Table != null)
                    {
                        Table = (DbTable)transaction.Table.Table.GetACopy();
                        // BillNum is set only when the transaction has a table; otherwise it stays
                        // 0.
                        BillNum = transaction.Table.Data.BillNum;
                    }
                    else
                    {
                        Table = null;
                    }

                    if (transaction.Customer != null)
                    {
                        Customer = (DbCustomer)transaction.Customer.Data.GetACopy();
                    }
                    else
                    {
                        Customer = null;
                    }

                    // The lookup is skipped when CashierID is 0 or no database is available,
                    // leaving Operator null.
                    if (transaction.CashierID != 0 && bl.DB != null)
                    {
                        Operator = bl.DB.GetOperatorByID(transaction.CashierID);
                    }
                    else
                    {
                        Operator = null;
                    }
                    TransXmlFileName = transFileName;
                    // Cast throws InvalidCastException if any payment is not a TransPayment. Null
                    // entries and entries with null Data are dropped, so three payments with one
                    // missing Data give an array of two.
                    Payments = transaction.GetPayments(bl).Cast<TransPayment>().Where(tp => tp != null && tp.Data != null).Select(tp => (DbPayment)tp.Data.GetACopy()).ToArray();
                    
                    // Same rule as the operator: a TillID of 0 or a missing database leaves Till
                    // null.
                    if (transaction.TillID != 0 && bl.DB != null)
                    {
                        Till = bl.DB.GetTillByID(transaction.TillID);
                    }
                    else
                    {
                        Till = null;
                    }
                }
            }

            /// <summary>
            /// Formatted as "card number - description", or empty when there is no customer.
            /// </summary>
            public string CustomerText
            {
                get
                {
                    if (Customer != null)
                    {
                        return $"{Customer.CardNum} - {Customer.Description}";
                    }
                    return "";
                }
            }

            public string OperatorText
            {
                get
                {
                    if (Operator != null)
                    {
                        return $"{Operator.Code} - {Operator.Description}";
                    }
                    return "";
                }
            }

            public string TillText
            {
                get
                {
                    if (Till != null)
                    {
                        return $"{Till.Code} - {Till.Description}";
                    }
                    return "";
                }
            }

            /// <summary>
            /// Returns 0 when there is no operator, so callers need no null check.
            /// </summary>
            public int OperatorSafeId
            {
                get
                {
                    return Operator != null ? Operator.ID : 0;
                }
            }

            /// <summary>
            /// One payment gives its description and several give the translated "multi-payments"
            /// text. A null or empty array gives an empty string.
            /// </summary>
            public string PaymentText
            {
                get
                {
                    string paymentText = "";
                    if (Payments != null)
                    {
                        if (Payments.Length == 1)
                        {
                            paymentText = Payments[0].Description;
                        }
                        else if (Payments.Length > 1)
                        {
                            paymentText = Translation.Trl.T("multi-payments");
                        }
                    }
                    return paymentText;
                }
            }
        }
        #endregion GetTransactionList

        private delegate void AsyncGetLicenseValidityDelegate(bool isZM);

        private delegate void AsyncSaveWithdrawalTransDelegate(string data);

        #region Commands

        // -----------------------------------------------------------------
        public enum TillExecFunctions
        {
            ForceDBRefresh = 1,
            ResendTransactionsToDatabase = 2,
            SendSupportDataToServer = 3,
            SendJournalsToDatabase = 4,
            SendTransactionsXmlToDatabase = 5,
            StornoTransaction = 6,
            ForceClosing = 7,
            ForceUnlockTillUpdate = 8,
            AutoRegisterPublicKeys = 9,
        }

        /// <summary>
        /// Defines which entities are fetched from the cache.
        /// </summary>
        [Flags]
        public enum CachedEntity
        {
            /// <summary>
            /// All and None are both 0, so 0 means every cache, and HasFlag(All) is true for any
            /// value. The others are powers of two that combine, for example Barcodes | Menus is 9.
            /// </summary>
            All = 0,
            /// <summary>
            /// Same as All: refresh every cache.
            /// </summary>
            None = 0,
            Barcodes = 1,
            MenuBarcodes = 2,
            PromotionBarcodes = 4,
            Menus = 8,
            Promotions = 16,
        }

        /// <summary>
        /// Only Ok is 0; the other members take implicit values 1 to 7 in declaration order, so
        /// inserting a member renumbers those after it.
        /// </summary>
        public enum CanExecuteQRSetupResult
        {
            /// <summary>
            /// The execution is possible
            /// </summary>
            Ok = 0,
            /// <summary>
            /// An offline shift send is in progress
            /// </summary>
            SendOfflineInProgress,

            /// <summary>
            /// Despool jobs to be sent are present
            /// </summary>
            DataToSendPresent,

            /// <summary>
            /// Offline Transactions or withdrawals/deposits to be sent are present
            /// </summary>
            OfflineTransactionsOrWithdrawalsPresent,

            /// <summary>
            /// Offline Shifts to be sent are present
            /// </summary>
            ShiftsOfflinePresents,

            /// <summary>
            /// If shifts must be sent online, SendShifts application is running.
            /// </summary>
            ShiftsToBeSynched,

            /// <summary>
            /// Application starting or closing. Can't execute QRSetup.
            /// </summary>
            ApplicationStartingOrClosing,

            /// <summary>
            /// Despool jobs to be sent are present
            /// </summary>
            DespoolJobsPresent
        }
        #endregion Commands

    }
}
