/*
 * Landscape A4 report stacking four CustomerReport subreports under a filter-summary page header.
 */
using DevExpress.XtraReports.UI;

namespace Report.BestWorstCustomer
{
    public partial class MainReport : XtraReport
    {
        public MainReport()
        {
            // Builds every band, subreport and style defined in the designer partial.
            InitializeComponent();
        }
    }
}
