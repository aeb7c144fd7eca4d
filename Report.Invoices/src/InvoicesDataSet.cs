using System.Data;

namespace Report.Invoices
{
    /// <summary>
    /// Data of the invoices report: invoice (one row, so the report prints even without invoices),
    /// invoices (invoices of tills without an invoice counter of their own) and
    /// invoices_specific_counter (invoices of tills with a shared invoice counter).
    /// </summary>
    public class InvoicesDataSet : DataSet
    {
        public InvoicesDataSet()
        {
            DataSetName = "InvoicesDataSet";
            Tables.Add("invoice");
            Tables.Add("invoices");
            Tables.Add("invoices_specific_counter");
        }
    }
}
