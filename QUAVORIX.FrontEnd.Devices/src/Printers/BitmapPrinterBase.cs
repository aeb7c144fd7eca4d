/*
 * Renders receipt text into an in-memory line bitmap, turns each finished line into printer raster
 * bytes through subclass LineFeed overrides, and keeps those bytes in one MemoryStream per page
 * until they are sent to a serial, parallel or print-queue port chosen by the Port setting.
 * StartDocument must run before any drawing, because SetGraphics creates bmp and g and fits the
 * fonts. StartPage must run before any write, because WriteCommand appends to the last page
 * stream. Print and PrintSyncronous hand text to the inherited Decode and then call SendBuffer;
 * these and the drawer commands share one lock, so drawer traffic waits for a job in progress.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Threading;

using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.Printers
{
    public abstract class BitmapPrinterBase : PrinterBase, IPrinter, IDrawer
    {
        /// <summary>
        /// Bitmap width in pixels, set by subclass constructors; the bitmap is twice lineHeight
        /// tall so double-height text can use both halves while normal text uses the lower one.
        /// </summary>
        protected int lineWidth;
        protected int lineHeight;
        protected Bitmap bmp;
        protected Graphics g;
        /// <summary>
        /// Raster scratch space filled by subclass LineFeed; its size, a quarter of the bitmap's
        /// pixel count, is twice the one bit per pixel a full bitmap needs.
        /// </summary>
        protected byte[] lineBuffer;
        protected string fontAName;
        protected float fontASize;
        protected string fontBName;
        protected float fontBSize;
        /// <summary>
        /// Style flags that SetCurrentFont combines into currentFont; reverseOn is read only by
        /// AddString.
        /// </summary>
        protected bool fontBOn;
        protected bool boldOn;
        protected bool underlineOn;
        protected bool reverseOn;
        protected Font currentFont;
        protected Brush currentBrush;
        /// <summary>
        /// Serialises SendBuffer, the worker queued by Print, PrintSyncronous and the drawer
        /// commands on the shared port.
        /// </summary>
        private readonly object _instanceLocker = new();
        /// <summary>
        /// Vertical scale, 1 or 2, applied in AddString; the horizontal one is the inherited
        /// WidthFactor.
        /// </summary>
        private int heightFactor;
        /// <summary>
        /// Set by AddString when any text on the current line was drawn at double height and
        /// cleared by InitLine; subclass LineFeed then rasterises the whole bitmap instead of only
        /// its lower half.
        /// </summary>
        protected bool doubleHeightUsed;

        protected string portName;
        protected SerialPort serialPort;
        protected ParallelPort parallelPort;
        protected QueuePort queuePort;

        /// <summary>
        /// One stream per page; WriteCommand appends to the last one.
        /// </summary>
        protected List<MemoryStream> pagesBuffer;

        //Devices parameter
        protected int drawers;
        /// <summary>
        /// Lets the user disable the printer from error dialogs; set only when the CanDisable value
        /// is yes, in any case.
        /// </summary>
        protected bool canDisable;

        //Printer protocol
        protected byte[] reset;
        protected byte[] lineFeed;
        protected byte[] cutReceipt;
        protected byte[] openDrawer1;
        protected byte[] openDrawer2;
        protected byte[] drawerStatus;
        /// <summary>
        /// Length of the drawer status reply, the reply byte to test and the bit within it; IsOpen
        /// returns true when that bit is clear.
        /// </summary>
        protected int drawerStatusBytes;
        protected int drawerStatusIndex;
        protected int drawerStatusMask;
        /// <summary>
        /// Line feeds sent before cutting, both in EndPage and in PaperCutCommand.
        /// </summary>
        protected int endPageSkipLines;

        /// <summary>
        /// Builds lineFeed repeated endPageSkipLines times, followed by cutReceipt when set, for
        /// TestReady to send straight to the port. With the IBM bytes, seven one-byte feeds plus a
        /// two-byte cut give 9 bytes; with the Epson bytes, five two-byte feeds plus three give 13.
        /// </summary>
        protected byte[] PaperCutCommand
        {
            get
            {
                int len = 0;

                len += lineFeed.Length * endPageSkipLines;

                if (cutReceipt != null)
                {
                    len += cutReceipt.Length;
                }

                byte[] result = new byte[len];

                // len is reused as the write offset into result.
                len = 0;

                for (int n = 0; n < endPageSkipLines; n++)
                {
                    lineFeed.CopyTo(result, len);

                    len += lineFeed.Length;
                }

                if (cutReceipt != null)
                {
                    cutReceipt.CopyTo(result, len);
                }

                return result;
            }
        }

        /// <summary>
        /// Picks the transport from the Port prefix and reads layout settings; the protocol byte
        /// fields and lineWidth are still unset here because subclass constructor bodies run after
        /// this one.
        /// </summary>
        protected BitmapPrinterBase(DevManager owner, IniValue param, string name)
            : base(owner)
        {
            pagesBuffer = new List<MemoryStream>();
            portName = param.ValueOf("Port", null);

            // A missing Port setting stops construction.
            if (portName == null)
            {
                throw new ApplicationException("Port parameter not specified");
            }

            // Upper-casing lets com1 or lpt1 match the prefixes below.
            portName = portName.ToUpper();
            Name = name;

            if (portName.StartsWith("COM"))
            {
                serialPort = new SerialPort(portName, "Printer " + Name, SerialPort.Handshaking.Hardware);
            }
            else if (portName.StartsWith("LPT"))
            {
                parallelPort = new ParallelPort(portName, "Printer " + Name);
            }
            else if (portName.StartsWith(@"\\"))
            {
                // A queue port name starts with two backslashes; polling delay and job timeout
                // default to 400 and 8000, and non-numeric values make Convert.ToInt32 throw.
                int pollingDelay = Convert.ToInt32(param.ValueOf("PollingDelay", "400"));
                int jobTimeout = Convert.ToInt32(param.ValueOf("JobTimeout", "8000"));

                queuePort = new QueuePort(portName, pollingDelay, jobTimeout);
            }
            else
            {
                throw new ApplicationException(Trl.T("Invalid port type: it is not a COM, LPT port or Queue"));
            }

            fontAName = param.ValueOf("FontA", "Lucida Console");
            fontBName = param.ValueOf("FontB", "Courier New");
            // Column count that SetGraphics uses to fit font A across the bitmap.
            CharsPerLine = Convert.ToInt32(param.ValueOf("CharsPerLine", "40"));

            if (param.ValueOf("CanDisable", "no").ToUpper() == "YES")
            {
                canDisable = true;
            }

            Trace.Log("Printer {0} added on port {1}", Name, portName);

            // int.Parse throws on a non-numeric Drawers value; a positive count registers this
            // printer with Owner as a drawer.
            drawers = int.Parse(param.ValueOf("Drawers", "0"));

            if (drawers > 0)
            {
                Trace.Log("Added drawer on printer");
                Owner.AddDrawer(this);
            }

            Enabled = true;
        }

        protected override void WriteCommand(params byte[] command)
        {
            if (command != null)
            {
                WriteCommand(command, command.Length);
            }
        }

        /// <summary>
        /// Requires StartPage to have added a stream: with pagesBuffer empty the index is -1 and
        /// the list throws. Only the first bytes of command are written, which lets LineFeed send
        /// part of lineBuffer.
        /// </summary>
        protected void WriteCommand(byte[] command, int bytes)
        {
            if (command != null && bytes > 0)
            {
                pagesBuffer[pagesBuffer.Count - 1].Write(command, 0, bytes);
            }
        }

        /// <summary>
        /// Whitens the whole bitmap so the next LineFeed reads only newly drawn text, and puts the
        /// cursor back at the left margin.
        /// </summary>
        protected void InitLine()
        {
            g.FillRectangle(Brushes.White, 0, 0, bmp.Width, bmp.Height);
            doubleHeightUsed = false;
            CursorPosition = 0;
        }

        /// <summary>
        /// Creates the bitmap once and keeps it; every later call only refits the fonts.
        /// </summary>
        protected void SetGraphics()
        {
            if (bmp == null)
            {
                bmp = new Bitmap(lineWidth, lineHeight * 2);
                g = Graphics.FromImage(bmp);
                // Everything drawn is stretched 1.2 times vertically, on top of any scaling
                // AddString adds.
                g.ScaleTransform(1F, 1.2F);
                lineBuffer = new byte[bmp.Width * bmp.Height / 4];
            }

            // Leaves a 3-pixel margin: for the 576-pixel IBM line and 40 columns, width is 573 and
            // FontAWidth is 14.325, with font B at 80% of that, 11.46.
            float width = bmp.Width - 3;

            FontAWidth = width / CharsPerLine;
            FontBWidth = FontAWidth * 0.8f;

            fontASize = 5;

            //Create test string
            string testString = "";
            // The test string cycles through '0' to 'z' and wraps back to '0' after 75 characters,
            // so it is exactly CharsPerLine characters long.
            int c = 0x30;

            for (int n = 0; n < CharsPerLine; n++)
            {
                testString += ((char)c).ToString();

                if (++c > 0x7a)
                {
                    c = 0x30;
                }
            }

            Font f = new Font(fontAName, fontASize, GraphicsUnit.Pixel);
            var size = g.MeasureString(testString, f);

            // First estimate by proportion, then one pixel less so the loop below starts narrow:
            // if 5 pixels measured 200 wide against 573, the size becomes 14.325 and then 13.325.
            fontASize *= width / size.Width;
            fontASize--;

            if (fontASize < 0)
            {
                fontASize = 0;
            }

            // Grows the size in 0.1 steps until the test string reaches the full width.
            do
            {
                fontASize += 0.1f;
                f.Dispose();
                f = new Font(fontAName, fontASize, GraphicsUnit.Pixel);
                size = g.MeasureString(testString, f);
            }
            while (size.Width < width);

            f.Dispose();
            // The loop stops on the first size that is too wide, so one step is taken back; the
            // 0.1 floor keeps the size positive.
            fontASize -= 0.1f;

            if (fontASize <= 0.1)
            {
                fontASize = 0.1f;
            }

            // Font B is always 80% of font A, matching FontBWidth.
            fontBSize = fontASize * 0.8f;

            SetCurrentFont();
        }

        /// <summary>
        /// Builds currentFont from the bold, underline and font B flags and sets FontWidth for
        /// layout; the previous font is disposed each time.
        /// </summary>
        private void SetCurrentFont()
        {
            FontStyle style;

            if (boldOn && underlineOn)
            {
                style = FontStyle.Bold | FontStyle.Underline;
            }
            else if (underlineOn)
            {
                style = FontStyle.Underline;
            }
            else if (boldOn)
            {
                style = FontStyle.Bold;
            }
            else
            {
                style = FontStyle.Regular;
            }

            float fontSize;
            string fontName;

            if (fontBOn)
            {
                fontSize = fontBSize;
                fontName = fontBName;
                FontWidth = FontBWidth;
            }
            else
            {
                fontSize = fontASize;
                fontName = fontAName;
                FontWidth = FontAWidth;
            }

            // Bold Lucida Console is drawn 3% smaller.
            if (fontName == "Lucida Console" && boldOn)
            {
                fontSize *= 0.97f;
            }

            currentFont?.Dispose();
            currentFont = new Font(fontName, fontSize, style, GraphicsUnit.Pixel);
        }

        /// <summary>
        /// Refits the fonts on every document, so a changed CharsPerLine takes effect.
        /// </summary>
        protected override void StartDocument()
        {
            pagesBuffer.Clear();
            SetGraphics();
        }

        protected override void StartPage()
        {
            // A new stream per page, so this page's Reset and style defaults are its first bytes.
            pagesBuffer.Add(new MemoryStream());

            Reset();
            FontWidth = FontAWidth;
            WidthFactor = 1;

            // Returns every style to its default and clears the bitmap, so no attribute carries
            // over from the previous page.
            EmphasizedOff();
            ReverseOff();
            UnderlineOff();
            PrintBlack();
            FontA();
            NormalSize();
            InitLine();
        }

        protected override void EndPage()
        {
            // Subclass LineFeed also rasterises any text still on the bitmap before feeding.
            for (int n = 0; n < endPageSkipLines; n++)
            {
                LineFeed();
            }

            CutReceipt();
        }

        public override void Reset()
        {
            WriteCommand(reset);
        }

        protected override void EmphasizedOn()
        {
            boldOn = true;
            SetCurrentFont();
        }

        protected override void EmphasizedOff()
        {
            boldOn = false;
            SetCurrentFont();
        }

        protected override void UnderlineOn()
        {
            underlineOn = true;
            SetCurrentFont();
        }

        protected override void UnderlineOff()
        {
            underlineOn = false;
            SetCurrentFont();
        }

        /// <summary>
        /// Reverse video is only drawn, never sent as a command.
        /// </summary>
        protected override void ReverseOn()
        {
            reverseOn = true;
        }

        protected override void ReverseOff()
        {
            reverseOn = false;
        }

        protected override void PrintRed()
        {
            currentBrush = Brushes.Red;
        }

        protected override void PrintBlack()
        {
            currentBrush = Brushes.Black;
        }

        protected override void FontA()
        {
            fontBOn = false;
            SetCurrentFont();
        }

        protected override void FontB()
        {
            fontBOn = true;
            SetCurrentFont();
        }

        /// <summary>
        /// Size changes only set the scale factors that AddString applies to later text on the
        /// line.
        /// </summary>
        protected override void DoubleWidth()
        {
            WidthFactor = 2;
            heightFactor = 1;
        }

        protected override void DoubleHeight()
        {
            WidthFactor = 1;
            heightFactor = 2;
        }

        protected override void QuadrupleSize()
        {
            heightFactor = 2;
            WidthFactor = 2;
        }

        protected override void NormalSize()
        {
            WidthFactor = 1;
            heightFactor = 1;
        }

        protected override void CutReceipt()
        {
            WriteCommand(cutReceipt);
        }

        /// <summary>
        /// Draws the string at CursorPosition, advances the cursor by its measured width times
        /// WidthFactor, and empties data to mark it consumed; an empty string draws nothing.
        /// </summary>
        protected override void AddString(ref string data)
        {
            if (data == "")
            {
                return;
            }

            ConvertAmp(ref data);

            SizeF stringSize = g.MeasureString(data, currentFont);
            // Normal text starts at 40% of the bitmap height, which the 1.2 vertical scale puts
            // just above the middle, so its glyphs fall in the lower half that LineFeed reads by
            // default.
            float y = bmp.Height * 40 / 100F;
            GraphicsState gs = null;
            float scaledPosition = CursorPosition;

            // ScaleTransform multiplies coordinates too, so the x position is divided by
            // WidthFactor, plus 2%, to keep the text near CursorPosition. Save and Restore limit
            // the scaling to this string.
            if (WidthFactor > 1 || heightFactor > 1)
            {
                gs = g.Save();
                g.ScaleTransform(WidthFactor, heightFactor);
                scaledPosition /= WidthFactor * 1.02f;

                if (heightFactor > 1)
                {
                    // Double-height text starts slightly above the top so its doubled glyphs cover
                    // both halves: with a 48-pixel bitmap, y is 19.2 normally and -1.92 here.
                    y = -bmp.Height * 4 / 100F;
                }

                CursorPosition += stringSize.Width * WidthFactor;
            }
            else
            {
                CursorPosition += stringSize.Width;
            }

            // Reverse text is a box filled with the current brush, with the text drawn white on
            // it.
            if (reverseOn)
            {
                g.FillRectangle(currentBrush, scaledPosition, y, stringSize.Width, stringSize.Height);
                g.DrawString(data, currentFont, Brushes.White, scaledPosition, y);
            }
            else
            {
                g.DrawString(data, currentFont, currentBrush, scaledPosition, y);
            }

            if (gs != null)
            {
                g.Restore(gs);
            }

            data = "";
            // Accumulates across strings until InitLine clears it.
            doubleHeightUsed |= heightFactor > 1;
        }

        protected override void SetPosition(float pixel)
        {
            CursorPosition = pixel;
        }

        /// <summary>
        /// Matches the advance AddString applies, including WidthFactor, so layout decisions agree
        /// with drawing.
        /// </summary>
        protected override float GetCharsWidth(string chars)
        {
            return g.MeasureString(chars, currentFont).Width * WidthFactor;
        }

        /// <summary>
        /// Polls IsReady about every millisecond until it is true or msTimeout has passed; DateTime
        /// ticks are 100 ns, hence the factor 10000. Returns the last reading, so a queue port,
        /// which is always ready, returns at once.
        /// </summary>
        protected bool WaitForPrinterReady(int msTimeout)
        {
            long start = DateTime.Now.Ticks;
            bool result;
            DateTime now;

            do
            {
                result = IsReady;

                if (result == false)
                {
                    Thread.Sleep(1);
                }

                if (result)
                {
                    break;
                }

                now = DateTime.Now;
            }
            while (now.Ticks - start < (msTimeout * 10000));

            return result;
        }

        /// <summary>
        /// Sends through whichever of the serial or parallel port exists and returns false when
        /// neither does; queue ports are handled by their own branch in SendBuffer.
        /// </summary>
        protected virtual bool PortSend(byte[] data, int dataLen)
        {
            bool result = false;

            if (serialPort != null)
            {
                result = serialPort.Send(data, dataLen);
            }
            else if (parallelPort != null)
            {
                result = parallelPort.Send(data, dataLen);
            }

            return result;
        }

        /// <summary>
        /// Waits up to 2 seconds, then keeps asking the user until the printer is ready or
        /// disabled. Button 0 (Print again) tries to feed and cut the partial receipt and returns
        /// false with retry set, so the caller resends the page. Button 1 (Retry) waits again.
        /// Button 2 exists only when canDisable is set. Returns false without retry when the
        /// printer was disabled.
        /// </summary>
        protected virtual bool TestReady(out bool retry)
        {
            bool ready;

            retry = false;

            do
            {
                ready = WaitForPrinterReady(2000);

                if (ready == false)
                {
                    MessageBoxParameters mbp = new(Trl.T("Printer {0} is not ready.\nCheck paper, cover and cables.", Name));

                    mbp.ButtonsText.Clear();
                    mbp.ButtonsText.Add(Trl.T("Print again"));
                    mbp.ButtonsText.Add(Trl.T("Retry"));

                    if (canDisable == true)
                    {
                        mbp.ButtonsText.Add(Trl.T("Disable printer"));
                    }

                    int buttonClicked = Convert.ToInt32(Owner.MessageBox(mbp));

                    //Print again
                    if (buttonClicked == 0)
                    {
                        // Each of the five one-second waits that fails shows a message; the first
                        // success sends the feed-and-cut sequence directly, not through
                        // pagesBuffer.
                        for (int n = 0; n < 5; n++)
                        {
                            if (WaitForPrinterReady(1000))
                            {
                                PortSend(PaperCutCommand, PaperCutCommand.Length);
                                break;
                            }
                            else
                            {
                                Owner.MsgInfo(Trl.T("Printer {0} is not ready.\nCheck paper, cover and cables.", Name));
                            }
                        }

                        retry = true;
                        return false;
                    }

                    //Disable printer
                    if (buttonClicked == 2)
                    {
                        if (Owner.MsgQuestion(Trl.T("Do you want to disable the printer?")) == true)
                        {
                            Owner.MsgInfo(Trl.T("Printer will be enabled again at next login"));
                            Enabled = false;
                            return false;
                        }
                    }
                }
            }
            while (ready == false && Enabled);

            return true;
        }

        /// <summary>
        /// Sends every page in pagesBuffer and does nothing when the printer is disabled. state is
        /// null when called from Print's worker, so errors become dialogs; it is non-null from
        /// PrintSyncronous, so queue errors are thrown to the caller.
        /// </summary>
        protected virtual void SendBuffer(object state)
        {
            if (Enabled == false)
            {
                return;
            }

            lock (_instanceLocker)
            {
                if (queuePort != null)
                {
                    // Concatenates all pages into one job: pages of 100 and 50 bytes give a
                    // 150-byte buffer with the second page at offset 100.
                    int dataLen = 0;

                    foreach (var mem in pagesBuffer)
                    {
                        dataLen += (int)mem.Length;
                    }

                    byte[] buffer = new byte[dataLen];

                    dataLen = 0;

                    foreach (var mem in pagesBuffer)
                    {
                        mem.Position = 0;
                        mem.Read(buffer, dataLen, (int)mem.Length);
                        dataLen += (int)mem.Length;
                    }

                    // Runs after the job bytes are copied, because pagesBuffer[0] is read below as
                    // the rendered notice.
                    Decode(Trl.T("<BIG><CENTER>Printer error</CENTER></BIG><BR><BR><CENTER>Ignore the previous receipt</CENTER><BR><BR><BR>"));

                    //First printing data is always Ignore the previous receipt
                    MemoryStream ignoreJob = pagesBuffer[0];
                    queuePort.IgnoreJobMessage = new byte[ignoreJob.Length];
                    ignoreJob.Position = 0;
                    ignoreJob.Read(queuePort.IgnoreJobMessage, 0, (int)ignoreJob.Length);
                    queuePort.JobDescription = Owner.GetJobDescription();

                    bool result = false;

                    // Repeats the job while enabled. A queue error counts as handled (result
                    // true), so the job is not resent; any other exception leaves result false and
                    // loops again after the dialogs.
                    while (Enabled)
                    {
                        try
                        {
                            queuePort.Print(buffer);
                            result = true;
                        }
                        catch (QueuePortException ex)
                        {
                            string message = Trl.T("{0} on printer {1}\n(queue: {2})", ex.Message, Name, queuePort.PortName);

                            if (state != null)
                            {
                                // Rethrown with the printer and queue names added.
                                throw new QueuePortException(message);
                            }

                            Owner.MsgError(message);

                            if (canDisable == true && Owner.MsgQuestion(Trl.T("Do you want to disable the printer?")) == true)
                            {
                                Owner.MsgInfo(Trl.T("Printer will be enabled again at next login"));
                                Enabled = false;
                            }

                            result = true;
                        }
                        catch (Exception ex)
                        {
                            if (state != null)
                            {
                                throw;
                            }

                            Owner.MsgError(Trl.T("Error on printer\n{0}", ex.Message));

                            if (canDisable == true && Owner.MsgQuestion(Trl.T("Do you want to disable the printer?")) == true)
                            {
                                Owner.MsgInfo(Trl.T("Printer will be enabled again at next login"));
                                Enabled = false;
                            }
                        }

                        if (result)
                        {
                            break;
                        }
                    }

                    return;
                }

                // Port path: each page is sent in chunks of up to 1000 bytes, each preceded by a
                // TestReady check.
                byte[] data = new byte[1000];

                foreach (var mem in pagesBuffer)
                {
                    mem.Position = 0;

                    while (mem.Position < mem.Length)
                    {
                        if (TestReady(out bool retry) == false)
                        {
                            // Print again was chosen, so this page restarts from its first byte.
                            if (retry == true)
                            {
                                mem.Position = 0;
                                continue;
                            }

                            // The printer was disabled, so the remaining pages are dropped.
                            return;
                        }

                        int dataLen = 0;

                        // Reads a byte at a time; a chunk ends after a newline, when the array is
                        // full, or at the end of the stream.
                        while (mem.Position < mem.Length)
                        {
                            mem.Read(data, dataLen, 1);
                            dataLen++;

                            if (data[dataLen - 1] == (byte)'\n' ||
                                dataLen == mem.Length ||
                                dataLen == data.Length)
                            {
                                break;
                            }
                        }

                        // Retries while the user agrees. With no Owner the message is only logged
                        // and an ApplicationException is thrown, since the short-circuit skips the
                        // question. When the user declines, a printer that can be disabled may be
                        // disabled and the chunk is skipped; otherwise the exception is thrown.
                        while (PortSend(data, dataLen) == false)
                        {
                            string message = Trl.T("Printer communication error to printer '{0}' on '{1}'", Name, portName);

                            if (Owner == null)
                            {
                                Trace.Log(message);
                            }
                            else
                            {
                                Owner.MsgError(message);
                            }

                            if (Owner == null || Owner.MsgQuestion(Trl.T("Could not write to printer: do you want to try again?")) == false)
                            {
                                if (canDisable == true && Owner != null)
                                {
                                    if (Owner.MsgQuestion(Trl.T("Do you want to disable the printer?")) == true)
                                    {
                                        Owner.MsgInfo(Trl.T("Printer will be enabled again at next login"));
                                        Enabled = false;
                                    }
                                }
                                else
                                {
                                    throw new ApplicationException(message);
                                }

                                break;
                            }
                        }
                    }

                }
                // Runs only after all pages were walked; the early returns above skip it.
                if (parallelPort != null)
                {
                    parallelPort.Close();
                    parallelPort.Open();
                }
            }
        }

        /// <summary>
        /// Decodes under the lock and sends on a thread-pool thread. The page list is copied
        /// because another Print may rebuild pagesBuffer before the worker runs; the worker puts
        /// this copy back before SendBuffer(null). The worker's lock waits until this method
        /// releases it.
        /// </summary>
        public virtual void Print(string data)
        {
            lock (_instanceLocker)
            {
                Decode(data);

                var pages = new List<MemoryStream>(pagesBuffer);

                ThreadPool.QueueUserWorkItem(new WaitCallback(state =>
                {
                    lock (_instanceLocker)
                    {
                        pagesBuffer.Clear();
                        pagesBuffer.AddRange(pages);
                        SendBuffer(null);
                    }
                }), null);
            }
        }

        /// <summary>
        /// Decodes and sends on the caller's thread while holding the lock; passing a non-null
        /// state makes queue errors reach the caller as exceptions.
        /// </summary>
        public virtual void PrintSyncronous(string data)
        {
            lock (_instanceLocker)
            {
                Decode(data);
                SendBuffer(true);
            }
        }

        public void Enable()
        {
            Enabled = true;
        }

        /// <summary>
        /// Closes whichever port was created.
        /// </summary>
        void IPrinter.Close()
        {
            if (parallelPort != null)
            {
                parallelPort.Close();
            }

            if (serialPort != null)
            {
                serialPort.Close();
            }

            if (queuePort != null)
            {
                queuePort.Close();
            }
        }

        /// <summary>
        /// A queue port, or no port at all, reports ready.
        /// </summary>
        public override bool IsReady
        {
            get
            {
                if (serialPort != null)
                {
                    return serialPort.IsReady();
                }

                if (parallelPort != null)
                {
                    return parallelPort.IsReady();
                }
                
                return true;
            }
        }

        public int NumDrawers
        {
            get
            {
                return drawers;
            }
        }

        /// <summary>
        /// Only an enabled, open serial port can report status; every other case, a busy port or a
        /// timed-out reply returns false. Example with the Epson settings (1 byte, index 0, mask
        /// 4): a reply of 0x12 gives true and 0x16 gives false.
        /// </summary>
        bool IDrawer.IsOpen()
        {
            byte[] drawerStatusResp = new byte[drawerStatusBytes];
            bool drawerOn = false;

            if (Enabled == true && serialPort != null && serialPort.Opened)
            {
                lock (_instanceLocker)
                {
                    //Ignore drawer status if port is busy: assume it's closed
                    if (serialPort.IsReady(500) == false)
                    {
                        return false;
                    }

                    // Drops stale bytes so the reply starts at index 0.
                    serialPort.ClearBuffers();

                    serialPort.Send(drawerStatus);

                    for (int n = 0; n < drawerStatusBytes; n++)
                    {
                        if (serialPort.Read(out drawerStatusResp[n], 1000) == false)
                        {
                            return false;
                        }
                    }

                    drawerOn = ((drawerStatusResp[drawerStatusIndex] & drawerStatusMask) == 0);
                }
            }

            return drawerOn;
        }

        /// <summary>
        /// Drawer 0 uses openDrawer1 and any other number uses openDrawer2. A serial port that
        /// stays busy for 200 ms gets nothing, a parallel port is sent to without a check, and with
        /// a queue port nothing is sent.
        /// </summary>
        void IDrawer.Open(int drawerNum)
        {
            lock (_instanceLocker)
            {
                byte[] drawerCommand;

                if (drawerNum == 0)
                {
                    drawerCommand = openDrawer1;
                }
                else
                {
                    drawerCommand = openDrawer2;
                }

                if (serialPort != null)
                {
                    if (serialPort.IsReady(200))
                    {
                        serialPort.Send(drawerCommand);
                    }
                }
                else if (parallelPort != null)
                {
                    parallelPort.Send(drawerCommand);
                }
            }
        }

        void IDrawer.Close()
        {
        }
    }
}
