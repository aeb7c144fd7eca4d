/*
 * Drives a serial MR1 card reader that handles MIFARE classic and DESFire cards, using frames of
 * the form 0x01, command, length, body, XOR check byte and 0x17. A PollTimer calls PollReader,
 * which asks for a card UID. For a new card it reads the balance, the identity fields, the price
 * level codes and optional subsidy data, then raises CardEvent with a CardInfo. When a reply shows
 * no card and one was remembered, it raises CardEvent with null. CardWrite stops polling, writes
 * and re-reads the balance and then the subsidy data, and restarts polling afterwards. The fields
 * lastCardNumber and readerErrors are shared by polling, writing and Eject.
 */
using System;
using System.Text;
using System.Threading;

using QUAVORIX.Core.Debug;
using QUAVORIX.Core.Configuration;
using QUAVORIX.Utilities;
using QUAVORIX.Translation;

using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.Devices.Interfaces;

namespace QUAVORIX.FrontEnd.Devices.CardReaders
{
    /// <summary>
    /// PollReader runs from the timer and CardWrite from its caller; CardWrite stops the timer
    /// before it writes, so the two do not use the port at the same time.
    /// </summary>
    public class CardReaderMR1 : ICardReader
    {
        #region Constants
        // ############################
        // MR1 Command Set Constants
        // ############################
        // Reading and Writing on MIFARE classic (absolute access)
        private const byte CmdReadBlockAbsolute = 0x20;
        private const byte CmdWriteBlockAbsolute = 0x21;
        /// <summary>
        /// WriteValue gives this command a 10-byte body: the low 4 UID bytes, the value block, the
        /// block after the base block, and the new value in 4 bytes, all little-endian.
        /// </summary>
        private const byte CmdWriteValueAbsolute = 0x24;
        // Determine position of MIFARE classic card in proximity
        // -> UID in response
        private const byte CmdPollPICCAndGetUID = 0x28;
        // Play via buzzer melody and LED sequence
        private const byte CmdPlayMelody = 0x13;
        // Appl.-ID for DESFire/Pro
        private const byte CmdSetCurrentAID = 0x70;
        // DESFire/Pro
        // Get info block
        private const byte CmdReadInfoBlock = 0x30;
        // DESFire/Pro
        // Retrieve balance and UID
        private const byte CmdReadValue = 0x31;
        // DESFire/Pro
        // Add or deduct value
        private const byte CmdChangeValue = 0x32;
        
        // This command is returned if an MR1 error happens
        private const byte CmdError = 0xFF;

        // ##########################
        // MR1 Error Code Constants
        // ##########################

        // Error in RFID-Reader (either the card has been removed during an operation or an internal error happened in the reader.
        private const int ErrReaderError = 0x15;
        // No RFID-Tag found during last poll.
        private const int ErrNoTagInProximity = 0x16;
        // Read error on card
        private const int ErrTagCouldNotBeRead = 0x17;
        // Write error on card
        private const int ErrTagCouldNotBeWritten = 0x18;
        // Command error
        private const int ErrCommandError = 0x19;
        // Unknown command error
        private const int ErrCommandUnknown = 0x119;

        #endregion

        // Pricelist determines pricelist code, usergroup sets pricelist code to user group.
        private readonly Pricelevel pricelevelField;

        // Determines the layout of the card data
        private readonly InfoStructure infoStructureType;

        // Configuration parameter: Block address of cash account
        private readonly uint absoluteAccessBaseBlock;

        // Configuration parameter: card can be read only
        private readonly bool readOnly;

        // Configuration parameter: Block address of subsidy account
        private readonly uint subsidyBaseBlock;

        // ID of the last successfully read card
        private ulong? lastCardNumber;

        // Number of read errors since the last successful read
        private uint readerErrors;

        /// <summary>
        /// Owned by this reader and closed in Close; it is null afterwards.
        /// </summary>
        private SerialPort port;
        /// <summary>
        /// Started and stopped by Enable, Disable and CardWrite.
        /// </summary>
        private PollTimer timer;
        /// <summary>
        /// Copied into each CardInfo that PollReader builds.
        /// </summary>
        private int index;

        /// <summary>
        /// Raised with a filled CardInfo when a new card is read, and with null when the remembered
        /// card is gone.
        /// </summary>
        public event CardReaderEvent CardEvent;

        public int Index
        {
            get { return index; }
            set { index = value; }
        }

        public CardReaderMR1(IniValue param)
        {
            port = new SerialPort(param.ValueOf("Port"), "Card reader KaufmannMR1", SerialPort.Handshaking.None);
            // Only the text YES, in any letter case, turns on read-only mode; the default No and
            // any other value leave writing on.
            readOnly = param.ValueOf("ReadOnly", "No").ToUpper() == "YES";

            // A sector has 4 blocks, so the sector number becomes its first block; for example
            // Sector 1 gives block 4, and the balance is then read from block 6.
            absoluteAccessBaseBlock = Convert.ToUInt32(param.ValueOf("Sector", "1")) * 4;
            // The default SubsidySector of 0 gives block 0, which turns off the subsidy reads and
            // writes.
            subsidyBaseBlock = Convert.ToUInt32(param.ValueOf("SubsidySector", "0")) * 4;

            string pl = param.ValueOf("Pricelevel", "Pricelist");
            // The match ignores letter case; any other value throws, so the reader is never built
            // without a price level.
            switch (pl.ToUpper())
            {
                case "PRICELIST":
                    this.pricelevelField = Pricelevel.Pricelist;
                    break;
                case "USERGROUP":
                    this.pricelevelField = Pricelevel.UserGroup;
                    break;
                default:
                    throw new ArgumentException("Invalid Pricelevel parameter " + pl);
            }

            string ds = param.ValueOf("DataStructure", "Standard");
            // The match ignores letter case; the two DESFire values pick the purse commands, and
            // the other values pick block access.
            switch (ds.ToUpper())
            {
                case "STANDARD":
                    infoStructureType = InfoStructure.Standard;
                    break;
                case "SIEMENS":
                    infoStructureType = InfoStructure.Siemens;
                    break;
                case "DESFIREPURSE":
                    infoStructureType = InfoStructure.Desfire;
                    break;
                case "DESFIREPURSE+":
                    infoStructureType = InfoStructure.DesfirePlus;
                    break;
                default:
                    throw new ArgumentException("Invalid DataStructure parameter " + ds);
            }

            string aid = param.ValueOf("AID", "");
            // The AID is optional; an empty value sends no command.
            if (aid != "")
            {
                uint nAid;
                // Only a lowercase 0x prefix is read as hex; any other text is parsed as decimal,
                // and text that does not parse throws from uint.Parse.
                if (aid.StartsWith("0x"))
                {
                    nAid = uint.Parse(aid.Substring(2), System.Globalization.NumberStyles.HexNumber);
                }
                else
                {
                    nAid = uint.Parse(aid);
                }
                // Values above 65535 take 3 bytes; for example 0x12345 is 74565 and is sent as 45
                // 23 01.
                int len = nAid > 65535 ? 3 : 2;
                Frame ans;
                Frame cmd = new Frame(CmdSetCurrentAID, len);
                cmd.SetInt(0, nAid, len);
                // This runs before the timer exists, so no poll can come between the AID frames; a
                // missing or wrong reply makes the constructor throw.
                if (!SendCommand(cmd, out ans))
                    throw new InvalidOperationException("Could not set AID " + aid);
            }

            timer = new PollTimer(PollReader, this, port.DeviceName, 1000, 300);

            Trace.Log("{0} created on {1}", port.DeviceName, port.PortParameters);
            lastCardNumber = null;
        }

        /// <summary>
        /// The finalizer only calls Close.
        /// </summary>
        ~CardReaderMR1()
        {
            Close();
        }

        /// <summary>
        /// Calling Close twice does no harm, because each object is released and then set to null;
        /// after Close, Enable and Disable do nothing.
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

        #region Frame
        /// <summary>
        /// One protocol message: a command byte plus an optional body, with integers stored
        /// little-endian.
        /// </summary>
        private class Frame
        {
            public readonly byte Fetch;
            public readonly byte[] Body;

            public Frame(byte cmd) : this(cmd, 0)
            {
            }

            /// <summary>
            /// A length of 0 or less leaves Body null, and Length then reports 0.
            /// </summary>
            public Frame(byte cmd, int len)
            {
                Fetch = cmd;
                if (len > 0)
                    Body = new byte[len];
                else
                    Body = null;
            }

            /// <summary>
            /// Convert.ToByte throws OverflowException for a body longer than 255 bytes, which the
            /// one-byte length field cannot carry.
            /// </summary>
            public byte Length
            {
                get
                {
                    return Convert.ToByte(Body == null ? 0 : Body.Length);
                }
            }

            /// <summary>
            /// Reads little-endian by starting from the highest byte and shifting left; for example
            /// the bytes 34 12 give 0x1234. Lengths above 4 lose the upper bytes.
            /// </summary>
            public uint GetInt(int start, int length)
            {
                uint rv = 0;
                for (int i = length - 1; i >= 0; i--)
                {
                    rv <<= 8;
                    rv |= Body[i + start];
                }
                return rv;
            }

            /// <summary>
            /// Works like GetInt but holds up to 8 bytes, which is enough for 7-byte UIDs.
            /// </summary>
            public ulong GetLong(int start, int length)
            {
                ulong rv = 0;
                for (int i = length - 1; i >= 0; i--)
                {
                    rv <<= 8;
                    rv |= Body[i + start];
                }
                return rv;
            }

            public string GetString(int start, int length)
            {
                return Encoding.ASCII.GetString(Body, start, length);
            }

            /// <summary>
            /// Writes the low bytes first; for example 1760 (0x06E0) with length 2 gives E0 06.
            /// Bits above length bytes are dropped.
            /// </summary>
            public void SetInt(int start, uint val, int length)
            {
                for (int i = 0; i < length; i++)
                {
                    Body[i + start] = Convert.ToByte(val & 0xFF);
                    val >>= 8;
                }
            }

            /// <summary>
            /// Used only for trace output and error messages.
            /// </summary>
            public override string ToString()
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("Cmd={0:X2}", Fetch);
                if (Body != null)
                {
                    sb.Append(" Data=");
                    for (int i = 0; i < Body.Length; i++)
                        sb.AppendFormat("{0:X2} ", Body[i]);
                }
                return sb.ToString();
            }
        }
        #endregion

        #region PortCommands

        /// <summary>
        /// The check byte is the XOR of the command, length and body bytes; for example command
        /// 0x20 with body 06 gives 0x20^0x01^0x06 = 0x27, so the frame sent is 01 20 01 06 27 17.
        /// </summary>
        private void SendFrame(Frame frame, bool fullTrace)
        {
            if (fullTrace)
                Trace.TrcFull("MR1<-" + frame);
            else
                Trace.Trc("MR1<-" + frame);

            // Clearing the buffers first stops leftover bytes from an earlier reply from being
            // read as the answer to this frame.
            port.ClearBuffers();
            byte[] f = new byte[frame.Length + 5];
            f[0] = 0x01;
            f[1] = frame.Fetch;
            byte lrc = frame.Fetch;
            f[2] = frame.Length;
            lrc ^= frame.Length;
            for (int i = 0; i < frame.Length; i++)
            {
                f[i + 3] = frame.Body[i];
                lrc ^= frame.Body[i];
            }
            f[3 + frame.Length] = lrc;
            f[4 + frame.Length] = 0x17;
            port.Send(f);
        }

        /// <summary>
        /// Returns true only for a full frame with the right closing byte and check byte. Only a
        /// timeout on the start byte raises readerErrors, and any good frame sets it back to 0.
        /// </summary>
        private bool GetFrame(out Frame frame, int timeout, bool fullTrace)
        {
            frame = null;
            byte b;
            // The caller's timeout applies only to the start byte; each later byte gets 300 ms.
            if (!port.WaitFor(out b, timeout, 0x01))
            {
                Trace.Trc("MR1->Timeout");
                readerErrors++;
                return false;
            }
            byte fetch;
            if (!port.Read(out fetch, 300))
            {
                Trace.Trc("MR1->Fetch byte timeout");
                return false;
            }
            byte len;
            byte lrc = fetch;
            if (!port.Read(out len, 300))
            {
                Trace.Trc("MR1->Len byte timeout");
                return false;
            }
            lrc ^= len;
            // The frame exists before its body arrives, so on a later failure the out value is not
            // null but incomplete; callers use it only when true is returned.
            frame = new Frame(fetch, len);
            for (int i = 0; i < len; i++)
            {
                if (!port.Read(out b, 300))
                {
                    Trace.Trc("MR1->Body byte timeout");
                    return false;
                }
                frame.Body[i] = b;
                lrc ^= b;
            }
            byte rlrc;
            if (!port.Read(out rlrc, 300))
            {
                Trace.Trc("MR1->Lrc byte timeout");
                return false;
            }
            if (!port.Read(out b, 300))
            {
                Trace.Trc("MR1->ETB byte timeout");
                return false;
            }
            // 23 is 0x17, the same closing byte that SendFrame appends.
            if (b != 23)
            {
                Trace.Trc("MR1->Frame error, last byte is not ETB but {0}", b);
                return false;
            }
            // The check byte is compared only after the closing byte has been read, so a bad frame
            // is read to its end before it is rejected.
            if (rlrc != lrc)
            {
                Trace.Trc("MR1->Lrc error {0}, lrc={1}, calc={2}", frame.ToString(), rlrc, lrc);
                return false;
            }
            if (fullTrace)
                Trace.TrcFull("MR1->{0}", frame.ToString());
            else
                Trace.Trc("MR1->{0}", frame.ToString());
            readerErrors = 0;
            return true;
        }

        /// <summary>
        /// Succeeds only when the reply repeats the command byte. An error frame is logged with its
        /// 16-bit code, and any other reply just returns false.
        /// </summary>
        private bool SendCommand(Frame cmd, out Frame answer, int timeout)
        {
            SendFrame(cmd, false);
            if (GetFrame(out answer, timeout, false))
            {
                if (cmd.Fetch == answer.Fetch)
                    return true;
                if (answer.Fetch == CmdError)
                {
                    Trace.Trc("MR1->Error 0x{0:X2}", answer.GetInt(0, 2));
                }
            }
            return false;
        }

        private bool SendCommand(Frame cmd, out Frame answer)
        {
            return SendCommand(cmd, out answer, 1000);
        }
        #endregion

        #region Card Data Access
        /// <summary>
        /// Returns true when no card is remembered, or after more than 20 start-byte timeouts in a
        /// row.
        /// </summary>
        public bool Eject()
        {
            return !lastCardNumber.HasValue || readerErrors > 20;
        }

        /// <summary>
        /// Refuses the write when more than 10 start-byte timeouts have happened in a row, or when
        /// no card is remembered.
        /// </summary>
        public void CardWrite(CardInfo info)
        {
            // The default is MustContinue; ExecuteWrite, WriteValue and WriteSubsidyData may
            // change it to Abort.
            info.WriteContinueResult = CardInfo.WriteContinue.MustContinue;
            if (readerErrors > 10)
            {
                info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                return;
            }
            if (!lastCardNumber.HasValue)
            {
                info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                return;
            }

            bool wasActive = timer.Active;
            try
            {
                // Stop returning false means polling could not be stopped, so the write is given
                // up rather than sharing the port with a poll.
                if (!timer.Stop())
                {
                    // Stop polling and wait for polling to stop
                    info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                    return;
                }
                // The && means subsidy data is written only after the balance write succeeded. On
                // failure the helpers have already set WriteCardResult.
                if (WriteValue(info, absoluteAccessBaseBlock, info.NewBalance) && WriteSubsidyData(info))
                {
                    // Do some beeps
                    Frame resp;
                    // The body holds the two 16-bit values below; the reply is not checked, so the
                    // result is WriteOk even if no sound plays.
                    Frame cmd = new Frame(CmdPlayMelody, 4);
                    cmd.SetInt(0, 1760, 2);
                    cmd.SetInt(2, 800, 2);
                    SendCommand(cmd, out resp);
                    info.WriteCardResult = CardInfo.WriteResult.WriteOk;
                }
            }
            finally
            {
                // Polling resumes, if it was running, even after a failure or exception.
                if (wasActive) timer.Start();
            }
        }

        /// <summary>
        /// DESFire cards ignore baseBlock and use the purse command. MIFARE cards read block
        /// baseBlock+2, where the reply starts with the 4 UID bytes, followed by the block data.
        /// </summary>
        private bool GetBalance(uint baseBlock, out ulong uid, out uint balance)
        {
            uid = 0;
            balance = 0;
            if (infoStructureType == InfoStructure.Desfire || infoStructureType == InfoStructure.DesfirePlus)
            {
                Frame cmd = new Frame(CmdReadValue);
                Frame resp;
                if (!SendCommand(cmd, out resp))
                    return false;
                uid = resp.GetLong(0, 4);
                if (infoStructureType == InfoStructure.Desfire)
                {
                    balance = resp.GetInt(4, 4);
                }
                else
                {
                    balance = resp.GetInt(4, 2);
                    // Only 15 bits are kept; for example the bytes 10 85 give 0x8510, which masks
                    // to 0x0510, or 1296 cents.
                    balance &= 0x7FFF;
                }
                // An 11-byte reply carries 3 more UID bytes, which are placed above bit 32 to
                // build a 7-byte UID.
                if (resp.Length == 11)
                {
                    ulong h = resp.GetLong(8, 3);
                    uid |= (h << 32);
                }
            }
            else
            {
                Frame cmd = new Frame(CmdReadBlockAbsolute, 1);
                cmd.SetInt(0, baseBlock + 2, 1);
                Frame resp;
                if (!SendCommand(cmd, out resp))
                    return false;

                uid = resp.GetInt(0, 4);
                balance = resp.GetInt(4, 4);
            }
            return true;
        }

        /// <summary>
        /// Waits up to 3000 ms for the reply. On failure it sets WriteCardResult, and for some
        /// error codes it sets Abort; on success it leaves info unchanged.
        /// </summary>
        private bool ExecuteWrite(CardInfo info, Frame cmd)
        {
            SendFrame(cmd, false);
            Frame resp;
            if (GetFrame(out resp, 3000, false))
            {
                if (resp.Fetch == cmd.Fetch)
                    return true;

                if (resp.Fetch == 0xFF)
                {
                    uint err = resp.GetInt(0, 2);
                    // The code is the first two body bytes, little-endian; for example the bytes
                    // 19 01 give 0x119, the unknown-command code.
                    switch (err)
                    {
                        case ErrReaderError:
                            info.WriteCardResult = CardInfo.WriteResult.CustomError;
                            info.WriteErrorMessage = Trl.T("Reader error");
                            break;
                        case ErrNoTagInProximity:
                            // This is the only code that sets no message and leaves
                            // WriteContinueResult as it was.
                            info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                            break;
                        case ErrTagCouldNotBeWritten:
                            info.WriteCardResult = CardInfo.WriteResult.CustomError;
                            info.WriteErrorMessage = Trl.T("Tag could not be written");
                            break;
                        case ErrTagCouldNotBeRead:
                            info.WriteCardResult = CardInfo.WriteResult.CustomError;
                            info.WriteErrorMessage = Trl.T("Tag could not be read");
                            break;
                        case ErrCommandError:
                            info.WriteCardResult = CardInfo.WriteResult.CustomError;
                            info.WriteErrorMessage = Trl.T("Command error");
                            info.WriteContinueResult = CardInfo.WriteContinue.Abort;
                            break;
                        case ErrCommandUnknown:
                            info.WriteCardResult = CardInfo.WriteResult.CustomError;
                            info.WriteErrorMessage = Trl.T("Unknown command error");
                            info.WriteContinueResult = CardInfo.WriteContinue.Abort;
                            break;
                        default:
                            info.WriteCardResult = CardInfo.WriteResult.CustomError;
                            info.WriteContinueResult = CardInfo.WriteContinue.Abort;
                            info.WriteErrorMessage = Trl.T("Unknown MR1 Write error {0:X4}", err);
                            break;
                    }
                }
                else
                {
                    // The reply was neither an echo nor an error frame, so the received frame is
                    // put into the message.
                    info.WriteCardResult = CardInfo.WriteResult.CustomError;
                    info.WriteErrorMessage = Trl.T("Unknown MR1 Write error\nReceived data is {0}", resp.ToString());
                }
            }
            else
            {
                // A timeout or a bad frame gives a generic error.
                info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
            }

            return false;
        }

        /// <summary>
        /// First reads the card again, to make sure it is still the card that was read and to learn
        /// its balance. Then it writes the new value and reads it back to check it.
        /// </summary>
        private bool WriteValue(CardInfo info, uint baseBlock, decimal balance)
        {
            ulong uid;
            uint ubalance;
            if (!GetBalance(baseBlock, out uid, out ubalance))
            {
                info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                return false;
            }

            // CardID was set by PollReader from the same decimal UID text, so a different card
            // held to the reader fails here.
            if (info.CardID != uid.ToString())
            {
                info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                return false;
            }

            // Convert.ToUInt32 rounds to the nearest whole number, with ties going to even, so
            // 12.345 gives 1234. A negative result or one too large throws OverflowException.
            uint newBalance = Convert.ToUInt32(balance * 100);
            // When the balance is unchanged, nothing is written and the call succeeds.
            if (newBalance == ubalance)
                return true;

            Frame cmd;

            if (infoStructureType == InfoStructure.Desfire || infoStructureType == InfoStructure.DesfirePlus)
            {
                // The uint subtraction wraps around and the cast brings the sign back; for example
                // new 500 and old 1200 give -700, which is sent as direction 0 with amount 700.
                int diff = (int)(newBalance - ubalance);
                cmd = new Frame(CmdChangeValue, 12);
                cmd.SetInt(0, (uint)(uid & 0xFFFFFFFF), 4);
                // The direction byte is 1 to add and 0 to deduct; the 12-byte body ends with the
                // high 3 UID bytes.
                cmd.SetInt(4, diff > 0 ? 1u : 0u, 1);
                cmd.SetInt(5, (uint)Math.Abs(diff), 4);
                cmd.SetInt(9, (uint)(uid >> 32), 3);
            }
            else
            {
                cmd = new Frame(CmdWriteValueAbsolute, 4 + 2 + 4);
                cmd.SetInt(0, (uint)(uid & 0xFFFFFFFF), 4);
                cmd.SetInt(4, baseBlock + 2, 1);
                cmd.SetInt(5, baseBlock + 1, 1);
                cmd.SetInt(6, newBalance, 4);
            }

            if (ExecuteWrite(info, cmd))
            {
                // From here on, every return leaves WriteContinueResult set to Abort, including a
                // successful return.
                info.WriteContinueResult = CardInfo.WriteContinue.Abort;

                if (infoStructureType == InfoStructure.Desfire || infoStructureType == InfoStructure.DesfirePlus)
                {
                    // DESFire cards get an info block read before the balance is read again.
                    Frame read = new Frame(CmdReadInfoBlock);
                    Frame resp;
                    if (!SendCommand(read, out resp))
                    {
                        info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                        info.WriteContinueResult = CardInfo.WriteContinue.Abort;
                        return false;
                    }
                }

                ulong checkUid;
                uint checkBalance;
                if (GetBalance(baseBlock, out checkUid, out checkBalance))
                {
                    // The write counts only if both the balance and the UID read back match;
                    // otherwise the result is BalanceOverwritten.
                    if (newBalance == checkBalance && uid == checkUid)
                        return true;
                    info.WriteCardResult = CardInfo.WriteResult.BalanceOverwritten;
                }
                else
                {
                    info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true and writes nothing when subsidy is turned off or either new value is
        /// missing. A date change is written before an amount change, and a failed write sets
        /// Abort.
        /// </summary>
        private bool WriteSubsidyData(CardInfo info)
        {
            if (subsidyBaseBlock == 0)
                return true;
            if (info["new_subsidy_date"] == null)
                return true;
            if (info["new_subsidy_remaining_amount"] == null)
                return true;
            DateTime newSubsidyDate = Convert.ToDateTime(info["new_subsidy_date"]);
            // Convert.ToDateTime and Convert.ToDecimal turn a missing old value into
            // DateTime.MinValue and 0, so the new values are then treated as changed.
            DateTime subsidyDate = Convert.ToDateTime(info["subsidy_date"]);
            decimal newSubsidy = Convert.ToDecimal(info["new_subsidy_remaining_amount"]);
            decimal subsidy = Convert.ToDecimal(info["subsidy_remaining_amount"]);

            if (newSubsidyDate != subsidyDate)
            {
                // Packs the date into 16 bits: the years since 2000 above bit 9, the month at bits
                // 5 to 8, and the day in the low 5 bits.
                uint dt = (uint)(((newSubsidyDate.Year - 2000) << 9) | (newSubsidyDate.Month << 5) | newSubsidyDate.Day);
                Trace.Trc("MR1: Writing new subsidy date={0}", newSubsidyDate);

                Frame resp;

                // The reply holds the 4 UID bytes and then the 16 bytes of the block, which the
                // next steps copy.
                Frame cmd = new Frame(CmdReadBlockAbsolute, 1);
                cmd.SetInt(0, subsidyBaseBlock, 1);
                if (!SendCommand(cmd, out resp))
                {
                    info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                    return false;
                }

                // The 21-byte body holds the 4 UID bytes, the block address and the 16 block
                // bytes.
                cmd = new Frame(CmdWriteBlockAbsolute, 21);
                for (int i = 0; i < 4; i++)
                    cmd.Body[i] = resp.Body[i];
                cmd.SetInt(4, subsidyBaseBlock, 1);
                for (int i = 0; i < 16; i++)
                    cmd.Body[i + 5] = resp.Body[i + 4];
                // Body offset 7 is block byte 2, which PollReader reads as response offset 6, so
                // the date is changed and the other bytes keep their old values.
                cmd.SetInt(7, dt, 2);
                if (!ExecuteWrite(info, cmd))
                {
                    info.WriteContinueResult = CardInfo.WriteContinue.Abort;
                    return false;
                }
            }

            if (newSubsidy != subsidy)
            {
                Trace.Trc("MR1: Writing new subsidy amount={0}", newSubsidy);
                if (!WriteValue(info, subsidyBaseBlock, newSubsidy))
                {
                    info.WriteContinueResult = CardInfo.WriteContinue.Abort;
                    return false;
                }
            }
            return true;
        }

        #endregion

        #region Poller
        /// <summary>
        /// Returns without an event on any failed read. For a UID it has not seen yet, it reads
        /// everything before it records the card and raises CardEvent.
        /// </summary>
        private void PollReader(object state)
        {
            SendFrame(new Frame(CmdPollPICCAndGetUID), true);
            Frame resp;
            // A timeout or a bad frame changes nothing, so a card is not treated as removed on a
            // timeout.
            if (!GetFrame(out resp, 300, true))
                return;
            // Any reply other than a UID, such as an error frame, counts as having no card.
            if (resp.Fetch != CmdPollPICCAndGetUID)
            {
                if (lastCardNumber.HasValue)
                {
                    lastCardNumber = null;
                    CardEvent(null);
                    Trace.Trc("MR1->Card removed");
                }
                return;
            }
            // Only 4-byte and 7-byte UIDs are accepted.
            if (resp.Length != 4 && resp.Length != 7)
                return;
            ulong currentUid = resp.GetLong(0, resp.Length);

            // The same card is reported only once, until a removal clears lastCardNumber.
            if (lastCardNumber != null && currentUid == lastCardNumber)
                return;

            CardInfo info = new CardInfo(index, true);

            ulong uid;
            uint curBalance;
            uint ui32;
            uint ui16;
            if (infoStructureType == InfoStructure.Desfire || infoStructureType == InfoStructure.DesfirePlus)
            {
                Frame cmd = new Frame(CmdReadInfoBlock);
                // GetBalance uses its own reply frame, so resp still holds the info block that is
                // read below.
                if (!SendCommand(cmd, out resp))
                    return;

                if (!GetBalance(absoluteAccessBaseBlock, out uid, out curBalance))
                    return;

                uint c = resp.GetInt(4, 4);
                uint consumer;
                if (infoStructureType == InfoStructure.Desfire)
                    consumer = resp.GetInt(8, 4);
                else
                    consumer = resp.GetInt(8, 2);
                ui32 = resp.GetInt(12, 1);
                ui16 = resp.GetInt(13, 1);
                // Gives ten-digit fields with leading zeros; for example consumer 42 and c 7 give
                // MR1.0000000042.0000000007.
                info.Tracks[0] = string.Format("MR1.{0:0000000000}.{1:0000000000}", consumer, c);
            }
            else
            {
                if (!GetBalance(absoluteAccessBaseBlock, out uid, out curBalance))
                    return;

                Frame cmd = new Frame(CmdReadBlockAbsolute, 1);
                cmd.SetInt(0, absoluteAccessBaseBlock, 1);
                // The base block carries the identity fields; as with every block read, the fields
                // sit at fixed offsets after the UID bytes.
                if (!SendCommand(cmd, out resp))
                    return;

                if (infoStructureType == InfoStructure.Siemens)
                {
                    // The Siemens layout stores ASCII text: 9 characters of ID, one digit for the
                    // price list and three digits for the user group. A zero byte or text that is
                    // not a number gives 0.
                    string endconsumer = resp.GetString(4, 9);
                    try
                    {
                        if (resp.Body[13] == 0)
                            ui16 = 0;
                        else
                            ui16 = Convert.ToUInt32(resp.GetString(13, 1));
                    }
                    catch
                    {
                        ui16 = 0;
                    }
                    try
                    {
                        if (resp.Body[14] == 0)
                            ui32 = 0;
                        else
                            ui32 = Convert.ToUInt32(resp.GetString(14, 3));
                    }
                    catch
                    {
                        ui32 = 0;
                    }
                    info.Tracks[0] = string.Format("MR1.{0}", endconsumer);
                }
                else
                {
                    uint salespt = resp.GetInt(0, 4);
                    uint endconsumer = resp.GetInt(4, 4);
                    ui32 = resp.GetInt(8, 1);
                    ui16 = resp.GetInt(9, 1);
                    info.Tracks[0] = string.Format("MR1.{0:0000000000}.{1:0000000000}", endconsumer, salespt);
                }
            }

            // Any earlier failed read returns before this line, so the card is not recorded and
            // the next poll tries it again.
            lastCardNumber = uid;
            Trace.Trc("MR1: Pricelist={0}, UserGroup={1}", ui16, ui32);

            // In read-only mode the CardInfo carries no card ID, balance or price level code.
            if (!readOnly)
            {
                info.CardID = uid.ToString();
                info.CashBalance = ((decimal)curBalance) / 100;
                if (infoStructureType == InfoStructure.DesfirePlus)
                {
                    // Decimal division: 0x7fff / 100 is 327.67.
                    info.MaxCashBalance = 0x7fff / 100m;
                }
                else
                {
                    // The 4-byte purse gives a maximum of 42949672.95.
                    info.MaxCashBalance = (decimal)uint.MaxValue / 100;
                }
                // The Pricelevel setting decides which of the two codes becomes the price level.
                if (pricelevelField == Pricelevel.UserGroup)
                    info.CardPricelevelCode = (int)ui32;
                else
                    info.CardPricelevelCode = (int)ui16;
            }

            if (subsidyBaseBlock > 0)
            {
                Frame cmd = new Frame(CmdReadBlockAbsolute, 1);
                cmd.SetInt(0, subsidyBaseBlock, 1);
                if (!SendCommand(cmd, out resp))
                    return;
                // Response offsets 6 and 7 are block bytes 2 and 3, where WriteSubsidyData stores
                // the packed date.
                int dt = (int)resp.GetInt(6, 2);
                // Reverses the date packing used in WriteSubsidyData. An unset block of zeros
                // leaves no subsidy date.
                if (dt != 0)
                {
                    DateTime subsidyDate = new DateTime((dt >> 9) + 2000, (dt >> 5) & 0xF, dt & 0x1F);
                    info["subsidy_date"] = subsidyDate;
                }
                // The remaining amount is read in cents from the first 4 bytes of the next block.
                cmd = new Frame(CmdReadBlockAbsolute, 1);
                cmd.SetInt(0, subsidyBaseBlock + 1, 1);
                if (!SendCommand(cmd, out resp))
                    return;
                uint bal = resp.GetInt(4, 4);
                info["subsidy_remaining_amount"] = (decimal)bal / 100;
                Trace.Trc("MR1: Subsidy date={0}, remaining amount={1:N}", info["subsidy_date"], info["subsidy_remaining_amount"]);
            }

            // Reached only when every read above succeeded.
            CardEvent(info);
        }
        #endregion

        /// <summary>
        /// Chosen by the DataStructure setting; both DESFire values use the purse commands, and the
        /// other values use block access.
        /// </summary>
        private enum InfoStructure
        {
            Standard = 0,
            Siemens = 1,
            Desfire = 2,
            DesfirePlus = 3,
        }

        /// <summary>
        /// Chosen by the Pricelevel setting; it decides which card code PollReader reports.
        /// </summary>
        private enum Pricelevel
        {
            Pricelist = 0,
            UserGroup = 1,
        }
    }
}
