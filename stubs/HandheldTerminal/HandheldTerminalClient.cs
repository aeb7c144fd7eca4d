// Stands in for the handheld terminal app that a till with a TERMINALSERVER section serves
// (QUAVORIX.FrontEnd.Terminal, TerminalListener): it connects to the till's port, keeps the screen
// the till sends as bitmaps, and sends keys, barcodes and touches the way the handheld does.
// Every message is framed as 5A A5, a 3-byte big-endian length, 96, then the message.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net.Sockets;
using System.Security;
using System.Text;

namespace HandheldTerminal
{
    public class HandheldTerminalClient : IDisposable
    {
        private TcpClient client;
        private NetworkStream stream;

        /// <summary>
        /// The terminal's screen as the till has drawn it so far.
        /// </summary>
        public Bitmap Screen { get; }

        /// <summary>
        /// XML commands received from the till (pings, beeps, clicks, close-app ...).
        /// </summary>
        public List<string> Commands { get; } = new List<string>();

        public int BitmapsReceived { get; private set; }

        public HandheldTerminalClient(int width, int height)
        {
            Screen = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(Screen))
                g.Clear(Color.White);
        }

        /// <summary>
        /// Connects and introduces itself like the handheld: its version, its screen size, and a
        /// request for the whole screen.
        /// </summary>
        public void Connect(string host, int port)
        {
            client = new TcpClient(host, port);
            stream = client.GetStream();
            SendXml("<terminal-version>stand-in</terminal-version>");
            SendXml(string.Format("<screen-size><width>{0}</width><height>{1}</height></screen-size>", Screen.Width, Screen.Height));
            SendXml("<refresh />");
        }

        public void SendXml(string xml)
        {
            SendFrame(Encoding.UTF8.GetBytes(xml));
        }

        /// <summary>
        /// A key by its character code (13 Enter, 8 Backspace, 27 Esc).
        /// </summary>
        public void SendKey(int keyCode)
        {
            SendXml(string.Format("<key>{0}</key>", keyCode));
        }

        public void SendBarcode(string barcode)
        {
            SendXml("<barcode>" + SecurityElement.Escape(barcode) + "</barcode>");
        }

        /// <summary>
        /// A touch going down or up at a screen point.
        /// </summary>
        public void SendTouch(int x, int y, bool down)
        {
            SendFrame(new byte[] { (byte)'M', (byte)(x >> 8), (byte)x, (byte)(y >> 8), (byte)y, (byte)(down ? 1 : 0) });
        }

        private void SendFrame(byte[] message)
        {
            var frame = new byte[6 + message.Length];
            frame[0] = 0x5A;
            frame[1] = 0xA5;
            frame[2] = (byte)(message.Length >> 16);
            frame[3] = (byte)(message.Length >> 8);
            frame[4] = (byte)message.Length;
            frame[5] = 0x96;
            message.CopyTo(frame, 6);
            lock (this)
                stream.Write(frame, 0, frame.Length);
        }

        /// <summary>
        /// Reads the next message, waiting at most timeoutMs: a bitmap is drawn onto Screen at its
        /// place, a command is kept in Commands. False when nothing came in time or the till closed
        /// the connection.
        /// </summary>
        public bool Receive(int timeoutMs)
        {
            stream.ReadTimeout = timeoutMs;
            byte[] header;
            try
            {
                header = ReadExactly(6);
            }
            catch (IOException)
            {
                return false;
            }
            if (header == null || header[0] != 0x5A || header[1] != 0xA5 || header[5] != 0x96)
            {
                return false;
            }
            byte[] message = ReadExactly((header[2] << 16) | (header[3] << 8) | header[4]);
            if (message == null || message.Length == 0)
            {
                return false;
            }
            if (message[0] == 'B')
            {
                int x = (message[1] << 8) | message[2];
                int y = (message[3] << 8) | message[4];
                using (var image = new Bitmap(new MemoryStream(message, 6, message.Length - 6)))
                using (Graphics g = Graphics.FromImage(Screen))
                    g.DrawImageUnscaled(image, x, y);
                BitmapsReceived++;
            }
            else
            {
                Commands.Add(Encoding.UTF8.GetString(message));
            }
            return true;
        }

        private byte[] ReadExactly(int count)
        {
            var buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n == 0)
                {
                    return null;
                }
                read += n;
            }
            return buffer;
        }

        public void Dispose()
        {
            stream?.Close();
            client?.Close();
        }
    }
}
