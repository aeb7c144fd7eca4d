using System.Data;

namespace Report.SimpleList
{
    /// <summary>
    /// Data of the customers list: table customers_data, one row per customer card with company,
    /// cost center, subsidy and balances.
    /// </summary>
    public class CustomersDataSet : DataSet
    {
        public CustomersDataSet()
        {
            DataSetName = "CustomersDataSet";
            Tables.Add("customers_data");
        }
    }
}
