/*
 * A persisted transaction that can be shown to the user. It holds the serialized transaction,
 * totals and counts, transaction date, ids of conflicts and deleted conflicts, and a till id list.
 * IsSame compares it with another transaction or with a conflict.
 */
using System;
using System.Collections.Generic;
using QUAVORIX.FrontEnd.SharedClasses.Persistence;

namespace QUAVORIX.Persist.Base.Interfaces
{
    public interface ITransactionDocument : IDocument, IDisplayToUser
    {
        decimal Total { get; set; }
        int ArticlesCount { get; set; }
        int SubItemsCount { get; set; }
        string Transaction { get; set; }
        DateTime TransDate { get; set; }
        List<int> DeserializeExceptionTills { get; set; }
        string[] Conflicts { get; set; }
        string[] DeletedConflicts { get; set; }

        bool IsSame(ITransactionDocument transactionDocument);
        bool IsSame(IConflict conflict);
        bool IsOperatorSuspend { get; set; }
    }
}
