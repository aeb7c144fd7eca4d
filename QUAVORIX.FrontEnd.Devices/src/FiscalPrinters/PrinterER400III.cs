/*
 * Drives a fiscal printer over a serial port with a framed protocol. SendFrame wraps each command
 * string in a frame with a length byte, a sequence byte copied from the last received frame, STX,
 * a checksum and ETX. SendCommand sends the frame and reacts to the printer's single-byte replies
 * until an ACK or a reply frame ends the command, and GetFrame reads and checks reply frames.
 * GetStatus polls a status record that VoidOpenBills, PrintPayment and CloseFiscalBill use to
 * learn whether a bill is open. The base-class overrides turn bill lines, discounts, payments and
 * closings into command strings, and isLastArticle picks between the two discount forms.
 */
using System;
using System.Xml;
using System.Globalization;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.Utilities.Win;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Utilities;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.Devices.Interfaces;

namespace QUAVORIX.FrontEnd.Devices.FiscalPrinters
{
  public class PrinterER400III : FiscalPrinterBase, IDrawer
  {
    /// <summary>
    /// Parses a colon-separated status reply: field 0 is kept as text, field 1 is an amount in
    /// hundredths and fields 2 to 6 are integers. If any parse fails, the exception is logged and
    /// the constructor returns. Fields already parsed keep their values and the rest stay at zero.
    /// </summary>
    private class Status
    {
      public string RecordType;
      public decimal BillSubtotal = 0m;
      public int NumItems = 0;
      public int BillNumber = 0;
      public int Pkey = 0;
      public int ErrorCode = 0;
      public int OpenStatus = 0;

      public Status(string frame)
      {
        try
        {
          string[] fields = frame.Split(':');
          this.RecordType = fields[0];
          // The amount arrives in hundredths, so a field of 1995 gives a subtotal of 19.95.
          this.BillSubtotal = decimal.Parse(fields[1]) / 100;
          this.NumItems = int.Parse(fields[2]);
          this.BillNumber = int.Parse(fields[3]);
          this.Pkey = int.Parse(fields[4]);
          this.ErrorCode = int.Parse(fields[5]);
          this.OpenStatus = int.Parse(fields[6]);
        }
        catch (Exception exception)
        {
          Trace.LogException(exception, "Risposta stato errata:" + frame, false);
        }
      }
    }

    /// <summary>
    /// GetHello fills these fields from the reply to a DLE byte. SendCommand's CAN branch turns
    /// bits of Stato1 and Stato2 into error text.
    /// </summary>
    private class Hello
    {
      public int Stato0 = 0;
      public int Stato1 = 0;
      public int Stato2 = 0;
      public int Stato3 = 0;
      public string DataOra;
      public string TipoCassa;
      public string ReleaseSW;
      public string Matricola;

    }
    private SerialPort port = null;
    private int numDrawers;

    /// <summary>
    /// Sequence byte written into byte 2 of every outgoing frame. It starts at 32 and is replaced
    /// by the sequence byte of each valid received frame. It is set back to 32 whenever the printer
    /// gives no answer.
    /// </summary>
    private byte frameNum = 32;

    /// <summary>
    /// True right after an article line with a nonzero price, or after a returned article. Every
    /// other print step clears it, and PrintDiscount reads it to choose between the "3M" and "4M"
    /// command forms.
    /// </summary>
    private bool isLastArticle;


    public PrinterER400III(DevManager owner, IniValue param) : base(owner)
    {
      Name = "ER400III";
      port = new SerialPort(param.ValueOf("Port", null), "Stampante " + Name, SerialPort.Handshaking.None);
      // A missing "Drawers" setting gives 0, and then no drawer is registered. A value that is not
      // a number makes int.Parse throw here.
      numDrawers = int.Parse(param.ValueOf("Drawers", "0"));

      if (numDrawers > 0)
      {
        Trace.Log("Added drawer on printer");
        Owner.AddDrawer(this);
      }

      // The 21-character width matches the truncation in PrintNonFiscalText and the wrapping in
      // PrintNonFiscalLines.
      CharsPerLine = 21;
      maxTextLength = 21;
      Enabled = true;
      isLastArticle = false;
      // InitPrinter retries until the printer answers, so the constructor does not return before
      // then.
      InitPrinter();
    }

    #region Test seriale
    /// <summary>
    /// Clears any open bill, then sends a fixed list of commands one by one. Any exception is
    /// logged.
    /// </summary>
    private void Test()
    {
      try
      {
        string[] ss = {
        "%S!",
        "%S19,95@$BORSA CAM.ARRICCIATA$1R",
        "%S19000000000,95@$BORSA CAM.ARRICCIATA$1R",
        "%S2,00@3M",
        "%S1,80@4M",
        "%S1,62@4M",
        "%S1,45@4z",
							"%S1C",
																																																									};
        string answ;
        VoidOpenBills();
        foreach (string s in ss)
          SendCommand(s, out answ);
      }
      catch (Exception exception) { Trace.LogException(exception, true); }
    }
    #endregion

    /// <summary>
    /// Closes the serial port when the object is finalized.
    /// </summary>
    ~PrinterER400III()
    {
      if (port != null)
        port.Close();
      port = null;
    }

    #region Funzioni di comunicazione con il RT
    /// <summary>
    /// Reads one reply frame after the caller has already read its EOT byte. The first byte read is
    /// the frame length plus 40, and that length counts the EOT and length bytes, which are rebuilt
    /// into data[0] and data[1]. The payload is bytes 4 up to len-4. Example: b = 50 gives len =
    /// 10, so 8 more bytes are read, the payload is bytes 4 to 6, STX is at 7 and ETX is at 9.
    /// Returns false on a timeout or a bad frame, and answ is then empty.
    /// </summary>
    private bool GetFrame(out string answ, int timeout)
    {
      answ = "";

      byte b;
      if (!port.Read(out b, timeout))
      {
        return false;
      }
      // 47 gives len 7, the shortest layout that still holds EOT, length, sequence, byte 3, STX,
      // checksum and ETX.
      if (b < 47)
      {
        Trace.Trc("ER400: Invalid frame lenght {0} received", b - 40);
        return false;
      }
      int len = b - 40;
      byte[] data = new byte[len];
      data[0] = (byte)'\x04';
      data[1] = b;
      for (int i = 2; i < len; i++)
      {
        if (!port.Read(out data[i], timeout))
        {
          return false;
        }
      }
      if (data[len - 3] != 2)
      {
        Trace.Trc("ER400: Invalid frame received: STX not present");
        return false;
      }
      if (data[len - 1] != 3)
      {
        Trace.Trc("ER400: Invalid frame received: ETX not present");
        return false;
      }
      // The next frame sent reuses this sequence byte.
      frameNum = data[2];

      for (int i = 4; i < len - 3; i++) answ += (char)data[i];
      Trace.Trc("ER400->{0}", answ);

      // Each valid frame is answered with ACK (6), except replies that begin with "A01:".
      if (!answ.StartsWith("A01:"))
      {
        port.Send(6);
        Trace.Trc("ER400<-ACK");
      }

      return true;
    }

    /// <summary>
    /// Sends "%S%" until a non-empty reply arrives. SendCommand does not end a "%S%" command on an
    /// ACK, so only a reply frame ends it. A reply that equals the command text is taken to mean
    /// the printer is switched off: the user is asked to turn it on and the poll repeats.
    /// </summary>
    private Status GetStatus()
    {
      string answ;
      do
      {
        SendCommand("%S%", out answ);
        if (answ == "%S%")
        {
          Owner.MsgError("Accendere la stampante fiscale!");
          answ = "";
        }
      } while (answ == "");
      return new Status(answ);
    }

    /// <summary>
    /// Sends DLE (16) and waits 1000 ms for EOT, then up to 3000 ms for the frame. Fields 1 to 6
    /// must be present, because a shorter reply throws on indexing or int.Parse. Fields 7 and 8 are
    /// optional. Returns null if no EOT or no valid frame arrives, and after a parsed reply it
    /// sends "0;".
    /// </summary>
    private Hello GetHello()
    {
      Hello hello = null;

      port.Send(16);
      Trace.Trc("ER400<-DLE");

      byte b;
      if (port.Read(out b, 1000))
      {
        if (b == 4)
        {
          Trace.Trc("ER400->EOT");
          string answ = "";
          if (GetFrame(out answ, 3000))
          {
            string[] fields = answ.Split(':');
            hello = new Hello();
            hello.Stato0 = int.Parse(fields[1]);
            hello.Stato1 = int.Parse(fields[2]);
            hello.Stato2 = int.Parse(fields[3]);
            hello.Stato3 = int.Parse(fields[4]);
            hello.DataOra = fields[5];
            hello.TipoCassa = fields[6];
            // A reply with fewer than 8 fields is only traced, and ReleaseSW and Matricola stay
            // null.
            if (fields.Length < 8)
            {
              Core.Debug.Trace.Trc("ERR -> Formato risposta non corretto !!!");
            }
            if (fields.Length > 7 && fields[7] != null)
              hello.ReleaseSW = fields[7];
            if (fields.Length > 8 && fields[8] != null)
              hello.Matricola = fields[8];
            SendCommand("0;");
          }
        }
        else
        {
          Trace.Trc("ER400->{0} received", b);
        }
      }
      return hello;
    }

    /// <summary>
    /// Formats with two decimals and no grouping, turns '.' into ',' and drops apostrophes, then
    /// appends '@'. Example: 1234.5 becomes "1234,50@".
    /// </summary>
    private string AmountStr(decimal amount)
    {
      return string.Format(CultureInfo.InvariantCulture, "{0:F2}@", amount).Replace(".", ",").Replace("'", "");
    }

    /// <summary>
    /// Replaces '$', ':' and ';' so the text holds none of them. It then wraps the converted text
    /// in the '$' delimiters that the commands use.
    /// </summary>
    private string DescriptionStr(string str)
    {
      str = str.Replace("$", "S");
      str = str.Replace(":", "!");
      str = str.Replace(";", "!");

      return "$" + ConvertTotal(ConvertString(str, true)) + "$";
    }

    /// <summary>
    /// Frame layout: EOT, length+40, sequence, '!', command bytes, STX, checksum, ETX, which is 7
    /// bytes more than the command. Example: "%S%" gives a 10-byte frame whose length byte is 50,
    /// the same encoding GetFrame decodes. Buffers are cleared first so old bytes are not read as
    /// the reply.
    /// </summary>
    private void SendFrame(string command)
    {
      port.ClearBuffers();
      byte[] frame = new byte[command.Length + 7];

      frame[0] = (byte)'\x04';
      frame[1] = (byte)(frame.Length + 40);
      frame[2] = frameNum;
      frame[3] = (byte)'!';
      for (int i = 0; i < command.Length; i++) frame[4 + i] = (byte)command[i];
      frame[command.Length + 4] = (byte)'\x02';
      byte s = 0;
      // XOR of every byte from EOT through STX. The checksum keeps the low 7 bits and adds 0x28,
      // so it always falls in 0x28 to 0xA7.
      for (int i = 0; i < command.Length + 5; i++) s = (byte)(s ^ frame[i]);
      frame[command.Length + 5] = (byte)((s & 0x7f) + 0x28);
      frame[command.Length + 6] = (byte)'\x03';

      Trace.Trc("ER400<-'{0}'", command);
      port.Send(frame);
    }

    /// <summary>
    /// The outer loop resends the frame until commandSent is set. The inner loop waits again
    /// without resending only after a SYN. EOT followed by a valid frame, or an ACK for any command
    /// but "%S%", ends the call. A NAK, a bad frame or no answer causes a resend. A BEL checks the
    /// status and throws FiscalException if a bill is still open. Each CAN builds a diagnosis and
    /// resends, and the third CAN in one call shows the message and throws
    /// UnrecoverableFiscalException.
    /// </summary>
    private void SendCommand(string command, out string answ, int timeout)
    {
      bool commandSent = false;
      answ = "";
      int connectionRetry = 0;


      do
      {

        SendFrame(command);
        /* Controllo risposta */
        byte b = 0;
        do
        {
          // Only these six reply bytes end the wait early. Any other byte, or the timeout, takes
          // the no-answer branch.
          if (port.WaitFor(out b, timeout, 0x04, 0x06, 0x16, 0x07, 0x15, 0x18))
          {
            /* Analisi del carattere */

            switch (b)
            {
              case 5:
                continue;
              case 0x17:
                continue;
              case 4:   /* EOT */
                // A bad frame leaves b at 4, so the inner loop ends and the outer loop resends the
                // command.
                if (!GetFrame(out answ, timeout))
                  continue;
                commandSent = true;
                break;

              case 6:   /* ACK */
                Trace.Trc("ER400->ACK");
                answ = "";
                if (command != "%S%")
                  commandSent = true;
                break;

              case 0x16:   /* SYN */
                Trace.Trc("ER400->SYN");
                // After SYN the inner loop waits again without resending, and later waits in this
                // call use 2000 ms.
                timeout = 2000;
                break;

              case 7:   /* BEL */
                Trace.Trc("ER400->BEL");
                Owner.MsgInfo("Controllare la carta");
                port.ClearBuffers();
                // GetStatus goes back through SendCommand, so this call waits until the printer
                // answers the status poll.
                Status status = GetStatus();
                if (status.OpenStatus != 0)
                  throw new FiscalException();
                commandSent = true;
                break;

              case 0x15:   /* NAK */
                Trace.Trc("ER400->NAK");
                break;

              case 0x18:   /* CAN */
                Trace.Trc("ER400->CAN");
                // GetHello returns null when the device gives no frame; an empty Hello then
                // stands in, with no status bits set.
                Hello stato = GetHello();
                if (stato == null)
                  stato = new Hello();
                string s = "ER400: errore di protocollo\n";

                // Each bit tested adds one line to the message. For example, Stato1 = 6 adds the
                // lines for bits 2 and 4.
                if ((stato.Stato1 & 2) > 0)
                  s += "Errore sequenza sul numero di record\n";
                if ((stato.Stato1 & 4) > 0)
                  s += "Errore sintassi record ricevuto\n";
                if ((stato.Stato1 & 16) > 0)
                  s += "Comando ricevuto non compatibile con lo stato macchina corrente\n";
                if ((stato.Stato1 & 32) > 0)
                  s += "Comando ricevuto non previsto\n";
                if ((stato.Stato1 & 64) > 0)
                  s += "Errore operativo\n";
                if ((stato.Stato2 & 1) > 0)
                  s += "Errore hardware\n";
                if ((stato.Stato2 & 4) > 0)
                  s += "Errore memoria fiscale\n";
                if ((stato.Stato2 & 8) > 0)
                  s += "Ripresa stato operativo interrotto dopo caduta di tensione\n";
                if ((stato.Stato2 & 16) > 0)
                  s += "Memoria fiscale esaurita\n";
                if ((stato.Stato2 & 32) > 0)
                  s += "Memoria fiscale a -30 chiusure\n";

                // The error code from a fresh status poll is appended when it is nonzero.
                status = GetStatus();
                if (status.ErrorCode != 0)
                  s += string.Format("Errore #{0}", status.ErrorCode);

                SendCommand("%S#", out answ);
                SendCommand("%S#", out answ);

                // connectionRetry counts CAN replies within this call only. The text built in s is
                // shown only on the third CAN, and the first two just lead to a resend.
                if (++connectionRetry == 3)
                {
                  Owner.MsgError(s);
                  throw new UnrecoverableFiscalException();
                }
                break;
            }
          }
          else
          {
            Trace.Trc("ER400->No answer (EOT,ACK,SYN,BEL,NAK,CAN)");
            Owner.MsgError("Il registratore fiscale non risponde\nVerificare che sia nello stato 'Remoto' (111+chiave)");
            // Resetting the sequence byte makes the resent frame start over from 32.
            frameNum = 32;
          }
        } while (b == 0x16);
      } while (!commandSent);
    }

    private void SendCommand(string command, out string answ)
    {
      SendCommand(command, out answ, 3000);
    }
    private void SendCommand(string command)
    {
      string answ;
      SendCommand(command, out answ, 3000);
    }

    #endregion

    /// <summary>
    /// Repeats the status poll and the hello exchange until both run without an exception. Any
    /// exception is swallowed. A null hello still counts as success.
    /// </summary>
    private void InitPrinter()
    {
      bool ok = false;
      while (!ok)
      {

        try
        {
          Status status = GetStatus();

          Hello hello = GetHello();
          isLastArticle = false;
          ok = true;
        }
        catch
        {
        }
      }
    }
    /// <summary>
    /// If a bill is open, it is voided or ended based on OpenStatus. Status 1 sends "%SK" and
    /// writes the voided bill number to the journal. Status 2 sends "%S(", the same command that
    /// opens and closes a non-fiscal bill.
    /// </summary>
    protected override void VoidOpenBills()
    {
      bool retry = true;
      do
      {
        try
        {
          Status status = GetStatus();
          switch (status.OpenStatus)
          {
            case 0:
              break;
            case 1: //fattura fiscale aperta
              SendCommand("%SK");
              Trace.Trc("ER400: Voided fiscal bill: {0}", status.BillNumber);
              Owner.Journal("*****************************", true);
              Owner.Journal("Scontrino fiscale annullato", false);
              Owner.Journal(string.Format("Scontrino n.{0}", status.BillNumber), false);
              Owner.Journal("*****************************", true);
              break;
            case 2:
              SendCommand("%S(");
              break;
          }
          // retry is cleared only when a whole pass finishes, so any exception repeats the loop,
          // not only FiscalException.
          retry = false;
        }
        catch (Exception e)
        {
          if (e is FiscalException)
            retry = true;
        }
      } while (retry == true);
      isLastArticle = false;
    }

    private void OpenNonFiscalBill()
    {
      Trace.Trc("ER400: OpenNotFiscalBill");
      // Any open bill is cleared first so the non-fiscal bill starts from a clean state.
      VoidOpenBills();
      SendCommand("%S(");
    }

    private void CloseNonFiscalBill()
    {
      Trace.Trc("ER400: CloseNonFiscalBill");
      SendCommand("%S(");
    }

    private void PrintNonFiscalText(string line)
    {

            line = ConvertString(line, true);
      // Text longer than 21 characters is cut after conversion, and the line is sent inside '$'
      // delimiters with the "d" suffix.
      if (line.Length > 21) line = line.Substring(0, 21);
      SendCommand(string.Format("%S{0}d", DescriptionStr(line)));
    }

    protected override void PrintNonFiscalLines(string[] lines, int maxLen)
    {
      try
      {
        OpenNonFiscalBill();
        foreach (string s in lines)
        {
          // Each input line is wrapped to 21 characters and every wrapped piece is sent as its own
          // line. Any exception stops the output and is only logged.
          foreach (string s1 in QUAVORIX.Utilities.Util.WrapText(s, 21).Split('\n'))
            PrintNonFiscalText(s1);
        }
        CloseNonFiscalBill();
      }
      catch (Exception exception)
      {
        Trace.LogException(exception, "Error during the print of not fiscal lines", false);
      }
    }

    /// <summary>
    /// Moves the fiscal-vat-code child so it sits just before the first payment child, or at the
    /// end if there are no payments. Nodes without that child are left unchanged.
    /// </summary>
    protected override void PreprocessFiscalNode(XmlNode node)
    {
      XmlNode vatCodeNode = node.SelectSingleNode("fiscal-vat-code");
      if (vatCodeNode != null)
      {
        node.RemoveChild(vatCodeNode);
        XmlNodeList l = node.SelectNodes("payment");
        if (l.Count > 0)
          node.InsertBefore(vatCodeNode, l[0]);
        else
          node.AppendChild(vatCodeNode);
      }
    }

    protected override void OpenFiscalBill(XmlNode node, string voidCode, int transNum, int logoIndex)
    {
      // Any bill the printer still has open is voided or ended before "%S!" starts the new fiscal
      // bill.
      VoidOpenBills();
      SendCommand("%S!");
    }

    protected override void PrintText(string text, FontAttributes attributes)
    {
      Trace.Trc("ER400: PrintText");
      SendCommand(string.Format("%S{0}a", DescriptionStr(text)));
      isLastArticle = false;
    }

    [Obsolete]
    protected override void PrintArticle(XmlNode node, string description, string quantityDescription, decimal quantity, decimal weight, decimal unitAmount, decimal totalPrice, decimal discountAmount, decimal vatPercent)
    {
      Trace.Trc("ER400: PrintArticle");
      // Only the total price and description are sent: "%S" + AmountStr + DescriptionStr + "1R".
      // For example, 19.95 becomes "%S19,95@" followed by the delimited description and "1R".
      string s = string.Format(
        "%S{0}{1}1R",
        AmountStr(totalPrice),
        DescriptionStr(description)
      );
      SendCommand(s);
      isLastArticle = (totalPrice != 0);
    }

    [Obsolete]
    protected override void PrintReturnedArticle(XmlNode node, string description, string quantityDescription, decimal quantity, decimal weight, decimal unitAmount, decimal absoluteTotalPrice, decimal discountAmount, decimal vatPercent)
    {
      Trace.Trc("ER400: PrintReturnedArticle");
      string s = string.Format(
        "%SB{0}{1}1R",
        AmountStr(absoluteTotalPrice),
        DescriptionStr(description)
      );
      // The quantity text is printed before the item. That clears isLastArticle, which is then set
      // again after the item is sent.
      if (quantityDescription != "")
        PrintText(quantityDescription);
      SendCommand(s);
      isLastArticle = true;
    }

    protected override void PrintDiscount(XmlNode node, string description, decimal totalPrice)
    {
      Trace.Trc("ER400: PrintDiscount");
      string s;
      // "3M" is used right after an article line and "4M" otherwise. The amount is sent with the
      // sign it is given.
      if (isLastArticle)
        s = string.Format(
          "%S{0}3M",
          AmountStr(totalPrice)
        );
      else
        s = string.Format(
          "%S{0}4M",
          AmountStr(totalPrice)
        );
      SendCommand(s);
      isLastArticle = false;
    }

    protected override void PrintSupplement(XmlNode node, string description, decimal totalPrice)
    {
      Trace.Trc("ER400: PrintSupplement");
      // A supplement is sent as an article priced at totalPrice, so a nonzero supplement also sets
      // isLastArticle.
      PrintArticle(
        node,
        description,
        "",
        1,
        0,
        totalPrice,
        totalPrice,
        0,
        0
      );
    }

    protected override void PrintPayment(XmlNode node, string type, string description, decimal amount)
    {
      // Negative amounts are skipped, and so is any payment when the status poll shows no open
      // bill.
      if (amount < 0)
        return;
      Status status = GetStatus();
      if (status.OpenStatus == 0)
        return;
      // Cash and currency use "1C", cheque uses "2C", credit card "4C" and voucher "5C". Debitor,
      // subsidy and any unknown type use "3C" with the description before the amount.
      switch (type)
      {
        case "cash": SendCommand(string.Format("%S{0}1C", AmountStr(amount))); break;
        case "currency": SendCommand(string.Format("%S{0}1C", AmountStr(amount))); break;
        case "customercard":
          SendCommand(string.Format("%S{0}3C", DescriptionStr(description), AmountStr(amount)));
          break;
        case "creditcard":
          SendCommand(string.Format("%S{0}{1}4C", DescriptionStr(description), AmountStr(amount)));
          break;
        case "voucher":
          SendCommand(string.Format("%S{0}{1}5C", DescriptionStr(description), AmountStr(amount)));
          break;
        case "cheque": SendCommand(string.Format("%S{0}2C", AmountStr(amount))); break;
        case "debitor":
          SendCommand(string.Format("%S{0}{1}3C", DescriptionStr(description), AmountStr(amount)));
          break;
        case "subsidy":
          SendCommand(string.Format("%S{0}{1}3C", DescriptionStr(description), AmountStr(amount)));
          break;
        default:
          SendCommand(string.Format("%S{0}{1}3C", DescriptionStr(description), AmountStr(amount)));
          break;
      }
      isLastArticle = false;
    }

    protected override void PrintVATCode(string vatCode)
    {
      Trace.Trc("ER400: PrintVATCode - {0}", vatCode);
      // The VAT code goes between '$' delimiters as given, without the replacements and conversion
      // in DescriptionStr.
      SendCommand(string.Format("%S${0}$I", vatCode));
      isLastArticle = false;
    }

    protected override int CloseFiscalBill()
    {
      Trace.Trc("ER400: CloseFiscalBill");
      // The returned bill number comes from this poll, taken before "%S1C" is sent. "%S1C" is sent
      // only when OpenStatus is 1, and otherwise the bill is left as it is.
      Status status = GetStatus();
      if (status.OpenStatus == 1)
        SendCommand("%S1C"); //close fiscal bill
      Trace.Trc("ER400: Bill number {0}", status.BillNumber);
      isLastArticle = false;
      return status.BillNumber;
    }

    public override FiscalPrinterClosingData EndOfDayClosing()
    {
      Trace.Trc("ER400: EndOfDayClosig");
      // The whole closing goes as a single command string, and no closing data is returned.
      SendCommand("*2;+3;#Z;+1;*3"); //perform daily closing
      isLastArticle = false;
      return null;
    }

    public override void PrintEJByDate(DateTime dateFrom, DateTime dateTo)
    {

    }

    public override void PrintEJByClosureNumber(int numFrom, int numTo)
    {

    }

    public override void PrintFiscalReportByDate(DateTime dateFrom, DateTime dateTo)
    {

    }

    public override void PrintFiscalReportByClosureNum(int numFrom, int numTo)
    {

    }

    protected override void SetDateTime()
    {
      /* IMPOSSIBILE IN MODALITA' REMOTO */
    }

    protected override void SetBillHeader()
    {
      /* IMPOSSIBILE IN MODALITA' REMOTO */ 
    }

    public int NumDrawers
    {
      get
      {
        return numDrawers;
      }
    }

    public bool IsOpen()
    {
      return false;
    }

    public void Open(int drawerNum)
    {
      // The same command is sent whatever drawerNum is given.
      SendCommand("%S&");
    }

    void IDrawer.Close()
    {

    }

  }
}
