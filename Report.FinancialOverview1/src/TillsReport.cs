using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.FinancialOverview1
{
    /// <summary>
    /// Tills part of the financial overview (tills_data): per till the gross, discounts, tips, net
    /// and the amounts by kind of payment, with the totals; a * by the cash marks deposits and
    /// withdrawals folded in, as xrWithdrawalLegenda explains when shown.
    /// </summary>
    public class TillsReport : XtraReport
    {
        private XRLabel xrlTitle;
        internal XRLabel xrWithdrawalLegenda;

        public TillsReport()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Font = new Font("Calibri", 8F);
            xrlTitle = new XRLabel { Text = "Tills" };
            XRTableRow titleRow = new XRTableRow();
            XRTableRow detailRow = new XRTableRow();
            XRTableRow totalRow = new XRTableRow();
            titleRow.Cells.Add(Cell("Shop", 0.4));
            detailRow.Cells.Add(Field("tills_data.shop_code", 0.4, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.4));
            titleRow.Cells.Add(Cell("Till", 0.4));
            detailRow.Cells.Add(Field("tills_data.till_code", 0.4, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.4));
            titleRow.Cells.Add(Cell("", 1.1));
            detailRow.Cells.Add(Field("tills_data.till_description", 1.1, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.1));
            titleRow.Cells.Add(Cell("Gross", 0.9));
            detailRow.Cells.Add(Field("tills_data.gross_amount", 0.9, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("tills_data.gross_amount", 0.9, "{0:n2}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Discounts", 0.8));
            detailRow.Cells.Add(Field("tills_data.discount_amount", 0.8, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("tills_data.discount_amount", 0.8, "{0:n2}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Tips", 0.7));
            detailRow.Cells.Add(Field("tills_data.tip_amount", 0.7, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("tills_data.tip_amount", 0.7, "{0:n2}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Net", 0.9));
            detailRow.Cells.Add(Field("tills_data.net_amount", 0.9, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("tills_data.net_amount", 0.9, "{0:n2}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Cash", 0.8));
            detailRow.Cells.Add(Field("tills_data.cash_amount", 0.8, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("tills_data.cash_amount", 0.8, "{0:n2}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("", 0.15));
            detailRow.Cells.Add(Field("tills_data.depwith_included_sign", 0.15, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.15));
            titleRow.Cells.Add(Cell("Cards", 0.8));
            detailRow.Cells.Add(Field("tills_data.credit_card_amount", 0.8, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("tills_data.credit_card_amount", 0.8, "{0:n2}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Vouchers", 0.8));
            detailRow.Cells.Add(Field("tills_data.voucher_amount", 0.8, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("tills_data.voucher_amount", 0.8, "{0:n2}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Cheques", 0.7));
            detailRow.Cells.Add(Field("tills_data.cheque", 0.7, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("tills_data.cheque", 0.7, "{0:n2}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Debitors", 0.8));
            detailRow.Cells.Add(Field("tills_data.debitor_amount", 0.8, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("tills_data.debitor_amount", 0.8, "{0:n2}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Digital", 0.7));
            detailRow.Cells.Add(Field("tills_data.digital_amount", 0.7, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("tills_data.digital_amount", 0.7, "{0:n2}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Cash to give", 0.9));
            detailRow.Cells.Add(Field("tills_data.cash_to_give", 0.9, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("tills_data.cash_to_give", 0.9, "{0:n2}", SummaryRunning.Report));
            ReportHeaderBand pageHeader = new ReportHeaderBand { HeightF = 70F };
            pageHeader.Controls.Add(xrlTitle);
            xrlTitle.LocationFloat = new PointFloat(0F, 0F);
            xrlTitle.SizeF = new SizeF(1069F, 22F);
            xrlTitle.Font = new Font("Calibri", 11F, FontStyle.Bold);
            pageHeader.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 48F), SizeF = new SizeF(1069F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { titleRow } });
            DetailBand detail = new DetailBand { HeightF = 18F };
            detail.Controls.Add(new XRTable { SizeF = new SizeF(1069F, 18F), Rows = { detailRow } });
            ReportFooterBand footer = new ReportFooterBand { HeightF = 45F };
            footer.Controls.Add(xrWithdrawalLegenda = new XRLabel { Text = "* Cash includes deposits and withdrawals", LocationFloat = new PointFloat(0F, 25F), SizeF = new SizeF(1069F, 18F), Visible = false });
            footer.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 3F), SizeF = new SizeF(1069F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Top, Rows = { totalRow } });
            // Each title stands as its column's values do (figures to the right).
            for (int i = 0; i < titleRow.Cells.Count; i++) titleRow.Cells[i].TextAlignment = detailRow.Cells[i].TextAlignment;
            Bands.AddRange(new Band[] { pageHeader, detail, footer });
            DataMember = "tills_data";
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
