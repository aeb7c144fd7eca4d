using System.Drawing;
using System.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.OperatorControl
{
    /// <summary>
    /// Operator control: the selection of the form in the header, then one line per operator with
    /// amounts, transaction, drawer and article counts and the void percentages, the totals, and
    /// the legend the form writes when asked.
    /// </summary>
    public class OperatorControlReport : XtraReport
    {
        internal XRPictureBox xpbLogo;
        internal XRLabel xrlShops;
        internal XRLabel xrlTills;
        internal XRLabel xrlOperators;
        internal XRLabel xrlDateRange;
        internal XRLabel xrlTimeFrame;
        internal XRLabel xrlVisibilityCriteria;
        internal XRLabel xrlCurrency;
        internal XRLabel xrlLegend;
        internal XRLabel xrlPrintedBy;
        internal XRLabel xrlVisibility;

        public OperatorControlReport()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Landscape = true;
            PaperKind = PaperKind.A4;
            Margins = new Margins(50, 50, 50, 50);
            Font = new Font("Calibri", 8F);
            ReportHeaderBand header = new ReportHeaderBand { HeightF = 204F };
            header.Controls.Add(new XRLabel { Text = "Operator control", Font = new Font("Calibri", 18F, FontStyle.Bold), SizeF = new SizeF(859F, 35F) });
            header.Controls.Add(xpbLogo = new XRPictureBox { LocationFloat = new PointFloat(869F, 0F), SizeF = new SizeF(200F, 60F), Sizing = ImageSizeMode.ZoomImage });
            string[] captions = { "Shops :", "Tills :", "Operators :", "Date range :", "Time frame :", "Visibility :", "Currency :" };
            XRLabel[] values = { xrlShops = new XRLabel(), xrlTills = new XRLabel(), xrlOperators = new XRLabel(), xrlDateRange = new XRLabel(), xrlTimeFrame = new XRLabel(), xrlVisibilityCriteria = new XRLabel(), xrlCurrency = new XRLabel() };
            for (int i = 0; i < values.Length; i++)
            {
                header.Controls.Add(new XRLabel { Text = captions[i], LocationFloat = new PointFloat(0F, 45F + i * 22F), SizeF = new SizeF(150F, 20F) });
                values[i].LocationFloat = new PointFloat(150F, 45F + i * 22F);
                values[i].SizeF = new SizeF(709F, 20F);
                header.Controls.Add(values[i]);
            }
            XRTableRow titleRow = new XRTableRow();
            XRTableRow detailRow = new XRTableRow();
            XRTableRow totalRow = new XRTableRow();
            titleRow.Cells.Add(Cell("Operator", 0.6));
            detailRow.Cells.Add(Field("operators_transactions_data.operator_code", 0.6, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.6));
            titleRow.Cells.Add(Cell("", 1.3));
            detailRow.Cells.Add(Field("operators_transactions_data.operator_description", 1.3, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.3));
            titleRow.Cells.Add(Cell("Brutto", 0.9));
            detailRow.Cells.Add(Field("operators_transactions_data.brutto_amount", 0.9, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("operators_transactions_data.brutto_amount", 0.9, "{0:n2}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Discount", 0.8));
            detailRow.Cells.Add(Field("operators_transactions_data.discount_amount", 0.8, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("operators_transactions_data.discount_amount", 0.8, "{0:n2}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Promotion", 0.8));
            detailRow.Cells.Add(Field("operators_transactions_data.promotion_amount", 0.8, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("operators_transactions_data.promotion_amount", 0.8, "{0:n2}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Netto", 0.9));
            detailRow.Cells.Add(Field("operators_transactions_data.netto_amount", 0.9, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("operators_transactions_data.netto_amount", 0.9, "{0:n2}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("No turnover", 0.8));
            detailRow.Cells.Add(Field("operators_transactions_data.no_turnover_article_amount", 0.8, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("operators_transactions_data.no_turnover_article_amount", 0.8, "{0:n2}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Trans.", 0.5));
            detailRow.Cells.Add(Field("operators_transactions_data.transactions_count", 0.5, "{0:0}", SummaryRunning.None));
            totalRow.Cells.Add(Field("operators_transactions_data.transactions_count", 0.5, "{0:0}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Voided", 0.5));
            detailRow.Cells.Add(Field("operators_transactions_data.deleted_transactions_count", 0.5, "{0:0}", SummaryRunning.None));
            totalRow.Cells.Add(Field("operators_transactions_data.deleted_transactions_count", 0.5, "{0:0}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Deleted", 0.5));
            detailRow.Cells.Add(Field("operators_transactions_data.cancelled_transactions_count", 0.5, "{0:0}", SummaryRunning.None));
            totalRow.Cells.Add(Field("operators_transactions_data.cancelled_transactions_count", 0.5, "{0:0}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Trans. %", 0.6));
            detailRow.Cells.Add(Field("operators_transactions_data.transactions_percent", 0.6, "{0:0.00}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.6));
            titleRow.Cells.Add(Cell("Drawer", 0.5));
            detailRow.Cells.Add(Field("operators_transactions_data.drawer_opens_count", 0.5, "{0:0}", SummaryRunning.None));
            totalRow.Cells.Add(Field("operators_transactions_data.drawer_opens_count", 0.5, "{0:0}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Drawer %", 0.6));
            detailRow.Cells.Add(Field("operators_transactions_data.drawer_opens_percent", 0.6, "{0:0.00}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.6));
            titleRow.Cells.Add(Cell("Art. typed", 0.6));
            detailRow.Cells.Add(Field("operators_transactions_data.articles_typed", 0.6, "{0:0}", SummaryRunning.None));
            totalRow.Cells.Add(Field("operators_transactions_data.articles_typed", 0.6, "{0:0}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Art. voided", 0.6));
            detailRow.Cells.Add(Field("operators_transactions_data.deleted_articles_count", 0.6, "{0:0}", SummaryRunning.None));
            totalRow.Cells.Add(Field("operators_transactions_data.deleted_articles_count", 0.6, "{0:0}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Art. deleted", 0.6));
            detailRow.Cells.Add(Field("operators_transactions_data.cancelled_articles_count", 0.6, "{0:0}", SummaryRunning.None));
            totalRow.Cells.Add(Field("operators_transactions_data.cancelled_articles_count", 0.6, "{0:0}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Art. %", 0.6));
            detailRow.Cells.Add(Field("operators_transactions_data.articles_percent", 0.6, "{0:0.00}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.6));
            titleRow.Cells.Add(Cell("Offered", 0.6));
            detailRow.Cells.Add(Field("operators_transactions_data.offered_articles_count", 0.6, "{0:0}", SummaryRunning.None));
            totalRow.Cells.Add(Field("operators_transactions_data.offered_articles_count", 0.6, "{0:0}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Discarded", 0.6));
            detailRow.Cells.Add(Field("operators_transactions_data.discarded_articles_count", 0.6, "{0:0}", SummaryRunning.None));
            totalRow.Cells.Add(Field("operators_transactions_data.discarded_articles_count", 0.6, "{0:0}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Sold", 0.6));
            detailRow.Cells.Add(Field("operators_transactions_data.articles_sold", 0.6, "{0:0}", SummaryRunning.None));
            totalRow.Cells.Add(Field("operators_transactions_data.articles_sold", 0.6, "{0:0}", SummaryRunning.Report));
            PageHeaderBand pageHeader = new PageHeaderBand { HeightF = 22F };
            pageHeader.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 0F), SizeF = new SizeF(1069F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { titleRow } });
            DetailBand detail = new DetailBand { HeightF = 18F };
            detail.Controls.Add(new XRTable { SizeF = new SizeF(1069F, 18F), Rows = { detailRow } });
            ReportFooterBand footer = new ReportFooterBand { HeightF = 45F };
            // The form writes the legend only when it is asked for; an empty label takes no room.
            footer.Controls.Add(xrlLegend = new XRLabel { LocationFloat = new PointFloat(0F, 25F), SizeF = new SizeF(1069F, 18F), Multiline = true, CanGrow = true, CanShrink = true });
            footer.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 3F), SizeF = new SizeF(1069F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Top, Rows = { totalRow } });
            PageFooterBand pageFooter = new PageFooterBand { HeightF = 25F };
            pageFooter.Controls.Add(xrlPrintedBy = new XRLabel { LocationFloat = new PointFloat(0F, 5F), SizeF = new SizeF(300F, 18F) });
            pageFooter.Controls.Add(xrlVisibility = new XRLabel { LocationFloat = new PointFloat(300F, 5F), SizeF = new SizeF(569F, 18F) });
            pageFooter.Controls.Add(new XRPageInfo { LocationFloat = new PointFloat(869F, 5F), SizeF = new SizeF(200F, 18F), TextAlignment = TextAlignment.TopRight });
            // Each title stands as its column's values do (figures to the right).
            for (int i = 0; i < titleRow.Cells.Count; i++) titleRow.Cells[i].TextAlignment = detailRow.Cells[i].TextAlignment;
            Bands.AddRange(new Band[] { new TopMarginBand { HeightF = 50F }, header, pageHeader, detail, footer, pageFooter, new BottomMarginBand { HeightF = 50F } });
            DataMember = "operators_transactions_data";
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
