using System.Data;

namespace Report.OrderAndDelivery.Turnover
{
    /// <summary>
    /// Data of the order and delivery turnover report: table turnover_data, the turnover per group
    /// (shop, till, operator) split by payment kind.
    /// </summary>
    public class DataSet1 : DataSet
    {
        public DataSet1()
        {
            DataSetName = "DataSet1";
            Tables.Add("turnover_data");
        }
    }
}
