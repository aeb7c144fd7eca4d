using System;

namespace QUAVORIX.FrontEnd.IO.Ports
{
    /// <summary>
    /// A fault of a printer queue or of a job in it; <see cref="SystemMessage"/> holds the system
    /// error text when there is one.
    /// </summary>
    public class QueuePortException : ApplicationException
    {
        public QueuePortException(string message, string systemMessage = null)
            : base(message)
        {
            SystemMessage = systemMessage;
        }

        public string SystemMessage { get; private set; }
    }
}
