using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.FinancialOverview1
{
    /// <summary>
    /// Fiscal information per till (FiscalInfoTable): amounts with and without a fiscal document,
    /// not printed, on receipts and on invoices issued directly or from a receipt, with the totals.
    /// </summary>
    public class FiscalInfoReport : XtraReport
    {
        private XRLabel xrlTitle;

        public FiscalInfoReport()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Font = new Font("Calibri", 8F);
            xrlTitle = new XRLabel { Text = "Fiscal information" };
            XRTableRow titleRow = new XRTableRow();
            XRTableRow detailRow = new XRTableRow();
            XRTableRow totalRow = new XRTableRow();
            titleRow.Cells.Add(Cell("Shop", 0.5));
            detailRow.Cells.Add(Field("FiscalInfoTable.shop_code", 0.5, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.5));
            titleRow.Cells.Add(Cell("Till", 0.5));
            detailRow.Cells.Add(Field("FiscalInfoTable.till_code", 0.5, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.5));
            titleRow.Cells.Add(Cell("", 1.3));
            detailRow.Cells.Add(Field("FiscalInfoTable.till_description", 1.3, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.3));
            titleRow.Cells.Add(Cell("Fiscal", 0.9));
            detailRow.Cells.Add(Field("FiscalInfoTable.tot_fiscal", 0.9, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("FiscalInfoTable.tot_fiscal", 0.9, "{0:n2}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Non fiscal", 0.9));
            detailRow.Cells.Add(Field("FiscalInfoTable.tot_nonfiscal", 0.9, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("FiscalInfoTable.tot_nonfiscal", 0.9, "{0:n2}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Not printed", 0.9));
            detailRow.Cells.Add(Field("FiscalInfoTable.tot_notprinted", 0.9, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("FiscalInfoTable.tot_notprinted", 0.9, "{0:n2}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Receipts", 0.9));
            detailRow.Cells.Add(Field("FiscalInfoTable.tot_receipt", 0.9, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("FiscalInfoTable.tot_receipt", 0.9, "{0:n2}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Invoices", 0.9));
            detailRow.Cells.Add(Field("FiscalInfoTable.tot_invoice", 0.9, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("FiscalInfoTable.tot_invoice", 0.9, "{0:n2}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Direct", 0.9));
            detailRow.Cells.Add(Field("FiscalInfoTable.tot_invoice_direct", 0.9, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("FiscalInfoTable.tot_invoice_direct", 0.9, "{0:n2}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("From receipt", 0.9));
            detailRow.Cells.Add(Field("FiscalInfoTable.tot_invoice_indirect", 0.9, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("FiscalInfoTable.tot_invoice_indirect", 0.9, "{0:n2}", SummaryRunning.Report));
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
            DataMember = "FiscalInfoTable";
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
