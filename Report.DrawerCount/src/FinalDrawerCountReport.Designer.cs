namespace Report.DrawerCount {
    public partial class FinalDrawerCountReport : DevExpress.XtraReports.UI.XtraReport {
        private void InitializeComponent() {
            DevExpress.XtraReports.UI.XRSummary a = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary b = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary c = new DevExpress.XtraReports.UI.XRSummary();

            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.xrLabel3 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel1 = new DevExpress.XtraReports.UI.XRPanel();
            this.lbEnvForCoins = new DevExpress.XtraReports.UI.XRLabel();
            this.tbEnvForCoins = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel5 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlEnvelope = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlShopCode = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlTill = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlOperator = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlInitialCountDate = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlClosing = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlFinalDate = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel4 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel11 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel7 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel8 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel9 = new DevExpress.XtraReports.UI.XRLabel();
            this.PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            this.xrLine4 = new DevExpress.XtraReports.UI.XRLine();
            this.xrlTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.xpbLogo = new DevExpress.XtraReports.UI.XRPictureBox();
            this.PageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
            this.xrlVisibility = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLine3 = new DevExpress.XtraReports.UI.XRLine();
            this.xrPageInfo1 = new DevExpress.XtraReports.UI.XRPageInfo();
            this.xrlPrintedBy = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPageInfo2 = new DevExpress.XtraReports.UI.XRPageInfo();
            this.grpCountSummary = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.xrLabel110 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel2 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel10 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel21 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlTicketsHours = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlDuration = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlNrTickets = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlLblTicketsHours = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel102 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel116 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlWithdrawals = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel97 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlInDrawer = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlSubtotal = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlShiftDifference = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlComputedDrawer = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel113 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel99 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel112 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlTotalFromSales = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel100 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlDeposits = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel101 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel98 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel111 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrpSaleAmounts = new DevExpress.XtraReports.UI.XRPanel();
            this.xrlPrepayCash = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlPrepayCreditCard = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlPrepayCheques = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel6 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel19 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel20 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel17 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel18 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel105 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel106 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel103 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel107 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel104 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel108 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel109 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlTotalPayments = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel25 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel26 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel27 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlPrepayVouchers = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel44 = new DevExpress.XtraReports.UI.XRLabel();
            this.srCash = new DevExpress.XtraReports.UI.DetailReportBand();
            this.dtlCashDetails = new DevExpress.XtraReports.UI.DetailBand();
            this.xrIsCoin = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel22 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel23 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrAmount = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlCashMultiply = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlCashEqual = new DevExpress.XtraReports.UI.XRLabel();
            this.GroupHeader2 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.xrCashText = new DevExpress.XtraReports.UI.XRLabel();
            this.GroupFooter2 = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.xrLineCash = new DevExpress.XtraReports.UI.XRLine();
            this.xrlTotalCash = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlTotalCashText = new DevExpress.XtraReports.UI.XRLabel();
            this.GroupFooter4 = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.xrTotalNotes = new DevExpress.XtraReports.UI.XRLabel();
            this.xrTotalCoins = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel12 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLine1 = new DevExpress.XtraReports.UI.XRLine();
            this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            this.drawerDataSet = new Report.DrawerCount.DrawerCountDataSet();
            this.srCreditSummary = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail2 = new DevExpress.XtraReports.UI.DetailBand();
            this.xrLabel29 = new DevExpress.XtraReports.UI.XRLabel();
            this.GroupHeader3 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.xrLabel28 = new DevExpress.XtraReports.UI.XRLabel();
            this.GroupFooter3 = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.xrLine2 = new DevExpress.XtraReports.UI.XRLine();
            this.xrLabel39 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel40 = new DevExpress.XtraReports.UI.XRLabel();
            this.srCreditDetails = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail3 = new DevExpress.XtraReports.UI.DetailBand();
            this.xrLabel13 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel41 = new DevExpress.XtraReports.UI.XRLabel();
            this.GroupHeader6 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.xrLabel15 = new DevExpress.XtraReports.UI.XRLabel();
            this.GroupFooter6 = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.xrLine5 = new DevExpress.XtraReports.UI.XRLine();
            this.xrLabel46 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel47 = new DevExpress.XtraReports.UI.XRLabel();
            this.srChequeSummary = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail4 = new DevExpress.XtraReports.UI.DetailBand();
            this.xrLabel49 = new DevExpress.XtraReports.UI.XRLabel();
            this.GroupHeader7 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.xrLabel48 = new DevExpress.XtraReports.UI.XRLabel();
            this.GroupFooter7 = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.xrLine6 = new DevExpress.XtraReports.UI.XRLine();
            this.xrLabel55 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel54 = new DevExpress.XtraReports.UI.XRLabel();
            this.srChequeDetails = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail5 = new DevExpress.XtraReports.UI.DetailBand();
            this.xrLabel57 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel58 = new DevExpress.XtraReports.UI.XRLabel();
            this.GroupFooter9 = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.xrLine7 = new DevExpress.XtraReports.UI.XRLine();
            this.xrLabel60 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel59 = new DevExpress.XtraReports.UI.XRLabel();
            this.GroupHeader10 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.xrLabel56 = new DevExpress.XtraReports.UI.XRLabel();
            this.srVoucherSummary = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail6 = new DevExpress.XtraReports.UI.DetailBand();
            this.xrLabel66 = new DevExpress.XtraReports.UI.XRLabel();
            this.GroupHeader11 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.xrLabel65 = new DevExpress.XtraReports.UI.XRLabel();
            this.GroupFooter11 = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.xrLine8 = new DevExpress.XtraReports.UI.XRLine();
            this.xrLabel68 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel67 = new DevExpress.XtraReports.UI.XRLabel();
            this.srVoucherDetails = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail7 = new DevExpress.XtraReports.UI.DetailBand();
            this.xrLabel74 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel75 = new DevExpress.XtraReports.UI.XRLabel();
            this.GroupFooter13 = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.xrLine9 = new DevExpress.XtraReports.UI.XRLine();
            this.xrLabel81 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel80 = new DevExpress.XtraReports.UI.XRLabel();
            this.GroupHeader14 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.xrLabel73 = new DevExpress.XtraReports.UI.XRLabel();
            this.srCurrency = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail8 = new DevExpress.XtraReports.UI.DetailBand();
            this.GroupFooter15 = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.xrLine10 = new DevExpress.XtraReports.UI.XRLine();
            this.xrLabel95 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlTotalCurrencies = new DevExpress.XtraReports.UI.XRLabel();
            this.GroupHeader16 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.xrLabel82 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel96 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlCurrencyAmount = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel84 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlQuantity = new DevExpress.XtraReports.UI.XRLabel();
            this.DetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail1 = new DevExpress.XtraReports.UI.DetailBand();
            this.xrLabel61 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel62 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel53 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel14 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel16 = new DevExpress.XtraReports.UI.XRLabel();
            this.GroupFooter1 = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.xrLabel83 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlMultiplier = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlEqual = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel87 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlAmountDetail = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel89 = new DevExpress.XtraReports.UI.XRLabel();
            this.grpCashDifference = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.xrLabel35 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlCashDifference = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlSoldCash = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlCashMovements = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlInitialCash = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlCountedCash = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel119 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel118 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel117 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel115 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel114 = new DevExpress.XtraReports.UI.XRLabel();
            this.grpCurrencyDifference = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.xrlCurrenciesMovements = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel42 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel127 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlCurrencyDifference = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel126 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlInitialCurrencies = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlCountedCurrency = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel121 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel34 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel33 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel32 = new DevExpress.XtraReports.UI.XRLabel();
            this.grpCreditDifference = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.xrlCreditCardsMovements = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel50 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel132 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlCreditCardDifference = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlSoldCreditCard = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlCountedCreditCard = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel93 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel92 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel90 = new DevExpress.XtraReports.UI.XRLabel();
            this.grpVoucherDifference = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.xrlVouchersMovements = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel51 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel137 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlVoucherDifference = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlSoldVouchers = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlCountedVoucher = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel133 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel129 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel91 = new DevExpress.XtraReports.UI.XRLabel();
            this.grpChequeDifference = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.xrlChequesMovements = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel52 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel144 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlChequeDifference = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlSoldCheques = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlCountedCheque = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel140 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel139 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel138 = new DevExpress.XtraReports.UI.XRLabel();
            this.grpInDrawer = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.xrLine11 = new DevExpress.XtraReports.UI.XRLine();
            this.xrLabel36 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel30 = new DevExpress.XtraReports.UI.XRLabel();
            this.grpOtherPayments = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.xrlCardsTotal = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel45 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlTakeIn = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel43 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlSubsidies = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel38 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel37 = new DevExpress.XtraReports.UI.XRLabel();
            this.topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
            this.bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.DetailHeaderStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.DetailEvenStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.TitleStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.DetailOddStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.PageFooterStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.ParameterValuesStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.ParameterBoxStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.ParameterLabelsStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.SeparatorLineStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.DetailFooterStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Header1Style = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Footer1Style = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Header2Style = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Header3Style = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Header4Style = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Footer4Style = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Footer3Style = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Footer2Style = new DevExpress.XtraReports.UI.XRControlStyle();
            this.formattingRule1 = new DevExpress.XtraReports.UI.FormattingRule();
            ((System.ComponentModel.ISupportInitialize)(this.drawerDataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            //
            // Detail
            //
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel3});
            this.Detail.Dpi = 254F;
            this.Detail.HeightF = 91.79169F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.Detail.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.Detail_BeforePrint);
            //
            // xrLabel3
            //
            this.xrLabel3.Dpi = 254F;
            this.xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(9.999914F, 12.79169F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel3.SizeF = new System.Drawing.SizeF(1865F, 79F);
            this.xrLabel3.StyleName = "Header1Style";
            this.xrLabel3.Text = "Drawer counting";
            this.xrLabel3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            //
            // xrPanel1
            //
            this.xrPanel1.BackColor = System.Drawing.Color.Gainsboro;
            this.xrPanel1.BorderColor = System.Drawing.Color.Navy;
            this.xrPanel1.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrPanel1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.lbEnvForCoins,
            this.tbEnvForCoins,
            this.xrLabel5,
            this.xrlEnvelope,
            this.xrlShopCode,
            this.xrlTill,
            this.xrlOperator,
            this.xrlInitialCountDate,
            this.xrlClosing,
            this.xrlFinalDate,
            this.xrLabel4,
            this.xrLabel1,
            this.xrLabel11,
            this.xrLabel7,
            this.xrLabel8,
            this.xrLabel9});
            this.xrPanel1.Dpi = 254F;
            this.xrPanel1.LocationFloat = new DevExpress.Utils.PointFloat(16.99997F, 170F);
            this.xrPanel1.Name = "xrPanel1";
            this.xrPanel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xrPanel1.SizeF = new System.Drawing.SizeF(1865F, 270.2916F);
            this.xrPanel1.StyleName = "ParameterBoxStyle";
            //
            // lbEnvForCoins
            //
            this.lbEnvForCoins.CanGrow = false;
            this.lbEnvForCoins.Dpi = 254F;
            this.lbEnvForCoins.LocationFloat = new DevExpress.Utils.PointFloat(1063.167F, 215.0001F);
            this.lbEnvForCoins.Name = "lbEnvForCoins";
            this.lbEnvForCoins.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lbEnvForCoins.SizeF = new System.Drawing.SizeF(429.021F, 42.00002F);
            this.lbEnvForCoins.StyleName = "ParameterLabelsStyle";
            this.lbEnvForCoins.StylePriority.UseTextAlignment = false;
            this.lbEnvForCoins.Text = "Envelope for coins :";
            this.lbEnvForCoins.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.lbEnvForCoins.Visible = false;
            this.lbEnvForCoins.WordWrap = false;
            //
            // tbEnvForCoins
            //
            this.tbEnvForCoins.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "GeneralData.EnvelopeNumberForCoins")});
            this.tbEnvForCoins.Dpi = 254F;
            this.tbEnvForCoins.LocationFloat = new DevExpress.Utils.PointFloat(1503.375F, 215.0001F);
            this.tbEnvForCoins.Multiline = true;
            this.tbEnvForCoins.Name = "tbEnvForCoins";
            this.tbEnvForCoins.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.tbEnvForCoins.SizeF = new System.Drawing.SizeF(351.75F, 42.00002F);
            this.tbEnvForCoins.StyleName = "ParameterValuesStyle";
            this.tbEnvForCoins.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.tbEnvForCoins.Visible = false;
            //
            // xrLabel5
            //
            this.xrLabel5.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "GeneralData.EnvelopeNumber")});
            this.xrLabel5.Dpi = 254F;
            this.xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(1503.375F, 173F);
            this.xrLabel5.Multiline = true;
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel5.SizeF = new System.Drawing.SizeF(351.75F, 42.00002F);
            this.xrLabel5.StyleName = "ParameterValuesStyle";
            this.xrLabel5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            //
            // xrlEnvelope
            //
            this.xrlEnvelope.CanGrow = false;
            this.xrlEnvelope.Dpi = 254F;
            this.xrlEnvelope.LocationFloat = new DevExpress.Utils.PointFloat(1063.167F, 173F);
            this.xrlEnvelope.Name = "xrlEnvelope";
            this.xrlEnvelope.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlEnvelope.SizeF = new System.Drawing.SizeF(429.021F, 42.00002F);
            this.xrlEnvelope.StyleName = "ParameterLabelsStyle";
            this.xrlEnvelope.StylePriority.UseTextAlignment = false;
            this.xrlEnvelope.Text = "Envelope :";
            this.xrlEnvelope.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrlEnvelope.WordWrap = false;
            //
            // xrlShopCode
            //
            this.xrlShopCode.CanGrow = false;
            this.xrlShopCode.Dpi = 254F;
            this.xrlShopCode.LocationFloat = new DevExpress.Utils.PointFloat(26F, 5F);
            this.xrlShopCode.Name = "xrlShopCode";
            this.xrlShopCode.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlShopCode.SizeF = new System.Drawing.SizeF(601F, 42F);
            this.xrlShopCode.StyleName = "ParameterLabelsStyle";
            this.xrlShopCode.Text = "Shop code :";
            this.xrlShopCode.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrlShopCode.WordWrap = false;
            //
            // xrlTill
            //
            this.xrlTill.CanGrow = false;
            this.xrlTill.Dpi = 254F;
            this.xrlTill.LocationFloat = new DevExpress.Utils.PointFloat(26F, 47F);
            this.xrlTill.Name = "xrlTill";
            this.xrlTill.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlTill.SizeF = new System.Drawing.SizeF(601F, 42F);
            this.xrlTill.StyleName = "ParameterLabelsStyle";
            this.xrlTill.Text = "Till :";
            this.xrlTill.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrlTill.WordWrap = false;
            //
            // xrlOperator
            //
            this.xrlOperator.CanGrow = false;
            this.xrlOperator.Dpi = 254F;
            this.xrlOperator.LocationFloat = new DevExpress.Utils.PointFloat(26F, 89F);
            this.xrlOperator.Name = "xrlOperator";
            this.xrlOperator.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlOperator.SizeF = new System.Drawing.SizeF(601F, 42F);
            this.xrlOperator.StyleName = "ParameterLabelsStyle";
            this.xrlOperator.Text = "Operator :";
            this.xrlOperator.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrlOperator.WordWrap = false;
            //
            // xrlInitialCountDate
            //
            this.xrlInitialCountDate.CanGrow = false;
            this.xrlInitialCountDate.Dpi = 254F;
            this.xrlInitialCountDate.LocationFloat = new DevExpress.Utils.PointFloat(26F, 131F);
            this.xrlInitialCountDate.Name = "xrlInitialCountDate";
            this.xrlInitialCountDate.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlInitialCountDate.SizeF = new System.Drawing.SizeF(601F, 42F);
            this.xrlInitialCountDate.StyleName = "ParameterLabelsStyle";
            this.xrlInitialCountDate.Text = "Initial drawer count date :";
            this.xrlInitialCountDate.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrlInitialCountDate.WordWrap = false;
            //
            // xrlClosing
            //
            this.xrlClosing.CanGrow = false;
            this.xrlClosing.Dpi = 254F;
            this.xrlClosing.LocationFloat = new DevExpress.Utils.PointFloat(26F, 173F);
            this.xrlClosing.Name = "xrlClosing";
            this.xrlClosing.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlClosing.SizeF = new System.Drawing.SizeF(601F, 42F);
            this.xrlClosing.StyleName = "ParameterLabelsStyle";
            this.xrlClosing.Text = "Secondary closing :";
            this.xrlClosing.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrlClosing.WordWrap = false;
            //
            // xrlFinalDate
            //
            this.xrlFinalDate.CanGrow = false;
            this.xrlFinalDate.Dpi = 254F;
            this.xrlFinalDate.LocationFloat = new DevExpress.Utils.PointFloat(26F, 215F);
            this.xrlFinalDate.Multiline = true;
            this.xrlFinalDate.Name = "xrlFinalDate";
            this.xrlFinalDate.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlFinalDate.SizeF = new System.Drawing.SizeF(601F, 42F);
            this.xrlFinalDate.StyleName = "ParameterLabelsStyle";
            this.xrlFinalDate.StylePriority.UseTextAlignment = false;
            this.xrlFinalDate.Text = "Final drawer count date :";
            this.xrlFinalDate.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrlFinalDate.WordWrap = false;
            //
            // xrLabel4
            //
            this.xrLabel4.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "GeneralData.Shop", "{0}")});
            this.xrLabel4.Dpi = 254F;
            this.xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(662F, 5.000018F);
            this.xrLabel4.Multiline = true;
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel4.SizeF = new System.Drawing.SizeF(1193.125F, 42F);
            this.xrLabel4.StyleName = "ParameterValuesStyle";
            this.xrLabel4.Text = "xrLabel4";
            this.xrLabel4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            //
            // xrLabel1
            //
            this.xrLabel1.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "GeneralData.Till", "{0}")});
            this.xrLabel1.Dpi = 254F;
            this.xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(662F, 47F);
            this.xrLabel1.Multiline = true;
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel1.SizeF = new System.Drawing.SizeF(1193.125F, 42F);
            this.xrLabel1.StyleName = "ParameterValuesStyle";
            this.xrLabel1.Text = "xrLabel1";
            this.xrLabel1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            //
            // xrLabel11
            //
            this.xrLabel11.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "GeneralData.Operator", "{0}")});
            this.xrLabel11.Dpi = 254F;
            this.xrLabel11.LocationFloat = new DevExpress.Utils.PointFloat(662F, 88.99998F);
            this.xrLabel11.Multiline = true;
            this.xrLabel11.Name = "xrLabel11";
            this.xrLabel11.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel11.SizeF = new System.Drawing.SizeF(1193.125F, 42.00001F);
            this.xrLabel11.StyleName = "ParameterValuesStyle";
            this.xrLabel11.Text = "xrLabel11";
            this.xrLabel11.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            //
            // xrLabel7
            //
            this.xrLabel7.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "GeneralData.InitialCountDate", "{0:g}")});
            this.xrLabel7.Dpi = 254F;
            this.xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(662F, 131F);
            this.xrLabel7.Multiline = true;
            this.xrLabel7.Name = "xrLabel7";
            this.xrLabel7.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel7.SizeF = new System.Drawing.SizeF(701F, 42F);
            this.xrLabel7.StyleName = "ParameterValuesStyle";
            this.xrLabel7.Text = "xrLabel7";
            this.xrLabel7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            //
            // xrLabel8
            //
            this.xrLabel8.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "GeneralData.ClosingShift", "{0:g}")});
            this.xrLabel8.Dpi = 254F;
            this.xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(662F, 173F);
            this.xrLabel8.Multiline = true;
            this.xrLabel8.Name = "xrLabel8";
            this.xrLabel8.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel8.SizeF = new System.Drawing.SizeF(375.5625F, 42F);
            this.xrLabel8.StyleName = "ParameterValuesStyle";
            this.xrLabel8.Text = "xrLabel8";
            this.xrLabel8.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            //
            // xrLabel9
            //
            this.xrLabel9.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "GeneralData.FinalCountDate", "{0:g}")});
            this.xrLabel9.Dpi = 254F;
            this.xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(662F, 215F);
            this.xrLabel9.Multiline = true;
            this.xrLabel9.Name = "xrLabel9";
            this.xrLabel9.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel9.SizeF = new System.Drawing.SizeF(351.75F, 42.00002F);
            this.xrLabel9.StyleName = "ParameterValuesStyle";
            this.xrLabel9.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            //
            // PageHeader
            //
            this.PageHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPanel1,
            this.xrLine4,
            this.xrlTitle,
            this.xpbLogo});
            this.PageHeader.Dpi = 254F;
            this.PageHeader.HeightF = 495F;
            this.PageHeader.Name = "PageHeader";
            this.PageHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.PageHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            //
            // xrLine4
            //
            this.xrLine4.Dpi = 254F;
            this.xrLine4.LineWidth = 2;
            this.xrLine4.LocationFloat = new DevExpress.Utils.PointFloat(15.99995F, 452F);
            this.xrLine4.Name = "xrLine4";
            this.xrLine4.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xrLine4.SizeF = new System.Drawing.SizeF(1864F, 43F);
            //
            // xrlTitle
            //
            this.xrlTitle.Dpi = 254F;
            this.xrlTitle.LocationFloat = new DevExpress.Utils.PointFloat(40F, 0F);
            this.xrlTitle.Name = "xrlTitle";
            this.xrlTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlTitle.SizeF = new System.Drawing.SizeF(1544F, 156F);
            this.xrlTitle.StyleName = "TitleStyle";
            this.xrlTitle.Text = "Final drawer count";
            this.xrlTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            //
            // xpbLogo
            //
            this.xpbLogo.Dpi = 254F;
            this.xpbLogo.LocationFloat = new DevExpress.Utils.PointFloat(1627F, 0F);
            this.xpbLogo.Name = "xpbLogo";
            this.xpbLogo.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xpbLogo.SizeF = new System.Drawing.SizeF(254F, 170F);
            this.xpbLogo.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            //
            // PageFooter
            //
            this.PageFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrlVisibility,
            this.xrLine3,
            this.xrPageInfo1,
            this.xrlPrintedBy,
            this.xrPageInfo2});
            this.PageFooter.Dpi = 254F;
            this.PageFooter.HeightF = 98.02083F;
            this.PageFooter.Name = "PageFooter";
            this.PageFooter.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.PageFooter.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            //
            // xrlVisibility
            //
            this.xrlVisibility.Dpi = 254F;
            this.xrlVisibility.LocationFloat = new DevExpress.Utils.PointFloat(1108.062F, 42.99996F);
            this.xrlVisibility.Name = "xrlVisibility";
            this.xrlVisibility.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlVisibility.SizeF = new System.Drawing.SizeF(518.9376F, 41.99999F);
            this.xrlVisibility.StyleName = "PageFooterStyle";
            this.xrlVisibility.StylePriority.UseTextAlignment = false;
            this.xrlVisibility.Text = "Visibility";
            this.xrlVisibility.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            //
            // xrLine3
            //
            this.xrLine3.Dpi = 254F;
            this.xrLine3.LineWidth = 2;
            this.xrLine3.LocationFloat = new DevExpress.Utils.PointFloat(16.99997F, 0F);
            this.xrLine3.Name = "xrLine3";
            this.xrLine3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xrLine3.SizeF = new System.Drawing.SizeF(1864F, 43F);
            //
            // xrPageInfo1
            //
            this.xrPageInfo1.Dpi = 254F;
            this.xrPageInfo1.LocationFloat = new DevExpress.Utils.PointFloat(12.99993F, 42.99996F);
            this.xrPageInfo1.Name = "xrPageInfo1";
            this.xrPageInfo1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrPageInfo1.PageInfo = DevExpress.XtraPrinting.PageInfo.DateTime;
            this.xrPageInfo1.SizeF = new System.Drawing.SizeF(483.6877F, 43F);
            this.xrPageInfo1.StyleName = "PageFooterStyle";
            this.xrPageInfo1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrPageInfo1.TextFormatString = "{0:dddd, dd MMMM yyyy HH:mm}";
            //
            // xrlPrintedBy
            //
            this.xrlPrintedBy.Dpi = 254F;
            this.xrlPrintedBy.LocationFloat = new DevExpress.Utils.PointFloat(507.7708F, 45F);
            this.xrlPrintedBy.Name = "xrlPrintedBy";
            this.xrlPrintedBy.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlPrintedBy.SizeF = new System.Drawing.SizeF(590.0417F, 41F);
            this.xrlPrintedBy.StyleName = "PageFooterStyle";
            this.xrlPrintedBy.Text = "Printed by";
            this.xrlPrintedBy.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            //
            // xrPageInfo2
            //
            this.xrPageInfo2.Dpi = 254F;
            this.xrPageInfo2.LocationFloat = new DevExpress.Utils.PointFloat(1627F, 45F);
            this.xrPageInfo2.Name = "xrPageInfo2";
            this.xrPageInfo2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrPageInfo2.SizeF = new System.Drawing.SizeF(253.0002F, 43.00001F);
            this.xrPageInfo2.StyleName = "PageFooterStyle";
            this.xrPageInfo2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrPageInfo2.TextFormatString = "Page {0} of {1}";
            //
            // grpCountSummary
            //
            this.grpCountSummary.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel110,
            this.xrPanel2,
            this.xrpSaleAmounts});
            this.grpCountSummary.Dpi = 254F;
            this.grpCountSummary.HeightF = 1558.104F;
            this.grpCountSummary.Level = 1;
            this.grpCountSummary.Name = "grpCountSummary";
            this.grpCountSummary.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.grpCountSummary.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.grpCountSummary.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.grpCountSummary_BeforePrint);
            //
            // xrLabel110
            //
            this.xrLabel110.Dpi = 254F;
            this.xrLabel110.LocationFloat = new DevExpress.Utils.PointFloat(0.8957787F, 1479.104F);
            this.xrLabel110.Name = "xrLabel110";
            this.xrLabel110.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel110.SizeF = new System.Drawing.SizeF(1865F, 79F);
            this.xrLabel110.StyleName = "Header1Style";
            this.xrLabel110.Text = "Counted difference details";
            this.xrLabel110.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            //
            // xrPanel2
            //
            this.xrPanel2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel10,
            this.xrLabel21,
            this.xrlTicketsHours,
            this.xrlDuration,
            this.xrlNrTickets,
            this.xrlLblTicketsHours,
            this.xrLabel102,
            this.xrLabel116,
            this.xrlWithdrawals,
            this.xrLabel97,
            this.xrlInDrawer,
            this.xrlSubtotal,
            this.xrlShiftDifference,
            this.xrlComputedDrawer,
            this.xrLabel113,
            this.xrLabel99,
            this.xrLabel112,
            this.xrlTotalFromSales,
            this.xrLabel100,
            this.xrlDeposits,
            this.xrLabel101,
            this.xrLabel98,
            this.xrLabel111});
            this.xrPanel2.Dpi = 254F;
            this.xrPanel2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 728.0001F);
            this.xrPanel2.Name = "xrPanel2";
            this.xrPanel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xrPanel2.SizeF = new System.Drawing.SizeF(1892F, 720.0416F);
            //
            // xrLabel10
            //
            this.xrLabel10.CanGrow = false;
            this.xrLabel10.Dpi = 254F;
            this.xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(238F, 544.1044F);
            this.xrLabel10.Name = "xrLabel10";
            this.xrLabel10.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel10.SizeF = new System.Drawing.SizeF(556F, 40F);
            this.xrLabel10.StyleName = "ParameterLabelsStyle";
            this.xrLabel10.Text = "Shift duration:";
            this.xrLabel10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrLabel10.WordWrap = false;
            //
            // xrLabel21
            //
            this.xrLabel21.CanGrow = false;
            this.xrLabel21.Dpi = 254F;
            this.xrLabel21.LocationFloat = new DevExpress.Utils.PointFloat(238F, 597.1044F);
            this.xrLabel21.Name = "xrLabel21";
            this.xrLabel21.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel21.SizeF = new System.Drawing.SizeF(556F, 40F);
            this.xrLabel21.StyleName = "ParameterLabelsStyle";
            this.xrLabel21.Text = "Nr. tickets:";
            this.xrLabel21.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrLabel21.WordWrap = false;
            //
            // xrlTicketsHours
            //
            this.xrlTicketsHours.Dpi = 254F;
            this.xrlTicketsHours.LocationFloat = new DevExpress.Utils.PointFloat(794F, 650.1044F);
            this.xrlTicketsHours.Multiline = true;
            this.xrlTicketsHours.Name = "xrlTicketsHours";
            this.xrlTicketsHours.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlTicketsHours.SizeF = new System.Drawing.SizeF(384F, 55F);
            this.xrlTicketsHours.StyleName = "DetailFooterStyle";
            this.xrlTicketsHours.StylePriority.UseTextAlignment = false;
            a.FormatString = "{0:N}";
            this.xrlTicketsHours.Summary = a;
            this.xrlTicketsHours.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            //
            // xrlDuration
            //
            this.xrlDuration.CanGrow = false;
            this.xrlDuration.Dpi = 254F;
            this.xrlDuration.LocationFloat = new DevExpress.Utils.PointFloat(833F, 544.1044F);
            this.xrlDuration.Multiline = true;
            this.xrlDuration.Name = "xrlDuration";
            this.xrlDuration.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlDuration.SizeF = new System.Drawing.SizeF(344F, 40F);
            this.xrlDuration.StyleName = "ParameterValuesStyle";
            this.xrlDuration.StylePriority.UseTextAlignment = false;
            b.FormatString = "{0:N}";
            this.xrlDuration.Summary = b;
            this.xrlDuration.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            //
            // xrlNrTickets
            //
            this.xrlNrTickets.CanGrow = false;
            this.xrlNrTickets.Dpi = 254F;
            this.xrlNrTickets.LocationFloat = new DevExpress.Utils.PointFloat(833F, 597.1044F);
            this.xrlNrTickets.Multiline = true;
            this.xrlNrTickets.Name = "xrlNrTickets";
            this.xrlNrTickets.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlNrTickets.SizeF = new System.Drawing.SizeF(344F, 40F);
            this.xrlNrTickets.StyleName = "ParameterValuesStyle";
            this.xrlNrTickets.StylePriority.UseTextAlignment = false;
            c.FormatString = "{0:N}";
            this.xrlNrTickets.Summary = c;
            this.xrlNrTickets.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            //
            // xrlLblTicketsHours
            //
            this.xrlLblTicketsHours.CanGrow = false;
            this.xrlLblTicketsHours.Dpi = 254F;
            this.xrlLblTicketsHours.LocationFloat = new DevExpress.Utils.PointFloat(238F, 650.1044F);
            this.xrlLblTicketsHours.Name = "xrlLblTicketsHours";
            this.xrlLblTicketsHours.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlLblTicketsHours.SizeF = new System.Drawing.SizeF(556F, 55F);
            this.xrlLblTicketsHours.StyleName = "DetailFooterStyle";
            this.xrlLblTicketsHours.Text = "TICKETS / HOURS:";
            this.InitializeComponentPart2();
            this.InitializeComponentPart3();
            this.InitializeComponentPart4();
            this.InitializeComponentPart5();
            this.InitializeComponentPart6();
        }
    }
}
