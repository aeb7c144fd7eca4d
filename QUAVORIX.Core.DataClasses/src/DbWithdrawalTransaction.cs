/*
 * Maps one row of withdrawal_transactions, the header of a withdrawal, deposit or change at a
 * till, and builds and reads the XML file that stores it. StorageFileName derives a relative path
 * from WithdrawalDate, WithdrawalNum and a prefix picked by two flags, and the public patterns
 * match those names. RetrieveWithdrawal reads such a file back. Items and StornoDetails carry no
 * DbField attribute, so they are held in memory and serialized but not stored as columns.
 */
using System;
using System.Data.Common;
using System.IO;

using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Core.Debug;
namespace QUAVORIX.Core.DataClasses
{
	/// <summary>
	/// Persistent class for DbWithdrawalTransaction data
	/// </summary>
	[Serializable()]
	[DbTable("withdrawal_transactions")]
	[SerializationMap("DbWithdrawalTransaction-37c4cd51-08c2-400e-803d-bd920a0c2040")]
	[SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbWithdrawalTransaction")]
	public class DbWithdrawalTransaction: LocalDBClassBase
	{
		/// <summary>
		/// Withdrawal, withdrawal and WithdrawalTransaction all share 1, and Deposit and
		/// DepositTransaction share 2, so any of these names parses to the same value.
		/// </summary>
		[SerializationMap("DbWithdrawalTransaction+Types-62742a6d-403b-4f95-8b46-c2c715339ec3")]
		[SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbWithdrawalTransaction+Types")]
		public enum Types 
		{
			Withdrawal = 1,
			Deposit = 2,
			Change = 3,
			withdrawal = Withdrawal,
			WithdrawalTransaction = Withdrawal,
			DepositTransaction = Deposit
		}
		[DbField("id")]
		public int ID;
		/// <summary>
		/// TillID, WithdrawalNum and WithdrawalDate are the declared unique key members of this
		/// table.
		/// </summary>
		[DbField("till_id", IsUniqueKeyMember = true)]
		public int TillID;
		[DbField("shop_id")]
		public int ShopID;
		[DbField("operator_id", Nullable = true, NullValue = 0)]
		public int OperatorID;
		[DbField("withdrawal_num", IsUniqueKeyMember = true)]
		public int WithdrawalNum;
		[DbField("withdrawal_id")]
		public int WithdrawalID;
		[DbField("withdrawal_date", IsUniqueKeyMember = true)]
		public DateTime WithdrawalDate;
		[DbField("bookkeeping_date")]
		public DateTime BookkeepingDate;
		[DbField("amount")]
		public decimal Amount;
		[DbField("withdrawal_type")]
		public Types WithdrawalType;
		[DbField("comment_text", Nullable = true, NullValue = "")]
		public string CommentText;
		[DbField("currency_ratio")]
		public decimal? CurrencyRatio;
		[DbField("currency", Nullable = true, NullValue = "")]
		public string Currency;
		[DbField("delete_operator_id")]
		public int? DeleteOperatorID;
		[DbField("delete_timestamp")]
		public DateTime? DeleteTimestamp;
		/// <summary>
		/// Holds the transaction's payment lines (DbWithdrawalTransItem); it has no column of its
		/// own.
		/// </summary>
		public DbWithdrawalTransItem[] Items;

		/// <summary>
		/// Search patterns for the file name part made by StorageFileName; format {0} with a
		/// WithdrawalNum to find that number's non-database file, e.g. 42 gives "*Wthdrw*#42.xml".
		/// </summary>
		public const string WithdrawalFileNumberPattern = "*Wthdrw*#{0}.xml";
		public const string TrainingWithdrawalFileNumberPattern = "*TrainWdrw*#{0}.xml";

		/// <summary>
		/// Match any database-flag file name; "Withdrawal*" does not match the "TrainWithdrawal"
		/// prefix, because matching starts at the first character.
		/// </summary>
		public const string DbWithdrawalFilePattern = "Withdrawal*#*.xml";
		public const string DbTrainingWithdrawalFilePattern = "TrainWithdrawal*#*.xml";

		private const string FilePrefixWithdrawal = "Wthdrw";

		private const string FilePrefixTrainingWithdrawal = "TrainWdrw";

		private const string FilePrefixDatabaseWithdrawal = "Withdrawal";

		private const string FilePrefixTrainingDatabaseWithdrawal = "TrainWithdrawal";

		/// <summary>
		/// Builds "&lt;date folder&gt;&lt;separator&gt;&lt;prefix&gt; &lt;time&gt;
		/// #&lt;number&gt;.xml", with the folder from WithdrawalDate as yyyy-MM-dd and the time as
		/// 24-hour HH-mm-ss. The training and database flags pick one of four prefixes; e.g.
		/// training true, database false, WithdrawalNum 42 gives "&lt;folder&gt;/TrainWdrw
		/// &lt;time&gt; #42.xml" on a system using '/'.
		/// </summary>
		public string StorageFileName(bool database, bool training)
		{
			string Folder = WithdrawalDate.ToString("yyyy-MM-dd");
			string Time = WithdrawalDate.ToString("HH-mm-ss");
			string FilePrefix = training ? (database ? FilePrefixTrainingDatabaseWithdrawal : FilePrefixTrainingWithdrawal) : (database ? FilePrefixDatabaseWithdrawal : FilePrefixWithdrawal);
			return string.Format("{0}{1}{2} {3} #{4}.xml", Folder, Path.DirectorySeparatorChar, FilePrefix, Time, WithdrawalNum);
		}

		/// <summary>
		/// Returns null when the file yields nothing or when deserialization throws; the exception
		/// is logged, not rethrown, so callers must check for null.
		/// </summary>
		public static DbWithdrawalTransaction RetrieveWithdrawal(string fileName)
		{
			DbWithdrawalTransaction withdrawalTrans = null;
			try
			{
				withdrawalTrans = Serializator.DeserializeFile<DbWithdrawalTransaction>(fileName);
				if (withdrawalTrans == null)
				{
					Trace.Trc("Withdrawal file {0} not found.", new object[]
					{
					fileName
					});
				}
			}
			catch (Exception ex)
			{
				Trace.LogException(ex);
			}
			return withdrawalTrans;
		}
		/// <summary>
		/// Storno link data for this transaction; it carries no DbField attribute.
		/// </summary>
		public DbWithdrawalTransactionLink StornoDetails;
	}
}
