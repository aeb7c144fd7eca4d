/*
 * Builds chained signatures for sales, totals, pre-prints, reprints, invoices, expense notes and
 * log entries. Each builder collects string tokens, joins them with ConcatTokens, and signs the
 * result with the RSADigitalSignatureFr instance. Each record chains to the previous one of its
 * kind through a yes/no flag and the last signature kept in BL.DB.Counters. The pre-print, reprint
 * and expense-note methods write their new signature back to that counter. The sale, total and
 * invoice methods only store it on the transaction. All builders except the log one skip
 * transactions with no lines, and every builder logs exceptions instead of rethrowing them.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.SharedData;
using QUAVORIX.Utilities;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
	internal class DigitalSignatureFr : BaseDigitalSignature
	{
		/// <summary>
		/// Invoice or CreditNote is picked by whether the transaction is a storno, and converted
		/// with ToCharString for the invoice token.
		/// </summary>
		public enum InvoicingOperationType
		{
			NotAvailable = 42,
			Invoice = 70,
			CreditNote = 65
		}

		/// <summary>
		/// Signer shared by every method; it produces both the signature and its extract.
		/// </summary>
		private readonly IDigitalSignature sign;

		public DigitalSignatureFr(BLogic bl)
		{
			BL = bl;
			sign = new RSADigitalSignatureFr();
		}

		public override void CalculateTransSignature(Transaction transaction)
		{
			// A transaction with no lines gets no signature, and none of its signature fields are
			// touched.
			if (transaction.GetLinesNumber(BL) == 0)
			{
				Trace.Trc("Digital signature skipped for transaction '{0}' because miss of sales lines", new object[1]
				{
					transaction.TransNum
				});
				return;
			}
			try
			{
				// The total, pre-print, reprint and expense-note builders read SignatureTransNum
				// without assigning it.
				transaction.SignatureTransNum = transaction.TransNum;
				// Only details of type Vat take part. ToList evaluates the VAT calculation once.
				IEnumerable<VatDetail> vatDetails = transaction.CalculateVatAmounts(BL).Where((VatDetail i) => i.VatType == VatDetail.VatTypes.Vat).ToList();
				IList<string> list = new List<string>();
				list.Add(FormatVatDetails(vatDetails));
				// The total becomes whole cents truncated toward zero: 12.349 gives 1234, and
				// -12.349 gives -1234.
				long num = (long)Math.Truncate(transaction.Total * 100m);
				list.Add(string.Format(CultureInfo.InvariantCulture, "{0}", num).Replace(".", ""));
				list.Add(string.Format(CultureInfo.InvariantCulture, "{0:yyyyMMddHHmmss}", transaction.GetTransDate(BL)));
				list.Add(string.Format("{0}{1}", BL.DB.Till.Code, transaction.SignatureTransNum));
				// "ANNULATION" appears only for a storno child; every other transaction, including
				// a storno parent, is "VENTE".
				list.Add((transaction.StornoDetails != null && transaction.StornoDetails.StornoType == StornoDetail.TransactionStornoType.StornoChild) ? "ANNULATION" : "VENTE");
				// The first record of a chain gets the Non flag followed by an empty
				// previous-signature token.
				list.Add(string.IsNullOrEmpty(BL.DB.Counters.LastSignature) ? OuiNon.Non.ToCharString() : OuiNon.Oui.ToCharString());
				list.Add(BL.DB.Counters.LastSignature);
				string text = ConcatTokens(list);
				transaction.TransSignedString = text;
				// Counters.LastSignature is read here but not advanced by this method.
				transaction.PreviousSignature = BL.DB.Counters.LastSignature;
				transaction.Signature = sign.GetDigitalSignature(text);
				Trace.TrcFull("'{0}'->'{1}'", new object[2]
				{
					text,
					transaction.Signature
				});
			}
			catch (Exception ex)
			{
				// On failure, fields assigned before the exception (such as SignatureTransNum or
				// TransSignedString) keep their new values.
				Trace.LogException(ex, "Hash generation fails");
			}
		}

		/// <summary>
		/// Same token layout as the sale signature, minus the ANNULATION/VENTE token, and chained
		/// on LastTotalSignature instead.
		/// </summary>
		public override void CalculateTotalSignature(Transaction transaction)
		{
			if (transaction.GetLinesNumber(BL) == 0)
			{
				Trace.Trc("Digital signature skipped for transaction '{0}' because miss of sales lines", new object[1]
				{
					transaction.TransNum
				});
				return;
			}
			try
			{
				IEnumerable<VatDetail> vatDetails = transaction.CalculateVatAmounts(BL).Where((VatDetail i) => i.VatType == VatDetail.VatTypes.Vat).ToList();
				IList<string> list = new List<string>();
				list.Add(FormatVatDetails(vatDetails));
				long num = (long)Math.Truncate(transaction.Total * 100m);
				list.Add(string.Format(CultureInfo.InvariantCulture, "{0}", num).Replace(".", ""));
				list.Add(string.Format(CultureInfo.InvariantCulture, "{0:yyyyMMddHHmmss}", transaction.GetTransDate(BL)));
				list.Add(string.Format("{0}{1}", BL.DB.Till.Code, transaction.SignatureTransNum));
				list.Add(string.IsNullOrEmpty(BL.DB.Counters.LastTotalSignature) ? OuiNon.Non.ToCharString() : OuiNon.Oui.ToCharString());
				list.Add(BL.DB.Counters.LastTotalSignature);
				string text = ConcatTokens(list);
				transaction.TotalSignedString = text;
				transaction.PreviousTotalSignature = BL.DB.Counters.LastTotalSignature;
				transaction.TotalSignature = sign.GetDigitalSignature(text);
				Trace.TrcFull("'{0}'->'{1}'", new object[2]
				{
					text,
					transaction.TotalSignature
				});
			}
			catch (Exception ex)
			{
				Trace.LogException(ex, "Hash generation fails");
			}
		}

		public override void CalculatePrePrintSignature(Transaction transaction)
		{
			if (transaction.GetLinesNumber(BL) == 0)
			{
				Trace.Trc("Digital signature skipped for transaction '{0}' because miss of sales lines", new object[1]
				{
					transaction.TransNum
				});
				return;
			}
			try
			{
				// The pre-print number is concatenated without a separator: till code "T1",
				// transaction 42 and pre-print 3 give "T1423".
				int nextPrePrintNum = BL.DB.Counters.GetNextPrePrintNum();
				IEnumerable<VatDetail> vatDetails = transaction.CalculateVatAmounts(BL).Where((VatDetail i) => i.VatType == VatDetail.VatTypes.Vat).ToList();
				IList<string> list = new List<string>();
				list.Add(FormatVatDetails(vatDetails));
				long num = (long)Math.Truncate(transaction.Total * 100m);
				list.Add(string.Format(CultureInfo.InvariantCulture, "{0}", num).Replace(".", ""));
				// Uses the last pre-print date rather than the transaction date.
				list.Add(string.Format(CultureInfo.InvariantCulture, "{0:yyyyMMddHHmmss}", transaction.LastPreprintDate));
				list.Add(string.Format("{0}{1}{2}", BL.DB.Till.Code, transaction.SignatureTransNum, nextPrePrintNum));
				list.Add((transaction.StornoDetails != null && transaction.StornoDetails.StornoType == StornoDetail.TransactionStornoType.StornoChild) ? "ANNULATION" : "VENTE");
				list.Add(string.IsNullOrEmpty(BL.DB.Counters.LastPrePrintSignature) ? OuiNon.Non.ToCharString() : OuiNon.Oui.ToCharString());
				list.Add(BL.DB.Counters.LastPrePrintSignature);
				string text = ConcatTokens(list);
				string digitalSignature = sign.GetDigitalSignature(text);
				PrePrintData prePrintData = new PrePrintData(text, digitalSignature, BL.DB.Counters.LastPrePrintSignature, nextPrePrintNum, transaction.BookkeepingDate, transaction.LastPreprintDate, transaction.Total, BL.DB.Till.ID, BL.DBM.TillCode);
				if (transaction.PrePrintSignatures == null)
				{
					transaction.PrePrintSignatures = new List<PrePrintData>();
				}
				transaction.PrePrintSignatures.Add(prePrintData);
				// Advancing the counter after signing makes the next pre-print, on any
				// transaction, chain to this one.
				BL.DB.Counters.LastPrePrintSignature = digitalSignature;
				Trace.TrcFull("'{0}'->'{1}'", new object[2]
				{
					text,
					digitalSignature
				});
			}
			catch (Exception ex)
			{
				Trace.LogException(ex, "Hash generation fails");
			}
		}

		public override void CalculateRePrintSignature(Transaction transaction, BLogic.ReprintTransDocType docType, int? signingOperatorID, out SignatureOperationType newOpType, out int newPrintNum)
		{
			// The operation type is set before the empty-lines check, so callers get it even when
			// signing is skipped; newPrintNum stays 0 in that case.
			newOpType = ((docType == BLogic.ReprintTransDocType.Invoice) ? SignatureOperationType.IssueInvoice : SignatureOperationType.ReprintTicket);
			newPrintNum = 0;
			if (transaction.GetLinesNumber(BL) == 0)
			{
				Trace.Trc("Digital signature skipped for transaction '{0}' because miss of sales lines", new object[1]
				{
					transaction.TransNum
				});
				return;
			}
			try
			{
				DateTime systemTime = BL.SystemTime;
				// Document types other than the three handled keep "TICKET".
				string value = "TICKET";
				switch (docType)
				{
				case BLogic.ReprintTransDocType.Ticket:
					value = "TICKET";
					break;
				case BLogic.ReprintTransDocType.Invoice:
					value = "INVOICE";
					break;
				case BLogic.ReprintTransDocType.Receipt:
					value = "RECEIPT";
					break;
				}
				IList<string> list = new List<string>();
				list.Add(string.Format("{0}{1}", BL.DB.Till.Code, transaction.SignatureTransNum));
				list.Add(value);
				QUAVORIX.SharedData.PrintDocType printDocType = BL.TemplateHelper.PrintDocTypeHelper.GetPrintDocType(docType, transaction);
				// Plain and gift prints of an undefined type share the one Undefined count.
				int num = transaction.GetPrintCounter(BL, printDocType);
				list.Add(string.Format("{0}", num));
				DbOperator dbOperator = null;
				// The operator is resolved in order: signing operator ID if non-null and non-zero,
				// then the current operator, then the literal token "0".
				if (signingOperatorID != null && signingOperatorID != 0)
				{
					dbOperator = BL.DB.GetOperatorByID(signingOperatorID.Value);
				}
				if (dbOperator == null && BL.CurrentOperator != null)
				{
					dbOperator = BL.DB.GetOperatorByID(BL.CurrentOperator.ID);
				}
				if (dbOperator == null)
				{
					list.Add("0");
				}
				else
				{
					// An operator with a null code contributes an empty token.
					list.Add(dbOperator.Code ?? "");
				}
				list.Add(string.Format(CultureInfo.InvariantCulture, "{0:yyyyMMddHHmmss}", systemTime));
				// The till-and-transaction token appears twice, both first and after the
				// timestamp.
				list.Add(string.Format("{0}{1}", BL.DB.Till.Code, transaction.SignatureTransNum));
				list.Add(string.IsNullOrEmpty(BL.DB.Counters.LastRePrintSignature) ? OuiNon.Non.ToCharString() : OuiNon.Oui.ToCharString());
				list.Add(BL.DB.Counters.LastRePrintSignature);
				string text = ConcatTokens(list);
				string digitalSignature = sign.GetDigitalSignature(text);
				// The reported print number is one below the counter used in the token: a counter
				// of 3 yields 2.
				newPrintNum = num - 1;
				if (transaction.RePrintSignatures == null)
				{
					transaction.RePrintSignatures = new List<RePrintData>();
				}
				// A RePrintData entry records operator ID 0 when no operator was resolved.
				transaction.RePrintSignatures.Add(new RePrintData(text, digitalSignature, BL.DB.Counters.LastRePrintSignature, newPrintNum, systemTime, newOpType, (dbOperator != null) ? dbOperator.ID : 0));
				// Advances the reprint chain only after a successful sign.
				BL.DB.Counters.LastRePrintSignature = digitalSignature;
				Trace.TrcFull("'{0}'->'{1}'", new object[2]
				{
					text,
					digitalSignature
				});
			}
			catch (Exception ex)
			{
				Trace.LogException(ex, "Hash generation fails");
			}
		}

		public override void CalculateInvoiceSignature(Transaction transaction)
		{
			if (transaction.GetLinesNumber(BL) == 0)
			{
				Trace.Trc("Digital signature skipped for transaction '{0}' because miss of sales lines", new object[1]
				{
					transaction.TransNum
				});
				return;
			}
			try
			{
				IEnumerable<VatDetail> vatDetails = transaction.CalculateVatAmounts(BL).Where((VatDetail i) => i.VatType == VatDetail.VatTypes.Vat).ToList();
				IList<string> list = new List<string>();
				list.Add(FormatVatDetails(vatDetails));
				long num = (long)Math.Truncate(transaction.Total * 100m);
				// For a long value "{0:0}" prints the same digits as "{0}" in the other builders.
				list.Add(string.Format(CultureInfo.InvariantCulture, "{0:0}", num).Replace(".", ""));
				list.Add(string.Format(CultureInfo.InvariantCulture, "{0:yyyyMMddHHmmss}", transaction.InvoiceDate));
				// Invoices use InvoiceNum and InvoiceDate instead of the transaction's signature
				// number and date.
				list.Add(string.Format("{0}{1}", BL.DB.Till.Code, transaction.InvoiceNum));
				list.Add(transaction.IsStornoTransaction ? InvoicingOperationType.CreditNote.ToCharString() : InvoicingOperationType.Invoice.ToCharString());
				TransCustomerFiscalData transCustomerFiscalData = transaction.GetTransactionItems<TransCustomerFiscalData>().FirstOrDefault();
				if (transCustomerFiscalData == null)
				{
					// The exception is caught below, so an invoice without customer fiscal data
					// gets no signature.
					throw new Exception("TransCustomerFiscalData not found");
				}
				// Trim drops the space when either part is missing: a null surname yields just the
				// name.
				list.Add((transCustomerFiscalData.Name + " " + transCustomerFiscalData.Surname).Trim());
				list.Add(transCustomerFiscalData.ResidZIP);
				// The VAT number is preferred, and the fiscal code is used only when the VAT
				// number is null or empty.
				list.Add(string.IsNullOrEmpty(transCustomerFiscalData.FiscalVATNumber) ? transCustomerFiscalData.FiscalCode : transCustomerFiscalData.FiscalVATNumber);
				list.Add(string.IsNullOrEmpty(BL.DB.Counters.LastInvoiceSignature) ? OuiNon.Non.ToCharString() : OuiNon.Oui.ToCharString());
				list.Add(BL.DB.Counters.LastInvoiceSignature);
				string text = ConcatTokens(list);
				string digitalSignature = sign.GetDigitalSignature(text);
				// Writes into the existing SignatureDataInvoice object.
				// Counters.LastInvoiceSignature is not advanced here.
				transaction.SignatureDataInvoice.Signature = digitalSignature;
				transaction.SignatureDataInvoice.SignedString = text;
				transaction.SignatureDataInvoice.PrevSignature = BL.DB.Counters.LastInvoiceSignature;
				Trace.TrcFull("'{0}'->'{1}'", new object[2]
				{
					text,
					transaction.SignatureDataInvoice.Signature
				});
			}
			catch (Exception ex)
			{
				Trace.LogException(ex, "Hash generation fails");
			}
		}

		public override void CalculateExpenseNoteSignature(Transaction transaction, decimal amount)
		{
			if (transaction.GetLinesNumber(BL) == 0)
			{
				Trace.Trc("Digital signature skipped for transaction '{0}' because miss of sales lines", new object[1]
				{
					transaction.TransNum
				});
			}
			else
			{
				try
				{
					int printCounter = transaction.GetPrintCounter(BL, PrintDocType.ExpenseNote);
					// Scales VAT amounts to the share of the total being noted: an amount of 30
					// against a total of 120 gives 0.25. A zero total throws, and the catch below
					// logs it with nothing signed.
					decimal vatAmountFactor = amount / transaction.Total;
					DateTime systemTime = BL.SystemTime;
					IEnumerable<VatDetail> vatDetails = transaction.CalculateVatAmounts(BL).Where((VatDetail i) => i.VatType == VatDetail.VatTypes.Vat).ToList();
					IList<string> list = new List<string>();
					list.Add(FormatVatDetails(vatDetails, vatAmountFactor));
					// Uses the note amount, not the transaction total, truncated to cents.
					long num = (long)Math.Truncate(amount * 100m);
					list.Add(string.Format(CultureInfo.InvariantCulture, "{0}", num).Replace(".", ""));
					list.Add(string.Format(CultureInfo.InvariantCulture, "{0:yyyyMMddHHmmss}", systemTime));
					// Till code, transaction number and expense-note counter are joined with no
					// separator, as in pre-prints.
					list.Add(string.Format("{0}{1}{2}", BL.DB.Till.Code, transaction.SignatureTransNum, printCounter));
					list.Add(string.IsNullOrEmpty(BL.DB.Counters.LastExpNoteSignature) ? OuiNon.Non.ToCharString() : OuiNon.Oui.ToCharString());
					list.Add(BL.DB.Counters.LastExpNoteSignature);
					string text = ConcatTokens(list);
					string digitalSignature = sign.GetDigitalSignature(text);
					// Stores two counters: the plain ExpenseNote count used in the token, and the
					// count for the type the print helper resolves for this transaction.
					ExpNoteData expNoteData = new ExpNoteData(text, digitalSignature, BL.DB.Counters.LastExpNoteSignature, printCounter, transaction.GetPrintCounter(BL, BL.TemplateHelper.PrintDocTypeHelper.GetPrintDocType(PrintDocType.ExpenseNote, transaction)), transaction.BookkeepingDate, systemTime, amount, BL.DB.Till.ID, BL.DBM.TillCode);
					if (transaction.ExpNoteSignatures == null)
					{
						transaction.ExpNoteSignatures = new List<ExpNoteData>();
					}
					transaction.ExpNoteSignatures.Add(expNoteData);
					BL.DB.Counters.LastExpNoteSignature = digitalSignature;
					Trace.TrcFull("'{0}'->'{1}'", new object[2]
					{
						text,
						digitalSignature
					});
				}
				catch (Exception ex)
				{
					Trace.LogException(ex, "Hash generation fails");
				}
			}
		}

		/// <summary>
		/// Unlike the other builders, the caller supplies the previous log signature and the log
		/// ID, so chaining state lives with the caller.
		/// </summary>
		public override string CalculateLogSignature(string activityCode, string activityDescription, string activityTimeStamp, string operatorId, string tillId, string logId, string lastLogSignature, out string stringToSign)
		{
			try
			{
				IList<string> list = new List<string>();
				list.Add(logId);
				list.Add(activityCode);
				list.Add(activityDescription);
				list.Add(activityTimeStamp);
				list.Add(operatorId);
				list.Add(tillId);
				list.Add(string.IsNullOrEmpty(lastLogSignature) ? OuiNon.Non.ToCharString() : OuiNon.Oui.ToCharString());
				list.Add(lastLogSignature);
				stringToSign = ConcatTokens(list);
				string digitalSignature = sign.GetDigitalSignature(stringToSign);
				Trace.TrcFull("'{0}'->'{1}'", new object[2]
				{
					stringToSign,
					digitalSignature
				});
				return digitalSignature;
			}
			catch (Exception ex)
			{
				// On failure the caller receives null and an empty signed string.
				stringToSign = string.Empty;
				Trace.LogException(ex);
				return null;
			}
		}

		public override string GetSignatureExtract(string signature)
		{
			return sign.GetExtract(signature);
		}

		/// <summary>
		/// Drops details with no Data or with ID 0, orders the rest by ID, and joins them with "|".
		/// With nothing left it returns an empty string, because Aggregate would throw on an empty
		/// sequence.
		/// </summary>
		private string FormatVatDetails(IEnumerable<VatDetail> vatDetails, decimal vatAmountFactor = 1m)
		{
			IEnumerable<string> enumerable = from i in vatDetails
				where i.Data != null && i.Data.ID != 0
				orderby i.Data.ID
				select FormatVatDetail(i, vatAmountFactor);
			string result = "";
			if (enumerable.Any())
			{
				result = enumerable.Aggregate((string a, string b) => a + "|" + b);
			}
			return result;
		}

		private string FormatVatDetail(VatDetail detail, decimal vatAmountFactor)
		{
			// Rate in hundredths of a percent, zero-padded to four digits: 5.5 gives "0550", 20
			// gives "2000".
			long rateHundredths = (long)Math.Truncate(detail.Data.Percent * 100m);
			string rateToken = string.Format(CultureInfo.InvariantCulture, "{0:0}", rateHundredths).Replace(".", "").PadLeft(4, '0');
			// Gross amount truncated to cents, and only then multiplied by the factor: 2000 cents
			// at factor 0.25 prints "500".
			long grossCents = (long)Math.Truncate(detail.GrossAmount * 100m);
			string amountToken = string.Format(CultureInfo.InvariantCulture, "{0:0}", grossCents * vatAmountFactor).Replace(".", "");
			return rateToken + ":" + amountToken;
		}

		private string ConcatTokens(IEnumerable<string> tokens)
		{
			// Nulls become empty tokens and spaces become underscores, even inside signatures,
			// before comma joining: "A B", null, "C" gives "A_B,,C". Aggregate needs at least one
			// token, which every caller's list provides.
			return (from i in tokens
				select i ?? string.Empty into i
				select i.Replace(" ", "_")).Aggregate((string a, string b) => a + "," + b);
		}
	}
}
