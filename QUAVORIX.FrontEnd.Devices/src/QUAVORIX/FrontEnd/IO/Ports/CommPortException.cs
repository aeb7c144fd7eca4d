using System;

namespace QUAVORIX.FrontEnd.IO.Ports
{
    /// <summary>
    /// A port that cannot be opened or used. <see cref="Win32Error"/> holds the system error
    /// code (121 when a Bluetooth serial port has no connection).
    /// </summary>
    public class CommPortException : ApplicationException
    {
        public CommPortException(string message, int win32Error = 0, Exception inner = null)
            : base(message, inner)
        {
            Win32Error = win32Error;
        }

        public int Win32Error { get; private set; }
    }
}
