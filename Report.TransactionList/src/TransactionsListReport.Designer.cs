namespace Report.TransactionList {
    partial class TransactionsListReport {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            DevExpress.XtraReports.UI.XRSummary xrSummary1 = new DevExpress.XtraReports.UI.XRSummary();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.srTransactions = new DevExpress.XtraReports.UI.XRSubreport();
            this.srTransArticles = new DevExpress.XtraReports.UI.XRSubreport();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.transactionsListDataset = new Report.TransactionList.TransactionsListDataset();
            this.ShopCodeDesc = new DevExpress.XtraReports.UI.CalculatedField();
            this.TillCodeDesc = new DevExpress.XtraReports.UI.CalculatedField();
            this.OperatorCodeDesc = new DevExpress.XtraReports.UI.CalculatedField();
            this.PaymentCodeDesc = new DevExpress.XtraReports.UI.CalculatedField();
            this.ReportFooter = new DevExpress.XtraReports.UI.ReportFooterBand();
            this.xrlLegend = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlLegend1 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlDeletedTransactionLegend = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlLegend2 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlTransactionWithVoidedItems = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlReversalParentTransaction = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlLegend3 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlReversalChildTransaction = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlLegend4 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel4 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel3 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrtTransactionsFooter = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow3 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell16 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrcTotalAmount = new DevExpress.XtraReports.UI.XRTableCell();
            this.ReportHeader = new DevExpress.XtraReports.UI.ReportHeaderBand();
            this.xrpVariables = new DevExpress.XtraReports.UI.XRPanel();
            this.xrlCurrency1 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlCurrencyLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlIncludeDeletedTransactions = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlPayments = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlVisibilityCriteria = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlCustomer = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlDateRange = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlTransNumRange = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlPaymentTypes = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlOperators = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlTills = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlShops = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlIncludeDeletedTransactionsLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlTransNumRangeLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlPaymentsLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlPaymentTypesLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlCustomerLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlDateRangeLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlVisibilityCriteriaLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlOperatorsLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlTillsLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlShopsLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xpbLogo = new DevExpress.XtraReports.UI.XRPictureBox();
            this.xrlTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLine1 = new DevExpress.XtraReports.UI.XRLine();
            this.PageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
            this.xrlVisibility = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPageInfo2 = new DevExpress.XtraReports.UI.XRPageInfo();
            this.xrlPrintedBy = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLine2 = new DevExpress.XtraReports.UI.XRLine();
            this.xrPageInfo1 = new DevExpress.XtraReports.UI.XRPageInfo();
            this.DetailHeader = new DevExpress.XtraReports.UI.XRControlStyle();
            this.DetailEven = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Title = new DevExpress.XtraReports.UI.XRControlStyle();
            this.DetailOdd = new DevExpress.XtraReports.UI.XRControlStyle();
            this.xrControlStyle1 = new DevExpress.XtraReports.UI.XRControlStyle();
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
            ((System.ComponentModel.ISupportInitialize)(this.transactionsListDataset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrtTransactionsFooter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.srTransactions,
            this.srTransArticles});
            this.Detail.Dpi = 254F;
            this.Detail.HeightF = 79F;
            this.Detail.KeepTogether = true;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // srTransactions
            // 
            this.srTransactions.Dpi = 254F;
            this.srTransactions.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.srTransactions.Name = "srTransactions";
            this.srTransactions.ReportSource = new Report.TransactionList.TransPaymentsReport();
            this.srTransactions.SizeF = new System.Drawing.SizeF(100F, 20F);
            this.srTransactions.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.subreport_BeforePrint);
            // 
            // srTransArticles
            // 
            this.srTransArticles.Dpi = 254F;
            this.srTransArticles.LocationFloat = new DevExpress.Utils.PointFloat(1087.146F, 0F);
            this.srTransArticles.Name = "srTransArticles";
            this.srTransArticles.ReportSource = new Report.TransactionList.TransArticlesReport();
            this.srTransArticles.SizeF = new System.Drawing.SizeF(100F, 20F);
            this.srTransArticles.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.subreport_BeforePrint);
            // 
            // TopMargin
            // 
            this.TopMargin.Dpi = 254F;
            this.TopMargin.HeightF = 99F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            this.BottomMargin.Dpi = 254F;
            this.BottomMargin.HeightF = 99F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // transactionsListDataset
            // 
            this.transactionsListDataset.DataSetName = "TransactionsListDataset";
            this.transactionsListDataset.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // ShopCodeDesc
            // 
            this.ShopCodeDesc.DataMember = "TransactionData";
            this.ShopCodeDesc.Expression = "Concat([ShopCode],\' \',[ShopDesc] )";
            this.ShopCodeDesc.Name = "ShopCodeDesc";
            // 
            // TillCodeDesc
            // 
            this.TillCodeDesc.DataMember = "TransactionData";
            this.TillCodeDesc.Expression = "Concat([TillCode],\' \',[TillDesc] )";
            this.TillCodeDesc.Name = "TillCodeDesc";
            // 
            // OperatorCodeDesc
            // 
            this.OperatorCodeDesc.DataMember = "TransactionData";
            this.OperatorCodeDesc.Expression = "Concat([OperatorCode],\' \',[OperatorDesc] )";
            this.OperatorCodeDesc.Name = "OperatorCodeDesc";
            // 
            // PaymentCodeDesc
            // 
            this.PaymentCodeDesc.DataMember = "TransactionData.TransactionData_TransPaymentData";
            this.PaymentCodeDesc.Expression = "Concat([PaymentCode],\' \',[PaymentDesc] )";
            this.PaymentCodeDesc.Name = "PaymentCodeDesc";
            // 
            // ReportFooter
            // 
            this.ReportFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrlLegend,
            this.xrlLegend1,
            this.xrlDeletedTransactionLegend,
            this.xrlLegend2,
            this.xrlTransactionWithVoidedItems,
            this.xrlReversalParentTransaction,
            this.xrlLegend3,
            this.xrlReversalChildTransaction,
            this.xrlLegend4,
            this.xrLabel2,
            this.xrLabel1,
            this.xrLabel4,
            this.xrLabel3,
            this.xrtTransactionsFooter});
            this.ReportFooter.Dpi = 254F;
            this.ReportFooter.HeightF = 328.5311F;
            this.ReportFooter.Name = "ReportFooter";
            // 
            // xrlLegend
            // 
            this.xrlLegend.Dpi = 254F;
            this.xrlLegend.Font = new System.Drawing.Font("Calibri", 8.25F, System.Drawing.FontStyle.Italic);
            this.xrlLegend.LocationFloat = new DevExpress.Utils.PointFloat(39.625F, 55.53133F);
            this.xrlLegend.Name = "xrlLegend";
            this.xrlLegend.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlLegend.SizeF = new System.Drawing.SizeF(748.0001F, 39F);
            this.xrlLegend.StylePriority.UseFont = false;
            this.xrlLegend.Text = "Legend";
            this.xrlLegend.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlLegend1
            // 
            this.xrlLegend1.BackColor = System.Drawing.Color.Red;
            this.xrlLegend1.Dpi = 254F;
            this.xrlLegend1.Font = new System.Drawing.Font("Calibri", 8.25F, System.Drawing.FontStyle.Italic);
            this.xrlLegend1.ForeColor = System.Drawing.Color.Transparent;
            this.xrlLegend1.LocationFloat = new DevExpress.Utils.PointFloat(12.62512F, 94.53137F);
            this.xrlLegend1.Name = "xrlLegend1";
            this.xrlLegend1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlLegend1.SizeF = new System.Drawing.SizeF(27F, 39F);
            this.xrlLegend1.StylePriority.UseBackColor = false;
            this.xrlLegend1.StylePriority.UseFont = false;
            this.xrlLegend1.StylePriority.UseForeColor = false;
            this.xrlLegend1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlDeletedTransactionLegend
            // 
            this.xrlDeletedTransactionLegend.Dpi = 254F;
            this.xrlDeletedTransactionLegend.Font = new System.Drawing.Font("Calibri", 8.25F, System.Drawing.FontStyle.Italic);
            this.xrlDeletedTransactionLegend.LocationFloat = new DevExpress.Utils.PointFloat(39.625F, 94.53137F);
            this.xrlDeletedTransactionLegend.Name = "xrlDeletedTransactionLegend";
            this.xrlDeletedTransactionLegend.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlDeletedTransactionLegend.SizeF = new System.Drawing.SizeF(748.0001F, 39.00001F);
            this.xrlDeletedTransactionLegend.StylePriority.UseFont = false;
            this.xrlDeletedTransactionLegend.StylePriority.UseTextAlignment = false;
            this.xrlDeletedTransactionLegend.Text = "Voided item";
            this.xrlDeletedTransactionLegend.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrlLegend2
            // 
            this.xrlLegend2.BackColor = System.Drawing.Color.Coral;
            this.xrlLegend2.Dpi = 254F;
            this.xrlLegend2.Font = new System.Drawing.Font("Calibri", 8.25F, System.Drawing.FontStyle.Italic);
            this.xrlLegend2.ForeColor = System.Drawing.Color.Transparent;
            this.xrlLegend2.LocationFloat = new DevExpress.Utils.PointFloat(12.62512F, 211.5313F);
            this.xrlLegend2.Name = "xrlLegend2";
            this.xrlLegend2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlLegend2.SizeF = new System.Drawing.SizeF(27F, 39F);
            this.xrlLegend2.StylePriority.UseBackColor = false;
            this.xrlLegend2.StylePriority.UseFont = false;
            this.xrlLegend2.StylePriority.UseForeColor = false;
            this.xrlLegend2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlTransactionWithVoidedItems
            // 
            this.xrlTransactionWithVoidedItems.Dpi = 254F;
            this.xrlTransactionWithVoidedItems.Font = new System.Drawing.Font("Calibri", 8.25F, System.Drawing.FontStyle.Italic);
            this.xrlTransactionWithVoidedItems.LocationFloat = new DevExpress.Utils.PointFloat(39.625F, 211.5313F);
            this.xrlTransactionWithVoidedItems.Name = "xrlTransactionWithVoidedItems";
            this.xrlTransactionWithVoidedItems.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlTransactionWithVoidedItems.SizeF = new System.Drawing.SizeF(748.0001F, 39F);
            this.xrlTransactionWithVoidedItems.StylePriority.UseFont = false;
            this.xrlTransactionWithVoidedItems.StylePriority.UseTextAlignment = false;
            this.xrlTransactionWithVoidedItems.Text = "Transaction with exclueded items";
            this.xrlTransactionWithVoidedItems.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrlReversalParentTransaction
            // 
            this.xrlReversalParentTransaction.Dpi = 254F;
            this.xrlReversalParentTransaction.Font = new System.Drawing.Font("Calibri", 8.25F, System.Drawing.FontStyle.Italic);
            this.xrlReversalParentTransaction.LocationFloat = new DevExpress.Utils.PointFloat(39.625F, 250.5311F);
            this.xrlReversalParentTransaction.Name = "xrlReversalParentTransaction";
            this.xrlReversalParentTransaction.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlReversalParentTransaction.SizeF = new System.Drawing.SizeF(748.0001F, 39.00001F);
            this.xrlReversalParentTransaction.StylePriority.UseFont = false;
            this.xrlReversalParentTransaction.StylePriority.UseTextAlignment = false;
            this.xrlReversalParentTransaction.Text = "Reversal parent transaction";
            this.xrlReversalParentTransaction.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrlLegend3
            // 
            this.xrlLegend3.BackColor = System.Drawing.Color.Orange;
            this.xrlLegend3.Dpi = 254F;
            this.xrlLegend3.Font = new System.Drawing.Font("Calibri", 8.25F, System.Drawing.FontStyle.Italic);
            this.xrlLegend3.ForeColor = System.Drawing.Color.Transparent;
            this.xrlLegend3.LocationFloat = new DevExpress.Utils.PointFloat(12.62512F, 250.5311F);
            this.xrlLegend3.Name = "xrlLegend3";
            this.xrlLegend3.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlLegend3.SizeF = new System.Drawing.SizeF(27F, 39F);
            this.xrlLegend3.StylePriority.UseBackColor = false;
            this.xrlLegend3.StylePriority.UseFont = false;
            this.xrlLegend3.StylePriority.UseForeColor = false;
            this.xrlLegend3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlReversalChildTransaction
            // 
            this.xrlReversalChildTransaction.Dpi = 254F;
            this.xrlReversalChildTransaction.Font = new System.Drawing.Font("Calibri", 8.25F, System.Drawing.FontStyle.Italic);
            this.xrlReversalChildTransaction.LocationFloat = new DevExpress.Utils.PointFloat(39.625F, 289.5311F);
            this.xrlReversalChildTransaction.Name = "xrlReversalChildTransaction";
            this.xrlReversalChildTransaction.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlReversalChildTransaction.SizeF = new System.Drawing.SizeF(748.0001F, 39F);
            this.xrlReversalChildTransaction.StylePriority.UseFont = false;
            this.xrlReversalChildTransaction.StylePriority.UseTextAlignment = false;
            this.xrlReversalChildTransaction.Text = "Reversal child transaction";
            this.xrlReversalChildTransaction.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrlLegend4
            // 
            this.xrlLegend4.BackColor = System.Drawing.Color.Gold;
            this.xrlLegend4.Dpi = 254F;
            this.xrlLegend4.Font = new System.Drawing.Font("Calibri", 8.25F, System.Drawing.FontStyle.Italic);
            this.xrlLegend4.ForeColor = System.Drawing.Color.Transparent;
            this.xrlLegend4.LocationFloat = new DevExpress.Utils.PointFloat(12.62512F, 289.5311F);
            this.xrlLegend4.Name = "xrlLegend4";
            this.xrlLegend4.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlLegend4.SizeF = new System.Drawing.SizeF(27F, 39F);
            this.xrlLegend4.StylePriority.UseBackColor = false;
            this.xrlLegend4.StylePriority.UseFont = false;
            this.xrlLegend4.StylePriority.UseForeColor = false;
            this.xrlLegend4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel2
            // 
            this.xrLabel2.Dpi = 254F;
            this.xrLabel2.Font = new System.Drawing.Font("Calibri", 8.25F, System.Drawing.FontStyle.Italic);
            this.xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(39.625F, 133.5313F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel2.SizeF = new System.Drawing.SizeF(748.0001F, 39F);
            this.xrLabel2.StylePriority.UseFont = false;
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            this.xrLabel2.Text = "Offered item";
            this.xrLabel2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel1
            // 
            this.xrLabel1.BackColor = System.Drawing.Color.LimeGreen;
            this.xrLabel1.Dpi = 254F;
            this.xrLabel1.Font = new System.Drawing.Font("Calibri", 8.25F, System.Drawing.FontStyle.Italic);
            this.xrLabel1.ForeColor = System.Drawing.Color.Transparent;
            this.xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(12.62512F, 133.5313F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel1.SizeF = new System.Drawing.SizeF(27F, 39F);
            this.xrLabel1.StylePriority.UseBackColor = false;
            this.xrLabel1.StylePriority.UseFont = false;
            this.xrLabel1.StylePriority.UseForeColor = false;
            this.xrLabel1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel4
            // 
            this.xrLabel4.BackColor = System.Drawing.Color.Turquoise;
            this.xrLabel4.Dpi = 254F;
            this.xrLabel4.Font = new System.Drawing.Font("Calibri", 8.25F, System.Drawing.FontStyle.Italic);
            this.xrLabel4.ForeColor = System.Drawing.Color.Transparent;
            this.xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(12.62512F, 172.5311F);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel4.SizeF = new System.Drawing.SizeF(27F, 39F);
            this.xrLabel4.StylePriority.UseBackColor = false;
            this.xrLabel4.StylePriority.UseFont = false;
            this.xrLabel4.StylePriority.UseForeColor = false;
            this.xrLabel4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel3
            // 
            this.xrLabel3.Dpi = 254F;
            this.xrLabel3.Font = new System.Drawing.Font("Calibri", 8.25F, System.Drawing.FontStyle.Italic);
            this.xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(39.625F, 172.5311F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel3.SizeF = new System.Drawing.SizeF(748.0001F, 39F);
            this.xrLabel3.StylePriority.UseFont = false;
            this.xrLabel3.StylePriority.UseTextAlignment = false;
            this.xrLabel3.Text = "Discarded item";
            this.xrLabel3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrtTransactionsFooter
            // 
            this.xrtTransactionsFooter.Dpi = 254F;
            this.xrtTransactionsFooter.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Bold);
            this.xrtTransactionsFooter.LocationFloat = new DevExpress.Utils.PointFloat(1087.146F, 0F);
            this.xrtTransactionsFooter.Name = "xrtTransactionsFooter";
            this.xrtTransactionsFooter.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow3});
            this.xrtTransactionsFooter.SizeF = new System.Drawing.SizeF(910.44F, 40F);
            this.xrtTransactionsFooter.StyleName = "DetailFooter";
            this.xrtTransactionsFooter.StylePriority.UseFont = false;
            // 
            // xrTableRow3
            // 
            this.xrTableRow3.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell16,
            this.xrcTotalAmount});
            this.xrTableRow3.Dpi = 254F;
            this.xrTableRow3.Name = "xrTableRow3";
            this.xrTableRow3.Weight = 1D;
            // 
            // xrTableCell16
            // 
            this.xrTableCell16.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrTableCell16.Dpi = 254F;
            this.xrTableCell16.Name = "xrTableCell16";
            this.xrTableCell16.StylePriority.UseBorders = false;
            this.xrTableCell16.Text = "Transactions Total";
            this.xrTableCell16.Weight = 1.788199109817479D;
            // 
            // xrcTotalAmount
            // 
            this.xrcTotalAmount.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrcTotalAmount.Dpi = 254F;
            this.xrcTotalAmount.Name = "xrcTotalAmount";
            this.xrcTotalAmount.StylePriority.UseBorders = false;
            this.xrcTotalAmount.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:N}";
            this.xrcTotalAmount.Summary = xrSummary1;
            this.xrcTotalAmount.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrcTotalAmount.Weight = 0.9431027449364955D;
            this.xrcTotalAmount.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.xrcTotalAmount_BeforePrint);
            // 
            // ReportHeader
            // 
            this.ReportHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrpVariables,
            this.xpbLogo,
            this.xrlTitle,
            this.xrLine1});
            this.ReportHeader.Dpi = 254F;
            this.ReportHeader.HeightF = 494.7708F;
            this.ReportHeader.Name = "ReportHeader";
            // 
            // xrpVariables
            // 
            this.xrpVariables.BackColor = System.Drawing.Color.Gainsboro;
            this.xrpVariables.BorderColor = System.Drawing.Color.Navy;
            this.xrpVariables.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrpVariables.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrlCurrency1,
            this.xrlCurrencyLbl,
            this.xrlIncludeDeletedTransactions,
            this.xrlPayments,
            this.xrlVisibilityCriteria,
            this.xrlCustomer,
            this.xrlDateRange,
            this.xrlTransNumRange,
            this.xrlPaymentTypes,
            this.xrlOperators,
            this.xrlTills,
            this.xrlShops,
            this.xrlIncludeDeletedTransactionsLbl,
            this.xrlTransNumRangeLbl,
            this.xrlPaymentsLbl,
            this.xrlPaymentTypesLbl,
            this.xrlCustomerLbl,
            this.xrlDateRangeLbl,
            this.xrlVisibilityCriteriaLbl,
            this.xrlOperatorsLbl,
            this.xrlTillsLbl,
            this.xrlShopsLbl});
            this.xrpVariables.Dpi = 254F;
            this.xrpVariables.LocationFloat = new DevExpress.Utils.PointFloat(0F, 174F);
            this.xrpVariables.Name = "xrpVariables";
            this.xrpVariables.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xrpVariables.SizeF = new System.Drawing.SizeF(1683.216F, 277.7708F);
            this.xrpVariables.StyleName = "ParameterBox";
            // 
            // xrlCurrency1
            // 
            this.xrlCurrency1.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlCurrency1.Dpi = 254F;
            this.xrlCurrency1.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold);
            this.xrlCurrency1.LocationFloat = new DevExpress.Utils.PointFloat(6F, 230.9999F);
            this.xrlCurrency1.Name = "xrlCurrency1";
            this.xrlCurrency1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlCurrency1.SizeF = new System.Drawing.SizeF(249.1667F, 45F);
            this.xrlCurrency1.StylePriority.UseBorders = false;
            this.xrlCurrency1.StylePriority.UseFont = false;
            this.xrlCurrency1.StylePriority.UseTextAlignment = false;
            this.xrlCurrency1.Text = "Currency:";
            this.xrlCurrency1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrlCurrencyLbl
            // 
            this.xrlCurrencyLbl.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlCurrencyLbl.CanGrow = false;
            this.xrlCurrencyLbl.Dpi = 254F;
            this.xrlCurrencyLbl.Font = new System.Drawing.Font("Calibri", 9.75F);
            this.xrlCurrencyLbl.LocationFloat = new DevExpress.Utils.PointFloat(261.7914F, 230.9999F);
            this.xrlCurrencyLbl.Name = "xrlCurrencyLbl";
            this.xrlCurrencyLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlCurrencyLbl.SizeF = new System.Drawing.SizeF(550.7711F, 45F);
            this.xrlCurrencyLbl.StylePriority.UseBorders = false;
            this.xrlCurrencyLbl.StylePriority.UseFont = false;
            this.xrlCurrencyLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlCurrencyLbl.WordWrap = false;
            // 
            // xrlIncludeDeletedTransactions
            // 
            this.xrlIncludeDeletedTransactions.CanGrow = false;
            this.xrlIncludeDeletedTransactions.Dpi = 254F;
            this.xrlIncludeDeletedTransactions.LocationFloat = new DevExpress.Utils.PointFloat(1248.07F, 186F);
            this.xrlIncludeDeletedTransactions.Name = "xrlIncludeDeletedTransactions";
            this.xrlIncludeDeletedTransactions.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlIncludeDeletedTransactions.SizeF = new System.Drawing.SizeF(420.4791F, 45F);
            this.xrlIncludeDeletedTransactions.StyleName = "ParameterValues";
            this.xrlIncludeDeletedTransactions.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlIncludeDeletedTransactions.WordWrap = false;
            // 
            // xrlPayments
            // 
            this.xrlPayments.CanGrow = false;
            this.xrlPayments.Dpi = 254F;
            this.xrlPayments.LocationFloat = new DevExpress.Utils.PointFloat(1039.049F, 141F);
            this.xrlPayments.Name = "xrlPayments";
            this.xrlPayments.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlPayments.SizeF = new System.Drawing.SizeF(629.5001F, 45F);
            this.xrlPayments.StyleName = "ParameterValues";
            this.xrlPayments.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlPayments.WordWrap = false;
            // 
            // xrlVisibilityCriteria
            // 
            this.xrlVisibilityCriteria.CanGrow = false;
            this.xrlVisibilityCriteria.Dpi = 254F;
            this.xrlVisibilityCriteria.LocationFloat = new DevExpress.Utils.PointFloat(1039.049F, 95.99995F);
            this.xrlVisibilityCriteria.Name = "xrlVisibilityCriteria";
            this.xrlVisibilityCriteria.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlVisibilityCriteria.SizeF = new System.Drawing.SizeF(629.5001F, 45F);
            this.xrlVisibilityCriteria.StyleName = "ParameterValues";
            this.xrlVisibilityCriteria.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlVisibilityCriteria.WordWrap = false;
            // 
            // xrlCustomer
            // 
            this.xrlCustomer.CanGrow = false;
            this.xrlCustomer.Dpi = 254F;
            this.xrlCustomer.LocationFloat = new DevExpress.Utils.PointFloat(1039.049F, 50.99995F);
            this.xrlCustomer.Name = "xrlCustomer";
            this.xrlCustomer.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlCustomer.SizeF = new System.Drawing.SizeF(629.5001F, 45F);
            this.xrlCustomer.StyleName = "ParameterValues";
            this.xrlCustomer.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlCustomer.WordWrap = false;
            // 
            // xrlDateRange
            // 
            this.xrlDateRange.CanGrow = false;
            this.xrlDateRange.Dpi = 254F;
            this.xrlDateRange.LocationFloat = new DevExpress.Utils.PointFloat(1039.049F, 5.999957F);
            this.xrlDateRange.Name = "xrlDateRange";
            this.xrlDateRange.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlDateRange.SizeF = new System.Drawing.SizeF(629.5001F, 45F);
            this.xrlDateRange.StyleName = "ParameterValues";
            this.xrlDateRange.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlDateRange.WordWrap = false;
            // 
            // xrlTransNumRange
            // 
            this.xrlTransNumRange.CanGrow = false;
            this.xrlTransNumRange.Dpi = 254F;
            this.xrlTransNumRange.LocationFloat = new DevExpress.Utils.PointFloat(320.646F, 186F);
            this.xrlTransNumRange.Name = "xrlTransNumRange";
            this.xrlTransNumRange.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlTransNumRange.SizeF = new System.Drawing.SizeF(491.9165F, 45F);
            this.xrlTransNumRange.StyleName = "ParameterValues";
            this.xrlTransNumRange.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlTransNumRange.WordWrap = false;
            // 
            // xrlPaymentTypes
            // 
            this.xrlPaymentTypes.CanGrow = false;
            this.xrlPaymentTypes.Dpi = 254F;
            this.xrlPaymentTypes.LocationFloat = new DevExpress.Utils.PointFloat(320.646F, 140.9999F);
            this.xrlPaymentTypes.Name = "xrlPaymentTypes";
            this.xrlPaymentTypes.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlPaymentTypes.SizeF = new System.Drawing.SizeF(491.9167F, 45.00002F);
            this.xrlPaymentTypes.StyleName = "ParameterValues";
            this.xrlPaymentTypes.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlPaymentTypes.WordWrap = false;
            // 
            // xrlOperators
            // 
            this.xrlOperators.CanGrow = false;
            this.xrlOperators.Dpi = 254F;
            this.xrlOperators.LocationFloat = new DevExpress.Utils.PointFloat(183.0627F, 95.99995F);
            this.xrlOperators.Name = "xrlOperators";
            this.xrlOperators.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlOperators.SizeF = new System.Drawing.SizeF(629.5001F, 45F);
            this.xrlOperators.StyleName = "ParameterValues";
            this.xrlOperators.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlOperators.WordWrap = false;
            // 
            // xrlTills
            // 
            this.xrlTills.CanGrow = false;
            this.xrlTills.Dpi = 254F;
            this.xrlTills.LocationFloat = new DevExpress.Utils.PointFloat(183.0626F, 50.99995F);
            this.xrlTills.Name = "xrlTills";
            this.xrlTills.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlTills.SizeF = new System.Drawing.SizeF(629.5001F, 45F);
            this.xrlTills.StyleName = "ParameterValues";
            this.xrlTills.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlTills.WordWrap = false;
            // 
            // xrlShops
            // 
            this.xrlShops.CanGrow = false;
            this.xrlShops.Dpi = 254F;
            this.xrlShops.LocationFloat = new DevExpress.Utils.PointFloat(183.0626F, 5.999957F);
            this.xrlShops.Name = "xrlShops";
            this.xrlShops.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlShops.SizeF = new System.Drawing.SizeF(629.5001F, 45F);
            this.xrlShops.StyleName = "ParameterValues";
            this.xrlShops.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlShops.WordWrap = false;
            // 
            // xrlIncludeDeletedTransactionsLbl
            // 
            this.xrlIncludeDeletedTransactionsLbl.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlIncludeDeletedTransactionsLbl.Dpi = 254F;
            this.xrlIncludeDeletedTransactionsLbl.LocationFloat = new DevExpress.Utils.PointFloat(825F, 186F);
            this.xrlIncludeDeletedTransactionsLbl.Name = "xrlIncludeDeletedTransactionsLbl";
            this.xrlIncludeDeletedTransactionsLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlIncludeDeletedTransactionsLbl.SizeF = new System.Drawing.SizeF(423.0703F, 45F);
            this.xrlIncludeDeletedTransactionsLbl.StyleName = "ParameterLabels";
            this.xrlIncludeDeletedTransactionsLbl.StylePriority.UseBorders = false;
            this.xrlIncludeDeletedTransactionsLbl.Text = "Include deleted transactions : ";
            this.xrlIncludeDeletedTransactionsLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlIncludeDeletedTransactionsLbl.WordWrap = false;
            // 
            // xrlTransNumRangeLbl
            // 
            this.xrlTransNumRangeLbl.CanGrow = false;
            this.xrlTransNumRangeLbl.Dpi = 254F;
            this.xrlTransNumRangeLbl.LocationFloat = new DevExpress.Utils.PointFloat(6F, 186F);
            this.xrlTransNumRangeLbl.Name = "xrlTransNumRangeLbl";
            this.xrlTransNumRangeLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlTransNumRangeLbl.SizeF = new System.Drawing.SizeF(314.646F, 45F);
            this.xrlTransNumRangeLbl.StyleName = "ParameterLabels";
            this.xrlTransNumRangeLbl.Text = "Transaction number : ";
            this.xrlTransNumRangeLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlTransNumRangeLbl.WordWrap = false;
            // 
            // xrlPaymentsLbl
            // 
            this.xrlPaymentsLbl.CanGrow = false;
            this.xrlPaymentsLbl.Dpi = 254F;
            this.xrlPaymentsLbl.LocationFloat = new DevExpress.Utils.PointFloat(825F, 141F);
            this.xrlPaymentsLbl.Name = "xrlPaymentsLbl";
            this.xrlPaymentsLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlPaymentsLbl.SizeF = new System.Drawing.SizeF(214.0494F, 45.00002F);
            this.xrlPaymentsLbl.StyleName = "ParameterLabels";
            this.xrlPaymentsLbl.Text = "Payments : ";
            this.xrlPaymentsLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlPaymentsLbl.WordWrap = false;
            // 
            // xrlPaymentTypesLbl
            // 
            this.xrlPaymentTypesLbl.CanGrow = false;
            this.xrlPaymentTypesLbl.Dpi = 254F;
            this.xrlPaymentTypesLbl.LocationFloat = new DevExpress.Utils.PointFloat(6F, 141F);
            this.xrlPaymentTypesLbl.Name = "xrlPaymentTypesLbl";
            this.xrlPaymentTypesLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlPaymentTypesLbl.SizeF = new System.Drawing.SizeF(314.646F, 45.00002F);
            this.xrlPaymentTypesLbl.StyleName = "ParameterLabels";
            this.xrlPaymentTypesLbl.Text = "Payment Types : ";
            this.xrlPaymentTypesLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlPaymentTypesLbl.WordWrap = false;
            // 
            // xrlCustomerLbl
            // 
            this.xrlCustomerLbl.Dpi = 254F;
            this.xrlCustomerLbl.LocationFloat = new DevExpress.Utils.PointFloat(825F, 51F);
            this.xrlCustomerLbl.Multiline = true;
            this.xrlCustomerLbl.Name = "xrlCustomerLbl";
            this.xrlCustomerLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlCustomerLbl.SizeF = new System.Drawing.SizeF(214.0494F, 45F);
            this.xrlCustomerLbl.StyleName = "ParameterLabels";
            this.xrlCustomerLbl.Text = "Customer :";
            this.xrlCustomerLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlDateRangeLbl
            // 
            this.xrlDateRangeLbl.CanGrow = false;
            this.xrlDateRangeLbl.Dpi = 254F;
            this.xrlDateRangeLbl.LocationFloat = new DevExpress.Utils.PointFloat(825F, 6F);
            this.xrlDateRangeLbl.Name = "xrlDateRangeLbl";
            this.xrlDateRangeLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlDateRangeLbl.SizeF = new System.Drawing.SizeF(214.0494F, 45F);
            this.xrlDateRangeLbl.StyleName = "ParameterLabels";
            this.xrlDateRangeLbl.Text = "Date range : ";
            this.xrlDateRangeLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlDateRangeLbl.WordWrap = false;
            // 
            // xrlVisibilityCriteriaLbl
            // 
            this.xrlVisibilityCriteriaLbl.CanGrow = false;
            this.xrlVisibilityCriteriaLbl.Dpi = 254F;
            this.xrlVisibilityCriteriaLbl.LocationFloat = new DevExpress.Utils.PointFloat(825F, 96F);
            this.xrlVisibilityCriteriaLbl.Name = "xrlVisibilityCriteriaLbl";
            this.xrlVisibilityCriteriaLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlVisibilityCriteriaLbl.SizeF = new System.Drawing.SizeF(214.0494F, 45F);
            this.xrlVisibilityCriteriaLbl.StyleName = "ParameterLabels";
            this.xrlVisibilityCriteriaLbl.Text = "Visibility : ";
            this.xrlVisibilityCriteriaLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlVisibilityCriteriaLbl.WordWrap = false;
            // 
            // xrlOperatorsLbl
            // 
            this.xrlOperatorsLbl.CanGrow = false;
            this.xrlOperatorsLbl.Dpi = 254F;
            this.xrlOperatorsLbl.LocationFloat = new DevExpress.Utils.PointFloat(6F, 96F);
            this.xrlOperatorsLbl.Name = "xrlOperatorsLbl";
            this.xrlOperatorsLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlOperatorsLbl.SizeF = new System.Drawing.SizeF(177.0626F, 45F);
            this.xrlOperatorsLbl.StyleName = "ParameterLabels";
            this.xrlOperatorsLbl.Text = "Operators : ";
            this.xrlOperatorsLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlOperatorsLbl.WordWrap = false;
            // 
            // xrlTillsLbl
            // 
            this.xrlTillsLbl.CanGrow = false;
            this.xrlTillsLbl.Dpi = 254F;
            this.xrlTillsLbl.LocationFloat = new DevExpress.Utils.PointFloat(6F, 51F);
            this.xrlTillsLbl.Name = "xrlTillsLbl";
            this.xrlTillsLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlTillsLbl.SizeF = new System.Drawing.SizeF(177.0626F, 45F);
            this.xrlTillsLbl.StyleName = "ParameterLabels";
            this.xrlTillsLbl.Text = "Tills : ";
            this.xrlTillsLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlTillsLbl.WordWrap = false;
            // 
            // xrlShopsLbl
            // 
            this.xrlShopsLbl.CanGrow = false;
            this.xrlShopsLbl.Dpi = 254F;
            this.xrlShopsLbl.LocationFloat = new DevExpress.Utils.PointFloat(6F, 6F);
            this.xrlShopsLbl.Name = "xrlShopsLbl";
            this.xrlShopsLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlShopsLbl.SizeF = new System.Drawing.SizeF(177.0626F, 45F);
            this.xrlShopsLbl.StyleName = "ParameterLabels";
            this.xrlShopsLbl.Text = "Shops : ";
            this.xrlShopsLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlShopsLbl.WordWrap = false;
            // 
            // xpbLogo
            // 
            this.xpbLogo.Dpi = 254F;
            this.xpbLogo.LocationFloat = new DevExpress.Utils.PointFloat(1743.586F, 0F);
            this.xpbLogo.Name = "xpbLogo";
            this.xpbLogo.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xpbLogo.SizeF = new System.Drawing.SizeF(254F, 169F);
            this.xpbLogo.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            // 
            // xrlTitle
            // 
            this.xrlTitle.Dpi = 254F;
            this.xrlTitle.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrlTitle.Name = "xrlTitle";
            this.xrlTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlTitle.SizeF = new System.Drawing.SizeF(1706.334F, 165.8958F);
            this.xrlTitle.StyleName = "Title";
            this.xrlTitle.Text = "Transactions list";
            this.xrlTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLine1
            // 
            this.xrLine1.Dpi = 254F;
            this.xrLine1.LineWidth = 2;
            this.xrLine1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 451.7708F);
            this.xrLine1.Name = "xrLine1";
            this.xrLine1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xrLine1.SizeF = new System.Drawing.SizeF(1997.586F, 43F);
            this.xrLine1.StyleName = "SeparatorLine";
            // 
            // PageFooter
            // 
            this.PageFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrlVisibility,
            this.xrPageInfo2,
            this.xrlPrintedBy,
            this.xrLine2,
            this.xrPageInfo1});
            this.PageFooter.Dpi = 254F;
            this.PageFooter.HeightF = 101F;
            this.PageFooter.Name = "PageFooter";
            // 
            // xrlVisibility
            // 
            this.xrlVisibility.Dpi = 254F;
            this.xrlVisibility.LocationFloat = new DevExpress.Utils.PointFloat(1087.146F, 43F);
            this.xrlVisibility.Name = "xrlVisibility";
            this.xrlVisibility.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlVisibility.SizeF = new System.Drawing.SizeF(642.4399F, 58F);
            this.xrlVisibility.StyleName = "xrControlStyle1";
            this.xrlVisibility.Text = "Visibility: {0} {1}";
            this.xrlVisibility.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrPageInfo2
            // 
            this.xrPageInfo2.Dpi = 254F;
            this.xrPageInfo2.LocationFloat = new DevExpress.Utils.PointFloat(1729.586F, 43F);
            this.xrPageInfo2.Name = "xrPageInfo2";
            this.xrPageInfo2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrPageInfo2.SizeF = new System.Drawing.SizeF(268F, 58F);
            this.xrPageInfo2.StyleName = "xrControlStyle1";
            this.xrPageInfo2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrPageInfo2.TextFormatString = "Page {0} of {1}";
            // 
            // xrlPrintedBy
            // 
            this.xrlPrintedBy.Dpi = 254F;
            this.xrlPrintedBy.LocationFloat = new DevExpress.Utils.PointFloat(518.9167F, 43F);
            this.xrlPrintedBy.Name = "xrlPrintedBy";
            this.xrlPrintedBy.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlPrintedBy.SizeF = new System.Drawing.SizeF(568.2292F, 58F);
            this.xrlPrintedBy.StyleName = "xrControlStyle1";
            this.xrlPrintedBy.Text = "Printed by {0} {1}";
            this.xrlPrintedBy.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLine2
            // 
            this.xrLine2.Dpi = 254F;
            this.xrLine2.LineWidth = 2;
            this.xrLine2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLine2.Name = "xrLine2";
            this.xrLine2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xrLine2.SizeF = new System.Drawing.SizeF(1997.586F, 43F);
            this.xrLine2.StyleName = "SeparatorLine";
            // 
            // xrPageInfo1
            // 
            this.xrPageInfo1.Dpi = 254F;
            this.xrPageInfo1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 43F);
            this.xrPageInfo1.Name = "xrPageInfo1";
            this.xrPageInfo1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrPageInfo1.PageInfo = DevExpress.XtraPrinting.PageInfo.DateTime;
            this.xrPageInfo1.SizeF = new System.Drawing.SizeF(518.9167F, 58F);
            this.xrPageInfo1.StyleName = "xrControlStyle1";
            this.xrPageInfo1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrPageInfo1.TextFormatString = "{0:dddd, dd MMMM yyyy HH:mm}";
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
            this.DetailEven.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 8, 0, 0, 254F);
            this.DetailEven.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Title
            // 
            this.Title.BackColor = System.Drawing.Color.Transparent;
            this.Title.BorderColor = System.Drawing.SystemColors.ControlText;
            this.Title.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.Title.BorderWidth = 1F;
            this.Title.Font = new System.Drawing.Font("Calibri", 36F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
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
            this.DetailOdd.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 8, 0, 0, 254F);
            this.DetailOdd.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrControlStyle1
            // 
            this.xrControlStyle1.BackColor = System.Drawing.Color.Transparent;
            this.xrControlStyle1.BorderColor = System.Drawing.SystemColors.ControlText;
            this.xrControlStyle1.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrControlStyle1.BorderWidth = 1F;
            this.xrControlStyle1.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold);
            this.xrControlStyle1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(36)))), ((int)(((byte)(92)))));
            this.xrControlStyle1.Name = "xrControlStyle1";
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
            this.Footer3.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 8, 0, 0, 254F);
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
            // TransactionsListReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.ReportFooter,
            this.ReportHeader,
            this.PageFooter});
            this.CalculatedFields.AddRange(new DevExpress.XtraReports.UI.CalculatedField[] {
            this.ShopCodeDesc,
            this.TillCodeDesc,
            this.OperatorCodeDesc,
            this.PaymentCodeDesc});
            this.DataMember = "TransactionData";
            this.DataSource = this.transactionsListDataset;
            this.Dpi = 254F;
            this.DrawGrid = false;
            this.Margins = new System.Drawing.Printing.Margins(50, 50, 99, 99);
            this.PageHeight = 2970;
            this.PageWidth = 2100;
            this.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.ReportPrintOptions.DetailCountOnEmptyDataSource = 0;
            this.ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            this.SnapGridSize = 2F;
            this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            this.DetailHeader,
            this.DetailEven,
            this.Title,
            this.DetailOdd,
            this.xrControlStyle1,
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
            ((System.ComponentModel.ISupportInitialize)(this.transactionsListDataset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrtTransactionsFooter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion

        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private TransactionsListDataset transactionsListDataset;
        internal DevExpress.XtraReports.UI.XRSubreport srTransArticles;
        private DevExpress.XtraReports.UI.CalculatedField ShopCodeDesc;
        private DevExpress.XtraReports.UI.CalculatedField TillCodeDesc;
        private DevExpress.XtraReports.UI.CalculatedField OperatorCodeDesc;
        internal DevExpress.XtraReports.UI.XRSubreport srTransactions;
        private DevExpress.XtraReports.UI.CalculatedField PaymentCodeDesc;
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter;
        internal DevExpress.XtraReports.UI.XRTable xrtTransactionsFooter;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell16;
        private DevExpress.XtraReports.UI.XRTableCell xrcTotalAmount;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        internal DevExpress.XtraReports.UI.XRPictureBox xpbLogo;
        private DevExpress.XtraReports.UI.XRLabel xrlTitle;
        private DevExpress.XtraReports.UI.XRLine xrLine1;
        internal DevExpress.XtraReports.UI.XRPanel xrpVariables;
        internal DevExpress.XtraReports.UI.XRLabel xrlPaymentsLbl;
        internal DevExpress.XtraReports.UI.XRLabel xrlPaymentTypesLbl;
        internal DevExpress.XtraReports.UI.XRLabel xrlCustomerLbl;
        internal DevExpress.XtraReports.UI.XRLabel xrlDateRangeLbl;
        internal DevExpress.XtraReports.UI.XRLabel xrlVisibilityCriteriaLbl;
        internal DevExpress.XtraReports.UI.XRLabel xrlOperatorsLbl;
        internal DevExpress.XtraReports.UI.XRLabel xrlTillsLbl;
        internal DevExpress.XtraReports.UI.XRLabel xrlShopsLbl;
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        internal DevExpress.XtraReports.UI.XRLabel xrlVisibility;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo2;
        internal DevExpress.XtraReports.UI.XRLabel xrlPrintedBy;
        private DevExpress.XtraReports.UI.XRLine xrLine2;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo1;
        private DevExpress.XtraReports.UI.XRControlStyle DetailHeader;
        private DevExpress.XtraReports.UI.XRControlStyle DetailEven;
        private DevExpress.XtraReports.UI.XRControlStyle Title;
        private DevExpress.XtraReports.UI.XRControlStyle DetailOdd;
        private DevExpress.XtraReports.UI.XRControlStyle xrControlStyle1;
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
        internal DevExpress.XtraReports.UI.XRLabel xrlTransNumRangeLbl;
        public DevExpress.XtraReports.UI.XRLabel xrlIncludeDeletedTransactionsLbl;
        internal DevExpress.XtraReports.UI.XRLabel xrlLegend;
        internal DevExpress.XtraReports.UI.XRLabel xrlLegend1;
        internal DevExpress.XtraReports.UI.XRLabel xrlDeletedTransactionLegend;
        internal DevExpress.XtraReports.UI.XRLabel xrlLegend2;
        internal DevExpress.XtraReports.UI.XRLabel xrlTransactionWithVoidedItems;
        internal DevExpress.XtraReports.UI.XRLabel xrlReversalParentTransaction;
        internal DevExpress.XtraReports.UI.XRLabel xrlLegend3;
        internal DevExpress.XtraReports.UI.XRLabel xrlReversalChildTransaction;
        internal DevExpress.XtraReports.UI.XRLabel xrlLegend4;
        internal DevExpress.XtraReports.UI.XRLabel xrLabel2;
        internal DevExpress.XtraReports.UI.XRLabel xrLabel1;
        internal DevExpress.XtraReports.UI.XRLabel xrLabel4;
        internal DevExpress.XtraReports.UI.XRLabel xrLabel3;
        internal DevExpress.XtraReports.UI.XRLabel xrlIncludeDeletedTransactions;
        internal DevExpress.XtraReports.UI.XRLabel xrlPayments;
        internal DevExpress.XtraReports.UI.XRLabel xrlVisibilityCriteria;
        internal DevExpress.XtraReports.UI.XRLabel xrlCustomer;
        internal DevExpress.XtraReports.UI.XRLabel xrlDateRange;
        internal DevExpress.XtraReports.UI.XRLabel xrlTransNumRange;
        internal DevExpress.XtraReports.UI.XRLabel xrlPaymentTypes;
        internal DevExpress.XtraReports.UI.XRLabel xrlOperators;
        internal DevExpress.XtraReports.UI.XRLabel xrlTills;
        internal DevExpress.XtraReports.UI.XRLabel xrlShops;
        internal DevExpress.XtraReports.UI.XRLabel xrlCurrency1;
        internal DevExpress.XtraReports.UI.XRLabel xrlCurrencyLbl;
    }
}
