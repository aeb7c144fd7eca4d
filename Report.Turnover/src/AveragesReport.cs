using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.Turnover
{
    /// <summary>
    /// Part of the turnover report (TablesDetailsTable): the averages per table and per guest.
    /// </summary>
    public class AveragesReport : XtraReport
    {
        private XRLabel xrlTitle;

        public AveragesReport()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Font = new Font("Calibri", 8F);
            xrlTitle = new XRLabel { Text = "Averages" };
            XRTableRow titleRow = new XRTableRow();
            XRTableRow detailRow = new XRTableRow();
            XRTableRow totalRow = new XRTableRow();
            titleRow.Cells.Add(Cell("Per table", 1));
            detailRow.Cells.Add(Field("TablesDetailsTable.AveragePerTable", 1, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1));
            titleRow.Cells.Add(Cell("Per guest", 1));
            detailRow.Cells.Add(Field("TablesDetailsTable.AveragePerGuest", 1, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1));
            // The title stands left of the heads, in the one line the main report gives the part.
            ReportHeaderBand pageHeader = new ReportHeaderBand { HeightF = 20F };
            pageHeader.Controls.Add(xrlTitle);
            xrlTitle.LocationFloat = new PointFloat(0F, 0F);
            xrlTitle.SizeF = new SizeF(181F, 20F);
            xrlTitle.Font = new Font("Calibri", 11F, FontStyle.Bold);
            pageHeader.Controls.Add(new XRTable { LocationFloat = new PointFloat(181F, 0F), SizeF = new SizeF(546F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { titleRow } });
            DetailBand detail = new DetailBand { HeightF = 18F };
            detail.Controls.Add(new XRTable { LocationFloat = new PointFloat(181F, 0F), SizeF = new SizeF(546F, 18F), Rows = { detailRow } });
            // Each title stands as its column's values do (figures to the right).
            for (int i = 0; i < titleRow.Cells.Count; i++) titleRow.Cells[i].TextAlignment = detailRow.Cells[i].TextAlignment;
            Bands.AddRange(new Band[] { pageHeader, detail });
            DataMember = "TablesDetailsTable";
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
