using System.Drawing;
using System.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.OrderAndDelivery.Drivers
{
    /// <summary>
    /// Deliveries per driver: the selection of the form in the header (each label carries its
    /// own caption), then the delivered transactions (drivers_data) per group of the form's
    /// grouping (group_id, described by group_desc), each followed by its articles when the form
    /// shows them, with totals per group and overall.
    /// </summary>
    public class DriversReport : XtraReport
    {
        internal XRPictureBox xpbLogo;
        internal XRLabel xrlDateTime;
        internal XRLabel xrlShops;
        internal XRLabel xrlTills;
        internal XRLabel xrlDrivers;
        internal XRLabel xrlPayments;
        internal XRTableCell xrTableCell29;
        internal XRSubreport srTransArticles;
        internal XRLabel xrlPrintedBy;
        internal XRLabel xrlVisibility;

        public DriversReport()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Landscape = true;
            PaperKind = PaperKind.A4;
            Margins = new Margins(50, 50, 50, 50);
            Font = new Font("Calibri", 8F);

            ReportHeaderBand header = new ReportHeaderBand { HeightF = 160F };
            header.Controls.Add(new XRLabel { Text = "Drivers", Font = new Font("Calibri", 18F, FontStyle.Bold), SizeF = new SizeF(859F, 35F) });
            header.Controls.Add(xpbLogo = new XRPictureBox { LocationFloat = new PointFloat(869F, 0F), SizeF = new SizeF(200F, 60F), Sizing = ImageSizeMode.ZoomImage });
            XRLabel[] values = { xrlDateTime = new XRLabel(), xrlShops = new XRLabel(), xrlTills = new XRLabel(), xrlDrivers = new XRLabel(), xrlPayments = new XRLabel() };
            for (int i = 0; i < values.Length; i++)
            {
                values[i].LocationFloat = new PointFloat(0F, 45F + i * 22F);
                values[i].SizeF = new SizeF(859F, 20F);
                header.Controls.Add(values[i]);
            }

            string[] fields = { "trans_num", "trans_date", "driver_description", "shop_description", "till_description", "punching_time", "pickup_time", "closing_time", "payment_type_desc", "total" };
            string[] titles = { "Trans.", "Date", "Driver", "Shop", "Till", "Punched", "Picked up", "Closed", "Payment", "Total" };
            double[] weights = { 0.6, 1.1, 1.5, 1.4, 1.2, 0.8, 0.8, 0.8, 1.2, 0.9 };
            XRTableRow titleRow = new XRTableRow();
            XRTableRow detailRow = new XRTableRow();
            XRTableRow groupTotalRow = new XRTableRow();
            XRTableRow totalRow = new XRTableRow();
            for (int i = 0; i < fields.Length; i++)
            {
                string format = i == 1 ? "{0:g}" : i >= 5 && i <= 7 ? "{0:t}" : i == 9 ? "{0:n2}" : null;
                titleRow.Cells.Add(new XRTableCell { Text = titles[i], Weight = weights[i] });
                XRTableCell cell = new XRTableCell { Weight = weights[i], TextAlignment = i == 9 ? TextAlignment.TopRight : TextAlignment.TopLeft };
                cell.DataBindings.Add("Text", null, "drivers_data." + fields[i], format);
                detailRow.Cells.Add(cell);
                groupTotalRow.Cells.Add(Total(i == 9, weights[i], SummaryRunning.Group));
                totalRow.Cells.Add(Total(i == 9, weights[i], SummaryRunning.Report));
            }
            PageHeaderBand pageHeader = new PageHeaderBand { HeightF = 22F };
            pageHeader.Controls.Add(new XRTable { SizeF = new SizeF(1069F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { titleRow } });

            GroupHeaderBand groupHeader = new GroupHeaderBand { HeightF = 22F };
            groupHeader.GroupFields.Add(new GroupField("group_id", XRColumnSortOrder.Ascending));
            xrTableCell29 = new XRTableCell { BackColor = Color.FromArgb(220, 230, 241) };
            xrTableCell29.DataBindings.Add("Text", null, "drivers_data.group_desc");
            groupHeader.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 2F), SizeF = new SizeF(1069F, 18F), Font = new Font("Calibri", 9F, FontStyle.Bold), Rows = { new XRTableRow { Cells = { xrTableCell29 } } } });
            GroupFooterBand groupFooter = new GroupFooterBand { HeightF = 22F };
            groupFooter.Controls.Add(new XRTable { SizeF = new SizeF(1069F, 18F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Top, Rows = { groupTotalRow } });

            DetailBand detail = new DetailBand { HeightF = 45F };
            detail.Controls.Add(new XRTable { SizeF = new SizeF(1069F, 18F), Rows = { detailRow } });
            detail.Controls.Add(srTransArticles = new XRSubreport { LocationFloat = new PointFloat(100F, 20F), SizeF = new SizeF(700F, 22F), ReportSource = new DriversArticlesReport() });
            srTransArticles.BeforePrint += SrTransArticles_BeforePrint;

            ReportFooterBand footer = new ReportFooterBand { HeightF = 25F };
            footer.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 3F), SizeF = new SizeF(1069F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Top, Rows = { totalRow } });

            PageFooterBand pageFooter = new PageFooterBand { HeightF = 25F };
            pageFooter.Controls.Add(xrlPrintedBy = new XRLabel { LocationFloat = new PointFloat(0F, 5F), SizeF = new SizeF(300F, 18F) });
            pageFooter.Controls.Add(xrlVisibility = new XRLabel { LocationFloat = new PointFloat(300F, 5F), SizeF = new SizeF(569F, 18F) });
            pageFooter.Controls.Add(new XRPageInfo { LocationFloat = new PointFloat(869F, 5F), SizeF = new SizeF(200F, 18F), TextAlignment = TextAlignment.TopRight });

            // Each title stands as its column's values do (figures to the right).
            for (int i = 0; i < titleRow.Cells.Count; i++) titleRow.Cells[i].TextAlignment = detailRow.Cells[i].TextAlignment;
            Bands.AddRange(new Band[] { new TopMarginBand { HeightF = 50F }, header, pageHeader, groupHeader, groupFooter, detail, footer, pageFooter, new BottomMarginBand { HeightF = 50F } });
            DataMember = "drivers_data";
        }

        /// <summary>Only the articles of the transaction being printed go under it.</summary>
        private void SrTransArticles_BeforePrint(object sender, PrintEventArgs e)
        {
            object transactionId = GetCurrentColumnValue("trans_id");
            srTransArticles.ReportSource.FilterString = "[trans_id] = " + (transactionId == null ? "-1" : transactionId.ToString());
        }

        /// <summary>The total of the amount column; an empty cell for the others.</summary>
        private static XRTableCell Total(bool amount, double weight, SummaryRunning running)
        {
            XRTableCell cell = new XRTableCell { Weight = weight, TextAlignment = TextAlignment.TopRight };
            if (amount)
            {
                cell.DataBindings.Add("Text", null, "drivers_data.total", "{0:n2}");
                cell.Summary = new XRSummary(running, SummaryFunc.Sum, "{0:n2}");
            }
            return cell;
        }
    }
}
