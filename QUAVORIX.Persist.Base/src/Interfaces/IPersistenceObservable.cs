/*
 * Change notification with one event for single changes and one for lists, matching the two
 * ReportChanges overloads, plus a reset for each event's listeners.
 */
using System;
using System.Collections.Generic;

namespace QUAVORIX.Persist.Base.Interfaces
{
    public interface IPersistenceObservable
    {
        event EventHandler OnChanges;
        event EventHandler OnMultiChanges;

        void ReportChanges<T>(string change);
        void ReportChanges<T>(List<string> changes);

        void ResetRegisteredListenersOnChanges();
        void ResetRegisteredListenersOnMultiChanges();

    }
}
