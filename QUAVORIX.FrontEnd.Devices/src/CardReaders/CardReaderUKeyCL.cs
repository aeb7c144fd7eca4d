/*
 * Drives a serial-port contactless key reader. A PollTimer repeatedly calls PollReader, which asks
 * for status. When a key is present it locks it, reads its number and balance block, shows the
 * balance on the 16-character display and raises CardEvent; when the key is removed it raises
 * CardEvent with null. All traffic passes through SendFrame and GetFrame, and SendCommand pairs
 * them and requires the answer to echo the request's command; GetFrame also answers an access
 * challenge from the reader on its own, using the configured access code. Eject and CardWrite stop
 * the poll timer while they use the port and restart it afterward (CardWrite only if it was
 * running), and they share lastCardNumber, ejecting and lockStatus with the polling path.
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

namespace QUAVORIX.FrontEnd.Devices.CardReaders
{
    /// <summary>
    /// Driver for CardReaders UKeyCL, UKeyCLC, UKeyCLS 
    /// </summary>
    public class CardReaderUKeyCL : ICardReader
    {
        /// <summary>
        /// Decides the first byte of the control frame LockKey sends: 1 in Always, 1 only when
        /// locking in Lock, 1 only when unlocking in Unlock, 0 in Never.
        /// </summary>
        private enum BeepModes
        {
            Always = 0,
            Lock = 1,
            Unlock = 2,
            Never = 3,

        }
        const byte CMD_READ = 1;        //! read command
        const byte CMD_WRITE = 2;       //! write command
        const byte CMD_STATUS = 15;     //! status request/response
        const byte CMD_HEADER = 8;      //! read block header
        const byte CMD_LCD = 19;        //! write display message (16 chars)
        const byte CMD_CONTROL = 16;    //! enable/disable backlight
        /// <summary>
        /// Sent by the reader as a challenge; GetFrame transforms its data with accessCode and
        /// replies with CMD_INIT.
        /// </summary>
        const byte CMD_ACCESS = 64;
        const byte CMD_INIT = 65;
        /// <summary>
        /// An error answer carries two code bytes, which GetFrame traces and WriteBlock turns into
        /// a write result.
        /// </summary>
        const byte CMD_ERROR = 255;
        private readonly BeepModes beepMode;

        /// <summary>
        /// One protocol frame without its STX, address, LRC and ETB bytes; a null Data means an
        /// empty payload, reported as DataLength 0.
        /// </summary>
        private class Frame
        {
            public byte Command;
            public byte[] Data;
            public Frame(byte cmd)
            {
                Command = cmd;
                Data = null;
            }
            /// <summary>
            /// Allocates a zeroed payload; GetFrame passes the received one-byte length, so
            /// received payloads hold 0 to 255 bytes.
            /// </summary>
            public Frame(byte cmd, int dataLenght)
            {
                Command = cmd;
                Data = new Byte[dataLenght];
            }
            /// <summary>
            /// The length is a single byte because the wire frame's length field is one byte wide.
            /// </summary>
            public byte DataLength
            {
                get
                {
                    if (Data == null)
                        return 0;
                    return (byte)Data.Length;
                }
            }

            /// <summary>
            /// Reads byteCount bytes big-endian from fromIndex. For example, bytes 00 04 E2 with
            /// byteCount 3 give 0x0004E2 = 1250. An index past the payload throws, and more than 4
            /// bytes would shift the earliest ones out.
            /// </summary>
            public uint GetUintFromByteSeq(int fromIndex, int byteCount)
            {
                uint btn = 0;
                for (int i = 0; i < byteCount; i++)
                {
                    btn <<= 8;
                    btn |= Data[fromIndex + i];
                }
                return btn;
            }

            /// <summary>
            /// Hex dump used only in trace output.
            /// </summary>
            public override string ToString()
            {
                StringBuilder s = new StringBuilder();
                s.AppendFormat(" Cmd={0:X2}", Command);
                if (DataLength > 0)
                {
                    s.Append(", Data");
                    for (int i = 0; i < DataLength; i++)
                    {
                        s.AppendFormat(" {0:X2}", Data[i]);
                    }
                }
                return s.ToString();
            }

        }

        /// <summary>
        /// Raised from PollReader with a filled CardInfo on insertion and with null on removal. It
        /// is invoked directly, so a handler must be attached before Enable starts polling.
        /// </summary>
        public event CardReaderEvent CardEvent;
        /// <summary>
        /// Bits OR'ed into the second byte of the control frame built by LockKey.
        /// </summary>
        const byte S_BACKLIGHT = 0x08;
        const byte S_KEYLOCK = 0x10;

        /// <summary>
        /// Maps a preset number 1 to 8 to a new 8-byte access code; any other number is traced and
        /// handled by the default branch.
        /// </summary>
        private byte[] SelectAccessCode(int keyIndex)
        {
            byte[] accessCode;
            switch (keyIndex)
            {
                case 1:
                    accessCode = new byte[] { 0, 0, 0, 0, 0, 0, 0, 0 };
                    break;
                case 2:
                    accessCode = new byte[] { 0, 0, 0, 0, 0, 0, 0, 0 };
                    break;
                case 3:
                    accessCode = new byte[] { 0, 0, 0, 0, 0, 0, 0, 0 };
                    break;
                case 4:
                    accessCode = new byte[] { 0, 0, 0, 0, 0, 0, 0, 0 };
                    break;
                case 5:
                    accessCode = new byte[] { 0, 0, 0, 0, 0, 0, 0, 0 };
                    break;
                case 6:
                    accessCode = new byte[] { 0, 0, 0, 0, 0, 0, 0, 0 };
                    break;
                case 7:
                    accessCode = new byte[] { 0, 0, 0, 0, 0, 0, 0, 0 };
                    break;
                case 8:
                    accessCode = new byte[] { 0, 0, 0, 0, 0, 0, 0, 0 };
                    break;
                default:
                    Trace.Trc("The access code was not valid used no.1 as default");
                    accessCode = new byte[] { 0, 0, 0, 0, 0, 0, 0, 0 };
                    break;
            }
            return accessCode;
        }

        /// <summary>
        /// Constructor of CardReaderUKeyCL 
        /// </summary>
        /// <param name="param">
        /// Port=COMx[;p=#[;s=#[;h=1]]]
        /// AccessCode="1,2,3,4"
        /// ReadOnly=Yes
        /// BalanceBlock=0|1|2
        /// </param>
        /// <remarks>
        /// Ports parameters:
        ///    p=parity, n=None, o=Odd, e=Even, m=Mark, s=Space
        ///    s=stopbites, 1,  1.5, 2
        ///    h=handshaking, n=None, r=RequireToSend, x=XOnXOf
        /// </remarks>
        public CardReaderUKeyCL(IniValue param)
        {
            port = new SerialPort(param.ValueOf("Port", null), "Card reader UKEYCL", SerialPort.Handshaking.None);
            // Parses case-insensitively; an unknown name makes Enum.Parse throw before any later
            // setting is read.
            beepMode = (BeepModes)Enum.Parse(typeof(BeepModes), param.ValueOf("BeepMode", "Always"), true);

            // In the single-number case this array is replaced by the one SelectAccessCode
            // returns.
            accessCode = new byte[8];
            // Either a single number from 1 to 8 selects a preset code, or 8 comma-separated bytes
            // are given, the first seven no greater than 63 and the last no greater than 64. Any
            // other count throws.
            string[] cc = param.ValueOf("AccessCode", "1").Split(',');
            switch (cc.Length)
            {
                case 1:
                    accessCode = SelectAccessCode(int.Parse(cc[0]));
                    break;
                case 8:
                    for (int i = 0; i < 8; i++)
                    {
                        // The first seven bytes pick bit positions 0 to 63 in the 8-byte
                        // challenge, and the last is the rotation count used in GetFrame. For
                        // example, "10,20,30,40,50,60,63,64" is accepted, but 64 in any of the
                        // first seven places throws. Byte.Parse itself throws on text that is not
                        // a number from 0 to 255.
                        if (Byte.Parse(cc[i]) < (i < 7 ? 64 : 65))
                        {
                            accessCode[i] = Byte.Parse(cc[i]);
                        }
                        else
                        {
                            throw new ArgumentException(string.Format("Invalid Access Code value: arguments {0} was incorrect {1}, it must not be over {2}!", i, Byte.Parse(cc[i]), i < 7 ? 63 : 64));
                        }
                    }
                    break;
                default:
                    throw new ArgumentException(string.Format("Invalid Access Code lenght: 8 arguments expected, {0} specified!", cc.Length));
            }
            // Only "YES", in any case, makes the reader read-only.
            readOnly = param.ValueOf("ReadOnly", "").ToUpper() == "YES";
            // Block number read for the balance; Convert.ToByte throws on text outside 0 to 255.
            balanceBlock = Convert.ToByte(param.ValueOf("BalanceBlock", "1"));

            // An empty Mode gives readerMode 0. The other accepted value sets readerMode 1 and
            // jumps to the shared setup. readerMode 1 changes the track format and, with balance
            // block 2, enables a sign flag kept in block 6.
            switch (param.ValueOf("Mode", "").ToUpper())
            {
                case "PEUGEOT":
                    readerMode = 1;
                    goto case "";
                case "":
                    lastCardNumber = NoCard;
                    // The timer is created stopped; nothing polls until Enable is called.
                    timer = new PollTimer(PollReader,
                                          this,
                                          port.DeviceName,
                                          1000,
                                          300);
                    Trace.Log("{0} created on {1}", port.DeviceName, port.PortParameters);
                    break;
                default:
                    throw new ArgumentException("Invalid 'Mode' parameter.");
            }

        }
        /// <summary>
        /// Releases the timer and port if the owner never called Close.
        /// </summary>
        ~CardReaderUKeyCL()
        {
            Close();
        }

        /// <summary>
        /// Nulls each field after releasing it, so a second call does nothing. After Close, Enable
        /// and Disable do nothing because the timer is gone.
        /// </summary>
        public void Close()
        {
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
            if (port != null)
            {
                port.Close();
                port = null;
            }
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
        /// <summary>
        /// Clears the port buffers first so leftover bytes are not read as this request's answer.
        /// The layout is STX 0x01, address 0x0A, length, command, data, LRC, then ETB 0x17. The LRC
        /// XORs everything from the address to the last data byte. For example, a status request is
        /// 01 0A 00 0F 05 17, since 0A^00^0F = 05.
        /// </summary>
        private void SendFrame(Frame frame)
        {
            port.ClearBuffers();
            byte dataLength = frame.DataLength;
            byte[] buffer = new byte[dataLength + 6];
            buffer[0] = 0x01;
            buffer[1] = 0x0A;
            buffer[2] = dataLength;
            buffer[3] = frame.Command;
            for (int i = 0; i < dataLength; i++)
            {
                buffer[4 + i] = frame.Data[i];
            }
            byte lrc = 0;
            for (int i = 1; i < dataLength + 4; i++)
            {
                lrc ^= buffer[i];
            }
            buffer[4 + dataLength] = lrc;
            buffer[5 + dataLength] = 0x17;
            port.Send(buffer, dataLength + 6);
            // Status requests are sent on every poll, so they are traced only at full level.
            if (frame.Command == CMD_STATUS)
                Trace.TrcFull("UKeyCL<-{0}", frame);
            else
                Trace.Trc("UKeyCL<-{0}", frame);
        }

        /// <summary>
        /// Waits up to timeout for STX, then gives each later byte its own short read timeout. It
        /// returns false on a missing byte, a wrong terminator or an LRC mismatch, and frame may
        /// already be set when false is returned. The address byte enters the LRC but is not
        /// compared with anything.
        /// </summary>
        private bool GetFrame(out Frame frame, int timeout)
        {
            frame = null;
            byte val;

            // Wait for STX char
            if (!port.WaitFor(out val, timeout, new byte[] { 0x01 }))
                return false;

            byte calcLrc = 0;

            // Get address
            byte address;
            if (!port.Read(out address, 300))
                return false;
            calcLrc ^= address;
            // Get length
            byte dataLen;
            if (!port.Read(out dataLen, 301))
                return false;
            calcLrc ^= dataLen;
            // Get command
            byte cmd;
            if (!port.Read(out cmd, 302))
                return false;
            calcLrc ^= cmd;
            // Read data
            frame = new Frame(cmd, dataLen);
            for (int i = 0; i < frame.DataLength; i++)
            {
                if (!port.Read(out frame.Data[i], 303))
                {
                    Trace.Trc("UKeyCL: Error while receiving frame body");
                    return false;
                }
                calcLrc ^= frame.Data[i];
            }
            // Read lrc
            byte frameLrc;
            if (!port.Read(out frameLrc, 304))
                return false;
            // Terminator
            if (!port.Read(out val, 305))
                return false;
            if (val != 0x17)
            {
                Trace.Trc("UKeyCL: The received frame is not terminated by ETB");
                return false;
            }
            // Check Lrc
            if (calcLrc != frameLrc)
            {
                Trace.Trc("UKeyCL->{0}, calcLrc={1:X2}, frameLrc={2:X2}", frame, calcLrc, frameLrc);
                return false;
            }
            // Log
            if (frame.Command == CMD_STATUS && (frame.Data[0] & 0x20) == 0)
                Trace.TrcFull("UKeyCL->{0}", frame);
            else
                Trace.Trc("UKeyCL->{0}", frame);
            switch (frame.Command)
            {
                case CMD_ACCESS:
                    {
                        // Rotate the code
                        for (int k = 0; k < accessCode[7]; k++)
                        {
                            int parity = 1;
                            for (int i = 0; i < 7; i++)
                            {
                                int Byte = 7 - accessCode[i] / 8;
                                int Bit = 1 << (accessCode[i] % 8);
                                if ((frame.Data[Byte] & Bit) == Bit)
                                    parity ^= 1;
                            }
                            parity <<= 7;
                            for (int i = 0; i < 8; i++)
                            {
                                int nextparity = (frame.Data[i] & 1) << 7;
                                frame.Data[i] = (byte)((frame.Data[i] >> 1) + parity);
                                parity = nextparity;
                            }
                        }
                        // The transformed frame is sent back with its command changed. The prompt
                        // appears only if the reader answers within the same timeout. False is
                        // returned either way, so the request that was waiting counts as
                        // unanswered and PollReader simply retries on its next cycle.
                        frame.Command = CMD_INIT;
                        SendFrame(frame);
                        if (GetFrame(out frame, timeout))
                        {
                            Display(Trl.TC("Insert UKey"));
                        }
                        return false;
                    }
                // An error frame is returned as valid. SendCommand then rejects it because its
                // command differs, while WriteBlock reads its code bytes.
                case CMD_ERROR:
                    {
                        Trace.Trc("UKeyCL Error: {0:X2}-{1:X2}", frame.Data[0], frame.Data[1]);
                        return true;
                    }
                default:
                    return true;
            }
        }

        /// <summary>
        /// Waits 2 seconds for the answer. On a command mismatch the unexpected frame stays in
        /// answer, but false is still returned.
        /// </summary>
        private bool SendCommand(Frame command, out Frame answer)
        {
            // Send request and wait for answer
            SendFrame(command);
            if (GetFrame(out answer, 2000))
            {
                if (answer.Command == command.Command)
                    return true;
                Trace.Trc("UKeyCL: Expected answer='{0:X2}', received answer '{1:X2}'", command.Command, answer.Command);
                return false;
            }
            answer = null;
            return false;
        }

        /// <summary>
        /// Text shorter than 16 characters gets half the missing width, rounded down, as leading
        /// spaces and is then right-padded; longer text is cut. For example, a 13-character text
        /// gets 1 leading and 2 trailing spaces. Non-ASCII characters become '?' under
        /// Encoding.ASCII, and a failed send is only traced.
        /// </summary>
        private void Display(string text)
        {
            if (text.Length < 16)
                text = new string(' ', (16 - text.Length) / 2) + text;
            if (text.Length > 16)
                text = text.Substring(0, 16);
            else
                text = text.PadRight(16, ' ');

            Frame cf, cmd = new Frame(CMD_LCD);
            cmd.Data = Encoding.ASCII.GetBytes(text);
            if (SendCommand(cmd, out cf))
                Trace.Trc("UKeyCL: Display '{0}'", text);
            else
                Trace.Trc("UKeyCL: Display '{0}' not succesful", text);
        }

        /// <summary>
        /// In the answer, callers take the block content from Data[5] onward and reuse Data[0] as
        /// the first byte of a write to that block.
        /// </summary>
        private bool ReadDataBlock(byte blockNumber, out Frame answer)
        {
            Frame cmd = new Frame(CMD_READ, 1);
            cmd.Data[0] = blockNumber;
            return SendCommand(cmd, out answer);
        }
        /// <summary>
        /// Second control byte last acknowledged by the reader. It starts at 0, so a first request
        /// for unlocked with no light sends nothing.
        /// </summary>
        byte lockStatus;
        private void LockKey(bool lockKey, bool backlight)
        {
            Frame cmd = new Frame(CMD_CONTROL, 2);

            switch (beepMode)
            {
                case BeepModes.Always:
                    cmd.Data[0] = 1;
                    break;
                case BeepModes.Lock:
                    cmd.Data[0] = (byte)(lockKey ? 1 : 0);
                    break;
                case BeepModes.Unlock:
                    cmd.Data[0] = (byte)(lockKey ? 0 : 1);
                    break;
                case BeepModes.Never:
                    cmd.Data[0] = 0;
                    break;
            }

            if (lockKey == true)
                cmd.Data[1] |= S_KEYLOCK;
            if (backlight == true)          //set backlight
                cmd.Data[1] |= S_BACKLIGHT;
            // The frame is sent only when the lock and light bits differ from the acknowledged
            // state, so polling does not resend it each cycle. A change in the first byte alone
            // never causes a send. The state is stored only after an acknowledged answer, so a
            // failed send is retried on the next call.
            if (lockStatus != cmd.Data[1])
            {
                Trace.Trc("UKeyCL: LockKey Light={0}, Lock={1} succesful", backlight, lockKey);
                if (SendCommand(cmd, out var answer))
                    lockStatus = cmd.Data[1];
            }
        }

        /// <summary>
        /// Read card numbers are at most 3 bytes, at most 0xFFFFFF, so they can never equal this
        /// marker.
        /// </summary>
        private const uint NoCard = 0xFFFFFFFF;
        private uint lastCardNumber;
        /// <summary>
        /// Requests header item 2 and accepts the answer only when Data[1] and Data[2] are zero.
        /// The number is the 3 bytes from Data[6].
        /// </summary>
        private uint ReadCardNum()
        {
            Frame cmd = new Frame(CMD_HEADER, 1);
            cmd.Data[0] = 2;    // read header
            if (!SendCommand(cmd, out var answer))
                return NoCard;
            if (answer.Data[1] != 0 || answer.Data[2] != 0)
                return NoCard;
            return answer.GetUintFromByteSeq(6, 3);
        }

        /// <summary>
        /// Set by Eject after unlocking a present key, so PollReader does not lock it again. Only
        /// Eject clears it, once lastCardNumber is back to NoCard.
        /// </summary>
        private bool ejecting;

        private void PollReader(Object state)
        {
            Frame answer, cmd = new Frame(CMD_STATUS);
            if (!SendCommand(cmd, out answer))
                return;

            // Bit 0x20 of the first status byte marks a key as present.
            if ((answer.Data[0] & 0x20) > 0)
            {
                if (ejecting)
                    return;
                // Requested on every poll while a key is present; LockKey sends nothing unless the
                // state changes.
                LockKey(true, true);
                // Read and verify the card number
                uint cardNumber = ReadCardNum();
                if (cardNumber == NoCard)
                    return;
                // A number equal to the last one does nothing, so one event fires per insertion; a
                // different number fires a new event even if removal was never seen.
                if (cardNumber != lastCardNumber)
                {
                    // A card has been inserted
                    CardInfo cardInfo = new CardInfo(Index, true);
                    if (!ReadDataBlock(balanceBlock, out answer))
                        return;
                    int factor = 1;
                    // With readerMode 1 and block 2, bit 0x10 of block 6's content byte Data[5]
                    // makes the balance negative, and a negative minimum is allowed.
                    if (readerMode == 1 && balanceBlock == 2)
                    {
                        Frame block6Answer;
                        if (!ReadDataBlock(6, out block6Answer))
                            return;

                        if ((block6Answer.GetUintFromByteSeq(5, 1) & 0x10) == 0x10)
                            factor = -1;
                        cardInfo.MinCashBalance = -10000;
                    }
                    // The 3-byte balance is in hundredths. For example, 00 04 E2 gives 1250, which
                    // is 12.50, or -12.50 when the sign flag is set.
                    cardInfo.CashBalance = ((decimal)answer.GetUintFromByteSeq(5, 3) * factor) / 100;
                    cardInfo.CardPricelevelCode = (int)answer.GetUintFromByteSeq(8, 1);
                    uint point01 = answer.GetUintFromByteSeq(9, 2); // Sector
                    uint point02 = answer.GetUintFromByteSeq(11, 2);    // Consumer
                    // CardID stays unset in read-only mode; CardWrite refuses all writes in that
                    // mode anyway.
                    if (!readOnly)
                        cardInfo.CardID = cardNumber.ToString();
                    // For example, in readerMode 0 with sector 12, consumer 345 and number 678 the
                    // track is the literal prefix followed by ".00012.00345.00000678". readerMode
                    // 1 also inserts the 3-digit price level, "PM" and the balance block number.
                    if (readerMode == 1)
                        cardInfo.Tracks[0] = string.Format("UKEY.{0:00000}.{1:00000}.{2:000}PM{3}.{4:00000000}", point01, point02, cardInfo.CardPricelevelCode, balanceBlock, cardNumber);
                    else
                        cardInfo.Tracks[0] = string.Format("UKEY.{0:00000}.{1:00000}.{2:00000000}", point01, point02, cardNumber);
                    Display(Trl.TC("Balance {0:N}", cardInfo.CashBalance));
                    // Set before the event so CardWrite can match CardID against it. Each earlier
                    // return leaves it unchanged, so the next poll retries the whole insertion.
                    lastCardNumber = cardNumber;
                    CardEvent(cardInfo);    // Card inserted
                }
            }
            else
            {
                // Fires once per insertion, because lastCardNumber is reset here.
                if (lastCardNumber != NoCard)
                {
                    // Card was removed
                    Display(Trl.TC("Insert UKEY"));
                    lastCardNumber = NoCard;
                    Trace.Trc("UKeyCL: Card removed");
                    CardEvent(null);
                }
            }
        }
        /// <summary>
        /// Returns true once no key is known to be present and false while one remains, so a caller
        /// repeats it until true. The first call with a key present shows the remove prompt,
        /// unlocks the key and sets ejecting; later calls just return false until PollReader sees
        /// the removal. The finally block restarts the timer on every return after a successful
        /// Stop.
        /// </summary>
        public bool Eject()
        {
            if (!timer.Stop(true))
                return true;
            try
            {
                if (lastCardNumber == NoCard)
                {// No card present
                    ejecting = false;
                    Display(Trl.TC("Insert UKEY"));
                    LockKey(false, false);
                    return true;
                }
                else if (!ejecting)
                {
                    Display(Trl.TC("Remove UKEY"));
                    LockKey(false, false);
                    ejecting = true;
                }
                return false;
            }
            finally
            {
                timer.Start();
            }
        }

        /// <summary>
        /// Waits 3 seconds and succeeds only on a CMD_WRITE echo. No answer gives NoAnswer with
        /// Abort, and error 18 00 gives CardNotPresent with Abort. Any other error gives
        /// GenericWriteError with the hex code, and a different command gives GenericWriteError
        /// with the frame dump; in those two cases WriteContinueResult is left as it was.
        /// </summary>
        private bool WriteBlock(Frame command, CardInfo info)
        {
            // Send request and wait for answer
            SendFrame(command);
            if (!GetFrame(out var frame, 3000))
            {
                info.WriteCardResult = CardInfo.WriteResult.NoAnswer;
                info.WriteContinueResult = CardInfo.WriteContinue.Abort;
                return false;
            }
            if (frame.Command == CMD_WRITE)
                return true;
            if (frame.Command == CMD_ERROR)
            {
                if (frame.Data[0] == 0x18 && frame.Data[1] == 0x00)
                {
                    info.WriteCardResult = CardInfo.WriteResult.CardNotPresent;
                    info.WriteContinueResult = CardInfo.WriteContinue.Abort;
                }
                else
                {
                    info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                    info.WriteErrorMessage = Trl.T("Ukey error {0:X2}-{1:X2}", frame.Data[0], frame.Data[1]);
                }
            }
            else  // Announce error
            {
                info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                info.WriteErrorMessage = Trl.T("Invalid answer {0} received", frame.ToString());
            }
            return false;
        }

        /// <summary>
        /// Set only in the constructor; readerMode is 0 unless the alternate Mode was given.
        /// </summary>
        private readonly Int32 readerMode;
        private readonly byte[] accessCode;
        private readonly bool readOnly;
        private readonly byte balanceBlock;


        /// <summary>
        /// Refuses the write unless the reader is writable, a key has been seen and CardID matches
        /// its decimal number. It then pauses polling and re-checks the key on the reader. It
        /// rewrites the balance block, reads it back to verify, and writes block 6 only when the
        /// sign flag must change.
        /// </summary>
        public void CardWrite(CardInfo info)
        {
            if (readOnly)
            {
                info.WriteCardResult = CardInfo.WriteResult.ReadOnly;
                return;
            }
            if (lastCardNumber == NoCard)
            {
                info.WriteCardResult = CardInfo.WriteResult.CardNotPresent;
                return;
            }
            if (info.CardID != lastCardNumber.ToString())
            {
                info.WriteCardResult = CardInfo.WriteResult.CardIsDifferent;
                return;
            }
            // Captured before Stop so polling is restarted only if it was running. If Stop fails
            // the result is NoAnswer.
            bool wasActive = timer.Active;
            try
            {
                if (!timer.Stop())
                {
                    info.WriteCardResult = CardInfo.WriteResult.NoAnswer;
                    return;
                }
                // Check, if card is still there
                uint cardNumber = ReadCardNum();
                if (cardNumber == NoCard)
                {
                    info.WriteCardResult = CardInfo.WriteResult.CardNotPresent;
                    return;
                }
                if (cardNumber.ToString() != info.CardID)
                {
                    info.WriteCardResult = CardInfo.WriteResult.CardIsDifferent;
                    return;
                }
                // Get old read block
                if (!ReadDataBlock(balanceBlock, out var oldReadBlock))
                {
                    info.WriteCardResult = CardInfo.WriteResult.CardNotPresent;
                    return;
                }

                // Depending on block prepare the command and write
                int cashBalance = (int)(info.NewBalance * 100);
                Frame block6Read = null;
                // block6Read is kept only when the sign flag must change: set for a negative
                // balance, cleared for a non-negative one. Otherwise it is dropped so block 6 is
                // not rewritten. The balance block then holds the magnitude.
                if (readerMode == 1 && balanceBlock == 2)
                {
                    // Enable/Disable negative balance (Peugeot)
                    if (!ReadDataBlock(6, out block6Read))
                    {
                        info.WriteCardResult = CardInfo.WriteResult.CardNotPresent;
                        return;
                    }
                    if (cashBalance < 0)
                    {
                        if ((block6Read.Data[5] & 0x10) == 0)
                            block6Read.Data[5] |= 0x10;
                        else
                            block6Read = null;
                        cashBalance = -cashBalance;
                    }
                    else
                    {
                        if ((block6Read.Data[5] & 0x10) == 0x10)
                            block6Read.Data[5] &= 0xEF;
                        else
                            block6Read = null;
                    }
                }
                // Write block 1
                Frame command = new Frame(CMD_WRITE, 9);
                command.Data[0] = oldReadBlock.Data[0];
                command.Data[1] = (byte)((cashBalance >> 16) & 0xFF);
                command.Data[2] = (byte)((cashBalance >> 8) & 0xFF);
                command.Data[3] = (byte)((cashBalance >> 0) & 0xFF);
                for (int i = 3; i < 8; i++)
                {
                    command.Data[i + 1] = oldReadBlock.Data[i + 5];
                }
                if (!WriteBlock(command, info))
                    return;

                // Read block 1
                if (!ReadDataBlock(balanceBlock, out var newReadBlock))
                {
                    info.WriteCardResult = CardInfo.WriteResult.CardNotPresent;
                    info.WriteContinueResult = CardInfo.WriteContinue.Abort;
                    return;
                }
                if ((uint)cashBalance != newReadBlock.GetUintFromByteSeq(5, 3))
                {
                    info.WriteContinueResult = CardInfo.WriteContinue.Abort;
                    info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                    return;
                }

                // Written only after the balance is verified, so a failure here leaves the new
                // magnitude written with the old sign flag. WriteBlock records that failure in
                // info.
                if (block6Read != null)
                {
                    // Write block 6
                    command = new Frame(CMD_WRITE, 9);
                    command.Data[0] = block6Read.Data[0];
                    for (int i = 0; i < 8; i++)
                    {
                        command.Data[i + 1] = block6Read.Data[i + 5];
                    }
                    if (!WriteBlock(command, info))
                        return;
                }
                info.WriteCardResult = CardInfo.WriteResult.WriteOk;
            }
            finally
            {
                // Runs on every return inside the try, including the early refusals.
                if (wasActive) timer.Start();
            }
        }

        private PollTimer timer;
        private SerialPort port;
        /// <summary>
        /// Copied into each CardInfo this reader raises; it is set by the owner.
        /// </summary>
        private Int32 index;
        public Int32 Index { get { return index; } set { index = value; } }
    }
}
