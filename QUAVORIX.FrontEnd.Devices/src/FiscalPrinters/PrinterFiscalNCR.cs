using System;
using System.Collections.Generic;
using System.Text;
using System.Collections.Specialized;
using System.Xml;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.IO.Ports;

using Trace=QUAVORIX.Core.Debug.Trace;
using System.Threading;
using System.Globalization;
using QUAVORIX.Core.Debug;
using System.IO;

namespace QUAVORIX.FrontEnd.Devices.FiscalPrinters
{
   /// <summary>
   /// NCR3550 -> Model name = NCR2214
   /// EJ 3550 -> Model name = NCR2215
   /// NCR REALPOS 7198 -> Model name = NCR-RealPosEJBugged (there is a bug on fiscal bill number)
   /// </summary>
	public class PrinterFiscalNCR : FiscalPrinterBase, SharedInterfaces.IDisplay, QUAVORIX.FrontEnd.Devices.Interfaces.IDrawer
   {
      /// <summary>
      /// Serial link to the printer; every frame is sent and received through this port.
      /// </summary>
      QUAVORIX.FrontEnd.IO.Ports.SerialPort port;

      private enum ModelName {
         NCR2214,
         NCR2215,
         NCRRealPosEJBugged
      }
      ModelName model;

      // ***** NCR commands *****
      //Non Fiscal Printing phase:
      const byte CLOSE = 0x31;  // Cash drawer opening, display cleaning, printer reset
      const byte SET_TIME = 0x41;  // time setting
      const byte SET_DATE = 0x40;  // date setting
      const byte HEAD_DEF = 0x42; // receipt header programming
                  //Fiscalisation and fiscal printing phase:
      const byte START_FISCAL_TRANS = 0x50; // start of fiscal record
      const byte PRINT_FISCAL_LINE = 0x52; // fiscal record printing
      const byte END_FISCAL_TRANS = 0x51;  // fiscal record status updating
      const byte START_NON_FISCAL_TRANS = 0x60;  // start of non fiscal record
      const byte NON_FISCAL_LINE = 0x62; // non fiscal record printing
      const byte END_NON_FISCAL_TRANS = 0x61; // non fiscal record status updating
             // Fiscal data requests:
      const byte FISCAL_REQUEST = 0xC0;  // general command "fiscal record requests"
      const byte SOFT_RESET = 0xA0; // cancellation of fiscal and non fiscal records
      const byte STATUS = 0xFF; // status request
      const byte FISCAL_DUMP = 0x43;  // fiscal memory dump
      const byte EJ_PRINT = 0x91;  // electronic journal printing

      // EPSON PASSTHROUGH
      const byte EPSON_PASSTROUGHT = 0x10;

      // Fiscal print record commands
      const byte FISCAL_COMMENT = 0x20; // PLU-DPT-COMMENT
      const byte FISCAL_OUTSIDE_COMMENT = 0x2D;  // totals comment
      const byte FISCAL_ARTICLE = 0x21; // sale item
      const byte FISCAL_ARTICLE_RETURN = 0x2A;  // return item
      const byte FISCAL_TOTAL = 0x24; // subtotal
      const byte FISCAL_DISCOUNT = 0x25;  // discounts
      const byte FISCAL_CHANGE = 0x29;  // cash change if necessary
      const byte FISCAL_CASH_PAYMENT = 0x27;  // payment in cash
      const byte FISCAL_NON_CASH_PAYMENT = 0x26;   // payment in non-cash

           // Fiscal data requests in "Fiscal request data"
      const byte REQ_TOT_DISCOUNTS  = 0x21; // totalizers of discounts
      const byte REQ_TOT_REFUNDS  = 0x23;  // totalizers of refund
      const byte REQ_TOT_PAID_CASH = 0x24;   // totalizers of payments in cash
      const byte REQ_TOT_PAID_NON_CASH = 0x25; // totalizers of payments non-cash
      const byte REQ_TOT_DAILY = 0x26; //daily totalizers

      const byte REQ_LAST_TICKETNUM = 0x34; // last document number
      const byte REQ_LAST_CLOSING_NUM = 0x35;  // last closing number
      const byte REQ_SERIALNUM = 0x3E; // fiscal printer serial number

       // Return codes in field RESPONSE CODE
      const byte RC_OUT_OF_SEQUENCE = 0xE0;   // incorrect sequence number in the command frame

      const char FIELD_DELIMITER = (char)0x1F; // separator

      const string printerHeaderFile = @"DeviceData\FiscalPrinterHeader.txt";

      Encoding encoding;
      /// <summary>
      /// Sequence number of the next command frame; it is kept in 0..127 and resynchronised by
      /// STATUS.
      /// </summary>
      int nextFrameNum=0;
      readonly int numDrawers;
      readonly bool displayEnabled;
      decimal subtotal=0;
      decimal paymentsAmount=0;
      bool totalSent=false;
      bool skipMultipleWarnings = false;

      /// <summary>
      /// The device name decides the model; any other name leaves model at its default value,
      /// NCR2214.
      /// </summary>
      public PrinterFiscalNCR(DevManager owner,IniValue param,string deviceName)
         : base(owner)
      {
         Name = deviceName;
         switch(deviceName.ToUpper()){
            case "NCR-2214":
               this.model = ModelName.NCR2214;
               break;
            case "NCR-2215":
               this.model = ModelName.NCR2215;
               break;
            case "NCR-REALPOSEJBUGGED":
               this.model = ModelName.NCRRealPosEJBugged;
               break;
         }

         // Open port
         port = new SerialPort(param.ValueOf("Port", null), "Stampante " + Name, SerialPort.Handshaking.None);
         this.encoding = Encoding.GetEncoding(437);

         CharsPerLine = 36;
         // On the NCR2214 the display flag depends on the owner having displays; the other models
         // always report a display.
         if (model == ModelName.NCR2214) {
            displayEnabled = Owner.NumDisplays > 0;
         }
         else
            displayEnabled = true;

         InitPrinter();

         // Check number of drawers
         numDrawers = int.Parse(param.ValueOf("Drawers", "0"));
         // Drawers are registered only for models other than the NCR2214.
         if (model != ModelName.NCR2214 && numDrawers > 0) {
            Trace.Log("Added drawer on printer");
            Owner.AddDrawer(this);
         }
      }

      /// <summary>
      /// Receives an answer frame succh as:
      /// <index> <content>
      /// 0 : <STX>
      /// 1 : <NBYTE>: 16 + 16 Extra Data Length + 5 Message Length
      /// 2 : DISPLAY CONNECTED AND WORKING <31h>: The cashier display is connected and responds
      ///         CASHIER DISPLAY NOT USED <30h>: The single host command 73h (Cashier Display Configuration) 
      ///                                    is enabled and it has been disabled by the interface software.
      ///         CASHIER DISPLAY NOT CONNECTED OR NOT WORKING <32h>: The cashier display is not connected or does 
      ///                                    not respond to host requests.
      /// 3 : FUNCTION CODE      echo of the Function Code field
      /// 4 : SEQUENCE NUMBER <81h-FFh>: echo of the Sequence Number field
      /// 5 : FATAL ERROR FIRST BYTE
      /// 6 : FATAL ERROR SECOND BYTE
      /// 7 : ERROR FIRST BYTE
      /// 8 : ERROR SECOND BYTE
      /// 9 : RESPONSE CODE
      /// 10 .. n-2 : extra data, bytes 1Fh used to separate information about different fields
      /// n-1 : <ETX>
      /// n : high nibble of LRC
      /// n+1 : low nibble of LRC
      /// </summary>
      /// <returns></returns>
      private bool GetFrame(out Frame answer,int timeout)
      {
         answer = null;
         byte b;
         // Try to get the STX frame
         if (!port.WaitFor(out b, timeout, 0x2))
         {
            Trace.Trc("NCR: No answer (STX)");
            Owner.MsgError("Il registratore fiscale non risponde");
            return false;
         }
         // A reply longer than 299 bytes before ETX would overrun this buffer and throw.
         byte[] data = new byte[300];
         data[0] = 0x2;
         int bytesReceived = 1;
         int lrc = 0;
         // read until end of frame
         do
         {
            if (!port.Read(out b, 500))
            {
               Trace.Trc("NCR: Incomplete frame received: {0}",DumpBytes(data,bytesReceived));
               Owner.MsgError("Il registratore fiscale non risponde");
               return false;
            }
            data[bytesReceived++] = b;
            // The received LRC is XORed from NBYTE through ETX inclusive, so ETX is part of the
            // checksum just as when sending.
            lrc ^= b;
         } while (b != 0x3); // end of frame
         port.Read(out b, 500);
         byte lrcRcv;
         // Only the low nibble of each received LRC byte is used, mirroring the 0x20-offset
         // encoding used when sending.
         lrcRcv = (byte)((b & 0x0F) << 4);
         port.Read(out b, 500);
         lrcRcv |= (byte)(b & 0x0F);
         if (lrcRcv == lrc)
         {
            answer = new Frame();
            // The indexes here are one lower than the summary because data[0] is STX and data[1]
            // is NBYTE, so the function code lands at index 2 of the array.
            answer.Function = data[2];
            answer.SeqNum = data[3];
            answer.FatalError = (ushort)((data[4] << 8) | (data[5]));
            answer.Error = (ushort)((data[6] << 8) | (data[7]));
            answer.RC = data[8];
            if (answer.Function == FISCAL_REQUEST)
            {
               string s = "";
               // Fiscal request replies carry one plain character at index 11, then packed digits:
               // each nibble minus 4 is a decimal digit, so byte 0x47 decodes to "03".
               s += ((char)data[11]).ToString();
               // The loop stops before the last byte received, which is ETX.
               for (int i = 12; i < bytesReceived - 1; i++)
               {
                  byte x = data[i];
                  s += ((char)((x >> 4) - 4 + '0')).ToString();
                  s += ((char)((x & 0x0F) - 4 + '0')).ToString();
               }
               answer.Data = s;
            }
            else
               answer.Data = encoding.GetString(data, 9, bytesReceived - 10);
            Trace.Trc("NCR->Cmd={0:X2}, #{1:000}, RC={2:X2}, Err={3:X4}, FErr={4:X4}, '{5}'", answer.Function, answer.SeqNum, answer.RC, answer.Error, answer.FatalError, answer.Data);
            return true;
         }
         else
         {
            Trace.Trc("NCR->Lrc error: Expected {0:X2}, received {1:X2} '{2}'", lrc, lrcRcv, DumpBytes(data, bytesReceived));
            return false;
         }
      }

      private string DumpBytes(byte[] data, int bytes)
      {
         string s = "";
         for (int i = 0; i < bytes; i++)
            s += string.Format("{0:X2} ", data[i]);
         return s;
      }

      /// <summary>
      /// Returns 1 if the cashier display will be used, 0 otherwise
      /// </summary>
      /// <returns></returns>
      private byte CheckDisplay()
      {
         if (displayEnabled)
            return 0x31;
         else
            return 0x30;
      }

      private bool SendFrameNoCheck(byte command,string parameters,out Frame answer,int timeout)
      {
         // WRAPPER
         byte[] data = new byte[parameters.Length + 8];
         data[0] = 0x02;   // start frame
         // NBYTE is sent as 0x20 plus the parameter length, so an empty-parameter frame carries
         // 0x20; parameters longer than 223 characters would overflow the byte.
         data[1] = (byte)(0x20 + parameters.Length);   // Number of bytes following in the command frame: NBYTE = 3 + extra data length
         data[2] = CheckDisplay();
         data[3] = command;   // command
         data[4] = (byte)(nextFrameNum | 0x80);  // Sequence number
         encoding.GetBytes(parameters, 0, parameters.Length, data, 5);
         data[5 + parameters.Length] = 0x3; // end frame
         byte lrc=0;
         // The LRC covers every byte from NBYTE through ETX, excluding STX and the two LRC bytes
         // themselves.
         for (int i = 1; i < parameters.Length + 6; i++)
            lrc ^= data[i];
         // Each LRC nibble is sent as 0x20 plus the nibble, so an LRC of 0x5A goes out as 0x25
         // 0x2A.
         data[6 + parameters.Length] = (byte)((lrc >> 4) | 0x20);
         data[7 + parameters.Length] = (byte)((lrc & 0x0F) | 0x20);
         // Retry loop
         for (int retries = 0; retries < 3; retries++)
         {
            Trace.Trc("NCR<-Cmd={0:X2}, #{1:000}, '{2}'", command, nextFrameNum, parameters.Replace(FIELD_DELIMITER, '|'));
            // Stale bytes are dropped before each retry so an earlier partial reply is not read as
            // the answer to this frame.
            port.ClearBuffers();
            port.Send(data);
            if (GetFrame(out answer, timeout))
            {
               // A STATUS reply resynchronises the local counter to the printer's echoed sequence
               // number before it is advanced.
               if (command == STATUS)
                  nextFrameNum = answer.SeqNum;
               // The sequence number wraps within 0..127 and is sent with the top bit set, giving
               // the 81h-FFh range shown in the reply layout.
               nextFrameNum = (nextFrameNum + 1) & 0x7F;
               return true;
            }
         }
         answer = null;
         return false;
      }

      private void SendFrame(byte command, string parameters, out Frame answer, int timeout)
      {
         bool isFatal = false;
         bool isError = false;
         bool isLowPaper = false;
         // This loop only ends by returning on an accepted response code or by throwing; if the
         // send itself fails three times, the whole exchange is repeated with no limit.
         while (true)
         {
            if (SendFrameNoCheck(command, parameters, out answer, timeout))
            {
               string s = "";
               #region Check errors
               // Masking with 0x7f7f ignores bit 7 of each byte, so those bits never count as
               // errors.
               if ((answer.FatalError & 0x7f7f) != 0)
               {
                  isFatal = true;
                  s += string.Format("Errore fatale {0:X4}:\n", answer.FatalError);
                  if ((answer.FatalError & 1) > 0) s += "Errore nella memoria fiscale EPROM\n";
                  if ((answer.FatalError & 2) > 0) s += "Memoria fiscale non collegata\n";
                  if ((answer.FatalError & 4) > 0) s += "Errore di lettura/scrittura sulla EPROM fiscale\n";
                  if ((answer.FatalError & 8) > 0) s += "Memoria fiscale piena\n";
                  if ((answer.FatalError & 0x10) > 0) s += "Indirizzo memoria fiscale fuori range\n";
                  if ((answer.FatalError & 0x20) > 0) s += "Restart limit\n";
                  if ((answer.FatalError & 0x40) > 0) s += "Stampante non connessa\n"; // (Solo 3550 DT)
                  if ((answer.FatalError & 0x100) > 0) s += "RAM error/battery low\n";
                  if ((answer.FatalError & 0x200) > 0) s += "Unrecoverable prog.failure\n";
                  if ((answer.FatalError & 0x400) > 0) s += "System clock/calendar error\n";
                  if ((answer.FatalError & 0x800) > 0) s += "Date Modification Limit\n";
                  s += "Contattare l'assistenza!\n";
               }
               if ((answer.Error & 0x7f7f) != 0)
               {
                  isError = true;
                  s += string.Format("Errore {0:X4}\n", answer.Error);
                  if ((answer.Error & 0x1) > 0)
                  {
                     s += "Carta giornale quasi esaurita\n";
                     isLowPaper = true;
                  }
                  if ((answer.Error & 0x2) > 0)
                  {
                     s += "Carta scontrino quasi esaurita\n";
                     isLowPaper = true;
                  }
                  if ((answer.Error & 0x4) > 0)
                  {
                     s += "Memoria fiscale quasi esaurita (<30 chiusure disponibili)\n";
                     isLowPaper = true;
                  }
                  if ((answer.Error & 0x8) > 0)
                  {
                     s += "Display cliente non collegato\n"; // Solo 3550 DT
                     isFatal = true;
                  }
                  if ((answer.Error & 0x10) > 0)
                  {
                     s += "Data/Ora non inizializzate\n"; // Solo 3550 DT
                     isFatal = true;
                  }
                  if ((answer.Error & 0x20) > 0) s += "Not in record\n";
                  if ((answer.Error & 0x40) > 0) s += "End of record\n";
                  if ((answer.Error & 0x100) > 0) s += "Errore posizionamento testina di stampa\n";
                  if ((answer.Error & 0x200) > 0)
                  {
                     s += "Taglierina non funzionante\n";
                     isLowPaper = true;
                  }
                  if ((answer.Error & 0x400) > 0)
                  {
                     // A missing paper roll clears isError so the message is shown as an error
                     // rather than a warning, while the exception still thrown afterwards is not
                     // marked as fatal.
                     s += "Carta giornale non presente\n";
                     isError = false;
                  }
                  if ((answer.Error & 0x800) > 0)
                  {
                     s += "Carta scontrino non presente\n";
                     isError = false;
                  }
                  if ((answer.Error & 0x1000) > 0) s += "Carta ricevuta non presente\n"; // solo 3550 DT
                  if ((answer.Error & 0x2000) > 0) s += "Date Modification warning\n";
                  if ((answer.Error & 0x4000) > 0) s += "Rimuovere la carta dalla stampante ricevute\n"; // solo 3550 DT
               }

               // Only codes above E0h are decoded here; E0h itself, the out-of-sequence code, is
               // passed back to the caller.
               if (answer.RC > RC_OUT_OF_SEQUENCE)
               {
                  s += string.Format("Errore RC:{0:X2}\n", answer.RC);
                  switch (answer.RC)
                  {
                     case 0xE2:
                        s += "La data non puó essere modificata\n";
                        isFatal = true;
                        break;
                     case 0xE4:
                        s += "Errore fatale\n";
                        isFatal = true;
                        break;
                     case 0xE5:
                        s += "Numero parametri errato\n";
                        isFatal = true;
                        break;
                     case 0xE8:
                        s += "Errore di totale\n";
                        isFatal = true;
                        break;
                     case 0xE9:
                        s += "Importo negativo\n";
                        isFatal = true;
                        break;
                     case 0xEA:
                        s += "Errore parametro 1\n";
                        isFatal = true;
                        break;
                     case 0xEB:
                        s += "Errore parametro 2\n";
                        isFatal = true;
                        break;
                     case 0xEC:
                        s += "Errore parametro 3\n";
                        isFatal = true;
                        break;
                     case 0xED:
                        s += "Errore parametro 4\n";
                        isFatal = true;
                        break;
                     case 0xEF:
                        s += "Stampante non pronta. Interruttore in posizione Stand By\n";
                        break;
                     case 0xF0:  // come 40
                        s += "Rimuovere la ricevuta o chiudere il coperchio\n";
                        break; 
                     case 0xF1:
                        s += "Sequenza errata durante Fiscal Dump Back\n";
                        break;
                  }
               }
               #endregion
               // Near-end conditions are warned about only once per document, and the message is
               // then cleared so the command counts as successful and is not retried.
               if (isLowPaper && !isFatal && answer.RC <= RC_OUT_OF_SEQUENCE && s!="")
               {
                  if(!skipMultipleWarnings)
                     Owner.MsgWarning(s);
                  skipMultipleWarnings = true;
                  s = "";
               }
               if (s == "")
               {
                  switch (answer.RC)
                  {
                     // RC 20h and 23h are accepted and 21h is retried after 100 ms. 22h, shown as
                     // printer busy, is retried at once. E0h is returned so the open-bill callers
                     // can void a pending record.
                     case 0x20:
                        return;
                     case 0x21:
                        Thread.Sleep(100);
                        break;
                     case 0x22:  // Printer busy
                        break;
                     case 0x23:
                        return;
                     default:
                        if (answer.RC == RC_OUT_OF_SEQUENCE)
                           return;
                        break;
                  }
               }
               else   // (s!="")
               {
                  if (isError)
                     Owner.MsgWarning(s);
                  else
                     Owner.MsgError(s);
                  // For END_FISCAL_TRANS the loop keeps resending after the message, so the
                  // receipt is not left half-closed; any other command stops and throws.
                  if (command != END_FISCAL_TRANS)
                     break;
               }
            }
         }

         // If there were fatal errors, rise specific exceptions
         if (isFatal)
            throw new UnrecoverableFiscalException();
         else
            throw new FiscalException();
      }

      private void SendFrame(byte command, string parameters, out Frame answer)
      {
         SendFrame(command, parameters, out answer, 3000);
      }

      private void SendFrame(byte command, string parameters)
      {
         Frame tmp;
         SendFrame(command, parameters, out tmp, 3000);
      }

      private void SendFiscalRequest(byte reqCommand, out Frame answer)
      {
         string parameters = ((char)reqCommand).ToString();
         SendFrame(FISCAL_REQUEST, parameters, out answer);
      }

      private int RequestFiscalCounter(byte reqCommand)
      {
         Frame answer;
         SendFiscalRequest(reqCommand, out answer);
         int result;
         // A counter that does not parse silently becomes 0.
         int.TryParse(answer.Data, out result);
         return result;
      }

      private decimal RequestFiscalAmount(byte reqCommand)
      {
         Frame answer;
         SendFiscalRequest(reqCommand, out answer);
         decimal result;
         decimal.TryParse(answer.Data, out result);
         // Counters arrive in cents, so "123456" becomes 1234.56; a value that does not parse
         // yields 0.
         return result / 100;
      }

      private void SendFiscalLine(byte command, string description, decimal amount)
      {
         // Limit description to CharsPerLine - 5
         if (description.Length > CharsPerLine - 5)
            description = description.Substring(0, (CharsPerLine - 5));
         description = ConvertTotal(description); // non so perchè, ma a questo funzioni ConvertTotal a quasi tutto non setto i caratteri
         string s = string.Format("{0}{1}{2}{3}", (char)command, FIELD_DELIMITER, description, FIELD_DELIMITER);
         // decimal.MinValue means no amount field, which comments use; otherwise the amount is
         // sent in cents, zero-padded to 12 digits.
         if (amount != decimal.MinValue)
         {
            // For NCR 2214 negative amounts are not supported
            if (amount < 0 && model == ModelName.NCR2214)
               s += string.Format("{0:0}", amount * 100);
            else
               s += string.Format("{0:000000000000}", amount * 100);
         }
         SendFrame(PRINT_FISCAL_LINE, s);
      }

      private void InitPrinter()
      {
         // Initialisation retries without limit until the printer answers, so the constructor
         // blocks while the printer is unreachable.
         while (true)
         {
            try
            {
               // A STATUS frame first resynchronises the sequence number before any other command
               // is sent.
               SendFrame(STATUS, "");

               // Get the serial number
               Frame answer;
               SendFiscalRequest(REQ_SERIALNUM, out answer);
               // Only the last eight characters of the reply are kept as the serial number; a
               // shorter reply throws and makes the loop try again.
               SerialNumber = answer.Data.Substring(answer.Data.Length - 8, 8);               
            }
            catch(System.Exception ex) 
            {
               Trace.LogException(ex);
               continue;
            }
            break;
         }
      }

      protected override void VoidOpenBills()
      {
         Trace.Trc("NCR: Void open bill");
         SendFrame(SOFT_RESET, "");
         while (!Owner.MsgQuestion("E' stato necessario annullare lo scontrino\nQuesto non é valido per i fini fiscali e va allegato alla chiusura.\n\nHai letto verificato lo scontrino annullato?"));
      }

      private void OpenNonFiscalBill()
      {
         Trace.Trc("NCR: OpenNotFiscalBill");
         skipMultipleWarnings = false;
         // A STATUS frame is sent first so that a hold left over from an earlier frame is cleared
         // before the record is started.
         SendFrame(STATUS, ""); // per resettare holding flag dopo eventuale Hold Frame
         Frame answer;
         do
         {
            SendFrame(START_NON_FISCAL_TRANS, "", out answer);
            // E0h here means a record is still open; it is voided and then the start is retried.
            if (answer.RC == RC_OUT_OF_SEQUENCE) VoidOpenBills();
         } while (answer.RC == RC_OUT_OF_SEQUENCE);
      }

      private void CloseNonFiscalBill()
      {
         Trace.Trc("NCR: CloseNonFiscalBill");
         SendFrame(END_NON_FISCAL_TRANS, "");
         skipMultipleWarnings = false;
      }

      private void PrintNonFiscalText(string line)
      {
         Trace.Trc("NCR: PrintText");
         line = ConvertTotal(line);  // non so perchè, ma a questo funzioni ConvertTotal a quasi tutto non setto i caratteri
         // Non-fiscal lines begin with a space field before the delimiter and the text.
         string s = string.Format(" {0}{1}", FIELD_DELIMITER, line);
         SendFrame(NON_FISCAL_LINE, s);
      }

      protected override void PrintNonFiscalLines(string[] lines, int maxLen)
      {
         try
         {
            OpenNonFiscalBill();
            foreach (string line in lines)
               PrintNonFiscalText(line);
            CloseNonFiscalBill();
         }
         catch(Exception ex)
         {
            Trace.LogException(ex,"Error during the print of not fiscal lines");
         }
      }

		protected override void OpenFiscalBill(System.Xml.XmlNode node, string voidCode, int transNum, int logoIndex)
      {
         // Running totals are reset for each receipt, because CloseFiscalBill works out the change
         // from them.
         subtotal = 0;
         paymentsAmount = 0;
         totalSent = false;
         skipMultipleWarnings = false;
         Frame answer;
         do
         {
            Trace.Trc("NCR: Open fiscal bill");
            SendFrame(START_FISCAL_TRANS, "", out answer);
            if (answer.RC == RC_OUT_OF_SEQUENCE) VoidOpenBills();
         } while (answer.RC == RC_OUT_OF_SEQUENCE);
      }

      protected override void PrintText(string text, FiscalPrinterBase.FontAttributes attributes)
      {
         Trace.Trc("NCR: PrintText Attributes={0}, '{1} '", attributes, text);
         // An empty line is sent as a single space so the printer still gets a text field.
         if (text == "") text = " ";
         // After the subtotal has been sent, comments have to use the totals-comment command
         // instead of the item comment.
         if (totalSent)
            SendFiscalLine(FISCAL_OUTSIDE_COMMENT, text, decimal.MinValue);
         else
            SendFiscalLine(FISCAL_COMMENT, text, decimal.MinValue);
      }

      [Obsolete]
      protected override void PrintArticle(XmlNode node, string description, string quantityDescription, decimal quantity, decimal weight, decimal unitAmount, decimal totalPrice, decimal discountAmount, decimal vatPercent)
      {
         Trace.Trc("NCR: PrintArticle,{0} - {1:N}", description, totalPrice);
         if (quantityDescription != "")
         {
            PrintText(quantityDescription);
         }
         SendFiscalLine(FISCAL_ARTICLE, description, totalPrice);
         subtotal += totalPrice;
      }

      [Obsolete]
      protected override void PrintReturnedArticle(XmlNode node, string description, string quantityDescription, decimal quantity, decimal weight, decimal unitAmount, decimal absoluteTotalPrice, decimal discountAmount, decimal vatPercent)
      {
         Trace.Trc("NCR: PrintReturnedArticle, {0} - {1:N}", description, -absoluteTotalPrice);
         if (quantityDescription != "")
         {
            PrintText(quantityDescription);
         }
         SendFiscalLine(FISCAL_ARTICLE_RETURN, description, -absoluteTotalPrice);
         subtotal -= absoluteTotalPrice;
      }

      protected override void PrintDiscount(XmlNode node,string description, decimal totalPrice)
      {
         Trace.Trc("NCR: PrintDiscount, {0} - {1:N}", description, -totalPrice);
         // A zero discount is printed as a zero-priced item instead of being sent as a discount.
         if (totalPrice == 0)
         {
            PrintArticle(node, description, "", 1, 0, totalPrice, totalPrice, 0,0);
            return;
         }
         // The discount is sent as a negative amount and lowers the subtotal used for change.
         SendFiscalLine(FISCAL_DISCOUNT, description, -totalPrice);
         subtotal -= totalPrice;
      }

      protected override void PrintSupplement(XmlNode node,string description, decimal totalPrice)
      {
         Trace.Trc("NCR: PrintSupplement, {0} - {1:N}", description, totalPrice);
         PrintArticle(node, description, "", 1, 0, totalPrice, totalPrice,0,0);
      }

      protected override void PrintVATCode(string vatCode)
      {
         Trace.Trc("NCR: PrintVAT");
         PrintText("----------------------");
         PrintText("P.IVA / COD. FISCALE");
         PrintText(vatCode);
         PrintText("----------------------");
      }

      /// <summary>
      /// This sorting has the objective of:
      /// - Moving the "fiscal-vat-code" right before the first payment
      /// - Sorting all the payments, with negative (subsidy) being considered bigger than positive amounts but small negative
      /// being smaller than big positive amounts
      /// </summary>
      /// <param name="node"></param>
		protected override void PreprocessFiscalNode(XmlNode node)
		{
         XmlNodeList paymentList = node.SelectNodes("payment");
         // SelectNodes returns an empty list rather than null when nothing matches, so the later
         // Count checks handle the no-payment case.
         if (paymentList == null)
            return;

         // Move "fiscal-vat-code" node before the first payment
         XmlNode vatCodenode = node.SelectSingleNode("fiscal-vat-code");
         if (vatCodenode != null)
         {
            node.RemoveChild(vatCodenode);

            // If there are no payments, just append the vat code at the end of the node
            if (paymentList.Count > 0)
               node.InsertBefore(vatCodenode, paymentList[0]);
            else
               node.AppendChild(vatCodenode);
         }

         // Sort "payment" nodes
         if (paymentList.Count > 1)
         {
            List<XmlNode> payments = new List<XmlNode>();
            // The sorted payments are put back after the node that came before the first payment,
            // so they keep their place among the other children.
            XmlNode startingNode = paymentList[0].PreviousSibling;
            foreach (XmlNode payment in paymentList)
            {
               node.RemoveChild(payment);
               payments.Add(payment);
            }

            if (model == ModelName.NCRRealPosEJBugged)
            {
               // Sorting has be been adapted to fix printer closing number bug and last bill number wrong
               // The issue was that giving out a change value in the method
               // CloseFiscalBill was causing the printer to change the last bill number return value after the return
               // This means that if the printer has to give a change value,
               // cash must be the last payment in the fiscal printing
               // so -> cash-change must be decreasing

               payments.Sort(PaymentSortIncreasingCashChange);
            }
            else
               payments.Sort(PaymentSortLegacy);

            foreach (XmlNode payment in payments)
               startingNode = node.InsertAfter(payment, startingNode);
         }
      }

      /// <summary>
      /// Used by NCR printers that are not NCRRealPosEJBugged
      /// </summary>
      /// <param name="n1"></param>
      /// <param name="n2"></param>
      /// <returns></returns>
      private int PaymentSortLegacy(System.Xml.XmlNode n1, System.Xml.XmlNode n2)
      {
         decimal amount1 = GetDecimalNodeValue(n1, "amount");
         decimal amount2 = GetDecimalNodeValue(n2, "amount");

         // If amount1 is negative: it's "smaller" than the second amount only if the second is positive
         // this means a -50 will be "smaller" than 30, but "bigger" than -80
         if (amount1 < 0)
         {
            if (amount2 >= 0)
               return 1;
            else
               // If both amounts are negative
               return (-1) * amount1.CompareTo(amount2);
         }
         else
         {
            // amount1 is positive
            if (amount2 >= 0)
               return amount1.CompareTo(amount2);
            else
            // amount2 is negative so amount1 is bigger for sure
            return -1;
         }
      }

      private int PaymentSortIncreasingCashChange(System.Xml.XmlNode n1, System.Xml.XmlNode n2)
      {
         return PaymentSort(n1, n2, "cash-change", true);
      }

      private int PaymentSort(System.Xml.XmlNode n1, System.Xml.XmlNode n2, string fieldName, bool increasing)
      {
         decimal value1 = 0, value2 = 0;
         try
         {
            value1 = GetDecimalNodeValue(n1, fieldName);
            value2 = GetDecimalNodeValue(n2, fieldName);
         }
         catch(Exception ex)
         {
            // If either value cannot be read, both compare as 0 and those nodes keep no particular
            // order.
            Trace.LogException(ex, "Xml nodes won't be sorted!");
         }

         int comparison = value1.CompareTo(value2);
         if (!increasing)
            comparison *= -1;

         return comparison;
      }

      protected override void PrintFiscalBarcode(NameValueCollection attributes, string barcode)
      {
         // Not supported by NCR
      }

		protected override void PrintPayment(XmlNode node,string type, string description, decimal amount)
      {
         Trace.Trc("NCR: PrintPayment");
         // The subtotal is sent once, before the first payment, using the running total of items,
         // returns and discounts.
         if (!totalSent)
         {
            SendFiscalLine(FISCAL_TOTAL, "", subtotal);
            totalSent = true;
         }
         // If NOT a change, skip it
         if (amount < 0)
            return;

         byte command;
         // Only these four types count as non-cash; any other type, including unknown ones, is
         // printed as a cash payment.
         if (type == "voucher" || type == "debitor" || type == "subsidy" || type == "customercard")
            command = FISCAL_NON_CASH_PAYMENT;
         else
            command = FISCAL_CASH_PAYMENT;
         SendFiscalLine(command, description, amount);
         paymentsAmount += amount;
      }

      // Sometimes the printer could not give us the bill number. If this happens,
      // retry some times
      protected int GetLastBillNumber()
      {
         Trace.Trc("NCR: GetLastBillNumber");
         int retryCounter = 0;
         do
         {
            try
            {
               int ticket = RequestFiscalCounter(REQ_LAST_TICKETNUM);
               
               // RealPOS framework uses a different closing logic for fiscal printers - affects only "NCR-REALPOSEJBUGGED" -> For this model the bug is present
               // -> Ticket number will never be negative, even if there's a change (cash-change up to 80)
               if (model == ModelName.NCRRealPosEJBugged)
                  ticket = Math.Abs(ticket);
               return ticket;
            }
            catch
            {
               retryCounter++;
            }
         } while (retryCounter < 20);

         Trace.Trc("***** NCR: cannot get fiscal bill number. Returning 0");
         // If printer is saturated, still return 0
         return 0;
      }

      protected override int CloseFiscalBill()
      {
         Trace.Trc("NCR: CloseFiscalBill");
         // A receipt with no payments still gets a subtotal and a zero cash payment, so the
         // printer can close it.
         if (!totalSent)
            PrintPayment(null,"cash", "Contanti", 0);
         // Change is payments minus subtotal; for example, paying 20.00 on 17.50 sends 2.50.
         decimal change = paymentsAmount - subtotal;
         SendFiscalLine(FISCAL_CHANGE, "", change);
         // The bill number is read only after the record is closed, so it refers to the receipt
         // just printed.
         SendFrame(END_FISCAL_TRANS, "");
         int result = GetLastBillNumber();
         skipMultipleWarnings = false;
         return result;
      }

      protected override void SetDateTime()
      {
         // Verifica di inizializzazione data/ora
         Trace.Trc("NCR: SetDateTime");
         Frame answer;
         SendFrame(PrinterFiscalNCR.STATUS, "", out answer);
         // The STATUS reply is parsed as yyMMddHHmm; any other text throws a FormatException.
         DateTime pDate = DateTime.ParseExact(answer.Data, "yyMMddHHmm", DateTimeFormatInfo.InvariantInfo);
         DateTime cDate = DateTime.Now;
         // The clock is set only when it is more than two minutes off, and a difference over one
         // day needs the operator's approval first.
         if (Math.Abs((pDate - cDate).TotalMinutes) > 2)
         {
            if (Math.Abs((pDate - cDate).TotalDays) > 1)
            {
               if (!Owner.MsgQuestion(string.Format("La data della stampante é {0:dd.MM.yyyy HH:mm}\nLa data della cassa é {1:dd.MM.yyyy HH:mm}\nLa differenza é superiore ad un giorno: vuoi continuare?", pDate, cDate)))
                  return;
            }
            SendFrame(SET_DATE, cDate.ToString("yyMMdd"));
            SendFrame(SET_TIME, cDate.ToString("HHmm"));
         }
      }

      public override SharedInterfaces.FiscalPrinterClosingData EndOfDayClosing()
      {
         Trace.Trc("NCR: EndOfDayClosig");
         skipMultipleWarnings = false;
         SharedInterfaces.FiscalPrinterClosingData result = new SharedInterfaces.FiscalPrinterClosingData();
         result.SerialNumber = this.SerialNumber;
         // The closing about to be done is the last recorded number plus one.
         result.ClosingNum = RequestFiscalCounter(REQ_LAST_CLOSING_NUM) + 1;
         // All totals are read before CLOSE is sent, because the closing resets the daily totals.
         result.FiscalBillsPrinted = GetLastBillNumber();
         result.TurnoverAmount = RequestFiscalAmount(REQ_TOT_DAILY);
         result.RefundsAmount = RequestFiscalAmount(REQ_TOT_REFUNDS);
         result.DiscountsAmount = RequestFiscalAmount(REQ_TOT_DISCOUNTS);
         result.CollectedAmount = RequestFiscalAmount(REQ_TOT_PAID_CASH);
         result.NonCollectedAmount = RequestFiscalAmount(REQ_TOT_PAID_NON_CASH);
         string chiusura = string.Format("Negozio: {0} - Cassa: {1}", Owner.ShopData.Code, Owner.TillData.Code);
         SendFrame(CLOSE,chiusura);
         // Wat until the printer has closed the document
         System.Threading.Thread.Sleep(2000);
         SetDateTime();  //setta la data della cassa per quando si accende da Stand-By
         SetBillHeader(); // set prima riga dello scontrino
         return result;
      }

      public override void PrintEJByDate(DateTime dateFrom, DateTime dateTo)
      {
         if (model == ModelName.NCR2214)
         {
            Owner.MsgError("Funzione non supportata dalla stampante");
            return;
         }
         Trace.Trc("NCR: Print EJ by date, {0} - {1}", dateFrom, dateTo);
         // The leading 02h character selects printing by date range, with both dates in yyMMdd
         // format.
         string parameters = string.Format("\x02{0}{1:yyMMdd}{0}{2:yyMMdd}", FIELD_DELIMITER, dateFrom, dateTo);
         SendFrame(EJ_PRINT, parameters);
      }

      public override void PrintEJByClosureNumber(int numFrom, int numTo)
      {
         Owner.MsgError("Funzione non supportata dalla stampante");
         // NCR non supporta questo comando
      }

      public override void PrintFiscalReportByDate(DateTime dateFrom, DateTime dateTo)
      {
         Trace.Trc("NCR: Print fiscal report by date, {0} - {1}", dateFrom, dateTo);
         string parameters = string.Format(" {0}{1:yyMMdd}{0}{2:yyMMdd}", FIELD_DELIMITER, dateFrom, dateTo);
         SendFrame(FISCAL_DUMP, parameters);
      }

      public override void PrintFiscalReportByClosureNum(int numFrom, int numTo)
      {
         Trace.Trc("NCR: Print fiscal report from closing number {0} to {1}", numFrom, numTo);
         // The "!" selector asks for a report by closing number, with each number padded to four
         // digits.
         string parameters = string.Format("!{0}{1:0000}{0}{2:0000}", FIELD_DELIMITER, numFrom, numTo);
         SendFrame(FISCAL_DUMP, parameters);
      }

      protected override void SetBillHeader()
      {
		  Trace.Trc("NCR: Set new bill header");
         if (string.IsNullOrEmpty(Owner.TillData.BillHeader))
            return;

         string printerHeader = "";
         // The last header sent is cached in a file so the printer is reprogrammed only when the
         // header text has changed.
         if (File.Exists(printerHeaderFile)) // File previous file headers (NCR unknown behaviour if overwritten?)
         {
            using (StreamReader sr = new StreamReader(printerHeaderFile, System.Text.Encoding.GetEncoding(1252)))
            {
               printerHeader = sr.ReadToEnd();
            }
         }

         if (printerHeader != Owner.TillData.BillHeader)
         {
            //Cuts each header row after 36 since we can't print any more
            string[] billHeaderLines = Owner.TillData.BillHeader.Replace("\r", string.Empty).Split('\n');
            for(int i = 0; i < billHeaderLines.Length; i++)
            {
               if (billHeaderLines[i].Length > 36)
                  billHeaderLines[i] = billHeaderLines[i].Substring(0, 36);

               if (model == ModelName.NCR2214)
                  billHeaderLines[i] = ConvertTotal(billHeaderLines[i]);
            }

            // Only the first five header lines are sent; they are numbered from 0.
            for (int i=0;i < billHeaderLines.Length && i < 5;i++)
            {
					string headerCommand = string.Format("{0}{1}{2}", i, FIELD_DELIMITER, billHeaderLines[i]);
					SendFrame(HEAD_DEF, headerCommand);
            }

            // Insert to file the printed header
            if(!Directory.Exists("DeviceData"))
               Directory.CreateDirectory("DeviceData");
            // The file is written only after every line has been sent, so a failed send leaves the
            // old cache and the next call tries again.
            using(StreamWriter sw = new StreamWriter(printerHeaderFile, false, System.Text.Encoding.GetEncoding(1252)))
            {
               sw.Write(Owner.TillData.BillHeader);
            }
			}
		}

      public int NumDrawers
      {
         get { return this.numDrawers; }
      }

		#region IDrawer Members

		public bool IsOpen()
		{
			// The drawer state cannot be read, so it is always reported as closed.
			return false;
		}

		void QUAVORIX.FrontEnd.Devices.Interfaces.IDrawer.Open(int drawerNum)
      {
         // ESC p is passed through to the printer to pulse the drawer; drawerNum is ignored.
         SendFrame(EPSON_PASSTROUGHT, "\x1bp");
		}
		void QUAVORIX.FrontEnd.Devices.Interfaces.IDrawer.Close()
		{
		}

		#endregion

		#region IDisplay Members

		public void Display(string line1, string line2)
      {
      }
      #endregion

      class Frame
      {
			public int Function;
			public int SeqNum;
         public ushort FatalError;
         public ushort Error;
         public byte RC;
         public string Data;
      }
   }
}
