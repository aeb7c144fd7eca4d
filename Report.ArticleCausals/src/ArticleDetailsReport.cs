/*
 * Builds a DevExpress report layout in code and frees it on dispose. The constructor runs
 * InitializeComponent, which creates each band, table and style, binds cells to articles_data
 * columns and attaches summaries to the footer cells. Records are sorted ascending by
 * causal_type_code and then by causal_code. Detail rows sit between each reason's header label and
 * its totals row, and each reason type closes with its own totals row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Windows.Forms;

namespace Report.ArticleCausals
{
    /// <summary>
    /// Prints articles_data from ArticlesDataset in two nested groups, reason type
    /// (causal_type_code) outside and reason (causal_code) inside. Each group ends with quantity
    /// and value totals.
    /// </summary>
    public class ArticleDetailsReport : DevExpress.XtraReports.UI.XtraReport
    {

        public ArticleDetailsReport()
            : base()
        {
            // This must run before the report is rendered, because every band, style and binding
            // field stays null until it does.
            InitializeComponent();
        }

        //XtraReport overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            // Dispose(false) runs without touching managed objects, and a null container is
            // skipped.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            // The base call runs on both paths, so the XtraReport can release its own resources
            // whether or not disposing is true.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Prints one row per record, alternating the DetailEven and DetailOdd styles. KeepTogether
        /// stops a row from splitting across pages.
        /// </summary>
        private DevExpress.XtraReports.UI.DetailBand Detail;
        /// <summary>
        /// This band has no GroupFields and holds the four column headings in xrTable1.
        /// WithFirstDetail keeps it on the same page as the row that follows it.
        /// </summary>
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
        private DevExpress.XtraReports.UI.GroupFooterBand GroupFooter1;
        /// <summary>
        /// This band is the outer group, keyed on causal_type_code. Its label has CanGrow and
        /// WordWrap off, so a long causal_type_description is cut to the label width instead of
        /// growing the band.
        /// </summary>
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader2;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        private DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;
        private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;
        /// <summary>
        /// Both the column headings (xrTable1) and the reason totals (xrTable4) use this style, so
        /// editing it restyles both.
        /// </summary>
        private DevExpress.XtraReports.UI.XRControlStyle DetailHeader;
        private DevExpress.XtraReports.UI.XRControlStyle DetailEven;
        private DevExpress.XtraReports.UI.XRControlStyle Title;
        private DevExpress.XtraReports.UI.XRControlStyle DetailOdd;
        private DevExpress.XtraReports.UI.XRControlStyle PageFooter;
        private DevExpress.XtraReports.UI.XRControlStyle ParameterValues;
        private DevExpress.XtraReports.UI.XRControlStyle ParameterBox;
        private DevExpress.XtraReports.UI.XRControlStyle ParameterLabels;
        private DevExpress.XtraReports.UI.XRControlStyle SeparatorLine;
        private DevExpress.XtraReports.UI.XRControlStyle DetailFooter;
        /// <summary>
        /// Both group labels use this style. xrLabel2 turns off its back and fore colors, so it
        /// keeps only the font and alignment.
        /// </summary>
        private DevExpress.XtraReports.UI.XRControlStyle Header1;
        private DevExpress.XtraReports.UI.XRControlStyle Footer1;
        private DevExpress.XtraReports.UI.XRControlStyle Header2;
        private DevExpress.XtraReports.UI.XRControlStyle Header3;
        private DevExpress.XtraReports.UI.XRControlStyle Header4;
        private DevExpress.XtraReports.UI.XRControlStyle Footer4;
        private DevExpress.XtraReports.UI.XRControlStyle Footer3;
        private DevExpress.XtraReports.UI.XRControlStyle Footer2;
        /// <summary>
        /// Every binding path and group field must name a column of the articles_data table, which
        /// is set as DataMember.
        /// </summary>
        private ArticlesDataset articlesDataset1;
        private DevExpress.XtraReports.UI.XRTable xrTable1;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell3;
        /// <summary>
        /// Detail cells format quantity as {0:0.000} and value as {0:0.00}. Footer cells bind
        /// without a format string.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTable xrTable3;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell11;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell10;
        /// <summary>
        /// This is the inner group, keyed on causal_code. Its label shows causal_description.
        /// </summary>
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader3;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        /// <summary>
        /// This footer closes each reason group, and WithLastDetail keeps it with the group's last
        /// row. Its summaries use Running = Group, so for reason A with quantities 2 and 3 it
        /// prints 5.
        /// </summary>
        private DevExpress.XtraReports.UI.GroupFooterBand GroupFooter2;
        /// <summary>
        /// Cell 12 draws left, top and bottom borders and cell 6 draws top, right and bottom, so
        /// together they form one closed box.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTable xrTable4;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell12;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell13;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell14;
        /// <summary>
        /// This footer totals a whole reason type. If type T has reason A with quantities 2 and 3
        /// and reason B with 5, the reason footers print 5 and 5 and T's footer prints 10.
        /// </summary>
        private DevExpress.XtraReports.UI.GroupFooterBand GroupFooter3;
        private DevExpress.XtraReports.UI.XRTable xrTable5;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell15;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell16;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell17;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell7;

        private System.ComponentModel.Container components = null;

        /// <summary>
        /// A higher group Level wraps a lower one, so swapping 2 and 1 would nest types inside
        /// reasons. Footer summaries run per group, so each total restarts when its group starts.
        /// Sizes, positions and summary texts come from ApplyResources, so layout edits belong in
        /// the resource file.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ArticleDetailsReport));
            var xrSummary1 = new DevExpress.XtraReports.UI.XRSummary();
            var xrSummary2 = new DevExpress.XtraReports.UI.XRSummary();
            var xrSummary3 = new DevExpress.XtraReports.UI.XRSummary();
            var xrSummary4 = new DevExpress.XtraReports.UI.XRSummary();
            var xrSummary5 = new DevExpress.XtraReports.UI.XRSummary();
            var xrSummary6 = new DevExpress.XtraReports.UI.XRSummary();
            Detail = new DevExpress.XtraReports.UI.DetailBand();
            xrTable3 = new DevExpress.XtraReports.UI.XRTable();
            xrTableRow3 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell11 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell5 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell9 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell10 = new DevExpress.XtraReports.UI.XRTableCell();
            GroupHeader1 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            xrTable1 = new DevExpress.XtraReports.UI.XRTable();
            xrTableRow1 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell4 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell1 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell2 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell3 = new DevExpress.XtraReports.UI.XRTableCell();
            GroupFooter1 = new DevExpress.XtraReports.UI.GroupFooterBand();
            GroupHeader2 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
            bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
            DetailHeader = new DevExpress.XtraReports.UI.XRControlStyle();
            DetailEven = new DevExpress.XtraReports.UI.XRControlStyle();
            Title = new DevExpress.XtraReports.UI.XRControlStyle();
            DetailOdd = new DevExpress.XtraReports.UI.XRControlStyle();
            PageFooter = new DevExpress.XtraReports.UI.XRControlStyle();
            ParameterValues = new DevExpress.XtraReports.UI.XRControlStyle();
            ParameterBox = new DevExpress.XtraReports.UI.XRControlStyle();
            ParameterLabels = new DevExpress.XtraReports.UI.XRControlStyle();
            SeparatorLine = new DevExpress.XtraReports.UI.XRControlStyle();
            DetailFooter = new DevExpress.XtraReports.UI.XRControlStyle();
            Header1 = new DevExpress.XtraReports.UI.XRControlStyle();
            Footer1 = new DevExpress.XtraReports.UI.XRControlStyle();
            Header2 = new DevExpress.XtraReports.UI.XRControlStyle();
            Header3 = new DevExpress.XtraReports.UI.XRControlStyle();
            Header4 = new DevExpress.XtraReports.UI.XRControlStyle();
            Footer4 = new DevExpress.XtraReports.UI.XRControlStyle();
            Footer3 = new DevExpress.XtraReports.UI.XRControlStyle();
            Footer2 = new DevExpress.XtraReports.UI.XRControlStyle();
            articlesDataset1 = new ArticlesDataset();
            GroupHeader3 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            GroupFooter2 = new DevExpress.XtraReports.UI.GroupFooterBand();
            xrTable4 = new DevExpress.XtraReports.UI.XRTable();
            xrTableRow4 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell12 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell6 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell13 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell14 = new DevExpress.XtraReports.UI.XRTableCell();
            GroupFooter3 = new DevExpress.XtraReports.UI.GroupFooterBand();
            xrTable5 = new DevExpress.XtraReports.UI.XRTable();
            xrTableRow5 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell15 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell7 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell16 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell17 = new DevExpress.XtraReports.UI.XRTableCell();
            ((System.ComponentModel.ISupportInitialize)xrTable3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xrTable1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)articlesDataset1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xrTable4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xrTable5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrTable3 });
            resources.ApplyResources(Detail, "Detail");
            Detail.Name = "Detail";
            Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100f);
            xrTable3.EvenStyleName = "DetailEven";
            xrTable3.KeepTogether = true;
            resources.ApplyResources(xrTable3, "xrTable3");
            xrTable3.Name = "xrTable3";
            xrTable3.OddStyleName = "DetailOdd";
            xrTable3.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { xrTableRow3 });
            xrTable3.StyleName = "DetailEven";
            xrTableRow3.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell11, xrTableCell5, xrTableCell9, xrTableCell10 });
            xrTableRow3.Name = "xrTableRow3";
            resources.ApplyResources(xrTableRow3, "xrTableRow3");
            xrTableCell11.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrTableCell11.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "articles_data.article_code") });
            xrTableCell11.Name = "xrTableCell11";
            xrTableCell11.StylePriority.UseBorders = false;
            resources.ApplyResources(xrTableCell11, "xrTableCell11");
            xrTableCell5.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "articles_data.article_description") });
            xrTableCell5.Name = "xrTableCell5";
            resources.ApplyResources(xrTableCell5, "xrTableCell5");
            xrTableCell9.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "articles_data.quantity", "{0:0.000}") });
            xrTableCell9.Name = "xrTableCell9";
            xrTableCell9.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrSummary1, "xrSummary1");
            xrTableCell9.Summary = xrSummary1;
            resources.ApplyResources(xrTableCell9, "xrTableCell9");
            xrTableCell10.Borders = DevExpress.XtraPrinting.BorderSide.Right;
            xrTableCell10.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "articles_data.value", "{0:0.00}") });
            xrTableCell10.Name = "xrTableCell10";
            xrTableCell10.StylePriority.UseBorders = false;
            xrTableCell10.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrSummary2, "xrSummary2");
            xrTableCell10.Summary = xrSummary2;
            resources.ApplyResources(xrTableCell10, "xrTableCell10");
            GroupHeader1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrTable1 });
            GroupHeader1.GroupUnion = DevExpress.XtraReports.UI.GroupUnion.WithFirstDetail;
            resources.ApplyResources(GroupHeader1, "GroupHeader1");
            GroupHeader1.Name = "GroupHeader1";
            GroupHeader1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100f);
            resources.ApplyResources(xrTable1, "xrTable1");
            xrTable1.Name = "xrTable1";
            xrTable1.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { xrTableRow1 });
            xrTable1.StyleName = "DetailHeader";
            xrTableRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell4, xrTableCell1, xrTableCell2, xrTableCell3 });
            xrTableRow1.Name = "xrTableRow1";
            resources.ApplyResources(xrTableRow1, "xrTableRow1");
            xrTableCell4.Name = "xrTableCell4";
            resources.ApplyResources(xrTableCell4, "xrTableCell4");
            xrTableCell1.Name = "xrTableCell1";
            resources.ApplyResources(xrTableCell1, "xrTableCell1");
            xrTableCell2.Name = "xrTableCell2";
            xrTableCell2.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell2, "xrTableCell2");
            xrTableCell3.Name = "xrTableCell3";
            xrTableCell3.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell3, "xrTableCell3");
            resources.ApplyResources(GroupFooter1, "GroupFooter1");
            GroupFooter1.Name = "GroupFooter1";
            GroupFooter1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100f);
            GroupHeader2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrLabel1 });
            GroupHeader2.GroupFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] { new DevExpress.XtraReports.UI.GroupField("causal_type_code", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending) });
            GroupHeader2.GroupUnion = DevExpress.XtraReports.UI.GroupUnion.WithFirstDetail;
            resources.ApplyResources(GroupHeader2, "GroupHeader2");
            GroupHeader2.Level = 2;
            GroupHeader2.Name = "GroupHeader2";
            GroupHeader2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100f);
            xrLabel1.CanGrow = false;
            xrLabel1.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "articles_data.causal_type_description") });
            resources.ApplyResources(xrLabel1, "xrLabel1");
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100f);
            xrLabel1.StyleName = "Header1";
            xrLabel1.WordWrap = false;
            resources.ApplyResources(topMarginBand1, "topMarginBand1");
            topMarginBand1.Name = "topMarginBand1";
            resources.ApplyResources(bottomMarginBand1, "bottomMarginBand1");
            bottomMarginBand1.Name = "bottomMarginBand1";
            DetailHeader.BackColor = System.Drawing.Color.FromArgb(221, 217, 196);
            DetailHeader.BorderColor = System.Drawing.Color.FromArgb(166, 166, 166);
            DetailHeader.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            DetailHeader.BorderWidth = 1f;
            DetailHeader.Font = new System.Drawing.Font("Calibri", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            DetailHeader.ForeColor = System.Drawing.Color.Black;
            DetailHeader.Name = "DetailHeader";
            DetailHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100f);
            DetailHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            DetailEven.BackColor = System.Drawing.Color.White;
            DetailEven.BorderColor = System.Drawing.Color.FromArgb(166, 166, 166);
            DetailEven.Borders = DevExpress.XtraPrinting.BorderSide.None;
            DetailEven.BorderWidth = 1f;
            DetailEven.Font = new System.Drawing.Font("Calibri", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            DetailEven.ForeColor = System.Drawing.Color.Black;
            DetailEven.Name = "DetailEven";
            DetailEven.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100f);
            DetailEven.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            Title.BackColor = System.Drawing.Color.Transparent;
            Title.BorderColor = System.Drawing.SystemColors.ControlText;
            Title.Borders = DevExpress.XtraPrinting.BorderSide.None;
            Title.BorderWidth = 1f;
            Title.Font = new System.Drawing.Font("Calibri", 36f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            Title.ForeColor = System.Drawing.Color.FromArgb(234, 0, 0);
            Title.Name = "Title";
            DetailOdd.BackColor = System.Drawing.Color.FromArgb(236, 236, 236);
            DetailOdd.BorderColor = System.Drawing.Color.FromArgb(166, 166, 166);
            DetailOdd.Borders = DevExpress.XtraPrinting.BorderSide.None;
            DetailOdd.BorderWidth = 1f;
            DetailOdd.Font = new System.Drawing.Font("Calibri", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            DetailOdd.ForeColor = System.Drawing.Color.Black;
            DetailOdd.Name = "DetailOdd";
            DetailOdd.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100f);
            DetailOdd.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            PageFooter.BackColor = System.Drawing.Color.Transparent;
            PageFooter.BorderColor = System.Drawing.SystemColors.ControlText;
            PageFooter.Borders = DevExpress.XtraPrinting.BorderSide.None;
            PageFooter.BorderWidth = 1f;
            PageFooter.Font = new System.Drawing.Font("Calibri", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            PageFooter.ForeColor = System.Drawing.Color.FromArgb(15, 36, 92);
            PageFooter.Name = "PageFooter";
            ParameterValues.BackColor = System.Drawing.Color.Transparent;
            ParameterValues.BorderColor = System.Drawing.SystemColors.ControlText;
            ParameterValues.Borders = DevExpress.XtraPrinting.BorderSide.None;
            ParameterValues.BorderWidth = 1f;
            ParameterValues.Font = new System.Drawing.Font("Calibri", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            ParameterValues.ForeColor = System.Drawing.Color.Black;
            ParameterValues.Name = "ParameterValues";
            ParameterValues.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            ParameterBox.BackColor = System.Drawing.Color.FromArgb(238, 236, 226);
            ParameterBox.BorderColor = System.Drawing.Color.FromArgb(166, 166, 166);
            ParameterBox.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            ParameterBox.BorderWidth = 2f;
            ParameterBox.Name = "ParameterBox";
            ParameterLabels.Borders = DevExpress.XtraPrinting.BorderSide.None;
            ParameterLabels.Font = new System.Drawing.Font("Calibri", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            ParameterLabels.ForeColor = System.Drawing.Color.Black;
            ParameterLabels.Name = "ParameterLabels";
            ParameterLabels.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 0, 0, 0, 100f);
            ParameterLabels.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            SeparatorLine.Borders = DevExpress.XtraPrinting.BorderSide.None;
            SeparatorLine.BorderWidth = 2f;
            SeparatorLine.ForeColor = System.Drawing.Color.FromArgb(36, 64, 98);
            SeparatorLine.Name = "SeparatorLine";
            DetailFooter.BackColor = System.Drawing.Color.FromArgb(221, 217, 196);
            DetailFooter.BorderColor = System.Drawing.Color.FromArgb(166, 166, 166);
            DetailFooter.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            DetailFooter.BorderWidth = 1f;
            DetailFooter.Font = new System.Drawing.Font("Calibri", 9.75f, System.Drawing.FontStyle.Bold);
            DetailFooter.ForeColor = System.Drawing.Color.Black;
            DetailFooter.Name = "DetailFooter";
            DetailFooter.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100f);
            DetailFooter.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            Header1.BackColor = System.Drawing.Color.FromArgb(36, 64, 98);
            Header1.Font = new System.Drawing.Font("Calibri", 17.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            Header1.ForeColor = System.Drawing.Color.White;
            Header1.Name = "Header1";
            Header1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            Footer1.BackColor = System.Drawing.Color.FromArgb(36, 64, 98);
            Footer1.Font = new System.Drawing.Font("Calibri", 17.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            Footer1.ForeColor = System.Drawing.Color.White;
            Footer1.Name = "Footer1";
            Footer1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            Header2.BackColor = System.Drawing.Color.FromArgb(54, 96, 146);
            Header2.Font = new System.Drawing.Font("Calibri", 15f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            Header2.ForeColor = System.Drawing.Color.White;
            Header2.Name = "Header2";
            Header2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            Header3.BackColor = System.Drawing.Color.FromArgb(83, 141, 213);
            Header3.Font = new System.Drawing.Font("Calibri", 12.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            Header3.ForeColor = System.Drawing.Color.White;
            Header3.Name = "Header3";
            Header3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            Header4.BackColor = System.Drawing.Color.FromArgb(147, 184, 229);
            Header4.Font = new System.Drawing.Font("Calibri", 11.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            Header4.ForeColor = System.Drawing.Color.Black;
            Header4.Name = "Header4";
            Header4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            Footer4.BackColor = System.Drawing.Color.FromArgb(147, 184, 229);
            Footer4.Font = new System.Drawing.Font("Calibri", 11.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            Footer4.Name = "Footer4";
            Footer4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            Footer3.BackColor = System.Drawing.Color.FromArgb(83, 141, 213);
            Footer3.Font = new System.Drawing.Font("Calibri", 12.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            Footer3.ForeColor = System.Drawing.Color.White;
            Footer3.Name = "Footer3";
            Footer3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            Footer2.BackColor = System.Drawing.Color.FromArgb(54, 96, 146);
            Footer2.Font = new System.Drawing.Font("Calibri", 15f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            Footer2.ForeColor = System.Drawing.Color.White;
            Footer2.Name = "Footer2";
            Footer2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // articlesDataset1
            // 
            articlesDataset1.DataSetName = "ArticlesDataset";
            articlesDataset1.Locale = new System.Globalization.CultureInfo("en-US");
            articlesDataset1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // GroupHeader3
            // 
            GroupHeader3.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrLabel2 });
            GroupHeader3.GroupFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] { new DevExpress.XtraReports.UI.GroupField("causal_code", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending) });
            resources.ApplyResources(GroupHeader3, "GroupHeader3");
            GroupHeader3.Level = 1;
            GroupHeader3.Name = "GroupHeader3";
            // 
            // xrLabel2
            // 
            resources.ApplyResources(xrLabel2, "xrLabel2");
            xrLabel2.CanGrow = false;
            xrLabel2.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "articles_data.causal_description") });
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100f);
            xrLabel2.StyleName = "Header1";
            xrLabel2.StylePriority.UseBackColor = false;
            xrLabel2.StylePriority.UseForeColor = false;
            xrLabel2.WordWrap = false;
            // 
            // GroupFooter2
            // 
            GroupFooter2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrTable4 });
            GroupFooter2.GroupUnion = DevExpress.XtraReports.UI.GroupFooterUnion.WithLastDetail;
            resources.ApplyResources(GroupFooter2, "GroupFooter2");
            GroupFooter2.Level = 1;
            GroupFooter2.Name = "GroupFooter2";
            xrTable4.KeepTogether = true;
            resources.ApplyResources(xrTable4, "xrTable4");
            xrTable4.Name = "xrTable4";
            xrTable4.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { xrTableRow4 });
            xrTable4.StyleName = "DetailHeader";
            xrTableRow4.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell12, xrTableCell6, xrTableCell13, xrTableCell14 });
            xrTableRow4.Name = "xrTableRow4";
            resources.ApplyResources(xrTableRow4, "xrTableRow4");
            xrTableCell12.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell12.Name = "xrTableCell12";
            xrTableCell12.StylePriority.UseBorders = false;
            resources.ApplyResources(xrTableCell12, "xrTableCell12");
            xrTableCell6.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell6.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "articles_data.causal_description") });
            xrTableCell6.Name = "xrTableCell6";
            xrTableCell6.StylePriority.UseBorders = false;
            resources.ApplyResources(xrTableCell6, "xrTableCell6");
            xrTableCell13.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "articles_data.quantity") });
            xrTableCell13.Name = "xrTableCell13";
            xrTableCell13.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrSummary3, "xrSummary3");
            xrSummary3.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            xrTableCell13.Summary = xrSummary3;
            resources.ApplyResources(xrTableCell13, "xrTableCell13");
            xrTableCell14.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "articles_data.value") });
            xrTableCell14.Name = "xrTableCell14";
            xrTableCell14.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrSummary4, "xrSummary4");
            xrSummary4.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            xrTableCell14.Summary = xrSummary4;
            resources.ApplyResources(xrTableCell14, "xrTableCell14");
            // 
            // GroupFooter3
            // 
            GroupFooter3.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrTable5 });
            resources.ApplyResources(GroupFooter3, "GroupFooter3");
            GroupFooter3.Level = 2;
            GroupFooter3.Name = "GroupFooter3";
            // 
            // xrTable5
            // 
            resources.ApplyResources(xrTable5, "xrTable5");
            xrTable5.Name = "xrTable5";
            xrTable5.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { xrTableRow5 });
            xrTableRow5.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell15, xrTableCell7, xrTableCell16, xrTableCell17 });
            xrTableRow5.Name = "xrTableRow5";
            resources.ApplyResources(xrTableRow5, "xrTableRow5");
            xrTableCell15.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell15.Name = "xrTableCell15";
            xrTableCell15.StylePriority.UseBorders = false;
            resources.ApplyResources(xrTableCell15, "xrTableCell15");
            xrTableCell7.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell7.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "articles_data.causal_type_description") });
            xrTableCell7.Name = "xrTableCell7";
            xrTableCell7.StylePriority.UseBorders = false;
            xrTableCell7.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell7, "xrTableCell7");
            xrTableCell16.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "articles_data.quantity") });
            xrTableCell16.Name = "xrTableCell16";
            xrTableCell16.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrSummary5, "xrSummary5");
            xrSummary5.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            xrTableCell16.Summary = xrSummary5;
            resources.ApplyResources(xrTableCell16, "xrTableCell16");
            xrTableCell17.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "articles_data.value") });
            xrTableCell17.Name = "xrTableCell17";
            xrTableCell17.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrSummary6, "xrSummary6");
            xrSummary6.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            xrTableCell17.Summary = xrSummary6;
            resources.ApplyResources(xrTableCell17, "xrTableCell17");
            Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { Detail, GroupHeader1, GroupFooter1, GroupHeader2, topMarginBand1, bottomMarginBand1, GroupHeader3, GroupFooter2, GroupFooter3 });
            DataMember = "articles_data";
            DataSource = articlesDataset1;
            DrawGrid = false;
            resources.ApplyResources(this, "$this");
            StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] { DetailHeader, DetailEven, Title, DetailOdd, PageFooter, ParameterValues, ParameterBox, ParameterLabels, SeparatorLine, DetailFooter, Header1, Footer1, Header2, Header3, Header4, Footer4, Footer3, Footer2 });
            Version = "17.2";
            ((System.ComponentModel.ISupportInitialize)xrTable3).EndInit();
            ((System.ComponentModel.ISupportInitialize)xrTable1).EndInit();
            ((System.ComponentModel.ISupportInitialize)articlesDataset1).EndInit();
            ((System.ComponentModel.ISupportInitialize)xrTable4).EndInit();
            ((System.ComponentModel.ISupportInitialize)xrTable5).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
        }
    }
}
