using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.FinancialOverview1
{
    /// <summary>
    /// VAT part of the financial overview per bookkeeping day (vats_data_bydate): per day and VAT
    /// rate the gross, net and VAT amounts, with totals per day and overall.
    /// </summary>
    public class VatsReportByDay : XtraReport
    {
        private XRLabel xrlTitle;

        public VatsReportByDay()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Font = new Font("Calibri", 8F);
            xrlTitle = new XRLabel { Text = "VAT by day" };
            XRTableRow titleRow = new XRTableRow();
            XRTableRow detailRow = new XRTableRow();
            XRTableRow totalRow = new XRTableRow();
            titleRow.Cells.Add(Cell("VAT", 0.4));
            detailRow.Cells.Add(Field("vats_data_bydate.vat_code", 0.4, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.4));
            titleRow.Cells.Add(Cell("", 1.3));
            detailRow.Cells.Add(Field("vats_data_bydate.vat_description", 1.3, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.3));
            titleRow.Cells.Add(Cell("%", 0.4));
            detailRow.Cells.Add(Field("vats_data_bydate.vat_percent", 0.4, "{0:0.##}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.4));
            titleRow.Cells.Add(Cell("Gross", 0.9));
            detailRow.Cells.Add(Field("vats_data_bydate.gross_amount", 0.9, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("vats_data_bydate.gross_amount", 0.9, "{0:n2}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Net", 0.9));
            detailRow.Cells.Add(Field("vats_data_bydate.net_amount", 0.9, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("vats_data_bydate.net_amount", 0.9, "{0:n2}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("VAT", 0.8));
            detailRow.Cells.Add(Field("vats_data_bydate.vat_amount", 0.8, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("vats_data_bydate.vat_amount", 0.8, "{0:n2}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Net discarded", 0.9));
            detailRow.Cells.Add(Field("vats_data_bydate.net_amount_discarded", 0.9, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("vats_data_bydate.net_amount_discarded", 0.9, "{0:n2}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("VAT discarded", 0.8));
            detailRow.Cells.Add(Field("vats_data_bydate.vat_amount_discarded", 0.8, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("vats_data_bydate.vat_amount_discarded", 0.8, "{0:n2}", SummaryRunning.Report));
            ReportHeaderBand pageHeader = new ReportHeaderBand { HeightF = 46F };
            pageHeader.Controls.Add(xrlTitle);
            xrlTitle.LocationFloat = new PointFloat(0F, 0F);
            xrlTitle.SizeF = new SizeF(1069F, 22F);
            xrlTitle.Font = new Font("Calibri", 11F, FontStyle.Bold);
            pageHeader.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 24F), SizeF = new SizeF(1069F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { titleRow } });
            GroupHeaderBand group0 = new GroupHeaderBand { HeightF = 20F, Level = 0 };
            group0.GroupFields.Add(new GroupField("bookkeeping_date", XRColumnSortOrder.Ascending));
            XRLabel groupLabel0 = new XRLabel { LocationFloat = new PointFloat(0F, 2F), SizeF = new SizeF(1069F, 18F), Font = new Font("Calibri", 9F, FontStyle.Bold) };
            groupLabel0.DataBindings.Add("Text", null, "vats_data_bydate.bookkeeping_date", null);
            group0.Controls.Add(groupLabel0);
            XRTableRow groupTotalRow0 = new XRTableRow();
            groupTotalRow0.Cells.Add(Cell("", 0.4));
            groupTotalRow0.Cells.Add(Cell("", 1.3));
            groupTotalRow0.Cells.Add(Cell("", 0.4));
            groupTotalRow0.Cells.Add(Field("vats_data_bydate.gross_amount", 0.9, "{0:n2}", SummaryRunning.Group));
            groupTotalRow0.Cells.Add(Field("vats_data_bydate.net_amount", 0.9, "{0:n2}", SummaryRunning.Group));
            groupTotalRow0.Cells.Add(Field("vats_data_bydate.vat_amount", 0.8, "{0:n2}", SummaryRunning.Group));
            groupTotalRow0.Cells.Add(Field("vats_data_bydate.net_amount_discarded", 0.9, "{0:n2}", SummaryRunning.Group));
            groupTotalRow0.Cells.Add(Field("vats_data_bydate.vat_amount_discarded", 0.8, "{0:n2}", SummaryRunning.Group));
            GroupFooterBand groupFooter0 = new GroupFooterBand { HeightF = 20F, Level = 0 };
            groupFooter0.Controls.Add(new XRTable { SizeF = new SizeF(1069F, 18F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Top, Rows = { groupTotalRow0 } });
            DetailBand detail = new DetailBand { HeightF = 18F };
            detail.Controls.Add(new XRTable { SizeF = new SizeF(1069F, 18F), Rows = { detailRow } });
            ReportFooterBand footer = new ReportFooterBand { HeightF = 25F };
            footer.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 3F), SizeF = new SizeF(1069F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Top, Rows = { totalRow } });
            // Each title stands as its column's values do (figures to the right).
            for (int i = 0; i < titleRow.Cells.Count; i++) titleRow.Cells[i].TextAlignment = detailRow.Cells[i].TextAlignment;
            Bands.AddRange(new Band[] { pageHeader, group0, groupFooter0, detail, footer });
            DataMember = "vats_data_bydate";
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
