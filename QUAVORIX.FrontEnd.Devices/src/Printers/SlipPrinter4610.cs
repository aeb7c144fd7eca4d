/*
 * Drives another printer model through the line and slip base, setting its command tables in the
 * constructor and overriding the text-attribute methods. Every attribute method changes bits in
 * the third byte of one shared print-mode command and resends the whole command, so attributes
 * combine until they are switched off. Horizontal positioning is done by sending spaces, and each
 * buffered send is followed by the slip reset sequence.
 */
namespace QUAVORIX.FrontEnd.Devices.Printers
{
    public class SlipPrinter4610 : LineSlipPrinterBase
    {
        /// <summary>
        /// Shared mode command in which only index 2 changes, and it keeps its bits across calls.
        /// Starting at 0x01, EmphasizedOn gives 0x09, UnderlineOn then gives 0x89, and
        /// EmphasizedOff then gives 0x81.
        /// </summary>
        readonly byte[] printModeCmd;

        public SlipPrinter4610(DevManager owner, QUAVORIX.Utilities.IniValue param, string name) : base(owner, param, name)
        {
            printModeCmd = new byte[] { 0x1B, 0x21, 0x01 };

            openDrawer1 = new byte[] { 0x1B, 0x70, 0x00, 0x80, 0xFF };
            openDrawer2 = new byte[] { 0x1B, 0x70, 0x01, 0x80, 0xFF };

            // The drawer and paper-end queries use the same sequence and the same 8-byte answer
            // length, differing only in the index and mask.
            drawerStatus.cmdSequence = new byte[] { 0x1B, 0x76 };
            drawerStatus.cmdBytesAnswer = 8;
            drawerStatus.cmdStatusIndex = 6;
            drawerStatus.cmdStatusMask = 0x08;


            selectSlip = new byte[] { 0x1B, 0x63, 0x30, 0x04 };
            selectBill = new byte[] { 0x1B, 0x63, 0x30, 0x02 };
            resetSlip = new byte[] { 0x1B, 0x40 };

            lineFeedSlip = new byte[] { 0x0A };
            fontAWidthSlip = 12;
            fontBWidthSlip = 10;
            charsPerLineSlip = 37;

            printBlackSlip = new byte[0];
            printRedSlip = new byte[0];

            paperEndStatus.cmdSequence = new byte[] { 0x1B, 0x76 };
            paperEndStatus.cmdBytesAnswer = 8;
            paperEndStatus.cmdStatusIndex = 3;
            paperEndStatus.cmdStatusMask = 0x01;

            setReverseEject = new byte[0];
            releasePaper = new byte[0];
            endPageSkipLinesSlip = 1;

            // The slip reset goes out before the receipt tables below are assigned, and only when
            // a port exists and is ready.
            if (serialPort != null && serialPort.IsReady())
            {
                serialPort.Send(resetSlip);
            }

            reset = new byte[] { 0x1B, 0x40 };
            lineFeed = new byte[] { 0x0A };
            FontAWidth = 12;
            FontBWidth = 10;
            CharsPerLine = 38;
            printRed = new byte[] { 0x1B, 0x48, 0x01 };
            printBlack = new byte[] { 0x1B, 0x48, 0x00 };
            cutReceipt = new byte[] { 0x1B, 0x69 };
            endPageSkipLines = 7;

            Owner.AddPrinter(this);
        }


        /// <summary>
        /// Like the constructor, this checks that serialPort is non-null.
        /// </summary>
        public override void Reset()
        {
            if (serialPort != null)
                serialPort.Send(new byte[] { 0x1B, 0x66, 0x04, 0x00 });
            base.Reset();
        }


        protected override bool SendBuffer()
        {
            // The base result is returned unchanged, and the slip reset is sent afterwards
            // whatever that result was.
            bool ret = base.SendBuffer();
            SendCommand(resetSlip);
            return ret;
        }

        protected override void SetPosition(float pixel)
        {
            byte[] horSpace = new byte[1];
            // Subtracting 0.001 stops a cursor that equals the target, up to float rounding, from
            // getting an extra space.
            pixel -= 0.001f;

            // The cursor only moves forward, so a target at or left of CursorPosition sends
            // nothing.
            while (CursorPosition < pixel)
            {
                // Stops when at most half a character step remains, so the cursor lands on the
                // nearest step. With FontWidth 12 and WidthFactor 1 starting from 0, a target of
                // 30 gives two spaces and ends at 24, while a target of 31 gives three spaces and
                // ends at 36.
                if (CursorPosition + FontWidth * WidthFactor / 2 >= pixel)
                {
                    break;
                }
                horSpace[0] = 0x20;
                WriteCommand(horSpace);
                CursorPosition += FontWidth * WidthFactor;
            }
        }


        protected override void EmphasizedOn() {
            printModeCmd[2] |= 8;
            WriteCommand(printModeCmd);
        }

        protected override void EmphasizedOff() {
            printModeCmd[2] &= 0xF7;
            WriteCommand(printModeCmd);
        }

        protected override void UnderlineOn() {
            printModeCmd[2] |= 0x80;
            WriteCommand(printModeCmd);
        }

        protected override void UnderlineOff() {
            printModeCmd[2]  &= 0x7F;
            WriteCommand(printModeCmd);
        }

        protected override void ReverseOn() {
            printModeCmd[2] |= 0x40;
            WriteCommand(printModeCmd);
        }

        protected override void ReverseOff() {
            printModeCmd[2] &= 0xBF;
            WriteCommand(printModeCmd);
        }

        protected override void FontA() {
            printModeCmd[2] |= 1;
            WriteCommand(printModeCmd);
        }

        protected override void FontB() {
            printModeCmd[2] &= 0xFE;
            WriteCommand(printModeCmd);
        }

        /// <summary>
        /// DoubleWidth and DoubleHeight each clear the other's bit, while QuadrupleSize sets both
        /// bits and NormalSize clears both.
        /// </summary>
        protected override void DoubleWidth() {
            printModeCmd[2] |= 0x20;
            printModeCmd[2] &= 0xEF;
            WriteCommand(printModeCmd);
        }
        protected override void DoubleHeight() {
            printModeCmd[2] |= 0x10;
            printModeCmd[2] &= 0xDF;
            WriteCommand(printModeCmd);
        }

        protected override void QuadrupleSize() {
            printModeCmd[2]  |= 0x30;
            WriteCommand(printModeCmd);
        }

        protected override void NormalSize() {
            printModeCmd[2] &= 0xCF;
            WriteCommand(printModeCmd);
        }
    }
}
