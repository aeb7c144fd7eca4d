/*
 * Describes one row of the activity_log table: each public field with a DbField attribute maps to
 * the named column, and ActivityType tells which event the row records. Callers build an instance
 * with the till and optional operator, then call one SetData or Set method to set the activity
 * type and that event's fields. The constructor gives each instance a timestamp truncated to whole
 * seconds. A lock-guarded static value keeps these timestamps strictly increasing across all
 * instances. Fields that no setter touches keep their C# defaults, which for the nullable int
 * fields equal their declared NullValue of 0.
 */
using System;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Core.DataClasses
{
    [Serializable]
    [DbTable("activity_log")]
    [SerializationMap("DbActivityLog-56bc7dc0-c3ca-47e7-8362-9ae58e371a03")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbActivityLog")]
    public class DbActivityLog : LocalDBClassBase
    {
        /// <summary>
        /// Values 0 to 24 carry a Trl_T label that begins with the value's own number, so the
        /// label's number and the stored integer must stay in step if values are renumbered.
        /// </summary>
        [SerializationMap("DbActivityLog+ActivityTypes-c4897d1b-9957-478c-b1c8-a790e1ef1135")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbActivityLog+ActivityTypes")]
        public enum ActivityTypes
        {
            [Trl_T("0 Frontend Startup")]
            FrontEndStartup = 0,

            [Trl_T("1 Frontend Shutdown")]
            FrontEndShutdown = 1,

            [Trl_T("2 Delete Article")]
            CancelArticle = 2,

            [Trl_T("3 Delete Transaction")]
            CancelTransaction = 3,

            [Trl_T("4 Login Operator")]
            LoginOperator = 4,

            [Trl_T("5 Logout Operator")]
            LogoutOperator = 5,

            [Trl_T("6 Function key pressed")]
            FunctionKey = 6,

            [Trl_T("7 Delete Menu")]
            CancelMenu = 7,

            [Trl_T("8 Invalid FrontEnd Shutdown")]
            FrontEndInvalidShutdown = 8,

            [Trl_T("9 Local DB Refreshed")]
            LocalDBRefreshed = 9,

            [Trl_T("10 Function Change Operator")]
            ChangeOperator = 10,

            [Trl_T("11 Terminal Mode Exception")]
            TerminalModeException = 11,

            [Trl_T("12 Open Drawer Withdrawal Deposit Aborted")]
            OpenDrawerWithdrawalDepositAborted = 12,

            [Trl_T("13 Plugin Operation")]
            PluginOperation = 13,

            [Trl_T("14 Training Transaction")]
            TrainingTransaction = 14,

            [Trl_T("15 Price Information")]
            PriceInformation = 15,

            [Trl_T("16 Operator Pause Start")]
            OperatorPauseStart = 16,

            [Trl_T("17 Operator Pause End")]
            OperatorPauseEnd = 17,

            [Trl_T("18 Closing Step")]
            ClosingStep = 18,

            [Trl_T("19 Admin Policy Changed")]
            AdminPolicyChanged = 19,

            [Trl_T("20 Admin Rescan Dbs")]
            AdminRescanDBs = 20,

            [Trl_T("21 GDPR Operation")]
            GDPROperation = 21,

            [Trl_T("22 Admin Print Invoice")]
            AdminPrintInvoice = 22,

            [Trl_T("23 ActivityLog insert error")]
            ActivityLogError = 23,

            [Trl_T("24 Table transaction chosen")]
            TableTransactionChosen = 24,
            /// <summary>
            /// From here on the values have no Trl_T attribute.
            /// </summary>
            CashdeskOperation = 25,
            Closing = 26,
            ClosingPrintFail = 27,
            DataSent = 28,
            Document = 29,
            GdprUpdate = 30,
            GeneralException = 31,
            Internal = 32,
            MasterDTO = 33,
            Other = 34,
            PasswordPolicyChange = 35,
            Print = 36,
            ResumeBillFailedChooseTable = 37,
            SettingsModified = 38,
            ShowForm = 39,
            SoftwareException = 40,
            UnsafeClose = 41,
            /// <summary>
            /// Pause and Unpause reuse the values 16 and 17, so those integers each have two names
            /// and a stored row cannot tell the alias from the original.
            /// </summary>
            Pause = OperatorPauseStart,
            Unpause = OperatorPauseEnd
        }

        [DbField("ID")] public int ID;
        [DbField("activity_timestamp")] public DateTime OperationTimestamp;
        [DbField("till_id", Nullable = true, NullValue = 0)] public int TillID;
        [DbField("menu_id", Nullable = true, NullValue = 0)] public int MenuID;
        [DbField("operator_id", Nullable = true, NullValue = 0)] public int OperatorID;
        [DbField("authenticated_user")] public string AuthenticatedUser;
        [DbField("activity_type")] public ActivityTypes ActivityType;
        [DbField("article_id", Nullable = true, NullValue = 0)] public int ArticleID;
        [DbField("function_code", Nullable = true, NullValue = 0)] public int FunctionCode;
        /// <summary>
        /// Starts at the same sentinel as its NullValue, so a row whose setter never assigns an
        /// amount carries -99999999 rather than 0, which is a real amount.
        /// </summary>
        [DbField("amount", Nullable = true, NullValue = -99999999)] public decimal Amount = -99999999;
        /// <summary>
        /// Unlike the fields around it, this one has no DbField attribute, so it is not tied to any
        /// activity_log column.
        /// </summary>
        public int FunctionParameter;

        [DbField("transaction_id", Nullable = true, NullValue = 0)] public int TransactionID;
        [DbField("qty_weight", Nullable = true, NullValue = 0)] public decimal QtyWeight;
        [DbField("hall_num", Nullable = true, NullValue = 0)] public int HallNum;
        [DbField("table_num")] public string TableNum;
        [DbField("bill_num", Nullable = true, NullValue = 0)] public int BillNum;
        [DbField("secondary_operator_id", Nullable = true, NullValue = 0)] public int SecondaryOperatorID;
        [DbField("notes1")] public string Notes1;
        [DbField("notes2")] public string Notes2;

        /// <summary>
        /// Shared by every instance; it holds the last timestamp handed out and starts at
        /// DateTime.MinValue. Only the two-argument constructor reads or writes it.
        /// </summary>
        private static DateTime _lastSecond;
        private static readonly object _lastSecondLock = new object();

        public DbActivityLog(int tillID, DbOperator op)
        {
            var operationDate = DateTime.Now;
            // Drops the sub-second part; for example 10:15:30.734 becomes 10:15:30.000.
            operationDate = new DateTime(operationDate.Year, operationDate.Month, operationDate.Day, operationDate.Hour, operationDate.Minute, operationDate.Second);

            // The lock makes the compare-and-update atomic, so two threads cannot both take the
            // same timestamp.
            lock (_lastSecondLock)
            {
                // If an earlier log already took this second, or the clock moved back, this one is
                // placed 10 ms after the last. For example, three logs at 10:15:30 get .000, .010
                // and .020, and a log at 10:15:31 then gets 10:15:31.000 unchanged.
                if (_lastSecond >= operationDate)
                {
                    operationDate = _lastSecond.AddMilliseconds(10);
                }

                _lastSecond = operationDate;
            }
            OperationTimestamp = operationDate;


            TillID = tillID;
            // A null operator leaves OperatorID at 0, its declared NullValue.
            if (op != null)
            {
                OperatorID = op.ID;
            }
        }

        /// <summary>
        /// Same as passing a null operator, so the timestamp is still assigned and the shared last
        /// value still advances.
        /// </summary>
        public DbActivityLog(int tillID) : this(tillID, null)
        {
        }

        /// <summary>
        /// Assigns no timestamp and leaves the shared last value alone, so OperationTimestamp stays
        /// DateTime.MinValue and TillID stays 0 unless set afterwards.
        /// </summary>
        public DbActivityLog()
        {
        }

        public void SetDataFunctionKey(int functionNum)
        {
            SetDataFunctionKey(functionNum, 0);
        }

        public void SetDataFunctionKey(int functionNum, int functionParameter)
        {
            ActivityType = ActivityTypes.FunctionKey;
            FunctionCode = functionNum;
            // With functionNum 0 the parameter is ignored and FunctionParameter keeps whatever
            // value it already had.
            if (functionNum != 0)
            {
                FunctionParameter = functionParameter;
            }
        }

        /// <summary>
        /// This overload stores the receipt number and print count as text in Notes1 and Notes2,
        /// and leaves FunctionParameter untouched.
        /// </summary>
        public void SetDataFunctionKey(int functionNum, int receiptNum, int printCount)
        {
            ActivityType = ActivityTypes.FunctionKey;
            FunctionCode = functionNum;
            Notes1 = SafeConvert.ToString(receiptNum);
            Notes2 = SafeConvert.ToString(printCount);
        }

        /// <summary>
        /// None of the setters clears fields set by an earlier call, so calling two setters on one
        /// instance produces a row mixing both events' data.
        /// </summary>
        public void SetDataCancelArticle(int articleID, decimal qtyWeight, decimal amount)
        {
            ActivityType = ActivityTypes.CancelArticle;
            ArticleID = articleID;
            QtyWeight = qtyWeight;
            Amount = amount;
        }

        public void SetDataCancelMenu(int menuID, decimal qtyWeight, decimal amount)
        {
            ActivityType = ActivityTypes.CancelMenu;
            MenuID = menuID;
            QtyWeight = qtyWeight;
            Amount = amount;
        }

        public void SetDataCancelTransaction(decimal amount, decimal qtyWeight, int hallNum, string tableNum, int billNum)
        {
            ActivityType = ActivityTypes.CancelTransaction;
            QtyWeight = qtyWeight;
            Amount = amount;
            HallNum = hallNum;
            TableNum = tableNum;
            BillNum = billNum;
        }

        /// <summary>
        /// Leaves HallNum, TableNum and BillNum as they were, which is 0 or null on a fresh
        /// instance.
        /// </summary>
        public void SetDataCancelTransaction(decimal amount, decimal qtyWeight)
        {
            ActivityType = ActivityTypes.CancelTransaction;
            QtyWeight = qtyWeight;
            Amount = amount;
        }

        public void SetDataTrainingTransaction(decimal amount, decimal qtyWeight, int hallNum, string tableNum, int billNum)
        {
            ActivityType = ActivityTypes.TrainingTransaction;
            QtyWeight = qtyWeight;
            Amount = amount;
            HallNum = hallNum;
            TableNum = tableNum;
            BillNum = billNum;
        }

        /// <summary>
        /// As with the cancel overload, the hall, table and bill fields keep their previous values.
        /// </summary>
        public void SetDataTrainingTransaction(decimal amount, decimal qtyWeight)
        {
            ActivityType = ActivityTypes.TrainingTransaction;
            QtyWeight = qtyWeight;
            Amount = amount;
        }

        /// <summary>
        /// This method and SetDataMenuPriceInformation record the same activity type. A row only
        /// shows which of the two wrote it by whether ArticleID or MenuID is non-zero.
        /// </summary>
        public void SetDataArticlePriceInformation(int articleID, decimal amount)
        {
            ActivityType = ActivityTypes.PriceInformation;
            ArticleID = articleID;
            Amount = amount;
        }

        public void SetDataMenuPriceInformation(int menuID, decimal amount)
        {
            ActivityType = ActivityTypes.PriceInformation;
            MenuID = menuID;
            Amount = amount;
        }

        /// <summary>
        /// These setters change only ActivityType; till, operator and timestamp come from the
        /// constructor.
        /// </summary>
        public void SetDataFrontEndStartup()
        {
            ActivityType = ActivityTypes.FrontEndStartup;
        }

        public void SetDataFrontEndInvalidShutdown()
        {
            ActivityType = ActivityTypes.FrontEndInvalidShutdown;
        }

        public void SetDataFrontEndShutdown()
        {
            ActivityType = ActivityTypes.FrontEndShutdown;
        }

        public void SetDataLoginOperator()
        {
            ActivityType = ActivityTypes.LoginOperator;
        }

        public void SetDataLogoutOperator()
        {
            ActivityType = ActivityTypes.LogoutOperator;
        }

        public void SetOpenDrawerWithdrawalDepositAborted()
        {
            ActivityType = ActivityTypes.OpenDrawerWithdrawalDepositAborted;
        }

        /// <summary>
        /// Notes1 and Notes2 are taken as given, so null values pass straight through to the row.
        /// </summary>
        public void SetPluginActivity(string notes1, string notes2)
        {
            ActivityType = ActivityTypes.PluginOperation;
            Notes1 = notes1;
            Notes2 = notes2;
        }

        public void SetLocalDBRefreshed()
        {
            ActivityType = ActivityTypes.LocalDBRefreshed;
        }

        /// <summary>
        /// The new operator goes into SecondaryOperatorID, while OperatorID keeps the operator
        /// passed to the constructor, so the row holds both.
        /// </summary>
        public void SetChangeOperator(int newOperator)
        {
            ActivityType = ActivityTypes.ChangeOperator;
            SecondaryOperatorID = newOperator;
        }

        /// <summary>
        /// Stores the error details in the two notes fields under its own activity type.
        /// </summary>
        public void SetDataActivityLogError(string notes1, string notes2)
        {
            ActivityType = ActivityTypes.ActivityLogError;
            Notes1 = notes1;
            Notes2 = notes2;
        }
    }
}
