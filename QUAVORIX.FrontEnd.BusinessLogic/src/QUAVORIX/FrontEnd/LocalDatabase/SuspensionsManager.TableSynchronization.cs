/*
 * Restores a table deleted today on this till, and reconciles this till's suspended tables with
 * those of remote tills in the background; it also saves and loads serialized transactions.
 * ResumeDeletedTable asks for a table and a bill number, scans the deleted-tables folder for
 * matching files dated today and rebuilds their transactions. It hands the chosen transaction to
 * ResumeTable, which swaps its table item for a new one and suspends it again.
 * SynchronizeAllTablesBackground walks a list of message queues from the end. For each remote till
 * it exchanges deleted-table lists, removes local duplicates, pulls changed active tables and
 * pushes local ones, removing each queue it finishes or rejects. While a table GUID is being
 * handled it is held in currentGUIDAnalysed, which is replaced with an empty dictionary when the
 * run ends.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.SystemTimeManager;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Messaging;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Translation;
using Trace = QUAVORIX.Core.Debug.Trace;

namespace QUAVORIX.FrontEnd.LocalDatabase
{
    public partial class SuspensionsManager
    {
        #region Public Methods

        /// <summary>
        /// Resume a deleted table
        /// </summary>
        /// <param name="transaction">The current transaction, used for the activity log</param>
        [SuppressMessage("ReSharper", "MethodOverloadWithOptionalParameter")]
        internal void ResumeDeletedTable(Transaction transaction)
        {
            // Slave tills cannot resume deleted tables; they only get the warning, and no keypad
            // is shown.
            if (BL.MSP.NodeType == MSPNodeType.Slave)
            {
                BL.MsgWarning(Trl.T("Function not available on Slave tills."), int.MaxValue);
                return;
            }

            // Without the ResumeDeletedTable permission the method returns silently, with no
            // message and no SuspendedTablesChanged event.
            if (BL.CheckPermission("ResumeDeletedTable"))
            {
                {/*Begin CentCommon79E08A307B0240B19203D3A0F77B8510*/
                    Trace.Trc("WARNING : Resume table transaction");
                }/*End CentCommon79E08A307B0240B19203D3A0F77B8510*/
                string TableNum = "";
                // BillNum starts at 1 so that a cancelled bill keypad still searches bill 1, the
                // same value the keypad offers as its default.
                int BillNum = 1;

                KeypadParameters kpPar;

                // The table number is read from an alphanumeric keypad as text, so it is used in
                // the file pattern exactly as typed; a cancelled or blank entry ends with a
                // warning.
                kpPar = new KeypadParameters(Trl.T("Insert Table number"), 10);
                if (BL.AlphaKeypad(kpPar, out KeypadResult kpResTable))
                {
                    TableNum = kpResTable.StringValue;
                }

                if (string.IsNullOrWhiteSpace(TableNum))
                {
                    BL.MsgWarning(Trl.T("Table number not valid."), int.MaxValue);
                    return;
                }

                // Only an accepted bill value below 1 is rejected; cancelling the keypad leaves
                // BillNum at 1 and the search goes on.
                kpPar = new KeypadParameters(Trl.T("Insert Bill number"), 4) { DefaultValue = "1" };

                if (BL.NumericKeypad(kpPar, out KeypadResult kpResBill))
                {
                    if (kpResBill.IntValue < 1)
                    {
                        BL.MsgWarning(Trl.T("Bill number not valid."), int.MaxValue);
                        return;
                    }

                    BillNum = kpResBill.IntValue;
                }

                // When the deleted-tables folder does not exist at all, the user gets "No tables
                // found." and the suspended-tables event is not raised.
                if (Directory.Exists(tablesDeletedRoot))
                {
                    List<LocalDB.TransactionListElement> transactionElements =
                        new List<LocalDB.TransactionListElement>();

                    // The pattern matches only file names that carry today's date after "Deleted".
                    // For example, table 12 and bill 2 give "Table12 Bill2*Deleted<today as
                    // yyyy-MM-dd>*.xml", so tables deleted on earlier days are never found here.
                    var filePattern = $"Table{TableNum} Bill{BillNum}*Deleted{DateTime.Now:yyyy-MM-dd}*.xml";

                    foreach (var file in Directory.GetFiles(tablesDeletedRoot, filePattern))
                    {
                        // The load-error text is prepared per file and traced for every rejection
                        // below except an empty file, which is skipped without a trace.
                        var strErrLoad = Trl.T("Unable to retrieve the table {0}", file);

                        var fi = new FileInfo(file);
                        if (fi.Length == 0)
                        {
                            continue;
                        }

                        // A null result means the file name could not be turned into a
                        // suspended-table record; the file is traced and skipped.
                        var dbSuspendedTable = BL.DBM.Suspensions.ConvertFileNameToSuspendedTable(file);
                        if (dbSuspendedTable == null)
                        {
                            Trace.Trc(strErrLoad);
                            continue;
                        }

                        // dbSuspendedTable is passed by ref, so
                        // GetExtendedTableInformationFromFile may fill in or replace the record
                        // read from this file.
                        GetExtendedTableInformationFromFile(ref dbSuspendedTable, file);

                        byte[] data = BL.DBM.Suspensions.ReadFile(file);

                        // RetrieveTransaction(byte[]) rethrows on a deserialization failure, so a
                        // corrupt file ends the whole resume instead of being skipped like the
                        // other rejected files.
                        var trans = RetrieveTransaction(data);

                        // Only transactions that still have sale items and no payments become
                        // candidates; a table that was emptied or already paid counts as not
                        // retrievable.
                        if (trans == null
                            || !trans.GetHasSaleItemsDefined(BL)
                            || trans.GetPayments(BL).Length != 0)
                        {
                            Trace.Trc(strErrLoad);
                            continue;
                        }

                        // Each candidate keeps its file path next to the transaction, for the
                        // selection list.
                        transactionElements.Add(new LocalDB.TransactionListElement(BL, trans, file));
                    }

                    var resumeSucceeded = false;
                    // The not-found message is built once and reused both when no candidate
                    // matched and when the selection screen is cancelled.
                    var strTransMissing = Trl.T("Table number : {0} Bill Number : {1} in Date : {2} not found", TableNum, BillNum, DateTime.Now.ToString("d", Trl.LocalFormat));

                    // Exactly one candidate is resumed without asking which one; with several, the
                    // user picks from a list.
                    if (transactionElements.Count == 1)
                    {
                        var transactionElement = transactionElements[0];
                        var destinationTransaction = transactionElement.Transaction;

                        resumeSucceeded = ResumeTable(destinationTransaction, TableNum, BillNum);
                    }
                    else if (transactionElements.Count > 1)
                    {
                        bool zoomed = false;
                        // The selection screen lists the candidates under the tables header with
                        // today's date; a null return means no choice was made.
                        var transactionElement =
                            BL.SelectTransactionFromScreen(transactionElements, DateTime.Now, false, false, out zoomed, BLogic.HeaderListTypes.Tables);

                        if (transactionElement != null)
                        {
                            var destinationTransaction = transactionElement.Transaction;

                            resumeSucceeded = ResumeTable(destinationTransaction, TableNum, BillNum);
                        }
                        else
                        {
                            BL.MsgWarning(strTransMissing, int.MaxValue);
                            return;
                        }
                    }
                    else
                    {
                        BL.MsgWarning(strTransMissing, int.MaxValue);
                        return;
                    }

                    // On success the user is informed and an activity log entry is stored with
                    // function key code 27, the table and the bill number. The GUID passed is null
                    // when no transaction was given.
                    if (resumeSucceeded)
                    {
                        BL.MsgInfo(Trl.T("Table number : {0} Bill Number : {1} resumed!", TableNum, BillNum), int.MaxValue);

                        var actLog = new DbActivityLog(DB.Till.ID, BL.CurrentOperator);
                        actLog.SetDataFunctionKey(27);
                        actLog.TableNum = TableNum;
                        actLog.BillNum = BillNum;
                        BL.DB.InsertActivityLog(transaction?.GUID,actLog);
                    }
                    else
                    {

                        // A declined or failed resume returns without a further message and
                        // without raising SuspendedTablesChanged.
                        return;
                    }
                }
                else
                {
                    BL.MsgWarning(Trl.T("No tables found."), int.MaxValue);
                    return;
                }
                // Reached only after a successful resume, so listeners are told that the suspended
                // tables changed once the table is back.
                BL.CoordinEvent(BLogic.BLogicEvents.SuspendedTablesChanged, false);
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Resume the table
        /// </summary>
        /// <param name="destinationTransaction">The table that need to be resumed</param>
        /// <param name="tableNumber">The table number</param>
        /// <param name="billNumber">The bill number</param>
        /// <returns>True if resume succeeded otherwise false</returns>
        private bool ResumeTable(Transaction destinationTransaction, string tableNumber, int billNumber)
        {

            // The confirmation shows the entered table and bill numbers with today's date, not the
            // deletion time stored in the file name.
            var msb = new MessageBoxParameters(
                Trl.T("-Transaction Info-\nTable.Num.: {0}\nBill.num{1}\nDate/time: {2}\nDo you want to continue?",
                    tableNumber,
                    billNumber,
                    DateTime.Now.ToString("d", Trl.LocalFormat)),
                MessageBoxParameters.Icons.Warning);

            var result = BL.MessageBox(msb);
            // A MessageBox result of integer 1 is taken as a refusal and nothing is changed; any
            // other result, including a non-integer one, continues.
            if (result is int && (int)result == 1)
            {
                return false;
            }

            // The operator's right to work on the table is checked before any change, and the
            // table must still exist in the local configuration; either failure returns false with
            // no message from this method.
            if (!CanOperatorWorkOnTable(destinationTransaction.Table.Data.TableID, BL.CurrentOperator.ID, destinationTransaction.Table.Data, true))
                return false;

            if (DB.GetTableByID(destinationTransaction.Table.Data.TableID) == null)
                return false;

            {/*Begin Cent8553BABE15BD4856B699F523F7B248D9*/
                // A new suspension record is built with the entered bill number, the current
                // operator, this till and the biased system time, so the resumed table is stamped
                // as created now on this till.
                var suspendedTable = new DbSuspendedTable()
                {
                    TableID = destinationTransaction.Table.Data.TableID,
                    BillNum = billNumber,
                    CreationOperatorID = BL.CurrentOperator.ID,
                    CreationTillID = DB.Till.ID,
                    CreationTimestamp = SystemTimeManager.BiasedDateTimeNow
                };

                // The old table item is deleted and a new TransTable with a fresh item ID is
                // added, which binds the transaction to the new suspension record before it is
                // saved.
                var item = destinationTransaction.GetFirstItemOf(TransItem.ItemTypes.TransTable);
                destinationTransaction.DeleteItem(BL, item, true);

                var table = new TransTable(BL.DB.Counters.GetNextTransItemID(), BL.DB.Till.ID, BL.CurrentOperator, BL.DB.Till.ID, BL, destinationTransaction, suspendedTable);
                destinationTransaction.AddItem(BL, table);

                // SuspendTableRetry writes the rebuilt transaction back as a suspended table.
                BL.DBM.Suspensions.SuspendTableRetry(destinationTransaction, true);
            }/*End Cent8553BABE15BD4856B699F523F7B248D9*/

            return true;
        }
        #endregion

        /// <summary>
        /// Synchronizes all tables from suspended tables
        /// </summary>
        /// <param name="status">List of queues must be syncronized</param>
        /// <param name="currentTransaction"></param>
        private void SynchronizeAllTablesBackground(object status, Transaction currentTransaction)
        {
            // Old tables are cleared first, before any comparison with remote tills.
            BL.DBM.Suspensions.ClearOldTables();

            // status must be a List<MessageQueueManager>, or the cast throws. The list is changed
            // in place: every queue that is synchronized, rejected or no longer valid is removed,
            // so the queues left at the end are those not synchronized.
            List<MessageQueueManager> msgQueues = (List<MessageQueueManager>)status;

            // The description identifies this till in the form "Till <code>, IP <address>". The
            // same text is passed to StartTableSynchronization and StopTableSynchronization.
            var description = $"Till {BL.DB.Till.Code}, IP {BL.MSP.LocalIPAddress}";

            // The thread runs at the lowest priority for the whole synchronization; the previous
            // priority is restored after the run.
            var priority = Thread.CurrentThread.Priority;
            Thread.CurrentThread.Priority = ThreadPriority.Lowest;

            var totalTime = Stopwatch.StartNew();

            // Only the exact result "ok" lets the run proceed; otherwise no queue is touched and
            // no end event is raised.
            if (StartTableSynchronization(description) == "ok")
            {
                // tillSyncronized remembers the first Server queue fully synchronized. Mobile
                // devices use it to stop after one server, and the finally block traces a warning
                // when a non-server till found none.
                MessageQueueManager tillSyncronized = null;
                var noHallConfigurationTill = false;
                // syncStarted becomes true once any remote table list arrives and stays true for
                // the rest of the run, even if later queues fail; it is passed to
                // StopTableSynchronization.
                var syncStarted = false; // Added to not call GetTableData when no sync is neded
                try
                {
                    // Queues are visited from the last index down, so RemoveAt(queueIndex) never
                    // shifts a queue that is still to be visited. The loop also stops as soon as
                    // PersistenceManager.IsLoaded() returns true.
                    for (var queueIndex = msgQueues.Count - 1;
                        (queueIndex >= 0)
                            && !BL.PersistenceManager.IsLoaded();
                        queueIndex--)
                    {
                        var queue = msgQueues[queueIndex];

                        if (queue == null)
                        {
                            continue;
                        }

                        string strOp;
                        string strOp2;
                        // syncResult starts as CommunicationFailure, so the catch block sends a
                        // stop request only when the start call actually returned SyncOK.
                        var syncResult = MessageServiceProcessor.StartStopTableSynchronizationResults.CommunicationFailure;
                        try
                        {
                            ConcurrentDictionary<int, string> remoteTillServedHalls = null;

                            // Halls are collected only for tills of this shop. For other shops, or
                            // a till with no halls, remoteTillServedHalls stays null and no hall
                            // filter is applied when tables are sent.
                            if (queue.ShopID == DB.Shop.ID)
                            {
                                var tillHalls = DB.GetTillHallsForTill(queue.TillID);
                                foreach (var tillHall in tillHalls)
                                {
                                    if (remoteTillServedHalls == null)
                                    {
                                        remoteTillServedHalls = new ConcurrentDictionary<int, string>();
                                    }

                                    remoteTillServedHalls.TryAdd(tillHall.HallID, "");
                                }
                            }

                            // An inactive queue is dropped both from the list and from the
                            // recently registered queues, so it is not retried in this run.
                            if (queue.Inactive)
                            {
                                Trace.Trc("Synchronization with till {0} aborted, the queue was set to inactive", queue.TillCode);

                                msgQueues.RemoveAt(queueIndex);
                                BL.MSP.RemoveRecentlyRegisteredQueue(queue);

                                continue;
                            }

                            // A till that is not a Server drops a Server queue whose halls are not
                            // compatible; a Server till never applies this check.
                            if (BL.NodeType != MSPNodeType.Server
                                && queue.NodeType == MSPNodeType.Server
                                && !queue.ManagesCompatibleHalls())
                            {
                                Trace.Trc("Synchronization with remote till {0} skipped, because don't manages the same Halls", queue.TillCode);

                                msgQueues.RemoveAt(queueIndex);
                                BL.MSP.RemoveRecentlyRegisteredQueue(queue);

                                continue;
                            }

                            // A mobile device synchronizes only with Server queues, and only with
                            // the first one that completes; every later Server queue is dropped.
                            if (BL.NodeType == MSPNodeType.MobileDevice)
                            {
                                if (queue.NodeType != MSPNodeType.Server)
                                {
                                    Trace.Trc("Synchronization with mobile till {0} skipped", queue.TillCode);

                                    msgQueues.RemoveAt(queueIndex);
                                    BL.MSP.RemoveRecentlyRegisteredQueue(queue);

                                    continue;
                                }

                                // On mobile tills, the synchronization occurs only once and with the first compatible till
                                if (tillSyncronized != null)
                                {
                                    Trace.Trc("Already syncronized with non mobile till {0}, till {1} skipped", tillSyncronized.TillCode, queue.TillCode);

                                    msgQueues.RemoveAt(queueIndex);
                                    BL.MSP.RemoveRecentlyRegisteredQueue(queue);

                                    continue;
                                }
                            }

                            if (queue.NodeType != MSPNodeType.Slave) // Slaves doesn't aggree table synchronization and doesn't send back TableSuspensionListModified messages.
                            {
                                // The start request announces the synchronization to the remote
                                // till; when the answer is DestinationTillBusy, strOp tells what
                                // the remote till is busy with.
                                syncResult = BL.MSP.StartStopTableSynchronization(queue.DestinationIpAddress, true, out strOp);
                                // On a communication failure the queue stays in the list for a
                                // later run, unless IsQueueStillValid reports it as no longer
                                // valid.
                                if (syncResult == MessageServiceProcessor.StartStopTableSynchronizationResults.CommunicationFailure)
                                {
                                    Trace.Trc("Synchronization with till {0} failed because of communication error (retry: {1})", queue.TillCode, queue.SyncMessageErrors);
                                    if (!BL.MSP.IsQueueStillValid(queue.DestinationIpAddress, "ComunicationError"))
                                    {
                                        msgQueues.RemoveAt(queueIndex);
                                        BL.MSP.RemoveRecentlyRegisteredQueue(queue);
                                    }
                                    continue;
                                }

                                // A busy till is only postponed, never removed. If strOp contains
                                // "TILL <code>," for this queue's code, for example "Till 7, IP
                                // ..." for till 7, the busy state comes from that till's own
                                // request; otherwise it is busy with another till.
                                if (syncResult == MessageServiceProcessor.StartStopTableSynchronizationResults.DestinationTillBusy)
                                {
                                    if (!string.IsNullOrEmpty(strOp)
                                        && strOp.IndexOf("TILL " + queue.TillCode + ",", StringComparison.OrdinalIgnoreCase) < 0)
                                    {
                                        Trace.Log("Synchronization with till {0} postponed, it is busy with {1}", queue.TillCode, strOp);
                                    }
                                    else
                                    {
                                        Trace.Log("Synchronization with till {0} postponed, it has requested a synchronization and it is busy", queue.TillCode);
                                    }

                                    continue;
                                }

                                // SyncSkipped, like a communication failure, keeps the queue
                                // unless IsQueueStillValid rejects it.
                                if (syncResult == MessageServiceProcessor.StartStopTableSynchronizationResults.SyncSkipped)
                                {
                                    Trace.Log("Synchronization with till {0} skipped.", queue.TillCode);
                                    if (!BL.MSP.IsQueueStillValid(queue.DestinationIpAddress, "Skipped"))
                                    {
                                        msgQueues.RemoveAt(queueIndex);
                                        BL.MSP.RemoveRecentlyRegisteredQueue(queue);
                                    }

                                    continue;
                                }
                            }

                            // requestTime measures the exchange with this one queue and is traced
                            // after the stop request.
                            var requestTime = Stopwatch.StartNew();

                            // request tables on doc
                            var tablesDoc = BL.TMS.RequestAllTables(queue.DestinationIpAddress);
                            // A missing document or one without a root element ends this queue's
                            // attempt before any local change is made.
                            if (tablesDoc == null || tablesDoc.DocumentElement == null)
                            {
                                Trace.Log("Error while requesting table from till {0}, continuing on next queue.", queue.TillCode);
                                if (!BL.MSP.IsQueueStillValid(queue.DestinationIpAddress, "EmptyDocument"))
                                {
                                    msgQueues.RemoveAt(queueIndex);
                                    BL.MSP.RemoveRecentlyRegisteredQueue(queue);
                                }
                                continue;
                            }

                            syncStarted = true;

                            // localTables first holds this till's deleted tables by GUID. Files
                            // whose names cannot be parsed or carry no GUID are ignored, and a
                            // repeated GUID keeps the first file seen.
                            var localTables = new ConcurrentDictionary<string, DbSuspendedTable>();
                            foreach (var localFile in Directory.GetFiles(tablesDeletedRoot, TablesFilePattern("*")))
                            {
                                var localTable = ConvertFileNameOrNull(localFile);
                                if (localTable != null && !string.IsNullOrEmpty(localTable.GUID))
                                {
                                    localTables.TryAdd(localTable.GUID, localTable);
                                }
                            }

                            // apply deleted first to avoid table copies (guids are renewed when they are copied)
                            foreach (XmlNode deletedNode in tablesDoc.DocumentElement.SelectNodes("deleted"))
                            {
                                // Each remote "deleted" entry is a file name parsed into a table
                                // record; its GUID stays in currentGUIDAnalysed while it is
                                // handled and is released in finally.
                                var remoteTable = BL.DBM.Suspensions.ConvertFileNameToSuspendedTable(deletedNode.InnerText);

                                currentGUIDAnalysed.TryAdd(remoteTable.GUID, "");
                                try
                                {
                                    DbSuspendedTable toDeleteRemoteTable = null;
                                    // If the table was deleted on both sides, it is taken out of
                                    // localTables and is cleared only when
                                    // ExtendedTableInformationFromDictionary holds its GUID. If it
                                    // was deleted only remotely, it is cleared here. What remains
                                    // in localTables afterwards was deleted only locally.
                                    if (localTables.ContainsKey(remoteTable.GUID))
                                    {
                                        // local(extended) remote (without extended)
                                        if (ExtendedTableInformationFromDictionary.ContainsKey(remoteTable.GUID))
                                        {
                                            toDeleteRemoteTable = remoteTable;
                                        }

                                        localTables.TryRemove(remoteTable.GUID, out _);
                                    }
                                    else
                                    {
                                        toDeleteRemoteTable = remoteTable;
                                    }

                                    if (toDeleteRemoteTable != null)
                                    {
                                        var abortFormat = "";
                                        // When the table being cleared is the one open in
                                        // currentTransaction, the abort message is prepared before
                                        // clearing and the transaction is aborted right after.
                                        if (currentTransaction != null && currentTransaction.Table != null && currentTransaction.Table.Data.GUID == remoteTable.GUID)
                                        {
                                            abortFormat = Trl.T("Error: The Table: {0} - Bill: {1}" + "\n" + "was deleted/closed on another Till." + "\n" + "This operation will be aborted!", currentTransaction.Table.Table.Code, remoteTable.BillNum);
                                        }

                                        // The second ClearSuspendTable argument is false only when
                                        // this till is a Server and the remote queue is a mobile
                                        // device; the last argument is a tag naming the call site.
                                        if ((queue.NodeType == MSPNodeType.MobileDevice)
                                            && (BL.MSP.NodeType == MSPNodeType.Server))
                                        {
                                            BL.DBM.Suspensions.ClearSuspendTable(remoteTable, false, "SyncronizeAllTablesBackground1");
                                        }
                                        else
                                        {
                                            BL.DBM.Suspensions.ClearSuspendTable(remoteTable, true, "SyncronizeAllTablesBackground2");
                                        }

                                        if (abortFormat != "")
                                        {
                                            BL.AbortTransaction(abortFormat);
                                        }
                                    }
                                }
                                finally
                                {
                                    currentGUIDAnalysed.TryRemove(remoteTable.GUID, out var _);
                                }
                            }

                            // Send the remainings local tables deleted
                            if (localTables.Count > 0)
                            {
                                // The locally deleted tables are sent as a deleted-tables-list
                                // element with this till's node type and a mobile-device flag,
                                // holding one "deleted" child per file name without its folder.
                                var writer = new XmlStringWriter();
                                writer.WriteStartElement("deleted-tables-list");
                                writer.WriteAttribute("node-type", BL.NodeType);
                                writer.WriteAttribute("mobile-device", BL.NodeType == MSPNodeType.MobileDevice);

                                foreach (var localTableName in localTables.Keys)
                                {
                                    var table = localTables[localTableName];
                                    // Send only tables that the remote till manages
                                    if (remoteTillServedHalls != null)
                                    {
                                        // A table is left out only when its hall is known locally
                                        // and is not served by the remote till; tables missing
                                        // from the local configuration are still sent.
                                        var tableData = DB.GetTableByID(table.TableID);
                                        if (tableData != null && !remoteTillServedHalls.ContainsKey(tableData.HallID))
                                        {
                                            continue;
                                        }
                                    }

                                    var fileName = tablesFileName(localTables[localTableName]);
                                    if (!string.IsNullOrEmpty(fileName))
                                    {
                                        writer.WriteElement("deleted", Path.GetFileName(fileName));
                                    }
                                }

                                writer.WriteEndElement();

                                // The list is sent synchronously; on failure this queue's attempt
                                // ends here and the queue stays in the list unless
                                // IsQueueStillValid rejects it.
                                if (!BL.MSP.SendCustomSynchronousMessage(writer.ToString(), queue.DestinationIpAddress, 5000, out strOp2))
                                {
                                    Trace.Log("Error while sending deleted table list to till {0}, continuing on next queue.", queue.TillCode);
                                    if (!BL.MSP.IsQueueStillValid(queue.DestinationIpAddress, "SendingProblems"))
                                    {
                                        msgQueues.RemoveAt(queueIndex);
                                        BL.MSP.RemoveRecentlyRegisteredQueue(queue);
                                    }
                                    continue;
                                }
                            }

                            // One Serializator instance serves the duplicate check below and the
                            // parallel pull of active tables.
                            var serializator = new Serializator();

                            // remove identical tables on local
                            localTables = new ConcurrentDictionary<string, DbSuspendedTable>();
                            foreach (var localFile in BL.DBM.Suspensions.GetSuspensionFiles(tablesRoot, TablesFilePattern("*")))
                            {
                                var localTable = ConvertFileNameOrNull(localFile);
                                if (localTable == null)
                                {
                                    continue;
                                }

                                currentGUIDAnalysed.TryAdd(localTable.GUID, "");
                                try
                                {
                                    if (!localTables.ContainsKey(localTable.GUID))
                                    {
                                        localTables.TryAdd(localTable.GUID, localTable);
                                    }
                                    else // tavoli duplicati
                                    {
                                        var oldFileName = "";

                                        var oldLocalTable = localTables[localTable.GUID];
                                        // The first file is found again by matching its GUID and
                                        // both CRCs, because the stored record keeps no file path.
                                        foreach (var file in BL.DBM.Suspensions.GetSuspensionFiles(tablesRoot, TablesFilePattern("*")))
                                        {
                                            var table = ConvertFileNameOrNull(file);
                                            if (table != null && table.GUID == oldLocalTable.GUID
                                                && table.OfflineCrc == oldLocalTable.OfflineCrc
                                                && table.OnlineCrc == oldLocalTable.OnlineCrc)
                                            {
                                                oldFileName = file;
                                                break;
                                            }
                                        }

                                        byte[] data = BL.DBM.Suspensions.ReadFile(oldFileName);
                                        if (data != null)
                                        {
                                            oldLocalTable.TransactionData = System.Text.Encoding.UTF8.GetString(data, 0, data.Length);
                                            var oldTrans = serializator.DeserializeFromString<Transaction>(oldLocalTable.TransactionData);

                                            data = BL.DBM.Suspensions.ReadFile(localFile);
                                            if (data != null)
                                            {
                                                localTable.TransactionData = System.Text.Encoding.UTF8.GetString(data, 0, data.Length);
                                                var newTrans = serializator.DeserializeFromString<Transaction>(localTable.TransactionData);

                                                // The copy with the later ModificationTimestamp is
                                                // kept and the other file is deleted. For example,
                                                // an old copy modified at 10:00 and a new one at
                                                // 10:05 deletes the old file and stores the new
                                                // record; equal timestamps delete the file found
                                                // second.
                                                if (oldTrans.ModificationTimestamp < newTrans.ModificationTimestamp)
                                                {
                                                    localTables[localTable.GUID] = localTable;

                                                    FileHelper.DeleteWithRetry(BL.MSG, oldFileName, "SynchronizeAllTablesBackground 1");

                                                    Trace.Trc(
                                                        "The table with GUID {0} OfflineCrc {1} OnlineCrc {2} was deleted because duplicated and old",
                                                        oldLocalTable.GUID, oldLocalTable.OfflineCrc, oldLocalTable.OnlineCrc);
                                                }
                                                else
                                                {
                                                    FileHelper.DeleteWithRetry(BL.MSG, localFile, "SynchronizeAllTablesBackground 2");
                                                    Trace.Trc(
                                                        "The table with GUID {0} OfflineCrc {1} OnlineCrc {2} was deleted because duplicated and old",
                                                        localTable.GUID, localTable.OfflineCrc, localTable.OnlineCrc);
                                                }
                                            }
                                        }
                                    }
                                }
                                finally
                                {
                                    currentGUIDAnalysed.TryRemove(localTable.GUID, out _);
                                }
                            }

                            // apply active tables
                            var continueToNextQueue = false;
                            // Remote active tables are gathered only when their TableID exists in
                            // the local configuration; the others are ignored completely.
                            var activeTables = new ConcurrentBag<DbSuspendedTable>();
                            foreach (XmlNode activeNode in tablesDoc.DocumentElement.SelectNodes("active"))
                            {
                                var remoteTable = BL.DBM.Suspensions.ConvertFileNameToSuspendedTable(activeNode.InnerText);
                                if (BL.DB.GetTableByID(remoteTable.TableID) != null)
                                {
                                    activeTables.Add(remoteTable);
                                }
                            }

                            // Multithreading
                            Parallel.ForEach(activeTables, (remoteTable, loopState) =>
                                {
                                    // Each remote active table is handled in parallel. A local
                                    // copy with the same DataCrc counts as identical and is
                                    // skipped; any other table has its data fetched and applied as
                                    // a change from a Server-type source.
                                    var skip = false; // identical tables

                                    currentGUIDAnalysed.TryAdd(remoteTable.GUID, "");
                                    try
                                    {
                                        // Only an identical copy is taken out of localTables. A
                                        // local table with a different CRC stays there and is also
                                        // pushed to the remote till in the next loop.
                                        if (localTables.TryGetValue(remoteTable.GUID, out var localTable))
                                        {
                                            if (localTable.DataCrc == remoteTable.DataCrc)
                                            {
                                                skip = true;
                                                localTables.TryRemove(remoteTable.GUID, out _);
                                            }
                                        }

                                        if (!skip)
                                        {
                                            var data = BL.TMS.RequestTableData(remoteTable, queue.DestinationIpAddress);
                                            // Empty data while the remote till still answers a
                                            // ping leaves that table unchanged and the loop goes
                                            // on; only a failed ping stops the loop and flags the
                                            // queue as unfinished.
                                            if (!string.IsNullOrEmpty(data))
                                            {
                                                remoteTable.TransactionData = data;

                                                // When the incoming table is the one open here, its
                                                // last operating till and closing confirmation are
                                                // copied from the remote transaction into the record
                                                // before it is processed.
                                                if (currentTransaction?.Table != null && currentTransaction.Table.Data.GUID == remoteTable.GUID)
                                                {
                                                    var trans = serializator.DeserializeFromString<Transaction>(remoteTable.TransactionData);
                                                    remoteTable.LastOperationTillID = trans.Table.Data.LastOperationTillID;
                                                    remoteTable.ConfirmClosing = trans.Table.Data.ConfirmClosing;
                                                }

                                                var source = new TableNotificationSource(MSPNodeType.Server, queue.DestinationIpAddress, true);
                                                ProcessTableModifiedMessage(currentTransaction, remoteTable, source, -1, false, true);
                                            }
                                            else if (!BL.MSP.Ping(queue.DestinationIpAddress))
                                            {
                                                Trace.Log("Error while requesting table data form till {0}, breaking operation.", queue.TillCode);

                                                continueToNextQueue = true;
                                                loopState.Stop();
                                            }
                                        }

                                        // ResendTableLock runs for every remote active table
                                        // handled by the loop, whether it was skipped, applied or
                                        // failed.
                                        BL.MSP.ResendTableLock(remoteTable.GUID, queue.DestinationIpAddress);
                                    }
                                    finally
                                    {
                                        currentGUIDAnalysed.TryRemove(remoteTable.GUID, out var _);
                                    }
                                });

                            // A stop during the pull skips the push and the stop request; the
                            // queue stays in the list unless IsQueueStillValid rejects it.
                            if (continueToNextQueue)
                            {
                                if (!BL.MSP.IsQueueStillValid(queue.DestinationIpAddress, "RequestingProblems"))
                                {
                                    msgQueues.RemoveAt(queueIndex);
                                    BL.MSP.RemoveRecentlyRegisteredQueue(queue);
                                }
                                continue;
                            }


                            // The tables left in localTables are local tables the remote till has
                            // no identical copy of; they are pushed in parallel, filtered by the
                            // remote till's halls as for deletions.
                            Parallel.ForEach(localTables.Keys, (guid, loopState) =>
                            {
                                currentGUIDAnalysed.TryAdd(guid, "");
                                try
                                {
                                    var table = localTables[guid];

                                    // for particular network setup don't send table to other server
                                    if (remoteTillServedHalls != null)
                                    {
                                        var tableData = DB.GetTableByID(table.TableID);
                                        if (tableData != null && !remoteTillServedHalls.ContainsKey(tableData.HallID))
                                        {
                                            return;
                                        }
                                    }

                                    // The file is looked up by GUID again and the first match is
                                    // read; when no file is found or the data cannot be read, the
                                    // table is skipped.
                                    var files = BL.DBM.Suspensions.GetSuspensionFiles(tablesRoot, TablesFilePattern(table.GUID));
                                    if (files.Length == 0)
                                    {
                                        return;
                                    }

                                    var data = BL.DBM.Suspensions.ReadFile(files[0]);
                                    if (data == null)
                                    {
                                        return;
                                    }

                                    table.TransactionData = System.Text.Encoding.UTF8.GetString(data, 0, data.Length);

                                    BL.TMS.NotifyTableModification(table, -1, false, true, queue.DestinationIpAddress, null, 0);
                                }
                                finally
                                {
                                    currentGUIDAnalysed.TryRemove(guid, out _);
                                }
                            });


                            // The stop request ends the remote till's synchronization state; its
                            // result is not examined.
                            BL.MSP.StartStopTableSynchronization(queue.DestinationIpAddress, false, out strOp);

                            Trace.Trc("*** Sync with IP {0}, time: {1}", queue.DestinationIpAddress, requestTime.ElapsedMilliseconds);

                            // Only a Server queue is recorded as the synchronized server, which
                            // mobile devices use to skip every later queue.
                            if (queue.NodeType == MSPNodeType.Server && tillSyncronized == null)
                            {
                                tillSyncronized = queue;
                            }

                            // A fully processed queue is removed, so the caller's list ends up
                            // holding only the unsynchronized queues.
                            msgQueues.RemoveAt(queueIndex);
                            BL.MSP.RemoveRecentlyRegisteredQueue(queue);
                        }
                        catch (Exception ex)
                        {
                            // Any exception ends this queue's attempt, the queue stays in the list
                            // and the loop goes on; if the start request had returned SyncOK, the
                            // remote till is released with a stop request.
                            Trace.LogException(ex);
                            if (syncResult == MessageServiceProcessor.StartStopTableSynchronizationResults.SyncOK
                                && BL.MSP != null)
                            {
                                BL.MSP.StartStopTableSynchronization(queue.DestinationIpAddress, false, out strOp2);
                            }
                        }
                    }
                }
                finally
                {
                    // This finally block runs once after all queues, also when an exception
                    // escapes the per-queue handler.
                    if (tillSyncronized == null && BL.NodeType != MSPNodeType.Server)
                    {
                        Trace.Trc("Compatible Server tills not found!\nTables synchronization not possible.");
                    }

                    // Stopping, the end event and the trace of leftover queues happen whether or
                    // not any queue succeeded.
                    StopTableSynchronization(description, syncStarted);

                    BL.CoordinEvent(BLogic.BLogicEvents.SuspendedTablesSynchronizationEnd);
                    // Windows are invalidated as well when the open transaction's customer has any
                    // dietary attributes.
                    if (currentTransaction?.Customer?.Data.DietaryAttributes?.Count > 0)
                    {
                        BL.CoordinEvent(BLogic.BLogicEvents.InvalidateWindows);
                    }

                    // currentGUIDAnalysed is replaced with a new dictionary rather than cleared,
                    // so any GUID still in it is dropped at the end of the run.
                    currentGUIDAnalysed = new ConcurrentDictionary<string, string>();

                    foreach (var queue in msgQueues)
                    {
                        Trace.Trc("*** Table sync not complete with Till Code={0}, Node Type={1}, Manage Compatible Halls={2}",
                            queue.TillCode,
                            queue.NodeType,
                            queue.ManagesCompatibleHalls());
                    }
                }
            }
            // The original priority is restored on this path whether or not synchronization
            // started.
            Thread.CurrentThread.Priority = priority;

            Trace.Trc("*** Sync total: {0}", totalTime.ElapsedMilliseconds);
        }

        /// <summary>
        /// The table a suspension file name describes, or null when the name cannot be parsed (the
        /// parser has traced it), so one bad file does not stop the synchronization.
        /// </summary>
        private DbSuspendedTable ConvertFileNameOrNull(string fileName)
        {
            try
            {
                return BL.DBM.Suspensions.ConvertFileNameToSuspendedTable(fileName);
            }
            catch (Exception)
            {
                return null;
            }
        }

        #region Suspension / Save (for last-minute suspensions)

        /// <summary>
        /// Suspends a transaction (save to file)
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="trans"></param>
        public void SuspendTransaction(string fileName, Transaction trans)
        {
            // The containing directory is created if needed before the transaction is written.
            Directory.CreateDirectory(Path.GetDirectoryName(fileName) ?? "");

            Serializator.SerializeFile(fileName, trans);

            // Counters are saved only after the file is written, so a serialization that throws
            // leaves them unsaved.
            BL.DB.Counters.Save();
        }

        /// <summary>
        /// Retrieves a transaction
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public Transaction RetrieveTransaction(string fileName, bool resetSignature = false)
        {
            // The file is read under the suspensions lock; when the lock cannot be taken, null is
            // returned, the same as for a missing file.
            if (!BL.DBM.Suspensions.Lock("RetrieveTransaction(string fileName)"))
            {
                return null;
            }

            Transaction trans;
            try
            {
                trans = Serializator.DeserializeFile<Transaction>(fileName);
                if (trans != null)
                {
                    // AfterDeserialization runs only on a non-null result, before the lock is
                    // released.
                    trans.AfterDeserialization(BL, true);
                }
                else
                {
                    Trace.Trc("Transaction file {0} not found.", fileName);
                }
            }
            finally
            {
                // The lock is released in finally, even if deserialization throws.
                Release("RetrieveTransaction(string fileName)");
            }
            // The signature is cleared only on request and only after the lock has been released.
            if (resetSignature && trans != null)
                trans.Signature = null;

            return trans;
        }

        public Transaction RetrieveTransaction(byte[] data)
        {
            // Unlike the file overload, this one takes no lock. On any failure it logs the raw
            // data as UTF-8 text and rethrows, so callers receive the exception.
            try
            {
                var trans = Serializator.DeserializeData<Transaction>(data);
                // If deserialization yields null, this call throws, and that exception is also
                // logged with the data and rethrown.
                trans.AfterDeserialization(BL, true);

                return trans;
            }
            catch (Exception e)
            {
                Trace.LogException(e, System.Text.Encoding.UTF8.GetString(data, 0, data.Length), false);
                throw;
            }
        }

        #endregion
    }
}
