/*
 * Fields shared by every persisted document: id, revision, deletion flag, nullable operator, shop
 * and till ids, and an operation date.
 */
using System;

namespace QUAVORIX.Persist.Base.Interfaces
{
    public interface IDocument
    {
        string Id { get; set; }
        string Rev { get; set; }

        bool CouchDeleted { get; set; }
        int? OperatorId { get; set; }
        int? ShopId { get; set; }
        int? TillId { get; set; }
        DateTime OperationDate { get; set; }
    }
}
