using System.Windows.Forms;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.CardReaders
{
	/// <summary>
	/// Implementation of the QUAVORIX long-card reader.
	/// </summary>
	public class CardReaderChipX : ICardReader
	{
		private int index;

		public int Index
        {
            get { return index; }
            set { index = value; }
        }

		/// <summary>
		/// Invoked by the reader to inform the app about cards being presented or removed.
		/// </summary>
		public event CardReaderEvent CardEvent;

		/// <summary>
		/// Effettua la connessione al device settato nei parametri passati dall'INI.
		/// </summary>
		/// <param name="param"></param>
		public CardReaderChipX(IniValue param)
		{
			port = new SerialPort(param.ValueOf("Port", null),
				"Card reader ChipX", SerialPort.Handshaking.None);
			timer = new PollTimer(PollReader, this, port.DeviceName, 1000, 200);

			Trace.Log("{0} created on {1}", port.DeviceName, port.PortParameters);
		}

		~CardReaderChipX()
		{
			Close();
		}

		/// <summary>
		/// Close the serial port.
		/// </summary>
		public void Close()
		{
			if (timer != null)
				timer.Dispose();
			if (port != null)
				port.Close();
			timer = null;
			port = null;
		}

		/// <summary>
		/// Avvia il polling.
		/// </summary>
		public void Enable()
		{
			timer.Start();
		}

		/// <summary>
		/// Ferma il polling.
		/// </summary>
		public void Disable()
		{
			timer.Stop();
		}

		/// <summary>
		/// invia al reader un frame di dati.
		/// </summary>
		/// <remarks>
		/// Il chiamante risponsabile di evitare di intromettere richieste nel "mezzo" di un'altra
		/// richiesta-risposta.
		/// </remarks>
		/// <param name="frame"></param>
		private void SendFrame(Frame frame)
		{
			// Drops any stale bytes first, so the next GetFrame reads only the reply to this
			// frame.
			port.ClearBuffers();

			port.Send((byte)frame.Command);
			var asb = new System.Text.StringBuilder(100);
			asb.AppendFormat("CHIPX<-{0}", frame.Command);
			// A frame with no data is sent as the bare command byte, with no length and no LRC.
			// With data, the layout is command, length, data bytes, then an LRC that XORs only the
			// data bytes.
			if (frame.DataLen > 0)
			{
				port.Send(frame.DataLen);
				byte lrc = 0;
				for (var i = 0; i < frame.DataLen; i++)
				{
					port.Send(frame.Data[i]);
					lrc ^= frame.Data[i];
					asb.AppendFormat(" {0:X2}", frame.Data[i]);
				}
				port.Send(lrc);
			}
			// 'K' is the status poll sent about every cycle, so it goes to the full trace and
			// keeps the normal trace readable.
			if (frame.Command == 'K')
				Trace.TrcFull(asb.ToString());
			else
				Trace.Trc(asb.ToString());
		}

		/// <summary>
		/// Riceve un frame di risposta dal dispositivo.
		/// </summary>
		/// <remarks>
		/// Il chiamante e' responsabile di evitare di interporsi in una transazione gia' avviata.
		///
		/// Se il dispositivo ha trasmesso un ACK, la ricezione viene ignorata (ma registrata).
		/// </remarks>
		/// <param name="frame">Frame ricevuto.</param>
		/// <returns>true=ricezione completata correttamente.</returns>
		private bool GetFrame(out Frame frame)
		{
			frame = new Frame()
			{
				Command = '\0'
			};

			// Byte 6 (ACK) is skipped so the next byte starts the reply. Byte 21 (NAK) ends the
			// read as a failure.
			do
			{
				if (!port.Read(out frame.Command, 1000))
				{
					Trace.Trc("CHIPX: Timeout receiving command byte");
					return false;
				}

				if (frame.Command == 6)
					Trace.TrcFull("CHIPX: ACK received");

				if (frame.Command == 21)
				{
					Trace.Trc("CHIPX: NAK received");
					return false;
				}
			} while (frame.Command == 6);

			var asb = new System.Text.StringBuilder(100);
			asb.AppendFormat("CHIPX->{0}", frame.Command);

			if (!port.Read(out frame.ChipType, 100))
			{
				Trace.Log("CHIPX: timeout receiving chip type");
				return false;
			}
			asb.AppendFormat(" {0:X2}-", frame.ChipType);

			byte datalen;
			if (!port.Read(out datalen, 100))
			{
				Trace.Log("CHIPX: timeout receiving data len");
				return false;
			}
			// With a zero length Data stays null and the loop below does not run, so the frame
			// carries no data.
			if (datalen > 0)
				frame.Data = new byte[datalen];
			var lrc = 0;
			for (var ix = 0; ix < datalen; ix++)
			{
				if (!port.Read(out frame.Data[ix], 100))
				{
					Trace.Log("CHIPX: Incomplete data received");
					return false;
				}
				lrc ^= frame.Data[ix];
				asb.AppendFormat(" {0:X2}", frame.Data[ix]);
			}

			byte theLrc;
			if (!port.Read(out theLrc, 100))
			{
				Trace.Log("CHIPX: LRC not received");
				return false;
			}
			// The LRC covers only the data bytes, as in SendFrame. For data 01 02 it is 03.
			if (theLrc != lrc)
			{
				Trace.Log("CHIPX: invalid lrc");
				return false;
			}

			// '@' is the reply to the status poll, so it is traced only at full level, like 'K'.
			if (frame.Command == '@')
				Trace.TrcFull(asb.ToString());
			else
				Trace.Trc(asb.ToString());
			return true;
		}

		/// <summary>
		/// Send the initialize commands and reads the response.
		/// </summary>
		/// <remarks>
		/// The reader returns a very basic packet with no LRC, so we can't use GetFrame,
		/// and must read and dsplay the packet contents manually.
		/// </remarks>
		private void InitReader()
		{
			// The init exchange runs once per instance. Once readerInitialized is set, later polls
			// skip it.
			if (readerInitialized)
				return;
			port.ClearBuffers();
			SendFrame(new Frame('i'));
			string packet = "";
			char chIn;
			// Collects characters until a zero byte or a 500 ms gap. The text is only logged, and
			// a failed or empty reply still marks the reader as initialized.
			while (port.Read(out chIn, 500))
			{
				if (chIn == 0)
					break;
				packet += chIn;
			}
			Trace.Log("CHIPX Init: '{0}'", packet);
			readerInitialized = true;
		}

		private class Frame
		{
			public char Command;
			public byte ChipType;
			public byte[] Data;

			public Frame()
			{}

			public Frame(char command, params byte[] data)
			{
				Command = command;
				if (data.Length > 0)
					Data = data;
			}

			/// <summary>
			/// The length is cast to a byte, so callers must keep Data to 255 bytes or fewer.
			/// </summary>
			public byte DataLen => (byte)(Data == null ? 0 : Data.Length);
		};

		private readonly Frame checkStatusFrame = new Frame('K',
			            0x94);

		private SerialPort port;
		private PollTimer timer;
		private bool readerInitialized;
		private string currentCardNumber;

		/// <summary>
		/// Indica se la carta e' stata rimossa dal lettore.
		/// </summary>
		/// <returns></returns>
		public bool Eject()
		{
			return currentCardNumber == null;
		}

		/// <summary>
		/// Registra gli importi accumulati nella sessione sulla carta.
		/// </summary>
		/// <remarks>
		/// Nel caso delle ChipX non e' previsto che percorra il processo di registrazione,
		/// e' solo una carta di identificazione.
		/// </remarks>
		/// <param name="info"></param>
		public void CardWrite(CardInfo info)
		{
			info.WriteContinueResult = CardInfo.WriteContinue.MustContinue;
			info.WriteCardResult = CardInfo.WriteResult.CardIsDifferent;
		}

		private void PollReader(object state)
		{
			InitReader();
			SendFrame(checkStatusFrame);
			Frame answer;
			if (!GetFrame(out answer))
				return;
			// The status reply must be '@' with a single data byte. Any other reply leaves
			// currentCardNumber unchanged.
			if (answer.Command == '@' && (answer.DataLen == 1))
			{
				if (answer.Data[0] == 0x01)
				{
					// The card is read only once per presentation. It is not read again until a
					// poll sees the reader empty.
					if (currentCardNumber == null)
					{
						// New card
						SendFrame(new Frame('!'));
						if (!GetFrame(out answer))
							return;
						if (answer.Command != '!' || answer.ChipType == 0)
							return;
						// Asks for 17 bytes. The number is built from bytes 0-2 and 14-16, so 17
						// bytes is the minimum the reply can have.
						SendFrame(new Frame('R', 0x00, 0x00, 17));
						if (!GetFrame(out answer))
							return;
						if (answer.Command != 'R' || answer.DataLen != 17)
							return;
						var info = new CardInfo(Index, true);
						// Gives a 12-digit hex string. For example, bytes 01 02 03 ... 0E 0F 10
						// produce "0102030E0F10".
						info.Tracks[0]  = string.Format("{0:X2}{1:X2}{2:X2}{3:X2}{4:X2}{5:X2}",
							answer.Data[0],
							answer.Data[1],
							answer.Data[2],
							answer.Data[14],
							answer.Data[15],
							answer.Data[16]);
						currentCardNumber = info.Tracks[0];
						Trace.Log("CHIPX: card {0} read", currentCardNumber);
						// Removal below only clears the number and raises no event for this
						// reader.
						CardEvent(info);
					}
				}
				else
				{
					// No card in the reader
					if (currentCardNumber != null)
					{
						Trace.Log("CHIPX: Card removed");
						currentCardNumber = null;
					}
				}
			}
		}
	}
}
