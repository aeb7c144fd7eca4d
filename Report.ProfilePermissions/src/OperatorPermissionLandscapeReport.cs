using System.Drawing;
using System.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using QUAVORIX.Admin.Components;

namespace Report.ProfilePermissions
{
    /// <summary>
    /// Permissions per operator: one line per operator (operatorsGroup) with its permission
    /// profile, followed, when the form asks for details, by the operator's function permissions. A
    /// function not known to the Admin is marked with * and announced under the title.
    /// </summary>
    public class OperatorPermissionLandscapeReport : XtraReport
    {
        internal XRLabel lblPermissionNotLoad;
        internal DetailBand Detail;
        internal XRLabel xrlPrintedBy;
        internal XRLabel xrlVisibility;

        internal XRSubreport xrSubreportOperator;
        private readonly ReportParameterForm owner;

        public OperatorPermissionLandscapeReport(ReportParameterForm owner)
        {
            this.owner = owner;
            InitializeComponent();
        }

        /// <summary>True leaves out the function permissions of the operators.</summary>
        public bool HideDetail
        {
            get { return !xrSubreportOperator.Visible; }
            set { xrSubreportOperator.Visible = !value; }
        }

        /// <summary>Only the permissions of the operator being printed go under it.</summary>
        private void XrSubreportOperator_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            object operatorId = GetCurrentColumnValue("operator_id");
            xrSubreportOperator.ReportSource.FilterString = "[operator_id] = " + (operatorId == null ? "-1" : operatorId.ToString());
        }

        private void InitializeComponent()
        {
            Landscape = true;
            PaperKind = PaperKind.A4;
            Margins = new Margins(50, 50, 50, 50);
            Font = new Font("Calibri", 8F);
            ReportHeaderBand header = new ReportHeaderBand { HeightF = 45F };
            header.Controls.Add(new XRLabel { Text = "Operator permissions", Font = new Font("Calibri", 18F, FontStyle.Bold), SizeF = new SizeF(859F, 35F) });
            header.Controls.Add(lblPermissionNotLoad = new XRLabel { Text = "* Permissions not known to this Admin", LocationFloat = new PointFloat(0F, 40F), SizeF = new SizeF(859F, 18F), ForeColor = Color.Red, Visible = false });
            XRTableRow titleRow = new XRTableRow();
            XRTableRow detailRow = new XRTableRow();
            XRTableRow totalRow = new XRTableRow();
            titleRow.Cells.Add(Cell("Operator", 0.8));
            detailRow.Cells.Add(Field("operatorsGroup.operator_code", 0.8, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.8));
            titleRow.Cells.Add(Cell("", 2));
            detailRow.Cells.Add(Field("operatorsGroup.operator_desc", 2, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 2));
            titleRow.Cells.Add(Cell("Profile", 0.8));
            detailRow.Cells.Add(Field("operatorsGroup.profile_code", 0.8, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.8));
            titleRow.Cells.Add(Cell("", 2));
            detailRow.Cells.Add(Field("operatorsGroup.profile_desc", 2, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 2));
            PageHeaderBand pageHeader = new PageHeaderBand { HeightF = 22F };
            pageHeader.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 0F), SizeF = new SizeF(1069F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { titleRow } });
            Detail = new DetailBand { HeightF = 45F };
            Detail.Controls.Add(new XRTable { SizeF = new SizeF(1069F, 18F), Rows = { detailRow } });
            Detail.Controls.Add(xrSubreportOperator = new XRSubreport { LocationFloat = new PointFloat(100F, 20F), SizeF = new SizeF(800F, 22F), ReportSource = new OperatorPermissionsReport() });
            xrSubreportOperator.BeforePrint += XrSubreportOperator_BeforePrint;
            PageFooterBand pageFooter = new PageFooterBand { HeightF = 25F };
            pageFooter.Controls.Add(xrlPrintedBy = new XRLabel { LocationFloat = new PointFloat(0F, 5F), SizeF = new SizeF(300F, 18F) });
            pageFooter.Controls.Add(xrlVisibility = new XRLabel { LocationFloat = new PointFloat(300F, 5F), SizeF = new SizeF(569F, 18F) });
            pageFooter.Controls.Add(new XRPageInfo { LocationFloat = new PointFloat(869F, 5F), SizeF = new SizeF(200F, 18F), TextAlignment = TextAlignment.TopRight });
            Bands.AddRange(new Band[] { new TopMarginBand { HeightF = 50F }, header, pageHeader, Detail, pageFooter, new BottomMarginBand { HeightF = 50F } });
            DataMember = "operatorsGroup";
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
