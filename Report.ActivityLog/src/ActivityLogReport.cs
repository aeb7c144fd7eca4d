using System.Drawing;
using System.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.ActivityLog
{
    /// <summary>
    /// The activity log: the selection made on the form in the header, then one line per logged
    /// activity of ActivityLog_data in time order, and the number of activities at the end.
    /// </summary>
    public class ActivityLogReport : XtraReport
    {
        internal XRPictureBox xpbLogo;
        internal XRLabel xrlDateFrom;
        internal XRLabel xrlDateTo;
        internal XRLabel xrlTimeFrom;
        internal XRLabel xrlTimeTo;
        internal XRLabel xrlShops;
        internal XRLabel xrlTills;
        internal XRLabel xrlOperators;
        internal XRLabel xrlActivityTypes;
        internal XRLabel xrlVisibilityCriteria;
        internal XRLabel xrlPrintedBy;
        internal XRLabel xrlVisibility;

        public ActivityLogReport()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Landscape = true;
            PaperKind = PaperKind.A4;
            Margins = new Margins(50, 50, 50, 50);
            Font = new Font("Calibri", 8F);
            // Texts keep 2 hundredths of an inch from their cells' sides, so a date or figure aligned right does not run into the next column's text.
            Padding = new PaddingInfo(2, 2, 0, 0, 100F);

            ReportHeaderBand header = new ReportHeaderBand { HeightF = 250F };
            header.Controls.Add(new XRLabel { Text = "Activity log", Font = new Font("Calibri", 18F, FontStyle.Bold), SizeF = new SizeF(700F, 35F) });
            header.Controls.Add(xpbLogo = new XRPictureBox { LocationFloat = new PointFloat(869F, 0F), SizeF = new SizeF(200F, 60F), Sizing = ImageSizeMode.ZoomImage });
            string[] captions = { "Date from :", "Date to :", "Time from :", "Time to :", "Shops :", "Tills :", "Operators :", "Activities :", "Visibility :" };
            XRLabel[] values = { xrlDateFrom = new XRLabel(), xrlDateTo = new XRLabel(), xrlTimeFrom = new XRLabel(), xrlTimeTo = new XRLabel(), xrlShops = new XRLabel(), xrlTills = new XRLabel(), xrlOperators = new XRLabel(), xrlActivityTypes = new XRLabel(), xrlVisibilityCriteria = new XRLabel() };
            for (int i = 0; i < values.Length; i++)
            {
                header.Controls.Add(new XRLabel { Text = captions[i], LocationFloat = new PointFloat(0F, 45F + i * 22F), SizeF = new SizeF(120F, 20F) });
                values[i].LocationFloat = new PointFloat(120F, 45F + i * 22F);
                values[i].SizeF = new SizeF(949F, 20F);
                header.Controls.Add(values[i]);
            }

            string[] fields = { "ACTIVITY_TIMESTAMP", "ACTIVITY_TYPE", "shopcode", "tillcode", "opcode", "OP2CODE", "artcode", "artdesc", "menudesc", "actqty", "actamount", "actfunccode", "acthallnum", "acttablenum", "actbillnum", "notes1", "notes2" };
            string[] titles = { "Date / time", "Activity", "Shop", "Till", "Operator", "2nd operator", "Article", "Description", "Menu", "Qty", "Amount", "Function", "Hall", "Table", "Bill", "Notes 1", "Notes 2" };
            double[] weights = { 1.5, 1.4, 0.6, 0.6, 0.7, 0.7, 0.7, 1.5, 1.0, 0.6, 0.8, 0.7, 0.5, 0.5, 0.6, 1.2, 1.1 };
            XRTableRow titleRow = new XRTableRow();
            XRTableRow detailRow = new XRTableRow();
            for (int i = 0; i < fields.Length; i++)
            {
                titleRow.Cells.Add(new XRTableCell { Text = titles[i], Weight = weights[i] });
                XRTableCell cell = new XRTableCell { Weight = weights[i] };
                cell.DataBindings.Add("Text", null, "ActivityLog_data." + fields[i], i == 0 ? "{0:g}" : i == 10 ? "{0:n2}" : null);
                if (i == 9 || i == 10)
                {
                    cell.TextAlignment = TextAlignment.TopRight;
                }
                detailRow.Cells.Add(cell);
            }
            PageHeaderBand pageHeader = new PageHeaderBand { HeightF = 22F };
            pageHeader.Controls.Add(new XRTable { SizeF = new SizeF(1069F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { titleRow } });
            DetailBand detail = new DetailBand { HeightF = 18F };
            detail.Controls.Add(new XRTable { SizeF = new SizeF(1069F, 18F), Rows = { detailRow } });

            ReportFooterBand footer = new ReportFooterBand { HeightF = 25F };
            XRLabel count = new XRLabel { LocationFloat = new PointFloat(0F, 5F), SizeF = new SizeF(300F, 18F), Font = new Font("Calibri", 8F, FontStyle.Bold), Summary = new XRSummary(SummaryRunning.Report, SummaryFunc.Count, "Activities: {0}") };
            count.DataBindings.Add("Text", null, "ActivityLog_data.ACTIVITY_TIMESTAMP");
            footer.Controls.Add(count);

            PageFooterBand pageFooter = new PageFooterBand { HeightF = 25F };
            pageFooter.Controls.Add(xrlPrintedBy = new XRLabel { LocationFloat = new PointFloat(0F, 5F), SizeF = new SizeF(400F, 18F) });
            pageFooter.Controls.Add(xrlVisibility = new XRLabel { LocationFloat = new PointFloat(400F, 5F), SizeF = new SizeF(469F, 18F) });
            pageFooter.Controls.Add(new XRPageInfo { LocationFloat = new PointFloat(869F, 5F), SizeF = new SizeF(200F, 18F), TextAlignment = TextAlignment.TopRight });

            // Each title stands as its column's values do (figures to the right).
            for (int i = 0; i < titleRow.Cells.Count; i++) titleRow.Cells[i].TextAlignment = detailRow.Cells[i].TextAlignment;
            Bands.AddRange(new Band[] { new TopMarginBand { HeightF = 50F }, header, pageHeader, detail, footer, pageFooter, new BottomMarginBand { HeightF = 50F } });
            DataMember = "ActivityLog_data";
        }
    }
}
