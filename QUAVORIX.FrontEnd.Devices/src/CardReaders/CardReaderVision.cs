/*
 * Drives a card reader over a serial port with a framed protocol in which every exchange is STX,
 * length, command (CM), access code (AC), data and an XOR checksum, built by SendFrame and parsed
 * by GetFrame. A poll timer calls PollReader, which polls the reader, reads the card once when it
 * appears and raises CardEvent with a CardInfo, then raises it with null on removal. CardWrite
 * stops that timer, rereads the card, sends a load, sale or VALI write frame and maps the reply
 * onto the CardInfo results. The field lastCardNumber, holding NoCard when no card is present, is
 * the state shared by polling, writing and Eject.
 */
using System;
using System.Text;
using System.Threading;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.CardReaders {
	public class CardReaderVision : ICardReader {
		/// <summary>
		/// In-memory form of one protocol frame; Len counts data bytes only, so the length byte on
		/// the wire is Len + 3, and Data is fixed at 50 bytes, to which GetFrame clamps Len.
		/// </summary>
		class Frame {
			public byte Len;
			public byte CM;
			public byte AC;
			public readonly byte[] Data;
			public byte Lrc;

			// Fields containing decoded data
			public int CardNum;
			/// <summary>
			/// These decoded fields are filled only by DecodeSegmentAndAck; amounts are big-endian
			/// raw values divided by 100.
			/// </summary>
			public decimal Balance;
			public decimal BalanceLimit;
			public int CT, SCT, CAT, PL;
			public UInt32 Currency;
			public decimal Bonus;

			public Frame() : this(0, 0) {
			}
			/// <summary>
			/// CardNum starts as NoCard so a frame whose reply never decodes a card number can be
			/// recognised, as CardWrite does after its read attempts.
			/// </summary>
			public Frame(byte cm, byte ac) {
				AC = ac;
				CM = cm;
				Data = new byte[50];
				CardNum = NoCard;
			}
		}

		SerialPort port;
		PollTimer timer;
		int index;
		/// <summary>
		/// Ticks of the last frame sent; SendFrame keeps at least 1,000,000 ticks (100 ms) between
		/// frames.
		/// </summary>
		long lastCommandTick;
		readonly bool _bonusBalance; //default = false
		/// <summary>
		/// Scales amounts between currency and raw card units in the VALI write and poll paths;
		/// DecodeSegmentAndAck divides by a fixed 100 instead.
		/// </summary>
		readonly decimal _balanceDivisor; //default = 100
		readonly bool _userDataPricelevel; //default = false
		/// <summary>
		/// Card number currently reported as present, or NoCard; set by PollReader and checked by
		/// CardWrite and Eject.
		/// </summary>
		int lastCardNumber;
		const int NoCard = int.MaxValue;
		/// <summary>
		/// When set, CardWrite refuses to write and Standard-mode polling reports only the track of
		/// a card.
		/// </summary>
		readonly bool readOnly;
		enum ReaderMode { Standard, KS1, KS1_3, VALI_SEG }
		enum CardField { PL, CAT, CT, SCT }
		/// <summary>
		/// Chooses which decoded card byte becomes CardPricelevelCode in Standard mode.
		/// </summary>
		CardField pricelevelField;
		readonly bool extendedTrack;
		ReaderMode readerMode;
		
		#region Protokoll consts
		const byte STX = 0x02;
		const byte CM_POLL = 0x32;
		const byte AC_POLL = 0x00;
		const byte AC_ACK = 0x01;
		const byte CM_CASH = 0x01;
		const byte AC_REQUEST = 0x01;
		const byte AC_INCREASE = 0x02;
		const byte AC_DECREASE = 0x03;
		const byte AC_CASHABORT = 0x07;
		const byte AC_COMMON_SEGMENT = 0x14;
		const byte AC_COMMON_SEGMENT_OFF = 0x15;
		const byte AC_VALI_READ = 0x65;
		const byte AC_VALI_WRITE = 0x68;
		const byte CM_KS1 = 0x04;
		const byte AC_KS1_READ = 0x03;
		const byte CM_ACKNAK = 0x07;
		const byte AC_NACK = 0x00;
		#endregion

		public event CardReaderEvent CardEvent;

		public int Index { get { return index; } set { index = value; } }

		/// <summary>
		/// Reads the settings, sends one common segment on or off frame and reads a single reply
		/// without checking it, then creates the poll timer, which Enable and Disable start and
		/// stop.
		/// </summary>
		public CardReaderVision(DevManager owner, IniValue param) {
			owner.ToString();
			port = new SerialPort(param.ValueOf("Port"), "Card reader Vision", SerialPort.Handshaking.None);
			readOnly = param.ValueOf("ReadOnly", "NO").ToUpper() == "YES";
			bool commOff = param.ValueOf("CommonSegment", "ON").ToUpper() == "OFF";
			_bonusBalance = param.ValueOf("BonusBalance", "No").ToUpper() == "YES";
			_balanceDivisor = Convert.ToDecimal(param.ValueOf("BalanceDivisor", "100"));
			_userDataPricelevel = param.ValueOf("UserDataPricelevel", "No").ToUpper() == "YES";

			int pollFrequency = 100;
			// KS1 and KS1_3 force read-only and the common segment on; they and VALI pass 200
			// instead of 100 as the last PollTimer argument.
			switch(param.ValueOf("Mode", "Standard").ToUpper()) {
            case "KS1":
		    readerMode = ReaderMode.KS1;
                readOnly = true;
                commOff = false;
                pollFrequency = 200;
                break;
            case "KS1_3":
		    readerMode = ReaderMode.KS1_3;
                readOnly = true;
                commOff = false;
                pollFrequency = 200;
                break;
            case "VALI": readerMode = ReaderMode.VALI_SEG;
                pollFrequency = 200;
                break;
            default: readerMode = ReaderMode.Standard;
                break;
			}

			// ExtendedTrack makes Standard mode read a KS1 frame after the card and prefix its
			// values to the track text.
			extendedTrack = param.ValueOf("ExtendedTrack", "").ToUpper() == "YES";
			switch (param.ValueOf("PricelevelField", "PL").ToUpper()) {
			case "CAT": pricelevelField = CardField.CAT; break;
			case "CT": pricelevelField = CardField.CT; break;
			case "SCT": pricelevelField = CardField.SCT; break;
			default: pricelevelField = CardField.PL; break;
			}

			// Setting the tick to now makes the first SendFrame wait the full 100 ms gap.
			lastCommandTick = DateTime.Now.Ticks;
			Frame f;

			if(commOff)
				f = new Frame(CM_CASH, AC_COMMON_SEGMENT_OFF);
			else
				f = new Frame(CM_CASH, AC_COMMON_SEGMENT);
			SendFrame(f);
			GetFrame(f);

			timer = new PollTimer(PollReader, this, port.DeviceName, 1000, pollFrequency);

			Trace.Log("{0} created on {1}", port.DeviceName, port.PortParameters);
			lastCardNumber = NoCard;
		}
		/// <summary>
		/// The finalizer and explicit Close share one cleanup; the null checks and nulling make
		/// repeated calls do nothing.
		/// </summary>
		~CardReaderVision() {
			Close();
		}

		public void Close() {
			if(timer != null)
				timer.Dispose();
			if(port != null)
				port.Close();
			timer = null;
			port = null;
		}

		public void Enable() {
			if(timer != null)
				timer.Start();
		}

		public void Disable() {
			if(timer != null)
				timer.Stop();
		}

		/// <summary>
		/// Logs a frame in readable form, e.g. a load of 250 units logs as VISION&lt;-Len=03
		/// CM=cash AC=load 00 00 FA; plain poll and ACK frames go to Trace.TrcFull, all others to
		/// Trace.Trc.
		/// </summary>
		void DumpFrame(string direction, Frame frame) {
			var sb = new StringBuilder(50);
			sb.AppendFormat("VISION{0}Len={1:00} CM=", direction, frame.Len);

			#region Command Code
			switch(frame.CM) {
			case CM_CASH: sb.Append("cash"); break;
			case CM_ACKNAK: sb.Append("aknk"); break;
			case CM_POLL: sb.Append("poll"); break;
			default: sb.AppendFormat("{0:X4}", frame.CM); break;
			}
			#endregion

			#region Access Code
			// The CM switch picks which AC names apply; unknown codes stay as a four-digit hex
			// value.
			string ac = frame.AC.ToString("X4");
			switch(frame.CM) {
			case CM_CASH:
				switch(frame.AC) {
				case AC_REQUEST: ac = "req "; break;
				case AC_INCREASE: ac = "load"; break;
				case AC_DECREASE: ac = "sale"; break;
				case AC_CASHABORT: ac = "err!"; break;
				}
				break;
			case CM_POLL:
				switch(frame.AC) {
				case AC_POLL: ac = "poll"; break;
				case AC_ACK: ac = "ack "; break;
				}
				break;
			case CM_ACKNAK:
				switch(frame.AC) {
				case AC_NACK: ac = "nack"; break;
				case AC_ACK: ac = "ack "; break;
				}
				break;
			}
			#endregion

			sb.Append(" AC=" + ac);

			for(int i = 0; i < frame.Len; i++)
				sb.AppendFormat(" {0:X2}", frame.Data[i]);

			if(frame.CM == CM_POLL && frame.AC == AC_POLL)
				Trace.TrcFull(sb.ToString());
            else if (frame.CM == CM_ACKNAK && frame.AC == AC_ACK)
                Trace.TrcFull(sb.ToString());
            else
                Trace.Trc(sb.ToString());
		}

		/// <summary>
		/// Waits out the 100 ms gap, handles any frame left waiting on the port, then writes STX,
		/// LEN = Len + 3, CM, AC, the data and the LRC, Len + 5 bytes in all.
		/// </summary>
		void SendFrame(Frame frame) {
			var b = new byte[60];

			while(DateTime.Now.Ticks - lastCommandTick < 1000000)
				Thread.Sleep(5);

			// Clean up possiblity open frames
			var f = new Frame();
			// The read with timeout -1 picks up a frame the reader sent on its own; a cash abort
			// or KS1 read frame is acknowledged with a poll ACK through a nested SendFrame that
			// repeats this check, and the gap is waited out again before the caller's frame goes
			// out.
			if(GetFrame(f, -1)) {
				Trace.Trc("Vision: Unexpected frame received");
				if((f.CM == CM_CASH && f.AC == AC_CASHABORT) || (f.CM == CM_KS1 && f.AC == AC_KS1_READ)) {
					// if an unexpected transaction frame has been built, acknowledge it
					var rf = new Frame(CM_POLL, AC_ACK);
					SendFrame(rf);
					while(DateTime.Now.Ticks - lastCommandTick < 1000000)
						Thread.Sleep(5);
				}
			}

			// Build the frame as byte array
			b[0] = STX;
			b[1] = (byte)(frame.Len + 3);
			b[2] = frame.CM;
			b[3] = frame.AC;

			for(int i = 0; i < frame.Len; i++)
				b[i + 4] = frame.Data[i];
			// The LRC is the XOR of every byte from STX through the last data byte; a poll with no
			// data gives 02^03^32^00 = 33.
			frame.Lrc = 0x00;

			for(int i = 0; i < frame.Len + 4; i++)
				frame.Lrc ^= b[i];

			b[4 + frame.Len] = frame.Lrc;

			DumpFrame("<-", frame);
			port.Send(b, frame.Len + 5);

			lastCommandTick = DateTime.Now.Ticks;
		}

		bool GetFrame(Frame frame) {
			return GetFrame(frame, 1000);
		}
		/// <summary>
		/// Fails when no STX arrives within timeout, when any later byte takes over 2000 ms, or on
		/// a checksum mismatch; the frame's fields are overwritten even when false is returned.
		/// </summary>
		bool GetFrame(Frame frame, int timeout) {
			if(!port.WaitFor(out byte b, timeout, STX))
				return false;
			var lrc = STX;

			if(!port.Read(out frame.Len, 2000)) {
				Trace.Trc("VISION: Timeout receiving LEN byte");
				return false;
			}
			lrc ^= frame.Len;
			// The checksum already includes the LEN byte as received; the subtraction turns it
			// into a data count, so a LEN byte of 19 means 16 data bytes.
			frame.Len -= 3;
			if(frame.Len > frame.Data.Length)
				frame.Len = (byte)frame.Data.Length;

			if(!port.Read(out frame.CM, 2000)) {
				Trace.Trc("VISION: Timeout receiving CM byte");
				return false;
			}
			lrc ^= frame.CM;

			if(!port.Read(out frame.AC, 2000)) {
				Trace.Trc("VISION: Timeout receiving AC byte");
				return false;
			}
			lrc ^= frame.AC;

			for(int i = 0; i < frame.Len; i++) {
				if(!port.Read(out frame.Data[i], 2000)) {
					Trace.Trc("VISION: Timeout receiving DATA bytes");
					return false;
				}
				lrc ^= frame.Data[i];
			}

			if(!port.Read(out frame.Lrc, 2000)) {
				Trace.Trc("VISION: Timeout receiving LRC byte");
				return false;
			}
			// Logging happens before the checksum test, so frames with a bad LRC still appear in
			// the trace.
			DumpFrame("->", frame);

			if(lrc != frame.Lrc) {
				Trace.Trc("VISION: Last frame LRC is not correct");
				return false;
			}
			return true;
		}

		/// <summary>
		/// Picks the cash segment layout by data length (16, 15 or 11 bytes, or a VALI read reply)
		/// and then always sends a poll ACK, so callers rely on this call to acknowledge. Balance
		/// is the first three bytes over 100: 00 27 10 gives 10000, i.e. 100.00.
		/// </summary>
		void DecodeSegmentAndAck(Frame frame) {
			frame.Balance = ((frame.Data[0] << 16) | (frame.Data[1] << 8) | frame.Data[2]) / 100.0M;
			// The VALI bonus sits at bytes 16 and 17, past the end of the 16-byte layout.
			if(frame.AC == AC_VALI_READ)
				frame.Bonus = ((frame.Data[16] << 8) | frame.Data[17]) / 100.0M;

			// Other lengths leave CardNum unchanged, which is NoCard for a fresh frame.
			if(frame.Len == 16 || frame.AC == AC_VALI_READ) {
				frame.CardNum = (frame.Data[3] << 24) | (frame.Data[4] << 16) | (frame.Data[5] << 8) | frame.Data[6];
				frame.CT = frame.Data[7];
				frame.SCT = frame.Data[8];
				frame.CAT = frame.Data[9];
				frame.PL = frame.Data[10];
				frame.Currency = (UInt32)((frame.Data[11] << 8) | frame.Data[12]);
				frame.BalanceLimit = ((frame.Data[13] << 16) | (frame.Data[14] << 8) | frame.Data[15]) / 100.0M;
			}
			else if(frame.Len == 15) {
				frame.CardNum = (frame.Data[3] << 16) | (frame.Data[4] << 8) | frame.Data[5];
				frame.CT = frame.Data[6];
				frame.SCT = frame.Data[7];
				frame.CAT = frame.Data[8];
				frame.PL = frame.Data[9];
				frame.Currency = (UInt32)((frame.Data[10] << 8) | frame.Data[11]);
				frame.BalanceLimit = ((frame.Data[12] << 16) | (frame.Data[13] << 8) | frame.Data[14]) / 100.0M;
			}
			else if(frame.Len == 11) {
				// The 11-byte layout puts currency and limit first and a 16-bit card number last.
				frame.Currency = (UInt32)((frame.Data[4] << 8) | frame.Data[5]);
				frame.BalanceLimit = ((frame.Data[6] << 16) | (frame.Data[7] << 8) | frame.Data[8]) / 100.0M;
				frame.CardNum = (frame.Data[9] << 8) | frame.Data[10];
			}

			// Ack the cash segment
			var rf = new Frame(CM_POLL, AC_ACK);
			SendFrame(rf);
		}
		
		/// <summary>
		/// True when polling is not running; otherwise true only when no card is recorded as
		/// present.
		/// </summary>
		public bool Eject() {
			if(timer == null || !timer.Active)
				return true;
			return lastCardNumber == NoCard;
		}
		/// <summary>
		/// Read-only mode aborts with DoNotWriteAgain; a failed timer stop, no card or a different
		/// card end early; outside VALI mode an unchanged balance returns WriteOk without sending
		/// anything.
		/// </summary>
		public void CardWrite(CardInfo info) {
			if(readOnly) {
				info.WriteContinueResult = CardInfo.WriteContinue.Abort;
				info.WriteCardResult = CardInfo.WriteResult.DoNotWriteAgain;
				return;
			}

			Trace.Trc("CardWrite: NewBalance={0}, NewBonus={1}, PL={2}, CashBalance={3}, NewCashBalance={4}", info.NewBalance, info.BonusBalance, info.CardPricelevelCode, info.CashBalance, info.NewCashBalance);

			info.WriteContinueResult = CardInfo.WriteContinue.Choose;

			bool wasActive = timer.Active;
			try {
				// The poll timer is stopped so that PollReader does not interleave frames on the
				// port. The finally block restarts it if it was running.
				if(!timer.Stop()) {
					info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
					return;
				}

				if(lastCardNumber == NoCard) {
					info.WriteCardResult = CardInfo.WriteResult.NoAnswer;
					return;
				}

				Frame f = new Frame();
				// Up to five reads, stopping at the first reply that echoes the request; f keeps
				// whatever the last attempt decoded.
				for (int attempts=0; attempts<5; attempts++)
					if(ReadCardData(f))
						break;

				if(f.CardNum == NoCard) {
					info.WriteCardResult = CardInfo.WriteResult.NoAnswer;
					return;
				}
				// The card must match the CardID reported by PollReader, compared as decimal text.
				if(info.CardID != f.CardNum.ToString()) {
					info.WriteCardResult = CardInfo.WriteResult.CardIsDifferent;
					return;
				}

				// Outside VALI mode the amount is the absolute difference in hundredths:
				// NewBalance 12.50 over Balance 10.00 gives 250, sent as increase bytes 00 00 FA.
				int amount = (int)Math.Round(Math.Abs(info.NewBalance- f.Balance) * 100.0M);
				f.CM = CM_CASH;
				f.Len = 3;

				byte action = 0x00; 
				// VALI writes (0x68 equals AC_VALI_WRITE) send seven bytes: the whole cash balance
				// scaled by _balanceDivisor, a flag byte starting at 0x01, the price level and the
				// 16-bit bonus. Flag 4 is added when bonus handling is on and the bonus changed,
				// flag 2 when new-pricelevel is given, which also replaces the price level byte.
				if (readerMode == ReaderMode.VALI_SEG)
				{
					action = 0x68;
					f.Len = 7;
					amount = Convert.ToInt32(Math.Abs(info.NewCashBalance * _balanceDivisor));
					var bonus = Convert.ToInt32(Math.Abs(info.NewBonusBalance * _balanceDivisor));
					f.Data[3] = 0x01;
					f.Data[4] = (byte)info.CardPricelevelCode;
					f.Data[5] = (byte)((bonus >> 8) & 0xFF);
					f.Data[6] = (byte)(bonus & 0xFF);
					if (_bonusBalance && (info.BonusBalance != info.NewBonusBalance)) 
						f.Data[3]|= 4;
					if (info["new-pricelevel"] != null)
					{
						f.Data[4] = Convert.ToByte(info["new-pricelevel"]); 
						f.Data[3]|= 2;
					}
				}
				else if (info.NewBalance > f.Balance)
				{
					action = AC_INCREASE;
					f.Len = 3;
				}
				else if (info.NewBalance < f.Balance)
				{
					action = AC_DECREASE;
					f.Len = 3;
				}
				else
				{
					info.WriteCardResult = CardInfo.WriteResult.WriteOk;
					return;
				}

				f.AC = action;
				
				// Amounts are sent as 24 bits; the masks drop any higher bits.
				f.Data[0] = (byte)((amount >> 16) & 0xFF);
				f.Data[1] = (byte)((amount >> 8) & 0xFF);
				f.Data[2] = (byte)(amount & 0xFF);
				SendFrame(f);

				// Waits up to 15 s; DecodeSegmentAndAck acknowledges whatever frame arrived before
				// its CM is checked.
				if(GetFrame(f, 15000)) {
					DecodeSegmentAndAck(f);
					if(f.CM == CM_CASH) {
						if(f.AC == action) {
							// The VALI check scales the decoded balance back: with divisor 10, raw
							// 1234 decodes to 12.34, and 12.34 * 100 / 10 = 123.4 matches a
							// NewCashBalance of 123.4.
							if ((f.Balance * 100 / _balanceDivisor == info.NewCashBalance) && readerMode == ReaderMode.VALI_SEG)
							{
								info.WriteCardResult = CardInfo.WriteResult.WriteOk;
								Trace.Trc("VISION: New balance {0:N} written. AC={1}", amount, f.AC);
							}
							else if ((f.Balance == info.NewBalance) && readerMode != ReaderMode.VALI_SEG)
							{
								info.WriteCardResult = CardInfo.WriteResult.WriteOk;
								Trace.Trc("VISION: New balance {0:N} written. AC={1}", info.NewBalance, f.AC);
							}
							else
							{
								info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
								info.WriteContinueResult = CardInfo.WriteContinue.MustContinue;
								info.WriteErrorMessage = Trl.T("The new balance ({0:N}) is not the expected one ({1:N})", f.Balance, readerMode == ReaderMode.VALI_SEG ? info.NewCashBalance : info.NewBalance);
							}
						}
						else if(f.AC == AC_CASHABORT) {
							Trace.Trc("Cash-Abort");
							info.WriteCardResult = CardInfo.WriteResult.NoAnswer;
							info.WriteContinueResult = CardInfo.WriteContinue.MustContinue;
						}
						else {
							// Any other AC is taken as a reader error code; these errors abort
							// instead of asking to continue.
							string err;
							switch(f.AC) {
							case 5: err = Trl.T("No Cash segment available"); break;
							case 6: err = Trl.T("Invalid Cash segment version'"); break;
							case 9: err = Trl.T("Taufdaten fehler"); break;
							case 12: err = Trl.T("Currency of card is different from DT"); break;
							case 13: err = Trl.T("Balance overflow or underflow"); break;
							case 14: err = Trl.T("Cash segment is corrupted"); break;
							default: err = Trl.T("Unknown error"); break;
							}

							Trace.Trc("Card write error: err={0}", f.AC);
							info.WriteErrorMessage = string.Format(Trl.T("Vision error {0}" + "\n" + "{1}", f.AC, err));
							info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
							info.WriteContinueResult = CardInfo.WriteContinue.Abort;
						}
					}
					else {
						//waiting for customer/card insertion or wrong frame transmit back
						info.WriteCardResult = CardInfo.WriteResult.NoAnswer;
						info.WriteContinueResult = CardInfo.WriteContinue.MustContinue;
					}
				}
				else {
					info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
					info.WriteContinueResult = CardInfo.WriteContinue.MustContinue;
				}
			} finally {
				if (wasActive) timer.Start();
			}
		}
		/// <summary>
		/// Sends an empty cash request (a VALI read in VALI mode) and returns true only when the
		/// reply echoes that code; any cash reply is decoded and acknowledged, and its values stay
		/// in the passed frame.
		/// </summary>
		bool ReadCardData(Frame frame) {
			frame.CM = CM_CASH;
			frame.AC = (readerMode == ReaderMode.VALI_SEG) ? AC_VALI_READ : AC_REQUEST;
			frame.Len = 0;
			
			SendFrame(frame);

			if(GetFrame(frame, 2000))
				if(frame.CM == CM_CASH) {
					DecodeSegmentAndAck(frame);
					if(frame.AC == AC_REQUEST || frame.AC == AC_VALI_READ)
						return true;
				}
			return false;
		}
		/// <summary>
		/// Both branches treat an ACK/NAK reply whose first data byte is 0x01 as a card present and
		/// any other as absent; a card is reported only on the change from NoCard, and removal only
		/// once. Other replies, or none, change nothing.
		/// </summary>
		void PollReader(object state) {
			int bonus = 0;
			int balance = 0;
			byte pricelevel = 0;
			Frame txFrame;

			if(readerMode == CardReaderVision.ReaderMode.Standard) {
				// send Poll command and wait for response
				txFrame = new Frame(CM_POLL, AC_POLL);
				SendFrame(txFrame);
				if(GetFrame(txFrame)) {
					if(txFrame.CM == CM_ACKNAK) {
						#region Card detected
						if(txFrame.Data[0] == 0x01) {
							// ReadCardData overwrites txFrame with the card data used below; on
							// failure lastCardNumber stays NoCard and the read repeats on the next
							// poll.
							if(lastCardNumber == NoCard && ReadCardData(txFrame)) {
								string extText = "";
								// CC is bytes 11 and 12 of the KS1 reply; CC 42, PL 1, CAT 2, CT
								// 3, SCT 4 give the prefix 00042.001.002.003.004. A missing KS1
								// reply leaves the poll before lastCardNumber is set, so the whole
								// read repeats.
								if(extendedTrack) {
									int CC;
									Frame cmd = new Frame(CM_KS1, AC_KS1_READ);
									SendFrame(cmd);
									if(GetFrame(cmd)) {
										CC = cmd.Data[11] * 256 + cmd.Data[12];
										var f = new Frame(CM_POLL, AC_ACK);
										SendFrame(f);
									}
									else
										return;
									extText = string.Format("{0:00000}.{1:000}.{2:000}.{3:000}.{4:000}.", CC, txFrame.PL, txFrame.CAT, txFrame.CT, txFrame.SCT);
								}

								lastCardNumber = txFrame.CardNum;
								Trace.Log("VISION: Card read");
								var info = new CardInfo(index, true);
								// Track text is VISION, the optional prefix and the card number
								// padded to ten digits, e.g. VISION0000012345.
								info.Tracks[0] = string.Format("VISION{0}{1:0000000000}", extText, txFrame.CardNum);
								if(!readOnly) {
									info.CardID = txFrame.CardNum.ToString();
									info.CashBalance = txFrame.Balance;
									info.MaxCashBalance = txFrame.BalanceLimit;
									switch (pricelevelField) {
									case CardField.CAT: info.CardPricelevelCode = txFrame.CAT; break;
									case CardField.CT: info.CardPricelevelCode = txFrame.CT; break;
									case CardField.SCT: info.CardPricelevelCode = txFrame.SCT; break;
									default: info.CardPricelevelCode = txFrame.PL; break;
									}
								}
								CardEvent(info);
							}
						}
						else {
							// Removal raises CardEvent(null) and returns the state to NoCard.
							if(lastCardNumber != NoCard) {
								Trace.Log("VISION: Card removed");
								lastCardNumber = NoCard;
								CardEvent(null);
							}
						}
						#endregion
					}
				}
			}
			else {
				// send Poll command and wait for response
				txFrame = new Frame(CM_POLL, AC_POLL);
				SendFrame(txFrame);
				if(GetFrame(txFrame)) {
					if(txFrame.CM == CM_ACKNAK) {
						#region Card detected
						if(txFrame.Data[0] == 0x01) {
							// KS1 and KS1_3 read with a KS1 command, VALI with a VALI cash read;
							// the reply is acknowledged before its content is checked.
							if(lastCardNumber == NoCard) {
								if(readerMode == ReaderMode.VALI_SEG)
									txFrame = new Frame(CM_CASH, AC_VALI_READ);
								else
									txFrame = new Frame(CM_KS1, AC_KS1_READ);
								SendFrame(txFrame);

								if(GetFrame(txFrame, 2000)) {
									// Ack the read frame
									var rf = new Frame(CM_POLL, AC_ACK);
									SendFrame(rf);

									if(txFrame.CM != CM_KS1 && txFrame.CM != CM_CASH)
										return;

									// The card number's bytes depend on the reply's AC; for a cash
									// request reply in KS1_3, bytes 12 34 05 give 0x051234 =
									// 332340, while KS1 uses only the first two bytes.
									switch(txFrame.AC) {
									case AC_KS1_READ:
										lastCardNumber = txFrame.Data[19] << 16 | txFrame.Data[20] << 8 | txFrame.Data[21];
										break;
									case AC_REQUEST:
										if(readerMode == ReaderMode.KS1)
											lastCardNumber = txFrame.Data[0] << 8 | txFrame.Data[1];
										else
											lastCardNumber = txFrame.Data[2] << 16 | txFrame.Data[0] << 8 | txFrame.Data[1];
										break;
									case AC_VALI_READ:
										balance = (txFrame.Data[0] << 16) | (txFrame.Data[1] << 8) | txFrame.Data[2];
										bonus = (txFrame.Data[16] << 8) | txFrame.Data[17];
										pricelevel = txFrame.Data[10];
										lastCardNumber = txFrame.Data[3] << 24 | txFrame.Data[4] << 16 | txFrame.Data[5] << 8 | txFrame.Data[6];
										break;
									default:
										return;
									}

									Trace.Log("PLUGIN: Card read");

									var info = new CardInfo(index, true);
									Trace.Trc("Cardreader-Plugin: AC={0}", txFrame.AC);
									// Only a VALI reply fills balances; both maximums are a fixed
									// 65500 raw units, 655.00 with divisor 100, and the price
									// level is passed only when UserDataPricelevel is set.
									if(txFrame.AC == AC_VALI_READ) {
										info.CardID = lastCardNumber.ToString();
										info.CashBalance = balance / _balanceDivisor;
										info.MaxCashBalance = 65500 / _balanceDivisor;
										if (_userDataPricelevel)
											info.CardPricelevelCode = pricelevel;
										info.BonusBalance = bonus / _balanceDivisor;
										info.MaxBonusBalance = 65500 / _balanceDivisor;
									}
									info.Tracks[0] = string.Format("VISION{0:0000000000}", lastCardNumber);
									CardEvent(info);
								}
							}
						}
						else {
							if(lastCardNumber != NoCard) {
								Trace.Log("VISION: Card removed");
								lastCardNumber = NoCard;
								CardEvent(null);
							}
						}
						#endregion
					}
				}
			}
		}
	}
}
