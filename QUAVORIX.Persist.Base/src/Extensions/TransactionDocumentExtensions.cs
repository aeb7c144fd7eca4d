/*
 * Records a till id on a transaction document's DeserializeExceptionTills list, creating the list
 * on first use and keeping each id at most once.
 */
using System.Collections.Generic;
using QUAVORIX.Persist.Base.Interfaces;

namespace QUAVORIX.Persist.Base.Extensions
{
    public static class TransactionDocumentExtensions
    {
        public static void AddToExceptionTills(this ITransactionDocument td, int tillId)
        {
            // A new list cannot already hold the id, so only an existing list is checked for
            // duplicates.
            if (td.DeserializeExceptionTills == null)
            {
                td.DeserializeExceptionTills = new List<int>();
            }
            else
            {
                if (td.DeserializeExceptionTills.Contains(tillId))
                {
                    return;
                }
            }
            
            td.DeserializeExceptionTills.Add(tillId);
        }
    }
}
