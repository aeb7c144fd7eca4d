/*
 * Base class whose virtual methods do nothing by default. The void hooks leave the transaction
 * untouched. The enum reprint overload reports NotAvailable with print number 0. The log and
 * extract methods return empty strings. A subclass sets BL and overrides only the signatures it
 * produces, and callers can invoke any hook whatever the subclass.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.SharedData;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
	public abstract class BaseDigitalSignature
	{
		/// <summary>
		/// Business-logic context that subclasses assign, typically in their constructor, before
		/// any signature method runs.
		/// </summary>
		protected BLogic BL;

		public virtual void CalculateTransSignature(Transaction transaction)
		{
		}

		public virtual void CalculatePrePrintSignature(Transaction transaction)
		{
		}

		public virtual void CalculateTotalSignature(Transaction transaction)
		{
		}

		[System.Obsolete("Please use overloaded versions of this method")]
		public virtual void CalculateRePrintSignature(Transaction transaction, BLogic.ReprintTransDocType docType)
		{
		}

		[System.Obsolete("Please use overloaded versions of this method")]
		public virtual void CalculateRePrintSignature(Transaction transaction, BLogic.ReprintTransDocType docType, int? signingOperatorID, out string newOpType, out int newPrintNum)
		{
			QUAVORIX.SharedData.SignatureOperationType newOpT;
			CalculateRePrintSignature(transaction, docType, signingOperatorID, out newOpT, out newPrintNum);
			// NotAvailable maps to a null operation type. Any other value is passed through
			// ToCharString.
			newOpType = ((newOpT == QUAVORIX.SharedData.SignatureOperationType.NotAvailable) ? null : newOpT.ToCharString());
		}

		public virtual void CalculateRePrintSignature(Transaction transaction, BLogic.ReprintTransDocType docType, int? signingOperatorID, out SignatureOperationType newOpType, out int newPrintNum)
		{
			// Defaults report that no reprint signature was produced.
			newOpType = SignatureOperationType.NotAvailable;
			newPrintNum = 0;
		}

		public virtual void CalculateInvoiceSignature(Transaction transaction)
		{
		}

		public virtual string CalculateLogSignature(string activityCode, string activityDescription, string activityTimeStamp, string operatorId, string tillId, string logId, string lastLogSignature, out string stringToSign)
		{
			stringToSign = string.Empty;
			return string.Empty;
		}

		public virtual void CalculateExpenseNoteSignature(Transaction transaction, decimal amount)
		{
		}

		public virtual string GetSignatureExtract(string signature)
		{
			return string.Empty;
		}
	}
}
