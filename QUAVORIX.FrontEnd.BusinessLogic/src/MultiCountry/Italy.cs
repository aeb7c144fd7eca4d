/*
 * Holds the Italian rules the business logic consults about fiscal data and invoices. Most checks
 * report a refusal to the operator through bl.MsgError and return false, while a reprint without a
 * saved print image and invoice printing without a transaction throw instead. Invoice reprint
 * sends the stored print image straight to the printer, and the ZMenu license check is passed on
 * to the server.
 */
using System;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.Result;
using QUAVORIX.FrontEnd.BusinessLogic.Transactions.Payments;
using QUAVORIX.FrontEnd.Devices;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.SharedData;
using Trl = QUAVORIX.Translation.Trl;

namespace QUAVORIX.FrontEnd.BusinessLogic.MultiCountry
{
    public class Italy : AMultiCountry
    {
        #region Public methods
        internal Italy(VATs.IVATSystem vatSystem) : base(vatSystem) { }


        public override bool IsFiscalInfoAvailableInTransactionIfRequired(Transaction transaction, BLogic bl)
        {
            bool fiscalDataAvailable = true;
            // When the till makes invoice fiscal data mandatory and the payment printout check
            // fails, the payments are reset through ProcessResetPayments and false is returned; in
            // every other case the result stays true.
            if (bl.DB.Till.InvFiscDataMandatory && !bl.CheckPaymentPrintOut(transaction))
            {
                bl.ProcessResetPayments(transaction, true);
                fiscalDataAvailable = false;
            }

            return fiscalDataAvailable;
        }

        /// <summary>
        /// In Italy transaction can't be deleted and invoices are manual. Therefore we can't print
        /// an invoice for a deleted transaction.
        /// </summary>
        /// <param name="docType"></param>
        /// <param name="deleteCashierID"></param>
        /// <param name="interactive"></param>
        /// <returns></returns>
        public override bool AllowPrintInvoiceOnDeletedTransaction(BLogic bl, BLogic.ReprintTransDocType docType, int deleteCashierID, bool interactive)
        {
            bool result = true;
            if (docType == BLogic.ReprintTransDocType.Invoice && deleteCashierID != 0)
            {
                bl.MsgError(Trl.T("Cannot print invoice for a deleted transaction."), !interactive);
                result = false;
            }

            return result;
        }

        public override bool AllowPrintInvoice(BLogic bl, BLogic.ReprintTransDocType docType, int invoiceNum, bool interactive)
        {
            bool result = true;
            // Refusal needs all three: the fiscal printer reports that it manages fiscal invoices,
            // the request is for an invoice, and the bill already has an invoice number above
            // zero; if any one is missing the print is allowed.
            if ((bool)bl.CoordinEvent(BLogic.BLogicEvents.FiscalPrinterManageFiscalInvoices, null, null) && docType == BLogic.ReprintTransDocType.Invoice && invoiceNum > 0)
            {
                bl.MsgError(Trl.T("The bill was already associated to an invoice.\nTo reprint the invoice you must use the Admin functionalities.\nOperation aborted."), !interactive);
                result = false;
            }

            return result;
        }

        public override bool IsMandatoryFiscalInfoCheck(TransCustomer customer, bool invFiscDataMandatory)
        {
            // The check is required only when no customer is attached and the till flag demands
            // fiscal data; a present customer always yields false.
            return customer == null && invFiscDataMandatory;
        }

        public override bool IsAllowedEmitInvoice(BLogic bl, int invoiceNum, DateTime bookkeepingDate, bool interactive)
        {
            int lastInvoiceNum;
            DateTime lastInvoiceDate;
            if (bl.GetLastInvoice(out lastInvoiceNum, out lastInvoiceDate))
            {
                // Refuses a number that would follow the last emitted one while being dated
                // earlier: last invoice 10 on the 5th and a request for 11 on the 3rd gives 10 <
                // 11 and 5th > 3rd, so it is refused; if GetLastInvoice returns false the emission
                // is allowed.
                if (lastInvoiceNum < invoiceNum && lastInvoiceDate > bookkeepingDate)
                {
                    bl.MsgError(Trl.T("Cannot emit invoice number {0} for date {1}.\r\nInvoice number {2} has already been emitted in date {3}", invoiceNum, bookkeepingDate, lastInvoiceNum, lastInvoiceDate), Int32.MaxValue);
                    return false;
                }
            }

            return true;
        }

        public override bool ReprintInvoiceTransaction(BLogic bl, Transaction transaction, int templateID, int? signingOperatorID)
        {
            // A null or empty print image throws BusinessLogicException; otherwise the saved image
            // is printed as an Invoice and true is returned without looking at anything from the
            // print call.
            if (String.IsNullOrEmpty(transaction.PrintImage))
                throw new BLogic.BusinessLogicException(Trl.T("Transaction {0} has not the invoice saved", transaction.TransNum));

            bl.PrintReceiptInvoice(transaction.PrintImage, SlipPrinterPrinterData.PrintType.Invoice, transaction);

            return true;
        }

        public override SlipPrinterPrinterData.PrintType OverwritePrintTypeOnInvoicePrinting(SlipPrinterPrinterData.PrintType printType, Transaction transaction)
        {
            // Only an Invoice print type with no transaction throws; every other combination
            // returns the print type unchanged.
            if (printType == SlipPrinterPrinterData.PrintType.Invoice && transaction == null)
                throw new ApplicationException("When invoicing transactions, transaction being invoiced should be supplied");

            return printType;
        }

        public override int CheckZMenuLicense(IFrontEndDbAccess server, string dbAlias)
        {
            LicenseManager.ZMenuLicenseData zMenuLicenseData;
            // The license data out value is discarded; only the check result, cast to int, is
            // returned.
            return (int)server.CheckZMenuLicense(dbAlias, true, out zMenuLicenseData);
        }

        public override bool UsePrepayCountrySpecialRules
        {
            get { return true; }
        }

        public override DbSystemParameters.CountryCodes Code
        {
            get { return DbSystemParameters.CountryCodes.IT; }
        }

        public override string Name
        {
            get { return Trl.T("Italy"); }
        }

        public override bool IsVoucherPayForNonFoodAllowed
        {
            get { return false; }
        }

        #endregion // Public methods
    }
}
