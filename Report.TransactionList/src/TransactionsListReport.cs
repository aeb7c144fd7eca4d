/*
 * Prints one row per transaction, with both subreports filtered to that transaction's id. The
 * footer total is summed straight from the dataset's article rows, not from the bound data.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;


namespace Report.TransactionList
{
    public partial class TransactionsListReport : DevExpress.XtraReports.UI.XtraReport
    {
        public TransactionsListReport()
        {
            InitializeComponent();
        }

        void subreport_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            DevExpress.XtraReports.UI.XRSubreport subreport = sender as DevExpress.XtraReports.UI.XRSubreport;
            if (subreport == null) return;
            // Set before each subreport prints, so it shows only the current transaction's rows,
            // e.g. "[TransactionId] = 42".
            subreport.ReportSource.FilterString = string.Format("[TransactionId] = {0}", GetCurrentColumnValue("TransactionId"));

        }

        private void xrcTotalAmount_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            decimal total = 0;
            foreach (TransactionsListDataset.TransArticleDataRow row in ((TransactionsListDataset)this.DataSource).TransArticleData.Rows)
            {
                // Counts an article only if it is not deleted, its transaction (if any) is not
                // deleted, and its CausalType is empty.
                if ((row.TransactionDataRow == null || !row.TransactionDataRow.IsDeleted) && !row.IsDeleted && string.IsNullOrEmpty(row.CausalType))
                {
                    total += row.Amount;
                }
                
            }
            // "N" matches the summary's {0:N} format.
            xrcTotalAmount.Text = total.ToString("N");
        }
    }
}
