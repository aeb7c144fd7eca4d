using System.Drawing.Printing;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;

using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.BestWorstCustomer
{
    partial class MainReport
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region BASE CODE
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.srWorstQuantity = new DevExpress.XtraReports.UI.XRSubreport();
            this.srWorstAmount = new DevExpress.XtraReports.UI.XRSubreport();
            this.srBestQuantity = new DevExpress.XtraReports.UI.XRSubreport();
            this.srBestAmount = new DevExpress.XtraReports.UI.XRSubreport();
            this.subreport2 = new DevExpress.XtraReports.UI.XRSubreport();
            this.xrlTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            this.PageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
            this.xrLine2 = new DevExpress.XtraReports.UI.XRLine();
            this.xrlVisibility = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlPrintedBy = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPageInfo2 = new DevExpress.XtraReports.UI.XRPageInfo();
            this.xrPageInfo1 = new DevExpress.XtraReports.UI.XRPageInfo();
            this.ReportHeader = new DevExpress.XtraReports.UI.ReportHeaderBand();
            this.xrpVariables = new DevExpress.XtraReports.UI.XRPanel();
            this.xrlIncludeNoTurnoverArticles = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlTimeFrame = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlDateRange = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlPriceLevels = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlVisibilityCriteria = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlOperators = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlTills = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlShops = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlPriceLevelsLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlIncludeNoTurnoverArticlesLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlVisibilityCriteriaLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlTimeFrameLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlDateRangeLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlOperatorsLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlTillsLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlShopsLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            this.xrLine1 = new DevExpress.XtraReports.UI.XRLine();
            this.xpbLogo = new DevExpress.XtraReports.UI.XRPictureBox();
            this.topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
            this.bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.DetailHeader = new DevExpress.XtraReports.UI.XRControlStyle();
            this.DetailEven = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Title = new DevExpress.XtraReports.UI.XRControlStyle();
            this.DetailOdd = new DevExpress.XtraReports.UI.XRControlStyle();
            this.PageFooter2 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.ParameterValues = new DevExpress.XtraReports.UI.XRControlStyle();
            this.ParameterBox = new DevExpress.XtraReports.UI.XRControlStyle();
            this.ParameterLabels = new DevExpress.XtraReports.UI.XRControlStyle();
            this.SeparatorLine = new DevExpress.XtraReports.UI.XRControlStyle();
            this.DetailFooter = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Header1 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Footer1 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Header2 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Header3 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Header4 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Footer4 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Footer3 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Footer2 = new DevExpress.XtraReports.UI.XRControlStyle();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.BackColor = System.Drawing.Color.Transparent;
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.srWorstQuantity,
            this.srWorstAmount,
            this.srBestQuantity,
            this.srBestAmount});
            this.Detail.Dpi = 254F;
            this.Detail.HeightF = 413F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // srWorstQuantity
            // 
            this.srWorstQuantity.Dpi = 254F;
            this.srWorstQuantity.LocationFloat = new DevExpress.Utils.PointFloat(0F, 298.9792F);
            this.srWorstQuantity.Name = "srWorstQuantity";
            this.srWorstQuantity.ReportSource = new Report.BestWorstCustomer.CustomerReport();
            this.srWorstQuantity.SizeF = new System.Drawing.SizeF(2798.15F, 58.42004F);
            // 
            // srWorstAmount
            // 
            this.srWorstAmount.Dpi = 254F;
            this.srWorstAmount.LocationFloat = new DevExpress.Utils.PointFloat(0F, 198.4375F);
            this.srWorstAmount.Name = "srWorstAmount";
            this.srWorstAmount.ReportSource = new Report.BestWorstCustomer.CustomerReport();
            this.srWorstAmount.SizeF = new System.Drawing.SizeF(2798.15F, 58.41998F);
            // 
            // srBestQuantity
            // 
            this.srBestQuantity.Dpi = 254F;
            this.srBestQuantity.LocationFloat = new DevExpress.Utils.PointFloat(0F, 97.89584F);
            this.srBestQuantity.Name = "srBestQuantity";
            this.srBestQuantity.ReportSource = new Report.BestWorstCustomer.CustomerReport();
            this.srBestQuantity.SizeF = new System.Drawing.SizeF(2798.15F, 58.41999F);
            // 
            // srBestAmount
            // 
            this.srBestAmount.Dpi = 254F;
            this.srBestAmount.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.srBestAmount.Name = "srBestAmount";
            this.srBestAmount.ReportSource = new Report.BestWorstCustomer.CustomerReport();
            this.srBestAmount.SizeF = new System.Drawing.SizeF(2798.15F, 58.42F);
            // 
            // subreport2
            // 
            this.subreport2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.subreport2.Name = "subreport2";
            this.subreport2.SizeF = new System.Drawing.SizeF(100F, 23F);
            // 
            // xrlTitle
            // 
            this.xrlTitle.Dpi = 254F;
            this.xrlTitle.LocationFloat = new DevExpress.Utils.PointFloat(21.00001F, 0F);
            this.xrlTitle.Name = "xrlTitle";
            this.xrlTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlTitle.SizeF = new System.Drawing.SizeF(1143.5F, 254F);
            this.xrlTitle.StyleName = "Title";
            this.xrlTitle.Text = "Best/worst customers";
            this.xrlTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel1
            // 
            this.xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            this.xrLabel1.SizeF = new System.Drawing.SizeF(100F, 23F);
            // 
            // PageFooter
            // 
            this.PageFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLine2,
            this.xrlVisibility,
            this.xrlPrintedBy,
            this.xrPageInfo2,
            this.xrPageInfo1});
            this.PageFooter.Dpi = 254F;
            this.PageFooter.HeightF = 106.1666F;
            this.PageFooter.Name = "PageFooter";
            this.PageFooter.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.PageFooter.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLine2
            // 
            this.xrLine2.Dpi = 254F;
            this.xrLine2.LineWidth = 4;
            this.xrLine2.LocationFloat = new DevExpress.Utils.PointFloat(21.00001F, 0F);
            this.xrLine2.Name = "xrLine2";
            this.xrLine2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xrLine2.SizeF = new System.Drawing.SizeF(2777.15F, 43F);
            // 
            // xrlVisibility
            // 
            this.xrlVisibility.Dpi = 254F;
            this.xrlVisibility.LocationFloat = new DevExpress.Utils.PointFloat(1582.042F, 42.99996F);
            this.xrlVisibility.Name = "xrlVisibility";
            this.xrlVisibility.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlVisibility.SizeF = new System.Drawing.SizeF(928.6871F, 58F);
            this.xrlVisibility.StyleName = "PageFooter2";
            this.xrlVisibility.StylePriority.UseTextAlignment = false;
            this.xrlVisibility.Text = "Visibility";
            this.xrlVisibility.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrlPrintedBy
            // 
            this.xrlPrintedBy.Dpi = 254F;
            this.xrlPrintedBy.LocationFloat = new DevExpress.Utils.PointFloat(572F, 42.99996F);
            this.xrlPrintedBy.Name = "xrlPrintedBy";
            this.xrlPrintedBy.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlPrintedBy.SizeF = new System.Drawing.SizeF(737.8541F, 58F);
            this.xrlPrintedBy.StyleName = "PageFooter2";
            this.xrlPrintedBy.Text = "Printed by";
            this.xrlPrintedBy.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrPageInfo2
            // 
            this.xrPageInfo2.Dpi = 254F;
            this.xrPageInfo2.LocationFloat = new DevExpress.Utils.PointFloat(2530.15F, 42.99996F);
            this.xrPageInfo2.Name = "xrPageInfo2";
            this.xrPageInfo2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrPageInfo2.SizeF = new System.Drawing.SizeF(268F, 58F);
            this.xrPageInfo2.StyleName = "PageFooter2";
            this.xrPageInfo2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrPageInfo2.TextFormatString = "Page {0} of {1}";
            // 
            // xrPageInfo1
            // 
            this.xrPageInfo1.Dpi = 254F;
            this.xrPageInfo1.LocationFloat = new DevExpress.Utils.PointFloat(21F, 43F);
            this.xrPageInfo1.Name = "xrPageInfo1";
            this.xrPageInfo1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrPageInfo1.PageInfo = DevExpress.XtraPrinting.PageInfo.DateTime;
            this.xrPageInfo1.SizeF = new System.Drawing.SizeF(529F, 58F);
            this.xrPageInfo1.StyleName = "PageFooter2";
            this.xrPageInfo1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrPageInfo1.TextFormatString = "{0:dddd, dd MMMM yyyy HH:mm}";
            // 
            // ReportHeader
            // 
            this.ReportHeader.BackColor = System.Drawing.Color.Transparent;
            this.ReportHeader.Dpi = 254F;
            this.ReportHeader.HeightF = 0F;
            this.ReportHeader.Name = "ReportHeader";
            this.ReportHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.ReportHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrpVariables
            // 
            this.xrpVariables.BackColor = System.Drawing.Color.Gainsboro;
            this.xrpVariables.BorderColor = System.Drawing.Color.Navy;
            this.xrpVariables.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrpVariables.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrlIncludeNoTurnoverArticles,
            this.xrlTimeFrame,
            this.xrlDateRange,
            this.xrlPriceLevels,
            this.xrlVisibilityCriteria,
            this.xrlOperators,
            this.xrlTills,
            this.xrlShops,
            this.xrlPriceLevelsLbl,
            this.xrlIncludeNoTurnoverArticlesLbl,
            this.xrlVisibilityCriteriaLbl,
            this.xrlTimeFrameLbl,
            this.xrlDateRangeLbl,
            this.xrlOperatorsLbl,
            this.xrlTillsLbl,
            this.xrlShopsLbl});
            this.xrpVariables.Dpi = 254F;
            this.xrpVariables.LocationFloat = new DevExpress.Utils.PointFloat(1175.921F, 0F);
            this.xrpVariables.Name = "xrpVariables";
            this.xrpVariables.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xrpVariables.SizeF = new System.Drawing.SizeF(1359F, 264F);
            this.xrpVariables.StyleName = "ParameterBox";
            // 
            // xrlIncludeNoTurnoverArticles
            // 
            this.xrlIncludeNoTurnoverArticles.CanGrow = false;
            this.xrlIncludeNoTurnoverArticles.Dpi = 254F;
            this.xrlIncludeNoTurnoverArticles.LocationFloat = new DevExpress.Utils.PointFloat(434.9374F, 174F);
            this.xrlIncludeNoTurnoverArticles.Name = "xrlIncludeNoTurnoverArticles";
            this.xrlIncludeNoTurnoverArticles.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlIncludeNoTurnoverArticles.SizeF = new System.Drawing.SizeF(918F, 42F);
            this.xrlIncludeNoTurnoverArticles.StyleName = "ParameterValues";
            this.xrlIncludeNoTurnoverArticles.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlIncludeNoTurnoverArticles.WordWrap = false;
            // 
            // xrlTimeFrame
            // 
            this.xrlTimeFrame.CanGrow = false;
            this.xrlTimeFrame.Dpi = 254F;
            this.xrlTimeFrame.LocationFloat = new DevExpress.Utils.PointFloat(873.0002F, 47.99998F);
            this.xrlTimeFrame.Name = "xrlTimeFrame";
            this.xrlTimeFrame.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlTimeFrame.SizeF = new System.Drawing.SizeF(480F, 42F);
            this.xrlTimeFrame.StyleName = "ParameterValues";
            this.xrlTimeFrame.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlTimeFrame.WordWrap = false;
            // 
            // xrlDateRange
            // 
            this.xrlDateRange.CanGrow = false;
            this.xrlDateRange.Dpi = 254F;
            this.xrlDateRange.LocationFloat = new DevExpress.Utils.PointFloat(873.0002F, 5.999997F);
            this.xrlDateRange.Name = "xrlDateRange";
            this.xrlDateRange.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlDateRange.SizeF = new System.Drawing.SizeF(480F, 42F);
            this.xrlDateRange.StyleName = "ParameterValues";
            this.xrlDateRange.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlDateRange.WordWrap = false;
            // 
            // xrlPriceLevels
            // 
            this.xrlPriceLevels.CanGrow = false;
            this.xrlPriceLevels.Dpi = 254F;
            this.xrlPriceLevels.LocationFloat = new DevExpress.Utils.PointFloat(196F, 216.0001F);
            this.xrlPriceLevels.Name = "xrlPriceLevels";
            this.xrlPriceLevels.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlPriceLevels.SizeF = new System.Drawing.SizeF(1157F, 42F);
            this.xrlPriceLevels.StyleName = "ParameterValues";
            this.xrlPriceLevels.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlVisibilityCriteria
            // 
            this.xrlVisibilityCriteria.CanGrow = false;
            this.xrlVisibilityCriteria.Dpi = 254F;
            this.xrlVisibilityCriteria.LocationFloat = new DevExpress.Utils.PointFloat(196F, 132F);
            this.xrlVisibilityCriteria.Name = "xrlVisibilityCriteria";
            this.xrlVisibilityCriteria.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlVisibilityCriteria.SizeF = new System.Drawing.SizeF(1157F, 42F);
            this.xrlVisibilityCriteria.StyleName = "ParameterValues";
            this.xrlVisibilityCriteria.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlOperators
            // 
            this.xrlOperators.CanGrow = false;
            this.xrlOperators.Dpi = 254F;
            this.xrlOperators.LocationFloat = new DevExpress.Utils.PointFloat(196F, 90F);
            this.xrlOperators.Name = "xrlOperators";
            this.xrlOperators.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlOperators.SizeF = new System.Drawing.SizeF(1157F, 42F);
            this.xrlOperators.StyleName = "ParameterValues";
            this.xrlOperators.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlTills
            // 
            this.xrlTills.CanGrow = false;
            this.xrlTills.Dpi = 254F;
            this.xrlTills.LocationFloat = new DevExpress.Utils.PointFloat(196F, 48.00002F);
            this.xrlTills.Name = "xrlTills";
            this.xrlTills.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlTills.SizeF = new System.Drawing.SizeF(484.9999F, 42F);
            this.xrlTills.StyleName = "ParameterValues";
            this.xrlTills.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlShops
            // 
            this.xrlShops.CanGrow = false;
            this.xrlShops.Dpi = 254F;
            this.xrlShops.LocationFloat = new DevExpress.Utils.PointFloat(196F, 5.999997F);
            this.xrlShops.Name = "xrlShops";
            this.xrlShops.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlShops.SizeF = new System.Drawing.SizeF(484.9999F, 42F);
            this.xrlShops.StyleName = "ParameterValues";
            this.xrlShops.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlPriceLevelsLbl
            // 
            this.xrlPriceLevelsLbl.CanGrow = false;
            this.xrlPriceLevelsLbl.Dpi = 254F;
            this.xrlPriceLevelsLbl.LocationFloat = new DevExpress.Utils.PointFloat(5.999957F, 216F);
            this.xrlPriceLevelsLbl.Name = "xrlPriceLevelsLbl";
            this.xrlPriceLevelsLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlPriceLevelsLbl.SizeF = new System.Drawing.SizeF(190F, 42F);
            this.xrlPriceLevelsLbl.StyleName = "ParameterLabels";
            this.xrlPriceLevelsLbl.Text = "Price levels :";
            this.xrlPriceLevelsLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlIncludeNoTurnoverArticlesLbl
            // 
            this.xrlIncludeNoTurnoverArticlesLbl.CanGrow = false;
            this.xrlIncludeNoTurnoverArticlesLbl.Dpi = 254F;
            this.xrlIncludeNoTurnoverArticlesLbl.LocationFloat = new DevExpress.Utils.PointFloat(5.999957F, 174F);
            this.xrlIncludeNoTurnoverArticlesLbl.Name = "xrlIncludeNoTurnoverArticlesLbl";
            this.xrlIncludeNoTurnoverArticlesLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlIncludeNoTurnoverArticlesLbl.SizeF = new System.Drawing.SizeF(428.9375F, 42.00002F);
            this.xrlIncludeNoTurnoverArticlesLbl.StyleName = "ParameterLabels";
            this.xrlIncludeNoTurnoverArticlesLbl.Text = "Include no turnover articles : ";
            this.xrlIncludeNoTurnoverArticlesLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlIncludeNoTurnoverArticlesLbl.WordWrap = false;
            // 
            // xrlVisibilityCriteriaLbl
            // 
            this.xrlVisibilityCriteriaLbl.CanGrow = false;
            this.xrlVisibilityCriteriaLbl.Dpi = 254F;
            this.xrlVisibilityCriteriaLbl.LocationFloat = new DevExpress.Utils.PointFloat(6F, 132F);
            this.xrlVisibilityCriteriaLbl.Name = "xrlVisibilityCriteriaLbl";
            this.xrlVisibilityCriteriaLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlVisibilityCriteriaLbl.SizeF = new System.Drawing.SizeF(190F, 42F);
            this.xrlVisibilityCriteriaLbl.StyleName = "ParameterLabels";
            this.xrlVisibilityCriteriaLbl.Text = "Visibility :";
            this.xrlVisibilityCriteriaLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlTimeFrameLbl
            // 
            this.xrlTimeFrameLbl.CanGrow = false;
            this.xrlTimeFrameLbl.Dpi = 254F;
            this.xrlTimeFrameLbl.LocationFloat = new DevExpress.Utils.PointFloat(681F, 48F);
            this.xrlTimeFrameLbl.Name = "xrlTimeFrameLbl";
            this.xrlTimeFrameLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlTimeFrameLbl.SizeF = new System.Drawing.SizeF(192F, 42F);
            this.xrlTimeFrameLbl.StyleName = "ParameterLabels";
            this.xrlTimeFrameLbl.Text = "Time frame : ";
            this.xrlTimeFrameLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlTimeFrameLbl.WordWrap = false;
            // 
            // xrlDateRangeLbl
            // 
            this.xrlDateRangeLbl.CanGrow = false;
            this.xrlDateRangeLbl.Dpi = 254F;
            this.xrlDateRangeLbl.LocationFloat = new DevExpress.Utils.PointFloat(681F, 6F);
            this.xrlDateRangeLbl.Name = "xrlDateRangeLbl";
            this.xrlDateRangeLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlDateRangeLbl.SizeF = new System.Drawing.SizeF(192F, 42F);
            this.xrlDateRangeLbl.StyleName = "ParameterLabels";
            this.xrlDateRangeLbl.Text = "Date range : ";
            this.xrlDateRangeLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlDateRangeLbl.WordWrap = false;
            // 
            // xrlOperatorsLbl
            // 
            this.xrlOperatorsLbl.CanGrow = false;
            this.xrlOperatorsLbl.Dpi = 254F;
            this.xrlOperatorsLbl.LocationFloat = new DevExpress.Utils.PointFloat(6F, 90F);
            this.xrlOperatorsLbl.Name = "xrlOperatorsLbl";
            this.xrlOperatorsLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlOperatorsLbl.SizeF = new System.Drawing.SizeF(190F, 42F);
            this.xrlOperatorsLbl.StyleName = "ParameterLabels";
            this.xrlOperatorsLbl.Text = "Operators : ";
            this.xrlOperatorsLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlTillsLbl
            // 
            this.xrlTillsLbl.CanGrow = false;
            this.xrlTillsLbl.Dpi = 254F;
            this.xrlTillsLbl.LocationFloat = new DevExpress.Utils.PointFloat(6F, 48F);
            this.xrlTillsLbl.Name = "xrlTillsLbl";
            this.xrlTillsLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlTillsLbl.SizeF = new System.Drawing.SizeF(190F, 42F);
            this.xrlTillsLbl.StyleName = "ParameterLabels";
            this.xrlTillsLbl.Text = "Tills : ";
            this.xrlTillsLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlShopsLbl
            // 
            this.xrlShopsLbl.CanGrow = false;
            this.xrlShopsLbl.Dpi = 254F;
            this.xrlShopsLbl.LocationFloat = new DevExpress.Utils.PointFloat(5.999957F, 5.999997F);
            this.xrlShopsLbl.Name = "xrlShopsLbl";
            this.xrlShopsLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlShopsLbl.SizeF = new System.Drawing.SizeF(190F, 42F);
            this.xrlShopsLbl.StyleName = "ParameterLabels";
            this.xrlShopsLbl.Text = "Shops : ";
            this.xrlShopsLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // PageHeader
            // 
            this.PageHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLine1,
            this.xpbLogo,
            this.xrpVariables,
            this.xrlTitle});
            this.PageHeader.Dpi = 254F;
            this.PageHeader.HeightF = 332F;
            this.PageHeader.Name = "PageHeader";
            this.PageHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.PageHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLine1
            // 
            this.xrLine1.Dpi = 254F;
            this.xrLine1.LineWidth = 4;
            this.xrLine1.LocationFloat = new DevExpress.Utils.PointFloat(21.00001F, 264F);
            this.xrLine1.Name = "xrLine1";
            this.xrLine1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xrLine1.SizeF = new System.Drawing.SizeF(2777.15F, 43F);
            // 
            // xpbLogo
            // 
            this.xpbLogo.Dpi = 254F;
            this.xpbLogo.LocationFloat = new DevExpress.Utils.PointFloat(2544.15F, 0F);
            this.xpbLogo.Name = "xpbLogo";
            this.xpbLogo.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xpbLogo.SizeF = new System.Drawing.SizeF(254F, 169F);
            this.xpbLogo.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            // 
            // topMarginBand1
            // 
            this.topMarginBand1.Dpi = 254F;
            this.topMarginBand1.HeightF = 99F;
            this.topMarginBand1.Name = "topMarginBand1";
            // 
            // bottomMarginBand1
            // 
            this.bottomMarginBand1.Dpi = 254F;
            this.bottomMarginBand1.HeightF = 99F;
            this.bottomMarginBand1.Name = "bottomMarginBand1";
            // 
            // DetailHeader
            // 
            this.DetailHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(217)))), ((int)(((byte)(196)))));
            this.DetailHeader.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
            this.DetailHeader.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.DetailHeader.BorderWidth = 1F;
            this.DetailHeader.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold);
            this.DetailHeader.ForeColor = System.Drawing.Color.Black;
            this.DetailHeader.Name = "DetailHeader";
            this.DetailHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.DetailHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // DetailEven
            // 
            this.DetailEven.BackColor = System.Drawing.Color.White;
            this.DetailEven.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
            this.DetailEven.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.DetailEven.BorderWidth = 1F;
            this.DetailEven.Font = new System.Drawing.Font("Calibri", 9.75F);
            this.DetailEven.ForeColor = System.Drawing.Color.Black;
            this.DetailEven.Name = "DetailEven";
            this.DetailEven.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.DetailEven.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Title
            // 
            this.Title.BackColor = System.Drawing.Color.Transparent;
            this.Title.BorderColor = System.Drawing.SystemColors.ControlText;
            this.Title.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.Title.BorderWidth = 1F;
            this.Title.Font = new System.Drawing.Font("Calibri", 36F, System.Drawing.FontStyle.Bold);
            this.Title.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.Title.Name = "Title";
            // 
            // DetailOdd
            // 
            this.DetailOdd.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(236)))), ((int)(((byte)(236)))));
            this.DetailOdd.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
            this.DetailOdd.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.DetailOdd.BorderWidth = 1F;
            this.DetailOdd.Font = new System.Drawing.Font("Calibri", 9.75F);
            this.DetailOdd.ForeColor = System.Drawing.Color.Black;
            this.DetailOdd.Name = "DetailOdd";
            this.DetailOdd.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.DetailOdd.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // PageFooter2
            // 
            this.PageFooter2.BackColor = System.Drawing.Color.Transparent;
            this.PageFooter2.BorderColor = System.Drawing.SystemColors.ControlText;
            this.PageFooter2.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.PageFooter2.BorderWidth = 1F;
            this.PageFooter2.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold);
            this.PageFooter2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(36)))), ((int)(((byte)(92)))));
            this.PageFooter2.Name = "PageFooter2";
            // 
            // ParameterValues
            // 
            this.ParameterValues.BackColor = System.Drawing.Color.Transparent;
            this.ParameterValues.BorderColor = System.Drawing.SystemColors.ControlText;
            this.ParameterValues.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.ParameterValues.BorderWidth = 1F;
            this.ParameterValues.Font = new System.Drawing.Font("Calibri", 9.75F);
            this.ParameterValues.ForeColor = System.Drawing.Color.Black;
            this.ParameterValues.Name = "ParameterValues";
            this.ParameterValues.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // ParameterBox
            // 
            this.ParameterBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(236)))), ((int)(((byte)(226)))));
            this.ParameterBox.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
            this.ParameterBox.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.ParameterBox.BorderWidth = 2F;
            this.ParameterBox.Name = "ParameterBox";
            // 
            // ParameterLabels
            // 
            this.ParameterLabels.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.ParameterLabels.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold);
            this.ParameterLabels.ForeColor = System.Drawing.Color.Black;
            this.ParameterLabels.Name = "ParameterLabels";
            this.ParameterLabels.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 254F);
            this.ParameterLabels.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // SeparatorLine
            // 
            this.SeparatorLine.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.SeparatorLine.BorderWidth = 2F;
            this.SeparatorLine.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(36)))), ((int)(((byte)(64)))), ((int)(((byte)(98)))));
            this.SeparatorLine.Name = "SeparatorLine";
            // 
            // DetailFooter
            // 
            this.DetailFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(217)))), ((int)(((byte)(196)))));
            this.DetailFooter.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
            this.DetailFooter.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.DetailFooter.BorderWidth = 1F;
            this.DetailFooter.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold);
            this.DetailFooter.ForeColor = System.Drawing.Color.Black;
            this.DetailFooter.Name = "DetailFooter";
            this.DetailFooter.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.DetailFooter.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Header1
            // 
            this.Header1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(36)))), ((int)(((byte)(64)))), ((int)(((byte)(98)))));
            this.Header1.Font = new System.Drawing.Font("Calibri", 17.25F, System.Drawing.FontStyle.Bold);
            this.Header1.ForeColor = System.Drawing.Color.White;
            this.Header1.Name = "Header1";
            this.Header1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Footer1
            // 
            this.Footer1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(36)))), ((int)(((byte)(64)))), ((int)(((byte)(98)))));
            this.Footer1.Font = new System.Drawing.Font("Calibri", 17.25F, System.Drawing.FontStyle.Bold);
            this.Footer1.ForeColor = System.Drawing.Color.White;
            this.Footer1.Name = "Footer1";
            this.Footer1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Header2
            // 
            this.Header2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(96)))), ((int)(((byte)(146)))));
            this.Header2.Font = new System.Drawing.Font("Calibri", 15F, System.Drawing.FontStyle.Bold);
            this.Header2.ForeColor = System.Drawing.Color.White;
            this.Header2.Name = "Header2";
            this.Header2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Header3
            // 
            this.Header3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(141)))), ((int)(((byte)(213)))));
            this.Header3.Font = new System.Drawing.Font("Calibri", 12.75F, System.Drawing.FontStyle.Bold);
            this.Header3.ForeColor = System.Drawing.Color.White;
            this.Header3.Name = "Header3";
            this.Header3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Header4
            // 
            this.Header4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(184)))), ((int)(((byte)(229)))));
            this.Header4.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Bold);
            this.Header4.ForeColor = System.Drawing.Color.Black;
            this.Header4.Name = "Header4";
            this.Header4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Footer4
            // 
            this.Footer4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(184)))), ((int)(((byte)(229)))));
            this.Footer4.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Bold);
            this.Footer4.Name = "Footer4";
            this.Footer4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Footer3
            // 
            this.Footer3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(141)))), ((int)(((byte)(213)))));
            this.Footer3.Font = new System.Drawing.Font("Calibri", 12.75F, System.Drawing.FontStyle.Bold);
            this.Footer3.ForeColor = System.Drawing.Color.White;
            this.Footer3.Name = "Footer3";
            this.Footer3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Footer2
            // 
            this.Footer2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(96)))), ((int)(((byte)(146)))));
            this.Footer2.Font = new System.Drawing.Font("Calibri", 15F, System.Drawing.FontStyle.Bold);
            this.Footer2.ForeColor = System.Drawing.Color.White;
            this.Footer2.Name = "Footer2";
            this.Footer2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // MainReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.PageFooter,
            this.ReportHeader,
            this.PageHeader,
            this.topMarginBand1,
            this.bottomMarginBand1});
            this.Dpi = 254F;
            this.Landscape = true;
            this.Margins = new System.Drawing.Printing.Margins(100, 58, 99, 99);
            this.PageHeight = 2100;
            this.PageWidth = 2970;
            this.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            this.SnapGridSize = 25F;
            this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            this.DetailHeader,
            this.DetailEven,
            this.Title,
            this.DetailOdd,
            this.PageFooter2,
            this.ParameterValues,
            this.ParameterBox,
            this.ParameterLabels,
            this.SeparatorLine,
            this.DetailFooter,
            this.Header1,
            this.Footer1,
            this.Header2,
            this.Header3,
            this.Header4,
            this.Footer4,
            this.Footer3,
            this.Footer2});
            this.Version = "17.2";
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
        #endregion
        #endregion
        private DetailBand Detail;
        private PageFooterBand PageFooter;
        private XRSubreport subreport2;
        private XRLabel xrLabel1;
        private XRPageInfo xrPageInfo1;
        private XRPageInfo xrPageInfo2;
        private XRLabel xrlTitle;
        private ReportHeaderBand ReportHeader;
        internal XRLabel xrlPrintedBy;
        internal XRPanel xrpVariables;
        internal XRLabel xrlShopsLbl;
        internal XRLabel xrlTillsLbl;
        internal XRLabel xrlOperatorsLbl;
        internal XRLabel xrlVisibility;
        private PageHeaderBand PageHeader;
        internal XRPictureBox xpbLogo;
        internal XRLabel xrlDateRangeLbl;
        internal XRSubreport srBestAmount;
        internal XRSubreport srBestQuantity;
        internal XRSubreport srWorstAmount;
        internal XRSubreport srWorstQuantity;
        internal XRLabel xrlTimeFrameLbl;
        internal XRLabel xrlVisibilityCriteriaLbl;
        public XRLabel xrlIncludeNoTurnoverArticlesLbl;
        public XRLabel xrlPriceLevelsLbl;
        private TopMarginBand topMarginBand1;
        private BottomMarginBand bottomMarginBand1;
        private XRControlStyle DetailHeader;
        private XRControlStyle DetailEven;
        private XRControlStyle Title;
        private XRControlStyle DetailOdd;
        private XRControlStyle PageFooter2;
        private XRControlStyle ParameterValues;
        private XRControlStyle ParameterBox;
        private XRControlStyle ParameterLabels;
        private XRControlStyle SeparatorLine;
        private XRControlStyle DetailFooter;
        private XRControlStyle Header1;
        private XRControlStyle Footer1;
        private XRControlStyle Header2;
        private XRControlStyle Header3;
        private XRControlStyle Header4;
        private XRControlStyle Footer4;
        private XRControlStyle Footer3;
        private XRControlStyle Footer2;
        private XRLine xrLine2;
        private XRLine xrLine1;
        internal XRLabel xrlIncludeNoTurnoverArticles;
        internal XRLabel xrlTimeFrame;
        internal XRLabel xrlDateRange;
        internal XRLabel xrlPriceLevels;
        internal XRLabel xrlVisibilityCriteria;
        internal XRLabel xrlOperators;
        internal XRLabel xrlTills;
        internal XRLabel xrlShops;
    }
}
