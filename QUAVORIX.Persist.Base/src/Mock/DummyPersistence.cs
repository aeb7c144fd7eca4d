/*
 * A persistence manager that stores nothing and talks to no backend: every operation returns
 * false, null, an empty collection or a DummyResponse/DummyConflict default, and initialisation
 * always reports failure. The manager's Persist property returns the same object, so calls made
 * through manager.Persist reach these same methods and advance the same private counter. Most
 * operations call ErrorMessage first, and that call changes only the counter. No call order is
 * required, because nothing a caller does changes what later calls return.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using QUAVORIX.Persist.Base.Interfaces;
using QUAVORIX.Translation;

namespace QUAVORIX.Persist.Base.Mock
{
    /// <summary>
    /// Every interface is implemented explicitly, so those members can be called only through an
    /// interface reference, not through a DummyPersistence-typed variable.
    /// </summary>
    public class DummyPersistence :
        IPersistenceManager,
        IPersistenceOperations,
        IPersistenceBaseOperations,
        ITransactionOperations,
        ITableOperations,
        IFileOperations,
        IFeedOperations
    {
        /// <summary>
        /// Translated once per instance; ErrorMessage never reads it.
        /// </summary>
        readonly string _errorMessage = Trl.T("The Persistence Layer is not initialized.");
        /// <summary>
        /// Changed only by ErrorMessage after construction, so after any number of calls it holds
        /// 1, 2 or 3. Every method that calls ErrorMessage advances it, whichever interface the
        /// call came through.
        /// </summary>
        private int _errorCounter;

        public DummyPersistence()
        {
            // Counter for ErrorMessage, which cycles it 3, 2, 1 and back to 3.
            _errorCounter = 3;
        }


        /// <summary>
        /// Each read builds a new empty dictionary, so entries a caller adds are lost on the next
        /// read. Only this public property is reached through a DummyPersistence-typed variable.
        /// </summary>
        public Dictionary<string, string> PersistenceConfiguration => new Dictionary<string, string>();

        /// <summary>
        /// Stays false even after InitPersistence, because no member sets any loaded state.
        /// </summary>
        bool IPersistenceManager.IsLoaded()
        {
            return false;
        }

        bool IPersistenceBaseOperations.IsOfflineSynching()
        {
            return false;
        }


        /// <summary>
        /// Always reports failure, so callers see initialisation did not succeed.
        /// </summary>
        async Task<bool> IPersistenceManager.InitPersistence(Dictionary<string, string> localPersistenceParams,
            List<Dictionary<string, string>> remotePersistences, bool initRemotes, bool runsLocally,
            string applicationFilePath)
        {
            // All parameters are ignored, so no configuration is read or checked.
            ErrorMessage();
            // Task.FromResult is already complete, so the await returns false at once without
            // suspending.
            return await Task.FromResult(false).ConfigureAwait(false);
        }

        void IPersistenceManager.InitOffline(string applicationFilesPath)
        {
        }

        void IPersistenceManager.DisablePersistence()
        {
        }

        /// <summary>
        /// The interface's own copy, used by callers holding an IPersistenceManager, also returns a
        /// new empty dictionary on every read.
        /// </summary>
        Dictionary<string, string> IPersistenceManager.PersistenceConfiguration => new Dictionary<string, string>();

        /// <summary>
        /// The same object serves as its own operations interface.
        /// </summary>
        IPersistenceOperations IPersistenceManager.Persist => this;
        
        /// <summary>
        /// Both solver properties ignore assignment and always read null, so callers must handle a
        /// missing solver.
        /// </summary>
        Func<ITableDocument, ITableDocument> ITableOperations.TableConflictSolver
        {
            // A solver assigned through the setter is never kept.
            get => null;
            set
            {
            }
        }

        Func<ITransactionDocument, ITransactionDocument, ITableDocument> ITableOperations.MergeTransactions
        {
            get => null;
            set
            {
            }
        }
        
        /// <summary>
        /// Separate from IPersistenceManager.IsLoaded, but it gives the same constant false.
        /// </summary>
        bool IPersistenceBaseOperations.IsLoaded()
        {
            return false;
        }

        IResponse IPersistenceBaseOperations.CheckIsAlive()
        {
            ErrorMessage();
            // A default response is returned rather than an exception, so callers learn of the
            // failure only from what the response holds.
            return DummyResponse.Default;
        }

        void IPersistenceBaseOperations.DebugStartPersistence(Dictionary<string, string> localPersistenceParams)
        {
            ErrorMessage();
        }

        void IPersistenceBaseOperations.StopPersistence(bool all)
        {
            ErrorMessage();
        }

        IResponse IPersistenceBaseOperations.DeleteRecord<T>(string guid, string rev)
        {
            ErrorMessage();
            return DummyResponse.Default;
        }

        Task<IResponse> IPersistenceBaseOperations.DeleteRecordAsync<T>(string guid, string rev)
        {
            ErrorMessage();
            // No async keyword is needed: the completed task is built directly and carries the
            // same default response as the synchronous overload.
            return Task.FromResult(DummyResponse.Default);
        }

        IResponse ITransactionOperations.DeleteTransaction(ITransactionDocument transactionDocument)
        {
            ErrorMessage();
            return DummyResponse.Default;
        }

        IResponse ITransactionOperations.DeleteTransaction(string guid, string rev)
        {
            ErrorMessage();
            return DummyResponse.Default;
        }

        Task<IResponse> ITransactionOperations.DeleteDocumentAsync<T>(string guid, string rev)
        {
            ErrorMessage();
            return Task.FromResult(DummyResponse.Default);
        }

        IResponse IPersistenceBaseOperations.GetAvailableDatabases(out List<string> databases)
        {
            ErrorMessage();
            // Unlike the out lists further down, which are set to empty instances, this out list
            // is null, so callers must check it before enumerating.
            databases = null;
            return DummyResponse.Default;
        }

        IConflictContainer IPersistenceBaseOperations.GetConflicts<T>(string guid)
        {
            ErrorMessage();
            // Conflict queries return DummyConflict.Default, so callers get a container object
            // instead of null.
            return DummyConflict.Default;
        }

        Task<IConflictContainer> IPersistenceBaseOperations.GetConflictsAsync<T>(string guid)
        {
            ErrorMessage();
            return Task.FromResult(DummyConflict.Default);
        }

        /// <summary>
        /// Unlike its siblings this does not call ErrorMessage; data is always default(T).
        /// </summary>
        IResponse IPersistenceBaseOperations.GetRecord<T>(string guid, out T data, string rev)
        {
            // default(T) is null for reference types and zero or the all-default value for value
            // types.
            data = default(T);
            return DummyResponse.Default;
        }

        Task<(IResponse, T)> IPersistenceBaseOperations.GetRecordAsync<T>(string guid, string rev)
        {
            ErrorMessage();
            // The as IResponse cast types the tuple as (IResponse, T), matching the declared Task
            // result type.
            return Task.FromResult((DummyResponse.Default as IResponse, default(T)));
        }

        List<T> IPersistenceBaseOperations.GetRecords<T>()
        {
            ErrorMessage();
            // Each call returns a new empty list, so a caller that adds items does not affect
            // later results.
            return new List<T>();
        }

        Task<List<T>> IPersistenceBaseOperations.GetRecordsAsync<T>()
        {
            ErrorMessage();
            return Task.FromResult(new List<T>());
        }

        List<ITransactionDocument> ITransactionOperations.GetTransactions()
        {
            ErrorMessage();
            return new List<ITransactionDocument>();
        }

        List<ITransactionDocument> ITransactionOperations.GetTransactionsByOperator(int operatorId)
        {
            ErrorMessage();
            return new List<ITransactionDocument>();
        }

        IResponse ITransactionOperations.ResumeOperator(int operatorId, out ITransactionDocument transactionDocument)
        {
            ErrorMessage();
            // The out document is null, so code that resumes an operator must handle a missing
            // transaction.
            transactionDocument = null;
            return DummyResponse.Default;
        }

        IResponse ITransactionOperations.ResumeTransaction(string guid, out ITransactionDocument transactionDocument)
        {
            ErrorMessage();
            transactionDocument = null;
            return DummyResponse.Default;
        }

        IResponse IPersistenceBaseOperations.SaveRecord<T>(T persistence, byte[] attachment)
        {
            ErrorMessage();
            // The record and attachment are dropped; nothing is stored, and a later GetRecord
            // still yields default(T).
            return DummyResponse.Default;
        }

        Task<IResponse> IPersistenceBaseOperations.SaveRecordAsync<T>(T persistence,
            byte[] attachment)
        {
            ErrorMessage();
            return Task.FromResult(DummyResponse.Default);
        }

        IResponse ITransactionOperations.SuspendTransaction(ITransactionDocument transactionDocument)
        {
            ErrorMessage();
            return DummyResponse.Default;
        }

        void IPersistenceBaseOperations.AddRemoveNode(bool newNodeAdded,
            Dictionary<string, string> persistenceConfig, bool continuousSync)
        {
            ErrorMessage();
        }


        IResponse ITableOperations.SuspendTransactionOnTable(ITableDocument pt)
        {
            ErrorMessage();
            return DummyResponse.Default;
        }

        IResponse ITableOperations.ResumeTransactionOnTable(int tableId, int billNum, out ITableDocument pt,
            out List<string> allGuids)
        {
            ErrorMessage();
            // The table document is null while allGuids is empty, so only the list can be used
            // without a check.
            pt = null;
            // Out lists are given empty instances rather than null so callers can iterate them
            // directly.
            allGuids = new List<string>();
            return DummyResponse.Default;
        }

        IResponse ITableOperations.ResumeTransactionOnTable(string guid, out ITableDocument pt)
        {
            ErrorMessage();
            pt = null;
            return DummyResponse.Default;
        }

        IResponse ITableOperations.DeleteTransactionOnTable(ITableDocument pt)
        {
            ErrorMessage();
            return DummyResponse.Default;
        }

        IResponse ITableOperations.DeleteTransactionOnTable(string guid, string rev, int tableId, int billNum)
        {
            ErrorMessage();
            return DummyResponse.Default;
        }

        /// <summary>
        /// Returns null, not an empty list, unlike GetTransactions.
        /// </summary>
        List<ITableDocument> ITableOperations.GetTransactionOnTables()
        {
            ErrorMessage();
            // Callers that enumerate this result without a null check will throw a
            // NullReferenceException.
            return null;
        }

        void IFileOperations.WriteLocalFiles(object sender, EventArgs e)
        {
            ErrorMessage();
        }

        IConflictContainer IPersistenceBaseOperations.GetDocumentConflicts<T>(string guid)
        {
            ErrorMessage();
            return DummyConflict.Default;
        }

        /// <summary>
        /// ReadFile and GetTableFiles return null, so callers must check before use.
        /// </summary>
        byte[] IFileOperations.ReadFile(string fileName)
        {
            ErrorMessage();
            return null;
        }

        string[] IFileOperations.GetTableFiles(string tablesRoot, string v)
        {
            ErrorMessage();
            return null;
        }

        T IPersistenceManager.DocumentInstance<T>()
        {
            ErrorMessage();
            // As in GetRecord, this is null for reference types, so no document object is ever
            // created.
            return default(T);
        }

        IResponse IPersistenceBaseOperations.DeleteConflicts<T>(string guid, List<IConflict> conflicts)
        {
            ErrorMessage();
            return DummyResponse.Default;
        }

        IResponse ITableOperations.ResumeJoinResultFromDeletedGuid(string guid, out ITableDocument tableDocument,
            out IConflict conflict, out List<string> allGuids)
        {
            // All out parameters are assigned before ErrorMessage runs; the order has no effect,
            // since ErrorMessage only changes the counter.
            tableDocument = null;
            conflict = null;
            allGuids = new List<string>();
            ErrorMessage();
            return DummyResponse.Default;
        }

        IResponse ITableOperations.ResumeFromDeletedGuid(string guid, out ITableDocument tableDocument,
            out IConflict conflict)
        {
            tableDocument = null;
            conflict = null;
            ErrorMessage();
            return DummyResponse.Default;
        }

        /// <summary>
        /// Reports that this instance does not own a persistence layer.
        /// </summary>
        bool IPersistenceManager.IsOwner => false;

        /// <summary>
        /// There is no change feed, so code that subscribes to DatabaseChanges must handle null.
        /// </summary>
        IPersistenceObservable IFeedOperations.DatabaseChanges => null;

        IResponse IFeedOperations.GetFeedToDocument(EventArgs e, out ITableDocument tableDocument, out bool deleted)
        {
            tableDocument = null;
            // deleted is false, so a caller cannot mistake the empty result for a deletion.
            deleted = false;
            ErrorMessage();
            return DummyResponse.Default;
        }

        IResponse ITableOperations.GetSuspendedTablesBillNumbers(int shopId, out List<ITableDocument> tables,
            out Dictionary<int, List<int>> bills, int tableId)
        {
            // Empty collections for tables and bills so callers can enumerate without null checks.
            tables = new List<ITableDocument>();
            // The dictionary keys and value lists stay empty; the shopId and tableId filters are
            // ignored.
            bills = new Dictionary<int, List<int>>();
            ErrorMessage();
            return DummyResponse.Default;
        }

        IResponse IFeedOperations.GetFeedToDocuments(EventArgs e, out List<(ITableDocument, bool)> documents)
        {
            // Empty rather than null, so a loop over the feed documents simply does nothing.
            documents = new List<(ITableDocument, bool)>();
            ErrorMessage();
            return DummyResponse.Default;
        }

        /// <summary>
        /// Only decrements and wraps the counter; it neither logs nor throws.
        /// </summary>
        private void ErrorMessage()
        {
            // Worked example: starting from 3, successive calls leave 2, then 1, then 0, which the
            // check below turns back into 3.
            _errorCounter -= 1;
            if (_errorCounter <= 0)
            {
                // Resetting at or below zero keeps the counter from running on into negative
                // values, however many calls are made.
                _errorCounter = 3;
            }
        }
    }
}
