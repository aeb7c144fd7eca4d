/*
 * Talks to a serial chip and magnetic card reader using binary frames. SendFrame wraps a command
 * body, sends it and waits for ACK or NAK. ReadFrame receives the reply frame, checks its LRC,
 * acknowledges it and extracts a two-character status. On each tick PollReader sends the detection
 * command and, depending on the reply, raises an event for magnetic tracks, an event for a newly
 * inserted chip card read by ReadChipcardData, or null once the chip card is gone. lastCardRead
 * records the reported chip card and drives Eject. CardWrite stops polling, rereads the card,
 * presents the PIN and writes back the changed data region.
 */
using System;
using System.Text;
using System.Threading;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Utilities;
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.Devices.CardReaders
{
	public class CardReaderSagem : ICardReader
	{
		/// <summary>
		/// A frame is SOH, four ASCII length digits, STX, the body, ETX and an LRC byte. ACK and
		/// NAK are single-byte replies.
		/// </summary>
		const byte SOH = 0x01;
		const byte ACK = 0x06;
		const byte STX = 0x02;
		const byte ETX = 0x04;
        const byte NAK = 0x15;
        private SerialPort port = null;
        private PollTimer timer = null;
        private int index = 0;
        private readonly bool disableExpirationDateCheck;
        /// <summary>
        /// The chip card last reported by PollReader. While it is non-null, no further chip event
        /// is raised and Eject returns false; it clears only when a poll reports no chip.
        /// </summary>
        private Chipcard lastCardRead = null;

		public event CardReaderEvent CardEvent;

        public int Index
        {
            get { return index; }
            set { index = value; }
        }

        public CardReaderSagem(IniValue param)
        {

            port = new SerialPort(param.ValueOf("Port", null), "Card reader Sagem", SerialPort.Handshaking.None);

            // Only the value "true", in any letter case, turns the check off, and PollReader then
            // leaves Expiration unset on chip events.
            if (param.ValueOf("DisableExpirationDateCheck", "").ToLower() == "true")
            {
                Trace.Log("!!!!!  Expiration Date Check Disable  !!!!");
                disableExpirationDateCheck = true;
            }


            timer = new PollTimer(PollReader, this, port.DeviceName, 1000, 100);

			Trace.Log("{0} created on {1}", port.DeviceName, port.PortParameters);
		}

		~CardReaderSagem()
		{
			Close();
		}

		public void Close()
		{
			if (timer != null)
				timer.Dispose();
			if (port != null)
				port.Close();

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

		private bool SendFrame(byte[] command)
		{
			// Stale input is cleared so the ACK or NAK awaited below belongs to this frame.
			port.ClearBuffers();
			// The frame has eight bytes beyond the body. For body 04 8F 00 00 it is 01 30 30 30 34
			// 02 04 8F 00 00 04 8F. The final 8F is the XOR of the body bytes and the ETX value,
			// because the header is excluded.
			byte[] buffer = new byte[command.Length + 8];

			// build frame
			buffer[0] = SOH;

			// message lenght bytes
			for (int i = 4, v = command.Length; i >= 1; i--)
			{
				// This writes the body length as decimal ASCII digits, filling from the last digit
				// back, so a length of 146 becomes '0','1','4','6'.
				buffer[i] = (byte)((v % 10) + 48);
				v /= 10;
			}
			buffer[5] = STX;

			byte lrc = 0; // lrc -> longitudinal redundancy byte
			StringBuilder hex_dump = new StringBuilder();
			for (int i = 0; i < command.Length; i++)
			{
				buffer[i + 6] = command[i];
				lrc ^= command[i];
				hex_dump.Append(command[i].ToString("X2"));
				if (i < command.Length - 1)
					hex_dump.Append(" ");
			}
			buffer[command.Length + 6] = ETX;
			lrc ^= ETX;
			buffer[command.Length + 7] = lrc;

			// Frames whose body starts with 0x01, the poll command, are traced only at full level.
			if (command[0] == 0x01)
				Trace.TrcFull("ML30<-'{0}'", hex_dump);
			else
				Trace.Trc("ML30<-'{0}'", hex_dump);

			// send the frame
			byte rxbyte;
			// The frame is resent up to three times while NAK comes back. A timeout or any other
			// byte ends the loop, and the method returns true only if ACK was the last byte
			// received.
			int tries = 0;
			do
			{
				port.Send(buffer);

				// attendo il riscontro
				port.WaitFor(out rxbyte, 5000, ACK, NAK);

				tries++;
			}
			while ((rxbyte == NAK) && (tries < 3));

			return rxbyte == ACK;
		}

		/// <summary>
		/// A frame is retried only on an LRC mismatch, by sending NAK and waiting for a fresh
		/// frame, up to three attempts. Any timeout or non-digit length byte returns false at once.
		/// On success ACK is sent and status is taken from body bytes 1 and 2 as characters.
		/// </summary>
		private bool ReadFrame(out byte[] answer, out string status, int timeout)
		{
			answer = null;
			status = "??";

			// make three attempts to get a valid frame
			for (int re_try = 0; re_try < 3; re_try++)
			{
				byte rxbyte;

				if (!port.WaitFor(out rxbyte, timeout, SOH)) // attendo l'SOH
				{
					Trace.Trc("ML30: Timeout waiting for SOH");
					return false;
				}

				int lenght = 0;
				for (int j = 0; j < 4; j++)
				{
					if (!port.Read(out rxbyte, 300))
					{
						Trace.Trc("ML30: Timeout waiting for frame lenght bytes");
						return false;
					}

					if ((rxbyte < '0') || (rxbyte > '9'))
					{
						Trace.Trc("ML30: invalid frame lenght digit 0x{0:X2}", rxbyte);
						return false;
					}

					// The four digits accumulate into the body length, so "0146" gives 146.
					lenght *= 10;
					lenght += rxbyte - '0';
				}

				if (!port.WaitFor(out rxbyte, 300, STX))  // waits for STX
				{
					Trace.Trc("ML30: Timeout waiting for STX");
					return false;
				}

				// reads all the message body bytes
				answer = new byte[lenght];
				byte lrc = 0;
				StringBuilder hex_dump = new StringBuilder();
				for (int j = 0; j < lenght; j++)
				{
					if (!port.Read(out rxbyte, 300))
					{
						Trace.Trc("ML30: Timeout reading message body bytes");
						return false;
					}

					answer[j] = rxbyte;
					hex_dump.Append(rxbyte.ToString("X2"));
					if (j < lenght - 1)
						hex_dump.Append(" ");

					lrc ^= rxbyte;
				}

				if (!port.WaitFor(out rxbyte, 300, ETX)) // waits for ETX
				{
					Trace.Trc("ML30: Timeout waiting for EOT");
					return false;
				}

				// The expected LRC is computed as in SendFrame, over the body and the ETX value.
				lrc ^= ETX;

				if (!port.Read(out rxbyte, 300))
				{
					Trace.Trc("ML30: Timeout waiting for lrc byte");
					return false;
				}

				if (rxbyte == lrc)
				{
					// frame is ok
					status = ((char)answer[1]).ToString() + ((char)answer[2]).ToString();
					port.Send(ACK);

					string hexDump = hex_dump.ToString();
					// The idle reply to a poll is traced only at full level.
					if (hexDump == "01 30 30 30 30 30 30 20 20 20")
						Trace.TrcFull("ML30->{0}", hexDump); 
					else
						Trace.Trc("ML30->{0}", hexDump);
					

					return true;
				}
				else
				{
					Trace.Trc("ML30: lrc error: received = {0}, expected = {1}", rxbyte, lrc);
				}

				port.Send(NAK);
			}

			return false;
		}

		/// <summary>
		/// Sends read command 04 8F 00 00 and accepts only a 146-byte reply that echoes 0x04 with
		/// status "00". Bytes 3 to 145 become Data[0..142]. Any other reply or exchange failure
		/// gives null.
		/// </summary>
		private Chipcard ReadChipcardData()
		{
			byte[] command = new byte[4] { 0x04, 0x8F, 0x00, 0x00 };

			if (!SendFrame(command))
				return null;

			if (!ReadFrame(out byte[] answer, out string status, 1000))
				return null;

			if ((answer[0] == 0x04) && (status == "00") && (answer.Length == 146))
			{
				Chipcard chipcard = new Chipcard();

				for (int i = 0; i <= 142; i++)
					chipcard.Data[i] = answer[3 + i];

				return chipcard;
			}

			return null;
		}

		/// <summary>
		/// Starting at body byte 7, the tracks are read as text separated by spaces, stopping after
		/// the third space or at the end of the answer. With bytes "12 34 56 " then A2, the tracks
		/// are "12", "34" and "56", and lastByte points at A2. Adjacent spaces produce empty
		/// tracks.
		/// </summary>
		private string[] ExtractIsoTracks(byte[] answer, out int lastByte)
		{
			string[] tracks = new string[3] { "", "", "" };
			lastByte = 7;
			int index = 0;
			while ((index < 3) && (lastByte < answer.Length))
			{
				if (answer[lastByte] == 32)
					index++;
				else
					tracks[index] += ((char)answer[lastByte]).ToString();

				lastByte++;
			}

			return tracks;
		}

		/// <summary>
		/// Nothing is sent to the reader. The result is true only when no chip card is currently
		/// recorded.
		/// </summary>
		public bool Eject()
		{
			return lastCardRead == null;
		}

        /// <summary>
        /// Sequence: stop polling, reread the card, check its ID, present the PIN (0x02), write
        /// Data[78..142] (0x03), then reread and compare those bytes. The polling timer is
        /// restarted in every case if it was running.
        /// </summary>
        public void CardWrite(CardInfo info)
        {
            // Choose survives only the early returns before the PIN step; later it is overwritten.
            info.WriteContinueResult = CardInfo.WriteContinue.Choose;

            bool wasActive = timer.Active;
            try
            {
                if (!timer.Stop())
                {
                    info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                    return;
                }

                Chipcard cardRead = ReadChipcardData();
                if (cardRead == null)
                {
                    info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                    return;
                }

                // The reread card must carry the same id as the CardInfo the caller is writing
                // for.
                if (info.CardID != cardRead.CardID)
                {
                    info.WriteCardResult = CardInfo.WriteResult.CardIsDifferent;
                    return;
                }

                // A non-zero DeleteOperationNum takes precedence over OperationNum.
                cardRead.OperationNumber = info.DeleteOperationNum != 0 ? info.DeleteOperationNum : info.OperationNum;
                cardRead.CashBalance = info.NewCashBalance;
                cardRead.VoucherBalance = info.NewVoucherBalance;
                cardRead.BonusBalance = info.NewBonusBalance;
                // These keys are the ones PollReader filled at insertion. A card whose stored
                // application name differed gets the defaults set there written onto it here.
                cardRead.ApplicationName = info["APPLICATION_NAME"].ToString();
                cardRead.VatPercent = Convert.ToDecimal(info["VATPERCENT"]); 
                cardRead.PrepayMode = (PrepayMode)Convert.ToInt16(info["PREPAY_MODE"]);
                // A missing PIN aborts before anything is sent to the card.
                if (info["PIN"] == null)
                {
                    info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                    info.WriteContinueResult = CardInfo.WriteContinue.Abort;
                    info.WriteErrorMessage = "PIN non definito: scrittura non possibile";
                    return;
                }

                byte[] command = new byte[4];
                command[0] = 0x02;
                // The PIN string must begin with six hex digits, packed into three bytes. For
                // example, "A1B2C3" gives command 02 A1 B2 C3; a shorter string throws.
                for (int i = 0; i < 3; i++)
                    command[i + 1] = Byte.Parse(info["PIN"].ToString().Substring(i * 2, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                SendFrame(command);
                byte[] answer;
                string status;

                // If ReadFrame fails, status stays "??" and falls to the switch default. A reply
                // for another command keeps that reply's status, so a card answering "04" yields
                // the PIN message.
                if (ReadFrame(out answer, out status, 1000) && (answer[0] == 0x02) && (status == "00"))
                {
                    // The write command holds 3, 0 and 78, then the 65 bytes Data[78..142], for 68
                    // bytes in total.
                    byte[] writeCommand = new byte[68];
                    writeCommand[0] = 3;
                    writeCommand[1] = 0;
                    writeCommand[2] = 78;
                    for (int j = 0; j < writeCommand.Length - 3; j++)
                        writeCommand[j + 3] = cardRead.Data[78 + j];
                    SendFrame(writeCommand);
                    // The write reply gets 5000 ms. Only status "00" leads to verification: the
                    // card is reread and bytes 78 to 142 are compared. A reread failure becomes
                    // KO2, the first differing byte gives KO1, and other statuses go straight to
                    // the switch.
                    if (ReadFrame(out answer, out status, 5000) && (status == "00"))
                    {
                        Chipcard cardCheck = ReadChipcardData();
                        if (cardCheck == null)
                            status = "KO2";
                        else
                        {
                            for (int k = 78; k <= 142; k++)
                            {
                                if (cardRead.Data[k] != cardCheck.Data[k])
                                {
                                    status = "KO1";
                                    break;
                                }
                            }
                        }
                    }
                }

                // Defaults for every status. Only "00" sets WriteOk. "03", "08", "KO1" and "KO2"
                // switch to MustContinue, while success leaves Abort in place.
                info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                info.WriteContinueResult = CardInfo.WriteContinue.Abort;

                switch (status)
                {
                    case "00":
                        info.WriteCardResult = CardInfo.WriteResult.WriteOk;
                        break;

                    case "01":
                        info.WriteErrorMessage = "Errore di sintassi nel comando";
                        break;

                    case "02":
                        info.WriteErrorMessage = "Timeout durante l'esecuzione del comando";
                        break;

                    case "03":
                        info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                        info.WriteContinueResult = CardInfo.WriteContinue.MustContinue;
                        break;

                    case "04":
                        info.WriteErrorMessage = "PIN errato";
                        break;

                    case "05":
                        info.WriteErrorMessage = "Tentativi PIN esauriti";
                        break;

                    case "06":
                        info.WriteErrorMessage = "Errore di scrittura sulla chip card";
                        break;

                    case "07":
                        info.WriteErrorMessage = "Errore di lettura dalla chip card";
                        break;

                    case "08":
                        info.WriteErrorMessage = "Scrittura parziale dei dati";
                        info.WriteContinueResult = CardInfo.WriteContinue.MustContinue;
                        break;

                    case "09":
                        info.WriteErrorMessage = "Lettura parziale dei dati";
                        break;

                    case "KO1":
                        info.WriteErrorMessage = "Errore verifica dati carta";
                        info.WriteContinueResult = CardInfo.WriteContinue.MustContinue;
                        break;

                    case "KO2":
                        info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                        info.WriteContinueResult = CardInfo.WriteContinue.MustContinue;
                        break;

                    default:
                        info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                        break;
                }
            }
            finally
            {
                if (wasActive) timer.Start();
            }
        }

        /// <summary>
        /// Sends the one-byte detection command. In the reply, byte 0 echoes the command, bytes 3
        /// to 5 flag each ISO track with '1', and byte 6 flags a chip card.
        /// </summary>
        private void PollReader(object state)
		{
			// triggers the detection
			byte[] command = new byte[1] { 1 };
			if (!SendFrame(command))
				return;

			if (!ReadFrame(out byte[] answer, out string status, 1000))
				return;

			if ((answer[0] == 1) && (status == "00"))
			{
				// When any track flag is set, the chip flag is not examined in this poll.
				if ((answer[3] == '1') || (answer[4] == '1') || (answer[5] == '1'))  // at least one ISO track is present
				{
					// Extracts the track content
					string[] tracks = ExtractIsoTracks(answer, out _);

					CardInfo cardInfo = new CardInfo(index, false);
					bool valid = false;
					// A track is kept only if it is flagged and non-empty, and it goes to
					// Tracks[1..3]. There is no previous-reading check, so an event is raised on
					// every poll that reports tracks.
					for (int i = 0; i < 3; i++)
					{
						if (((answer[3 + i] == '1') && (tracks[i].Length > 0)))
						{
							cardInfo.Tracks[i + 1] = tracks[i];
							valid = true;
						}
					}

					if (valid)
					{
						CardEvent(cardInfo);
						return;
					}
				}
				else if (answer[6] == '0')  // no chip card
				{
					// Removal is reported only for a chip card; magnetic reads never set
					// lastCardRead.
					if (lastCardRead != null) // but there's a previous reading
					{
						lastCardRead = null;
						Trace.Trc("Sagem: Card removed\n");
						CardEvent(null);
						return;
					}
				}
				else if (answer[6] == '1')  // chip card inserted
				{
					ExtractIsoTracks(answer, out int lastbyte);
					// 0xA2 right after the tracks is taken as the chip-present marker;
					// lastCardRead == null makes a card raise one event per insertion. lastbyte
					// may equal answer.Length, so it is checked against the length first.
					if ((lastbyte < answer.Length) && (answer[lastbyte] == 0xA2) && (lastCardRead == null))
					{
						// A failed chip read raises no event and leaves lastCardRead null, so the
						// next poll tries again.
						Chipcard data = ReadChipcardData();
						if (data != null)
						{
							CardInfo cardInfo = new CardInfo(index, true);
							cardInfo.EnableSpecialPrepayment = CardInfo.SpecialPrepaymentBehaviour.WildCardAccepted;
							cardInfo.CardID = data.CardID;
							// Track 0 joins issuer, card number, company code and employee number
							// with dots.
							cardInfo.Tracks[0] = string.Format("{0}.{1}.{2}.{3}", data.Issuer, data.CardNumber, data.CompanyCode, data.EmployeeNum);
							cardInfo.CashBalance = data.CashBalance;
							cardInfo.VoucherBalance = data.VoucherBalance;
							cardInfo.BonusBalance = data.BonusBalance;

							if (!this.disableExpirationDateCheck)
								cardInfo.Expiration = data.Expiration;

                            // Balance limits are set to the decimal extremes for chip cards.
                            cardInfo.MaxCashBalance = decimal.MaxValue;
                            cardInfo.MaxVoucherBalance = decimal.MaxValue;
                            cardInfo.MaxBonusBalance = decimal.MaxValue;
                            cardInfo.MinCashBalance = decimal.MinValue;
                            cardInfo.MinVoucherBalance = decimal.MinValue;
                            cardInfo.MinBonusBalance = decimal.MinValue;
                            // The offered operation number is one above the stored one. CardWrite
                            // writes back whatever OperationNum the caller leaves in info.
                            cardInfo.OperationNum = data.OperationNumber + 1;
                            cardInfo["ISSUER"] = data.Issuer;
                            cardInfo["CARDNUMBER"] = data.CardNumber;
                            // Any card whose application name is not QUAVORIX4 gets QUAVORIX4, VAT
                            // -1 and PreCollectedVAT. CardWrite then stores these values on the
                            // card.
                            if (data.ApplicationName != "QUAVORIX4")
                            {
                                cardInfo["APPLICATION_NAME"] = "QUAVORIX4";
                                cardInfo["VATPERCENT"] = -1;
                                cardInfo["PREPAY_MODE"] = PrepayMode.PreCollectedVAT;
                            }
                            else
                            {
                                cardInfo["APPLICATION_NAME"] = data.ApplicationName;
                                cardInfo["VATPERCENT"] = data.VatPercent;
                                cardInfo["PREPAY_MODE"] = data.PrepayMode;
                            }
                            // The card is recorded before the event, so Eject returns false inside
                            // the handler.
                            lastCardRead = data;

							CardEvent(cardInfo);
						}
					}
				}
			}
		}
	}
}
