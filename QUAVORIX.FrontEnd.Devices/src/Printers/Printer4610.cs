/*
 * Drives a printer whose text styles share one ESC ! print-mode byte. Each style override sets or
 * clears its own bit in printModeCmd and resends the whole command, so styles combine and stay on
 * until cleared. The constructor fills the inherited command and status tables and picks a code
 * page selector. When the ini value SlipPrinterEmulation is YES, it registers the instance with
 * the owner so that slip jobs arrive through ISlipPrinter.Print. StoreBitmaps uploads logos
 * numbered from 1, which PrintLogo later prints by number, and PrintBarcode turns barcode
 * attributes into setup commands followed by the data.
 */
namespace QUAVORIX.FrontEnd.Devices.Printers
{
	using System;
	using System.IO;
	using QUAVORIX.Core.Debug;
	using System.Collections.Specialized;
	using System.Threading;
	using System.Drawing;
	using System.Diagnostics;
	using FrontEnd.Devices.Interfaces;
	using FrontEnd.Devices.SharedInterfaces;
	using Utilities;

	public class Printer4610 : LinePrinterBase, ISlipPrinter
	{
		/// <summary>
		/// The mode byte starts at 1 and is changed in place: bold then makes it 9, underline then
		/// 137, and bold off then 129.
		/// </summary>
		private readonly byte[] printModeCmd;
		public Printer4610(DevManager owner, IniValue param, string name) : base(owner, param, name)
		{
			reset = new byte[]{0x1b, 0x40};					// ESC + @
			lineFeed = new byte[]{0x0a};						// \n
			printModeCmd = new byte[]{0x1b, 0x21, 1};			// ESC + !

			FontAWidth = 12;
			FontBWidth = 10;
			CharsPerLine = 38;

			printRed = new byte[]{0x1b, 0x48, 1};			// ESC + H
			printBlack = new byte[]{0x1b, 0x48, 0};
			
			cutReceipt = new byte[]{0x1b,0x69};
			openDrawer1 = new byte[]{0x1b, 0x70, 0, 0x80, 0xff};
			openDrawer2 = new byte[]{0x1b, 0x70, 1, 0x80, 0xff};

			drawerStatus.cmdSequence = new byte[]{0x1b, 0x76};
			drawerStatus.cmdBytesAnswer = 10;
			drawerStatus.cmdStatusIndex = 8;
			drawerStatus.cmdStatusMask = 0x08;

			endPageSkipLines=7;

			// Selector 1 is the default and is applied when no case matches; 437 maps to 0 and
			// therefore sends nothing.
			byte[] cc = new byte[]{0x1b,0x74,1};
			switch (printerCodePage)
			{
				case 437: cc[2] = 0; break;
				case 858: cc[2] = 1; break;
				case 863: cc[2] = 2; break;
				case 860: cc[2] = 3; break;
				case 865: cc[2] = 4; break;
				case 869: cc[2] = 7; break;
				case 857: cc[2] = 8; break;
				// Code page 864 uses a longer sequence that appends ESC, space, 0 after the
				// selector.
				case 864: cc = new byte[]{0x1b,0x74,9, 0x1b,0x20,0}; cc[2] = 9; break;
				case 867: cc[2] = 10; break;
				case 852: cc[2] = 11; break;
				case 848: cc[2] = 12; break;
				case 866: cc[2] = 13; break;
				case 872: cc[2] = 14; break;
				case 775: cc[2] = 15; break;
				case 861: cc[2] = 16; break;
				case 1250: cc[2] = 17; break;
				case 1251: cc[2] = 18; break;
				case 1252: cc[2] = 19; break;
				case 1253: cc[2] = 20; break;
				case 1254: cc[2] = 21; break;
				case 1255: cc[2] = 22; break;
				case 1256: cc[2] = 23; break;
				case 1257: cc[2] = 24; break;
			}
			if (cc[2] != 0) changeCodepage = cc;

			if (param.ValueOf("SlipPrinterEmulation", "").ToUpper() == "YES")
			{
				owner.AddSlipPrinter(this);
			}
		}

		public override bool StoreBitmaps(Bitmap[] bitmaps)
		{
			// Sums the original bitmap sizes at one bit per pixel; the total is used only as the
			// starting capacity of the upload stream.
			int bmlen = 0;

			// check and/or correct sizes
			for (int i=0; i<bitmaps.Length; i++)
			{
				Bitmap bitmap = bitmaps[i];
				bmlen += bitmap.Width * bitmap.Height / 8;
				// Dimensions not divisible by 8 are padded up to the next multiple and the image
				// is centred on white; for example, 100 x 50 becomes 104 x 56 with a 2-pixel left
				// margin and a 3-pixel top margin.
				if (bitmap.Width % 8 != 0 || bitmap.Height % 8 != 0)
				{
					int xw = (bitmap.Width + 7) / 8 * 8;
					int yw = (bitmap.Height + 7) / 8 * 8;
					Bitmap newBitmap = new Bitmap(xw, yw);
					using (Graphics g = Graphics.FromImage(newBitmap))
					{
						g.FillRectangle(Brushes.White, 0, 0, newBitmap.Width, newBitmap.Height);
						g.DrawImageUnscaled(bitmap, (newBitmap.Width - bitmap.Width)/2, (newBitmap.Height - bitmap.Height)/2);
					}
					bitmaps[i] = newBitmap;
				}
			}

			// The upload runs under instanceLocker and replaces whatever is queued in pagesBuffer.
			lock (instanceLocker)
			{
				try
				{

					// resetting the printer at first reduces print problems in following
					MemoryStream ms = new MemoryStream(5);
					ms.WriteByte(0x1b);
					ms.WriteByte(0x40);			// ESC @
					ms.WriteByte(0x1b);
					ms.WriteByte(0x23);			// ESC #
					ms.WriteByte(1);
					pagesBuffer.Clear();
					pagesBuffer.Add(ms);
					SendBuffer(null);
					// Waits one second after the preparatory commands before the image data is
					// sent.
					Thread.Sleep(1000);

					// now write all bitmaps at once
					ms = new MemoryStream(bmlen + (5*bitmaps.Length) + 2);
					for (int j=0; j<bitmaps.Length;j++)
					{
						Bitmap bitmap = bitmaps[j];
						// Each image is written as GS * followed by its 1-based number, its width
						// and height in units of 8 pixels, and then its pixels row by row, 8
						// horizontal pixels per byte with the leftmost in the high bit.
						ms.WriteByte(0x1d);
						ms.WriteByte(0x2a);
						ms.WriteByte(Convert.ToByte(j+1));
						ms.WriteByte((byte)(bitmap.Width/8));
						ms.WriteByte((byte)(bitmap.Height/8));
						for (int y = 0; y < bitmap.Height; y++)
						{
							for (int x = 0; x < bitmap.Width; x += 8)
							{
								byte pixels = 0;
								for (int bitNr = 0; bitNr < 8; bitNr++)
								{
									Color c = bitmap.GetPixel(x + bitNr, y);
									pixels <<= 1;
									// A pixel counts as black when R + G + B is below 300, so (90,
									// 90, 90) prints black and (128, 128, 128) stays white.
									if (c.R + c.G + c.B < 300) pixels |= 1;
								}
								ms.WriteByte(pixels);
							}
						}
					}

					// final reset
					ms.WriteByte(0x1b);
					ms.WriteByte(0x40);			// ESC @

					Stopwatch sw = Stopwatch.StartNew();
					pagesBuffer.Clear();
					pagesBuffer.Add(ms);
					SendBuffer(null);
					QUAVORIX.Core.Debug.Trace.Trc("Printer logo transmitted in {0}ms", sw.ElapsedMilliseconds);
					return true;
				}
				catch (Exception ex)
				{
					// Any failure during the upload is logged and reported as false.
					QUAVORIX.Core.Debug.Trace.LogException(ex);
					return false;
				}
			}
		}

		protected override void EmphasizedOn()
		{
			printModeCmd[2] |= 8;
			WriteCommand(printModeCmd);
		}
		protected override void EmphasizedOff()
		{
			printModeCmd[2] &= unchecked((byte)~8);
			WriteCommand(printModeCmd);
		}
		protected override void UnderlineOn()
		{
			printModeCmd[2] |= 128;
			WriteCommand(printModeCmd);
		}
		protected override void UnderlineOff()
		{
			printModeCmd[2] &= unchecked((byte)~128);
			WriteCommand(printModeCmd);
		}
		protected override void ReverseOn()
		{
			printModeCmd[2] |= 64;
			WriteCommand(printModeCmd);
		}
		protected override void ReverseOff()
		{
			printModeCmd[2] &= unchecked((byte)~64);
			WriteCommand(printModeCmd);
		}
		protected override void FontA()
		{
			printModeCmd[2] |= 1;
			WriteCommand(printModeCmd);
		}
		protected override void FontB()
		{
			printModeCmd[2] &= unchecked((byte)~1);
			WriteCommand(printModeCmd);
		}
		/// <summary>
		/// Double width and double height each clear the other's bit, so going from HIGH to WIDE
		/// does not leave both set; BIG sets both bits and NormalSize clears both.
		/// </summary>
		protected override void DoubleWidth()
		{
			printModeCmd[2] |= 32;
			printModeCmd[2] &= unchecked((byte)~16);
			WriteCommand(printModeCmd);
		}
		protected override void DoubleHeight()
		{
			printModeCmd[2] |= 16;
			printModeCmd[2] &= unchecked((byte)~32);
			WriteCommand(printModeCmd);
		}
		protected override void QuadrupleSize()
		{
			printModeCmd[2] |= 32 + 16;
			WriteCommand(printModeCmd);
		}
		protected override void NormalSize()
		{
			printModeCmd[2] &= unchecked((byte)~(32 + 16));
			WriteCommand(printModeCmd);
		}
		protected override void PrintLogo(NameValueCollection attributes, int logoNumber)
		{
			// Starts the logo on a fresh line when the current line already holds text.
			if (CursorPosition>0) LineFeed();
			WriteCommand(new byte[]{0x1d, 0x2f, 0x00, (byte)logoNumber});
		}

		protected override void PrintBarcode(NameValueCollection attributes, string barcode)
		{
			if (CursorPosition>0) LineFeed();

			string type = attributes["type"];
			// Without a type attribute nothing is printed. A lowercase lookup finds Decode's
			// uppercased keys because NameValueCollection compares keys case-insensitively by
			// default.
			if (type == null) return;
			type = type.ToLower().Trim();
			byte height = 100;
			byte hri = 50;
			byte hrifont = 2;
			byte width = 2;

			// Attribute values replace the defaults; Convert.ToByte throws for values outside 0 to
			// 255.
			if (!string.IsNullOrEmpty(attributes["height"])) height = Convert.ToByte(attributes["height"]);
			if (!string.IsNullOrEmpty(attributes["hri"])) hri = Convert.ToByte(attributes["hri"]);
			if (!string.IsNullOrEmpty(attributes["hrifont"])) hrifont = Convert.ToByte(attributes["hrifont"]);
			if (!string.IsNullOrEmpty(attributes["width"])) width = Convert.ToByte(attributes["width"]);

			byte[] cmd = new byte[]{0x1b,0x61,1};
			WriteCommand(cmd);
			cmd = new byte[]{0x1d, 0x68, height};
			WriteCommand(cmd);
			cmd = new byte[]{0x1d, 0x48, hri};
			WriteCommand(cmd);
			cmd = new byte[]{0x1d, 0x66, hrifont};
			WriteCommand(cmd);
			cmd = new byte[]{0x1d, 0x77, width};
			WriteCommand(cmd);

			// Each supported type sends GS k with its symbology number, then the barcode bytes,
			// then a zero terminator; an unrecognised type sends only the setup commands.
			if (type == "itf")
			{
				cmd = new byte[]{0x1d, 0x6b, 5};			// interleaved 2 of 5
				WriteCommand(cmd);
				byte[] barcodeBytes = GetBytes(barcode);
				WriteCommand(barcodeBytes);
				cmd = new byte[1];
				WriteCommand(cmd);
			}

			if (type == "ean13")
			{
				cmd = new byte[]{0x1d, 0x6b, 2};			// EAN13
				WriteCommand(cmd);
				byte[] barcodeBytes = GetBytes(barcode);
				WriteCommand(barcodeBytes);
				cmd = new byte[1];
				WriteCommand(cmd);
			}

			if (type.ToUpper() == "CODE39")
			{
				cmd = new byte[]{0x1d, 0x6b, 4};			// Code 39
				WriteCommand(cmd);
				byte[] barcodeBytes = GetBytes(barcode);
				WriteCommand(barcodeBytes);
				cmd = new byte[1];
				WriteCommand(cmd);
			}

			if (type == "qr")
			{
				cmd = new byte[] {0x1d, 0x4f, 0x01, 0x01, 0x00};
				WriteCommand(cmd);
				byte[] barcodeBytes = GetBytes(barcode);
				WriteCommand(barcodeBytes);
				cmd = new byte[1];
				WriteCommand(cmd);
			}
		}

		bool ISlipPrinter.Print(SlipPrinterPrinterData data)
		{
			// Returns Enabled, so a device that became disabled while decoding reports failure.
			Decode(data.Data);
			SendBuffer(true);
			return Enabled;
		}
	}
}
