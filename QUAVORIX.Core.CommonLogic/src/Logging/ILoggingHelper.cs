/*
 * Trace and exception logging; the longer LogException adds a message and an optional dialog.
 */
using System;

namespace QUAVORIX.Core.CommonLogic.Logging
{
    public interface ILoggingHelper
    {
        void Trc(string message);

        void LogException(Exception ex);

        void LogException(Exception ex, string extraMessage, bool showDialog = false);
    }
}
