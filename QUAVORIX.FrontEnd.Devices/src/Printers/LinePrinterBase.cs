/*
 * Builds each print job as printer command bytes and encoded text, held in one MemoryStream per
 * page, and sends the pages through the one port type the configuration selects: serial, parallel,
 * raw TCP, Bluetooth, USB or a print queue. The constructor reads the settings, creates the port
 * and registers the printer with its owner as a drawer and display when asked. Print queues a job
 * on the thread pool. PrintInternal then holds instanceLocker while the base Decode fills
 * pagesBuffer through the overridden page and text hooks, and SendBuffer ships the result.
 * portLock serializes port access between printing, status queries, drawer opening and the
 * customer display. printoutsInQueue counts pending jobs so that Close can wait for them.
 */
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.Translation;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Utilities;

using QUAVORIX.Core.Configuration;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;
using System.Threading;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using Microsoft.Win32;
using QUAVORIX.GraphicsHelper;
using System.Resources;

namespace QUAVORIX.FrontEnd.Devices.Printers
{
    public abstract class LinePrinterBase : PrinterBase, IPrinter, IDisplay, IDrawer
	{
        /// <summary>
        /// Static, so it is shared by every printer instance. The generic send path in SendBuffer
        /// holds it for each page, so pages for different printers on that path go out one at a
        /// time.
        /// </summary>
        private static readonly object _pageBufferLocker = new object();
        /// <summary>
        /// Describes one status query. cmdSequence is sent and cmdBytesAnswer bytes are read back.
        /// The byte at cmdStatusIndex is XORed with cmdStatusXor and masked with cmdStatusMask, and
        /// a zero result means true in ExecutePrinterCommandStatus. Example: byte 0x12, xor 0x00,
        /// mask 0x08 gives 0x12 &amp; 0x08 = 0, so true.
        /// </summary>
        protected struct PrinterCommandStatus
        {
            public byte[] cmdSequence; // commands to get drawer status, null if unavailable
            public int cmdBytesAnswer; // bytes returned from drawer as status
            public int cmdStatusIndex; // index of the byte (0..n-1) to examine for status
            public byte cmdStatusMask; // mask to apply to the byte to get status value
            public byte cmdStatusXor;  // xor to apply to the (masked) byte to get status value
        }
        /// <summary>
        /// Reports the code page of the encoding chosen from the "Codepage" setting, not the one an
        /// RtlEncoder may apply.
        /// </summary>
        protected int printerCodePage
        {
            get
            {
                return encoder.CodePage;
            }
        }

        /// <summary>
        /// Print and PrintSyncronous increment it and the finally block of PrintInternal decrements
        /// it. It is changed only through Interlocked, and Close polls it before shutting the
        /// ports.
        /// </summary>
        int printoutsInQueue = 0; // track the number of printouts
        protected string portName; // name of the printer port, can be COM, LPT, or \\host\printer
        /// <summary>
        /// When true, the constructor creates no port. TestReady then creates the serial port on
        /// demand and drops it again whenever it reports not ready.
        /// </summary>
        protected bool openSerialPortAtPrint; // open serial port at every print
        /// <summary>
        /// The constructor creates at most one of these port objects and leaves the rest null. Each
        /// send, status and drawer method picks its branch by checking which field is non-null, in
        /// its own order.
        /// </summary>
        protected BluetoothPort bluetoothPort;
        protected UsbPrinterPort usbPort;
        protected SerialPort serialPort;
        protected ParallelPort parallelPort;
        protected QueuePort queuePort;
        protected TcpRawPort rawPort;
        /// <summary>
        /// One stream per page. StartPage appends a stream, and WriteCommand and AddString always
        /// write to the last one, so they need at least one StartPage call since the last
        /// StartDocument.
        /// </summary>
        protected List<MemoryStream> pagesBuffer = new List<MemoryStream>();
        /// <summary>
        /// Built once from the "Codepage" setting. rtlEncoder is set only for code pages 864, 1252
        /// and 1255 and stays null for every other page; when it is set, GetBytes uses it instead
        /// of encoder.
        /// </summary>
        private readonly System.Text.Encoding encoder;
        private readonly RtlEncoder rtlEncoder;

        /// <summary>
        /// Number of drawers from the "Drawers" setting; any value above zero registers this
        /// printer as a drawer with the owner.
        /// </summary>
        protected int drawers;
        /// <summary>
        /// Set only from the "CanDisable" setting: YES sets canDisable, ABORT sets canAbort, SPOOL
        /// sets canDisable and spoolEnabled. canAbort and canDisable are therefore never both true.
        /// </summary>
        protected bool canDisable;
        protected bool canAbort;
        protected bool spoolEnabled; // if spoolEnabled is true, canDisable must be true too

        // commands
        protected readonly object instanceLocker = new object();
        /// <summary>
        /// A command left null is a no-op, because WriteCommand skips null arrays. lineFeed is
        /// different: PaperCutCommand reads its Length unconditionally.
        /// </summary>
        protected byte[] reset; // the printer
        protected byte[] changeCodepage; // font codepage
        protected byte[] lineFeed; // next line

        protected byte[] underlineOn;   // underline text
        protected byte[] underlineOff;
        protected byte[] emphasizedOn;  // bold text
        protected byte[] emphasizedOff;
        protected byte[] reverseOn;     // reverse
        protected byte[] reverseOff;

        protected byte[] printRed;      // color
        protected byte[] printBlack;

        protected byte[] fontA;         // font A
        protected byte[] fontB;         // font B
        
        protected byte[] doubleWidth;
        protected byte[] doubleHeight;
        protected byte[] quadrupleSize;
        protected byte[] normalSize;    // normal
        
        protected byte[] cutReceipt;    // paper cut
        
        protected byte[] openDrawer1;   // drawer
        protected byte[] openDrawer2;
        
        /// <summary>
        /// A null cmdSequence makes the matching query return true without any port traffic.
        /// </summary>
        protected PrinterCommandStatus drawerStatus;
        protected PrinterCommandStatus printerStatus;
        protected PrinterCommandStatus paperNearEndStatus;
        protected PrinterCommandStatus paperEndStatus;

        /// <summary>
        /// Used both by EndPage and by PaperCutCommand, so the normal page end and the "Print
        /// again" recovery in TestReady feed the same number of lines before cutting.
        /// </summary>
        protected int endPageSkipLines = 0; // lines to jump before paper cut at end page, 
                                            // printers which have a rolling drum shall set this to say 4.

        // that's for not interfeering with communications to drawer (which are buggy on some models). 
        protected object portLock;


        /// <summary>
        /// Builds the bytes for a receipt end outside the page buffer: endPageSkipLines copies of
        /// lineFeed followed by cutReceipt when it is set. Example: a 1-byte line feed, 4 skip
        /// lines and a 3-byte cut give 7 bytes, four line feeds then the cut. TestReady sends it
        /// directly to the port to finish a partly printed receipt.
        /// </summary>
        protected byte[] PaperCutCommand
        {
            get
            {
                // lineFeed.Length is read even when endPageSkipLines is 0, so lineFeed must be
                // non-null here.
                int len = 0;
                len += lineFeed.Length * endPageSkipLines;
                if (cutReceipt != null)
                    len += cutReceipt.Length;

                byte[] result = new byte[len];
                len = 0;
                for (int i = 0; i < endPageSkipLines; i++)
                {
                    lineFeed.CopyTo(result, len);
                    len += lineFeed.Length;
                }
                if (cutReceipt != null)
                    cutReceipt.CopyTo(result, len);

                return result;
            }
        }

        /// <summary>
        /// Chooses the text encoding only. Convert.ToInt32 throws for a non-numeric "Codepage"
        /// value, and Encoding.GetEncoding throws for a code page the runtime does not provide.
        /// </summary>
        protected LinePrinterBase(DevManager owner, IniValue param)
            : base(owner)
        {
            this.portLock = new object();

            pagesBuffer = new List<MemoryStream>();
            // The default is 437 when the setting is absent.
            encoder = System.Text.Encoding.GetEncoding(Convert.ToInt32(param.ValueOf("Codepage", "437")));
            if (this.encoder.CodePage == 864)
            {
                this.rtlEncoder = new Encoding864();
            }
            else if (this.encoder.CodePage == 1252)
            {
                this.rtlEncoder = new Encoding1252();
            }
            else if (this.encoder.CodePage == 1255)
            {
                this.rtlEncoder = new Encoding1255();
            }
        }

        /// <summary>
        /// Full setup from the settings section. It validates the port settings, picks the port
        /// object, registers the drawer and display roles and sets the disable policy, then enables
        /// the printer last.
        /// </summary>
        protected LinePrinterBase(DevManager owner, IniValue param, string name)
            : this(owner, param)
        {
            // get port name or bluetooth address and name
            this.portName = param.ValueOf("Port", "");
            // The default is null rather than "", so a missing Bluetooth setting can be told apart
            // from an empty one.
            string btAddress = param.ValueOf("btAddress", null);
            string btName = param.ValueOf("btName", null);

            // At least one of Port, btAddress or btName is required.
            if (this.portName == "" && btAddress == null && btName == null)
                throw new ApplicationException("Port parameter not specified");

            this.Name = name;

            // get openSerialPort at print
            this.openSerialPortAtPrint = (param.ValueOf("OpenAtPrint", "NO").ToUpper() == "YES") && this.portName.StartsWith("COM", StringComparison.OrdinalIgnoreCase);

            // check that a COM port actually exists
            if (this.portName.StartsWith("COM", StringComparison.OrdinalIgnoreCase))
            {
                // Drops any suffix after a colon and upper-cases the name, so "com3:" becomes
                // "COM3" for comparison with the registry values.
                string port = this.portName.Split(':')[0].ToUpper();

                // Each value under this key maps a device path (the value name) to a port name
                // (the value data). A missing key skips the whole check.
                RegistryKey key = Registry.LocalMachine.OpenSubKey(@"HARDWARE\DEVICEMAP\SERIALCOMM", false);
                if (key != null)
                {
                    foreach (string devicePath in key.GetValueNames())
                    {
                        string registryPort = key.GetValue(devicePath).ToString().ToUpper();
                        // Trailing non-digit characters are trimmed from the registry port name,
                        // so "COM5X" compares as "COM5".
                        while (!char.IsDigit(registryPort[registryPort.Length - 1]))
                            registryPort = registryPort.Substring(0, registryPort.Length - 1);
                        if (registryPort == port)
                        {
                            // The third backslash-separated part of the device path names the
                            // driver. Bluetooth serial drivers force open-at-print mode, so the
                            // port is not held between jobs.
                            string[] names = devicePath.ToUpper().Split('\\');
                            if (names.Length >= 3)
                            {
                                if (names[2].StartsWith("BTHMODEM") ||
                                    names[2].StartsWith("BTPORT"))
                                {
                                    Trace.Trc("Port {0} is a Bluetooh port, OpenAtPrint is forced", port);
                                    this.openSerialPortAtPrint = true;
                                }
                            }
                            // Only the first registry entry with a matching port name is examined.
                            break;
                        }
                    }
                }
            }

			if (!this.openSerialPortAtPrint)
			{
				// in other cases, declare a port
				if (this.portName.StartsWith("COM", StringComparison.OrdinalIgnoreCase) ||
					this.portName.StartsWith("/dev/tty"))
				{
					// check handshacking: can be XonXoff, Hardware or None(default)
					SerialPort.Handshaking handshaking;
					// Defaults to hardware handshaking. The comparison ignores case, and any other
					// value stops construction.
					switch (param.ValueOf("Handshaking", "hardware").ToUpper())
					{
						case "XONXOFF":
							handshaking = SerialPort.Handshaking.XonXoff;
							break;
						case "HARDWARE":
							handshaking = SerialPort.Handshaking.Hardware;
							break;
						case "NONE":
							handshaking = SerialPort.Handshaking.None;
							break;
						default:
							throw new ApplicationException("Invalid Handhaking value");
					}
					this.serialPort = new SerialPort(this.portName, "Printer " + this.Name, handshaking);
				}
				else if (this.portName.StartsWith("LPT", StringComparison.OrdinalIgnoreCase))
				{
					this.parallelPort = new ParallelPort(this.portName, "Printer " + this.Name);
				}
				else if (this.portName.StartsWith("RAW://", StringComparison.OrdinalIgnoreCase))
				{
					// JobTimeout defaults to "8000" and is passed unchanged to the raw TCP port.
					int rawPortTimeout = Convert.ToInt32(param.ValueOf("JobTimeout", "8000"));
					this.rawPort = new TcpRawPort(this.portName, rawPortTimeout, "Printer " + this.Name);
				}
				else if (btAddress != null || btName != null)
				{
					this.bluetoothPort = new BluetoothPort(btAddress, btName);
					// The read timeout bounds each Bluetooth status read in
					// ExecutePrinterCommandStatus.
					this.bluetoothPort.ReadTimeout = 1000;
				}
				else if (this.portName.StartsWith("USB:", StringComparison.OrdinalIgnoreCase))
				{
					// Substring(4) removes the "USB:" prefix, so "USB:ABC" passes "ABC" to the
					// port.
					this.usbPort = new UsbPrinterPort(this.portName.Substring(4), "Printer " + this.Name);
				}
				else if (this.portName.StartsWith("\\\\"))
				{
					// A UNC path (\\host\printer) selects a print queue, polled with PollingDelay
					// (default "400") and bounded by JobTimeout (default "8000").
					int queuePollingDelay = Convert.ToInt32(param.ValueOf("PollingDelay", "400"));
					int queueTimeout = Convert.ToInt32(param.ValueOf("JobTimeout", "8000"));
					this.queuePort = new QueuePort(this.portName, queuePollingDelay, queueTimeout);
				}
				else
				{
					// Reached when the port name matches no prefix and no Bluetooth setting is
					// given.
					throw new ApplicationException(Trl.T("Invalid port type: it is not a COM, LPT port or Queue"));
				}
			}

            if (this.bluetoothPort != null)
                Trace.Log("Printer {0} added with btAddress={1}, BtName={2}", this.Name, bluetoothPort.Address, bluetoothPort.Name);
            else
                Trace.Log("Printer {0} added on port {1}", this.Name, this.portName);

            // check if printer is also a drawer
            this.drawers = int.Parse(param.ValueOf("Drawers", "0"));
            // int.Parse throws if "Drawers" is not an integer. Without an owner the drawer role is
            // only logged, never registered.
            if (this.drawers > 0)
            {
                if (this.Owner == null)
                {
                    Trace.Log("Cannot add drawer as no device manager is instantiated");
                }
                else
                {
                    Trace.Log("Added drawer on printer");
                    this.Owner.AddDrawer(this);
                }
            }

            // check if printer is also a display
            if (param.ValueOf("Display", "no").ToUpper() == "YES")
            {
                // As with the drawer, a printer without an owner cannot offer itself as a display.
                if (this.Owner == null)
                {
                    Trace.Log("Cannot add display as no device manager is instantiated");
                }
                else
                {
                    Trace.Log("Added display on printer");
                    this.Owner.AddDisplay(this);
                }
            }

            // Any value other than YES, ABORT or SPOOL, including the default "no", leaves all
            // three policy flags false. Errors then end in exceptions or repeated prompts instead
            // of disabling the printer.
            switch (param.ValueOf("CanDisable", "no").ToUpper())
            {
                case "YES":
                    this.canDisable = true;
                    break;
                case "ABORT":
                    this.canAbort = true;
                    break;
                case "SPOOL":
                    this.canDisable = true;
                    this.spoolEnabled = true;
                    break;
            }
            this.Enabled = true;
        }

        /// <summary>
        /// Appends raw command bytes to the current page. Skipping null is what lets a subclass
        /// leave unsupported commands unset.
        /// </summary>
        protected override void WriteCommand(params byte[] command)
        {
            if (command != null)
                this.pagesBuffer[pagesBuffer.Count - 1].Write(command, 0, command.Length);
        }

        /// <summary>
        /// Discards the previous job's pages so each decoded job starts with an empty buffer.
        /// </summary>
        protected override void StartDocument()
        {
            pagesBuffer.Clear();
        }

        /// <summary>
        /// Opens a new page stream and puts the printer into a known state. The reset comes first
        /// and the explicit codepage, font, size, colour and attribute commands follow, so every
        /// page starts the same whatever the previous page left set. The cursor and width factor
        /// are reset to match.
        /// </summary>
        protected override void StartPage()
        {
            MemoryStream ms = new MemoryStream();
            pagesBuffer.Add(ms);

            Reset();
            SetCodepage();
            this.FontWidth = this.FontAWidth;
            WidthFactor = 1;
            EmphasizedOff();
            ReverseOff();
            UnderlineOff();
            PrintBlack();
            FontA();
            NormalSize();
            this.CursorPosition = 0.0F;
        }

        /// <summary>
        /// Feeds endPageSkipLines lines, then cuts. LineFeed also zeroes the cursor.
        /// </summary>
        protected override void EndPage()
        {
            for (int i = 0; i < this.endPageSkipLines; i++)
                LineFeed();
            CutReceipt();
        }

        public override void Reset()
        {
            WriteCommand(this.reset);
        }

        public virtual void SetCodepage()
        {
            WriteCommand(this.changeCodepage);
        }

        /// <summary>
        /// The cursor is zeroed because the next character starts at the left margin; SetPosition
        /// pads from this value.
        /// </summary>
        protected override void LineFeed()
        {
            WriteCommand(lineFeed);
            this.CursorPosition = 0.0F;
        }

        protected override void EmphasizedOn()
        {
            WriteCommand(emphasizedOn);
        }

        protected override void EmphasizedOff()
        {
            WriteCommand(emphasizedOff);
        }

        protected override void ReverseOn()
        {
            WriteCommand(reverseOn);
        }

        protected override void ReverseOff()
        {
            WriteCommand(reverseOff);
        }

        protected override void UnderlineOn()
        {
            WriteCommand(underlineOn);
        }

        protected override void UnderlineOff()
        {
            WriteCommand(underlineOff);
        }

        protected override void PrintRed()
        {
            WriteCommand(printRed);
        }

        protected override void PrintBlack()
        {
            WriteCommand(printBlack);
        }

        protected override void FontA()
        {
            WriteCommand(fontA);
        }

        protected override void FontB()
        {
            WriteCommand(fontB);
        }

        protected override void DoubleWidth()
        {
            WriteCommand(doubleWidth);
        }

        protected override void DoubleHeight()
        {
            WriteCommand(doubleHeight);
        }

        protected override void QuadrupleSize()
        {
            WriteCommand(quadrupleSize);
        }

        protected override void NormalSize()
        {
            WriteCommand(normalSize);
        }

        protected override void CutReceipt()
        {
            WriteCommand(cutReceipt);
        }

        /// <summary>
        /// Writes text into the current page and moves the cursor by FontWidth × WidthFactor for
        /// each character of the string, not each encoded byte. Example: FontWidth 12, WidthFactor
        /// 2, "ABC" gives 72. An empty string changes nothing. On return data is set to "" to show
        /// it was consumed.
        /// </summary>
        protected override void AddString(ref string data)
        {
            if (data == "")
                return;

            // ConvertAmp comes from the base class and may rewrite data before it is encoded.
            this.ConvertAmp(ref data);

            // cursor position computation must be performed before changing encoding as encoding performs a bidi transposition
            byte[] buffer = this.GetBytes(data);

            this.pagesBuffer[pagesBuffer.Count - 1].Write(buffer, 0, buffer.Length);

            this.CursorPosition += this.FontWidth * this.WidthFactor * (data).Length;
            data = "";
        }

        /// <summary>
        /// Virtual so a subclass can supply its own character mapping. Otherwise the
        /// code-page-specific RtlEncoder takes precedence over the plain Encoding when it exists.
        /// </summary>
        protected virtual byte[] GetBytes(string data)
        {
            if (this.rtlEncoder != null)
            {
                return this.rtlEncoder.GetBytes(data);
            }
            return this.encoder.GetBytes(data);
        }

        /// <summary>
        /// Pads with spaces until the cursor is within half a character of the target. It never
        /// moves left. The 0.001 offset keeps a target that is equal up to float rounding from
        /// adding a space. Example: cursor 0, target 30, character width 12: after two spaces the
        /// cursor is 24, and 24 + 6 ≥ 29.999 stops the loop.
        /// </summary>
        protected override void SetPosition(float pixel)
        {
            byte[] space = new byte[] { 32 };
            pixel -= 0.001f;
            while (CursorPosition < pixel)
            {
                if (CursorPosition + FontWidth * WidthFactor / 2f >= pixel)
                    break;
                space[0] = 0x20;
                WriteCommand(space);
                this.CursorPosition += this.FontWidth * this.WidthFactor;
            }
        }

        /// <summary>
        /// msTimeout is the approx time to wait at maximum, in milliseconds
        /// </summary>
        protected bool WaitForPrinterReady(int msTimeout)
        {
            // Polls isCommunicationReady about once a millisecond until it is true or msTimeout
            // has passed, using 10,000 ticks per millisecond (2000 ms is 20,000,000 ticks). Each
            // poll may try a Bluetooth connect or a USB open.
            DateTime start = DateTime.Now;
            long startTicks = start.Ticks;
            bool result = this.isCommunicationReady;
            do
            {
                result = this.isCommunicationReady;
                if (!result)
                    Thread.Sleep(1);
                if (result)
                    break;
                start = DateTime.Now;
            }
            while (start.Ticks - startTicks < msTimeout * 10000L);
            return result;
        }

        /// <summary>
        /// Virtual so a subclass can replace the status query. timeout tells SendBuffer's raw path
        /// whether the printer was silent (busy) or answered as offline.
        /// </summary>
        protected virtual bool PrinterOnline(out bool timeout)
        {
            Trace.TrcFull("Printer status request");
            string msg = "Printer status timeout";
            return this.ExecutePrinterCommandStatus(out timeout, this.printerStatus, msg);
        }

        /// <summary>
        /// Negated, so a zero masked status byte means paper is not near its end. With no status
        /// command the query returns true and this reports false; a timeout or an unavailable lock
        /// reports true.
        /// </summary>
        public bool PrinterPaperNearEnd()
        {
            Trace.TrcFull("Printer paper near end status request");
            string msg = "Printer near end status timeout";
            bool timeout;
            return !this.ExecutePrinterCommandStatus(out timeout, this.paperNearEndStatus, msg);
        }

        /// <summary>
        /// Same inversion as PrinterPaperNearEnd. IsReady relies on it, so a printer whose status
        /// cannot be read counts as out of paper and not ready.
        /// </summary>
        public bool PrinterPaperEnd()
        {
            Trace.TrcFull("Printer Paper End Status request");
            string msg = "Printer end status timeout";
            bool timeout;
            return !this.ExecutePrinterCommandStatus(out timeout, this.paperEndStatus, msg);
        }

        /// <summary>
        /// Sends a status query over whichever port exists and evaluates the answer byte. Only
        /// acquiring portLock is retried, three times for 500 ms each. Once the lock is held, every
        /// branch returns from inside the try block, and three failed attempts to get the lock give
        /// false.
        /// </summary>
        private bool ExecutePrinterCommandStatus(out bool timeout, PrinterCommandStatus printerCmd, string msgTimeout)
        {
            timeout = false;
            if (printerCmd.cmdSequence == null)
                return true;

            // dump the request bytes when tracing in detail
            if (Trace.Configuration.Level == Trace.TraceLevel.Full)
            {
                // Builds a comma-separated decimal dump of the request, only at full trace level.
                string s = "";
                foreach (byte b in printerCmd.cmdSequence)
                    s += b.ToString() + ",";
                Trace.TrcFull("Status request: {0}", s);
            }

            // Sized to the expected reply, so cmdStatusIndex must be below cmdBytesAnswer for the
            // final check.
            byte[] answer = new byte[printerCmd.cmdBytesAnswer];

            for (int loop = 1; loop <= 3; loop++) // try 3 times
            {
                if (!Monitor.TryEnter(portLock, 500))
                    continue;
                try
                {
                    if (this.serialPort != null)
                    {
                        // Serial exchange: two attempts in open-at-print mode, one otherwise. Each
                        // attempt clears stale input, sends, then reads byte by byte with 2000 per
                        // read. The first read that fails ends the attempt as a timeout.
                        for (int i = 0; i < (this.openSerialPortAtPrint ? 2 : 1); i++)
                        {
                            // For this one printer name, each exchange waits a second before it is
                            // sent.
                            if (Name == "WINTEC-WIN91PT")
                                Thread.Sleep(1000);

                            this.serialPort.ClearBuffers();
                            this.serialPort.Send(printerCmd.cmdSequence);
                            for (int j = 0; j < printerCmd.cmdBytesAnswer; j++)
                            {
                                byte bytei;
                                if (this.serialPort.Read(out bytei, 2000))
                                {
                                    answer[j] = bytei;
                                    timeout = false;
                                }
                                else
                                {
                                    timeout = true;
                                    Trace.TrcFull(msgTimeout);
                                    break;
                                }
                            }
                            if (!timeout)
                                break;
                        }
                    }
                    else if (this.rawPort != null)
                    {
                        // Opens the raw TCP port if needed. Any exception closes it and counts as
                        // a timeout, so the result is false.
                        if (!rawPort.PortIsOpen)
                            rawPort.Open();
                        try
                        {
                            rawPort.ClearBuffers();
                            rawPort.Send(printerCmd.cmdSequence);
                            for (int i = 0; i < printerCmd.cmdBytesAnswer; i++)
                            {
                                byte bytei;
                                if (this.rawPort.Read(out bytei, 2000))
                                {
                                    answer[i] = bytei;
                                }
                                else
                                {
                                    timeout = true;
                                    Trace.TrcFull(msgTimeout);
                                    break;
                                }
                            }
                        }
                        catch (Exception exc)
                        {
                            Trace.LogException(exc);
                            rawPort.Close();
                            timeout = true;
                        }
                    }
                    else if (this.usbPort != null)
                    {
                        // USB starts as a timeout and makes up to two attempts. A failed read
                        // closes the port so the next attempt reopens it, and a port that never
                        // opens leaves the timeout set. The 5 ms pause sits between send and read.
                        timeout = true;
                        for (int i = 0; i < 2; i++)
                        {
                            if (!this.usbPort.IsOpen)
                                this.usbPort.Open();

                            if (Name == "WINTEC-WIN91PT")
                                Thread.Sleep(1000);

                            if (this.usbPort.IsOpen)
                            {
                                this.usbPort.ClearBuffers();
                                this.usbPort.Send(printerCmd.cmdSequence);
                                Thread.Sleep(5);
                                if (this.usbPort.Read(answer, answer.Length, 2000))
                                {
                                    timeout = false;
                                    break;
                                }
                                else
                                {
                                    this.usbPort.Close();
                                    timeout = true;
                                }
                            }
                        }
                    }
                    else if (this.bluetoothPort != null)
                    {
                        // Bluetooth makes up to three attempts and connects when disconnected. A
                        // read counts only if it fills the whole answer. An exception closes the
                        // connection so the next attempt reconnects. When no answer bytes are
                        // expected the query returns true at once without sending.
                        timeout = true;
                        for (int i = 0; i < 3; i++)
                        {
                            try
                            {
                                if (!this.bluetoothPort.IsConnected)
                                    this.bluetoothPort.Connect();
                                if (printerCmd.cmdBytesAnswer > 0)
                                {
                                    bluetoothPort.Write(printerCmd.cmdSequence);
                                    if (bluetoothPort.Read(answer, 0, answer.Length) == answer.Length)
                                    {
                                        timeout = false;
                                        break;
                                    }
                                }
                                else
                                    return true;
                            }
                            catch (Exception e)
                            {
                                Trace.LogException(e);
                                bluetoothPort.Close();
                                timeout = true;
                            }
                        }
                    }
                    else if (this.parallelPort != null)
                    {
                        // No exchange is tried over a parallel port, so every status query there
                        // is false; TestReady skips the online test for parallel ports.
                        return false;
                    }
                    else
                    {
                        // Reached for a print queue, or in open-at-print mode before a serial port
                        // exists: the status counts as true.
                        return true;
                    }

                    if (timeout)
                        return false;

                    // Worked example: answer byte 0x1E, xor 0x00, mask 0x08 gives 0x08, so false.
                    // With xor 0x08 it gives 0x16 & 0x08 = 0, so true.
                    return (((answer[printerCmd.cmdStatusIndex] ^ printerCmd.cmdStatusXor) & printerCmd.cmdStatusMask) == 0);
                }
                finally
                {
                    // Runs on every return path inside the try, so the lock is always released.
                    Monitor.Exit(portLock);
                }
            }
            return false;
        }

        /// <summary>
        /// Sends raw bytes to the first non-null port in this order. The Bluetooth write counts as
        /// success unless it throws. A queue port or no port gives false, which SendBuffer treats
        /// as a communication error.
        /// </summary>
        protected virtual bool PortSend(byte[] data, int dataLen)
        {
            bool retVal = false;
            lock (this.portLock)
            {
                if (this.serialPort != null)
                    retVal = this.serialPort.Send(data, dataLen);
                else if (this.parallelPort != null)
                    retVal = this.parallelPort.Send(data, dataLen);
                else if (this.bluetoothPort != null)
                {
                    this.bluetoothPort.Write(data, 0, dataLen);
                    retVal = true;
                }
                else if (this.usbPort != null)
                    retVal = this.usbPort.Send(data, dataLen);
                else if (this.rawPort != null)
                    retVal = this.rawPort.Send(data, dataLen);
            }
            return retVal;
        }

        /// <summary>
        /// Loops until the printer is reachable and, when onlineTest is set, reports online.
        /// Without an owner or with canAbort it fails at once. Otherwise it offers buttons and acts
        /// on the chosen index. A false result with retry set tells SendBuffer to restart the
        /// current page from its start.
        /// </summary>
        protected virtual bool TestReady(bool onlineTest, out bool retry)
        {
            retry = false;

            bool okSend;
            do
            {
                if (this.openSerialPortAtPrint)
                {
                    // close serial port to avoid keep printer port busy
                    lock (portLock)
                    {
                        // A serial port that is not ready is closed and dropped so a fresh one is
                        // opened below.
                        if (this.serialPort != null && !this.serialPort.IsReady())
                        {
                            this.serialPort.Close();
                            this.serialPort = null;
                        }
                    }
                    // Keeps trying to open the port without delay. Only a canAbort "no" answer
                    // leaves the loop without a port. With no owner the failure is only logged and
                    // the loop tries again.
                    while (null == this.serialPort)
                    {
                        // if port is missing, try again until we get it!
                        try
                        {
                            Owner?.WarningInformation("Please wait");
                            lock (portLock)
                            {
                                // The port recreated here always uses hardware handshaking,
                                // whatever the Handshaking setting says.
                                this.serialPort = new SerialPort(this.portName, "Printer " + this.Name, SerialPort.Handshaking.Hardware);
                            }
                            Owner?.WarningClose();
                        }
                        catch (Exception ex)
                        {
                            Owner?.WarningClose();
                            string portError = ex.Message;
                            // This one Win32 error code is shown with the Bluetooth-not-connected
                            // text instead of the exception message.
                            if (ex is CommPortException &&
                                ((CommPortException)ex).Win32Error == 121)
                            {
                                portError = Trl.T("The Bluetooth printer is not connected.\nCheck it if is switched on.");
                            }
                            if (this.Owner == null)
                            {
                                Trace.Log("Error opening printer\n{0}", portError);
                            }
                            else if (this.canAbort)
                            {
                                if (!this.Owner.MsgQuestion(Trl.T("Error opening printer\n{0}\nDo you want to retry?", portError)))
                                {
                                    break;
                                }
                            }
                            else
                            {
                                this.Owner.MsgError(Trl.T("Error opening printer\n{0}", portError));
                            }
                        }
                    }

                    if (null == this.serialPort)
                        return false;
                }

                // check if printing is possible
                bool timeout;
                // The online status query runs only when requested (SendBuffer asks only at the
                // start of a page) and never for a parallel port.
                okSend = this.WaitForPrinterReady(2000);
                if (okSend && onlineTest && this.parallelPort == null)
                {
                    okSend = this.PrinterOnline(out timeout);
                }

                if (!okSend)
                {
                    // Hook raised on every failed readiness check, before the user is asked.
                    this.OnPrinterUnavailable();

                    if (this.Owner == null)
                    {
                        Trace.Log("Printer is not ready, aborting");
                        return false;
                    }
                    else if (this.canAbort)
                    {
                        this.Owner.MsgInfo(Trl.T("Printer Error."));
                        return false;
                    }
                    else
                    {
                        MessageBoxParameters p = new MessageBoxParameters(Trl.T("Printer {0} is not ready.\nCheck paper, cover and cables.", Name));
                        p.Identifier = "LinePrinterNotReady";
                        p.ButtonsText.Clear();
                        p.ButtonsText.Add(Trl.T("Print again"));
                        p.ButtonsText.Add(Trl.T("Retry"));
                        if (this.canDisable)
                            p.ButtonsText.Add(Trl.T("Disable printer"));
                        // The result is the index of the chosen button: 0 "Print again", 1
                        // "Retry", 2 "Disable printer" (offered only with canDisable). -1 ends
                        // without retry.
                        int res = Convert.ToInt32(this.Owner.MessageBox(p));
                        switch (res)
                        {
                            case -1:
                                retry = false;
                                return false;
                            case 0:
                                // "Print again" finishes the partly printed receipt by feeding and
                                // cutting as soon as the printer is ready, trying up to five
                                // times, then asks the caller to resend the page.
                                for (int i = 0; i < 5; i++)
                                {
                                    if (this.WaitForPrinterReady(1000))
                                    {
                                        this.PortSend(this.PaperCutCommand, PaperCutCommand.Length);
                                        break;
                                    }
                                    else
                                    {
                                        this.Owner.MsgInfo(Trl.T("Printer {0} is not ready.\nCheck paper, cover and cables.", Name));
                                    }
                                }
                                retry = true;
                                return false;
                            case 1:
                                // "Retry" drops the serial port in open-at-print mode so the next
                                // loop pass rebuilds it from scratch, then checks readiness again.
                                if (this.openSerialPortAtPrint && this.serialPort != null)
                                {
                                    //restart all communication!
                                    this.serialPort.Close();
                                    this.serialPort = null;
                                }
                                break;
                            case 2:
                                // The printer is disabled only after confirmation. Declining
                                // returns to the loop.
                                if (this.Owner.MsgQuestion(Trl.T("Do you want to disable the printer?")))
                                {
                                    this.Owner.MsgInfo(Trl.T("Printer will be enabled again at next login"));
                                    this.Enabled = false;
                                    return false;
                                }
                                break;
                        }
                    }
                }
            } while (!okSend && this.Enabled);
            return true;
        }

        /// <summary>
        /// Sends the pages built by Decode. A non-null state (PrintInternal passes true) makes
        /// queue errors propagate. A null state handles them with owner dialogs instead. Returns at
        /// once when disabled.
        /// </summary>
        protected virtual void SendBuffer(object state)
        {
            if (!this.Enabled)
                return;

            if (this.queuePort != null)
            {
                // Concatenates all pages into one job for the queue, in page order. Each page
                // length is cast to int.
                long totBytes = 0;
                foreach (MemoryStream ms in this.pagesBuffer)
                    totBytes += ms.Length;
                byte[] pageData = new byte[totBytes];
                totBytes = 0;
                foreach (MemoryStream ms in this.pagesBuffer)
                {
                    ms.Position = 0;
                    ms.Read(pageData, (int)totBytes, (int)ms.Length);
                    totBytes += ms.Length;
                }

                // The pages are copied out first because this Decode call refills pagesBuffer with
                // the error text. Its first page is then handed to the queue port as the
                // job-ignored message.
                this.Decode(Trl.T("<BIG><CENTER>Printer error</CENTER></BIG>" +
                          "<BR><BR><CENTER>Ignore the previous receipt</CENTER>" +
                          "<BR><BR><BR>"));
                MemoryStream msIgnored = pagesBuffer[0];
                // the first page of the decoded error message becomes the ignore job message
                queuePort.IgnoreJobMessage = new byte[msIgnored.Length];
                msIgnored.Position = 0;
                msIgnored.Read(queuePort.IgnoreJobMessage, 0, (int)msIgnored.Length);

                // Without an owner the job carries a fixed description; otherwise the owner
                // supplies it.
                if (this.Owner == null)
                    queuePort.JobDescription = "QUAVORIX Admin";
                else
                    queuePort.JobDescription = Owner.GetJobDescription();

                bool sendCompleted = false;
                // Repeats the queue print until it succeeds or is handled. With a null state, a
                // QueuePortException is reported and the job is dropped. Any other exception
                // leaves sendCompleted false, so the print is retried unless the printer was just
                // disabled.
                while (!sendCompleted)
                {
                    try
                    {
                        queuePort.Print(pageData);
                        sendCompleted = true;
                    }
                    catch (QueuePortException qpe)
                    {
                        string msg = Trl.T("{0} on printer {1}\n(queue: {2})", qpe.Message, Name, queuePort.PortName);
                        if (state == null)
                        {
                            if (this.Owner == null)
                            {
                                Trace.Log(msg);
                            }
                            else
                            {
                                this.Owner.MsgError(msg);
                            }
                            if (this.canDisable && this.Owner != null)
                            {
                                if (this.Owner.MsgQuestion(Trl.T("Do you want to disable the printer?")))
                                {
                                    this.Owner.MsgInfo(Trl.T("Printer will be enabled again at next login"));
                                    this.Enabled = false;
                                }
                            }
                            else if (this.canAbort && this.Owner != null)
                            {
                                this.Owner.MsgInfo(Trl.T("Printer Error."));
                            }
                            sendCompleted = true;
                        }
                        else
                        {
                            // Rethrown with printer and queue names added so the caller's log
                            // identifies the device.
                            throw new QueuePortException(msg);
                        }
                    }
                    catch (Exception e)
                    {
                        if (state == null)
                        {
                            if (this.Owner == null)
                            {
                                Trace.Log(Trl.T("Error on printer\n{0}", e.Message));
                            }
                            else
                            {
                                this.Owner.MsgError(Trl.T("Error on printer\n{0}", e.Message));
                            }
                            if (this.canDisable && this.Owner != null)
                            {
                                if (this.Owner.MsgQuestion(Trl.T("Do you want to disable the printer?")))
                                {
                                    this.Owner.MsgInfo(Trl.T("Printer will be enabled again at next login"));
                                    this.Enabled = false;
                                }
                            }
                            else if (this.canAbort && this.Owner != null)
                            {
                                this.Owner.MsgInfo(Trl.T("Printer Error."));
                            }
                        }
                        else
                        {
                            throw;
                        }
                    }
                    // Stops retrying once the user has disabled the printer.
                    if (!sendCompleted && !this.Enabled)
                        return;
                } // end while
            }
            else if (this.rawPort != null)
            {
                // Raw TCP opens a connection per job and checks the status before sending.
                // Failures become exceptions whose text says whether the job will be spooled. The
                // port is closed in every case, and the exception is logged and then rethrown.
                try
                {
                    if (!rawPort.Open())
                    {
                        if (this.spoolEnabled)
                        {
                            throw new Exception(Trl.T("The printer does not answer.\nThe job will be sent to the printer when possible."));
                        }
                        else
                        {
                            this.OnPrinterUnavailable();
                            throw new Exception(Trl.T("The printer does not answer."));
                        }
                    }

                    // get printer status
                    bool timeout;
                    // A timeout is reported as busy and an answered bad status as offline.
                    if (!this.PrinterOnline(out timeout))
                    {
                        if (timeout)
                        {
                            if (this.spoolEnabled)
                            {
                                throw new Exception(Trl.T("Cannot print: the printer is busy.\nThe job will be sent to the printer when possible."));
                            }
                            else
                            {
                                throw new Exception(Trl.T("Cannot print: the printer is busy."));
                            }
                        }
                        else
                        {
                            if (this.spoolEnabled)
                            {
                                throw new Exception(Trl.T("Cannot print: the printer is offline.\nThe job will be sent to the printer when possible."));
                            }
                            else
                            {
                                throw new Exception(Trl.T("Cannot print: the printer is offline."));
                            }
                        }
                    }
                    foreach (MemoryStream ms in this.pagesBuffer)
                    {
                        // GetBuffer may be longer than the data, so Length bounds what is sent.
                        this.rawPort.Send(ms.GetBuffer(), (int)ms.Length);
                    }
                }
                catch (Exception ex)
                {
                    Trace.LogException(ex, false);
                    throw;
                }
                finally
                {
                    rawPort.Close();
                }
            }
            else
            {
                // Generic path for serial, parallel, Bluetooth and USB. Each page goes out in
                // chunks of at most 200 bytes, each ending at a line feed, after a readiness
                // check.
                byte[] writeBuffer = new byte[200];
                foreach (MemoryStream ms in this.pagesBuffer)
                {
                    lock (_pageBufferLocker)
                    {
                        ms.Position = 0;
                        while (this.Enabled && ms.Position < ms.Length)
                        {
                            bool retry;
                            // The online test runs only at position 0, once per page. retry
                            // rewinds the page so it is printed again in full after a paper cut.
                            if (!TestReady(ms.Position == 0, out retry))
                            {
                                if (retry)
                                {
                                    ms.Position = 0;
                                }
                                else
                                {
                                    throw new Exception(Trl.T("Printer communication error to printer '{0}' on '{1}'", Name, this.portName));
                                }
                            }
                            else
                            {
                                int writeBufferIdx = 0;
                                // Chunking example: a page "AB\nCDE" is sent as "AB\n" then "CDE".
                                // A line with no line feed within 200 bytes is split at 200.
                                while (ms.Position < ms.Length)
                                {
                                    // read line until LF or end of buffer
                                    ms.Read(writeBuffer, writeBufferIdx, 1);
                                    writeBufferIdx++;
                                    if (writeBuffer[writeBufferIdx - 1] == 0x0A ||
                                        writeBufferIdx == ms.Length ||
                                        writeBufferIdx == writeBuffer.Length)
                                        break;
                                }
                                // On a failed send the user may retry the same chunk. Otherwise
                                // the printer is disabled on confirmation, or with canAbort the
                                // rest of the page is skipped by seeking to its end, or an
                                // exception stops the job.
                                while (!PortSend(writeBuffer, writeBufferIdx))
                                {
                                    string msg = Trl.T("Printer communication error to printer '{0}' on '{1}'",
                                                  Name, this.portName);
                                    if (this.Owner == null)
                                    {
                                        Trace.Log(msg);
                                    }
                                    else
                                    {
                                        this.Owner.MsgError(msg);
                                    }
                                    if (this.Owner != null &&
                                        this.Owner.MsgQuestion(Trl.T("Could not write to printer: do you want to try again?")))
                                    {
                                        continue;
                                    }
                                    if (this.canDisable && this.Owner != null)
                                    {
                                        if (this.Owner.MsgQuestion(Trl.T("Do you want to disable the printer?")))
                                        {
                                            this.Owner.MsgInfo(Trl.T("Printer will be enabled again at next login"));
                                            this.Enabled = false;
                                        }
                                        else
                                        {
                                            throw new ApplicationException(msg);
                                        }
                                    }
                                    else if (this.canAbort && this.Owner != null)
                                    {
                                        this.Owner.MsgInfo(Trl.T("Printer Error."));
                                        ms.Seek(ms.Length, SeekOrigin.Begin);
                                    }
                                    else
                                    {
                                        throw new ApplicationException(msg);
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
                // After every job on this path the parallel port is closed and reopened, so the
                // next job starts on a new handle.
                if (this.parallelPort != null)
                {
                    this.parallelPort.Close();
                    this.parallelPort.Open();
                }
            }
        }

        #region IPrinter members

        /// <summary>
        /// Queues an asynchronous print job
        /// </summary>
        /// <param name="data">data to print</param>
        public virtual void Print(string data)
        {
            // Null or empty data is ignored and not counted. The counter is raised before queuing
            // so Close sees the job even before a thread-pool thread picks it up.
            if (string.IsNullOrEmpty(data)) { return; }

            // The counter is changed atomically, because PrintInternal decrements it from
            // thread pool threads.
            Interlocked.Increment(ref this.printoutsInQueue);
            Trace.Trc("LinePrinters.Print (Async) incremented printout counter: {0}. Thread ID {1}", this.printoutsInQueue, Thread.CurrentThread.ManagedThreadId);

            // asynchronous print to avoid blocking
            ThreadPool.QueueUserWorkItem(this.AsyncPrint, data);
        }

        /// <summary>
        /// Runs on a thread-pool thread where no caller can catch exceptions, so every error is
        /// logged and swallowed.
        /// </summary>
        private void AsyncPrint(object state)
        {
            string data = state as string;
            try
            {
                this.PrintInternal(data);
            }
            catch (Exception e)
            {
                Trace.LogException(e, "Error in AsyncPrint. Please check the printer status.", false);
            }
        }

        /// <summary>
        /// Same counting as Print, but exceptions from decoding or sending reach the caller.
        /// PrintInternal still decrements the counter.
        /// </summary>
        public virtual void PrintSyncronous(string data)
        {
            if (string.IsNullOrEmpty(data)) { return; }
            Interlocked.Increment(ref this.printoutsInQueue);
            this.PrintInternal(data);
        }

        /// <summary>
        /// instanceLocker serializes jobs on one printer, because pagesBuffer belongs to the
        /// instance and Decode and SendBuffer both use it. Passing true to SendBuffer makes queue
        /// errors throw instead of prompting.
        /// </summary>
        protected virtual void PrintInternal(string data)
        {
            Trace.Trc("LinePrinters.PrintInternal (1) START. Thread ID {0}", Thread.CurrentThread.ManagedThreadId);

            lock (this.instanceLocker)
            {
                try
                {
                    Trace.Trc("LinePrinters.PrintInternal (2) INSIDE LOCK. Thread ID {0}", Thread.CurrentThread.ManagedThreadId);
                    this.Decode(data);
                    Trace.Trc("LinePrinters.PrintInternal (3) Template decoded. Thread ID {0}", Thread.CurrentThread.ManagedThreadId);
                    this.SendBuffer(true);
                }
                finally
                {
                    Interlocked.Decrement(ref this.printoutsInQueue);
                    Trace.Trc("LinePrinters.PrintInternal (4) DECREMENTED printout counter: {0}. Thread ID {1}", this.printoutsInQueue, Thread.CurrentThread.ManagedThreadId);
                }
            }

            Trace.Trc("LinePrinters.PrintInternal (5) END. Thread ID {0}", Thread.CurrentThread.ManagedThreadId);
        }

        #endregion

        #region IDevice members

        public void Enable()
        {
            this.Enabled = true;
        }

        /// <summary>
        /// Waits up to 300 × 100 ms = 30 s for pending jobs, then closes every port object under
        /// portLock. A Bluetooth printer that cannot connect returns without closing anything.
        /// </summary>
        public void Close()
        {
            var waitLocker = 0;
            while (this.printoutsInQueue > 0 && waitLocker < 300) // Wait up to 30s
            {
                waitLocker += 1;
                Trace.Trc("Waiting before closing printer port because there are {0} printouts in progress.", this.printoutsInQueue);
                Thread.Sleep(100);
            }

            if (this.bluetoothPort != null && !this.isCommunicationReady)
                return;

            lock (this.portLock)
            {
                if (this.parallelPort != null)
                    this.parallelPort.Close();
                if (this.serialPort != null)
                    this.serialPort.Close();
                if (this.rawPort != null)
                    this.rawPort.Close();
                if (this.bluetoothPort != null)
                    this.bluetoothPort.Close();
                if (this.usbPort != null)
                    this.usbPort.Close();
                if (this.queuePort != null)
                    this.queuePort.Close();
            }
        }

        /// <summary>
        /// Each later check overrides an earlier one. Bluetooth returns directly: true only after a
        /// connect succeeds, and false after a failure that closes the link and pauses 100 ms. A
        /// closed USB port is opened as part of the check. Queue, raw TCP and the no-port case
        /// count as ready.
        /// </summary>
        private bool isCommunicationReady
        {
            get
            {
                // serialPort null -> parallel port -> bluetooth port
                bool retval = true;
                lock (this.portLock)
                {
                    if (this.serialPort != null)
                        retval = this.serialPort.IsReady();
                    if (this.parallelPort != null)
                        retval = this.parallelPort.IsReady();
                    if (this.bluetoothPort != null)
                    {
                        try
                        {
                            this.bluetoothPort.Connect();
                            return this.bluetoothPort.IsConnected;
                        }
                        catch (Exception e)
                        {
                            Trace.LogException(e);
                            this.bluetoothPort.Close();
                            Thread.Sleep(100);
                            return false;
                        }
                    }
                    if (this.usbPort != null && !usbPort.IsOpen)
                        retval = this.usbPort.Open();
                }
                return retval;
            }
        }

        /// <summary>
        /// Ready means the port is reachable and the paper-end query does not report true. Without
        /// a paper-end command only the reachability counts.
        /// </summary>
        public override bool IsReady
        {
            get
            {
                bool isReady = false;
                if (this.isCommunicationReady)
                {
                    isReady = !this.PrinterPaperEnd();
                }
                return isReady;
            }
        }

        #endregion

        #region IDisplay members

        // show two lines of 20 char each
        void IDisplay.Display(string line1, string line2)
        {
            // activate display (state 2), with following parameters:
            // VFD ESC Q M d1-20 d21-40 where:
            //      ESC is 0x1B
            //      Q is 0x3D
            //      M is 0x02 Mode (0x02 for bidimensional mode)
            //      d1-20 are the characters of the first line (one character at the time!!)
            //      d21-40 are the characters of the second line
            string s = "\x1B=\x02";
            // Each line is padded or cut to exactly 20 characters: "TOTAL" becomes "TOTAL"
            // followed by 15 spaces, and longer text is truncated. A null line throws.
            s += string.Format("\x0B{0}{1}", line1.PadRight(20).Substring(0, 20), line2.PadRight(20).Substring(0, 20));
            // clear state (state 1), core to the command below is:
            // ESC Q A
            s += "\x1B=\x01";

            // send it to the printer
            // note: COM port is serial port; LPT port is assumed connected to drawer/display port
            lock (this.portLock)
            {
                // Only a serial port that is opened and ready within 100 is used; on any other
                // port the text is silently dropped.
                if ((this.serialPort != null) && this.serialPort.Opened && this.serialPort.IsReady(100))
                    this.serialPort.Send(s);
            }
        }

        void IDisplay.Close()
        {
            // nothing to do
        }

        #endregion

        #region IDrawer members
        /// <summary>
        /// Reports the "Drawers" count from the settings.
        /// </summary>
        public int NumDrawers => drawers;

        /// <summary>
        /// A disabled printer always reports the drawer closed. Otherwise drawerStatus decides, and
        /// a missing command counts as open (true) while a timeout counts as closed.
        /// </summary>
        bool IDrawer.IsOpen()
        {
            if (!this.Enabled) return false;

            Trace.TrcFull("Drawer isOpen request");
            string msg = "Drawer timeout, assume the drawer is closed.";
            bool timeout;
            return this.ExecutePrinterCommandStatus(out timeout, this.drawerStatus, msg);
        }

        void IDrawer.Open(int drawerNum)
        {
            lock (this.portLock)
            {
                byte[] openDrawerN;
                // Drawer 0 uses openDrawer1 and every other number uses openDrawer2.
                if (drawerNum == 0)
                    openDrawerN = openDrawer1;
                else
                    openDrawerN = openDrawer2;

                if (this.serialPort != null)
                {
                    // On serial the pulse is sent only if the port becomes ready within 200;
                    // otherwise nothing happens.
                    if (this.serialPort.IsReady(200))
                        this.serialPort.Send(openDrawerN);
                }
                else if (this.parallelPort != null)
                {
                    this.parallelPort.Send(openDrawerN);
                }
                else if (this.usbPort != null)
                {
                    if (!usbPort.IsOpen)
                        usbPort.Open();
                    usbPort.Send(openDrawerN);
                }
                else if (this.queuePort != null)
                {
                    // if queueing is supported it should open the drawer!!
                    this.queuePort.Print(openDrawerN);
                }
                else if (this.rawPort != null)
                {
                    // Raw TCP opens the connection for each drawer command and sends the bytes
                    // directly.
                    rawPort.Open();
                    rawPort.SendBytes(openDrawerN);
                }
            }
        }

        void IDrawer.Close()
        {
            // nothing to do
        }

        #endregion
    }
}
