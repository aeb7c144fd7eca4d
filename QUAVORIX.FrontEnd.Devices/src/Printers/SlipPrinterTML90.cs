/*
 * Drives a slip printer that splits each buffered page into parts, sends the first parts, cuts,
 * sends the rest, and closes every page with a fixed command and a second cut. Page length and
 * parts-before-cut come from the device parameters, are restored at each StartDocument, and can be
 * overridden per page through PageSetup. When a queue port exists, the private SendCommand
 * collects all bytes instead of sending them. FlushCommands then hands the whole job to the queue
 * port once, after the last page.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;

namespace QUAVORIX.FrontEnd.Devices.Printers
{
    public class SlipPrinterTML90 : LineSlipPrinterBase
    {
        private readonly int defaultLinesPerPage;
        private readonly int defaultCutterLines;
        private int linesPerPage;
        private int cutterLines;
        /// <summary>
        /// Bytes collected for the queue port during one SendBuffer call, emptied by FlushCommands
        /// after printing.
        /// </summary>
        private readonly List<byte> commandsForQueuePort = new List<byte>();

        public SlipPrinterTML90(DevManager owner, QUAVORIX.Utilities.IniValue param, string name) : base(owner, param, name)
        {
            defaultLinesPerPage = Convert.ToInt32(param.ValueOf("LinesPerPage", "38"));
            // Convert.ToInt32 throws FormatException on non-numeric parameters, so a bad setting
            // makes construction fail.
            defaultCutterLines = Convert.ToInt32(param.ValueOf("CutterLines", "3"));

            openDrawer1 = new byte[] { 0x1B, 0x70, 0x00, 0x80, 0xFF };

            drawerStatus.cmdSequence = new byte[] { 0x10, 0x04, 0x01 };
            drawerStatus.cmdBytesAnswer = 1;
            drawerStatus.cmdStatusIndex = 0;
            drawerStatus.cmdStatusMask = 0x04;

            underlineOnSlip = new byte[] { 0x1B, 0x2D, 0x02 };
            underlineOffSlip = new byte[] { 0x1B, 0x2D, 0x00 };
            emphasizedOnSlip = new byte[] { 0x1B, 0x47, 0x01 };
            emphasizedOffSlip = new byte[] { 0x1B, 0x47, 0x00 };
            fontASlip = new byte[] { 0x1B, 0x21, 0x00 };
            fontBSlip = new byte[] { 0x1B, 0x21, 0x01 };
            fontAWidthSlip = 14;
            fontBWidthSlip = 7;
            charsPerLineSlip = 32;
            doubleWidthSlip = new byte[] { 0x1D, 0x21, 0x10 };
            doubleHeightSlip = new byte[] { 0x1D, 0x21, 0x01 };
            quadrupleSizeSlip = new byte[] { 0x1D, 0x21, 0x11 };
            normalSizeSlip = new byte[] { 0x1D, 0x21, 0x00 };
            reverseOnSlip = new byte[] { 0x1D, 0x42, 0x01 };
            reverseOffSlip = new byte[] { 0x1D, 0x42, 0x00 };

            printBlackSlip = reverseOffSlip;
            printRedSlip = reverseOnSlip;

            paperEndStatus.cmdSequence = new byte[] { 0x10, 0x04, 0x05 };
            paperEndStatus.cmdBytesAnswer = 1;
            paperEndStatus.cmdStatusIndex = 0;
            paperEndStatus.cmdStatusMask = 0x20;

            cutReceipt = new byte[] { 0x1B, 0x6D };

            reset = new byte[] { 0x1B, 0x40 };
            lineFeed = new byte[] { 0x0D, 0x0A };
            lineFeedSlip = lineFeed;
        }

        protected override void StartDocument()
        {
            // Restores the configured values so PageSetup overrides last for one document only.
            linesPerPage = defaultLinesPerPage;
            cutterLines = defaultCutterLines;
            base.StartDocument();
        }

        protected override void SetPosition(float pixel)
        {
            int px = Convert.ToInt32(pixel);

            if (px < 0)
            {
                px = 0;
            }

            // Low byte first after rounding and clamping, so 300 pixels become 0x2C then 0x01.
            byte[] cmdMove = { 0x1B, 0x24, (byte)(px & 0xFF), (byte)(px >> 8) };
            WriteCommand(cmdMove);
        }

        protected override void PageSetup(NameValueCollection attributes)
        {
            // A missing or invalid attribute keeps the current value.
            int value;
            if (int.TryParse(attributes["LinesPerPage"], out value))
            {
                linesPerPage = value;
            }
            if (int.TryParse(attributes["CutterLines"], out value))
            {
                cutterLines = value;
            }
        }

        protected override bool SendBuffer()
        {
            byte[] cmdHT = new byte[] { 0x1C, 0x28, 0x4C, 0x02, 0x00, 0x42, 0x30 };

            if (Enabled)
            {
                lock (instanceLocker)
                {
                    foreach (MemoryStream ms in pagesBuffer)
                    {
                        // The parts are sent around the cut. SplitBuffer pads the list to at
                        // least cutterLines parts, so the loop below stays within it.
                        List<byte[]> bufParts = SplitBuffer(ms, cutterLines, linesPerPage - 1);

                        for (int i = 0; i < cutterLines; i++)
                        {
                            SendCommand(bufParts[i]);
                        }

                        // With cutterLines 3 and six parts, the order is parts 0 to 2, cut, parts
                        // 3 to 5, cmdHT, cut.
                        SendCommand(cutReceipt);

                        for (int i = cutterLines; i < bufParts.Count; i++)
                        {
                            SendCommand(bufParts[i]);
                        }

                        SendCommand(cmdHT);

                        SendCommand(cutReceipt);
                    }

                    // Flushing once after all pages sends the whole job to the queue port in a
                    // single Print call.
                    FlushCommands();
                }
            }

            return Enabled;
        }

        /// <summary>
        /// This private method hides the base SendCommand only for calls made inside this class.
        /// Calls from base code still reach the base method and bypass the queue buffer.
        /// </summary>
        private void SendCommand(byte[] command)
        {
            if (queuePort != null)
            {
                // Bytes are appended in call order, so the queued job keeps the same sequence as a
                // direct send.
                commandsForQueuePort.AddRange(command);
            }
            else
            {
                base.SendCommand(command);
            }
        }

        private void FlushCommands()
        {
            // With no queue port, the commands already went out directly, so there is nothing to
            // flush.
            if (queuePort == null || commandsForQueuePort.Count == 0)
            {
                return;
            }

            queuePort.Print(commandsForQueuePort.ToArray());
            // Clearing after Print keeps the next SendBuffer call from resending this job.
            commandsForQueuePort.Clear();
        }
    }
}
