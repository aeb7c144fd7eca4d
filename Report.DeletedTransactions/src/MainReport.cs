using System.Drawing;
using System.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.DeletedTransactions
{
    /// <summary>
    /// Deleted transactions: the selection of the form in the header, then the deleted transactions
    /// and, when chosen on the form, the deleted articles, the returned articles and the reversal
    /// transactions, each a subreport with its own data.
    /// </summary>
    public class MainReport : XtraReport
    {
        internal XRPictureBox xpbLogo;
        internal XRLabel xrlShops;
        internal XRLabel xrlTills;
        internal XRLabel xrlOperators;
        internal XRLabel xrlDateRange;
        internal XRLabel xrlTransactionDeletionType;
        internal XRLabel xrlVisibilityCriteria;
        internal XRLabel xrlCurrency;
        internal XRSubreport srTransactions;
        internal XRSubreport srDelArticles;
        internal XRSubreport srRetArticles;
        internal XRSubreport srStorno;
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
            ReportHeaderBand header = new ReportHeaderBand { HeightF = 204F };
            header.Controls.Add(new XRLabel { Text = "Deleted transactions", Font = new Font("Calibri", 18F, FontStyle.Bold), SizeF = new SizeF(859F, 35F) });
            header.Controls.Add(xpbLogo = new XRPictureBox { LocationFloat = new PointFloat(869F, 0F), SizeF = new SizeF(200F, 60F), Sizing = ImageSizeMode.ZoomImage });
            string[] captions = { "Shops :", "Tills :", "Operators :", "Date range :", "Deletion type :", "Visibility :", "Currency :" };
            XRLabel[] values = { xrlShops = new XRLabel(), xrlTills = new XRLabel(), xrlOperators = new XRLabel(), xrlDateRange = new XRLabel(), xrlTransactionDeletionType = new XRLabel(), xrlVisibilityCriteria = new XRLabel(), xrlCurrency = new XRLabel() };
            for (int i = 0; i < values.Length; i++)
            {
                header.Controls.Add(new XRLabel { Text = captions[i], LocationFloat = new PointFloat(0F, 45F + i * 22F), SizeF = new SizeF(150F, 20F) });
                values[i].LocationFloat = new PointFloat(150F, 45F + i * 22F);
                values[i].SizeF = new SizeF(709F, 20F);
                header.Controls.Add(values[i]);
            }
            DetailBand detail = new DetailBand { HeightF = 120F };
            detail.Controls.Add(srTransactions = new XRSubreport { LocationFloat = new PointFloat(0F, 0F), SizeF = new SizeF(1069F, 25F), ReportSource = new DeletedTransactionsReport() });
            detail.Controls.Add(srDelArticles = new XRSubreport { LocationFloat = new PointFloat(0F, 30F), SizeF = new SizeF(1069F, 25F), ReportSource = new DeletedArticlesReport(), Visible = false });
            detail.Controls.Add(srRetArticles = new XRSubreport { LocationFloat = new PointFloat(0F, 60F), SizeF = new SizeF(1069F, 25F), ReportSource = new DeletedArticlesReport(), Visible = false });
            detail.Controls.Add(srStorno = new XRSubreport { LocationFloat = new PointFloat(0F, 90F), SizeF = new SizeF(1069F, 25F), ReportSource = new StornoReport(), Visible = false });
            PageFooterBand pageFooter = new PageFooterBand { HeightF = 25F };
            pageFooter.Controls.Add(xrlPrintedBy = new XRLabel { LocationFloat = new PointFloat(0F, 5F), SizeF = new SizeF(300F, 18F) });
            pageFooter.Controls.Add(xrlVisibility = new XRLabel { LocationFloat = new PointFloat(300F, 5F), SizeF = new SizeF(569F, 18F) });
            pageFooter.Controls.Add(new XRPageInfo { LocationFloat = new PointFloat(869F, 5F), SizeF = new SizeF(200F, 18F), TextAlignment = TextAlignment.TopRight });
            Bands.AddRange(new Band[] { new TopMarginBand { HeightF = 50F }, header, detail, pageFooter, new BottomMarginBand { HeightF = 50F } });
        }
    }
}
