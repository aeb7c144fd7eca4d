/*
 * Builds the grouped article-sales report layout: bands, data bindings, summaries and styles.
 */
#pragma warning disable 1591

namespace Report.ArticleAnalysis {
    partial class ArticleAnalysisReport {

        /// <summary>
        /// Footer summaries reset per group, and the report filter hides rows without any sales
        /// amount, pieces or quantity.
        /// </summary>
        private void InitializeComponent() {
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
            this.detailBand = new DevExpress.XtraReports.UI.DetailBand();
            this.xrtArticleDetail = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow5 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell52 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell40 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell41 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell42 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrcUOMDetail = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell44 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell45 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell46 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell47 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell48 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell49 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell50 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell51 = new DevExpress.XtraReports.UI.XRTableCell();
            this.groupHeaderBand1 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.xrTable1 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow1 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrGroupCode = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell3 = new DevExpress.XtraReports.UI.XRTableCell();
            this.groupHeaderBand = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.xrtArticleHeader = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow4 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrcArticleHeader = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell29 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell30 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrcUOMHeader = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell32 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell33 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell34 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell35 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell36 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell37 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell38 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell39 = new DevExpress.XtraReports.UI.XRTableCell();
            this.pageFooterBand1 = new DevExpress.XtraReports.UI.PageFooterBand();
            this.xrLine1 = new DevExpress.XtraReports.UI.XRLine();
            this.xrlPrintedBy = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlVisibility = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPageInfo1 = new DevExpress.XtraReports.UI.XRPageInfo();
            this.xrPageInfo2 = new DevExpress.XtraReports.UI.XRPageInfo();
            this.reportHeaderBand1 = new DevExpress.XtraReports.UI.ReportHeaderBand();
            this.xrLine3 = new DevExpress.XtraReports.UI.XRLine();
            this.xrlTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.groupFooterBand = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.xrtArticleFooter = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow3 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell16 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrcGrossAmountTotal = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrcNetAmountGroupTotal = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrcUOMFooter = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrcPiecesGroupTotal = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell21 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrcAveragePriceGroup = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrcGroupTotalDiscount = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrcAverageDiscountGroup = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell25 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell26 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrcAmountPercentGroup = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrtArticleGrandTotal = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow2 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell15 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrcGrossAmountGrandTotal = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrcNetAmountGrandTotal = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrcUOMGrandTotal = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrcPiecesGrandTotal = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell10 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrcAveragePriceGrand = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrcGrandTotalDiscont = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrcAverageDiscountGrand = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell4 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell5 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell6 = new DevExpress.XtraReports.UI.XRTableCell();
            this.PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            this.xrpVariables = new DevExpress.XtraReports.UI.XRPanel();
            this.xrlIsVatIncludedInAmounts = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlGroupBy = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlUOMDetails = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlIncludeNoTurnoverArticles = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlReferenceDate = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlCompany = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlGroups = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlVisibilityCriteria = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlCustomer = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlTimeFrame = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlDateRange = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlPrintArticles = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlPricelevels = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlOperators = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlTills = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlShops = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlReferenceDateLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlIsVatIncludedInAmountsLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlCompanyLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlCustomerLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlUOMDetailsLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlGroupByLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlIncludeNoTurnoverArticlesLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlPrintArticlesLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlVisibilityCriteriaLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlPricelevelsLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlGroupsLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlTimeFrameLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlDateRangeLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlOperatorsLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlTillsLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlShopsLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xpbLogo = new DevExpress.XtraReports.UI.XRPictureBox();
            this.topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
            this.bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.DetailHeader = new DevExpress.XtraReports.UI.XRControlStyle();
            this.DetailEven = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Title = new DevExpress.XtraReports.UI.XRControlStyle();
            this.DetailOdd = new DevExpress.XtraReports.UI.XRControlStyle();
            this.PageFooter = new DevExpress.XtraReports.UI.XRControlStyle();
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
            this.articleAnalysisDataset1 = new ArticleAnalysisDataset();
            this.GroupHeader1 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.xrTable2 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow6 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell12 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCausalType = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCausalDescription = new DevExpress.XtraReports.UI.XRTableCell();
            this.GroupFooter1 = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.GroupFooter2 = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.GroupHeader2 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.xrTable3 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow7 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell7 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell9 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell8 = new DevExpress.XtraReports.UI.XRTableCell();
            this.group_code_num = new DevExpress.XtraReports.UI.CalculatedField();
            this.xrlCurrency1 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlCurrency = new DevExpress.XtraReports.UI.XRLabel();
            ((System.ComponentModel.ISupportInitialize)this.xrtArticleDetail).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.xrTable1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.xrtArticleHeader).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.xrtArticleFooter).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.xrtArticleGrandTotal).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.articleAnalysisDataset1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.xrTable2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.xrTable3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            // 
            // detailBand
            // 
            this.detailBand.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrtArticleDetail});
            this.detailBand.Dpi = 254F;
            this.detailBand.HeightF = 45F;
            this.detailBand.Name = "detailBand";
            this.detailBand.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.detailBand.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrtArticleDetail
            // 
            this.xrtArticleDetail.Dpi = 254F;
            this.xrtArticleDetail.EvenStyleName = "DetailEven";
            this.xrtArticleDetail.KeepTogether = true;
            this.xrtArticleDetail.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrtArticleDetail.Name = "xrtArticleDetail";
            this.xrtArticleDetail.OddStyleName = "DetailOdd";
            this.xrtArticleDetail.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow5});
            this.xrtArticleDetail.SizeF = new System.Drawing.SizeF(2750F, 45F);
            this.xrtArticleDetail.StyleName = "DetailEven";
            // 
            // xrTableRow5
            // 
            this.xrTableRow5.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell52,
            this.xrTableCell40,
            this.xrTableCell41,
            this.xrTableCell42,
            this.xrcUOMDetail,
            this.xrTableCell44,
            this.xrTableCell45,
            this.xrTableCell46,
            this.xrTableCell47,
            this.xrTableCell48,
            this.xrTableCell49,
            this.xrTableCell50,
            this.xrTableCell51});
            this.xrTableRow5.Dpi = 254F;
            this.xrTableRow5.Name = "xrTableRow5";
            this.xrTableRow5.Weight = 1D;
            // 
            // xrTableCell52
            // 
            this.xrTableCell52.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            this.xrTableCell52.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "articles_data.article_code")});
            this.xrTableCell52.Dpi = 254F;
            this.xrTableCell52.Name = "xrTableCell52";
            this.xrTableCell52.StylePriority.UseBorders = false;
            this.xrTableCell52.Weight = 0.2727273393706843D;
            // 
            // xrTableCell40
            // 
            this.xrTableCell40.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "articles_data.article_description")});
            this.xrTableCell40.Dpi = 254F;
            this.xrTableCell40.Name = "xrTableCell40";
            this.xrTableCell40.Weight = 0.3818180487101728D;
            this.xrTableCell40.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.xrTableCell_BeforePrint);
            // 
            // xrTableCell41
            // 
            this.xrTableCell41.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "articles_data.amount_sold", "{0:N}")});
            this.xrTableCell41.Dpi = 254F;
            this.xrTableCell41.Name = "xrTableCell41";
            this.xrTableCell41.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:N}";
            this.xrTableCell41.Summary = xrSummary1;
            this.xrTableCell41.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell41.Weight = 0.28363636375557294D;
            // 
            // xrTableCell42
            // 
            this.xrTableCell42.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "articles_data.amount_net", "{0:N}")});
            this.xrTableCell42.Dpi = 254F;
            this.xrTableCell42.Name = "xrTableCell42";
            this.xrTableCell42.StylePriority.UseTextAlignment = false;
            xrSummary2.FormatString = "{0:N}";
            this.xrTableCell42.Summary = xrSummary2;
            this.xrTableCell42.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell42.Weight = 0.28363636387478225D;
            // 
            // xrcUOMDetail
            // 
            this.xrcUOMDetail.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "articles_data.UOM_display_description")});
            this.xrcUOMDetail.Dpi = 254F;
            this.xrcUOMDetail.Name = "xrcUOMDetail";
            this.xrcUOMDetail.Weight = 0.2945456214818086D;
            // 
            // xrTableCell44
            // 
            this.xrTableCell44.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "articles_data.pieces_sold", "{0:#.##}")});
            this.xrTableCell44.Dpi = 254F;
            this.xrTableCell44.Name = "xrTableCell44";
            this.xrTableCell44.StylePriority.UseTextAlignment = false;
            xrSummary3.FormatString = "{0:#.##}";
            this.xrTableCell44.Summary = xrSummary3;
            this.xrTableCell44.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell44.Weight = 0.16363623142242428D;
            // 
            // xrTableCell45
            // 
            this.xrTableCell45.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "articles_data.quantity_sold", "{0:0.000}")});
            this.xrTableCell45.Dpi = 254F;
            this.xrTableCell45.Name = "xrTableCell45";
            this.xrTableCell45.StylePriority.UseTextAlignment = false;
            xrSummary4.FormatString = "{0:#.000}";
            this.xrTableCell45.Summary = xrSummary4;
            this.xrTableCell45.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell45.Weight = 0.16363636554371236D;
            // 
            // xrTableCell46
            // 
            this.xrTableCell46.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "articles_data.average_price", "{0:0.00}")});
            this.xrTableCell46.Dpi = 254F;
            this.xrTableCell46.Name = "xrTableCell46";
            this.xrTableCell46.StylePriority.UseTextAlignment = false;
            this.xrTableCell46.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell46.Weight = 0.19636364017833371D;
            // 
            // xrTableCell47
            // 
            this.xrTableCell47.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "articles_data.amount_discounted", "{0:N}")});
            this.xrTableCell47.Dpi = 254F;
            this.xrTableCell47.Name = "xrTableCell47";
            this.xrTableCell47.StylePriority.UseTextAlignment = false;
            xrSummary5.FormatString = "{0:N}";
            this.xrTableCell47.Summary = xrSummary5;
            this.xrTableCell47.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell47.Weight = 0.24000012415105657D;
            this.xrTableCell47.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.xrTableCell47_BeforePrint);
            // 
            // xrTableCell48
            // 
            this.xrTableCell48.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "articles_data.average_discount", "{0:0.00}")});
            this.xrTableCell48.Dpi = 254F;
            this.xrTableCell48.Name = "xrTableCell48";
            this.xrTableCell48.StylePriority.UseTextAlignment = false;
            this.xrTableCell48.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell48.Weight = 0.19636363497647372D;
            this.xrTableCell48.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.xrTableCell48_BeforePrint);
            // 
            // xrTableCell49
            // 
            this.xrTableCell49.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "articles_data.reference_price", "{0:N}")});
            this.xrTableCell49.Dpi = 254F;
            this.xrTableCell49.Name = "xrTableCell49";
            this.xrTableCell49.StylePriority.UseTextAlignment = false;
            xrSummary6.FormatString = "{0:N}";
            this.xrTableCell49.Summary = xrSummary6;
            this.xrTableCell49.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell49.Weight = 0.23999999722567453D;
            // 
            // xrTableCell50
            // 
            this.xrTableCell50.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "articles_data.reference_price_percent", "{0:0.00}")});
            this.xrTableCell50.Dpi = 254F;
            this.xrTableCell50.Name = "xrTableCell50";
            this.xrTableCell50.StylePriority.UseTextAlignment = false;
            this.xrTableCell50.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell50.Weight = 0.1418181762695316D;
            // 
            // xrTableCell51
            // 
            this.xrTableCell51.Borders = DevExpress.XtraPrinting.BorderSide.Right;
            this.xrTableCell51.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "articles_data.amount_percent", "{0:0.00}")});
            this.xrTableCell51.Dpi = 254F;
            this.xrTableCell51.Name = "xrTableCell51";
            this.xrTableCell51.StylePriority.UseBorders = false;
            this.xrTableCell51.StylePriority.UseTextAlignment = false;
            this.xrTableCell51.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell51.Weight = 0.14181809303977247D;
            // 
            // groupHeaderBand1
            // 
            this.groupHeaderBand1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrTable1});
            this.groupHeaderBand1.Dpi = 254F;
            this.groupHeaderBand1.GroupFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("group_code_num", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("group_code", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("group_description", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            this.groupHeaderBand1.GroupUnion = DevExpress.XtraReports.UI.GroupUnion.WithFirstDetail;
            this.groupHeaderBand1.HeightF = 90F;
            this.groupHeaderBand1.Level = 1;
            this.groupHeaderBand1.Name = "groupHeaderBand1";
            this.groupHeaderBand1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.groupHeaderBand1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrTable1
            // 
            this.xrTable1.Dpi = 254F;
            this.xrTable1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 13.23F);
            this.xrTable1.Name = "xrTable1";
            this.xrTable1.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow1});
            this.xrTable1.SizeF = new System.Drawing.SizeF(2750F, 76.72917F);
            this.xrTable1.StyleName = "Header1";
            // 
            // xrTableRow1
            // 
            this.xrTableRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell1,
            this.xrGroupCode,
            this.xrTableCell3});
            this.xrTableRow1.Dpi = 254F;
            this.xrTableRow1.Name = "xrTableRow1";
            this.xrTableRow1.Weight = 1D;
            // 
            // xrTableCell1
            // 
            this.xrTableCell1.Dpi = 254F;
            this.xrTableCell1.Name = "xrTableCell1";
            this.xrTableCell1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 254F);
            this.xrTableCell1.StylePriority.UsePadding = false;
            this.xrTableCell1.Text = "Group";
            this.xrTableCell1.Weight = 0.2727272671786221D;
            // 
            // xrGroupCode
            // 
            this.xrGroupCode.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "articles_data.group_code")});
            this.xrGroupCode.Dpi = 254F;
            this.xrGroupCode.Name = "xrGroupCode";
            this.xrGroupCode.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 254F);
            this.xrGroupCode.StylePriority.UsePadding = false;
            this.xrGroupCode.Weight = 0.665454539905895D;
            this.xrGroupCode.WordWrap = false;
            // 
            // xrTableCell3
            // 
            this.xrTableCell3.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "articles_data.group_description")});
            this.xrTableCell3.Dpi = 254F;
            this.xrTableCell3.Name = "xrTableCell3";
            this.xrTableCell3.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 254F);
            this.xrTableCell3.StylePriority.UsePadding = false;
            this.xrTableCell3.Weight = 2.061818192915483D;
            this.xrTableCell3.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.xrTableCell_BeforePrint);
            // 
            // groupHeaderBand
            // 
            this.groupHeaderBand.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrtArticleHeader});
            this.groupHeaderBand.Dpi = 254F;
            this.groupHeaderBand.GroupUnion = DevExpress.XtraReports.UI.GroupUnion.WithFirstDetail;
            this.groupHeaderBand.HeightF = 95F;
            this.groupHeaderBand.Name = "groupHeaderBand";
            this.groupHeaderBand.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.groupHeaderBand.RepeatEveryPage = true;
            this.groupHeaderBand.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrtArticleHeader
            // 
            this.xrtArticleHeader.Dpi = 254F;
            this.xrtArticleHeader.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrtArticleHeader.Name = "xrtArticleHeader";
            this.xrtArticleHeader.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow4});
            this.xrtArticleHeader.SizeF = new System.Drawing.SizeF(2750F, 95F);
            this.xrtArticleHeader.StyleName = "DetailHeader";
            // 
            // xrTableRow4
            // 
            this.xrTableRow4.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrcArticleHeader,
            this.xrTableCell29,
            this.xrTableCell30,
            this.xrcUOMHeader,
            this.xrTableCell32,
            this.xrTableCell33,
            this.xrTableCell34,
            this.xrTableCell35,
            this.xrTableCell36,
            this.xrTableCell37,
            this.xrTableCell38,
            this.xrTableCell39});
            this.xrTableRow4.Dpi = 254F;
            this.xrTableRow4.Name = "xrTableRow4";
            this.xrTableRow4.Weight = 1D;
            // 
            // xrcArticleHeader
            // 
            this.xrcArticleHeader.Dpi = 254F;
            this.xrcArticleHeader.Name = "xrcArticleHeader";
            this.xrcArticleHeader.Text = "Article";
            this.xrcArticleHeader.Weight = 0.6545454546646637D;
            // 
            // xrTableCell29
            // 
            this.xrTableCell29.Dpi = 254F;
            this.xrTableCell29.Name = "xrTableCell29";
            this.xrTableCell29.StylePriority.UseTextAlignment = false;
            xrSummary7.FormatString = "{0:N}";
            this.xrTableCell29.Summary = xrSummary7;
            this.xrTableCell29.Text = "Gross Amount";
            this.xrTableCell29.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell29.Weight = 0.2836363637555729D;
            // 
            // xrTableCell30
            // 
            this.xrTableCell30.Dpi = 254F;
            this.xrTableCell30.Name = "xrTableCell30";
            this.xrTableCell30.StylePriority.UseTextAlignment = false;
            xrSummary8.FormatString = "{0:N}";
            this.xrTableCell30.Summary = xrSummary8;
            this.xrTableCell30.Text = "Net Amount";
            this.xrTableCell30.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell30.Weight = 0.28363636387478225D;
            // 
            // xrcUOMHeader
            // 
            this.xrcUOMHeader.Dpi = 254F;
            this.xrcUOMHeader.Name = "xrcUOMHeader";
            this.xrcUOMHeader.StylePriority.UseTextAlignment = false;
            this.xrcUOMHeader.Text = "UOM";
            this.xrcUOMHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrcUOMHeader.Weight = 0.29454545502229157D;
            // 
            // xrTableCell32
            // 
            this.xrTableCell32.Dpi = 254F;
            this.xrTableCell32.Name = "xrTableCell32";
            this.xrTableCell32.StylePriority.UseTextAlignment = false;
            xrSummary9.FormatString = "{0:#.##}";
            this.xrTableCell32.Summary = xrSummary9;
            this.xrTableCell32.Text = "Pieces Sold";
            this.xrTableCell32.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell32.Weight = 0.1636363645900379D;
            // 
            // xrTableCell33
            // 
            this.xrTableCell33.Dpi = 254F;
            this.xrTableCell33.Name = "xrTableCell33";
            this.xrTableCell33.StylePriority.UseTextAlignment = false;
            this.xrTableCell33.Text = "Quantity Sold";
            this.xrTableCell33.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell33.Weight = 0.16363636554371241D;
            // 
            // xrTableCell34
            // 
            this.xrTableCell34.Dpi = 254F;
            this.xrTableCell34.Name = "xrTableCell34";
            this.xrTableCell34.StylePriority.UseTextAlignment = false;
            this.xrTableCell34.Text = "Average Price";
            this.xrTableCell34.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell34.Weight = 0.1963636401783337D;
            // 
            // xrTableCell35
            // 
            this.xrTableCell35.Dpi = 254F;
            this.xrTableCell35.Name = "xrTableCell35";
            this.xrTableCell35.StylePriority.UseTextAlignment = false;
            this.xrTableCell35.Text = "Discounted Amount";
            this.xrTableCell35.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell35.Weight = 0.24000000762939466D;
            this.xrTableCell35.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.xrTableCell35_BeforePrint);
            // 
            // xrTableCell36
            // 
            this.xrTableCell36.Dpi = 254F;
            this.xrTableCell36.Name = "xrTableCell36";
            this.xrTableCell36.StylePriority.UseTextAlignment = false;
            this.xrTableCell36.Text = "Average Discount";
            this.xrTableCell36.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell36.Weight = 0.19636363497647372D;
            this.xrTableCell36.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.xrTableCell36_BeforePrint);
            // 
            // xrTableCell37
            // 
            this.xrTableCell37.Dpi = 254F;
            this.xrTableCell37.Name = "xrTableCell37";
            this.xrTableCell37.StylePriority.UseTextAlignment = false;
            this.xrTableCell37.Text = "Reference Amount";
            this.xrTableCell37.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell37.Weight = 0.23999999722567453D;
            // 
            // xrTableCell38
            // 
            this.xrTableCell38.Dpi = 254F;
            this.xrTableCell38.Name = "xrTableCell38";
            this.xrTableCell38.StylePriority.UseTextAlignment = false;
            this.xrTableCell38.Text = "Ref %";
            this.xrTableCell38.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell38.Weight = 0.14181818459250747D;
            // 
            // xrTableCell39
            // 
            this.xrTableCell39.Dpi = 254F;
            this.xrTableCell39.Name = "xrTableCell39";
            this.xrTableCell39.StylePriority.UseTextAlignment = false;
            this.xrTableCell39.Text = "Tot %";
            this.xrTableCell39.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell39.Weight = 0.14181816794655513D;
            // 
            // pageFooterBand1
            // 
            this.pageFooterBand1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLine1,
            this.xrlPrintedBy,
            this.xrlVisibility,
            this.xrPageInfo1,
            this.xrPageInfo2});
            this.pageFooterBand1.Dpi = 254F;
            this.pageFooterBand1.HeightF = 110F;
            this.pageFooterBand1.Name = "pageFooterBand1";
            this.pageFooterBand1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.pageFooterBand1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLine1
            // 
            this.xrLine1.Dpi = 254F;
            this.xrLine1.LineWidth = 2F;
            this.xrLine1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLine1.Name = "xrLine1";
            this.xrLine1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xrLine1.SizeF = new System.Drawing.SizeF(2750F, 43F);
            this.xrLine1.StyleName = "SeparatorLine";
            // 
            // xrlPrintedBy
            // 
            this.xrlPrintedBy.Dpi = 254F;
            this.xrlPrintedBy.LocationFloat = new DevExpress.Utils.PointFloat(720F, 43F);
            this.xrlPrintedBy.Name = "xrlPrintedBy";
            this.xrlPrintedBy.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlPrintedBy.SizeF = new System.Drawing.SizeF(825F, 58F);
            this.xrlPrintedBy.StyleName = "PageFooter";
            this.xrlPrintedBy.Text = "Printed by";
            this.xrlPrintedBy.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlVisibility
            // 
            this.xrlVisibility.Dpi = 254F;
            this.xrlVisibility.LocationFloat = new DevExpress.Utils.PointFloat(1693F, 43F);
            this.xrlVisibility.Name = "xrlVisibility";
            this.xrlVisibility.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlVisibility.SizeF = new System.Drawing.SizeF(762F, 58F);
            this.xrlVisibility.StyleName = "PageFooter";
            this.xrlVisibility.Text = "Visibility";
            this.xrlVisibility.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrPageInfo1
            // 
            this.xrPageInfo1.Dpi = 254F;
            this.xrPageInfo1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 43F);
            this.xrPageInfo1.Name = "xrPageInfo1";
            this.xrPageInfo1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrPageInfo1.PageInfo = DevExpress.XtraPrinting.PageInfo.DateTime;
            this.xrPageInfo1.SizeF = new System.Drawing.SizeF(677F, 58F);
            this.xrPageInfo1.StyleName = "PageFooter";
            this.xrPageInfo1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrPageInfo1.TextFormatString = "{0:dddd, dd MMMM yyyy HH:mm}";
            // 
            // xrPageInfo2
            // 
            this.xrPageInfo2.Dpi = 254F;
            this.xrPageInfo2.LocationFloat = new DevExpress.Utils.PointFloat(2482F, 43F);
            this.xrPageInfo2.Name = "xrPageInfo2";
            this.xrPageInfo2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrPageInfo2.SizeF = new System.Drawing.SizeF(268F, 58F);
            this.xrPageInfo2.StyleName = "PageFooter";
            this.xrPageInfo2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrPageInfo2.TextFormatString = "Page {0} of {1}";
            // 
            // reportHeaderBand1
            // 
            this.reportHeaderBand1.Dpi = 254F;
            this.reportHeaderBand1.Expanded = false;
            this.reportHeaderBand1.HeightF = 0F;
            this.reportHeaderBand1.Name = "reportHeaderBand1";
            this.reportHeaderBand1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.reportHeaderBand1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLine3
            // 
            this.xrLine3.Dpi = 254F;
            this.xrLine3.LineWidth = 2F;
            this.xrLine3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 443.625F);
            this.xrLine3.Name = "xrLine3";
            this.xrLine3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xrLine3.SizeF = new System.Drawing.SizeF(2750F, 5F);
            this.xrLine3.StyleName = "SeparatorLine";
            // 
            // xrlTitle
            // 
            this.xrlTitle.Dpi = 254F;
            this.xrlTitle.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrlTitle.Name = "xrlTitle";
            this.xrlTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlTitle.SizeF = new System.Drawing.SizeF(1100F, 156.1042F);
            this.xrlTitle.StyleName = "Title";
            this.xrlTitle.Text = "Article Analysis";
            this.xrlTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // groupFooterBand
            // 
            this.groupFooterBand.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrtArticleFooter});
            this.groupFooterBand.Dpi = 254F;
            this.groupFooterBand.GroupUnion = DevExpress.XtraReports.UI.GroupFooterUnion.WithLastDetail;
            this.groupFooterBand.HeightF = 80F;
            this.groupFooterBand.Name = "groupFooterBand";
            this.groupFooterBand.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.groupFooterBand.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrtArticleFooter
            // 
            this.xrtArticleFooter.Dpi = 254F;
            this.xrtArticleFooter.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrtArticleFooter.Name = "xrtArticleFooter";
            this.xrtArticleFooter.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow3});
            this.xrtArticleFooter.SizeF = new System.Drawing.SizeF(2750F, 60.85418F);
            this.xrtArticleFooter.StyleName = "DetailFooter";
            // 
            // xrTableRow3
            // 
            this.xrTableRow3.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell16,
            this.xrcGrossAmountTotal,
            this.xrcNetAmountGroupTotal,
            this.xrcUOMFooter,
            this.xrcPiecesGroupTotal,
            this.xrTableCell21,
            this.xrcAveragePriceGroup,
            this.xrcGroupTotalDiscount,
            this.xrcAverageDiscountGroup,
            this.xrTableCell25,
            this.xrTableCell26,
            this.xrcAmountPercentGroup});
            this.xrTableRow3.Dpi = 254F;
            this.xrTableRow3.Name = "xrTableRow3";
            this.xrTableRow3.Weight = 1D;
            // 
            // xrTableCell16
            // 
            this.xrTableCell16.Dpi = 254F;
            this.xrTableCell16.Name = "xrTableCell16";
            this.xrTableCell16.Text = "Group Total";
            this.xrTableCell16.Weight = 0.6545455212484705D;
            // 
            // xrcGrossAmountTotal
            // 
            this.xrcGrossAmountTotal.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "articles_data.amount_sold")});
            this.xrcGrossAmountTotal.Dpi = 254F;
            this.xrcGrossAmountTotal.Name = "xrcGrossAmountTotal";
            this.xrcGrossAmountTotal.StylePriority.UseTextAlignment = false;
            xrSummary10.FormatString = "{0:N}";
            xrSummary10.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            this.xrcGrossAmountTotal.Summary = xrSummary10;
            this.xrcGrossAmountTotal.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrcGrossAmountTotal.Weight = 0.28363636375557294D;
            // 
            // xrcNetAmountGroupTotal
            // 
            this.xrcNetAmountGroupTotal.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "articles_data.amount_net")});
            this.xrcNetAmountGroupTotal.Dpi = 254F;
            this.xrcNetAmountGroupTotal.Name = "xrcNetAmountGroupTotal";
            this.xrcNetAmountGroupTotal.StylePriority.UseTextAlignment = false;
            xrSummary11.FormatString = "{0:N}";
            xrSummary11.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            this.xrcNetAmountGroupTotal.Summary = xrSummary11;
            this.xrcNetAmountGroupTotal.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrcNetAmountGroupTotal.Weight = 0.28363636387478225D;
            // 
            // xrcUOMFooter
            // 
            this.xrcUOMFooter.Dpi = 254F;
            this.xrcUOMFooter.Name = "xrcUOMFooter";
            this.xrcUOMFooter.Weight = 0.294545488314195D;
            // 
            // xrcPiecesGroupTotal
            // 
            this.xrcPiecesGroupTotal.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "articles_data.pieces_sold")});
            this.xrcPiecesGroupTotal.Dpi = 254F;
            this.xrcPiecesGroupTotal.Name = "xrcPiecesGroupTotal";
            this.xrcPiecesGroupTotal.StylePriority.UseTextAlignment = false;
            xrSummary12.FormatString = "{0:#.##}";
            xrSummary12.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            this.xrcPiecesGroupTotal.Summary = xrSummary12;
            this.xrcPiecesGroupTotal.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrcPiecesGroupTotal.Weight = 0.16363636459003794D;
            // 
            // xrTableCell21
            // 
            this.xrTableCell21.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "articles_data.quantity_sold")});
            this.xrTableCell21.Dpi = 254F;
            this.xrTableCell21.Name = "xrTableCell21";
            this.xrTableCell21.StylePriority.UseTextAlignment = false;
            xrSummary13.FormatString = "{0:0.000}";
            xrSummary13.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            this.xrTableCell21.Summary = xrSummary13;
            this.xrTableCell21.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell21.Weight = 0.16363636554371236D;
            // 
            // xrcAveragePriceGroup
            // 
            this.xrcAveragePriceGroup.Dpi = 254F;
            this.xrcAveragePriceGroup.Name = "xrcAveragePriceGroup";
            this.xrcAveragePriceGroup.StylePriority.UseTextAlignment = false;
            this.xrcAveragePriceGroup.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrcAveragePriceGroup.Weight = 0.1963636401783337D;
            this.xrcAveragePriceGroup.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.xrcAveragePriceGroup_BeforePrint);
            // 
            // xrcGroupTotalDiscount
            // 
            this.xrcGroupTotalDiscount.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "articles_data.amount_discounted")});
            this.xrcGroupTotalDiscount.Dpi = 254F;
            this.xrcGroupTotalDiscount.Name = "xrcGroupTotalDiscount";
            this.xrcGroupTotalDiscount.StylePriority.UseTextAlignment = false;
            xrSummary14.FormatString = "{0:N}";
            xrSummary14.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            this.xrcGroupTotalDiscount.Summary = xrSummary14;
            this.xrcGroupTotalDiscount.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrcGroupTotalDiscount.Weight = 0.23999972464821567D;
            this.xrcGroupTotalDiscount.SummaryCalculated += new DevExpress.XtraReports.UI.TextFormatEventHandler(this.xrcGroupTotalDiscount_SummaryCalculated);
            // 
            // xrcAverageDiscountGroup
            // 
            this.xrcAverageDiscountGroup.Dpi = 254F;
            this.xrcAverageDiscountGroup.Name = "xrcAverageDiscountGroup";
            this.xrcAverageDiscountGroup.StylePriority.UseTextAlignment = false;
            this.xrcAverageDiscountGroup.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrcAverageDiscountGroup.Weight = 0.19636363497647372D;
            this.xrcAverageDiscountGroup.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.xrcAverageDiscountGroup_BeforePrint);
            // 
            // xrTableCell25
            // 
            this.xrTableCell25.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "articles_data.reference_price")});
            this.xrTableCell25.Dpi = 254F;
            this.xrTableCell25.Name = "xrTableCell25";
            this.xrTableCell25.StylePriority.UseTextAlignment = false;
            xrSummary15.FormatString = "{0:N}";
            xrSummary15.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            this.xrTableCell25.Summary = xrSummary15;
            this.xrTableCell25.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell25.Weight = 0.2400002635609018D;
            // 
            // xrTableCell26
            // 
            this.xrTableCell26.Dpi = 254F;
            this.xrTableCell26.Name = "xrTableCell26";
            this.xrTableCell26.StylePriority.UseTextAlignment = false;
            this.xrTableCell26.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell26.Weight = 0.1418181762695316D;
            // 
            // xrcAmountPercentGroup
            // 
            this.xrcAmountPercentGroup.Dpi = 254F;
            this.xrcAmountPercentGroup.Name = "xrcAmountPercentGroup";
            this.xrcAmountPercentGroup.StylePriority.UseTextAlignment = false;
            this.xrcAmountPercentGroup.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrcAmountPercentGroup.Weight = 0.14181809303977247D;
            this.xrcAmountPercentGroup.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.xrcAmountPercentGroup_BeforePrint);
            // 
            // xrtArticleGrandTotal
            // 
            this.xrtArticleGrandTotal.Dpi = 254F;
            this.xrtArticleGrandTotal.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.xrtArticleGrandTotal.LocationFloat = new DevExpress.Utils.PointFloat(0.0002422333F, 0F);
            this.xrtArticleGrandTotal.Name = "xrtArticleGrandTotal";
            this.xrtArticleGrandTotal.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow2});
            this.xrtArticleGrandTotal.SizeF = new System.Drawing.SizeF(2750F, 60.85418F);
            this.xrtArticleGrandTotal.StyleName = "Footer3";
            this.xrtArticleGrandTotal.StylePriority.UseFont = false;
            // 
            // xrTableRow2
            // 
            this.xrTableRow2.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell15,
            this.xrcGrossAmountGrandTotal,
            this.xrcNetAmountGrandTotal,
            this.xrcUOMGrandTotal,
            this.xrcPiecesGrandTotal,
            this.xrTableCell10,
            this.xrcAveragePriceGrand,
            this.xrcGrandTotalDiscont,
            this.xrcAverageDiscountGrand,
            this.xrTableCell4,
            this.xrTableCell5,
            this.xrTableCell6});
            this.xrTableRow2.Dpi = 254F;
            this.xrTableRow2.Name = "xrTableRow2";
            this.xrTableRow2.Weight = 1D;
            // 
            // xrTableCell15
            // 
            this.xrTableCell15.Dpi = 254F;
            this.xrTableCell15.Font = new System.Drawing.Font("Calibri", 10.75F, System.Drawing.FontStyle.Bold);
            this.xrTableCell15.Name = "xrTableCell15";
            this.xrTableCell15.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 254F);
            this.xrTableCell15.StylePriority.UseFont = false;
            this.xrTableCell15.StylePriority.UsePadding = false;
            this.xrTableCell15.Text = "Grand Total";
            this.xrTableCell15.Weight = 0.6545454879565672D;
            this.xrTableCell15.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.xrTableCell15_BeforePrint);
            // 
            // xrcGrossAmountGrandTotal
            // 
            this.xrcGrossAmountGrandTotal.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "articles_data.amount_sold")});
            this.xrcGrossAmountGrandTotal.Dpi = 254F;
            this.xrcGrossAmountGrandTotal.Font = new System.Drawing.Font("Calibri", 10.75F, System.Drawing.FontStyle.Bold);
            this.xrcGrossAmountGrandTotal.Name = "xrcGrossAmountGrandTotal";
            this.xrcGrossAmountGrandTotal.StylePriority.UseFont = false;
            this.xrcGrossAmountGrandTotal.StylePriority.UseTextAlignment = false;
            xrSummary16.FormatString = "{0:N}";
            xrSummary16.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            this.xrcGrossAmountGrandTotal.Summary = xrSummary16;
            this.xrcGrossAmountGrandTotal.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrcGrossAmountGrandTotal.Weight = 0.283636363755573D;
            // 
            // xrcNetAmountGrandTotal
            // 
            this.xrcNetAmountGrandTotal.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "articles_data.amount_net")});
            this.xrcNetAmountGrandTotal.Dpi = 254F;
            this.xrcNetAmountGrandTotal.Font = new System.Drawing.Font("Calibri", 10.75F, System.Drawing.FontStyle.Bold);
            this.xrcNetAmountGrandTotal.Name = "xrcNetAmountGrandTotal";
            this.xrcNetAmountGrandTotal.StylePriority.UseFont = false;
            this.xrcNetAmountGrandTotal.StylePriority.UseTextAlignment = false;
            xrSummary17.FormatString = "{0:N}";
            xrSummary17.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            this.xrcNetAmountGrandTotal.Summary = xrSummary17;
            this.xrcNetAmountGrandTotal.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrcNetAmountGrandTotal.Weight = 0.28363636387478225D;
            // 
            // xrcUOMGrandTotal
            // 
            this.xrcUOMGrandTotal.Dpi = 254F;
            this.xrcUOMGrandTotal.Font = new System.Drawing.Font("Calibri", 10.75F, System.Drawing.FontStyle.Bold);
            this.xrcUOMGrandTotal.Name = "xrcUOMGrandTotal";
            this.xrcUOMGrandTotal.StylePriority.UseFont = false;
            this.xrcUOMGrandTotal.Weight = 0.29454538843848477D;
            // 
            // xrcPiecesGrandTotal
            // 
            this.xrcPiecesGrandTotal.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "articles_data.pieces_sold")});
            this.xrcPiecesGrandTotal.Dpi = 254F;
            this.xrcPiecesGrandTotal.Font = new System.Drawing.Font("Calibri", 10.75F, System.Drawing.FontStyle.Bold);
            this.xrcPiecesGrandTotal.Name = "xrcPiecesGrandTotal";
            this.xrcPiecesGrandTotal.StylePriority.UseFont = false;
            this.xrcPiecesGrandTotal.StylePriority.UseTextAlignment = false;
            xrSummary18.FormatString = "{0:#.##}";
            xrSummary18.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            this.xrcPiecesGrandTotal.Summary = xrSummary18;
            this.xrcPiecesGrandTotal.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrcPiecesGrandTotal.Weight = 0.16363636459003789D;
            // 
            // xrTableCell10
            // 
            this.xrTableCell10.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "articles_data.quantity_sold")});
            this.xrTableCell10.Dpi = 254F;
            this.xrTableCell10.Font = new System.Drawing.Font("Calibri", 10.75F, System.Drawing.FontStyle.Bold);
            this.xrTableCell10.Name = "xrTableCell10";
            this.xrTableCell10.StylePriority.UseFont = false;
            this.xrTableCell10.StylePriority.UseTextAlignment = false;
            xrSummary19.FormatString = "{0:0.000}";
            xrSummary19.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            this.xrTableCell10.Summary = xrSummary19;
            this.xrTableCell10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell10.Weight = 0.1636363655437124D;
            // 
            // xrcAveragePriceGrand
            // 
            this.xrcAveragePriceGrand.Dpi = 254F;
            this.xrcAveragePriceGrand.Font = new System.Drawing.Font("Calibri", 10.75F, System.Drawing.FontStyle.Bold);
            this.xrcAveragePriceGrand.Name = "xrcAveragePriceGrand";
            this.xrcAveragePriceGrand.StylePriority.UseFont = false;
            this.xrcAveragePriceGrand.StylePriority.UseTextAlignment = false;
            this.xrcAveragePriceGrand.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrcAveragePriceGrand.Weight = 0.1963636401783337D;
            this.xrcAveragePriceGrand.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.xrcAveragePriceGrand_BeforePrint);
            // 
            // xrcGrandTotalDiscont
            // 
            this.xrcGrandTotalDiscont.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "articles_data.amount_discounted")});
            this.xrcGrandTotalDiscont.Dpi = 254F;
            this.xrcGrandTotalDiscont.Font = new System.Drawing.Font("Calibri", 10.75F, System.Drawing.FontStyle.Bold);
            this.xrcGrandTotalDiscont.Name = "xrcGrandTotalDiscont";
            this.xrcGrandTotalDiscont.StylePriority.UseFont = false;
            this.xrcGrandTotalDiscont.StylePriority.UseTextAlignment = false;
            xrSummary20.FormatString = "{0:N}";
            xrSummary20.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            this.xrcGrandTotalDiscont.Summary = xrSummary20;
            this.xrcGrandTotalDiscont.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrcGrandTotalDiscont.Weight = 0.24000012415105657D;
            this.xrcGrandTotalDiscont.SummaryCalculated += new DevExpress.XtraReports.UI.TextFormatEventHandler(this.xrcGrandTotalDiscont_SummaryCalculated);
            // 
            // xrcAverageDiscountGrand
            // 
            this.xrcAverageDiscountGrand.Dpi = 254F;
            this.xrcAverageDiscountGrand.Font = new System.Drawing.Font("Calibri", 10.75F, System.Drawing.FontStyle.Bold);
            this.xrcAverageDiscountGrand.Name = "xrcAverageDiscountGrand";
            this.xrcAverageDiscountGrand.StylePriority.UseFont = false;
            this.xrcAverageDiscountGrand.StylePriority.UseTextAlignment = false;
            this.xrcAverageDiscountGrand.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrcAverageDiscountGrand.Weight = 0.19636363497647372D;
            this.xrcAverageDiscountGrand.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.xrcAverageDiscountGrand_BeforePrint);
            // 
            // xrTableCell4
            // 
            this.xrTableCell4.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "articles_data.reference_price")});
            this.xrTableCell4.Dpi = 254F;
            this.xrTableCell4.Font = new System.Drawing.Font("Calibri", 10.75F, System.Drawing.FontStyle.Bold);
            this.xrTableCell4.Name = "xrTableCell4";
            this.xrTableCell4.StylePriority.UseFont = false;
            this.xrTableCell4.StylePriority.UseTextAlignment = false;
            xrSummary21.FormatString = "{0:N}";
            xrSummary21.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            this.xrTableCell4.Summary = xrSummary21;
            this.xrTableCell4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell4.Weight = 0.23999999722567453D;
            // 
            // xrTableCell5
            // 
            this.xrTableCell5.Dpi = 254F;
            this.xrTableCell5.Font = new System.Drawing.Font("Calibri", 10.75F, System.Drawing.FontStyle.Bold);
            this.xrTableCell5.Name = "xrTableCell5";
            this.xrTableCell5.StylePriority.UseFont = false;
            this.xrTableCell5.StylePriority.UseTextAlignment = false;
            this.xrTableCell5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell5.Weight = 0.1418181762695316D;
            // 
            // xrTableCell6
            // 
            this.xrTableCell6.Dpi = 254F;
            this.xrTableCell6.Font = new System.Drawing.Font("Calibri", 10.75F, System.Drawing.FontStyle.Bold);
            this.xrTableCell6.Name = "xrTableCell6";
            this.xrTableCell6.StylePriority.UseFont = false;
            this.xrTableCell6.StylePriority.UseTextAlignment = false;
            this.xrTableCell6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell6.Weight = 0.14181809303977247D;
            // 
            // PageHeader
            // 
            this.PageHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLine3,
            this.xrpVariables,
            this.xpbLogo,
            this.xrlTitle});
            this.PageHeader.Dpi = 254F;
            this.PageHeader.HeightF = 455.1875F;
            this.PageHeader.Name = "PageHeader";
            this.PageHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.PageHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrpVariables
            // 
            this.xrpVariables.BackColor = System.Drawing.Color.Gainsboro;
            this.xrpVariables.BorderColor = System.Drawing.Color.Navy;
            this.xrpVariables.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrpVariables.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrlCurrency1,
            this.xrlCurrency,
            this.xrlIsVatIncludedInAmounts,
            this.xrlGroupBy,
            this.xrlUOMDetails,
            this.xrlIncludeNoTurnoverArticles,
            this.xrlReferenceDate,
            this.xrlCompany,
            this.xrlGroups,
            this.xrlVisibilityCriteria,
            this.xrlCustomer,
            this.xrlTimeFrame,
            this.xrlDateRange,
            this.xrlPrintArticles,
            this.xrlPricelevels,
            this.xrlOperators,
            this.xrlTills,
            this.xrlShops,
            this.xrlReferenceDateLbl,
            this.xrlIsVatIncludedInAmountsLbl,
            this.xrlCompanyLbl,
            this.xrlCustomerLbl,
            this.xrlUOMDetailsLbl,
            this.xrlGroupByLbl,
            this.xrlIncludeNoTurnoverArticlesLbl,
            this.xrlPrintArticlesLbl,
            this.xrlVisibilityCriteriaLbl,
            this.xrlPricelevelsLbl,
            this.xrlGroupsLbl,
            this.xrlTimeFrameLbl,
            this.xrlDateRangeLbl,
            this.xrlOperatorsLbl,
            this.xrlTillsLbl,
            this.xrlShopsLbl});
            this.xrpVariables.Dpi = 254F;
            this.xrpVariables.LocationFloat = new DevExpress.Utils.PointFloat(1100F, 0F);
            this.xrpVariables.Name = "xrpVariables";
            this.xrpVariables.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xrpVariables.SizeF = new System.Drawing.SizeF(1391F, 425F);
            this.xrpVariables.StyleName = "ParameterBox";
            // 
            // xrlIsVatIncludedInAmounts
            // 
            this.xrlIsVatIncludedInAmounts.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlIsVatIncludedInAmounts.Dpi = 254F;
            this.xrlIsVatIncludedInAmounts.LocationFloat = new DevExpress.Utils.PointFloat(1186.604F, 277.0001F);
            this.xrlIsVatIncludedInAmounts.Name = "xrlIsVatIncludedInAmounts";
            this.xrlIsVatIncludedInAmounts.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlIsVatIncludedInAmounts.SizeF = new System.Drawing.SizeF(192.812F, 45F);
            this.xrlIsVatIncludedInAmounts.StyleName = "ParameterValues";
            this.xrlIsVatIncludedInAmounts.StylePriority.UseBorders = false;
            this.xrlIsVatIncludedInAmounts.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlIsVatIncludedInAmounts.WordWrap = false;
            // 
            // xrlGroupBy
            // 
            this.xrlGroupBy.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlGroupBy.Dpi = 254F;
            this.xrlGroupBy.LocationFloat = new DevExpress.Utils.PointFloat(966.0002F, 95.99995F);
            this.xrlGroupBy.Name = "xrlGroupBy";
            this.xrlGroupBy.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlGroupBy.SizeF = new System.Drawing.SizeF(414.4167F, 45F);
            this.xrlGroupBy.StyleName = "ParameterValues";
            this.xrlGroupBy.StylePriority.UseBorders = false;
            this.xrlGroupBy.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlGroupBy.WordWrap = false;
            // 
            // xrlUOMDetails
            // 
            this.xrlUOMDetails.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlUOMDetails.Dpi = 254F;
            this.xrlUOMDetails.LocationFloat = new DevExpress.Utils.PointFloat(1186.604F, 142F);
            this.xrlUOMDetails.Name = "xrlUOMDetails";
            this.xrlUOMDetails.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlUOMDetails.SizeF = new System.Drawing.SizeF(192.8127F, 45F);
            this.xrlUOMDetails.StyleName = "ParameterValues";
            this.xrlUOMDetails.StylePriority.UseBorders = false;
            this.xrlUOMDetails.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlUOMDetails.WordWrap = false;
            // 
            // xrlIncludeNoTurnoverArticles
            // 
            this.xrlIncludeNoTurnoverArticles.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlIncludeNoTurnoverArticles.Dpi = 254F;
            this.xrlIncludeNoTurnoverArticles.LocationFloat = new DevExpress.Utils.PointFloat(1186.604F, 187F);
            this.xrlIncludeNoTurnoverArticles.Name = "xrlIncludeNoTurnoverArticles";
            this.xrlIncludeNoTurnoverArticles.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlIncludeNoTurnoverArticles.SizeF = new System.Drawing.SizeF(192.8127F, 45F);
            this.xrlIncludeNoTurnoverArticles.StyleName = "ParameterValues";
            this.xrlIncludeNoTurnoverArticles.StylePriority.UseBorders = false;
            this.xrlIncludeNoTurnoverArticles.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlIncludeNoTurnoverArticles.WordWrap = false;
            // 
            // xrlReferenceDate
            // 
            this.xrlReferenceDate.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlReferenceDate.Dpi = 254F;
            this.xrlReferenceDate.LocationFloat = new DevExpress.Utils.PointFloat(1002.271F, 232F);
            this.xrlReferenceDate.Name = "xrlReferenceDate";
            this.xrlReferenceDate.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlReferenceDate.SizeF = new System.Drawing.SizeF(378.1465F, 45.00003F);
            this.xrlReferenceDate.StyleName = "ParameterValues";
            this.xrlReferenceDate.StylePriority.UseBorders = false;
            this.xrlReferenceDate.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlReferenceDate.WordWrap = false;
            // 
            // xrlCompany
            // 
            this.xrlCompany.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlCompany.Dpi = 254F;
            this.xrlCompany.LocationFloat = new DevExpress.Utils.PointFloat(894.5627F, 322.0001F);
            this.xrlCompany.Name = "xrlCompany";
            this.xrlCompany.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlCompany.SizeF = new System.Drawing.SizeF(485.8542F, 45F);
            this.xrlCompany.StyleName = "ParameterValues";
            this.xrlCompany.StylePriority.UseBorders = false;
            this.xrlCompany.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlCompany.WordWrap = false;
            // 
            // xrlGroups
            // 
            this.xrlGroups.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlGroups.Dpi = 254F;
            this.xrlGroups.LocationFloat = new DevExpress.Utils.PointFloat(966.0002F, 5.999997F);
            this.xrlGroups.Name = "xrlGroups";
            this.xrlGroups.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlGroups.SizeF = new System.Drawing.SizeF(413.4167F, 45F);
            this.xrlGroups.StyleName = "ParameterValues";
            this.xrlGroups.StylePriority.UseBorders = false;
            this.xrlGroups.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlVisibilityCriteria
            // 
            this.xrlVisibilityCriteria.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlVisibilityCriteria.Dpi = 254F;
            this.xrlVisibilityCriteria.LocationFloat = new DevExpress.Utils.PointFloat(318.1461F, 367F);
            this.xrlVisibilityCriteria.Name = "xrlVisibilityCriteria";
            this.xrlVisibilityCriteria.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlVisibilityCriteria.SizeF = new System.Drawing.SizeF(358.854F, 45F);
            this.xrlVisibilityCriteria.StyleName = "ParameterValues";
            this.xrlVisibilityCriteria.StylePriority.UseBorders = false;
            this.xrlVisibilityCriteria.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlVisibilityCriteria.WordWrap = false;
            // 
            // xrlCustomer
            // 
            this.xrlCustomer.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlCustomer.Dpi = 254F;
            this.xrlCustomer.LocationFloat = new DevExpress.Utils.PointFloat(318.1461F, 322F);
            this.xrlCustomer.Name = "xrlCustomer";
            this.xrlCustomer.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlCustomer.SizeF = new System.Drawing.SizeF(358.5623F, 45F);
            this.xrlCustomer.StyleName = "ParameterValues";
            this.xrlCustomer.StylePriority.UseBorders = false;
            this.xrlCustomer.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlCustomer.WordWrap = false;
            // 
            // xrlTimeFrame
            // 
            this.xrlTimeFrame.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlTimeFrame.Dpi = 254F;
            this.xrlTimeFrame.LocationFloat = new DevExpress.Utils.PointFloat(318.1461F, 277.0001F);
            this.xrlTimeFrame.Name = "xrlTimeFrame";
            this.xrlTimeFrame.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlTimeFrame.SizeF = new System.Drawing.SizeF(358.7083F, 45F);
            this.xrlTimeFrame.StyleName = "ParameterValues";
            this.xrlTimeFrame.StylePriority.UseBorders = false;
            this.xrlTimeFrame.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlTimeFrame.WordWrap = false;
            // 
            // xrlDateRange
            // 
            this.xrlDateRange.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlDateRange.Dpi = 254F;
            this.xrlDateRange.LocationFloat = new DevExpress.Utils.PointFloat(318.1461F, 232F);
            this.xrlDateRange.Name = "xrlDateRange";
            this.xrlDateRange.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlDateRange.SizeF = new System.Drawing.SizeF(358.5623F, 45.00003F);
            this.xrlDateRange.StyleName = "ParameterValues";
            this.xrlDateRange.StylePriority.UseBorders = false;
            this.xrlDateRange.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlDateRange.WordWrap = false;
            // 
            // xrlPrintArticles
            // 
            this.xrlPrintArticles.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlPrintArticles.Dpi = 254F;
            this.xrlPrintArticles.LocationFloat = new DevExpress.Utils.PointFloat(318.146F, 187F);
            this.xrlPrintArticles.Name = "xrlPrintArticles";
            this.xrlPrintArticles.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlPrintArticles.SizeF = new System.Drawing.SizeF(358.7081F, 45F);
            this.xrlPrintArticles.StyleName = "ParameterValues";
            this.xrlPrintArticles.StylePriority.UseBorders = false;
            this.xrlPrintArticles.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlPrintArticles.WordWrap = false;
            // 
            // xrlPricelevels
            // 
            this.xrlPricelevels.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlPricelevels.Dpi = 254F;
            this.xrlPricelevels.LocationFloat = new DevExpress.Utils.PointFloat(318.146F, 142.0001F);
            this.xrlPricelevels.Name = "xrlPricelevels";
            this.xrlPricelevels.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlPricelevels.SizeF = new System.Drawing.SizeF(358.708F, 45F);
            this.xrlPricelevels.StyleName = "ParameterValues";
            this.xrlPricelevels.StylePriority.UseBorders = false;
            this.xrlPricelevels.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlOperators
            // 
            this.xrlOperators.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlOperators.Dpi = 254F;
            this.xrlOperators.LocationFloat = new DevExpress.Utils.PointFloat(318.1458F, 95.99995F);
            this.xrlOperators.Name = "xrlOperators";
            this.xrlOperators.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlOperators.SizeF = new System.Drawing.SizeF(358.8542F, 45F);
            this.xrlOperators.StyleName = "ParameterValues";
            this.xrlOperators.StylePriority.UseBorders = false;
            this.xrlOperators.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlTills
            // 
            this.xrlTills.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlTills.Dpi = 254F;
            this.xrlTills.LocationFloat = new DevExpress.Utils.PointFloat(318.1461F, 50.99995F);
            this.xrlTills.Name = "xrlTills";
            this.xrlTills.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlTills.SizeF = new System.Drawing.SizeF(358.708F, 45F);
            this.xrlTills.StyleName = "ParameterValues";
            this.xrlTills.StylePriority.UseBorders = false;
            this.xrlTills.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlShops
            // 
            this.xrlShops.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlShops.Dpi = 254F;
            this.xrlShops.LocationFloat = new DevExpress.Utils.PointFloat(318.1461F, 5.999997F);
            this.xrlShops.Name = "xrlShops";
            this.xrlShops.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlShops.SizeF = new System.Drawing.SizeF(358.854F, 45F);
            this.xrlShops.StyleName = "ParameterValues";
            this.xrlShops.StylePriority.UseBorders = false;
            this.xrlShops.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlReferenceDateLbl
            // 
            this.xrlReferenceDateLbl.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlReferenceDateLbl.CanGrow = false;
            this.xrlReferenceDateLbl.Dpi = 254F;
            this.xrlReferenceDateLbl.LocationFloat = new DevExpress.Utils.PointFloat(677F, 232F);
            this.xrlReferenceDateLbl.Name = "xrlReferenceDateLbl";
            this.xrlReferenceDateLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlReferenceDateLbl.SizeF = new System.Drawing.SizeF(325.2705F, 45.00003F);
            this.xrlReferenceDateLbl.StyleName = "ParameterLabels";
            this.xrlReferenceDateLbl.StylePriority.UseBorders = false;
            this.xrlReferenceDateLbl.Text = "Reference Date :";
            this.xrlReferenceDateLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlReferenceDateLbl.WordWrap = false;
            // 
            // xrlIsVatIncludedInAmountsLbl
            // 
            this.xrlIsVatIncludedInAmountsLbl.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlIsVatIncludedInAmountsLbl.Dpi = 254F;
            this.xrlIsVatIncludedInAmountsLbl.LocationFloat = new DevExpress.Utils.PointFloat(677F, 277F);
            this.xrlIsVatIncludedInAmountsLbl.Name = "xrlIsVatIncludedInAmountsLbl";
            this.xrlIsVatIncludedInAmountsLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlIsVatIncludedInAmountsLbl.SizeF = new System.Drawing.SizeF(509.6045F, 45F);
            this.xrlIsVatIncludedInAmountsLbl.StyleName = "ParameterLabels";
            this.xrlIsVatIncludedInAmountsLbl.StylePriority.UseBorders = false;
            this.xrlIsVatIncludedInAmountsLbl.Text = "Is VAT included in amounts :";
            this.xrlIsVatIncludedInAmountsLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlIsVatIncludedInAmountsLbl.WordWrap = false;
            // 
            // xrlCompanyLbl
            // 
            this.xrlCompanyLbl.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlCompanyLbl.CanGrow = false;
            this.xrlCompanyLbl.Dpi = 254F;
            this.xrlCompanyLbl.LocationFloat = new DevExpress.Utils.PointFloat(677F, 322.0001F);
            this.xrlCompanyLbl.Name = "xrlCompanyLbl";
            this.xrlCompanyLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlCompanyLbl.SizeF = new System.Drawing.SizeF(217.5626F, 45F);
            this.xrlCompanyLbl.StyleName = "ParameterLabels";
            this.xrlCompanyLbl.StylePriority.UseBorders = false;
            this.xrlCompanyLbl.Text = "Company :";
            this.xrlCompanyLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlCompanyLbl.WordWrap = false;
            // 
            // xrlCustomerLbl
            // 
            this.xrlCustomerLbl.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlCustomerLbl.CanGrow = false;
            this.xrlCustomerLbl.Dpi = 254F;
            this.xrlCustomerLbl.LocationFloat = new DevExpress.Utils.PointFloat(6.000122F, 322F);
            this.xrlCustomerLbl.Name = "xrlCustomerLbl";
            this.xrlCustomerLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlCustomerLbl.SizeF = new System.Drawing.SizeF(312.1462F, 45F);
            this.xrlCustomerLbl.StyleName = "ParameterLabels";
            this.xrlCustomerLbl.StylePriority.UseBorders = false;
            this.xrlCustomerLbl.Text = "Customer :";
            this.xrlCustomerLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlCustomerLbl.WordWrap = false;
            // 
            // xrlUOMDetailsLbl
            // 
            this.xrlUOMDetailsLbl.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlUOMDetailsLbl.Dpi = 254F;
            this.xrlUOMDetailsLbl.LocationFloat = new DevExpress.Utils.PointFloat(677F, 142.0001F);
            this.xrlUOMDetailsLbl.Name = "xrlUOMDetailsLbl";
            this.xrlUOMDetailsLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlUOMDetailsLbl.SizeF = new System.Drawing.SizeF(509.6045F, 45F);
            this.xrlUOMDetailsLbl.StyleName = "ParameterLabels";
            this.xrlUOMDetailsLbl.StylePriority.UseBorders = false;
            this.xrlUOMDetailsLbl.Text = "Show unit of measure :";
            this.xrlUOMDetailsLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlUOMDetailsLbl.WordWrap = false;
            // 
            // xrlGroupByLbl
            // 
            this.xrlGroupByLbl.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlGroupByLbl.Dpi = 254F;
            this.xrlGroupByLbl.LocationFloat = new DevExpress.Utils.PointFloat(677F, 95.99995F);
            this.xrlGroupByLbl.Name = "xrlGroupByLbl";
            this.xrlGroupByLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlGroupByLbl.SizeF = new System.Drawing.SizeF(289.0002F, 45F);
            this.xrlGroupByLbl.StyleName = "ParameterLabels";
            this.xrlGroupByLbl.StylePriority.UseBorders = false;
            this.xrlGroupByLbl.Text = "Group by :";
            this.xrlGroupByLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlGroupByLbl.WordWrap = false;
            // 
            // xrlIncludeNoTurnoverArticlesLbl
            // 
            this.xrlIncludeNoTurnoverArticlesLbl.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlIncludeNoTurnoverArticlesLbl.Dpi = 254F;
            this.xrlIncludeNoTurnoverArticlesLbl.LocationFloat = new DevExpress.Utils.PointFloat(677F, 187F);
            this.xrlIncludeNoTurnoverArticlesLbl.Name = "xrlIncludeNoTurnoverArticlesLbl";
            this.xrlIncludeNoTurnoverArticlesLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlIncludeNoTurnoverArticlesLbl.SizeF = new System.Drawing.SizeF(509.6045F, 45F);
            this.xrlIncludeNoTurnoverArticlesLbl.StyleName = "ParameterLabels";
            this.xrlIncludeNoTurnoverArticlesLbl.StylePriority.UseBorders = false;
            this.xrlIncludeNoTurnoverArticlesLbl.Text = "Include no turnover articles :";
            this.xrlIncludeNoTurnoverArticlesLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlIncludeNoTurnoverArticlesLbl.WordWrap = false;
            // 
            // xrlPrintArticlesLbl
            // 
            this.xrlPrintArticlesLbl.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlPrintArticlesLbl.Dpi = 254F;
            this.xrlPrintArticlesLbl.LocationFloat = new DevExpress.Utils.PointFloat(6.000122F, 187F);
            this.xrlPrintArticlesLbl.Name = "xrlPrintArticlesLbl";
            this.xrlPrintArticlesLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlPrintArticlesLbl.SizeF = new System.Drawing.SizeF(312.1459F, 45F);
            this.xrlPrintArticlesLbl.StyleName = "ParameterLabels";
            this.xrlPrintArticlesLbl.StylePriority.UseBorders = false;
            this.xrlPrintArticlesLbl.Text = "Print articles :";
            this.xrlPrintArticlesLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlPrintArticlesLbl.WordWrap = false;
            // 
            // xrlVisibilityCriteriaLbl
            // 
            this.xrlVisibilityCriteriaLbl.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlVisibilityCriteriaLbl.Dpi = 254F;
            this.xrlVisibilityCriteriaLbl.LocationFloat = new DevExpress.Utils.PointFloat(7F, 367F);
            this.xrlVisibilityCriteriaLbl.Name = "xrlVisibilityCriteriaLbl";
            this.xrlVisibilityCriteriaLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlVisibilityCriteriaLbl.SizeF = new System.Drawing.SizeF(311.1462F, 45F);
            this.xrlVisibilityCriteriaLbl.StyleName = "ParameterLabels";
            this.xrlVisibilityCriteriaLbl.StylePriority.UseBorders = false;
            this.xrlVisibilityCriteriaLbl.Text = "Visibility :";
            this.xrlVisibilityCriteriaLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlVisibilityCriteriaLbl.WordWrap = false;
            // 
            // xrlPricelevelsLbl
            // 
            this.xrlPricelevelsLbl.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlPricelevelsLbl.Dpi = 254F;
            this.xrlPricelevelsLbl.LocationFloat = new DevExpress.Utils.PointFloat(6.000122F, 142F);
            this.xrlPricelevelsLbl.Name = "xrlPricelevelsLbl";
            this.xrlPricelevelsLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlPricelevelsLbl.SizeF = new System.Drawing.SizeF(312.146F, 45F);
            this.xrlPricelevelsLbl.StyleName = "ParameterLabels";
            this.xrlPricelevelsLbl.StylePriority.UseBorders = false;
            this.xrlPricelevelsLbl.Text = "Pricelevels :";
            this.xrlPricelevelsLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlGroupsLbl
            // 
            this.xrlGroupsLbl.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlGroupsLbl.Dpi = 254F;
            this.xrlGroupsLbl.LocationFloat = new DevExpress.Utils.PointFloat(677F, 5.999997F);
            this.xrlGroupsLbl.Name = "xrlGroupsLbl";
            this.xrlGroupsLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlGroupsLbl.SizeF = new System.Drawing.SizeF(289.0002F, 45F);
            this.xrlGroupsLbl.StyleName = "ParameterLabels";
            this.xrlGroupsLbl.StylePriority.UseBorders = false;
            this.xrlGroupsLbl.Text = "Groups :";
            this.xrlGroupsLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlTimeFrameLbl
            // 
            this.xrlTimeFrameLbl.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlTimeFrameLbl.Dpi = 254F;
            this.xrlTimeFrameLbl.LocationFloat = new DevExpress.Utils.PointFloat(6.000122F, 277F);
            this.xrlTimeFrameLbl.Name = "xrlTimeFrameLbl";
            this.xrlTimeFrameLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlTimeFrameLbl.SizeF = new System.Drawing.SizeF(312.1461F, 45F);
            this.xrlTimeFrameLbl.StyleName = "ParameterLabels";
            this.xrlTimeFrameLbl.StylePriority.UseBorders = false;
            this.xrlTimeFrameLbl.Text = "Time frame :";
            this.xrlTimeFrameLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlTimeFrameLbl.WordWrap = false;
            // 
            // xrlDateRangeLbl
            // 
            this.xrlDateRangeLbl.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlDateRangeLbl.Dpi = 254F;
            this.xrlDateRangeLbl.LocationFloat = new DevExpress.Utils.PointFloat(6.000122F, 232F);
            this.xrlDateRangeLbl.Name = "xrlDateRangeLbl";
            this.xrlDateRangeLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlDateRangeLbl.SizeF = new System.Drawing.SizeF(312.1461F, 45.00003F);
            this.xrlDateRangeLbl.StyleName = "ParameterLabels";
            this.xrlDateRangeLbl.StylePriority.UseBorders = false;
            this.xrlDateRangeLbl.Text = "Date range :";
            this.xrlDateRangeLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlDateRangeLbl.WordWrap = false;
            // 
            // xrlOperatorsLbl
            // 
            this.xrlOperatorsLbl.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlOperatorsLbl.Dpi = 254F;
            this.xrlOperatorsLbl.LocationFloat = new DevExpress.Utils.PointFloat(6.000122F, 95.99999F);
            this.xrlOperatorsLbl.Name = "xrlOperatorsLbl";
            this.xrlOperatorsLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlOperatorsLbl.SizeF = new System.Drawing.SizeF(312.146F, 45.00001F);
            this.xrlOperatorsLbl.StyleName = "ParameterLabels";
            this.xrlOperatorsLbl.StylePriority.UseBorders = false;
            this.xrlOperatorsLbl.Text = "Operators :";
            this.xrlOperatorsLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlTillsLbl
            // 
            this.xrlTillsLbl.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlTillsLbl.Dpi = 254F;
            this.xrlTillsLbl.LocationFloat = new DevExpress.Utils.PointFloat(6.000122F, 51F);
            this.xrlTillsLbl.Name = "xrlTillsLbl";
            this.xrlTillsLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlTillsLbl.SizeF = new System.Drawing.SizeF(312.1456F, 45F);
            this.xrlTillsLbl.StyleName = "ParameterLabels";
            this.xrlTillsLbl.StylePriority.UseBorders = false;
            this.xrlTillsLbl.Text = "Tills :";
            this.xrlTillsLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlShopsLbl
            // 
            this.xrlShopsLbl.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlShopsLbl.Dpi = 254F;
            this.xrlShopsLbl.LocationFloat = new DevExpress.Utils.PointFloat(6.000122F, 5.999997F);
            this.xrlShopsLbl.Name = "xrlShopsLbl";
            this.xrlShopsLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlShopsLbl.SizeF = new System.Drawing.SizeF(312.146F, 45F);
            this.xrlShopsLbl.StyleName = "ParameterLabels";
            this.xrlShopsLbl.StylePriority.UseBorders = false;
            this.xrlShopsLbl.Text = "Shops :";
            this.xrlShopsLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xpbLogo
            // 
            this.xpbLogo.Dpi = 254F;
            this.xpbLogo.LocationFloat = new DevExpress.Utils.PointFloat(2496F, 0F);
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
            this.DetailHeader.BackColor = System.Drawing.Color.FromArgb(221, 217, 196);
            this.DetailHeader.BorderColor = System.Drawing.Color.FromArgb(166, 166, 166);
            this.DetailHeader.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.DetailHeader.BorderWidth = 1F;
            this.DetailHeader.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.DetailHeader.ForeColor = System.Drawing.Color.Black;
            this.DetailHeader.Name = "DetailHeader";
            this.DetailHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.DetailHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // DetailEven
            // 
            this.DetailEven.BackColor = System.Drawing.Color.White;
            this.DetailEven.BorderColor = System.Drawing.Color.FromArgb(166, 166, 166);
            this.DetailEven.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.DetailEven.BorderWidth = 1F;
            this.DetailEven.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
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
            this.Title.Font = new System.Drawing.Font("Calibri", 36F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.Title.ForeColor = System.Drawing.Color.FromArgb(234, 0, 0);
            this.Title.Name = "Title";
            // 
            // DetailOdd
            // 
            this.DetailOdd.BackColor = System.Drawing.Color.FromArgb(236, 236, 236);
            this.DetailOdd.BorderColor = System.Drawing.Color.FromArgb(166, 166, 166);
            this.DetailOdd.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.DetailOdd.BorderWidth = 1F;
            this.DetailOdd.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.DetailOdd.ForeColor = System.Drawing.Color.Black;
            this.DetailOdd.Name = "DetailOdd";
            this.DetailOdd.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.DetailOdd.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // PageFooter
            // 
            this.PageFooter.BackColor = System.Drawing.Color.Transparent;
            this.PageFooter.BorderColor = System.Drawing.SystemColors.ControlText;
            this.PageFooter.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.PageFooter.BorderWidth = 1F;
            this.PageFooter.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.PageFooter.ForeColor = System.Drawing.Color.FromArgb(15, 36, 92);
            this.PageFooter.Name = "PageFooter";
            // 
            // ParameterValues
            // 
            this.ParameterValues.BackColor = System.Drawing.Color.Transparent;
            this.ParameterValues.BorderColor = System.Drawing.SystemColors.ControlText;
            this.ParameterValues.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.ParameterValues.BorderWidth = 1F;
            this.ParameterValues.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.ParameterValues.ForeColor = System.Drawing.Color.Black;
            this.ParameterValues.Name = "ParameterValues";
            this.ParameterValues.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // ParameterBox
            // 
            this.ParameterBox.BackColor = System.Drawing.Color.FromArgb(238, 236, 226);
            this.ParameterBox.BorderColor = System.Drawing.Color.FromArgb(166, 166, 166);
            this.ParameterBox.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.ParameterBox.BorderWidth = 2F;
            this.ParameterBox.Name = "ParameterBox";
            // 
            // ParameterLabels
            // 
            this.ParameterLabels.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.ParameterLabels.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ParameterLabels.ForeColor = System.Drawing.Color.Black;
            this.ParameterLabels.Name = "ParameterLabels";
            this.ParameterLabels.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 254F);
            this.ParameterLabels.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // SeparatorLine
            // 
            this.SeparatorLine.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.SeparatorLine.BorderWidth = 2F;
            this.SeparatorLine.ForeColor = System.Drawing.Color.FromArgb(36, 64, 98);
            this.SeparatorLine.Name = "SeparatorLine";
            // 
            // DetailFooter
            // 
            this.DetailFooter.BackColor = System.Drawing.Color.FromArgb(221, 217, 196);
            this.DetailFooter.BorderColor = System.Drawing.Color.FromArgb(166, 166, 166);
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
            this.Header1.BackColor = System.Drawing.Color.FromArgb(36, 64, 98);
            this.Header1.Font = new System.Drawing.Font("Calibri", 17.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.Header1.ForeColor = System.Drawing.Color.White;
            this.Header1.Name = "Header1";
            this.Header1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Footer1
            // 
            this.Footer1.BackColor = System.Drawing.Color.FromArgb(36, 64, 98);
            this.Footer1.Font = new System.Drawing.Font("Calibri", 17.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.Footer1.ForeColor = System.Drawing.Color.White;
            this.Footer1.Name = "Footer1";
            this.Footer1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Header2
            // 
            this.Header2.BackColor = System.Drawing.Color.FromArgb(54, 96, 146);
            this.Header2.Font = new System.Drawing.Font("Calibri", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.Header2.ForeColor = System.Drawing.Color.White;
            this.Header2.Name = "Header2";
            this.Header2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Header3
            // 
            this.Header3.BackColor = System.Drawing.Color.FromArgb(83, 141, 213);
            this.Header3.Font = new System.Drawing.Font("Calibri", 12.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.Header3.ForeColor = System.Drawing.Color.White;
            this.Header3.Name = "Header3";
            this.Header3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Header4
            // 
            this.Header4.BackColor = System.Drawing.Color.FromArgb(147, 184, 229);
            this.Header4.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.Header4.ForeColor = System.Drawing.Color.Black;
            this.Header4.Name = "Header4";
            this.Header4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Footer4
            // 
            this.Footer4.BackColor = System.Drawing.Color.FromArgb(147, 184, 229);
            this.Footer4.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.Footer4.Name = "Footer4";
            this.Footer4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Footer3
            // 
            this.Footer3.BackColor = System.Drawing.Color.FromArgb(83, 141, 213);
            this.Footer3.Font = new System.Drawing.Font("Calibri", 12.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.Footer3.ForeColor = System.Drawing.Color.White;
            this.Footer3.Name = "Footer3";
            this.Footer3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Footer2
            // 
            this.Footer2.BackColor = System.Drawing.Color.FromArgb(54, 96, 146);
            this.Footer2.Font = new System.Drawing.Font("Calibri", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.Footer2.ForeColor = System.Drawing.Color.White;
            this.Footer2.Name = "Footer2";
            this.Footer2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // articleAnalysisDataset1
            // 
            this.articleAnalysisDataset1.DataSetName = "ArticleAnalysisDataset";
            this.articleAnalysisDataset1.Locale = new System.Globalization.CultureInfo("en-US");
            this.articleAnalysisDataset1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // GroupHeader1
            // 
            this.GroupHeader1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrTable2});
            this.GroupHeader1.Dpi = 254F;
            this.GroupHeader1.GroupFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("causal_type", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            this.GroupHeader1.HeightF = 89.95834F;
            this.GroupHeader1.Level = 2;
            this.GroupHeader1.Name = "GroupHeader1";
            // 
            // xrTable2
            // 
            this.xrTable2.Dpi = 254F;
            this.xrTable2.LocationFloat = new DevExpress.Utils.PointFloat(0.0002422333F, 13.22917F);
            this.xrTable2.Name = "xrTable2";
            this.xrTable2.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow6});
            this.xrTable2.SizeF = new System.Drawing.SizeF(2750F, 76.72917F);
            this.xrTable2.StyleName = "Header1";
            this.xrTable2.StylePriority.UseFont = false;
            this.xrTable2.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.xrTable1_BeforePrint);
            // 
            // xrTableRow6
            // 
            this.xrTableRow6.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell12,
            this.xrCausalType,
            this.xrCausalDescription});
            this.xrTableRow6.Dpi = 254F;
            this.xrTableRow6.Name = "xrTableRow6";
            this.xrTableRow6.Weight = 1D;
            // 
            // xrTableCell12
            // 
            this.xrTableCell12.Dpi = 254F;
            this.xrTableCell12.Name = "xrTableCell12";
            this.xrTableCell12.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 254F);
            this.xrTableCell12.StylePriority.UsePadding = false;
            this.xrTableCell12.Text = "Causal";
            this.xrTableCell12.Weight = 0.27272700361771984D;
            // 
            // xrCausalType
            // 
            this.xrCausalType.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "articles_data.causal_type")});
            this.xrCausalType.Dpi = 254F;
            this.xrCausalType.Name = "xrCausalType";
            this.xrCausalType.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 254F);
            this.xrCausalType.StylePriority.UsePadding = false;
            this.xrCausalType.Weight = 0.32727272865989D;
            // 
            // xrCausalDescription
            // 
            this.xrCausalDescription.Dpi = 254F;
            this.xrCausalDescription.Name = "xrCausalDescription";
            this.xrCausalDescription.Weight = 2.40000026772239D;
            // 
            // GroupFooter1
            // 
            this.GroupFooter1.Dpi = 254F;
            this.GroupFooter1.HeightF = 0F;
            this.GroupFooter1.Level = 1;
            this.GroupFooter1.Name = "GroupFooter1";
            // 
            // GroupFooter2
            // 
            this.GroupFooter2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrtArticleGrandTotal});
            this.GroupFooter2.Dpi = 254F;
            this.GroupFooter2.GroupUnion = DevExpress.XtraReports.UI.GroupFooterUnion.WithLastDetail;
            this.GroupFooter2.HeightF = 60.85418F;
            this.GroupFooter2.Level = 2;
            this.GroupFooter2.Name = "GroupFooter2";
            // 
            // GroupHeader2
            // 
            this.GroupHeader2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrTable3});
            this.GroupHeader2.Dpi = 254F;
            this.GroupHeader2.Expanded = false;
            this.GroupHeader2.GroupFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("card_num", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            this.GroupHeader2.HeightF = 89.95917F;
            this.GroupHeader2.Level = 3;
            this.GroupHeader2.Name = "GroupHeader2";
            this.GroupHeader2.PageBreak = DevExpress.XtraReports.UI.PageBreak.BeforeBand;
            this.GroupHeader2.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.GroupHeader2_BeforePrint);
            // 
            // xrTable3
            // 
            this.xrTable3.Dpi = 254F;
            this.xrTable3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrTable3.Name = "xrTable3";
            this.xrTable3.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow7});
            this.xrTable3.SizeF = new System.Drawing.SizeF(2750F, 76.73F);
            this.xrTable3.StyleName = "Header1";
            this.xrTable3.StylePriority.UseFont = false;
            // 
            // xrTableRow7
            // 
            this.xrTableRow7.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell7,
            this.xrTableCell9,
            this.xrTableCell8});
            this.xrTableRow7.Dpi = 254F;
            this.xrTableRow7.Name = "xrTableRow7";
            this.xrTableRow7.Weight = 1D;
            // 
            // xrTableCell7
            // 
            this.xrTableCell7.Dpi = 254F;
            this.xrTableCell7.Name = "xrTableCell7";
            this.xrTableCell7.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 254F);
            this.xrTableCell7.StylePriority.UsePadding = false;
            this.xrTableCell7.Text = "Customer";
            this.xrTableCell7.Weight = 0.5999999964894934D;
            // 
            // xrTableCell9
            // 
            this.xrTableCell9.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "articles_data.card_num")});
            this.xrTableCell9.Dpi = 254F;
            this.xrTableCell9.Name = "xrTableCell9";
            this.xrTableCell9.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 254F);
            this.xrTableCell9.StylePriority.UsePadding = false;
            this.xrTableCell9.Weight = 0.5999999989662755D;
            // 
            // xrTableCell8
            // 
            this.xrTableCell8.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "articles_data.customer_description")});
            this.xrTableCell8.Dpi = 254F;
            this.xrTableCell8.Name = "xrTableCell8";
            this.xrTableCell8.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 254F);
            this.xrTableCell8.StylePriority.UsePadding = false;
            this.xrTableCell8.Weight = 1.7999999952476382D;
            this.xrTableCell8.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.xrTableCell_BeforePrint);
            // 
            // group_code_num
            // 
            this.group_code_num.DataMember = "articles_data";
            this.group_code_num.FieldType = DevExpress.XtraReports.UI.FieldType.Decimal;
            this.group_code_num.Name = "group_code_num";
            this.group_code_num.GetValue += new DevExpress.XtraReports.UI.GetValueEventHandler(this.group_code_num_GetValue);
            // 
            // xrlCurrency1
            // 
            this.xrlCurrency1.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlCurrency1.Dpi = 254F;
            this.xrlCurrency1.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.xrlCurrency1.LocationFloat = new DevExpress.Utils.PointFloat(677F, 366.9999F);
            this.xrlCurrency1.Name = "xrlCurrency1";
            this.xrlCurrency1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlCurrency1.SizeF = new System.Drawing.SizeF(325.2705F, 45F);
            this.xrlCurrency1.StylePriority.UseBorders = false;
            this.xrlCurrency1.StylePriority.UseFont = false;
            this.xrlCurrency1.StylePriority.UseTextAlignment = false;
            this.xrlCurrency1.Text = "Currency:";
            this.xrlCurrency1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrlCurrency
            // 
            this.xrlCurrency.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlCurrency.CanGrow = false;
            this.xrlCurrency.Dpi = 254F;
            this.xrlCurrency.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.xrlCurrency.LocationFloat = new DevExpress.Utils.PointFloat(1002.271F, 366.9999F);
            this.xrlCurrency.Name = "xrlCurrency";
            this.xrlCurrency.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlCurrency.SizeF = new System.Drawing.SizeF(378.1465F, 45F);
            this.xrlCurrency.StylePriority.UseBorders = false;
            this.xrlCurrency.StylePriority.UseFont = false;
            this.xrlCurrency.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlCurrency.WordWrap = false;
            // 
            // ArticleAnalysisReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.detailBand,
            this.groupHeaderBand1,
            this.groupHeaderBand,
            this.pageFooterBand1,
            this.reportHeaderBand1,
            this.groupFooterBand,
            this.PageHeader,
            this.topMarginBand1,
            this.bottomMarginBand1,
            this.GroupHeader1,
            this.GroupFooter1,
            this.GroupFooter2,
            this.GroupHeader2});
            this.CalculatedFields.AddRange(new DevExpress.XtraReports.UI.CalculatedField[] {
            this.group_code_num});
            this.DataMember = "articles_data";
            this.DataSource = this.articleAnalysisDataset1;
            this.Dpi = 254F;
            this.DrawGrid = false;
            this.FilterString = "Not ([amount_sold] <= 0.0m And [amount_net] <= 0.0m And ([pieces_sold] Is Null Or [pieces_sold] = 0.0m) And ([quantity_sold] Is Null Or [quantity_sold] = 0.0m) And [amount_net] = 0.0m)";
            this.Landscape = true;
            this.Margins = new System.Drawing.Printing.Margins(98, 98, 99, 99);
            this.PageHeight = 2100;
            this.PageWidth = 2970;
            this.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            this.SnapGridSize = 2F;
            this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            this.DetailHeader,
            this.DetailEven,
            this.Title,
            this.DetailOdd,
            this.PageFooter,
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
            this.Version = "20.1";
            ((System.ComponentModel.ISupportInitialize)this.xrtArticleDetail).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.xrTable1).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.xrtArticleHeader).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.xrtArticleFooter).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.xrtArticleGrandTotal).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.articleAnalysisDataset1).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.xrTable2).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.xrTable3).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
        }
    }
}

#pragma warning restore 1591
