/*
 * Configures a third printer model for the line and slip base by assigning its command sequences,
 * font widths and line lengths, then registers it with the owner. For both slip and receipt
 * output, the red and black colour commands reuse the reverse-on and reverse-off arrays, so
 * selecting a colour sends the same bytes as switching reverse printing. Horizontal positioning is
 * emulated with spaces, rounding to the nearest character step.
 */
using QUAVORIX.Core.Debug;
using QUAVORIX.GraphicsHelper;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.Devices.Printers
{
    public class SlipPrinterAxiohmA758 : LineSlipPrinterBase
    {
        

        public SlipPrinterAxiohmA758(DevManager owner, QUAVORIX.Utilities.IniValue param, string name) : base(owner, param, name)
        {
            openDrawer1 = new byte[] { 0x1B, 0x70, 0x00, 0x80, 0xFF };
            openDrawer2 = new byte[] { 0x1B, 0x70, 0x01, 0x80, 0xFF };

            drawerStatus.cmdSequence = new byte[] { 0x10, 0x04, 0x01 };
            drawerStatus.cmdBytesAnswer = 1;
            drawerStatus.cmdStatusIndex = 0;
            drawerStatus.cmdStatusMask = 0x04;


            selectSlip = new byte[] { 0x1B, 0x63, 0x30, 0x04 };
            selectBill = new byte[] { 0x1B, 0x63, 0x30, 0x02 };
            resetSlip = new byte[] { 0x1B, 0x40 };

            lineFeedSlip = new byte[] { 0x0D, 0x0A };
            underlineOnSlip = new byte[] { 0x1B, 0x21, 0x80 };
            underlineOffSlip = new byte[] { 0x1B, 0x21, 0x00 };
            emphasizedOnSlip = new byte[] { 0x1B, 0x21, 0x08 };
            emphasizedOffSlip = new byte[] { 0x1B, 0x21, 0x00 };
            fontASlip = new byte[] { 0x1B, 0x21, 0x00 };
            fontBSlip = new byte[] { 0x1B, 0x21, 0x01 };
            fontAWidthSlip = 9;
            fontBWidthSlip = 7;
            charsPerLineSlip = 66;

            doubleWidthSlip = new byte[] { 0x1B, 0x21, 0x20 };
            doubleHeightSlip = new byte[] { 0x1B, 0x21, 0x10 };
            quadrupleSizeSlip = new byte[] { 0x1B, 0x21, 0x30 };
            normalSizeSlip = new byte[] { 0x1B, 0x21, 0x00 };

            reverseOnSlip = new byte[] { 0x1D, 0x42, 0x01 };
            reverseOffSlip = new byte[] { 0x1D, 0x42, 0x00 };

            // These are the very same array instances as the reverse commands, so changing bytes
            // in one array changes both commands.
            printBlackSlip = reverseOffSlip;
            printRedSlip = reverseOnSlip;

            paperEndStatus.cmdSequence = new byte[] { 0x10, 0x04, 0x05 };
            paperEndStatus.cmdBytesAnswer = 1;
            paperEndStatus.cmdStatusIndex = 0;
            paperEndStatus.cmdStatusMask = 0x20;
            releasePaper = new byte[] { 0x0C};


            endPageSkipLinesSlip = 0;

            reset = new byte[] { 0x1B, 0x40 };
            lineFeed = new byte[] { 0x0D, 0x0A};
            underlineOn = new byte[] { 0x1B, 0x2D, 0x01 }; 
            underlineOff = new byte[] { 0x1B, 0x2D, 0x00 }; 
            emphasizedOn = new byte[] { 0x1B, 0x45, 0x01 };
            emphasizedOff = new byte[] { 0x1B, 0x45, 0x00 };
            fontA = new byte[] { 0x1B, 0x16, 0x00 };
            fontB = new byte[] { 0x1B, 0x16, 0x01};
            FontAWidth = 10;
            FontBWidth = 8;
            CharsPerLine = 44;
            doubleWidth = new byte[] { 0x1D, 0x21, 0x10 }; 
            doubleHeight = new byte[] { 0x1D, 0x21, 0x01 }; 
            quadrupleSize = new byte[] { 0x1D, 0x21, 0x11,
                                      0x1D, 0x62, 0x01 };
            normalSize = new byte[] { 0x1D, 0x21, 0x00 };
            reverseOn = new byte[] { 0x1D, 0x42, 0x01 }; 
            reverseOff = new byte[] { 0x1D, 0x42, 0x00 };
            printBlack = reverseOff;
            printRed = reverseOn;
            cutReceipt = new byte[] { 0x1D, 0x56, 0x01 };
            endPageSkipLines = 5;

            // No reset is sent during construction here, and registration is the last step.
            Owner.AddPrinter(this);
        }


        protected override void SetPosition(float pixel)
        {
            byte[] horSpace = new byte[1];
            // The 0.001 margin stops a cursor already at the target, up to float rounding, from
            // getting one more space.
            pixel -= 0.001f;

            // Spaces are sent only while the cursor is left of the target, and the loop adds the
            // full character step itself after each one.
            while (CursorPosition < pixel)
            {

                // Breaking once half a step or less remains rounds to the nearest step. With
                // FontWidth 9 and WidthFactor 2 starting from 0, a target of 40 stops after two
                // spaces at 36, while a target of 46 takes three spaces and ends at 54.
                if (CursorPosition + FontWidth * WidthFactor / 2 >= pixel)
                {
                    break;

                }
                else
                {
                    horSpace[0] = 0x20;
                    WriteCommand(horSpace);
                    CursorPosition += FontWidth * WidthFactor;
                }


            }
        }


    }
}
