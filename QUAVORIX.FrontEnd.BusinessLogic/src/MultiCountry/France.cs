using System;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using Trace = QUAVORIX.Core.Debug.Trace;
using Trl = QUAVORIX.Translation.Trl;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic.VATs;
using QUAVORIX.FrontEnd.Devices;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.LocalDatabase;
using static QUAVORIX.FrontEnd.LocalDatabase.LocalDB;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.SharedData;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.BusinessLogic.MultiCountry
{
    /// <summary>
    /// French country rules: no VAT exemption, no cancelling transactions, receipt numbers always
    /// equal to transaction numbers, and a signed credit note for every deleted sale that carried
    /// an invoice number.
    /// </summary>
    public class France : AMultiCountry
    {
        internal France(IVATSystem vatSystem)
            : base(vatSystem)
        {
        }

        /// <summary>
        /// Clears the VAT-exempt flag on every payment in the local database and sets the shop's
        /// exemption ID to 0, so exempt payments drop out of the selection list on every start.
        /// </summary>
        public override void OverloadConfiguration(BLogic bl)
        {
            // remove vat exempted payments for payment select button list
            bl.DB.ExecuteNonQuery("UPDATE payments SET is_vat_exempted=0");

            // Disable the VATExemption functionality
            bl.DB.Shop.VATExemptionID = 0;
        }

        public override bool CheckScaleDll
        {
            get
            {
                return true;
            }
        }

        public override bool IsTransNumSharedCounterAllowed
        {
            get
            {
                return false;
            }
        }

        public override string MessageFailure(string msgKey)
        {
            string message = "";

            // The format string expects four arguments: program, DLL version, current CRC and
            // expected CRC, the last two printed as 8-digit hex.
            if (msgKey.ToUpper() == "SCALEDLLCHECKSUM")
                message = "SCALE.DLL : Checksum faux\nLogiciel : {0}\nVersion DLL : {1}\nCRC DLL actuel : {2:X8} – attendu : {3:X8}";
            else
                Trace.Log("ERROR AMultiCountry.France on MessageFailure with msgKey=" + msgKey);

            return message;
        }

        public override bool HideAmountInPrint
        {
            get { return true; }
        }

        public override bool ForceCheckLocalCounters(bool fromCentralDB, bool countersFileRecreated, bool dbOnline)
        {
            return true;
        }

        public override void ResetCountersOnEndOfDayPrimaryShift(BLogic bl, DateTime bookkeepingDate)
        {

            // Counters are only reset here when the primary shift closes at end of day.
            if (bl.DB.Shop.PrimaryShiftType != DbShift.ClosingType.EndOfDay)
                return;

            // Resets when the bookkeeping day changed, when the counters file was rebuilt, or when
            // the till's restart number is above the last transaction number.
            if (bl.DB.Counters.LastBookkeepingDate.Date != bookkeepingDate || bl.DB.Counters.CountersFileRecreated || bl.DB.Till.BillRcptRestartNum > bl.DB.Counters.LastTransNum)
            {
                // In France, Bon de vente and récépissé has to be consecutive so we have to take care of "reused" transaction numbers at the time of the closure
                do
                {
                }
                while (bl.DB.Counters.GetReusedTransNum() != Int32.MinValue);

                bl.DB.ResetCounters();
            }
        }

        /// <summary>
        /// cancel transaction is not allowed in France
        /// </summary>
        /// <param name="p"></param>
        public override void CustomizeCancelTransactionMessageBox(QUAVORIX.FrontEnd.UserInterface.Interfaces.MessageBoxParameters p)
        {
            // The two buttons are added in this order, Resume first and Abort second; callers that
            // read the chosen index depend on it.
            p.Message = Trl.T("Resume original transaction / Abort operation");
            p.ButtonsText.Add(QUAVORIX.Translation.Trl.T("Resume"));
            p.ButtonsText.Add(QUAVORIX.Translation.Trl.T("Abort"));
        }

        /// <summary>
        /// cancel transaction is not allowed in France
        /// </summary>
        /// <param name="bl"></param>
        /// <returns></returns>
        public override bool AllowCancelTransaction(BLogic bl)
        {
            // Int32.MaxValue is passed as the message argument, and the method always returns
            // false, so cancelling is always refused.
            bl.MsgError(Trl.T("This function cannot be used in this context."), Int32.MaxValue);
            return false;
        }

        // Preprint templates are needed in France in order to preserve signatures of D, E e F counters.
        public override int PreprintTemplateIdentifier(int templateId)
        {
            // Always returns 0 whatever template ID is passed in.
            return 0;
        }

        #region customer fiscal data

        public override DbCustomer UpdateCustomerFiscalData(BLogic bl, Transaction transaction)
        {
            DbCustomer currentCustomer = null;

            // The local row overrides the transaction's customer data; if the local lookup returns
            // nothing, the transaction's own data is kept.
            currentCustomer = bl.DB.SelectObject<DbCustomer>(String.Format("SELECT * FROM customers WHERE id = {0}", transaction.Customer.Data.ID), false);

            if (currentCustomer != null)
                transaction.Customer.Data = currentCustomer;
            else
                currentCustomer = transaction.Customer.Data;

            /*
             * update local db customer data with central db customer data.
             * it is possible that the data inside central was modified using the QUAVORIX Admin.
             */
            if (currentCustomer != null && bl.DBM.Online)
            {
                try
                {
                    System.Data.DataTable customerData = bl.DB.CentralDbSelectDataTable(String.Format("SELECT zip_code, fiscal_code, fiscal_vat_number FROM customers WHERE id = {0}", currentCustomer.ID));
                    if (customerData.Rows.Count > 0)
                    {
                        string oldFiscalCode = currentCustomer.FiscalCode;
                        string oldZipCode = currentCustomer.ZipCode;
                        string oldVatNumber = currentCustomer.VatNumber;

                        // A DBNull column becomes null, and null is written back as SQL NULL
                        // rather than as an empty quoted string.
                        currentCustomer.FiscalCode = customerData.Rows[0]["fiscal_code"] != DBNull.Value ? Convert.ToString(customerData.Rows[0]["fiscal_code"]) : null;
                        currentCustomer.ZipCode = customerData.Rows[0]["zip_code"] != DBNull.Value ? Convert.ToString(customerData.Rows[0]["zip_code"]) : null;
                        currentCustomer.VatNumber = customerData.Rows[0]["fiscal_vat_number"] != DBNull.Value ? Convert.ToString(customerData.Rows[0]["fiscal_vat_number"]) : null;

                        // The local row is only rewritten when at least one of the three fields
                        // actually changed.
                        if (currentCustomer.FiscalCode != oldFiscalCode || currentCustomer.ZipCode != oldZipCode || currentCustomer.VatNumber != oldVatNumber)
                            bl.DB.ExecuteNonQuery(String.Format("UPDATE customers SET zip_code = {0}, fiscal_code = {1}, fiscal_vat_number = {2} WHERE id = {3}",
                                    currentCustomer.ZipCode == null ? "NULL" : SqlHelper.Quote(currentCustomer.ZipCode),
                                    currentCustomer.FiscalCode == null ? "NULL" : SqlHelper.Quote(currentCustomer.FiscalCode),
                                    currentCustomer.VatNumber == null ? "NULL" : SqlHelper.Quote(currentCustomer.VatNumber),
                                    currentCustomer.ID));
                    }
                }

                catch (Exception ex)
                {
                    // A central read or local update failure is only logged; the customer is still
                    // returned with whatever values it has.
                    Trace.LogException(ex);
                }
            }

            return currentCustomer;
        }

        public override bool ShowNewCustomerOptionOnFiscalInfo
        {
            get
            {
                return false;
            }
        }

        #endregion customer fiscal data

        #region storno transaction

        /// <summary>
        /// The following behaviours are NF525 specific
        /// <para>
        /// 1) Is always printed, when a user deletes a transaction a credit note is printed and saved based on the original transaction
        /// </para>
        /// <para>
        /// 2) When deleting, first of all you should get the parameters/options from the relative dialog and mark them as "Undo" reason
        /// </para>
        /// </summary>
        /// <remarks>database log/reprint</remarks>
        /// <param name="bl"></param>
        /// <param name="deleteTransaction"></param>
        public override void PrintAndSaveCredinoteOnDeletedTransaction(BLogic bl, Transaction deleteTransaction)
        {
            // Only transactions that already have an invoice number get a credit note.
            if (deleteTransaction.InvoiceNum > 0)
            {
                bool physicalPrint, printCopy;
                bl.PM.BeforePrintPhysically(deleteTransaction, BLogic.PrintTypeEnum.PrintCreditNote, out physicalPrint, out printCopy);
                // The credit note is emitted and printed only when BeforePrintPhysically does not
                // report a copy print.
                if (!printCopy)
                    bl.PrintBill01(bl.EmitCreditNote(deleteTransaction));
            }
        }

        /// <summary>
        /// The following concerns NF525
        /// <para>
        /// 1) From back ground, when a transaction is deleted, a credit note is recreated and persisted by means of TransactionResumeData mechanism, supposing the original doc has an invoice number
        /// </para>
        /// </summary>
        /// <remarks>from background</remarks>
        /// <param name="bl"></param>
        /// <param name="deleteTransaction"></param>
        /// <param name="deleteType"></param>
        public override void EmitCreditNoteOnDeletedTransaction(BLogic bl, Transaction deleteTransaction, TransactionResumeData.DeleteTypes deleteType)
        {
            // Only background storno deletions emit the credit note here; interactive deletions go
            // through PrintAndSaveCredinoteOnDeletedTransaction.
            if (deleteTransaction.InvoiceNum > 0 && deleteType == TransactionResumeData.DeleteTypes.StornoTransactionBackground)
                bl.EmitCreditNote(deleteTransaction);
        }

        #endregion storno transaction

        #region BLogic

        /// <summary>
        ///  journal print is never aborted
        /// </summary>
        /// <param name="xslTemplate"></param>
        /// <returns></returns>
        public override bool ShouldAbortJournalPrint(string xslTemplate)
        {
            return false;
        }

        public override SlipPrinterPrinterData.PrintType OverwritePrintTypeOnInvoicePrinting(SlipPrinterPrinterData.PrintType printType, Transaction transaction)
        {
            SlipPrinterPrinterData.PrintType slipPrinterPrintType = printType;
            // Invoices are always sent to the slip printer as receipts; every other print type
            // passes through unchanged.
            if (printType == SlipPrinterPrinterData.PrintType.Invoice)
                slipPrinterPrintType = SlipPrinterPrinterData.PrintType.Receipt;

            return slipPrinterPrintType;
        }

        public override string ReplaceTotalInJournal(string targetString)
        {
            // Any line containing TOTAL, in any letter case, is replaced entirely so that the
            // journal copy cannot be used as a payment document.
            if (targetString.ToUpper().Contains("TOTAL"))
                return "JOURNAL - NON VALABLE POUR ENCAISSEMENT";
            return targetString;
        }

        /// <summary>
        /// Sensitive code. Orginal code in LogicBase file has been overwritten
        /// <para>
        /// Changes have been made because the NF525 procedures should work regardless of a Bill/Invoice printer being present/configured or not
        /// </para>
        /// </summary>
        /// <param name="bl"></param>
        /// <returns></returns>
        public override bool SystemPrinterAvailabile(BLogic bl)
        {
            bool result = (bool)bl.CoordinEvent(BLogic.BLogicEvents.IsPrinterPresent, null, null);
            // Enabled is checked only when a printer is present; both must be true.
            if (result) result = result && (bool)bl.CoordinEvent(BLogic.BLogicEvents.IsPrinterEnabled, null, null);

            return result;
        }

        /// <summary>
        /// Writes the element within the withdrawal transaction
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="elementName"></param>
        /// <param name="elementValue"></param>
        public override void WriteElemInWithdrawalTransaction(XmlStringWriter writer, string elementName, Object elementValue)
        {
            writer.WriteElement(elementName, elementValue);
        }

        /// <summary>
        /// NF525 needed text
        /// </summary>
        /// <param name="targetString"></param>
        /// <returns></returns>
        public override string ConcatTraceMessageOnMacroKey(string targetString)
        {
            return "NF525 - " + targetString;
        }

        /// <summary>
        /// NF525, descibes what type of print document has to be sent to the printer
        /// </summary>
        public override SlipPrinterPrinterData.PrintType InvoiceSlipDataType
        {
            get
            {
                return SlipPrinterPrinterData.PrintType.Receipt;
            }
        }

        public override void OverwriteDatesInCloseTransaction(BLogic bl, Transaction transaction)
        {
            // Dates are overwritten only before the transaction is signed; once it has a signature
            // its dates must stay unchanged.
            if (String.IsNullOrEmpty(transaction.Signature))
            {
                // The signature of the document closing the cash register is the only signature of a document are based on the local database transaction saved in field Transaction.TransactionDate
                // unlike all the other signature that are based on the field TransactionDate.
                // QUAVORIX currently does not support this kind of signature, and as only workaround we force here the date to be the same.
                // Without this the cash register number and the printed time is out of sync
                base.OverwriteDatesInCloseTransaction(bl, transaction);
            }
        }

        public override bool SaveTransactionBeforePrint
        {
            get { return true; }
        }

        public override bool AssignTransactionReceiptNum(BLogic bl, Transaction transaction, bool assignedReceiptNumber)
        {
            // The receipt number always mirrors the transaction number, so receipts and sales
            // share a single sequence.
            transaction.ReceiptNum = transaction.TransNum;
            return assignedReceiptNumber;
        }

        public override bool IsPrintoutTemplateDefined(BLogic bl, bool printBill, bool printFiscalBill, bool printReceipt, bool printInvoice)
        {
            // Always reports templates as defined; both checks return true unconditionally.
            return true;
        }

        public override bool IsXsltTemplateDefined(string xslTemplate)
        {
            return true;
        }

        public override bool SavePrintImageOnNotPhysicalDocument
        {
            get { return true; }
        }

        public override bool SaveTransactionOnPrintTransaction
        {
            get { return true; }
        }

        /// <summary>
        /// TransNum number should be entered from user, the transaction is marked as physical false
        /// </summary>
        /// <param name="bl"></param>
        /// <param name="message"></param>
        /// <param name="transNum"></param>
        /// <param name="splitNum"></param>
        /// <param name="transDate"></param>
        /// <param name="shopCode"></param>
        /// <param name="tillID"></param>
        /// <param name="transactionSelected"></param>
        /// <param name="printTemplateID"></param>
        /// <returns></returns>
        public override bool RequestTransNumToReprint(BLogic bl, string message, out int transNum, out int splitNum, out DateTime transDate, out string shopCode, ref int tillID, ref bool transactionSelected, int printTemplateID = 0)
        {
            bool result = bl.RequestTransNum(message, false, false, true, true, out transNum, out splitNum, out transDate, ref tillID, false, true, out transactionSelected, out shopCode, null);
            // On success shopCode is cleared to null, so the reprint lookup is never narrowed to
            // one shop.
            if (result) shopCode = null;
            return result;
        }

        /// <summary>
        /// Separate calculation of trans total
        /// </summary>
        /// <param name="bl"></param>
        /// <param name="transactionToJoin"></param>
        public override void CalculateTransTotalOnJoinSubItems(BLogic bl, Transaction transactionToJoin)
        {
            transactionToJoin.CalculateTransTotal(bl);
        }

        public override ITransactionFilter BuildTransactionFilter(BLogic bl)
        {
            return new TransactionFilterNF525(bl);
        }

        #endregion BLogic

        #region PrintManager

        public override string GetXsltInvoiceTemplate(BLogic bl, int templateID)
        {
            return bl.DB.GetTemplateByIDOrFile(templateID, "");
        }

        /// <summary>
        /// Always print transaction as physic. It is considered as logical in LogicBase.cs
        /// <para/>
        /// TerminalDataHandler.sprocShopCloseTransactions
        /// </summary>
        /// <param name="bl"></param>
        /// <param name="transaction"></param>
        /// <param name="templateID"></param>
        /// <param name="signingOperatorID"></param>
        /// <returns></returns>
        public override bool ReprintInvoiceTransaction(BLogic bl, Transaction transaction, int templateID, Int32? signingOperatorID)
        {
            // The reprint reproduces the stored signed invoice image; if none was saved, an
            // exception is thrown instead of rendering a new one.
            if (String.IsNullOrEmpty(transaction.SignatureDataInvoice.PrintImage))
                throw new BLogic.BusinessLogicException(Trl.T("Transaction {0} has not the invoice saved", transaction.TransNum));

            return bl.ReprintTransaction(transaction.TransNum, transaction.SplitNum, templateID, null, BLogic.ReprintTransDocType.Invoice, 0, transaction.GetTransDate(bl), signingOperatorID, out SignatureOperationType newOpType, out int newPrintNum, true, null, true, false);
        }

        #endregion PrintManager

        #region Transactions/Signature

        #region EF

        public override bool IsMandatoryFiscalInfoCheck(TransCustomer customer, bool invFiscDataMandatory)
        {
            // The fiscal info check is mandatory for every customer, whatever the till setting.
            return true;
        }

        /// <summary>
        /// Assign receipt number using same logic as transaction number
        /// </summary>
        /// <param name="bl"></param>
        /// <param name="transaction"></param>
        /// <param name="receiptCounterID"></param>
        /// <param name="interactive"></param>
        /// <returns></returns>
        public override bool AssignReceiptNumber(BLogic bl, Transaction transaction, int receiptCounterID, bool interactive)
        {
            transaction.ReceiptNum = transaction.TransNum;
            // ReceiptDate is taken from the system time at the moment the number is assigned.
            transaction.ReceiptDate = bl.SystemTime;
            return true;
        }

        public override bool AssignInvoiceNumber(BLogic bl, Transaction transaction, bool interactive)
        {
            // Each call consumes the next value of the till's invoice counter.
            transaction.InvoiceNum = bl.DB.GetCounterNextNum(bl.DB.Till.InvoiceCounterID, LocalCounters.CounterType.Invoice);
            transaction.InvoiceDate = bl.SystemTime;
            return true;
        }

        public override void CalculateSignature(BLogic bl, Transaction transaction, bool assignedInvoiceNumber, Int32? signingOperatorID, BLogic.ReprintTransDocType docType, out SignatureOperationType newOpType, out int newPrintNum)
        {
            newOpType = SignatureOperationType.RePrint;
            newPrintNum = 0;

            // Only the first print of an invoice that received a fresh number gets an invoice
            // signature; everything else is signed as a reprint.
            if (FirstInvoiceTransactionNumber(docType, transaction.InvoiceNum, assignedInvoiceNumber))
            {
                bl.DSM.CalculateInvoiceSignature(transaction);
                // The last invoice signature is stored only when one was produced, so the
                // signature chain is not broken by a null value.
                if (transaction.SignatureDataInvoice.Signature != null)
                    bl.DB.Counters.LastInvoiceSignature = transaction.SignatureDataInvoice.Signature;
            }
            else
                bl.DSM.CalculateRePrintSignature(transaction, docType, signingOperatorID, out newOpType, out newPrintNum);
        }

        public override void IncrementPrintCounters(BLogic bl, Transaction transaction, PrintoutTemplateHelper templateHelper, DbPrintoutTemplate templateData, BLogic.ReprintTransDocType docType)
        {
            // Always adds exactly 1 print operation for the resolved document type.
            transaction.AccountPrintOperation(bl, templateHelper.PrintDocTypeHelper.GetPrintDocType(docType, transaction), 1);
        }

        /// <summary>
        /// No invoice nor receipt number. Therefore we don't want to print one of those
        /// </summary>
        /// <param name="bl"></param>
        /// <param name="transaction"></param>
        /// <param name="xslTemplate"></param>
        /// <param name="checkBillPrint"></param>
        /// <param name="assignedInvoiceNumber"></param>
        /// <param name="assignedReceiptNumber"></param>
        public override void AssignDocumentNumberOnPreprint(BLogic bl, Transaction transaction, string xslTemplate, bool checkBillPrint, ref bool assignedInvoiceNumber, ref bool assignedReceiptNumber)
        {
        }

        #endregion EF

        #region BL & PM

        public override string JobTemplate(BLogic bl)
        {
            string template = base.JobTemplate(bl);
            // The embedded French template is used only when the base class returns none.
            if (String.IsNullOrEmpty(template))
                template = BLResourceHelper.GetTemplate("FrenchBillTemplate.xslt", false, null);

            return template;
        }

        public override string ActivityNoteOnDeleteTransaction(BLogic bl, TransactionResumeData.DeleteTypes deleteType)
        {
            // the delete type is always translated into French
            return Trl.TL(deleteType.ToString(), "fr");
        }

        public override string CommentOnDeleteTransaction(BLogic bl, TransactionResumeData.DeleteTypes deleteType, Transaction originalTransaction)
        {
            string comment = null;

            switch (deleteType)
            {
                case TransactionResumeData.DeleteTypes.StornoTransactionBackground:
                    comment = "Extourne depuis l'Admin";
                    break;

                case TransactionResumeData.DeleteTypes.StornoTransaction:
                case TransactionResumeData.DeleteTypes.StornoTransactionChangePayment:
                    // comment message box on deletion is mandatory
                    int commentMaxChars = 40;
                    // A comment already entered by the user is reused; otherwise the prompt
                    // repeats until text is given, at most 40 characters long.
                    string resumeText = SafeConvert.ToString(originalTransaction.GetCustomField("LINKED_TRANSACTION_COMMENT_TEXT")); // comment entered by user
                    while (String.IsNullOrEmpty(resumeText))
                        bl.StringInput(QUAVORIX.Translation.Trl.T("Mandatory transaction comment"), out resumeText, "", commentMaxChars);
                    comment = resumeText;

                    break;
            }

            return comment;
        }

        public override bool FirstInvoiceTransactionNumber(BLogic.ReprintTransDocType docType, int invoiceNum, bool assignedInvoiceNumber)
        {
            // True only for an invoice document with a non-zero number that was assigned during
            // this operation.
            return (docType == BLogic.ReprintTransDocType.Invoice && invoiceNum != 0) && assignedInvoiceNumber;
        }

        public override bool SkipPrintReceiptInvoice(BLogic.ReprintTransDocType docType, bool interactive)
        {
            // Non-interactive invoice printing is skipped.
            return (docType == BLogic.ReprintTransDocType.Invoice && !interactive);
        }

        public override void CreateCreditNoteSignature(BLogic bl, Transaction deletingTransaction, Transaction originalTransaction)
        {
            // A credit note consumes a new invoice number and extends the invoice signature chain
            // only when the original was invoiced.
            if (originalTransaction.InvoiceNum > 0)
            {
                deletingTransaction.InvoiceDate = bl.SystemTime;
                deletingTransaction.InvoiceNum = bl.DB.GetCounterNextNum(bl.DB.Till.InvoiceCounterID, LocalCounters.CounterType.Invoice);
                bl.DSM.CalculateInvoiceSignature(deletingTransaction);
                if (deletingTransaction.SignatureDataInvoice.Signature != null)
                    bl.DB.Counters.LastInvoiceSignature = deletingTransaction.SignatureDataInvoice.Signature;
            }
        }

        #endregion BL & PM

        #endregion

        public override void CountersReset(BLogic bl, int tillBillRcptRestartNum)
        {
            bl.DB.Counters.Reset(tillBillRcptRestartNum, true);
        }

        public override bool AssignCounterDTO(LocalCountersDataDTO localCountersDataDTO, out LocalCountersDataDTO newLocalCountersDataDTO)
        {
            newLocalCountersDataDTO = new LocalCountersDataDTO(localCountersDataDTO);
            // LastReceiptNum is copied from LastTransNum because in France the two counters are
            // always equal.
            newLocalCountersDataDTO.LastReceiptNum = localCountersDataDTO.LastTransNum;

            return true;
        }

        public override void ResetCountersOnFirstTillStart(BLogic bl, int lastTransNum, DbShift.ClosingType primaryShiftType)
        {
            // Counters are reset only on the first start of a till, meaning no transactions yet,
            // and only with end-of-day shifts.
            if (lastTransNum == 0 && primaryShiftType == DbShift.ClosingType.EndOfDay)
                bl.DB.ResetCounters();
        }

        /// <summary>
        /// used only when central db is offline and local counters are corrupt
        /// <para/>
        /// we have to recalculate or restore all counters
        /// </summary>
        public override void RecreateCountersFromLocalTransactions(BLogic bl)
        {
            Trace.TrcFull("Try to recreate the counters values from local transactions");

            // dataList[0] is treated as the most recent transaction; the lookups below assume the
            // list is ordered newest first.
            var dataList = bl.DB.GetTransactionsList(bl.BookkeepingDate, bl.Training, 0, false, 0, 0, false, false);
            if (dataList.Count > 0)
            {
                var lastTransaction = dataList[0];
                bl.DB.Counters.LastTransNum = lastTransaction.TransNum;
                bl.DB.Counters.LastBookkeepingDate = lastTransaction.Transaction.BookkeepingDate;
                bl.DB.Counters.LastProgressiveAmount = lastTransaction.Transaction.ProgressiveAmount;

                // Un Bon de Vente peut se voir attribué le numéro d'un Récépissé en mode duplicata
                // on peut s'en rendre compte en cherchant le dernier récépissé pas en mode duplicata
                bl.DB.Counters.LastReceiptNum = lastTransaction.TransNum;
                bl.DB.Counters.LastInvoiceNum = lastTransaction.InvoiceNum;
                bl.DB.Counters.LastTotalSignature = lastTransaction.TotalSignature;
                bl.DB.Counters.SetLastSignature(lastTransaction.Signature, 1, lastTransaction.TransNum, false);

                // les transactions précédent peuvent conntenir les imprimées d'annulation avec PrePrintNumbers, on les utilise pour rétablir la valeur (dernier)
                var pPrintTransaction = dataList.FirstOrDefault(p => p.PrePrintSignatures != null);
                if (pPrintTransaction != null)
                {
                    bl.DB.Counters.LastPrePrintNum = pPrintTransaction.PrePrintSignatures[pPrintTransaction.PrePrintSignatures.Count - 1].PrePrintNumber;
                    bl.DB.Counters.LastPrePrintSignature = pPrintTransaction.PrePrintSignatures[pPrintTransaction.PrePrintSignatures.Count - 1].Signature;
                }
                var rePrintTransaction = dataList.FirstOrDefault(p => p.RePrintSignatures != null);
                if (rePrintTransaction != null)
                    bl.DB.Counters.LastRePrintSignature = rePrintTransaction.RePrintSignatures[rePrintTransaction.RePrintSignatures.Count - 1].Signature;
                var expTransaction = dataList.FirstOrDefault(p => p.ExpNoteSignatures != null);
                if (expTransaction != null)
                {
                    bl.DB.Counters.LastExpNoteNum = expTransaction.ExpNoteSignatures[expTransaction.ExpNoteSignatures.Count - 1].ExpNoteNumber;
                    bl.DB.Counters.LastExpNoteSignature = expTransaction.ExpNoteSignatures[expTransaction.ExpNoteSignatures.Count - 1].Signature;
                }
            }
            else
                // no transactions on local database
                bl.DB.ResetCounters();
        }

        public override bool IsAllowedRegistrationOnEventBeforePrintOnPrinter(out bool allowPrinterOverride, out bool allowJobDataOverride, out bool allowAbortPrint)
        {
            allowPrinterOverride = true;
            // The printer may be overridden on the before-print event, but job data cannot be
            // changed and printing cannot be aborted.
            allowJobDataOverride = false;
            allowAbortPrint = false;

            return true;
        }

        // display the sum column
        public override void DisplayArticleLines(BLogic bl, PosDisplay posDisplay, TransArticle article)
        {
            // Articles that are not counted use an empty suffix in the display.
            if (!article.GetIsCountedArticle(bl))
            {
                DisplayArticleLinesNotCountedArticle(bl, posDisplay, article, "");
                return;
            }
            DisplayArticleLinesCountedArticle(bl, posDisplay, article);
        }

        public override bool IsMandatoryShopInfoAvailable(BLogic bl)
        {
            bool ok = bl.DB.IsMandatoryShopInfoAvailable();

            if (!ok)
                bl.TerminateProgram(BLogic.BLogicEvents.CloseApp);
            return ok;
        }

        public override void ResetReusedTransNumAndCounters(BLogic bl)
        {
            // Drains every reused transaction number before the counters are reset, the same order
            // as the end-of-day reset.
            do
            {
            } while (bl.DB.Counters.GetReusedTransNum() != Int32.MinValue);

            bl.DB.ResetCounters();
        }

        public override bool CheckConstraintOnExpenseNoteCreation(BLogic bl, out string errorMsg)
        {
            errorMsg = "";
            // Expense notes need a printer, and a failure message is returned through errorMsg.
            if (!bl.IsPrinterPresent())
            {
                errorMsg = Trl.T("It's not possible to print an expense note without a configured printer!");
                return false;
            }

            return true;
        }

        public override DbSystemParameters.CountryCodes Code
        {
            get { return DbSystemParameters.CountryCodes.FR; }
        }

        public override string Name
        {
            get { return Trl.T("France"); }
        }

        public override void SetBillRcptRestartNumMode(DbTill till)
        {
            // The till's bill/receipt restart mode is always forced to No.
            till.BillRcptRestartNumMode = DbTill.BillRcptResetCounterMode.No;
        }

        public override bool IsVATExemptionAllowed()
        {
            return false;
        }

        public override bool IsMoveAmountAllowed
        {
            get
            {
                return false;
            }
        }
    }
}
