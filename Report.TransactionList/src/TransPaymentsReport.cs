using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.TransactionList
{
    /// <summary>
    /// Left part of the transactions list: the transaction (TransactionData, narrowed by the list
    /// to the one being printed) with its payments and its VAT lines (DetailReportVats) or, where
    /// taxes are kept as GST, its tax lines (DetailReportTaxes); the form picks which of the two
    /// shows.
    /// </summary>
    public class TransPaymentsReport : XtraReport
    {
        internal DetailReportBand DetailReportPayments;
        internal DetailReportBand DetailReportVats;
        internal DetailReportBand DetailReportTaxes;
        internal XRTableCell xrTableCellTaxAmountTitle;
        /// <summary>The comment of the transaction is printed under it when true.</summary>
        public bool showTransactionComment;

        public TransPaymentsReport()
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
            titleRow.Cells.Add(Cell("Trans.", 0.6));
            detailRow.Cells.Add(Field("TransactionData.TransNum", 0.6, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.6));
            titleRow.Cells.Add(Cell("Date", 1.1));
            detailRow.Cells.Add(Field("TransactionData.TransDate", 1.1, "{0:g}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.1));
            titleRow.Cells.Add(Cell("Till", 0.5));
            detailRow.Cells.Add(Field("TransactionData.TillCode", 0.5, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.5));
            titleRow.Cells.Add(Cell("Operator", 1.2));
            detailRow.Cells.Add(Field("TransactionData.OperatorDesc", 1.2, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.2));
            titleRow.Cells.Add(Cell("Card", 0.9));
            detailRow.Cells.Add(Field("TransactionData.CardNum", 0.9, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.9));
            titleRow.Cells.Add(Cell("Table", 0.5));
            detailRow.Cells.Add(Field("TransactionData.TableNum", 0.5, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.5));
            titleRow.Cells.Add(Cell("Guests", 0.5));
            detailRow.Cells.Add(Field("TransactionData.GuestsNum", 0.5, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.5));
            ReportHeaderBand pageHeader = new ReportHeaderBand { HeightF = 22F };
            pageHeader.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 0F), SizeF = new SizeF(727F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { titleRow } });
            DetailBand detail = new DetailBand { HeightF = 38F };
            detail.Controls.Add(new XRTable { SizeF = new SizeF(727F, 18F), Rows = { detailRow } });
            XRLabel comment = new XRLabel { LocationFloat = new PointFloat(0F, 19F), SizeF = new SizeF(727F, 18F), Font = new Font("Calibri", 8F, FontStyle.Italic), CanShrink = true };
            comment.DataBindings.Add("Text", null, "TransactionData.CommentText");
            comment.BeforePrint += (sender, e) => comment.Visible = showTransactionComment;
            detail.Controls.Add(comment);
            DetailReportPayments = new DetailReportBand { DataMember = "TransactionData.TransactionData_TransPaymentData", Level = 0 };
            XRTableRow DetailReportPaymentsTitles = new XRTableRow();
            XRTableRow DetailReportPaymentsValues = new XRTableRow();
            XRTableRow DetailReportPaymentsTotals = new XRTableRow();
            DetailReportPaymentsTitles.Cells.Add(Cell("Payment", 0.7));
            DetailReportPaymentsValues.Cells.Add(Field("TransactionData.TransactionData_TransPaymentData.PaymentCode", 0.7, null, SummaryRunning.None));
            DetailReportPaymentsTotals.Cells.Add(Cell("", 0.7));
            DetailReportPaymentsTitles.Cells.Add(Cell("", 1.5));
            DetailReportPaymentsValues.Cells.Add(Field("TransactionData.TransactionData_TransPaymentData.PaymentDesc", 1.5, null, SummaryRunning.None));
            DetailReportPaymentsTotals.Cells.Add(Cell("", 1.5));
            DetailReportPaymentsTitles.Cells.Add(Cell("Detail", 1.5));
            DetailReportPaymentsValues.Cells.Add(Field("TransactionData.TransactionData_TransPaymentData.PaymentDetail", 1.5, null, SummaryRunning.None));
            DetailReportPaymentsTotals.Cells.Add(Cell("", 1.5));
            DetailReportPaymentsTitles.Cells.Add(Cell("Amount", 0.9));
            DetailReportPaymentsValues.Cells.Add(Field("TransactionData.TransactionData_TransPaymentData.Amount", 0.9, "{0:n2}", SummaryRunning.None));
            DetailReportPaymentsTotals.Cells.Add(Field("TransactionData.TransactionData_TransPaymentData.Amount", 0.9, "{0:n2}", SummaryRunning.Report));
            GroupHeaderBand DetailReportPaymentsHeader = new GroupHeaderBand { HeightF = 50F };
            DetailReportPaymentsHeader.Controls.Add(new XRLabel { Text = "Payments", LocationFloat = new PointFloat(0F, 5F), SizeF = new SizeF(727F, 22F), Font = new Font("Calibri", 11F, FontStyle.Bold) });
            DetailReportPaymentsHeader.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 28F), SizeF = new SizeF(727F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { DetailReportPaymentsTitles } });
            DetailBand DetailReportPaymentsDetail = new DetailBand { HeightF = 18F };
            DetailReportPaymentsDetail.Controls.Add(new XRTable { SizeF = new SizeF(727F, 18F), Rows = { DetailReportPaymentsValues } });
            GroupFooterBand DetailReportPaymentsFooter = new GroupFooterBand { HeightF = 22F };
            DetailReportPaymentsFooter.Controls.Add(new XRTable { SizeF = new SizeF(727F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Top, Rows = { DetailReportPaymentsTotals } });
            DetailReportPayments.Bands.AddRange(new Band[] { DetailReportPaymentsHeader, DetailReportPaymentsDetail, DetailReportPaymentsFooter });
            DetailReportVats = new DetailReportBand { DataMember = "TransactionData.TransactionData_TransVatsData", Level = 1 };
            XRTableRow DetailReportVatsTitles = new XRTableRow();
            XRTableRow DetailReportVatsValues = new XRTableRow();
            XRTableRow DetailReportVatsTotals = new XRTableRow();
            DetailReportVatsTitles.Cells.Add(Cell("VAT", 0.6));
            DetailReportVatsValues.Cells.Add(Field("TransactionData.TransactionData_TransVatsData.VatCode", 0.6, null, SummaryRunning.None));
            DetailReportVatsTotals.Cells.Add(Cell("", 0.6));
            DetailReportVatsTitles.Cells.Add(Cell("", 1.4));
            DetailReportVatsValues.Cells.Add(Field("TransactionData.TransactionData_TransVatsData.VatDesc", 1.4, null, SummaryRunning.None));
            DetailReportVatsTotals.Cells.Add(Cell("", 1.4));
            DetailReportVatsTitles.Cells.Add(Cell("%", 0.5));
            DetailReportVatsValues.Cells.Add(Field("TransactionData.TransactionData_TransVatsData.VatPercent", 0.5, "{0:0.##}", SummaryRunning.None));
            DetailReportVatsTotals.Cells.Add(Cell("", 0.5));
            DetailReportVatsTitles.Cells.Add(Cell("Gross", 0.9));
            DetailReportVatsValues.Cells.Add(Field("TransactionData.TransactionData_TransVatsData.GrossAmount", 0.9, "{0:n2}", SummaryRunning.None));
            DetailReportVatsTotals.Cells.Add(Field("TransactionData.TransactionData_TransVatsData.GrossAmount", 0.9, "{0:n2}", SummaryRunning.Report));
            DetailReportVatsTitles.Cells.Add(Cell("VAT amount", 0.9));
            DetailReportVatsValues.Cells.Add(Field("TransactionData.TransactionData_TransVatsData.VatAmount", 0.9, "{0:n2}", SummaryRunning.None));
            DetailReportVatsTotals.Cells.Add(Field("TransactionData.TransactionData_TransVatsData.VatAmount", 0.9, "{0:n2}", SummaryRunning.Report));
            DetailReportVatsTitles.Cells.Add(Cell("Net", 0.9));
            DetailReportVatsValues.Cells.Add(Field("TransactionData.TransactionData_TransVatsData.NetAmount", 0.9, "{0:n2}", SummaryRunning.None));
            DetailReportVatsTotals.Cells.Add(Field("TransactionData.TransactionData_TransVatsData.NetAmount", 0.9, "{0:n2}", SummaryRunning.Report));
            GroupHeaderBand DetailReportVatsHeader = new GroupHeaderBand { HeightF = 50F };
            DetailReportVatsHeader.Controls.Add(new XRLabel { Text = "VAT", LocationFloat = new PointFloat(0F, 5F), SizeF = new SizeF(727F, 22F), Font = new Font("Calibri", 11F, FontStyle.Bold) });
            DetailReportVatsHeader.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 28F), SizeF = new SizeF(727F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { DetailReportVatsTitles } });
            DetailBand DetailReportVatsDetail = new DetailBand { HeightF = 18F };
            DetailReportVatsDetail.Controls.Add(new XRTable { SizeF = new SizeF(727F, 18F), Rows = { DetailReportVatsValues } });
            GroupFooterBand DetailReportVatsFooter = new GroupFooterBand { HeightF = 22F };
            DetailReportVatsFooter.Controls.Add(new XRTable { SizeF = new SizeF(727F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Top, Rows = { DetailReportVatsTotals } });
            DetailReportVats.Bands.AddRange(new Band[] { DetailReportVatsHeader, DetailReportVatsDetail, DetailReportVatsFooter });
            DetailReportTaxes = new DetailReportBand { DataMember = "TransactionData.TransactionData_TransTaxesData", Level = 2 };
            XRTableRow DetailReportTaxesTitles = new XRTableRow();
            XRTableRow DetailReportTaxesValues = new XRTableRow();
            XRTableRow DetailReportTaxesTotals = new XRTableRow();
            DetailReportTaxesTitles.Cells.Add(Cell("Tax", 0.6));
            DetailReportTaxesValues.Cells.Add(Field("TransactionData.TransactionData_TransTaxesData.VatCode", 0.6, null, SummaryRunning.None));
            DetailReportTaxesTotals.Cells.Add(Cell("", 0.6));
            DetailReportTaxesTitles.Cells.Add(Cell("", 1.4));
            DetailReportTaxesValues.Cells.Add(Field("TransactionData.TransactionData_TransTaxesData.VatDesc", 1.4, null, SummaryRunning.None));
            DetailReportTaxesTotals.Cells.Add(Cell("", 1.4));
            DetailReportTaxesTitles.Cells.Add(Cell("%", 0.5));
            DetailReportTaxesValues.Cells.Add(Field("TransactionData.TransactionData_TransTaxesData.VatPercent", 0.5, "{0:0.##}", SummaryRunning.None));
            DetailReportTaxesTotals.Cells.Add(Cell("", 0.5));
            DetailReportTaxesTitles.Cells.Add(Cell("Taxable", 0.9));
            DetailReportTaxesValues.Cells.Add(Field("TransactionData.TransactionData_TransTaxesData.TaxableAmount", 0.9, "{0:n2}", SummaryRunning.None));
            DetailReportTaxesTotals.Cells.Add(Field("TransactionData.TransactionData_TransTaxesData.TaxableAmount", 0.9, "{0:n2}", SummaryRunning.Report));
            DetailReportTaxesTitles.Cells.Add(xrTableCellTaxAmountTitle = Cell("Tax amount", 0.9));
            DetailReportTaxesValues.Cells.Add(Field("TransactionData.TransactionData_TransTaxesData.ArticleTax", 0.9, "{0:n2}", SummaryRunning.None));
            DetailReportTaxesTotals.Cells.Add(Field("TransactionData.TransactionData_TransTaxesData.ArticleTax", 0.9, "{0:n2}", SummaryRunning.Report));
            GroupHeaderBand DetailReportTaxesHeader = new GroupHeaderBand { HeightF = 50F };
            DetailReportTaxesHeader.Controls.Add(new XRLabel { Text = "Taxes", LocationFloat = new PointFloat(0F, 5F), SizeF = new SizeF(727F, 22F), Font = new Font("Calibri", 11F, FontStyle.Bold) });
            DetailReportTaxesHeader.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 28F), SizeF = new SizeF(727F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { DetailReportTaxesTitles } });
            DetailBand DetailReportTaxesDetail = new DetailBand { HeightF = 18F };
            DetailReportTaxesDetail.Controls.Add(new XRTable { SizeF = new SizeF(727F, 18F), Rows = { DetailReportTaxesValues } });
            GroupFooterBand DetailReportTaxesFooter = new GroupFooterBand { HeightF = 22F };
            DetailReportTaxesFooter.Controls.Add(new XRTable { SizeF = new SizeF(727F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Top, Rows = { DetailReportTaxesTotals } });
            DetailReportTaxes.Bands.AddRange(new Band[] { DetailReportTaxesHeader, DetailReportTaxesDetail, DetailReportTaxesFooter });
            // Each title stands as its column's values do (figures to the right).
            for (int i = 0; i < titleRow.Cells.Count; i++) titleRow.Cells[i].TextAlignment = detailRow.Cells[i].TextAlignment;
            for (int i = 0; i < DetailReportPaymentsTitles.Cells.Count; i++) DetailReportPaymentsTitles.Cells[i].TextAlignment = DetailReportPaymentsValues.Cells[i].TextAlignment;
            for (int i = 0; i < DetailReportVatsTitles.Cells.Count; i++) DetailReportVatsTitles.Cells[i].TextAlignment = DetailReportVatsValues.Cells[i].TextAlignment;
            for (int i = 0; i < DetailReportTaxesTitles.Cells.Count; i++) DetailReportTaxesTitles.Cells[i].TextAlignment = DetailReportTaxesValues.Cells[i].TextAlignment;
            Bands.AddRange(new Band[] { pageHeader, detail, DetailReportPayments, DetailReportVats, DetailReportTaxes });
            DataMember = "TransactionData";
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
