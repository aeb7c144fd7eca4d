using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.ProfilePermissions
{
    /// <summary>
    /// Subreport of the operators report: the admin and till function permissions (operators) of
    /// one operator; the operators report narrows it to the operator being printed.
    /// </summary>
    public class OperatorPermissionsReport : XtraReport
    {

        public OperatorPermissionsReport()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Font = new Font("Calibri", 8F);
            XRTableRow titleRow = new XRTableRow();
            XRTableRow detailRow = new XRTableRow();
            XRTableRow totalRow = new XRTableRow();
            titleRow.Cells.Add(Cell("Type", 0.6));
            detailRow.Cells.Add(Field("operators.itemType", 0.6, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.6));
            titleRow.Cells.Add(Cell("Function", 1.6));
            detailRow.Cells.Add(Field("operators.function_name", 1.6, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.6));
            titleRow.Cells.Add(Cell("Description", 2.2));
            detailRow.Cells.Add(Field("operators.function_desc", 2.2, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 2.2));
            titleRow.Cells.Add(Cell("Permission", 1.2));
            detailRow.Cells.Add(Field("operators.permission_desc", 1.2, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.2));
            ReportHeaderBand pageHeader = new ReportHeaderBand { HeightF = 22F };
            pageHeader.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 0F), SizeF = new SizeF(727F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { titleRow } });
            DetailBand detail = new DetailBand { HeightF = 18F };
            detail.Controls.Add(new XRTable { SizeF = new SizeF(727F, 18F), Rows = { detailRow } });
            Bands.AddRange(new Band[] { pageHeader, detail });
            DataMember = "operators";
        }

        private static XRTableCell Cell(string text, double weight)
        {
            return new XRTableCell { Text = text, Weight = weight };
        }

        /// <summary>A cell bound to a field; a format aligns it right, a running value totals it.</summary>
        private static XRTableCell Field(string field, double weight, string format, SummaryRunning running)
        {
            XRTableCell cell = new XRTableCell { Weight = weight };
            cell.DataBindings.Add("Text", null, field, format);
            if (format != null)
            {
                cell.TextAlignment = TextAlignment.TopRight;
            }
            if (running != SummaryRunning.None)
            {
                cell.Summary = new XRSummary(running, SummaryFunc.Sum, format);
            }
            return cell;
        }
    }
}
