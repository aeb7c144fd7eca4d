using System.Drawing;
using System.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.DailyTurnover
{
    /// <summary>
    /// Daily turnover: the selection of the form in the header, then per shop one line per
    /// bookkeeping day (days without sales included) with the number of transactions, the turnover
    /// and the average, with totals per shop and overall.
    /// </summary>
    public class DailyTurnoverReport : XtraReport
    {
        internal XRPictureBox xpbLogo;
        internal XRLabel xrlShops;
        internal XRLabel xrlPeriod;
        internal XRLabel xrlVisibilityCriterium;
        internal XRLabel xrlCurrency;
        internal XRLabel xrlPrintedBy;
        internal XRLabel xrlVisibility;

        public DailyTurnoverReport()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            PaperKind = PaperKind.A4;
            Margins = new Margins(50, 50, 50, 50);
            Font = new Font("Calibri", 8F);
            // Texts keep 2 hundredths of an inch from their cells' sides, so a figure aligned right does not run into the next column's text.
            Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            ReportHeaderBand header = new ReportHeaderBand { HeightF = 138F };
            header.Controls.Add(new XRLabel { Text = "Daily turnover", Font = new Font("Calibri", 18F, FontStyle.Bold), SizeF = new SizeF(517F, 35F) });
            header.Controls.Add(xpbLogo = new XRPictureBox { LocationFloat = new PointFloat(527F, 0F), SizeF = new SizeF(200F, 60F), Sizing = ImageSizeMode.ZoomImage });
            string[] captions = { "Shops :", "Period :", "Visibility :", "Currency :" };
            XRLabel[] values = { xrlShops = new XRLabel(), xrlPeriod = new XRLabel(), xrlVisibilityCriterium = new XRLabel(), xrlCurrency = new XRLabel() };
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
            titleRow.Cells.Add(Cell("Date", 1.2));
            detailRow.Cells.Add(Field("Transactions.BookkeepingDate", 1.2, "{0:d}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.2));
            titleRow.Cells.Add(Cell("Day", 1.2));
            detailRow.Cells.Add(Field("Transactions.WeekDay", 1.2, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.2));
            titleRow.Cells.Add(Cell("Transactions", 1));
            detailRow.Cells.Add(Field("Transactions.TransactionCount", 1, "{0:0}", SummaryRunning.None));
            totalRow.Cells.Add(Field("Transactions.TransactionCount", 1, "{0:0}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Turnover", 1.2));
            detailRow.Cells.Add(Field("Transactions.TotalAmount", 1.2, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("Transactions.TotalAmount", 1.2, "{0:n2}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Average", 1));
            detailRow.Cells.Add(Field("Transactions.AverageAmount", 1, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1));
            PageHeaderBand pageHeader = new PageHeaderBand { HeightF = 22F };
            pageHeader.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 0F), SizeF = new SizeF(727F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { titleRow } });
            GroupHeaderBand group0 = new GroupHeaderBand { HeightF = 20F, Level = 0 };
            group0.GroupFields.Add(new GroupField("ShopCode", XRColumnSortOrder.Ascending));
            XRLabel groupLabel0 = new XRLabel { LocationFloat = new PointFloat(0F, 2F), SizeF = new SizeF(727F, 18F), Font = new Font("Calibri", 9F, FontStyle.Bold) };
            groupLabel0.DataBindings.Add("Text", null, "Transactions.ShopDescription", "Shop {0}");
            group0.Controls.Add(groupLabel0);
            XRTableRow groupTotalRow0 = new XRTableRow();
            groupTotalRow0.Cells.Add(Cell("", 1.2));
            groupTotalRow0.Cells.Add(Cell("", 1.2));
            groupTotalRow0.Cells.Add(Field("Transactions.TransactionCount", 1, "{0:0}", SummaryRunning.Group));
            groupTotalRow0.Cells.Add(Field("Transactions.TotalAmount", 1.2, "{0:n2}", SummaryRunning.Group));
            groupTotalRow0.Cells.Add(Cell("", 1));
            GroupFooterBand groupFooter0 = new GroupFooterBand { HeightF = 20F, Level = 0 };
            groupFooter0.Controls.Add(new XRTable { SizeF = new SizeF(727F, 18F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Top, Rows = { groupTotalRow0 } });
            DetailBand detail = new DetailBand { HeightF = 18F };
            detail.Controls.Add(new XRTable { SizeF = new SizeF(727F, 18F), Rows = { detailRow } });
            ReportFooterBand footer = new ReportFooterBand { HeightF = 25F };
            footer.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 3F), SizeF = new SizeF(727F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Top, Rows = { totalRow } });
            PageFooterBand pageFooter = new PageFooterBand { HeightF = 25F };
            pageFooter.Controls.Add(xrlPrintedBy = new XRLabel { LocationFloat = new PointFloat(0F, 5F), SizeF = new SizeF(300F, 18F) });
            pageFooter.Controls.Add(xrlVisibility = new XRLabel { LocationFloat = new PointFloat(300F, 5F), SizeF = new SizeF(227F, 18F) });
            pageFooter.Controls.Add(new XRPageInfo { LocationFloat = new PointFloat(527F, 5F), SizeF = new SizeF(200F, 18F), TextAlignment = TextAlignment.TopRight });
            // Each title stands as its column's values do (figures to the right).
            for (int i = 0; i < titleRow.Cells.Count; i++) titleRow.Cells[i].TextAlignment = detailRow.Cells[i].TextAlignment;
            Bands.AddRange(new Band[] { new TopMarginBand { HeightF = 50F }, header, pageHeader, group0, groupFooter0, detail, footer, pageFooter, new BottomMarginBand { HeightF = 50F } });
            DataMember = "Transactions";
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
