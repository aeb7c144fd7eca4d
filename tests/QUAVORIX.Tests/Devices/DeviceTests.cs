// The card-terminal test is compiled once 023 CreditCardConcert (which needs 128) builds and the test
// project references it and stubs/ConcertTerminal, defining DEVICE_TESTS.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
#if DEVICE_TESTS
using ConcertTerminal;
#endif
using QUAVORIX.FrontEnd.Devices;
using QUAVORIX.FrontEnd.Devices.Barcodes;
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
                request == DevManager.ActionRequests.SystemCurrency ? "EUR" : (object)"QUAVORIX test";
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
}
