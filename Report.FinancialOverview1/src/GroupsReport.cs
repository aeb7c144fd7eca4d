using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.FinancialOverview1
{
    /// <summary>
    /// Article groups part of the financial overview (groups_data): per group and VAT the quantity,
    /// gross, discount, taxable and VAT amounts and the shares, with the totals.
    /// </summary>
    public class GroupsReport : XtraReport
    {
        private XRLabel xrlTitle;

        public GroupsReport()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Font = new Font("Calibri", 8F);
            xrlTitle = new XRLabel { Text = "Groups" };
            XRTableRow titleRow = new XRTableRow();
            XRTableRow detailRow = new XRTableRow();
            XRTableRow totalRow = new XRTableRow();
            titleRow.Cells.Add(Cell("Group", 0.5));
            detailRow.Cells.Add(Field("groups_data.group_code", 0.5, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.5));
            titleRow.Cells.Add(Cell("", 1.5));
            detailRow.Cells.Add(Field("groups_data.group_description", 1.5, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.5));
            titleRow.Cells.Add(Cell("VAT", 0.4));
            detailRow.Cells.Add(Field("groups_data.vat_code", 0.4, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.4));
            titleRow.Cells.Add(Cell("Quantity", 0.7));
            detailRow.Cells.Add(Field("groups_data.sum_quantity", 0.7, "{0:0.###}", SummaryRunning.None));
            totalRow.Cells.Add(Field("groups_data.sum_quantity", 0.7, "{0:0.###}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Gross", 0.9));
            detailRow.Cells.Add(Field("groups_data.gross_amount", 0.9, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("groups_data.gross_amount", 0.9, "{0:n2}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("%", 0.5));
            detailRow.Cells.Add(Field("groups_data.group_percent", 0.5, "{0:0.00}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.5));
            titleRow.Cells.Add(Cell("Discount", 0.8));
            detailRow.Cells.Add(Field("groups_data.discount", 0.8, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("groups_data.discount", 0.8, "{0:n2}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Disc. %", 0.5));
            detailRow.Cells.Add(Field("groups_data.discount_percent", 0.5, "{0:0.00}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.5));
            titleRow.Cells.Add(Cell("Disc./gross %", 0.6));
            detailRow.Cells.Add(Field("groups_data.gross_discount_percent", 0.6, "{0:0.00}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.6));
            titleRow.Cells.Add(Cell("Taxable", 0.9));
            detailRow.Cells.Add(Field("groups_data.taxable_amount", 0.9, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("groups_data.taxable_amount", 0.9, "{0:n2}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("VAT", 0.8));
            detailRow.Cells.Add(Field("groups_data.vat_amount", 0.8, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("groups_data.vat_amount", 0.8, "{0:n2}", SummaryRunning.Report));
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
            DataMember = "groups_data";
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
