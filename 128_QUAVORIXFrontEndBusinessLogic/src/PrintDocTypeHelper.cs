using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.SharedData;
using static QUAVORIX.FrontEnd.BusinessLogic.BLogic;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public class PrintDocTypeHelper : QUAVORIX.SharedData.PrintDocTypeHelper
    {
        public PrintDocType GetPrintDocType(bool isReceipt, bool isExpNote, bool isInvoice = false)
        {
            PrintDocType printDocType = PrintDocType.Undefined;
            // Order matters: receipt wins over expense note, which wins over invoice; with no flag
            // set the result is Bill.
            if (isReceipt)
                printDocType = PrintDocType.Receipt;
            else if (isExpNote)
                printDocType = PrintDocType.ExpenseNote;
            else if (isInvoice)
                printDocType = PrintDocType.Invoice;
            else
                printDocType = PrintDocType.TransactionBill;

            return printDocType;
        }

        public PrintDocType GetPrintDocType(PrintDocType docType, Transaction transactionToPrint)
        {
            // The transaction is not used here; the document type is passed through unchanged.
            return docType;
        }

        public PrintDocType GetPrintDocType(SlipPrinterPrinterData.PrintType slipType)
        {
            // Every slip type except Invoice prints as a receipt.
            if (slipType != SlipPrinterPrinterData.PrintType.Invoice)
                return PrintDocType.Receipt;
            return PrintDocType.Invoice;
        }

        public PrintDocType GetPrintDocType(ReprintTransDocType reprintType, Transaction transactionToPrint)
        {
            PrintDocType ans = PrintDocType.Undefined;
            switch (reprintType)
            {
                case ReprintTransDocType.Bill:
                    ans = PrintDocType.TransactionBill;
                    break;
                case ReprintTransDocType.Invoice:
                    ans = PrintDocType.Invoice;
                    break;
                case ReprintTransDocType.Receipt:
                    ans = PrintDocType.Receipt;
                    break;
                default:
                    // Reprint types not listed here throw instead of printing.
                    throw new System.ApplicationException("Not implemented");
            }

            return ans;
        }
    }
}
