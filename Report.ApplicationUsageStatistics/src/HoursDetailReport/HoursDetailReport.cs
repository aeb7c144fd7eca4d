using System.Drawing;
using System.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.HoursDetailReport
{
    /// <summary>
    /// Hours per operator and day: one line per operator of DaysDetailByUser with the logged hours
    /// of each day of the period and their total. The form writes the day numbers into xrTC1 to
    /// xrTC31 and the month, where it changes, into xrTCM1 to xrTCM31 (found by field name, so
    /// these fields stay public).
    /// </summary>
    public class HoursDetailReport : XtraReport
    {
        internal XRPictureBox xpbLogo;
        internal XRLabel xrlPrintedBy;
        internal XRLabel xrlDateRange;
        public XRTableCell xrTCM1;
        public XRTableCell xrTC1;
        public XRTableCell xrTCM2;
        public XRTableCell xrTC2;
        public XRTableCell xrTCM3;
        public XRTableCell xrTC3;
        public XRTableCell xrTCM4;
        public XRTableCell xrTC4;
        public XRTableCell xrTCM5;
        public XRTableCell xrTC5;
        public XRTableCell xrTCM6;
        public XRTableCell xrTC6;
        public XRTableCell xrTCM7;
        public XRTableCell xrTC7;
        public XRTableCell xrTCM8;
        public XRTableCell xrTC8;
        public XRTableCell xrTCM9;
        public XRTableCell xrTC9;
        public XRTableCell xrTCM10;
        public XRTableCell xrTC10;
        public XRTableCell xrTCM11;
        public XRTableCell xrTC11;
        public XRTableCell xrTCM12;
        public XRTableCell xrTC12;
        public XRTableCell xrTCM13;
        public XRTableCell xrTC13;
        public XRTableCell xrTCM14;
        public XRTableCell xrTC14;
        public XRTableCell xrTCM15;
        public XRTableCell xrTC15;
        public XRTableCell xrTCM16;
        public XRTableCell xrTC16;
        public XRTableCell xrTCM17;
        public XRTableCell xrTC17;
        public XRTableCell xrTCM18;
        public XRTableCell xrTC18;
        public XRTableCell xrTCM19;
        public XRTableCell xrTC19;
        public XRTableCell xrTCM20;
        public XRTableCell xrTC20;
        public XRTableCell xrTCM21;
        public XRTableCell xrTC21;
        public XRTableCell xrTCM22;
        public XRTableCell xrTC22;
        public XRTableCell xrTCM23;
        public XRTableCell xrTC23;
        public XRTableCell xrTCM24;
        public XRTableCell xrTC24;
        public XRTableCell xrTCM25;
        public XRTableCell xrTC25;
        public XRTableCell xrTCM26;
        public XRTableCell xrTC26;
        public XRTableCell xrTCM27;
        public XRTableCell xrTC27;
        public XRTableCell xrTCM28;
        public XRTableCell xrTC28;
        public XRTableCell xrTCM29;
        public XRTableCell xrTC29;
        public XRTableCell xrTCM30;
        public XRTableCell xrTC30;
        public XRTableCell xrTCM31;
        public XRTableCell xrTC31;

        public HoursDetailReport()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Landscape = true;
            PaperKind = PaperKind.A4;
            Margins = new Margins(50, 50, 50, 50);
            Font = new Font("Calibri", 7F);

            ReportHeaderBand header = new ReportHeaderBand { HeightF = 90F };
            header.Controls.Add(new XRLabel { Text = "Hours detail by operator", Font = new Font("Calibri", 18F, FontStyle.Bold), SizeF = new SizeF(700F, 35F) });
            header.Controls.Add(xpbLogo = new XRPictureBox { LocationFloat = new PointFloat(869F, 0F), SizeF = new SizeF(200F, 60F), Sizing = ImageSizeMode.ZoomImage });
            header.Controls.Add(new XRLabel { Text = "Date range :", LocationFloat = new PointFloat(0F, 50F), SizeF = new SizeF(120F, 20F) });
            header.Controls.Add(xrlDateRange = new XRLabel { LocationFloat = new PointFloat(120F, 50F), SizeF = new SizeF(600F, 20F) });

            XRTableRow monthRow = new XRTableRow();
            XRTableRow dayRow = new XRTableRow();
            XRTableRow detailRow = new XRTableRow();
            XRTableRow totalRow = new XRTableRow();
            monthRow.Cells.Add(new XRTableCell { Weight = 4 });
            dayRow.Cells.Add(new XRTableCell { Text = "Operator", Weight = 4 });
            detailRow.Cells.Add(Cell("DaysDetailByUser.operatorDescription", 4, null));
            totalRow.Cells.Add(new XRTableCell { Text = "Total", Weight = 4 });
            XRTableCell[] months = { xrTCM1 = new XRTableCell(), xrTCM2 = new XRTableCell(), xrTCM3 = new XRTableCell(), xrTCM4 = new XRTableCell(), xrTCM5 = new XRTableCell(), xrTCM6 = new XRTableCell(), xrTCM7 = new XRTableCell(), xrTCM8 = new XRTableCell(), xrTCM9 = new XRTableCell(), xrTCM10 = new XRTableCell(), xrTCM11 = new XRTableCell(), xrTCM12 = new XRTableCell(), xrTCM13 = new XRTableCell(), xrTCM14 = new XRTableCell(), xrTCM15 = new XRTableCell(), xrTCM16 = new XRTableCell(), xrTCM17 = new XRTableCell(), xrTCM18 = new XRTableCell(), xrTCM19 = new XRTableCell(), xrTCM20 = new XRTableCell(), xrTCM21 = new XRTableCell(), xrTCM22 = new XRTableCell(), xrTCM23 = new XRTableCell(), xrTCM24 = new XRTableCell(), xrTCM25 = new XRTableCell(), xrTCM26 = new XRTableCell(), xrTCM27 = new XRTableCell(), xrTCM28 = new XRTableCell(), xrTCM29 = new XRTableCell(), xrTCM30 = new XRTableCell(), xrTCM31 = new XRTableCell() };
            XRTableCell[] days = { xrTC1 = new XRTableCell(), xrTC2 = new XRTableCell(), xrTC3 = new XRTableCell(), xrTC4 = new XRTableCell(), xrTC5 = new XRTableCell(), xrTC6 = new XRTableCell(), xrTC7 = new XRTableCell(), xrTC8 = new XRTableCell(), xrTC9 = new XRTableCell(), xrTC10 = new XRTableCell(), xrTC11 = new XRTableCell(), xrTC12 = new XRTableCell(), xrTC13 = new XRTableCell(), xrTC14 = new XRTableCell(), xrTC15 = new XRTableCell(), xrTC16 = new XRTableCell(), xrTC17 = new XRTableCell(), xrTC18 = new XRTableCell(), xrTC19 = new XRTableCell(), xrTC20 = new XRTableCell(), xrTC21 = new XRTableCell(), xrTC22 = new XRTableCell(), xrTC23 = new XRTableCell(), xrTC24 = new XRTableCell(), xrTC25 = new XRTableCell(), xrTC26 = new XRTableCell(), xrTC27 = new XRTableCell(), xrTC28 = new XRTableCell(), xrTC29 = new XRTableCell(), xrTC30 = new XRTableCell(), xrTC31 = new XRTableCell() };
            for (int i = 0; i < 31; i++)
            {
                monthRow.Cells.Add(months[i]);
                dayRow.Cells.Add(days[i]);
                detailRow.Cells.Add(Cell("DaysDetailByUser.DataColumn" + (i + 1), 1, null));
                totalRow.Cells.Add(Cell("DaysDetailByUser.DataColumn" + (i + 1), 1, new XRSummary(SummaryRunning.Report, SummaryFunc.Sum, "{0:0.#}")));
            }
            monthRow.Cells.Add(new XRTableCell { Weight = 1.5 });
            dayRow.Cells.Add(new XRTableCell { Text = "Total", Weight = 1.5 });
            detailRow.Cells.Add(Cell("DaysDetailByUser.total", 1.5, null));
            totalRow.Cells.Add(Cell("DaysDetailByUser.total", 1.5, new XRSummary(SummaryRunning.Report, SummaryFunc.Sum, "{0:0.#}")));

            PageHeaderBand pageHeader = new PageHeaderBand { HeightF = 36F };
            pageHeader.Controls.Add(new XRTable { SizeF = new SizeF(1069F, 34F), Font = new Font("Calibri", 7F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { monthRow, dayRow } });
            DetailBand detail = new DetailBand { HeightF = 16F };
            detail.Controls.Add(new XRTable { SizeF = new SizeF(1069F, 16F), Rows = { detailRow } });
            ReportFooterBand footer = new ReportFooterBand { HeightF = 20F };
            footer.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 2F), SizeF = new SizeF(1069F, 16F), Font = new Font("Calibri", 7F, FontStyle.Bold), Borders = BorderSide.Top, Rows = { totalRow } });

            PageFooterBand pageFooter = new PageFooterBand { HeightF = 25F };
            pageFooter.Controls.Add(xrlPrintedBy = new XRLabel { LocationFloat = new PointFloat(0F, 5F), SizeF = new SizeF(600F, 18F) });
            pageFooter.Controls.Add(new XRPageInfo { LocationFloat = new PointFloat(869F, 5F), SizeF = new SizeF(200F, 18F), TextAlignment = TextAlignment.TopRight });

            Bands.AddRange(new Band[] { new TopMarginBand { HeightF = 50F }, header, pageHeader, detail, footer, pageFooter, new BottomMarginBand { HeightF = 50F } });
            DataMember = "DaysDetailByUser";
        }

        /// <summary>A cell showing a field of the row, hours with one decimal at most.</summary>
        private static XRTableCell Cell(string field, double weight, XRSummary summary)
        {
            XRTableCell cell = new XRTableCell { Weight = weight, Summary = summary };
            cell.DataBindings.Add("Text", null, field, field.EndsWith("Description") ? null : "{0:0.#}");
            return cell;
        }
    }
}
