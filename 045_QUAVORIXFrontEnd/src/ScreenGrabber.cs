using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Trace = QUAVORIX.Debug.Trace;

namespace QUAVORIX.FrontEnd
{
    /// <summary>
    /// Lets a viewer look at the till's screen: the application area is grabbed every interval
    /// seconds, and each client connecting to the port gets the last grab as a PNG picture (a
    /// plain HTTP answer), with ViewerWindowText as its title header. Port 0 takes a free port.
    /// </summary>
    internal class ScreenGrabber : IDisposable
    {
        private TcpListener listener;
        private Timer grabTimer;
        private Rectangle area;
        private byte[] lastImage;

        /// <summary>
        /// The title the viewer shows for this till.
        /// </summary>
        public string ViewerWindowText { get; set; } = "";

        public int Port { get; private set; }

        public void Start(int port, Rectangle grabArea, int intervalSeconds)
        {
            area = grabArea;
            try
            {
                listener = new TcpListener(IPAddress.Any, port);
                listener.Start();
                Port = ((IPEndPoint)listener.LocalEndpoint).Port;
                listener.BeginAcceptTcpClient(OnClient, null);
                grabTimer = new Timer(s => Grab(), null, 0, Math.Max(1, intervalSeconds) * 1000);
                Trace.Trc("Screen grabber listening on port {0}, every {1} s", Port, intervalSeconds);
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "Screen grabber cannot start", false);
            }
        }

        private void Grab()
        {
            try
            {
                using (Bitmap bmp = new Bitmap(area.Width, area.Height))
                using (Graphics g = Graphics.FromImage(bmp))
                using (MemoryStream ms = new MemoryStream())
                {
                    g.CopyFromScreen(area.Location, Point.Empty, area.Size);
                    bmp.Save(ms, ImageFormat.Png);
                    lastImage = ms.ToArray();
                }
            }
            catch (Exception ex)
            {
                Trace.Trc("Screen grab failed: {0}", ex.Message);
            }
        }

        private void OnClient(IAsyncResult ar)
        {
            TcpClient client;
            try
            {
                client = listener.EndAcceptTcpClient(ar);
                listener.BeginAcceptTcpClient(OnClient, null);
            }
            catch (Exception)
            {
                return; // listener stopped
            }
            using (client)
            {
                try
                {
                    byte[] image = lastImage ?? new byte[0];
                    byte[] header = Encoding.UTF8.GetBytes(string.Format(
                        "HTTP/1.0 200 OK\r\nContent-Type: image/png\r\nContent-Length: {0}\r\nX-Viewer-Window-Text: {1}\r\n\r\n",
                        image.Length, ViewerWindowText.Replace("\r", " ").Replace("\n", " ")));
                    NetworkStream stream = client.GetStream();
                    stream.Write(header, 0, header.Length);
                    stream.Write(image, 0, image.Length);
                }
                catch (Exception ex)
                {
                    Trace.Trc("Screen grabber client error: {0}", ex.Message);
                }
            }
        }

        public void Dispose()
        {
            grabTimer?.Dispose();
            listener?.Stop();
        }
    }
}
