using QUAVORIX.Admin.Components;
namespace QUAVORIX.Admin
{
	partial class TillsForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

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

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabMainDefinitions = new DevExpress.XtraTab.XtraTabPage();
            this.tabTableService = new DevExpress.XtraTab.XtraTabPage();
            this.tabTemplateScheduling = new DevExpress.XtraTab.XtraTabPage();
            this.tabTillActions = new DevExpress.XtraTab.XtraTabPage();
            this.tabPrinters = new DevExpress.XtraTab.XtraTabPage();
            this.tabQRCode = new DevExpress.XtraTab.XtraTabPage();
            this.tabPaymentPrintouts = new DevExpress.XtraTab.XtraTabPage();
            this.grdPrinterOverrides = new QUAVORIX.Admin.Components.DbGrid();
            this.lblPayAtTableCreditPayment = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbPayAtTableCreditPayment = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblPayAtTableCashPayment = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbPayAtTableCashPayment = new QUAVORIX.Admin.Components.DbComboBox();
            this.vwPrinterOverrides = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.tabLicensedModules = new DevExpress.XtraTab.XtraTabPage();
            this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edDescription = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblShop = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbShop = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblTillType = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbTillType = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblTillTemplate = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbTillTemplate = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblPluginSet = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbPluginSet = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblDefaultLayer = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbDefaultLayer = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblFastLogin = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbFastLogin = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblDefaultPricelevel = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbDefaultPricelevel = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.chkForcePricelevel = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.chkSaveItemsPricelevel = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.lblP2PAddress = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edP2PAddress = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblResetCounterBehaviour = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbResetCounterBehaviour = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblVisibilityCriteriaSearch = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbVisibilityCriteriaSearch = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.grpSecurityStatus = new DevExpress.XtraEditors.GroupControl();
            this.lblSecurityStatus = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edGracePeriodLimit = new DevExpress.XtraEditors.TextEdit();
            this.lblDefaultGuestsNum = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edDefaultGuestsNum = new QUAVORIX.Admin.Components.DbTextEdit();
            this.chkShowArticlesNumber = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.chkShowCourseOrder = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.lblHallWarning = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.grdTillHalls = new QUAVORIX.Admin.Components.DbGrid();
            this.vwTillHalls = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.grdTillTemplateScheduling = new QUAVORIX.Admin.Components.DbGrid();
            this.vwTillTemplateScheduling = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.grdTillActions = new QUAVORIX.Admin.Components.DbGrid();
            this.vwTillActions = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.lblProdCenterOverrides = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.grdProdCenterOverrides = new QUAVORIX.Admin.Components.DbGrid();
            this.vwProdCenterOverrides = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.lblSharedPrinterOverrides = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.grdSharedPrinterOverrides = new QUAVORIX.Admin.Components.DbGrid();
            this.vwSharedPrinterOverrides = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.lblExtraPrinters = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.grdExtraPrinters = new QUAVORIX.Admin.Components.DbGrid();
            this.vwExtraPrinters = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.lblQRCodeConnectionString = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edQRCodeConnectionString = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblQRCodeComputerName = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edQRCodeComputerName = new QUAVORIX.Admin.Components.DbTextEdit();
            this.chkQRCodeApplyNetParam = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.lblQRCodeIPAddress = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edQRCodeIPAddress = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblQRCodeSubnetMask = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edQRCodeSubnetMask = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblQRCodeDefaultGateway = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edQRCodeDefaultGateway = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblPreferredQRCodeDNSServer = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edPreferredQRCodeDNSServer = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblAlternateQRCodeDNSServer = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edAlternateQRCodeDNSServer = new DevExpress.XtraEditors.TextEdit();
            this.lblP2PSettings = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edP2PSettings = new DevExpress.XtraEditors.TextEdit();
            this.lblStartupLanguage = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbStartupLanguage = new DevExpress.XtraEditors.ComboBoxEdit();
            this.pbQRCodeImage = new System.Windows.Forms.PictureBox();
            this.edQRCodeString = new QUAVORIX.Admin.Components.DbMemoEdit();
            this.btnGenerateQRCode = new DevExpress.XtraEditors.SimpleButton();
            this.btnClearImage = new DevExpress.XtraEditors.SimpleButton();
            this.btCopyToClipboard = new DevExpress.XtraEditors.SimpleButton();
            this.lmgTill = new QUAVORIX.Admin.LicensedModulesGrid(this.components);
            this.gvLmgTill = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.btnKeyboardConfig = new DevExpress.XtraEditors.SimpleButton();
            this.btnCopyConfig = new DevExpress.XtraEditors.SimpleButton();
            this.btnShowTillIPAddresses = new DevExpress.XtraEditors.SimpleButton();
            this.btLocalConfiguration = new DevExpress.XtraEditors.SimpleButton();
            this.riTillType = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabMainDefinitions.SuspendLayout();
            this.tabTableService.SuspendLayout();
            this.tabTemplateScheduling.SuspendLayout();
            this.tabTillActions.SuspendLayout();
            this.tabPrinters.SuspendLayout();
            this.tabQRCode.SuspendLayout();
            this.tabLicensedModules.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpSecurityStatus)).BeginInit();
            this.grpSecurityStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdTillHalls)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwTillHalls)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdTillTemplateScheduling)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwTillTemplateScheduling)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdTillActions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwTillActions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdProdCenterOverrides)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwProdCenterOverrides)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdSharedPrinterOverrides)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwSharedPrinterOverrides)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdPrinterOverrides)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwPrinterOverrides)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdExtraPrinters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwExtraPrinters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbQRCodeImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lmgTill)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvLmgTill)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riTillType)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.tabControl);
            this.pnlControls.Controls.Add(this.btnKeyboardConfig);
            this.pnlControls.Controls.Add(this.btnCopyConfig);
            this.pnlControls.Controls.Add(this.btnShowTillIPAddresses);
            this.pnlControls.Controls.Add(this.btLocalConfiguration);
            this.pnlControls.Location = new System.Drawing.Point(305, 0);
            this.pnlControls.Size = new System.Drawing.Size(680, 600);
            // 
            // dbController
            // 
            this.dbController.DbSearchTableAlias = "T";
            this.dbController.DbTableName = "TILLS";
            this.dbController.SearchColumnNames = new string[] {
        "Shop",
        "Code",
        "Description",
        "Type"};
            this.dbController.SearchStatement = new string[] {
        "SELECT t.id,",
        "shops.code shopcode,",
        "t.code tillcode,",
        "t.description,",
        "t.till_type",
        "FROM tills t",
        "JOIN shops ON shops.id = t.shop_id",
        "WHERE 1=1",
        "!!ShopsFilter",
        "ORDER BY shops.code, t.code"};
            this.dbController.CheckUserInput += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_CheckUserInput);
            this.dbController.BeforeUpdate += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_BeforeUpdate);
            this.dbController.SaveExtraRecordData += new QUAVORIX.Admin.Components.RecordHandlingEvent(this.dbController_SaveExtraRecordData);
            this.dbController.AfterInsert += new QUAVORIX.Admin.Components.RecordHandlingEvent(this.dbController_AfterInsert);
            this.dbController.AfterUpdate += new QUAVORIX.Admin.Components.RecordHandlingEvent(this.dbController_AfterUpdate);
            this.dbController.AssignUnboundedControls += new QUAVORIX.Admin.Components.TableHandlingEvent(this.dbController_AssignUnboundedControls);
            this.dbController.ClearExtraControls += new QUAVORIX.Admin.Components.SimpleEvent(this.dbController_ClearExtraControls);
            this.dbController.CustomizeSearch += new QUAVORIX.Admin.Components.CustomizeSearch(this.dbController_CustomizeSearch);
            // 
            // tabControl
            // 
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.tabMainDefinitions;
            this.tabControl.Size = new System.Drawing.Size(680, 554);
            this.tabControl.TabIndex = 0;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabMainDefinitions,
            this.tabTableService,
            this.tabTemplateScheduling,
            this.tabTillActions,
            this.tabPrinters,
            this.tabPaymentPrintouts,
            this.tabQRCode,
            this.tabLicensedModules});
            // 
            // tabMainDefinitions
            // 
            this.tabMainDefinitions.Controls.Add(this.lblCode);
            this.tabMainDefinitions.Controls.Add(this.edCode);
            this.tabMainDefinitions.Controls.Add(this.lblDescription);
            this.tabMainDefinitions.Controls.Add(this.edDescription);
            this.tabMainDefinitions.Controls.Add(this.lblShop);
            this.tabMainDefinitions.Controls.Add(this.cbShop);
            this.tabMainDefinitions.Controls.Add(this.lblTillType);
            this.tabMainDefinitions.Controls.Add(this.cbTillType);
            this.tabMainDefinitions.Controls.Add(this.lblTillTemplate);
            this.tabMainDefinitions.Controls.Add(this.cbTillTemplate);
            this.tabMainDefinitions.Controls.Add(this.lblPluginSet);
            this.tabMainDefinitions.Controls.Add(this.cbPluginSet);
            this.tabMainDefinitions.Controls.Add(this.lblDefaultLayer);
            this.tabMainDefinitions.Controls.Add(this.cbDefaultLayer);
            this.tabMainDefinitions.Controls.Add(this.lblFastLogin);
            this.tabMainDefinitions.Controls.Add(this.cbFastLogin);
            this.tabMainDefinitions.Controls.Add(this.lblDefaultPricelevel);
            this.tabMainDefinitions.Controls.Add(this.cbDefaultPricelevel);
            this.tabMainDefinitions.Controls.Add(this.chkForcePricelevel);
            this.tabMainDefinitions.Controls.Add(this.chkSaveItemsPricelevel);
            this.tabMainDefinitions.Controls.Add(this.lblP2PAddress);
            this.tabMainDefinitions.Controls.Add(this.edP2PAddress);
            this.tabMainDefinitions.Controls.Add(this.lblResetCounterBehaviour);
            this.tabMainDefinitions.Controls.Add(this.cbResetCounterBehaviour);
            this.tabMainDefinitions.Controls.Add(this.lblVisibilityCriteriaSearch);
            this.tabMainDefinitions.Controls.Add(this.cbVisibilityCriteriaSearch);
            this.tabMainDefinitions.Controls.Add(this.grpSecurityStatus);
            this.tabMainDefinitions.Name = "tabMainDefinitions";
            this.tabMainDefinitions.Size = new System.Drawing.Size(674, 526);
            this.tabMainDefinitions.Text = "Main definitions";
            // 
            // lblCode
            // 
            this.lblCode.Location = new System.Drawing.Point(10, 12);
            this.lblCode.Name = "lblCode";
            this.lblCode.Size = new System.Drawing.Size(130, 26);
            this.lblCode.Text = "Code";
            // 
            // edCode
            // 
            this.edCode.DbController = this.dbController;
            this.edCode.DbFieldName = "CODE";
            this.edCode.LabelControl = this.lblCode;
            this.edCode.Location = new System.Drawing.Point(145, 15);
            this.edCode.Name = "edCode";
            this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edCode.Size = new System.Drawing.Size(104, 20);
            this.edCode.TabIndex = 1;
            // 
            // lblDescription
            // 
            this.lblDescription.Location = new System.Drawing.Point(10, 42);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(130, 26);
            this.lblDescription.Text = "Description";
            // 
            // edDescription
            // 
            this.edDescription.DbController = this.dbController;
            this.edDescription.DbFieldName = "DESCRIPTION";
            this.edDescription.LabelControl = this.lblDescription;
            this.edDescription.Location = new System.Drawing.Point(145, 45);
            this.edDescription.Name = "edDescription";
            this.edDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edDescription.Size = new System.Drawing.Size(400, 20);
            this.edDescription.TabIndex = 2;
            // 
            // lblShop
            // 
            this.lblShop.Location = new System.Drawing.Point(10, 72);
            this.lblShop.Name = "lblShop";
            this.lblShop.Size = new System.Drawing.Size(130, 26);
            this.lblShop.Text = "Shop";
            // 
            // cbShop
            // 
            this.cbShop.ComboFillSql = new string[] {
        "SELECT id, code, description",
        "FROM shops",
        "WHERE 1=1",
        "!!ShopsFilter",
        "ORDER BY code"};
            this.cbShop.DbController = this.dbController;
            this.cbShop.DbFieldName = "SHOP_ID";
            this.cbShop.LabelControl = this.lblShop;
            this.cbShop.Location = new System.Drawing.Point(145, 75);
            this.cbShop.Name = "cbShop";
            this.cbShop.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbShop.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbShop.Size = new System.Drawing.Size(250, 20);
            this.cbShop.TabIndex = 3;
            this.cbShop.ToOpenFormName = "ShopsForm";
            this.cbShop.OnFieldChanged += new QUAVORIX.Admin.Components.FieldChanged(this.cbShop_OnFieldChanged);
            // 
            // lblTillType
            // 
            this.lblTillType.Location = new System.Drawing.Point(10, 102);
            this.lblTillType.Name = "lblTillType";
            this.lblTillType.Size = new System.Drawing.Size(130, 26);
            this.lblTillType.Text = "Till type";
            // 
            // cbTillType
            // 
            this.cbTillType.ComboFillSql = null;
            this.cbTillType.DbController = this.dbController;
            this.cbTillType.DbFieldName = "TILL_TYPE";
            this.cbTillType.LabelControl = this.lblTillType;
            this.cbTillType.Location = new System.Drawing.Point(145, 105);
            this.cbTillType.Name = "cbTillType";
            this.cbTillType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Touchscreen (OLD)", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Vending machine", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Card loader", 3, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Handheld (OLD)", 4, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Kitchen monitor", 6, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Touchscreen", 7, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Handheld", 9, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Virtual till", 11, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Card info terminal", 12, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Self ordering", 13, -1)});
            this.cbTillType.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbTillType.Size = new System.Drawing.Size(250, 20);
            this.cbTillType.TabIndex = 4;
            this.cbTillType.SelectedIndexChanged += new System.EventHandler(this.cbTillType_SelectedIndexChanged);
            // 
            // lblTillTemplate
            // 
            this.lblTillTemplate.Location = new System.Drawing.Point(10, 132);
            this.lblTillTemplate.Name = "lblTillTemplate";
            this.lblTillTemplate.Size = new System.Drawing.Size(130, 26);
            this.lblTillTemplate.Text = "Till template";
            // 
            // cbTillTemplate
            // 
            this.cbTillTemplate.ComboFillSql = new string[] {
        "SELECT id, CAST(code AS VARCHAR(20)) || \' \' || description",
        "FROM till_templates",
        "WHERE 1=1",
        "!!TillTemplateFilter",
        "ORDER BY code"};
            this.cbTillTemplate.DbController = this.dbController;
            this.cbTillTemplate.DbFieldName = "TILL_TEMPLATE_ID";
            this.cbTillTemplate.LabelControl = this.lblTillTemplate;
            this.cbTillTemplate.Location = new System.Drawing.Point(145, 135);
            this.cbTillTemplate.Name = "cbTillTemplate";
            this.cbTillTemplate.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbTillTemplate.Size = new System.Drawing.Size(250, 20);
            this.cbTillTemplate.TabIndex = 5;
            this.cbTillTemplate.SelectedIndexChanged += new System.EventHandler(this.cbTillTemplate_SelectedIndexChanged);
            // 
            // lblPluginSet
            // 
            this.lblPluginSet.Location = new System.Drawing.Point(10, 162);
            this.lblPluginSet.Name = "lblPluginSet";
            this.lblPluginSet.Size = new System.Drawing.Size(130, 26);
            this.lblPluginSet.Text = "Plugin set";
            // 
            // cbPluginSet
            // 
            this.cbPluginSet.ComboFillSql = new string[] {
        "SELECT id, CAST(code AS VARCHAR(30)) || \' \' || description",
        "FROM plugin_sets",
        "ORDER BY code"};
            this.cbPluginSet.DbController = this.dbController;
            this.cbPluginSet.DbFieldName = "PLUGIN_SET_ID";
            this.cbPluginSet.LabelControl = this.lblPluginSet;
            this.cbPluginSet.Location = new System.Drawing.Point(145, 165);
            this.cbPluginSet.Name = "cbPluginSet";
            this.cbPluginSet.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbPluginSet.Size = new System.Drawing.Size(250, 20);
            this.cbPluginSet.TabIndex = 6;
            // 
            // lblDefaultLayer
            // 
            this.lblDefaultLayer.Location = new System.Drawing.Point(10, 192);
            this.lblDefaultLayer.Name = "lblDefaultLayer";
            this.lblDefaultLayer.Size = new System.Drawing.Size(130, 26);
            this.lblDefaultLayer.Text = "Default layer";
            // 
            // cbDefaultLayer
            // 
            this.cbDefaultLayer.ComboFillSql = null;
            this.cbDefaultLayer.DbController = this.dbController;
            this.cbDefaultLayer.DbFieldName = "DEFAULT_LAYER";
            this.cbDefaultLayer.LabelControl = this.lblDefaultLayer;
            this.cbDefaultLayer.Location = new System.Drawing.Point(145, 195);
            this.cbDefaultLayer.Name = "cbDefaultLayer";
            this.cbDefaultLayer.Size = new System.Drawing.Size(104, 20);
            this.cbDefaultLayer.TabIndex = 7;
            // 
            // lblFastLogin
            // 
            this.lblFastLogin.Location = new System.Drawing.Point(10, 222);
            this.lblFastLogin.Name = "lblFastLogin";
            this.lblFastLogin.Size = new System.Drawing.Size(130, 26);
            this.lblFastLogin.Text = "Login mode";
            // 
            // cbFastLogin
            // 
            this.cbFastLogin.ComboFillSql = null;
            this.cbFastLogin.DbController = this.dbController;
            this.cbFastLogin.DbFieldName = "LOGIN_MODE";
            this.cbFastLogin.LabelControl = this.lblFastLogin;
            this.cbFastLogin.Location = new System.Drawing.Point(145, 225);
            this.cbFastLogin.Name = "cbFastLogin";
            this.cbFastLogin.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Code and password", 0, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Fast login", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Fast login and password", 2, -1)});
            this.cbFastLogin.Size = new System.Drawing.Size(250, 20);
            this.cbFastLogin.TabIndex = 8;
            // 
            // lblDefaultPricelevel
            // 
            this.lblDefaultPricelevel.Location = new System.Drawing.Point(10, 252);
            this.lblDefaultPricelevel.Name = "lblDefaultPricelevel";
            this.lblDefaultPricelevel.Size = new System.Drawing.Size(130, 26);
            this.lblDefaultPricelevel.Text = "Default pricelevel";
            // 
            // cbDefaultPricelevel
            // 
            this.cbDefaultPricelevel.ComboFillSql = new string[] {
        "SELECT pl.id, pl.code, pl.description",
        "FROM pricelevels pl",
        "WHERE 1=1",
        "!!VisibilityChildFilter(pl.)",
        "ORDER BY pl.code"};
            this.cbDefaultPricelevel.DbController = this.dbController;
            this.cbDefaultPricelevel.DbFieldName = "DEFAULT_PRICELEVEL_ID";
            this.cbDefaultPricelevel.LabelControl = this.lblDefaultPricelevel;
            this.cbDefaultPricelevel.Location = new System.Drawing.Point(145, 255);
            this.cbDefaultPricelevel.Name = "cbDefaultPricelevel";
            this.cbDefaultPricelevel.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbDefaultPricelevel.Size = new System.Drawing.Size(250, 20);
            this.cbDefaultPricelevel.TabIndex = 9;
            this.cbDefaultPricelevel.ToOpenFormName = "PricelevelsForm";
            // 
            // chkForcePricelevel
            // 
            this.chkForcePricelevel.DbController = this.dbController;
            this.chkForcePricelevel.DbFieldName = "FORCE_PRICELEVEL";
            this.chkForcePricelevel.Location = new System.Drawing.Point(10, 282);
            this.chkForcePricelevel.Name = "chkForcePricelevel";
            this.chkForcePricelevel.Properties.Caption = "Force pricelevel";
            this.chkForcePricelevel.Size = new System.Drawing.Size(300, 19);
            this.chkForcePricelevel.TabIndex = 10;
            this.chkForcePricelevel.CheckedChanged += new System.EventHandler(this.chkForcePricelevel_CheckedChanged);
            // 
            // chkSaveItemsPricelevel
            // 
            this.chkSaveItemsPricelevel.DbController = this.dbController;
            this.chkSaveItemsPricelevel.DbFieldName = "SAVE_ITEM_PRICELEVEL";
            this.chkSaveItemsPricelevel.Location = new System.Drawing.Point(10, 307);
            this.chkSaveItemsPricelevel.Name = "chkSaveItemsPricelevel";
            this.chkSaveItemsPricelevel.Properties.Caption = "Save items pricelevel";
            this.chkSaveItemsPricelevel.Size = new System.Drawing.Size(300, 19);
            this.chkSaveItemsPricelevel.TabIndex = 11;
            this.chkSaveItemsPricelevel.CheckedChanged += new System.EventHandler(this.chkSaveItemsPricelevel_CheckedChanged);
            // 
            // lblP2PAddress
            // 
            this.lblP2PAddress.Location = new System.Drawing.Point(10, 332);
            this.lblP2PAddress.Name = "lblP2PAddress";
            this.lblP2PAddress.Size = new System.Drawing.Size(130, 26);
            this.lblP2PAddress.Text = "Peer2Peer address";
            // 
            // edP2PAddress
            // 
            this.edP2PAddress.DbController = this.dbController;
            this.edP2PAddress.DbFieldName = "P2P_IP_ADDRESS";
            this.edP2PAddress.LabelControl = this.lblP2PAddress;
            this.edP2PAddress.Location = new System.Drawing.Point(145, 335);
            this.edP2PAddress.Name = "edP2PAddress";
            this.edP2PAddress.Size = new System.Drawing.Size(250, 20);
            this.edP2PAddress.TabIndex = 12;
            // 
            // lblResetCounterBehaviour
            // 
            this.lblResetCounterBehaviour.Location = new System.Drawing.Point(10, 362);
            this.lblResetCounterBehaviour.Name = "lblResetCounterBehaviour";
            this.lblResetCounterBehaviour.Size = new System.Drawing.Size(130, 26);
            this.lblResetCounterBehaviour.Text = "Reset bill/receipt counter";
            // 
            // cbResetCounterBehaviour
            // 
            this.cbResetCounterBehaviour.ComboFillSql = null;
            this.cbResetCounterBehaviour.DbController = this.dbController;
            this.cbResetCounterBehaviour.DbFieldName = "BILLRCPT_RESTART_NUMBER_MODE";
            this.cbResetCounterBehaviour.LabelControl = this.lblResetCounterBehaviour;
            this.cbResetCounterBehaviour.Location = new System.Drawing.Point(145, 365);
            this.cbResetCounterBehaviour.Name = "cbResetCounterBehaviour";
            this.cbResetCounterBehaviour.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("On bookkeeping date change or last number reached", 0, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("On last number reached", 1, -1)});
            this.cbResetCounterBehaviour.Size = new System.Drawing.Size(400, 20);
            this.cbResetCounterBehaviour.TabIndex = 13;
            // 
            // lblVisibilityCriteriaSearch
            // 
            this.lblVisibilityCriteriaSearch.Location = new System.Drawing.Point(10, 392);
            this.lblVisibilityCriteriaSearch.Name = "lblVisibilityCriteriaSearch";
            this.lblVisibilityCriteriaSearch.Size = new System.Drawing.Size(130, 26);
            this.lblVisibilityCriteriaSearch.Text = "Search by visibility";
            // 
            // cbVisibilityCriteriaSearch
            // 
            this.cbVisibilityCriteriaSearch.ComboFillSql = new string[] {
        "SELECT id, code, description",
        "FROM visibility_criteria",
        "WHERE 1=1",
        "!!VisibilityTableFilter",
        "ORDER BY code"};
            this.cbVisibilityCriteriaSearch.DbController = this.dbController;
            this.cbVisibilityCriteriaSearch.LabelControl = this.lblVisibilityCriteriaSearch;
            this.cbVisibilityCriteriaSearch.Location = new System.Drawing.Point(145, 395);
            this.cbVisibilityCriteriaSearch.Name = "cbVisibilityCriteriaSearch";
            this.cbVisibilityCriteriaSearch.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbVisibilityCriteriaSearch.Size = new System.Drawing.Size(250, 20);
            this.cbVisibilityCriteriaSearch.TabIndex = 14;
            // 
            // grpSecurityStatus
            // 
            this.grpSecurityStatus.Controls.Add(this.lblSecurityStatus);
            this.grpSecurityStatus.Controls.Add(this.edGracePeriodLimit);
            this.grpSecurityStatus.Location = new System.Drawing.Point(10, 430);
            this.grpSecurityStatus.Name = "grpSecurityStatus";
            this.grpSecurityStatus.Size = new System.Drawing.Size(535, 70);
            this.grpSecurityStatus.TabIndex = 15;
            this.grpSecurityStatus.Text = "Security status";
            // 
            // lblSecurityStatus
            // 
            this.lblSecurityStatus.Location = new System.Drawing.Point(6, 30);
            this.lblSecurityStatus.Name = "lblSecurityStatus";
            this.lblSecurityStatus.Size = new System.Drawing.Size(300, 26);
            // 
            // edGracePeriodLimit
            // 
            this.edGracePeriodLimit.Location = new System.Drawing.Point(315, 33);
            this.edGracePeriodLimit.Name = "edGracePeriodLimit";
            this.edGracePeriodLimit.Properties.ReadOnly = true;
            this.edGracePeriodLimit.Size = new System.Drawing.Size(200, 20);
            this.edGracePeriodLimit.TabIndex = 1;
            // 
            // tabTableService
            // 
            this.tabTableService.Controls.Add(this.lblDefaultGuestsNum);
            this.tabTableService.Controls.Add(this.edDefaultGuestsNum);
            this.tabTableService.Controls.Add(this.chkShowArticlesNumber);
            this.tabTableService.Controls.Add(this.chkShowCourseOrder);
            this.tabTableService.Controls.Add(this.lblHallWarning);
            this.tabTableService.Controls.Add(this.grdTillHalls);
            this.tabTableService.Name = "tabTableService";
            this.tabTableService.Size = new System.Drawing.Size(674, 526);
            this.tabTableService.Text = "Table service";
            // 
            // lblDefaultGuestsNum
            // 
            this.lblDefaultGuestsNum.Location = new System.Drawing.Point(10, 12);
            this.lblDefaultGuestsNum.Name = "lblDefaultGuestsNum";
            this.lblDefaultGuestsNum.Size = new System.Drawing.Size(180, 26);
            this.lblDefaultGuestsNum.Text = "Default number of guests";
            // 
            // edDefaultGuestsNum
            // 
            this.edDefaultGuestsNum.DbController = this.dbController;
            this.edDefaultGuestsNum.DbFieldName = "DEFAULT_GUESTS_NUM";
            this.edDefaultGuestsNum.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Integer;
            this.edDefaultGuestsNum.LabelControl = this.lblDefaultGuestsNum;
            this.edDefaultGuestsNum.Location = new System.Drawing.Point(195, 15);
            this.edDefaultGuestsNum.Name = "edDefaultGuestsNum";
            this.edDefaultGuestsNum.Size = new System.Drawing.Size(60, 20);
            this.edDefaultGuestsNum.TabIndex = 0;
            // 
            // chkShowArticlesNumber
            // 
            this.chkShowArticlesNumber.DbController = this.dbController;
            this.chkShowArticlesNumber.DbFieldName = "SHOW_ARTICLES_NUMBER";
            this.chkShowArticlesNumber.Location = new System.Drawing.Point(10, 42);
            this.chkShowArticlesNumber.Name = "chkShowArticlesNumber";
            this.chkShowArticlesNumber.Properties.Caption = "Show articles number";
            this.chkShowArticlesNumber.Size = new System.Drawing.Size(300, 19);
            this.chkShowArticlesNumber.TabIndex = 1;
            this.chkShowArticlesNumber.CheckedChanged += new System.EventHandler(this.chkShowArticlesNumber_CheckedChanged);
            // 
            // chkShowCourseOrder
            // 
            this.chkShowCourseOrder.DbController = this.dbController;
            this.chkShowCourseOrder.DbFieldName = "SHOW_COURSE_ORDER";
            this.chkShowCourseOrder.Location = new System.Drawing.Point(10, 67);
            this.chkShowCourseOrder.Name = "chkShowCourseOrder";
            this.chkShowCourseOrder.Properties.Caption = "Show course order";
            this.chkShowCourseOrder.Size = new System.Drawing.Size(300, 19);
            this.chkShowCourseOrder.TabIndex = 2;
            this.chkShowCourseOrder.CheckedChanged += new System.EventHandler(this.chkShowCourseOrder_CheckedChanged);
            // 
            // lblHallWarning
            // 
            this.lblHallWarning.Appearance.ForeColor = System.Drawing.Color.Red;
            this.lblHallWarning.Location = new System.Drawing.Point(10, 95);
            this.lblHallWarning.Name = "lblHallWarning";
            this.lblHallWarning.Size = new System.Drawing.Size(500, 20);
            this.lblHallWarning.Text = "Save the till to define its halls";
            // 
            // grdTillHalls
            // 
            this.grdTillHalls.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("HALL_ID", "Hall", new string[] {
                        "SELECT id, CAST(code AS VARCHAR(20)) || \' \' || description",
                        "FROM restaurant_halls",
                        "WHERE 1=1",
                        "!!TillHallsFilter",
                        "ORDER BY code"}),
            new QUAVORIX.Admin.Components.GridColumnData("USED", "Used", null, QUAVORIX.Admin.Components.DbSearchMode.None, new QUAVORIX.Admin.Components.ComboItem[] {
                        new QUAVORIX.Admin.Components.ComboItem(0, "Not used"),
                        new QUAVORIX.Admin.Components.ComboItem(1, "Used"),
                        new QUAVORIX.Admin.Components.ComboItem(2, "Default")})});
            this.grdTillHalls.DbController = this.dbController;
            this.grdTillHalls.DbTableName = "TILL_HALLS";
            this.grdTillHalls.ForeignKeyField = "TILL_ID";
            this.grdTillHalls.Location = new System.Drawing.Point(10, 120);
            this.grdTillHalls.MainView = this.vwTillHalls;
            this.grdTillHalls.Name = "grdTillHalls";
            this.grdTillHalls.Size = new System.Drawing.Size(650, 395);
            this.grdTillHalls.TabIndex = 3;
            this.grdTillHalls.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwTillHalls});
            // 
            // vwTillHalls
            // 
            this.vwTillHalls.GridControl = this.grdTillHalls;
            this.vwTillHalls.Name = "vwTillHalls";
            this.vwTillHalls.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwTillHalls.OptionsView.ShowGroupPanel = false;
            // 
            // tabTemplateScheduling
            // 
            this.tabTemplateScheduling.Controls.Add(this.grdTillTemplateScheduling);
            this.tabTemplateScheduling.Name = "tabTemplateScheduling";
            this.tabTemplateScheduling.Size = new System.Drawing.Size(674, 526);
            this.tabTemplateScheduling.Text = "Template scheduling";
            // 
            // grdTillTemplateScheduling
            // 
            this.grdTillTemplateScheduling.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("TILL_TEMPLATE_ID", "Till template", new string[] {
                        "SELECT id, CAST(code AS VARCHAR(20)) || \' \' || description",
                        "FROM till_templates",
                        "WHERE 1=1",
                        "!!TillTemplateFilter",
                        "ORDER BY code"}),
            new QUAVORIX.Admin.Components.GridColumnData("TILL_LAYER_NUM", "Layer"),
            new QUAVORIX.Admin.Components.GridColumnData("DAY_OF_WEEK", "Day of week", null, QUAVORIX.Admin.Components.DbSearchMode.None, new QUAVORIX.Admin.Components.ComboItem[] {
                        new QUAVORIX.Admin.Components.ComboItem(10, "All days"),
                        new QUAVORIX.Admin.Components.ComboItem(1, "Monday"),
                        new QUAVORIX.Admin.Components.ComboItem(2, "Tuesday"),
                        new QUAVORIX.Admin.Components.ComboItem(3, "Wednesday"),
                        new QUAVORIX.Admin.Components.ComboItem(4, "Thursday"),
                        new QUAVORIX.Admin.Components.ComboItem(5, "Friday"),
                        new QUAVORIX.Admin.Components.ComboItem(6, "Saturday"),
                        new QUAVORIX.Admin.Components.ComboItem(0, "Sunday")}),
            new QUAVORIX.Admin.Components.GridColumnData("VALID_FROM", "Valid from", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.Date, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("VALID_TO", "Valid to", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.Date, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("START_TIME", "Start time", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.DateTime, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("END_TIME", "End time", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.DateTime, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdTillTemplateScheduling.DbController = this.dbController;
            this.grdTillTemplateScheduling.DbTableName = "TILL_TEMPLATE_SCHEDULING";
            this.grdTillTemplateScheduling.ForeignKeyField = "TILL_ID";
            this.grdTillTemplateScheduling.Location = new System.Drawing.Point(10, 10);
            this.grdTillTemplateScheduling.MainView = this.vwTillTemplateScheduling;
            this.grdTillTemplateScheduling.Name = "grdTillTemplateScheduling";
            this.grdTillTemplateScheduling.Size = new System.Drawing.Size(650, 505);
            this.grdTillTemplateScheduling.TabIndex = 0;
            this.grdTillTemplateScheduling.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwTillTemplateScheduling});
            // 
            // vwTillTemplateScheduling
            // 
            this.vwTillTemplateScheduling.GridControl = this.grdTillTemplateScheduling;
            this.vwTillTemplateScheduling.Name = "vwTillTemplateScheduling";
            this.vwTillTemplateScheduling.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwTillTemplateScheduling.OptionsView.ShowGroupPanel = false;
            this.vwTillTemplateScheduling.InitNewRow += new DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler(this.vwTillTemplateScheduling_InitNewRow);
            this.vwTillTemplateScheduling.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.ViewTillTemplateScheduling_CellValueChanged);
            this.vwTillTemplateScheduling.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.ViewTillTemplateScheduling_CustomRowCellEdit);
            // 
            // tabTillActions
            // 
            this.tabTillActions.Controls.Add(this.grdTillActions);
            this.tabTillActions.Name = "tabTillActions";
            this.tabTillActions.Size = new System.Drawing.Size(674, 526);
            this.tabTillActions.Text = "Till actions";
            // 
            // grdTillActions
            // 
            this.grdTillActions.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("TILL_ACTION", "Action", null, QUAVORIX.Admin.Components.DbSearchMode.None, new QUAVORIX.Admin.Components.ComboItem[] {
                        new QUAVORIX.Admin.Components.ComboItem(1, "After login"),
                        new QUAVORIX.Admin.Components.ComboItem(2, "After logout"),
                        new QUAVORIX.Admin.Components.ComboItem(3, "After primary shift closing"),
                        new QUAVORIX.Admin.Components.ComboItem(4, "After secondary shift closing"),
                        new QUAVORIX.Admin.Components.ComboItem(5, "Before shutdown"),
                        new QUAVORIX.Admin.Components.ComboItem(6, "Before activating Peer2Peer")}),
            new QUAVORIX.Admin.Components.GridColumnData("ACTION_FUNCTION", "Function", null, QUAVORIX.Admin.Components.DbSearchMode.None, new QUAVORIX.Admin.Components.ComboItem[] {
                        new QUAVORIX.Admin.Components.ComboItem(1, "Disconnect from database"),
                        new QUAVORIX.Admin.Components.ComboItem(2, "Connect to database"),
                        new QUAVORIX.Admin.Components.ComboItem(3, "Shutdown"),
                        new QUAVORIX.Admin.Components.ComboItem(4, "Reboot"),
                        new QUAVORIX.Admin.Components.ComboItem(5, "Reload local database"),
                        new QUAVORIX.Admin.Components.ComboItem(6, "Copy journal files on database"),
                        new QUAVORIX.Admin.Components.ComboItem(7, "Copy traces files on database"),
                        new QUAVORIX.Admin.Components.ComboItem(8, "Send transactions to database"),
                        new QUAVORIX.Admin.Components.ComboItem(9, "Delete local shifts")})});
            this.grdTillActions.DbController = this.dbController;
            this.grdTillActions.DbTableName = "TILL_ACTIONS";
            this.grdTillActions.ForeignKeyField = "TILL_ID";
            this.grdTillActions.Location = new System.Drawing.Point(10, 10);
            this.grdTillActions.MainView = this.vwTillActions;
            this.grdTillActions.Name = "grdTillActions";
            this.grdTillActions.Size = new System.Drawing.Size(650, 505);
            this.grdTillActions.TabIndex = 0;
            this.grdTillActions.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwTillActions});
            // 
            // vwTillActions
            // 
            this.vwTillActions.GridControl = this.grdTillActions;
            this.vwTillActions.Name = "vwTillActions";
            this.vwTillActions.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwTillActions.OptionsView.ShowGroupPanel = false;
            // 
            // tabPrinters
            // 
            this.tabPrinters.Controls.Add(this.lblProdCenterOverrides);
            this.tabPrinters.Controls.Add(this.grdProdCenterOverrides);
            this.tabPrinters.Controls.Add(this.lblSharedPrinterOverrides);
            this.tabPrinters.Controls.Add(this.grdSharedPrinterOverrides);
            this.tabPrinters.Controls.Add(this.lblExtraPrinters);
            this.tabPrinters.Controls.Add(this.grdExtraPrinters);
            this.tabPrinters.Name = "tabPrinters";
            this.tabPrinters.Size = new System.Drawing.Size(674, 526);
            this.tabPrinters.Text = "Printers";
            // 
            // lblProdCenterOverrides
            // 
            this.lblProdCenterOverrides.Location = new System.Drawing.Point(10, 5);
            this.lblProdCenterOverrides.Name = "lblProdCenterOverrides";
            this.lblProdCenterOverrides.Size = new System.Drawing.Size(400, 20);
            this.lblProdCenterOverrides.Text = "Production center overrides";
            // 
            // grdProdCenterOverrides
            // 
            this.grdProdCenterOverrides.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("FROM_PROD_CENTER_ID", "From production center", new string[] {
                        "SELECT id, CAST(code AS VARCHAR(20)) || \' \' || description",
                        "FROM production_centers",
                        "ORDER BY code"}),
            new QUAVORIX.Admin.Components.GridColumnData("TO_PROD_CENTER_ID", "To production center", new string[] {
                        "SELECT id, CAST(code AS VARCHAR(20)) || \' \' || description",
                        "FROM production_centers",
                        "ORDER BY code"})});
            this.grdProdCenterOverrides.DbController = this.dbController;
            this.grdProdCenterOverrides.DbTableName = "TILL_PRODCENTER_OVERRIDES";
            this.grdProdCenterOverrides.ForeignKeyField = "TILL_ID";
            this.grdProdCenterOverrides.Location = new System.Drawing.Point(10, 25);
            this.grdProdCenterOverrides.MainView = this.vwProdCenterOverrides;
            this.grdProdCenterOverrides.Name = "grdProdCenterOverrides";
            this.grdProdCenterOverrides.Size = new System.Drawing.Size(650, 145);
            this.grdProdCenterOverrides.TabIndex = 0;
            this.grdProdCenterOverrides.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwProdCenterOverrides});
            // 
            // vwProdCenterOverrides
            // 
            this.vwProdCenterOverrides.GridControl = this.grdProdCenterOverrides;
            this.vwProdCenterOverrides.Name = "vwProdCenterOverrides";
            this.vwProdCenterOverrides.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwProdCenterOverrides.OptionsView.ShowGroupPanel = false;
            // 
            // lblSharedPrinterOverrides
            // 
            this.lblSharedPrinterOverrides.Location = new System.Drawing.Point(10, 175);
            this.lblSharedPrinterOverrides.Name = "lblSharedPrinterOverrides";
            this.lblSharedPrinterOverrides.Size = new System.Drawing.Size(400, 20);
            this.lblSharedPrinterOverrides.Text = "Shared printer overrides";
            // 
            // grdSharedPrinterOverrides
            // 
            this.grdSharedPrinterOverrides.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("FROM_SHARED_PRINTER_ID", "From shared printer", new string[] {
                        "SELECT id, CAST(code AS VARCHAR(20)) || \' \' || description",
                        "FROM shared_printers",
                        "ORDER BY code"}),
            new QUAVORIX.Admin.Components.GridColumnData("TO_SHARED_PRINTER_ID", "To shared printer", new string[] {
                        "SELECT id, CAST(code AS VARCHAR(20)) || \' \' || description",
                        "FROM shared_printers",
                        "ORDER BY code"})});
            this.grdSharedPrinterOverrides.DbController = this.dbController;
            this.grdSharedPrinterOverrides.DbTableName = "SHARED_PRINTER_OVERRIDES";
            this.grdSharedPrinterOverrides.ForeignKeyField = "TILL_ID";
            this.grdSharedPrinterOverrides.Location = new System.Drawing.Point(10, 195);
            this.grdSharedPrinterOverrides.MainView = this.vwSharedPrinterOverrides;
            this.grdSharedPrinterOverrides.Name = "grdSharedPrinterOverrides";
            this.grdSharedPrinterOverrides.Size = new System.Drawing.Size(650, 145);
            this.grdSharedPrinterOverrides.TabIndex = 1;
            this.grdSharedPrinterOverrides.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwSharedPrinterOverrides});
            // 
            // vwSharedPrinterOverrides
            // 
            this.vwSharedPrinterOverrides.GridControl = this.grdSharedPrinterOverrides;
            this.vwSharedPrinterOverrides.Name = "vwSharedPrinterOverrides";
            this.vwSharedPrinterOverrides.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwSharedPrinterOverrides.OptionsView.ShowGroupPanel = false;
            // 
            // lblExtraPrinters
            // 
            this.lblExtraPrinters.Location = new System.Drawing.Point(10, 345);
            this.lblExtraPrinters.Name = "lblExtraPrinters";
            this.lblExtraPrinters.Size = new System.Drawing.Size(400, 20);
            this.lblExtraPrinters.Text = "Extra printers";
            // 
            // grdExtraPrinters
            // 
            this.grdExtraPrinters.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("SHARED_PRINTER_ID", "Shared printer", new string[] {
                        "SELECT id, CAST(code AS VARCHAR(20)) || \' \' || description",
                        "FROM shared_printers",
                        "ORDER BY code"}),
            new QUAVORIX.Admin.Components.GridColumnData("PRINTER_MODEL", "Printer model")});
            this.grdExtraPrinters.DbController = this.dbController;
            this.grdExtraPrinters.DbTableName = "TILL_EXTRA_PRINTERS";
            this.grdExtraPrinters.ForeignKeyField = "TILL_ID";
            this.grdExtraPrinters.Location = new System.Drawing.Point(10, 365);
            this.grdExtraPrinters.MainView = this.vwExtraPrinters;
            this.grdExtraPrinters.Name = "grdExtraPrinters";
            this.grdExtraPrinters.Size = new System.Drawing.Size(650, 150);
            this.grdExtraPrinters.TabIndex = 2;
            this.grdExtraPrinters.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwExtraPrinters});
            // 
            // vwExtraPrinters
            // 
            this.vwExtraPrinters.GridControl = this.grdExtraPrinters;
            this.vwExtraPrinters.Name = "vwExtraPrinters";
            this.vwExtraPrinters.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwExtraPrinters.OptionsView.ShowGroupPanel = false;
            // 
            // tabPaymentPrintouts
            // 
            this.tabPaymentPrintouts.Controls.Add(this.grdPrinterOverrides);
            this.tabPaymentPrintouts.Controls.Add(this.lblPayAtTableCreditPayment);
            this.tabPaymentPrintouts.Controls.Add(this.cbPayAtTableCreditPayment);
            this.tabPaymentPrintouts.Controls.Add(this.lblPayAtTableCashPayment);
            this.tabPaymentPrintouts.Controls.Add(this.cbPayAtTableCashPayment);
            this.tabPaymentPrintouts.Name = "tabPaymentPrintouts";
            this.tabPaymentPrintouts.Size = new System.Drawing.Size(674, 526);
            this.tabPaymentPrintouts.Text = "Payments";
            // 
            // the payments of pay at table (tills.pat_credit_payment_id, pat_cash_payment_id)
            // 
            this.lblPayAtTableCreditPayment.Location = new System.Drawing.Point(10, 10);
            this.lblPayAtTableCreditPayment.Name = "lblPayAtTableCreditPayment";
            this.lblPayAtTableCreditPayment.Size = new System.Drawing.Size(200, 20);
            this.lblPayAtTableCreditPayment.Text = "Pay at table credit payment";
            this.cbPayAtTableCreditPayment.DbController = this.dbController;
            this.cbPayAtTableCreditPayment.DbFieldName = "PAT_CREDIT_PAYMENT_ID";
            this.cbPayAtTableCreditPayment.LabelControl = this.lblPayAtTableCreditPayment;
            this.cbPayAtTableCreditPayment.ComboFillSql = new string[] { "SELECT id, CAST(code AS VARCHAR(30)) || \' \' || description", "FROM payments", "WHERE payment_type = 3", "ORDER BY code" };
            this.cbPayAtTableCreditPayment.Location = new System.Drawing.Point(220, 10);
            this.cbPayAtTableCreditPayment.Name = "cbPayAtTableCreditPayment";
            this.cbPayAtTableCreditPayment.Size = new System.Drawing.Size(260, 20);
            this.lblPayAtTableCashPayment.Location = new System.Drawing.Point(10, 35);
            this.lblPayAtTableCashPayment.Name = "lblPayAtTableCashPayment";
            this.lblPayAtTableCashPayment.Size = new System.Drawing.Size(200, 20);
            this.lblPayAtTableCashPayment.Text = "Pay at table cash payment";
            this.cbPayAtTableCashPayment.DbController = this.dbController;
            this.cbPayAtTableCashPayment.DbFieldName = "PAT_CASH_PAYMENT_ID";
            this.cbPayAtTableCashPayment.LabelControl = this.lblPayAtTableCashPayment;
            this.cbPayAtTableCashPayment.ComboFillSql = new string[] { "SELECT id, CAST(code AS VARCHAR(30)) || \' \' || description", "FROM payments", "WHERE payment_type = 1", "ORDER BY code" };
            this.cbPayAtTableCashPayment.Location = new System.Drawing.Point(220, 35);
            this.cbPayAtTableCashPayment.Name = "cbPayAtTableCashPayment";
            this.cbPayAtTableCashPayment.Size = new System.Drawing.Size(260, 20);
            // 
            // grdPrinterOverrides: the printout of a payment on this till (till_pay_printer_overrides)
            // 
            this.grdPrinterOverrides.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("PAYMENT_ID", "Payment", new string[] {
                        "SELECT id, CAST(code AS VARCHAR(20)) || \' \' || description",
                        "FROM payments",
                        "ORDER BY code"}),
            new QUAVORIX.Admin.Components.GridColumnData("PRINTOUT_TYPE", "Printout", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.List, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdPrinterOverrides.DbColumns["PRINTOUT_TYPE"].FillListBox<QUAVORIX.Core.DataClasses.DbPayment.PrintoutType>();
            this.grdPrinterOverrides.DbController = this.dbController;
            this.grdPrinterOverrides.DbTableName = "TILL_PAY_PRINTER_OVERRIDES";
            this.grdPrinterOverrides.Location = new System.Drawing.Point(10, 65);
            this.grdPrinterOverrides.Size = new System.Drawing.Size(650, 450);
            this.grdPrinterOverrides.ForeignKeyField = "TILL_ID";
            this.grdPrinterOverrides.MainView = this.vwPrinterOverrides;
            this.grdPrinterOverrides.Name = "grdPrinterOverrides";
            this.grdPrinterOverrides.TabIndex = 0;
            this.grdPrinterOverrides.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwPrinterOverrides});
            // 
            // vwPrinterOverrides
            // 
            this.vwPrinterOverrides.GridControl = this.grdPrinterOverrides;
            this.vwPrinterOverrides.Name = "vwPrinterOverrides";
            this.vwPrinterOverrides.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwPrinterOverrides.OptionsView.ShowGroupPanel = false;
            // 
            // tabQRCode
            // 
            this.tabQRCode.Controls.Add(this.lblQRCodeConnectionString);
            this.tabQRCode.Controls.Add(this.edQRCodeConnectionString);
            this.tabQRCode.Controls.Add(this.lblQRCodeComputerName);
            this.tabQRCode.Controls.Add(this.edQRCodeComputerName);
            this.tabQRCode.Controls.Add(this.chkQRCodeApplyNetParam);
            this.tabQRCode.Controls.Add(this.lblQRCodeIPAddress);
            this.tabQRCode.Controls.Add(this.edQRCodeIPAddress);
            this.tabQRCode.Controls.Add(this.lblQRCodeSubnetMask);
            this.tabQRCode.Controls.Add(this.edQRCodeSubnetMask);
            this.tabQRCode.Controls.Add(this.lblQRCodeDefaultGateway);
            this.tabQRCode.Controls.Add(this.edQRCodeDefaultGateway);
            this.tabQRCode.Controls.Add(this.lblPreferredQRCodeDNSServer);
            this.tabQRCode.Controls.Add(this.edPreferredQRCodeDNSServer);
            this.tabQRCode.Controls.Add(this.lblAlternateQRCodeDNSServer);
            this.tabQRCode.Controls.Add(this.edAlternateQRCodeDNSServer);
            this.tabQRCode.Controls.Add(this.lblP2PSettings);
            this.tabQRCode.Controls.Add(this.edP2PSettings);
            this.tabQRCode.Controls.Add(this.lblStartupLanguage);
            this.tabQRCode.Controls.Add(this.cbStartupLanguage);
            this.tabQRCode.Controls.Add(this.btnGenerateQRCode);
            this.tabQRCode.Controls.Add(this.btnClearImage);
            this.tabQRCode.Controls.Add(this.btCopyToClipboard);
            this.tabQRCode.Controls.Add(this.pbQRCodeImage);
            this.tabQRCode.Controls.Add(this.edQRCodeString);
            this.tabQRCode.Name = "tabQRCode";
            this.tabQRCode.Size = new System.Drawing.Size(674, 526);
            this.tabQRCode.Text = "Setup QRCode";
            // 
            // lblQRCodeConnectionString
            // 
            this.lblQRCodeConnectionString.Location = new System.Drawing.Point(10, 12);
            this.lblQRCodeConnectionString.Name = "lblQRCodeConnectionString";
            this.lblQRCodeConnectionString.Size = new System.Drawing.Size(150, 26);
            this.lblQRCodeConnectionString.Text = "Connection string";
            // 
            // edQRCodeConnectionString
            // 
            this.edQRCodeConnectionString.DbController = this.dbController;
            this.edQRCodeConnectionString.DbFieldName = "QRCODE_CONNECTION_STRING";
            this.edQRCodeConnectionString.LabelControl = this.lblQRCodeConnectionString;
            this.edQRCodeConnectionString.Location = new System.Drawing.Point(165, 15);
            this.edQRCodeConnectionString.Name = "edQRCodeConnectionString";
            this.edQRCodeConnectionString.Size = new System.Drawing.Size(495, 20);
            this.edQRCodeConnectionString.TabIndex = 0;
            // 
            // lblQRCodeComputerName
            // 
            this.lblQRCodeComputerName.Location = new System.Drawing.Point(10, 42);
            this.lblQRCodeComputerName.Name = "lblQRCodeComputerName";
            this.lblQRCodeComputerName.Size = new System.Drawing.Size(150, 26);
            this.lblQRCodeComputerName.Text = "Computer name";
            // 
            // edQRCodeComputerName
            // 
            this.edQRCodeComputerName.DbController = this.dbController;
            this.edQRCodeComputerName.DbFieldName = "QRCODE_COMPUTER_NAME";
            this.edQRCodeComputerName.LabelControl = this.lblQRCodeComputerName;
            this.edQRCodeComputerName.Location = new System.Drawing.Point(165, 45);
            this.edQRCodeComputerName.Name = "edQRCodeComputerName";
            this.edQRCodeComputerName.Size = new System.Drawing.Size(200, 20);
            this.edQRCodeComputerName.TabIndex = 1;
            // 
            // chkQRCodeApplyNetParam
            // 
            this.chkQRCodeApplyNetParam.DbController = this.dbController;
            this.chkQRCodeApplyNetParam.DbFieldName = "QRCODE_APPLY_NETWORK_PARAM";
            this.chkQRCodeApplyNetParam.Location = new System.Drawing.Point(10, 72);
            this.chkQRCodeApplyNetParam.Name = "chkQRCodeApplyNetParam";
            this.chkQRCodeApplyNetParam.Properties.Caption = "Apply network parameters";
            this.chkQRCodeApplyNetParam.Size = new System.Drawing.Size(300, 19);
            this.chkQRCodeApplyNetParam.TabIndex = 2;
            this.chkQRCodeApplyNetParam.CheckStateChanged += new System.EventHandler(this.chkQRCodeApplyNetParam_CheckStateChanged);
            // 
            // lblQRCodeIPAddress
            // 
            this.lblQRCodeIPAddress.Location = new System.Drawing.Point(10, 97);
            this.lblQRCodeIPAddress.Name = "lblQRCodeIPAddress";
            this.lblQRCodeIPAddress.Size = new System.Drawing.Size(150, 26);
            this.lblQRCodeIPAddress.Text = "IP address";
            // 
            // edQRCodeIPAddress
            // 
            this.edQRCodeIPAddress.DbController = this.dbController;
            this.edQRCodeIPAddress.DbFieldName = "QRCODE_IP_ADDRESS";
            this.edQRCodeIPAddress.Enabled = false;
            this.edQRCodeIPAddress.LabelControl = this.lblQRCodeIPAddress;
            this.edQRCodeIPAddress.Location = new System.Drawing.Point(165, 100);
            this.edQRCodeIPAddress.Name = "edQRCodeIPAddress";
            this.edQRCodeIPAddress.Size = new System.Drawing.Size(200, 20);
            this.edQRCodeIPAddress.TabIndex = 3;
            // 
            // lblQRCodeSubnetMask
            // 
            this.lblQRCodeSubnetMask.Location = new System.Drawing.Point(10, 127);
            this.lblQRCodeSubnetMask.Name = "lblQRCodeSubnetMask";
            this.lblQRCodeSubnetMask.Size = new System.Drawing.Size(150, 26);
            this.lblQRCodeSubnetMask.Text = "Subnet mask";
            // 
            // edQRCodeSubnetMask
            // 
            this.edQRCodeSubnetMask.DbController = this.dbController;
            this.edQRCodeSubnetMask.DbFieldName = "QRCODE_SUBNET_MASK";
            this.edQRCodeSubnetMask.Enabled = false;
            this.edQRCodeSubnetMask.LabelControl = this.lblQRCodeSubnetMask;
            this.edQRCodeSubnetMask.Location = new System.Drawing.Point(165, 130);
            this.edQRCodeSubnetMask.Name = "edQRCodeSubnetMask";
            this.edQRCodeSubnetMask.Size = new System.Drawing.Size(200, 20);
            this.edQRCodeSubnetMask.TabIndex = 4;
            // 
            // lblQRCodeDefaultGateway
            // 
            this.lblQRCodeDefaultGateway.Location = new System.Drawing.Point(10, 157);
            this.lblQRCodeDefaultGateway.Name = "lblQRCodeDefaultGateway";
            this.lblQRCodeDefaultGateway.Size = new System.Drawing.Size(150, 26);
            this.lblQRCodeDefaultGateway.Text = "Default gateway";
            // 
            // edQRCodeDefaultGateway
            // 
            this.edQRCodeDefaultGateway.DbController = this.dbController;
            this.edQRCodeDefaultGateway.DbFieldName = "QRCODE_DEFAULT_GATEWAY";
            this.edQRCodeDefaultGateway.Enabled = false;
            this.edQRCodeDefaultGateway.LabelControl = this.lblQRCodeDefaultGateway;
            this.edQRCodeDefaultGateway.Location = new System.Drawing.Point(165, 160);
            this.edQRCodeDefaultGateway.Name = "edQRCodeDefaultGateway";
            this.edQRCodeDefaultGateway.Size = new System.Drawing.Size(200, 20);
            this.edQRCodeDefaultGateway.TabIndex = 5;
            // 
            // lblPreferredQRCodeDNSServer
            // 
            this.lblPreferredQRCodeDNSServer.Location = new System.Drawing.Point(10, 187);
            this.lblPreferredQRCodeDNSServer.Name = "lblPreferredQRCodeDNSServer";
            this.lblPreferredQRCodeDNSServer.Size = new System.Drawing.Size(150, 26);
            this.lblPreferredQRCodeDNSServer.Text = "Preferred DNS server";
            // 
            // edPreferredQRCodeDNSServer
            // 
            this.edPreferredQRCodeDNSServer.DbController = this.dbController;
            this.edPreferredQRCodeDNSServer.DbFieldName = "QRCODE_DNS_SERVER";
            this.edPreferredQRCodeDNSServer.Enabled = false;
            this.edPreferredQRCodeDNSServer.LabelControl = this.lblPreferredQRCodeDNSServer;
            this.edPreferredQRCodeDNSServer.Location = new System.Drawing.Point(165, 190);
            this.edPreferredQRCodeDNSServer.Name = "edPreferredQRCodeDNSServer";
            this.edPreferredQRCodeDNSServer.Size = new System.Drawing.Size(200, 20);
            this.edPreferredQRCodeDNSServer.TabIndex = 6;
            // 
            // lblAlternateQRCodeDNSServer
            // 
            this.lblAlternateQRCodeDNSServer.Location = new System.Drawing.Point(10, 217);
            this.lblAlternateQRCodeDNSServer.Name = "lblAlternateQRCodeDNSServer";
            this.lblAlternateQRCodeDNSServer.Size = new System.Drawing.Size(150, 26);
            this.lblAlternateQRCodeDNSServer.Text = "Alternate DNS server";
            // 
            // edAlternateQRCodeDNSServer
            // 
            this.edAlternateQRCodeDNSServer.Enabled = false;
            this.edAlternateQRCodeDNSServer.Location = new System.Drawing.Point(165, 220);
            this.edAlternateQRCodeDNSServer.Name = "edAlternateQRCodeDNSServer";
            this.edAlternateQRCodeDNSServer.Size = new System.Drawing.Size(200, 20);
            this.edAlternateQRCodeDNSServer.TabIndex = 7;
            // 
            // lblP2PSettings
            // 
            this.lblP2PSettings.Location = new System.Drawing.Point(10, 247);
            this.lblP2PSettings.Name = "lblP2PSettings";
            this.lblP2PSettings.Size = new System.Drawing.Size(150, 26);
            this.lblP2PSettings.Text = "Peer2Peer settings";
            // 
            // edP2PSettings
            // 
            this.edP2PSettings.Enabled = false;
            this.edP2PSettings.Location = new System.Drawing.Point(165, 250);
            this.edP2PSettings.Name = "edP2PSettings";
            this.edP2PSettings.Size = new System.Drawing.Size(200, 20);
            this.edP2PSettings.TabIndex = 8;
            // 
            // lblStartupLanguage
            // 
            this.lblStartupLanguage.Location = new System.Drawing.Point(10, 277);
            this.lblStartupLanguage.Name = "lblStartupLanguage";
            this.lblStartupLanguage.Size = new System.Drawing.Size(150, 26);
            this.lblStartupLanguage.Text = "Startup language";
            // 
            // cbStartupLanguage
            // 
            this.cbStartupLanguage.Enabled = false;
            this.cbStartupLanguage.Location = new System.Drawing.Point(165, 280);
            this.cbStartupLanguage.Name = "cbStartupLanguage";
            this.cbStartupLanguage.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbStartupLanguage.Size = new System.Drawing.Size(200, 20);
            this.cbStartupLanguage.TabIndex = 9;
            // 
            // btnGenerateQRCode
            // 
            this.btnGenerateQRCode.Location = new System.Drawing.Point(10, 315);
            this.btnGenerateQRCode.Name = "btnGenerateQRCode";
            this.btnGenerateQRCode.Size = new System.Drawing.Size(115, 30);
            this.btnGenerateQRCode.TabIndex = 10;
            this.btnGenerateQRCode.Text = "Generate QRCode";
            this.btnGenerateQRCode.Click += new System.EventHandler(this.btnGenerateQRCode_Click);
            // 
            // btnClearImage
            // 
            this.btnClearImage.Location = new System.Drawing.Point(10, 350);
            this.btnClearImage.Name = "btnClearImage";
            this.btnClearImage.Size = new System.Drawing.Size(115, 30);
            this.btnClearImage.TabIndex = 11;
            this.btnClearImage.Text = "Clear";
            this.btnClearImage.Click += new System.EventHandler(this.btnClearImage_Click);
            // 
            // btCopyToClipboard
            // 
            this.btCopyToClipboard.Location = new System.Drawing.Point(10, 385);
            this.btCopyToClipboard.Name = "btCopyToClipboard";
            this.btCopyToClipboard.Size = new System.Drawing.Size(115, 30);
            this.btCopyToClipboard.TabIndex = 12;
            this.btCopyToClipboard.Text = "Copy to clipboard";
            this.btCopyToClipboard.Click += new System.EventHandler(this.btCopyToClipboard_Click);
            // 
            // pbQRCodeImage
            // 
            this.pbQRCodeImage.BackColor = System.Drawing.Color.White;
            this.pbQRCodeImage.Location = new System.Drawing.Point(135, 315);
            this.pbQRCodeImage.Name = "pbQRCodeImage";
            this.pbQRCodeImage.Size = new System.Drawing.Size(200, 200);
            this.pbQRCodeImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbQRCodeImage.TabIndex = 13;
            this.pbQRCodeImage.TabStop = false;
            // 
            // edQRCodeString
            // 
            this.edQRCodeString.DbController = this.dbController;
            this.edQRCodeString.DbFieldName = "LAST_QRCODE";
            this.edQRCodeString.Location = new System.Drawing.Point(345, 315);
            this.edQRCodeString.Name = "edQRCodeString";
            this.edQRCodeString.Properties.ReadOnly = true;
            this.edQRCodeString.Size = new System.Drawing.Size(315, 200);
            this.edQRCodeString.TabIndex = 14;
            // 
            // tabLicensedModules
            // 
            this.tabLicensedModules.Controls.Add(this.lmgTill);
            this.tabLicensedModules.Name = "tabLicensedModules";
            this.tabLicensedModules.Size = new System.Drawing.Size(674, 526);
            this.tabLicensedModules.Text = "Licensed modules";
            // 
            // lmgTill
            // 
            this.lmgTill.DbController = this.dbController;
            this.lmgTill.Location = new System.Drawing.Point(10, 10);
            this.lmgTill.MainView = this.gvLmgTill;
            this.lmgTill.Mode = QUAVORIX.Admin.LicensedModulesGrid.AssociationMode.Till;
            this.lmgTill.Name = "lmgTill";
            this.lmgTill.Size = new System.Drawing.Size(650, 505);
            this.lmgTill.TabIndex = 0;
            this.lmgTill.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvLmgTill});
            // 
            // gvLmgTill
            // 
            this.gvLmgTill.GridControl = this.lmgTill;
            this.gvLmgTill.Name = "gvLmgTill";
            this.gvLmgTill.OptionsBehavior.Editable = false;
            this.gvLmgTill.OptionsView.ShowGroupPanel = false;
            // 
            // btnKeyboardConfig
            // 
            this.btnKeyboardConfig.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnKeyboardConfig.Location = new System.Drawing.Point(545, 562);
            this.btnKeyboardConfig.Name = "btnKeyboardConfig";
            this.btnKeyboardConfig.Size = new System.Drawing.Size(125, 30);
            this.btnKeyboardConfig.TabIndex = 1;
            this.btnKeyboardConfig.Text = "Configure keyboard";
            this.btnKeyboardConfig.Click += new System.EventHandler(this.btnKeyboardConfig_Click);
            // 
            // btnCopyConfig
            // 
            this.btnCopyConfig.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCopyConfig.Location = new System.Drawing.Point(414, 562);
            this.btnCopyConfig.Name = "btnCopyConfig";
            this.btnCopyConfig.Size = new System.Drawing.Size(125, 30);
            this.btnCopyConfig.TabIndex = 2;
            this.btnCopyConfig.Text = "Copy configuration";
            this.btnCopyConfig.Click += new System.EventHandler(this.btnCopyConfig_Click);
            // 
            // btnShowTillIPAddresses
            // 
            this.btnShowTillIPAddresses.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnShowTillIPAddresses.Location = new System.Drawing.Point(283, 562);
            this.btnShowTillIPAddresses.Name = "btnShowTillIPAddresses";
            this.btnShowTillIPAddresses.Size = new System.Drawing.Size(125, 30);
            this.btnShowTillIPAddresses.TabIndex = 3;
            this.btnShowTillIPAddresses.Text = "Show IP addresses";
            this.btnShowTillIPAddresses.Click += new System.EventHandler(this.btnShowTillIPAddresses_Click);
            // 
            // btLocalConfiguration
            // 
            this.btLocalConfiguration.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btLocalConfiguration.Location = new System.Drawing.Point(152, 562);
            this.btLocalConfiguration.Name = "btLocalConfiguration";
            this.btLocalConfiguration.Size = new System.Drawing.Size(125, 30);
            this.btLocalConfiguration.TabIndex = 4;
            this.btLocalConfiguration.Text = "Local setup";
            this.btLocalConfiguration.Click += new System.EventHandler(this.btLocalConfiguration_Click);
            // 
            // riTillType
            // 
            this.riTillType.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Touchscreen (OLD)", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Vending machine", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Card loader", 3, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Handheld (OLD)", 4, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Kitchen monitor", 6, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Touchscreen", 7, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Handheld", 9, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Virtual till", 11, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Card info terminal", 12, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Self ordering", 13, -1)});
            this.riTillType.Name = "riTillType";
            // 
            // TillsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(985, 600);
            this.ListSize = 300;
            this.MenuText = "Tills";
            this.Name = "TillsForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Shops";
            this.RibbonPageName = "Shops";
            this.Text = "Tills definition";
            this.FillingSearchGrid += new QUAVORIX.Admin.Components.FormBase.FillSearchGridEvent(this.TillsForm_FillingSearchGrid);
            this.Load += new System.EventHandler(this.TillsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabMainDefinitions.ResumeLayout(false);
            this.tabTableService.ResumeLayout(false);
            this.tabTemplateScheduling.ResumeLayout(false);
            this.tabTillActions.ResumeLayout(false);
            this.tabPrinters.ResumeLayout(false);
            this.tabQRCode.ResumeLayout(false);
            this.tabLicensedModules.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpSecurityStatus)).EndInit();
            this.grpSecurityStatus.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdTillHalls)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwTillHalls)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdTillTemplateScheduling)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwTillTemplateScheduling)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdTillActions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwTillActions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdProdCenterOverrides)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwProdCenterOverrides)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdSharedPrinterOverrides)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwSharedPrinterOverrides)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdPrinterOverrides)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwPrinterOverrides)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdExtraPrinters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwExtraPrinters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbQRCodeImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lmgTill)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvLmgTill)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riTillType)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion

		private DevExpress.XtraTab.XtraTabControl tabControl;
		private DevExpress.XtraTab.XtraTabPage tabMainDefinitions;
		private DevExpress.XtraTab.XtraTabPage tabTableService;
		private DevExpress.XtraTab.XtraTabPage tabTemplateScheduling;
		private DevExpress.XtraTab.XtraTabPage tabTillActions;
		private DevExpress.XtraTab.XtraTabPage tabPrinters;
		private DevExpress.XtraTab.XtraTabPage tabQRCode;
		private DevExpress.XtraTab.XtraTabPage tabLicensedModules;
		protected QUAVORIXLabelControl lblCode;
		protected DbTextEdit edCode;
		protected QUAVORIXLabelControl lblDescription;
		protected DbTextEdit edDescription;
		protected QUAVORIXLabelControl lblShop;
		protected DbSearchComboBox cbShop;
		protected QUAVORIXLabelControl lblTillType;
		protected DbComboBox cbTillType;
		protected QUAVORIXLabelControl lblTillTemplate;
		protected DbComboBox cbTillTemplate;
		protected QUAVORIXLabelControl lblPluginSet;
		protected DbComboBox cbPluginSet;
		protected QUAVORIXLabelControl lblDefaultLayer;
		protected DbComboBox cbDefaultLayer;
		protected QUAVORIXLabelControl lblFastLogin;
		protected DbComboBox cbFastLogin;
		protected QUAVORIXLabelControl lblDefaultPricelevel;
		protected DbSearchComboBox cbDefaultPricelevel;
		protected DbCheckEdit chkForcePricelevel;
		protected DbCheckEdit chkSaveItemsPricelevel;
		protected QUAVORIXLabelControl lblP2PAddress;
		protected DbTextEdit edP2PAddress;
		protected QUAVORIXLabelControl lblResetCounterBehaviour;
		protected DbComboBox cbResetCounterBehaviour;
		protected QUAVORIXLabelControl lblVisibilityCriteriaSearch;
		protected DbSearchComboBox cbVisibilityCriteriaSearch;
		protected DevExpress.XtraEditors.GroupControl grpSecurityStatus;
		protected QUAVORIXLabelControl lblSecurityStatus;
		protected DevExpress.XtraEditors.TextEdit edGracePeriodLimit;
		protected QUAVORIXLabelControl lblDefaultGuestsNum;
		protected DbTextEdit edDefaultGuestsNum;
		protected DbCheckEdit chkShowArticlesNumber;
		protected DbCheckEdit chkShowCourseOrder;
		protected QUAVORIXLabelControl lblHallWarning;
		protected DbGrid grdTillHalls;
		protected DevExpress.XtraGrid.Views.Grid.GridView vwTillHalls;
		protected DbGrid grdTillTemplateScheduling;
		protected DevExpress.XtraGrid.Views.Grid.GridView vwTillTemplateScheduling;
		protected DbGrid grdTillActions;
		protected DevExpress.XtraGrid.Views.Grid.GridView vwTillActions;
		protected QUAVORIXLabelControl lblProdCenterOverrides;
		protected DbGrid grdProdCenterOverrides;
		protected DevExpress.XtraGrid.Views.Grid.GridView vwProdCenterOverrides;
		protected QUAVORIXLabelControl lblSharedPrinterOverrides;
		protected DbGrid grdSharedPrinterOverrides;
		protected DevExpress.XtraGrid.Views.Grid.GridView vwSharedPrinterOverrides;
		private DevExpress.XtraTab.XtraTabPage tabPaymentPrintouts;
		protected DbGrid grdPrinterOverrides;
		protected QUAVORIXLabelControl lblPayAtTableCreditPayment;
		protected DbComboBox cbPayAtTableCreditPayment;
		protected QUAVORIXLabelControl lblPayAtTableCashPayment;
		protected DbComboBox cbPayAtTableCashPayment;
		protected DevExpress.XtraGrid.Views.Grid.GridView vwPrinterOverrides;
		protected QUAVORIXLabelControl lblExtraPrinters;
		protected DbGrid grdExtraPrinters;
		protected DevExpress.XtraGrid.Views.Grid.GridView vwExtraPrinters;
		protected QUAVORIXLabelControl lblQRCodeConnectionString;
		protected DbTextEdit edQRCodeConnectionString;
		protected QUAVORIXLabelControl lblQRCodeComputerName;
		protected DbTextEdit edQRCodeComputerName;
		protected DbCheckEdit chkQRCodeApplyNetParam;
		protected QUAVORIXLabelControl lblQRCodeIPAddress;
		protected DbTextEdit edQRCodeIPAddress;
		protected QUAVORIXLabelControl lblQRCodeSubnetMask;
		protected DbTextEdit edQRCodeSubnetMask;
		protected QUAVORIXLabelControl lblQRCodeDefaultGateway;
		protected DbTextEdit edQRCodeDefaultGateway;
		protected QUAVORIXLabelControl lblPreferredQRCodeDNSServer;
		protected DbTextEdit edPreferredQRCodeDNSServer;
		protected QUAVORIXLabelControl lblAlternateQRCodeDNSServer;
		protected DevExpress.XtraEditors.TextEdit edAlternateQRCodeDNSServer;
		protected QUAVORIXLabelControl lblP2PSettings;
		protected DevExpress.XtraEditors.TextEdit edP2PSettings;
		protected QUAVORIXLabelControl lblStartupLanguage;
		protected DevExpress.XtraEditors.ComboBoxEdit cbStartupLanguage;
		protected System.Windows.Forms.PictureBox pbQRCodeImage;
		protected DbMemoEdit edQRCodeString;
		protected DevExpress.XtraEditors.SimpleButton btnGenerateQRCode;
		protected DevExpress.XtraEditors.SimpleButton btnClearImage;
		protected DevExpress.XtraEditors.SimpleButton btCopyToClipboard;
		protected LicensedModulesGrid lmgTill;
		protected DevExpress.XtraGrid.Views.Grid.GridView gvLmgTill;
		protected DevExpress.XtraEditors.SimpleButton btnKeyboardConfig;
		protected DevExpress.XtraEditors.SimpleButton btnCopyConfig;
		protected DevExpress.XtraEditors.SimpleButton btnShowTillIPAddresses;
		protected DevExpress.XtraEditors.SimpleButton btLocalConfiguration;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox riTillType;
	}
}
