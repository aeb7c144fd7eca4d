using System.Drawing;
using System.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.WithdrawalTrans
{
    /// <summary>
    /// Withdrawals and deposits: the selection of the form in the header, then the withdrawal and
    /// deposit transactions (Withdrawal_data) per kind, each followed by its lines per payment
    /// kind, with totals per kind and overall.
    /// </summary>
    public class WithdrawalReport : XtraReport
    {
        internal XRPictureBox xpbLogo;
        internal XRLabel xrlShops;
        internal XRLabel xrlTills;
        internal XRLabel xrlOperators;
        internal XRLabel xrlDateRange;
        internal XRLabel xrlTimeFrame;
        internal XRLabel xrlVisibilityCriteria;
        internal XRLabel xrlCurrency;
        internal DetailReportBand DetailReport;
        internal XRLabel xrlPrintedBy;
        internal XRLabel xrlVisibility;

        public WithdrawalReport()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Landscape = true;
            PaperKind = PaperKind.A4;
            Margins = new Margins(50, 50, 50, 50);
            Font = new Font("Calibri", 8F);
            // Texts keep 2 hundredths of an inch from their cells' sides, so a date or figure aligned right does not run into the next column's text.
            Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            ReportHeaderBand header = new ReportHeaderBand { HeightF = 204F };
            header.Controls.Add(new XRLabel { Text = "Withdrawals and deposits", Font = new Font("Calibri", 18F, FontStyle.Bold), SizeF = new SizeF(859F, 35F) });
            header.Controls.Add(xpbLogo = new XRPictureBox { LocationFloat = new PointFloat(869F, 0F), SizeF = new SizeF(200F, 60F), Sizing = ImageSizeMode.ZoomImage });
            string[] captions = { "Shops :", "Tills :", "Operators :", "Date range :", "Time frame :", "Visibility :", "Currency :" };
            XRLabel[] values = { xrlShops = new XRLabel(), xrlTills = new XRLabel(), xrlOperators = new XRLabel(), xrlDateRange = new XRLabel(), xrlTimeFrame = new XRLabel(), xrlVisibilityCriteria = new XRLabel(), xrlCurrency = new XRLabel() };
            for (int i = 0; i < values.Length; i++)
            {
                header.Controls.Add(new XRLabel { Text = captions[i], LocationFloat = new PointFloat(0F, 45F + i * 22F), SizeF = new SizeF(150F, 20F) });
                values[i].LocationFloat = new PointFloat(150F, 45F + i * 22F);
                values[i].SizeF = new SizeF(709F, 20F);
                header.Controls.Add(values[i]);
            }
            XRTableRow titleRow = new XRTableRow();
            XRTableRow detailRow = new XRTableRow();
            XRTableRow totalRow = new XRTableRow();
            titleRow.Cells.Add(Cell("Date", 1.1));
            detailRow.Cells.Add(Field("Withdrawal_data.date_wdt", 1.1, "{0:g}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.1));
            titleRow.Cells.Add(Cell("Number", 0.6));
            detailRow.Cells.Add(Field("Withdrawal_data.num_wdt", 0.6, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.6));
            titleRow.Cells.Add(Cell("Shop", 1.2));
            detailRow.Cells.Add(Field("Withdrawal_data.description_s", 1.2, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.2));
            titleRow.Cells.Add(Cell("Till", 1.2));
            detailRow.Cells.Add(Field("Withdrawal_data.description_c", 1.2, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.2));
            titleRow.Cells.Add(Cell("Operator", 1.3));
            detailRow.Cells.Add(Field("Withdrawal_data.description_o", 1.3, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.3));
            titleRow.Cells.Add(Cell("Withdrawal", 1.5));
            detailRow.Cells.Add(Field("Withdrawal_data.description_wd", 1.5, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.5));
            titleRow.Cells.Add(Cell("Comment", 2));
            detailRow.Cells.Add(Field("Withdrawal_data.comment_wdt", 2, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 2));
            titleRow.Cells.Add(Cell("Amount", 1));
            detailRow.Cells.Add(Field("Withdrawal_data.amount_wdt", 1, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("Withdrawal_data.amount_wdt", 1, "{0:n2}", SummaryRunning.Report));
            PageHeaderBand pageHeader = new PageHeaderBand { HeightF = 22F };
            pageHeader.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 0F), SizeF = new SizeF(1069F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { titleRow } });
            GroupHeaderBand group0 = new GroupHeaderBand { HeightF = 20F, Level = 0 };
            group0.GroupFields.Add(new GroupField("type_wdt", XRColumnSortOrder.Ascending));
            XRLabel groupLabel0 = new XRLabel { LocationFloat = new PointFloat(0F, 2F), SizeF = new SizeF(1069F, 18F), Font = new Font("Calibri", 9F, FontStyle.Bold) };
            groupLabel0.DataBindings.Add("Text", null, "Withdrawal_data.type_wdt", null);
            group0.Controls.Add(groupLabel0);
            XRTableRow groupTotalRow0 = new XRTableRow();
            groupTotalRow0.Cells.Add(Cell("", 1.1));
            groupTotalRow0.Cells.Add(Cell("", 0.6));
            groupTotalRow0.Cells.Add(Cell("", 1.2));
            groupTotalRow0.Cells.Add(Cell("", 1.2));
            groupTotalRow0.Cells.Add(Cell("", 1.3));
            groupTotalRow0.Cells.Add(Cell("", 1.5));
            groupTotalRow0.Cells.Add(Cell("", 2));
            groupTotalRow0.Cells.Add(Field("Withdrawal_data.amount_wdt", 1, "{0:n2}", SummaryRunning.Group));
            GroupFooterBand groupFooter0 = new GroupFooterBand { HeightF = 20F, Level = 0 };
            groupFooter0.Controls.Add(new XRTable { SizeF = new SizeF(1069F, 18F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Top, Rows = { groupTotalRow0 } });
            DetailBand detail = new DetailBand { HeightF = 18F };
            detail.Controls.Add(new XRTable { SizeF = new SizeF(1069F, 18F), Rows = { detailRow } });
            ReportFooterBand footer = new ReportFooterBand { HeightF = 25F };
            footer.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 3F), SizeF = new SizeF(1069F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Top, Rows = { totalRow } });
            DetailReport = new DetailReportBand { DataMember = "Withdrawal_data.Withdrawal_data_withdrawal_trans_item", Level = 0 };
            XRTableRow DetailReportTitles = new XRTableRow();
            XRTableRow DetailReportValues = new XRTableRow();
            XRTableRow DetailReportTotals = new XRTableRow();
            DetailReportTitles.Cells.Add(Cell("Payment", 2));
            DetailReportValues.Cells.Add(Field("Withdrawal_data.Withdrawal_data_withdrawal_trans_item.payment_desc", 2, null, SummaryRunning.None));
            DetailReportTotals.Cells.Add(Cell("", 2));
            DetailReportTitles.Cells.Add(Cell("Quantity", 0.8));
            DetailReportValues.Cells.Add(Field("Withdrawal_data.Withdrawal_data_withdrawal_trans_item.quantity", 0.8, "{0:0.###}", SummaryRunning.None));
            DetailReportTotals.Cells.Add(Cell("", 0.8));
            DetailReportTitles.Cells.Add(Cell("Value", 1));
            DetailReportValues.Cells.Add(Field("Withdrawal_data.Withdrawal_data_withdrawal_trans_item.value", 1, "{0:n2}", SummaryRunning.None));
            DetailReportTotals.Cells.Add(Cell("", 1));
            GroupHeaderBand DetailReportHeader = new GroupHeaderBand { HeightF = 50F };
            DetailReportHeader.Controls.Add(new XRLabel { Text = "", LocationFloat = new PointFloat(0F, 5F), SizeF = new SizeF(1069F, 22F), Font = new Font("Calibri", 11F, FontStyle.Bold) });
            DetailReportHeader.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 28F), SizeF = new SizeF(1069F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { DetailReportTitles } });
            DetailBand DetailReportDetail = new DetailBand { HeightF = 18F };
            DetailReportDetail.Controls.Add(new XRTable { SizeF = new SizeF(1069F, 18F), Rows = { DetailReportValues } });
            GroupFooterBand DetailReportFooter = new GroupFooterBand { HeightF = 22F };
            DetailReportFooter.Controls.Add(new XRTable { SizeF = new SizeF(1069F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Top, Rows = { DetailReportTotals } });
            DetailReport.Bands.AddRange(new Band[] { DetailReportHeader, DetailReportDetail, DetailReportFooter });
            PageFooterBand pageFooter = new PageFooterBand { HeightF = 25F };
            pageFooter.Controls.Add(xrlPrintedBy = new XRLabel { LocationFloat = new PointFloat(0F, 5F), SizeF = new SizeF(300F, 18F) });
            pageFooter.Controls.Add(xrlVisibility = new XRLabel { LocationFloat = new PointFloat(300F, 5F), SizeF = new SizeF(569F, 18F) });
            pageFooter.Controls.Add(new XRPageInfo { LocationFloat = new PointFloat(869F, 5F), SizeF = new SizeF(200F, 18F), TextAlignment = TextAlignment.TopRight });
            // Each title stands as its column's values do (figures to the right).
            for (int i = 0; i < titleRow.Cells.Count; i++) titleRow.Cells[i].TextAlignment = detailRow.Cells[i].TextAlignment;
            for (int i = 0; i < DetailReportTitles.Cells.Count; i++) DetailReportTitles.Cells[i].TextAlignment = DetailReportValues.Cells[i].TextAlignment;
            Bands.AddRange(new Band[] { new TopMarginBand { HeightF = 50F }, header, pageHeader, group0, groupFooter0, detail, footer, DetailReport, pageFooter, new BottomMarginBand { HeightF = 50F } });
            DataMember = "Withdrawal_data";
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
