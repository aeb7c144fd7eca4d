/*
 * Links the till's business logic to a document persistence layer that suspends, resumes and
 * reconciles transactions between tills. InitPersistence reads this till's persistence definition
 * and the other definitions of its shop from the local database, hands them to PersistenceManager,
 * installs two conflict callbacks and wraps DBM.Suspensions. ProcessPersistenceKey maps a function
 * parameter to reinitialising, suspending or resuming, starting or stopping, node maintenance, or
 * resuming by operator. When the store reports a conflict, SolveConflicts and ManageConflict load
 * the competing revisions, merge them into one Transaction through
 * DBM.Suspensions.MergeTransactions, and delete the conflicts they superseded.
 */
#region using directives

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic.Persistence;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.SharedClasses.Persistence;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Persist.Base;
using QUAVORIX.Persist.Base.Extensions;
using QUAVORIX.Persist.Base.Interfaces;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Translation;
using Trace = QUAVORIX.Core.Debug.Trace;

#endregion

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public partial class BLogic
    {
        #region FrontEnd Functions

        /// <summary>
        /// Being async void, callers cannot await it or observe its result. Everything after the
        /// awaited InitPersistence call, including the suspensions wrapper and the offline trace,
        /// runs only once that call completes, possibly on another thread because of
        /// ConfigureAwait(false).
        /// </summary>
        public async void InitPersistence()
        {
            // Stays false unless PersistenceManager.InitPersistence returns true, so missing
            // definitions or any exception end in the offline trace below.
            var init = false;
            try
            {
                // Offline initialisation runs first, then the callbacks are assigned to
                // PersistenceManager.Persist before the online initialisation starts.
                PersistenceManager.InitOffline(FilesPath);

                // GenericConflictSolver is registered with T = ITableDocument, so its
                // ManageConflict call takes the table branch for a deleted original.
                PersistenceManager.Persist.TableConflictSolver = GenericConflictSolver<ITableDocument>;
                PersistenceManager.Persist.MergeTransactions = GenericMergeTransaction<ITransactionDocument>;

                DbPersistence localPersistence;
                DbPersistence[] remotePersistence;
                if (GetPersistencesFromLocalDb(this.DB.Till.ID, out localPersistence, out remotePersistence))
                {
                    var ownPersistenceDictionary = localPersistence.OtherFieldsToDictionary();
                    var isOwner = false;
                    List<Dictionary<string, string>> remotePersistencesDictionary = null;
                    // Remote definitions and ownership are worked out only when this till's row
                    // produced fields; otherwise a null remote list and isOwner = false are passed
                    // on.
                    if (ownPersistenceDictionary.Count > 0)
                    {
                        var remotePersistenceArray = remotePersistence;
                        remotePersistencesDictionary = remotePersistenceArray.OtherFieldsToDictionaryList();
                        // Till 7 with OWNER_TILL_ID "7" is the owner; a till ID of zero or below
                        // is never the owner, whatever the field says.
                        isOwner = (ownPersistenceDictionary.ContainsKey("OWNER_TILL_ID") && localPersistence.TillID > 0 && ownPersistenceDictionary["OWNER_TILL_ID"] == localPersistence.TillID.ToString());
                    }

                    init = await PersistenceManager.InitPersistence(ownPersistenceDictionary,
                        remotePersistencesDictionary, true, isOwner,
                        FilesPath).ConfigureAwait(false);
                }
                else
                {
                    // Reached when the persistence tables are missing, this till has no
                    // definition, or the lookup threw.
                    QUAVORIX.Core.Debug.Trace.Trc(
                        "It is not possible to load the persistence layer as no valid persistences seems to be defined for this till.");
                }
            }
            catch (Exception exc)
            {
                // The exception is logged and swallowed, so the suspensions wrapper below is still
                // installed.
                Trace.LogException(exc);
            }

            #region Manage Suspended Transactions
            // The type check keeps repeated initialisation (function parameter 93) from wrapping
            // the wrapper. It runs even when initialisation failed, and the wrapper receives the
            // previous manager.
            if (!(DBM.Suspensions is Persistence.SuspensionsWrapper))
            {
                DBM.Suspensions = Persistence.SuspensionsWrapper.Instance(this, PersistenceManager, DBM.Suspensions);
                Trace.Trc("Replacing default SuspensionsManager with wrapper.");
            }

            
            #endregion
            
            if (!init)
            {
                Trace.Trc("Persistence layer offline.");
            } 
        }

        /// <summary>
        /// Adds or removes persistence_couchdb rows as nodes of Persist, all with the same addNode
        /// and continuous-sync flags. A tillID above zero limits the rows to that till's
        /// definitions; zero or below takes every row.
        /// </summary>
        private void PersistenceNodesMaintenance(bool addNode, bool countinuousSync = true, int tillID = 0)
        {
            // Does nothing until the persistence layer is loaded.
            if (!PersistenceManager.IsLoaded())
                return;
            
            DbPersistence[] remotePersistenceArray;
            if (tillID>0)
                remotePersistenceArray = DB.SelectObjectArray<DbPersistence>(
                    "SELECT DISTINCT couch.*, p.till_id, p.shop_id " +
                    "FROM persistence_couchdb couch " +
                    " INNER JOIN persistences p ON p.id = couch.persistence_id " +
                    "WHERE p.till_id = " + tillID.ToString());
            else
                remotePersistenceArray = DB.SelectObjectArray<DbPersistence>(
                    "SELECT DISTINCT couch.*, p.till_id, p.shop_id " +
                    "FROM persistence_couchdb couch " +
                    " INNER JOIN persistences p ON p.id = couch.persistence_id ");

            // A null result ends the method with a trace; an empty array just adds or removes no
            // nodes.
            if (remotePersistenceArray == null)
            {
                QUAVORIX.Core.Debug.Trace.Trc("No remote persistences found, node not added.");
                return;
            }

            if (remotePersistenceArray != null)
            {
                // Each row becomes its field dictionary; a null entry is passed as a null
                // dictionary.
                remotePersistenceArray.ToList().ForEach(x =>
                {
                    PersistenceManager.Persist.AddRemoveNode(addNode,
                        x?.OtherFieldsToDictionary(),
                        countinuousSync);
                });
            } 
        }
        /// <summary>
        /// Returns true with this till's definition and the definitions owned by other tills in the
        /// same shop. It returns false if a table is missing, the till has no definition or
        /// anything throws.
        /// </summary>
        private bool GetPersistencesFromLocalDb(int tillId, out DbPersistence localPersistence, out DbPersistence[] otherPersistences)
        {
            // Both outputs start as null, so every false return except the catch leaves them null.
            localPersistence = null;
            otherPersistences = null;
            try
            {
                // All three tables must exist; otherwise the method returns false before any query
                // runs.
                if (!DB.TableExists("persistences") || !DB.TableExists("persistence_parameters") ||
                    !DB.TableExists("persistence_couchdb"))
                    return false;

                // Takes the persistence_couchdb row of this till, with till and shop IDs and the
                // admin user columns of persistence_parameters.
                localPersistence = DB.SelectObject<DbPersistence>(
                    "SELECT couch.*, p.till_id, p.shop_id, pp.user_admin, pp.user_password " +
                    " FROM persistence_couchdb couch " +
                    " INNER JOIN persistences p ON p.id = couch.persistence_id" +
                    ", persistence_parameters pp " +
                    "WHERE p.till_id = " + tillId.ToString());
                if (localPersistence == null)
                {
                    Trace.Trc(string.Format("Till ID: {0} is not set to use a persistence in the Persistences Definition.", tillId));
                    return false;
                }

                // The till's shop narrows the other definitions; if the till lookup throws, the
                // catch returns false.
                var shopId = DB.GetTillByID(tillId).ShopId;
                // Only rows with a different persistence_id whose owner till is in the same shop
                // qualify. till_id comes from the owner till. For local persistence 3 in shop 2,
                // rows with persistence_id 3 are dropped, as are tills of other shops.
                otherPersistences = DB.SelectObjectArray<DbPersistence>(
                    "SELECT DISTINCT couch.*, t.id as till_id, t.shop_id, t.p2p_ip_address, p.code, p.description " +
                    "FROM persistence_couchdb couch " +
                    " INNER JOIN tills t ON t.id = couch.owner_till_id " +
                    " INNER JOIN persistences p ON p.id = couch.persistence_id " +
                    "WHERE couch.persistence_id != " + localPersistence["PERSISTENCE_ID"]?.ToString() +
                        " AND t.shop_id = " + shopId.ToString() );


                return true;
            }
            catch (Exception e)
            {
                // If the failure comes after the first query, localPersistence stays set while
                // otherPersistences is null.
                Trace.LogException(e);
                return false;
            }
        }

        /// <summary>
        /// Parameter 93 reinitialises. Every other value needs a loaded layer. 0 resumes when the
        /// transaction is empty and suspends otherwise; 91 and 92 start and stop (owner only); 94
        /// to 96 maintain nodes; 4 resumes by operator. Any other value is ignored.
        /// </summary>
        private void ProcessPersistenceKey(int functionParameter, Transaction transaction)
        {
            // Handled before the IsLoaded check so an offline till can still initialise; the async
            // InitPersistence is not awaited.
            if (functionParameter == 93)
            {
                InitPersistence();
                return;
            }

            if (!PersistenceManager.Persist.IsLoaded())
                return;

            switch (functionParameter)
            {
                default:
                    return;
                case 0:
                    // An empty transaction means the user wants to pick a suspended one; otherwise
                    // the current transaction is suspended.
                    if (transaction.SubItemsCount == 0)
                        PersistenceResumeTransaction(guid: null);
                    else
                        PersistenceSuspendTransaction(transaction);
                    return;
                case 91:
                    if (PersistenceManager.IsOwner)
                    {
                        DbPersistence localPersistence;
                        DbPersistence[] remotePersistence;
                        // The local definition is read again from the database rather than taken
                        // from the earlier initialisation.
                        if (GetPersistencesFromLocalDb(DB.Till.ID, out localPersistence, out remotePersistence))
                            PersistenceManager.Persist.DebugStartPersistence(localPersistence.OtherFieldsToDictionary());
                        else
                            MsgError(Trl.T("No valid persistence is found for this till."));
                    }
                    else
                        MsgError(Trl.T("This till is not the owner of the persistence and can not start/stop it."));
                    return;
                case 92:
                    if (PersistenceManager.IsOwner)
                        PersistenceManager.Persist.StopPersistence(false);
                    else
                        MsgError(Trl.T("This till is not the owner of the persistence and can not start/stop it."));
                    return;
                case 94:
                case 95:
                case 96:
                    // 94 adds nodes without continuous sync, 95 adds them with continuous sync, 96
                    // removes them with the flag false. No tillID is passed, so every row is used.
                    bool countinuousSync = functionParameter == 95 ? true : false;
                    bool addNode = !(functionParameter == 96) ? true : false;
                    PersistenceNodesMaintenance(addNode, countinuousSync);

                    return;
                case 4:
                    // Resuming replaces CurrentTransaction, so a transaction with items must be
                    // closed first.
                    if (transaction.SubItemsCount > 0)
                    {
                        MsgError(Trl.T("There is a pending transaction. Close the transaction before using this function."));
                        return;
                    }
                    // If no operator is chosen, the current operator's ID is kept.
                    int operatorId = this.CurrentOperator.ID;
                    DbOperator selOp;
                    if (ChooseOperatorFromList(Trl.T("Operator"), DB.GetOperators(), out selOp))
                    {
                        operatorId = selOp.ID;
                    }

                    var transOpPersistences = PersistenceManager.Persist.GetTransactionsByOperator(operatorId);

                    if (transOpPersistences == null || transOpPersistences.Count == 0)
                    {
                        // The message names the selected operator when there is one, otherwise the
                        // current operator.
                        MsgInfo( Trl.T("No transaction for Operator " + (selOp != null ? selOp.Code : this.CurrentOperator.Code)) );
                        return;
                    }

                    // Newest first by TransDate. A cancelled choice or a non-document result gives
                    // null, and the method returns without resuming.
                    var selTransaction = ChoiceList(ChoiceListExHandler.GetDecoratedParams(transOpPersistences.OrderByDescending(x => x.TransDate)?.ToList<IDisplayToUser>(), Trl.T("Select transaction to resume"))) as ITransactionDocument;
                    if (!string.IsNullOrWhiteSpace(selTransaction?.Id)) 
                    {
                        PersistenceResumeTransaction(selTransaction?.Id);
                        return;
                    }

                    return;

            }
        }
        /// <summary>
        /// With a blank guid the user picks from all suspended transactions. The chosen document is
        /// then resumed; on a conflict it is merged, otherwise it is deserialised into
        /// CurrentTransaction. If deserialising fails, this till is recorded on the document, which
        /// is saved again.
        /// </summary>
        private void PersistenceResumeTransaction(string guid = null)
        {
            if (string.IsNullOrWhiteSpace(guid))
            {
                // The null-conditional chain yields null when GetTransactions returns null, and
                // the next check handles that.
                List<ITransactionDocument> suspendedTransactionsPersistences = this.PersistenceManager.Persist.GetTransactions()?
                    .OrderByDescending(x => x.TransDate)?
                    .ToList();

                if (suspendedTransactionsPersistences == null || !suspendedTransactionsPersistences.Any())
                {
                    MsgInfo(Trl.T("There are no suspended transactions"));
                    return;
                }

                if (suspendedTransactionsPersistences != null)
                {
                    // Each document loads extra data from the local database before it is listed.
                    suspendedTransactionsPersistences.ToList().ForEach(x =>
                    {
                        x.LoadExtraData(DB);
                    });
                }

                var selTransaction = ChoiceList(ChoiceListExHandler.GetDecoratedParams(suspendedTransactionsPersistences.ToList<IDisplayToUser>(), Trl.T("Select transaction to resume"))) as ITransactionDocument;
                // If the user cancels, guid stays blank and the check after this block returns.
                if (!(selTransaction is null))
                {
                    guid = selTransaction?.Id;

                    // DeserializeExceptionTills lists tills that failed to open this document
                    // before; if it includes this till, the user must confirm the retry, and
                    // declining returns.
                    if (selTransaction?.DeserializeExceptionTills != null &&
                        selTransaction.DeserializeExceptionTills.Contains(DB.Till.ID))
                    {
                        string question = Trl.T("The selected transaction already had an issue with this till. Do you want to try to open it again?");
                        if (!MsgQuestion(question))
                            return;
                    }
                }


            }

            if (String.IsNullOrWhiteSpace(guid))
                return;

            ITransactionDocument suspTransactionPersistence;
            var operationResponse = this.PersistenceManager.Persist.ResumeTransaction(guid, out suspTransactionPersistence);

            Transaction mergedTransaction;
            string message;
 
            // Conflicts are checked only on success. A null document or conflict array makes the
            // lifted comparison false, so that case skips the merge.
            if (operationResponse.Ok && (suspTransactionPersistence?.Conflicts?.Length > 0))
            {
                WarningInformation(Trl.T("Conflict merging transactions"));
                // No transaction is passed, so ManageConflict deserialises the master conflict as
                // the base.
                if (ManageConflict<ITransactionDocument>(guid, out mergedTransaction, out message))
                {
                    mergedTransaction.AfterDeserialization(this);
                    WarningClose(false);
                    CurrentTransaction = mergedTransaction;
                    RefreshTransactionItems(false);
                    return;
                }
                
                // The warning is closed on failure too; a default message is used when
                // ManageConflict gave none.
                WarningClose(false);
                if (String.IsNullOrWhiteSpace(message))
                    message = Trl.T("Error merging conflicts, aborting operation.");
                MsgError(message);
                return;
            }

            if (!operationResponse.Ok)
            {
                MsgError(Trl.T("Something went wrong... \n{0} \n{1}", operationResponse.Error,operationResponse.Reason));
                return;
            }

            // Set only after the transaction is deserialised, prepared, made current and
            // refreshed; an exception at any of these steps leaves it false.
            bool modelBindingManaged = false;
            try
            {
                var resumedTransaction = Serializator.DeserializeString<Transaction>(suspTransactionPersistence.Transaction);
                resumedTransaction.AfterDeserialization(this);
                // The document's revision and exception-till list are copied onto the Transaction
                // so they stay with it.
                resumedTransaction.SetPersistenceRevision(suspTransactionPersistence.Rev);
                resumedTransaction.SetPersistenceIssuesTills(suspTransactionPersistence.DeserializeExceptionTills);
                
                CurrentTransaction = resumedTransaction;
                RefreshTransactionItems(false);

                modelBindingManaged = true;
            }
            catch (Exception exc)
            {
                Trace.LogException(exc);
            }

            if (!modelBindingManaged)
            {
                // just to prevent inifite loop opening transactions. If already added or resumed, don't add again
                if ((suspTransactionPersistence.DeserializeExceptionTills == null) || (!suspTransactionPersistence.DeserializeExceptionTills.Contains(DB.Till.ID)))
                {
                    // Once saved with this till added, the next attempt from this till triggers
                    // the confirmation question in the selection step.
                    suspTransactionPersistence.AddToExceptionTills(DB.Till.ID);
                    PersistenceManager.Persist.SuspendTransaction(suspTransactionPersistence);
                }

                string errMsg = Trl.T("The selected transaction contains data not compatible with this till.");
                errMsg += Environment.NewLine+ Trl.T("It is not possible to resume it.");
                MsgError(errMsg);
            }
        }
        /// <summary>
        /// Converts the transaction to a document and suspends it. Any rejected save is treated as
        /// a conflict, merged through SolveConflicts and retried recursively. Counters 0 to 3 try,
        /// 4 stops with an error, so there are at most four save attempts.
        /// </summary>
        private void PersistenceSuspendTransaction(Transaction transaction = null, int infiniteLoopCounter = 0)
        {
            if (infiniteLoopCounter > 3)
            {
                MsgError(Trl.T("There's a problem suspending this transaction."));
                return;
            }

            // With no argument the current transaction is suspended.
            if (transaction == null)
                transaction = CurrentTransaction;

            // Transactions attached to a table are refused; the message names the table and hall
            // codes.
            if (transaction.Table != null)
            {
                MsgError(Trl.T("This transaction belongs to Table '{0}' - Hall '{1}'\n and can't be suspended as a Transaction.", transaction.Table.Table.Code, transaction.Table.Hall.Code));
                return;
            }

            ITransactionDocument persistenceTransactionDocument = transaction.ToDocument(this, this.PersistenceManager.DocumentInstance<ITransactionDocument>());
            persistenceTransactionDocument.IsOperatorSuspend = false;

            if (PersistenceManager.Persist.SuspendTransaction(persistenceTransactionDocument).Ok)
            {
                // After a successful save the till starts a new transaction.
                InitTransaction(false, false, false);
                return;
            }

            // A null result ends silently, because SolveConflicts has already shown its error.
            Transaction mergedTransaction = SolveConflicts<ITransactionDocument>(transaction);
            if (mergedTransaction != null)
            {
                PersistenceSuspendTransaction(mergedTransaction, infiniteLoopCounter + 1);
            }

        }
        #endregion

        #region Generic Conflict Managers
        /// <summary>
        /// Registered as Persist.TableConflictSolver. It rebuilds the Transaction stored in the
        /// conflicting table document, carries over its revision and exception tills, and merges it
        /// through SolveConflicts. It returns the merged result as a new table document, or null
        /// when the merge fails.
        /// </summary>
        private ITableDocument GenericConflictSolver<T>(ITableDocument conflictingTable) where T : ITransactionDocument
        {
            var currDoc = Serializator.DeserializeString<Transaction>(conflictingTable.Transaction);
            currDoc.AfterDeserialization(this);
            currDoc.SetPersistenceRevision(conflictingTable.Rev);
            currDoc.SetPersistenceIssuesTills(conflictingTable.DeserializeExceptionTills);
            
            Transaction mergedTransaction = SolveConflicts<T>(currDoc);

            if (mergedTransaction == null)
                return null;

            return mergedTransaction.ToTableDocument(this, this.PersistenceManager.DocumentInstance<ITableDocument>());
        }
        /// <summary>
        /// Registered as Persist.MergeTransactions. It deserialises both documents, carrying
        /// revision and exception tills onto each, then merges the conflicting one into the current
        /// one by reference with the flag false. It returns a table document built from the result,
        /// or null when the merge leaves it null.
        /// </summary>
        private ITableDocument GenericMergeTransaction<T>(ITransactionDocument currentDoc, ITransactionDocument conflcitingDoc) where T : ITransactionDocument
        {
            var currDoc = Serializator.DeserializeString<Transaction>(currentDoc.Transaction);
            currDoc.AfterDeserialization(this);
            currDoc.SetPersistenceRevision(currentDoc.Rev);
            currDoc.SetPersistenceIssuesTills(currentDoc.DeserializeExceptionTills);

            var conflDoc = Serializator.DeserializeString<Transaction>(conflcitingDoc.Transaction);
            conflDoc.AfterDeserialization(this);
            conflDoc.SetPersistenceRevision(conflcitingDoc.Rev);
            conflDoc.SetPersistenceIssuesTills(conflcitingDoc.DeserializeExceptionTills);

            DBM.Suspensions.MergeTransactions(ref currDoc, conflDoc, false);
            if (currDoc == null)
                return null;

            return currDoc.ToTableDocument(this, this.PersistenceManager.DocumentInstance<ITableDocument>());
        }
        
        /// <summary>
        /// The transaction is passed to ManageConflict as the base, so the master conflict is not
        /// deserialised. On failure the warning is closed, a message shown and null returned; on
        /// success AfterDeserialization runs on the merged result.
        /// </summary>
        public Transaction SolveConflicts<T>(Transaction transaction) where T : ITransactionDocument
        {
            WarningInformation(Trl.T("Conflict. Merging transactions"));
            Transaction mergedTransaction;
            string message;
            if (!ManageConflict<T>(transaction.GetPersistenceGuid(), out mergedTransaction, out message, transaction))
            {
                WarningClose(false);
                if (String.IsNullOrWhiteSpace(message))
                    message = Trl.T("It is not possible to complete the merge of this transaction.");
                MsgError(message);
                return null;
            }

            mergedTransaction.AfterDeserialization(this);
            WarningClose(false);
            return mergedTransaction;
        }
        /// <summary>
        /// Loads the conflict container for guid, handles a deleted original, picks a base
        /// transaction and a target revision, merges every other conflict into the base, then
        /// deletes conflicts marked deleted during this call. It returns false with
        /// mergedTransaction null on any exception, a null container, or a merge that is not
        /// possible.
        /// </summary>
        private bool ManageConflict<T>(string guid,out Transaction mergedTransaction, out string message, Transaction transaction = null) where T : ITransactionDocument
        {   
            message = String.Empty;
            mergedTransaction = null;

            try   
            { 
                IConflictContainer transconflictsContainer = this.PersistenceManager.Persist.GetDocumentConflicts<T>(guid);
                if (transconflictsContainer == null)
                    return false;

                // Only a deleted original with no conflicts left gets this recovery. Table
                // documents try a join result first, then the deleted guid; transaction documents
                // fail at once.
                if (transconflictsContainer.Conflicts.Count == 0 && transconflictsContainer.OriginalIsDeleted)
                {
                    if (typeof(T) == typeof(QUAVORIX.Persist.Base.Interfaces.ITableDocument))
                    {
                        IConflict conflict;
                        ITableDocument doc;
                        List<string> listMergeGuids;
                        this.PersistenceManager.Persist.ResumeJoinResultFromDeletedGuid(guid, out doc, out conflict, out listMergeGuids);
                        if (conflict != null)
                        {
                            transconflictsContainer.Conflicts.Add(conflict);
                        }
                        else
                        {
                            var response = this.PersistenceManager.Persist.ResumeFromDeletedGuid(guid, out doc, out conflict);
                            if (response.Ok)
                                transconflictsContainer.Conflicts.Add(conflict);
                            else
                            {
                                message = Trl.T("The original transaction has been deleted.") + "\n" + Trl.T("Merge not possible.");
                                return false;
                            }
                        }
                    }
                    else if (typeof(T) == typeof(QUAVORIX.Persist.Base.Interfaces.ITransactionDocument))
                    {
                        message = Trl.T("The original transaction has been deleted.") + "\n" + Trl.T("Merge not possible.");
                        return false;
                    }
                      
                }

                // In the resume path the master conflict's document becomes the base. A missing
                // master or a failed deserialisation returns false.
                if (transaction == null)
                {
                    IConflict conflictMaster = transconflictsContainer.GetMaster();
                    try
                    {
                        transaction = Serializator.DeserializeString<Transaction>(conflictMaster.Document);
                        transaction.AfterDeserialization(this);
                        transaction.SetPersistenceRevision(conflictMaster.Rev);
                    }
                    catch (Exception exc)
                    {
                        Trace.LogException(exc);
                        return false;
                    }
                }
                // A snapshot taken before merging, used for revision comparisons and for the
                // exception tills at the end.
                var currDoc = transaction.ToDocument<T>(this, this.PersistenceManager.DocumentInstance<T>(), false);

                var master = transconflictsContainer.GetMaster();
                string rev;
                // The target revision is chosen case by case. With a deleted original and a
                // master, the master's revision is used and the first table item is removed. With
                // no master, the deleted entry's revision is used. If the base equals the master,
                // the master leaves the list and the base's revision is kept. With one live
                // conflict, the master's revision is kept. Otherwise the master is marked deleted.
                if (transconflictsContainer.OriginalIsDeleted && master != null)
                {
                    rev = master.Rev;
                    var firstTransTable = transaction.GetFirstItemOf<TransTable>();
                    if (firstTransTable != null)
                    {
                        transaction.RemoveItem(firstTransTable);
                    }
                }
                else if (transconflictsContainer.OriginalIsDeleted && master == null && transconflictsContainer.GetDeleted() != null)
                {
                    rev = transconflictsContainer.GetDeleted().Rev;
                }
                else if (currDoc.IsSame(master))
                {
                    transconflictsContainer.Conflicts.Remove(master);
                    rev = currDoc.Rev;
                }
                else
                {
                    IConflict confC = null;
                    foreach (var conflict in transconflictsContainer.Conflicts)
                    {
                        confC = conflict;
                        break;
                    }
                    if (confC != null && transconflictsContainer.Conflicts.Count == 1 && !confC.Deleted)
                    {
                        rev = master.Rev;
                    }
                    else
                    {
                        master.Deleted = true;
                        rev = master.Rev;
                    }
                }
                
                // Conflicts already deleted at this point, or when the loop reaches them, are
                // excluded from the later deletion request, which therefore covers only those this
                // loop marks.
                var conflictsToRemove = transconflictsContainer.Conflicts.Where(x => x.Deleted).ToList();
                foreach (var conflict in transconflictsContainer.Conflicts)
                {
                    if (conflict.Deleted)
                        conflictsToRemove.Add(conflict);

                    // A deleted conflict without a document is skipped when others remain; if it
                    // is the only one, the merge fails.
                    if (conflict.Deleted && String.IsNullOrEmpty(conflict.Document) )
                    {
                        // removing conflicted table from this transaction when part of the join was moved to another transaction from another till
                        if (transconflictsContainer.Conflicts.Count > 1)
                        {
                            PersistTrace.Trc("Unable to merge transaction with guid '" + conflict.Id + "' as it has been deleted elsewhere. Total number of conflicts: " + transconflictsContainer.Conflicts.Count);
                            continue;
                        }

                        message = Trl.T("The original transaction has been deleted.") + "\n" + Trl.T("Merge not possible.");
                        return false;
                    }

                    // A conflict at the base's own revision is the base itself: it is marked
                    // deleted and not merged.
                    if (conflict.Rev == currDoc.Rev)
                    {
                        conflict.Deleted = true;
                        continue;
                    }
                    try
                    {
                        var confDoc = Serializator.DeserializeString<Transaction>(conflict.Document);
                        confDoc.AfterDeserialization(this);
                        // Merges into the base in place with the flag true. Conflicts whose
                        // revision differs from the target are marked deleted, while the target's
                        // entry survives. A failure returns before anything is deleted.
                        DBM.Suspensions.MergeTransactions(ref transaction, confDoc, true);

                        if (conflict.Rev != rev)
                            conflict.Deleted = true;
                    }
                    catch (Exception exc)
                    {
                        Trace.LogException(exc);
                        return false;
                    }
                }

                if (transaction.GetPersistenceRevision() != rev)
                    transaction.SetPersistenceRevision(rev);

                // For a deleted original, the master's ID becomes the guid if none is set; without
                // a master ID the revision is cleared.
                if (transconflictsContainer.OriginalIsDeleted)
                {
                    transaction.SetPersistenceGuidIfMissing<T>(master?.Id);
                    if (master == null || master.Id == null)
                        transaction.SetPersistenceRevision(String.Empty);
                }

                var conflictsToRemoveActual = transconflictsContainer?.Conflicts.Where(x => x.Deleted).ToList().Except(conflictsToRemove).ToList() ?? new List<IConflict>();

                // A successful delete that returns a revision updates the transaction's revision
                // and restores the snapshot's exception tills. A failed delete still returns true
                // with the earlier revision.
                var deleteConflictsResponse = this.PersistenceManager.Persist.DeleteConflicts<T>(guid, conflictsToRemoveActual);
                if (deleteConflictsResponse.Ok && !String.IsNullOrWhiteSpace(deleteConflictsResponse.Rev))
                {
                    transaction.SetPersistenceRevision(deleteConflictsResponse.Rev);
                    transaction.SetPersistenceIssuesTills(currDoc.DeserializeExceptionTills);
                }
            }
            catch (Exception exc)
            {
                Trace.LogException(exc);
                return false;
            }


            mergedTransaction = transaction;

            return true;
        }
        #endregion

        
    }
}
