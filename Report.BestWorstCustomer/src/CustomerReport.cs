using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.BestWorstCustomer
{
    /// <summary>
    /// One list of the best/worst customers report (CustomerData of a BestWorstCustomerDataSet):
    /// the list title the form writes into xrListType, then one line per customer with amounts,
    /// pieces and averages, and the list totals.
    /// </summary>
    public class CustomerReport : XtraReport
    {
        internal XRLabel xrListType;

        public CustomerReport()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Font = new Font("Calibri", 8F);
            xrListType = new XRLabel();
            XRTableRow titleRow = new XRTableRow();
            XRTableRow detailRow = new XRTableRow();
            XRTableRow totalRow = new XRTableRow();
            titleRow.Cells.Add(Cell("Customer", 0.8));
            detailRow.Cells.Add(Field("CustomerData.code", 0.8, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.8));
            titleRow.Cells.Add(Cell("Description", 2.5));
            detailRow.Cells.Add(Field("CustomerData.description", 2.5, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 2.5));
            titleRow.Cells.Add(Cell("Gross amount", 1));
            detailRow.Cells.Add(Field("CustomerData.amount_sold", 1, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("CustomerData.amount_sold", 1, "{0:n2}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Net amount", 1));
            detailRow.Cells.Add(Field("CustomerData.amount_net", 1, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("CustomerData.amount_net", 1, "{0:n2}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Pieces sold", 0.8));
            detailRow.Cells.Add(Field("CustomerData.pieces_sold", 0.8, "{0:0.###}", SummaryRunning.None));
            totalRow.Cells.Add(Field("CustomerData.pieces_sold", 0.8, "{0:0.###}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Average price", 0.9));
            detailRow.Cells.Add(Field("CustomerData.average_price", 0.9, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.9));
            titleRow.Cells.Add(Cell("Discounted amount", 1));
            detailRow.Cells.Add(Field("CustomerData.amount_discounted", 1, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("CustomerData.amount_discounted", 1, "{0:n2}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Average discount", 0.9));
            detailRow.Cells.Add(Field("CustomerData.average_discount", 0.9, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.9));
            ReportHeaderBand pageHeader = new ReportHeaderBand { HeightF = 46F };
            pageHeader.Controls.Add(xrListType);
            xrListType.LocationFloat = new PointFloat(0F, 0F);
            xrListType.SizeF = new SizeF(727F, 22F);
            xrListType.Font = new Font("Calibri", 11F, FontStyle.Bold);
            pageHeader.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 24F), SizeF = new SizeF(727F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { titleRow } });
            DetailBand detail = new DetailBand { HeightF = 18F };
            detail.Controls.Add(new XRTable { SizeF = new SizeF(727F, 18F), Rows = { detailRow } });
            ReportFooterBand footer = new ReportFooterBand { HeightF = 25F };
            footer.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 3F), SizeF = new SizeF(727F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Top, Rows = { totalRow } });
            // Each title stands as its column's values do (figures to the right).
            for (int i = 0; i < titleRow.Cells.Count; i++) titleRow.Cells[i].TextAlignment = detailRow.Cells[i].TextAlignment;
            Bands.AddRange(new Band[] { pageHeader, detail, footer });
            DataMember = "CustomerData";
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
