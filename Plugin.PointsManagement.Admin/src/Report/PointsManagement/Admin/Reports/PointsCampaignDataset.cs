using System;
using System.Data;

namespace Plugin.PointsManagement.Admin.Reports
{
    /// <summary>
    /// Data of the points campaign report: points_campaign, one row per transaction and campaign with
    /// the points gained and spent and the balance after it.
    /// </summary>
    public class PointsCampaignDataset : DataSet
    {
        public PointsCampaignDataset()
        {
            DataSetName = "PointsCampaignDataset";
            PointsCampaign = Tables.Add("points_campaign");
            foreach (string name in new[] { "campaign_code", "campaign_description", "operator_code", "operator_description", "customer_code", "customer_description", "points_card_num", "trans_num", "shop_code", "shop_description" })
                PointsCampaign.Columns.Add(name, typeof(string));
            PointsCampaign.Columns.Add("trans_date", typeof(DateTime));
            PointsCampaign.Columns.Add("points_gained", typeof(decimal));
            PointsCampaign.Columns.Add("points_spent", typeof(decimal));
            PointsCampaign.Columns.Add("points_balance", typeof(decimal));
            PointsCampaign.Columns.Add("trans_id", typeof(long));
        }

        public DataTable PointsCampaign { get; private set; }
    }
}
