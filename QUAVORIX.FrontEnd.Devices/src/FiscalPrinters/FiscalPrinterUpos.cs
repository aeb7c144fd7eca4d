/*
 * Drives a serial-port fiscal printer for the base fiscal printer's bill, report and end-of-day
 * hooks, and also serves as its cash drawer and (inactive) customer display. Every packet starts
 * with 0x1B plus MFB and ends with 0x1B plus MFE. SendFiscalCommand sends text commands of up to
 * three fields and waits for ACK or NAK. Queries go through SendAndGet and ReadAnswer, which read
 * a reply with a length prefix. The constructor checks the firmware, syncs the clock and registers
 * the device, then InitPrinter voids pending state and caches VAT rates, header and serial number.
 * During a bill, TotalAmount collects each line's value and is sent as the payment total on close,
 * while a rejected command fetches the printer's error text and throws
 * UnrecoverableFiscalException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.Configuration;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using Trace = QUAVORIX.Core.Debug.Trace;

namespace QUAVORIX.FrontEnd.Devices.FiscalPrinters
{
    public class FiscalPrinterUpos : FiscalPrinterBase, IDrawer, IDisplay
    {
        /// <summary>
        /// Serial link used by every exchange; it is built with a code page 852 encoder, which
        /// encodes the first field of fiscal commands and header lines, and is closed by the
        /// finalizer.
        /// </summary>
        private SerialPort Port;
        /// <summary>
        /// Read from the "Drawers" setting (default "0") only when the firmware check passes,
        /// otherwise it stays 0; a positive value registers this object as a drawer and NumDrawers
        /// reports it.
        /// </summary>
        private readonly int NumberDrawers;

        /// <summary>
        /// Frame markers: packets open with 0x1B followed by MFB and close with 0x1B followed by
        /// MFE; 0x1B followed by MFB1 or MFB2 starts the second or third field of a fiscal command,
        /// and showBytes prints these four by name.
        /// </summary>
        private const byte MFB = 128;
        private const byte MFE = 131;
        private const byte MFB1 = 129;
        private const byte MFB2 = 130;

        /// <summary>
        /// Running total of the open bill: OpenFiscalBill, VoidAll and CloseFiscalBill reset it,
        /// sales and supplements add, returns and discounts subtract. Example: an article of 10
        /// with discountAmount -2 adds 8, then a supplement of 1 makes 9, which CloseFiscalBill
        /// sends as the payment amount.
        /// </summary>
        private decimal TotalAmount;

        public override bool NearPaperEnd
        {
            get
            {
                // Queries the printer on every read; when the status cannot be read after retries
                // the status is null and the property reports false. The bool result is ignored
                // because a near-end paper alone already makes CheckPrinterStatus return false.
                CheckPrinterStatus(out PrinterFisicalStatus _status);
                return _status != null && _status.PaperNearEnd;
            }
        }

        /// <summary>
        /// Header text last read from or written to the printer; OpenFiscalDay compares it with the
        /// till's bill header to skip rewriting an unchanged header, and SetBillHeader resends it.
        /// </summary>
        private string printerTillHeader = "";
        private static readonly char[] ReturnLine = { '\r', '\n' };
        /// <summary>
        /// Seven slots filled by GetVatRates: indexes 0 to 5 hold rates as percent, or -2 where the
        /// printer reports "????", and index 6 holds a rate or -1 for "====". ReturnVatCode maps
        /// slot index i to the letter A plus i.
        /// </summary>
        private readonly decimal[] Vatvalue = new decimal[7];
        /// <summary>
        /// Set by InitPrinter, where an empty value aborts initialisation, and copied into the
        /// end-of-day closing data.
        /// </summary>
        private string PrinterSerialNumber = "";

        #region Init

        /// <summary>
        /// Construction order matters: the firmware check is the first exchange, and when it fails
        /// the object stays disabled with no drawer, display or init. Otherwise InitPrinter runs
        /// after Enabled is set and the drawer is registered, so its UnrecoverableFiscalException
        /// leaves the constructor after those registrations.
        /// </summary>
        public FiscalPrinterUpos(DevManager owner, IniValue param, string deviceName) : base(owner)
        {
            Name = $"Upos.{deviceName}";
            Port = new SerialPort(param.ValueOf("Port"), $"Fiscal printer {Name}", SerialPort.Handshaking.None)
            {
                TextEncoder = Encoding.GetEncoding(852) // To print European characters in Poland
            };
            if (CheckFirmwareVersion())
            {
                SetPrinterDateTime();
                // int.Parse throws FormatException for a non-numeric "Drawers" value, which aborts
                // construction after the clock has been set.
                NumberDrawers = int.Parse(param.ValueOf("Drawers", "0"));
                if (NumberDrawers > 0)
                {
                    Log($"Added drawer on printer");
                    Owner.AddDrawer(this);
                }
                Enabled = true;
                InitPrinter();
                Owner.AddDisplay(this);
            }
        }

        /// <summary>
        /// Finalizer releases the serial port if construction created it; the field is cleared
        /// afterwards.
        /// </summary>
        ~FiscalPrinterUpos()
        {
            if (Port != null)
            {
                Port.Close();
            }
            Port = null;
        }

        /// <summary>
        /// Brings the printer to a known state: VoidAll cancels any open bill and zeroes
        /// TotalAmount, then the paper is cut and maxTextLength is fixed at 42 for LineToPrint.
        /// Each later step must succeed or initialisation throws.
        /// </summary>
        private void InitPrinter()
        {
            VoidAll();
            CutPaper();
            maxTextLength = 42;

            // Only logs problems here; the result is ignored, so a near-end paper or open cover
            // does not stop initialisation.
            CheckPrinterStatus(out PrinterFisicalStatus _status);

            if (!GetVatRates())
            {
                throw new UnrecoverableFiscalException();
            }

            // The header is kept exactly as returned, line breaks included, so OpenFiscalDay's
            // comparison is a plain string match.
            if (!GetHeaders(out printerTillHeader))
            {
                throw new UnrecoverableFiscalException();
            }

            if (!SetDisplayToDateAndTime())
            {
                throw new UnrecoverableFiscalException();
            }

            PrinterSerialNumber = GetSerialNumber();
            if (PrinterSerialNumber == "")
            {
                throw new UnrecoverableFiscalException();
            }
        }

        #endregion Init

        #region ClassImplementation

        protected override void PrintNonFiscalLines(string[] lines, int maxLen)
        {
            // There is no need to print the non fiscal lines since they will be saved in the EJ file
        }

        /// <summary>
        /// Recovery path with the same void-and-cut as initialisation, then the printer display
        /// goes back to date and time; CutPaper throws on a NAK.
        /// </summary>
        protected override void VoidOpenBills()
        {
            VoidAll();
            CutPaper();
            SetDisplayToDateAndTime();
        }

        /// <summary>
        /// Opens a bill: a failed status check throws before anything is sent. Till code and
        /// cashier are pushed first because the printer stamps the bill with them, then TotalAmount
        /// is reset and "C" is sent.
        /// </summary>
        protected override void OpenFiscalBill(XmlNode node, string voidCode, int transNum, int logoIndex)
        {
            string cashier = GetStringNodeValue(node, "cashier/description");

            if (!CheckPrinterStatus(out PrinterFisicalStatus _status))
            {
                throw new FiscalException(Trl.T("Unable to Open Fiscal Bill"));
            }

            // The returned bool is ignored; a till/operator mismatch that the printer rejects does
            // not stop the bill from opening.
            UpdateTillCodeAndOperatorDescription(Owner.TillData.Code.ToString(), cashier);

            TotalAmount = 0;

            if (!SendFiscalCommand("C"))
            {
                ShowErrorAndTraceTheMessage("Open Fiscal Bill");
            }
        }

        protected override void PrintText(string text, FontAttributes attributes)
        {
            // There is no need to print the texts since they will be saved in the EJ file
        }

        /// <summary>
        /// Fetches the printer's last error twice, the local-language text for the user and the
        /// English text for the trace, and always throws, so callers never continue past a rejected
        /// command.
        /// </summary>
        private void ShowErrorAndTraceTheMessage(string methodCaller)
        {
            LogError(GetPrinterError(false));
            Trc("{0}: {1}", methodCaller, GetPrinterError(true));
            throw new UnrecoverableFiscalException();
        }

        /// <summary>
        /// Sells one line; a zero total is only logged, so nothing is sent and TotalAmount is
        /// unchanged. A failed status check throws before the sale.
        /// </summary>
        [Obsolete]
        protected override void PrintArticle(XmlNode node, string description, string quantityDescription, decimal quantity, decimal weight, decimal unitAmount, decimal totalPrice, decimal discountAmount, decimal vatPercent)
        {
            if (!CheckPrinterStatus(out PrinterFisicalStatus _status))
            {
                throw new FiscalException(Trl.T("Unable to print article"));
            }

            if (totalPrice == 0)
            {
                LogError(Trl.T("This printer cannot print article with price = 0"));
                return;
            }

            // Weight takes precedence over quantity whenever it is non-zero.
            decimal totalqt = weight != 0 ? weight : quantity;

            // Quantity text follows a 0x00 separator: by default "1 * total", but a whole quantity
            // sends "qty * unit price". Example: quantity 3 and unitAmount 2.50 send "3 * 2.50";
            // weight 0.75 with total 3 stays "1 * 3". Numbers use the current culture's
            // formatting, and Convert.ToInt32 throws OverflowException outside the int range.
            string unitquantity = "\0" + 1.ToString() + " * " + totalPrice.ToString();
            if (totalqt - Convert.ToInt32(totalqt) == 0)
            {
                unitquantity = "\0" + totalqt.ToString() + " * " + unitAmount.ToString();
            }
            // A non-empty quantity description is placed on its own line after the quantity text.
            if (quantityDescription != "")
            {
                quantityDescription = "\n\r" + quantityDescription;
            }

            // Field one is "D", the description cut to 40 characters and the quantity text; field
            // two is "a" plus the total; field three is the VAT letter from the cached rates.
            if (!SendFiscalCommand("D" + CheckLenght(description, 40) + unitquantity + quantityDescription, "a" + totalPrice.ToString(), ReturnVatCode(vatPercent)))
            {
                ShowErrorAndTraceTheMessage("Print Article - Sell Article");
            }
            if (discountAmount != 0)
            {
                // Discount line uses "d", the same description and the "A" field with the absolute
                // discount, so the sign of discountAmount never reaches the printer here.
                if (!SendFiscalCommand("d" + CheckLenght(description, 40) + "\0a", "A" + Math.Abs(discountAmount).ToString(), ReturnVatCode(vatPercent)))
                {
                    ShowErrorAndTraceTheMessage("Print Article - Discount");
                }
            }
            // The signed discount is added, so discountAmount -2 on a total of 10 adds 8.
            TotalAmount = TotalAmount + totalPrice + discountAmount;
        }

        /// <summary>
        /// Mirror of PrintArticle for returns: zero totals are skipped and the amount field starts
        /// with "c" instead of "a". The discount uses "U" with discountAmount as passed, not its
        /// absolute value.
        /// </summary>
        [Obsolete]
        protected override void PrintReturnedArticle(XmlNode node, string description, string quantityDescription, decimal quantity, decimal weight, decimal unitAmount, decimal absoluteTotalPrice, decimal discountAmount, decimal vatPercent)
        {
            if (!CheckPrinterStatus(out PrinterFisicalStatus _status))
            {
                throw new FiscalException(Trl.T("Unable to print the returned article"));
            }

            if (absoluteTotalPrice == 0)
            {
                LogError(Trl.T("This printer cannot print article with price = 0"));
                return;
            }

            decimal totalqt = weight != 0 ? weight : quantity;

            // For a return, the whole-quantity case sends qty * unit price. The amount field "c"
            // carries the negated total.
            string unitquantity = "\0" + (-1).ToString() + " * " + absoluteTotalPrice.ToString();
            // For a whole quantity the positive count and unit price replace the "-1 * total"
            // text. Example: weight 0.5 with absoluteTotalPrice 4 keeps "-1 * 4", while quantity 2
            // at 3.00 sends "2 * 3.00".
            if (totalqt - Convert.ToInt32(totalqt) == 0)
            {
                unitquantity = "\0" + totalqt.ToString() + " * " + unitAmount.ToString();
            }
            if (quantityDescription != "")
            {
                quantityDescription = "\n\r" + quantityDescription;
            }

            if (!SendFiscalCommand("D" + CheckLenght(description, 40) + unitquantity + quantityDescription, "c" + (-1 * absoluteTotalPrice).ToString(), ReturnVatCode(vatPercent)))
            {
                ShowErrorAndTraceTheMessage("Print Returned Article - Sell Article");
            }
            if (discountAmount != 0)
            {
                if (!SendFiscalCommand("d" + CheckLenght(description, 40) + "\0a", "U" + discountAmount.ToString(), ReturnVatCode(vatPercent)))
                {
                    ShowErrorAndTraceTheMessage("Print Returned Article - Discount");
                }
            }
            // Return lowers the bill total by the price plus the signed discount. Example:
            // absoluteTotalPrice 5 and discountAmount -1 lower it by 4.
            TotalAmount = TotalAmount - (absoluteTotalPrice + discountAmount);
        }

        /// <summary>
        /// Bill-level discount: a description longer than 24 characters is reported to the user but
        /// still cut and sent. The amount goes out as passed and is subtracted from TotalAmount.
        /// </summary>
        protected override void PrintDiscount(XmlNode node, string description, decimal totalPrice)
        {
            if (!CheckPrinterStatus(out PrinterFisicalStatus _status))
            {
                throw new FiscalException(Trl.T("Unable to print the discount"));
            }

            if (description.Length > 24)
            {
                LogError(Trl.T("Discount description lenght cannot be more then 24 characters: {0}", description));
            }

            description = CheckLenght(description, 24);

            // Single-field command: "S", a space, the description, a space and the amount text.
            if (!SendFiscalCommand("S " + description + " " + totalPrice.ToString()))
            {
                ShowErrorAndTraceTheMessage("Print Discount");
            }
            TotalAmount -= totalPrice;
        }

        /// <summary>
        /// Uses the same "S" command as PrintDiscount, with no length limit on the description, and
        /// adds the amount to TotalAmount instead of subtracting it.
        /// </summary>
        protected override void PrintSupplement(XmlNode node, string description, decimal totalPrice)
        {
            if (!CheckPrinterStatus(out PrinterFisicalStatus _status))
            {
                throw new FiscalException(Trl.T("Unable to print the supplement"));
            }

            if (!SendFiscalCommand("S " + description + " " + totalPrice.ToString()))
            {
                ShowErrorAndTraceTheMessage("Print Supplement");
            }
            TotalAmount += totalPrice;
        }

        protected override void PrintPayment(XmlNode node, string paymentType, string description, decimal amount)
        {
            // There is no need to print the payments since they will be saved in the EJ file
        }

        protected override void PrintVATCode(string vatCode)
        {
            // There is no need to print the vatCode since they will be saved in the EJ file
        }

        /// <summary>
        /// Closes the bill and returns 1 on every path that does not throw. A zero TotalAmount is
        /// not sent as a payment: the printer memory is voided instead. Otherwise "T" with the
        /// total is followed by "E".
        /// </summary>
        protected override int CloseFiscalBill()
        {
            if (!CheckPrinterStatus(out PrinterFisicalStatus _status))
            {
                throw new FiscalException(Trl.T("Unable to Close the fiscal bill"));
            }

            if (TotalAmount == 0)
            {
                LogError(Trl.T("This printer cannot close a transaction with amount to pay = 0"));
                //Void bill to empty the internal memory of the printer.
                VoidAll();
                return 1;
            }

            // Third field is null, so only the "a" amount field follows "T".
            if (!SendFiscalCommand("T", "a" + TotalAmount.ToString(), null))
            {
                ShowErrorAndTraceTheMessage("Close Fiscal Bill - Total amount");
            }
            if (!SendFiscalCommand("E"))
            {
                ShowErrorAndTraceTheMessage("Close Fiscal Bill - Close transaction");
            }

            // Display reset and total clearing happen only after both commands are acknowledged,
            // because a NAK throws from ShowErrorAndTraceTheMessage first.
            SetDisplayToDateAndTime();
            TotalAmount = 0;

            return 1;
        }

        /// <summary>
        /// Electronic journal report by date range: the start date follows "pSd" in field one and
        /// the end date fills field two, both formatted as dd-MM-yy.
        /// </summary>
        public override void PrintEJByDate(DateTime dateFrom, DateTime dateTo)
        {
            if (!CheckPrinterStatus(out PrinterFisicalStatus _status))
            {
                throw new FiscalException(Trl.T("Unable to print the electronic journal by date"));
            }

            if (!SendFiscalCommand("pSd" + dateFrom.ToString("dd-MM-yy"), dateTo.ToString("dd-MM-yy")))
            {
                ShowErrorAndTraceTheMessage("Print EJ By Date");
            }
        }

        /// <summary>
        /// Same report selected by closure numbers, sent as plain integers after "pSn" and in field
        /// two.
        /// </summary>
        public override void PrintEJByClosureNumber(int numFrom, int numTo)
        {
            if (!CheckPrinterStatus(out PrinterFisicalStatus _status))
            {
                throw new FiscalException(Trl.T("Unable to print the Electronic Journal Report By Closure Number"));
            }

            if (!SendFiscalCommand("pSn" + numFrom.ToString(), numTo.ToString()))
            {
                ShowErrorAndTraceTheMessage("Print EJ By Closure Number");
            }
        }

        /// <summary>
        /// Fiscal report by date range with the "Hi" prefix and the same dd-MM-yy fields as
        /// PrintEJByDate.
        /// </summary>
        public override void PrintFiscalReportByDate(DateTime dateFrom, DateTime dateTo)
        {
            if (!CheckPrinterStatus(out PrinterFisicalStatus _status))
            {
                throw new FiscalException(Trl.T("Unable to print the Fiscal Report By Date"));
            }

            if (!SendFiscalCommand("Hi" + dateFrom.ToString("dd-MM-yy"), dateTo.ToString("dd-MM-yy")))
            {
                ShowErrorAndTraceTheMessage("Print Fiscal Report By Date");
            }
        }

        /// <summary>
        /// Fiscal report by closure numbers with the "Hn" prefix.
        /// </summary>
        public override void PrintFiscalReportByClosureNum(int numFrom, int numTo)
        {
            if (!CheckPrinterStatus(out PrinterFisicalStatus _status))
            {
                throw new FiscalException(Trl.T("Unable to print the Report By ClosureNum"));
            }

            if (!SendFiscalCommand("Hn" + numFrom.ToString(), numTo.ToString()))
            {
                ShowErrorAndTraceTheMessage("Print Fiscal Report By Closure Number");
            }
        }

        protected override void SetDateTime()
        {
            SetPrinterDateTime();
        }

        /// <summary>
        /// Corrects the printer clock only when it is more than 10 minutes behind or more than 20
        /// minutes ahead of the PC. Example: at PC time 12:00, a printer at 11:45 is reset and one
        /// at 12:15 is left alone. A failed read returns a fixed early date, so it also leads to a
        /// reset.
        /// </summary>
        private void SetPrinterDateTime()
        {
            DateTime currentDateTime = DateTime.Now;
            // GetDateAndTime is called separately on each side of the test, so the printer is
            // queried twice when its clock is not too far behind.
            if (currentDateTime.AddMinutes(-10) > GetDateAndTime() || GetDateAndTime() > currentDateTime.AddMinutes(20))
            {
                // Format puts time first as seconds, minutes, hours, then day, month and two-digit
                // year; the result of the send is ignored.
                SendFiscalCommand("I" + DateTime.Now.ToString("ss,mm,HH;dd,MM,yy"));
            }
        }

        /// <summary>
        /// Returns false only when the status is unreadable or a header write is rejected. The
        /// header is rewritten only if it differs from the till's bill header and no sales period
        /// is open. VAT rates are then synced and their result ignored.
        /// </summary>
        public override bool OpenFiscalDay(DbOperator currentOperator)
        {
            CheckPrinterStatus(out PrinterFisicalStatus _status);
            if (_status == null)
            {
                return false;
            }
            string billHeader = Owner.TillData.BillHeader ?? "";
            if (printerTillHeader != billHeader && !_status.SalesPeriodOpen)
            {
                // LineToPrint gives null for a header of more than six lines; that skips the write
                // and leaves the cached header unchanged.
                string[] lines = LineToPrint(6, billHeader);
                if (lines != null)
                {
                    // The "h" prefix on the first line makes the line list a header command;
                    // SendCommandWithLf puts the lines into one frame separated by line feeds.
                    lines[0] = "h" + lines[0];
                    if (!SendCommandWithLf(lines))
                    {
                        LogError(Trl.T("Unable to change printer header"));
                        return false;
                    }
                    printerTillHeader = billHeader;
                }
            }

            UpdateVatRates(Owner.Vats);

            return true;
        }

        /// <summary>
        /// Resends the cached header; an empty cache does nothing, and a NAK throws.
        /// </summary>
        protected override void SetBillHeader()
        {
            if (string.IsNullOrEmpty(printerTillHeader))
            {
                return;
            }
            string[] linesHeader = LineToPrint(6, printerTillHeader);
            if (linesHeader != null)
            {
                linesHeader[0] = "h" + linesHeader[0];
                if (!SendCommandWithLf(linesHeader))
                {
                    ShowErrorAndTraceTheMessage("Set Bill Header");
                }
            }
        }

        /// <summary>
        /// Reads the day's totals, discounts, refunds and receipt count before sending "B", so the
        /// closing data describes the day just ended. ClosingNum is fixed at 1, and a failed status
        /// or totalizer read throws before closing.
        /// </summary>
        public override FiscalPrinterClosingData EndOfDayClosing()
        {
            if (!CheckPrinterStatus(out PrinterFisicalStatus _status))
            {
                throw new FiscalException(Trl.T("Unable to close the fiscal day"));
            }

            if (!GetTotalizerReading(out PrinterTotalizerReceiptReadings totalizerReceiptStatus,
                                     out PrinterTotalizerInvoiceReadings totalizerInvoiceStatus))
            {
                throw new FiscalException(Trl.T("Unable to close the fiscal day - Unable to get totalizer value"));
            }

            // Each initializer that calls the printer sends its own query; the discount and refund
            // parsers throw if their query failed and returned an empty string.
            FiscalPrinterClosingData printerClosingData = new FiscalPrinterClosingData
            {
                CollectedAmount = totalizerReceiptStatus.Total + totalizerInvoiceStatus.Total,
                DiscountsAmount = GetDayDiscountTotal(),
                RefundsAmount = GetDayRefoundTotal(),
                SerialNumber = PrinterSerialNumber,
                ClosingNum = 1,
                FiscalBillsPrinted = DayFiscalReceipt()
            };

            if (!SendFiscalCommand("B"))
            {
                ShowErrorAndTraceTheMessage("End Of Day Closing");
            }

            return printerClosingData;
        }

        public int NumDrawers
        {
            get
            {
                return NumberDrawers;
            }
        }

        /// <summary>
        /// The drawer counts as open when its status bit is clear; an unreadable status is reported
        /// to the user and treated as closed.
        /// </summary>
        public bool IsOpen()
        {
            if (!GetPrinterInternalStatus(out PrinterInternalStatus _status))
            {
                LogError("Unable to get the status of the printer {0}", Name);
                return false;
            }
            return !_status.Drawer1Closed;
        }

        /// <summary>
        /// The drawer number is appended after "X00", so 1 sends "X001"; a NAK throws.
        /// </summary>
        public void Open(int drawerNum)
        {
            if (!SendFiscalCommand("X00" + drawerNum.ToString()))
            {
                ShowErrorAndTraceTheMessage("Open Drawer");
            }
        }

        /// <summary>
        /// Overlong values are traced, then cut to fit. The till code is zero-padded to three
        /// characters, so "7" becomes "007" and "1234" becomes "123". The printer is rewritten only
        /// when its current till and operator differ from the new values.
        /// </summary>
        public bool UpdateTillCodeAndOperatorDescription(string tillCode, string operatorDescription)
        {
            if (tillCode.Length > 3)
            {
                Trc(Trl.T("The till code can be only 3 character long: {0}", tillCode));
            }

            if (operatorDescription.Length > 21)
            {
                Trc(Trl.T("The operator description can be only 21 character long: {0}", operatorDescription));
            }

            tillCode = CheckLenght(tillCode, 3);
            tillCode = tillCode.PadLeft(3, '0');
            operatorDescription = CheckLenght(operatorDescription, 21);

            // The printer reports the till and operator joined by a line feed. A failed read
            // returns "", which never matches, so "J" with both values is sent.
            return GetTillAndOperator() == tillCode + "\n" + operatorDescription || SendFiscalCommand("J" + tillCode + operatorDescription);
        }

        #endregion ClassImplementation

        #region CustomerDisplay

        public void Display(string line1, string line2)
        {
            // There is no need to display the texts since the customer can't see the printer screen
        }

        #endregion CustomerDisplay

        #region PrinterSpecificMethods

        /// <summary>
        /// Cancels whatever the printer holds with "T" and field "c" and zeroes TotalAmount; the
        /// result is ignored so it can run when no bill is open.
        /// </summary>
        private void VoidAll()
        {
            TotalAmount = 0;
            SendFiscalCommand("T", "c");
        }

        /// <summary>
        /// A NAK throws, which also aborts initialisation and VoidOpenBills.
        /// </summary>
        private void CutPaper()
        {
            if (!SendFiscalCommand("sC"))
            {
                ShowErrorAndTraceTheMessage("Cut Paper");
            }
        }

        /// <summary>
        /// Check if the input text fit on the availble line on the printer.
        /// </summary>
        private string[] LineToPrint(int numberLine, string txt)
        {
            // A CRLF pair counts as a single line break. An empty line counts toward the limit
            // but is skipped when sent.
            string[] lines = txt.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);
            // A text with more lines than allowed is reported and gives null, which callers check.
            // Example: a 7-line header with a limit of 6 is not sent at all.
            if (lines.Length > numberLine)
            {
                LogError("Too many line for the header, only {0} line allowed", numberLine);
                return default;
            }
            for (int i = 0; i < lines.Length; i++)
            {
                // Each line is cut to maxTextLength, which InitPrinter sets to 42.
                lines[i] = CheckLenght(lines[i], maxTextLength);
            }
            return lines;
        }

        /// <summary>
        /// truncate the input text if it's longer then expected lenght.
        /// </summary>
        private static string CheckLenght(string str, int lenght)
        {
            // Only shortens and never pads. Example: ("ABCDE", 3) gives "ABC" and ("AB", 3) gives
            // "AB".
            if (str.Length > lenght)
            {
                str = str.Substring(0, lenght);
            }
            return str;
        }

        /// <summary>
        /// Get the six vat values set on the printer.
        /// </summary>
        private bool GetVatRates()
        {
            Trc("Get vat rates");
            int trial = 0;
            string answ;
            byte[] commandVatRate = { 0x1B, MFB, 0x4C, 0x4E, 0x1B, MFE };
            // Retry pattern used by every query here: a failed exchange raises the counter and
            // sleeps 200 ms, and the sixth failure gives up. That allows six attempts in all,
            // about 1.2 seconds of pauses.
            while (!SendAndGet(commandVatRate, out answ))
            {
                trial++;
                System.Threading.Thread.Sleep(200);
                if (trial > 5)
                {
                    LogError("Unable to get the vat rates from the printer {0}", Name);
                    return false;
                }
            }
            for (int i = 0; i < 6; i++)
            {
                // Skips the first character, then reads six 4-character fields in hundredths of a
                // percent. Example: "2300" gives 23 and "0800" gives 8, while "????" stores -2.
                // The reply must be at least 29 characters or Substring throws.
                Vatvalue[i] = answ.Substring(1 + (i * 4), 4) != "????" ? Convert.ToDecimal(answ.Substring(1 + (i * 4), 4)) / 100 : -2;
            }
            // Seventh field sits at characters 25 to 28 and stores -1 for "====".
            Vatvalue[6] = answ.Substring(25, 4) != "====" ? Convert.ToDecimal(answ.Substring(25, 4)) / 100 : -1;

            return true;
        }

        /// <summary>
        /// Update the six vat rates set on the printer.
        /// </summary>
        private bool UpdateVatRates(DbVat[] vats)
        {
            Trc("Update vat rates");
            string newVatValue = "";
            string currentVatValue = "";
            bool vatValueMustBeChanged = false;
            // Default strings match the printer's empty-slot fields, so unused slots compare equal
            // to what GetVatRates cached.
            string[] newValues = { "????", "????", "????", "????", "????", "????", "====" };
            bool truncated = false;
            // Get new vat value from input parameter
            for (int i = 0; i < vats.Length; i++)
            {
                if (i < 6)
                {
                    // Percent times 100, clamped to 0..9999, with the hundredths dropped. Example:
                    // 8.5% gives 850, cut to 800 and sent as "0800" with the warning flag set; 23%
                    // gives "2300". Only the first six rates are used, and missing ones stay
                    // "????".
                    int val = Math.Max(Math.Min(Convert.ToInt32(vats[i].Percent * 100), 9999), 0);
                    if (val % 100 > 0)
                    {
                        val -= val % 100;
                        truncated = true;
                    }
                    newValues[i] = val.ToString().PadLeft(4, '0');
                    continue;
                }
                break;
            }
            // Joins the seven 4-character fields into the 28-character value compared and sent
            // below.
            for (int i = 0; i < newValues.Length; i++)
            {
                newVatValue += newValues[i];
            }
            // Builds the printer's current rates the same way: a negative cached slot becomes
            // "????". Index 6 is never rewritten in either string, so it always reads "====" and
            // never triggers a change.
            newValues = new string[] { "????", "????", "????", "????", "????", "????", "====" };
            // Get current vat value in the printer
            for (int i = 0; i < Vatvalue.Length; i++)
            {
                if (i < 6)
                {
                    if (Vatvalue[i] >= 0)
                    {
                        newValues[i] = Convert.ToInt32(Vatvalue[i] * 100).ToString().PadLeft(4, '0');
                    }
                    continue;
                }
                break;
            }
            for (int i = 0; i < newValues.Length; i++)
            {
                currentVatValue += newValues[i];
            }
            // Check if the vat value has to be changed
            if (newVatValue != currentVatValue)
            {
                vatValueMustBeChanged = true;
            }
            // Build command to change the current vat value
            List<byte> commandVatRate = new List<byte>
            {
                0x1B, MFB, 0x4B, 0x44
            };
            // Characters are cast straight to bytes; the digits and placeholder characters are all
            // ASCII.
            foreach (char c in newVatValue)
            {
                commandVatRate.Add((byte)c);
            }
            commandVatRate.Add(0x1B);
            commandVatRate.Add(MFE);
            // After an ACK, GetVatRates reads the rates back so Vatvalue and ReturnVatCode follow
            // the printer; a NAK or failed read makes the method return false.
            byte[] command = commandVatRate.ToArray();

            // Check for truncated vat
            if (truncated)
            {
                // Warns whenever an input rate had a fraction, even when the whole-number rates
                // then match the printer and nothing is sent.
                Owner.MsgWarning("VAT rates truncated to integer values");
            }

            //Change the vat value in the printer if it's necessary
            return !vatValueMustBeChanged || (SendAndGetAck(command) && GetVatRates());
        }

        /// <summary>
        /// Renders bytes for traces: codes 33 to 122 print as characters and others as "{n}". The
        /// checks after that override frame markers, 0x1B, 0x00 and 0x0A with names. Example: 0x1B,
        /// MFB, 0x41 gives "{ESC}{MFB}A", and a space gives "{32}".
        /// </summary>
        public static string showBytes(byte[] data)
        {
            string str = "";

            for (int i = 0; i < data.Length; i++)
            {
                string tmp = "{" + data[i].ToString() + "}";
                if (data[i] > 32 && data[i] < 123)
                {
                    tmp = ((char)data[i]).ToString();
                }
                if (data[i] == 0x1B)
                {
                    tmp = "{ESC}";
                }
                if (data[i] == MFB)
                {
                    tmp = "{MFB}";
                }
                if (data[i] == MFE)
                {
                    tmp = "{MFE}";
                }
                if (data[i] == MFB1)
                {
                    tmp = "{MFB1}";
                }
                if (data[i] == MFB2)
                {
                    tmp = "{MFB2}";
                }
                if (data[i] == 0x00)
                {
                    tmp = "{SEP}";
                }
                if (data[i] == 0x0A)
                {
                    tmp = "{LF}";
                }
                str += tmp;
            }
            return str;
        }

        /// <summary>
        /// Get headers from the printer, this method should be used after the setup of the printer only
        /// to avoid the hardware breakage due to a high number of request.
        /// </summary>
        private bool GetHeaders(out string header)
        {
            Trc("Get header from printer");
            header = "";
            int trial = 0;
            string answ;
            byte[] commandHeader = { 0x1B, MFB, 0x4C, 0x6E, 0x1B, MFE };
            // Same retry pattern as GetVatRates; the raw reply becomes the header.
            while (!SendAndGet(commandHeader, out answ))
            {
                trial++;
                System.Threading.Thread.Sleep(200);
                if (trial > 5)
                {
                    LogError("Unable to get the header from the printer {0}", Name);
                    return false;
                }
            }
            header = answ;
            return true;
        }

        /// <summary>
        /// Get the Current Date and time from the printer
        /// </summary>
        private DateTime GetDateAndTime()
        {
            Trc("Get Date And Time from printer");
            int trial = 0;
            string answ;
            // Fixed fallback returned when the printer cannot be reached or its reply does not
            // parse.
            DateTime dateInPrinter = new DateTime(2010, 1, 1);
            byte[] commandTimeAndDate = { 0x1B, MFB, 0x4C, 0x47, 0x1B, MFE };
            while (!SendAndGet(commandTimeAndDate, out answ))
            {
                trial++;
                System.Threading.Thread.Sleep(200);
                if (trial > 5)
                {
                    LogError("Unable to get the date and time from the printer {0}", Name);
                    return dateInPrinter;
                }
            }
            // The first 12 characters are read as hour, minute, day, month, two-digit year and
            // second, in that order. A reply shorter than 12 characters makes Substring throw
            // instead of falling back.
            if (!DateTime.TryParseExact(answ.Substring(0, 12), "HHmmddMMyyss", null, DateTimeStyles.None, out dateInPrinter))
            {
                Trc("Unable to convert date received by printer");
                dateInPrinter = new DateTime(2010, 1, 1);
            }
            return dateInPrinter;
        }

        /// <summary>
        /// Get the Current till and currently open operator description
        /// </summary>
        private string GetTillAndOperator()
        {
            Trc("Get Till And Operator from printer");
            int trial = 0;
            string answ;
            byte[] commandTillAndOperator = { 0x1B, MFB, 0x4C, 0x6F, 0x1B, MFE };
            // A failure gives "", which UpdateTillCodeAndOperatorDescription treats as a mismatch.
            while (!SendAndGet(commandTillAndOperator, out answ))
            {
                trial++;
                System.Threading.Thread.Sleep(200);
                if (trial > 5)
                {
                    LogError("Unable to get the till and operator from the printer {0}", Name);
                    return "";
                }
            }
            return answ;
        }

        /// <summary>
        /// Get the Electronic Journal serial number
        /// </summary>
        private string GetSerialNumber()
        {
            Trc("Get serial number from printer");
            int trial = 0;
            string answ;
            byte[] commandSerialNumber = { 0x1B, MFB, 0x4C, 0x50, 0x1B, MFE };
            // A failure gives "", and InitPrinter then throws.
            while (!SendAndGet(commandSerialNumber, out answ))
            {
                trial++;
                System.Threading.Thread.Sleep(200);
                if (trial > 5)
                {
                    LogError("Unable to get the till and operator from the printer {0}", Name);
                    return "";
                }
            }
            // Keeps the reply up to the first line feed; a reply without one makes IndexOf give -1
            // and Substring throw.
            return answ.Substring(0, answ.IndexOf('\n'));
        }

        /// <summary>
        /// Picks the accumulator or counter requested by GetAccumulatorOrCounter; the class queries
        /// DayFiscalReceipt, DayDiscountArticle and DayRefoundArticle.
        /// </summary>
        private enum AccumulatorCounterOperation
        {
            DayTot = 0,
            DayFiscalReceipt = 1,
            DayDiscountArticle = 2,
            DayRefoundArticle = 3,
            DayDiscountTransaction = 4,
            DayRefoundTransaction = 5
        }

        /// <summary>
        /// Maps each value to the name sent to the printer; the Transaction values send the same
        /// names as their Article counterparts.
        /// </summary>
        private static string ReturnAccumulatorCounterCommand(AccumulatorCounterOperation command)
        {
            switch (command)
            {
                case AccumulatorCounterOperation.DayTot:
                    return "day.tot";

                case AccumulatorCounterOperation.DayFiscalReceipt:
                    return "day_n.rcpt_clos";

                case AccumulatorCounterOperation.DayDiscountArticle:
                    return "day.rcpt_disc";

                case AccumulatorCounterOperation.DayRefoundArticle:
                    return "day.rcpt_uplf";

                case AccumulatorCounterOperation.DayDiscountTransaction:
                    return "day.rcpt_disc";

                case AccumulatorCounterOperation.DayRefoundTransaction:
                    return "day.rcpt_uplf";

                default:
                    return "xxx";
            }
        }

        /// <summary>
        /// Builds a query frame with the accumulator name as ASCII bytes between the fixed prefix
        /// and the end marker. It uses the common retry loop and gives "" when all attempts fail.
        /// </summary>
        private string GetAccumulatorOrCounter(AccumulatorCounterOperation type)
        {
            Trc("Get Accumulator or Counter data from printer");
            int trial = 0;
            string answ;
            List<byte> commandGetAccumulatorOrCounter = new List<byte>
            {
                0x1B, MFB, 0x4C, 0x54
            };
            byte[] command;
            string cmdParameter = ReturnAccumulatorCounterCommand(type);
            foreach (char c in cmdParameter)
            {
                commandGetAccumulatorOrCounter.Add((byte)c);
            }
            commandGetAccumulatorOrCounter.Add(0x1B);
            commandGetAccumulatorOrCounter.Add(MFE);
            command = commandGetAccumulatorOrCounter.ToArray();
            while (!SendAndGet(command, out answ))
            {
                trial++;
                System.Threading.Thread.Sleep(200);
                if (trial > 5)
                {
                    LogError("Unable to get the Accumulator Or Counter data from the printer {0}", Name);
                    return "";
                }
            }
            return answ;
        }

        /// <summary>
        /// Reply layout: the first character is skipped, character 1 is the sign and the rest is
        /// the count. Example: "#-15" gives -15. An empty reply from a failed query makes Substring
        /// throw.
        /// </summary>
        private int DayFiscalReceipt()
        {
            string cashFiscalBalData = GetAccumulatorOrCounter(AccumulatorCounterOperation.DayFiscalReceipt);
            string strCashPlus_Minus = cashFiscalBalData.Substring(1, 1);
            int CashFiscalBillNumber = Convert.ToInt32(cashFiscalBalData.Substring(2, cashFiscalBalData.Length - 2));
            if (strCashPlus_Minus == "-")
            {
                CashFiscalBillNumber *= -1;
            }

            return CashFiscalBillNumber;
        }

        /// <summary>
        /// Parses the sign at index 1 and the amount from index 2 using the pl-PL culture. A
        /// decimal separator is inserted before the last three digits before parsing.
        /// </summary>
        private decimal GetDayDiscountTotal()
        {
            CultureInfo ci = new CultureInfo("pl-PL");

            //Get discount for article
            string cashDiscountArtData = GetAccumulatorOrCounter(AccumulatorCounterOperation.DayDiscountArticle);
            string strCashPlus_Minus = cashDiscountArtData.Substring(1, 1);
            string strCashDiscountArt = cashDiscountArtData.Substring(2, cashDiscountArtData.Length - 2);
            // A separator is inserted before the last three digits, so digits "012345" become
            // "012" plus the separator plus "345", read as 12.345. Fewer than three digits make
            // Insert throw.
            strCashDiscountArt = strCashDiscountArt.Insert(strCashDiscountArt.Length - 3, ci.NumberFormat.NumberDecimalSeparator);
            decimal cashDiscountArt = Convert.ToDecimal(strCashDiscountArt, ci);
            if (strCashPlus_Minus == "-")
            {
                cashDiscountArt *= -1;
            }

            return cashDiscountArt;
        }

        /// <summary>
        /// Parses the refund accumulator exactly like GetDayDiscountTotal, with the sign at index
        /// 1, the digits from index 2 and a separator inserted before the last three digits.
        /// </summary>
        private decimal GetDayRefoundTotal()
        {
            CultureInfo ci = new CultureInfo("pl-PL");

            //Get refund for article
            string cashRefoundArtData = GetAccumulatorOrCounter(AccumulatorCounterOperation.DayRefoundArticle);
            string strCashPlus_Minus = cashRefoundArtData.Substring(1, 1);
            string strCashRefoundArt = cashRefoundArtData.Substring(2, cashRefoundArtData.Length - 2);
            strCashRefoundArt = strCashRefoundArt.Insert(strCashRefoundArt.Length - 3, ci.NumberFormat.NumberDecimalSeparator);
            decimal cashRefoundArt = Convert.ToDecimal(strCashRefoundArt, ci);
            if (strCashPlus_Minus == "-")
            {
                cashRefoundArt *= -1;
            }

            return cashRefoundArt;
        }

        /// <summary>
        /// Finds the first slot whose cached rate equals vatValue; decimal equality ignores scale,
        /// so 23.00 matches 23. Example: with rates 23, 8, 5, 0, 8 maps to "B" and 0 to "D". A rate
        /// with no match gives "H".
        /// </summary>
        private string ReturnVatCode(decimal vatValue)
        {
            int vatCode = 0;
            for (int i = 0; i < 7; i++)
            {
                if (Vatvalue[i].Equals(vatValue))
                {
                    vatCode = i;
                    break;
                }
                // Set after every miss and replaced by the break on a hit, so it remains 7 only
                // when no slot matched.
                vatCode = 7;
            }
            switch (vatCode)
            {
                case 0:
                    return "A";

                case 1:
                    return "B";

                case 2:
                    return "C";

                case 3:
                    return "D";

                case 4:
                    return "E";

                case 5:
                    return "F";

                case 6:
                    return "G";

                default:
                    return "H";
            }
        }

        #endregion PrinterSpecificMethods

        #region CommunicationMethods

        /// <summary>
        /// Traces the packet as two-digit hex bytes inside braces, for example 0x1B followed by MFB
        /// shows "1B 80", then writes it to the port.
        /// </summary>
        private void Send(byte[] data)
        {
            string packetDescription = "Sending data: '" + data + "' {";
            for (int i = 0; i < data.Length; i++)
            {
                packetDescription += data[i].ToString("X2") + " ";
            }
            packetDescription = packetDescription.Substring(0, packetDescription.Length - 1) + "}";
            Trc(packetDescription);
            Port.Send(data);
        }

        /// <summary>
        /// Send the data and wait for printer ACK
        /// </summary>
        private bool SendAndGetAck(byte[] data)
        {
            // Clears the buffers first so stale bytes cannot count as this command's reply. It
            // then waits with a timeout of 6000 for ACK (0x06) or NAK (0x15); only ACK returns
            // true, and a timeout also gives false.
            Port.ClearBuffers();
            Send(data);
            if (!Port.WaitFor(out char byteRead, 6000, (char)0x06, (char)0x15))
            {
                Trc("Printer didn't send the expected byte: ACK or NAK");
                return false;
            }
            if (byteRead == 0x06)
            {
                Trc("Received answer ACK");
                return true;
            }
            Trc("Received answer NAK");
            return false;
        }

        /// <summary>
        /// Send the data and wait for printer answer
        /// </summary>
        private bool SendAndGet(byte[] data, out string answer)
        {
            // Buffers are cleared so ReadAnswer starts at this reply's header.
            Port.ClearBuffers();
            Send(data);

            return ReadAnswer(out answer);
        }

        /// <summary>
        /// Frames up to three fields. An empty data1 throws ArgumentException, and null or empty
        /// data2 and data3 are left out with their markers. Example: ("T", "c") gives 0x1B MFB "T"
        /// 0x1B MFB1 "c" 0x1B MFE. Data3 is still added when data2 is empty.
        /// </summary>
        private bool SendFiscalCommand(string data1, string data2 = null, string data3 = null)
        {
            if (string.IsNullOrEmpty(data1))
            {
                throw new ArgumentException($"Data1 parameter cannot be null for {nameof(SendFiscalCommand)}");
            }
            if (data2 == null)
            {
                data2 = "";
            }
            if (data3 == null)
            {
                data3 = "";
            }

            string traceToSend = $"Sending fiscal command.\n  Data1: {data1}";
            if (data2 != "")
            {
                traceToSend += $"\n  Data2: {data2}";
            }
            if (data3 != "")
            {
                traceToSend += $"\n  Data3: {data3}";
            }
            Trc(traceToSend);

            char[] data1CharArray = data1.ToCharArray();
            List<byte> commandData1 = new List<byte>
            {
                0x1B,
                MFB
            };

            // Only the first field goes through the port's encoder; the second and third fields
            // below are cast char by char, so each keeps only the low byte of its character.
            foreach (byte b in Port.TextEncoder.GetBytes(data1))
            {
                // The text is encoded with the port's code page 852 encoder.
                commandData1.Add(b);
            }

            if (data2 != "")
            {
                commandData1.Add(0x1B);
                commandData1.Add(MFB1);
                char[] data2Charaarray = data2.ToCharArray();
                foreach (char c in data2Charaarray)
                {
                    commandData1.Add((byte)c);
                }
            }

            if (data3 != "")
            {
                commandData1.Add(0x1B);
                commandData1.Add(MFB2);
                char[] data3CharArray = data3.ToCharArray();
                foreach (char c in data3CharArray)
                {
                    commandData1.Add((byte)c);
                }
            }
            commandData1.Add(0x1B);
            commandData1.Add(MFE);
            byte[] command = commandData1.ToArray();

            return SendAndGetAck(command);
        }

        /// <summary>
        /// Sends several lines in one frame, each non-empty line encoded and followed by 0x0A, with
        /// empty lines dropped. Example: "hShop", "", "Street" gives 0x1B MFB "hShop" LF "Street"
        /// LF 0x1B MFE. An empty array or empty first line throws ArgumentException.
        /// </summary>
        private bool SendCommandWithLf(string[] msg)
        {
            if (msg.Length == 0)
            {
                throw new ArgumentException("Data parameter cannot be null for SendCommandWithLF");
            }
            if((msg[0] == ""))
            {
                throw new ArgumentException("Data parameter cannot be empty for SendCommandWithLF");
            }

            string traceToSend = $"Sending fiscal command.\n  ";
            for (int i = 0; i < msg.Length; i++)
            {
                if(msg[i] != "")
                {
                    traceToSend += $"\n  Data{i+1}: {msg[i]}";
                }
            }
            Trc(traceToSend);

            List<byte> commandData1 = new List<byte>
            {
                0x1B,
                MFB
            };

            for (int i = 0; i < msg.Length; i++)
            {
                if(msg[i] != "")
                {
                    foreach (byte b in Port.TextEncoder.GetBytes(msg[i]))
                    {
                        commandData1.Add(b);
                    }
                    commandData1.Add(0x0a);
                }
            }
            commandData1.Add(0x1B);
            commandData1.Add(MFE);
            byte[] command = commandData1.ToArray();

            return SendAndGetAck(command);
        }

        /// <summary>
        /// Read the printer answer
        /// </summary>
        private bool ReadAnswer(out string answer)
        {
            // Reply layout: 0x1B within a wait of 300, then 'r' within 50, then two length bytes,
            // high byte first, then that many data bytes. Example: length bytes 0x01 and 0x02 give
            // 258. Any missing step returns false with an empty answer.
            answer = "";
            if (!Port.WaitFor(out char byteRead, 300, (char)0x1B))
            {
                Trc("Printer didn't send the expected character: ESC");
                return false;
            }
            if (!Port.WaitFor(out byteRead, 50, 'r'))
            {
                Trc("Printer didn't send the expected character: 's'");
                return false;
            }
            if (!Port.Read(out byte lenHigh, 50))
            {
                Trc("Unable to get the response length (High byte)");
                return false;
            }
            int dataLen = lenHigh * 256;

            if (!Port.Read(out byte lenMed, 50))
            {
                Trc("Unable to get the response length (Low byte)");
                return false;
            }
            dataLen += lenMed;
            Trc("Received answer. Expected data length: " + dataLen.ToString());
            return Read(out answer, dataLen);
        }

        /// <summary>
        /// read answer from printer.
        /// </summary>
        /// <param name="data">answer in string format</param>
        /// <param name="dataLen">expected length that will be use to test end of answer.</param>
        private bool Read(out string data, int dataLen)
        {
            // Reads byte by byte with a timeout of 100 per byte and stops at the first timeout.
            // Each byte becomes one char without decoding. It succeeds only when exactly dataLen
            // bytes arrived, and a length of 0 succeeds with "".
            data = "";
            for (int i = 0; i < dataLen; i++)
            {
                if (!Port.Read(out byte byte1, 100))
                {
                    break;
                }
                data += ((char)byte1).ToString();
            }
            if (data.Length != dataLen)
            {
                LogError($"Timeout during read operation for printer {Name}");
            }
            string answer = "Received answer: '" + data + "' {";
            byte[] byteData = Port.TextEncoder.GetBytes(data);
            for (int i = 0; i < data.Length; i++)
            {
                answer += byteData[i].ToString("X2") + " ";
            }
            answer = answer.Substring(0, answer.Length - 1) + "}";
            Trc(answer);
            return data.Length == dataLen;
        }

        /// <summary>
        /// Check if the firmware of the connected printer is in accordance with tested version
        /// </summary>
        private bool CheckFirmwareVersion()
        {
            // Writes the query straight to the port, so the packet itself is not traced. The
            // result of ReadAnswer is ignored, but a failed read leaves "", whose split has fewer
            // than four parts and fails the check.
            Log("CheckFirmwareVersion");
            byte[] commandVersion = { 0x1B, 0x2B, 0x76 };
            Port.ClearBuffers();
            Port.Send(commandVersion);
            ReadAnswer(out string resp);
            string[] respVersion = resp.Split(';');
            if (respVersion.Length < 4)
            {
                Trace.Log("Unable to get printer version\nfor fiscal printer FP-T88FVA");
                return false;
            }
            // The fourth ';'-separated field is parsed as a Version and must be at least 2.2.3480.
            // Example: "...;2.2.3500" passes and "...;2.2.3479" is rejected with an error shown to
            // the user. Malformed version text makes the Version constructor throw.
            Version ver = new Version(respVersion[3]);
            if (ver >= new Version("2.2.3480"))
            {
                return true;
            }
            else
            {
                string message = $"Beware the minimal required firmware version " +
                    $"\nfor fiscal printer FP-T88FVA " +
                    $"is version 2.2.3480 " +
                    $"\nbut actual version is {ver}";
                Trace.Log(message);
                Owner.MsgError(message);
                return false;
            }
        }

        #endregion CommunicationMethods

        #region PrinterReadings

        /// <summary>
        /// Decodes the fiscal status reply from characters 0, 4, 5 and 6, so the reply needs at
        /// least seven characters. Each flag is a single bit, and Online is the only one that is
        /// true when its bit is clear.
        /// </summary>
        private class PrinterFisicalStatus
        {
            private readonly bool IsSalesPeriodOpen;
            public bool SalesPeriodOpen
            {
                get
                {
                    return IsSalesPeriodOpen;
                }
            }

            private readonly bool IsOnline;
            public bool Online
            {
                get
                {
                    return IsOnline;
                }
            }

            private readonly bool IsMechanicalError;
            public bool MechanicalError
            {
                get
                {
                    return IsMechanicalError;
                }
            }

            private readonly bool IsAutoCutterError;
            public bool AutoCutterError
            {
                get
                {
                    return IsAutoCutterError;
                }
            }

            private readonly bool IsUnrecoverableError;
            public bool UnrecoverableError
            {
                get
                {
                    return IsUnrecoverableError;
                }
            }

            private readonly bool IsExceedTemperaturePrintHead;
            public bool ExceedTemperaturePrintHead
            {
                get
                {
                    return IsExceedTemperaturePrintHead;
                }
            }

            private readonly bool IsPrinterCoverOpened;
            public bool PrinterCoverOpened
            {
                get
                {
                    return IsPrinterCoverOpened;
                }
            }

            private readonly bool IsPaperFinished;
            public bool PaperFinished
            {
                get
                {
                    return IsPaperFinished;
                }
            }

            private readonly bool IsPaperNearEnd;
            public bool PaperNearEnd
            {
                get
                {
                    return IsPaperNearEnd;
                }
            }

            public PrinterFisicalStatus(string answ)
            {
                byte printerFiscStsA = (byte)answ[0];
                byte printerFiscStsB = (byte)answ[4];
                byte printerFiscStsC = (byte)answ[5];
                byte printerFiscStsD = (byte)answ[6];

                IsSalesPeriodOpen = (printerFiscStsA & 0x02) > 0;

                IsOnline = (printerFiscStsB & 0x08) == 0;
                IsMechanicalError = (printerFiscStsC & 0x04) > 0;
                IsAutoCutterError = (printerFiscStsC & 0x08) > 0;
                IsUnrecoverableError = (printerFiscStsC & 0x20) > 0;
                IsExceedTemperaturePrintHead = (printerFiscStsC & 0x40) > 0;
                IsPrinterCoverOpened = (printerFiscStsB & 0x20) > 0;

                IsPaperFinished = (printerFiscStsD & 0x02) > 0;
                IsPaperNearEnd = (printerFiscStsD & 0x08) > 0;
            }
        }

        /// <summary>
        /// Reads bit 0x20 of the first reply character; IsOpen treats a clear bit as an open
        /// drawer.
        /// </summary>
        private class PrinterInternalStatus
        {
            private readonly bool IsDrawer1Closed;
            public bool Drawer1Closed
            {
                get
                {
                    return IsDrawer1Closed;
                }
            }

            public PrinterInternalStatus(string answ)
            {
                ushort printerFiscStsA = answ[0];
                IsDrawer1Closed = (printerFiscStsA & 0x20) > 0;
            }
        }

        /// <summary>
        /// Seven 10-digit fields in hundredths, summed into Total. Example: "0000012345" gives
        /// 123.45. The reply needs at least 70 characters or Substring throws.
        /// </summary>
        private class PrinterTotalizerReceiptReadings
        {
            private readonly decimal TotalizerValueA;
            private readonly decimal TotalizerValueB;
            private readonly decimal TotalizerValueC;
            private readonly decimal TotalizerValueD;
            private readonly decimal TotalizerValueE;
            private readonly decimal TotalizerValueF;
            private readonly decimal TotalizerValueG;

            private readonly decimal TotalValue;
            public decimal Total
            {
                get
                {
                    return TotalValue;
                }
            }

            public PrinterTotalizerReceiptReadings(string answ)
            {
                TotalizerValueA = Convert.ToDecimal(answ.Substring(0, 10)) / 100;
                TotalizerValueB = Convert.ToDecimal(answ.Substring(10, 10)) / 100;
                TotalizerValueC = Convert.ToDecimal(answ.Substring(20, 10)) / 100;
                TotalizerValueD = Convert.ToDecimal(answ.Substring(30, 10)) / 100;
                TotalizerValueE = Convert.ToDecimal(answ.Substring(40, 10)) / 100;
                TotalizerValueF = Convert.ToDecimal(answ.Substring(50, 10)) / 100;
                TotalizerValueG = Convert.ToDecimal(answ.Substring(60, 10)) / 100;

                TotalValue = TotalizerValueA + TotalizerValueB + TotalizerValueC + TotalizerValueD + TotalizerValueE + TotalizerValueF + TotalizerValueG;
            }
        }

        /// <summary>
        /// Same layout and summing as the receipt readings, applied to the invoice totalizer reply.
        /// </summary>
        private class PrinterTotalizerInvoiceReadings
        {
            private readonly decimal TotalizerValueA;
            private readonly decimal TotalizerValueB;
            private readonly decimal TotalizerValueC;
            private readonly decimal TotalizerValueD;
            private readonly decimal TotalizerValueE;
            private readonly decimal TotalizerValueF;
            private readonly decimal TotalizerValueG;

            private readonly decimal TotalValue;
            public decimal Total
            {
                get
                {
                    return TotalValue;
                }
            }

            public PrinterTotalizerInvoiceReadings(string answ)
            {
                TotalizerValueA = Convert.ToDecimal(answ.Substring(0, 10)) / 100;
                TotalizerValueB = Convert.ToDecimal(answ.Substring(10, 10)) / 100;
                TotalizerValueC = Convert.ToDecimal(answ.Substring(20, 10)) / 100;
                TotalizerValueD = Convert.ToDecimal(answ.Substring(30, 10)) / 100;
                TotalizerValueE = Convert.ToDecimal(answ.Substring(40, 10)) / 100;
                TotalizerValueF = Convert.ToDecimal(answ.Substring(50, 10)) / 100;
                TotalizerValueG = Convert.ToDecimal(answ.Substring(60, 10)) / 100;

                TotalValue = TotalizerValueA + TotalizerValueB + TotalizerValueC + TotalizerValueD + TotalizerValueE + TotalizerValueF + TotalizerValueG;
            }
        }

        /// <summary>
        /// Check printer fiscal status
        /// </summary>
        private bool CheckPrinterStatus(out PrinterFisicalStatus status)
        {
            Trc("Checking printer status");
            status = null;
            int trial = 0;
            string answ;
            // Uses the common retry loop; after six failures it returns false and leaves status
            // null, which NearPaperEnd and OpenFiscalDay check for.
            byte[] commandReadPrinterFiscSts = { 0x1B, 0x2B, 0x0C };
            while (!SendAndGet(commandReadPrinterFiscSts, out answ))
            {
                trial++;
                System.Threading.Thread.Sleep(200);
                if (trial > 5)
                {
                    LogError("Unable to get the status of the printer {0}", Name);
                    return false;
                }
            }

            status = new PrinterFisicalStatus(answ);

            // Any flagged condition fails the check, including paper near end, so a low roll
            // blocks every operation that checks the status first.
            bool checkOk = true;
            string message = "";
            if (status.AutoCutterError)
            {
                message += Trl.T("Auto cutter error occurred \n");
                checkOk = false;
            }
            if (status.ExceedTemperaturePrintHead)
            {
                message += Trl.T("Exceed temperature print head \n");
                checkOk = false;
            }
            if (status.MechanicalError)
            {
                message += Trl.T("Mechanical error occurred \n");
                checkOk = false;
            }
            if (!status.Online)
            {
                message += Trl.T("Printer offline \n");
                checkOk = false;
            }
            if (status.PaperNearEnd)
            {
                message += Trl.T("Paper near end \n");
                checkOk = false;
            }
            if (status.PaperFinished)
            {
                message += Trl.T("No paper in the printer \n");
                checkOk = false;
            }
            if (status.PrinterCoverOpened)
            {
                message += Trl.T("Printer cover is open \n");
                checkOk = false;
            }
            if (status.UnrecoverableError)
            {
                message += Trl.T("Unrecoverable error \n");
                checkOk = false;
            }
            if (message != "")
            {
                // Drops the final two characters, the space and line feed ending each message
                // above, before showing the combined text.
                message = message.Substring(0, message.Length - 2);
                LogError(message);
            }
            return checkOk;
        }

        /// <summary>
        /// Get printer internal status
        /// </summary>
        private bool GetPrinterInternalStatus(out PrinterInternalStatus status)
        {
            // Same retry loop as CheckPrinterStatus, but with its own query and no error checks on
            // the result.
            Trc("Checking printer status");
            status = null;
            int trial = 0;
            string answ;
            byte[] commandReadPrinterFiscSts = { 0x1B, 0x2B, 0x66 };
            while (!SendAndGet(commandReadPrinterFiscSts, out answ))
            {
                trial++;
                System.Threading.Thread.Sleep(200);
                if (trial > 5)
                {
                    LogError("Unable to get the status of the printer {0}", Name);
                    return false;
                }
            }

            status = new PrinterInternalStatus(answ);

            return true;
        }

        /// <summary>
        /// Get last printer error message from printer
        /// </summary>
        private string GetPrinterError(bool englishMessage)
        {
            Trc("Checking printer status");
            int trial = 0;
            string answ;
            byte[] commandReadPrinterFiscSts = { 0x1B, 0x2B, 0x6F };
            // The flag picks one of two query codes, which ShowErrorAndTraceTheMessage uses for
            // the user message and the English trace.
            if (englishMessage)
            {
                commandReadPrinterFiscSts = new byte[] { 0x1B, 0x2B, 0x70 };
            }
            while (!SendAndGet(commandReadPrinterFiscSts, out answ))
            {
                trial++;
                System.Threading.Thread.Sleep(200);
                if (trial > 5)
                {
                    LogError("Unable to get the status of the printer {0}", Name);
                    // On failure a message is returned instead of the printer text, so callers
                    // always get a string to log.
                    return "Unable to get the status of the printer " + Name;
                }
            }
            return answ;
        }

        /// <summary>
        /// Get Totalizer from memory printer.
        /// </summary>
        private bool GetTotalizerReading(out PrinterTotalizerReceiptReadings statusReceipt, out PrinterTotalizerInvoiceReadings statusInvoice)
        {
            Trc("Checking totalizer readings");
            statusReceipt = null;
            statusInvoice = null;
            int trial = 0;
            string answ;

            // Reads the receipt totalizer first; its parse can throw on a short reply.
            byte[] commandReadPrinterFiscSts = { 0x1B, MFB, 0x4C, 0x4D, 0x1B, MFE };
            while (!SendAndGet(commandReadPrinterFiscSts, out answ))
            {
                trial++;
                System.Threading.Thread.Sleep(200);
                if (trial > 5)
                {
                    LogError("Unable to get the totalizer receipt readings of the printer {0}", Name);
                    return false;
                }
            }
            statusReceipt = new PrinterTotalizerReceiptReadings(answ);

            // The counter is reset so the invoice query gets its own six attempts.
            trial = 0;
            commandReadPrinterFiscSts = new byte[] { 0x1B, MFB, 0x4C, 0x4F, 0x32, 0x1B, MFE };
            while (!SendAndGet(commandReadPrinterFiscSts, out answ))
            {
                trial++;
                System.Threading.Thread.Sleep(200);
                if (trial > 5)
                {
                    LogError("Unable to get the totalizer invoice readings of the printer {0}", Name);
                    return false;
                }
            }
            statusInvoice = new PrinterTotalizerInvoiceReadings(answ);

            return true;
        }

        #endregion PrinterReadings

        #region Tools

        /// <summary>
        /// Prefixes every log and trace line with the device name so messages from several printers
        /// can be told apart.
        /// </summary>
        private void Log(string message)
        {
            Trace.Log("{0} {1}", Name, message);
        }

        private void Trc(string message)
        {
            Trace.Trc(Name + " " + message);
        }

        private void Trc(string format, params object[] args)
        {
            Trace.Trc(Name + " " + format, args);
        }

        /// <summary>
        /// Writes to the trace and raises a user-facing error; the formatted overload below formats
        /// the text once for the user message.
        /// </summary>
        private void LogError(string message)
        {
            Trc(message);
            Owner.MsgError(message);
        }

        private void LogError(string format, params object[] args)
        {
            Trc(format, args);
            Owner.MsgError(string.Format(format, args));
        }

        /// <summary>
        /// Field "DTime" with command "G" switches the printer display back to date and time;
        /// callers at init treat a NAK as fatal, and later callers ignore the result.
        /// </summary>
        private bool SetDisplayToDateAndTime()
        {
            Log("Sending Display Text");
            return SendFiscalCommand("G", "DTime");
        }

        #endregion Tools
    }
}
