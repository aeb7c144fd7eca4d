using System.Data;
using QUAVORIX.Utilities;

namespace Plugin.PointsManagement.SharedClasses
{
	/// <summary>
	/// A prize of a points campaign (a row of point_campaign_prizes): the article it gives, its
	/// price in points and its money price.
	/// </summary>
	public class CampaignPrize
	{
		public int Id;
		public int CampaignId;
		public int ArticleId;
		public int PointsPrice;
		public decimal Price;

		/// <summary>
		/// Reads a row with the columns id, point_campaign_id, article_id, points_price and price.
		/// </summary>
		public static CampaignPrize FromDataRow(DataRow row)
		{
			return new CampaignPrize
			{
				Id = SafeConvert.ToInt32(row["id"]),
				CampaignId = SafeConvert.ToInt32(row["point_campaign_id"]),
				ArticleId = SafeConvert.ToInt32(row["article_id"]),
				PointsPrice = SafeConvert.ToInt32(row["points_price"]),
				Price = SafeConvert.ToDecimal(row["price"], null)
			};
		}
	}
}
