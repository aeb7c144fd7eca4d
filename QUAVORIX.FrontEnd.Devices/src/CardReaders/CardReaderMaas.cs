/*
 * Drives a serial card reader that uses a framed binary protocol: it polls for cards on a timer,
 * reads their identity and balance, and deducts money on request. The nested Frame class builds
 * outgoing frames (STX, command, escaped data, escaped checksum, ETX) and decodes incoming ones.
 * SendCommand and SendFrame send one frame, then GetFrame waits for the single reply. PollReader
 * runs on each tick and uses the shared fields lastCardNumber, lastABANum and restartKAE to decide
 * whether to re-enable the reader, report a new card, or report its removal through CardEvent.
 * CardWrite and Eject stop the timer around their own exchanges and restart it afterwards.
 */
using System;
using System.Text;
using QUAVORIX.Utilities;
using QUAVORIX.Core.Debug;
using QUAVORIX.Translation;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

namespace QUAVORIX.FrontEnd.Devices.CardReaders
{
    public class CardReaderMaas : ICardReader
    {
        /// <summary>
        /// One protocol message: a command byte plus optional data, with encoding to wire form and
        /// decoding from the bytes found between STX and ETX.
        /// </summary>
        private class Frame
        {
            /// <summary>
            /// These five values must not appear raw in data or checksum bytes; AddToBuffer sends
            /// them as escape sequences instead.
            /// </summary>
            public const byte NUL    = 0x00;  // Null (Padding)
            public const byte STX    = 0x02;  // Start of Text
            public const byte ETX    = 0x03;  // End of Text
            public const byte SUB    = 0x1A;  // Substitute Character
            public const byte ESC    = 0x2F;  // Escape Character ('/')

            /// <summary>
            /// Request codes go into the Command byte, which is sent unescaped.
            /// </summary>
            public const byte CmdStatusRequest  = 0x01;  // Status request
            public const byte CmdResetKae       = 0x02;  // Stop, Reset und switch off
            public const byte CmdEnableKae      = 0x04;  // Switch on
            public const byte CmdConfirmCard    = 0x05;  // Confirm card
            public const byte CmdCardEject      = 0x06;  // Eject card
            public const byte CmdBalanceBlock   = 0x07;  // Request balance block
            public const byte CmdMaasNumber     = 0x08;  // Request track 2 identification
            public const byte CmdABANumber      = 0x0A;  // Request track 1 identification
            public const byte CmdDeductMoney    = 0x13;  // Deduct money from card

            /// <summary>
            /// Reply codes that callers compare against the decoded Command before trusting Data.
            /// </summary>
            public const byte AnswCardPresent   = 0x66;  // Card present
            public const byte AnswBalance       = 0x68;  // Balance block
            public const byte AnswCardNumber    = 0x69;  // Card number
            public const byte AnswAbaNumber     = 0x6B;  // Track 1 identification

            public readonly byte Command;
            /// <summary>
            /// Null when the frame carries no data; DataLength maps that case to 0.
            /// </summary>
            public readonly byte[] Data;

            public int DataLength
            {
                get
                {
                    if (Data == null)
                    {
                        return 0;
                    }
                    return Data.Length;
                }
            }

            public Frame(byte cmd)
            {
                Command = cmd;
            }

            /// <summary>
            /// Copies the caller's array, so the caller may reuse it afterwards; a null array
            /// throws on data.Length.
            /// </summary>
            public Frame(byte cmd, byte[] data)
            {
                Command = cmd;
                Data = new byte[data.Length];
                data.CopyTo(Data, 0);
            }

            /// <summary>
            /// Decodes the still-escaped bytes between STX and ETX, in place. The write position i
            /// never passes the read position index, because each decoded byte consumes at least
            /// one input byte, so overwriting msg is harmless; msg[0] is overwritten only after
            /// Command has been saved. The last decoded byte is the checksum and the ones before it
            /// become Data. Throws ApplicationException on a bad length, a truncated escape or a
            /// checksum mismatch, and byte.Parse throws on non-hex escape digits.
            /// </summary>
            public Frame(byte[] msg, int length)
            {
                if (length < 1 || length > msg.Length)
                {
                    throw new ApplicationException("Maas: Frame length error - " + length);
                }
                Command = msg[0];
                // Subtracts the command and every decoded byte, checksum included, from zero; a
                // valid frame sums to 0 mod 256. Example: command 0x01 with checksum 0xFF gives -1
                // - 255 = -256, whose low byte is 0.
                int checksum = -Command;

                int index = 1;
                int i = 0;

                while (index < length)
                {
                    // An escape needs digits at index+1 and index+2, both below length; otherwise
                    // ExtractFromBuffer would read past the frame.
                    if (msg[index] == ESC && index + 2 >= length)
                    {
                        throw new ApplicationException("Maas: Incomplete escape sequence in frame");
                    }
                    ExtractFromBuffer(msg, out msg[i], ref index);
                    checksum -= msg[i];
                    i++;
                }
                // With i == 1 only the checksum was present, so Data stays null.
                if (i > 1)
                {
                    Data = new byte[i - 1];
                    for (int j = 0; j < i - 1; j++)
                    {
                        Data[j] = msg[j];
                    }
                }
                // Masking with 0xff takes the low byte of the two's-complement value, so negative
                // running sums are handled too.
                if ((checksum & 0x00ff) != 0)
                {
                    throw new ApplicationException("Maas: Checksum error - " + ToString());
                }
            }

            /// <summary>
            /// Sizes the buffer for the worst case: 6 bytes for STX, command, an escaped checksum
            /// (3) and ETX, plus 3 per data byte if every byte is escaped. Returns the number of
            /// bytes actually used, and only that many are sent.
            /// </summary>
            public int GetFormattedMsg(out byte[] msg)
            {
                msg = new byte[6 + (DataLength * 3)];

                int index = 0;
                AddToBuffer(msg, STX, ref index, false);
                int checksum = 0;
                AddToBuffer(msg, Command, ref index, false);
                // The checksum is the negated sum of command and data, so the receiver's sum
                // including the checksum is 0 mod 256. Example: command 0x07 with no data gives -7
                // & 0xff = 0xF9.
                checksum -= Command;
                for (int i = 0; i < DataLength; i++)
                {
                    AddToBuffer(msg, Data[i], ref index, true);
                    checksum -= Data[i];
                }
                checksum &= 0x00ff;
                AddToBuffer(msg, (byte)checksum, ref index, true);
                AddToBuffer(msg, ETX, ref index, false);
                return index;
            }

            // Escaped bytes (ESC followed by two hex digits) are converted back to the original byte
            private void ExtractFromBuffer(byte[] msg, out byte res, ref int index)
            {
                if (msg[index] == ESC)  // escape character
                {
                    // The two bytes are ASCII hex digits, and AllowHexSpecifier accepts either
                    // case; the constructor has already checked that both exist.
                    string s1 = ((char)msg[index + 1]).ToString();
                    string s2 = ((char)msg[index + 2]).ToString();
                    string s = s1 + s2;

                    res = byte.Parse(s, System.Globalization.NumberStyles.AllowHexSpecifier);
                    index += 3;
                    return;
                }
                res = msg[index];
                index++;
            }

            // Control and escape bytes are sent as ESC followed by two hex digits
            private void AddToBuffer(byte[] msg, byte input, ref int index, bool checkEscape)
            {
                // Only data and checksum bytes are checked, because STX, Command and ETX must go
                // out raw.
                if (checkEscape)
                {
                    switch (input)
                    {
                        case NUL:
                        case STX:
                        case ETX:
                        case SUB:
                        case ESC:
                            // Example: 0x02 becomes "02", sent as the three bytes '/', '0', '2'.
                            string s = input.ToString("X2");
                            msg[index] = ESC;
                            msg[index + 1] = (byte)s[0];
                            msg[index + 2] = (byte)s[1];
                            index += 3;
                            return;
                    }
                }

                msg[index] = input;
                index++;
            }

            /// <summary>
            /// Reads little-endian: Data[fromIndex] is the least significant byte. Example: 39 30
            /// 00 00 yields 0x3039 = 12345. At most 4 bytes fit in a uint, and indexes past Data
            /// throw.
            /// </summary>
            public uint GetUintFromByteSeq(int fromIndex, int byteCount)
            {
                uint n = 0;
                for (int i = fromIndex + byteCount - 1; i >= fromIndex; i--)
                {
                    n <<= 8;
                    n |= Data[i];
                }
                return n;
            }

            /// <summary>
            /// Reads a signed 16-bit value from Data[fromIndex] and Data[fromIndex+1] in the
            /// platform's byte order. Callers treat it as hundredths: on a little-endian machine,
            /// E2 04 gives 1250, i.e. 12.50, and 9C FF gives -100.
            /// </summary>
            public int GetBalance(int fromIndex)
            {
                return BitConverter.ToInt16(Data, fromIndex);
            }

            /// <summary>
            /// Hex dump of command and data, used only for trace lines.
            /// </summary>
            public override string ToString()
            {
                StringBuilder s = new StringBuilder();
                s.AppendFormat(" Cmd={0:X2}", Command);
                for (int i = 0; i < DataLength; i++)
                {
                    s.AppendFormat(" {0:X2}", Data[i]);
                }
                return s.ToString();
            }
        }

        private readonly bool getABA;
        private readonly bool specifyPricelevel;
        /// <summary>
        /// Both lists are wrapped in commas so that IsGoodType matches whole entries only.
        /// </summary>
        private readonly string readOnlyCards;
        private readonly string readWriteCards;
        private readonly int pollingTime;
        /// <summary>
        /// Capped at 320 by the constructor whatever the setting says.
        /// </summary>
        private readonly decimal maxBalance;
        private readonly decimal minBalance;

        /// <summary>
        /// When true, the next poll sends only CmdEnableKae and clears the flag once a reply
        /// arrives; timeouts, ejects and card removal set it again.
        /// </summary>
        private bool restartKAE;
        /// <summary>
        /// Track 1 text of the current card, compared on each poll to detect a new card; it is null
        /// before the first read and empty after Eject.
        /// </summary>
        private string lastABANum;

        /// <summary>
        /// Sentinel in lastCardNumber meaning no card is recorded.
        /// </summary>
        private const uint NoCard = 0xFFFFFFFF;

        private QUAVORIX.FrontEnd.IO.Ports.SerialPort port;
        private PollTimer timer;
        private int index;
        private uint lastCardNumber;
        /// <summary>
        /// Shared receive buffer that GetFrame refills for every reply. Frame decodes it in place
        /// and keeps only its own copy of Data, so a reply longer than 100 bytes is rejected.
        /// </summary>
        private readonly byte[] frameBuffer = new byte[100];
        private int readerErrors = 0;

        public event CardReaderEvent CardEvent;

        public int Index { get { return index; } set { index = value; } }

        public CardReaderMaas(IniValue param)
        {
            // Example: the default read-only list becomes ",10,12,".
            readOnlyCards = "," + param.ValueOf("Readonly", "10,12") + ",";
            readWriteCards = "," + param.ValueOf("Readwrite", "1,11") + ",";
            getABA = param.ValueOf("GetABA", "NO").ToUpper() == "YES";
            maxBalance = Convert.ToDecimal(param.ValueOf("MaxBalance", "99"));
            minBalance = Convert.ToDecimal(param.ValueOf("MinBalance", "-320"));
            if (maxBalance > 320)
            {
                maxBalance = 320;
            }
            // Any value other than the two cases leaves specifyPricelevel at its default of false.
            switch (param.ValueOf("PricelevelField", "ExtraNum").ToUpper())
            {
                case "EXTRANUM":
                    specifyPricelevel = true;
                    break;
                case "NONE":
                    specifyPricelevel = false;
                    break;
            }
            pollingTime = Convert.ToInt32(param.ValueOf("PollingTime", "300"));

            port = new QUAVORIX.FrontEnd.IO.Ports.SerialPort(param.ValueOf("Port", null), "Card reader Maas", QUAVORIX.FrontEnd.IO.Ports.SerialPort.Handshaking.None);
            timer = new PollTimer(new System.Threading.TimerCallback(PollReader), this, port.DeviceName, 1000, pollingTime);

            Trace.Log("{0} created on {1}", port.DeviceName, port.PortParameters);

            // Starts with no card and with restartKAE set, so the first poll enables the reader
            // before any status request.
            lastCardNumber = NoCard;
            restartKAE = true;

            Frame answer;

            // Ejects any card left in the reader at startup; the reply, or its absence, is
            // ignored.
            SendCommand(Frame.CmdCardEject, out answer, false);
        }

        ~CardReaderMaas()
        {
            this.Close();
        }

        /// <summary>
        /// Stops and disposes the timer first so no poll runs during shutdown, then ejects, resets
        /// the reader with a 5-second reply timeout and closes the port. Nulling port makes later
        /// calls, including the one from the finalizer, skip the port steps.
        /// </summary>
        public void Close()
        {
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
            if (port == null)
            {
                return;
            }
            Frame answer;
            SendCommand(Frame.CmdCardEject, out answer, false);
            SendCommand(Frame.CmdResetKae, out answer, false, 5000);
            port.Close();
            port = null;
        }

        public void Enable()
        {
            // Close sets timer to null, so after Close this does nothing.
            if (timer == null)
            {
                return;
            }
            timer.Start();
        }

        public void Disable()
        {
            if (timer == null)
            {
                return;
            }
            timer.Stop();
        }

        private void SendFrame(Frame frame, bool fullTrace)
        {
            // GetFormattedMsg returns the used length, which can be shorter than msg.
            int frameLength = frame.GetFormattedMsg(out byte[] msg);
            if (fullTrace) 
            {
                Trace.TrcFull("MAAS<-{0}", frame.ToString()); 
            }
            else 
            {
                Trace.Trc("MAAS<-{0}", frame.ToString());
            }
            port.Send(msg, frameLength);
        }

        /// <summary>
        /// Sends a frame that has data and waits up to timeout milliseconds for the reply.
        /// </summary>
        private bool SendFrame(Frame frame, out Frame answer, bool fullTrace, int timeout)
        {
            SendFrame(frame, fullTrace);
            return GetFrame(out answer, timeout, fullTrace);
        }

        /// <summary>
        /// Sends a data-less command and waits up to 1000 ms for the reply.
        /// </summary>
        private bool SendCommand(byte command, out Frame answer, bool fullTrace)
        {
            return SendCommand(command, out answer, fullTrace, 1000);
        }

        private bool SendCommand(byte command, out Frame answer, bool fullTrace, int timeout)
        {
            SendFrame(new Frame(command), fullTrace);
            return GetFrame(out answer, timeout, fullTrace);
        }

        /// <summary>
        /// Talks to the reader only when a card is recorded and timer.Stop(true) returns true. It
        /// tries the eject command up to five times, stops after the first reply and then pauses
        /// 300 ms. The card state is cleared, and restartKAE set, whether or not the reader
        /// answered, and the method always returns true.
        /// </summary>
        public bool Eject()
        {
            if (lastCardNumber != NoCard)
            {
                if (timer.Stop(true))
                {
                    try
                    {
                        for (int retry = 0; retry < 5; retry++)
                        {
                            if (SendCommand(Frame.CmdCardEject, out Frame answer, false))
                            {
                                System.Threading.Thread.Sleep(300);
                                break;
                            }
                        }
                    }
                    finally
                    {
                        timer.Start();
                    }
                }
            }
            restartKAE = true;
            lastCardNumber = NoCard;
            lastABANum = "";
            return true;
        }

        /// <summary>
        /// Sets the card balance to info.NewBalance by deducting the difference from the current
        /// balance. The card must still be the one recorded by PollReader. The outcome goes into
        /// info.WriteCardResult, info.WriteContinueResult and, for device errors,
        /// info.WriteErrorMessage. Between the two reads and the deduction, the sequence is: read
        /// the balance block, confirm the card, send the deduct command.
        /// </summary>
        public void CardWrite(CardInfo info)
        {
            // Default continue result, kept by every early return except the malformed balance
            // reply.
            info.WriteContinueResult = CardInfo.WriteContinue.MustContinue;
            // Recorded before stopping, so the finally block restarts the timer only if it was
            // running.
            bool wasActive = timer.Active;
            try
            {
                // The timer is restarted in the finally block, if it was running, even on this early
                // return.
                if (!timer.Stop())
                {
                    info.WriteCardResult = CardInfo.WriteResult.NoAnswer;
                    return;
                }
                if (lastCardNumber == NoCard)
                {
                    info.WriteCardResult = CardInfo.WriteResult.CardNotPresent;
                    return;
                }
                // Compares the recorded card number, as a decimal string, with the card the caller
                // wants to write.
                if (lastCardNumber.ToString() != info.CardID)
                {
                    info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                    return;
                }
                if (!SendCommand(Frame.CmdBalanceBlock, out Frame answer, false))
                {
                    info.WriteCardResult = CardInfo.WriteResult.NoAnswer;
                    return;
                }
                // GetBalance(2) needs bytes 2 and 3, hence at least 4 data bytes.
                if (answer.Command != Frame.AnswBalance || answer.DataLength < 4)
                {
                    info.WriteCardResult = CardInfo.WriteResult.NoAnswer;
                    info.WriteContinueResult = CardInfo.WriteContinue.Abort;
                    return;
                }
                // Difference in hundredths. Example: a stored 1250 (12.50) and a NewBalance of
                // 10.00 give 1250 - 1000 = 250 to deduct; a larger new balance gives a negative
                // amount.
                int amount = answer.GetBalance(2) - Convert.ToInt32(info.NewBalance * 100);
                if (amount == 0)
                {
                    info.WriteCardResult = CardInfo.WriteResult.WriteOk;
                    return;
                }
                if (!SendCommand(Frame.CmdConfirmCard, out answer, false))
                {
                    info.WriteCardResult = CardInfo.WriteResult.NoAnswer;
                    return;
                }
                Trace.Trc("MAAS: Deducting money from card. Amount: {0}", amount);
                // Packs the amount as two little-endian two's-complement bytes. Example: 250
                // becomes FA 00; -100 becomes 9C, and after the arithmetic shift -1 masks to FF,
                // giving 9C FF.
                byte[] data = new byte[2];
                data[0] = Convert.ToByte(amount & 0x00ff);
                amount >>= 8;
                data[1] = Convert.ToByte(amount & 0x00ff);
                Frame frame = new Frame(Frame.CmdDeductMoney, data);
                // Uses a 10-second timeout for the deduct reply instead of the 1-second default.
                if (!SendFrame(frame, out answer, false, 10000))
                {
                    info.WriteCardResult = CardInfo.WriteResult.NoAnswer;
                    return;
                }
                // The first data byte of the reply is a status code. Codes not listed here, or a
                // reply with a different command, leave WriteCardResult unchanged.
                if (answer.Command == Frame.AnswCardPresent && answer.DataLength > 0)
                {
                    switch (answer.Data[0])
                    {
                        case 0x00:
                            info.WriteCardResult = CardInfo.WriteResult.WriteOk;
                            break;
                        case 0x01:
                            info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                            info.WriteErrorMessage = Trl.T("Read/Write Error because of hardware defect");
                            info.WriteContinueResult = CardInfo.WriteContinue.Abort;
                            break;
                        case 0x02:
                            info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                            info.WriteErrorMessage = Trl.T("Read-motor run to fast or to slow");
                            info.WriteContinueResult = CardInfo.WriteContinue.Abort;
                            break;
                        case 0x03:
                            // Card not present is the only device error that keeps MustContinue
                            // instead of Abort.
                            info.WriteCardResult = CardInfo.WriteResult.CardNotPresent;
                            info.WriteContinueResult = CardInfo.WriteContinue.MustContinue;
                            break;
                        case 0x04:
                            info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                            info.WriteErrorMessage = Trl.T("Magnetic card has been incorreclty insered / bad communication with Chip card");
                            info.WriteContinueResult = CardInfo.WriteContinue.Abort;
                            break;
                        case 0x05:
                            info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                            info.WriteErrorMessage = Trl.T("Track 2 is not decoded / Identification data of Chip card are undecoded");
                            info.WriteContinueResult = CardInfo.WriteContinue.Abort;
                            break;
                        case 0x06:
                            info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                            info.WriteErrorMessage = Trl.T("Track 3 is not decoded / variable data of Chip card (credit, extra data, reception data) are undecoded");
                            info.WriteContinueResult = CardInfo.WriteContinue.Abort;
                            break;
                        case 0x07:
                            info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                            info.WriteErrorMessage = Trl.T("MAAS Identification data are not allowed (invalid card)");
                            info.WriteContinueResult = CardInfo.WriteContinue.Abort;
                            break;
                        case 0x08:
                            info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                            info.WriteErrorMessage = Trl.T("Write identification data are not allowed");
                            info.WriteContinueResult = CardInfo.WriteContinue.Abort;
                            break;
                        case 0x09:
                            info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                            info.WriteErrorMessage = Trl.T("Reading or writing of amount are limited by the card");
                            info.WriteContinueResult = CardInfo.WriteContinue.Abort;
                            break;
                        case 0x0A:
                            info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                            info.WriteErrorMessage = Trl.T("Deducting (write a smaller amount) not allowed");
                            info.WriteContinueResult = CardInfo.WriteContinue.Abort;
                            break;
                        case 0x0B:
                            info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                            info.WriteErrorMessage = Trl.T("Reading or writing of amount are limited by the card");
                            info.WriteContinueResult = CardInfo.WriteContinue.Abort;
                            break;
                        case 0x0C:
                            info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                            info.WriteErrorMessage = Trl.T("Loding (writing a bigger amount) are not allowed");
                            info.WriteContinueResult = CardInfo.WriteContinue.Abort;
                            break;
                        case 0x0D:
                            info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                            info.WriteErrorMessage = Trl.T("The writing of 24 Data Byte are not allowd on the track 3");
                            info.WriteContinueResult = CardInfo.WriteContinue.Abort;
                            break;
                        case 0x0E:
                            info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                            info.WriteErrorMessage = Trl.T("The writing of external data in Saldoblock are not allowed");
                            info.WriteContinueResult = CardInfo.WriteContinue.Abort;
                            break;
                        case 0x0F:
                            info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                            info.WriteErrorMessage = Trl.T("Invalid product");
                            info.WriteContinueResult = CardInfo.WriteContinue.Abort;
                            break;
                        default:
                            break;
                    }
                }
            }
            finally
            {
                if (wasActive) timer.Start();
            }
        }

        /// <summary>
        /// Waits up to timeout ms for STX, then collects bytes until ETX, allowing up to 100 ms per
        /// byte. It decodes them into a Frame and traces it. Exceptions from the Frame constructor,
        /// such as a checksum error, propagate to the caller.
        /// </summary>
        private bool GetFrame(out Frame frame, int timeout, bool fullTrace)
        {
            frame = null;
            // A missing STX clears lastCardNumber without raising CardEvent(null), and it sets
            // restartKAE; a card still inserted is then reported again as new after the reader is
            // re-enabled.
            if (!port.WaitFor(out byte startOfFrame, timeout, Frame.STX))
            {
                restartKAE = true;
                lastCardNumber = NoCard;
                readerErrors++;
                return false;
            }
            int i = 0;
            while (true)
            {
                if (!port.Read(out byte input, 100))
                {
                    readerErrors++;
                    return false;
                }
                if (input == Frame.ETX)
                {
                    break;
                }
                // More than 100 bytes before ETX fails the read instead of overrunning
                // frameBuffer.
                if (i >= frameBuffer.Length)
                {
                    readerErrors++;
                    return false;
                }
                frameBuffer[i] = input;
                i++;
            }
            // Passes the bytes still escaped, without STX and ETX; i is their count.
            frame = new Frame(frameBuffer, i);
            if (fullTrace) 
            {
                Trace.TrcFull("MAAS->{0}", frame.ToString());
            }
            else 
            {
                Trace.Trc("MAAS->{0}", frame.ToString());
            }
            return true;
        }

        /// <summary>
        /// Example: type "1" against ",10,12," searches for ",1," and finds nothing, whereas a
        /// plain search for "1" would have matched "10".
        /// </summary>
        private bool IsGoodType(string cardType, string typelist)
        {
            if (typelist.IndexOf("," + cardType + ",") >= 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs on each timer tick. The steps are: re-enable the reader if needed, request status,
        /// then either read a newly inserted card, eject an unreadable one, or report a removed
        /// one. A CardEvent for an inserted card is raised only when its ABA text or card number
        /// differs from the last one seen.
        /// </summary>
        private void PollReader(object state)
        {
            bool newCard = false;
            uint type = 0; 
            uint pricelevel = 0; 
            uint group = 0; 
            uint cardNumber = 0;

            // A tick that re-enables the reader does nothing else, so a status request waits for
            // the next tick.
            if (restartKAE)
            {
                if (SendCommand(Frame.CmdEnableKae, out Frame answ, false))
                {
                    restartKAE = false;
                }
                return;
            }

            // Routine status polls are traced at the full-trace level, unlike the other commands.
            if (!SendCommand(Frame.CmdStatusRequest, out Frame answer, true))
            {
                return;
            }

            if (answer.Command == Frame.AnswCardPresent)
            {
                // Status 0 means a readable card; any other status, or an empty reply, takes the
                // eject branch below.
                if (answer.DataLength > 0 && answer.Data[0] == 0x00)
                {
                    Trace.Trc("MAAS: Card present");

                    // Track 1 is taken as its first 40 data bytes, each turned into one char.
                    if (getABA && SendCommand(Frame.CmdABANumber, out answer, false) && answer.Command == Frame.AnswAbaNumber && answer.DataLength >= 40)
                    {
                        StringBuilder s = new StringBuilder();
                        for (int i = 0; i < 40; i++)
                        {
                            s.Append((char)answer.Data[i]);
                        }
                        var abaNum = s.ToString();
                        if (abaNum != lastABANum)
                        {
                            lastABANum = abaNum;
                            Trace.Trc("MAAS: Valid ABA number received: {0}", lastABANum);
                            newCard = true;
                        }
                    }

                    Trace.Trc("MAAS: Getting MAAS number");

                    // The reply holds four little-endian uint32 values: type, price level, group
                    // and card number, in bytes 0-3, 4-7, 8-11 and 12-15.
                    if (SendCommand(Frame.CmdMaasNumber, out answer, false) && answer.Command == Frame.AnswCardNumber && answer.DataLength >= 16)
                    {
                        type = answer.GetUintFromByteSeq(0, 4);
                        pricelevel = answer.GetUintFromByteSeq(4, 4);
                        group = answer.GetUintFromByteSeq(8, 4);
                        cardNumber = answer.GetUintFromByteSeq(12, 4);
                        // lastCardNumber is updated before the balance read, so if that read fails
                        // a later poll sees the same number and does not retry unless the ABA text
                        // changes.
                        if (cardNumber != lastCardNumber)
                        {
                            lastCardNumber = cardNumber;
                            Trace.Trc("MAAS: Card data obtained. Card Number: {0}", lastCardNumber);
                            newCard = true;
                        }
                    }

                    if (newCard)
                    {
                        Trace.Trc("MAAS: Getting Balance");

                        // The balance block holds extra data in bytes 0-1, the signed balance in
                        // hundredths in bytes 2-3, and an operation number in bytes 4-5.
                        if (SendCommand(Frame.CmdBalanceBlock, out answer, false) && answer.Command == Frame.AnswBalance && answer.DataLength >= 6)
                        {
                            uint extraData = answer.GetUintFromByteSeq(0, 2);
                            int balance = answer.GetBalance(2);
                            uint opNum = answer.GetUintFromByteSeq(4, 2);
                            Trace.TrcFull("MAAS: Saldo data obtained. Extradata:{0} Saldo: {1} Transnum: {2}", extraData, balance, opNum);

                            CardInfo info = new CardInfo(index, true);
                            if (getABA)
                            {
                                info.Tracks[0] = string.Format("MAAS{0}", lastABANum);
                            }
                            else
                            {
                                // Example: price level 3, group 7, card 12345 and type 1 give
                                // "MAAS.0000000003.0000000007.0000012345.0000000001".
                                info.Tracks[0] = string.Format("MAAS.{0:0000000000}.{1:0000000000}.{2:0000000000}.{3:0000000000}",
                                    pricelevel,
                                    group,
                                    cardNumber,
                                    type);
                            }
                            // The read/write list is checked first, so a type listed in both lists
                            // is handled as read/write.
                            if (IsGoodType(type.ToString(), readWriteCards))
                            {
                                info.CardID = cardNumber.ToString();
                                info.CashBalance = (decimal)balance / 100;
                                info.MaxCashBalance = maxBalance;
                                info.MinCashBalance = minBalance;
                                if (specifyPricelevel)
                                {
                                    // The price level code is taken from the group field, not from
                                    // the pricelevel field.
                                    info.CardPricelevelCode = (int)group;
                                }
                                info.OperationNum = (int)opNum;

                                this.CardEvent?.Invoke(info);
                                return;
                            }
                            // Read-only cards are reported with the track text only: no card ID,
                            // balance or limits.
                            if (IsGoodType(type.ToString(), readOnlyCards))
                            {
                                this.CardEvent?.Invoke(info);
                                return;
                            }

                            Trace.Trc("MAAS: Cannot write/read on card card type: {0}", type);
                            // A type in neither list is ejected; Eject clears the card state and
                            // sets restartKAE.
                            this.Eject();
                            return;
                        }
                    }
                }
                else
                {
                    Trace.Trc("MAAS: invalid card inserted");
                    // The reader is ejected and then re-enabled on the next poll.
                    SendCommand(Frame.CmdCardEject, out answer, false);
                    restartKAE = true;
                    return;
                }
            }
            else
            {
                // Any reply other than AnswCardPresent counts as no card; CardEvent(null) is
                // raised only if a card was recorded.
                Trace.TrcFull("MAAS: Card not present");
                if (lastCardNumber != NoCard)
                {
                    lastCardNumber = NoCard;
                    restartKAE = true;
                    this.CardEvent?.Invoke(null);
                    Trace.Trc("MAAS: Card removed");
                }
            }
        }
    }
}
