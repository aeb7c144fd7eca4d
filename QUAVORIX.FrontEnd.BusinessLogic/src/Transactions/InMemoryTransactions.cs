/*
 * Keeps transactions in a static dictionary keyed by GUID, so every instance shares one
 * process-wide store.
 */
using System.Collections.Generic;

namespace QUAVORIX.FrontEnd.BusinessLogic.Transactions
{
    public class InMemoryTransactions : Adapters.Repositories.ITransactionsRepository
    {
        private static readonly Dictionary<string, Transaction> _transactions = new Dictionary<string, Transaction>();

        public Transaction Get(string transactionGuid)
        {
            if (_transactions.ContainsKey(transactionGuid))
            {
                return _transactions[transactionGuid];
            }

            return null;
        }

        public void Add(Transaction transaction)
        {
            // Dictionary.Add throws on a GUID that is already stored or on a null GUID.
            _transactions.Add(transaction.GUID, transaction);
        }
    }
}
