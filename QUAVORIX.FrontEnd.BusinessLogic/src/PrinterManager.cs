/*
 * Decides which documents a closing transaction prints and which single print type stands for
 * them. PrinterManagerFactory wraps a BLogic in a PrinterManagerBase, and
 * GetDocumentsToBePrintedAndType is the main path: DocumentsToBePrinted sets four flags from the
 * selected printers, the fiscal printer and the customer, then GetDocumentType reduces those flags
 * to one PrintType. Most other checks in the base class return true unconditionally, and the
 * button-enabled methods pass straight through to bl.MC. Every public member is virtual, so a
 * subclass can replace any single decision.
 */
using System;
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public static class PrinterManagerFactory
    {
        public static IPrinterManager01 CreatePrinterManager(BLogic bl, DbSystemParameters.CountryCodes country)
        {
            // The country is not used; every country gets the base manager.
            return new PrinterManagerBase(bl);
        }
    }

    public class PrinterManagerBase : IPrinterManager01
    {
        /// <summary>
        /// Set once by the constructor and used by CanContinueOnError and
        /// GetDocumentsToBePrintedAndType; the button methods take their own BLogic argument
        /// instead.
        /// </summary>
        protected BLogic BL;

        public PrinterManagerBase(BLogic bl)
        {
            BL = bl;
        }

        public virtual bool CanKeepApplicationRunnig()
        {
            return true;
        }

        /// <summary>
        /// The isEnabled argument is ignored; the base class reports the printer as enabled in
        /// every case.
        /// </summary>
        public virtual bool CheckPrinterEnabled(bool isEnabled)
        {
            return true;
        }

        public virtual bool CanPrintDocumentType(BLogic.ReprintTransDocType docType)
        {
            return true;
        }

        public virtual bool CanContinueOnError(DbSharedPrinter printer, string errorMessage)
        {
            // A yes answer means retry. int.MaxValue is passed to MsgQuestion.
            return BL.MsgQuestion(
                    QUAVORIX.Translation.Trl.T("{0}\nDo you want to retry?", errorMessage),
                    int.MaxValue);
        }

        /// <summary>
        /// When DocumentsToBePrinted sets both printFiscalBill and printInvoice, this returns
        /// FiscalBill, so the invoice flag is not reflected in the returned type.
        /// </summary>
        public virtual PrintType GetDocumentType(bool printBill, bool printFiscalBill, bool printReceipt, bool printInvoice)
        {
            PrintType printType = PrintType.None;
            // Only one type is returned, picked in this order: bill, fiscal bill, receipt,
            // invoice.
            if (printBill)
            {
                printType = PrintType.Bill;
            }
            else if (printFiscalBill)
            {
                printType = PrintType.FiscalBill;
            }
            else if (printReceipt)
            {
                printType = PrintType.Receipt;
            }
            else if (printInvoice)
            {
                printType = PrintType.Invoice;
            }

            return printType;
        }

        /// <summary>
        /// Static, with the BLogic passed in, so it can run without a manager instance. The flags
        /// are cleared first so every out parameter is assigned before any return.
        /// </summary>
        internal static bool DocumentsToBePrinted(BLogic bl, Transaction transaction, out bool printBill, out bool printFiscalBill, out bool printReceipt, out bool printInvoice)
        {
            // print nothing for empty transaction
            printFiscalBill = printBill = printReceipt = printInvoice = false;

            // An empty transaction counts as success with every flag false.
            if (bl.DontPrintEmpyTransaction(transaction))
            {
                return true;
            }

            // The printers are checked in order: bill, then receipt, then invoice. Only the first
            // selected one is used, except that a fiscal bill can also add an invoice.
            if ((bool)bl.CoordinEvent(BLogic.BLogicEvents.IsPrinterSelected, DbPayment.PrintoutType.Bill, null))
            {
                
                // Without a fiscal printer the bill is a plain one, and the invoice printer is not
                // checked on this path.
                if (bl.IsFiscalPrinterPresent())
                {
                    // A template ID of 0 means no fiscal bill template is configured, which is an
                    // error rather than a fallback to a plain bill.
                    if (bl.DB.Till.FiscalBillTemplateID != 0)
                    {
                        // Training, a negative prepayment, or BALANCE_TRANSFER found anywhere
                        // in OtherInfos prints a plain bill instead of a fiscal
                        // one.
                        if (bl.Training || (transaction.Customer != null && (transaction.Customer.GetPrepaymentCash(bl) < 0 || transaction.Customer.Data.OtherInfos != null && transaction.Customer.Data.OtherInfos.LastIndexOf("BALANCE_TRANSFER") >= 0)))
                        {
                            printBill = true;
                        }
                        else
                        {
                            printFiscalBill = true;
                            // An extra invoice is possible only alongside a fiscal bill; the plain
                            // bill branches never set printInvoice.
                            if ((bool)bl.CoordinEvent(BLogic.BLogicEvents.IsPrinterSelected, DbPayment.PrintoutType.Invoice, null))
                            {
                                printInvoice = true;
                            }
                        }
                    }
                    else
                    {
                        bl.MsgError(QUAVORIX.Translation.Trl.T("Fiscal bill template is not defined! Transaction cannot be closed."), int.MaxValue);
                        // Returning false stops the transaction from closing.
                        return false;
                    }
                }
                else
                {
                    printBill = true;
                }
            }
            else if ((bool)bl.CoordinEvent(BLogic.BLogicEvents.IsPrinterSelected, DbPayment.PrintoutType.Receipt, null))
            {
                // Reached only when the bill printer is not selected.
                printReceipt = true;
            }
            else if ((bool)bl.CoordinEvent(BLogic.BLogicEvents.IsPrinterSelected, DbPayment.PrintoutType.Invoice, null))
            {
                printInvoice = true;
            }

            // Still true when no printer is selected: then all flags stay false and
            // GetDocumentType gives None.
            return true;
        }

        public virtual bool GetDocumentsToBePrintedAndType(Transaction transaction, out bool printBill, out bool printFiscalBill, out bool printReceipt, out bool printInvoice, out PrintType printType)
        {
            printType = PrintType.None;
            // The manager's own BL is passed, so the result follows the same BLogic given to the
            // constructor.
            bool success = DocumentsToBePrinted(BL, transaction, out printBill, out printFiscalBill, out printReceipt, out printInvoice);
            if (success)
            {
                // The type is worked out only on success; otherwise it stays None.
                printType = GetDocumentType(printBill, printFiscalBill, printReceipt, printInvoice);
            }

            return success;
        }

        /// <summary>
        /// The base class always allows closing and leaves printBill and printReceipt unchanged.
        /// </summary>
        public virtual bool CanCloseTransaction(Transaction transaction, PrintType printType, ref bool printBill, ref bool printReceipt)
        {
            return true;
        }

        /// <summary>
        /// Does nothing in the base class.
        /// </summary>
        public virtual void PrinterDisabledHandler()
        {
        }


        /// <summary>
        /// The bl argument is used rather than BL, so the answer follows the BLogic the caller
        /// passes.
        /// </summary>
        public virtual bool BillButtonEnabled(BLogic bl)
        {
            return bl.MC.BillButtonEnabled(bl);
        }

        public virtual bool ReceiptButtonEnabled(BLogic bl, bool hasSlipPrinter)
        {
            return bl.MC.ReceiptButtonEnabled(bl, hasSlipPrinter);
        }
        public virtual bool InvoiceButtonEnabled(BLogic bl, bool hasSlipPrinter, bool hasFiscalPrinterManagingInvoices)
        {
            return bl.MC.InvoiceButtonEnabled(bl, hasSlipPrinter, hasFiscalPrinterManagingInvoices);
        }

        /// <summary>
        /// GetDocumentType in this class returns only None, Bill, FiscalBill, Receipt or Invoice;
        /// the other values are never produced here.
        /// </summary>
        public enum PrintType
        {
            None,
            Generic,
            Bill,
            FiscalBill,
            Receipt,
            Invoice,
            CreditNote,
            ExpenseNote,
            Revert
        }

    }
}
