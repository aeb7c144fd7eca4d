using System.Data;

namespace Report.OrderAndDelivery.Drivers
{
    /// <summary>
    /// Data of the drivers report: drivers_data, one row per delivered transaction with its driver,
    /// times and payment, and drivers_articles_data, the articles of those transactions (tied by
    /// trans_id).
    /// </summary>
    public class DataSet2 : DataSet
    {
        public DataSet2()
        {
            DataSetName = "DataSet2";
            Tables.Add("drivers_data");
            Tables.Add("drivers_articles_data");
        }
    }
}
