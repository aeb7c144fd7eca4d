/*
 * Saves a restaurant table's transaction as a suspension and loads a suspended table back into the
 * current transaction. SuspendTable holds the suspensions lock throughout and merges with any
 * existing suspension file for the same GUID. It then loops until bill-number collisions and
 * tables closed on other tills are settled, writes the file (or, on the server node, only
 * notifies), removes stale files for the GUID and decides whether a table-modification
 * notification goes out. RetrieveTable asks FindLocalTable for the suspension data, which comes
 * from TMS on the server and from files matching the table ID and bill number elsewhere. If no
 * data is found it builds and immediately suspends a reserved new table; otherwise it
 * deserializes, checks, locks and merges the suspended transaction into the current one.
 */
namespace QUAVORIX.FrontEnd.LocalDatabase
{
    using System;
    using System.Collections.Generic;
    using QUAVORIX.Core.DataClasses;
    using QUAVORIX.FrontEnd.BusinessLogic;
    using QUAVORIX.FrontEnd.BusinessLogic.Managers.SystemTimeManager;
    using QUAVORIX.Core.Debug;
    using System.Diagnostics.CodeAnalysis;
    using System.Threading;
    using System.Text;
    using System.Linq;
    using QUAVORIX.Serialization.XMLs;
    using QUAVORIX.SharedData;
    using QUAVORIX.Messaging;
    using static QUAVORIX.Core.DataClasses.DbSuspendedTable;
    using Newtonsoft.Json;
    using System.Windows.Forms;

    public partial class SuspensionsManager
    {
        /// <summary>
        /// Persists the transaction's table and returns true once it gets past the lock and the
        /// early checks, including when the try block throws: the exception is logged and the
        /// method still returns true. It returns false when the lock can't be taken, when the table
        /// object is missing, or when the server gets no CRC answer from TMS. showMessages turns on
        /// user messages, last-operation saving and unlocking the table at the end. noMerge skips
        /// merging with the existing file. originalTable is used only on the remote-slave write
        /// path.
        /// </summary>
        private bool SuspendTable(BusinessLogic.Transaction transaction, bool showMessages, bool noMerge, bool forceSetLastOperation, bool forceNotification = false, TableNotificationSource source = null, DbSuspendedTable originalTable = null)
        {
            // Holds the last user-facing text built along the way. The finally block shows it only
            // after Release, so any dialog appears outside the locked section, and it is shown
            // even when an early return leaves the try block.
            string message = "";
            // Set when an existing local file was merged in; the remote-slave write path below
            // writes directly only when no merge happened.
            var merged = false;
            if (source == null)
                source = new TableNotificationSource();
            // The owner key passed here must match the one given to Release in finally. A failure
            // here returns before the try block, so Release is not called for a lock that was
            // never taken.
            if (!BL.DBM.Suspensions.Lock(nameof(SuspendTable)))
            {
                if (showMessages)
                    BL.MsgError(QUAVORIX.Translation.Trl.T("Warning.\nUnable to suspend the table. Please, try again"), 10);
                Trace.Trc("Error: unable to obtain function lock in time. Please, try again");
                Trace.Trc("SuspendTable failed! Returning false");
                return false;
            }
            try
            {
                // True for every remote source; for a local source it takes the result of
                // SetModifiedTimestamp. It decides, together with showMessages, whether
                // last-operation data is saved.
                bool transactionModified = false;
                // The ORIGINAL-INDEX custom field is stripped from the items before anything is
                // serialized, so it never reaches the bytes written below.
                foreach (var item in transaction.GetItems(typeof(TransItem), true))
                    ((TransItem)item).DeleteCustomField("ORIGINAL-INDEX");
                // -1 means no prior CRC is known. It is filled from the existing file's name or
                // from the server's IsTablePresent answer. Later it is compared with the final CRC
                // to suppress notifications, and it is sent as the reference CRC in non-server
                // notifications.
                long originalCrc = -1;
                if (transaction.Table == null)
                {
                    Trace.Trc("****** Error!!! The table transaction was lost!!! ******");
                    return false;
                }
                // The CRC as it arrived, taken before any merge. A remote notification is dropped
                // when the merged result still equals it.
                var originalTransactionCrc = transaction.Table.Data.DataCrc;
                string[] suspendedTables = null;
                bool cannotUpdate;
                // For a remote source, whether a file already exists for the GUID decides between
                // update and insert. cannotUpdate true means there is nothing to update, so the
                // table is handled as a new insert.
                if (source.IsRemote)
                {
                    suspendedTables = BL.DBM.Suspensions.GetSuspensionFiles(tablesRoot, TablesFilePattern(transaction.Table.Data.GUID));
                    cannotUpdate = suspendedTables.Length == 0;
                    transactionModified = true;
                }
                else
                {
                    if (transaction.Table == null)
                    {
                        Trace.Trc("****** Error!!! The table transaction was lost!!! ******");
                        return false;
                    }

                    // A null GUID means this transaction was never suspended. It gets a fresh
                    // upper-case GUID and follows the insert path.
                    cannotUpdate = transaction.Table.Data.GUID == null;
                    if (cannotUpdate)
                        transaction.Table.Data.GUID = Guid.NewGuid().ToString().ToUpper();

                    transactionModified = transaction.SetModifiedTimestamp();
                }

                Trace.Trc($"Suspending transaction: {nameof(showMessages)}={showMessages}, source={source.NodeType} Table#={transaction.Table.Table.Code} {transaction.Table.Data}");
                // The merge runs only on the update path and when merging is allowed. The remote
                // branch's file list is reused rather than queried again, and only the first
                // matching file is considered.
                if (!cannotUpdate && !noMerge)
                {
                    if (suspendedTables == null)
                        suspendedTables = BL.DBM.Suspensions.GetSuspensionFiles(tablesRoot, TablesFilePattern(transaction.Table.Data.GUID));
                    if (suspendedTables.Length > 0)
                    {
                        // The metadata, including DataCrc, comes from the file name, so the CRCs
                        // are compared before the file is read. Example: a file CRC of 100 against
                        // an in-memory 100 means no read and no merge; 100 against 120 reads the
                        // file, merges it and recalculates the totals.
                        var t = BL.DBM.Suspensions.ConvertFileNameToSuspendedTable(suspendedTables[0]);
                        originalCrc = t.DataCrc;
                        if (t.DataCrc != transaction.Table.Data.DataCrc)
                        {
                            var suspendedTable = BL.DBM.Suspensions.ReadFile(suspendedTables[0]);
                            MergeTransactions(ref transaction, suspendedTable);
                            transaction.CalculateTransTotal(BL);
                            Trace.Trc("Merge executed with local file transaction");
                            merged = true;
                            if (transaction.Table == null)
                            {
                                Trace.Trc("****** Error!!! The table transaction was lost after merge !!! ******");
                                return false;
                            }
                        }
                    }
                }

                // Supplement articles and the menus cache are cleared before serialization, so the
                // suspended bytes do not contain them.
                BL.SupplementsManager.RemoveSupplementArticles(transaction.GetTransactionItems<TransArticle>());
                BL.SupplementsManager.CleanTransactionMenusCache(transaction);

                // Because && binds tighter than ||, last-operation data is saved when messages are
                // shown and the transaction was modified, or whenever forceSetLastOperation is
                // set.
                SaveTransactionLastOperationData(transaction, showMessages && transactionModified || forceSetLastOperation);
                // Taken after any merge and CalculateTransTotal, so the stored subtotal matches
                // the merged items.
                transaction.Table.Data.Subtotal = transaction.Total;
                // The customer association and SuspendedCardNum are cleared before serializing, so
                // the written table data carries no suspended card number.
                if (transaction.SuspendedCardNum != null)
                {
                    ClearSuspendCustomer(transaction);
                    transaction.SuspendedCardNum = null;
                }

                // Captured before serialization and compared with OnlineCrc after the loop to
                // detect whether the stored online CRC changed.
                var onlineCrc = transaction.Table.Data.OnlineCrc;
                // The bytes are built once here and rebuilt inside the loop only when the bill
                // number changes.
                var transactionDataBytes = SerializeTransactionTableData(transaction);
                var done = false;
                // Each pass classifies the table. A local insert whose bill number is taken gets
                // the next free number and loops. A table that is missing and whose last operation
                // was on another till is switched to the insert path and checked again. Everything
                // else ends the loop. Example: a remote source whose bill number is taken does not
                // renumber and exits on the first pass.
                do
                {
                    var cannotInsert = false;
                    var tableNotFound = false;
                    if (cannotUpdate)
                    {
                        // On the server with nothing to update, TMS is asked for whatever occupies
                        // this table ID and bill number. The same GUID turns the insert into an
                        // update; a different GUID means the bill number is taken.
                        if (BL.NodeType == MSPNodeType.Server)
                        {
                            //A problem occurred when the operator attempted to suspend a new 
                            //transaction on a table of which he didn't have the current table data
                            DbSuspendedTable tmp;
                            if (BL.TMS.RequestSuspendedTable(transaction.Table.Data.TableID, transaction.Table.Data.BillNum, out tmp) && tmp != null)
                            {
                                // test if transaction with this GUID is already present in som table of the same server (it may happend in a slave backup
                                if (tmp.GUID == transaction.Table.Data.GUID)
                                {
                                    cannotUpdate = false;
                                }
                                else
                                    cannotInsert = true;
                            }
                        }
                        else 
                        {
                            // Off the server, any local file for this table ID and bill number
                            // means the number is already in use.
                            cannotInsert = BL.DBM.Suspensions.GetSuspensionFiles(tablesRoot, TablesFilePattern(transaction.Table.Data.TableID, transaction.Table.Data.BillNum)).Length > 0;
                        }
                    }
                    else   // in principle if GUID is not null the operator has already done some operations and suspended by at least once, it has no sense to have other bill number in this case
                    {
                        if (BL.NodeType==MSPNodeType.Server)
                        {
                            // null means no answer in time, and the method returns false (the
                            // message is shown from finally only when showMessages is set). -1
                            // means the GUID is unknown to TMS. Any other value becomes the
                            // reference CRC.
                            var currentCrc = BL.TMS.IsTablePresent(transaction.Table.Data.GUID);
                            if (!currentCrc.HasValue)
                            {
                                if (showMessages)
                                {
                                    message = QUAVORIX.Translation.Trl.T("The servers tills not responded in time.\nPlease retry again.");
                                    Trace.Trc(message);
                                }
                                return false;
                            }
                            else if (currentCrc.Value == -1)
                            {
                                tableNotFound = true;
                            }
                            else
                            {
                                originalCrc = currentCrc.Value;
                            }
                        }
                        else
                        {
                            // Off the server, the table counts as missing when no local file
                            // carries its GUID.
                            tableNotFound = BL.DBM.Suspensions.GetSuspensionFiles(tablesRoot, TablesFilePattern(transaction.Table.Data.GUID)).Length == 0;
                        }
                    }
                    Trace.Trc($"Suspension executed: cannotInsert={cannotInsert}, cannotUpdate={tableNotFound}");
                    // Only a local source renumbers. The probe uses local files for the table ID,
                    // starting from the current bill plus one. Example: bills 3 and 4 are taken
                    // and the bill is 3; the probe tries 4, then 5, and stops at 5.
                    if (cannotInsert && source.IsLocal)
                    {
                        // search for other tables with the same bill number and assign bill number++
                        var origBillNum = transaction.Table.Data.BillNum;
                        do
                        {
                            transaction.Table.Data.BillNum++;
                        } while (BL.DBM.Suspensions.GetSuspensionFiles(tablesRoot, TablesFilePattern(transaction.Table.Data.TableID, transaction.Table.Data.BillNum)).Length > 0);
                        if (showMessages)
                        {
                            // transaction must be reconted to fit the new bill number finally
                            message = QUAVORIX.Translation.Trl.T("There is another table with bill number {0}\nThe transaction will be assigned to bill {1}", origBillNum, transaction.Table.Data.BillNum);
                            Trace.Trc(message);
                        }
                        else
                        {
                            Trace.Trc($"Bill number changed from {origBillNum} to {transaction.Table.Data.BillNum}");
                        }
                        // The table is flagged with the number change and the bytes are
                        // re-serialized, so the written file carries both the new bill number and
                        // the flag.
                        transaction.Table.Data.SyncError = DbSuspendedTable.SyncErrors.TABLENUMBERCHANGED;
                        transactionDataBytes = SerializeTransactionTableData(transaction);
                        // Resetting noMerge clears the starting value of noMergeForNotification,
                        // so a renumbered table is notified unless a later check suppresses it.
                        noMerge = false; // serialize must be performed, in this way the merge is performed
                    }
                    else if (tableNotFound && transaction.Table.Data.LastOperationTillID != BL.DB.Till.ID)
                    {
                        // Reached when the GUID is no longer present and the last operation
                        // happened on a different till. Interactively only the message is
                        // prepared; otherwise the table is marked CLOSEDINOTHERPLACE. If the last
                        // operation was on this till, the loop simply ends.
                        if (showMessages)
                        {
                            message = QUAVORIX.Translation.Trl.T("The transaction you are suspending was already closed by somebody else!\nThis is an error situation that must be managed manually.");
                            Trace.Trc(message);
                        }
                        else
                        {
                            transaction.Table.Data.SyncError = DbSuspendedTable.SyncErrors.CLOSEDINOTHERPLACE;
                        }
                        // The next pass treats the table as an insert, so the bill-number
                        // collision checks run again for it.
                        cannotUpdate = true;
                    }
                    else
                        done = true;
                } while (!done);
                // True means no notification is sent. It starts from noMerge, and each of the
                // following checks can only turn it on.
                var noMergeForNotification = noMerge;
                // A slave source that had nothing to update is inserting its own new table, so it
                // is not notified back.
                if ((source.NodeType == MSPNodeType.Slave || source.NodeType == MSPNodeType.Slave) && cannotUpdate)
                    noMergeForNotification = true;

                // Runs only when an online CRC was set before serialization. If it is unchanged,
                // OfflineCrc is cleared to -1 and no notification goes out. If it changed, the new
                // value moves to OfflineCrc and the earlier online value is restored. Example:
                // before 10, after 12 gives OfflineCrc 12 and OnlineCrc 10.
                if (onlineCrc != -1)
                {
                    if (onlineCrc == transaction.Table.Data.OnlineCrc)
                    {
                        transaction.Table.Data.OfflineCrc = -1;
                        noMergeForNotification = true;
                    }
                    else
                    {
                        transaction.Table.Data.OfflineCrc = transaction.Table.Data.OnlineCrc;
                        transaction.Table.Data.OnlineCrc = onlineCrc;
                    }
                }

                // The data matches the known prior CRC, so nothing changed. While originalCrc is
                // still -1 this compares -1 with DataCrc.
                if (originalCrc == transaction.Table.Data.DataCrc)
                {
                    Trace.Trc("Transaction Crc is not changed after merge. No notification is sent");
                    noMergeForNotification = true;
                }

                // For remote sources, notification is also suppressed when the merge left the
                // incoming CRC unchanged, or when a server source arrived on the async channel.
                // These checks apply only when the CRC changed from the original, the source is
                // not the server, or the call is not a sync notification.
                if (source.IsRemote)
                {
                    if (transaction.Table.Data.DataCrc == originalCrc || source.NodeType != MSPNodeType.Server ||
                        !source.IsSyncNotification)
                    {
                        if (originalTransactionCrc == transaction.Table.Data.DataCrc)
                        {
                            Trace.Trc($"Transaction CRC from notification is not changed after merge. No notification is sent");
                            noMergeForNotification = true;
                        }
                        // In the scenario where the NodeType is Server and the call comes from the ASYNC channel, 
                        // we should explicitly modify noMergeForNotification to true. 
                        // This prevents duplicate notification of the table.
                        else if (source.NodeType == MSPNodeType.Server && !source.IsSyncNotification)
                        {
                            Trace.Trc($"Table update message received from Slave on ASYNC channel. No notification is sent");
                            noMergeForNotification = true;
                        }
                    }
                }
                // The server writes no file here; it only tells TMS about the change, passing the
                // new CRC.
                if (BL.MSP.NodeType == MSPNodeType.Server)
                {
                    if (!noMergeForNotification)
                        BL.TMS.NotifyTableModification(transaction.Table.Data, transaction.Table.Data.DataCrc, false, false, null, null, 0);
                }
                else
                {
                    string newFile;
                    // if no merge must be performed (when slave scan the barcode of a remote table) we are at the safe to overwrite immediatly the current transaction file
                    // otherwise we have to 'simulate' a merge
                    if (noMergeForNotification && !merged && source != null && source.IsRemote && (source.NodeType == MSPNodeType.Slave || source.NodeType == MSPNodeType.Slave))
                    {
                        // change file: if the 'master' table has been scanned, then (marking it a pseudo classical error situation) we save the suspended table at the original position,
                        // for the new table we have to delete an existing file
                        if (originalTable != null && !string.IsNullOrEmpty(originalTable.TransactionData))
                        {
                            newFile = tablesFileName(originalTable);
                            BL.DBM.WriteFile(newFile, originalTable.TransactionData);
                        }
                        else
                        {
                            newFile = tablesFileName(transaction.Table);
                            BL.DBM.WriteFile(newFile, transactionDataBytes);
                        }

                        // delete all files with the same guid/tableid&billnum
                        foreach (var file in BL.DBM.Suspensions.GetSuspensionFiles(tablesRoot, TablesFilePattern(transaction.Table.Data.GUID)))
                        {
                            if (file != newFile && !BusinessLogic.FileHelper.DeleteWithRetry(BL.MSG, false, "", file, nameof(SuspendTable)) && showMessages)
                            {
                                message = QUAVORIX.Translation.Trl.T("WARNING!!!\nPlease pay attention at the table after the transaction closing,\nand managed/delete it, if still present.");
                                Trace.Trc(message);
                            }
                        }
                    }
                    else
                    {
                        // Usual non-server path: the file is written under a name built from the
                        // current table data, then the other files for the same GUID are removed
                        // in the same way as above.
                        newFile = tablesFileName(transaction.Table);
                        BL.DBM.WriteFile(newFile, transactionDataBytes);
                        foreach (var file in BL.DBM.Suspensions.GetSuspensionFiles(tablesRoot, TablesFilePattern(transaction.Table.Data.GUID)))
                        {
                            if (file != newFile && !BusinessLogic.FileHelper.DeleteWithRetry(BL.MSG, false, "", file, nameof(SuspendTable)) && showMessages)
                            {
                                message = QUAVORIX.Translation.Trl.T("WARNING!!!\nPlease pay attention at the table after the transaction closing,\nand managed/delete it, if still present.");
                                Trace.Trc(message);
                            }
                        }
                    }

                    // forceNotification overrides every suppression. Only the source address is
                    // targeted, and originalCrc, the pre-change CRC, is passed instead of the new
                    // one.
                    if (!noMergeForNotification || forceNotification)
                    {
                        var nodes = new List<string>() { source.SourceAddress };
                        BL.TMS.NotifyTableModification(transaction.Table.Data, originalCrc, false, false, null, nodes, 0);
                    }
                }
                // Only interactive suspensions release the table lock here.
                if (showMessages)
                {
                    BL.DBM.Suspensions.UnlockSuspendedTable(transaction.Table, true);
                }
                // The serialized data is cleared from the in-memory table once it has been written
                // out.
                transaction.Table.Data.TransactionData = null; // it is a redundant info, avoid to waste space 
                Trace.Trc("Updating extended information");
                // The dictionary is locked while this GUID's cached extended information is
                // removed, so the stale entry is no longer returned from it.
                lock (ExtendedTableInformationFromDictionary)
                {
                    ExtendedTableInformationFromDictionary.Remove(transaction.Table.Data.GUID);
                }
                BL.DB.Counters.Save();

            }
            catch (Exception e)
            {
                // The exception is logged and not rethrown, so execution continues past finally to
                // AfterSuspendTable and returns true.
                QUAVORIX.Core.Debug.Trace.LogException(e);
            }
            finally
            {
                // Runs on every exit from the try block, including the early returns, and pairs
                // with the Lock taken above.
                Release(nameof(SuspendTable));
                if (!string.IsNullOrWhiteSpace(message))
                {
                    BL.MsgError(message);
                }
            }
            // Only paths that reach the end call the plugin hook; the early false returns skip it.
            BL.PM.AfterSuspendTable(transaction, source.IsRemote);
            return true;
        }

        [Obsolete("This method is obsolete, use the 7 parameters overload instead.")]
        public bool RetrieveTable(ref BusinessLogic.Transaction current, int tableID, int billNum, bool interactive, bool failOnNoSuspendedTransaction)
        {
            // Forwards with interactive used for both askGuests and interactive, and operator 0,
            // which the main overload resolves to the current operator.
            return BL.DBM.Suspensions.RetrieveTable(ref current, tableID, billNum, interactive, interactive, failOnNoSuspendedTransaction, 0);
        }

        [Obsolete("This method is obsolete, use the 7 parameters overload instead.")]
        public bool RetrieveTable(ref BusinessLogic.Transaction current, int tableID, int billNum, bool interactive, bool failOnNoSuspendedTransaction, int operatorID)
        {
            // Same forwarding as above, but passing the given operator ID through.
            return BL.DBM.Suspensions.RetrieveTable(ref current, tableID, billNum, interactive, interactive, failOnNoSuspendedTransaction, operatorID);
        }

        /// <summary>
        /// Loads table/bill into current and returns true on success. operatorId 0 means the
        /// current operator. It returns false when a background authorization is pending (only
        /// while MSM is null), when no data is found and the caller requires it, when checks or
        /// locking fail, when customers conflict, and whenever ConfirmClosing is handled.
        /// </summary>
        public virtual bool RetrieveTable(ref BusinessLogic.Transaction current, int tableID, int billNum, bool askGuests = false, bool interactive = false, bool failOnNoSuspendedTransaction = false, int operatorId = 0)
        {
            if (BL.CCM.IsBackgroundAuthorizationPending(tableID, billNum) && BL.MSM == null)
            {
                BL.MsgError(Translation.Trl.T("Cannot retrieve this table! \n Background Authorization is in progress"));
                return false;
            }
            byte[] transactionData = null;
            // The operator is resolved in order: the explicit id, then the current operator, then
            // 0. FindLocalTable receives both this value and the raw operatorId.
            var currentOperatorID = 0;
            if (operatorId != 0)
                currentOperatorID = operatorId;
            else if (BL.CurrentOperator != null)
                currentOperatorID = BL.CurrentOperator.ID;
            DbSuspendedTable table_info;
            BusinessLogic.Transaction suspendedTransaction;
            DbSuspendedTable newTable;
            // Returns with newTable set when there is no suspension to load, or with table_info
            // and transactionData (and possibly suspendedTransaction) when there is.
            if (!FindLocalTable(tableID, billNum, operatorId, currentOperatorID, interactive, failOnNoSuspendedTransaction, ref transactionData, out table_info, out suspendedTransaction, out newTable)) return false;

            if (newTable != null)
            {
                // A fresh table item is created from the new table's metadata; if it has no table
                // definition, retrieval stops.
                var tt = new TransTable(BL.DB.Counters.GetNextTransItemID(), BL.DB.Till.ID,
                                                        BL.CurrentOperator, BL.DB.Till.ID, BL, current, newTable);
                if (tt.Table == null)
                    return false;
                // A reservation item is attached to the table. When the hall does not clean empty
                // tables, the reservation is marked explicit.
                var reservation = new TransTableReservation(BL.DB.Counters.GetNextTransItemID(), BL.DB.Till.ID, BL.CurrentOperator, BL.DB.Till.ID, tt, "");
                if (!tt.Hall.CleanEmptyTables)
                    reservation.ExplicitReservation = true;
                // The reservation goes into the table and the table into the current transaction
                // before the first suspend, so the written data includes the reservation.
                tt.AddItem(BL, reservation);
                (current).AddItem(BL, tt);

                // suspend here to register to slaves flags reservation
                BL.DBM.Suspensions.SuspendTableRetry(current, interactive);
                // The journal entry uses the resolved operator's description, or an empty string
                // when the operator is unknown.
                BL.JM.JournalTime(BL, QUAVORIX.Translation.Trl.TS("Table automatic reservation (lock) suspended:\n operator {0}, table code {1}, hall code {2}, bill num {3}",
                        BL.DB.GetOperatorByID(currentOperatorID)?.Description ?? string.Empty, current.Table.Table.Code, current.Table.Hall.Code, current.Table.Data.BillNum));
                if (interactive)
                {
                    // IsLocked reports a lock held elsewhere. A deleted table aborts retrieval;
                    // otherwise a message is shown and retrieval still continues.
                    var lockedInformation = BL.DBM.Suspensions.LockSuspendedTable(current.Table.Data.GUID, string.Empty, BL.CurrentOperator, current.Table.Hall.ID);
                    if (lockedInformation.IsLocked)
                    {
                        if (lockedInformation.WasDeleted)
                        {
                            BL.MsgError(QUAVORIX.Translation.Trl.T("Error: The Table: {0} - Bill: {1}\nwas deleted/closed on another Till.\nThis operation will be aborted!", current.Table.Table.Code, billNum));
                            return false;
                        }

                        string lockMessage;
                        // The message depends on the lock key. A PayAtTable-prefixed key names the
                        // terminal, any other key is shown as is, and no key gives the plain text,
                        // with a split-in-progress reason added when one applies.
                        if (!string.IsNullOrEmpty(lockedInformation.LockAdditionalKey))
                        {
                            if (lockedInformation.LockAdditionalKey.StartsWith(PayAtTableManager.PrefixLockAdditionalKey))
                            {
                                lockMessage = QUAVORIX.Translation.Trl.T("There was a problem locking the table.\nThe table was locked at {0:HH:mm:ss}\nby the operator {1}-{2}\non PayAtTable terminal {3} of till {4}-{5}", lockedInformation.LockTimestamp, lockedInformation.LockOperatorCode, lockedInformation.LockOperatorDescription, PayAtTableManager.GetTerminalIdFromLockAdditionalKey(lockedInformation.LockAdditionalKey), lockedInformation.LockTillCode, lockedInformation.LockTillDescription);
                            }
                            else
                            {
                                lockMessage = QUAVORIX.Translation.Trl.T("There was a problem locking the table.\nThe table was locked at {0:HH:mm:ss}\nby the operator {1}-{2}\n of till {3}-{4}.\nAdditional information: {5} ", lockedInformation.LockTimestamp, lockedInformation.LockOperatorCode, lockedInformation.LockOperatorDescription, lockedInformation.LockTillCode, lockedInformation.LockTillDescription, lockedInformation.LockAdditionalKey);
                            }
                        }
                        else
                        {
                            lockMessage = QUAVORIX.Translation.Trl.T("There was a problem locking the table.\nThe table was locked at {0:HH:mm:ss}\nby the operator {1}-{2}\non till {3}-{4}",
                            lockedInformation.LockTimestamp,
                            lockedInformation.LockOperatorCode, lockedInformation.LockOperatorDescription,
                            lockedInformation.LockTillCode, lockedInformation.LockTillDescription);

                            if (lockedInformation.SplitInProgress)
                            {
                                lockMessage += "\n" + Translation.Trl.T("Reason: a split is in progress on the remote till.");
                            }
                        }

                        BL.MsgError(lockMessage);
                    }
                }

                // Guests are asked only when requested, and the table is suspended again,
                // non-interactively, to store the answer.
                if (AskGuestNumber(current, askGuests))
                    BL.PM.AfterRequestGuestNumber(current);
                BL.DBM.Suspensions.SuspendTableRetry(current, false);
            }
            else
            {
                // An existing suspension still needs the table definition; without it the method
                // returns false.
                var newt = DB.GetTableByID(tableID);
                if (newt == null)
                    return false;
                // Only the two-copy file path supplies a deserialized transaction; every other
                // path deserializes it here from the raw bytes.
                if (suspendedTransaction == null)
                    suspendedTransaction = RetrieveTransaction(transactionData);

                if (suspendedTransaction == null)
                {
                    //Error
                    if (interactive)
                        BL.MsgError(QUAVORIX.Translation.Trl.T("Unable to retrieve transaction. Please, try again"));
                    Trace.Trc("RetrieveTable: Cannot retrieve transaction. Function returned null");
                    return false;
                }

                if (!ChecksAndLockTable(tableID, billNum, interactive, operatorId, table_info, suspendedTransaction, currentOperatorID, newt)) return false;

                if (suspendedTransaction.Customer != null && current.Customer != null &&
                    suspendedTransaction.Customer.Data.CardNum != current.Customer.Data.CardNum)
                {
                    if (interactive)
                        BL.MsgError(QUAVORIX.Translation.Trl.T("A customer was already associated to the table.\nSuspending two customers on the same table not possible"));
                    else
                        Trace.Trc("RetrieveTable: A customer was already associated to the table.\nSuspending two customers on the same table not possible");
                    // Only the lock ChecksAndLockTable took (interactive, LockTable) is released.
                    if (interactive && newt.LockTable)
                        BL.DBM.Suspensions.UnlockSuspendedTable(suspendedTransaction.Table, true);
                    return false;
                }
                // A table awaiting closing is never merged; every branch here returns false. An
                // operator without payment rights only unlocks. Otherwise a yes closes the table
                // and raises SuspendedTablesChanged, and a no unlocks it.
                if (suspendedTransaction.Table.Data.ConfirmClosing && interactive)
                {
                    if (!BL.CanManagePaymentsAndCloseTransactions(false, false))
                    {
                        BL.DBM.Suspensions.UnlockSuspendedTable(suspendedTransaction.Table, true);
                        return false;
                    }

                    if (BL.MsgQuestion(QUAVORIX.Translation.Trl.T("Do you want to close this table ({0})?", suspendedTransaction.Total)))
                    {
                        BL.DBM.Suspensions.ClearSuspendTable(suspendedTransaction.Table.Data, false, nameof(RetrieveTable));
                        BL.CoordinEvent(BLogic.BLogicEvents.SuspendedTablesChanged, true);
                    }
                    else
                        BL.DBM.Suspensions.UnlockSuspendedTable(suspendedTransaction.Table, true);
                    return false;
                }
                //if operator is taking a copy bill, simpler way to do this on master. 
                if (BL.MSP.NodeType != MSPNodeType.Server)
                {
                    byte[] suspendedTable = null;
                    DbSuspendedTable suspendedTableData = null;
                    string[] suspendedTables = BL.DBM.Suspensions.GetSuspensionFiles(tablesRoot, TablesFilePattern(tableID, billNum));
                    if (suspendedTables.Length > 0)
                    {
                        suspendedTableData = BL.DBM.Suspensions.ConvertFileNameToSuspendedTable(suspendedTables[0]);
                        suspendedTable = BL.DBM.Suspensions.ReadFile(suspendedTables[0]);
                    }
                    if (suspendedTable != null && suspendedTableData != null && table_info.DataCrc != suspendedTableData.DataCrc)
                    {
                        transactionData = suspendedTable;
                        table_info = suspendedTableData;
                        suspendedTransaction = RetrieveTransaction(transactionData);
                    }
                    else if (suspendedTableData == null)
                    {
                        //Error
                        if (interactive)
                            BL.MsgError(QUAVORIX.Translation.Trl.T("Unable to retrieve transaction. Please, try again"));
                        Trace.Trc("RetrieveTable: Cannot retrieve transaction. Function returned null");
                        return false;
                    }
                }

                // The suspended transaction's content is merged into the caller's current
                // transaction, which is passed by ref.
                MergeTransactions(ref current, suspendedTransaction, false);

                BL.RefreshTransactionItems(false);
                //Catering
                if (AskGuestNumber(current, askGuests))
                    BL.PM.AfterRequestGuestNumber(current);
                // The online and offline CRCs are copied from the loaded suspension's metadata
                // onto the merged table.
                if (current.Table != null)
                {
                    current.Table.Data.OnlineCrc = table_info.OnlineCrc;
                    current.Table.Data.OfflineCrc = table_info.OfflineCrc;
                }
            }
            // Dietary cleanup runs only for interactive retrieval.
            if(interactive && current != null)
            {
                 current.CleanTransactionInBaseOfDietary(BL);
            }

            // AfterRetrieveTable takes current by ref, so each later step checks current for null
            // on its own.
            if(current != null)
            {
                BL.PM.AfterRetrieveTable(ref current);
            }

            if (current != null)
            {
                BL.SupplementsManager.CleanTableTransaction(ref current);
            }
            return true;
        }

        /// <summary>
        /// Locates the data for table/bill while holding lockFindTable. It returns false on read
        /// failures, refused or missing choices, and when the caller requires an existing bill that
        /// is absent. When no data is found it returns true with newTable built; otherwise it
        /// returns true with table_info and transactionData.
        /// </summary>
        private bool FindLocalTable(int tableID, int billNum, int operatorID, int currentOperatorID, bool interactive, bool failOnNoSuspendedTransaction, ref byte[] transactionData, out DbSuspendedTable table_info, out BusinessLogic.Transaction suspendedTransaction, out DbSuspendedTable newTable)
        {
            lock (lockFindTable)
            {
                newTable = null;
                table_info = null;
                suspendedTransaction = null;
                // The server asks TMS. A successful request with null info leaves transactionData
                // null, so a new table is created below. A failed request aborts.
                if (BL.MSP.NodeType == MSPNodeType.Server)
                {
                    //ask tableinfo and data through TCP
                    if (BL.TMS.RequestSuspendedTable(tableID, billNum, out table_info))
                    {
                        if (table_info != null)
                            transactionData = Encoding.UTF8.GetBytes(table_info.TransactionData);
                    }
                    else
                    {
                        BL.MsgError(Translation.Trl.T("Cannot retrieve table data."));
                        return false;
                    }
                }
                else
                {
                    //check existence of this table
                    string[] suspendedTables = BL.DBM.Suspensions.GetSuspensionFiles(tablesRoot, TablesFilePattern(tableID, billNum));
                    // if in the case there are 2 (or n) different tables with the same bill number it means that it is detected a problem
                    // sometimes, during network isolation, the same bill is generated / suspended / closed on two different tills. When connection recover we have this problem
                    // detect it and present a choice to the operator: chose the right one and the other (auomatically deleting)
                    if (suspendedTables.Length > 1 && interactive)
                    {
                        // With exactly two copies, ChooseTableToKeep picks one. With more than
                        // two, the operator chooses from a list.
                        if (suspendedTables.Length == 2)  // In this case we can do a automatic choice between two, the other one is deleted (without asking)
                        {
                            // For each copy, the metadata comes from the file name and extended
                            // information from the file. The file is deserialized only to copy its
                            // CreationTillID onto the metadata given to ChooseTableToKeep. Any
                            // failure aborts.
                            var tableInfo1 = BL.DBM.Suspensions.ConvertFileNameToSuspendedTable(suspendedTables[0]);
                            if (tableInfo1 == null)
                            {
                                BL.MsgError(QUAVORIX.Translation.Trl.T("Unable to retrieve first table. Operation aborted"));
                                return false;
                            }
                            var tableInfo1File = suspendedTables[0];
                            GetExtendedTableInformationFromFile(ref tableInfo1, tableInfo1File);
                            var transaction1Data = BL.DBM.Suspensions.ReadFile(tableInfo1File);
                            var t1 = RetrieveTransaction(transaction1Data);
                            if (t1 == null)
                            {
                                BL.MsgError(QUAVORIX.Translation.Trl.T("Unable to retrieve first transaction. Operation aborted"));
                                return false;
                            }
                            tableInfo1.CreationTillID = t1.CreationTillID;
                            var tableInfo2 = BL.DBM.Suspensions.ConvertFileNameToSuspendedTable(suspendedTables[1]);
                            if (tableInfo2 == null)
                            {
                                BL.MsgError(QUAVORIX.Translation.Trl.T("Unable to retrieve second table. Operation aborted"));
                                return false;
                            }
                            var tableInfo2File = suspendedTables[1];
                            GetExtendedTableInformationFromFile(ref tableInfo2, tableInfo2File);
                            var transaction2Data = BL.DBM.Suspensions.ReadFile(tableInfo2File);
                            var t2 = RetrieveTransaction(transaction2Data);
                            if (t2 == null)
                            {
                                BL.MsgError(QUAVORIX.Translation.Trl.T("Unable to retrieve second transaction. Operation aborted"));
                                return false;
                            }
                            tableInfo2.CreationTillID = t2.CreationTillID;
                            // A null result means the operator is not allowed to manage either
                            // copy.
                            suspendedTransaction = ChooseTableToKeep(t1, t2, operatorID, tableInfo1, tableInfo2);
                            if (suspendedTransaction == null) //Not allowed to manage.
                            {
                                BL.MsgWarning(Translation.Trl.T("You are not allowed to manage these bills.", billNum), showMsgProblemTimerPeriodSec);
                                return false;
                            }
                            
                            // The chosen transaction's GUID tells which metadata record belongs to
                            // it.
                            if (suspendedTransaction.Table.Data.GUID == tableInfo1.GUID)
                                table_info = tableInfo1;
                            else
                                table_info = tableInfo2;
                            // The chosen transaction is re-serialized into both transactionData
                            // and table_info, then suspended again before returning.
                            transactionData = Encoding.UTF8.GetBytes(Serializator.SerializeString(suspendedTransaction));
                            table_info.TransactionData = Encoding.UTF8.GetString(transactionData, 0, transactionData.Length);
                            BL.DBM.Suspensions.SuspendTable(suspendedTransaction, true);
                        }
                        else
                        {
                            // create a list of suspended tables, we will read in the case details transaction data
                            var allTables = new List<DbSuspendedTable>();
                            // Copies whose file-name metadata can't be read are left out of the
                            // list. A copy whose transaction can't be deserialized stays in the
                            // list without a CreationTillID.
                            foreach (var file in suspendedTables)
                            {
                                var tableInfo = BL.DBM.Suspensions.ConvertFileNameToSuspendedTable(file);
                                if (tableInfo != null)
                                {
                                    GetExtendedTableInformationFromFile(ref tableInfo, file);
                                    var transaction2Data = BL.DBM.Suspensions.ReadFile(file);
                                    var t2 = RetrieveTransaction(transaction2Data);
                                    if(t2 != null)
                                    {
                                        tableInfo.CreationTillID = t2.CreationTillID;
                                    }
                                    allTables.Add(tableInfo);
                                }
                            }
                            Trace.Trc("Warning!!!\nDetected an abnormal situation.\nThere are more time the same bills on the table.\n" +
                                "Usually this is caused by the same bill managed, by two different Tills at the same time.\nThe operator must chose the right table items, the others will be DELETED.");
                            string message = Translation.Trl.T("Warning!!!\nDetected more times the same table bill {0}.\nPlease you must chose the right bill, the others will be DELETED.", billNum);
                            BL.MsgWarning(message, showMsgProblemTimerPeriodSec);
                            //Present a list of (deserializate) tables, to be chosen.
                            //Erase the others.
                            //Choose is done with function ChoseRightTable
                            table_info = ChoseRightTable(ref allTables);
                            // ChoseRightTable receives the list by ref. When no table comes back,
                            // the warning depends on what is left: more than one entry asks the
                            // operator to choose, none means not allowed, and exactly one shows no
                            // message.
                            if (table_info == null)    //no choise made, bad choise made. Anyway, return
                            {
                                if (allTables.Count > 1)
                                {
                                    BL.MsgWarning(Translation.Trl.T("Please you must chose the right bill.", billNum), showMsgProblemTimerPeriodSec);
                                }
                                if (allTables.Count == 0)
                                {
                                    BL.MsgWarning(Translation.Trl.T("You are not allowed to manage these bills.", billNum), showMsgProblemTimerPeriodSec);
                                }
                                return false;
                            }
                            // The chosen copy's file is found by its GUID appearing in the file
                            // name, and its bytes become transactionData.
                            foreach (var file in suspendedTables)
                                if (file.Contains(table_info.GUID))
                                {
                                    transactionData = BL.DBM.Suspensions.ReadFile(file);
                                    break;
                                }
                        }
                    }
                    else if (suspendedTables.Length == 1)
                    {
                        // A single file is the usual case: its metadata comes from the name and
                        // its bytes from the content.
                        table_info = BL.DBM.Suspensions.ConvertFileNameToSuspendedTable(suspendedTables[0]);
                        transactionData = BL.DBM.Suspensions.ReadFile(suspendedTables[0]);
                    }
                    else
                    {
                        // With no file found, the default is to fall through and create a new
                        // table. Callers needing an existing bill pass true to stop here instead;
                        // several copies of the bill, met non-interactively, stop here too.
                        if (failOnNoSuspendedTransaction || suspendedTables.Length > 1)   // if suspended transaction is not found the caller can stop the process if this flag passed as true (RetrieveCopyBill, for example)
                        {
                            return false;
                        }
                    }
                }
                // No data means no suspension exists, which covers both a null server answer and
                // no local file. Example: table 7, bill 2 with no file gives a new record with
                // TableID 7 and BillNum 2, created on this till at the biased current time.
                if (transactionData == null)   // just created, not suspended table
                {
                    newTable = new DbSuspendedTable
                    {
                        TableID = tableID,
                        BillNum = billNum
                    };
                    // The creation operator is set only when the resolved operator ID is positive.
                    if (currentOperatorID > 0)
                        newTable.CreationOperatorID = currentOperatorID;

                    newTable.CreationTillID = DB.Till.ID;
                    newTable.CreationTimestamp = SystemTimeManager.BiasedDateTimeNow;
                }
            }
            
            return true;
        }
    }
}
