/*
 * Maps one row of withdrawal_items, which ties a withdrawal to a payment and, optionally, a
 * currency and a voucher. WithdrawalID, PaymentID, CurrencyID and VoucherID are all declared as
 * unique key members, so together they identify one row.
 */
using System;

using QUAVORIX.Serialization.XMLs;
namespace QUAVORIX.Core.DataClasses
{
	/// <summary>
	/// Persistent class for DbWithdrawalItem data
	/// </summary>
	[DbTable("withdrawal_items")]
	[SerializationMap("DbWithdrawalItem-f70bd179-2e30-4b38-b389-9453227aa028")]
	[SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbWithdrawalItem")]
	public class DbWithdrawalItem: LocalDBClassBase
	{
		[DbField("id")]
		public int ID;
		[DbField("withdrawal_id", IsReferenceField = true, IsUniqueKeyMember = true)]
		public int WithdrawalID;
		[DbField("payment_id", IsUniqueKeyMember = true)]
		public int PaymentID;
		[DbField("currency_id", Nullable = true, NullValue = 0, IsUniqueKeyMember = true)]
		public int CurrencyID;
		[DbField("voucher_id", Nullable = true, NullValue = 0, IsUniqueKeyMember = true)]
		public int VoucherID;
		/// <summary>
		/// A plain flag column; it is not part of the unique key.
		/// </summary>
		[DbField("insert_details")]
		public bool InsertDetails;
	}
}
