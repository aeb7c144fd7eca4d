/*
 * Drives a Microtronic contactless card reader through the imported mprotocol.dll functions,
 * reporting cards as CardInfo events and writing new balances back to them. The constructor parses
 * the configuration, initialises the DLL with the port and access code, logs the versions and
 * creates a poll timer whose callback is PollReader. Each tick, PollReader first flushes any LCD
 * text that Display deferred, then polls. When a new card serial appears it reads the configured
 * block and raises CardEvent, and when the card leaves it raises CardEvent with null. CardWrite
 * stops the timer, checks that the same card is present, writes the balance and restarts the
 * timer; lastKeyRead and lastCardBalance carry card state between these calls and Eject.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Collections;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities;
using Trl = QUAVORIX.Translation.Trl;


namespace QUAVORIX.FrontEnd.Devices.CardReaders;

public class CardReaderMicrotronic : ICardReader
{
    /// <summary>
    /// Created in the constructor and set to null by Close; its Active state decides whether
    /// Display writes to the LCD at once or defers to PollReader.
    /// </summary>
    private PollTimer timer;
    /// <summary>
    /// Sentinel held in lastKeyRead while no card is recorded; PollReader compares against the same
    /// value written as a literal.
    /// </summary>
    private const uint NoCard = 0xFFFFFFFF;
    /// <summary>
    /// True only when ReadOnly is "YES" in any letter case; it makes CardWrite refuse and
    /// PollReader report only the card number.
    /// </summary>
    private readonly bool readOnly;
    /// <summary>
    /// Block that holds the balance, price level and company code fields; it defaults to 1 when
    /// BlockNumber is absent.
    /// </summary>
    private readonly uint blockNumber;

    // data saved for display
    private volatile bool executeDisplay;
    private volatile string displayLine1;
    private volatile string displayLine2;

    /// <summary>
    /// Maps a company code read from a card to the code PollReader writes back; keys and values are
    /// boxed uint, so lookups with a uint code match.
    /// </summary>
    private readonly Hashtable companyConversions;

    private int index;


    /// <summary>
    /// Wherever this class checks the result of one of these imports, it treats 0 as success and
    /// passes any other value to GetErrorMessage.
    /// </summary>
    [DllImport("mprotocol.dll")]
    static extern uint MprInit(Int32 port, byte[] accessCodes);

    [DllImport("mprotocol.dll")]
    static extern uint MprExit();

    [DllImport("mprotocol.dll")]
    static extern uint MprDllVers(out uint major, out uint minor, out uint build, StringBuilder appName);

    [DllImport("mprotocol.dll")]
    static extern uint MprAppVers(out uint major, out uint minor, out uint build, StringBuilder appName, out uint features);

    [DllImport("mprotocol.dll")]
    static extern uint MpsDoPoll(byte functions, byte onInserted, byte onRemoved, out byte flags, out byte status, out uint serno, out uint opn);

    [DllImport("mprotocol.dll")]
    static extern uint MpsGetBlockAttr(uint blockNumber, out byte blockType, out byte blockAttribute);

    /// <summary>
    /// The arguments are block type, block number, byte offset within the block and field size in
    /// bytes; MpsWriteField takes the same layout.
    /// </summary>
    [DllImport("mprotocol.dll")]
    static extern uint MpsReadField(uint blockType, uint blockNumber, uint fieldOffset, uint fieldSize, out uint fieldValue);

    [DllImport("mprotocol.dll")]
    static extern uint MpsWriteField(uint blockType, uint blockNumber, uint fieldOffset, uint fieldSize, uint fieldValue);

    [DllImport("mprotocol.dll")]
    static extern uint MprDisplay(byte attributes, Int32 lineNum, string text);

    [DllImport("mprotocol.dll")]
    static extern uint MprReaderState(byte flags);

    [DllImport("mprotocol.dll")]
    static extern uint MprFlush();

    // Microtronic constants
    const byte LCD_CENTER       = 0x04;
    const byte LCD_BACKLIGHT    = 0x08;
    const byte UKP_PULL         = 0x40;
    const byte UKP_PLUG         = 0x80;
    const byte LED_GREEN        = 0x02;
    const byte LED_YELLOW       = 0x03;
    const byte ACTIVATE_ACTION  = 0x20;

    public event CardReaderEvent CardEvent;

    public int Index
    {
        get
        {
            return index;
        }
        set
        {
            index = value;
        }
    }

    /// <summary>
    /// Microtronic error codes
    /// </summary>
    private string GetErrorMessage(uint errorCode, bool fullDescription)
    {
        string message;
        // Maps a DLL return code to translated text; a code not listed falls to the default
        // message.
        switch (errorCode)
        {
            #region Errors

            // Success maps to empty text, so a full description of 0 is only the hex prefix.
            case 0x0000:
                message = "";
                break;
            case 0x0D00:
                message = Trl.T("Tag not opened");
                break;
            case 0x0E54:
                message = Trl.T("Please lay the card on the reader");
                break;
            case 0x1100:
                message = Trl.T("API: Illegal obsolete version in the reader");
                break;
            case 0x1101:
                message = Trl.T("Reader is not configured");
                break;
            case 0x1102:
                message = Trl.T("Configuration is trashed");
                break;
            case 0x1103:
                message = Trl.T("Missing access check (non-encrypt only)");
                break;
            case 0x1104:
                message = Trl.T("Access check failed (reader must be reset)");
                break;
            case 0x1105:
                message = Trl.T("API: M-Protocol version conflict");
                break;
            case 0x1106:
                message = Trl.T("API: detected mode conflict");
                break;
            case 0x1107:
                message = Trl.T("API: Not licensed");
                break;
            case 0x1108:
                message = Trl.T("Too many config changes");
                break;
            case 0x1200:
                message = Trl.T("No tag inserted");
                break;
            case 0x1201:
                message = Trl.T("Access denied*");
                break;
            case 0x1202:
                message = Trl.T("Invalid block  address");
                break;
            case 0x1203:
                message = Trl.T("Block does not exist");
                break;
            case 0x1204:
                message = Trl.T("Invalid parameter number");
                break;
            case 0x1205:
                message = Trl.T("Country not in range");
                break;
            case 0x1206:
                message = Trl.T("Company not in range");
                break;
            case 0x1207:
                message = Trl.T("Cannot change country");
                break;
            case 0x1208:
                message = Trl.T("Cannot change function");
                break;
            case 0x1209:
                message = Trl.T("Invalid blocktype");
                break;
            case 0x120A:
                message = Trl.T("No format credit left");
                break;
            case 0x120B:
                message = Trl.T("Missing format info");
                break;
            case 0x120C:
                message = Trl.T("Tag already formatted");
                break;
            case 0x120D:
                message = Trl.T("Tag not formatted");
                break;
            case 0x120E:
                message = Trl.T("Duplicate request");
                break;
            case 0x120F:
                message = Trl.T("API: Tag format not suitable for copy");
                break;
            case 0x1210:
                message = Trl.T("API: Tag type not suitable for format");
                break;
            case 0x1211:
                message = Trl.T("API: Invalid format parameters");
                break;
            case 0x1212:
                message = Trl.T("Can not do while tag present");
                break;
            case 0x1213:
                message = Trl.T("RF field currently disabled");
                break;
            case 0x1214:
                message = Trl.T("Bad model info");
                break;
            case 0x1215:
                message = Trl.T("Model info modified externally");
                break;
            case 0x1216:
                message = Trl.T("Country code zero not allowed");
                break;
            case 0x1217:
                message = Trl.T("Company code zero not allowed");
                break;
            case 0x1218:
                message = Trl.T("No company code");
                break;
            case 0x1219:
                message = Trl.T("API: Sector config invalid");
                break;
            case 0x121A:
                message = Trl.T("Read-only service tag");
                break;
            case 0x121B:
                message = Trl.T("Cannot migrate on 4K tags or with ext sectors");
                break;
            case 0x121C:
                message = Trl.T("Sticky format, cannot migrate");
                break;
            case 0x121D:
                message = Trl.T("Format type not allowed");
                break;
            case 0x121E:
                message = Trl.T("I/O channel not supported");
                break;
            case 0x1300:
                message = Trl.T("Checksum error");
                break;
            case 0x1301:
                message = Trl.T("Invalid function code");
                break;
            case 0x1302:
                message = Trl.T("Invalid field value");
                break;
            case 0x1303:
                message = Trl.T("API: Could not open the COM port");
                break;
            case 0x1304:
                message = Trl.T("API: detected wrong hardware");
                break;
            case 0x1305:
                message = Trl.T("API: not initialized");
                break;
            case 0x1306:
                message = Trl.T("API: already initialized");
                break;
            case 0x1307:
                message = Trl.T("API: Unexpected type on response");
                break;
            case 0x1308:
                message = Trl.T("API: No answer from reader (timeout after 5 retries)");
                break;
            case 0x1309:
                message = Trl.T("API: Cannot send request");
                break;
            case 0x130A:
                message = Trl.T("Block CRC error on request");
                break;
            case 0x130B:
                message = Trl.T("API: Block CRC error on reply");
                break;
            default:
                message = Trl.T("Unknown Microtronic error");
                break;
            #endregion
        }
        // With fullDescription, 0x1200 gives "Microtronic error 0x1200" on the first line and the
        // "No tag inserted" text on the second.
        if (fullDescription)
            message = Trl.T("Microtronic error 0x{0:X4}\n{1}", errorCode, message);
        return message;
    }

    /// <summary>
    /// Serial of the card last reported, or the sentinel when none is; a card is reported once per
    /// insertion, not on every tick.
    /// </summary>
    private uint lastKeyRead = 0xFFFFFFFF;
    /// <summary>
    /// decimal.MinValue marks the balance as unknown; Eject shows a balance only when it holds a
    /// real value.
    /// </summary>
    private decimal lastCardBalance = decimal.MinValue;

    /// <summary>
    /// Constructor
    /// the param is a piece of .ini file with the following example:<br/>
    ///	Port=COM2	; port to be used<br/>
    ///	AccessCode=1,0,0xC8,0x2F,1,0x3C,0x23,0x1B	; access code, copy from Microtronic demo
    /// </summary>
    /// <param name="param"></param>
    public CardReaderMicrotronic(IniValue param)
    {
        // Comparison is after ToUpper, so "yes" also enables it; a missing key or any other value
        // leaves the reader writable.
        readOnly = param.ValueOf("ReadOnly", "").ToUpper() == "YES";
        // uint.Parse throws when the configured value is not a whole non-negative number.
        blockNumber = uint.Parse(param.ValueOf("BlockNumber", "1"));

        // Exactly eight comma-separated values are required; each must parse as a decimal byte, or
        // as a hex byte when prefixed with 0x, such as 0xC8 from the example.
        String[] tokens = param.ValueOf("AccessCode", "").Split(',');
        // An empty or missing AccessCode splits into a single token, so it is rejected here too.
        if (tokens.Length != 8)
            throw new ArgumentException(Trl.T("Invalid Access Code lenght: 8 arguments expected, {0} specified!", tokens.Length));

        byte[] accessCode = new byte[8];

        for (int i = 0; i < 8; ++i)
            accessCode[i] = tokens[i].Trim().StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? Convert.ToByte(tokens[i].Trim(), 16) : byte.Parse(tokens[i]);

        // Empty table; only conversions listed in the configuration are added.
        companyConversions = [];

        string value = param.ValueOf("CompanyConversion", "");

        if (value != "")
        {
            // Expected form is "from,to|from,to"; entries that do not have exactly two parts are
            // skipped, Convert.ToUInt32 throws on non-numeric parts, and Hashtable.Add throws when
            // a source code is listed twice.
            foreach (string companyConversion in value.Split('|'))
            {
                string[] cov = companyConversion.Split(',');

                if (cov.Length == 2)
                    companyConversions.Add(Convert.ToUInt32(cov[0]), Convert.ToUInt32(cov[1]));
            }
        }

        string port = param.ValueOf("Port", null);
        // The port number is everything after the first three characters, so "COM2" gives 2 and
        // "COM12" gives 12.
        uint rc = MprInit(Int32.Parse(port.Substring(3, port.Length - 3)), accessCode);

        // A failed initialisation throws before the timer exists, so no polling is ever set up.
        if (rc != 0)
            throw new Exception(GetErrorMessage(rc, true));

        // One buffer of capacity 200 receives the name from both version calls.
        StringBuilder appName = new StringBuilder(200);

        rc = MprDllVers(out uint major, out uint minor, out uint build, appName);

        // Version query failures are only logged and do not stop construction.
        if (rc == 0)
            Trace.Log("Microtronic DLL version: {0}.{1}-{2}", major, minor, build);
        else
            Trace.Log("Microtronic error {0:X4} in MprDllVers, {1}", rc, GetErrorMessage(rc, false));

        rc = MprAppVers(out major, out minor, out build, appName, out uint features);

        if (rc == 0)
            Trace.Log("Microtronic Application version: {0}.{1}-{2} {3}, features={4:X4}", major, minor, build, appName, features);
        else
            Trace.Log("Microtronic error {0:X4} in MprAppVers, {1}", rc, GetErrorMessage(rc, false));

        // PollReader is the callback; Enable and Disable start and stop this timer.
        timer = new PollTimer(new TimerCallback(PollReader), this, "Card reader Microtronic", 1000, 100);

        // Puts the initial prompt on the LCD once the timer exists, since Display reads
        // timer.Active.
        Display(Trl.TC("Read the card"), "");

        Trace.Log("Microtronic reader created");
    }

    /// <summary>
    /// Destructor - release resources
    /// </summary>
    ~CardReaderMicrotronic()
    {
        // Runs Close from the finalizer; the null check in Close keeps a second call from reaching
        // the DLL again.
        Close();
    }

    /// <summary>
    /// Release all resources
    /// </summary>
    public void Close()
    {
        // The timer doubles as the "still open" flag: after the first Close it is null and later
        // calls do nothing.
        if (timer != null)
        {
            timer.Dispose();
            timer = null;

            // Blanks both LCD lines before MprExit releases the DLL, leaving no stale prompt on
            // the reader.
            MprDisplay(LCD_CENTER, 0, "    ");
            MprDisplay(LCD_CENTER, 1, "    ");
            MprExit();
        }
    }

    /// <summary>
    /// Enable polling
    /// </summary>
    public void Enable()
    {
        if (timer != null)
            timer.Start();
    }

    /// <summary>
    /// Disable polling
    /// </summary>
    public void Disable()
    {
        if (timer != null)
            timer.Stop();
    }

    /// <summary>
    /// Writes text to the LCD screen of the reader
    /// </summary>
    private void Display(String line1, String line2)
    {
        // The LCD takes 16 characters per line; a 20-character prompt keeps only its first 16.
        if (line1.Length > 16)
            line1 = line1.Substring(0, 16);
        if (line2.Length > 16)
            line2 = line2.Substring(0, 16);

        // An empty line becomes 16 spaces so the text previously shown on that line is
        // overwritten.
        if (line1 == "")
            line1 = new string(' ', 16);
        if (line2 == "")
            line2 = new string(' ', 16);

        // Stored even when written directly, so PollReader always holds the latest pair.
        displayLine1 = line1;
        displayLine2 = line2;

        // While polling is active the write is left to the next PollReader tick instead of calling
        // the DLL from the caller's thread; two calls before a tick show only the second pair.
        if (timer.Active)
        {
            executeDisplay = true;
        }
        else
        {
            MprDisplay(LCD_CENTER, 0, line1);
            MprDisplay(LCD_CENTER, 1, line2);
        }
    }


    /// <summary>
    /// Beep
    /// </summary>
    private void Beep()
    {
        // Called only after a balance write succeeds.
        MprReaderState(0xD0);
    }


    /// <summary>
    /// Eject card from reader
    /// </summary>
    public bool Eject()
    {
        // With no card recorded there is nothing to remove: the reader shows the insert prompt and
        // reports success.
        if (lastKeyRead == NoCard)
        {
            Display(Trl.T("Read the card"), "");
            return true;
        }
        else
        {
            String line2 = "";
            // The balance appears only when it is known, that is after a writable card was read or
            // a write succeeded.
            if (lastCardBalance != decimal.MinValue)
                line2 = Trl.TC("Balance: {0:N}", lastCardBalance);
            Display(Trl.TC("Remove the card"), line2);
        }
        // False tells the caller a card is still on the reader.
        return false;
    }

    /// <summary>
    /// Results go into info's WriteCardResult, WriteContinueResult and WriteErrorMessage rather
    /// than a return value or exception; only a card whose serial equals info.CardID is written.
    /// </summary>
    public void CardWrite(CardInfo info)
    {
        if (readOnly)
        {
            info.WriteCardResult = CardInfo.WriteResult.ReadOnly;
            return;
        }

        // Polling is stopped for the write so the card cannot be reported or rewritten by
        // PollReader meanwhile; the finally block restarts it, if it was running, on every path,
        // including the early returns.
        bool wasActive = timer.Active;
        try
        {
            // Abort is the default outcome; only a card lost during the write changes it to
            // Choose.
            info.WriteContinueResult = CardInfo.WriteContinue.Abort;
            // If the timer cannot be stopped the write is abandoned with a generic error and no
            // message.
            if (!timer.Stop())
            {
                info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                return;
            }

            // A fresh poll confirms the card is still there, since lastKeyRead may be out of date.
            uint errorCode = DoPoll(out byte flags, out uint keySernum);
            if (errorCode != 0)
            {
                info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                info.WriteErrorMessage = GetErrorMessage(errorCode, true);
                return;
            }

            // Same presence test PollReader uses: both low bits of flags must be set.
            if ((flags & 0x03) != 0x03)
            {
                Display(Trl.TC("Card not present"), Trl.TC("Insert card!"));
                info.WriteCardResult = CardInfo.WriteResult.CardNotPresent;
                return;
            }

            // The serial in decimal text is compared with the CardID that PollReader filled in for
            // writable cards.
            if (keySernum.ToString() != info.CardID)
            {
                info.WriteCardResult = CardInfo.WriteResult.CardIsDifferent;
                return;
            }

            // The balance is stored in hundredths: 12.34 becomes 1234, and 12.345 becomes 1234
            // because decimal.ToUInt32 drops the fraction; a result outside the uint range, such
            // as from -1, throws OverflowException.
            uint uintBalance = decimal.ToUInt32(info.NewBalance * 100);
            Display(Trl.TC("Please wait!"), Trl.TC("Balance: {0:N}", info.NewBalance));
            // Writes the 3-byte field at offset 0 of the block, the same field PollReader reads as
            // the balance.
            errorCode = MpsWriteField(0, blockNumber, 0, 3, uintBalance);

            switch (errorCode)
            {
                case 0x0000:
                    // Keeps the shown balance current, so Eject displays the newly written amount.
                    lastCardBalance = info.NewBalance;
                    info.WriteCardResult = CardInfo.WriteResult.WriteOk;
                    Beep();
                    break;
                // 0x1200 is the DLL's "No tag inserted" code: the card left mid-write, so the
                // caller may choose to retry.
                case 0x1200:
                    Display(Trl.TC("Card removed!"), Trl.TC("Insert card!"));
                    info.WriteCardResult = CardInfo.WriteResult.CardNotPresent;
                    info.WriteContinueResult = CardInfo.WriteContinue.Choose;
                    break;
                default:
                    info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                    info.WriteErrorMessage = GetErrorMessage(errorCode, true);
                    break;
            }
        }
        finally
        {
            // Restarts polling only if it was running before the write, so a disabled reader stays
            // disabled.
            if (wasActive) timer.Start();
        }
    }

    /// <summary>
    /// Single place for the poll arguments, shared by PollReader and CardWrite; the status and opn
    /// outputs are discarded.
    /// </summary>
    private uint DoPoll(out byte flags, out uint keySernum)
    {
        return MpsDoPoll(192, 42, 35, out flags, out _, out keySernum, out _);
    }

    /// <summary>
    /// Reader Polling
    /// </summary>
    private void PollReader(object state)
    {
        // Deferred LCD text is written before polling, so a Display call made between ticks
        // appears within one tick.
        if (executeDisplay)
        {
            executeDisplay = false;
            MprDisplay(LCD_CENTER, 0, displayLine1);
            MprDisplay(LCD_CENTER, 1, displayLine2);
        }
        uint errorCode;
        byte flags;
        uint keySernum;

        errorCode = DoPoll(out flags, out keySernum);

        switch (errorCode)
        {
            case 0x0000:
            // 0xFFFF shares the branch but never reports a card; it only goes through the removal
            // handling.
            case 0xFFFF:
                if (errorCode == 0x0000)
                {
                    // Both low bits of flags set means a card is present.
                    if ((flags & 0x03) == 0x03)
                    {
                        // A card already reported is not read again; each early return below
                        // leaves lastKeyRead unchanged, so the next tick retries the whole read.
                        if (keySernum != lastKeyRead)
                        {
                            errorCode = MpsGetBlockAttr(blockNumber, out byte blockType, out byte blockAttribute);

                            if (errorCode != 0)
                            {
                                Trace.TrcFull("Microtronic: MpsGetBlockAttr={0:X4},{1}", errorCode, GetErrorMessage(errorCode, false));
                                return;
                            }

                            // Block type 0 means the configured BlockNumber does not address a
                            // usable block on this card.
                            if (blockType == 0)
                            {
                                Trace.Trc("Microtronic: Invalid block type in MpsGetBlockAttr: check BlockNumber parameter");
                                return;
                            }

                            // When bit 0x10 of the attribute is clear nothing is reported and,
                            // since lastKeyRead stays unchanged, the block is checked again on
                            // every tick.
                            if ((blockAttribute & 0x10) == 0x10)
                            {

                                bool readWrite = (blockAttribute & 0x20) == 0x20;
                                // Block layout used here and in CardWrite: balance at offset 0 (3
                                // bytes), price level at offset 3 (1 byte), company code at offset
                                // 4 (2 bytes).
                                errorCode = MpsReadField(0, blockNumber, 0, 3, out uint cardBalance);
                                if (errorCode != 0)
                                {
                                    Trace.TrcFull("Microtronic: MpsReadField 0,3={0:X4},{1}", errorCode, GetErrorMessage(errorCode, false));
                                    return;
                                }

                                errorCode = MpsReadField(0, blockNumber, 3, 1, out uint cardPricelevel);
                                if (errorCode != 0)
                                {
                                    Trace.TrcFull("Microtronic: MpsReadField=3,1 {0:X4},{1}", errorCode, GetErrorMessage(errorCode, false));
                                    return;
                                }

                                errorCode = MpsReadField(0, blockNumber, 4, 2, out uint companyCode);
                                if (errorCode != 0)
                                {
                                    Trace.TrcFull("Microtronic: MpsReadField 4,2={0:X4},{1}", errorCode, GetErrorMessage(errorCode, false));
                                    return;
                                }

                                // The card number comes from fixed block type 3, block 2, offset 5
                                // (3 bytes), independent of BlockNumber.
                                errorCode = MpsReadField(3, 2, 5, 3, out uint number);
                                if (errorCode != 0)
                                {
                                    Trace.TrcFull("Microtronic: MpsReadField 5,3={0:X4},{1}", errorCode, GetErrorMessage(errorCode, false));
                                    return;
                                }

                                Trace.Trc("Microtronic: CardID={0}", keySernum);
                                Trace.Trc("Microtronic: CardNumber={0}", number);
                                Trace.Trc("Microtronic: Credit={0}", cardBalance);
                                Trace.Trc("Microtronic: Pricelevel={0}", cardPricelevel);
                                Trace.Trc("Microtronic: CompanyCode={0}", companyCode);
                                Trace.Trc("Microtronic: ReadWrite={0}", readWrite.ToString());

                                // A listed company code is rewritten on the card; if the write
                                // fails, the track keeps the code as read.
                                if (companyConversions.ContainsKey(companyCode))
                                {
                                    uint newCompanyCode = Convert.ToUInt32(companyConversions[companyCode]);
                                    Trace.Trc("Microtronic: Changing company code from {0} to {1}", companyCode, newCompanyCode);
                                    errorCode = MpsWriteField(0, blockNumber, 4, 2, newCompanyCode);

                                    if (errorCode != 0)
                                    {
                                        Trace.TrcFull("Microtronic: MpsWriteField 4,2,{0}={1:X4},{2}", newCompanyCode, errorCode, GetErrorMessage(errorCode, false));
                                    }
                                    else
                                    {
                                        companyCode = newCompanyCode;
                                    }
                                }

                                CardInfo info = new CardInfo(index, true);
                                // Company 17, number 123 and serial 456 give
                                // "MCT00017.0000000123.0000000456".
                                info.Tracks[0] = $"MCT{companyCode:00000}.{number:0000000000}.{keySernum:0000000000}";

                                // For a read-only configuration or a card without the write bit,
                                // only the track and number are reported; CardID stays unset and
                                // the balance is cleared, so CardWrite and Eject have no balance
                                // to work with.
                                if (readOnly || !readWrite)
                                {
                                    Display(Trl.TC("Card-Nr.{0:##########0}", number), "");
                                    lastCardBalance = decimal.MinValue;
                                }
                                else
                                {
                                    // This CardID is what a later CardWrite compares with the
                                    // serial of the card on the reader.
                                    info.CardID = keySernum.ToString();
                                    // Converts hundredths back: a stored 1234 becomes 12.34.
                                    info.CashBalance = (decimal)cardBalance / 100;
                                    info.VoucherBalance = 0;
                                    info.BonusBalance = 0;
                                    info.CardPricelevelCode = (int)cardPricelevel;
                                    // Fixed limits: cash balance capped at 167000, bonus and
                                    // voucher not allowed.
                                    info.MaxCashBalance = 167000;
                                    info.MaxBonusBalance = 0;
                                    info.MaxVoucherBalance = 0;
                                    lastCardBalance = info.CashBalance;
                                    Display(Trl.TC("Card-Nr.{0:########0}", number), Trl.TC("Balance {0:N}", info.CashBalance));
                                }
                                info.EnableSpecialPrepayment = CardInfo.SpecialPrepaymentBehaviour.WildCardAccepted;
                                // Recorded before raising the event, so a handler that calls Eject
                                // already sees the card as present.
                                lastKeyRead = keySernum;
                                CardEvent(info);
                            }
                        }
                    }
                    else
                    {
                        // Removal is reported once: after the reset, further ticks without a card
                        // do nothing until a card is read again.
                        if (lastKeyRead != 0xFFFFFFFF)
                        {
                            Display(Trl.T("Read the card"), "");
                            Trace.Trc("Microtronic: Card removed");
                            lastKeyRead = 0xFFFFFFFF;
                            lastCardBalance = decimal.MinValue;
                            // A null CardInfo is the signal that the card was removed.
                            CardEvent(null);
                        }
                    }
                }
                else
                {
                    // 0xFFFF is handled exactly like a poll that finds no card.
                    if (lastKeyRead != 0xFFFFFFFF)
                    {
                        Display(Trl.T("Read the card"), "");
                        Trace.Trc("Microtronic: Card removed");
                        lastKeyRead = 0xFFFFFFFF;
                        lastCardBalance = decimal.MinValue;
                        CardEvent(null);
                    }
                }
                break;
            // Any other code is only traced; lastKeyRead is kept, so a recorded card is not
            // treated as removed.
            default:
                Trace.TrcFull("Microtronic: MpsDoPoll={0:X4},{1}", errorCode, GetErrorMessage(errorCode, false));
                break;
        }
    }
}
