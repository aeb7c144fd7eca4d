using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Trace = QUAVORIX.Debug.Trace;

namespace QUAVORIX.FrontEnd
{
    /// <summary>
    /// Lets a viewer watch the till's screen. A viewer asks for it on a messaging connection
    /// ("&lt;screen-grabber/&gt;"), which StartSession takes over; every interval milliseconds the
    /// application area is grabbed and sent to each open session as one frame: the length (4
    /// bytes, little endian) and UTF-8 text of ViewerWindowText, then the length and bytes of the
    /// PNG picture. A session whose connection fails is dropped.
    /// </summary>
    internal class ScreenGrabber
    {
        private readonly List<TcpClient> sessions = new List<TcpClient>();
        private Timer grabTimer;
        private Rectangle area;

        /// <summary>
        /// The title the viewer shows for this till.
        /// </summary>
        public string ViewerWindowText { get; set; } = "";

        /// <param name="startDelay">Milliseconds before the first grab.</param>
        /// <param name="grabArea">The screen area sent.</param>
        /// <param name="interval">Milliseconds between two grabs.</param>
        public void Start(int startDelay, Rectangle grabArea, int interval)
        {
            area = grabArea;
            grabTimer = new Timer(s => GrabAndSend(), null, startDelay, Math.Max(50, interval));
        }

        public void StartSession(TcpClient connection)
        {
            lock (sessions)
                sessions.Add(connection);
            Trace.Trc("Screen grabber session started");
        }

        public void Stop()
        {
            grabTimer?.Dispose();
            grabTimer = null;
            lock (sessions)
            {
                foreach (TcpClient c in sessions)
                    c.Close();
                sessions.Clear();
            }
        }

        private void GrabAndSend()
        {
            lock (sessions)
            {
                if (sessions.Count == 0)
                    return;
                byte[] frame;
                try
                {
                    frame = Frame();
                }
                catch (Exception ex)
                {
                    Trace.Trc("Screen grab failed: {0}", ex.Message);
                    return;
                }
                for (int i = sessions.Count - 1; i >= 0; i--)
                {
                    try
                    {
                        sessions[i].GetStream().Write(frame, 0, frame.Length);
                    }
                    catch (Exception)
                    {
                        sessions[i].Close();
                        sessions.RemoveAt(i);
                        Trace.Trc("Screen grabber session closed");
                    }
                }
            }
        }

        private byte[] Frame()
        {
            using (Bitmap bmp = new Bitmap(area.Width, area.Height))
            using (Graphics g = Graphics.FromImage(bmp))
            using (MemoryStream png = new MemoryStream())
            using (MemoryStream frame = new MemoryStream())
            using (BinaryWriter w = new BinaryWriter(frame))
            {
                g.CopyFromScreen(area.Location, Point.Empty, area.Size);
                bmp.Save(png, ImageFormat.Png);
                byte[] title = Encoding.UTF8.GetBytes(ViewerWindowText ?? "");
                w.Write(title.Length);
                w.Write(title);
                w.Write((int)png.Length);
                w.Write(png.ToArray());
                w.Flush();
                return frame.ToArray();
            }
        }
    }
}
