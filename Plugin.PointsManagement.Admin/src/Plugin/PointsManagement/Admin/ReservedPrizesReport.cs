using System.Drawing;
using System.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Plugin.PointsManagement.Admin
{
    /// <summary>
    /// Reserved prizes: one line per campaign and prize article of ReservedPrizesData with the number
    /// of reservations not yet collected, and their total. The form writes the campaign filter into
    /// xrlCampaigns.
    /// </summary>
    public class ReservedPrizesReport : XtraReport
    {
        internal XRPictureBox xpbLogo;
        internal XRLabel xrlPrintedBy;
        internal XRLabel xrlCampaigns;

        public ReservedPrizesReport()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            PaperKind = PaperKind.A4;
            Margins = new Margins(50, 50, 50, 50);
            Font = new Font("Calibri", 8F);

            ReportHeaderBand header = new ReportHeaderBand { HeightF = 80F };
            header.Controls.Add(new XRLabel { Text = "Reserved prizes", Font = new Font("Calibri", 18F, FontStyle.Bold), SizeF = new SizeF(500F, 35F) });
            header.Controls.Add(xpbLogo = new XRPictureBox { LocationFloat = new PointFloat(527F, 0F), SizeF = new SizeF(200F, 60F), Sizing = ImageSizeMode.ZoomImage });
            header.Controls.Add(xrlCampaigns = new XRLabel { LocationFloat = new PointFloat(0F, 50F), SizeF = new SizeF(500F, 20F) });

            XRTableRow captionRow = new XRTableRow();
            XRTableRow detailRow = new XRTableRow();
            XRTableRow totalRow = new XRTableRow();
            string[,] columns = { { "Campaign", "campaign_code", "1" }, { "", "campaign_desc", "3" }, { "Article", "article_code", "1" }, { "", "article_desc", "3" }, { "Reserved", "reserved_qty", "1" } };
            for (int i = 0; i < columns.GetLength(0); i++)
            {
                double weight = double.Parse(columns[i, 2]);
                captionRow.Cells.Add(new XRTableCell { Text = columns[i, 0], Weight = weight });
                XRTableCell cell = new XRTableCell { Weight = weight };
                cell.DataBindings.Add("Text", null, "ReservedPrizesData." + columns[i, 1]);
                detailRow.Cells.Add(cell);
                XRTableCell total = new XRTableCell { Weight = weight, Text = i == 0 ? "Total" : null };
                if (i == columns.GetLength(0) - 1)
                {
                    total.DataBindings.Add("Text", null, "ReservedPrizesData." + columns[i, 1]);
                    total.Summary = new XRSummary(SummaryRunning.Report, SummaryFunc.Sum, "{0}");
                }
                totalRow.Cells.Add(total);
            }

            PageHeaderBand pageHeader = new PageHeaderBand { HeightF = 20F };
            pageHeader.Controls.Add(new XRTable { SizeF = new SizeF(727F, 18F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { captionRow } });
            DetailBand detail = new DetailBand { HeightF = 16F };
            detail.Controls.Add(new XRTable { SizeF = new SizeF(727F, 16F), Rows = { detailRow } });
            ReportFooterBand footer = new ReportFooterBand { HeightF = 20F };
            footer.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 2F), SizeF = new SizeF(727F, 16F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Top, Rows = { totalRow } });

            PageFooterBand pageFooter = new PageFooterBand { HeightF = 25F };
            pageFooter.Controls.Add(xrlPrintedBy = new XRLabel { LocationFloat = new PointFloat(0F, 5F), SizeF = new SizeF(500F, 18F) });
            pageFooter.Controls.Add(new XRPageInfo { LocationFloat = new PointFloat(527F, 5F), SizeF = new SizeF(200F, 18F), TextAlignment = TextAlignment.TopRight });

            Bands.AddRange(new Band[] { new TopMarginBand { HeightF = 50F }, header, pageHeader, detail, footer, pageFooter, new BottomMarginBand { HeightF = 50F } });
            DataMember = "ReservedPrizesData";
        }
    }
}
