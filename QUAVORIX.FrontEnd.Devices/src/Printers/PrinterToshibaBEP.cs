/*
 * Fills the inherited command tables for a printer whose two fonts are both 12 pixels wide. The
 * line length comes from the CharsPerLine ini value, default 32, which gives 384 pixels per line.
 * Cutting is replaced by a printed row of dots and four newlines. The code page selector is always
 * sent, with 0 for any code page other than 850, 860, 863 and 865.
 */
namespace QUAVORIX.FrontEnd.Devices.Printers
{
	using System;
	using System.Text;
	using Utilities;

	public class PrinterToshibaBEP : LinePrinterBase
	{
		public PrinterToshibaBEP(DevManager owner, IniValue param, string name) : base(owner, param, name)
		{
			// printer commands
			reset = new byte[]{0x1b, 0x40};					// ESC + @
			lineFeed = new byte[]{0x0d, 0x0a};				// \r\n
			underlineOn = new byte[]{0x1b, 0x2d, 1};		// ESC + -
			underlineOff = new byte[]{0x1b, 0x2d, 0};		// ESC + -
			emphasizedOn = new byte[]{0x1b, 0x45, 1};		// ESC + E
			emphasizedOff = new byte[]{0x1b, 0x45, 0};		// ESC + E

			doubleWidth = new byte[]{0x1d, 0x21, 16};		// GS + !
			doubleHeight = new byte[]{0x1d, 0x21, 1};
			quadrupleSize = new byte[]{0x1d, 0x21, 16+1};
			normalSize = new byte[]{0x1d, 0x21, 0};

			reverseOn = new byte[]{0x1d, 0x42, 1};			// GS + B
			reverseOff = new byte[]{0x1d, 0x42, 0};			// GS + B

			// used in billprinter to change the text color
			printBlack = reverseOff;
			printRed = reverseOn;

			// font parameters
			FontAWidth = 12;
			FontBWidth = 12;
			CharsPerLine = Convert.ToInt32(param.ValueOf("CharsPerLine", "32"));

			endPageSkipLines=0;
			// Built from CharsPerLine as set above, so the row of dots spans the full line.
			cutReceipt = Encoding.ASCII.GetBytes(new string('.', CharsPerLine)+"\n\n\n\n");

			printerStatus.cmdSequence	   = new byte[]{0x1b,0x76};		// ESC v
			printerStatus.cmdBytesAnswer = 5;
			printerStatus.cmdStatusIndex = 3;
			printerStatus.cmdStatusMask  = 0xff;

			byte cmdCp;
			switch (printerCodePage)
			{
				case 850: cmdCp = 2; break;
				case 860: cmdCp = 3; break;
				case 863: cmdCp = 4; break;
				case 865: cmdCp = 5; break;
				default:  cmdCp = 0; break;
			}
			changeCodepage = new byte[] {0x1b, 0x7e, cmdCp};
		}

		protected override void SetPosition(float pixel)
		{
			// Sends an absolute position as a 16-bit little-endian pixel count, with negative
			// values clamped to 0; 40 pixels gives 0x28, 0x00.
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
