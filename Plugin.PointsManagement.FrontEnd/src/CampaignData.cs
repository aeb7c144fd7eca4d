namespace Plugin.PointsManagement.SharedClasses
{
	/// <summary>
	/// A customer's figures for one points campaign, gathered from the customer's other fields.
	/// </summary>
	public class CampaignData
	{
		public int PointsBalance;
		public int ReservedPoints;
		public decimal RemainingDiscount;
	}
}
