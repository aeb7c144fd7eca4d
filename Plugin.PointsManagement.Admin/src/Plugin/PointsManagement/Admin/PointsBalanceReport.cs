using System.Drawing;
using System.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Plugin.PointsManagement.Admin
{
    /// <summary>
    /// Points balance: one line per card and campaign of PointsBalanceData with the customer, the last
    /// transaction, the points left, the points reserved for prizes and the discount still to spend.
    /// The form writes the filters into xrlCompanies and xrlCostCenters and appends the customer to
    /// xrlCustomer.
    /// </summary>
    public class PointsBalanceReport : XtraReport
    {
        internal XRPictureBox xpbLogo;
        internal XRLabel xrlPrintedBy;
        internal XRLabel xrlCompanies;
        internal XRLabel xrlCostCenters;
        internal XRLabel xrlCustomer;

        public PointsBalanceReport()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Landscape = true;
            PaperKind = PaperKind.A4;
            Margins = new Margins(50, 50, 50, 50);
            Font = new Font("Calibri", 8F);

            ReportHeaderBand header = new ReportHeaderBand { HeightF = 120F };
            header.Controls.Add(new XRLabel { Text = "Points balance", Font = new Font("Calibri", 18F, FontStyle.Bold), SizeF = new SizeF(700F, 35F) });
            header.Controls.Add(xpbLogo = new XRPictureBox { LocationFloat = new PointFloat(869F, 0F), SizeF = new SizeF(200F, 60F), Sizing = ImageSizeMode.ZoomImage });
            header.Controls.Add(xrlCompanies = new XRLabel { LocationFloat = new PointFloat(0F, 50F), SizeF = new SizeF(800F, 20F) });
            header.Controls.Add(xrlCostCenters = new XRLabel { LocationFloat = new PointFloat(0F, 70F), SizeF = new SizeF(800F, 20F) });
            header.Controls.Add(xrlCustomer = new XRLabel { Text = "Customer: ", LocationFloat = new PointFloat(0F, 90F), SizeF = new SizeF(800F, 20F) });

            XRTableRow captionRow = new XRTableRow();
            XRTableRow detailRow = new XRTableRow();
            string[,] columns = { { "Customer", "customer_description", null }, { "Card", "card_num", null }, { "Campaign", "point_campaign_description", null }, { "Visibility", "visibility_description", null }, { "Last transaction", "last_transaction_date", "{0:d}" }, { "Points", "points", "{0:0.##}" }, { "Reserved", "reserved_points", "{0:0.##}" }, { "Discount", "remaining_discount", "{0:0.00}" } };
            for (int i = 0; i < columns.GetLength(0); i++)
            {
                double weight = columns[i, 2] == null ? 2 : 1;
                captionRow.Cells.Add(new XRTableCell { Text = columns[i, 0], Weight = weight });
                XRTableCell cell = new XRTableCell { Weight = weight };
                cell.DataBindings.Add("Text", null, "PointsBalanceData." + columns[i, 1], columns[i, 2]);
                detailRow.Cells.Add(cell);
            }

            PageHeaderBand pageHeader = new PageHeaderBand { HeightF = 20F };
            pageHeader.Controls.Add(new XRTable { SizeF = new SizeF(1069F, 18F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { captionRow } });
            DetailBand detail = new DetailBand { HeightF = 16F };
            detail.Controls.Add(new XRTable { SizeF = new SizeF(1069F, 16F), Rows = { detailRow } });

            PageFooterBand pageFooter = new PageFooterBand { HeightF = 25F };
            pageFooter.Controls.Add(xrlPrintedBy = new XRLabel { LocationFloat = new PointFloat(0F, 5F), SizeF = new SizeF(600F, 18F) });
            pageFooter.Controls.Add(new XRPageInfo { LocationFloat = new PointFloat(869F, 5F), SizeF = new SizeF(200F, 18F), TextAlignment = TextAlignment.TopRight });

            Bands.AddRange(new Band[] { new TopMarginBand { HeightF = 50F }, header, pageHeader, detail, pageFooter, new BottomMarginBand { HeightF = 50F } });
            DataMember = "PointsBalanceData";
        }
    }
}
