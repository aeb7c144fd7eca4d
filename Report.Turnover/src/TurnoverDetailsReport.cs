using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.Turnover
{
    /// <summary>
    /// Part of the turnover report (TurnoverDetailsTable): the turnover, discounts, net amount,
    /// amounts in and out of the drawer without turnover, transactions and the average per
    /// transaction.
    /// </summary>
    public class TurnoverDetailsReport : XtraReport
    {
        private XRLabel xrlTitle;

        public TurnoverDetailsReport()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Font = new Font("Calibri", 8F);
            xrlTitle = new XRLabel { Text = "Turnover" };
            XRTableRow titleRow = new XRTableRow();
            XRTableRow detailRow = new XRTableRow();
            XRTableRow totalRow = new XRTableRow();
            titleRow.Cells.Add(Cell("Turnover", 1));
            detailRow.Cells.Add(Field("TurnoverDetailsTable.Turnover", 1, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1));
            titleRow.Cells.Add(Cell("Discounts", 1));
            detailRow.Cells.Add(Field("TurnoverDetailsTable.Discounts", 1, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1));
            titleRow.Cells.Add(Cell("Net", 1));
            detailRow.Cells.Add(Field("TurnoverDetailsTable.NettoAmount", 1, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1));
            titleRow.Cells.Add(Cell("In drawer, no turnover", 1.2));
            detailRow.Cells.Add(Field("TurnoverDetailsTable.InDrawerNoTurnover", 1.2, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.2));
            titleRow.Cells.Add(Cell("No drawer, no turnover", 1.2));
            detailRow.Cells.Add(Field("TurnoverDetailsTable.NoDrawerNoTurnover", 1.2, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.2));
            titleRow.Cells.Add(Cell("Transactions", 0.9));
            detailRow.Cells.Add(Field("TurnoverDetailsTable.TransactionsCount", 0.9, "{0:0}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.9));
            titleRow.Cells.Add(Cell("Average", 0.9));
            detailRow.Cells.Add(Field("TurnoverDetailsTable.AveragePerTransaction", 0.9, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.9));
            ReportHeaderBand pageHeader = new ReportHeaderBand { HeightF = 46F };
            pageHeader.Controls.Add(xrlTitle);
            xrlTitle.LocationFloat = new PointFloat(0F, 0F);
            xrlTitle.SizeF = new SizeF(276F, 22F);
            xrlTitle.Font = new Font("Calibri", 11F, FontStyle.Bold);
            pageHeader.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 24F), SizeF = new SizeF(276F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { titleRow } });
            DetailBand detail = new DetailBand { HeightF = 18F };
            detail.Controls.Add(new XRTable { SizeF = new SizeF(276F, 18F), Rows = { detailRow } });
            // Each title stands as its column's values do (figures to the right).
            for (int i = 0; i < titleRow.Cells.Count; i++) titleRow.Cells[i].TextAlignment = detailRow.Cells[i].TextAlignment;
            Bands.AddRange(new Band[] { pageHeader, detail });
            DataMember = "TurnoverDetailsTable";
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
