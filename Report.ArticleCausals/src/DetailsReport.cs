using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.ArticleCausals
{
    /// <summary>
    /// Subreport of the offered and discarded articles per transaction (details_data, sorted by
    /// shop, till and date by the form), with totals at the end.
    /// </summary>
    public class DetailsReport : XtraReport
    {

        public DetailsReport()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Font = new Font("Calibri", 8F);
            // Texts keep 2 hundredths of an inch from their cells' sides, so a date or figure aligned right does not run into the next column's text.
            Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            XRTableRow titleRow = new XRTableRow();
            XRTableRow detailRow = new XRTableRow();
            XRTableRow totalRow = new XRTableRow();
            titleRow.Cells.Add(Cell("Shop", 0.7));
            detailRow.Cells.Add(Field("details_data.shop_code", 0.7, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.7));
            titleRow.Cells.Add(Cell("Till", 0.7));
            detailRow.Cells.Add(Field("details_data.till_code", 0.7, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.7));
            titleRow.Cells.Add(Cell("Trans.", 0.7));
            detailRow.Cells.Add(Field("details_data.trans_num", 0.7, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.7));
            titleRow.Cells.Add(Cell("Date", 1.5));
            detailRow.Cells.Add(Field("details_data.trans_date", 1.5, "{0:g}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.5));
            titleRow.Cells.Add(Cell("Operator", 1.4));
            detailRow.Cells.Add(Field("details_data.operator_description", 1.4, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.4));
            titleRow.Cells.Add(Cell("Causal", 1.4));
            detailRow.Cells.Add(Field("details_data.causal_description", 1.4, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.4));
            titleRow.Cells.Add(Cell("Offer qty", 0.8));
            detailRow.Cells.Add(Field("details_data.offer_quantity", 0.8, "{0:0.###}", SummaryRunning.None));
            totalRow.Cells.Add(Field("details_data.offer_quantity", 0.8, "{0:0.###}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Offer amount", 1));
            detailRow.Cells.Add(Field("details_data.offer_amount", 1, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("details_data.offer_amount", 1, "{0:n2}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Discard qty", 0.8));
            detailRow.Cells.Add(Field("details_data.discard_quantity", 0.8, "{0:0.###}", SummaryRunning.None));
            totalRow.Cells.Add(Field("details_data.discard_quantity", 0.8, "{0:0.###}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Discard amount", 1));
            detailRow.Cells.Add(Field("details_data.discard_amount", 1, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("details_data.discard_amount", 1, "{0:n2}", SummaryRunning.Report));
            ReportHeaderBand pageHeader = new ReportHeaderBand { HeightF = 22F };
            pageHeader.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 0F), SizeF = new SizeF(727F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { titleRow } });
            DetailBand detail = new DetailBand { HeightF = 18F };
            detail.Controls.Add(new XRTable { SizeF = new SizeF(727F, 18F), Rows = { detailRow } });
            ReportFooterBand footer = new ReportFooterBand { HeightF = 25F };
            footer.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 3F), SizeF = new SizeF(727F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Top, Rows = { totalRow } });
            // Each title stands as its column's values do (figures to the right).
            for (int i = 0; i < titleRow.Cells.Count; i++) titleRow.Cells[i].TextAlignment = detailRow.Cells[i].TextAlignment;
            Bands.AddRange(new Band[] { pageHeader, detail, footer });
            DataMember = "details_data";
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
