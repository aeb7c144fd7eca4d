using System.Data;

namespace Report.FinancialOverview1.ProfitCenter
{
    /// <summary>
    /// Data of the vouchers part of the financial overview per profit center: table voucher_data,
    /// one row per voucher with transactions and amount.
    /// </summary>
    public class VouchersDataset : DataSet
    {
        public VouchersDataset()
        {
            DataSetName = "VouchersDataset";
            DataTable voucher_data = Tables.Add("voucher_data");
            foreach (string column in new[] { "voucher_code", "voucher_description" })
            {
                voucher_data.Columns.Add(column, typeof(string));
            }
            foreach (string column in new[] { "num_transactions", "sum_amounts" })
            {
                voucher_data.Columns.Add(column, typeof(decimal));
            }
        }
    }
}
