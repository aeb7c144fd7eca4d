using System.Drawing;
using System.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.FinancialOverview1.ProfitCenter
{
    /// <summary>
    /// Financial overview per profit center: the selection of the form in the header (each label
    /// carrying its caption), then the tills, operators, groups, credit cards, vouchers,
    /// currencies, VAT and offered/discarded articles parts, each a subreport with its own data.
    /// </summary>
    public class MainReport : XtraReport
    {
        internal XRPictureBox xpbLogo;
        internal XRLabel xrlShops;
        internal XRLabel xrlTills;
        internal XRLabel xrlOperators;
        internal XRLabel xrlProfitCenter;
        internal XRLabel xrlActivities;
        internal XRLabel xrlDateRange;
        internal XRLabel xrlVisibilityCriteria;
        internal XRLabel xrlCurrency;
        internal XRSubreport srTills;
        internal XRSubreport srOperators;
        internal XRSubreport srGroups;
        internal XRSubreport srCreditCards;
        internal XRSubreport srVouchers;
        internal XRSubreport srCurrencies;
        internal XRSubreport srVats;
        internal XRSubreport srArticleCausalsTills;
        internal XRSubreport srArticleCausalsOperators;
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
            ReportHeaderBand header = new ReportHeaderBand { HeightF = 226F };
            header.Controls.Add(new XRLabel { Text = "Financial overview by profit center", Font = new Font("Calibri", 18F, FontStyle.Bold), SizeF = new SizeF(859F, 35F) });
            header.Controls.Add(xpbLogo = new XRPictureBox { LocationFloat = new PointFloat(869F, 0F), SizeF = new SizeF(200F, 60F), Sizing = ImageSizeMode.ZoomImage });
            string[] captions = { "", "", "", "", "", "", "", "Currency :" };
            XRLabel[] values = { xrlShops = new XRLabel(), xrlTills = new XRLabel(), xrlOperators = new XRLabel(), xrlProfitCenter = new XRLabel(), xrlActivities = new XRLabel(), xrlDateRange = new XRLabel(), xrlVisibilityCriteria = new XRLabel(), xrlCurrency = new XRLabel() };
            for (int i = 0; i < values.Length; i++)
            {
                header.Controls.Add(new XRLabel { Text = captions[i], LocationFloat = new PointFloat(0F, 45F + i * 22F), SizeF = new SizeF(150F, 20F) });
                values[i].LocationFloat = new PointFloat(150F, 45F + i * 22F);
                values[i].SizeF = new SizeF(709F, 20F);
                header.Controls.Add(values[i]);
            }
            DetailBand detail = new DetailBand { HeightF = 270F };
            detail.Controls.Add(srTills = new XRSubreport { LocationFloat = new PointFloat(0F, 0F), SizeF = new SizeF(1069F, 25F), ReportSource = new TillsReport() });
            detail.Controls.Add(srOperators = new XRSubreport { LocationFloat = new PointFloat(0F, 30F), SizeF = new SizeF(1069F, 25F), ReportSource = new OperatorsReport() });
            detail.Controls.Add(srGroups = new XRSubreport { LocationFloat = new PointFloat(0F, 60F), SizeF = new SizeF(1069F, 25F), ReportSource = new GroupsReport() });
            detail.Controls.Add(srCreditCards = new XRSubreport { LocationFloat = new PointFloat(0F, 90F), SizeF = new SizeF(1069F, 25F), ReportSource = new CreditCardsReport() });
            detail.Controls.Add(srVouchers = new XRSubreport { LocationFloat = new PointFloat(0F, 120F), SizeF = new SizeF(1069F, 25F), ReportSource = new VouchersReport() });
            detail.Controls.Add(srCurrencies = new XRSubreport { LocationFloat = new PointFloat(0F, 150F), SizeF = new SizeF(1069F, 25F), ReportSource = new CurrenciesReport() });
            detail.Controls.Add(srVats = new XRSubreport { LocationFloat = new PointFloat(0F, 180F), SizeF = new SizeF(1069F, 25F), ReportSource = new VatsReport() });
            detail.Controls.Add(srArticleCausalsTills = new XRSubreport { LocationFloat = new PointFloat(0F, 210F), SizeF = new SizeF(1069F, 25F), ReportSource = new ArticleCausalsTillsReport() });
            detail.Controls.Add(srArticleCausalsOperators = new XRSubreport { LocationFloat = new PointFloat(0F, 240F), SizeF = new SizeF(1069F, 25F), ReportSource = new ArticleCausalsOperatorsReport() });
            PageFooterBand pageFooter = new PageFooterBand { HeightF = 25F };
            pageFooter.Controls.Add(xrlPrintedBy = new XRLabel { LocationFloat = new PointFloat(0F, 5F), SizeF = new SizeF(300F, 18F) });
            pageFooter.Controls.Add(xrlVisibility = new XRLabel { LocationFloat = new PointFloat(300F, 5F), SizeF = new SizeF(569F, 18F) });
            pageFooter.Controls.Add(new XRPageInfo { LocationFloat = new PointFloat(869F, 5F), SizeF = new SizeF(200F, 18F), TextAlignment = TextAlignment.TopRight });
            Bands.AddRange(new Band[] { new TopMarginBand { HeightF = 50F }, header, detail, pageFooter, new BottomMarginBand { HeightF = 50F } });
        }
    }
}
