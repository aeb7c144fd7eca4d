using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin
{
	public partial class RegionsForm : FormBase
	{
		#region Component Designer generated code
		private void InitializeComponent()
		{
			DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
			DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
			DevExpress.XtraGrid.GridLevelNode gridLevelNode2 = new DevExpress.XtraGrid.GridLevelNode();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegionsForm));
			this.tabControlRegions = new DevExpress.XtraTab.XtraTabControl();
			this.tabRegionsMainDefinition = new DevExpress.XtraTab.XtraTabPage();
			this.lblCountry = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.lblState = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.cbCountry = new QUAVORIX.Admin.Components.DbComboBox();
			this.cbState = new QUAVORIX.Admin.Components.DbComboBox();
			this.lblDateFormats = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.cbDateFormats = new QUAVORIX.Admin.Components.DbComboBox();
			this.lblDateSeparator = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.edDateSeparator = new QUAVORIX.Admin.Components.DbTextEdit();
			this.lblTimeFormats = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.cbTimeFormats = new QUAVORIX.Admin.Components.DbComboBox();
			this.lblTimeSeparator = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.edTimeSeparator = new QUAVORIX.Admin.Components.DbTextEdit();
			this.lblKeyboardLayout = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.cbKeyboardLayout = new QUAVORIX.Admin.Components.DbComboBox();
			this.lblTimeZone = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.cbTimeZone = new QUAVORIX.Admin.Components.DbComboBox();
			this.edTimeZone = new QUAVORIX.Admin.Components.DbTextEdit();
			this.lblRoundFactor = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.edRoundFactor = new QUAVORIX.Admin.Components.DbTextEdit();
			this.lblDecimals = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.edDecimals = new QUAVORIX.Admin.Components.DbTextEdit();
			this.lblOptionalDecimals = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.edOptionalDecimals = new QUAVORIX.Admin.Components.DbTextEdit();
			this.lblDecimalSymbol = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.edDecimalSymbol = new QUAVORIX.Admin.Components.DbTextEdit();
			this.lblThousandSeparator = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.edThousandSeparator = new QUAVORIX.Admin.Components.DbTextEdit();
			this.lblSystemCurrency = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.edSystemCurrency = new QUAVORIX.Admin.Components.DbTextEdit();
			this.lblCurrencyRatio = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.edCurrencyRatioNumerator = new QUAVORIX.Admin.Components.DbTextEdit();
			this.lblRatioFraction = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.edCurrencyRatioDenominator = new QUAVORIX.Admin.Components.DbTextEdit();
			this.lblCurrencySymbol = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.edCurrencySymbol = new QUAVORIX.Admin.Components.DbTextEdit();
			this.lblDisplayCurrency = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.cbDisplayCurrency = new QUAVORIX.Admin.Components.DbComboBox();
			this.grpNoteAmounts = new DevExpress.XtraEditors.GroupControl();
			this.grdNoteAmounts = new QUAVORIX.Admin.Components.DbGrid();
			this.vwNoteAmounts = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.tabPaymentRounding = new DevExpress.XtraTab.XtraTabPage();
			this.grpDefaults = new DevExpress.XtraEditors.GroupControl();
			this.lblVoucherDifferenceArticle = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.cbVoucherDifferenceArticle = new QUAVORIX.Admin.Components.DbSearchComboBox();
			this.lblIncompleteMenuArticle = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.cbIncompleteMenuArticle = new QUAVORIX.Admin.Components.DbSearchComboBox();
			this.lblExpenseNoteArticle = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.cbExpenseNoteArticle = new QUAVORIX.Admin.Components.DbSearchComboBox();
			this.lblVoucherInvoiceVat = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.cbVoucherInvoiceVat = new QUAVORIX.Admin.Components.DbComboBox();
			this.lblCashbackPament = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.cbCashbackPament = new QUAVORIX.Admin.Components.DbComboBox();
			this.grpDifferenceItem = new DevExpress.XtraEditors.GroupControl();
			this.lblPaymentDifferenceArticle = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.cbPaymentDifferenceArticle = new QUAVORIX.Admin.Components.DbSearchComboBox();
			this.lblPayDiffArticleVATFree = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.cbPayDiffArticleVATFree = new QUAVORIX.Admin.Components.DbComboBox();
			this.lblPaymentDifferenceDiscount = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.cbPaymentDifferenceDiscount = new QUAVORIX.Admin.Components.DbSearchComboBox();
			this.grpApplyForPayment = new DevExpress.XtraEditors.GroupControl();
			this.grdApplyForPayments = new QUAVORIX.Admin.Components.DbGrid();
			this.vwApplyForPayments = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.lblRoundingMethod = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.lblPayRoundFactor = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.cbRoundingMethod = new QUAVORIX.Admin.Components.DbComboBox();
			this.edDKCashRoundFactor = new QUAVORIX.Admin.Components.DbTextEdit();
			this.tabRegionsCurrencies = new DevExpress.XtraTab.XtraTabPage();
			this.grdCurrencyRates = new QUAVORIX.Admin.Components.DbGrid();
			this.vwCurrencyRates = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.tabPH = new DevExpress.XtraTab.XtraTabPage();
			this.lblDiscountsPH = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.grdRegionDiscountsOnNetPH = new QUAVORIX.Admin.Components.DbGrid();
			this.vwRegionDiscountsOnNetPH = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.tabRegionTaxes = new DevExpress.XtraTab.XtraTabPage();
			this.grdTaxesOverride = new QUAVORIX.Admin.Components.DbGrid();
			this.vwTaxesOverride = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.grdRegionTaxes = new QUAVORIX.Admin.Components.DbGrid();
			this.vwRegionTaxes = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.tabRegionalPaymentsOverride = new DevExpress.XtraTab.XtraTabPage();
			this.grdRegionPaymentsOverride = new QUAVORIX.Admin.Components.DbGrid();
			this.gridViewRegionalPaymentsOverride = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.tabDbConfigurationOverrides = new DevExpress.XtraTab.XtraTabPage();
			this.grpHistory = new DevExpress.XtraEditors.GroupControl();
			this.lblJournalDays = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.lblTraceDays = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.edTraceDays = new QUAVORIX.Admin.Components.DbTextEdit();
			this.edTransactionDays = new QUAVORIX.Admin.Components.DbTextEdit();
			this.lblTransactionDays = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.edJournalDays = new QUAVORIX.Admin.Components.DbTextEdit();
			this.lblPrintJobDays = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.edPrintJobDays = new QUAVORIX.Admin.Components.DbTextEdit();
			this.grpCentralDB = new DevExpress.XtraEditors.GroupControl();
			this.chkPriceChangeByBookkeepingDate = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.chkDeleteAndResumeMultishop = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.chkSaveSerializedTrans = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.lblTaxFreeList = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.cbTaxfreeList = new QUAVORIX.Admin.Components.DbComboBox();
			this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
			this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.edDescription = new QUAVORIX.Admin.Components.DbTextEdit();
			this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.cbOwnerRegion = new QUAVORIX.Admin.Components.DbSearchComboBox();
			this.lblOwnerRegion = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
			this.pnlControls.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tabControlRegions)).BeginInit();
			this.tabControlRegions.SuspendLayout();
			this.tabRegionsMainDefinition.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cbCountry.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbState.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbDateFormats.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edDateSeparator.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbTimeFormats.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edTimeSeparator.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbKeyboardLayout.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbTimeZone.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edTimeZone.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edRoundFactor.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edDecimals.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edOptionalDecimals.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edDecimalSymbol.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edThousandSeparator.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edSystemCurrency.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edCurrencyRatioNumerator.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edCurrencyRatioDenominator.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edCurrencySymbol.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbDisplayCurrency.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grpNoteAmounts)).BeginInit();
			this.grpNoteAmounts.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdNoteAmounts)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.vwNoteAmounts)).BeginInit();
			this.tabPaymentRounding.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grpDefaults)).BeginInit();
			this.grpDefaults.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cbVoucherDifferenceArticle.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbIncompleteMenuArticle.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbExpenseNoteArticle.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbVoucherInvoiceVat.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbCashbackPament.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grpDifferenceItem)).BeginInit();
			this.grpDifferenceItem.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cbPaymentDifferenceArticle.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbPayDiffArticleVATFree.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbPaymentDifferenceDiscount.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grpApplyForPayment)).BeginInit();
			this.grpApplyForPayment.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdApplyForPayments)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.vwApplyForPayments)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbRoundingMethod.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edDKCashRoundFactor.Properties)).BeginInit();
			this.tabRegionsCurrencies.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdCurrencyRates)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.vwCurrencyRates)).BeginInit();
			this.tabPH.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdRegionDiscountsOnNetPH)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.vwRegionDiscountsOnNetPH)).BeginInit();
			this.tabRegionTaxes.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdTaxesOverride)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.vwTaxesOverride)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdRegionTaxes)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.vwRegionTaxes)).BeginInit();
			this.tabRegionalPaymentsOverride.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdRegionPaymentsOverride)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewRegionalPaymentsOverride)).BeginInit();
			this.tabDbConfigurationOverrides.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grpHistory)).BeginInit();
			this.grpHistory.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edTraceDays.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edTransactionDays.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edJournalDays.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edPrintJobDays.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grpCentralDB)).BeginInit();
			this.grpCentralDB.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.chkPriceChangeByBookkeepingDate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkDeleteAndResumeMultishop.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkSaveSerializedTrans.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbTaxfreeList.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbOwnerRegion.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlControls
			// 
			this.pnlControls.Controls.Add(this.lblOwnerRegion);
			this.pnlControls.Controls.Add(this.cbOwnerRegion);
			this.pnlControls.Controls.Add(this.lblDescription);
			this.pnlControls.Controls.Add(this.lblCode);
			this.pnlControls.Controls.Add(this.edDescription);
			this.pnlControls.Controls.Add(this.edCode);
			this.pnlControls.Controls.Add(this.tabControlRegions);
			this.pnlControls.Size = new System.Drawing.Size(867, 564);
			this.pnlControls.TabIndex = 0;
			// 
			// dbController
			// 
			this.dbController.DbTableName = "REGIONS";
			this.dbController.SearchColumnNames = new string[] {
        "Code",
        "Description"};
			this.dbController.SearchStatement = new string[] {
        "SELECT id,code,description, ",
        "!!ReadOnlyRegions",
        "FROM regions ",
        "!!RegionsFilter"};
			this.dbController.SaveExtraRecordData += new QUAVORIX.Admin.Components.RecordHandlingEvent(this.dbController_SaveExtraRecordData);
			this.dbController.AssignUnboundedControls += new QUAVORIX.Admin.Components.TableHandlingEvent(this.dbController_AssignUnboundedControls);
			this.dbController.CheckUserInput += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_CheckUserInput);
			this.dbController.BeforeInsert += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_BeforeInsert);
			this.dbController.BeforeUpdate += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_BeforeUpdate);
			this.dbController.ClearExtraControls += new QUAVORIX.Admin.Components.SimpleEvent(this.dbController_ClearExtraControls);
			// 
			// tabControlRegions
			// 
			this.tabControlRegions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tabControlRegions.Location = new System.Drawing.Point(14, 103);
			this.tabControlRegions.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
			this.tabControlRegions.MultiLine = DevExpress.Utils.DefaultBoolean.True;
			this.tabControlRegions.Name = "tabControlRegions";
			this.tabControlRegions.SelectedTabPage = this.tabRegionsMainDefinition;
			this.tabControlRegions.Size = new System.Drawing.Size(853, 461);
			this.tabControlRegions.TabIndex = 6;
			this.tabControlRegions.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabRegionsMainDefinition,
            this.tabPaymentRounding,
            this.tabRegionsCurrencies,
            this.tabPH,
            this.tabRegionTaxes,
            this.tabRegionalPaymentsOverride,
            this.tabDbConfigurationOverrides});
			// 
			// tabRegionsMainDefinition
			// 
			this.tabRegionsMainDefinition.Controls.Add(this.lblCountry);
			this.tabRegionsMainDefinition.Controls.Add(this.lblState);
			this.tabRegionsMainDefinition.Controls.Add(this.cbCountry);
			this.tabRegionsMainDefinition.Controls.Add(this.cbState);
			this.tabRegionsMainDefinition.Controls.Add(this.lblDateFormats);
			this.tabRegionsMainDefinition.Controls.Add(this.cbDateFormats);
			this.tabRegionsMainDefinition.Controls.Add(this.lblDateSeparator);
			this.tabRegionsMainDefinition.Controls.Add(this.edDateSeparator);
			this.tabRegionsMainDefinition.Controls.Add(this.lblTimeFormats);
			this.tabRegionsMainDefinition.Controls.Add(this.cbTimeFormats);
			this.tabRegionsMainDefinition.Controls.Add(this.lblTimeSeparator);
			this.tabRegionsMainDefinition.Controls.Add(this.edTimeSeparator);
			this.tabRegionsMainDefinition.Controls.Add(this.lblKeyboardLayout);
			this.tabRegionsMainDefinition.Controls.Add(this.cbKeyboardLayout);
			this.tabRegionsMainDefinition.Controls.Add(this.lblTimeZone);
			this.tabRegionsMainDefinition.Controls.Add(this.cbTimeZone);
			this.tabRegionsMainDefinition.Controls.Add(this.edTimeZone);
			this.tabRegionsMainDefinition.Controls.Add(this.lblRoundFactor);
			this.tabRegionsMainDefinition.Controls.Add(this.edRoundFactor);
			this.tabRegionsMainDefinition.Controls.Add(this.lblDecimals);
			this.tabRegionsMainDefinition.Controls.Add(this.edDecimals);
			this.tabRegionsMainDefinition.Controls.Add(this.lblOptionalDecimals);
			this.tabRegionsMainDefinition.Controls.Add(this.edOptionalDecimals);
			this.tabRegionsMainDefinition.Controls.Add(this.lblDecimalSymbol);
			this.tabRegionsMainDefinition.Controls.Add(this.edDecimalSymbol);
			this.tabRegionsMainDefinition.Controls.Add(this.lblThousandSeparator);
			this.tabRegionsMainDefinition.Controls.Add(this.edThousandSeparator);
			this.tabRegionsMainDefinition.Controls.Add(this.lblSystemCurrency);
			this.tabRegionsMainDefinition.Controls.Add(this.edSystemCurrency);
			this.tabRegionsMainDefinition.Controls.Add(this.lblCurrencyRatio);
			this.tabRegionsMainDefinition.Controls.Add(this.edCurrencyRatioNumerator);
			this.tabRegionsMainDefinition.Controls.Add(this.lblRatioFraction);
			this.tabRegionsMainDefinition.Controls.Add(this.edCurrencyRatioDenominator);
			this.tabRegionsMainDefinition.Controls.Add(this.lblCurrencySymbol);
			this.tabRegionsMainDefinition.Controls.Add(this.edCurrencySymbol);
			this.tabRegionsMainDefinition.Controls.Add(this.lblDisplayCurrency);
			this.tabRegionsMainDefinition.Controls.Add(this.cbDisplayCurrency);
			this.tabRegionsMainDefinition.Controls.Add(this.grpNoteAmounts);
			this.tabRegionsMainDefinition.Name = "tabRegionsMainDefinition";
			this.tabRegionsMainDefinition.Size = new System.Drawing.Size(851, 436);
			this.tabRegionsMainDefinition.Text = "Regional parameters override";
			// 
			// lblCountry
			// 
			this.lblCountry.Appearance.Options.UseTextOptions = true;
			this.lblCountry.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblCountry.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblCountry.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblCountry.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblCountry.Location = new System.Drawing.Point(6, 13);
			this.lblCountry.Name = "lblCountry";
			this.lblCountry.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblCountry.Size = new System.Drawing.Size(136, 26);
			this.lblCountry.TabIndex = 0;
			this.lblCountry.Text = "Country";
			this.lblCountry.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblState
			// 
			this.lblState.Appearance.Options.UseTextOptions = true;
			this.lblState.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblState.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblState.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblState.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblState.Location = new System.Drawing.Point(54, 13);
			this.lblState.Name = "lblState";
			this.lblState.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblState.Size = new System.Drawing.Size(47, 26);
			this.lblState.TabIndex = 1;
			this.lblState.Text = "/ State";
			this.lblState.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbCountry
			// 
			this.cbCountry.ComboFillSql = null;
			this.cbCountry.DbController = this.dbController;
			this.cbCountry.DbFieldName = "COUNTRY";
			this.cbCountry.DefaultValue = -1;
			this.cbCountry.EditValue = 0;
			this.cbCountry.LabelControl = this.lblCountry;
			this.cbCountry.Location = new System.Drawing.Point(161, 16);
			this.cbCountry.Name = "cbCountry";
			this.cbCountry.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbCountry.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Default", -1, -1)});
			this.cbCountry.Properties.PopupSizeable = true;
			this.cbCountry.Size = new System.Drawing.Size(83, 20);
			this.cbCountry.TabIndex = 2;
			this.cbCountry.SelectedValueChanged += new System.EventHandler(this.cbCountry_SelectedValueChanged);
			this.cbCountry.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.cbCountry_EditValueChanging);
			// 
			// cbState
			// 
			this.cbState.ComboFillSql = null;
			this.cbState.DbController = null;
			this.cbState.DbFieldName = "";
			this.cbState.DefaultValue = -1;
			this.cbState.EditValue = 0;
			this.cbState.LabelControl = this.lblState;
			this.cbState.Location = new System.Drawing.Point(250, 16);
			this.cbState.Name = "cbState";
			this.cbState.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbState.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Default", -1, -1)});
			this.cbState.Properties.PopupSizeable = true;
			this.cbState.Size = new System.Drawing.Size(83, 20);
			this.cbState.TabIndex = 3;
			// 
			// lblDateFormats
			// 
			this.lblDateFormats.Appearance.Options.UseTextOptions = true;
			this.lblDateFormats.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblDateFormats.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblDateFormats.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblDateFormats.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblDateFormats.Location = new System.Drawing.Point(6, 39);
			this.lblDateFormats.Name = "lblDateFormats";
			this.lblDateFormats.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblDateFormats.Size = new System.Drawing.Size(149, 26);
			this.lblDateFormats.TabIndex = 4;
			this.lblDateFormats.Text = "Date format";
			this.lblDateFormats.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbDateFormats
			// 
			this.cbDateFormats.ComboFillSql = null;
			this.cbDateFormats.DbController = null;
			this.cbDateFormats.DbFieldName = "";
			this.cbDateFormats.LabelControl = this.lblDateFormats;
			this.cbDateFormats.Location = new System.Drawing.Point(161, 42);
			this.cbDateFormats.Name = "cbDateFormats";
			this.cbDateFormats.NullDescription = "Use default";
			this.cbDateFormats.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbDateFormats.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Default", null, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("ddMMyyyy", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("MMddyyyy", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("yyyyMMdd", 3, -1)});
			this.cbDateFormats.Properties.PopupSizeable = true;
			this.cbDateFormats.Size = new System.Drawing.Size(83, 20);
			this.cbDateFormats.TabIndex = 5;
			// 
			// lblDateSeparator
			// 
			this.lblDateSeparator.Appearance.Options.UseTextOptions = true;
			this.lblDateSeparator.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblDateSeparator.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblDateSeparator.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblDateSeparator.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblDateSeparator.Location = new System.Drawing.Point(6, 65);
			this.lblDateSeparator.Name = "lblDateSeparator";
			this.lblDateSeparator.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblDateSeparator.Size = new System.Drawing.Size(149, 26);
			this.lblDateSeparator.TabIndex = 6;
			this.lblDateSeparator.Text = "Date separator";
			this.lblDateSeparator.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// edDateSeparator
			// 
			this.edDateSeparator.AllowOnlySpaces = true;
			this.edDateSeparator.DbController = this.dbController;
			this.edDateSeparator.DbFieldName = "DATE_SEPARATOR";
			this.edDateSeparator.DefaultValue = ".";
			this.edDateSeparator.LabelControl = this.lblDateSeparator;
			this.edDateSeparator.Location = new System.Drawing.Point(161, 68);
			this.edDateSeparator.Name = "edDateSeparator";
			this.edDateSeparator.Size = new System.Drawing.Size(83, 20);
			this.edDateSeparator.TabIndex = 7;
			// 
			// lblTimeFormats
			// 
			this.lblTimeFormats.Appearance.Options.UseTextOptions = true;
			this.lblTimeFormats.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblTimeFormats.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblTimeFormats.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblTimeFormats.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblTimeFormats.Location = new System.Drawing.Point(6, 91);
			this.lblTimeFormats.Name = "lblTimeFormats";
			this.lblTimeFormats.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblTimeFormats.Size = new System.Drawing.Size(149, 26);
			this.lblTimeFormats.TabIndex = 8;
			this.lblTimeFormats.Text = "Time format";
			this.lblTimeFormats.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbTimeFormats
			// 
			this.cbTimeFormats.ComboFillSql = null;
			this.cbTimeFormats.DbController = null;
			this.cbTimeFormats.DbFieldName = "";
			this.cbTimeFormats.LabelControl = this.lblTimeFormats;
			this.cbTimeFormats.Location = new System.Drawing.Point(161, 94);
			this.cbTimeFormats.Name = "cbTimeFormats";
			this.cbTimeFormats.NullDescription = "Use default";
			this.cbTimeFormats.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbTimeFormats.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Default", null, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("24 hours", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("AM/PM", 2, -1)});
			this.cbTimeFormats.Properties.PopupSizeable = true;
			this.cbTimeFormats.Size = new System.Drawing.Size(83, 20);
			this.cbTimeFormats.TabIndex = 9;
			// 
			// lblTimeSeparator
			// 
			this.lblTimeSeparator.Appearance.Options.UseTextOptions = true;
			this.lblTimeSeparator.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblTimeSeparator.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblTimeSeparator.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblTimeSeparator.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblTimeSeparator.Location = new System.Drawing.Point(6, 117);
			this.lblTimeSeparator.Name = "lblTimeSeparator";
			this.lblTimeSeparator.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblTimeSeparator.Size = new System.Drawing.Size(149, 26);
			this.lblTimeSeparator.TabIndex = 10;
			this.lblTimeSeparator.Text = "Time separator";
			this.lblTimeSeparator.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// edTimeSeparator
			// 
			this.edTimeSeparator.AllowOnlySpaces = true;
			this.edTimeSeparator.DbController = this.dbController;
			this.edTimeSeparator.DbFieldName = "TIME_SEPARATOR";
			this.edTimeSeparator.DefaultValue = ":";
			this.edTimeSeparator.LabelControl = this.lblTimeSeparator;
			this.edTimeSeparator.Location = new System.Drawing.Point(161, 120);
			this.edTimeSeparator.Name = "edTimeSeparator";
			this.edTimeSeparator.Size = new System.Drawing.Size(83, 20);
			this.edTimeSeparator.TabIndex = 11;
			// 
			// lblKeyboardLayout
			// 
			this.lblKeyboardLayout.Appearance.Options.UseTextOptions = true;
			this.lblKeyboardLayout.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblKeyboardLayout.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblKeyboardLayout.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblKeyboardLayout.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblKeyboardLayout.Location = new System.Drawing.Point(6, 142);
			this.lblKeyboardLayout.Name = "lblKeyboardLayout";
			this.lblKeyboardLayout.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblKeyboardLayout.Size = new System.Drawing.Size(149, 26);
			this.lblKeyboardLayout.TabIndex = 12;
			this.lblKeyboardLayout.Text = "Keyboard layout";
			this.lblKeyboardLayout.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbKeyboardLayout
			// 
			this.cbKeyboardLayout.ComboFillSql = new string[] {
        "SELECT id, code",
        "FROM keyboard_layouts2",
        "ORDER BY code"};
			this.cbKeyboardLayout.DbController = this.dbController;
			this.cbKeyboardLayout.DbFieldName = "KEYBOARDLAYOUT2_ID";
			this.cbKeyboardLayout.LabelControl = this.lblKeyboardLayout;
			this.cbKeyboardLayout.Location = new System.Drawing.Point(161, 145);
			this.cbKeyboardLayout.Name = "cbKeyboardLayout";
			this.cbKeyboardLayout.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbKeyboardLayout.Properties.PopupSizeable = true;
			this.cbKeyboardLayout.Size = new System.Drawing.Size(83, 20);
			this.cbKeyboardLayout.TabIndex = 13;
			// 
			// lblTimeZone
			// 
			this.lblTimeZone.Appearance.Options.UseTextOptions = true;
			this.lblTimeZone.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblTimeZone.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblTimeZone.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblTimeZone.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblTimeZone.Location = new System.Drawing.Point(6, 170);
			this.lblTimeZone.Margin = new System.Windows.Forms.Padding(2);
			this.lblTimeZone.Name = "lblTimeZone";
			this.lblTimeZone.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.lblTimeZone.Size = new System.Drawing.Size(119, 21);
			this.lblTimeZone.TabIndex = 14;
			this.lblTimeZone.Text = "Time zone";
			this.lblTimeZone.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbTimeZone
			// 
			this.cbTimeZone.ComboFillSql = null;
			this.cbTimeZone.DbController = null;
			this.cbTimeZone.DbFieldName = "";
			this.cbTimeZone.LabelControl = this.lblTimeZone;
			this.cbTimeZone.Location = new System.Drawing.Point(161, 171);
			this.cbTimeZone.Name = "cbTimeZone";
			this.cbTimeZone.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbTimeZone.Size = new System.Drawing.Size(172, 20);
			this.cbTimeZone.TabIndex = 15;
			this.cbTimeZone.SelectedIndexChanged += new System.EventHandler(this.cbTimeZone_SelectedIndexChanged);
			// 
			// edTimeZone
			// 
			this.edTimeZone.DbController = this.dbController;
			this.edTimeZone.DbFieldName = "TIMEZONE";
			this.edTimeZone.LabelControl = this.lblTimeZone;
			this.edTimeZone.Location = new System.Drawing.Point(338, 171);
			this.edTimeZone.Margin = new System.Windows.Forms.Padding(2);
			this.edTimeZone.Name = "edTimeZone";
			this.edTimeZone.Properties.Appearance.Options.UseTextOptions = true;
			this.edTimeZone.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.edTimeZone.Properties.MaxLength = 1;
			this.edTimeZone.Size = new System.Drawing.Size(24, 20);
			this.edTimeZone.TabIndex = 37;
			this.edTimeZone.Visible = false;
			this.edTimeZone.EditValueChanged += new System.EventHandler(this.edTimeZone_EditValueChanged);
			// 
			// lblRoundFactor
			// 
			this.lblRoundFactor.Appearance.Options.UseTextOptions = true;
			this.lblRoundFactor.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblRoundFactor.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblRoundFactor.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblRoundFactor.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblRoundFactor.Location = new System.Drawing.Point(6, 194);
			this.lblRoundFactor.Name = "lblRoundFactor";
			this.lblRoundFactor.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblRoundFactor.Size = new System.Drawing.Size(149, 26);
			this.lblRoundFactor.TabIndex = 16;
			this.lblRoundFactor.Text = "Round factor";
			this.lblRoundFactor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// edRoundFactor
			// 
			this.edRoundFactor.DbController = this.dbController;
			this.edRoundFactor.DbFieldName = "ROUND_FACTOR";
			this.edRoundFactor.LabelControl = this.lblRoundFactor;
			this.edRoundFactor.Location = new System.Drawing.Point(161, 197);
			this.edRoundFactor.Name = "edRoundFactor";
			this.edRoundFactor.Size = new System.Drawing.Size(83, 20);
			this.edRoundFactor.TabIndex = 17;
			// 
			// lblDecimals
			// 
			this.lblDecimals.Appearance.Options.UseTextOptions = true;
			this.lblDecimals.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblDecimals.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblDecimals.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblDecimals.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblDecimals.Location = new System.Drawing.Point(6, 220);
			this.lblDecimals.Name = "lblDecimals";
			this.lblDecimals.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblDecimals.Size = new System.Drawing.Size(149, 26);
			this.lblDecimals.TabIndex = 18;
			this.lblDecimals.Text = "Decimal digits";
			this.lblDecimals.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// edDecimals
			// 
			this.edDecimals.DbController = this.dbController;
			this.edDecimals.DbFieldName = "NUM_DECIMALS";
			this.edDecimals.LabelControl = this.lblDecimals;
			this.edDecimals.Location = new System.Drawing.Point(161, 223);
			this.edDecimals.Name = "edDecimals";
			this.edDecimals.Size = new System.Drawing.Size(30, 20);
			this.edDecimals.TabIndex = 19;
			// 
			// lblOptionalDecimals
			// 
			this.lblOptionalDecimals.Appearance.Options.UseTextOptions = true;
			this.lblOptionalDecimals.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblOptionalDecimals.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblOptionalDecimals.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblOptionalDecimals.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblOptionalDecimals.Location = new System.Drawing.Point(197, 220);
			this.lblOptionalDecimals.Name = "lblOptionalDecimals";
			this.lblOptionalDecimals.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblOptionalDecimals.Size = new System.Drawing.Size(98, 26);
			this.lblOptionalDecimals.TabIndex = 20;
			this.lblOptionalDecimals.Text = "Optional decimals";
			this.lblOptionalDecimals.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// edOptionalDecimals
			// 
			this.edOptionalDecimals.DbController = this.dbController;
			this.edOptionalDecimals.DbFieldName = "OPTIONAL_DECIMALS";
			this.edOptionalDecimals.LabelControl = this.lblOptionalDecimals;
			this.edOptionalDecimals.Location = new System.Drawing.Point(301, 223);
			this.edOptionalDecimals.Name = "edOptionalDecimals";
			this.edOptionalDecimals.Size = new System.Drawing.Size(32, 20);
			toolTipTitleItem1.Text = "Optional decimals:";
			toolTipItem1.LeftIndent = 6;
			superToolTip1.Items.Add(toolTipTitleItem1);
			superToolTip1.Items.Add(toolTipItem1);
			this.edOptionalDecimals.SuperTip = superToolTip1;
			this.edOptionalDecimals.TabIndex = 21;
			// 
			// lblDecimalSymbol
			// 
			this.lblDecimalSymbol.Appearance.Options.UseTextOptions = true;
			this.lblDecimalSymbol.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblDecimalSymbol.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblDecimalSymbol.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblDecimalSymbol.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblDecimalSymbol.Location = new System.Drawing.Point(6, 246);
			this.lblDecimalSymbol.Name = "lblDecimalSymbol";
			this.lblDecimalSymbol.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblDecimalSymbol.Size = new System.Drawing.Size(149, 26);
			this.lblDecimalSymbol.TabIndex = 22;
			this.lblDecimalSymbol.Text = "Decimal symbol";
			this.lblDecimalSymbol.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// edDecimalSymbol
			// 
			this.edDecimalSymbol.AllowOnlySpaces = true;
			this.edDecimalSymbol.DbController = this.dbController;
			this.edDecimalSymbol.DbFieldName = "DECIMAL_SEPARATOR";
			this.edDecimalSymbol.LabelControl = this.lblDecimalSymbol;
			this.edDecimalSymbol.Location = new System.Drawing.Point(161, 249);
			this.edDecimalSymbol.Name = "edDecimalSymbol";
			this.edDecimalSymbol.Size = new System.Drawing.Size(83, 20);
			this.edDecimalSymbol.TabIndex = 23;
			// 
			// lblThousandSeparator
			// 
			this.lblThousandSeparator.Appearance.Options.UseTextOptions = true;
			this.lblThousandSeparator.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblThousandSeparator.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblThousandSeparator.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblThousandSeparator.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblThousandSeparator.Location = new System.Drawing.Point(6, 272);
			this.lblThousandSeparator.Name = "lblThousandSeparator";
			this.lblThousandSeparator.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblThousandSeparator.Size = new System.Drawing.Size(149, 26);
			this.lblThousandSeparator.TabIndex = 24;
			this.lblThousandSeparator.Text = "Digit grouping symbol";
			this.lblThousandSeparator.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// edThousandSeparator
			// 
			this.edThousandSeparator.AllowOnlySpaces = true;
			this.edThousandSeparator.DbController = this.dbController;
			this.edThousandSeparator.DbFieldName = "THOUSAND_SEPARATOR";
			this.edThousandSeparator.LabelControl = this.lblThousandSeparator;
			this.edThousandSeparator.Location = new System.Drawing.Point(161, 275);
			this.edThousandSeparator.Name = "edThousandSeparator";
			this.edThousandSeparator.Size = new System.Drawing.Size(83, 20);
			this.edThousandSeparator.TabIndex = 25;
			// 
			// lblSystemCurrency
			// 
			this.lblSystemCurrency.Appearance.Options.UseTextOptions = true;
			this.lblSystemCurrency.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblSystemCurrency.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblSystemCurrency.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblSystemCurrency.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblSystemCurrency.Location = new System.Drawing.Point(6, 297);
			this.lblSystemCurrency.Name = "lblSystemCurrency";
			this.lblSystemCurrency.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblSystemCurrency.Size = new System.Drawing.Size(149, 26);
			this.lblSystemCurrency.TabIndex = 26;
			this.lblSystemCurrency.Text = "Region currency";
			this.lblSystemCurrency.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// edSystemCurrency
			// 
			this.edSystemCurrency.DbController = this.dbController;
			this.edSystemCurrency.DbFieldName = "LOCAL_CURRENCY_DESCRIPTION";
			this.edSystemCurrency.LabelControl = this.lblSystemCurrency;
			this.edSystemCurrency.Location = new System.Drawing.Point(161, 301);
			this.edSystemCurrency.Name = "edSystemCurrency";
			this.edSystemCurrency.Size = new System.Drawing.Size(83, 20);
			this.edSystemCurrency.TabIndex = 27;
			// 
			// lblCurrencyRatio
			// 
			this.lblCurrencyRatio.Appearance.Options.UseTextOptions = true;
			this.lblCurrencyRatio.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblCurrencyRatio.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblCurrencyRatio.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblCurrencyRatio.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblCurrencyRatio.Location = new System.Drawing.Point(6, 323);
			this.lblCurrencyRatio.Name = "lblCurrencyRatio";
			this.lblCurrencyRatio.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblCurrencyRatio.Size = new System.Drawing.Size(149, 26);
			this.lblCurrencyRatio.TabIndex = 28;
			this.lblCurrencyRatio.Text = "Main currency ratio";
			this.lblCurrencyRatio.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// edCurrencyRatioNumerator
			// 
			this.edCurrencyRatioNumerator.DbController = this.dbController;
			this.edCurrencyRatioNumerator.DbFieldName = "CURRENCY_RATIO_NUMERATOR";
			this.edCurrencyRatioNumerator.LabelControl = this.lblCurrencyRatio;
			this.edCurrencyRatioNumerator.Location = new System.Drawing.Point(161, 327);
			this.edCurrencyRatioNumerator.Name = "edCurrencyRatioNumerator";
			this.edCurrencyRatioNumerator.Size = new System.Drawing.Size(83, 20);
			this.edCurrencyRatioNumerator.TabIndex = 29;
			// 
			// lblRatioFraction
			// 
			this.lblRatioFraction.Appearance.Options.UseTextOptions = true;
			this.lblRatioFraction.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblRatioFraction.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblRatioFraction.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblRatioFraction.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblRatioFraction.Location = new System.Drawing.Point(250, 323);
			this.lblRatioFraction.Name = "lblRatioFraction";
			this.lblRatioFraction.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblRatioFraction.Size = new System.Drawing.Size(26, 26);
			this.lblRatioFraction.TabIndex = 30;
			this.lblRatioFraction.Text = "/";
			this.lblRatioFraction.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// edCurrencyRatioDenominator
			// 
			this.edCurrencyRatioDenominator.DbController = this.dbController;
			this.edCurrencyRatioDenominator.DbFieldName = "CURRENCY_RATIO_DENUMERATOR";
			this.edCurrencyRatioDenominator.Location = new System.Drawing.Point(279, 327);
			this.edCurrencyRatioDenominator.Name = "edCurrencyRatioDenominator";
			this.edCurrencyRatioDenominator.Size = new System.Drawing.Size(83, 20);
			this.edCurrencyRatioDenominator.TabIndex = 31;
			// 
			// lblCurrencySymbol
			// 
			this.lblCurrencySymbol.Appearance.Options.UseTextOptions = true;
			this.lblCurrencySymbol.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblCurrencySymbol.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblCurrencySymbol.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblCurrencySymbol.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblCurrencySymbol.Location = new System.Drawing.Point(6, 349);
			this.lblCurrencySymbol.Name = "lblCurrencySymbol";
			this.lblCurrencySymbol.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblCurrencySymbol.Size = new System.Drawing.Size(149, 26);
			this.lblCurrencySymbol.TabIndex = 32;
			this.lblCurrencySymbol.Text = "Currency symbol";
			this.lblCurrencySymbol.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// edCurrencySymbol
			// 
			this.edCurrencySymbol.DbController = this.dbController;
			this.edCurrencySymbol.DbFieldName = "LOCAL_CURRENCY_SYMBOL";
			this.edCurrencySymbol.LabelControl = this.lblCurrencySymbol;
			this.edCurrencySymbol.Location = new System.Drawing.Point(161, 353);
			this.edCurrencySymbol.Name = "edCurrencySymbol";
			this.edCurrencySymbol.Size = new System.Drawing.Size(83, 20);
			this.edCurrencySymbol.TabIndex = 33;
			// 
			// lblDisplayCurrency
			// 
			this.lblDisplayCurrency.Appearance.Options.UseTextOptions = true;
			this.lblDisplayCurrency.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblDisplayCurrency.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblDisplayCurrency.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblDisplayCurrency.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblDisplayCurrency.Location = new System.Drawing.Point(6, 375);
			this.lblDisplayCurrency.Name = "lblDisplayCurrency";
			this.lblDisplayCurrency.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblDisplayCurrency.Size = new System.Drawing.Size(149, 26);
			this.lblDisplayCurrency.TabIndex = 34;
			this.lblDisplayCurrency.Text = "Display currency";
			this.lblDisplayCurrency.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbDisplayCurrency
			// 
			this.cbDisplayCurrency.ComboFillSql = null;
			this.cbDisplayCurrency.DbController = this.dbController;
			this.cbDisplayCurrency.DbFieldName = "DISPLAY_CURRENCY_SYMBOL";
			this.cbDisplayCurrency.EditValue = 0;
			this.cbDisplayCurrency.LabelControl = this.lblDisplayCurrency;
			this.cbDisplayCurrency.Location = new System.Drawing.Point(161, 379);
			this.cbDisplayCurrency.Name = "cbDisplayCurrency";
			this.cbDisplayCurrency.NullDescription = "";
			this.cbDisplayCurrency.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbDisplayCurrency.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Use parent region/system parameters settings", 0, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Leading", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Trailing", 2, -1)});
			this.cbDisplayCurrency.Properties.PopupSizeable = true;
			this.cbDisplayCurrency.Size = new System.Drawing.Size(172, 20);
			this.cbDisplayCurrency.TabIndex = 35;
			// 
			// grpNoteAmounts
			// 
			this.grpNoteAmounts.Controls.Add(this.grdNoteAmounts);
			this.grpNoteAmounts.Location = new System.Drawing.Point(466, 18);
			this.grpNoteAmounts.Name = "grpNoteAmounts";
			this.grpNoteAmounts.Size = new System.Drawing.Size(361, 331);
			this.grpNoteAmounts.TabIndex = 36;
			this.grpNoteAmounts.Text = "Note amounts";
			// 
			// grdNoteAmounts
			// 
			this.grdNoteAmounts.CanMerge = false;
			this.grdNoteAmounts.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
			this.grdNoteAmounts.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
			new QUAVORIX.Admin.Components.GridColumnData("AMOUNT", "Note amount", null, DbSearchMode.Equal, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Transparent, GridColumnFieldTypes.String, false, DbSortMode.Default),
			new QUAVORIX.Admin.Components.GridColumnData("IS_COIN", "Is coin", null, DbSearchMode.Equal, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default)});
			this.grdNoteAmounts.DbController = this.dbController;
			this.grdNoteAmounts.DbTableName = "NOTE_AMOUNTS";
			this.grdNoteAmounts.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdNoteAmounts.EmbeddedNavigator.Buttons.Append.Visible = false;
			this.grdNoteAmounts.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
			this.grdNoteAmounts.EmbeddedNavigator.Buttons.Edit.Visible = false;
			this.grdNoteAmounts.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
			this.grdNoteAmounts.EmbeddedNavigator.Buttons.Next.Visible = false;
			this.grdNoteAmounts.EmbeddedNavigator.Buttons.Prev.Visible = false;
			this.grdNoteAmounts.EmbeddedNavigator.Buttons.Remove.Visible = false;
			this.grdNoteAmounts.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
			this.grdNoteAmounts.ForeignKeyField = "REGION_ID";
			this.grdNoteAmounts.Location = new System.Drawing.Point(2, 23);
			this.grdNoteAmounts.MainView = this.vwNoteAmounts;
			this.grdNoteAmounts.Name = "grdNoteAmounts";
			this.grdNoteAmounts.OrderBy = "amount DESC, is_coin";
			this.grdNoteAmounts.Size = new System.Drawing.Size(357, 306);
			this.grdNoteAmounts.TabIndex = 1;
			this.grdNoteAmounts.UseEmbeddedNavigator = true;
			this.grdNoteAmounts.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwNoteAmounts});
			// 
			// vwNoteAmounts
			// 
			this.vwNoteAmounts.DetailHeight = 280;
			this.vwNoteAmounts.GridControl = this.grdNoteAmounts;
			this.vwNoteAmounts.Name = "vwNoteAmounts";
			this.vwNoteAmounts.OptionsCustomization.AllowFilter = false;
			this.vwNoteAmounts.OptionsCustomization.AllowGroup = false;
			this.vwNoteAmounts.OptionsMenu.EnableColumnMenu = false;
			this.vwNoteAmounts.OptionsMenu.EnableFooterMenu = false;
			this.vwNoteAmounts.OptionsMenu.EnableGroupPanelMenu = false;
			this.vwNoteAmounts.OptionsView.EnableAppearanceEvenRow = true;
			this.vwNoteAmounts.OptionsView.EnableAppearanceOddRow = true;
			this.vwNoteAmounts.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
			this.vwNoteAmounts.OptionsView.ShowGroupPanel = false;
			// 
			// tabPaymentRounding
			// 
			this.tabPaymentRounding.Controls.Add(this.grpDefaults);
			this.tabPaymentRounding.Controls.Add(this.grpDifferenceItem);
			this.tabPaymentRounding.Controls.Add(this.grpApplyForPayment);
			this.tabPaymentRounding.Controls.Add(this.lblRoundingMethod);
			this.tabPaymentRounding.Controls.Add(this.lblPayRoundFactor);
			this.tabPaymentRounding.Controls.Add(this.cbRoundingMethod);
			this.tabPaymentRounding.Controls.Add(this.edDKCashRoundFactor);
			this.tabPaymentRounding.Name = "tabPaymentRounding";
			this.tabPaymentRounding.Size = new System.Drawing.Size(756, 450);
			this.tabPaymentRounding.Text = "Payment rounding";
			// 
			// grpDefaults
			// 
			this.grpDefaults.Controls.Add(this.lblVoucherDifferenceArticle);
			this.grpDefaults.Controls.Add(this.cbVoucherDifferenceArticle);
			this.grpDefaults.Controls.Add(this.lblIncompleteMenuArticle);
			this.grpDefaults.Controls.Add(this.cbIncompleteMenuArticle);
			this.grpDefaults.Controls.Add(this.lblExpenseNoteArticle);
			this.grpDefaults.Controls.Add(this.cbExpenseNoteArticle);
			this.grpDefaults.Controls.Add(this.lblVoucherInvoiceVat);
			this.grpDefaults.Controls.Add(this.cbVoucherInvoiceVat);
			this.grpDefaults.Controls.Add(this.lblCashbackPament);
			this.grpDefaults.Controls.Add(this.cbCashbackPament);
			this.grpDefaults.Location = new System.Drawing.Point(13, 224);
			this.grpDefaults.MinimumSize = new System.Drawing.Size(280, 164);
			this.grpDefaults.Name = "grpDefaults";
			this.grpDefaults.Size = new System.Drawing.Size(480, 182);
			this.grpDefaults.TabIndex = 5;
			this.grpDefaults.Text = "Defaults";
			// 
			// lblVoucherDifferenceArticle
			// 
			this.lblVoucherDifferenceArticle.Appearance.Options.UseTextOptions = true;
			this.lblVoucherDifferenceArticle.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblVoucherDifferenceArticle.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblVoucherDifferenceArticle.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblVoucherDifferenceArticle.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblVoucherDifferenceArticle.Location = new System.Drawing.Point(6, 27);
			this.lblVoucherDifferenceArticle.Name = "lblVoucherDifferenceArticle";
			this.lblVoucherDifferenceArticle.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblVoucherDifferenceArticle.Size = new System.Drawing.Size(169, 26);
			this.lblVoucherDifferenceArticle.TabIndex = 0;
			this.lblVoucherDifferenceArticle.Text = "Voucher difference article";
			this.lblVoucherDifferenceArticle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbVoucherDifferenceArticle
			// 
			this.cbVoucherDifferenceArticle.AlphanumericSort = true;
			this.cbVoucherDifferenceArticle.ComboFillSql = new string[] {
        "SELECT ",
        "a.id,",
        "a.code, ",
        "COALESCE(los.description, lol.description, lss.description, lsl.description, a.short_description, a.description) AS description",
        "FROM articles a  ",
        "LEFT JOIN lan_articles lol ON (lol.field_name = 'DESCRIPTION'  AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = a.id)",
        "LEFT JOIN lan_articles los ON (los.field_name = 'SHORT_DESCRIPTION'  AND los.language_id = !!CurrentLanguageID AND los.parent_id = a.id)",
        "LEFT JOIN lan_articles lsl ON (lsl.field_name = 'DESCRIPTION'  AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = a.id)",
        "LEFT JOIN lan_articles lss ON (lss.field_name = 'SHORT_DESCRIPTION'  AND lss.language_id = !!MainLanguageID AND lss.parent_id = a.id)",
        "WHERE 1 = 1",
        "ORDER BY a.code"};
			this.cbVoucherDifferenceArticle.DbController = this.dbController;
			this.cbVoucherDifferenceArticle.DbFieldName = "VOUCHER_DIFFERENCE_ARTICLE_ID";
			this.cbVoucherDifferenceArticle.EditWidth = 80;
			this.cbVoucherDifferenceArticle.LabelControl = this.lblVoucherDifferenceArticle;
			this.cbVoucherDifferenceArticle.Location = new System.Drawing.Point(181, 30);
			this.cbVoucherDifferenceArticle.Name = "cbVoucherDifferenceArticle";
			this.cbVoucherDifferenceArticle.PageSize = 10023;
			this.cbVoucherDifferenceArticle.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbVoucherDifferenceArticle.SearchColumnNames = new string[] {
        "Code",
        "Description"};
			this.cbVoucherDifferenceArticle.Size = new System.Drawing.Size(286, 20);
			this.cbVoucherDifferenceArticle.TabIndex = 1;
			this.cbVoucherDifferenceArticle.ToOpenFormName = "ArticlesForm";
			// 
			// lblIncompleteMenuArticle
			// 
			this.lblIncompleteMenuArticle.Appearance.Options.UseTextOptions = true;
			this.lblIncompleteMenuArticle.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblIncompleteMenuArticle.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblIncompleteMenuArticle.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblIncompleteMenuArticle.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblIncompleteMenuArticle.Location = new System.Drawing.Point(6, 53);
			this.lblIncompleteMenuArticle.Name = "lblIncompleteMenuArticle";
			this.lblIncompleteMenuArticle.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblIncompleteMenuArticle.Size = new System.Drawing.Size(169, 26);
			this.lblIncompleteMenuArticle.TabIndex = 2;
			this.lblIncompleteMenuArticle.Text = "Incomplete menu filler article";
			this.lblIncompleteMenuArticle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbIncompleteMenuArticle
			// 
			this.cbIncompleteMenuArticle.AlphanumericSort = true;
			this.cbIncompleteMenuArticle.ComboFillSql = new string[] {
        "SELECT ",
        "a.id,",
        "a.code, ",
        "COALESCE(los.description, lol.description, lss.description, lsl.description, a.short_description, a.description) AS description",
        "FROM articles a  ",
        "LEFT JOIN lan_articles lol ON (lol.field_name = 'DESCRIPTION'  AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = a.id)",
        "LEFT JOIN lan_articles los ON (los.field_name = 'SHORT_DESCRIPTION'  AND los.language_id = !!CurrentLanguageID AND los.parent_id = a.id)",
        "LEFT JOIN lan_articles lsl ON (lsl.field_name = 'DESCRIPTION'  AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = a.id)",
        "LEFT JOIN lan_articles lss ON (lss.field_name = 'SHORT_DESCRIPTION'  AND lss.language_id = !!MainLanguageID AND lss.parent_id = a.id)",
        "WHERE 1 = 1",
        "ORDER BY a.code"};
			this.cbIncompleteMenuArticle.DbController = this.dbController;
			this.cbIncompleteMenuArticle.DbFieldName = "INCOMPLETE_MENU_ARTICLE_ID";
			this.cbIncompleteMenuArticle.EditWidth = 80;
			this.cbIncompleteMenuArticle.LabelControl = this.lblIncompleteMenuArticle;
			this.cbIncompleteMenuArticle.Location = new System.Drawing.Point(181, 56);
			this.cbIncompleteMenuArticle.Name = "cbIncompleteMenuArticle";
			this.cbIncompleteMenuArticle.PageSize = 10023;
			this.cbIncompleteMenuArticle.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbIncompleteMenuArticle.SearchColumnNames = new string[] {
        "Code",
        "Description"};
			this.cbIncompleteMenuArticle.Size = new System.Drawing.Size(286, 20);
			this.cbIncompleteMenuArticle.TabIndex = 3;
			this.cbIncompleteMenuArticle.ToOpenFormName = "ArticlesForm";
			// 
			// lblExpenseNoteArticle
			// 
			this.lblExpenseNoteArticle.Appearance.Options.UseTextOptions = true;
			this.lblExpenseNoteArticle.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblExpenseNoteArticle.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblExpenseNoteArticle.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblExpenseNoteArticle.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblExpenseNoteArticle.Location = new System.Drawing.Point(6, 79);
			this.lblExpenseNoteArticle.Name = "lblExpenseNoteArticle";
			this.lblExpenseNoteArticle.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblExpenseNoteArticle.Size = new System.Drawing.Size(169, 26);
			this.lblExpenseNoteArticle.TabIndex = 4;
			this.lblExpenseNoteArticle.Text = "Expense note article";
			this.lblExpenseNoteArticle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbExpenseNoteArticle
			// 
			this.cbExpenseNoteArticle.AlphanumericSort = true;
			this.cbExpenseNoteArticle.ComboFillSql = new string[] {
        "SELECT ",
        "a.id,",
        "a.code, ",
        "COALESCE(los.description, lol.description, lss.description, lsl.description, a.short_description, a.description) AS description",
        "FROM articles a  ",
        "LEFT JOIN lan_articles lol ON (lol.field_name = 'DESCRIPTION'  AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = a.id)",
        "LEFT JOIN lan_articles los ON (los.field_name = 'SHORT_DESCRIPTION'  AND los.language_id = !!CurrentLanguageID AND los.parent_id = a.id)",
        "LEFT JOIN lan_articles lsl ON (lsl.field_name = 'DESCRIPTION'  AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = a.id)",
        "LEFT JOIN lan_articles lss ON (lss.field_name = 'SHORT_DESCRIPTION'  AND lss.language_id = !!MainLanguageID AND lss.parent_id = a.id)",
        "WHERE 1 = 1",
        "ORDER BY a.code"};
			this.cbExpenseNoteArticle.DbController = this.dbController;
			this.cbExpenseNoteArticle.DbFieldName = "EXPENSE_NOTE_ARTICLE_ID";
			this.cbExpenseNoteArticle.EditWidth = 80;
			this.cbExpenseNoteArticle.LabelControl = this.lblExpenseNoteArticle;
			this.cbExpenseNoteArticle.Location = new System.Drawing.Point(181, 81);
			this.cbExpenseNoteArticle.Name = "cbExpenseNoteArticle";
			this.cbExpenseNoteArticle.PageSize = 10023;
			this.cbExpenseNoteArticle.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbExpenseNoteArticle.SearchColumnNames = new string[] {
        "Code",
        "Description"};
			this.cbExpenseNoteArticle.Size = new System.Drawing.Size(286, 20);
			this.cbExpenseNoteArticle.TabIndex = 5;
			this.cbExpenseNoteArticle.ToOpenFormName = "ArticlesForm";
			// 
			// lblVoucherInvoiceVat
			// 
			this.lblVoucherInvoiceVat.Appearance.Options.UseTextOptions = true;
			this.lblVoucherInvoiceVat.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblVoucherInvoiceVat.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblVoucherInvoiceVat.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblVoucherInvoiceVat.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblVoucherInvoiceVat.Location = new System.Drawing.Point(5, 105);
			this.lblVoucherInvoiceVat.Name = "lblVoucherInvoiceVat";
			this.lblVoucherInvoiceVat.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblVoucherInvoiceVat.Size = new System.Drawing.Size(169, 26);
			this.lblVoucherInvoiceVat.TabIndex = 6;
			this.lblVoucherInvoiceVat.Text = "Voucher invoice VAT";
			this.lblVoucherInvoiceVat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbVoucherInvoiceVat
			// 
			this.cbVoucherInvoiceVat.ComboFillSql = new string[] {
        "SELECT ",
        "v.id,",
				"CAST(v.code AS VARCHAR(30))||' '||COALESCE(lol.description, lsl.description, v.description, CAST(v.vat_percent AS VARCHAR(30))||'%')",
        "FROM vats v",
        "LEFT JOIN lan_vats lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = v.id)",
        "LEFT JOIN lan_vats lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = v.id)",
        "WHERE 1=1",
        "!!VisibilityChildFilter",
        "ORDER BY v.code"};
			this.cbVoucherInvoiceVat.DbController = this.dbController;
			this.cbVoucherInvoiceVat.DbFieldName = "VOUCHER_INVOICE_VAT_ID";
			this.cbVoucherInvoiceVat.LabelControl = this.lblVoucherInvoiceVat;
			this.cbVoucherInvoiceVat.Location = new System.Drawing.Point(181, 108);
			this.cbVoucherInvoiceVat.Name = "cbVoucherInvoiceVat";
			this.cbVoucherInvoiceVat.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbVoucherInvoiceVat.Properties.PopupSizeable = true;
			this.cbVoucherInvoiceVat.Size = new System.Drawing.Size(286, 20);
			this.cbVoucherInvoiceVat.TabIndex = 7;
			// 
			// lblCashbackPament
			// 
			this.lblCashbackPament.Appearance.Options.UseTextOptions = true;
			this.lblCashbackPament.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblCashbackPament.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblCashbackPament.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblCashbackPament.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblCashbackPament.Location = new System.Drawing.Point(5, 132);
			this.lblCashbackPament.Name = "lblCashbackPament";
			this.lblCashbackPament.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblCashbackPament.Size = new System.Drawing.Size(149, 26);
			this.lblCashbackPament.TabIndex = 8;
			this.lblCashbackPament.Text = "Cashback payment";
			this.lblCashbackPament.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbCashbackPament
			// 
			this.cbCashbackPament.ComboFillSql = new string[] {
				"SELECT ",
				"pay.id,",
				"CAST(pay.code AS VARCHAR(30))||' '||COALESCE(lol.description, lsl.description, pay.description)",
        "FROM payments pay",
        "LEFT JOIN lan_payments lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = pay.id)",
        "LEFT JOIN lan_payments lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = pay.id)",
        "WHERE pay.payment_type = 1",
        "AND pay.is_valid = 1",
        "ORDER BY pay.code"};
			this.cbCashbackPament.DbController = this.dbController;
			this.cbCashbackPament.DbFieldName = "CASHBACK_PAYMENT_ID";
			this.cbCashbackPament.LabelControl = this.lblCashbackPament;
			this.cbCashbackPament.Location = new System.Drawing.Point(181, 133);
			this.cbCashbackPament.Name = "cbCashbackPament";
			this.cbCashbackPament.NullDescription = "";
			this.cbCashbackPament.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbCashbackPament.Properties.NullText = "Use system parameters settings";
			this.cbCashbackPament.Properties.PopupSizeable = true;
			this.cbCashbackPament.Size = new System.Drawing.Size(172, 20);
			this.cbCashbackPament.TabIndex = 9;
			// 
			// grpDifferenceItem
			// 
			this.grpDifferenceItem.Controls.Add(this.lblPaymentDifferenceArticle);
			this.grpDifferenceItem.Controls.Add(this.cbPaymentDifferenceArticle);
			this.grpDifferenceItem.Controls.Add(this.lblPayDiffArticleVATFree);
			this.grpDifferenceItem.Controls.Add(this.cbPayDiffArticleVATFree);
			this.grpDifferenceItem.Controls.Add(this.lblPaymentDifferenceDiscount);
			this.grpDifferenceItem.Controls.Add(this.cbPaymentDifferenceDiscount);
			this.grpDifferenceItem.Location = new System.Drawing.Point(13, 81);
			this.grpDifferenceItem.MinimumSize = new System.Drawing.Size(280, 114);
			this.grpDifferenceItem.Name = "grpDifferenceItem";
			this.grpDifferenceItem.Size = new System.Drawing.Size(480, 136);
			this.grpDifferenceItem.TabIndex = 4;
			this.grpDifferenceItem.Text = "Apply difference";
			// 
			// lblPaymentDifferenceArticle
			// 
			this.lblPaymentDifferenceArticle.Appearance.Options.UseTextOptions = true;
			this.lblPaymentDifferenceArticle.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblPaymentDifferenceArticle.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblPaymentDifferenceArticle.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblPaymentDifferenceArticle.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblPaymentDifferenceArticle.Location = new System.Drawing.Point(7, 25);
			this.lblPaymentDifferenceArticle.Name = "lblPaymentDifferenceArticle";
			this.lblPaymentDifferenceArticle.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblPaymentDifferenceArticle.Size = new System.Drawing.Size(67, 26);
			this.lblPaymentDifferenceArticle.TabIndex = 0;
			this.lblPaymentDifferenceArticle.Text = "Article";
			this.lblPaymentDifferenceArticle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbPaymentDifferenceArticle
			// 
			this.cbPaymentDifferenceArticle.AlphanumericSort = true;
			this.cbPaymentDifferenceArticle.ComboFillSql = new string[] {
        "SELECT ",
        "a.id,",
        "a.code, ",
        "COALESCE(los.description, lol.description, lss.description, lsl.description, a.short_description, a.description) AS description",
        "FROM articles a  ",
        "LEFT JOIN lan_articles lol ON (lol.field_name = 'DESCRIPTION'  AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = a.id)",
        "LEFT JOIN lan_articles los ON (los.field_name = 'SHORT_DESCRIPTION'  AND los.language_id = !!CurrentLanguageID AND los.parent_id = a.id)",
        "LEFT JOIN lan_articles lsl ON (lsl.field_name = 'DESCRIPTION'  AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = a.id)",
        "LEFT JOIN lan_articles lss ON (lss.field_name = 'SHORT_DESCRIPTION'  AND lss.language_id = !!MainLanguageID AND lss.parent_id = a.id)",
        "WHERE 1= 1 ",
        "ORDER BY a.code"};
			this.cbPaymentDifferenceArticle.DbController = this.dbController;
			this.cbPaymentDifferenceArticle.DbFieldName = "PAY_DIFFERENCE_ARTICLE_ID";
			this.cbPaymentDifferenceArticle.EditWidth = 80;
			this.cbPaymentDifferenceArticle.LabelControl = this.lblPaymentDifferenceArticle;
			this.cbPaymentDifferenceArticle.Location = new System.Drawing.Point(80, 28);
			this.cbPaymentDifferenceArticle.Name = "cbPaymentDifferenceArticle";
			this.cbPaymentDifferenceArticle.PageSize = 10023;
			this.cbPaymentDifferenceArticle.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbPaymentDifferenceArticle.SearchColumnNames = new string[] {
        "Code",
        "Description"};
			this.cbPaymentDifferenceArticle.Size = new System.Drawing.Size(258, 20);
			this.cbPaymentDifferenceArticle.TabIndex = 1;
			this.cbPaymentDifferenceArticle.ToOpenFormName = "ArticlesForm";
			this.cbPaymentDifferenceArticle.EditValueChanged += new System.EventHandler(this.cbPaymentDifferenceArticle_EditValueChanged);
			// 
			// lblPayDiffArticleVATFree
			// 
			this.lblPayDiffArticleVATFree.Appearance.Options.UseTextOptions = true;
			this.lblPayDiffArticleVATFree.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblPayDiffArticleVATFree.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblPayDiffArticleVATFree.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblPayDiffArticleVATFree.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblPayDiffArticleVATFree.Location = new System.Drawing.Point(80, 51);
			this.lblPayDiffArticleVATFree.Name = "lblPayDiffArticleVATFree";
			this.lblPayDiffArticleVATFree.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblPayDiffArticleVATFree.Size = new System.Drawing.Size(104, 26);
			this.lblPayDiffArticleVATFree.TabIndex = 2;
			this.lblPayDiffArticleVATFree.Text = "VAT Free Article";
			this.lblPayDiffArticleVATFree.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbPayDiffArticleVATFree
			// 
			this.cbPayDiffArticleVATFree.ComboFillSql = null;
			this.cbPayDiffArticleVATFree.DbController = this.dbController;
			this.cbPayDiffArticleVATFree.DbFieldName = "PAY_DIFF_ARTICLE_VAT_MODE";
			this.cbPayDiffArticleVATFree.DefaultValue = 1;
			this.cbPayDiffArticleVATFree.LabelControl = this.lblPayDiffArticleVATFree;
			this.cbPayDiffArticleVATFree.Location = new System.Drawing.Point(190, 55);
			this.cbPayDiffArticleVATFree.Name = "cbPayDiffArticleVATFree";
			this.cbPayDiffArticleVATFree.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbPayDiffArticleVATFree.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Use Default", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Yes", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("No", 3, -1)});
			this.cbPayDiffArticleVATFree.Properties.NullText = "Use Default";
			this.cbPayDiffArticleVATFree.Properties.PopupSizeable = true;
			this.cbPayDiffArticleVATFree.Size = new System.Drawing.Size(148, 20);
			this.cbPayDiffArticleVATFree.TabIndex = 3;
			// 
			// lblPaymentDifferenceDiscount
			// 
			this.lblPaymentDifferenceDiscount.Appearance.Options.UseTextOptions = true;
			this.lblPaymentDifferenceDiscount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblPaymentDifferenceDiscount.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblPaymentDifferenceDiscount.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblPaymentDifferenceDiscount.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblPaymentDifferenceDiscount.Location = new System.Drawing.Point(5, 79);
			this.lblPaymentDifferenceDiscount.Name = "lblPaymentDifferenceDiscount";
			this.lblPaymentDifferenceDiscount.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblPaymentDifferenceDiscount.Size = new System.Drawing.Size(67, 26);
			this.lblPaymentDifferenceDiscount.TabIndex = 4;
			this.lblPaymentDifferenceDiscount.Text = "Discount";
			this.lblPaymentDifferenceDiscount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbPaymentDifferenceDiscount
			// 
			this.cbPaymentDifferenceDiscount.AlphanumericSort = true;
			this.cbPaymentDifferenceDiscount.ComboFillSql = new string[] {
				"SELECT ",
				"discounts.id,",
				"discounts.code,",
				"COALESCE(lol.description, lsl.description, discounts.description)",
				"FROM discounts",
				"LEFT JOIN lan_discounts lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = discounts.id)",
				"LEFT JOIN lan_discounts lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = discounts.id)",
				"WHERE 1= 1 ",
				"ORDER BY discounts.code"};
			this.cbPaymentDifferenceDiscount.DbController = this.dbController;
			this.cbPaymentDifferenceDiscount.DbFieldName = "PAY_DIFFERENCE_DISCOUNT_ID";
			this.cbPaymentDifferenceDiscount.EditWidth = 80;
			this.cbPaymentDifferenceDiscount.LabelControl = this.lblPaymentDifferenceDiscount;
			this.cbPaymentDifferenceDiscount.Location = new System.Drawing.Point(80, 83);
			this.cbPaymentDifferenceDiscount.Name = "cbPaymentDifferenceDiscount";
			this.cbPaymentDifferenceDiscount.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbPaymentDifferenceDiscount.SearchColumnNames = new string[] {
        "Code",
        "Description"};
			this.cbPaymentDifferenceDiscount.Size = new System.Drawing.Size(258, 20);
			this.cbPaymentDifferenceDiscount.TabIndex = 5;
			this.cbPaymentDifferenceDiscount.ToOpenFormName = "DiscountsForm";
			this.cbPaymentDifferenceDiscount.LostFocus += new System.EventHandler(this.cbPaymentDifferenceDiscount_LostFocus);
			// 
			// grpApplyForPayment
			// 
			this.grpApplyForPayment.Controls.Add(this.grdApplyForPayments);
			this.grpApplyForPayment.Location = new System.Drawing.Point(499, 16);
			this.grpApplyForPayment.Name = "grpApplyForPayment";
			this.grpApplyForPayment.Size = new System.Drawing.Size(286, 390);
			this.grpApplyForPayment.TabIndex = 6;
			this.grpApplyForPayment.Text = "Apply for payment";
			// 
			// grdApplyForPayments
			// 
			this.grdApplyForPayments.CanMerge = false;
			this.grdApplyForPayments.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
			this.grdApplyForPayments.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("PAYMENT_ID", "Payments", new string[] {
					"SELECT ",
					"pay.id,",
					"CAST(pay.code AS VARCHAR(30))||' '||COALESCE(lol.description, lsl.description, pay.description)",
          "FROM payments pay",
          "LEFT JOIN lan_payments lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = pay.id)",
          "LEFT JOIN lan_payments lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = pay.id)",
          "WHERE pay.is_valid = 1",
          "ORDER BY pay.code"}, DbSearchMode.Equal, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default)});
			this.grdApplyForPayments.DbController = this.dbController;
			this.grdApplyForPayments.DbTableName = "REGION_ROUNDED_PAYMENTS";
			this.grdApplyForPayments.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdApplyForPayments.EmbeddedNavigator.Buttons.Append.Visible = false;
			this.grdApplyForPayments.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
			this.grdApplyForPayments.EmbeddedNavigator.Buttons.Edit.Visible = false;
			this.grdApplyForPayments.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
			this.grdApplyForPayments.EmbeddedNavigator.Buttons.Next.Visible = false;
			this.grdApplyForPayments.EmbeddedNavigator.Buttons.Prev.Visible = false;
			this.grdApplyForPayments.EmbeddedNavigator.Buttons.Remove.Visible = false;
			this.grdApplyForPayments.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
			this.grdApplyForPayments.ForeignKeyField = "REGION_ID";
			gridLevelNode1.RelationName = "Level1";
			this.grdApplyForPayments.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
			this.grdApplyForPayments.Location = new System.Drawing.Point(2, 23);
			this.grdApplyForPayments.MainView = this.vwApplyForPayments;
			this.grdApplyForPayments.Name = "grdApplyForPayments";
			this.grdApplyForPayments.OrderBy = "pay.code";
			this.grdApplyForPayments.Size = new System.Drawing.Size(282, 365);
			this.grdApplyForPayments.TabIndex = 0;
			this.grdApplyForPayments.UseEmbeddedNavigator = true;
			this.grdApplyForPayments.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwApplyForPayments});
			// 
			// vwApplyForPayments
			// 
			this.vwApplyForPayments.DetailHeight = 280;
			this.vwApplyForPayments.GridControl = this.grdApplyForPayments;
			this.vwApplyForPayments.Name = "vwApplyForPayments";
			this.vwApplyForPayments.OptionsCustomization.AllowFilter = false;
			this.vwApplyForPayments.OptionsCustomization.AllowGroup = false;
			this.vwApplyForPayments.OptionsMenu.EnableColumnMenu = false;
			this.vwApplyForPayments.OptionsMenu.EnableFooterMenu = false;
			this.vwApplyForPayments.OptionsMenu.EnableGroupPanelMenu = false;
			this.vwApplyForPayments.OptionsView.EnableAppearanceEvenRow = true;
			this.vwApplyForPayments.OptionsView.EnableAppearanceOddRow = true;
			this.vwApplyForPayments.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
			this.vwApplyForPayments.OptionsView.ShowGroupPanel = false;
			// 
			// lblRoundingMethod
			// 
			this.lblRoundingMethod.Appearance.Options.UseTextOptions = true;
			this.lblRoundingMethod.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblRoundingMethod.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblRoundingMethod.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblRoundingMethod.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblRoundingMethod.Location = new System.Drawing.Point(16, 16);
			this.lblRoundingMethod.Name = "lblRoundingMethod";
			this.lblRoundingMethod.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblRoundingMethod.Size = new System.Drawing.Size(108, 26);
			this.lblRoundingMethod.TabIndex = 0;
			this.lblRoundingMethod.Text = "Rounding method";
			this.lblRoundingMethod.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblPayRoundFactor
			// 
			this.lblPayRoundFactor.Appearance.Options.UseTextOptions = true;
			this.lblPayRoundFactor.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblPayRoundFactor.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblPayRoundFactor.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblPayRoundFactor.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblPayRoundFactor.Location = new System.Drawing.Point(16, 47);
			this.lblPayRoundFactor.Name = "lblPayRoundFactor";
			this.lblPayRoundFactor.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblPayRoundFactor.Size = new System.Drawing.Size(129, 26);
			this.lblPayRoundFactor.TabIndex = 2;
			this.lblPayRoundFactor.Text = "Payment round factor";
			this.lblPayRoundFactor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbRoundingMethod
			// 
			this.cbRoundingMethod.ComboFillSql = null;
			this.cbRoundingMethod.DbController = this.dbController;
			this.cbRoundingMethod.DbFieldName = "PAY_ROUNDING_METHOD";
			this.cbRoundingMethod.DefaultValue = 1;
			this.cbRoundingMethod.EditValue = 1;
			this.cbRoundingMethod.LabelControl = this.lblRoundingMethod;
			this.cbRoundingMethod.Location = new System.Drawing.Point(151, 19);
			this.cbRoundingMethod.Name = "cbRoundingMethod";
			this.cbRoundingMethod.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbRoundingMethod.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Mathematical round", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Round up", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Round down", 3, -1)});
			this.cbRoundingMethod.Properties.PopupSizeable = true;
			this.cbRoundingMethod.Size = new System.Drawing.Size(226, 20);
			this.cbRoundingMethod.TabIndex = 1;
			// 
			// edDKCashRoundFactor
			// 
			this.edDKCashRoundFactor.DbController = this.dbController;
			this.edDKCashRoundFactor.DbFieldName = "PAY_ROUND_FACTOR";
			this.edDKCashRoundFactor.LabelControl = this.lblPayRoundFactor;
			this.edDKCashRoundFactor.Location = new System.Drawing.Point(151, 50);
			this.edDKCashRoundFactor.Name = "edDKCashRoundFactor";
			this.edDKCashRoundFactor.Size = new System.Drawing.Size(83, 20);
			this.edDKCashRoundFactor.TabIndex = 3;
			// 
			// tabRegionsCurrencies
			// 
			this.tabRegionsCurrencies.Controls.Add(this.grdCurrencyRates);
			this.tabRegionsCurrencies.Name = "tabRegionsCurrencies";
			this.tabRegionsCurrencies.Size = new System.Drawing.Size(756, 450);
			this.tabRegionsCurrencies.Text = "Currency rates";
			// 
			// grdCurrencyRates
			// 
			this.grdCurrencyRates.CanMerge = false;
			this.grdCurrencyRates.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
			this.grdCurrencyRates.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
			new QUAVORIX.Admin.Components.GridColumnData("VALID_FROM", "Valid from", null, DbSearchMode.Equal, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Transparent, GridColumnFieldTypes.String, false, DbSortMode.Default),
			new QUAVORIX.Admin.Components.GridColumnData("LOCAL_VALUE", "Local value", null, DbSearchMode.Equal, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Transparent, GridColumnFieldTypes.String, false, DbSortMode.Default),
			new QUAVORIX.Admin.Components.GridColumnData("CHANGE", "Change", null, DbSearchMode.Equal, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Transparent, GridColumnFieldTypes.String, false, DbSortMode.Default)});
			this.grdCurrencyRates.DbController = this.dbController;
			this.grdCurrencyRates.DbTableName = "REGION_CURRENCY_RATES";
			this.grdCurrencyRates.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdCurrencyRates.EmbeddedNavigator.Buttons.Append.Visible = false;
			this.grdCurrencyRates.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
			this.grdCurrencyRates.EmbeddedNavigator.Buttons.Edit.Visible = false;
			this.grdCurrencyRates.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
			this.grdCurrencyRates.EmbeddedNavigator.Buttons.Next.Visible = false;
			this.grdCurrencyRates.EmbeddedNavigator.Buttons.Prev.Visible = false;
			this.grdCurrencyRates.EmbeddedNavigator.Buttons.Remove.Visible = false;
			this.grdCurrencyRates.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
			this.grdCurrencyRates.ForeignKeyField = "REGION_ID";
			this.grdCurrencyRates.Location = new System.Drawing.Point(0, 0);
			this.grdCurrencyRates.MainView = this.vwCurrencyRates;
			this.grdCurrencyRates.Name = "grdCurrencyRates";
			this.grdCurrencyRates.OrderBy = "valid_from";
			this.grdCurrencyRates.Size = new System.Drawing.Size(756, 450);
			this.grdCurrencyRates.TabIndex = 10;
			this.grdCurrencyRates.UseEmbeddedNavigator = true;
			this.grdCurrencyRates.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwCurrencyRates});
			// 
			// vwCurrencyRates
			// 
			this.vwCurrencyRates.DetailHeight = 280;
			this.vwCurrencyRates.GridControl = this.grdCurrencyRates;
			this.vwCurrencyRates.Name = "vwCurrencyRates";
			this.vwCurrencyRates.OptionsCustomization.AllowFilter = false;
			this.vwCurrencyRates.OptionsCustomization.AllowGroup = false;
			this.vwCurrencyRates.OptionsMenu.EnableColumnMenu = false;
			this.vwCurrencyRates.OptionsMenu.EnableFooterMenu = false;
			this.vwCurrencyRates.OptionsMenu.EnableGroupPanelMenu = false;
			this.vwCurrencyRates.OptionsView.EnableAppearanceEvenRow = true;
			this.vwCurrencyRates.OptionsView.EnableAppearanceOddRow = true;
			this.vwCurrencyRates.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
			this.vwCurrencyRates.OptionsView.ShowGroupPanel = false;
			// 
			// tabPH
			// 
			this.tabPH.Controls.Add(this.lblDiscountsPH);
			this.tabPH.Controls.Add(this.grdRegionDiscountsOnNetPH);
			this.tabPH.Name = "tabPH";
			this.tabPH.Size = new System.Drawing.Size(756, 450);
			this.tabPH.Text = "Philippines";
			// 
			// lblDiscountsPH
			// 
			this.lblDiscountsPH.Appearance.Options.UseTextOptions = true;
			this.lblDiscountsPH.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblDiscountsPH.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.lblDiscountsPH.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblDiscountsPH.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblDiscountsPH.Location = new System.Drawing.Point(11, 14);
			this.lblDiscountsPH.Name = "lblDiscountsPH";
			this.lblDiscountsPH.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblDiscountsPH.Size = new System.Drawing.Size(292, 20);
			this.lblDiscountsPH.TabIndex = 37;
			this.lblDiscountsPH.Text = "Discounts applied to net amount";
			this.lblDiscountsPH.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			// 
			// grdRegionDiscountsOnNetPH
			// 
			this.grdRegionDiscountsOnNetPH.CanMerge = false;
			this.grdRegionDiscountsOnNetPH.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
			this.grdRegionDiscountsOnNetPH.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("DISCOUNT_ID", "Discount", new string[] {
					"SELECT ",
					"discounts.id,",
					"CAST(discounts.code AS VARCHAR(30))||' '||COALESCE(lol.description, lsl.description, discounts.description)",
					"FROM discounts",
					"LEFT JOIN lan_discounts lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = discounts.id)",
					"LEFT JOIN lan_discounts lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = discounts.id)",
					"WHERE 1= 1 ",
					"ORDER BY discounts.code"}, DbSearchMode.Equal, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Transparent, GridColumnFieldTypes.String, false, DbSortMode.Default)});
			this.grdRegionDiscountsOnNetPH.DbController = this.dbController;
			this.grdRegionDiscountsOnNetPH.DbTableName = "REGION_DISCOUNTS";
			this.grdRegionDiscountsOnNetPH.EmbeddedNavigator.Buttons.Append.Visible = false;
			this.grdRegionDiscountsOnNetPH.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
			this.grdRegionDiscountsOnNetPH.EmbeddedNavigator.Buttons.Edit.Visible = false;
			this.grdRegionDiscountsOnNetPH.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
			this.grdRegionDiscountsOnNetPH.EmbeddedNavigator.Buttons.Next.Visible = false;
			this.grdRegionDiscountsOnNetPH.EmbeddedNavigator.Buttons.Prev.Visible = false;
			this.grdRegionDiscountsOnNetPH.EmbeddedNavigator.Buttons.Remove.Visible = false;
			this.grdRegionDiscountsOnNetPH.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
			this.grdRegionDiscountsOnNetPH.ForeignKeyField = "REGION_ID";
			this.grdRegionDiscountsOnNetPH.Location = new System.Drawing.Point(7, 34);
			this.grdRegionDiscountsOnNetPH.MainView = this.vwRegionDiscountsOnNetPH;
			this.grdRegionDiscountsOnNetPH.Name = "grdRegionDiscountsOnNetPH";
			this.grdRegionDiscountsOnNetPH.OrderBy = "discounts.code";
			this.grdRegionDiscountsOnNetPH.Size = new System.Drawing.Size(636, 333);
			this.grdRegionDiscountsOnNetPH.TabIndex = 36;
			this.grdRegionDiscountsOnNetPH.UseEmbeddedNavigator = true;
			this.grdRegionDiscountsOnNetPH.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwRegionDiscountsOnNetPH});
			// 
			// vwRegionDiscountsOnNetPH
			// 
			this.vwRegionDiscountsOnNetPH.DetailHeight = 280;
			this.vwRegionDiscountsOnNetPH.GridControl = this.grdRegionDiscountsOnNetPH;
			this.vwRegionDiscountsOnNetPH.Name = "vwRegionDiscountsOnNetPH";
			this.vwRegionDiscountsOnNetPH.OptionsCustomization.AllowFilter = false;
			this.vwRegionDiscountsOnNetPH.OptionsCustomization.AllowGroup = false;
			this.vwRegionDiscountsOnNetPH.OptionsMenu.EnableColumnMenu = false;
			this.vwRegionDiscountsOnNetPH.OptionsMenu.EnableFooterMenu = false;
			this.vwRegionDiscountsOnNetPH.OptionsMenu.EnableGroupPanelMenu = false;
			this.vwRegionDiscountsOnNetPH.OptionsView.EnableAppearanceEvenRow = true;
			this.vwRegionDiscountsOnNetPH.OptionsView.EnableAppearanceOddRow = true;
			this.vwRegionDiscountsOnNetPH.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
			this.vwRegionDiscountsOnNetPH.OptionsView.ShowGroupPanel = false;
			// 
			// tabRegionTaxes
			// 
			this.tabRegionTaxes.Controls.Add(this.grdTaxesOverride);
			this.tabRegionTaxes.Controls.Add(this.grdRegionTaxes);
			this.tabRegionTaxes.Name = "tabRegionTaxes";
			this.tabRegionTaxes.Size = new System.Drawing.Size(756, 450);
			this.tabRegionTaxes.Text = "Region taxes";
			// 
			// grdTaxesOverride
			// 
			this.grdTaxesOverride.CanMerge = false;
			this.grdTaxesOverride.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
			this.grdTaxesOverride.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("TAX_OVERRIDE_ID", "Tax override", new string[] {
					"SELECT ",
					"tax_overrides.id,",
					"tax_overrides.code,",
					"tax_overrides.description",
          "FROM tax_overrides ",
          "WHERE 1=1"}, DbSearchMode.Equal, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Transparent, GridColumnFieldTypes.String, false, DbSortMode.Default)});
			this.grdTaxesOverride.DbController = this.dbController;
			this.grdTaxesOverride.DbTableName = "REGION_TAX_OVERRIDES";
			this.grdTaxesOverride.EmbeddedNavigator.Buttons.Append.Visible = false;
			this.grdTaxesOverride.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
			this.grdTaxesOverride.EmbeddedNavigator.Buttons.Edit.Visible = false;
			this.grdTaxesOverride.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
			this.grdTaxesOverride.EmbeddedNavigator.Buttons.Next.Visible = false;
			this.grdTaxesOverride.EmbeddedNavigator.Buttons.Prev.Visible = false;
			this.grdTaxesOverride.EmbeddedNavigator.Buttons.Remove.Visible = false;
			this.grdTaxesOverride.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
			this.grdTaxesOverride.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(2);
			this.grdTaxesOverride.ForeignKeyField = "REGION_ID";
			this.grdTaxesOverride.Location = new System.Drawing.Point(7, 272);
			this.grdTaxesOverride.MainView = this.vwTaxesOverride;
			this.grdTaxesOverride.Margin = new System.Windows.Forms.Padding(2);
			this.grdTaxesOverride.Name = "grdTaxesOverride";
			this.grdTaxesOverride.OrderBy = "tax_overrides.code";
			this.grdTaxesOverride.Size = new System.Drawing.Size(771, 127);
			this.grdTaxesOverride.TabIndex = 1;
			this.grdTaxesOverride.UseEmbeddedNavigator = true;
			this.grdTaxesOverride.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwTaxesOverride});
			// 
			// vwTaxesOverride
			// 
			this.vwTaxesOverride.DetailHeight = 280;
			this.vwTaxesOverride.GridControl = this.grdTaxesOverride;
			this.vwTaxesOverride.Name = "vwTaxesOverride";
			this.vwTaxesOverride.OptionsCustomization.AllowFilter = false;
			this.vwTaxesOverride.OptionsCustomization.AllowGroup = false;
			this.vwTaxesOverride.OptionsMenu.EnableColumnMenu = false;
			this.vwTaxesOverride.OptionsMenu.EnableFooterMenu = false;
			this.vwTaxesOverride.OptionsMenu.EnableGroupPanelMenu = false;
			this.vwTaxesOverride.OptionsView.EnableAppearanceEvenRow = true;
			this.vwTaxesOverride.OptionsView.EnableAppearanceOddRow = true;
			this.vwTaxesOverride.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
			this.vwTaxesOverride.OptionsView.ShowGroupPanel = false;
			// 
			// grdRegionTaxes
			// 
			this.grdRegionTaxes.CanMerge = false;
			this.grdRegionTaxes.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
			this.grdRegionTaxes.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("VAT_ID", "Region tax", new string[] {
					"SELECT ",
					"vats.id,",
					"vats.code,",
					"COALESCE(lol.description, lsl.description, vats.description)",
          "FROM vats ",
          "LEFT JOIN lan_vats lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = vats.id)",
          "LEFT JOIN lan_vats lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = vats.id)",
          "WHERE 1=1"}, DbSearchMode.Equal, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Transparent, GridColumnFieldTypes.String, false, DbSortMode.Default)});
			this.grdRegionTaxes.DbController = this.dbController;
			this.grdRegionTaxes.DbTableName = "REGION_TAXES";
			this.grdRegionTaxes.EmbeddedNavigator.Buttons.Append.Visible = false;
			this.grdRegionTaxes.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
			this.grdRegionTaxes.EmbeddedNavigator.Buttons.Edit.Visible = false;
			this.grdRegionTaxes.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
			this.grdRegionTaxes.EmbeddedNavigator.Buttons.Next.Visible = false;
			this.grdRegionTaxes.EmbeddedNavigator.Buttons.Prev.Visible = false;
			this.grdRegionTaxes.EmbeddedNavigator.Buttons.Remove.Visible = false;
			this.grdRegionTaxes.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
			this.grdRegionTaxes.ForeignKeyField = "REGION_ID";
			this.grdRegionTaxes.Location = new System.Drawing.Point(7, 14);
			this.grdRegionTaxes.MainView = this.vwRegionTaxes;
			this.grdRegionTaxes.Name = "grdRegionTaxes";
			this.grdRegionTaxes.OrderBy = "vats.code";
			this.grdRegionTaxes.Size = new System.Drawing.Size(771, 252);
			this.grdRegionTaxes.TabIndex = 0;
			this.grdRegionTaxes.UseEmbeddedNavigator = true;
			this.grdRegionTaxes.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwRegionTaxes});
			// 
			// vwRegionTaxes
			// 
			this.vwRegionTaxes.DetailHeight = 280;
			this.vwRegionTaxes.GridControl = this.grdRegionTaxes;
			this.vwRegionTaxes.Name = "vwRegionTaxes";
			this.vwRegionTaxes.OptionsCustomization.AllowFilter = false;
			this.vwRegionTaxes.OptionsCustomization.AllowGroup = false;
			this.vwRegionTaxes.OptionsMenu.EnableColumnMenu = false;
			this.vwRegionTaxes.OptionsMenu.EnableFooterMenu = false;
			this.vwRegionTaxes.OptionsMenu.EnableGroupPanelMenu = false;
			this.vwRegionTaxes.OptionsView.EnableAppearanceEvenRow = true;
			this.vwRegionTaxes.OptionsView.EnableAppearanceOddRow = true;
			this.vwRegionTaxes.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
			this.vwRegionTaxes.OptionsView.ShowGroupPanel = false;
			// 
			// tabRegionalPaymentsOverride
			// 
			this.tabRegionalPaymentsOverride.Controls.Add(this.grdRegionPaymentsOverride);
			this.tabRegionalPaymentsOverride.Name = "tabRegionalPaymentsOverride";
			this.tabRegionalPaymentsOverride.Size = new System.Drawing.Size(756, 450);
			this.tabRegionalPaymentsOverride.Text = "Regional payments override";
			// 
			// grdRegionPaymentsOverride
			// 
			this.grdRegionPaymentsOverride.CanMerge = false;
			this.grdRegionPaymentsOverride.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
			this.grdRegionPaymentsOverride.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("PAYMENT_ID", "Payment", new string[] {
					"SELECT ",
					"pay.id,",
					"CAST(pay.code AS VARCHAR(30))||' '||COALESCE(lol.description, lsl.description, pay.description)",
          "FROM payments pay",
          "LEFT JOIN lan_payments lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = pay.id)",
          "LEFT JOIN lan_payments lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = pay.id)",
          "WHERE 1 = 1 ",
          "AND pay.is_valid = 1",
          "ORDER BY pay.code"}, DbSearchMode.Like, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("AMOUNT_INPUT", "Amount input", null, DbSearchMode.Equal, new ComboItem[] {
				new ComboItem(1, "Calculate automatically"),
				new ComboItem(2, "Ask with default"),
				new ComboItem(3, "Ask without default")}, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("MIN_AMOUNT", "Minimum amount", null, DbSearchMode.Equal, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("MAX_AMOUNT", "Maximum amount", null, DbSearchMode.Equal, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("PAYMENT_USE_MODE", "Payment use", null, DbSearchMode.Equal, new ComboItem[] {
				new ComboItem(0, "Multiple times and payments"),
				new ComboItem(1, "One per transaction"),
				new ComboItem(2, "Only this payment in transaction")}, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("OPEN_DRAWER", "Drawer management", null, DbSearchMode.Equal, new ComboItem[] {
				new ComboItem(0, "Don't override drawer management"),
				new ComboItem(1, "Force drawer opening"),
				new ComboItem(2, "Don't open the drawer")}, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("ASK_SIGNATURE", "Ask signature", null, DbSearchMode.Equal, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("OVERTENDERING_ALLOWED", "Overtendering allowed", null, DbSearchMode.Equal, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("AUTHORIZATION_IMMEDIATE", "Authorization immediate", null, DbSearchMode.Equal, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("CAUSAL_REQUIRED", "Causal required", null, DbSearchMode.Equal, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("COMMENT_REQUIRED", "Comment required", null, DbSearchMode.Equal, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default)});
			this.grdRegionPaymentsOverride.DbController = this.dbController;
			this.grdRegionPaymentsOverride.DbTableName = "REGION_PAYMENT_PARAMETERS";
			this.grdRegionPaymentsOverride.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdRegionPaymentsOverride.EmbeddedNavigator.Buttons.Append.Visible = false;
			this.grdRegionPaymentsOverride.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
			this.grdRegionPaymentsOverride.EmbeddedNavigator.Buttons.Edit.Visible = false;
			this.grdRegionPaymentsOverride.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
			this.grdRegionPaymentsOverride.EmbeddedNavigator.Buttons.Next.Visible = false;
			this.grdRegionPaymentsOverride.EmbeddedNavigator.Buttons.Prev.Visible = false;
			this.grdRegionPaymentsOverride.EmbeddedNavigator.Buttons.Remove.Visible = false;
			this.grdRegionPaymentsOverride.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
			this.grdRegionPaymentsOverride.ForeignKeyField = "REGION_ID";
			gridLevelNode2.RelationName = "Level1";
			this.grdRegionPaymentsOverride.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode2});
			this.grdRegionPaymentsOverride.Location = new System.Drawing.Point(0, 0);
			this.grdRegionPaymentsOverride.MainView = this.gridViewRegionalPaymentsOverride;
			this.grdRegionPaymentsOverride.Name = "grdRegionPaymentsOverride";
			this.grdRegionPaymentsOverride.Size = new System.Drawing.Size(756, 450);
			this.grdRegionPaymentsOverride.TabIndex = 1;
			this.grdRegionPaymentsOverride.UseEmbeddedNavigator = true;
			this.grdRegionPaymentsOverride.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewRegionalPaymentsOverride});
			// 
			// gridViewRegionalPaymentsOverride
			// 
			this.gridViewRegionalPaymentsOverride.DetailHeight = 280;
			this.gridViewRegionalPaymentsOverride.GridControl = this.grdRegionPaymentsOverride;
			this.gridViewRegionalPaymentsOverride.Name = "gridViewRegionalPaymentsOverride";
			this.gridViewRegionalPaymentsOverride.OptionsCustomization.AllowFilter = false;
			this.gridViewRegionalPaymentsOverride.OptionsCustomization.AllowGroup = false;
			this.gridViewRegionalPaymentsOverride.OptionsMenu.EnableColumnMenu = false;
			this.gridViewRegionalPaymentsOverride.OptionsMenu.EnableFooterMenu = false;
			this.gridViewRegionalPaymentsOverride.OptionsMenu.EnableGroupPanelMenu = false;
			this.gridViewRegionalPaymentsOverride.OptionsView.EnableAppearanceEvenRow = true;
			this.gridViewRegionalPaymentsOverride.OptionsView.EnableAppearanceOddRow = true;
			this.gridViewRegionalPaymentsOverride.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
			this.gridViewRegionalPaymentsOverride.OptionsView.ShowGroupPanel = false;
			this.gridViewRegionalPaymentsOverride.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.gridViewRegionalPaymentsOverride_RowCellStyle);
			this.gridViewRegionalPaymentsOverride.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.gridViewRegionalPaymentsOverride_ShowingEditor);
			// 
			// tabDbConfigurationOverrides
			// 
			this.tabDbConfigurationOverrides.Controls.Add(this.grpHistory);
			this.tabDbConfigurationOverrides.Controls.Add(this.grpCentralDB);
			this.tabDbConfigurationOverrides.Name = "tabDbConfigurationOverrides";
			this.tabDbConfigurationOverrides.Size = new System.Drawing.Size(756, 450);
			this.tabDbConfigurationOverrides.Text = "Database configuration overrides";
			// 
			// grpHistory
			// 
			this.grpHistory.Controls.Add(this.lblJournalDays);
			this.grpHistory.Controls.Add(this.lblTraceDays);
			this.grpHistory.Controls.Add(this.edTraceDays);
			this.grpHistory.Controls.Add(this.edTransactionDays);
			this.grpHistory.Controls.Add(this.lblTransactionDays);
			this.grpHistory.Controls.Add(this.edJournalDays);
			this.grpHistory.Controls.Add(this.lblPrintJobDays);
			this.grpHistory.Controls.Add(this.edPrintJobDays);
			this.grpHistory.Location = new System.Drawing.Point(4, 3);
			this.grpHistory.MinimumSize = new System.Drawing.Size(170, 149);
			this.grpHistory.Name = "grpHistory";
			this.grpHistory.Size = new System.Drawing.Size(229, 149);
			this.grpHistory.TabIndex = 0;
			this.grpHistory.Text = "History";
			// 
			// lblJournalDays
			// 
			this.lblJournalDays.Appearance.Options.UseTextOptions = true;
			this.lblJournalDays.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblJournalDays.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblJournalDays.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblJournalDays.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblJournalDays.Location = new System.Drawing.Point(6, 27);
			this.lblJournalDays.Name = "lblJournalDays";
			this.lblJournalDays.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblJournalDays.Size = new System.Drawing.Size(136, 26);
			this.lblJournalDays.TabIndex = 0;
			this.lblJournalDays.Text = "Journal days";
			this.lblJournalDays.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblTraceDays
			// 
			this.lblTraceDays.Appearance.Options.UseTextOptions = true;
			this.lblTraceDays.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblTraceDays.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblTraceDays.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblTraceDays.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblTraceDays.Location = new System.Drawing.Point(6, 87);
			this.lblTraceDays.Name = "lblTraceDays";
			this.lblTraceDays.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblTraceDays.Size = new System.Drawing.Size(136, 26);
			this.lblTraceDays.TabIndex = 4;
			this.lblTraceDays.Text = "Trace days";
			this.lblTraceDays.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// edTraceDays
			// 
			this.edTraceDays.DbController = this.dbController;
			this.edTraceDays.DbFieldName = "TRACE_DAYS";
			this.edTraceDays.LabelControl = this.lblTraceDays;
			this.edTraceDays.Location = new System.Drawing.Point(150, 90);
			this.edTraceDays.Name = "edTraceDays";
			this.edTraceDays.Size = new System.Drawing.Size(69, 20);
			this.edTraceDays.TabIndex = 5;
			// 
			// edTransactionDays
			// 
			this.edTransactionDays.DbController = this.dbController;
			this.edTransactionDays.DbFieldName = "TRANSACTION_DAYS";
			this.edTransactionDays.LabelControl = this.lblTransactionDays;
			this.edTransactionDays.Location = new System.Drawing.Point(150, 60);
			this.edTransactionDays.Name = "edTransactionDays";
			this.edTransactionDays.Size = new System.Drawing.Size(69, 20);
			this.edTransactionDays.TabIndex = 3;
			// 
			// lblTransactionDays
			// 
			this.lblTransactionDays.Appearance.Options.UseTextOptions = true;
			this.lblTransactionDays.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblTransactionDays.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblTransactionDays.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblTransactionDays.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblTransactionDays.Location = new System.Drawing.Point(6, 57);
			this.lblTransactionDays.Name = "lblTransactionDays";
			this.lblTransactionDays.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblTransactionDays.Size = new System.Drawing.Size(136, 26);
			this.lblTransactionDays.TabIndex = 2;
			this.lblTransactionDays.Text = "Transaction days";
			this.lblTransactionDays.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// edJournalDays
			// 
			this.edJournalDays.DbController = this.dbController;
			this.edJournalDays.DbFieldName = "JOURNAL_DAYS";
			this.edJournalDays.LabelControl = this.lblJournalDays;
			this.edJournalDays.Location = new System.Drawing.Point(150, 30);
			this.edJournalDays.Name = "edJournalDays";
			this.edJournalDays.Size = new System.Drawing.Size(69, 20);
			this.edJournalDays.TabIndex = 1;
			// 
			// lblPrintJobDays
			// 
			this.lblPrintJobDays.Appearance.Options.UseTextOptions = true;
			this.lblPrintJobDays.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblPrintJobDays.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblPrintJobDays.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblPrintJobDays.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblPrintJobDays.Location = new System.Drawing.Point(6, 117);
			this.lblPrintJobDays.Name = "lblPrintJobDays";
			this.lblPrintJobDays.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblPrintJobDays.Size = new System.Drawing.Size(136, 26);
			this.lblPrintJobDays.TabIndex = 6;
			this.lblPrintJobDays.Text = "Printed data days";
			this.lblPrintJobDays.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// edPrintJobDays
			// 
			this.edPrintJobDays.DbController = this.dbController;
			this.edPrintJobDays.DbFieldName = "PRINTOUT_DATA_DAYS";
			this.edPrintJobDays.DefaultValue = "0";
			this.edPrintJobDays.LabelControl = this.lblPrintJobDays;
			this.edPrintJobDays.Location = new System.Drawing.Point(150, 120);
			this.edPrintJobDays.Name = "edPrintJobDays";
			this.edPrintJobDays.Size = new System.Drawing.Size(69, 20);
			this.edPrintJobDays.TabIndex = 7;
			this.edPrintJobDays.ToolTip = "This is the number of days that printed data infos are kept in the database befo" +
    "re deletion.";
			// 
			// grpCentralDB
			// 
			this.grpCentralDB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.grpCentralDB.Controls.Add(this.chkPriceChangeByBookkeepingDate);
			this.grpCentralDB.Controls.Add(this.chkDeleteAndResumeMultishop);
			this.grpCentralDB.Controls.Add(this.chkSaveSerializedTrans);
			this.grpCentralDB.Location = new System.Drawing.Point(548, 3);
			this.grpCentralDB.Name = "grpCentralDB";
			this.grpCentralDB.Size = new System.Drawing.Size(335, 149);
			this.grpCentralDB.TabIndex = 1;
			this.grpCentralDB.Text = "Central DB";
			// 
			// chkPriceChangeByBookkeepingDate
			// 
			this.chkPriceChangeByBookkeepingDate.DbController = this.dbController;
			this.chkPriceChangeByBookkeepingDate.DbFieldName = "PRICE_CHANGE_BY_BOOKDATE";
			this.chkPriceChangeByBookkeepingDate.EditValue = null;
			this.chkPriceChangeByBookkeepingDate.Location = new System.Drawing.Point(5, 75);
			this.chkPriceChangeByBookkeepingDate.Name = "chkPriceChangeByBookkeepingDate";
			this.chkPriceChangeByBookkeepingDate.Properties.AllowGrayed = true;
			this.chkPriceChangeByBookkeepingDate.Properties.Caption = "Use bookkeeping date for price changes";
			this.chkPriceChangeByBookkeepingDate.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Default;
			this.chkPriceChangeByBookkeepingDate.Properties.ValueGrayed = resources.GetObject("chkPriceChangeByBookkeepingDate.Properties.ValueGrayed");
			this.chkPriceChangeByBookkeepingDate.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.chkPriceChangeByBookkeepingDate.Size = new System.Drawing.Size(299, 20);
			this.chkPriceChangeByBookkeepingDate.TabIndex = 2;
			this.chkPriceChangeByBookkeepingDate.ToolTip = "The undefined state means that the system parameters value is used";
			// 
			// chkDeleteAndResumeMultishop
			// 
			this.chkDeleteAndResumeMultishop.DbController = this.dbController;
			this.chkDeleteAndResumeMultishop.DbFieldName = "PARTIAL_REVERSAL_MULTISHOP";
			this.chkDeleteAndResumeMultishop.EditValue = null;
			this.chkDeleteAndResumeMultishop.Enabled = false;
			this.chkDeleteAndResumeMultishop.Location = new System.Drawing.Point(5, 49);
			this.chkDeleteAndResumeMultishop.Name = "chkDeleteAndResumeMultishop";
			this.chkDeleteAndResumeMultishop.Properties.AllowGrayed = true;
			this.chkDeleteAndResumeMultishop.Properties.Caption = "Enable delete and resume functions multishop";
			this.chkDeleteAndResumeMultishop.Properties.ValueGrayed = resources.GetObject("chkDeleteAndResumeMultishop.Properties.ValueGrayed");
			this.chkDeleteAndResumeMultishop.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.chkDeleteAndResumeMultishop.Size = new System.Drawing.Size(314, 20);
			this.chkDeleteAndResumeMultishop.TabIndex = 1;
			this.chkDeleteAndResumeMultishop.ToolTip = "The undefined state means that the system parameters value is used";
			// 
			// chkSaveSerializedTrans
			// 
			this.chkSaveSerializedTrans.DbController = this.dbController;
			this.chkSaveSerializedTrans.DbFieldName = "SAVE_SERIALIZED_TRANS";
			this.chkSaveSerializedTrans.EditValue = null;
			this.chkSaveSerializedTrans.Location = new System.Drawing.Point(5, 25);
			this.chkSaveSerializedTrans.Name = "chkSaveSerializedTrans";
			this.chkSaveSerializedTrans.Properties.AllowGrayed = true;
			this.chkSaveSerializedTrans.Properties.Caption = "Save serialized transactions";
			this.chkSaveSerializedTrans.Properties.ValueGrayed = resources.GetObject("chkSaveSerializedTrans.Properties.ValueGrayed");
			this.chkSaveSerializedTrans.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.chkSaveSerializedTrans.Size = new System.Drawing.Size(225, 20);
			this.chkSaveSerializedTrans.TabIndex = 0;
			this.chkSaveSerializedTrans.ToolTip = "The undefined state means that the system parameters value is used";
			this.chkSaveSerializedTrans.CheckedChanged += new System.EventHandler(this.chkSaveSerializedTrans_CheckedChanged);
			// 
			// lblTaxFreeList
			// 
			this.lblTaxFreeList.Appearance.Options.UseTextOptions = true;
			this.lblTaxFreeList.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblTaxFreeList.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblTaxFreeList.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblTaxFreeList.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblTaxFreeList.Location = new System.Drawing.Point(9, 428);
			this.lblTaxFreeList.Margin = new System.Windows.Forms.Padding(4);
			this.lblTaxFreeList.Name = "lblTaxFreeList";
			this.lblTaxFreeList.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblTaxFreeList.Size = new System.Drawing.Size(119, 32);
			this.lblTaxFreeList.TabIndex = 1;
			this.lblTaxFreeList.Text = "Taxfree list";
			this.lblTaxFreeList.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbTaxfreeList
			// 
			this.cbTaxfreeList.ComboFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||' '||description ",
        "FROM taxfree_lists ",
        "ORDER BY code"};
			this.cbTaxfreeList.DbController = this.dbController;
			this.cbTaxfreeList.DbFieldName = "TAXFREE_LIST_ID";
			this.cbTaxfreeList.LabelControl = this.lblTaxFreeList;
			this.cbTaxfreeList.Location = new System.Drawing.Point(135, 431);
			this.cbTaxfreeList.Margin = new System.Windows.Forms.Padding(4);
			this.cbTaxfreeList.Name = "cbTaxfreeList";
			this.cbTaxfreeList.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbTaxfreeList.Properties.PopupSizeable = true;
			this.cbTaxfreeList.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.cbTaxfreeList.Size = new System.Drawing.Size(230, 20);
			this.cbTaxfreeList.TabIndex = 2;
			// 
			// edCode
			// 
			this.edCode.DbController = this.dbController;
			this.edCode.DbFieldName = "CODE";
			this.edCode.LabelControl = this.lblCode;
			this.edCode.Location = new System.Drawing.Point(123, 11);
			this.edCode.Name = "edCode";
			this.edCode.Properties.Mask.EditMask = "[a-zA-Z0-9_/-]*";
			this.edCode.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
			this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.edCode.Size = new System.Drawing.Size(104, 20);
			this.edCode.TabIndex = 1;
			// 
			// lblCode
			// 
			this.lblCode.Appearance.Options.UseTextOptions = true;
			this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblCode.Location = new System.Drawing.Point(19, 8);
			this.lblCode.Name = "lblCode";
			this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblCode.Size = new System.Drawing.Size(96, 26);
			this.lblCode.TabIndex = 0;
			this.lblCode.Text = "Code";
			this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// edDescription
			// 
			this.edDescription.DbController = this.dbController;
			this.edDescription.DbFieldName = "DESCRIPTION";
			this.edDescription.LabelControl = this.lblDescription;
			this.edDescription.Location = new System.Drawing.Point(123, 41);
			this.edDescription.Name = "edDescription";
			this.edDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.edDescription.Size = new System.Drawing.Size(248, 20);
			this.edDescription.TabIndex = 3;
			// 
			// lblDescription
			// 
			this.lblDescription.Appearance.Options.UseTextOptions = true;
			this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblDescription.Location = new System.Drawing.Point(19, 38);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblDescription.Size = new System.Drawing.Size(96, 26);
			this.lblDescription.TabIndex = 2;
			this.lblDescription.Text = "Description";
			this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbOwnerRegion
			// 
			this.cbOwnerRegion.AlphanumericSort = true;
			this.cbOwnerRegion.ComboFillSql = new string[] {
        "SELECT id, code, description FROM regions"};
			this.cbOwnerRegion.DbController = this.dbController;
			this.cbOwnerRegion.DbFieldName = "OWNER_REGION_ID";
			this.cbOwnerRegion.EditWidth = 80;
			this.cbOwnerRegion.LabelControl = this.lblOwnerRegion;
			this.cbOwnerRegion.Location = new System.Drawing.Point(123, 71);
			this.cbOwnerRegion.Name = "cbOwnerRegion";
			this.cbOwnerRegion.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbOwnerRegion.SearchColumnNames = new string[] {
        "Code",
        "Description"};
			this.cbOwnerRegion.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.cbOwnerRegion.Size = new System.Drawing.Size(248, 20);
			this.cbOwnerRegion.TabIndex = 5;
			this.cbOwnerRegion.ToOpenFormName = null;
			// 
			// lblOwnerRegion
			// 
			this.lblOwnerRegion.Appearance.Options.UseTextOptions = true;
			this.lblOwnerRegion.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblOwnerRegion.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblOwnerRegion.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblOwnerRegion.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblOwnerRegion.Location = new System.Drawing.Point(19, 68);
			this.lblOwnerRegion.Name = "lblOwnerRegion";
			this.lblOwnerRegion.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblOwnerRegion.Size = new System.Drawing.Size(96, 26);
			this.lblOwnerRegion.TabIndex = 4;
			this.lblOwnerRegion.Text = "Belongs to region";
			this.lblOwnerRegion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// RegionsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.ClientSize = new System.Drawing.Size(1069, 564);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MenuText = "Regions";
			this.MinimumSize = new System.Drawing.Size(640, 516);
			this.Name = "RegionsForm";
			this.RibbonPageGroupName = "Visibility";
			this.RibbonPageName = "Environment";
			this.Text = "Shop regions definition";
			this.FillingSearchGrid += new QUAVORIX.Admin.Components.FormBase.FillSearchGridEvent(this.RegionsFormFillingSearchGrid);
			this.BeforeLeaveRow += new QUAVORIX.Admin.Components.FormBase.BeforeLeaveRowEvent(this.RegionsForm_BeforeLeaveRow);
			((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
			this.pnlControls.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tabControlRegions)).EndInit();
			this.tabControlRegions.ResumeLayout(false);
			this.tabRegionsMainDefinition.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.cbCountry.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbState.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbDateFormats.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edDateSeparator.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbTimeFormats.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edTimeSeparator.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbKeyboardLayout.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbTimeZone.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edTimeZone.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edRoundFactor.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edDecimals.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edOptionalDecimals.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edDecimalSymbol.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edThousandSeparator.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edSystemCurrency.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edCurrencyRatioNumerator.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edCurrencyRatioDenominator.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edCurrencySymbol.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbDisplayCurrency.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grpNoteAmounts)).EndInit();
			this.grpNoteAmounts.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grdNoteAmounts)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.vwNoteAmounts)).EndInit();
			this.tabPaymentRounding.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grpDefaults)).EndInit();
			this.grpDefaults.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.cbVoucherDifferenceArticle.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbIncompleteMenuArticle.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbExpenseNoteArticle.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbVoucherInvoiceVat.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbCashbackPament.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grpDifferenceItem)).EndInit();
			this.grpDifferenceItem.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.cbPaymentDifferenceArticle.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbPayDiffArticleVATFree.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbPaymentDifferenceDiscount.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grpApplyForPayment)).EndInit();
			this.grpApplyForPayment.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grdApplyForPayments)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.vwApplyForPayments)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbRoundingMethod.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edDKCashRoundFactor.Properties)).EndInit();
			this.tabRegionsCurrencies.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grdCurrencyRates)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.vwCurrencyRates)).EndInit();
			this.tabPH.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grdRegionDiscountsOnNetPH)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.vwRegionDiscountsOnNetPH)).EndInit();
			this.tabRegionTaxes.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grdTaxesOverride)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.vwTaxesOverride)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdRegionTaxes)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.vwRegionTaxes)).EndInit();
			this.tabRegionalPaymentsOverride.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grdRegionPaymentsOverride)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewRegionalPaymentsOverride)).EndInit();
			this.tabDbConfigurationOverrides.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grpHistory)).EndInit();
			this.grpHistory.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.edTraceDays.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edTransactionDays.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edJournalDays.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edPrintJobDays.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grpCentralDB)).EndInit();
			this.grpCentralDB.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.chkPriceChangeByBookkeepingDate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkDeleteAndResumeMultishop.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkSaveSerializedTrans.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbTaxfreeList.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbOwnerRegion.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Private fields
		private DevExpress.XtraTab.XtraTabControl tabControlRegions;
		private DevExpress.XtraTab.XtraTabPage tabRegionsMainDefinition;
		private QUAVORIXLabelControl lblCountry;
		private QUAVORIXLabelControl lblState;
		private DbComboBox cbCountry;
		private DbComboBox cbState;
		private QUAVORIXLabelControl lblDateFormats;
		private DbComboBox cbDateFormats;
		private QUAVORIXLabelControl lblDateSeparator;
		private DbTextEdit edDateSeparator;
		private QUAVORIXLabelControl lblTimeFormats;
		private DbComboBox cbTimeFormats;
		private QUAVORIXLabelControl lblTimeSeparator;
		private DbTextEdit edTimeSeparator;
		private QUAVORIXLabelControl lblKeyboardLayout;
		private DbComboBox cbKeyboardLayout;
		private QUAVORIXLabelControl lblTimeZone;
		private DbComboBox cbTimeZone;
		private DbTextEdit edTimeZone;
		private QUAVORIXLabelControl lblRoundFactor;
		private DbTextEdit edRoundFactor;
		private QUAVORIXLabelControl lblDecimals;
		private DbTextEdit edDecimals;
		private QUAVORIXLabelControl lblOptionalDecimals;
		private DbTextEdit edOptionalDecimals;
		private QUAVORIXLabelControl lblDecimalSymbol;
		private DbTextEdit edDecimalSymbol;
		private QUAVORIXLabelControl lblThousandSeparator;
		private DbTextEdit edThousandSeparator;
		private QUAVORIXLabelControl lblSystemCurrency;
		private DbTextEdit edSystemCurrency;
		private QUAVORIXLabelControl lblCurrencyRatio;
		private DbTextEdit edCurrencyRatioNumerator;
		private QUAVORIXLabelControl lblRatioFraction;
		private DbTextEdit edCurrencyRatioDenominator;
		private QUAVORIXLabelControl lblCurrencySymbol;
		private DbTextEdit edCurrencySymbol;
		private QUAVORIXLabelControl lblDisplayCurrency;
		private DbComboBox cbDisplayCurrency;

		private DevExpress.XtraTab.XtraTabPage tabRegionsCurrencies;
		private DbGrid grdCurrencyRates;
		private DevExpress.XtraGrid.Views.Grid.GridView vwCurrencyRates;
		private DevExpress.XtraTab.XtraTabPage tabDbConfigurationOverrides;
		private GroupControl grpHistory;
		private QUAVORIXLabelControl lblJournalDays;
		private QUAVORIXLabelControl lblTraceDays;
		private DbTextEdit edTraceDays;
		private DbTextEdit edTransactionDays;
		private QUAVORIXLabelControl lblTransactionDays;
		private DbTextEdit edJournalDays;
		private QUAVORIXLabelControl lblPrintJobDays;
		private DbTextEdit edPrintJobDays;
		private GroupControl grpCentralDB;
		private DevExpress.XtraTab.XtraTabPage tabRegionalPaymentsOverride;
		private DbGrid grdRegionPaymentsOverride;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewRegionalPaymentsOverride;
		private DbCheckEdit chkPriceChangeByBookkeepingDate;
		private DbCheckEdit chkDeleteAndResumeMultishop;
		private DbCheckEdit chkSaveSerializedTrans;
		private QUAVORIXLabelControl lblTaxFreeList;
		private DbComboBox cbTaxfreeList;

		private QUAVORIXLabelControl lblCode;
		private DbTextEdit edCode;
		private QUAVORIXLabelControl lblDescription;
		private DbTextEdit edDescription;
		private DbSearchComboBox cbOwnerRegion;
		private QUAVORIXLabelControl lblOwnerRegion;
		private GroupControl grpNoteAmounts;
		private DevExpress.XtraTab.XtraTabPage tabRegionTaxes;
		private DbGrid grdRegionTaxes;
		private DevExpress.XtraGrid.Views.Grid.GridView vwRegionTaxes;
		private DbGrid grdNoteAmounts;
		private DevExpress.XtraGrid.Views.Grid.GridView vwNoteAmounts;
		private DbGrid grdTaxesOverride;
		private DevExpress.XtraGrid.Views.Grid.GridView vwTaxesOverride;

		private DevExpress.XtraTab.XtraTabPage tabPH;
		private QUAVORIXLabelControl lblDiscountsPH;
		private DbGrid grdRegionDiscountsOnNetPH;
		private DevExpress.XtraGrid.Views.Grid.GridView vwRegionDiscountsOnNetPH;

		private DevExpress.XtraTab.XtraTabPage tabPaymentRounding;
		private GroupControl grpDefaults;
		private QUAVORIXLabelControl lblVoucherDifferenceArticle;
		private DbSearchComboBox cbVoucherDifferenceArticle;
		private QUAVORIXLabelControl lblIncompleteMenuArticle;
		private DbSearchComboBox cbIncompleteMenuArticle;
		private QUAVORIXLabelControl lblExpenseNoteArticle;
		private DbSearchComboBox cbExpenseNoteArticle;
		private QUAVORIXLabelControl lblVoucherInvoiceVat;
		private DbComboBox cbVoucherInvoiceVat;
		private QUAVORIXLabelControl lblCashbackPament;
		private DbComboBox cbCashbackPament;
		private GroupControl grpApplyForPayment;
		private DbGrid grdApplyForPayments;
		private DevExpress.XtraGrid.Views.Grid.GridView vwApplyForPayments;
		private QUAVORIXLabelControl lblRoundingMethod;
		private QUAVORIXLabelControl lblPayRoundFactor;
		private DbComboBox cbRoundingMethod;
		private DbTextEdit edDKCashRoundFactor;
		private GroupControl grpDifferenceItem;
		private QUAVORIXLabelControl lblPaymentDifferenceArticle;
		private DbSearchComboBox cbPaymentDifferenceArticle;
		private QUAVORIXLabelControl lblPayDiffArticleVATFree;
		private DbComboBox cbPayDiffArticleVATFree;
		private QUAVORIXLabelControl lblPaymentDifferenceDiscount;
		private DbSearchComboBox cbPaymentDifferenceDiscount;
		#endregion
	}
}
