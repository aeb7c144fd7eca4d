using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.Turnover
{
    /// <summary>
    /// Part of the turnover report (PaymentsDetailsTable): the cash, cheque, voucher and currency
    /// payments with their counts.
    /// </summary>
    public class Payments1DetailsReport : XtraReport
    {
        private XRLabel xrlTitle;

        public Payments1DetailsReport()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Font = new Font("Calibri", 8F);
            xrlTitle = new XRLabel { Text = "Payments" };
            XRTableRow titleRow = new XRTableRow();
            XRTableRow detailRow = new XRTableRow();
            XRTableRow totalRow = new XRTableRow();
            titleRow.Cells.Add(Cell("Cash", 0.6));
            detailRow.Cells.Add(Field("PaymentsDetailsTable.CashCount", 0.6, "{0:0}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.6));
            titleRow.Cells.Add(Cell("", 1));
            detailRow.Cells.Add(Field("PaymentsDetailsTable.CashAmount", 1, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1));
            titleRow.Cells.Add(Cell("Cheques", 0.6));
            detailRow.Cells.Add(Field("PaymentsDetailsTable.ChequesCount", 0.6, "{0:0}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.6));
            titleRow.Cells.Add(Cell("", 1));
            detailRow.Cells.Add(Field("PaymentsDetailsTable.ChequesAmount", 1, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1));
            titleRow.Cells.Add(Cell("Vouchers", 0.6));
            detailRow.Cells.Add(Field("PaymentsDetailsTable.VouchersCount", 0.6, "{0:0}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.6));
            titleRow.Cells.Add(Cell("", 1));
            detailRow.Cells.Add(Field("PaymentsDetailsTable.VouchersAmount", 1, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1));
            titleRow.Cells.Add(Cell("Currencies", 0.6));
            detailRow.Cells.Add(Field("PaymentsDetailsTable.CurrenciesCount", 0.6, "{0:0}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.6));
            titleRow.Cells.Add(Cell("", 1));
            detailRow.Cells.Add(Field("PaymentsDetailsTable.CurrenciesAmount", 1, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1));
            ReportHeaderBand pageHeader = new ReportHeaderBand { HeightF = 46F };
            pageHeader.Controls.Add(xrlTitle);
            xrlTitle.LocationFloat = new PointFloat(0F, 0F);
            xrlTitle.SizeF = new SizeF(366F, 22F);
            xrlTitle.Font = new Font("Calibri", 11F, FontStyle.Bold);
            pageHeader.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 24F), SizeF = new SizeF(366F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { titleRow } });
            DetailBand detail = new DetailBand { HeightF = 18F };
            detail.Controls.Add(new XRTable { SizeF = new SizeF(366F, 18F), Rows = { detailRow } });
            // Each title stands as its column's values do (figures to the right).
            for (int i = 0; i < titleRow.Cells.Count; i++) titleRow.Cells[i].TextAlignment = detailRow.Cells[i].TextAlignment;
            Bands.AddRange(new Band[] { pageHeader, detail });
            DataMember = "PaymentsDetailsTable";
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
