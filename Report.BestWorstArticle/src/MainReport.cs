using System.Drawing;
using System.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.BestWorstArticle
{
    /// <summary>
    /// Best and worst articles: the selection of the form in the header, then the four lists (best
    /// and worst by amount and by quantity), each an ArticlesReport subreport with its own data.
    /// </summary>
    public class MainReport : XtraReport
    {
        internal XRPictureBox xpbLogo;
        internal XRLabel xrlShops;
        internal XRLabel xrlTills;
        internal XRLabel xrlOperators;
        internal XRLabel xrlDateRange;
        internal XRLabel xrlTimeFrame;
        internal XRLabel xrlGroups;
        internal XRLabel xrlGroupBy;
        internal XRLabel xrlPriceLevels;
        internal XRLabel xrlVisibilityCriteria;
        internal XRLabel xrlBestWorstArticles;
        internal XRLabel xrlIncludeNoTurnoverArticles;
        internal XRLabel xrlCurrencyLabel;
        internal XRSubreport srBestAmount;
        internal XRSubreport srBestQuantity;
        internal XRSubreport srWorstAmount;
        internal XRSubreport srWorstQuantity;
        internal XRLabel xrlPrintedBy;
        internal XRLabel xrlVisibility;

        public MainReport()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Landscape = true;
            PaperKind = PaperKind.A4;
            Margins = new Margins(50, 50, 50, 50);
            Font = new Font("Calibri", 8F);
            ReportHeaderBand header = new ReportHeaderBand { HeightF = 314F };
            header.Controls.Add(new XRLabel { Text = "Best/worst articles", Font = new Font("Calibri", 18F, FontStyle.Bold), SizeF = new SizeF(859F, 35F) });
            header.Controls.Add(xpbLogo = new XRPictureBox { LocationFloat = new PointFloat(869F, 0F), SizeF = new SizeF(200F, 60F), Sizing = ImageSizeMode.ZoomImage });
            string[] captions = { "Shops :", "Tills :", "Operators :", "Date range :", "Time frame :", "Groups :", "Group by :", "Price levels :", "Visibility :", "Best/worst by group :", "Include no turnover articles :", "Currency :" };
            XRLabel[] values = { xrlShops = new XRLabel(), xrlTills = new XRLabel(), xrlOperators = new XRLabel(), xrlDateRange = new XRLabel(), xrlTimeFrame = new XRLabel(), xrlGroups = new XRLabel(), xrlGroupBy = new XRLabel(), xrlPriceLevels = new XRLabel(), xrlVisibilityCriteria = new XRLabel(), xrlBestWorstArticles = new XRLabel(), xrlIncludeNoTurnoverArticles = new XRLabel(), xrlCurrencyLabel = new XRLabel() };
            for (int i = 0; i < values.Length; i++)
            {
                header.Controls.Add(new XRLabel { Text = captions[i], LocationFloat = new PointFloat(0F, 45F + i * 22F), SizeF = new SizeF(150F, 20F) });
                values[i].LocationFloat = new PointFloat(150F, 45F + i * 22F);
                values[i].SizeF = new SizeF(709F, 20F);
                header.Controls.Add(values[i]);
            }
            DetailBand detail = new DetailBand { HeightF = 120F };
            detail.Controls.Add(srBestAmount = new XRSubreport { LocationFloat = new PointFloat(0F, 0F), SizeF = new SizeF(1069F, 25F), ReportSource = new ArticlesReport() });
            detail.Controls.Add(srBestQuantity = new XRSubreport { LocationFloat = new PointFloat(0F, 30F), SizeF = new SizeF(1069F, 25F), ReportSource = new ArticlesReport() });
            detail.Controls.Add(srWorstAmount = new XRSubreport { LocationFloat = new PointFloat(0F, 60F), SizeF = new SizeF(1069F, 25F), ReportSource = new ArticlesReport() });
            detail.Controls.Add(srWorstQuantity = new XRSubreport { LocationFloat = new PointFloat(0F, 90F), SizeF = new SizeF(1069F, 25F), ReportSource = new ArticlesReport() });
            PageFooterBand pageFooter = new PageFooterBand { HeightF = 25F };
            pageFooter.Controls.Add(xrlPrintedBy = new XRLabel { LocationFloat = new PointFloat(0F, 5F), SizeF = new SizeF(300F, 18F) });
            pageFooter.Controls.Add(xrlVisibility = new XRLabel { LocationFloat = new PointFloat(300F, 5F), SizeF = new SizeF(569F, 18F) });
            pageFooter.Controls.Add(new XRPageInfo { LocationFloat = new PointFloat(869F, 5F), SizeF = new SizeF(200F, 18F), TextAlignment = TextAlignment.TopRight });
            Bands.AddRange(new Band[] { new TopMarginBand { HeightF = 50F }, header, detail, pageFooter, new BottomMarginBand { HeightF = 50F } });
        }
    }
}
