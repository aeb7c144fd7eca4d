/*
 * Declares a landscape A4 report whose header, parameter panel, sixteen stacked subreports and
 * page footer are all built by InitializeComponent in the designer partial.
 */
using DevExpress.XtraReports.UI;
using System.Data.SqlClient;
using DevExpress.XtraPrinting;
using System.Drawing.Printing;
using System.Data.Common;
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData;
using QUAVORIX.DbHelper;

namespace Report.FinancialOverview1
{
    public partial class MainReport : DevExpress.XtraReports.UI.XtraReport
    {
        public MainReport()
        {
            // Must run first, because every band, subreport, label and style field stays null
            // until this call assigns it.
            InitializeComponent();

        }

    }
}
