/*
 * Default transaction filter whose list delegates accept every transaction and whose storno and
 * treasury checks always return false. Each behaviour can be narrowed by overriding one virtual
 * member, as TransactionFilterNF525 does.
 */
using System;
using QUAVORIX.FrontEnd.LocalDatabase;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public class TransactionFilterBase : ITransactionFilter
    {
        protected BLogic BL;

        public TransactionFilterBase(BLogic bl)
        {
            BL = bl;
        }
        public virtual bool FilterDelegateNotInvoiced(LocalDB.TransactionListElement transaction)
        {
            return true;
        }

        public virtual bool FilterDelegateInvoiced(LocalDB.TransactionListElement transaction)
        {
            return true;
        }

        public virtual bool FilterDelegateAsStorno(LocalDB.TransactionListElement transaction)
        {
            // Keeps transactions that are not stornos; with the base IsTransactionAStorno, this
            // accepts every element.
            return !IsTransactionAStorno(transaction.BookkeepingDate, transaction.TransNum);
        }

        public virtual bool IsTransactionInvoiced(DateTime transDate, int transNum)
        {
            // The lookup uses only the transaction number, with DateTime.MinValue passed, so
            // transDate plays no part; a number that is not found or cannot be retrieved counts as
            // not invoiced.
            string TID = BL.DB.FindTransaction(transNum, false, true, DateTime.MinValue); // Find open trans. first
            if (TID != null)
            {
                Transaction trans = BL.DBM.Suspensions.RetrieveTransaction(TID, false); // peek at the data
                if (trans != null)
                {
                    return trans.InvoiceNum != 0;
                }
            }
            return false;
        }
        public virtual bool IsTransactionTreasuryMovement(DateTime transDate, int transNum)
        {
            return false;
        }
        public virtual bool IsTransactionAStorno(DateTime transDate, int transNum)
        {
            return false;
        }
    }
};
