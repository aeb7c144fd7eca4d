/*
 * Forwards persistence-layer messages and exceptions to the core Trace, adding a
 * "PersistenceLayer" prefix or suffix so their origin shows in the log.
 */
using System;
using System.Linq;
using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities;

namespace QUAVORIX.Persist.Base.Extensions
{
    public static class PersistTrace
    {
        public static void Trc(string text)
        {
            QUAVORIX.Core.Debug.Trace.Trc($"PersistenceLayer: {text}");
        }
        public static void LogException(Exception ex)
        {
            QUAVORIX.Core.Debug.Trace.LogException(ex, " --> from PersistenceLayer.", false);
        }

        public static void TrcFull(string text)
        {
            QUAVORIX.Core.Debug.Trace.TrcFull($"PersistenceLayer: {text}");
        }
    }
}
