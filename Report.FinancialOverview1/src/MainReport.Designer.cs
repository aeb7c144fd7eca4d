namespace Report.FinancialOverview1
{
    partial class MainReport
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.srDigital = new DevExpress.XtraReports.UI.XRSubreport();
            this.srShops = new DevExpress.XtraReports.UI.XRSubreport();
            this.srWithdrawalDepositReport = new DevExpress.XtraReports.UI.XRSubreport();
            this.srVatsByDay = new DevExpress.XtraReports.UI.XRSubreport();
            this.srPaymentTypeReport = new DevExpress.XtraReports.UI.XRSubreport();
            this.srPaymentReport = new DevExpress.XtraReports.UI.XRSubreport();
            this.srFiscalInfo = new DevExpress.XtraReports.UI.XRSubreport();
            this.srArticleCausalsOperators = new DevExpress.XtraReports.UI.XRSubreport();
            this.srArticleCausalsTills = new DevExpress.XtraReports.UI.XRSubreport();
            this.srVouchers = new DevExpress.XtraReports.UI.XRSubreport();
            this.srVats = new DevExpress.XtraReports.UI.XRSubreport();
            this.srCreditCards = new DevExpress.XtraReports.UI.XRSubreport();
            this.srCurrencies = new DevExpress.XtraReports.UI.XRSubreport();
            this.srGroups = new DevExpress.XtraReports.UI.XRSubreport();
            this.srOperators = new DevExpress.XtraReports.UI.XRSubreport();
            this.srTills = new DevExpress.XtraReports.UI.XRSubreport();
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
            this.xrpVariables = new DevExpress.XtraReports.UI.XRPanel();
            this.xrlCurrency1 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlCurrency = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlTmeFrame1 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel6 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel5 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel4 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel3 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlDateType = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlVisibilityCriteria = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlDateRange = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlOperators = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlTills = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlShops = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlTimeFrame = new DevExpress.XtraReports.UI.XRLabel();
            this.PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            this.xpbLogo = new DevExpress.XtraReports.UI.XRPictureBox();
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
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.BackColor = System.Drawing.Color.Transparent;
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.srDigital,
            this.srShops,
            this.srWithdrawalDepositReport,
            this.srVatsByDay,
            this.srPaymentTypeReport,
            this.srPaymentReport,
            this.srFiscalInfo,
            this.srArticleCausalsOperators,
            this.srArticleCausalsTills,
            this.srVouchers,
            this.srVats,
            this.srCreditCards,
            this.srCurrencies,
            this.srGroups,
            this.srOperators,
            this.srTills});
            this.Detail.Dpi = 254F;
            this.Detail.HeightF = 821.2774F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // srDigital
            // 
            this.srDigital.Dpi = 254F;
            this.srDigital.LocationFloat = new DevExpress.Utils.PointFloat(0F, 341.275F);
            this.srDigital.Name = "srDigital";
            this.srDigital.ReportSource = new Report.FinancialOverview1.DigitalDefinitionsReport();
            this.srDigital.SizeF = new System.Drawing.SizeF(100F, 20F);
            // 
            // srShops
            // 
            this.srShops.Dpi = 254F;
            this.srShops.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.srShops.Name = "srShops";
            this.srShops.ReportSource = new Report.FinancialOverview1.ShopsReport();
            this.srShops.SizeF = new System.Drawing.SizeF(100F, 20F);
            // 
            // srWithdrawalDepositReport
            // 
            this.srWithdrawalDepositReport.Dpi = 254F;
            this.srWithdrawalDepositReport.LocationFloat = new DevExpress.Utils.PointFloat(0F, 742.3334F);
            this.srWithdrawalDepositReport.Name = "srWithdrawalDepositReport";
            this.srWithdrawalDepositReport.ReportSource = new Report.FinancialOverview1.WithdrawalDepositReport();
            this.srWithdrawalDepositReport.SizeF = new System.Drawing.SizeF(100F, 20F);
            // 
            // srVatsByDay
            // 
            this.srVatsByDay.Dpi = 254F;
            this.srVatsByDay.LocationFloat = new DevExpress.Utils.PointFloat(0F, 442.3333F);
            this.srVatsByDay.Name = "srVatsByDay";
            this.srVatsByDay.ReportSource = new Report.FinancialOverview1.VatsReportByDay();
            this.srVatsByDay.SizeF = new System.Drawing.SizeF(100F, 20F);
            // 
            // srPaymentTypeReport
            // 
            this.srPaymentTypeReport.Dpi = 254F;
            this.srPaymentTypeReport.LocationFloat = new DevExpress.Utils.PointFloat(0F, 692.3334F);
            this.srPaymentTypeReport.Name = "srPaymentTypeReport";
            this.srPaymentTypeReport.ReportSource = new Report.FinancialOverview1.PaymentTypesReport();
            this.srPaymentTypeReport.SizeF = new System.Drawing.SizeF(100F, 20F);
            // 
            // srPaymentReport
            // 
            this.srPaymentReport.Dpi = 254F;
            this.srPaymentReport.LocationFloat = new DevExpress.Utils.PointFloat(0F, 642.3334F);
            this.srPaymentReport.Name = "srPaymentReport";
            this.srPaymentReport.ReportSource = new Report.FinancialOverview1.PaymentsReport();
            this.srPaymentReport.SizeF = new System.Drawing.SizeF(100F, 20F);
            // 
            // srFiscalInfo
            // 
            this.srFiscalInfo.Dpi = 254F;
            this.srFiscalInfo.LocationFloat = new DevExpress.Utils.PointFloat(0F, 592.3334F);
            this.srFiscalInfo.Name = "srFiscalInfo";
            this.srFiscalInfo.ReportSource = new Report.FinancialOverview1.FiscalInfoReport();
            this.srFiscalInfo.SizeF = new System.Drawing.SizeF(100F, 20F);
            // 
            // srArticleCausalsOperators
            // 
            this.srArticleCausalsOperators.Dpi = 254F;
            this.srArticleCausalsOperators.LocationFloat = new DevExpress.Utils.PointFloat(0F, 542.3333F);
            this.srArticleCausalsOperators.Name = "srArticleCausalsOperators";
            this.srArticleCausalsOperators.ReportSource = new Report.FinancialOverview1.ArticleCausalsOperatorsReport();
            this.srArticleCausalsOperators.SizeF = new System.Drawing.SizeF(100F, 20F);
            // 
            // srArticleCausalsTills
            // 
            this.srArticleCausalsTills.Dpi = 254F;
            this.srArticleCausalsTills.LocationFloat = new DevExpress.Utils.PointFloat(0F, 492.3333F);
            this.srArticleCausalsTills.Name = "srArticleCausalsTills";
            this.srArticleCausalsTills.ReportSource = new Report.FinancialOverview1.ArticleCausalsTillsReport();
            this.srArticleCausalsTills.SizeF = new System.Drawing.SizeF(100F, 20F);
            // 
            // srVouchers
            // 
            this.srVouchers.Dpi = 254F;
            this.srVouchers.LocationFloat = new DevExpress.Utils.PointFloat(0F, 300F);
            this.srVouchers.Name = "srVouchers";
            this.srVouchers.ReportSource = new Report.FinancialOverview1.VouchersReport();
            this.srVouchers.SizeF = new System.Drawing.SizeF(100F, 20F);
            // 
            // srVats
            // 
            this.srVats.Dpi = 254F;
            this.srVats.LocationFloat = new DevExpress.Utils.PointFloat(0F, 392.3333F);
            this.srVats.Name = "srVats";
            this.srVats.ReportSource = new Report.FinancialOverview1.VatsReport();
            this.srVats.SizeF = new System.Drawing.SizeF(100F, 20F);
            // 
            // srCreditCards
            // 
            this.srCreditCards.Dpi = 254F;
            this.srCreditCards.LocationFloat = new DevExpress.Utils.PointFloat(0F, 250F);
            this.srCreditCards.Name = "srCreditCards";
            this.srCreditCards.ReportSource = new Report.FinancialOverview1.CreditCardsReport();
            this.srCreditCards.SizeF = new System.Drawing.SizeF(100F, 20F);
            // 
            // srCurrencies
            // 
            this.srCurrencies.Dpi = 254F;
            this.srCurrencies.LocationFloat = new DevExpress.Utils.PointFloat(0F, 200F);
            this.srCurrencies.Name = "srCurrencies";
            this.srCurrencies.ReportSource = new Report.FinancialOverview1.CurrenciesReport();
            this.srCurrencies.SizeF = new System.Drawing.SizeF(100F, 20F);
            // 
            // srGroups
            // 
            this.srGroups.Dpi = 254F;
            this.srGroups.LocationFloat = new DevExpress.Utils.PointFloat(0F, 150F);
            this.srGroups.Name = "srGroups";
            this.srGroups.ReportSource = new Report.FinancialOverview1.GroupsReport();
            this.srGroups.SizeF = new System.Drawing.SizeF(100F, 20F);
            // 
            // srOperators
            // 
            this.srOperators.Dpi = 254F;
            this.srOperators.LocationFloat = new DevExpress.Utils.PointFloat(0F, 100F);
            this.srOperators.Name = "srOperators";
            this.srOperators.ReportSource = new Report.FinancialOverview1.OperatorsReport();
            this.srOperators.SizeF = new System.Drawing.SizeF(100F, 20F);
            // 
            // srTills
            // 
            this.srTills.Dpi = 254F;
            this.srTills.LocationFloat = new DevExpress.Utils.PointFloat(0F, 50F);
            this.srTills.Name = "srTills";
            this.srTills.ReportSource = new Report.FinancialOverview1.TillsReport();
            this.srTills.SizeF = new System.Drawing.SizeF(100F, 20F);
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
            this.xrlTitle.LocationFloat = new DevExpress.Utils.PointFloat(21.00001F, 5.770844F);
            this.xrlTitle.Name = "xrlTitle";
            this.xrlTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlTitle.SizeF = new System.Drawing.SizeF(2496F, 153.4583F);
            this.xrlTitle.StyleName = "TitleStyle";
            this.xrlTitle.Text = "Financial Overview";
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
            this.PageFooter.HeightF = 111F;
            this.PageFooter.Name = "PageFooter";
            this.PageFooter.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.PageFooter.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLine2
            // 
            this.xrLine2.Dpi = 254F;
            this.xrLine2.LineWidth = 2;
            this.xrLine2.LocationFloat = new DevExpress.Utils.PointFloat(20F, 0F);
            this.xrLine2.Name = "xrLine2";
            this.xrLine2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xrLine2.SizeF = new System.Drawing.SizeF(2750F, 38F);
            this.xrLine2.StyleName = "SeparatorLineStyle";
            // 
            // xrlVisibility
            // 
            this.xrlVisibility.Dpi = 254F;
            this.xrlVisibility.LocationFloat = new DevExpress.Utils.PointFloat(1586F, 42.00002F);
            this.xrlVisibility.Name = "xrlVisibility";
            this.xrlVisibility.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlVisibility.SizeF = new System.Drawing.SizeF(909.8331F, 58F);
            this.xrlVisibility.StyleName = "PageFooterStyle";
            this.xrlVisibility.Text = "Visibility";
            this.xrlVisibility.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlPrintedBy
            // 
            this.xrlPrintedBy.Dpi = 254F;
            this.xrlPrintedBy.LocationFloat = new DevExpress.Utils.PointFloat(603F, 42.00002F);
            this.xrlPrintedBy.Name = "xrlPrintedBy";
            this.xrlPrintedBy.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlPrintedBy.SizeF = new System.Drawing.SizeF(982.9999F, 58F);
            this.xrlPrintedBy.StyleName = "PageFooterStyle";
            this.xrlPrintedBy.Text = "Printed by";
            this.xrlPrintedBy.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrPageInfo2
            // 
            this.xrPageInfo2.Dpi = 254F;
            this.xrPageInfo2.LocationFloat = new DevExpress.Utils.PointFloat(2495.833F, 42.00002F);
            this.xrPageInfo2.Name = "xrPageInfo2";
            this.xrPageInfo2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrPageInfo2.SizeF = new System.Drawing.SizeF(274.1675F, 58F);
            this.xrPageInfo2.StyleName = "PageFooterStyle";
            this.xrPageInfo2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrPageInfo2.TextFormatString = "Page {0} of {1}";
            // 
            // xrPageInfo1
            // 
            this.xrPageInfo1.Dpi = 254F;
            this.xrPageInfo1.LocationFloat = new DevExpress.Utils.PointFloat(20.00001F, 42.00002F);
            this.xrPageInfo1.Name = "xrPageInfo1";
            this.xrPageInfo1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrPageInfo1.PageInfo = DevExpress.XtraPrinting.PageInfo.DateTime;
            this.xrPageInfo1.SizeF = new System.Drawing.SizeF(571.8334F, 58F);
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
            this.xrLine1.LocationFloat = new DevExpress.Utils.PointFloat(20F, 396.6F);
            this.xrLine1.Name = "xrLine1";
            this.xrLine1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xrLine1.SizeF = new System.Drawing.SizeF(2750F, 27.125F);
            this.xrLine1.StyleName = "SeparatorLineStyle";
            // 
            // xrpVariables
            // 
            this.xrpVariables.BackColor = System.Drawing.Color.Gainsboro;
            this.xrpVariables.BorderColor = System.Drawing.Color.Navy;
            this.xrpVariables.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrpVariables.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrlCurrency1,
            this.xrlCurrency,
            this.xrlTmeFrame1,
            this.xrLabel6,
            this.xrLabel5,
            this.xrLabel4,
            this.xrLabel3,
            this.xrLabel2,
            this.xrlDateType,
            this.xrlVisibilityCriteria,
            this.xrlDateRange,
            this.xrlOperators,
            this.xrlTills,
            this.xrlShops,
            this.xrlTimeFrame});
            this.xrpVariables.Dpi = 254F;
            this.xrpVariables.LocationFloat = new DevExpress.Utils.PointFloat(20F, 174.62F);
            this.xrpVariables.Name = "xrpVariables";
            this.xrpVariables.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xrpVariables.SizeF = new System.Drawing.SizeF(2750F, 204.69F);
            this.xrpVariables.StyleName = "ParameterBoxStyle";
            // 
            // xrlCurrency1
            // 
            this.xrlCurrency1.Dpi = 254F;
            this.xrlCurrency1.LocationFloat = new DevExpress.Utils.PointFloat(1364.98F, 151F);
            this.xrlCurrency1.Name = "xrlCurrency1";
            this.xrlCurrency1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlCurrency1.SizeF = new System.Drawing.SizeF(315F, 45F);
            this.xrlCurrency1.StyleName = "ParameterLabelsStyle";
            this.xrlCurrency1.StylePriority.UseTextAlignment = false;
            this.xrlCurrency1.Text = "Currency:";
            this.xrlCurrency1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrlCurrency
            // 
            this.xrlCurrency.CanGrow = false;
            this.xrlCurrency.Dpi = 254F;
            this.xrlCurrency.LocationFloat = new DevExpress.Utils.PointFloat(1680F, 151F);
            this.xrlCurrency.Name = "xrlCurrency";
            this.xrlCurrency.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlCurrency.SizeF = new System.Drawing.SizeF(1029.396F, 45.00003F);
            this.xrlCurrency.StyleName = "ParameterValuesStyle";
            this.xrlCurrency.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlCurrency.WordWrap = false;
            // 
            // xrlTmeFrame1
            // 
            this.xrlTmeFrame1.Dpi = 254F;
            this.xrlTmeFrame1.LocationFloat = new DevExpress.Utils.PointFloat(1364.98F, 106F);
            this.xrlTmeFrame1.Name = "xrlTmeFrame1";
            this.xrlTmeFrame1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlTmeFrame1.SizeF = new System.Drawing.SizeF(315F, 45F);
            this.xrlTmeFrame1.StyleName = "ParameterLabelsStyle";
            this.xrlTmeFrame1.StylePriority.UseTextAlignment = false;
            this.xrlTmeFrame1.Text = "Time frame:";
            this.xrlTmeFrame1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel6
            // 
            this.xrLabel6.Dpi = 254F;
            this.xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(1364.98F, 6F);
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel6.SizeF = new System.Drawing.SizeF(315F, 45F);
            this.xrLabel6.StyleName = "ParameterLabelsStyle";
            this.xrLabel6.StylePriority.UseTextAlignment = false;
            this.xrLabel6.Text = "Date range:";
            this.xrLabel6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel5
            // 
            this.xrLabel5.Dpi = 254F;
            this.xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(6F, 156F);
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel5.SizeF = new System.Drawing.SizeF(259.6042F, 45F);
            this.xrLabel5.StyleName = "ParameterLabelsStyle";
            this.xrLabel5.StylePriority.UseTextAlignment = false;
            this.xrLabel5.Text = "Visibility:";
            this.xrLabel5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel4
            // 
            this.xrLabel4.Dpi = 254F;
            this.xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(6F, 106F);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel4.SizeF = new System.Drawing.SizeF(259.6042F, 45F);
            this.xrLabel4.StyleName = "ParameterLabelsStyle";
            this.xrLabel4.StylePriority.UseTextAlignment = false;
            this.xrLabel4.Text = "Operators:";
            this.xrLabel4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel3
            // 
            this.xrLabel3.Dpi = 254F;
            this.xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(6F, 56F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel3.SizeF = new System.Drawing.SizeF(259.6042F, 45F);
            this.xrLabel3.StyleName = "ParameterLabelsStyle";
            this.xrLabel3.StylePriority.UseTextAlignment = false;
            this.xrLabel3.Text = "Tills:";
            this.xrLabel3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel2
            // 
            this.xrLabel2.Dpi = 254F;
            this.xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(6F, 6F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel2.SizeF = new System.Drawing.SizeF(259.6042F, 45F);
            this.xrLabel2.StyleName = "ParameterLabelsStyle";
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            this.xrLabel2.Text = "Shops:";
            this.xrLabel2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrlDateType
            // 
            this.xrlDateType.Dpi = 254F;
            this.xrlDateType.LocationFloat = new DevExpress.Utils.PointFloat(1680F, 56F);
            this.xrlDateType.Name = "xrlDateType";
            this.xrlDateType.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlDateType.SizeF = new System.Drawing.SizeF(1029.397F, 45F);
            this.xrlDateType.StyleName = "ParameterValuesStyle";
            this.xrlDateType.StylePriority.UseTextAlignment = false;
            this.xrlDateType.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrlVisibilityCriteria
            // 
            this.xrlVisibilityCriteria.CanGrow = false;
            this.xrlVisibilityCriteria.Dpi = 254F;
            this.xrlVisibilityCriteria.LocationFloat = new DevExpress.Utils.PointFloat(275F, 156F);
            this.xrlVisibilityCriteria.Name = "xrlVisibilityCriteria";
            this.xrlVisibilityCriteria.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlVisibilityCriteria.SizeF = new System.Drawing.SizeF(841.6874F, 45F);
            this.xrlVisibilityCriteria.StyleName = "ParameterValuesStyle";
            this.xrlVisibilityCriteria.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlVisibilityCriteria.WordWrap = false;
            // 
            // xrlDateRange
            // 
            this.xrlDateRange.Dpi = 254F;
            this.xrlDateRange.LocationFloat = new DevExpress.Utils.PointFloat(1680F, 6F);
            this.xrlDateRange.Name = "xrlDateRange";
            this.xrlDateRange.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlDateRange.SizeF = new System.Drawing.SizeF(1029.396F, 45F);
            this.xrlDateRange.StyleName = "ParameterValuesStyle";
            this.xrlDateRange.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlOperators
            // 
            this.xrlOperators.CanGrow = false;
            this.xrlOperators.Dpi = 254F;
            this.xrlOperators.LocationFloat = new DevExpress.Utils.PointFloat(275F, 106F);
            this.xrlOperators.Name = "xrlOperators";
            this.xrlOperators.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlOperators.SizeF = new System.Drawing.SizeF(841.6874F, 45F);
            this.xrlOperators.StyleName = "ParameterValuesStyle";
            this.xrlOperators.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlOperators.WordWrap = false;
            // 
            // xrlTills
            // 
            this.xrlTills.CanGrow = false;
            this.xrlTills.Dpi = 254F;
            this.xrlTills.LocationFloat = new DevExpress.Utils.PointFloat(275F, 56F);
            this.xrlTills.Name = "xrlTills";
            this.xrlTills.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlTills.SizeF = new System.Drawing.SizeF(841.6874F, 45F);
            this.xrlTills.StyleName = "ParameterValuesStyle";
            this.xrlTills.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlTills.WordWrap = false;
            // 
            // xrlShops
            // 
            this.xrlShops.CanGrow = false;
            this.xrlShops.Dpi = 254F;
            this.xrlShops.LocationFloat = new DevExpress.Utils.PointFloat(275F, 6F);
            this.xrlShops.Name = "xrlShops";
            this.xrlShops.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlShops.SizeF = new System.Drawing.SizeF(841.6874F, 45F);
            this.xrlShops.StyleName = "ParameterValuesStyle";
            this.xrlShops.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlShops.WordWrap = false;
            // 
            // xrlTimeFrame
            // 
            this.xrlTimeFrame.CanGrow = false;
            this.xrlTimeFrame.Dpi = 254F;
            this.xrlTimeFrame.LocationFloat = new DevExpress.Utils.PointFloat(1680F, 106F);
            this.xrlTimeFrame.Name = "xrlTimeFrame";
            this.xrlTimeFrame.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlTimeFrame.SizeF = new System.Drawing.SizeF(1029.396F, 45.00003F);
            this.xrlTimeFrame.StyleName = "ParameterValuesStyle";
            this.xrlTimeFrame.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlTimeFrame.WordWrap = false;
            // 
            // PageHeader
            // 
            this.PageHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xpbLogo,
            this.xrLine1,
            this.xrpVariables,
            this.xrlTitle});
            this.PageHeader.Dpi = 254F;
            this.PageHeader.HeightF = 437.0976F;
            this.PageHeader.Name = "PageHeader";
            this.PageHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.PageHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xpbLogo
            // 
            this.xpbLogo.Dpi = 254F;
            this.xpbLogo.LocationFloat = new DevExpress.Utils.PointFloat(2531F, 0F);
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
            // DetailHeaderStyle
            // 
            this.DetailHeaderStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(217)))), ((int)(((byte)(196)))));
            this.DetailHeaderStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
            this.DetailHeaderStyle.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.DetailHeaderStyle.BorderWidth = 1F;
            this.DetailHeaderStyle.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DetailHeaderStyle.ForeColor = System.Drawing.Color.Black;
            this.DetailHeaderStyle.Name = "DetailHeaderStyle";
            this.DetailHeaderStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.DetailHeaderStyle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // DetailEvenStyle
            // 
            this.DetailEvenStyle.BackColor = System.Drawing.Color.White;
            this.DetailEvenStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
            this.DetailEvenStyle.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.DetailEvenStyle.BorderWidth = 1F;
            this.DetailEvenStyle.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DetailEvenStyle.ForeColor = System.Drawing.Color.Black;
            this.DetailEvenStyle.Name = "DetailEvenStyle";
            this.DetailEvenStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.DetailEvenStyle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // TitleStyle
            // 
            this.TitleStyle.BackColor = System.Drawing.Color.Transparent;
            this.TitleStyle.BorderColor = System.Drawing.SystemColors.ControlText;
            this.TitleStyle.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.TitleStyle.BorderWidth = 1F;
            this.TitleStyle.Font = new System.Drawing.Font("Calibri", 36F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TitleStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.TitleStyle.Name = "TitleStyle";
            // 
            // DetailOddStyle
            // 
            this.DetailOddStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(236)))), ((int)(((byte)(236)))));
            this.DetailOddStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
            this.DetailOddStyle.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.DetailOddStyle.BorderWidth = 1F;
            this.DetailOddStyle.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DetailOddStyle.ForeColor = System.Drawing.Color.Black;
            this.DetailOddStyle.Name = "DetailOddStyle";
            this.DetailOddStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.DetailOddStyle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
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
            // ParameterValuesStyle
            // 
            this.ParameterValuesStyle.BackColor = System.Drawing.Color.Transparent;
            this.ParameterValuesStyle.BorderColor = System.Drawing.SystemColors.ControlText;
            this.ParameterValuesStyle.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.ParameterValuesStyle.BorderWidth = 1F;
            this.ParameterValuesStyle.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ParameterValuesStyle.ForeColor = System.Drawing.Color.Black;
            this.ParameterValuesStyle.Name = "ParameterValuesStyle";
            this.ParameterValuesStyle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // ParameterBoxStyle
            // 
            this.ParameterBoxStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(236)))), ((int)(((byte)(226)))));
            this.ParameterBoxStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
            this.ParameterBoxStyle.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.ParameterBoxStyle.BorderWidth = 2F;
            this.ParameterBoxStyle.Name = "ParameterBoxStyle";
            // 
            // ParameterLabelsStyle
            // 
            this.ParameterLabelsStyle.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.ParameterLabelsStyle.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ParameterLabelsStyle.ForeColor = System.Drawing.Color.Black;
            this.ParameterLabelsStyle.Name = "ParameterLabelsStyle";
            this.ParameterLabelsStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 254F);
            this.ParameterLabelsStyle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // SeparatorLineStyle
            // 
            this.SeparatorLineStyle.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.SeparatorLineStyle.BorderWidth = 2F;
            this.SeparatorLineStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(36)))), ((int)(((byte)(64)))), ((int)(((byte)(98)))));
            this.SeparatorLineStyle.Name = "SeparatorLineStyle";
            // 
            // DetailFooterStyle
            // 
            this.DetailFooterStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(217)))), ((int)(((byte)(196)))));
            this.DetailFooterStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
            this.DetailFooterStyle.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.DetailFooterStyle.BorderWidth = 1F;
            this.DetailFooterStyle.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold);
            this.DetailFooterStyle.ForeColor = System.Drawing.Color.Black;
            this.DetailFooterStyle.Name = "DetailFooterStyle";
            this.DetailFooterStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.DetailFooterStyle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Header1Style
            // 
            this.Header1Style.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(36)))), ((int)(((byte)(64)))), ((int)(((byte)(98)))));
            this.Header1Style.Font = new System.Drawing.Font("Calibri", 17.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Header1Style.ForeColor = System.Drawing.Color.White;
            this.Header1Style.Name = "Header1Style";
            this.Header1Style.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Footer1Style
            // 
            this.Footer1Style.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(36)))), ((int)(((byte)(64)))), ((int)(((byte)(98)))));
            this.Footer1Style.Font = new System.Drawing.Font("Calibri", 17.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Footer1Style.ForeColor = System.Drawing.Color.White;
            this.Footer1Style.Name = "Footer1Style";
            this.Footer1Style.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Header2Style
            // 
            this.Header2Style.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(96)))), ((int)(((byte)(146)))));
            this.Header2Style.Font = new System.Drawing.Font("Calibri", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Header2Style.ForeColor = System.Drawing.Color.White;
            this.Header2Style.Name = "Header2Style";
            this.Header2Style.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Header3Style
            // 
            this.Header3Style.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(141)))), ((int)(((byte)(213)))));
            this.Header3Style.Font = new System.Drawing.Font("Calibri", 12.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Header3Style.ForeColor = System.Drawing.Color.White;
            this.Header3Style.Name = "Header3Style";
            this.Header3Style.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Header4Style
            // 
            this.Header4Style.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(184)))), ((int)(((byte)(229)))));
            this.Header4Style.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Header4Style.ForeColor = System.Drawing.Color.Black;
            this.Header4Style.Name = "Header4Style";
            this.Header4Style.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Footer4Style
            // 
            this.Footer4Style.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(184)))), ((int)(((byte)(229)))));
            this.Footer4Style.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Footer4Style.Name = "Footer4Style";
            this.Footer4Style.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Footer3Style
            // 
            this.Footer3Style.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(141)))), ((int)(((byte)(213)))));
            this.Footer3Style.Font = new System.Drawing.Font("Calibri", 12.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Footer3Style.ForeColor = System.Drawing.Color.White;
            this.Footer3Style.Name = "Footer3Style";
            this.Footer3Style.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Footer2Style
            // 
            this.Footer2Style.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(96)))), ((int)(((byte)(146)))));
            this.Footer2Style.Font = new System.Drawing.Font("Calibri", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Footer2Style.ForeColor = System.Drawing.Color.White;
            this.Footer2Style.Name = "Footer2Style";
            this.Footer2Style.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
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
            this.Landscape = true;
            this.Margins = new System.Drawing.Printing.Margins(100, 58, 99, 99);
            this.PageHeight = 2100;
            this.PageWidth = 2970;
            this.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            this.SnapGridSize = 2F;
            this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            this.DetailHeaderStyle,
            this.DetailEvenStyle,
            this.TitleStyle,
            this.DetailOddStyle,
            this.PageFooterStyle,
            this.ParameterValuesStyle,
            this.ParameterBoxStyle,
            this.ParameterLabelsStyle,
            this.SeparatorLineStyle,
            this.DetailFooterStyle,
            this.Header1Style,
            this.Footer1Style,
            this.Header2Style,
            this.Header3Style,
            this.Header4Style,
            this.Footer4Style,
            this.Footer3Style,
            this.Footer2Style});
            this.Version = "20.1";
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion

        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        private DevExpress.XtraReports.UI.XRSubreport subreport2;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        internal DevExpress.XtraReports.UI.XRSubreport srOperators;
        internal DevExpress.XtraReports.UI.XRSubreport srTills;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo1;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo2;
        internal DevExpress.XtraReports.UI.XRSubreport srGroups;
        internal DevExpress.XtraReports.UI.XRSubreport srCurrencies;
        internal DevExpress.XtraReports.UI.XRSubreport srCreditCards;
        private DevExpress.XtraReports.UI.XRLabel xrlTitle;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        internal DevExpress.XtraReports.UI.XRLabel xrlPrintedBy;
        internal DevExpress.XtraReports.UI.XRPanel xrpVariables;
        internal DevExpress.XtraReports.UI.XRLabel xrlShops;
        internal DevExpress.XtraReports.UI.XRLabel xrlTills;
        internal DevExpress.XtraReports.UI.XRLabel xrlOperators;
        private DevExpress.XtraReports.UI.XRLine xrLine1;
        internal DevExpress.XtraReports.UI.XRLabel xrlVisibility;
        internal DevExpress.XtraReports.UI.XRSubreport srVats;
        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        internal DevExpress.XtraReports.UI.XRPictureBox xpbLogo;
        internal DevExpress.XtraReports.UI.XRLabel xrlDateRange;
        internal DevExpress.XtraReports.UI.XRSubreport srVouchers;
        internal DevExpress.XtraReports.UI.XRLabel xrlVisibilityCriteria;
        internal DevExpress.XtraReports.UI.XRSubreport srArticleCausalsTills;
        internal DevExpress.XtraReports.UI.XRSubreport srArticleCausalsOperators;
        private DevExpress.XtraReports.UI.XRLine xrLine2;
        internal DevExpress.XtraReports.UI.XRSubreport srFiscalInfo;
        internal DevExpress.XtraReports.UI.XRSubreport srPaymentTypeReport;
        internal DevExpress.XtraReports.UI.XRSubreport srPaymentReport;
        public DevExpress.XtraReports.UI.XRSubreport srDigital;
        private DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;
        private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;
        internal DevExpress.XtraReports.UI.XRSubreport srVatsByDay;
        internal DevExpress.XtraReports.UI.XRSubreport srWithdrawalDepositReport;
        internal DevExpress.XtraReports.UI.XRLabel xrlTimeFrame;
        private DevExpress.XtraReports.UI.XRControlStyle DetailHeaderStyle;
        private DevExpress.XtraReports.UI.XRControlStyle DetailEvenStyle;
        private DevExpress.XtraReports.UI.XRControlStyle TitleStyle;
        private DevExpress.XtraReports.UI.XRControlStyle DetailOddStyle;
        private DevExpress.XtraReports.UI.XRControlStyle PageFooterStyle;
        private DevExpress.XtraReports.UI.XRControlStyle ParameterValuesStyle;
        private DevExpress.XtraReports.UI.XRControlStyle ParameterBoxStyle;
        private DevExpress.XtraReports.UI.XRControlStyle ParameterLabelsStyle;
        private DevExpress.XtraReports.UI.XRControlStyle SeparatorLineStyle;
        private DevExpress.XtraReports.UI.XRControlStyle DetailFooterStyle;
        private DevExpress.XtraReports.UI.XRControlStyle Header1Style;
        private DevExpress.XtraReports.UI.XRControlStyle Footer1Style;
        private DevExpress.XtraReports.UI.XRControlStyle Header2Style;
        private DevExpress.XtraReports.UI.XRControlStyle Header3Style;
        private DevExpress.XtraReports.UI.XRControlStyle Header4Style;
        private DevExpress.XtraReports.UI.XRControlStyle Footer4Style;
        private DevExpress.XtraReports.UI.XRControlStyle Footer3Style;
        private DevExpress.XtraReports.UI.XRControlStyle Footer2Style;
        internal DevExpress.XtraReports.UI.XRLabel xrlDateType;
        internal DevExpress.XtraReports.UI.XRLabel xrLabel5;
        internal DevExpress.XtraReports.UI.XRLabel xrLabel4;
        internal DevExpress.XtraReports.UI.XRLabel xrLabel3;
        internal DevExpress.XtraReports.UI.XRLabel xrLabel2;
        internal DevExpress.XtraReports.UI.XRLabel xrlTmeFrame1;
        internal DevExpress.XtraReports.UI.XRLabel xrLabel6;
        internal DevExpress.XtraReports.UI.XRSubreport srShops;
        internal DevExpress.XtraReports.UI.XRLabel xrlCurrency;
        internal DevExpress.XtraReports.UI.XRLabel xrlCurrency1;
    }
}
