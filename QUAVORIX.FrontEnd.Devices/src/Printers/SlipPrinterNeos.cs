/*
 * Drives a slip printer whose pages are sent in parts around a cut. Page length, the number of
 * parts before the cut and the closing line feeds are all configurable. Defaults are read at
 * construction, copied into working values at each StartDocument, and can be overridden per page
 * by PageSetup. SendBuffer walks the buffered pages under the instance lock, waits for readiness
 * and paper before each non-empty page, then sends parts, cuts, form feeds and line feeds in a
 * fixed order.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace QUAVORIX.FrontEnd.Devices.Printers
{
    public class SlipPrinterNeos : LineSlipPrinterBase
    {
        /// <summary>
        /// Configured defaults, read once; the working copies below are reset from them at each
        /// StartDocument.
        /// </summary>
        private readonly int defaultLinesPerPage;
        private readonly int defaultCutterLines;
        private int linesPerPage;
        private int cutterLines;
        private readonly int defaultAdvanceLines;
        private int advanceLines;

        public SlipPrinterNeos(DevManager owner, QUAVORIX.Utilities.IniValue param, string name) : base(owner, param, name)
        {
            // Convert.ToInt32 throws FormatException on a non-numeric parameter, so construction
            // fails instead of using the default.
            defaultLinesPerPage = Convert.ToInt32(param.ValueOf("LinesPerPage", "37"));
            defaultCutterLines = Convert.ToInt32(param.ValueOf("CutterLines", "0"));
            defaultAdvanceLines = Convert.ToInt32(param.ValueOf("AdvanceLines", "6"));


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
            fontBWidthSlip = 11;
            charsPerLineSlip = 32;
            doubleWidthSlip = new byte[] { 0x1D, 0x21, 0x10 };
            doubleHeightSlip = new byte[] { 0x1D, 0x21, 0x01 };
            quadrupleSizeSlip = new byte[] { 0x1D, 0x21, 0x11 };
            normalSizeSlip = new byte[] { 0x1D, 0x21, 0x00 };
            reverseOnSlip = new byte[] { 0x1D, 0x42, 0x01 };
            reverseOffSlip = new byte[] { 0x1D, 0x42, 0x00 };

            printBlackSlip = reverseOffSlip;
            printRedSlip = reverseOnSlip;

            paperEndStatus.cmdSequence = new byte[] { 0x1B, 0x76 };
            paperEndStatus.cmdBytesAnswer = 1;
            paperEndStatus.cmdStatusIndex = 0;
            paperEndStatus.cmdStatusMask = 0x0C;

            cutReceipt = new byte[] { 0x1B, 0x6D };

            reset = new byte[] { 0x1B, 0x40 } ; 
            lineFeed = new byte[] { 0x0D, 0x0A };
            lineFeedSlip = lineFeed;


            QUAVORIX.Core.Debug.Trace.Log("Added printer {0}", Name);
        }

        protected override void StartDocument()
        {
            // Restoring the defaults here limits PageSetup overrides to the current document.
            linesPerPage = defaultLinesPerPage;
            cutterLines = defaultCutterLines;
            advanceLines = defaultAdvanceLines;
            base.StartDocument();
        }

        protected override void PageSetup(NameValueCollection attributes)
        {
            // A missing attribute yields null, which TryParse rejects, so the current value stays.
            if (int.TryParse(attributes["LinesPerPage"], out int lines))
            {
                linesPerPage = lines;
            }

            if (int.TryParse(attributes["CutterLines"], out int cutter))
            {
                cutterLines = cutter;
            }

            if (int.TryParse(attributes["AdvanceLines"], out int advance))
            {
                advanceLines = advance;
            }
        }

        protected override void SetPosition(float pixel)
        {
            int px = Convert.ToInt32(pixel);

            if (px < 0)
            {
                px = 0;
            }

            // Low byte first: a pixel of 300 becomes 0x2C then 0x01, after Convert.ToInt32 has
            // rounded the float and negatives have been clamped to 0.
            byte[] cmdMove = { 0x1B, 0x24, (byte)(px & 0xFF), (byte)(px >> 8) };
            WriteCommand(cmdMove);
        }

        protected override bool SendBuffer()
        {
            byte[] formFeed = new byte[] { 0x1D, 0xF6 };

            if (Enabled)
            {
                // The lock is held through the whole send, including the wait for user answers
                // below, so any other code locking instanceLocker blocks until printing ends.
                lock (instanceLocker)
                {
                    for (int p = 0; p < pagesBuffer.Count; p++)
                    {
                        List<byte[]> pageLines = SplitBuffer(pagesBuffer[p], linesPerPage, linesPerPage);

                        // An empty page is skipped entirely. If it is page 0, the opening form
                        // feed is never sent, and if it is the last page, the advance lines are
                        // never sent.
                        if (pageLines.Count == 0)
                        {
                            continue;
                        }

                        // Waits until the printer is ready and has paper, or until it has been
                        // disabled.
                        while (Enabled && (!IsReady || !IsPaperPresent()))
                        {
                            // Each pass shows the message again. When canDisable is false or the
                            // user declines, the loop repeats until the printer is ready and has
                            // paper.
                            Owner.MsgInfo(Translation.Trl.T("Printer {0} is not ready.\nCheck paper, cover and cables.", Name), null);

                            if (canDisable && Owner.MsgQuestion(Translation.Trl.T("Do you want to disable the printer?"), null))
                            {
                                Owner.MsgInfo(Translation.Trl.T("Printer will be enabled again at next login"), null);
                                Enabled = false;
                            }
                        }

                        if (!Enabled)
                        {
                            // Breaking here drops this page and all remaining pages.
                            break;
                        }

                        if (p == 0)
                        {
                            SendCommand(formFeed);
                        }

                        // The first cutterLines parts are sent before the cut, limited to the
                        // number of parts in the page.
                        for (int i = 0; i < Math.Min(cutterLines, pageLines.Count); i++)
                        {
                            SendCommand(pageLines[i]);
                        }

                        // With cutterLines 2 and five parts, the order is parts 0 and 1, cut,
                        // parts 2 to 4, form feed, two line feeds, cut, form feed. With
                        // cutterLines 0, the cut comes first and no extra feed block follows.
                        SendCommand(cutReceipt);

                        // Starting at cutterLines means that when it exceeds the part count,
                        // nothing is sent here and every part went out before the cut.
                        for (int i = cutterLines; i < pageLines.Count; i++)
                        {
                            SendCommand(pageLines[i]);
                        }

                        SendCommand(formFeed);

                        if (cutterLines > 0)
                        {
                            for (int i = 0; i < cutterLines; i++)
                            {
                                SendCommand(lineFeed);
                            }
                            SendCommand(cutReceipt);
                            SendCommand(formFeed);
                        }

                        if (p == pagesBuffer.Count - 1)
                        {
                            for (int i = 0; i < advanceLines; i++)
                            {
                                SendCommand(lineFeed);
                            }
                        }
                    }
                }
            }

            // Returns false when the printer was disabled before or during the send.
            return Enabled;
        }
    }
}
