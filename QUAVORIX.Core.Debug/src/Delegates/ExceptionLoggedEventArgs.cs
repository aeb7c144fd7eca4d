using System;

namespace QUAVORIX.Core.Debug.Delegates
{
    /// <summary>
    /// Raised by Trace.LogException after the exception is written, so that a program may show it.
    /// </summary>
    public class ExceptionLoggedEventArgs : EventArgs
    {
        public Exception Exception { get; }
        public string ExtraMessage { get; }
        public bool ShowDialog { get; }

        public ExceptionLoggedEventArgs(Exception exception, string extraMessage, bool showDialog)
        {
            Exception = exception;
            ExtraMessage = extraMessage;
            ShowDialog = showDialog;
        }
    }
}
