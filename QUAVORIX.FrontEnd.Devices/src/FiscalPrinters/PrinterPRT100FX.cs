/*
 * Drives a serial fiscal printer that also acts as cash drawer and customer display, turning
 * base-class calls for bills, invoices, reports and closings into printer commands. Each command
 * is a string array. SendFrameNoCheck frames it with length prefixes and a checksum, resends until
 * the printer answers, and GetFrame reads the reply back. SendFrame then reads the error code in
 * the reply against responseList to retry, throw or return. Per-document flags (paymentAdded,
 * refundTransactionID, printingInvoice, last item state) are reset by OpenDocument and steer the
 * item, payment and close methods that follow.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;
using QUAVORIX.Core.Configuration;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.SharedData;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.FiscalPrinters
{
    /// <summary>
    /// This class manages the whole communication to a PRT fiscal printer
    /// </summary>
    public class PrinterPRT100FX : FiscalPrinterBase, IDrawer, IDisplay
    {
        #region Constants
        /// <summary>
        /// Each entry is a three-digit printer code, one flag character, then the message.
        /// SendFrame matches on the digits and reads the flag: '+' resends the command, ' ' throws,
        /// '-' accepts the reply after showing the message. The status values tested in
        /// VoidOpenBills (40 to 49) use the same numbering.
        /// </summary>
        readonly string[] responseList = {
              "000 OK"
             ,"001 Periferica sconnessa"                  
             ,"002 Comando non gestito"                   
             ,"003 Stringa non valida"                    
             ,"004 Paper jam slip"                        
             ,"005 Comando non compatibile"               
             ,"006 Coperchio aperto"                      
             ,"007 Anomalia carta o anomalia stampante"   
             ,"008 Anomalia generica"                     
             ,"009 Superato limite temperatura"           
             ,"010+Receipt paper near end"                
             ,"011 Receipt paper empty"                   
             ,"012 Journal paper near end"                
             ,"013 Journal paper empty"                   
             ,"014+Receipt paper near end + Journal paper near end"         
             ,"015 Receipt paper near end + Journal paper empty"            
             ,"016 Receipt paper empty + Journal paper near end"            
             ,"017 Receipt paper empty + Journal paper empty"               
             ,"018+Slip by top paper near end"            
             ,"019 Slip by top paper empty"               
             ,"020+Slip by front paper near end"          
             ,"021 Slip by front paper empty"             
             ,"022+Slip by top paper near end + Slip by front paper near end"         
             ,"023 Slip by top paper near end + Slip by front paper empty"            
             ,"024 Slip by top paper empty + Slip by front paper near end"            
             ,"025 Slip by top paper empty + Slip by front paper empty"               
             ,"026+Chip card inserita"                    
             ,"027 Chip card assente"                     
             ,"028 Chip card bloccato"                    
             ,"029 Richiesta esecuzione rapporto fiscale per cambio giorno lavorativo"
             ,"030 Fine memoria fiscale"                  
             ,"031 Chiamate stac esaurite"                
             ,"032 Overflow registro"
             ,"033 Sconto non valido"                     
             ,"034 Promozione non valida"                 
             ,"035 Totale scontrino negativo"             
             ,"037 Obbligo trasformazione in euro"        
             ,"038-Data minore di ultimo rapporto fiscale"
             ,"039-Data maggiore di ultimo rapporto fiscale"
             ,"040 Rapporto fiscale aperto"               
             ,"041 Monitor"                               
             ,"042 Scontrino fiscale aperto"              
             ,"043 Scontrino non fiscale aperto"          
             ,"044 Attesa pagamento"                      
             ,"045 Attesa chiusura scontrino"
             ,"046 Appendice scontrino aperta"            
             ,"047 Sezione aperta"                        
             ,"048 Documento aperto"                      
             ,"049 Scontrino periodico aperto"     
             ,"050 Errore fiscio Tx"                      
             ,"051 Errore frame Rx"                       
             ,"052 Errore stato segnali modem"            
             ,"053 Database non formattato"
             ,"054 Elemento già esistente"                
             ,"055 Elemento non esistente"                
             ,"056 Database pieno"                        
             ,"060+Quasi fine inchiostro"                 
             ,"061 Fine inchiostro"                       
             ,"062 Cartuccia assente"                     
             ,"082 Errore attesa restart"                 
             ,"083 Macchina già fiscalizzata"
             ,"085 Errore bruciatura eprom"               
             ,"095 Errore Id integrazione"                
             ,"996 Stampante occupata per servicing"      
             ,"997 Stampa non completata"                 
             ,"998 Stampa non completata"                 
             ,"999 Chiave in assetto locale" 
                      
        };

        #endregion Constants

        #region Variables

        /// <summary>
        /// Only channel to the printer; every command and reply goes through it, and the
        /// constructor opens it with no handshaking.
        /// </summary>
        private readonly QUAVORIX.FrontEnd.IO.Ports.SerialPort port;

        /// <summary>
        /// Read once from the "Drawers" ini value; above zero registers this printer as a drawer,
        /// and above one makes IsOpen also query drawer 2.
        /// </summary>
        private readonly int numDrawers;
        /// <summary>
        /// Set only when the device name contains "200"; any other printer keeps the default false.
        /// </summary>
        private readonly bool manageFiscalInvoices;

        /// <summary>
        /// True once a payment line is sent for the open document; CloseFiscalBill adds a zero
        /// payment when it is still false.
        /// </summary>
        private bool paymentAdded = false;
        /// <summary>
        /// Non-null only for a document opened with a void code; it switches returned articles to
        /// command 1350 and changes zero and negative payment handling.
        /// </summary>
        private string refundTransactionID = null;
        /// <summary>
        /// Set by returned articles and read by the next discount or supplement, which then sends
        /// 1332 before its own command.
        /// </summary>
        private bool lastItemIsArticleRefund = false;
        /// <summary>
        /// Running value of the last article plus any later supplements; PrintDiscount compares the
        /// discount against it, and a discount clears it.
        /// </summary>
        private decimal? lastArticlePrice = null;

        /// <summary>
        /// Chooses invoice commands in PrintArticle and CloseFiscalBill; reset to false by every
        /// close.
        /// </summary>
        private bool printingInvoice;

        /// <summary>
        /// Characters per line for each printer font, filled in by InitPrinter. SetBillHeader
        /// indexes it with the one-based font number minus one.
        /// </summary>
        private int[] charsPerLinePerFont;
        private readonly int maxHeaderLineNumber;

        /// <summary>
        /// Milliseconds to wait for ACK/NAK and for each reply frame, so 10 seconds per wait.
        /// </summary>
        private const int CMD_TIMEOUT = 10000;
        private const Char STX = (char)2;
        private const Char ETX = (char)3;
        private const Char ACK = (char)6;
        private const Char NAK = (char)0x15;
        /// <summary>
        /// Each field in a frame is prefixed by one character whose code is this base plus the
        /// field length, so a 4-character field gets 0x24 ('$').
        /// </summary>
        private const int CMD_BASE = 0x20;

        #endregion Variables

        public override int ReturnTransactionsDigits => 15;
        public override bool ManagesFiscalInvoices => manageFiscalInvoices;
        #region constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="param"></param>
        /// <param name="deviceName"></param>
        public PrinterPRT100FX(DevManager owner, IniValue param, string deviceName) : base(owner)
        {
            // CharsPerLine and maxTextLength are fixed at 36 here, not taken from the font sizes
            // the printer reports.
            Name = deviceName;
            CharsPerLine = 36;
            maxTextLength = 36;
            maxHeaderLineNumber = 6;
            // get port settings from ini file
            port = new QUAVORIX.FrontEnd.IO.Ports.SerialPort(param.ValueOf("Port"),
                                  "Stampante " + Name,
                                  QUAVORIX.FrontEnd.IO.Ports.SerialPort.Handshaking.None);
            // Int32.Parse throws on a non-numeric value; a missing key falls back to "0", which
            // means no drawer.
            numDrawers = Int32.Parse(param.ValueOf("Drawers", "0"));
            if (numDrawers > 0)
            {
                Trace.Log("Added drawer on printer");
                Owner.AddDrawer(this);
            }
            // The display is on unless the ini value is something other than YES; the comparison
            // ignores case.
            if (param.ValueOf("Display", "YES").ToUpper() == "YES")
            {
                Trace.Log("Added display on printer");
                Owner.AddDisplay(this);
            }
            if (Name.Contains("200"))
                manageFiscalInvoices = param.ValueOf("PrintInvoices", "YES").ToUpper() == "YES";

            // InitPrinter runs inside the constructor, so building the object already talks to the
            // printer and waits on its replies.
            InitPrinter();
        }

        #endregion constructor

        /// <summary>
        /// Formats an amount with a dot separator and exactly two decimals, whatever the current
        /// culture: 12.5 gives "12.50", 3.456 gives "3.46", -1 gives "-1.00".
        /// </summary>
        private string AmountStr(decimal amount)
        {
            return amount.ToString("0.00", NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Get frame from the printer
        /// </summary>
        /// <param name="timeout">Maximun time to wait in msec</param>
        /// <param name="answ">Array contain the answer</param>
        /// <returns>true if the answer is corretly received, else false</returns>		
        private bool GetFrame(out string[] answ, int timeout)
        {
            // Reads one reply frame: waits up to timeout for STX, then up to 500 ms for the rest
            // through ETX. It returns false on a timeout or a checksum mismatch, and only a
            // verified frame is split into fields and acknowledged with ACK.
            String str;
            Char c;
            answ = new String[] { "" };

            // wait for the STX character
            if (!port.WaitFor(out c, timeout, STX))
            {
                Trace.Trc("{0}: No answer (STX)", Name);
                Owner.MsgError("Il registratore fiscale non risponde", null);
                return false;
            }
            if (port.Read(out str, 500, ETX))
            {
                // The last four characters before ETX are the checksum in hexadecimal; the rest is
                // the length-prefixed field data.
                int sum = int.Parse(str.Substring(str.Length - 4, 4), System.Globalization.NumberStyles.AllowHexSpecifier);
                str = str.Substring(0, str.Length - 4);
                // The checksum is the plain sum of character codes, the same rule SendFrameNoCheck
                // uses when sending.
                int chksum = 0;
                for (int i = 0; i < str.Length; i++)
                    chksum += str[i];
                if (sum == chksum)
                {
                    SplitDataField(str, out answ);
                    Trace.Trc("{0}->'{1}'", Name, GetDataFieldsString(answ));
                    // The ACK goes out only after the checksum matches; on a mismatch the method
                    // returns false without answering.
                    port.Send(ACK);
                    return true;
                }
                else
                    Trace.Trc("{0}->ChecksumError: Expected {1}, Arrived {2} '{3}'", Name, chksum, sum, str);
            }
            else
                Trace.Trc("{0}->Incomplete answer '{1}'", Name, str);

            return false;
        }

        /// <summary>
        /// Split the data fields
        /// </summary>
        /// <param name="s"></param>
        /// <param name="data"></param>
        private void SplitDataField(string s, out string[] data)
        {
            // Splits length-prefixed fields. Each field starts with one character whose code minus
            // CMD_BASE is the field length. For example, "$1300\"OK" gives "1300" (0x24 - 0x20 =
            // 4) and "OK" (0x22 - 0x20 = 2). An empty input gives one empty field, not an empty
            // array.
            if (s.Length == 0)
            {
                data = new String[] { "" };
                return;
            }

            List<string> l = new List<string>();

            int pos = 0;
            while (pos < s.Length)
            {
                int len = Convert.ToInt32(s[pos]) - CMD_BASE;
                l.Add(s.Substring(pos + 1, len));
                pos += len + 1;
            }
            data = new string[l.Count];
            l.CopyTo(data);
        }

        /// <summary>
        /// Joins the fields with '|' for trace output only; {"1300","0"} becomes "1300|0".
        /// </summary>
        private string GetDataFieldsString(string[] s)
        {
            StringBuilder sb = new StringBuilder();
            string sep = "";
            for (int i = 0; i < s.Length; i++)
            {
                if (i > 0)
                    sep = "|";
                sb.Append(sep + s[i]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Try to send a frame. No check for errors.
        /// </summary>
        /// <param name="command"></param>
        /// <param name="answ"></param>
        /// <param name="timeout"></param>
        private void SendFrameNoCheck(string[] command, out String[] answ, int timeout)
        {
            // Sends one command and loops until the printer both ACKs it and returns a valid
            // reply. A NAK or a missing ACK shows an error and resends, and a bad or missing reply
            // frame also resends. No reply code is checked here.
            port.ClearBuffers();
            while (true)
            {
                // The frame is rebuilt on every pass, so each resend carries identical bytes.
                String comm = "";
                for (int i = 0; i < command.Length; i++)
                {
                    int l = CMD_BASE + command[i].Length;
                    comm += Convert.ToChar(l) + command[i];
                }
                int chksum = 0;
                for (int i = 0; i < comm.Length; i++)
                    chksum += comm[i];
                // Example for {"1300"}: the field becomes "$1300", the checksum is 36+49+51+48+48
                // = 232, and the frame is STX "$1300" "00E8" ETX.
                string s = String.Format("{0}{1}{2:X4}{3}", STX, comm, chksum, ETX);
                Trace.Trc("{0}<-'{1}'", Name, s);
                port.Send(s);
                Char c;
                if (port.WaitFor(out c, timeout, ACK, NAK))
                {
                    if (c == ACK)
                    {
                        // A failed reply read restarts the whole send, so the command goes out
                        // again.
                        if (!GetFrame(out answ, timeout))
                            continue;
                        return;
                    }
                    else
                    {
                        Trace.Trc("{0}->NAK received", Name);
                        Owner.MsgError("Errore nella ricezione del comando (NAK ricevuto)", null);
                    }
                }
                else
                {
                    Trace.Trc("{0}->No answer (ACK/NAK)", Name);
                    Owner.MsgError("Il registratore fiscale non risponde", null);
                }
            }
        }

        /// <summary>
        /// Send a frame.
        /// </summary>
        /// <param name="command"></param>
        /// <param name="answ"></param>
        /// <param name="timeout"></param>
        private void SendFrame(string[] command, out String[] answ, int timeout)
        {
            // Sends a command and reads the error code in the second reply field. An empty code or
            // "0" counts as success. A '+' entry resends, a ' ' entry or an unlisted code throws
            // UnrecoverableFiscalException, and a '-' entry returns the failing answer to the
            // caller.
            while (true) // We repeat sending command if printer reply with a recoverable error
            {
                SendFrameNoCheck(command, out answ, timeout);
                if (answ.Length >= 2 && (answ[1] != "") && (answ[1] != "0")) // apparently some models send "0" as code !
                {
                    // int.Parse throws if the printer puts a non-numeric value in this field.
                    int ret = int.Parse(answ[1]);
                    // On 998 the method sends "1399" and returns at once. answ still holds the 998
                    // reply, and the reply to 1399 is discarded.
                    if (ret == 998) // Sometimes printer need a two step of communication, we don't need a reply at the second time
                    {
                        SendFrame(new string[] { "1399" }); // this is a "close all" command.
                        return;
                    }
                    // These defaults stay in place when the code is not in responseList, so an
                    // unknown code shows an empty message and is then treated as unrecoverable.
                    string e = "";
                    char recuperable = ' ';
                    for (int i = 0; i < responseList.Length; i++)
                    {
                        if (int.Parse(responseList[i].Substring(0, 3)) == ret)
                        {
                            recuperable = responseList[i][3];
                            e = responseList[i].Substring(4);
                            break;
                        }
                    } 

                    // The message is shown before the flag is checked, so recoverable retries also
                    // show it on every attempt.
                    Owner.MsgError(String.Format("Errore stampante #{0}\n{1}", ret, e));
                    if (recuperable == ' ') // if we don't have a '+', then unrecoverable error
                        throw new UnrecoverableFiscalException();
                    else if (recuperable == '+') // try again the command !
                        continue;
                    else
                        return;
                }
                else
                    return;
            }
        }

       

        /// <summary>
        /// Wrapper for SendFrame(command,out answ, CMD_TIMEOUT)
        /// </summary>
        /// <param name="command"></param>
        /// <param name="answ"></param>
        private void SendFrame(string[] command, out String[] answ)
        {
            // Every SendFrame overload ends up here with the 10-second timeout.
            SendFrame(command, out answ, CMD_TIMEOUT);
        }

        /// <summary>
        /// Wrapper for SendFrame(command, out answ, CMD_TIMEOUT)
        /// </summary>
        /// <param name="command"></param>
        private void SendFrame(string[] command)
        {
            // Overload for commands whose reply is not needed; error codes are still checked.
            String[] answ;
            SendFrame(command, out answ);
        }

        /// <summary>
        /// One-time setup, in order: character set, serial number, firmware version, per-font line
        /// widths, the RESO setting, six header lines, a journal space check, and finally clearing
        /// any document left open. The reply fields read at index 3 are taken as present, so a
        /// shorter reply throws.
        /// </summary>
        private void InitPrinter()
        {
            // Load printer page 11 (italian char set)
            SendFrame(new string[] { "512", "1" });

            // Retrive the serial number
            String[] answ;
            SendFrame(new string[] { "1302", "1", "" }, out answ);
            SerialNumber = answ[3];
            Trace.Log("{0} Serial number: '{1}'", Name, SerialNumber);

            // Retrive the firmware version
            SendFrame(new string[] { "002", "4" }, out answ);
            Trace.Log("{0} Firmware version: '{1}'", Name, answ[3]);

            // Retrive the size of each line for 12 different fonts
            SendFrame(new string[] { "102", "12" }, out answ);
            // The reply lists one line width per font, separated by commas; their count sets how
            // many fonts SetBillHeader accepts.
            string[] sizes = answ[3].Split(',');

            // Put sizes in an array
            charsPerLinePerFont = new int[sizes.Length];
            for (int i = 0; i < sizes.Length; i++)
                charsPerLinePerFont[i] = int.Parse(sizes[i]);

            // Set RESO error state
            SendFrame(new string[] { "1305", "RESO", "8", "1" });

            // Enable six header lines
            for (int i = 1; i <= 6; i++) // we have six heading lines
                SendFrame(new string[] { "1303", i.ToString(), "", "0", "1", "2" });

            // The counts are discarded here; the call is made for the low-space warning it may
            // show.
            int nc, nl;
            CheckElectronicJournal(out nc, out nl);
            VoidOpenBills();
        }

        /// <summary>
        /// Formats a string, doing a right trim or a right fill with spaces.
        /// </summary>
        /// <param name="strValue">String to format</param>
        /// <param name="length">Fixed length of the string</param>
        /// <returns></returns>
        private String FormatString(String strValue, int length)
        {
            // A null input throws on the Length check. Example: ("ABC", 5) gives "ABC  ", and
            // ("ABCDEFG", 5) gives "ABCDE".
            String s;
            if (strValue.Length > length)
                s = strValue.Substring(0, length);
            else
                s = strValue;

            return s.PadRight(length, ' ');
        }


        /// <summary>
        /// Asks the printer how many closings the electronic journal can still hold, from the fifth
        /// reply field. numLines is always returned as 0.
        /// </summary>
        private void CheckElectronicJournal(out int numClosings, out int numLines)
        {
            numLines = 0;
            String[] answ;
            SendFrame(new string[] { "1302", "19", "1" }, out answ);

            // Restituisce il numero totale di chiusure disponibili su giornale elettronico
            numClosings = int.Parse(answ[4]);

            // Se le chiusure disponibili sono meno di 60 lancia un messaggio di avviso
            if (numClosings < 60)
                Owner.MsgWarning(string.Format("Attenzione. Il giornale elettronico ha ancora\nspazio sufficente per circa {0} giorni \nPrepararsi alla sostituzione.", numClosings), 20, null);
        }

        /// <summary>
        /// Prints the lines as one non-fiscal bill. Any exception is logged and swallowed,
        /// including UnrecoverableFiscalException from SendFrame, so callers are never told the
        /// print failed.
        /// </summary>
        protected override void PrintNonFiscalLines(string[] lines, int maxLen)
        {
            try
            {
                OpenNonFiscalBill();

                foreach (string s in lines)
                {
                    PrintNonFiscalText(s);
                }

                CloseNonFiscalBill();
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "Error during the print of not fiscal lines");
            }
        }

        /// <summary>
        /// Each line is converted, then cut or padded to CharsPerLine and sent as plain text with
        /// attribute 0.
        /// </summary>
        private void PrintNonFiscalText(string line)
        {
            string s = FormatString(ConvertString(line, true), CharsPerLine);
            string[] cmd = { "112", s, "0", "1", "1" };
            String[] answ;
            SendFrame(cmd, out answ);
        }

        /// <summary>
        /// Clears any open document first, because the printer accepts the open command only when
        /// nothing else is in progress.
        /// </summary>
        private void OpenNonFiscalBill()
        {
            Trace.Trc("{0}: OpenNotFiscalBill", Name);
            // Void all the open bills if there are ...
            VoidOpenBills();

            //Apri uno scontrino non fiscale
            SendFrame(new string[] { "1320", "2" });
        }

        private void CloseNonFiscalBill()
        {
            Trace.Trc("{0}: CloseNonFiscalBill", Name);
            //Chiudi lo scontrino non fiscale aperto
            SendFrame(new string[] { "1321" });
        }

        /// <summary>
        /// Reads the printer status from the third reply field and closes whatever document it
        /// shows as open. Status 41 and any unlisted value do nothing. OpenDocument,
        /// OpenNonFiscalBill and InitPrinter call it before starting new work.
        /// </summary>
        protected override void VoidOpenBills()
        {
            String[] answ;
            SendFrame(new string[] { "1300" }, out answ); // get status
            if (answ[2] == "41")
                return;

            String[] temp;

            decimal a;

            // Each case handles one printer state, using the same numbers as the matching
            // responseList entries (040 fiscal report open, 042 fiscal receipt open, 043
            // non-fiscal receipt open, and so on).
            switch (answ[2])
            {
                case "40":
                    SendFrame(new string[] { "1334" }); // Chiudo i rapporti fiscali
                    break;
                case "42":
                case "44":
                    Owner.MsgInfo("La stampante ha uno scontrino aperto.\nPremere OK per inviare il comando di annullo");

                    // The notice is printed into the open receipt itself, so the voided document
                    // carries the explanation.
                    PrintText("");
                    PrintText("".PadLeft(30, 'X'));
                    PrintText("ATTENZIONE!");
                    PrintText("Lo scontrino non e' stato");
                    PrintText("chiuso correttamente e non e'");
                    PrintText("valido come documento cliente.");
                    PrintText("E' stato comunque registrato");
                    PrintText("nella memoria fiscale ma non e'");
                    PrintText("valido contabilmente.");
                    PrintText("Conservare il documento e");
                    PrintText("allegarlo alla chiusura fiscale");
                    PrintText("".PadLeft(30, 'X'));
                    PrintText("");

                    // The reply is not used. After the void, paymentAdded is set so
                    // CloseFiscalBill does not add a zero cash payment, and then the receipt is
                    // closed.
                    SendFrame(new string[] { "1324" }, out temp);
                    paymentAdded = true;
                    CloseFiscalBill();
                    break;
                case "43":
                    CloseNonFiscalBill();
                    break;

                // Status 45 already has a payment recorded, so the receipt is not voided. Its
                // pending amount is read and printed, then the receipt is closed.
                case "45":
                    Owner.MsgInfo("La stampante ha uno scontrino aperto.\nPremere OK per inviare il comando di annullo");
                    //Get the amount of the open bill
                    SendFrame(new string[] { "1302", "10", "1" }, out temp);
                    // This reply is parsed with Italian number format (comma decimal), unlike the
                    // invariant parsing used in EndOfDayClosing; "12,50" reads as 12.50.
                    a = decimal.Parse(temp[4], new System.Globalization.CultureInfo("IT-it"));

                    PrintText("");
                    PrintText("".PadLeft(30, 'X'));
                    PrintText("ATTENZIONE!");
                    PrintText("Lo scontrino non e' stato");
                    PrintText("chiuso correttamente e non e'");
                    PrintText("valido come documento cliente.");
                    PrintText("E' stato comunque registrato");
                    PrintText("nella memoria fiscale ma non e'");
                    PrintText("valido contabilmente.");
                    PrintText("Conservare il documento e");
                    PrintText("allegarlo alla chiusura fiscale");
                    PrintText("L'importo della transazione");
                    PrintText("NON e' 0, quindi, il totale");
                    PrintText("della chiusura fiscale sara'");
                    PrintText("diverso da quello contabile.");
                    PrintText("La differenza sara' di: ");
                    // {0:N} formats with the current culture's group and decimal separators.
                    PrintText(string.Format("{0:N} euro.", a));
                    PrintText("".PadLeft(30, 'X'));
                    PrintText("");

                    // Setting paymentAdded skips CloseFiscalBill's automatic zero payment; with
                    // printingInvoice false, that close sends 1323.
                    paymentAdded = true;
                    CloseFiscalBill();
                    break;

                case "46":
                    SendFrame(new string[] { "1338" }); // Add appendix
                    break;

                // After the command, the method calls itself to read the new status and close
                // whatever remains open.
                case "47":
                    SendFrame(new string[] { "1349" }); //Open non fiscal
                    VoidOpenBills();
                    break;

                case "48":
                    SendFrame(new string[] { "1324" }, out temp);  // void the transaction 
                    SendFrame(new string[] { "1353", "1" }); // close the open bill  
                    break;

                case "49":
                    SendFrame(new string[] { "1385" }); // chiudo documento
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// Receipts and invoices share OpenDocument; only the void code reaches it, and the node,
        /// transaction number and logo index are not passed on.
        /// </summary>
        protected override void OpenFiscalBill(XmlNode node, string voidCode, int transNum, int logoIndex)
        {
            OpenDocument(voidCode, false);
        }

        protected override void OpenFiscalInvoice(XmlNode node, string voidCode, int transNum)
        {
            OpenDocument(voidCode, true);
        }

        /// <summary>
        /// Starts a new document. It first resets every per-document flag so nothing carries over
        /// from the last bill, then clears open documents, blanks two lines, and opens either an
        /// invoice or a receipt. A non-null voidCode turns the receipt into a return document.
        /// </summary>
        private void OpenDocument(string voidCode, bool isInvoice)
        {
            Trace.Trc("{0}: OpenFiscalBill", Name);
            paymentAdded = false;
            lastItemIsArticleRefund = false;
            lastArticlePrice = null;
            refundTransactionID = null;

            // The status check must follow the flag reset, because VoidOpenBills may call
            // CloseFiscalBill, which reads paymentAdded and printingInvoice.
            VoidOpenBills();

            // set line 1&2 to empty

            SendFrame(new string[] { "1304", "", "1" });
            SendFrame(new string[] { "1304", "", "2" });

            if (isInvoice)
            {
                SendFrame(new string[] { "1352", "2", "7" });
                // Stays true until CloseFiscalBill, so every PrintArticle call in between sends
                // invoice detail.
                printingInvoice = true;
            }
            else
            {
                // Apri uno scontrino
                SendFrame(new string[] { "1322", "2" });

                if (voidCode != null)
                {
                    // Stampa la dicitura "pratica di reso" e il numero di reso
                    PrintText("PRATICA DI RESO " + voidCode, FontAttributes.None);
                    SendFrame(new string[] { "1348", "1" });
                    // Stored after the return header is printed. From here PrintReturnedArticle
                    // sends 1350 instead of 1326, and PrintPayment treats zero or negative amounts
                    // as a closing with no payment.
                    refundTransactionID = voidCode;
                }
                printingInvoice = false;
            }
        }

        /// <summary>
        /// Builds the attribute value from the flags: Bold adds 0x02 and High adds 0x08, so Bold
        /// plus High sends "10". Other flags add nothing.
        /// </summary>
        protected override void PrintText(string text, FontAttributes attributes)
        {
            Trace.Trc("{0}: PrintText", Name);
            int att = 0;

            if (((int)attributes & (int)FontAttributes.Bold) > 0)
                att += 0x02;
            if (((int)attributes & (int)FontAttributes.High) > 0)
                att += 0x08;

            text = ConvertTotal(text);
            // The text is cut or padded to CharsPerLine (36) after conversion, so longer text is
            // lost, not wrapped.
            String s = FormatString(ConvertString(text, true), CharsPerLine);

            SendFrame(new string[] { "112", s, att.ToString(), "1", "1" });
        }

        /// <summary>
        /// Sends one sale line with the total price. In invoice mode, a quantity and unit-amount
        /// line is sent first and the VAT percent goes in its own field; otherwise that field is
        /// empty. A non-empty quantityDescription adds two more fields.
        /// </summary>
        [Obsolete]
        protected override void PrintArticle(XmlNode node, string description, string quantityDescription, decimal quantity, decimal weight, decimal unitAmount, decimal totalPrice, decimal discountAmount, decimal vatPercent)
        {
            Trace.Trc("{0}: PrintArticle", Name);
            description = ConvertTotal(description);
            String vat = "";
            if (printingInvoice)
            {
                SendFrame(new string[] { "1355", quantity.ToString(CultureInfo.InvariantCulture), AmountStr(unitAmount) });
                vat = AmountStr(vatPercent);
            }

            if (quantityDescription != "")
                SendFrame(new string[] { "1325", AmountStr(totalPrice), ConvertString(description, true), vat, quantityDescription, "0" });
            else
                SendFrame(new string[] { "1325", AmountStr(totalPrice), ConvertString(description, true), vat });

            lastItemIsArticleRefund = false;
            // Remembered so that a following discount larger than this price sends 1332 first.
            lastArticlePrice = totalPrice;
        }

        /// <summary>
        /// Sends one returned item with its absolute price. The command is 1350 in a return
        /// document and 1326 otherwise, and the VAT field is always "0".
        /// </summary>
        [Obsolete]
        protected override void PrintReturnedArticle(XmlNode node, string description, string quantityDescription, decimal quantity, decimal weight, decimal unitAmount, decimal absoluteTotalPrice, decimal discountAmount, decimal vatPercent)
        {
            Trace.Trc("{0}: PrintReturnedArticle", Name);
            description = ConvertTotal(description);
            String cmd = refundTransactionID == null ? "1326" : "1350";
            if (quantityDescription != "")
                SendFrame(new string[] { cmd, AmountStr(absoluteTotalPrice), ConvertString(description, true), "0", quantityDescription, "0" });
            else
                SendFrame(new string[] { cmd, AmountStr(absoluteTotalPrice), ConvertString(description, true), "0" });

            lastItemIsArticleRefund = true;
        }

        /// <summary>
        /// Sends a discount with 1327. It sends 1332 first when the previous item was a return, or
        /// when the discount is larger than the running article value: an article at 5.00 followed
        /// by a 7.50 discount sends 1332. Both trackers are cleared afterwards, so a second
        /// discount in a row never sends 1332.
        /// </summary>
        protected override void PrintDiscount(XmlNode node, string description, decimal totalPrice)
        {
            Trace.Trc("{0}: PrintDiscount", Name);
            if (lastItemIsArticleRefund || (lastArticlePrice != null && lastArticlePrice < totalPrice))
                SendFrame(new string[] { "1332" });

            description = ConvertTotal(description);
            SendFrame(new string[] { "1327", AmountStr(totalPrice), ConvertString(description, true) });

            lastItemIsArticleRefund = false;
            lastArticlePrice = null;
        }

        /// <summary>
        /// Sends a supplement with 1328, preceded by 1332 only after a returned item. The amount
        /// adds to the running article value, so an article at 5.00 plus a 1.50 supplement lets a
        /// later 6.00 discount pass without 1332.
        /// </summary>
        protected override void PrintSupplement(XmlNode node, string description, decimal totalPrice)
        {
            Trace.Trc("{0}: PrintSupplement", Name);
            if (lastItemIsArticleRefund)
                SendFrame(new string[] { "1332" });

            description = ConvertTotal(description);
            SendFrame(new string[] { "1328", AmountStr(totalPrice), ConvertString(description, true) });

            lastItemIsArticleRefund = false;

            if (lastArticlePrice != null)
                lastArticlePrice += totalPrice;
            else
                lastArticlePrice = totalPrice;
        }

        /// <summary>
        /// Chooses the payment command by amount and type. A zero or negative amount in a return
        /// document prints a blank line instead of a payment. Other negative amounts are ignored
        /// and leave paymentAdded unchanged. Zero prints as cash "Contanti". Standard types use
        /// 1329 and all other types use 1330.
        /// </summary>
        protected override void PrintPayment(XmlNode node, string paymentType, string description, decimal amount)
        {
            if (amount <= 0 && refundTransactionID != null) // chiusura di uno scontrino di reso come omaggio
            {
                SendFrame(new string[] { "1349" }); // reso->non fiscale

                // si stampa una riga vuota.
                SendFrame(new string[] { "1351", "" });

                paymentAdded = true;
            }
            else if (amount < 0)
                return;
            else if (amount == 0)
            {
                // The caller's description is replaced with "Contanti" for a zero amount.
                PrintStandardPayment("Contanti", amount); // così stampa una transazione con 0
                paymentAdded = true;
            }
            else if (IsStandardPayment(paymentType))
            {
                PrintStandardPayment(description, amount);
                paymentAdded = true;
            }
            else
            {
                PrintNotPaidPayment(description, amount);
                paymentAdded = true;
            }
        }

        /// <summary>
        /// Standard payment types are 'cash','creditcard'. Other payment types will be printed
        /// as text.
        /// </summary>
        /// <param name="paymentType"></param>
        /// <returns></returns>
        private bool IsStandardPayment(string paymentType)
        {
            // Exact, case-sensitive match on four type names; null or any other spelling counts as
            // non-standard.
            if (paymentType == "cash" ||
                paymentType == "creditcard" ||
                paymentType == "cheque" ||
                paymentType == "currency")
                return true;
            else
                return false;
        }

        private void PrintStandardPayment(string description, decimal amount)
        {
            Trace.Trc("{0}: PrintStandardPayment {0} : {1}", Name, description, amount);
            SendFrame(new string[] { "1329", AmountStr(amount), ConvertString(description, true) });
        }

        private void PrintNotPaidPayment(string description, decimal amount)
        {
            Trace.Trc("{0}: PrintNotPaidPayment {0} : {1}", Name, description, amount);
            SendFrame(new string[] { "1330", AmountStr(amount), ConvertString(description, true) });
        }

        /// <summary>
        /// Prints the code between separator lines. The label depends only on length, so any code
        /// that is not 16 characters is labelled P.IVA.
        /// </summary>
        protected override void PrintVATCode(string vatCode)
        {
            PrintText("----------------------");
            // if vatcode len is 16 it's a person tax code, otherwise it's a company vat
            if (vatCode.Length == 16)
                PrintText("COD.FISCALE");
            else
                PrintText("P.IVA");
            PrintText(vatCode);
            PrintText("----------------------");
        }

        /// <summary>
        /// Closes the current document and returns a counter from the printer, or 0 if that query
        /// or its parsing fails. The close commands sit outside the try, so their errors still
        /// reach the caller, while errors from the counter query are logged and swallowed.
        /// </summary>
        protected override int CloseFiscalBill()
        {
            Trace.Trc("{0}: CloseFiscalBill", Name);

            // In a return document this zero payment takes the first branch of PrintPayment, so
            // the printer gets 1349 and a blank line rather than a cash line.
            if (!paymentAdded)
                PrintPayment(null, "cash", "Contanti", 0); // così stampa una transazione con importo 0

            string billTypeCode;
            if (printingInvoice)
            {
                SendFrame(new string[] { "1353", "1" });
                billTypeCode = "65";
            }
            else
            {
                SendFrame(new string[] { "1323" });
                billTypeCode = "30";
            }
            // Cleared for both paths, so the next document starts in receipt mode unless
            // OpenDocument opens an invoice.
            printingInvoice = false;

            try
            {
                String[] answ;
                // The counter code follows the document type: "30" for receipts, the same counter
                // EndOfDayClosing reads as bills printed, and "65" for invoices.
                SendFrame(new string[] { "1302", "10", billTypeCode }, out answ);
                return int.Parse(answ[4]);
            }
            catch (Exception e)
            {
                Trace.LogException(e);
                return 0;
            }
        }

        /// <summary>
        /// Reorder payments in xml node prioritizing pos payment modes.
        /// </summary>
        /// <param name="node"></param>
        protected override void PreprocessFiscalNode(XmlNode node)
        {
            // Rewrites the fiscal node before printing. It moves any fiscal-vat-code child just
            // before the first payment, or to the end when there are no payments. It then sorts
            // the payment children and puts them back in one block at the position the first
            // payment had.
            var paymentNodes = node.SelectNodes("payment");

            if (paymentNodes == null)
                return;

            // deve esserci il fiscal-vat-code prima di ogni pagamento
            var codeNode = node.SelectSingleNode("fiscal-vat-code");

            if (codeNode != null)
            {
                node.RemoveChild(codeNode);

                if (paymentNodes.Count > 0)
                    node.InsertBefore(codeNode, paymentNodes[0]);
                else
                    node.AppendChild(codeNode);
            }

            if (paymentNodes.Count > 1)
            {
                List<XmlNode> paymentNodeList = new List<XmlNode>();
                // Captured after the VAT code is moved, so it is usually that code node. A null
                // value still works, because InsertAfter with a null reference inserts at the
                // start of the child list.
                XmlNode firstPaymentNode = paymentNodes[0].PreviousSibling;
                foreach (XmlNode n in paymentNodes)
                {
                    node.RemoveChild(n);
                    paymentNodeList.Add(n);
                }

                // Non-standard types sort ahead of standard ones. Within a group, non-negative
                // amounts come first in ascending order, then negative amounts from closest to
                // zero down. Standard payments 10, 0, -5, -2 become 0, 10, -2, -5. List.Sort is
                // not stable, so equal amounts may swap.
                paymentNodeList.Sort((n1, n2) =>
                {
                    // resi o scontri pagati con App di pagamento devono essere stampati
                    // come ultime righe di pagamento.
                    if (!IsStandardPayment(n1.Attributes["type"].Value) &&
                        IsStandardPayment(n2.Attributes["type"].Value))
                        return -1;
                    if (IsStandardPayment(n1.Attributes["type"].Value) &&
                        !IsStandardPayment(n2.Attributes["type"].Value))
                        return 1;

                    decimal amount1 = GetDecimalNodeValue(n1, "amount");
                    decimal amount2 = GetDecimalNodeValue(n2, "amount");

                    // portarsi in uno scontrino di reso come omaggio, le 
                    // righe di pagamento contati con importo 0 saranno le
                    // prime righe.
                    if (amount1 < 0)
                    {
                        if (amount2 >= 0)
                            return 1;
                        else
                            return -1 * amount1.CompareTo(amount2);
                    }
                    else
                    {
                        if (amount2 >= 0)
                            return amount1.CompareTo(amount2);
                        else
                            return -1;
                    }
                });

                // InsertAfter returns the inserted node, so each payment goes after the previous
                // one and the sorted order is kept.
                foreach (var n in paymentNodeList)
                    firstPaymentNode = node.InsertAfter(n, firstPaymentNode);

            }
        }

        /// <summary>
        /// Print electronic journal by date
        /// </summary>
        /// <param name="dateFrom"></param>
        /// <param name="dateTo"></param>
        public override void PrintEJByDate(DateTime dateFrom, DateTime dateTo)
        {
            // Dates are sent as ddMMyyyy; the reply is read but not used.
            Trace.Trc("{0}: Print EJ by date", Name);
            String[] answ;
            SendFrame(new String[] { "1391",dateFrom.ToString("ddMMyyyy"), "0", dateTo.ToString("ddMMyyyy"), "0", "1", "", "","1" },out answ, CMD_TIMEOUT);
        }

        /// <summary>
        /// This function is not supported by this printer
        /// </summary>
        /// <param name="numFrom"></param>
        /// <param name="numTo"></param>
        public override void PrintEJByClosureNumber(int numFrom, int numTo)
        {
            // Only shows an error; nothing is sent to the printer.
            Owner.MsgError("Funzione non supportata dalla stampante");
        }

        /// <summary>
        /// Print fiscal report by date
        /// </summary>
        /// <param name="dateFrom"></param>
        /// <param name="dateTo"></param>
        public override void PrintFiscalReportByDate(DateTime dateFrom, DateTime dateTo)
        {
            // Both dates are sent as ddMMyyyy.
            Trace.Trc("{0}: Print fiscal report by date", Name);
            SendFrame(new string[] { "1336", dateFrom.ToString("ddMMyyyy"), dateTo.ToString("ddMMyyyy"), "2", "1" });
        }

        /// <summary>
        /// Print fiscal report by closure numbers
        /// </summary>
        /// <param name="numFrom"></param>
        /// <param name="numTo"></param>
        public override void PrintFiscalReportByClosureNum(int numFrom, int numTo)
        {
            // Closure numbers are sent as plain decimal strings.
            Trace.Trc("{0}: Print fiscal report by closure number", Name);
            SendFrame(new string[] { "1335", numFrom.ToString(), numTo.ToString(), "1" });
        }

        protected override void SetDateTime()
        {
            Trace.Trc("{0}: SetDateTime", Name);
            String[] answ;
            // The printer clock arrives in the third field as ddMMyyyyHHmmss. 1,200,000,000 ticks
            // at 100 ns each is 120 seconds: a printer at 10:00:00 and a local clock at 10:03:00
            // differ by 180 s, so the clock is reset.
            SendFrame(new string[] { "713" }, out answ);
            //Resetta data e ora del registratore telematico solo se la differenza supera i due minuti.
            if (Math.Abs(DateTime.ParseExact(answ[2], "ddMMyyyyHHmmss", System.Globalization.CultureInfo.InvariantCulture).Ticks - DateTime.Now.Ticks) > 1200000000L)
            {
                // The printer is set to the local time at the moment of sending, in the same
                // format it reports.
                String[] cmd = { "712", DateTime.Now.ToString("ddMMyyyyHHmmss") };
                SendFrame(cmd);
            }
        }

        /// <summary>
        /// Sends exactly maxHeaderLineNumber (6) header lines on every call. Header lines past the
        /// sixth are ignored, and missing ones are sent blank, which clears any older text on the
        /// printer. An empty header returns before anything is sent.
        /// </summary>
        protected override void SetBillHeader()
        {
            if (string.IsNullOrEmpty(Owner.TillData.BillHeader))
                return;

            Trace.Trc("{0}: Set bill header", Name);

            String[] lines = Owner.TillData.BillHeader.Split('\n');
            for (int i = 0; i < maxHeaderLineNumber; i++)
            {
                String s = "";
                int fontNum = 0;
                if (i < lines.Length)
                {
                    s = lines[i];
                    // A line beginning with '&' carries its font number in the next character:
                    // "&2SHOP" gives font 2 and text "SHOP". The two leading characters are
                    // removed even if the digit fails to parse, and the font then stays 0.
                    if (s.Length > 0 && s[0] == '&')
                    {
                        try
                        {
                            fontNum = int.Parse(s.Substring(1, 1));
                        }
                        catch (Exception) { }
                        s = s.Substring(2, s.Length - 2);
                    }
                    // Removes carriage returns left by CRLF line breaks, since the split is on
                    // '\n' only.
                    s = s.Replace("\r", "");
                    s = s.Replace("\n", "");
                }
                // Font 0 (no prefix or an unparsable one) and numbers above the count reported in
                // InitPrinter fall back to font 1.
                if (fontNum == 0 || fontNum > charsPerLinePerFont.Length)
                {
                    if (fontNum > charsPerLinePerFont.Length)
                        Trace.Trc("{0}: Font num changed to default", Name);
                    fontNum = 1;
                }
                // Each line is cut or padded to the width of its own font, so lines in different
                // fonts can have different lengths.
                s = FormatString(ConvertString(s, true), charsPerLinePerFont[fontNum - 1]);
                SendFrame(new string[] { "1303", (i + 1).ToString(), s, "0", fontNum.ToString(), "1" });
            }
        }

        /// <summary>
        /// Reads the day's counters first, then sends the two closing commands. It then rechecks
        /// journal space, syncs the clock and resends the header. The amounts are parsed with a dot
        /// decimal separator, and any unparsable field throws before the closing commands are sent.
        /// </summary>
        public override FiscalPrinterClosingData EndOfDayClosing()
        {
            Trace.Trc("{0}: EndOfDayClosig", Name);
            String[] answ;
            FiscalPrinterClosingData result = new FiscalPrinterClosingData();
            result.SerialNumber = SerialNumber;

            // Get closing number
            SendFrame(new string[] { "1302", "10", "40" }, out answ);
            result.ClosingNum = int.Parse(answ[4]);

            // Get bills printed
            SendFrame(new string[] { "1302", "10", "30" }, out answ);
            result.FiscalBillsPrinted = int.Parse(answ[4]);

            // Get the collected amount
            SendFrame(new string[] { "1302", "10", "20" }, out answ);
            result.CollectedAmount = decimal.Parse(answ[4], NumberFormatInfo.InvariantInfo);

            // Get not collected amount
            SendFrame(new string[] { "1302", "10", "21" }, out answ);
            result.NonCollectedAmount = decimal.Parse(answ[4], NumberFormatInfo.InvariantInfo);

            // Calculate turnover amount
            result.TurnoverAmount = result.CollectedAmount + result.NonCollectedAmount;

            // Get refund amount
            SendFrame(new string[] { "1302", "10", "33" }, out answ);
            result.RefundsAmount = decimal.Parse(answ[4], NumberFormatInfo.InvariantInfo);

            // Get discount amount
            SendFrame(new string[] { "1302", "10", "26" }, out answ);
            result.DiscountsAmount = decimal.Parse(answ[4], NumberFormatInfo.InvariantInfo);

            // Closing all financial report
            SendFrame(new string[] { "1333" });

            // Closing daily totals
            SendFrame(new string[] { "1334" });

            // Check the electronic journal
            CheckElectronicJournal(out result.JournalClosingsAvailable, out result.JournalLinesAvaliable);

            SetDateTime();
            SetBillHeader();
            return result;
        }

        public override string SetInvoiceNumber(string invoiceNumber)
        {
            // Collapses runs of spaces until the length stops shrinking: "A1   345" becomes "A1
            // 345", then "A1 345".
            invoiceNumber = invoiceNumber.Trim();
            int len;
            do
            {
                len = invoiceNumber.Length;
                invoiceNumber = invoiceNumber.Replace("  ", " ");
            } while (invoiceNumber.Length < len);

            var components = invoiceNumber.Split(' ');
            // Needs exactly two parts and a prefix of at most three characters; "A1 345" passes,
            // while "A1" and "ABCD 1" return the message.
            if (components.Length != 2 || components[0].Length > 3)
                return "Il numero di fattura deve essere composto composto da:\n * Un identificatore di stampante, numeri e lettere, massimo tre caratteri\n * Il numero di fattura, massimo 5 cifre\nEsempio: A1 345";

            int i;
            if (!int.TryParse(components[1], out i))
                return "Il numero di fattura deve essere composto composto da:\n * Un identificatore di stampante, numeri e lettere, massimo tre caratteri\n * Il numero di fattura, massimo 5 cifre\nEsempio: A1 345";
            // Numbers above 99999 are rejected; int.TryParse also rejects non-digit text and
            // values beyond int range.
            if (i > 99999)
                return "Il numero di fattura deve essere composto composto da:\n * Un identificatore di stampante, numeri e lettere, massimo tre caratteri\n * Il numero di fattura, massimo 5 cifre\nEsempio: A1 345";

            try
            {
                // The prefix is sent in upper case first, then the number; "a1 0345" sends "A1"
                // and "345".
                SendFrame(new string[] { "1358", "2", "4", components[0].ToUpper() });
                SendFrame(new string[] { "1358", "2", "1", i.ToString() });
            }
            catch (Exception e)
            {
                // Printer errors, including UnrecoverableFiscalException, are returned as message
                // text. A null return means both commands were accepted.
                return e.Message;
            }

            return null;
        }
        public int NumDrawers { get => numDrawers; }

        /// <summary>
        /// Check the drawer's state. Returns true if open, otherwise returns false.
        /// </summary>
        /// <returns>Boolean</returns>
        public bool IsOpen()
        {
            // Queries drawer 1. A reply shorter than four fields returns false. A value other than
            // "2" in the fourth field returns true. For "2", a single drawer returns false, and
            // with two drawers the answer is whether drawer 2 reports "1".
            String[] cmd = { "913", "1" };
            String[] answ;
            SendFrame(cmd, out answ);
            if (answ.Length < 4)
                return false;
            if (answ[3] == "2") // cassetto aperto
            {
                if (NumDrawers > 1)
                { // il doppio cassetto è gestito come singolo pertanto chiedo lo stato per l'altro
                    // The same array is reused, and only the drawer number changes before the
                    // second query.
                    cmd[1] = "2"; // cassetto n. 2
                    SendFrame(cmd, out answ);
                    if (answ.Length < 4)
                        return false;
                    return answ[3] == "1"; // 1->aperto
                }
                else
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Attempt to open the drawer
        /// </summary>
        /// <param name="drawerNum">Drawer Number</param>
        public void Open(int drawerNum)
        {
            // Callers pass a zero-based drawer number; the printer takes it one-based, so 0 sends
            // "1".
            drawerNum++;
            String[] cmd = { "912", drawerNum.ToString() };
            SendFrame(cmd);
        }

        public void Display(string line1, string line2)
        {
            // Round-tripping through ASCII turns every non-ASCII character into '?', so "Caffè"
            // becomes "Caff?" and keeps its length. Each line is then cut or padded to 20
            // characters and sent to display rows 1 and 2.
            Trace.Trc("PRT: Display");
            // non è possibile stampare caratteri accentati su un visore del tipo VFD
            // ma i successivi caratteri non vengono sovrascritti!
            line1 = System.Text.Encoding.ASCII.GetString(System.Text.Encoding.ASCII.GetBytes(line1));
            line2 = System.Text.Encoding.ASCII.GetString(System.Text.Encoding.ASCII.GetBytes(line2));
            String s = FormatString(ConvertString(line1, true), 20);
            String[] cmd = { "212", "1", s };
            SendFrame(cmd);
            s = FormatString(ConvertString(line2, true), 20);
            cmd = new string[] { "212", "2", s };
            SendFrame(cmd);
        }
    }
}
