/*
 * Adds transactions and retrieves one by its transaction GUID string.
 */
using QUAVORIX.SharedLogic;

namespace QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories
{
    public interface ITransactionsRepository
    {
        Transaction Get(string transactionGuid);

        void Add(Transaction transaction);
    }
}
