using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.LocalDatabase
{
    /// <summary>
    /// Records, card balances, withdrawals, event driven till tasks and local transaction files.
    /// </summary>
    public partial class LocalDB
    {
        #region Records

        /// <summary>Inserts the record into the local database; a failure is traced when asked and passed on.</summary>
        public void InsertRecord(LocalDBClassBase record, bool insertNonStandardFields = false, bool traceExceptions = true)
        {
            try
            {
                DataMgr.InsertRecord(LocalDBAccess, record, insertNonStandardFields);
            }
            catch (Exception ex)
            {
                if (traceExceptions)
                    Trace.LogException(ex, "Local insert into " + record.GetType().Name, false);
                throw;
            }
        }

        /// <summary>Updates the record in the local database; false when no row was changed.</summary>
        public bool UpdateLocalRecord(LocalDBClassBase record, bool updateNonStandardFields)
        {
            return DataMgr.UpdateRecord(LocalDBAccess, record, updateNonStandardFields);
        }

        /// <summary>Runs a statement with parameters: name/value pairs, names used as @name in the SQL.</summary>
        private int ExecuteNonQueryWithParameters(string sql, params object[] namesAndValues)
        {
            GenericDbCommand cmd = CreateCommand();
            try
            {
                for (int i = 0; i + 1 < namesAndValues.Length; i += 2)
                {
                    string name = cmd.MakeParamName((string)namesAndValues[i]);
                    sql = sql.Replace("@" + namesAndValues[i], name);
                    GenericDbDataParameter p = cmd.CreateParameter();
                    p.ParameterName = name;
                    p.Value = namesAndValues[i + 1] ?? DBNull.Value;
                    cmd.AddParameter(p);
                }
                cmd.CommandText = sql;
                return cmd.ExecuteNonQuery();
            }
            finally
            {
                CloseCommand(cmd);
            }
        }

        #endregion

        #region Card balance

        /// <summary>Writes the card's balances into the local customer record.</summary>
        public void UpdateCardBalance(DbCustomer customer)
        {
            if (customer == null || string.IsNullOrEmpty(customer.CardNum))
                return;
            if (customer.Type == DbCustomer.Types.Credit)
                ExecuteNonQueryWithParameters("UPDATE customers SET credit_balance = @balance WHERE card_num = @card",
                    "balance", customer.CreditBalance, "card", customer.CardNum);
            else
                ExecuteNonQueryWithParameters("UPDATE customers SET prepay_balance_cash = @cash, prepay_balance_voucher = @voucher, prepay_balance_bonus = @bonus, prepay_recharge_vat = COALESCE(@vat, prepay_recharge_vat) WHERE card_num = @card",
                    "cash", customer.PrepayBalanceCash, "voucher", customer.PrepayBalanceVoucher, "bonus", customer.PrepayBalanceBonus,
                    "vat", customer.PrepayRechargeVat, "card", customer.CardNum);
            DbCache.ClearItem(customer);
        }

        /// <summary>
        /// After a sale: the card's new balances go into the local customer record and to the other tills.
        /// </summary>
        public void UpdateCardBalance(TransCustomer customer)
        {
            if (customer?.Data == null || (customer.CardType != DbCustomer.Types.Credit && customer.CardType != DbCustomer.Types.Prepayment))
                return;
            DbCustomer data = customer.Data;
            data.Type = customer.CardType;
            if (customer.CardType == DbCustomer.Types.Credit)
                data.CreditBalance = customer.NewBalance;
            else
            {
                data.PrepayBalanceCash = customer.NewCashBalance;
                data.PrepayBalanceVoucher = customer.NewVoucherBalance;
                data.PrepayBalanceBonus = customer.NewBonusBalance;
            }
            UpdateCardBalance(data);
            if (BL.MSP != null && BL.MSP.Started)
                BL.MSP.SendNewCustomerBalance(customer);
        }

        #endregion

        #region Withdrawals

        /// <summary>
        /// Saves the withdrawal: the local files (the database's, its rows as the server stores them,
        /// and the one FindWithdrawal reads), the central database when online, the offline folder
        /// otherwise (sent at the next connection).
        /// </summary>
        public void SaveWithdrawalTransaction(DbWithdrawalTransaction withdrawal)
        {
            bool training = BL.Training;
            string data = SerializeDbWithdrawal(withdrawal);
            _dbm.WriteFile(DbTransactionsBaseDir + withdrawal.StorageFileName(true, training), data);
            _dbm.WriteFile(TransactionsBaseDir + withdrawal.StorageFileName(false, training), new Serializator().SerializeToString(withdrawal));
            if (training)
                return;
            bool saved = false;
            if (!Till.LocalDbTrans && _dbm.Online)
            {
                try
                {
                    saved = _dbm.Server.SaveWithdrawalTransaction(_dbm.DbAlias, Encoding.UTF8.GetBytes(data)) != InsertResult.Error;
                }
                catch (Exception ex)
                {
                    _dbm.GoOffline(BL, ex, true);
                }
            }
            if (!saved)
            {
                _dbm.WriteFile(_dbm.OfflineTransactionsBaseDir + withdrawal.StorageFileName(true, false), data);
                _dbm.LastTransactionTransmission = DateTime.MinValue;
                _dbm.WriteBackupFile(withdrawal.StorageFileName(true, false), data, false);
            }
        }

        /// <summary>
        /// The withdrawal's rows as the server's SaveWithdrawalTransaction reads them: one node a row,
        /// named after its table (withdrawal_transactions, withdrawal_trans_items, withdrawal_trans_curr).
        /// </summary>
        private static string SerializeDbWithdrawal(DbWithdrawalTransaction withdrawal)
        {
            StringWriter sw = new StringWriter();
            using (XmlTextWriter writer = new XmlTextWriter(sw))
            {
                writer.WriteStartElement("WITHDRAWAL");
                withdrawal.Serialize(writer);
                foreach (DbWithdrawalTransItem item in withdrawal.Items ?? new DbWithdrawalTransItem[0])
                {
                    item.Serialize(writer);
                    foreach (DbWithdrawalCurrencies currency in item.CurrenciesDetails)
                        currency.Serialize(writer);
                }
                writer.WriteEndElement();
            }
            return sw.ToString();
        }

        #endregion

        #region Offline and failed files

        /// <summary>Number of transaction and withdrawal files waiting in the offline folder.</summary>
        public int OfflineTransactionsFilesCount
        {
            get
            {
                string dir = _dbm.OfflineTransactionsBaseDir;
                return Directory.Exists(dir) ? Directory.GetFiles(dir, "*.xml", SearchOption.AllDirectories).Count(f => f.IndexOf("FailedToSend", StringComparison.OrdinalIgnoreCase) < 0) : 0;
            }
        }

        /// <summary>Number of transaction and withdrawal files the database refused, parked in FailedToSend folders.</summary>
        public int InvalidTransactionsFilesCount
        {
            get
            {
                string dir = _dbm.OfflineTransactionsBaseDir;
                return Directory.Exists(dir) ? Directory.GetFiles(dir, "*.xml", SearchOption.AllDirectories).Count(f => f.IndexOf("FailedToSend", StringComparison.OrdinalIgnoreCase) >= 0) : 0;
            }
        }

        /// <summary>True when transactions of that period could not be sent and wait in a FailedToSend folder.</summary>
        public bool FailedToSendTransactionsFilesPresent(DateTime from, DateTime to)
        {
            string dir = _dbm.OfflineTransactionsBaseDir;
            if (!Directory.Exists(dir))
                return false;
            return Directory.GetFiles(dir, "*.xml", SearchOption.AllDirectories)
                .Where(f => f.IndexOf("FailedToSend", StringComparison.OrdinalIgnoreCase) >= 0)
                .Select(GetDateFromFilename)
                .Any(d => d >= from && d <= to);
        }

        #endregion

        #region Event driven till tasks

        /// <summary>Runs the till's tasks configured for that event.</summary>
        public void ExecuteEventDrivenTillTasks(DbEventDrivenTillTask.TillEvent tillEvent, ref Transaction transaction)
        {
            foreach (DbEventDrivenTillTask task in (EventDrivenTasks ?? new DbEventDrivenTillTask[0]).Where(t => t.Event == tillEvent))
            {
                try
                {
                    TasksManager.ManageEventDrivenTask(tillEvent, task, ref transaction);
                }
                catch (Exception ex)
                {
                    Trace.LogException(ex, "Event driven till task " + task.TaskID, false);
                }
            }
        }

        #endregion

        #region Local transaction files

        /// <summary>
        /// A reversed (storno) transaction goes into a list only when reversed transactions are
        /// asked for.
        /// </summary>
        public static bool CanAddStornoTransactionToList(BLogic bl, Transaction transaction, bool getStornoTransactions)
        {
            return getStornoTransactions || !transaction.IsStornoTransaction;
        }

        /// <summary>
        /// A till the central configuration tells to delete its local shifts (till action "delete
        /// local shifts") keeps the last transaction of each operator in memory.
        /// </summary>
        private bool ShouldLimitLocalShifts => Till != null && DeleteLocalShiftsTillIds.Contains(Till.ID);

        /// <summary>Rebuilds the operators' last transactions from this till's files of the current bookkeeping day.</summary>
        private void RefreshLastTransactionsCache()
        {
            var list = new List<TransactionListElement>();
            ScanTransactions(ref list, BL.BookkeepingDate, BL.BookkeepingDate, false, null, false, null, null, false, true);
            lock (lockLocalTransactions)
                lastLocalTransactionsByOperatorId.Clear();
            foreach (TransactionListElement element in list)
                RefreshLastTransactionsCache(element);
        }

        /// <summary>Keeps the transaction as its cashier's last one unless a later one is kept already.</summary>
        private void RefreshLastTransactionsCache(TransactionListElement element)
        {
            if (element?.Transaction == null)
                return;
            lock (lockLocalTransactions)
            {
                int operatorId = element.Transaction.CashierID;
                if (!lastLocalTransactionsByOperatorId.TryGetValue(operatorId, out TransactionListElement kept) || kept.TransDate <= element.TransDate)
                    lastLocalTransactionsByOperatorId[operatorId] = element;
            }
        }

        /// <summary>The list elements of the transaction files named; unreadable files are left out.</summary>
        public List<TransactionListElement> BuildTransactionsList(StringCollection transactionFileNames, bool getStornoTransactions)
        {
            var list = new List<TransactionListElement>();
            foreach (string fileName in transactionFileNames)
            {
                Transaction transaction = DeserializeTransactionFromFile(fileName);
                if (transaction != null && CanAddStornoTransactionToList(BL, transaction, getStornoTransactions))
                    list.Add(new TransactionListElement(BL, transaction, fileName));
            }
            return list;
        }

        /// <summary>
        /// The highest invoice number among the local transactions, with its bookkeeping date;
        /// the newest day folder holding an invoice decides.
        /// </summary>
        public bool SearchLastInvoice(out int lastInvoiceNum, out DateTime lastInvoiceBookkeepingDate)
        {
            lastInvoiceNum = 0;
            lastInvoiceBookkeepingDate = DateTime.MinValue;
            if (!Directory.Exists(TransactionsBaseDir))
                return false;
            foreach (string dayDir in Directory.GetDirectories(TransactionsBaseDir).OrderByDescending(d => d, StringComparer.Ordinal))
            {
                foreach (string file in Directory.GetFiles(dayDir, "*Trn*#*.xml"))
                {
                    Transaction transaction = DeserializeTransactionFromFile(file);
                    if (transaction != null && !transaction.Deleted && transaction.InvoiceNum > lastInvoiceNum)
                    {
                        lastInvoiceNum = transaction.InvoiceNum;
                        lastInvoiceBookkeepingDate = transaction.BookkeepingDate;
                    }
                }
                if (lastInvoiceNum > 0)
                    return true;
            }
            return false;
        }

        /// <summary>The bookkeeping date of the transaction in the file; with fallBackToFileDate, the file name's date when it cannot be read.</summary>
        public DateTime GetBookkeepingDateFromTransactionFile(string fileName, bool fallBackToFileDate)
        {
            Transaction transaction = File.Exists(fileName) ? DeserializeTransactionFromFile(fileName) : null;
            if (transaction != null)
                return transaction.BookkeepingDate;
            return fallBackToFileDate ? GetDateFromFilename(fileName).Date : DateTime.MinValue;
        }

        /// <summary>Deletes the day folders older than that many days.</summary>
        private void DeleteOldTransactions(string baseDir, int days, bool alsoFailedToSend)
        {
            if (days <= 0 || string.IsNullOrEmpty(baseDir) || !Directory.Exists(baseDir))
                return;
            DateTime limit = DateTime.Today.AddDays(-days);
            foreach (string dayDir in Directory.GetDirectories(baseDir))
            {
                DateTime day;
                if (!DateTime.TryParseExact(Path.GetFileName(dayDir), "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out day))
                {
                    if (alsoFailedToSend && Path.GetFileName(dayDir).StartsWith("FailedToSend", StringComparison.OrdinalIgnoreCase))
                        DeleteOldTransactions(dayDir, days, false);
                    continue;
                }
                if (day >= limit)
                    continue;
                try
                {
                    Directory.Delete(dayDir, true);
                }
                catch (Exception ex)
                {
                    Trace.Trc("Old transactions folder {0} not deleted: {1}", dayDir, ex.Message);
                }
            }
        }

        #endregion
            #region Local database state

        /// <summary>Column existence answers of FieldExists, until the local database is reloaded.</summary>
        private readonly Dictionary<string, bool> fieldExistenceCache = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);

        private bool CachedFieldExists(string tableName, string fieldName, Func<bool> check)
        {
            string key = tableName + "." + fieldName;
            lock (fieldExistenceCache)
            {
                if (fieldExistenceCache.TryGetValue(key, out bool exists))
                    return exists;
            }
            bool result = check();
            lock (fieldExistenceCache)
                fieldExistenceCache[key] = result;
            return result;
        }

        /// <summary>Forgets the cached table/column existence answers (the local database changed).</summary>
        private void ResetExistenceCache()
        {
            lock (fieldExistenceCache)
                fieldExistenceCache.Clear();
        }

        /// <summary>Writes what the local database holds in memory to its file before the file is read.</summary>
        public void SQLite3Commit()
        {
            if (LocalDBAccess.IsOpenTransaction())
                LocalDBAccess.Commit();
            DataMgr.ExecuteScalar(LocalDBAccess, "PRAGMA wal_checkpoint(FULL)");
        }

        public DbVisibilityCriterium GetVisiblityCriteriumById(int id)
        {
            return DbCache.GetItemById<DbVisibilityCriterium>(id);
        }

        /// <summary>The shop's visibility list and full visibility criterium, from the visibility filter table.</summary>
        private void GetVisibilityParameters(int shopID)
        {
            GenericDbCommand cmd = CreateCommand();
            try
            {
                string param = cmd.MakeParamName("shop");
                cmd.CommandText = "SELECT filter, full_visibility_id FROM ad_visibility_filter WHERE shop_id = " + param;
                GenericDbDataParameter p = cmd.CreateParameter();
                p.ParameterName = param;
                p.Value = shopID;
                cmd.AddParameter(p);
                System.Data.DataTable dt = new System.Data.DataTable();
                using (System.Data.IDataReader reader = cmd.ExecuteReader())
                    dt.Load(reader);
                VisibilityList = dt.Rows.Count > 0 ? Convert.ToString(dt.Rows[0]["filter"]) : "";
                fullVisibilityCriteriaID = dt.Rows.Count > 0 ? SafeConvert.ToInt32(dt.Rows[0]["full_visibility_id"]) : 0;
                // The filter is the comma separated list of visibility criteria ids.
                visibilityArray = VisibilityList.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(v => SafeConvert.ToInt32(v.Trim())).ToArray();
            }
            finally
            {
                CloseCommand(cmd);
            }
        }

        /// <summary>Multilanguage is active when the local database has enabled languages; the main one is marked.</summary>
        private void CheckMultiLanguageTables(out bool multiLanguageActive, out int mainLanguageID)
        {
            multiLanguageActive = TableExists("system_languages") && SafeConvert.ToInt32(ExecuteScalar("SELECT COUNT(*) FROM system_languages WHERE enabled = 1")) > 0;
            mainLanguageID = multiLanguageActive ? SafeConvert.ToInt32(ExecuteScalar("SELECT language_id FROM system_languages WHERE main_language = 1 AND enabled = 1")) : 0;
        }

        #endregion

        #region Database manager shortcuts for plug-ins

        /// <summary>The article of that code (visibility left to the repository rules), or null.</summary>
        public DbArticle GetArticleByCode(string code)
        {
            return ((BusinessLogic.Adapters.Repositories.IArticleRepository)this).GetByCode(code);
        }

        /// <summary>Switches to the downloaded local database, for the current transaction.</summary>
        public bool ActivateLocalDB()
        {
            return _dbm.ActivateLocalDB(BL, ref BL.CurrentTransaction, SystemParameters?.TimeZoneID);
        }

        public bool CheckServerConnection(bool showOfflineDialog, bool forceServerConnection)
        {
            return _dbm.CheckServerConnection(BL, ref BL.CurrentTransaction, showOfflineDialog, forceServerConnection);
        }

        /// <summary>Downloads the plug-in's extra database from the central database with these queries.</summary>
        public void DownloadExtraDatabase(string databaseName, params string[] queries)
        {
            _dbm.DownloadExtraDatabase(databaseName, BL.SystemTime, queries);
        }

        #endregion

        #region Offline transactions

        /// <summary>
        /// Sends the transactions and withdrawals that wait in the offline folder, oldest first.
        /// A file the database refuses more than three times moves to FailedToSend; any other
        /// failure takes the till offline and leaves the rest for the next connection.
        /// </summary>
        public void SendOfflineTransactions(string transactionGuid)
        {
            string dir = _dbm.OfflineTransactionsBaseDir;
            if (sendofflineInProgress || !_dbm.Online || !Directory.Exists(dir))
                return;
            sendofflineInProgress = true;
            try
            {
                string[] files = Directory.GetFiles(dir, "*.xml", SearchOption.AllDirectories)
                    .Where(f => f.IndexOf("FailedToSend", StringComparison.OrdinalIgnoreCase) < 0)
                    .OrderBy(f => f, StringComparer.Ordinal).ToArray();
                foreach (string file in files)
                {
                    if (!_dbm.Online)
                        return;
                    if (!File.Exists(file))
                        continue;
                    InsertResult result;
                    try
                    {
                        byte[] data = _dbm.ReadFileData(file, true);
                        if (Path.GetFileName(file).StartsWith("Withdrawal", StringComparison.OrdinalIgnoreCase))
                            result = _dbm.Server.SaveWithdrawalTransaction(_dbm.DbAlias, data);
                        else
                            result = _dbm.Server.SaveTransaction2(_dbm.DbAlias, data, true, out InsertSignatureError signatureError);
                    }
                    catch (Exception ex)
                    {
                        _dbm.GoOffline(BL, ex, true);
                        return;
                    }
                    if (result == InsertResult.Error || result == InsertResult.ErrorWithSignature)
                        ManageDBException(transactionGuid, Path.GetDirectoryName(file), file, new Exception("Offline transaction refused: " + result));
                    else
                        File.Delete(file);
                }
                _dbm.LastTransactionTransmission = BL.SystemTime;
            }
            finally
            {
                sendofflineInProgress = false;
            }
        }

        #endregion

        #region Maintenance

        private bool maintenanceInProgress;

        /// <summary>
        /// Periodic work of the maintenance timer (its state gives the current transaction): print
        /// jobs left from the start are despooled, offline transactions and the activity logs are
        /// sent while online, the server's push events are processed every ten seconds while
        /// online, and the shifts are sent to the tills once the network is back.
        /// </summary>
        private void MaintenanceProcedure(object state)
        {
            if (maintenanceInProgress)
                return;
            maintenanceInProgress = true;
            try
            {
                Transaction transaction = (state as Func<Transaction>)?.Invoke();
                if (despoolJob)
                {
                    despoolJob = false;
                    DespoolJobsAsync(false);
                }
                if (!_dbm.Online)
                    _dbm.TryReconnectToServer(BL, ref transaction);
                if (_dbm.Online && OfflineTransactionsFilesCount > 0)
                    SendOfflineTransactions(transaction?.GUID);
                if (_dbm.Online)
                    SendMasterDetails(transaction?.GUID, _dbm.ActivityLogDir, true);
                if (_dbm.Online && DateTime.Now >= nextMaintenanceDatasetCheck)
                {
                    nextMaintenanceDatasetCheck = DateTime.Now.AddSeconds(10);
                    ProcessServerPushEvents(transaction);
                }
                if (!shiftSyncronized && BL.MSP != null && BL.MSP.Started && !MSPStopped && BL.MSP.ActiveQueues.Length != 0)
                {
                    foreach (var queue in BL.MSP.ActiveQueues)
                        NotifyShifts(queue.DestinationIpAddress);
                    shiftSyncronized = true;
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
            finally
            {
                maintenanceInProgress = false;
            }
        }

        /// <summary>
        /// Asks the server what the Admin queued for this till (the server records it alive): the
        /// functions to execute, offered first to the plug-ins; the transactions and withdrawals
        /// deleted in the Admin, marked deleted here; a newer delta database. A pending snapshot is
        /// asked for: one that could not be downloaded, or none yet since the start (ActivateLocalDB
        /// leaves it pending when the local database is older than the till's validity range).
        /// </summary>
        private void ProcessServerPushEvents(Transaction transaction)
        {
            DataSet events = _dbm.Server.GetServerPushEvents(_dbm.DbAlias, Till.ID, OfflineTransactionsFilesCount, InvalidTransactionsFilesCount, BL.SystemTime) ?? new DataSet();
            if (events.Tables.Contains("exec_functions"))
            {
                lock (execFunctionsLock)
                {
                    foreach (DataRow row in events.Tables["exec_functions"].Rows)
                    {
                        try
                        {
                            if (BL.PM.ExecFunctionFound(row))
                                ExecFunction(row, transaction);
                        }
                        finally
                        {
                            _dbm.Server.DeleteExecFunctionRecord(_dbm.DbAlias, SafeConvert.ToInt32(row["id"]));
                        }
                    }
                }
            }
            if (events.Tables.Contains("deleted_transactions"))
            {
                foreach (DataRow row in events.Tables["deleted_transactions"].Rows)
                {
                    if (BL.DeleteTransaction(SafeConvert.ToInt32(row["trans_num"]), SafeConvert.ToInt32(row["delete_operator_id"]), SafeConvert.ToDate(row["delete_timestamp"]), SafeConvert.ToDate(row["trans_date"]), true) != null)
                        _dbm.Server.DeleteDelTransRecord(_dbm.DbAlias, SafeConvert.ToInt32(row["transaction_id"]));
                    else
                        _dbm.Server.IncDelTransRecordRetry(_dbm.DbAlias, SafeConvert.ToInt32(row["transaction_id"]));
                }
            }
            if (events.Tables.Contains("deleted_withdrawals"))
            {
                foreach (DataRow row in events.Tables["deleted_withdrawals"].Rows)
                {
                    if (BL.DeleteWithdrawal(SafeConvert.ToInt32(row["withdrawal_num"]), SafeConvert.ToInt32(row["delete_operator_id"]), SafeConvert.ToDate(row["delete_timestamp"]), SafeConvert.ToDate(row["withdrawal_date"]).Date, false) != null)
                        _dbm.Server.DeleteDelWithdrawalRecord(_dbm.DbAlias, SafeConvert.ToInt32(row["withdrawal_trans_id"]));
                    else
                        _dbm.Server.IncDelWithdrawalRecordRetry(_dbm.DbAlias, SafeConvert.ToInt32(row["withdrawal_trans_id"]));
                }
            }
            if (events.Tables.Contains("ad_delta_modification_log"))
                _dbm.CheckDeltaLocalDB(BL, transaction, true);
            if ((_dbm.PendingSnapshotTimestamp ?? DateTime.MinValue) < DateTime.Now)
                _dbm.DownloadSnapshotBackground(BL, transaction, SystemParameters?.TimeZoneID, new DownloadSnapshotData(), true);
        }

        /// <summary>
        /// Runs a function the Admin queued for this till (ad_till_execfunction), by its code.
        /// </summary>
        private void ExecFunction(DataRow row, Transaction transaction)
        {
            DateTime date = SafeConvert.ToDate(row["function_date"]);
            DateTime date2 = SafeConvert.ToDate(row["function_date2"], date);
            int transNum = SafeConvert.ToInt32(row["trans_num"]);
            string parameters = SafeConvert.ToString(row["parameters"]);
            switch ((TillExecFunctions)SafeConvert.ToInt32(row["function_code"]))
            {
                case TillExecFunctions.ForceDBRefresh:
                    _dbm.DownloadSnapshotBackground(BL, transaction, SystemParameters?.TimeZoneID, new DownloadSnapshotData(), true);
                    break;
                case TillExecFunctions.ResendTransactionsToDatabase:
                    ResendTransactionsToDatabase(date, date2);
                    break;
                case TillExecFunctions.SendSupportDataToServer:
                    SendSupportDataToServer(parameters, date, date2);
                    break;
                case TillExecFunctions.SendJournalsToDatabase:
                    SendJournalsToDb(date, date2);
                    break;
                case TillExecFunctions.SendTransactionsXmlToDatabase:
                    SendTransactionXML(date, transNum);
                    break;
                case TillExecFunctions.StornoTransaction:
                    StornoTransactionBackground(date, transNum, SafeConvert.ToInt32(parameters));
                    break;
                case TillExecFunctions.ForceClosing:
                    ForceClosing(transaction, transNum);
                    break;
                case TillExecFunctions.ForceUnlockTillUpdate:
                    ForceUnlockTillUpdate();
                    break;
                case TillExecFunctions.AutoRegisterPublicKeys:
                    _dbm.CheckAndPerformPendingRegistration(BL);
                    break;
            }
        }

        #endregion

        #region Failed transmissions

        /// <summary>Send failures per queued file during this session.</summary>
        private readonly Dictionary<string, int> failedTransmissions = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Counts one more failed send of the file; the file to park when it fails too often.</summary>
        private int IncFailedTransmissionCounter(string fileName, out string failedFile)
        {
            failedFile = fileName;
            lock (failedTransmissions)
            {
                failedTransmissions.TryGetValue(fileName, out int count);
                failedTransmissions[fileName] = ++count;
                return count;
            }
        }

        /// <summary>
        /// A record the central database refused: after more than three refusals the file moves to
        /// the folder's FailedToSend directory, so it no longer blocks the others.
        /// </summary>
        private void ManageDBException(string transactionGuid, string directoryName, string fileName, Exception exception)
        {
            int count = IncFailedTransmissionCounter(fileName, out string failedFile);
            Trace.Trc("Record {0} (transaction {1}) refused by the database ({2}), attempt {3}", Path.GetFileName(fileName), transactionGuid, exception.Message, count);
            if (count > 3 && File.Exists(failedFile))
            {
                _dbm.MoveToFailedToSend(directoryName, failedFile);
                lock (failedTransmissions)
                    failedTransmissions.Remove(fileName);
            }
        }

        #endregion
    }
}
