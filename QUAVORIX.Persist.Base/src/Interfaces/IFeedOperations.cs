/*
 * Converts a change-feed event into one table document or several, each with a deleted flag, and
 * exposes the observable that raises those changes.
 */
using System;
using System.Collections.Generic;

namespace QUAVORIX.Persist.Base.Interfaces
{
    public interface IFeedOperations
    {
        IResponse GetFeedToDocument(EventArgs e, out ITableDocument document, out bool deleted);
        IResponse GetFeedToDocuments(EventArgs e, out List<(ITableDocument, bool)> documents);

        IPersistenceObservable DatabaseChanges { get; }


    }
}
