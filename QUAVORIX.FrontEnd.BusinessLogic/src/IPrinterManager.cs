using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    /// <summary>
    /// All printers must follow this contract.
    /// </summary>
    public interface IPrinterManager
    {
        /// <summary>
        /// Some printers may require to reset backup timer or other counters.
        /// </summary>
        bool CanKeepApplicationRunnig();
        
        /// <summary>
        /// Check whether is printer enabled or not.
        /// </summary>
        bool CheckPrinterEnabled(bool isEnabled);
        
        /// <summary>
        /// Back-end checks if the document is printed always regarding ConcentratorTransaction state.
        /// </summary>
        bool CanPrintDocumentType(BLogic.ReprintTransDocType docType);
        
        /// <summary>
        /// Any error occured duirng document printing process.
        /// </summary>
        bool CanContinueOnError(DbSharedPrinter printer, string errorMessage);
        
        /// <summary>
        /// Each printer has different document types thus mapping is applied.
        /// </summary>
        /// <param name="printBill">Print bill</param>
        /// <param name="printFiscalBill">Print fiscal bill</param>
        /// <param name="printReceipt">Print receipt</param>
        /// <param name="printInvoice">Print invoice</param>
        PrinterManagerBase.PrintType GetDocumentType(bool printBill, bool printFiscalBill, bool printReceipt, bool printInvoice);

        /// <summary>
        /// Before agent allows transaction close it has to discuss it with printer manger.
        /// </summary>
        bool CanCloseTransaction(Transaction transaction, PrinterManagerBase.PrintType printType, ref bool printBill, ref bool printReceipt);
        
        /// <summary>
        /// Handles printer disabled event in print process.
        /// </summary>
        void PrinterDisabledHandler();
    }
}
