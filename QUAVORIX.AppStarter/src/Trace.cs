using System;
using System.Collections.Generic;
using System.Linq;
using CoreTrace = QUAVORIX.Core.Debug.Trace;

namespace QUAVORIX.AppStarter
{
    /// <summary>
    /// The AppStarter's tracer: the calls it makes, written through QUAVORIX.Core.Debug.Trace into
    /// the daily files under TracePath.
    /// </summary>
    internal static class Trace
    {
        public static string TracePath
        {
            get { return CoreTrace.TracePath; }
            set { CoreTrace.TracePath = value; }
        }

        public static string TraceFilePrefix
        {
            get { return CoreTrace.TraceFilePrefix; }
            set { CoreTrace.TraceFilePrefix = value; }
        }

        public static void Trc(string message) => CoreTrace.Trc(message);
        public static void Trc(string format, params object[] args) => CoreTrace.Trc(format, args);
        public static void TrcFull(string message) => CoreTrace.TrcFull(message);
        public static void TrcFull(string format, params object[] args) => CoreTrace.TrcFull(format, args);
        public static void Log(string message) => CoreTrace.Log(message);
        public static void Log(string format, params object[] args) => CoreTrace.Log(format, args);
        public static void LogException(Exception ex) => CoreTrace.LogException(ex);
        public static void LogException(Exception ex, string extraMessage, bool showDialog) => CoreTrace.LogException(ex, extraMessage, showDialog);

        /// <summary>
        /// The first maxCount items separated by ", ", followed by "..." when the list is longer.
        /// </summary>
        public static string ToTraceString(this IEnumerable<string> items, int maxCount)
        {
            var list = items.ToList();
            return string.Join(", ", list.Take(maxCount)) + (list.Count > maxCount ? ", ..." : "");
        }
    }
}
