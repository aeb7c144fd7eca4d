/*
 * Connects a Saeco card reader through native pctapi2.dll calls, turns cards placed on it into
 * CardInfo events, and writes new credit back to them. The constructor reads its settings,
 * connects to the port, checks the DLL version and creates a poll timer. On each tick PollReader
 * first carries out display, buzzer and LED requests left for it in volatile flags, then reads the
 * card and raises CardEvent with a filled CardInfo for a newly seen card, or with null once the
 * card leaves. CardWrite stops polling, re-reads the card to confirm its id, writes the credit as
 * integer hundredths and then restarts the timer.
 */
using System;
using System.Threading;
using System.Runtime.InteropServices;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.CardReaders
{
    // Saeco card reader
    // Version 2 of the interface using pctapi2.dll
    
    public class CardReaderSaeco2 : ICardReader
    {
        /// <summary>
        /// Selects which card info byte becomes CardPricelevelCode; it is set once from the
        /// "Pricelevel" setting and read in PollReader.
        /// </summary>
        private enum CategoryField
        {
            PriceList = 0,
            UserGroup = 1,
            SubUserGroup = 2,
            UserSubUser = 3
        }

        /// <summary>
        /// Pack = 1 with sequential layout keeps the fields byte-adjacent in declaration order, so
        /// the native call fills them directly; reordering or resizing any field shifts every field
        /// after it.
        /// </summary>
        [ StructLayout( LayoutKind.Sequential, Pack = 1 )]
        private struct PCTAPI2_APIVersionInformation
        {
            /// <summary>
            /// ByValTStr with SizeConst 32 marshals a fixed 32-character inline buffer, not a
            /// pointer.
            /// </summary>
            [ MarshalAs(UnmanagedType.ByValTStr, SizeConst=32) ]
            public string Copyright;
            [ MarshalAs(UnmanagedType.ByValTStr, SizeConst=32) ]
            public string VersionText;
            public UInt16 VersionHigh;
            public UInt16 VersionLow;
            public UInt16 VersionSub;
        }

        /// <summary>
        /// Filled by PCTAPI2_ReadCardData; Credit is in hundredths of the currency unit, and
        /// PollReader only acts on the card when AllOk is nonzero.
        /// </summary>
        [ StructLayout( LayoutKind.Sequential, Pack = 1 )]
        private struct PCTAPI2_CardData
        {
            public UInt32 CardID;	
            public UInt32 UserID;	
            public Int32 Credit;			
            public byte CardType;		
            public byte CardSubType;
            public UInt32 AllOk;
            public UInt32 CreditNotValid;
            public UInt32 OutOfDate;
            public UInt32 CreditOverflow;
            public UInt32 CreditUnderflow;
            public UInt32 WrongCurrency;
            public UInt32 AUTHBlockNotvalid;
        }

        /// <summary>
        /// Filled by PCTAPI2_ReadCardData_Info for one CardID; PriceList, UserGroup and
        /// SubUserGroup are the candidates for the price level code.
        /// </summary>
        [ StructLayout( LayoutKind.Sequential, Pack = 1 )]
        private struct PCTAPI2_CardData_Info
        {
            public byte PriceList;
            public byte UserGroup;
            public byte SubUserGroup;
            public UInt32 CostCenter;
            public PCTAPI2_Date StartValidityDate;	
            public PCTAPI2_Date EndValidityDate;
        }

        /// <summary>
        /// Nested by value in PCTAPI2_CardData_Info, so its size (two bytes plus a UInt16) is part
        /// of that struct's layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct PCTAPI2_Date
        {
            public byte Day;
            public byte Month;
            public UInt16 Year;
        }

        /// <summary>
        /// Read once in the constructor; MaxCardCredit later sets MaxCashBalance for every card.
        /// </summary>
        [ StructLayout( LayoutKind.Sequential, Pack = 1 )]
        private struct PCTAPI2_PCTInformation
        {
            public Int32 MaxCardCredit;
            public Int32 MinCardCredit;
            public UInt16 ActualCurrencyCode;
            public byte SoftwareVersionHigh;
            public byte SoftwareVersionLow;
            public byte ExtraHardware;
            public UInt32 _Filler;
        }

        /// <summary>
        /// Every native call returns an int status; 0 means success, and the codes below are mapped
        /// to text by ErrorCodeText.
        /// </summary>
        private const int PCTAPI2_OK = 0;

        private const int PCTAPI2_ERROR_CantOpenPort                       = 1;
        private const int PCTAPI2_ERROR_Timeout                            = 2;
        private const int PCTAPI2_ERROR_BadChecksum                        = 3;
        private const int PCTAPI2_ERROR_CommunicationError		           = 9;
        private const int PCTAPI2_ERROR_EPROMError				           = 10;
        private const int PCTAPI2_ERROR_SM100Error				           = 11;
        private const int PCTAPI2_ERROR_ModuleNotInitialised               = 12;
        private const int PCTAPI2_ERROR_CardNotInField                     = 20;
        private const int PCTAPI2_ERROR_GeneralReadWriteError              = 21;
        private const int PCTAPI2_ERROR_WrongTarget			               = 22;
        private const int PCTAPI2_ERROR_CreditOverflow			           = 23;
        private const int PCTAPI2_ERROR_CreditUnderflow			           = 24;
        private const int PCTAPI2_ERROR_WrongCardType			           = 25;
        private const int PCTAPI2_ERROR_SegmentNotFound			           = 28;
        private const int PCTAPI2_ERROR_NAK                                = 29;
        private const int PCTAPI2_ERROR_PINOKButMustBeChanged	           = 40;
        private const int PCTAPI2_ERROR_PINWrong				           = 41;
        private const int PCTAPI2_ERROR_TooMuchWrongPINs			       = 42;
        private const int PCTAPI2_ERROR_PINCantBeChanged			       = 43;
        private const int PCTAPI2_ERROR_CardWithoutPIN			           = 44;
        private const int PCTAPI2_ERROR_PINInUnknownFormat		           = 45;
        private const int PCTAPI2_ERROR_ProtocolError				       = 90;
        private const int PCTAPI2_ERROR_ParameterError			           = 91;
        private const int PCTAPI2_ERROR_OtherCommandActive		           = 92;
        private const int PCTAPI2_ERROR_Unknown					           = 99;

        /// <summary>
        /// Matched against CardType and CardSubType only to build the trace text in PollReader;
        /// they do not change how a card is handled.
        /// </summary>
        private const int PCTAPI2_CardType_User                            = 0x10;
        private const int PCTAPI2_CardSubType_User_Normal                  = 0;
        private const int PCTAPI2_CardSubType_User_Guest                   = 1;
        private const int PCTAPI2_CardSubType_User_CostCenter              = 5;
        private const int PCTAPI2_CardSubType_User_Foreigner               = 8;
        private const int PCTAPI2_CardSubType_User_Special                 = 9;

        private const int PCTAPI2_CardType_Credit                          = 0x11;
        private const int PCTAPI2_CardType_Joker                           = 0x12;
        private const int PCTAPI2_CardType_Technican                       = 0x13;
        private const int PCTAPI2_CardType_System                          = 0x30;
        private const int PCTAPI2_CardSubType_System_System                = 2;
        private const int PCTAPI2_CardSubType_System_GenerateAuditData     = 3;
        private const int PCTAPI2_CardSubType_System_MoneyTaking           = 4;

        /// <summary>
        /// Command byte passed to PCTAPI2_SetBuzzer for one beep; CardWrite sends it twice on a
        /// failed write and once on success.
        /// </summary>
        private const byte PCTAPI2_Buzzer_Beep = 2;

        /// <summary>
        /// Readonly and filled in the constructor before the version check; VersionHigh, VersionLow
        /// and VersionSub are combined into one number there.
        /// </summary>
        private readonly PCTAPI2_APIVersionInformation apiInfo;
        private PCTAPI2_PCTInformation pctInfo;
        private PollTimer timer;
        /// <summary>
        /// Last accepted card; CardID holds NoCard while no card is present, which is what
        /// PollReader and Eject test.
        /// </summary>
        private PCTAPI2_CardData lastCardData;
        private const UInt32 NoCard = 0xFFFFFFFF;

        /// <summary>
        /// readerAliveFailures counts consecutive failed alive checks and is reset on the first
        /// success; readerAliveSkip counts polls between checks.
        /// </summary>
        private int readerAliveFailures;
        private int readerAliveSkip;

        /// <summary>
        /// Divisor between the reader's integer credit and decimal balances; set to 100 only after
        /// PCTAPI2_GetPCTInformation succeeds, since the constructor throws otherwise.
        /// </summary>
        private readonly decimal scaleFactor;

        public event CardReaderEvent CardEvent;

        private readonly bool readOnly;     // Read only card reader

        /// <summary>
        /// Hand-off flags between callers and the poll thread: a caller stores the data and sets
        /// the flag, and PollReader clears the flag and performs the call on its next tick.
        /// volatile makes each write visible to the other thread.
        /// </summary>
        private volatile bool executeDisplay = false;
        private volatile string displayLine1;
        private volatile string displayLine2;
        private volatile bool executeBuzzer;

        /// <summary>
        /// Pending LED pulse: pulseLed is the LED number and pulseLength the on-time in
        /// milliseconds passed to Thread.Sleep.
        /// </summary>
        private volatile bool executePulse;
        private volatile byte pulseLed;
        private volatile int  pulseLength;

        private int    index;
        public  int    Index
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
        /// Chosen once in the constructor and read in PollReader when the card is not read-only.
        /// </summary>
        private readonly CategoryField pricelevelField;

        /// <summary>
        /// Order matters: the settings are parsed before connecting, so a bad price level throws
        /// with no port open; every failure after a successful connect disconnects before throwing;
        /// the timer exists before Eject so that Display can query it.
        /// </summary>
        public CardReaderSaeco2( IniValue param )
        {
            // Marks "no card" before Eject runs, so the first display is the put-card prompt.
            lastCardData.CardID = NoCard;

            PCTAPI2_GetAPIVersionInformation( out apiInfo );
            Trace.Log( "SAECO PCTAPI32.DLL: Version={0}.{1:00}{2}", apiInfo.VersionHigh, apiInfo.VersionLow, apiInfo.VersionSub );

            // Matched case-insensitively via ToUpper; the default is PriceList, and any other text
            // throws ArgumentException.
            string pricelevel = param.ValueOf("Pricelevel","PriceList").ToUpper();
            switch (pricelevel)
            {
                case "PRICELIST": // card field pricelist
                    pricelevelField = CategoryField.PriceList;
                    break;
                case "USERGROUP":  // card field user group
                    pricelevelField = CategoryField.UserGroup;
                    break;
                case "SUBUSERGROUP": // card field sub user group
                    pricelevelField = CategoryField.SubUserGroup;
                    break;
                case "BOTHUSERANDSUBUSER": // card fields user group (first 2 digits) and sub user group
                    pricelevelField = CategoryField.UserSubUser;
                    break;
                default:
                    throw new ArgumentException("Invalid pricelevel field " + pricelevel);
            }
            // Only "YES" in any letter case makes the reader read-only; any other value leaves it
            // writable.
            readOnly = param.ValueOf("ReadOnly","NO").ToUpper() == "YES";

            string portName        = param.ValueOf("Port", null );
            // Takes everything after the first three characters as the port number, e.g. "COM3"
            // gives "3" and byte 3; Convert.ToByte throws for values outside 0..255.
            int err = PCTAPI2_Connect( Convert.ToByte( portName.Substring(3,portName.Length-3) ));
            if( err == PCTAPI2_OK )
            {
                uint serialNumber;
                // The serial number is only logged; a failure here does not stop initialisation.
                if( PCTAPI2_GetPCTSerialNumber( out serialNumber ) == PCTAPI2_OK )
                    Trace.Log("SAECO: PCT Serial number={0}", serialNumber );
                
                err = PCTAPI2_GetPCTInformation( out pctInfo );
                if( err == PCTAPI2_OK )
                {
                    Trace.Log("SAECO: Reader version:{0}.{1:00}, Currency:{2}, MaxCredit:{3}, MinCredit:{4}", pctInfo.SoftwareVersionHigh, pctInfo.SoftwareVersionLow, pctInfo.ActualCurrencyCode, pctInfo.MaxCardCredit, pctInfo.MinCardCredit );
                    scaleFactor = 100;
                }
                else
                {
                    PCTAPI2_Disconnect();
                    throw new ApplicationException( ErrorCodeText(err) );
                }
                   
                // Packs the version into one comparable number, e.g. 1.03 with sub 0 gives 100000
                // + 300 + 0 = 100300, which passes, while 1.02 with sub 5 gives 100205 and is
                // refused.
                if( apiInfo.VersionHigh*100000 + apiInfo.VersionLow*100 + apiInfo.VersionSub < 100300 )
                {
                    PCTAPI2_Disconnect();
                    throw new ApplicationException( string.Format("Saeco reader initialization error!\nPCTAPI32.DLL version present:{0}.{1:00}{2}\nRequired: 1.03",apiInfo.VersionHigh,apiInfo.VersionLow,apiInfo.VersionSub) );
                }
                timer = new PollTimer( PollReader, this, "Card Reader Saeco", 1000, 100);
                // Nothing has been read yet, so Eject takes its no-card branch and shows the
                // put-card prompt.
                Eject();
                Trace.Log("SaecoReader created");
            }
            else
                throw new ApplicationException( ErrorCodeText(err) );
        }

        ~CardReaderSaeco2()
        {
            Close();
        }

        /// <summary>
        /// Repeated calls are harmless: timer is set to null, so the timer is disposed and the port
        /// disconnected only on the first call.
        /// </summary>
        public void Close()
        {
            if ( timer != null ) {
                timer.Dispose();
                PCTAPI2_Disconnect();
            }
            timer = null;
        }

        /// <summary>
        /// Enable and Disable do nothing after Close, because timer is null then.
        /// </summary>
        public void Enable()
        {
            if ( timer != null )
                timer.Start();
        }

        public void Disable()
        {
            if ( timer != null )
                timer.Stop();
        }

        #region SAECO functions

        [DllImport("pctapi2.dll")]
        private static extern int PCTAPI2_Connect( byte port );

        [DllImport("pctapi2.dll")]
        private static extern int PCTAPI2_Disconnect();

        /// <summary>
        /// Used by PollReader with one retry as a liveness check; any non-OK result counts as a
        /// failure.
        /// </summary>
        [DllImport("pctapi2.dll")]
        private static extern int PCTAPI2_IsAlive( int numRetries );
        
        [DllImport("pctapi2.dll")]
        private static extern void PCTAPI2_GetAPIVersionInformation( out PCTAPI2_APIVersionInformation PCTVersionInformation );

        [DllImport("pctapi2.dll")]
        private static extern int PCTAPI2_GetPCTInformation( out PCTAPI2_PCTInformation PCTInformation );
        
        [DllImport("pctapi2.dll")]
        private static extern int PCTAPI2_GetPCTSerialNumber( out uint serialNumber);
        
        [DllImport("pctapi2.dll")]
        private static extern int PCTAPI2_ReadCardData( out PCTAPI2_CardData cardData );
        
        /// <summary>
        /// dataOk reports whether the info block is valid; PollReader treats a zero value like a
        /// failed call and ignores the card on that tick.
        /// </summary>
        [DllImport("pctapi2.dll")]
        private static extern int PCTAPI2_ReadCardData_Info( UInt32 CardID, out PCTAPI2_CardData_Info cardData_Info, out int dataOk );

        /// <summary>
        /// Writes an absolute new credit, not a delta, to the card with the given id and returns
        /// the reader's transaction number.
        /// </summary>
        [DllImport("pctapi2.dll")]
        private static extern int PCTAPI2_WriteCredit( UInt32 cardID, Int32 newCredit, out UInt16 transactionNumber );

        [DllImport("pctapi2.dll")]
        private static extern int PCTAPI2_SetDisplay( [ MarshalAs( UnmanagedType.LPStr ) ] string line1, [ MarshalAs( UnmanagedType.LPStr ) ] string line2 );

        [DllImport("pctapi2.dll")]
        private static extern int PCTAPI2_SetBuzzer( byte command );

        /// <summary>
        /// PollReader uses command 1 to switch the LED on and 0 to switch it off.
        /// </summary>
        [DllImport("pctapi2.dll")]
        private static extern int PCTAPI2_SetLED( byte led, byte command );

        #endregion

        /// <summary>
        /// Builds a header containing the numeric code and appends a translated description, e.g.
        /// code 2 yields "SAECO Error 2!\n" followed by "Timeout"; codes not listed get "Unknown
        /// response!".
        /// </summary>
        private string ErrorCodeText( int errorCode )
        {
            string Result = Trl.T("SAECO Error {0}!\n", errorCode );
            switch ( errorCode )
            {
                case PCTAPI2_ERROR_CantOpenPort :
                    Result += Trl.T("Can't open port");
                    break;
                case PCTAPI2_ERROR_Timeout :
                    Result += Trl.T("Timeout");
                    break;
                case PCTAPI2_ERROR_BadChecksum :
                    Result += Trl.T("Bad checksum");
                    break;
                case PCTAPI2_ERROR_CommunicationError :               
                    Result += Trl.T("Communication error");
                    break;
                case PCTAPI2_ERROR_EPROMError :				          
                    Result += Trl.T("EPROM error");
                    break;
                case PCTAPI2_ERROR_SM100Error :				          
                    Result += Trl.T("SM100 error");
                    break;
                case PCTAPI2_ERROR_ModuleNotInitialised :             
                    Result += Trl.T("Module not initialised");
                    break;
                case PCTAPI2_ERROR_CardNotInField :                   
                    Result += Trl.T("Card not in field");
                    break;
                case PCTAPI2_ERROR_GeneralReadWriteError :            
                    Result += Trl.T("General read/write error");
                    break;
                case PCTAPI2_ERROR_WrongTarget :			          
                    Result += Trl.T("Wrong target");
                    break;
                case PCTAPI2_ERROR_CreditOverflow :			          
                    Result += Trl.T("Credit overflow");
                    break;
                case PCTAPI2_ERROR_CreditUnderflow :			      
                    Result += Trl.T("Credit underflow");
                    break;
                case PCTAPI2_ERROR_WrongCardType :			          
                    Result += Trl.T("Wrong card type");
                    break;
                case PCTAPI2_ERROR_SegmentNotFound :			      
                    Result += Trl.T("Segment not found");
                    break;
                case PCTAPI2_ERROR_NAK :                              
                    Result += Trl.T("Command not accepted");
                    break;
                case PCTAPI2_ERROR_PINOKButMustBeChanged :	          
                    Result += Trl.T("Pin OK, but must be changed");
                    break;
                case PCTAPI2_ERROR_PINWrong :				          
                    Result += Trl.T("PIN wrong");
                    break;
                case PCTAPI2_ERROR_TooMuchWrongPINs :			      
                    Result += Trl.T("Too many wrong PINs");
                    break;
                case PCTAPI2_ERROR_PINCantBeChanged :			      
                    Result += Trl.T("PIN can't be canged");
                    break;
                case PCTAPI2_ERROR_CardWithoutPIN :			          
                    Result += Trl.T("Card without PIN");
                    break;
                case PCTAPI2_ERROR_PINInUnknownFormat :		          
                    Result += Trl.T("PIN in unknown format");
                    break;
                case PCTAPI2_ERROR_ProtocolError :				      
                    Result += Trl.T("Protocol error");
                    break;
                case PCTAPI2_ERROR_ParameterError :			          
                    Result += Trl.T("Parameter error");
                    break;
                case PCTAPI2_ERROR_OtherCommandActive :		          
                    Result += Trl.T("Other command active");
                    break;
                case PCTAPI2_ERROR_Unknown :					      
                    Result += Trl.T("Error unknown");
                    break;
                default:
                    Result += Trl.T("Unknown response!");
                    break;
            }
            return Result;
        }
     
        //--- local functions

        private void Display( string line1, string line2 )
        {
            // Each line is cut to 18 characters and then centred by left padding with half the
            // free space, rounded down: "Remove the card" (15) gets (18 - 15) / 2 = 1 leading
            // space.
            if ( line1.Length > 18 )
                line1 = line1.Substring(0,18);
            displayLine1 = line1.PadLeft( ( 18 - line1.Length )/2 + line1.Length, ' ');

            if ( line2.Length > 18 )
                line2 = line2.Substring(0,18);
            displayLine2 = line2.PadLeft( ( 18 - line2.Length )/2 + line2.Length, ' ');
            // While polling runs, the native call is left to the poll thread through
            // executeDisplay, so the two threads do not talk to the reader at once; otherwise the
            // display is set directly here.
            if ( timer.Active )
            {
                executeDisplay = true;
                return;
            }
            PCTAPI2_SetDisplay( displayLine1, displayLine2 );
        }

        /// <summary>
        /// Returns true when there is no current card or more than three alive checks in a row have
        /// failed, showing the put-card prompt; returns false when a card is still present and asks
        /// for its removal.
        /// </summary>
        public bool Eject()
        {
            if ( lastCardData.CardID == NoCard || this.readerAliveFailures > 3 )
            {
                Display( Trl.TC("Please put the"), Trl.TC("card on the reader") );
                return true;
            }
            else
            {
                // Read-only readers never hold a trusted balance here, so only writable readers
                // show lastCardData.Credit, e.g. 1250 / 100 displays as 12.50.
                if ( readOnly )
                    Display( Trl.TC("Remove the card"), "" );
                else
                    Display( Trl.TC("Remove the card"), Trl.TC("Balance: {0:N}", lastCardData.Credit / scaleFactor) );
            }
            return false;
        }

        /// <summary>
        /// Handles the first request key found in this order: SendPulse, Display, Beep, and only if
        /// none is present an actual credit write. Each of the first three just queues work for
        /// PollReader and returns without touching WriteCardResult.
        /// </summary>
        public void CardWrite(CardInfo info)
        {
            // Expects "led,length", e.g. "2,500" pulses LED 2 for 500 ms; byte.Parse and int.Parse
            // throw on other text.
            Object o = info["SendPulse"];
            if ( o != null ) {
                string[] arg = o.ToString().Split(',');
                this.pulseLed    = byte.Parse(arg[0]);
                this.pulseLength = int.Parse(arg[1]);
                this.executePulse = true;
                return;
            }

            // Lines split on '\n' go to the display unpadded and untruncated, unlike Display, and
            // they are shown only on the next poll tick.
            Object d = info["Display"];
            if ( d != null )
            {
                string[] lines = d.ToString().Split('\n');
                this.displayLine1 = lines[0];
                this.displayLine2 = lines[1];

                this.executeDisplay = true;
                return;
            }

            Object b = info["Beep"];
            if ( b != null )
            {
                this.executeBuzzer = true;
                return;
            }

            // Checked after the command keys, so a read-only reader still accepts pulse, display
            // and beep requests.
            if ( readOnly )
            {
                info.WriteCardResult = CardInfo.WriteResult.ReadOnly;
                return;
            }

            // Remembered before stopping so that the finally block restarts polling only if it was
            // running when the write began.
            bool wasActive = timer.Active;
            try 
            {
                info.WriteContinueResult = CardInfo.WriteContinue.MustContinue;
            
                // Polling must be halted so the poll thread does not talk to the reader during the
                // write. If it cannot be stopped, the write is refused. The finally block restarts
                // the timer, if it was running, in every case, including this early return.
                if ( ! timer.Stop() )
                {
                    info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                    return;
                }

                // Re-reads the card with polling halted so the credit goes only to the card the
                // caller identified; CardID is compared as its decimal string, the same form
                // PollReader stored in info.CardID.
                PCTAPI2_CardData cardData;
                int d1 = PCTAPI2_ReadCardData( out cardData );
                if( d1 != PCTAPI2_OK )
                {
                    info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                    return;
                }
                if (info.CardID != cardData.CardID.ToString()) 
                {
                    info.WriteCardResult = CardInfo.WriteResult.CardIsDifferent;
                    return;
                }

                // decimal.ToInt32 drops the fraction toward zero, so 12.345 becomes 1234.5 and
                // then 1234 hundredths; a balance outside the Int32 range throws
                // OverflowException, and the finally block still restarts the timer.
                Int32 newCredit = decimal.ToInt32(info.NewBalance * scaleFactor );
                Display( Trl.TC("Please wait!"), Trl.TC("New balance: {0:N}", newCredit / scaleFactor) );
      
                ushort transactionNumber;
                int d2 = PCTAPI2_WriteCredit( cardData.CardID, newCredit, out transactionNumber );
                // Any failed write gives two beeps here; a successful one gives a single beep in
                // the OK case below.
                if ( d2 != 0 )
                {
                    PCTAPI2_SetBuzzer( PCTAPI2_Buzzer_Beep );
                    PCTAPI2_SetBuzzer( PCTAPI2_Buzzer_Beep );
                }

                switch ( d2 )
                {
                    case PCTAPI2_OK :
                        info.WriteCardResult = CardInfo.WriteResult.WriteOk;
                        // An OperationNum of 0 marks a fresh operation that takes the transaction
                        // number; otherwise the number is recorded as the delete operation.
                        if( info.OperationNum == 0 )
                            info.OperationNum = transactionNumber;
                        else
                            info.DeleteOperationNum = transactionNumber;
                        // Keeps the cached credit in step with the card so that Eject shows the
                        // written balance.
                        lastCardData.Credit = newCredit;
                        PCTAPI2_SetBuzzer( PCTAPI2_Buzzer_Beep );
                        break;
                    // Only a card that left the field is reported with Choose; every other outcome
                    // keeps the MustContinue set at the top.
                    case PCTAPI2_ERROR_CardNotInField :
                        info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                        info.WriteContinueResult = CardInfo.WriteContinue.Choose;
                        break;
                    case PCTAPI2_ERROR_WrongTarget :
                        info.WriteCardResult = CardInfo.WriteResult.CardIsDifferent;
                        break;
                    default :
                        info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                        info.WriteErrorMessage = ErrorCodeText( d2 );
                        break;
                }
            }
            finally 
            {
                if (wasActive) timer.Start();
            }
        }

        /// <summary>
        /// Runs on the poll timer's thread. Queued display, buzzer and LED work comes first, then
        /// the periodic alive check, then the card read.
        /// </summary>
        private void PollReader( object state )
        {
            // Each flag is cleared before the native call, so a request set again while that call
            // runs is kept for the next tick.
            if( this.executeDisplay )
            {
                this.executeDisplay = false;
                PCTAPI2_SetDisplay( displayLine1, displayLine2 );
            }

            if( this.executeBuzzer )
            {
                this.executeBuzzer = false;
                PCTAPI2_SetBuzzer( PCTAPI2_Buzzer_Beep );
            }

            // Blocks this poll for pulseLength milliseconds while the LED is on; if either LED
            // call fails the flag is set again, so the whole pulse is retried on the next tick.
            if( this.executePulse )
            {
                this.executePulse = false; 
                Trace.Trc("SAECO: SendPulse Led={0}, Length={1}", pulseLed, pulseLength );
                int r = PCTAPI2_SetLED(pulseLed, 1);
                if ( r == PCTAPI2_OK )
                {
                    Thread.Sleep(pulseLength);
                    r = PCTAPI2_SetLED(pulseLed, 0);
                }
                if ( r != PCTAPI2_OK )
                    this.executePulse = true; 
            }
            
            PCTAPI2_CardData cardData;
            PCTAPI2_CardData_Info cardData_Info;
            int d;

            // The limit is the value of PCTAPI2_ERROR_CardNotInField (20), so IsAlive runs on
            // every 20th poll and the counter starts over.
            this.readerAliveSkip ++;
            if( this.readerAliveSkip >= PCTAPI2_ERROR_CardNotInField )
            {
                this.readerAliveSkip = 0;
                if( PCTAPI2_IsAlive(1) == PCTAPI2_OK )
                {
                    this.readerAliveFailures = 0;
                }
                else {
                    QUAVORIX.Core.Debug.Trace.Trc("SAECO: reader is not responding");
                    this.readerAliveFailures ++;
                }
            }

            // Three outcomes: OK with AllOk set is handled and returns; card not in field with a
            // card on record counts as a removal; any other result changes nothing.
            d = PCTAPI2_ReadCardData( out cardData );
            if ( d == PCTAPI2_OK )
            {
                if ( cardData.AllOk != 0 )
                {
                    int retData;
                    // A new card is accepted only when its id differs from the last one and its
                    // info block reads as valid; a card left on the reader raises no repeated
                    // events, and a failed info read is retried on later ticks because
                    // lastCardData is left unchanged.
                    if ( cardData.CardID != lastCardData.CardID && PCTAPI2_ReadCardData_Info( cardData.CardID, out cardData_Info, out retData ) == PCTAPI2_OK && retData != 0 )
                    {
                        lastCardData = cardData;

                        string CardType, CardSubType;

                        switch ( cardData.CardType )
                        {
                            case PCTAPI2_CardType_User :
                                CardType = "User";
                                break;
                            case PCTAPI2_CardType_Credit :
                                CardType = "Credit";
                                break;
                            case PCTAPI2_CardType_Joker :
                                CardType = "Joker";
                                break;
                            case PCTAPI2_CardType_Technican :
                                CardType = "Technician";
                                break;
                            case PCTAPI2_CardType_System :
                                CardType = "System";
                                break;
                            default :
                                CardType = cardData.CardType.ToString();
                                break;
                        }
                        switch ( cardData.CardSubType )
                        {
                            case PCTAPI2_CardSubType_User_Normal :
                                CardSubType = "User Normal";
                                break;
                            case PCTAPI2_CardSubType_User_Guest :
                                CardSubType = "User Guest";
                                break;
                            case PCTAPI2_CardSubType_User_CostCenter :
                                CardSubType = "User Costcenter";
                                break;
                            case PCTAPI2_CardSubType_User_Foreigner :
                                CardSubType = "User Foreigner";
                                break;
                            case PCTAPI2_CardSubType_User_Special :
                                CardSubType = "User Special";
                                break;
                            case PCTAPI2_CardSubType_System_System :
                                CardSubType = "System System";
                                break;
                            case PCTAPI2_CardSubType_System_GenerateAuditData :
                                CardSubType = "System Generate audit data";
                                break;
                            case PCTAPI2_CardSubType_System_MoneyTaking :
                                CardSubType = "System Money taking";
                                break;
                            default :
                                CardSubType = cardData.CardSubType.ToString();
                                break;
                        }
                        Trace.Trc("SAECO: CardType={0}, CardSubType={1}", CardType, CardSubType );
                        Trace.Trc("SAECO: CostCenter={0}", cardData_Info.CostCenter );
                        Trace.Trc("SAECO: UserGroup={0}", cardData_Info.UserGroup );
                        Trace.Trc("SAECO: SubUserGroup={0}", cardData_Info.SubUserGroup );
                        Trace.Trc("SAECO: Pricelist={0}", cardData_Info.PriceList );

                        CardInfo info = new CardInfo(this.Index, true);
                        // Ten-digit zero padding, e.g. CardID 42 and UserID 7 give
                        // "SAECO0000000042.0000000007".
                        info.Tracks[0] = String.Format("SAECO{0:0000000000}.{1:0000000000}", cardData.CardID, cardData.UserID);

                        // Read-only cards carry only the track and show the user number; CardID,
                        // balances and price level are left unset.
                        if ( readOnly )
                        {
                            Display( Trl.TC("Card-Nr.{0:########0}", cardData.UserID ), "" );
                        }
                        else
                        {
                            info.CardID = cardData.CardID.ToString();
                            
                            // Credit is in hundredths, e.g. 1250 becomes 12.50; voucher and bonus
                            // balances are always 0 for this reader.
                            info.CashBalance = cardData.Credit / scaleFactor;
                            info.VoucherBalance = 0;
                            info.BonusBalance = 0;

                            switch (this.pricelevelField)
                            {
                                case CategoryField.UserGroup :
                                    info.CardPricelevelCode = cardData_Info.UserGroup;
                                    break;
                                case CategoryField.SubUserGroup :
                                    info.CardPricelevelCode = cardData_Info.SubUserGroup;
                                    break;
                                case CategoryField.UserSubUser :
                                    // Combines both bytes, e.g. UserGroup 12 and SubUserGroup 5
                                    // give 12 * 1000 + 5 = 12005; since each byte is at most 255,
                                    // this never collides.
                                    info.CardPricelevelCode = cardData_Info.UserGroup*1000 + cardData_Info.SubUserGroup;
                                    break;
                                default :
                                    info.CardPricelevelCode = cardData_Info.PriceList;
                                    break;
                            }
                            // Math.Abs makes the maximum positive whatever sign the reader
                            // reports, then scales it like the credit.
                            info.MaxCashBalance = Math.Abs(pctInfo.MaxCardCredit) / scaleFactor;
                            info.MaxBonusBalance = 0;
                            info.MaxVoucherBalance = 0;

                            Display( Trl.TC("Card-Nr.{0:########0}", cardData.UserID ), Trl.TC("Balance {0:#####0.00}", info.CashBalance ) );
                        }
                        // Raised on the poll thread with the reader's Index, so subscribers run on
                        // that thread.
                        CardEvent( info );
                    }
                    return;
                }
            }
            else if ( d == PCTAPI2_ERROR_CardNotInField && lastCardData.CardID != NoCard )
            {
                // Removal is reported once: CardID goes back to NoCard, so later ticks with no
                // card do nothing, and subscribers receive null instead of a CardInfo.
                Display( "", "" );
                Trace.Trc("SAECO: Card removed");
                lastCardData.CardID = NoCard;
                CardEvent( null );
            }
        }
    }
}
