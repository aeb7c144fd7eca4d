using System;
using System.Collections.Specialized;

using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.Devices.SharedInterfaces
{
	/// <summary>
	/// DTO for Credit Card information
	/// </summary>
	public class CreditCardAuthorization
	{
		/// <summary>
		/// Initialize a new CreditCardAuthorization instance
		/// </summary>
		public CreditCardAuthorization()
		{
			// Receipt texts start as empty collections, so callers can add lines and GetACopy can
			// iterate them without null checks.
			this.ReceiptCopy = new StringCollection();
			this.MerchantCopy = new StringCollection();
			this.CardNumber = "";
			this.CardIdentifier = "";
			this.TerminalCode = "";
			// Defaults to true, so an authorization counts as already having its merchant copy
			// printed until something sets this to false.
			this.IsMerchantCopyPrinted = true;
			// Kept sorted so the indexer can find custom fields by binary search.
			this.otherFields = new System.Collections.Generic.List<NonStandardField>();
		}
		/// <summary>
		/// Authorization Result
		/// </summary>
		public enum AuthorizationResult
		{
			/// <summary>
			/// Operation aborted. Use NotOk instead
			/// </summary>
			[Obsolete("Use NotOk instead")]
			OperationAborted = 6,
			/// <summary>
			/// The authorization was OK
			/// </summary>
			Ok = 0,
			/// <summary>
			/// The authorization failed
			/// </summary>
			NotOk = 1,
			/// <summary>
			/// The terminal is not active
			/// </summary>
			TerminalNotActive = 2,
			/// <summary>
			/// The terminal is performing a background authorization (Retry)
			/// </summary>
			BackgroundAuthorization = 3,
			/// <summary>
			/// The terminal has returned a pending background authorization
			/// </summary>
			PendingBackgroundAuthorization = 4,
			/// <summary>
			/// The terminal authorization is queued, waiting for online connection
			/// </summary>
			QueueBackgroundAuthorization = 5,
			terminalBusy = 7,
			error = 8,
			AuthorizationSuccessfull = Ok,
		}
		/// <summary>
		/// Type of credit card authorization
		/// </summary>
		public enum AuthorizationType
		{
			/// <summary>
			/// Purchase authorization
			/// </summary>
			Purchase = 0,
			/// <summary>
			/// Tip authorization
			/// </summary>
			Tip = 1,
			/// <summary>
			/// Refund (credit) authorization
			/// </summary>
			Refund = 2,
			CreditCard = 3,
			TipRefund = 4,
			AuthReq = Purchase,
			Charge = Purchase,
		}
		/// <summary>
		/// Get a copy of the instance
		/// </summary>
		public CreditCardAuthorization GetACopy()
		{
			// MemberwiseClone copies fields shallowly. Both receipt collections are rebuilt below
			// so that adding lines to the copy does not change the original. The otherFields list
			// stays shared, so a custom field set on the copy also shows up on the original.
			CreditCardAuthorization newCard = (CreditCardAuthorization)this.MemberwiseClone();
			newCard.ReceiptCopy = new StringCollection();
			foreach (string s in this.ReceiptCopy)
			{
				newCard.ReceiptCopy.Add(s);
			}
			newCard.MerchantCopy = new StringCollection();
			foreach (string s in this.MerchantCopy)
			{
				newCard.MerchantCopy.Add(s);
			}
			return newCard;
		}
		/// <summary>
		/// Check if it does not come from a credit card terminal
		/// </summary>
		public bool ManualAuthorization
		{
			get
			{
				// Any negative terminal index means manual entry. A default instance has
				// TerminalIndex 0 and so does not count as manual.
				return this.TerminalIndex < 0;
			}
		}
		/// <summary>
		/// Amount
		/// </summary>
		public decimal Amount;
		/// <summary>
		/// CashBack Amount
		/// </summary>
		public decimal CashBackAmount;
		/// <summary>
		/// Tip Amount
		/// </summary>
		public decimal TipAmount;
		/// <summary>
		/// Error Message
		/// </summary>
		public string ErrorMessage;
		/// <summary>
		/// Transaction Number
		/// </summary>
		public int TransNum;
		/// <summary>
		/// Specifies if it is a standard or a tip autorization
		/// </summary>
		public AuthorizationType Type;
		/// <summary>
		/// Identifier of the new credit card authorisazion
		/// </summary>
		public long TransPaymentID;
		/// <summary>
		/// Masked card number
		/// </summary>
		public string CardNumber;
		/// <summary>
		/// Receipr copy
		/// </summary>
		public StringCollection ReceiptCopy;
		/// <summary>
		/// Merchant copy
		/// </summary>
		public StringCollection MerchantCopy;
		/// <summary>
		/// Merchant copy printed
		/// </summary>
		public bool IsMerchantCopyPrinted;
		/// <summary>
		/// Authorization Number
		/// </summary>
		public string AuthorizationNumber;
		/// <summary>
		/// Authorization datetime
		/// </summary>
		public DateTime AuthorizationDateTime;
		/// <summary>
		/// Reference Number
		/// </summary>
		public string ReferenceNumber;
		/// <summary>
		/// Type of the card. Mastercard/Visa...
		/// </summary>
		public string CardType;
		/// <summary>
		/// Is debit card
		/// </summary>
		public bool IsDebitCard;
		/// <summary>
		/// Ask signature
		/// </summary>
		public bool AskSignature;
		/// <summary>
		/// Open cash drawer
		/// </summary>
		public bool OpenDrawer;
		/// <summary>
		/// Unique identifier of the card (Useful for cards not derived from magnetic band)
		/// </summary>
		public string CardIdentifier;
		/// <summary>
		/// ID of the credit card
		/// </summary>
		public int CreditCardID;
		/// <summary>
		/// Code of the credit card
		/// </summary>
		public int CreditCardCode;
		/// <summary>
		/// Description of the credit card
		/// </summary>
		public string CreditCardDescription;
		/// <summary>
		/// Index in the array of configurated credit card terminals
		/// </summary>
		public int TerminalIndex;
		/// <summary>
		/// Indicates the authirozation is committed to the database
		/// </summary>
		public bool Committed;
		/// <summary>
		/// The authorization has been rolled back
		/// </summary>
		public bool RolledBack;
		/// <summary>
		/// Code of the terminal used
		/// </summary>
		public string TerminalCode;

		private readonly System.Collections.Generic.List<NonStandardField> otherFields;

		/// <summary>
		/// Gets or sets the value of a custom field
		/// </summary>
		public object this[string fieldName]
		{
			set
			{
				// The search key is upper-cased, so lookups only find fields stored under
				// upper-case names. A null fieldName throws here.
				NonStandardField dummy = new NonStandardField(fieldName.ToUpper(), null);
				// Passing a null comparer makes BinarySearch use NonStandardField's own ordering,
				// which must match the order Sort produces.
				int index = this.otherFields.BinarySearch(0, this.otherFields.Count, dummy, null);
				if (index >= 0)
				{
					this.otherFields[index].Value = value;
				}
				else
				{
					// The new field keeps its name as passed in, not upper-cased. A later lookup
					// that upper-cases the name may therefore not find it.
					this.otherFields.Add(new NonStandardField(fieldName, value));
					// The list is re-sorted after every insert, so each BinarySearch runs on an
					// ordered list.
					this.otherFields.Sort();
				}
			}
			get
			{
				NonStandardField dummy = new NonStandardField(fieldName.ToUpper(), null);
				int index = this.otherFields.BinarySearch(0, this.otherFields.Count, dummy, null);
				if (index >= 0)
				{
					return this.otherFields[index].Value;
				}
				// An unknown field name returns null. It is not an error.
				return null;

			}
		}
		/// <summary>
		/// Returns the list of field names
		/// </summary>
		public StringCollection CustomFieldNames
		{
			get
			{
				StringCollection result = new StringCollection();
				foreach (NonStandardField n in this.otherFields)
				{
					// Names come back in sorted order, spelled as they were stored.
					result.Add(n.Name);
				}
				return result;
			}
		}
	}
}
