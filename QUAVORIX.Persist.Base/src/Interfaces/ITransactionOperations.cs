/*
 * Ticket operations on top of the base store operations: suspend, resume by guid or by operator,
 * and list all transactions or those of one operator. Deletes work from a document or from guid
 * and revision, plus a generic async delete.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace QUAVORIX.Persist.Base.Interfaces
{
    // Additional operations with Tickets specified documents
    public interface ITransactionOperations : IPersistenceBaseOperations
    {
        IResponse SuspendTransaction(ITransactionDocument transaction);
        IResponse ResumeTransaction(string guid, out ITransactionDocument transaction);
        IResponse ResumeOperator(int operatorId, out ITransactionDocument transaction);
        List<ITransactionDocument> GetTransactions();

        List<ITransactionDocument> GetTransactionsByOperator(int operatorId);

        IResponse DeleteTransaction(ITransactionDocument transaction);
        IResponse DeleteTransaction(string guid, string rev);
        /// <summary>
        /// Unlike DeleteRecordAsync in the base interface, T has no constraint and rev is required.
        /// </summary>
        Task<IResponse> DeleteDocumentAsync<T>(string guid, string rev);
    }
}
