using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraCharts;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.BestWorstArticle
{
    /// <summary>
    /// One list of the best/worst articles report (articles_data of an ArticlesDataset): the list
    /// title, the articles per group (group_code) with their amounts and quantities, then a bar
    /// and a pie chart of the list. Without ranking per group the form clears the group fields
    /// and hides the group labels, and the column titles move up into their place.
    /// </summary>
    public class ArticlesReport : XtraReport
    {
        internal XRLabel xrListType;
        internal XRLabel xrlGroupTitle;
        internal XRLabel xrlGroupCode;
        internal XRLabel xrlGroupDescription;
        internal GroupHeaderBand groupHeaderBand2;
        internal ReportFooterBand FooterBarChart;
        internal XRChart chBarArticles;
        internal GroupFooterBand FooterPieChart;
        internal XRChart chPieArticles;

        public ArticlesReport()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Font = new Font("Calibri", 8F);
            GroupHeaderBand groupHeaderBand1 = new GroupHeaderBand { HeightF = 25F, Level = 1 };
            groupHeaderBand1.Controls.Add(xrListType = new XRLabel { SizeF = new SizeF(1069F, 22F), Font = new Font("Calibri", 11F, FontStyle.Bold) });

            groupHeaderBand2 = new GroupHeaderBand { HeightF = 42F };
            groupHeaderBand2.GroupFields.Add(new GroupField("group_code", XRColumnSortOrder.None));
            groupHeaderBand2.Controls.Add(xrlGroupTitle = new XRLabel { Text = "Group", SizeF = new SizeF(100F, 18F), Font = new Font("Calibri", 9F, FontStyle.Bold) });
            groupHeaderBand2.Controls.Add(xrlGroupCode = new XRLabel { LocationFloat = new PointFloat(100F, 0F), SizeF = new SizeF(120F, 18F), Font = new Font("Calibri", 9F, FontStyle.Bold) });
            xrlGroupCode.DataBindings.Add("Text", null, "articles_data.group_code");
            groupHeaderBand2.Controls.Add(xrlGroupDescription = new XRLabel { LocationFloat = new PointFloat(220F, 0F), SizeF = new SizeF(849F, 18F), Font = new Font("Calibri", 9F, FontStyle.Bold) });
            xrlGroupDescription.DataBindings.Add("Text", null, "articles_data.group_description");

            string[] fields = { "article_code", "article_description", "amount_sold", "amount_net", "pieces_sold", "quantity_sold", "average_price", "amount_discounted", "average_discount", "reference_price", "reference_price_percent" };
            string[] titles = { "Article", "Description", "Gross amount", "Net amount", "Pieces sold", "Quantity sold", "Average price", "Discounted amount", "Average discount", "Reference amount", "Ref %" };
            float[] widths = { 90F, 250F, 75F, 75F, 65F, 65F, 75F, 75F, 75F, 79F, 65F };
            DetailBand detail = new DetailBand { HeightF = 18F };
            float x = 0F;
            for (int i = 0; i < fields.Length; i++)
            {
                TextAlignment alignment = i < 2 ? TextAlignment.TopLeft : TextAlignment.TopRight;
                groupHeaderBand2.Controls.Add(new XRLabel { Text = titles[i], LocationFloat = new PointFloat(x, 22F), SizeF = new SizeF(widths[i], 18F), Font = new Font("Calibri", 8F, FontStyle.Bold), TextAlignment = alignment });
                XRLabel value = new XRLabel { LocationFloat = new PointFloat(x, 0F), SizeF = new SizeF(widths[i], 18F), TextAlignment = alignment };
                value.DataBindings.Add("Text", null, "articles_data." + fields[i], i < 2 ? null : i == 4 || i == 5 ? "{0:0.###}" : "{0:n2}");
                detail.Controls.Add(value);
                x += widths[i];
            }

            FooterPieChart = new GroupFooterBand { HeightF = 310F, Level = 1 };
            FooterPieChart.Controls.Add(chPieArticles = Chart(ViewType.Pie));
            FooterBarChart = new ReportFooterBand { HeightF = 310F };
            FooterBarChart.Controls.Add(chBarArticles = Chart(ViewType.Bar));

            Bands.AddRange(new Band[] { groupHeaderBand1, groupHeaderBand2, detail, FooterPieChart, FooterBarChart });
            DataMember = "articles_data";
        }

        /// <summary>A chart of the net amount per article of the list.</summary>
        private static XRChart Chart(ViewType viewType)
        {
            XRChart chart = new XRChart { LocationFloat = new PointFloat(0F, 5F), SizeF = new SizeF(1069F, 300F), DataMember = "articles_data" };
            Series series = new Series("articles", viewType) { ArgumentDataMember = "article_description" };
            series.ValueDataMembers.Add("amount_net");
            chart.Series.Add(series);
            return chart;
        }
    }
}
