/*
 * Opens the cash drawer, prints a closed transaction's documents, and runs operator dialogs that
 * reset document counters or capture a fiscal code. PrintTransaction asks PrinterManager which
 * documents apply and assigns receipt and invoice numbers. It serializes the transaction to
 * printer XML through SerializeToPrinter and passes that XML to each XSLT template in turn, so the
 * bill, fiscal bill, receipt, invoice and coupon printouts all share one serialization. Its flags
 * record which counters were drawn, and its finally block either notifies PM of a completed print
 * or hands those counters back. The RequestTransNum overloads each call a fuller overload with
 * fixed defaults and the current till ID.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.ServiceModel;
using SrvWin = System.ServiceProcess;
using System.Text;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.BusinessLogic.Extensions;
using QUAVORIX.FrontEnd.BusinessLogic.Managers;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.FrontEnd.BusinessLogic.MultiCountry;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.Utilities;
using QUAVORIX.Core.Debug;
using QUAVORIX.Messaging;
using QUAVORIX.Update.Components;
using QUAVORIX.DbUpdate.Shared;
using QUAVORIX.Serialization;
using QUAVORIX.Compression;
using QUAVORIX.Persist;
using QUAVORIX.SharedLogic;
using QUAVORIX.Translation;
using QUAVORIX.Promotion;
using QUAVORIX.Promotion.Interop;
using Trace = QUAVORIX.Core.Debug.Trace;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public partial class BLogic : MarshalByRefObject, IDisposable, IArticleLogic, IBarcodeLogic, ITransactionLogic, IVersionRepository
    {
        public void ManuallyOpenDrawer(bool secondaryDrawer, bool checkOpenDrawer, bool checkPermission = true)
        {
            // The activity is logged before the permission check, so refused and operator-less
            // attempts are recorded too. The second function-key value is 0 when checkOpenDrawer
            // is true and 1 otherwise.
            var _blog = new DbActivityLog(DB.Till.ID, CurrentOperator);
            _blog.SetDataFunctionKey(1, checkOpenDrawer ? 0 : 1);
            DB.InsertActivityLog(GetCurrentTransactionGUID(), _blog);

            // Passing checkPermission as false skips the "OpenDrawer" permission test entirely,
            // and the drawer logic runs at once.
            if (!checkPermission || CheckPermission("OpenDrawer"))
            {
                // An operator is required because both journal lines carry the operator's code and
                // description. Without one, only an error message is shown and no drawer opens.
                if (CurrentOperator != null)
                {
                    JM.JournalTime(this, Trl.TS("Drawer opened manually"));
                    JM.JournalTime(this, secondaryDrawer
                                       ? Trl.TS("Secondary drawer opened by operator {0} {1}", CurrentOperator.Code,
                                                CurrentOperator.Description)
                                       : Trl.TS("Primary drawer opened by operator {0} {1}", CurrentOperator.Code,
                                                CurrentOperator.Description));
                    // OpenDrawer may still switch primary and secondary, based on the active
                    // shift, so the journal text can name a different drawer than the one that
                    // actually opens.
                    OpenDrawer(secondaryDrawer);
                    // The close-drawer prompt appears only when the till configuration does not
                    // disable drawer checks and the caller asked for the check.
                    if (!DB.Till.NoDrawerCheck & checkOpenDrawer)
                        AskCloseDrawer("");
                }
                else
                    MsgError(secondaryDrawer
                                ? Trl.T("It is not possible to open the secondary drawer, because no operator is logged in!")
                                : Trl.T("It is not possible to open the drawer, because no operator is logged in!"),
                                      int.MaxValue);
            }
        }

        public void OpenDrawer(bool secondaryDrawer)
        {
            // When the active shift closes by till, its DrawerUsed value overrides the argument.
            // The secondary shift wins over the primary one. For example, DrawerUsed 2 selects the
            // secondary drawer and any other value selects the primary; with no such shift the
            // caller's choice stands.
            secondaryDrawer = (SecondaryShift ?? PrimaryShift) is DbShift _cs && _cs.Type == DbShift.ClosingType.ByTill
                                  ? _cs.DrawerUsed == 2
                                  : secondaryDrawer;

            // A true result from PM.BeforeOpenDrawer suppresses the OpenDrawer event. Otherwise
            // the event is raised with 1 for the secondary drawer and 0 for the primary.
            if (!PM.BeforeOpenDrawer())
                CoordinEvent(BLogicEvents.OpenDrawer, secondaryDrawer ? 1 : 0);
        }

        #region IPrinterManager Class
        [Obsolete(@"Use PrinterManagerBase.GetDocumentsToBePrintedAndType(...)")]
        internal bool DocumentsToBePrinted(Transaction transaction, out bool printBill, out bool printFiscalBill, out bool printReceipt, out bool printInvoice)
            => PrinterManager.GetDocumentsToBePrintedAndType(transaction, out printBill, out printFiscalBill, out printReceipt, out printInvoice, out _);

        /// <summary>
        /// Returns true when the flow reaches its end, false on most early exits. Several invoice
        /// failure paths instead return modifiedTransactionFC, which is true when a fiscal bill was
        /// already printed in this call. physicallyPrinted reports whether a device printout was
        /// produced.
        /// </summary>
        private bool PrintTransaction(Transaction transaction, out bool physicallyPrinted)
        {
            // modifiedTransaction marks an invoice number drawn in this call, and the finally
            // block passes it to ReuseInvoiceNum. modifiedTransactionOld is passed to
            // ReuseReceiptNum.
            bool modifiedTransaction = false;
            bool modifiedTransactionOld = false;
            // Set only after a successful fiscal bill, and used as the return value when a later
            // invoice print fails.
            bool modifiedTransactionFC = false;
            // Decides the finally branch. When true, PM.AfterPrintTransaction runs. When false,
            // the invoice and receipt counters are handed back according to the flags above.
            bool documentPrinted = false;

            physicallyPrinted = false;
            string xmlTrans = null;

            //Question document Id => question the TOTAL from plugins
            PrinterManagerBase.PrintType pmPrintType = PrinterManagerBase.PrintType.None;
            // Every return below, including the early ones, goes through the finally block, so
            // counter rollback and the plugin notification are never skipped.
            try
            {
                bool printBill, printFiscalBill, printReceipt, printInvoice;

                // When PrinterManager reports nothing to print, the call ends with false.
                // documentPrinted and every counter flag are still false at that point.
                if (!PrinterManager.GetDocumentsToBePrintedAndType(transaction, out printBill, out printFiscalBill, out printReceipt, out printInvoice, out pmPrintType))
                    return false;
                // CanCloseTransaction can veto the close and can also switch printBill and
                // printReceipt through their ref parameters.
                if (!PrinterManager.CanCloseTransaction(transaction, pmPrintType, ref printBill, ref printReceipt))
                    return false;

                // When only payments may be modified, a requested fiscal bill also forces a plain
                // bill to print.
                if (transaction.ResumeType.IsAllowModifyOnlyPayments())
                {
                    //Il programma NON modifica il progr. fattura e la data ma modifica figure fiscali e immagine di stampa
                    if (printFiscalBill) { printBill = true; }
                }
                else if (!printReceipt && transaction.ReceiptNum != 0)
                {
                    //Stampo uno scontrino non fiscale su una transazione da fiscalizzare
                    modifiedTransactionOld = !transaction.ReuseReceiptNum(this, true);
                }

                // A receipt number is drawn only when the transaction has none yet. MC receives
                // the current flag and returns the updated one for the rollback in finally.
                if (printReceipt && transaction.ReceiptNum == 0)
                {
                    modifiedTransactionOld = MC.AssignTransactionReceiptNum(this, transaction, modifiedTransactionOld);
                }

                if (printInvoice && (transaction.InvoiceNum == 0))
                {
                    // An invoice number is drawn only when at least one article is not deleted or
                    // any prepayment exists. For example, with every article deleted and no
                    // prepayments, InvoiceNum stays 0.
                    bool _articlesActive = false;
                    foreach (TransArticle _ta in transaction.GetTransactionItems<TransArticle>(true, null))
                    {
                        if (!_ta.Deleted)
                        {
                            _articlesActive = true;
                            break;
                        }
                    }
                    List<TransPrepayment> _prepayments = transaction.GetTransactionItems<TransPrepayment>(true, null);
                    if (_articlesActive || _prepayments.Any())
                    {
                        transaction.InvoiceDate = this.SystemTime;
                        // The invoice date and number are set together from the till's invoice
                        // counter. Setting modifiedTransaction lets finally give the number back
                        // if nothing gets printed.
                        transaction.InvoiceNum = DB.GetCounterNextNum(DB.Till.InvoiceCounterID, LocalCounters.CounterType.Invoice);

                        modifiedTransaction = true;
                        // Training mode neither signs the invoice nor stores the last signature in
                        // the counters.
                        if (!Training)
                            DSM.CalculateInvoiceSignature(transaction);//sign n.
                        //ATTENZIONE: prima di salvare la transazione è indispens. in questo punto salvare nei counters l'ultima firma
                        //altrimenti in caso di doppio click sulla fattura sarà rieseguita la funzione CalculateSignature per ritrovarsi con la stessa firma ma diversi numeri di fattura
                        if (transaction.SignatureDataInvoice.Signature != null && !Training)
                            DB.Counters.LastInvoiceSignature = transaction.SignatureDataInvoice.Signature;
                    }
                }

                // Printer XML is produced only when MC reports a template for one of the requested
                // documents. Otherwise xmlTrans stays null, and the trace, save and journal blocks
                // below are skipped.
                if (MC.IsPrintoutTemplateDefined(this, printBill, printFiscalBill, printReceipt, printInvoice))
                {
                    transaction.AccountPrintOperation(this, TemplateHelper.PrintDocTypeHelper.GetPrintDocType(printReceipt, false, printInvoice), 1);

                    xmlTrans = SerializeToPrinter(transaction);
                }

                // Specific Check for Prepay
                bool isTaxableAmountgreaterThanZero = false;
                Transaction transCopy = null;
                // Under the prepay country rules, the taxable amount is computed on a copy,
                // calculating VAT there first if it is missing, so the original's VAT details are
                // not touched here.
                if (PPM.UsePrepayCountrySpecialRules)
                {
                    transCopy = (Transaction)transaction.GetACopy(this, true, false, true);
                    if (transCopy != null)
                    {
                        if (transCopy.VatDetails == null)
                        {
                            transCopy.CalculateVatAmounts(this);
                        }

                        // Zero counts as acceptable. A taxable amount of 0 sets the flag and still
                        // allows the invoice, and only a negative amount blocks it.
                        if (MC.VATSystem.ComputeArticlesTaxableAmount(this, transCopy) >= 0M)
                            isTaxableAmountgreaterThanZero = true;
                    }
                }
                //fine check prepay

                if (printFiscalBill)
                {
                    // Uses the till's configured template when its ID resolves, otherwise the
                    // named template file.
                    string FiscalBillTemplate = DB.GetTemplateByIDOrFile(DB.Till.FiscalBillTemplateID, "FiscalBillTemplate.xslt");
                    string FiscalBillData = TransformXmlData(xmlTrans, FiscalBillTemplate);

                    // Must run before PrintFiscalBill, which receives FiscalReturnID. It fails
                    // only when the operator cancels the return-ID prompt, and then the whole
                    // print stops with false.
                    if (!AssignFiscalReturnID(transaction)) // transaction.FiscalReturnDocID is used in PrintFiscalBill
                        return false;

                    // The fiscal printer result goes to SetFiscalBillNum. On success the
                    // transaction is serialized again, so the bill, receipt and invoice templates
                    // below work from its updated state.
                    if (transaction.SetFiscalBillNum(PrintFiscalBill(FiscalBillData, transaction.FiscalReturnID)))
                    {
                        xmlTrans = SerializeToPrinter(transaction);
                        documentPrinted = modifiedTransactionFC = true;
                    }
                    else
                        return false;
                }

                if (printBill)
                {
                    // A forced template ID of 0 means none is forced, and the till's default bill
                    // template is used.
                    int billTemplateID = forcedBillTemplateID == 0 ? DB.Till.BillTemplateID : forcedBillTemplateID;
                    string xsltBillFile = DB.GetTemplateByIDOrFile(billTemplateID, "BillTemplate.xslt");
                    if (MC.IsXsltTemplateDefined(xsltBillFile))
                    {
                        transaction.PrintImage = TemplateHelper.ProcessPrint(xsltBillFile, xmlTrans, false, false);

                        bool printed;
                        // A plugin may print the bill itself. When it reports printed as false,
                        // the bill is sent to PrintBill01 with the rendered image.
                        PM.BeforePrintPhysically(transaction, PrintTypeEnum.PrintBill, out documentPrinted, out printed);
                        physicallyPrinted = documentPrinted;
                        if (!printed)
                        {
                            documentPrinted = physicallyPrinted = PrintBill01(transaction.PrintImage);
                        }
                    }
                }

                if (printReceipt)
                {
                    int receiptTemplateID = forcedReceiptTemplateID == 0 ? DB.Till.ReceiptTemplateID : forcedReceiptTemplateID;
                    string xsltReceiptFile = DB.GetTemplateByIDOrFile(receiptTemplateID, "ReceiptTemplate.xslt");
                    if (MC.IsXsltTemplateDefined(xsltReceiptFile))
                    {
                        // The slip carries the printed total, and under prepay rules the taxable
                        // amount of the copy. Without prepay rules transCopy is null and the
                        // taxable amount is 0.
                        SlipPrinterPrinterData data = new SlipPrinterPrinterData
                        {
                            Data = TemplateHelper.ProcessSlipPrint(xsltReceiptFile, xmlTrans, true, false, false),
                            Type = SlipPrinterPrinterData.PrintType.Receipt,
                            Total = transaction.PrintedTotal,
                            TotalTaxableAmount = PPM.UsePrepayCountrySpecialRules ? MC.VATSystem.ComputeArticlesTaxableAmount(this, transCopy) : 0m,
                        };
                        // This early true is replaced by the result of the print call below. It
                        // survives only when that call throws, in which case finally treats the
                        // transaction as printed.
                        if (MC.SavePrintImageOnNotPhysicalDocument)
                        {
                            documentPrinted = true;
                            transaction.PrintImage = data.Data;
                        }
                        try
                        {
                            // A failed receipt print marks the transaction as preprinted once and
                            // returns false, so finally returns the drawn counters.
                            documentPrinted = physicallyPrinted = PrintReceiptInvoice(data, true);
                            if (!documentPrinted)
                            {
                                if (transaction.PreprintCount == 0)
                                {
                                    transaction.SetPreprintCount(this, 1);
                                }

                                return false;
                            }
                            transaction.PrintImage = data.Data;
                        }
                        catch (Exception ex)
                        {
                            // A printer exception is logged without failing the caller, and it
                            // aborts the close in the same way as a failed print.
                            MsgWarning(Trl.T("The receipt was not printed because the receipt printer not responding."), int.MaxValue);
                            Trace.LogException(ex, false);
                            return false;
                        }
                    }
                }

                // When nothing was printed but print images are kept for non-physical documents,
                // the bill template is rendered only to fill PrintImage. The document then counts
                // as printed.
                if (!documentPrinted && MC.SavePrintImageOnNotPhysicalDocument)
                {
                    //siamo nel caso in cui né printBill né printReceipt erano a true
                    int billTemplateID = forcedBillTemplateID == 0 ? DB.Till.BillTemplateID : forcedBillTemplateID;
                    string xsltBillFile = DB.GetTemplateByIDOrFile(billTemplateID, "BillTemplate.xslt");
                    transaction.PrintImage = TemplateHelper.ProcessPrint(xsltBillFile, xmlTrans, false, false);
                    documentPrinted = true;
                }

                // The filtered XML is traced, and the unfiltered XML is kept as the transaction's
                // PrintJob. The transaction is saved only when MC asks for saving at print time.
                if (xmlTrans != null)
                {
                    Trace.Trc("\n\n******************************************************************\n");
                    Trace.Trc(transaction.FilterTransactionXML(this, xmlTrans));
                    Trace.Trc("\n\n******************************************************************\n");

                    transaction.PrintJob = xmlTrans;
                    if (MC.SaveTransactionOnPrintTransaction)
                        DB.SaveTransaction(transaction, true, Training);
                }

                // Under prepay rules the invoice is printed only when the taxable amount checked
                // above is not negative; without those rules it always proceeds.
                if (printInvoice && (!PPM.UsePrepayCountrySpecialRules || isTaxableAmountgreaterThanZero))
                {
                    // A nonzero forcedReceiptTemplateID also overrides the till's invoice
                    // template.
                    int invoiceTemplateID = forcedReceiptTemplateID == 0 ? DB.Till.InvoiceTemplateID : forcedReceiptTemplateID;
                    string xsltInvoiceFile = DB.GetTemplateByIDOrFile(invoiceTemplateID, "InvoiceTemplate.xslt");
                    // A blank template skips the invoice entirely, without touching
                    // documentPrinted.
                    if (xsltInvoiceFile.Trim() != "")
                    {
                        // A template containing the text "<fiscal-invoice>", in any letter case,
                        // sends the invoice to the fiscal printer instead of the slip printer.
                        if (xsltInvoiceFile.IndexOf("<fiscal-invoice>", StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            //codice per la fiscalizzazione della fattura
                            string invoiceData = TransformXmlData(xmlTrans, xsltInvoiceFile);
                            // SetInvoiceNum receives the fiscal printer's result, and its return
                            // value decides success.
                            documentPrinted = physicallyPrinted = transaction.SetInvoiceNum(this, PrintFiscalBill(invoiceData, null));

                            if (!documentPrinted)
                            {
                                if (transaction.PreprintCount == 0)
                                {
                                    transaction.SetPreprintCount(this, 1);
                                }
                                // On failure the invoice number is cleared before returning, and
                                // finally still calls ReuseInvoiceNum with modifiedTransaction.
                                transaction.InvoiceNum = 0;
                                return modifiedTransactionFC;
                            }
                            // After a successful fiscal print, the invoice date is set to the
                            // current system time.
                            transaction.InvoiceDate = this.SystemTime;
                        }
                        else
                        {
                            // Under prepay rules, a prepayment customer's invoice total adds the
                            // customer's prepayment cash to the printed total. For example,
                            // prepayment cash of 20 and a printed total of 30 give 50.
                            SlipPrinterPrinterData data = new SlipPrinterPrinterData
                            {
                                Data = TransformXmlDataPageProcess(xmlTrans, xsltInvoiceFile),
                                Type = SlipPrinterPrinterData.PrintType.Invoice,
                                Total = PPM.UsePrepayCountrySpecialRules && transaction.Customer != null && transaction.Customer.CardType == DbCustomer.Types.Prepayment
                                    ? transaction.Customer.GetPrepaymentCash(this) + transaction.PrintedTotal
                                    : transaction.PrintedTotal,
                                TotalTaxableAmount = PPM.UsePrepayCountrySpecialRules
                                    ? MC.VATSystem.ComputeArticlesTaxableAmount(this, transCopy)
                                    : 0m
                            };
                            //subscring macchina fiscale qui si stampa la fattura
                            try
                            {
                                // A false result marks the transaction as preprinted once and
                                // returns modifiedTransactionFC rather than false.
                                documentPrinted = physicallyPrinted = PrintReceiptInvoice(data, true);
                                if (!documentPrinted)
                                {
                                    if (transaction.PreprintCount == 0)
                                    {
                                        transaction.SetPreprintCount(this, 1);
                                    }

                                    return modifiedTransactionFC;
                                }

                                //subscring macchina fiscale verifica se la stampa dell fattura è diretta o buffered
                                transaction.SetInvoiceIsDirect((bool)CoordinEvent(BLogicEvents.FiscalPrinterManageFiscalInvoicesDirect));
                                transaction.PrintImage = data.Data;
                            }
                            catch (Exception ex)
                            {
                                // Like the receipt path, a printer exception is logged and ends
                                // the call, but here with modifiedTransactionFC as the result.
                                MsgWarning(Trl.T("The invoice was not printed because the invoice printer not responding."), int.MaxValue);
                                Trace.LogException(ex, false);
                                return modifiedTransactionFC;
                            }
                        }//fine else
                    }
                }

                // Printing Bill because of Prepay Rules
                if (PPM.UsePrepayCountrySpecialRules && printInvoice && !isTaxableAmountgreaterThanZero)
                {
                    // The operator is told why the invoice was skipped before any substitute bill
                    // is tried.
                    MsgInfo(Trl.T("The invoice was not printed because the Taxable Amount is less then zero."), int.MaxValue);
                    // A substitute bill prints only when no fiscal bill or plain bill was
                    // requested and a printer is present.
                    if (!printFiscalBill && IsPrinterPresent() && !printBill)
                    {
                        int billTemplateID = forcedBillTemplateID == 0 ? DB.Till.BillTemplateID : forcedBillTemplateID;
                        string xsltBillFile = DB.GetTemplateByIDOrFile(billTemplateID, "BillTemplate.xslt");

                        if (xsltBillFile.Trim() != "")
                        {
                            transaction.PrintImage = TemplateHelper.ProcessPrint(xsltBillFile, xmlTrans, false, false);

                            bool printed;
                            // The distinct print type lets a plugin recognize a bill printed in
                            // place of an invoice.
                            PM.BeforePrintPhysically(transaction, PrintTypeEnum.PrintInvoiceWithoutTaxableAmount, out documentPrinted, out printed);
                            if (!printed)
                            {
                                documentPrinted = physicallyPrinted = PrintBill01(transaction.PrintImage);
                            }
                        }
                    }
                }

                if (xmlTrans != null)
                {
                    Trace.Trc("\n\n******************************************************************\n");
                    // The printer XML is written to the journal under the "Transaction closed"
                    // caption.
                    XmlTransactionToJournal(xmlTrans, Trl.TS("Transaction closed"));
                    Trace.Trc("\n\n******************************************************************\n");
                }

                // Coupons for excluded items are printed after the main documents, using their own
                // serialization.
                PrintArticleCausalCoupons(transaction);

                // Setting documentPrinted here makes finally call AfterPrintTransaction, even if
                // no document was produced above.
                return documentPrinted = true;
            }
            finally
            {
                // On success PM receives the print type and final print image. On failure the
                // counters are handed back, with each flag telling whether this call drew that
                // number.
                if (documentPrinted)
                    PM.AfterPrintTransaction(transaction, pmPrintType, transaction.PrintImage);
                else
                {
                    //non è riuscito a stampare e se previsto annullo il counter
                    transaction?.ReuseInvoiceNum(this, modifiedTransaction);
                    transaction?.ReuseReceiptNum(this, modifiedTransactionOld);
                }
            }
        }

        /// <summary>
        /// Only a negative total without automatic assignment needs a return ID. The method returns
        /// false only when the operator cancels the keypad.
        /// </summary>
        internal bool AssignFiscalReturnID(Transaction transaction)
        {
            //if no random ID and no AutoAssignFiscalReturnID then ask the ID to operator, ex:"Enter the number of reverse practice")
            if (transaction.Total < 0 && !transaction.AutoAssignFiscalReturnID)
            {
                // Cleared first, so an ID left from an earlier attempt is never reused.
                transaction.FiscalReturnID = null;
                do
                {
                    // The fiscal printer reports how many characters the ID needs. For example, 6
                    // opens a keypad limited to 6. An empty entry repeats the prompt.
                    int charNum = SafeConvert.ToInt32(CoordinEvent(BLogicEvents.FiscalPrinterReturnTransactionsDigits));
                    if (charNum != 0)
                    {
                        KeypadParameters KParms = new KeypadParameters(Trl.T("Enter the number of reverse practice"), charNum);
                        if (!AlphaKeypad(KParms, out KeypadResult KRes))
                            return false;
                        transaction.FiscalReturnID = KRes.StringValue;
                    }
                    else
                    {
                        // With no digit count reported, a fixed non-empty text is stored, which
                        // ends the loop.
                        transaction.FiscalReturnID = "Fisc. ID problems";
                    }
                }
                while (transaction.FiscalReturnID.Length == 0);
            }
            return true;
        }

        /// <summary>
        /// Collects excluded items whose causal has PrintCoupon set into a copy of the transaction,
        /// then prints that copy with the article-causal template.
        /// </summary>
        private void PrintArticleCausalCoupons(Transaction sourceTransaction)
        {
            Transaction transaction = (Transaction)sourceTransaction.GetACopy(this, false, false);
            // Promotions are inhibited before any item is added to the copy.
            transaction.InhibitAllPromotions = true;

            for (int i = 0; i < sourceTransaction.SubItemsCount; i++)
            {
                TransItem transactionItem = sourceTransaction[i];
                if (transactionItem.ItemType == TransItem.ItemTypes.TransArticle)
                {
                    TransArticle article = (TransArticle)transactionItem;
                    // An excluded top-level article is copied whole. For a non-excluded article,
                    // only its direct child articles are checked.
                    if (article.Excluded && article.ArticleCausal.Causal.PrintCoupon)
                    {
                        transaction.AddItem(this, article.GetACopy(this, true));
                    }
                    else if (!article.Excluded)
                    {
                        for (int j = 0; j < article.SubItemsCount; j++)
                        {
                            if (article[j].ItemType == TransItem.ItemTypes.TransArticle)
                            {
                                TransArticle subArticle = (TransArticle)article[j];
                                if (subArticle.Excluded && subArticle.ArticleCausal.Causal.PrintCoupon)
                                {
                                    transaction.AddItem(this, subArticle.GetACopy(this, true));
                                }
                            }
                        }
                    }
                }
                else if (transactionItem.ItemType == TransItem.ItemTypes.TransMenu)
                {
                    TransMenu menu = (TransMenu)transactionItem;
                    // For menus, an excluded menu is copied whole. Otherwise articles two levels
                    // down, inside each menu item, are checked.
                    if (menu.Excluded && menu.ArticleCausal.Causal.PrintCoupon)
                    {
                        transaction.AddItem(this, menu.GetACopy(this, true));
                    }
                    else if (!menu.Excluded)
                    {
                        for (int j = 0; j < menu.SubItemsCount; j++)
                        {
                            if (menu[j] is TransMenuItem menuItem)
                            {
                                for (int k = 0; k < menuItem.SubItemsCount; k++)
                                {
                                    if (menuItem[k] is TransArticle subArticle && subArticle.Excluded && subArticle.ArticleCausal.Causal.PrintCoupon)
                                    {
                                        transaction.AddItem(this, subArticle.GetACopy(this, true));
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // When no coupon items were found, nothing is serialized or printed.
            if (transaction.SubItemsCount == 0)
                return;

            string xmlCoupons = SerializeToPrinter(transaction);
            string xsltCouponsFile = BLResourceHelper.GetTemplate(@"ArticleCausalTemplate.xslt");
            // A missing or whitespace-only template skips printing. The PrintBill01 result is not
            // checked.
            if (!string.IsNullOrEmpty(xsltCouponsFile) && xsltCouponsFile.Trim() != "")
            {
                string couponsData = TransformXmlData(xmlCoupons, xsltCouponsFile);
                PrintBill01(couponsData);
            }
        }

        public string SerializeToPrinter(Transaction transaction) => SerializeToPrinter(transaction, false);
        /// <summary>
        /// When the till prints joined, the result of JoinForPrint is serialized instead of the
        /// transaction itself. PM may then rewrite the XML through its ref parameter.
        /// </summary>
        public string SerializeToPrinter(Transaction transaction, bool isPrintoutPreview)
        {
            XmlStringWriter xmlWriter = new XmlStringWriter();
            Transaction transactionToPrint;
            if (DB.Till.PrintJoined)
                transactionToPrint = JoinForPrint(transaction);
            else
                transactionToPrint = transaction;
            transactionToPrint.SerializeToPrinter(this, xmlWriter, new Transaction.SerializeToPrinterParameters(isPreReceipt: false, isPrintoutPreview: isPrintoutPreview, reprintTransDocType: null));
            string xmlTrans = xmlWriter.ToString();
            PM.AfterSerializeTransactionToPrinter(ref xmlTrans);
            return xmlTrans;
        }

        #endregion

        // Cambiare prossimo progressivo
        private void ChangeNextTransactionNum()
        {
            KeypadParameters KParms = new KeypadParameters(Trl.T("Enter next transaction number"), 5);
            // Counters store the last used number, so the dialog shows last + 1 and stores the
            // entered value - 1. For example, with last 41 it shows 42, and entering 100 saves 99
            // so the next number is 100.
            int lastNum = DB.GetCounterLastNum(MC.IsTransNumSharedCounterAllowed ? DB.Till.TransnumCounterID : 0, LocalCounters.CounterType.TransNum) + 1; // Next
            KParms.DefaultValue = lastNum.ToString();
            if (NumericKeypad(KParms, out KeypadResult KRes))
            {
                JM.JournalTime(this, Trl.TS("Changed next transaction number. Old: {0}, new: {1}", lastNum, KRes.IntValue));
                // The shared till counter is used only when MC allows shared transaction numbers.
                // Otherwise counter ID 0 is used, consistent with the read above.
                DB.SetCounterLastNum(MC.IsTransNumSharedCounterAllowed ? DB.Till.TransnumCounterID : 0, LocalCounters.CounterType.TransNum, KRes.IntValue - 1); // Last
            }
        }

        private void ChangeNextReceiptNum()
        {
            KeypadParameters KParms = new KeypadParameters(Trl.T("Enter next receipt number"), 6);
            // Same last/next convention as the transaction number, on the till's receipt counter.
            int lastNum = DB.GetCounterLastNum(DB.Till.ReceiptCounterID, LocalCounters.CounterType.Receipt) + 1; // Next
            KParms.DefaultValue = lastNum.ToString();
            if (NumericKeypad(KParms, out KeypadResult KRes))
            {
                JM.JournalTime(this, Trl.TS("Changed next receipt number. Old: {0}, new: {1}", lastNum, KRes.IntValue));
                DB.SetCounterLastNum(DB.Till.ReceiptCounterID, LocalCounters.CounterType.Receipt, KRes.IntValue - 1); // Last
            }
        }

        private void ChangeNextInvoiceNum()
        {
            KeypadParameters KParms = new KeypadParameters(Trl.T("Enter next invoice number"), 6);
            // Same last/next convention, on the till's invoice counter.
            int lastNum = DB.GetCounterLastNum(DB.Till.InvoiceCounterID, LocalCounters.CounterType.Invoice) + 1; // Next
            KParms.DefaultValue = lastNum.ToString();
            if (NumericKeypad(KParms, out KeypadResult KRes))
            {
                JM.JournalTime(this, Trl.TS("Changed next invoice number. Old: {0}, new: {1}", lastNum, KRes.IntValue));
                DB.SetCounterLastNum(DB.Till.InvoiceCounterID, LocalCounters.CounterType.Invoice, KRes.IntValue - 1); // Last
            }
        }

        private void ChangeNextOrderNum()
        {
            // Nothing happens without an operator, because both branches read the operator's
            // visibilities.
            if (CurrentOperator == null)
                return;
            // A till with no shared production-center counter edits each production center's own
            // order number, which requires the central database to be online.
            if (DB.Till.ProductionCentersCounterID == 0)
            {
                if (DBM.Online)
                {
                    string query = "SELECT * FROM production_centers WHERE visibility_criteria_id IN (:VisibilityList) ORDER BY code, description";
                    // The visibility placeholder is replaced with the operator's full-access
                    // visibilities, or with the database's visibility list when the operator has
                    // none.
                    SqlHelper.SubstituteVisibilityList(ref query, CurrentOperator.FullAccessVisibilities ?? DB.VisibilityList);
                    DbProductionCenter[] prodcenter_list = DB.SelectObjectArray<DbProductionCenter>(query, int.MaxValue);
                    if (prodcenter_list != null && prodcenter_list.Length > 0)
                    {
                        ChoiceListParameters p = new ChoiceListParameters(
                            Trl.T("Please choose production centers"),
                            false,
                            "ChangeNextOrderNumProductionCenters")
                        {
                            MultiSelect = true
                        };
                        foreach (DbProductionCenter pCenter in prodcenter_list)
                        {
                            p.Lines.Add(string.Format("{0} {1}", pCenter.Code, pCenter.Description));
                            p.IDs.Add(pCenter.ID);
                            p.Selectables.Add(true);
                        }

                        // The selection is read as production center IDs, not list positions; the
                        // loop below matches each one against pCenter.ID.
                        if (ChoiceList.Invoke(p) is object[] selIndx && selIndx.Length > 0)
                        {
                            KeypadParameters KParms = new KeypadParameters(Trl.T("Enter next order number:"), 4)
                            {
                                DefaultValue = "1"
                            };
                            if (NumericKeypad(KParms, out KeypadResult KRes))
                            {
                                List<DbProductionCenter> pcChangeList = new List<DbProductionCenter>();
                                StringBuilder sbQuestion = new StringBuilder();
                                sbQuestion.Append(Trl.T("Set order number {0} for production centers:\n", KRes.IntValue));
                                // The confirmation text and the change list follow the order of
                                // the selection.
                                foreach (int id in selIndx)
                                {
                                    foreach (DbProductionCenter pCenter in prodcenter_list)
                                    {
                                        if (pCenter.ID == id)
                                        {
                                            sbQuestion.Append("\t");
                                            sbQuestion.Append(pCenter.Code);
                                            sbQuestion.Append(" ");
                                            sbQuestion.Append(pCenter.Description);
                                            sbQuestion.Append("\n");

                                            pcChangeList.Add(pCenter);
                                            break;
                                        }
                                    }
                                }
                                if (MsgQuestion(sbQuestion.ToString(), int.MaxValue))
                                {
                                    StringBuilder sbError = null;
                                    foreach (DbProductionCenter pCenter in pcChangeList)
                                    {
                                        int? oldValue = DB.GetProductionCenterLastOrderNum(pCenter.ID);
                                        // A center is changed only when it already has a last
                                        // order number and the update succeeds. Any other center
                                        // is listed in one combined warning.
                                        if (oldValue != null && DB.SetProductionCenterLastOrderNum(pCenter.ID, KRes.IntValue - 1))
                                        {
                                            // The old value is journaled as last + 1, so it
                                            // matches the next number the operator sees.
                                            JM.JournalTime(this, Trl.TS("Changed next order number for production center {2}. Old: {0}, new: {1}", oldValue.Value + 1, KRes.IntValue, pCenter.Code));
                                        }
                                        else
                                        {
                                            if (sbError == null)
                                            {
                                                sbError = new StringBuilder();
                                                sbError.Append(Trl.T("Could not set order number {0} on production centers:\n", KRes.IntValue));
                                            }
                                            sbError.Append(pCenter.Code);
                                            sbError.Append(" ");
                                            sbError.Append(pCenter.Description);
                                            sbError.Append("\n");
                                        }
                                    }
                                    if (sbError != null)
                                    {
                                        MsgWarning(sbError.ToString(), int.MaxValue);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        MsgInfo(Trl.T("No accessible production centers"), int.MaxValue);
                        return;
                    }
                }
                else
                {
                    MsgInfo(Trl.T("This function is available only when till is online"), int.MaxValue);
                    return;
                }

            }
            else
            {
                DbSharedCounter dac = DB.SelectObject<DbSharedCounter>(string.Format("SELECT * FROM shared_counters WHERE id = {0}", DB.Till.ProductionCentersCounterID));
                // The operator's visibilities and the counter's criterion are both wrapped in
                // commas to match whole IDs only. For example, ",3,17," contains ",17," but not
                // ",1,".
                string atVisibilityCriteriaStr = string.Format(",{0},", CurrentOperator.FullAccessVisibilities ?? CurrentOperator.VisibilitaCriteriaID.ToString());
                if (dac != null && atVisibilityCriteriaStr.IndexOf(string.Format(",{0},", dac.VisibilityCriteriaID), StringComparison.Ordinal) >= 0)
                {
                    KeypadParameters KParms = new KeypadParameters(Trl.T("Enter next till order number"), 6);
                    int lastNum = DB.GetCounterLastNum(DB.Till.ProductionCentersCounterID, LocalCounters.CounterType.Others) + 1; // Next
                    KParms.DefaultValue = lastNum.ToString();

                    if (NumericKeypad(KParms, out KeypadResult KRes))
                    {
                        // Stores the entered value - 1 as the last number, like the other counter
                        // dialogs.
                        DB.SetCounterLastNum(DB.Till.ProductionCentersCounterID, LocalCounters.CounterType.Others, KRes.IntValue - 1); // Last
                        JM.JournalTime(this, Trl.TS("Changed next till order number. Old: {0}, new: {1}", lastNum, KRes.IntValue));
                    }
                }
                else
                {
                    MsgInfo(Trl.T("Operator has not right to reset counter assigned to current till"), int.MaxValue);
                }
            }
        }

        private void SetTransactionFiscalCode(Transaction transaction)
        {
            // The transaction's own code is the default. The customer's code, uppercased, is used
            // only when the transaction's code is exactly an empty string.
            string fiscalCode = transaction.FiscalVATCode;
            if (fiscalCode == "" && transaction.Customer != null && !string.IsNullOrEmpty(transaction.Customer.Data.FiscalCode))
            {
                fiscalCode = transaction.Customer.Data.FiscalCode.ToUpper();
            }

            bool success = false;
            KeypadParameters KParms = new KeypadParameters(Trl.T("Enter fiscal code"))
            {
                DefaultValue = fiscalCode
            };
            // Per consentire il passaggio del codice fiscale da qr code
            KParms.CloseEventObjectTypes.AddType(typeof(BarcodeInfo));
            KParms.MaxLength = 16;
            // Re-prompts until SetFiscalVATCode accepts the code. Cancelling the keypad ends the
            // loop and leaves the transaction's code unchanged.
            while (!success && AlphaKeypad(KParms, out KeypadResult KRes))
            {
                if (KRes.ObjectValue is BarcodeInfo bcInfo)
                    fiscalCode = bcInfo.Barcode;
                else
                    fiscalCode = KRes.StringValue;
                success = transaction.SetFiscalVATCode(this, fiscalCode);
            }
        }
        //helper methods
        public bool IsTransactionBarcode(BarcodeInfo barcodeInfo) => barcodeInfo.Barcode.StartsWith(DB.SystemParameters.TransactionIDBarcodePrefix)
                                                                && barcodeInfo.Barcode.Length == 13 + DB.SystemParameters.TransactionIDBarcodePrefix.Length;  // ean13 senza check digit
        //BARCODE: Prefisso Data (8) Till (10) Trans (10) (SOLO prefisso di default)
        public bool IsTransactionQRCode(BarcodeInfo barcodeInfo) => barcodeInfo.Barcode.StartsWith(DB.SystemParameters.TransactionIDBarcodePrefix)
                                                                && barcodeInfo.Barcode.Length == (DB.SystemParameters.TransactionIDBarcodePrefix.Length + 20 + 20 + 14 + 5); // 20 = char codetill, char.GUID, int.trNum, int.trData, int.fiscalTillDocNumber // 5 = char mark "TCP02"

        // Richiede il numero della transazione
        public bool RequestTransNum(out int transNum)
        {
            // The till ID sits in a local variable because the full overload takes it by ref. Any
            // change it makes is discarded here.
            int tillID = DB.Till.ID;
            return RequestTransNum(
                Trl.T("Enter transaction number"),
                filterOperator: false,
                hideDivideInto: true,
                evaluateItemPrinting: false,
                previousDaysList: true,
                out transNum,
                out _,
                out _,
                tillId: ref tillID,
                centralDBCheck: false,
                getStornoTransactions: false,
                out _, filter: null);
        }

        /// <summary>
        /// Discards the transaction date.
        /// </summary>
        public bool RequestTransNum(out int transNum, bool previousDaysList) => RequestTransNum(out transNum, previousDaysList, out _);

        /// <summary>
        /// Differs from the parameterless overload only in letting the caller choose
        /// previousDaysList and in returning the transaction date.
        /// </summary>
        public bool RequestTransNum(out int transNum, bool previousDaysList, out DateTime transDate)
        {
            int tillID = DB.Till.ID;
            return RequestTransNum(
                Trl.T("Enter transaction number"),
                filterOperator: false,
                hideDivideInto: true,
                evaluateItemPrinting: false,
                previousDaysList: previousDaysList,
                out transNum,
                out _,
                out transDate,
                tillId: ref tillID,
                centralDBCheck: false,
                getStornoTransactions: false,
                out _, filter: null);
        }
        /// <summary>
        /// This method is obsolete, use any other overload instead.
        /// </summary>
        /// <param name="transNum"></param>
        /// <param name="splitNum"></param>
        /// <returns></returns>
        [Obsolete(@"This method is obsolete, use any other overload instead.")]
        public bool RequestTransNum(out int transNum, out int splitNum)
        {
            // Leaves hideDivideInto false and returns the split number to the caller.
            int tillID = DB.Till.ID;
            return RequestTransNum(
                Trl.T("Enter transaction number"),
                filterOperator: false,
                hideDivideInto: false,
                evaluateItemPrinting: false,
                previousDaysList: true,
                out transNum,
                out splitNum,
                out _,
                tillId: ref tillID,
                centralDBCheck: false,
                getStornoTransactions: false,
                out _,
                filter: null);
        }

        /// <summary>
        /// This method is obsolete, use any other overload instead.
        /// </summary>
        /// <param name="evaluateItemPrinting"></param>
        /// <param name="transNum"></param>
        /// <param name="splitNum"></param>
        /// <returns></returns>
        [Obsolete(@"This method is obsolete, use any other overload instead.")]
        public bool RequestTransNum(bool evaluateItemPrinting, out int transNum, out int splitNum)
        {
            // Like the overload above, but the caller also decides evaluateItemPrinting.
            int tillID = DB.Till.ID;
            return RequestTransNum(
                Trl.T("Enter transaction number"),
                filterOperator: false,
                hideDivideInto: false,
                evaluateItemPrinting: evaluateItemPrinting,
                previousDaysList: true,
                out transNum,
                out splitNum,
                out _,
                tillId: ref tillID,
                centralDBCheck: false,
                getStornoTransactions: false,
                out _,
                filter: null);
        }

        /// <summary>
        /// This method is obsolete, use any other overload instead.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="filterOperator"></param>
        /// <param name="hideDivideInto"></param>
        /// <param name="transNum"></param>
        /// <param name="splitNum"></param>
        /// <returns></returns>
        [Obsolete(@"This method is obsolete, use any other overload instead.")]
        public bool RequestTransNum(string message, bool filterOperator, bool hideDivideInto, out int transNum, out int splitNum)
        {
            // The caller supplies the message and both filter flags. The remaining arguments keep
            // the defaults used by the other overloads.
            int tillID = DB.Till.ID;
            return RequestTransNum(
                message,
                filterOperator,
                hideDivideInto,
                evaluateItemPrinting: false,
                previousDaysList: true,
                out transNum,
                out splitNum,
                out _,
                tillId: ref tillID,
                centralDBCheck: false,
                getStornoTransactions: false,
                out _,
                filter: null);
        }

        /// <summary>
        /// The caller's till ID is passed by ref, so a change made by the full overload reaches the
        /// caller. The positional arguments keep evaluateItemPrinting false, previousDaysList true,
        /// centralDBCheck false and getStornoTransactions false.
        /// </summary>
        public bool RequestTransNum(
            string message,
            bool filterOperator,
            bool hideDivideInto,
            out int transNum,
            out int splitNum,
            out System.DateTime transDate,
            ref int tillID) => RequestTransNum(message, filterOperator, hideDivideInto, false, true, out transNum, out splitNum, out transDate, ref tillID, false, false, out _, filter: null);
    }

}
