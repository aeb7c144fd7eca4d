/*
 * Maps one row of withdrawal_trans_curr: a quantity and value recorded for one count entry of a
 * withdrawal transaction. WithdrawalTransID is declared as the reference field that links the row
 * to its parent transaction.
 */
using System;

using QUAVORIX.Serialization.XMLs;
namespace QUAVORIX.Core.DataClasses
{
	/// <summary>
	/// Persistent class for DbWithdrawalCurrencies data
	/// </summary>
	[Serializable()]
	[DbTable("withdrawal_trans_curr")]
	[SerializationMap("DbWithdrawalCurrencies-b3467ec0-b254-4c77-8f68-4be341f1005d")]
	[SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbWithdrawalCurrencies")]
	public class DbWithdrawalCurrencies: LocalDBClassBase
	{
		[DbField("id")]
		public int ID;
		[DbField("withdrawal_trans_id", IsReferenceField = true)]
		public int WithdrawalTransID;
		/// <summary>
		/// Declared Nullable with NullValue 0, so 0 is the value paired with an empty count_ident
		/// column.
		/// </summary>
		[DbField("count_ident", Nullable = true, NullValue = 0)]
		public int CountID;
		[DbField("quantity")]
		public decimal NewQuantity;
		[DbField("value")]
		public decimal NewValue;
	}
}
