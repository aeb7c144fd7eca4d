using System.Data;

namespace Report.FinancialOverview1
{
    /// <summary>
    /// Data of the payments part of the financial overview: table PaymentData, one row per payment
    /// with the number of payments and the amount.
    /// </summary>
    public class PaymentDataSet : DataSet
    {
        public PaymentDataSet()
        {
            DataSetName = "PaymentDataSet";
            DataTable paymentdata = Tables.Add("PaymentData");
            foreach (string column in new[] { "payment_code", "payment_description" })
            {
                paymentdata.Columns.Add(column, typeof(string));
            }
            foreach (string column in new[] { "num_of_payment", "amount" })
            {
                paymentdata.Columns.Add(column, typeof(decimal));
            }
        }
    }
}
