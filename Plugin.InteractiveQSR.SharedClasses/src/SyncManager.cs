/*
 * Keeps order numbers and order transactions in step across tills that talk over a peer-to-peer
 * communicator. A one-second timer runs SyncProcedure, which tracks whether the network is usable
 * and which node is master. When the network comes back, it also pulls the master's order counter
 * and exchanges the transactions recorded since going offline. Communicator events let peers ask
 * this node whether it is master, request order numbers or push counters. The counter lives in two
 * XML nodes guarded by countersLockObj, and transactions are XML files in per-day folders written
 * under _syncObjectLocker. StartSynchronization must be called after construction to start the
 * sync timer and the optional hourly housekeeping timer.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Messaging;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Utilities;

namespace Plugin.InteractiveQSR.SharedClasses
{
    public class SyncManager
    {
        private readonly BLogic BL;
        private readonly P2PCommunicator Communicator;
        private Timer syncTimer;
        private const int SyncTimerDueTimeMs = 0;
        private const int SyncTimerPeriodMs = 1000;
        private Timer _housekeepingTimer;
        private const int HousekeepingTimerDueTimeMs = 0;
        private const int HousekeepingTimerPeriodMs = 3600000;
        private const string elementIqsrOrderNum = "IQSR-ORDERNUM";
        private const string elementIqsrOrderDate = "IQSR-BOOKKEEPINGDATE";
        /// <summary>
        /// True only when the last IP check passed and this till is not the only one; each tick
        /// compares it with the previous value to detect a change.
        /// </summary>
        private bool networkAvailable;
        /// <summary>
        /// Set when the network goes offline, and used later as the earliest time for resending
        /// transactions.
        /// </summary>
        private DateTime offlineTimestamp;
        private bool syncInProgress;
        private readonly object syncInProgressLockObj = new object();
        private bool isMaster;
        private string masterAddress;
        /// <summary>
        /// A plain reentrancy flag that makes CheckMastership return at once if a check is already
        /// running.
        /// </summary>
        private bool checkMastershipInProgress;
        /// <summary>
        /// While true, Communicator_OnNewMaster refuses announcements so that this node's own
        /// takeover is not overwritten.
        /// </summary>
        private bool takeMastershipInProgress;
        /// <summary>
        /// Counter nodes are fetched lazily with GetNode and cached by every method that uses them.
        /// </summary>
        private XmlNode orderNumNode;
        private XmlNode orderBookkeepingDateNode;
        /// <summary>
        /// Highest order number issued before the counter wraps back to 1.
        /// </summary>
        private int MaxOrderNum;
        private const int maxRetries = 3;
        private bool housekeepingInProgress;
        /// <summary>
        /// Number of days of transaction folders to keep; 0 turns housekeeping off.
        /// </summary>
        private int DaysToKeep;
        private object _syncObjectLocker = new object();
        private DateTime _lastBookkeepingDate = DateTime.MinValue;
        private readonly object countersLockObj = new object();

        /// <summary>
        /// Handlers are wired at once, so peer requests can arrive before StartSynchronization has
        /// read the shop settings.
        /// </summary>
        public SyncManager(BLogic bl, P2PCommunicator communicator)
        {
            BL = bl;
            Communicator = communicator;
            Communicator.OnIsMaster += Communicator_OnIsMaster;
            Communicator.OnNewMaster += Communicator_OnNewMaster;
            Communicator.OnGetNextOrderNum += Communicator_OnGetNextOrderNum;
            Communicator.OnGetOrderNum += Communicator_OnGetOrderNum;
            Communicator.OnSetOrderNum += Communicator_OnSetOrderNum;
            Communicator.OnSyncTransactions += Communicator_OnSyncTransactions;
        }

        /// <summary>
        /// Calling it again reloads MaxOrderNum and DaysToKeep but never creates a second timer.
        /// The housekeeping timer exists only if DaysToKeep was above 0 on the call that first saw
        /// it unset.
        /// </summary>
        public void StartSynchronization()
        {
            // 999 is the fallback when the shop setting is missing.
            MaxOrderNum = SafeConvert.ToInt32(BL.DB.Shop["iqsr_max_order_num"], 999);
            if (syncTimer == null)
                syncTimer = new Timer(SyncProcedure, null, SyncTimerDueTimeMs, SyncTimerPeriodMs);

            DaysToKeep = SafeConvert.ToInt32(BL.DB.Shop["iqsr_transmonitor_days"], 0);
            if (_housekeepingTimer == null && DaysToKeep > 0)
                _housekeepingTimer = new Timer(HousekeepingProcedure, null, HousekeepingTimerDueTimeMs, HousekeepingTimerPeriodMs);

            if (_lastBookkeepingDate == DateTime.MinValue)
                _lastBookkeepingDate = BL.DB.Counters.LastBookkeepingDate.Date;
        }

        /// <summary>
        /// Runs on a timer thread every second. The steps depend on how the network state changed
        /// since the last tick: unchanged, went offline, or came back online.
        /// </summary>
        private void SyncProcedure(object state)
        {
            Trace.TrcFull("IQSR - [Sync] Start synchronization procedure");
            // The timer fires every second whether or not the last run has finished, and this flag
            // skips overlapping runs. The flag is checked and set under a short lock.
            lock (syncInProgressLockObj)
            {
                if (syncInProgress)
                {
                    Trace.TrcFull("IQSR - [Sync] Synchronization procedure is already in progress, abort.");
                    return;
                }
                syncInProgress = true;
            }
            try
            {
                bool wasAvailable = networkAvailable;
                // A till that is alone counts as offline, so GetNextOrderNumber hands out 0 there
                // too.
                networkAvailable = IPAddressUtils.LastCheckIpAddressWasValid && !Communicator.IsTheOnlyTill;
                if (networkAvailable == wasAvailable)
                {
                    Trace.TrcFull("IQSR - [Sync] Network status {0}", networkAvailable ? "ONLINE" : "OFFLINE");
                    CheckMastership();
                }
                else if (!networkAvailable)
                {
                    Trace.Trc("IQSR - [Sync] Network status changed to OFFLINE");
                    offlineTimestamp = DateTime.Now;
                    CheckMastership();
                }
                else
                {
                    Trace.Trc("IQSR - [Sync] Network status changed to ONLINE");
                    Trace.TrcFull("IQSR - [Sync] Wait 10s");
                    // Pauses before the mastership check on reconnection.
                    Thread.Sleep(5000);
                    CheckMastership();
                    // Pulls the master's counter before any offline transaction is renumbered
                    // below.
                    ResyncOrderInfo();
                    Trace.Trc("IQSR - [Sync] Start synchronization");

                    // dateFrom is the later of the offline time and now minus iqsr_hide_orders
                    // minutes. For example, going offline at 10:00 and returning at 10:30 with a
                    // 20-minute setting gives a hide limit of 10:10, so dateFrom is 10:10.
                    DateTime hideLimit = DateTime.Now.AddMinutes(-Convert.ToDouble(BL.DB.Shop["iqsr_hide_orders"]));
                    DateTime dateFrom = offlineTimestamp >= hideLimit ? offlineTimestamp : hideLimit;

                    Trace.Trc("IQSR - [Sync] Sending offline transactions to other tills/monitors");
                    foreach (MonitorTransaction transaction in GetMonitorTransactions(dateFrom))
                    {
                        Trace.TrcFull("IQSR - [Sync] Send offline transaction '{0}'", transaction.ID);
                        // Order number 0 marks a transaction created while offline. It gets a
                        // number now and is saved before it is sent, so peers receive the number;
                        // if no master is known, the number stays 0.
                        if (transaction.OrderNum == 0)
                        {
                            Trace.Trc("IQSR - [Sync] Get new order number for offline transaction '{0}'", transaction.ID);
                            transaction.OrderNum = GetNextOrderNumber();
                            SaveMonitorTransaction(transaction);
                        }
                        // Sent with a null target, unlike Communicator_OnSyncTransactions, which
                        // replies to a given address.
                        Communicator.SendTransactionRefresh(transaction, null);
                        transaction.LogTransaction("[Sync] Transaction update sent");
                    }

                    // Requests the master's transactions for the same window. This node's own
                    // handler for that request is Communicator_OnSyncTransactions, which sends
                    // each matching transaction to the requester.
                    if (!string.IsNullOrEmpty(masterAddress))
                    {
                        Trace.Trc("IQSR - [Sync] Asking transactions to {0}", masterAddress);
                        Communicator.SyncTransactions(masterAddress, dateFrom);
                    }
                    Trace.Trc("IQSR - [Sync] End synchronization");
                }
                Trace.TrcFull("IQSR - [Sync] End synchronization procedure");
            }
            catch (Exception ex)
            {
                Trace.Trc("IQSR - [Sync] Exception in synchronization procedure. Message is: {0}", ex.Message);
            }
            finally
            {
                // Cleared in finally, so a thrown exception does not block later ticks.
                lock (syncInProgressLockObj)
                    syncInProgress = false;
            }
        }

        private void Communicator_OnSyncTransactions(DateTime dateFrom, string ipAddress)
        {
            foreach (MonitorTransaction transaction in GetMonitorTransactions(dateFrom))
                Communicator.SendTransactionRefresh(transaction, ipAddress);
        }

        /// <summary>
        /// Wraps the action so it returns true and reuses the generic overload; the result is
        /// discarded.
        /// </summary>
        public static void ExecuteWithLock(object locker, Action action, int millisecondsTimeout = -1)
        {
            ExecuteWithLock(locker, () =>
            {
                action();
                return true;
            }, millisecondsTimeout);
        }

        /// <summary>
        /// Monitor.TryEnter with the default -1 waits without limit. If the timeout passes, the
        /// action is skipped and default(T) is returned. lockTaken is passed by ref so Exit runs
        /// only when the lock was really acquired, even if the action throws.
        /// </summary>
        public static T ExecuteWithLock<T>(object locker, Func<T> action, int millisecondsTimeout = -1)
        {
            bool lockTaken = false;
            try
            {
                Monitor.TryEnter(locker, millisecondsTimeout, ref lockTaken);
                if (!lockTaken)
                    return default(T);
                return action();
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit(locker);
            }
        }

        /// <summary>
        /// Checks run in order. Offline clears mastership. A Server node that is already master
        /// keeps it without a ping. A known master that answers a ping is kept. Otherwise the
        /// communicator is asked who is master, and only a Server node with no master found tries
        /// to take over; other node types never become master here.
        /// </summary>
        private void CheckMastership()
        {
            if (checkMastershipInProgress)
                return;
            try
            {
                checkMastershipInProgress = true;
                if (!networkAvailable)
                {
                    isMaster = false;
                    masterAddress = null;
                    return;
                }
                if (isMaster && BL.NodeType == MSPNodeType.Server)
                    return;
                if (!string.IsNullOrEmpty(masterAddress) && BL.MSP != null && BL.MSP.Ping(masterAddress))
                    return;

                masterAddress = Communicator.WhoIsMaster();
                if (string.IsNullOrEmpty(masterAddress) && BL.NodeType == MSPNodeType.Server)
                {
                    // Raised for the duration of TakeMastership and lowered in finally.
                    takeMastershipInProgress = true;
                    isMaster = Communicator.TakeMastership();
                }
            }
            catch (Exception ex)
            {
                Trace.Trc("IQSR - [Sync] Exception in check mastership procedure. Message is: {0}", ex.Message);
            }
            finally
            {
                takeMastershipInProgress = false;
                checkMastershipInProgress = false;
                Trace.TrcFull("IQSR - [Sync] Is master: {0}; Master address: {1}", isMaster, masterAddress);
            }
        }

        /// <summary>
        /// Adopts the master's counter only when the master's bookkeeping date is the same as or
        /// later than the local one. A master still on yesterday therefore cannot overwrite today's
        /// number. A missing reply, number or date leaves the local counter alone.
        /// </summary>
        private void ResyncOrderInfo()
        {
            try
            {
                if (!networkAvailable || string.IsNullOrEmpty(masterAddress))
                    return;

                Trace.Trc("IQSR - [Sync] ResyncOrderInfo with master {0}", masterAddress);
                P2PCommunicator.IqsrOrderNumInfo info = Communicator.GetOrderNum(masterAddress);
                Trace.Trc("IQSR - [Sync] ResyncOrderInfo with master {0} received {1} - {2}",
                    masterAddress, info?.OrderNum, info?.BookkeepingDate?.Date);

                if (info == null || !info.BookkeepingDate.HasValue || !info.OrderNum.HasValue)
                    return;

                if (info.BookkeepingDate.Value >= BL.BookkeepingDate)
                {
                    if (orderNumNode == null)
                        orderNumNode = BL.DB.Counters.GetNode(elementIqsrOrderNum);
                    BL.DB.Counters.SetNodeValue<int?>(orderNumNode, info.OrderNum);

                    if (orderBookkeepingDateNode == null)
                        orderBookkeepingDateNode = BL.DB.Counters.GetNode(elementIqsrOrderDate);
                    // Stored as yyyy-MM-dd, the exact format that GetNextLocalOrderNum parses
                    // back.
                    BL.DB.Counters.SetNodeValue<string>(orderBookkeepingDateNode, info.BookkeepingDate.Value.ToString("yyyy-MM-dd"));
                }
            }
            catch (Exception ex)
            {
                Trace.Trc("IQSR - [Sync] Exception in ResyncOrderInfo. Message is: {0}", ex.Message);
            }
            finally
            {
                Trace.TrcFull("IQSR - [Sync] ResyncOrderInfo Master address: {0}", masterAddress);
            }
        }

        /// <summary>
        /// Tells peers whether this node is master; this is true only for a Server node that holds
        /// mastership.
        /// </summary>
        private bool Communicator_OnIsMaster()
        {
            return BL.NodeType == MSPNodeType.Server && isMaster;
        }

        /// <summary>
        /// Returns whether the announcement was accepted. It is refused during this node's own
        /// takeover and while this Server node is master; otherwise this node gives up mastership
        /// and records the new address.
        /// </summary>
        private bool Communicator_OnNewMaster(string newMasterAddress)
        {
            if (takeMastershipInProgress)
                return false;
            if (isMaster && BL.NodeType == MSPNodeType.Server)
                return false;
            isMaster = false;
            masterAddress = newMasterAddress;
            return true;
        }

        /// <summary>
        /// Returns 0 when offline, and also when this node is not master and knows no master.
        /// SyncProcedure later renumbers transactions saved with that 0 once the network returns. A
        /// master uses its local counter, and other nodes ask the master.
        /// </summary>
        public int GetNextOrderNumber()
        {
            if (!networkAvailable)
            {
                Trace.Trc("IQSR - Next order number '0' (network status offline)");
                return 0;
            }
            int orderNum = 0;
            if (isMaster)
            {
                orderNum = GetNextLocalOrderNum();
                Trace.Trc("IQSR - Next order number '{0}' (from local)", orderNum);
            }
            else if (!string.IsNullOrEmpty(masterAddress))
            {
                orderNum = Communicator.GetNextOrderNum(masterAddress);
                Trace.Trc("IQSR - Next order number '{0}' (from master)", orderNum);
            }
            return orderNum;
        }

        /// <summary>
        /// A peer's request for a number goes through the same locked local counter path that a
        /// master uses for itself.
        /// </summary>
        private int Communicator_OnGetNextOrderNum()
        {
            return GetNextLocalOrderNum();
        }

        /// <summary>
        /// Stores the counter that another node pushed after issuing a number, so this node's copy
        /// follows it.
        /// </summary>
        private void Communicator_OnSetOrderNum(P2PCommunicator.IqsrOrderNumInfo iqsrOrderNumInfo)
        {
            SaveLocalOrderNum(iqsrOrderNumInfo);
        }

        /// <summary>
        /// Uses the same lock and Save-first order as the other counter methods. The number comes
        /// from the node text, and the date becomes null when that text does not parse.
        /// </summary>
        private P2PCommunicator.IqsrOrderNumInfo Communicator_OnGetOrderNum()
        {
            lock (countersLockObj)
            {
                BL.DB.Counters.Save();
                P2PCommunicator.IqsrOrderNumInfo info = new P2PCommunicator.IqsrOrderNumInfo();
                if (orderNumNode == null)
                    orderNumNode = BL.DB.Counters.GetNode(elementIqsrOrderNum);
                info.OrderNum = SafeConvert.ToInt32(orderNumNode.InnerText);
                if (orderBookkeepingDateNode == null)
                    orderBookkeepingDateNode = BL.DB.Counters.GetNode(elementIqsrOrderDate);
                info.BookkeepingDate = SafeConvert.ToNullableDate(orderBookkeepingDateNode.InnerText, null);
                return info;
            }
        }

        /// <summary>
        /// Runs entirely under countersLockObj, so concurrent local and peer requests are handled
        /// one at a time.
        /// </summary>
        private int GetNextLocalOrderNum()
        {
            lock (countersLockObj)
            {
                BL.DB.Counters.Save();
                if (orderNumNode == null)
                    orderNumNode = BL.DB.Counters.GetNode(elementIqsrOrderNum);
                int orderNum = BL.DB.Counters.GetNextNodeValue(orderNumNode);

                if (orderBookkeepingDateNode == null)
                    orderBookkeepingDateNode = BL.DB.Counters.GetNode(elementIqsrOrderDate);
                // Falls back to the last bookkeeping date from the counters when the stored date
                // text does not parse; the TryParseExact below writes that fallback back in
                // yyyy-MM-dd.
                DateTime lastBookkeepingDate = SafeConvert.ToDate(orderBookkeepingDateNode.InnerText, BL.DB.Counters.LastBookkeepingDate.Date, null);
                DateTime parsed;
                if (!DateTime.TryParseExact(orderBookkeepingDateNode.InnerText, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out parsed))
                    BL.DB.Counters.SetNodeValue<string>(orderBookkeepingDateNode, lastBookkeepingDate.ToString("yyyy-MM-dd"));

                bool dayChanged = lastBookkeepingDate < BL.BookkeepingDate;
                // Resets to 1 when the counter passes MaxOrderNum or the stored date is before the
                // current bookkeeping day. With MaxOrderNum 999, a next value of 1000 becomes 1,
                // and the stored date moves to today.
                if (orderNum > MaxOrderNum || dayChanged)
                {
                    Trace.Trc("IQSR - Reset order num:  " + string.Format("orderNum:{0}, MaxOrderNum:{1}, lastBookkeepingDate:{2}, bookkeepingDate:{3}",
                        orderNum, MaxOrderNum, lastBookkeepingDate, BL.BookkeepingDate));
                    orderNum = 1;
                    BL.DB.Counters.SetNodeValue(orderNumNode, orderNum);
                    BL.DB.Counters.SetNodeValue<string>(orderBookkeepingDateNode, BL.BookkeepingDate.ToString("yyyy-MM-dd"));
                    lastBookkeepingDate = BL.BookkeepingDate;
                }

                // Pushes the issued number and its date to peers, which store them through
                // Communicator_OnSetOrderNum.
                Communicator.SetOrderNum(new P2PCommunicator.IqsrOrderNumInfo(orderNum, lastBookkeepingDate));
                return orderNum;
            }
        }

        /// <summary>
        /// The number is always overwritten, but the date only when one is supplied, so a push
        /// without a date keeps the local date.
        /// </summary>
        private void SaveLocalOrderNum(P2PCommunicator.IqsrOrderNumInfo iqsrOrderNumInfo)
        {
            lock (countersLockObj)
            {
                BL.DB.Counters.Save();
                if (orderNumNode == null)
                    orderNumNode = BL.DB.Counters.GetNode(elementIqsrOrderNum);
                BL.DB.Counters.SetNodeValue<int?>(orderNumNode, iqsrOrderNumInfo.OrderNum);
                if (iqsrOrderNumInfo.BookkeepingDate.HasValue)
                {
                    if (orderBookkeepingDateNode == null)
                        orderBookkeepingDateNode = BL.DB.Counters.GetNode(elementIqsrOrderDate);
                    BL.DB.Counters.SetNodeValue<string>(orderBookkeepingDateNode, iqsrOrderNumInfo.BookkeepingDate.Value.ToString("yyyy-MM-dd"));
                }
            }
        }

        private string MonitorTransactionsBaseDir
        {
            // Built by concatenation, so FilesPath must already end with a separator; day folders
            // named yyyy-MM-dd sit below it.
            get { return BL.FilesPath + "MonitorTransactions" + Path.DirectorySeparatorChar; }
        }

        /// <summary>
        /// A null transaction is ignored. Writes wait for _syncObjectLocker with no timeout, and
        /// any exception is logged and swallowed.
        /// </summary>
        public void SaveMonitorTransaction(MonitorTransaction transaction)
        {
            if (transaction == null)
                return;

            ExecuteWithLock(_syncObjectLocker, () =>
            {
                try
                {
                    string fileName = Path.Combine(MonitorTransactionsBaseDir, transaction.BookkeepingDate.ToString("yyyy-MM-dd"), transaction.StorageFileName);
                    string folder = Path.GetDirectoryName(fileName) ?? "";
                    Directory.CreateDirectory(folder);

                    MonitorTransaction existing = DeserializeMonitorTransaction(fileName);
                    if (existing != null)
                    {
                        // A different transaction already uses this storage name. The stored file
                        // for the incoming ID, looked up in the current day folder, is moved into
                        // MergedTransactions and replaces any file with the same name there. The
                        // incoming transaction then overwrites the shared file.
                        if (existing.ID != transaction.ID)
                        {
                            MonitorTransaction previous = GetMonitorTransaction(transaction.ID);
                            if (previous != null)
                            {
                                string mergedFolder = Path.Combine(folder, "MergedTransactions");
                                Directory.CreateDirectory(mergedFolder);
                                string source = Path.Combine(folder, previous.StorageFileName);
                                string destination = Path.Combine(mergedFolder, previous.StorageFileName);
                                if (File.Exists(destination))
                                    File.Delete(destination);
                                File.Move(source, destination);
                            }
                        }
                        else if (transaction.LastUpdateTimestamp < existing.LastUpdateTimestamp)
                        {
                            Trace.Trc("IQSR - Received transaction '{0}' is older than local transaction, skip.", transaction.ID);
                            return;
                        }
                    }
                    SerializeMonitorTransaction(fileName, transaction);
                }
                catch (Exception ex)
                {
                    Trace.Trc("IQSR - Exception saving monitor transaction. Message is: {0}", ex.Message);
                }
            }, -1);
        }

        /// <summary>
        /// Reads only the current bookkeeping day's folder at top level, so MergedTransactions is
        /// not included. An exception partway through returns the transactions collected up to that
        /// point.
        /// </summary>
        public List<MonitorTransaction> GetMonitorTransactions(DateTime dateFrom)
        {
            List<MonitorTransaction> result = new List<MonitorTransaction>();
            try
            {
                string folder = MonitorTransactionsBaseDir + BL.BookkeepingDate.ToString("yyyy-MM-dd");
                if (Directory.Exists(folder))
                {
                    string[] files = Directory.GetFiles(folder);
                    if (files.Length != 0)
                    {
                        Trace.TrcFull("IQSR - {0} monitor transactions found in folder '{1}'", files.Length, folder);
                        foreach (string file in files)
                        {
                            // The file time is checked first, so older files are skipped without
                            // being deserialized.
                            if (File.GetLastWriteTime(file) < dateFrom)
                                continue;
                            MonitorTransaction transaction = DeserializeMonitorTransaction(file);
                            // Also drops transactions from another bookkeeping day and those last
                            // updated before dateFrom.
                            if (transaction != null && transaction.BookkeepingDate == BL.BookkeepingDate && transaction.LastUpdateTimestamp >= dateFrom)
                                result.Add(transaction);
                        }
                        Trace.TrcFull("IQSR - {0} monitor transactions found in folder '{1}' from '{2}'", files.Length, folder, dateFrom);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.Trc("IQSR - Exception getting monitor transactions. Message is: {0}", ex.Message);
            }
            return result;
        }

        public List<MonitorTransaction> GetMonitorTransactions(Transaction transaction)
        {
            List<MonitorTransaction> result = new List<MonitorTransaction>();
            try
            {
                string folder = Path.Combine(MonitorTransactionsBaseDir, BL.BookkeepingDate.ToString("yyyy-MM-dd"));
                if (!Directory.Exists(folder))
                    return result;
                // The wildcard matches every file whose name starts with the GUID. A file that
                // fails every read attempt adds a null entry to the list.
                string pattern = string.Format("MntTrn#{0}*.xml", transaction.GUID);
                foreach (string file in Directory.GetFiles(folder, pattern))
                    result.Add(DeserializeMonitorTransaction(file));
            }
            catch (Exception ex)
            {
                Trace.Trc("IQSR - Exception getting monitor transactions. Message is: {0}", ex.Message);
            }
            return result;
        }

        public MonitorTransaction GetMonitorTransaction(string ID)
        {
            // Looks only for the exact name MntTrn#{ID}.xml in the current bookkeeping day's
            // folder.
            string fileName = Path.Combine(MonitorTransactionsBaseDir, BL.BookkeepingDate.ToString("yyyy-MM-dd"), string.Format("MntTrn#{0}.xml", ID));
            if (!File.Exists(fileName))
            {
                Trace.Log("IQSR - Transaction '{0}', not found.", ID);
                return null;
            }
            return DeserializeMonitorTransaction(fileName);
        }

        /// <summary>
        /// Returns null when the file is missing or when all maxRetries (3) attempts fail; each
        /// failure is logged.
        /// </summary>
        private static MonitorTransaction DeserializeMonitorTransaction(string fileName)
        {
            if (!File.Exists(fileName))
                return null;

            MonitorTransaction transaction = null;
            int attempts = 0;
            do
            {
                try
                {
                    attempts++;
                    transaction = Serializator.DeserializeFile<MonitorTransaction>(fileName);
                }
                catch (Exception ex)
                {
                    Trace.Trc("IQSR - Error deserializing file '{0}'. Message is: {1}", fileName, ex.Message);
                }
            } while (transaction == null && attempts < maxRetries);
            return transaction;
        }

        /// <summary>
        /// Stops after the first success; after 3 failures it returns without signalling the error.
        /// </summary>
        private static void SerializeMonitorTransaction(string fileName, MonitorTransaction transaction)
        {
            int attempts = 0;
            while (attempts < maxRetries)
            {
                attempts++;
                try
                {
                    Serializator.SerializeFile(fileName, transaction);
                    return;
                }
                catch (Exception ex)
                {
                    Trace.Trc("IQSR - Error serializing file '{0}'. Message is: {1}", fileName, ex.Message);
                }
            }
        }

        /// <summary>
        /// Runs at start and then every hour. Day folders whose names parse as yyyy-MM-dd are
        /// deleted recursively when that date, taken at midnight, is before now minus DaysToKeep.
        /// With DaysToKeep 2 at 15:00 on day D, the limit is day D-2 at 15:00, so the D-2 folder
        /// goes and D-1 stays. Folders with other names are logged and kept, and an exception stops
        /// the remaining deletions.
        /// </summary>
        private void HousekeepingProcedure(object state)
        {
            Trace.TrcFull("IQSR - [Housekeeping] Start housekeeping procedure");
            if (housekeepingInProgress)
            {
                Trace.TrcFull("IQSR - [Housekeeping] Housekeeping procedure is already in progress, abort.");
                return;
            }
            housekeepingInProgress = true;
            try
            {
                DateTime limit = DateTime.Now.AddDays(-DaysToKeep);
                DirectoryInfo baseDir = new DirectoryInfo(MonitorTransactionsBaseDir);
                if (!baseDir.Exists)
                    return;

                foreach (DirectoryInfo dayDir in baseDir.EnumerateDirectories())
                {
                    DateTime day;
                    if (DateTime.TryParseExact(dayDir.Name, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out day))
                    {
                        if (day < limit)
                            dayDir.Delete(true);
                    }
                    else
                    {
                        Trace.Trc("IQSR - [Housekeeping] Unable to parse folder: {0}", dayDir.FullName);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.Trc("IQSR - [Housekeeping] Exception in housekeeping procedure. Message is: {0}", ex.Message);
            }
            finally
            {
                housekeepingInProgress = false;
            }
        }
    }
}
