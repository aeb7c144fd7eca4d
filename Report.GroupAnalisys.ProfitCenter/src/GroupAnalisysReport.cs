/*
 * Lays out sales figures per article from the ArticlesData table in a nested report. Rows are
 * nested inside profit activity, profit center and group bands, and designer-built summaries
 * produce the subtotals and the grand total. Code-behind handlers add what plain summaries cannot.
 * Each footer's discount percent is computed from two sibling summary cells just before that cell
 * prints. A calculated field gives groups a numeric sort key. A per-instance flag decides whether
 * a profit center header starts a new page. The criteria labels in the page header are exposed as
 * public or internal fields, so code outside the class can reach them.
 */
using System;
using System.Data;
using System.ComponentModel;
using DevExpress.XtraReports.UI;

namespace Report.GroupAnalisys.ProfitCenter
{
	/// <summary>
	/// Landscape A4 report bound to the ArticlesData table of GroupAnalisysDataset. Nesting by
	/// Level: profit activities (3), profit centers (2), groups (1), then the article header and
	/// details. Footers give activity, profit center and group subtotals plus a grand total. All
	/// layout units are tenths of a millimetre at 254 DPI.
	/// </summary>
	public class GroupAnalisysReport : DevExpress.XtraReports.UI.XtraReport
	{
		/// <summary>
		/// A new instance starts with pageAbleProfitCenter false, so its first profit center header
		/// prints without a page break.
		/// </summary>
		public GroupAnalisysReport()
		{
			// Builds every band, style, summary and binding, and attaches all the BeforePrint and
			// GetValue handlers below; none of them fire before this call.
			InitializeComponent();
		}

		/// <summary>
		/// Designer-generated layout. Summary cells with Running set to Group reset at their own
		/// footer band, and those set to Report accumulate over all rows. Cells whose summary has
		/// no Running value keep only a format and show no total.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
			DevExpress.XtraReports.UI.XRSummary xrSummary1 = new DevExpress.XtraReports.UI.XRSummary();
			DevExpress.XtraReports.UI.XRSummary xrSummary2 = new DevExpress.XtraReports.UI.XRSummary();
			DevExpress.XtraReports.UI.XRSummary xrSummary3 = new DevExpress.XtraReports.UI.XRSummary();
			DevExpress.XtraReports.UI.XRSummary xrSummary4 = new DevExpress.XtraReports.UI.XRSummary();
			DevExpress.XtraReports.UI.XRSummary xrSummary5 = new DevExpress.XtraReports.UI.XRSummary();
			DevExpress.XtraReports.UI.XRSummary xrSummary6 = new DevExpress.XtraReports.UI.XRSummary();
			DevExpress.XtraReports.UI.XRSummary xrSummary7 = new DevExpress.XtraReports.UI.XRSummary();
			DevExpress.XtraReports.UI.XRSummary xrSummary8 = new DevExpress.XtraReports.UI.XRSummary();
			DevExpress.XtraReports.UI.XRSummary xrSummary9 = new DevExpress.XtraReports.UI.XRSummary();
			DevExpress.XtraReports.UI.XRSummary xrSummary10 = new DevExpress.XtraReports.UI.XRSummary();
			DevExpress.XtraReports.UI.XRSummary xrSummary11 = new DevExpress.XtraReports.UI.XRSummary();
			DevExpress.XtraReports.UI.XRSummary xrSummary12 = new DevExpress.XtraReports.UI.XRSummary();
			DevExpress.XtraReports.UI.XRSummary xrSummary13 = new DevExpress.XtraReports.UI.XRSummary();
			DevExpress.XtraReports.UI.XRSummary xrSummary14 = new DevExpress.XtraReports.UI.XRSummary();
			DevExpress.XtraReports.UI.XRSummary xrSummary15 = new DevExpress.XtraReports.UI.XRSummary();
			DevExpress.XtraReports.UI.XRSummary xrSummary16 = new DevExpress.XtraReports.UI.XRSummary();
			DevExpress.XtraReports.UI.XRSummary xrSummary17 = new DevExpress.XtraReports.UI.XRSummary();
			DevExpress.XtraReports.UI.XRSummary xrSummary18 = new DevExpress.XtraReports.UI.XRSummary();
			DevExpress.XtraReports.UI.XRSummary xrSummary19 = new DevExpress.XtraReports.UI.XRSummary();
			DevExpress.XtraReports.UI.XRSummary xrSummary20 = new DevExpress.XtraReports.UI.XRSummary();
			DevExpress.XtraReports.UI.XRSummary xrSummary21 = new DevExpress.XtraReports.UI.XRSummary();
			DevExpress.XtraReports.UI.XRSummary xrSummary22 = new DevExpress.XtraReports.UI.XRSummary();
			DevExpress.XtraReports.UI.XRSummary xrSummary23 = new DevExpress.XtraReports.UI.XRSummary();
			DevExpress.XtraReports.UI.XRSummary xrSummary24 = new DevExpress.XtraReports.UI.XRSummary();
			DevExpress.XtraReports.UI.XRSummary xrSummary25 = new DevExpress.XtraReports.UI.XRSummary();
			DevExpress.XtraReports.UI.XRSummary xrSummary26 = new DevExpress.XtraReports.UI.XRSummary();
			DevExpress.XtraReports.UI.XRSummary xrSummary27 = new DevExpress.XtraReports.UI.XRSummary();
			this.dbArticles = new DevExpress.XtraReports.UI.DetailBand();
			this.xrTableArticlesDetail = new DevExpress.XtraReports.UI.XRTable();
			this.xrTableRow5 = new DevExpress.XtraReports.UI.XRTableRow();
			this.xrtcArticleCodeDetail = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrtcArticleDescDetail = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrTableCell44 = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrtcUOMDetail = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrTableCell46 = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrTableCell47 = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrTableCell48 = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrTableCell49 = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrTableCell50 = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrTableCell51 = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrTableCell52 = new DevExpress.XtraReports.UI.XRTableCell();
			this.PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
			this.xrLine3 = new DevExpress.XtraReports.UI.XRLine();
			this.xrpVariables = new DevExpress.XtraReports.UI.XRPanel();
			this.xrlActivities = new DevExpress.XtraReports.UI.XRLabel();
			this.xrlShowOnlyDataOfTheSelectedPeriod = new DevExpress.XtraReports.UI.XRLabel();
			this.xrlGroupByProfitCenters = new DevExpress.XtraReports.UI.XRLabel();
			this.xrlCurrency = new DevExpress.XtraReports.UI.XRLabel();
			this.xrlUOMDetails = new DevExpress.XtraReports.UI.XRLabel();
			this.xrlGroupBy = new DevExpress.XtraReports.UI.XRLabel();
			this.xrlIncludeNoTurnoverArticles = new DevExpress.XtraReports.UI.XRLabel();
			this.xrlProfitCenters = new DevExpress.XtraReports.UI.XRLabel();
			this.xrlVisibilityCriteria = new DevExpress.XtraReports.UI.XRLabel();
			this.xrlPricelevels = new DevExpress.XtraReports.UI.XRLabel();
			this.xrlGroups = new DevExpress.XtraReports.UI.XRLabel();
			this.xrlTimeFrame = new DevExpress.XtraReports.UI.XRLabel();
			this.xrlDateRange = new DevExpress.XtraReports.UI.XRLabel();
			this.xrlOperators = new DevExpress.XtraReports.UI.XRLabel();
			this.xrlTills = new DevExpress.XtraReports.UI.XRLabel();
			this.xrlShops = new DevExpress.XtraReports.UI.XRLabel();
			this.xpbLogo = new DevExpress.XtraReports.UI.XRPictureBox();
			this.xrlTitle = new DevExpress.XtraReports.UI.XRLabel();
			this.PageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
			this.xrPageInfo2 = new DevExpress.XtraReports.UI.XRPageInfo();
			this.xrlVisibility = new DevExpress.XtraReports.UI.XRLabel();
			this.xrPageInfo1 = new DevExpress.XtraReports.UI.XRPageInfo();
			this.xrlPrintedBy = new DevExpress.XtraReports.UI.XRLabel();
			this.xrLine1 = new DevExpress.XtraReports.UI.XRLine();
			this.groupAnalisysDataset = new Report.GroupAnalisys.ProfitCenter.GroupAnalisysDataset();
			this.FieldCaption = new DevExpress.XtraReports.UI.XRControlStyle();
			this.GroupSumRightSide = new DevExpress.XtraReports.UI.XRControlStyle();
			this.Summary = new DevExpress.XtraReports.UI.XRControlStyle();
			this.DataFieldDetailOdd = new DevExpress.XtraReports.UI.XRControlStyle();
			this.DataFieldEven = new DevExpress.XtraReports.UI.XRControlStyle();
			this.DataFieldOddRightSide = new DevExpress.XtraReports.UI.XRControlStyle();
			this.DataFieldEvenRightSide = new DevExpress.XtraReports.UI.XRControlStyle();
			this.ReportTitle = new DevExpress.XtraReports.UI.XRControlStyle();
			this.CustomerHeaderBottom = new DevExpress.XtraReports.UI.XRControlStyle();
			this.GroupSum = new DevExpress.XtraReports.UI.XRControlStyle();
			this.GroupHeader = new DevExpress.XtraReports.UI.XRControlStyle();
			this.DataFieldDetailEven = new DevExpress.XtraReports.UI.XRControlStyle();
			this.SummaryRightSide = new DevExpress.XtraReports.UI.XRControlStyle();
			this.ProfitCenterSum = new DevExpress.XtraReports.UI.XRControlStyle();
			this.FieldCaptionRightSide = new DevExpress.XtraReports.UI.XRControlStyle();
			this.DataFieldOdd = new DevExpress.XtraReports.UI.XRControlStyle();
			this.CustomerHeader = new DevExpress.XtraReports.UI.XRControlStyle();
			this.xrControlStyle1 = new DevExpress.XtraReports.UI.XRControlStyle();
			this.ProfitCenterSumRightSide = new DevExpress.XtraReports.UI.XRControlStyle();
			this.ReportVariables = new DevExpress.XtraReports.UI.XRControlStyle();
			this.ghGroups = new DevExpress.XtraReports.UI.GroupHeaderBand();
			this.xrLabel4 = new DevExpress.XtraReports.UI.XRLabel();
			this.xrLabel3 = new DevExpress.XtraReports.UI.XRLabel();
			this.xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
			this.ghProfitCenters = new DevExpress.XtraReports.UI.GroupHeaderBand();
			this.xrLabel6 = new DevExpress.XtraReports.UI.XRLabel();
			this.xrLabel5 = new DevExpress.XtraReports.UI.XRLabel();
			this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
			this.ProfitCenter = new DevExpress.XtraReports.UI.XRControlStyle();
			this.ghArticles = new DevExpress.XtraReports.UI.GroupHeaderBand();
			this.xrTableArticlesHeader = new DevExpress.XtraReports.UI.XRTable();
			this.xrTableRow2 = new DevExpress.XtraReports.UI.XRTableRow();
			this.xrtcArticleHeader = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrtcGrossAmountHeader = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrtcUOMHeader = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrtcPiecesSoldHeader = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrtcGroupAmountPercent = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrtcDiffGroupAmountPercent = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrtcTotalAmountPercent = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrtcDiffTotalAmountPercent = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrtcDiscountedAmountPercent = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrtcDiscountedPercent = new DevExpress.XtraReports.UI.XRTableCell();
			this.gfArticles = new DevExpress.XtraReports.UI.GroupFooterBand();
			this.xrTableArticlesFooter = new DevExpress.XtraReports.UI.XRTable();
			this.xrTableRow6 = new DevExpress.XtraReports.UI.XRTableRow();
			this.xrtcArticleGroupFooter = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrtcGroupSoldAmount = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrtcUOMGroupFooter = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrtcGroupSoldPieces = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrTableCell57 = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrTableCell58 = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrTableCell59 = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrTableCell60 = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrtcGroupDiscountedAmount = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrtcGroupDiscountPercent = new DevExpress.XtraReports.UI.XRTableCell();
			this.gfProfitActivities = new DevExpress.XtraReports.UI.GroupFooterBand();
			this.xrTable1 = new DevExpress.XtraReports.UI.XRTable();
			this.xrTableRow4 = new DevExpress.XtraReports.UI.XRTableRow();
			this.xrTableCell1 = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrTableCell2 = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrTableCell3 = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrTableCell4 = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrTableCell5 = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrTableCell6 = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrTableCell7 = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrTableCell8 = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrTableCell9 = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrTableCell10 = new DevExpress.XtraReports.UI.XRTableCell();
			this.ReportFooter = new DevExpress.XtraReports.UI.ReportFooterBand();
			this.xrTableReportFooter = new DevExpress.XtraReports.UI.XRTable();
			this.xrTableRow1 = new DevExpress.XtraReports.UI.XRTableRow();
			this.xrtcArticleReportFooter = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrtcTotalSoldAmount = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrtcUOMReportFooter = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrTableCell14 = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrTableCell15 = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrTableCell16 = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrTableCell17 = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrTableCell18 = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrtcTotalDiscountedAmount = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrtcTotalDiscountPercent = new DevExpress.XtraReports.UI.XRTableCell();
			this.topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
			this.bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
			this.group_code_num = new DevExpress.XtraReports.UI.CalculatedField();
			this.ghProfitActivities = new DevExpress.XtraReports.UI.GroupHeaderBand();
			this.xrLabel7 = new DevExpress.XtraReports.UI.XRLabel();
			this.xrLabel8 = new DevExpress.XtraReports.UI.XRLabel();
			this.xrLabel9 = new DevExpress.XtraReports.UI.XRLabel();
			this.ProfitActivity = new DevExpress.XtraReports.UI.XRControlStyle();
			this.gfProfitCenters = new DevExpress.XtraReports.UI.GroupFooterBand();
			this.xrTableProfitCentersFooter = new DevExpress.XtraReports.UI.XRTable();
			this.xrTableRow3 = new DevExpress.XtraReports.UI.XRTableRow();
			this.xrtcArticleProfitCenterFooter = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrtcProfitCenterSoldAmount = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrtcUOMProfitCenter = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrTableCell24 = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrTableCell25 = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrTableCell26 = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrTableCell27 = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrTableCell28 = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrtcProfitCenterDiscountedAmount = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrtcProfitCenterDiscountPercent = new DevExpress.XtraReports.UI.XRTableCell();
			this.xrlGroupByProfitActivities = new DevExpress.XtraReports.UI.XRLabel();
			((System.ComponentModel.ISupportInitialize)(this.xrTableArticlesDetail)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupAnalisysDataset)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.xrTableArticlesHeader)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.xrTableArticlesFooter)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.xrTable1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.xrTableReportFooter)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.xrTableProfitCentersFooter)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			// 
			// dbArticles
			// 
			this.dbArticles.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrTableArticlesDetail});
			this.dbArticles.Dpi = 254F;
			this.dbArticles.HeightF = 40F;
			this.dbArticles.HierarchyPrintOptions.Indent = 20F;
			this.dbArticles.Name = "dbArticles";
			this.dbArticles.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
			this.dbArticles.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			// 
			// xrTableArticlesDetail
			// 
			this.xrTableArticlesDetail.Dpi = 254F;
			this.xrTableArticlesDetail.EvenStyleName = "DataFieldEven";
			this.xrTableArticlesDetail.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
			this.xrTableArticlesDetail.Name = "xrTableArticlesDetail";
			this.xrTableArticlesDetail.OddStyleName = "DataFieldOdd";
			this.xrTableArticlesDetail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 96F);
			this.xrTableArticlesDetail.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow5});
			this.xrTableArticlesDetail.SizeF = new System.Drawing.SizeF(2799F, 40F);
			this.xrTableArticlesDetail.StyleName = "DataFieldEven";
			this.xrTableArticlesDetail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			// 
			// xrTableRow5
			// 
			this.xrTableRow5.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrtcArticleCodeDetail,
            this.xrtcArticleDescDetail,
            this.xrTableCell44,
            this.xrtcUOMDetail,
            this.xrTableCell46,
            this.xrTableCell47,
            this.xrTableCell48,
            this.xrTableCell49,
            this.xrTableCell50,
            this.xrTableCell51,
            this.xrTableCell52});
			this.xrTableRow5.Dpi = 254F;
			this.xrTableRow5.Name = "xrTableRow5";
			this.xrTableRow5.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 96F);
			this.xrTableRow5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			this.xrTableRow5.Weight = 1;
			// 
			// xrtcArticleCodeDetail
			// 
			this.xrtcArticleCodeDetail.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ArticlesData.ArticleCode")});
			this.xrtcArticleCodeDetail.Dpi = 254F;
			this.xrtcArticleCodeDetail.Name = "xrtcArticleCodeDetail";
			this.xrtcArticleCodeDetail.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrtcArticleCodeDetail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			this.xrtcArticleCodeDetail.Weight = 0.06899055918663761;
			// 
			// xrtcArticleDescDetail
			// 
			this.xrtcArticleDescDetail.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ArticlesData.ArticleDesc")});
			this.xrtcArticleDescDetail.Dpi = 254F;
			this.xrtcArticleDescDetail.Name = "xrtcArticleDescDetail";
			this.xrtcArticleDescDetail.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrtcArticleDescDetail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			this.xrtcArticleDescDetail.Weight = 0.13798111837327523;
			// 
			// xrTableCell44
			// 
			this.xrTableCell44.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ArticlesData.SoldAmount", "{0:n}")});
			this.xrTableCell44.Dpi = 254F;
			this.xrTableCell44.Name = "xrTableCell44";
			this.xrTableCell44.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrTableCell44.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrTableCell44.Weight = 0.0878721859114016;
			// 
			// xrtcUOMDetail
			// 
			this.xrtcUOMDetail.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ArticlesData.UOMDisplayDescription")});
			this.xrtcUOMDetail.Dpi = 254F;
			this.xrtcUOMDetail.Name = "xrtcUOMDetail";
			this.xrtcUOMDetail.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrtcUOMDetail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrtcUOMDetail.Weight = 0.11256354393609296;
			// 
			// xrTableCell46
			// 
			this.xrTableCell46.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ArticlesData.SoldPieces", "{0:#,0.###}")});
			this.xrTableCell46.Dpi = 254F;
			this.xrTableCell46.Name = "xrTableCell46";
			this.xrTableCell46.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrTableCell46.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrTableCell46.Weight = 0.07697893972403776;
			// 
			// xrTableCell47
			// 
			this.xrTableCell47.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ArticlesData.GroupAmountPercent", "{0:n}")});
			this.xrTableCell47.Dpi = 254F;
			this.xrTableCell47.Name = "xrTableCell47";
			this.xrTableCell47.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrTableCell47.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrTableCell47.Weight = 0.08460421205519245;
			// 
			// xrTableCell48
			// 
			this.xrTableCell48.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ArticlesData.DiffGroupAmountPercent", "{0:n}")});
			this.xrTableCell48.Dpi = 254F;
			this.xrTableCell48.Name = "xrTableCell48";
			this.xrTableCell48.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrTableCell48.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrTableCell48.Weight = 0.07734204793028322;
			// 
			// xrTableCell49
			// 
			this.xrTableCell49.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ArticlesData.TotalAmountPercent", "{0:n}")});
			this.xrTableCell49.Dpi = 254F;
			this.xrTableCell49.Name = "xrTableCell49";
			this.xrTableCell49.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrTableCell49.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrTableCell49.Weight = 0.0878721859114016;
			// 
			// xrTableCell50
			// 
			this.xrTableCell50.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ArticlesData.DiffTotalAmountPercent", "{0:n}")});
			this.xrTableCell50.Dpi = 254F;
			this.xrTableCell50.Name = "xrTableCell50";
			this.xrTableCell50.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrTableCell50.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrTableCell50.Weight = 0.08859840232389252;
			// 
			// xrTableCell51
			// 
			this.xrTableCell51.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ArticlesData.DiscountedAmount", "{0:n}")});
			this.xrTableCell51.Dpi = 254F;
			this.xrTableCell51.Name = "xrTableCell51";
			this.xrTableCell51.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrTableCell51.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrTableCell51.Weight = 0.08859840232389252;
			// 
			// xrTableCell52
			// 
			this.xrTableCell52.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ArticlesData.DiscountedAmountPercent", "{0:n}")});
			this.xrTableCell52.Dpi = 254F;
			this.xrTableCell52.EvenStyleName = "DataFieldEvenRightSide";
			this.xrTableCell52.Name = "xrTableCell52";
			this.xrTableCell52.OddStyleName = "DataFieldOddRightSide";
			this.xrTableCell52.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrTableCell52.StyleName = "DataFieldEvenRightSide";
			this.xrTableCell52.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrTableCell52.Weight = 0.10493827160493827;
			// 
			// PageHeader
			// 
			this.PageHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLine3,
            this.xrpVariables,
            this.xpbLogo,
            this.xrlTitle});
			this.PageHeader.Dpi = 254F;
			this.PageHeader.HeightF = 437.9434F;
			this.PageHeader.Name = "PageHeader";
			this.PageHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
			this.PageHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			// 
			// xrLine3
			// 
			this.xrLine3.Dpi = 254F;
			this.xrLine3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 392F);
			this.xrLine3.Name = "xrLine3";
			this.xrLine3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
			this.xrLine3.SizeF = new System.Drawing.SizeF(2799F, 43F);
			// 
			// xrpVariables
			// 
			this.xrpVariables.BackColor = System.Drawing.Color.Gainsboro;
			this.xrpVariables.BorderColor = System.Drawing.Color.Navy;
			this.xrpVariables.Borders = DevExpress.XtraPrinting.BorderSide.All;
			this.xrpVariables.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrlGroupByProfitActivities,
            this.xrlActivities,
            this.xrlShowOnlyDataOfTheSelectedPeriod,
            this.xrlGroupByProfitCenters,
            this.xrlCurrency,
            this.xrlUOMDetails,
            this.xrlGroupBy,
            this.xrlIncludeNoTurnoverArticles,
            this.xrlProfitCenters,
            this.xrlVisibilityCriteria,
            this.xrlPricelevels,
            this.xrlGroups,
            this.xrlTimeFrame,
            this.xrlDateRange,
            this.xrlOperators,
            this.xrlTills,
            this.xrlShops});
			this.xrpVariables.Dpi = 254F;
			this.xrpVariables.LocationFloat = new DevExpress.Utils.PointFloat(790.7972F, 0F);
			this.xrpVariables.Name = "xrpVariables";
			this.xrpVariables.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
			this.xrpVariables.SizeF = new System.Drawing.SizeF(1802.08F, 392F);
			// 
			// xrlActivities
			// 
			this.xrlActivities.CanGrow = false;
			this.xrlActivities.Dpi = 254F;
			this.xrlActivities.LocationFloat = new DevExpress.Utils.PointFloat(3.000061F, 216F);
			this.xrlActivities.Name = "xrlActivities";
			this.xrlActivities.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrlActivities.SizeF = new System.Drawing.SizeF(666F, 42F);
			this.xrlActivities.StyleName = "ReportVariables";
			this.xrlActivities.Text = "Profit activities: ";
			this.xrlActivities.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			this.xrlActivities.WordWrap = false;
			// 
			// xrlShowOnlyDataOfTheSelectedPeriod
			// 
			this.xrlShowOnlyDataOfTheSelectedPeriod.CanGrow = false;
			this.xrlShowOnlyDataOfTheSelectedPeriod.Dpi = 254F;
			this.xrlShowOnlyDataOfTheSelectedPeriod.LocationFloat = new DevExpress.Utils.PointFloat(677F, 300F);
			this.xrlShowOnlyDataOfTheSelectedPeriod.Name = "xrlShowOnlyDataOfTheSelectedPeriod";
			this.xrlShowOnlyDataOfTheSelectedPeriod.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrlShowOnlyDataOfTheSelectedPeriod.SizeF = new System.Drawing.SizeF(1113.132F, 42F);
			this.xrlShowOnlyDataOfTheSelectedPeriod.StyleName = "ReportVariables";
			this.xrlShowOnlyDataOfTheSelectedPeriod.Text = "Show only data of the selected period:";
			this.xrlShowOnlyDataOfTheSelectedPeriod.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			this.xrlShowOnlyDataOfTheSelectedPeriod.WordWrap = false;
			// 
			// xrlGroupByProfitCenters
			// 
			this.xrlGroupByProfitCenters.CanGrow = false;
			this.xrlGroupByProfitCenters.Dpi = 254F;
			this.xrlGroupByProfitCenters.LocationFloat = new DevExpress.Utils.PointFloat(677.0004F, 216F);
			this.xrlGroupByProfitCenters.Name = "xrlGroupByProfitCenters";
			this.xrlGroupByProfitCenters.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrlGroupByProfitCenters.SizeF = new System.Drawing.SizeF(1113.132F, 42.00003F);
			this.xrlGroupByProfitCenters.StyleName = "ReportVariables";
			this.xrlGroupByProfitCenters.Text = "Group by profit centers:";
			this.xrlGroupByProfitCenters.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			this.xrlGroupByProfitCenters.WordWrap = false;
			// 
			// xrlCurrency
			// 
			this.xrlCurrency.CanGrow = false;
			this.xrlCurrency.Dpi = 254F;
			this.xrlCurrency.LocationFloat = new DevExpress.Utils.PointFloat(677F, 342F);
			this.xrlCurrency.Name = "xrlCurrency";
			this.xrlCurrency.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrlCurrency.SizeF = new System.Drawing.SizeF(1113.13F, 42F);
			this.xrlCurrency.StyleName = "ReportVariables";
			this.xrlCurrency.Text = "[Currency]";
			this.xrlCurrency.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			this.xrlCurrency.WordWrap = false;
			// 
			// xrlUOMDetails
			// 
			this.xrlUOMDetails.CanGrow = false;
			this.xrlUOMDetails.Dpi = 254F;
			this.xrlUOMDetails.LocationFloat = new DevExpress.Utils.PointFloat(3F, 300F);
			this.xrlUOMDetails.Name = "xrlUOMDetails";
			this.xrlUOMDetails.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrlUOMDetails.SizeF = new System.Drawing.SizeF(666F, 42F);
			this.xrlUOMDetails.StyleName = "ReportVariables";
			this.xrlUOMDetails.Text = "Show unit of measure:";
			this.xrlUOMDetails.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			this.xrlUOMDetails.WordWrap = false;
			// 
			// xrlGroupBy
			// 
			this.xrlGroupBy.CanGrow = false;
			this.xrlGroupBy.Dpi = 254F;
			this.xrlGroupBy.LocationFloat = new DevExpress.Utils.PointFloat(680.7714F, 174F);
			this.xrlGroupBy.Name = "xrlGroupBy";
			this.xrlGroupBy.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrlGroupBy.SizeF = new System.Drawing.SizeF(1109.361F, 42.00002F);
			this.xrlGroupBy.StyleName = "ReportVariables";
			this.xrlGroupBy.Text = "Group by:";
			this.xrlGroupBy.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			this.xrlGroupBy.WordWrap = false;
			// 
			// xrlIncludeNoTurnoverArticles
			// 
			this.xrlIncludeNoTurnoverArticles.CanGrow = false;
			this.xrlIncludeNoTurnoverArticles.Dpi = 254F;
			this.xrlIncludeNoTurnoverArticles.LocationFloat = new DevExpress.Utils.PointFloat(3F, 258F);
			this.xrlIncludeNoTurnoverArticles.Name = "xrlIncludeNoTurnoverArticles";
			this.xrlIncludeNoTurnoverArticles.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrlIncludeNoTurnoverArticles.SizeF = new System.Drawing.SizeF(666F, 42F);
			this.xrlIncludeNoTurnoverArticles.StyleName = "ReportVariables";
			this.xrlIncludeNoTurnoverArticles.Text = "Include no turnover articles: ";
			this.xrlIncludeNoTurnoverArticles.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			this.xrlIncludeNoTurnoverArticles.WordWrap = false;
			// 
			// xrlProfitCenters
			// 
			this.xrlProfitCenters.CanGrow = false;
			this.xrlProfitCenters.Dpi = 254F;
			this.xrlProfitCenters.LocationFloat = new DevExpress.Utils.PointFloat(3F, 174F);
			this.xrlProfitCenters.Name = "xrlProfitCenters";
			this.xrlProfitCenters.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrlProfitCenters.SizeF = new System.Drawing.SizeF(666F, 42F);
			this.xrlProfitCenters.StyleName = "ReportVariables";
			this.xrlProfitCenters.Text = "Profit centers: ";
			this.xrlProfitCenters.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			this.xrlProfitCenters.WordWrap = false;
			// 
			// xrlVisibilityCriteria
			// 
			this.xrlVisibilityCriteria.CanGrow = false;
			this.xrlVisibilityCriteria.Dpi = 254F;
			this.xrlVisibilityCriteria.LocationFloat = new DevExpress.Utils.PointFloat(680.7714F, 132F);
			this.xrlVisibilityCriteria.Name = "xrlVisibilityCriteria";
			this.xrlVisibilityCriteria.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrlVisibilityCriteria.SizeF = new System.Drawing.SizeF(1109.361F, 41.99997F);
			this.xrlVisibilityCriteria.StyleName = "ReportVariables";
			this.xrlVisibilityCriteria.Text = "Visibility: ";
			this.xrlVisibilityCriteria.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			this.xrlVisibilityCriteria.WordWrap = false;
			// 
			// xrlPricelevels
			// 
			this.xrlPricelevels.CanGrow = false;
			this.xrlPricelevels.Dpi = 254F;
			this.xrlPricelevels.LocationFloat = new DevExpress.Utils.PointFloat(3F, 132F);
			this.xrlPricelevels.Name = "xrlPricelevels";
			this.xrlPricelevels.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrlPricelevels.SizeF = new System.Drawing.SizeF(666F, 42F);
			this.xrlPricelevels.StyleName = "ReportVariables";
			this.xrlPricelevels.Text = "Pricelevels: ";
			this.xrlPricelevels.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			this.xrlPricelevels.WordWrap = false;
			// 
			// xrlGroups
			// 
			this.xrlGroups.CanGrow = false;
			this.xrlGroups.Dpi = 254F;
			this.xrlGroups.LocationFloat = new DevExpress.Utils.PointFloat(677.0001F, 89.00002F);
			this.xrlGroups.Name = "xrlGroups";
			this.xrlGroups.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrlGroups.SizeF = new System.Drawing.SizeF(1113.132F, 43.00002F);
			this.xrlGroups.StyleName = "ReportVariables";
			this.xrlGroups.Text = "Groups: ";
			this.xrlGroups.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			this.xrlGroups.WordWrap = false;
			// 
			// xrlTimeFrame
			// 
			this.xrlTimeFrame.CanGrow = false;
			this.xrlTimeFrame.Dpi = 254F;
			this.xrlTimeFrame.LocationFloat = new DevExpress.Utils.PointFloat(677.0001F, 46F);
			this.xrlTimeFrame.Name = "xrlTimeFrame";
			this.xrlTimeFrame.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrlTimeFrame.SizeF = new System.Drawing.SizeF(1113.132F, 42.99998F);
			this.xrlTimeFrame.StyleName = "ReportVariables";
			this.xrlTimeFrame.Text = "Time frame: ";
			this.xrlTimeFrame.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			this.xrlTimeFrame.WordWrap = false;
			// 
			// xrlDateRange
			// 
			this.xrlDateRange.CanGrow = false;
			this.xrlDateRange.Dpi = 254F;
			this.xrlDateRange.LocationFloat = new DevExpress.Utils.PointFloat(677.0001F, 4.00001F);
			this.xrlDateRange.Name = "xrlDateRange";
			this.xrlDateRange.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrlDateRange.SizeF = new System.Drawing.SizeF(1113.132F, 42F);
			this.xrlDateRange.StyleName = "ReportVariables";
			this.xrlDateRange.Text = "Date range: ";
			this.xrlDateRange.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			this.xrlDateRange.WordWrap = false;
			// 
			// xrlOperators
			// 
			this.xrlOperators.CanGrow = false;
			this.xrlOperators.Dpi = 254F;
			this.xrlOperators.LocationFloat = new DevExpress.Utils.PointFloat(3F, 89F);
			this.xrlOperators.Name = "xrlOperators";
			this.xrlOperators.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrlOperators.SizeF = new System.Drawing.SizeF(666F, 43F);
			this.xrlOperators.StyleName = "ReportVariables";
			this.xrlOperators.Text = "Operators: ";
			this.xrlOperators.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			this.xrlOperators.WordWrap = false;
			// 
			// xrlTills
			// 
			this.xrlTills.CanGrow = false;
			this.xrlTills.Dpi = 254F;
			this.xrlTills.LocationFloat = new DevExpress.Utils.PointFloat(3F, 46F);
			this.xrlTills.Name = "xrlTills";
			this.xrlTills.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrlTills.SizeF = new System.Drawing.SizeF(666F, 43F);
			this.xrlTills.StyleName = "ReportVariables";
			this.xrlTills.Text = "Tills: ";
			this.xrlTills.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			this.xrlTills.WordWrap = false;
			// 
			// xrlShops
			// 
			this.xrlShops.CanGrow = false;
			this.xrlShops.Dpi = 254F;
			this.xrlShops.LocationFloat = new DevExpress.Utils.PointFloat(3F, 3F);
			this.xrlShops.Name = "xrlShops";
			this.xrlShops.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrlShops.SizeF = new System.Drawing.SizeF(666F, 43F);
			this.xrlShops.StyleName = "ReportVariables";
			this.xrlShops.Text = "Shops: ";
			this.xrlShops.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			this.xrlShops.WordWrap = false;
			// 
			// xpbLogo
			// 
			this.xpbLogo.Dpi = 254F;
			this.xpbLogo.LocationFloat = new DevExpress.Utils.PointFloat(2592.881F, 0F);
			this.xpbLogo.Name = "xpbLogo";
			this.xpbLogo.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
			this.xpbLogo.SizeF = new System.Drawing.SizeF(206.1187F, 169F);
			this.xpbLogo.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
			// 
			// xrlTitle
			// 
			this.xrlTitle.Dpi = 254F;
			this.xrlTitle.Font = new System.Drawing.Font("Verdana", 25F, System.Drawing.FontStyle.Bold);
			this.xrlTitle.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
			this.xrlTitle.Name = "xrlTitle";
			this.xrlTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrlTitle.SizeF = new System.Drawing.SizeF(790.7972F, 127F);
			this.xrlTitle.StyleName = "ReportTitle";
			this.xrlTitle.StylePriority.UseFont = false;
			this.xrlTitle.Text = "Group Analysis";
			this.xrlTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			// 
			// PageFooter
			// 
			this.PageFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPageInfo2,
            this.xrlVisibility,
            this.xrPageInfo1,
            this.xrlPrintedBy,
            this.xrLine1});
			this.PageFooter.Dpi = 254F;
			this.PageFooter.HeightF = 159F;
			this.PageFooter.Name = "PageFooter";
			this.PageFooter.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
			this.PageFooter.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			// 
			// xrPageInfo2
			// 
			this.xrPageInfo2.Dpi = 254F;
			this.xrPageInfo2.LocationFloat = new DevExpress.Utils.PointFloat(2481F, 84.99998F);
			this.xrPageInfo2.Name = "xrPageInfo2";
			this.xrPageInfo2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrPageInfo2.SizeF = new System.Drawing.SizeF(318F, 42F);
			this.xrPageInfo2.StyleName = "xrControlStyle1";
			this.xrPageInfo2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrPageInfo2.TextFormatString = "Page {0} of {1}";
			// 
			// xrlVisibility
			// 
			this.xrlVisibility.Dpi = 254F;
			this.xrlVisibility.LocationFloat = new DevExpress.Utils.PointFloat(1206F, 42F);
			this.xrlVisibility.Name = "xrlVisibility";
			this.xrlVisibility.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrlVisibility.SizeF = new System.Drawing.SizeF(1080F, 42F);
			this.xrlVisibility.StyleName = "xrControlStyle1";
			this.xrlVisibility.Text = "Visibility";
			this.xrlVisibility.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			// 
			// xrPageInfo1
			// 
			this.xrPageInfo1.Dpi = 254F;
			this.xrPageInfo1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 85F);
			this.xrPageInfo1.Name = "xrPageInfo1";
			this.xrPageInfo1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrPageInfo1.PageInfo = DevExpress.XtraPrinting.PageInfo.DateTime;
			this.xrPageInfo1.SizeF = new System.Drawing.SizeF(677F, 42F);
			this.xrPageInfo1.StyleName = "xrControlStyle1";
			this.xrPageInfo1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			this.xrPageInfo1.TextFormatString = "{0:dddd, dd MMMM yyyy HH:mm}";
			// 
			// xrlPrintedBy
			// 
			this.xrlPrintedBy.Dpi = 254F;
			this.xrlPrintedBy.LocationFloat = new DevExpress.Utils.PointFloat(0F, 42F);
			this.xrlPrintedBy.Name = "xrlPrintedBy";
			this.xrlPrintedBy.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrlPrintedBy.SizeF = new System.Drawing.SizeF(1164F, 42F);
			this.xrlPrintedBy.StyleName = "xrControlStyle1";
			this.xrlPrintedBy.Text = "Printed by";
			this.xrlPrintedBy.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			// 
			// xrLine1
			// 
			this.xrLine1.Dpi = 254F;
			this.xrLine1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
			this.xrLine1.Name = "xrLine1";
			this.xrLine1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
			this.xrLine1.SizeF = new System.Drawing.SizeF(2799F, 40F);
			// 
			// groupAnalisysDataset
			// 
			this.groupAnalisysDataset.DataSetName = "GroupAnalisysDataset";
			this.groupAnalisysDataset.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
			// 
			// FieldCaption
			// 
			this.FieldCaption.BackColor = System.Drawing.Color.LightCyan;
			this.FieldCaption.BorderColor = System.Drawing.SystemColors.ControlText;
			this.FieldCaption.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top;
			this.FieldCaption.BorderWidth = 1F;
			this.FieldCaption.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
			this.FieldCaption.ForeColor = System.Drawing.Color.Black;
			this.FieldCaption.Name = "FieldCaption";
			// 
			// GroupSumRightSide
			// 
			this.GroupSumRightSide.BackColor = System.Drawing.Color.LavenderBlush;
			this.GroupSumRightSide.BorderColor = System.Drawing.SystemColors.ControlText;
			this.GroupSumRightSide.Borders = ((DevExpress.XtraPrinting.BorderSide)((((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right) 
            | DevExpress.XtraPrinting.BorderSide.Top) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
			this.GroupSumRightSide.BorderWidth = 1F;
			this.GroupSumRightSide.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Bold);
			this.GroupSumRightSide.ForeColor = System.Drawing.SystemColors.ControlText;
			this.GroupSumRightSide.Name = "GroupSumRightSide";
			// 
			// Summary
			// 
			this.Summary.BackColor = System.Drawing.Color.PeachPuff;
			this.Summary.BorderColor = System.Drawing.SystemColors.ControlText;
			this.Summary.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
			this.Summary.BorderWidth = 1F;
			this.Summary.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
			this.Summary.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Summary.Name = "Summary";
			// 
			// DataFieldDetailOdd
			// 
			this.DataFieldDetailOdd.BackColor = System.Drawing.Color.PapayaWhip;
			this.DataFieldDetailOdd.BorderColor = System.Drawing.SystemColors.ControlText;
			this.DataFieldDetailOdd.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top;
			this.DataFieldDetailOdd.BorderWidth = 1F;
			this.DataFieldDetailOdd.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Italic);
			this.DataFieldDetailOdd.ForeColor = System.Drawing.SystemColors.ControlText;
			this.DataFieldDetailOdd.Name = "DataFieldDetailOdd";
			// 
			// DataFieldEven
			// 
			this.DataFieldEven.BackColor = System.Drawing.Color.Transparent;
			this.DataFieldEven.BorderColor = System.Drawing.SystemColors.ControlText;
			this.DataFieldEven.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top;
			this.DataFieldEven.BorderWidth = 1F;
			this.DataFieldEven.Font = new System.Drawing.Font("Verdana", 6.75F);
			this.DataFieldEven.ForeColor = System.Drawing.SystemColors.ControlText;
			this.DataFieldEven.Name = "DataFieldEven";
			// 
			// DataFieldOddRightSide
			// 
			this.DataFieldOddRightSide.BackColor = System.Drawing.Color.PapayaWhip;
			this.DataFieldOddRightSide.BorderColor = System.Drawing.SystemColors.ControlText;
			this.DataFieldOddRightSide.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top) 
            | DevExpress.XtraPrinting.BorderSide.Right)));
			this.DataFieldOddRightSide.BorderWidth = 1F;
			this.DataFieldOddRightSide.Font = new System.Drawing.Font("Verdana", 6.75F);
			this.DataFieldOddRightSide.ForeColor = System.Drawing.SystemColors.ControlText;
			this.DataFieldOddRightSide.Name = "DataFieldOddRightSide";
			// 
			// DataFieldEvenRightSide
			// 
			this.DataFieldEvenRightSide.BackColor = System.Drawing.Color.Transparent;
			this.DataFieldEvenRightSide.BorderColor = System.Drawing.SystemColors.ControlText;
			this.DataFieldEvenRightSide.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top) 
            | DevExpress.XtraPrinting.BorderSide.Right)));
			this.DataFieldEvenRightSide.BorderWidth = 1F;
			this.DataFieldEvenRightSide.Font = new System.Drawing.Font("Verdana", 6.75F);
			this.DataFieldEvenRightSide.ForeColor = System.Drawing.SystemColors.ControlText;
			this.DataFieldEvenRightSide.Name = "DataFieldEvenRightSide";
			// 
			// ReportTitle
			// 
			this.ReportTitle.BackColor = System.Drawing.Color.Transparent;
			this.ReportTitle.BorderColor = System.Drawing.SystemColors.ControlText;
			this.ReportTitle.Borders = DevExpress.XtraPrinting.BorderSide.None;
			this.ReportTitle.BorderWidth = 1F;
			this.ReportTitle.Font = new System.Drawing.Font("Verdana", 26.25F, System.Drawing.FontStyle.Bold);
			this.ReportTitle.ForeColor = System.Drawing.Color.Navy;
			this.ReportTitle.Name = "ReportTitle";
			// 
			// CustomerHeaderBottom
			// 
			this.CustomerHeaderBottom.BackColor = System.Drawing.Color.LavenderBlush;
			this.CustomerHeaderBottom.BorderColor = System.Drawing.SystemColors.ControlText;
			this.CustomerHeaderBottom.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom)));
			this.CustomerHeaderBottom.BorderWidth = 1F;
			this.CustomerHeaderBottom.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
			this.CustomerHeaderBottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this.CustomerHeaderBottom.Name = "CustomerHeaderBottom";
			// 
			// GroupSum
			// 
			this.GroupSum.BackColor = System.Drawing.Color.LavenderBlush;
			this.GroupSum.BorderColor = System.Drawing.SystemColors.ControlText;
			this.GroupSum.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
			this.GroupSum.BorderWidth = 1F;
			this.GroupSum.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Bold);
			this.GroupSum.ForeColor = System.Drawing.SystemColors.ControlText;
			this.GroupSum.Name = "GroupSum";
			// 
			// GroupHeader
			// 
			this.GroupHeader.BackColor = System.Drawing.Color.LavenderBlush;
			this.GroupHeader.BorderColor = System.Drawing.SystemColors.ControlText;
			this.GroupHeader.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom)));
			this.GroupHeader.BorderWidth = 1F;
			this.GroupHeader.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
			this.GroupHeader.ForeColor = System.Drawing.SystemColors.ControlText;
			this.GroupHeader.Name = "GroupHeader";
			// 
			// DataFieldDetailEven
			// 
			this.DataFieldDetailEven.BackColor = System.Drawing.Color.Transparent;
			this.DataFieldDetailEven.BorderColor = System.Drawing.SystemColors.ControlText;
			this.DataFieldDetailEven.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top;
			this.DataFieldDetailEven.BorderWidth = 1F;
			this.DataFieldDetailEven.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Italic);
			this.DataFieldDetailEven.ForeColor = System.Drawing.SystemColors.ControlText;
			this.DataFieldDetailEven.Name = "DataFieldDetailEven";
			// 
			// SummaryRightSide
			// 
			this.SummaryRightSide.BackColor = System.Drawing.Color.PeachPuff;
			this.SummaryRightSide.BorderColor = System.Drawing.SystemColors.ControlText;
			this.SummaryRightSide.Borders = ((DevExpress.XtraPrinting.BorderSide)((((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right) 
            | DevExpress.XtraPrinting.BorderSide.Top) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
			this.SummaryRightSide.BorderWidth = 1F;
			this.SummaryRightSide.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
			this.SummaryRightSide.ForeColor = System.Drawing.SystemColors.ControlText;
			this.SummaryRightSide.Name = "SummaryRightSide";
			// 
			// ProfitCenterSum
			// 
			this.ProfitCenterSum.BackColor = System.Drawing.Color.LemonChiffon;
			this.ProfitCenterSum.BorderColor = System.Drawing.SystemColors.ControlText;
			this.ProfitCenterSum.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
			this.ProfitCenterSum.BorderWidth = 1F;
			this.ProfitCenterSum.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
			this.ProfitCenterSum.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ProfitCenterSum.Name = "ProfitCenterSum";
			// 
			// FieldCaptionRightSide
			// 
			this.FieldCaptionRightSide.BackColor = System.Drawing.Color.LightCyan;
			this.FieldCaptionRightSide.BorderColor = System.Drawing.SystemColors.ControlText;
			this.FieldCaptionRightSide.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top) 
            | DevExpress.XtraPrinting.BorderSide.Right)));
			this.FieldCaptionRightSide.BorderWidth = 1F;
			this.FieldCaptionRightSide.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
			this.FieldCaptionRightSide.ForeColor = System.Drawing.Color.Black;
			this.FieldCaptionRightSide.Name = "FieldCaptionRightSide";
			// 
			// DataFieldOdd
			// 
			this.DataFieldOdd.BackColor = System.Drawing.Color.PapayaWhip;
			this.DataFieldOdd.BorderColor = System.Drawing.SystemColors.ControlText;
			this.DataFieldOdd.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top;
			this.DataFieldOdd.BorderWidth = 1F;
			this.DataFieldOdd.Font = new System.Drawing.Font("Verdana", 6.75F);
			this.DataFieldOdd.ForeColor = System.Drawing.SystemColors.ControlText;
			this.DataFieldOdd.Name = "DataFieldOdd";
			// 
			// CustomerHeader
			// 
			this.CustomerHeader.BackColor = System.Drawing.Color.LavenderBlush;
			this.CustomerHeader.BorderColor = System.Drawing.SystemColors.ControlText;
			this.CustomerHeader.Borders = DevExpress.XtraPrinting.BorderSide.Top;
			this.CustomerHeader.BorderWidth = 1F;
			this.CustomerHeader.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
			this.CustomerHeader.ForeColor = System.Drawing.SystemColors.ControlText;
			this.CustomerHeader.Name = "CustomerHeader";
			// 
			// xrControlStyle1
			// 
			this.xrControlStyle1.BackColor = System.Drawing.Color.Transparent;
			this.xrControlStyle1.BorderColor = System.Drawing.SystemColors.ControlText;
			this.xrControlStyle1.Borders = DevExpress.XtraPrinting.BorderSide.None;
			this.xrControlStyle1.BorderWidth = 1F;
			this.xrControlStyle1.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Italic);
			this.xrControlStyle1.ForeColor = System.Drawing.Color.Navy;
			this.xrControlStyle1.Name = "xrControlStyle1";
			// 
			// ProfitCenterSumRightSide
			// 
			this.ProfitCenterSumRightSide.BackColor = System.Drawing.Color.LemonChiffon;
			this.ProfitCenterSumRightSide.BorderColor = System.Drawing.SystemColors.ControlText;
			this.ProfitCenterSumRightSide.Borders = ((DevExpress.XtraPrinting.BorderSide)((((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right) 
            | DevExpress.XtraPrinting.BorderSide.Top) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
			this.ProfitCenterSumRightSide.BorderWidth = 1F;
			this.ProfitCenterSumRightSide.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
			this.ProfitCenterSumRightSide.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ProfitCenterSumRightSide.Name = "ProfitCenterSumRightSide";
			// 
			// ReportVariables
			// 
			this.ReportVariables.BackColor = System.Drawing.Color.Transparent;
			this.ReportVariables.BorderColor = System.Drawing.SystemColors.ControlText;
			this.ReportVariables.Borders = DevExpress.XtraPrinting.BorderSide.None;
			this.ReportVariables.BorderWidth = 1F;
			this.ReportVariables.Font = new System.Drawing.Font("Verdana", 9.75F);
			this.ReportVariables.ForeColor = System.Drawing.Color.Navy;
			this.ReportVariables.Name = "ReportVariables";
			// 
			// ghGroups
			// 
			this.ghGroups.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel4,
            this.xrLabel3,
            this.xrLabel1});
			this.ghGroups.Dpi = 254F;
			this.ghGroups.GroupFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("group_code_num", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("GroupCode", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("GroupDesc", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
			this.ghGroups.GroupUnion = DevExpress.XtraReports.UI.GroupUnion.WithFirstDetail;
			this.ghGroups.HeightF = 50F;
			this.ghGroups.Level = 1;
			this.ghGroups.Name = "ghGroups";
			this.ghGroups.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
			this.ghGroups.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			// 
			// xrLabel4
			// 
			this.xrLabel4.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ArticlesData.GroupDesc")});
			this.xrLabel4.Dpi = 254F;
			this.xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(827F, 0F);
			this.xrLabel4.Name = "xrLabel4";
			this.xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrLabel4.SizeF = new System.Drawing.SizeF(1972F, 50F);
			this.xrLabel4.StyleName = "GroupHeader";
			this.xrLabel4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			// 
			// xrLabel3
			// 
			this.xrLabel3.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ArticlesData.GroupCode")});
			this.xrLabel3.Dpi = 254F;
			this.xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(509F, 0F);
			this.xrLabel3.Name = "xrLabel3";
			this.xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrLabel3.SizeF = new System.Drawing.SizeF(318F, 50F);
			this.xrLabel3.StyleName = "GroupHeader";
			this.xrLabel3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			// 
			// xrLabel1
			// 
			this.xrLabel1.Dpi = 254F;
			this.xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
			this.xrLabel1.Name = "xrLabel1";
			this.xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrLabel1.SizeF = new System.Drawing.SizeF(509F, 50F);
			this.xrLabel1.StyleName = "GroupHeader";
			this.xrLabel1.Text = "Group";
			this.xrLabel1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			// 
			// ghProfitCenters
			// 
			this.ghProfitCenters.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel6,
            this.xrLabel5,
            this.xrLabel2});
			this.ghProfitCenters.Dpi = 254F;
			this.ghProfitCenters.GroupFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("ProfitCenterCode", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("ProfitCenterDesc", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
			this.ghProfitCenters.HeightF = 103F;
			this.ghProfitCenters.Level = 2;
			this.ghProfitCenters.Name = "ghProfitCenters";
			this.ghProfitCenters.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
			this.ghProfitCenters.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			this.ghProfitCenters.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.ghProfitCenters_BeforePrint);
			// 
			// xrLabel6
			// 
			this.xrLabel6.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ArticlesData.ProfitCenterDesc")});
			this.xrLabel6.Dpi = 254F;
			this.xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(827F, 0F);
			this.xrLabel6.Name = "xrLabel6";
			this.xrLabel6.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrLabel6.SizeF = new System.Drawing.SizeF(1972F, 65F);
			this.xrLabel6.StyleName = "ProfitCenter";
			this.xrLabel6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			// 
			// xrLabel5
			// 
			this.xrLabel5.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ArticlesData.ProfitCenterCode")});
			this.xrLabel5.Dpi = 254F;
			this.xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(509F, 0F);
			this.xrLabel5.Name = "xrLabel5";
			this.xrLabel5.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrLabel5.SizeF = new System.Drawing.SizeF(318F, 65F);
			this.xrLabel5.StyleName = "ProfitCenter";
			this.xrLabel5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			// 
			// xrLabel2
			// 
			this.xrLabel2.Dpi = 254F;
			this.xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
			this.xrLabel2.Name = "xrLabel2";
			this.xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrLabel2.SizeF = new System.Drawing.SizeF(509F, 65F);
			this.xrLabel2.StyleName = "ProfitCenter";
			this.xrLabel2.Text = "Profit center";
			this.xrLabel2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			// 
			// ProfitCenter
			// 
			this.ProfitCenter.BackColor = System.Drawing.Color.PeachPuff;
			this.ProfitCenter.BorderColor = System.Drawing.SystemColors.ControlText;
			this.ProfitCenter.Borders = (DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom);
			this.ProfitCenter.BorderWidth = 1F;
			this.ProfitCenter.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold);
			this.ProfitCenter.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ProfitCenter.Name = "ProfitCenter";
			// 
			// ghArticles
			// 
			this.ghArticles.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrTableArticlesHeader});
			this.ghArticles.Dpi = 254F;
			this.ghArticles.GroupUnion = DevExpress.XtraReports.UI.GroupUnion.WithFirstDetail;
			this.ghArticles.HeightF = 79F;
			this.ghArticles.Name = "ghArticles";
			this.ghArticles.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
			this.ghArticles.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			// 
			// xrTableArticlesHeader
			// 
			this.xrTableArticlesHeader.Dpi = 254F;
			this.xrTableArticlesHeader.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
			this.xrTableArticlesHeader.Name = "xrTableArticlesHeader";
			this.xrTableArticlesHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 96F);
			this.xrTableArticlesHeader.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow2});
			this.xrTableArticlesHeader.SizeF = new System.Drawing.SizeF(2799F, 79F);
			this.xrTableArticlesHeader.StyleName = "FieldCaption";
			this.xrTableArticlesHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			// 
			// xrTableRow2
			// 
			this.xrTableRow2.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrtcArticleHeader,
            this.xrtcGrossAmountHeader,
            this.xrtcUOMHeader,
            this.xrtcPiecesSoldHeader,
            this.xrtcGroupAmountPercent,
            this.xrtcDiffGroupAmountPercent,
            this.xrtcTotalAmountPercent,
            this.xrtcDiffTotalAmountPercent,
            this.xrtcDiscountedAmountPercent,
            this.xrtcDiscountedPercent});
			this.xrTableRow2.Dpi = 254F;
			this.xrTableRow2.Name = "xrTableRow2";
			this.xrTableRow2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 96F);
			this.xrTableRow2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			this.xrTableRow2.Weight = 1;
			// 
			// xrtcArticleHeader
			// 
			this.xrtcArticleHeader.Dpi = 254F;
			this.xrtcArticleHeader.Name = "xrtcArticleHeader";
			this.xrtcArticleHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrtcArticleHeader.Text = "Article";
			this.xrtcArticleHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			this.xrtcArticleHeader.Weight = 0.20697167755991286;
			// 
			// xrtcGrossAmountHeader
			// 
			this.xrtcGrossAmountHeader.Dpi = 254F;
			this.xrtcGrossAmountHeader.Name = "xrtcGrossAmountHeader";
			this.xrtcGrossAmountHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrtcGrossAmountHeader.Text = "Gross amount";
			this.xrtcGrossAmountHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrtcGrossAmountHeader.Weight = 0.0878721859114016;
			// 
			// xrtcUOMHeader
			// 
			this.xrtcUOMHeader.Dpi = 254F;
			this.xrtcUOMHeader.Name = "xrtcUOMHeader";
			this.xrtcUOMHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrtcUOMHeader.Text = "UOM";
			this.xrtcUOMHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrtcUOMHeader.Weight = 0.11256354393609296;
			// 
			// xrtcPiecesSoldHeader
			// 
			this.xrtcPiecesSoldHeader.Dpi = 254F;
			this.xrtcPiecesSoldHeader.Name = "xrtcPiecesSoldHeader";
			this.xrtcPiecesSoldHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrtcPiecesSoldHeader.Text = "Pieces sold";
			this.xrtcPiecesSoldHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrtcPiecesSoldHeader.Weight = 0.07697893972403776;
			// 
			// xrtcGroupAmountPercent
			// 
			this.xrtcGroupAmountPercent.Dpi = 254F;
			this.xrtcGroupAmountPercent.Name = "xrtcGroupAmountPercent";
			this.xrtcGroupAmountPercent.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrtcGroupAmountPercent.Text = "Group amount %";
			this.xrtcGroupAmountPercent.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrtcGroupAmountPercent.Weight = 0.08460421205519245;
			// 
			// xrtcDiffGroupAmountPercent
			// 
			this.xrtcDiffGroupAmountPercent.Dpi = 254F;
			this.xrtcDiffGroupAmountPercent.Name = "xrtcDiffGroupAmountPercent";
			this.xrtcDiffGroupAmountPercent.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrtcDiffGroupAmountPercent.Text = "Diff. group amount %";
			this.xrtcDiffGroupAmountPercent.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrtcDiffGroupAmountPercent.Weight = 0.07734204793028322;
			// 
			// xrtcTotalAmountPercent
			// 
			this.xrtcTotalAmountPercent.Dpi = 254F;
			this.xrtcTotalAmountPercent.Name = "xrtcTotalAmountPercent";
			this.xrtcTotalAmountPercent.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrtcTotalAmountPercent.Text = "Total amount %";
			this.xrtcTotalAmountPercent.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrtcTotalAmountPercent.Weight = 0.0878721859114016;
			// 
			// xrtcDiffTotalAmountPercent
			// 
			this.xrtcDiffTotalAmountPercent.Dpi = 254F;
			this.xrtcDiffTotalAmountPercent.Name = "xrtcDiffTotalAmountPercent";
			this.xrtcDiffTotalAmountPercent.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrtcDiffTotalAmountPercent.Text = "Diff. total amount %";
			this.xrtcDiffTotalAmountPercent.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrtcDiffTotalAmountPercent.Weight = 0.08859840232389252;
			// 
			// xrtcDiscountedAmountPercent
			// 
			this.xrtcDiscountedAmountPercent.Dpi = 254F;
			this.xrtcDiscountedAmountPercent.Name = "xrtcDiscountedAmountPercent";
			this.xrtcDiscountedAmountPercent.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrtcDiscountedAmountPercent.Text = "Discounted amount";
			this.xrtcDiscountedAmountPercent.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrtcDiscountedAmountPercent.Weight = 0.08859840232389252;
			// 
			// xrtcDiscountedPercent
			// 
			this.xrtcDiscountedPercent.Dpi = 254F;
			this.xrtcDiscountedPercent.Name = "xrtcDiscountedPercent";
			this.xrtcDiscountedPercent.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrtcDiscountedPercent.StyleName = "FieldCaptionRightSide";
			this.xrtcDiscountedPercent.Text = "Discount %";
			this.xrtcDiscountedPercent.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrtcDiscountedPercent.Weight = 0.10493827160493827;
			// 
			// gfArticles
			// 
			this.gfArticles.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrTableArticlesFooter});
			this.gfArticles.Dpi = 254F;
			this.gfArticles.HeightF = 74F;
			this.gfArticles.Name = "gfArticles";
			this.gfArticles.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
			this.gfArticles.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			this.gfArticles.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.gfArticles_BeforePrint);
			// 
			// xrTableArticlesFooter
			// 
			this.xrTableArticlesFooter.Dpi = 254F;
			this.xrTableArticlesFooter.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
			this.xrTableArticlesFooter.Name = "xrTableArticlesFooter";
			this.xrTableArticlesFooter.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 96F);
			this.xrTableArticlesFooter.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow6});
			this.xrTableArticlesFooter.SizeF = new System.Drawing.SizeF(2799F, 40F);
			this.xrTableArticlesFooter.StyleName = "GroupSum";
			this.xrTableArticlesFooter.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			// 
			// xrTableRow6
			// 
			this.xrTableRow6.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrtcArticleGroupFooter,
            this.xrtcGroupSoldAmount,
            this.xrtcUOMGroupFooter,
            this.xrtcGroupSoldPieces,
            this.xrTableCell57,
            this.xrTableCell58,
            this.xrTableCell59,
            this.xrTableCell60,
            this.xrtcGroupDiscountedAmount,
            this.xrtcGroupDiscountPercent});
			this.xrTableRow6.Dpi = 254F;
			this.xrTableRow6.Name = "xrTableRow6";
			this.xrTableRow6.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 96F);
			this.xrTableRow6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			this.xrTableRow6.Weight = 1;
			// 
			// xrtcArticleGroupFooter
			// 
			this.xrtcArticleGroupFooter.Dpi = 254F;
			this.xrtcArticleGroupFooter.Name = "xrtcArticleGroupFooter";
			this.xrtcArticleGroupFooter.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrtcArticleGroupFooter.Text = "Group total";
			this.xrtcArticleGroupFooter.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			this.xrtcArticleGroupFooter.Weight = 0.20697167755991286;
			// 
			// xrtcGroupSoldAmount
			// 
			this.xrtcGroupSoldAmount.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ArticlesData.SoldAmount")});
			this.xrtcGroupSoldAmount.Dpi = 254F;
			this.xrtcGroupSoldAmount.Name = "xrtcGroupSoldAmount";
			this.xrtcGroupSoldAmount.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrSummary1.FormatString = "{0:n}";
			xrSummary1.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
			this.xrtcGroupSoldAmount.Summary = xrSummary1;
			this.xrtcGroupSoldAmount.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrtcGroupSoldAmount.Weight = 0.0878721859114016;
			// 
			// xrtcUOMGroupFooter
			// 
			this.xrtcUOMGroupFooter.Dpi = 254F;
			this.xrtcUOMGroupFooter.Name = "xrtcUOMGroupFooter";
			this.xrtcUOMGroupFooter.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrtcUOMGroupFooter.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			this.xrtcUOMGroupFooter.Weight = 0.11256354393609296;
			// 
			// xrtcGroupSoldPieces
			// 
			this.xrtcGroupSoldPieces.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ArticlesData.SoldPieces")});
			this.xrtcGroupSoldPieces.Dpi = 254F;
			this.xrtcGroupSoldPieces.Name = "xrtcGroupSoldPieces";
			this.xrtcGroupSoldPieces.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrSummary2.FormatString = "{0:#,0.###}";
			xrSummary2.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
			this.xrtcGroupSoldPieces.Summary = xrSummary2;
			this.xrtcGroupSoldPieces.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrtcGroupSoldPieces.Weight = 0.07697893972403776;
			// 
			// xrTableCell57
			// 
			this.xrTableCell57.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ArticlesData.GroupAmountPercent")});
			this.xrTableCell57.Dpi = 254F;
			this.xrTableCell57.Name = "xrTableCell57";
			this.xrTableCell57.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrSummary3.FormatString = "{0:n}";
			xrSummary3.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
			this.xrTableCell57.Summary = xrSummary3;
			this.xrTableCell57.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrTableCell57.Weight = 0.08460421205519245;
			// 
			// xrTableCell58
			// 
			this.xrTableCell58.Dpi = 254F;
			this.xrTableCell58.Name = "xrTableCell58";
			this.xrTableCell58.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrTableCell58.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrTableCell58.Weight = 0.07734204793028322;
			// 
			// xrTableCell59
			// 
			this.xrTableCell59.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ArticlesData.TotalAmountPercent")});
			this.xrTableCell59.Dpi = 254F;
			this.xrTableCell59.Name = "xrTableCell59";
			this.xrTableCell59.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrSummary4.FormatString = "{0:n}";
			xrSummary4.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
			this.xrTableCell59.Summary = xrSummary4;
			this.xrTableCell59.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrTableCell59.Weight = 0.0878721859114016;
			// 
			// xrTableCell60
			// 
			this.xrTableCell60.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ArticlesData.DiffTotalAmountPercent")});
			this.xrTableCell60.Dpi = 254F;
			this.xrTableCell60.Name = "xrTableCell60";
			this.xrTableCell60.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrSummary5.FormatString = "{0:n}";
			xrSummary5.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
			this.xrTableCell60.Summary = xrSummary5;
			this.xrTableCell60.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrTableCell60.Weight = 0.08859840232389252;
			// 
			// xrtcGroupDiscountedAmount
			// 
			this.xrtcGroupDiscountedAmount.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ArticlesData.DiscountedAmount")});
			this.xrtcGroupDiscountedAmount.Dpi = 254F;
			this.xrtcGroupDiscountedAmount.Name = "xrtcGroupDiscountedAmount";
			this.xrtcGroupDiscountedAmount.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrSummary6.FormatString = "{0:n}";
			xrSummary6.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
			this.xrtcGroupDiscountedAmount.Summary = xrSummary6;
			this.xrtcGroupDiscountedAmount.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrtcGroupDiscountedAmount.Weight = 0.08859840232389252;
			// 
			// xrtcGroupDiscountPercent
			// 
			this.xrtcGroupDiscountPercent.Dpi = 254F;
			this.xrtcGroupDiscountPercent.Name = "xrtcGroupDiscountPercent";
			this.xrtcGroupDiscountPercent.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrtcGroupDiscountPercent.StyleName = "GroupSumRightSide";
			this.xrtcGroupDiscountPercent.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrtcGroupDiscountPercent.Weight = 0.10493827160493827;
			this.xrtcGroupDiscountPercent.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.xrtcGroupDiscountPercent_BeforePrint);
			// 
			// gfProfitActivities
			// 
			this.gfProfitActivities.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrTable1});
			this.gfProfitActivities.Dpi = 254F;
			this.gfProfitActivities.GroupUnion = DevExpress.XtraReports.UI.GroupFooterUnion.WithLastDetail;
			this.gfProfitActivities.HeightF = 69F;
			this.gfProfitActivities.Level = 3;
			this.gfProfitActivities.Name = "gfProfitActivities";
			this.gfProfitActivities.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
			this.gfProfitActivities.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			// 
			// xrTable1
			// 
			this.xrTable1.Dpi = 254F;
			this.xrTable1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
			this.xrTable1.Name = "xrTable1";
			this.xrTable1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 96F);
			this.xrTable1.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow4});
			this.xrTable1.SizeF = new System.Drawing.SizeF(2799F, 50F);
			this.xrTable1.StyleName = "Summary";
			this.xrTable1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			// 
			// xrTableRow4
			// 
			this.xrTableRow4.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell1,
            this.xrTableCell2,
            this.xrTableCell3,
            this.xrTableCell4,
            this.xrTableCell5,
            this.xrTableCell6,
            this.xrTableCell7,
            this.xrTableCell8,
            this.xrTableCell9,
            this.xrTableCell10});
			this.xrTableRow4.Dpi = 254F;
			this.xrTableRow4.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
			this.xrTableRow4.Name = "xrTableRow4";
			this.xrTableRow4.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 96F);
			this.xrTableRow4.StyleName = "ProfitActivity";
			this.xrTableRow4.StylePriority.UseFont = false;
			this.xrTableRow4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			this.xrTableRow4.Weight = 1.25D;
			// 
			// xrTableCell1
			// 
			this.xrTableCell1.Borders = ((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom)
            | DevExpress.XtraPrinting.BorderSide.Right);
			this.xrTableCell1.Dpi = 254F;
			this.xrTableCell1.Name = "xrTableCell1";
			this.xrTableCell1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrTableCell1.StylePriority.UseBorders = false;
			this.xrTableCell1.Text = "Profit activity total";
			this.xrTableCell1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			this.xrTableCell1.Weight = 0.20697167755991286;
			// 
			// xrTableCell2
			// 
			this.xrTableCell2.Borders = ((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom)
            | DevExpress.XtraPrinting.BorderSide.Right);
			this.xrTableCell2.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ArticlesData.SoldAmount")});
			this.xrTableCell2.Dpi = 254F;
			this.xrTableCell2.Name = "xrTableCell2";
			this.xrTableCell2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrTableCell2.StylePriority.UseBorders = false;
			xrSummary7.FormatString = "{0:n}";
			xrSummary7.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
			this.xrTableCell2.Summary = xrSummary7;
			this.xrTableCell2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrTableCell2.Weight = 0.0878721859114016;
			// 
			// xrTableCell3
			// 
			this.xrTableCell3.Borders = ((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom)
            | DevExpress.XtraPrinting.BorderSide.Right);
			this.xrTableCell3.Dpi = 254F;
			this.xrTableCell3.Name = "xrTableCell3";
			this.xrTableCell3.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrTableCell3.StylePriority.UseBorders = false;
			this.xrTableCell3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			this.xrTableCell3.Weight = 0.11256354393609296;
			// 
			// xrTableCell4
			// 
			this.xrTableCell4.Borders = ((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom)
            | DevExpress.XtraPrinting.BorderSide.Right);
			this.xrTableCell4.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ArticlesData.SoldPieces")});
			this.xrTableCell4.Dpi = 254F;
			this.xrTableCell4.Name = "xrTableCell4";
			this.xrTableCell4.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrTableCell4.StylePriority.UseBorders = false;
			xrSummary8.FormatString = "{0:#,0.###}";
			xrSummary8.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
			this.xrTableCell4.Summary = xrSummary8;
			this.xrTableCell4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrTableCell4.Weight = 0.07697893972403776;
			// 
			// xrTableCell5
			// 
			this.xrTableCell5.Dpi = 254F;
			this.xrTableCell5.Name = "xrTableCell5";
			this.xrTableCell5.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrSummary9.FormatString = "{0:n}";
			this.xrTableCell5.Summary = xrSummary9;
			this.xrTableCell5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrTableCell5.Weight = 0.08460421205519245;
			// 
			// xrTableCell6
			// 
			this.xrTableCell6.Borders = ((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom)
            | DevExpress.XtraPrinting.BorderSide.Right);
			this.xrTableCell6.Dpi = 254F;
			this.xrTableCell6.Name = "xrTableCell6";
			this.xrTableCell6.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrTableCell6.StylePriority.UseBorders = false;
			xrSummary10.FormatString = "{0:n}";
			this.xrTableCell6.Summary = xrSummary10;
			this.xrTableCell6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrTableCell6.Weight = 0.07734204793028322;
			// 
			// xrTableCell7
			// 
			this.xrTableCell7.Borders = ((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom)
            | DevExpress.XtraPrinting.BorderSide.Right);
			this.xrTableCell7.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ArticlesData.TotalAmountPercent")});
			this.xrTableCell7.Dpi = 254F;
			this.xrTableCell7.Name = "xrTableCell7";
			this.xrTableCell7.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrTableCell7.StylePriority.UseBorders = false;
			xrSummary11.FormatString = "{0:n}";
			xrSummary11.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
			this.xrTableCell7.Summary = xrSummary11;
			this.xrTableCell7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrTableCell7.Weight = 0.0878721859114016;
			// 
			// xrTableCell8
			// 
			this.xrTableCell8.Borders = ((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom)
            | DevExpress.XtraPrinting.BorderSide.Right);
			this.xrTableCell8.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ArticlesData.DiffTotalAmountPercent")});
			this.xrTableCell8.Dpi = 254F;
			this.xrTableCell8.Name = "xrTableCell8";
			this.xrTableCell8.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrTableCell8.StylePriority.UseBorders = false;
			xrSummary12.FormatString = "{0:n}";
			xrSummary12.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
			this.xrTableCell8.Summary = xrSummary12;
			this.xrTableCell8.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrTableCell8.Weight = 0.08859840232389252;
			// 
			// xrTableCell9
			// 
			this.xrTableCell9.Borders = ((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom)
            | DevExpress.XtraPrinting.BorderSide.Right);
			this.xrTableCell9.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ArticlesData.DiscountedAmount")});
			this.xrTableCell9.Dpi = 254F;
			this.xrTableCell9.Name = "xrTableCell9";
			this.xrTableCell9.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrTableCell9.StylePriority.UseBorders = false;
			xrSummary13.FormatString = "{0:n}";
			xrSummary13.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
			this.xrTableCell9.Summary = xrSummary13;
			this.xrTableCell9.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrTableCell9.Weight = 0.08859840232389252;
			// 
			// xrTableCell10
			// 
			this.xrTableCell10.Dpi = 254F;
			this.xrTableCell10.Name = "xrTableCell10";
			this.xrTableCell10.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrTableCell10.StyleName = "SummaryRightSide";
			this.xrTableCell10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrTableCell10.Weight = 0.10493827160493827;
			// 
			// ReportFooter
			// 
			this.ReportFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrTableReportFooter});
			this.ReportFooter.Dpi = 254F;
			this.ReportFooter.HeightF = 106F;
			this.ReportFooter.Name = "ReportFooter";
			this.ReportFooter.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
			this.ReportFooter.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			// 
			// xrTableReportFooter
			// 
			this.xrTableReportFooter.Dpi = 254F;
			this.xrTableReportFooter.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
			this.xrTableReportFooter.Name = "xrTableReportFooter";
			this.xrTableReportFooter.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 96F);
			this.xrTableReportFooter.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow1});
			this.xrTableReportFooter.SizeF = new System.Drawing.SizeF(2799F, 45F);
			this.xrTableReportFooter.StyleName = "ProfitCenterSum";
			this.xrTableReportFooter.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			// 
			// xrTableRow1
			// 
			this.xrTableRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrtcArticleReportFooter,
            this.xrtcTotalSoldAmount,
            this.xrtcUOMReportFooter,
            this.xrTableCell14,
            this.xrTableCell15,
            this.xrTableCell16,
            this.xrTableCell17,
            this.xrTableCell18,
            this.xrtcTotalDiscountedAmount,
            this.xrtcTotalDiscountPercent});
			this.xrTableRow1.Dpi = 254F;
			this.xrTableRow1.Name = "xrTableRow1";
			this.xrTableRow1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 96F);
			this.xrTableRow1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			this.xrTableRow1.Weight = 1;
			// 
			// xrtcArticleReportFooter
			// 
			this.xrtcArticleReportFooter.Dpi = 254F;
			this.xrtcArticleReportFooter.Name = "xrtcArticleReportFooter";
			this.xrtcArticleReportFooter.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrtcArticleReportFooter.Text = "Grand total";
			this.xrtcArticleReportFooter.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			this.xrtcArticleReportFooter.Weight = 0.20697167755991286;
			// 
			// xrtcTotalSoldAmount
			// 
			this.xrtcTotalSoldAmount.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ArticlesData.SoldAmount")});
			this.xrtcTotalSoldAmount.Dpi = 254F;
			this.xrtcTotalSoldAmount.Name = "xrtcTotalSoldAmount";
			this.xrtcTotalSoldAmount.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrSummary14.FormatString = "{0:n}";
			xrSummary14.Running = DevExpress.XtraReports.UI.SummaryRunning.Report;
			this.xrtcTotalSoldAmount.Summary = xrSummary14;
			this.xrtcTotalSoldAmount.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrtcTotalSoldAmount.Weight = 0.0878721859114016;
			// 
			// xrtcUOMReportFooter
			// 
			this.xrtcUOMReportFooter.Dpi = 254F;
			this.xrtcUOMReportFooter.Name = "xrtcUOMReportFooter";
			this.xrtcUOMReportFooter.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrtcUOMReportFooter.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			this.xrtcUOMReportFooter.Weight = 0.11256354393609296;
			// 
			// xrTableCell14
			// 
			this.xrTableCell14.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ArticlesData.SoldPieces")});
			this.xrTableCell14.Dpi = 254F;
			this.xrTableCell14.Name = "xrTableCell14";
			this.xrTableCell14.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrSummary15.FormatString = "{0:#,0.###}";
			xrSummary15.Running = DevExpress.XtraReports.UI.SummaryRunning.Report;
			this.xrTableCell14.Summary = xrSummary15;
			this.xrTableCell14.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrTableCell14.Weight = 0.07697893972403776;
			// 
			// xrTableCell15
			// 
			this.xrTableCell15.Dpi = 254F;
			this.xrTableCell15.Name = "xrTableCell15";
			this.xrTableCell15.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrSummary16.FormatString = "{0:n}";
			this.xrTableCell15.Summary = xrSummary16;
			this.xrTableCell15.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrTableCell15.Weight = 0.08460421205519245;
			// 
			// xrTableCell16
			// 
			this.xrTableCell16.Dpi = 254F;
			this.xrTableCell16.Name = "xrTableCell16";
			this.xrTableCell16.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrSummary17.FormatString = "{0:n}";
			this.xrTableCell16.Summary = xrSummary17;
			this.xrTableCell16.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrTableCell16.Weight = 0.07734204793028322;
			// 
			// xrTableCell17
			// 
			this.xrTableCell17.Dpi = 254F;
			this.xrTableCell17.Name = "xrTableCell17";
			this.xrTableCell17.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrSummary18.FormatString = "{0:n}";
			this.xrTableCell17.Summary = xrSummary18;
			this.xrTableCell17.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrTableCell17.Weight = 0.0878721859114016;
			// 
			// xrTableCell18
			// 
			this.xrTableCell18.Dpi = 254F;
			this.xrTableCell18.Name = "xrTableCell18";
			this.xrTableCell18.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrSummary19.FormatString = "{0:n}";
			this.xrTableCell18.Summary = xrSummary19;
			this.xrTableCell18.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrTableCell18.Weight = 0.08859840232389252;
			// 
			// xrtcTotalDiscountedAmount
			// 
			this.xrtcTotalDiscountedAmount.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ArticlesData.DiscountedAmount")});
			this.xrtcTotalDiscountedAmount.Dpi = 254F;
			this.xrtcTotalDiscountedAmount.Name = "xrtcTotalDiscountedAmount";
			this.xrtcTotalDiscountedAmount.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrSummary20.FormatString = "{0:n}";
			xrSummary20.Running = DevExpress.XtraReports.UI.SummaryRunning.Report;
			this.xrtcTotalDiscountedAmount.Summary = xrSummary20;
			this.xrtcTotalDiscountedAmount.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrtcTotalDiscountedAmount.Weight = 0.08859840232389252;
			// 
			// xrtcTotalDiscountPercent
			// 
			this.xrtcTotalDiscountPercent.Dpi = 254F;
			this.xrtcTotalDiscountPercent.Name = "xrtcTotalDiscountPercent";
			this.xrtcTotalDiscountPercent.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrtcTotalDiscountPercent.StyleName = "ProfitCenterSumRightSide";
			this.xrtcTotalDiscountPercent.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrtcTotalDiscountPercent.Weight = 0.10493827160493827;
			this.xrtcTotalDiscountPercent.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.xrtcTotalDiscountPercent_BeforePrint);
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
			// group_code_num
			// 
			this.group_code_num.DataMember = "ArticlesData";
			this.group_code_num.FieldType = DevExpress.XtraReports.UI.FieldType.Decimal;
			this.group_code_num.Name = "group_code_num";
			this.group_code_num.GetValue += new DevExpress.XtraReports.UI.GetValueEventHandler(this.group_code_num_GetValue);
			// 
			// ghProfitActivities
			// 
			this.ghProfitActivities.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel7,
            this.xrLabel8,
            this.xrLabel9});
			this.ghProfitActivities.Dpi = 254F;
			this.ghProfitActivities.GroupFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("ProfitActivityCode", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("ProfitActivityDescr", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
			this.ghProfitActivities.HeightF = 103F;
			this.ghProfitActivities.Level = 3;
			this.ghProfitActivities.Name = "ghProfitActivities";
			// 
			// xrLabel7
			// 
			this.xrLabel7.Dpi = 254F;
			this.xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
			this.xrLabel7.Name = "xrLabel7";
			this.xrLabel7.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrLabel7.SizeF = new System.Drawing.SizeF(509F, 65F);
			this.xrLabel7.StyleName = "ProfitActivity";
			this.xrLabel7.Text = "Profit activity";
			this.xrLabel7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			// 
			// xrLabel8
			// 
			this.xrLabel8.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ArticlesData.ProfitActivityCode")});
			this.xrLabel8.Dpi = 254F;
			this.xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(509F, 0F);
			this.xrLabel8.Name = "xrLabel8";
			this.xrLabel8.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrLabel8.SizeF = new System.Drawing.SizeF(318F, 65F);
			this.xrLabel8.StyleName = "ProfitActivity";
			this.xrLabel8.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			// 
			// xrLabel9
			// 
			this.xrLabel9.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ArticlesData.ProfitActivityDescr")});
			this.xrLabel9.Dpi = 254F;
			this.xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(827F, 0F);
			this.xrLabel9.Name = "xrLabel9";
			this.xrLabel9.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrLabel9.SizeF = new System.Drawing.SizeF(1972F, 65F);
			this.xrLabel9.StyleName = "ProfitActivity";
			this.xrLabel9.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			// 
			// ProfitActivity
			// 
			this.ProfitActivity.BackColor = System.Drawing.Color.LightSalmon;
			this.ProfitActivity.BorderColor = System.Drawing.SystemColors.ControlText;
			this.ProfitActivity.Borders = (DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom);
			this.ProfitActivity.BorderWidth = 1F;
			this.ProfitActivity.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold);
			this.ProfitActivity.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ProfitActivity.Name = "ProfitActivity";
			// 
			// gfProfitCenters
			// 
			this.gfProfitCenters.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrTableProfitCentersFooter});
			this.gfProfitCenters.Dpi = 254F;
			this.gfProfitCenters.HeightF = 69F;
			this.gfProfitCenters.Level = 2;
			this.gfProfitCenters.Name = "gfProfitCenters";
			// 
			// xrTableProfitCentersFooter
			// 
			this.xrTableProfitCentersFooter.Dpi = 254F;
			this.xrTableProfitCentersFooter.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
			this.xrTableProfitCentersFooter.Name = "xrTableProfitCentersFooter";
			this.xrTableProfitCentersFooter.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 96F);
			this.xrTableProfitCentersFooter.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow3});
			this.xrTableProfitCentersFooter.SizeF = new System.Drawing.SizeF(2799F, 40F);
			this.xrTableProfitCentersFooter.StyleName = "Summary";
			this.xrTableProfitCentersFooter.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			// 
			// xrTableRow3
			// 
			this.xrTableRow3.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrtcArticleProfitCenterFooter,
            this.xrtcProfitCenterSoldAmount,
            this.xrtcUOMProfitCenter,
            this.xrTableCell24,
            this.xrTableCell25,
            this.xrTableCell26,
            this.xrTableCell27,
            this.xrTableCell28,
            this.xrtcProfitCenterDiscountedAmount,
            this.xrtcProfitCenterDiscountPercent});
			this.xrTableRow3.Dpi = 254F;
			this.xrTableRow3.Name = "xrTableRow3";
			this.xrTableRow3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 96F);
			this.xrTableRow3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			this.xrTableRow3.Weight = 1;
			// 
			// xrtcArticleProfitCenterFooter
			// 
			this.xrtcArticleProfitCenterFooter.Dpi = 254F;
			this.xrtcArticleProfitCenterFooter.Name = "xrtcArticleProfitCenterFooter";
			this.xrtcArticleProfitCenterFooter.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrtcArticleProfitCenterFooter.Text = "Profit center total";
			this.xrtcArticleProfitCenterFooter.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			this.xrtcArticleProfitCenterFooter.Weight = 0.20697167755991286;
			// 
			// xrtcProfitCenterSoldAmount
			// 
			this.xrtcProfitCenterSoldAmount.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ArticlesData.SoldAmount")});
			this.xrtcProfitCenterSoldAmount.Dpi = 254F;
			this.xrtcProfitCenterSoldAmount.Name = "xrtcProfitCenterSoldAmount";
			this.xrtcProfitCenterSoldAmount.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrSummary21.FormatString = "{0:n}";
			xrSummary21.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
			this.xrtcProfitCenterSoldAmount.Summary = xrSummary21;
			this.xrtcProfitCenterSoldAmount.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrtcProfitCenterSoldAmount.Weight = 0.0878721859114016;
			// 
			// xrtcUOMProfitCenter
			// 
			this.xrtcUOMProfitCenter.Dpi = 254F;
			this.xrtcUOMProfitCenter.Name = "xrtcUOMProfitCenter";
			this.xrtcUOMProfitCenter.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrtcUOMProfitCenter.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			this.xrtcUOMProfitCenter.Weight = 0.11256354393609296;
			// 
			// xrTableCell24
			// 
			this.xrTableCell24.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ArticlesData.SoldPieces")});
			this.xrTableCell24.Dpi = 254F;
			this.xrTableCell24.Name = "xrTableCell24";
			this.xrTableCell24.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrSummary22.FormatString = "{0:#,0.###}";
			xrSummary22.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
			this.xrTableCell24.Summary = xrSummary22;
			this.xrTableCell24.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrTableCell24.Weight = 0.07697893972403776;
			// 
			// xrTableCell25
			// 
			this.xrTableCell25.Dpi = 254F;
			this.xrTableCell25.Name = "xrTableCell25";
			this.xrTableCell25.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrSummary23.FormatString = "{0:n}";
			this.xrTableCell25.Summary = xrSummary23;
			this.xrTableCell25.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrTableCell25.Weight = 0.08460421205519245;
			// 
			// xrTableCell26
			// 
			this.xrTableCell26.Dpi = 254F;
			this.xrTableCell26.Name = "xrTableCell26";
			this.xrTableCell26.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrSummary24.FormatString = "{0:n}";
			this.xrTableCell26.Summary = xrSummary24;
			this.xrTableCell26.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrTableCell26.Weight = 0.07734204793028322;
			// 
			// xrTableCell27
			// 
			this.xrTableCell27.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ArticlesData.TotalAmountPercent")});
			this.xrTableCell27.Dpi = 254F;
			this.xrTableCell27.Name = "xrTableCell27";
			this.xrTableCell27.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrSummary25.FormatString = "{0:n}";
			xrSummary25.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
			this.xrTableCell27.Summary = xrSummary25;
			this.xrTableCell27.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrTableCell27.Weight = 0.0878721859114016;
			// 
			// xrTableCell28
			// 
			this.xrTableCell28.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ArticlesData.DiffTotalAmountPercent")});
			this.xrTableCell28.Dpi = 254F;
			this.xrTableCell28.Name = "xrTableCell28";
			this.xrTableCell28.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrSummary26.FormatString = "{0:n}";
			xrSummary26.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
			this.xrTableCell28.Summary = xrSummary26;
			this.xrTableCell28.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrTableCell28.Weight = 0.08859840232389252;
			// 
			// xrtcProfitCenterDiscountedAmount
			// 
			this.xrtcProfitCenterDiscountedAmount.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ArticlesData.DiscountedAmount")});
			this.xrtcProfitCenterDiscountedAmount.Dpi = 254F;
			this.xrtcProfitCenterDiscountedAmount.Name = "xrtcProfitCenterDiscountedAmount";
			this.xrtcProfitCenterDiscountedAmount.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			xrSummary27.FormatString = "{0:n}";
			xrSummary27.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
			this.xrtcProfitCenterDiscountedAmount.Summary = xrSummary27;
			this.xrtcProfitCenterDiscountedAmount.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrtcProfitCenterDiscountedAmount.Weight = 0.08859840232389252;
			// 
			// xrtcProfitCenterDiscountPercent
			// 
			this.xrtcProfitCenterDiscountPercent.Dpi = 254F;
			this.xrtcProfitCenterDiscountPercent.Name = "xrtcProfitCenterDiscountPercent";
			this.xrtcProfitCenterDiscountPercent.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrtcProfitCenterDiscountPercent.StyleName = "SummaryRightSide";
			this.xrtcProfitCenterDiscountPercent.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			this.xrtcProfitCenterDiscountPercent.Weight = 0.10493827160493827;
			this.xrtcProfitCenterDiscountPercent.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.xrtcProfitCenterDiscountPercent_BeforePrint);
			// 
			// xrlGroupByProfitActivities
			// 
			this.xrlGroupByProfitActivities.CanGrow = false;
			this.xrlGroupByProfitActivities.Dpi = 254F;
			this.xrlGroupByProfitActivities.LocationFloat = new DevExpress.Utils.PointFloat(680.7714F, 258F);
			this.xrlGroupByProfitActivities.Name = "xrlGroupByProfitActivities";
			this.xrlGroupByProfitActivities.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
			this.xrlGroupByProfitActivities.SizeF = new System.Drawing.SizeF(1113.132F, 42.00003F);
			this.xrlGroupByProfitActivities.StyleName = "ReportVariables";
			this.xrlGroupByProfitActivities.Text = "Group by profit activities:";
			this.xrlGroupByProfitActivities.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			this.xrlGroupByProfitActivities.WordWrap = false;
			// 
			// GroupAnalisysReport
			// 
			this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.dbArticles,
            this.PageHeader,
            this.PageFooter,
            this.ghGroups,
            this.ghProfitCenters,
            this.ghArticles,
            this.gfArticles,
            this.gfProfitActivities,
            this.ReportFooter,
            this.topMarginBand1,
            this.bottomMarginBand1,
            this.ghProfitActivities,
            this.gfProfitCenters});
			this.CalculatedFields.AddRange(new DevExpress.XtraReports.UI.CalculatedField[] {
            this.group_code_num});
			this.DataMember = "ArticlesData";
			this.DataSource = this.groupAnalisysDataset;
			this.Dpi = 254F;
			this.Landscape = true;
			this.Margins = new System.Drawing.Printing.Margins(98, 72, 99, 99);
			this.PageHeight = 2100;
			this.PageWidth = 2970;
			this.PaperKind = System.Drawing.Printing.PaperKind.A4;
			this.ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
			this.SnapGridSize = 25F;
			this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            this.FieldCaption,
            this.GroupSumRightSide,
            this.Summary,
            this.DataFieldDetailOdd,
            this.DataFieldEven,
            this.DataFieldOddRightSide,
            this.DataFieldEvenRightSide,
            this.ReportTitle,
            this.CustomerHeaderBottom,
            this.GroupSum,
            this.GroupHeader,
            this.DataFieldDetailEven,
            this.SummaryRightSide,
            this.ProfitCenterSum,
            this.FieldCaptionRightSide,
            this.DataFieldOdd,
            this.CustomerHeader,
            this.xrControlStyle1,
            this.ProfitCenterSumRightSide,
            this.ReportVariables,
            this.ProfitCenter,
            this.ProfitActivity});
			this.Version = "19.1";
			((System.ComponentModel.ISupportInitialize)(this.xrTableArticlesDetail)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupAnalisysDataset)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.xrTableArticlesHeader)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.xrTableArticlesFooter)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.xrTable1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.xrTableReportFooter)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.xrTableProfitCentersFooter)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
		}

		#region Private fields

		/// <summary>
		/// Stays false until the first profit center header has printed, then stays true for the
		/// rest of this report instance.
		/// </summary>
		bool pageAbleProfitCenter = false;

		#endregion

		#region Private methods

		/// <summary>
		/// Reads the current row when the article group footer prints; the typed row is fetched but
		/// not used further here.
		/// </summary>
		private void gfArticles_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
		{
			// GetCurrentRow returns the data source row at the report's current position, or
			// something else when no row applies.
			DataRowView currentDataRowView = GetCurrentRow() as DataRowView;

			// GetCurrentRow can return something other than a DataRowView, for example when no row
			// is positioned, so the handler leaves early in that case.
			if (currentDataRowView == null)
				return;

			// The as cast yields null instead of throwing when the row's table is not the typed
			// ArticlesData table.
			GroupAnalisysDataset.ArticlesDataRow currentRow = currentDataRowView.Row as GroupAnalisysDataset.ArticlesDataRow;
		}

		/// <summary>
		/// Starts a new page before each profit center header except the first. The first call
		/// prints without a break and sets the flag, so the report does not open with an empty page
		/// after the page header.
		/// </summary>
		private void ghProfitCenters_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
		{
			// PageBreak belongs to the one shared band, so the value set here persists for every
			// later print of the header until it is changed again.
			if (pageAbleProfitCenter)
				this.ghProfitCenters.PageBreak = DevExpress.XtraReports.UI.PageBreak.BeforeBand;
			else
			{
				// This runs only on the first call per instance, so every later header keeps
				// BeforeBand.
				this.ghProfitCenters.PageBreak = DevExpress.XtraReports.UI.PageBreak.None;

				// The flag is never reset, so if the same instance builds its document a second
				// time, the first profit center there also gets a page break.
				pageAbleProfitCenter = true;
			}
		}

		/// <summary>
		/// The group discount percent is derived from the group's summed discounted amount and
		/// summed sold amount, not from a summary over the detail DiscountedAmountPercent column.
		/// Averaging row percentages would weight a small article the same as a large one.
		/// </summary>
		private void xrtcGroupDiscountPercent_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
		{
			// Starts at zero so the zero-sales case below falls through to 0.00.
			decimal discountPercent = 0;

			// If the group's sold amount is zero, the cell shows 0.00 instead of dividing by zero.
			if (QUAVORIX.Utilities.SafeConvert.ToDecimal(this.xrtcGroupSoldAmount.Summary.GetResult()) != 0)
				discountPercent = QUAVORIX.Utilities.SafeConvert.ToDecimal(this.xrtcGroupDiscountedAmount.Summary.GetResult()) * 100 / QUAVORIX.Utilities.SafeConvert.ToDecimal(this.xrtcGroupSoldAmount.Summary.GetResult());

			// Example: a discounted amount of 150 and a sold amount of 1200 give 150 * 100 / 1200
			// = 12.5, which "N" formats with the current culture's default decimals, such as 12.50
			// in en-US.
			this.xrtcGroupDiscountPercent.Text = discountPercent.ToString("N");
		}

		/// <summary>
		/// Same ratio as the group footer, but taken from the profit center footer's group-running
		/// summaries, so it covers only the current profit center.
		/// </summary>
		private void xrtcProfitCenterDiscountPercent_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
		{
			// Runs when the profit center footer cell prints, after every row of that profit
			// center has fed the group-running summaries.
			decimal discountPercent = 0;

			// Same zero guard as the group footer: a profit center whose sold amount sums to zero
			// prints 0.00.
			if (QUAVORIX.Utilities.SafeConvert.ToDecimal(this.xrtcProfitCenterSoldAmount.Summary.GetResult()) != 0)
				discountPercent = QUAVORIX.Utilities.SafeConvert.ToDecimal(this.xrtcProfitCenterDiscountedAmount.Summary.GetResult()) * 100 / QUAVORIX.Utilities.SafeConvert.ToDecimal(this.xrtcProfitCenterSoldAmount.Summary.GetResult());

			// The text is overwritten on each print, so the cell has no binding or summary of its
			// own.
			this.xrtcProfitCenterDiscountPercent.Text = discountPercent.ToString("N");
		}

		/// <summary>
		/// Same ratio for the grand total, taken from the report-running summaries. A report with
		/// no rows or a zero total prints 0.00.
		/// </summary>
		private void xrtcTotalDiscountPercent_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
		{
			// The totals read here use Running set to Report, so they span every row in every
			// profit activity and profit center.
			decimal discountPercent = 0;

			// Example: two profit centers with sold amounts of 1000 and 3000 and discounted
			// amounts of 100 and 200 give 300 * 100 / 4000 = 7.5, not the mean of 10 and 6.67.
			if (QUAVORIX.Utilities.SafeConvert.ToDecimal(this.xrtcTotalSoldAmount.Summary.GetResult()) != 0)
				discountPercent = QUAVORIX.Utilities.SafeConvert.ToDecimal(this.xrtcTotalDiscountedAmount.Summary.GetResult()) * 100 / QUAVORIX.Utilities.SafeConvert.ToDecimal(this.xrtcTotalSoldAmount.Summary.GetResult());

			// Formatted the same way as the group and profit center percentages, so all three
			// footer levels line up.
			this.xrtcTotalDiscountPercent.Text = discountPercent.ToString("N");
		}

		/// <summary>
		/// Calculated sort key for the outermost group level; it is listed first in ghGroups' group
		/// fields, so groups sort by the numeric value of GroupCode before the text code and
		/// description.
		/// </summary>
		private void group_code_num_GetValue(object sender, DevExpress.XtraReports.UI.GetValueEventArgs e)
		{
			// The direct cast to DataRowView throws an InvalidCastException if the row source is
			// not a DataView-backed table.
			object groupCode = ((DataRowView)e.Row)["GroupCode"];

			// A null GroupCode maps to decimal.MinValue, so rows without a group always sort
			// before every numbered group.
			if (groupCode == DBNull.Value)
			{
				e.Value = decimal.MinValue;

				return;
			}

			// Non-null codes go through SafeConvert.ToDecimal; the value it returns decides the
			// sort position, and a zero result is remapped on the next line.
			decimal codeNum = QUAVORIX.Utilities.SafeConvert.ToDecimal(groupCode);

			// A code that converts to zero maps to decimal.MaxValue and sorts after all other
			// groups. Example: codes 5, 0 and 12 print in the order 5, 12, 0.
			e.Value = codeNum == 0 ? decimal.MaxValue : codeNum;
		}

		#endregion

		/// <summary>
		/// Releases the designer component container, if one was created, before the base report
		/// cleans up its bands and controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

		private System.ComponentModel.IContainer components;
		private DevExpress.XtraReports.UI.DetailBand dbArticles;
		private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
		private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
		/// <summary>
		/// The report's DataSource, with ArticlesData as its DataMember; every binding uses the
		/// ArticlesData prefix, so any replacement source needs a table of that name with the same
		/// columns.
		/// </summary>
		private Report.GroupAnalisys.ProfitCenter.GroupAnalisysDataset groupAnalisysDataset;
		/// <summary>
		/// The criteria labels inside this panel have CanGrow and WordWrap set to false, so text
		/// longer than one line is cut off instead of pushing the line below down.
		/// </summary>
		internal DevExpress.XtraReports.UI.XRPanel xrpVariables;
		/// <summary>
		/// These labels hold only caption text in the layout; their public or internal access lets
		/// code outside the class change that text.
		/// </summary>
		public DevExpress.XtraReports.UI.XRLabel xrlUOMDetails;
		public DevExpress.XtraReports.UI.XRLabel xrlGroupBy;
		public DevExpress.XtraReports.UI.XRLabel xrlIncludeNoTurnoverArticles;
		public DevExpress.XtraReports.UI.XRLabel xrlProfitCenters;
        internal DevExpress.XtraReports.UI.XRLabel xrlVisibilityCriteria;
        internal DevExpress.XtraReports.UI.XRLabel xrlPricelevels;
		internal DevExpress.XtraReports.UI.XRLabel xrlGroups;
		internal DevExpress.XtraReports.UI.XRLabel xrlTimeFrame;
		internal DevExpress.XtraReports.UI.XRLabel xrlDateRange;
		internal DevExpress.XtraReports.UI.XRLabel xrlOperators;
		internal DevExpress.XtraReports.UI.XRLabel xrlTills;
		internal DevExpress.XtraReports.UI.XRLabel xrlShops;
		/// <summary>
		/// ZoomImage scales the picture to fit the fixed box in the page header's top right corner
		/// while keeping its aspect ratio.
		/// </summary>
		internal DevExpress.XtraReports.UI.XRPictureBox xpbLogo;
		private DevExpress.XtraReports.UI.XRLabel xrlTitle;
		private DevExpress.XtraReports.UI.XRControlStyle FieldCaption;
		private DevExpress.XtraReports.UI.XRControlStyle GroupSumRightSide;
		private DevExpress.XtraReports.UI.XRControlStyle Summary;
		private DevExpress.XtraReports.UI.XRControlStyle DataFieldDetailOdd;
		private DevExpress.XtraReports.UI.XRControlStyle DataFieldEven;
		private DevExpress.XtraReports.UI.XRControlStyle DataFieldOddRightSide;
		private DevExpress.XtraReports.UI.XRControlStyle DataFieldEvenRightSide;
		private DevExpress.XtraReports.UI.XRControlStyle ReportTitle;
		private DevExpress.XtraReports.UI.XRControlStyle CustomerHeaderBottom;
		private DevExpress.XtraReports.UI.XRControlStyle GroupSum;
		private DevExpress.XtraReports.UI.XRControlStyle GroupHeader;
		private DevExpress.XtraReports.UI.XRControlStyle DataFieldDetailEven;
		private DevExpress.XtraReports.UI.XRControlStyle SummaryRightSide;
		private DevExpress.XtraReports.UI.XRControlStyle ProfitCenterSum;
		private DevExpress.XtraReports.UI.XRControlStyle FieldCaptionRightSide;
		private DevExpress.XtraReports.UI.XRControlStyle DataFieldOdd;
		private DevExpress.XtraReports.UI.XRControlStyle CustomerHeader;
		private DevExpress.XtraReports.UI.XRControlStyle xrControlStyle1;
		private DevExpress.XtraReports.UI.XRControlStyle ProfitCenterSumRightSide;
		private DevExpress.XtraReports.UI.XRControlStyle ReportVariables;
		private DevExpress.XtraReports.UI.XRLine xrLine3;
		private DevExpress.XtraReports.UI.GroupHeaderBand ghGroups;
		private DevExpress.XtraReports.UI.XRLabel xrLabel4;
		private DevExpress.XtraReports.UI.XRLabel xrLabel3;
		private DevExpress.XtraReports.UI.XRLabel xrLabel1;
		private DevExpress.XtraReports.UI.XRLabel xrLabel6;
		private DevExpress.XtraReports.UI.XRLabel xrLabel5;
		private DevExpress.XtraReports.UI.XRLabel xrLabel2;
		private DevExpress.XtraReports.UI.XRControlStyle ProfitCenter;
		private DevExpress.XtraReports.UI.GroupHeaderBand ghArticles;
		private DevExpress.XtraReports.UI.XRTableRow xrTableRow2;
		private DevExpress.XtraReports.UI.XRTableCell xrtcGrossAmountHeader;
		private DevExpress.XtraReports.UI.XRTableCell xrtcPiecesSoldHeader;
		private DevExpress.XtraReports.UI.XRTableCell xrtcGroupAmountPercent;
		private DevExpress.XtraReports.UI.XRTableCell xrtcDiffGroupAmountPercent;
		private DevExpress.XtraReports.UI.XRTableCell xrtcTotalAmountPercent;
		private DevExpress.XtraReports.UI.XRTableCell xrtcDiffTotalAmountPercent;
		private DevExpress.XtraReports.UI.XRTableCell xrtcDiscountedAmountPercent;
		private DevExpress.XtraReports.UI.XRTableCell xrtcDiscountedPercent;
		private DevExpress.XtraReports.UI.XRTableRow xrTableRow5;
		private DevExpress.XtraReports.UI.XRTableCell xrtcArticleCodeDetail;
		private DevExpress.XtraReports.UI.XRTableCell xrTableCell44;
		private DevExpress.XtraReports.UI.XRTableCell xrTableCell46;
		private DevExpress.XtraReports.UI.XRTableCell xrTableCell47;
		private DevExpress.XtraReports.UI.XRTableCell xrTableCell48;
		private DevExpress.XtraReports.UI.XRTableCell xrTableCell49;
		private DevExpress.XtraReports.UI.XRTableCell xrTableCell50;
		private DevExpress.XtraReports.UI.XRTableCell xrTableCell51;
		private DevExpress.XtraReports.UI.XRTableCell xrTableCell52;
		private DevExpress.XtraReports.UI.GroupFooterBand gfArticles;
		private DevExpress.XtraReports.UI.XRTableRow xrTableRow6;
		/// <summary>
		/// The group discount percent handler reads this cell's summary; changing its Running mode
		/// changes the scope of that ratio.
		/// </summary>
		private DevExpress.XtraReports.UI.XRTableCell xrtcGroupSoldAmount;
		private DevExpress.XtraReports.UI.XRTableCell xrtcGroupSoldPieces;
		private DevExpress.XtraReports.UI.XRTableCell xrTableCell57;
		private DevExpress.XtraReports.UI.XRTableCell xrTableCell58;
		private DevExpress.XtraReports.UI.XRTableCell xrTableCell59;
		private DevExpress.XtraReports.UI.XRTableCell xrTableCell60;
		/// <summary>
		/// The numerator of the group discount percent, reset at each group footer like the sold
		/// amount beside it.
		/// </summary>
		private DevExpress.XtraReports.UI.XRTableCell xrtcGroupDiscountedAmount;
		/// <summary>
		/// Has no binding or summary; its text comes only from
		/// xrtcGroupDiscountPercent_BeforePrint.
		/// </summary>
		private DevExpress.XtraReports.UI.XRTableCell xrtcGroupDiscountPercent;
		private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo2;
        /// <summary>
        /// Page footer label with fixed placeholder text; internal access lets other code in the
        /// assembly set it.
        /// </summary>
        internal DevExpress.XtraReports.UI.XRLabel xrlVisibility;
		private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo1;
        internal DevExpress.XtraReports.UI.XRLabel xrlPrintedBy;
		private DevExpress.XtraReports.UI.XRLine xrLine1;
		private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter;
		private DevExpress.XtraReports.UI.XRTableRow xrTableRow1;
		/// <summary>
		/// Report-running denominator for the grand total discount percent.
		/// </summary>
		private DevExpress.XtraReports.UI.XRTableCell xrtcTotalSoldAmount;
		private DevExpress.XtraReports.UI.XRTableCell xrTableCell14;
		private DevExpress.XtraReports.UI.XRTableCell xrTableCell15;
		private DevExpress.XtraReports.UI.XRTableCell xrTableCell16;
		private DevExpress.XtraReports.UI.XRTableCell xrTableCell17;
		private DevExpress.XtraReports.UI.XRTableCell xrTableCell18;
		/// <summary>
		/// Report-running numerator for the grand total discount percent.
		/// </summary>
		private DevExpress.XtraReports.UI.XRTableCell xrtcTotalDiscountedAmount;
		private DevExpress.XtraReports.UI.XRTableCell xrtcTotalDiscountPercent;
		/// <summary>
		/// Its PageBreak value is rewritten by ghProfitCenters_BeforePrint on each print, so any
		/// value set in the designer is replaced at run time.
		/// </summary>
		internal DevExpress.XtraReports.UI.GroupHeaderBand ghProfitCenters;
		internal DevExpress.XtraReports.UI.XRTableCell xrtcUOMHeader;
		internal DevExpress.XtraReports.UI.XRTable xrTableArticlesHeader;
		internal DevExpress.XtraReports.UI.XRTableCell xrtcArticleHeader;
		internal DevExpress.XtraReports.UI.XRTableCell xrtcUOMDetail;
		internal DevExpress.XtraReports.UI.XRTable xrTableArticlesDetail;
		internal DevExpress.XtraReports.UI.XRTableCell xrtcArticleDescDetail;
		internal DevExpress.XtraReports.UI.XRTable xrTableArticlesFooter;
		internal DevExpress.XtraReports.UI.XRTableCell xrtcArticleGroupFooter;
		internal DevExpress.XtraReports.UI.XRTableCell xrtcUOMGroupFooter;
		internal DevExpress.XtraReports.UI.XRTableCell xrtcArticleReportFooter;
		internal DevExpress.XtraReports.UI.XRTableCell xrtcUOMReportFooter;
		internal DevExpress.XtraReports.UI.XRTable xrTableReportFooter;
		private DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;
		private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;
		/// <summary>
		/// Declared as Decimal to match the decimal values, including MinValue and MaxValue, that
		/// group_code_num_GetValue assigns.
		/// </summary>
		private DevExpress.XtraReports.UI.CalculatedField group_code_num;
		public DevExpress.XtraReports.UI.XRLabel xrlCurrency;
		public DevExpress.XtraReports.UI.XRLabel xrlGroupByProfitCenters;
		public DevExpress.XtraReports.UI.XRLabel xrlShowOnlyDataOfTheSelectedPeriod;
		public DevExpress.XtraReports.UI.XRLabel xrlActivities;
		private DevExpress.XtraReports.UI.XRLabel xrLabel7;
		private DevExpress.XtraReports.UI.XRLabel xrLabel8;
		private DevExpress.XtraReports.UI.XRLabel xrLabel9;
		private DevExpress.XtraReports.UI.XRControlStyle ProfitActivity;
		internal DevExpress.XtraReports.UI.XRTable xrTable1;
		private DevExpress.XtraReports.UI.XRTableRow xrTableRow4;
		internal DevExpress.XtraReports.UI.XRTableCell xrTableCell1;
		private DevExpress.XtraReports.UI.XRTableCell xrTableCell2;
		internal DevExpress.XtraReports.UI.XRTableCell xrTableCell3;
		private DevExpress.XtraReports.UI.XRTableCell xrTableCell4;
		private DevExpress.XtraReports.UI.XRTableCell xrTableCell5;
		private DevExpress.XtraReports.UI.XRTableCell xrTableCell6;
		private DevExpress.XtraReports.UI.XRTableCell xrTableCell7;
		private DevExpress.XtraReports.UI.XRTableCell xrTableCell8;
		private DevExpress.XtraReports.UI.XRTableCell xrTableCell9;
		private DevExpress.XtraReports.UI.XRTableCell xrTableCell10;
		internal DevExpress.XtraReports.UI.XRTable xrTableProfitCentersFooter;
		private DevExpress.XtraReports.UI.XRTableRow xrTableRow3;
		internal DevExpress.XtraReports.UI.XRTableCell xrtcArticleProfitCenterFooter;
		/// <summary>
		/// The denominator read by the profit center discount percent handler; its group-running
		/// summary resets at each profit center footer.
		/// </summary>
		private DevExpress.XtraReports.UI.XRTableCell xrtcProfitCenterSoldAmount;
		internal DevExpress.XtraReports.UI.XRTableCell xrtcUOMProfitCenter;
		private DevExpress.XtraReports.UI.XRTableCell xrTableCell24;
		private DevExpress.XtraReports.UI.XRTableCell xrTableCell25;
		private DevExpress.XtraReports.UI.XRTableCell xrTableCell26;
		private DevExpress.XtraReports.UI.XRTableCell xrTableCell27;
		private DevExpress.XtraReports.UI.XRTableCell xrTableCell28;
		/// <summary>
		/// The numerator read by the profit center discount percent handler.
		/// </summary>
		private DevExpress.XtraReports.UI.XRTableCell xrtcProfitCenterDiscountedAmount;
		/// <summary>
		/// Filled only by xrtcProfitCenterDiscountPercent_BeforePrint, which writes the ratio of
		/// the two summaries above.
		/// </summary>
		private DevExpress.XtraReports.UI.XRTableCell xrtcProfitCenterDiscountPercent;
		internal DevExpress.XtraReports.UI.GroupFooterBand gfProfitActivities;
		/// <summary>
		/// Level 2 footer that pairs with ghProfitCenters, so its group-running summaries cover a
		/// single profit center.
		/// </summary>
		public DevExpress.XtraReports.UI.GroupFooterBand gfProfitCenters;
		/// <summary>
		/// Outermost group level; its group fields sort rows by ProfitActivityCode and then by
		/// ProfitActivityDescr, both ascending.
		/// </summary>
		public DevExpress.XtraReports.UI.GroupHeaderBand ghProfitActivities;
		public DevExpress.XtraReports.UI.XRLabel xrlGroupByProfitActivities;
	}
}
