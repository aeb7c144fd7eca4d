using System;
using System.Data;

namespace Plugin.PointsManagement.Admin
{
    /// <summary>
    /// Data of the points balance report: PointsBalanceData, one row per card and campaign with the
    /// points left, the points reserved for prizes and the discount still to spend.
    /// </summary>
    public class PointsBalanceDataSet : DataSet
    {
        public PointsBalanceDataSet()
        {
            DataSetName = "PointsBalanceDataSet";
            PointsBalanceData = Tables.Add("PointsBalanceData");
            foreach (string name in new[] { "card_num", "customer_description", "point_campaign_code", "point_campaign_description", "visibility_code", "visibility_description" })
                PointsBalanceData.Columns.Add(name, typeof(string));
            PointsBalanceData.Columns.Add("last_transaction_date", typeof(DateTime));
            PointsBalanceData.Columns.Add("points", typeof(decimal));
            PointsBalanceData.Columns.Add("reserved_points", typeof(decimal));
            PointsBalanceData.Columns.Add("remaining_discount", typeof(decimal));
        }

        public DataTable PointsBalanceData { get; private set; }
    }
}
