// Stand-in for a card payment terminal speaking the Concert protocol over TCP, as driven by
// 023 CreditCardConcert (Host=127.0.0.1 Port=<port>). It is no bank: it authorises every amount
// except those whose cents are 99 (12.99, 0.99 ...), which it refuses.
//
// One exchange per connection, as 023 opens one socket per authorisation:
//   till:     ENQ                      terminal: ACK
//   till:     STX request ETX LRC      terminal: ACK (NAK on a bad LRC, the till resends)
//   till:     EOT
//   terminal: ENQ                      till:     ACK
//   terminal: STX answer ETX LRC       till:     ACK (NAK: the terminal resends, 3 tries)
//   terminal: EOT
// LRC is the XOR of every byte after STX up to and including ETX.
// Request: till (2) amount in cents (8) flag (1) mode (1) type (1) currency (3) 10 blanks, tags.
// Answer:  till (2) status (1: 0 authorised, 4 refused) amount (8) card (1: 1 = CARTE BANCAIRE,
//          0 = unknown) currency (3) 10 blanks.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ConcertTerminal
{
    public class ConcertTerminalServer : IDisposable
    {
        private const byte STX = 0x02, ETX = 0x03, EOT = 0x04, ENQ = 0x05, ACK = 0x06, NAK = 0x15;

        private readonly TcpListener listener;
        private readonly Thread thread;
        private volatile bool stopping;

        /// <summary>Requests received, in order.</summary>
        public readonly List<string> Requests = new List<string>();

        /// <summary>Listens on 127.0.0.1; port 0 takes a free port (see <see cref="Port"/>).</summary>
        public ConcertTerminalServer(int port = 0)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            thread = new Thread(Run) { IsBackground = true, Name = "ConcertTerminal" };
            thread.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        /// <summary>The answer to a request: refused when the amount's cents are 99.</summary>
        public static string Answer(string request)
        {
            string till = request.Substring(0, 2);
            string amount = request.Substring(2, 8);
            string currency = request.Substring(13, 3);
            bool refused = long.Parse(amount) % 100 == 99;
            return till + (refused ? "4" : "0") + amount + (refused ? "0" : "1") + currency + new string(' ', 10);
        }

        private void Run()
        {
            while (!stopping)
            {
                try
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        client.ReceiveTimeout = 10000;
                        Serve(client.GetStream());
                    }
                }
                catch (Exception ex)
                {
                    if (!stopping)
                    {
                        Console.Error.WriteLine("ConcertTerminal: " + ex.Message);
                    }
                }
            }
        }

        private void Serve(NetworkStream stream)
        {
            WaitFor(stream, ENQ);
            stream.WriteByte(ACK);
            string request = null;
            for (int tries = 0; tries < 3 && request == null; tries++)
            {
                WaitFor(stream, STX);
                var text = new StringBuilder();
                byte lrc = 0, b;
                while ((b = ReadByte(stream)) != ETX)
                {
                    lrc ^= b;
                    text.Append((char)b);
                }
                lrc ^= ETX;
                bool good = ReadByte(stream) == lrc;
                stream.WriteByte(good ? ACK : NAK);
                if (good)
                {
                    request = text.ToString();
                }
            }
            if (request == null)
            {
                return;
            }
            WaitFor(stream, EOT);
            lock (Requests)
            {
                Requests.Add(request);
            }

            // A card holder takes a moment at the terminal: the till's wait dialog is up before the
            // answer comes (the driver closes that dialog when it answers).
            Thread.Sleep(1000);
            string answer = Answer(request);
            var frame = new List<byte> { STX };
            byte sum = 0;
            foreach (char c in answer)
            {
                frame.Add((byte)c);
                sum ^= (byte)c;
            }
            frame.Add(ETX);
            frame.Add((byte)(sum ^ ETX));

            stream.WriteByte(ENQ);
            WaitFor(stream, ACK);
            for (int tries = 0; tries < 3; tries++)
            {
                stream.Write(frame.ToArray(), 0, frame.Count);
                if (WaitFor(stream, ACK, NAK) == ACK)
                {
                    stream.WriteByte(EOT);
                    return;
                }
            }
        }

        private static byte ReadByte(Stream stream)
        {
            int value = stream.ReadByte();
            if (value < 0)
            {
                throw new EndOfStreamException("connection closed by the till");
            }
            return (byte)value;
        }

        private static byte WaitFor(Stream stream, params byte[] expected)
        {
            while (true)
            {
                byte b = ReadByte(stream);
                if (Array.IndexOf(expected, b) >= 0)
                {
                    return b;
                }
            }
        }

        public void Dispose()
        {
            stopping = true;
            listener.Stop();
            thread.Join(2000);
        }
    }
}
