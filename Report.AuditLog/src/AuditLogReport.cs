using System.Drawing;
using System.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.AuditLog
{
    /// <summary>
    /// The audit log: the selection of the form in the header, then one line per audit log entry
    /// (AuditLog) with its signature extract.
    /// </summary>
    public class AuditLogReport : XtraReport
    {
        internal XRPictureBox xpbLogo;
        internal XRLabel xrlDateFrom;
        internal XRLabel xrlDateTo;
        internal XRLabel xrlActivityTypes;
        internal XRLabel xrlActivity;
        internal XRLabel xrlTills;
        internal XRLabel xrlOperators;
        internal XRLabel xrlPrintedBy;
        internal XRLabel xrlVisibility;

        public AuditLogReport()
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
            ReportHeaderBand header = new ReportHeaderBand { HeightF = 182F };
            header.Controls.Add(new XRLabel { Text = "Audit log", Font = new Font("Calibri", 18F, FontStyle.Bold), SizeF = new SizeF(859F, 35F) });
            header.Controls.Add(xpbLogo = new XRPictureBox { LocationFloat = new PointFloat(869F, 0F), SizeF = new SizeF(200F, 60F), Sizing = ImageSizeMode.ZoomImage });
            string[] captions = { "Date from :", "Date to :", "Activity type :", "Activity :", "Tills :", "Operators :" };
            XRLabel[] values = { xrlDateFrom = new XRLabel(), xrlDateTo = new XRLabel(), xrlActivityTypes = new XRLabel(), xrlActivity = new XRLabel(), xrlTills = new XRLabel(), xrlOperators = new XRLabel() };
            for (int i = 0; i < values.Length; i++)
            {
                header.Controls.Add(new XRLabel { Text = captions[i], LocationFloat = new PointFloat(0F, 45F + i * 22F), SizeF = new SizeF(150F, 20F) });
                values[i].LocationFloat = new PointFloat(150F, 45F + i * 22F);
                values[i].SizeF = new SizeF(709F, 20F);
                header.Controls.Add(values[i]);
            }
            XRTableRow titleRow = new XRTableRow();
            XRTableRow detailRow = new XRTableRow();
            XRTableRow totalRow = new XRTableRow();
            titleRow.Cells.Add(Cell("Date / time", 1.3));
            detailRow.Cells.Add(Field("AuditLog.creationTimestamp", 1.3, "{0:G}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.3));
            titleRow.Cells.Add(Cell("Type", 0.6));
            detailRow.Cells.Add(Field("AuditLog.ActivityType", 0.6, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.6));
            titleRow.Cells.Add(Cell("Code", 0.5));
            detailRow.Cells.Add(Field("AuditLog.ActivityCode", 0.5, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.5));
            titleRow.Cells.Add(Cell("Activity", 1.6));
            detailRow.Cells.Add(Field("AuditLog.ActivityDescription", 1.6, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.6));
            titleRow.Cells.Add(Cell("Note", 1.6));
            detailRow.Cells.Add(Field("AuditLog.Note", 1.6, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.6));
            titleRow.Cells.Add(Cell("Till", 1.2));
            detailRow.Cells.Add(Field("AuditLog.Till", 1.2, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.2));
            titleRow.Cells.Add(Cell("Operator", 1.2));
            detailRow.Cells.Add(Field("AuditLog.Operator", 1.2, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.2));
            titleRow.Cells.Add(Cell("Trans.", 0.6));
            detailRow.Cells.Add(Field("AuditLog.TransNum", 0.6, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.6));
            titleRow.Cells.Add(Cell("Version", 0.8));
            detailRow.Cells.Add(Field("AuditLog.SoftwareVersion", 0.8, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.8));
            titleRow.Cells.Add(Cell("Signature", 1.4));
            detailRow.Cells.Add(Field("AuditLog.LogSignature", 1.4, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.4));
            PageHeaderBand pageHeader = new PageHeaderBand { HeightF = 22F };
            pageHeader.Controls.Add(new XRTable { SizeF = new SizeF(1069F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { titleRow } });
            DetailBand detail = new DetailBand { HeightF = 18F };
            detail.Controls.Add(new XRTable { SizeF = new SizeF(1069F, 18F), Rows = { detailRow } });
            PageFooterBand pageFooter = new PageFooterBand { HeightF = 25F };
            pageFooter.Controls.Add(xrlPrintedBy = new XRLabel { LocationFloat = new PointFloat(0F, 5F), SizeF = new SizeF(300F, 18F) });
            pageFooter.Controls.Add(xrlVisibility = new XRLabel { LocationFloat = new PointFloat(300F, 5F), SizeF = new SizeF(569F, 18F) });
            pageFooter.Controls.Add(new XRPageInfo { LocationFloat = new PointFloat(869F, 5F), SizeF = new SizeF(200F, 18F), TextAlignment = TextAlignment.TopRight });
            // Each title stands as its column's values do (figures to the right).
            for (int i = 0; i < titleRow.Cells.Count; i++) titleRow.Cells[i].TextAlignment = detailRow.Cells[i].TextAlignment;
            Bands.AddRange(new Band[] { new TopMarginBand { HeightF = 50F }, header, pageHeader, detail, pageFooter, new BottomMarginBand { HeightF = 50F } });
            DataMember = "AuditLog";
        }

        private static XRTableCell Cell(string text, double weight)
        {
            return new XRTableCell { Text = text, Weight = weight };
        }

        /// <summary>A cell bound to a field; a format aligns it right, a running value totals it.</summary>
        private static XRTableCell Field(string field, double weight, string format, SummaryRunning running)
        {
            XRTableCell cell = new XRTableCell { Weight = weight };
            cell.DataBindings.Add("Text", null, field, format);
            if (format != null)
            {
                cell.TextAlignment = TextAlignment.TopRight;
            }
            if (running != SummaryRunning.None)
            {
                cell.Summary = new XRSummary(running, SummaryFunc.Sum, format);
            }
            return cell;
        }
    }
}
