/*
 * Default country profile that the business logic asks at fixed points such as printing, document
 * numbering, counter resets, closing transactions, checking negative totals and showing articles
 * on the customer display. Each country subclass overrides only the hooks where its rules differ.
 * The constructor keeps the VAT system and builds a FiscalHelper from Code, so Code must already
 * return the subclass value at that moment. Most defaults either allow the action or return their
 * input unchanged, while the counter hooks draw new numbers from the till's receipt and invoice
 * counters.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.PrepaymentManager;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.FrontEnd.BusinessLogic.Result;
using QUAVORIX.FrontEnd.BusinessLogic.Transactions.Payments;
using QUAVORIX.FrontEnd.BusinessLogic.VATs;
using QUAVORIX.SharedData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.BusinessLogic.MultiCountry {
	public abstract class AMultiCountry {
		public virtual DbSystemParameters.CountryCodes Code { get { return DbSystemParameters.CountryCodes.Other; } }
		public virtual string Name { get { return Trl.T("None"); } }
		/// <summary>
		/// Set only by the constructor and never replaced afterwards.
		/// </summary>
		public IVATSystem VATSystem { get; private set; }
		/// <summary>
		/// Not set here, so it stays null until a caller assigns it.
		/// </summary>
		public IPrepaymentManager PrepaymentManager { get; set; }

		public AMultiCountry(IVATSystem vatSystem) {
			this.VATSystem = vatSystem;
			// Code is virtual and is read before any subclass constructor body runs, so an
			// override must return a constant and not depend on subclass fields, as every override
			// in these files does.
			Fiscal = new FiscalHelper(Code);
		}

		public FiscalHelper Fiscal { get; private set; }

		public virtual bool IsManualWeightInputAllowed { get { return true; } }
		public virtual bool IsTaxRoundIndividually { get { return false; } }
		public virtual bool IsFiscalInfoAvailableInTransactionIfRequired(Transaction transaction, BLogic bl) {
			return true;
		}

		public virtual void OverloadConfiguration(BLogic bl) { }
		public virtual void PrintAndSaveCredinoteOnDeletedTransaction(BLogic bl, Transaction deleteTransaction) { }
		public virtual void EmitCreditNoteOnDeletedTransaction(BLogic bl, Transaction deleteTransaction, TransactionResumeData.DeleteTypes deleteType) { }
		/// <summary>
		/// Only a null or empty template aborts the journal print; a template of spaces still
		/// prints, unlike IsXsltTemplateDefined, which rejects it.
		/// </summary>
		public virtual bool ShouldAbortJournalPrint(string xslTemplate) {
			return String.IsNullOrEmpty(xslTemplate);
		}

		public virtual SlipPrinterPrinterData.PrintType OverwritePrintTypeOnInvoicePrinting(SlipPrinterPrinterData.PrintType printType, Transaction transaction) {
			return printType;
		}
		public virtual bool SystemPrinterAvailabile(BLogic bl) {
			// The event result is unboxed directly, so it must be a boxed bool; a null or other
			// type throws here.
			return (bool)bl.CoordinEvent(BLogic.BLogicEvents.IsPrinterPresent, null, null);
		}
		public virtual void CalculateTransTotalOnJoinSubItems(BLogic bl, Transaction transactionToJoin) { }
		public virtual bool TerminateOnDllScaleError { get { return false; } }

		[Obsolete("Do not override; instantiate a custom PrintManager if needed. See QUAVORIX.FrontEnd.BusinessLogic.Plugins.PluginManager.OnBeforeCreatePrinterManagerEvent")]
		public virtual bool BillButtonEnabled(BLogic bl) {
			// The bill button needs both a configured bill template (ID not 0) and a printer
			// reported as present.
			return bl.DB.Till.BillTemplateID != 0 && bl.IsPrinterPresent();
		}
		[Obsolete("Do not override; instantiate a custom PrintManager if needed. See QUAVORIX.FrontEnd.BusinessLogic.Plugins.PluginManager.OnBeforeCreatePrinterManagerEvent")]
		public virtual bool ReceiptButtonEnabled(BLogic bl, bool hasSlipPrinter) {
			// Both operands are always evaluated; the button is enabled only with a receipt
			// template and a slip printer.
			return bl.DB.Till.ReceiptTemplateID != 0 & hasSlipPrinter;
		}
		[Obsolete("Do not override; instantiate a custom PrintManager if needed. See QUAVORIX.FrontEnd.BusinessLogic.Plugins.PluginManager.OnBeforeCreatePrinterManagerEvent")]
		public virtual bool InvoiceButtonEnabled(BLogic bl, bool hasSlipPrinter, bool hasFiscalPrinterManagingInvoices) {
			// Because | binds tighter than &&, this reads as template && (slip printer | fiscal
			// printer), so a missing invoice template disables the button whatever printers exist.
			return bl.DB.Till.InvoiceTemplateID != 0 && hasSlipPrinter | hasFiscalPrinterManagingInvoices;
		}
		public virtual bool CheckScaleDll { get { return false; } }
		public virtual void RegisterIntoJournalTableBillMoves(BLogic bLogic, IEnumerable<TransArticle> destinationTableItemsBeforeMove, IEnumerable<TransArticle> destinationTableItemsAfterMove) { }
		public virtual bool IsTransNumSharedCounterAllowed { get { return true; } }
		public virtual decimal RecalcDiscountableAmount(BLogic BL, DbDiscount dbDiscount, TransArticle article, decimal discountableAmount) { return discountableAmount; }
		public virtual string MessageFailure(string msgKey) {
			var result = "";
			// The key is matched without regard to case; a null key throws on ToUpper. The
			// placeholders expect program, DLL version and two CRC values, printed as 8-digit hex.
			if (msgKey.ToUpper() == "SCALEDLLCHECKSUM") result = "SCALE.DLL : checksum error\nProgram: {0}\nDLL Version: {1}\nDLL CRC: {2:X8} - expected CRC: {3:X8}";
			else Trace.Log("ERROR AMultiCountry on MessageFailure with msgKey=" + msgKey);
			return result;
		}
		public virtual bool HideAmountInPrint { get { return false; } }
		public virtual IKeyFunctionalityManager BuildKeyFunctionalityManager(BLogic bl) {
			return new KeyFunctionalityManager(bl);
		}
		public virtual bool ForceCheckLocalCounters(bool fromCentralDB, bool countersFileRecreated, bool dbOnline) {
			// Example: counters loaded from the central database (true) with the database online
			// (true) force a check, but the same load while offline does not.
			return (fromCentralDB || countersFileRecreated) && dbOnline;
		}
		public virtual void ResetCountersOnEndOfDayPrimaryShift(BLogic bl, DateTime bookkeepingDate) {
			// Only tills whose restart mode is DoNotRestart reset here; every other mode returns
			// at once.
			if (bl.DB.Till.BillRcptRestartNumMode != DbTill.BillRcptResetCounterMode.DoNotRestart) return;
			// A reset is needed when the counters file was rebuilt or the stored bookkeeping date
			// differs from the current one, so a second end of day on the same date does nothing.
			if (bl.DB.Counters.CountersFileRecreated || bl.DB.Counters.LastBookkeepingDate.Date != bl.BookkeepingDate) {
				while (bl.DB.Counters.GetReusedTransNum() != Int32.MinValue) ;
				bl.DB.ResetCounters();
			}
		}
		public virtual void CustomizeCancelTransactionMessageBox(MessageBoxParameters p) {
			p.Message = Trl.T("Resume original transaction / Abort operation / Cancel current transaction");
			// The buttons are added in this order, so the index of the pressed button maps to
			// Resume, Abort and Cancel.
			p.ButtonsText.Add(Trl.T("Resume"));
			p.ButtonsText.Add(Trl.T("Abort"));
			p.ButtonsText.Add(Trl.T("Cancel"));
		}
		public virtual bool AllowCancelTransaction(BLogic bl) {//per impedire di cancellare in generale fuori dalla cassa
			return true;
		}
		public virtual int PreprintTemplateIdentifier(int templateId) {//Default for old behaviour
			return templateId;
		}
		public virtual bool IsAllowedFunctionSplitMeal { get { return true; } }
		public virtual DbCustomer UpdateCustomerFiscalData(BLogic bl, Transaction transaction) {
			// Returns the stored customer data unchanged; transaction.Customer must not be null.
			return transaction.Customer.Data;
		}
		public virtual bool ShowNewCustomerOptionOnFiscalInfo { get { return true; } }
		public virtual string ReplaceTotalInJournal(string targetString) {
			return targetString;
		}
		public virtual void WriteElemInWithdrawalTransaction(XmlStringWriter writer, string elementName, object elementValue) {
		}
		public virtual string ConcatTraceMessageOnMacroKey(string targetString) {
			return targetString;
		}
		public virtual bool IsMandatoryShopInfoAvailable(BLogic bl) {
			return bl.DB.IsMandatoryShopInfoAvailable();
		}
		public virtual void ResetReusedTransNumAndCounters(BLogic bl) { }
		public virtual bool ExecuteChecksOnCloseTransaction(BLogic bl, Transaction transaction) {
			return true;
		}
		public virtual bool IsAllowedNegativeTransaction(BLogic bl, Transaction transaction) {
			// The negative checks run only for a printed total below zero; zero and positive
			// totals go straight to the first-article check.
			if (transaction.PrintedTotal < 0) {
				// A result above 0 means the fiscal printer reports digits for return
				// transactions, and the flag check below then applies.
				var digits = SafeConvert.ToInt32(bl.CoordinEvent(BLogic.BLogicEvents.FiscalPrinterReturnTransactionsDigits, null, null));
				if (digits > 0) {
					bool onlyNegativeArticlesInTransaction = true;
					//DUPLICATO DA IsNagativeTransaction
					foreach (TransArticle transArticle in transaction.GetItems(TransItem.ItemTypes.TransArticle, true)) {
						if (transArticle.GetSafeQuantity(bl) > 0 || transArticle.GetTotalPrice(bl) > 0) {
							if (transArticle.Entered != TransItem.EnterMode.Automatic) onlyNegativeArticlesInTransaction = false;
						}
					}
					foreach (TransDiscount d in transaction.GetItems(TransItem.ItemTypes.TransDiscount, true)) {
						// A discount of zero or more also clears the flag. Example: a total of -5
						// made only of a manually entered returned article (quantity -1, price -5)
						// keeps the flag true and passes.
						if (d.TotalDiscount >= 0) onlyNegativeArticlesInTransaction = false;
					}
					//FINE DUPLICATO
					if (!IsAllowedValidNegativeTransaction(bl, onlyNegativeArticlesInTransaction)) return false;
				} else if (!IsCapableFiscalPrinterToHandleReturns(bl)) {
					return false;
				}
			}
			// Even a transaction that passed the negative checks is refused when its first article
			// is priced below zero.
			if (!IsAllowedFirstArticleWithPositiveQuanityAndNegativeAmount(bl, transaction)) {
				return false;
			}
			return true;
		}
		protected virtual bool IsAllowedValidNegativeTransaction(BLogic bl, bool onlyNegativeArticlesInTransaction) {
			if (!onlyNegativeArticlesInTransaction) {
				bl.MsgError(Trl.T("A transaction having a negative total amount can contain only returned articles."));
				return false;
			}
			return true;
		}
		protected virtual bool IsCapableFiscalPrinterToHandleReturns(BLogic bl) {
			bl.MsgError(Trl.T("The total amount of printable articles must be greater or equal to zero."));
			return false;
		}
		protected virtual bool IsAllowedFirstArticleWithPositiveQuanityAndNegativeAmount(BLogic bl, Transaction transaction) {
			TransArticle firstArticle = (TransArticle)transaction.GetFirstItemOf(typeof(TransArticle));
			// A quantity of zero or more with a negative total price is refused; a negative
			// quantity, as in a return, is allowed here.
			if (firstArticle != null && firstArticle.GetSafeQuantity(bl) >= 0 && firstArticle.GetTotalPrice(bl) < 0) {
				bl.MsgError(Trl.T("The first article of a transaction cannot have a negative amount"));
				return false;
			}
			return true;
		}
		public virtual IResult<bool> CompleteManualAuthorizationData(BLogic bl, CreditCardAuthorization authorization, PaymentInputContext inputContext = null) {
			// The card number is cleared and the result is always success, so no manual
			// authorization data is collected by default.
			authorization.CardNumber = "";
			return new SuccessResult<bool>(true);
		}
		public virtual bool CheckConstraintOnExpenseNoteCreation(BLogic bl, out string errorMsg) {
			// By default expense notes are refused and the caller gets this message to show.
			errorMsg = QUAVORIX.Translation.Trl.T("Function not allowed for the region/country");
			return false;
		}
		public virtual SlipPrinterPrinterData.PrintType InvoiceSlipDataType { get { return SlipPrinterPrinterData.PrintType.Invoice; } }
		public virtual void OverwriteDatesInCloseTransaction(BLogic bl, Transaction transaction) {
			// Closing stamps the transaction with the current transaction timestamp and
			// bookkeeping date, replacing earlier values.
			transaction.SetTransDate(bl.GetTransactionTimestamp());
			transaction.BookkeepingDate = bl.BookkeepingDate;
		}
		public virtual bool SaveTransactionBeforePrint { get { return false; } }
		public virtual bool AssignTransactionReceiptNum(BLogic bl, Transaction transaction, bool assignedReceiptNumber) {
			// Always draws the next number from the till's receipt counter; the
			// assignedReceiptNumber argument is not read.
			transaction.ReceiptNum = bl.DB.GetCounterNextNum(bl.DB.Till.ReceiptCounterID, LocalCounters.CounterType.Receipt);
			return true;
		}
		public virtual bool IsPrintoutTemplateDefined(BLogic bl, bool printBill, bool printFiscalBill, bool printReceipt, bool printInvoice) {
			// A configured journal template alone makes this true whatever flags are passed; each
			// other template counts only when its flag is set.
			if (printBill && bl.DB.Till.BillTemplateID != 0 || (printFiscalBill && bl.DB.Till.FiscalBillTemplateID != 0) || (printReceipt && bl.DB.Till.ReceiptTemplateID != 0) || (printInvoice && bl.DB.Till.InvoiceTemplateID != 0) || (bl.DB.Till.JournalTemplateID != 0)) return true;
			else return false;
		}
		public virtual bool IsXsltTemplateDefined(string xslTemplate) {
			// Null, empty and whitespace-only templates all count as undefined.
			return !string.IsNullOrEmpty(xslTemplate) && xslTemplate.Trim() != "";
		}
		public virtual bool SavePrintImageOnNotPhysicalDocument { get { return false; } }
		public virtual bool SaveTransactionOnPrintTransaction { get { return false; } }
		public virtual bool RequestTransNumToReprint(BLogic bl, string message, out int transNum, out int splitNum, out DateTime transDate, out string shopCode, ref int tillID, ref bool transactionSelected, int printTemplateID = 0) {
			if (bl.SearchMultiShopForResumeAndDelete(true)) {
				// When multi-shop search applies, the shop is chosen interactively and
				// transactionSelected is left unchanged.
				return bl.RequestTransNumMultishop(message, true, out transNum, out splitNum, out transDate, out shopCode, ref tillID);
			} else {
				return bl.RequestTransNum(message, false, false, true, true, out transNum, out splitNum, out transDate, ref tillID, false, true, false, out transactionSelected, out shopCode, null, printTemplateID);
			}
		}
		public virtual bool CheckFiscalRequirements(BLogic bl, Transaction transaction) {
			return true;
		}
		public virtual bool SendTransactionToFiscalUnit(BLogic bl, Transaction transaction, FiscalUnitTransactionData.TransactionTypes transactionType) {
			return true;
		}
		public virtual ITransactionFilter BuildTransactionFilter(BLogic bl) {
			return new TransactionFilterBase(bl);
		}
		public virtual string GetXsltInvoiceTemplate(BLogic bl, int templateID) {
			return bl.DB.GetTemplateByIDOrFile(templateID, "InvoiceTemplate.xslt");
		}
		public virtual bool ReprintInvoiceTransaction(BLogic bl, Transaction transaction, int templateID, int? signingOperatorID) {
			// Reprinting uses the stored print image instead of rendering again, so a transaction
			// saved without one throws.
			if (String.IsNullOrEmpty(transaction.PrintImage)) throw new BLogic.BusinessLogicException(Trl.T("Transaction {0} has not the invoice saved", transaction.TransNum));
			bl.PrintReceiptInvoice(transaction.PrintImage, SlipPrinterPrinterData.PrintType.Invoice);
			return true;
		}
		public virtual bool AllowPrintInvoiceOnDeletedTransaction(BLogic bl, BLogic.ReprintTransDocType docType, int deleteCashierID, bool interactive) {
			return true;
		}
		public virtual bool AllowPrintInvoice(BLogic bl, BLogic.ReprintTransDocType docType, int invoiceNum, bool interactive) {
			return true;
		}
		public virtual bool IsMandatoryFiscalInfoCheck(TransCustomer customer, bool invFiscDataMandatory) {
			return false;
		}
		public virtual bool AssignReceiptNumber(BLogic bl, Transaction transaction, int receiptCounterID, bool interactive) {
			// In interactive mode a refusal returns false before the counter is touched, so no
			// number is used up.
			if (interactive && !bl.MsgQuestion(Trl.T("A receipt number is not present in the selected transaction.\nDo you want to assign a receipt number?"))) return false;
			transaction.ReceiptNum = bl.DB.GetCounterNextNum(receiptCounterID, LocalCounters.CounterType.Receipt);
			// The receipt date is the current system time, not the transaction date.
			transaction.ReceiptDate = bl.SystemTime;
			return true;
		}
		public virtual bool AssignInvoiceNumber(BLogic bl, Transaction transaction, bool interactive) {
			if (interactive && !bl.MsgQuestion(Trl.T("An invoice number is not present in the selected transaction.\nDo you want to assign an invoice number?"))) return false;
			// Uses the till's invoice counter; a refusal in interactive mode returns false without
			// drawing a number.
			transaction.InvoiceNum = bl.DB.GetCounterNextNum(bl.DB.Till.InvoiceCounterID, LocalCounters.CounterType.Invoice);
			transaction.InvoiceDate = bl.SystemTime;
			return true;
		}
		public virtual bool IsAllowedEmitInvoice(BLogic bl, int invoiceNum, DateTime bookkeepingDate, bool interactive) {
			return true;
		}
		public virtual void AddTransactionsAvailableNamesWithSignatureTransNum(StringCollection availableNames, int transNum, DateTime transDate, DateTime startFilesDate, int maxSearchDays, string transactionsBaseDir) { }
		public virtual void CalculateSignature(BLogic bl, Transaction transaction, bool assignedInvoiceNumber, int? signingOperatorID, BLogic.ReprintTransDocType docType, out SignatureOperationType newOpType, out int newPrintNum) {
			newOpType = SignatureOperationType.None;
			newPrintNum = 0;
			// Both out values are set first only because out parameters must be assigned; the
			// reprint signature call supplies the final values.
			bl.DSM.CalculateRePrintSignature(transaction, docType, signingOperatorID, out newOpType, out newPrintNum);
		}
		public virtual void IncrementPrintCounters(BLogic bl, Transaction transaction, PrintoutTemplateHelper templateHelper, DbPrintoutTemplate templateData, BLogic.ReprintTransDocType docType) {
			// Missing template data counts as a template that increments, so the print is counted
			// once for the document type found for this transaction.
			if (templateData == null || templateData.IncrementPrintcount) transaction.AccountPrintOperation(bl, templateHelper.PrintDocTypeHelper.GetPrintDocType(docType, transaction), 1);
		}
		public virtual bool IsAllowedPrePrintSignatures(BLogic bl, Transaction transaction) {
			return true;
		}
		public virtual void AssignDocumentNumberOnPreprint(BLogic bl, Transaction transaction, string xslTemplate, bool checkBillPrint, ref bool assignedInvoiceNumber, ref bool assignedReceiptNumber) {
			// Bill printing assigns a document number only when the transaction has neither a
			// receipt nor an invoice number.
			if (checkBillPrint) {
				if (transaction.ReceiptNum == 0 && transaction.InvoiceNum == 0) {
					// The template text is searched without regard to case, and receipt-num wins
					// when both markers appear; a template with neither marker assigns nothing.
					if (xslTemplate.IndexOf("receipt-num", StringComparison.InvariantCultureIgnoreCase) >= 0) {
						transaction.ReceiptNum = bl.DB.GetCounterNextNum(bl.DB.Till.ReceiptCounterID, LocalCounters.CounterType.Receipt);
						assignedReceiptNumber = true;
					} else if (xslTemplate.IndexOf("invoice-num", StringComparison.InvariantCultureIgnoreCase) >= 0) {
						transaction.InvoiceNum = bl.DB.GetCounterNextNum(bl.DB.Till.InvoiceCounterID, LocalCounters.CounterType.Invoice);
						assignedInvoiceNumber = true;
					}
				}
			} else {
				// Otherwise full document numbers are set only for a transaction without a
				// transaction number whose template contains trans-num.
				if (transaction.TransNum == 0 && xslTemplate.IndexOf("trans-num", StringComparison.InvariantCultureIgnoreCase) >= 0)
					transaction.SetDocumentNumbers(bl, bl.DB.Counters);
			}
		}
		public virtual void ScanTransactions(ref List<LocalDB.TransactionListElement> targetList, BLogic bl, DateTime fromBookkeepingDate, DateTime toBookkeepingDate, bool training, int[] operatorIDs, bool hideDivideInto, int[] tableIDs, int[] transNums, bool getStornoTransactions) { }
		public virtual bool ScanTransactionsBothTransNumAndSignatureTransNum(ref List<LocalDB.TransactionListElement> targetList, DateTime fromBookkeepingDate, DateTime toBookkeepingDate, int[] operatorIDs, bool hideDivideInto, int[] tableIDs, int[] transNums, bool getStornoTransactions) { return false; }
		public virtual string JobTemplate(BLogic bl) {
			return bl.DB.GetTemplateByIDOrFile(bl.DB.Till.JobTemplateID, "JobTemplate.xslt");
		}
		public virtual string ActivityNoteOnDeleteTransaction(BLogic bl, TransactionResumeData.DeleteTypes deleteType) {
			return deleteType.ToString();
		}
		public virtual string CommentOnDeleteTransaction(BLogic bl, TransactionResumeData.DeleteTypes deleteType, Transaction originalTransaction) {
			return null;
		}
		public virtual void CountersReset(BLogic bl, int tillBillRcptRestartNum) {
			bl.DB.Counters.Reset(tillBillRcptRestartNum, false);
		}
		public virtual bool AssignCounterDTO(LocalCountersDataDTO localCountersDataDTO, out LocalCountersDataDTO newLocalCountersDataDTO) {
			// Returns true only when the incoming DTO has a last receipt number above 0, and then
			// carries that number into the new copy.
			newLocalCountersDataDTO = new LocalCountersDataDTO(localCountersDataDTO);
			var countersModified = false;
			if (localCountersDataDTO.LastReceiptNum > 0) {
				newLocalCountersDataDTO.LastReceiptNum = localCountersDataDTO.LastReceiptNum;
				countersModified = true;
			}
			return countersModified;
		}
		public virtual bool FirstInvoiceTransactionNumber(BLogic.ReprintTransDocType docType, int invoiceNum, bool assignedInvoiceNumber) {
			return false;
		}
		public virtual void ResetCountersOnFirstTillStart(BLogic bl, int lastTransNum, DbShift.ClosingType primaryShiftType) { }
		public virtual bool SkipPrintReceiptInvoice(BLogic.ReprintTransDocType docType, bool interactive) {
			return false;
		}
		public virtual void RecreateCountersFromLocalTransactions(BLogic bl) { }
		public virtual void CreateCreditNoteSignature(BLogic bl, Transaction deletingTransaction, Transaction originalTransaction) { }
		public virtual bool IsMenuAllowed(BLogic bl, DbMenu menu) {
			return true;
		}
		public virtual int CheckZMenuLicense(IFrontEndDbAccess server, string dbAlias) {
			LicenseManager.ZMenuLicenseData zMenuLicenseData;
			// The license detail is discarded; only the returned status is passed back as an int.
			return (int)server.CheckZMenuLicense(dbAlias, false, out zMenuLicenseData);
		}
		public virtual bool IsAllowedRegistrationOnEventBeforePrintOnPrinter(out bool allowPrinterOverride, out bool allowJobDataOverride, out bool allowAbortPrint) {
			// All three overrides are permitted by default.
			allowPrinterOverride = allowJobDataOverride = allowAbortPrint = true;
			return true;
		}
		public virtual void DisplayArticleLines(BLogic bl, PosDisplay posDisplay, TransArticle article) {
			// The default uses the counted-article layout for every article, including weighed
			// ones.
			DisplayArticleLinesCountedArticle(bl, posDisplay, article);
		}

		protected void DisplayArticleLinesCountedArticle(BLogic bl, PosDisplay posDisplay, TransArticle article) {
			var totalText = "";
			// With no valid price the total column stays empty.
			if (article.GetIsPriceValid(bl)) {
				if (article.WeightInput != TransArticle.WeightInputMode.Manual) {
					// Manual weight input shows the total as a plain number, other inputs with the
					// currency format.
					totalText = article.GetTotalPrice(bl).ToString(Trl.CurrencyFormatString, Trl.LocalFormat);
				} else {
					totalText = article.GetTotalPrice(bl).ToString("N", Trl.LocalFormat);
				}
			}
			string quantityDescription;
			if (!article.GetIsCountedArticle(bl)) { // non conteggiati
				if (article.GetIsPriceValid(bl)) {
					// The inner format keeps the unit's decimal places; for example three decimals
					// builds {0:0.000}, so a quantity of 1.5 with unit price 4 gives 1.500 before
					// the unit, then *4.00.
					quantityDescription = Trl.TC("{0} {2}*{1:N}", Trl.TC(String.Format("{{0:0.{0}}}", new String('0', article.GetMeasureUnit(bl).NumberOfDecimals)), article.GetNotCountedQty(bl)), article.GetUnitPrice(bl), Trl.T(article.GetMeasureUnit(bl).ShortDescription));
				} else {
					quantityDescription = Trl.TC("{0} {1}", Trl.TC(String.Format("{{0:0.{0}}}", new String('0', article.GetMeasureUnit(bl).NumberOfDecimals)), article.GetNotCountedQty(bl)), Trl.T(article.GetMeasureUnit(bl).ShortDescription));
				}
			} else {
				quantityDescription = article.GetQuantityDescription(bl);
			}
			string displayLine = PosDisplay.AlignLeftRight(quantityDescription, totalText);
			// DisplayPromotionResults
			if (article.PromotionValues != null && article.PromotionValues.Count == 1 && article.PromotionValues[0].UseSimpleActions) {
				totalText = article.GetTotalDiscountedPrice(bl).ToString(Trl.CurrencyFormatString, Trl.LocalFormat);
				displayLine = PosDisplay.AlignLeftRight(Trl.T("Qty: ") + article.GetQuantityDescriptionNoUnitPrice(bl), totalText);
			}
			// Drink dispenser articles are not shown on the display.
			if (article.Entered != TransItem.EnterMode.DrinkDispenser)
				posDisplay.Display(article.ShortDescription, displayLine);
		}
		protected void DisplayArticleLinesNotCountedArticle(BLogic bl, PosDisplay posDisplay, TransArticle article, string netString) {
			string strTotal = "";
			string strUnit = "";
			if (article.GetIsPriceValid(bl)) {
				// Both strings stay empty without a valid price, so only the description and
				// quantity appear.
				strTotal = string.Format(Trl.LocalFormat, "{0:C}", article.GetTotalPrice(bl));
				strUnit = string.Format(Trl.LocalFormat, "{0:C}/{1}", article.GetUnitPrice(bl), Trl.T(article.GetMeasureUnit(bl).ShortDescription));
			}
			string l1 = PosDisplay.AlignLeftRight(article.ShortDescription, strTotal);
			// The pattern puts the quantity first, then the unit, then netString, then X; with
			// unit kg and netString " NET" the left side reads 1.500kg NETX.
			string l2 = PosDisplay.AlignLeftRight(String.Format("{0}{2}{1}X", Trl.TC(String.Format("{{0:0.{0}}}", new String('0', article.GetMeasureUnit(bl).NumberOfDecimals)), article.GetNotCountedQty(bl)), netString, Trl.T(article.GetMeasureUnit(bl).ShortDescription)), strUnit);
			posDisplay.Display(l1, l2);
		}

		public virtual bool UsePrepayCountrySpecialRules { get { return false; } }
		public virtual bool IsTransactionResumeDataAllowed(TransactionResumeData.DeleteTypes deleteType) {
			return true;
		}

		public virtual void SetBillRcptRestartNumMode(DbTill till) { }
		public virtual bool IsVATExemptionAllowed() {
			return true;
		}
		public virtual bool IsTransactionAlreadyPaidAndCantAddNewPayment(Transaction transaction) {
			return false;
		}
		public virtual bool IsMoveAmountAllowed { get { return true; } }
		public virtual bool IsVoucherPayForNonFoodAllowed { get { return true; } }
	}
}
