/*
 * Builds the system parameters form's controls, binds each data editor to a SYSTEM_PARAMETERS
 * column through dbController, wires the controller's load, save and validation events, and passes
 * the rest of the setup to four further part methods.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Spreadsheet;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Server;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    public partial class SystemParametersForm : FormBase
    {
        /// <summary>
        /// Every control is created and its initialization and layout suspended before any property
        /// is set, so InitializeComponentPart2 to Part5 must run after this construction.
        /// </summary>
        private void InitializeComponent()
        {
            chkShowCreditBalance = new DbCheckEdit();
            chkShowPrepayBalance = new DbCheckEdit();
            chkShowPrepayNum = new DbCheckEdit();
            chkShowCreditNum = new DbCheckEdit();
            lblCountry = new QUAVORIXLabelControl();
            lblSystemCurrency = new QUAVORIXLabelControl();
            edSystemCurrency = new DbTextEdit();
            lblRoundFactor = new QUAVORIXLabelControl();
            edRoundFactor = new DbTextEdit();
            lblDecimals = new QUAVORIXLabelControl();
            edDecimals = new DbTextEdit();
            lblDecimalSymbol = new QUAVORIXLabelControl();
            edDecimalSymbol = new DbTextEdit();
            edThousandSeparator = new DbTextEdit();
            lblThousandSeparator = new QUAVORIXLabelControl();
            chkDecimalAllowed = new DbCheckEdit();
            cbCountry = new DbComboBox();
            cbMultiCountry = new DbCheckEdit();
            tabControl = new DevExpress.XtraTab.XtraTabControl();
            tabMainParameters = new DevExpress.XtraTab.XtraTabPage();
            gcDietarySettings = new DevExpress.XtraEditors.GroupControl();
            dbEnableImagesReminders = new DbCheckEdit();
            lbDietaryOtherInfo = new QUAVORIXLabelControl();
            cbDietaryOtherInfo = new DbSearchComboBox();
            lbDietaryNutrValues = new QUAVORIXLabelControl();
            cbDietaryNutrValues = new DbSearchComboBox();
            lbDietaryProperties = new QUAVORIXLabelControl();
            cbDietaryProperties = new DbSearchComboBox();
            lbDietaryAllergens = new QUAVORIXLabelControl();
            cbDietaryAllergens = new DbSearchComboBox();
            grpSignaturePlugin = new DevExpress.XtraEditors.GroupControl();
            cbPluginCertificate = new DbComboBox();
            lblPluginCertificate = new QUAVORIXLabelControl();
            gcDistributionGroup = new DevExpress.XtraEditors.GroupControl();
            lblDistrGrpPathPrefix = new QUAVORIXLabelControl();
            edDistrGrpPathPrefix = new DbTextEdit();
            btLocalConfiguration = new DevExpress.XtraEditors.SimpleButton();
            grpMultiSplit = new DevExpress.XtraEditors.GroupControl();
            lblMultiSplitColumns = new QUAVORIXLabelControl();
            edMultiSplitColumns = new DbTextEdit();
            lblMultiSplitRows = new QUAVORIXLabelControl();
            edMultiSplitRows = new DbTextEdit();
            grpBarcodes = new DevExpress.XtraEditors.GroupControl();
            lblBarcodeType = new QUAVORIXLabelControl();
            cbBarcodeType = new DbComboBox();
            lblDateFormats = new QUAVORIXLabelControl();
            lblBarcodePrefix = new QUAVORIXLabelControl();
            edBarcodePrefix = new DbTextEdit();
            lblNewBarcodeCounter = new QUAVORIXLabelControl();
            edNewBarcodeCounter = new DbTextEdit();
            chkSubstituteBarcode = new DbCheckEdit();
            grpCentralDB = new DevExpress.XtraEditors.GroupControl();
            chkPriceChangeByBookkeepingDate = new DbCheckEdit();
            chkDeleteAndResumeMultishop = new DbCheckEdit();
            chkSaveSerializedTrans = new DbCheckEdit();
            grpLocalSettings = new DevExpress.XtraEditors.GroupControl();
            cbDisplayCurrency = new DbComboBox();
            lblDisplayCurrency = new QUAVORIXLabelControl();
            lblSystemCurrencySymbol = new QUAVORIXLabelControl();
            edSystemCurrencySymbol = new DbTextEdit();
            lblOptionalDecimals = new QUAVORIXLabelControl();
            edOptionalDecimals = new DbTextEdit();
            lblKeyboardLayout = new QUAVORIXLabelControl();
            cbKeyboardLayout = new DbSearchComboBox();
            lblTimeSeparator = new QUAVORIXLabelControl();
            edTimeSeparator = new DbTextEdit();
            lblDateSeparator = new QUAVORIXLabelControl();
            edDateSeparator = new DbTextEdit();
            lblTimeFormats = new QUAVORIXLabelControl();
            cbTimeFormats = new DbComboBox();
            cbDateFormats = new DbComboBox();
            tabSalesParameters = new DevExpress.XtraTab.XtraTabPage();
            gbPaymentRounding = new DevExpress.XtraEditors.GroupControl();
            lblApplyOnPayments = new QUAVORIXLabelControl();
            grdApplyForPayments = new DbGrid();
            vwApplyForPayments = new GridView();
            gbDifferenceItem = new DevExpress.XtraEditors.GroupControl();
            chkPaymentDiffVATFree = new DbCheckEdit();
            cbPaymentDifferenceDiscount = new DbSearchComboBox();
            lblPaymentDifferenceDiscount = new QUAVORIXLabelControl();
            cbPaymentDifferenceArticle = new DbSearchComboBox();
            lblPaymentDifferenceArticle = new QUAVORIXLabelControl();
            lblPayRoundFactor = new QUAVORIXLabelControl();
            edDKCashRoundFactor = new DbTextEdit();
            lblRoundingMethod = new QUAVORIXLabelControl();
            cbRoundingMethod = new DbComboBox();
            grpNoteAmounts = new DevExpress.XtraEditors.GroupControl();
            grdNoteAmounts = new DbGrid();
            vwNoteAmounts = new GridView();
            grpDefaults = new DevExpress.XtraEditors.GroupControl();
            chkConsiderSeatNumber = new DbCheckEdit();
            cbSplitBalanceArticle = new DbSearchComboBox();
            lblSplitBalanceArticle = new QUAVORIXLabelControl();
            cbExpenseNoteArticle = new DbSearchComboBox();
            lblExpenseNoteArticle = new QUAVORIXLabelControl();
            lblIncompleteMenuArticle = new QUAVORIXLabelControl();
            lblCashbackPayment = new QUAVORIXLabelControl();
            cbCashbackPayment = new DbComboBox();
            cbVoucherInvoiceVat = new DbComboBox();
            lblVoucherInvoiceVat = new QUAVORIXLabelControl();
            cbIncompleteMenuArticle = new DbSearchComboBox();
            cbVoucherDifferenceArticle = new DbSearchComboBox();
            lblVoucherDifferenceArticle = new QUAVORIXLabelControl();
            tabOtherParameters = new DevExpress.XtraTab.XtraTabPage();
            grpArticlesNumbering = new DevExpress.XtraEditors.GroupControl();
            lblArticleGroupLength = new QUAVORIXLabelControl();
            edArticleGroupLength = new DbTextEdit();
            chkArticleUseGroup = new DbCheckEdit();
            edArticleDigits = new DbTextEdit();
            lblArticleDigits = new QUAVORIXLabelControl();
            lblArticleNumbering = new QUAVORIXLabelControl();
            grpLanguages = new DevExpress.XtraEditors.GroupControl();
            grpReportSettings = new DevExpress.XtraEditors.GroupControl();
            chkReportHeaderCodeOnly = new DbCheckEdit();
            edTimeZone = new DbTextEdit();
            lblTimeZone = new QUAVORIXLabelControl();
            grpCustomPalette = new DevExpress.XtraEditors.GroupControl();
            lblCustomPalette = new QUAVORIXLabelControl();
            cpCustomPalette = new ColorPalette();
            cbTimeZone = new DbComboBox();
            grdSystemLanguages = new GridControl();
            vwSystemLanguages = new GridView();
            colLanguageDescription = new GridColumn();
            colEnabled = new GridColumn();
            colMainLanguage = new GridColumn();
            grpDisplaySettings = new DevExpress.XtraEditors.GroupControl();
            cbSupplementsPosition = new DbComboBox();
            quavorixLabelControl1 = new QUAVORIXLabelControl();
            chkAgeCheckFromCard = new DbCheckEdit();
            chkDecimalsAllowed = new DbCheckEdit();
            dbCustomerName = new DbCheckEdit();
            lblAutoRefresh = new QUAVORIXLabelControl();
            edAutoRefresh = new DbTimeEdit();
            tabHousekeeping = new DevExpress.XtraTab.XtraTabPage();
            grpLogSettings = new DevExpress.XtraEditors.GroupControl();
            chkLogLoginLogout = new DbCheckEdit();
            chkLogActiveOperators = new DbCheckEdit();
            grpHousekeeping = new DevExpress.XtraEditors.GroupControl();
            edCashflowInterval = new DbTextEdit();
            lblCashflowInterval = new QUAVORIXLabelControl();
            teHousekeepingTime = new DbTimeEdit();
            lblHousekeepingTime = new QUAVORIXLabelControl();
            grpServerHousekeeping = new DevExpress.XtraEditors.GroupControl();
            lblCouponWhitelistDays = new QUAVORIXLabelControl();
            edCouponWhitelistDays = new DbTextEdit();
            lblSerializedTransactionsDays = new QUAVORIXLabelControl();
            edSerializedTransactionsDays = new DbTextEdit();
            lblPrintJobDays = new QUAVORIXLabelControl();
            edPrintJobDays = new DbTextEdit();
            lblExpiredPlaceholderDays = new QUAVORIXLabelControl();
            edExpiredPlaceholderDays = new DbTextEdit();
            grpClientHousekeeping = new DevExpress.XtraEditors.GroupControl();
            lblTraceDays = new QUAVORIXLabelControl();
            grpFrontendHousekeeping = new DevExpress.XtraEditors.GroupControl();
            teDeviceCheckInterval = new DbTimeEdit();
            lblDeviceCheckInterval = new QUAVORIXLabelControl();
            lblJournalDays = new QUAVORIXLabelControl();
            lblAheadDownloadDays = new QUAVORIXLabelControl();
            edAheadDownloadDays = new DbTextEdit();
            lblClosedShiftsKeepDays = new QUAVORIXLabelControl();
            edClosedShiftsKeepDays = new DbTextEdit();
            edTransactionDays = new DbTextEdit();
            lblTransactionDays = new QUAVORIXLabelControl();
            edJournalDays = new DbTextEdit();
            grpAdminHousekeeping = new DevExpress.XtraEditors.GroupControl();
            lblActivityLogDays = new QUAVORIXLabelControl();
            edActivityLogDays = new DbTextEdit();
            lblAdminLogDays = new QUAVORIXLabelControl();
            edAdminLogDays = new DbTextEdit();
            edTraceDays = new DbTextEdit();
            lblCashflowEnd = new QUAVORIXLabelControl();
            edCashflowEnd = new DbTimeEdit();
            lblCashflowStart = new QUAVORIXLabelControl();
            edCashflowStart = new DbTimeEdit();
            grpFiscalArchiving = new DevExpress.XtraEditors.GroupControl();
            edFiscalArchiviation = new DbTextEdit();
            lblFiscalArchiviation = new QUAVORIXLabelControl();
            chkUse0AmountingDrawerCountsAsDummy = new DbCheckEdit();
            ((System.ComponentModel.ISupportInitialize)(pnlControls)).BeginInit();
            pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(chkShowCreditBalance.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkShowPrepayBalance.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkShowPrepayNum.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkShowCreditNum.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edSystemCurrency.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edRoundFactor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edDecimals.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edDecimalSymbol.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edThousandSeparator.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkDecimalAllowed.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbCountry.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbMultiCountry.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(tabControl)).BeginInit();
            tabControl.SuspendLayout();
            tabMainParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(gcDietarySettings)).BeginInit();
            gcDietarySettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(dbEnableImagesReminders.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbDietaryOtherInfo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbDietaryNutrValues.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbDietaryProperties.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbDietaryAllergens.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(grpSignaturePlugin)).BeginInit();
            grpSignaturePlugin.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(cbPluginCertificate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(gcDistributionGroup)).BeginInit();
            gcDistributionGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(edDistrGrpPathPrefix.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(grpMultiSplit)).BeginInit();
            grpMultiSplit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(edMultiSplitColumns.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edMultiSplitRows.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(grpBarcodes)).BeginInit();
            grpBarcodes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(cbBarcodeType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edBarcodePrefix.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edNewBarcodeCounter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkSubstituteBarcode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(grpCentralDB)).BeginInit();
            grpCentralDB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(chkPriceChangeByBookkeepingDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkDeleteAndResumeMultishop.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkSaveSerializedTrans.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(grpLocalSettings)).BeginInit();
            grpLocalSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(cbDisplayCurrency.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edSystemCurrencySymbol.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edOptionalDecimals.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbKeyboardLayout.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edTimeSeparator.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edDateSeparator.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbTimeFormats.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbDateFormats.Properties)).BeginInit();
            tabSalesParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(gbPaymentRounding)).BeginInit();
            gbPaymentRounding.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(grdApplyForPayments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(vwApplyForPayments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(gbDifferenceItem)).BeginInit();
            gbDifferenceItem.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(chkPaymentDiffVATFree.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbPaymentDifferenceDiscount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbPaymentDifferenceArticle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edDKCashRoundFactor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbRoundingMethod.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(grpNoteAmounts)).BeginInit();
            grpNoteAmounts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(grdNoteAmounts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(vwNoteAmounts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(grpDefaults)).BeginInit();
            grpDefaults.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(chkConsiderSeatNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbSplitBalanceArticle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbExpenseNoteArticle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbCashbackPayment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbVoucherInvoiceVat.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbIncompleteMenuArticle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbVoucherDifferenceArticle.Properties)).BeginInit();
            tabOtherParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(grpArticlesNumbering)).BeginInit();
            grpArticlesNumbering.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(edArticleGroupLength.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkArticleUseGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edArticleDigits.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(grpLanguages)).BeginInit();
            grpLanguages.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(grpReportSettings)).BeginInit();
            grpReportSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(chkReportHeaderCodeOnly.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edTimeZone.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(grpCustomPalette)).BeginInit();
            grpCustomPalette.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(cpCustomPalette.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbTimeZone.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(grdSystemLanguages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(vwSystemLanguages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(grpDisplaySettings)).BeginInit();
            grpDisplaySettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(cbSupplementsPosition.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkAgeCheckFromCard.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkDecimalsAllowed.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dbCustomerName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edAutoRefresh.Properties)).BeginInit();
            tabHousekeeping.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(grpLogSettings)).BeginInit();
            grpLogSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(chkLogLoginLogout.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkLogActiveOperators.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(grpHousekeeping)).BeginInit();
            grpHousekeeping.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(edCashflowInterval.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(teHousekeepingTime.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(grpServerHousekeeping)).BeginInit();
            grpServerHousekeeping.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(edCouponWhitelistDays.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edSerializedTransactionsDays.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edPrintJobDays.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edExpiredPlaceholderDays.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(grpClientHousekeeping)).BeginInit();
            grpClientHousekeeping.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(grpFrontendHousekeeping)).BeginInit();
            grpFrontendHousekeeping.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(teDeviceCheckInterval.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edAheadDownloadDays.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edClosedShiftsKeepDays.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edTransactionDays.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edJournalDays.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(grpAdminHousekeeping)).BeginInit();
            grpAdminHousekeeping.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(edActivityLogDays.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edAdminLogDays.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edTraceDays.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edCashflowEnd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edCashflowStart.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(grpFiscalArchiving)).BeginInit();
            grpFiscalArchiving.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(edFiscalArchiviation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkUse0AmountingDrawerCountsAsDummy.Properties)).BeginInit();
            SuspendLayout();
            // 
            // pnlControls
            // 
            pnlControls.Controls.Add(tabControl);
            pnlControls.Location = new System.Drawing.Point(0, 0);
            pnlControls.Size = new System.Drawing.Size(974, 601);
            // 
            // dbController
            // 
            dbController.DbTableName = "SYSTEM_PARAMETERS";
            dbController.SearchColumnNames = new string[0];
            dbController.LoadExtraRecordData += new RecordHandlingEvent(dbController_LoadExtraRecordData);
            dbController.SaveExtraRecordData += new RecordHandlingEvent(dbController_SaveExtraRecordData);
            dbController.AssignUnboundedControls += new TableHandlingEvent(dbController_AssignUnboundedControls);
            dbController.CheckUserInput += new CheckUserInputEvent(dbController_CheckUserInput);
            dbController.BeforeUpdate += new CheckUserInputEvent(dbController_BeforeUpdate);
            dbController.AfterUpdate += new RecordHandlingEvent(dbController_AfterUpdate);
            dbController.ClearExtraControls += new SimpleEvent(dbController_ClearExtraControls);
            // 
            // chkShowCreditBalance
            // 
            chkShowCreditBalance.DbController = dbController;
            chkShowCreditBalance.DbFieldName = "SHOW_CREDIT_BALANCE";
            chkShowCreditBalance.DefaultValue = true;
            chkShowCreditBalance.Location = new System.Drawing.Point(6, 23);
            chkShowCreditBalance.Name = "chkShowCreditBalance";
            chkShowCreditBalance.Properties.Caption = "Show credit balance";
            chkShowCreditBalance.Size = new System.Drawing.Size(233, 20);
            chkShowCreditBalance.TabIndex = 0;
            // 
            // chkShowPrepayBalance
            // 
            chkShowPrepayBalance.DbController = dbController;
            chkShowPrepayBalance.DbFieldName = "SHOW_PREPAY_BALANCE";
            chkShowPrepayBalance.DefaultValue = true;
            chkShowPrepayBalance.Location = new System.Drawing.Point(6, 48);
            chkShowPrepayBalance.Name = "chkShowPrepayBalance";
            chkShowPrepayBalance.Properties.Caption = "Show prepayment balance";
            chkShowPrepayBalance.Size = new System.Drawing.Size(233, 20);
            chkShowPrepayBalance.TabIndex = 1;
            // 
            // chkShowPrepayNum
            // 
            chkShowPrepayNum.DbController = dbController;
            chkShowPrepayNum.DbFieldName = "SHOW_PREPAY_CARD_NUM";
            chkShowPrepayNum.DefaultValue = true;
            chkShowPrepayNum.Location = new System.Drawing.Point(6, 72);
            chkShowPrepayNum.Name = "chkShowPrepayNum";
            chkShowPrepayNum.Properties.Caption = "Show prepayment card number";
            chkShowPrepayNum.Size = new System.Drawing.Size(233, 20);
            chkShowPrepayNum.TabIndex = 2;
            // 
            // chkShowCreditNum
            // 
            chkShowCreditNum.DbController = dbController;
            chkShowCreditNum.DbFieldName = "SHOW_CREDIT_CARD_NUM";
            chkShowCreditNum.DefaultValue = true;
            chkShowCreditNum.Location = new System.Drawing.Point(6, 97);
            chkShowCreditNum.Name = "chkShowCreditNum";
            chkShowCreditNum.Properties.Caption = "Show credit card number";
            chkShowCreditNum.Size = new System.Drawing.Size(233, 20);
            chkShowCreditNum.TabIndex = 3;
            // 
            // lblCountry
            // 
            lblCountry.Appearance.Options.UseTextOptions = true;
            lblCountry.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            lblCountry.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            lblCountry.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            lblCountry.AutoSizeMode = LabelAutoSizeMode.None;
            lblCountry.Location = new System.Drawing.Point(6, 27);
            lblCountry.Name = "lblCountry";
            lblCountry.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblCountry.Size = new System.Drawing.Size(108, 26);
            lblCountry.TabIndex = 0;
            lblCountry.Text = "Country";
            lblCountry.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblSystemCurrency
            // 
            lblSystemCurrency.Appearance.Options.UseTextOptions = true;
            lblSystemCurrency.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            lblSystemCurrency.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            lblSystemCurrency.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            lblSystemCurrency.AutoSizeMode = LabelAutoSizeMode.None;
            lblSystemCurrency.Location = new System.Drawing.Point(247, 27);
            lblSystemCurrency.Name = "lblSystemCurrency";
            lblSystemCurrency.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblSystemCurrency.Size = new System.Drawing.Size(146, 26);
            lblSystemCurrency.TabIndex = 10;
            lblSystemCurrency.Text = "System currency";
            lblSystemCurrency.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edSystemCurrency
            // 
            edSystemCurrency.DbController = dbController;
            edSystemCurrency.DbFieldName = "LOCAL_CURRENCY_DESCRIPTION";
            edSystemCurrency.LabelControl = lblSystemCurrency;
            edSystemCurrency.Location = new System.Drawing.Point(399, 30);
            edSystemCurrency.Name = "edSystemCurrency";
            edSystemCurrency.Size = new System.Drawing.Size(99, 20);
            edSystemCurrency.TabIndex = 11;
            // 
            // lblRoundFactor
            // 
            lblRoundFactor.Appearance.Options.UseTextOptions = true;
            lblRoundFactor.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            lblRoundFactor.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            lblRoundFactor.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            lblRoundFactor.AutoSizeMode = LabelAutoSizeMode.None;
            lblRoundFactor.Location = new System.Drawing.Point(525, 57);
            lblRoundFactor.Name = "lblRoundFactor";
            lblRoundFactor.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblRoundFactor.Size = new System.Drawing.Size(146, 26);
            lblRoundFactor.TabIndex = 22;
            lblRoundFactor.Text = "Round factor";
            lblRoundFactor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edRoundFactor
            // 
            edRoundFactor.DbController = dbController;
            edRoundFactor.DbFieldName = "ROUND_FACTOR";
            edRoundFactor.DefaultValue = "0.05";
            edRoundFactor.LabelControl = lblRoundFactor;
            edRoundFactor.Location = new System.Drawing.Point(677, 60);
            edRoundFactor.Name = "edRoundFactor";
            edRoundFactor.Size = new System.Drawing.Size(99, 20);
            edRoundFactor.TabIndex = 23;
            // 
            // lblDecimals
            // 
            lblDecimals.Appearance.Options.UseTextOptions = true;
            lblDecimals.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            lblDecimals.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            lblDecimals.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            lblDecimals.AutoSizeMode = LabelAutoSizeMode.None;
            lblDecimals.Location = new System.Drawing.Point(247, 57);
            lblDecimals.Name = "lblDecimals";
            lblDecimals.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblDecimals.Size = new System.Drawing.Size(146, 26);
            lblDecimals.TabIndex = 12;
            lblDecimals.Text = "Decimal digits";
            lblDecimals.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edDecimals
            // 
            edDecimals.DbController = dbController;
            edDecimals.DbFieldName = "NUM_DECIMALS";
            edDecimals.DefaultValue = "2";
            edDecimals.LabelControl = lblDecimals;
            edDecimals.Location = new System.Drawing.Point(399, 60);
            edDecimals.Name = "edDecimals";
            edDecimals.Size = new System.Drawing.Size(39, 20);
            edDecimals.TabIndex = 13;
            // 
            // lblDecimalSymbol
            // 
            lblDecimalSymbol.Appearance.Options.UseTextOptions = true;
            lblDecimalSymbol.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            lblDecimalSymbol.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            lblDecimalSymbol.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            lblDecimalSymbol.AutoSizeMode = LabelAutoSizeMode.None;
            lblDecimalSymbol.Location = new System.Drawing.Point(247, 118);
            lblDecimalSymbol.Name = "lblDecimalSymbol";
            lblDecimalSymbol.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblDecimalSymbol.Size = new System.Drawing.Size(146, 26);
            lblDecimalSymbol.TabIndex = 16;
            lblDecimalSymbol.Text = "Decimal symbol";
            lblDecimalSymbol.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edDecimalSymbol
            // 
            edDecimalSymbol.AllowOnlySpaces = true;
            edDecimalSymbol.DbController = dbController;
            edDecimalSymbol.DbFieldName = "DECIMAL_SEPARATOR";
            edDecimalSymbol.DefaultValue = ".";
            edDecimalSymbol.LabelControl = lblDecimalSymbol;
            edDecimalSymbol.Location = new System.Drawing.Point(399, 121);
            edDecimalSymbol.Name = "edDecimalSymbol";
            edDecimalSymbol.Size = new System.Drawing.Size(99, 20);
            edDecimalSymbol.TabIndex = 17;
            // 
            // edThousandSeparator
            // 
            edThousandSeparator.AllowOnlySpaces = true;
            edThousandSeparator.DbController = dbController;
            edThousandSeparator.DbFieldName = "THOUSAND_SEPARATOR";
            edThousandSeparator.DefaultValue = ",";
            edThousandSeparator.LabelControl = lblThousandSeparator;
            edThousandSeparator.Location = new System.Drawing.Point(399, 150);
            edThousandSeparator.Name = "edThousandSeparator";
            edThousandSeparator.Size = new System.Drawing.Size(99, 20);
            edThousandSeparator.TabIndex = 19;
            // 
            // lblThousandSeparator
            // 
            lblThousandSeparator.Appearance.Options.UseTextOptions = true;
            lblThousandSeparator.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            lblThousandSeparator.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            lblThousandSeparator.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            lblThousandSeparator.AutoSizeMode = LabelAutoSizeMode.None;
            lblThousandSeparator.Location = new System.Drawing.Point(247, 147);
            lblThousandSeparator.Name = "lblThousandSeparator";
            lblThousandSeparator.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblThousandSeparator.Size = new System.Drawing.Size(146, 26);
            lblThousandSeparator.TabIndex = 18;
            lblThousandSeparator.Text = "Digit grouping symbol";
            lblThousandSeparator.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkDecimalAllowed
            // 
            chkDecimalAllowed.DbController = dbController;
            chkDecimalAllowed.DbFieldName = "DECIMALS_ALLOWED";
            chkDecimalAllowed.Location = new System.Drawing.Point(525, 145);
            chkDecimalAllowed.Name = "chkDecimalAllowed";
            chkDecimalAllowed.Properties.AutoHeight = false;
            chkDecimalAllowed.Properties.Caption = "Allow non rounded amounts";
            chkDecimalAllowed.Properties.GlyphAlignment = HorzAlignment.Default;
            chkDecimalAllowed.Size = new System.Drawing.Size(325, 30);
            chkDecimalAllowed.TabIndex = 28;
            // 
            // cbCountry
            // 
            cbCountry.ComboFillSql = null;
            cbCountry.DbController = dbController;
            cbCountry.DbFieldName = "COUNTRY";
            cbCountry.LabelControl = lblCountry;
            cbCountry.Location = new System.Drawing.Point(120, 30);
            cbCountry.Name = "cbCountry";
            cbCountry.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            cbCountry.Properties.PopupSizeable = true;
            cbCountry.Size = new System.Drawing.Size(99, 20);
            cbCountry.TabIndex = 1;
            // 
            // cbMultiCountry
            // 
            cbMultiCountry.DbController = dbController;
            cbMultiCountry.DbFieldName = "MULTI_COUNTRY";
            cbMultiCountry.Location = new System.Drawing.Point(6, 25);
            cbMultiCountry.Name = "cbMultiCountry";
            cbMultiCountry.Properties.Caption = "Multiple country system";
            cbMultiCountry.Size = new System.Drawing.Size(280, 20);
            cbMultiCountry.TabIndex = 0;
            cbMultiCountry.CheckedChanged += new System.EventHandler(cbMultiCountry_CheckedChanged);
            // 
            // tabControl
            // 
            tabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tabControl.Location = new System.Drawing.Point(0, 12);
            tabControl.Name = "tabControl";
            tabControl.SelectedTabPage = tabMainParameters;
            tabControl.Size = new System.Drawing.Size(974, 589);
            tabControl.TabIndex = 0;
            tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { tabMainParameters, tabSalesParameters, tabOtherParameters, tabHousekeeping });
            // 
            // tabMainParameters
            // 
            tabMainParameters.AutoScroll = true;
            tabMainParameters.Controls.Add(chkUse0AmountingDrawerCountsAsDummy);
            tabMainParameters.Controls.Add(gcDietarySettings);
            tabMainParameters.Controls.Add(grpSignaturePlugin);
            tabMainParameters.Controls.Add(gcDistributionGroup);
            tabMainParameters.Controls.Add(btLocalConfiguration);
            tabMainParameters.Controls.Add(grpMultiSplit);
            tabMainParameters.Controls.Add(grpBarcodes);
            tabMainParameters.Controls.Add(grpCentralDB);
            tabMainParameters.Controls.Add(grpLocalSettings);
            tabMainParameters.Name = "tabMainParameters";
            tabMainParameters.Size = new System.Drawing.Size(972, 564);
            tabMainParameters.Text = "Main parameters";
            // 
            // gcDietarySettings
            // 
            gcDietarySettings.Controls.Add(dbEnableImagesReminders);
            gcDietarySettings.Controls.Add(lbDietaryOtherInfo);
            gcDietarySettings.Controls.Add(cbDietaryOtherInfo);
            gcDietarySettings.Controls.Add(lbDietaryNutrValues);
            gcDietarySettings.Controls.Add(cbDietaryNutrValues);
            gcDietarySettings.Controls.Add(lbDietaryProperties);
            gcDietarySettings.Controls.Add(cbDietaryProperties);
            gcDietarySettings.Controls.Add(lbDietaryAllergens);
            gcDietarySettings.Controls.Add(cbDietaryAllergens);
            gcDietarySettings.Location = new System.Drawing.Point(14, 306);
            gcDietarySettings.Name = "gcDietarySettings";
            gcDietarySettings.Size = new System.Drawing.Size(422, 161);
            gcDietarySettings.TabIndex = 40;
            gcDietarySettings.Text = "Dietary Settings";
            // 
            // dbEnableImagesReminders
            // 
            dbEnableImagesReminders.DbController = dbController;
            dbEnableImagesReminders.DbFieldName = "ENABLE_IMAGES_REMINDERS";
            dbEnableImagesReminders.DefaultValue = true;
            dbEnableImagesReminders.Location = new System.Drawing.Point(11, 138);
            dbEnableImagesReminders.Name = "dbEnableImagesReminders";
            dbEnableImagesReminders.Properties.Caption = "Enable images reminders";
            dbEnableImagesReminders.Size = new System.Drawing.Size(406, 20);
            dbEnableImagesReminders.TabIndex = 30;
            dbEnableImagesReminders.ToolTip = "Show as reminder the allergens's small images under the keys";
            // 
            // lbDietaryOtherInfo
            // 
            lbDietaryOtherInfo.Appearance.Options.UseTextOptions = true;
            lbDietaryOtherInfo.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            lbDietaryOtherInfo.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            lbDietaryOtherInfo.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            lbDietaryOtherInfo.AutoSizeMode = LabelAutoSizeMode.None;
            lbDietaryOtherInfo.Location = new System.Drawing.Point(11, 106);
            lbDietaryOtherInfo.Name = "lbDietaryOtherInfo";
            lbDietaryOtherInfo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lbDietaryOtherInfo.Size = new System.Drawing.Size(108, 26);
            lbDietaryOtherInfo.TabIndex = 28;
            lbDietaryOtherInfo.Text = "Other Information";
            lbDietaryOtherInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbDietaryOtherInfo
            // 
            cbDietaryOtherInfo.ComboFillSql = new string[] { "SELECT ", "id, code, description", "FROM custom_attr_categories", "ORDER BY code" };
            cbDietaryOtherInfo.DbController = dbController;
            cbDietaryOtherInfo.DbFieldName = "DIETARY_OTHER_INFO_ID";
            cbDietaryOtherInfo.EditWidth = 80;
            cbDietaryOtherInfo.LabelControl = lbDietaryOtherInfo;
            cbDietaryOtherInfo.Location = new System.Drawing.Point(163, 109);
            cbDietaryOtherInfo.Name = "cbDietaryOtherInfo";
            cbDietaryOtherInfo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            cbDietaryOtherInfo.SearchColumnNames = new string[] { "Code", "Description" };
            cbDietaryOtherInfo.Size = new System.Drawing.Size(254, 20);
            cbDietaryOtherInfo.TabIndex = 29;
            cbDietaryOtherInfo.ToOpenFormName = null;
            // 
            // lbDietaryNutrValues
            // 
            lbDietaryNutrValues.Appearance.Options.UseTextOptions = true;
            lbDietaryNutrValues.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            lbDietaryNutrValues.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            lbDietaryNutrValues.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            lbDietaryNutrValues.AutoSizeMode = LabelAutoSizeMode.None;
            lbDietaryNutrValues.Location = new System.Drawing.Point(11, 80);
            lbDietaryNutrValues.Name = "lbDietaryNutrValues";
            lbDietaryNutrValues.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lbDietaryNutrValues.Size = new System.Drawing.Size(108, 26);
            lbDietaryNutrValues.TabIndex = 26;
            lbDietaryNutrValues.Text = "Nutr. Values";
            lbDietaryNutrValues.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbDietaryNutrValues
            // 
            cbDietaryNutrValues.ComboFillSql = new string[] { "SELECT ", "id, code, description", "FROM custom_attr_categories", "ORDER BY code" };
            cbDietaryNutrValues.DbController = dbController;
            cbDietaryNutrValues.DbFieldName = "DIETARY_NUTR_VALUES_ID";
            cbDietaryNutrValues.EditWidth = 80;
            cbDietaryNutrValues.LabelControl = lbDietaryNutrValues;
            cbDietaryNutrValues.Location = new System.Drawing.Point(163, 83);
            cbDietaryNutrValues.Name = "cbDietaryNutrValues";
            cbDietaryNutrValues.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            cbDietaryNutrValues.SearchColumnNames = new string[] { "Code", "Description" };
            cbDietaryNutrValues.Size = new System.Drawing.Size(254, 20);
            cbDietaryNutrValues.TabIndex = 27;
            cbDietaryNutrValues.ToOpenFormName = null;
            // 
            // lbDietaryProperties
            // 
            lbDietaryProperties.Appearance.Options.UseTextOptions = true;
            lbDietaryProperties.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            InitializeComponentPart2();
            InitializeComponentPart3();
            InitializeComponentPart4();
            InitializeComponentPart5();
        }
    }
}
