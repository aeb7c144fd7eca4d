/*
 * Table-specific operations: suspend, resume, delete and list table transactions, and resume from
 * deleted guids while returning any conflict. Callers can assign delegates that resolve a table
 * conflict or merge two transactions into a table document. Results come back through out
 * parameters next to an IResponse status.
 */
using System;
using System.Collections.Generic;

namespace QUAVORIX.Persist.Base.Interfaces
{
    // Additional operations with Tables specified documents
    public interface ITableOperations
    {
        IResponse SuspendTransactionOnTable(ITableDocument tableDocument);
        /// <summary>
        /// Finds the document by table id and bill number instead of a guid, and also returns a
        /// list of guids.
        /// </summary>
        IResponse ResumeTransactionOnTable(int tableId, int billNum, out ITableDocument tableDocument, out List<string> allGuids);
        IResponse ResumeTransactionOnTable(string guid, out ITableDocument tableDocument);
        IResponse DeleteTransactionOnTable(ITableDocument tableDocument);

        /// <summary>
        /// Deletes using identifiers alone, which needs the revision as well as the table and bill
        /// numbers.
        /// </summary>
        IResponse DeleteTransactionOnTable(string guid, string rev, int tableId, int billNum);

        List<ITableDocument> GetTransactionOnTables();

        /// <summary>
        /// Same as ResumeFromDeletedGuid, plus an extra out list of guids.
        /// </summary>
        IResponse ResumeJoinResultFromDeletedGuid(string guid, out ITableDocument tableDocument, out IConflict conflict, out List<string> allGuids);

        IResponse ResumeFromDeletedGuid(string guid, out ITableDocument tableDocument, out IConflict conflict);

        /// <summary>
        /// Replaceable function that takes a table document and returns one.
        /// </summary>
        Func<ITableDocument, ITableDocument> TableConflictSolver { get; set; }

        /// <summary>
        /// Replaceable function that combines two transaction documents into one table document.
        /// </summary>
        Func<ITransactionDocument, ITransactionDocument, ITableDocument> MergeTransactions { get; set; }

        /// <summary>
        /// tableId is optional and defaults to 0. Tables come back as a list and bills as a
        /// dictionary of int lists keyed by int.
        /// </summary>
        IResponse GetSuspendedTablesBillNumbers(int shopId, out List<ITableDocument> tables, out Dictionary<int, List<int>> bills, int tableId = 0);
    }
}
