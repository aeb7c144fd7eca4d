using System;

namespace Plugin.PointsManagement.SharedClasses
{
	/// <summary>
	/// A points campaign as offered to one customer: the campaign's dates and validity with the
	/// customer's balance, reserved points and remaining discount.
	/// </summary>
	public class CampaignInformation
	{
		public int Id;
		public string Description;
		public int Points;
		public int ReservedPoints;
		public decimal RemainingDiscount;
		public DateTime PointAcquisitionFrom;
		public DateTime PointAcquisitionTo;
		public DateTime PointUsageFrom;
		public DateTime PointUsageTo;
		public int PointValidityDays;
	}
}
