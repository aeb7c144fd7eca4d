using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.SimpleList
{
    /// <summary>
    /// Subreport of the simple list: the operators (operators_data) with Windows user, permission
    /// profile, card, visibility and whether enabled.
    /// </summary>
    public class OperatorsReport : XtraReport
    {
        private XRLabel xrlListTitle;

        public OperatorsReport()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Font = new Font("Calibri", 8F);
            xrlListTitle = new XRLabel { Text = "Operators" };
            XRTableRow titleRow = new XRTableRow();
            XRTableRow detailRow = new XRTableRow();
            XRTableRow totalRow = new XRTableRow();
            titleRow.Cells.Add(Cell("Code", 0.6));
            detailRow.Cells.Add(Field("operators_data.code", 0.6, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.6));
            titleRow.Cells.Add(Cell("Description", 1.8));
            detailRow.Cells.Add(Field("operators_data.description", 1.8, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.8));
            titleRow.Cells.Add(Cell("Windows user", 1.2));
            detailRow.Cells.Add(Field("operators_data.windows_username", 1.2, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.2));
            titleRow.Cells.Add(Cell("Permission profile", 1.6));
            detailRow.Cells.Add(Field("operators_data.Permission", 1.6, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.6));
            titleRow.Cells.Add(Cell("Card", 1));
            detailRow.Cells.Add(Field("operators_data.card_num", 1, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1));
            titleRow.Cells.Add(Cell("Visibility", 1.4));
            detailRow.Cells.Add(Field("operators_data.Visibility", 1.4, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.4));
            titleRow.Cells.Add(Cell("Enabled", 0.6));
            detailRow.Cells.Add(Field("operators_data.Enabled", 0.6, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.6));
            ReportHeaderBand pageHeader = new ReportHeaderBand { HeightF = 46F };
            pageHeader.Controls.Add(xrlListTitle);
            xrlListTitle.LocationFloat = new PointFloat(0F, 0F);
            xrlListTitle.SizeF = new SizeF(727F, 22F);
            xrlListTitle.Font = new Font("Calibri", 11F, FontStyle.Bold);
            pageHeader.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 24F), SizeF = new SizeF(727F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { titleRow } });
            DetailBand detail = new DetailBand { HeightF = 18F };
            detail.Controls.Add(new XRTable { SizeF = new SizeF(727F, 18F), Rows = { detailRow } });
            Bands.AddRange(new Band[] { pageHeader, detail });
            DataMember = "operators_data";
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
