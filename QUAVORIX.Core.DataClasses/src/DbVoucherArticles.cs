/*
 * Holds three article ids read from art_revaluation_id, art_difference_id and art_refund_id, with
 * no id field and no DbTable attribute on the class.
 */
using System.Xml.Serialization;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
	[SerializationMap("DbVoucherArticles-f5078dad-40ab-4cfc-a389-bf20f2379619")]
	[SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbVoucherArticles")]
	public class DbVoucherArticles : LocalDBClassBase
	{
		[DbField("art_revaluation_id")]
		public int RevaluationArticleID_;
		[DbField("art_difference_id")]
		public int DifferenceArticleID_;
		[DbField("art_refund_id")]
		public int RefundArticleID_;
	}
}
