/*
 * Supplies IBM byte sequences and a raster LineFeed for a 576-pixel line. Rows are packed 8
 * horizontal pixels per byte, trimmed to the rightmost inked byte column over the whole line, and
 * sent as one image; a blank line sends a plain line feed instead.
 */
using System;

using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.Printers
{
    public class BitmapPrinterIBM : BitmapPrinterBase
    {
        public BitmapPrinterIBM(DevManager owner, IniValue param, string name)
            : base(owner, param, name)
        {
            reset = new byte[] { 0x1b, (byte)'@' };
            lineFeed = new byte[] { 0x0a };
            cutReceipt = new byte[] { 0x1b, (byte)'i' };
            openDrawer1 = new byte[] { 0x1b, (byte)'p', 0, 0x80, 0xff }; //IBM and Epson
            openDrawer2 = new byte[] { 0x1b, (byte)'p', 1, 0x80, 0xff }; //IBM and Epson
            drawerStatus = new byte[] { 0x1b, (byte)'v' };
            drawerStatusBytes = 8;
            drawerStatusIndex = 7;
            drawerStatusMask = 8;
            endPageSkipLines = 7;

            lineWidth = 576;
            lineHeight = 24;
        }

        protected override void LineFeed()
        {
            int bufferIdx = 0;
            int lastNonZero = 0;
            int lines = lineWidth / 8;  //Space needed for a line: 72 for 576 60 for 480

            // Covers rows 24 to 47 normally, and all 48 rows after double-height text.
            for (int y = doubleHeightUsed ? 0 : bmp.Height / 2; y < bmp.Height; y++)
            {
                for (int x = 0; x < lines; x++)
                {
                    byte octet = 0;

                    for (int n = 0; n < 8; n++)
                    {
                        octet <<= 1;

                        if (bmp.GetPixel((x * 8) + n, y).R != 255)
                        {
                            octet |= 0x01;
                            // Max keeps the widest row's extent, since rows are scanned top to
                            // bottom.
                            lastNonZero = Math.Max(lastNonZero, x + 1);
                        }
                    }
                    lineBuffer[bufferIdx++] = octet;
                }
            }

            if (lastNonZero > 0)
            {
                // Repacks rows in place from a stride of 72 bytes to lastNonZero bytes. Row 0 is
                // already in place and each target index is at or before its source, so forward
                // copying never overwrites a byte still to be read. Example: 24 rows with
                // lastNonZero 30 shrink from 1728 to 720 bytes.
                if (lastNonZero < lines)
                {
                    int lastIndex = bufferIdx / lines;

                    for (int n = 1; n < lastIndex; n++)
                    {
                        for (int n2 = 0; n2 < lastNonZero; n2++)
                        {
                            lineBuffer[(n * lastNonZero) + n2] = lineBuffer[(n * lines) + n2];
                        }
                    }

                    bufferIdx = lastIndex * lastNonZero;
                }

                // The header carries the bytes per row and the row count divided by 8: 3 for the
                // 24 lower rows, 6 for all 48.
                WriteCommand([0x1b, 0x2a, 0, (byte)lastNonZero, (byte)(doubleHeightUsed ? bmp.Height / 8 : bmp.Height / 16)]);
                WriteCommand(lineBuffer, bufferIdx);
                WriteCommand([0x1b, 0x2a, 0, 1, 1, 0, 0, 0, 0, 0, 0, 0, 0]);
            }
            else
            {
                WriteCommand(lineFeed);
            }

            // The bitmap is cleared only after it has been read.
            InitLine();
        }
    }
}
