using System.Data;

namespace Report.BestWorstCustomer
{
    /// <summary>
    /// One best or worst customer list: table CustomerData, the customers in ranking order as the
    /// query of the form returns them.
    /// </summary>
    public class BestWorstCustomerDataSet : DataSet
    {
        public BestWorstCustomerDataSet()
        {
            DataSetName = "BestWorstCustomerDataSet";
            Tables.Add("CustomerData");
        }
    }
}
