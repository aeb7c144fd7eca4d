/*
 * Drives a Saeco PCT card reader through native pctapi32.dll calls. The constructor connects on
 * the configured port, reads reader information to derive the credit scale factor, checks the DLL
 * version and creates a poll timer. While polling runs, PollReader first carries out display, beep
 * and LED-pulse requests queued through volatile flags, then detects a card arriving or leaving
 * and raises CardEvent with a CardInfo or with null. CardWrite either queues such a request or
 * pauses polling, re-checks the card ID and writes the new credit, then restarts the timer.
 * lastCardData holds the card on the reader, with NoCard as its CardID when there is none, and is
 * shared by Eject, CardWrite and the poll.
 */
using System;
using System.Threading;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Utilities;
using QUAVORIX.Core.Debug;
using System.Runtime.InteropServices;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.Devices.CardReaders
{
    /// <summary>
    /// Frontend dll for Saeco Card reader. Refer OiS Saeco Card reader specification for more info.
    /// </summary>
    public class CardReaderSaeco : ICardReader
    {
        #region Constants

        /// <summary>
        /// Return codes of the DLL functions; PCTAPI_OK (zero) is the only success value, and
        /// ErrorCodeText turns the others into a message.
        /// </summary>
        private const Int32 PCTAPI_OK = 0;
        private const Int32 PCTAPI_ERROR_CantOpenPort = 1;
        private const Int32 PCTAPI_ERROR_Timeout = 2;
        private const Int32 PCTAPI_ERROR_BadChecksum = 3;
        private const Int32 PCTAPI_ERROR_CommunicationError = 9;
        private const Int32 PCTAPI_ERROR_EPROMError = 10;
        private const Int32 PCTAPI_ERROR_SM100Error = 11;
        private const Int32 PCTAPI_ERROR_ModuleNotInitialised = 12;
        private const Int32 PCTAPI_ERROR_NoCardInField = 20;
        private const Int32 PCTAPI_ERROR_GeneralWriteError = 21;
        private const Int32 PCTAPI_ERROR_WrongTarget = 22;
        private const Int32 PCTAPI_ERROR_UserCardWithoutOrCorruptUserBlock = 23;
        private const Int32 PCTAPI_ERROR_BlackListedCard = 24;
        private const Int32 PCTAPI_ERROR_OutDatedCard = 25;
        private const Int32 PCTAPI_ERROR_CreditOverflow = 26;
        private const Int32 PCTAPI_ERROR_NAK = 27;
        private const Int32 PCTAPI_ERROR_SegmentNotFound = 28;
        private const Int32 PCTAPI_ERROR_UnsegmentedCard = 29;
        private const Int32 PCTAPI_ERROR_TargetWasAMasterCard = 30;
        private const Int32 PCTAPI_ERROR_TargetWasAGroupCard = 31;
        private const Int32 PCTAPI_ERROR_TargetWasADeleteCard = 32;
        private const Int32 PCTAPI_ERROR_TargetWasAServiceCard = 33;
        private const Int32 PCTAPI_ERROR_TargetWasATooHighLevelUserCard = 34;
        private const Int32 PCTAPI_ERROR_UserCardWithNoKGH = 35;
        private const Int32 PCTAPI_ERROR_WrongCardMapping = 39;
        private const Int32 PCTAPI_ERROR_PINOKButMustBeChanged = 40;
        private const Int32 PCTAPI_ERROR_PINWrong = 41;
        private const Int32 PCTAPI_ERROR_TooMuchWrongPINs = 42;
        private const Int32 PCTAPI_ERROR_PINCantBeChanged = 43;
        private const Int32 PCTAPI_ERROR_CardWithoutPIN = 44;
        private const Int32 PCTAPI_ERROR_PINInUnknownFormat = 45;
        private const Int32 PCTAPI_ERROR_ProtocolError = 90;
        private const Int32 PCTAPI_ERROR_ParameterError = 91;
        private const Int32 PCTAPI_ERROR_OtherCommandActive = 92;
        private const Int32 PCTAPI_ERROR_Unknown = 99;

        private const Int32 PCTAPI_CardType_Standard = 0;
        private const Int32 PCTAPI_CardType_Guest = 1;
        private const Int32 PCTAPI_CardType_Supervisor = 2;
        private const Int32 PCTAPI_CardType_MoneyTaking = 3;
        private const Int32 PCTAPI_CardType_System = 4;
        private const Int32 PCTAPI_CardType_CompanyCard = 5;
        private const Int32 PCTAPI_CardType_AuditData = 6;
        private const Int32 PCTAPI_CardType_Technican = 7;
        private const Int32 PCTAPI_CardType_ReplacementCard = 8;
        private const Int32 PCTAPI_CardType_SpecialCard = 9;

        /// <summary>
        /// Buzzer commands for PCTAPI_SetBuzzer; the poll loop also passes On and Off as the
        /// command argument of PCTAPI_SetLED.
        /// </summary>
        private const Byte PCTAPI_Buzzer_Off = 0;
        private const Byte PCTAPI_Buzzer_On = 1;
        private const Byte PCTAPI_Buzzer_Beep = 2;

        #endregion

        #region Struct etc.

        /// <summary>
        /// Pack = 1 removes all padding, so each field must match the native structure byte for
        /// byte; the two strings are fixed 32-character inline buffers.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct PCTAPI_APIVersionInformation
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public String Copyright;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public String VersionText;
            public UInt16 VersionHigh;
            public UInt16 VersionLow;
            public UInt16 VersionSub;
        }
        /// <summary>
        /// Filled once by the constructor and later used for the DLL version check and the error
        /// text.
        /// </summary>
        readonly PCTAPI_APIVersionInformation apiInfo;

        /// <summary>
        /// Each Boolean field here and in the structs below marshals by default as a 4-byte Win32
        /// BOOL, so the native layout must use that size.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct PCTAPI_PCTInformation
        {
            public UInt32 MaxCardCredit;
            public UInt16 CountryCode;
            public Int16 CreditScalingFactor;
            public Byte SoftwareVersionHigh;
            public Byte SoftwareVersionLow;
            public Byte ExtraHardware;
            public UInt32 _Filler;
            public Boolean EuroEnabled;
        }
        /// <summary>
        /// Filled in the constructor; CreditScalingFactor sets scaleFactor and MaxCardCredit
        /// becomes MaxCashBalance of each reading.
        /// </summary>
        PCTAPI_PCTInformation pctInfo;

        /// <summary>
        /// Raw card contents; Credit is in the reader's integer units and is divided by scaleFactor
        /// before being shown or reported.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct PCTAPI_CardData
        {
            public UInt32 CardID;
            public UInt32 UserCode;
            public Byte UserFlag;
            public UInt32 Credit;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct PCTAPI_Date
        {
            public Byte Day;
            public Byte Month;
            public UInt16 Year;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct PCTAPI_MoreCardData
        {
            public Byte CardMapping;
            public UInt16 CostItem;
            public PCTAPI_Date ValidityStart;
            public PCTAPI_Date ValidityEnd;
            public Byte CardType;
            public Byte CostLevel;
            private Byte ContributionFlag;
            public PCTAPI_Date ContributionDate;
            public UInt32 ContributionValue;
            public UInt32 DepositValue;
            private UInt32 ContributionValue2;
            public PCTAPI_Date ContributionDate2;
            public Boolean CardWithPIN;
            public Boolean TooMuchWrongPINs;
            public Boolean PINMustBeChanged;
            public Boolean PINCanBeChanged;
            public UInt16 CompanyCode;
            public UInt16 CustomPurseCredit;
            public Byte ContributionFlag2;
        }

        #endregion

        #region DLL Import

        /// <summary>
        /// Each import returns an Int32 result compared against the PCTAPI_ codes above, except the
        /// version query, which returns nothing.
        /// </summary>
        [DllImport("pctapi32.dll")]
        private static extern Int32 PCTAPI_Connect(Byte port);

        [DllImport("pctapi32.dll")]
        private static extern Int32 PCTAPI_Disconnect();

        [DllImport("pctapi32.dll")]
        private static extern Int32 PCTAPI_IsCardInField(out UInt32 cardID, out UInt32 userCode, out Byte userFlag);

        [DllImport("pctapi32.dll")]
        private static extern Int32 PCTAPI_ReadCardData(out PCTAPI_CardData cardData);

        [DllImport("pctapi32.dll")]
        private static extern Int32 PCTAPI_ReadMoreCardData(UInt32 CardID, out PCTAPI_MoreCardData moreCardData);

        [DllImport("pctapi32.dll", CharSet = CharSet.Ansi)]
        private static extern Int32 PCTAPI_SetDisplay(String line1, String line2);

        [DllImport("pctapi32.dll")]
        private static extern Int32 PCTAPI_WriteCredit(UInt32 cardID, UInt32 newCredit);

        [DllImport("pctapi32.dll")]
        private static extern Int32 PCTAPI_GetPCTInformation(out PCTAPI_PCTInformation PCTInformation);

        [DllImport("pctapi32.dll")]
        private static extern void PCTAPI_GetAPIVersionInformation(out PCTAPI_APIVersionInformation PCTVersionInformation);

        [DllImport("pctapi32.dll")]
        private static extern Int32 PCTAPI_SetBuzzer(Byte command);

        [DllImport("pctapi32.dll")]
        private static extern Int32 PCTAPI_SetLED(Byte led, Byte command);

        /// <summary>
        /// data is a caller-allocated buffer that the DLL fills; PollReader passes 32 bytes and
        /// reads only the first 10.
        /// </summary>
        [DllImport("pctapi32.dll")]
        private static extern Int32 PCTAPI_SearchForData(UInt32 cardID, Byte[] searchString, Byte searchStringLength, Byte fromAddress, Byte nmBytes, Byte crcAddress, Byte[] data, out UInt32 dataOk);

        #endregion

        #region Variables

        /// <summary>
        /// CardID value meaning no card is on the reader; set in the constructor and on removal,
        /// and tested by Eject and the poll.
        /// </summary>
        private const UInt32 NoCard = 0xFFFFFFFF;
        private PollTimer timer;
        /// <summary>
        /// Data of the card last reported through CardEvent; the poll compares new card IDs against
        /// it so a card raises only one event while it stays on the reader.
        /// </summary>
        private PCTAPI_CardData lastCardData;
        /// <summary>
        /// Divisor from raw card credit to currency units, fixed in the constructor; CardWrite
        /// multiplies by it to go back.
        /// </summary>
        private readonly Decimal scaleFactor;
        private readonly int extraSegmentType;

        // Variables for polled set commands
        private volatile Boolean executeDisplay = false;
        /// <summary>
        /// Lines and flags below are set by caller threads and consumed by PollReader, which clears
        /// each flag before acting on it; values are written before their flag so the poll sees
        /// complete data.
        /// </summary>
        private volatile string displayLine1;
        private volatile string displayLine2;

        private volatile Boolean executeBuzzer = false;

        private volatile Boolean executePulse = false;
        private volatile byte pulseLed;
        private volatile int pulseLength;

        /// <summary>
        /// Reader index handed to every CardInfo created by the poll.
        /// </summary>
        private int index;
        #endregion

        #region Public Methods
        /// <summary>
        /// Constructor, identified by the app config
        /// </summary>
        /// <param name="param">Param columns as name=value pairs separated by semicolon</param>
        public CardReaderSaeco(IniValue param)
        {
            // Must precede Eject at the end of the constructor, so it shows the put-card prompt,
            // and lets the first card seen by the poll count as new.
            lastCardData.CardID = NoCard;
            // Test DLL version
            PCTAPI_GetAPIVersionInformation(out apiInfo);
            Trace.Log("SAECO PCTAPI32.DLL: Version={0}.{1}.{2}",
                apiInfo.VersionHigh, apiInfo.VersionLow, apiInfo.VersionSub);

            // Only the value 1 turns on the extra segment search in PollReader; absent, it
            // defaults to 0.
            extraSegmentType = Convert.ToInt32(param.ValueOf("ExtraSegment", "0"));
            // The first three characters of Port are dropped, so a value such as COM3 gives port
            // byte 3; a missing or non-numeric value throws before any connection.
            Int32 rc = PCTAPI_Connect(Convert.ToByte(param.ValueOf("Port").Substring(3)));
            if (rc == PCTAPI_OK)
            {
                rc = PCTAPI_GetPCTInformation(out pctInfo);
                if (rc == PCTAPI_OK)
                {
                    // Apply exponent for CreditScalingFactor
                    Trace.Log("SAECO: Reader version:{0}.{1}, Country:{2}", pctInfo.SoftwareVersionHigh,
                        pctInfo.SoftwareVersionLow, pctInfo.CountryCode);
                    // Raw credit is divided by the result: factor -1 gives 10 (raw 1234 shows
                    // 123.4), 0 gives 1, 1 gives 0.1 (raw 12 shows 120), and every other value
                    // gives 100 (raw 1234 shows 12.34).
                    switch (pctInfo.CreditScalingFactor)
                    {
                        case -1:
                            scaleFactor = 10;
                            break;
                        case 0:
                            scaleFactor = 1;
                            break;
                        case 1:
                            scaleFactor = (Decimal)0.1;
                            break;
                        default:
                            scaleFactor = 100;
                            break;
                    }
                    // Packs the version as high*100000 + low*1000 + sub, so 1.8.1 becomes 108001;
                    // anything below that is refused after the reader is already connected.
                    if (apiInfo.VersionHigh*100000 + apiInfo.VersionLow*1000 + apiInfo.VersionSub < 108001)
                    {
                        // Disconnects before throwing so the port is released; the timer is not
                        // yet created, so Close later does nothing.
                        PCTAPI_Disconnect();
                        throw new ApplicationException(String.Format("Saeco reader initialization error!\n"+
                            "PCTAPI32.DLL version present:{0}.{1}.{2}\nRequired: 1.8.1",
                            apiInfo.VersionHigh, apiInfo.VersionLow, apiInfo.VersionSub));
                    }
                }
                else
                {
                    PCTAPI_Disconnect();
                    throw new ApplicationException(ErrorCodeText(rc));
                }
                // Runs PollReader with this instance as state; the timer is created before Eject
                // because Display reads timer.Active.
                timer = new PollTimer(new TimerCallback(PollReader), this, "Card Reader Saeco", 1000, 100);
                // With no card yet, this only shows the put-card prompt.
                Eject();
                Trace.Log("SaecoReader created");
            }
            else
                throw new ApplicationException(ErrorCodeText(rc));
        }

        /// <summary>
        /// Close is repeat-safe, so a finalizer run after an explicit Close does nothing more.
        /// </summary>
        ~CardReaderSaeco()
        {
            Close();
        }
        
        /// <summary>
        /// Closes the reader
        /// </summary>
        public void Close()
        {
            // timer is non-null only after a successful constructor and before the first Close, so
            // the DLL is disconnected at most once.
            if (timer != null)
            {
                timer.Dispose();
                PCTAPI_Disconnect();
            }
            timer = null;
        }

        /// <summary>
        /// Starts the timer for receiving card reader events
        /// </summary>
        public void Enable()
        {
            // Does nothing once Close has run; Disable below behaves the same.
            if (timer != null) timer.Start();
        }

        /// <summary>
        /// Stops the timer for receiving card reader events
        /// </summary>
        public void Disable()
        {
            if (timer != null) timer.Stop();
        }

        /// <summary>
        /// Callback, when reader found the first card.
        /// </summary>
        public event CardReaderEvent CardEvent;

        public Int32 Index
        {
            get { return index; }
            set { index = value; }
        }

        /// <summary>
        /// Converts DLL error codes to string
        /// </summary>
        /// <param name="errorCode">Code from the DLL function</param>
        private String ErrorCodeText(Int32 errorCode)
        {
            // Every message starts with the numeric code; any code without a case below gets the
            // generic unknown-response text.
            String ret = Trl.T("SAECO Error {0}!\n", errorCode);
            switch (errorCode)
            {
                case PCTAPI_ERROR_CantOpenPort:
                    ret += Trl.T("Can't open port"); break;
                case PCTAPI_ERROR_Timeout:
                    ret += Trl.T("Timeout"); break;
                case PCTAPI_ERROR_BadChecksum:
                    ret += Trl.T("Bad checksum"); break;
                case PCTAPI_ERROR_CommunicationError:
                    ret += Trl.T("Communication error"); break;
                case PCTAPI_ERROR_EPROMError:
                    ret += Trl.T("EPROM error"); break;
                case PCTAPI_ERROR_SM100Error:
                    ret += Trl.T("SM100 error"); break;
                case PCTAPI_ERROR_ModuleNotInitialised:
                    ret += Trl.T("Module not initialised"); break;
                case PCTAPI_ERROR_NoCardInField:
                    ret += Trl.T("No card in field"); break;
                case PCTAPI_ERROR_GeneralWriteError:
                    ret += Trl.T("General write error"); break;
                case PCTAPI_ERROR_WrongTarget:
                    ret += Trl.T("Wrong target"); break;
                case PCTAPI_ERROR_UserCardWithoutOrCorruptUserBlock:
                    ret += Trl.T("User card with no extended used block"); break;
                case PCTAPI_ERROR_BlackListedCard:
                    ret += Trl.T("Blacklisted card"); break;
                case PCTAPI_ERROR_OutDatedCard:
                    ret += Trl.T("Outdated card"); break;
                case PCTAPI_ERROR_CreditOverflow:
                    ret += Trl.T("Credit overflow"); break;
                case PCTAPI_ERROR_ProtocolError:
                    ret += Trl.T("Protocol error"); break;
                case PCTAPI_ERROR_ParameterError:
                    ret += Trl.T("Parameter error"); break;
                case PCTAPI_ERROR_OtherCommandActive:
                    ret += Trl.T("Other command active"); break;
                case PCTAPI_ERROR_NAK:
                    ret += Trl.T("Command not accepted"); break;
                case PCTAPI_ERROR_Unknown:
                    ret += Trl.T("Error unknown"); break;
                default:
                    ret += Trl.T("Unknown response!"); break;
            }
            return ret;
        }


        /// <summary>
        /// Formats the display text lines to the buffer string
        /// </summary>
        /// <param name="line1">The first line</param>
        /// <param name="line2">The second line</param>
        private void Display(String line1, String line2)
        {
            // Each line is cut to 18 characters and centred by left padding only: a 7-character
            // line gets (18-7)/2 = 5 leading spaces, giving 12 characters; a null line throws.
            if (line1.Length > 18) line1 = line1.Substring(0, 18);
            displayLine1 = line1.PadLeft((18 - line1.Length) / 2 + line1.Length, ' ');
            if (line2.Length > 18) line2 = line2.Substring(0, 18);
            displayLine2 = line2.PadLeft((18 - line2.Length) / 2 + line2.Length, ' ');
            // While polling is active the lines go to PollReader through executeDisplay, so the
            // DLL is called from the poll callback; otherwise they are sent straight away.
            if (timer.Active)
                executeDisplay = true;
            else
                PCTAPI_SetDisplay(displayLine1, displayLine2);
        }

        /// <summary>
        /// Prepares ejecting, if possible. Always succeeds.
        /// </summary>
        /// <returns>True if the card is ejectable</returns>
        public Boolean Eject()
        {
            // Returns true only when no card is known, showing the put-card prompt; with a card
            // present it shows the remove prompt and the stored balance and returns false.
            if (lastCardData.CardID == NoCard)
            {
                Display(Trl.TC("Please put the"), Trl.TC("card on the reader"));
                return true;
            }
            Display(Trl.TC("Remove the card"), Trl.TC("Balance: {0:N}", lastCardData.Credit / scaleFactor));
            return false;
        }

        /// <summary>
        /// Writes balance and date to card
        /// </summary>
        /// <param name="info">Card information</param>
        public void CardWrite(CardInfo info)
        {
            // Display parameters
            object param = info["SendPulse"];
            // The keys are checked in the order SendPulse, Display, Beep, and the first one found
            // is queued for PollReader and ends the call without any card write. SendPulse must
            // hold "led,length", e.g. "2,500" gives LED 2 lit for 500 ms; a missing comma or
            // non-numeric part throws.
            if (param != null)
            {
                String[] p = param.ToString().Split(',');
                pulseLed = Byte.Parse(p[0]);
                pulseLength = int.Parse(p[1]);
                executePulse = true;
                return;
            }

            param = info["Display"];
            if (param != null)
            {
                // Must contain a newline, or p[1] throws; unlike Display() these lines are neither
                // cut to 18 characters nor centred.
                String[] p = param.ToString().Split('\n');
                displayLine1 = p[0];
                displayLine2 = p[1];
                executeDisplay = true;
                return;
            }

            // Beep
            param = info["Beep"];
            if (param != null)
            {
                executeBuzzer = true;
                return;
            }

            // Remembered so the finally block restarts polling only if it was running before.
            Boolean wasActive = timer.Active;
            try
            {
                // Abort is the default result; only the no-card-in-field write error below changes
                // it to Choose.
                info.WriteContinueResult = CardInfo.WriteContinue.Abort;
                if (!timer.Stop()) info.WriteCardResult = CardInfo.WriteResult.NoAnswer;
                else
                {
                    UInt32 cardID;
                    UInt32 userCode;
                    Byte userFlag;

                    // Re-reads the card with polling stopped so the write goes to the card the
                    // caller read; the ID is compared as its decimal string.
                    Int32 rc = PCTAPI_IsCardInField(out cardID, out userCode, out userFlag);
                    if (rc != PCTAPI_OK)
                        info.WriteCardResult = CardInfo.WriteResult.CardNotPresent;
                    else
                    if (info.CardID != cardID.ToString())
                        info.WriteCardResult = CardInfo.WriteResult.CardIsDifferent;
                    else
                    {
                        // Converting to UInt32 throws on a negative or too-large balance; the
                        // finally block still restarts the timer if it was running.
                        UInt32 newCredit = Decimal.ToUInt32(info.NewBalance * scaleFactor);
                        // Shows newCredit / scaleFactor, the value actually written after
                        // truncation: with factor 100, a balance of 12.345 becomes 1234 and shows
                        // 12.34.
                        Display(Trl.TC("Please wait!"), Trl.TC("New balance: {0:N}", newCredit / scaleFactor));
                        rc = PCTAPI_WriteCredit(cardID, newCredit);
                        if (rc != PCTAPI_OK)
                        {
                            // Any failed write gives two beeps, a successful one a single beep
                            // below.
                            PCTAPI_SetBuzzer(PCTAPI_Buzzer_Beep);
                            PCTAPI_SetBuzzer(PCTAPI_Buzzer_Beep);
                        }

                        switch (rc)
                        {
                            case PCTAPI_OK:
                                info.WriteCardResult = CardInfo.WriteResult.WriteOk;
                                // Keeps the stored balance in step with the card so Eject shows
                                // the new value.
                                lastCardData.Credit = newCredit;
                                PCTAPI_SetBuzzer(PCTAPI_Buzzer_Beep);
                                break;
                            case PCTAPI_ERROR_NoCardInField:
                                info.WriteCardResult = CardInfo.WriteResult.CardNotPresent;
                                info.WriteContinueResult = CardInfo.WriteContinue.Choose;
                                break;
                            case PCTAPI_ERROR_WrongTarget:
                                info.WriteCardResult = CardInfo.WriteResult.CardIsDifferent;
                                break;
                            default:
                                info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                                info.WriteErrorMessage = ErrorCodeText(rc);
                                break;
                        }
                    }
                }
            }
            finally
            {
                // Runs after every path, including an exception from the credit conversion or the
                // DLL.
                if (wasActive) timer.Start();
            }
        }

        #endregion

        #region Polling

        /// <summary>
        /// Polling procedure for the card reader detects card change and executes set commands
        /// </summary>
        /// <param name="state">This</param>
        private void PollReader(object state)
        {
            // Show display
            if (executeDisplay)
            {
                // Flags are cleared before the DLL call, so a request arriving during the call is
                // kept for the next tick.
                executeDisplay = false;
                PCTAPI_SetDisplay(displayLine1, displayLine2);
            }

            // Execute beep
            if (executeBuzzer)
            {
                executeBuzzer = false;
                PCTAPI_SetBuzzer(PCTAPI_Buzzer_Beep);
            }

            // Lights the LED, blocks the poll callback for pulseLength ms, then turns it off; if
            // either call fails the flag is set again, and the whole pulse, lighting included, is
            // retried on the next tick.
            if (executePulse) {
                executePulse = false;
                Trace.Trc("SAECO: SendPulse Led={0}, Length={1}", pulseLed, pulseLength);
                // Switch on the LED
                Int32 rc = PCTAPI_SetLED(pulseLed, PCTAPI_Buzzer_On);
                // If successful, wait and switch it off
                if (rc == PCTAPI_OK) {
                    Thread.Sleep(pulseLength);
                    rc = PCTAPI_SetLED(pulseLed, PCTAPI_Buzzer_Off);
                }
                // If the Led is busy try it later
                if (rc != PCTAPI_OK)
                    executePulse = true;
            }
            // Test if card is present
            UInt32 cardID;
            UInt32 userCode;
            Byte userFlag;
            // Card detection runs after the queued commands on every tick.
            Int32 ret = PCTAPI_IsCardInField(out cardID, out userCode, out userFlag);
            if (ret == PCTAPI_OK)
            {
                // A card already reported is skipped, so each card raises CardEvent once until it
                // leaves.
                if (lastCardData.CardID != cardID)
                {
                    PCTAPI_CardData cardData;
                    PCTAPI_MoreCardData moreCardData;

                    // Read and send CardEvent
                    if (PCTAPI_ReadCardData(out cardData) == PCTAPI_OK &&
                        PCTAPI_ReadMoreCardData(cardID, out moreCardData) == PCTAPI_OK)
                    {
                        // The track is SAECO plus the user code padded to 10 digits (code 42 gives
                        // SAECO0000000042); cash and maximum balances are divided by scaleFactor.
                        CardInfo reading = new CardInfo(index, true)
                        {
                            Tracks = {[0] = $"SAECO{cardData.UserCode:0000000000}"},
                            CardID = cardID.ToString(),
                            CashBalance = cardData.Credit / scaleFactor,
                            VoucherBalance = 0,
                            BonusBalance = 0,
                            CardPricelevelCode = moreCardData.CostLevel,
                            MaxCashBalance = pctInfo.MaxCardCredit / scaleFactor,
                            MaxBonusBalance = 0,
                            MaxVoucherBalance = 0
                        };

                        if (extraSegmentType == 1)
                        {
                            Byte segment = 14;
                            Byte length = 10;
                            Byte crc = 0;
                            Byte[] search = { 28, 0, 0xFF, 8 };
                            Byte[] data = new Byte[32];

                            UInt32 dataOk;
                            ret = PCTAPI_SearchForData(cardID, search, (byte) search.Length, segment, length, crc, data, out dataOk);
                            Trace.Trc("SAECO: SearchForData ID={0} rc={1}, dataOK={2}", cardID, ret, dataOk);
                            // These three codes keep the user-code track; any other error returns
                            // before lastCardData is set, so the card is retried next tick without
                            // an event.
                            if (ret == PCTAPI_ERROR_NAK || ret == PCTAPI_ERROR_SegmentNotFound || ret == PCTAPI_ERROR_UnsegmentedCard)
                            {
                                // Do not write error messages - it is not an error
                            }
                            else
                            if (ret != PCTAPI_OK)
                            {
                                return;
                            }
                            else
                            {
                                // The first 10 returned bytes become 20 hex digits, which replace
                                // the track unless they begin with eleven zeros.
                                String s = "";
                                for (int i = 0; i < 10; i++)
                                    s += $"{data[i]:X2}";
                                Trace.Trc("SAECO: ExtraTrack='{0}'", s);
                                if (!s.StartsWith("00000000000"))
                                    reading.Tracks[0] = $"SAECO{s}";
                            }
                        }
                        // Stored before the event so later ticks see this card as already
                        // reported.
                        lastCardData = cardData;
                        Display(Trl.TC("Card-Nr.{0:########0}", cardData.UserCode),
                            Trl.TC("Balance {0:#####0.00}", reading.CashBalance));
                        CardEvent(reading);
                    }
                }
            }
            else if (ret == PCTAPI_ERROR_NoCardInField && lastCardData.CardID != NoCard)
            {
                Display("", "");
                Trace.Trc("SAECO: Card removed");
                lastCardData.CardID = NoCard;
                // A null reading tells subscribers that the card has left.
                CardEvent(null);
            }
        }
        #endregion
    }
}
