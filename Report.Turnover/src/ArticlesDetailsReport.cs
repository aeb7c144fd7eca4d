using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.Turnover
{
    /// <summary>
    /// Part of the turnover report (ArticlesDetailsTable): the articles sold outside the turnover,
    /// with their total.
    /// </summary>
    public class ArticlesDetailsReport : XtraReport
    {
        private XRLabel xrlTitle;

        public ArticlesDetailsReport()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Font = new Font("Calibri", 8F);
            xrlTitle = new XRLabel { Text = "Articles not in turnover" };
            XRTableRow titleRow = new XRTableRow();
            XRTableRow detailRow = new XRTableRow();
            XRTableRow totalRow = new XRTableRow();
            titleRow.Cells.Add(Cell("Article", 2.5));
            detailRow.Cells.Add(Field("ArticlesDetailsTable.ArticleDescription", 2.5, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 2.5));
            titleRow.Cells.Add(Cell("Count", 0.8));
            detailRow.Cells.Add(Field("ArticlesDetailsTable.ArticleCount", 0.8, "{0:0}", SummaryRunning.None));
            totalRow.Cells.Add(Field("ArticlesDetailsTable.ArticleCount", 0.8, "{0:0}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Amount", 1));
            detailRow.Cells.Add(Field("ArticlesDetailsTable.ArticleAmount", 1, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("ArticlesDetailsTable.ArticleAmount", 1, "{0:n2}", SummaryRunning.Report));
            ReportHeaderBand pageHeader = new ReportHeaderBand { HeightF = 46F };
            pageHeader.Controls.Add(xrlTitle);
            xrlTitle.LocationFloat = new PointFloat(0F, 0F);
            // As wide as its place in the turnover report: 930.79 tenths of a millimetre, 366 hundredths of an inch here.
            xrlTitle.SizeF = new SizeF(366F, 22F);
            xrlTitle.Font = new Font("Calibri", 11F, FontStyle.Bold);
            pageHeader.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 24F), SizeF = new SizeF(366F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { titleRow } });
            DetailBand detail = new DetailBand { HeightF = 18F };
            detail.Controls.Add(new XRTable { SizeF = new SizeF(366F, 18F), Rows = { detailRow } });
            ReportFooterBand footer = new ReportFooterBand { HeightF = 25F };
            footer.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 3F), SizeF = new SizeF(366F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Top, Rows = { totalRow } });
            // Each title stands as its column's values do (figures to the right).
            for (int i = 0; i < titleRow.Cells.Count; i++) titleRow.Cells[i].TextAlignment = detailRow.Cells[i].TextAlignment;
            Bands.AddRange(new Band[] { pageHeader, detail, footer });
            DataMember = "ArticlesDetailsTable";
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
