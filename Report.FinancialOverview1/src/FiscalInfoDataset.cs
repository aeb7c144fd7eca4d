using System.Data;

namespace Report.FinancialOverview1
{
    /// <summary>
    /// Data of the fiscal information part of the financial overview: table FiscalInfoTable, one
    /// row per till with the amounts sold with and without a fiscal document, not printed, on
    /// receipts and on invoices (issued directly or from a receipt).
    /// </summary>
    public class FiscalInfoDataset : DataSet
    {
        public FiscalInfoDataset()
        {
            DataSetName = "FiscalInfoDataset";
            DataTable fiscalinfotable = Tables.Add("FiscalInfoTable");
            foreach (string column in new[] { "shop_code", "till_code", "till_description" })
            {
                fiscalinfotable.Columns.Add(column, typeof(string));
            }
            foreach (string column in new[] { "tot_fiscal", "tot_nonfiscal", "tot_notprinted", "tot_receipt", "tot_invoice", "tot_invoice_direct", "tot_invoice_indirect" })
            {
                fiscalinfotable.Columns.Add(column, typeof(decimal));
            }
        }
    }
}
