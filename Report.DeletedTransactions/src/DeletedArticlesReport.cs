/*
 * Builds a landscape A4 report of deleted articles with per-group count and price summaries.
 */
namespace Report.DeletedTransactions {
    public partial class DeletedArticlesReport : DevExpress.XtraReports.UI.XtraReport {
        public DeletedArticlesReport() {
            // Creates the bands, styles and field bindings the report needs before use.
            InitializeComponent();
        }
    }
}
