using System;
using System.Text;

namespace QUAVORIX.FrontEnd.IO.Ports
{
    /// <summary>
    /// What every device port offers its driver: open and close, readiness, and sending bytes
    /// or text. Text is turned into bytes with <see cref="TextEncoder"/>.
    /// </summary>
    public abstract class PortBase : IDisposable
    {
        protected PortBase(string portName, string deviceName)
        {
            PortName = portName;
            DeviceName = deviceName;
            TextEncoder = Encoding.GetEncoding(1252);
        }

        /// <summary>Name of the port as configured, e.g. COM1 or LPT1.</summary>
        public string PortName { get; protected set; }

        /// <summary>Name of the device on this port, used in messages and traces.</summary>
        public string DeviceName { get; protected set; }

        /// <summary>Encoding of the text sent and read; code page 1252 unless the driver sets one.</summary>
        public Encoding TextEncoder { get; set; }

        public abstract bool Opened { get; }

        public abstract bool Open();

        public abstract void Close();

        /// <summary>True when the device can take data now.</summary>
        public bool IsReady()
        {
            return IsReady(0);
        }

        /// <summary>Waits up to <paramref name="timeout"/> ms for the device to be ready.</summary>
        public abstract bool IsReady(int timeout);

        /// <summary>Sends the first <paramref name="length"/> bytes of <paramref name="data"/>.</summary>
        public abstract bool Send(byte[] data, int length);

        public bool Send(byte[] data)
        {
            return data == null || Send(data, data.Length);
        }

        public bool Send(byte data)
        {
            return Send(new[] { data }, 1);
        }

        public bool Send(string text)
        {
            return Send(TextEncoder.GetBytes(text));
        }

        public bool SendBytes(params byte[] data)
        {
            return Send(data);
        }

        public void Dispose()
        {
            Close();
            GC.SuppressFinalize(this);
        }
    }
}
