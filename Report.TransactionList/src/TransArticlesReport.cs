using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.TransactionList
{
    /// <summary>
    /// Right part of the transactions list: the articles of the transaction being printed
    /// (TransArticleData, narrowed by the list), with quantity, amount, VAT code, causal and
    /// whether deleted.
    /// </summary>
    public class TransArticlesReport : XtraReport
    {

        public TransArticlesReport()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Font = new Font("Calibri", 8F);
            // Texts keep 2 hundredths of an inch from their cells' sides, so a figure aligned right does not run into the next column's text.
            Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            XRTableRow titleRow = new XRTableRow();
            XRTableRow detailRow = new XRTableRow();
            XRTableRow totalRow = new XRTableRow();
            titleRow.Cells.Add(Cell("Article", 0.7));
            detailRow.Cells.Add(Field("TransArticleData.ArticleCode", 0.7, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.7));
            titleRow.Cells.Add(Cell("", 1.8));
            detailRow.Cells.Add(Field("TransArticleData.ArticleDesc", 1.8, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.8));
            titleRow.Cells.Add(Cell("Qty", 0.6));
            detailRow.Cells.Add(Field("TransArticleData.Quantity", 0.6, "{0:0.###}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.6));
            titleRow.Cells.Add(Cell("Amount", 0.8));
            detailRow.Cells.Add(Field("TransArticleData.Amount", 0.8, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.8));
            titleRow.Cells.Add(Cell("VAT", 0.4));
            detailRow.Cells.Add(Field("TransArticleData.VatCode", 0.4, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.4));
            titleRow.Cells.Add(Cell("Causal", 0.5));
            detailRow.Cells.Add(Field("TransArticleData.CausalType", 0.5, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.5));
            titleRow.Cells.Add(Cell("Deleted", 0.5));
            detailRow.Cells.Add(Field("TransArticleData.IsDeleted", 0.5, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.5));
            ReportHeaderBand pageHeader = new ReportHeaderBand { HeightF = 22F };
            // As wide as the room right of the payments: (2000 - 1087.146) tenths of a millimetre of the list, 359 hundredths of an inch here.
            pageHeader.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 0F), SizeF = new SizeF(359F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { titleRow } });
            DetailBand detail = new DetailBand { HeightF = 18F };
            detail.Controls.Add(new XRTable { SizeF = new SizeF(359F, 18F), Rows = { detailRow } });
            // Each title stands as its column's values do (figures to the right).
            for (int i = 0; i < titleRow.Cells.Count; i++) titleRow.Cells[i].TextAlignment = detailRow.Cells[i].TextAlignment;
            Bands.AddRange(new Band[] { pageHeader, detail });
            DataMember = "TransArticleData";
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
