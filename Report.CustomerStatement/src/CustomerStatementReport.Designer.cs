namespace Report.CustomerStatement {
    public partial class CustomerStatementReport : DevExpress.XtraReports.UI.XtraReport {









        public DevExpress.XtraReports.UI.XRControlStyle DetailHeader;
        public DevExpress.XtraReports.UI.XRControlStyle DetailEven;
        public DevExpress.XtraReports.UI.XRControlStyle Title;
        public DevExpress.XtraReports.UI.XRControlStyle DetailOdd;
        public DevExpress.XtraReports.UI.XRControlStyle PageFooter;
        public DevExpress.XtraReports.UI.XRControlStyle ParameterValues;
        public DevExpress.XtraReports.UI.XRControlStyle ParameterBox;
        public DevExpress.XtraReports.UI.XRControlStyle ParameterLabels;
        public DevExpress.XtraReports.UI.XRControlStyle SeparatorLine;
        public DevExpress.XtraReports.UI.XRControlStyle DetailFooter;
        public DevExpress.XtraReports.UI.XRControlStyle Header1;
        public DevExpress.XtraReports.UI.XRControlStyle Footer1;
        public DevExpress.XtraReports.UI.XRControlStyle Header2;
        public DevExpress.XtraReports.UI.XRControlStyle Header3;
        public DevExpress.XtraReports.UI.XRControlStyle Header4;
        public DevExpress.XtraReports.UI.XRControlStyle Footer4;
        public DevExpress.XtraReports.UI.XRControlStyle Footer3;
        public DevExpress.XtraReports.UI.XRControlStyle Footer2;

        private void InitializeComponent() {
            Detail = new DevExpress.XtraReports.UI.DetailBand();
            xrtDtlSpecial = new DevExpress.XtraReports.UI.XRTable();
            xrtrSpecialDetailRow = new DevExpress.XtraReports.UI.XRTableRow();
            xrtcSpecialDetailTransDate = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcSpecialDetailShopCode = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcSpecialDetailShopDescription = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcSpecialDetailTillCode = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcSpecialDetailTillDescription = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcSpecialDetailOperatorCode = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcSpecialDetailOperatorDescription = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcSpecialDetailTotalLoadPre = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcSpecialDetailTotalLoadPost = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcSpecialDetailTotalAmountPre = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcSpecialDetailTotalAmountPost = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcSpecialDetailTotalBonusPre = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcSpecialDetailTotalBonusPost = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcTotalBalancePre = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcTotalBalancePost = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcSpecialDetailTransAmount = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcSpecialDetailOffline = new DevExpress.XtraReports.UI.XRTableCell();
            subReportDetails = new DevExpress.XtraReports.UI.XRSubreport();
            xrtDtlStandard = new DevExpress.XtraReports.UI.XRTable();
            xrtrStandardDetailRow = new DevExpress.XtraReports.UI.XRTableRow();
            xrtcStdDetailTransDate = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcStdDetailShopCode = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcStdDetailShopDescription = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcStdDetailTillCode = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcStdDetailTillDescription = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcStdDetailOperatorCode = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcStdDetailOperatorDescription = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcStdDetailTotalLoad = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcStdDetailTotalAmount = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcStdDetailTotalBonus = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcStdDetailTotalBalance = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcStdDetailTransAmount = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcStdDetailOffline = new DevExpress.XtraReports.UI.XRTableCell();
            customerStatementDataset1 = new CustomerStatementDataset();
            companyGroupHeader = new DevExpress.XtraReports.UI.GroupHeaderBand();
            xrtCompanyGroupHeader = new DevExpress.XtraReports.UI.XRTable();
            xrtrCompanyGroupHeaderRow = new DevExpress.XtraReports.UI.XRTableRow();
            xrtcHdrCompanyLabel = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcHdrCompanyCode = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcHdrCompanyDescription = new DevExpress.XtraReports.UI.XRTableCell();
            customerHeader = new DevExpress.XtraReports.UI.GroupHeaderBand();
            xrlCustomerLabel = new DevExpress.XtraReports.UI.XRLabel();
            xrlNameLabel = new DevExpress.XtraReports.UI.XRLabel();
            xrlCodeLabel = new DevExpress.XtraReports.UI.XRLabel();
            xrlCardLabel = new DevExpress.XtraReports.UI.XRLabel();
            xrlCustomerDescription = new DevExpress.XtraReports.UI.XRLabel();
            xrlCustomerCode = new DevExpress.XtraReports.UI.XRLabel();
            xrlCardNum = new DevExpress.XtraReports.UI.XRLabel();
            xrtCardType = new DevExpress.XtraReports.UI.XRTable();
            xrtrCardTypeRow1 = new DevExpress.XtraReports.UI.XRTableRow();
            xrtcCardTypeHeader = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcCardType = new DevExpress.XtraReports.UI.XRTableCell();
            xrtrCardTypeRow2 = new DevExpress.XtraReports.UI.XRTableRow();
            xrtcStartDate = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcStartBalance = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcEndDate = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcEndBalance = new DevExpress.XtraReports.UI.XRTableCell();
            standardGroupHeader = new DevExpress.XtraReports.UI.GroupHeaderBand();
            xrtHdrSpecial = new DevExpress.XtraReports.UI.XRTable();
            xrtrSpecialHeaderRow = new DevExpress.XtraReports.UI.XRTableRow();
            xrtcEmpty1 = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcLoadPreCollected = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcLoadPostCollected = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcAmountPreCollected = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcAmountPostCollected = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcBonusPreCollected = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcBonusPostCollected = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcBalancePreCollected = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcBalancePostCollected = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcEmpty2 = new DevExpress.XtraReports.UI.XRTableCell();
            xrtStandardHeader = new DevExpress.XtraReports.UI.XRTable();
            xrtrStandardHeaderRow = new DevExpress.XtraReports.UI.XRTableRow();
            xrtcTransDate = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcShop = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcTill = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcOperator = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcLoad = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcAmount = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcBonus = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcBalance = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcCollected = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcOffline = new DevExpress.XtraReports.UI.XRTableCell();
            pageFooterBand = new DevExpress.XtraReports.UI.PageFooterBand();
            xrFooterLine = new DevExpress.XtraReports.UI.XRLine();
            xrPageInfo2 = new DevExpress.XtraReports.UI.XRPageInfo();
            xrlVisibility = new DevExpress.XtraReports.UI.XRLabel();
            xrlPrintedBy = new DevExpress.XtraReports.UI.XRLabel();
            xrPageInfo1 = new DevExpress.XtraReports.UI.XRPageInfo();
            reportHeader = new DevExpress.XtraReports.UI.ReportHeaderBand();
            customerFooter = new DevExpress.XtraReports.UI.GroupFooterBand();
            xrtCustomerSummary = new DevExpress.XtraReports.UI.XRTable();
            xrtrCustomerSummaryRow1 = new DevExpress.XtraReports.UI.XRTableRow();
            xrtcTotalCustomerLabel = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcCustomerDescription = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcCustomerLoadHeader = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcCustomerAmountHeader = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcCustomerBonusHeader = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcCustomerCollectedHeader = new DevExpress.XtraReports.UI.XRTableCell();
            xrtrCustomerSummaryRow2 = new DevExpress.XtraReports.UI.XRTableRow();
            xrtcCardLabel = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcCardNum = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcCustomerTotalLoad = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcCustomerTotalAmount = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcCustomerTotalBonus = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcCustomerTotalCollected = new DevExpress.XtraReports.UI.XRTableCell();
            companyGroupFooter = new DevExpress.XtraReports.UI.GroupFooterBand();
            xrtCompanySummary = new DevExpress.XtraReports.UI.XRTable();
            xrtrCompanySummaryRow1 = new DevExpress.XtraReports.UI.XRTableRow();
            xrtcTotalCompanyLabel = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcTotalCompanyDesc = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcCompanyLoadHeader = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcCompanyAmountHeader = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcCompanyBonusHeader = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcCompanyCollectedHeader = new DevExpress.XtraReports.UI.XRTableCell();
            xrtrCompanySummaryRow2 = new DevExpress.XtraReports.UI.XRTableRow();
            xrtcCompanyCodeLabel = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcTotalCompanyCode = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcCompanyTotalLoad = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcCompanyTotalAmount = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcCompanyTotalBonus = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcCompanyTotalCollected = new DevExpress.XtraReports.UI.XRTableCell();
            mainFooter = new DevExpress.XtraReports.UI.ReportFooterBand();
            xrlGrandTotal = new DevExpress.XtraReports.UI.XRLabel();
            xrtGrandTotals = new DevExpress.XtraReports.UI.XRTable();
            xrtrGrandTotalsRow1 = new DevExpress.XtraReports.UI.XRTableRow();
            xrtcEmpty3 = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcGrandTotalLoadHeader = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcGrandTotalAmountHeader = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcGrandTotalBonusHeader = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcGrandTotalCollectedHeader = new DevExpress.XtraReports.UI.XRTableCell();
            xrtrGrandTotalsRow2 = new DevExpress.XtraReports.UI.XRTableRow();
            xrtcTotalsLabel = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcGrandTotalLoad = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcGrandTotalAmount = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcGrandTotalBonus = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcGrandTotalCollected = new DevExpress.XtraReports.UI.XRTableCell();
            PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            xrpVariables = new DevExpress.XtraReports.UI.XRPanel();
            xrlGroupByHeader = new DevExpress.XtraReports.UI.XRLabel();
            xrlCustomerHeader = new DevExpress.XtraReports.UI.XRLabel();
            xrlCardTypeHeader = new DevExpress.XtraReports.UI.XRLabel();
            xrlDateRangeHeader = new DevExpress.XtraReports.UI.XRLabel();
            xrlShowCardTransactionDetailsHeader = new DevExpress.XtraReports.UI.XRLabel();
            xrlVisibilityCriteriaHeader = new DevExpress.XtraReports.UI.XRLabel();
            xrlCompaniesHeader = new DevExpress.XtraReports.UI.XRLabel();
            xrlShopsHeader = new DevExpress.XtraReports.UI.XRLabel();
            xrlGroupBy = new DevExpress.XtraReports.UI.XRLabel();
            xrlShowCardTransactionDetails = new DevExpress.XtraReports.UI.XRLabel();
            xrlDateRange = new DevExpress.XtraReports.UI.XRLabel();
            xrlVisibilityCriteria = new DevExpress.XtraReports.UI.XRLabel();
            xrlCardType = new DevExpress.XtraReports.UI.XRLabel();
            xrlCustomer = new DevExpress.XtraReports.UI.XRLabel();
            xrlCompanies = new DevExpress.XtraReports.UI.XRLabel();
            xrlShops = new DevExpress.XtraReports.UI.XRLabel();
            xrlTitle = new DevExpress.XtraReports.UI.XRLabel();
            xrpbLogo = new DevExpress.XtraReports.UI.XRPictureBox();
            xrHeaderLine = new DevExpress.XtraReports.UI.XRLine();
            xrLabel81 = new DevExpress.XtraReports.UI.XRLabel();
            topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
            bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
            cardTypeHeader = new DevExpress.XtraReports.UI.GroupHeaderBand();
            formattingRule1 = new DevExpress.XtraReports.UI.FormattingRule();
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
            rptSignaures = new DevExpress.XtraReports.UI.DetailReportBand();
            dtlSignatures = new DevExpress.XtraReports.UI.DetailBand();
            xrlSignature = new DevExpress.XtraReports.UI.XRLabel();
            xrpbSignature = new DevExpress.XtraReports.UI.XRPictureBox();
            xrtCostCenterGroupHeader = new DevExpress.XtraReports.UI.XRTable();
            xrtrCostCenterGroupHeaderRow = new DevExpress.XtraReports.UI.XRTableRow();
            xrtcHdrCostCenterLabel = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcHdrCostCenterCode = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcHdrCostCenterDescription = new DevExpress.XtraReports.UI.XRTableCell();
            costCenterGroupHeader = new DevExpress.XtraReports.UI.GroupHeaderBand();
            costCenterGroupFooter = new DevExpress.XtraReports.UI.GroupFooterBand();
            xrtCostCenterSummary = new DevExpress.XtraReports.UI.XRTable();
            xrtrCostCenterSummaryRow1 = new DevExpress.XtraReports.UI.XRTableRow();
            xrtcTotalCostCenterLabel = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcTotalCostCenterDesc = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcCostCenterLoadHeader = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcCostCenterAmountHeader = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcCostCenterBonusHeader = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcCostCenterCollectedHeader = new DevExpress.XtraReports.UI.XRTableCell();
            xrtrCostCenterSummaryRow2 = new DevExpress.XtraReports.UI.XRTableRow();
            xrtcCostCenterCodeLabel = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcTotalCostCenterCode = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcCostCenterTotalLoad = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcCostCenterTotalAmount = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcCostCenterTotalBonus = new DevExpress.XtraReports.UI.XRTableCell();
            xrtcCostCenterTotalCollected = new DevExpress.XtraReports.UI.XRTableCell();
            ((System.ComponentModel.ISupportInitialize)xrtDtlSpecial).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xrtDtlStandard).BeginInit();
            ((System.ComponentModel.ISupportInitialize)customerStatementDataset1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xrtCompanyGroupHeader).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xrtCardType).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xrtHdrSpecial).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xrtStandardHeader).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xrtCustomerSummary).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xrtCompanySummary).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xrtGrandTotals).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xrtCostCenterGroupHeader).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xrtCostCenterSummary).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            //
            // Detail
            //
            Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrtDtlSpecial, subReportDetails, xrtDtlStandard });
            Detail.Dpi = 254F;
            Detail.HeightF = 118F;
            Detail.Name = "Detail";
            Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            Detail.SortFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] { new DevExpress.XtraReports.UI.GroupField("trans_date", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending) });
            Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            Detail.BeforePrint += Detail_BeforePrint;
            Detail.AfterPrint += Detail_AfterPrint;
            //
            // xrtDtlSpecial
            //
            xrtDtlSpecial.Dpi = 254F;
            xrtDtlSpecial.EvenStyleName = "DetailEven";
            xrtDtlSpecial.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            xrtDtlSpecial.KeepTogether = true;
            xrtDtlSpecial.LocationFloat = new DevExpress.Utils.PointFloat(0F, 45F);
            xrtDtlSpecial.Name = "xrtDtlSpecial";
            xrtDtlSpecial.OddStyleName = "DetailOdd";
            xrtDtlSpecial.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { xrtrSpecialDetailRow });
            xrtDtlSpecial.SizeF = new System.Drawing.SizeF(2775F, 49.99999F);
            xrtDtlSpecial.StyleName = "DetailEven";
            xrtDtlSpecial.StylePriority.UseBorders = false;
            xrtDtlSpecial.StylePriority.UseTextAlignment = false;
            xrtDtlSpecial.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrtDtlSpecial.Visible = false;
            //
            // xrtrSpecialDetailRow
            //
            xrtrSpecialDetailRow.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrtcSpecialDetailTransDate, xrtcSpecialDetailShopCode, xrtcSpecialDetailShopDescription, xrtcSpecialDetailTillCode, xrtcSpecialDetailTillDescription, xrtcSpecialDetailOperatorCode, xrtcSpecialDetailOperatorDescription, xrtcSpecialDetailTotalLoadPre, xrtcSpecialDetailTotalLoadPost, xrtcSpecialDetailTotalAmountPre, xrtcSpecialDetailTotalAmountPost, xrtcSpecialDetailTotalBonusPre, xrtcSpecialDetailTotalBonusPost, xrtcTotalBalancePre, xrtcTotalBalancePost, xrtcSpecialDetailTransAmount, xrtcSpecialDetailOffline });
            xrtrSpecialDetailRow.Dpi = 254F;
            xrtrSpecialDetailRow.Name = "xrtrSpecialDetailRow";
            xrtrSpecialDetailRow.Weight = 1D;
            //
            // xrtcSpecialDetailTransDate
            //
            xrtcSpecialDetailTransDate.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.trans_date") });
            xrtcSpecialDetailTransDate.Dpi = 254F;
            xrtcSpecialDetailTransDate.Name = "xrtcSpecialDetailTransDate";
            xrtcSpecialDetailTransDate.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrtcSpecialDetailTransDate.StylePriority.UsePadding = false;
            xrtcSpecialDetailTransDate.StylePriority.UseTextAlignment = false;
            xrtcSpecialDetailTransDate.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrtcSpecialDetailTransDate.Weight = 0.6291367949666677D;
            //
            // xrtcSpecialDetailShopCode
            //
            xrtcSpecialDetailShopCode.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.shop_code") });
            xrtcSpecialDetailShopCode.Dpi = 254F;
            xrtcSpecialDetailShopCode.Name = "xrtcSpecialDetailShopCode";
            xrtcSpecialDetailShopCode.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrtcSpecialDetailShopCode.StylePriority.UsePadding = false;
            xrtcSpecialDetailShopCode.StylePriority.UseTextAlignment = false;
            xrtcSpecialDetailShopCode.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrtcSpecialDetailShopCode.Weight = 0.29362288871389697D;
            //
            // xrtcSpecialDetailShopDescription
            //
            xrtcSpecialDetailShopDescription.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.shop_desc") });
            xrtcSpecialDetailShopDescription.Dpi = 254F;
            xrtcSpecialDetailShopDescription.Name = "xrtcSpecialDetailShopDescription";
            xrtcSpecialDetailShopDescription.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrtcSpecialDetailShopDescription.StylePriority.UsePadding = false;
            xrtcSpecialDetailShopDescription.StylePriority.UseTextAlignment = false;
            xrtcSpecialDetailShopDescription.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrtcSpecialDetailShopDescription.Weight = 0.4778755377408459D;
            //
            // xrtcSpecialDetailTillCode
            //
            xrtcSpecialDetailTillCode.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.till_code") });
            xrtcSpecialDetailTillCode.Dpi = 254F;
            xrtcSpecialDetailTillCode.Name = "xrtcSpecialDetailTillCode";
            xrtcSpecialDetailTillCode.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrtcSpecialDetailTillCode.StylePriority.UsePadding = false;
            xrtcSpecialDetailTillCode.StylePriority.UseTextAlignment = false;
            xrtcSpecialDetailTillCode.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrtcSpecialDetailTillCode.Weight = 0.3166359913644078D;
            //
            // xrtcSpecialDetailTillDescription
            //
            xrtcSpecialDetailTillDescription.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.till_desc") });
            xrtcSpecialDetailTillDescription.Dpi = 254F;
            xrtcSpecialDetailTillDescription.Name = "xrtcSpecialDetailTillDescription";
            xrtcSpecialDetailTillDescription.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrtcSpecialDetailTillDescription.StylePriority.UsePadding = false;
            xrtcSpecialDetailTillDescription.StylePriority.UseTextAlignment = false;
            xrtcSpecialDetailTillDescription.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrtcSpecialDetailTillDescription.Weight = 0.3707219134848638D;
            //
            // xrtcSpecialDetailOperatorCode
            //
            xrtcSpecialDetailOperatorCode.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.op_code") });
            xrtcSpecialDetailOperatorCode.Dpi = 254F;
            xrtcSpecialDetailOperatorCode.Name = "xrtcSpecialDetailOperatorCode";
            xrtcSpecialDetailOperatorCode.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrtcSpecialDetailOperatorCode.StylePriority.UsePadding = false;
            xrtcSpecialDetailOperatorCode.StylePriority.UseTextAlignment = false;
            xrtcSpecialDetailOperatorCode.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrtcSpecialDetailOperatorCode.Weight = 0.3456679517539615D;
            //
            // xrtcSpecialDetailOperatorDescription
            //
            xrtcSpecialDetailOperatorDescription.CanGrow = false;
            xrtcSpecialDetailOperatorDescription.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.op_desc") });
            xrtcSpecialDetailOperatorDescription.Dpi = 254F;
            xrtcSpecialDetailOperatorDescription.Name = "xrtcSpecialDetailOperatorDescription";
            xrtcSpecialDetailOperatorDescription.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrtcSpecialDetailOperatorDescription.StylePriority.UsePadding = false;
            xrtcSpecialDetailOperatorDescription.StylePriority.UseTextAlignment = false;
            xrtcSpecialDetailOperatorDescription.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrtcSpecialDetailOperatorDescription.Weight = 0.41688962632293086D;
            xrtcSpecialDetailOperatorDescription.WordWrap = false;
            //
            // xrtcSpecialDetailTotalLoadPre
            //
            xrtcSpecialDetailTotalLoadPre.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.total_load_pre", "{0:n}") });
            xrtcSpecialDetailTotalLoadPre.Dpi = 254F;
            xrtcSpecialDetailTotalLoadPre.Name = "xrtcSpecialDetailTotalLoadPre";
            xrtcSpecialDetailTotalLoadPre.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrtcSpecialDetailTotalLoadPre.StylePriority.UsePadding = false;
            xrtcSpecialDetailTotalLoadPre.Weight = 0.26189571923398614D;
            //
            // xrtcSpecialDetailTotalLoadPost
            //
            xrtcSpecialDetailTotalLoadPost.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.total_load_post", "{0:n}") });
            xrtcSpecialDetailTotalLoadPost.Dpi = 254F;
            xrtcSpecialDetailTotalLoadPost.Name = "xrtcSpecialDetailTotalLoadPost";
            xrtcSpecialDetailTotalLoadPost.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrtcSpecialDetailTotalLoadPost.StylePriority.UsePadding = false;
            xrtcSpecialDetailTotalLoadPost.Weight = 0.26442786906317506D;
            //
            // xrtcSpecialDetailTotalAmountPre
            //
            xrtcSpecialDetailTotalAmountPre.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.total_amount_pre", "{0:n}") });
            xrtcSpecialDetailTotalAmountPre.Dpi = 254F;
            xrtcSpecialDetailTotalAmountPre.Name = "xrtcSpecialDetailTotalAmountPre";
            xrtcSpecialDetailTotalAmountPre.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrtcSpecialDetailTotalAmountPre.StylePriority.UsePadding = false;
            xrtcSpecialDetailTotalAmountPre.Weight = 0.2660210835243212D;
            //
            // xrtcSpecialDetailTotalAmountPost
            //
            xrtcSpecialDetailTotalAmountPost.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.total_amount_post", "{0:n}") });
            xrtcSpecialDetailTotalAmountPost.Dpi = 254F;
            xrtcSpecialDetailTotalAmountPost.Name = "xrtcSpecialDetailTotalAmountPost";
            xrtcSpecialDetailTotalAmountPost.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrtcSpecialDetailTotalAmountPost.StylePriority.UsePadding = false;
            xrtcSpecialDetailTotalAmountPost.Weight = 0.2660173207436018D;
            //
            // xrtcSpecialDetailTotalBonusPre
            //
            xrtcSpecialDetailTotalBonusPre.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.bonus_amount_pre", "{0:n}") });
            xrtcSpecialDetailTotalBonusPre.Dpi = 254F;
            xrtcSpecialDetailTotalBonusPre.Name = "xrtcSpecialDetailTotalBonusPre";
            xrtcSpecialDetailTotalBonusPre.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrtcSpecialDetailTotalBonusPre.StylePriority.UsePadding = false;
            xrtcSpecialDetailTotalBonusPre.Weight = 0.2660205851699976D;
            //
            // xrtcSpecialDetailTotalBonusPost
            //
            xrtcSpecialDetailTotalBonusPost.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.bonus_amount_post", "{0:n}") });
            xrtcSpecialDetailTotalBonusPost.Dpi = 254F;
            xrtcSpecialDetailTotalBonusPost.Name = "xrtcSpecialDetailTotalBonusPost";
            xrtcSpecialDetailTotalBonusPost.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrtcSpecialDetailTotalBonusPost.StylePriority.UsePadding = false;
            xrtcSpecialDetailTotalBonusPost.Weight = 0.26601682031717155D;
            //
            // xrtcTotalBalancePre
            //
            xrtcTotalBalancePre.Dpi = 254F;
            xrtcTotalBalancePre.Name = "xrtcTotalBalancePre";
            xrtcTotalBalancePre.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrtcTotalBalancePre.StylePriority.UsePadding = false;
            xrtcTotalBalancePre.Weight = 0.27426827270831544D;
            //
            // xrtcTotalBalancePost
            //
            xrtcTotalBalancePost.Dpi = 254F;
            xrtcTotalBalancePost.Name = "xrtcTotalBalancePost";
            xrtcTotalBalancePost.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrtcTotalBalancePost.StylePriority.UsePadding = false;
            xrtcTotalBalancePost.Weight = 0.27831307145118245D;
            //
            // xrtcSpecialDetailTransAmount
            //
            xrtcSpecialDetailTransAmount.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.trans_amount", "{0:n}") });
            xrtcSpecialDetailTransAmount.Dpi = 254F;
            xrtcSpecialDetailTransAmount.Name = "xrtcSpecialDetailTransAmount";
            xrtcSpecialDetailTransAmount.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrtcSpecialDetailTransAmount.StylePriority.UsePadding = false;
            xrtcSpecialDetailTransAmount.Weight = 0.43794886615430106D;
            //
            // xrtcSpecialDetailOffline
            //
            xrtcSpecialDetailOffline.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.offline_trans") });
            xrtcSpecialDetailOffline.Dpi = 254F;
            xrtcSpecialDetailOffline.Name = "xrtcSpecialDetailOffline";
            xrtcSpecialDetailOffline.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrtcSpecialDetailOffline.StylePriority.UsePadding = false;
            xrtcSpecialDetailOffline.StylePriority.UseTextAlignment = false;
            xrtcSpecialDetailOffline.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrtcSpecialDetailOffline.Weight = 0.2910559609700913D;
            //
            // subReportDetails
            //
            subReportDetails.Dpi = 254F;
            subReportDetails.LocationFloat = new DevExpress.Utils.PointFloat(0F, 95.00002F);
            subReportDetails.Name = "subReportDetails";
            subReportDetails.ReportSource = new CustomerStatementReportDetails();
            subReportDetails.SizeF = new System.Drawing.SizeF(100F, 23F);
            subReportDetails.BeforePrint += subReportDetails_BeforePrint;
            //
            // xrtDtlStandard
            //
            xrtDtlStandard.AnchorVertical = DevExpress.XtraReports.UI.VerticalAnchorStyles.Top;
            xrtDtlStandard.Dpi = 254F;
            xrtDtlStandard.EvenStyleName = "DetailEven";
            xrtDtlStandard.KeepTogether = true;
            xrtDtlStandard.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrtDtlStandard.Name = "xrtDtlStandard";
            xrtDtlStandard.OddStyleName = "DetailOdd";
            xrtDtlStandard.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { xrtrStandardDetailRow });
            xrtDtlStandard.SizeF = new System.Drawing.SizeF(2775F, 45F);
            xrtDtlStandard.StyleName = "DetailEven";
            //
            // xrtrStandardDetailRow
            //
            xrtrStandardDetailRow.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrtcStdDetailTransDate, xrtcStdDetailShopCode, xrtcStdDetailShopDescription, xrtcStdDetailTillCode, xrtcStdDetailTillDescription, xrtcStdDetailOperatorCode, xrtcStdDetailOperatorDescription, xrtcStdDetailTotalLoad, xrtcStdDetailTotalAmount, xrtcStdDetailTotalBonus, xrtcStdDetailTotalBalance, xrtcStdDetailTransAmount, xrtcStdDetailOffline });
            xrtrStandardDetailRow.Dpi = 254F;
            xrtrStandardDetailRow.Name = "xrtrStandardDetailRow";
            xrtrStandardDetailRow.Weight = 1D;
            //
            // xrtcStdDetailTransDate
            //
            xrtcStdDetailTransDate.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrtcStdDetailTransDate.CanGrow = false;
            xrtcStdDetailTransDate.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.trans_date", "{0:dd/MM/yyyy}") });
            xrtcStdDetailTransDate.Dpi = 254F;
            xrtcStdDetailTransDate.Name = "xrtcStdDetailTransDate";
            xrtcStdDetailTransDate.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrtcStdDetailTransDate.StylePriority.UseBorders = false;
            xrtcStdDetailTransDate.StylePriority.UsePadding = false;
            xrtcStdDetailTransDate.Weight = 0.3162777936533269D;
            //
            // xrtcStdDetailShopCode
            //
            xrtcStdDetailShopCode.CanGrow = false;
            xrtcStdDetailShopCode.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.shop_code") });
            xrtcStdDetailShopCode.Dpi = 254F;
            xrtcStdDetailShopCode.Name = "xrtcStdDetailShopCode";
            xrtcStdDetailShopCode.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrtcStdDetailShopCode.StylePriority.UsePadding = false;
            xrtcStdDetailShopCode.Weight = 0.1461046705230261D;
            //
            // xrtcStdDetailShopDescription
            //
            xrtcStdDetailShopDescription.CanGrow = false;
            xrtcStdDetailShopDescription.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.shop_desc") });
            xrtcStdDetailShopDescription.Dpi = 254F;
            xrtcStdDetailShopDescription.Name = "xrtcStdDetailShopDescription";
            xrtcStdDetailShopDescription.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrtcStdDetailShopDescription.StylePriority.UsePadding = false;
            xrtcStdDetailShopDescription.Weight = 0.23945702476532177D;
            //
            // xrtcStdDetailTillCode
            //
            xrtcStdDetailTillCode.CanGrow = false;
            xrtcStdDetailTillCode.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.till_code") });
            xrtcStdDetailTillCode.Dpi = 254F;
            xrtcStdDetailTillCode.Name = "xrtcStdDetailTillCode";
            xrtcStdDetailTillCode.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrtcStdDetailTillCode.StylePriority.UsePadding = false;
            xrtcStdDetailTillCode.Weight = 0.1586619947305678D;
            //
            // xrtcStdDetailTillDescription
            //
            xrtcStdDetailTillDescription.CanGrow = false;
            xrtcStdDetailTillDescription.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.till_desc") });
            xrtcStdDetailTillDescription.Dpi = 254F;
            xrtcStdDetailTillDescription.Name = "xrtcStdDetailTillDescription";
            xrtcStdDetailTillDescription.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrtcStdDetailTillDescription.StylePriority.UsePadding = false;
            xrtcStdDetailTillDescription.Weight = 0.18576393370290278D;
            //
            // xrtcStdDetailOperatorCode
            //
            xrtcStdDetailOperatorCode.CanGrow = false;
            xrtcStdDetailOperatorCode.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.op_code") });
            xrtcStdDetailOperatorCode.Dpi = 254F;
            xrtcStdDetailOperatorCode.Name = "xrtcStdDetailOperatorCode";
            xrtcStdDetailOperatorCode.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrtcStdDetailOperatorCode.StylePriority.UsePadding = false;
            xrtcStdDetailOperatorCode.Weight = 0.17320932954706278D;
            //
            // xrtcStdDetailOperatorDescription
            //
            xrtcStdDetailOperatorDescription.CanGrow = false;
            xrtcStdDetailOperatorDescription.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.op_desc") });
            xrtcStdDetailOperatorDescription.Dpi = 254F;
            xrtcStdDetailOperatorDescription.Name = "xrtcStdDetailOperatorDescription";
            xrtcStdDetailOperatorDescription.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrtcStdDetailOperatorDescription.StylePriority.UsePadding = false;
            xrtcStdDetailOperatorDescription.Weight = 0.20889807204449629D;
            //
            // xrtcStdDetailTotalLoad
            //
            xrtcStdDetailTotalLoad.CanGrow = false;
            xrtcStdDetailTotalLoad.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.total_load", "{0:n}") });
            xrtcStdDetailTotalLoad.Dpi = 254F;
            xrtcStdDetailTotalLoad.Name = "xrtcStdDetailTotalLoad";
            xrtcStdDetailTotalLoad.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrtcStdDetailTotalLoad.StylePriority.UsePadding = false;
            xrtcStdDetailTotalLoad.StylePriority.UseTextAlignment = false;
            xrtcStdDetailTotalLoad.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            xrtcStdDetailTotalLoad.Weight = 0.26373386316712566D;
            //
            // xrtcStdDetailTotalAmount
            //
            xrtcStdDetailTotalAmount.CanGrow = false;
            xrtcStdDetailTotalAmount.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.total_amount", "{0:n}") });
            xrtcStdDetailTotalAmount.Dpi = 254F;
            xrtcStdDetailTotalAmount.Name = "xrtcStdDetailTotalAmount";
            xrtcStdDetailTotalAmount.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrtcStdDetailTotalAmount.StylePriority.UsePadding = false;
            xrtcStdDetailTotalAmount.StylePriority.UseTextAlignment = false;
            xrtcStdDetailTotalAmount.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            xrtcStdDetailTotalAmount.Weight = 0.2665970535262748D;
            //
            // xrtcStdDetailTotalBonus
            //
            xrtcStdDetailTotalBonus.CanGrow = false;
            xrtcStdDetailTotalBonus.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.bonus_amount", "{0:n}") });
            xrtcStdDetailTotalBonus.Dpi = 254F;
            xrtcStdDetailTotalBonus.Name = "xrtcStdDetailTotalBonus";
            xrtcStdDetailTotalBonus.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrtcStdDetailTotalBonus.StylePriority.UsePadding = false;
            xrtcStdDetailTotalBonus.StylePriority.UseTextAlignment = false;
            xrtcStdDetailTotalBonus.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            xrtcStdDetailTotalBonus.Weight = 0.2665970660293603D;
            //
            // xrtcStdDetailTotalBalance
            //
            xrtcStdDetailTotalBalance.CanGrow = false;
            xrtcStdDetailTotalBalance.Dpi = 254F;
            xrtcStdDetailTotalBalance.Name = "xrtcStdDetailTotalBalance";
            xrtcStdDetailTotalBalance.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrtcStdDetailTotalBalance.StylePriority.UsePadding = false;
            xrtcStdDetailTotalBalance.StylePriority.UseTextAlignment = false;
            xrtcStdDetailTotalBalance.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            xrtcStdDetailTotalBalance.Weight = 0.27689077529786077D;
            //
            // xrtcStdDetailTransAmount
            //
            xrtcStdDetailTransAmount.CanGrow = false;
            xrtcStdDetailTransAmount.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.trans_amount", "{0:n}") });
            xrtcStdDetailTransAmount.Dpi = 254F;
            xrtcStdDetailTransAmount.Name = "xrtcStdDetailTransAmount";
            xrtcStdDetailTransAmount.StylePriority.UseTextAlignment = false;
            xrtcStdDetailTransAmount.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            xrtcStdDetailTransAmount.Weight = 0.21945003013278366D;
            //
            // xrtcStdDetailOffline
            //
            xrtcStdDetailOffline.Borders = DevExpress.XtraPrinting.BorderSide.Right;
            xrtcStdDetailOffline.CanGrow = false;
            xrtcStdDetailOffline.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.offline_trans") });
            xrtcStdDetailOffline.Dpi = 254F;
            xrtcStdDetailOffline.Name = "xrtcStdDetailOffline";
            xrtcStdDetailOffline.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrtcStdDetailOffline.StylePriority.UseBorders = false;
            xrtcStdDetailOffline.StylePriority.UsePadding = false;
            xrtcStdDetailOffline.Weight = 0.14584431467662068D;
            //
            // customerStatementDataset1
            //
            customerStatementDataset1.DataSetName = "CustomerStatementDataset";
            customerStatementDataset1.Locale = new System.Globalization.CultureInfo("en-US");
            customerStatementDataset1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            //
            // companyGroupHeader
            //
            companyGroupHeader.BackColor = System.Drawing.Color.Transparent;
            companyGroupHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrtCompanyGroupHeader });
            companyGroupHeader.Dpi = 254F;
            companyGroupHeader.GroupFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] { new DevExpress.XtraReports.UI.GroupField("company_code", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending), new DevExpress.XtraReports.UI.GroupField("company_desc", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending) });
            companyGroupHeader.HeightF = 89.9375F;
            companyGroupHeader.Level = 4;
            companyGroupHeader.Name = "companyGroupHeader";
            companyGroupHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            companyGroupHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            companyGroupHeader.BeforePrint += companyHeader_BeforePrint;
            //
            // xrtCompanyGroupHeader
            //
            xrtCompanyGroupHeader.Dpi = 254F;
            xrtCompanyGroupHeader.LocationFloat = new DevExpress.Utils.PointFloat(0F, 7F);
            xrtCompanyGroupHeader.Name = "xrtCompanyGroupHeader";
            xrtCompanyGroupHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 96F);
            xrtCompanyGroupHeader.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { xrtrCompanyGroupHeaderRow });
            xrtCompanyGroupHeader.SizeF = new System.Drawing.SizeF(2775F, 75F);
            xrtCompanyGroupHeader.StyleName = "Header1";
            xrtCompanyGroupHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            //
            // xrtrCompanyGroupHeaderRow
            //
            xrtrCompanyGroupHeaderRow.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrtcHdrCompanyLabel, xrtcHdrCompanyCode, xrtcHdrCompanyDescription });
            xrtrCompanyGroupHeaderRow.Dpi = 254F;
            xrtrCompanyGroupHeaderRow.Name = "xrtrCompanyGroupHeaderRow";
            xrtrCompanyGroupHeaderRow.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 96F);
            xrtrCompanyGroupHeaderRow.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            xrtrCompanyGroupHeaderRow.Weight = 1D;
            //
            // xrtcHdrCompanyLabel
            //
            xrtcHdrCompanyLabel.Dpi = 254F;
            xrtcHdrCompanyLabel.Name = "xrtcHdrCompanyLabel";
            xrtcHdrCompanyLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrtcHdrCompanyLabel.Text = "Company";
            InitializeComponentPart2();
            InitializeComponentPart3();
            InitializeComponentPart4();
        }
    }
}
