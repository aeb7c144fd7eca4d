namespace Report.ArticleCausals {
    public class MainReport : DevExpress.XtraReports.UI.XtraReport {
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        private DevExpress.XtraReports.UI.XRSubreport subreport2;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo1;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo2;
        private DevExpress.XtraReports.UI.XRLabel xrlTitle;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        internal DevExpress.XtraReports.UI.XRLabel xrlPrintedBy;
        private DevExpress.XtraReports.UI.XRLine xrLine1;
        internal DevExpress.XtraReports.UI.XRLabel xrlVisibility;
        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        internal DevExpress.XtraReports.UI.XRPictureBox xpbLogo;
        internal DevExpress.XtraReports.UI.XRPanel xrpVariables;
        internal DevExpress.XtraReports.UI.XRLabel xrlVisibilityCriteriaLbl;
        internal DevExpress.XtraReports.UI.XRLabel xrlPricelevelsLbl;
        internal DevExpress.XtraReports.UI.XRLabel xrlTimeFrameLbl;
        internal DevExpress.XtraReports.UI.XRLabel xrlDateRangeLbl;
        internal DevExpress.XtraReports.UI.XRLabel xrlOperatorsLbl;
        internal DevExpress.XtraReports.UI.XRLabel xrlTillsLbl;
        internal DevExpress.XtraReports.UI.XRLabel xrlShopsLbl;
        internal DevExpress.XtraReports.UI.XRSubreport srArticles;
        internal DevExpress.XtraReports.UI.XRSubreport srCausals;
        internal DevExpress.XtraReports.UI.XRLine xrlSubReportDivider;
        internal DevExpress.XtraReports.UI.XRSubreport srDetails;
        internal DevExpress.XtraReports.UI.XRLabel xrlTransactionsDetailsLbl;
        internal DevExpress.XtraReports.UI.XRLabel xrlCausalsDetailsLbl;
        internal DevExpress.XtraReports.UI.XRLabel xrlArticlesDetailsLbl;
        private DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;
        private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;
        private DevExpress.XtraReports.UI.XRControlStyle DetailHeader;
        private DevExpress.XtraReports.UI.XRControlStyle DetailEven;
        private DevExpress.XtraReports.UI.XRControlStyle Title;
        private DevExpress.XtraReports.UI.XRControlStyle DetailOdd;
        private DevExpress.XtraReports.UI.XRControlStyle PageFooterStyle;
        private DevExpress.XtraReports.UI.XRControlStyle ParameterValues;
        private DevExpress.XtraReports.UI.XRControlStyle ParameterBox;
        private DevExpress.XtraReports.UI.XRControlStyle ParameterLabels;
        private DevExpress.XtraReports.UI.XRControlStyle SeparatorLine;
        private DevExpress.XtraReports.UI.XRControlStyle DetailFooter;
        private DevExpress.XtraReports.UI.XRControlStyle Header1;
        private DevExpress.XtraReports.UI.XRControlStyle Footer1;
        private DevExpress.XtraReports.UI.XRControlStyle Header2;
        private DevExpress.XtraReports.UI.XRControlStyle Header3;
        private DevExpress.XtraReports.UI.XRControlStyle Header4;
        private DevExpress.XtraReports.UI.XRControlStyle Footer4;
        private DevExpress.XtraReports.UI.XRControlStyle Footer3;
        private DevExpress.XtraReports.UI.XRControlStyle Footer2;
        internal DevExpress.XtraReports.UI.XRLine xrLine2;
        internal DevExpress.XtraReports.UI.XRLabel xrlTransactionsDetails;
        internal DevExpress.XtraReports.UI.XRLabel xrlCausalsDetails;
        internal DevExpress.XtraReports.UI.XRLabel xrlVisibilityCriteria;
        internal DevExpress.XtraReports.UI.XRLabel xrlTimeFrame;
        internal DevExpress.XtraReports.UI.XRLabel xrlDateRange;
        internal DevExpress.XtraReports.UI.XRLabel xrlArticlesDetails;
        internal DevExpress.XtraReports.UI.XRLabel xrlPricelevels;
        internal DevExpress.XtraReports.UI.XRLabel xrlOperators;
        internal DevExpress.XtraReports.UI.XRLabel xrlTills;
        internal DevExpress.XtraReports.UI.XRLabel xrlShops;
        internal DevExpress.XtraReports.UI.XRLabel xrlCurrency;
        internal DevExpress.XtraReports.UI.XRLabel xrlCurrency1;
        private System.ComponentModel.Container components = null;
        public MainReport() {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        private void InitializeComponent() {
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.srDetails = new DevExpress.XtraReports.UI.XRSubreport();
            this.xrlSubReportDivider = new DevExpress.XtraReports.UI.XRLine();
            this.srCausals = new DevExpress.XtraReports.UI.XRSubreport();
            this.srArticles = new DevExpress.XtraReports.UI.XRSubreport();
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
            this.xrLine1 = new DevExpress.XtraReports.UI.XRLine();
            this.PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            this.xrpVariables = new DevExpress.XtraReports.UI.XRPanel();
            this.xrlTransactionsDetails = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlCausalsDetails = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlVisibilityCriteria = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlTimeFrame = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlDateRange = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlArticlesDetails = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlPricelevels = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlOperators = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlTills = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlShops = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlTransactionsDetailsLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlCausalsDetailsLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlArticlesDetailsLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlVisibilityCriteriaLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlPricelevelsLbl = new DevExpress.XtraReports.UI.XRLabel();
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
            this.PageFooterStyle = new DevExpress.XtraReports.UI.XRControlStyle();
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
            this.xrlCurrency = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlCurrency1 = new DevExpress.XtraReports.UI.XRLabel();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.BackColor = System.Drawing.Color.Transparent;
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.srDetails,
            this.xrlSubReportDivider,
            this.srCausals,
            this.srArticles});
            this.Detail.Dpi = 254F;
            this.Detail.HeightF = 296F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // srDetails
            // 
            this.srDetails.Dpi = 254F;
            this.srDetails.LocationFloat = new DevExpress.Utils.PointFloat(0F, 212F);
            this.srDetails.Name = "srDetails";
            this.srDetails.ReportSource = new Report.ArticleCausals.DetailsReport();
            this.srDetails.SizeF = new System.Drawing.SizeF(100F, 25F);
            // 
            // xrlSubReportDivider
            // 
            this.xrlSubReportDivider.Dpi = 254F;
            this.xrlSubReportDivider.LineWidth = 2;
            this.xrlSubReportDivider.LocationFloat = new DevExpress.Utils.PointFloat(0F, 85F);
            this.xrlSubReportDivider.Name = "xrlSubReportDivider";
            this.xrlSubReportDivider.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xrlSubReportDivider.SizeF = new System.Drawing.SizeF(1925F, 42F);
            this.xrlSubReportDivider.StyleName = "SeparatorLine";
            // 
            // srCausals
            // 
            this.srCausals.Dpi = 254F;
            this.srCausals.LocationFloat = new DevExpress.Utils.PointFloat(0F, 127F);
            this.srCausals.Name = "srCausals";
            this.srCausals.ReportSource = new Report.ArticleCausals.CausalDetailsReport();
            this.srCausals.SizeF = new System.Drawing.SizeF(100F, 23F);
            // 
            // srArticles
            // 
            this.srArticles.Dpi = 254F;
            this.srArticles.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.srArticles.Name = "srArticles";
            this.srArticles.ReportSource = new Report.ArticleCausals.ArticleDetailsReport();
            this.srArticles.SizeF = new System.Drawing.SizeF(100F, 23F);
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
            this.xrlTitle.SizeF = new System.Drawing.SizeF(1353F, 127F);
            this.xrlTitle.StyleName = "Title";
            this.xrlTitle.Text = "Article Causals";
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
            this.PageFooter.HeightF = 98.08332F;
            this.PageFooter.Name = "PageFooter";
            this.PageFooter.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.PageFooter.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLine2
            // 
            this.xrLine2.Dpi = 254F;
            this.xrLine2.LineWidth = 2;
            this.xrLine2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLine2.Name = "xrLine2";
            this.xrLine2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xrLine2.SizeF = new System.Drawing.SizeF(1925F, 42F);
            this.xrLine2.StyleName = "SeparatorLine";
            // 
            // xrlVisibility
            // 
            this.xrlVisibility.Dpi = 254F;
            this.xrlVisibility.LocationFloat = new DevExpress.Utils.PointFloat(1114.063F, 42.00002F);
            this.xrlVisibility.Name = "xrlVisibility";
            this.xrlVisibility.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlVisibility.SizeF = new System.Drawing.SizeF(542.9371F, 44.99999F);
            this.xrlVisibility.StyleName = "PageFooterStyle";
            this.xrlVisibility.StylePriority.UseTextAlignment = false;
            this.xrlVisibility.Text = "Visibility";
            this.xrlVisibility.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrlPrintedBy
            // 
            this.xrlPrintedBy.Dpi = 254F;
            this.xrlPrintedBy.LocationFloat = new DevExpress.Utils.PointFloat(520.9584F, 42.00002F);
            this.xrlPrintedBy.Name = "xrlPrintedBy";
            this.xrlPrintedBy.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlPrintedBy.SizeF = new System.Drawing.SizeF(593.1046F, 45F);
            this.xrlPrintedBy.StyleName = "PageFooterStyle";
            this.xrlPrintedBy.StylePriority.UseTextAlignment = false;
            this.xrlPrintedBy.Text = "Printed by";
            this.xrlPrintedBy.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrPageInfo2
            // 
            this.xrPageInfo2.Dpi = 254F;
            this.xrPageInfo2.LocationFloat = new DevExpress.Utils.PointFloat(1657F, 42.00002F);
            this.xrPageInfo2.Name = "xrPageInfo2";
            this.xrPageInfo2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrPageInfo2.SizeF = new System.Drawing.SizeF(268F, 45F);
            this.xrPageInfo2.StyleName = "PageFooterStyle";
            this.xrPageInfo2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrPageInfo2.TextFormatString = "Page {0} of {1}";
            // 
            // xrPageInfo1
            // 
            this.xrPageInfo1.Dpi = 254F;
            this.xrPageInfo1.LocationFloat = new DevExpress.Utils.PointFloat(7.999996F, 42.00002F);
            this.xrPageInfo1.Name = "xrPageInfo1";
            this.xrPageInfo1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrPageInfo1.PageInfo = DevExpress.XtraPrinting.PageInfo.DateTime;
            this.xrPageInfo1.SizeF = new System.Drawing.SizeF(512.9584F, 45F);
            this.xrPageInfo1.StyleName = "PageFooterStyle";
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
            // xrLine1
            // 
            this.xrLine1.Dpi = 254F;
            this.xrLine1.LineWidth = 2;
            this.xrLine1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 381F);
            this.xrLine1.Name = "xrLine1";
            this.xrLine1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xrLine1.SizeF = new System.Drawing.SizeF(1925F, 42F);
            this.xrLine1.StyleName = "SeparatorLine";
            // 
            // PageHeader
            // 
            this.PageHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrpVariables,
            this.xpbLogo,
            this.xrLine1,
            this.xrlTitle});
            this.PageHeader.Dpi = 254F;
            this.PageHeader.HeightF = 458F;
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
            this.xrlCurrency,
            this.xrlCurrency1,
            this.xrlTransactionsDetails,
            this.xrlCausalsDetails,
            this.xrlVisibilityCriteria,
            this.xrlTimeFrame,
            this.xrlDateRange,
            this.xrlArticlesDetails,
            this.xrlPricelevels,
            this.xrlOperators,
            this.xrlTills,
            this.xrlShops,
            this.xrlTransactionsDetailsLbl,
            this.xrlCausalsDetailsLbl,
            this.xrlArticlesDetailsLbl,
            this.xrlVisibilityCriteriaLbl,
            this.xrlPricelevelsLbl,
            this.xrlTimeFrameLbl,
            this.xrlDateRangeLbl,
            this.xrlOperatorsLbl,
            this.xrlTillsLbl,
            this.xrlShopsLbl});
            this.xrpVariables.Dpi = 254F;
            this.xrpVariables.LocationFloat = new DevExpress.Utils.PointFloat(20.00007F, 148F);
            this.xrpVariables.Name = "xrpVariables";
            this.xrpVariables.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xrpVariables.SizeF = new System.Drawing.SizeF(1905F, 229F);
            this.xrpVariables.StyleName = "ParameterBox";
            // 
            // xrlTransactionsDetails
            // 
            this.xrlTransactionsDetails.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlTransactionsDetails.CanGrow = false;
            this.xrlTransactionsDetails.Dpi = 254F;
            this.xrlTransactionsDetails.LocationFloat = new DevExpress.Utils.PointFloat(1098F, 174F);
            this.xrlTransactionsDetails.Name = "xrlTransactionsDetails";
            this.xrlTransactionsDetails.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlTransactionsDetails.SizeF = new System.Drawing.SizeF(485F, 42F);
            this.xrlTransactionsDetails.StyleName = "ParameterValues";
            this.xrlTransactionsDetails.StylePriority.UseBorders = false;
            this.xrlTransactionsDetails.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlTransactionsDetails.WordWrap = false;
            // 
            // xrlCausalsDetails
            // 
            this.xrlCausalsDetails.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlCausalsDetails.CanGrow = false;
            this.xrlCausalsDetails.Dpi = 254F;
            this.xrlCausalsDetails.LocationFloat = new DevExpress.Utils.PointFloat(1098F, 132F);
            this.xrlCausalsDetails.Name = "xrlCausalsDetails";
            this.xrlCausalsDetails.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlCausalsDetails.SizeF = new System.Drawing.SizeF(485F, 42F);
            this.xrlCausalsDetails.StyleName = "ParameterValues";
            this.xrlCausalsDetails.StylePriority.UseBorders = false;
            this.xrlCausalsDetails.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlCausalsDetails.WordWrap = false;
            // 
            // xrlVisibilityCriteria
            // 
            this.xrlVisibilityCriteria.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlVisibilityCriteria.CanGrow = false;
            this.xrlVisibilityCriteria.Dpi = 254F;
            this.xrlVisibilityCriteria.LocationFloat = new DevExpress.Utils.PointFloat(1098F, 90F);
            this.xrlVisibilityCriteria.Name = "xrlVisibilityCriteria";
            this.xrlVisibilityCriteria.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlVisibilityCriteria.SizeF = new System.Drawing.SizeF(485F, 42F);
            this.xrlVisibilityCriteria.StyleName = "ParameterValues";
            this.xrlVisibilityCriteria.StylePriority.UseBorders = false;
            this.xrlVisibilityCriteria.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlVisibilityCriteria.WordWrap = false;
            // 
            // xrlTimeFrame
            // 
            this.xrlTimeFrame.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlTimeFrame.CanGrow = false;
            this.xrlTimeFrame.Dpi = 254F;
            this.xrlTimeFrame.LocationFloat = new DevExpress.Utils.PointFloat(1098F, 48F);
            this.xrlTimeFrame.Name = "xrlTimeFrame";
            this.xrlTimeFrame.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlTimeFrame.SizeF = new System.Drawing.SizeF(485F, 42F);
            this.xrlTimeFrame.StyleName = "ParameterValues";
            this.xrlTimeFrame.StylePriority.UseBorders = false;
            this.xrlTimeFrame.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlTimeFrame.WordWrap = false;
            // 
            // xrlDateRange
            // 
            this.xrlDateRange.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlDateRange.CanGrow = false;
            this.xrlDateRange.Dpi = 254F;
            this.xrlDateRange.LocationFloat = new DevExpress.Utils.PointFloat(1098F, 6F);
            this.xrlDateRange.Name = "xrlDateRange";
            this.xrlDateRange.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlDateRange.SizeF = new System.Drawing.SizeF(485F, 42F);
            this.xrlDateRange.StyleName = "ParameterValues";
            this.xrlDateRange.StylePriority.UseBorders = false;
            this.xrlDateRange.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlDateRange.WordWrap = false;
            // 
            // xrlArticlesDetails
            // 
            this.xrlArticlesDetails.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlArticlesDetails.CanGrow = false;
            this.xrlArticlesDetails.Dpi = 254F;
            this.xrlArticlesDetails.LocationFloat = new DevExpress.Utils.PointFloat(306.0626F, 174F);
            this.xrlArticlesDetails.Name = "xrlArticlesDetails";
            this.xrlArticlesDetails.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlArticlesDetails.SizeF = new System.Drawing.SizeF(488F, 42F);
            this.xrlArticlesDetails.StyleName = "ParameterValues";
            this.xrlArticlesDetails.StylePriority.UseBorders = false;
            this.xrlArticlesDetails.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlArticlesDetails.WordWrap = false;
            // 
            // xrlPricelevels
            // 
            this.xrlPricelevels.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlPricelevels.CanGrow = false;
            this.xrlPricelevels.Dpi = 254F;
            this.xrlPricelevels.LocationFloat = new DevExpress.Utils.PointFloat(306.0626F, 132F);
            this.xrlPricelevels.Name = "xrlPricelevels";
            this.xrlPricelevels.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlPricelevels.SizeF = new System.Drawing.SizeF(488F, 42F);
            this.xrlPricelevels.StyleName = "ParameterValues";
            this.xrlPricelevels.StylePriority.UseBorders = false;
            this.xrlPricelevels.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlPricelevels.WordWrap = false;
            // 
            // xrlOperators
            // 
            this.xrlOperators.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlOperators.CanGrow = false;
            this.xrlOperators.Dpi = 254F;
            this.xrlOperators.LocationFloat = new DevExpress.Utils.PointFloat(306.0626F, 89.99992F);
            this.xrlOperators.Name = "xrlOperators";
            this.xrlOperators.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlOperators.SizeF = new System.Drawing.SizeF(488F, 42F);
            this.xrlOperators.StyleName = "ParameterValues";
            this.xrlOperators.StylePriority.UseBorders = false;
            this.xrlOperators.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlOperators.WordWrap = false;
            // 
            // xrlTills
            // 
            this.xrlTills.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlTills.CanGrow = false;
            this.xrlTills.Dpi = 254F;
            this.xrlTills.LocationFloat = new DevExpress.Utils.PointFloat(306.0626F, 47.99998F);
            this.xrlTills.Name = "xrlTills";
            this.xrlTills.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlTills.SizeF = new System.Drawing.SizeF(488F, 42F);
            this.xrlTills.StyleName = "ParameterValues";
            this.xrlTills.StylePriority.UseBorders = false;
            this.xrlTills.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlTills.WordWrap = false;
            // 
            // xrlShops
            // 
            this.xrlShops.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlShops.CanGrow = false;
            this.xrlShops.Dpi = 254F;
            this.xrlShops.LocationFloat = new DevExpress.Utils.PointFloat(306F, 5.999957F);
            this.xrlShops.Name = "xrlShops";
            this.xrlShops.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlShops.SizeF = new System.Drawing.SizeF(488F, 42F);
            this.xrlShops.StyleName = "ParameterValues";
            this.xrlShops.StylePriority.UseBorders = false;
            this.xrlShops.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlShops.WordWrap = false;
            // 
            // xrlTransactionsDetailsLbl
            // 
            this.xrlTransactionsDetailsLbl.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlTransactionsDetailsLbl.CanGrow = false;
            this.xrlTransactionsDetailsLbl.Dpi = 254F;
            this.xrlTransactionsDetailsLbl.LocationFloat = new DevExpress.Utils.PointFloat(794.0626F, 174F);
            this.xrlTransactionsDetailsLbl.Name = "xrlTransactionsDetailsLbl";
            this.xrlTransactionsDetailsLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlTransactionsDetailsLbl.SizeF = new System.Drawing.SizeF(303F, 42F);
            this.xrlTransactionsDetailsLbl.StyleName = "ParameterLabels";
            this.xrlTransactionsDetailsLbl.StylePriority.UseBorders = false;
            this.xrlTransactionsDetailsLbl.Text = "Transactions details :";
            this.xrlTransactionsDetailsLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlTransactionsDetailsLbl.WordWrap = false;
            // 
            // xrlCausalsDetailsLbl
            // 
            this.xrlCausalsDetailsLbl.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlCausalsDetailsLbl.CanGrow = false;
            this.xrlCausalsDetailsLbl.Dpi = 254F;
            this.xrlCausalsDetailsLbl.LocationFloat = new DevExpress.Utils.PointFloat(794.0626F, 131.9999F);
            this.xrlCausalsDetailsLbl.Name = "xrlCausalsDetailsLbl";
            this.xrlCausalsDetailsLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlCausalsDetailsLbl.SizeF = new System.Drawing.SizeF(303F, 42F);
            this.xrlCausalsDetailsLbl.StyleName = "ParameterLabels";
            this.xrlCausalsDetailsLbl.StylePriority.UseBorders = false;
            this.xrlCausalsDetailsLbl.Text = "Causals details :";
            this.xrlCausalsDetailsLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlCausalsDetailsLbl.WordWrap = false;
            // 
            // xrlArticlesDetailsLbl
            // 
            this.xrlArticlesDetailsLbl.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlArticlesDetailsLbl.CanGrow = false;
            this.xrlArticlesDetailsLbl.Dpi = 254F;
            this.xrlArticlesDetailsLbl.LocationFloat = new DevExpress.Utils.PointFloat(6F, 174F);
            this.xrlArticlesDetailsLbl.Name = "xrlArticlesDetailsLbl";
            this.xrlArticlesDetailsLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlArticlesDetailsLbl.SizeF = new System.Drawing.SizeF(300F, 42F);
            this.xrlArticlesDetailsLbl.StyleName = "ParameterLabels";
            this.xrlArticlesDetailsLbl.StylePriority.UseBorders = false;
            this.xrlArticlesDetailsLbl.Text = "Articles details :";
            this.xrlArticlesDetailsLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlArticlesDetailsLbl.WordWrap = false;
            // 
            // xrlVisibilityCriteriaLbl
            // 
            this.xrlVisibilityCriteriaLbl.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlVisibilityCriteriaLbl.CanGrow = false;
            this.xrlVisibilityCriteriaLbl.Dpi = 254F;
            this.xrlVisibilityCriteriaLbl.LocationFloat = new DevExpress.Utils.PointFloat(794.0626F, 89.99992F);
            this.xrlVisibilityCriteriaLbl.Name = "xrlVisibilityCriteriaLbl";
            this.xrlVisibilityCriteriaLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlVisibilityCriteriaLbl.SizeF = new System.Drawing.SizeF(303F, 42F);
            this.xrlVisibilityCriteriaLbl.StyleName = "ParameterLabels";
            this.xrlVisibilityCriteriaLbl.StylePriority.UseBorders = false;
            this.xrlVisibilityCriteriaLbl.Text = "Visibility :";
            this.xrlVisibilityCriteriaLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlVisibilityCriteriaLbl.WordWrap = false;
            // 
            // xrlPricelevelsLbl
            // 
            this.xrlPricelevelsLbl.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlPricelevelsLbl.CanGrow = false;
            this.xrlPricelevelsLbl.Dpi = 254F;
            this.xrlPricelevelsLbl.LocationFloat = new DevExpress.Utils.PointFloat(6F, 132F);
            this.xrlPricelevelsLbl.Name = "xrlPricelevelsLbl";
            this.xrlPricelevelsLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlPricelevelsLbl.SizeF = new System.Drawing.SizeF(300F, 42F);
            this.xrlPricelevelsLbl.StyleName = "ParameterLabels";
            this.xrlPricelevelsLbl.StylePriority.UseBorders = false;
            this.xrlPricelevelsLbl.Text = "Pricelevels :";
            this.xrlPricelevelsLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlPricelevelsLbl.WordWrap = false;
            // 
            // xrlTimeFrameLbl
            // 
            this.xrlTimeFrameLbl.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlTimeFrameLbl.CanGrow = false;
            this.xrlTimeFrameLbl.Dpi = 254F;
            this.xrlTimeFrameLbl.LocationFloat = new DevExpress.Utils.PointFloat(794.0626F, 47.9999F);
            this.xrlTimeFrameLbl.Name = "xrlTimeFrameLbl";
            this.xrlTimeFrameLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlTimeFrameLbl.SizeF = new System.Drawing.SizeF(303F, 42F);
            this.xrlTimeFrameLbl.StyleName = "ParameterLabels";
            this.xrlTimeFrameLbl.StylePriority.UseBorders = false;
            this.xrlTimeFrameLbl.Text = "Time frame :";
            this.xrlTimeFrameLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlTimeFrameLbl.WordWrap = false;
            // 
            // xrlDateRangeLbl
            // 
            this.xrlDateRangeLbl.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlDateRangeLbl.CanGrow = false;
            this.xrlDateRangeLbl.Dpi = 254F;
            this.xrlDateRangeLbl.LocationFloat = new DevExpress.Utils.PointFloat(794.0626F, 5.999876F);
            this.xrlDateRangeLbl.Name = "xrlDateRangeLbl";
            this.xrlDateRangeLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlDateRangeLbl.SizeF = new System.Drawing.SizeF(303F, 42F);
            this.xrlDateRangeLbl.StyleName = "ParameterLabels";
            this.xrlDateRangeLbl.StylePriority.UseBorders = false;
            this.xrlDateRangeLbl.Text = "Date range :";
            this.xrlDateRangeLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlDateRangeLbl.WordWrap = false;
            // 
            // xrlOperatorsLbl
            // 
            this.xrlOperatorsLbl.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlOperatorsLbl.CanGrow = false;
            this.xrlOperatorsLbl.Dpi = 254F;
            this.xrlOperatorsLbl.LocationFloat = new DevExpress.Utils.PointFloat(6F, 90F);
            this.xrlOperatorsLbl.Name = "xrlOperatorsLbl";
            this.xrlOperatorsLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlOperatorsLbl.SizeF = new System.Drawing.SizeF(300F, 42F);
            this.xrlOperatorsLbl.StyleName = "ParameterLabels";
            this.xrlOperatorsLbl.StylePriority.UseBorders = false;
            this.xrlOperatorsLbl.Text = "Operators :";
            this.xrlOperatorsLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlOperatorsLbl.WordWrap = false;
            // 
            // xrlTillsLbl
            // 
            this.xrlTillsLbl.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlTillsLbl.CanGrow = false;
            this.xrlTillsLbl.Dpi = 254F;
            this.xrlTillsLbl.LocationFloat = new DevExpress.Utils.PointFloat(6F, 48F);
            this.xrlTillsLbl.Name = "xrlTillsLbl";
            this.xrlTillsLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlTillsLbl.SizeF = new System.Drawing.SizeF(300F, 42F);
            this.xrlTillsLbl.StyleName = "ParameterLabels";
            this.xrlTillsLbl.StylePriority.UseBorders = false;
            this.xrlTillsLbl.Text = "Tills :";
            this.xrlTillsLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlTillsLbl.WordWrap = false;
            // 
            // xrlShopsLbl
            // 
            this.xrlShopsLbl.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlShopsLbl.CanGrow = false;
            this.xrlShopsLbl.Dpi = 254F;
            this.xrlShopsLbl.LocationFloat = new DevExpress.Utils.PointFloat(5.999997F, 5.999957F);
            this.xrlShopsLbl.Name = "xrlShopsLbl";
            this.xrlShopsLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlShopsLbl.SizeF = new System.Drawing.SizeF(300F, 42F);
            this.xrlShopsLbl.StyleName = "ParameterLabels";
            this.xrlShopsLbl.StylePriority.UseBorders = false;
            this.xrlShopsLbl.Text = "Shops :";
            this.xrlShopsLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlShopsLbl.WordWrap = false;
            // 
            // xpbLogo
            // 
            this.xpbLogo.Dpi = 254F;
            this.xpbLogo.LocationFloat = new DevExpress.Utils.PointFloat(1672F, 0F);
            this.xpbLogo.Name = "xpbLogo";
            this.xpbLogo.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xpbLogo.SizeF = new System.Drawing.SizeF(254F, 148F);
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
            this.DetailHeader.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.DetailEven.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.Title.Font = new System.Drawing.Font("Calibri", 36F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Title.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.Title.Name = "Title";
            // 
            // DetailOdd
            // 
            this.DetailOdd.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(236)))), ((int)(((byte)(236)))));
            this.DetailOdd.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
            this.DetailOdd.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.DetailOdd.BorderWidth = 1F;
            this.DetailOdd.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DetailOdd.ForeColor = System.Drawing.Color.Black;
            this.DetailOdd.Name = "DetailOdd";
            this.DetailOdd.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.DetailOdd.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // PageFooterStyle
            // 
            this.PageFooterStyle.BackColor = System.Drawing.Color.Transparent;
            this.PageFooterStyle.BorderColor = System.Drawing.SystemColors.ControlText;
            this.PageFooterStyle.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.PageFooterStyle.BorderWidth = 1F;
            this.PageFooterStyle.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PageFooterStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(36)))), ((int)(((byte)(92)))));
            this.PageFooterStyle.Name = "PageFooterStyle";
            // 
            // ParameterValues
            // 
            this.ParameterValues.BackColor = System.Drawing.Color.Transparent;
            this.ParameterValues.BorderColor = System.Drawing.SystemColors.ControlText;
            this.ParameterValues.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.ParameterValues.BorderWidth = 1F;
            this.ParameterValues.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.ParameterLabels.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.Header1.Font = new System.Drawing.Font("Calibri", 17.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Header1.ForeColor = System.Drawing.Color.White;
            this.Header1.Name = "Header1";
            this.Header1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Footer1
            // 
            this.Footer1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(36)))), ((int)(((byte)(64)))), ((int)(((byte)(98)))));
            this.Footer1.Font = new System.Drawing.Font("Calibri", 17.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Footer1.ForeColor = System.Drawing.Color.White;
            this.Footer1.Name = "Footer1";
            this.Footer1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Header2
            // 
            this.Header2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(96)))), ((int)(((byte)(146)))));
            this.Header2.Font = new System.Drawing.Font("Calibri", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Header2.ForeColor = System.Drawing.Color.White;
            this.Header2.Name = "Header2";
            this.Header2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Header3
            // 
            this.Header3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(141)))), ((int)(((byte)(213)))));
            this.Header3.Font = new System.Drawing.Font("Calibri", 12.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Header3.ForeColor = System.Drawing.Color.White;
            this.Header3.Name = "Header3";
            this.Header3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Header4
            // 
            this.Header4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(184)))), ((int)(((byte)(229)))));
            this.Header4.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Header4.ForeColor = System.Drawing.Color.Black;
            this.Header4.Name = "Header4";
            this.Header4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Footer4
            // 
            this.Footer4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(184)))), ((int)(((byte)(229)))));
            this.Footer4.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Footer4.Name = "Footer4";
            this.Footer4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Footer3
            // 
            this.Footer3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(141)))), ((int)(((byte)(213)))));
            this.Footer3.Font = new System.Drawing.Font("Calibri", 12.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Footer3.ForeColor = System.Drawing.Color.White;
            this.Footer3.Name = "Footer3";
            this.Footer3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Footer2
            // 
            this.Footer2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(96)))), ((int)(((byte)(146)))));
            this.Footer2.Font = new System.Drawing.Font("Calibri", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Footer2.ForeColor = System.Drawing.Color.White;
            this.Footer2.Name = "Footer2";
            this.Footer2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrlCurrency
            // 
            this.xrlCurrency.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlCurrency.CanGrow = false;
            this.xrlCurrency.Dpi = 254F;
            this.xrlCurrency.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrlCurrency.LocationFloat = new DevExpress.Utils.PointFloat(1752.792F, 6.000046F);
            this.xrlCurrency.Name = "xrlCurrency";
            this.xrlCurrency.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlCurrency.SizeF = new System.Drawing.SizeF(144.2083F, 45F);
            this.xrlCurrency.StylePriority.UseBorders = false;
            this.xrlCurrency.StylePriority.UseFont = false;
            this.xrlCurrency.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlCurrency.WordWrap = false;
            // 
            // xrlCurrency1
            // 
            this.xrlCurrency1.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlCurrency1.Dpi = 254F;
            this.xrlCurrency1.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrlCurrency1.LocationFloat = new DevExpress.Utils.PointFloat(1583F, 5.999969F);
            this.xrlCurrency1.Name = "xrlCurrency1";
            this.xrlCurrency1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlCurrency1.SizeF = new System.Drawing.SizeF(169.7919F, 45F);
            this.xrlCurrency1.StylePriority.UseBorders = false;
            this.xrlCurrency1.StylePriority.UseFont = false;
            this.xrlCurrency1.StylePriority.UseTextAlignment = false;
            this.xrlCurrency1.Text = "Currency:";
            this.xrlCurrency1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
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
            this.DrawGrid = false;
            this.Margins = new System.Drawing.Printing.Margins(100, 58, 99, 99);
            this.PageHeight = 2970;
            this.PageWidth = 2100;
            this.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            this.SnapGridSize = 2F;
            this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            this.DetailHeader,
            this.DetailEven,
            this.Title,
            this.DetailOdd,
            this.PageFooterStyle,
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
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion
    }
}
