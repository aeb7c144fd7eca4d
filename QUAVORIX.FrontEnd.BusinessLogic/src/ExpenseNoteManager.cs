/*
 * Creates expense notes against a transaction that has already been stored, and prints them.
 * CreateExpenseNote checks the configuration and asks for the transaction number through
 * GetTransaction. It works on a copy of that transaction, asks for the guest count and for an
 * amount capped at Total minus TotalExpenses, and then prints either one note or one note per
 * guest. For each note, the copy's automatic articles are replaced by a single article priced at
 * the note amount. The print operation and signature are recorded on the original, PreparePrintJob
 * turns the copy into patched XML, and the note is journaled and printed. Only after all printing
 * finishes is the original's TotalExpenses raised and the original saved; any exception is shown
 * as a warning and gives false.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic.Transactions;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.SharedData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using static QUAVORIX.FrontEnd.Devices.SharedInterfaces.SlipPrinterPrinterData;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
	public class ExpenseNoteManager
	{
		/// <summary>
		/// Shared business-logic context that supplies database, dialogs, plugins, journal,
		/// printing and the signature manager.
		/// </summary>
		BLogic BL;
		public ExpenseNoteManager(BLogic BL)
		{
			this.BL = BL;
		}
		/// <summary>
		/// Returns true only after printing and saving succeed; printType 1 prints one note for the
		/// whole amount, and any other value prints one note per guest.
		/// </summary>
		public bool CreateExpenseNote(int templateType, int printType)
		{
			bool result = false;
			try
			{
				//ALGO: Start Add Article -> Input Amount
				string description = "";
				// The constraint check provides its own message, which is shown to the operator
				// through the catch block below.
				if (!this.BL.MC.CheckConstraintOnExpenseNoteCreation(this.BL, out description))
				{
					throw new Exception(description);
				}
				// An ID of zero or below means no expense-note article is configured.
				if (this.BL.DB.SystemParameters.ExpenseNoteArticleID <= 0)
				{
					throw new Exception(Trl.T("Article to be used for Expensenote has not been configured"));
				}
				DbArticle dbArticle = this.BL.DB.GetArticleByID(this.BL.DB.SystemParameters.ExpenseNoteArticleID);
				if (dbArticle == null)
				{
					throw new Exception(Trl.T("Article to be used for Expensenote does not exist"));
				}

				Transaction t = this.GetTransaction();
				if (t == null)
				{
					// GetTransaction has already shown a warning or the operator cancelled, so the
					// method returns false without a second message.
					return false;
				}

				Transaction transaction;
				// The copy takes the article replacement, VAT rescaling and date change, so the
				// stored transaction is not altered by them; the original t only receives print
				// operations, signatures and TotalExpenses.
				transaction = (Transaction)t.GetACopy(this.BL, false, false, false);
				if (transaction.Total <= 0)
				{
					throw new Exception(Trl.T("Expenses note cannot be printed without a positive total"));
				}
				int num = transaction.GuestsNum;
				int guests = this.AskGuestNumber(num);
				// Example: Total 100 with TotalExpenses 60 leaves 40 available for new notes.
				decimal expenseNoteMaximumAmount = transaction.Total - transaction.TotalExpenses;
				if (expenseNoteMaximumAmount <= decimal.Zero)
				{
					throw new Exception(Trl.T("No more amount available for expense notes"));
				}
				string amountPrompt = Trl.T("Amount needed, maximum of {0:C}", new object[]
				{
					expenseNoteMaximumAmount
				});
				decimal amount;
				if (!this.BL.AmountInput(amountPrompt, out amount, expenseNoteMaximumAmount))
				{
					return false;
				}
				// The keypad is given the maximum, but the amount is checked again here; zero is
				// rejected as well.
				if (amount == 0 || amount > expenseNoteMaximumAmount)
				{
					throw new Exception(Trl.T("Incorrect input amount"));
				}
				// Using the whole remainder asks for confirmation, because afterwards the
				// available amount is zero and the check above blocks any further note on this
				// transaction.
				if (amount == expenseNoteMaximumAmount && !this.BL.MsgQuestion(Trl.T("The entire amount has been used into expense note(s)\r\nThis transaction would no more be suitable to create other expense note(s)\r\n\r\nContinue creating the expense note(s)?"), int.MaxValue))
				{
					return false;
				}
				//ALGO: End Add Article -> Input Amount
				this.BL.PM.BeforePrintExpenseNote(t, transaction, amount, printType, templateType, guests);
				if (printType == 1)
				{
					this.PrintSingleExpenseNotes(t, transaction, dbArticle, amount, guests, templateType);
				}
				else
				{
					this.PrintMultipleExpenseNotes(t, transaction, dbArticle, amount, guests, templateType);
				}
				// Reached only if printing threw nothing, so a failed print leaves TotalExpenses
				// and the stored transaction unchanged.
				t.TotalExpenses += amount;
				this.BL.DB.SaveTransaction(t, true, this.BL.Training);
				result = true;
			}
			catch (Exception ex2)
			{
				this.BL.MsgWarning(ex2.Message, int.MaxValue);
			}
			return result;
		}
		/// <summary>
		/// A non-negative origGuests is both the default and the upper limit, so an entry of 5
		/// against 4 guests throws. Otherwise the till default (or 1) is used. The keypad is shown
		/// only when the till's AskGuestNumber is nonzero, so without it the default is accepted as
		/// is; zero is always rejected.
		/// </summary>
		private int AskGuestNumber(int origGuests)
		{
			int num = this.BL.DB.Till.DefaultGuestNum > 0 ? this.BL.DB.Till.DefaultGuestNum : 1;
			string text = Trl.T("Enter number\nof guests");
			if (origGuests > -1)
			{
				num = origGuests;
				text = Trl.T("Set number of guests (maximum {0})", new object[]
				{
					origGuests
				});
			}
			if (this.BL.DB.Till.AskGuestNumber != 0)
			{
				KeypadParameters para = new KeypadParameters(text, 2)
				{
					DefaultValue = num.ToString()
				};
				KeypadResult keypadResult;
				// A cancelled keypad keeps the default value.
				if (this.BL.NumericKeypad(para, out keypadResult))
				{
					num = keypadResult.IntValue;
				}
			}
			if (origGuests > -1)
			{
				if (num == 0 || num > origGuests)
				{
					throw new Exception(Trl.T("Incorrect input guests"));
				}
			}
			else if (num == 0)
			{
				throw new Exception(Trl.T("Incorrect input guests"));
			}
			return num;
		}
		/// <summary>
		/// Returns null when the operator cancels or when lookup or retrieval fails; failures are
		/// shown as a warning here, so callers only need to stop.
		/// </summary>
		private Transaction GetTransaction()
		{
			Transaction result;
			try
			{
				int num;
				DateTime workDate;
				if (!this.BL.RequestTransNum(out num, false, out workDate))
				{
					result = null;
					return result;
				}
				// When the entered work date equals the bookkeeping date, DateTime.MinValue is
				// passed instead of the work date.
				string availableTransactionId = this.BL.DB.FindTransaction(num, this.BL.Training, 30, 0, this.BL.BookkeepingDate, true, (workDate == this.BL.BookkeepingDate) ? DateTime.MinValue : workDate);
				if (availableTransactionId == null)
				{
					throw new Exception(Trl.T("Transaction {0} not found", new object[]
					{
						num
					}));
				}
				result = this.BL.DBM.Suspensions.RetrieveTransaction(availableTransactionId, false);
				if (result == null)
				{
					throw new Exception(Trl.T("Unable to retrieve transaction, please retry"));
				}
			}
			catch (Exception ex)
			{
				result = null;
				this.BL.MsgWarning(ex.Message, int.MaxValue);
			}
			return result;
		}
		private void PrintSingleExpenseNotes(Transaction originalTransaction, Transaction transaction, DbArticle article, decimal amount, int guests, int templateType)
		{
			// Ratio of the note to the transaction total, e.g. 25 of 100 gives 0.25.
			decimal uStAmount = amount / transaction.Total;
			// Removing the automatic articles and adding one article priced at the full amount
			// makes the serialized copy show a single line for the note.
			transaction.RemoveTransItemType(this.BL, TransItem.ItemTypes.TransArticle, TransItem.EnterMode.Automatic);
			DbPrice[] bprices = (from p in new List<DbPrice>
			{
				new DbPrice(article.ID, amount, "", 0, 0, 0.0m, false, null, false, 0.0m)
			}
			select p).ToArray<DbPrice>();
			transaction.AddArticle(this.BL, article, bprices, null, TransItem.EnterMode.Automatic);
			originalTransaction.AccountPrintOperation(this.BL, this.BL.TemplateHelper.PrintDocTypeHelper.GetPrintDocType(PrintDocType.ExpenseNote, originalTransaction), 1);
			if (this.BL.DSM != null)
			{
				// The signature is computed before the print job is built, because PreparePrintJob
				// reads the latest ExpNoteSignatures entry into the XML.
				this.BL.DSM.CalculateExpenseNoteSignature(originalTransaction, amount);
			}
			string printJob = this.PreparePrintJob(transaction, amount, guests, uStAmount, originalTransaction);
			Trace.Trc("\n\n******************************************************************\n");
			Trace.Trc(printJob);
			Trace.Trc("\n\n******************************************************************\n");
			// A null job means the serialized XML had no root element; in that case nothing is
			// journaled, printed or saved, but the caller still adds the amount to TotalExpenses.
			if (printJob != null)
			{
				this.BL.JM.JournalTime(this.BL, Trl.TS("Expense note printed"));
				this.BL.JM.JournalTime(this.BL, "----------->");
				string processed = this.BL.TemplateHelper.ProcessPrint("", printJob, false, true, false);
				this.BL.JM.Journal(this.BL, (string)this.BL.CoordinEvent(BLogic.BLogicEvents.PrintJournal, processed, null));
				this.BL.JM.JournalTime(this.BL, "<-----------");
				bool flag;
				bool cancel;
				// A plugin can cancel the physical print, but the journal entry above is already
				// written either way.
				this.BL.PM.BeforePrintPhysically(transaction, BLogic.PrintTypeEnum.PrintExpenseNote, out flag, out cancel);
				if (!cancel)
				{
					// Template type 4 goes to the receipt/invoice printer and 1 to the bill
					// printer; any other value prints nothing physically.
					if (templateType == 4)
					{
						this.BL.PrintReceiptInvoice(processed, PrintType.RECEIPT);
					}
					else if (templateType == 1)
					{
						this.BL.PrintBill01(processed);
					}
				}
				if (this.BL.DSM != null)
				{
					if (originalTransaction.ExpNoteSignatures != null)
					{
						// The processed print image is attached to the last signature entry, the
						// same entry that PreparePrintJob placed into this note.
						originalTransaction.ExpNoteSignatures[originalTransaction.ExpNoteSignatures.Count - 1].PrintImage = processed;
					}
					// The original is saved under the copy's training flag.
					this.BL.DB.SaveTransaction(originalTransaction, true, transaction.Training);
				}
			}
		}
		private void PrintMultipleExpenseNotes(Transaction originalTransaction, Transaction transaction, DbArticle article, decimal amount, int guests, int templateType)
		{
			// Splits the amount evenly per guest and rounds each share; the last guest receives
			// whatever remains, so the shares add up to the amount. Example: 100 over 3 guests,
			// rounded to cents, gives 33.33, 33.33 and 33.34.
			decimal guestAmount = Util.Round(amount / guests, this.BL.DB.SystemParameters.RoundFactor);
			decimal transactionTotal = transaction.Total;
			// Computed once from the first rounded share and reused for every note.
			decimal uStAmount = guestAmount / transactionTotal;
			decimal remainingAmount = amount;
			// Each pass replaces the article, records a print operation and signature on the
			// original, and prints one note with a guest count of 1.
			for (int i = 0; i < guests; i++)
			{
				if (i == guests - 1)
				{
					guestAmount = remainingAmount;
				}
				transaction.RemoveTransItemType(this.BL, TransItem.ItemTypes.TransArticle, TransItem.EnterMode.Automatic);
				DbPrice[] bprices = (from p in new List<DbPrice>
				{
					new DbPrice(article.ID, guestAmount, "", 0, 0, 0.0m, false, null, false, 0.0m)
				}
				select p).ToArray<DbPrice>();
				transaction.AddArticle(this.BL, article, bprices, null, TransItem.EnterMode.Automatic);
				originalTransaction.AccountPrintOperation(this.BL, this.BL.TemplateHelper.PrintDocTypeHelper.GetPrintDocType(PrintDocType.ExpenseNote, originalTransaction), 1);
				if (this.BL.DSM != null)
				{
					this.BL.DSM.CalculateExpenseNoteSignature(originalTransaction, guestAmount);
				}
				string printJob = this.PreparePrintJob(transaction, guestAmount, 1, uStAmount, originalTransaction);
				Trace.Trc("\n\n******************************************************************\n");
				Trace.Trc(printJob);
				Trace.Trc("\n\n******************************************************************\n");
				if (!string.IsNullOrEmpty(printJob))
				{
					this.BL.JM.JournalTime(this.BL, Trl.TS("Expense note printed"));
					this.BL.JM.JournalTime(this.BL, "----------->");
					string processed = this.BL.TemplateHelper.ProcessPrint("", printJob, false, true, false);
					this.BL.JM.Journal(this.BL, (string)this.BL.CoordinEvent(BLogic.BLogicEvents.PrintJournal, processed, null));
					this.BL.JM.JournalTime(this.BL, "<-----------");
					bool printed;
					bool cancel;
					this.BL.PM.BeforePrintPhysically(transaction, BLogic.PrintTypeEnum.PrintExpenseNote, out printed, out cancel);
					if (!cancel)
					{
						if (templateType == 4)
						{
							this.BL.PrintReceiptInvoice(processed, PrintType.RECEIPT);
						}
						else if (templateType == 1)
						{
							this.BL.PrintBill01(processed);
						}
					}
					if (this.BL.DSM != null)
					{
						if (originalTransaction.ExpNoteSignatures != null)
						{
							originalTransaction.ExpNoteSignatures[originalTransaction.ExpNoteSignatures.Count - 1].PrintImage = processed;
						}
						this.BL.DB.SaveTransaction(originalTransaction, true, transaction.Training);
					}
				}
				// Subtracted even when the print job was empty, so the last share stays equal to
				// amount minus the earlier shares.
				remainingAmount -= guestAmount;
			}
		}
		/// <summary>
		/// Only creates the element; the caller decides where to append it.
		/// </summary>
		private System.Xml.XmlElement AddXmlValue(System.Xml.XmlDocument doc, string elementName, object value)
		{
			System.Xml.XmlElement xmlElement = doc.CreateElement(elementName);
			xmlElement.InnerText = ((value != null) ? value.ToString() : null);
			return xmlElement;
		}
		/// <summary>
		/// Changes the copy before serializing it: VAT details are scaled to the note amount, the
		/// guest count is set, and the date is set to now. The XML total is then replaced with the
		/// note amount, and the original total and the latest expense-note signature data are
		/// added, so a template can show both amounts.
		/// </summary>
		private string PreparePrintJob(Transaction transaction, decimal amount, int guests, decimal vatFactor, Transaction originalTransaction)
		{
			RecalculateVATDetails(transaction, amount);
			transaction.SetGuestsNum(this.BL, guests);
			transaction.SetTransDate(DateTime.Now); // Ticket Print time = current time, not Transaction recovery time
			string s = this.BL.SerializeToPrinter(transaction);
			System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
			xmlDocument.LoadXml(s);
			if (xmlDocument.DocumentElement == null)
			{
				return null;
			}
			// If the total node is absent, InsertAfter with a null reference node places the added
			// nodes at the start of the transaction element.
			System.Xml.XmlNode xmlNode = xmlDocument.DocumentElement.SelectSingleNode("/transaction/total");
			if (xmlNode != null)
			{
				// Invariant culture keeps the decimal point independent of the till's locale.
				xmlNode.InnerText = amount.ToString(CultureInfo.InvariantCulture);
			}

			System.Xml.XmlNode transactionNode = xmlDocument.DocumentElement.SelectSingleNode("/transaction");
			if (transactionNode != null)
			{
				System.Xml.XmlNode newChild = xmlDocument.CreateNode(System.Xml.XmlNodeType.Element, "original-total", "");
				newChild.InnerText = (originalTransaction != null ? originalTransaction.Total : transaction.Total).ToString(CultureInfo.InvariantCulture);
				transactionNode.InsertAfter(newChild, xmlNode);
				// The expnote block is added only when the original already carries at least one
				// signature entry.
				if (originalTransaction != null && originalTransaction.ExpNoteSignatures != null && originalTransaction.ExpNoteSignatures.Count > 0)
				{
					ExpNoteData expNoteData = originalTransaction.ExpNoteSignatures[originalTransaction.ExpNoteSignatures.Count - 1];
					System.Xml.XmlNode expNoteNode = xmlDocument.CreateElement("expnote");
					expNoteNode.AppendChild(this.AddXmlValue(xmlDocument, "expnote-num", expNoteData.ExpNoteNumber));
					expNoteNode.AppendChild(this.AddXmlValue(xmlDocument, "expnote-date", expNoteData.ExpNoteDate.ToString("G", Trl.LocalFormat)));
					expNoteNode.AppendChild(this.AddXmlValue(xmlDocument, "expnote-amount", expNoteData.TotalAmount));
					expNoteNode.AppendChild(this.AddXmlValue(xmlDocument, "expnote-signature", expNoteData.Signature));
					expNoteNode.AppendChild(this.AddXmlValue(xmlDocument, "expnote-signature-digits", this.BL.DSM.GetSignatureExtract(expNoteData.Signature)));
					// The NF525 code is added only when a certification number is set and the
					// transaction is not training; the certified form reads B, then the number,
					// then the signature digits in parentheses.
					if (!string.IsNullOrEmpty(RSADigitalSignatureFr.FrenchCertificationNumber) && !transaction.Training)
					{
						if (RSADigitalSignatureFr.CertificatedVersion)
						{
							expNoteNode.AppendChild(this.AddXmlValue(xmlDocument, "expnote-nf525-code", string.Format("B{1} ({0})", this.BL.DSM.GetSignatureExtract(expNoteData.Signature), RSADigitalSignatureFr.FrenchCertificationNumber)));
						}
						else
						{
							expNoteNode.AppendChild(this.AddXmlValue(xmlDocument, "expnote-nf525-code", string.Format("({0})", this.BL.DSM.GetSignatureExtract(expNoteData.Signature))));
						}
					}
					// Because it is also inserted right after the total, the final order is total,
					// expnote, then original-total.
					transactionNode.InsertAfter(expNoteNode, xmlNode);
				}
			}
			string result;
			using (StringWriter stringWriter = new StringWriter())
			{
				xmlDocument.Save(stringWriter);
				result = stringWriter.ToString();
			}
			return result;
		}
		/// <summary>
		/// Scales the VAT details so they sum to the note's gross amount. Example: Vat rows of 60
		/// and 40 with a note of 25 give a factor of 0.25, so the first row becomes 15 and the last
		/// takes the remainder, 10. The same factor and remainder pass is applied to every VAT
		/// type, so each type's rows end up summing to grossAmount.
		/// </summary>
		private void RecalculateVATDetails(Transaction t, decimal grossAmount)
		{
			if (t == null || t.VatDetails == null)
			{
				return;
			}
			var gTotalGrossAmount = t.VatDetails.Where(vd => vd.VatType == VatDetail.VatTypes.Vat).Select(vd => vd.GrossAmount).Sum();
			// A zero sum would divide by zero, and an equal sum needs no scaling.
			if (gTotalGrossAmount == 0 || grossAmount == gTotalGrossAmount)
			{
				return;
			}

			var factor = grossAmount / gTotalGrossAmount;
			foreach (VatDetail.VatTypes vt in Enum.GetValues(typeof(VatDetail.VatTypes)))
			{
				var vts = t.VatDetails.Where(vd => vd.VatType == vt).ToArray();
				decimal remainder = grossAmount;
				for (var i = 0; i < vts.Length; i++)
				{
					var v = vts.GetValue(i) as VatDetail;
					// The last row takes the remainder instead of a scaled value, so scaling
					// rounding cannot make the rows miss grossAmount.
					if (i == vts.Length - 1)
						v.GrossAmount = remainder;
					else
						v.GrossAmount = v.GrossAmount * factor;

					remainder -= v.GrossAmount;
				}
			}
		}
		/// <summary>
		/// Multiplies the node's invariant-culture decimal by the factor, rounds it with
		/// RoundFactor, writes it back and returns it; a missing node returns zero and changes
		/// nothing.
		/// </summary>
		private decimal ReplaceVatsWithFactor(System.Xml.XmlNode nodeVat, string attibuteName, decimal factor)
		{
			System.Xml.XmlNode xmlNode = nodeVat.SelectSingleNode(attibuteName);
			if (xmlNode == null)
			{
				return System.Decimal.Zero;
			}
			decimal num = Util.Round(decimal.Parse(xmlNode.InnerText, CultureInfo.InvariantCulture) * factor, this.BL.DB.SystemParameters.RoundFactor);
			xmlNode.InnerText = num.ToString(CultureInfo.InvariantCulture);
			return num;
		}
		/// <summary>
		/// Writes the value rounded with RoundFactor in invariant culture; a missing node is left
		/// alone.
		/// </summary>
		private void ReplaceVatsWithValue(System.Xml.XmlNode nodeVat, string attibuteName, decimal value)
		{
			System.Xml.XmlNode xmlNode = nodeVat.SelectSingleNode(attibuteName);
			if (xmlNode == null)
			{
				return;
			}
			decimal roundedValue = Util.Round(value, this.BL.DB.SystemParameters.RoundFactor);
			xmlNode.InnerText = roundedValue.ToString(CultureInfo.InvariantCulture);
		}
	}
}
