/*
 * Report whose bands, data bindings to the QRCodes table and styles are built by
 * InitializeComponent.
 */
using DevExpress.XtraReports.UI;

namespace Report.SetupQRCode
{
    public partial class SetupQRCodeReport : XtraReport
    {
        public SetupQRCodeReport()
        {
            // Until this runs, the internal labels and logo fields are still null.
            InitializeComponent();
        }
    }
}
