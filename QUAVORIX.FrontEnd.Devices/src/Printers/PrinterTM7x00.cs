/*
 * Adapts the shared line and slip printer base to one printer model by filling in the command byte
 * sequences, font widths, line lengths and status queries that the base uses. The constructor
 * reads an eject delay from the device parameters and sends the reset sequence only when a serial
 * port exists and reports ready. It registers the printer with its owner as the last step. During
 * printing, PageSetup can replace the delay, SetPosition emits an absolute move command built from
 * the requested pixel, and EjectPage hands the current delay to the base eject routine.
 */
using System;
using System.Collections.Specialized;
using QUAVORIX.GraphicsHelper;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.Printers
{
    public class PrinterTM7x00 : LineSlipPrinterBase
    {

        /// <summary>
        /// Delay passed to the base eject routine. It is set from the "SleepBeforeEject" parameter
        /// (default 3000) and replaced by any valid page attribute of the same name, which then
        /// stays in force for later pages because nothing here restores the configured value.
        /// </summary>
        private int sleepBeforeEject;

        public PrinterTM7x00(DevManager owner, IniValue param, string deviceName) : base(owner, param, deviceName)
        {
            // Convert.ToInt32 throws FormatException on a non-numeric parameter, so a bad setting
            // makes construction fail rather than fall back to 3000.
            sleepBeforeEject = Convert.ToInt32(param.ValueOf("SleepBeforeEject", "3000"));

            openDrawer1 = new byte[] { 0x10, 0x14, 0x01, 0x00, 0x05 };
            openDrawer2 = new byte[] { 0x10, 0x14, 0x01, 0x01, 0x05 };

            drawerStatus.cmdSequence = new byte[] { 0x10, 0x04, 0x01 };
            drawerStatus.cmdBytesAnswer = 1;
            drawerStatus.cmdStatusIndex = 0;
            drawerStatus.cmdStatusMask = 0x04;


            selectSlip = new byte[] { 0x1B, 0x63, 0x30, 0x04 };
            selectBill = new byte[] { 0x1B, 0x63, 0x30, 0x03 };
            resetSlip = new byte[] { 0x1B, 0x40 };

            lineFeedSlip = new byte[] { 0x0D, 0x0A };
            underlineOnSlip = new byte[] { 0x1B, 0x21, 0x80 };
            underlineOffSlip = new byte[] { 0x1B, 0x21, 0x00 };
            emphasizedOnSlip = new byte[] { 0x1B, 0x21, 0x08 };
            emphasizedOffSlip = new byte[] { 0x1B, 0x21, 0x00 };
            fontASlip = new byte[] { 0x1B, 0x4D, 0x00 };
            fontBSlip = new byte[] { 0x1B, 0x4D, 0x01 };
            fontAWidthSlip = 12;
            fontBWidthSlip = 9;
            charsPerLineSlip = 40;

            doubleWidthSlip = new byte[] { 0x1D, 0x21, 0x10 };
            doubleHeightSlip = new byte[] { 0x1D, 0x21, 0x01 };
            quadrupleSizeSlip = new byte[] { 0x1D, 0x21, 0x11 };
            normalSizeSlip = new byte[] { 0x1D, 0x21, 0x00 };

            underlineOnSlip = new byte[] { 0x1B, 0x2D, 0x01 };
            underlineOffSlip = new byte[] { 0x1B, 0x2D, 0x00 };
            emphasizedOnSlip = new byte[] { 0x1B, 0x45, 0x01 };
            emphasizedOffSlip = new byte[] { 0x1B, 0x45, 0x00 };
            reverseOnSlip = new byte[] { 0x1D, 0x42, 0x01 };
            reverseOffSlip = new byte[] { 0x1D, 0x42, 0x00 };
            printBlackSlip = new byte[] { 0x1D, 0x28, 0x4E, 0x02, 0x00, 0x30, 0x31 };
            printRedSlip = new byte[] { 0x1D, 0x28, 0x4E, 0x02, 0x00, 0x30, 0x32 };

            paperEndStatus.cmdSequence = new byte[] { 0x10, 0x04, 0x05 };
            paperEndStatus.cmdBytesAnswer = 1;
            paperEndStatus.cmdStatusIndex = 0;
            paperEndStatus.cmdStatusMask = 0x60;


            setReverseEject = new byte[] { 0x1B, 0x46, 0x01 };
            releasePaper = new byte[] { 0x1B, 0x71 };
            endPageSkipLinesSlip = 0;

            reset = new byte[] { 0x1B, 0x40 };
            lineFeed = new byte[] { 0x0D, 0x0A };
            fontA = new byte[] { 0x1B, 0x4D, 0x00 }; 
            fontB = new byte[] { 0x1B, 0x4D, 0x01 }; 
            FontAWidth = 12;
            FontBWidth = 9;
            CharsPerLine = 40; 

            doubleWidth = new byte[] { 0x1D, 0x21, 0x10 }; 
            doubleHeight = new byte[] { 0x1D, 0x21, 0x01 }; 
            quadrupleSize = new byte[] { 0x1D, 0x21, 0x11 };
            normalSize = new byte[] { 0x1D, 0x21, 0x00 };

            underlineOn = new byte[] { 0x1B, 0x2D, 0x01 }; 
            underlineOff = new byte[] { 0x1B, 0x2D, 0x00 };
            emphasizedOn = new byte[] { 0x1B, 0x45, 0x01 }; 
            emphasizedOff = new byte[] { 0x1B, 0x45, 0x00 };
            reverseOn = new byte[] { 0x1D, 0x42, 0x01 }; 
            reverseOff = new byte[] { 0x1D, 0x42, 0x00 };
            printBlack = new byte[] { 0x1D, 0x28, 0x4E, 0x02, 0x00, 0x30, 0x31 };
            printRed = new byte[] { 0x1D, 0x28, 0x4E, 0x02, 0x00, 0x30, 0x32 };
            cutReceipt = new byte[] { 0x1D, 0x56, 0x01 };
            endPageSkipLines = 5;

            // When there is no port or it is not ready, no reset is sent and construction still
            // completes.
            if (serialPort != null && serialPort.IsReady())
            {
                serialPort.Send(reset);
            }

            Owner.AddPrinter(this);
        }


        protected override void PageSetup(NameValueCollection attributes)
        {
            // A missing or invalid attribute keeps the current delay.
            int pageSleep;
            if (int.TryParse(attributes["SleepBeforeEject"], out pageSleep))
            {
                sleepBeforeEject = pageSleep;
            }
        }



        protected override void SetPosition(float pixel)
        {
            // Convert.ToInt32 rounds a float to the nearest integer, with ties going to the even
            // value: 300.4 becomes 300 and 12.5 becomes 12.
            int px = Convert.ToInt32(pixel);

            if (px < 0)
            {
                px = 0;
            }

            // The position goes out low byte first: 300 is 0x012C, so the bytes are 0x2C then
            // 0x01.
            byte[] cmdMove = { 0x1B, 0x24, (byte)(px & 0xFF), (byte)(px >> 8) };
            WriteCommand(cmdMove);
        }

        public override void EjectPage()
        {
            // sleepBeforeEject holds either the constructor value or the last valid PageSetup
            // value, whichever was set later.
            EjectPage(1000, sleepBeforeEject);
        }
    }
}
