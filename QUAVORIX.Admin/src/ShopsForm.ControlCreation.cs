/*
 * Builds the form's tabbed editor controls and binds them to the SHOPS table through dbController,
 * wiring its record load, save and check events.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using System;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;


namespace QUAVORIX.Admin
{
    public partial class ShopsForm : FormBase
    {
        #region default
        /// <summary>
        /// Suspends layout before configuring controls, then continues setup through six further
        /// part methods called in order.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            tabControl = new XtraTabControl();
            tabMainDefinitions = new DevExpress.XtraTab.XtraTabPage();
            tableLayoutPanel2 = new TableLayoutPanel();
            lblPrimaryClosing = new QUAVORIXLabelControl();
            lblAllowNoConnectivityCloing = new QUAVORIXLabelControl();
            cbPrimaryClosing = new DbComboBox();
            cbAllowNoConnectivityClosing = new DbComboBox();
            lblSecondaryClosing = new QUAVORIXLabelControl();
            cbSecondaryClosing = new DbComboBox();
            lblOperatorClosingPeriod = new QUAVORIXLabelControl();
            cbOperatorClosingPeriod = new DbComboBox();
            tableLayoutPanel1 = new TableLayoutPanel();
            lblEndOfDay = new QUAVORIXLabelControl();
            edEndOfDay = new DbTimeEdit();
            lblMinInterval = new QUAVORIXLabelControl();
            edMinInterval = new DbTimeEdit();
            lblWarningTime = new QUAVORIXLabelControl();
            edWarningTime = new DbTimeEdit();
            lblForcedClosingTime = new QUAVORIXLabelControl();
            edForcedClosingTime = new DbTimeEdit();
            lblReopenTime = new QUAVORIXLabelControl();
            edReopenTime = new DbTimeEdit();
            meClosingEstimation = new MemoEdit();
            lblDescription = new QUAVORIXLabelControl();
            edDescription = new DbTextEdit();
            lblCode = new QUAVORIXLabelControl();
            edCode = new DbTextEdit();
            cbVisibilityCriteriaSearch = new DbSearchComboBox();
            lblVisibilityCriteriaSearch = new QUAVORIXLabelControl();
            lblNotes = new QUAVORIXLabelControl();
            edNotes = new DbTextEdit();
            edNotes2 = new DbTextEdit();
            frEndOfDay = new DbFieldRepository();
            tabVisibility = new DevExpress.XtraTab.XtraTabPage();
            lcShopTypes = new DevExpress.XtraLayout.LayoutControl();
            lblLocations = new QUAVORIXLabelControl();
            cbLocation = new DbSearchComboBox();
            grdShopOwners = new DbGrid();
            vwShopOwners = new GridView();
            grdShopTypes = new DbGrid();
            vwShopTypes = new GridView();
            lcgShopTypes = new DevExpress.XtraLayout.LayoutControlGroup();
            lciShopTypes = new DevExpress.XtraLayout.LayoutControlItem();
            lciShopOwners = new DevExpress.XtraLayout.LayoutControlItem();
            lciLocation = new DevExpress.XtraLayout.LayoutControlItem();
            lciLocationLabel = new DevExpress.XtraLayout.LayoutControlItem();
            tabScheduledConversions = new DevExpress.XtraTab.XtraTabPage();
            lcScheduledConversions = new DevExpress.XtraLayout.LayoutControl();
            grdAbcConversions = new DbGrid();
            vwAbcConversions = new GridView();
            grdPricelevelConversions = new DbGrid();
            vwPricelevelConversions = new GridView();
            grdSubsidyConversions = new DbGrid();
            vwSubsidyConversions = new GridView();
            lcgScheduledConversions = new DevExpress.XtraLayout.LayoutControlGroup();
            lciPricelevelConversions = new DevExpress.XtraLayout.LayoutControlItem();
            lciSubsidyConversions = new DevExpress.XtraLayout.LayoutControlItem();
            lciAbcConversions = new DevExpress.XtraLayout.LayoutControlItem();
            tabPermanentConversions = new DevExpress.XtraTab.XtraTabPage();
            chkApprovePriceChange = new DbCheckEdit();
            grdShopPricelevelConversions = new DbGrid();
            vwShopPricelevelConversions = new GridView();
            tabDrawercountAndService = new DevExpress.XtraTab.XtraTabPage();
            cbCoverArticle = new DbSearchComboBox();
            lblCoverArticle = new QUAVORIXLabelControl();
            lblServiceType = new QUAVORIXLabelControl();
            cbServiceType = new DbComboBox();
            pnlDrawerCountParameters = new GroupControl();
            lblDrawerCountJournalTemplate = new QUAVORIXLabelControl();
            cbDrawerCountJournalTemplate = new DbComboBox();
            pnlShopDrawerWarnings = new GroupControl();
            dbgShopCounters = new DbGrid();
            vwShopCounters = new GridView();
            lblCashInputMode = new QUAVORIXLabelControl();
            chkDrawerFilterUnusedPayments = new DbCheckEdit();
            lblDrawerCountTemplate = new QUAVORIXLabelControl();
            cbDrawerCountTemplate = new DbComboBox();
            cbDrawerCashMode = new DbComboBox();
            pnlTolerances = new GroupControl();
            grdTolerances = new DbGrid();
            vwTolerances = new GridView();
            lblMaxCashDifference = new QUAVORIXLabelControl();
            edMaxCashDifference = new DbTextEdit();
            edDrawerCountRetries = new DbTextEdit();
            lblDrawerCountRetries = new QUAVORIXLabelControl();
            chkDrawerChequesDetails = new DbCheckEdit();
            dbFinalDrawerCountMandatory = new DbCheckEdit();
            dbDrawerCreditcardsDetails = new DbCheckEdit();
            dbInitalDrawerCountMandatory = new DbCheckEdit();
            tabParameters = new DevExpress.XtraTab.XtraTabPage();
            grpOtherParameters = new GroupControl();
            chkPrintTransactionBarcode = new DbCheckEdit();
            gcLocalDBParameters = new QUAVORIXGroupControl();
            chkEncryptLocalDB = new DbCheckEdit();
            edDBEncryptionKey = new DbTextEdit();
            lblDBEncryptionKey = new QUAVORIXLabelControl();
            edPartialLocalDbCustomersDays = new DbTextEdit();
            lblPartialLocalDbArticlesDays = new QUAVORIXLabelControl();
            lblPartialLocalDbCustomersDays = new QUAVORIXLabelControl();
            edPartialLocalDbArticlesDays = new DbTextEdit();
            gcP2PParameters = new QUAVORIXGroupControl();
            dbP2PProtocolType = new DbComboBox();
            lblProtocolType = new QUAVORIXLabelControl();
            chkMobileDevicesSendDB = new DbCheckEdit();
            gcDietaryParameters = new QUAVORIXGroupControl();
            chkDisableButtons = new DbCheckEdit();
            dbEnableImagesReminders = new DbComboBox();
            lblEnableImagesReminders = new QUAVORIXLabelControl();
            frDBEncryptionKey = new DbFieldRepository();
            edTCPConnectionTimeout = new DbTextEdit();
            lblTCPConnectionTimeout = new QUAVORIXLabelControl();
            chkMultipleLogin = new DbCheckEdit();
            xrtpPricelevelPriorities = new DevExpress.XtraTab.XtraTabPage();
            gbNewPricelevelFallback = new GroupControl();
            lblMainPricelevel = new QUAVORIXLabelControl();
            cbMainPricelevel = new DbSearchComboBox();
            btnAddPricelevelFallback = new SimpleButton();
            lblAlternativePricelevel = new QUAVORIXLabelControl();
            cbAlternativePricelevel = new DbSearchComboBox();
            lblInfoPricelevel = new QUAVORIXLabelControl();
            btnDeletePricelevel = new SimpleButton();
            btnPricelevelFallbackUp = new SimpleButton();
            btnPricelevelFallbackDown = new SimpleButton();
            grdPLChain = new DbGrid();
            gvwPLChain = new GridView();
            tabAbcItemsOverrides = new DevExpress.XtraTab.XtraTabPage();
            grdAbcItemsOverrides = new DbGrid();
            vwAbcItemsOverrides = new GridView();
            tabAdditionalDefinitions = new DevExpress.XtraTab.XtraTabPage();
            lblDefaultVat = new QUAVORIXLabelControl();
            cbDefaultVat = new DbComboBox();
            grpCashFlows = new QUAVORIXGroupControl();
            edtCashFlowEnabled = new DbDateEdit();
            chkCashFlowsEnabled = new DbCheckEdit();
            edtCashFlowScheduledTime = new DbTimeEdit();
            lblCashFlowScheduledTime = new QUAVORIXLabelControl();
            lblCashFlowMonthDay = new QUAVORIXLabelControl();
            cbCashFlowMonthDay = new DbComboBox();
            lblCashFlowWeekDay = new QUAVORIXLabelControl();
            cbCashFlowWeekDay = new DbComboBox();
            lblCashFlowYearDay = new QUAVORIXLabelControl();
            edtCashFlowYearDay = new DbDateEdit();
            frCashFlowYearDay = new DbFieldRepository();
            lblNAFNumber = new QUAVORIXLabelControl();
            edNAFNumber = new DbTextEdit();
            lblTVANumber = new QUAVORIXLabelControl();
            lblSiretNumber = new QUAVORIXLabelControl();
            lblCompany = new QUAVORIXLabelControl();
            edTVANumber = new DbTextEdit();
            edSiretNumber = new DbTextEdit();
            edCompany = new DbTextEdit();
            lblCountry = new QUAVORIXLabelControl();
            edCountry = new DbTextEdit();
            lblZipCode = new QUAVORIXLabelControl();
            edZipCode = new DbTextEdit();
            lblCity = new QUAVORIXLabelControl();
            edCity = new DbTextEdit();
            lblAddress = new QUAVORIXLabelControl();
            edAddress = new DbTextEdit();
            tabCustomers = new DevExpress.XtraTab.XtraTabPage();
            grpPrepayParameters = new GroupControl();
            lblVocherDiffRecharge = new QUAVORIXLabelControl();
            cbVocherDiffRecharge = new DbComboBox();
            cbVoucherPrepayBalanceVat = new DbComboBox();
            lblVoucherPrepayBalanceVat = new QUAVORIXLabelControl();
            lVATExemptionPriority = new QUAVORIXLabelControl();
            cbVATExemptionPriority = new DbComboBox();
            chkDenyModification = new DbCheckEdit();
            chkAdvancedGeneration = new DbCheckEdit();
            cbPrepayPrecollectVATArticle = new DbSearchComboBox();
            lblPrepayPrecollectVATArticle = new QUAVORIXLabelControl();
            cbVoucherInvoiceVat = new DbComboBox();
            lblVoucherInvoiceVAT = new QUAVORIXLabelControl();
            cbPrepayArticleVAT = new DbSearchComboBox();
            lblPrepayArticleVAT = new QUAVORIXLabelControl();
            cbPrepayRechargeVAT = new DbSearchComboBox();
            lblPrepayRechargeVAT = new QUAVORIXLabelControl();
            cbPrepayArticleMode = new DbComboBox();
            lblPrepayArticleMode = new QUAVORIXLabelControl();
            lblPrepaymentVat = new QUAVORIXLabelControl();
            cbPrepaymentVat = new DbComboBox();
            cbVoucherPrepayRevaluation = new DbSearchComboBox();
            lblVoucherPrepayRevaluation = new QUAVORIXLabelControl();
            cbCreditCardPrepayRevaluantion = new DbSearchComboBox();
            lblCreditCardPrepalRevaluation = new QUAVORIXLabelControl();
            cbCashPrepayRevaluation = new DbSearchComboBox();
            lblCashPrepayRevaluation = new QUAVORIXLabelControl();
            tabImage = new DevExpress.XtraTab.XtraTabPage();
            grdImages = new QUAVORIXImagesGridControl();
            gvImages = new QUAVORIXGridView();
            tabLicensedModules = new DevExpress.XtraTab.XtraTabPage();
            lmgTills = new LicensedModulesGrid(components);
            gvLmgTills = new GridView();
            lblModulesPerTills = new QUAVORIXLabelControl();
            lblModulesPerShop = new QUAVORIXLabelControl();
            lmgShop = new LicensedModulesGrid(components);
            gvLmgShop = new GridView();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            tabControl.SuspendLayout();
            this.tabMainDefinitions.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(cbPrimaryClosing.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbAllowNoConnectivityClosing.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbSecondaryClosing.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbOperatorClosingPeriod.Properties)).BeginInit();
            tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(edEndOfDay.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edMinInterval.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edWarningTime.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edForcedClosingTime.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edReopenTime.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(meClosingEstimation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbVisibilityCriteriaSearch.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edNotes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edNotes2.Properties)).BeginInit();
            this.tabVisibility.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcShopTypes)).BeginInit();
            lcShopTypes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(cbLocation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(grdShopOwners)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(vwShopOwners)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(grdShopTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(vwShopTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lcgShopTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lciShopTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lciShopOwners)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lciLocation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lciLocationLabel)).BeginInit();
            this.tabScheduledConversions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcScheduledConversions)).BeginInit();
            lcScheduledConversions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(grdAbcConversions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(vwAbcConversions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(grdPricelevelConversions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(vwPricelevelConversions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(grdSubsidyConversions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(vwSubsidyConversions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lcgScheduledConversions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lciPricelevelConversions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lciSubsidyConversions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lciAbcConversions)).BeginInit();
            this.tabPermanentConversions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(chkApprovePriceChange.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(grdShopPricelevelConversions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(vwShopPricelevelConversions)).BeginInit();
            this.tabDrawercountAndService.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(cbCoverArticle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbServiceType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlDrawerCountParameters)).BeginInit();
            pnlDrawerCountParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(cbDrawerCountJournalTemplate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlShopDrawerWarnings)).BeginInit();
            pnlShopDrawerWarnings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(dbgShopCounters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(vwShopCounters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkDrawerFilterUnusedPayments.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbDrawerCountTemplate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbDrawerCashMode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlTolerances)).BeginInit();
            pnlTolerances.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(grdTolerances)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(vwTolerances)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edMaxCashDifference.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edDrawerCountRetries.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkDrawerChequesDetails.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dbFinalDrawerCountMandatory.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dbDrawerCreditcardsDetails.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dbInitalDrawerCountMandatory.Properties)).BeginInit();
            this.tabParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpOtherParameters)).BeginInit();
            grpOtherParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(chkPrintTransactionBarcode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcLocalDBParameters)).BeginInit();
            gcLocalDBParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(chkEncryptLocalDB.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edDBEncryptionKey.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edPartialLocalDbCustomersDays.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edPartialLocalDbArticlesDays.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcP2PParameters)).BeginInit();
            gcP2PParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(dbP2PProtocolType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkMobileDevicesSendDB.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcDietaryParameters)).BeginInit();
            gcDietaryParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(chkDisableButtons.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dbEnableImagesReminders.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edTCPConnectionTimeout.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkMultipleLogin.Properties)).BeginInit();
            this.xrtpPricelevelPriorities.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbNewPricelevelFallback)).BeginInit();
            gbNewPricelevelFallback.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(cbMainPricelevel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbAlternativePricelevel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(grdPLChain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(gvwPLChain)).BeginInit();
            this.tabAbcItemsOverrides.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(grdAbcItemsOverrides)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(vwAbcItemsOverrides)).BeginInit();
            this.tabAdditionalDefinitions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(cbDefaultVat.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpCashFlows)).BeginInit();
            grpCashFlows.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(edtCashFlowEnabled.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edtCashFlowEnabled.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkCashFlowsEnabled.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edtCashFlowScheduledTime.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbCashFlowMonthDay.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbCashFlowWeekDay.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edtCashFlowYearDay.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edtCashFlowYearDay.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edNAFNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edTVANumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edSiretNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edCompany.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edCountry.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edZipCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edCity.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edAddress.Properties)).BeginInit();
            this.tabCustomers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpPrepayParameters)).BeginInit();
            grpPrepayParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(cbVocherDiffRecharge.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbVoucherPrepayBalanceVat.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbVATExemptionPriority.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkDenyModification.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkAdvancedGeneration.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbPrepayPrecollectVATArticle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbVoucherInvoiceVat.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbPrepayArticleVAT.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbPrepayRechargeVAT.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbPrepayArticleMode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbPrepaymentVat.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbVoucherPrepayRevaluation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbCreditCardPrepayRevaluantion.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbCashPrepayRevaluation.Properties)).BeginInit();
            this.tabImage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(grdImages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(gvImages)).BeginInit();
            this.tabLicensedModules.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(lmgTills)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(gvLmgTills)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lmgShop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(gvLmgShop)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            pnlControls.Controls.Add(tabControl);
            pnlControls.Location = new System.Drawing.Point(250, 0);
            pnlControls.Margin = new System.Windows.Forms.Padding(2);
            pnlControls.Size = new System.Drawing.Size(682, 470);
            // 
            // dbController
            // 
            dbController.DbLanguageTableName = "LAN_SHOPS";
            dbController.DbTableName = "SHOPS";
            dbController.SearchColumnNames = new string[] {
            "Code",
            "Description"};
            dbController.SearchStatement = new string[] {
            "SELECT id,code,description ",
            "FROM shops ",
            "!!ShopsFilter",
            "order by code"};
            dbController.LoadExtraRecordData += new RecordHandlingEvent(this.dbController_LoadExtraRecordData);
            dbController.SaveExtraRecordData += new RecordHandlingEvent(this.dbController_SaveExtraRecordData);
            dbController.AssignUnboundedControls += new TableHandlingEvent(this.dbController_AssignUnboundedControls);
            dbController.CheckUserInput += new CheckUserInputEvent(this.dbController_CheckUserInput);
            dbController.BeforeInsert += new CheckUserInputEvent(this.dbController_BeforeInsert);
            dbController.BeforeUpdate += new CheckUserInputEvent(this.dbController_BeforeUpdate);
            dbController.ClearExtraControls += new SimpleEvent(this.dbController_ClearExtraControls);
            dbController.CustomizeSearch += new CustomizeSearch(this.dbController_CustomizeSearch);
            // 
            // tabControl
            // 
            tabControl.Location = new System.Drawing.Point(2, 2);
            tabControl.MultiLine = DefaultBoolean.True;
            tabControl.Name = "tabControl";
            tabControl.SelectedTabPage = tabMainDefinitions;
            tabControl.Size = new System.Drawing.Size(678, 466);
            tabControl.TabIndex = 0;
            tabControl.TabPages.AddRange(new XtraTabPage[] {
            tabMainDefinitions,
            tabVisibility,
            tabScheduledConversions,
            tabPermanentConversions,
            tabDrawercountAndService,
            tabParameters,
            xrtpPricelevelPriorities,
            tabAbcItemsOverrides,
            tabAdditionalDefinitions,
            tabCustomers,
            tabImage,
            tabLicensedModules});
            // 
            // tabMainDefinitions
            // 
            this.tabMainDefinitions.Controls.Add(tableLayoutPanel2);
            this.tabMainDefinitions.Controls.Add(tableLayoutPanel1);
            this.tabMainDefinitions.Controls.Add(lblDescription);
            this.tabMainDefinitions.Controls.Add(edDescription);
            this.tabMainDefinitions.Controls.Add(lblCode);
            this.tabMainDefinitions.Controls.Add(edCode);
            this.tabMainDefinitions.Controls.Add(cbVisibilityCriteriaSearch);
            this.tabMainDefinitions.Controls.Add(lblVisibilityCriteriaSearch);
            this.tabMainDefinitions.Controls.Add(lblNotes);
            this.tabMainDefinitions.Controls.Add(edNotes);
            this.tabMainDefinitions.Controls.Add(edNotes2);
            this.tabMainDefinitions.Controls.Add(frEndOfDay);
            this.tabMainDefinitions.Name = "tabMainDefinitions";
            this.tabMainDefinitions.Size = new System.Drawing.Size(676, 418);
            this.tabMainDefinitions.Text = "Main definitions";
            // 
            // tableLayoutPanel2
            // 
            tableLayoutPanel2.ColumnCount = 4;
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18.00948F));
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 31.4376F));
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15.63981F));
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 34.91311F));
            tableLayoutPanel2.Controls.Add(lblPrimaryClosing, 0, 0);
            tableLayoutPanel2.Controls.Add(lblAllowNoConnectivityCloing, 0, 1);
            tableLayoutPanel2.Controls.Add(cbPrimaryClosing, 1, 0);
            tableLayoutPanel2.Controls.Add(cbAllowNoConnectivityClosing, 1, 1);
            tableLayoutPanel2.Controls.Add(lblSecondaryClosing, 2, 0);
            tableLayoutPanel2.Controls.Add(cbSecondaryClosing, 3, 0);
            tableLayoutPanel2.Controls.Add(lblOperatorClosingPeriod, 2, 1);
            tableLayoutPanel2.Controls.Add(cbOperatorClosingPeriod, 3, 1);
            tableLayoutPanel2.Location = new System.Drawing.Point(6, 118);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.RowCount = 2;
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 47.4359F));
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 52.5641F));
            tableLayoutPanel2.Size = new System.Drawing.Size(633, 64);
            tableLayoutPanel2.TabIndex = 29;
            // 
            // lblPrimaryClosing
            // 
            lblPrimaryClosing.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblPrimaryClosing.Appearance.Options.UseBackColor = true;
            lblPrimaryClosing.Appearance.Options.UseTextOptions = true;
            lblPrimaryClosing.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblPrimaryClosing.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblPrimaryClosing.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            lblPrimaryClosing.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblPrimaryClosing.Location = new System.Drawing.Point(3, 3);
            lblPrimaryClosing.Name = "lblPrimaryClosing";
            lblPrimaryClosing.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblPrimaryClosing.Size = new System.Drawing.Size(107, 21);
            lblPrimaryClosing.TabIndex = 7;
            lblPrimaryClosing.Text = "Primary closing type";
            lblPrimaryClosing.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblAllowNoConnectivityCloing
            // 
            lblAllowNoConnectivityCloing.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblAllowNoConnectivityCloing.Appearance.Options.UseBackColor = true;
            lblAllowNoConnectivityCloing.Appearance.Options.UseTextOptions = true;
            lblAllowNoConnectivityCloing.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblAllowNoConnectivityCloing.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblAllowNoConnectivityCloing.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            lblAllowNoConnectivityCloing.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblAllowNoConnectivityCloing.Location = new System.Drawing.Point(3, 33);
            lblAllowNoConnectivityCloing.Name = "lblAllowNoConnectivityCloing";
            lblAllowNoConnectivityCloing.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblAllowNoConnectivityCloing.Size = new System.Drawing.Size(107, 21);
            lblAllowNoConnectivityCloing.TabIndex = 11;
            lblAllowNoConnectivityCloing.Text = "Allow closing without connectivity";
            lblAllowNoConnectivityCloing.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbPrimaryClosing
            // 
            cbPrimaryClosing.ComboFillSql = null;
            cbPrimaryClosing.DbController = dbController;
            cbPrimaryClosing.DbFieldName = "PRIMARY_CLOSING_TYPE";
            cbPrimaryClosing.LabelControl = lblPrimaryClosing;
            cbPrimaryClosing.Location = new System.Drawing.Point(117, 3);
            cbPrimaryClosing.Name = "cbPrimaryClosing";
            cbPrimaryClosing.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            cbPrimaryClosing.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("End of day", 0, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("By till", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("By till and operator", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("By operator and shop", 3, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("24 hours", 4, -1)});
            cbPrimaryClosing.Properties.PopupSizeable = true;
            cbPrimaryClosing.Size = new System.Drawing.Size(134, 20);
            cbPrimaryClosing.TabIndex = 8;
            cbPrimaryClosing.SelectedValueChanged += new EventHandler(cbPrimaryClosing_SelectedValueChanged);
            // 
            // cbAllowNoConnectivityClosing
            // 
            cbAllowNoConnectivityClosing.ComboFillSql = null;
            cbAllowNoConnectivityClosing.DbController = dbController;
            cbAllowNoConnectivityClosing.DbFieldName = "ALLOW_NO_NETWORK_CLOSINGS";
            cbAllowNoConnectivityClosing.LabelControl = lblAllowNoConnectivityCloing;
            cbAllowNoConnectivityClosing.Location = new System.Drawing.Point(117, 33);
            cbAllowNoConnectivityClosing.Name = "cbAllowNoConnectivityClosing";
            cbAllowNoConnectivityClosing.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            cbAllowNoConnectivityClosing.Properties.PopupSizeable = true;
            cbAllowNoConnectivityClosing.Size = new System.Drawing.Size(134, 20);
            cbAllowNoConnectivityClosing.TabIndex = 12;
            // 
            // lblSecondaryClosing
            // 
            lblSecondaryClosing.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblSecondaryClosing.Appearance.Options.UseBackColor = true;
            lblSecondaryClosing.Appearance.Options.UseTextOptions = true;
            lblSecondaryClosing.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            lblSecondaryClosing.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblSecondaryClosing.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            lblSecondaryClosing.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblSecondaryClosing.Location = new System.Drawing.Point(316, 3);
            lblSecondaryClosing.Name = "lblSecondaryClosing";
            lblSecondaryClosing.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblSecondaryClosing.Size = new System.Drawing.Size(91, 21);
            lblSecondaryClosing.TabIndex = 9;
            lblSecondaryClosing.Text = "Secondary closing type";
            lblSecondaryClosing.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbSecondaryClosing
            // 
            cbSecondaryClosing.ComboFillSql = null;
            cbSecondaryClosing.DbController = dbController;
            cbSecondaryClosing.DbFieldName = "SECONDARY_CLOSING_TYPE";
            cbSecondaryClosing.LabelControl = lblSecondaryClosing;
            cbSecondaryClosing.Location = new System.Drawing.Point(414, 3);
            cbSecondaryClosing.Name = "cbSecondaryClosing";
            cbSecondaryClosing.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            cbSecondaryClosing.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("None", 0, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("By till", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("By till/operator", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("By operator/shop", 3, -1)});
            cbSecondaryClosing.Properties.PopupSizeable = true;
            cbSecondaryClosing.Size = new System.Drawing.Size(134, 20);
            cbSecondaryClosing.TabIndex = 10;
            cbSecondaryClosing.SelectedValueChanged += new EventHandler(cbSecondaryClosing_SelectedValueChanged);
            // 
            // lblOperatorClosingPeriod
            // 
            lblOperatorClosingPeriod.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblOperatorClosingPeriod.Appearance.Options.UseBackColor = true;
            lblOperatorClosingPeriod.Appearance.Options.UseTextOptions = true;
            lblOperatorClosingPeriod.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            lblOperatorClosingPeriod.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblOperatorClosingPeriod.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            lblOperatorClosingPeriod.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblOperatorClosingPeriod.Location = new System.Drawing.Point(316, 33);
            lblOperatorClosingPeriod.Name = "lblOperatorClosingPeriod";
            lblOperatorClosingPeriod.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblOperatorClosingPeriod.Size = new System.Drawing.Size(91, 21);
            lblOperatorClosingPeriod.TabIndex = 13;
            lblOperatorClosingPeriod.Text = "Closing period (Expected)";
            lblOperatorClosingPeriod.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbOperatorClosingPeriod
            // 
            cbOperatorClosingPeriod.ComboFillSql = null;
            cbOperatorClosingPeriod.DbController = dbController;
            cbOperatorClosingPeriod.DbFieldName = "OPERATOR_CLOSINGS_PERIOD";
            cbOperatorClosingPeriod.LabelControl = lblOperatorClosingPeriod;
            cbOperatorClosingPeriod.Location = new System.Drawing.Point(414, 33);
            cbOperatorClosingPeriod.Name = "cbOperatorClosingPeriod";
            cbOperatorClosingPeriod.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            cbOperatorClosingPeriod.Properties.PopupSizeable = true;
            cbOperatorClosingPeriod.Size = new System.Drawing.Size(134, 20);
            cbOperatorClosingPeriod.TabIndex = 14;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 443F));
            tableLayoutPanel1.Controls.Add(lblEndOfDay, 0, 0);
            tableLayoutPanel1.Controls.Add(edEndOfDay, 1, 0);
            tableLayoutPanel1.Controls.Add(lblMinInterval, 0, 1);
            tableLayoutPanel1.Controls.Add(edMinInterval, 1, 1);
            tableLayoutPanel1.Controls.Add(lblWarningTime, 0, 2);
            tableLayoutPanel1.Controls.Add(edWarningTime, 1, 2);
            tableLayoutPanel1.Controls.Add(lblForcedClosingTime, 0, 3);
            tableLayoutPanel1.Controls.Add(edForcedClosingTime, 1, 3);
            tableLayoutPanel1.Controls.Add(lblReopenTime, 0, 4);
            tableLayoutPanel1.Controls.Add(edReopenTime, 1, 4);
            tableLayoutPanel1.Controls.Add(meClosingEstimation, 2, 0);
            tableLayoutPanel1.Location = new System.Drawing.Point(6, 195);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 5;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.Size = new System.Drawing.Size(633, 151);
            tableLayoutPanel1.TabIndex = 28;
            // 
            // lblEndOfDay
            // 
            lblEndOfDay.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblEndOfDay.Appearance.Options.UseBackColor = true;
            lblEndOfDay.Appearance.Options.UseTextOptions = true;
            lblEndOfDay.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblEndOfDay.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblEndOfDay.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            lblEndOfDay.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblEndOfDay.Location = new System.Drawing.Point(3, 3);
            lblEndOfDay.Name = "lblEndOfDay";
            lblEndOfDay.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblEndOfDay.Size = new System.Drawing.Size(104, 21);
            lblEndOfDay.TabIndex = 15;
            lblEndOfDay.Text = "End of day hour";
            lblEndOfDay.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edEndOfDay
            // 
            edEndOfDay.DbController = null;
            edEndOfDay.DbFieldName = null;
            edEndOfDay.DbValue = 0;
            edEndOfDay.EditValue = new System.DateTime(2004, 5, 29, 0, 0, 0, 0);
            edEndOfDay.Location = new System.Drawing.Point(113, 3);
            edEndOfDay.Name = "edEndOfDay";
            edEndOfDay.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            edEndOfDay.Properties.Mask.EditMask = "t";
            edEndOfDay.Size = new System.Drawing.Size(54, 20);
            edEndOfDay.TabIndex = 16;
            edEndOfDay.EditValueChanged += new System.EventHandler(this.edEndOfDay_EditValueChanged);
            // 
            // lblMinInterval
            // 
            lblMinInterval.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblMinInterval.Appearance.Options.UseBackColor = true;
            lblMinInterval.Appearance.Options.UseTextOptions = true;
            lblMinInterval.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblMinInterval.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblMinInterval.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            lblMinInterval.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblMinInterval.Location = new System.Drawing.Point(3, 30);
            lblMinInterval.Name = "lblMinInterval";
            lblMinInterval.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblMinInterval.Size = new System.Drawing.Size(104, 21);
            lblMinInterval.TabIndex = 17;
            InitializeComponentPart2();
            InitializeComponentPart3();
            InitializeComponentPart4();
            InitializeComponentPart5();
            InitializeComponentPart6();
            InitializeComponentPart7();
        }
        #endregion
    }
}
