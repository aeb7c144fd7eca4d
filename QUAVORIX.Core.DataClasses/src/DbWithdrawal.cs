/*
 * Declares a withdrawal record and its Types enum. Each record has a unique code, a description, a
 * comment flag, a type and a template id. Items holds DbWithdrawalItem entries outside the mapped
 * columns.
 */
using System;
using System.Xml.Serialization;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Translation;

namespace QUAVORIX.Core.DataClasses
{
	[DbTableAttribute("withdrawals")]
	[SerializationMap("DbWithdrawal-01faffe5-5b6a-4ff5-b5bc-cb1f4eb05aeb")]
	[SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbWithdrawal")]
	public class DbWithdrawal : LocalDBClassBase
	{
		[SerializationMap("DbWithdrawal+Types-0e29328b-57e3-48b9-bb55-251a2b91c495")]
		[SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbWithdrawal+Types")]
		public enum Types
		{
			[Trl_T("Withdrawal & Deposit")]
			WithdrawalDeposit = 1,
			[Trl_T("Withdrawal only")]
			WithdrawalOnly = 2,
			[Trl_T("Deposit only")]
			DepositOnly = 3,
			/// <summary>
			/// The aliases share values with the three main members, for example All equals
			/// WithdrawalDeposit (1) and DepositTransaction equals DepositOnly (3). Comparisons
			/// treat an alias and its target as equal, and a switch cannot list both as separate
			/// cases.
			/// </summary>
			All = WithdrawalDeposit,
			Withdrawal = WithdrawalOnly,
			Deposit = DepositOnly,
			WithdrawalTransaction = WithdrawalOnly,
			DepositTransaction = DepositOnly
		}

		[DbField("id")]
		public int ID;
		[DbField("code", IsUniqueKeyMember = true)]
		public int Code;
		[DbField("description")]
		public string Description;
		[DbField("comment_required")]
		public bool CommentRequired;
		[DbField("withdrawal_type")]
		public Types WithdrawalType;
		/// <summary>
		/// A null template_id maps to 0.
		/// </summary>
		[DbField("template_id", Nullable = true, NullValue = 0)]
		public int TemplateId;
		/// <summary>
		/// Has no DbField, so it is not a column, and it is excluded from runtime serialization.
		/// </summary>
		[NonSerialized]
		public DbWithdrawalItem[] Items;
	}
}
