/*
 * Lays out a one-page-wide DevExpress report of deletion figures in six fixed rows: discarded
 * articles, offered articles, deleted transactions, storno transactions, deleted articles and
 * cancelled transactions. Each row has a caption, a count and an amount. The count and amount are
 * bound to columns of DeletionsDetailsTable in a TurnoverDataSet that the report creates itself. A
 * header band shows a single title label. All sizes are in tenths of a millimetre at 254 DPI.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraReports.UI;

namespace Report.Turnover
{
    /// <summary>
    /// This report shows details about deletion transactions. 
    /// </summary>
    public class DeletionDetailsReport : DevExpress.XtraReports.UI.XtraReport
    {
        private DevExpress.XtraReports.UI.XRLabel xrLabel16;
        private DevExpress.XtraReports.UI.XRLabel xrLabel17;
        private DevExpress.XtraReports.UI.XRLabel xrLabel18;
        private DevExpress.XtraReports.UI.PageFooterBand pageFooterBand1;
        private DevExpress.XtraReports.UI.ReportHeaderBand reportHeaderBand1;
        /// <summary>
        /// Holds all eighteen row labels; its height of about 234 equals six rows of 39 each.
        /// </summary>
        internal DevExpress.XtraReports.UI.DetailBand detailBand;
        /// <summary>
        /// Every detail label uses DataFieldEven with font and fore colour overridden, and the
        /// header label uses SubReportHeader with its colours overridden.
        /// </summary>
        private DevExpress.XtraReports.UI.XRControlStyle ReportVariables;
        private DevExpress.XtraReports.UI.XRControlStyle DataFieldOddRightSide;
        private DevExpress.XtraReports.UI.XRControlStyle DataFieldEvenRightSide;
        private DevExpress.XtraReports.UI.XRControlStyle GroupSum;
        private DevExpress.XtraReports.UI.XRControlStyle DataFieldEven;
        private DevExpress.XtraReports.UI.XRControlStyle ReportTitle;
        private DevExpress.XtraReports.UI.XRControlStyle FieldCaptionRightSide;
        private DevExpress.XtraReports.UI.XRControlStyle SummaryRightSide;
        private DevExpress.XtraReports.UI.XRControlStyle GroupHeader;
        private DevExpress.XtraReports.UI.XRControlStyle DataFieldOdd;
        private DevExpress.XtraReports.UI.XRControlStyle GrandTotal;
        private DevExpress.XtraReports.UI.XRControlStyle FieldCaption;
        private DevExpress.XtraReports.UI.XRControlStyle Summary;
        private DevExpress.XtraReports.UI.XRControlStyle PageFooter;
        private DevExpress.XtraReports.UI.XRControlStyle GroupSumRightSide;
        /// <summary>
        /// Header title, 700 wide to match PageWidth, so it spans the whole page.
        /// </summary>
        internal DevExpress.XtraReports.UI.XRLabel xrListType;
        private DevExpress.XtraReports.UI.XRControlStyle SubReportHeader;
        private DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;
        private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;
        /// <summary>
        /// Columns are captions at x 0 (width 375.9168), counts at 375.9168 (width 138.3332, format
        /// {0:0}) and amounts at 514.25 (width 185.75, format {0:0.00}); 375.9168 + 138.3332 +
        /// 185.75 = 700, the page width.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel xrLabel5;
        private DevExpress.XtraReports.UI.XRLabel xrLabel4;
        private DevExpress.XtraReports.UI.XRLabel xrLabel3;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel15;
        private DevExpress.XtraReports.UI.XRLabel xrLabel14;
        private DevExpress.XtraReports.UI.XRLabel xrLabel13;
        private DevExpress.XtraReports.UI.XRLabel xrLabel12;
        private DevExpress.XtraReports.UI.XRLabel xrLabel11;
        private DevExpress.XtraReports.UI.XRLabel xrLabel6;
        private DevExpress.XtraReports.UI.XRLabel xrLabel10;
        private DevExpress.XtraReports.UI.XRLabel xrLabel9;
        private DevExpress.XtraReports.UI.XRLabel xrLabel8;
        private DevExpress.XtraReports.UI.XRLabel xrLabel7;
        /// <summary>
        /// Data source created in InitializeComponent; the report reads its DeletionsDetailsTable.
        /// </summary>
        private TurnoverDataSet turnoverDataSet1;
        private System.ComponentModel.Container components;

        public DeletionDetailsReport()
        {
            // Builds every band, style and binding, so it must run before the report is shown or
            // exported.
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ReportVariables = new DevExpress.XtraReports.UI.XRControlStyle();
            DataFieldOddRightSide = new DevExpress.XtraReports.UI.XRControlStyle();
            DataFieldEvenRightSide = new DevExpress.XtraReports.UI.XRControlStyle();
            GroupSum = new DevExpress.XtraReports.UI.XRControlStyle();
            DataFieldEven = new DevExpress.XtraReports.UI.XRControlStyle();
            ReportTitle = new DevExpress.XtraReports.UI.XRControlStyle();
            FieldCaptionRightSide = new DevExpress.XtraReports.UI.XRControlStyle();
            SummaryRightSide = new DevExpress.XtraReports.UI.XRControlStyle();
            GroupHeader = new DevExpress.XtraReports.UI.XRControlStyle();
            DataFieldOdd = new DevExpress.XtraReports.UI.XRControlStyle();
            GrandTotal = new DevExpress.XtraReports.UI.XRControlStyle();
            FieldCaption = new DevExpress.XtraReports.UI.XRControlStyle();
            Summary = new DevExpress.XtraReports.UI.XRControlStyle();
            PageFooter = new DevExpress.XtraReports.UI.XRControlStyle();
            GroupSumRightSide = new DevExpress.XtraReports.UI.XRControlStyle();
            detailBand = new DevExpress.XtraReports.UI.DetailBand();
            xrLabel15 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel14 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel13 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel12 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel11 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel6 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel10 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel9 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel8 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel7 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel5 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel4 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel3 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel18 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel17 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel16 = new DevExpress.XtraReports.UI.XRLabel();
            pageFooterBand1 = new DevExpress.XtraReports.UI.PageFooterBand();
            reportHeaderBand1 = new DevExpress.XtraReports.UI.ReportHeaderBand();
            xrListType = new DevExpress.XtraReports.UI.XRLabel();
            SubReportHeader = new DevExpress.XtraReports.UI.XRControlStyle();
            topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
            bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
            turnoverDataSet1 = new TurnoverDataSet();
            ((System.ComponentModel.ISupportInitialize)(turnoverDataSet1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            // 
            // ReportVariables
            // 
            ReportVariables.BackColor = Color.Transparent;
            ReportVariables.BorderColor = SystemColors.ControlText;
            ReportVariables.Borders = DevExpress.XtraPrinting.BorderSide.None;
            ReportVariables.BorderWidth = 1F;
            ReportVariables.Font = new System.Drawing.Font("Verdana", 9.75F);
            ReportVariables.ForeColor = Color.Navy;
            ReportVariables.Name = "ReportVariables";
            // 
            // DataFieldOddRightSide
            // 
            DataFieldOddRightSide.BackColor = Color.PapayaWhip;
            DataFieldOddRightSide.BorderColor = SystemColors.ControlText;
            DataFieldOddRightSide.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top) | DevExpress.XtraPrinting.BorderSide.Right)));
            DataFieldOddRightSide.BorderWidth = 1F;
            DataFieldOddRightSide.Font = new System.Drawing.Font("Verdana", 8.25F);
            DataFieldOddRightSide.ForeColor = SystemColors.ControlText;
            DataFieldOddRightSide.Name = "DataFieldOddRightSide";
            // 
            // DataFieldEvenRightSide
            // 
            DataFieldEvenRightSide.BackColor = Color.Transparent;
            DataFieldEvenRightSide.BorderColor = SystemColors.ControlText;
            DataFieldEvenRightSide.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top) | DevExpress.XtraPrinting.BorderSide.Right)));
            DataFieldEvenRightSide.BorderWidth = 1F;
            DataFieldEvenRightSide.Font = new System.Drawing.Font("Verdana", 8.25F);
            DataFieldEvenRightSide.ForeColor = SystemColors.ControlText;
            DataFieldEvenRightSide.Name = "DataFieldEvenRightSide";
            // 
            // GroupSum
            // 
            GroupSum.BackColor = Color.LavenderBlush;
            GroupSum.BorderColor = SystemColors.ControlText;
            GroupSum.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top) | DevExpress.XtraPrinting.BorderSide.Bottom)));
            GroupSum.BorderWidth = 1F;
            GroupSum.Font = new System.Drawing.Font("Verdana", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            GroupSum.ForeColor = Color.Black;
            GroupSum.Name = "GroupSum";
            // 
            // DataFieldEven
            // 
            DataFieldEven.BackColor = Color.Transparent;
            DataFieldEven.BorderColor = SystemColors.ControlText;
            DataFieldEven.Borders = DevExpress.XtraPrinting.BorderSide.None;
            DataFieldEven.BorderWidth = 1F;
            DataFieldEven.Font = new System.Drawing.Font("Verdana", 8.25F);
            DataFieldEven.ForeColor = SystemColors.ControlText;
            DataFieldEven.Name = "DataFieldEven";
            // 
            // ReportTitle
            // 
            ReportTitle.BackColor = Color.Transparent;
            ReportTitle.BorderColor = SystemColors.ControlText;
            ReportTitle.Borders = DevExpress.XtraPrinting.BorderSide.None;
            ReportTitle.BorderWidth = 1F;
            ReportTitle.Font = new System.Drawing.Font("Verdana", 26.25F, FontStyle.Bold);
            ReportTitle.ForeColor = Color.Navy;
            ReportTitle.Name = "ReportTitle";
            // 
            // FieldCaptionRightSide
            // 
            FieldCaptionRightSide.BackColor = Color.LightCyan;
            FieldCaptionRightSide.BorderColor = SystemColors.ControlText;
            FieldCaptionRightSide.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top) | DevExpress.XtraPrinting.BorderSide.Right)));
            FieldCaptionRightSide.BorderWidth = 1F;
            FieldCaptionRightSide.Font = new System.Drawing.Font("Verdana", 9F, FontStyle.Bold);
            FieldCaptionRightSide.ForeColor = Color.Black;
            FieldCaptionRightSide.Name = "FieldCaptionRightSide";
            // 
            // SummaryRightSide
            // 
            SummaryRightSide.BackColor = Color.LemonChiffon;
            SummaryRightSide.BorderColor = SystemColors.ControlText;
            SummaryRightSide.Borders = DevExpress.XtraPrinting.BorderSide.All;
            SummaryRightSide.BorderWidth = 1F;
            SummaryRightSide.Font = new System.Drawing.Font("Verdana", 8.25F, FontStyle.Bold);
            SummaryRightSide.ForeColor = SystemColors.ControlText;
            SummaryRightSide.Name = "SummaryRightSide";
            // 
            // GroupHeader
            // 
            GroupHeader.BackColor = Color.Khaki;
            GroupHeader.BorderColor = Color.Black;
            GroupHeader.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom)));
            GroupHeader.BorderWidth = 1F;
            GroupHeader.Font = new System.Drawing.Font("Verdana", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            GroupHeader.ForeColor = Color.Black;
            GroupHeader.Name = "GroupHeader";
            // 
            // DataFieldOdd
            // 
            DataFieldOdd.BackColor = Color.PapayaWhip;
            DataFieldOdd.BorderColor = SystemColors.ControlText;
            DataFieldOdd.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top)));
            DataFieldOdd.BorderWidth = 1F;
            DataFieldOdd.Font = new System.Drawing.Font("Verdana", 8.25F);
            DataFieldOdd.ForeColor = SystemColors.ControlText;
            DataFieldOdd.Name = "DataFieldOdd";
            // 
            // GrandTotal
            // 
            GrandTotal.BackColor = Color.Transparent;
            GrandTotal.BorderColor = SystemColors.ControlText;
            GrandTotal.Borders = DevExpress.XtraPrinting.BorderSide.All;
            GrandTotal.BorderWidth = 1F;
            GrandTotal.Font = new System.Drawing.Font("Verdana", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            GrandTotal.ForeColor = Color.Black;
            GrandTotal.Name = "GrandTotal";
            // 
            // FieldCaption
            // 
            FieldCaption.BackColor = Color.LightCyan;
            FieldCaption.BorderColor = SystemColors.ControlText;
            FieldCaption.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top)));
            FieldCaption.BorderWidth = 1F;
            FieldCaption.Font = new System.Drawing.Font("Verdana", 9F, FontStyle.Bold);
            FieldCaption.ForeColor = Color.Black;
            FieldCaption.Name = "FieldCaption";
            // 
            // Summary
            // 
            Summary.BackColor = Color.LemonChiffon;
            Summary.BorderColor = SystemColors.ControlText;
            Summary.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top) | DevExpress.XtraPrinting.BorderSide.Bottom)));
            Summary.BorderWidth = 1F;
            Summary.Font = new System.Drawing.Font("Verdana", 8.25F, FontStyle.Bold);
            Summary.ForeColor = SystemColors.ControlText;
            Summary.Name = "Summary";
            // 
            // PageFooter
            // 
            PageFooter.BackColor = Color.Transparent;
            PageFooter.BorderColor = SystemColors.ControlText;
            PageFooter.Borders = DevExpress.XtraPrinting.BorderSide.None;
            PageFooter.BorderWidth = 1F;
            PageFooter.Font = new System.Drawing.Font("Verdana", 9.75F, FontStyle.Italic);
            PageFooter.ForeColor = Color.Navy;
            PageFooter.Name = "PageFooter";
            // 
            // GroupSumRightSide
            // 
            GroupSumRightSide.BackColor = Color.LavenderBlush;
            GroupSumRightSide.BorderColor = SystemColors.ControlText;
            GroupSumRightSide.Borders = DevExpress.XtraPrinting.BorderSide.All;
            GroupSumRightSide.BorderWidth = 1F;
            GroupSumRightSide.Font = new System.Drawing.Font("Verdana", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            GroupSumRightSide.ForeColor = SystemColors.ControlText;
            GroupSumRightSide.Name = "GroupSumRightSide";
            // 
            // detailBand
            // 
            detailBand.Controls.AddRange(new XRControl[] { xrLabel15, xrLabel14, xrLabel13, xrLabel12, xrLabel11, xrLabel6, xrLabel10, xrLabel9, xrLabel8, xrLabel7, xrLabel5, xrLabel4, xrLabel3, xrLabel2, xrLabel1, xrLabel18, xrLabel17, xrLabel16 });
            detailBand.Dpi = 254F;
            detailBand.HeightF = 233.9998F;
            detailBand.Name = "detailBand";
            detailBand.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            detailBand.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel15
            // 
            xrLabel15.CanGrow = false;
            xrLabel15.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "DeletionsDetailsTable.CancelledTransactionsAmount", "{0:0.00}") });
            xrLabel15.Dpi = 254F;
            xrLabel15.Font = new System.Drawing.Font("Calibri", 9.75F);
            xrLabel15.ForeColor = Color.Black;
            xrLabel15.KeepTogether = true;
            xrLabel15.LocationFloat = new DevExpress.Utils.PointFloat(514.25F, 194.9998F);
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel15.SizeF = new SizeF(185.75F, 39F);
            xrLabel15.StyleName = "DataFieldEven";
            xrLabel15.StylePriority.UseFont = false;
            xrLabel15.StylePriority.UseForeColor = false;
            xrLabel15.Text = "xrLabel15";
            xrLabel15.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel14
            // 
            xrLabel14.CanGrow = false;
            xrLabel14.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "DeletionsDetailsTable.DeletedArticlesAmount", "{0:0.00}") });
            xrLabel14.Dpi = 254F;
            xrLabel14.Font = new System.Drawing.Font("Calibri", 9.75F);
            xrLabel14.ForeColor = Color.Black;
            xrLabel14.KeepTogether = true;
            xrLabel14.LocationFloat = new DevExpress.Utils.PointFloat(514.25F, 155.9998F);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel14.SizeF = new SizeF(185.75F, 39F);
            xrLabel14.StyleName = "DataFieldEven";
            xrLabel14.StylePriority.UseFont = false;
            xrLabel14.StylePriority.UseForeColor = false;
            xrLabel14.Text = "xrLabel14";
            xrLabel14.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel13
            // 
            xrLabel13.CanGrow = false;
            xrLabel13.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "DeletionsDetailsTable.StornoTransactionsAmount", "{0:0.00}") });
            xrLabel13.Dpi = 254F;
            xrLabel13.Font = new System.Drawing.Font("Calibri", 9.75F);
            xrLabel13.ForeColor = Color.Black;
            xrLabel13.KeepTogether = true;
            xrLabel13.LocationFloat = new DevExpress.Utils.PointFloat(514.25F, 116.9998F);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel13.SizeF = new SizeF(185.75F, 39F);
            xrLabel13.StyleName = "DataFieldEven";
            xrLabel13.StylePriority.UseFont = false;
            xrLabel13.StylePriority.UseForeColor = false;
            xrLabel13.Text = "xrLabel13";
            xrLabel13.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel12
            // 
            xrLabel12.CanGrow = false;
            xrLabel12.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "DeletionsDetailsTable.DeletedTransactionsAmount", "{0:0.00}") });
            xrLabel12.Dpi = 254F;
            xrLabel12.Font = new System.Drawing.Font("Calibri", 9.75F);
            xrLabel12.ForeColor = Color.Black;
            xrLabel12.KeepTogether = true;
            xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(514.25F, 77.99984F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel12.SizeF = new SizeF(185.75F, 39F);
            xrLabel12.StyleName = "DataFieldEven";
            xrLabel12.StylePriority.UseFont = false;
            xrLabel12.StylePriority.UseForeColor = false;
            xrLabel12.Text = "xrLabel12";
            xrLabel12.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel11
            // 
            xrLabel11.CanGrow = false;
            xrLabel11.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "DeletionsDetailsTable.OfferedArticlesAmount", "{0:0.00}") });
            xrLabel11.Dpi = 254F;
            xrLabel11.Font = new System.Drawing.Font("Calibri", 9.75F);
            xrLabel11.ForeColor = Color.Black;
            xrLabel11.KeepTogether = true;
            xrLabel11.LocationFloat = new DevExpress.Utils.PointFloat(514.25F, 38.99988F);
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel11.SizeF = new SizeF(185.75F, 39F);
            xrLabel11.StyleName = "DataFieldEven";
            xrLabel11.StylePriority.UseFont = false;
            xrLabel11.StylePriority.UseForeColor = false;
            xrLabel11.Text = "xrLabel11";
            xrLabel11.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel6
            // 
            xrLabel6.CanGrow = false;
            xrLabel6.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "DeletionsDetailsTable.DiscardedArticlesAmount", "{0:0.00}") });
            xrLabel6.Dpi = 254F;
            xrLabel6.Font = new System.Drawing.Font("Calibri", 9.75F);
            xrLabel6.ForeColor = Color.Black;
            xrLabel6.KeepTogether = true;
            xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(514.2499F, 0F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel6.SizeF = new SizeF(185.7501F, 39F);
            xrLabel6.StyleName = "DataFieldEven";
            xrLabel6.StylePriority.UseFont = false;
            xrLabel6.StylePriority.UseForeColor = false;
            xrLabel6.Text = "xrLabel6";
            xrLabel6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel10
            // 
            xrLabel10.CanGrow = false;
            xrLabel10.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "DeletionsDetailsTable.CancelledTransactionsCount", "{0:0}") });
            xrLabel10.Dpi = 254F;
            xrLabel10.Font = new System.Drawing.Font("Calibri", 9.75F);
            xrLabel10.ForeColor = Color.Black;
            xrLabel10.KeepTogether = true;
            xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(375.9168F, 194.9998F);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel10.SizeF = new SizeF(138.3332F, 39F);
            xrLabel10.StyleName = "DataFieldEven";
            xrLabel10.StylePriority.UseFont = false;
            xrLabel10.StylePriority.UseForeColor = false;
            xrLabel10.Text = "xrLabel10";
            xrLabel10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel9
            // 
            xrLabel9.CanGrow = false;
            xrLabel9.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "DeletionsDetailsTable.DeletedArticlesCount", "{0:0}") });
            xrLabel9.Dpi = 254F;
            xrLabel9.Font = new System.Drawing.Font("Calibri", 9.75F);
            xrLabel9.ForeColor = Color.Black;
            xrLabel9.KeepTogether = true;
            xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(375.9168F, 155.9998F);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel9.SizeF = new SizeF(138.3332F, 39F);
            xrLabel9.StyleName = "DataFieldEven";
            xrLabel9.StylePriority.UseFont = false;
            xrLabel9.StylePriority.UseForeColor = false;
            xrLabel9.Text = "xrLabel9";
            xrLabel9.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel8
            // 
            xrLabel8.CanGrow = false;
            xrLabel8.Dpi = 254F;
            xrLabel8.Font = new System.Drawing.Font("Calibri", 9.75F);
            xrLabel8.ForeColor = Color.Black;
            xrLabel8.KeepTogether = true;
            xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(0F, 194.9998F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel8.SizeF = new SizeF(375.9168F, 39F);
            xrLabel8.StyleName = "DataFieldEven";
            xrLabel8.StylePriority.UseFont = false;
            xrLabel8.StylePriority.UseForeColor = false;
            xrLabel8.Text = "Cancelled transactions";
            xrLabel8.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            xrLabel8.WordWrap = false;
            // 
            // xrLabel7
            // 
            xrLabel7.CanGrow = false;
            xrLabel7.Dpi = 254F;
            xrLabel7.Font = new System.Drawing.Font("Calibri", 9.75F);
            xrLabel7.ForeColor = Color.Black;
            xrLabel7.KeepTogether = true;
            xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(0F, 116.9999F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel7.SizeF = new SizeF(375.9168F, 39F);
            xrLabel7.StyleName = "DataFieldEven";
            xrLabel7.StylePriority.UseFont = false;
            xrLabel7.StylePriority.UseForeColor = false;
            xrLabel7.Text = "Storno transactions";
            xrLabel7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            xrLabel7.WordWrap = false;
            // 
            // xrLabel5
            // 
            xrLabel5.CanGrow = false;
            xrLabel5.Dpi = 254F;
            xrLabel5.Font = new System.Drawing.Font("Calibri", 9.75F);
            xrLabel5.ForeColor = Color.Black;
            xrLabel5.KeepTogether = true;
            xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(8.074442E-05F, 155.9998F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel5.SizeF = new SizeF(375.9167F, 39F);
            xrLabel5.StyleName = "DataFieldEven";
            xrLabel5.StylePriority.UseFont = false;
            xrLabel5.StylePriority.UseForeColor = false;
            xrLabel5.Text = "Deleted articles";
            xrLabel5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            xrLabel5.WordWrap = false;
            // 
            // xrLabel4
            // 
            xrLabel4.CanGrow = false;
            xrLabel4.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "DeletionsDetailsTable.DeletedTransactionsCount", "{0:0}") });
            xrLabel4.Dpi = 254F;
            xrLabel4.Font = new System.Drawing.Font("Calibri", 9.75F);
            xrLabel4.ForeColor = Color.Black;
            xrLabel4.KeepTogether = true;
            xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(375.9168F, 78F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel4.SizeF = new SizeF(138.3332F, 39.00001F);
            xrLabel4.StyleName = "DataFieldEven";
            xrLabel4.StylePriority.UseFont = false;
            xrLabel4.StylePriority.UseForeColor = false;
            xrLabel4.Text = "xrLabel4";
            xrLabel4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel3
            // 
            xrLabel3.CanGrow = false;
            xrLabel3.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "DeletionsDetailsTable.OfferedArticlesCount", "{0:0}") });
            xrLabel3.Dpi = 254F;
            xrLabel3.Font = new System.Drawing.Font("Calibri", 9.75F);
            xrLabel3.ForeColor = Color.Black;
            xrLabel3.KeepTogether = true;
            xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(375.9168F, 38.99988F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel3.SizeF = new SizeF(138.3332F, 38.99999F);
            xrLabel3.StyleName = "DataFieldEven";
            xrLabel3.StylePriority.UseFont = false;
            xrLabel3.StylePriority.UseForeColor = false;
            xrLabel3.Text = "xrLabel3";
            xrLabel3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel2
            // 
            xrLabel2.CanGrow = false;
            xrLabel2.Dpi = 254F;
            xrLabel2.Font = new System.Drawing.Font("Calibri", 9.75F);
            xrLabel2.ForeColor = Color.Black;
            xrLabel2.KeepTogether = true;
            xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 77.99992F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new SizeF(375.9168F, 39F);
            xrLabel2.StyleName = "DataFieldEven";
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.StylePriority.UseForeColor = false;
            xrLabel2.Text = "Deleted transactions";
            xrLabel2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            xrLabel2.WordWrap = false;
            // 
            // xrLabel1
            // 
            xrLabel1.CanGrow = false;
            xrLabel1.Dpi = 254F;
            xrLabel1.Font = new System.Drawing.Font("Calibri", 9.75F);
            xrLabel1.ForeColor = Color.Black;
            xrLabel1.KeepTogether = true;
            xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(8.074442E-05F, 39F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel1.SizeF = new SizeF(375.9168F, 39F);
            xrLabel1.StyleName = "DataFieldEven";
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UseForeColor = false;
            xrLabel1.Text = "Offered articles";
            xrLabel1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            xrLabel1.WordWrap = false;
            // 
            // xrLabel18
            // 
            xrLabel18.CanGrow = false;
            xrLabel18.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "DeletionsDetailsTable.DiscardedArticlesCount", "{0:0}") });
            xrLabel18.Dpi = 254F;
            xrLabel18.Font = new System.Drawing.Font("Calibri", 9.75F);
            xrLabel18.ForeColor = Color.Black;
            xrLabel18.KeepTogether = true;
            xrLabel18.LocationFloat = new DevExpress.Utils.PointFloat(375.9168F, 0F);
            xrLabel18.Name = "xrLabel18";
            xrLabel18.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel18.SizeF = new SizeF(138.3332F, 39F);
            xrLabel18.StyleName = "DataFieldEven";
            xrLabel18.StylePriority.UseFont = false;
            xrLabel18.StylePriority.UseForeColor = false;
            xrLabel18.Text = "xrLabel18";
            xrLabel18.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel17
            // 
            xrLabel17.CanGrow = false;
            xrLabel17.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "DeletionsDetailsTable.StornoTransactionsCount", "{0:0}") });
            xrLabel17.Dpi = 254F;
            xrLabel17.Font = new System.Drawing.Font("Calibri", 9.75F);
            xrLabel17.ForeColor = Color.Black;
            xrLabel17.KeepTogether = true;
            xrLabel17.LocationFloat = new DevExpress.Utils.PointFloat(375.9168F, 116.9999F);
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel17.SizeF = new SizeF(138.3332F, 39F);
            xrLabel17.StyleName = "DataFieldEven";
            xrLabel17.StylePriority.UseFont = false;
            xrLabel17.StylePriority.UseForeColor = false;
            xrLabel17.Text = "xrLabel17";
            xrLabel17.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel16
            // 
            xrLabel16.CanGrow = false;
            xrLabel16.Dpi = 254F;
            xrLabel16.Font = new System.Drawing.Font("Calibri", 9.75F);
            xrLabel16.ForeColor = Color.Black;
            xrLabel16.KeepTogether = true;
            xrLabel16.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel16.Name = "xrLabel16";
            xrLabel16.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel16.SizeF = new SizeF(375.9168F, 39F);
            xrLabel16.StyleName = "DataFieldEven";
            xrLabel16.StylePriority.UseFont = false;
            xrLabel16.StylePriority.UseForeColor = false;
            xrLabel16.Text = "Discarded articles";
            xrLabel16.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            xrLabel16.WordWrap = false;
            // 
            // pageFooterBand1
            // 
            pageFooterBand1.Dpi = 254F;
            pageFooterBand1.HeightF = 0F;
            pageFooterBand1.Name = "pageFooterBand1";
            pageFooterBand1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            pageFooterBand1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // reportHeaderBand1
            // 
            reportHeaderBand1.Controls.AddRange(new XRControl[] { xrListType });
            reportHeaderBand1.Dpi = 254F;
            reportHeaderBand1.HeightF = 50F;
            reportHeaderBand1.Name = "reportHeaderBand1";
            reportHeaderBand1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            reportHeaderBand1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrListType
            // 
            xrListType.BackColor = Color.FromArgb(36, 64, 98);
            xrListType.Dpi = 254F;
            xrListType.ForeColor = Color.White;
            xrListType.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrListType.Name = "xrListType";
            xrListType.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrListType.SizeF = new SizeF(700F, 50F);
            xrListType.StyleName = "SubReportHeader";
            xrListType.StylePriority.UseBackColor = false;
            xrListType.StylePriority.UseForeColor = false;
            xrListType.Text = "Deletions report";
            xrListType.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // SubReportHeader
            // 
            SubReportHeader.BackColor = Color.PowderBlue;
            SubReportHeader.BorderColor = Color.Black;
            SubReportHeader.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom)));
            SubReportHeader.BorderWidth = 1F;
            SubReportHeader.Font = new System.Drawing.Font("Verdana", 10F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            SubReportHeader.ForeColor = Color.Black;
            SubReportHeader.Name = "SubReportHeader";
            // 
            // topMarginBand1
            // 
            topMarginBand1.Dpi = 254F;
            topMarginBand1.HeightF = 0F;
            topMarginBand1.Name = "topMarginBand1";
            // 
            // bottomMarginBand1
            // 
            bottomMarginBand1.Dpi = 254F;
            bottomMarginBand1.HeightF = 0F;
            bottomMarginBand1.Name = "bottomMarginBand1";
            // 
            // turnoverDataSet1
            // 
            turnoverDataSet1.DataSetName = "TurnoverDataSet";
            turnoverDataSet1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // DeletionDetailsReport
            // 
            Bands.AddRange(new Band[] { detailBand, pageFooterBand1, reportHeaderBand1, topMarginBand1, bottomMarginBand1 });
            DataMember = "DeletionsDetailsTable";
            DataSource = turnoverDataSet1;
            Dpi = 254F;
            Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
            PageHeight = 2969;
            PageWidth = 700;
            PaperKind = System.Drawing.Printing.PaperKind.Custom;
            ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            SnapGridSize = 25F;
            StyleSheet.AddRange(new XRControlStyle[] { ReportVariables, DataFieldOddRightSide, DataFieldEvenRightSide, GroupSum, DataFieldEven, ReportTitle, FieldCaptionRightSide, SummaryRightSide, GroupHeader, DataFieldOdd, GrandTotal, FieldCaption, Summary, PageFooter, GroupSumRightSide, SubReportHeader });
            Version = "20.1";
            ((System.ComponentModel.ISupportInitialize)(turnoverDataSet1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
        }
        #endregion
    }
}
