/*
 * Turns an XML document into calls to overridable, device-specific fiscal printer operations.
 * PrintFiscal loads the XML and walks the children of the root element: non-fiscal-bill nodes go
 * to PrintNonFiscalSegment, while fiscal-bill and fiscal-invoice nodes go to PrintFiscalSegment.
 * PrintFiscalSegment opens a bill, sends each child element (items, payments, text, barcodes,
 * taxes) to its print method, and closes the bill to get a document number. A FiscalException
 * voids open bills and retries the same segment; an UnrecoverableFiscalException voids open bills
 * and ends the segment or the whole call. Plain printing through Print runs the inherited Decode,
 * whose overrides here collect text into pagesBuffer page by page, then hands each page's lines to
 * PrintNonFiscalLines.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Xml;

using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.Printers;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Utilities;
using QUAVORIX.Translation;

#pragma warning disable IDE1006
namespace QUAVORIX.FrontEnd.Devices.FiscalPrinters
{
    /// <summary>
    /// Ends fiscal printing without a retry: PrintFiscal voids open bills and then returns null or
    /// skips the segment. The base OpenFiscalInvoice throws it.
    /// </summary>
    public class UnrecoverableFiscalException : ApplicationException
    {
        public UnrecoverableFiscalException()
        {
        }
    }

    /// <summary>
    /// Marks a failure that PrintFiscal retries: it voids open bills and prints the same segment
    /// again, with no limit on the number of attempts.
    /// </summary>
    public class FiscalException : ApplicationException
    {
        public FiscalException()
        {
        }

        public FiscalException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Derived printers supply the abstract bill, payment and report operations and may override
    /// the virtual hooks; the XML walking, retry handling and text buffering stay in this class.
    /// </summary>
    public abstract class FiscalPrinterBase : PrinterBase, IPrinter, IFiscalPrinter, IMultiDevice
    {
        /// <summary>
        /// GetTextAttributes combines these with bitwise OR, which works because each value is a
        /// distinct power of two; for example bold plus wide gives 5.
        /// </summary>
        [Flags]
        public enum FontAttributes : int
        {
            None = 0,
            Bold = 1,
            High = 2,
            Wide = 4,
            Narrow = 8,
        }


        /// <summary>
        /// Holds one StringBuilder per page: StartDocument clears the list, StartPage adds a
        /// builder, and AppendTextToPage writes to the last one, so StartPage must run before any
        /// text is appended.
        /// </summary>
        protected List<StringBuilder> pagesBuffer;
        /// <summary>
        /// Column width at which "text" nodes inside fiscal segments are wrapped before PrintText
        /// is called; the constructor sets it to 30.
        /// </summary>
        protected int maxTextLength;
        /// <summary>
        /// When true, non-fiscal "text" nodes pass their InnerXml, keeping inner markup; otherwise
        /// only their InnerText is passed.
        /// </summary>
        protected bool canFormatNonFiscalLines;

        #region Abstract Methods

        //non fiscal printing
        protected abstract void PrintNonFiscalLines(string[] lines, int maxLen);

        //fiscal operations
        protected abstract void VoidOpenBills();
        /// <summary>
        /// logoIndex is -1 when the bill node has no logoIndex attribute, and transNum is 0 when
        /// transaction/trans-num is missing.
        /// </summary>
        protected abstract void OpenFiscalBill(XmlNode node, string voidCode, int transNum, int logoIndex);
        protected abstract void PrintText(string text, FontAttributes attributes);
        /// <summary>
        /// Always receives the positive size of the discount; PrintFiscalSegment applies Math.Abs
        /// before calling.
        /// </summary>
        protected abstract void PrintDiscount(XmlNode node, string description, decimal totalPrice);
        protected abstract void PrintSupplement(XmlNode node, string description, decimal totalPrice);
        /// <summary>
        /// amount may be the cash handed over rather than the due amount; see the cash-given
        /// handling in PrintFiscalSegment.
        /// </summary>
        protected abstract void PrintPayment(XmlNode node, string paymentType, string description, decimal amount);
        /// <summary>
        /// The returned value becomes the fiscal document number; PrintFiscal replaces a 0 with 1.
        /// </summary>
        protected abstract int CloseFiscalBill();

        public abstract void PrintEJByDate(DateTime dateFrom, DateTime dateTo);
        public abstract void PrintEJByClosureNumber(int numFrom, int numTo);

        public abstract void PrintFiscalReportByDate(DateTime dateFrom, DateTime dateTo);
        public abstract void PrintFiscalReportByClosureNum(int numFrom, int numTo);

        //status operations
        protected abstract void SetDateTime();
        protected abstract void SetBillHeader();

        public abstract FiscalPrinterClosingData EndOfDayClosing();

        #endregion //Abstract Methods

        #region Base Properties

        public string SerialNumber
        {
            get
            {
                return serialNumber;
            }
            set
            {
                serialNumber = value;
            }
        }

        private string serialNumber;

        #endregion //Base Properties

        #region Non Implementation Specific Methods

        /// <summary>
        /// Sets the default layout: unit font widths, 40 characters per line, and wrapping of
        /// fiscal text at 30 columns.
        /// </summary>
        protected FiscalPrinterBase(DevManager owner) : base(owner)
        {
            pagesBuffer = new List<StringBuilder>();
            FontAWidth = 1f;
            FontBWidth = 1f;
            FontWidth = 1f;
            WidthFactor = 1;
            CharsPerLine = 40;
            maxTextLength = 30;
        }

        #region Multi Device

        /// <summary>
        /// Does nothing here.
        /// </summary>
        public void Enable() { }

        /// <summary>
        /// By default stores nothing and reports failure.
        /// </summary>
        public virtual bool StoreBitmapsFiscal(Bitmap[] bitmaps)
        {
            return false;
        }

        public virtual bool OpenFiscalDay(DbOperator currentOperator)
        {
            return true;
        }

        /// <summary>
        /// Writes the answer into the argument and also returns it; every function code except
        /// BirthDate and SetRegistrationDate is reported as supported.
        /// </summary>
        public virtual bool ManagesFunction(QUAVORIXFunctionsFiscalManagement functionManagement)
        {
            Trace.Assert(functionManagement != null, "Missing mandatory parameter");
            functionManagement.IsSupported = functionManagement.FunctionCode != QUAVORIXFunctionsFiscalManagement.FunctionCodes.BirthDate
                && functionManagement.FunctionCode != QUAVORIXFunctionsFiscalManagement.FunctionCodes.SetRegistrationDate;
            return functionManagement.IsSupported;
        }

        /// <summary>
        /// Same pattern: every delete type except FiscalCancel is reported as supported.
        /// </summary>
        public virtual bool ManagesDeleteMode(DeleteOperationsFiscalManagement deleteOperationManagement)
        {
            Trace.Assert(deleteOperationManagement != null, "Missing mandatory parameter");
            deleteOperationManagement.IsSupported = deleteOperationManagement.DeleteType != DeleteOperationsFiscalManagement.DeleteTypes.FiscalCancel;
            return deleteOperationManagement.IsSupported;
        }

        #endregion //Multi Device

        #region Printer Base Overrides

        protected void AppendTextToPage(string text)
        {
            // Writes to the last page only, so text always lands on the page most recently
            // started.
            pagesBuffer[pagesBuffer.Count - 1].Append(text);
        }

        protected override void LineFeed()
        {
            AppendTextToPage("\n");
            // Resetting the cursor to 0 lets SetPosition pad from the start of the new line.
            CursorPosition = 0;
        }


        /// <summary>
        /// Padding uses one space per column, so the cursor counts characters, not pixels.
        /// </summary>
        protected override void SetPosition(float pixel)
        {
            // Lowering the target slightly stops float rounding from adding an extra column: a
            // target of 5.0000001 becomes 4.9991, so padding stops at column 5 instead of 6.
            pixel -= 0.001f;

            // If the cursor is already at or past the target, nothing is added.
            while (CursorPosition < pixel)
            {
                AppendTextToPage(" ");
                CursorPosition++;
            }
        }

        protected override void StartDocument()
        {
            // Only clears the pages; StartPage must follow to create the first buffer.
            pagesBuffer.Clear();
        }

        protected override void StartPage()
        {
            pagesBuffer.Add(new StringBuilder());
            CursorPosition = 0;
        }

        /// <summary>
        /// ConvertAmp runs first. If the result starts with '&amp;', that character and the one
        /// after it are removed. The text is then appended, the cursor moves by its length, and the
        /// ref argument is cleared so the caller sees it as consumed.
        /// </summary>
        protected override void AddString(ref string data)
        {
            ConvertAmp(ref data);

            if (data.Length > 0 && data[0] == '&')
            {
                data = data.Substring(2, data.Length - 2);
            }

            AppendTextToPage(data);
            CursorPosition += data.Length;
            data = "";
        }

        /// <summary>
        /// Keeps the line printable by mapping characters above 127. Listed lowercase accented
        /// vowels become plain vowels, listed uppercase ones become uppercase plain vowels, and any
        /// other such character becomes '_'. With useAccent, each vowel is followed by an
        /// apostrophe, which adds one character, so a later double space is shortened for each
        /// accent to keep the length. For example, with useAccent, "è  x" becomes "e' x", and both
        /// are four characters long.
        /// </summary>
        protected string ConvertString(string line, bool useAccent)
        {
            string accent = "";
            if (useAccent)
            {
                accent = "'";
            }

            int accentsNumber = 0;
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < line.Length; i++)
            {
                // Characters of 127 and below are copied unchanged, apart from the space removal
                // below.
                if (line[i] > 127)
                {
                    int index = "àèìòùáéíóúäëïöü".IndexOf(line[i]);
                    if (index >= 0)
                    {
                        if (useAccent)
                        {
                            accentsNumber++;
                        }

                        // The plain-vowel string is laid out in the same order as the accented
                        // string, so the same index selects the matching vowel.
                        sb.Append("aeiouaeiouaeiou"[index].ToString() + accent);
                        continue;
                    }

                    index = "ÀÈÌÒÙÁÉÍÓÚÄËÏÖÜ".IndexOf(line[i]);
                    if (index >= 0)
                    {
                        if (useAccent)
                        {
                            accentsNumber++;
                        }

                        sb.Append("aeiouaeiouaeiou"[index].ToString().ToUpper() + accent);
                        continue;
                    }

                    sb.Append('_');
                    continue;
                }

                // A pending accent is absorbed by skipping the first space of a pair; a single
                // space is kept.
                if (accentsNumber > 0)
                {
                    int nextPosition = i + 1;
                    if (nextPosition < line.Length && line[i] == Convert.ToChar(" ") && line[nextPosition] == Convert.ToChar(" "))
                    {
                        accentsNumber--;
                        continue;
                    }
                }
                sb.Append(line[i]);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Finds "TOT" without regard to case, by searching an uppercase copy while editing a
        /// builder that keeps the original case, and replaces the second letter: 'O' becomes 'Q'
        /// and a lowercase 'o' becomes 'c'. For example, "TOTALE" becomes "TQTALE" and "Totale"
        /// becomes "Tctale". A second pass replaces the zero in "T0T" with 'Q'.
        /// </summary>
        protected string ConvertTotal(string line)
        {
            string upper = line.ToUpper();
            StringBuilder sb = new StringBuilder(line);
            int pos = 0;

            // The search string is never changed, and pos advances only one character after each
            // hit, so overlapping matches such as "TOTOT" are each handled.
            while ((pos = upper.IndexOf("TOT", pos)) >= 0)
            {
                pos += 1;

                if (sb[pos] == 'O')
                {
                    sb[pos] = 'Q';
                }
                else
                {
                    sb[pos] = 'c';
                }
            }

            pos = 0;
            while ((pos = upper.IndexOf("T0T", pos)) >= 0)
            {
                pos += 1;
                if (sb[pos] == '0')
                {
                    sb[pos] = 'Q';
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Writes the barcode as rebuilt XML on its own line, so that after the split in Print it
        /// reaches PrintNonFiscalLines as a single line, as in PrintNonFiscalSegment.
        /// </summary>
        protected override void PrintBarcode(NameValueCollection attributes, string barcode)
        {
            if (CursorPosition > 0)
            {
                AppendTextToPage("\n");
            }

            string val = RebuildXml("barcode", attributes, barcode);
            AppendTextToPage(val + "\n");
            CursorPosition = 0;
        }

        /// <summary>
        /// Decode fills pagesBuffer through the overrides above. Each page is then split on '\n',
        /// and its longest line length is passed along with the lines.
        /// </summary>
        public virtual void Print(string data)
        {
            Decode(data);
            foreach (StringBuilder buff in pagesBuffer)
            {
                // Text ending in '\n' produces a final empty element, so a page ending with
                // LineFeed passes one empty line at the end.
                string[] lines = buff.ToString().Split('\n');
                int maxLen = 0;
                for (int i = 0; i < lines.Length; i++)
                {
                    if (lines[i].Length > maxLen)
                    {
                        maxLen = lines[i].Length;
                    }
                }

                PrintNonFiscalLines(lines, maxLen);
            }
        }

        /// <summary>
        /// The device called by this method should wait that printing process is terminated before returning
        /// </summary>
        /// <param name="data"></param>
        public void PrintSyncronous(string data)
        {
            // Calls Print and adds no waiting of its own.
            Print(data);
        }

        /// <summary>
        /// Releases nothing by default.
        /// </summary>
        public virtual void Close()
        {
        }

        #region Additional overrides

        /// <summary>
        /// Converts the StringCollection built by PrintNonFiscalSegment into the array form that
        /// derived classes implement.
        /// </summary>
        protected void PrintNonFiscalLines(StringCollection lines, int maxLen)
        {
            string[] linesArray = new string[lines.Count];
            lines.CopyTo(linesArray, 0);
            PrintNonFiscalLines(linesArray, maxLen);
        }
        #endregion

        #endregion //Printer Base Overrides

        #region Xml methods

        /// <summary>
        /// Called first in PrintFiscalSegment, before any value is read from the node, so an
        /// override can change the node before it is processed.
        /// </summary>
        protected virtual void PreprocessFiscalNode(XmlNode nodeFiscalBill)
        {
        }

        /// <summary>
        /// Throwing here means that, on a printer without an override, a fiscal-invoice node makes
        /// PrintFiscal void open bills and return null.
        /// </summary>
        protected virtual void OpenFiscalInvoice(XmlNode node, string voidCode, int transNum)
        {
            throw new UnrecoverableFiscalException();
        }

        /// <summary>
        /// Used for menu-article lines, comments and "br" nodes, which carry no font attributes.
        /// </summary>
        protected virtual void PrintText(string text)
        {
            PrintText(text, FontAttributes.None);
        }

        /// <summary>
        /// By default, barcodes inside fiscal segments print nothing.
        /// </summary>
        protected virtual void PrintFiscalBarcode(NameValueCollection attributes, string barcode)
        {
        }

        [Obsolete("This is obsolete since the introduction of (Epson) Telematic Recorder, in which taxable amount is needed to correctly handle VATs")]
        protected virtual void PrintArticle(XmlNode node, string description, string quantityDescription, decimal quantity, decimal weight,
            decimal unitAmount, decimal totalPrice, decimal discountAmount, decimal vatPercent)
        {
            // Reached only when a derived class overrides neither PrintArticle signature, because
            // the newer overload forwards here.
            Trace.Assert(false, "Obsolete: Please override overloaded signature of this method");
        }
        /// <summary>
        /// Taxable amount is needed to correctly handle VATs (introduction of (Epson) Telematic Recorder)
        /// </summary>
        protected virtual void PrintArticle(System.Xml.XmlNode node, string description, string quantityDescription, decimal quantity, decimal weight, decimal unitAmount, decimal totalPrice, decimal discountAmount, decimal? taxableAmount, decimal vatPercent)
        {
            // Passes the call on without taxableAmount, so a derived class that overrides only the
            // older signature still receives article calls.
            PrintArticle(node, description, quantityDescription, quantity, weight, unitAmount, totalPrice, discountAmount, vatPercent);
        }

        /// <param name="node"></param>
        /// <param name="description"></param>
        /// <param name="isArticleTax"></param>
        /// <param name="taxPercent">if this is 0, taxableAmt is the total amount of a discount</param>
        /// <param name="taxableAmt"></param>
        /// <param name="taxAmt"></param>
        /// <param name="manualTaxAmt"></param>
        /// <param name="manualTaxQty"></param>
        /// <param name="taxAmtDiff"></param>
        protected virtual void PrintTax(XmlNode node, string description, bool isArticleTax, decimal taxPercent, decimal taxableAmt, decimal taxAmt, decimal manualTaxAmt, decimal manualTaxQty, decimal taxAmtDiff)
        {
            // The tax is printed as a one-unit article whose unit, total and taxable amounts all
            // equal lineAmt. For example, with taxAmt 10, manualTaxAmt 2 and taxAmtDiff 0.5,
            // lineAmt is 11.5.
            decimal lineAmt = taxAmt + manualTaxAmt - taxAmtDiff;
            PrintArticle(null, description, "", 1, 1, lineAmt, lineAmt, 0, lineAmt, taxPercent);
        }


        [Obsolete("This is obsolete since the introduction of (Epson) Telematic Recorder, in which taxable amount is needed to correctly handle VATs")]
        protected virtual void PrintReturnedArticle(XmlNode node, string description, string quantityDescription, decimal quantity, decimal weight,
            decimal unitAmount, decimal absoluteTotalPrice, decimal discountAmount, decimal vatPercent)
        {
            Trace.Assert(false, "Obsolete: Please override overloaded signature of this method");
        }
        /// <summary>
        /// Taxable amount is needed to correctly handle VATs (introduction of (Epson) Telematic Recorder)
        /// </summary>
        protected virtual void PrintReturnedArticle(XmlNode node, string description, string quantityDescription, decimal quantity, decimal weight, decimal unitAmount,
            decimal absoluteTotalPrice, decimal discountAmount, decimal? absoluteTaxableAmount, decimal vatPercent)
        {
            // Same forwarding as PrintArticle: taxableAmount is dropped so an override of the
            // older signature is still called.
            PrintReturnedArticle(node, description, quantityDescription, quantity, weight, unitAmount, absoluteTotalPrice, discountAmount, vatPercent);
        }

        /// <summary>
        /// By default, fiscal-vat-code nodes print nothing.
        /// </summary>
        protected virtual void PrintVATCode(string vatCode)
        {
        }

        protected virtual void InitFiscalMemory()
        {
        }

        /// <summary>
        /// By default every configuration value is accepted.
        /// </summary>
        public virtual bool CanInstantiate(IniValue param)
        {
            return true;
        }

        #region Helper functions

        /// <summary>
        /// nodeName is an XPath relative to node; a missing child gives an empty string.
        /// </summary>
        protected string GetStringNodeValue(XmlNode node, string nodeName)
        {
            XmlNode currentNode = node.SelectSingleNode(nodeName);
            if (currentNode != null)
            {
                return currentNode.InnerText;
            }

            return "";
        }

        /// <summary>
        /// A missing or empty child gives 0. XmlConvert parses the XML Schema decimal format
        /// regardless of culture, so "12.50" parses while "12,50" throws FormatException.
        /// </summary>
        protected decimal GetDecimalNodeValue(XmlNode node, string nodeName)
        {
            XmlNode currentNode = node.SelectSingleNode(nodeName);
            if (currentNode != null && currentNode.InnerText != "")
            {
                return XmlConvert.ToDecimal(currentNode.InnerText);
            }

            return 0;
        }

        /// <summary>
        /// Same rules as GetDecimalNodeValue, for integers.
        /// </summary>
        protected int GetIntNodeValue(XmlNode node, string nodeName)
        {
            XmlNode currentNode = node.SelectSingleNode(nodeName);

            if (currentNode != null && currentNode.InnerText != "")
            {
                return XmlConvert.ToInt32(currentNode.InnerText);
            }

            return 0;
        }

        /// <summary>
        /// Returns one entry per matching node in document order, or an empty list when nothing
        /// matches.
        /// </summary>
        protected List<string> GetStringsMultipleNodesValue(XmlNode node, string nodeName)
        {
            List<string> strings = new List<string>();
            foreach (XmlNode currentNode in node.SelectNodes(nodeName))
            {
                strings.Add((currentNode == null ? "" : currentNode.InnerText));
            }

            return strings;
        }

        #endregion //Helper functions

        /// <summary>
        /// Returns the document number from CloseFiscalBill. Child elements are handled strictly in
        /// document order, so the totals used for payments include only the items that come before
        /// each payment.
        /// </summary>
        private int PrintFiscalSegment(XmlNode node, string voidCode)
        {
            // Set by any non-void not-printed-article item; once set, some payments may be left
            // unprinted (see below).
            bool hasNotCollectedArticles = false;
            // Sums total-price over items whose type has no "void-" prefix and is not
            // not-printed-article.
            decimal totalAmount = 0;
            decimal totalPaid = 0;
            // Only a fiscal-invoice node opens through OpenFiscalInvoice; every other node opens
            // through OpenFiscalBill.
            bool needsEntireBill = node.Name == "fiscal-invoice";

            PreprocessFiscalNode(node);

            int logoIndex = -1;
            if (node.Attributes["logoIndex"] != null)
            {
                logoIndex = XmlConvert.ToInt32(node.Attributes["logoIndex"].Value);
            }

            int transNum = GetIntNodeValue(node, "transaction/trans-num");

            if (needsEntireBill)
            {
                OpenFiscalInvoice(node, voidCode, transNum);
            }
            else
            {
                OpenFiscalBill(node, voidCode, transNum, logoIndex);
            }

            // "*" selects every child element. Any name not listed in the switch throws
            // ArgumentException after the bill has been opened, and PrintFiscal does not catch
            // ArgumentException, so it reaches the caller.
            XmlNodeList billNodes = node.SelectNodes("*");

            foreach (XmlNode currentNode in billNodes)
            {
                switch (currentNode.Name.ToLower())
                {
                    case "trans-item":
                        // Every trans-item must have a type attribute; without one, reading Value
                        // throws NullReferenceException.
                        string type = currentNode.Attributes["type"].Value;
                        string description = GetStringNodeValue(currentNode, "description");
                        string quantityDescription = GetStringNodeValue(currentNode, "quantity-description");
                        decimal quantity = GetDecimalNodeValue(currentNode, "quantity");
                        decimal weight = GetDecimalNodeValue(currentNode, "weight");
                        decimal totalPrice = GetDecimalNodeValue(currentNode, "total-price");
                        decimal unitPrice = GetDecimalNodeValue(currentNode, "unit-price");
                        decimal discount = GetDecimalNodeValue(currentNode, "discount");
                        decimal vat = GetDecimalNodeValue(currentNode, "vat-percent");

                        // Stored as an absolute value, and null rather than 0 when the node is
                        // missing or empty, so the print methods can tell "not given" from zero.
                        XmlNode taxableAmountNode = currentNode.SelectSingleNode("taxable-amount");
                        decimal? taxableAmount = null;
                        if (taxableAmountNode != null && taxableAmountNode.InnerText != "")
                        {
                            taxableAmount = Math.Abs(XmlConvert.ToDecimal(taxableAmountNode.InnerText));
                        }

                        // Types with a "void-" prefix are left out of the totals. Since they match
                        // no case of the type switch, they print nothing, and neither does
                        // not-printed-article.
                        if (!type.StartsWith("void-"))
                        {
                            if (type != "not-printed-article")
                            {
                                totalAmount += totalPrice;
                            }
                            else
                            {
                                hasNotCollectedArticles = true;
                            }
                        }
                        switch (type)
                        {
                            // A non-negative total is a sale. A negative total with a negative
                            // quantity or weight is a return, passed as a positive amount. Any
                            // other negative total is a discount. For example, total -2 with
                            // quantity 1 calls PrintDiscount(2), while total -2 with quantity -1
                            // calls PrintReturnedArticle.
                            case "article":
                                if (totalPrice >= 0)
                                {
                                    PrintArticle(currentNode, description, quantityDescription, quantity, weight, unitPrice, totalPrice, discount, taxableAmount, vat);
                                }
                                else if (quantity < 0 || weight < 0)
                                {
                                    PrintReturnedArticle(currentNode, description, quantityDescription, quantity, weight, unitPrice, Math.Abs(totalPrice), discount, taxableAmount, vat);
                                }
                                else
                                {
                                    PrintDiscount(currentNode, description, Math.Abs(totalPrice));
                                }
                                break;

                            case "discount":
                                // A non-negative discount amount is printed as a supplement.
                                if (totalPrice >= 0)
                                {
                                    PrintSupplement(currentNode, description, totalPrice);
                                }
                                else
                                {
                                    PrintDiscount(currentNode, description, Math.Abs(totalPrice));
                                }
                                break;

                            case "menu":
                                if (totalPrice >= 0)
                                {
                                    // A menu is printed as a single article with quantity 1 and
                                    // weight 0, and its count is moved into the description; for
                                    // example, quantity 3 gives "3 X description".
                                    PrintArticle(currentNode, quantity.ToString() + " X " + description, "", 1, 0, totalPrice, totalPrice, discount, taxableAmount, vat);
                                }
                                else
                                {
                                    PrintReturnedArticle(currentNode, quantity.ToString() + " X " + description, "", 1, 0, totalPrice, Math.Abs(totalPrice), discount, taxableAmount, vat);
                                }
                                break;

                            case "menu-article":
                                // The two leading spaces indent the component under its menu line;
                                // it prints as text, not as a sale.
                                PrintText("  " + quantity.ToString() + " X " + description);
                                break;

                            case "comment":
                                // A missing quantity reads as 0, so such a comment prints as "0 X
                                // description".
                                if (quantity == 1)
                                {
                                    PrintText(description);
                                }
                                else
                                {
                                    PrintText(quantity.ToString() + " X " + description);
                                }

                                break;
                        }
                        break;

                    case "payment":
                        // type and description reuse the variables declared in the trans-item
                        // case.
                        type = currentNode.Attributes["type"].Value;
                        description = GetStringNodeValue(currentNode, "description");
                        decimal amount = GetDecimalNodeValue(currentNode, "amount");
                        decimal cashGiven = GetDecimalNodeValue(currentNode, "cash-given");
                        decimal cashChange = GetDecimalNodeValue(currentNode, "cash-change");
                        string ccDescription = GetStringNodeValue(currentNode, "credit-card-description");
                        string vchDescription = GetStringNodeValue(currentNode, "voucher-description");
                        string curDescription = GetStringNodeValue(currentNode, "currency-description");
                        bool isPrepayment = GetStringNodeValue(currentNode, "prepayment") == "true";

                        // When cash is handed over and the payment is not a prepayment, the amount
                        // printed is the cash given. For example, amount 18 with cash-given 20
                        // prints 20.
                        if (cashGiven > 0 && !isPrepayment)
                        {
                            amount = cashGiven;
                        }

                        // The checks run in order, so a credit-card description beats a currency
                        // description, which beats a voucher description, which beats the plain
                        // description.
                        if (vchDescription != "")
                        {
                            description = vchDescription;
                        }

                        if (curDescription != "")
                        {
                            description = curDescription;
                        }

                        if (ccDescription != "")
                        {
                            description = ccDescription;
                        }

                        // With not-collected articles present, a positive payment prints only
                        // while the sum already paid is below totalAmount. For example, with a
                        // total of 10, payments of 10 and then 5 print only the first, because 10
                        // < 10 is false. Negative payments always print.
                        if (!hasNotCollectedArticles || amount < 0 || totalPaid < totalAmount)
                        {
                            PrintPayment(currentNode, type, description, amount);
                        }

                        // Only positive amounts are counted, including ones that were not printed.
                        if (amount > 0)
                        {
                            totalPaid += amount;
                        }

                        break;

                    case "text":
                        // Wraps the text at maxTextLength, then prints each resulting line with
                        // the node's font attributes.
                        string[] lines = Util.WrapText(currentNode.InnerText, maxTextLength).Split('\n');

                        for (int i = 0; i < lines.Length; i++)
                        {
                            PrintText(lines[i], GetTextAttributes(currentNode));
                        }

                        break;

                    case "barcode":
                        NameValueCollection attributes = new NameValueCollection();
                        foreach (XmlAttribute attribute in currentNode.Attributes)
                        {
                            attributes.Add(attribute.Name, attribute.Value);
                        }

                        // When no type is given, it is guessed from the length: 7, 8 or 13
                        // characters gives "ean", 11 or 12 gives "upc", and anything else gives
                        // "code-39". For example, a 13-digit code becomes "ean".
                        if (attributes["type"] == null)
                        {
                            int len = currentNode.InnerText.Length;
                            if (len == 7 || len == 8 || len == 13)
                            {
                                attributes["type"] = "ean";
                            }
                            else if (len == 12 || len == 11)
                            {
                                attributes["type"] = "upc";
                            }
                            else
                            {
                                attributes["type"] = "code-39";
                            }
                        }

                        PrintFiscalBarcode(attributes, currentNode.InnerText);
                        break;

                    case "fiscal-vat-code":
                        PrintVATCode(currentNode.InnerText);
                        break;

                    case "br":
                        // An empty text line stands for the line break.
                        PrintText("");
                        break;

                    case "tax":
                        bool isArticleTax = true;
                        // TryParse sets false on failure, so the default of true must be set
                        // again. A missing or unparsable article-tax therefore counts as true,
                        // while "False" in any case gives false.
                        if (!bool.TryParse(GetStringNodeValue(currentNode, "article-tax"), out isArticleTax))
                        {
                            isArticleTax = true;
                        }
                        var taxDescription = GetStringNodeValue(currentNode, "description");
                        var taxPercent = GetDecimalNodeValue(currentNode, "tax-percent");
                        // Reuses the nullable variable, but here GetDecimalNodeValue returns 0 for
                        // a missing node, so .Value always has a value.
                        taxableAmount = GetDecimalNodeValue(currentNode, "taxable-amount");
                        var taxAmount = GetDecimalNodeValue(currentNode, "tax-amount");
                        var taxManualAmount = GetDecimalNodeValue(currentNode, "manual-tax-amount");
                        var taxManualQty = GetDecimalNodeValue(currentNode, "manual-tax-qty");
                        var taxAmountDifference = GetDecimalNodeValue(currentNode, "tax-amount-difference");
                        PrintTax(currentNode, taxDescription, isArticleTax, taxPercent, taxableAmount.Value, taxAmount, taxManualAmount, taxManualQty, taxAmountDifference);
                        break;

                    // These header nodes produce no output in this loop; transaction was already
                    // read above for trans-num.
                    case "shop":
                    case "till":
                    case "cashier":
                    case "transaction":
                    case "logo":
                        break;

                    default:
                        throw new ArgumentException(string.Format("Invalid xml node: {0}", currentNode.Name));
                }
            }

            // Closing the bill gives the number that PrintFiscal stores, after mapping 0 to 1.
            return CloseFiscalBill();
        }

        /// <summary>
        /// Reads a comma-separated "attributes" attribute, ignoring case and surrounding spaces.
        /// Unknown words are ignored, and a missing attribute gives None. For example, "bold, WIDE"
        /// gives Bold and Wide, which is 5.
        /// </summary>
        private FontAttributes GetTextAttributes(XmlNode node)
        {
            FontAttributes fa = FontAttributes.None;
            XmlAttribute attributes = node.Attributes["attributes"];

            if (attributes != null)
            {
                foreach (string att in attributes.Value.Split(','))
                {
                    switch (att.Trim().ToLower())
                    {
                        case "bold":
                            fa |= FontAttributes.Bold;
                            break;

                        case "high":
                            fa |= FontAttributes.High;
                            break;

                        case "wide":
                            fa |= FontAttributes.Wide;
                            break;

                        case "narrow":
                            fa |= FontAttributes.Narrow;
                            break;
                    }
                }
            }
            return fa;
        }

        /// <summary>
        /// Builds one string per child element and passes them with the longest length. A barcode
        /// is kept as its full XML, in the same form that PrintBarcode writes on the Print path,
        /// and its markup counts toward maxLen.
        /// </summary>
        private void PrintNonFiscalSegment(XmlNode node)
        {
            StringCollection strings = new StringCollection();
            XmlNodeList nonFiscalNodes = node.SelectNodes("*");

            foreach (XmlNode currentNode in nonFiscalNodes)
            {
                switch (currentNode.Name.ToLower())
                {
                    case "text":
                        if (canFormatNonFiscalLines)
                        {
                            strings.Add(currentNode.InnerXml);
                        }
                        else
                        {
                            strings.Add(currentNode.InnerText);
                        }

                        break;

                    case "br":
                        strings.Add("");
                        break;

                    case "barcode":
                        strings.Add(currentNode.OuterXml);
                        break;

                    default:
                        throw new ArgumentException(string.Format("Invalid xml node: {0}", currentNode.Name));
                }
            }

            int maxLen = 0;
            foreach (string s in strings)
            {
                if (s.Length > maxLen)
                {
                    maxLen = s.Length;
                }
            }

            PrintNonFiscalLines(strings, maxLen);
        }

        /// <summary>
        /// Swallows every exception, so a failed void does not stop the retry or abort handling in
        /// PrintFiscal.
        /// </summary>
        private void TryVoidOpenBills()
        {
            try
            {
                VoidOpenBills();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Prints each segment of the document in order. If several fiscal segments succeed, the
        /// number of the last one is returned. An unrecoverable fiscal failure returns null even
        /// after earlier segments have printed.
        /// </summary>
        public virtual FiscalDocumentId PrintFiscal(string data, string voidCode)
        {
            FiscalDocumentId uniqueFiscalId = new FiscalDocumentId();
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(data);

            XmlNodeList fiscalBills = doc.SelectNodes("*/*");

            foreach (XmlNode node in fiscalBills)
            {
                if (node.Name == "non-fiscal-bill")
                {
                    // The loop ends only on success or an unrecoverable failure; a FiscalException
                    // repeats the same segment as many times as it occurs.
                    while (true)
                    {
                        try
                        {
                            PrintNonFiscalSegment(node);
                            break;
                        }
                        catch (FiscalException)
                        {
                            TryVoidOpenBills();
                            continue;
                        }
                        catch (UnrecoverableFiscalException)
                        {
                            TryVoidOpenBills();

                            // A completed fiscal segment always stores at least 1, so a 0 here
                            // cannot come from one. In that case the call returns null; otherwise
                            // only this segment is skipped and the next nodes are processed.
                            if (uniqueFiscalId.DocumentNumber == 0)
                            {
                                return null;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }
                else if (node.Name == "fiscal-bill")
                {
                    while (true)
                    {
                        try
                        {
                            uniqueFiscalId.DocumentNumber = PrintFiscalSegment(node, voidCode);

                            // Forcing a nonzero value lets a successful fiscal document be told
                            // apart from the 0 tested in the non-fiscal branch.
                            if (uniqueFiscalId.DocumentNumber == 0)
                            {
                                uniqueFiscalId.DocumentNumber = 1;
                            }
                            break;
                        }
                        catch (FiscalException)
                        {
                            TryVoidOpenBills();
                            continue;
                        }
                        catch (UnrecoverableFiscalException)
                        {
                            TryVoidOpenBills();
                            // Returns null even if earlier segments in the same document were
                            // printed.
                            return null;
                        }
                    }
                }
                else if (node.Name == "fiscal-invoice")
                {
                    // Handled like fiscal-bill; the difference is that PrintFiscalSegment opens it
                    // through OpenFiscalInvoice.
                    while (true)
                    {
                        try
                        {
                            uniqueFiscalId.DocumentNumber = PrintFiscalSegment(node, voidCode);

                            if (uniqueFiscalId.DocumentNumber == 0)
                            {
                                uniqueFiscalId.DocumentNumber = 1;
                            }
                            break;
                        }
                        catch (FiscalException)
                        {
                            TryVoidOpenBills();
                            continue;
                        }
                        catch (UnrecoverableFiscalException)
                        {
                            TryVoidOpenBills();
                            return null;
                        }
                    }
                }
                else
                {
                    // Thrown after any earlier segments have already printed; the remaining
                    // segments are not processed.
                    throw new ArgumentException(string.Format("Unknown fiscal xml node: {0}", node.Name));
                }
            }

            return uniqueFiscalId;
        }

        #endregion //Xml methods
        #region DirectInvoice and FiscalInvoice
        /// <summary>
        /// False by default.
        /// </summary>
        public virtual bool ManagesFiscalInvoices
        {
            get
            {
                return false;
            }
        }

        public virtual bool ManagesDirectInvoices
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Sets nothing by default and returns a translated message instead of a number.
        /// </summary>
        public virtual string SetInvoiceNumber(string invoiceNumber)
        {
            return Trl.T("Function not implemented by this printer");
        }

        #endregion
        /// <summary>
        /// 0 by default.
        /// </summary>
        public virtual int ReturnTransactionsDigits
        {
            get { return 0; }
        }

        /// <summary>
        /// True by default.
        /// </summary>
        public virtual bool ManageNotCollectedPayHigherTotal { get { return true; } }

        #region Drawer operations
        /// <summary>
        /// Does nothing by default.
        /// </summary>
        public virtual void FiscalDepositOrWithdrawCash(string xmlData) { }
        #endregion
        #endregion //Non Implementation Specific Methods
    }
}
#pragma warning restore IDE1006
