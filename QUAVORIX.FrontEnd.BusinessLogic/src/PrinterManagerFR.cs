/*
 * Printer policy for this variant. The application may start only when a main or slip printer is
 * present. Each print failure is written to the audit log, and the operator then picks between
 * retrying and disabling the printer. A transaction totalling 25 or more can close only when a
 * printer able to print the requested document is available.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Translation;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public class PrinterManagerFR : PrinterManagerBase, IPrinterManager
    {
        protected enum PrintingErrorgResult
        {
            Retry = 0,
            DisablePrinter = 1,
        }

        /// <summary>
        /// Buttons are added in key order, so the index the message box returns equals the enum
        /// value: 0 Retry, 1 Disable Printer. A new entry must keep the values contiguous from 0.
        /// </summary>
        protected Dictionary<PrintingErrorgResult, string> dict = new Dictionary<PrintingErrorgResult, string>() {
            { PrintingErrorgResult.Retry, Trl.T("Retry")},
            { PrintingErrorgResult.DisablePrinter, Trl.T("Disable Printer") }
        };

        public PrinterManagerFR(BLogic bl) : base (bl)
        {
        }

        #region Bill & Receipt
        public override bool CanKeepApplicationRunnig()
        {
            // Either printer is enough; with neither, an audit entry is written, a warning shown,
            // and false returned.
            bool printerPresent = BL.IsPrinterPresent() || BL.IsSlipPrinterPresent();
            if (!printerPresent)
            {
                BL.AuditLogManager.Log(null, null, null, LogActivityType.FrontEnd, LogActivity.PrinterUnavailable, Trl.T("Printer not defined"), BL.CurrentOperator?.ID, BL.GetProductVersion());
                BL.MsgWarning(Trl.T("ATTENTION!!!\nApplication cannot start because no printer is defined!"));
            }
            return printerPresent;
        }
        public override bool CheckPrinterEnabled(bool isEnabled)
        {
            // The flag is passed through unchanged; a disabled printer only triggers an
            // informational message.
            if (!isEnabled)
                BL.MsgInfo(Trl.T("The receipt can not be printed because of problems with the printer"));
            return isEnabled;
        }
        public override bool CanPrintDocumentType(BLogic.ReprintTransDocType docType)
        { 
            return BL.IsPrinterPresent() || BL.IsSlipPrinterPresent();// the principal printer print both bill and receipt
        }
        /// <summary>
        /// Logs the failure first and returns true only for Retry. Choosing Disable Printer clears
        /// IsEnabled on the given printer. Any other result returns false without disabling.
        /// </summary>
        public override bool CanContinueOnError(DbSharedPrinter printer, string errorMessage)
        {
            PrinterDisabledHandler();
            MessageBoxParameters mp = new MessageBoxParameters(Trl.T("The receipt can not be printed because of problems with the printer\n{0}", errorMessage));
            mp.ButtonsText.Clear();
            foreach (var item in dict.OrderBy(x => x.Key))
                mp.ButtonsText.Add(item.Value);
            int res = SafeConvert.ToInt32(BL.MessageBox(mp));
            if (res == (int)PrintingErrorgResult.DisablePrinter && printer != null)
            {
                BL.MsgInfo(Trl.T("Printer will be enabled again at next login"));
                printer.IsEnabled = false;
            }
            return res == (int)PrintingErrorgResult.Retry;
        }
        /// <summary>
        /// Below 25 the close is always allowed and the ref flags are left as they were. Example: a
        /// total of 30 with Receipt needs a slip printer and sets printReceipt; FiscalBill checks
        /// the fiscal printer but sets neither flag; Generic is always refused. printBill and
        /// printReceipt are set even when ret ends up false.
        /// </summary>
        public override bool CanCloseTransaction(Transaction transaction, PrinterManagerBase.PrintType printType, ref bool printBill, ref bool printReceipt)
        {
            bool ret = true;
            // The check includes 25 itself, matching the ">= 25.00" message.
            if (transaction.Total >= 25)
            {
                switch (printType)
                {
                    case PrintType.None:
                    case PrintType.Bill:
                        // A bill is accepted if the main printer is enabled or any extra printer
                        // is configured.
                        ret = (bool)BL.CoordinEvent(BLogic.BLogicEvents.IsPrinterEnabled) || BL.DB.ExtraPrinters.Count() > 0;
                        printBill = true;
                        break;
                    case PrintType.Receipt:
                        ret = (bool)BL.CoordinEvent(BLogic.BLogicEvents.IsSlipPrinterPresent);
                        printReceipt = true;
                        break;
                    case PrintType.FiscalBill:
                        ret = (bool)BL.CoordinEvent(BLogic.BLogicEvents.IsFiscalPrinterPresent);
                        break;
                    case PrintType.Generic:
                        ret = false;
                        break;
                }
                if (!ret)
                {
                    BL.MsgError(Trl.T("It's not possible to register a transaction with amount >= 25.00 Euro without a printer!"));
                }
            }
            return ret;
        }
        public override void PrinterDisabledHandler()
        {
            // The audit entry carries the operator id only when an operator is logged in, plus the
            // product version.
            BL.AuditLogManager.Log(null, null, null, LogActivityType.FrontEnd, LogActivity.PrinterUnavailable, Trl.T("Printer failure"), BL.CurrentOperator?.ID, BL.GetProductVersion());
        }
        #endregion Bill & Receipt
    }
}
