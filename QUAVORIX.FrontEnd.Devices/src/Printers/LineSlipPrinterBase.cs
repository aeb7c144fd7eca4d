using System;
using System.IO;
using System.Threading;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

namespace QUAVORIX.FrontEnd.Devices.Printers
{
    #region LineSlipPrinterBase

    /// <summary>
    /// Base class for a line slip printer
    /// </summary>
    public abstract class LineSlipPrinterBase : LinePrinterBase, ISlipPrinter
    {
        /// <summary>
        /// Flag to discriminate if we are printing a bill, or a slip
        /// </summary>
        bool printingBill;

        /// <summary>
        /// Escape sequence for a 'new page'
        /// </summary>
        protected byte[] ejectPage;

        /// <summary>
        /// Escape sequence for slip selection
        /// </summary>
        protected byte[] selectSlip;

        /// <summary>
        /// Escape sequence for bill selection
        /// </summary>
        protected byte[] selectBill;

        /// <summary>
        /// Escape sequence for drawer reverse ejection
        /// </summary>
        protected byte[] setReverseEject;

        /// <summary>
        /// Escape sequence for drawer ejection and feeding
        /// </summary>
        protected byte[] releasePaper;

        /// <summary>
        /// Font A width (in pixel) for a slip
        /// </summary>
        protected int fontAWidthSlip;

        /// <summary>
        /// Font B width (in pixel) for a slip
        /// </summary>
        protected int fontBWidthSlip;

        /// <summary>
        /// Chars per line printable for a slip
        /// </summary>
        protected int charsPerLineSlip;

        /// <summary>
        /// Reset escape sequence for a slip
        /// </summary>
        protected byte[] resetSlip;

        /// <summary>
        /// Line feed escape sequence for a slip
        /// </summary>
        protected byte[] lineFeedSlip;

        /// <summary>
        /// Underline on escape sequence for a slip
        /// </summary>
        protected byte[] underlineOnSlip;

        /// <summary>
        /// Underline off escape sequence for a slip
        /// </summary>
        protected byte[] underlineOffSlip;

        /// <summary>
        /// Emphasized on escape sequence for a slip
        /// </summary>
        protected byte[] emphasizedOnSlip;

        /// <summary>
        /// Emphasized off escape sequence for a slip
        /// </summary>
        protected byte[] emphasizedOffSlip;

        /// <summary>
        /// Reverse on escape sequence for a slip
        /// </summary>
        protected byte[] reverseOnSlip;

        /// <summary>
        /// Reverse off escape sequence for a slip
        /// </summary>
        protected byte[] reverseOffSlip;

        /// <summary>
        /// Print red escape sequence for a slip
        /// </summary>
        protected byte[] printRedSlip;

        /// <summary>
        /// Print black escape sequence for a slip
        /// </summary>
        protected byte[] printBlackSlip;

        /// <summary>
        /// Font A escape sequence for a slip
        /// </summary>
        protected byte[] fontASlip;

        /// <summary>
        /// Font B escape sequence for a slip
        /// </summary>
        protected byte[] fontBSlip;

        /// <summary>
        /// Double width escape sequence for a slip
        /// </summary>
        protected byte[] doubleWidthSlip;

        /// <summary>
        /// Double height escape sequence for a slip
        /// </summary>
        protected byte[] doubleHeightSlip;

        /// <summary>
        /// Quadruple size (double width and height) escape sequence for a slip
        /// </summary>
        protected byte[] quadrupleSizeSlip;

        /// <summary>
        /// Normal size escape sequence for a slip
        /// </summary>
        protected byte[] normalSizeSlip;

        /// <summary>
        /// Empty lines to skip at the termination of a slip
        /// </summary>
        protected int endPageSkipLinesSlip;

        /// <summary>
        /// Ask the operator to insert the page after selection of slip
        /// </summary>
        protected bool manualSlipConfirm;

        protected int slipPrinterCharOverrideDefault = 42;

        /// <summary>
        /// Constructor of line slip printer base class
        /// </summary>
        /// <param name="owner">Device manager</param>
        /// <param name="param">Ini value specifing port on which peripheral are attached</param>
        /// <param name="name">Device name</param>
        protected LineSlipPrinterBase(DevManager owner, IniValue param, string name)
            : base(owner, param, name)
        {
            ejectPage = new byte[] { 12 };
            // A parallel port cannot report paper status, so any parallel connection forces the
            // operator confirmation on regardless of the ManualSlipConfirm setting.
            manualSlipConfirm = param.ValueOf("ManualSlipConfirm", "no").ToLower() == "yes" || parallelPort != null;
            // TryParse leaves 0 when the value is missing or not a number, and the default "-1" is
            // not positive either.
            Int32.TryParse(param.ValueOf("SLIPCHARSPERLINEOVERRIDE", "-1"), out slipPrinterCharOverrideDefault);
            // Zero or a negative value is stored as 0, which means "no override" at print time.
            // For example, "-1" becomes 0 and "48" stays 48.
            slipPrinterCharOverrideDefault = slipPrinterCharOverrideDefault > 0 ? slipPrinterCharOverrideDefault : 0;

            Trace.Log("Added printer {0}", name);
        }

        #region Primary interface

        /// <see cref="IPrinter.Reset"/>
        public override void Reset()
        {
            // A reset is only forwarded while bill printing is selected. In slip mode this call
            // sends nothing.
            if (printingBill)
                base.Reset();
        }

        #endregion
        #region Base printer overrides

        /// <summary>
        /// Forword a line as per defined behaviour for bill or slip printing
        /// </summary>
        protected override void LineFeed()
        {
            // This is the pattern for every formatting override below. In bill mode the receipt
            // behaviour of the base class is used. Otherwise the slip-specific sequence configured
            // by the concrete printer is written.
            if (printingBill)
            {
                base.LineFeed();
                return;
            }
            WriteCommand(lineFeedSlip);
            // A slip line feed returns the carriage, so the horizontal cursor used by SetPosition
            // restarts at the left margin.
            CursorPosition = 0;
        }

        /// <summary>
        /// Activate underline as per defined behaviour for bill or slip printing
        /// </summary>
        protected override void UnderlineOn()
        {
            if (printingBill)
            {
                base.UnderlineOn();
                return;
            }
            WriteCommand(underlineOnSlip);
        }

        /// <summary>
        /// Deactivate underline as per defined behaviour for bill or slip printing
        /// </summary>
        protected override void UnderlineOff()
        {
            if (printingBill)
            {
                base.UnderlineOff();
                return;
            }
            WriteCommand(underlineOffSlip);
        }

        /// <summary>
        /// Activate emphasized mode as per defined behaviour for bill or slip printing
        /// </summary>
        protected override void EmphasizedOn()
        {
            if (printingBill)
            {
                base.EmphasizedOn();
                return;
            }
            WriteCommand(emphasizedOnSlip);
        }

        /// <summary>
        /// Deactivate emphasized mode as per defined behaviour for bill or slip printing
        /// </summary>
        protected override void EmphasizedOff()
        {
            if (printingBill)
            {
                base.EmphasizedOff();
                return;
            }
            WriteCommand(emphasizedOffSlip);
        }

        /// <summary>
        /// Activate reverse mode as per defined behaviour for bill or slip printing
        /// </summary>
        protected override void ReverseOn()
        {
            if (printingBill)
            {
                base.ReverseOn();
                return;
            }
            WriteCommand(reverseOnSlip);
        }

        /// <summary>
        /// Deactivate reverse mode as per defined behaviour for bill or slip printing
        /// </summary>
        protected override void ReverseOff()
        {
            if (printingBill)
            {
                base.ReverseOff();
                return;
            }
            WriteCommand(reverseOffSlip);
        }

        /// <summary>
        /// Set red printing color as per defined behaviour for bill or slip printing
        /// </summary>
        protected override void PrintRed()
        {
            if (printingBill)
            {
                base.PrintRed();
                return;
            }
            WriteCommand(printRedSlip);
        }

        /// <summary>
        /// Set black printing color as per defined behaviour for bill or slip printing
        /// </summary>
        protected override void PrintBlack()
        {
            if (printingBill)
            {
                base.PrintBlack();
                return;
            }
            WriteCommand(printBlackSlip);
        }

        /// <summary>
        /// Select Font A as per defined behaviour for bill or slip printing
        /// </summary>
        protected override void FontA()
        {
            if (printingBill)
            {
                base.FontA();
                return;
            }
            WriteCommand(fontASlip);
        }

        /// <summary>
        /// Select Font B as per defined behaviour for bill or slip printing
        /// </summary>
        protected override void FontB()
        {
            if (printingBill)
            {
                base.FontB();
                return;
            }
            WriteCommand(fontBSlip);
        }

        /// <summary>
        /// Double the letter width as per defined behaviour for bill or slip printing
        /// </summary>
        protected override void DoubleWidth()
        {
            if (printingBill)
            {
                base.DoubleWidth();
                return;
            }
            WriteCommand(doubleWidthSlip);
        }

        /// <summary>
        /// Double the letter height as per defined behaviour for bill or slip printing
        /// </summary>
        protected override void DoubleHeight()
        {
            if (printingBill)
            {
                base.DoubleHeight();
                return;
            }
            WriteCommand(doubleHeightSlip);
        }

        /// <summary>
        /// Set quadruple size of the letters as per defined behaviour for bill or slip printing
        /// </summary>
        protected override void QuadrupleSize()
        {
            if (printingBill)
            {
                base.QuadrupleSize();
                return;
            }
            WriteCommand(quadrupleSizeSlip);
        }

        /// <summary>
        /// Back to normal sized characters as per defined behaviour for bill or slip printing
        /// </summary>
        protected override void NormalSize()
        {
            if (printingBill)
            {
                base.NormalSize();
                return;
            }
            WriteCommand(normalSizeSlip);
        }

        /// <summary>
        /// Font A width in pixel as per defined behaviour for bill or slip printing
        /// </summary>
        protected override float FontAWidth
        {
            get
            {
                if (printingBill)
                    return base.FontAWidth;
                return fontAWidthSlip;
            }
        }

        /// <summary>
        /// Font B width in pixel as per defined behaviour for bill or slip printing
        /// </summary>
        protected override float FontBWidth
        {
            get
            {
                if (printingBill)
                    return base.FontBWidth;
                return fontBWidthSlip;
            }
        }

        /// <summary>
        /// Maximum number of chars the printer can print per line, as per defined behaviour for bill or slip printing
        /// </summary>
        protected override int CharsPerLine
        {
            get
            {
                // The order is bill width first, then the per-document CharsPerLine override, then
                // the slip default. The override therefore never affects bill printing.
                if (printingBill)
                    return base.CharsPerLine;
                else if (charsPerLineOverride > 0)
                    return charsPerLineOverride;
                return charsPerLineSlip;
            }
        }

        #endregion
        #region Low level printing

        /// <summary>
        /// Select printing of slip by sending a specific escape sequence
        /// </summary>
        public virtual void SelectSlip()
        {
            // The flag is cleared even when the printer is disabled, so formatting still uses slip
            // metrics and sequences.
            printingBill = false;
            if (Enabled)
            {
                // The serial port is preferred when both ports exist. Only one of them receives
                // the selection.
                if (serialPort != null && serialPort.Opened)
                {
                    serialPort.Send(selectSlip);
                }
                else if (parallelPort != null && parallelPort.Opened)
                {
                    parallelPort.Send(selectSlip);
                }
            }
        }

        /// <summary>
        /// Select printing of bill be sending a specific escape sequence
        /// </summary>
        public virtual void SelectBill()
        {
            // Bill mode is always recorded locally, but the selection sequence only goes to an
            // open serial port.
            printingBill = true;
            if (serialPort != null && serialPort.Opened && Enabled)
            {
                serialPort.Send(selectBill);
            }
        }

        /// <summary>
        /// Return true if the slip paper is presently inserted
        /// </summary>
        /// <returns></returns>
        public bool IsPaperPresent()
        {
            // The reply buffer is sized from the status description of the concrete printer.
            byte[] status = new byte[paperEndStatus.cmdBytesAnswer];

            bool result = false;

            if (serialPort != null && serialPort.Opened && Enabled)
            {
                // The lock keeps another thread from sending commands between the request and its
                // reply, which would mix unrelated bytes into the status.
                lock (instanceLocker)
                {
                    // Stale bytes are discarded first, so the bytes read next belong to this
                    // request.
                    serialPort.ClearBuffers();
                    serialPort.Send(paperEndStatus.cmdSequence);
                    for (int n = 0; n < paperEndStatus.cmdBytesAnswer; n++)
                    {
                        // Each byte waits at most 200 ms. A missing byte counts as "no paper"
                        // rather than as an error.
                        if (!serialPort.Read(out status[n], 200))
                            return false;
                    }

                    // The paper is present when the masked status bit is clear.
                    result = (status[paperEndStatus.cmdStatusIndex] & paperEndStatus.cmdStatusMask) == 0;
                }
            }
            else if (parallelPort != null)
            {
                // Parallel ports always report no paper, and callers have special handling for
                // that case.
                return false;   // unfortunately parallel port has no status
            }
            return result;
        }

        /// <summary>
        /// Appoint to eject the page
        /// </summary>
        protected virtual void EjectPage(int sleepBeforeCheck)
        {
            // Waits 500 ms before the eject sequence by default.
            EjectPage(sleepBeforeCheck, 500);
        }

        /// <summary>
        /// Appoint to eject the page
        /// </summary>
        protected virtual void EjectPage(int sleepBeforeCheck, int sleepBeforeEject)
        {
            if (!Enabled)
                return;

            // Nothing is sent when neither port is open.
            if (serialPort == null || !serialPort.Opened)
                if (parallelPort == null || !parallelPort.Opened)
                    return;

            Thread.Sleep(sleepBeforeEject);     // The pause is needed because the printer some times does not accept command sequences if the queue is empty

            SendCommand(setReverseEject);       // required to avoid skipping characters on backward step
            Thread.Sleep(200);

            SendCommand(ejectPage);             // Backward-step function
            Thread.Sleep(200);                  // Wait a little before sending new commands

            SendCommand(releasePaper);          // TM-U590,TM-U590P pages 195,249 Esc q, TM-U950 page 162, TM-U590P pages 124,137 Esc q, TM-U950 page 130, TM-U295 page 261 Esc q, TM-U370 GS = A

            Thread.Sleep(sleepBeforeCheck);
            // Start of the 30-second removal window. 30000 ms × 10,000 ticks per ms gives
            // 300,000,000 ticks.
            long time = DateTime.Now.Ticks;
            // The warning shown before the eject is captured, so it can be shown again once the
            // paper has gone.
            string message = Owner.WarningFormCurrMessage();
            if (Enabled)
            {
                // Without a status line the operator only gets a single informational message, and
                // the code does not wait for the paper to be removed.
                if (parallelPort != null)
                {
                    Owner.MsgInfo(Trl.T("Please remove the paper from the printer"));
                }
                else
                {
                    // The loop ends as soon as the paper is gone or after 30 seconds, whichever
                    // comes first. Each status check can itself take up to 200 ms.
                    while (DateTime.Now.Ticks - time < 30000 * TimeSpan.TicksPerMillisecond && IsPaperPresent())
                    {
                        // we wait 30 seconds to remove the paper, after that, it's our problem...
                        Owner.WarningInformation(Trl.T("Please remove the paper from the printer"));
                        Thread.Sleep(100);
                    }
                }
            }

            // The earlier warning is put back, or the warning window is closed if none was
            // showing.
            if (message != "")
                Owner.WarningInformation(message);
            else
                Owner.WarningClose();
        }

        /// <summary>
        /// Appoint to eject the page
        /// </summary>
        public virtual void EjectPage()
        {
            // Waits 100 ms after release before polling for removal.
            EjectPage(100);
        }

        /// <summary>
        /// Appoint user to insert a new slip page in printer
        /// </summary>
        /// <param name="newPageConfirm">Require user confirmation about paper insertion</param>
        /// <param name="canCancel">Require confirmation abort if true</param>
        /// <returns>True when new page gets inserted, false if cancelled</returns>
        protected bool newPage(bool newPageConfirm, bool canCancel)
        {
            // The current warning is saved so it can be restored after the insert prompt.
            string message = Owner.WarningCurrMessage();
            long time = DateTime.Now.Ticks;
            bool inserted = false;

            // Slip mode is selected before polling, because the presence check and all later
            // formatting refer to the slip.
            SelectSlip();

            // The assignment inside the condition records the last status. When the 30-second
            // window expires, "inserted" holds the final check.
            while (DateTime.Now.Ticks - time < 30000 * TimeSpan.TicksPerMillisecond && !(inserted = IsPaperPresent()))
            {
                if (newPageConfirm)
                {
                    if (canCancel)
                    {
                        var args = new MessageBoxParameters(Trl.T("Please insert a new page"));
                        args.ButtonsText.Clear();
                        args.ButtonsText.Add(Trl.T("OK"));
                        args.ButtonsText.Add(Trl.T("Cancel"));
                        // Button index 0 is OK and 1 is Cancel, so any value above 0 means the
                        // operator cancelled. Bill mode is then restored before returning.
                        if (Convert.ToInt32(Owner.MessageBox(args)) > 0)
                        {
                            SelectBill();
                            return false;
                        }
                    }
                    else
                    {
                        Owner.MsgWarning(Trl.T("Please insert a new page"));
                    }
                    // Every acknowledged prompt restarts the 30-second window, so a confirming
                    // operator is never timed out.
                    time = DateTime.Now.Ticks;
                    if (parallelPort != null)
                    {
                        inserted = true; // given the fact that IsPaperPresent() never returns true, we continue anyway...
                        break;
                    }
                }
                else
                {
                    // Without confirmation, a non-modal warning is refreshed every 100 ms until
                    // the paper appears or time runs out.
                    Owner.WarningInformation(Trl.T("Please insert paper in the printer"));
                }

                Thread.Sleep(100);
            }

            if (message != "")
                Owner.WarningInformation(message);
            else
                Owner.WarningClose();

            // A timeout shows an error and reports failure to the caller, which then stops
            // printing any further pages.
            if (!inserted)
            {
                Owner.MsgError(Trl.T("Paper not inserted in time"));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Skip empty line as we detect the end of the bill (not valid for slips)
        /// </summary>
        protected override void EndPage()
        {
            if (printingBill)
            {
                base.EndPage();
                return;
            }
            // A slip end skips endPageSkipLinesSlip slip line feeds. All concrete printers here
            // set it to 0, so nothing is fed.
            for (int i = 0; i < endPageSkipLinesSlip; i++)
                LineFeed();
        }

        /// <summary>
        /// Print slip data
        /// </summary>
        /// <param name="data">Required data</param>
        /// <returns>True if printed</returns>
        bool ISlipPrinter.Print(SlipPrinterPrinterData data)
        {
            // Slip mode has to be selected before Decode, so the layout uses slip widths,
            // characters per line and sequences.
            SelectSlip();

            Owner.WarningInformation(Trl.T("Document print in progress..."));
            try
            {
                // The configured override replaces the slip default for this instance, so it stays
                // in force for later documents too.
                charsPerLineSlip = slipPrinterCharOverrideDefault > 0 ? slipPrinterCharOverrideDefault : charsPerLineSlip;
                Decode(data.Data);
                bool result = SendBuffer();
                // After a parallel print the port is closed and reopened.
                if (parallelPort != null)
                {
                    parallelPort.Close();
                    parallelPort.Open();
                }
                return result;
            }
            finally
            {
                // The progress warning is closed even if decoding or sending throws.
                Owner.WarningClose();
            }
        }

        /// <summary>
        /// Write the buffer to the printer
        /// </summary>
        /// <returns>True if buffer has been consistently sent to the printer</returns>
        protected virtual bool SendBuffer()
        {
            if (Enabled)
            {
                lock (instanceLocker)
                {
                    // Each page is sent in pieces of at most 200 bytes, and every piece ends at a
                    // line feed (byte 10), which is included. For example, a 250-byte line
                    // followed by a line feed goes out as 200 bytes, then the remaining 51.
                    byte[] command = new byte[200];

                    for (int p = 0; p < pagesBuffer.Count; p++)
                    {
                        // Only the first page uses the configured confirmation and can be
                        // cancelled. Every later page always asks for confirmation and cannot be
                        // cancelled.
                        if (!(p == 0 ? newPage(manualSlipConfirm, true) : newPage(true, false)))
                            return false;

                        MemoryStream stream = pagesBuffer[p];
                        stream.Position = 0;
                        while (stream.Position < stream.Length)
                        {
                            int count;
                            for (count = 0; stream.Position < stream.Length && count < stream.Length && count < command.Length; count++)
                            {
                                stream.Read(command, count, 1);
                                if (command[count] == 10)
                                {
                                    count++;
                                    break;
                                }
                            }
                            // SendCommand waits for the port to be ready before each piece, so the
                            // operator can be prompted in the middle of a page.
                            SendCommand(command, count);
                        }
                        // Each page is ejected before the next page is requested.
                        EjectPage();
                    }

                    if (parallelPort != null)
                    {
                        parallelPort.Close();
                        parallelPort.Open();
                    }
                }
            }
            // A printer disabled while sending makes the result false, even after some pages have
            // been printed.
            return Enabled;
        }

        /// <see cref="PrinterBase.PrintInternal"/>
        protected override void PrintInternal(string data)
        {
            // Bill printing holds the instance lock for the whole document, so a slip send or
            // status read cannot interleave with it.
            lock (instanceLocker)
            {
                try
                {
                    SelectBill();

                    base.PrintInternal(data);
                }
                finally
                {
                    // Slip mode is always restored afterwards, including on an exception, so
                    // unqualified formatting calls default to slip behaviour. Only the local flag
                    // changes here; no selection sequence is sent.
                    printingBill = false;
                }
            }
        }

        /// <summary>
        /// Send a raw byte sequence to the printer
        /// </summary>
        /// <param name="command">Byte sequence</param>
        /// <param name="commandlen">Length of the byte sequence</param>
        protected void SendCommand(PortBase port, byte[] command, int commandlen)
        {
            if (command != null && Enabled && port != null)
            {
                bool hasBeenReady;
                do
                {
                    // Each readiness check waits up to 2 seconds. The loop repeats until the port
                    // is ready or the operator disables the printer.
                    hasBeenReady = port.IsReady(2000);
                    if (!hasBeenReady)
                    {
                        Owner.MsgInfo(Trl.T("Printer {0} is not ready.\nCheck paper, cover and cables.", Name));
                        // Disabling is only offered when canDisable is set. Otherwise the operator
                        // is told and the check repeats with no way out.
                        if (canDisable && Owner.MsgQuestion(Trl.T("Do you want to disable the printer?")))
                        {
                            Owner.MsgInfo(Trl.T("Printer will be enabled again at next login"));
                            // Setting Enabled to false here also stops the remaining pieces and
                            // pages, because the senders check Enabled.
                            Enabled = false;
                            return;
                        }
                    }

                } while (!hasBeenReady);
                port.Send(command, commandlen);
            }
        }

        protected void SendCommand(byte[] command)
        {
            if (command == null)
                return;
            SendCommand(command, command.Length);
        }

        protected void SendCommand(byte[] command, int length)
        {
            // The serial port is chosen whenever it exists, even if it is closed. The parallel
            // port is used only when no serial port is configured.
            var port = serialPort as PortBase;
            if (serialPort != null)
                port = serialPort;
            else if (parallelPort != null)
                port = parallelPort;
            else
                port = null;

            if (command != null)
            {
                SendCommand(port, command, length);
            }
        }

        /// <summary>
        /// Split the buffer in an out of bound iot fit a printer format; not the most efficient approach but it works
        /// </summary>
        /// <param name="stream">Will never been less than minLines, can be greater than maxLines if after maxLines count it contains '\n' to skip</param>
        protected List<byte[]> SplitBuffer(MemoryStream stream, int minLines, int maxLines)
        {
            List<byte[]> result = new List<byte[]>();
            // A line is cut at 300 bytes. A longer line without CR LF continues in the next entry.
            byte[] command = new byte[300];

            stream.Position = 0;
            while (stream.Position < stream.Length)
            {
                int count;
                for (count = 0; stream.Position < stream.Length && count < stream.Length && count < command.Length; count++)
                {
                    stream.Read(command, count, 1);
                    // Lines are split only on the pair CR LF (13, 10), and the pair stays at the
                    // end of the line. A lone LF does not split.
                    if (count > 0 && command[count - 1] == 13 && command[count] == 10)
                    {
                        count++;
                        break;
                    }
                }
                byte[] line = new byte[count];
                Array.Copy(command, line, count);
                result.Add(line);
            }

            // Lines past maxLines are dropped.
            while (result.Count > maxLines)
                result.RemoveRange(maxLines, result.Count - maxLines);

            // Short results are padded with the bill line feed sequence up to minLines. For
            // example, an empty stream with minLines 1 returns a single line feed.
            while (result.Count < minLines)
                result.Add(lineFeed);

            return result;
        }

        #endregion
    }
    #endregion

    /// <summary>
    /// Slip printer Epson TM-295
    /// </summary>
    public class SlipPrinterTMU295 : LineSlipPrinterBase
    {
        private int sleepBeforeEject;

        protected override void PageSetup(NameValueCollection attributes)
        {
            // A missing or non-numeric attribute keeps the current delay.
            int pageSleep;
            if (Int32.TryParse(attributes["SleepBeforeEject"], out pageSleep))
            {
                sleepBeforeEject = pageSleep;
            }
        }

        /// <summary>
        /// Construct slip printer Epson TM-295 attached to a serial port
        /// </summary>
        /// <param name="param">Ini file value specifing port on which device is attached to</param>
        /// <param name="name">Name of the device</param>
        public SlipPrinterTMU295(DevManager owner, IniValue param, string name)
            : base(owner, param, name)
        {
            // slip printer
            sleepBeforeEject = Convert.ToInt32(param.ValueOf("SleepBeforeEject", "6000"));
            // From here on, the slip settings are used whenever printingBill is false.
            resetSlip = new byte[] { 27, 64 };
            lineFeedSlip = new byte[] { 13, 10 };
            underlineOnSlip = new byte[] { 27, 33, 128 };
            underlineOffSlip = new byte[] { 27, 33, 0 };
            emphasizedOnSlip = new byte[] { 27, 33, 8 };
            emphasizedOffSlip = new byte[] { 27, 33, 0 };
            fontASlip = new byte[] { 27, 33, 0 };
            fontBSlip = new byte[] { 27, 33, 1 };
            fontAWidthSlip = 6;
            fontBWidthSlip = 5;
            // 35 characters per line on the slip unless an override applies.
            charsPerLineSlip = 35;
            endPageSkipLinesSlip = 0;
            doubleWidthSlip = new byte[] { 27, 33, 32 };
            doubleHeightSlip = new byte[] { 27, 33, 16 };
            quadrupleSizeSlip = new byte[] { 27, 33, 48 };
            normalSizeSlip = new byte[] { 27, 33, 0 };
            openDrawer1 = new byte[] { 27, 112, 0, 128, 255 };
            openDrawer2 = new byte[] { 27, 112, 1, 128, 255 };
            drawerStatus.cmdSequence = new byte[] { 27, 117, 1 };
            drawerStatus.cmdBytesAnswer = 1;
            drawerStatus.cmdStatusIndex = 0;
            drawerStatus.cmdStatusMask = 4;
            paperEndStatus.cmdSequence = new byte[] { 16, 4, 5 };
            paperEndStatus.cmdBytesAnswer = 1;
            paperEndStatus.cmdStatusIndex = 0;
            paperEndStatus.cmdStatusMask = 32;

            selectSlip = new byte[] { 27, 113 };
            setReverseEject = new byte[] { 27, 70, 1 };
            releasePaper = new byte[] { 27, 113 };
        }

        /// <summary>
        /// Set the position of the cursor using space ascii
        /// </summary>
        protected override void SetPosition(float pixel)
        {
            byte[] space = new byte[1];
            // The small subtraction keeps a target that sits exactly on a character boundary from
            // getting one more space through float rounding.
            pixel -= 0.001f;
            while (CursorPosition < pixel)
            {
                // A space is only added while the target is at least half a character width away,
                // so the cursor lands on the nearest character position. For example, with width 6
                // and a target of 14, spaces take the cursor to 6 and then 12; at 12, 12+3 reaches
                // 14, so it stops.
                if (CursorPosition + (FontWidth * WidthFactor) / 2 >= pixel)
                    break;

                space[0] = 32;
                WriteCommand(space);
                CursorPosition += FontWidth * WidthFactor;
            }
        }

        /// <summary>
        /// Appoint to eject the page
        /// </summary>
        public override void EjectPage()
        {
            // The configured pause (default 6000 ms) comes before the eject, then 1000 ms before
            // polling for removal.
            EjectPage(1000, sleepBeforeEject);
        }
    }

    /// <summary>
    /// Slip printer Epson TM-U590
    /// </summary>
    public class SlipPrinterTMU590 : LineSlipPrinterBase
    {
        private int sleepBeforeEject;

        protected override void PageSetup(NameValueCollection attributes)
        {
            // A missing or non-numeric attribute keeps the current delay.
            int pageSleep;
            if (Int32.TryParse(attributes["SleepBeforeEject"], out pageSleep))
            {
                sleepBeforeEject = pageSleep;
            }
        }

        /// <summary>
        /// Construct slip printer Epson TM-U590 attached to a serial port
        /// </summary>
        /// <param name="param">Ini file value specifing port on which device is attached to</param>
        /// <param name="name">Name of the device</param>
        public SlipPrinterTMU590(DevManager owner, IniValue param, string name)
            : base(owner, param, name)
        {
            // slip printer
            sleepBeforeEject = Convert.ToInt32(param.ValueOf("SleepBeforeEject", "6000"));
            resetSlip = new byte[] { 27, 64 };
            lineFeedSlip = new byte[] { 13, 10 };
            underlineOnSlip = new byte[] { 27, 33, 128 };
            underlineOffSlip = new byte[] { 27, 33, 0 };
            emphasizedOnSlip = new byte[] { 27, 33, 8 };
            emphasizedOffSlip = new byte[] { 27, 33, 0 };
            fontASlip = new byte[] { 27, 33, 0 };
            fontBSlip = new byte[] { 27, 33, 1 };
            fontAWidthSlip = 6;
            fontBWidthSlip = 5;
            charsPerLineSlip = 35;
            endPageSkipLinesSlip = 0;
            doubleWidthSlip = new byte[] { 27, 33, 32 };
            doubleHeightSlip = new byte[] { 27, 33, 16 };
            // This model uses a different multi-command sequence for quadruple size than the other
            // slip models.
            quadrupleSizeSlip = new byte[] { 27, 85, 48, 27, 21, 17 };
            normalSizeSlip = new byte[] { 27, 33, 0 };
            openDrawer1 = new byte[] { 27, 112, 0, 128, 255 };
            openDrawer2 = new byte[] { 27, 112, 1, 128, 255 };
            drawerStatus.cmdSequence = new byte[] { 16, 4, 1 };
            drawerStatus.cmdBytesAnswer = 1;
            drawerStatus.cmdStatusIndex = 0;
            drawerStatus.cmdStatusMask = 4;
            paperEndStatus.cmdSequence = new byte[] { 16, 4, 5 };
            paperEndStatus.cmdBytesAnswer = 1;
            paperEndStatus.cmdStatusIndex = 0;
            paperEndStatus.cmdStatusMask = 32;

            selectSlip = new byte[] { 27, 113 };
            setReverseEject = new byte[] { 27, 70, 1 };
            releasePaper = new byte[] { 27, 113 };
        }

        /// <summary>
        /// Set the position of the cursor using space ascii
        /// </summary>
        protected override void SetPosition(float pixel)
        {
            byte[] space = new byte[1];
            pixel -= 0.001f;
            while (CursorPosition < pixel)
            {
                if (CursorPosition + (FontWidth * WidthFactor) / 2 >= pixel)
                    break;

                space[0] = 32;
                WriteCommand(space);
                CursorPosition += FontWidth * WidthFactor;
            }
        }

        /// <summary>
        /// Appoint to eject the page
        /// </summary>
        public override void EjectPage()
        {
            // The configured pause (default 6000 ms) comes before the eject, then 1000 ms before
            // polling for removal.
            EjectPage(1000, sleepBeforeEject);
        }
    }

    ///<summary>
    /// Printer TMH5000II
    /// </summary>
    public class SlipPrinterTMH5000 : LineSlipPrinterBase
    {
        /// <summary>
        /// 0 keeps the page-per-buffer behaviour of the base class. A positive value regroups all
        /// lines into pages of this length.
        /// </summary>
        private int _linesPerPage;

        /// <summary>
        /// Construct printer TMH5000II attached to a serial port
        /// </summary>
        /// <param name="param">Ini file value specifing port on which device is attached to</param>
        /// <param name="name">Name of the device</param>
        public SlipPrinterTMH5000(DevManager owner, IniValue param, string name)
            : base(owner, param, name)
        {
            openDrawer1 = new byte[] { 27, 112, 0, 128, 255 };
            openDrawer2 = new byte[] { 27, 112, 1, 128, 255 };
            drawerStatus.cmdSequence = new byte[] { 16, 4, 1 };
            drawerStatus.cmdBytesAnswer = 1;
            drawerStatus.cmdStatusIndex = 0;
            drawerStatus.cmdStatusMask = 4;

            // slip printer
            if (param.ValueOf("SkipTOF", "NO").ToUpper() == "YES")
                selectSlip = new byte[] { 29, 40, 122, 0x02, 0x00, 0x30, 0x31, 27, 99, 48, 4 };
            else
                selectSlip = new byte[] { 27, 99, 48, 4 };
            // Only this model defines a bill selection sequence, and SelectBill sends it only over
            // serial.
            selectBill = new byte[] { 16, 5, 3 };

            resetSlip = new byte[] { 27, 64 };
            lineFeedSlip = new byte[] { 13, 10 };
            underlineOnSlip = new byte[] { 27, 33, 128 };
            underlineOffSlip = new byte[] { 27, 33, 0 };
            emphasizedOnSlip = new byte[] { 27, 33, 8 };
            emphasizedOffSlip = new byte[] { 27, 33, 0 };
            fontASlip = new byte[] { 27, 33, 0 };
            fontBSlip = new byte[] { 27, 33, 1 };
            fontAWidthSlip = 9;
            fontBWidthSlip = 7;
            charsPerLineSlip = 66;
            doubleWidthSlip = new byte[] { 27, 33, 32 };
            doubleHeightSlip = new byte[] { 27, 33, 16 };
            quadrupleSizeSlip = new byte[] { 27, 33, 48 };
            normalSizeSlip = new byte[] { 27, 33, 0 };
            reverseOnSlip = new byte[] { 0x1D, 0x42, 0x01 };
            reverseOffSlip = new byte[] { 0x1D, 0x42, 0x00 };
            printBlackSlip = reverseOffSlip;
            printRedSlip = reverseOnSlip;
            paperEndStatus.cmdSequence = new byte[] { 16, 4, 5 };
            paperEndStatus.cmdBytesAnswer = 1;
            paperEndStatus.cmdStatusIndex = 0;
            paperEndStatus.cmdStatusMask = 32;
            setReverseEject = new byte[] { 27, 70, 1 };
            releasePaper = new byte[] { 27, 113 };

            endPageSkipLinesSlip = 0;

            // Unlike the slip-only models, this one also configures bill printing, including a cut
            // and 5 lines skipped at the end of a bill.
            reset = new byte[] { 27, 64 };
            lineFeed = new byte[] { 13, 10 };
            underlineOn = new byte[] { 27, 45, 1 };
            underlineOff = new byte[] { 27, 45, 0 };
            emphasizedOn = new byte[] { 27, 69, 1 };
            emphasizedOff = new byte[] { 27, 69, 0 };
            fontA = new byte[] { 27, 77, 0 };
            fontB = new byte[] { 27, 77, 1 };
            FontAWidth = 12;
            FontBWidth = 9;
            CharsPerLine = 42;
            doubleWidth = new byte[] { 29, 33, 16 };
            doubleHeight = new byte[] { 29, 33, 1 };
            quadrupleSize = new byte[] { 29, 33, 17, 29, 98, 1 };
            normalSize = new byte[] { 29, 33, 0 };
            reverseOn = new byte[] { 0x1D, 0x42, 0x01 };
            reverseOff = new byte[] { 0x1D, 0x42, 0x00 };
            printBlack = reverseOff;
            printRed = reverseOn;
            cutReceipt = new byte[] { 0x1D, 0x56, 0x01 };
            endPageSkipLines = 5;

            // Convert.ToInt32 throws on a non-numeric setting, so construction fails.
            _linesPerPage = Convert.ToInt32(param.ValueOf("LINESPERPAGE", "0"));
            // The reset is only sent if the serial port is ready at construction.
            if (serialPort != null && serialPort.IsReady())
                serialPort.Send(reset);

            // The printer registers itself with the owner once all sequences are set.
            Owner.AddPrinter(this);
        }

        protected override void PageSetup(NameValueCollection attributes)
        {
            // A missing or non-numeric attribute sets the override to 0, so CharsPerLine falls
            // back to the slip default.
            Int32.TryParse(attributes["CharsPerLine"], out charsPerLineOverride);
        }

        public override bool StoreBitmaps(Bitmap[] bitmaps)
        {
            MemoryStream nvImageStream = PrinterTM88.ConvertBitmapToNV(bitmaps);
            lock (instanceLocker)
            {
                try
                {
                    // Any pending pages are discarded, and the converted image becomes the only
                    // buffer.
                    pagesBuffer.Clear();
                    pagesBuffer.Add(nvImageStream);
                    SendBuffer(null);
                    return true;
                }
                catch (Exception e)
                {
                    // Any failure while sending is logged and reported as false instead of being
                    // thrown.
                    Trace.LogException(e);
                    return false;
                }
            }
        }

        /// <summary>
        /// Set the position of the cursor using space ascii
        /// </summary>
        protected override void SetPosition(float pixel)
        {
            byte[] space = new byte[1];
            pixel -= 0.001f;
            while (CursorPosition < pixel)
            {
                if (CursorPosition + (FontWidth * WidthFactor) / 2 >= pixel)
                    break;

                space[0] = 32;
                WriteCommand(space);
                CursorPosition += FontWidth * WidthFactor;
            }
        }

        /// <summary>
        /// Write the buffer to the printer
        /// </summary>
        /// <returns>True if buffer has been consistently sent to the printer</returns>
        protected override bool SendBuffer()
        {
            if (_linesPerPage == 0)
                return base.SendBuffer();

            // Split the lines into pages of the configured length
            if (Enabled)
            {
                lock (instanceLocker)
                {
                    var lines = new List<byte[]>();
                    foreach (MemoryStream page in pagesBuffer)
                    {
                        // Every page is split into CR LF lines with no upper limit. An empty page
                        // still gives one line-feed line.
                        List<byte[]> pageLines = SplitBuffer(page, 1, Int32.MaxValue);
                        lines.AddRange(pageLines);
                    }

                    var blocks = new List<List<byte[]>>();
                    var block = new List<byte[]>();
                    int lineCount = 0;
                    foreach (byte[] line in lines)
                    {
                        block.Add(line);
                        lineCount++;
                        // A block closes every _linesPerPage lines, and at the last line. For
                        // example, 25 lines with 10 per page give blocks of 10, 10 and 5. Page
                        // boundaries in the original buffer are ignored.
                        if (lineCount % _linesPerPage == 0 || lineCount == lines.Count)
                        {
                            blocks.Add(block);
                            block = new List<byte[]>();
                        }
                    }

                    int index = 0;
                    foreach (List<byte[]> blockLines in blocks)
                    {
                        // The same confirmation rule as the base class applies: only the first
                        // sheet can be cancelled.
                        if (!(index++ == 0 ? newPage(manualSlipConfirm, true) : newPage(true, false)))
                        {
                            return false;
                        }
                        foreach (byte[] command in blockLines)
                        {
                            SendCommand(command);
                        }
                        EjectPage();
                    }
                }
            }
            return Enabled;
        }

        protected override void PrintBarcode(NameValueCollection attributes, string barcode)
        {
            // A barcode always starts on a fresh line.
            if (CursorPosition > 0)
                LineFeed();
            string type = attributes["type"];
            // Without a type attribute, nothing is printed apart from that line feed.
            if (type == null)
                return;
            type = type.ToLower().Trim();
            if (type == "qr")
            {
                byte[] command = { 0x1B, 0x61, 0x1 };
                WriteCommand(command);

                //2 - Qr code size
                command = new byte[] { 0x1d, 0x28, 0x6b, 0x04, 0x00, 0x31, 0x41, 5, 0 };
                WriteCommand(command);

                //2 - Qr code error correction level
                command = new byte[] { 0x1d, 0x28, 0x6b, 0x03, 0x00, 0x31, 0x52, 48 };
                WriteCommand(command);

                // The data length plus 3 is split into a low and a high byte. For example, 300
                // characters give 303, sent as 47 and 1.
                string sequence = string.Format("29,40,107,{0},{1},49,80,48", (barcode.Length + 3) % 256, (barcode.Length + 3) / 256);
                byte[] header = ConvertSequence(sequence);
                WriteCommand(header);
                byte[] data = GetBytes(barcode);
                WriteCommand(data);

                //3 Set “2D Code Symbol Storage” in buffer memory
                command = new byte[] { 0x1d, 0x28, 0x6b, 0x03, 0x00, 0x31, 0x43, 3 };
                // The store, print and reset steps must follow the data, in this order.
                WriteCommand(command);

                //4 Print “2D Code Symbol Storage” data in 2D Code Symbol Storage area.
                command = new byte[] { 0x1d, 0x28, 0x6b, 0x03, 0x00, 0x31, 0x43, 6 };
                WriteCommand(command);

                command = new byte[] { 0x1d, 0x28, 0x6b, 0x03, 0x00, 0x31, 0x51, 48 };
                WriteCommand(command);

                command = new byte[] { 0x1B, 0x61, 0x0 };
                WriteCommand(command);
                return;
            }
            else if (type == "pdf417")
            {
                byte varM = 15; //PDF417 - Column number
                // A failed TryParse leaves 0 in the target, so the default is reassigned
                // explicitly.
                if (attributes["cols"] != null && !string.IsNullOrEmpty(attributes["cols"])
                    && !Byte.TryParse(attributes["cols"], out varM))
                    varM = 15;

                byte varM2 = 50; //PDF417 - Line number
                if (attributes["rows"] != null && !string.IsNullOrEmpty(attributes["rows"])
                    && !Byte.TryParse(attributes["rows"], out varM2))
                    varM2 = 50;

                byte varM3 = 1; //PDF417 - each module size
                if (attributes["heightHorizontalModule"] != null && !string.IsNullOrEmpty(attributes["heightHorizontalModule"])
                    && !Byte.TryParse(attributes["heightHorizontalModule"], out varM3))
                    varM3 = 1;

                byte varM4 = 2; //PDF417 - vertical and horizontiral ratio
                if (attributes["heightVerticalModule"] != null && !string.IsNullOrEmpty(attributes["heightVerticalModule"])
                    && !Byte.TryParse(attributes["heightVerticalModule"], out varM4))
                    varM4 = 2;

                byte varM5 = 48; //PDF417 - error correct standard - 48-56
                if (attributes["error"] != null && !string.IsNullOrEmpty(attributes["error"])
                    && !Byte.TryParse(attributes["error"], out varM5))
                    varM5 = 48;

                byte varM6 = 0; // PDF417 - barcodeType
                if (attributes["barcodeType"] != null && !string.IsNullOrEmpty(attributes["barcodeType"])
                    && !Byte.TryParse(attributes["barcodeType"], out varM6))
                    varM6 = 0;

                int barcodeLen = barcode.Length;
                // For example, 20 characters give pL 23 and pH 0, so the header length byte is 23.
                byte pL = (byte)((barcodeLen + 3) % 256);
                byte pH = (byte)((barcodeLen + 3) / 256);

                byte[] instruction = new byte[] { 0x1B, 0x61, 1 };
                WriteCommand(instruction);

                // The data is stored before the symbol parameters are sent. The print command at
                // the end uses all of them.
                var header = new List<byte>(new byte[] { 0x1D, 0x28, 0x6B, pL, pH, 48, 80, 48 });
                header.AddRange(GetBytes(barcode));
                WriteCommand(header.ToArray());

                //5.3.3 PDF417 - Column number 3-30
                instruction = new byte[] { 0x1D, 0x28, 0x6B, 0x03, 0x00, 0x30, 0x41, varM }; //varM is data
                WriteCommand(instruction);

                //5.3.4 PDF417 - Line number 3-90
                instruction = new byte[] { 0x1D, 0x28, 0x6B, 0x03, 0x00, 0x30, 0x42, varM2 }; //varM is data
                WriteCommand(instruction);

                //5.3.5 PDF417 - each module size 1-8
                instruction = new byte[] { 0x1D, 0x28, 0x6B, 0x03, 0x00, 0x30, 0x43, varM3 }; //varM is data
                WriteCommand(instruction);

                //5.3.6 PDF417 - vertical and horizontiral ratio 2-5
                instruction = new byte[] { 0x1D, 0x28, 0x6B, 0x03, 0x00, 0x30, 0x44, varM4 }; //varM is data
                WriteCommand(instruction);

                //5.3.7 PDF417 - Error correct level 48-56
                instruction = new byte[] { 0x1D, 0x28, 0x6B, 0x04, 0x00, 0x30, 0x45, 0x30, varM5 };
                WriteCommand(instruction);

                //5.3.8 PDF417 - Barcode type
                instruction = new byte[] { 0x1D, 0x28, 0x6B, 0x03, 0x00, 0x30, 0x46, varM6 }; //varM is data
                WriteCommand(instruction);

                //5.3.10 PDF417 - Print barcode
                instruction = new byte[] { 0x1D, 0x28, 0x6B, 0x03, 0x00, 0x30, 0x51, 0x30 };
                WriteCommand(instruction);
                return;
            }
            else
            {
                // Set height
                byte height = 100;
                // adjust height, if specified
                if (!string.IsNullOrEmpty(attributes["height"]))
                {
                    // Convert.ToByte throws when the text is not a number or is outside 0–255. The
                    // exception escapes PrintBarcode.
                    height = Convert.ToByte(attributes["height"]);
                }
                byte label = 50;
                byte font = 2;
                if (!string.IsNullOrEmpty(attributes["hri"]))
                {
                    label = Convert.ToByte(attributes["hri"]);
                }
                if (!string.IsNullOrEmpty(attributes["hrifont"]))
                {
                    font = Convert.ToByte(attributes["hrifont"]);
                }
                byte width = 0x02;
                if (!string.IsNullOrEmpty(attributes["width"]))
                {
                    width = Convert.ToByte(attributes["width"]);
                }
                byte[] cmd = new byte[] { 0x1B, 0x61, 0x1 };
                WriteCommand(cmd);
                cmd = new byte[] { 0x1D, 0x68, height };
                WriteCommand(cmd);

                cmd = new byte[] { 0x1D, 0x48, label };
                WriteCommand(cmd);
                cmd = new byte[] { 0x1D, 0x66, font };
                WriteCommand(cmd);
                cmd = new byte[] { 0x1D, 0x77, width };
                WriteCommand(cmd);

                // An unrecognised type still sends the layout settings, but no symbol.
                if (type.ToUpper() == "EAN13")
                {
                    cmd = new byte[] { 0x1D, 0x6B, 0x02 };
                    WriteCommand(cmd);

                    byte[] dataBarcode = GetBytes(barcode);
                    WriteCommand(dataBarcode);

                    cmd = new byte[] { 0x00 };
                    WriteCommand(cmd);
                }
                else if (type.ToUpper() == "CODE39")
                {
                    cmd = new byte[] { 0x1D, 0x6B, 0x04 };
                    WriteCommand(cmd);

                    byte[] dataBarcode = GetBytes(barcode);
                    WriteCommand(dataBarcode);

                    cmd = new byte[] { 0x00 };
                    WriteCommand(cmd);
                }
                else if (type.ToUpper() == "ITF")
                {
                    cmd = new byte[] { 0x1D, 0x6B, 0x05 };
                    WriteCommand(cmd);

                    byte[] dataBarcode = GetBytes(barcode);
                    WriteCommand(dataBarcode);

                    cmd = new byte[] { 0x00 };
                    WriteCommand(cmd);
                }
                else if (type.ToUpper() == "CODE128")
                {
                    // The length byte counts the two prefix bytes plus the data. For example, 10
                    // characters give 12. This form has no terminating zero byte.
                    cmd = new byte[] { 0x1D, 0x6B, 0x49, (byte)(barcode.Length + 2), 0x7B, 0x41 };
                    WriteCommand(cmd);

                    byte[] dataBarcode = GetBytes(barcode);
                    WriteCommand(dataBarcode);
                }
                else if (type.ToUpper() == "EAN12")
                {
                    cmd = new byte[] { 0x1D, 0x6B, 0x00 };
                    WriteCommand(cmd);

                    byte[] dataBarcode = GetBytes(barcode);
                    WriteCommand(dataBarcode);

                    cmd = new byte[] { 0x00 };
                    WriteCommand(cmd);
                }

                // This closing sequence is sent after every linear type, including unrecognised
                // ones.
                cmd = new byte[] { 0x1B, 0x61, 0x0 };
                WriteCommand(cmd);
            }
        }
    }

}
