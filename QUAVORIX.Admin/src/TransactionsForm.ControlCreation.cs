/*
 * Builds the transaction editor's layout: tabbed detail pages plus grids and fields tied to
 * dbController, whose search query lists transactions newest first and flags deleted and
 * reversal-linked rows.
 */
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

using QUAVORIX.Admin.Components;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.Win;

namespace QUAVORIX.Admin
{
    public partial class TransactionsForm : FormBase
    {
        #region Designer

        /// <summary>
        /// Creates the controls, suspends layout and begins initialization on them, then configures
        /// the first ones and hands the rest to InitializeComponentPart2 through Part6, called last
        /// in that order.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TransactionsForm));
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabTaxes = new DevExpress.XtraTab.XtraTabPage();
            this.pnlBackTaxes = new DevExpress.XtraEditors.PanelControl();
            this.pnlTaxes = new DevExpress.XtraEditors.GroupControl();
            this.grdTaxes = new QUAVORIX.Admin.Components.DbGrid();
            this.vwTaxes = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.tabHeaderPayments = new DevExpress.XtraTab.XtraTabPage();
            this.pnlBackMain = new DevExpress.XtraEditors.PanelControl();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.lblTaxAmount = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblTotalAmountFrom = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edTaxAmount = new QUAVORIX.Admin.Components.DbTextEdit();
            this.grdPrintJob = new QUAVORIX.Admin.Components.DbGrid();
            this.vwPrintJob = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.edTotalAmountFrom = new QUAVORIX.Admin.Components.DbTextEdit();
            this.frCurrency = new QUAVORIX.Admin.Components.DbFieldRepository();
            this.lblCurrency = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblTotalAmountTo = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edTotalAmountTo = new QUAVORIX.Admin.Components.DbTextEdit();
            this.groupControl3 = new DevExpress.XtraEditors.GroupControl();
            this.lblSplitNum = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblFiscalBill = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblTransNum = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edTransNum = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblInvoice = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edSplitNum = new QUAVORIX.Admin.Components.DbTextEdit();
            this.edInvoice = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblReceipt = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edReceipt = new QUAVORIX.Admin.Components.DbTextEdit();
            this.edFiscalBill = new QUAVORIX.Admin.Components.DbTextEdit();
            this.pbPrintAvailable = new System.Windows.Forms.PictureBox();
            this.lblCommentText = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.lblShop = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblTill = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblOperator = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblDeleteOperator = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbShop = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.cbOperator = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.cbDeleteOperator = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblTransactionCausal = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbTill = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.cbTransactionCausal = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblDeletedAt = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbPricelevel = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblPricelevel = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.chkOfflineTransaction = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.edDeleteTimestamp = new QUAVORIX.Admin.Components.DbDateEdit();
            this.edCommentText = new QUAVORIX.Admin.Components.DbTextEdit();
            this.pnlTime = new DevExpress.XtraEditors.GroupControl();
            this.lblBookkeepingDate = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edDateFrom = new QUAVORIX.Admin.Components.DbDateEdit();
            this.lblTransDate = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edDateTo = new QUAVORIX.Admin.Components.DbDateEdit();
            this.lblDateTo = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edBookkeepingDate = new QUAVORIX.Admin.Components.DbDateEdit();
            this.tabPayments = new DevExpress.XtraTab.XtraTabPage();
            this.pnlBackPayments = new DevExpress.XtraEditors.PanelControl();
            this.pnlPayments = new DevExpress.XtraEditors.GroupControl();
            this.grdPayments = new QUAVORIX.Admin.Components.DbGrid();
            this.vwPayments = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.tabArticlesDiscounts = new DevExpress.XtraTab.XtraTabPage();
            this.pnlBackArticles = new DevExpress.XtraEditors.PanelControl();
            this.pnlTransPromotions = new DevExpress.XtraEditors.GroupControl();
            this.grdPromotions = new QUAVORIX.Admin.Components.DbGrid();
            this.vwPromotions = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.pnlTransDiscounts = new DevExpress.XtraEditors.GroupControl();
            this.grdDiscounts = new QUAVORIX.Admin.Components.DbGrid();
            this.vwDiscounts = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.pnlTransArticles = new DevExpress.XtraEditors.GroupControl();
            this.grdArticles = new QUAVORIX.Admin.Components.DbGrid();
            this.vwArticles = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.edService = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblService = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.tabCustomer = new DevExpress.XtraTab.XtraTabPage();
            this.pnlBackCustomerInfo = new DevExpress.XtraEditors.PanelControl();
            this.pnlSubsidy = new DevExpress.XtraEditors.GroupControl();
            this.lblSubsidy = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edNumSubsidies = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblNumSubsidies = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbSubsidy = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.edSubsidyAmount = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblSubsidyAmount = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edFixedShare = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblFixedShare = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.pnlFiscalData = new DevExpress.XtraEditors.GroupControl();
            this.lblFiscalData = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.pnlPrepayment = new DevExpress.XtraEditors.GroupControl();
            this.lblAmountsPaid = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edCashAmount = new QUAVORIX.Admin.Components.DbTextEdit();
            this.edVoucherAmount = new QUAVORIX.Admin.Components.DbTextEdit();
            this.edBonusAmount = new QUAVORIX.Admin.Components.DbTextEdit();
            this.edCashLoad = new QUAVORIX.Admin.Components.DbTextEdit();
            this.edVoucherLoad = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblCreditBalance = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edBonusLoad = new QUAVORIX.Admin.Components.DbTextEdit();
            this.edCreditBalance = new QUAVORIX.Admin.Components.DbTextEdit();
            this.edCashBalance = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblBonus = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edVoucherBalance = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblVoucher = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edBonusBalance = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblCash = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblPrepayment = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblPrepayBalances = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.pnlCustomer = new DevExpress.XtraEditors.GroupControl();
            this.cbPrepayMode = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblCardNum = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbCustomer = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.cbCardType = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblCardType = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblAdditionalCardNum = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edAdditionlCardNum = new QUAVORIX.Admin.Components.DbTextEdit();
            this.chkBalanceOnCard = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.cbCostCenter = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblCostCenter = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.chkManualInput = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.tabTables = new DevExpress.XtraTab.XtraTabPage();
            this.pnlBackTable = new DevExpress.XtraEditors.PanelControl();
            this.pnlTable = new DevExpress.XtraEditors.GroupControl();
            this.lblTableOwnerOperator = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.scbTableOwnerOperator = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.edTableOpening = new QUAVORIX.Admin.Components.DbDateEdit();
            this.lblTableOpening = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblTableOperator = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.scbTableOperator = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblHallNum = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbHallNum = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblTableNum = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edGuestsNum = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblGuestsNum = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edTableNum = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblBillNum = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edBillNum = new QUAVORIX.Admin.Components.DbTextEdit();
            this.tabAdditionalInfo = new DevExpress.XtraTab.XtraTabPage();
            this.pnlBackAdditionalInfos = new DevExpress.XtraEditors.PanelControl();
            this.gbDeleteBalances = new DevExpress.XtraEditors.GroupControl();
            this.lblOriginalOperator = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbOriginalOperator = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblDeleteCreditBalance = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblDeletePrepaymentBalance = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edCreditBalanceDelete = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblDeleteBonusBalance = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblDeleteVoucherBalance = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblDeleteCashBalance = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edBonusBalanceDelete = new QUAVORIX.Admin.Components.DbTextEdit();
            this.edVoucherBalanceDelete = new QUAVORIX.Admin.Components.DbTextEdit();
            this.edCashBalanceDelete = new QUAVORIX.Admin.Components.DbTextEdit();
            this.grpAdditionalFilters = new DevExpress.XtraEditors.GroupControl();
            this.cbFilterArticleCausal = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblFilterArticleCausal = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.dbCheckEditTransNegativePayment = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.dbCheckEditTransPromotion = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.dbCheckEditTransDiscount = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.cbFilterDeleted = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblFilterDeleted = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbFilterReversals = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblFilterReversals = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.tabStornoDetails = new DevExpress.XtraTab.XtraTabPage();
            this.pnlBackReversal = new DevExpress.XtraEditors.PanelControl();
            this.lblStornoEnqueued = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.pbStornoEnqueued = new System.Windows.Forms.PictureBox();
            this.lblParentStornoInfo = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.pnlOriginalTransVoid = new DevExpress.XtraEditors.GroupControl();
            this.lblParentTill = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbParentTillID = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblParentTransDate = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edParentTransDate = new QUAVORIX.Admin.Components.DbDateEdit();
            this.pnlTransVoid = new DevExpress.XtraEditors.GroupControl();
            this.grdStornoChildren = new QUAVORIX.Admin.Components.QUAVORIXGridControl();
            this.vwStornoChildren = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.pbChildHint = new System.Windows.Forms.PictureBox();
            this.lblChildStornoInfo = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.pbParentHint = new System.Windows.Forms.PictureBox();
            this.lblTotalAmount = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.treeTransactionElements = new QUAVORIX.Admin.Components.QUAVORIXTreeList();
            this.imcTreeList = new DevExpress.Utils.ImageCollection(this.components);
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.imlPrintAvailable = new System.Windows.Forms.ImageList(this.components);
            this.dbDataRecordBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.dbDataTableBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.statusBar = new System.Windows.Forms.StatusBar();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabTaxes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBackTaxes)).BeginInit();
            this.pnlBackTaxes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlTaxes)).BeginInit();
            this.pnlTaxes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdTaxes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwTaxes)).BeginInit();
            this.tabHeaderPayments.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBackMain)).BeginInit();
            this.pnlBackMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edTaxAmount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdPrintJob)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwPrintJob)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTotalAmountFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTotalAmountTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).BeginInit();
            this.groupControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edTransNum.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSplitNum.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edInvoice.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edReceipt.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFiscalBill.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPrintAvailable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbShop.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbOperator.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDeleteOperator.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbTill.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbTransactionCausal.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPricelevel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOfflineTransaction.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDeleteTimestamp.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDeleteTimestamp.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCommentText.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlTime)).BeginInit();
            this.pnlTime.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBookkeepingDate.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBookkeepingDate.Properties)).BeginInit();
            this.tabPayments.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBackPayments)).BeginInit();
            this.pnlBackPayments.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlPayments)).BeginInit();
            this.pnlPayments.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdPayments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwPayments)).BeginInit();
            this.tabArticlesDiscounts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBackArticles)).BeginInit();
            this.pnlBackArticles.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlTransPromotions)).BeginInit();
            this.pnlTransPromotions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdPromotions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwPromotions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlTransDiscounts)).BeginInit();
            this.pnlTransDiscounts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdDiscounts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwDiscounts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlTransArticles)).BeginInit();
            this.pnlTransArticles.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdArticles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwArticles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edService.Properties)).BeginInit();
            this.tabCustomer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBackCustomerInfo)).BeginInit();
            this.pnlBackCustomerInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlSubsidy)).BeginInit();
            this.pnlSubsidy.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edNumSubsidies.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSubsidy.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSubsidyAmount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFixedShare.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlFiscalData)).BeginInit();
            this.pnlFiscalData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlPrepayment)).BeginInit();
            this.pnlPrepayment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edCashAmount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edVoucherAmount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBonusAmount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCashLoad.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edVoucherLoad.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBonusLoad.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCreditBalance.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCashBalance.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edVoucherBalance.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBonusBalance.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlCustomer)).BeginInit();
            this.pnlCustomer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbPrepayMode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCustomer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCardType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edAdditionlCardNum.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkBalanceOnCard.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCostCenter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkManualInput.Properties)).BeginInit();
            this.tabTables.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBackTable)).BeginInit();
            this.pnlBackTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlTable)).BeginInit();
            this.pnlTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scbTableOwnerOperator.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTableOpening.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTableOpening.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.scbTableOperator.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbHallNum.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edGuestsNum.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTableNum.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBillNum.Properties)).BeginInit();
            this.tabAdditionalInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBackAdditionalInfos)).BeginInit();
            this.pnlBackAdditionalInfos.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbDeleteBalances)).BeginInit();
            this.gbDeleteBalances.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbOriginalOperator.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCreditBalanceDelete.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBonusBalanceDelete.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edVoucherBalanceDelete.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCashBalanceDelete.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpAdditionalFilters)).BeginInit();
            this.grpAdditionalFilters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbFilterArticleCausal.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbCheckEditTransNegativePayment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbCheckEditTransPromotion.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbCheckEditTransDiscount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbFilterDeleted.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbFilterReversals.Properties)).BeginInit();
            this.tabStornoDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBackReversal)).BeginInit();
            this.pnlBackReversal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbStornoEnqueued)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlOriginalTransVoid)).BeginInit();
            this.pnlOriginalTransVoid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbParentTillID.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edParentTransDate.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edParentTransDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlTransVoid)).BeginInit();
            this.pnlTransVoid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdStornoChildren)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwStornoChildren)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbChildHint)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbParentHint)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeTransactionElements)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imcTreeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dbDataRecordBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbDataTableBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.splitContainerControl1);
            this.pnlControls.Location = new System.Drawing.Point(0, 163);
            this.pnlControls.Size = new System.Drawing.Size(1064, 438);
            // 
            // dbController
            // 
            this.dbController.DbSearchTableAlias = "T";
            this.dbController.DbTableName = "TRANSACTIONS";
            this.dbController.MaxSearchRecords = 100000;
            this.dbController.MultipleSelection = false;
            this.dbController.SearchColumnNames = new string[] {
        "Shop",
        "Till",
        "Num",
        "Total",
        "Date/Time",
        "Customer Description/Card num",
        "Operator",
        "Del",
        "StornoChild"};
            this.dbController.SearchStatement = new string[] {
        "SELECT t.id,",
        "CAST(shops.code as VARCHAR(30)) || ' ' || shops.description shopInfo,",
        "CAST(tl.code AS VARCHAR(20)) || ' ' || tl.description tillInfo,",
        "CAST(t.trans_num AS VARCHAR(10)), ",
        "t.total_amount transTotal, ",
        "t.trans_date ts_trans_date, ",
        "COALESCE(RTRIM(LTRIM(c.description || COALESCE(\' \'  || c.first_name, \'\'))),t.card_num)" +
            " card_num,",
        "CAST(op.code AS VARCHAR(10)) || ' ' || op.description operatorInfo,",
        "CAST((CASE WHEN t.delete_operator_id IS NULL THEN \'0 \' ELSE \'1\' END) AS VARCHAR(1)" +
            ") deleted,",
        "CAST((CASE WHEN (EXISTS (SELECT NULL FROM transaction_links WHERE transaction_id = t.i" +
            "d AND link_type=1)) THEN \'1\' ELSE \'0\' END) AS VARCHAR(1)) stornochild,",
        resources.GetString("dbController.SearchStatement"),
        "(SELECT COUNT(*) FROM trans_articles ta WHERE ta.transaction_id =t.id ",
        " AND ta.delete_operator_id IS NOT NULL ",
        " AND t.delete_operator_id IS NULL) delArtCount, ",
        "(SELECT COUNT(*) FROM trans_menus tm WHERE tm.transaction_id =t.id ",
        " AND tm.delete_operator_id IS NOT NULL ",
        " AND t.delete_operator_id IS NULL) delMenuCount  ",
        "FROM shops, transactions t ",
        "LEFT JOIN trans_cards tc ON tc.transaction_id = t.id",
        "LEFT JOIN trans_subsidies ts ON ts.transaction_id = t.id",
        "LEFT JOIN customers c ON c.card_num = t.card_num",
        "LEFT JOIN trans_tables tt ON tt.transaction_id = t.id",
        "LEFT JOIN tills tl ON tl.id = t.till_id",
        "LEFT JOIN operators op ON op.id = t.operator_id",
        "WHERE shops.id = t.shop_id",
        "ORDER BY t.trans_date DESC"};
            this.dbController.AssignUnboundedControls += new QUAVORIX.Admin.Components.TableHandlingEvent(this.dbController_AssignUnboundedControls);
            this.dbController.BeforeUpdate += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_BeforeUpdate);
            this.dbController.ClearExtraControls += new QUAVORIX.Admin.Components.SimpleEvent(this.dbController_ClearExtraControls);
            this.dbController.AfterSetupControls += new QUAVORIX.Admin.Components.SimpleEvent(this.dbController_AfterSetupControls);
            this.dbController.CustomizeSearch += new QUAVORIX.Admin.Components.CustomizeSearch(this.dbController_CustomizeSearch);
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Location = new System.Drawing.Point(1, 0);
            this.tabControl.MultiLine = DevExpress.Utils.DefaultBoolean.True;
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.tabTaxes;
            this.tabControl.Size = new System.Drawing.Size(793, 441);
            this.tabControl.TabIndex = 0;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabHeaderPayments,
            this.tabPayments,
            this.tabArticlesDiscounts,
            this.tabCustomer,
            this.tabTables,
            this.tabAdditionalInfo,
            this.tabStornoDetails,
            this.tabTaxes});
            // 
            // tabTaxes
            // 
            this.tabTaxes.AutoScroll = true;
            this.tabTaxes.AutoScrollMargin = new System.Drawing.Size(15, 15);
            this.tabTaxes.Controls.Add(this.pnlBackTaxes);
            this.tabTaxes.Name = "tabTaxes";
            this.tabTaxes.Size = new System.Drawing.Size(791, 416);
            this.tabTaxes.Text = "Taxes";
            // 
            // pnlBackTaxes
            // 
            this.pnlBackTaxes.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlBackTaxes.Controls.Add(this.pnlTaxes);
            this.pnlBackTaxes.Location = new System.Drawing.Point(0, 0);
            this.pnlBackTaxes.MinimumSize = new System.Drawing.Size(770, 385);
            this.pnlBackTaxes.Name = "pnlBackTaxes";
            this.pnlBackTaxes.Size = new System.Drawing.Size(770, 395);
            this.pnlBackTaxes.TabIndex = 60;
            // 
            // pnlTaxes
            // 
            this.pnlTaxes.Controls.Add(this.grdTaxes);
            this.pnlTaxes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTaxes.Location = new System.Drawing.Point(0, 0);
            this.pnlTaxes.Name = "pnlTaxes";
            this.pnlTaxes.Size = new System.Drawing.Size(770, 395);
            this.pnlTaxes.TabIndex = 0;
            this.pnlTaxes.Text = "Taxes";
            // 
            // grdTaxes
            // 
            this.grdTaxes.CanMerge = false;
            this.grdTaxes.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdTaxes.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("VAT_ID", "Tax", new string[] {
                        "SELECT ",
                        "v.id,",
                        "v.code, COALESCE(lolv.description, lslv.description, v.description)",
                        "FROM vats v",
                        "LEFT JOIN lan_vats lolv ON (lolv.field_name = \'DESCRIPTION\' AND lolv.language_i" +
                            "d = !!CurrentLanguageID AND lolv.parent_id = v.id)",
                        "LEFT JOIN lan_vats lslv ON (lslv.field_name = \'DESCRIPTION\' AND lslv.language_i" +
                            "d = !!MainLanguageID AND lslv.parent_id = v.id)",
                        "WHERE 1=1",
                        "ORDER BY v.code"}, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("TAX_PERCENT_2", "Tax Percent", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, new string[] {
                        "TAX_PERCENT AS TAX_PERCENT_2"}, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, true, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("ARTICLE_TAX", "Article Tax", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("TAXABLE_AMOUNT", "Taxable amount", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("TAX_AMOUNT", "Tax amount", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, new string[] {
                        "(taxable_amount * tax_percent / 100) as tax_amount"}, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, true, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("MANUAL_TAX_ID", "Manual tax", new string[] {
                        "SELECT ",
                        "mt.id,",
                        "mt.code,",
                        "COALESCE(lolmt.description, lslmt.description, mt.description)",
                        "FROM manual_taxes mt",
                        "LEFT JOIN lan_manual_taxes lolmt ON (lolmt.field_name = \'DESCRIPTION\' AND lolmt.l" +
                            "anguage_id = !!CurrentLanguageID AND lolmt.parent_id = mt.id)",
                        "LEFT JOIN lan_manual_taxes lslmt ON (lslmt.field_name = \'DESCRIPTION\' AND lslmt." +
                            "language_id = !!MainLanguageID AND lslmt.parent_id = mt.id)",
                        "WHERE 1=1",
                        "ORDER BY mt.code"}, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("MANUAL_TAX_AMOUNT", "Manual tax amount", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("MANUAL_TAX_QTY", "Manual tax quantity", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdTaxes.DbController = this.dbController;
            this.grdTaxes.DbTableName = "TRANS_TAXES";
            this.grdTaxes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdTaxes.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdTaxes.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdTaxes.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdTaxes.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdTaxes.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdTaxes.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdTaxes.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdTaxes.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdTaxes.ForeignKeyField = "TRANSACTION_ID";
            this.grdTaxes.Location = new System.Drawing.Point(2, 23);
            this.grdTaxes.MainView = this.vwTaxes;
            this.grdTaxes.Name = "grdTaxes";
            this.grdTaxes.OrderBy = "tax_percent,manual_tax_id";
            this.grdTaxes.PrimaryKeyField = "TAX_PERCENT";
            this.grdTaxes.Size = new System.Drawing.Size(766, 370);
            this.grdTaxes.TabIndex = 0;
            this.grdTaxes.UseEmbeddedNavigator = true;
            this.grdTaxes.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwTaxes});
            // 
            // vwTaxes
            // 
            this.vwTaxes.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.vwTaxes.GridControl = this.grdTaxes;
            this.vwTaxes.Name = "vwTaxes";
            this.vwTaxes.OptionsBehavior.Editable = false;
            this.vwTaxes.OptionsCustomization.AllowFilter = false;
            this.vwTaxes.OptionsCustomization.AllowGroup = false;
            this.vwTaxes.OptionsCustomization.AllowSort = false;
            this.vwTaxes.OptionsMenu.EnableColumnMenu = false;
            this.vwTaxes.OptionsMenu.EnableFooterMenu = false;
            this.vwTaxes.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwTaxes.OptionsView.EnableAppearanceEvenRow = true;
            this.vwTaxes.OptionsView.EnableAppearanceOddRow = true;
            this.vwTaxes.OptionsView.ShowGroupPanel = false;
            // 
            // tabHeaderPayments
            // 
            this.tabHeaderPayments.AutoScrollMargin = new System.Drawing.Size(15, 15);
            this.tabHeaderPayments.Controls.Add(this.pnlBackMain);
            this.tabHeaderPayments.Name = "tabHeaderPayments";
            this.tabHeaderPayments.Size = new System.Drawing.Size(499, 393);
            this.tabHeaderPayments.Text = "Main Data";
            // 
            // pnlBackMain
            // 
            this.pnlBackMain.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pnlBackMain.Appearance.Options.UseBackColor = true;
            this.pnlBackMain.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlBackMain.Controls.Add(this.groupControl2);
            this.pnlBackMain.Controls.Add(this.groupControl3);
            this.pnlBackMain.Controls.Add(this.lblCommentText);
            this.pnlBackMain.Controls.Add(this.groupControl1);
            this.pnlBackMain.Controls.Add(this.edCommentText);
            this.pnlBackMain.Controls.Add(this.pnlTime);
            this.pnlBackMain.Location = new System.Drawing.Point(0, 0);
            this.pnlBackMain.MinimumSize = new System.Drawing.Size(698, 390);
            this.pnlBackMain.Name = "pnlBackMain";
            this.pnlBackMain.Size = new System.Drawing.Size(780, 410);
            this.pnlBackMain.TabIndex = 0;
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.lblTaxAmount);
            this.groupControl2.Controls.Add(this.lblTotalAmountFrom);
            this.groupControl2.Controls.Add(this.edTaxAmount);
            this.groupControl2.Controls.Add(this.grdPrintJob);
            this.groupControl2.Controls.Add(this.edTotalAmountFrom);
            this.groupControl2.Controls.Add(this.frCurrency);
            this.groupControl2.Controls.Add(this.lblCurrency);
            this.groupControl2.Controls.Add(this.lblTotalAmountTo);
            this.groupControl2.Controls.Add(this.edTotalAmountTo);
            this.groupControl2.Location = new System.Drawing.Point(10, 156);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(365, 123);
            this.groupControl2.TabIndex = 1;
            this.groupControl2.Text = "Amount";
            // 
            // lblTaxAmount
            // 
            this.lblTaxAmount.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblTaxAmount.Appearance.Options.UseBackColor = true;
            this.lblTaxAmount.Appearance.Options.UseTextOptions = true;
            this.lblTaxAmount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblTaxAmount.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTaxAmount.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblTaxAmount.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTaxAmount.Location = new System.Drawing.Point(203, 67);
            this.lblTaxAmount.Name = "lblTaxAmount";
            this.lblTaxAmount.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTaxAmount.Size = new System.Drawing.Size(77, 26);
            this.lblTaxAmount.TabIndex = 7;
            this.lblTaxAmount.Text = "Tax amount";
            this.lblTaxAmount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblTotalAmountFrom
            // 
            this.lblTotalAmountFrom.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblTotalAmountFrom.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblTotalAmountFrom.Appearance.Options.UseBackColor = true;
            this.lblTotalAmountFrom.Appearance.Options.UseFont = true;
            this.lblTotalAmountFrom.Appearance.Options.UseTextOptions = true;
            this.lblTotalAmountFrom.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTotalAmountFrom.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTotalAmountFrom.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblTotalAmountFrom.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTotalAmountFrom.Location = new System.Drawing.Point(5, 27);
            this.lblTotalAmountFrom.Name = "lblTotalAmountFrom";
            this.lblTotalAmountFrom.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTotalAmountFrom.Size = new System.Drawing.Size(107, 26);
            this.lblTotalAmountFrom.TabIndex = 0;
            this.lblTotalAmountFrom.Text = "Total amount";
            this.lblTotalAmountFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edTaxAmount
            // 
            this.edTaxAmount.DbController = this.dbController;
            this.edTaxAmount.DbFieldName = "TAX_AMOUNT";
            this.edTaxAmount.EditValue = "";
            this.edTaxAmount.LabelControl = this.lblTaxAmount;
            this.edTaxAmount.Location = new System.Drawing.Point(286, 70);
            this.edTaxAmount.Name = "edTaxAmount";
            this.edTaxAmount.Size = new System.Drawing.Size(74, 20);
            this.edTaxAmount.TabIndex = 8;
            // 
            // grdPrintJob
            // 
            this.grdPrintJob.CanMerge = false;
            this.grdPrintJob.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdPrintJob.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("JOB_DATA", "", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("COMPRESSED_JOB_DATA", "", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdPrintJob.DbController = this.dbController;
            this.grdPrintJob.DbTableName = "TRANS_PRINTJOBS";
            this.grdPrintJob.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdPrintJob.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdPrintJob.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdPrintJob.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdPrintJob.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdPrintJob.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdPrintJob.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdPrintJob.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdPrintJob.ForeignKeyField = "TRANSACTION_ID";
            this.grdPrintJob.Location = new System.Drawing.Point(303, 25);
            this.grdPrintJob.MainView = this.vwPrintJob;
            this.grdPrintJob.Name = "grdPrintJob";
            this.grdPrintJob.PrimaryKeyField = "AUTOMATIC_INSERT";
            this.grdPrintJob.Size = new System.Drawing.Size(57, 30);
            this.grdPrintJob.TabIndex = 4;
            this.grdPrintJob.UseEmbeddedNavigator = true;
            this.grdPrintJob.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwPrintJob});
            this.grdPrintJob.Visible = false;
            // 
            // vwPrintJob
            // 
            this.vwPrintJob.GridControl = this.grdPrintJob;
            this.vwPrintJob.Name = "vwPrintJob";
            this.vwPrintJob.OptionsBehavior.Editable = false;
            this.vwPrintJob.OptionsCustomization.AllowFilter = false;
            this.vwPrintJob.OptionsCustomization.AllowGroup = false;
            this.vwPrintJob.OptionsCustomization.AllowSort = false;
            this.vwPrintJob.OptionsMenu.EnableColumnMenu = false;
            this.vwPrintJob.OptionsMenu.EnableFooterMenu = false;
            this.vwPrintJob.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwPrintJob.OptionsView.ShowGroupPanel = false;
            // 
            // edTotalAmountFrom
            // 
            this.edTotalAmountFrom.DbController = this.dbController;
            this.edTotalAmountFrom.DbFieldName = "TOTAL_AMOUNT";
            this.edTotalAmountFrom.EditValue = "";
            this.edTotalAmountFrom.LabelControl = this.lblTotalAmountFrom;
            this.edTotalAmountFrom.Location = new System.Drawing.Point(118, 30);
            this.edTotalAmountFrom.Name = "edTotalAmountFrom";
            this.edTotalAmountFrom.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.edTotalAmountFrom.Properties.Appearance.Options.UseFont = true;
            this.edTotalAmountFrom.Size = new System.Drawing.Size(79, 20);
            this.edTotalAmountFrom.TabIndex = 1;
            // 
            // frCurrency
            // 
            this.frCurrency.BackColor = System.Drawing.Color.Red;
            this.frCurrency.DbController = this.dbController;
            this.frCurrency.DbFieldName = "CURRENCY";
            this.frCurrency.Location = new System.Drawing.Point(249, 34);
            this.frCurrency.Name = "frCurrency";
            this.frCurrency.Size = new System.Drawing.Size(31, 23);
            this.frCurrency.TabIndex = 3;
            this.frCurrency.Text = "frCurrency";
            // 
            // lblCurrency
            // 
            this.lblCurrency.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblCurrency.Appearance.ForeColor = System.Drawing.Color.DarkGreen;
            this.lblCurrency.Appearance.Options.UseFont = true;
            this.lblCurrency.Appearance.Options.UseForeColor = true;
            this.lblCurrency.Appearance.Options.UseTextOptions = true;
            this.lblCurrency.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblCurrency.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCurrency.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblCurrency.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCurrency.Location = new System.Drawing.Point(203, 27);
            this.lblCurrency.Name = "lblCurrency";
            this.lblCurrency.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCurrency.Size = new System.Drawing.Size(40, 26);
            this.lblCurrency.TabIndex = 2;
            this.lblCurrency.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            InitializeComponentPart2();
            InitializeComponentPart3();
            InitializeComponentPart4();
            InitializeComponentPart5();
            InitializeComponentPart6();
        }

        #endregion
    }
}
