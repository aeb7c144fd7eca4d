using System;

namespace Plugin.EpsonFP90IIIRT.Admin
{
    partial class RTTotalsForm
    {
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
            this.dbGrid1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcShopId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcShopDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTillId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTillDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDailyAmount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcGrandTotalAmount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDailyRefundAmount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCreditNoteGrandTotalAmount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDailyVoidAmount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcGrandTotalVoid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcNumberOfFiscalDailyClosure = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTimestamp = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDailyPartialPayment = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDailyFreeOfCharge = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDailyDisposableVouchers = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDailyNoPaidGoodsService = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDailyNoPaidGoods = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDailyNoPaidService = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDailyNoPaidInvoice = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDailyNoPaidSSN = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDailyDiscountOfPayment = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDailyMDiscountOfPayment = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDailyRoundedUp = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDailyRoundedDown = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.repositoryItemCheckEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.btnExport = new DevExpress.XtraEditors.SimpleButton();
            this.btnPrint = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dbGrid1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.btnPrint);
            this.pnlControls.Controls.Add(this.btnExport);
            this.pnlControls.Controls.Add(this.dbGrid1);
            this.pnlControls.Location = new System.Drawing.Point( 0,  0);
            this.pnlControls.Size = new System.Drawing.Size( 884,  562);
            // 
            // dbController
            // 
            this.dbController.DbTableName = "RT_STATUS";
            // 
            // dbGrid1
            // 
            this.dbGrid1.Anchor = ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) 
            | ( System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) ) ;
            this.dbGrid1.Location = new System.Drawing.Point( 5,  5);
            this.dbGrid1.MainView = this.gridView1;
            this.dbGrid1.Name = "dbGrid1";
            this.dbGrid1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1,
            this.repositoryItemCheckEdit2});
            this.dbGrid1.Size = new System.Drawing.Size( 874,  505);
            this.dbGrid1.TabIndex = 0;
            this.dbGrid1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcId,
            this.gcShopId,
            this.gcShopDescription,
            this.gcTillId,
            this.gcTillDescription,
            this.gcDailyAmount,
            this.gcGrandTotalAmount,
            this.gcDailyRefundAmount,
            this.gcCreditNoteGrandTotalAmount,
            this.gcDailyVoidAmount,
            this.gcGrandTotalVoid,
            this.gcNumberOfFiscalDailyClosure,
            this.gcTimestamp,
            this.gcDailyPartialPayment,
            this.gcDailyFreeOfCharge,
            this.gcDailyDisposableVouchers,
            this.gcDailyNoPaidGoodsService,
            this.gcDailyNoPaidGoods,
            this.gcDailyNoPaidService,
            this.gcDailyNoPaidInvoice,
            this.gcDailyNoPaidSSN,
            this.gcDailyDiscountOfPayment,
            this.gcDailyMDiscountOfPayment,
            this.gcDailyRoundedUp,
            this.gcDailyRoundedDown});
            this.gridView1.GridControl = this.dbGrid1;
            this.gridView1.Name = "gridView1";
            // 
            // gcId
            // 
            this.gcId.Caption = "Id";
            this.gcId.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcId.FieldName = "ID";
            this.gcId.Name = "gcId";
            // 
            // gcShopId
            // 
            this.gcShopId.Caption = "ShopId";
            this.gcShopId.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcShopId.FieldName = "SHOP_ID";
            this.gcShopId.Name = "gcShopId";
            this.gcShopId.OptionsColumn.AllowEdit = false;
            // 
            // gcShopDescription
            // 
            this.gcShopDescription.Caption = "Shop";
            this.gcShopDescription.FieldName = "SHOP_DESCRIPTION";
            this.gcShopDescription.Name = "gcShopDescription";
            this.gcShopDescription.OptionsColumn.AllowEdit = false;
            this.gcShopDescription.Visible = true;
            this.gcShopDescription.VisibleIndex = 0;
            // 
            // gcTillId
            // 
            this.gcTillId.Caption = "TillId";
            this.gcTillId.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcTillId.FieldName = "TILL_ID";
            this.gcTillId.Name = "gcTillId";
            this.gcTillId.OptionsColumn.AllowEdit = false;
            // 
            // gcTillDescription
            // 
            this.gcTillDescription.Caption = "Till";
            this.gcTillDescription.FieldName = "TILL_DESCRIPTION";
            this.gcTillDescription.Name = "gcTillDescription";
            this.gcTillDescription.OptionsColumn.AllowEdit = false;
            this.gcTillDescription.Visible = true;
            this.gcTillDescription.VisibleIndex = 1;
            // 
            // gcDailyAmount
            // 
            this.gcDailyAmount.Caption = "Daily Amount";
            this.gcDailyAmount.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcDailyAmount.FieldName = "DAILY_TOTAL_AMOUNT";
            this.gcDailyAmount.Name = "gcDailyAmount";
            this.gcDailyAmount.OptionsColumn.AllowEdit = false;
            this.gcDailyAmount.Visible = true;
            this.gcDailyAmount.VisibleIndex = 2;
            // 
            // gcGrandTotalAmount
            // 
            this.gcGrandTotalAmount.Caption = "Grand Total Amount";
            this.gcGrandTotalAmount.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcGrandTotalAmount.FieldName = "GRAND_TOTAL_AMOUNT";
            this.gcGrandTotalAmount.Name = "gcGrandTotalAmount";
            this.gcGrandTotalAmount.OptionsColumn.AllowEdit = false;
            this.gcGrandTotalAmount.Visible = true;
            this.gcGrandTotalAmount.VisibleIndex = 3;
            // 
            // gcDailyRefundAmount
            // 
            this.gcDailyRefundAmount.Caption = "Daily Refund Amount";
            this.gcDailyRefundAmount.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcDailyRefundAmount.FieldName = "DAILY_REFUND_AMOUNT";
            this.gcDailyRefundAmount.Name = "gcDailyRefundAmount";
            this.gcDailyRefundAmount.OptionsColumn.AllowEdit = false;
            this.gcDailyRefundAmount.Visible = true;
            this.gcDailyRefundAmount.VisibleIndex = 4;
            // 
            // gcCreditNoteGrandTotalAmount
            // 
            this.gcCreditNoteGrandTotalAmount.Caption = "Grand Refunds Amount";
            this.gcCreditNoteGrandTotalAmount.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcCreditNoteGrandTotalAmount.FieldName = "CN_GRAND_TOTAL_AMOUNT";
            this.gcCreditNoteGrandTotalAmount.Name = "gcCreditNoteGrandTotalAmount";
            this.gcCreditNoteGrandTotalAmount.OptionsColumn.AllowEdit = false;
            this.gcCreditNoteGrandTotalAmount.Visible = true;
            this.gcCreditNoteGrandTotalAmount.VisibleIndex = 5;
            // 
            // gcDailyVoidAmount
            // 
            this.gcDailyVoidAmount.Caption = "Daily Void Amount";
            this.gcDailyVoidAmount.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcDailyVoidAmount.FieldName = "DAILY_VOID_AMOUNT";
            this.gcDailyVoidAmount.Name = "gcDailyVoidAmount";
            this.gcDailyVoidAmount.OptionsColumn.AllowEdit = false;
            this.gcDailyVoidAmount.Visible = true;
            this.gcDailyVoidAmount.VisibleIndex = 6;
            // 
            // gcGrandTotalVoid
            // 
            this.gcGrandTotalVoid.Caption = "Grand Voids Amount";
            this.gcGrandTotalVoid.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcGrandTotalVoid.FieldName = "GRAND_TOTAL_VOID";
            this.gcGrandTotalVoid.Name = "gcGrandTotalVoid";
            this.gcGrandTotalVoid.OptionsColumn.AllowEdit = false;
            this.gcGrandTotalVoid.Visible = true;
            this.gcGrandTotalVoid.VisibleIndex = 7;
            // 
            // gcNumberOfFiscalDailyClosure
            // 
            this.gcNumberOfFiscalDailyClosure.Caption = "Closing Num";
            this.gcNumberOfFiscalDailyClosure.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcNumberOfFiscalDailyClosure.FieldName = "NUMBER_FISCAL_DAILY_CLOSURE";
            this.gcNumberOfFiscalDailyClosure.Name = "gcNumberOfFiscalDailyClosure";
            this.gcNumberOfFiscalDailyClosure.OptionsColumn.AllowEdit = false;
            this.gcNumberOfFiscalDailyClosure.Visible = true;
            this.gcNumberOfFiscalDailyClosure.VisibleIndex = 8;
            // 
            // gcTimestamp
            // 
            this.gcTimestamp.Caption = "Timestamp";
            this.gcTimestamp.DisplayFormat.FormatString = "yyyy-MM-dd HH:mm";
            this.gcTimestamp.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.gcTimestamp.FieldName = "RTTIMESTAMP";
            this.gcTimestamp.Name = "gcTimestamp";
            this.gcTimestamp.OptionsColumn.AllowEdit = false;
            this.gcTimestamp.Visible = true;
            this.gcTimestamp.VisibleIndex = 9;
            // 
            // gcDailyPartialPayment
            // 
            this.gcDailyPartialPayment.Caption = "Acconti";
            this.gcDailyPartialPayment.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcDailyPartialPayment.FieldName = "RT_DAILY_PARTIAL_PAYMENT";
            this.gcDailyPartialPayment.Name = "gcDailyPartialPayment";
            this.gcDailyPartialPayment.OptionsColumn.AllowEdit = false;
            this.gcDailyPartialPayment.Visible = true;
            this.gcDailyPartialPayment.VisibleIndex = 10;
            // 
            // gcDailyFreeOfCharge
            // 
            this.gcDailyFreeOfCharge.Caption = "Omaggi";
            this.gcDailyFreeOfCharge.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcDailyFreeOfCharge.FieldName = "RT_DAILY_FREE_OF_CHARGE";
            this.gcDailyFreeOfCharge.Name = "gcDailyFreeOfCharge";
            this.gcDailyFreeOfCharge.OptionsColumn.AllowEdit = false;
            this.gcDailyFreeOfCharge.Visible = true;
            this.gcDailyFreeOfCharge.VisibleIndex = 11;
            // 
            // gcDailyDisposableVouchers
            // 
            this.gcDailyDisposableVouchers.Caption = "BuoniMonouso";
            this.gcDailyDisposableVouchers.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcDailyDisposableVouchers.FieldName = "RT_DAILY_DISPOSABLE_VOUCHERS";
            this.gcDailyDisposableVouchers.Name = "gcDailyDisposableVouchers";
            this.gcDailyDisposableVouchers.OptionsColumn.AllowEdit = false;
            this.gcDailyDisposableVouchers.Visible = true;
            this.gcDailyDisposableVouchers.VisibleIndex = 12;
            // 
            // gcDailyNoPaidGoodsService
            // 
            this.gcDailyNoPaidGoodsService.Caption = "NonRiscossoBeniServizi";
            this.gcDailyNoPaidGoodsService.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcDailyNoPaidGoodsService.FieldName = "RT_DAILY_NO_PAID_GOODS_SERVICE";
            this.gcDailyNoPaidGoodsService.Name = "gcDailyNoPaidGoodsService";
            this.gcDailyNoPaidGoodsService.OptionsColumn.AllowEdit = false;
            this.gcDailyNoPaidGoodsService.Visible = true;
            this.gcDailyNoPaidGoodsService.VisibleIndex = 13;
            // 
            // gcDailyNoPaidGoods
            // 
            this.gcDailyNoPaidGoods.Caption = "NoPaidGoods";
            this.gcDailyNoPaidGoods.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcDailyNoPaidGoods.FieldName = "RT_DAILY_NO_PAID_GOODS";
            this.gcDailyNoPaidGoods.Name = "gcDailyNoPaidGoods";
            this.gcDailyNoPaidGoods.OptionsColumn.AllowEdit = false;
            this.gcDailyNoPaidGoods.Visible = true;
            this.gcDailyNoPaidGoods.VisibleIndex = 14;
            // 
            // gcDailyNoPaidService
            // 
            this.gcDailyNoPaidService.Caption = "NonRiscossoServizi";
            this.gcDailyNoPaidService.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcDailyNoPaidService.FieldName = "RT_DAILY_NO_PAID_SERVICE";
            this.gcDailyNoPaidService.Name = "gcDailyNoPaidService";
            this.gcDailyNoPaidService.OptionsColumn.AllowEdit = false;
            this.gcDailyNoPaidService.Visible = true;
            this.gcDailyNoPaidService.VisibleIndex = 15;
            // 
            // gcDailyNoPaidInvoice
            // 
            this.gcDailyNoPaidInvoice.Caption = "NonRiscossoSegueFattura";
            this.gcDailyNoPaidInvoice.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcDailyNoPaidInvoice.FieldName = "RT_DAILY_NO_PAID_INVOICE";
            this.gcDailyNoPaidInvoice.Name = "gcDailyNoPaidInvoice";
            this.gcDailyNoPaidInvoice.OptionsColumn.AllowEdit = false;
            this.gcDailyNoPaidInvoice.Visible = true;
            this.gcDailyNoPaidInvoice.VisibleIndex = 16;
            // 
            // gcDailyNoPaidSSN
            // 
            this.gcDailyNoPaidSSN.Caption = "NonRiscossoSSN";
            this.gcDailyNoPaidSSN.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcDailyNoPaidSSN.FieldName = "RT_DAILY_NO_PAID_SSN";
            this.gcDailyNoPaidSSN.Name = "gcDailyNoPaidSSN";
            this.gcDailyNoPaidSSN.OptionsColumn.AllowEdit = false;
            this.gcDailyNoPaidSSN.Visible = true;
            this.gcDailyNoPaidSSN.VisibleIndex = 17;
            // 
            // gcDailyDiscountOfPayment
            // 
            this.gcDailyDiscountOfPayment.Caption = "ScontoPagareGenerici";
            this.gcDailyDiscountOfPayment.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcDailyDiscountOfPayment.FieldName = "RT_DAILY_DISCOUNT_OF_PAYMENT";
            this.gcDailyDiscountOfPayment.Name = "gcDailyDiscountOfPayment";
            this.gcDailyDiscountOfPayment.OptionsColumn.AllowEdit = false;
            this.gcDailyDiscountOfPayment.Visible = true;
            this.gcDailyDiscountOfPayment.VisibleIndex = 18;
            // 
            // gcDailyMDiscountOfPayment
            // 
            this.gcDailyMDiscountOfPayment.Caption = "ScontoPagareMultiuso";
            this.gcDailyMDiscountOfPayment.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcDailyMDiscountOfPayment.FieldName = "RT_DAILY_M_DISCOUNT_OF_PAYMENT";
            this.gcDailyMDiscountOfPayment.Name = "gcDailyMDiscountOfPayment";
            this.gcDailyMDiscountOfPayment.OptionsColumn.AllowEdit = false;
            this.gcDailyMDiscountOfPayment.Visible = true;
            this.gcDailyMDiscountOfPayment.VisibleIndex = 19;
            // 
            // gcDailyRoundedUp
            // 
            this.gcDailyRoundedUp.Caption = "ArrotondamentoEccesso";
            this.gcDailyRoundedUp.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcDailyRoundedUp.FieldName = "RT_DAILY_ROUNDED_UP";
            this.gcDailyRoundedUp.Name = "gcDailyRoundedUp";
            this.gcDailyRoundedUp.OptionsColumn.AllowEdit = false;
            this.gcDailyRoundedUp.Visible = true;
            this.gcDailyRoundedUp.VisibleIndex = 20;
            // 
            // gcDailyRoundedDown
            // 
            this.gcDailyRoundedDown.Caption = "ArrotondamentoDifetto";
            this.gcDailyRoundedDown.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcDailyRoundedDown.FieldName = "RT_DAILY_ROUNDED_DOWN";
            this.gcDailyRoundedDown.Name = "gcDailyRoundedDown";
            this.gcDailyRoundedDown.OptionsColumn.AllowEdit = false;
            this.gcDailyRoundedDown.Visible = true;
            this.gcDailyRoundedDown.VisibleIndex = 21;
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            this.repositoryItemCheckEdit1.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.repositoryItemCheckEdit1.ValueChecked = (object)1;
            this.repositoryItemCheckEdit1.ValueUnchecked = (object)0;
            // 
            // repositoryItemCheckEdit2
            // 
            this.repositoryItemCheckEdit2.AutoHeight = false;
            this.repositoryItemCheckEdit2.Name = "repositoryItemCheckEdit2";
            this.repositoryItemCheckEdit2.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.repositoryItemCheckEdit2.ValueChecked = (object)1;
            this.repositoryItemCheckEdit2.ValueUnchecked = (object)0;
            // 
            // btnExport
            // 
            this.btnExport.Anchor = ( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) );
            this.btnExport.Location = new System.Drawing.Point( 5,  516);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size( 144,  41);
            this.btnExport.TabIndex = 1;
            this.btnExport.Text = "Export";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Anchor = ( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) );
            this.btnPrint.Location = new System.Drawing.Point( 155,  516);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size( 144,  41);
            this.btnPrint.TabIndex = 2;
            this.btnPrint.Text = "Print";
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // RTTotalsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(  6F,  13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 884,  562);
            this.EnableToolbarClean = false;
            this.EnableToolbarDelete = false;
            this.EnableToolbarInsert = false;
            this.EnableToolbarSearch = false;
            this.EnableToolbarUndo = false;
            this.EnableToolbarUpdate = false;
            this.HideSearchGrid = true;
            this.MenuText = "RT Totals";
            this.Name = "RTTotalsForm";
            this.RelativeRibbonPageName = "Totals";
            this.RibbonButtonGroupName = "";
            this.RibbonPageGroupName = "Totals";
            this.RibbonPageName = "RT";
            this.Text = "RT Totals";
            this.Load += new System.EventHandler(this.RTTotalsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dbGrid1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraGrid.GridControl dbGrid1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn gcId;
        private DevExpress.XtraGrid.Columns.GridColumn gcShopId;
        private DevExpress.XtraGrid.Columns.GridColumn gcShopDescription;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit2;
        private DevExpress.XtraEditors.SimpleButton btnExport;
        private DevExpress.XtraEditors.SimpleButton btnPrint;
        private DevExpress.XtraGrid.Columns.GridColumn gcTillId;
        private DevExpress.XtraGrid.Columns.GridColumn gcTillDescription;
        private DevExpress.XtraGrid.Columns.GridColumn gcGrandTotalAmount;
        private DevExpress.XtraGrid.Columns.GridColumn gcCreditNoteGrandTotalAmount;
        private DevExpress.XtraGrid.Columns.GridColumn gcNumberOfFiscalDailyClosure;
        private DevExpress.XtraGrid.Columns.GridColumn gcTimestamp;
        private DevExpress.XtraGrid.Columns.GridColumn gcDailyAmount;
        private DevExpress.XtraGrid.Columns.GridColumn gcDailyRefundAmount;
        private DevExpress.XtraGrid.Columns.GridColumn gcDailyVoidAmount;
        private DevExpress.XtraGrid.Columns.GridColumn gcGrandTotalVoid;
        private DevExpress.XtraGrid.Columns.GridColumn gcDailyPartialPayment;
        private DevExpress.XtraGrid.Columns.GridColumn gcDailyFreeOfCharge;
        private DevExpress.XtraGrid.Columns.GridColumn gcDailyDisposableVouchers;
        private DevExpress.XtraGrid.Columns.GridColumn gcDailyNoPaidGoodsService;
        private DevExpress.XtraGrid.Columns.GridColumn gcDailyNoPaidGoods;
        private DevExpress.XtraGrid.Columns.GridColumn gcDailyNoPaidService;
        private DevExpress.XtraGrid.Columns.GridColumn gcDailyNoPaidInvoice;
        private DevExpress.XtraGrid.Columns.GridColumn gcDailyNoPaidSSN;
        private DevExpress.XtraGrid.Columns.GridColumn gcDailyDiscountOfPayment;
        private DevExpress.XtraGrid.Columns.GridColumn gcDailyMDiscountOfPayment;
        private DevExpress.XtraGrid.Columns.GridColumn gcDailyRoundedUp;
        private DevExpress.XtraGrid.Columns.GridColumn gcDailyRoundedDown;
    }
}
