/*
 * Reads barcodes or card tracks from one of two sources and raises both BarcodeEvent and CardEvent
 * for each completed read. With Port set to KEYBOARD it reads keystrokes; otherwise it polls a
 * serial port. Each message may begin with header bytes or scancodes. It ends with trailer bytes
 * or scancodes, a fixed track length, or a pause longer than TrailerTimeout milliseconds. In
 * keyboard mode PreFilterMessage, fed by the message filter or the keyboard hook, steps a state
 * machine from Idle through header, data and trailer; the timeout callback shares that state under
 * keybLock. The serial path reads a whole message per PollReader tick and can answer with ACK/NAK
 * bytes or SSI frames. GenerateEvent is the common exit and drops scans unless Enable ran more
 * recently than Disable.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;

using QUAVORIX.Utilities;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.DeviceManager;

namespace QUAVORIX.FrontEnd.Devices.Barcodes
{
	public class GenericReader : IBarcodeReader, ICardReader, IMessageFilter
	{
		public GenericReader(IniValue param)
		{
			string port = param.ValueOf("Port", null).ToUpper();
			interceptAllKeys = param.ValueOf("InterceptAllKeys", "false").ToLower() == "true";
			if (port == "KEYBOARD")
			{
				// InterceptAllKeys registers with KeyboardHookHandler instead of adding an
				// application message filter; both routes end in PreFilterMessage.
				if (interceptAllKeys)
					KeyboardHookHandler.RegisterHandler(new ManageKeyboardHookEvent(ManageKeyboardHook));
				else
					Application.AddMessageFilter(this);
				keybState = KeybStatus.Idle;
				lastKeyTimestamp = DateTime.Now.Ticks;
				Trace.Log("Barcode reader generic created on keyboard port");
			}
			else
			{
				// SSI and ACKNAK only matter on the serial path; keyboard mode leaves them false.
				_ssiInterface = param.ValueOf("SSI", "false").ToLower() == "true";
				_handshakeAckNak = param.ValueOf("ACKNAK", "false").ToLower() == "true";
				Trace.Trc("SSI = {0}, ACKNak = {1}", _ssiInterface, _handshakeAckNak);
				this.port = new SerialPort(port, "Barcode reader Generic", SerialPort.Handshaking.None);
				timer = new PollTimer(new TimerCallback(PollReader), this, this.port.DeviceName, 10, 100);
				Trace.Log("{0} created on {1}", this.port.DeviceName, this.port.PortParameters);
			}

			cardPrefix = param.ValueOf("CardPrefix", "");

			string header = param.ValueOf("Header", null);
			if (!string.IsNullOrEmpty(header))
			{
				// Header and Trailer are comma-separated decimal byte values, e.g. "13,10".
				// ScancodeHeader and ScancodeTrailer are hexadecimal without a 0x prefix, e.g.
				// "1C" parses to 28. A value that fails to parse throws out of the constructor.
				string[] array = header.Split(',');
				headerBytes = new byte[array.Length];
				for (int i = 0; i < array.Length; i++) headerBytes[i] = Byte.Parse(array[i]);
			}
			header = param.ValueOf("ScancodeHeader", null);
			if (!string.IsNullOrEmpty(header))
			{
				string[] array = header.Split(',');
				headerScancodes = new int[array.Length];
				for (int i = 0; i < array.Length; i++) headerScancodes[i] = Int32.Parse(array[i], NumberStyles.AllowHexSpecifier);
			}

			string trailer = param.ValueOf("Trailer", null);
			if (!string.IsNullOrEmpty(trailer))
			{
				string[] array = trailer.Split(',');
				trailerBytes = new byte[array.Length];
				for (int i = 0; i < array.Length; i++) trailerBytes[i] = Byte.Parse(array[i]);
			}
			trailer = param.ValueOf("ScancodeTrailer", null);
			if (!string.IsNullOrEmpty(trailer))
			{
				string[] array = trailer.Split(',');
				trailerScancodes = new int[array.Length];
				for (int i = 0; i < array.Length; i++) trailerScancodes[i] = Int32.Parse(array[i], NumberStyles.AllowHexSpecifier);
			}

			trailerTimeout = Convert.ToInt32(param.ValueOf("TrailerTimeout", "0"));
			// The one-shot timer is created stopped; PreFilterMessage arms it after each data
			// character.
			if (trailerTimeout > 0)
				trailerTimeoutTimer = new System.Threading.Timer(new TimerCallback(timeoutTimer_Callback), null, System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);

			trackLength = Convert.ToInt32(param.ValueOf("TrackLen", "0"));
			// A fixed track length overrides any trailer: the trailers are discarded, so the
			// length alone ends a message.
			if (trackLength > 0)
			{
				trailerBytes = null;
				trailerScancodes = null;
			}

			// HexToDec, falling back to the Hex key, has the form "start,length" with a 1-based
			// start, e.g. "3,2". A missing second value or a non-number throws with the parameter
			// text.
			string hex = param.ValueOf("HexToDec", null) ?? param.ValueOf("Hex", null);
			if (hex != null)
			{
				try
				{
					string[] array = hex.Split(',');
					hexToDecConversionStart = Int32.Parse(array[0]);
					hexToDecConversionLength = Int32.Parse(array[1]);
				}
				catch
				{
					throw new Exception("Invalid parameter HexToDec=" + hex);
				}
			}
			string dec = param.ValueOf("DecToHex", null);
			if (dec != null)
			{
				try
				{
					string[] array = dec.Split(',');
					decToHexConversionStart = Int32.Parse(array[0]);
					decToHexConversionLength = Int32.Parse(array[1]);
				}
				catch
				{
					throw new Exception("Invalid parameter DecToHex=" + dec);
				}
			}
			string bForceToUpper = param.ValueOf("ForceToUpper", null);
			if (!string.IsNullOrEmpty(bForceToUpper))
			{
				try
				{
					forceToUpper = Convert.ToBoolean(bForceToUpper);
				}
				catch (Exception)
				{
					Trace.Trc("The ForceToUpper parameter is invalid.");
				}
			}
			manageShiftKeys = param.ValueOf("ManageShift", "false").ToLower() == "true";

			// These checks run after TrackLen has cleared the trailers, so TrackLen alone
			// satisfies the first rule and TrackLen with Trailer passes the third.
			if (trailerBytes == null && trailerScancodes == null && trackLength == 0 && trailerTimeout == 0)
				throw new ApplicationException("Trailer is not defined");
			if (headerBytes != null && headerScancodes != null)
				throw new ApplicationException("Cannot specify both Header and ScancodeHeader parameters.\nOnly one is permitted");
			if (trailerBytes != null && trailerScancodes != null)
				throw new ApplicationException("Cannot specify both Trailer and ScancodeTrailer parameters.\nOnly one is permitted");
		}

		~GenericReader()
		{
			Close();
		}

		public void Close()
		{
			if (timer != null)
				timer.Dispose();
			if (port != null)
				port.Close();
			// Disposing under keybLock keeps it from overlapping a running timeout callback. A
			// later callback then gets ObjectDisposedException from Change and returns.
			if (trailerTimeoutTimer != null)
				lock (keybLock)
					trailerTimeoutTimer.Dispose();
			// The filter is removed in both modes, also when the hook was used instead.
			Application.RemoveMessageFilter(this);
			timer = null;
			port = null;
		}

		public void Enable()
		{
			// Clearing first drops bytes that arrived while disabled, so a stale scan is not
			// reported.
			if (port != null)
				port.ClearBuffers();
			if (timer != null)
				timer.Start();
			// enabled also gates the keyboard path, which has no poll timer to stop.
			enabled = true;
		}

		public void Disable()
		{
			if (timer != null)
				timer.Stop();
			enabled = false;
		}

		/// <summary>
		/// Only flushes serial buffers. In keyboard mode it does nothing, and it returns true in
		/// both modes.
		/// </summary>
		public bool Eject()
		{
			if (port != null)
				port.ClearBuffers();
			return true;
		}

		public void CardWrite(CardInfo info)
		{
			// This reader writes nothing, so every write is reported as a generic error.
			info.WriteContinueResult = CardInfo.WriteContinue.MustContinue;
			info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
		}

		bool ManageKeyboardHook(Message messageRaised)
		{
			// Hook messages pass through the same state machine; the result tells whether the key
			// was consumed.
			return PreFilterMessage(ref messageRaised);
		}

		public bool PreFilterMessage(ref Message m)
		{
			// manageHeader is the return value. True tells the message loop the key belongs to a
			// scan, so it is swallowed; unrelated keys return false and pass on.
			bool manageHeader = false;

			if (m.Msg == WM_KEYDOWN || m.Msg == WM_SYSKEYDOWN)
			{
				// KeyboardKey gets the shift state tracked from earlier key events, so converted
				// characters follow it when ManageShift is on.
				KeyboardKey key = new KeyboardKey(ref m, shiftDown);
				if (manageShiftKeys)
				{
					if (key.Scancode == 0x2A || key.Scancode == 0x36) // shift key
						shiftDown = true;
				}
				lock (keybLock)
				{
				// A gap between key-downs abandons any partial scan, so a half-read sequence
				// cannot merge with the next one.
				if (DateTime.Now.Ticks - lastKeyTimestamp > 0x00989680) // one second
					keybState = KeybStatus.Idle;
				lastKeyTimestamp = DateTime.Now.Ticks;
				try
				{
					// The state blocks are sequential ifs, so one key can pass through several.
					// With no header, the first key moves Idle to ReadingData and is buffered at
					// once. With a header, the key matching headerBytes[0] is matched again at
					// index 0 in ReadingHeader.
					if (keybState == KeybStatus.Idle)
					{
						Trace.Trc("Keyboard status={0}", keybState);
						if (headerBytes == null && headerScancodes == null)
						{
							keysBuffer = "";
							keybState = KeybStatus.ReadingData;
						}
						else if ((headerBytes != null && key.ConvertedChar == headerBytes[0]) || (headerScancodes != null && key.Scancode == headerScancodes[0]))
						{
							keybState = KeybStatus.ReadingHeader;
							headerByte = 0;
						}
					}
					// A key that does not match the expected header position leaves the state
					// unchanged and is not consumed; only the one-second gap returns to Idle.
					if (keybState == KeybStatus.ReadingHeader)
					{
						Trace.Trc("Keyboard status={0}, headerByte={1}", keybState, headerByte);
						if ((headerBytes != null && key.ConvertedChar == headerBytes[headerByte]) || (headerScancodes != null && key.Scancode == headerScancodes[headerByte]))
						{
							headerByte++;
							if ((headerBytes != null && headerByte == headerBytes.Length) || (headerScancodes != null && headerByte == headerScancodes.Length))
							{
								keysBuffer = "";
								keybState = KeybStatus.ReadingData;
							}
							// Setting the flag here keeps the last header key from also being
							// taken as data below.
							manageHeader = true;
						}
					}
					if (keybState == KeybStatus.ReadingData && !manageHeader)
					{
						Trace.Trc("Keyboard status={0}", keybState);
						// The ReadingTrailer block below matches this same key again at index 0,
						// so a one-byte trailer completes the scan on this key.
						if ((trailerBytes != null && key.ConvertedChar == trailerBytes[0]) || (trailerScancodes != null && key.Scancode == trailerScancodes[0]))
						{
							keybState = KeybStatus.ReadingTrailer;
							trailerByte = 0;
						}
						else if (key.ConvertedChar != '\0')
						{
							keysBuffer += key.ConvertedChar;
							// With TrackLen set, the scan ends exactly at that length, e.g. on the
							// tenth character when TrackLen is 10. Otherwise each character
							// restarts the one-shot timeout.
							if (keysBuffer.Length == trackLength)
								GenerateEvent(keysBuffer);
							else if (trailerTimeout > 0)
								trailerTimeoutTimer.Change(trailerTimeout, System.Threading.Timeout.Infinite);
						}
						// Every key while reading data is consumed, including keys without a
						// character, which add nothing to the buffer.
						manageHeader = true;
					}
					if (keybState == KeybStatus.ReadingTrailer)
					{
						Trace.Trc("Keyboard status={0}, trailer byte={1}", keybState, trailerByte);
						// A mismatching key here is not consumed and not buffered; the state stays
						// ReadingTrailer.
						if ((trailerBytes != null && key.ConvertedChar == trailerBytes[trailerByte]) || (trailerScancodes != null && key.Scancode == trailerScancodes[trailerByte]))
						{
							trailerByte++;
							if ((trailerBytes != null && trailerByte == trailerBytes.Length) || (trailerScancodes != null && trailerByte == trailerScancodes.Length))
								GenerateEvent(keysBuffer);
							manageHeader = true;
						}
					}
				}
				catch (Exception ex)
				{
					// Any exception while matching resets the state to Idle, dropping the partial
					// scan.
					Trace.LogException(ex, "Error while reading from keyboard device, resetting status.", false);
					keybState = KeybStatus.Idle;
				}
				}
			}
			else if (m.Msg == WM_KEYUP || m.Msg == WM_SYSKEYUP)
			{
				// Key-ups only update the shift flag and are never consumed.
				KeyboardKey key = new KeyboardKey(ref m);
				if (manageShiftKeys)
				{
					if (key.Scancode == 0x2A || key.Scancode == 0x36) // shift key
						shiftDown = false;
				}
			}
			return manageHeader;
		}

		void timeoutTimer_Callback(object state)
		{
			lock (keybLock)
			{
				try
				{
					// Stopping the timer first makes the callback one-shot. A disposed timer means
					// Close has run, so nothing is raised.
					trailerTimeoutTimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
				}
				catch (ObjectDisposedException)
				{
					return;
				}
				// Only a scan still reading data with at least one character is flushed; one in
				// its header or trailer is left alone.
				if (keybState == KeybStatus.ReadingData && keysBuffer != "")
				{
					Trace.Trc("Barcode read timeout, using current buffer.");
					GenerateEvent(keysBuffer);
				}
			}
		}

		/// <summary>
		/// Sets Idle before raising events. BarcodeEvent gets the plain buffer before any number
		/// conversion; only CardEvent gets the converted suffixes and CardPrefix.
		/// </summary>
		void GenerateEvent(string buffer)
		{
			if (!enabled)
				return;

			if (forceToUpper)
				buffer = buffer.ToUpper();

			Trace.Trc("Generic reader: '{0}'", buffer);
			keybState = KeybStatus.Idle;
			if (BarcodeEvent != null)
				BarcodeEvent(new BarcodeInfo(buffer));
			if (CardEvent != null)
			{
				try
				{
					// Appends the decimal value of a hex field, padded to the digit count of the
					// largest value of that length. With start 3, length 2 and "AB12CD", "12" is
					// 18 and "FF" is 255, so the buffer becomes "AB12CD.018".
					if (hexToDecConversionStart != 0 && hexToDecConversionLength != 0)
					{
						string maxValue = Int64.Parse(new string('F', hexToDecConversionLength), NumberStyles.HexNumber).ToString();
						string newBuffer = Int64.Parse(buffer.Substring(hexToDecConversionStart - 1, hexToDecConversionLength), NumberStyles.HexNumber).ToString();
						newBuffer = newBuffer.PadLeft(maxValue.Length, '0');
						buffer += "." + newBuffer;
					}
					// With start 1, length 3 and "255XY", 255 is FF and 999 is 3E7, so "0FF" is
					// appended to give "255XY.0FF". When both conversions are set, this one reads
					// the buffer already extended by the first.
					if (decToHexConversionStart != 0 && decToHexConversionLength != 0)
					{
						string maxValue = Int64.Parse(new string('9', decToHexConversionLength), NumberStyles.Integer).ToString("X");
						string newBuffer = Int64.Parse(buffer.Substring(decToHexConversionStart - 1, decToHexConversionLength), NumberStyles.Integer).ToString("X");
						newBuffer = newBuffer.PadLeft(maxValue.Length, '0');
						buffer += "." + newBuffer;
					}

					// Index identifies this reader in the card info. A failed conversion, e.g. a
					// field past the end or a non-digit, is logged and no card event is raised.
					CardInfo info = new CardInfo(Index, false);
					info.Tracks[0] = cardPrefix + buffer;
					CardEvent(info);
				}
				catch (Exception ex)
				{
					Trace.LogException(ex);
				}
			}
		}

		void PollReader(Object state)
		{
			// Nothing queued means no scan has started, so the tick returns without waiting on any
			// read timeout.
			if (port.BytesInRxQueue() == 0)
				return;

			byte b;
			if (headerBytes != null)
			{
				// A failed wait on the first header byte returns without a NAK, while a failure on
				// a later header byte sends one.
				if (!port.WaitFor(out b, 100, headerBytes[0]))
				{
					Trace.Trc("Generic reader: Incomplete header read, byte expected {0}", headerBytes[0]);
					return;
				}
				for (int i = 1; i < headerBytes.Length; i++)
				{
					if (!port.WaitFor(out b, 100, headerBytes[i]))
					{
						Trace.Trc("Generic reader: Incomplete header read, byte expected {0}", headerBytes[i]);
						SendNAKResponse();
						return;
					}
				}
			}

			string buffer = "";
			do
			{ 
				// A read timeout ends the message only when TrailerTimeout is set, no Trailer
				// bytes are configured and some data has arrived. Otherwise the partial message is
				// dropped with a NAK.
				if (!port.Read(out b, 100))
				{
					if (trailerTimeout > 0 && trailerBytes == null && buffer != "")
						break;
					Trace.Trc("Generic reader: Incomplete message '{0}' read", buffer);
					SendNAKResponse();
					return;
				}
				// The first trailer byte is not added to the buffer; the remaining trailer bytes
				// are checked below.
				if (trailerBytes != null && b == trailerBytes[0])
				{
					break;
				}
				else
				{
					buffer += ((char)b).ToString();
				}
			} while (!(trackLength > 0 && buffer.Length == trackLength));

			if (trailerBytes != null)
			{
				for (int i = 1; i < trailerBytes.Length; i++)
				{
					if (!port.WaitFor(out b, 100, trailerBytes[i]))
					{
						Trace.Trc("Generic reader: Incomplete trailer read, byte expected {0}", trailerBytes[i]);
						SendNAKResponse();
						return;
					}
				}
			}

			if (_handshakeAckNak)
			{
				// A good message resets the error count, so a later fault starts a new NAK run.
				_errorCounter = 0;
				Trace.TrcFull("BCR send ACK");
				if (_ssiInterface)
					SSIsend(208);
				else
					port.Send(6);			// ACK
			}
			// Runs after the ACK is sent, and raises nothing if the reader is disabled.
			GenerateEvent(buffer);
		}

		void SendNAKResponse()
		{
			if (_handshakeAckNak)
			{
				// Counts consecutive failures. Errors one to six send NAK and raise the count to
				// 6; the seventh sends an ACK and resets it, so at most six NAKs go out in a row.
				// Without ACKNAK nothing is sent.
				if (_errorCounter > 5)
				{
					_errorCounter = 0;
					if (_ssiInterface)
						SSIsend(208);
					else
						port.Send(6);			// ACK
				}
				else
				{
					if (_ssiInterface)
						SSIsend(209);
					else
						port.Send(21);			// NAK
					_errorCounter++;
					Trace.TrcFull("BCR send NAK");
				}
			}
		}

		public bool ManageKey(bool down, int scancode)
		{
			return false;
		}

		public bool Command(BarcodeReaderCommand command)
		{
			switch (command)
			{
				case BarcodeReaderCommand.Beep:
					// false reports that this reader has no beep command.
					return false;

				case BarcodeReaderCommand.Disable:
					// In SSI mode the command goes to the device, and the local poll timer and
					// enabled flag stay as they are.
					if (_ssiInterface)
						SSIsend(234);
					else
						Disable();
					break;

				case BarcodeReaderCommand.Enable:
					if (_ssiInterface)
						SSIsend(233);
					else
						Enable();
					break;
			}
			return true;
		}

		/// <summary>
		/// Sends a four-byte frame of 4, the command, 4 and 0, then a two-byte checksum, high byte
		/// first. It then reads and discards replies until a read with timeout 100 fails, reusing
		/// frame[0] as scratch once the checksum is taken. The result is always false, and callers
		/// ignore it.
		/// </summary>
		bool SSIsend(byte command)
		{
			byte[] crc = new byte[2];
			byte[] frame = new byte[4];

			// SSI Header
			frame[0] = 4;
			
			// command
			frame[1] = command;

			frame[2] = 4;
			frame[3] = 0;

			int i;

			// For command 208 the sum is 216, and the checksum is 65536 - 216 = 65320 = 0xFF28,
			// sent as 0xFF then 0x28.
			ushort crcvalue = CRCCalc(frame);
			crc[0] = (byte)(crcvalue / 256);
			crc[1] = (byte)(crcvalue % 256);

			for (i = 0; i < frame.Length; i++)
			{
				port.Send(frame[i]);
			}
			port.Send(crc[0]);
			port.Send(crc[1]);

			do
			{}
			while (port.Read(out frame[0], 100));
			return false;
		}

		/// <summary>
		/// Sums the bytes in 16 bits and returns the two's complement, so the bytes plus the
		/// checksum total zero modulo 65536. A zero sum gives 0x10000, which truncates to 0.
		/// </summary>
		ushort CRCCalc(byte[] data)
		{
			ushort crc = 0;

			for (int i = 0; i < data.Length; i++)
				crc += data[i];
			crc = (ushort)(0x010000 - crc);
			return crc;
		}

		public event BarcodeReaderEvent BarcodeEvent;
		public event CardReaderEvent CardEvent;

		const int WM_KEYDOWN = 0x0100;
		const int WM_KEYUP = 0x0101;
		const int WM_SYSKEYDOWN = 0x0104;
		const int WM_SYSKEYUP = 0x0105;

		readonly byte[] headerBytes;
		readonly byte[] trailerBytes;
		readonly int[] headerScancodes;
		readonly int[] trailerScancodes;
		readonly int trackLength;
		readonly int trailerTimeout;
		/// <summary>
		/// Null when TrailerTimeout is 0; PreFilterMessage only arms it when the timeout is
		/// positive.
		/// </summary>
		readonly System.Threading.Timer trailerTimeoutTimer;
		readonly int hexToDecConversionStart;
		readonly int hexToDecConversionLength;
		readonly int decToHexConversionStart;
		readonly int decToHexConversionLength;
		SerialPort port;
		PollTimer timer;
		/// <summary>
		/// False until Enable runs; GenerateEvent drops scans while it is false.
		/// </summary>
		bool enabled;
		readonly bool forceToUpper;
		readonly bool manageShiftKeys;
		readonly bool interceptAllKeys;
		bool shiftDown;

		enum KeybStatus { Idle, ReadingHeader, ReadingData, ReadingTrailer };
		KeybStatus keybState;					// current keyboard status
		int headerByte;							// header byte waiting for
		int trailerByte;						// trailer byte waiting for
		private long lastKeyTimestamp;          //Timestamp of the last key arrived, to recognize keybstate changes

		readonly string cardPrefix = "";

		private readonly bool _ssiInterface;
		private readonly bool _handshakeAckNak;
		/// <summary>
		/// Consecutive NAKs sent by SendNAKResponse, reset on success or after the forced ACK.
		/// </summary>
		private int _errorCounter;

		private string keysBuffer = "";			// buffer to store temporary chars
		private readonly object keybLock = new object();	// guards keyboard scan state

		private int index = 0;
		/// <summary>
		/// Copied into each CardInfo raised; defaults to 0.
		/// </summary>
		public int Index
		{
			get
			{
				return index;
			}
			set 
			{ 
				index = value; 
			}
		}

	}
}
