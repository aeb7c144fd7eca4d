/*
 * Drives a serial barcode scanner that frames each scan as a symbology header, the data and a
 * configurable trailer character. The constructor opens the port and creates a poll timer, and
 * Enable starts it. PollReader runs on each timer tick and reads one message. It splits off a one-
 * or two-character header, maps that header through ConvertHeaderToType, and raises BarcodeEvent
 * with the type and the remaining data. Command writes single-byte scanner commands straight to
 * the port, apart from the timer. Close stops the timer and closes the port, and the finalizer
 * also runs it.
 */
using System;
using System.Threading;

using QUAVORIX.Utilities;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

namespace QUAVORIX.FrontEnd.Devices.Barcodes
{
	public class BarcodeReaderPSC : IBarcodeReader
	{
		public BarcodeReaderPSC(IniValue param)
		{
			port = new SerialPort(param.ValueOf("Port", null), "Barcode reader PSC", SerialPort.Handshaking.None);
			timer = new PollTimer(new TimerCallback(PollReader), this, port.DeviceName, 10, 100);
			// Trailer is a decimal character code, parsed here and cast to char for each read.
			trailerByte = Convert.ToInt32(param.ValueOf("Trailer", "13"));
			var x = param.ValueOf("BeepOnDisable", "true");

			// An empty BeepOnDisable value leaves the field at its initializer, true.
			if (!string.IsNullOrEmpty(x))
			{
				beepOnDisable = Convert.ToBoolean(x);
			}

			Trace.Log("{0} created on {1}", port.DeviceName, port.PortParameters);
		}

		~BarcodeReaderPSC()
		{
			Close();
		}

		public void Close()
		{
			if (timer != null)
			{
				timer.Stop();
				timer.Dispose();
			}
			if (port != null)
				port.Close();
			// Nulling both fields makes a second call, such as the finalizer after an explicit
			// Close, skip the stop and close; Enable then does nothing.
			timer = null;
			port = null;
		}

		public void Enable()
		{
			if (timer != null)
				timer.Start();
		}

		public void Disable()
		{
			timer.Stop();
		}

		void PollReader(Object state)
		{
			// Returning early when nothing is queued avoids waiting on the read timeout at every
			// tick.
			if (port.BytesInRxQueue() == 0)
				return;

			string buf;
			if (port.Read(out buf, 100, (char)trailerByte))
			{
				int headerLen = 0;
				// A message of one character or less keeps headerLen 0 and is traced as an unknown
				// header. The first test uses the upper-cased character, the later ones the raw
				// character. For example "QR12345" gives header "QR" and data "12345", and "A123"
				// gives header "A" (Ean13) and data "123".
				if (buf.Length > 1)
				{
					char header = buf.ToUpper()[0];
					if ("BKISP*#@&%".IndexOf(header) >= 0)
						headerLen = 1;
					else if (header == 'E')
					{
						if (buf[1] == '0')
							headerLen = 2;
					}
					else if (header == 'F')
					{
						if (buf[1] == 'F')
							headerLen = 2;
						else
							headerLen = 1;
					}
					else if (buf[0] == 'A')
					{
						if (buf[1] == 'z')
							headerLen = 2;
						else
							headerLen = 1;
					}
                    else if(buf[0] == 'M')
                    {
                        if(buf[1] == 'C')
                            headerLen = 2;
                        else
                            headerLen = 1;
                    }
					else if (buf[0] == 'Q' && buf[1] == 'R')
						headerLen = 2;
					else if (buf[0] == 'm' && buf[1] == 'P')
						headerLen = 2;
					else if (buf[0] == 'D' && buf[1] == 'm')
						headerLen = 2;
					else if (buf[0] == 'R')
					{
						if (buf[1] == '4' || buf[1] == 'X' || buf[1] == 'L')
							headerLen = 2;
					}
				}

				if (headerLen > 0)
				{
					string header = buf.Substring(0, headerLen);
					buf = buf.Substring(headerLen);
					// Headers with no case in ConvertHeaderToType, such as "B" or "K", come back
					// as Undefined but are still raised.
					BarcodeType type = ConvertHeaderToType(header);
					Trace.Trc("Barcode PSC: " + header + "'" + buf + "' read on port " + port.PortName);
					if (BarcodeEvent != null)
						BarcodeEvent(new BarcodeInfo(type, buf));
				}
				else
					Trace.Trc("Barcode PSC: Unknown header received:'" + buf + "' on port " + port.PortName);
			}
			else
				Trace.Trc("Barcode PSC: Incomplete message read:'" + buf + "' on port " + port.PortName);
		}

		BarcodeType ConvertHeaderToType(string header)
		{
			switch (header)
			{
				case "A": return BarcodeType.Ean13;
				case "E": return BarcodeType.Code128;
				case "F": return BarcodeType.Code128;
				case "FF": return BarcodeType.Code128;
				case "R4": return BarcodeType.Gs1DataBarOmnidirectional;
				case "RX": return BarcodeType.Gs1Expanded;
				case "*": return BarcodeType.Gs1DataBarOmnidirectional;
				case "#": return BarcodeType.Code128;
				case "i": return BarcodeType.Interleaved2Of5;
				case "%": return BarcodeType.Aztec;
				case "&": return BarcodeType.Code93;
				case "@": return BarcodeType.QrCode;
				case "s": return BarcodeType.Datamatrix;
				case "P": return BarcodeType.Ean13;
				case "mP": return BarcodeType.Maxicode;
				case "Dm": return BarcodeType.Datamatrix;
				case "QR": return BarcodeType.QrCode;
				case "MC": return BarcodeType.MicroPdf417;
				case "Az": return BarcodeType.Aztec;
				case "RL": return BarcodeType.Gs1DataBarLimited2DComposite;
				default: return BarcodeType.Undefined;
			}
		}

		public bool ManageKey(bool down, int scancode)
		{
			return false;
		}

		public bool Command(BarcodeReaderCommand command)
		{
			if (port != null)
			{
				switch (command)
				{
					case BarcodeReaderCommand.Beep:
						port.Send(0x01);	// GoodDecodeLED
						break;
						
					case BarcodeReaderCommand.Disable:
						if (beepOnDisable)
						{
							port.SendBytes(new byte[]{ 0x44, 0x46} );	// Scanner disable with GoodDecodeBeep
						}
						else
						{
							port.SendBytes(new byte[]{ 0x44 });			// Scanner disable
						}
						break;

					case BarcodeReaderCommand.Enable:
						port.Send(0x45);		// Scanner enable
						break;
				}
			}
			// Returns true for every command, also when the port is closed and nothing was sent.
			return true;
		}

		SerialPort port;
		PollTimer timer;
		readonly int trailerByte;

		#region BarcodeReader Members
		public event BarcodeReaderEvent BarcodeEvent;
		private readonly bool beepOnDisable = true;
		#endregion
	}
}
