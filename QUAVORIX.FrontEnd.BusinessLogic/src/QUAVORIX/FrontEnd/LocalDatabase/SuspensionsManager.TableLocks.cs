using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Messaging;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.LocalDatabase
{
    /// <summary>
    /// Table files, locks and the table notifications between tills. A suspended table is the file
    /// tablesRoot/"Table.. Bill.. ID.. OnCrc.. {GUID}.xml"; a cleared one moves to tablesDeletedRoot
    /// with a Deleted date; a lock is tablesLockedRoot/"Lock {GUID}.xml" holding the table-lock message.
    /// </summary>
    public partial class SuspensionsManager
    {
        /// <summary>A synchronization that sent nothing for this long no longer keeps the till busy.</summary>
        private static readonly TimeSpan synchronizationTimeout = TimeSpan.FromMinutes(5);

        public virtual DbSuspendedTable GetSuspendedTable(int tableID, int billNum)
        {
            GetSuspendedTable(tableID, billNum, false, out var table);
            return table;
        }

        /// <summary>
        /// Returns false only when the table could not be asked for; a table that is not suspended
        /// gives true with a null table. A Server node asks the tills, the others read their files.
        /// </summary>
        public virtual bool GetSuspendedTable(int tableID, int billNum, bool getExtendedInformation, out DbSuspendedTable table)
        {
            if (BL.MSP != null && BL.MSP.NodeType == MSPNodeType.Server)
                return BL.TMS.RequestSuspendedTable(tableID, billNum, out table);
            table = null;
            var files = BL.DBM.Suspensions.GetSuspensionFiles(tablesRoot, TablesFilePattern(tableID, billNum));
            if (files.Length == 0)
                return true;
            table = BL.DBM.Suspensions.ConvertFileNameToSuspendedTable(files[0]);
            if (getExtendedInformation)
                GetExtendedTableInformationFromFile(ref table, files[0]);
            return true;
        }

        public virtual bool GetSuspendedTables(bool getFullInformation, out DbSuspendedTable[] suspendedTables)
        {
            var tables = new List<DbSuspendedTable>();
            foreach (var file in BL.DBM.Suspensions.GetSuspensionFiles(tablesRoot, TablesFilePattern("*")))
            {
                var table = BL.DBM.Suspensions.ConvertFileNameToSuspendedTable(file);
                if (getFullInformation)
                    GetExtendedTableInformationFromFile(ref table, file);
                tables.Add(table);
            }
            suspendedTables = tables.ToArray();
            // Joined tables are known only from the full information.
            if (getFullInformation)
            {
                JoinedTablesList.Clear();
                foreach (var table in suspendedTables.Where(t => t.JoinedTableIDs != null && t.JoinedTableIDs.Count > 0))
                    JoinedTablesList.Add(new TableJoin(table.TableID, table.JoinedTableIDs.ToArray()));
            }
            return true;
        }

        /// <summary>
        /// Reads the table data stored in the file (the transaction's own table record) and keeps
        /// the name's GUID, CRCs and delete date. The result is cached by GUID until the table changes.
        /// </summary>
        internal void GetExtendedTableInformationFromFile(ref DbSuspendedTable table, string fileName)
        {
            lock (ExtendedTableInformationFromDictionary)
            {
                if (ExtendedTableInformationFromDictionary.TryGetValue(table.GUID, out var cached) && cached.DataCrc == table.DataCrc)
                {
                    table = cached;
                    return;
                }
            }
            var data = BL.DBM.Suspensions.ReadFile(fileName);
            if (data == null)
                return;
            var transaction = RetrieveTransaction(data);
            if (transaction?.Table?.Data == null)
                return;
            var extended = transaction.Table.Data;
            extended.GUID = table.GUID;
            extended.OnlineCrc = table.OnlineCrc;
            extended.OfflineCrc = table.OfflineCrc;
            extended.DeleteDate = table.DeleteDate;
            extended.Subtotal = transaction.Total;
            extended.TransactionData = null;
            table = extended;
            lock (ExtendedTableInformationFromDictionary)
                ExtendedTableInformationFromDictionary[table.GUID] = table;
        }

        /// <summary>The stored transaction of the table, or an empty string when it is not here.</summary>
        public virtual string GetTableData(string guid)
        {
            var files = BL.DBM.Suspensions.GetSuspensionFiles(tablesRoot, TablesFilePattern(guid));
            var data = files.Length == 0 ? null : BL.DBM.Suspensions.ReadFile(files[0]);
            return data == null ? "" : Encoding.UTF8.GetString(data, 0, data.Length);
        }

        public virtual bool IsTableDeleted(string tableGuid)
        {
            return BL.DBM.Suspensions.GetSuspensionFiles(tablesRoot, TablesFilePattern(tableGuid)).Length == 0
                && BL.DBM.Suspensions.GetSuspensionFiles(tablesDeletedRoot, TablesFilePattern(tableGuid)).Length > 0;
        }

        /// <summary>
        /// Moves the table's files to the Deleted folder (named with today's date, where
        /// ResumeDeletedTable finds them), drops its lock and, unless told not to, tells the other tills.
        /// </summary>
        public virtual void ClearSuspendTable(DbSuspendedTable table, bool skipNotification, string methodCaller = "")
        {
            Trace.Trc($"Clearing suspended table {table.TableID} bill {table.BillNum} GUID {table.GUID} ({methodCaller})");
            var files = BL.DBM.Suspensions.GetSuspensionFiles(tablesRoot,
                string.IsNullOrEmpty(table.GUID) ? TablesFilePattern(table.TableID, table.BillNum) : TablesFilePattern(table.GUID));
            foreach (var file in files)
            {
                var stored = BL.DBM.Suspensions.ConvertFileNameToSuspendedTable(file);
                stored.DeleteDate = DateTime.Today;
                var data = BL.DBM.Suspensions.ReadFile(file);
                if (data != null)
                    BL.DBM.WriteFile(tablesDeletedRoot + Path.GetFileName(tablesFileName(stored)), data);
                FileHelper.DeleteWithRetry(BL.MSG, file, nameof(ClearSuspendTable));
                if (string.IsNullOrEmpty(table.GUID))
                    table.GUID = stored.GUID;
            }
            if (!string.IsNullOrEmpty(table.GUID))
            {
                var lockFile = TablesLockFileName(table.GUID);
                if (File.Exists(lockFile))
                    FileHelper.DeleteWithRetry(BL.MSG, lockFile, nameof(ClearSuspendTable));
                lock (ExtendedTableInformationFromDictionary)
                    ExtendedTableInformationFromDictionary.Remove(table.GUID);
                if (!skipNotification && BL.TMS != null)
                    BL.TMS.NotifyTableModification(table, table.DataCrc, true, false, null, null, 0);
            }
            BL.PM.AfterClearSuspendTable(table, skipNotification);
        }

        /// <summary>
        /// Takes the lock unless another till or key holds it (or the table was deleted): then the
        /// holder is returned with IsLocked set and nothing changes.
        /// </summary>
        public virtual TableLockedInformation LockSuspendedTable(string guid, string additionalLockKey, DbOperator op, int? hallID = null)
        {
            if (IsTableLocked(guid, additionalLockKey, DB.Till.ID, out var result, hallID))
                return result;
            var message = BL.TMS.NotifyTableLock(guid, additionalLockKey, op, hallID);
            if (BL.NodeType != MSPNodeType.MobileDevice && !string.IsNullOrEmpty(message))
                BL.DBM.WriteFile(TablesLockFileName(guid), message);
            return result;
        }

        /// <summary>
        /// A lock held by the requesting till with the same additional key is its own and does not count.
        /// </summary>
        public virtual bool IsTableLocked(string tableGuid, string additionalLockKey, int requestingTillID, out TableLockedInformation result, int? hallID = null)
        {
            result = new TableLockedInformation();
            if (string.IsNullOrEmpty(tableGuid))
                return false;
            if (IsTableDeleted(tableGuid))
            {
                result.IsLocked = true;
                result.WasDeleted = true;
                return true;
            }
            var root = ReadLockFile(TablesLockFileName(tableGuid));
            if (root == null)
                return false;
            var lockTillID = Convert.ToInt32(LockField(root, "till-id") ?? "0");
            var lockKey = LockField(root, "additional-lock-key") ?? "";
            if (lockTillID == requestingTillID && lockKey == (additionalLockKey ?? ""))
                return false;
            result.IsLocked = true;
            result.LockTillID = lockTillID;
            result.LockAdditionalKey = lockKey;
            result.LockOperatorCode = LockField(root, "operator-code");
            result.LockOperatorDescription = LockField(root, "operator-description");
            result.LockTillCode = LockField(root, "till-code");
            result.LockTillDescription = LockField(root, "till-description");
            result.LockServerTillID = Convert.ToInt32(LockField(root, "server-till-id") ?? "0");
            result.LockServerTillCode = LockField(root, "server-till-code");
            var timestamp = LockField(root, "lock-timestamp");
            if (!string.IsNullOrEmpty(timestamp))
                result.LockTimestamp = XmlConvert.ToDateTime(timestamp, "yyyyMMddTHHmmss");
            return true;
        }

        private XmlElement ReadLockFile(string fileName)
        {
            if (!File.Exists(fileName))
                return null;
            try
            {
                var doc = new XmlDocument();
                doc.Load(fileName);
                return doc.DocumentElement;
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
                return null;
            }
        }

        private static string LockField(XmlElement root, string name) => root.SelectSingleNode(name)?.InnerText;

        /// <summary>Drops the table's lock file and tells the other tills.</summary>
        public virtual void UnlockSuspendedTable(TransTable table, bool saveLastGuid = true)
        {
            if (string.IsNullOrEmpty(table?.Data?.GUID))
                return;
            var lockFile = TablesLockFileName(table.Data.GUID);
            if (File.Exists(lockFile))
                FileHelper.DeleteWithRetry(BL.MSG, lockFile, nameof(UnlockSuspendedTable));
            BL.TMS?.NotifyTableUnlock(table.Data);
            if (saveLastGuid)
                LastTableUnlockedGUID = table.Data.GUID;
        }

        /// <summary>Releases every lock this till holds with the given additional key, except one table if named.</summary>
        public virtual void UnlockAllTables(string additionalLockKey, string optionalTableGuidNotToBeUnlocked = null)
        {
            foreach (var lockFile in BL.DBM.Suspensions.GetSuspensionFiles(tablesLockedRoot, tablesLockPattern))
            {
                var root = ReadLockFile(lockFile);
                var guid = root == null ? null : LockField(root, "guid");
                if (string.IsNullOrEmpty(guid) || guid == optionalTableGuidNotToBeUnlocked
                    || Convert.ToInt32(LockField(root, "till-id") ?? "0") != DB.Till.ID
                    || (LockField(root, "additional-lock-key") ?? "") != (additionalLockKey ?? ""))
                    continue;
                FileHelper.DeleteWithRetry(BL.MSG, lockFile, nameof(UnlockAllTables));
                var files = BL.DBM.Suspensions.GetSuspensionFiles(tablesRoot, TablesFilePattern(guid));
                var table = files.Length > 0 ? BL.DBM.Suspensions.ConvertFileNameToSuspendedTable(files[0]) : new DbSuspendedTable { GUID = guid };
                BL.TMS?.NotifyTableUnlock(table);
            }
        }

        /// <summary>
        /// A till reported it holds no lock: its locks here are stale and are removed, and so is the
        /// lock of the table it released last.
        /// </summary>
        public virtual void UnlockTablesByTillID(int tillID, string guidToUnlock)
        {
            var removed = false;
            foreach (var lockFile in BL.DBM.Suspensions.GetSuspensionFiles(tablesLockedRoot, tablesLockPattern))
            {
                var root = ReadLockFile(lockFile);
                if (root == null)
                    continue;
                if (Convert.ToInt32(LockField(root, "till-id") ?? "0") == tillID
                    || (!string.IsNullOrEmpty(guidToUnlock) && LockField(root, "guid") == guidToUnlock))
                    removed |= FileHelper.DeleteWithRetry(BL.MSG, lockFile, nameof(UnlockTablesByTillID));
            }
            if (removed)
                BL.CoordinEvent(BLogic.BLogicEvents.SuspendedTablesChanged, false);
        }

        /// <summary>Another till locked the table: its lock message becomes the lock file.</summary>
        public virtual void ProcessTableLockNotification(DbSuspendedTable table, string xmlData)
        {
            if (string.IsNullOrEmpty(table?.GUID) || string.IsNullOrEmpty(xmlData))
                return;
            BL.DBM.WriteFile(TablesLockFileName(table.GUID), xmlData);
            BL.CoordinEvent(BLogic.BLogicEvents.SuspendedTablesChanged, false);
        }

        public virtual void ProcessTableUnlockNotification(string GUID)
        {
            var lockFile = TablesLockFileName(GUID);
            if (File.Exists(lockFile))
                FileHelper.DeleteWithRetry(BL.MSG, lockFile, nameof(ProcessTableUnlockNotification));
            BL.CoordinEvent(BLogic.BLogicEvents.SuspendedTablesChanged, false);
        }

        /// <summary>
        /// A table changed or was cleared on another till. A clear moves the local copy away (and
        /// aborts the table if it is open here); a change is stored through SuspendTable, which merges
        /// it with the local copy, and is merged into the open transaction. The same table and CRC
        /// bouncing back more than three times within the rebound window is dropped.
        /// </summary>
        public virtual void ProcessTableModifiedMessage(Transaction transaction, DbSuspendedTable table, TableNotificationSource source,
            long previousTransactionCrc, bool deleted, bool rescan)
        {
            if (string.IsNullOrEmpty(table?.GUID))
                return;
            var isCurrent = BL.CurrentTransaction?.Table?.Data?.GUID == table.GUID;
            if (deleted)
            {
                var message = isCurrent ? Trl.T("Error: The Table: {0} - Bill: {1}\nwas deleted/closed on another Till.\nThis operation will be aborted!", BL.CurrentTransaction.Table.Table.Code, table.BillNum) : "";
                ClearSuspendTable(table, true, nameof(ProcessTableModifiedMessage));
                if (isCurrent)
                    BL.AbortTransaction(message);
                BL.CoordinEvent(BLogic.BLogicEvents.SuspendedTablesChanged, false);
                return;
            }
            var key = new TableReboundKey(table.GUID, table.DataCrc, source?.SourceAddress);
            lock (rebounds)
            {
                if (rebounds.TryGetValue(key, out var rebound))
                {
                    rebound.ReboundCount++;
                    rebound.LastRebound = DateTime.Now;
                    if (rebound.ReboundCount > 3 && !rescan)
                    {
                        Trace.Trc($"Table {table.GUID} crc {table.DataCrc} rebounded {rebound.ReboundCount} times: notification dropped");
                        return;
                    }
                }
                else
                    rebounds.Add(key, new TableReboundData());
            }
            if (string.IsNullOrEmpty(table.TransactionData))
                return;
            var remote = RetrieveTransaction(Encoding.UTF8.GetBytes(table.TransactionData));
            if (remote?.Table == null)
                return;
            remote.Table.Data.LastOperationTillID = table.LastOperationTillID != 0 ? table.LastOperationTillID : remote.Table.Data.LastOperationTillID;
            remote.Table.Data.ConfirmClosing = table.ConfirmClosing;
            SuspendTable(remote, false, false, false, rescan, source ?? new TableNotificationSource(), table);
            if (isCurrent && BL.CurrentTransaction != null && !BL.CurrentTransaction.Closed)
            {
                MergeTransactions(ref BL.CurrentTransaction, remote, true);
                BL.RefreshTransactionItems();
            }
            BL.CoordinEvent(BLogic.BLogicEvents.SuspendedTablesChanged, false);
        }

        private void ClearRebounds(object state)
        {
            lock (rebounds)
            {
                foreach (var key in rebounds.Where(r => (DateTime.Now - r.Value.LastRebound).TotalSeconds > 20).Select(r => r.Key).ToList())
                    rebounds.Remove(key);
            }
        }

        /// <summary>
        /// Only one synchronization runs at a time: "ok" when this one may start, otherwise the
        /// description of the till already synchronizing.
        /// </summary>
        public virtual string StartTableSynchronization(string synchronizingTill)
        {
            lock (lock1)
            {
                if (synchronizingTillDescription != null && DateTime.Now - synchronizationLastSyncMessage < synchronizationTimeout)
                    return synchronizingTillDescription;
                synchronizingTillDescription = synchronizingTill;
                synchronizationStart = synchronizationLastSyncMessage = DateTime.Now;
                currentGUIDAnalysed = new ConcurrentDictionary<string, string>();
                return "ok";
            }
        }

        public void StopTableSynchronization(string synchronizingTill, bool synchronizationStarted)
        {
            lock (lock1)
            {
                if (synchronizingTillDescription == synchronizingTill)
                    synchronizingTillDescription = null;
            }
            Trace.Trc($"Table synchronization of {synchronizingTill} ended after {(DateTime.Now - synchronizationStart).TotalSeconds:0}s{(synchronizationStarted ? "" : ", no tables received")}");
        }

        /// <summary>True while the table is being synchronized with another till.</summary>
        public bool WaitSyncTables(string guid)
        {
            var analysed = currentGUIDAnalysed;
            return !string.IsNullOrEmpty(guid) && analysed != null && analysed.ContainsKey(guid);
        }
    }
}
