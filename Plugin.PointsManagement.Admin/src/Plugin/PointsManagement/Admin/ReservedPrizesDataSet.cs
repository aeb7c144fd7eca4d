using System.Data;

namespace Plugin.PointsManagement.Admin
{
    /// <summary>
    /// Data of the reserved prizes report: ReservedPrizesData, one row per campaign and prize article
    /// with the number of reservations not yet collected.
    /// </summary>
    public class ReservedPrizesDataSet : DataSet
    {
        public ReservedPrizesDataSet()
        {
            DataSetName = "ReservedPrizesDataSet";
            ReservedPrizesData = Tables.Add("ReservedPrizesData");
            foreach (string name in new[] { "campaign_code", "campaign_desc", "article_code", "article_desc" })
                ReservedPrizesData.Columns.Add(name, typeof(string));
            ReservedPrizesData.Columns.Add("reserved_qty", typeof(int));
        }

        public DataTable ReservedPrizesData { get; private set; }
    }
}
