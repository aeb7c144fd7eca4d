using System.Drawing;
using System.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.CreditCards
{
    /// <summary>
    /// Credit card payments: the selection of the form in the header, the totals per card type,
    /// then every card payment with its card and authorization numbers, each list with its total.
    /// </summary>
    public class CreditCardsReport : XtraReport
    {
        internal XRPictureBox xpbLogo;
        internal XRLabel xrlShops;
        internal XRLabel xrlTills;
        internal XRLabel xrlCreditCards;
        internal XRLabel xrlDateRange;
        internal XRLabel xrlVisibilityCriteria;
        internal XRLabel xrlCurrency;
        internal DetailReportBand drTotals;
        internal DetailReportBand drDetails;
        internal XRLabel xrlPrintedBy;
        internal XRLabel xrlVisibility;

        public CreditCardsReport()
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
            ReportHeaderBand header = new ReportHeaderBand { HeightF = 182F };
            header.Controls.Add(new XRLabel { Text = "Credit cards", Font = new Font("Calibri", 18F, FontStyle.Bold), SizeF = new SizeF(517F, 35F) });
            header.Controls.Add(xpbLogo = new XRPictureBox { LocationFloat = new PointFloat(527F, 0F), SizeF = new SizeF(200F, 60F), Sizing = ImageSizeMode.ZoomImage });
            string[] captions = { "Shops :", "Tills :", "Credit cards :", "Date range :", "Visibility :", "Currency :" };
            XRLabel[] values = { xrlShops = new XRLabel(), xrlTills = new XRLabel(), xrlCreditCards = new XRLabel(), xrlDateRange = new XRLabel(), xrlVisibilityCriteria = new XRLabel(), xrlCurrency = new XRLabel() };
            for (int i = 0; i < values.Length; i++)
            {
                header.Controls.Add(new XRLabel { Text = captions[i], LocationFloat = new PointFloat(0F, 45F + i * 22F), SizeF = new SizeF(150F, 20F) });
                values[i].LocationFloat = new PointFloat(150F, 45F + i * 22F);
                values[i].SizeF = new SizeF(367F, 20F);
                header.Controls.Add(values[i]);
            }
            drTotals = new DetailReportBand { DataMember = "credit_card_totals", Level = 0 };
            XRTableRow drTotalsTitles = new XRTableRow();
            XRTableRow drTotalsValues = new XRTableRow();
            XRTableRow drTotalsTotals = new XRTableRow();
            drTotalsTitles.Cells.Add(Cell("Card", 0.8));
            drTotalsValues.Cells.Add(Field("credit_card_totals.credit_card_code", 0.8, null, SummaryRunning.None));
            drTotalsTotals.Cells.Add(Cell("", 0.8));
            drTotalsTitles.Cells.Add(Cell("Description", 3));
            drTotalsValues.Cells.Add(Field("credit_card_totals.credit_card_description", 3, null, SummaryRunning.None));
            drTotalsTotals.Cells.Add(Cell("", 3));
            drTotalsTitles.Cells.Add(Cell("Payments", 0.8));
            drTotalsValues.Cells.Add(Field("credit_card_totals.qty", 0.8, "{0:0}", SummaryRunning.None));
            drTotalsTotals.Cells.Add(Field("credit_card_totals.qty", 0.8, "{0:0}", SummaryRunning.Report));
            drTotalsTitles.Cells.Add(Cell("Amount", 1.2));
            drTotalsValues.Cells.Add(Field("credit_card_totals.total_amount", 1.2, "{0:n2}", SummaryRunning.None));
            drTotalsTotals.Cells.Add(Field("credit_card_totals.total_amount", 1.2, "{0:n2}", SummaryRunning.Report));
            GroupHeaderBand drTotalsHeader = new GroupHeaderBand { HeightF = 50F };
            drTotalsHeader.Controls.Add(new XRLabel { Text = "Totals per credit card", LocationFloat = new PointFloat(0F, 5F), SizeF = new SizeF(727F, 22F), Font = new Font("Calibri", 11F, FontStyle.Bold) });
            drTotalsHeader.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 28F), SizeF = new SizeF(727F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { drTotalsTitles } });
            DetailBand drTotalsDetail = new DetailBand { HeightF = 18F };
            drTotalsDetail.Controls.Add(new XRTable { SizeF = new SizeF(727F, 18F), Rows = { drTotalsValues } });
            GroupFooterBand drTotalsFooter = new GroupFooterBand { HeightF = 22F };
            drTotalsFooter.Controls.Add(new XRTable { SizeF = new SizeF(727F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Top, Rows = { drTotalsTotals } });
            drTotals.Bands.AddRange(new Band[] { drTotalsHeader, drTotalsDetail, drTotalsFooter });
            drDetails = new DetailReportBand { DataMember = "credit_card_details", Level = 1 };
            XRTableRow drDetailsTitles = new XRTableRow();
            XRTableRow drDetailsValues = new XRTableRow();
            XRTableRow drDetailsTotals = new XRTableRow();
            drDetailsTitles.Cells.Add(Cell("Date", 1));
            drDetailsValues.Cells.Add(Field("credit_card_details.bookkeeping_date", 1, "{0:d}", SummaryRunning.None));
            drDetailsTotals.Cells.Add(Cell("", 1));
            drDetailsTitles.Cells.Add(Cell("Trans.", 0.7));
            drDetailsValues.Cells.Add(Field("credit_card_details.trans_num", 0.7, null, SummaryRunning.None));
            drDetailsTotals.Cells.Add(Cell("", 0.7));
            drDetailsTitles.Cells.Add(Cell("Card", 0.7));
            drDetailsValues.Cells.Add(Field("credit_card_details.credit_card_code", 0.7, null, SummaryRunning.None));
            drDetailsTotals.Cells.Add(Cell("", 0.7));
            drDetailsTitles.Cells.Add(Cell("Description", 1.6));
            drDetailsValues.Cells.Add(Field("credit_card_details.credit_card_description", 1.6, null, SummaryRunning.None));
            drDetailsTotals.Cells.Add(Cell("", 1.6));
            drDetailsTitles.Cells.Add(Cell("Card number", 1.4));
            drDetailsValues.Cells.Add(Field("credit_card_details.credit_card_num", 1.4, null, SummaryRunning.None));
            drDetailsTotals.Cells.Add(Cell("", 1.4));
            drDetailsTitles.Cells.Add(Cell("Authorization", 1.2));
            drDetailsValues.Cells.Add(Field("credit_card_details.credit_card_authorization_num", 1.2, null, SummaryRunning.None));
            drDetailsTotals.Cells.Add(Cell("", 1.2));
            drDetailsTitles.Cells.Add(Cell("Amount", 1));
            drDetailsValues.Cells.Add(Field("credit_card_details.total_amount", 1, "{0:n2}", SummaryRunning.None));
            drDetailsTotals.Cells.Add(Field("credit_card_details.total_amount", 1, "{0:n2}", SummaryRunning.Report));
            GroupHeaderBand drDetailsHeader = new GroupHeaderBand { HeightF = 50F };
            drDetailsHeader.Controls.Add(new XRLabel { Text = "Credit card payments", LocationFloat = new PointFloat(0F, 5F), SizeF = new SizeF(727F, 22F), Font = new Font("Calibri", 11F, FontStyle.Bold) });
            drDetailsHeader.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 28F), SizeF = new SizeF(727F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { drDetailsTitles } });
            DetailBand drDetailsDetail = new DetailBand { HeightF = 18F };
            drDetailsDetail.Controls.Add(new XRTable { SizeF = new SizeF(727F, 18F), Rows = { drDetailsValues } });
            GroupFooterBand drDetailsFooter = new GroupFooterBand { HeightF = 22F };
            drDetailsFooter.Controls.Add(new XRTable { SizeF = new SizeF(727F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Top, Rows = { drDetailsTotals } });
            drDetails.Bands.AddRange(new Band[] { drDetailsHeader, drDetailsDetail, drDetailsFooter });
            DetailBand detail = new DetailBand { HeightF = 0F };
            PageFooterBand pageFooter = new PageFooterBand { HeightF = 25F };
            pageFooter.Controls.Add(xrlPrintedBy = new XRLabel { LocationFloat = new PointFloat(0F, 5F), SizeF = new SizeF(300F, 18F) });
            pageFooter.Controls.Add(xrlVisibility = new XRLabel { LocationFloat = new PointFloat(300F, 5F), SizeF = new SizeF(227F, 18F) });
            pageFooter.Controls.Add(new XRPageInfo { LocationFloat = new PointFloat(527F, 5F), SizeF = new SizeF(200F, 18F), TextAlignment = TextAlignment.TopRight });
            // Each title stands as its column's values do (figures to the right).
            for (int i = 0; i < drTotalsTitles.Cells.Count; i++) drTotalsTitles.Cells[i].TextAlignment = drTotalsValues.Cells[i].TextAlignment;
            for (int i = 0; i < drDetailsTitles.Cells.Count; i++) drDetailsTitles.Cells[i].TextAlignment = drDetailsValues.Cells[i].TextAlignment;
            Bands.AddRange(new Band[] { new TopMarginBand { HeightF = 50F }, header, drTotals, drDetails, detail, pageFooter, new BottomMarginBand { HeightF = 50F } });
            DataMember = "dummy";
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
