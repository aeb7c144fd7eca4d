/*
 * Fills the inherited command byte tables and font metrics for one printer family, choosing by
 * device name. A name ending in "798" gets 13- and 10-pixel fonts, 44 characters per line and one
 * GS ENQ query for both drawer and printer status, each with its own bit mask. Other names get 10-
 * and 8-pixel fonts, 42 characters and only a drawer status query. Red and black printing reuse
 * the reverse-mode commands, and the configured code page is mapped to a selector byte.
 */
namespace QUAVORIX.FrontEnd.Devices.Printers
{
    using System;
    using QUAVORIX.Utilities;

    public class AxiohmA79X : LinePrinterBase
    {
		public AxiohmA79X(DevManager owner, IniValue param, string name) : base(owner, param, name)
		{
			// printer commands
			reset = new byte[]{0x1b, 0x40};					// ESC + @
			lineFeed = new byte[]{0x0d, 0x0a};				// \r\n
			underlineOn = new byte[]{0x1b, 0x2d, 1};		// ESC + -
			underlineOff = new byte[]{0x1b, 0x2d, 0};		// ESC + -
			emphasizedOn = new byte[]{0x1b, 0x45, 1};		// ESC + E
			emphasizedOff = new byte[]{0x1b, 0x45, 0};		// ESC + E

			fontA = new byte[]{0x1b, 0x16, 0};				// ESC + SYN
			fontB = new byte[]{0x1b, 0x16, 1};				// ESC + SYN

			if (name.EndsWith("798"))
			{
				FontAWidth = 13;
				FontBWidth = 10;
				CharsPerLine = 44;
			}
			else
			{
				FontAWidth = 10;
				FontBWidth = 8;
				CharsPerLine = 42;
			}

			doubleWidth = new byte[]{0x1d, 0x21, 16};		// GS + !
			doubleHeight = new byte[]{0x1d, 0x21, 1};
			quadrupleSize = new byte[]{0x1d, 0x21, 16+1};
			normalSize = new byte[]{0x1d, 0x21, 0};

			reverseOn = new byte[]{0x1d, 0x42, 1};			// GS + B
			reverseOff = new byte[]{0x1d, 0x42, 0};			// GS + B

			// used in billprinter to change the text color
			printBlack = reverseOff;
			printRed = reverseOn;

			cutReceipt = new byte[]{0x1d, 0x56, 1};				// GS + V
			openDrawer1 = new byte[]{0x1b,0x70,0,0x80,0xff};
			openDrawer2 = new byte[]{0x1b,0x70,1,0x80,0xff};

			if (name.EndsWith("798"))
			{
				drawerStatus.cmdSequence = new byte[]{0x1d, 0x05};		// GS + ENQ, Printer Status
				drawerStatus.cmdBytesAnswer = 1;
				drawerStatus.cmdStatusIndex = 0;
				drawerStatus.cmdStatusMask = 0x10;

				printerStatus.cmdSequence = new byte[]{0x1d, 0x05};		// GS + ENQ
				printerStatus.cmdBytesAnswer = 1;
				printerStatus.cmdStatusIndex = 0;
				printerStatus.cmdStatusMask = 0x40;
			}
			else
			{
				drawerStatus.cmdSequence = new byte[]{0x10, 4, 1};	// DLE + EOT + n(1)
				drawerStatus.cmdBytesAnswer = 1;
				drawerStatus.cmdStatusIndex = 0;
				drawerStatus.cmdStatusMask = 0x04;
			}
			endPageSkipLines=5;

			byte[] cmd = ( new byte[]{0x1b,0x74, 0});			// PC 437 [USA, Standard Europe]
			// Only 850, 852 and 1252 are mapped; any other code page keeps selector 0, so no
			// change command is stored.
			switch (printerCodePage)
			{
				case 850: cmd[2] = 1; break;
				case 852: cmd[2] = 2; break;
				case 1252: cmd[2] = 8; break;
			}
			if (cmd[2] != 0) changeCodepage = cmd;
		}

		protected override void SetPosition(float pixel)
		{
			// Sends an absolute position as a 16-bit little-endian pixel count after ESC $, with
			// negative values clamped to 0; 300 pixels gives 0x2C, 0x01.
			int xps = Convert.ToInt32(pixel);
			if (xps < 0) xps = 0;
			byte[] cmd = new byte[4];
			cmd[0] = 0x1b;
			cmd[1] = 0x24;
			cmd[2] = Convert.ToByte(xps & 0xff);
			cmd[3] = (byte)(xps>>8);
			WriteCommand(cmd);
		}
	}
}
