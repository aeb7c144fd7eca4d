using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.SimpleList
{
    /// <summary>
    /// Subreport of the simple list: the customers (customers_data) with card, validity, company,
    /// cost center, subsidy and balances, and the balance totals.
    /// </summary>
    public class CustomersReport : XtraReport
    {
        private XRLabel xrlListTitle;

        public CustomersReport()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Font = new Font("Calibri", 8F);
            // Texts keep 2 hundredths of an inch from their cells' sides, so a date or figure aligned right does not run into the next column's text.
            Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrlListTitle = new XRLabel { Text = "Customers" };
            XRTableRow titleRow = new XRTableRow();
            XRTableRow detailRow = new XRTableRow();
            XRTableRow totalRow = new XRTableRow();
            titleRow.Cells.Add(Cell("Code", 0.6));
            detailRow.Cells.Add(Field("customers_data.code", 0.6, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.6));
            titleRow.Cells.Add(Cell("Description", 1.6));
            detailRow.Cells.Add(Field("customers_data.description", 1.6, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.6));
            titleRow.Cells.Add(Cell("Card", 0.9));
            detailRow.Cells.Add(Field("customers_data.card_num", 0.9, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.9));
            titleRow.Cells.Add(Cell("Valid from", 0.8));
            detailRow.Cells.Add(Field("customers_data.valid_from", 0.8, "{0:d}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.8));
            titleRow.Cells.Add(Cell("Valid to", 0.8));
            detailRow.Cells.Add(Field("customers_data.valid_to", 0.8, "{0:d}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.8));
            titleRow.Cells.Add(Cell("Company", 1.3));
            detailRow.Cells.Add(Field("customers_data.company", 1.3, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.3));
            titleRow.Cells.Add(Cell("Cost center", 1.2));
            detailRow.Cells.Add(Field("customers_data.cost_center", 1.2, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.2));
            titleRow.Cells.Add(Cell("Subsidy", 1.1));
            detailRow.Cells.Add(Field("customers_data.subsidy", 1.1, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.1));
            titleRow.Cells.Add(Cell("Prepaid", 0.8));
            detailRow.Cells.Add(Field("customers_data.prepay_balance", 0.8, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("customers_data.prepay_balance", 0.8, "{0:n2}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Credit", 0.8));
            detailRow.Cells.Add(Field("customers_data.credit_balance", 0.8, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("customers_data.credit_balance", 0.8, "{0:n2}", SummaryRunning.Report));
            ReportHeaderBand pageHeader = new ReportHeaderBand { HeightF = 46F };
            pageHeader.Controls.Add(xrlListTitle);
            xrlListTitle.LocationFloat = new PointFloat(0F, 0F);
            xrlListTitle.SizeF = new SizeF(727F, 22F);
            xrlListTitle.Font = new Font("Calibri", 11F, FontStyle.Bold);
            pageHeader.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 24F), SizeF = new SizeF(727F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { titleRow } });
            DetailBand detail = new DetailBand { HeightF = 18F };
            detail.Controls.Add(new XRTable { SizeF = new SizeF(727F, 18F), Rows = { detailRow } });
            ReportFooterBand footer = new ReportFooterBand { HeightF = 25F };
            footer.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 3F), SizeF = new SizeF(727F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Top, Rows = { totalRow } });
            // Each title stands as its column's values do (figures to the right).
            for (int i = 0; i < titleRow.Cells.Count; i++) titleRow.Cells[i].TextAlignment = detailRow.Cells[i].TextAlignment;
            Bands.AddRange(new Band[] { pageHeader, detail, footer });
            DataMember = "customers_data";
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
