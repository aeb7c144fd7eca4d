/*
 * Voucher record with a numeric code marked IsUniqueKeyMember, a payment link, optional discount
 * and revaluation links, and flags for refunds, prepayment use and non-food articles. It also
 * holds an optional voucher value.
 */
using System;
using System.Xml.Serialization;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
	[DbTableAttribute("vouchers")]
	[SerializationMap("DbVoucher-9f1f93df-b0a5-4d12-b43d-84b4a97c2f14")]
	[SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbVoucher")]
	public class DbVoucher : LocalDBClassBase
	{
		[DbField("id")]
		public int ID;
		[DbField("code", IsUniqueKeyMember = true)]
		public int Code;
		[DbField("description")]
		public string Description;
		[DbField("visibility_criteria_id")]
		public int VisibilityCriteriaID;
		[DbField("is_valid")]
		public bool IsValid;
		[DbField("payment_id")]
		public int PaymentID;
		[DbField("refund_given")]
		public bool RefundGiven;
		[DbField("use_in_prepayment")]
		public bool UseInPrepayment;
		/// <summary>
		/// The three discount links are tagged nullable with NullValue 0, so a value of 0
		/// corresponds to a null column.
		/// </summary>
		[DbField("discount_id", Nullable = true, NullValue = 0)]
		public int DiscountID;
		[DbField("prepay_revaluation_id", Nullable = true, NullValue = 0)]
		public int PrepayRevaluationDiscountID;
		[DbField("revaluation_id", Nullable = true, NullValue = 0)]
		public int RevaluationDiscountID;
		[DbField("pay_non_food_articles")]
		public bool PayNonFoodArticles;
		/// <summary>
		/// Starts at decimal.MinValue while the tag's NullValue is -1, so a new, unset voucher and
		/// one loaded with a null value hold different numbers.
		/// </summary>
		[DbField("voucher_value", Nullable = true, NullValue = -1)]
		public decimal Value = decimal.MinValue;
	}
}
