using System;
using System.Runtime.InteropServices;
using System.Threading;

using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.Barcodes
{
	/// <summary>
	/// Drives the scanner through the vendor DLL, which opens the COM port itself.
	/// </summary>
	public class BarcodeReaderSymbol : IBarcodeReader
	{
		/// <summary>
		/// Open com port
		/// </summary>
		[DllImport("isb_ms804.dll", CallingConvention = CallingConvention.StdCall)]
		private static extern Int32 MS804_Open(Int32 port, Int32 baud);

		/// <summary>
		/// Close com port
		/// </summary>
		[DllImport("isb_ms804.dll", CallingConvention = CallingConvention.StdCall)]
		private static extern Int32 MS804_Close();

		/// <summary>
		/// Enable/Disable scanner
		/// </summary>
		[DllImport("isb_ms804.dll", CallingConvention = CallingConvention.StdCall)]
		private static extern Int32 MS804_EnableScanner();

		[DllImport("isb_ms804.dll", CallingConvention = CallingConvention.StdCall)]
		private static extern Int32 MS804_DisableScanner();

		[DllImport("isb_ms804.dll", CallingConvention = CallingConvention.StdCall)]
		private static extern Int32 MS804_WaitForBarcode(Int32 timeout);

		[DllImport("isb_ms804.dll", CallingConvention = CallingConvention.StdCall)]
		private static extern String MS804_GetBarcode();

		/// <summary>
		/// Initialise timer
		/// </summary>
		public BarcodeReaderSymbol(IniValue param)
		{
			port = param.ValueOf("Port", null);
			timer = new PollTimer(new TimerCallback(PollReader), this, "Barcode reader Symbol", 10, 100);
			Trace.Log("Barcode Reader Symbol created at port: {0}", port);
		}

		~BarcodeReaderSymbol()
		{
			Close();
		}

		/// <summary>
		/// Dispose the timer
		/// </summary>
		public void Close()
		{
			if (timer != null)
				timer.Dispose();
			timer = null;

			Int32 ret = MS804_DisableScanner();
			Trace.TrcFull("MS804_DisableScanner: {0}", ret);

			ret = MS804_Close();
			Trace.TrcFull("MS804_Close: {0}", ret);
		}

		/// <summary>
		/// Enable the reader
		/// </summary>
		public void Enable()
		{
            // Port is parsed as "COMn:baud": digits from index 3 are the COM number, digits after
            // the colon are the baud, e.g. "COM1:9600".
            Int32 ret = MS804_Open(ParseDigits(port, 3), ParseDigits(port, port.IndexOf(':') + 1));
            Trace.TrcFull("MS804_Open: {0}", ret);

            ret = MS804_EnableScanner();
			Trace.TrcFull("MS804_EnableScanner: {0}", ret);

			// Port is opened on every Enable and closed on every Disable.
			timer.Start();
		}

		/// <summary>
		/// Disable the reader
		/// </summary>
		public void Disable()
		{
			timer.Stop();

			Int32 ret = MS804_DisableScanner();
			Trace.TrcFull("MS804_DisableScanner: {0}", ret);

            ret = MS804_Close();
            Trace.TrcFull("MS804_Close: {0}", ret);
        }

		/// <summary>
		/// Read the run of digits starting at the given index
		/// </summary>
		private static Int32 ParseDigits(String s, int start)
		{
			int end = start;
			while (end < s.Length && Char.IsDigit(s[end]))
				end++;
			return Convert.ToInt32(s.Substring(start, end - start));
		}

		/// <summary>
		/// Check for buffered input - called from the timer callback
		/// </summary>
		private void PollReader(Object state)
		{
			string barcode = "";
			// Blocks the poll callback for up to 10 seconds waiting for a scan.
			if (MS804_WaitForBarcode(10000) == 0)
			{
				barcode = MS804_GetBarcode();
			}
            if (barcode != "")
            {
                Trace.Trc("Barcode Symbol: {0}", barcode);
                // No null check: a scan arriving with no subscriber throws here.
                BarcodeEvent(new BarcodeInfo(barcode));
            }
        }

		/// <summary>
		/// Return true if the reader's activation key was pressed or released
		/// </summary>
		public bool ManageKey(bool down, int scancode)
		{
			return false;
		}

		/// <summary>
		/// Set a value to tell the reader what command to do
		/// </summary>
		public bool Command(BarcodeReaderCommand command)
		{
			switch (command)
			{
				case BarcodeReaderCommand.Beep:
					return false;
					
				case BarcodeReaderCommand.Disable:
					Disable();
					break;

				case BarcodeReaderCommand.Enable:
					Enable();
					break;
			}
			return true;
		}

		public event BarcodeReaderEvent BarcodeEvent;

		readonly String port;
		PollTimer timer;
	}
}
