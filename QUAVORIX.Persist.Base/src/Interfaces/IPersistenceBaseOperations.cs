/*
 * Generic store operations for any IDocument: save, load, list and delete, each offered both
 * synchronously and as a task, plus conflict lookup and removal, load and liveness checks, and
 * start, stop and node control. Synchronous reads return data through out parameters next to an
 * IResponse status. The async versions put the data in the task result, and GetRecordAsync returns
 * a tuple of response and document.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using QUAVORIX.FrontEnd.SharedClasses.Persistence;

namespace QUAVORIX.Persist.Base.Interfaces
{
    // base operations with all persistence documents (tickets + tables)

    public interface IPersistenceBaseOperations
    {
        bool IsLoaded();
        bool IsOfflineSynching();

        IResponse CheckIsAlive();

        // save transaction as a record in db
        IResponse SaveRecord<T>(T persistence, byte[] attachment = null) where T : IDocument;
        /// <summary>
        /// Passing no attachment leaves it null, so the record is saved without one.
        /// </summary>
        Task<IResponse> SaveRecordAsync<T>(T persistence, byte[] attachment = null) where T : IDocument;

        // restore transaction from db
        IResponse GetRecord<T>(string guid, out T data, string rev = null) where T : IDocument;
        Task<(IResponse, T)> GetRecordAsync<T>(string guid, string rev = null) where T : IDocument;

        /// <summary>
        /// Restricted to transaction documents, while GetConflicts accepts any IDocument.
        /// </summary>
        IConflictContainer GetDocumentConflicts<T>(string guid) where T : ITransactionDocument;
        IConflictContainer GetConflicts<T>(string guid) where T : IDocument;

        Task<IConflictContainer> GetConflictsAsync<T>(string guid) where T : IDocument;

        /// <summary>
        /// Takes the conflicts to remove, for example the Conflicts list of a container returned by
        /// GetDocumentConflicts.
        /// </summary>
        IResponse DeleteConflicts<T>(string guid, List<IConflict> conflicts) where T : ITransactionDocument;

        // all full persistence documents of specified type
        List<T> GetRecords<T>() where T : IDocument;
        Task<List<T>> GetRecordsAsync<T>() where T : IDocument;

        /// <summary>
        /// The async delete returns its status as the task result, while DeleteRecord returns it
        /// directly.
        /// </summary>
        Task<IResponse> DeleteRecordAsync<T>(string guid, string rev = null) where T : IDocument;
        IResponse DeleteRecord<T>(string guid, string rev = null) where T : IDocument;

        /// <summary>
        /// The names found are returned through the out list, and the call's status is the
        /// IResponse.
        /// </summary>
        IResponse GetAvailableDatabases(out List<string> databases);

        void DebugStartPersistence(Dictionary<string, string> localPersistenceParams);
        void StopPersistence(bool stopAll);
        void AddRemoveNode(bool newNodeAdded, Dictionary<string, string> persistenceConfig, bool continuousSync = true);
    }
}
