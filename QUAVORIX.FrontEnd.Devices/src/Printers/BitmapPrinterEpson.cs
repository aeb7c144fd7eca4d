/*
 * Supplies the byte sequences and raster output for an Epson printer. When the name ends in "88",
 * the line is 512 by 48 pixels and LineFeed sends the bitmap as image data in 24-pixel-high bands.
 * For other names, LineFeed only clears the bitmap and sends lineFeed.
 */
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.Printers
{
    public class BitmapPrinterEpson : BitmapPrinterBase
    {
        private readonly int model;

        public BitmapPrinterEpson(DevManager owner, IniValue param, string name)
            : base(owner, param, name)
        {
            // Substring throws for a name shorter than two characters.
            if (name.Substring(name.Length - 2) == "88")
            {
                model = 88;
            }

            reset = new byte[] { 0x1b, (byte)'@' };
            lineFeed = new byte[] { 0x0d, 0x0a };
            cutReceipt = new byte[] { 0x1d, (byte)'V', 1 };
            openDrawer1 = new byte[] { 0x1b, (byte)'p', 0, 0x80, 0xff }; //IBM and Epson
            openDrawer2 = new byte[] { 0x1b, (byte)'p', 1, 0x80, 0xff }; //IBM and Epson
            drawerStatus = new byte[] { 0x10, 0x04, 1 };
            drawerStatusBytes = 1;
            drawerStatusIndex = 0;
            drawerStatusMask = 4;
            endPageSkipLines = 5;

            if (model == 88)
            {
                lineWidth = 512;
                lineHeight = 24;
            }
        }

        protected override void LineFeed()
        {
            if (model == 88)
            {
                // Bands start at row 24 (bmp.Height / 2) and step by 24: only the lower band
                // normally, and both bands when double-height text was drawn.
                for (int line = doubleHeightUsed ? 0 : bmp.Height / 2; line < bmp.Height; line += bmp.Height / 2)
                {
                    int bufferIndex = 0;
                    int lastNonZero = 0;

                    for (int x = 0; x < bmp.Width; x++)
                    {
                        // Each column packs 24 vertical pixels into three bytes, top pixel in the
                        // high bit; any non-white pixel counts as ink.
                        for (int n3 = 0; n3 < 3; n3++)
                        {
                            byte octet = 0;

                            for (int bit = 0; bit < 8; bit++)
                            {
                                octet <<= 1;

                                if (bmp.GetPixel(x, line + (n3 * 8) + bit).R != 255)
                                {
                                    octet |= 0x01;
                                    lastNonZero = x + 1;
                                }
                            }

                            lineBuffer[bufferIndex++] = octet;
                        }
                    }

                    // lastNonZero is the rightmost inked column plus one, so trailing blank
                    // columns are not sent: ink up to x = 99 gives header bytes 100 and 0, low
                    // byte first, and 300 data bytes. A blank band sends no image.
                    if (lastNonZero > 0)
                    {
                        WriteCommand([0x1b, 0x2a, 33, (byte)(lastNonZero & 0xff), (byte)(lastNonZero >> 8)]);
                        WriteCommand(lineBuffer, lastNonZero * 3);
                    }

                    // An extra command follows only the top band.
                    if (line == 0)
                    {
                        WriteCommand([0x1b, 0x4a, 48]);
                    }
                }
            }

            // Clearing happens after output, for every model.
            InitLine();
            WriteCommand(lineFeed);
        }
    }
}
