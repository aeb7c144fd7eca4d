/*
 * Maps one row of withdrawal_trans_items: one payment line of a withdrawal transaction, with its
 * payment type, quantity, value and total. WithdrawalTransID links the row to its parent
 * transaction. Description and CurrenciesDetails carry no DbField attribute, so they ride along in
 * memory and in serialization but are not columns.
 */
using System;
using System.Collections.Generic;

using QUAVORIX.Serialization.XMLs;
namespace QUAVORIX.Core.DataClasses
{
	/// <summary>
	/// Persistent class for DbWithdrawalTransItem data
	/// </summary>
	[Serializable()]
	[DbTable("withdrawal_trans_items")]
	[SerializationMap("DbWithdrawalTransItem-a1912071-258b-403c-80bd-3c11b53112e8")]
	[SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbWithdrawalTransItem")]
	public class DbWithdrawalTransItem: LocalDBClassBase
	{
		/// <summary>
		/// The numbers have gaps (no 0, 2 or 7), and Cash and Currency are aliases that share the
		/// values of NotesCoins and Currencies.
		/// </summary>
		[SerializationMap("DbWithdrawalTransItem+PaymentTypes-963d728c-d69c-4158-a7e9-60b5e4f969af")]
		[SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbWithdrawalTransItem+PaymentTypes")]
		public enum PaymentTypes
		{
			NotesCoins = 1,
			CreditCards = 3,
			Vouchers = 4,
			Cheques = 5,
			Debitors = 6,
			Currencies = 8,
			Other = 9,
			Cash = NotesCoins,
			Currency = Currencies
		}
		[DbField("id")]
		public int ID;
		[DbField("withdrawal_trans_id", IsReferenceField = true)]
		public int WithdrawalTransID;
		/// <summary>
		/// Declared Nullable with NullValue 0, and 0 is not a named member of PaymentTypes.
		/// </summary>
		[DbField("payment_type", Nullable = true, NullValue = 0)]
		public PaymentTypes PaymentType;
		[DbField("payment_id", Nullable = true, NullValue = 0)]
		public int PaymentID;
		[DbField("currency_id", Nullable = true, NullValue = 0)]
		public int CurrencyID;
		[DbField("voucher_id", Nullable = true, NullValue = 0)]
		public int VoucherID;
		[DbField("credit_card_id", Nullable = true, NullValue = 0)]
		public int CreditCardID;
		[DbField("value")]
		public decimal Value;
		[DbField("quantity")]
		public decimal Quantity;
		[DbField("total_amount")]
		public decimal TotalAmount;
		[DbField("hash_code")]
		public int HashCode;
		/// <summary>
		/// Copies the current GetHashCode result into the persisted hash_code field; later field
		/// changes leave HashCode stale until this is called again.
		/// </summary>
		public void SetHashCode()
		{
			HashCode = GetHashCode();
		}
		public string Description = "";
		/// <summary>
		/// Starts as an empty list, so callers can add entries without a null check.
		/// </summary>
		public List<DbWithdrawalCurrencies> CurrenciesDetails = new List<DbWithdrawalCurrencies>();
	}
}
