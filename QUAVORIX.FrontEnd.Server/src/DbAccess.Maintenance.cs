/*
 * Handles terminal housekeeping and general data access against a database picked by alias. A
 * terminal reports that it is alive and collects its pending server events in one call. It also
 * uploads configuration XML, whose address entries are copied into an address table, and sends
 * support files that are saved to disk and then forwarded by FTP and email. Card balance
 * recalculation splits the customer list into batches that run on pool threads; the counters they
 * share are guarded by recalcLock, so GetRecalcData can poll progress or stop the run.
 * Delta-database status and server versions are cached per alias in dictionaries that are locked
 * during lookup, and most database methods log and rethrow failures and close their command in
 * finally.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Serialization.Formatters;
using System.Security;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using System.IO;
using QUAVORIX.DbUpdate.Shared;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.SharedData.MailParameters;
using QUAVORIX.DbHelper;
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.DataClasses;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.Helpers;
using Microsoft.IdentityModel.Tokens;

namespace QUAVORIX.FrontEnd.Server
{
    public partial class DbAccess : MarshalByRefObject,IFrontEndDbAccess
    {

        /// <summary>
        /// Records a liveness ping as update-then-insert: the UPDATE runs first, and the INSERT
        /// runs only when no row matched. A tillID of zero or less targets the single row whose
        /// till_id is NULL and stores only last_ping, without the transaction counters. The caller
        /// owns cmd and its lifetime; this method only replaces CommandText.
        /// </summary>
        private void SendTillAlive(GenericDbCommand cmd, int tillID, int numOfflineTransactions, int numInvalidTransactions, DateTime timestamp)
        {
            if(tillID <= 0)
                cmd.CommandText = string.Format("UPDATE ad_tillalive SET last_ping={0} WHERE till_id IS NULL", SqlHelper.TO_DATE(timestamp));
            else
                cmd.CommandText = string.Format("UPDATE ad_tillalive SET last_ping={0},offline_transactions={1},invalid_transactions={2} WHERE till_id={3}", SqlHelper.TO_DATE(timestamp), numOfflineTransactions, numInvalidTransactions, tillID);
            if(cmd.ExecuteNonQuery() == 0)
            {
                // The insert branches on tillID the same way, so a new row has the same shape the
                // update expected to find.
                if(tillID <= 0)
                    cmd.CommandText = string.Format("INSERT INTO ad_tillalive (till_id, last_ping) VALUES (null, {0})", SqlHelper.TO_DATE(timestamp));
                else
                    cmd.CommandText = string.Format("INSERT INTO ad_tillalive (till_id,last_ping,offline_transactions,invalid_transactions) VALUES ({0},{1},{2},{3})", tillID, SqlHelper.TO_DATE(timestamp), numOfflineTransactions, numInvalidTransactions);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns a till's pending push events as named tables in one DataSet, or null when there
        /// are none, so callers can test for null instead of checking each table. The liveness ping
        /// is written first, on the same command. A result is added only when it has rows, so the
        /// presence of a table name means there is work. Exceptions are logged with the alias and
        /// rethrown, and the command is closed in every case.
        /// </summary>
        public DataSet GetServerPushEvents(string dbAlias, int tillID, int numOfflineTransactions, int numInvalidTransactions, DateTime timestamp)
        {
            GenericDbCommand cmd = null;
            try
            {
                DataSet ds = new DataSet();
                cmd = CreateCommand(dbAlias);
                // Update the online status of this terminal
                SendTillAlive(cmd, tillID, numOfflineTransactions, numInvalidTransactions, timestamp);
                // Send canceled transaction
                cmd.CommandText =
                    "SELECT d.transaction_id, t.trans_num, t.trans_date, d.delete_operator_id, d.delete_timestamp "+
                    "FROM ad_trans_deleted d, transactions t "+
                    "WHERE d.till_id = "+tillID+
                    " AND d.transaction_id = t.id"+
                    " AND COALESCE(d.retry,0) < 3";
                // Only deletions with fewer than three recorded retries are returned; a NULL retry
                // counts as zero.
                DataTable dt = cmd.ExecuteDataTable();
                // Callers look tables up by this name, so it is set before the table is added.
                dt.TableName = "deleted_transactions";
                // A copy is added so the DataSet holds its own table, separate from the one the
                // command returned.
                if(dt.Rows.Count > 0)
                    ds.Tables.Add(dt.Copy());
                // Send canceled withdrawals
                cmd.CommandText =
                    $"SELECT wd.withdrawal_trans_id, wt.withdrawal_num, wt.withdrawal_date, wd.delete_operator_id, wd.delete_timestamp " +
                    $"FROM ad_withdrawal_trans_deleted wd INNER JOIN withdrawal_transactions wt ON (wd.withdrawal_trans_id = wt.id) " +
                    $"WHERE wd.till_id = {tillID} AND COALESCE(wd.retry, 0) < 3 ";
                // Cancelled withdrawals follow the same rule of fewer than three retries, with
                // NULL counted as zero.
                dt = cmd.ExecuteDataTable();
                dt.TableName = "deleted_withdrawals";
                if (dt.Rows.Count > 0)
                    ds.Tables.Add(dt.Copy());
                // Send functions to execute
                cmd.CommandText =
                    "SELECT id, function_code, function_date, function_date2, parameters, trans_num "+
                    "FROM ad_till_execfunction "+
                    "WHERE till_id = "+tillID;
                // Functions to execute are selected by till only, with no retry limit.
                dt = cmd.ExecuteDataTable();
                dt.TableName = "exec_functions";
                if(dt.Rows.Count > 0)
                    ds.Tables.Add(dt.Copy());
                //Send checkback from SAFT Interfaces
                cmd.CommandText = 
                        "SELECT * FROM ad_interface_checks "+
                        "WHERE next_checkpoint < GETDATE()";
                // This query has no till filter: every till receives all interface checks whose
                // next_checkpoint is already past by the database server's GETDATE().
                dt = cmd.ExecuteDataTable();
                dt.TableName = "ad_interfaces_check";
                if(dt.Rows.Count>0)
                    ds.Tables.Add(dt.Copy());
                // Delta sequence data is offered only while delta support exists and its status
                // reports it as active.
                if (IsDeltaDBActive(dbAlias))
                {
                    try
                    {
                        cmd.CommandText = "SELECT MAX(modification_sequence) FROM ad_delta_modification_log";
                        long maxDbSequence = SafeConvert.ToInt64(cmd.ExecuteScalar());
                        cmd.CommandText = "SELECT MIN(modification_sequence) FROM ad_delta_till_sequences WHERE till_id=" + tillID;
                        long tillSequence = SafeConvert.ToInt64(cmd.ExecuteScalar());
                        // A row is sent only when the database is ahead of the till's lowest
                        // sequence. For example, a maximum of 120 against a till minimum of 100
                        // adds one row (120, 100), while equal values add nothing.
                        if (maxDbSequence > tillSequence)
                        {
                            dt = new DataTable("ad_delta_modification_log");
                            dt.Columns.Add(new DataColumn("max_delta_sequence", typeof(long)));
                            dt.Columns.Add(new DataColumn("till_delta_sequence", typeof(long)));
                            dt.Rows.Add(maxDbSequence, tillSequence);
                            ds.Tables.Add(dt.Copy());
                        }
                    }
                    catch (Exception ex)
                    {
                        // Delta errors are logged and swallowed, so the other push events still
                        // reach the till.
                        Trace.Log("ERROR {0} accessing Delta DB sequences on DB", ex.Message);
                    }
                }
                // An empty DataSet becomes null, which tells the caller there is nothing to
                // process.
                if(ds.Tables.Count == 0)
                    return null;
                return ds;
            }
            catch(Exception ex)
            {
                Trace.LogException(ex, "Database alias: " + dbAlias);
                throw;
            }
            finally
            {
                CloseCommand(cmd);
            }
        }

        /// <summary>
        /// Reports only whether the delta log table exists and ignores the active state that
        /// IsDeltaDBActive also checks.
        /// </summary>
        private bool IsDeltaDBUsed(string dbAlias)
        {
            DeltaDbStatus status = GetDeltaDbStatus(dbAlias);
            return (status != null) && (status.Enabled);
        }


        /// <summary>
        /// True only when the delta tables exist and the cached status reports itself active. When
        /// the feature exists but is inactive, a full trace gives the reason and prints the start
        /// and stop minutes as clock times: StartMinutes 360 and StopMinutes 1320 print as 06:00 to
        /// 22:00.
        /// </summary>
        public bool IsDeltaDBActive(string dbAlias)
        {
            DeltaDbStatus status = GetDeltaDbStatus(dbAlias);
            bool active = (status != null) && (status.Enabled) && (status.Active);
            if (!active && (status != null))
            {
                Trace.TrcFull("DeltaDB is currently not active on {0}: {1}",
                                       dbAlias,
                                       (status.Enabled) ? string.Format("daily activity interval is from {0:HH:mm} to {1:HH:mm}", DateTime.Today.AddMinutes(status.StartMinutes), DateTime.Today.AddMinutes(status.StopMinutes))
                                                        : "service is disabled");
            }
            return active;
        }

        /// <summary>
        /// Returns the DeltaDbStatus stored for an alias in deltaDbPresent, building it on first
        /// use. The lock also covers the queries, so first lookups run one at a time and later
        /// callers wait instead of querying again. Enabled is true when user_tables lists
        /// AD_DELTA_MODIFICATION_LOG. The start and stop minutes come from the first row of
        /// ad_delta_parameters and keep their defaults when that table is empty. A failure is
        /// logged and rethrown before anything is stored, so the next call tries again.
        /// </summary>
        private DeltaDbStatus GetDeltaDbStatus(string dbAlias)
        {
            DeltaDbStatus status;
            lock (deltaDbPresent)
            {
                if (!deltaDbPresent.TryGetValue(dbAlias, out status))
                {
                    GenericDbCommand cmd = null;
                    try
                    {
                        cmd = CreateCommand(dbAlias);
                        cmd.CommandText = "SELECT COUNT(*) FROM user_tables WHERE table_name='AD_DELTA_MODIFICATION_LOG'";
                        status = new DeltaDbStatus();
                        status.Enabled = (SafeConvert.ToInt32(cmd.ExecuteScalar()) > 0);
                        if (status.Enabled)
                        {
                            cmd.CommandText = "SELECT start_minutes, stop_minutes FROM ad_delta_parameters";
                            DataTable dt = cmd.ExecuteDataTable();
                            if ((dt != null) && (dt.Rows.Count > 0))
                            {
                                status.StartMinutes = SafeConvert.ToInt32(dt.Rows[0]["start_minutes"]);
                                status.StopMinutes = SafeConvert.ToInt32(dt.Rows[0]["stop_minutes"]);
                            }
                        }
                        deltaDbPresent.Add(dbAlias, status);
                    }
                    catch (Exception ex)
                    {
                        Trace.LogException(ex, "Database alias: " + dbAlias);
                        throw;
                    }
                    finally
                    {
                        CloseCommand(cmd);
                    }
                }
            }
            return status;
        }


        /// <summary>
        /// Passes this instance to the balance updater so the updater runs its queries through the
        /// same alias-based access.
        /// </summary>
        public List<RecalcCustomer> GetRecalcCustomersList(string dbAlias, CalcBalanceTransactionTypes transType, string visibilityCriteria, string cardNum)
        {
            return cardBalanceUpdater.GetRecalcCustomersList(this, dbAlias, transType, visibilityCriteria, cardNum);
        }

        /// <summary>
        /// Returns the customer object the updater hands back, which replaces the one passed in.
        /// </summary>
        public RecalcCustomer CalculateCardBalance(string dbAlias, DateTime startDate, CalcBalanceTransactionTypes transType, RecalcCustomer customer, bool emulateOnly)
        {
            customer = cardBalanceUpdater.CalculateCardBalance(this, dbAlias, startDate, transType, customer, emulateOnly);
            return customer;
        }

        /// <summary>
        /// Guards runningThreads and recalcCustomersDone, which several pool threads change at
        /// once.
        /// </summary>
        private readonly object recalcLock = new object();

        /// <summary>
        /// Recalculates balances for every matching customer by handing batches of up to 500 to
        /// pool threads, with at most four running at once, and blocks until all of them finish.
        /// For example, 1,250 customers give batches of 500, 500 and 250. The loop is bounded by
        /// recalcCustomers rather than the list size, so setting it to zero through GetRecalcData
        /// stops new batches from starting while running ones finish.
        /// </summary>
        public virtual void CalculateCardsBalance(string dbAlias, 
                                                  DateTime startDate,
                                                  CalcBalanceTransactionTypes transType,
                                                  string visibilityCriteria)
        {
            Trace.Trc("Card balance recalculation from date {0} for cards of type {1} started", startDate, transType);
            // Counters are reset so that anyone polling sees only this run's progress.
            recalcCustomers = 0;
            recalcCustomersDone = 0;
            List<RecalcCustomer> customers = cardBalanceUpdater.GetRecalcCustomersList(this, dbAlias, transType, visibilityCriteria, "");
            // The total is published before any batch starts, so pollers see the full count
            // straight away.
            recalcCustomers = customers.Count;
            for (int cust = 0; cust < recalcCustomers;)
            {
                // Split jobs among threads
                List<RecalcCustomer> list = new List<RecalcCustomer>(500);
                // list.Capacity is the 500 given at construction, so it acts as the batch size.
                for (int i = 0; (i < list.Capacity) && (cust < customers.Count); ++i, ++cust)
                    list.Add(customers[cust]);
                // Check threads
                while (runningThreads >= 4)
                    Thread.Sleep(100);
                // Launch new thread
                lock (recalcLock) ++runningThreads;
                // The order of the argument array must match the unpacking in
                // CalculateCardBalanceThread: alias, start date, transaction type, batch.
                ThreadPool.QueueUserWorkItem(new WaitCallback(this.CalculateCardBalanceThread), new object[] { dbAlias, startDate, transType, list });
                // The half-second pause after each launch spaces out batch starts and adds about
                // 0.5 s per batch to the run.
                Thread.Sleep(500);
            }
            // Blocks until every launched batch has released its slot in the finally block of
            // CalculateCardBalanceThread.
            while (runningThreads > 0)
                Thread.Sleep(100);
            Trace.Trc("Card balance recalculation terminated");
        }

        /// <summary>
        /// Lets a caller poll progress and optionally stop a run. Stopping sets the total to zero,
        /// which ends the launch loop in CalculateCardsBalance. Batches already queued still
        /// complete and keep raising the done count. numDone converts the unsigned counter to int.
        /// </summary>
        public void GetRecalcData(bool stopRecalculation, out int numCards, out int numDone, out int numThreads)
        {
            if (stopRecalculation)
                recalcCustomers = 0;
            numCards = recalcCustomers;
            numDone = SafeConvert.ToInt32(recalcCustomersDone);
            numThreads = runningThreads;
        }

        /// <summary>
        /// Runs one batch on a pool thread. The batch first goes to a server from the balancer; if
        /// that succeeds, the whole batch count is added to the done counter at once. An
        /// ApplicationException from that server marks it offline, and the batch is then computed
        /// locally, which raises the counter one customer at a time. The finally block always
        /// releases the running slot, even when another exception escapes.
        /// </summary>
        private void CalculateCardBalanceThread(object o)
        {
            object[] arg = (object[])o;
            string dbAlias = arg[0].ToString();
            DateTime startDate = (DateTime)arg[1];
            CalcBalanceTransactionTypes transType = (CalcBalanceTransactionTypes)arg[2];
            List<RecalcCustomer> list = (List<RecalcCustomer>)arg[3];
            try
            {
                // Attempt to server instance in for fail-over
                IFrontEndDbAccess balancedServer = balancer.GetBalancedServer(10);
                if (balancedServer != null)
                {
                    // Send online yellow box instance
                    try
                    {
                        balancedServer.CalculateCustomersCardsBalance(dbAlias, startDate, transType, list);
                        lock (recalcLock) recalcCustomersDone += (uint)list.Count;
                        return;
                    }
                    catch (ApplicationException)
                    {
                        // Offline detected
                        balancer.GoOffline(balancedServer);
                    }
                }
                CalculateCustomersCardsBalance(dbAlias, startDate, transType, list);
            }
            finally
            {
                lock (recalcLock) --runningThreads;
            }
        }

        [Obsolete("Obsolete from version 4.5.13, use CalculateCustomersCardsBalance")]
        public void CalculateCardsBalance(string dbAlias, DateTime startDate, CalcBalanceTransactionTypes transType, List<RecalcCustomer> customers)
        {
            // Forwards unchanged to CalculateCustomersCardsBalance.
            CalculateCustomersCardsBalance(dbAlias, startDate, transType, customers);
        }

        /// <summary>
        /// Recalculates each customer in order on the calling thread with emulateOnly false. Each
        /// customer is counted under recalcLock, so GetRecalcData sees progress per customer.
        /// </summary>
        public void CalculateCustomersCardsBalance(string dbAlias, 
                                                   DateTime startDate, 
                                                   CalcBalanceTransactionTypes transType, 
                                                   List<RecalcCustomer> customers)
        {
            for (int i = 0; i < customers.Count; ++i)
            {
                cardBalanceUpdater.CalculateCardBalance(this, dbAlias, startDate, transType, customers[i], false);
                lock (recalcLock) ++recalcCustomersDone;
            }
        }

        /// <summary>
        /// Replacing the updater changes the helper that every recalculation method in this file
        /// uses from then on.
        /// </summary>
        public virtual CardBalanceUpdater BalanceUpdater
        {
            get { return cardBalanceUpdater; }
            set { cardBalanceUpdater = value; }
        }

        /// <summary>
        /// True when the card number appears in su_customers.
        /// </summary>
        public bool SuspendedTransactionsOnCard(string dbAlias, string cardNum)
        {
            StringCollection cardNumColl = new StringCollection();
            cardNumColl.Add(cardNum);
            return GetCardNumsMatchingOnTable(dbAlias, cardNumColl, "su_customers", "").Count > 0;
        }

        /// <summary>
        /// True when failed_card_loads holds a failed load for the card that has no
        /// recovery_trans_num yet.
        /// </summary>
        public bool SuspendedMoneyLoadsOnCard(string dbAlias, string cardNum)
        {
            StringCollection cardNumColl = new StringCollection();
            cardNumColl.Add(cardNum);
            return GetCardNumsMatchingOnTable(dbAlias, cardNumColl, "failed_card_loads", " AND recovery_trans_num IS NULL ").Count > 0;
        }

        /// <summary>
        /// Returns the card numbers in tableName that match any entry of cardNums, one per matching
        /// row, so a number stored twice appears twice. Each number is quoted with SqlHelper.Quote
        /// before it goes into the filter. The fixed 1 = 1 lets the filter and additionalConditions
        /// be appended directly after it, so additionalConditions must begin with its own AND, as
        /// the callers' text does.
        /// </summary>
        private StringCollection GetCardNumsMatchingOnTable(string dbAlias, StringCollection cardNums, string tableName, string additionalConditions)
        {
            StringCollection result = new StringCollection();
            StringCollection quotedCardNums = new StringCollection();
            foreach (string cardNum in cardNums)
                quotedCardNums.Add(SqlHelper.Quote(cardNum));
            string sql = string.Format("SELECT card_num FROM {1} where 1 = 1 {0} {2}", SqlHelper.GetFilterList(quotedCardNums, "card_num"), tableName, additionalConditions);
            
            DataTable dt = SelectDataTable(dbAlias, sql);
            result.Clear();
            foreach (DataRow row in dt.Rows)
                result.Add(row["card_num"].ToString());

            return result;
        }

        /// <summary>
        /// Stores a till's configuration XML and program version, each as update-then-insert keyed
        /// by till_id. The XML is passed as a parameter, and the parameter value is then read back
        /// and parsed to rebuild the till's rows in ad_till_ip_addresses. A failure before the
        /// address loop is logged and rethrown, and the version step then does not run.
        /// </summary>
        public void SaveConfigurationLog(string dbAlias, int tillId, string programVersion, byte[] logData, DateTime timestamp)
        {
            GenericDbCommand command = null;
            try
            {
                command = CreateCommand(dbAlias);
                var param = command.CreateParameter();
                param.SetXmlTypeParameter("data", logData);
                command.AddParameter(param);

                // The single data parameter is used by the UPDATE and, when no row matched, by the
                // INSERT that reuses the same command.
                command.CommandText = string.Format("UPDATE ad_till_configurations SET last_update_timestamp={2},till_id={0}, configuration_data={1} WHERE till_id={0}", tillId, command.MakeParamName("data"), SqlHelper.TO_DATE(timestamp));
                if (command.ExecuteNonQuery() == 0)
                {
                    command.CommandText = string.Format("INSERT INTO ad_till_configurations (till_id,last_update_timestamp,configuration_data)VALUES({0},{1},{2})", tillId, SqlHelper.TO_DATE(timestamp), command.MakeParamName("data"));
                    command.ExecuteNonQuery();
                }
                //extract ip address and insert into table
                XmlDocument xml = new XmlDocument();
                // LoadXml throws when the value is not well-formed XML; that lands in the outer
                // catch after the configuration row has already been written.
                xml.LoadXml(SafeConvert.ToString(param.Value));
                XmlElement root = xml.DocumentElement;
                XmlNodeList ip = root?.SelectNodes("Detail[Type='IP Address' or Type='IPv6 Address']/Information1");
                XmlNodeList p2pIP = root?.SelectNodes("Detail[Type='P2P IP address']/Information1");
                // When any P2P addresses exist, they replace the plain IPv4 and IPv6 addresses
                // entirely.
                if (p2pIP != null && p2pIP.Count > 0) ip = p2pIP;
                // One port, taken from the first matching node, is applied to every address
                // inserted below.
                XmlNode port = root?.SelectSingleNode("Detail[Type='P2P Port number']/Information1");
                if (ip != null)
                {
                    // Parameters are cleared because the following statements carry their values
                    // as literal text.
                    command.ClearParameters();

                    //Delete old ip addresses associated with the till
                    command.CommandText = string.Format("DELETE FROM ad_till_ip_addresses WHERE till_id = {0}", tillId);
                    // Removing the till's old list first means addresses absent from this
                    // configuration disappear for the till.
                    command.ExecuteNonQuery();
                    foreach (XmlNode ipAddress in ip)
                    {
                        try
                        {
                            // Empty address nodes are skipped without touching the table.
                            if (string.IsNullOrEmpty(ipAddress.InnerText)) continue;

                            //Delete the ip address, if there is already an entry for this ip and another till in other cases the insert below would fail because of the primary key constraint
                            command.CommandText = string.Format("DELETE FROM ad_till_ip_addresses WHERE ip_address = {0}", SqlHelper.Quote(ipAddress.InnerText));
                            command.ExecuteNonQuery();

                            object portValue = null;
                            if (port != null && !string.IsNullOrEmpty(port.InnerText))
                            {
                                // Convert.ToInt32 throws on a non-numeric port; the per-address
                                // catch logs it, so that address is not inserted. With no port,
                                // portValue stays null and is passed to SqlHelper.ToCharNull.
                                portValue = Convert.ToInt32(port.InnerText);
                            }

                            command.CommandText = string.Format("INSERT INTO ad_till_ip_addresses (till_id, ip_address, port, last_refresh) " +
                                                                "VALUES ({0},{1},{2},{3})",
                                tillId, SqlHelper.Quote(ipAddress.InnerText), SqlHelper.ToCharNull(portValue), SqlHelper.TO_DATE(timestamp));

                            command.ExecuteNonQuery();
                        }
                        catch(Exception ex)
                        {
                            // Errors for one address are logged without rethrowing, so the
                            // remaining addresses are still processed.
                            Trace.LogException(ex, "Database alias: " + dbAlias);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "Database alias: " + dbAlias);
                throw;
            }
            finally
            {
                CloseCommand(command);
            }
            // The version is written on a separate command after the first is closed, and this
            // step is skipped when programVersion is empty.
            if (programVersion != "")
            {
                command = null;
                try
                {
                    command = CreateCommand(dbAlias);
                    command.CommandText = string.Format("UPDATE ad_versions SET version={0} WHERE till_id={1}", SqlHelper.Quote(programVersion), tillId);
                    if (command.ExecuteNonQuery() == 0)
                    {
                        command.CommandText = string.Format("INSERT INTO ad_versions (till_id, version) VALUES ({0}, {1})", tillId, SqlHelper.Quote(programVersion));
                        command.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    Trace.LogException(ex, "Database alias: " + dbAlias);
                    throw;
                }
                finally
                {
                    CloseCommand(command);
                }
            }
        }

        /// <summary>
        /// Saves an uploaded support file under a per-alias folder, then tries FTP upload and email
        /// delivery. Both are always attempted, because each result is stored before they are
        /// combined. The local file is deleted when at least one succeeded and kept otherwise.
        /// Every exception is traced and swallowed, so the caller gets no sign of failure.
        /// </summary>
        public void SaveAndSendSupportData(string dbAlias, string shopCode, string tillCode, string fileName, byte[] data)
        {
            Trace.Trc("Receiving support data for alias: {0}, shop {1}, till {2}\n File: {3}", dbAlias, shopCode, tillCode, fileName);
            try
            {
                string baseFolder;
                // A configured SupportDataDirectory takes priority; otherwise files go to a
                // ReceivedFiles folder under ParametersDirectory.
                if (!string.IsNullOrEmpty(SupportDataDirectory))
                {
                    baseFolder = SupportDataDirectory;
                }
                else
                {
                    baseFolder = Path.Combine(ParametersDirectory, "ReceivedFiles");
                }
                string folder = Path.Combine(baseFolder, dbAlias);
                // Both checks resolve the combined path and reject values that leave their parent
                // folder, so an alias such as ..\other or a file name such as ..\x.zip fails. An
                // empty alias also fails, because the folder then equals the base folder without
                // the trailing separator that the check requires.
                if (!IsPathInsideFolder(baseFolder, folder))
                    throw new ArgumentException("Invalid database alias for support data folder", nameof(dbAlias));
                // The file name is joined with a literal backslash, and the check below is run on
                // that final path.
                fileName = string.Format("{0}\\{1}", folder, fileName);
                if (!IsPathInsideFolder(folder, fileName))
                    throw new ArgumentException("Invalid support data file name", nameof(fileName));
                Directory.CreateDirectory(folder);
                // FileMode.Create overwrites an existing file of the same name.
                FileStream fileStream = new FileStream(fileName, FileMode.Create);
                try
                {
                    fileStream.Write(data, 0, data.Length);
                }
                finally
                {
                    fileStream.Close();
                }
                Trace.Trc("  file saved {0}", fileName);

                bool ftpSent = SendSupportDataFTP(dbAlias, shopCode, tillCode, fileName);
                bool emailSent = SendSupportDataEmails(dbAlias, shopCode, tillCode, fileName);

                if (ftpSent || emailSent)
                {
                    //no error sending notifications, we can delete the file
                    File.Delete(fileName);
                }
            }
            catch (Exception ex)
            {
                Trace.Trc("SaveAndSendSupportData failed with error:\n{0}", ex.Message);
            }
        }

        /// <summary>
        /// Resolves both paths to full form and tests for a case-insensitive prefix match against
        /// the base plus one trailing separator. The separator keeps sibling folders from matching:
        /// with base C:\r the prefix is C:\r\, so C:\r2\f is rejected while C:\r\f is accepted.
        /// </summary>
        private static bool IsPathInsideFolder(string baseFolder, string path)
        {
            string basePath = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Emails a support file to every address in support_mail_receivers and returns false when
        /// that list is empty. A first message without attachment announces the file; if it fails,
        /// the error is traced and the second message is still sent. That second message carries
        /// the file and alone decides the result. Any other exception, including one from the
        /// renames, is logged and yields false.
        /// </summary>
        private bool SendSupportDataEmails(string dbAlias, string shopCode, string tillCode, string fileName)
        {
            GenericDbCommand command = null;
            try
            {
                command = CreateCommand(dbAlias);
                command.CommandText = "SELECT * FROM support_mail_receivers";

                var mailReceivers = command.SelectRecordArray<DbSupportMailReceiver>();
                if (mailReceivers == null || mailReceivers.Length == 0)
                {
                    Trace.Trc("  no support mail receiver defined.");
                    return false;
                }

                // Support settings, including the SMTP server, are read through the same command.
                var supportParameter = new SupportParameters(command);

                GetLicenseIDName(command, out var licenseID, out var licenseName);

                var toList = mailReceivers.Select(x => x.MailAddress).ToArray();
                string subject = string.Format("QUAVORIX support data for shop {0} till {1}", shopCode, tillCode);
                string body = string.Format("A new support file will be sent with next mail:\r\n{0} \r\nLicense ID: {1}\r\nLicense name: {2}", fileName, licenseID, licenseName);
                bool emailSent;
                try
                {
                    Exception sendEmailException = null;
                    foreach (var to in toList)
                    {
                        Trace.Trc("  sending first email to {0} through SMTP server {1}", to, supportParameter.SMTPServer);
                    }
                    // SendEmail reports failure by returning false, and the error callback
                    // captures the exception so it can be rethrown into the catch below. A false
                    // return with no captured exception passes without a trace message.
                    if (!supportParameter.SendEmail(toList, subject, body, null,
                            s => { Trace.Trc(s); },
                            e =>
                            {
                                Trace.LogException(e);
                                sendEmailException = e;
                            }))
                    {
                        if (sendEmailException != null)
                            throw sendEmailException;
                    }
                }
                catch (Exception ex)
                {
                    Trace.Trc("  cannot send email, skipping recipient. Error:\n{0}", ex.Message);
                }

                //Sending email with the file attached
                var correctFile = fileName;
                // The attachment size in bytes is read before any rename, for the message body and
                // trace.
                FileInfo fileInfo = new FileInfo(fileName);
                long size = fileInfo.Length;
                body = string.Format("QUAVORIX automatic mail sending support data for shop {0} till {1}.\r\nFile size: {2}\r\nLicense ID: {3}\r\nLicense name: {4}", shopCode, tillCode, size, licenseID, licenseName);

                //mail may interpret *.zip files as malicious and do not accept to deliver them
                //problems with "Malware-Filterung"
                //So we change extensions from zip to z__
                if (correctFile.EndsWith(".zip"))
                {
                    // EndsWith here is case-sensitive, so support.zip is sent as support.z__ while
                    // a name ending in .ZIP is sent unchanged.
                    correctFile = Path.ChangeExtension(correctFile, ".z__");
                    File.Move(fileName, correctFile);
                }

                try
                {
                    foreach (var to in toList)
                    {
                        Trace.Trc("  sending second email to {0}. Attachment size {1}", to, size);
                    }
                    supportParameter.SendEmail(toList, subject, body, new string[] { correctFile });
                    emailSent = true;
                }
                catch (Exception ex)
                {
                    Trace.Trc("  cannot send email, skipping recipient. Error:\n{0}", ex.Message);
                    emailSent = false;
                }

                if (correctFile != fileName)
                {
                    //restoring the original file name, allowing to delete it
                    File.Move(correctFile, fileName);
                }
                return emailSent;
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
            finally
            {
                CloseCommand(command);
            }
            return false;
        }

        /// <summary>
        /// Uploads a support file to the FTP site stored in support_ftp with id 0. Returns false
        /// when upload is disabled, no site is defined, the password cannot be decrypted, the
        /// upload reports an error, or any exception occurs; exceptions are traced.
        /// </summary>
        private bool SendSupportDataFTP(string dbAlias, string shopCode, string tillCode, string fileName)
        {
            GenericDbCommand command = null;
            try
            {
                command = CreateCommand(dbAlias);
                var supportParameter = new SupportParameters(command);
                if (supportParameter == null || !supportParameter.FTPUploadEnabled)
                {
                    return false;
                }

                GetLicenseIDName(command, out string licenseID, out string licenseName);

                DbSupportFTP dbftp = command.SelectRecord<DbSupportFTP>("SELECT * FROM support_ftp WHERE id=0");
                if (dbftp == null)
                {
                    Trace.Trc("Cannot upload data because no ftp site has been defined in the Support Parameters form");
                    return false;
                }
                string ftphost = dbftp.FTPServer;

                int ftpPort = dbftp.FTPPort;
                // A stored port of 0 falls back to 21, the standard FTP control port.
                if (ftpPort == 0)
                    ftpPort = 21;


                string ftpuser = dbftp.FTPUserName;

                string ftppwd = "";
                // An FTPPasswd of * selects the FTPPassword field without decryption, and an empty
                // FTPPasswd leaves the password empty. Any other value is decrypted, and a
                // decryption error stops the upload.
                if (dbftp.FTPPasswd == "*")
                    ftppwd = dbftp.FTPPassword;
                else if (!string.IsNullOrEmpty(dbftp.FTPPasswd))
                {
                    Exception ex;
                    ftppwd = Encryption.DecryptString(dbftp.FTPPasswd, out ex, null);

                    if (ex != null)
                    {
                        Trace.Trc("Error during decrypting FTP password from the DB! Check the Support Parameters form, under the tab System");
                        return false;
                    }
                }
                
                FTPClient ftpClient = new FTPClient(ftphost, ftpPort, ftpuser, ftppwd);
                // The remote path is built one level at a time, creating each folder before the
                // next: the license name with spaces turned into underscores, then the current
                // local date as yyyyMMdd, then S plus the shop code and T plus the till code. For
                // example, license Main Store, shop 12, till 3 gives Main_Store/<yyyyMMdd>/S12T3.
                var directoryName = licenseName.Replace(' ', '_');
                ftpClient.CreateDirectory(directoryName);
                directoryName += "/" + DateTime.Now.ToString("yyyyMMdd");
                ftpClient.CreateDirectory(directoryName);
                directoryName +=  $"/S{shopCode}T{tillCode}";
                ftpClient.CreateDirectory(directoryName);
                // Only the local file's own name is kept, and Path.Combine joins it with the
                // platform separator.
                var uploadedFileName = Path.Combine(directoryName, Path.GetFileName(fileName));
                string error;
                if (!ftpClient.UploadFile(uploadedFileName, fileName, out error))
                {
                    Trace.Trc("Cannot upload data to FTP site:\n  {0}", error);
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                Trace.Trc("Cannot upload data to FTP site:\n  {0}", ex.Message);
            }
            finally
            {
                CloseCommand(command);
            }
            return false;
        }

        /// <summary>
        /// A page size of int.MaxValue means no paging, so the query runs unchanged.
        /// </summary>
        public DataTable SelectDataTable(string dbAlias, string sql)
        {
            return SelectDataTableWithPaging(dbAlias, sql, 0, int.MaxValue);
        }

        /// <summary>
        /// Server version text per alias, filled and read under its own lock by GetDbServerVersion.
        /// </summary>
        private readonly Dictionary<string, string> _dbServerVersions = new Dictionary<string, string>();

        /// <summary>
        /// Returns the cached version string for an alias, querying the server on first use with
        /// the statement for its provider. Providers other than the three listed store an empty
        /// string and are not queried again. The lock is held during the query, so first lookups
        /// for any aliases run one at a time.
        /// </summary>
        private string GetDbServerVersion(string dbAlias, ProviderType dbProviderType)
        {
            string dbVersion = string.Empty;
            lock (_dbServerVersions)
            if (!_dbServerVersions.TryGetValue(dbAlias, out dbVersion))
            {
                dbVersion = string.Empty;
                switch (dbProviderType)
                {
                    case ProviderType.Postgres:
                        dbVersion = (string)ExecuteScalar(dbAlias, "SHOW server_version");
                        break;
                    case ProviderType.SqlServer:
                        dbVersion = (string)ExecuteScalar(dbAlias, "SELECT SERVERPROPERTY('productversion')");
                        break;
                    case ProviderType.Oracle:
                        dbVersion = (string)ExecuteScalar(dbAlias, "SELECT version FROM product_component_version WHERE product LIKE 'Oracle Database%'");
                        break;
                }
                _dbServerVersions[dbAlias] = dbVersion;
            }
            return dbVersion;
        }

        public DataTable SelectDataTableWithPaging(string dbAlias, string sql, int pageInitialRow, int queryPageSize)
        {
            GenericDbCommand cmd = null;
            try
            {
                cmd = CreateCommand(dbAlias);
                // Only a real page size triggers rewriting; the parser is given the provider and
                // its cached server version along with the start row and the page size.
                if (queryPageSize != int.MaxValue)
                {
                    // using paging should be faster with custom script but this is not necessary
                    // the clients are using the webservice with paging by internal database provider
                    sql = new SqlParser(sql).ConvertQueryToPaged(cmd.Connection.Provider, GetDbServerVersion(dbAlias, cmd.Connection.Provider), pageInitialRow, queryPageSize);
                }
                cmd.CommandText = sql;
                return cmd.ExecuteDataTable();
            }
            catch(Exception ex)
            {
                Trace.LogException(ex, "Database alias: " + dbAlias);
                throw;
            }
            finally
            {
                CloseCommand(cmd);
            }
        }

        /// <summary>
        /// Runs each query in order on one command and names each table after the table name the
        /// parser extracts from its SQL. If two queries produce the same name, DataSet throws a
        /// DuplicateNameException, which is logged and rethrown. Each result is copied so the
        /// DataSet owns a separate table.
        /// </summary>
        public DataSet SelectDataSet(string dbAlias, string[] queries)
        {
            GenericDbCommand cmd = null;
            try
            {
                DataSet ds = new DataSet();
                cmd = CreateCommand(dbAlias);
                foreach (string query in queries)
                {
                    cmd.CommandText = query;
                    DataTable dt = cmd.ExecuteDataTable().Copy();
                    dt.TableName = new SqlParser(query).TableName;
                    ds.Tables.Add(dt);
                }
                return ds;
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "Database alias: " + dbAlias);
                throw;
            }
            finally
            {
                CloseCommand(cmd);
            }
        }

        /// <summary>
        /// Works like SelectDataSet, but each table takes its pair's key as its name, and the
        /// command timeout is raised to 600 for every query. Each query's elapsed time is written
        /// to the full trace.
        /// </summary>
        public DataSet SelectDataSetWithNames(string dbAlias, List<KeyValuePair<string, string>> queries)
        {
            GenericDbCommand cmd = null;
            try
            {
                DataSet ds = new DataSet();
                cmd = CreateCommand(dbAlias);
                cmd.CommandTimeout = 600;
                System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
                foreach (var query in queries)
                {
                    sw.Restart();
                    cmd.CommandText = query.Value;
                    DataTable dt = cmd.ExecuteDataTable().Copy();
                    dt.TableName = query.Key;
                    ds.Tables.Add(dt);

                    Trace.TrcFull("GetStatRecords for table {0} in {1} ms ", query.Key, sw.ElapsedMilliseconds);

                }
                return ds;
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "Database alias: " + dbAlias);
                throw;
            }
            finally
            {
                CloseCommand(cmd);
            }
        }

        /// <summary>
        /// When allowed, runs the statement text exactly as given and returns the affected row
        /// count the command reports.
        /// </summary>
        public int ExecuteNonQuery(string dbAlias, string sql)
        {
            if (!_enableExecuteStatements)
                throw new SecurityException("The usage of this method was disabled for security reasons");
            // This method is intentionally left disabled in order to avoid
            // going outside the scope of the interface of the Front-End
            GenericDbCommand cmd = null;
            try
            {
                cmd = CreateCommand(dbAlias);
                cmd.CommandText = sql;
                return cmd.ExecuteNonQuery();
            }
            catch(Exception ex)
            {
                Trace.LogException(ex, "Database alias: " + dbAlias);
                throw;
            }
            finally
            {
                CloseCommand(cmd);
            }
        }

        /// <summary>
        /// Uses the same SecurityException guard as ExecuteNonQuery. Binds each dictionary entry as
        /// a provider parameter and rewrites whole-word occurrences of its key in the SQL to the
        /// provider's parameter name. For example, the key amount turns SET total = amount into a
        /// reference to the parameter named by MakeParamName, while total_amount is left alone
        /// because the underscore is a word character.
        /// </summary>
        public int ExecuteParametrizedNonQuery(string dbAlias, string sql, Dictionary<string, object> parameters)
        {
            if (!_enableExecuteStatements)
                throw new SecurityException("The usage of this method was disabled for security reasons");
            GenericDbCommand cmd = null;
            try
            {
                cmd = CreateCommand(dbAlias);
                if (parameters != null && parameters.Count > 0)
                {
                    foreach (string paramName in parameters.Keys)
                    {
                        GenericDbDataParameter dataParameter = cmd.CreateParameter();
                        dataParameter.ParameterName = cmd.MakeParamName(paramName);
                        dataParameter.Value = parameters[paramName];
                        cmd.AddParameter(dataParameter);
                        sql = Regex.Replace(sql, $@"\b{paramName}\b", dataParameter.ParameterName);
                    }
                }
                cmd.CommandText = sql;
                return cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "Database alias: " + dbAlias);
                throw;
            }
            finally
            {
                CloseCommand(cmd);
            }
        }

        /// <summary>
        /// Returns the next value for tableName from the connection's SelectNextval; the command is
        /// created only to reach that connection and is closed afterwards.
        /// </summary>
        public int GetNextVal(string dbAlias, string tableName)
        {
            GenericDbCommand cmd = null;
            try
            {
                cmd = CreateCommand(dbAlias);
                return cmd.Connection.SelectNextval(tableName);
            }
            catch(Exception ex)
            {
                Trace.LogException(ex, "Database alias: " + dbAlias);
                throw;
            }
            finally
            {
                CloseCommand(cmd);
            }
        }
    }
}
