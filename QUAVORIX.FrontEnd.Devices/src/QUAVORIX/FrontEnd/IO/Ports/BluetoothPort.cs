using System;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.IO.Ports
{
    /// <summary>
    /// Bluetooth printer reached over an RFCOMM socket to its serial-port service
    /// (btAddress=00:11:22:33:44:55). A printer known only by btName has to be given its address.
    /// </summary>
    public class BluetoothPort
    {
        private static readonly Guid SerialPortService = new Guid("00001101-0000-1000-8000-00805F9B34FB");
        private Socket socket;

        public BluetoothPort(string address, string name)
        {
            Address = address;
            Name = name;
        }

        public string Address { get; private set; }

        public string Name { get; private set; }

        /// <summary>Read timeout in ms.</summary>
        public int ReadTimeout { get; set; }

        public bool IsConnected
        {
            get { return socket != null && socket.Connected; }
        }

        public void Connect()
        {
            if (IsConnected)
            {
                return;
            }
            Close();
            if (string.IsNullOrEmpty(Address))
            {
                throw new CommPortException(Trl.T("Bluetooth device {0} has no address (btAddress)", Name), 121);
            }
            ulong address = ulong.Parse(Address.Replace(":", "").Replace("-", ""), NumberStyles.HexNumber);
            socket = new Socket((AddressFamily)32, SocketType.Stream, (ProtocolType)3);
            socket.ReceiveTimeout = ReadTimeout;
            socket.Connect(new BluetoothEndPoint(address));
        }

        public void Close()
        {
            socket?.Close();
            socket = null;
        }

        public void Write(byte[] data)
        {
            Write(data, 0, data.Length);
        }

        public void Write(byte[] data, int offset, int count)
        {
            Connect();
            socket.Send(data, offset, count, SocketFlags.None);
        }

        /// <summary>Reads up to <paramref name="count"/> bytes; returns how many came before the timeout.</summary>
        public int Read(byte[] buffer, int offset, int count)
        {
            Connect();
            int read = 0;
            try
            {
                while (read < count)
                {
                    int n = socket.Receive(buffer, offset + read, count - read, SocketFlags.None);
                    if (n <= 0)
                    {
                        break;
                    }
                    read += n;
                }
            }
            catch (SocketException)
            {
                // timeout: what has come so far is returned
            }
            return read;
        }

        /// <summary>SOCKADDR_BTH of the device's serial-port service.</summary>
        private class BluetoothEndPoint : EndPoint
        {
            private readonly ulong address;

            public BluetoothEndPoint(ulong address)
            {
                this.address = address;
            }

            public override AddressFamily AddressFamily
            {
                get { return (AddressFamily)32; }
            }

            public override SocketAddress Serialize()
            {
                var socketAddress = new SocketAddress(AddressFamily, 30);
                byte[] bytes = BitConverter.GetBytes(address);
                for (int i = 0; i < 8; i++)
                {
                    socketAddress[2 + i] = bytes[i];
                }
                byte[] service = SerialPortService.ToByteArray();
                for (int i = 0; i < 16; i++)
                {
                    socketAddress[10 + i] = service[i];
                }
                return socketAddress;
            }
        }
    }
}
