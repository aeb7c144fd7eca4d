using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.FiscalPrinters
{
    /// <summary>
    /// IBM 4610 KD3/KD5 fiscal printer on a serial port, driven with the 4610 commands of
    /// Printer4610 (ESC @ reset, ESC ! print mode, ESC i cut, ESC c 0 station). Fiscal bills are
    /// printed and numbered here; each bill goes to the day's journal and totals, which the end of
    /// day closing prints and clears. The KD3 also prints slips (invoices) on its slip station.
    /// </summary>
    public class Printer4610KDx : FiscalPrinterBase, ISlipPrinter
    {
        private class Closing
        {
            public FiscalPrinterClosingData Data;
            public DateTime Date;
            public List<string> Journal;
        }

        private static readonly byte[] Reset = { 0x1B, 0x40 };
        private static readonly byte[] Cut = { 0x1B, 0x69 };
        private static readonly byte[] SelectReceipt = { 0x1B, 0x63, 0x30, 0x02 };
        private static readonly byte[] SelectSlip = { 0x1B, 0x63, 0x30, 0x04 };

        private SerialPort port;
        private readonly List<Closing> closings = new List<Closing>();
        private List<string> journal = new List<string>();
        private int billNumber;
        private bool billOpen;
        private decimal billTotal;
        private decimal billPaid;
        private FiscalPrinterClosingData day;

        public Printer4610KDx(DevManager owner, IniValue param) : base(owner)
        {
            Name = param.ValueOf("Type", "IBM4610-KD5");
            port = new SerialPort(param.ValueOf("Port", null), "Printer " + Name, SerialPort.Handshaking.None);
            CharsPerLine = 38;
            maxTextLength = 38;
            Enabled = true;
            SerialNumber = param.ValueOf("SerialNumber", Name);
            day = new FiscalPrinterClosingData { SerialNumber = SerialNumber };
            port.Send(Reset);
            Trace.Log("{0} created on {1}", port.DeviceName, port.PortParameters);
        }

        public override void Close()
        {
            port?.Close();
            port = null;
        }

        private void PrintLine(string text, FontAttributes attributes = FontAttributes.None)
        {
            byte mode = (byte)(((attributes & FontAttributes.Bold) != 0 ? 0x08 : 0) | ((attributes & FontAttributes.High) != 0 ? 0x10 : 0) | ((attributes & FontAttributes.Wide) != 0 ? 0x20 : 0));
            port.SendBytes(0x1B, 0x21, mode);
            port.Send(text.Length > maxTextLength ? text.Substring(0, maxTextLength) : text);
            port.Send(0x0A);
            if (billOpen)
            {
                journal.Add(text);
            }
        }

        private void PrintAmountLine(string description, decimal amount)
        {
            string value = amount.ToString("N2");
            int width = Math.Max(0, maxTextLength - value.Length - 1);
            PrintLine((description ?? "").PadRight(width).Substring(0, width) + " " + value);
        }

        protected override void PrintNonFiscalLines(string[] lines, int maxLen)
        {
            port.Send(SelectReceipt);
            foreach (string line in lines)
            {
                foreach (string part in Util.WrapText(line, maxTextLength).Split('\n'))
                {
                    PrintLine(part);
                }
            }
            port.Send(Cut);
        }

        protected override void VoidOpenBills()
        {
            if (!billOpen)
            {
                return;
            }
            PrintLine("*** VOID ***", FontAttributes.Bold);
            port.Send(Cut);
            Owner.Journal(string.Format("Fiscal bill {0} voided", billNumber), false);
            billOpen = false;
        }

        protected override void OpenFiscalBill(XmlNode node, string voidCode, int transNum, int logoIndex)
        {
            VoidOpenBills();
            port.Send(Reset);
            port.Send(SelectReceipt);
            billNumber++;
            billOpen = true;
            billTotal = 0;
            billPaid = 0;
            PrintLine(string.Format("FISCAL RECEIPT {0:0000}  {1:dd.MM.yyyy HH:mm}", billNumber, DateTime.Now), FontAttributes.Bold);
        }

        protected override void PrintText(string text, FontAttributes attributes)
        {
            PrintLine(text, attributes);
        }

        protected override void PrintArticle(XmlNode node, string description, string quantityDescription, decimal quantity, decimal weight, decimal unitAmount, decimal totalPrice, decimal discountAmount, decimal vatPercent)
        {
            if (!string.IsNullOrEmpty(quantityDescription))
            {
                PrintLine(quantityDescription);
            }
            PrintAmountLine(description, totalPrice);
            billTotal += totalPrice;
            day.TurnoverAmount += totalPrice;
        }

        protected override void PrintReturnedArticle(XmlNode node, string description, string quantityDescription, decimal quantity, decimal weight, decimal unitAmount, decimal absoluteTotalPrice, decimal discountAmount, decimal vatPercent)
        {
            PrintAmountLine(description, -absoluteTotalPrice);
            billTotal -= absoluteTotalPrice;
            day.RefundsAmount += absoluteTotalPrice;
        }

        protected override void PrintDiscount(XmlNode node, string description, decimal totalPrice)
        {
            PrintAmountLine(description, totalPrice);
            billTotal += totalPrice;
            day.DiscountsAmount += Math.Abs(totalPrice);
        }

        protected override void PrintSupplement(XmlNode node, string description, decimal totalPrice)
        {
            PrintAmountLine(description, totalPrice);
            billTotal += totalPrice;
            day.TurnoverAmount += totalPrice;
        }

        protected override void PrintPayment(XmlNode node, string paymentType, string description, decimal amount)
        {
            if (!billOpen || amount < 0)
            {
                return;
            }
            if (billPaid == 0)
            {
                PrintAmountLine("TOTAL", billTotal);
            }
            PrintAmountLine(string.IsNullOrEmpty(description) ? paymentType : description, amount);
            billPaid += amount;
            day.CollectedAmount += amount;
        }

        protected override int CloseFiscalBill()
        {
            if (!billOpen)
            {
                return billNumber;
            }
            if (billPaid == 0)
            {
                PrintAmountLine("TOTAL", billTotal);
            }
            if (billPaid > billTotal)
            {
                PrintAmountLine("CHANGE", billPaid - billTotal);
                day.CollectedAmount -= billPaid - billTotal;
            }
            else if (billPaid < billTotal)
            {
                day.NonCollectedAmount += billTotal - billPaid;
            }
            PrintLine(string.Format("S/N {0}", SerialNumber));
            port.Send(Cut);
            billOpen = false;
            day.FiscalBillsPrinted++;
            return billNumber;
        }

        public override FiscalPrinterClosingData EndOfDayClosing()
        {
            VoidOpenBills();
            FiscalPrinterClosingData closing = day;
            closing.ClosingNum = closings.Count + 1;
            closings.Add(new Closing { Data = closing, Date = DateTime.Today, Journal = journal });
            PrintClosing(closing, "Z REPORT");
            day = new FiscalPrinterClosingData { SerialNumber = SerialNumber };
            journal = new List<string>();
            billNumber = 0;
            return closing;
        }

        private void PrintClosing(FiscalPrinterClosingData data, string title)
        {
            port.Send(SelectReceipt);
            PrintLine(string.Format("{0} {1:0000}", title, data.ClosingNum), FontAttributes.Bold);
            PrintLine(string.Format("Fiscal bills {0}", data.FiscalBillsPrinted));
            PrintAmountLine("Turnover", data.TurnoverAmount);
            PrintAmountLine("Refunds", data.RefundsAmount);
            PrintAmountLine("Discounts", data.DiscountsAmount);
            PrintAmountLine("Collected", data.CollectedAmount);
            PrintAmountLine("Not collected", data.NonCollectedAmount);
            port.Send(Cut);
        }

        public override void PrintEJByDate(DateTime dateFrom, DateTime dateTo)
        {
            PrintNonFiscalLines(closings.Where(c => c.Date >= dateFrom.Date && c.Date <= dateTo.Date).SelectMany(c => c.Journal).ToArray(), maxTextLength);
        }

        public override void PrintEJByClosureNumber(int numFrom, int numTo)
        {
            PrintNonFiscalLines(closings.Where(c => c.Data.ClosingNum >= numFrom && c.Data.ClosingNum <= numTo).SelectMany(c => c.Journal).ToArray(), maxTextLength);
        }

        public override void PrintFiscalReportByDate(DateTime dateFrom, DateTime dateTo)
        {
            foreach (Closing closing in closings.Where(c => c.Date >= dateFrom.Date && c.Date <= dateTo.Date))
            {
                PrintClosing(closing.Data, "FISCAL REPORT");
            }
        }

        public override void PrintFiscalReportByClosureNum(int numFrom, int numTo)
        {
            foreach (Closing closing in closings.Where(c => c.Data.ClosingNum >= numFrom && c.Data.ClosingNum <= numTo))
            {
                PrintClosing(closing.Data, "FISCAL REPORT");
            }
        }

        /// <summary>
        /// The printer takes the time of the bills from this machine, so there is nothing to set.
        /// </summary>
        protected override void SetDateTime()
        {
            Trace.Trc("{0}: bills carry the time of this machine", Name);
        }

        /// <summary>
        /// The header comes with each bill's data.
        /// </summary>
        protected override void SetBillHeader()
        {
            Trace.Trc("{0}: bill header comes with each bill", Name);
        }

        /// <summary>
        /// Prints the document's lines on the slip station.
        /// </summary>
        bool ISlipPrinter.Print(SlipPrinterPrinterData docData)
        {
            VoidOpenBills();
            Decode(docData.Data);
            port.Send(SelectSlip);
            foreach (StringBuilder page in pagesBuffer)
            {
                foreach (string line in page.ToString().Split('\n'))
                {
                    PrintLine(line);
                }
            }
            port.Send(Reset);
            return true;
        }
    }
}
