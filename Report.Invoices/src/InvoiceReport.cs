using System.Drawing;
using System.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.Invoices
{
    /// <summary>
    /// Invoices issued in the period: the selection of the form in the header, the invoices of the
    /// tills numbering their own invoices, then those of the tills with a shared invoice counter,
    /// each list with the number of invoices.
    /// </summary>
    public class InvoiceReport : XtraReport
    {
        internal XRPictureBox xpbLogo;
        internal XRLabel xrlShops;
        internal XRLabel xrlTills;
        internal XRLabel xrlDateRange;
        internal DetailReportBand drInvoices;
        internal DetailReportBand drSpecificCounter;
        internal XRLabel xrlPrintedBy;
        internal XRLabel xrlVisibility;

        public InvoiceReport()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            PaperKind = PaperKind.A4;
            Margins = new Margins(50, 50, 50, 50);
            Font = new Font("Calibri", 8F);
            // Texts keep 2 hundredths of an inch from their cells' sides, so a date or figure aligned right does not run into the next column's text.
            Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            ReportHeaderBand header = new ReportHeaderBand { HeightF = 116F };
            header.Controls.Add(new XRLabel { Text = "Invoices", Font = new Font("Calibri", 18F, FontStyle.Bold), SizeF = new SizeF(517F, 35F) });
            header.Controls.Add(xpbLogo = new XRPictureBox { LocationFloat = new PointFloat(527F, 0F), SizeF = new SizeF(200F, 60F), Sizing = ImageSizeMode.ZoomImage });
            string[] captions = { "Shops :", "Tills :", "Date range :" };
            XRLabel[] values = { xrlShops = new XRLabel(), xrlTills = new XRLabel(), xrlDateRange = new XRLabel() };
            for (int i = 0; i < values.Length; i++)
            {
                header.Controls.Add(new XRLabel { Text = captions[i], LocationFloat = new PointFloat(0F, 45F + i * 22F), SizeF = new SizeF(150F, 20F) });
                values[i].LocationFloat = new PointFloat(150F, 45F + i * 22F);
                values[i].SizeF = new SizeF(367F, 20F);
                header.Controls.Add(values[i]);
            }
            drInvoices = new DetailReportBand { DataMember = "invoices", Level = 0 };
            XRTableRow drInvoicesTitles = new XRTableRow();
            XRTableRow drInvoicesValues = new XRTableRow();
            XRTableRow drInvoicesTotals = new XRTableRow();
            drInvoicesTitles.Cells.Add(Cell("Shop", 0.6));
            drInvoicesValues.Cells.Add(Field("invoices.shop_code", 0.6, null, SummaryRunning.None));
            drInvoicesTotals.Cells.Add(Cell("", 0.6));
            drInvoicesTitles.Cells.Add(Cell("", 1.6));
            drInvoicesValues.Cells.Add(Field("invoices.shop_description", 1.6, null, SummaryRunning.None));
            drInvoicesTotals.Cells.Add(Cell("", 1.6));
            drInvoicesTitles.Cells.Add(Cell("Till", 0.6));
            drInvoicesValues.Cells.Add(Field("invoices.till_code", 0.6, null, SummaryRunning.None));
            drInvoicesTotals.Cells.Add(Cell("", 0.6));
            drInvoicesTitles.Cells.Add(Cell("", 1.6));
            drInvoicesValues.Cells.Add(Field("invoices.till_description", 1.6, null, SummaryRunning.None));
            drInvoicesTotals.Cells.Add(Cell("", 1.6));
            drInvoicesTitles.Cells.Add(Cell("Date", 1));
            drInvoicesValues.Cells.Add(Field("invoices.bookkeeping_date", 1, "{0:d}", SummaryRunning.None));
            drInvoicesTotals.Cells.Add(Cell("", 1));
            drInvoicesTitles.Cells.Add(Cell("Trans.", 0.8));
            drInvoicesValues.Cells.Add(Field("invoices.trans_num", 0.8, null, SummaryRunning.None));
            drInvoicesTotals.Cells.Add(Cell("", 0.8));
            drInvoicesTitles.Cells.Add(Cell("Invoice", 1));
            drInvoicesValues.Cells.Add(Field("invoices.fiscal_invoice", 1, null, SummaryRunning.None));
            drInvoicesTotals.Cells.Add(Cell("", 1));
            GroupHeaderBand drInvoicesHeader = new GroupHeaderBand { HeightF = 50F };
            drInvoicesHeader.Controls.Add(new XRLabel { Text = "Invoices by till", LocationFloat = new PointFloat(0F, 5F), SizeF = new SizeF(727F, 22F), Font = new Font("Calibri", 11F, FontStyle.Bold) });
            drInvoicesHeader.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 28F), SizeF = new SizeF(727F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { drInvoicesTitles } });
            DetailBand drInvoicesDetail = new DetailBand { HeightF = 18F };
            drInvoicesDetail.Controls.Add(new XRTable { SizeF = new SizeF(727F, 18F), Rows = { drInvoicesValues } });
            GroupFooterBand drInvoicesFooter = new GroupFooterBand { HeightF = 22F };
            drInvoicesFooter.Controls.Add(new XRTable { SizeF = new SizeF(727F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Top, Rows = { drInvoicesTotals } });
            drInvoices.Bands.AddRange(new Band[] { drInvoicesHeader, drInvoicesDetail, drInvoicesFooter });
            drSpecificCounter = new DetailReportBand { DataMember = "invoices_specific_counter", Level = 1 };
            XRTableRow drSpecificCounterTitles = new XRTableRow();
            XRTableRow drSpecificCounterValues = new XRTableRow();
            XRTableRow drSpecificCounterTotals = new XRTableRow();
            drSpecificCounterTitles.Cells.Add(Cell("Counter", 0.7));
            drSpecificCounterValues.Cells.Add(Field("invoices_specific_counter.shared_counter_code", 0.7, null, SummaryRunning.None));
            drSpecificCounterTotals.Cells.Add(Cell("", 0.7));
            drSpecificCounterTitles.Cells.Add(Cell("", 1.4));
            drSpecificCounterValues.Cells.Add(Field("invoices_specific_counter.shared_counter_description", 1.4, null, SummaryRunning.None));
            drSpecificCounterTotals.Cells.Add(Cell("", 1.4));
            drSpecificCounterTitles.Cells.Add(Cell("Shop", 0.6));
            drSpecificCounterValues.Cells.Add(Field("invoices_specific_counter.shop_code", 0.6, null, SummaryRunning.None));
            drSpecificCounterTotals.Cells.Add(Cell("", 0.6));
            drSpecificCounterTitles.Cells.Add(Cell("Till", 0.6));
            drSpecificCounterValues.Cells.Add(Field("invoices_specific_counter.till_code", 0.6, null, SummaryRunning.None));
            drSpecificCounterTotals.Cells.Add(Cell("", 0.6));
            drSpecificCounterTitles.Cells.Add(Cell("", 1.4));
            drSpecificCounterValues.Cells.Add(Field("invoices_specific_counter.till_description", 1.4, null, SummaryRunning.None));
            drSpecificCounterTotals.Cells.Add(Cell("", 1.4));
            drSpecificCounterTitles.Cells.Add(Cell("Date", 1));
            drSpecificCounterValues.Cells.Add(Field("invoices_specific_counter.bookkeeping_date", 1, "{0:d}", SummaryRunning.None));
            drSpecificCounterTotals.Cells.Add(Cell("", 1));
            drSpecificCounterTitles.Cells.Add(Cell("Trans.", 0.8));
            drSpecificCounterValues.Cells.Add(Field("invoices_specific_counter.trans_num", 0.8, null, SummaryRunning.None));
            drSpecificCounterTotals.Cells.Add(Cell("", 0.8));
            drSpecificCounterTitles.Cells.Add(Cell("Invoice", 1));
            drSpecificCounterValues.Cells.Add(Field("invoices_specific_counter.fiscal_invoice", 1, null, SummaryRunning.None));
            drSpecificCounterTotals.Cells.Add(Cell("", 1));
            GroupHeaderBand drSpecificCounterHeader = new GroupHeaderBand { HeightF = 50F };
            drSpecificCounterHeader.Controls.Add(new XRLabel { Text = "Invoices by shared counter", LocationFloat = new PointFloat(0F, 5F), SizeF = new SizeF(727F, 22F), Font = new Font("Calibri", 11F, FontStyle.Bold) });
            drSpecificCounterHeader.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 28F), SizeF = new SizeF(727F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { drSpecificCounterTitles } });
            DetailBand drSpecificCounterDetail = new DetailBand { HeightF = 18F };
            drSpecificCounterDetail.Controls.Add(new XRTable { SizeF = new SizeF(727F, 18F), Rows = { drSpecificCounterValues } });
            GroupFooterBand drSpecificCounterFooter = new GroupFooterBand { HeightF = 22F };
            drSpecificCounterFooter.Controls.Add(new XRTable { SizeF = new SizeF(727F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Top, Rows = { drSpecificCounterTotals } });
            drSpecificCounter.Bands.AddRange(new Band[] { drSpecificCounterHeader, drSpecificCounterDetail, drSpecificCounterFooter });
            DetailBand detail = new DetailBand { HeightF = 0F };
            PageFooterBand pageFooter = new PageFooterBand { HeightF = 25F };
            pageFooter.Controls.Add(xrlPrintedBy = new XRLabel { LocationFloat = new PointFloat(0F, 5F), SizeF = new SizeF(300F, 18F) });
            pageFooter.Controls.Add(xrlVisibility = new XRLabel { LocationFloat = new PointFloat(300F, 5F), SizeF = new SizeF(227F, 18F) });
            pageFooter.Controls.Add(new XRPageInfo { LocationFloat = new PointFloat(527F, 5F), SizeF = new SizeF(200F, 18F), TextAlignment = TextAlignment.TopRight });
            // Each title stands as its column's values do (figures to the right).
            for (int i = 0; i < drInvoicesTitles.Cells.Count; i++) drInvoicesTitles.Cells[i].TextAlignment = drInvoicesValues.Cells[i].TextAlignment;
            for (int i = 0; i < drSpecificCounterTitles.Cells.Count; i++) drSpecificCounterTitles.Cells[i].TextAlignment = drSpecificCounterValues.Cells[i].TextAlignment;
            Bands.AddRange(new Band[] { new TopMarginBand { HeightF = 50F }, header, drInvoices, drSpecificCounter, detail, pageFooter, new BottomMarginBand { HeightF = 50F } });
            DataMember = "invoice";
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
