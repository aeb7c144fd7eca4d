using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.ArticleCausals
{
    /// <summary>
    /// Subreport of the totals per causal (causals_data), grouped by causal type (offer or
    /// discard), with quantity and value totals per type and overall.
    /// </summary>
    public class CausalDetailsReport : XtraReport
    {

        public CausalDetailsReport()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Font = new Font("Calibri", 8F);
            XRTableRow titleRow = new XRTableRow();
            XRTableRow detailRow = new XRTableRow();
            XRTableRow totalRow = new XRTableRow();
            titleRow.Cells.Add(Cell("Causal", 1));
            detailRow.Cells.Add(Field("causals_data.causal_code", 1, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1));
            titleRow.Cells.Add(Cell("Description", 3));
            detailRow.Cells.Add(Field("causals_data.causal_description", 3, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 3));
            titleRow.Cells.Add(Cell("Quantity", 1));
            detailRow.Cells.Add(Field("causals_data.quantity", 1, "{0:0.000}", SummaryRunning.None));
            totalRow.Cells.Add(Field("causals_data.quantity", 1, "{0:0.000}", SummaryRunning.Report));
            titleRow.Cells.Add(Cell("Value", 1.2));
            detailRow.Cells.Add(Field("causals_data.value", 1.2, "{0:n2}", SummaryRunning.None));
            totalRow.Cells.Add(Field("causals_data.value", 1.2, "{0:n2}", SummaryRunning.Report));
            ReportHeaderBand pageHeader = new ReportHeaderBand { HeightF = 22F };
            pageHeader.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 0F), SizeF = new SizeF(727F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { titleRow } });
            GroupHeaderBand group0 = new GroupHeaderBand { HeightF = 20F, Level = 0 };
            group0.GroupFields.Add(new GroupField("causal_type_code", XRColumnSortOrder.Ascending));
            XRLabel groupLabel0 = new XRLabel { LocationFloat = new PointFloat(0F, 2F), SizeF = new SizeF(727F, 18F), Font = new Font("Calibri", 9F, FontStyle.Bold) };
            groupLabel0.DataBindings.Add("Text", null, "causals_data.causal_type_description", null);
            group0.Controls.Add(groupLabel0);
            XRTableRow groupTotalRow0 = new XRTableRow();
            groupTotalRow0.Cells.Add(Cell("", 1));
            groupTotalRow0.Cells.Add(Cell("", 3));
            groupTotalRow0.Cells.Add(Field("causals_data.quantity", 1, "{0:0.000}", SummaryRunning.Group));
            groupTotalRow0.Cells.Add(Field("causals_data.value", 1.2, "{0:n2}", SummaryRunning.Group));
            GroupFooterBand groupFooter0 = new GroupFooterBand { HeightF = 20F, Level = 0 };
            groupFooter0.Controls.Add(new XRTable { SizeF = new SizeF(727F, 18F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Top, Rows = { groupTotalRow0 } });
            DetailBand detail = new DetailBand { HeightF = 18F };
            detail.Controls.Add(new XRTable { SizeF = new SizeF(727F, 18F), Rows = { detailRow } });
            ReportFooterBand footer = new ReportFooterBand { HeightF = 25F };
            footer.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 3F), SizeF = new SizeF(727F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Top, Rows = { totalRow } });
            // Each title stands as its column's values do (figures to the right).
            for (int i = 0; i < titleRow.Cells.Count; i++) titleRow.Cells[i].TextAlignment = detailRow.Cells[i].TextAlignment;
            Bands.AddRange(new Band[] { pageHeader, group0, groupFooter0, detail, footer });
            DataMember = "causals_data";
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
