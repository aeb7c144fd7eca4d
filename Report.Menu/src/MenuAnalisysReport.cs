using System.Drawing;
using System.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.MenuReport
{
    /// <summary>
    /// Menu analysis: the selection of the form in the header, then per menu (with its quantity,
    /// amount, offered and discarded quantities) the articles sold in it with their share of the
    /// menu's reference price, and the totals. The form fills the report totals
    /// (ReportMenuQuantityTotal, ReportNetTotal, ReportReferenceTotal).
    /// </summary>
    public class MenuAnalisysReport : XtraReport
    {
        internal XRPictureBox xpbLogo2;
        internal XRLabel xrlShops;
        internal XRLabel xrlTills;
        internal XRLabel xrlOperators;
        internal XRLabel xrlPricelevels;
        internal XRLabel xrlMenus;
        internal XRLabel xrlDateRange;
        internal XRLabel xrlTimeFrame;
        internal XRLabel xrlCustomer;
        internal XRLabel xrlPrintArticles;
        internal XRLabel xrlVisibilityCriteria;
        internal XRLabel xrlCurrency;
        internal DetailBand detailBand;
        internal XRTableCell xrcArticleHeader;
        public decimal ReportMenuQuantityTotal;
        public decimal ReportNetTotal;
        public decimal ReportReferenceTotal;
        internal XRLabel xrlPrintedBy;
        internal XRLabel xrlVisibility;

        public MenuAnalisysReport()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Landscape = true;
            PaperKind = PaperKind.A4;
            Margins = new Margins(50, 50, 50, 50);
            Font = new Font("Calibri", 8F);
            ReportHeaderBand header = new ReportHeaderBand { HeightF = 292F };
            header.Controls.Add(new XRLabel { Text = "Menu analysis", Font = new Font("Calibri", 18F, FontStyle.Bold), SizeF = new SizeF(859F, 35F) });
            header.Controls.Add(xpbLogo2 = new XRPictureBox { LocationFloat = new PointFloat(869F, 0F), SizeF = new SizeF(200F, 60F), Sizing = ImageSizeMode.ZoomImage });
            string[] captions = { "Shops :", "Tills :", "Operators :", "Price levels :", "Menus :", "Date range :", "Time frame :", "Customer :", "Print articles :", "Visibility :", "Currency :" };
            XRLabel[] values = { xrlShops = new XRLabel(), xrlTills = new XRLabel(), xrlOperators = new XRLabel(), xrlPricelevels = new XRLabel(), xrlMenus = new XRLabel(), xrlDateRange = new XRLabel(), xrlTimeFrame = new XRLabel(), xrlCustomer = new XRLabel(), xrlPrintArticles = new XRLabel(), xrlVisibilityCriteria = new XRLabel(), xrlCurrency = new XRLabel() };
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
            titleRow.Cells.Add(xrcArticleHeader = Cell("Article", 0.8));
            detailRow.Cells.Add(Field("menus_data.article_code", 0.8, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.8));
            titleRow.Cells.Add(Cell("Description", 2));
            detailRow.Cells.Add(Field("menus_data.article_description", 2, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 2));
            titleRow.Cells.Add(Cell("Pieces", 0.7));
            detailRow.Cells.Add(Field("menus_data.pieces_sold", 0.7, "{0:0.###}", SummaryRunning.None));
            totalRow.Cells.Add(Field("menus_data.pieces_sold", 0.7, "{0:0.###}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Offered", 0.7));
            detailRow.Cells.Add(Field("menus_data.pieces_sold_offer", 0.7, "{0:0.###}", SummaryRunning.None));
            totalRow.Cells.Add(Field("menus_data.pieces_sold_offer", 0.7, "{0:0.###}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Discarded", 0.7));
            detailRow.Cells.Add(Field("menus_data.pieces_sold_perte", 0.7, "{0:0.###}", SummaryRunning.None));
            totalRow.Cells.Add(Field("menus_data.pieces_sold_perte", 0.7, "{0:0.###}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Gross amount", 1));
            detailRow.Cells.Add(Field("menus_data.amount_sold", 1, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("menus_data.amount_sold", 1, "{0:n2}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Net amount", 1));
            detailRow.Cells.Add(Field("menus_data.amount_net", 1, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("menus_data.amount_net", 1, "{0:n2}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Average price", 0.9));
            detailRow.Cells.Add(Field("menus_data.average_price", 0.9, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.9));
            titleRow.Cells.Add(Cell("Reference", 1));
            detailRow.Cells.Add(Field("menus_data.reference_price", 1, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("menus_data.reference_price", 1, "{0:n2}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Menu %", 0.7));
            detailRow.Cells.Add(Field("menus_data.menu_percent", 0.7, "{0:0.00}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.7));
            PageHeaderBand pageHeader = new PageHeaderBand { HeightF = 22F };
            pageHeader.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 0F), SizeF = new SizeF(1069F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { titleRow } });
            GroupHeaderBand group0 = new GroupHeaderBand { HeightF = 20F, Level = 0 };
            group0.GroupFields.Add(new GroupField("menu_code", XRColumnSortOrder.Ascending));
            XRLabel groupLabel0 = new XRLabel { LocationFloat = new PointFloat(0F, 2F), SizeF = new SizeF(1069F, 18F), Font = new Font("Calibri", 9F, FontStyle.Bold) };
            groupLabel0.DataBindings.Add("Text", null, "menus_data.menu_description", "Menu {0}");
            group0.Controls.Add(groupLabel0);
            XRTableRow groupTotalRow0 = new XRTableRow();
            groupTotalRow0.Cells.Add(Cell("", 0.8));
            groupTotalRow0.Cells.Add(Cell("", 2));
            groupTotalRow0.Cells.Add(Field("menus_data.pieces_sold", 0.7, "{0:0.###}", SummaryRunning.Group));
            groupTotalRow0.Cells.Add(Field("menus_data.pieces_sold_offer", 0.7, "{0:0.###}", SummaryRunning.Group));
            groupTotalRow0.Cells.Add(Field("menus_data.pieces_sold_perte", 0.7, "{0:0.###}", SummaryRunning.Group));
            groupTotalRow0.Cells.Add(Field("menus_data.amount_sold", 1, "{0:n2}", SummaryRunning.Group));
            groupTotalRow0.Cells.Add(Field("menus_data.amount_net", 1, "{0:n2}", SummaryRunning.Group));
            groupTotalRow0.Cells.Add(Cell("", 0.9));
            groupTotalRow0.Cells.Add(Field("menus_data.reference_price", 1, "{0:n2}", SummaryRunning.Group));
            groupTotalRow0.Cells.Add(Cell("", 0.7));
            GroupFooterBand groupFooter0 = new GroupFooterBand { HeightF = 20F, Level = 0 };
            groupFooter0.Controls.Add(new XRTable { SizeF = new SizeF(1069F, 18F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Top, Rows = { groupTotalRow0 } });
            detailBand = new DetailBand { HeightF = 18F };
            detailBand.Controls.Add(new XRTable { SizeF = new SizeF(1069F, 18F), Rows = { detailRow } });
            ReportFooterBand footer = new ReportFooterBand { HeightF = 25F };
            footer.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 3F), SizeF = new SizeF(1069F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Top, Rows = { totalRow } });
            PageFooterBand pageFooter = new PageFooterBand { HeightF = 25F };
            pageFooter.Controls.Add(xrlPrintedBy = new XRLabel { LocationFloat = new PointFloat(0F, 5F), SizeF = new SizeF(300F, 18F) });
            pageFooter.Controls.Add(xrlVisibility = new XRLabel { LocationFloat = new PointFloat(300F, 5F), SizeF = new SizeF(569F, 18F) });
            pageFooter.Controls.Add(new XRPageInfo { LocationFloat = new PointFloat(869F, 5F), SizeF = new SizeF(200F, 18F), TextAlignment = TextAlignment.TopRight });
            // Each title stands as its column's values do (figures to the right).
            for (int i = 0; i < titleRow.Cells.Count; i++) titleRow.Cells[i].TextAlignment = detailRow.Cells[i].TextAlignment;
            Bands.AddRange(new Band[] { new TopMarginBand { HeightF = 50F }, header, pageHeader, group0, groupFooter0, detailBand, footer, pageFooter, new BottomMarginBand { HeightF = 50F } });
            DataMember = "menus_data";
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
