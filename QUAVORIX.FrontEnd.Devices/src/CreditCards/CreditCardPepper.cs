using System;
using System.Collections.Specialized;
using System.IO;
using System.Media;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using CreditCardAuthorization = QUAVORIX.FrontEnd.Devices.SharedInterfaces.CreditCardAuthorization;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.Extensions;

namespace QUAVORIX.FrontEnd.Devices.CreditCards
{
    public class CreditCardPepper : ICreditCard
    {
        const int OK = 10;
        const int RECOVERY_NEEDED = 20;
        const int RECOVERY_OK = 30;
        const int NOT_OK = -10;
        const int ERROR_MISSING_PARAMETER = -20;
        const int ERROR_PARAMETER_VALIDATION = -30;
        const int ERROR_XML_PARAMETER = -40;
        const int ERROR_PROTOCOL = -50;
        const int ERROR_COMMUNICATION = -60;
        const int ERROR_COMMUNICATION_NO_EFT = -61;
        const int ERROR_METHOD_NOT_SUPPORTED = -70;
        const int ERROR_EFT_TIMEOUT = -80;
        const int ERROR_DIFFERENCE = -90;

        DateTime activityStart;

        readonly Boolean debug;
        readonly Boolean interactive;
        readonly Boolean ignoreCardStatus;
        readonly Boolean skipCardStatus;
        readonly Boolean noLogout;
        readonly UInt16 termType;
        readonly Boolean showTipLines;
        readonly DevManager owner;
        private string recoveryMessage;

        // TERMINAL TYPES
        const UInt16 TERM_ASCOM = 0;
        const UInt16 TERM_3C = 1;
        const UInt16 TERM_EPSYS = 2;
        const UInt16 TERM_CASH = 3;
        const UInt16 TERM_cCredit = 4;
        const UInt16 TERM_APSS = 5;
        const UInt16 TERM_BANKART = 6;
        const UInt16 TERM_MPD = 7;
        const UInt16 TERM_ARTEMA = 8;
        const UInt16 TERM_COMMTRAIN = 15;
        const UInt16 TERM_THALES  =18;
        const UInt16 TERM_INGENICOU32 = 25;
        const UInt16 TERM_COMMTRAIN_VERDI = 26;
        const UInt16 TERM_COMMTRAIN_BLADE = 27;
        const UInt16 TERM_BAXI = 46;

        // Language code
        const UInt16 LANG_ENGLISH = 0;
        const UInt16 LANG_GERMAN = 1;
        const UInt16 LANG_FRENCH = 2;
        const UInt16 LANG_ITALIAN = 3;
        const UInt16 LANG_SLOVENIAN = 4;
        const UInt16 LANG_DUTCH = 5;
        const UInt16 LANG_CZECH = 6;
        const UInt16 LANG_SPANISH = 7;
        const UInt16 LANG_POLISH = 8;
        const UInt16 LANG_SLOVAKIAN = 9;
        const UInt16 LANG_DANISH = 10;

        enum TransType : int //Might not be exact copy from Pepper dll
        {
            TRANS_RECOVERY = 0,
            TRANS_PAYMENT_OF_GOODS = 10,
            TRANS_PAYMENT_OF_GOODS_TIP = 120,
            TRANS_VOID_PAYMENT_OF_GOODS = 20,
            TRANS_REFERRAL = 50,
            TRANS_CREDIT = 60,
            TRANS_TIP = 70,
        }

        private class AuthResult
        {
            public int RC;
            public decimal Amount;
            public string DisplayText;
            public char ReceiptSignature;
            public string CardName;
            public string CardNumber;
            public string CardExpDate;
            public string ReferralText;
            public string ContractNumber;
            public string TrxRefNumber;
            public string AuthNumber;
            public string TerminalID;
        };

        private class AuthData
        {
            public TransType TrxType;
            public decimal Amount;
            public string ManualCardNumber = "";
            public string TrxRefNbr = "";
        };

        private string terminalName = null;
        private int creditCardIndex;

        public string TerminalName
        {
            get
            {
                return terminalName;
            }
        }

        int ICreditCard.Index
        {
            get
            {
                return creditCardIndex;
            }
            set
            {
                creditCardIndex = value;
            }
        }

        public event BackgroundCreditCardAuthorizationTerminatedEvent BackgroundAuthorizationTerminatedEvent;

        int lastTransNum = -1;

        const String openPrintFile = "Pepper\\EftOpen.txt";
        const String closePrintFile = "Pepper\\EftClose.txt";
        const String trxPrintFile = "Pepper\\EftTrx.txt";
        const String ccTrxPrintFile = "Pepper\\EftCCTrx.txt";
        const String diffPrintFile = "Pepper\\EftDiff.txt";
        const String eodPrintFile = "Pepper\\EftEod.txt";
        const String jourPrintFile = "Pepper\\EftJour.txt";
        const String initPrintFile = "Pepper\\EftInit.txt";

        [DllImport("pepper.dll")]
        static extern int eftInitializeLibrary(uint RFU);

        [DllImport("pepper.dll")]
        static extern int eftFinalizeLibrary();

        [DllImport("pepper.dll")]
        static extern int eftCleanupDriver();

        [DllImport("pepper.dll")]
        static extern int eftVersion(
            StringBuilder szInformation
        );

        [DllImport("pepper.dll")]
        static extern int eftConfigDriver
        (
        StringBuilder szDisplayText,                // LCD 1. line feedback, mandatory parameter
        ushort kusComPort,                          // physical port number, value range: value 1-256 for COM port or 9999 for TCP/IP , mandatory parameter
        [MarshalAs(UnmanagedType.LPStr)]String kszIPAddress,                    // terminal's IP address can be an numerical and literal as well , mandatory parameter TCP/IP, not relevant for COM port
        ushort kusPayTermType,                      // terminal type code , value range: 0 - ASCOM, 1 - 3COM (not active), 2- EPSYS, 3 - Cash, 4- c-credit, 5- APSS, 15- CommTrain, 18- Thales, mandatory parameter
        ushort kusLanguageCode,                     // terminal's default language, value range 0-entlish, 1-german, 2-french, 3-italian, 4-slovenian, 5-dutch, 6-czech, 7-spanish,8-polish, 9-slovakian, default value 0-english, mandatory parameter
        ushort kusCashRegisterNbr,                  // payterm identification number, value range: 0-255,0 for AMEX, mandatory parameter
        StringBuilder szReceiptFormat,              // receipt format string, value range:24, 25, 32, 40 chars/line, dafalut 40 char/line, mandatory parameter
        ushort kusMbxFileSw,                        // mailbox status,values 0 - mailbox inactive, 1 - mailbox active, mandatory parameter
        [MarshalAs(UnmanagedType.LPStr)]String kszMbxCompanyId,                 // the company's ID for MBX registration , mandatory parameter only when mailbox registration comming
        [MarshalAs(UnmanagedType.LPStr)]String kszMbxShopId,                    // the shop's ID for MBX registration , mandatory parameter only when mailbox registration comming
        [MarshalAs(UnmanagedType.LPStr)]String kszMbxPosId,                     // the pos's ID for MBX registration , mandatory parameter only when mailbox registration comming
        [MarshalAs(UnmanagedType.LPStr)]String kpcMbxFile,  // MBS mailbox print file name, optional parameter only when mailbox registration comming
        [MarshalAs(UnmanagedType.LPStr)]String kpcOpenPrintFile,                // EFT device's login operation print file name, optional parameter (NULL or "" empty text)
        [MarshalAs(UnmanagedType.LPStr)]String kpcClosePrintFile,               // EFT device's logout operation print file name, optional parameter (NULL or "" empty text)
        [MarshalAs(UnmanagedType.LPStr)]String kpcTrxPrintFile,                 // EFT device's doing transactions operation print file name, optional parameter (NULL or "" empty text)
        [MarshalAs(UnmanagedType.LPStr)]String kpcCCTrxPrintFile,               // EFT device's doing CC transactions operation print file name, optional parameter (NULL or "" empty text)
        [MarshalAs(UnmanagedType.LPStr)]String kpcDiffPrintFile,                // EFT device's doing transaction when the shop system and EFT totals difference print file name, optional parameter (NULL or "" empty text)
        [MarshalAs(UnmanagedType.LPStr)]String kpcEodPrintFile,                 // EFT device's doing End-Of-Day operation print file name, optional parameter (NULL or "" empty text)
        [MarshalAs(UnmanagedType.LPStr)]String kpcJourPrintFile,                // EFT device's get journal operation print file name, optional parameter (NULL or "" empty text)
        [MarshalAs(UnmanagedType.LPStr)]String kpcIniPrintFile,                 // EFT device's doing initialize operation print file name, optional parameter (NULL or "" empty text)
        [MarshalAs(UnmanagedType.LPStr)]String kszXMLAdditionalParameters       // additional parameter by XML format, szXMLAdditionalParameter have 512 chars length, it's optional parameter
        );

        [DllImport("pepper.dll")]
        static extern int eftUtility(
        Char kcOpCode,                                  // '0'- hw test, '1' - transaction finish, '2' - hw show, '3' - eft config struct information print
                                                        // '4'- dll not use the ini, '5'- dll using the ini, '6'- eft config reload by ini
                                                        // 'a'- diagnostic mode (missed close, autoclose)
                                                        // 'c'- additional transaction change parameters , 'C'- copy receipt
                                                        // 'e'- ccredit internal sys info,
                                                        // 'm'- manual entering of APSS transaction
                                                        // 'R'- Run in DR mode - the EFT terminal is locked always when you stopped the EFT transaction method.
                                                        // 'r'- Run in Standard mode - the EFT terminal is locked during the EFT transaction method was running only. ( Default value)
                                                        // 'T'- Tipoczas communication between Payterm and APSS - ASCII hexa value
        [MarshalAs(UnmanagedType.LPStr)] StringBuilder szXMLAdditionalParameters        // for 'c' paramater use only, you can add more parameter the same time
        );

        [DllImport("pepper.dll")]
        static extern int eftOpen(
             [MarshalAs(UnmanagedType.LPStr)]
            StringBuilder szDisplayText,                //	LCD 1. line feedback, mandatory parameter
	        ushort ksOperatorNbr	                    //	id of operator, mandatory parameter
        );

        [DllImport("pepper.dll")]
        static extern int eftClose
        (
            StringBuilder szDisplayText,                            //	LCD 1. line feedback info, mandatory parameter
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder szDiffCounter       //	automatic closing transaction counter(value stored in string type), mandatory parameter
        );

        [DllImport("pepper.dll")]
        static extern int eftStatus
        (
        [MarshalAs(UnmanagedType.LPStr)] StringBuilder szDisplayText,                        // LCD 1. line feedback info, optional parameter, maximum 40 characters
        out char pcStatusCode,                 // status of the terminal, mandatory parameter, result of the eftStatus method,
                                               // '0' : Apllied transaction successfull, '1' : Result of a payment transaction not given in the time limit, '2' : Some error with the current or last transaction. sStrDisplayBufferParameterize with error code, don't drop an receipt, charge back the amount and try again!.
                                               // '3' : Card in inserted, '4': Card is swiped or inserted in the reader, '5': The terminal wait for a new card
                                               // '6' : Running a diagnostic process, '7' : Sign On Rejected.
        [MarshalAs(UnmanagedType.LPStr)] StringBuilder szTermDisplayBuffer,     // display buffer information of the EFT terminal, optional parameter, Maximum of two 16 length lines display with the '\n' line feed character, or including one 32 length line, if free capacity is left then fill with SPACE.
        [MarshalAs(UnmanagedType.LPStr)] StringBuilder szCardType,              // number, optional parameter
        [MarshalAs(UnmanagedType.LPStr)] StringBuilder szCardName,              //char pointer, maximum 23 characters, string without spaces, optional parameter
        [MarshalAs(UnmanagedType.LPStr)] StringBuilder szCardNbr,               //card number, maximum 19 characters, optional parameter
        [MarshalAs(UnmanagedType.LPStr)] StringBuilder szCardExpDate,           // expiration date, format MMYY, maximum 4, optional parameter
        [MarshalAs(UnmanagedType.LPStr)] StringBuilder szXMLAdditionalParameters        // additional parameter by XML format, szXMLAdditionalParameter have 512 chars length, it's optional parameter
                                                                        //<rrn></rrn>
                                                                        //<masked_number></masked_number>
                                                                        //<trsp_id></trsp_id>
                                                                        //<reference_number></reference_number>
        );

        [DllImport("pepper.dll")]
        static extern int eftTrx(
        StringBuilder szDisplayText,                            		// LCD 1. line feedback info, mandatory parameter, maximum 40 characters
	    [MarshalAs(UnmanagedType.LPStr)]StringBuilder szCardType,                       			// type of the card, optional parameter,  maximum 3 characters
        [MarshalAs(UnmanagedType.LPStr)] StringBuilder szCardName,                          		// name of the card, optional parameter, maximum 23 characters, string without spaces
	    [MarshalAs(UnmanagedType.LPStr)]StringBuilder szCardNbr,                           		// card number, optional parameter, maximum 20 characters
	    [MarshalAs(UnmanagedType.LPStr)]StringBuilder szCardExpDate,                       		// expiration date, optional parameter, format MMYY, maximum 5 characters
	    [MarshalAs(UnmanagedType.LPStr)]StringBuilder szTrxRefNbrOut,                      		// card reference number, optional paramater, 10 characters( rrn )
	    [MarshalAs(UnmanagedType.LPStr)]StringBuilder szTrxDate,                           		// datum, optional parameter, format DDMMYY, maximum 7 characters
	    [MarshalAs(UnmanagedType.LPStr)]StringBuilder szTrxTime,                           		// time, optional parameter, format HHMMSS, maximum 7 charactes
	    [MarshalAs(UnmanagedType.LPStr)]StringBuilder szAuthNbr,                           		// approval code, optional parameter, maximum 6 characters
	    [MarshalAs(UnmanagedType.LPStr)]StringBuilder szTerminalID,                        		// terminal identifier, optional parameter, maximum 15 characters
	    [MarshalAs(UnmanagedType.LPStr)]StringBuilder szBookkeepPeriod,                    		// bookkeeping period, optional parameter, maximum 4 characters
	    [MarshalAs(UnmanagedType.LPStr)]StringBuilder szContractNbr,                       		// contract number, optional parameter, maximum 4 characters
	    out char pcReceiptSignature,                       		// receipt signature type, optional parameter,  '0'=no signature needs, '1'=signature needed
	    [MarshalAs(UnmanagedType.LPStr)]StringBuilder szReferralText,                      		// referral text, optional parameter, maximum 500 characters
	    [MarshalAs(UnmanagedType.LPStr)]StringBuilder szJournalLevel,                      		// level of journals, optional parameter string type, value "0"= no journal required ,"1"= journal EPSYS( compatible version) with terminals pay, "2"= journal CASH ,"3"= journal Oki FuturePay type without terminal logotypes , "4"= journal Oki FuturePay type with terminal logotypes ( default),"5"= journal APK type, maximum 2 characters
	    uint kulTrxType,                         		// transaction type, mandatory parameter, more details in transaction types chapter
	    [MarshalAs(UnmanagedType.LPStr)]StringBuilder szAmount,				// amount must be given in string format character
	    [MarshalAs(UnmanagedType.LPStr)]String kszCurrency,					// currency type, mandatory parameter, maximum 3 characters
	    ushort kusTrackPresence,                 			// provision to specify descriptor, mandatory parameter, more details in kusTrackpresence desriptors
	    [MarshalAs(UnmanagedType.LPStr)]String kszCardInformation,				// card data, mandatory parameter, maximum 1024 characters
	    [MarshalAs(UnmanagedType.LPStr)]String kszTrxRefNbrIn,				// trx reference number, mandatory parameter, maximum 10 characters
	    [MarshalAs(UnmanagedType.LPStr)]String kszPosRefNbr,				// pos reference number, mandatory parameter, maximum 10 characters
	    [MarshalAs(UnmanagedType.LPStr)]StringBuilder kszXMLAdditionalParameters                // additional parameters provided by XML format, maximum 512 characters,optional parameter
        );

        [DllImport("pepper.dll")]
        static extern int eftEndOfDay
        (
        [MarshalAs(UnmanagedType.LPStr)] StringBuilder szDisplayText,		//	LCD 1. line feedback info, mandatory parameter
        Char kcOpCode			//	EPSYS only, '-' to skip part where the },mandatory parameter
        );

        [DllImport("pepper.dll")]
        static extern int eftInit
        (
        [MarshalAs(UnmanagedType.LPStr)] StringBuilder szDisplayText,		//	LCD 1. line feedback info, mandatory parameter
        Char kcOpCode			//	EPSYS only, '-' to skip part where the DRIVER decides whether the execution of the open or the execution of the init method should be called, mandatory parameter
        );

        public CreditCardPepper(DevManager owner, IniValue param)
        {
            this.owner = owner;
            noLogout = (param.ValueOf("NoLogout") != null);

            ushort commPort;
            string port = param.ValueOf("Port", "");
            string ipAddress = param.ValueOf("IpAddress", "");
            string term = param.ValueOf("Terminal", "").ToUpper();
            bool enableLog = (param.ValueOf("EnableLog") != null);
            string configFile = param.ValueOf("ConfigFile", ".\\pepper_config.xml");
            showTipLines = (param.ValueOf("ShowTipLines") != null);
            debug = (param.ValueOf("Debug", "No").Equals("YES", StringComparison.OrdinalIgnoreCase));
            interactive = (param.ValueOf("Interactive", "Yes").Equals("YES", StringComparison.OrdinalIgnoreCase));
            StringBuilder receiptFormat = new StringBuilder(param.ValueOf("ReceiptChars", "40"));
            terminalName = param.ValueOf("TerminalName", "PEPper");

            switch (param.ValueOf("SkipCardStatus", "").ToUpper())
            {
                case "YES":
                    this.ignoreCardStatus = true;
                    break;
                case "ALWAYS":
                    this.skipCardStatus = true;
                    break;
            }

            // With no port, the TCP/IP mode value 9999 is used and an IP address is required. With
            // a port, a name such as "COM3" is expected: the first three characters are dropped
            // and "3" becomes port 3. A port with fewer than three characters, or a non-numeric
            // rest, throws.
            if (port == "")
            {
                commPort = 9999;
                if (ipAddress == "") throw new ArgumentException(Trl.T("The port or the IP address must be specified"));
            }
            else
            {
                commPort = Convert.ToUInt16(port.Substring(3));
                if (ipAddress != "") throw new ArgumentException(Trl.T("It is not possible to specify both the port and the IP address"));
            }
            switch (term)
            {
                case "ASCOM":
                    termType = TERM_ASCOM;
                    break;
                case "3C":
                    termType = TERM_3C;
                    break;
                case "EPSYS":
                    termType = TERM_EPSYS;
                    break;
                case "CASH":
                    termType = TERM_CASH;
                    break;
                case "CCREDIT":
                    termType = TERM_cCredit;
                    break;
                case "APSS":
                    termType = TERM_APSS;
                    break;
                case "BANKART":
                    termType = TERM_BANKART;
                    break;
                case "MPD":
                    termType = TERM_MPD;
                    break;
                case "COMMTRAIN":
                    termType = TERM_COMMTRAIN;
                    break;
                case "COMMTRAINVERDI":
                    termType = TERM_COMMTRAIN_VERDI;
                    break;
                case "COMMTRAINBLADE":
                    termType = TERM_COMMTRAIN_BLADE;
                    break;
                case "ARTEMA":
                    termType = TERM_ARTEMA;
                    break;
                case "THALES":
                    termType = TERM_THALES;
                    break;
                case "BAXI":
                    termType = TERM_BAXI;
                    break;
                // An empty terminal name is rejected. Any other unknown name is accepted only if
                // it parses as a numeric type code, so driver types without a named constant can
                // still be configured.
                case "":
                    throw new ArgumentException(Trl.T("The terminal type is not specied"));
                default:
                    try
                    {
                        termType = Convert.ToUInt16(term);
                    }
                    catch
                    {
                        throw new ArgumentException(Trl.T("Invalid terminal type {0}", term));
                    }
                    break;
            }

            ushort language;
            switch (Trl.GetSystemLanguage().ToLower())
            {
                case "it":
                    language = LANG_ITALIAN;
                    break;
                case "de":
                    language = LANG_GERMAN;
                    break;
                case "fr":
                    language = LANG_FRENCH;
                    break;
                case "si":
                    language = LANG_SLOVENIAN;
                    break;
                case "nl":
                    language = LANG_DUTCH;
                    break;
                case "cz":
                    language = LANG_CZECH;
                    break;
                case "es":
                    language = LANG_SPANISH;
                    break;
                case "pl":
                    language = LANG_POLISH;
                    break;
                case "sk":
                    language = LANG_SLOVAKIAN;
                    break;
                case "dk":
                    language = LANG_DANISH;
                    break;
                default:
                    language = LANG_ENGLISH;
                    break;
            }
            // this terminal type requires ipAddress
            if (termType == TERM_THALES)
            {
                commPort = 1;
                language = LANG_GERMAN;

                if (ipAddress == "") throw new ArgumentException(Trl.T("It is necessary to specify the IP address"));
            }

            //receive terminalId from configured till number in iniFile.
            ushort terminalId = 1;
            // The terminal id sent to the driver comes from the till number, reduced to the range
            // the terminal accepts. APSS keeps two digits (till 1234 gives 34) and the others keep
            // four (till 123456 gives 3456). Without till data, the id is 1.
            if (owner.TillData != null)
            {
                int TillNo = owner.TillData.CodeNumeric;
                if (termType == TERM_APSS)
                {
                    terminalId = (UInt16)(TillNo % 100);
                }
                else
                {
                    terminalId = (UInt16)(TillNo % 10000);
                }
            }

            // The driver reads its config file location from this process environment variable, so
            // it has to be set before the library is initialised and configured.
            Environment.SetEnvironmentVariable("PEPPER_CONFIGFILE", configFile);

            // Exceptions from initialising the library are swallowed, so a missing or failing
            // native library only shows up on the calls that follow.
            try
            {
                eftInitializeLibrary(0);
            }
            catch { }

            StringBuilder responseText = new StringBuilder(40);
            // The driver can rewrite the receipt format buffer with the line width it will
            // actually use. Comparing it with the requested value detects a change, for example
            // from 40 to 32, and warns the operator.
            string originalReceiptFormat = receiptFormat.ToString();

            int commRes = eftConfigDriver(
                responseText,
                commPort,
                ipAddress,
                termType,
                language,
                terminalId,
                receiptFormat,
                0,		// mbx file off
                "1", "1", "1",	// mbx dummy data
                "mbxfile",
                openPrintFile,
                closePrintFile,
                trxPrintFile,
                ccTrxPrintFile,
                diffPrintFile,
                eodPrintFile,
                jourPrintFile,
                initPrintFile,
                ""
            );
            Trace.Trc("Pepper: receipt formatted with {0} chars per line", receiptFormat);

            if (receiptFormat.ToString() != originalReceiptFormat)
            {
                owner.MsgWarning(Trl.T("The EFT terminal does not support receipts of {0} chars per line.\n{1} chars per line will be used.", originalReceiptFormat, receiptFormat));
            }

            // The VERDI and BLADE variants are configured in the driver under their own codes but
            // are afterwards treated everywhere as plain COMMTRAIN, for example for card reading
            // on tips and for init.
            if (termType == TERM_COMMTRAIN_VERDI || termType == TERM_COMMTRAIN_BLADE) termType = TERM_COMMTRAIN;
            if (enableLog)
            {
                eftUtility('a', new StringBuilder(513));
            }

            // A RECOVERY_NEEDED configuration result is kept, so that the next successful Login
            // runs the recovery transaction before the terminal is used.
            if (commRes != OK)
            {
                owner.MsgWarning(responseText.ToString().Trim());
                if (commRes == RECOVERY_NEEDED) recoveryMessage = responseText.ToString().Trim();
            }

            StringBuilder driverVersion = new StringBuilder(256);
            eftVersion(driverVersion);

            if (termType == TERM_APSS)
            {
                eftUtility('e', new StringBuilder(513));
            }

            // The driver writes every receipt print file under the relative "Pepper" folder, so
            // this folder must exist in the working directory before any operation prints.
            if (!Directory.Exists("Pepper")) Directory.CreateDirectory("Pepper");

            if (BackgroundAuthorizationTerminatedEvent != null)
            {
                BackgroundAuthorizationTerminatedEvent.ToString();
            }

            Trace.Log("PEPPER version {0} created on port {1}, ipAddress {2}", driverVersion, port, ipAddress);
        }



        /// <summary>
        /// The finalizer closes the terminal session and then releases the native driver and
        /// library. Errors from the release calls are ignored during finalisation.
        /// </summary>
        ~CreditCardPepper()
        {
            Close();
            try
            {
                eftCleanupDriver();
                eftFinalizeLibrary();
            }
            catch { }
        }

        public void Close()
        {
            CloseTerminal();
        }

        Boolean loggedIn = false;

        /// <summary>
        /// Login does nothing while a session is open. When a recovery is pending, loggedIn ends up
        /// as the recovery result, so a failed recovery leaves the terminal unusable for
        /// authorisations.
        /// </summary>
        public void Login(string operatorCode)
        {
            if (!loggedIn)
            {
                // The operator code is reduced to four digits, for example 12345 becomes 2345.
                // OpenTerminal maps a result of 0 to 1.
                int iOpCode = Utilities.DataHelper.MapCodeToInteger(operatorCode) % 10000; // eft expects 0000 as first operator code
                if (OpenTerminal(iOpCode, true))
                {
                    if (recoveryMessage != null)
                    {
                        loggedIn = DoRecovery();
                    }
                }
            }
        }

        /// <summary>
        /// With NoLogout configured, the session stays open across operators unless the logout is
        /// forced.
        /// </summary>
        public void Logout(Boolean force)
        {
            if (loggedIn && (!noLogout || force))
            {
                CloseTerminal();
                loggedIn = false;
            }
        }

        private string RcToString(int rc)
        {
            switch (rc)
            {
                case OK: return "OK";
                case NOT_OK: return "NOT_OK";
                case ERROR_MISSING_PARAMETER: return "ERROR_MISSING_PARAMETER";
                case ERROR_PARAMETER_VALIDATION: return "ERROR_PARAMETER_VALIDATION";
                case ERROR_XML_PARAMETER: return "ERROR_XML_PARAMETER";
                case ERROR_PROTOCOL: return "ERROR_PROTOCOL";
                case ERROR_COMMUNICATION: return "ERROR_COMMUNICATION";
                case ERROR_COMMUNICATION_NO_EFT: return "ERROR_COMMUNICATION_NO_EFT";
                case ERROR_METHOD_NOT_SUPPORTED: return "ERROR_METHOD_NOT_SUPPORTED";
                case ERROR_EFT_TIMEOUT: return "ERROR_EFT_TIMEOUT";
                case ERROR_DIFFERENCE: return "ERROR_DIFFERENCE";
                case RECOVERY_NEEDED: return "RECOVERY_NEEDED";
                case RECOVERY_OK: return "RECOVERY_OK";
            }
            return "Error " + rc.ToString();
        }

        /// <summary>
        /// The driver writes this file only when its totals differ from the terminal's. When it
        /// exists, it is printed and the operator is told to hand it to support.
        /// </summary>
        private void PrintDiffFile()
        {
            if (File.Exists(diffPrintFile))
            {
                owner.PrintTextFile(diffPrintFile, true);
                owner.MsgError(Trl.T("There is a difference between the totals\nof the terminal and of the Pepper interface\nPlease give this bill to the support."));
            }
        }

        /// <summary>
        /// The list is always cleared first, so a missing file leaves an empty receipt. In debug
        /// mode only, an empty result is replaced by a placeholder receipt that names the file,
        /// type and amount.
        /// </summary>
        private void FillReceipt(string fileName, StringCollection list, decimal amount, string type)
        {
            list.Clear();
            if (File.Exists(fileName))
            {
                Trace.Trc("CreditCardPepper: Reading file {0}", fileName);
                using (System.IO.StreamReader sr = new StreamReader(fileName, Encoding.Default, true))
                {
                    String line;
                    int n = 1;
                    while ((line = sr.ReadLine()) != null)
                    {
                        Trace.Trc("CreditCardPepper: Line {0} - {1}", n, line);
                        list.Add(line.TrimEnd());
                        n++;
                    }
                }
            }
            //shows a dummy receipt if the file doesn't exist and debug is enabled
            if (debug)
            {
                if (list.Count == 0)
                {
                    list.Add("***********************************");
                    list.Add("Dummy Receipt coming from file");
                    list.Add(fileName);
                    list.Add("Transaction type: " + type);
                    list.Add("Transaction amount: " + amount.ToString("N"));
                    list.Add("***********************************");
                }
            }
        }

        /// <summary>
        /// Operator numbers are kept in the range 1 to 9999. The login receipt is deleted before
        /// opening so that only the current open's print file is printed. In debug mode the driver
        /// is bypassed and the open always succeeds.
        /// </summary>
        private Boolean OpenTerminal(int operatorCode, Boolean showMessage)
        {
            operatorCode %= 10000;
            if (operatorCode == 0)
            {
                operatorCode = 1;
            }
            // The apk device doesn't like terminal messages when login (OPEN)
            if (!interactive)
            {
                showMessage = false;
            }

            int rc;
            StringBuilder zRespMsg = new StringBuilder(40);
            try
            {
                if (interactive) { owner.WarningInformation(Trl.T("Please wait")); }

                File.Delete(openPrintFile);

                if (debug)
                {
                    zRespMsg.Append("EFT OK");
                    rc = OK;
                }
                else
                {
                    // Only eftOpen is guarded against exceptions, for example a missing native
                    // library. The failure is reported like a NOT_OK result with a fixed text.
                    try
                    {
                        rc = eftOpen(zRespMsg, (ushort)operatorCode);
                    }
                    catch (Exception)
                    {
                        rc = NOT_OK;
                        zRespMsg.Append(Trl.T("Unable to communicate with EFT"));
                    }
                }

                owner.PrintTextFile(openPrintFile, true);

                loggedIn = rc == OK;
            }
            finally
            {
                if (interactive) { owner.WarningClose(); }
            }

            if (rc != OK)
            {
                owner.MsgError(zRespMsg.ToString().Trim());
            }
            else if (showMessage)
            {
                owner.MsgInfo(zRespMsg.ToString().Trim());
            }

            return loggedIn;
        }

        /// <summary>
        /// Closing without an open session reports success without calling the driver. The close
        /// receipt is printed whatever the result, and any totals-difference file the driver
        /// produced is printed afterwards.
        /// </summary>
        private Boolean CloseTerminal()
        {
            if (!loggedIn) return true;

            int rc;
            StringBuilder zRespMsg = new StringBuilder(40);
            StringBuilder zDiffTerm = new StringBuilder(8);

            try
            {
                if (interactive) owner.WarningInformation(Trl.T("Please wait"));

                File.Delete(diffPrintFile);
                if (debug)
                {
                    zRespMsg.Append("EFT OK");
                    rc = OK;
                }
                else
                {
                    rc = eftClose(zRespMsg, zDiffTerm);
                }
                owner.PrintTextFile(closePrintFile, true);
            }
            finally
            {
                // The wait box is closed unconditionally, even in non-interactive mode where it
                // was never shown.
                owner.WarningClose();
            }

            if (rc == OK)
            {
                loggedIn = false;
                try
                {
                    owner.WarningInformation(zRespMsg.ToString().Trim());
                    Thread.Sleep(400);
                }
                finally
                {
                    owner.WarningClose();
                }
            }
            else
            {
                owner.MsgError(zRespMsg.ToString().Trim());
            }

            PrintDiffFile();

            return rc == OK;
        }

        /// <summary>
        /// Recovery re-runs the interrupted transaction through the normal transaction path.
        /// RECOVERY_OK, not OK, marks success. Only success clears the pending message, so a failed
        /// recovery is tried again on the next Login.
        /// </summary>
        private Boolean DoRecovery()
        {
            if (interactive)
            {
                owner.MsgWarning(recoveryMessage, RECOVERY_OK);
            }

            AuthData data = new AuthData();
            data.TrxType = TransType.TRANS_RECOVERY;

            AuthResult authResult = DoTransaction(data);
            if (authResult.RC != RECOVERY_OK)
            {
                if (interactive) owner.MsgError(authResult.DisplayText);
            }
            else
            {
                recoveryMessage = null;
            }
            
            PrintDiffFile();

            // The receipts of the recovered transaction are printed without the flag that
            // OpenTerminal and CloseTerminal pass, which differs from those calls.
            if (File.Exists(ccTrxPrintFile))
                owner.PrintTextFile(ccTrxPrintFile, false);
            if (File.Exists(trxPrintFile))
                owner.PrintTextFile(trxPrintFile, false);

            return authResult.RC == RECOVERY_OK;
        }

        /// <summary>
        /// Returns OK with status '5' for terminal types that cannot be polled and when status
        /// checks are skipped, so callers treat the card as ready. Debug mode returns
        /// ERROR_METHOD_NOT_SUPPORTED, which the interactive loop accepts after the prompt.
        /// </summary>
        private int GetStatus(out string outDisplayText, out char outStatusCode)
        {
            int rc;
            StringBuilder zDisplayText = new StringBuilder(40);
            StringBuilder zScreenBuffer = new StringBuilder(230);
            StringBuilder szCardType = new StringBuilder(4);
            StringBuilder szCardName = new StringBuilder(24);
            StringBuilder zCardNbr = new StringBuilder(30);
            StringBuilder zCardExpDate = new StringBuilder(4);
            StringBuilder xmlParam = new StringBuilder(1024);

            if (skipCardStatus || termType == TERM_CASH)
            {
                rc = OK;
                outStatusCode = '5';
                outDisplayText = "";
                return rc;
            }
            else if (debug)
            {
                rc = ERROR_METHOD_NOT_SUPPORTED;
                outStatusCode = '0';
                outDisplayText = "";
                return rc;
            }
            else if (termType == TERM_APSS || termType == TERM_ARTEMA || termType == TERM_INGENICOU32)
            {
                rc = OK;
                outStatusCode = '5';
                outDisplayText = "";
                return rc;
            }
            else
            {
                rc = eftStatus(zDisplayText, out outStatusCode,
                    zScreenBuffer,  //char pointer, maximum 200 chars
	                szCardType,  //number,
	                szCardName, //char pointer, maximum 23 characters, string without spaces
	                zCardNbr,   //card number, maximum 19 characters
	                zCardExpDate, //expiration date, format MMYY, maximum 4
                    xmlParam  // additional parameter by XML format, szXMLAdditionalParameter have 512 chars length, it's optional parameter
                    );
                outDisplayText = zDisplayText.ToString().Trim();
                Trace.Trc("PEPPER eftStatus, result={0}", RcToString(rc));
                Trace.Trc("display_text='{0}'", outDisplayText);
                Trace.Trc("status_code='{0}'", outStatusCode);
            }
            return rc;
        }

        /// <summary>
        /// Deleting the three print files first ensures that any receipt found afterwards came from
        /// this call. Output buffers are passed with fixed capacities, and the driver fills them in
        /// place.
        /// </summary>
        private AuthResult DoTransaction(AuthData data)
        {
            StringBuilder zDisplayText = new StringBuilder(40);	//	LCD 1. line feedback info, mandatory parameter
            StringBuilder szCardType = new StringBuilder(4);	//card type
            StringBuilder szCardName = new StringBuilder(24);	// name of the card, optional parameter, maximum 23 characters, string without spaces
            StringBuilder szCardNbr = new StringBuilder(30);	//	card number, optional parameter, maximum 20 characters
            StringBuilder szCardExpDate = new StringBuilder(4);	//	expiration date, optional parameter, format MMYY, maximum 5 characters
            StringBuilder szTrxRefNbrOut = new StringBuilder(30); // trx reference number optional parameter, maximum 11
            StringBuilder szTrxDate = new StringBuilder(8);	//	datum/time, optional parameter, format DDMMYY, maximum 7 characters
            StringBuilder zTrxTime = new StringBuilder(6);	//	time, optional parameter, format HH:MM, maximum 9 charactes
            StringBuilder zAuthNbr = new StringBuilder(16);	//	approval code, optional parameter, maximum 6 characters
            StringBuilder zTerminalID = new StringBuilder(30);	//terminal identifier, optional parameter, maximum 15 characters
            StringBuilder zBookPeriod = new StringBuilder(4);	//	bookkeeping period, optional parameter, maximum 4 characters
            StringBuilder szContractNbr = new StringBuilder(20);	//	contract number, optional parameter, maximum 4 characters
            StringBuilder szReferralText = new StringBuilder(501);	//	referral text, optional parameter, maximum 500 characters
            StringBuilder zJournalLevel = new StringBuilder(4);	//	level of journals, optional parameter string type, value "0"= no journal required ,"1"= journal EPSYS( compatible version) with terminals pay, "2"= journal CASH ,"3"= journal Oki FuturePay type without terminal logotypes , "4"= journal Oki FuturePay type with terminal logotypes ( default),"5"= journal APK type, maximum 2 characters
            StringBuilder zAmount = new StringBuilder(15);		//	amount must be given in string format character, mandatory parameter, maximum 11 characters
            string zCurrency = owner.GetSystemCurrency().ToUpper();	//	currency type, mandatory parameter, maximum 3 characters
            UInt16 zCardPresence = 0;			// provision to specify descriptor
            // The track presence value tells the driver whether card data is passed in by hand (1)
            // or read on the terminal (0).
            if (data.ManualCardNumber != "")			// provision to specify descriptor
                zCardPresence = 1;
            StringBuilder szDataXMLParam = new StringBuilder(512); // additional parameters provided by XML format, maximum 512 characters,optional parameter

            Trace.Trc("PEPPER Transaction");
            Trace.Trc("Transaction amount: {0}", data.Amount);
            Trace.Trc("Transaction type: {0}", data.TrxType);
            Trace.Trc("TrxRefNum: '{0}'", data.TrxRefNbr);
            Trace.Trc("CardNumber: '{0}'", MaskCardNumber(data.ManualCardNumber.Split('=')[0]));

            File.Delete(trxPrintFile);
            File.Delete(ccTrxPrintFile);
            File.Delete(diffPrintFile);

            AuthResult result = new AuthResult();
            if (debug)
            {
                result.RC = OK;
                szCardType.Append("1");
                szCardName.Append("Maestro                 ");
                zDisplayText.Append("Debug display text");
                szCardNbr.Append("4123456789012345");
                szCardExpDate.Append("1207");
                szTrxRefNbrOut.Append("123456");
                zAuthNbr.Append("ABCD");
                zTerminalID.Append("34018979087");
                result.ReceiptSignature = '1';
            }
            else
            {
                // Transaction amount
                zAmount.Append(Convert.ToInt32(data.Amount * 100).ToString());

                // invoke the pepper driver
                result.RC = eftTrx(zDisplayText, szCardType, szCardName, szCardNbr, szCardExpDate, szTrxRefNbrOut, szTrxDate, zTrxTime, zAuthNbr, zTerminalID, zBookPeriod, szContractNbr, out result.ReceiptSignature, szReferralText, zJournalLevel, (uint)data.TrxType, zAmount, zCurrency, zCardPresence, data.ManualCardNumber, data.TrxRefNbr, "", szDataXMLParam);
            }

            // A known numeric card type is translated to a fixed name. Otherwise the driver's own
            // card name is used, and if both are empty the name is "UNKNOWN". Authorization relies
            // on these upper-case names.
            result.CardName = "";
            switch (szCardType.ToString().Trim())
            {
                case "1":
                    result.CardName = "MAESTRO-INTERNATIONAL";
                    break;
                case "100":
                    result.CardName = "MAESTRO-CH";
                    break;
                case "2":
                    result.CardName = "MASTERCARD";
                    break;
                case "3":
                    result.CardName = "JCB";
                    break;
                case "4":
                    result.CardName = "DINERS";
                    break;
                case "5":
                    result.CardName = "VISA";
                    break;
                case "6":
                    result.CardName = "AMEX";
                    break;
                case "101":
                    result.CardName = "M-CARD";
                    break;
                case "102":
                    result.CardName = "POSTCARD";
                    break;
                case "103":
                    result.CardName = "BERN-CARD";
                    break;
                case "104":
                    result.CardName = "ZUERI-CARD";
                    break;
                case "105":
                    result.CardName = "BASLER-CARD";
                    break;
                case "106":
                    result.CardName = "CASH";
                    break;
                case "107":
                    result.CardName = "COVERCARD";
                    break;
                case "108":
                    result.CardName = "MOEVENPICK";
                    break;
                case "109":
                    result.CardName = "ACCESSARENA";
                    break;
                case "110":
                    result.CardName = "SHOPPINGBONUS";
                    break;
                case "111":
                    result.CardName = "MYONE";
                    break;
                case "112":
                    result.CardName = "ORANGE";
                    break;
                case "113":
                    result.CardName = "SUNRISE";
                    break;
                case "114":
                    result.CardName = "SWISSCOM";
                    break;
                // APSS
                case "200":
                    result.CardName = "QUICK";
                    break;
                // Baxi
                case "300":
                    result.CardName = "ACTIVA NAVADNA";
                    break;
                case "301":
                    result.CardName = "BA DEBIT CARD";
                    break;
                case "302":
                    result.CardName = "KARANTA";
                    break;
            }
            if (result.CardName == "") result.CardName = szCardName.ToString();
            result.CardName = result.CardName.Trim().ToUpper();
            if (result.CardName == "") result.CardName = "UNKNOWN";

            // zAmount is an in/out buffer. If the terminal returns a larger value, for example
            // "1350" for a request of 12.50, the result is 13.50, and Authorization treats the
            // 1.00 difference as a tip. If the text cannot be parsed, the requested amount is
            // kept. In debug mode the buffer stays empty, so the requested amount is always used.
            if (decimal.TryParse(zAmount.ToString(), out result.Amount))
            {
                result.Amount /= 100;
            }
            else
            {
                result.Amount = data.Amount;
            }
            result.DisplayText = zDisplayText.ToString().Trim();
            result.ReferralText = szReferralText.ToString().Trim();
            result.ContractNumber = szContractNbr.ToString().Trim();
            result.CardNumber = szCardNbr.ToString().Trim();
            result.CardExpDate = szCardExpDate.ToString().Trim();
            result.TrxRefNumber = szTrxRefNbrOut.ToString().Trim();
            result.AuthNumber = zAuthNbr.ToString().Trim();
            result.TerminalID = zTerminalID.ToString().Trim();

            Trace.Trc("PEPper EftTrx, result: {0}", RcToString(result.RC));
            Trace.Trc("amount='{0}'", zAmount);
            Trace.Trc("displayText='{0}'", result.DisplayText);
            Trace.Trc("cardType='{0}'", szCardType.ToString().Trim());
            Trace.Trc("cardName(from pepper)='{0}'", szCardName);
            Trace.Trc("cardName='{0}'", result.CardName);
            Trace.Trc("cardNumber='{0}'", MaskCardNumber(result.CardNumber));
            Trace.Trc("cardExpDate='{0}'", result.CardExpDate);
            Trace.Trc("trxRefNumber='{0}'", result.TrxRefNumber);
            Trace.Trc("trxDate='{0}'", szTrxDate.ToString().Trim());
            Trace.Trc("trxTime={0}'", zTrxTime.ToString().Trim());
            Trace.Trc("authNumber='{0}'", result.AuthNumber);
            Trace.Trc("terminalID='{0}'", zTerminalID.ToString().Trim());
            Trace.Trc("contractNumber='{0}'", result.ContractNumber);
            Trace.Trc("receiptSignature={0}", result.ReceiptSignature);
            Trace.Trc("referralText='{0}'", result.ReferralText);

            // Spaces are removed only after the trace, so the card number is stored as one digit
            // string.
            result.CardNumber = result.CardNumber.Replace(" ", "");

            return result;
        }

        public CreditCardAuthorization.AuthorizationResult Authorization(CreditCardAuthorization authData, bool voidTransaction)
        {
            // Authorisation is refused until OpenTerminal has succeeded for an operator.
            if (!loggedIn)
            {
                owner.MsgError(Trl.T("Terminal is not opened!"));
                return CreditCardAuthorization.AuthorizationResult.NotOk;
            }

            if (termType == TERM_APSS && (authData.Type == CreditCardAuthorization.AuthorizationType.Tip))
            {
                owner.MsgError(Trl.T("TIP is not allowed with APSS terminals!"));
                return CreditCardAuthorization.AuthorizationResult.NotOk;
            }

            // The same transaction number as the last attempt means a retry. On BAXI, a card left
            // in the terminal from that attempt makes the authorisation fail, so the operator is
            // warned first.
            if (termType == TERM_BAXI && authData.TransNum == lastTransNum)
            {
                owner.MsgInfo(Trl.T("Please check that no card is left inside the terminal,\notherwise the authorization will fail."));
            }

            string displayText = "";
            AuthResult authResult;
            AuthData data = new AuthData();
            data.Amount = authData.Amount;
            // The number is stored before any early return below, so even an aborted attempt
            // counts as "last" for the BAXI retry warning.
            lastTransNum = authData.TransNum;

            bool cardRequired = false;
            DateTime cardExpir = DateTime.MinValue;
            string cardNum = null;                

            if (authData.Type == QUAVORIX.FrontEnd.Devices.SharedInterfaces.CreditCardAuthorization.AuthorizationType.Purchase)
            {
                if (voidTransaction)
                {
                    // Voiding a credit card is sent as a credit. EC is also sent as a credit,
                    // except on 3C and EPSYS. Other remaining types need the original transaction
                    // number entered on the keypad, and cancelling that keypad aborts.
                    if (authData.CardType == "CC" || (authData.CardType == "EC" && termType != TERM_3C && termType != TERM_EPSYS))
                    {
                        data.TrxType = TransType.TRANS_CREDIT;
                    }
                    else if (authData.CardType == "EC" || authData.CardType == "CASH")
                    {
                        owner.MsgError(Trl.T("It is not possible to void Maestro or CASH transactions"));
                        return CreditCardAuthorization.AuthorizationResult.NotOk;
                    }
                    else
                    {
                        data.TrxType = TransType.TRANS_VOID_PAYMENT_OF_GOODS;
                        KeypadResult res;
                        if (owner.NumericKeypad(new KeypadParameters(Trl.T("Trans Num."), 10), out res))
                        {
                            data.TrxRefNbr = res.StringValue.ToString();
                        }
                        else
                        {
                            return CreditCardAuthorization.AuthorizationResult.NotOk; // abort if cancel           
                        }
                    }
                }
                else if (data.Amount < 0)
                {
                    data.TrxType = TransType.TRANS_CREDIT;
                    data.Amount = -data.Amount;
                }
                else
                {
                    // ShowTipLines chooses the payment type that lets the terminal add a tip. Any
                    // increase in the amount is picked up after the transaction.
                    if(showTipLines) {
                        data.TrxType = TransType.TRANS_PAYMENT_OF_GOODS_TIP;
                    } else {
                        data.TrxType = TransType.TRANS_PAYMENT_OF_GOODS;
                    }                
                    
                }
            }
            else
            {
                // For other authorisation types, a void is sent as a credit. Otherwise a tip is
                // sent on the earlier reference number and needs the card again: MPD and COMMTRAIN
                // read it on the terminal, while other types ask the operator to key it in.
                if (voidTransaction)
                {
                    data.TrxType = TransType.TRANS_CREDIT;
                }
                else
                {
                    data.TrxType = TransType.TRANS_TIP;
                    data.TrxRefNbr = authData.ReferenceNumber;

                    if (termType == TERM_MPD || termType == TERM_COMMTRAIN)
                    {
                        data.ManualCardNumber = "";
                        cardRequired = true;
                    }
                    else
                    {                    
                        DevManager.EFTManualCreditCardData res = owner.AskCreditCardNumToOperator();
                        if (res.IsError) return CreditCardAuthorization.AuthorizationResult.NotOk; // abort if there has been any problem

                        cardNum   = res.CardNumber;
                        cardExpir = res.ExpiryDate;
                    }
                }
            }

            // Under the campo 'Riferimento' we have inserted the merchandiser station number.
            if (data.TrxType == TransType.TRANS_CREDIT)
            {
                if (interactive)
                {
                    KeypadResult res;
                    if (owner.NumericKeypad(new KeypadParameters(Trl.T("EFT terminal\noperator code"), 8), out res))
                    {
                        data.TrxRefNbr = res.StringValue.ToString();
                    }
                    else
                    {
                        return CreditCardAuthorization.AuthorizationResult.NotOk;
                    }
                }
                else
                {
                    if (termType == TERM_ASCOM)
                    {
                        data.TrxRefNbr = "123456";
                    }
                    else
                    {
                        data.TrxRefNbr = "000000";
                    }
                }
            }

            // Read the card
            do
            {
                // A valid manual card number with an expiry that has not passed, or a terminal
                // type that reads the card itself during the transaction (cardRequired), skips the
                // card-presence polling loop below.
                bool cardStatusOk = CardNumExpValid(cardNum, cardExpir) || cardRequired;

                activityStart = DateTime.Now;

                // The loop ends only when cardStatusOk becomes true or the method returns. In
                // interactive mode, every "continue" shows the operator prompt again. In
                // non-interactive mode, the loop gives up after about 10 seconds with
                // authNotPossible.
                while (!cardStatusOk)
                {
                    char statusCode;
                    if (interactive)
                    {
                        int statusRc = GetStatus(out displayText, out statusCode);
                        if (statusRc == OK)
                        {
                            // The card is in the terminal
                            if (statusCode == '3' || statusCode == '4' || statusCode == '5')
                            {
                                cardStatusOk = true;
                                break;
                            }
                        }

                        MessageBoxParameters mbp = new MessageBoxParameters(Trl.T("Read the card / Input the PIN\nTransaction amount {0:N}", authData.Amount), MessageBoxParameters.Icons.Warning);
                        mbp.ButtonsText.Clear();
                        mbp.ButtonsText.Add(Trl.T("OK"));
                        mbp.ButtonsText.Add(Trl.T("Cancel"));
                        mbp.ButtonsText.Add(Trl.T("Manual\ninput"));
                        if (!voidTransaction) mbp.ButtonsText.Add(Trl.T("Referral"));

                        // The button index matches the order the buttons were added: 0 OK, 1
                        // Cancel, 2 Manual input, 3 Referral. Referral is only added for non-void
                        // transactions, so "3" cannot occur when voiding.
                        switch (owner.MessageBox(mbp).ToString())
                        {
                            // With OK, the prompt is only acknowledged. The check below then lets
                            // the transaction go ahead when the terminal cannot report card status
                            // or the card status is configured to be ignored; otherwise the
                            // terminal is polled again.
                            case "0":
                                break;
                            case "1": return CreditCardAuthorization.AuthorizationResult.NotOk; // abort if cancel         

                            case "2":
                                DevManager.EFTManualCreditCardData res = owner.AskCreditCardNumToOperator();
                                if (res.IsError)
                                {
                                    continue; // abort if there has been any problem
                                } 
                                else 
                                {
                                    cardStatusOk = true;
                                    cardNum = res.CardNumber;
                                    cardExpir = res.ExpiryDate;
                                    continue;
                                }
                            // A referral replaces the transaction type and sends the entered
                            // authorisation number as the reference. APSS accepts 6 digits and
                            // other terminals 12. If the keypad is cancelled, the prompt is shown
                            // again.
                            case "3":
                            string title = Trl.T("Authorization Nr.");
                            int length = (termType == TERM_APSS)? 6 : 12;                            
                            KeypadParameters kp = new KeypadParameters(title, length);
                                KeypadResult refKR;
                                if (owner.NumericKeypad(kp, out refKR))
                                {
                                    data.TrxRefNbr = refKR.StringValue;
                                    data.TrxType = TransType.TRANS_REFERRAL;
                                    cardStatusOk = true;
                                }
                                continue;
                            default:
                                continue;
                        }

                        if (statusRc == ERROR_METHOD_NOT_SUPPORTED || ignoreCardStatus)
                        {
                            cardStatusOk = true;
                        }
                    }
                    else if (termType == TERM_THALES)
                    {
                        cardStatusOk = true;
                        break;
                    }
                    else
                    {
                        owner.WarningInformation(Trl.T("Insert the credit card in the EFT terminal"));
                        try
                        {
                            // The card is in the terminal
                            if (GetStatus(out displayText, out statusCode) == OK)
                            {
                                if (statusCode == '3' || statusCode == '4' || statusCode == '5')
                                {
                                    cardStatusOk = true;
                                    break;
                                }
                            }
                            Thread.Sleep(500);
                            // Non-interactive mode has no operator to cancel. The card is awaited
                            // for at most 10 seconds from activityStart, and then the
                            // authorisation is reported as not possible.
                            if (DateTime.Now > activityStart.AddSeconds(10))
                            {
                                return CreditCardAuthorization.AuthorizationResult.NotOk;
                            }

                            //Blink every two cycles
                            DateTime zeit = DateTime.Now;
                            // TotalSeconds is fractional, so this modulo test is rarely exactly
                            // zero. The extra wait and beep only happen when the elapsed time
                            // lands on a whole even second.
                            if ((zeit.TimeOfDay.TotalSeconds - activityStart.TimeOfDay.TotalSeconds) % 2 == 0)
                            {
                                Thread.Sleep(500);
                                Sound.Play(SystemSounds.Beep); //Beep
                            }
                        }
                        finally
                        {
                            owner.WarningClose();
                        }
                    }
                }

                try
                {
                    owner.WarningInformation(Trl.T("Authorization in progress...\n{0}", displayText));
                    if (CardNumExpValid(cardNum, cardExpir))
                    {
                        // The driver receives a manually entered card as "number=MMyy" in the
                        // card-information argument; for example "4111111111111111" expiring in
                        // July 2027 becomes "4111111111111111=0727". The trace at the start of
                        // DoTransaction masks only the part before '=', which is why it splits on
                        // that character.
                        data.ManualCardNumber = string.Format("{0}={1:MMyy}", cardNum, cardExpir);
                    }
                    authResult = DoTransaction(data);
                }
                finally
                {
                    owner.WarningClose();
                }

                // Copia le richevute nella struttura
                FillReceipt(trxPrintFile, authData.ReceiptCopy, authData.Amount, data.TrxType.ToString());
                FillReceipt(ccTrxPrintFile, authData.MerchantCopy, authData.Amount, data.TrxType.ToString());

                PrintDiffFile();

                // Any result other than OK goes round the do-while again unless the operator
                // aborts. A referral or an error the operator confirms with "Yes" re-runs the same
                // data against the terminal.
                if (authResult.RC != OK)
                {
                    // Print the recipt
                    owner.PrintTextFile(trxPrintFile, true);

                    // Referral received is not freed by the EftCommit(), ask the operator what to do.
                    if (authResult.ReferralText != "")
                    {
                        if (!owner.MsgQuestion(Trl.T("{0}\n{1}\nDo you want to continue?", authResult.ReferralText, authResult.DisplayText)))
                        {
                            return CreditCardAuthorization.AuthorizationResult.NotOk;
                        }
                    }
                    else
                    {

                        if (authResult.RC == NOT_OK)
                        {
                            if (authResult.DisplayText == "") authResult.DisplayText = Trl.T("Authorization error");
                            owner.MsgError(authResult.DisplayText);
                            return CreditCardAuthorization.AuthorizationResult.NotOk;
                        }
                        else if (termType == TERM_APSS && authResult.RC == ERROR_EFT_TIMEOUT)
                        {
                            // In APSS case the display shows the following default string: "KEIN ERGEBNIS\nMoechten Sie die Transaktion manuell nacherfassen?"
                            // according to the Payservices application. So an additonal confirmation with the same text is not needed.
                            if (owner.MsgQuestion("KEIN ERGEBNIS\nMoechten Sie die Transaktion manuell nacherfassen?"))
                            {
                                eftUtility('m', new StringBuilder(513));
                                authResult.RC = OK;
                            }
                            else
                            {
                                return CreditCardAuthorization.AuthorizationResult.NotOk;
                            }
                        }
                        else
                        {
                            MessageBoxParameters mbp = new MessageBoxParameters(Trl.T("Error {0} with EFT terminal.\n{1}\nDo you want to continue?", authResult.RC, authResult.DisplayText), MessageBoxParameters.Icons.Question);
                            mbp.ButtonsText.Clear();
                            mbp.ButtonsText.Add(Trl.T("Yes"));
                            mbp.ButtonsText.Add(Trl.T("No"));
                            if (owner.MessageBox(mbp).ToString() != "0") return CreditCardAuthorization.AuthorizationResult.NotOk;
                        }
                    }
                }
            } while (authResult.RC != OK);

            // Copia i dati della risposta
            if (authResult.Amount > data.Amount)
            {
                authData.Amount = authResult.Amount;
                authData.TipAmount = authResult.Amount - data.Amount;
            }
            authData.CardNumber = authResult.CardNumber;
            authData.CardIdentifier = authResult.CardName.Trim();
            authData.AuthorizationNumber = authResult.AuthNumber;
            authData.ReferenceNumber = authResult.TrxRefNumber;

            // A signature is requested when the driver reports '1', or when it reports '0' but
            // still produced a merchant receipt file. Any other value, including an unset char,
            // never requests a signature.
            authData.AskSignature = (authResult.ReceiptSignature == '1') || ((authResult.ReceiptSignature == '0') && (File.Exists(ccTrxPrintFile)));
            authData.TerminalCode = authResult.TerminalID;

            // The terminal's card name is mapped to the POS card type. These values are checked
            // again when voiding: "EC" and "CASH" cannot be voided on 3C or EPSYS terminals.
            switch (authResult.CardName)
            {
                case "MAESTRO-CH":
                case "MAESTRO-INTERNATIONAL":
                    if (termType == TERM_THALES)
                    {
                        authData.CardType = "??";
                    }
                    else
                    {                 
                        authData.CardType = "EC";
                    }
                    break;
                case "M-CARD":
                case "POSTCARD":
                    authData.CardType = "POST";
                    break;
                case "CASH":
                    authData.CardType = "CASH";
                    break;
                default:
                    authData.CardType = "CC";
                    break;
            }

            return CreditCardAuthorization.AuthorizationResult.Ok;
        }

        /// <summary>
        /// True only for a non-empty all-digit number whose expiry date is today or later. The
        /// expiry comes from manual entry, so month-year values depend on how that entry sets the
        /// day.
        /// </summary>
        private bool CardNumExpValid(string cardNumber, DateTime expirationDate)
        {
            if (string.IsNullOrEmpty(cardNumber))
            {
                return false;
            }

            for (int i = 0; i < cardNumber.Length; i++)
            {
                if ((cardNumber[i] < '0') || (cardNumber[i] > '9'))
                {
                    return false;
                }
            }

            return (expirationDate >= DateTime.Now.Date);
        }

        /// <summary>
        /// Only the last four characters stay visible, for example "4123456789012345" becomes
        /// "************2345". Values of four characters or fewer are returned unmasked.
        /// </summary>
        private static string MaskCardNumber(string cardNumber)
        {
            if (string.IsNullOrEmpty(cardNumber) || cardNumber.Length <= 4)
            {
                return cardNumber;
            }
            return new string('*', cardNumber.Length - 4) + cardNumber.Substring(cardNumber.Length - 4);
        }

        public bool AbortAuthorization()
        {
            return false;
        }

        /// <summary>
        /// The 'c' call and, except on CASH terminals, the transaction-finish call '1' are issued
        /// before the authorisation is marked committed. Their return codes are not checked.
        /// </summary>
        public bool CommitAuthorization(CreditCardAuthorization authData)
        {
            eftUtility('c', new StringBuilder(513));
            if (termType != TERM_CASH) eftUtility('1', new StringBuilder(513));

            if (termType == TERM_APSS)
            {
                owner.MsgInfo(Trl.T("Payment ok\nAmount: {0:N}", authData.Amount));
            }

            if (authData.AskSignature && interactive)
            {
                owner.MsgInfo(Trl.T("Please ask customer to sign the receipt"));
            }

            authData.Committed = true;
            return true;
        }

        public bool RollbackAuthorization(CreditCardAuthorization authData)
        {
            return false;
        }

        /// <summary>
        /// End of day runs only after the session has closed successfully, and it is tried at most
        /// three times. Its receipt is printed after each attempt, and the journal is printed and
        /// deleted once at the end.
        /// </summary>
        public void EndOfDay()
        {
            if (CloseTerminal())
            {
                int rc;

                // tries runs from 0 to 2, so three attempts are made, each with a fresh response
                // buffer.
                for (int tries = 0; tries <= 2; tries++)
                {
                    StringBuilder zRespMsg = new StringBuilder(40);
                    try
                    {
                        owner.WarningInformation(Trl.T("EFT balance running..." + "\n" + "Please wait."));
                        rc = eftEndOfDay(zRespMsg, '-');
                    }
                    finally
                    {
                        owner.WarningClose();
                    }

                    owner.PrintTextFile(eodPrintFile, true);

                    if (rc == OK)
                    {
                        break;
                    }
                    else
                    {
                        owner.MsgError(zRespMsg.ToString().Trim());
                    }
                }

                owner.PrintTextFile(jourPrintFile, true);
                File.Delete(jourPrintFile);
            }
        }

        public void InitTerminal()
        {
            // Only these terminal types get an initialisation, and each one first runs a full end
            // of day. If that close fails, eftInit still runs while the session may be open.
            if (termType == TERM_EPSYS || termType == TERM_cCredit || termType == TERM_MPD || termType == TERM_COMMTRAIN)
            {
                EndOfDay();

                owner.MsgInfo(Trl.T("Please, execute manual operations and press OK when terminal is ready"));

                StringBuilder zDisplayText = new StringBuilder(40);
                int rc;
                try
                {
                    owner.WarningInformation(Trl.T("Initialising device..."));
                    rc = eftInit(zDisplayText, '-');
                }
                finally
                {
                    owner.WarningClose();
                }

                if (rc == OK)
                {
                    owner.PrintTextFile(initPrintFile, true);
                }
                else
                {
                    owner.MsgError(zDisplayText.ToString().Trim());
                }

            }
        }

        public bool CashbackSupported
        {
            get { return false; }
        }

    }
}
