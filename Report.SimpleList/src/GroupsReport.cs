using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.SimpleList
{
    /// <summary>
    /// Subreport of the simple list: the article groups (groups_data) with their notes, owner group
    /// and minimum customer age.
    /// </summary>
    public class GroupsReport : XtraReport
    {
        private XRLabel xrlListTitle;

        public GroupsReport()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Font = new Font("Calibri", 8F);
            xrlListTitle = new XRLabel { Text = "Groups" };
            XRTableRow titleRow = new XRTableRow();
            XRTableRow detailRow = new XRTableRow();
            XRTableRow totalRow = new XRTableRow();
            titleRow.Cells.Add(Cell("Code", 0.7));
            detailRow.Cells.Add(Field("groups_data.code", 0.7, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.7));
            titleRow.Cells.Add(Cell("Description", 2));
            detailRow.Cells.Add(Field("groups_data.description", 2, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 2));
            titleRow.Cells.Add(Cell("Notes", 2));
            detailRow.Cells.Add(Field("groups_data.notes1", 2, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 2));
            titleRow.Cells.Add(Cell("Owner group", 1.6));
            detailRow.Cells.Add(Field("groups_data.OwnerGroup", 1.6, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.6));
            titleRow.Cells.Add(Cell("Minimum age", 0.8));
            detailRow.Cells.Add(Field("groups_data.minimum_customer_age", 0.8, "{0:0}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.8));
            ReportHeaderBand pageHeader = new ReportHeaderBand { HeightF = 46F };
            pageHeader.Controls.Add(xrlListTitle);
            xrlListTitle.LocationFloat = new PointFloat(0F, 0F);
            xrlListTitle.SizeF = new SizeF(727F, 22F);
            xrlListTitle.Font = new Font("Calibri", 11F, FontStyle.Bold);
            pageHeader.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 24F), SizeF = new SizeF(727F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { titleRow } });
            DetailBand detail = new DetailBand { HeightF = 18F };
            detail.Controls.Add(new XRTable { SizeF = new SizeF(727F, 18F), Rows = { detailRow } });
            // Each title stands as its column's values do (figures to the right).
            for (int i = 0; i < titleRow.Cells.Count; i++) titleRow.Cells[i].TextAlignment = detailRow.Cells[i].TextAlignment;
            Bands.AddRange(new Band[] { pageHeader, detail });
            DataMember = "groups_data";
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
