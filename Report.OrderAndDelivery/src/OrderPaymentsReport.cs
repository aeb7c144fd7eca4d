using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.OrderAndDelivery
{
    /// <summary>
    /// Subreport of the orders list: one line per order (OrderData) with its shop, type, status and
    /// customer, followed by its payments read from the order's transaction.
    /// </summary>
    public class OrderPaymentsReport : XtraReport
    {
        internal DetailReportBand drPayments;

        public OrderPaymentsReport()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Font = new Font("Calibri", 8F);
            XRTableRow titleRow = new XRTableRow();
            XRTableRow detailRow = new XRTableRow();
            XRTableRow totalRow = new XRTableRow();
            titleRow.Cells.Add(Cell("Date", 1.2));
            detailRow.Cells.Add(Field("OrderData.OrderDate", 1.2, "{0:g}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.2));
            titleRow.Cells.Add(Cell("Shop", 0.6));
            detailRow.Cells.Add(Field("OrderData.ShopCode", 0.6, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.6));
            titleRow.Cells.Add(Cell("Type", 1));
            detailRow.Cells.Add(Field("OrderData.OrderTypeDesc", 1, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1));
            titleRow.Cells.Add(Cell("Status", 1));
            detailRow.Cells.Add(Field("OrderData.StatusDesc", 1, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1));
            titleRow.Cells.Add(Cell("Customer", 1.4));
            detailRow.Cells.Add(Field("OrderData.CustomerDesc", 1.4, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.4));
            titleRow.Cells.Add(Cell("Amount", 0.9));
            detailRow.Cells.Add(Field("OrderData.TotalAmount", 0.9, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("OrderData.TotalAmount", 0.9, "{0:n2}", SummaryRunning.Report));
            ReportHeaderBand pageHeader = new ReportHeaderBand { HeightF = 22F };
            pageHeader.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 0F), SizeF = new SizeF(727F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { titleRow } });
            DetailBand detail = new DetailBand { HeightF = 18F };
            detail.Controls.Add(new XRTable { SizeF = new SizeF(727F, 18F), Rows = { detailRow } });
            ReportFooterBand footer = new ReportFooterBand { HeightF = 25F };
            footer.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 3F), SizeF = new SizeF(727F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Top, Rows = { totalRow } });
            drPayments = new DetailReportBand { DataMember = "OrderData.TransactionData_TransPaymentData", Level = 0 };
            XRTableRow drPaymentsTitles = new XRTableRow();
            XRTableRow drPaymentsValues = new XRTableRow();
            XRTableRow drPaymentsTotals = new XRTableRow();
            drPaymentsTitles.Cells.Add(Cell("Payment", 0.8));
            drPaymentsValues.Cells.Add(Field("OrderData.TransactionData_TransPaymentData.PaymentCode", 0.8, null, SummaryRunning.None));
            drPaymentsTotals.Cells.Add(Cell("", 0.8));
            drPaymentsTitles.Cells.Add(Cell("", 1.6));
            drPaymentsValues.Cells.Add(Field("OrderData.TransactionData_TransPaymentData.PaymentDesc", 1.6, null, SummaryRunning.None));
            drPaymentsTotals.Cells.Add(Cell("", 1.6));
            drPaymentsTitles.Cells.Add(Cell("Type", 1));
            drPaymentsValues.Cells.Add(Field("OrderData.TransactionData_TransPaymentData.PaymentType", 1, null, SummaryRunning.None));
            drPaymentsTotals.Cells.Add(Cell("", 1));
            drPaymentsTitles.Cells.Add(Cell("Amount", 0.9));
            drPaymentsValues.Cells.Add(Field("OrderData.TransactionData_TransPaymentData.Amount", 0.9, "{0:n2}", SummaryRunning.None));
            drPaymentsTotals.Cells.Add(Field("OrderData.TransactionData_TransPaymentData.Amount", 0.9, "{0:n2}", SummaryRunning.Report));
            GroupHeaderBand drPaymentsHeader = new GroupHeaderBand { HeightF = 50F };
            drPaymentsHeader.Controls.Add(new XRLabel { Text = "Payments", LocationFloat = new PointFloat(0F, 5F), SizeF = new SizeF(727F, 22F), Font = new Font("Calibri", 11F, FontStyle.Bold) });
            drPaymentsHeader.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 28F), SizeF = new SizeF(727F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { drPaymentsTitles } });
            DetailBand drPaymentsDetail = new DetailBand { HeightF = 18F };
            drPaymentsDetail.Controls.Add(new XRTable { SizeF = new SizeF(727F, 18F), Rows = { drPaymentsValues } });
            GroupFooterBand drPaymentsFooter = new GroupFooterBand { HeightF = 22F };
            drPaymentsFooter.Controls.Add(new XRTable { SizeF = new SizeF(727F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Top, Rows = { drPaymentsTotals } });
            drPayments.Bands.AddRange(new Band[] { drPaymentsHeader, drPaymentsDetail, drPaymentsFooter });
            // Each title stands as its column's values do (figures to the right).
            for (int i = 0; i < titleRow.Cells.Count; i++) titleRow.Cells[i].TextAlignment = detailRow.Cells[i].TextAlignment;
            for (int i = 0; i < drPaymentsTitles.Cells.Count; i++) drPaymentsTitles.Cells[i].TextAlignment = drPaymentsValues.Cells[i].TextAlignment;
            Bands.AddRange(new Band[] { pageHeader, detail, footer, drPayments });
            DataMember = "OrderData";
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
