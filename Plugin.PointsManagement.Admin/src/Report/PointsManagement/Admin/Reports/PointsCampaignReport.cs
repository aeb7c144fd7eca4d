using System.Drawing;
using System.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Plugin.PointsManagement.Admin.Reports
{
    /// <summary>
    /// Points per campaign: one line per transaction of points_campaign with the card, customer,
    /// shop, operator and the points gained, spent and left. Grouped by campaign, the campaign goes
    /// into a group header and the form removes its columns from xrtCampaignHeader and
    /// xrtCampaignDetailTable (the first caption column, the first two detail columns).
    /// </summary>
    public class PointsCampaignReport : XtraReport
    {
        internal XRPictureBox xpbLogo;
        internal XRLabel xrlPrintedBy;
        internal XRLabel xrlCampaigns;
        internal XRLabel xrlShops;
        internal XRLabel xrlOperators;
        internal XRLabel xrlDateRange;
        internal XRLabel xrlCardFilter;
        internal XRLabel xrlVisibilityCriteria;
        internal XRLabel xrlVisibility;
        internal XRTable xrtCampaignHeader;
        internal XRTable xrtCampaignDetailTable;
        private GroupHeaderBand campaignGroupHeader;

        public PointsCampaignReport()
        {
            InitializeComponent();
        }

        /// <summary>Starts a group header, with the campaign, at each campaign change.</summary>
        internal void AddCampaignHeaderGrouping()
        {
            if (!Bands.Contains(campaignGroupHeader))
                Bands.Add(campaignGroupHeader);
        }

        /// <summary>Prints the rows one after the other, the campaign in its own columns.</summary>
        internal void RemoveCampaignHeaderGrouping()
        {
            if (Bands.Contains(campaignGroupHeader))
                Bands.Remove(campaignGroupHeader);
        }

        private void InitializeComponent()
        {
            Landscape = true;
            PaperKind = PaperKind.A4;
            Margins = new Margins(50, 50, 50, 50);
            Font = new Font("Calibri", 8F);

            ReportHeaderBand header = new ReportHeaderBand { HeightF = 200F };
            header.Controls.Add(new XRLabel { Text = "Points campaigns", Font = new Font("Calibri", 18F, FontStyle.Bold), SizeF = new SizeF(700F, 35F) });
            header.Controls.Add(xpbLogo = new XRPictureBox { LocationFloat = new PointFloat(869F, 0F), SizeF = new SizeF(200F, 60F), Sizing = ImageSizeMode.ZoomImage });
            XRLabel[] values = { xrlCampaigns = new XRLabel(), xrlShops = new XRLabel(), xrlOperators = new XRLabel(), xrlDateRange = new XRLabel(), xrlCardFilter = new XRLabel(), xrlVisibilityCriteria = new XRLabel(), xrlVisibility = new XRLabel() };
            string[] captions = { "Campaigns :", "Shops :", "Operators :", "Date range :", "Card number :", "Visibility criteria :", "Visibility :" };
            for (int i = 0; i < values.Length; i++)
            {
                header.Controls.Add(new XRLabel { Text = captions[i], LocationFloat = new PointFloat(0F, 50F + 20F * i), SizeF = new SizeF(120F, 20F) });
                values[i].LocationFloat = new PointFloat(120F, 50F + 20F * i);
                values[i].SizeF = new SizeF(700F, 20F);
                header.Controls.Add(values[i]);
            }

            XRTableRow captionRow = new XRTableRow();
            captionRow.Cells.Add(new XRTableCell { Text = "Campaign", Weight = 3 });
            XRTableRow detailRow = new XRTableRow();
            detailRow.Cells.Add(Cell("campaign_code", 1, null));
            detailRow.Cells.Add(Cell("campaign_description", 2, null));
            string[,] columns = { { "Date", "trans_date", "{0:g}" }, { "Trans.", "trans_num", null }, { "Shop", "shop_description", null }, { "Operator", "operator_description", null }, { "Customer", "customer_description", null }, { "Card", "points_card_num", null }, { "Gained", "points_gained", "{0:0.##}" }, { "Spent", "points_spent", "{0:0.##}" }, { "Balance", "points_balance", "{0:0.##}" } };
            for (int i = 0; i < columns.GetLength(0); i++)
            {
                double weight = columns[i, 2] == "{0:0.##}" ? 1 : 2;
                captionRow.Cells.Add(new XRTableCell { Text = columns[i, 0], Weight = weight });
                detailRow.Cells.Add(Cell(columns[i, 1], weight, columns[i, 2]));
            }

            PageHeaderBand pageHeader = new PageHeaderBand { HeightF = 20F };
            pageHeader.Controls.Add(xrtCampaignHeader = new XRTable { SizeF = new SizeF(1069F, 18F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { captionRow } });
            DetailBand detail = new DetailBand { HeightF = 16F };
            detail.Controls.Add(xrtCampaignDetailTable = new XRTable { SizeF = new SizeF(1069F, 16F), Rows = { detailRow } });

            campaignGroupHeader = new GroupHeaderBand { HeightF = 22F };
            campaignGroupHeader.GroupFields.Add(new GroupField("campaign_code"));
            XRLabel campaign = new XRLabel { LocationFloat = new PointFloat(0F, 2F), SizeF = new SizeF(700F, 18F), Font = new Font("Calibri", 9F, FontStyle.Bold) };
            campaign.DataBindings.Add("Text", null, "points_campaign.campaign_description");
            campaignGroupHeader.Controls.Add(campaign);

            PageFooterBand pageFooter = new PageFooterBand { HeightF = 25F };
            pageFooter.Controls.Add(xrlPrintedBy = new XRLabel { LocationFloat = new PointFloat(0F, 5F), SizeF = new SizeF(600F, 18F) });
            pageFooter.Controls.Add(new XRPageInfo { LocationFloat = new PointFloat(869F, 5F), SizeF = new SizeF(200F, 18F), TextAlignment = TextAlignment.TopRight });

            Bands.AddRange(new Band[] { new TopMarginBand { HeightF = 50F }, header, pageHeader, detail, pageFooter, new BottomMarginBand { HeightF = 50F } });
            DataMember = "points_campaign";
        }

        private static XRTableCell Cell(string field, double weight, string format)
        {
            XRTableCell cell = new XRTableCell { Weight = weight };
            cell.DataBindings.Add("Text", null, "points_campaign." + field, format);
            return cell;
        }
    }
}
