/*
 * Drives a serial card reader through a polling loop: a timer calls PollReader, which first resets
 * and configures the reader, then polls for session start and end and raises CardEvent with the
 * card's number, balances and price level, or null when the card goes. Exchanges go through
 * SendFrame and GetFrame, which build and check length-prefixed frames closed by an XOR checksum,
 * and SendGetFrame, which waits for an ACK and then polls until the reader returns a result frame.
 * Pulses, price-level writes, balance writes and ejects stop the timer before talking to the
 * reader and start it again afterwards. The approved flag and lastCardNumber are shared between
 * the poll loop and the write paths: clearing approved makes the next tick reset and set up the
 * reader again, and clearing lastCardNumber lets the next BEGIN_SESSION be reported even for the
 * same card.
 */
using System;
using System.Threading;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.Utilities;
using QUAVORIX.Translation;
using DebugTrace = QUAVORIX.Core.Debug.Trace;

namespace QUAVORIX.FrontEnd.Devices.CardReaders
{
    /// <summary>
    /// Implements ICardReader over one serial port; reader traffic runs either from the poll
    /// timer's callback or from public calls that stop the timer first.
    /// </summary>
    public class CardReaderValilegic : ICardReader
    {
        private SerialPort port;
        private PollTimer timer;
        /// <summary>
        /// Reader number handed to each CardInfo built in PollReader, so listeners can tell which
        /// reader raised the event.
        /// </summary>
        private int index = 0;
        public int Index {
            get { return index; }
            set { index = value; }
        }

        /// <summary>
        /// Codes written into byte 2 of outgoing frames; the reader's result frames carry codes
        /// from the same set, so some names are matched as answers (RESET for a user-data read,
        /// SETUP for a user-data write). Explicit values leave gaps; with the implicit numbering
        /// RESET is 16 and POLL is 18.
        /// </summary>
        private enum Commands
        {
            JUST_RESET = 0,
            BEGIN_SESSION,
            CANCEL_SESSION,
            READER_ERROR = 7,
            OUT_SEQUENCE,
            READER_BUSY,
            SECOND_CREDIT_READ = 13,
            CREDIT2_APPROVED,
            CREDIT2_DENIED,
            RESET,
            SETUP,
            POLL,
            CREDIT1_APPROVED,
            CREDIT1_DENIED,
            READ_WRITE_CREDIT2,
            SEND_PULSE,
            WRITE_CREDIT1,
            GET_STATUS,
            USER_DATA
        }

        /// <summary>
        /// Outcome of GetFrame; a frame whose checksum fails is reported as TIMEOUT, so callers
        /// cannot tell a corrupt frame from silence.
        /// </summary>
        private enum AnswerResult
        {
            FRAME = 0, ACK = 1, NAK = 2, TIMEOUT = 3
        }

        /// <summary>
        /// Command plus payload; Data is null when the payload length is zero, so code reading Data
        /// must know that the command carries bytes.
        /// </summary>
        private class Frame
        {
            public readonly Commands Command;
            public readonly byte[] Data;
            public Frame(Commands cmd) : this(cmd, 0)
            {
            }

            public Frame(Commands cmd, byte len)
            {
                Command = cmd;
                if (len > 0)
                    Data = new byte[len];
                else
                    Data = null;
            }
        }

        /// <summary>
        /// Single-byte replies that GetFrame checks before treating the byte as a frame length, so
        /// a received frame can never declare length 0 or 255.
        /// </summary>
        private const byte ACK = 0;
        private const byte NAK = 0xFF;

        /// <summary>
        /// Card of the current session; null means none. Cleared on removal and on every outcome
        /// that drops the session.
        /// </summary>
        private uint? lastCardNumber;
        private readonly bool readOnly;
        private readonly bool bonusBalance;
        private readonly decimal balanceDivisor;
        private readonly bool userDataPricelevel;
        private readonly string cardPrefix;
        /// <summary>
        /// True once RESET and SETUP have been acknowledged; false makes the next poll tick
        /// initialise the reader instead of polling.
        /// </summary>
        private bool approved;
        /// <summary>
        /// Consecutive timed-out or corrupt polls; any ACK, NAK or valid frame sets it back to
        /// zero, and Eject stops asking the reader once it exceeds 4.
        /// </summary>
        private int readerErrors;

        public event CardReaderEvent CardEvent;

        /// <summary>
        /// Reads the ini section: port name, flags compared against "YES" after upper-casing, a
        /// track prefix, and the divisor that turns the reader's integer units into money (default
        /// 100, so 1234 units read as 12.34).
        /// </summary>
        public CardReaderValilegic(IniValue param)
        {
            port = new SerialPort(param.ValueOf("Port"), "Card reader Valilegic", SerialPort.Handshaking.None);
            readOnly = param.ValueOf("ReadOnly", "No").ToUpper() == "YES";
            cardPrefix = param.ValueOf("CardPrefix", "");
            bonusBalance = param.ValueOf("BonusBalance", "No").ToUpper() == "YES";
            balanceDivisor = Convert.ToDecimal(param.ValueOf("BalanceDivisor", "100"));
            userDataPricelevel = param.ValueOf("UserDataPricelevel", "No").ToUpper() == "YES";

            timer = new PollTimer(PollReader, this, port.DeviceName, 1000, 100);
            DebugTrace.Log("{0} created on {1}", port.DeviceName, port.PortParameters);
            // Starting unapproved makes the first poll tick reset and configure the reader.
            approved = false;
        }

        /// <summary>
        /// Releases the timer and port if Close was never called.
        /// </summary>
        ~CardReaderValilegic()
        {
            Close();
        }

        /// <summary>
        /// Can be called repeatedly: the fields are nulled after release, so later calls, Enable
        /// and Disable do nothing.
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

        private void SendFrame(Frame frame)
        {
            SendFrame(frame, false);
        }

        /// <summary>
        /// Builds [len+3, 0, command, data..., lrc], the lrc being the XOR of the length byte, the
        /// command and every data byte; the zero byte leaves it unchanged. Example: POLL with no
        /// data gives 03 00 12 11, since 0x03 ^ 0x12 = 0x11. fullTrace sends the trace line to
        /// TrcFull instead of Trc.
        /// </summary>
        private void SendFrame(Frame frame, bool fullTrace)
        {
            int len = (frame.Data == null) ? 0 : frame.Data.Length;
            string trace = string.Format("VALI<-Len={0:00}, Cmd={1}", len, frame.Command);
            var bytes = new Byte[len + 4];
            bytes[0] = (byte)(len + 3);
            bytes[1] = 0;
            bytes[2] = (byte)frame.Command;
            byte lrc = (byte)(bytes[0] ^ bytes[2]);
            if (frame.Data != null)
            {
                for (int i = 0; i < len; i++)
                {
                    bytes[i + 3] = frame.Data[i];
                    lrc ^= frame.Data[i];
                    trace += string.Format(" {0:X2}", frame.Data[i]);
                }
            }
            bytes[len + 3] = lrc;
            if (fullTrace)
                DebugTrace.TrcFull(trace);
            else
                DebugTrace.Trc(trace);
            // Stale input is dropped before sending, so the next read is taken as the reply to
            // this frame.
            port.ClearBuffers();
            port.Send(bytes);
        }

        private AnswerResult GetFrame(out Frame frame, int timeout)
        {
            return GetFrame(out frame, timeout, false);
        }

        /// <summary>
        /// Reads one byte within timeout: 0 is ACK, 0xFF is NAK, anything else is the count n of
        /// bytes that follow, namely a header byte, the command, n-3 data bytes and the lrc. Each
        /// following byte gets only 100 ms.
        /// </summary>
        private AnswerResult GetFrame(out Frame frame, int timeout, bool fullTrace)
        {
            frame = null;
            byte nextByte;
            if (!port.Read(out nextByte, timeout))
            {
                DebugTrace.Trc("VALI->TIMEOUT");
                return AnswerResult.TIMEOUT;
            }
            if (nextByte == ACK)
            {
                readerErrors = 0;
                if (fullTrace)
                    DebugTrace.TrcFull("VALI->ACK");
                else
                    DebugTrace.Trc("VALI->ACK");
                return AnswerResult.ACK;
            }
            if (nextByte == NAK)
            {
                readerErrors = 0;
                DebugTrace.Trc("VALI->NAK");
                return AnswerResult.NAK;
            }
            var bytes = new Byte[nextByte];
            for (int i = 0; i < nextByte; i++)
            {
                if (!port.Read(out bytes[i], 100))
                {
                    DebugTrace.Trc("VALI->TIMEOUT");
                    return AnswerResult.TIMEOUT;
                }
            }
            // The checksum covers the length byte, both header bytes and the data, mirroring
            // SendFrame; e.g. n=3 with header 00 01 and no data needs lrc 03^00^01 = 02.
            byte lrc = (byte)(nextByte ^ bytes[0] ^ bytes[1]);
            // Enum.Parse on the numeric string turns the command byte into Commands; a code with
            // no name still parses as that number.
            frame = new Frame((Commands)Enum.Parse(typeof(Commands), bytes[1].ToString()), (byte)(nextByte - 3));
            string trace = string.Format("VALI->Len={0:00}, Cmd={1}", nextByte - 3, frame.Command);
            for (int i = 0; i < nextByte - 3; i++)
            {
                frame.Data[i] = bytes[i + 2];
                lrc ^= frame.Data[i];
                trace += string.Format(" {0:X2}", frame.Data[i]);
            }
            if (lrc == bytes[nextByte - 1])
            {
                readerErrors = 0;
                DebugTrace.Trc(trace);
                return AnswerResult.FRAME;
            }
            // A mismatch is logged with both checksums and returned as TIMEOUT with frame still
            // set, so callers must check the result before using frame.
            trace += string.Format("lrc={0:X2}, recv{1:X2}", lrc, bytes[nextByte - 1]);
            DebugTrace.Trc(trace);
            return AnswerResult.TIMEOUT;
        }

        /// <summary>
        /// Sends cmd and requires an ACK, then polls every 20 ms, up to 200 times, until the reader
        /// returns a frame. READER_BUSY waits a further 100 ms and keeps polling, OUT_SEQUENCE
        /// drops the session and fails, any other frame becomes the answer. ACK, NAK or timeout on
        /// a poll only spends an attempt, so with timeout 500 the worst case is about 200 × 520 ms.
        /// Returns false when the first reply is not ACK or the attempts run out.
        /// </summary>
        private bool SendGetFrame(Frame cmd, out Frame answer, int timeout)
        {
            SendFrame(cmd);
            if (GetFrame(out answer, timeout) == AnswerResult.ACK)
            {
                for (int i = 0; i < 200; i++)
                {
                    Thread.Sleep(20);
                    var poll = new Frame(Commands.POLL);
                    SendFrame(poll);
                    if (GetFrame(out answer, timeout) == AnswerResult.FRAME)
                    {
                        switch (answer.Command)
                        {
                            case Commands.READER_BUSY:
                                Thread.Sleep(100);
                                // continue applies to the for loop, not the switch, so each busy
                                // wait also uses up one of the 200 attempts.
                                continue;
                            case Commands.OUT_SEQUENCE:
                                approved = false;
                                lastCardNumber = null;
                                return false;
                        }
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Reports whether the card has gone. With no card known, or after more than 4 failed
        /// polls, it answers true without talking to the reader.
        /// </summary>
        public bool Eject()
        {
            if (!lastCardNumber.HasValue || readerErrors > 4)
                return true;
            try
            {
                // Returning here still runs the finally block, so the timer is started again even
                // when Stop failed.
                if (!timer.Stop(true))
                    return false;
                bool removed = false;
                Frame request = new Frame(Commands.GET_STATUS);
                Frame answer;
                // GET_STATUS reply: CANCEL_SESSION means removed; READ_WRITE_CREDIT2 means removed
                // while its first data byte is 0, 1 or 2, and a 1 also forces a new setup on the
                // next tick. Any other reply, or none, counts as not removed.
                if (SendGetFrame(request, out answer, 1000))
                    switch (answer.Command)
                    {
                        case Commands.CANCEL_SESSION:
                            removed = true;
                            break;
                        case Commands.READ_WRITE_CREDIT2:
                            if (answer.Data[0] == 1)
                                approved = false;
                            removed = (answer.Data[0] <= 2);
                            break;
                    }
                if (removed)
                    lastCardNumber = null;
                return removed;
            }
            finally
            {
                timer.Start();
            }
        }

        /// <summary>
        /// Three kinds of write share this entry, chosen by the first key present: "send-pulse"
        /// (with "timeout"), "new-pricelevel", otherwise a write of NewCashBalance and, when bonus
        /// balances are on and changed, NewBonusBalance. Results are reported through info, not a
        /// return value.
        /// </summary>
        public void CardWrite(CardInfo info)
        {
            object o = info["send-pulse"];
            if (o != null)
            {
                if (SendPulse(Convert.ToByte(o), Convert.ToInt32(info["timeout"])))
                    info.WriteCardResult = CardInfo.WriteResult.WriteOk;
                else
                    info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                return;
            }
            o = info["new-pricelevel"];
            if (o != null)
            {
                if (WriteNewPricelevel(Convert.ToByte(o)))
                    info.WriteCardResult = CardInfo.WriteResult.WriteOk;
                else
                    info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                return;
            }
            info.WriteContinueResult = CardInfo.WriteContinue.Choose;

            // Remembered so the timer is restarted only if it was running; unlike SendPulse and
            // Eject, this path leaves a disabled reader disabled.
            bool wasActive = timer.Active;
            try
            {
                if (!timer.Stop())
                {
                    info.WriteCardResult = CardInfo.WriteResult.NoAnswer;
                    return;
                }
                if (!lastCardNumber.HasValue)
                {
                    info.WriteCardResult = CardInfo.WriteResult.CardNotPresent;
                    return;
                }
                // The card must be the one PollReader last reported; CardID is compared with the
                // decimal string of lastCardNumber.
                if (info.CardID != lastCardNumber.ToString())
                {
                    info.WriteCardResult = CardInfo.WriteResult.CardIsDifferent;
                    return;
                }
                // The bonus write runs only after the cash write succeeds, and its own result then
                // replaces the WriteOk left by the cash write.
                if (WriteCredit(Commands.WRITE_CREDIT1, info.NewCashBalance, info))
                    if (bonusBalance)
                        if (info.BonusBalance != info.NewBonusBalance)
                        {
                            info.WriteContinueResult = CardInfo.WriteContinue.Choose;
                            WriteCredit(Commands.READ_WRITE_CREDIT2, info.NewBonusBalance, info);
                        }
            }
            finally
            {
                if (wasActive) timer.Start();
            }
        }

        /// <summary>
        /// Sends a 3-byte write: slot 0 for WRITE_CREDIT1, 1 otherwise, then credit × divisor as a
        /// big-endian 16-bit value. Example: 12.34 with divisor 100 gives 1234 = 0x04D2, sent as 00
        /// 04 D2. Returns true only when info ends as WriteOk.
        /// </summary>
        private bool WriteCredit(Commands command, decimal credit, CardInfo info)
        {
            var send = new Frame(command, 3);
            // Convert.ToInt32 rounds the decimal to the nearest integer, with halves going to the
            // even neighbour.
            int val = Convert.ToInt32(credit * balanceDivisor);
            send.Data[0] = (byte)((command == Commands.WRITE_CREDIT1) ? 0 : 1);
            send.Data[1] = (byte)((val >> 8) & 0xFF);
            send.Data[2] = (byte)(val & 0xFF);
            Frame answer;
            if (SendGetFrame(send, out answer, 3000))
            {
                switch (answer.Command)
                {
                    case Commands.CREDIT1_APPROVED:
                    case Commands.CREDIT2_APPROVED:
                        // The approval echoes the stored value big-endian; any difference from
                        // what was sent is an error and drops the session.
                        int nb = (answer.Data[0] << 8) + answer.Data[1];
                        DebugTrace.Trc("VALI: New balance {0} written.", nb);
                        if (nb != val)
                        {
                            info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                            info.WriteContinueResult = CardInfo.WriteContinue.Choose;
                            info.WriteErrorMessage = Trl.T("The new balance ({0:N}) is not the expected one ({1:N})", nb / balanceDivisor, credit);
                            approved = false;
                            lastCardNumber = null;
                            break;
                        }
                        // The confirmation is sent as CREDIT1_APPROVED for both slots; its reply
                        // is read but not checked, so WriteOk stands whatever comes back.
                        send = new Frame(Commands.CREDIT1_APPROVED, 3);
                        send.Data[0] = 0x02;    //no retract
                        send.Data[1] = 0xff;
                        send.Data[2] = 0xff;
                        SendFrame(send);
                        GetFrame(out answer, 2000);
                        info.WriteCardResult = CardInfo.WriteResult.WriteOk;
                        break;
                    case Commands.READER_ERROR:
                        string msg;
                        // The upper four bits of the first data byte pick the message; e.g. 0x52
                        // gives 5, "Reader requires service". Unlisted values show the whole byte
                        // in hex.
                        switch (answer.Data[0] >> 4)
                        {
                            case 0:
                                msg = Trl.T("Payment media error");
                                break;
                            case 1:
                                msg = Trl.T("Invalid payment media");
                                break;
                            case 2:
                                msg = Trl.T("Tamper error");
                                break;
                            case 4:
                            case 9:
                                msg = Trl.T("Commnunications error");
                                break;
                            case 5:
                                msg = Trl.T("Reader requires service");
                                break;
                            case 8:
                                msg = Trl.T("Reader failure");
                                break;
                            case 10:
                                msg = Trl.T("Payment media jammed");
                                break;
                            case 12:
                                msg = Trl.T("Refund error");
                                break;
                            default:
                                msg = Trl.T("Reader error {0:X2}", answer.Data[0]);
                                break;
                        }
                        info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                        info.WriteErrorMessage = Trl.T("Valilegic Error\n{0}", msg);
                        break;
                    // Denied or unexpected replies drop the session, so the next tick resets the
                    // reader and the next BEGIN_SESSION is reported afresh.
                    case Commands.CREDIT1_DENIED:
                    case Commands.CREDIT2_DENIED:
                        approved = false;
                        lastCardNumber = null;
                        info.WriteErrorMessage = Trl.T("Valilegic Write Error");
                        info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                        break;
                    default:
                        approved = false;
                        lastCardNumber = null;
                        info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                        break;
                }
            }
            else
                info.WriteCardResult = CardInfo.WriteResult.NoAnswer;
            return (info.WriteCardResult == CardInfo.WriteResult.WriteOk);
        }

        /// <summary>
        /// Sends one SEND_PULSE with the caller's code and counts only an ACK within timeout as
        /// success; no polling for a result frame follows. The timer is started again in every
        /// case, including when Stop fails.
        /// </summary>
        private bool SendPulse(byte pulseCode, int timeout)
        {
            try
            {
                if (!timer.Stop())
                    return false;
                Frame command = new Frame(Commands.SEND_PULSE, 1);
                command.Data[0] = pulseCode;
                SendFrame(command);
                Frame answer;
                return GetFrame(out answer, timeout) == AnswerResult.ACK;
            }
            finally
            {
                timer.Start();
            }
        }

        /// <summary>
        /// Read-modify-write of the card's user memory: a read (sub-command 0) answered by a
        /// RESET-coded frame supplies four bytes, then a write (sub-command 1) puts the new price
        /// level in place of the first byte and sends the other three back unchanged. Success needs
        /// a SETUP-coded answer to the write.
        /// </summary>
        private bool WriteNewPricelevel(byte pricelevelCode)
        {
            try
            {
                if (!timer.Stop())
                    return false;
                Frame command = new Frame(Commands.USER_DATA, 1);
                command.Data[0] = 0;    //Get Mifare User Memory Data
                Frame answer;
                if (SendGetFrame(command, out answer, 500))
                {
                    if (answer.Command == Commands.RESET)
                    {
                        command = new Frame(Commands.USER_DATA, 5);
                        command.Data[0] = 1;    // Write Mifare User Memory Data
                        command.Data[1] = pricelevelCode;
                        command.Data[2] = answer.Data[1];
                        command.Data[3] = answer.Data[2];
                        command.Data[4] = answer.Data[3];
                        if (SendGetFrame(command, out answer, 500))
                            if (answer.Command == Commands.SETUP)
                                return true;
                    }
                }
                return false;
            }
            finally
            {
                timer.Start();
            }
        }

        /// <summary>
        /// Timer callback. Until approved, it sends RESET (100 ms per reply) and, on any answer
        /// frame, a 6-byte SETUP; only an ACK to SETUP marks the reader approved, otherwise the
        /// next tick starts over. Once approved, it sends one POLL per tick and acts on the reply.
        /// </summary>
        private void PollReader(object state)
        {
            if (!approved)
            {
                Frame answer;
                Frame cmd = new Frame(Commands.RESET);
                if (SendGetFrame(cmd, out answer, 100))
                {
                    cmd = new Frame(Commands.SETUP, 6);
                    cmd.Data[0] = 1;
                    cmd.Data[1] = 2;
                    cmd.Data[2] = 255;
                    cmd.Data[3] = 255;
                    cmd.Data[4] = 0;
                    cmd.Data[5] = 0;
                    SendFrame(cmd);
                    if (GetFrame(out answer, 1000) == AnswerResult.ACK)
                        approved = true;
                }
            }
            else
            {
                var cmd = new Frame(Commands.POLL);
                SendFrame(cmd, true);
                Frame answer;
                switch (GetFrame(out answer, 500, true))
                {
                    // Timeouts here include corrupt frames; Eject relies on this count.
                    case AnswerResult.TIMEOUT:
                        readerErrors++;
                        break;
                    case AnswerResult.FRAME:
                        switch (answer.Command)
                        {
                            // Clearing approved makes the next tick run RESET and SETUP again.
                            case Commands.JUST_RESET:
                                approved = false;
                                break;
                            case Commands.BEGIN_SESSION:
                                // Card number is data bytes 2–5 big-endian, e.g. 00 01 E2 40 gives
                                // 123456. Balance is bytes 0–1 and the price level byte 7, so this
                                // reply must carry at least 8 data bytes.
                                UInt32 cardNr = ((UInt32)answer.Data[2] << 24) + ((UInt32)answer.Data[3] << 16) + ((UInt32)answer.Data[4] << 8) + answer.Data[5];
                                // A null lastCardNumber compares unequal, so a new session always
                                // raises an event, while a repeated BEGIN_SESSION for the same
                                // card is ignored.
                                if (cardNr != lastCardNumber)
                                {
                                    int cardBalance = (answer.Data[0] << 8) + answer.Data[1];
                                    DebugTrace.Log("VALILEGIC: Card read");
                                    CardInfo info = new CardInfo(index, true);
                                    // Track 0 is "VALI", the prefix and the number padded to ten
                                    // digits: prefix "7" and card 123456 give VALI70000123456.
                                    info.Tracks[0] = string.Format("VALI{0}{1:0000000000}", cardPrefix, cardNr);
                                    if (!readOnly)
                                    {
                                        info.CardID = cardNr.ToString();
                                        info.CashBalance = cardBalance / balanceDivisor;
                                        // 65500 units is the largest balance offered, inside the
                                        // 16-bit range WriteCredit can send.
                                        info.MaxCashBalance = 65500 / balanceDivisor;
                                        info.CardPricelevelCode = answer.Data[7];
                                        if (bonusBalance)
                                        {
                                            Thread.Sleep(10);   // Avoid "SECOND_CREDIT_READ" as a response of "POLL"
                                            Frame secondBalance = new Frame(Commands.READ_WRITE_CREDIT2, 1);
                                            secondBalance.Data[0] = 0;  //READ
                                            // If this read, or the user-data read below, fails,
                                            // the method returns without recording the card or
                                            // raising an event.
                                            if (SendGetFrame(secondBalance, out answer, 500))
                                            {
                                                if (answer.Command == Commands.SECOND_CREDIT_READ)
                                                {
                                                    info.BonusBalance = ((answer.Data[0] << 8) + answer.Data[1]) / balanceDivisor;
                                                    info.MaxBonusBalance = 65500 / balanceDivisor;
                                                }
                                                else return;
                                            }
                                            else return;
                                        }
                                        if (userDataPricelevel)
                                        {
                                            Thread.Sleep(10);
                                            Frame prlUserData = new Frame(Commands.USER_DATA, 1);
                                            prlUserData.Data[0] = 0;    //Get Mifare User Memory Data
                                            if (SendGetFrame(prlUserData, out answer, 500))
                                            {
                                                // The price level from user memory replaces the one
                                                // taken from BEGIN_SESSION.
                                                if (answer.Command == Commands.RESET)
                                                    info.CardPricelevelCode = answer.Data[0];
                                                else return;
                                            }
                                            else return;
                                        }
                                    }
                                    // Recorded only after every optional read has succeeded.
                                    lastCardNumber = cardNr;
                                    CardEvent(info);
                                }
                                break;
                            case Commands.CANCEL_SESSION:
                                lastCardNumber = null;
                                // Listeners receive null as the sign that the card is gone.
                                CardEvent(null);
                                DebugTrace.Trc("VALILEGIC: Card removed");
                                break;
                        }
                        break;
                }
            }
            return;
        }
    }
}
