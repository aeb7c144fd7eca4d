using System;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading;
using QUAVORIX.Core.Debug;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.IO.Ports
{
    /// <summary>
    /// Serial port of a device, over System.IO.Ports. The port text is the port name, optionally
    /// followed by ':' and baud rate, parity, data bits and stop bits separated by commas, e.g.
    /// "COM1", "COM2:19200,E,7,1" or "/dev/ttyS0:9600,N,8,1"; missing values are 9600,N,8,1.
    /// The port is opened by the constructor, which throws CommPortException when it cannot.
    /// </summary>
    public class SerialPort : PortBase
    {
        public enum Handshaking
        {
            None,
            XonXoff,
            Hardware,
            HardwareCTSOnly
        }

        private readonly System.IO.Ports.SerialPort port;
        private readonly Handshaking handshaking;

        public SerialPort(string parameters, string deviceName)
            : this(parameters, deviceName, Handshaking.None)
        {
        }

        public SerialPort(string parameters, string deviceName, Handshaking handshaking)
            : base(null, deviceName)
        {
            if (string.IsNullOrWhiteSpace(parameters))
            {
                throw new CommPortException(Trl.T("Port not defined for device {0}", deviceName));
            }
            // "/dev/ttyS0:..." and "COM1:..." both split at the first ':' after the name.
            int colon = parameters.IndexOf(':');
            PortName = (colon < 0 ? parameters : parameters.Substring(0, colon)).Trim();
            string[] values = colon < 0 ? new string[0] : parameters.Substring(colon + 1).Split(',');
            string Value(int i, string defaultValue) => i < values.Length && values[i].Trim() != "" ? values[i].Trim() : defaultValue;

            this.handshaking = handshaking;
            port = new System.IO.Ports.SerialPort(PortName);
            port.BaudRate = int.Parse(Value(0, "9600"), CultureInfo.InvariantCulture);
            switch (Value(1, "N").ToUpperInvariant()[0])
            {
                case 'E': port.Parity = Parity.Even; break;
                case 'O': port.Parity = Parity.Odd; break;
                case 'M': port.Parity = Parity.Mark; break;
                case 'S': port.Parity = Parity.Space; break;
                default: port.Parity = Parity.None; break;
            }
            port.DataBits = int.Parse(Value(2, "8"), CultureInfo.InvariantCulture);
            switch (Value(3, "1"))
            {
                case "1.5": port.StopBits = StopBits.OnePointFive; break;
                case "2": port.StopBits = StopBits.Two; break;
                default: port.StopBits = StopBits.One; break;
            }
            port.Handshake = handshaking == Handshaking.XonXoff ? Handshake.XOnXOff
                : handshaking == Handshaking.Hardware ? Handshake.RequestToSend : Handshake.None;
            port.DtrEnable = true;
            port.RtsEnable = handshaking != Handshaking.Hardware;
            port.WriteTimeout = 5000;
            PortParameters = string.Format(CultureInfo.InvariantCulture, "{0}:{1},{2},{3},{4}", PortName, port.BaudRate,
                port.Parity.ToString()[0], port.DataBits, Value(3, "1"));

            if (!Open())
            {
                throw new CommPortException(Trl.T("Cannot open port {0} for {1}:\n{2}", PortName, deviceName, lastError?.Message), Win32ErrorOf(lastError), lastError);
            }
        }

        private Exception lastError;

        /// <summary>Port and settings in use, e.g. "COM1:9600,N,8,1".</summary>
        public string PortParameters { get; private set; }

        public override bool Opened
        {
            get { return port.IsOpen; }
        }

        /// <summary>Clear To Send line of the port (false while closed).</summary>
        public bool CTS
        {
            get { return port.IsOpen && port.CtsHolding; }
        }

        public override bool Open()
        {
            if (port.IsOpen)
            {
                return true;
            }
            try
            {
                port.Open();
                return true;
            }
            catch (Exception ex)
            {
                lastError = ex;
                Trace.Trc("Port {0} of {1} not opened: {2}", PortName, DeviceName, ex.Message);
                return false;
            }
        }

        public override void Close()
        {
            try
            {
                if (port.IsOpen)
                {
                    port.Close();
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
        }

        /// <summary>
        /// Open and, with hardware handshaking, CTS high; waits up to <paramref name="timeout"/> ms.
        /// </summary>
        public override bool IsReady(int timeout)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeout);
            while (true)
            {
                bool ready = port.IsOpen && (handshaking != Handshaking.Hardware && handshaking != Handshaking.HardwareCTSOnly || port.CtsHolding);
                if (ready || DateTime.Now >= end)
                {
                    return ready;
                }
                Thread.Sleep(10);
            }
        }

        public override bool Send(byte[] data, int length)
        {
            if (data == null)
            {
                return true;
            }
            if (!port.IsOpen && !Open())
            {
                return false;
            }
            try
            {
                port.Write(data, 0, length);
                return true;
            }
            catch (Exception ex)
            {
                Trace.Trc("Send on {0} ({1}) failed: {2}", PortName, DeviceName, ex.Message);
                return false;
            }
        }

        public bool Send(char data)
        {
            return Send(TextEncoder.GetBytes(new[] { data }));
        }

        /// <summary>Drops the bytes waiting in both directions.</summary>
        public void ClearBuffers()
        {
            if (port.IsOpen)
            {
                port.DiscardInBuffer();
                port.DiscardOutBuffer();
            }
        }

        /// <summary>Number of received bytes not read yet.</summary>
        public int BytesInRxQueue()
        {
            return port.IsOpen ? port.BytesToRead : 0;
        }

        /// <summary>
        /// Reads one byte, waiting up to <paramref name="timeout"/> ms; 0 takes only a byte
        /// already received.
        /// </summary>
        public bool Read(out byte data, int timeout)
        {
            data = 0;
            if (!port.IsOpen || timeout <= 0 && port.BytesToRead == 0)
            {
                return false;
            }
            try
            {
                port.ReadTimeout = Math.Max(timeout, 1);
                int value = port.ReadByte();
                if (value < 0)
                {
                    return false;
                }
                data = (byte)value;
                return true;
            }
            catch (TimeoutException)
            {
                return false;
            }
            catch (IOException ex)
            {
                Trace.Trc("Read on {0} ({1}) failed: {2}", PortName, DeviceName, ex.Message);
                return false;
            }
        }

        /// <summary>Takes a byte already received, without waiting.</summary>
        public bool Read(out byte data)
        {
            return Read(out data, 0);
        }

        public bool Read(out char data, int timeout)
        {
            byte b;
            bool result = Read(out b, timeout);
            data = result ? TextEncoder.GetChars(new[] { b })[0] : '\0';
            return result;
        }

        public bool Read(out char data)
        {
            return Read(out data, 0);
        }

        /// <summary>
        /// Reads text up to one of <paramref name="terminators"/>, which is not kept; false when
        /// none comes within <paramref name="timeout"/> ms (the text read so far is given back).
        /// </summary>
        public bool Read(out string data, int timeout, params char[] terminators)
        {
            var text = new StringBuilder();
            DateTime end = DateTime.Now.AddMilliseconds(timeout);
            char c;
            while (Read(out c, Math.Max(0, (int)(end - DateTime.Now).TotalMilliseconds)))
            {
                if (Array.IndexOf(terminators, c) >= 0)
                {
                    data = text.ToString();
                    return true;
                }
                text.Append(c);
            }
            data = text.ToString();
            return false;
        }

        /// <summary>
        /// Skips received bytes until one of <paramref name="expected"/> comes; false when none
        /// comes within <paramref name="timeout"/> ms.
        /// </summary>
        public bool WaitFor(out byte data, int timeout, params byte[] expected)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeout);
            while (Read(out data, Math.Max(0, (int)(end - DateTime.Now).TotalMilliseconds)))
            {
                if (Array.IndexOf(expected, data) >= 0)
                {
                    return true;
                }
            }
            data = 0;
            return false;
        }

        public bool WaitFor(out char data, int timeout, params char[] expected)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeout);
            while (Read(out data, Math.Max(0, (int)(end - DateTime.Now).TotalMilliseconds)))
            {
                if (Array.IndexOf(expected, data) >= 0)
                {
                    return true;
                }
            }
            data = '\0';
            return false;
        }

        private static int Win32ErrorOf(Exception ex)
        {
            return ex is IOException ? ex.HResult & 0xFFFF : 0;
        }
    }
}
