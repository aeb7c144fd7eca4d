/*
 * Drives a serial-attached fiscal receipt printer: it opens and closes fiscal days, prints sale
 * and return receipts, reads totalizers for end-of-day closings, prints non-fiscal lines and
 * uploads a logo, and it also serves as a cash drawer and customer display. Framed commands go
 * through SendFiscalCommand, which first calls WaitEndOfPrintProcess, so each one is preceded by a
 * paper and cover status poll (CheckPaperSequence and CheckPrinterStatus) and by a wait for the
 * printer to finish. Receipt state is kept in subTotal, refundTransactionID, fiscalBarcodes and
 * currentTransactionChange: PreprocessFiscalNode sets the change, OpenFiscalBill resets the rest,
 * the Print methods move subTotal, and CheckTotalPrinted and CloseFiscalBill use all of them. The
 * th230 flag, chosen from the device name in the constructor, switches the command set used in
 * many of these steps.
 */
using System;
using System.Collections.Specialized;
using System.Xml;
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.Utilities;
using System.Drawing;
using System.Collections.Generic;
using System.IO;
using QUAVORIX.Compression.Checksums;
using System.Threading;
using System.Globalization;
using System.Text;

namespace QUAVORIX.FrontEnd.Devices.FiscalPrinters
{
    public class PrinterWNFiscal: FiscalPrinterBase, IDrawer, IDisplay
    {

        /// <summary>
        /// The single serial connection used by every command, status query, drawer request and
        /// display write. It is opened with hardware handshaking in the constructor and set to null
        /// by the finalizer, which is why IsOpen tests it for null.
        /// </summary>
        private SerialPort port;

        /// <summary>
        /// Parsed from the "Drawers" setting. A positive value registers this printer with the
        /// owner as a drawer, and NumDrawers reports it unchanged.
        /// </summary>
        private readonly int numDrawers;
        /// <summary>
        /// True for the MF-TH230 and MF-EJ names. When set, CheckPrinterStatus ignores the
        /// journal-paper bit, and InitPrinter and EndOfDayClosing call CheckElectronicJournal.
        /// </summary>
        private readonly bool electronicJournal;
        /// <summary>
        /// Selects the alternate command set for the MF-TH230: "ba" with fb1/fb2 to open a receipt,
        /// refund forms of the article and total commands, barcodes buffered until close, and
        /// non-fiscal lines written as raw text.
        /// </summary>
        private readonly bool th230;

        /// <summary>
        /// Running receipt total kept on the host side. Articles and supplements add to it,
        /// returned articles and discounts subtract from it, and OpenFiscalDay and OpenFiscalBill
        /// reset it to zero. CheckTotalPrinted sends it as the total line when the printer has not
        /// yet printed one.
        /// </summary>
        private decimal subTotal;
        /// <summary>
        /// Set only on th230 receipts, from the voidCode given to OpenFiscalBill. When non-null,
        /// PrintReturnedArticle and CheckTotalPrinted send their refund variants, and the ID goes
        /// into the "bk" section of the total.
        /// </summary>
        private string refundTransactionID;

        /// <summary>
        /// Printer barcode commands built by GetBarcodeString. They are collected only on th230,
        /// printed by CloseFiscalBill after the closing command, and cleared by OpenFiscalBill.
        /// </summary>
        private readonly List<string> fiscalBarcodes = new List<string>();

        /// <summary>
        /// Refreshed only when CheckPrinterStatus runs its real-time phase. Polls that skip that
        /// phase leave the previous value in place.
        /// </summary>
        private bool globalPaperNearEnd;

        /// <summary>
        /// Serialises the drawer status query in IsOpen. No other member takes this lock.
        /// </summary>
        private readonly object _instanceLocker = new object();
        /// <summary>
        /// The three-argument SendFiscalCommand sets this to true and PrintNonFiscalLines sets it
        /// to false. While it is true, the next fiscal command waits with the real-time paper check
        /// enabled.
        /// </summary>
        private bool fiscalMode;

        /// <summary>
        /// Change amount found in the current transaction's payments by PreprocessFiscalNode.
        /// CloseFiscalBill prints it as a "Resto" payment line when it is not zero.
        /// </summary>
        private decimal currentTransactionChange;

        /// <summary>
        /// Builds the port, applies the per-model settings, registers the drawer and display with
        /// the owner, and then runs InitPrinter, which loops until the printer answers correctly.
        /// Construction therefore blocks until the printer is usable.
        /// </summary>
        public PrinterWNFiscal(DevManager owner, IniValue param, string deviceName)
            : base(owner)
        {
            Name = "WN." + deviceName;

            port = new SerialPort(param.ValueOf("Port"), "Fiscal printer " + Name, SerialPort.Handshaking.Hardware);

            param.ValueOf("KioskMode");

            // The device name is upper-cased before comparing, so the match ignores case. Any name
            // other than these two leaves th230 and electronicJournal false and uses the base
            // command set.
            if (deviceName.ToUpper() == "MF-TH230")
            {
                th230 = true;
                electronicJournal = true;
                // The encoder must be set before CheckFirmwareVersion, because Send and the
                // firmware answer decoding both go through port.TextEncoder.
                port.TextEncoder = Encoding.GetEncoding(858);
                CheckFirmwareVersion();
            }
            else if (deviceName.ToUpper() == "MF-EJ")
            {
                electronicJournal = true;
            }

            // Int32.Parse throws on a non-numeric value, which aborts construction before the port
            // is initialised.
            numDrawers = Int32.Parse(param.ValueOf("Drawers", "0"));
            if (numDrawers > 0)
            {
                Log("Added drawer on printer");
                Owner.AddDrawer(this);
            }

            // Set before InitPrinter. IsOpen returns closed unless Enabled is true.
            Enabled = true;

            InitPrinter();

            Owner.AddDisplay(this);
        }

        /// <summary>
        /// Closes the serial port when the object is finalised and drops the reference.
        /// </summary>
        ~PrinterWNFiscal()
        {
            if (port != null)
                port.Close();
            port = null;
        }

        [Obsolete("Use NearPaperEnd instead")]
        public bool PaperNearEnd
        {
            get { return globalPaperNearEnd; }
        }

        public override bool NearPaperEnd
        {
            get { return globalPaperNearEnd; }
        }

        /// <summary>
        /// Non-zero only for th230, the one model for which OpenFiscalBill keeps a void code as the
        /// refund transaction ID.
        /// </summary>
        public override int ReturnTransactionsDigits
        {
            get { return th230 ? 15 : 0; }
        }

        #region Logging

        /// <summary>
        /// Turns a printer result code into log text formatted as "decimal code: name". For example
        /// 0x51 gives "81: CMD_WRONG_FORMAT". Codes missing from the table get the generic
        /// unknown-code text. CheckErrorState compares the result with decimal 64, which is the
        /// 0x40 case here.
        /// </summary>
        private string GetErrorMessage(int errorCode)
        {
            string message;
            switch (errorCode)
            {
                case 0x10:
                    message = "POWER_FAIL";	    /* Error 16 */
                    break;
                case 0x11:
                    message = "CPU_DEFECT";	    /* Error 17 */
                    break;
                case 0x12:
                    message = "RAM_DEFECT";	    /* Error 18 */
                    break;
                case 0x13:
                    message = "EPROM_CHECKSUM_ERROR";	/* Error 19 */
                    break;
                case 0x14:
                    message = "RTC_BATTERY_EMPTY";	    /* Error 20 */
                    break;
                case 0x15:
                    message = "RAM_CHECKSUM_ERROR";	/* Error 21 */
                    break;
                case 0x16:
                    message = "RTC_RAM_ERROR";	        /* Error 22 */
                    break;
                case 0x17:
                    message = "FW_CHANGE_WHILE_DAY_OPEN";	/* Error 23 */
                    break;
                case 0x21:
                    message = "MFMEM_NOT_CONNECTED";	/* Error 33 */
                    break;
                case 0x22:
                    message = "MFMEM_BYTE_NOT_BURNED";   /* Error 34 */
                    break;
                case 0x23:
                    message = "TKD_RESET_LIMIT_OVERRUN";/* Error 35 */
                    break;
                case 0x24:
                    message = "MFMEM_DEFECT";	        /* Error 36 */
                    break;
                case 0x25:
                    message = "MFMEM_BL_CHECKSUM_ERROR";/* Error 37 */
                    break;
                case 0x26:
                    message = "MFMEM_FULL";	        /* Error 38 */
                    break;
                case 0x27:
                    message = "MFMEM_PTR_ERROR";	/* Error 39 */
                    break;
                case 0x28:
                    message = "SNO_COMPARE_ERROR";	/* Error 40 */
                    break;
                case 0x29:
                    message = "HWDATA_CHECKSUM_ERROR";	/* Error 41 */
                    break;
                case 0x2A:
                    message = "MFMEM_BL_NOT_BURNED";	/* Error 42 */
                    break;
                case 0x2B:
                    message = "MFMEM_BL_LIMIT_OVERRUN";	/* Error 43 */
                    break;
                case 0x2C:
                    message = "MFMEM_BL_READ_ERROR";	/* Error 44 */
                    break;
                case 0x31:
                    message = "PRT_TIMEOUT";	/* Error 49 */
                    break;
                case 0x32:
                    message = "PRT_POWERUP_ERROR";	/* Error 50 */
                    break;
                case 0x33:
                    message = "PRT_ERROR";	        /* Error 51 */
                    break;
                case 0x34:
                    message = "PRT_TIMEOUT_MF";	    /* Error 52 */
                    break;
                case 0x35:
                    message = "PRT_ERRORLINE_MF";	/* Error 53 */
                    break;
                case 0x36:
                    message = "Carta finita";     /* Error 54 */
                    break;
                case 0x37:
                    message = "DISP_TIMEOUT";	    /* Error 55 */
                    break;
                case 0x38:
                    message = "Giornale elettronico non inserito";	/* Error 56 */
                    break;
                case 0x39:
                    message = "EM_EJ_NOT_THE_SAME";	/* Error 57 */
                    break;
                case 0x3A:
                    message = "EM_EJ_NOT_EMPTY";	/* Error 58 */
                    break;
                case 0x40:
                    message = "Il display non è configurato. Verrà ora reinviata la configurazione.";	/* Error 64 */
                    break;
                case 0x41:
                    message = "INT_OPERATOR_DISP_NOT_PRESENT";	/* Error 65 */
                    break;
                case 0x42:
                    message = "INT_CUSTOMER_DISP_NOT_PRESENT";	/* Error 66 */
                    break;
                case 0x43:
                    message = "EXT_CUSTOMER_DISP_NOT_PRESENT";	/* Error 67 */
                    break;
                case 0x44:
                    message = "EXT_OPERATOR_DISP_NOT_PRESENT";	/* Error 68 */
                    break;
                case 0x45:
                    message = "MFC_CUSTOMER_DISP_NOT_PRESENT";	/* Error 69 */
                    break;
                case 0x46:
                    message = "PRT_CUSTOMER_DISP_NOT_PRESENT";	/* Error 70 */
                    break;
                case 0x50:
                    message = "SNO_NOT_PRESENT";	/* Error 80 */
                    break;
                case 0x51:
                    message = "CMD_WRONG_FORMAT";	/* Error 81 */
                    break;
                case 0x52:
                    message = "CMD_WRONG_ORDER";	/* Error 82 */
                    break;
                case 0x53:
                    message = "CMD_TOO_LONG";	    /* Error 83 */
                    break;
                case 0x54:
                    message = "PARA_MFB1_MISSING";	/* Error 84 */
                    break;
                case 0x55:
                    message = "PARA_MFB2_MISSING";	/* Error 85 */
                    break;
                case 0x56:
                    message = "PARA_TH_WRONG_FORMAT";	/* Error 86 */
                    break;
                case 0x57:
                    message = "PARA_DATE_WRONG_FORMAT";	/* Error 87 */
                    break;
                case 0x58:
                    message = "HWDATA_NOT_PRESENT";	/* Error 88 */
                    break;
                case 0x59:
                    message = "MFMEM_NOT_FORMATTED";	/* Error 89 */
                    break;
                case 0x5A:
                    message = "CMD_UNKNOWN";	        /* Error 90 */
                    break;
                case 0x5B:
                    message = "PARA_RANGE_ERROR";	/* Error 91 */
                    break;
                case 0x5C:
                    message = "PARA_WRONG";	    /* Error 92 */
                    break;
                case 0x5D:
                    message = "PARA_WRONG_FORMAT";	/* Error 93 */
                    break;
                case 0x5E:
                    message = "PARA_MISSING";	    /* Error 94 */
                    break;
                case 0x5F:
                    message = "PARA_UNKNOWN";	/* Error 95 */
                    break;
                case 0x61:
                    message = "DATE_NOT_PRESENT";	/* Error 97 */
                    break;
                case 0x62:
                    message = "DATE_NOT_ALLOWED";	/* Error 98 */
                    break;
                case 0x63:
                    message = "CRY_CHANGE_DATE_NOT_PRESENT";	/* Error 99 */
                    break;
                case 0x71:
                    message = "RECEIPT_TOT_OVERFLOW";	/* Error 113 */
                    break;
                case 0x72:
                    message = "PRICE_OVERFLOW";	    /* Error 114 */
                    break;
                case 0x73:
                    message = "RECEIPT_TOT_UNDERFLOW";	/* Error 115 */
                    break;
                case 0x74:
                    message = "DAY_TOT_OVERFLOW";	/* Error 116 */
                    break;
                case 0x75:
                    message = "GRAND_TOT_OVERFLOW";	/* Error 117 */
                    break;
                case 0x81:
                    message = "RECEIPT_TOTAL_WRONG";	/* Error 129 */
                    break;
                case 0x82:
                    message = "BUTTON1_PRESSED";	    /* Error 130 */
                    break;
                case 0x83:
                    message = "BUTTON2_PRESSED";	    /* Error 131 */
                    break;
                case 0x84:
                    message = "TKD_JUMPER_IN_RESET";	/* Error 132 */
                    break;
                case 0x8F:
                    message = "PROGRAM_ERROR";	        /* Error 143 */
                    break;
                case 0x91:
                    message = "TEXT_NOT_ALLOWED";	/* Error 145 */
                    break;
                default:
                    message = "Codice errore sconosciuto";
                    break;
            }

            return String.Format("{0}: {1}", errorCode, message);
        }

        /// <summary>
        /// Converts an amount into whole cents for the printer. For example 12.34 becomes "1234".
        /// Math.Round on a decimal rounds half to even, so 0.125 gives 12.5 and then "12", while
        /// 0.135 gives "14". A negative amount keeps its minus sign.
        /// </summary>
        private string AmountString(decimal amount)
        {
            return Math.Round(amount * 100).ToString();
        }

        #endregion Logging

        #region Low Level Commands Send/Receive

        /// <summary>
        /// Prefixes every log line with the device name. The format string is only treated as a
        /// format when arguments are present, so a plain message that contains braces is logged as
        /// it is.
        /// </summary>
        private void Log(string format, params object[] args)
        {
            if (args.Length > 0) Trace.Log(Name + " " + format, args);
            else Trace.Log(Name + " " + format);
        }

        private void Trc(string format, params object[] args)
        {
            if (args.Length > 0) Trace.Trc(Name + " " + format, args);
            else Trace.Trc(Name + " " + format);
        }

        /// <summary>
        /// Writes the message to the trace and also shows it to the user through Owner.MsgError.
        /// Callers use it for failures the operator should see, and use Trc alone for quiet
        /// diagnostics.
        /// </summary>
        private void LogError(string format, params object[] args)
        {
            Trc(format, args);
            Owner.MsgError(String.Format(format, args));
        }

        /// <summary>
        /// Traces the outgoing text with a hex dump of its encoded bytes and then writes it to the
        /// port. The encoding used for both is port.TextEncoder, which the constructor changes for
        /// th230.
        /// </summary>
        private void Send(string data)
        {
            string msg = "Sending data: '" + data + "' {";
            byte[] rr = port.TextEncoder.GetBytes(data);
            for (int i = 0; i < data.Length; i++)
                msg += rr[i].ToString("X2") + " ";
            msg = msg.Substring(0, msg.Length - 1) + "}";

            Trc(msg);

            port.Send(data);
        }
        
        /// <summary>
        /// Shorthand for a command that has only the first data section.
        /// </summary>
        private void SendFiscalCommand(string data)
        {
            SendFiscalCommand(data, null, null);
        }

        /// <summary>
        /// Shorthand for a command with the first and second data sections.
        /// </summary>
        private void SendFiscalCommand(string data1, string data2)
        {
            SendFiscalCommand(data1, data2, null);
        }

        /// <summary>
        /// Frames a fiscal command as marker 0x1B 0x80, data1, then an optional 0x1B 0x81 section
        /// with data2, an optional 0x1B 0x82 section with data3, and the closing 0x1B 0x83. An
        /// empty or null data2 or data3 leaves out that section and its marker. For example ("T",
        /// "a1250") sends 1B 80 'T' 1B 81 "a1250" 1B 83. The printer must be idle first, so the
        /// method always waits before sending.
        /// </summary>
        private void SendFiscalCommand(string data1, string data2, string data3)
        {
            // data1 is required; a null or empty first section throws before anything is sent.
            if (String.IsNullOrEmpty(data1))
                throw new ArgumentException("Data1 parameter cannot be null for SendFiscalCommand");

            // After a fiscal command the wait also polls real-time paper status. The first command
            // after non-fiscal printing skips that poll.
            if (fiscalMode)
                WaitEndOfPrintProcess(true, false);
            else
                WaitEndOfPrintProcess();


            fiscalMode = true;

            if (data2 == null)
                data2 = "";
            
            if (data3 == null)
                data3 = "";

            string str = String.Format("Sending fiscal command.\n  Data1: {0}", data1);
            if (data2 != "") str += String.Format("\n  Data2: {0}", data2);
            if (data3 != "") str += String.Format("\n  Data3: {0}", data3);
            Trc(str);

            port.SendBytes(new byte[] { 0x1B, 0x80 });
            Send(data1);
            if (data2 != "")
            {
                port.SendBytes(new byte[] { 0x1B, 0x81 });
                Send(data2);
            }
            if (data3 != "")
            {
                port.SendBytes(new byte[] { 0x1B, 0x82 });
                Send(data3);
            }
            port.SendBytes(new byte[] { 0x1B, 0x83 });
        }

        /// <summary>
        /// Variant used by SetBillHeader. The second section is always sent, even when empty, and
        /// the caller's byteCommand is sent where the 0x82 marker would go, right before data3.
        /// Unlike the other overloads it does not check data1 and does not change fiscalMode.
        /// </summary>
        private void SendFiscalCommand(string data1, string data2, byte[] byteCommand, string data3)
        {
            WaitEndOfPrintProcess();
            
            if (data2 == null)
                data2 = "";

            if (data3 == null)
                data3 = "";

            port.SendBytes(new byte[] { 0x1B, 0x80 });
            Send(data1);
            port.SendBytes(new byte[] { 0x1B, 0x81 });
            Send(data2);
            port.SendBytes(byteCommand);
            Send(data3);
            port.SendBytes(new byte[] { 0x1B, 0x83 });
        }

        #region With String Parameter

        private bool Read(out string data, int dataLen)
        {
            return Read(out data, dataLen, true);
        }

        /// <summary>
        /// Reads exactly dataLen bytes, each with its own 100 ms timeout, and stops at the first
        /// timeout. It returns true only when the full count arrived. raiseReadError chooses
        /// between a user-visible error and a trace-only note for a short read. The partial data is
        /// still returned in data.
        /// </summary>
        private bool Read(out string data, int dataLen, bool raiseReadError)
        {
            data = "";

            for (int i = 0; i < dataLen; i++)
            {
                byte b;
                if (!port.Read(out b, 100))
                    break;

                // Each byte is cast directly to a char, so the string holds values 0 to 255 rather
                // than text decoded by port.TextEncoder. GetMFCStatus relies on this when it casts
                // characters back to status bytes.
                data += ((char)b).ToString();
            }

            if (data.Length != dataLen)
            {
                if (raiseReadError)
                    LogError("Timeout in lettura dalla stampante {0}. Caratteri ricevuti: {1}. Caratteri attesi: {2}", Name, data.Length, dataLen);
                else
                    Trc("Timeout in lettura dalla stampante {0}. Caratteri ricevuti: {1}. Caratteri attesi: {2}", Name, data.Length, dataLen);
            }

            string msg = "Received answer: '" + data + "' {";
            byte[] rr = port.TextEncoder.GetBytes(data);
            for (int i = 0; i < data.Length; i++)
                msg += rr[i].ToString("X2") + " ";
            msg = msg.Substring(0, msg.Length - 1) + "}";
            Trc(msg);

            return data.Length == dataLen;
        }
        /// <summary>
        /// Clears the buffers first so a stale byte is not taken as the answer, then waits up to
        /// 500 ms for a single reply byte.
        /// </summary>
        private bool SendAndGet(string data, out byte answer)
        {
            port.ClearBuffers();
            Send(data);
            if (port.Read(out answer, 500))
            {
                Trc("Received answer (single byte): " + answer.ToString("X2"));
                return true;
            }
            Trc("Timeout waiting for single byte answer");
            return false;
        }

        private bool ReadAnswer(byte answerHeader, out string answer)
        {
            return ReadAnswer(answerHeader, out answer, true);
        }

        /// <summary>
        /// Parses a framed answer: ESC, then 's', then a two-byte big-endian length, then one
        /// header byte, then the data. The length counts the header byte, so it is reduced by one
        /// before the data is read. For example ho = 0 and lo = 10 give 10, so 9 data bytes are
        /// read. Any step that times out, or a header that does not match answerHeader, returns
        /// false without reading the data.
        /// </summary>
        private bool ReadAnswer(byte answerHeader, out string answer, bool raiseReadError)
        {
            answer = "";

            // Il messaggio deve iniziare con Esc 's'
            char c;
            if (!port.WaitFor(out c, 300, '\x1b'))
            {
                Trc("Printer didn't send the expected character: ESC");
                return false;
            }
            if (!port.WaitFor(out c, 50, 's'))
            {
                Trc("Printer didn't send the expected character: 's'");
                return false;
            }

            byte ho;
            if (!port.Read(out ho, 50))
            {
                Trc("Unable to get the response length (High byte)");
                return false;
            }
            byte lo;
            if (!port.Read(out lo, 50))
            {
                Trc("Unable to get the response length (Low byte)");
                return false;
            }
            // The high byte comes first: ho = 1 and lo = 4 give 260.
            int dataLen = ho * 256 + lo;

            dataLen--;

            byte rHeader;
            if (!port.Read(out rHeader, 50))
            {
                Trc("Unable to get the response header");
                return false;
            }
            if (rHeader != answerHeader)
            {
                Trc("Answer header byte differs from expected. Received: {0}, Expected {1}", rHeader.ToString("X2"), answerHeader.ToString("X2"));
                return false;
            }

            Trc("Received expected answer header. Expected data length: " + dataLen.ToString());


            // ora si attendono i dati effettivi
            return Read(out answer, dataLen, raiseReadError);
        }
        /// <summary>
        /// Clears the buffers, sends the request and parses the framed answer. The raiseReadError
        /// default of true makes a short answer visible to the user.
        /// </summary>
        private bool SendAndGet(string data, byte answerHeader, out string answer, bool raiseReadError = true)
        {
            port.ClearBuffers();
            Send(data);
            return ReadAnswer(answerHeader, out answer, raiseReadError);
        }

        #endregion With String Parameter
        #endregion Low Level Commands Send/Receive

        #region States Checking

        private bool CheckPaperSequence()
        {
            return CheckPaperSequence(true, false);
        }

        /// <summary>
        /// Polls status until the printer is usable. It returns true once a poll succeeds and
        /// stopOnPaperNearEnd does not apply. On a self-ordering till any failed poll throws
        /// UnrecoverableFiscalException. On other tills a failure that is not an out-of-paper
        /// condition returns false, while out-of-paper makes the loop poll again until paper is
        /// back.
        /// </summary>
        private bool CheckPaperSequence(bool checkRealTimeStatus, bool stopOnPaperNearEnd)
        {
            bool outOfPaper = false;
            bool paperNearEnd = false;

            while (true)
            {
                if (CheckPrinterStatus(checkRealTimeStatus, out paperNearEnd, out outOfPaper))
                {
                    // When the caller asks to stop on near-end, the condition is reported and,
                    // outside self-ordering tills, the loop polls again. The method then only
                    // leaves the loop once near-end has cleared or a poll fails.
                    if (stopOnPaperNearEnd && paperNearEnd)
                    {
                        LogError("Carta scontrino terminata");

                        if (Owner.TillData.TillType == DbTill.Types.SelfOrdering)
                            throw new UnrecoverableFiscalException();
                    }
                    else
                    {
                        break;
                    }                            
                }
                else
                {
                    if (Owner.TillData.TillType == DbTill.Types.SelfOrdering)
                        throw new UnrecoverableFiscalException();

                    if (!outOfPaper)
                        return false;
                }
            }

            // Siamo qua se non ci sono errori (per esempio non c'é la carta)
            if (outOfPaper)
            {
                Thread.Sleep(100);
                for (int i = 0; i < 5; i++)
                {
                    CheckErrorState(false);
                    Thread.Sleep(100);
                    VoidAll(10);
                }
                return false;
            }

            return true;
        }

        private void WaitEndOfPrintProcess()
        {
            WaitEndOfPrintProcess(false, false);
        }

        /// <summary>
        /// Makes sure paper and status are fine, then sends "\x1BV" and waits up to 10 s for any
        /// reply character as the sign that printing has finished. If the paper check fails it
        /// returns at once without waiting. On a timeout the paper sequence is checked again, and a
        /// second failure throws UnrecoverableFiscalException.
        /// </summary>
        private void WaitEndOfPrintProcess(bool checkRealTimeStatus, bool stopOnPaperNearEnd)
        {
            if (!CheckPaperSequence(checkRealTimeStatus, stopOnPaperNearEnd))
                return;

            Send("\x1Bv");
            char c;
            if (!port.Read(out c, 10000))
            {
                Log("Timeout while waiting end of printing process");
                if (!CheckPaperSequence())
                    throw new UnrecoverableFiscalException();
                
            }
        }

        private bool CheckPrinterStatus(bool checkRealTimeStatus = true)
        {
            bool paperNearEnd;
            bool paperFinished;
            return CheckPrinterStatus(checkRealTimeStatus, out paperNearEnd, out paperFinished);
        }

        /// <summary>
        /// Two polls share one retry counter. The optional real-time poll sets the near-end and
        /// paper-finished flags. The second poll checks journal paper, cover, offline state and
        /// mechanical errors. Each poll gives up when the counter passes 5. For example, if the
        /// first poll needed two retries (tries = 2), the second gives up after its fourth failed
        /// attempt, when tries reaches 6.
        /// </summary>
        private bool CheckPrinterStatus(bool checkRealTimeStatus, out bool paperNearEnd, out bool paperFinished)
        {
            // Realtime status request
            Trc("Checking printer status");

            int tries = 0;
            paperNearEnd = false;
            paperFinished = false;
            byte answer;
            if (checkRealTimeStatus)
            {
                while (!SendAndGet("\x10\x04\x04", out answer))
                {
                    tries++;
                    System.Threading.Thread.Sleep(200);

                    if (tries > 5)
                    {
                        LogError("Impossibile ottenere lo stato della stampante {0}", Name);
                        return false;
                    }
                }

                //Byte 1
                if ((answer & 0x04) > 0 || (answer & 0x08) > 0)
                {
                    globalPaperNearEnd = true;
                    paperNearEnd = true;
                    // Lo stampiamo solo in trace, altrimenti usciamo sempre puntualmente su exception / timeout durante la stampa
                    Trace.Trc(Name + " Paper Near End");
                }
                else
                {
                    globalPaperNearEnd = false;
                }

                //Byte 2
                if ((answer & 0x20) > 0 || (answer & 0x40) > 0)
                {
                    paperFinished = true;
                    Trace.Trc(Name + " Paper Finished");
                    LogError("Carta scontrino terminata o assente");
                    return false;                    
                }
            }

            // New Paper Status
            for (; ; )
            {
                if (SendAndGet("\x1D\x05", out answer))
                    break;
                tries++;
                System.Threading.Thread.Sleep(200);

                if (tries > 5)
                {
                    LogError("Impossibile ottenere lo stato della stampante {0}", Name);
                    return false;
                }
            }

            // Bit 0x01 is treated as journal paper low or missing. Models with an electronic
            // journal ignore it.
            if ((answer & 0x01) > 0 && !electronicJournal)
            {
                LogError("Carta giornale quasi terminata o assente");
                return false;
            }
            if ((answer & 0x04) > 0)
            {
                LogError("Coperchio stampante aperto");
                return false;
            }
            if ((answer & 0x08) > 0)
            {
                LogError("Stampante offline. Veriricare presenza carta.");
                return false;
            }
            if ((answer & 0x40) > 0)
            {
                LogError("Problema meccanico con la stampante, verificare taglierina automatica");
                return false;
            }
            if (paperFinished)
            {
                LogError("Carta scontrino terminata");
                return false;
            }
            return true;
        }

        #endregion States Checking

        #region Commands

        /// <summary>
        /// Requests the MFC status frame (header 10), trying up to six times 200 ms apart. The
        /// answer is parsed by fixed offsets: two status bytes, ';' at index 2, the timestamp from
        /// index 3, the next receipt number at 21, the last closing date at 28 and the serial
        /// number at 37 to 44. The answer must therefore hold at least 45 characters. As a side
        /// effect it stores SerialNumber, which EndOfDayClosing reports.
        /// </summary>
        private bool GetMFCStatus(out PrinterStatus status)
        {
            Trc("Retrieving printer MFC status");

            status = null;

            string data;
            int nTries = 0;
            while (!SendAndGet("\x1B+\n", 10, out data, false))
            {
                nTries++;
                Thread.Sleep(200);
                if (nTries > 5)
                {
                    LogError("Impossibile ottenere lo stato (MFC) della stampante {0}", Name);
                    return false;
                }
            }

            byte mfcSB1 = (byte)data[0];
            byte mfcSB2 = (byte)data[1];

            if (data[2] != ';')
            {
                LogError("Formato errato risposta a richiesta di stato MFC");
                return false;
            }
            Trc("Status byte 1: " + mfcSB1.ToString("X2"));
            Trc("Status byte 2: " + mfcSB2.ToString("X2"));
            Trc("Printer timestamp (ss,mm,hh;dd,mm,yy):" + data.Substring(3, 8 + 1 + 8));
            Trc("Next receipt number: " + data.Substring(21, 6));
            Trc("Last closing date (dd,mm,yy): " + data.Substring(28, 8));
            SerialNumber = data.Substring(37, 8);
            Trc("Serial number: " + SerialNumber);

            // The two raw bytes are decoded into named flags by PrinterStatus. Callers use
            // DayOpen, DocumentOpen, ReceiptOpen, ReportOpen, ReceiptTotalPrinted, CMDInterrupted
            // and Blockade from it.
            status = new PrinterStatus(mfcSB1, mfcSB2);
            
            Trc("Status.Blockade: {0}", status.Blockade);
            Trc("Status.Training: {0}", status.TrainingMode);
            Trc("Status.DayOpen: {0}", status.DayOpen);
            Trc("Status.ReceiptOpen: {0}", status.ReceiptOpen);
            Trc("Status.ReportOpen: {0}", status.ReportOpen);
            Trc("Status.DocumentOpen: {0}", status.DocumentOpen);
            Trc("Status.ReceiptTotalPrinted: {0}", status.ReceiptTotalPrinted);
            Trc("Status.TKDResendInProgress: {0}", status.TKDResendInProgress);
            Trc("Status.FiscalModeOn: {0}", status.FiscalModeOn);
            Trc("Status.PrintoutInterrupted: {0}", status.PrintoutInterrupted);
            Trc("Status.CMDInterrupted: {0}", status.CMDInterrupted);

            return true;
        }

        /// <summary>
        /// Sends the display configuration and expects a framed answer with header 13 whose first
        /// data character is a result code. A non-zero code is shown through GetErrorMessage. It is
        /// called from InitPrinter and again by CheckErrorState when the printer reports code 64.
        /// </summary>
        private void SendDisplaySettings()
        {
            Log("Setting up display");

            string data;
            if (!SendAndGet("\x1B+\r1C11C1", 13, out data, true))
            {
                LogError("Impossibile impostare il display per la stampante {0}", Name);
                return;
            }
            int resultCode = data[0];
            if (resultCode != 0)
                LogError("Errore durante l'impostazione del display: {0}", GetErrorMessage(resultCode));
            return;
        }

        private bool CheckErrorState()
        {
            return CheckErrorState(true);
        }

        /// <summary>
        /// Queries the error state (answer header 8), trying up to four times 100 ms apart. The
        /// result code is data[1], and 0 means no error. showErrorMessage chooses between a
        /// user-visible error and trace only. Any non-zero code returns false, even after the
        /// display is reconfigured for code 64.
        /// </summary>
        private bool CheckErrorState(bool showErrorMessage)
        {
            string data;
            int nTries = 0;
            while (!SendAndGet("\x1B+\x08", 8, out data, true))
            {
                Thread.Sleep(100);
                nTries++;
                if (nTries > 3)
                {
                    string m = "Impossibile verificare lo stato della stampante fiscale " + Name;
                    if (showErrorMessage)
                        LogError(m);
                    else
                        Trc(m);
                    return false;
                }
            }

            int resultCode = data[1];
            if (resultCode != 0)
            {
                string m = string.Format("Errore stampante {0}: {1}", Name, GetErrorMessage(resultCode));
                if (showErrorMessage)
                    LogError(m);
                else
                    Trc(m);

                // 64 is 0x40, the code mapped to the display-not-configured text, so the display
                // settings are sent again before returning false.
                if (resultCode == 64)
                {
                    SendDisplaySettings();
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads journal size, free space and number of closings as single bytes, so each value is
        /// 0 to 255, and estimates how many closings still fit. For example size 200, free 150 and
        /// 10 closings give an average of (200 - 150) / 10 = 5 and 150 / 5 = 30 remaining, which is
        /// under 60 and raises the warning. numClosings stays 0 if any read fails or no closing has
        /// been made yet.
        /// </summary>
        private void CheckElectronicJournal(out int numClosings)
        {
            Log("CheckElectronicJournal");

            numClosings = 0;

            byte value;

            // get journal size to calculate average closing size
            byte[] command = new byte[] { 27, 128, (byte)'p', (byte)'a', 27, 131, 27, 43, 9 };
            // These queries are written with port.Send without clearing the buffers first, so a
            // leftover byte would be read as the answer.
            port.Send(command);
            if (!port.Read(out value, 100))
            {
                LogError("Impossible ottenere lo stato del giornale elettronico (#1)");
                return;
            }
            int sizeJournal = value;

            // get free space
            command = new byte[] { 27, 128, (byte)'p', (byte)'b', 27, 131, 27, 43, 9 };
            port.Send(command);
            if (!port.Read(out value, 100))
            {
                LogError("Impossible ottenere lo stato del giornale elettronico (#2)");
                return;
            }
            int freeSpace = value;

            // number of closings made 
            command = new byte[] { 27, 128, (byte)'p', (byte)'g', 27, 131, 27, 43, 9 };
            port.Send(command);
            if (!port.Read(out value, 100))
            {
                LogError("Impossible ottenere lo stato del giornale elettronico (#3)");
                return;
            }
            int numClosingInJournal = value;

            Trc("Journal size: {0} Free space: {1} Closings made: {2}", sizeJournal, freeSpace, numClosingInJournal);
            if (numClosingInJournal > 0)
            {
                int averageClosingSize = (sizeJournal - freeSpace) / numClosingInJournal;
                Trc("Average closing size: {0}", averageClosingSize);
                numClosings = (freeSpace / averageClosingSize);
                Trc("Number of remaining closings: {0}", numClosings);
                if (numClosings < 60)
                {
                    Owner.MsgWarning(String.Format("Attenzione. Il giornale elettronico ha ancora\nspazio sufficente per circa {0} chiusure.\nPrepararsi alla sostitizione.", numClosings), 20);
                }
            }
            else
            {
                Trc("Number of closings = 0");
            }
        }

        /// <summary>
        /// Reads the firmware version (answer header 9) from bytes 2 and 4 of the answer and
        /// combines them as major * 1000 + minor. For example major 1 and minor 3 give 1003, which
        /// is below 1004 and produces the warning. A failed read is reported but does not stop
        /// construction.
        /// </summary>
        private void CheckFirmwareVersion()
        {
            Log("CheckFirmwareVersion");

            string answer;
            byte[] command = new byte[] { 27, 128, (byte)'r', (byte)'f', 27, 131, 27, 43, 9 };
            port.ClearBuffers();
            port.Send(command);
            if (!ReadAnswer(9, out answer))
            {
                string msg = "Attenzione, impossibile verificare la versione del firmware della stampante MF-TH230";
                Trace.Log(msg);
                Owner.MsgError(msg);
                return;
            }

            byte[] resp = port.TextEncoder.GetBytes(answer);
            int major = resp[2];
            int minor = resp[4];
            Log("Firmware version: {0}.{1}", major, minor);
            int fw = (major * 1000) + minor;
            if (fw < 1004)
            {
                string msg = string.Format("Attenzione la versione del firmware minima necessaria \nper la stampante fiscale MF-TH230 é la 01.01.04 \nmentre la versione attuale é la 0{0}.01.0{1}", major, minor);
                Trace.Log(msg);
                Owner.MsgError(msg);
            }
        }

        /// <summary>
        /// Asks the printer for its last command (answer header 15), resends it as the first
        /// section of a fiscal command, and then reports success only if the MFC status no longer
        /// shows CMDInterrupted.
        /// </summary>
        private bool RepeatLastCommand()
        {
            string prevCmd;
            if (!SendAndGet("\x1B+\x0F", 15, out prevCmd))
                return false;

            SendFiscalCommand(prevCmd);
            PrinterStatus mfcStatus;
            if (!GetMFCStatus(out mfcStatus))
                return false;
            if (mfcStatus.CMDInterrupted)
                return false;
            return true;
        }

        /// <summary>
        /// Repeats the void command until the status shows no document, receipt or report open,
        /// with up to numRetries attempts 10 ms apart. A status read that fails counts as still
        /// open. For example VoidAll(3) sends the command at most three times and returns false if
        /// something is still open after the third.
        /// </summary>
        private bool VoidAll(int numRetries)
        {
            bool docOpen;
            int tries = 0;
            do
            {
                VoidAll();
                PrinterStatus mfcStatus;
                if (GetMFCStatus(out mfcStatus))
                {
                    docOpen = mfcStatus.DocumentOpen || mfcStatus.ReceiptOpen || mfcStatus.ReportOpen;
                }
                else
                {
                    docOpen = true;
                }
                if (docOpen)
                {
                    Thread.Sleep(10);
                    tries++;
                }
            } while (docOpen && tries < numRetries);

            return !docOpen;
        }

        /// <summary>
        /// Sends the "aa" fiscal command, which the callers follow with a status check for open
        /// documents, and waits for the printer to finish.
        /// </summary>
        private void VoidAll()
        {
            SendFiscalCommand("aa");
            WaitEndOfPrintProcess();
        }

        /// <summary>
        /// Retries the full start-up sequence until every step succeeds. Exceptions are caught and
        /// count as a failure, so the loop also runs again after an UnrecoverableFiscalException.
        /// The sequence is: wait, send "\x1B@", check paper and cover status, read the MFC status,
        /// resend an interrupted command, void until nothing is open, and configure the display.
        /// </summary>
        private void InitPrinter()
        {
            for (; ; )
            {
                bool ok;
                try
                {
                    WaitEndOfPrintProcess();

                    Send("\x1B@");
                    WaitEndOfPrintProcess();

                    ok = CheckPrinterStatus();

                    if (ok)
                    {
                        WaitEndOfPrintProcess();

                        PrinterStatus status;
                        ok = GetMFCStatus(out status);

                        if (!ok)
                            continue;

                        if (status.CMDInterrupted)
                        {
                            ok = RepeatLastCommand();
                            if (!ok)
                                continue;
                            WaitEndOfPrintProcess();
                            ok = GetMFCStatus(out status);
                            if (!ok)
                                continue;
                        }

                        // This inner loop has no retry cap. If a status read fails, docOpen keeps
                        // its previous value and ok becomes false, so the display step is skipped
                        // and the outer loop starts over.
                        bool docOpen = false; ;
                        do
                        {
                            VoidAll();
                            ok = GetMFCStatus(out status);
                            if (ok)
                            {
                                docOpen = status.DocumentOpen || status.ReceiptOpen || status.ReportOpen;
                            }
                        } while (docOpen);
                    }

                    if (ok)
                    {
                        SendDisplaySettings();
                    }
                }
                catch
                {
                    ok = false;
                }

                if (ok)
                    break;
            }

            // The journal capacity check runs once, after initialisation has succeeded, and any
            // failure in it is ignored.
            try
            {
                if (electronicJournal)
                {
                    int dummy;
                    CheckElectronicJournal(out dummy);
                }
            }
            catch
            {
            }
        }

        #endregion Commands

        #region Fiscal Printing

        /// <summary>
        /// Loops until the MFC status reports the fiscal day as open. While it is closed, the clock
        /// and bill header are sent, and SetBillHeader logs that it performs the fiscal day
        /// opening. Then the status is read again. From the second pass on the user is told to
        /// power-cycle the printer. A status read that fails also repeats the loop. Blockade
        /// returns false, and all other exits return true.
        /// </summary>
        public override bool OpenFiscalDay(DbOperator currentOperator)
        {
            Log("OpenFiscalDay called");
            subTotal = 0;

            bool ok;
            bool warningShown = false;            
            do
            {
                PrinterStatus status;
                ok = GetMFCStatus(out status);

                if (ok)
                {                  
                    if (status.Blockade)
                    {
                        LogError("La stampante è in blocco. Contattare l'assistenza!");
                        return false;
                    }
                    else
                    {
                        if (!status.DayOpen)
                        {
                            if (warningShown == true)
                                Owner.MsgError(string.Format("Stampante fiscale {0}. Problemi in apertura giornata, provare a spegnere e riaccendere la stampante", Name));

                            SetDateTime();

                            if (th230 && String.IsNullOrEmpty(Owner.TillData.BillHeader))
                                Owner.MsgWarning("La stampante fiscale TH-230 necessita dell' intestazione scontrino per operare.\nControllare che in Admin l' header sia valorizzato.");                                                                  

                            SetBillHeader();

                            ok = false;
                            warningShown = true;
                        }                        
                    }
                }
            
            } while (!ok);

            return true;
        }

        /// <summary>
        /// Reads amount totalizer index as cents (answer header 9) and divides by 100, so "12345"
        /// gives 123.45. A read failure is reported and yields 0.
        /// </summary>
        private decimal GetFiscalAmountTotalizer(char index)
        {
            decimal amount;

            amount = 0;

            string data;
            byte[] command = new byte[] { 27, 128, (byte)'L', (byte)'E', (byte)'A', (byte)index, 27, 131, 27, 43, 9 };
            port.Send(command);
            if (!ReadAnswer(9, out data))
            {
                LogError("Impossibile ottenere totalizzatore fiscale: {0}. Errore in ricezione", index);
            }
            else
            {
                if (data.Trim() == "0")
                    amount = 0;
                else
                    amount = Convert.ToDecimal(data) / 100;
            }

            Trc("Got fiscal totalizer {0}. Value: {1}", index, amount);
            return amount;
        }

        /// <summary>
        /// Same request as GetFiscalAmountTotalizer but for a counter totalizer, returned as an
        /// integer. A read failure is reported and yields 0, while a non-numeric answer makes
        /// Convert.ToInt32 throw.
        /// </summary>
        private int GetFiscalCounterTotalizer(char index)
        {
            int val = 0;
            
            byte[] command = new byte[] { 27, 128, (byte)'L', (byte)'E', (byte)'C', (byte)index, 27, 131, 27, 43, 9 };
            port.Send(command);
            string data;
            if (!ReadAnswer(9, out data))
            {
                LogError("Impossibile ottenere totalizzatore fiscale: {0}. Errore in ricezione", index);
            }
            else
            {
                val = Convert.ToInt32(data);
            }

            Trc("Got fiscal totalizer {0}. Value: {1}", index, val);

            return val;
        }

        /// <summary>
        /// Moves the fiscal-vat-code node after the last payment node, or to the end when there are
        /// no payments, so it comes after the payments in document order. It then records the
        /// change amount, and the last cash-change found among the payments wins. On th230 it
        /// rejects transactions that mix discounts with returned items in a way the printer cannot
        /// close.
        /// </summary>
        protected override void PreprocessFiscalNode(XmlNode node)
        {
            XmlNode vatCodeNode = node.SelectSingleNode("fiscal-vat-code");
            if (vatCodeNode != null)
            {
                node.RemoveChild(vatCodeNode);
                XmlNodeList paymentsNodes = node.SelectNodes("payment");
                if (paymentsNodes != null && paymentsNodes.Count > 0)
                {
                    node.InsertAfter(vatCodeNode, paymentsNodes[paymentsNodes.Count - 1]);
                }
                else
                {
                    node.AppendChild(vatCodeNode);
                }
            }

            // Prima passata per cercare il resto (perchè cosi posso applicarlo ad un pagamento, -> response riferita a tale payment)
            currentTransactionChange = 0;
            XmlNodeList paymentsFound = node.SelectNodes("payment");
            if (paymentsFound != null)
            {
                foreach (XmlNode nodeloop in paymentsFound)
                {
                    // Per i pagamenti
                    XmlNode changeNode = nodeloop.SelectSingleNode("cash-change");
                    if (changeNode != null)
                    {
                        this.currentTransactionChange = Convert.ToDecimal(changeNode.InnerText, NumberFormatInfo.InvariantInfo);
                    }
                }
            }

            // Sums run in document order. sumPos adds every printed trans-item price, discounts
            // included. sumDisc adds non-negative article and menu prices. sumNeg adds negative
            // article and menu prices that have a negative quantity or weight. A non-negative
            // discount is flagged when returns so far exceed the positives. For example +3
            // (sumDisc 3), then -5 with quantity -1 (sumNeg -5), then discount 1 is flagged
            // because 3 < 5. A later +10 makes sumPos 9, which is at least 0, so the transaction
            // is refused.
            if (th230)
            {
                // Trova i prodotti con sconti negativi, dovuti agli sconti su articoli non negativi
                decimal sumPos = 0;
                decimal sumNeg = 0;
                decimal sumDisc = 0;
                bool discFound = false;
                XmlNodeList transNodes = node.SelectNodes("*");
                if (transNodes != null)
                {
                    foreach (XmlNode nodeloop in transNodes)
                    {
                        if (nodeloop.Name.ToLower() == "trans-item")
                        {
                            string transItemType = "";
                            if (nodeloop.Attributes != null)
                            {
                                XmlAttribute attr = nodeloop.Attributes["type"];
                                if (attr != null) transItemType = attr.Value;
                            }
                            decimal quantity = GetDecimalNodeValue(nodeloop, "quantity");
                            decimal weight = GetDecimalNodeValue(nodeloop, "weight");
                            decimal price = GetDecimalNodeValue(nodeloop, "total-price");
                            if (transItemType != "not-printed-article")
                                sumPos += price;

                            switch (transItemType)
                            {
                                case "article":
                                    if (price >= 0)
                                        sumDisc += price;
                                    else if (quantity < 0 || weight < 0)
                                        sumNeg += price;
                                    break;
                                case "discount":
                                    if (price >= 0 && sumNeg < 0 && (sumDisc == 0 || sumDisc < Math.Abs(sumNeg)))
                                    {
                                        discFound = true;
                                    }
                                    break;
                                case "menu":
                                    if (price >= 0)
                                    {
                                        sumDisc += price;
                                    }
                                    else if (quantity < 0 || weight < 0)
                                    {
                                        sumNeg += price;
                                    }
                                    break;
                            }
                        }
                    }

                }


                if (discFound && sumPos >= 0)
                {
                    Owner.MsgWarning("Attenzione!!!\nLa stampante non gestisce gli sconti in determinate condizioni con articoli negativi.\nLa transazione non può essere chiusa.");
                    throw new UnrecoverableFiscalException();
                }
            }
        }

        /// <summary>
        /// Resets the receipt state, confirms that status can be read, and voids anything still
        /// open with up to three attempts. It then opens the receipt: "C" on most models, or on
        /// th230 "ba" with "fb1" for a sale or "fb2" when a void code marks a return. A non-zero
        /// error state afterwards throws UnrecoverableFiscalException.
        /// </summary>
        protected override void OpenFiscalBill(XmlNode node, string voidCode, int transNum, int logoIndex)
        {
            Trc("*** OpenFiscalBill()");
            WaitEndOfPrintProcess();

            subTotal = 0;
            refundTransactionID = null;
            PrinterStatus status;
            if (!GetMFCStatus(out status))
                throw new FiscalException();
            if (!VoidAll(3))
            {
                Owner.MsgError("Impossibile annullare: scontrino ancora aperto");
                throw new UnrecoverableFiscalException();
            }

            string cmd = "C";
            string cmdp2 = null;
            if (th230)
            {
                cmd = "ba";
                if (voidCode == null) cmdp2 = "fb1"; // sale
                else cmdp2 = "fb2"; // sale return
                refundTransactionID = voidCode;
                fiscalBarcodes.Clear();
            }
            SendFiscalCommand(cmd, cmdp2);
            WaitEndOfPrintProcess();
            if (!CheckErrorState())
                throw new UnrecoverableFiscalException();
        }

        /// <summary>
        /// Makes up to two void attempts.
        /// </summary>
        protected override void VoidOpenBills()
        {
            VoidAll(2);
            
        }

        /// <summary>
        /// Sends the total line only while the printer reports that no total has been printed yet,
        /// so the first payment and the closing can both call this safely. For example a subTotal
        /// of 12.50 sends ("T", "a1250"). In a refund, -12.50 sends ("da", "ab1250", "bk" + ID),
        /// using the absolute value.
        /// </summary>
        private void CheckTotalPrinted()
        {
            PrinterStatus status;
            if (!GetMFCStatus(out status))
                throw new FiscalException();

            if (!status.ReceiptTotalPrinted)
            {
                Trc("Printing total line. Amount: {0}", subTotal);

                if (refundTransactionID != null)
                    SendFiscalCommand("da", "ab" + AmountString(Math.Abs(subTotal)), "bk" + refundTransactionID);
                else
                    SendFiscalCommand("T", "a" + AmountString(subTotal));
            }
        }

        /// <summary>
        /// The description is cut to 14 characters and the amount goes in the "e" section in cents.
        /// </summary>
        private void PrintNotPaidPayment(string description, decimal amount)
        {
            Trc("PrintNotPaidPayment. {0} : {1}", description, amount);

            description = ConvertTotal(description);
            if (description.Length > 14)
                description = description.Substring(0, 14);

            // When editing this string also edit PrintStandardPayment and verify the char count (must match)
            SendFiscalCommand("U" + description, "e" + AmountString(amount));
            
        }

        /// <summary>
        /// Builds a 37-character text line with the description on the left and the amount
        /// right-aligned, and keeps at least one space between them. For example "Contanti" and
        /// 10.5 give "10,50" (5 characters), so the description may take up to 31 characters. It is
        /// padded with 24 spaces to 37. The amount is formatted with the current culture and any
        /// point is turned into a comma.
        /// </summary>
        private void PrintStandardPayment(string description, decimal amount)
        {
            Trc("PrintStandardPayment. {0} : {1}", description, amount);

            description = ConvertTotal(description);
            string amountString = amount.ToString("#0.00").Replace(".", ",");
            int maxNameLength = 37 - amountString.Length - 1;
            if (description.Length > maxNameLength)
                description = description.Substring(0, maxNameLength);

            string line = description + amountString.PadLeft(37 - description.Length, ' ');

            // When editing this string also edit PrintNotPaidPayment and verify the char count compatibility (must match)
            SendFiscalCommand("R" + line);

        }

        /// <summary>
        /// Waits for the printer, then reads counter totalizer '0' (answer header 9) as the bill
        /// number. A read failure throws UnrecoverableFiscalException, so CloseFiscalBill cannot
        /// return a bogus number.
        /// </summary>
        private int GetLastBillNumber()
        {
            Trc("GetLastBillNumber");

            WaitEndOfPrintProcess();
            byte[] command = new byte[] { 27, 128, (byte)'L', (byte)'E', (byte)'C', (byte)'0', 27, 131, 27, 43, 9 };
            port.Send(command);
            string answer;
            if (!ReadAnswer(9, out answer))
            {
                LogError("Richiesta numero scontrino fallita (errore in lettura)");
                throw new UnrecoverableFiscalException();
            }
            int res = Convert.ToInt32(answer.Trim());
            Trc("Last bill number received: {0}", res);

            return res;
        }

        /// <summary>
        /// Prints the quantity text first when there is one, then sends the description with the
        /// total in cents in the "a" section, and adds the total to subTotal.
        /// </summary>
        [Obsolete]
        protected override void PrintArticle(XmlNode node, string description, string quantityDescription, decimal quantity, decimal weight, decimal unitAmount, decimal totalPrice, decimal discountAmount, decimal vatPercent)
        {
            Trc("*** PrintArticle. {0} : {1}", description, totalPrice);

            if (quantityDescription != "")
            {
                PrintText(quantityDescription);
            }

            description = ConvertTotal(description);

            SendFiscalCommand("D" + description, "a" + AmountString(totalPrice));
            subTotal += totalPrice;
        }

        /// <summary>
        /// In a th230 refund the item goes out as ("fh", "ba" + description, "aa" + cents).
        /// Otherwise it goes out as a "D" line with the amount in the "c" section. Either way the
        /// absolute total is taken off subTotal.
        /// </summary>
        [Obsolete]
        protected override void PrintReturnedArticle(XmlNode node, string description, string quantityDescription, decimal quantity, decimal weight, decimal unitAmount, decimal absoluteTotalPrice, decimal discountAmount, decimal vatPercent)
        {
            Trc("*** PrintReturnedArticle. {0} : {1}", description, absoluteTotalPrice);

            if (quantityDescription != "")
            {
                PrintText(quantityDescription);
            }
            description = ConvertTotal(description);
            if (refundTransactionID != null)
                SendFiscalCommand("fh", "ba" + description, "aa" + AmountString(absoluteTotalPrice));
            else
                SendFiscalCommand("D" + description, "c" + AmountString(absoluteTotalPrice));
            subTotal -= absoluteTotalPrice;
        }

        /// <summary>
        /// The discount is passed as a positive amount and subtracted. For example 2.00 sends
        /// "b200" and lowers subTotal by 2.00.
        /// </summary>
        protected override void PrintDiscount(XmlNode node, string description, decimal totalPrice)
        {
            Trc("*** PrintDiscount. {0} : {1}", description, totalPrice);

            SendFiscalCommand("F" + description, "b" + AmountString(totalPrice));
            subTotal -= totalPrice;
        }



        /// <summary>
        /// Sent like an article line, and added to subTotal.
        /// </summary>
        protected override void PrintSupplement(XmlNode node, string description, decimal totalPrice)
        {
            Trc("*** PrintSupplement. {0} : {1}", description, totalPrice);

            description = ConvertTotal(description);
            SendFiscalCommand("D" + description, "a" + AmountString(totalPrice));
            subTotal += totalPrice;
        }

        protected override void PrintText(string text, FontAttributes attributes)
        {
            Trc("*** PrintText. {0}", text);

            text = ConvertTotal(text);
            if (text == "")
                text = " "; // empty string is not accepted by fiscal printer (Control string not valid)

            SendFiscalCommand("R" + text);
        }

        /// <summary>
        /// Makes sure the total line is printed before the first payment. Cash, credit card, cheque
        /// and currency are printed as a formatted text line. Any other type goes through
        /// PrintNotPaidPayment. The printer must then report no error, or
        /// UnrecoverableFiscalException is thrown.
        /// </summary>
        protected override void PrintPayment(XmlNode node, string type, string description, decimal amount)
        {
            Trc("*** PrintPayment. Type: {0} Description: {1} Amount: {2}", type, description, amount);

            description = ConvertTotal(description);

            CheckTotalPrinted();

            if ((type == "cash")
                || (type == "creditcard")
                || (type == "cheque")
                || (type == "currency"))
            {
                PrintStandardPayment(description, amount);
            }
            else
            {
                PrintNotPaidPayment(description, amount);
            }

            WaitEndOfPrintProcess();

            if (!CheckErrorState())
                throw new UnrecoverableFiscalException();
        }

        /// <summary>
        /// A 16-character code gets the "CF" prefix and any other length gets "PI". For example an
        /// 11-digit code becomes "PI" followed by those digits.
        /// </summary>
        protected override void PrintVATCode(string vatCode)
        {
            Trc("*** PrintVATCode. Code: {0}", vatCode);
            if (vatCode.Length == 16)
                vatCode = "CF" + vatCode;
            else
                vatCode = "PI" + vatCode;
            SendFiscalCommand("if", "bh" + vatCode);
        }

        /// <summary>
        /// Only th230 buffers barcodes for printing at close, and other models ignore them. The
        /// printer command is built now, when the barcode is passed in.
        /// </summary>
        protected override void PrintFiscalBarcode(NameValueCollection attributes, string barcode)
        {
            if (th230)
            {
                string command = GetBarcodeString(attributes, barcode);
                fiscalBarcodes.Add(command);
            }
        }

        /// <summary>
        /// Ensures the total, prints any change, checks for errors, and sends the closing command
        /// chosen by till type and buffered barcodes. After a 500 ms pause, up to three error
        /// checks run with no delay between them, and the third failure throws. The returned bill
        /// number is counter '0'.
        /// </summary>
        protected override int CloseFiscalBill()
        {
            Trc("*** CloseFiscalBill");
            CheckTotalPrinted();
            
            if (currentTransactionChange != 0)
                PrintStandardPayment("Resto", currentTransactionChange);

            WaitEndOfPrintProcess();
            if (!CheckErrorState())
                throw new UnrecoverableFiscalException();
            // The first else pairs with the inner self-ordering test, and the second with the
            // barcode-count test. So with no barcodes the till type chooses ("bb", "ff2") or "E",
            // and with barcodes the block below runs.
            if (fiscalBarcodes.Count == 0)
                if (Owner.TillData.TillType == DbTill.Types.SelfOrdering)
                    SendFiscalCommand("bb", "ff2");
                else
                    SendFiscalCommand("E");
            else
            {
                // Each buffered barcode is printed as its own ("ja", "bc" + command) call between
                // the "bb"/"ff0" opener and "il".
                SendFiscalCommand("bb", "ff0");
                foreach (string barcodeCommand in fiscalBarcodes)
                {
                    SendFiscalCommand("ja", "bc" + barcodeCommand);
                }
                SendFiscalCommand("il");
            }

            WaitEndOfPrintProcess();
            Thread.Sleep(500);
            for (int i = 0; i < 3; i++)
            {
                if (CheckErrorState())
                    break;
                if (i >= 2)
                    throw new UnrecoverableFiscalException();
            }
            return GetLastBillNumber();
        }

        #endregion Fiscal Printing

        #region Reporting

        /// <summary>
        /// Voids open documents, makes sure the day is open, reads the counters and totalizers, and
        /// only then sends the "ab" closing command. After that it re-uploads the logo if needed,
        /// fails if the command was interrupted, checks journal capacity, and reopens the day.
        /// CollectedAmount is turnover minus non-collected, so 1000 and 50 give 950. ClosingNum is
        /// fixed at 1.
        /// </summary>
        public override FiscalPrinterClosingData EndOfDayClosing()
        {
            if (!VoidAll(3))
            {
                Owner.MsgError("Impossibile annullare: scontrino aperto");
                throw new UnrecoverableFiscalException();
            }
            PrinterStatus status;
            if (!GetMFCStatus(out status))
                throw new FiscalException();

            if (!status.DayOpen)
                OpenFiscalDay(null);

            FiscalPrinterClosingData list = new FiscalPrinterClosingData();

            list.SerialNumber = SerialNumber;
            list.FiscalBillsPrinted = GetFiscalCounterTotalizer('0');
            list.ClosingNum = 1; // Total daily closings

            if (th230)
                list.ReturnTransactions = GetFiscalCounterTotalizer('7');

            list.TurnoverAmount = GetFiscalAmountTotalizer('0');
            list.RefundsAmount = GetFiscalAmountTotalizer('1');
            list.DiscountsAmount = GetFiscalAmountTotalizer('2');
            list.NonCollectedAmount = GetFiscalAmountTotalizer('4');

            if (th230)
                list.ReturnTransactionsAmount = GetFiscalAmountTotalizer('7');

            list.CollectedAmount = list.TurnoverAmount - list.NonCollectedAmount;

            Trc("  Daily amounts:");
            Trc("    fiscal bills printed: {0}", list.FiscalBillsPrinted);
            Trc("    negative fiscal bills printed: {0}", list.ReturnTransactions);
            Trc("    turnover amount: {0}", list.TurnoverAmount);
            Trc("    discounts amount: {0}", list.DiscountsAmount);
            Trc("    refunds amount: {0}", list.RefundsAmount);
            Trc("    collected amount: {0}", list.CollectedAmount);
            Trc("    refund: {0},", list.ReturnTransactionsAmount);

            SendFiscalCommand("ab");
            WaitEndOfPrintProcess();
            // The logo is compared and, if needed, cleared and stored right after the closing
            // command, using the keys and data left by StoreBitmapsFiscal.
            SendBitmaps();

            if (!GetMFCStatus(out status))
                throw new FiscalException();

            if (status.CMDInterrupted)
                throw new InvalidOperationException("Impossibile effettuare la chiusura fiscale. Si prega riprovare");


            if (electronicJournal)
            {
                CheckElectronicJournal(out list.JournalClosingsAvailable);
            }

            // AUTO Open Fiscal day
            OpenFiscalDay(null);

            return list;
        }

        /// <summary>
        /// Prints each line after ConvertTotal. A line written as a barcode element is replaced by
        /// the printer's barcode command. th230 writes raw text ending in CRLF straight to the
        /// port. Other models send each line as ("ja", "bc" + line) followed by an error check,
        /// which sets fiscalMode back to true, so only the first line's wait skips the real-time
        /// check. A model-specific end command follows, and then a final wait.
        /// </summary>
        protected override void PrintNonFiscalLines(string[] lines, int maxLen)
        {
            fiscalMode = false;
            foreach (string l in lines)
            {
                // qui convertiamo anche i barcode, in quanto vengono poi gestiti dalla printer
                string line = this.ConvertTotal(l);
                // Only th230 replaces an empty line with a single space.
                if (th230 && (line == ""))
                    line = " ";
                // The barcode test uses the unconverted line, and the converted line is discarded
                // when it matches.
                if (l.StartsWith("<barcode") && l.EndsWith("</barcode>"))
                {
                    NameValueCollection attributes;
                    string barcode;
                    ParseXml(l, out attributes, out barcode);

                    line = GetBarcodeString(attributes, barcode);
                }
                if (th230)
                {
                    port.Send(port.TextEncoder.GetBytes(line + "\r\n"));
                }
                else
                {
                    SendFiscalCommand("ja", "bc" + line);
                    CheckErrorState(true);
                }
            }

            if (th230)
            {
                if (Owner.TillData.TillType == DbTill.Types.SelfOrdering)
                {
                    port.SendBytes(new byte[] { 0x1B, (byte)'m' });
                }
                else
                {
                    port.SendBytes(new byte[] { 0x1B, (byte)'i' });
                }
            }
            else
            {
                SendFiscalCommand("ig");
            }

            WaitEndOfPrintProcess(false, false);
        }

        /// <summary>
        /// Builds the printer barcode command: an optional height prefix, then "\x1Dk", a type
        /// letter, the length as one character, and the data. A missing, invalid or zero height, or
        /// one above 255, leaves out the prefix. An unknown or missing type falls back to 'E', the
        /// same letter as code39. For example ean "1234567890128" has 13 characters, more than 8,
        /// so it uses 'C' with length character 13.
        /// </summary>
        private string GetBarcodeString(NameValueCollection attributes, string barcode)
        {
            byte height = 0;
            if (!Byte.TryParse(attributes["height"], out height))
                height = 0;
            string command = "";

            if (height > 0) command += "\x1Dh" + ((char)height).ToString();

            char barcodeType = 'E';
            switch (attributes["type"])
            {
                case "upc":
                case "upc-a":
                    barcodeType = 'A';
                    break;
                case "upc-e":
                    barcodeType = 'B';
                    break;
                case "ean":
                    if (barcode.Length > 8)
                        barcodeType = 'C';
                    else
                        barcodeType = 'D';
                    break;
                case "code39":
                    barcodeType = 'E';
                    break;
                case "itf":
                    barcodeType = 'F';
                    break;
                case "codabar":
                    barcodeType = 'G';
                    break;
                case "code93":
                    barcodeType = 'H';
                    break;
                case "code128":
                    barcodeType = 'I';
                    break;
                case "pdf417":
                    barcodeType = 'K';
                    break;
                case "GS1":
                    barcodeType = 'L';
                    break;
            }

            command += "\x1Dk" + barcodeType.ToString() + ((char)barcode.Length).ToString() + barcode;

            return command;
        }

        /// <summary>
        /// Writes the frame directly, without SendFiscalCommand, so there is no status wait and
        /// fiscalMode is unchanged. Sections follow in this order: "qe", marker 0x82, "ea" with the
        /// start date, 0x81, "dg0001", 0x82, "eb" with the end date, 0x81, "dh9999", and the
        /// closing marker. Dates are day, month and two-digit year joined by slashes, and the
        /// progressive range is fixed at 0001 to 9999.
        /// </summary>
        public override void PrintEJByDate(DateTime dateFrom, DateTime dateTo)
        {
            // Activate mode
            port.SendBytes(new byte[] { 0x1B, 0x80 });
            string toFiscal = "qe";
            Send(toFiscal);

            port.SendBytes(new byte[] { 0x1B, 0x82 });

            // dd mm yy

            // DATE FROM
            toFiscal = "ea" + dateFrom.ToString("dd") + "/" + dateFrom.ToString("MM") + "/" + dateFrom.ToString("yy");
            Send(toFiscal);
            port.SendBytes(new byte[] { 0x1B, 0x81 });

            // Progressive number from
            toFiscal = "dg0001";
            Send(toFiscal);
            port.SendBytes(new byte[] { 0x1B, 0x82 });

            // DATE TO
            toFiscal = "eb" + dateTo.ToString("dd") + "/" + dateTo.ToString("MM") + "/" + dateTo.ToString("yy");
            Send(toFiscal);
            port.SendBytes(new byte[] { 0x1B, 0x81 });

            // Progressive number to
            toFiscal = "dh9999";
            Send(toFiscal);

            port.SendBytes(new byte[] { 0x1B, 0x83 });
        }

        /// <summary>
        /// The request is refused with a user message and nothing is sent.
        /// </summary>
        public override void PrintEJByClosureNumber(int numFrom, int numTo)
        {
            Owner.MsgError("Funzione non supportata dalla stampante");
        }

        /// <summary>
        /// dateFrom is not used. The end date goes in the first section with the "Hi" prefix and
        /// again, bare, in the second. Like PrintEJByDate this writes directly, with no status
        /// wait.
        /// </summary>
        public override void PrintFiscalReportByDate(DateTime dateFrom, DateTime dateTo)
        {
            port.SendBytes(new byte[] { 0x1B, 0x80 });

            // Only by date to
            string toFiscal = "Hi" + dateTo.ToString("dd") + "/" + dateTo.ToString("MM") + "/" + dateTo.ToString("yy");
            Send(toFiscal);

            port.SendBytes(new byte[] { 0x1B, 0x81 });
            toFiscal = dateTo.ToString("dd") + "/" + dateTo.ToString("MM") + "/" + dateTo.ToString("yy"); ;
            Send(toFiscal);

            port.SendBytes(new byte[] { 0x1B, 0x83 });
        }

        public override void PrintFiscalReportByClosureNum(int numFrom, int numTo)
        {
            Owner.MsgError("Funzione non supportata dalla stampante");
        }

        protected override void InitFiscalMemory()
        {
        }

        #region Date Time

        /// <summary>
        /// Sends the local clock in the same seconds, minutes, hours; day, month, two-digit year
        /// layout that GetMFCStatus traces, then waits up to 50 ms for one result byte. A non-zero
        /// byte is reported, and no byte at all is not treated as an error.
        /// </summary>
        protected override void SetDateTime()
        {
            DateTime dt = DateTime.Now;
            SendFiscalCommand("I" + dt.ToString("ss,mm,HH;dd,MM,yy"));
            byte result;
            if (port.Read(out result, 50) && result != 0)
            {
                LogError("Errore durante l'impostazione dell'ora: {0}", GetErrorMessage(result));
            }
        }

        #endregion Date Time

        #region Header

        /// <summary>
        /// Builds exactly five header lines from the till's bill header. A leading '&amp;' drops
        /// the first two characters, CR and LF are removed, and each line is cut to 40 characters
        /// and trimmed. Missing lines become empty. The lines are joined with '\n', and the last
        /// two characters are removed. For example, when the fifth line is empty, that removes the
        /// final two newlines so the text ends with the fourth line.
        /// </summary>
        protected override void SetBillHeader()
        {
            if (String.IsNullOrEmpty(Owner.TillData.BillHeader)) return;

            string header = "";

            string[] lines = ConvertTotal(Owner.TillData.BillHeader).Split(new char[] { '\n' });

            Trc("WN/MF-EJ: Set new bill header");

            for (int i = 0; i < 5; i++)
            {
                string line;
                if (i < lines.Length)
                {
                    line = lines[i];
                    if (line.Length > 0 && line[0] == '&')
                        line = line.Substring(2, line.Length - 2);
                    line = line.Replace("\r", "");
                    line = line.Replace("\n", "");
                    if (line.Length > 40)
                        line = line.Substring(0, 40);
                    line = line.Trim();
                }
                else
                {
                    line = "";
                }
                header += line + "\n";
            }
            header = header.Substring(0, header.Length - 2);

            Log("Performing fiscal day opening. Header: {0}", header);

            // When a logo is stored (either key non-zero), a byte sequence that embeds logo_kc1
            // and logo_kc2 is sent in place of the third-section marker, right before the header
            // text. Without a logo an empty array is sent there, so the header follows the second
            // section directly.
            if (logo_kc1 != 0 || logo_kc2 != 0)
            {
                this.SendFiscalCommand("aa", "bb", new byte[]{
                    27, 97, 1,
                    29, 40, 76, 6, 0, 48, 69, logo_kc1, logo_kc2, 1, 1,
                    27, 33, 8,
                    29, 40, 76, 6, 0, 48, 69, 65, 66, 1, 1,
                    13, 13
                }, header);
            }
            else
                SendFiscalCommand("aa", "bb", new byte[] { }, header);

            // wait at least 300ms after sending bill header
            Thread.Sleep(300);
        }

        #endregion Header

        #endregion Reporting

        #region Logo

        /// <summary>
        /// Key bytes that identify the current logo, derived from its CRC in ConvertImage. Both
        /// being zero means no logo, which SetBillHeader checks.
        /// </summary>
        private byte logo_kc1 = 0;
        private byte logo_kc2 = 0;
        /// <summary>
        /// Complete store-logo command built by ConvertImage and written to the port by
        /// SendBitmaps.
        /// </summary>
        private byte[] logoCommandData = null;

        /// <summary>
        /// Only the first bitmap is used. It is converted into keys and command data that
        /// SendBitmaps uploads during the end-of-day closing. An empty or null array clears the
        /// keys. The method returns false in every case.
        /// </summary>
        public override bool StoreBitmapsFiscal(Bitmap[] bitmaps)
        {
            if (bitmaps == null || bitmaps.Length == 0)
            {
                logo_kc1 = logo_kc2 = 0;
                return false;
            }

            ConvertImage(bitmaps[0], out logo_kc1, out logo_kc2, out logoCommandData);

            return false;
        }

        /// <summary>
        /// Packs the image into one bit per pixel, 8 pixels per byte with the leftmost pixel in the
        /// high bit. Width is capped at 8192 and height at 2304. A pixel is dark when 0.3 R + 0.59
        /// G + 0.11 B &lt; 127. Pixels past the right edge count as white. For example a 100-pixel
        /// width gives 13 bytes per row, and the last byte has its four low bits clear.
        /// </summary>
        private void ConvertImage(Bitmap bitmap, out byte kc1, out byte kc2, out byte[] commandData)
        {
            int w2 = Math.Min(8192, bitmap.Width);
            int h2 = Math.Min(2304, bitmap.Height);

            MemoryStream payStream = new MemoryStream();

            // for each line:
            for (int y = 0; y < h2; y++)
            {
                // for each sequence of 8 pixels:
                for (int x = 0; x < w2; x += 8)
                {
                    // transform into one bit associated to each pixel:
                    byte value = 0;
                    for (int dx = 0; dx < 8; dx++)
                    {
                        Color c;
                        // add to the returned stream:
                        if (x + dx < bitmap.Width && y < bitmap.Height)
                            c = bitmap.GetPixel(x + dx, y);
                        else
                            c = Color.White;
                        value <<= 1;
                        //	tiene un bit a 1, se è un punto nero
                        if (c.R * 0.3 + c.G * 0.59 + c.B * 0.11 < 127)
                            value |= 1;
                    }
                    payStream.WriteByte(value);
                }
            }

            Crc32 crc = new Crc32();
            crc.Update(payStream.ToArray());

            // Both keys fall in 32 to 126. For example a CRC of 1000 gives 1000 % 95 = 50, so kc1
            // = 82, and 1000 / 95 = 10, so kc2 = 42.
            kc1 = (byte)((crc.Value % 95) + 32);
            kc2 = (byte)((crc.Value / 95 % 95) + 32);

            int sizeLogo = payStream.ToArray().Length;

            // Store logo in RAM command
            MemoryStream commandPayload = new MemoryStream();
            commandPayload.WriteByte(0x1d);
            commandPayload.WriteByte(0x28);
            commandPayload.WriteByte(0x4c);
            // The little-endian length covers the 11 header bytes that follow it (up to and
            // including the final 0x31) plus the image data. For example 1300 data bytes give
            // 1311, written as 31 then 5.
            commandPayload.WriteByte((byte)((sizeLogo + 11) % 256));
            commandPayload.WriteByte((byte)((sizeLogo + 11) / 256));
            commandPayload.WriteByte(0x30);
            commandPayload.WriteByte(0x43);
            commandPayload.WriteByte(0x30);
            commandPayload.WriteByte(kc1);
            commandPayload.WriteByte(kc2);
            commandPayload.WriteByte(0x01);

            // Width and height are written in pixels, little-endian, while each data row holds
            // width rounded up to whole bytes.
            commandPayload.WriteByte((byte)(w2 % 256));
            commandPayload.WriteByte((byte)(w2 / 256));
            commandPayload.WriteByte((byte)(h2 % 256));
            commandPayload.WriteByte((byte)(h2 / 256));
            commandPayload.WriteByte(0x31);

            commandPayload.Write(payStream.ToArray(), 0, sizeLogo);

            commandData = commandPayload.ToArray();
        }

        /// <summary>
        /// Asks which logo the printer holds. Exactly 4 answer characters means nothing is stored,
        /// so there is nothing to clear. 6 characters carry the stored keys at indexes 3 and 4, and
        /// if they match the current keys nothing is done. Any other outcome, an exception
        /// included, leaves both flags set, so the old logo is cleared and the current one
        /// uploaded, each followed by WaitPortReady.
        /// </summary>
        private void SendBitmaps()
        {
            bool clear = true;
            bool send = true;

            try
            {
                port.SendBytes(new byte[] { 29, 40, 76, 4, 0, 48, 64, (byte)'K', (byte)'C' });
                string data;
                if (Read(out data, 4, false))
                {
                    char c;
                    if (port.Read(out c, 200))
                        data += c.ToString();
                    if (port.Read(out c, 200))
                        data += c.ToString();

                    if (data.Length == 4)
                    { // logo cancellazione
                        clear = false;
                    }
                    else if (data.Length == 6)
                    { // logo memorizzato
                        Byte hkc1 = (byte)data[3];
                        Byte hkc2 = (byte)data[4];
                        if (hkc1 == logo_kc1 && hkc2 == logo_kc2)
                        {
                            clear = false;
                            send = false;
                        }
                    }
                }
            }
            catch { }

            if (clear)
            {
                port.SendBytes(new byte[] { 29, 40, 76, 5, 0, 48, 65, (byte)'C', (byte)'L', (byte)'R' });
                WaitPortReady();
            }
            if (send)
            {
                port.SendBytes(this.logoCommandData);
                WaitPortReady();
            }

        }

        /// <summary>
        /// Waits up to 2 s (20 × 100 ms) for the port to stop reporting ready, then up to 10 s (20
        /// × 500 ms) for it to become ready again. The first loop lets a busy period begin before
        /// the second waits for it to end. Neither timeout raises an error.
        /// </summary>
        private void WaitPortReady()
        {
            int w = 0;
            while (port.IsReady() && w < 20)
            {
                System.Threading.Thread.Sleep(100);
                w++;
            }

            w = 0;
            while (!port.IsReady() && w < 20)
            {
                System.Threading.Thread.Sleep(500);
                w++;
            }
        }

        #endregion Logo

        /// <summary>
        /// Decodes the two MFC status bytes into named flags: bits 0x01 to 0x80 of the first byte
        /// and bits 0x01 to 0x04 of the second. The flags are read-only once built.
        /// </summary>
        private class PrinterStatus
        {
            readonly bool blockade;
            readonly bool training;
            readonly bool dayOpen;
            readonly bool receiptOpen;
            readonly bool reportOpen;
            readonly bool documentOpen;
            readonly bool receiptTotalPrinted;
            readonly bool tkdResendInProgress;
            readonly bool fiscalModeOn;
            readonly bool printoutInterrupted;
            readonly bool cmdInterrupted;

            public bool Blockade { get { return blockade; } }
            public bool TrainingMode { get { return training; } }
            public bool DayOpen { get { return dayOpen; } }
            public bool ReceiptOpen { get { return receiptOpen; } }
            public bool ReportOpen { get { return reportOpen; } }
            public bool DocumentOpen { get { return documentOpen; } }
            public bool ReceiptTotalPrinted { get { return receiptTotalPrinted; } }
            public bool TKDResendInProgress { get { return tkdResendInProgress; } }
            public bool FiscalModeOn { get { return fiscalModeOn; } }
            public bool PrintoutInterrupted { get { return printoutInterrupted; } }
            public bool CMDInterrupted { get { return cmdInterrupted; } }

            public PrinterStatus(byte mfcStatusByte1, byte mfcStatusByte2)
            {
                blockade = (mfcStatusByte1 & 0x01) > 0;
                training = (mfcStatusByte1 & 0x02) > 0;
                dayOpen = (mfcStatusByte1 & 0x04) > 0;
                receiptOpen = (mfcStatusByte1 & 0x08) > 0;
                reportOpen = (mfcStatusByte1 & 0x10) > 0;
                documentOpen = (mfcStatusByte1 & 0x20) > 0;
                receiptTotalPrinted = (mfcStatusByte1 & 0x40) > 0;
                tkdResendInProgress = (mfcStatusByte1 & 0x80) > 0;

                fiscalModeOn = (mfcStatusByte2 & 0x01) > 0;
                printoutInterrupted = (mfcStatusByte2 & 0x02) > 0;
                cmdInterrupted = (mfcStatusByte2 & 0x04) > 0;
            }
        }

        #region IDrawer Members
        public int NumDrawers
        {
            get { return numDrawers; }
        }

        /// <summary>
        /// Queries drawer state under the instance lock. It runs only when the device is enabled
        /// and the port is open, and waits up to 500 ms for the port to be ready. One reply byte is
        /// read within 1000 ms. Bit 0x04 clear means open, so 0x12 reads as open and 0x16 as
        /// closed. Every failure path reports the drawer as closed.
        /// </summary>
        public bool IsOpen()
        {
            byte[] q = { 0x10, 0x04, 0x01 };
            byte[] data = { 0x00 };
            bool isOpen = false;
            if (Enabled && port != null && port.Opened)
            {
                Trc("Check drawer open");
                lock (_instanceLocker)
                {
                    if (!port.IsReady(500))
                        return false;

                    port.ClearBuffers();
                    Trc("Sending drawer status request");
                    port.Send(q);

                    for (int i = 0; i < data.Length; i++)
                    {
                        if (!port.Read(out data[i], 1000))
                        {
                            Trc("Drawer status enquiry timeout, returning drawer as closed");
                            return false;
                        }
                    }

                    string msg = "Received drawer status: ";
                    for (int i = 0; i < data.Length; i++)
                        msg += data[i].ToString("X2") + " ";

                    Trc(msg);

                    isOpen = (data[0] & 0x04) == 0;
                    Trc("Drawer is {0}", isOpen ? "open" : "closed");
                }
            }
            return isOpen;
        }

        /// <summary>
        /// Drawer 0 gets the first pulse sequence, and any other number gets the second. Nothing is
        /// read back.
        /// </summary>
        void IDrawer.Open(int drawerNum)
        {
            byte[] j1 = { 0x1b, (byte)'p', 0x00, 0x80, 0xff };
            byte[] j2 = { 0x1b, (byte)'p', 0x01, 0x80, 0xff };
            port.Send(drawerNum == 0 ? j1 : j2);
        }



        void IDrawer.Close()
        {
        }

        #endregion

        #region IDisplay Members

        /// <summary>
        /// Switches output to the display, writes each line at the start of rows 1 and 2, and
        /// always switches back in the finally block. Lines are sent as given, without padding or
        /// cutting, and without the status wait used by fiscal commands.
        /// </summary>
        public void Display(string line1, string line2)
        {
            Send("\x1B=\x02");
            try
            { // scrittura di riga
                Send("\x1B[1;1H");
                Send(line1);
                Send("\x1B[2;1H");
                Send(line2);
            }
            finally
            { // ritorno alla modalita cassa (finally va comunque chiamato prima di uscire o lanciare eccezioni)
                Send("\x1B=\x01");
            }
        }

        #endregion
    }
}
