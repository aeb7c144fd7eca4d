/*
 * Drives a receipt printer by sending raw command bytes. The constructor fills the inherited
 * command and status-query fields, choosing line width, end-of-page handling and status queries
 * from the device name, and a codepage command from the configured codepage. The overrides set the
 * horizontal position, measure text, and send logos, barcodes and raster images through
 * WriteCommand. Images become 1-bit data by the same luminance threshold in two places:
 * ConvertBitmapToNV builds a stream that StoreBitmaps sends after clearing the pending pages, and
 * PrintBitmap sends an image in horizontal bands. The printer can also register itself with its
 * owner as a slip printer, taking data through ISlipPrinter.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Text;
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.Printers
{
    /// <summary>
    /// Line printer that fills the inherited command fields with its own byte sequences and can
    /// also act as a slip printer.
    /// </summary>
    public class PrinterTM88 : LinePrinterBase, ISlipPrinter
    {
        /// <summary>
        /// All settings are chosen here, from the device name and from the codepage the base
        /// constructor leaves in printerCodePage; nothing is read from the printer.
        /// </summary>
        public PrinterTM88(DevManager owner, IniValue param, string name): base(owner, param, name)
        {
            reset = new byte[] {0x1b, 0x40};
            lineFeed = new byte[] { 13, 10 };
            underlineOn = new byte[] { 27, 45, 1 };
            underlineOff = new byte[] { 27, 45, 0 };
            emphasizedOn = new byte[] { 27, 69, 1 };
            emphasizedOff = new byte[] { 27, 69, 0 };
            fontA = new byte[] { 27, 77, 0 };
            fontB = new byte[] { 27, 77, 1 };
            doubleWidth = new byte[] { 29, 33, 16 };
            doubleHeight = new byte[] { 29, 33, 1 };
            quadrupleSize = new byte[] {29, 33, 17, 29, 98, 1 };
            normalSize = new byte[] {29, 33, 0};
            reverseOn = new byte[] { 29, 66, 1 };
            reverseOff = new byte[] { 29, 66, 0 };
            // Two-colour output reuses the reverse commands, so "red" text prints as reversed
            // text.
            printBlack = reverseOff;
            printRed = reverseOn;
            // Each named case sets its own line width and cut sequence, and any other name gets 42
            // characters, 5 skip lines and a cut command.
            switch (name)
            {
                case "SPP-R200":
                    CharsPerLine = 32;
                    endPageSkipLines = 1;
                    // This case has no cut command; it prints a row of dots as wide as the line
                    // plus blank lines, so the receipt can be torn by hand. With 32 characters
                    // that is 32 dots and two newlines.
                    cutReceipt = Encoding.ASCII.GetBytes(new string('.', CharsPerLine) + "\n\n");
                    break;
                case "MP-300":
                    CharsPerLine = 46;
                    endPageSkipLines = 1;
                    cutReceipt = Encoding.ASCII.GetBytes(new string('.', CharsPerLine) + "\n\n\n");
                    break;
                case "TM-P60":
                    CharsPerLine = 35;
                    endPageSkipLines = 1;
                    cutReceipt = new byte[] { 29, 86, 1 };
                    break;
                case "TM-T88BT":
                    CharsPerLine = 48;
                    endPageSkipLines = 1;
                    cutReceipt = Encoding.ASCII.GetBytes(new string('.', CharsPerLine) + "\n\n\n");
                    break;
                case "TM-T88BTI":
                    CharsPerLine = 32;
                    endPageSkipLines = 1;
                    cutReceipt = Encoding.ASCII.GetBytes(new string('.', CharsPerLine) + "\n\n\n");
                    break;
                default:
                    CharsPerLine = 42;
                    endPageSkipLines = 5;
                    cutReceipt = new byte[] { 29, 86, 1 };         
                    break;
            }
            FontAWidth = 12;
            FontBWidth = 9;
            openDrawer1 = new byte[] { 0x1b, 0x70, 0x00, 0x80, 0xFF };
            openDrawer2 = new byte[] { 0x1b, 0x70, 0x01, 0x80, 0xFF };
            // The drawer query expects a one-byte answer, and bit 0x04 of byte 0 is tested for the
            // drawer state.
            drawerStatus.cmdSequence = new byte[] { 0x10, 0x04, 0x01 };
            drawerStatus.cmdBytesAnswer = 1;
            drawerStatus.cmdStatusIndex = 0;
            drawerStatus.cmdStatusMask = 0x04; // 00000100
            // Printer status queries differ by name, and only the default branch configures the
            // paper-near-end and paper-end queries; the named cases leave those two queries as
            // they were.
            switch (name)
            {
                case "SPP-R200":
                    printerStatus.cmdSequence = new byte[] { 0x10, 0x04, 0x02 };
                    printerStatus.cmdBytesAnswer = 1;
                    printerStatus.cmdStatusIndex = 0;
                    printerStatus.cmdStatusMask = 0x24; // 00100100
                    break;
                case "TM-T88BTI":
                    // The zero-length answer and the all-ones mask mark a model that reports no
                    // status, as the existing comment says.
                    printerStatus.cmdSequence = new byte[] { 0x00 };
                    printerStatus.cmdBytesAnswer = 0;
                    printerStatus.cmdStatusIndex = 0;
                    printerStatus.cmdStatusMask = 0xFF; // no status bit
                    break;
                default:
                    printerStatus.cmdSequence = new byte[] { 0x10, 0x04, 0x01 };
                    printerStatus.cmdBytesAnswer = 1;
                    printerStatus.cmdStatusIndex = 0;
                    printerStatus.cmdStatusMask = 0x08; // 00001000
                    paperNearEndStatus.cmdSequence = new byte[] { 0x10, 0x04, 0x04 };
                    paperNearEndStatus.cmdBytesAnswer = 1;
                    paperNearEndStatus.cmdStatusIndex = 0;
                    paperNearEndStatus.cmdStatusMask = 0x0C; // 00001100
                    paperEndStatus.cmdSequence = new byte[] { 0x10, 0x04, 0x04 };
                    paperEndStatus.cmdBytesAnswer = 1;
                    paperEndStatus.cmdStatusIndex = 0;
                    paperEndStatus.cmdStatusMask = 0x60; // 01100000
                    break;
            }

            // The third byte picks the printer's character table for the configured codepage;
            // codepages not listed keep 0.
            byte[] CodepageCmd = new byte[] { 0x1b, 0x74, 0 };
            switch (printerCodePage)
            {
                case 850: CodepageCmd[2] = 2; break;
                case 860: CodepageCmd[2] = 3; break;
                case 863: CodepageCmd[2] = 4; break;
                case 865: CodepageCmd[2] = 5; break;
                case 851: CodepageCmd[2] = 11; break;
                case 853: CodepageCmd[2] = 12; break;
                case 857: CodepageCmd[2] = 13; break;
                case 737: CodepageCmd[2] = 14; break;
                case 88597: CodepageCmd[2] = 15; break;
                case 1252: CodepageCmd[2] = 16; break;
                case 866: CodepageCmd[2] = 17; break;
                case 852: CodepageCmd[2] = 18; break;
                case 855: CodepageCmd[2] = 34; break;
                case 864: CodepageCmd[2] = 37; break;
                case 1250: CodepageCmd[2] = 45; break;
                case 1251: CodepageCmd[2] = 46; break;
                case 1253: CodepageCmd[2] = 47; break;
                case 1254: CodepageCmd[2] = 47; break;
                case 1255: CodepageCmd[2] = 49; break;
                case 1257: CodepageCmd[2] = 51; break;
                case 54936: // Gb18030 
                    CodepageCmd[2] = 0; break;
            }

            // A third byte of 0, from an unlisted codepage or from 54936, leaves changeCodepage as
            // it was, so no table switch is sent.
            if (CodepageCmd[2] != 0)
                changeCodepage = CodepageCmd;

            // Registration is case-insensitive: "yes" or "Yes" also registers, and a missing key
            // reads as an empty string and does not.
            if (param.ValueOf("SlipPrinterEmulation", "").ToUpper() == "YES")            
                owner.AddSlipPrinter(this);
        }

        /// <summary>
        /// Returns false only when sending fails; an exception thrown while converting propagates,
        /// because the conversion runs before the try.
        /// </summary>
        public override bool StoreBitmaps(Bitmap[] bitmaps)
        {
            // Conversion runs before the lock, so other users of instanceLocker are not held up
            // while the pixels are read.
            MemoryStream memoryStream = ConvertBitmapToNV(bitmaps);
            lock (instanceLocker)
            {
                try
                {
                    var sw = System.Diagnostics.Stopwatch.StartNew();
                    // Any pages still waiting in pagesBuffer are discarded, so the logo stream is
                    // the only thing sent here.
                    pagesBuffer.Clear();
                    pagesBuffer.Add(memoryStream);
                    // The call runs while the lock is held and sends the pages buffer, which at
                    // this point holds only the logo stream.
                    SendBuffer(null);
                    Trace.Trc("Printer logo transmitted in {0}ms", sw.ElapsedMilliseconds);
                    return true;
                }
                catch (Exception e)
                {
                    Trace.LogException(e);
                    return false;
                }
            }
        }

        /// <summary>
        /// Convert array of bitmaps into NV bitmaps stream ready to be transmitted to the printer
        /// </summary>
        public static MemoryStream ConvertBitmapToNV(Bitmap[] bitmaps)
        {
            // The first loop brings every bitmap to a size the printer accepts and adds up the
            // data bytes; the second writes them.
            int length = 0; // bytes length required by all bitmaps
            for (int n = 0; n < bitmaps.Length; n++)
            {
                Bitmap b = bitmaps[n];
                // A bitmap is redrawn when either side is not a multiple of 8 or it is wider than
                // 512. A height above 512 that is already a multiple of 8 is kept, while a redrawn
                // one is capped at 512.
                if ((b.Width % 8) != 0 || (b.Height % 8) != 0 || b.Width > 512)
                {
                    // Rounds up to the next multiple of 8: a width of 203 becomes 208. An already
                    // aligned side keeps its size, and the result is capped at 512.
                    int nw = Math.Min(512, (b.Width + 7) / 8 * 8);
                    int nh = Math.Min(512, (b.Height + 7) / 8 * 8);
                    Bitmap nb = new Bitmap(nw, nh);
                    using (Graphics g = Graphics.FromImage(nb))
                    {
                        g.FillRectangle(Brushes.White, 0, 0, nb.Width, nb.Height);
                        // The original is drawn unscaled and centred on a white canvas. A
                        // 600-pixel-wide image gets offset (512-600)/2 = -44, so 44 columns are
                        // cut from each side.
                        g.DrawImageUnscaled(b, (nb.Width - b.Width) / 2, (nb.Height - b.Height) / 2);
                    }
                    // The caller's array is changed: the replacement bitmap takes the original's
                    // slot.
                    bitmaps[n] = nb;
                }
                // One bit per pixel: a 512 by 64 image needs 512*64/8 = 4096 bytes.
                length += (bitmaps[n].Width * bitmaps[n].Height) / 8;
            }
            // The extra 10 bytes hold the 8-byte header written next and the 2-byte trailer; each
            // bitmap adds 4 size bytes.
            MemoryStream mb = new MemoryStream(10 + bitmaps.Length * 4 + length);
            mb.WriteByte(0x1b);
            mb.WriteByte(0x40);
            mb.WriteByte(0x1b);
            mb.WriteByte(0x3d);
            mb.WriteByte(0x01);
            mb.WriteByte(0x1c);
            mb.WriteByte(0x71);
            // The count is one byte, so Convert.ToByte throws OverflowException for more than 255
            // bitmaps.
            mb.WriteByte(Convert.ToByte(bitmaps.Length));
            for (int n = 0; n < bitmaps.Length; n++)
            {
                Bitmap b = bitmaps[n];
                int width = b.Width / 8;
                int height = b.Height / 8;
                // Width and height are stored in units of 8 pixels, each as two bytes, low byte
                // first; 512 pixels gives 64, written as 64 and 0.
                mb.WriteByte((byte)(width & 0xff));
                mb.WriteByte((byte)(width >> 8));
                mb.WriteByte((byte)(height & 0xff));
                mb.WriteByte((byte)(height >> 8));
                // Data runs column by column; each byte covers 8 rows of one column, with the top
                // pixel in the most significant bit.
                for (int w = 0; w < b.Width; w++)
                {
                    for (int h = 0; h < b.Height; h += 8)
                    {
                        byte conc = 0;
                        for (int i = 0; i < 8; i++)
                        {
                            Color c = b.GetPixel(w, h + i);
                            conc <<= 1;
                            // A pixel counts as dark when its weighted luminance is below 127.
                            // Pure red gives 255*0.3 = 76.5 and prints black; pure green gives
                            // 150.45 and stays white.
                            if (c.R * 0.3 + c.G * 0.59 + c.B * 0.11 < 127)
                                conc |= 0x01;
                        }
                        mb.WriteByte(conc);
                    }
                }
            }
            // The stream ends with the same two bytes as the reset field, as it began.
            mb.WriteByte(0x1b);
            mb.WriteByte(0x40);
            return mb;
        }
        /// <summary>
        /// Evaluated on every read, calling PrinterPaperNearEnd each time.
        /// </summary>
        public override bool NearPaperEnd { get { return PrinterPaperNearEnd(); } }
        protected override void SetPosition(float pixel)
        {
            // Convert.ToInt32 rounds to the nearest integer and sends halves to the even
            // neighbour, so 2.5 becomes 2.
            int ipixel = Convert.ToInt32(pixel);
            if (ipixel < 0)
                ipixel = 0;
            byte[] cmd = new byte[4];
            cmd[0] = 0x1b;
            cmd[1] = 0x24;
            // The position is sent low byte first: 300 is sent as 44 and 1. Values above 65535
            // lose their upper bits in the byte cast.
            cmd[2] = (byte)(ipixel & 0xff);
            cmd[3] = (byte)(ipixel >> 8);
            WriteCommand(cmd);
        }

        /// <summary>
        /// Sums per-character widths scaled by the current font width and width factor, without
        /// touching the printer.
        /// </summary>
        protected override float GetCharsWidth(string chars)
        {
            float width = 0;
            for (int n = 0; n < chars.Length; n++)
            {
                char c = chars[n];
                // Characters in the CJK Unified Ideographs range count double. With FontWidth 12
                // and WidthFactor 1, "A中" measures 12 + 24 = 36.
                if (c >= 0x4E00 && c <= 0x9FFF)
                    width += FontWidth * 2 * WidthFactor;
                else
                    width += FontWidth * WidthFactor;
                
            }
            return width;
        }

        protected override void PrintLogo(NameValueCollection attributes, int logoNumber)
        {
            // Logos and barcodes start on a fresh line, so any partly filled line is ended first.
            if (CursorPosition > 0)
                LineFeed();

            // The logo number is cast to a byte, so values above 255 wrap; the attributes are not
            // read.
            WriteCommand(new byte[] { 0x1C, 0x70, (byte)logoNumber, 0 });
        }
        protected override void PrintBarcode(NameValueCollection attributes, string barcode)
        {
            if (CursorPosition > 0)
                LineFeed();
            string type = attributes["type"];
            // A barcode without a type prints nothing, though the line feed above may already have
            // been sent.
            if (type == null)
                return;
            type = type.ToLower().Trim();
            if (type == "qr")
            {
                string alignment = attributes["alignment"];
                int ali = 1;
                // The module size falls back to 6 when it is missing, unparsable or outside 3 to
                // 12.
                int dim = SafeConvert.ToInt32(attributes["dim"], 6);
                if (dim < 3 || dim > 12)
                    dim = 6;
                if (alignment != null)
                {
                    switch (alignment.ToLower())
                    {
                        case "left":
                            ali = 0;
                            break;
                        case "right":
                            ali = 2;
                            break;
                        case "center":
                        default:
                            ali = 1;
                            break;
                    }
                }
                // Alignment uses 0, 1 and 2 for left, centre and right, and any other text, or
                // none, gives centre.
                byte[] cmd = new byte[] { 27, 97, Convert.ToByte(ali) };
                WriteCommand(cmd);
                cmd = new byte[] { 29, 40, 107, 4, 0, 49, 65, 5, 0 };
                WriteCommand(cmd);
                cmd = new byte[] { 29, 40, 107, 3, 0, 49, 82, 48 };
                WriteCommand(cmd);
                // The stored length follows the same rule as in the PDF417 branch: a 20-character
                // code gives 23 and 0, a 300-character code gives 47 and 1.
                string seq = String.Format("29,40,107,{0},{1},49,80,48", (barcode.Length + 3) % 256, (barcode.Length + 3) / 256);
                byte[] bytecmd = ConvertSequence(seq);
                WriteCommand(bytecmd);
                byte[] ba = GetBytes(barcode);
                WriteCommand(ba);
                // The size command carrying dim comes after the data is stored and before the
                // print command that follows.
                cmd = new byte[] { 29, 40, 107, 3, 0, 49, 67, Convert.ToByte(dim) };
                WriteCommand(cmd);
                cmd = new byte[] { 29, 40, 107, 3, 0, 49, 81, 48 };
                WriteCommand(cmd);
                // The last two commands restore left justification and a module size of 6, so a
                // later code is not affected by this one's dim.
                cmd = new byte[] { 27, 97, 0 };
                WriteCommand(cmd);
                cmd = new byte[] { 29, 40, 107, 3, 0, 49, 67, 6 };
                WriteCommand(cmd);
            }
            else if (type == "pdf417")
            {
                // byte.TryParse sets its output to 0 on failure, so each default is assigned again
                // after a failed parse, such as for "300" or "abc".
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

                int bcLen = barcode.Length;
                // The length counts characters, not encoded bytes. The stored length adds three
                // fixed bytes and is sent low byte first.
                byte p1 = (byte)((bcLen + 3) % 256);
                byte p2 = (byte)((bcLen + 3) / 256);

                // Select Center justification
                byte[] cmd = new byte[] { 27, 97, 1 };
                WriteCommand(cmd);
                // Store command and data go out in one write, and the column, row, module and
                // error settings follow before the final print command.
                List<byte> cmds = new List<byte>(new byte[] { 29, 40, 107, p1, p2, 48, 80, 48 });
                cmds.AddRange(GetBytes(barcode));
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
                cmd = new byte[] { 29, 40, 107, 3, 0, 48, 81, 48 };
                WriteCommand(cmd);
            }
            else
            {
                // These defaults apply to all linear types; unlike the PDF417 branch,
                // Convert.ToByte throws on a non-numeric or out-of-range value.
                byte height = 100;
                byte hri = 50;
                byte hrifont = 2;
                byte width = 2;
                // An attribute given as an empty string keeps the default as well, because
                // IsNullOrEmpty covers both cases.
                if (!string.IsNullOrEmpty(attributes["height"]))
                    height = Convert.ToByte(attributes["height"]);
                if (!string.IsNullOrEmpty(attributes["hri"]))
                    hri = Convert.ToByte(attributes["hri"]);
                if (!string.IsNullOrEmpty(attributes["hrifont"]))
                    hrifont = Convert.ToByte(attributes["hrifont"]);
                if (!string.IsNullOrEmpty(attributes["width"]))
                    width = Convert.ToByte(attributes["width"]);

                // Select Center justification
                byte[] cmd = new byte[] { 27, 97, 1 };
                WriteCommand(cmd);
            // Select Height
            cmd = new byte[] { 29, 104, height };
            WriteCommand(cmd);
            // Select Position of HRI characters : HRI printed below barcode
            cmd = new byte[] { 29, 72, hri };
            WriteCommand(cmd);
            // Select Font for HRI Character : Font B
            cmd = new byte[] { 29, 102, hrifont };
            WriteCommand(cmd);
            // Select Width : width x on the barcode
            cmd = new byte[] { 29, 119, width };
            WriteCommand(cmd);
                // Type was already lowered and trimmed, so the upper-case comparisons match any
                // casing. The height, HRI and width settings are sent before this test, so an
                // unknown type still sends them but prints no barcode.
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
                else if (type.ToUpper() == "ITF")
                {
                    // Print Barcode ITF 
                    cmd = new byte[] { 29, 107, 5 };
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
                // Select Left justification
                cmd = new byte[] { 27, 97, 0 };
                WriteCommand(cmd);
            }
        }

        /// <summary>
        /// Sends the image in horizontal bands of at most about 12 KB each, every band as its own
        /// command plus data, followed by a trailing command.
        /// </summary>
        protected override void PrintBitmap(Bitmap bitmap, NameValueCollection attributes)
        {
            Trace.Trc("Parsing the bitmap image received");
            int wdim;
            // Width is rounded up to a multiple of 8 and capped at 512; columns past 512 are not
            // sent.
            if (bitmap.Width % 8 == 0)
                wdim = Math.Min(512, bitmap.Width);
            else
                wdim = Math.Min(512, bitmap.Width + 8 - bitmap.Width % 8);
            int hdim;
            // Height is rounded up but not capped; the extra rows are filled with white below.
            if (bitmap.Height % 8 == 0)
                hdim = bitmap.Height;
            else
                hdim = bitmap.Height + 8 - bitmap.Height % 8;

            int mh = 0;
            int count = 0;

            // Band height in pixels, a multiple of 8 chosen so a band holds about 12288 bytes. For
            // a width of 512 it is 12288/512*8 = 192 rows, and for 384 it is 256 rows.
            int maxImgHeight = (4096 * 3) / wdim * 8;
            do
            {
                MemoryStream mb = new MemoryStream(wdim * maxImgHeight / 8 + 10);
                // Writing the uncompressed graphigs data
                mb.Position = 0;
                for (int w = 0; w < wdim; w++)
                {
                    // Each pass covers the rows of band count, using the same column-major,
                    // 8-rows-per-byte layout as ConvertBitmapToNV.
                    for (int h = (count * maxImgHeight); h < (count + 1) * maxImgHeight; h += 8)
                    {
                        mh = h;
                        // mh remembers the last row tried; reaching the padded height ends the
                        // band early, and the loop condition below uses mh.
                        if (mh >= hdim)
                            break;
                        byte conc = 0;
                        for (int i = 0; i < 8; i++)
                        {
                            Color pixel;
                            // Pixels outside the source image, from the rounding up, count as
                            // white.
                            if (w < bitmap.Width && (h + i) < bitmap.Height)
                                pixel = bitmap.GetPixel(w, h + i);
                            else
                                pixel = Color.White;
                            conc <<= 1;
                            if (pixel.R * 0.3 + pixel.G * 0.59 + pixel.B * 0.11 < 127)
                                conc |= 0x01;
                        }
                        mb.WriteByte(conc);
                    }
                }
                //Printing the bitmap
                byte xValue = (byte)(wdim / 8);
                // The band length divided by the width in bytes gives its height in rows, and
                // dividing by 8 gives 8-row units: a full 512-wide, 192-row band has 12288 bytes,
                // so 12288/64/8 = 24.
                byte yValue = (byte)(mb.Length / xValue / 8);
                // print raster bit image
                byte[] cmd = new byte[] { 29, 42, xValue, yValue };
                WriteCommand(cmd);
                WriteCommand(mb.ToArray());
                // print raster bit image
                cmd = new byte[] { 29, 47, 0 };
                WriteCommand(cmd);
                count++;
            }
            while (mh + 8 < hdim);
            Trace.Trc("Bitmap sent to the printer");
        }
        /// <summary>
        /// Reachable only through an ISlipPrinter reference, since it is an explicit interface
        /// implementation.
        /// </summary>
        bool ISlipPrinter.Print(SlipPrinterPrinterData data)
        {
            Decode(data.Data);
            SendBuffer(true);
            // The result is the Enabled state after sending, not a check that this particular data
            // was printed.
            return Enabled;
        }
    }
}
