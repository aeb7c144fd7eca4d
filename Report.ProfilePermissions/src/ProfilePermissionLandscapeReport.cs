using System.Drawing;
using System.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using QUAVORIX.Admin.Components;

namespace Report.ProfilePermissions
{
    /// <summary>
    /// Permissions of up to six permission profiles side by side: one line per admin or till
    /// function (permissionList) with each profile's permission. The form names the profiles in the
    /// column headers and tells in numberOfProfilesToPrint how many columns are used; the others
    /// are not printed.
    /// </summary>
    public class ProfilePermissionLandscapeReport : XtraReport
    {
        internal XRTableCell xrTableProfile1;
        internal XRTableCell xrTableProfile2;
        internal XRTableCell xrTableProfile3;
        internal XRTableCell xrTableProfile4;
        internal XRTableCell xrTableProfile5;
        internal XRTableCell xrTableProfile6;
        internal XRLabel xrlPrintedBy;
        internal XRLabel xrlVisibility;

        internal Parameter numberOfProfilesToPrint = new Parameter { Name = "numberOfProfilesToPrint", Type = typeof(int), Value = 6 };
        private readonly ReportParameterForm owner;

        public ProfilePermissionLandscapeReport(ReportParameterForm owner)
        {
            this.owner = owner;
            InitializeComponent();
        }

        /// <summary>The columns of the profiles beyond numberOfProfilesToPrint are left out.</summary>
        private void ProfileColumns_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            XRTableRow row = ((XRTable)sender).Rows[0];
            int profiles = System.Convert.ToInt32(numberOfProfilesToPrint.Value);
            for (int i = 3 + profiles; i < row.Cells.Count; i++)
            {
                row.Cells[i].Visible = false;
            }
        }

        private void InitializeComponent()
        {
            Landscape = true;
            PaperKind = PaperKind.A4;
            Margins = new Margins(50, 50, 50, 50);
            Font = new Font("Calibri", 8F);
            ReportHeaderBand header = new ReportHeaderBand { HeightF = 45F };
            header.Controls.Add(new XRLabel { Text = "Profile permissions", Font = new Font("Calibri", 18F, FontStyle.Bold), SizeF = new SizeF(859F, 35F) });
            XRTableRow titleRow = new XRTableRow();
            XRTableRow detailRow = new XRTableRow();
            XRTableRow totalRow = new XRTableRow();
            titleRow.Cells.Add(Cell("Type", 0.6));
            detailRow.Cells.Add(Field("permissionList.itemType", 0.6, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.6));
            titleRow.Cells.Add(Cell("Function", 1.6));
            detailRow.Cells.Add(Field("permissionList.functionName", 1.6, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.6));
            titleRow.Cells.Add(Cell("Description", 2));
            detailRow.Cells.Add(Field("permissionList.description", 2, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 2));
            titleRow.Cells.Add(xrTableProfile1 = Cell("", 1));
            detailRow.Cells.Add(Field("permissionList.profilePermission1", 1, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1));
            titleRow.Cells.Add(xrTableProfile2 = Cell("", 1));
            detailRow.Cells.Add(Field("permissionList.profilePermission2", 1, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1));
            titleRow.Cells.Add(xrTableProfile3 = Cell("", 1));
            detailRow.Cells.Add(Field("permissionList.profilePermission3", 1, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1));
            titleRow.Cells.Add(xrTableProfile4 = Cell("", 1));
            detailRow.Cells.Add(Field("permissionList.profilePermission4", 1, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1));
            titleRow.Cells.Add(xrTableProfile5 = Cell("", 1));
            detailRow.Cells.Add(Field("permissionList.profilePermission5", 1, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1));
            titleRow.Cells.Add(xrTableProfile6 = Cell("", 1));
            detailRow.Cells.Add(Field("permissionList.profilePermission6", 1, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1));
            PageHeaderBand pageHeader = new PageHeaderBand { HeightF = 22F };
            XRTable titleTable;
            pageHeader.Controls.Add(titleTable = new XRTable { LocationFloat = new PointFloat(0F, 0F), SizeF = new SizeF(1069F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { titleRow } });
            DetailBand detail = new DetailBand { HeightF = 18F };
            XRTable detailTable;
            detail.Controls.Add(detailTable = new XRTable { SizeF = new SizeF(1069F, 18F), Rows = { detailRow } });
            titleTable.BeforePrint += ProfileColumns_BeforePrint;
            detailTable.BeforePrint += ProfileColumns_BeforePrint;
            PageFooterBand pageFooter = new PageFooterBand { HeightF = 25F };
            pageFooter.Controls.Add(xrlPrintedBy = new XRLabel { LocationFloat = new PointFloat(0F, 5F), SizeF = new SizeF(300F, 18F) });
            pageFooter.Controls.Add(xrlVisibility = new XRLabel { LocationFloat = new PointFloat(300F, 5F), SizeF = new SizeF(569F, 18F) });
            pageFooter.Controls.Add(new XRPageInfo { LocationFloat = new PointFloat(869F, 5F), SizeF = new SizeF(200F, 18F), TextAlignment = TextAlignment.TopRight });
            Bands.AddRange(new Band[] { new TopMarginBand { HeightF = 50F }, header, pageHeader, detail, pageFooter, new BottomMarginBand { HeightF = 50F } });
            DataMember = "permissionList";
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
