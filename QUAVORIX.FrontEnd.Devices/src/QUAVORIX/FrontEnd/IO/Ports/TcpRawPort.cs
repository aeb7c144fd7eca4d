using System;
using System.Net.Sockets;
using QUAVORIX.Core.Debug;

namespace QUAVORIX.FrontEnd.IO.Ports
{
    /// <summary>
    /// Printer on a raw TCP port: Port=RAW://host:port (port 9100 when none is given).
    /// Connects on Open; the timeout in ms bounds the connection and each write.
    /// </summary>
    public class TcpRawPort : PortBase
    {
        private readonly string host;
        private readonly int tcpPort;
        private readonly int timeout;
        private TcpClient client;
        private NetworkStream stream;

        public TcpRawPort(string portName, int timeout, string deviceName)
            : base(portName, deviceName)
        {
            string address = portName.Substring("RAW://".Length).TrimEnd('/');
            int colon = address.LastIndexOf(':');
            host = colon < 0 ? address : address.Substring(0, colon);
            tcpPort = colon < 0 ? 9100 : int.Parse(address.Substring(colon + 1));
            this.timeout = timeout;
        }

        public bool PortIsOpen
        {
            get { return client != null && client.Connected; }
        }

        public override bool Opened
        {
            get { return PortIsOpen; }
        }

        public override bool Open()
        {
            if (PortIsOpen)
            {
                return true;
            }
            Close();
            try
            {
                client = new TcpClient { NoDelay = true, SendTimeout = timeout };
                if (!client.ConnectAsync(host, tcpPort).Wait(timeout))
                {
                    Close();
                    return false;
                }
                stream = client.GetStream();
                return true;
            }
            catch (Exception ex)
            {
                Trace.Trc("{0}: cannot connect to {1}:{2}: {3}", DeviceName, host, tcpPort, ex.Message);
                Close();
                return false;
            }
        }

        public override void Close()
        {
            stream?.Dispose();
            stream = null;
            client?.Close();
            client = null;
        }

        public override bool IsReady(int timeout)
        {
            return Open();
        }

        public override bool Send(byte[] data, int length)
        {
            if (data == null)
            {
                return true;
            }
            if (!Open())
            {
                return false;
            }
            try
            {
                stream.Write(data, 0, length);
                return true;
            }
            catch (Exception ex)
            {
                Trace.Trc("{0}: send failed: {1}", DeviceName, ex.Message);
                Close();
                return false;
            }
        }

        /// <summary>Drops the bytes received and not read yet.</summary>
        public void ClearBuffers()
        {
            if (PortIsOpen)
            {
                var buffer = new byte[256];
                while (stream.DataAvailable)
                {
                    stream.Read(buffer, 0, buffer.Length);
                }
            }
        }

        public bool Read(out byte data, int timeout)
        {
            data = 0;
            if (!PortIsOpen)
            {
                return false;
            }
            try
            {
                stream.ReadTimeout = Math.Max(timeout, 1);
                int value = stream.ReadByte();
                if (value < 0)
                {
                    return false;
                }
                data = (byte)value;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
