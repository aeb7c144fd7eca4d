using System.Drawing;
using System.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.ProfitCentersOverview
{
    /// <summary>
    /// Profit centers overview: the selection of the form in the header (each label carrying its
    /// caption), then per profit center its activities with transactions, guests, turnover and
    /// average per guest, the center's average, and the totals.
    /// The detail lines stay hidden until the form finds activities to show.
    /// </summary>
    public class ProfitCentersOverviewReport : XtraReport
    {
        internal XRPictureBox xpbLogo;
        internal XRLabel xrlShops;
        internal XRLabel xrlTills;
        internal XRLabel xrlOperators;
        internal XRLabel xrlProfitCenters;
        internal XRLabel xrlActivities;
        internal XRLabel xrlDateRange;
        internal XRLabel xrlVisibilityCriteria;
        internal XRLabel xrlCurrency;
        internal DetailBand Detail;
        internal XRLabel xrlPrintedBy;
        internal XRLabel xrlVisibility;

        public ProfitCentersOverviewReport()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            PaperKind = PaperKind.A4;
            Margins = new Margins(50, 50, 50, 50);
            Font = new Font("Calibri", 8F);
            // Texts keep 2 hundredths of an inch from their cells' sides, so a date or figure aligned right does not run into the next column's text.
            Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            ReportHeaderBand header = new ReportHeaderBand { HeightF = 226F };
            header.Controls.Add(new XRLabel { Text = "Profit centers overview", Font = new Font("Calibri", 18F, FontStyle.Bold), SizeF = new SizeF(517F, 35F) });
            header.Controls.Add(xpbLogo = new XRPictureBox { LocationFloat = new PointFloat(527F, 0F), SizeF = new SizeF(200F, 60F), Sizing = ImageSizeMode.ZoomImage });
            string[] captions = { "", "", "", "", "", "", "", "Currency :" };
            XRLabel[] values = { xrlShops = new XRLabel(), xrlTills = new XRLabel(), xrlOperators = new XRLabel(), xrlProfitCenters = new XRLabel(), xrlActivities = new XRLabel(), xrlDateRange = new XRLabel(), xrlVisibilityCriteria = new XRLabel(), xrlCurrency = new XRLabel() };
            for (int i = 0; i < values.Length; i++)
            {
                header.Controls.Add(new XRLabel { Text = captions[i], LocationFloat = new PointFloat(0F, 45F + i * 22F), SizeF = new SizeF(150F, 20F) });
                values[i].LocationFloat = new PointFloat(150F, 45F + i * 22F);
                values[i].SizeF = new SizeF(367F, 20F);
                header.Controls.Add(values[i]);
            }
            XRTableRow titleRow = new XRTableRow();
            XRTableRow detailRow = new XRTableRow();
            XRTableRow totalRow = new XRTableRow();
            titleRow.Cells.Add(Cell("Activity", 0.7));
            detailRow.Cells.Add(Field("profitcenters_data.profit_activity_code", 0.7, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.7));
            titleRow.Cells.Add(Cell("", 2));
            detailRow.Cells.Add(Field("profitcenters_data.profit_activity_description", 2, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 2));
            titleRow.Cells.Add(Cell("Transactions", 0.9));
            detailRow.Cells.Add(Field("profitcenters_data.num_trans", 0.9, "{0:0}", SummaryRunning.None));
            totalRow.Cells.Add(Field("profitcenters_data.num_trans", 0.9, "{0:0}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Guests", 0.8));
            detailRow.Cells.Add(Field("profitcenters_data.guests", 0.8, "{0:0}", SummaryRunning.None));
            totalRow.Cells.Add(Field("profitcenters_data.guests", 0.8, "{0:0}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Turnover", 1));
            detailRow.Cells.Add(Field("profitcenters_data.total_amount", 1, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("profitcenters_data.total_amount", 1, "{0:n2}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Average", 0.9));
            detailRow.Cells.Add(Field("profitcenters_data.average_amount", 0.9, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.9));
            titleRow.Cells.Add(Cell("Center average", 1));
            detailRow.Cells.Add(Field("profitcenters_data.grouped_average_amount", 1, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1));
            PageHeaderBand pageHeader = new PageHeaderBand { HeightF = 22F };
            pageHeader.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 0F), SizeF = new SizeF(727F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { titleRow } });
            GroupHeaderBand group0 = new GroupHeaderBand { HeightF = 20F, Level = 0 };
            group0.GroupFields.Add(new GroupField("profit_code", XRColumnSortOrder.Ascending));
            XRLabel groupLabel0 = new XRLabel { LocationFloat = new PointFloat(0F, 2F), SizeF = new SizeF(727F, 18F), Font = new Font("Calibri", 9F, FontStyle.Bold) };
            groupLabel0.DataBindings.Add("Text", null, "profitcenters_data.profit_description", "Profit center {0}");
            group0.Controls.Add(groupLabel0);
            XRTableRow groupTotalRow0 = new XRTableRow();
            groupTotalRow0.Cells.Add(Cell("", 0.7));
            groupTotalRow0.Cells.Add(Cell("", 2));
            groupTotalRow0.Cells.Add(Field("profitcenters_data.num_trans", 0.9, "{0:0}", SummaryRunning.Group));
            groupTotalRow0.Cells.Add(Field("profitcenters_data.guests", 0.8, "{0:0}", SummaryRunning.Group));
            groupTotalRow0.Cells.Add(Field("profitcenters_data.total_amount", 1, "{0:n2}", SummaryRunning.Group));
            groupTotalRow0.Cells.Add(Cell("", 0.9));
            groupTotalRow0.Cells.Add(Cell("", 1));
            GroupFooterBand groupFooter0 = new GroupFooterBand { HeightF = 20F, Level = 0 };
            groupFooter0.Controls.Add(new XRTable { SizeF = new SizeF(727F, 18F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Top, Rows = { groupTotalRow0 } });
            Detail = new DetailBand { HeightF = 18F, Visible = false };
            Detail.Controls.Add(new XRTable { SizeF = new SizeF(727F, 18F), Rows = { detailRow } });
            ReportFooterBand footer = new ReportFooterBand { HeightF = 25F };
            footer.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 3F), SizeF = new SizeF(727F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Top, Rows = { totalRow } });
            PageFooterBand pageFooter = new PageFooterBand { HeightF = 25F };
            pageFooter.Controls.Add(xrlPrintedBy = new XRLabel { LocationFloat = new PointFloat(0F, 5F), SizeF = new SizeF(300F, 18F) });
            pageFooter.Controls.Add(xrlVisibility = new XRLabel { LocationFloat = new PointFloat(300F, 5F), SizeF = new SizeF(227F, 18F) });
            pageFooter.Controls.Add(new XRPageInfo { LocationFloat = new PointFloat(527F, 5F), SizeF = new SizeF(200F, 18F), TextAlignment = TextAlignment.TopRight });
            // Each title stands as its column's values do (figures to the right).
            for (int i = 0; i < titleRow.Cells.Count; i++) titleRow.Cells[i].TextAlignment = detailRow.Cells[i].TextAlignment;
            Bands.AddRange(new Band[] { new TopMarginBand { HeightF = 50F }, header, pageHeader, group0, groupFooter0, Detail, footer, pageFooter, new BottomMarginBand { HeightF = 50F } });
            DataMember = "profitcenters_data";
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
