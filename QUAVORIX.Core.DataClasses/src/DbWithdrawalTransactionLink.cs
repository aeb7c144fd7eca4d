/*
 * Maps one row of withdrawal_trans_links, which links a withdrawal transaction to a parent
 * transaction. The link type defaults to Storno. The parent is referenced by its till and
 * withdrawal date, two of the unique key fields of DbWithdrawalTransaction, rather than by its ID.
 */
using System;

using QUAVORIX.Serialization.XMLs;
namespace QUAVORIX.Core.DataClasses
{
	/// <summary>
	/// Persistent class for DbWithdrawalTransactionLink data
	/// </summary>
	[Serializable()]
	[DbTable("withdrawal_trans_links")]
	[SerializationMap("DbWithdrawalTransactionLink-ec64a821-d9ae-4a1e-9085-0bdb3439829b")]
	[SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbWithdrawalTransactionLink")]
	public class DbWithdrawalTransactionLink: LocalDBClassBase
	{
		[SerializationMap("DbWithdrawalTransactionLink+LinkTypes-bf3d58ad-dec1-4872-b81b-a260f4aa05f4")]
		[SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbWithdrawalTransactionLink+LinkTypes")]
		public enum LinkTypes : int
		{
			/// <summary>
			/// The only link type defined, and the default for LinkType.
			/// </summary>
			Storno = 1
		}
		[SerializationMap("DbWithdrawalTransactionLink+StornoTypes-6c55ef55-4d77-4e49-a566-8a4ba8230e54")]
		[SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbWithdrawalTransactionLink+StornoTypes")]
		public enum StornoTypes
		{
			/// <summary>
			/// Numbered from 0, so StornoParent is 0, StornoChild 1 and NotStorno 2; Original and
			/// Storno are aliases of the first two.
			/// </summary>
			StornoParent,
			StornoChild,
			NotStorno,
			Original = StornoParent,
			Storno = StornoChild
		}
		/// <summary>
		/// Carries no DbField attribute, so it is not stored as a column; as the zero member,
		/// StornoParent is its default value.
		/// </summary>
		public StornoTypes StornoType;
		/// <summary>
		/// The column name has no underscore between withdrawal and trans, unlike the column name
		/// in the other withdrawal tables.
		/// </summary>
		[DbField("withdrawaltrans_id", IsReferenceField = true)]
		public int WithdrawalTransId;
		[DbField("parent_withdrawaltrans_date")]
		public DateTime ParentWithdrawalTransDate;
		[DbField("parent_withdrawaltrans_till_id")]
		public int ParentWithdrawalTransTillId;
		[DbField("link_type")]
		public LinkTypes LinkType = LinkTypes.Storno;
	}
}
