/*
 * Landscape A4 turnover report, grouped by group_id with per-group sums, all laid out by
 * InitializeComponent.
 */
namespace Report.OrderAndDelivery.Turnover
{
    public partial class TurnoverReport : DevExpress.XtraReports.UI.XtraReport
    {
        public TurnoverReport()
        {
            InitializeComponent();
        }
    }
}
