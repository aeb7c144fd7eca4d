using System;
using System.Drawing;
using System.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.ArticleAnalisys.ProfitCenter
{
    /// <summary>
    /// Article analysis by profit centre: the selection of the form in the header, then per kind of
    /// sale (without causal, offered, discarded) and article group the articles sold with their
    /// profit activity, unit, amounts, pieces, quantities, averages, discounts, reference amounts
    /// and share of the kind's net amount; group and grand totals.
    /// The unit column stands at index 3 of the header, footer and grand total tables and at 4 of
    /// the detail table, where the form removes it.
    /// </summary>
    public class ArticleAnalisysReport : XtraReport
    {
        internal XRPictureBox xpbLogo;
        internal XRLabel xrlShops;
        internal XRLabel xrlTills;
        internal XRLabel xrlOperators;
        internal XRLabel xrlPricelevels;
        internal XRLabel xrlDateRange;
        internal XRLabel xrlTimeFrame;
        internal XRLabel xrlGroups;
        internal XRLabel xrlVisibilityCriteria;
        internal XRLabel xrlProfitCenter;
        internal XRLabel xrlActivities;
        internal XRLabel xrlPrintArticles;
        internal XRLabel xrlIncludeNoTurnoverArticles;
        internal XRLabel xrlUOMDetails;
        internal XRLabel xrlIsVatIncludedInAmounts;
        internal XRLabel xrlGroupBy;
        internal XRLabel xrlCurrency;
        internal XRLabel xrlPrintedBy;
        internal XRLabel xrlVisibility;
        internal DetailBand detailBand;
        internal XRTableCell xrcArticleHeader;
        internal XRTable xrtArticleHeader;
        internal XRTable xrtArticleDetail;
        internal XRTable xrtArticleFooter;
        internal XRTable xrtArticleGrandTotal;
        private XRLabel xrlCausal;

        /// <summary>Net amounts of the sales without causal, of the offered and of the discarded articles.</summary>
        public decimal NoCausalNetTotal { get; set; }
        public decimal OfferedNetTotal { get; set; }
        public decimal DiscardedNetTotal { get; set; }

        public ArticleAnalisysReport()
        {
            InitializeComponent();
        }

        /// <summary>The net amount of a kind of sale: causal type 1 offered, 2 discarded, any other none.</summary>
        public decimal NetTotalOfCausalType(int causalType)
        {
            return causalType == 1 ? OfferedNetTotal : causalType == 2 ? DiscardedNetTotal : NoCausalNetTotal;
        }

        private void InitializeComponent()
        {
            Landscape = true;
            PaperKind = PaperKind.A4;
            Margins = new Margins(50, 50, 50, 50);
            Font = new Font("Calibri", 8F);
            const float width = 1069F;

            ReportHeaderBand header = new ReportHeaderBand { HeightF = 280F };
            header.Controls.Add(new XRLabel { Text = "Article Analysis", Font = new Font("Calibri", 18F, FontStyle.Bold), SizeF = new SizeF(700F, 35F) });
            header.Controls.Add(xpbLogo = new XRPictureBox { LocationFloat = new PointFloat(width - 200F, 0F), SizeF = new SizeF(200F, 60F), Sizing = ImageSizeMode.ZoomImage });
            XRLabel[] left = { xrlShops = new XRLabel(), xrlTills = new XRLabel(), xrlOperators = new XRLabel(), xrlPricelevels = new XRLabel(), xrlGroups = new XRLabel(), xrlProfitCenter = new XRLabel(), xrlActivities = new XRLabel(), xrlDateRange = new XRLabel(), xrlTimeFrame = new XRLabel(), xrlVisibilityCriteria = new XRLabel() };
            XRLabel[] right = { xrlPrintArticles = new XRLabel(), xrlIncludeNoTurnoverArticles = new XRLabel(), xrlUOMDetails = new XRLabel(), xrlIsVatIncludedInAmounts = new XRLabel(), xrlGroupBy = new XRLabel(), xrlCurrency = new XRLabel() };
            for (int i = 0; i < left.Length; i++)
            {
                left[i].LocationFloat = new PointFloat(0F, 45F + i * 22F);
                left[i].SizeF = new SizeF(600F, 20F);
                header.Controls.Add(left[i]);
            }
            for (int i = 0; i < right.Length; i++)
            {
                right[i].LocationFloat = new PointFloat(650F, 45F + i * 22F);
                right[i].SizeF = new SizeF(width - 650F, 20F);
                header.Controls.Add(right[i]);
            }

            // Article, description, gross, net, unit, pieces, quantity, average price, discount,
            // average discount, reference amount, reference percent, share of the kind, activity.
            XRTableRow titleRow = new XRTableRow();
            titleRow.Cells.Add(xrcArticleHeader = Cell("Article", 2.6));
            titleRow.Cells.Add(Cell("Gross amount", 0.9, true));
            titleRow.Cells.Add(Cell("Net amount", 0.9, true));
            titleRow.Cells.Add(Cell("Unit", 0.6));
            titleRow.Cells.Add(Cell("Pieces", 0.6, true));
            titleRow.Cells.Add(Cell("Quantity", 0.7, true));
            titleRow.Cells.Add(Cell("Average price", 0.8, true));
            titleRow.Cells.Add(Cell("Discount", 0.8, true));
            titleRow.Cells.Add(Cell("Average discount", 0.8, true));
            titleRow.Cells.Add(Cell("Reference amount", 0.9, true));
            titleRow.Cells.Add(Cell("Reference %", 0.7, true));
            titleRow.Cells.Add(Cell("%", 0.6, true));
            titleRow.Cells.Add(Cell("Activity", 1.6));
            PageHeaderBand pageHeader = new PageHeaderBand { HeightF = 22F };
            pageHeader.Controls.Add(xrtArticleHeader = new XRTable { SizeF = new SizeF(width, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Bottom, Rows = { titleRow } });

            XRTableRow detailRow = new XRTableRow();
            detailRow.Cells.Add(Field("articles_data.article_code", 0.6, null));
            detailRow.Cells.Add(Field("articles_data.article_description", 2.0, null));
            detailRow.Cells.Add(Field("articles_data.amount_sold", 0.9, "{0:n2}"));
            detailRow.Cells.Add(Field("articles_data.amount_net", 0.9, "{0:n2}"));
            detailRow.Cells.Add(Field("articles_data.UOM_display_description", 0.6, null));
            detailRow.Cells.Add(Field("articles_data.pieces_sold", 0.6, "{0:0.##}"));
            detailRow.Cells.Add(Field("articles_data.quantity_sold", 0.7, "{0:0.000}"));
            detailRow.Cells.Add(Field("articles_data.average_price", 0.8, "{0:n2}"));
            detailRow.Cells.Add(Field("articles_data.amount_discounted", 0.8, "{0:n2}"));
            detailRow.Cells.Add(Field("articles_data.average_discount", 0.8, "{0:n2}"));
            detailRow.Cells.Add(Field("articles_data.reference_price", 0.9, "{0:n2}"));
            detailRow.Cells.Add(Field("articles_data.reference_price_percent", 0.7, "{0:0.00}"));
            detailRow.Cells.Add(Field("articles_data.amount_percent", 0.6, "{0:0.00}"));
            XRTableCell activity = Cell("", 1.6);
            activity.BeforePrint += (sender, e) => activity.Text = (GetCurrentColumnValue("activity_code") + " " + GetCurrentColumnValue("activity_description")).Trim();
            detailRow.Cells.Add(activity);
            detailBand = new DetailBand { HeightF = 18F };
            detailBand.Controls.Add(xrtArticleDetail = new XRTable { SizeF = new SizeF(width, 18F), Rows = { detailRow } });

            // The kind of sale, with its net amount.
            GroupHeaderBand causalHeader = new GroupHeaderBand { HeightF = 24F, Level = 1 };
            causalHeader.GroupFields.Add(new GroupField("causal_type", XRColumnSortOrder.Descending));
            causalHeader.Controls.Add(xrlCausal = new XRLabel { LocationFloat = new PointFloat(0F, 4F), SizeF = new SizeF(width, 18F), Font = new Font("Calibri", 10F, FontStyle.Bold) });
            xrlCausal.BeforePrint += (sender, e) =>
            {
                object value = GetCurrentColumnValue("causal_type");
                int causalType = value == null || value == DBNull.Value ? 0 : Convert.ToInt32(value);
                string kind = causalType == 1 ? "Offered articles" : causalType == 2 ? "Discarded articles" : "Sold articles";
                xrlCausal.Text = string.Format("{0}: {1:n2}", kind, NetTotalOfCausalType(causalType));
            };

            GroupHeaderBand groupHeader = new GroupHeaderBand { HeightF = 20F, Level = 0 };
            groupHeader.GroupFields.Add(new GroupField("group_code", XRColumnSortOrder.Ascending));
            XRLabel groupLabel = new XRLabel { LocationFloat = new PointFloat(0F, 2F), SizeF = new SizeF(width, 18F), Font = new Font("Calibri", 9F, FontStyle.Bold) };
            groupLabel.BeforePrint += (sender, e) => groupLabel.Text = (GetCurrentColumnValue("group_code") + " " + GetCurrentColumnValue("group_description")).Trim();
            groupHeader.Controls.Add(groupLabel);

            GroupFooterBand groupFooter = new GroupFooterBand { HeightF = 22F, Level = 0 };
            groupFooter.Controls.Add(xrtArticleFooter = new XRTable { SizeF = new SizeF(width, 18F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Top, Rows = { TotalRow("Group total", SummaryRunning.Group) } });

            ReportFooterBand footer = new ReportFooterBand { HeightF = 25F };
            footer.Controls.Add(xrtArticleGrandTotal = new XRTable { LocationFloat = new PointFloat(0F, 3F), SizeF = new SizeF(width, 20F), Font = new Font("Calibri", 8F, FontStyle.Bold), Borders = BorderSide.Top, Rows = { TotalRow("Grand total", SummaryRunning.Report) } });

            PageFooterBand pageFooter = new PageFooterBand { HeightF = 25F };
            pageFooter.Controls.Add(xrlPrintedBy = new XRLabel { LocationFloat = new PointFloat(0F, 5F), SizeF = new SizeF(400F, 18F) });
            pageFooter.Controls.Add(xrlVisibility = new XRLabel { LocationFloat = new PointFloat(400F, 5F), SizeF = new SizeF(400F, 18F) });
            pageFooter.Controls.Add(new XRPageInfo { LocationFloat = new PointFloat(width - 200F, 5F), SizeF = new SizeF(200F, 18F), TextAlignment = TextAlignment.TopRight });

            Bands.AddRange(new Band[] { new TopMarginBand { HeightF = 50F }, header, pageHeader, causalHeader, groupHeader, detailBand, groupFooter, footer, pageFooter, new BottomMarginBand { HeightF = 50F } });
            DataMember = "articles_data";
        }

        /// <summary>The totals of the amounts, pieces, quantities and discounts, laid out as the header.</summary>
        private static XRTableRow TotalRow(string caption, SummaryRunning running)
        {
            XRTableRow row = new XRTableRow();
            row.Cells.Add(Cell(caption, 2.6));
            row.Cells.Add(Total("articles_data.amount_sold", 0.9, "{0:n2}", running));
            row.Cells.Add(Total("articles_data.amount_net", 0.9, "{0:n2}", running));
            row.Cells.Add(Cell("", 0.6));
            row.Cells.Add(Total("articles_data.pieces_sold", 0.6, "{0:0.##}", running));
            row.Cells.Add(Total("articles_data.quantity_sold", 0.7, "{0:0.000}", running));
            row.Cells.Add(Cell("", 0.8));
            row.Cells.Add(Total("articles_data.amount_discounted", 0.8, "{0:n2}", running));
            row.Cells.Add(Cell("", 0.8));
            row.Cells.Add(Total("articles_data.reference_price", 0.9, "{0:n2}", running));
            row.Cells.Add(Cell("", 0.7));
            row.Cells.Add(Cell("", 0.6));
            row.Cells.Add(Cell("", 1.6));
            return row;
        }

        private static XRTableCell Cell(string text, double weight, bool right = false)
        {
            return new XRTableCell { Text = text, Weight = weight, TextAlignment = right ? TextAlignment.TopRight : TextAlignment.TopLeft };
        }

        /// <summary>A cell bound to a field; a format aligns it right.</summary>
        private static XRTableCell Field(string field, double weight, string format)
        {
            XRTableCell cell = Cell("", weight, format != null);
            cell.DataBindings.Add("Text", null, field, format);
            return cell;
        }

        private static XRTableCell Total(string field, double weight, string format, SummaryRunning running)
        {
            XRTableCell cell = Field(field, weight, format);
            cell.Summary = new XRSummary(running, SummaryFunc.Sum, format);
            return cell;
        }
    }
}
