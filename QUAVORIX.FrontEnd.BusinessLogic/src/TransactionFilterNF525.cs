/*
 * NF525 variant of the transaction filter that reads invoice state from each list element and
 * derives storno and treasury-movement status by loading the stored transaction. The invoice
 * delegates need no database access, but FilterDelegateAsStorno combines the invoice check with
 * IsTransactionAStorno, which does a lookup per element.
 */
using System;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public class TransactionFilterNF525 : TransactionFilterBase, ITransactionFilter
    {
        public TransactionFilterNF525(BLogic bl) : base(bl)
        { }
        public override bool FilterDelegateNotInvoiced(LocalDB.TransactionListElement transaction)
        {
            return transaction.InvoiceNum == 0;
        }

        public override bool FilterDelegateInvoiced(LocalDB.TransactionListElement transaction)
        {
            return transaction.InvoiceNum != 0;
        }

        public override bool FilterDelegateAsStorno(LocalDB.TransactionListElement transaction)
        {
            // Example: an element with InvoiceNum 0 whose stored transaction has no StornoDetails
            // passes, while one with InvoiceNum 5 is rejected without any lookup because of
            // short-circuit evaluation.
            return transaction.InvoiceNum == 0 && !IsTransactionAStorno(transaction.BookkeepingDate, transaction.TransNum);
        }
        public override bool IsTransactionTreasuryMovement(DateTime transDate, int transNum)
        {
            string TID = BL.DB.FindTransaction(transNum, false, true, DateTime.MinValue); // Find open trans. first
            if (TID != null)
            {
                Transaction trans = BL.DBM.Suspensions.RetrieveTransaction(TID, false); // peek at the data
                if (trans != null)
                {
                    return trans.NF525DocumentType == NF525TransactionType.TreasuryMovement;
                }
            }
            return false;
        }
        public override bool IsTransactionAStorno(DateTime transDate, int transNum)
        {
            string TID = BL.DB.FindTransaction(transNum, false, true, DateTime.MinValue); // Find open trans. first
            if (TID != null)
            {
                Transaction trans = BL.DBM.Suspensions.RetrieveTransaction(TID, false); // peek at the data
                if (trans != null)
                {
                    // Any StornoDetails object marks a storno; a transaction that is not found,
                    // cannot be retrieved or has no details gives false.
                    if (trans.StornoDetails != null)
                        return true;
                }
            }
            return false;
        }
    }
};
