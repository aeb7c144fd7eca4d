using System.Drawing;
using System.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.SystemConfiguration
{
    /// <summary>
    /// System configuration: the configurations of the server services, Admins and tills updated in
    /// the chosen period, each with its details grouped as the program that wrote them grouped
    /// them.
    /// </summary>
    public class SystemConfigurationReport : XtraReport
    {
        internal XRPictureBox xpbLogo;
        internal XRLabel xrlPrintedBy;
        internal XRLabel xrlVisibility;

        public SystemConfigurationReport()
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
            ReportHeaderBand header = new ReportHeaderBand { HeightF = 45F };
            header.Controls.Add(new XRLabel { Text = "System configuration", Font = new Font("Calibri", 18F, FontStyle.Bold), SizeF = new SizeF(859F, 35F) });
            header.Controls.Add(xpbLogo = new XRPictureBox { LocationFloat = new PointFloat(869F, 0F), SizeF = new SizeF(200F, 60F), Sizing = ImageSizeMode.ZoomImage });
            XRTableRow titleRow = new XRTableRow();
            XRTableRow detailRow = new XRTableRow();
            XRTableRow totalRow = new XRTableRow();
            titleRow.Cells.Add(Cell("Updated", 1));
            detailRow.Cells.Add(Field("configuration_detail_data.conf_last_update_timestamp", 1, "{0:g}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1));
            titleRow.Cells.Add(Cell("Group", 1.3));
            detailRow.Cells.Add(Field("configuration_detail_data.Grouping", 1.3, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.3));
            titleRow.Cells.Add(Cell("Type", 1.5));
            detailRow.Cells.Add(Field("configuration_detail_data.Type", 1.5, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.5));
            titleRow.Cells.Add(Cell("Information", 2.5));
            detailRow.Cells.Add(Field("configuration_detail_data.Information1", 2.5, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 2.5));
            titleRow.Cells.Add(Cell("", 2.5));
            detailRow.Cells.Add(Field("configuration_detail_data.Information2", 2.5, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 2.5));
            PageHeaderBand pageHeader = new PageHeaderBand { HeightF = 22F };
            pageHeader.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 0F), SizeF = new SizeF(1069F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { titleRow } });
            GroupHeaderBand group0 = new GroupHeaderBand { HeightF = 20F, Level = 1 };
            group0.GroupFields.Add(new GroupField("conf_type", XRColumnSortOrder.Ascending));
            XRLabel groupLabel0 = new XRLabel { LocationFloat = new PointFloat(0F, 2F), SizeF = new SizeF(1069F, 18F), Font = new Font("Calibri", 9F, FontStyle.Bold) };
            groupLabel0.DataBindings.Add("Text", null, "configuration_detail_data.conf_type", null);
            group0.Controls.Add(groupLabel0);
            GroupHeaderBand group1 = new GroupHeaderBand { HeightF = 20F, Level = 0 };
            group1.GroupFields.Add(new GroupField("conf_name", XRColumnSortOrder.Ascending));
            XRLabel groupLabel1 = new XRLabel { LocationFloat = new PointFloat(15F, 2F), SizeF = new SizeF(1054F, 18F), Font = new Font("Calibri", 9F, FontStyle.Bold) };
            groupLabel1.DataBindings.Add("Text", null, "configuration_detail_data.conf_name", null);
            group1.Controls.Add(groupLabel1);
            DetailBand detail = new DetailBand { HeightF = 18F };
            detail.Controls.Add(new XRTable { SizeF = new SizeF(1069F, 18F), Rows = { detailRow } });
            PageFooterBand pageFooter = new PageFooterBand { HeightF = 25F };
            pageFooter.Controls.Add(xrlPrintedBy = new XRLabel { LocationFloat = new PointFloat(0F, 5F), SizeF = new SizeF(300F, 18F) });
            pageFooter.Controls.Add(xrlVisibility = new XRLabel { LocationFloat = new PointFloat(300F, 5F), SizeF = new SizeF(569F, 18F) });
            pageFooter.Controls.Add(new XRPageInfo { LocationFloat = new PointFloat(869F, 5F), SizeF = new SizeF(200F, 18F), TextAlignment = TextAlignment.TopRight });
            // Each title stands as its column's values do (figures to the right).
            for (int i = 0; i < titleRow.Cells.Count; i++) titleRow.Cells[i].TextAlignment = detailRow.Cells[i].TextAlignment;
            Bands.AddRange(new Band[] { new TopMarginBand { HeightF = 50F }, header, pageHeader, group0, group1, detail, pageFooter, new BottomMarginBand { HeightF = 50F } });
            DataMember = "configuration_detail_data";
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
