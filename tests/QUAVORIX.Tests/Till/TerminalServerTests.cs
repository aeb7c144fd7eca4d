using System;
using System.Diagnostics;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Windows.Forms;
using HandheldTerminal;
using QUAVORIX.FrontEnd.Terminal;
using Xunit;

namespace QUAVORIX.Tests.Till
{
    /// <summary>
    /// The till's terminal server (047) on a local port: the handheld stand-in connects, gets the
    /// screen of a remote form as bitmaps, and its key and barcode reach the till as events.
    /// </summary>
    public class TerminalServerTests
    {
        [Fact]
        public void HandheldGetsTheScreenAndSendsKeyAndBarcode()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            TerminalManager.SetupTerminalManager(240, 320, "127.0.0.1", port, false, "png", 30);
            int key = 0;
            string barcode = null;
            TerminalManager.KeyPressed += k => key = k;
            TerminalManager.BarcodeRead += b => barcode = b.Barcode;
            var form = new RemoteForm { Bounds = new Rectangle(0, 0, 240, 320), BackColor = Color.Navy, Name = "TestForm" };
            var label = new RemoteLabel { Bounds = new Rectangle(10, 10, 200, 30), ForeColor = Color.White, Font = new Font("Arial", 10), Text = "Hello" };
            form.AddControl(label);
            form.Show();
            try
            {
                using (var terminal = new HandheldTerminalClient(240, 320))
                {
                    terminal.Connect("127.0.0.1", port);
                    // The listener hands its work to the form thread (this one), so it is pumped
                    // while the stand-in reads on another thread.
                    Task reading = Task.Run(() => { while (terminal.BitmapsReceived == 0 && terminal.Receive(5000)) { } });
                    Pump(() => reading.IsCompleted);
                    Assert.True(terminal.BitmapsReceived > 0);
                    Color middle = terminal.Screen.GetPixel(120, 200);
                    Assert.True(middle.B > 100 && middle.R < 40 && middle.G < 40, "screen shows the form's background: " + middle);

                    terminal.SendKey(65);
                    terminal.SendBarcode("4001234567890");
                    Pump(() => key != 0 && barcode != null);
                    Assert.Equal(65, key);
                    Assert.Equal("4001234567890", barcode);
                }
            }
            finally
            {
                form.Close();
                TerminalManager.Close();
                TerminalManager.ClientForm.Dispose();
            }
        }

        private static void Pump(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < 15000)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }
    }
}
