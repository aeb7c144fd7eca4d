/*
 * Reprints stored transactions and preprints open ones: each run passes through a chain of checks,
 * document-number reservation, optional signature calculation, XML serialization, an XSLT
 * transform and a bill, slip or fiscal print, then journaling and saving. ReprintTransaction and
 * PreprintBill both track which receipt or invoice number they reserved and, in a finally block,
 * hand those numbers back whenever the run did not end in success. GetLastInvoice finds the
 * highest non-deleted invoice number: from the central database when online, otherwise from the
 * local and peer stores. PrintTextFile prints free text lines through the job template. The
 * remaining methods load a suspended table into a temporary transaction, change its operator list
 * or owner, and suspend it again.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Linq;

using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.SharedData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public partial class BLogic : MarshalByRefObject, IDisposable, QUAVORIX.FrontEnd.BusinessLogic.Adapters.IArticleLogic, IBarcodeLogic, ITransactionLogic, IVersionRepository
    {
        /// <summary>
        /// Returns true only when the pipeline reaches its end or a chosen split is reprinted
        /// successfully. newOpType and newPrintNum stay Undefined and 0 unless the signature step
        /// runs. The negated interactive flag goes to every MsgError call.
        /// </summary>
        private bool ReprintTransaction(int transNum, int splitNum, int templateID, ref string xslTemplate, ReprintTransDocType docType, int tillID, DateTime transDate, int? signingOperatorID, out SignatureOperationType newOpType, out int newPrintNum, bool alsoTransSign, string shopCode, bool interactive, bool skipPrinting, bool returnLastIfNonInteractive, int numSearchDays = 30)
        {
            // These flags record whether this call reserved a new number, so the finally block
            // only releases numbers taken here.
            bool receiptNumReserved = false;
            bool invoiceNumReserved = false;
            // res is the outcome the finally block reads. Each true return assigns it first, so
            // any other exit, including an exception, counts as a failure.
            bool res = false;
            // Starts as null so the finally block's null-conditional calls do nothing when the
            // lookup fails or throws.
            Transaction oTrans = null;

            try
            {
                // The out parameters are set before any check so that every return path, including
                // the earliest, leaves them defined.
                newOpType = SignatureOperationType.Undefined;
                newPrintNum = 0;

                // The printer check comes before the transaction lookup, so nothing is searched or
                // reserved when this document type cannot be printed.
                if (!PrinterManager.CanPrintDocumentType(docType))
                {
                    MsgError(Trl.T("It's not possible to reprint a transaction without a configured printer!!"), !interactive);
                    return false;
                }

                // find the transaction
                oTrans = GetTransaction(transDate, transNum, transDate, interactive, false, splitNum,
                    tillID, shopCode, numSearchDays, !SearchMultiShopForResumeAndDelete(false), true, returnLastIfNonInteractive);
                // The lookup passes transDate as both date arguments and searches numSearchDays
                // days. The multi-shop setting is passed negated.
                if (oTrans == null)
                {
                    MsgError(Trl.T("Transaction {0} not found", transNum), !interactive);
                    return false;
                }

                // Applies when multi-shop search is on, a shop code was given, the transaction
                // belongs to another till and the caller supplied no template. The bill template
                // configured for the originating till is then loaded into xslTemplate.
                if (SearchMultiShopForResumeAndDelete(false) && !string.IsNullOrEmpty(shopCode) 
                    && oTrans.TillID != DB.Till.ID && string.IsNullOrWhiteSpace(xslTemplate))
                {
                    GetXslBillTemplateForTill(oTrans.TillID, ref xslTemplate);
                }

                // DeleteCashierID is passed so that the rule can refuse an invoice for a
                // transaction that was deleted.
                if (!MC.AllowPrintInvoiceOnDeletedTransaction(this, docType, oTrans.DeleteCashierID, interactive))
                    return false;

                // A template is looked up only for a non-zero ID. A null template means the
                // reprint counts toward the limit checked below.
                DbPrintoutTemplate template = null;
                if (templateID != 0)
                {
                    template = DB.GetPrintoutTemplateByID(templateID);
                }

                // A false answer from this hook aborts before any number is reserved.
                if (!PM.BeforeReprintTransaction(oTrans, docType))
                    return false;


                if (!MC.AllowPrintInvoice(this, docType, oTrans.InvoiceNum, interactive))
                    return false;

                // The second argument says whether this print increments the counter: the
                // template's IncrementPrintcount, or true when no template was found.
                if (!CheckMaxReprint(oTrans, template == null ? true : template.IncrementPrintcount))
                    return false;

                // A split transaction is not reprinted itself. The operator types a split number
                // from 1 to DestinationSplitNum (up to 5 digits). For example, with 3 splits,
                // entering 4 shows an error and resets the value to 0, so the prompt repeats;
                // entering 2 reprints split 2. Zero repeats the prompt without a message, and
                // cancelling the keypad returns false.
                if (oTrans.DestinationSplitNum > 0)
                {
                    KeypadParameters kParameters = new KeypadParameters(Trl.T("Splitted transaction ({0})\nSelect split n.", oTrans.DestinationSplitNum));
                    kParameters.MaxLength = 5;
                    int selectedSpliNum;
                    do
                    {
                        KeypadResult kResult;
                        if (!NumericKeypad(kParameters, out kResult))
                            return false;
                        selectedSpliNum = kResult.IntValue;
                        if (selectedSpliNum > oTrans.DestinationSplitNum)
                        {
                            MsgError(Trl.T("Maximum split number that can be specified is {0}", oTrans.DestinationSplitNum), !interactive);
                            selectedSpliNum = 0;
                        }
                    } while (selectedSpliNum <= 0);
                    // The selected split is reprinted by a nested ReprintTransaction call, whose
                    // result becomes this call's result. No number has been reserved yet at this
                    // point, so the finally block has nothing to release.
                    if(!ReprintTransaction(transNum, selectedSpliNum, templateID, xslTemplate, docType, tillID, transDate, true, null, true))
                        return res;
                    return res = true;
                }
                
                // managing receipt
                if (docType == ReprintTransDocType.Receipt)
                {
                    // A receipt reprint is refused when the transaction already carries a fiscal
                    // bill number or an invoice number.
                    if (oTrans.FiscalBillNum != 0 || oTrans.InvoiceNum != 0)
                    {
                        MsgError(Trl.T("The original document issued was not a receipt, cannot proceed"), !interactive);
                        return false;
                    }
                }
                // managing invoice 
                if (docType == ReprintTransDocType.Invoice && oTrans.ReceiptNum != 0)
                {
                    // Reached for an invoice reprint of a transaction that already has a receipt
                    // number; the two document kinds exclude each other.
                    MsgError(Trl.T("The original document issued was a receipt, cannot proceed"), !interactive);
                    return false;
                }
                // We have to assign the document number before computing the signature 
                if ((docType == ReprintTransDocType.Receipt) && oTrans.ReceiptNum == 0)
                {
                    // The number must exist before the signature is computed, so it is reserved
                    // here only when the transaction has none. A failed reservation returns false
                    // with the flag still false.
                    receiptNumReserved = MC.AssignReceiptNumber(this, oTrans, DB.Till.ReceiptCounterID, interactive);
                    if (!receiptNumReserved)
                        return false;
                }                   
                else
                if (docType == ReprintTransDocType.Invoice && oTrans.InvoiceNum == 0)
                {
                    // check forced fiscal info
                    if (MC.IsMandatoryFiscalInfoCheck(oTrans.Customer, DB.Till.InvFiscDataMandatory))
                        if (!ManageMandatoryFiscalInfo(oTrans, interactive))
                            return false;

                    // Reached only for an invoice reprint of a transaction without an invoice
                    // number. Mandatory customer fiscal data is checked before the reservation.
                    invoiceNumReserved = MC.AssignInvoiceNumber(this, oTrans, interactive);
                    if (!invoiceNumReserved)
                        return false;

                    // This check runs after assignment because it needs the new InvoiceNum. A
                    // refusal here releases the just-reserved number through the finally block.
                    if (!MC.IsAllowedEmitInvoice(this, oTrans.InvoiceNum, oTrans.BookkeepingDate, interactive))
                        return false;
                }

                // if active send transaction to Fiscal unit
                if (!MC.SendTransactionToFiscalUnit(this, oTrans, FiscalUnitTransactionData.TransactionTypes.ReprintSale))
                    return false;

              // Computed before the counters and the signature change the transaction. Later it
              // decides whether the printed image is stored on the invoice signature data or on
              // the last reprint signature.
              bool isFirstInvoiceTransactionNumber = MC.FirstInvoiceTransactionNumber(docType, oTrans.InvoiceNum, invoiceNumReserved);

                // Increment print counter for the document
                MC.IncrementPrintCounters(this, oTrans, TemplateHelper, template, docType);
                // In training mode no signature is calculated, so newOpType and newPrintNum stay
                // at their defaults.
                if (!Training)
                {
                    MC.CalculateSignature(this, oTrans, invoiceNumReserved, signingOperatorID, docType, out newOpType, out newPrintNum);
                }

                // With PrintJoined set, the XML comes from the copy returned by JoinForPrint. All
                // stored results below are still written to oTrans.
                XmlStringWriter xmlTrans = new XmlStringWriter();
                Transaction joinedTransaction;
                if (DB.Till.PrintJoined)
                    joinedTransaction = JoinForPrint(oTrans);
                else
                    joinedTransaction = oTrans;
                // The serialization parameters carry the document type, so the XML reflects
                // whether a bill, receipt or invoice is printed.
                joinedTransaction.SerializeToPrinter(this, xmlTrans, new Transaction.SerializeToPrinterParameters(false, false, docType));

                string s = xmlTrans.ToString();
                // The hook may rewrite s by reference. The rewritten text is what the templates,
                // trace, PrintJob and journal all use.
                PM.AfterSerializeTransactionToPrinter(ref s);

                // When no XSLT template is defined, nothing is printed, yet the flow still
                // journals, saves and returns true.
                if (MC.IsXsltTemplateDefined(xslTemplate))
                {
                    if (docType == ReprintTransDocType.Bill)
                    {
                        string printedBill = TemplateHelper.ProcessPrint(xslTemplate, s, false, false, false);
                        if (!skipPrinting)
                        {
                            bool alternativePrint;
                            // The hook sets res and can take over printing. Only when it does not
                            // is PrintBill01 called and res set to true.
                            PM.BeforePrintPhysically(oTrans, PrintTypeEnum.RePrintTransactionBill, out res, out alternativePrint);
                            if (!alternativePrint)
                            {
                                PrintBill01(printedBill);
                                res = true;
                            }
                            // PrintImage is stored only when a physical print was attempted. The
                            // reprint-signature update below runs even when skipPrinting is set.
                            oTrans.PrintImage = printedBill;
                        }
                        // The newest reprint signature entry receives the bill image and the
                        // current packed fiscal info.
                        if (oTrans.RePrintSignatures != null && oTrans.RePrintSignatures.Count > 0)
                        {
                            oTrans.RePrintSignatures[oTrans.RePrintSignatures.Count - 1].PrintImage = printedBill;
                            oTrans.RePrintSignatures[oTrans.RePrintSignatures.Count - 1].FiscalInfoPacked = oTrans.FiscalInfoPacked;
                        }
                    } else
                        if (docType == ReprintTransDocType.Invoice && !String.IsNullOrWhiteSpace(xslTemplate) &&
                            xslTemplate.IndexOf("<fiscal-invoice>", StringComparison.OrdinalIgnoreCase) >= 0) // using PR fiscal module
                        {
                            // Chosen for invoices whose template contains the fiscal-invoice tag,
                            // compared case-insensitively. The number returned by PrintFiscalBill
                            // is stored through SetInvoiceNum, whose result becomes res.
                            string printoutTrans = TransformXmlData(s, xslTemplate);

                            if (!skipPrinting)
                            {
                                var fiscalInvoiceNumber = PrintFiscalBill(printoutTrans, null);
                                res = oTrans.SetInvoiceNum(this, fiscalInvoiceNumber);
                            }
                        }
                        else
                        {
                            // Covers receipts, invoices without the fiscal tag, and any other
                            // non-bill document type.
                            SlipPrinterPrinterData printerData = new SlipPrinterPrinterData();

                            // The two ProcessSlipPrint calls differ only in the second boolean:
                            // false for invoices and true otherwise.
                            if (docType == ReprintTransDocType.Invoice)
                                printerData.Data = TemplateHelper.ProcessSlipPrint(xslTemplate, s, false, false, true);
                            else
                                printerData.Data = TemplateHelper.ProcessSlipPrint(xslTemplate, s, true, false, true);

                            // Only receipts get the Receipt slip type; every other type printed
                            // here is sent as Invoice.
                            printerData.Type = docType == ReprintTransDocType.Receipt ?
                                SlipPrinterPrinterData.PrintType.Receipt : SlipPrinterPrinterData.PrintType.Invoice;
                            printerData.Total = oTrans.PrintedTotal;
                            // Under the prepayment country rules, invoices are refused in training
                            // mode and require a non-negative taxable amount.
                            if (PPM.UsePrepayCountrySpecialRules)
                            {
                                if (printerData.Type == SlipPrinterPrinterData.PrintType.Invoice)
                                {
                                    if (Training)
                                    {
                                        MsgWarning(Trl.T("The invoice print is not allowed in training mode."));
                                        // res is still false here, so the finally block releases
                                        // any number reserved earlier in this call.
                                        return false;
                                    } 
                                    else
                                    {
                                        // For a prepayment customer, the slip total adds the
                                        // card's prepayment cash. For example, a printed total of
                                        // 20 with 50 of prepayment cash gives 70. A negative
                                        // taxable amount aborts the reprint, with a message only
                                        // in interactive mode.
                                        if (MC.VATSystem.ComputeArticlesTaxableAmount(this, oTrans) >= 0)
                                        {
                                            if (oTrans.Customer != null && oTrans.Customer.CardType == DbCustomer.Types.Prepayment)
                                                printerData.Total = oTrans.Customer.GetPrepaymentCash(this) + oTrans.PrintedTotal;
                                        }
                                        else 
                                        {
                                            if (interactive == true)
                                            {
                                                MsgInfo(Trl.T("The invoice was not reprinted because the Taxable Amount is less then zero."));
                                            }
                                            return false;
                                        }
                                    }
                                }
                                // Under these rules the taxable amount is computed again and sent
                                // with every slip type, not only invoices.
                                printerData.TotalTaxableAmount = MC.VATSystem.ComputeArticlesTaxableAmount(this, oTrans);
                            }

                            // A true result counts as printed without any physical print.
                            // Otherwise the hook, and then PrintReceiptInvoice, decide res.
                            res = MC.SkipPrintReceiptInvoice(docType, interactive);
                            if (res == false)
                            {
                                bool alternativePrint;
                                // The hook is told RePrintTransactionInvoice for receipts too.
                                PM.BeforePrintPhysically(oTrans, PrintTypeEnum.RePrintTransactionInvoice, out res, out alternativePrint);
                                if (!alternativePrint)
                                    res = PrintReceiptInvoice(printerData, true);
                            }
                            if (res)
                            {
                                // For the first invoice print, the direct-invoice flag comes from
                                // the boolean result of the coordination event, and the slip image
                                // goes to the invoice signature data. Otherwise the image replaces
                                // the last reprint signature's image and fiscal info when such an
                                // entry exists. When none exists, a receipt or invoice image goes
                                // to oTrans.PrintImage.
                                if (isFirstInvoiceTransactionNumber)
                                {
                                    oTrans.SetInvoiceIsDirect((bool)this.CoordinEvent(BLogicEvents.FiscalPrinterManageFiscalInvoicesDirect, null));
                                    oTrans.SignatureDataInvoice.PrintImage = printerData.Data;
                                }
                                else
                                // Reprint invoice, the PrintImage of the print signature must to contain the current reprint
                                if ((docType == ReprintTransDocType.Receipt ||
                                    (docType == ReprintTransDocType.Invoice && !isFirstInvoiceTransactionNumber)) &&
                                    oTrans.RePrintSignatures != null && oTrans.RePrintSignatures.Count > 0)
                                {
                                    RePrintData data = oTrans.RePrintSignatures.Last();
                                    data.PrintImage = printerData.Data;
                                    data.FiscalInfoPacked = oTrans.FiscalInfoPacked;
                                } else
                                if(docType == ReprintTransDocType.Receipt || docType == ReprintTransDocType.Invoice)
                                    oTrans.PrintImage = printerData.Data;
                            }
                            else
                            {
                                // A failed slip print returns false, which releases the reserved
                                // numbers.
                                return false;
                            }
                        }
                }
                // The filtered XML is traced between separator lines, and the unfiltered text is
                // kept as the transaction's PrintJob.
                if (s != null)
                {
                    Trace.Trc("\n\n******************************************************************\n");
                    Trace.Trc(oTrans.FilterTransactionXML(this, s));
                    Trace.Trc("\n\n******************************************************************\n");
                    oTrans.PrintJob = s;
                }

                // The journal entry reports the print counter of the document type that
                // PrintDocTypeHelper maps from docType and the transaction.
                JM.JournalTime(this, Trl.TS("Transaction {0} reprinted, {1} time(s)", transNum, oTrans.GetPrintCounter(this, TemplateHelper.PrintDocTypeHelper.GetPrintDocType(docType, oTrans))));
                XmlTransactionToJournal(s, Trl.TS("Reprint transaction"));

                // save updated oTrans
                if (oTrans.TillID == DB.Till.ID)
                    DB.SaveTransaction(oTrans, true, Training);
                else
                    if (!MSP.SaveTransaction(oTrans))
                    MsgError(Trl.T("Unable to save the original transaction on the original till"), !interactive);

               // Before this, a transaction of this till is saved locally with the training flag,
               // and one from another till is saved through MSP. A failed remote save only shows
               // an error and the reprint still succeeds. Outside training, a present invoice
               // signature becomes the last invoice signature counter.
               if (oTrans.SignatureDataInvoice.Signature != null && !Training)
                    DB.Counters.LastInvoiceSignature = oTrans.SignatureDataInvoice.Signature;

                PM.AfterReprintTransaction(oTrans);
                return res = true;
            }
            finally
            {
                // On failure or exception, each reserved number goes back. The flags tell each
                // call whether this method reserved that number.
                if (!res)
                {
                    oTrans?.ReuseInvoiceNum(this, invoiceNumReserved);
                    oTrans?.ReuseReceiptNum(this, receiptNumReserved);
                }
            }
        }

        /// <summary>
        /// Returns whether any invoice was found; otherwise the outputs stay 0 and
        /// DateTime.MinValue. The online path and the offline fallback are tried in that order, and
        /// a query failure switches to the fallback.
        /// </summary>
        internal bool GetLastInvoice(out int lastInvoiceNum, out DateTime lastInvoiceBookkeepingDate)
		{
			DataTable dt;

			lastInvoiceNum = 0;
			lastInvoiceBookkeepingDate = DateTime.MinValue;

			bool found = false;
			bool online = false;

            if (DBM.Online)
			{
                try
                {
                    // The {0} placeholder appears twice. Both are filled with the same scope
                    // filter, so the max subquery and the outer row come from the same set of
                    // tills.
                    string qLastInvoice = "select fiscal_invoice, bookkeeping_date from transactions where delete_operator_id is null and fiscal_invoice is not null " +
                        "and ({0}) and fiscal_invoice = (select max(fiscal_invoice) from transactions where delete_operator_id is null and fiscal_invoice is not null and ({0}))";
                    string tillInvoiceCounterQuery;
                    // With an invoice counter configured, the scope is every till sharing that
                    // counter, for example "till_id in (select id from tills where
                    // invoice_counter_id = 4)". Without one, the scope is the current shop.
                    if (DB.Till.InvoiceCounterID != 0)
                    {
                        tillInvoiceCounterQuery = String.Format("till_id in (select id from tills where invoice_counter_id = {0})", DB.Till.InvoiceCounterID);
                    } else
                    {
                        tillInvoiceCounterQuery = String.Format("shop_id = {0}", DB.Shop.ID);
                    }
                    qLastInvoice = string.Format(qLastInvoice, tillInvoiceCounterQuery);
                    dt = DB.CentralDbSelectDataTable(qLastInvoice);
                    // Only the first returned row is read, even if several rows share the maximum
                    // number.
                    if (dt.Rows.Count > 0)
                    {
                        found = true;
                        lastInvoiceNum = SafeConvert.ToInt32(dt.Rows[0]["fiscal_invoice"]);
                        lastInvoiceBookkeepingDate = SafeConvert.ToDate(dt.Rows[0]["bookkeeping_date"]);
                    }
                    // online becomes true only after the query completes, so an exception leads to
                    // the local and peer search below.
                    online = true;
				}
                catch (Exception err)
				{
					Trace.LogException(err);
					DBM.GoOffline(this, err, false);
				}
			}

			if (!online)
			{
                found = DB.SearchLastInvoice(out lastInvoiceNum, out lastInvoiceBookkeepingDate);
                // The peer result replaces the local one when nothing was found locally or the
                // peer number is higher. For example, local 120 and peer 125 give 125 with the
                // peer's bookkeeping date.
                if (MSP != null && MSP.SearchLastInvoice(DB.Till.InvoiceCounterID, DB.Shop.ID, out int lastInvPeerNum, out DateTime lastInvPeerBookkeepingDate))
                {
                    if (!found || lastInvPeerNum > lastInvoiceNum)
                    {
                        lastInvoiceNum = lastInvPeerNum;
                        lastInvoiceBookkeepingDate = lastInvPeerBookkeepingDate;
                    }
                    found = true;
                }
            }

            return found;
        }

        /// <summary>
        /// xslTemplate is replaced only when a non-blank template is found. The till's template ID
        /// is read from the local database first, and from the central database only when the till
        /// is unknown locally and the system is online. A central query failure switches offline
        /// and leaves the ID at 0, which is only traced.
        /// </summary>
        private void GetXslBillTemplateForTill(int tillID, ref string xslTemplate)
        {
            int templateID = 0;
            DbTill till = DB.GetTillByID(tillID);
            if (till != null)
            {
                templateID = till.BillTemplateID;
            }
            else if (DBM.Online)
            {
                try
                {
                    string q = string.Format("SELECT bill_template_id FROM tills WHERE id = {0}", tillID);
                    templateID = SafeConvert.ToInt32(DB.CentralDbExecuteScalar(q));
                }
                catch (Exception ex)
                {
                    DBM.GoOffline(this, ex, true);
                }
            }
            if (templateID != 0)
            {
                string template = DB.GetTemplateByIDOrFile(templateID, "BillTemplate.xslt");
                if (!String.IsNullOrWhiteSpace(template))
                {
                    xslTemplate = template;
                }
            }
            else
            {
                Trace.Trc("Could not get BillTemplateID for till with ID {0}", tillID);
            }
        }

        /// <summary>
        /// Prints a preview of a transaction as a bill or receipt/invoice slip without closing it.
        /// It may assign document numbers, and it increments the preprint count and calculates a
        /// preprint signature. The finally block clears VatDetails on every exit and returns
        /// reserved numbers when printing did not succeed.
        /// </summary>
        public void PreprintBill(Transaction transaction, bool printOnBill, int templateID)
        {
            bool receiptNumReserved = false;
            bool invoiceNumReserved = false;
            bool res = false;
            try
            {
                // The printer check comes before the null check. Both return with res false, so
                // nothing is released.
                if (!IsPrinterPresent())
                {
                    MsgError(Trl.T("It's not possible to preprint a transaction without a configured printer!!"));
                    return;
                }

                if (transaction == null) return;

                // Warnings and the prepayment question are shown only for the transaction
                // currently being edited. Preprints of other transactions return without a
                // message.
                bool isCurrentlyEditedTransaction = (transaction == CurrentTransaction);

                if (!transaction.GetHasSaleItemsDefined(this))
                {
                    if (isCurrentlyEditedTransaction)
                        MsgWarning(Trl.T("No articles defined for the transaction, operation aborted"));
                    return;
                }

                // A false rule result ends the preprint before any template or number is touched.
                if (!MC.IsAllowedPrePrintSignatures(this, transaction))
                    return;

                string xslTemplate;
                // A templateID of 0 selects the till's default bill or receipt template. The
                // receipt path also calls AssignDocumentNumberOnPreprint with true before the date
                // is set; both paths call it with false afterwards.
                if (printOnBill)
                {
                    if (templateID == 0)
                    {
                        templateID = DB.Till.BillTemplateID;
                    }
                    xslTemplate = DB.GetTemplateByIDOrFile(templateID, "BillTemplate.xslt");
                }
                else
                {
                    if (templateID == 0)
                    {
                        templateID = DB.Till.ReceiptTemplateID;
                    }
                    xslTemplate = DB.GetTemplateByIDOrFile(templateID, "ReceiptTemplate.xslt");
                    MC.AssignDocumentNumberOnPreprint(this, transaction, xslTemplate, true, ref invoiceNumReserved, ref receiptNumReserved);
                }

                // The transaction date and bookkeeping date are refreshed before the second number
                // assignment and the signature. The cashier is filled in only for the current
                // transaction when none is set and an operator is logged in.
                transaction.SetTransDate(GetTransactionTimestamp());
                transaction.BookkeepingDate = BookkeepingDate;
                if (CurrentOperator != null && transaction.CashierID == 0 && CurrentTransaction == transaction)
                {
                    transaction.CashierID = CurrentOperator.ID;
                }
                MC.AssignDocumentNumberOnPreprint(this, transaction, xslTemplate, false, ref invoiceNumReserved, ref receiptNumReserved);

                // The fiscal requirement check and the fiscal unit call apply only to bill
                // preprints.
                if (printOnBill)
                {
                    // check for required Fiscal Unit
                    if (!MC.CheckFiscalRequirements(this, transaction))
                        return;

                    // if active send transaction to Fiscal unit
                    if (!MC.SendTransactionToFiscalUnit(this, transaction, FiscalUnitTransactionData.TransactionTypes.Preprint))
                        return;
                }

                // Increment print counter for the document
                transaction.SetPreprintCount(this, transaction.PreprintCount + 1);
                // The preprint signature is skipped in training mode, but the preprint count still
                // increases.
                if (Training == false)
                {
                    DSM.CalculatePrePrintSignature(transaction);
                }

                XmlStringWriter xmlTrans = new XmlStringWriter();
                Transaction joinedTransaction;
                if (DB.Till.PrintJoined)
                    joinedTransaction = JoinForPrint(transaction);
                else
                    joinedTransaction = transaction;
                // The XML comes from the joined copy when PrintJoined is set, as in a reprint.
                joinedTransaction.SerializeToPrinter(this, xmlTrans, new Transaction.SerializeToPrinterParameters(true, false, null));

                string s = xmlTrans.ToString();
                PM.AfterSerializeTransactionToPrinter(ref s);
                Trace.TrcFull("*********************  Preprint  ***********************");
                Trace.TrcFull(transaction.FilterTransactionXML(this, s));
                Trace.TrcFull("*******************  End Preprint  *********************");
                // The journal is written before printing, so an entry exists even when the print
                // below fails.
                JM.JournalTime(this, Trl.TS("Transaction preprinted"));
                XmlTransactionToJournal(s, "");

                // Without a defined template nothing is printed, res stays false and any reserved
                // number is released.
                if (MC.IsXsltTemplateDefined(xslTemplate))
                {
                    if (printOnBill)
                    {
                        // After printing, the newest preprint signature entry keeps the bill image
                        // and the XML it came from.
                        string printedBill = TemplateHelper.ProcessPrint(xslTemplate, s, false, false, false);
                        PrintBill01(printedBill);
                        res = true;
                        if (transaction.PrePrintSignatures != null && transaction.PrePrintSignatures.Count > 0)
                        {
                            PrePrintData data = transaction.PrePrintSignatures[transaction.PrePrintSignatures.Count - 1];
                            data.PrintImage = printedBill;
                            data.XmlTransData = s;
                        }
                    }
                    else
                    {
                        // Force receipt template for refund/storno transaction
                        if (String.IsNullOrEmpty(xslTemplate))
                            xslTemplate = TemplateHelper.GetTemplate(PrintDocType.Receipt, joinedTransaction.IsStornoTransaction);

                        SlipPrinterPrinterData printerData = new SlipPrinterPrinterData();

                        // Create Temporary template to inject the fiscal info detail to add it on the preprint
                        PrintoutTemplateHelper.InjectFiscalTag(ref xslTemplate, true);

                        // InjectFiscalTag changes the template by reference before the transform,
                        // so the fiscal detail appears on the preprint. An empty template was
                        // first replaced by the receipt template matching the storno flag.
                        printerData.Data = TransformXmlDataPageProcess(s, xslTemplate);

                        // Remove <NEWPAGE> tag
                        string newPage = "<NEWPAGE></NEWPAGE>";
                        // Only one leading page-break tag is removed; later ones stay in the
                        // output.
                        if (printerData.Data.StartsWith(newPage))
                            printerData.Data = printerData.Data.Substring(newPage.Length);

                        // The slip becomes an invoice when the transaction has an invoice number,
                        // which the number assignment above may have set.
                        printerData.Type = SlipPrinterPrinterData.PrintType.Receipt;
                        if (transaction.InvoiceNum > 0)
                            printerData.Type = SlipPrinterPrinterData.PrintType.Invoice;

                        printerData.Total = transaction.PrintedTotal;
                        // Under the prepayment rules, an invoice preprint is blocked in training
                        // mode. For a prepayment customer on the current transaction, the operator
                        // must confirm, because the taxable amount is final only at closing;
                        // declining returns with res false.
                        if (PPM.UsePrepayCountrySpecialRules)
                        {
                            if (printerData.Type == SlipPrinterPrinterData.PrintType.Invoice)
                            {
                                if (Training)
                                {
                                    if (isCurrentlyEditedTransaction)
                                        MsgWarning(Trl.T("The invoice print is not allowed in training mode."));
                                    return;
                                }
                                else
                                {
                                    if (transaction.Customer != null && transaction.Customer.CardType == DbCustomer.Types.Prepayment
                                        && isCurrentlyEditedTransaction &&
                                        !MsgQuestion(Trl.T("If is present a prepayment card type, the invoice preprinted can be incorrect,\n because the Taxable Amount and then the amount to pay\ncan be calculated only when the transaction will be closed.\nDo you want to continue?")))
                                        return;
                                }
                            }
                            printerData.TotalTaxableAmount = MC.VATSystem.ComputeArticlesTaxableAmount(this, transaction);
                        }
                        // On success, invoices get the direct-invoice flag from the coordination
                        // event, and the last preprint signature stores the slip image and XML.
                        res = PrintReceiptInvoice(printerData, true);
                        if (res)
                        {
                            if (printerData.Type == SlipPrinterPrinterData.PrintType.Invoice)
                            {
                                transaction.SetInvoiceIsDirect((bool)this.CoordinEvent(BLogicEvents.FiscalPrinterManageFiscalInvoicesDirect, null));
                            }

                            if (transaction.PrePrintSignatures != null && transaction.PrePrintSignatures.Count > 0)
                            {
                                PrePrintData data = transaction.PrePrintSignatures[transaction.PrePrintSignatures.Count - 1];
                                data.PrintImage = printerData.Data;
                                data.XmlTransData = s;
                            }
                        }
                    }
                }
            }
            finally
            {
                // for being sure
                if (transaction != null)
                    transaction.VatDetails = null;
                // VatDetails has just been cleared on every exit. When res is false, including
                // early returns after a number was assigned, the reserved numbers are returned.
                if (!res)
                {
                    transaction?.ReuseInvoiceNum(this, invoiceNumReserved);
                    transaction?.ReuseReceiptNum(this, receiptNumReserved);
                }
            }
        }

        /// <summary>
        /// Does nothing without a configured till or when lines is empty. It builds a job XML with
        /// shop/till info, operator info (ID 0 when nobody is logged in), the local date and time,
        /// and one line element per entry. With printJournal set, the transformed text goes through
        /// the PrintJournal event to the journal instead of the printer.
        /// </summary>
        public void PrintTextFile(StringCollection lines, bool printJournal)
        {
            if (DB.Till != null && lines.Count > 0)
            {
                XmlStringWriter xw = new XmlStringWriter();
                xw.WriteStartElement("job");
                // shop-till-info element
                xw.AddShopTillInfo(DB, DB.Till.ID);
                // operator-info element
                xw.AddOperatorInfo(DB, CurrentOperator == null ? 0 : CurrentOperator.ID, "cashier");

                xw.WriteElement("job-date", DateTime.Now.ToString("d", Trl.LocalFormat));
                xw.WriteElement("job-time", DateTime.Now.ToString("t", Trl.LocalFormat));

                xw.WriteStartElement("text");
                foreach (string s in lines)
                {
                    xw.WriteElement("line", s);
                }
                xw.WriteEndElement();
                xw.WriteEndElement();
                string xmlData = xw.ToString();
                Trace.Trc(xmlData);

                // A null or blank job template skips printing. Transform and print exceptions are
                // logged and not rethrown.
                string xslTemplate = MC.JobTemplate(this);
                if (xslTemplate != null && xslTemplate.Trim() != "")
                {
                    try
                    {
                        string printedBill = TransformXmlData(xmlData, xslTemplate);
                        if (printJournal)
                            JM.Journal(this, (string)CoordinEvent(BLogicEvents.PrintJournal, printedBill));
                        else
                            PrintBill01(printedBill);
                    }
                    catch (Exception ex)
                    {
                        Trace.LogException(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Loads the suspended table into a temporary transaction for the current operator, then
        /// adds each given operator ID not already in its list. Contains is checked after every
        /// add, so duplicates in the input are added once. For example, [5] plus [5, 7, 7] gives
        /// [5, 7]. The table is then suspended again with 3 as the retry argument and the change is
        /// announced.
        /// </summary>
        public void AssignOperatorsToTableTransaction(int tableID, int billNum, int[] operatorIDs)
        {
            Transaction tempTrans = new Transaction();
            tempTrans.Init(DB.Counters.GetNextTransItemID(), DB.Till.ID, CurrentOperator, DB.Till.ID);

            if (DBM.Suspensions.RetrieveTable(ref tempTrans, tableID, billNum, false, false, true, CurrentOperator.ID))
            {
                Trace.Trc("Adding operator visibilities to table id: {0} bill: {1}", tableID, billNum);
                foreach (int operatorID in operatorIDs)
                {
                    if (!tempTrans.Table.Data.AdditionalOperatorIDs.Contains(operatorID))
                    {
                        tempTrans.Table.Data.AdditionalOperatorIDs.Add(operatorID);
                        Trace.Trc("   operator id: {0}", operatorID);
                    }
                }
                // Update transaction in db
                DBM.Suspensions.SuspendTableRetry(tempTrans, false, 3);
                CoordinEvent(BLogicEvents.SuspendedTablesChanged, true);
            }
            else
            {
                MsgError(Trl.T("The table is not assigned to the new operators or\nno transaction currently suspended on table.\nPlease retry"));
            }
        }

        /// <summary>
        /// Prompts for the destination operator's login until the result is accepted or refused. A
        /// removed waiter key just prompts again. A failed login of either kind repeats. A valid
        /// login by another operator is refused for manual login but repeats for a waiter key. Any
        /// other login result is refused. Returns true only for acceptance.
        /// </summary>
        private bool DestinationOperatorAcceptsTableOwnership(DbOperator destOperator)
        {
            TableOwnershipAcceptResult tableOwnerRes = TableOwnershipAcceptResult.repeat;
            bool waiterKeyRemoved = false;
            try
            {
                while (true)
                {
                    string waiterKeyActionMsg;
                    DbOperator oper;
                    GetOperatorLoginResult operLogin = GetOperatorLogin(destOperator.Code, out oper, out waiterKeyActionMsg, null);
                    if (operLogin == GetOperatorLoginResult.WaiterKeyRemoved)
                        waiterKeyRemoved = true;

                    if (operLogin == GetOperatorLoginResult.WaiterKeyRemoved)
                        continue;

                    if (operLogin == GetOperatorLoginResult.ManualLogin ||
                        operLogin == GetOperatorLoginResult.WaiterKeyLogin)
                    {
                        if (oper == null)
                        {
                            if (operLogin == GetOperatorLoginResult.ManualLogin)
                            {
                                MsgError(Trl.T("Invalid usercode or password"));
                                tableOwnerRes = TableOwnershipAcceptResult.repeat;
                            }
                            else
                            {
                                MsgError(Trl.T("Invalid waiter key\n{0}", waiterKeyActionMsg));
                                tableOwnerRes = TableOwnershipAcceptResult.repeat;
                            }
                        }
                        else
                        {
                            if (oper.ID != destOperator.ID)
                            {
                                MsgError(Trl.T("Acceptor operator different from designed one"));
                                if (operLogin == GetOperatorLoginResult.ManualLogin)
                                    tableOwnerRes = TableOwnershipAcceptResult.refused;
                                else
                                    tableOwnerRes = TableOwnershipAcceptResult.repeat;
                            }
                            else
                            {
                                tableOwnerRes = TableOwnershipAcceptResult.accepted;
                            }
                        }
                    }
                    else
                    {
                        MsgError(Trl.T("Table transfer not accepted\nOperation aborted"));
                        tableOwnerRes = TableOwnershipAcceptResult.refused;
                    }

                    if (tableOwnerRes != TableOwnershipAcceptResult.repeat)
                        break;
                }
            }
            finally 
            {
                // If a waiter key was pulled during the prompts and the current operator logs in
                // by key, the current operator is asked to insert that key again.
                if (waiterKeyRemoved && CurrentOperator.LoginWithKey)
                    CoordinEvent(BLogicEvents.ReinsertWaiterKey, new ReinsertWaiterKeyParameters(CurrentOperator.CardNum, Trl.T("Please insert key\n{0}", CurrentOperator.CardNum)));
            }

            return tableOwnerRes == TableOwnershipAcceptResult.accepted;
        }

        /// <summary>
        /// Makes the current operator the owner of a suspended table bill. It checks the current
        /// operator may work on the table and the bill exists, and refuses when the current
        /// operator already owns it.
        /// </summary>
        public void SetTableOwnershipToCurrent(int tableID, int billNumber, bool invokeEvents)
        {
            if (!DBM.Suspensions.CanOperatorWorkOnTable(tableID, CurrentOperator.ID, null, false))
            {
                MsgWarning(Trl.T("Destination operator cannot operate on the selected table\nOperation aborted"));
                return;
            }

            DbSuspendedTable st;
            if (!DBM.Suspensions.GetSuspendedTable(tableID, billNumber, true, out st) || st == null)
            {
                MsgError(Trl.T("Bill number {0} not found. Please enter a valid bill number", billNumber));
                return;
            }

            if (st.CreationOperatorID == CurrentOperator.ID)
            {
                // The error names the table by code, or shows "No table" when the table ID is
                // unknown.
                MsgError(Trl.T("You already own table: {0}, bill: {1}", DB.GetTableByID(tableID) != null ? DB.GetTableByID(tableID).Code : Trl.T("No table"), billNumber));
                return;
            }

            Transaction tempTrans = new Transaction();
            tempTrans.Init(DB.Counters.GetNextTransItemID(), DB.Till.ID, CurrentOperator, DB.Till.ID);

            // The table is retrieved under its existing owner's ID, then saved with the current
            // operator as creator and a fresh last-operation timestamp.
            if (DBM.Suspensions.RetrieveTable(ref tempTrans, tableID, billNumber, false, false, true, st.CreationOperatorID))
            {
                Trace.Trc("Changing operator ownership to operator ID: {0} for table id: {1} bill: {2}",
                    CurrentOperator.ID, tableID, billNumber);
                tempTrans.Table.Data.CreationOperatorID = CurrentOperator.ID;
                tempTrans.Table.Data.LastOperationTimestamp = SystemTime;
                // Update transaction in db
                DBM.Suspensions.SuspendTableRetry(tempTrans, false, 3);
                if (invokeEvents) CoordinEvent(BLogicEvents.SuspendedTablesChanged, true);
            }
            else
            {
                MsgError(Trl.T("Problems assigning table to operator\nPlease retry"));
            }
        }

        /// <summary>
        /// Transfers a table bill to operatorID. Without the AutomaticAcceptTableTransfer
        /// permission, the destination operator must exist and log in, unless
        /// destOperatorAlreadyAccepted is already true. A successful acceptance sets that flag, so
        /// later calls with the same flag skip the prompt.
        /// </summary>
        public void SetTableOwnership(int tableID, int billNum, int operatorID, bool invokeEvents, ref bool destOperatorAlreadyAccepted)
        {
            if (!DBM.Suspensions.CanOperatorWorkOnTable(tableID, operatorID, null, false))
            {
                MsgWarning(Trl.T("Destination operator cannot operate on the selected table\nOperation aborted"));
                return;
            }

            if (!CheckPermission(operatorID, "AutomaticAcceptTableTransfer"))
            {
                if (!destOperatorAlreadyAccepted)
                {
                    DbOperator destOperator = DB.GetOperatorByID(operatorID);
                    if (destOperator == null)
                    {
                        MsgWarning(Trl.T("Destination operator could not be found\nOperation aborted"));
                        return;
                    }
                    
                    MsgInfo(Trl.T("Operator {0} {1} must accept table transfer by inserting credentials", destOperator.Code, destOperator.Description));
                    if (DestinationOperatorAcceptsTableOwnership(destOperator))
                        destOperatorAlreadyAccepted = true;
                    else
                        return;
                }
            }
            else
            {
                Trace.Trc("Destination operator automatically accepts table trasfer");
            }

            Transaction tempTrans = new Transaction();
            tempTrans.Init(DB.Counters.GetNextTransItemID(), DB.Till.ID, CurrentOperator, DB.Till.ID);

            // Unlike SetTableOwnershipToCurrent, the table is retrieved under the current
            // operator's ID before its creator is set to the destination operator.
            if (DBM.Suspensions.RetrieveTable(ref tempTrans, tableID, billNum, false, false, true, CurrentOperator.ID))
            {
                Trace.Trc("Changing operator ownership to operator ID: {0} for table id: {1} bill: {2}",
                    operatorID, tableID, billNum);
                tempTrans.Table.Data.CreationOperatorID = operatorID;
                tempTrans.Table.Data.LastOperationTimestamp = SystemTime;
                // Update transaction in db
                DBM.Suspensions.SuspendTableRetry(tempTrans, false, 3);
                if (invokeEvents) CoordinEvent(BLogicEvents.SuspendedTablesChanged, true);
            }
            else
            {
                MsgError(Trl.T("Problems assigning table to operator\nPlease retry"));
            }
        }
    }
}
