using System.Drawing;
using System.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.TransactionTime
{
    /// <summary>
    /// Transactions by time of day: the selection of the form in the header, then one line per time
    /// slot with transactions, guests, articles, turnover and its share of the total, and the
    /// totals.
    /// </summary>
    public class TransactionTimeReport : XtraReport
    {
        internal XRPictureBox xpbLogo;
        internal XRLabel xrlParameter;
        internal XRLabel xrlShops;
        internal XRLabel xrlTills;
        internal XRLabel xrlOperators;
        internal XRLabel xrlRangeDate;
        internal XRLabel xrlRangeTime;
        internal XRLabel xrlTimeRange;
        internal XRLabel xrlTableTimeOn;
        internal XRLabel xrlVisibilityCriteria;
        internal XRLabel xrlCurrency;
        internal XRLabel xrlPrintedBy;
        internal XRLabel xrlVisibility;

        public TransactionTimeReport()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            PaperKind = PaperKind.A4;
            Margins = new Margins(50, 50, 50, 50);
            Font = new Font("Calibri", 8F);
            ReportHeaderBand header = new ReportHeaderBand { HeightF = 270F };
            header.Controls.Add(new XRLabel { Text = "Transaction time", Font = new Font("Calibri", 18F, FontStyle.Bold), SizeF = new SizeF(517F, 35F) });
            header.Controls.Add(xpbLogo = new XRPictureBox { LocationFloat = new PointFloat(527F, 0F), SizeF = new SizeF(200F, 60F), Sizing = ImageSizeMode.ZoomImage });
            string[] captions = { "Parameter set :", "Shops :", "Tills :", "Operators :", "Date range :", "Time range :", "Time slot :", "Table time on :", "Visibility :", "Currency :" };
            XRLabel[] values = { xrlParameter = new XRLabel(), xrlShops = new XRLabel(), xrlTills = new XRLabel(), xrlOperators = new XRLabel(), xrlRangeDate = new XRLabel(), xrlRangeTime = new XRLabel(), xrlTimeRange = new XRLabel(), xrlTableTimeOn = new XRLabel(), xrlVisibilityCriteria = new XRLabel(), xrlCurrency = new XRLabel() };
            for (int i = 0; i < values.Length; i++)
            {
                header.Controls.Add(new XRLabel { Text = captions[i], LocationFloat = new PointFloat(0F, 45F + i * 22F), SizeF = new SizeF(150F, 20F) });
                values[i].LocationFloat = new PointFloat(150F, 45F + i * 22F);
                values[i].SizeF = new SizeF(367F, 20F);
                header.Controls.Add(values[i]);
            }
            XRTableRow titleRow = new XRTableRow();
            XRTableRow detailRow = new XRTableRow();
            XRTableRow totalRow = new XRTableRow();
            titleRow.Cells.Add(Cell("Time slot", 1.6));
            detailRow.Cells.Add(Field("Transaction.SlotDescription", 1.6, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.6));
            titleRow.Cells.Add(Cell("Transactions", 1));
            detailRow.Cells.Add(Field("Transaction.NumTrans", 1, "{0:0}", SummaryRunning.None));
            totalRow.Cells.Add(Field("Transaction.NumTrans", 1, "{0:0}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Guests", 0.8));
            detailRow.Cells.Add(Field("Transaction.Guests", 0.8, "{0:0}", SummaryRunning.None));
            totalRow.Cells.Add(Field("Transaction.Guests", 0.8, "{0:0}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Articles", 0.9));
            detailRow.Cells.Add(Field("Transaction.SoldArticles", 0.9, "{0:0.###}", SummaryRunning.None));
            totalRow.Cells.Add(Field("Transaction.SoldArticles", 0.9, "{0:0.###}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Turnover", 1.1));
            detailRow.Cells.Add(Field("Transaction.TotalAmount", 1.1, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("Transaction.TotalAmount", 1.1, "{0:n2}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("%", 0.7));
            detailRow.Cells.Add(Field("Transaction.WeightPercent", 0.7, "{0:0.00}", SummaryRunning.None));
            totalRow.Cells.Add(Field("Transaction.WeightPercent", 0.7, "{0:0.00}", SummaryRunning.Report));
            PageHeaderBand pageHeader = new PageHeaderBand { HeightF = 22F };
            pageHeader.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 0F), SizeF = new SizeF(727F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { titleRow } });
            DetailBand detail = new DetailBand { HeightF = 18F };
            detail.Controls.Add(new XRTable { SizeF = new SizeF(727F, 18F), Rows = { detailRow } });
            ReportFooterBand footer = new ReportFooterBand { HeightF = 25F };
            footer.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 3F), SizeF = new SizeF(727F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Top, Rows = { totalRow } });
            PageFooterBand pageFooter = new PageFooterBand { HeightF = 25F };
            pageFooter.Controls.Add(xrlPrintedBy = new XRLabel { LocationFloat = new PointFloat(0F, 5F), SizeF = new SizeF(300F, 18F) });
            pageFooter.Controls.Add(xrlVisibility = new XRLabel { LocationFloat = new PointFloat(300F, 5F), SizeF = new SizeF(227F, 18F) });
            pageFooter.Controls.Add(new XRPageInfo { LocationFloat = new PointFloat(527F, 5F), SizeF = new SizeF(200F, 18F), TextAlignment = TextAlignment.TopRight });
            // Each title stands as its column's values do (figures to the right).
            for (int i = 0; i < titleRow.Cells.Count; i++) titleRow.Cells[i].TextAlignment = detailRow.Cells[i].TextAlignment;
            Bands.AddRange(new Band[] { new TopMarginBand { HeightF = 50F }, header, pageHeader, detail, footer, pageFooter, new BottomMarginBand { HeightF = 50F } });
            DataMember = "Transaction";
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
