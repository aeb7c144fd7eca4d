/*
 * Drives a serial card reader that exchanges ASCII-hex frames, each with an XOR checksum and a
 * carriage-return terminator. A poll timer calls PollReader, which synchronises once, asks for
 * status and, when a new card is seen, reads its identifier, category and credit, then raises
 * CardEvent with a filled CardInfo. When the card is gone it raises CardEvent with null. CardWrite
 * pauses polling, re-reads the card to confirm it is the same one, sends the new credit and reads
 * the value back. SendFrame, GetFrame and SendCommand share the port and the approved/readerErrors
 * state, which a failed receive resets so that the next poll synchronises again.
 */
#region

using System;

using System.Numerics;
using System.Text;
using System.Threading;
using Autofac;

using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

#endregion

namespace QUAVORIX.FrontEnd.Devices.CardReaders
{
/// <summary>
/// Reader Evis de Ossberger with rs232
/// </summary>
public class CardReaderEvis : ICardReader
{
    #region Constants

    /// <summary>
    /// Command bytes sent as the first character of a frame. A reply is accepted by SendCommand
    /// only when it echoes the same byte.
    /// </summary>
    private const byte CmdSyncronization = 0x47;
    private const byte CmdGetStatus = 0x55;
    private const byte CmdGetSerialNum = 0x5D;
    private const byte CmdGetCategory = 0x51;
    private const byte CmdGetCredit = 0x4F;
    private const byte CmdSetCredit = 0x4E;
    /// <summary>
    /// Sentinel for lastCardNumber meaning no card is currently recorded. A uint card number
    /// widened to ulong can never reach this value.
    /// </summary>
    private const ulong NoCard = ulong.MaxValue;

    #endregion

    #region Static Fields

    /// <summary>
    /// Selector byte sent with CmdGetSerialNum to choose which identifier the reader returns. It
    /// defaults to UserNumber when the IdentifyBy setting is absent.
    /// </summary>
    private readonly IdentifyByUidType iniParameterIdentifyByValue =
        IdentifyByUidType.UserNumber;

    #endregion

    #region Fields

    private readonly bool extendedTrack;
    private readonly bool readOnly;
    /// <summary>
    /// When true, GetBigInteger treats the first data byte as most significant. It comes from
    /// ReadReverseByte being "NO", so the default "YES" assembles unique numbers least-significant
    /// byte first.
    /// </summary>
    private readonly bool msByteFirst;

    /// <summary>
    /// Chooses whether the category byte or the pricelist byte from CmdGetCategory becomes
    /// CardPricelevelCode.
    /// </summary>
    private readonly Pricelevel pricelevelField;
    /// <summary>
    /// Set by CardWrite when the card's credit no longer matches what was read. PollReader then
    /// reloads the card on its next cycle even though lastCardNumber already holds a card.
    /// </summary>
    private bool _forceReload;
    private PollTimer timer;
    private int index;
    private SerialPort port;
    /// <summary>
    /// True after a sync command has been answered. Any failed GetFrame clears it, so SendSync
    /// resends the sync on the next poll.
    /// </summary>
    private bool approved;
    /// <summary>
    /// When true, track numbers are written in hexadecimal, otherwise as zero-padded decimal.
    /// </summary>
    private bool useHexValue;
    /// <summary>
    /// Count of consecutive failed receives. A valid frame resets it to zero, and Eject reports
    /// true once it exceeds 4.
    /// </summary>
    private int readerErrors;
    /// <summary>
    /// Number of the card last reported through CardEvent, or NoCard. For UniqueNumber
    /// identification it receives cardNr, which that path leaves at 0.
    /// </summary>
    private ulong lastCardNumber;

    /// <summary>
    /// Selects the data byte of the extended-track request: the configured IdentifyBy value when
    /// true, otherwise 3.
    /// </summary>
    private bool isPresentIniParameterIdentifyBy;

    #endregion

    #region Constructors and Destructors

    /// <summary>
    /// Reads configuration from param, opens the serial port and creates the poll timer, which does
    /// not run until Enable is called. String settings are compared after ToUpper, so "yes" and
    /// "Yes" both count as YES.
    /// </summary>
    public CardReaderEvis(IniValue param)
    {
        this.port = new SerialPort(
            param.ValueOf("Port", null),
            "Card reader Evis",
            SerialPort.Handshaking.None);
        this._forceReload = false;
        // Only the exact text YES, in any case, enables read-only mode. Any other value, including
        // a misspelling, leaves writing enabled.
        this.readOnly = param.ValueOf("ReadOnly", "No")
            .ToUpper() == "YES";

        string pricelevel = param.ValueOf("Pricelevel", "Pricelist");
        // An unrecognised Pricelevel throws, so construction fails rather than guessing a price
        // level.
        switch (pricelevel.ToUpper())
        {
            case "PRICELIST":
                this.pricelevelField = Pricelevel.Pricelist;
                break;
            case "CATEGORY":
                this.pricelevelField = Pricelevel.Category;
                break;
            default:
                throw new ArgumentException("Invalid Pricelevel parameter " + pricelevel);
        }

        string iniParameterIdentifyByPassed = param.ValueOf("IdentifyBy", null);
        if (!string.IsNullOrEmpty(iniParameterIdentifyByPassed))
        {
            IdentifyByUidType typeIdentifyBy;
            // Enum.TryParse also accepts a numeric string that matches no member. Such a value
            // passes this check and later reaches the default branches of the switches, which
            // trace an error and return without a card event.
            if (!Enum.TryParse(iniParameterIdentifyByPassed, out typeIdentifyBy))
            {
                throw new ArgumentException(
                    "Invalid IdentifyBy parameter, "
                    + " wrong value: " + iniParameterIdentifyByPassed);
            }
            this.iniParameterIdentifyByValue = typeIdentifyBy;
        }

        // The empty default makes ExtendedTrack off unless it is set explicitly.
        this.extendedTrack = param.ValueOf("ExtendedTrack", "").ToUpper() == "YES";
        this.useHexValue = param.ValueOf("UseHexValue", "NO")
            .ToUpper() == "YES";

        this.msByteFirst = param.ValueOf("ReadReverseByte", "YES")
            .ToUpper() == "NO";

        // PollReader runs on the timer callback, and CardWrite stops and restarts this same timer
        // around a write.
        this.timer = new PollTimer(
            new TimerCallback(this.PollReader),
            this,
            this.port.DeviceName,
            1000,
            300);
        Trace.Log("{0} created on {1}", this.port.DeviceName, this.port.PortParameters);
        this.lastCardNumber = NoCard;
        this.approved = false;
    }

    /// <summary>
    /// The finaliser releases the timer and port if Close was not called. Close is idempotent
    /// because it nulls both references.
    /// </summary>
    ~CardReaderEvis()
    {
        this.Close();
    }

    #endregion

    #region Public Enums

    /// <summary>
    /// The numeric values are sent as the data byte of CmdGetSerialNum, for example UserNumber as
    /// 0x02.
    /// </summary>
    private enum IdentifyByUidType
    {
        SerialNumber = 1,
        UserNumber = 2,
        UniqueNumber = 10,
    }

    #endregion

    #region Public Events

    /// <summary>
    /// Raised with a CardInfo when a card is read and with null when it is removed.
    /// </summary>
    public event CardReaderEvent CardEvent;

    #endregion

    public int Index
    {
        get { return this.index; }
        set { this.index = value; }
    }

    #region Public Methods and Operators

    /// <summary>
    /// After Close, Enable and Disable do nothing because the timer reference is null. CardWrite,
    /// however, would dereference the null timer.
    /// </summary>
    public void Close()
    {
        if (this.timer != null)
        {
            this.timer.Dispose();
        }
        if (this.port != null)
        {
            this.port.Close();
        }
        this.timer = null;
        this.port = null;
    }

    /// <summary>
    /// Starts polling. Calling it before Close is required for any card events to arrive.
    /// </summary>
    public void Enable()
    {
        if (this.timer != null)
        {
            this.timer.Start();
        }
    }

    public void Disable()
    {
        if (this.timer != null)
        {
            this.timer.Stop();
        }
    }

    /// <summary>
    /// Encodes the frame as the command byte as a raw character, each data byte as two uppercase
    /// hex characters, then a two-hex-character checksum and CR. Example: command 0x5D with data
    /// 0x02 gives characters "]", "0", "2", and checksum 0x5D ^ 0x30 ^ 0x32 = 0x5F, so "]025F" plus
    /// CR is sent.
    /// </summary>
    private void SendFrame(Frame frame, bool fullTrace)
    {
        var cs = new StringBuilder();
        // The checksum covers the command byte itself but, for data, XORs the ASCII hex characters
        // rather than the byte values.
        byte lrc = frame.Command;
        cs.Append((char)frame.Command);
        for (int i = 0; i < frame.Length; i++)
        {
            string sb = frame.Data[i]
                .ToString("X2");
            cs.Append(sb);
            lrc ^= (byte)sb[0];
            lrc ^= (byte)sb[1];
        }
        cs.Append(lrc.ToString("X2"));
        cs.Append('\r');
        if (fullTrace)
        {
            Trace.TrcFull("EVIS<-" + frame);
        }
        else
        {
            Trace.Trc("EVIS<-" + frame);
        }
        // Clearing the buffers first discards any stale reply, so the next GetFrame reads only the
        // answer to this frame.
        this.port.ClearBuffers();
        this.port.Send(cs.ToString());

    }

    #endregion

    #region Private Methods and Operators

    /// <summary>
    /// Reads one CR-terminated line and decodes it, returning true only for a well-formed frame
    /// whose checksum matches. Every false return increments readerErrors and clears approved.
    /// </summary>
    private bool GetFrame(out Frame frame, int timeout, bool fullTrace)
    {
        frame = null;
        string str;
        bool ok = false;

        if (this.port.Read(out str, timeout, '\r'))
        {
            // The shortest valid reply is a command character plus two checksum characters, with
            // no data.
            if (str.Length >= 3)
            {
                // The data byte count is derived from the text length. For example, "U0000" plus a
                // two-character checksum is 7 characters, giving (7 - 3) / 2 = 2 data bytes.
                frame = new Frame((byte)str[0], (str.Length - 3) / 2);
                byte lrc = (byte)str[0];

                for (int i = 0; i < frame.Length; i++)
                {
                    string sb = str.Substring(i * 2 + 1, 2);
                    // A character that is not a hex digit makes byte.Parse throw a
                    // FormatException, which is not caught here.
                    frame.Data[i] = byte.Parse(sb, System.Globalization.NumberStyles.AllowHexSpecifier);
                    lrc ^= (byte)sb[0];
                    lrc ^= (byte)sb[1];
                }
                byte flrc = byte.Parse(str.Substring(frame.Length * 2 + 1, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                if (flrc == lrc)
                {
                    // Idle status replies, whose first two data bytes are zero, go to the full
                    // trace level so that routine polling does not flood the normal trace.
                    if (fullTrace && frame.Command == CmdGetStatus && frame.Data[0] == 0 && frame.Data[1] == 0)
                    {
                        Trace.TrcFull("EVIS->{0}", frame.ToString());
                    }
                    else
                    {
                        Trace.Trc("EVIS->{0}", frame.ToString());
                    }
                    // Only a valid frame resets the error count, so readerErrors counts
                    // consecutive failures.
                    this.readerErrors = 0;
                    ok = true;
                }
                else
                {
                    Trace.Trc("EVIS->{0} - FrameLrc={1:X2}, CalcLrc={2:X2}", frame.ToString(), flrc, lrc);
                }
            }
            else
            {
                Trace.Trc("EVIS->Short frame received '{0}'", str);
            }
        }
        else
        {
            Trace.Trc("EVIS->Timeout");
        }
        if (!ok)
        {
            this.readerErrors++;
            this.approved = false;
        }
        return ok;
    }

    /// <summary>
    /// Sends cmd and waits up to timeout milliseconds. It succeeds only when a valid reply echoes
    /// the same command byte, so an error reply with a different command byte counts as a failure
    /// here.
    /// </summary>
    private bool SendCommand(Frame cmd, out Frame answer, int timeout)
    {
        this.SendFrame(cmd, false);

        if (this.GetFrame(out answer, timeout, false) && cmd.Command == answer.Command)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Uses a 500 ms default reply timeout.
    /// </summary>
    private bool SendCommand(Frame cmd, out Frame answer)
    {
        return this.SendCommand(cmd, out answer, 500);
    }

    /// <summary>
    /// Sends the sync command only while not approved, and returns whether the reader is currently
    /// approved.
    /// </summary>
    private bool SendSync()
    {
        if (!this.approved)
        {
            Frame answer;
            if (this.SendCommand(new Frame(CmdSyncronization), out answer))
            {
                Trace.Trc("EVIS: Syncronization OK");
                this.approved = true;
            }
        }
        return this.approved;
    }

    /// <summary>
    /// Reports true when no card is held or after five or more consecutive receive failures.
    /// </summary>
    public bool Eject()
    {
        return this.lastCardNumber == NoCard || this.readerErrors > 4;
    }

    /// <summary>
    /// Writes info.NewBalance to the card currently in the reader and reports the outcome through
    /// info's result fields. Polling is paused for the duration so that poll frames cannot
    /// interleave with this exchange.
    /// </summary>
    public void CardWrite(CardInfo info)
    {
        // Abort is the default continuation. Only the paths that set Choose change it.
        info.WriteContinueResult = CardInfo.WriteContinue.Abort;
        bool wasActive = this.timer.Active;
        try
        {
            // Polling is paused so that poll frames cannot interleave with the write sequence. The
            // finally block restarts it, if it was running, on every exit path.
            if (!this.timer.Stop())
            {
                // polling timer stop timeout!
                info.WriteCardResult = CardInfo.WriteResult.NoAnswer;
                return; // leave try ... finally
            }

            // A write needs a card that polling has already reported.
            if (this.lastCardNumber == NoCard)
            {
                info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                return; // leave try ... finally
            }

            Frame frame, answer;

            // The card identifier is read again with the same selector as polling, so the card can
            // be compared with info.CardID.
            frame = new Frame(CmdGetSerialNum, 0x1);
            frame.Data[0] = (byte)this.iniParameterIdentifyByValue;
            if (!this.SendCommand(frame, out answer))
            {
                // error getting serial number
                info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                return; // leave try ... finally
            }

            switch (this.iniParameterIdentifyByValue)
            {
                case IdentifyByUidType.SerialNumber:
                case IdentifyByUidType.UserNumber:
                    // User and serial numbers occupy data bytes 1 to 4, so at least 5 data bytes
                    // are required.
                    if (answer.Length < 5)
                    {
                        Trace.Trc(
                            "ERROR in WriteCard: iniParameterIdentifyByValue={0} answer.Length={1} it must be 5",
                            this.iniParameterIdentifyByValue == IdentifyByUidType.UserNumber
                                ? "UserNumber"
                                : "SerialNumber",
                            answer.Length);
                        return;
                    }
                    string infoCardID = info.CardID;
                    // The four bytes are read big-endian and compared as decimal text, matching
                    // how PollReader filled CardID.
                    uint answerFormatted = answer.GetInt(1, 4);
                    if (infoCardID != answerFormatted.ToString())
                    {
                        info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                        return; // Wrong card!
                    }
                    break;
                case IdentifyByUidType.UniqueNumber:
                    if (answer.Length < 10)
                    {
                        Trace.Trc("ERROR in WriteCard: iniParameterIdentifyByValue=UniqueNumber answer.Length={0} it must be 10", answer.Length);
                        return;
                    }
                    // For unique numbers, data byte 2 holds the identifier's byte count, and the
                    // identifier starts at byte 3.
                    var identifyByDataLength = answer.Data[2];

                    BigInteger serialNumberFormatted = answer.GetBigInteger(3, identifyByDataLength, this.msByteFirst);
                    string infoCardIDStr = serialNumberFormatted.ToString();
                    if (info.CardID != infoCardIDStr)
                    {
                        info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                        return; // Wrong card!
                    }
                    break;
                default:
                    Trace.Trc("ERROR in WriteCard: Unhandled Identify parameter");
                    return;
            }

            if (!this.SendCommand(new Frame(CmdGetCredit), out answer))
            {
                // Error getting current balance
                info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                return; // leave try ... finally
            }

            // Credit is a 3-byte big-endian count of cents. For example, bytes 00 04 D2 give 1234,
            // which is 12.34.
            decimal actBalance = answer.GetInt(0, 3) / 100m;
            // The write proceeds only if the card still holds the balance polling read or the
            // expected new cash balance.
            if (actBalance != info.Balance && actBalance != info.NewCashBalance)
            {
                // Amount was changed mnore often than only at polling cycle
                // Sales was corrected -> Reload Card!
                Trace.Trc("ERROR in WriteCard: the balance of the card was changed from " + info.Balance.ToString("N") + " to " + actBalance.ToString("N") + " somewhere else!");
                info.WriteCardResult = CardInfo.WriteResult.CardIsDifferent; // Sales value changed!
                info.WriteContinueResult = CardInfo.WriteContinue.Abort;
                // Forcing a reload makes the next poll re-read this card and raise a fresh
                // CardEvent with its current balance.
                this._forceReload = true;
                return; // leave try ... finally
            }
            _forceReload = false;
            frame = new Frame(CmdSetCredit, 5);
            // The first two data bytes hold 1012 big-endian, which SetInt stores as 0x03, 0xF4.
            frame.SetInt(0, 1012, 2); // cmd = 3E4h
            // Convert.ToInt32 on a decimal rounds half to even. For example, 12.345 becomes 1234.5
            // cents and then 1234.
            frame.SetInt(2, Convert.ToInt32(info.NewBalance * 100), 3);
            // SendFrame and GetFrame are used directly instead of SendCommand because the reply
            // may be an error frame with a different command byte, which SendCommand would reject.
            this.SendFrame(frame, false);
            if (this.GetFrame(out answer, 2000, false))
            {
                // Any valid reply causes a 200 ms pause before the reply is inspected or the
                // credit is read back.
                Thread.Sleep(200);
                if (answer.Command == CmdSetCredit)
                {
                    // Confirmation is Command 4Eh
                    if (!this.SendCommand(new Frame(CmdGetCredit), out answer))
                    {
                        // Error getting current balance
                        info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                        info.WriteContinueResult = CardInfo.WriteContinue.Choose;
                        return; // leave try ... finally
                    }
                    // Reading back and comparing cents confirms that the card actually stored the
                    // new value.
                    if (answer.GetInt(0, 3) != Convert.ToInt32(info.NewBalance * 100))
                    {
                        // Wrong value when reading back
                        info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                        info.WriteContinueResult = CardInfo.WriteContinue.Choose;
                        return; // leave try ... finally
                    }
                    info.WriteCardResult = CardInfo.WriteResult.WriteOk;
                }
                else if (answer.Command == 0x7E && answer.Length == 2
                         && answer.Data[0] == CmdSetCredit)
                {
                    // An error reply names CmdSetCredit in its first byte and carries a reason
                    // code in its second. Each code decides whether the caller may choose to
                    // continue.
                    switch (answer.Data[1])
                    {
                        case 0xFF: // command was received before the closing command
                            info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                            info.WriteContinueResult = CardInfo.WriteContinue.Abort;
                            info.WriteErrorMessage = Trl.T("Evis defect (System error)");
                            break;
                        case 0xFE: // Evis is not in sales entry mode
                            info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                            info.WriteContinueResult = CardInfo.WriteContinue.Abort;
                            info.WriteErrorMessage = Trl.T("Evis passive"); 
                            break;
                        case 0xFD: // upload process of new value not possible
                            info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                            info.WriteContinueResult = CardInfo.WriteContinue.Choose;
                            break;
                        case 0xFC: // upload process of old value not possible
                            info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                            info.WriteContinueResult = CardInfo.WriteContinue.Choose;
                            break;
                        // This case keeps the Abort continuation set at the start of CardWrite.
                        case 0xF6: // data range for own values outside valid for modification
                            info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                            break;
                        default:
                            info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                            info.WriteContinueResult = CardInfo.WriteContinue.Abort;
                            info.WriteErrorMessage = Trl.T("Unknown Evis Write error {0:X2}", answer.Data[1]);
                            break;
                    }
                }
                else
                {
                    // Any other valid reply is reported with its decoded contents and keeps the
                    // Abort continuation.
                    info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                    info.WriteErrorMessage = Trl.T("Unknown Evis Write error\nReceived data is {0}", answer.ToString());
                }
            }
            else
            {
                // No valid reply within 2000 ms is reported as NoAnswer.
                info.WriteCardResult = CardInfo.WriteResult.NoAnswer;
            }
        }
        finally
        {
            if (wasActive) this.timer.Start();
        }
    }

    /// <summary>
    /// Timer callback. It synchronises if needed, asks for status, and either loads a newly present
    /// card or reports removal of the previous one. Any failed step ends this cycle, and the next
    /// tick retries.
    /// </summary>
    private void PollReader(object state)
    {
        if (!this.SendSync())
        {
            return;
        }

        // Status requests use a 300 ms timeout and full tracing, because this exchange repeats on
        // every tick.
        this.SendFrame(new Frame(CmdGetStatus), true);
        Frame frame;
        if (this.GetFrame(out frame, 300, true))
        {
            // Only when both bits of mask 0x0A are set in the first status byte does the code go
            // on to read a card. Otherwise a recorded card is treated as removed.
            if ((frame.Data[0] & 0x0A) == 0x0A)
            {
                // A card already reported is not read again unless CardWrite forced a reload.
                if (this.lastCardNumber == NoCard || this._forceReload)
                {
                    int category = 0;
                    int pricelist = 0;
                    decimal balance = 0;
                    decimal maxBalance = 0;

                    bool goOn = false;

                    // The configured selector tells the reader which identifier to return.
                    Frame serialNumRequest = new Frame(CmdGetSerialNum, 0x1);
                    serialNumRequest.Data[0] = (byte)this.iniParameterIdentifyByValue;

                    if (this.SendCommand(serialNumRequest, out frame))
                    {
                        var extendedTrackStr = "";
                        uint cardNr = 0;
                        BigInteger cardNrUID = 0;
                        int identifyByDataLength = 0;

                        switch (this.iniParameterIdentifyByValue)
                        {
                            case IdentifyByUidType.SerialNumber:
                            case IdentifyByUidType.UserNumber:
                                if (frame.Length < 5)
                                {
                                    Trace.Trc("ERROR in PollReader: iniParameterIdentifyByValue={0} answer.Length={1} it must be 5", this.iniParameterIdentifyByValue == IdentifyByUidType.UserNumber ? "UserNumber" : "SerialNumber", frame.Length);
                                    return;
                                }
                                cardNr = frame.GetInt(1, 4);
                                break;
                            case IdentifyByUidType.UniqueNumber:
                                // Unlike CardWrite, this path does not check the reply length.
                                // GetBigInteger throws if the stated byte count runs past the
                                // data.
                                identifyByDataLength = frame.Data[2];
                                cardNrUID = frame.GetBigInteger(3, identifyByDataLength, this.msByteFirst);
                                break;
                            default:
                                Trace.Trc("ERROR: Unhandled Identify parameter");
                                return;
                        }

                        if (this.extendedTrack) // reads the extend data of the Card @200EVis
                        {
                            serialNumRequest = new Frame(CmdGetSerialNum, 0x1);
                            // A second serial-number request fetches the extended part, which is
                            // prefixed to the track.
                            if (this.isPresentIniParameterIdentifyBy)
                            {
                                serialNumRequest.Data[0] = (byte)this.iniParameterIdentifyByValue;
                            }
                            else
                            {
                                serialNumRequest.Data[0] = 3;
                            }

                            if (this.SendCommand(serialNumRequest, out frame))
                            {
                                // Four data bytes become a 10-digit decimal string plus ".". For
                                // example, 0x0000007B gives "0000000123.".
                                extendedTrackStr = frame.GetInt(1, 4)
                                                       .ToString("0000000000") + ".";
                                goOn = true;
                            }
                        }
                        else
                        {
                            goOn = true;
                        }

                        // Read-only mode skips category and credit, so goOn alone decides whether
                        // the card is reported.
                        if (goOn && !this.readOnly)
                        {
                            if (this.SendCommand(new Frame(CmdGetCategory), out frame))
                            {
                                byte unknown2 = frame.Data[0];
                                category = frame.Data[1];
                                pricelist = frame.Data[2];
                                // Category reply layout: category at byte 1, pricelist at byte 2,
                                // and a 3-byte maximum at bytes 3 to 5.
                                uint maxMoney = frame.GetInt(3, 3);
                                if (this.SendCommand(new Frame(CmdGetCredit), out frame))
                                {
                                    // Both values are 3-byte big-endian cents: the current credit
                                    // at bytes 0 to 2 and the maximum at bytes 3 to 5.
                                    balance = frame.GetInt(0, 3) / 100m;
                                    maxBalance = frame.GetInt(3, 3) / 100m;
                                }
                                else
                                {
                                    goOn = false;
                                }
                            }
                            else
                            {
                                goOn = false;
                            }
                        }

                        if (goOn)
                        {
                            // The card is recorded only after every required read has succeeded,
                            // so a partial failure retries the whole read on the next tick.
                            this.lastCardNumber = cardNr;
                            this._forceReload = false;
                            Trace.Log("EVIS: Card read");

                            #region call back from card read

                            // Tracks[0] is built from a fixed prefix, the optional extended part
                            // and the card number.
                            var info = new CardInfo(this.Index, true);

                            switch (this.iniParameterIdentifyByValue)
                            {
                                case IdentifyByUidType.SerialNumber:
                                case IdentifyByUidType.UserNumber:
                                    if (this.useHexValue)
                                    {
                                        // "X4" gives at least four hex digits, and an odd length
                                        // gets a leading zero. For example, 0x12345 becomes
                                        // "12345" and then "012345".
                                        string clockID = cardNr.ToString("X4");
                                        info.Tracks[0] = "EVIS" + extendedTrackStr
                                                         + (clockID.Length % 2 == 0
                                                                ? clockID
                                                                : "0" + clockID);
                                    }
                                    else
                                    {
                                        info.Tracks[0] = "EVIS" + extendedTrackStr
                                                         + cardNr.ToString("0000000000");
                                    }
                                    break;
                                case IdentifyByUidType.UniqueNumber:
                                    string formattedTrackID;
                                    if (this.useHexValue)
                                    {
                                        // The minimum digit count equals the byte count, not twice
                                        // it. For example, 4 bytes holding 0x0ABC give "0ABC", and
                                        // FixLeadingZeros turns that into "ABC" and then "0ABC".
                                        string hexRepresention = $"X{identifyByDataLength}";
                                        string clockID =
                                           cardNrUID.ToString(hexRepresention);
                                        // BigInteger hex formatting can add a leading "0" when the
                                        // top digit is 8 or higher, to keep the value positive.
                                        // FixLeadingZeros removes one leading zero and then
                                        // restores even length.
                                        formattedTrackID = FixLeadingZeros(clockID);
                                        info.Tracks[0] =
                                           $"EVIS{extendedTrackStr}{formattedTrackID}";
                                    }
                                    else
                                    {
                                        // The decimal number is zero-padded to the width of the
                                        // largest value its byte count can hold. For example, 5
                                        // bytes give 13 digits.
                                        string requiredLength = GetMaxDecimalDigitsFormatString(identifyByDataLength);
                                        info.Tracks[0] =
                                            $"EVIS{extendedTrackStr}{cardNrUID.ToString(requiredLength)}";
                                    }
                                    break;
                                default:
                                    Trace.Trc("ERROR: Unhandled Identify parameter");
                                    return;
                            }
                            // In read-only mode CardID, balances and price level stay unset, so
                            // the event carries only the track.
                            if (!this.readOnly)
                            {
                                switch (this.iniParameterIdentifyByValue)
                                {
                                    case IdentifyByUidType.SerialNumber:
                                    case IdentifyByUidType.UserNumber:
                                        info.CardID = cardNr.ToString();
                                        break;
                                    case IdentifyByUidType.UniqueNumber:
                                        info.CardID = cardNrUID.ToString();
                                        break;
                                    default:
                                        Trace.Trc("ERROR: Unhandled Identify parameter");
                                        return;
                                }
                                info.CashBalance = balance;
                                info.MaxCashBalance = maxBalance;
                                // Pricelevel from configuration decides which byte of the category
                                // reply is reported.
                                if (this.pricelevelField == Pricelevel.Category)
                                {
                                    info.CardPricelevelCode = category;
                                }
                                else
                                {
                                    info.CardPricelevelCode = pricelist;
                                }
                            }

                            // The event is raised on the timer callback thread.
                            if (this.CardEvent != null)
                            {
                                this.CardEvent(info);
                            }

                            #endregion
                        }
                    }
                }
            }
            else if (this.lastCardNumber != NoCard)
            {
                // The recorded card is cleared before the event is raised, so a write started from
                // the handler finds no card.
                this.lastCardNumber = NoCard;
                if (this.CardEvent != null)
                {
                    this.CardEvent(null);
                }

                Trace.Trc("EVIS->Card removed");
                this._forceReload = false;
            }
        }
    }

    /// <summary>
    /// Drops at most one leading '0', then left-pads with '0' to an even length. For example, "0C1"
    /// becomes "C1" and "ABC" becomes "0ABC". An empty string makes originalString[0] throw.
    /// </summary>
    public static string FixLeadingZeros(string originalString)
    {
        string formattedTrackID = originalString;
        if (originalString[0] == '0') // this case is for c027673808b7c311 which is not supposed to become 27673808b7c311, but 027673808b7c311 then a leadng 0 is added
        {
            formattedTrackID = originalString.Substring(1, originalString.Length - 1);
        }
        formattedTrackID =
            formattedTrackID.Length % 2 == 0 ? formattedTrackID : "0" + formattedTrackID;
        return formattedTrackID;
    }

    /// <summary>
    /// Returns a custom numeric format of '0' characters as wide as the decimal form of the largest
    /// value byteLenght bytes can hold. For example, 4 bytes give 0xFFFFFFFF = 4294967295, which is
    /// 10 digits, so "0000000000" is returned.
    /// </summary>
    public static string GetMaxDecimalDigitsFormatString(int byteLenght)
    {
        // byteLenght cant be 0 or negative

        // to calculate the maximum decimal digits required for 5 bytes, use "FFFFFFFFFF" for 5bytes = 10 characters
        String limitHex = new String('F', byteLenght * 2);
        // to avoid conversion to negative, a zero can be added at the beginning
        limitHex = "0" + limitHex;
        // parse number to BigInteger
        BigInteger number = BigInteger.Parse(limitHex, System.Globalization.NumberStyles.AllowHexSpecifier);
        // convert BigInteger to string to know the exact characters
        string mayor = number.ToString();
        // return a string with zero with the exact lenght of characters
        return new String('0', mayor.Length);
    }
    #endregion

    #region Nested Types

    /// <summary>
    /// One decoded or outgoing frame: a command byte and an optional data array.
    /// </summary>
    private class Frame
    {
        #region Fields

        public readonly byte Command;

        #endregion

        #region Constructors and Destructors

        public Frame(byte cmd)
            : this(cmd, 0) { }

        /// <summary>
        /// A length of zero or less leaves Data null, and Length then reports 0.
        /// </summary>
        public Frame(byte cmd, int len)
        {
            this.Command = cmd;
            if (len > 0)
            {
                this.Data = new byte[len];
            }
            else
            {
                this.Data = null;
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Data is fixed in size at construction, but its bytes are filled in place by GetFrame and
        /// SetInt.
        /// </summary>
        public readonly byte[] Data;

        public int Length
        {
            get
            {
                return this.Data != null
                           ? this.Data.Length
                           : 0;
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Reads length bytes big-endian from start. For example, 00 04 D2 gives 1234. There is no
        /// range check, and more than 4 bytes would shift the high bytes out of the uint.
        /// </summary>
        public uint GetInt(int start, int length)
        {
            uint res = 0;

            for (int i = 0; i < length; i++)
            {
                res <<= 8;
                res |= this.Data[i + start];
            }
            return res;
        }

        /// <summary>
        /// Assembles an unsigned value of any length, throwing when the range is empty or exceeds
        /// the data.
        /// </summary>
        public BigInteger GetBigInteger(int start, int length, bool msByteFirst)
        {
            BigInteger res = 0;
            if (start < 0 || length <= 0 || start + length > this.Data.Length)
            {
                throw new Exception(
                    string.Format(
                        "GetBigInteger: Invalid parameters: start={0} length={1} " +
                        " Data.Length={2} ",
                        start,
                        length,
                        this.Data.Length));
            }
            for (int i = 0; i < length; i++)
            {
                // With msByteFirst false the bytes are read from the end. For example, data 01 02
                // gives 0x0201, which is 513.
                int index = msByteFirst
                                ? start + i
                                : start + length - i - 1;
                res <<= 8;
                res |= this.Data[index];
            }
            return res;
        }

        /// <summary>
        /// Stores val big-endian in length bytes, the lowest byte last. For example, 1012 = 0x03F4
        /// with length 2 gives 03 F4. Higher bytes of val beyond length are dropped.
        /// </summary>
        public void SetInt(int start, int val, int length)
        {
            for (int i = length - 1; i >= 0; i--)
            {
                this.Data[i + start] = Convert.ToByte(val & 0xFF);
                val >>= 8;
            }
        }

        /// <summary>
        /// Produces text such as "Cmd-5D, Len=01 02" for the trace output.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();

            sb.AppendFormat("Cmd-{0:X2}, Len={1:00}", this.Command, this.Length);
            if (this.Data != null)
            {
                for (int i = 0; i < this.Data.Length; i++)
                {
                    sb.AppendFormat(" {0:X2}", this.Data[i]);
                }
            }

            return sb.ToString();
        }

        #endregion
    }

    /// <summary>
    /// Price-level source chosen by the Pricelevel setting.
    /// </summary>
    private enum Pricelevel
    {
        Pricelist,

        Category
    }

    #endregion
}
}
