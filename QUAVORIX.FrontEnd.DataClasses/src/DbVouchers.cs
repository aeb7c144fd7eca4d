/*
 * Maps the vouchers table to DbVoucher, one row per unique voucher code with its payment, value,
 * validity, refund flag and linked discount ids. It also defines DbVoucherArticles, which holds
 * three article ids for revaluation, difference and refund.
 */
using System;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.DataClasses.Utilities;
using QUAVORIX.Serialization;

namespace QUAVORIX.FrontEnd.DataClasses
{
	[DbTable("vouchers")]
	public  class DbVoucher : LocalDBClassBase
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

		/// <summary>
		/// A NULL voucher_value reads as -1, while a fresh instance holds decimal.MinValue, so the
		/// two states can be told apart.
		/// </summary>
		[DbField("voucher_value", Nullable = true, NullValue = -1)]
		public decimal Value = decimal.MinValue;

		[DbField("refund_given")] 
		public bool RefundGiven;
		
		[DbField("use_in_prepayment")] 
		public bool UseInPrepayment = false;
		
		/// <summary>
		/// A NULL in this column and in the two revaluation ids below reads as 0.
		/// </summary>
		[DbField("discount_id", Nullable = true, NullValue = 0)] 
		public int DiscountID;

		[DbField("prepay_revaluation_id", Nullable = true, NullValue = 0)] 
		public int PrepayRevaluationDiscountID;

		[DbField("revaluation_id", Nullable = true, NullValue = 0)] 
		public int RevaluationDiscountID;
	}
	public  class DbVoucherArticles : LocalDBClassBase
	{
		[DbField("art_revaluation_id")] 
		public int RevaluationArticleID_;
		[DbField("art_difference_id")] 
		public int DifferenceArticleID_;
		[DbField("art_refund_id")] 
		public int RefundArticleID_;
        
	}
}
