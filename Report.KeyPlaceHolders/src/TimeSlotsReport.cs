using System.Drawing;
using System.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.KeyPlaceHolders
{
    /// <summary>
    /// Key placeholder conversions: the selection of the form in the header, then per location and
    /// shop one line per conversion of a key placeholder with the button, its text, unit of measure
    /// and validity.
    /// </summary>
    public class TimeSlotsReport : XtraReport
    {
        internal XRPictureBox xpbLogo;
        internal XRLabel xrlLocations;
        internal XRLabel xrlShops;
        internal XRLabel xrlPLaceHolders;
        internal XRLabel xrlPeriod;
        internal XRLabel xrlVisibilityCriterium;
        internal XRLabel xrlPrintedBy;
        internal XRLabel xrlVisibility;

        public TimeSlotsReport()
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
            header.Controls.Add(new XRLabel { Text = "Key placeholders", Font = new Font("Calibri", 18F, FontStyle.Bold), SizeF = new SizeF(859F, 35F) });
            header.Controls.Add(xpbLogo = new XRPictureBox { LocationFloat = new PointFloat(869F, 0F), SizeF = new SizeF(200F, 60F), Sizing = ImageSizeMode.ZoomImage });
            string[] captions = { "Locations :", "Shops :", "Placeholders :", "Reference date :", "Visibility :" };
            XRLabel[] values = { xrlLocations = new XRLabel(), xrlShops = new XRLabel(), xrlPLaceHolders = new XRLabel(), xrlPeriod = new XRLabel(), xrlVisibilityCriterium = new XRLabel() };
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
            titleRow.Cells.Add(Cell("Placeholder", 0.8));
            detailRow.Cells.Add(Field("PlaceHolderConvs.kpCode", 0.8, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.8));
            titleRow.Cells.Add(Cell("", 1.6));
            detailRow.Cells.Add(Field("PlaceHolderConvs.kpDescr", 1.6, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.6));
            titleRow.Cells.Add(Cell("Button", 1.4));
            detailRow.Cells.Add(Field("PlaceHolderConvs.btnName", 1.4, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.4));
            titleRow.Cells.Add(Cell("Key text", 1.4));
            detailRow.Cells.Add(Field("PlaceHolderConvs.keyText", 1.4, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1.4));
            titleRow.Cells.Add(Cell("Unit", 0.8));
            detailRow.Cells.Add(Field("PlaceHolderConvs.uomDescr", 0.8, null, SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 0.8));
            titleRow.Cells.Add(Cell("From", 1));
            detailRow.Cells.Add(Field("PlaceHolderConvs.dtFrom", 1, "{0:d}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1));
            titleRow.Cells.Add(Cell("To", 1));
            detailRow.Cells.Add(Field("PlaceHolderConvs.dtTo", 1, "{0:d}", SummaryRunning.None));
            totalRow.Cells.Add(Cell("", 1));
            PageHeaderBand pageHeader = new PageHeaderBand { HeightF = 22F };
            pageHeader.Controls.Add(new XRTable { LocationFloat = new PointFloat(0F, 0F), SizeF = new SizeF(1069F, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { titleRow } });
            GroupHeaderBand group0 = new GroupHeaderBand { HeightF = 20F, Level = 1 };
            group0.GroupFields.Add(new GroupField("locCode", XRColumnSortOrder.Ascending));
            XRLabel groupLabel0 = new XRLabel { LocationFloat = new PointFloat(0F, 2F), SizeF = new SizeF(1069F, 18F), Font = new Font("Calibri", 9F, FontStyle.Bold) };
            groupLabel0.DataBindings.Add("Text", null, "PlaceHolderConvs.locDescr", "Location {0}");
            group0.Controls.Add(groupLabel0);
            GroupHeaderBand group1 = new GroupHeaderBand { HeightF = 20F, Level = 0 };
            group1.GroupFields.Add(new GroupField("shopCode", XRColumnSortOrder.Ascending));
            XRLabel groupLabel1 = new XRLabel { LocationFloat = new PointFloat(15F, 2F), SizeF = new SizeF(1054F, 18F), Font = new Font("Calibri", 9F, FontStyle.Bold) };
            groupLabel1.DataBindings.Add("Text", null, "PlaceHolderConvs.shopDescr", "Shop {0}");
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
            DataMember = "PlaceHolderConvs";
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
