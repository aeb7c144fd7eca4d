using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Messaging;

namespace QUAVORIX.FrontEnd.LocalDatabase
{
    public partial class SuspensionsManager
    {
        /// <summary>
        /// Synchronizes the suspended tables with the given tills (all active tills when null),
        /// on a background thread when asked.
        /// </summary>
        public void SynchronizeAllTables(List<MessageQueueManager> queues, bool inBackground)
        {
            if (BL.MSP == null || !BL.MSP.Started)
                return;
            List<MessageQueueManager> list = queues ?? (BL.MSP.ActiveQueues ?? new MessageQueueManager[0]).ToList();
            Transaction currentTransaction = BL.CurrentTransaction;
            if (inBackground)
                ThreadPool.QueueUserWorkItem(state => SynchronizeAllTablesBackground(state, currentTransaction), list);
            else
                SynchronizeAllTablesBackground(list, currentTransaction);
        }

        /// <summary>
        /// The customer transactions suspended on cards: from the card server when it is online,
        /// otherwise from the local customer files.
        /// </summary>
        public List<Transaction> GetSuspendedCustomers()
        {
            var customers = new List<Transaction>();
            if (CardOnline)
            {
                byte[][] data = BL.DBM.Server.GetSuspendedCustomerTransactions(BL.DBM.DbAlias, DB.Shop.ID);
                foreach (byte[] item in data ?? new byte[0][])
                {
                    Transaction transaction = item == null ? null : RetrieveTransaction(item);
                    if (transaction != null)
                        customers.Add(transaction);
                }
            }
            else if (Directory.Exists(customersRoot))
            {
                foreach (string file in Directory.GetFiles(customersRoot, customerFilePattern))
                {
                    Transaction transaction = RetrieveTransaction(file);
                    if (transaction != null)
                        customers.Add(transaction);
                }
            }
            return customers;
        }

        /// <summary>
        /// When the transaction belongs to a card customer and a transaction is suspended on that
        /// card in the central database, the suspended one is merged into it: (true, merged).
        /// Otherwise (false, transaction).
        /// </summary>
        public (bool sucess, Transaction transaction) SyncTransaction(ref Transaction transaction)
        {
            if (transaction == null || string.IsNullOrEmpty(transaction.SuspendedCardNum) || !CardOnline)
                return (false, transaction);
            try
            {
                int shopID = transaction.SuspendedCardShopID;
                byte[] data = DB.GetCustomerSuspendedTransaction(transaction.SuspendedCardNum, ref shopID);
                if (data == null)
                    return (false, transaction);
                MergeTransactions(ref transaction, data);
                return (true, transaction);
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
                return (false, transaction);
            }
        }
    }
}
