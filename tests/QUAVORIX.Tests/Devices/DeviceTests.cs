// The card-terminal test is compiled once 023 CreditCardConcert (which needs 128) builds and the test
// project references it and stubs/ConcertTerminal, defining DEVICE_TESTS.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
#if DEVICE_TESTS
using ConcertTerminal;
#endif
using QUAVORIX.FrontEnd.Devices;
using QUAVORIX.FrontEnd.Devices.Barcodes;
using QUAVORIX.FrontEnd.Devices.CardReaders;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Utilities;
using Xunit;

namespace QUAVORIX.Tests
{
    /// <summary>
    /// Devices as the till sets them up: DevManager creates each one from its ini line
    /// (PRINTER / DRAWER / CREDITCARD_AUTHORIZATION Type=...). The printer and the drawer are the TEST drivers
    /// of 129; the card terminal is 023 CreditCardConcert, loaded as a device plug-in, talking to
    /// the Concert stand-in of stubs/ConcertTerminal on 127.0.0.1.
    /// </summary>
    public class DeviceTests
    {
        private readonly List<string> messages = new List<string>();

        private DevManager NewDevManager()
        {
            var devManager = new DevManager();
            devManager.MessageBox = p =>
            {
                lock (messages)
                {
                    messages.Add(p.Message);
                }
                return 0;
            };
            devManager.WarningForm = (p, flush) => null;
            devManager.WarningFormCurrMessage = () => "";
            devManager.ActionEvent = (request, parameter) =>
                request == DevManager.ActionRequests.SystemCurrency ? "EUR" : "QUAVORIX test";
            devManager.CreateWaitForAuthorizationForm = (message, background, abort, backgroundClicked, abortClicked) =>
            {
                var form = new Form { Text = message, ShowInTaskbar = false, StartPosition = FormStartPosition.CenterScreen };
                // Mono's modal loop sees a DialogResult set from another thread only at its next message.
                var wake = new System.Windows.Forms.Timer { Interval = 100 };
                wake.Start();
                form.FormClosed += (sender, e) => wake.Dispose();
                return form;
            };
            return devManager;
        }

        [Fact]
        public void TestPrinterWritesTheLinesOfTheReceipt()
        {
            DevManager devManager = NewDevManager();
            var param = new IniValue("PRINTER Type=TEST");
            Assert.True(devManager.AddPrinter(ref param));
            DateTime start = DateTime.Now.AddSeconds(-2);

            devManager.Printer.PrintSyncronous("<HTML>QUAVORIX TEST SHOP<BR>1 x Espresso 1.80<BR>TOTAL EUR 1.80<BR></HTML>");

            FileInfo file = new DirectoryInfo(Path.GetTempPath()).GetFiles("posprinter*.txt")
                .Where(f => f.LastWriteTime >= start).OrderByDescending(f => f.LastWriteTime).First();
            string[] lines = File.ReadAllLines(file.FullName).Select(l => l.Trim()).ToArray();
            file.Delete();
            int shop = Array.IndexOf(lines, "QUAVORIX TEST SHOP");
            Assert.True(shop >= 0, string.Join("|", lines));
            Assert.Equal("1 x Espresso 1.80", lines[shop + 1]);
            Assert.Equal("TOTAL EUR 1.80", lines[shop + 2]);
            Assert.Contains(lines, l => l.Contains("Cut Here"));
        }

        [Fact]
        public void TestPrinterClampsAWideRightTabPastTheLineToTheRightEdge()
        {
            DevManager devManager = NewDevManager();
            var param = new IniValue("PRINTER Type=TEST");
            Assert.True(devManager.AddPrinter(ref param));
            DateTime start = DateTime.Now.AddSeconds(-2);

            // The TEST printer has 40 columns; a wide TOTAL is 10 columns, so it ends at column 40.
            devManager.Printer.PrintSyncronous("<HTML><WIDE><RTAB col=\"50\">TOTAL</RTAB></WIDE><BR></HTML>");

            FileInfo file = new DirectoryInfo(Path.GetTempPath()).GetFiles("posprinter*.txt")
                .Where(f => f.LastWriteTime >= start).OrderByDescending(f => f.LastWriteTime).First();
            string[] lines = File.ReadAllLines(file.FullName);
            file.Delete();
            string total = lines.First(l => l.Contains("TOTAL"));
            Assert.Equal(30, total.IndexOf("TOTAL"));
        }

        [Fact]
        public void TestDrawerOpensAndReportsItsState()
        {
            DevManager devManager = NewDevManager();
            var param = new IniValue("DRAWER Type=TEST Drawers=1 OpenTimeout=1");
            Assert.True(devManager.AddDrawer(ref param));
            devManager.DrawerEnquiryWaitTime = 0;
            Assert.Equal(1, devManager.NumDrawers);
            Assert.False(devManager.IsDrawerOpen());

            devManager.OpenDrawer(0);
            Assert.True(devManager.IsDrawerOpen());

            // The test drawer counts as closed again OpenTimeout seconds after it was opened.
            Thread.Sleep(1300);
            Assert.False(devManager.IsDrawerOpen());
        }

        [Fact]
        public void JobSentToThePrintServerIsNotPrintedOnTheTillAsWell()
        {
            // The job's printer: an Epson on a raw TCP port, answering its status queries (DLE EOT n)
            // as online with paper.
            var printer = new TcpListener(IPAddress.Loopback, 0);
            printer.Start();
            bool printedLocally = false;
            new Thread(() =>
            {
                try
                {
                    using (TcpClient client = printer.AcceptTcpClient())
                    {
                        printedLocally = true;
                        NetworkStream stream = client.GetStream();
                        var received = new List<int>();
                        for (int b = stream.ReadByte(); b >= 0; b = stream.ReadByte())
                        {
                            received.Add(b);
                            int n = received.Count;
                            if (n >= 3 && received[n - 3] == 0x10 && received[n - 2] == 0x04)
                            {
                                stream.WriteByte(0x12);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // The listener was stopped.
                }
            }) { IsBackground = true }.Start();
            try
            {
                DevManager devManager = NewDevManager();
                devManager.PrinterServerAddress = "127.0.0.1";
                var sent = new List<string>();
                devManager.PrintEvent += (string job, string printerIni, string address, out string answer) =>
                {
                    sent.Add(job);
                    answer = "";
                    return true;
                };
                // The network check runs every two seconds from the first use of IPAddressUtils; the
                // machine's first IPv4 address is its static one, so the check passes on any machine.
                IPAddressUtils.StaticIpAddress = Dns.GetHostEntry(Dns.GetHostName()).AddressList.First(a => a.AddressFamily == AddressFamily.InterNetwork).ToString();
                SpinWait.SpinUntil(() => IPAddressUtils.LastCheckIpAddressWasValid, 5000);

                devManager.PrintJob(string.Format("PRINTER Type=TM-T88 Port=RAW://127.0.0.1:{0}",
                    ((IPEndPoint)printer.LocalEndpoint).Port), "<HTML>1 x Espresso 1.80<BR></HTML>");

                Assert.Single(sent);
                Assert.False(printedLocally, "The job was printed on the till's printer as well");
            }
            finally
            {
                IPAddressUtils.StaticIpAddress = null;
                printer.Stop();
            }
        }

        [Fact]
        public void PlugInPrinterMadeForASharedPrinterLeavesTheTillsPrinter()
        {
            DevManager devManager = NewDevManager();
            var param = new IniValue("PRINTER Type=TEST");
            Assert.True(devManager.AddPrinter(ref param));
            var tillPrinter = devManager.Printer;

            // The shared printer's type is a plug-in assembly, as when the till stores its bitmaps.
            var shared = devManager.CreatePrinter(string.Format("PRINTER Type=\"{0}\"", typeof(DeviceTests).Assembly.Location));

            Assert.IsType<PlugInTestPrinter>(shared);
            Assert.Same(tillPrinter, devManager.Printer);
        }

        [Fact]
        public void TMU220SelectsFontAForTheLayoutsFontA()
        {
            // The printer on a raw TCP port, answering its status queries (DLE EOT n) as online
            // with paper.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var received = new List<byte>();
            var printer = new Thread(() =>
            {
                try
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        NetworkStream stream = client.GetStream();
                        for (int b = stream.ReadByte(); b >= 0; b = stream.ReadByte())
                        {
                            received.Add((byte)b);
                            int n = received.Count;
                            if (n >= 3 && received[n - 3] == 0x10 && received[n - 2] == 0x04)
                            {
                                stream.WriteByte(0x12);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // The listener was stopped.
                }
            }) { IsBackground = true };
            printer.Start();
            try
            {
                DevManager devManager = NewDevManager();
                var param = new IniValue(string.Format("PRINTER Type=TM-U220 Port=RAW://127.0.0.1:{0}", ((IPEndPoint)listener.LocalEndpoint).Port));
                Assert.True(devManager.AddPrinter(ref param), param.ErrorDescription);

                devManager.Printer.PrintSyncronous("<HTML>Espresso<FONTB>Tea</FONTB><BR></HTML>");
                devManager.Printer.Close();

                Assert.True(printer.Join(5000), "The printer's connection stayed open");
                string sent = Encoding.GetEncoding(1252).GetString(received.ToArray());
                // ESC ! n: bit 0 of n clear selects font A, set selects font B.
                Assert.Equal(0, sent[sent.LastIndexOf("\x1b!", sent.IndexOf("Espresso")) + 2] & 1);
                Assert.Equal(1, sent[sent.LastIndexOf("\x1b!", sent.IndexOf("Tea")) + 2] & 1);
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void KeyboardReaderReadsAScanFromMonosKeyMessages()
        {
            var reader = new GenericReader(new IniValue("BARCODE Type=GENERIC Port=KEYBOARD Trailer=13"));
            string barcode = null;
            reader.BarcodeEvent += info => barcode = info.Barcode;
            reader.Enable();

            // Mono sends each key with the X key code (the scan code plus 8) in bits 16 to 23 of
            // lParam: 1 to 9 are 10 to 18, 0 is 19, Enter 36.
            foreach (char c in "8001234567897\r")
            {
                long keycode = c == '\r' ? 36 : "1234567890".IndexOf(c) + 10;
                Message down = Message.Create(IntPtr.Zero, 0x0100, IntPtr.Zero, new IntPtr(keycode << 16 | 1));
                Message up = Message.Create(IntPtr.Zero, 0x0101, IntPtr.Zero, new IntPtr(keycode << 16 | 0xC0000001));
                reader.PreFilterMessage(ref down);
                reader.PreFilterMessage(ref up);
            }
            reader.Close();

            Assert.Equal("8001234567897", barcode);
        }


        // A key as Mono hands it to a keyboard-wedge reader: the X key code (scan code plus 8) in
        // bits 16 to 23 of lParam, the virtual key in wParam. Returns whether the reader kept it.
        private static bool Key(IMessageFilter reader, bool down, int scancode, int virtualKey = 0)
        {
            Message m = Message.Create(IntPtr.Zero, down ? 0x0100 : 0x0101, new IntPtr(virtualKey),
                new IntPtr((long)(scancode + 8) << 16 | (down ? 1L : 0xC0000001L)));
            return reader.PreFilterMessage(ref m);
        }

        [Fact]
        public void EpsonCardReaderKeepsASwipeFromTheTillAndFreesTheKeyboardAfterABrokenOne()
        {
            var reader = new CardReaderEpson(new IniValue("CARDREADER Type=EPSON"));
            string track = null;
            reader.CardEvent += info => track = info.Tracks[2];
            try
            {
                // "}1234<": Shift and ] start track 2, Shift and , (the end marker) ends it.
                Key(reader, true, 42); Key(reader, true, 27); Key(reader, false, 27); Key(reader, false, 42);
                foreach (int digit in new[] { 2, 3, 4, 5 })
                {
                    Key(reader, true, digit); Key(reader, false, digit);
                }
                Key(reader, true, 42);
                Assert.True(Key(reader, true, 51));
                Key(reader, false, 51); Key(reader, false, 42);
                Assert.Equal("1234", track);

                // A swipe that breaks off after one digit: three seconds later the keys are the
                // cashier's again.
                Key(reader, true, 42); Key(reader, true, 27); Key(reader, false, 27); Key(reader, false, 42);
                Key(reader, true, 2); Key(reader, false, 2);
                Thread.Sleep(3100);
                Assert.False(Key(reader, true, 30));
            }
            finally
            {
                reader.Close();
            }
        }

        [Fact]
        public void S64CardReaderReportsASwipeOnceWhenTheCashierPressesEnterAfterIt()
        {
            var reader = new CardReaderS64(new IniValue("CARDREADER Type=S64"));
            var tracks = new List<string>();
            reader.CardEvent += info => tracks.Add(info.Tracks[2]);
            try
            {
                // ";1234?" and the reader's Enter, then the cashier's Enter.
                foreach (int scancode in new[] { 39, 2, 3, 4, 5 })
                {
                    Key(reader, true, scancode); Key(reader, false, scancode);
                }
                Key(reader, true, 42); Key(reader, true, 53); Key(reader, false, 53); Key(reader, false, 42);
                Key(reader, true, 28, 13); Key(reader, false, 28, 13);
                Key(reader, true, 28, 13); Key(reader, false, 28, 13);
                Assert.Equal(new[] { "1234" }, tracks);
            }
            finally
            {
                reader.Close();
            }
        }

        /// <summary>
        /// The Nedap reader only reads: a card write on it is refused as read-only and given up, not
        /// offered again (the reader is made without its serial port, which the write does not use).
        /// </summary>
        [Fact]
        public void NedapCardReaderGivesUpAWrite()
        {
            var reader = (CardReaderNedap)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(CardReaderNedap));
            var info = new CardInfo(0, false);
            reader.CardWrite(info);
            Assert.Equal(CardInfo.WriteResult.ReadOnly, info.WriteCardResult);
            Assert.Equal(CardInfo.WriteContinue.Abort, info.WriteContinueResult);
        }

        [Fact]
        public void SmartSchankCreditReturnsWhenTheDispenserStallsInItsAnswer()
        {
            // The dispenser answers the credit's POST with its headers and the start of the body,
            // then sends nothing more.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            var clients = new List<TcpClient>();
            var dispenser = new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        TcpClient client = listener.AcceptTcpClient();
                        lock (clients)
                        {
                            clients.Add(client);
                        }
                        NetworkStream stream = client.GetStream();
                        string request = "";
                        while (!request.Contains("\r\n\r\n"))
                        {
                            int b = stream.ReadByte();
                            if (b < 0)
                            {
                                throw new IOException("The till closed the connection");
                            }
                            request += (char)b;
                        }
                        int bodyLength = request.Split('\n').Where(l => l.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                            .Select(l => int.Parse(l.Substring(15).Trim())).FirstOrDefault();
                        for (int i = 0; i < bodyLength; i++)
                        {
                            stream.ReadByte();
                        }
                        byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 201 Created\r\nLocation: http://127.0.0.1:" + port +
                            "/cash/1.0/credits/1\r\nContent-Type: application/json\r\nContent-Length: 100\r\n\r\n{");
                        stream.Write(answer, 0, answer.Length);
                    }
                }
                catch (Exception)
                {
                    // The listener was stopped.
                }
            }) { IsBackground = true };
            dispenser.Start();
            try
            {
                DevManager devManager = NewDevManager();
                var param = new IniValue(string.Format("DRINKDISPENSER Type=SMARTSCHANK Code=1 Url=http://127.0.0.1:{0}", port));
                Assert.True(devManager.AddDrinkDispenser(ref param), param.ErrorDescription);
                var credit = new DrinkDispenserCredit { DrinkDispenserCode = 1, DrinkDispenserArticleCode = 5, Quantity = 1 };

                Task send = Task.Run(() => devManager.SendDrinkDispenserCredit(credit));

                Assert.True(send.Wait(20000), "The credit was still waiting for the dispenser after 20 seconds");
                Assert.NotNull(credit.ErrorMessage);
            }
            finally
            {
                listener.Stop();
                lock (clients)
                {
                    clients.ForEach(c => c.Close());
                }
            }
        }

        [Fact]
        public void QPayDayEndRefusedByTheServerIsShownAndTriedAgain()
        {
            // The QPay server reads each length-prefixed request and refuses the close.
            string refusal = "<XML_01><ESITO>FALSE</ESITO><DESCRIZIONE_ESITO>CHIUSURA RIFIUTATA</DESCRIZIONE_ESITO></XML_01>";
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            int requests = 0;
            var server = new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        using (TcpClient client = listener.AcceptTcpClient())
                        {
                            NetworkStream stream = client.GetStream();
                            var length = new byte[4];
                            for (int read = 0; read < 4; read += stream.Read(length, read, 4 - read)) { }
                            int remaining = int.Parse(Encoding.ASCII.GetString(length)) - 4;
                            var body = new byte[remaining];
                            for (int read = 0; read < remaining; read += stream.Read(body, read, remaining - read)) { }
                            Interlocked.Increment(ref requests);
                            byte[] answer = Encoding.ASCII.GetBytes(string.Format("{0:0000}{1}", refusal.Length + 4, refusal));
                            stream.Write(answer, 0, answer.Length);
                        }
                    }
                }
                catch (Exception)
                {
                    // The listener was stopped.
                }
            }) { IsBackground = true };
            server.Start();
            // The terminal keeps its counters in DeviceData below the working directory.
            string workingDirectory = Environment.CurrentDirectory;
            string counters = Path.Combine(Path.GetTempPath(), "qpay" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(counters);
            try
            {
                Environment.CurrentDirectory = counters;
                DevManager devManager = NewDevManager();
                var param = new IniValue(string.Format("CREDITCARD_AUTHORIZATION Type=QPAY Server=127.0.0.1 Port={0} TerminalID=T1 Timeout=5", port));
                Assert.True(devManager.AddCreditCard(ref param), param.ErrorDescription);

                devManager.EFTEndOfDay();

                Assert.Equal(3, requests);
                Assert.Contains(messages, m => m.Contains("CHIUSURA RIFIUTATA"));
            }
            finally
            {
                Environment.CurrentDirectory = workingDirectory;
                listener.Stop();
                Directory.Delete(counters, true);
            }
        }

#if DEVICE_TESTS
        [Fact]
        public void ConcertTerminalAuthorisesAnAmountAndRefusesOneEndingIn99()
        {
            using (var terminal = new ConcertTerminalServer())
            {
                DevManager devManager = NewDevManager();
                string plugin = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CreditCardConcert.dll");
                var param = new IniValue(string.Format("CREDITCARD_AUTHORIZATION Type=\"{0}\" Host=127.0.0.1 Port={1} Timeout=10 ReadTimeout=3000", plugin, terminal.Port));
                Assert.True(devManager.AddCreditCard(ref param), param.ErrorDescription);

                var authorised = new CreditCardAuthorization { Amount = 12.34m, TerminalIndex = 0 };
                Assert.Equal(CreditCardAuthorization.AuthorizationResult.Ok, devManager.EFTAuthorization(authorised, false));
                Assert.Equal("CARTE BANCAIRE", authorised.CardIdentifier);

                var refused = new CreditCardAuthorization { Amount = 7.99m, TerminalIndex = 0 };
                Assert.Equal(CreditCardAuthorization.AuthorizationResult.NotOk, devManager.EFTAuthorization(refused, false));
                Assert.Contains(messages, m => m.Contains("Transaction refusée"));

                // Till 1, amounts in cents, euro.
                Assert.Equal(2, terminal.Requests.Count);
                Assert.StartsWith("0100001234", terminal.Requests[0]);
                Assert.StartsWith("0100000799", terminal.Requests[1]);
                Assert.Equal("978", terminal.Requests[0].Substring(13, 3));
            }
        }
#endif
    }

    /// <summary>
    /// The TEST printer as a device plug-in: DevManager loads it from this assembly.
    /// </summary>
    public class PlugInTestPrinter : QUAVORIX.FrontEnd.Devices.Printers.TestPrinter
    {
        public PlugInTestPrinter(DevManager owner, IniValue param) : base(owner, param)
        {
        }
    }
}
