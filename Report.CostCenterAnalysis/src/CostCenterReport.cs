using System.Drawing;
using System.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.CostCenterAnalysis
{
    /// <summary>
    /// Cost center analysis: the selection of the form in the header, then the transactions grouped
    /// by cost center and by customer card, with amount and guest totals per card, per cost center
    /// and overall.
    /// </summary>
    public class CostCenterReport : XtraReport
    {
        internal XRPictureBox xpbLogo;
        internal XRLabel xrlShops;
        internal XRLabel xrlTills;
        internal XRLabel xrlOperators;
        internal XRLabel xrlDateRange;
        internal XRLabel xrlCustomer;
        internal XRLabel xrlVisibilityCriteria;
        internal XRLabel xrlPrintedBy;
        internal XRLabel xrlVisibility;

        public CostCenterReport()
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
            ReportHeaderBand header = new ReportHeaderBand { HeightF = 182F };
            header.Controls.Add(new XRLabel { Text = "Cost center analysis", Font = new Font("Calibri", 18F, FontStyle.Bold), SizeF = new SizeF(517F, 35F) });
            header.Controls.Add(xpbLogo = new XRPictureBox { LocationFloat = new PointFloat(527F, 0F), SizeF = new SizeF(200F, 60F), Sizing = ImageSizeMode.ZoomImage });
            string[] captions = { "Shops :", "Tills :", "Operators :", "Date range :", "Customer :", "Visibility :" };
            XRLabel[] values = { xrlShops = new XRLabel(), xrlTills = new XRLabel(), xrlOperators = new XRLabel(), xrlDateRange = new XRLabel(), xrlCustomer = new XRLabel(), xrlVisibilityCriteria = new XRLabel() };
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
            titleRow.Cells.Add(Cell("Date", 1.4));
            detailRow.Cells.Add(Field("CostCenterDataTable.trans_date", 1.4, "{0:g}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.4));
            titleRow.Cells.Add(Cell("Operator", 0.7));
            detailRow.Cells.Add(Field("CostCenterDataTable.operator_code", 0.7, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.7));
            titleRow.Cells.Add(Cell("", 1.5));
            detailRow.Cells.Add(Field("CostCenterDataTable.operator_description", 1.5, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.5));
            titleRow.Cells.Add(Cell("Till", 0.6));
            detailRow.Cells.Add(Field("CostCenterDataTable.till_code", 0.6, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.6));
            titleRow.Cells.Add(Cell("", 1.4));
            detailRow.Cells.Add(Field("CostCenterDataTable.till_description", 1.4, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.4));
            titleRow.Cells.Add(Cell("Guests", 0.7));
            detailRow.Cells.Add(Field("CostCenterDataTable.guests_num", 0.7, "{0:0}", SummaryRunning.None));
            totalRow.Cells.Add(Field("CostCenterDataTable.guests_num", 0.7, "{0:0}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Amount", 1));
            detailRow.Cells.Add(Field("CostCenterDataTable.total_amount", 1, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("CostCenterDataTable.total_amount", 1, "{0:n2}", SummaryRunning.Report));
            PageHeaderBand pageHeader = new PageHeaderBand { HeightF = 22F };
            pageHeader.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 0F), SizeF = new SizeF(727F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { titleRow } });
            GroupHeaderBand group0 = new GroupHeaderBand { HeightF = 20F, Level = 1 };
            group0.GroupFields.Add(new GroupField("cost_center_code", XRColumnSortOrder.Ascending));
            XRLabel groupLabel0 = new XRLabel { LocationFloat = new PointFloat(0F, 2F), SizeF = new SizeF(727F, 18F), Font = new Font("Calibri", 9F, FontStyle.Bold) };
            groupLabel0.DataBindings.Add("Text", null, "CostCenterDataTable.description", "Cost center {0}");
            group0.Controls.Add(groupLabel0);
            GroupHeaderBand group1 = new GroupHeaderBand { HeightF = 20F, Level = 0 };
            group1.GroupFields.Add(new GroupField("card_num", XRColumnSortOrder.Ascending));
            XRLabel groupLabel1 = new XRLabel { LocationFloat = new PointFloat(15F, 2F), SizeF = new SizeF(712F, 18F), Font = new Font("Calibri", 9F, FontStyle.Bold) };
            groupLabel1.DataBindings.Add("Text", null, "CostCenterDataTable.card_num", "Card {0}");
            group1.Controls.Add(groupLabel1);
            XRTableRow groupTotalRow0 = new XRTableRow();
            groupTotalRow0.Cells.Add(Cell("", 1.4));
            groupTotalRow0.Cells.Add(Cell("", 0.7));
            groupTotalRow0.Cells.Add(Cell("", 1.5));
            groupTotalRow0.Cells.Add(Cell("", 0.6));
            groupTotalRow0.Cells.Add(Cell("", 1.4));
            groupTotalRow0.Cells.Add(Field("CostCenterDataTable.guests_num", 0.7, "{0:0}", SummaryRunning.Group));
            groupTotalRow0.Cells.Add(Field("CostCenterDataTable.total_amount", 1, "{0:n2}", SummaryRunning.Group));
            GroupFooterBand groupFooter0 = new GroupFooterBand { HeightF = 20F, Level = 1 };
            groupFooter0.Controls.Add(new XRTable { SizeF = new SizeF(727F, 18F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Top, Rows = { groupTotalRow0 } });
            XRTableRow groupTotalRow1 = new XRTableRow();
            groupTotalRow1.Cells.Add(Cell("", 1.4));
            groupTotalRow1.Cells.Add(Cell("", 0.7));
            groupTotalRow1.Cells.Add(Cell("", 1.5));
            groupTotalRow1.Cells.Add(Cell("", 0.6));
            groupTotalRow1.Cells.Add(Cell("", 1.4));
            groupTotalRow1.Cells.Add(Field("CostCenterDataTable.guests_num", 0.7, "{0:0}", SummaryRunning.Group));
            groupTotalRow1.Cells.Add(Field("CostCenterDataTable.total_amount", 1, "{0:n2}", SummaryRunning.Group));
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
            DataMember = "CostCenterDataTable";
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
