/*
 * Drives a serial card reader whose frames are a SYN byte followed by hex text for LRC, length,
 * command and data, ending in CR LF. A poll timer calls PollReader, which asks for status. When a
 * card is present and its number differs from the last one, it locks the key, reads data blocks 1,
 * 15 and 10 to build the track text and, unless read-only, the balance and price level, then
 * raises CardEvent. A removal raises CardEvent with null. GetFrame answers an init frame from the
 * reader itself by scrambling its eight bytes with the configured access code and sending them
 * back. Eject and CardWrite stop the timer so their exchanges cannot mix with polling frames.
 */
using System;
using System.Text;
using System.Threading;

using QUAVORIX.Utilities;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using Trace = QUAVORIX.Core.Debug.Trace;
using Trl = QUAVORIX.Translation.Trl;

namespace QUAVORIX.FrontEnd.Devices.CardReaders
{

    public class CardReaderUKey : ICardReader
    {
        /// <summary>
        /// A frame built with the one-argument constructor has no data, and DataLength is 0, until
        /// Data is assigned, as Display does.
        /// </summary>
        private class Frame
        {
            public const byte SYN = 0x16;
            public const byte CR = 13;
            public const byte LF = 10;
            public readonly byte Command;
            public byte[] Data;
            public int DataLength { get { return Data == null ? 0 : Data.Length; } }

            public Frame(byte cmd)
            {
                Command = cmd;
                Data = null;
            }

            public Frame(byte cmd, int dataLenght)
            {
                Command = cmd;
                Data = new byte[dataLenght];
            }

            /// <summary>
            /// Reads the bytes high byte first: bytes 0x01, 0x2C at fromIndex give 0x012C = 300.
            /// More than four bytes push the first ones out of the result, and the range must lie
            /// inside Data.
            /// </summary>
            public uint GetUintFromByteSeq(int fromIndex, int byteCount)
            {
                uint val = 0;
                for (int i = 0; i < byteCount; i++)
                {
                    val <<= 8;
                    val |= Data[fromIndex + i];
                }
                return val;
            }

            public override string ToString()
            {
                var s = new System.Text.StringBuilder();
                s.AppendFormat(" Cmd={0:X2}", Command);
                for (int i = 0; i < DataLength; i++)
                {
                    s.AppendFormat(" {0:X2}", Data[i]);
                }
                return s.ToString();
            }
        }

        private const byte CMD_OK = 0xF0;
        private const byte CMD_READ = 0xF1;
        private const byte CMD_STATUS = 0xF2;
        private const byte CMD_LCD = 0xF8;
        private const byte CMD_CONTROL = 0xF9;
        private const byte CMD_INIT = 0xFE;
        private const byte CMD_ERROR = 0xFF;

        private const byte S_BACKLIGHT = 0x8;
        private const byte S_KEYLOCK = 0x10;

        /// <summary>
        /// Marks "no card" in lastCardNumber; card numbers come from two bytes, at most 0xFFFF, so
        /// a real number can never equal it.
        /// </summary>
        private const uint NoCard = 0xffffffff;

        private readonly byte[] accessCode;
        private readonly bool readOnly;

        private SerialPort port;
        private PollTimer timer;
        private uint lastCardNumber;
        /// <summary>
        /// Set by Eject after it asks for the key to be removed; while it is set, PollReader
        /// ignores an inserted card, and only Eject clears it once no card is known.
        /// </summary>
        private bool ejecting;
        private int index;
        /// <summary>
        /// The last control byte LockKey sent successfully; it starts at 0, so a request to unlock
        /// with the backlight off sends nothing until a lock has been sent.
        /// </summary>
        private byte lockStatus;

        public event CardReaderEvent CardEvent;

        public int Index
        {
            get { return index; }
            set { index = value; }
        }

        /// <summary>
        /// Get the access code for ready use based on the option index selected from the BackOffice.
        /// </summary>
        /// <param name="keyIndex">The option index from the BackOffice list.</param>
        /// <returns>Access Mode data.</returns>
        private byte[] SelectAccessCode(int keyIndex)
        {

            switch (keyIndex)
            {
                case 1:
                    return new byte[] { 0, 0, 0, 0, 0, 0, 0, 0x0A };
                case 2:
                    return new byte[] { 0, 0, 0, 0, 0, 0, 0, 0x0A };
                case 3:
                    return new byte[] { 0, 0, 0, 0, 0, 0, 0, 0x0A };
                case 4:
                    return new byte[] { 0, 0, 0, 0, 0, 0, 0, 0x0A };
                case 5:
                    return new byte[] { 0, 0, 0, 0, 0, 0, 0, 0x0A };
                case 6:
                    return new byte[] { 0, 0, 0, 0, 0, 0, 0, 0x0A };
                // Reached for 0, which the constructor passes when AccessCode is empty, and for
                // any other index outside 1 to 6.
                default:
                    Trace.Trc("The access code was not valid used no.1 as default");
                    return new byte[] { 0, 0, 0, 0, 0, 0, 0, 0x0A };
            }

        }

        /// <summary>
        /// AccessCode is either one index or eight comma-separated byte values; "" gives one empty
        /// element and so index 0. A non-numeric value makes int.Parse or byte.Parse throw, and a
        /// value over 255 makes byte.Parse throw before the range check runs.
        /// </summary>
        public CardReaderUKey(IniValue param)
        {
            port = new SerialPort(param.ValueOf("Port", null), "Card reader UKEY", SerialPort.Handshaking.None);
            accessCode = new byte[8];

            string[] args = param.ValueOf("AccessCode", "").Split(',');
            int countargs = args.Length;

            if (countargs == 1)
            {
                accessCode = (SelectAccessCode(args[0].Length == 0 ? 0 : int.Parse(args[0])));
            }
            else if (countargs == 8)
            {
                for (int i = 0; i < 8; i++)
                {
                    // The first seven bytes are bit positions in the 8-byte init data, so they
                    // must fall in 0 to 63; the last one is a round count and must be below 0x41.
                    if (byte.Parse(args[i]) < (i < 7 ? (byte)0x40 : (byte)0x41))
                    {
                        accessCode[i] = byte.Parse(args[i]);
                    }
                    else
                    {
                        throw new ArgumentException(Trl.T("Invalid Access Code value: arguments {0} was incorrect {1}, it must not be over 64!", i, byte.Parse(args[i])));
                    }

                }
            }
            else
            {
                throw new ArgumentException(Trl.T("Invalid Access Code lenght: 8 arguments expected, {0} specified!", args.Length));
            }

            readOnly = param.ValueOf("ReadOnly", "").ToUpper() == "YES";
            // Starting at NoCard means the first inserted card always differs and is reported.
            lastCardNumber = NoCard;
            timer = new PollTimer(new TimerCallback(PollReader), this, port.DeviceName, 1000, 300);
            Trace.Log("{0} created on {1}", port.DeviceName, port.PortParameters);
        }

        ~CardReaderUKey()
        {
            Close();
        }
        
        /// <summary>
        /// Nulling the fields lets the finalizer call this again with no effect, and Enable and
        /// Disable then do nothing.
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
            if (timer != null) timer.Start();
        }

        public void Disable()
        {
            if (timer != null) timer.Stop();
        }

        /// <summary>
        /// The LRC is the XOR of the length byte, the command and each data byte. A status frame
        /// with no data has LRC 0x00 ^ 0xF2 = 0xF2 and goes out as SYN, "F200F2", CR, LF. The
        /// length is cast to one byte, and Display sends 16.
        /// </summary>
        private void SendFrame(Frame frame, bool fullTrace)
        {
            var s = new StringBuilder();

            // Calcolo LRC (Longitudinal Redundancy Check)
            byte lrc = 0x00;
            lrc ^= (byte)frame.DataLength;
            lrc ^= frame.Command;
            for (int i = 0; i < frame.DataLength; i++)
            {
                lrc ^= frame.Data[i];
            }

            s.AppendFormat("{0:X2}", lrc);
            s.AppendFormat("{0:X2}", frame.DataLength);
            s.AppendFormat("{0:X2}", frame.Command);

            for (int i = 0; i < frame.DataLength; i++)
            {
                s.AppendFormat("{0:X2}", frame.Data[i]);
            }

            port.Send(Frame.SYN);
            port.Send(s.ToString());
            port.Send(Frame.CR);
            port.Send(Frame.LF);

            if (fullTrace) Trace.TrcFull("UKEY<-{0}", frame); else Trace.Trc("UKEY<-{0}", frame);
        }

        /// <summary>
        /// A SYN timeout returns false without a trace, because an idle poll would hit it often.
        /// The rest of the frame must arrive within 500 ms up to LF and end in CR; "F200F2\r" is
        /// the shortest valid text, 7 characters for no data. Each data byte adds 2 characters. Hex
        /// parse errors are caught and give false.
        /// </summary>
        private bool GetFrame(out Frame frame, int timeout, bool fullTrace)
        {
            frame = null;

            // Attesa SYN
            if (!port.WaitFor(out byte data, timeout, Frame.SYN))
            {
                return false;
            }

            // Leggi il resto del frame fino a CR-LF
            if (!port.Read(out string msg, 500, '\n'))
            {
                Trace.Trc("UKEY: Error while receiving frame body");
                return false;
            }

            if (!msg.EndsWith("\r"))
            {
                Trace.Trc("UKEY: The received frame '{0}' is not terminated by CR/LF", msg);
                return false;
            }

            if (msg.Length < 7)
            {
                Trace.Trc("UKEY: Too short frame '{0}' received", msg);
                return false;
            }

            try
            {
                byte calcLrc = 0x00;
                byte msgLrc = byte.Parse(msg.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
                byte msgLen = byte.Parse(msg.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
                calcLrc ^= msgLen;
                byte msgCmd = byte.Parse(msg.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
                calcLrc ^= msgCmd;
                if (msg.Length != 7 + msgLen * 2)
                {
                    Trace.Trc("UKEY: The fame lenghts of message '{0}' do not match", msg);
                    return false;
                }
                frame = new Frame(msgCmd, msgLen);
                for (int i = 0; i < msgLen; i++)
                {
                    frame.Data[i] = byte.Parse(msg.Substring(6 + i * 2, 2), System.Globalization.NumberStyles.HexNumber);
                    calcLrc ^= frame.Data[i];
                }
                if (calcLrc != msgLrc)
                {
                    Trace.Trc("UKEY->{0}, calcLrc={1:X2}, frameLrc={2:X2}", frame, calcLrc, msgLrc);
                    return false;
                }
            }
            catch (Exception e)
            {
                Trace.Trc("UKEY: conversion exception: {0} frame: '{1}'", e.Message, msg);
                return false;
            }

            // Status replies without the card bit are traced at the full level, since polling
            // produces them continually.
            if (fullTrace && frame.Command == CMD_STATUS && (frame.Data[0] & 0x20) == 0)
                Trace.TrcFull("UKEY->{0}", frame);
            else
                Trace.Trc("UKEY->{0}", frame);

            switch (frame.Command)
            {
                // The reader sends eight bytes and expects them back scrambled; the frame is
                // reused, so the reply goes out with the same init command.
                case CMD_INIT:
                    {
                        // Scrambling dati inizializzazione 
                        for (int p = 0; p < accessCode[7]; p++)
                        {
                            int xorInBit = 1;

                            for (int i = 0; i < 7; i++)
                            {
                                // Access value n points to byte 7 - n/8, bit n%8, so the eight
                                // bytes are taken as one 64-bit value with its lowest bit in
                                // Data[7]; for n = 20 that is Data[5], mask 0x10.
                                int index = 7 - accessCode[i] / 8;
                                int mask = 1 << (accessCode[i] % 8);
                                if ((frame.Data[index] & mask) == mask)
                                {
                                    xorInBit ^= 1;
                                }
                            }
                            xorInBit <<= 7;

                            // The whole 8-byte sequence shifts right by one bit: the feedback bit
                            // enters bit 7 of Data[0], and each byte's dropped low bit enters the
                            // top bit of the next byte.
                            for (int i = 0; i < 8; i++)
                            {
                                var out_ = (frame.Data[i] & 0x1) << 7;
                                frame.Data[i] = (byte)((frame.Data[i] >> 1) + xorInBit);
                                xorInBit = out_;
                            }
                        }

                        SendFrame(frame, false);
                        if (GetFrame(out frame, timeout, false))
                        {
                            Display(Trl.TC("Insert UKey"));
                        }
                        // Always returns false after an init exchange, so the caller gets no
                        // answer and tries again on its next request.
                        return false;
                    }
                // An error frame still returns true, so callers see it and decide from the command
                // byte; CardWrite maps it to a result.
                case CMD_ERROR: Trace.Trc("UKey Error: {0}\n", frame.Data[0]); break;
            }
            return true;
        }

        /// <summary>
        /// Waits 2000 ms. On a command mismatch, answer still holds the received frame; only when
        /// no frame arrives is it null.
        /// </summary>
        private bool SendCommand(Frame command, out Frame answer, byte expectedAnswer)
        {
            SendFrame(command, false);
            if ( GetFrame(out answer, 2000, false) )
            {
                if (answer.Command == expectedAnswer) return true;
                Trace.Trc("UKEY: Expected answer='{0:X2}', received answer '{1:X2}'", expectedAnswer, answer.Command);
                return false;
            }
            answer = null;
            return false;
        }

        private void Display(string text)
        {
            // Shorter text is centred by prefixing half the missing spaces, then padded or cut to
            // exactly 16: an 11-character text gets 2 leading and 3 trailing spaces.
            if (text.Length < 16) text = new String(' ', (16 - text.Length) / 2) + text;
            if (text.Length > 16) text = text.Substring(0, 16); else text = text.PadRight(16, ' ');
            Frame answer;
            var frm = new Frame(CMD_LCD);
            // ASCII encoding turns any character outside that set into '?'.
            frm.Data = ASCIIEncoding.ASCII.GetBytes(text);
            if (SendCommand(frm, out answer, CMD_OK)) 
            {
                Trace.Trc("UKEY: Display '{0}'", text);
            }
            else
            {
                Trace.Trc("UKEY: Display '{0}' not succesful", text);
            }
        }

        private bool GetDataBlock(byte blockNumber, out Frame answer)
        {
            var command = new Frame(CMD_READ, 1);
            command.Data[0] = blockNumber;
            // The reader answers a block read with the block number as its command byte, so that
            // is the expected answer.
            return SendCommand(command, out answer, blockNumber);
        }

        private void LockKey(bool lockKey, bool backlight)
        {
            var frame = new Frame(CMD_CONTROL, 2); 
            frame.Data[0] = 1;  // Word to be written
            if (lockKey) frame.Data[1] |= S_KEYLOCK;
            if (backlight) frame.Data[1] |= S_BACKLIGHT;
            // Nothing is sent when the wanted state matches the last one confirmed. lockStatus
            // changes only on an OK answer, so a failed send is retried on the next call.
            if (lockStatus != frame.Data[1])
            {
                Trace.Trc("UKEY: LockKey Light={0}, Lock={1} succesful", backlight, lockKey);
                if (SendCommand(frame, out Frame answer, CMD_OK) ) lockStatus = frame.Data[1];
            }
        }

        private void PollReader(object state)
        {
            Frame answer, answer2;
            var command = new Frame(CMD_STATUS);
            SendFrame(command, true);
            if (!GetFrame(out answer, 500, true))
            {
                return;
            }
            if (answer.Command != CMD_STATUS)
            {
                return;
            }
            // When block 1 or block 10 cannot be read, the poll returns before updating
            // lastCardNumber, so the same card is read again on the next poll while the key stays
            // locked.
            if ((answer.Data[0] & 0x20) > 0) // Incerted
            {
                if (ejecting) return;
                LockKey(true, true);
                if (!GetDataBlock(1, out answer))
                {
                    return;
                }
                if (answer.DataLength != 8)
                {
                    return;
                }
                // Block 1 must be 8 bytes: bytes 0-1 are the balance in hundredths, 2-3 the card
                // number and 4-5 the project number.
                uint card_num = answer.GetUintFromByteSeq(2, 2);
                if (card_num != lastCardNumber)
                {
                    var CardInfo = new SharedInterfaces.CardInfo(Index, true);
                    uint prj_num = answer.GetUintFromByteSeq(4, 2);
                    uint epromid = 0;
                    // Blocks 15 and 10 only feed the track text, so a failed read leaves 0 there.
                    // Project 12, card 345, value 7 and type 2 give "UKEY.00012.00345.007.002".
                    if (GetDataBlock(15, out answer2))
                    {
                        epromid = answer2.Data[0];
                    }
                    uint card_type;
                    if (GetDataBlock(10, out answer2))
                    {
                        card_type = answer2.GetUintFromByteSeq(0, 2);
                    }
                    else
                    {
                        card_type = 0;
                    }

                    var tracks = string.Format("UKEY.{0:00000}.{1:00000}.{2:000}.{3:000}"
                        , prj_num
                        , card_num
                        , epromid
                        , card_type);

                    CardInfo.Tracks[0] = tracks;

                    if (!readOnly)
                    {
                        // Read balance
                        CardInfo.CashBalance = (decimal)answer.GetUintFromByteSeq(0, 2) / 100;
                        CardInfo.MaxCashBalance = 650;
                        // Read card type
                        if (!GetDataBlock(10, out answer))
                        {
                            return;
                        }
                        CardInfo.CardPricelevelCode = (int)answer.GetUintFromByteSeq(0, 2);
                        CardInfo.CardID = card_num.ToString();
                        Display(Trl.TC("Balance {0:N}", CardInfo.CashBalance));
                    }
                    lastCardNumber = card_num;
                    CardEvent(CardInfo);
                }
            }
            else
            {
                // The prompt, reset and null event happen once per removal, because lastCardNumber
                // is NoCard afterwards.
                if (lastCardNumber != NoCard)
                {
                    Display(Trl.TC("Insert UKEY"));
                    lastCardNumber = NoCard;
                    Trace.Trc("UKey: Card removed");
                    CardEvent(null);
                }
            }
        }

        /// <summary>
        /// Returns true when stopping the timer fails or no card is known; in the second case it
        /// unlocks and clears ejecting. The first call with a card shows the prompt, unlocks and
        /// sets ejecting, and that call and later ones return false until a poll sees the key gone.
        /// Polling is restarted in the finally block whether or not it was running before.
        /// </summary>
        public bool Eject()
        {
            if (!timer.Stop(true)) return true;
            try
            {
                if (lastCardNumber == NoCard)
                {
                    ejecting = false;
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

        public void CardWrite(SharedInterfaces.CardInfo info)
        {
            bool wasActive = timer.Active;
            try
            {
                if (!timer.Stop()) 
                {
                    info.WriteCardResult = SharedInterfaces.CardInfo.WriteResult.GenericWriteError;
                    return;
                }
                Frame answer;
                var cmd_status = new Frame(CMD_STATUS);
                if (!SendCommand(cmd_status, out answer, CMD_STATUS)) 
                {
                    info.WriteCardResult = SharedInterfaces.CardInfo.WriteResult.GenericWriteError;
                    return;
                }
                if ((answer.Data[0] & 0x20) > 0) // Inserted
                {
                    var cmd_balance = new Frame(1, 2);
                    if (!GetDataBlock(1, out answer))
                    {
                        info.WriteCardResult = SharedInterfaces.CardInfo.WriteResult.GenericWriteError;
                        return;
                    }
                    // CardID must equal the decimal text of block 1's two-byte card number, such
                    // as "345" for 0x0159.
                    if (answer.GetUintFromByteSeq(2, 2).ToString() == info.CardID)
                    {
                        // Only the low 16 bits go out, high byte first, so the range is 0 to
                        // 655.35. For 12.34 the value is 1234, sent as 0x04, 0xD2.
                        uint value = (uint)(info.NewBalance * 100);
                        cmd_balance.Data[0] = (byte)(value >> 8);
                        cmd_balance.Data[1] = (byte)(value & 0xFF);
                        SendFrame(cmd_balance, false);
                        // The reply may take up to 3000 ms. Only OK counts as written, an error or
                        // other reply is reported as BalanceOverwritten with a message, and
                        // WriteContinueResult is never set here.
                        if (GetFrame(out answer, 3000, false))
                        {
                            if (answer.Command == CMD_OK)
                            {
                                info.WriteCardResult = SharedInterfaces.CardInfo.WriteResult.WriteOk;
                            }
                            else if (answer.Command == CMD_ERROR)
                            {
                                info.WriteCardResult = SharedInterfaces.CardInfo.WriteResult.BalanceOverwritten;
                                info.WriteErrorMessage = Trl.T("Ukey error {0}", answer.Data[0]);
                            }
                            else
                            {
                                info.WriteCardResult = SharedInterfaces.CardInfo.WriteResult.BalanceOverwritten;
                                info.WriteErrorMessage = Trl.T("Invalid answer {0} received", answer.ToString());
                            }
                        }
                        else
                        {
                            info.WriteCardResult = SharedInterfaces.CardInfo.WriteResult.GenericWriteError;
                        }
                    }
                    else
                    {
                        info.WriteCardResult = SharedInterfaces.CardInfo.WriteResult.CardIsDifferent;
                    }
                }
                else
                {
                    info.WriteCardResult = SharedInterfaces.CardInfo.WriteResult.CardNotPresent;
                }
            }
            finally
            {
                if (wasActive) timer.Start();
            }
        }

    }
}
