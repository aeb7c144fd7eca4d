/*
 * Drives a chip card reader over a serial port with a text protocol: each command is ASCII text
 * ending in CR, and each reply is CR-terminated text, which may be followed by a fixed block of
 * binary card data and another CR. A PollTimer calls PollReader, which only reads incoming frames
 * and turns either a non-ATLK text frame or an ATLK00 chip image into a CardInfo for CardEvent.
 * CardWrite and Eject stop the timer so their own command and reply exchanges do not compete with
 * the poller for the port, then restart it. lastCardRead holds the last decoded chip image and is
 * what Eject checks.
 */
using System;
using System.Text;
using System.Threading;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.CardReaders
{
	public class CardReaderKT10 : ICardReader
	{
		private QUAVORIX.FrontEnd.IO.Ports.SerialPort port;

		private PollTimer timer;

		/// <summary>
		/// Set from the DisableExpirationDateCheck ini value; when true, PollReader leaves
		/// CardInfo.Expiration unset.
		/// </summary>
		private readonly bool disableExpirationDateCheck;

		/// <summary>
		/// Last chip image decoded by PollReader; Eject clears it only after a fresh read finds no
		/// card, and while it is non-null Eject reports the card as still present.
		/// </summary>
		private Chipcard lastCardRead;

		public event CardReaderEvent CardEvent;

		private int index;
		public int Index
		{
			get { return index; }
			set { index = value; }
		}

		public CardReaderKT10(IniValue param)
		{
			// The port name comes from the Port ini value, and the port uses no hardware
			// handshaking.
			port = new QUAVORIX.FrontEnd.IO.Ports.SerialPort(param.ValueOf("Port", null), "Card reader KT10", QUAVORIX.FrontEnd.IO.Ports.SerialPort.Handshaking.None);

			timer = new PollTimer(PollReader, this, port.DeviceName, 1000, 100);

			// The local shadows the field, so the field is assigned through this; only the text
			// 'true', in any letter case, enables the flag.
			string disableExpirationDateCheck = param.ValueOf("DisableExpirationDateCheck", "");
			if (disableExpirationDateCheck.ToLower() == "true")
			{
				Trace.Log("!!!!!  Expiration Date Check Disable  !!!!");
				this.disableExpirationDateCheck = true;
			}


			//Inizialize device
			SendFrame("ATLF", null);
			// The ATLF reply is read as plain text with a 1000 ms wait; a failure is only logged,
			// so construction succeeds even when the device does not answer.
			byte[] answerData;
			String answer;
			if (ReadFrame(out answer, out answerData, 0, 1000))
				Trace.Log("{0} created on {1}\n{2}", port.DeviceName, port.PortParameters, answer.TrimEnd());
			else
				Trace.Log("KT10: device not inizializated; return answer: {0}", answer);
		}

		~CardReaderKT10()
		{
			// The finalizer runs Close so the timer and the port are released even if the owner
			// never calls Close.
			Close();
		}

		public void Close()
		{
			if (timer != null)
				timer.Dispose();
			if (port != null)
				port.Close();
			// With both fields null after Close, the null checks in Enable, Disable and Eject turn
			// those calls into no-ops.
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
			if (timer != null)
				timer.Stop();
		}


		#region Read

		/// <summary>
		/// Sends the command as ASCII followed by CR and, when data is non-empty, waits 50 ms
		/// before sending the raw bytes. The input buffers are cleared first so that a stale frame
		/// left by the poller is not taken as the reply to this command.
		/// </summary>
		private void SendFrame(string command, byte[] data)
		{
			port.ClearBuffers();
			port.Send(command);
			port.Send(0x0D);		// CR=13D
			StringBuilder trace = new StringBuilder();
			trace.AppendFormat("KT10<-{0}", command);
			if (data != null && data.Length > 0)
			{
				for (int idx = 0; idx < data.Length; idx++)
					trace.AppendFormat(" {0:X2}", data[idx]);
				Thread.Sleep(50);
				port.Send(data);
			}
			Trace.Trc(trace.ToString());
		}

		/// <summary>
		/// Reads one frame: text up to CR (the CR is dropped) or until answerLen characters arrive,
		/// then, if binary bytes are expected, exactly that many bytes and a closing CR.
		/// expectedBinaryBytes of 0 means text only, up to 1000 characters; a positive value caps
		/// the text at 6 characters; -1 lets the text decide. A read timeout returns false, with
		/// answer holding the characters received so far.
		/// </summary>
		private bool ReadFrame(out string answer, out byte[] data, int expectedBinaryBytes, int timeout)
		{
			answer = "";
			data = null;
			int answerLen = 1000;
			if (expectedBinaryBytes > 0)
				answerLen = 6;
			char data1;
			do
			{
				if (!port.Read(out data1, timeout))
					return false;
				if (data1 != 0x0D)
					answer += data1.ToString();
				// Only the first character waits for the caller's timeout and every later one
				// waits 500 ms, so PollReader's 0 applies only to the start of a frame.
				timeout = 500;
				// Handle special command ATLK000000 ... expect 0x100 bytes answer
				if (expectedBinaryBytes < 0 && answer == "ATLK00")
				{
					// Example: in -1 mode, once the six characters 'ATLK00' have arrived,
					// answer.Length equals answerLen, the loop ends and 0x100 (256) binary bytes
					// are read next; any other reply stays plain text.
					answerLen = 6;
					expectedBinaryBytes = 0x100;
				}
			} while (data1 != 0x0D && answer.Length < answerLen);
			if (expectedBinaryBytes > 0)
			{
				data = new byte[expectedBinaryBytes];
				for (int idx = 0; idx < expectedBinaryBytes; idx++)
				{
					if (!port.Read(out data[idx], 500))
					{
						Trace.Trc("KT10 - Incomplete binary frame read, received {0} bytes", idx - 1);
						return false;
					}
				}
				// The binary block must be followed by a CR within 1000 ms; otherwise the whole
				// frame counts as failed.
				if (!port.WaitFor(out data1, 1000, '\r'))
				{
					Trace.Trc("KT10 - No CR after binary data received");
					return false;
				}
			}

			StringBuilder trace = new StringBuilder();
			if (data != null)
			{
				for (int idx = 0; idx < data.Length; idx++)
				{
					trace.Append(" ");
					trace.Append(data[idx].ToString("X2"));
				}
			}
			Trace.Trc("KT10->{0}{1}", answer, trace);

			return true;
		}

		/// <summary>
		/// Copies bytes 0 through 0x8E (143 bytes) of the received image into a new Chipcard, so
		/// data must hold at least 0x8F bytes, which the 256-byte ATLK00 block does. A null array,
		/// which ReadFrame leaves for text-only replies, gives null.
		/// </summary>
		private Chipcard ReadChipcardData(byte[] data)
		{
			if (data == null)
				return null;
			else
			{
				Chipcard chipCard = new Chipcard();
				for (int idx = 0; idx <= 0x8E; idx++)
					chipCard.Data[idx] = data[idx];
				return chipCard;
			}
		}

		#endregion

		#region Eject

		/// <summary>
		/// Sends no eject command and only reports whether the card has gone. With a card on
		/// record, it pauses polling, reads the card again and forgets it when the read returns
		/// nothing. The finally block restarts the timer on every path, including the early return.
		/// </summary>
		public bool Eject()
		{
			if (lastCardRead != null && timer != null)
			{
				try
				{
					if (!timer.Stop(true))
						// Timer not stopped, we cannot eject. Try again later!
						return true;
					if (GetCardData() == null)
						lastCardRead = null;
				}
				finally
				{
					timer.Start();
				}
			}
			return (lastCardRead == null);
		}

		#endregion

		#region Write

		/// <summary>
		/// Requests the card image with ATLK000000256 and reads the reply in -1 mode, so an ATLK00
		/// reply brings the 256-byte block. Any other reply, or a failed read, yields null, which
		/// callers treat as no card.
		/// </summary>
		private Chipcard GetCardData()
		{
			Chipcard chipCard = null;

			SendFrame("ATLK000000256", null);
			string answer;
			byte[] answerData;
			if (ReadFrame(out answer, out answerData, -1, 1000))
			{
				if (answer == "ATLK00")
					chipCard = ReadChipcardData(answerData);
				else
					Trace.Trc("KT10: Answer error from device: {0}", answer);
			}
			return chipCard;
		}

		public void CardWrite(CardInfo info)
		{
			// MustContinue is the starting result and is kept by the early returns; the write path
			// switches to Abort, and specific reply codes then restore MustContinue.
			info.WriteContinueResult = CardInfo.WriteContinue.MustContinue;
			// Remembers whether polling was running, so that finally restarts the timer only in
			// that case.
			bool wasActive = timer.Active;
			try
			{
				if (!timer.Stop())
				{
					// Timer not stopped, we cannot write. Try again later!
					info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
					return;
				}
				//read data
				Chipcard chipcard = GetCardData();
				if (chipcard == null)
				{
					info.WriteCardResult = CardInfo.WriteResult.CardNotPresent;
					return;
				}
				// Check card id
				if (info.CardID != chipcard.CardID)
				{
					// Nothing is written unless the card in the slot is the one that info
					// describes.
					info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
					return;
				}

				// Prepare new data
				chipcard.OperationNumber = info.DeleteOperationNum != 0 ? info.DeleteOperationNum : info.OperationNum;
				chipcard.CashBalance = info.NewCashBalance;
				chipcard.VoucherBalance = info.NewVoucherBalance;
				chipcard.BonusBalance = info.NewBonusBalance;
				// PollReader fills these three info entries on each read, using either the card's
				// own values or the defaults for a card from another application.
				chipcard.ApplicationName = info["APPLICATION_NAME"].ToString();
				chipcard.VatPercent = Convert.ToDecimal(info["VATPERCENT"]);
				chipcard.PrepayMode = (PrepayMode)Convert.ToInt16(info["PREPAY_MODE"]);
				if (info["PIN"] == null)
				{
					info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;			// card read error (different Pin)
					info.WriteContinueResult = CardInfo.WriteContinue.Abort;
					info.WriteErrorMessage = "PIN non definito: scrittura non possibile";
				}
				else
				{
					//write data
					string command = string.Format("ATLK001{0:000}{1:000}{2}", 0x4E, 0x41, info["PIN"]);
					// The payload is chipcard.Data[0x4E..0x8E], 65 bytes since 0x4E + 0x41 - 1 =
					// 0x8E, read after the properties above have been assigned.
					byte[] writeData = new byte[0x41];
					for (int idx = 0; idx < writeData.Length; idx++)
						writeData[idx] = chipcard.Data[0x4E + idx];
					SendFrame(command, writeData);

					string answer;
					byte[] answerData;
					// The reply to the write is text only, with up to 5000 ms allowed for the
					// first character.
					if (ReadFrame(out answer, out answerData, 0, 5000))
					{
						// Characters 4 and 5 of the reply hold the status code, for example '00'
						// in 'ATLK00'.
						if (answer.Substring(4, 2) == "00")
						{
							//verify data
							Chipcard newChipcard = GetCardData();
							if (newChipcard == null)
								answer = "ATLKAA";
							else
							{
								for (int idx = 0x4E; idx <= 0x8E; idx++)
								{
									if (chipcard.Data[idx] != newChipcard.Data[idx])
									{
										answer = "ATLKBB";
										break;
									}
								}
							}
						}
					}
					else
						answer = "ATLKCC";
					// Every case starts from GenericWriteError with Abort. Only '00' reports
					// success, and '05', '06', '07', 'BB' and 'AA' switch to MustContinue; 'CC'
					// and unknown codes fall to default and stay aborted.
					info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;			// card read error (different Pin)
					info.WriteContinueResult = CardInfo.WriteContinue.Abort;
					switch (answer.Substring(4, 2))
					{
						case "00":
							info.WriteCardResult = CardInfo.WriteResult.WriteOk;
							break;
						case "01":
							info.WriteErrorMessage = "Errore di sintassi nel comando";
							break;
						case "02":
							info.WriteErrorMessage = "Scrittura in area protetta";
							break;
						case "03":
							info.WriteErrorMessage = "PIN errato";
							break;
						case "04":
							info.WriteErrorMessage = "Carta Bloccata: numero tentativi invio PIN esauriti";
							break;
						case "05":
							info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;			// card read error (different Pin)
							info.WriteContinueResult = CardInfo.WriteContinue.MustContinue;
							break;
						case "06":
							info.WriteErrorMessage = "Carta estratta durante scrittura dati";
							info.WriteContinueResult = CardInfo.WriteContinue.MustContinue;
							break;
						case "07":
							info.WriteErrorMessage = "Carta inserita non correttamente";
							info.WriteContinueResult = CardInfo.WriteContinue.MustContinue;
							break;
						case "08":
							info.WriteErrorMessage = "Offset dati errato";
							break;
						case "09":
							info.WriteErrorMessage = "Time-out in ricezione";
							break;
						case "BB":
							info.WriteErrorMessage = "Errore verifica dati carta";
							info.WriteContinueResult = CardInfo.WriteContinue.MustContinue;
							break;
						case "AA":
							info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;			// card read error (different Pin)
							info.WriteContinueResult = CardInfo.WriteContinue.MustContinue;
							break;
						default:
							info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;			// card read error (different Pin)
							break;
					}
				}
			}
			finally
			{
				if (wasActive) timer.Start();
			}
		}

		#endregion

		/// <summary>
		/// Runs on the timer and sends nothing: it reads a frame that the reader sends on its own,
		/// in -1 mode with a 0 ms wait for the first character, and returns when ReadFrame fails.
		/// </summary>
		private void PollReader(object state)
		{
			string answer;
			byte[] answerData;
			if (!ReadFrame(out answer, out answerData, -1, 0))
				return;
			// A reply that does not start with ATLK is passed on as text in Tracks[2] of a
			// CardInfo created with false; an ATLK00 reply carries the chip image.
			if (!answer.StartsWith("ATLK"))
			{
				CardInfo info = new CardInfo(index, false);
				info.Tracks[2] = answer;
				CardEvent(info);
			}
			else if (answer.StartsWith("ATLK00"))
			{
				Chipcard chipCard = ReadChipcardData(answerData);
				if (chipCard != null)
				{
					CardInfo info = new CardInfo(index, true);

					info.EnableSpecialPrepayment = CardInfo.SpecialPrepaymentBehaviour.WildCardAccepted;
					info.CardID = chipCard.CardID;
					info.Tracks[0] = string.Format("{0}.{1}.{2}.{3}", chipCard.Issuer, chipCard.CardNumber, chipCard.CompanyCode, chipCard.EmployeeNum);
					info.CashBalance = chipCard.CashBalance;
					info.VoucherBalance = chipCard.VoucherBalance;
					info.BonusBalance = chipCard.BonusBalance;
					if (!disableExpirationDateCheck)
					{
						info.Expiration = chipCard.Expiration;
					}

					// The balance limits are set to the decimal extremes, so this reader imposes
					// no bound.
					info.MaxCashBalance = decimal.MaxValue;
					info.MaxVoucherBalance = decimal.MaxValue;
					info.MaxBonusBalance = decimal.MaxValue;
					info.MinCashBalance = decimal.MinValue;
					info.MinVoucherBalance = decimal.MinValue;
					info.MinBonusBalance = decimal.MinValue;

					// The card stores the last operation number, and the next operation uses that
					// number plus one.
					info.OperationNum = chipCard.OperationNumber + 1;
					info["ISSUER"] = chipCard.Issuer;
					info["CARDNUMBER"] = chipCard.CardNumber;
					// A card written by another application gets the defaults VAT -1 and
					// PreCollectedVAT, and the name QUAVORIX4, which CardWrite then stores on the
					// card.
					if (chipCard.ApplicationName != "QUAVORIX4")
					{
						info["APPLICATION_NAME"] = "QUAVORIX4";
						info["VATPERCENT"] = -1;
						info["PREPAY_MODE"] = PrepayMode.PreCollectedVAT;
					}
					else
					{
						info["APPLICATION_NAME"] = chipCard.ApplicationName;
						info["VATPERCENT"] = chipCard.VatPercent;
						info["PREPAY_MODE"] = chipCard.PrepayMode;
					}

					// Recorded so that Eject knows a card is in the reader.
					lastCardRead = chipCard;

					CardEvent(info);
				}
			}
			else
			{
				Trace.Trc("KT10: Error code reading frame. Code: {0}", answer);
			}
		}
	}
}
