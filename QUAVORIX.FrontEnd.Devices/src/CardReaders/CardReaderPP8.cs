/*
 * Drives a serial card terminal that reads magnetic tracks and a memory chip card and has a
 * two-line, 16-character display. Commands go out as "AT", the command text, a hex XOR checksum
 * and CR, and ReadFrame parses replies of the same shape. A PollTimer calls PollReader, which
 * sends queued display text, re-sends the "BA" status request after a second of silence, and turns
 * "BA0" replies into CardEvent calls: track data, a decoded chip card, or null on removal.
 * lastCardRead holds the inserted chip card across the poll callback, Eject and CardWrite. Eject
 * and CardWrite take InstanceLocker and stop the timer before talking to the terminal themselves.
 */
using System;
using System.Globalization;
using System.Threading;
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.CardReaders
{
    public class CardReaderPP8 : ICardReader
    {

        /// <summary>
        /// Settings come from the ini section. "DisableExpirationDateCheck" is compared
        /// case-insensitively to "true" and "ReadOnly" to "YES", so a missing key leaves both off.
        /// </summary>
        public CardReaderPP8(IniValue param)
        {

            port = new SerialPort(param.ValueOf("Port", null), "Card reader PP8", SerialPort.Handshaking.None);

            if (param.ValueOf("DisableExpirationDateCheck", "").ToLower() == "true")
            {
                Trace.Log("!!!!!  Expiration Date Check Disabled !!!!");
                disableExpirationDateCheck = true;
            }

            readOnly = (param.ValueOf("ReadOnly", "No").ToUpper() == "YES");

            // The timer must exist before ClearDisplay runs, because Display reads timer.Active to
            // choose between queueing the text and sending it.
            timer = new PollTimer(new TimerCallback(PollReader), this, port.DeviceName,1000,100);
            ClearDisplay();
            Trace.Log("{0} created on {1}", port.DeviceName, port.PortParameters);
        }

        /// <summary>
        /// Releases the timer and port if the owner never called Close.
        /// </summary>
        ~CardReaderPP8()
        {
            Close();
        }
        /// <summary>
        /// Both fields are nulled, so a second call does nothing further; after Close, methods that
        /// use port or timer would hit null.
        /// </summary>
        public void Close()
        {
            if (timer != null)
            {
                timer.Dispose();
            }
            if (port != null)
            {
                port.Close();
            }

            timer = null;
            port = null;
        }

        public void Enable()
        {
            // After Close the timer is null, so Enable and Disable do nothing.
            if (timer != null)
            {
                timer.Start();
            }
        }

        public void Disable()
        {
            if (timer != null)
            {

                timer.Stop();
            }
        }

        private void SendFrame(string frame)
        {
            // Stale input is dropped first, so the next ReadFrame sees the answer to this frame.
            port.ClearBuffers();
            string lrc;
            // The checksum is the XOR of every character from index 2 onward, skipping the
            // two-letter command, and is written as two hex digits. Two-character frames such as
            // "BA", "BE" or "ZC" go out as "ATBA" plus CR, with no checksum.
            if (frame.Length > 2)
            {
                int l = 0;
                for (int i = 2; i < frame.Length; i++)
                {
                    l ^= (byte)frame[i];
                }
                lrc = l.ToString("X2");
            }
            else
            {
                lrc = "";
            }

            port.Send(@"AT");
            port.Send(frame);
            port.Send(lrc);
            port.Send(0x0D);
            Trace.Trc("PP8<-'AT {0}'", frame);
        }

        /// <summary>
        /// Returns the reply without "AT", CR or checksum. It needs an 'A' within timeout, then a
        /// 'T' within 500 ms, then each further character within 500 ms until CR.
        /// </summary>
        private bool ReadFrame(out string frame, int timeout)
        {
            frame = "";
            char c;


            if (!port.WaitFor(out c, timeout, 'A'))
            {
                return false;
            }

            if (!port.WaitFor(out c, 500, 'T'))
            {
                return false;
            }

            do
            {
                if (!port.Read(out c, 500))
                {
                    return false;
                }
                // A 'T' anywhere in the body makes the read fail, so any reply whose body contains
                // 'T' is rejected.
                if (c =='T')
                {
                    return false;
                }
                if (c != 0x0D)
                {
                    frame += c;
                }

            } while (c != 0x0D);

            // A valid reply needs at least the two-letter command plus one status character, such
            // as "ZC0".
            if (frame.Length < 3)
            {
                Trace.Trc("PP8: Short frame received 'AT{0}'", frame);
                return false;
            }

            byte recvLrc;
            byte calcLrc;
            // A three-character reply carries no checksum. Longer replies end in two hex digits,
            // which are stripped here. If they are not hex, byte.Parse throws FormatException to
            // the caller.
            if (frame.Length == 3)
            {
                recvLrc = 0;
                calcLrc = 0;
            }
            else
            {
                recvLrc = byte.Parse(frame.Substring(frame.Length - 2, 2), NumberStyles.AllowHexSpecifier);
                frame = frame.Substring(0, frame.Length - 2);
                calcLrc = 0;
                // The received checksum skips the command and status characters and starts at
                // index 3, unlike SendFrame. Example: "XY01203" gives recv 0x03, frame "XY012",
                // and calc '1'^'2' = 0x31^0x32 = 0x03, so it is accepted.
                for (int i = 3; i < frame.Length; i++)
                {
                    calcLrc ^= (byte) frame[i];
                }
            }
            if (calcLrc == recvLrc)
            {
                Trace.Trc("PP8->'AT {0}'", frame);

                return true;
            }

            Trace.Trc("PP8: LrcError: recv {0:X2}, calc {1:X2} 'AT{2}' \n", recvLrc, calcLrc, frame);

            return false;
        }

        private string AlignLeftRight(string left, decimal right)
        {
            // The amount is formatted with the "N" number format and the Trl.LocalFormat provider.
            return AlignLeftRight(left, right.ToString("N", Trl.LocalFormat));
        }

        private string AlignLeftRight(string left, string right)
        {
            // This pads right so the line totals 16 characters: "Saldo" (5) plus "12.50" padded to
            // 11. A left part over 16 characters makes PadLeft throw ArgumentOutOfRangeException.
            // A right part that is too long makes the line exceed 16, and Display then truncates
            // it.
            return left + right.PadLeft(16 - left.Length, ' ');
        }

        private void ClearDisplay()
        {
            Display("", "");
        }

        private void Display(string line1, string line2)
        {
            // Each line is forced to exactly 16 characters, so "AA01" is always followed by 32
            // display characters.
            if (line1.Length > 16)
            {
                line1 = line1.Substring(0, 16);
            }
            else
            {
                line1 = line1.PadRight(16, ' ');
            }

            if (line2.Length > 16)
            {
                line2 = line2.Substring(0, 16);
            }
            else
            {
                line2 = line2.PadRight(16, ' ');
            }

            // While polling is active, the lines are only stored, and PollReader sends them on its
            // next tick.
            if (timer.Active)
            {
                displayLine1 = line1;
                displayLine2 = line2;
                executeDisplay = true;
                return;
            }

            // Any pending command is cleared first. The terminal's reply to "AA01" is read and
            // discarded.
            AbortCommand();
            SendFrame(@"AA01" + line1 + line2);
            string frame;
            ReadFrame(out frame,1000);
        }

        private void AbortCommand()
        {
            string frame;
            // "ZC" is sent repeatedly while replies to other commands keep arriving, which
            // consumes them. The loop ends on a reply starting with "ZC" or when none arrives
            // within a second.
            do
            {
                SendFrame(@"ZC");
            } while (ReadFrame(out frame,1000) && !frame.StartsWith(@"ZC"));
        }

        private void RequestCard()
        {
            SendFrame(@"BA");
            // PollReader compares against this timestamp to re-send the request after a second
            // without a frame.
            lastRequest = DateTime.Now.Ticks;
        }

        /// <summary>
        /// Returns true when no card is held or the card ends up released. It returns false when
        /// the timer could not be stopped, when the terminal answers "ZA01", or when an exception
        /// occurs.
        /// </summary>
        public bool Eject()
        {
            // With no chip card recorded, there is nothing to eject, and polling simply resumes.
            if (lastCardRead==null)
            {
                timer.Start();
                return true;
            }
            bool retVal = false;
            lock (InstanceLocker)
            {
                try
                {
                    if (timer.Stop(true))
                    {
                        if (lastCardRead != null)
                        {
                            // The card is re-read so the displayed balance comes from its current
                            // contents; if the read fails, the previous copy is kept.
                            lastCardRead = ReadChipcardData() ?? lastCardRead;
                        }

                        if (lastCardRead != null)
                        {
                            string frame;
                            string s = AlignLeftRight("Saldo", lastCardRead.Balance);
                            Display("Rimuovere  carta", s);

                            // disabilita lettura
                            SendFrame(@"BE");
                            ReadFrame(out frame,1000);
                            
                            // espelli carta
                            SendFrame(@"ZA");
                            // Replies are skipped until one starts with "ZA0". A timeout leaves
                            // frame empty, so the check below treats the card as released.
                            do
                            {
                                if (!ReadFrame(out frame,1000))
                                {
                                    retVal = true;
                                    break;
                                }
                            } while (!frame.StartsWith(@"ZA0"));
                            // Every outcome except "ZA01" clears the card, blanks the display and
                            // restarts polling. On "ZA01" the card stays recorded, the timer stays
                            // stopped and the method returns false.
                            if (!frame.StartsWith(@"ZA01"))
                            {
                                lastCardRead = null;
                                ClearDisplay();
                                retVal=true;
                                timer.Start();
                            }
                        }
                        else
                        {
                            lastCardRead = null;
                            ClearDisplay();
                            retVal = true;
                            timer.Start();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Trace.LogException(ex);
                    // After an exception, polling is restarted and the method returns false.
                    timer.Start();
                }
            }
            return retVal;
        }

        public void CardWrite(CardInfo info)
        {
            // In read-only mode the write fails before the terminal is touched, and
            // WriteContinueResult is left as the caller set it.
            if (readOnly)
            {
                info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                return;
            }

            info.WriteContinueResult = CardInfo.WriteContinue.Abort;
            lock (InstanceLocker)
            {
                if (!timer.Stop())
                {
                    info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                    return;
                }

                string frame;
                // A short read discards any reply still pending from polling.
                ReadFrame(out frame, 100);

                Chipcard chipcard = ReadChipcardData();
                if (chipcard == null)
                {
                    info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                    return;
                }

                // The card must be the one previously reported; CardID is Issuer followed by
                // CardNumber.
                if (info.CardID != chipcard.CardID)
                {
                    info.WriteCardResult = CardInfo.WriteResult.CardIsDifferent;
                    return;
                }

                // A nonzero DeleteOperationNum takes precedence. PollReader sets OperationNum to
                // the stored counter plus one, so an ordinary write advances it; stored 41 leads
                // to 42 being written.
                chipcard.OperationNumber = info.DeleteOperationNum != 0 ? info.DeleteOperationNum : info.OperationNum;
                chipcard.CashBalance = info.NewCashBalance;
                chipcard.VoucherBalance = info.NewVoucherBalance;
                chipcard.BonusBalance = info.NewBonusBalance;

                // PollReader puts these keys into chip-card CardInfo objects.
                // Convert.ToDecimal(null) yields 0, but a missing "APPLICATION_NAME" throws at
                // ToString.
                chipcard.ApplicationName = info["APPLICATION_NAME"].ToString();
                chipcard.VatPercent = Convert.ToDecimal(info["VATPERCENT"]);
                chipcard.PrepayMode = (PrepayMode) Convert.ToInt16(info["PREPAY_MODE"]);

                Display("Attendere prego!", AlignLeftRight("Saldo:", chipcard.Balance));

                // The PIN is sent as "BN06" plus the PIN to verify the card's PSC before any data
                // is written.
                if (info["PIN"] == null)
                {
                    info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                    info.WriteContinueResult = CardInfo.WriteContinue.Abort;
                    info.WriteErrorMessage = "PIN non definito: scrittura non possibile";
                    return;
                }

                // verifica PSC
                SendFrame(@"BN06" + info["PIN"]);
                char c;
                if (ReadFrame(out frame, 1000))
                {
                    if (frame.StartsWith(@"BN0"))
                    {
                        // scrivi questi dati 
                        string str = "BN01" + 78.ToString(@"X4");
                        // The write frame is "BN01", the start offset 78 as "004E", then bytes
                        // 0x4E..0x8E as hex. That is 65 bytes, or 130 digits, covering balances,
                        // application name, VAT, prepay mode and operation number.
                        for (int i = 0x4E; i <= 0x8E; i++)
                        {
                            str += chipcard.Data[i].ToString(@"X2");
                        }
                        SendFrame(str);

                        if (ReadFrame(out frame, 5000))
                        {
                            if (frame.StartsWith(@"BN0"))
                            {
                                // After a successful write, the card is read back and each byte of
                                // the block is compared. A failed read-back or any difference
                                // gives status 'K'.
                                Chipcard databack = ReadChipcardData();
                                c = '0';
                                for (int i = 0x4E; i <= 0x8E; i++)
                                {
                                    if (databack == null || chipcard.Data[i] != databack.Data[i])
                                    {
                                        c = 'K';
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                // When the reply does not start with "BN0", its third character is
                                // the status digit; for example, "BN3" gives '3', "PSC errato".
                                c = frame[2];
                            }
                        }
                        else
                        {
                            // A timeout is marked '?', which falls into the default case.
                            c = '?';
                        }
                    }
                    else
                    {
                        // errore
                        c = frame[2];
                    }
                }
                else
                {
                    c = '?';
                }

                // Failure and Abort are set up front, so each case only overrides what differs.
                info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                info.WriteContinueResult = CardInfo.WriteContinue.Abort;

                switch (c)
                {
                    case '0': // OK
                        info.WriteCardResult = CardInfo.WriteResult.WriteOk;
                        break;
                    case '1':
                        info.WriteErrorMessage = "Comando formalmente errato";
                        break;
                    case '2':
                        info.WriteErrorMessage = "Errore 2 durante la scrittura del saldo";
                        break;
                    case '3':
                        info.WriteErrorMessage = "PSC errato";
                        break;
                    case '4':
                        info.WriteErrorMessage = "Carta bloccata";
                        break;
                    case '5':
                    // Statuses '5' and '6' set no message but allow Choose; '8' and 'K' also allow
                    // Choose, and every other status aborts.
                    case '6':
                        info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                        info.WriteContinueResult = CardInfo.WriteContinue.Choose;
                        break;
                    case '7':
                        info.WriteErrorMessage = "Avaria carta";
                        break;
                    case '8':
                        info.WriteErrorMessage = "Carta estratta e reinserita";
                        info.WriteContinueResult = CardInfo.WriteContinue.Choose;
                        break;
                    case '9':
                        info.WriteErrorMessage = "PSC assente";
                        break;
                    case 'K':
                        info.WriteErrorMessage = "Errore verifica dati carta";
                        info.WriteContinueResult = CardInfo.WriteContinue.Choose;
                        break;
                    default:
                        info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                        break;
                }
            }
        }

        /// <summary>
        /// Returns the first 0x8F bytes of the card, or null. A timeout returns null at once. Any
        /// other reply triggers "BA", a discarded answer and a new request, and the fourth bad
        /// reply returns null.
        /// </summary>
        private Chipcard ReadChipcardData()
        {
            int retryCount = 0;
            SendFrame(@"BN" + @"000000" + string.Format("{0:X4}", 0x8F));
            while (true)
            {
                string frame;
                if (!ReadFrame(out frame, 1000))
                {
                    return null;
                }

                // A valid dump is "BN0" followed by 143 bytes as hex, which is 3 + 286 = 289
                // characters after the checksum is stripped.
                if (frame.StartsWith(@"BN0") && frame.Length == 3 + 143*2)
                {
                    Chipcard retVal = new Chipcard();
                    for (int i = 0; i <= 0x8E; i++)
                    {
                        retVal.Data[i] = byte.Parse(frame.Substring(3 + i*2, 2), NumberStyles.AllowHexSpecifier);
                    }
                    return retVal;
                }

                SendFrame(@"BA");
                ReadFrame(out frame,500);
                retryCount++;
                if (retryCount > 3)
                {
                    return null;
                }
                SendFrame(@"BN" + @"000000" + string.Format("{0:X4}", 0x8F));
            }
        }

        private void PollReader(object state)
        {
            string frame;
            // Display text queued while the timer was active is sent here, followed by a fresh
            // status request.
            if (executeDisplay)
            {
                executeDisplay = false;

                AbortCommand();
                SendFrame(@"AA01" + displayLine1 + displayLine2);
                ReadFrame(out frame,1000);
                        
                RequestCard();
            }
            // With a zero timeout, only a reply that is already arriving is taken.
            if (ReadFrame(out frame,0))
            {
                if (frame.StartsWith(@"BA0"))
                {

                    // legge tessera magnetica
                    string track2 = "";
                    string track3 = "";
                    // The layout is "BA0", three characters not read here, a three-digit track-2
                    // length at index 6, the track, a three-digit track-3 length, the track, then
                    // a status character. A length of 999 marks an absent track and counts as 0;
                    // "BA0xxx005" + "12345" + "999" + "A" puts the status at index 17.
                    int len2 = Convert.ToInt32(frame.Substring(6,3));
                    if (len2 <999)
                    {
                        track2 = frame.Substring(9, len2);
                    }
                    else
                    {
                        len2 = 0;
                    }
                    int len3 = Convert.ToInt32(frame.Substring(9 + len2, 3));
                    if (len3 < 999)
                    {
                        track3 = frame.Substring(12 + len2, len3);
                    }
                    else
                    {
                        len3 = 0;
                    }
                    char outputValue = frame[9 + len2 + 3 + len3];
                    if (track2 != @"" || track3 != @"")
                    {
                        // MSR reader
                        CardInfo info = new CardInfo(index, false);
                        // Any track data makes this a magnetic card event; the chip status
                        // character is not consulted.
                        if (track2.Length > 0)
                        {
                            info.Tracks[2] = track2;
                        }
                        if (track3.Length > 0)
                        {
                            info.Tracks[3] = track3;
                        }
                        CardEvent(info);

                    } 
                   else if (outputValue=='A' || outputValue == 'B')  
                    {
                        // Chipcard reader
                        if (lastCardRead==null)
                        {
                            // Status 'A' or 'B' marks a chip card. It is read only while none is
                            // recorded, so one event is raised per insertion.
                            Chipcard chipcard = ReadChipcardData();
                            if (chipcard != null)
                            {
                                CardInfo info = new CardInfo(index, true);
                                info.EnableSpecialPrepayment = CardInfo.SpecialPrepaymentBehaviour.WildCardAccepted;
                                // Tracks[0] joins issuer, card number, company code and employee
                                // number with dots.
                                info.Tracks[0] = $@"{chipcard.Issuer}.{chipcard.CardNumber}.{chipcard.CompanyCode}.{chipcard.EmployeeNum}";
                                // In read-only mode the CardID and balances are left out.
                                if (!readOnly)
                                {
                                    info.CardID = chipcard.CardID;
                                    info.CashBalance = chipcard.CashBalance;
                                    info.VoucherBalance = chipcard.VoucherBalance;
                                    info.BonusBalance = chipcard.BonusBalance;
                                }

                                if (!disableExpirationDateCheck)
                                {
                                    info.Expiration = chipcard.Expiration;
                                }

                                // The card's balances are not bounded here.
                                info.MaxCashBalance = decimal.MaxValue;
                                info.MaxVoucherBalance = decimal.MaxValue;
                                info.MaxBonusBalance = decimal.MaxValue;
                                info.MinCashBalance = decimal.MinValue;
                                info.MinVoucherBalance = decimal.MinValue;
                                info.MinBonusBalance = decimal.MinValue;
                                info.OperationNum = chipcard.OperationNumber + 1;
                                info["ISSUER"] = chipcard.Issuer;
                                info["CARDNUMBER"] = chipcard.CardNumber;
                                Display(AlignLeftRight("Saldo:", chipcard.Balance), "");
                                // A card without the "QUAVORIX4" name gets default values (VAT -1,
                                // PreCollectedVAT), which CardWrite later writes onto it.
                                if (chipcard.ApplicationName != "QUAVORIX4")
                                {
                                    info["APPLICATION_NAME"] = "QUAVORIX4";
                                    info["VATPERCENT"] = -1;
                                    info["PREPAY_MODE"] = Core.DataClasses.PrepayMode.PreCollectedVAT;
                                }
                                else
                                {
                                    info["APPLICATION_NAME"] = chipcard.ApplicationName;
                                    info["VATPERCENT"] = chipcard.VatPercent;
                                    info["PREPAY_MODE"] = chipcard.PrepayMode;
                                }
                                lastCardRead = chipcard;
                                CardEvent(info);
                            }
                        }
                    }
                    else if (lastCardRead != null)
                    {
                        // rimozione
                        lastCardRead = null;
                        // A "BA0" reply with no tracks and no 'A' or 'B' status, while a chip card
                        // is recorded, means it was removed, and CardEvent is raised with null.
                        Trace.Trc("PP8: Card removed\n");
                        CardEvent(null);
                    }

                }

            }
            else
            {
                // lastRequest starts at 0, so the first idle tick sends a request immediately.
                if (DateTime.Now.Ticks-lastRequest > TimeSpan.TicksPerSecond)
                {
                    RequestCard();
                }
            }
        }

        public int Index
        {
            get { return index; }
            set { index = value; }
        }
        private SerialPort port;
        private PollTimer timer;
        private int index;
        /// <summary>
        /// This field is set by PollReader and read or cleared by Eject and CardWrite.
        /// </summary>
        private Chipcard lastCardRead;
        private string displayLine1;
        private string displayLine2;
        /// <summary>
        /// The pending display lines are kept until PollReader sends them.
        /// </summary>
        private bool executeDisplay;
        private readonly bool disableExpirationDateCheck;
        private readonly bool readOnly;

        private long lastRequest;

        // events
        public event CardReaderEvent CardEvent;

        #region Logger

        /// <summary>
        /// Eject and CardWrite hold this lock while they stop the timer and exchange frames;
        /// PollReader does not take it.
        /// </summary>
        protected readonly object InstanceLocker =new object();
        #endregion

    }
}
