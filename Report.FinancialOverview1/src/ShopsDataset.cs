using System.Data;

namespace Report.FinancialOverview1
{
    /// <summary>
    /// Data of the shops part of the financial overview: table shops_data, one row per shop (key
    /// shop_code, so the base, payments, articles and withdrawal queries fill the same row) with
    /// its amounts by kind; the form rounds them and adds the cash to give and the net amount.
    /// </summary>
    public class ShopsDataset : DataSet
    {
        public ShopsDataset()
        {
            DataSetName = "ShopsDataset";
            DataTable shops_data = Tables.Add("shops_data");
            foreach (string column in new[] { "shop_code", "shop_description", "depwith_included_sign" })
            {
                shops_data.Columns.Add(column, typeof(string));
            }
            foreach (string column in new[] { "gross_amount", "tip_amount", "discount_amount", "net_amount", "cash_to_give", "cash_amount", "card_amount", "credit_card_amount", "voucher_amount", "debitor_amount", "digital_amount", "cheque", "cash_prepayment_amount", "other_prepayment_amount", "withdrawal_amount", "deposit_amount", "credit_card_withdrawal", "voucher_withdrawal", "debitor_withdrawal" })
            {
                shops_data.Columns.Add(column, typeof(decimal));
            }
            shops_data.PrimaryKey = new[] { shops_data.Columns["shop_code"] };
        }
    }
}
