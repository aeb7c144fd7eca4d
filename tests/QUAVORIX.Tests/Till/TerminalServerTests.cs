using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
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

        [Fact]
        public void KeyWithAnImageFillingItAboveItsCaptionIsLaidOut()
        {
            // A 60x40 key whose image, as tall as the key, stands above its caption.
            var button = new RemoteButton { Bounds = new Rectangle(0, 0, 60, 40), Font = new Font("Arial", 10), Text = "Cola", Image = new Bitmap(100, 100), ImagePosition = ImgPosition.Top };
            using (var frame = new Bitmap(60, 40))
            using (Graphics g = Graphics.FromImage(frame))
            {
                var args = new object[] { g, false, null, null, null };
                typeof(RemoteButton).GetMethod("GetItemsRectangles", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(button, args);
                Assert.Equal(34, ((Rectangle)args[2]).Height);
            }
        }

        /// <summary>
        /// The handheld's amount keypad of the till (two decimals): a separator typed among the
        /// digits on the handheld's keys is left out, the amount goes on.
        /// </summary>
        [Fact]
        public void AmountKeypadLeavesOutATypedSeparator()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            TerminalManager.SetupTerminalManager(240, 320, "127.0.0.1", port, false, "png", 30);
            try
            {
                Type keypadType = TillType("QUAVORIX.FrontEnd.Terminal.RemoteNumericKeypadForm");
                object keypad = Activator.CreateInstance(keypadType, true);
                keypadType.GetMethod("SetupForm").Invoke(keypad, new object[] { new QUAVORIX.FrontEnd.UserInterface.Interfaces.KeypadParameters("Amount")
                    { ShowAmounts = true, Decimals = 2 } });
                foreach (string chars in new[] { "1", ",", "5" })
                    keypadType.GetMethod("ManageKeyboardKey").Invoke(keypad, new object[] { new QUAVORIX.Core.DataClasses.KeyData(QUAVORIX.Core.DataClasses.KeyData.KeyChar) { Chars = chars } });
                Assert.Equal("0.15", ((string)keypadType.GetProperty("StringResult").GetValue(keypad)).Replace(',', '.'));
            }
            finally
            {
                TerminalManager.Close();
                TerminalManager.ClientForm.Dispose();
            }
        }

        /// <summary>
        /// The handheld's transaction number keypad, whose double-zero key is the "..." key that
        /// closes it: digits typed, then "..." pressed, the keypad returns "...".
        /// </summary>
        [Fact]
        public void DoubleZeroKeyClosingTheKeypadReturnsItsText()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            TerminalManager.SetupTerminalManager(240, 320, "127.0.0.1", port, false, "png", 30);
            try
            {
                Type keypadType = TillType("QUAVORIX.FrontEnd.Terminal.RemoteNumericKeypadForm");
                object keypad = Activator.CreateInstance(keypadType, true);
                keypadType.GetMethod("SetupForm").Invoke(keypad, new object[] { new QUAVORIX.FrontEnd.UserInterface.Interfaces.KeypadParameters("Transaction", 13)
                    { DoubleZeroString = "...", DoubleZeroAutomaticClose = true } });
                keypadType.GetMethod("ManageKeyboardKey").Invoke(keypad, new object[] { new QUAVORIX.Core.DataClasses.KeyData(QUAVORIX.Core.DataClasses.KeyData.KeyChar) { Chars = "12" } });
                object key = keypadType.GetField("btn00", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(keypad);
                keypadType.GetMethod("btnNumber_Click", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(keypad, new object[] { key, EventArgs.Empty });
                Assert.Equal(DialogResult.OK, ((RemoteForm)keypad).DialogResult);
                Assert.Equal("...", keypadType.GetProperty("StringResult").GetValue(keypad));
            }
            finally
            {
                TerminalManager.Close();
                TerminalManager.ClientForm.Dispose();
            }
        }

        /// <summary>
        /// A synchronous command (as the handheld's printer sends) while no handheld is connected:
        /// it ends after its timeout without an answer.
        /// </summary>
        [Fact]
        public void SynchronousCommandWithNoHandheldEndsAfterItsTimeout()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            TerminalManager.SetupTerminalManager(240, 320, "127.0.0.1", port, false, "png", 30);
            try
            {
                Task<System.Xml.XmlDocument> command = Task.Run(() => TerminalManager.SendMessageSync("<print-job-sync><![CDATA[Hello]]></print-job-sync>", "print-job-sync", 1));
                Assert.True(command.Wait(15000), "the command did not end");
                Assert.Null(command.Result);
            }
            finally
            {
                TerminalManager.Close();
                TerminalManager.ClientForm.Dispose();
            }
        }

        /// <summary>
        /// The handheld's popup layer shown with only keys it does not hold (as an article's
        /// additions layer none of whose keys is an addition): it is not left open, and the sales
        /// screen is not left modal.
        /// </summary>
        [Fact]
        public void PopupLayerWithNoKeyShownIsNotLeftOpen()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            TerminalManager.SetupTerminalManager(240, 320, "127.0.0.1", port, false, "png", 30);
            try
            {
                Type popupType = TillType("QUAVORIX.FrontEnd.TerminalServer.RemotePopupLayerForm");
                object popup = Activator.CreateInstance(popupType, true);
                var modal = new List<object>();
                popupType.GetEvent("Event").AddEventHandler(popup, (QUAVORIX.FrontEnd.UserInterface.PopupUserEvent)((e, o, o2) =>
                {
                    if (e == QUAVORIX.FrontEnd.UserInterface.PopupUserEvents.SetModal)
                        modal.Add(o);
                }));
                popupType.GetMethod("SetupLayer").Invoke(popup, new object[] { new QUAVORIX.Core.DataClasses.DbPopupLayer { ID = 900, FullScreen = true }, null,
                    new[] { new QUAVORIX.Core.DataClasses.DbEnhancedKey { FunctionNum = 2, DataID = 1, KeyText = "Water", Width = 100, Height = 50, FontName = "Tahoma", FontSize = 10 } }, null, new QUAVORIX.Core.DataClasses.DbInfoTextDetail[0], 0 });
                var shown = new QUAVORIX.FrontEnd.UserInterface.Interfaces.PopupLayerParameters(900)
                    { Modal = true, ShownKeys = new[] { new QUAVORIX.FrontEnd.UserInterface.Interfaces.PopupLayerKeyFilter(30) } };
                Assert.Null(popupType.GetMethod("ShowLayer").Invoke(popup, new object[] { shown, false }));
                Assert.False((bool)popupType.GetMethod("IsLayerOpen").Invoke(popup, new object[] { 900 }));
                Assert.Equal(false, modal.Last());
            }
            finally
            {
                TerminalManager.Close();
                TerminalManager.ClientForm.Dispose();
            }
        }

        /// <summary>
        /// A type of the built till program (its remote forms are its own).
        /// </summary>
        private static Type TillType(string name)
        {
            return System.Reflection.Assembly.LoadFrom(Path.Combine(CoordinatorFixture.FindTill(), "QUAVORIX.FrontEnd.exe")).GetType(name, true);
        }

        /// <summary>
        /// The till program with a TERMINALSERVER line for the seed's handheld (till 2), run as its
        /// user runs it: the handheld stand-in gets its screens (its message boxes with their
        /// icons), taps the logo, logs in as operator 1 on the keypad, closes the initial drawer
        /// count and sells water with till template 2's keys; the sale reaches the central database.
        /// Each tap waits for the till's trace to show the screen it is meant for.
        /// </summary>
        [Fact]
        public void HandheldLogsInAndSellsThroughTheTill()
        {
            using (var server = new FrontEndServerFixture())
            {
                string folder = Path.Combine(Path.GetTempPath(), "quavorix-handheld-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
                string bin = Path.Combine(folder, "bin", "Debug");
                CoordinatorFixture.CopyFolder(CoordinatorFixture.FindTill(), bin);
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                File.WriteAllText(folder + "QUAVORIX.FrontEnd.ini", "SERVER " + server.JsonConnection + "\r\nSHOP 1\r\nTILL 2\r\nPRINTER Type=TEST\r\n" +
                    "TERMINALSERVER Address=127.0.0.1 Port=" + port + "\r\n");
                var start = new ProcessStartInfo("mono", "QUAVORIX.FrontEnd.exe") { WorkingDirectory = bin, UseShellExecute = false };
                start.EnvironmentVariables["MONO_IOMAP"] = "all";
                long before = Convert.ToInt64(Scalar("SELECT COUNT(*) FROM transactions WHERE till_id = 2"));
                using (Process till = Process.Start(start))
                using (var terminal = new HandheldTerminalClient(240, 320))
                {
                    try
                    {
                        Func<string, bool> traced = text => Directory.Exists(folder + "Traces") &&
                            Directory.GetFiles(folder + "Traces").Any(f => ReadShared(f).Contains(text));
                        Assert.True(SpinWait.SpinUntil(() => { try { terminal.Connect("127.0.0.1", port); return true; } catch (SocketException) { Thread.Sleep(1000); return false; } }, 180000), "no terminal server");
                        new Thread(() => { while (terminal.Receive(60000)) { } }) { IsBackground = true }.Start();
                        Action<string, int, int> tapWhen = (text, x, y) =>
                        {
                            Assert.True(SpinWait.SpinUntil(() => traced(text), 120000), "the till did not show " + text);
                            Thread.Sleep(1500);
                            terminal.SendTouch(x, y, true);
                            terminal.SendTouch(x, y, false);
                        };
                        tapWhen("MessageBox: License error", 120, 233);
                        tapWhen("MessageBox: button pressed", 120, 20);
                        tapWhen("Numeric keypad:Usercode", 52, 225);
                        tapWhen("Numeric keypad:Usercode", 183, 250);
                        foreach (var xy in new[] { (52, 225), (93, 225), (135, 225), (52, 180), (183, 250) })
                            tapWhen("Numeric keypad:Password", xy.Item1, xy.Item2);
                        tapWhen("Form DrawerContentsForm added", 90, 300);
                        tapWhen("Form DrawerContentsForm removed", 60, 200);
                        Thread.Sleep(3000);
                        terminal.SendTouch(180, 200, true);
                        terminal.SendTouch(180, 200, false);
                        Thread.Sleep(3000);
                        terminal.SendTouch(60, 200, true);
                        terminal.SendTouch(60, 200, false);
                        Assert.True(SpinWait.SpinUntil(() => Convert.ToInt64(Scalar("SELECT COUNT(*) FROM transactions WHERE till_id = 2 AND total_amount = 1.5")) > before, 60000), "no sale of till 2 at the server");
                        Assert.True(terminal.BitmapsReceived > 0);
                    }
                    finally
                    {
                        till.Kill();
                        try { Directory.Delete(folder, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
                    }
                }
            }
        }

        /// <summary>
        /// A terminal port that another program holds: the failed start is reported through the
        /// Exception event, and the program goes on.
        /// </summary>
        [Fact]
        public void ABusyPortIsReportedAndTheProgramGoesOn()
        {
            var busy = new TcpListener(IPAddress.Loopback, 0);
            busy.Start();
            string failed = null;
            TerminalManager.ExceptionEvent report = (e, procedure) => failed = procedure;
            TerminalManager.Exception += report;
            try
            {
                TerminalManager.SetupTerminalManager(240, 320, "127.0.0.1", ((IPEndPoint)busy.LocalEndpoint).Port, false, "png", 30);
                Assert.True(SpinWait.SpinUntil(() => failed != null, 5000));
                Thread.Sleep(1000);
                Assert.Equal("TcpListeningProcedureStart", failed);
            }
            finally
            {
                TerminalManager.Exception -= report;
                TerminalManager.Close();
                TerminalManager.ClientForm.Dispose();
                busy.Stop();
            }
        }

        private static string ReadShared(string file)
        {
            using (var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                return reader.ReadToEnd();
        }

        private static object Scalar(string sql)
        {
            using (var connection = new QUAVORIX.DbHelper.GenericDbConnection(QUAVORIX.DbHelper.ProviderType.Postgres, TestDatabases.PostgresConnectionString))
            {
                connection.Open();
                using (var cmd = connection.CreateCommand())
                {
                    cmd.CommandText = sql;
                    return cmd.ExecuteScalar();
                }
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
