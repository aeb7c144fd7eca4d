/*
 * Builds and stores one activity-log row for a till, mapped through DbTable and DbField attributes
 * to the activity_log table. The two-argument constructor stamps each new entry with a time that
 * is unique and rising within the process, using a lock and a static last-used value. Callers then
 * call one of the SetData or Set methods to fix ActivityType and fill the fields that kind of
 * activity uses. Each setter overwrites only its own fields, so whatever an earlier setter wrote
 * stays in the object.
 */
using System;
using QUAVORIX.DbHelper;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.DataClasses
{
    [DbTable("activity_log")]
    [Serializable()]
    public class DbActivityLog : LocalDBClassBase
    {
        [DbField("ID")]
        public int ID;
        [DbField("activity_timestamp")]
        public DateTime OperationTimestamp;
        [DbField("till_id", true, 0)]
        public int TillID;
        [DbField("menu_id", true, 0)]
        public int MenuID;
        [DbField("operator_id", true, 0)]
        public int OperatorID;
        [DbField("activity_type")]
        public ActivityTypes ActivityType;
        [DbField("article_id", true, 0)]
        public int ArticleID;
        [DbField("function_code", true, 0)]
        public int FunctionCode;
        /// <summary>
        /// Unlike its neighbours this field carries no DbField attribute; only the two-argument
        /// SetDataFunctionKey writes it.
        /// </summary>
        public int FunctionParameter;
        [DbField("transaction_id", true, 0)]
        public int TransactionID;
        [DbField("qty_weight", true, 0)]
        public decimal QtyWeight;
        /// <summary>
        /// The field starts at -99999999, the same value passed as the third DbField argument.
        /// Setters that take no amount leave it at that value.
        /// </summary>
        [DbField("amount", true ,-99999999)]
        public decimal Amount = new decimal(-99999999);
        [DbField("hall_num", true, 0)]
        public int HallNum;
        [DbField("table_num")]
        public string TableNum;
        [DbField("bill_num", true, 0)]
        public int BillNum;
        [DbField("secondary_operator_id", true, 0)]
        public int SecondaryOperatorID;
        [DbField("notes1")]
        public string Notes1;
        [DbField("notes2")]
        public string Notes2;

        /// <summary>
        /// The last timestamp handed out. It is static, so every DbActivityLog in the process
        /// shares it, and it starts at DateTime.MinValue, so the first entry always keeps its own
        /// second.
        /// </summary>
        static private DateTime lastSecond;
        static private readonly object lastSecondLock = new object();
        /// <summary>
        /// Cuts the current time down to whole seconds and raises it to 10 ms past the last stamp
        /// whenever it would not be later. Example: calls at 12:00:05.300, 12:00:05.800 and
        /// 12:00:06.100 give 12:00:05.000, 12:00:05.010 and 12:00:06.000. More than 100 entries in
        /// one second spill into the next second, and later calls keep adding 10 ms until the clock
        /// passes them. The same happens if the system clock moves back.
        /// </summary>
        public DbActivityLog(int tillID, DbOperator op)
        {
            DateTime operationTimestamp = DateTime.Now;
            // The read, compare and write of lastSecond must happen as one step. Without the lock,
            // two threads could read the same value and produce equal timestamps.
            lock (lastSecondLock)
            {
                operationTimestamp = new DateTime(operationTimestamp.Year, operationTimestamp.Month, operationTimestamp.Day, operationTimestamp.Hour, operationTimestamp.Minute, operationTimestamp.Second, 0);
                if (lastSecond >= operationTimestamp)
                {
                    operationTimestamp = lastSecond.AddMilliseconds(10);
                }
                lastSecond = operationTimestamp;
            }

            this.OperationTimestamp =  operationTimestamp;
            this.TillID = tillID; 
            // A null operator leaves OperatorID at 0.
            if (op != null)
            {
                OperatorID = op.ID;
            }
        }

        public DbActivityLog(int tillID)
            : this(tillID, null)
        {
        }

        /// <summary>
        /// Leaves OperationTimestamp at DateTime.MinValue and TillID at 0. It does not touch
        /// lastSecond, so objects built this way take no part in the timestamp sequence.
        /// </summary>
        public DbActivityLog()
        {
        }
        /// <summary>
        /// Records a function key with parameter 0. Through the overload below, that leaves any
        /// earlier FunctionParameter as it was whenever functionNum is 0.
        /// </summary>
        public void SetDataFunctionKey(int functionNum)
        {
            SetDataFunctionKey(functionNum, 0);
        }


        public void SetDataFunctionKey(int functionNum, int functionParameter)
        {
            this.ActivityType = ActivityTypes.FunctionKey;
            this.FunctionCode = functionNum;
            // With function number 0 the parameter is ignored and FunctionParameter keeps its
            // previous value.
            if (functionNum != 0)
            {
                this.FunctionParameter = functionParameter;
            }
        }

        /// <summary>
        /// This overload does not set FunctionParameter. It keeps the two numbers as text in the
        /// note fields instead.
        /// </summary>
        public void SetDataFunctionKey(int functionNum, int receiptNum, int printCount)
        {
            this.ActivityType = ActivityTypes.FunctionKey;
            this.FunctionCode = functionNum;
            this.Notes1 = SafeConvert.ToString(receiptNum);//notes1 receiptNum
            this.Notes2 = SafeConvert.ToString(printCount);//notes2 printCount

        }


        /// <summary>
        /// Takes quantity before amount. The two CancelTransaction and TrainingTransaction
        /// overloads take them in the opposite order.
        /// </summary>
        public void SetDataCancelArticle(int articleID, decimal qtyWeight,decimal amount)
        {
            this.ActivityType = ActivityTypes.CancelArticle;
            this.ArticleID = articleID;
            this.QtyWeight = qtyWeight;
            this.Amount = amount;
        }

        public void SetDataCancelMenu(int menuID, decimal qtyWeight, decimal amount)
        {
            this.ActivityType = ActivityTypes.CancelMenu;
            this.MenuID = menuID;
            this.QtyWeight = qtyWeight;
            this.Amount = amount;
        }


        /// <summary>
        /// Note the amount-first parameter order. The short overload below leaves HallNum, TableNum
        /// and BillNum untouched.
        /// </summary>
        public void SetDataCancelTransaction(decimal amount, decimal qtyWeight,int hallNum,string tableNum, int billNum)
        {
            this.ActivityType = ActivityTypes.CancelTransaction;
            this.QtyWeight = qtyWeight;
            this.Amount = amount;
            this.HallNum = hallNum;
            this.TableNum = tableNum;
            this.BillNum = billNum;
        }

        public void SetDataCancelTransaction(decimal amount, decimal qtyWeight)
        {
            this.ActivityType = ActivityTypes.CancelTransaction;
            this.QtyWeight = qtyWeight;
            this.Amount = amount; 
        }

        public void SetDataTrainingTransaction(decimal amount, decimal qtyWeight, int hallNum, string tableNum, int billNum)
        {
            this.ActivityType = ActivityTypes.TrainingTransaction;
            this.QtyWeight = qtyWeight;
            this.Amount = amount;
            this.HallNum = hallNum;
            this.TableNum = tableNum;
            this.BillNum = billNum;
        }

        public void SetDataTrainingTransaction(decimal amount, decimal qtyWeight)
        {
            this.ActivityType = ActivityTypes.TrainingTransaction;
            this.QtyWeight = qtyWeight;
            this.Amount = amount;
        }

        /// <summary>
        /// Shares ActivityType PriceInformation with SetDataMenuPriceInformation. The two can be
        /// told apart only by whether ArticleID or MenuID was filled.
        /// </summary>
        public void SetDataArticlePriceInformation(int articleID,decimal amount)
        {
            this.ActivityType = ActivityTypes.PriceInformation;
            this.ArticleID = articleID;
            this.Amount = amount;
        }

        public void SetDataMenuPriceInformation(int menuID, decimal amount)
        {
            this.ActivityType = ActivityTypes.PriceInformation;
            this.MenuID = menuID;
            this.Amount = amount;
        }

        public void SetDataFrontEndStartup()
        {
            this.ActivityType = ActivityTypes.FrontEndStartup;
        }

        public void SetDataFrontEndInvalidShutdown()
        {
            this.ActivityType = ActivityTypes.FrontEndInvalidShutdown;
        }

        public void SetDataFrontEndShutdown()
        {
            this.ActivityType = ActivityTypes.FrontEndShutdown;
        }

        public void SetDataLoginOperator()
        {
            this.ActivityType = ActivityTypes.LoginOperator;
        }

        public void SetDataLogoutOperator()
        {
            this.ActivityType = ActivityTypes.LogoutOperator;
        }

        public void SetOpenDrawerWithdrawalDepositAborted()
        {
            this.ActivityType = ActivityTypes.OpenDrawerWithdrawalDepositAborted;
        }

        public void SetPluginActivity(string notes1, string notes2)
        {
            this.ActivityType = ActivityTypes.PluginOperation;
            this.Notes1 = notes1;
            this.Notes2 = notes2;
        }

        public void SetLocalDBRefreshed()
        {
            this.ActivityType = ActivityTypes.LocalDBRefreshed;
        }

        /// <summary>
        /// The operator from the constructor stays in OperatorID, and the new operator goes into
        /// SecondaryOperatorID.
        /// </summary>
        public void SetChangeOperator(int newOperator)
        {
            this.ActivityType = ActivityTypes.ChangeOperator;
            this.SecondaryOperatorID = newOperator;
        }

        /// <summary>
        /// The numbers are set explicitly, and each label starts with the same number.
        /// TerminalModeException, OperatorPauseStart, OperatorPauseEnd and ClosingStep have no
        /// setter here and are set only by assigning ActivityType directly.
        /// </summary>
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
            ClosingStep = 18
             
        }
    }
}
