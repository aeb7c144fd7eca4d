/*
 * Renders the markup as plain text. All font widths and the width factor are 1, so pixel positions
 * equal character columns and SetPosition pads with spaces. PrintSyncronous decodes into
 * outputBuffer, appends a cut marker and writes the buffer to a temp file named from the current
 * tick count modulo 1000000. The printer reports not ready while a file named
 * DebugPrinterOffline.txt exists in the working directory.
 */
using System.IO;
using QUAVORIX.Utilities;
namespace QUAVORIX.FrontEnd.Devices.Printers
{
	using System;
	using System.Text;
	using FrontEnd.Devices.Interfaces;
	using FrontEnd.Devices.SharedInterfaces;

	public class TestPrinter : PrinterBase, IPrinter, ISlipPrinter
	{
		private readonly StringBuilder outputBuffer;
		public TestPrinter(DevManager owner, IniValue param = null) : base(owner)
		{
			outputBuffer = new StringBuilder();
			FontAWidth = 1;
			FontBWidth = 1;
			FontWidth = 1;
			WidthFactor = 1;
			CharsPerLine = 40;
			Enabled = true;

			if (param?.ValueOf("SlipPrinterEmulation", "").ToUpper() == "YES")
			{
				owner.AddSlipPrinter(this);
			}
		}

		protected override void LineFeed()
		{
			outputBuffer.Append("\r\n");
			CursorPosition = 0;
		}

		protected override void SetPosition(float pixel)
		{
			// Without this, a target of 5.0000001 would add a sixth space once the cursor reached
			// 5.
			pixel -= 0.001f;		// prevent rounding issues
			// Only moves right; a target left of the cursor adds nothing.
			while (CursorPosition < pixel)
			{
				outputBuffer.Append(" ");
				CursorPosition ++;
			}
		}

		public override bool IsReady => !File.Exists("DebugPrinterOffline.txt");

		protected override void CutReceipt()
		{
			outputBuffer.Append("\n---->8---->8--- Cut Here --->8---->8----\n\n");
			CursorPosition = 0;
		}

		protected override void StartDocument()
		{
			// Each document starts with an empty buffer.
			outputBuffer.Length = 0;
		}

		protected override void AddString(ref string data)
		{
			ConvertAmp(ref data);
			outputBuffer.Append(data);
			CursorPosition += data.Length;
			// Emptying data prevents the next flush from writing this text again, because Decode
			// keeps appending to the same string.
			data = "";
		}

		void IPrinter.Print(string data)
		{
			PrintSyncronous(data);
		}

		public void PrintSyncronous(string data)
		{
			Decode(data);
			CutReceipt();
			string ss = "{0}posprinter{1}.txt";
			string tempPath = Path.GetTempPath();
			DateTime now = DateTime.Now;
			using (var sw = new StreamWriter(string.Format(ss, tempPath, (now.Ticks % 1000000))))
				sw.Write(outputBuffer.ToString());
		}

		public void Enable()
		{
		}
		public void Close()
		{
		}

		public bool Print(SlipPrinterPrinterData data)
		{
			PrintSyncronous(data.Data);
			return true;
		}
	}
}
