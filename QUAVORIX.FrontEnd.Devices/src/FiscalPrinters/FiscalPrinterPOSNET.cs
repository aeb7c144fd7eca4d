using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Xml;

using QUAVORIX.Utilities;
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Utilities.Win;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.Devices;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.FrontEnd.Devices.FiscalPrinters;

// POSNET COMMAND REFERENCE 

// Commmand:		Description:
// LBSENDCK			Sending a current date and time to the printer
// LBDSP			Displays a message 
// LBSETHDR			Sending the receipt header set
// LBSETCK			Sending a current date and time to the printer
// LBGETHDR			Requesting a receipt header set
// LBFEED			Feeding out a blank paper section
// LBSERM			nabling/disabling error handling
// LBTRSHDR			Transaction head
// LBTRSLN			Sending an receipt body line
// LBTREXIT			SCash in and ending receipt 
// LBTREXITCAN		Cancelling an receipt/transaction
// LBTRXEND			Ending Transaction
// LBRABAT			upload on discount amount
// LBTRFORMPLAT		Entering a payment form
// LBTRXEND1		Sending an long receipt footer
// LBDAYREP			Output of a daily report
// LBCSHSTS			Y Output of a cashier's report
// LBFSKREP			Output of a fiscal memory report
// LBSNDMD			Changing the operating mode
// LBTOTD			Requestion the daily totalizers as of the latest report
// LBDOCNO			Requesting a fiscal receipt number
// LBFSTRQ			Requesting fiscalization details
// LBERNRQ			Requesting an error number
// LBIDRQ			Requesting printer identification number
// LBCASREP			Requesting Y report
// LBAdditionalLineFooter	Sending an additional receipt footer line
// LBInformationLine	Sending informative receipt line
// LBPrintEnd			Print end and receipt feed


// base controll sequence                   <ESC>P<message><XORcontrol><ESC>\              
// extended control sequence:               <ESC>P<message><ESC>\<ESC><message><XORcontrol><ESC>\

// message		acknowledge answer

//					IN 				  OUT

// <ENQ>		<ESC>PaaabbbccÄè<ESC>\	ĄEFSbZBĆ_ÇÇąš{ĆŻÇ
// <DLE>		<ESC>PbbbccÅší<ESC>\	ĂĆÇĘÇíĆ÷ÇŇ

namespace QUAVORIX.FrontEnd.Devices.FiscalPrinters
{
  public class FiscalPrinterPOSNET : FiscalPrinterBase, IDrawer
  {
    private const byte   ENQ     = 0x05;            
    private const byte   BEL     = 0x07;
    private const byte 	 DLE     = 0x10;
    private const byte 	 CAN     = 0x18;
    private const byte 	 ESCb    = 0x1B;

    private const char bSlash  = '\\';
    private const char ESC     = '\u001B';
    private const char CR      = '\r';
    private const char LF      = '\n';
    private const char EndChar = 'ÿ';
    
    static char[] terminators = new char[] { (char)ESCb} ; // string terminator
    static char[] returnLine = new char[] {'\r', '\n'};

    private  SerialPort port;

    private string printerTillHeader = "";
    private int    numDrawers;
    private string fiscalPrinterName ="";
    private string cashRegisterString="";
    private string operatorString="";
    private string transNumString="";
    private int lineNumberArticle = 1;	// line counter for articles
    protected int maxLineNumber;	// maximum number of lines 
    private int answTimeout;	// timout in ms for the answer of commands 
    private int answTimeoutPrinting;	// timout in ms for the answer of commands that include the printing
    private decimal totalAmount;	// total amount of the bill 
    private decimal totalDiscount;	// total amount of the discounts
    private decimal totalAmountGiven;	// total amount of the payments 
    private int paymentNumber;		// How many kind of payement
    private string paymentName ="";	// Description of payment
    private string paymentValue ="";	// Value of payment
    private string paymentForms="";	// ID of payment
    private decimal[] vatvalue = new decimal[7];	// Rates value 
    private bool statePayment;
    private bool exception;


    // ************** AUX. FUNCTIONS **************
    // returns the error description 
    private string GetErrorDescription(int ErrorCode)
    {
      switch (ErrorCode)
      {      
        case 0:
          return "Unknown command";  
        case 1:
          return "RTC initialization error";              
        case 2:
          return "Control byte error";         
        case 3:
          return "Wrong number of parameters";            
        case 4:
          return "Data error / parameter error";          
        case 5:
          return "RTC operation error or RTC read out error";           
        case 6:
          return "Totalizers read out error, fiscal memory operation error";           
        case 7:
          return "The date earlier than the date of last record of error (daily report and programming VAT rates impossible)";  
        case 8:
          return "Non-zero totalizers";  
        case 9:
          return "I/O operation error";   
        case 11:
          return "Wrong VAT rates of numbers";   
        case 12:
          return "Header problem";   
        case 13:
          return "Fiscalization of fiscalized device";   
        case 14:
          return "Wrong NIP format when fiscalized";   
        case 16:
          return "Wrong name (empty or too long";   
        case 17:
          return "Wrong defining number (empty or too long)";   
        case 18:
          return "Wrong VAT rates (non active rate)";   
        case 19:
          return "Wrong price (syntax, range, wrong discount/surcharge)";   
        case 20:
          return "GROSS value or DISCOUNT value error (syntax, range or none)";   
        case 21:
          return "The sequence is received by the printer with the transaction mode switch off";   
        case 22:
          return "Cancel operation error";   
        case 23:
          return "Wrong number of records";   
        case 24:
          return "Printer buffer full";   
        case 25:
          return "Terminal/cashier code error";   
        case 26:
          return "Cash-in amount error";   
        case 27:
          return "TOTAL or Discount amount wrong";   
        case 28:
          return "Totalizer full";   
        case 29:
          return "Demand to finish transaction mode, when it has not been finished";   
        case 30:
          return "Cash-in amount error";   
        case 31:
          return "The limit of cash in cash register exceeded";   
        case 32:
          return "The value becomes negative after subtracting";   
        case 33:
          return "The writing <shift>, <cashier>, <number>, <deposit> too long or wrong";   
        case 34:
          return "One of amounts wrong";   
        case 35:
          return "Totalizers reset";   
        case 36:
          return "Record with this date already exist";   
        case 37:
          return "Operation stopped with keyboard";   
        case 38:
          return "Name error";   
        case 39:
          return "Wrong PTU";   
        case 40:
          return "No header in RAM or Wrong command in $z sequence";   
        case 41:
          return "Wrong information <cash reg-number>";   
        case 42:
          return "Wrong information <cashier-number>";   
        case 43:
          return "Wrong information <pairnumber>";   
        case 44:
          return "Wrong information <client>";   
        case 45:
          return "Wrong information <terminal>";   
        case 46:
          return "Wrong information <card-name>";   
        case 47:
          return "Wrong information <card-number>";   
        case 48:
          return "Wrong information <date-m>";   
        case 49:
          return "Wrong information <date-y>";   
        case 50:
          return "Wrong information <authorized-code>";   
        case 51:
          return "Wrong information <amount>";  
        case 82:
          return "RS programmed authorized code exceeded or not allowed command in $z sequence";   
        case 83:
          return "Wrong value deposit sent in $z";   
        case 90:
          return "Deposit only operation";   
        case 91:
          return "Payment form has been sent - goods may not be sent";   
        case 92:
          return "Item base full";   
        case 93:
          return "Form of payment cancelling error";   
        case 94:
          return "Max. amount of sales exceeded";   
        case 95:
          return "Attempted transaction resumed (printer in transaction mode)";   
        case 96: 
          return "20 minute printing time limit exceeded";   
        case 97:
          return "Sales blocked due to battery low";   
        case 98:
          return "Sales blocked due to service jumper on";   
        case 255:
          return "Command not known";   
        default :
          return "Error unknown";   
      }
    }


    // retun the error number from the error message
    private int ReturnErrorNumber(string msg)
    { 
      if (msg.Substring(2,1).Equals("#") || msg.Substring(2,1).Equals("&"))
      {
        return int.Parse(msg.Substring(0,2));
      }
      else if (msg.Substring(1,1).Equals("#") || msg.Substring(1,1).Equals("&"))
      {
        return int.Parse(msg.Substring(0,1));
      }
      else
      {
      return int.Parse(msg.Substring(0,3));
      }
    }

    // verifies if the string is not too long
    private string NameCheck(string str1, int lenght1)
    {
      string phrase = str1;
      if (str1.Length > lenght1)
      {
        phrase = str1.Substring(0,lenght1);      
      }
      return phrase;
    }

    // verifies if the strings are not too long
    private string NameCheck(string str1, int lenght1, string str2, int lenght2)
    {
      string phrase = "";

      if (str1 == "" && str2 == "")
      {
        return phrase;
      }

      if (str1.Length > lenght1)
      {
        phrase = str1.Substring(0,lenght1) + "\r";      
      }
      else
      {
        phrase = str1 +  "\r";
      }

      if (str2.Length > lenght2)
      {
        phrase = phrase + str2.Substring(0,lenght2) + "\r";        
      }
      else
      {
        phrase = phrase + str2 + "\r";
      }

      return phrase;
    }

    // Rerurns the number of line to print separately by \r and verifiies if the line is not too long
    private string LineToPrint(int numberLine, string txt) 
    {
      string lineText="";
      string trans="\r_\n";
      txt = txt.Replace(trans,("\r"));
      string[] splittedString = txt.Split(returnLine);
      for (int index = 0; index < numberLine; index++)
      {
        if (index < splittedString.Length)
        {
          splittedString[index] = NameCheck (splittedString[index],maxTextLength);    
          lineText = lineText + splittedString[index] + "\r";
        }
        else 
        {
          lineText = lineText + "\r";
        }
      }
      return lineText;
    }

    // convert boolean to value 
    private string BoolToValue(bool test)
    {
      if (test == true)
      {
        return "1";
      }
      else
      {
        return "0";      
      }
    }

    // reset the variables 
    private void ResetVariable()
    {
      lineNumberArticle = 1;   
      totalAmount = 0.0M;
      totalDiscount = 0.0M;
      transNumString = "";
      paymentNumber = 0;
      totalAmountGiven = 0.0M;
      paymentForms="";
      paymentName="";
      paymentValue="";
      statePayment = false;
    }

    // return the code for the vat rate
    private char ReturnVatCode(decimal vatValue)
    {
      int flag=0; 
      for (int i = 0; i < 7; i++)
      {
        if (vatvalue[i].Equals(vatValue))
        {
          flag = i;
          break;
        }
        flag = 7;
      }
      switch (flag)
      {      
        case 0:
          return 'A'; 
        case 1:
          return 'B';  
        case 2:
          return 'C';  
        case 3:
          return 'D';  
        case 4:
          return 'E'; 
        case 5:
          return 'F';  
        case 6:
          return 'G';   
        default :
          return 'G';   
      }
    }

    // return an array with the data of the fiscal data frame 
    private void ReturnDataFromFrame(out string[] data, string frame, int removeCharNumber)
    {
      char[] divider = {';', '/'};
      frame = frame.Remove(0, removeCharNumber);
      data = frame.Split(divider);
    }
    // **************END AUX. FUNCTIONS END**************

    public FiscalPrinterPOSNET(DevManager owner, IniValue param) : base(owner)
    {
      
      // Serial line without handshaking. Answers are detected only by the timeouts below.
      port = new SerialPort(param.ValueOf ("Port"), "POSNET Fiscal Printer", SerialPort.Handshaking.None);      
      // Code page 437 gives one byte per character. SendCommand and GetFrame depend on this to
      // compute their XOR checksums.
      port.TextEncoder = Encoding.GetEncoding(437);

      // A missing "Drawers" value counts as 0 and no drawer is registered. A non-numeric value
      // throws here.
      numDrawers = int.Parse(param.ValueOf ("Drawers", "0"));

      if (numDrawers > 0)
      {
        Trace.Log ("Added drawer on printer");
        Owner.AddDrawer(this);
      }

      // Lines sent to the printer are cut to 40 characters; headers and extra lines are limited to
      // 5 lines.
      CharsPerLine   = 40;
      maxTextLength  = 40;
      maxLineNumber = 5;
      // Plain commands wait 1.5 s for an answer; commands that print wait 5 s.
      answTimeout = 1500;
      answTimeoutPrinting = 5000;

      // Byte that each Polish letter gets in the checksum computed by SendCommand.
      mazoviaConversion = new Hashtable();
      mazoviaConversion.Add('ą', 0x87);
      mazoviaConversion.Add('ć', 0x8D);
      mazoviaConversion.Add('Ą', 0x8F);
      mazoviaConversion.Add('Ę', 0x90); 
      mazoviaConversion.Add('ę', 0x91);
      mazoviaConversion.Add('ł', 0x92);
      mazoviaConversion.Add('Ć', 0x95); 
      mazoviaConversion.Add('Ś', 0x98);
      mazoviaConversion.Add('Ł', 0x9C);
      mazoviaConversion.Add('ś', 0x9E);
      mazoviaConversion.Add('Ź', 0xa0);
      mazoviaConversion.Add('Ż', 0xa1);
      mazoviaConversion.Add('Ó', 0xa3);
      mazoviaConversion.Add('ń', 0xa4);
      mazoviaConversion.Add('Ń', 0xa5);
      mazoviaConversion.Add('ź', 0xa6);
      mazoviaConversion.Add('ż', 0xa7);

      // Talks to the printer from the constructor, so a missing or silent port shows up as trace
      // messages here.
      InitPrinter();
    }

    /// <summary>
    /// Closes the port if Close was never called; Close sets port to null so it is not closed
    /// twice.
    /// </summary>
    ~FiscalPrinterPOSNET()
    {
      if (port != null)
      {
        port.Close();
        port = null;
      }
    }

    public override void Close()
    {
      base.Close();

      if (port != null)
      {
        port.Close();
        port = null;
      }	
    }


    // called when the printer is inizialized
    private void InitPrinter()
    {
      SendBEL();
      SendCAN();
      
      string answ;
      int error = 0;
      // Control with DLE command
      bool wait = SendDLE(out error);
      if (!wait)
      {
        Trace.Trc("No communication");
      }
      LBTREXITCAN(out answ);

      SendCAN();
      wait = SendDLE(out error);
      if (!wait)
      {
        Trace.Trc("No communication");
      }


      // Set the printer on standard view  
      LBDSP(out answ ,4, "");
      Trace.Trc ("Printer in standard mode view!");

      // Inicialization variable 
      fiscalPrinterName = "FISCAL THERMALPRINTER POSNET 5V";
      
      // set the printer to default state
      SendCAN();
      SendENQ();
      SendBEL();
    }

    // Secures the communication with a command answer
    private bool SendAndCheckAnswer(out string answer, string command, bool sendFlag, int timeout, bool controlFlag, string caller, bool checkAnswer)
    {
      return SendAndCheckAnswer(out answer, command, sendFlag, timeout, controlFlag, caller, false, checkAnswer);
    }

    // Secures the communication with a double command answer
    private bool SendAndCheckAnswer(out string answer, string command, bool sendFlag, int timeout, bool controlFlag, string caller, bool doubleCheck, bool checkAnswer)
    {
      answer = "";
      int error_to_check = 0;
      int error = 0;
      string errorText="";
      string secondAnswer="";
      do
      {
        // Sending the command to perform
        if (!SendCommand(command, sendFlag))
        {
          Trace.Trc("POSNET->" + caller + " Unable to send the command");
          error_to_check = -1;
        }
        // Receibing command answer
        else if (GetFrame(out answer, timeout, controlFlag))
        {
          if (!doubleCheck)// Verify the answer state
          {              
            // "0" at the start of the answer means success. With checkAnswer false every answer
            // that arrives is accepted, whatever it holds.
            if (answer.StartsWith("0") || !checkAnswer)
            {
              error_to_check = 0;
            }
            else 
            { 
              error_to_check = ReturnErrorNumber(answer);
              errorText = GetErrorDescription(ReturnErrorNumber(answer));
              Trace.Trc("POSNET->" + caller + " Error code n°{0}: {1}" , error_to_check, errorText);
            }
          }
          else
          {
            // The first frame of a double answer is rebuilt with its ESC P prefix and ESC
            // backslash ESC suffix. The status is read after the first backslash: +2 skips the
            // backslash and the ESC that follows it, so the check tests whether the second frame
            // starts with "0".
            secondAnswer =  "\u001b"+ "P" + answer + "\u001b" + "\\" + "\u001b";       
            answer = "";
            if (GetFrame(out answer, timeout, false))
            {                            
              answer = secondAnswer + answer + "\u001b" + "\\";
              if (answer.Substring(answer.IndexOf("\\")+2,(answer.Length - answer.IndexOf("\\")-2)).StartsWith("0"))
              {
                error_to_check = 0;
              }
              else 
              { 
                error_to_check = ReturnErrorNumber(answer.Substring(answer.IndexOf("\\")+2));
                errorText = GetErrorDescription(error_to_check);
                Trace.Trc("POSNET->" + caller + " Error code n°{0}: {1}" , error_to_check, errorText);
              }  
            }
            else
            {
              error_to_check = -2;
            }
          }
        }
        else
        {
          error_to_check = -2;
        }

        // Once paper or mechanism trouble was reported, printer error codes count as success, so
        // the loop can finish and the user is told through the FiscalException at the end.
        if (error_to_check > 0 && exception) 
        { 
          error_to_check = 0; 
        }
        
        if (error_to_check == -2 || error_to_check == -1) // communication error
        {
          SendENQ();
          if (SendDLE(out error))
          {
            continue;
          }

          if (error == -3)
          {
            Trace.Trc("Paper finihed");
            Owner.MsgInfo(Translation.Trl.T("Check the PAPER!"));
            exception = true;
            continue;
          }
          else if (error == -4)
          {
            Trace.Trc("Mechanical Error");
            Owner.MsgInfo(Translation.Trl.T("Mechanical problem, check the printer!"));
            exception = true;
            continue;
          } 
          else
          {
            throw new UnrecoverableFiscalException();
          }  
        } 
        else if (error_to_check != 0) //application error
        {
          errorText = GetErrorDescription(error_to_check);
          Trace.Trc("POSNET->" + caller + " Error code n°{0}: {1}" , error_to_check, errorText);
          Owner.MsgInfo(Translation.Trl.T("Problem in the transaction, this transaction not allowed!"));
          throw new UnrecoverableFiscalException();
        }

      } while (error_to_check != 0);

      // The command has completed, but the flag still causes a FiscalException so the caller knows
      // the printout was interrupted. The flag is cleared first so the next command starts clean.
      if (exception)
      {
        exception = false;
        throw new FiscalException();
      }

      return true;
    }

    // function which send a message of controll
    private bool SendENQ()
    {
      // Clears stale bytes so the status byte read next is the answer to this ENQ.
      port.ClearBuffers();
      byte response;
      string firstBit, secondBit, thirdBit;
      string fourthBit = "";
      Trace.Trc("POSNET<-ENQ" );

      port.Send(ENQ); 
      if (port.Read(out response, answTimeout))
      {
        if (((response >> 3)&1) == 0)
        {
          firstBit = "Training mode";
        }
        else
        {
          firstBit = "Fiscal mode";
        }
        if (((response >> 2)&1) == 0)
        {
          secondBit = "Last command has not been performed correctly";
        }
        else
        {
          secondBit = "Last command has been performed correctly";
        }
        if (((response >> 1)&1) == 0)
        {
          thirdBit = "Printer not in transaction mode" ;
        }
        else
        {
          thirdBit = "Printer in transaction mode";
        }
        if (((response)&1) == 0)
        {
          fourthBit = "Last transaction has not ben executed correctly";
        }
        else
        {
          fourthBit = "Last transaction executed correctly";
        }
        Trace.Trc("POSNET->7={0}, 6={1}, 5={2}, 4={3}" , response>>7&1, response>>6&1, response>>5&1, response>>4&1);
        Trace.Trc("POSNET State:\nFSK={0},\nCMD={1},\nPAR={2},\nTRF={3}" , firstBit, secondBit, thirdBit, fourthBit);
        return true;
      }
      else
      {      
        return false;
      } 
    }

    // function which send a message of controll to the printer
    private bool SendDLE(out int error)
    {
      error = 0;
      port.ClearBuffers();
      byte response;
      string firstBit, secondBit;
      string thirdBit = "";

      Trace.Trc("POSNET<-DLE" );
      port.Send(DLE); 
      if (port.Read(out response, answTimeout))
      {
        if (((response >> 2)&1) == 0)
        {
          firstBit = "Offline mode";
        }
        else
        {
          firstBit = "Online mode";
        }
        if (((response >> 1)&1) == 0)
        {
          secondBit = "Paper OK";
        }
        else
        {
          secondBit = "End of paper";
        }
        if (((response)&1) == 0)
        {
          thirdBit = "Mechanism/controller OK";
        }
        else
        {
          thirdBit = "Printing Mechanism/controller error";
        }
        Trace.Trc("POSNET->7={0}, 6={1}, 5={2}, 4={3}, 5={4}" , response>>7&1, response>>6&1, response>>5&1, response>>4&1, response>>3&1);
        Trace.Trc("POSNET printer:\nONL={0},\nPE={1},\nERR={2}" , firstBit, secondBit, thirdBit);
        if (((response >> 1)&1) == 1)
        {
          Trace.Trc("End of paper, you must change the paper");
          error = -3;
          return false;
        }
        else if (((response)&1) == 1)
        {
          Trace.Trc("Printing Mechanism/controller error, check the printer");
          error = -4;
          return false;
        }
        else
        {
          return true;
        } 
      }
      else
      {     
        return false;
      }
    }

    // function which send the beep command 
    private bool SendBEL()
    {
      port.ClearBuffers();     
      Trace.Trc("POSNET<-BEL");
      if (port.Send(BEL))
      {
        Trace.Trc("POSNET->BEEP");
        return true;
      }
      return false;
    }

    // function which SEND the cancel transaction message 
    private bool SendCAN()
    {
      port.ClearBuffers();
      Trace.Trc("POSNET<-CAN" );
      return port.Send(CAN);
    }

    // function which set the date and time in the printer 
    private bool LBSETCK(out string answer, DateTime date, string cashName, string clerkName)
    {
      string freeDescription = "";      
      string messageDate = date.Year.ToString().Substring(2,2) + ";" + date.Month.ToString()+";"+ date.Day.ToString() +";"+ date.Hour.ToString() +";" + date.Minute.ToString() +";" +"0";
      if (!cashName.Equals("") && !clerkName.Equals(""))
      {
        freeDescription = NameCheck(cashName, 8, clerkName, 32);
      }
      return SendAndCheckAnswer (out answer, messageDate + "$c" + freeDescription, true , answTimeoutPrinting, false, "LBSETCK", false);
    }

    // function which display a 20 character message in the client learning  
    private bool LBDSP(out string answer, int parameter, string msg)
    {
      return SendAndCheckAnswer(out answer, parameter + "$d" + msg, false , answTimeout, false, "LBDSP", false);
    }

    // function which check the vat rates 
    private bool checkVat(decimal rates, bool flag)
    {            
      if (flag == false)
      {
        if (rates < 0.0M || rates >= 100.0M)
        {
          return false;
        }
        else
        {
          return true;        
        }
      }
      else
      {
        if (rates < 0.0M || (rates > 100.0M && rates != 101.0M))
        {
          return false;
        }
        else
        {
          return true;        
        }
      }
    }

    // function which program the vat rates 
    private bool LBSETVAT(out string answer, int numRates, DateTime date, decimal[] vat_rates, string cashName, string clerkName)
    {
      answer = "";
      string freeDescription = "";
      string headvat = "";
      string bodyvat = ";" + date.Year.ToString().Substring(2,2)  + ";" + date.Month.ToString() + ";" + date.Day.ToString();

      if (!cashName.Equals("") && !clerkName.Equals(""))
      {
        freeDescription = NameCheck(cashName, 8, clerkName, 32);
      }           

      // Control that the vat send to the printer are correct, else they are set by default
      switch (numRates)
      {
        case 0:
          for (int i = 0; i < 4; i++)
          {
            // A rate out of range is only traced; it is still sent to the printer.
            if (checkVat(vat_rates[i], false) == false)
            {
              Trace.Trc("POSNET - LBSETVAT: The VAT rates n° {0} was incorrect: {1}", i+1, vat_rates[i]);
            } 
          }
          vat_rates[6] = 100.0M; // set the default rate as "out of the scope of VAT” – different rates for exempt supplies
          numRates = 4;
        break;
        case 5: 
          for (int i = 0; i < 5; i++)
          {
            if (checkVat(vat_rates[i], false) == false)
            {
              Trace.Trc("POSNET - LBSETVAT: The VAT rates n° {0} was incorrect: {1}", i+1, vat_rates[i]);
            } 
          }
          vat_rates[6] = 100.0M; // set the default rate as "out of the scope of VAT – different rates for exempt supplies”
        break;
        case 6:
          for (int i = 0; i < 6; i++)
          {
            if (checkVat(vat_rates[i], false) == false)
            {
              Trace.Trc("POSNET - LBSETVAT: The VAT rates n° {0} was incorrect: {1}", i+1, vat_rates[i]);
            } 
          }
          vat_rates[6] = 100.0M; // set the default rate as "out of the scope of VAT – different rates for exempt supplies”
        break;
        case 7:
          for (int i = 0; i < 7; i++)
          {
            if (checkVat(vat_rates[i], true) == false)
            {
              Trace.Trc("POSNET - LBSETVAT: The VAT rates n° {0} was incorrect: {1}", i+1, vat_rates[i]);
            } 
          }
        break;
        default :
          Trace.Trc("POSNET - LBSETVAT: The VAT number must be 0, 5, 6 or 7, not {0}",numRates); 
        return false;
      }
      
      // Rates are joined as "r1/r2/.../" in the invariant format, with '.' as the decimal point.
      for (int i = 0; i < numRates; i ++)
      {
        headvat = headvat + vat_rates[i].ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "/";
      }

      return SendAndCheckAnswer (out answer, numRates + bodyvat + "$p" + headvat + freeDescription, true, answTimeoutPrinting, false, "LBSETVAT", false);
    }

    // function that send a header message to the printer 
    private bool LBSETHDR(out string answer, int numberLine, string txt, string cashName, string clerkName)
    {
      string linesToPrint = ""; 

      txt = NameCheck(txt, 200);
      
      // control if the number of line is > the max of 5
      if (numberLine > maxLineNumber)
      {
        numberLine = maxLineNumber;
      }            
     
      linesToPrint = LineToPrint(numberLine, txt);
      
      if (!cashName.Equals("") && !clerkName.Equals(""))
      {
        NameCheck(cashName, 8, clerkName, 32);
      }

      return SendAndCheckAnswer (out answer, "0" + "$f" + linesToPrint +  "ÿ" , true, answTimeoutPrinting, false, "LBSETHDR", false);
    }

    // function which ask for the header set which inside the printer 
    private bool LBGETHDR(out string answer)
    {
      return SendAndCheckAnswer (out answer, "#u", true, answTimeout, false, "LBGETHDR", false);
    }
    
    // function which feed out blank lines 
    private bool LBFEED(out string answer, int lines)
    {
      // control if the number of line is > the max of 20
      if (lines > 20)
      {
        lines = 20;
      }
      return SendAndCheckAnswer (out answer, lines + "#l", true, answTimeout, false, "LBFEED", true);
    }

    // function for the error management, in case where we want to control error in the fisrt step of sequence
    private bool LBSERM(out string answer, int errorKind)
    {
      // Accepted modes are 0 to 3; anything else is replaced by 1 rather than refused.
      if (errorKind < 0 || errorKind > 3)
      {
        Trace.Trc("POSNET->LBSERM Error mangement problem, value must be between 0 to 3 (set by default to 1), value sent: {0}", errorKind);
        errorKind = 1;
      }
      return SendAndCheckAnswer (out answer, errorKind + "#e", true, answTimeout, false, "LBSERM", false);
    }

    // function which print the title line 
    private bool LBTRSHDR(out string answer, int numberSaleItem, string line1)
    {      
      return LBTRSHDR(out answer, numberSaleItem, 1, line1 , "", "");      
    }
    /// <summary>
    /// numberSaleItem is allowed from 0 to 80 and Pn from 0 to 3; out of range returns false
    /// without sending. Pn 0 sends only the item count; any other Pn also sends line1. line2 and
    /// line3 are never sent.
    /// </summary>
    private bool LBTRSHDR(out string answer, int numberSaleItem, int Pn, string line1, string line2, string line3)
    {
      answer = "";
      string nocrLine1 = "";

      // control the number of sale item, not > 80.
      if (numberSaleItem < 0 || numberSaleItem > 80)
      {
        Trace.Trc("POSNET->LBTRSHDR The number of sale items must be between 0 to 80, value sent: {0}", numberSaleItem);
        return false;
      }
      
      // Control the P1 value
      if (Pn < 0 || Pn > 3)
      {
        Trace.Trc("POSNET-> LBTRSHDR Pn value must be between 0 to 3 not:{0}", Pn);
        return false;
      }

      nocrLine1 = line1 + "\r";   
      if (Pn == 0)           
      {
        return SendAndCheckAnswer (out answer, numberSaleItem + "$h" , true, answTimeout, false, "LBTRSHDR", true);
      }
      else
      {
        return SendAndCheckAnswer (out answer, numberSaleItem + ";" + Pn + "$h" + nocrLine1, true, answTimeout, false, "LBTRSHDR", true);      
      }
    }

    // check the code for the rates
    private bool checkVATCode(string a)
    {
      switch(a.ToUpper())
      {
        case "A":
          return true;                    
        case "B":
          return true; 
        case "C":
          return true; 
        case "D":
          return true;            
        case "E":
          return true;
        case "F":
          return true;
        case "G":
          return true;
        case " ":
          return true;  
        case "Z":
          return true;                                                     
        case "P":
          return true;                    
        default:
          return false;
      }              
    }

    // function which print the bodylines when the price is not 0
    private bool LBTRSLN(out string answer, int msgKind, int lineNumber, string name, string quantity, char vatCode, decimal price, decimal gross, decimal vatValue)
    {
      return LBTRSLN(out answer, 1, lineNumber, 0, 1, name, quantity, vatCode, price, gross, 0.0M, "", vatValue);
    }
    private bool LBTRSLN(out string answer, int msgKind, int lineNumber, int discountType, string name, string quantity, char vatCode, decimal price, decimal gross, decimal discount, decimal vatValue)
    {
      return LBTRSLN(out answer, 2, lineNumber, discountType, 1, name, quantity, vatCode, price, gross, discount, "", vatValue);
    }
    private bool LBTRSLN(out string answer, int msgKind, int lineNumber, int discountType, int discountDescriptionCode, string name, string quantity, char vatCode, decimal price, decimal gross, decimal discount, decimal vatValue)
    {
      if (discountDescriptionCode < 0 || discountDescriptionCode > 15)
      {
        answer = "";
        Trace.Trc("POSNET-> LBTRSLN Wrong number of discount description, must be between 1 and 15, not:{0}", discountDescriptionCode);
        return false;
      }
      return LBTRSLN(out answer, 3, lineNumber, discountType, discountDescriptionCode, name, quantity, vatCode, price, gross, discount, "", vatValue);      
    }
    private bool LBTRSLN(out string answer, int msgKind, int lineNumber, int discountType, int discountDescriptionCode, string name, string quantity, char vatCode, decimal price, decimal gross, decimal discount, string discountDescription, decimal vatValue)
    {
      answer = "";
      // In case the article has no price, the article will not be printed
      if (price == 0.0M || gross == 0.0M)
      {
        Trace.Trc("Unable to print article with price 0, article: {0}", name);
        Trace.Trc("Quantity: {0}, vatCode: {1}", quantity, vatValue);
        return true;
      }

      // Checking control 

      // Control the message line kind
      if (msgKind < 1 && msgKind > 4)
      {
        Trace.Trc("POSNET-> LBTRSLN Wrong kind of message, must be between 1 and 4, not:{0}", msgKind);
        return false;
      }

      // Control the receipt line
      if (lineNumber < 0 && lineNumber > 0xFF)
      {
        Trace.Trc("POSNET-> LBTRSLN Wrong number of receipt line, must be between 0 and 255, not:{0}", lineNumber);
        return false;
      }

      // Control the kind of discount
      if (discountType < 0 && discountType > 4)
      {
        Trace.Trc("POSNET-> LBTRSLN Wrong kind of discount type, must be from 0 to 4, not:{0}", discountType);
        return false;
      }

      // Control the number of discount description line
      if (discountDescriptionCode < 1 || discountDescriptionCode > 16)
      {
        Trace.Trc("POSNET-> LBTRSLN Wrong number of discount description, must be between 1 and 16, not:{0}", discountDescriptionCode);
        return false;
      }

      // Verify if the name not exceed 40 carracter
      name = NameCheck(name, 40);

      // Verify the quantity not exceed 20 carracter
      quantity = NameCheck(quantity, 20);

      // Verify the VAT code 
      if (checkVATCode(vatCode.ToString().ToUpper()) == false)
      {
        Trace.Trc("POSNET-> LBTRSLN Wrong VAT code:{0}, must be A,B,C,D,E,F,G,Z,P or a space", vatCode);
        return false;
      }
      // 'P' means "pick the letter from the rate", done through the vatvalue table.
      if (vatCode.Equals('P'))
      {
        vatCode = ReturnVatCode(vatValue);
      }
     
      // Control the price
      if (price <= 0.0M)
      {
        Trace.Trc("POSNET-> LBTRSLN Price value must be > 0 not:{0}", price);
        return false;
      }
      // Amounts use the invariant format, giving '.' as the decimal point on any locale. Longer
      // than 10 characters is refused.
      string priceToSend = price.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
      if (priceToSend.Length > 10)
      {
        Trace.Trc("POSNET-> LBTRSLN bumber of digit of price is too long, max 10 digits, the value was :{0}", priceToSend);
        return false;
      }

      // Control the gross        
      if (gross <= 0.0M)
      {
        Trace.Trc("POSNET-> LBTRSLN Gross value must be > 0 not:{0}", gross);
        return false;
      }
      string grossToSend = gross.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
      if (grossToSend.Length > 10)
      {
        Trace.Trc("POSNET-> LBTRSLN number of digit of gross is too long, max 10 digits, the value was :{0}", grossToSend);
        return false;
      }

      // Control the discount
      if (discountType == 2 || discountType == 4)
      {
        if (discount <= 0.0M || discount >=100.0M)
        {
          Trace.Trc("POSNET-> LBTRSLN Discount must be between 0.01 and 99.99, the value was :{0}", discount);
          return false;
        }
      }

      // Control the description needed to print
      discountDescription = NameCheck(discountDescription, 20);

      // The header part grows with msgKind: 2 adds the discount type, 3 the description code, and
      // the other kinds the description text as well.
      if (msgKind == 1)
      {
        return SendAndCheckAnswer(out answer, lineNumber + "$l" + name + "\r" + quantity + "\r" + vatCode + "/" + priceToSend + "/" + grossToSend +"/" , true, answTimeout, false, "LBTRSLN", true);
      }
      else if (msgKind == 2)
      {
        return SendAndCheckAnswer(out answer, lineNumber + ";" + discountType.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "$l" + name + "\r" + quantity + "\r" + vatCode + "/" + priceToSend + "/" + grossToSend +"/" + discount.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) +"/" , true, answTimeout, false, "LBTRSLN", true);
      }
      else if (msgKind == 3)
      {
        return SendAndCheckAnswer(out answer, lineNumber + ";" + discountType.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + ";" + discountDescriptionCode.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "$l" + name + "\r" + quantity + "\r" + vatCode + "/" + priceToSend + "/" + grossToSend +"/" + discount.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) +"/" , true, answTimeout, false, "LBTRSLN", true);
      }
      else
      {
        return SendAndCheckAnswer(out answer, lineNumber + ";" + discountType.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + ";" + discountDescriptionCode.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "$l" + name + "\r" + quantity + "\r" + vatCode + "/" + priceToSend + "/" + grossToSend +"/" + discount.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) +"/" + discountDescription + "\r", true, answTimeout, false, "LBTRSLN", true);
      }
    }

    // function which cancel a bill 
    private bool LBTREXITCAN(out string answer)
    {
      return SendAndCheckAnswer(out answer, "0" + "$e", true, answTimeout, false, "LBTREXITCAN", false);
    }
    private bool LBTREXITCAN(out string answer, int function, int systemParam, string cashName, string clerkName, string systemNumber)
    {
      string freeDescription = NameCheck(cashName, 8, clerkName, 32);
      return SendAndCheckAnswer(out answer, "0" + function + "$e" + freeDescription, true, answTimeout, false, "LBTREXITCAN", false);
    }

    // function which give the cashI in message 
    private bool LBTREXIT(out string answer, int Pr, string code, decimal cashIn, decimal total)
    {
      string freeDescription = "";
      return LBTREXIT (out answer, Pr, 0, 0, 0, 1, code, freeDescription, cashIn, total, 0.0M);      
    }
    private bool LBTREXIT(out string answer, int Pr, int Pn, int Pc, string code, string line, decimal cashIn, decimal total)
    {
      return LBTREXIT (out answer, Pr, Pn, Pc, 0, 1, code, line, cashIn, total, 0.0M);
    }
    /// <summary>
    /// Pr 0 to 99, Pn 0 to 3, Pc 0 to 2 and Px 0 to 4; out of range returns false without sending.
    /// Pn 0 sends only the payment code and amounts. Otherwise Pn extra lines are sent, and a
    /// non-zero discount is added as a third amount.
    /// </summary>
    private bool LBTREXIT(out string answer, int Pr, int Pn, int Pc, int Px, int Py, string code, string line, decimal cashIn, decimal total, decimal discount)
    {
      answer = "";
      string linesToPrint = "";
      
      // Control the form of payment
      if (Pr < 0 || Pr > 99)
      {
        Trace.Trc("POSNET-> LBTREXIT Pr value must be between 0 to 99 not:{0}", Pr);
        return false;
      }

      // Control the additional line 
      if (Pn < 0 || Pn > 3)
      {
        Trace.Trc("POSNET-> LBTREXIT Pn value must be between 0 to 3 not:{0}", Pn);
        return false;
      }

      // Control the coin
      if (Pc < 0 || Pc > 2)
      {
        Trace.Trc("POSNET-> LBTREXIT Pc value must be 0,1 or 2 not:{0}", Pc);
        return false;
      }

      // Control the iscount-surcharge
      if (Px < 0 || Px > 4)
      {
        Trace.Trc("POSNET-> LBTREXIT Px value must be 0,1,2,3 or 4 not:{0}", Px);
        return false;
      }

      // Control if the Pn not 0, for the additional line
      if (Pn != 0)
      {
        linesToPrint = LineToPrint(Pn, line);
      }

      // Verify the code of the form of payment
      code = NameCheck(code, 3);

      // if there is no additional line 
      if (Pn == 0)
      {
        return SendAndCheckAnswer(out answer, (1 + ";" + Pr) + "$e" + code + "\r" + cashIn.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "/" + total.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "/", true, answTimeoutPrinting, false, "LBTREXIT", true);
      }      
      else if (discount == 0)
      {
        return SendAndCheckAnswer(out answer, (1 + ";" + Pr + ";" + Pn + ";" + Pc) + "$e" + code + "\r" + linesToPrint + cashIn.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "/" + total.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "/", true, answTimeoutPrinting, false, "LBTREXIT", true);
      } 
      // Not apply of Py for the moment
      else
      {
        return SendAndCheckAnswer(out answer, (1 + ";" + Pr + ";" + Pn + ";" + Pc + Px + ";" + 1) + "$e" + code + "\r" + linesToPrint + cashIn.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "/" + total.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "/" + discount.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "/", true, answTimeoutPrinting, false, "LBTREXIT", true);
      }      
    }

    // function which give the possibility to close a cancelled bill 
    private bool LBTRXEND(out string answer, int Pn, int Pc, int Py, int Px, bool Pg, bool Pk, bool Pz, bool Pb, bool Po1, bool Po2, bool Pr,
      string code, string line, string nameCard, string nameCheque, string nameCoupon, decimal total, decimal discount, decimal cashPayment, decimal cardPayment, decimal chequePayment,
      decimal couponPayment, decimal acceptance, decimal handOut, decimal change)
    {
      answer="";
      string linesToPrint = "";
            
      // Control the additional line 
      if (Pn < 0 || Pn > 3)
      {
        Trace.Trc("POSNET-> LBTRXEND Pn value must be between 0 to 3 not:{0}", Pn);
        return false;
      }

      // Control the coin
      if (Pc < 0 || Pc > 2)
      {
        Trace.Trc("POSNET-> LBTRXEND Pc value must be between 0 to 2 not:{0}", Pc);
        return false;
      }

      // Control the iscount-surcharge
      if (Px < 0 || Px > 4)
      {
        Trace.Trc("POSNET-> LBTRXEND Px value must be between 0 to 4 not:{0}", Px);
        return false;
      }

      // Control if the Pn not 0, for the additional line
      if (Pn != 0)
      {        
        linesToPrint = LineToPrint(Pn, line);
      }

      // The seven flags go as 0/1 fields joined by ';'.
      string freeDescription = BoolToValue(Pg) + ";" + BoolToValue(Pk) + ";" + BoolToValue(Pz) + ";" + BoolToValue(Pb) + ";" + BoolToValue(Po1) + ";" + BoolToValue(Po2) + ";" + BoolToValue(Pr);

      // Verify the types of payment 
      nameCard = NameCheck(nameCard, 16);
      nameCheque  = NameCheck(nameCheque, 16);
      nameCoupon = NameCheck(nameCoupon, 16);

      // Verify the code of the form of payment
      code = NameCheck(code, 3);

      // if there is no additional line
      if (Pn == 0)
      {
        // With no extra lines, five empty lines stand in for them before the card, cheque and
        // coupon names, so the fields stay in place.
        return SendAndCheckAnswer(out answer, (Pn + ";" + Pc + ";" + Py + ";" + Px + ";" + freeDescription) + "$x" + code + "\r" 
                                    + "\r\r\r\r\r" + nameCard + "\r" + nameCheque  + "\r" + nameCoupon + "\r"
                                    + total.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "/" + discount.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "/" + cashPayment.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "/" + cardPayment.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "/" + chequePayment.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) +
                                    "/" + couponPayment.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "/" + acceptance.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "/" + handOut.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "/" + change.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "/", true, answTimeoutPrinting, false, "LBTRXEND", true);
      }
      else
      {
        return SendAndCheckAnswer(out answer, (Pn + ";" + Pc + ";" + Py + ";" + Px + ";" + freeDescription) + "$x" + code + "\r" + linesToPrint
                                    + "\r\r" + nameCard + "\r" + nameCheque  + "\r" + nameCoupon + "\r"
                                    + total.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "/" + discount.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "/" + cashPayment.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "/" + cardPayment.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "/" + chequePayment.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) +
                                    "/" + couponPayment.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "/" + acceptance.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "/" + handOut.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "/" + change.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "/", true, answTimeoutPrinting, false, "LBTRXEND", true);
      }
    }

    // function which call the discount/surcharge function
    private bool LBRABAT(out string answer, int discount, string nameDiscSurch, decimal valueDiscount )
    {
      answer = "";
      if (discount < 0 || discount > 4)
      {
        Trace.Trc("POSNET-> LBRABAT Discount value must be between 0 to 4 not:{0}", discount);
        return false;
      }

      return SendAndCheckAnswer(out answer, discount + "$n" + nameDiscSurch + "\r" + valueDiscount, true, answTimeout, false, "LBRABAT", false);
    }

    // function which give the possibility to give the form of payment already used
    private bool LBTRFORMPLAT(out string answer, int parameter, int paymentForm, decimal amount, string namePaymentForm )
    {
      answer = "";
      if (parameter < 1 || parameter > 2)
      {
        Trace.Trc("POSNET-> LBTRFORMPLAT Payment form value must be 1 or 2 not:{0}", parameter);
        return false;
      }
      if (paymentForm < 0 || paymentForm > 6)
      {
        Trace.Trc("POSNET-> LBTRFORMPLAT Payment type value must be between 0 to 6 not:{0}", paymentForm);
        return false;
      }
      namePaymentForm = NameCheck(namePaymentForm, 15);
      return SendAndCheckAnswer(out answer, parameter + ";" + paymentForm + "$b" + amount.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "/" + namePaymentForm +"\r", true, answTimeout, false, "LBTRFORMPLAT", false);
    }

    // function which print all forms of payment and close the bill 
    private bool LBTRXEND1(out string answer, int Pn, int Pc, int Py, int Pdsp, int Px, int Pkb, int Pkz, int Pns, int Pfn, int Pr, int Pg, string Pfx, int Pxs,
      string cashName, string clerkName, string systemNumber, string line, string discountDescription, decimal total, decimal DSP, decimal discount, decimal cashIn, decimal change,
      string paymentFormName, string paymentFormValue)
    {
      answer="";
      string freeDescription="";
      string linesToPrint = "";
            
      // Control the additional line 
      if (Pn < 0 || Pn > 3)
      {
        Trace.Trc("POSNET-> LBTRXEND1 Number of additional line must be between 1 or 2 not:{0}", Pn);
        return false;
      }

      // Control the coin
      if (Pc < 0 || Pc > 6)
      {
        Trace.Trc("POSNET-> 1 Discount value must be between 0 to 6 not:{0}", Pc);
        return false;
      }

      // Control if the Pn not 0, for the additional line
      if (Pn != 0)
      {
        linesToPrint = LineToPrint(Pn, line);
      }
      
      // Pdsp, Pkb, Pkz, Pns, Pfn, Pr and Pg managed by the function and not transmited by the frontend
      if (Pfx.Equals("0;"))
      {
        freeDescription = Pn + ";" + Pc + ";" + Py + ";" + Pdsp + ";" + Px + ";" + Pkb + ";" + Pkz + ";" + Pns + ";" + Pfn + ";" + Pr + ";" + Pg + ";" + Pxs;
      }
      else
      {
        // Pfx already ends in ';', so Pxs follows it directly.
        freeDescription = Pn + ";" + Pc + ";" + Py + ";" + Pdsp + ";" + Px + ";" + Pkb + ";" + Pkz + ";" + Pns + ";" + Pfn + ";" + Pr + ";" + Pg + ";" + Pfx  + Pxs;

      }

      if (Pfx.Equals("0;"))
      {
        return SendAndCheckAnswer(out answer, freeDescription + "$y" + cashName + "\r" + clerkName + "\r" + "Trans Num:" + systemNumber +"\r"
                                    + "\r\r\r\r" + total.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "/0/" + discount.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "/" + cashIn.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "/" + change.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "/0/0/", true, answTimeoutPrinting, false, "LBTRXEND1", true);
      }
      else
      {
        // paymentFormValue already ends in '/', so the change amount follows it directly.
        return SendAndCheckAnswer(out answer, freeDescription + "$y" + cashName + "\r" + clerkName + "\r" + "Trans Num:" + systemNumber
                                    + "\r" + paymentFormName + "\r\r\r\r" + total.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "/0/" + discount.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "/" + cashIn.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "/" + paymentFormValue + change.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "/0/0/" , true, answTimeoutPrinting, false, "LBTRXEND1", true);
      }
    }

    // function which give the possibility to the printer to print a daily report 
    private bool LBDAYREP(out string answer, DateTime date, string cashName, string clerkName)
    {  
      return LBDAYREP(out answer, 2, date, cashName, clerkName);
    }
    /// <summary>
    /// flag 2 sends "$#", flag 0 "0#r", and flag 1 "1;yy;m;d#r" with today's date. Only flag 1
    /// reads a double answer. All three wait 1.5 s longer than other printing commands, since the
    /// report is long.
    /// </summary>
    private bool LBDAYREP(out string answer, int flag, DateTime date, string cashName, string clerkName)
    {
      answer = "";
      string freeDescription = "";

      if (flag < 0 || flag > 2)
      {
        Trace.Trc("POSNET-> LBDAYREP flag value must be between 0 to 2 not:{0}", flag);
        return false;
      }
      string messageToSend = ";" + date.Year.ToString().Substring(2,2) + ";" + date.Month.ToString() + ";" + date.Day.ToString();
      
      if (!cashName.Equals("") && !clerkName.Equals(""))
      {
        freeDescription = NameCheck(cashName, 8, clerkName, 32);
      }
      
      if (flag == 2)
      {
        return SendAndCheckAnswer (out answer, "$#" + freeDescription, true , answTimeoutPrinting + 1500, false, "LBDAYREP", true);
      }
      else if (flag == 0)
      {
        return SendAndCheckAnswer(out answer, "0#r" + freeDescription, true, answTimeoutPrinting + 1500, false, "LBDAYREP", true);
      }
      else
      {
        return SendAndCheckAnswer(out answer, "1" + messageToSend + "#r" + freeDescription, true, answTimeoutPrinting + 1500, false, "LBDAYREP", false, true);      
      }
    }

    // function which ask to print the Z report (false function) 
    private bool LBCSHSTS(out string answer, string cashName, string clerkName)
    {
      answer = "";
      string freeDescription = "";

      if (!cashName.Equals("") && !clerkName.Equals(""))
      {
        freeDescription = NameCheck(cashName, 8, clerkName, 32);
      }        


      // Print the values in cashier report
      return SendAndCheckAnswer(out answer, 1 + "#t" + freeDescription, true, answTimeoutPrinting, false, "LBCSHSTS", true);      
    }

    // function which give the possibility to print the fiscal reports 
    private bool LBFSKREP(out string answer, DateTime startDate, DateTime endDate, int modeParameter, string cashName, string clerkName)
    {      
      answer = "";
      
      string freeDescription="";
      string sMessage = startDate.Year.ToString().Substring(2,2) + ";" + startDate.Month.ToString() + ";" + startDate.Day.ToString();
      string eMessage = ";" + endDate.Year.ToString().Substring(2,2) + ";" + endDate.Month.ToString() + ";" + endDate.Day.ToString() + ";";

      if (!cashName.Equals("") && !clerkName.Equals(""))
      {
        freeDescription = NameCheck(cashName, 8, clerkName, 32);
      }
      return SendAndCheckAnswer(out answer, sMessage + eMessage + modeParameter + "#o" + freeDescription, true, answTimeoutPrinting, false, "LBFSKREP", true);      
    }

    // function which give the date and time of printer internal clock 
    private bool LBSENDCK(out string answer, int dummy)
    {
      return SendAndCheckAnswer(out answer, dummy + "#c", false, answTimeout, false, "LBSENDCK", false);      
    }

    // function which give the possibility to get the daily totalizer 
    private bool LBTOTD(out string answer)
    {
      return SendAndCheckAnswer(out answer, "28" + "#s", true, answTimeoutPrinting, true, "LBTOTD", false, false);      
    }
    
    // function which give the fiscal receipt number 
    private bool LBDOCNO(out string answer)    
    {
      return SendAndCheckAnswer(out answer, "50" + "#s", true, answTimeoutPrinting, true, "TEST", false, false);
    }

    // function which give the possibility to get the status of fiscalization
    private bool LBFSTRQ(out string answer, int formatAnsw) 
    {
      answer= "";
      if (formatAnsw < 0 || formatAnsw > 27)
      {
        Trace.Trc("POSNET-> LBFSTRQ flag value must be between 22 to 27 not:{0}", formatAnsw);
        return false;
      }

      return SendAndCheckAnswer(out answer, formatAnsw + "#s", false, answTimeoutPrinting, true, "LBFSTRQ", true, false);
    }
    
    // function which allow to get the error message 
    private bool LBERNRQ(out string answer, int dummy) 
    {
      return SendAndCheckAnswer(out answer, dummy + "#n", false, answTimeout, false, "LBERNRQ", false);    
    }

    // function which get the printer identification number 
    private bool LBIDRQ(out string answer)
    {
      return SendAndCheckAnswer(out answer, "#v", false, answTimeout, false, "LBIDRQ", false, false);
    }
    
    // function which make the change of mode (true -> fiscal mode, false -> training mode)
    private bool LBSNDMD(out string answer, int flag)
    {
      // 1 selects fiscal mode and 0 training mode; other values return false without sending.
      answer = "";
      if (flag < 0 || flag > 1)
      {
        Trace.Trc("POSNET-> LBSNDMD flag value must be between 0 to 1 not:{0}", flag);
        return false;
      }
      return SendAndCheckAnswer(out answer, flag + "#a", true , answTimeout, false, "LBSNDMD", false);  
    }

    // function which print the X report 
    private bool LBCASREP(out string answer)
    {
      return SendAndCheckAnswer(out answer, "#j", true, answTimeoutPrinting, false, "LBCASREP", true);      
    }


    // FUNCTIONAL REPORT COMMAND

    // function which clear the form of payment
    private bool PaymentClearing(out string answer)
    {
      return SendAndCheckAnswer(out answer, "12" + "$z", true, answTimeoutPrinting, false, "PaymentClearing", true);         
    }

    // function which add an additional receipt footer line 
    private bool AdditionalLineFooter(out string answer, int parameter, string text)
    {
      answer = "";
      // Allowed parameter values are 0 to 34; the text is cut to 25 characters.
      if (parameter < 0 || parameter > 34)
      {
        Trace.Trc("POSNET-> AdditionalLineFooter parameter value must be between 0 to 15 not:{0}", parameter);
        return false;
      }
      text = NameCheck(text, 25);
      return SendAndCheckAnswer(out answer, "20" + ";" + parameter + "$z" + text + "\r", true, answTimeoutPrinting, false, "AdditionalLineFooter", true);              
    }


    // function which print informations line
    private bool InformationLine(out string answer, int numberLine, string txt)
    {
      answer = ""; 
      string linesToPrint = "";

      // Zero lines sends nothing and returns false.
      if (numberLine != 0)
      {
        linesToPrint = LineToPrint(numberLine, txt);
      }     
      if (numberLine != 0 )
      {
        return SendAndCheckAnswer (out answer, "24" + ";" + numberLine + "$z" + linesToPrint, true, answTimeoutPrinting, false, "InformationLine", true);
      }
      else
      {
        return false;
      }     
    }

    // function which end the bill print well
    private bool EndPrintout(out string answer, int parameter)
    {
      answer = "";
      if (parameter < 0 || parameter > 2)
      {
        Trace.Trc("POSNET-> EndPrintout parameter value must be between 0 to 2 not:{0}", parameter);
        return false;
      }
      return SendAndCheckAnswer(out answer, ("28" + ";" + parameter ) + "$z", true, answTimeoutPrinting, false, "EndPrintout", true);
    }
    

    // NON FISCAL CONTROL SEQUENCE COMMAND

    // A function for starting the text fiscal print. The last sent line of text must be completed by \r.
    private bool PrintStartNotFiscal(out string answer, int reportNumber, int headerNumber)
    {
      return SendAndCheckAnswer(out answer, "0" + ";" + reportNumber + ";" + headerNumber + "$w", true, answTimeoutPrinting, false, "PrintStartNotFiscal", true);
    }
    
    // A function for printing non-fiscal text. Each sent message line must be completed by \r.
    private bool PrintOutNotFiscal(out string answer, int reportNumber, int lineNumber, string lineTxt)
    {
      return SendAndCheckAnswer(out answer, reportNumber + ";" + lineNumber + "$w" + (lineTxt + "\r"), true, answTimeoutPrinting, false, "PrintStartNotFiscal", true);
    }
    
    // a function for ending the non-fiscal printing. 
    private bool EndPrintoutNotFiscal(out string answer, int P2, int P3, int P4, string systemNumber, string txt)
    {
      answer="";
      string linesToPrint="";

        // P2 up to 0xE1 (225), P3 up to 2 and P4 up to 3. Only P3 1 sends the system number before
        // the extra lines.
        if (P2 < 0 || P2 > 0xe1)
      {
        Trace.Trc("POSNET-> End Printout P2 parameter (Report number) value must be between 0 to 225 not:{0}", P2);
        return false;
      }
      if (P3 < 0 || P3 > 2)
      {
        Trace.Trc("POSNET-> End Printout P3 parameter (System number) value must be between 0 to 2 not:{0}", P3);
        return false;
      }
      if (P4 < 0 || P4 > 3)
      {
        Trace.Trc("POSNET-> End Printout P4 parameter (Number of additional line) value must be between 0 to 3 not:{0}", P4);
        return false;
      }

      if (P4 != 0)
      {
        linesToPrint = LineToPrint(P4, txt);
      }
      
      if (P3 == 1)
      {
        return SendAndCheckAnswer(out answer, "1" + ";" + P2 + ";" + P3 + ";" + P4 + "$w" + systemNumber + "\r" + linesToPrint, true, answTimeoutPrinting, false, "EndPrintout", true);
      }
      else
      {
        return SendAndCheckAnswer(out answer, "1" + ";" + P2 + ";" + P3 + ";" + P4 + "$w" + linesToPrint, true, answTimeoutPrinting, false, "EndPrintout", true);
      }         
    }

    // *****************OVERRIDING FUNCTIONS***********************************

    // function which cancel the transaction still opened  
    protected override void VoidOpenBills()
    {
      string answer1;
      ResetVariable();
      LBTREXITCAN(out answer1);
    }
    
    // Description
    // Function excecuted to print the Non fiscal special line 
    // Parameters
    //          
    //          string[] lines  - Information lines  
    //                  int maxLen  - Max length of one line  
    protected override void PrintNonFiscalLines(string[] lines, int maxLen)
    {
    }

    // function which analyse the bill before its opening 
    protected override void PreprocessFiscalNode(XmlNode node)
    {
      bool hasNegArticle = false;
      bool hasNegPrice = false;
      bool isSplited = false;

      // Check if the transaction is splited 
      foreach (XmlNode transactionNode in node.SelectNodes("transaction"))
      {
        // A split-num above 0 marks a split bill.
        if (GetIntNodeValue(transactionNode, "split-num") > 0 )  // if split-num > 0, means that the bill is splited
        {
          isSplited = true; 
        }
      }

      // Check if there is a negative article 
      foreach (XmlNode artCodeNode in node.SelectNodes("trans-item[@type='article']"))
      {
        if (GetDecimalNodeValue(artCodeNode, "quantity") < 0.0M || GetDecimalNodeValue(artCodeNode, "weight") < 0.0M)
        {
          hasNegArticle = true;
        }
        if (GetDecimalNodeValue(artCodeNode, "total-price") < 0.0M)
        {
          hasNegPrice = true;
        } 
      }
      
      if (hasNegArticle == true)
      {
        Owner.MsgError("No negative (storno/void) article allowed for the printer");
        Trace.Trc("No negative (storno/void) article allowed for the printer");
        hasNegArticle = false;
        throw new UnrecoverableFiscalException();
      }     
      else if (hasNegPrice == true)
      {
        Owner.MsgError("No negative article price allowed for the printer");
        Trace.Trc("No negative article price allowed for the printer");
        hasNegPrice = false;
        throw new UnrecoverableFiscalException();
      }
      else if (isSplited == true)
      {
        Owner.MsgError("No split transaction allowed for the printer");
        Trace.Trc("No split transaction allowed for the printer");
        isSplited = false;
        throw new UnrecoverableFiscalException();         
      }
      
    }

    //Description
    // Function excecuted when a fiscal bill is beginning
    // Parameters
    //      XmlNode node - Source node wiht fiscal bill data 
    //      string voidCode - If this is a void bill it cotains the transaction number of the original transaction (Storno)
    //      int transNum - System number of the bill 
    //      int logoIndex - Optional logo index (not used for now)
    protected override void OpenFiscalBill(XmlNode node, string voidCode, int transNum, int logoIndex)
    {
      string answ1;
      int num = GetIntNodeValue(node, "cashier/code");
      VoidOpenBills();
      ResetVariable();

      // Cash registrer variable = tillData.Code
      cashRegisterString = Owner.TillData.Code.ToString();      
      // Operator  + Operator code = cashier/code ADAPTED for printer shop code
      operatorString = num.ToString() + ";" + Owner.ShopData.Code; 
      // transaction num 
      transNumString = transNum.ToString();
      LBTRSHDR(out answ1, 0, 0, "", "", "");
    }

    protected override void PrintText(string text, FiscalPrinterBase.FontAttributes attributes)
    {
    }

    // Description
    // Function excecuted to print a one article line 
    // Parameters
    //          XmlNode node - Source node wiht fiscal bill data 
    //          string description - Article description ( Human readable and translated)
    //          string quantityDescription - Article quantity description (Human readable and translated)
    //          decimal quantity - Article quantity (will be 0 on weighted)
    //          decimal weight - Weight of the article (will be 0 on not-weighted article)
    //          decimal unitAmount - Unit price of the article 
    //          decimal totalPrice - Total price - should be equil to price * quantity OR weight
    //          decimal discountAmount - If this is a discount for the article it contains the discount amounth (should be negative)
    //          decimal vatPercent  - The percentagerate of the used VAT for the article
    [Obsolete]
    protected override void PrintArticle(XmlNode node, string description, string quantityDescription,
      decimal quantity, decimal weight, decimal unitAmount, decimal totalPrice,
      decimal discountAmount, decimal vatPercent)
    {
      string answer;
      string quantityPrinter="";

      // A weighed article prints its weight as the quantity; otherwise the piece count is used.
      if (weight != 0)
      {
        quantityPrinter = weight.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
      }
      else
      {
        quantityPrinter = quantity.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
      }

      // A negative discountAmount goes as discount type 1 and raises totalDiscount. A positive one
      // goes as type 3 and lowers it. CloseFiscalBill later takes totalDiscount off the total.
      if (discountAmount < 0)
      {
        LBTRSLN(out answer, 2, lineNumberArticle, 1, description, quantityPrinter, 'P',unitAmount, totalPrice, Math.Abs(discountAmount), vatPercent);
        totalDiscount += Math.Abs(discountAmount); // We must write positive on the future ADD function
      }  
      else if (discountAmount > 0)
      {
        LBTRSLN(out answer, 2, lineNumberArticle, 3, description, quantityPrinter, 'P',unitAmount, totalPrice, Math.Abs(discountAmount), vatPercent);
        totalDiscount -= Math.Abs(discountAmount);
      }      
      else
      {
        LBTRSLN(out answer, 1, lineNumberArticle, description, quantityPrinter, 'P', unitAmount, totalPrice, vatPercent);
      }     

      // lineNumberArticle counts every article, including the ones LBTRSLN skips for a zero price.
      lineNumberArticle++;
      totalAmount += totalPrice;
    }

    // Description
    // Function excecuted to print a one article line (returned)
    // Parameters
    //          XmlNode node - Source node wiht fiscal bill data 
    //          string description - Article description ( Human readable and translated)
    //          string quantityDescription - Article quantity description (Human readable and translated)
    //          decimal quantity - Article quantity (will be 0 on weighted)
    //          decimal weight - Weight of the article (will be 0 on not-weighted article)
    //          decimal unitAmount - Unit price of the article 
    //          decimal absoluteTotalPrice - Total price - should be equil to price * quantity OR weight (should be positive)
    //          decimal discountAmount - If this is a discount for the article it contains the discount amounth (should be negative)
    //          decimal vatPercent  - The percentagerate of the used VAT for the article
    [Obsolete]
    protected override void PrintReturnedArticle(XmlNode node, string description, string quantityDescription,
      decimal quantity, decimal weight, decimal unitAmount, decimal absoluteTotalPrice,
      decimal discountAmount, decimal vatPercent)
    {
      string answer="";
      string quantityPrinter="";

      if (weight != 0.0M)
      {
        quantityPrinter = Math.Abs(weight).ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
      }
      else
      {
        quantityPrinter = Math.Abs(quantity).ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
      }

      // Return for articles will be in the description as "-1"
      if (description.StartsWith("-1"))
      {
        description = "1" + description.Substring(2);
      }

      if (discountAmount > 0.0M)
      {
        LBTRSLN(out answer, 2, 0, 1, description, quantityPrinter, 'P', Math.Abs(unitAmount), absoluteTotalPrice, Math.Abs(discountAmount), vatPercent);
        totalDiscount -= Math.Abs(discountAmount);        
      }  
      else if (discountAmount < 0.0M)
      {
        LBTRSLN(out answer, 2, 0, 3, description, quantityPrinter, 'P', Math.Abs(unitAmount), absoluteTotalPrice, Math.Abs(discountAmount), vatPercent);
        totalDiscount += Math.Abs(discountAmount);        
      }      
      else
      {
        LBTRSLN(out answer, 1, 0, description, quantityPrinter, 'P', Math.Abs(unitAmount), absoluteTotalPrice, vatPercent);
      }  

      lineNumberArticle++;
      totalAmount -= absoluteTotalPrice;
    }

    // Description
    // Function excecuted to print a one discount line 
    // Parameters
    //          XmlNode node - Source node wiht fiscal bill data 
    //          string description - discount description ( Human readable and translated)
    //          decimal totalPrice - Total discount  - should be positive
    protected override void PrintDiscount(XmlNode node, string description, decimal totalPrice)
    {
      return;
    }

    // Description
    // Function excecuted to print a one supplement line 
    // Parameters
    //          XmlNode node - Source node wiht fiscal bill data 
    //          string description - supplement description ( Human readable and translated)
    //          decimal totalPrice - Total supplement - should be positive
    protected override void PrintSupplement(XmlNode node, string description, decimal totalPrice)
    {
      return;
    }

    // Description
    // Function excecuted to print a one discount line 
    // Parameters
    //          XmlNode node - Source node wiht fiscal bill data 
    //          string type - Type of the payment (should be translated to FISCAL_PAYMENT_XXX)
    //          string description - payment description (Human readable and translated)
    //          decimal amount - Total payment 
    protected override void PrintPayment(XmlNode node, string type, string description, decimal amount)
    {
      switch (type)
      {
          case "cash": 
            if (amount > 0.0M)
          {              
            paymentForms = paymentForms + "0" + ";";
            // Only cash counts in totalAmountGiven, and only cash sets statePayment; both feed the
            // closing parameters.
            totalAmountGiven += amount;
            statePayment = true;
          }
          break; 
          case "creditcard":
            paymentForms = paymentForms + "1" + ";";            
          break;
          case "cheque":
            paymentForms = paymentForms + "2" + ";";
          break;          
          case "voucher":
            paymentForms = paymentForms + "3" + ";";
          break;            
          case "currency":
            paymentForms = paymentForms + "4" + ";";
          break;
          case "debitor":
            paymentForms = paymentForms + "5" + ";";
          break;          
          default:
            paymentForms = paymentForms + "4" + ";";
          break;
      }
      // Names and values are added only for positive amounts, so paymentNumber counts positive
      // payments only. The value uses the invariant format, with '.' as the decimal point.
      if (amount > 0.0M)
      {
        paymentName = paymentName + description + "\r";
        paymentValue = paymentValue + amount.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "/";
        paymentNumber ++;
      }
    }
    
    protected override void PrintVATCode(string vatCode) 
    {
    }

    // Description
    // Function excecuted when a fiscal bill is closing
    // Expected return value
    //          int wich contains the fiscal bill number
    protected override int CloseFiscalBill()
    {
      string answ1;
      Trace.Trc("{0}: CloseFiscalBill", fiscalPrinterName);
      totalAmount -= totalDiscount;      
      
      // The four branches differ only in Pfn (1 for one payment, paymentNumber for more) and in
      // Pg, which is 1 when cash was taken.
      if (paymentNumber == 1)
      {
        if (statePayment == true)
        {
          LBTRXEND1(out answ1, 0, 0, 0, 0, 0, 1, 1, 1, 0, 0, 1, paymentForms, 0, 
                    cashRegisterString, operatorString, transNumString, "", "", 
                    totalAmount , 0.0M, 0.0M, totalAmountGiven, 0.0M, paymentName, paymentValue); // print form of payment and close the transaction          
        }
        else
        {
          LBTRXEND1(out answ1, 0, 0, 0, 0, 0, 1, 1, 1, 1, 0, 0, paymentForms, 0, 
                    cashRegisterString, operatorString, transNumString, "", "", 
                    totalAmount , 0.0M, 0.0M, totalAmountGiven, 0.0M, paymentName, paymentValue); // print form of payment and close the transaction 

        }
      }      
      else
      {
        if (statePayment == true)
        {
          LBTRXEND1(out answ1, 0, 0, 0, 0, 0, 1, 1, 1, paymentNumber, 0, 1, paymentForms, 0, 
                    cashRegisterString, operatorString, transNumString, "", "", 
                    totalAmount , 0.0M, 0.0M, totalAmountGiven, 0.0M, paymentName, paymentValue);// print form of payment and close the transaction 
        }
        else
        {
          LBTRXEND1(out answ1, 0, 0, 0, 0, 0, 1, 1, 1, paymentNumber, 0, 0, paymentForms, 0, 
                    cashRegisterString, operatorString, transNumString, "", "", 
                    totalAmount , 0.0M, 0.0M, totalAmountGiven, 0.0M, paymentName, paymentValue);// print form of payment and close the transaction 
        }       
      }    
      Trace.Trc("{0}: Bill number {1}", fiscalPrinterName, transNumString);      
      
      // The receipt number is read back from format 23: field 16 once the 3 leading characters are
      // removed. A missing or non-numeric field throws.
      LBFSTRQ(out answ1, 23);
      string[] messages = new string[25];
      ReturnDataFromFrame(out messages, answ1, 3);
      return Convert.ToInt32(messages[16]);
    }

    // Description
    // Function excecuted when setting system date and time
    protected override void SetDateTime()
    {
      string answer;
      DateTime now = DateTime.Now;
      LBSETCK(out answer, now, "", "");
    }

    // Description
    // Function excecuted for the EndOfDay fiscal operation
    // Expected return value
    //          FiscalPrinterClosingData containing the data to be written in fiscal log
    public override Devices.SharedInterfaces.FiscalPrinterClosingData EndOfDayClosing()
    {
      string answ1;
      string[] messages = new string[30];

      int numFiscalBill = 0;

      decimal VatA = 0.0M;
      decimal VatB = 0.0M;
      decimal VatC = 0.0M;
      decimal VatD = 0.0M;
      decimal VatE = 0.0M;
      decimal VatF = 0.0M;
      decimal VatG = 0.0M;

      decimal totalizerVatA = 0.0M;
      decimal totalizerVatB = 0.0M;
      decimal totalizerVatC = 0.0M;
      decimal totalizerVatD = 0.0M;
      decimal totalizerVatE = 0.0M;
      decimal totalizerVatF = 0.0M;
      decimal totalizerVatG = 0.0M;

      decimal totalizerTotal = 0.0M;

      string snAsString = "";
      

      Trace.Trc("{0}: EndOfDayClosig", fiscalPrinterName);

      // Format 23 fields: 9 to 15 are rates A to G, 16 the receipt count, 17 to 23 the totalizers
      // from G back to A, and 25 starts with the 11-character serial number. Every field must be
      // there and be numeric, or Convert throws.
      LBFSTRQ(out answ1, 23);
      ReturnDataFromFrame(out messages, answ1, 3);
      
      Trace.Trc("{0}: EndOfDayClosig", fiscalPrinterName);      

      VatA = Convert.ToDecimal(messages[9], System.Globalization.NumberFormatInfo.InvariantInfo);    
      Trace.Trc("Value of VAT A: {0}", VatA); 
      VatB = Convert.ToDecimal(messages[10], System.Globalization.NumberFormatInfo.InvariantInfo);    
      Trace.Trc("Value of VAT B: {0}", VatB); 
      VatC = Convert.ToDecimal(messages[11], System.Globalization.NumberFormatInfo.InvariantInfo);    
      Trace.Trc("Value of VAT C: {0}", VatC);     
      VatD = Convert.ToDecimal(messages[12], System.Globalization.NumberFormatInfo.InvariantInfo);    
      Trace.Trc("Value of VAT D: {0}", VatD);       
      VatE = Convert.ToDecimal(messages[13], System.Globalization.NumberFormatInfo.InvariantInfo);    
      Trace.Trc("Value of VAT E: {0}", VatE);      
      VatF = Convert.ToDecimal(messages[14], System.Globalization.NumberFormatInfo.InvariantInfo);    
      Trace.Trc("Value of VAT F: {0}", VatF);      
      VatG = Convert.ToDecimal(messages[15], System.Globalization.NumberFormatInfo.InvariantInfo);    
      Trace.Trc("Value of VAT G: {0}", VatG);
      
      numFiscalBill = Convert.ToInt32(messages[16]);
      Trace.Trc("Number of fiscal bill printed: {0}", numFiscalBill);

      totalizerVatG = Convert.ToDecimal(messages[17], System.Globalization.NumberFormatInfo.InvariantInfo);
      Trace.Trc("Totalizer of VAT A: {0}", totalizerVatG); 
      totalizerVatF = Convert.ToDecimal(messages[18], System.Globalization.NumberFormatInfo.InvariantInfo);
      Trace.Trc("Totalizer of VAT B: {0}", totalizerVatF); 
      totalizerVatE = Convert.ToDecimal(messages[19], System.Globalization.NumberFormatInfo.InvariantInfo);
      Trace.Trc("Totalizer of VAT C: {0}", totalizerVatE); 
      totalizerVatD = Convert.ToDecimal(messages[20], System.Globalization.NumberFormatInfo.InvariantInfo);
      Trace.Trc("Totalizer of VAT D: {0}", totalizerVatD); 
      totalizerVatC = Convert.ToDecimal(messages[21], System.Globalization.NumberFormatInfo.InvariantInfo);
      Trace.Trc("Totalizer of VAT E: {0}", totalizerVatC); 
      totalizerVatB = Convert.ToDecimal(messages[22], System.Globalization.NumberFormatInfo.InvariantInfo);
      Trace.Trc("Totalizer of VAT F: {0}", totalizerVatB); 
      totalizerVatA = Convert.ToDecimal(messages[23], System.Globalization.NumberFormatInfo.InvariantInfo);
      Trace.Trc("Totalizer of VAT G: {0}", totalizerVatA);

      // The collected amount is the sum of all seven VAT totalizers; discounts and refunds are
      // reported as 0.
      totalizerTotal = totalizerVatA + totalizerVatB + totalizerVatC + totalizerVatD + totalizerVatE + totalizerVatF + totalizerVatG;
      Trace.Trc("Total CASH: {0}", totalizerTotal);
      
      snAsString = messages[25].Substring(0, 11);
      Trace.Trc("Serial number of printer: {0}", snAsString);
	
      Devices.SharedInterfaces.FiscalPrinterClosingData rs = new Devices.SharedInterfaces.FiscalPrinterClosingData();
      rs.CollectedAmount = totalizerTotal;
      rs.DiscountsAmount = 0.0M;
      rs.RefundsAmount = 0.0M;
      rs.SerialNumber = snAsString;
      rs.FiscalBillsPrinted = numFiscalBill;

      // The totals are read before the daily report is printed. After it, the header and clock are
      // sent again.
      LBDAYREP(out answ1, 1, DateTime.Now, "", "");  
      SetBillHeader();     
      SetDateTime();
    
      return rs;
    }

    // Description
    // Function excecuted for the EJ report for a period of time
    public override void PrintEJByDate(DateTime dateFrom, DateTime dateTo)
    {
      // Not Implemented, not permited from the protocol
    }

    
    // Description
    // Function excecuted for the EJ report for a Closures 
    public override void PrintEJByClosureNumber(int numFrom, int numTo)
    {
      // Not Implemented, not permited from the protocol
    }

    
    // Description
    // Function excecuted for the fiscal report for a period of time
    public override void PrintFiscalReportByDate(DateTime dateFrom, DateTime dateTo)
    {
      // Not Implemented, not permited from the protocol
    }

    // Description
    // Function excecuted for the fiscal report for a Closures
    public override void PrintFiscalReportByClosureNum(int numFrom, int numTo)
    {
      // Not Implemented, not permited from the protocol
    }

    // Description
    // Function excecuted for the OpenFiscalDay of printer
    public override bool OpenFiscalDay(DbOperator currentOperator)
    {
      string answer;
      string[] messages = new string[30];
      answer = "";
      decimal[] vat = new decimal[7];
      
      LBFSTRQ(out answer, 23);
      ReturnDataFromFrame(out messages, answer, 3);
      // checking if the vat set in the printer is the same in the db. 
      for ( int i = 0; i < 7; i++ )
      {
        vatvalue[i] = Owner.Vats[i].Percent;
        vat[i] = Convert.ToDecimal(messages[9 + i], System.Globalization.NumberFormatInfo.InvariantInfo);
      }

      // check if there is a difference between the values DB and printer
      for ( int i = 0; i < 7; i++ )
      {       
        // One differing rate is enough to reprogram all seven at once with today's date.
        if (vat[i] != vatvalue[i])
        {
          LBSETVAT(out answer, 7, DateTime.Now, vatvalue, "", "");
          break;
        }
      }

      //checking if he header is defined to be set in the printer
      if ( string.IsNullOrEmpty(Owner.TillData.BillHeader) )
      {
        Trace.Trc("POSNET : Bill header not present!");
        printerTillHeader = LineToPrint(5,"Header not set in Admin!");   
      }
      else
      {
        printerTillHeader = LineToPrint(5,Owner.TillData.BillHeader);   
      }
      return true;
    }

    protected override void SetBillHeader()
    {  
      // Nothing is sent until OpenFiscalDay has prepared a header.
      if (string.IsNullOrEmpty(printerTillHeader))
      {
        return;
      }
      string answer;
      LBSETHDR(out answer, 5, printerTillHeader, "", "");
    }

    // function that return the number of drawer in the printer
    public int NumDrawers
    {
      get {return numDrawers; }
    }

    // function to ask the state of the printer 
    public bool IsOpen()
    {      
      // Always reports the drawer as closed.
      return false;
    }
    
    // function that open the drawer 
    void IDrawer.Open(int drawerNum)
    {
      // The drawer is opened through the display command with parameter 1; drawerNum is not used.
      string answer; 
      LBDSP(out answer, 1, "");
    }

    void IDrawer.Close()
    {
    }
    

    #region POSNET FUNCTIONS

    // funtion which retreive the answer message 
    private bool GetFrame(out string answ, int timeout, bool control)
    {
      answ = "";
      byte firstCharReceived;

      if (!port.WaitFor(out firstCharReceived, timeout, 0x1B))
      {
        Trace.Trc("{0}: No answer (ESC)", fiscalPrinterName);
        return false;
      }
      
      if (!port.WaitFor(out firstCharReceived, timeout, 0x50))
      {
        Trace.Trc("{0}: No answer (ESC)", fiscalPrinterName);
        return false;
      }        

      // Reads up to the ESC that opens the trailer; the backslash is then waited for separately.
      if (!port.Read(out answ, timeout, terminators))
      {
        Trace.Trc("{0}->Incomplete answer '{1}'", fiscalPrinterName, answ);
        return false;
      }
            
      if (!port.WaitFor(out firstCharReceived, timeout, 0x5C))
      {
        Trace.Trc("{0}: Not received final characters answer (\\)", fiscalPrinterName);
        return false;
      }

      Trace.Trc("POSNET-->{0}", answ);

      // With control set, the last two characters are the printer's checksum in upper-case hex. It
      // is checked against 0xFF XORed with every byte before them.
      if(control) // if there control
      {
        if (answ.Length < 2)
        {
          Trace.Trc("{0}->Answer without control bytes '{1}'", fiscalPrinterName, answ);
          return false;
        }
        byte control1 = 0xFF;
        string controlCommand="";
        string controlPrinter="";

        controlCommand = answ.Substring(answ.Length - 2, 2);     // control bytes
        byte[] resultByte = port.TextEncoder.GetBytes(answ);

        for (int i = 0; i < resultByte.Length - 2; i++)    
        {
          control1 = (byte)(control1 ^ resultByte[i]);           
        }
        controlPrinter = string.Format("{0:X2}", control1);

        if (controlCommand == controlPrinter)
        {
          return true;
        }
        else
        {
          Trace.Trc("POSNET Error on the message sent, check was:{0}, instead of: {1}", control1, controlPrinter);
          return false;
        }                
      }
      else
      {
        return true;
      }     
    }

    // send incomplete command
    private bool SendCommand (string command, bool control)
    {
      byte control1 = 0xFF; // control bytes
      string strControl="";
      string messageToSend="";
      port.ClearBuffers();

      if (control)
      {
        byte[] resultByte = port.TextEncoder.GetBytes(command); 
        for (int i = 0; i < resultByte.Length; i++)
        {
          // Code page 437 has one byte per character, so resultByte[i] lines up with command[i].
          // Polish letters in mazoviaConversion are replaced by their Mazovia byte before the
          // checksum is taken. Characters outside the table keep their code page 437 byte.
          if (resultByte[i] > 0x7F)
          {
            object obj = mazoviaConversion[command[i]];
            if (obj != null)
            {
              resultByte[i] = (byte)(int)obj;
            }
          }
        }
        for (int i = 0; i < resultByte.Length; i++)    
        {
          control1 = (byte)(control1 ^ resultByte[i]);           
        }
        strControl = string.Format("{0:X2}", control1);
      }

      if (control)
      {
        // Only the checksum uses the Mazovia bytes; the text itself is sent through the port's
        // code page 437 encoder.
        messageToSend = "\u001B" + "P" + command + strControl + "\u001b" + "\\";
      }
      else
      {
        messageToSend = "\u001B" + "P" + command + "\u001b" + "\\";
      }

      Trace.Trc("POSNET<--{0}" , command);
      if (port.Send(messageToSend))
      {  
        return true;
      }
      else
      {
        return false;
      }
    }
    #endregion

    #region POSNET VARIABLE
    Hashtable mazoviaConversion;
    #endregion    
  }
}
