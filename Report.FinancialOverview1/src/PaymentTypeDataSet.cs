using System.Data;

namespace Report.FinancialOverview1
{
    /// <summary>
    /// Data of the payment kinds part of the financial overview: table PaymentTypeData, one row per
    /// kind of payment (cash, card ...) with the number of payments and the amount; the form writes
    /// the kind's name.
    /// </summary>
    public class PaymentTypeDataSet : DataSet
    {
        public PaymentTypeDataSet()
        {
            DataSetName = "PaymentTypeDataSet";
            DataTable paymenttypedata = Tables.Add("PaymentTypeData");
            paymenttypedata.Columns.Add("payment_type", typeof(int));
            foreach (string column in new[] { "payment_type_description" })
            {
                paymenttypedata.Columns.Add(column, typeof(string));
            }
            foreach (string column in new[] { "num_of_payment", "amount" })
            {
                paymenttypedata.Columns.Add(column, typeof(decimal));
            }
        }
    }
}
