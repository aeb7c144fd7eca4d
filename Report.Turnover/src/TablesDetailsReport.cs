using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.Turnover
{
    /// <summary>
    /// Part of the turnover report (TablesDetailsTable): the closed and open tables with their
    /// amounts, the guests and the averages per table and per guest.
    /// </summary>
    public class TablesDetailsReport : XtraReport
    {
        private XRLabel xrlTitle;

        public TablesDetailsReport()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Font = new Font("Calibri", 8F);
            xrlTitle = new XRLabel { Text = "Tables" };
            XRTableRow titleRow = new XRTableRow();
            XRTableRow detailRow = new XRTableRow();
            XRTableRow totalRow = new XRTableRow();
            titleRow.Cells.Add(Cell("Closed tables", 0.9));
            detailRow.Cells.Add(Field("TablesDetailsTable.ClosedTablesCount", 0.9, "{0:0}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.9));
            titleRow.Cells.Add(Cell("Amount", 1));
            detailRow.Cells.Add(Field("TablesDetailsTable.ClosedTablesAmount", 1, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1));
            titleRow.Cells.Add(Cell("Open tables", 0.9));
            detailRow.Cells.Add(Field("TablesDetailsTable.OpenTablesCount", 0.9, "{0:0}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.9));
            titleRow.Cells.Add(Cell("Amount", 1));
            detailRow.Cells.Add(Field("TablesDetailsTable.OpenTablesAmount", 1, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1));
            titleRow.Cells.Add(Cell("Guests", 0.8));
            detailRow.Cells.Add(Field("TablesDetailsTable.GuestsCount", 0.8, "{0:0}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.8));
            titleRow.Cells.Add(Cell("Per table", 0.9));
            detailRow.Cells.Add(Field("TablesDetailsTable.AveragePerTable", 0.9, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.9));
            titleRow.Cells.Add(Cell("Per guest", 0.9));
            detailRow.Cells.Add(Field("TablesDetailsTable.AveragePerGuest", 0.9, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.9));
            ReportHeaderBand pageHeader = new ReportHeaderBand { HeightF = 46F };
            pageHeader.Controls.Add(xrlTitle);
            xrlTitle.LocationFloat = new PointFloat(0F, 0F);
            // As wide as its place in the turnover report: 700 tenths of a millimetre, 276 hundredths of an inch here.
            xrlTitle.SizeF = new SizeF(276F, 22F);
            xrlTitle.Font = new Font("Calibri", 11F, FontStyle.Bold);
            pageHeader.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 24F), SizeF = new SizeF(276F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { titleRow } });
            DetailBand detail = new DetailBand { HeightF = 18F };
            detail.Controls.Add(new XRTable { SizeF = new SizeF(276F, 18F), Rows = { detailRow } });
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
