using System;
using System.Globalization;
using System.Text;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.Devices.CardReaders
{
	/// <summary>
	/// Implementation of the "Magna Carta" RFID reader.
	/// </summary>
	/// <remarks>
	/// It's different from all the other readers because it's master, it needs
	/// commands to get results, and has a protocol based on hex strings.
	/// </remarks>
	public class CardReaderMagnaCarta : ICardReader
	{
		private SerialPort port;
		private PollTimer timer;
		private readonly DevManager owner;
		// If set, the only command that will be sent is the read card.
		private readonly bool readOnly;
		private readonly int extraInfoMode;
		private bool connected;
		// Contains the card number read the last time it was detected in the reader.
		// Reset (to null) when the card isn't there anymore.
		private ulong? lastCardNumber;

		private readonly byte[]   getStatusBits      = { 0x40 };
		private readonly byte[]   getLongCardNumberAndBalance = { 0x42 };
		/// <summary>
		/// Bytes 1-4 are overwritten with the card number before each send. The buffer is shared
		/// between polls.
		/// </summary>
		private readonly byte[]   getFrame = { 0x43, 0, 0, 0, 0, 0x01 };
		private readonly byte[]   getChipID = { 0x46 };

		private int index;

		public int Index
        {
            get { return index; }
            set { index = value; }
        }

		/// <summary>
		/// Gets raised when a card is presented to the reader, or removed.
		/// </summary>
		/// <remarks>
		/// On every poll, the reader is polled for status bits: when it reports that a
		/// card is in the antenna, and we've not already raised the event for that card,
		/// we raise the event, with a CardInfo instance that contains the card
		/// number as the first string of the Tracks array. When the card is removed,
		/// the event is raised with null.
		/// </remarks>
		public event CardReaderEvent CardEvent;
		/// <summary>
		/// Construct the reader.
		/// </summary>
		/// <param name="param">
		/// Contains the "Port" parameter (the gateway to the reader), and optionally
		/// "ReadOnly"=YES/NO (whether we're allowed to write the card balance).
		/// </param>
		public CardReaderMagnaCarta(DevManager dm, IniValue param)
		{
			owner = dm;
			port = new SerialPort(param.ValueOf("Port", null),
				"Card reader MagnaCarta", SerialPort.Handshaking.None);
			readOnly = param.ValueOf("ReadOnly", "No").ToUpper() == "YES";
			if (param.ValueOf("ExtraInfo", "").ToUpper() == "EVLELIX")
				extraInfoMode = 1;
			else
				extraInfoMode = 0;
			timer = new PollTimer(PollReader, this, port.DeviceName, 1000, 300);
			Trace.Log("{0} created on {1}", port.DeviceName, port.PortParameters);
		}

		~CardReaderMagnaCarta()
		{
			Close();
		}

		/// <summary>
		/// Close the serial port.
		/// </summary>
		///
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
		/// Enable the polling (resume, if disabled).
		/// </summary>
		public void Enable()
		{
			if (timer != null)
				timer.Start();
		}

		/// <summary>
		/// Disable the polling.
		/// </summary>
		public void Disable()
		{
			if (timer != null)
				timer.Stop();
		}

		/// <summary>
		/// Send a command to the reader, and wait for the response.
		/// </summary>
		/// <remarks>
		/// IMPIANTO DI TRASMISSIONE DEI FRAME
		/// I dati scambiati con la scheda di controllo tastiera sono organizzati in
		/// Frame.
		///
		/// Il Frame di avvio operazione ha il seguente formato:
		/// {STX}{CMD}{<DATA>}{ETX}{LRC}
		/// </remarks>
		/// <param name="command">Frame of commands (without lrc).</param>
		/// <param name="answer">Frame of response (without lrc).</param>
		/// <returns></returns>
		private bool SendCommand(byte[] command, out byte[] answer)
		{
			answer = null;
			var frame = new StringBuilder(command.Length + 4);
			frame.Append('\u0002');
			// The LRC starts at 0xFF and XORs the raw command bytes, not the hex text. For the
			// command 40 it is BF, so the frame sent is STX "40" ETX "BF".
			byte lrc = 0xff;
			for (var i = 0; i < command.Length; i++)
			{
				lrc ^= command[i];
				frame.Append(command[i].ToString("X2"));
			}
			frame.Append('\u0003');
			frame.Append(lrc.ToString("X2"));
			try
			{
				int n = 0;
				// Up to 5 sends. A timeout waiting for STX uses one attempt, and an ACK resets the
				// count to zero.
				while (n < 5)
				{
					port.ClearBuffers();
					port.Send(frame.ToString());
					// 0x40 is the status poll, sent on every cycle, so it is traced only at full
					// level.
					if (command[0] == 0x40)
						Trace.TrcFull("MAGNA<-{0}", frame.ToString(1, frame.Length - 4));
					else
						Trace.Trc("MAGNA<-{0}", frame.ToString(1, frame.Length - 4));

					while (true)
					{
						byte b;
						if (!port.WaitFor(out b, 300, 2))
						{
							n++;
							break;
						}
						string read;
						// The reply is hex text ending at ETX, followed by two hex characters of
						// LRC. A read failure here ends the exchange with no retry.
						if (!port.Read(out read, 300, '\u0003'))
						{
							connected = false;
							return false;
						}
						if (command[0] == 0x40 && read.StartsWith("8100"))
							Trace.TrcFull("MAGNA->{0}", read);
						else
							Trace.Trc("MAGNA->{0}", read);
						char[] c = new char[2];
						if (!port.Read(out c[0], 100) || !port.Read(out c[1], 100))
						{
							connected = false;
							return false;
						}
						// we've read the whole frame
						answer = new byte[read.Length / 2];
						lrc = 0xff;
						for (int i = 0; i < answer.Length; i++)
						{
							answer[i] = byte.Parse(read.Substring(i * 2, 2),
								NumberStyles.HexNumber);
							lrc ^= answer[i];
						}
						if (lrc != byte.Parse(c[0].ToString() + c[1], NumberStyles.HexNumber))
						{
							Trace.Trc("MAGNA: Invalid LRC received - Expected={0:X2}, received={1}{2}", lrc, c[0], c[1]);
							// A bad LRC leaves the inner loop and resends the command, using one
							// of the 5 attempts.
							n++;
							break;
						}
						// valid answer, check if it's an ack
						if (answer[0] >= 0xe0)
						{ // Ack received, continue waiting for the answer
							n = 0; // received ack resets the retries count
							continue;
						}
						// Answer received
						return true;
					}
				}
			}
			catch(Exception ex)
			{
				Trace.LogException(ex, "MAGNA: Error inside SendCommand prcedure", false);
			}

			// Any failure marks the reader as disconnected. The next poll then runs the connect
			// handshake again instead of the status poll.
			connected = false;
			return false;
		}

		/// <summary>
		/// Get the card number and balance using the RFC Machine commands.
		/// </summary>
		/// <param name="cardNumber">If the method succeds, contains the card ID.</param>
		/// <param name="balance">If the method succeds, contains the balance in cents.</param>
		/// <returns></returns>
		private bool GetCardAndBalance(out UInt64 cardNumber, out string chipID, out int balance)
		{
			cardNumber = 0;
			balance = 0;
			chipID = new string('0', 16);
			byte[] answer;
			if (!SendCommand(getLongCardNumberAndBalance, out answer))
				return false;
			if (answer.Length != 8 || answer[0] != 0x82)
				return false;
			// The card number is 4 bytes big-endian and the balance 3 bytes big-endian in cents.
			// For example, 00 01 86 A0 gives 100000 cents, which is 1000.00.
			cardNumber = (uint)((answer[1] << 24) | (answer[2] << 16) | (answer[3] << 8) | answer[4]);
			balance  = (answer[5] << 16) | (answer[6] << 8) | answer[7];
			// When the card number is 0 or 0xFFFFFFFF, the card is identified by its 16-hex-digit
			// chip serial, with the card number reported as 0. Otherwise chipID stays as 16 zeros.
			if (cardNumber == 0 || cardNumber == 0xffffffff)
			{
				// empty long card number, ID is the chipCard serial, let's read this one
				if (!SendCommand(getChipID, out answer))
					return false;
				if (answer.Length != 9 || answer[0] != 0x88)
					return false;
				chipID = "";
				for (int i = 1; i < 9; i++)
					chipID += answer[i].ToString("X2");
				cardNumber = 0;
			}
			return true;
		}

		/// <summary>
		/// Indica se la carta e' stata rimossa o il lettore non e' connesso.
		/// </summary>
		/// <returns></returns>
		public bool Eject()
		{
			// The card counts as ejected while the reader is disconnected, even if a card was last
			// seen.
			return !lastCardNumber.HasValue || !connected;
		}

		/// <summary>
		/// Registra gli importi accumulati nella sessione sulla carta.
		/// </summary>
		/// <remarks>
		/// Warning: even if this call fails, PollUser will ignore the situation, unless
		/// it puts the payment in error state. So this method should set the correct
		/// target state for PollUser/thread to leave the card in.
		/// </remarks>
		/// <param name="info"></param>
		public void CardWrite(CardInfo info)
		{
			if (readOnly)
			{
				info.WriteCardResult = CardInfo.WriteResult.CardIsDifferent;
				return;
			}

			info.WriteContinueResult = CardInfo.WriteContinue.MustContinue;
			bool wasActive = timer.Active;
			try
			{
				// Polling stops for the whole write so no status poll can interleave with this
				// exchange. The finally block restarts it, if it was running, on every path.
				if (!timer.Stop())
				{
					info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
					return;
				}
				if (!connected)
				{
					info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
					return;
				}
				if (!lastCardNumber.HasValue)
				// the card is'nt here anymore
				{
					info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
					return;
				}

				// CardID has the form "number.chip", as PollReader builds it. The card is read
				// again and must match, so a swapped card is not written.
				string[] cardAndChipId = info.CardID.Split('.');
				ulong cardNumber = UInt64.Parse(cardAndChipId[0]);
				string chipId = cardAndChipId[1];

				// read the balance and validations
				UInt64 t;
				string chip;
				int b;

				if (!GetCardAndBalance(out t, out chip, out b))
				{
					info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
					return;
				}
				if (t != cardNumber || chip != chipId)
				{
					// Wrong card
					info.WriteCardResult = CardInfo.WriteResult.CardIsDifferent;
					return;
				}

				// The new balance is converted to cents. For example, 12.34 becomes 1234. The
				// difference from the balance on the card chooses between a discharge and a
				// charge.
				int newBalance = Convert.ToInt32(info.NewBalance * 100);
				// Verifico quanto e' variato il credito
				int balanceChange = newBalance - b;
				if (balanceChange == 0)
				{
					info.WriteCardResult = CardInfo.WriteResult.WriteOk;
					return;
				}

				byte[] frame;
				// Uso il comando di Ricarica o di Prelievo a seconda che
				// mi sia arrivato un accumulo o uno sbuco.
				if (balanceChange < 0)
				{
					// discharge
					frame = new byte[9];
					// The discharge command 0x62 carries the card number in bytes 1-4 big-endian,
					// the amount in bytes 5-7 (24 bits), and payment mode 0.
					frame[0] = 0x62;
					for (int i = 4; i > 0; i--)
					{
						frame[i] = (byte)(cardNumber & 0xff);
						cardNumber >>= 8;
					}
					balanceChange = -balanceChange;
					for (int i = 7; i > 4; i--)
					{
						frame[i] = (byte)(balanceChange & 0xff);
						balanceChange >>= 8;
					}
					// Payment mode not relevant when it's a discharge
					frame[8] = 0;
				}
				else
				{
					// charge
					frame = new byte[4];
					// The charge command 0x60 carries only a 24-bit amount in bytes 1-3
					// big-endian. Only the low 3 bytes are sent, so a larger amount is truncated.
					frame[0] = 0x60;
					for (int i = 3; i > 0; i--)
					{
						frame[i] = (byte)(balanceChange & 0xff);
						balanceChange >>= 8;
					}
				}

				owner.WarningInformation(Trl.T("Writing on card:\nWait for the customer confirmation"));
				// The reader waits for the customer's confirmation before it answers, and the ACK
				// replies keep this call waiting meanwhile.
				if (SendCommand(frame, out frame))
				{
					// After an accepted reply, command 0x01 is sent as a second step. The write
					// counts as Success only if that step also gets an answer.
					if (frame[0] == 0x81 || frame[0] == 0x86)
					{ // AOP charge card OK
						if (SendCommand(new byte[]{ 0x01 }, out frame))
						{
							info.WriteCardResult = CardInfo.WriteResult.WriteOk;
							return;
						}
					}
				}

				// No answer from the reader
				if (frame == null || frame.Length == 0 || frame[0] >= 0xe0)
				{
					info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
					return;
				}

				// If we get here, something went wrong. Set the appropriate state and exit.
				switch (frame[0])
				{
					case 0x90: // invalid PIN
						info.WriteCardResult = CardInfo.WriteResult.NoOperation;
						info.WriteErrorMessage = Trl.T("Invalid pin entered");
						break;
					case 0x91: // operation not allowed into card
						info.WriteCardResult = CardInfo.WriteResult.NoOperation;
						info.WriteErrorMessage = Trl.T("Balance overflow or underflow");
						info.WriteContinueResult = CardInfo.WriteContinue.MustContinue;
						break;
					case 0x92: // card error
						info.WriteCardResult = CardInfo.WriteResult.NoOperation;
						info.WriteErrorMessage = Trl.T("Card error (h{0:X2}-h{1:X2})",
							frame[1], frame[2]);
						info.WriteContinueResult = CardInfo.WriteContinue.MustContinue;
						break;
					case 0x93: // anomaly
						info.WriteCardResult = CardInfo.WriteResult.NoOperation;
						info.WriteErrorMessage = Trl.T("Card malfunction");
						info.WriteContinueResult = CardInfo.WriteContinue.MustContinue;
						break;
					case 0x94: // Annullamento remoto scrittura
						info.WriteCardResult = CardInfo.WriteResult.NoOperation;
						info.WriteErrorMessage = Trl.T("Card write cancelled by the user");
						info.WriteContinueResult = CardInfo.WriteContinue.MustContinue;
						break;
					case 0x95: // Annullamento immissione PIN
						info.WriteCardResult = CardInfo.WriteResult.NoOperation;
						info.WriteErrorMessage = Trl.T("Pin input cancelled by the customer");
						info.WriteContinueResult = CardInfo.WriteContinue.MustContinue;
						break;
					case 0x96: // Card error operation corrected
						info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
						info.WriteContinueResult = CardInfo.WriteContinue.MustContinue;
						break;
					case 0x98: // token underflow (?)
						info.WriteCardResult = CardInfo.WriteResult.NoOperation;
						info.WriteErrorMessage = Trl.T("Token underflow");
						info.WriteContinueResult = CardInfo.WriteContinue.MustContinue;
						break;
					case 0x9b: // Token index not valid
						info.WriteCardResult = CardInfo.WriteResult.NoOperation;
						info.WriteErrorMessage = Trl.T("Invalid token index");
						info.WriteContinueResult = CardInfo.WriteContinue.MustContinue;
						break;
				}
			}
			finally
			{
				if (wasActive) timer.Start();
				owner.WarningClose();
			}
		}

		/// <summary>
		/// Timer callback that polls the reader to find out new cards, or removed ones.
		/// </summary>
		/// <param name="state"></param>
		private void PollReader(object state)
		{
			byte[] answer;

			if (!connected)
			{
				// The connect handshake is command 0x00, which must be answered by 0x80. On
				// success, the clock is set and this poll ends.
				if (SendCommand(new byte[1], out answer)
					&& answer.Length == 1 && answer[0] == 0x80)
					connected = true;
				if (connected)
				{
					// Data e ora attuali
					var msgCLOCK_SET = System.Text.Encoding.ASCII.GetBytes(
						string.Format("\x0003{0:yyyyMMddHHmmss}", DateTime.Now));
					SendCommand(msgCLOCK_SET, out answer);
				}
				return;
			}

			if (!SendCommand(getStatusBits, out answer))
				return;
			if (answer.Length != 2 || answer[0] != 0x81)
				return;
			if ((answer[1] & 0x01) == 0)
			{ // no card
				if (lastCardNumber != null)
				{
					lastCardNumber = null;
					CardEvent.Invoke(null);
					Trace.Trc("MagnaCarta->Card removed");
				}
				return;
			}

			// Card present
			UInt64 cardNumber;
			string chipID;
			int balance;
			if (!GetCardAndBalance(out cardNumber, out chipID, out balance))
				return;
			// A lastCardNumber of null never equals a value, so the first card read always raises
			// the event.
			if (cardNumber != lastCardNumber)
			{ // new card detected, raise the event
				int pricelevel = int.MaxValue;
				if (extraInfoMode == 1)
				{ // try to read EVLELIX extra info
					getFrame[1] = (byte)((cardNumber >> 24) & 0xff);
					getFrame[2] = (byte)((cardNumber >> 16) & 0xff);
					getFrame[3] = (byte)((cardNumber >> 8) & 0xff);
					getFrame[4] = (byte)((cardNumber) & 0xff);
					getFrame[5] = 0x01;
					if (!SendCommand(getFrame, out answer))
						return;
					// With extra info enabled, reply 0x83 carries the price level in bytes 13-16,
					// read as hex digits and parsed as decimal. Reply 0x9A is accepted without a
					// price level. Any other reply skips the event until a later poll.
					if (answer.Length < 1)
						return;
					if (answer[0] == 0x83 && answer.Length == 17)
					{
						if (!int.TryParse(string.Format("{0:X2}{1:X2}{2:X2}{3:X2}",
							answer[13], answer[14], answer[15], answer[16]), out pricelevel))
							return;
					}
					else
					if (answer[0] != 0x9a)
						return;
				}
				CardInfo info = new CardInfo(Index, true);
				// Fill in the information
				info.Tracks[0]  = string.Format("MAGNA.{0:0000000000}.{1}", cardNumber, chipID);
				if (!readOnly)
				{
					info.CardID = cardNumber + "." + chipID;
					info.CashBalance = ((decimal)balance) / 100;
					// 16777215 with scale 2 is 167772.15, the largest value the 3-byte balance
					// field holds.
					info.MaxCashBalance = new decimal(16777215, 0, 0, false, 2);
					if (pricelevel != int.MaxValue)
						info.CardPricelevelCode = pricelevel;
				}
				lastCardNumber = cardNumber;
				CardEvent(info);
			}
		}
	}
}
