/*
 * Declares record classes for subsidy data in the QUAVORIX local database layer. Each stored field
 * carries a DbField attribute naming its column, and DbSubsidyFixedArticle also names its table.
 * Enum-typed fields turn stored integers into named values, and GroupType does the same by casting
 * a protected integer field.
 */
namespace Plugin.CollectiviteFrance.Frontend
{
	using System;
	using QUAVORIX.Core.DataClasses;
	using QUAVORIX.FrontEnd.SharedClasses;
	using QUAVORIX.FrontEnd.BusinessLogic;

	[DbTable("subsidy_fixed_articles")]
	public class DbSubsidyFixedArticle : LocalDBClassBase
	{
		/// <summary>
		/// Subsidized is 0 and A through D take 1 to 4 in order; these are the integers kept in
		/// subsidy_group_type.
		/// </summary>
		public enum Groups
		{
			Subsidized = 0,
			A,
			B,
			C,
			D
		};
		[DbField("id")]
		public int ID;
		[DbField("subsidy_id")]
		public int SubsidyID;
		[DbField("article_id")]
		public int ArticleID;
		[DbField("fixed_amount")]
		public decimal? FixedAmount;
		[DbField("subsidy_group_percent", Nullable = true, NullValue = 0)]
		public decimal GroupPercent;
		[DbField("subsidy_group_id", Nullable = true, NullValue = 0)]
		public int GroupId;
		[DbField("subsidy_group_type")]
		protected int groupType;
		/// <summary>
		/// The cast has no range check, so a stored value outside 0 to 4 gives an unnamed Groups
		/// value rather than an error.
		/// </summary>
		public Groups GroupType
		{
			get { return (Groups)groupType; }
			set { groupType = (int)value; }
		}
		[DbField("payment_id", Nullable = true, NullValue = 0)]
		public int PaymentID;
		[DbField("payment_amount")]
		public decimal? PaymentAmount;
		[DbField("is_following_passage")]
		public bool IsFollowingPassage;
		/// <summary>
		/// Undefined is 0, Admission 1, Customer 2 and Company 3.
		/// </summary>
		public enum ArticleTypes
		{
			Undefined = 0,
			Admission,
			Customer,
			Company
		};
		[DbField("article_type", Nullable = true, NullValue = 0)]
		public ArticleTypes ArticleType;
		[DbField("is_amt_distributed")]
		public DistributionMethod IsAmtDistributed;
	}

	/// <summary>
	/// Unlike DbSubsidyFixedArticle, this class has no DbTable attribute.
	/// </summary>
	public class DbSubsidyActivationGroup : LocalDBClassBase
	{
		[DbField("id")]
		public int ID;
		[DbField("subsidy_id")]
		public int SubsidyID;
		[DbField("group_id")]
		public int GroupID;
		[DbField("min_amount", Nullable = true, NullValue = 0)]
		public decimal ActivationAmount;
		public decimal ActualAmount; // w/o DB field!
	}
	public class DbFixArticleGroups : LocalDBClassBase
	{
		[DbField("is_following_passage")]
		public int IsFollowingPassage;
		[DbField("article_id")]
		public int ArticleId;
		[DbField("articlegroup_id")]
		public int ArticleGroupId;
	}
	public class DbSubsidyConversion : LocalDBClassBase
	{
		/// <summary>
		/// Monday to Sunday are 1 to 7, and 8 to 10 name sets of days rather than single days.
		/// </summary>
		public enum WeekDays
		{
			Monday = 1,
			Tuesday = 2,
			Wednesday = 3,
			Thursday = 4,
			Friday = 5,
			Saturday = 6,
			Sunday = 7,
			WorkDays = 8,
			Weekend = 9,
			Everyday = 10
		};
		[DbField("day_of_week")]
		public WeekDays ScheduledDays;
		[DbField("start_time", Nullable = true, NullValue = 0)]
		public int StartTime;
		[DbField("end_time", Nullable = true, NullValue = 1440)]
		public int EndTime;
		[DbField("from_subsidy_id")]
		public int FromSubsidyID;
		[DbField("to_subsidy_id")]
		public int ToSubsidyID;
	}

}
