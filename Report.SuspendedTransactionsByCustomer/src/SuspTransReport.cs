using System.Drawing;
using System.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.SuspendedTransactionsByCustomer
{
    /// <summary>
    /// Suspended transactions by customer: the selection of the form in the header, then per shop
    /// and till the suspended transactions with their customer, date and amount, with totals per
    /// till, per shop and overall.
    /// </summary>
    public class SuspTransReport : XtraReport
    {
        internal XRPictureBox xpbLogo;
        internal XRLabel xrlShops;
        internal XRLabel xrlTills;
        internal XRLabel xrlCustomer;
        internal XRLabel xrlPrintedBy;
        internal XRLabel xrlVisibility;

        public SuspTransReport()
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
            ReportHeaderBand header = new ReportHeaderBand { HeightF = 116F };
            header.Controls.Add(new XRLabel { Text = "Suspended transactions by customer", Font = new Font("Calibri", 18F, FontStyle.Bold), SizeF = new SizeF(517F, 35F) });
            header.Controls.Add(xpbLogo = new XRPictureBox { LocationFloat = new PointFloat(527F, 0F), SizeF = new SizeF(200F, 60F), Sizing = ImageSizeMode.ZoomImage });
            string[] captions = { "Shops :", "Tills :", "Customers :" };
            XRLabel[] values = { xrlShops = new XRLabel(), xrlTills = new XRLabel(), xrlCustomer = new XRLabel() };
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
            detailRow.Cells.Add(Field("SuspTransactions.trans_date", 1.2, "{0:g}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.2));
            titleRow.Cells.Add(Cell("Card", 1));
            detailRow.Cells.Add(Field("SuspTransactions.customer_card_num", 1, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1));
            titleRow.Cells.Add(Cell("Customer", 0.8));
            detailRow.Cells.Add(Field("SuspTransactions.customer_code", 0.8, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.8));
            titleRow.Cells.Add(Cell("", 2));
            detailRow.Cells.Add(Field("SuspTransactions.customer_description", 2, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 2));
            titleRow.Cells.Add(Cell("Amount", 1));
            detailRow.Cells.Add(Field("SuspTransactions.total_amount", 1, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("SuspTransactions.total_amount", 1, "{0:n2}", SummaryRunning.Report));
            PageHeaderBand pageHeader = new PageHeaderBand { HeightF = 22F };
            pageHeader.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 0F), SizeF = new SizeF(727F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { titleRow } });
            GroupHeaderBand group0 = new GroupHeaderBand { HeightF = 20F, Level = 1 };
            group0.GroupFields.Add(new GroupField("shop_code", XRColumnSortOrder.Ascending));
            XRLabel groupLabel0 = new XRLabel { LocationFloat = new PointFloat(0F, 2F), SizeF = new SizeF(727F, 18F), Font = new Font("Calibri", 9F, FontStyle.Bold) };
            groupLabel0.DataBindings.Add("Text", null, "SuspTransactions.shop_description", "Shop {0}");
            group0.Controls.Add(groupLabel0);
            GroupHeaderBand group1 = new GroupHeaderBand { HeightF = 20F, Level = 0 };
            group1.GroupFields.Add(new GroupField("till_code", XRColumnSortOrder.Ascending));
            XRLabel groupLabel1 = new XRLabel { LocationFloat = new PointFloat(15F, 2F), SizeF = new SizeF(712F, 18F), Font = new Font("Calibri", 9F, FontStyle.Bold) };
            groupLabel1.DataBindings.Add("Text", null, "SuspTransactions.till_description", "Till {0}");
            group1.Controls.Add(groupLabel1);
            XRTableRow groupTotalRow0 = new XRTableRow();
            groupTotalRow0.Cells.Add(Cell("", 1.2));
            groupTotalRow0.Cells.Add(Cell("", 1));
            groupTotalRow0.Cells.Add(Cell("", 0.8));
            groupTotalRow0.Cells.Add(Cell("", 2));
            groupTotalRow0.Cells.Add(Field("SuspTransactions.total_amount", 1, "{0:n2}", SummaryRunning.Group));
            GroupFooterBand groupFooter0 = new GroupFooterBand { HeightF = 20F, Level = 1 };
            groupFooter0.Controls.Add(new XRTable { SizeF = new SizeF(727F, 18F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Top, Rows = { groupTotalRow0 } });
            XRTableRow groupTotalRow1 = new XRTableRow();
            groupTotalRow1.Cells.Add(Cell("", 1.2));
            groupTotalRow1.Cells.Add(Cell("", 1));
            groupTotalRow1.Cells.Add(Cell("", 0.8));
            groupTotalRow1.Cells.Add(Cell("", 2));
            groupTotalRow1.Cells.Add(Field("SuspTransactions.total_amount", 1, "{0:n2}", SummaryRunning.Group));
            GroupFooterBand groupFooter1 = new GroupFooterBand { HeightF = 20F, Level = 0 };
            groupFooter1.Controls.Add(new XRTable { SizeF = new SizeF(727F, 18F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Top, Rows = { groupTotalRow1 } });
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
            Bands.AddRange(new Band[] { new TopMarginBand { HeightF = 50F }, header, pageHeader, group0, group1, groupFooter0, groupFooter1, detail, footer, pageFooter, new BottomMarginBand { HeightF = 50F } });
            DataMember = "SuspTransactions";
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
