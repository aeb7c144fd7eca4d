using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.FinancialOverview1
{
    /// <summary>
    /// Withdrawals and deposits per operator (operators_data), by kind of payment, with the totals.
    /// </summary>
    public class WithdrawalDepositReport : XtraReport
    {
        private XRLabel xrlTitle;

        public WithdrawalDepositReport()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Font = new Font("Calibri", 8F);
            xrlTitle = new XRLabel { Text = "Withdrawals and deposits" };
            XRTableRow titleRow = new XRTableRow();
            XRTableRow detailRow = new XRTableRow();
            XRTableRow totalRow = new XRTableRow();
            titleRow.Cells.Add(Cell("Operator", 0.6));
            detailRow.Cells.Add(Field("operators_data.operator_code", 0.6, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.6));
            titleRow.Cells.Add(Cell("", 1.6));
            detailRow.Cells.Add(Field("operators_data.operator_description", 1.6, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.6));
            titleRow.Cells.Add(Cell("Withdrawals", 1));
            detailRow.Cells.Add(Field("operators_data.withdrawal_amount", 1, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("operators_data.withdrawal_amount", 1, "{0:n2}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Deposits", 1));
            detailRow.Cells.Add(Field("operators_data.deposit_amount", 1, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("operators_data.deposit_amount", 1, "{0:n2}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Cards", 1));
            detailRow.Cells.Add(Field("operators_data.credit_card_withdrawal", 1, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("operators_data.credit_card_withdrawal", 1, "{0:n2}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Vouchers", 1));
            detailRow.Cells.Add(Field("operators_data.voucher_withdrawal", 1, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("operators_data.voucher_withdrawal", 1, "{0:n2}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Debitors", 1));
            detailRow.Cells.Add(Field("operators_data.debitor_withdrawal", 1, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("operators_data.debitor_withdrawal", 1, "{0:n2}", SummaryRunning.Report));
            ReportHeaderBand pageHeader = new ReportHeaderBand { HeightF = 46F };
            pageHeader.Controls.Add(xrlTitle);
            xrlTitle.LocationFloat = new PointFloat(0F, 0F);
            xrlTitle.SizeF = new SizeF(1069F, 22F);
            xrlTitle.Font = new Font("Calibri", 11F, FontStyle.Bold);
            pageHeader.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 24F), SizeF = new SizeF(1069F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { titleRow } });
            DetailBand detail = new DetailBand { HeightF = 18F };
            detail.Controls.Add(new XRTable { SizeF = new SizeF(1069F, 18F), Rows = { detailRow } });
            ReportFooterBand footer = new ReportFooterBand { HeightF = 25F };
            footer.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 3F), SizeF = new SizeF(1069F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Top, Rows = { totalRow } });
            // Each title stands as its column's values do (figures to the right).
            for (int i = 0; i < titleRow.Cells.Count; i++) titleRow.Cells[i].TextAlignment = detailRow.Cells[i].TextAlignment;
            Bands.AddRange(new Band[] { pageHeader, detail, footer });
            DataMember = "operators_data";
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
