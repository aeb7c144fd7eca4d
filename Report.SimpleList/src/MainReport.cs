using System.Drawing;
using System.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.SimpleList
{
    /// <summary>
    /// Simple list: the articles, groups, operators and customers lists ticked on the form, each a
    /// subreport with its own data.
    /// </summary>
    public class MainReport : XtraReport
    {
        internal XRPictureBox xpbLogo;
        internal XRSubreport srArticles;
        internal XRSubreport srGroups;
        internal XRSubreport srOperators;
        internal XRSubreport srCustomers;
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
            ReportHeaderBand header = new ReportHeaderBand { HeightF = 45F };
            header.Controls.Add(new XRLabel { Text = "Simple list", Font = new Font("Calibri", 18F, FontStyle.Bold), SizeF = new SizeF(859F, 35F) });
            header.Controls.Add(xpbLogo = new XRPictureBox { LocationFloat = new PointFloat(869F, 0F), SizeF = new SizeF(200F, 60F), Sizing = ImageSizeMode.ZoomImage });
            DetailBand detail = new DetailBand { HeightF = 120F };
            detail.Controls.Add(srArticles = new XRSubreport { LocationFloat = new PointFloat(0F, 0F), SizeF = new SizeF(1069F, 25F), ReportSource = new ArticlesReport() });
            detail.Controls.Add(srGroups = new XRSubreport { LocationFloat = new PointFloat(0F, 30F), SizeF = new SizeF(1069F, 25F), ReportSource = new GroupsReport() });
            detail.Controls.Add(srOperators = new XRSubreport { LocationFloat = new PointFloat(0F, 60F), SizeF = new SizeF(1069F, 25F), ReportSource = new OperatorsReport() });
            detail.Controls.Add(srCustomers = new XRSubreport { LocationFloat = new PointFloat(0F, 90F), SizeF = new SizeF(1069F, 25F), ReportSource = new CustomersReport() });
            PageFooterBand pageFooter = new PageFooterBand { HeightF = 25F };
            pageFooter.Controls.Add(xrlPrintedBy = new XRLabel { LocationFloat = new PointFloat(0F, 5F), SizeF = new SizeF(300F, 18F) });
            pageFooter.Controls.Add(xrlVisibility = new XRLabel { LocationFloat = new PointFloat(300F, 5F), SizeF = new SizeF(569F, 18F) });
            pageFooter.Controls.Add(new XRPageInfo { LocationFloat = new PointFloat(869F, 5F), SizeF = new SizeF(200F, 18F), TextAlignment = TextAlignment.TopRight });
            Bands.AddRange(new Band[] { new TopMarginBand { HeightF = 50F }, header, detail, pageFooter, new BottomMarginBand { HeightF = 50F } });
        }
    }
}
