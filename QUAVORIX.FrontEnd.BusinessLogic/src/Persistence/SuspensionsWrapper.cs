/*
 * Keeps suspended transactions as documents in a persistence store instead of local files, and
 * keeps the open transaction in step with changes that other tills make to the same documents. A
 * single shared instance is created under a spin lock; its constructor subscribes to the store's
 * change events when the store supports them. Each change, whether it arrives alone or in a batch,
 * is turned into a table document and checked against the current transaction, which may then be
 * aborted, merged with the document or given the document's revision. Table suspend and retrieve
 * calls serialize the transaction into a document, save it, and fix bill number clashes between
 * tills. Most file, lock and customer operations of the base manager are overridden to do nothing
 * or to return fixed values.
 */
using System;
using QUAVORIX.Translation;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Persist.Base.Interfaces;
using QUAVORIX.Persist.Base.Extensions;
using System.Collections.Concurrent;
using QUAVORIX.FrontEnd.LocalDatabase;

namespace QUAVORIX.FrontEnd.BusinessLogic.Persistence
{
    public partial class SuspensionsWrapper : QUAVORIX.FrontEnd.LocalDatabase.SuspensionsManager
    {
        /// <summary>
        /// Persistence manager given to the factory; its Persist object serves the suspend, resume
        /// and delete calls here and, when observable, is the source of change events.
        /// </summary>
        public IPersistenceManager Persistence { get; private set; }
        internal BLogic _bl;
        internal SuspensionsManager OriginalSuspensionsManager { get; private set; }
        internal LocalDB _db;
        /// <summary>
        /// Shared instance returned by Instance; it is created once and kept for the process
        /// lifetime.
        /// </summary>
        private static SuspensionsWrapper _instance = null;
        /// <summary>
        /// SpinLock is a struct, so this field must stay non-readonly: Enter and Exit then act on
        /// the field itself and not on a copy.
        /// </summary>
        private static SpinLock _instanceLock = new SpinLock();

        /// <summary>
        /// Created on first access; GetSuspendedTables clears and refills it each time it succeeds.
        /// </summary>
        public override List<TableJoin> JoinedTablesList => _joinedTablesList ?? (_joinedTablesList = new List<TableJoin>());
        private List<TableJoin> _joinedTablesList = null;

        /// <summary>
        /// Only the first call uses its arguments to build the instance; every later call returns
        /// that instance and ignores the arguments it gets.
        /// </summary>
        public static SuspensionsWrapper Instance(BLogic bl, IPersistenceManager persistence, SuspensionsManager sm)
        {
            var lockTaken = false;
            try
            {
                // Enter sets lockTaken only once the lock is held, so the finally block releases
                // it only when it was actually acquired.
                _instanceLock.Enter(ref lockTaken);
                return _instance ?? (_instance = new SuspensionsWrapper(bl, persistence, sm));
            }
            finally
            {
                if (lockTaken)
                    _instanceLock.Exit();
            }
        }

        /// <summary>
        /// Wraps the given suspensions manager and follows the table changes the persistence
        /// reports.
        /// </summary>
        private SuspensionsWrapper(BLogic bl, IPersistenceManager persistence, SuspensionsManager sm) : base(bl)
        {
            _bl = bl;
            _db = bl.DB;
            Persistence = persistence;
            OriginalSuspensionsManager = sm;
            // Change events are wired only when Persist implements IPersistenceObservable; without
            // it no changes from other tills reach CheckModifiedCurrentTransaction.
            if (persistence?.Persist is IPersistenceObservable observable)
            {
                observable.OnChanges += TableChanges_SomethingHappened;
                observable.OnMultiChanges += TableChanges_TooMuchHappended;
            }
        }

        /// <summary>
        /// Batch handler: every document from the feed is checked first, and the
        /// synchronization-end and tables-changed events are then raised once for the whole batch.
        /// </summary>
        private void TableChanges_TooMuchHappended(object sender, EventArgs e)
        {
            ((IFeedOperations)Persistence.Persist).GetFeedToDocuments(e, out var documents);

            foreach (var document in documents)
                CheckModifiedCurrentTransaction(document.Item1, document.Item2);

            _bl.CoordinEvent(BLogic.BLogicEvents.SuspendedTablesSynchronizationEnd, null, null);
            _bl.CoordinEvent(BLogic.BLogicEvents.SuspendedTablesChanged, false);
        }

        /// <summary>
        /// Single-change handler: unlike the batch handler, it raises the events before checking
        /// the document against the current transaction.
        /// </summary>
        private void TableChanges_SomethingHappened(object sender, EventArgs e)
        {
            ((IFeedOperations)Persistence.Persist).GetFeedToDocument(e, out var document, out var isTableDeleted);

            _bl.CoordinEvent(BLogic.BLogicEvents.SuspendedTablesSynchronizationEnd, null, null);
            _bl.CoordinEvent(BLogic.BLogicEvents.SuspendedTablesChanged, false);

            CheckModifiedCurrentTransaction(document, isTableDeleted);
        }


        /// <summary>
        /// Reconciles one changed table document with the current transaction. A revived deleted
        /// document is deleted again; changes made by this till, on another table or on another
        /// bill are ignored. Otherwise the document is handled in one of three ways: a deletion or
        /// confirmed closing aborts the transaction, a lock only updates the revision, and any
        /// other suspension is merged into the current transaction.
        /// </summary>
        private void CheckModifiedCurrentTransaction(ITableDocument document, bool deleted)
        {
            // A document that still lists deleted conflicts but did not arrive as a deletion is
            // taken as a deleted transaction that replication brought back. It is deleted again,
            // and the current transaction is aborted if it uses the same persistence guid.
            if (document != null && document.DeletedConflicts != null && document.DeletedConflicts.Length > 0)
            {
                if (!deleted)
                {
                    PersistTrace.Trc("A deleted transaction has been resumed due to a replication: the document will be deleted again. " +
                        "Guid: '" + document.Id + "', TableId: '" + document.TableId + "', BillNum: '" + document.BillNum + "', rev: " + document.Rev + "'");
                    var conflicts = _bl.PersistenceManager.Persist.GetDocumentConflicts<ITableDocument>(document.Id);
                    if (conflicts != null && conflicts.Conflicts?.Count > 0)
                        _bl.PersistenceManager.Persist.DeleteConflicts<ITableDocument>(document.Id, conflicts.Conflicts); //better to delete them
                    var deleteResponse = _bl.PersistenceManager.Persist.DeleteTransactionOnTable(document); //if a transaction was deleted but it still has conflicts, the delete will fail, so we have to delete conflicts above
                    PersistTrace.Trc("Deleted: '" + deleteResponse.Ok + "'");
                    if (_bl.CurrentTransaction != null && !string.IsNullOrEmpty(_bl.CurrentTransaction.GetPersistenceGuid()) && _bl.CurrentTransaction.GetPersistenceGuid().Equals(document.Id))
                        _bl.AbortTransaction(Trl.T("The current transaction has been previously deleted elsewhere."));
                    return;
                }
            }


            // Everything below needs an open table transaction that has persistence markers,
            // because it compares table, bill, guid and revision with the document.
            if (_bl.CurrentTransaction == null || _bl.CurrentTransaction.Table == null ||
                        document == null || !_bl.CurrentTransaction.HasPersistenceMarkers(out _, out _))
                return;

            // Changes saved by this till come back through the feed as well and are ignored.
            if (document != null && document.TillId == _bl.DB.Till.ID)
            {
                return;
            }
            if (document != null && document.TableId != _bl.CurrentTransaction.Table.Table.ID)
            {
                return;
            }
            if (document != null && document.TableId == _bl.CurrentTransaction.Table.Table.ID && document.BillNum != _bl.CurrentTransaction.Table.Data.BillNum)
            {
                return;
            }

            // These filters run for updates and for closed transactions. For a deletion while the
            // transaction is still open they are skipped, so deleting the same table and bill
            // aborts it even when the document guid differs.
            if (!deleted || _bl.CurrentTransaction.Closed)
            {
                if (document.TableId == _bl.CurrentTransaction.Table.Table.ID && document.BillNum == _bl.CurrentTransaction.Table.Data.BillNum &&
                    document.Id != _bl.CurrentTransaction.GetPersistenceGuid())
                {
                    return;
                }

                if (_bl.CurrentTransaction.Closed || _bl.ClosingTransaction || _bl.CurrentTransaction.SubItemsCount == 0 ||
                    document.TillId == _bl.DB.Till.ID || string.IsNullOrEmpty(document.Id) || _bl.CurrentTransaction.GetPersistenceGuid() != document.Id)
                    return;
            }


            if (document.DeletedConflicts != null && document.DeletedConflicts.Length > 0)
            {
                _bl.PersistenceManager.Persist.GetDocumentConflicts<ITableDocument>(document.Id);
            }


            PersistTrace.Trc("Recieved transaction guid: '" + document.Id + "', TableId: '" + document.TableId + "', BillNum: '" + document.BillNum + "', deleted: " + document.CouchDeleted + "'");

            // A document flagged for closing confirmation is handled the same way as a deletion of
            // the transaction.
            if (document.ConfirmClosing)
                deleted = true;

            bool abort = false; string errorBox = "";

            // A deletion aborts by default. The exception is an empty document (zero articles) on
            // the current table: another till only looked at the table, so the document is written
            // back with the deleted flag cleared and no revision. The transaction then keeps going
            // with the revision that save returns.
            if (deleted)
            {
                abort = true;
                errorBox = Trl.T("Error: Current transaction was deleted/closed on another Till.\nThis operation will be aborted!");
                if (_bl.CurrentTransaction.Table != null && _bl.CurrentTransaction.Table.Table.ID == document.TableId)
                {
                    if (document != null && document.ArticlesCount == 0)
                    {
                        document.CouchDeleted = false;
                        document.Rev = null;
                        var response = _bl.PersistenceManager.Persist.SuspendTransactionOnTable(document);
                        if (response.Ok)
                            PersistTrace.Trc("Deleted Suspended empty table GUID '" + document.Id + "' has just been restored with REV '" + response.Rev + "'");
                        else
                            PersistTrace.Trc("Deleted Suspended empty table GUID '" + document.Id + "' has already been restored by another Till");
                        _bl.CurrentTransaction.SetPersistenceRevision(response.Rev);
                        _bl.MsgInfo(Trl.T("Till '{0}' was only looking at same transaction.", _bl.DB.GetTillByID(document.TillId.Value).Code), int.MaxValue);
                        abort = false;
                    }
                    else
                        errorBox = Trl.T("Error: The Table: {0} - Bill: {1}\nwas deleted/closed on another Till.\nThis operation will be aborted!", _bl.CurrentTransaction.Table.Table.Code, _bl.CurrentTransaction.Table.Data.BillNum);
                }
            }
            else if (document?.TillId == null)
            {
                PersistTrace.Trc("Something updated without tillId...");
            }
            else if (document.IsLocked)
            {
                _bl.MsgWarning(Trl.T("Till '{0}' has just opened the same transaction.", _bl.DB.GetTillByID(document.TillId.Value).Code), int.MaxValue);

                var currentRev = _bl.CurrentTransaction.GetPersistenceRevision();
                if (currentRev != document.Rev)
                {
                    PersistTrace.Trc("Replacing rev '" + currentRev + "' with '" + document.Rev + "' for guid '" + document.Id + "'");
                    _bl.CurrentTransaction.SetPersistenceRevision(document.Rev);
                }
            }
            else
            {
                if (document.SubItemsCount != _bl.CurrentTransaction.SubItemsCount || document.ArticlesCount != _bl.CurrentTransaction.GetTransactionItems<TransArticle>().Count)
                    _bl.MsgWarning(Trl.T("Till '{0}' has just suspended the same transaction.\nCurrent transaction will be updated.", _bl.DB.GetTillByID(document.TillId.Value).Code), int.MaxValue);
                var wrongTransaction = Serializator.DeserializeString<Transaction>(document.Transaction);
                wrongTransaction.AfterDeserialization(_bl, false);
                MergeTransactions(ref _bl.CurrentTransaction, wrongTransaction, true);
                _bl.CurrentTransaction.SetPersistenceRevision(document.Rev);

                //when we call this, it reapplies transaction to history, though we already have it...
                _bl.RefreshTransactionItems();
            }

            // The abort runs last so that it shows whichever message the deletion branch chose,
            // after any restore has been tried.
            if (abort)
                _bl.AbortTransaction(errorBox);
        }

        /// <summary>
        /// Transactions tied to a table are refused here, since they are stored as table documents.
        /// The others are saved as documents marked as operator suspensions, and the counters are
        /// saved only when the store accepts the document.
        /// </summary>
        public override void SuspendOperator(int operatorId, Transaction trans)
        {
            if (trans.Table != null)
            {
                _bl.MsgError(
                    Trl.T("This transaction belongs to Table '" + trans.Table.Table.Code + "' - Hall '" +
                          trans.Table.Hall.Code + "'\n and can't be suspended as a Transaction."), int.MaxValue);
                return;
            }
            var suspendTransaction = trans.ToDocument<ITransactionDocument>(_bl, _bl.PersistenceManager.DocumentInstance<ITransactionDocument>());
            suspendTransaction.IsOperatorSuspend = true;
            var retVal = Persistence.Persist.SuspendTransaction(suspendTransaction).Ok;
            if (retVal)
                _bl.DB.Counters.Save();
        }

        /// <summary>
        /// Does nothing; RetrieveOperator removes the stored document itself with
        /// DeleteTransaction.
        /// </summary>
        public override void ClearSuspendOperator(int operatorId)
        {
        }

        /// <summary>
        /// Loads the operator's suspended document and asks for confirmation when another till
        /// suspended it. It deserializes the transaction and strips its persistence markers so the
        /// resumed transaction no longer points at the old document. The document is then deleted;
        /// a failed delete is only traced and the transaction is still returned.
        /// </summary>
        public override Transaction RetrieveOperator(int operatorId, bool isNotification)
        {
            var getResponse = Persistence.Persist.ResumeOperator(operatorId, out var doc);
            if (!getResponse.Ok || doc == null)
                return null;

            var tillString = _bl.DB.GetTillByID(doc.TillId.Value).Code + " " + _bl.DB.GetTillByID(doc.TillId.Value).Description;
            if (doc.TillId != _bl.DB.Till.ID && !_bl.MsgQuestion(
                    Trl.T("There is a transaction suspended on till '" + tillString +
                          "' belonging to you. Do you want to resume it?"), int.MaxValue))
                return null;
            var retValue = Serializator.DeserializeString<Transaction>(doc.Transaction);
            if (retValue == null)
                return null;
            retValue.AfterDeserialization(_bl, false);
            retValue.RemovePersistenceMarkers(false);

            ClearSuspendOperator(operatorId);

            var deleteResponse = _bl.PersistenceManager.Persist.DeleteTransaction(doc.Id, doc.Rev);
            PersistTrace.Trc("Operator suspended transaction guid '" + doc.Id + "' " + (deleteResponse.Ok ? "deleted" : "not deleted"));

            return retValue;
        }

        /// <summary>
        /// Saves the transaction as a table document. When the store refuses it, SolveConflicts may
        /// return a transaction to save in its place, and the method calls itself with it until a
        /// save succeeds or no transaction is returned.
        /// </summary>
        public override bool SuspendTable(Transaction transaction, bool showMessages)
        {
            if (IsPersistenceSynching(_bl.CurrentOperator != null))
                return false;
            if (!transaction.CanBeSuspendedOnTable())
            {
                _bl.MsgError(Trl.T("This transaction has already been suspended and can't be suspended on a Table too."), !showMessages);
                return false;
            }
            var documentToSuspend = transaction.ToDocument<ITableDocument>(_bl, _bl.PersistenceManager.DocumentInstance<ITableDocument>());
            // Clears the lock that RetrieveTable sets with LockIt, so the suspended table is
            // stored unlocked.
            documentToSuspend.TableLock = null;
            var response = Persistence.Persist.SuspendTransactionOnTable(documentToSuspend);
            if (response.Ok)
            {
                _bl.DB.Counters.Save();
                return true;
            }

            var transactionToBeStored = _bl.SolveConflicts<ITableDocument>(transaction);
            if (transactionToBeStored != null)
                return SuspendTable(transactionToBeStored, showMessages);

            return false;
        }

        /// <summary>
        /// Removes every reservation item from the transaction's table; nothing happens when there
        /// is no transaction, no table or no reservation.
        /// </summary>
        private void RemoveReservation(Transaction transaction)
        {
            var oldReservations = transaction?.Table?.GetTransactionItems<TransTableReservation>();
            if (oldReservations == null || oldReservations.Count <= 0)
                return;
            foreach (var tableRes in oldReservations)
                transaction.Table.RemoveItem(tableRes);
        }

        /// <summary>
        /// Replaces any existing reservation with a new one. ExplicitReservation is set only in
        /// halls that do not clean empty tables; in other halls it keeps the constructor's value.
        /// </summary>
        private void AddReservation(TransTable transTable, bool isExplicit, string comment = "")
        {
            RemoveReservation(transTable.OwnerTransaction);
            var tableReservation = new TransTableReservation(_bl.DB.Counters.GetNextTransItemID(), _bl.DB.Till.ID, _bl.CurrentOperator, _bl.DB.Till.ID, transTable, comment);
            if (!transTable.Hall.CleanEmptyTables)
                tableReservation.ExplicitReservation = isExplicit;
            transTable.AddItem(_bl, tableReservation);
        }

        /// <summary>
        /// forceSetLastOperation has no effect; the call is passed on to the two-argument overload.
        /// </summary>
        public override bool SuspendTable(Transaction transaction, bool showMessages, bool forceSetLastOperation)
        {
            return SuspendTable(transaction, showMessages);
        }

        /// <summary>
        /// Each attempt goes through SuspendTable, which can already retry on its own through
        /// conflict resolution.
        /// </summary>
        public override bool SuspendTableRetry(Transaction transaction, bool showMessages, int retryCount = 3)
        {
            bool retVal = false;
            // The loop stops at the first success. With retryCount of zero or less, SuspendTable
            // is never called and the result is false.
            for (int i = 0; (!retVal && (i < retryCount)); i++)
                retVal = SuspendTable(transaction, showMessages);
            return retVal;
        }

        /// <summary>
        /// Returns an empty DbSuspendedTable rather than null when the table cannot be loaded,
        /// because the out value is created before any check.
        /// </summary>
        public override DbSuspendedTable GetSuspendedTable(int tableId, int billNum)
        {
            GetSuspendedTable(tableId, billNum, false, out var localTable);
            return localTable;
        }

        public override bool GetSuspendedTable(int tableId, int billNum, bool getExtendedInformation,
                out DbSuspendedTable localTable)
        {
            // Set first so callers receive an empty object and not null on every false return.
            localTable = new DbSuspendedTable();
            if (IsPersistenceSynching(_bl.CurrentOperator != null))
                return false;
            var response = Persistence.Persist.ResumeTransactionOnTable(tableId, billNum, out var doc, out var deserializingCps);
            if (!response.Ok || doc == null)
                return false;
            localTable = doc.ToDbSuspendedTable();
            return true;
        }
        
        /// <summary>
        /// Converts every stored table document and rebuilds JoinedTablesList from the tables that
        /// have joined ids. For example, table 5 joined with tables 6 and 7 adds TableJoin(5, [6,
        /// 7]); tables without joins add nothing.
        /// </summary>
        public override bool GetSuspendedTables(bool getFullInformation, out DbSuspendedTable[] suspendedTables)
        {
            suspendedTables = new DbSuspendedTable[0];
            if (IsPersistenceSynching(_bl.CurrentOperator != null))
                return false;
            var suspendedTablesList = Persistence.Persist.GetTransactionOnTables();
            var retList = new List<DbSuspendedTable>();
            foreach (var suspendedTable in suspendedTablesList)
            {
                var table = suspendedTable.ToDbSuspendedTable();
                retList.Add(table);
            }
            //some of them might have joinedTableIds. We should verify it.
            suspendedTables = retList.ToArray();
            JoinedTablesList.Clear();
            foreach (var suspendedTable in suspendedTables)
            {
                if (suspendedTable.JoinedTableIDs.Count > 0)
                    JoinedTablesList.Add(new TableJoin(suspendedTable.TableID, suspendedTable.JoinedTableIDs.ToArray()));
            }

            return true;
        }


        public override string GetTableData(string guid)
        {
            return "";
        }

        /// <summary>
        /// Loads the suspended table, checks for incompatibility and locks, and merges it into
        /// current; if nothing is stored it starts a new table on current. Current is then saved
        /// back as a document locked by this operator and till, and its bill number is moved when
        /// it clashes with another till's. It returns false on any refusal, but true once the save
        /// is reached, even if that save fails.
        /// </summary>
        public override bool RetrieveTable(ref Transaction current, int tableId, int billNum, bool askGuests = false,
            bool interactive = false, bool failOnNoSuspendedTransaction = false, int operatorId = 0)
        {
            // A pending background authorization on this table and bill blocks the retrieval
            // unless MSM is set.
            if (_bl.CCM.IsBackgroundAuthorizationPending(tableId, billNum) && _bl.MSM == null)
            {
                _bl.MsgError(Trl.T("Cannot retrieve this table! \n Background Authorization is in progress"), int.MaxValue);
                return false;
            }
            if (IsPersistenceSynching(_bl.CurrentOperator != null))
                return false;
            var resumeResponse = Persistence.Persist.ResumeTransactionOnTable(tableId, billNum, out var tableDoc, out var deserializingCps);
            if (!resumeResponse.Ok)
                return false;
            bool newTableMustBeAssigned = false;
            // With no stored document and no table on current, a new table is created for the
            // requested table and bill. The flag makes the bill number checks below run, since
            // another till may be using the same bill.
            if (tableDoc == null && current.Table == null)
            {
                newTableMustBeAssigned = true;
                var newTable = new TransTable(_bl.DB.Counters.GetNextTransItemID(), _bl.DB.Till.ID, _bl.CurrentOperator, _bl.DB.Till.ID, _bl, current, new DbSuspendedTable { TableID = tableId, BillNum = billNum, CreationTillID = current.TillID, CreationTimestamp = DateTime.Now, CreationOperatorID = operatorId, GuestsNum = current.GuestsNum });
                current.AddItem(_bl, newTable);
            }

            if (tableDoc != null)
            {
                // This till is already on the document's list of tills that failed to deserialize
                // it, so the user is asked before trying again.
                if (tableDoc.DeserializeExceptionTills != null && tableDoc.DeserializeExceptionTills.Contains(_bl.DB.Till.ID))
                {
                    var msg = Trl.T("The selected transaction may contain data not compatible with this till.");
                    msg += Environment.NewLine + Trl.T("It may not be possible to resume it.");
                    msg += Environment.NewLine + Trl.T("Do you want to continue?");
                    if (!_bl.MsgQuestion(msg, int.MaxValue))
                        return false;
                }

                // When CheckLock reports a lock, its operator, till and time are shown, and the
                // user can break the lock or stop.
                if (tableDoc.CheckLock(operatorId, 0))
                {
                    var lockOperator = _bl.DB.GetOperatorByID(tableDoc.TableLock.OperatorId);
                    var lockTill = _bl.DB.GetTillByID(tableDoc.TableLock.TillId);
                    var msg = Trl.T("The table {5} was locked at {0:HH:mm:ss}\nby the operator {1}-{2}\non till {3}-{4}", tableDoc.TableLock?.TimeStamp, lockOperator?.Code, lockOperator?.Description, lockTill?.Code, lockTill?.Description, _bl.DB.GetTableByID(tableDoc.TableId)?.Code);
                    msg += Trl.T("\nDo you want to break the lock and continue anyway?");
                    if (!_bl.MsgQuestion(msg, int.MaxValue))
                        return false;
                }

                var transactionFromDocument = Serializator.DeserializeString<Transaction>(tableDoc.Transaction);
                // Deserialization failed, so this till is added once to the document's exception
                // list and the document is saved. The next attempt then gets the warning question
                // above.
                if (transactionFromDocument == null)
                {
                    if (tableDoc.DeserializeExceptionTills == null || !tableDoc.DeserializeExceptionTills.Contains(_bl.DB.Till.ID))
                    {
                        tableDoc.AddToExceptionTills(_bl.DB.Till.ID);
                        _bl.PersistenceManager.Persist.SuspendTransactionOnTable(tableDoc);
                    }
                    var msg = Trl.T("The selected transaction contains data not compatible with this till.");
                    msg += Environment.NewLine + Trl.T("It is not possible to resume it.");
                    _bl.MsgError(msg, int.MaxValue);
                    return false;
                }

                transactionFromDocument.AfterDeserialization(_bl, false);
                transactionFromDocument.SetPersistenceRevision(tableDoc.Rev);
                transactionFromDocument.SetPersistenceIssuesTills(tableDoc.DeserializeExceptionTills);

                // A table waiting for closing confirmation is never resumed here. The user can
                // close it, which clears the suspended table, or leave it, which unlocks it; both
                // ways return false.
                if (tableDoc.ConfirmClosing && interactive)
                {
                    if (!_bl.CanManagePaymentsAndCloseTransactions(false, false))
                        return false;
                    if (_bl.MsgQuestion(Trl.T("Do you want to close this table ({0})?", tableDoc.Total), int.MaxValue))
                    {
                        _bl.DBM.Suspensions.ClearSuspendTable(transactionFromDocument.Table.Data, false, "RetrieveTable");
                        _bl.CoordinEvent(BLogic.BLogicEvents.SuspendedTablesChanged, true);
                    }
                    else _bl.DBM.Suspensions.UnlockSuspendedTable(transactionFromDocument.Table);
                    return false;
                }
                MergeTransactions(ref current, transactionFromDocument, true);
            }
            // Current is serialized again, with the merged data or the new table, and marked as
            // locked by this operator and till before it is saved.
            tableDoc = TransactionExtensions.ToDocument<ITableDocument>(current, _bl, _bl.PersistenceManager.DocumentInstance<ITableDocument>());
            tableDoc.LockIt(operatorId, _bl.DB.Till.ID);

            // The check before saving: when the store already has the chosen bill number for this
            // table, the next number after the highest is taken. For example, bills {1, 2} and a
            // new bill 2 give bill 3. The serialized XML is patched by text replacement so it
            // carries the same number.
            if (newTableMustBeAssigned)
            {
                Persistence.Persist.GetSuspendedTablesBillNumbers(_bl.DB.Shop.ID, out var tablesList, out var billNums, tableId);
                if (billNums != null && billNums.TryGetValue(tableId, out var billNumbers))
                {
                    if (billNumbers.Contains(tableDoc.BillNum))
                    {
                        var oldBillNum = tableDoc.BillNum;
                        var max = billNumbers.Max() + 1;
                        current.Table.Data.BillNum = max;
                        tableDoc.BillNum = max;
                        tableDoc.Transaction = tableDoc.Transaction.Replace($"BillNum=\"{oldBillNum}\"", $"BillNum=\"{max}\"");
                    }
                }
            }

            // A failed save is only traced; the method still goes on and sets the revision from
            // this response.
            resumeResponse = Persistence.Persist.SuspendTransactionOnTable(tableDoc);
            if (!resumeResponse.Ok)
            {
                PersistTrace.Trc("A problem occurred suspending a transaction with CouchDb GUID '" + tableDoc.Id + "'");
            }
            else if (newTableMustBeAssigned)
            {
                Persistence.Persist.GetSuspendedTablesBillNumbers(_bl.DB.Shop.ID, out var tablesList, out var billNums, tableId);
                if (tablesList != null && tablesList.Any())
                {
                    var guidsOnBillNum = tablesList.Where(x => x.TableId == tableId && x.BillNum == tableDoc.BillNum).ToList();
                    var lastGuidOnBillNum = guidsOnBillNum.OrderBy(x => x.OperationDate).Select(x => x.Id).ToList().IndexOf(tableDoc.Id);
                    if (lastGuidOnBillNum > 0)
                    {
                        if (billNums.TryGetValue(tableDoc.TableId, out var bills))
                        {
                            var oldBillNum = tableDoc.BillNum;
                            // The new bill number is the highest number in the bill list plus one.
                            // For example, with bills {1, 2, 4} it gets bill 5.
                            tableDoc.BillNum = bills.Max() + 1;
                            tableDoc.Transaction = tableDoc.Transaction.Replace($"BillNum=\"{oldBillNum}\"", $"BillNum=\"{tableDoc.BillNum}\"");
                            // The document was just saved, so the second save has to carry the
                            // revision that the first save returned.
                            tableDoc.Rev = resumeResponse.Rev;
                            current.Table.Data.BillNum = tableDoc.BillNum;
                            //since there is a transaction before this one, we must reassign the bill to the same transaction
                            PersistTrace.Trc("Changing transaction guid '" + tableDoc.Id + "' on TableId '" + tableDoc.TableId + "' from BillNum '" + oldBillNum + "' zo BillNum '" + tableDoc.BillNum + "'");
                            resumeResponse = Persistence.Persist.SuspendTransactionOnTable(tableDoc);
                            if (!resumeResponse.Ok)
                                PersistTrace.Trc("Not changed");
                        }
                    }
                }
            }
            // Current keeps the revision of the last save attempt, so later saves and change
            // checks compare against it.
            current.SetPersistenceRevision(resumeResponse.Rev);
            return true;
        }

        /// <summary>
        /// Deletes the stored document of a suspended table, drops its cached extended information,
        /// and always tells PM afterwards, even when no document was found.
        /// </summary>
        public override void ClearSuspendTable(DbSuspendedTable table, bool skipNotification,
            string methodCaller = "")
        {
            ITableDocument tableDoc;
            List<string> deserializeExceptionTills;
            // For the current transaction the document is built from memory and its markers are
            // removed. The stored copy's revision and id are then used when they differ, so the
            // delete targets the revision the store actually holds.
            if (_bl.CurrentTransaction?.Table?.Data == table)
            {
                tableDoc = _bl.CurrentTransaction.ToTableDocument(_bl, _bl.PersistenceManager.DocumentInstance<ITableDocument>());
                _bl.CurrentTransaction.RemovePersistenceMarkers(false);
                var getResponse = Persistence.Persist.ResumeTransactionOnTable(
                    table.TableID, table.BillNum, out var correctTableDoc, out deserializeExceptionTills);
                if (getResponse.Ok && correctTableDoc != null && correctTableDoc.Rev != null &&
                    !correctTableDoc.Rev.Equals(tableDoc.Rev))
                {
                    tableDoc.Rev = correctTableDoc.Rev;
                    tableDoc.Id = correctTableDoc.Id;
                }
            }
            else
            {
                var resumeResponse = Persistence.Persist.ResumeTransactionOnTable(
                    table.TableID, table.BillNum, out tableDoc, out deserializeExceptionTills);
            }

            if (tableDoc != null)
            {
                if (!Persistence.Persist.DeleteTransactionOnTable(tableDoc).Ok)
                    PersistTrace.Trc("Unable to crear/delete table with guid '" + tableDoc.Id + "' and rev '" + tableDoc.Rev + "'. Another till may have deleted it.");
                // The cache entry is removed under a lock because the dictionary may be reached
                // from more than one thread.
                lock (ExtendedTableInformationFromDictionary)
                {
                    if (ExtendedTableInformationFromDictionary.ContainsKey(tableDoc.Id))
                        ExtendedTableInformationFromDictionary.Remove(tableDoc.Id);
                }
            }

            _bl.PM.AfterClearSuspendTable(table, skipNotification);
        }

        /// <summary>
        /// No suspension files are used with document storage, so the list is always empty.
        /// </summary>
        internal override string[] GetSuspensionFiles(string path, string pattern = "")
        {
            return new string[0];
        }

        internal override byte[] ReadFile(string fileName)
        {
            return null;
        }

        /// <summary>
        /// Tables are never locked through this path, so the result always reports unlocked.
        /// </summary>
        public override TableLockedInformation LockSuspendedTable(string guid, string additionalLockKey,
            DbOperator op, int? hallId = null)
        {
            return new TableLockedInformation() { IsLocked = false };
        }

        public override void UnlockAllTables(string additionalLockKey, string optionalTableGuidNotToBeUnlocked = null)
        {
        }

        public override void UnlockSuspendedTable(TransTable table, bool saveLastGuid = true)
        {
            PersistTrace.Trc("Unlocking suspended table ");
        }

        public override void UnlockTablesByTillID(int tillId, string guidToUnlock)
        {
        }

        /// <summary>
        /// Always false; deleted tables are followed through the change feed instead.
        /// </summary>
        public override bool IsTableDeleted(string tableGuid)
        {
            return false;
        }

        /// <summary>
        /// Always false, with a result that reports unlocked.
        /// </summary>
        public override bool IsTableLocked(string tableGuid, string additionalLockKey, int requestingTillId,
            out TableLockedInformation result, int? hallId = null)
        {
            result = new TableLockedInformation() { IsLocked = false };
            return false;
        }

        internal override void CleanEmptyTables()
        {
            return;
        }

        public override void ProcessTableModifiedMessage(Transaction transaction, DbSuspendedTable table,
            TableNotificationSource source, long previousTransactionCrc, bool deleted, bool rescan)
        {
        }

        public override DbSuspendedTable ConvertFileNameToSuspendedTable(string fileName)
        {
            return null;
        }

        public override void CleanLocalLockFiles()
        {
        }

        internal override void ClearOldTables()
        {
            return;
        }

        /// <summary>
        /// Customer suspensions are not kept by this manager.
        /// </summary>
        public override void SuspendCustomer(string cardNum, Transaction trans, bool suspendCurrentShop)
        {
            //will not do anything
        }

        /// <summary>
        /// Always false because there is never a suspended customer to clear.
        /// </summary>
        public override bool ClearSuspendedCustomer(Transaction myTransaction, bool inUserMode = false)
        {
            return false;
        }

        public override void CopySuspendCustomer()
        {
        }

        public override void ProcessTableLockNotification(DbSuspendedTable table, string xmlData)
        {
        }

        public override void ProcessTableUnlockNotification(string GUID)
        {
        }


        /// <summary>
        /// Builds a lock file path under tablesLockedRoot with the guid in braces.
        /// </summary>
        public override string TablesLockFileName(string GUID)
        {
            return tablesLockedRoot + "FakeLock {" + GUID + "}.xml";
        }

        /// <summary>
        /// Always returns "disabled", whichever till is passed in.
        /// </summary>
        public override string StartTableSynchronization(string synchronizingTill)
        {
            return "disabled";
        }

        /// <summary>
        /// Always false, so the synchronization guards in SuspendTable, GetSuspendedTable,
        /// GetSuspendedTables and RetrieveTable never stop those calls.
        /// </summary>
        private bool IsPersistenceSynching(bool interactive = true)
        {
            return false;
        }
    }
}
