using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.DeletedTransactions
{
    /// <summary>
    /// Subreport of the reversal (storno) transactions (StornoTransactions), one line each, with
    /// the total amount.
    /// </summary>
    public class StornoReport : XtraReport
    {

        public StornoReport()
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
            titleRow.Cells.Add(Cell("Date", 1.2));
            detailRow.Cells.Add(Field("StornoTransactions.trans_date", 1.2, "{0:g}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.2));
            titleRow.Cells.Add(Cell("Trans.", 0.6));
            detailRow.Cells.Add(Field("StornoTransactions.trans_num", 0.6, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.6));
            titleRow.Cells.Add(Cell("Shop", 0.6));
            detailRow.Cells.Add(Field("StornoTransactions.shop_code", 0.6, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.6));
            titleRow.Cells.Add(Cell("", 1.2));
            detailRow.Cells.Add(Field("StornoTransactions.shop_description", 1.2, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.2));
            titleRow.Cells.Add(Cell("Till", 0.6));
            detailRow.Cells.Add(Field("StornoTransactions.till_code", 0.6, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.6));
            titleRow.Cells.Add(Cell("", 1.2));
            detailRow.Cells.Add(Field("StornoTransactions.till_description", 1.2, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.2));
            titleRow.Cells.Add(Cell("Operator", 1.3));
            detailRow.Cells.Add(Field("StornoTransactions.operator_description", 1.3, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.3));
            titleRow.Cells.Add(Cell("Card", 0.9));
            detailRow.Cells.Add(Field("StornoTransactions.card_num", 0.9, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.9));
            titleRow.Cells.Add(Cell("Price level", 1.1));
            detailRow.Cells.Add(Field("StornoTransactions.pricelevel_desc", 1.1, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.1));
            titleRow.Cells.Add(Cell("Amount", 0.9));
            detailRow.Cells.Add(Field("StornoTransactions.amount", 0.9, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("StornoTransactions.amount", 0.9, "{0:n2}", SummaryRunning.Report));
            ReportHeaderBand pageHeader = new ReportHeaderBand { HeightF = 22F };
            pageHeader.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 0F), SizeF = new SizeF(1069F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { titleRow } });
            DetailBand detail = new DetailBand { HeightF = 18F };
            detail.Controls.Add(new XRTable { SizeF = new SizeF(1069F, 18F), Rows = { detailRow } });
            ReportFooterBand footer = new ReportFooterBand { HeightF = 25F };
            footer.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 3F), SizeF = new SizeF(1069F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Top, Rows = { totalRow } });
            // Each title stands as its column's values do (figures to the right).
            for (int i = 0; i < titleRow.Cells.Count; i++) titleRow.Cells[i].TextAlignment = detailRow.Cells[i].TextAlignment;
            Bands.AddRange(new Band[] { pageHeader, detail, footer });
            DataMember = "StornoTransactions";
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
