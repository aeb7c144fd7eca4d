/*
 * Record for a transaction causal, with a numeric code, a description and two flags. Code is the
 * only field marked IsUniqueKeyMember, so ID is not part of that key.
 */
using System.Xml.Serialization;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
	[DbTableAttribute("transaction_causals")]
	[SerializationMap("DbTransactionCausal-61e6bf20-7801-4671-a956-1f4758d2844b")]
	[SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbTransactionCausal")]
	public class DbTransactionCausal : LocalDBClassBase
	{
		[DbField("id")]
		public int ID;
		[DbField("code", IsUniqueKeyMember = true)]
		public int Code;
		[DbField("description")]
		public string Description;
		[DbField("comment_required")]
		public bool CommentRequired;
		[DbField("in_statistics")]
		public bool InStatistics;
	}
}
