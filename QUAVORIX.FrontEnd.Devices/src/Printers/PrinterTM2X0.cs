/*
 * Drives a line printer by filling the base class's command fields in the constructor and
 * overriding its style, barcode and slip print hooks. Each text style call edits bits in the third
 * byte of printModeCmd and sends the whole three-byte command again, so styles build up across
 * calls until a later call clears their bits. The model name chooses between two cut and status
 * setups, and one model gets no reverse commands. Barcodes are written as command sequences around
 * the data: each branch centers first and returns to left justification at the end. When slip
 * emulation is configured, the constructor registers the instance with its owner, and slip data is
 * decoded and sent through the base buffer.
 */
using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities;
using System.Windows.Forms;

namespace QUAVORIX.FrontEnd.Devices.Printers
{
    /// <summary>
    /// Line printer driver that builds its text style changes by editing one shared print mode
    /// byte, so each style call changes only its own bits.
    /// </summary>
    public class PrinterTM2x0 : LinePrinterBase, ISlipPrinter
    {
        /// <summary>
        /// Style state for this instance. The array reference never changes, but its third byte is
        /// edited in place by every style method. It starts at 1, so bit 0 (font B) is set until
        /// FontA clears it.
        /// </summary>
        private readonly Byte[] printModeCmd;
        public PrinterTM2x0(DevManager owner, IniValue param, string deviceName): base(owner, param, deviceName)
        {
            reset = new Byte[] { 0x1b, 0x40 };
            lineFeed = new Byte[] { 13, 10 };
            // Mode byte bit 0 selects font, bit 3 emphasis, bits 4 and 5 size, and bit 7
            // underline. Every style command sends the whole byte again.
            printModeCmd = new Byte[] { 0x1b, 0x21, 1 };
            FontAWidth = 7;
            FontBWidth = 9;
            CharsPerLine = 40;
            printBlack = new Byte[] { 0x1b, 0x72, 00 };
            printRed = new Byte[] { 0x1b, 0x72, 0x01 };
            // Reverse output reuses the red and black colour arrays themselves, not copies, so
            // reverse on sends the red command.
            reverseOn = printRed;
            reverseOff = printBlack;
            // Reverse printing is turned off for this model.
            if (deviceName == "TM-U220")
            {
                reverseOn = null;
                reverseOff = null;
            }
            openDrawer1 = new Byte[] { 0x1b, 0x70, 0x00, 0x80, 0xFF };
            openDrawer2 = new Byte[] { 0x1b, 0x70, 0x01, 0x80, 0xFF };
            // This model uses its own cut command and drawer query, and sets no printer or paper
            // status queries.
            if (deviceName == "TM-U300")
            {
                cutReceipt = new Byte[] { 27, 105 };
                drawerStatus.cmdSequence = new Byte[] { 0x11, 0x75, 0x00 };
                drawerStatus.cmdBytesAnswer = 1;
                drawerStatus.cmdStatusIndex = 0;
                drawerStatus.cmdStatusMask = 0x01; // 00000001
            }
            else
            {
                cutReceipt = new Byte[] { 0x1d, 0x56, 1 };

                // Drawer and printer status send the same query and read different bits. For an
                // answer byte of 0x0C, both the drawer mask 0x04 (bit 2) and the printer mask 0x08
                // (bit 3) match.
                drawerStatus.cmdSequence = new Byte[] { 0x10, 0x04, 0x01 };
                drawerStatus.cmdBytesAnswer = 1;
                drawerStatus.cmdStatusIndex = 0;
                drawerStatus.cmdStatusMask = 0x04; // 00000100

                printerStatus.cmdSequence = new Byte[] { 0x10, 0x04, 0x01 };
                printerStatus.cmdBytesAnswer = 1;
                printerStatus.cmdStatusIndex = 0;
                printerStatus.cmdStatusMask = 0x08; // 00001000

                // Near end and paper end share one query. Mask 0x0C tests bits 2 and 3, and 0x60
                // tests bits 5 and 6.
                paperNearEndStatus.cmdSequence = new Byte[] { 0x10, 0x04, 0x04 };
                paperNearEndStatus.cmdBytesAnswer = 1;
                paperNearEndStatus.cmdStatusIndex = 0;
                paperNearEndStatus.cmdStatusMask = 0x0C; // 00001100

                paperEndStatus.cmdSequence = new Byte[] { 0x10, 0x04, 0x04 };
                paperEndStatus.cmdBytesAnswer = 1;
                paperEndStatus.cmdStatusIndex = 0;
                paperEndStatus.cmdStatusMask = 0x60; // 01100000
            }
            endPageSkipLines = 5;

            // Registration comes last, after every command field is set. A missing key defaults to
            // "", so the printer is not registered. "yes" matches in any letter case.
            if (param.ValueOf("SlipPrinterEmulation", "").ToUpper() == "YES")            
                owner.AddSlipPrinter(this);
        }

        protected override void EmphasizedOn()
        {
            // Sets only bit 3. With the starting byte 1 this gives 9, and font and size are kept.
            printModeCmd[2] |= 8;
            WriteCommand(printModeCmd);
        }

        protected override void EmphasizedOff()
        {
            // 0xF7 clears bit 3 alone, so 9 goes back to 1.
            printModeCmd[2] &= 0xF7;
            WriteCommand(printModeCmd);
        }

        protected override void UnderlineOn()
        {
            // Bit 7 turns underline on. UnderlineOff clears it with 0x7F and leaves the other bits
            // as they were.
            printModeCmd[2] |= 0x80;
            WriteCommand(printModeCmd);
        }

        protected override void UnderlineOff()
        {
            printModeCmd[2] &= 0x7F;
            WriteCommand(printModeCmd);
        }

        protected override void FontA()
        {
            // Clearing bit 0 selects font A and setting it selects font B.
            printModeCmd[2] &= 0xFE;
            WriteCommand(printModeCmd);
        }

        protected override void FontB()
        {
            // Sets bit 0 without touching emphasis, size or underline.
            printModeCmd[2] |= 1;
            WriteCommand(printModeCmd);
        }

        protected override void DoubleWidth()
        {
            // Bit 5 is double width.
            printModeCmd[2] |= 0x20;
            // Double width clears the double height bit, so the two never combine; QuadrupleSize
            // sets both.
            printModeCmd[2] &= 0xEF;
            WriteCommand(printModeCmd);
        }

        protected override void DoubleHeight()
        {
            // Sets bit 4 and clears bit 5, so double height replaces double width. For example,
            // 0x21 becomes 0x11.
            printModeCmd[2] |= 0x10;
            printModeCmd[2] &= 0xDF;
            WriteCommand(printModeCmd);
        }

        protected override void QuadrupleSize()
        {
            // Sets bits 4 and 5 together, which is the size that DoubleWidth and DoubleHeight
            // never produce.
            printModeCmd[2] |= 0x30;
            WriteCommand(printModeCmd);
        }

        protected override void NormalSize()
        {
            // 0xCF clears both size bits and keeps font, emphasis and underline. For example, 0xB9
            // becomes 0x89.
            printModeCmd[2] &= 0xCF;
            WriteCommand(printModeCmd);
        }

        protected override void PrintBarcode(NameValueCollection attributes, string barcode)
        {
            // A partly filled line is ended first, so the barcode starts at the left edge. This
            // happens even when type is missing and nothing else is printed.
            if (CursorPosition > 0)
                LineFeed();
            string type = attributes["type"];
            if (type == null)
                return;
            // Type is lowercased and trimmed here. The linear branch below compares it in upper
            // case, so the match ignores letter case.
            type = type.ToLower().Trim();
            if (type == "qr")
            {
                byte[] cmd = new byte[] { 27, 97, 1 };
                WriteCommand(cmd);
                cmd = new Byte[] { 29, 40, 107, 4, 0, 49, 65, 5, 0 };
                WriteCommand(cmd);
                cmd = new Byte[] { 29, 40, 107, 3, 0, 49, 82, 48 };
                WriteCommand(cmd);
                // The length bytes count characters, not encoded bytes, plus three, low byte
                // first. A 20-character code gives 23 and 0.
                string seq = String.Format("29,40,107,{0},{1},49,80,48", (barcode.Length + 3) % 256, (barcode.Length + 3) / 256);
                byte[] bytecmd = ConvertSequence(seq);
                WriteCommand(bytecmd);
                byte[] ba = GetBytes(barcode);
                WriteCommand(ba);
                // Module size 3 is set and then overwritten by 6, so 6 is the size that prints.
                cmd = new byte[] { 29, 40, 107, 3, 0, 49, 67, 3 };
                WriteCommand(cmd);
                cmd = new byte[] { 29, 40, 107, 3, 0, 49, 67, 6 };
                WriteCommand(cmd);
                cmd = new byte[] { 29, 40, 107, 3, 0, 49, 81, 48 };
                WriteCommand(cmd);
                cmd = new byte[] { 27, 97, 0 };
                WriteCommand(cmd);
            }
            else if (type == "pdf417")
            {
                // byte.TryParse sets its result to 0 on failure, so each default is assigned
                // again. Text that is not a number, or is above 255, keeps the default.
                byte cols = 15;
                if (attributes["cols"] != null && !string.IsNullOrEmpty(attributes["cols"]))
                    if (!byte.TryParse(attributes["cols"], out cols))
                        cols = 15;
                byte rows = 50;
                if (attributes["rows"] != null && !string.IsNullOrEmpty(attributes["rows"]))
                    if (!byte.TryParse(attributes["rows"], out rows))
                        rows = 50;
                byte vectorDim = 1;
                if (attributes["heightHorizontalModule"] != null && !string.IsNullOrEmpty(attributes["heightHorizontalModule"]))
                    if (!byte.TryParse(attributes["heightHorizontalModule"], out vectorDim))
                        vectorDim = 1;
                byte barcodeDim = 2;
                if (attributes["heightVerticalModule"] != null && !string.IsNullOrEmpty(attributes["heightVerticalModule"]))
                    if (!byte.TryParse(attributes["heightVerticalModule"], out barcodeDim))
                        barcodeDim = 2;
                byte error = 48;
                if (attributes["error"] != null && !string.IsNullOrEmpty(attributes["error"]))
                    if (!byte.TryParse(attributes["error"], out error))
                        error = 48;
                byte barcodeType = 0; // normal
                if (attributes["barcodeType"] != null && !string.IsNullOrEmpty(attributes["barcodeType"]))
                    if (!byte.TryParse(attributes["barcodeType"], out barcodeType))
                        barcodeType = 0;



                // Select Center justification
                byte[] cmd = new byte[] { 27, 97, 1 };
                WriteCommand(cmd);
                int bcLen = barcode.Length + 3;
                byte p1 = (byte)(bcLen % 256);
                byte p2 = (byte)(bcLen / 256);
                // The length bytes count the data plus the three function bytes.
                List<byte> cmds = new List<byte>(new byte[] { 29, 40, 107, p1, p2, 48, 80, 48 });
                cmds.AddRange(GetBytes(barcode));
                // The store header and the data go out in one write, so the length bytes come
                // right before the data they count.
                WriteCommand(cmds.ToArray());
                cmd = new byte[] { 29, 40, 107, 3, 0, 48, 65, cols };
                WriteCommand(cmd);
                cmd = new byte[] { 29, 40, 107, 3, 0, 48, 66, rows };
                WriteCommand(cmd);
                cmd = new byte[] { 29, 40, 107, 3, 0, 48, 67, vectorDim };
                WriteCommand(cmd);
                cmd = new byte[] { 29, 40, 107, 3, 0, 48, 68, barcodeDim };
                WriteCommand(cmd);
                cmd = new byte[] { 29, 40, 107, 4, 0, 48, 69, 48, error };
                WriteCommand(cmd);
                cmd = new byte[] { 29, 40, 107, 3, 0, 48, 70, barcodeType };
                WriteCommand(cmd);
                // The print function comes after all the size and error settings, so those
                // settings apply to this symbol.
                cmd = new byte[] { 29, 40, 107, 3, 0, 48, 81, 48 };
                WriteCommand(cmd);
                cmd = new byte[] { 27, 97, 0 };
                WriteCommand(cmd);
            }
            else
            {
                // Linear barcodes here use a fixed height, HRI position, HRI font and width.
                byte[] cmd = new byte[] { 27, 97, 1 };
                WriteCommand(cmd);
                // set height
                cmd = new byte[] { 29, 104, 100 };
                WriteCommand(cmd);
                cmd = new byte[] { 29, 72, 50 };
                WriteCommand(cmd);
                cmd = new byte[] { 29, 102, 2 };
                WriteCommand(cmd);
                cmd = new byte[] { 29, 119, 2 };
                WriteCommand(cmd);
                if (type.ToUpper() == "EAN13")
                {

                    // Print Barcode EAN13 
                    cmd = new byte[] { 29, 107, 2 };
                    WriteCommand(cmd);
                    byte[] ba = GetBytes(barcode);
                    WriteCommand(ba);
                    // Null character
                    cmd = new byte[] { 0 };
                    WriteCommand(cmd);
                }
                else if (type.ToUpper() == "CODE39")
                {
                    // Print Barcode CODE39 
                    cmd = new byte[] { 29, 107, 4 };
                    WriteCommand(cmd);
                    byte[] ba = GetBytes(barcode);
                    WriteCommand(ba);
                    // Null character
                    cmd = new byte[] { 0 };
                    WriteCommand(cmd);
                }
                else if (type.ToUpper() == "CODE128")
                {
                    // Print Barcode CODE128B 
                    cmd = new byte[] { 29, 107, 73, (byte)(barcode.Length + 2), 123, 66 };
                    WriteCommand(cmd);
                    byte[] ba = GetBytes(barcode);
                    WriteCommand(ba);
                }
                else if (type.ToUpper() == "EAN12") //A
                {
                    // Print Barcode UPC-A 
                    cmd = new byte[] { 29, 107, 0 };
                    WriteCommand(cmd);
                    byte[] ba = GetBytes(barcode);
                    WriteCommand(ba);
                    // Null character 
                    cmd = new byte[] { 0 };
                    WriteCommand(cmd);
                }
                // Goes back to left justification for the text that follows.
                cmd = new byte[] { 27, 97, 0 };
                // Every linear type, listed or not, ends by going back to left justification.
                WriteCommand(cmd);
            }
        }
        /// <summary>
        /// Slip data goes through the same decode and buffer path as a normal print, and is sent at
        /// once. The result is the Enabled state read after sending.
        /// </summary>
        bool ISlipPrinter.Print(SlipPrinterPrinterData data)
        {
            Decode(data.Data);
            SendBuffer(true);
            return Enabled;
        }
    }
}
