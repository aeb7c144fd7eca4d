using System.Data;

namespace Report.FinancialOverview1.ProfitCenter
{
    /// <summary>
    /// Data of the tills part of the financial overview per profit center: table tills_data, one
    /// row per till, or per till and profit activity (key unique_id, so the base, payments,
    /// articles and withdrawal queries fill the same row), with its amounts by kind.
    /// </summary>
    public class TillsDataset : DataSet
    {
        public TillsDataset()
        {
            DataSetName = "TillsDataset";
            DataTable tills_data = Tables.Add("tills_data");
            tills_data.Columns.Add("till_id", typeof(long));
            foreach (string column in new[] { "unique_id", "activity_code", "activity_descr", "till_code", "till_description", "shop_code", "depwith_included_sign" })
            {
                tills_data.Columns.Add(column, typeof(string));
            }
            foreach (string column in new[] { "gross_amount", "tip_amount", "discount_amount", "net_amount", "cash_to_give", "cash_amount", "card_amount", "credit_card_amount", "voucher_amount", "debitor_amount", "digital_amount", "cheque", "cash_prepayment_amount", "other_prepayment_amount", "withdrawal_amount", "deposit_amount", "credit_card_withdrawal", "voucher_withdrawal", "debitor_withdrawal" })
            {
                tills_data.Columns.Add(column, typeof(decimal));
            }
            tills_data.PrimaryKey = new[] { tills_data.Columns["unique_id"] };
        }
    }
}
