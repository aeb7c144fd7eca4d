using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.SimpleList
{
    /// <summary>
    /// Subreport of the simple list: the articles (articles_data) with description, groups, unit,
    /// price and barcodes.
    /// </summary>
    public class ArticlesReport : XtraReport
    {
        private XRLabel xrlListTitle;

        public ArticlesReport()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Font = new Font("Calibri", 8F);
            // Texts keep 2 hundredths of an inch from their cells' sides, so a date or figure aligned right does not run into the next column's text.
            Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrlListTitle = new XRLabel { Text = "Articles" };
            XRTableRow titleRow = new XRTableRow();
            XRTableRow detailRow = new XRTableRow();
            XRTableRow totalRow = new XRTableRow();
            titleRow.Cells.Add(Cell("Code", 0.7));
            detailRow.Cells.Add(Field("articles_data.Code", 0.7, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.7));
            titleRow.Cells.Add(Cell("Description", 2));
            detailRow.Cells.Add(Field("articles_data.description", 2, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 2));
            titleRow.Cells.Add(Cell("Group A", 1.2));
            detailRow.Cells.Add(Field("articles_data.GroupA", 1.2, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.2));
            titleRow.Cells.Add(Cell("Group B", 1.2));
            detailRow.Cells.Add(Field("articles_data.GroupB", 1.2, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.2));
            titleRow.Cells.Add(Cell("Unit", 0.6));
            detailRow.Cells.Add(Field("articles_data.measure_unit", 0.6, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.6));
            titleRow.Cells.Add(Cell("VAT", 0.8));
            detailRow.Cells.Add(Field("articles_data.VAT1", 0.8, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.8));
            titleRow.Cells.Add(Cell("Valid", 0.5));
            detailRow.Cells.Add(Field("articles_data.is_valid", 0.5, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.5));
            titleRow.Cells.Add(Cell("Price", 0.8));
            detailRow.Cells.Add(Field("articles_data.price", 0.8, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.8));
            titleRow.Cells.Add(Cell("Barcodes", 1.6));
            detailRow.Cells.Add(Field("articles_data.barcode", 1.6, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.6));
            ReportHeaderBand pageHeader = new ReportHeaderBand { HeightF = 46F };
            pageHeader.Controls.Add(xrlListTitle);
            xrlListTitle.LocationFloat = new PointFloat(0F, 0F);
            xrlListTitle.SizeF = new SizeF(727F, 22F);
            xrlListTitle.Font = new Font("Calibri", 11F, FontStyle.Bold);
            pageHeader.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 24F), SizeF = new SizeF(727F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { titleRow } });
            DetailBand detail = new DetailBand { HeightF = 18F };
            detail.Controls.Add(new XRTable { SizeF = new SizeF(727F, 18F), Rows = { detailRow } });
            // Each title stands as its column's values do (figures to the right).
            for (int i = 0; i < titleRow.Cells.Count; i++) titleRow.Cells[i].TextAlignment = detailRow.Cells[i].TextAlignment;
            Bands.AddRange(new Band[] { pageHeader, detail });
            DataMember = "articles_data";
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
