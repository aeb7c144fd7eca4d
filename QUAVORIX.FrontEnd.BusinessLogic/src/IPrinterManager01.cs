using System;

using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
	/// MagicPrinter: a new approach to print easy documents: transaction's docs
	/// a prepayment, a bill or a receipt are "easy documents"; shift closure and blind shift closure not
	/// because they are created opening a dialog whrere the user can insert data and with its inputs 
	/// he has the power to modify data
	public interface IPrinterManager01
    {
        /// <summary>
        /// Tells whether the application may keep running given the current printer state.
        /// </summary>
        bool CanKeepApplicationRunnig();

        /// <summary>
        /// To be called from DisableElementsManager, to let PrinterManager know the change
        /// </summary>
        bool CheckPrinterEnabled(bool isEnabled);

        /// <summary>
        /// Tells if a certain type of document can be printed
        /// </summary>
        /// <returns></returns>
        bool CanPrintDocumentType (BLogic.ReprintTransDocType docType);

        /// <summary>
        /// Tells if a transaction can be closed without printing one or more documents which are required
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns></returns>
        bool CanCloseTransaction(Transaction transaction, PrinterManagerBase.PrintType printType, ref bool printBill, ref bool printReceipt);


        /// <summary>
        /// Used to know if a printer allows application to stay active
        /// in case of print errors or can enter error-mode
        /// </summary>
        /// <returns></returns>
        bool CanContinueOnError(DbSharedPrinter printer, String errorMessage);


        /// <summary>
        /// Must be called when printer printing is disabled
        /// </summary>
        void PrinterDisabledHandler();

        /// <summary>
        /// Each button check asks the printer manager whether that document can be printed for the
        /// current state.
        /// </summary>
        bool BillButtonEnabled(BLogic bl);

        bool ReceiptButtonEnabled(BLogic bl, bool hasSlipPrinter);

        /// <summary>
        /// Invoice printing may need a slip printer or a fiscal printer that handles invoices, as
        /// passed in.
        /// </summary>
        bool InvoiceButtonEnabled(BLogic bl, bool hasSlipPrinter, bool hasFiscalPrinterManagingInvoices);

        /// <summary>
        /// Works out which documents a transaction needs and how to print them; all outputs are set
        /// whatever the result.
        /// </summary>
        bool GetDocumentsToBePrintedAndType(Transaction transaction,
                                             out bool printBill, out bool printFiscalBill,
                                             out bool printReceipt, out bool printInvoice,
                                             out PrinterManagerBase.PrintType printType);
    }

}
