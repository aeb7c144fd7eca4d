using QUAVORIX.Admin.Components;

namespace Plugin.Renranix.Admin
{
    partial class CustomizationsForm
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.TabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabPageShopRenranix = new DevExpress.XtraTab.XtraTabPage();
            this.btnDeleteSelectedRow = new DevExpress.XtraEditors.SimpleButton();
            this.tbSocketIOAuthPassword = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblRenranixSocketUserPwd = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.tbSocketIOAuthUsername = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblRenranixSocketUserName = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.gboxTillTokens = new QUAVORIX.Admin.Components.QUAVORIXGroupControl();
            this.btnRenranixShopWizard = new DevExpress.XtraEditors.SimpleButton();
            this.gridControlAssortments = new DevExpress.XtraGrid.GridControl();
            this.gridViewAssortments = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.lblRenranixShopAssortments = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblRenranixShopHalls = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.gridControlShopsHallToSync = new DevExpress.XtraGrid.GridControl();
            this.gridViewShopHallToSync = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.tabPageArticleRenranix = new DevExpress.XtraTab.XtraTabPage();
            this.gcAssortmentManagement = new QUAVORIX.Admin.Components.QUAVORIXGroupControl();
            this.cbRenranixArticleGroup = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblRenranixArticleGroup = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.btnRenranixArticleWizard = new DevExpress.XtraEditors.SimpleButton();
            this.gridControlArticleAssortment = new DevExpress.XtraGrid.GridControl();
            this.gridViewArticleAssortment = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.lblRenranixArticleTitle = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.tabPageTillRenranix = new DevExpress.XtraTab.XtraTabPage();
            this.tbRenranixWebSocketPasswd = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lbRenranixWebSocketPasswd = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.tbRenranixWebSocketUsername = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblRenranixWebSocketUser = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.dbRenranixCanOpenSocket = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.tabPageTransactionRenranix = new DevExpress.XtraTab.XtraTabPage();
            this.lblVoucherUsed = new DevExpress.XtraEditors.LabelControl();
            this.gridTransRenranixVouchers = new QUAVORIX.Admin.Components.DbGrid();
            this.gridViewTransRenranixVouchers = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.lblElencoOrders = new DevExpress.XtraEditors.LabelControl();
            this.gridTransSrookaOrders = new QUAVORIX.Admin.Components.DbGrid();
            this.gridViewTransRenranixOrders = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.lblElencoVouchersSell = new DevExpress.XtraEditors.LabelControl();
            this.gridSrookaVouchers = new QUAVORIX.Admin.Components.DbGrid();
            this.gridViewRenranixVouchers = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.tabPriceLevels = new DevExpress.XtraTab.XtraTabPage();
            this.dbGrid2 = new QUAVORIX.Admin.Components.DbGrid();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.grdDeliveryPartners = new QUAVORIX.Admin.Components.DbGrid();
            this.vwDeliveryPartners = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.cbRenranixDeliveryType = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblRenranixDelieryType = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbRenranixDeliveryPartner = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblRenranixDelieryPartner = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.dbChkIsOnLine = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.tabPagePromotionRenranix = new DevExpress.XtraTab.XtraTabPage();
            this.chkAddPromoOnRenranixOrder = new QUAVORIX.Admin.Components.DbCheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TabControl)).BeginInit();
            this.TabControl.SuspendLayout();
            this.tabPageShopRenranix.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbSocketIOAuthPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbSocketIOAuthUsername.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gboxTillTokens)).BeginInit();
            this.gboxTillTokens.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlAssortments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewAssortments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlShopsHallToSync)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewShopHallToSync)).BeginInit();
            this.tabPageArticleRenranix.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcAssortmentManagement)).BeginInit();
            this.gcAssortmentManagement.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbRenranixArticleGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlArticleAssortment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewArticleAssortment)).BeginInit();
            this.tabPageTillRenranix.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbRenranixWebSocketPasswd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbRenranixWebSocketUsername.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbRenranixCanOpenSocket.Properties)).BeginInit();
            this.tabPageTransactionRenranix.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridTransRenranixVouchers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewTransRenranixVouchers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridTransSrookaOrders)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewTransRenranixOrders)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridSrookaVouchers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewRenranixVouchers)).BeginInit();
            this.tabPriceLevels.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dbGrid2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDeliveryPartners)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwDeliveryPartners)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbRenranixDeliveryType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbRenranixDeliveryPartner.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbChkIsOnLine.Properties)).BeginInit();
            this.tabPagePromotionRenranix.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkAddPromoOnRenranixOrder.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.TabControl);
            this.pnlControls.Size = new System.Drawing.Size(816, 562);
            // 
            // TabControl
            // 
            this.TabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TabControl.Location = new System.Drawing.Point(5, 5);
            this.TabControl.Name = "TabControl";
            this.TabControl.SelectedTabPage = this.tabPageShopRenranix;
            this.TabControl.Size = new System.Drawing.Size(806, 552);
            this.TabControl.TabIndex = 0;
            this.TabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabPageShopRenranix,
            this.tabPageArticleRenranix,
            this.tabPageTillRenranix,
            this.tabPageTransactionRenranix,
            this.tabPriceLevels,
            this.tabPagePromotionRenranix});
            // 
            // tabPageShopRenranix
            // 
            this.tabPageShopRenranix.Controls.Add(this.btnDeleteSelectedRow);
            this.tabPageShopRenranix.Controls.Add(this.tbSocketIOAuthPassword);
            this.tabPageShopRenranix.Controls.Add(this.tbSocketIOAuthUsername);
            this.tabPageShopRenranix.Controls.Add(this.gboxTillTokens);
            this.tabPageShopRenranix.Controls.Add(this.lblRenranixShopHalls);
            this.tabPageShopRenranix.Controls.Add(this.lblRenranixSocketUserPwd);
            this.tabPageShopRenranix.Controls.Add(this.lblRenranixSocketUserName);
            this.tabPageShopRenranix.Controls.Add(this.gridControlShopsHallToSync);
            this.tabPageShopRenranix.Name = "tabPageShopRenranix";
            this.tabPageShopRenranix.Size = new System.Drawing.Size(800, 524);
            this.tabPageShopRenranix.Text = "Renranix Shop Integration";
            // 
            // btnDeleteSelectedRow
            // 
            this.btnDeleteSelectedRow.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDeleteSelectedRow.Appearance.ForeColor = System.Drawing.Color.Maroon;
            this.btnDeleteSelectedRow.Appearance.Options.UseFont = true;
            this.btnDeleteSelectedRow.Appearance.Options.UseForeColor = true;
            this.btnDeleteSelectedRow.Location = new System.Drawing.Point(26, 63);
            this.btnDeleteSelectedRow.Name = "btnDeleteSelectedRow";
            this.btnDeleteSelectedRow.Size = new System.Drawing.Size(221, 22);
            this.btnDeleteSelectedRow.TabIndex = 8;
            this.btnDeleteSelectedRow.Text = "Delete selected rows";
            this.btnDeleteSelectedRow.Visible = false;
            this.btnDeleteSelectedRow.Click += new System.EventHandler(this.btnDeleteSelectedRow_Click);
            // 
            // tbSocketIOAuthPassword
            // 
            this.tbSocketIOAuthPassword.DbController = this.dbController;
            this.tbSocketIOAuthPassword.DbFieldName = "WEBSOCKET_AUTH_PASSWORD";
            this.tbSocketIOAuthPassword.LabelControl = this.lblRenranixSocketUserPwd;
            this.tbSocketIOAuthPassword.Location = new System.Drawing.Point(122, 36);
            this.tbSocketIOAuthPassword.Name = "tbSocketIOAuthPassword";
            this.tbSocketIOAuthPassword.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.tbSocketIOAuthPassword.Properties.UseSystemPasswordChar = true;
            this.tbSocketIOAuthPassword.Size = new System.Drawing.Size(187, 20);
            this.tbSocketIOAuthPassword.TabIndex = 16;
            // 
            // lblRenranixSocketUserPwd
            // 
            this.lblRenranixSocketUserPwd.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblRenranixSocketUserPwd.Location = new System.Drawing.Point(8, 33);
            this.lblRenranixSocketUserPwd.Name = "lblRenranixSocketUserPwd";
            this.lblRenranixSocketUserPwd.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblRenranixSocketUserPwd.Size = new System.Drawing.Size(83, 17);
            this.lblRenranixSocketUserPwd.TabIndex = 0;
            this.lblRenranixSocketUserPwd.Text = "SocketIO auth password";
            this.lblRenranixSocketUserPwd.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // tbSocketIOAuthUsername
            // 
            this.tbSocketIOAuthUsername.DbController = this.dbController;
            this.tbSocketIOAuthUsername.DbFieldName = "WEBSOCKET_AUTH_USERNAME";
            this.tbSocketIOAuthUsername.LabelControl = this.lblRenranixSocketUserName;
            this.tbSocketIOAuthUsername.Location = new System.Drawing.Point(122, 14);
            this.tbSocketIOAuthUsername.Name = "tbSocketIOAuthUsername";
            this.tbSocketIOAuthUsername.Size = new System.Drawing.Size(187, 20);
            this.tbSocketIOAuthUsername.TabIndex = 15;
            // 
            // lblRenranixSocketUserName
            // 
            this.lblRenranixSocketUserName.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblRenranixSocketUserName.Location = new System.Drawing.Point(8, 12);
            this.lblRenranixSocketUserName.Name = "lblRenranixSocketUserName";
            this.lblRenranixSocketUserName.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblRenranixSocketUserName.Size = new System.Drawing.Size(84, 17);
            this.lblRenranixSocketUserName.TabIndex = 1;
            this.lblRenranixSocketUserName.Text = "SocketIO auth username";
            this.lblRenranixSocketUserName.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // gboxTillTokens
            // 
            this.gboxTillTokens.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.gboxTillTokens.Controls.Add(this.btnRenranixShopWizard);
            this.gboxTillTokens.Controls.Add(this.gridControlAssortments);
            this.gboxTillTokens.Controls.Add(this.lblRenranixShopAssortments);
            this.gboxTillTokens.Location = new System.Drawing.Point(8, 274);
            this.gboxTillTokens.Name = "gboxTillTokens";
            this.gboxTillTokens.Size = new System.Drawing.Size(763, 400);
            this.gboxTillTokens.TabIndex = 14;
            this.gboxTillTokens.Text = "Manage Assortments";
            // 
            // btnRenranixShopWizard
            // 
            this.btnRenranixShopWizard.Location = new System.Drawing.Point(323, 55);
            this.btnRenranixShopWizard.Name = "btnRenranixShopWizard";
            this.btnRenranixShopWizard.Size = new System.Drawing.Size(87, 39);
            this.btnRenranixShopWizard.TabIndex = 7;
            this.btnRenranixShopWizard.Text = "Wizard";
            this.btnRenranixShopWizard.Click += new System.EventHandler(this.btnWizard_Click);
            // 
            // gridControlAssortments
            // 
            this.gridControlAssortments.AccessibleName = "gridControl";
            this.gridControlAssortments.Location = new System.Drawing.Point(5, 55);
            this.gridControlAssortments.MainView = this.gridViewAssortments;
            this.gridControlAssortments.Name = "gridControlAssortments";
            this.gridControlAssortments.Size = new System.Drawing.Size(312, 300);
            this.gridControlAssortments.TabIndex = 6;
            this.gridControlAssortments.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewAssortments});
            // 
            // gridViewAssortments
            // 
            this.gridViewAssortments.GridControl = this.gridControlAssortments;
            this.gridViewAssortments.Name = "gridViewAssortments";
            this.gridViewAssortments.NewItemRowText = "Nuovo Articolo in assortimento";
            this.gridViewAssortments.OptionsEditForm.ShowUpdateCancelPanel = DevExpress.Utils.DefaultBoolean.True;
            this.gridViewAssortments.OptionsSelection.MultiSelect = true;
            this.gridViewAssortments.OptionsView.ShowAutoFilterRow = true;
            this.gridViewAssortments.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.gridViewAssortments.OptionsView.ShowGroupPanel = false;
            // 
            // lblRenranixShopAssortments
            // 
            this.lblRenranixShopAssortments.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRenranixShopAssortments.Appearance.Options.UseFont = true;
            this.lblRenranixShopAssortments.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblRenranixShopAssortments.Location = new System.Drawing.Point(90, 39);
            this.lblRenranixShopAssortments.Name = "lblRenranixShopAssortments";
            this.lblRenranixShopAssortments.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblRenranixShopAssortments.Size = new System.Drawing.Size(149, 16);
            this.lblRenranixShopAssortments.TabIndex = 5;
            this.lblRenranixShopAssortments.Text = "Manage Assortments";
            this.lblRenranixShopAssortments.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // lblRenranixShopHalls
            // 
            this.lblRenranixShopHalls.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRenranixShopHalls.Appearance.Options.UseFont = true;
            this.lblRenranixShopHalls.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblRenranixShopHalls.Location = new System.Drawing.Point(331, 12);
            this.lblRenranixShopHalls.Name = "lblRenranixShopHalls";
            this.lblRenranixShopHalls.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblRenranixShopHalls.Size = new System.Drawing.Size(173, 22);
            this.lblRenranixShopHalls.TabIndex = 2;
            this.lblRenranixShopHalls.Text = "Rooms under synchronization";
            this.lblRenranixShopHalls.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // gridControlShopsHallToSync
            // 
            this.gridControlShopsHallToSync.AccessibleName = "gridControlShopsHallToSync";
            this.gridControlShopsHallToSync.Location = new System.Drawing.Point(331, 39);
            this.gridControlShopsHallToSync.MainView = this.gridViewShopHallToSync;
            this.gridControlShopsHallToSync.Name = "gridControlShopsHallToSync";
            this.gridControlShopsHallToSync.Size = new System.Drawing.Size(440, 229);
            this.gridControlShopsHallToSync.TabIndex = 4;
            this.gridControlShopsHallToSync.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewShopHallToSync});
            // 
            // gridViewShopHallToSync
            // 
            this.gridViewShopHallToSync.GridControl = this.gridControlShopsHallToSync;
            this.gridViewShopHallToSync.Name = "gridViewShopHallToSync";
            this.gridViewShopHallToSync.OptionsSelection.MultiSelect = true;
            this.gridViewShopHallToSync.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            this.gridViewShopHallToSync.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.gridViewShopHallToSync.OptionsView.ShowGroupPanel = false;
            // 
            // tabPageArticleRenranix
            // 
            this.tabPageArticleRenranix.Controls.Add(this.gcAssortmentManagement);
            this.tabPageArticleRenranix.Name = "tabPageArticleRenranix";
            this.tabPageArticleRenranix.Size = new System.Drawing.Size(761, 563);
            this.tabPageArticleRenranix.Text = "Renranix Article integration";
            // 
            // gcAssortmentManagement
            // 
            this.gcAssortmentManagement.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gcAssortmentManagement.Controls.Add(this.cbRenranixArticleGroup);
            this.gcAssortmentManagement.Controls.Add(this.lblRenranixArticleGroup);
            this.gcAssortmentManagement.Controls.Add(this.btnRenranixArticleWizard);
            this.gcAssortmentManagement.Controls.Add(this.gridControlArticleAssortment);
            this.gcAssortmentManagement.Controls.Add(this.lblRenranixArticleTitle);
            this.gcAssortmentManagement.Location = new System.Drawing.Point(5, 5);
            this.gcAssortmentManagement.Name = "gcAssortmentManagement";
            this.gcAssortmentManagement.Size = new System.Drawing.Size(1482, 478);
            this.gcAssortmentManagement.TabIndex = 15;
            this.gcAssortmentManagement.Text = "Manage Assortments";
            // 
            // cbRenranixArticleGroup
            // 
            this.cbRenranixArticleGroup.ComboFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
        "FROM groups",
        "WHERE is_for_renranix = 1",
        "ORDER BY code"};
            this.cbRenranixArticleGroup.DbController = this.dbController;
            this.cbRenranixArticleGroup.DbFieldName = "GROUP_RENRANIX_ID";
            this.cbRenranixArticleGroup.LabelControl = this.lblRenranixArticleGroup;
            this.cbRenranixArticleGroup.Location = new System.Drawing.Point(184, 39);
            this.cbRenranixArticleGroup.Name = "cbRenranixArticleGroup";
            this.cbRenranixArticleGroup.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbRenranixArticleGroup.Size = new System.Drawing.Size(163, 20);
            this.cbRenranixArticleGroup.TabIndex = 16;
            // 
            // lblRenranixArticleGroup
            // 
            this.lblRenranixArticleGroup.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblRenranixArticleGroup.Location = new System.Drawing.Point(5, 33);
            this.lblRenranixArticleGroup.Name = "lblRenranixArticleGroup";
            this.lblRenranixArticleGroup.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblRenranixArticleGroup.Size = new System.Drawing.Size(173, 26);
            this.lblRenranixArticleGroup.TabIndex = 8;
            this.lblRenranixArticleGroup.Text = "Renranix category";
            this.lblRenranixArticleGroup.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // btnRenranixArticleWizard
            // 
            this.btnRenranixArticleWizard.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRenranixArticleWizard.Location = new System.Drawing.Point(1394, 434);
            this.btnRenranixArticleWizard.Name = "btnRenranixArticleWizard";
            this.btnRenranixArticleWizard.Size = new System.Drawing.Size(83, 39);
            this.btnRenranixArticleWizard.TabIndex = 7;
            this.btnRenranixArticleWizard.Text = "Wizard";
            this.btnRenranixArticleWizard.Click += new System.EventHandler(this.btnWizardArticle_Click);
            // 
            // gridControlArticleAssortment
            // 
            this.gridControlArticleAssortment.AccessibleName = "gridControl";
            this.gridControlArticleAssortment.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridControlArticleAssortment.Location = new System.Drawing.Point(5, 109);
            this.gridControlArticleAssortment.MainView = this.gridViewArticleAssortment;
            this.gridControlArticleAssortment.Name = "gridControlArticleAssortment";
            this.gridControlArticleAssortment.Size = new System.Drawing.Size(1379, 364);
            this.gridControlArticleAssortment.TabIndex = 6;
            this.gridControlArticleAssortment.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewArticleAssortment});
            // 
            // gridViewArticleAssortment
            // 
            this.gridViewArticleAssortment.GridControl = this.gridControlArticleAssortment;
            this.gridViewArticleAssortment.Name = "gridViewArticleAssortment";
            this.gridViewArticleAssortment.NewItemRowText = "Nuovo Articolo in assortimento";
            this.gridViewArticleAssortment.OptionsEditForm.ShowUpdateCancelPanel = DevExpress.Utils.DefaultBoolean.True;
            this.gridViewArticleAssortment.OptionsSelection.MultiSelect = true;
            this.gridViewArticleAssortment.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.gridViewArticleAssortment.OptionsView.ShowGroupPanel = false;
            // 
            // lblRenranixArticleTitle
            // 
            this.lblRenranixArticleTitle.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblRenranixArticleTitle.Location = new System.Drawing.Point(5, 77);
            this.lblRenranixArticleTitle.Name = "lblRenranixArticleTitle";
            this.lblRenranixArticleTitle.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblRenranixArticleTitle.Size = new System.Drawing.Size(217, 26);
            this.lblRenranixArticleTitle.TabIndex = 5;
            this.lblRenranixArticleTitle.Text = "Gestione assortimenti dell\'articolo nei negozi";
            this.lblRenranixArticleTitle.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // tabPageTillRenranix
            // 
            this.tabPageTillRenranix.Controls.Add(this.tbRenranixWebSocketPasswd);
            this.tabPageTillRenranix.Controls.Add(this.tbRenranixWebSocketUsername);
            this.tabPageTillRenranix.Controls.Add(this.lbRenranixWebSocketPasswd);
            this.tabPageTillRenranix.Controls.Add(this.lblRenranixWebSocketUser);
            this.tabPageTillRenranix.Controls.Add(this.dbRenranixCanOpenSocket);
            this.tabPageTillRenranix.Name = "tabPageTillRenranix";
            this.tabPageTillRenranix.Size = new System.Drawing.Size(761, 563);
            this.tabPageTillRenranix.Text = "Renranix Till Integration";
            // 
            // tbRenranixWebSocketPasswd
            // 
            this.tbRenranixWebSocketPasswd.DbController = this.dbController;
            this.tbRenranixWebSocketPasswd.DbFieldName = "WEBSOCKET_AUTH_PASSWORD";
            this.tbRenranixWebSocketPasswd.LabelControl = this.lbRenranixWebSocketPasswd;
            this.tbRenranixWebSocketPasswd.Location = new System.Drawing.Point(121, 62);
            this.tbRenranixWebSocketPasswd.Name = "tbRenranixWebSocketPasswd";
            this.tbRenranixWebSocketPasswd.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.tbRenranixWebSocketPasswd.Properties.UseSystemPasswordChar = true;
            this.tbRenranixWebSocketPasswd.Size = new System.Drawing.Size(187, 20);
            this.tbRenranixWebSocketPasswd.TabIndex = 22;
            // 
            // lbRenranixWebSocketPasswd
            // 
            this.lbRenranixWebSocketPasswd.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lbRenranixWebSocketPasswd.Location = new System.Drawing.Point(7, 60);
            this.lbRenranixWebSocketPasswd.Name = "lbRenranixWebSocketPasswd";
            this.lbRenranixWebSocketPasswd.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lbRenranixWebSocketPasswd.Size = new System.Drawing.Size(83, 17);
            this.lbRenranixWebSocketPasswd.TabIndex = 19;
            this.lbRenranixWebSocketPasswd.Text = "WebSocket password";
            this.lbRenranixWebSocketPasswd.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // tbRenranixWebSocketUsername
            // 
            this.tbRenranixWebSocketUsername.DbController = this.dbController;
            this.tbRenranixWebSocketUsername.DbFieldName = "WEBSOCKET_AUTH_USERNAME";
            this.tbRenranixWebSocketUsername.LabelControl = this.lblRenranixWebSocketUser;
            this.tbRenranixWebSocketUsername.Location = new System.Drawing.Point(121, 41);
            this.tbRenranixWebSocketUsername.Name = "tbRenranixWebSocketUsername";
            this.tbRenranixWebSocketUsername.Size = new System.Drawing.Size(187, 20);
            this.tbRenranixWebSocketUsername.TabIndex = 21;
            // 
            // lblRenranixWebSocketUser
            // 
            this.lblRenranixWebSocketUser.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblRenranixWebSocketUser.Location = new System.Drawing.Point(7, 38);
            this.lblRenranixWebSocketUser.Name = "lblRenranixWebSocketUser";
            this.lblRenranixWebSocketUser.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblRenranixWebSocketUser.Size = new System.Drawing.Size(84, 17);
            this.lblRenranixWebSocketUser.TabIndex = 20;
            this.lblRenranixWebSocketUser.Text = "WebSocket username";
            this.lblRenranixWebSocketUser.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // dbRenranixCanOpenSocket
            // 
            this.dbRenranixCanOpenSocket.DbController = this.dbController;
            this.dbRenranixCanOpenSocket.DbFieldName = "CAN_OPEN_SOCKET";
            this.dbRenranixCanOpenSocket.DefaultValue = true;
            this.dbRenranixCanOpenSocket.Location = new System.Drawing.Point(9, 16);
            this.dbRenranixCanOpenSocket.Name = "dbRenranixCanOpenSocket";
            this.dbRenranixCanOpenSocket.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.dbRenranixCanOpenSocket.Properties.Appearance.Options.UseFont = true;
            this.dbRenranixCanOpenSocket.Properties.Caption = "Open Socket";
            this.dbRenranixCanOpenSocket.Size = new System.Drawing.Size(95, 19);
            this.dbRenranixCanOpenSocket.TabIndex = 18;
            // 
            // tabPageTransactionRenranix
            // 
            this.tabPageTransactionRenranix.Controls.Add(this.lblVoucherUsed);
            this.tabPageTransactionRenranix.Controls.Add(this.gridTransRenranixVouchers);
            this.tabPageTransactionRenranix.Controls.Add(this.lblElencoOrders);
            this.tabPageTransactionRenranix.Controls.Add(this.gridTransSrookaOrders);
            this.tabPageTransactionRenranix.Controls.Add(this.lblElencoVouchersSell);
            this.tabPageTransactionRenranix.Controls.Add(this.gridSrookaVouchers);
            this.tabPageTransactionRenranix.Name = "tabPageTransactionRenranix";
            this.tabPageTransactionRenranix.Size = new System.Drawing.Size(761, 563);
            this.tabPageTransactionRenranix.Text = "Renranix Transaction Integration";
            // 
            // lblVoucherUsed
            // 
            this.lblVoucherUsed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.lblVoucherUsed.Location = new System.Drawing.Point(9, 441);
            this.lblVoucherUsed.Name = "lblVoucherUsed";
            this.lblVoucherUsed.Size = new System.Drawing.Size(120, 13);
            this.lblVoucherUsed.TabIndex = 6;
            this.lblVoucherUsed.Text = "Elenco Vouchers Utilizzati";
            // 
            // gridTransRenranixVouchers
            // 
            this.gridTransRenranixVouchers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.gridTransRenranixVouchers.CanMerge = false;
            this.gridTransRenranixVouchers.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.gridTransRenranixVouchers.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("AMOUNT", "Amount", null, DbSearchMode.None, null, "", null, false, 2147483647, ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.Int, false, DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("EXPORTED", "Exported", null, DbSearchMode.None, null, "", null, false, 2147483647, ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.Bool, false, DbSortMode.Default)});
            this.gridTransRenranixVouchers.DbController = this.dbController;
            this.gridTransRenranixVouchers.DbTableName = "TRANS_RENRANIX_VOUCHERS";
            this.gridTransRenranixVouchers.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.gridTransRenranixVouchers.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.gridTransRenranixVouchers.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.gridTransRenranixVouchers.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.gridTransRenranixVouchers.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.gridTransRenranixVouchers.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.gridTransRenranixVouchers.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.gridTransRenranixVouchers.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.gridTransRenranixVouchers.ForeignKeyField = "TRANSACTION_ID";
            this.gridTransRenranixVouchers.Location = new System.Drawing.Point(5, 323);
            this.gridTransRenranixVouchers.MainView = this.gridViewTransRenranixVouchers;
            this.gridTransRenranixVouchers.Name = "gridTransRenranixVouchers";
            this.gridTransRenranixVouchers.PrimaryKeyField = "RENRANIX_BARCODE";
            this.gridTransRenranixVouchers.Size = new System.Drawing.Size(1540, 240);
            this.gridTransRenranixVouchers.TabIndex = 5;
            this.gridTransRenranixVouchers.UseEmbeddedNavigator = true;
            this.gridTransRenranixVouchers.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewTransRenranixVouchers});
            // 
            // gridViewTransRenranixVouchers
            // 
            this.gridViewTransRenranixVouchers.Appearance.ColumnFilterButton.BackColor = System.Drawing.Color.Silver;
            this.gridViewTransRenranixVouchers.Appearance.ColumnFilterButton.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(212)))), ((int)(((byte)(212)))));
            this.gridViewTransRenranixVouchers.Appearance.ColumnFilterButton.BorderColor = System.Drawing.Color.Silver;
            this.gridViewTransRenranixVouchers.Appearance.ColumnFilterButton.ForeColor = System.Drawing.Color.Gray;
            this.gridViewTransRenranixVouchers.Appearance.ColumnFilterButton.Options.UseBackColor = true;
            this.gridViewTransRenranixVouchers.Appearance.ColumnFilterButton.Options.UseBorderColor = true;
            this.gridViewTransRenranixVouchers.Appearance.ColumnFilterButton.Options.UseForeColor = true;
            this.gridViewTransRenranixVouchers.Appearance.ColumnFilterButtonActive.BackColor = System.Drawing.Color.LightGray;
            this.gridViewTransRenranixVouchers.Appearance.ColumnFilterButtonActive.BackColor2 = System.Drawing.Color.WhiteSmoke;
            this.gridViewTransRenranixVouchers.Appearance.ColumnFilterButtonActive.BorderColor = System.Drawing.Color.LightGray;
            this.gridViewTransRenranixVouchers.Appearance.ColumnFilterButtonActive.Options.UseBackColor = true;
            this.gridViewTransRenranixVouchers.Appearance.ColumnFilterButtonActive.Options.UseBorderColor = true;
            this.gridViewTransRenranixVouchers.Appearance.DetailTip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(225)))));
            this.gridViewTransRenranixVouchers.Appearance.DetailTip.ForeColor = System.Drawing.Color.Black;
            this.gridViewTransRenranixVouchers.Appearance.DetailTip.Options.UseBackColor = true;
            this.gridViewTransRenranixVouchers.Appearance.DetailTip.Options.UseForeColor = true;
            this.gridViewTransRenranixVouchers.Appearance.Empty.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
            this.gridViewTransRenranixVouchers.Appearance.Empty.ForeColor = System.Drawing.Color.White;
            this.gridViewTransRenranixVouchers.Appearance.Empty.Options.UseBackColor = true;
            this.gridViewTransRenranixVouchers.Appearance.Empty.Options.UseForeColor = true;
            this.gridViewTransRenranixVouchers.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.gridViewTransRenranixVouchers.Appearance.EvenRow.BackColor2 = System.Drawing.Color.GhostWhite;
            this.gridViewTransRenranixVouchers.Appearance.EvenRow.ForeColor = System.Drawing.Color.Black;
            this.gridViewTransRenranixVouchers.Appearance.EvenRow.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            this.gridViewTransRenranixVouchers.Appearance.EvenRow.Options.UseBackColor = true;
            this.gridViewTransRenranixVouchers.Appearance.EvenRow.Options.UseFont = true;
            this.gridViewTransRenranixVouchers.Appearance.EvenRow.Options.UseForeColor = true;
            this.gridViewTransRenranixVouchers.Appearance.FilterCloseButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.gridViewTransRenranixVouchers.Appearance.FilterCloseButton.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(118)))), ((int)(((byte)(170)))), ((int)(((byte)(225)))));
            this.gridViewTransRenranixVouchers.Appearance.FilterCloseButton.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.gridViewTransRenranixVouchers.Appearance.FilterCloseButton.ForeColor = System.Drawing.Color.Black;
            this.gridViewTransRenranixVouchers.Appearance.FilterCloseButton.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            this.gridViewTransRenranixVouchers.Appearance.FilterCloseButton.Options.UseBackColor = true;
            this.gridViewTransRenranixVouchers.Appearance.FilterCloseButton.Options.UseBorderColor = true;
            this.gridViewTransRenranixVouchers.Appearance.FilterCloseButton.Options.UseForeColor = true;
            this.gridViewTransRenranixVouchers.Appearance.FilterPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(80)))), ((int)(((byte)(135)))));
            this.gridViewTransRenranixVouchers.Appearance.FilterPanel.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.gridViewTransRenranixVouchers.Appearance.FilterPanel.ForeColor = System.Drawing.Color.White;
            this.gridViewTransRenranixVouchers.Appearance.FilterPanel.Options.UseBackColor = true;
            this.gridViewTransRenranixVouchers.Appearance.FilterPanel.Options.UseForeColor = true;
            this.gridViewTransRenranixVouchers.Appearance.FixedLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(58)))), ((int)(((byte)(58)))));
            this.gridViewTransRenranixVouchers.Appearance.FixedLine.ForeColor = System.Drawing.Color.Black;
            this.gridViewTransRenranixVouchers.Appearance.FixedLine.Options.UseBackColor = true;
            this.gridViewTransRenranixVouchers.Appearance.FixedLine.Options.UseForeColor = true;
            this.gridViewTransRenranixVouchers.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(225)))));
            this.gridViewTransRenranixVouchers.Appearance.FocusedCell.ForeColor = System.Drawing.Color.Black;
            this.gridViewTransRenranixVouchers.Appearance.FocusedCell.Options.UseBackColor = true;
            this.gridViewTransRenranixVouchers.Appearance.FocusedCell.Options.UseFont = true;
            this.gridViewTransRenranixVouchers.Appearance.FocusedCell.Options.UseForeColor = true;
            this.gridViewTransRenranixVouchers.Appearance.FocusedRow.BackColor = System.Drawing.Color.Navy;
            this.gridViewTransRenranixVouchers.Appearance.FocusedRow.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(178)))));
            this.gridViewTransRenranixVouchers.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
            this.gridViewTransRenranixVouchers.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gridViewTransRenranixVouchers.Appearance.FocusedRow.Options.UseFont = true;
            this.gridViewTransRenranixVouchers.Appearance.FocusedRow.Options.UseForeColor = true;
            this.gridViewTransRenranixVouchers.Appearance.FooterPanel.BackColor = System.Drawing.Color.Silver;
            this.gridViewTransRenranixVouchers.Appearance.FooterPanel.BorderColor = System.Drawing.Color.Silver;
            this.gridViewTransRenranixVouchers.Appearance.FooterPanel.ForeColor = System.Drawing.Color.Black;
            this.gridViewTransRenranixVouchers.Appearance.FooterPanel.Options.UseBackColor = true;
            this.gridViewTransRenranixVouchers.Appearance.FooterPanel.Options.UseBorderColor = true;
            this.gridViewTransRenranixVouchers.Appearance.FooterPanel.Options.UseForeColor = true;
            this.gridViewTransRenranixVouchers.Appearance.GroupButton.BackColor = System.Drawing.Color.Silver;
            this.gridViewTransRenranixVouchers.Appearance.GroupButton.BorderColor = System.Drawing.Color.Silver;
            this.gridViewTransRenranixVouchers.Appearance.GroupButton.ForeColor = System.Drawing.Color.Black;
            this.gridViewTransRenranixVouchers.Appearance.GroupButton.Options.UseBackColor = true;
            this.gridViewTransRenranixVouchers.Appearance.GroupButton.Options.UseBorderColor = true;
            this.gridViewTransRenranixVouchers.Appearance.GroupButton.Options.UseForeColor = true;
            this.gridViewTransRenranixVouchers.Appearance.GroupFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(202)))), ((int)(((byte)(202)))));
            this.gridViewTransRenranixVouchers.Appearance.GroupFooter.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(202)))), ((int)(((byte)(202)))));
            this.gridViewTransRenranixVouchers.Appearance.GroupFooter.ForeColor = System.Drawing.Color.Black;
            this.gridViewTransRenranixVouchers.Appearance.GroupFooter.Options.UseBackColor = true;
            this.gridViewTransRenranixVouchers.Appearance.GroupFooter.Options.UseBorderColor = true;
            this.gridViewTransRenranixVouchers.Appearance.GroupFooter.Options.UseForeColor = true;
            this.gridViewTransRenranixVouchers.Appearance.GroupPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(110)))), ((int)(((byte)(165)))));
            this.gridViewTransRenranixVouchers.Appearance.GroupPanel.BackColor2 = System.Drawing.Color.White;
            this.gridViewTransRenranixVouchers.Appearance.GroupPanel.ForeColor = System.Drawing.Color.White;
            this.gridViewTransRenranixVouchers.Appearance.GroupPanel.Options.UseBackColor = true;
            this.gridViewTransRenranixVouchers.Appearance.GroupPanel.Options.UseForeColor = true;
            this.gridViewTransRenranixVouchers.Appearance.GroupRow.BackColor = System.Drawing.Color.Gray;
            this.gridViewTransRenranixVouchers.Appearance.GroupRow.ForeColor = System.Drawing.Color.Silver;
            this.gridViewTransRenranixVouchers.Appearance.GroupRow.Options.UseBackColor = true;
            this.gridViewTransRenranixVouchers.Appearance.GroupRow.Options.UseForeColor = true;
            this.gridViewTransRenranixVouchers.Appearance.HeaderPanel.BackColor = System.Drawing.Color.Silver;
            this.gridViewTransRenranixVouchers.Appearance.HeaderPanel.BorderColor = System.Drawing.Color.Silver;
            this.gridViewTransRenranixVouchers.Appearance.HeaderPanel.ForeColor = System.Drawing.Color.Black;
            this.gridViewTransRenranixVouchers.Appearance.HeaderPanel.Options.UseBackColor = true;
            this.gridViewTransRenranixVouchers.Appearance.HeaderPanel.Options.UseBorderColor = true;
            this.gridViewTransRenranixVouchers.Appearance.HeaderPanel.Options.UseForeColor = true;
            this.gridViewTransRenranixVouchers.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.Gray;
            this.gridViewTransRenranixVouchers.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.gridViewTransRenranixVouchers.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.gridViewTransRenranixVouchers.Appearance.HideSelectionRow.Options.UseFont = true;
            this.gridViewTransRenranixVouchers.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.gridViewTransRenranixVouchers.Appearance.HorzLine.BackColor = System.Drawing.Color.Silver;
            this.gridViewTransRenranixVouchers.Appearance.HorzLine.ForeColor = System.Drawing.Color.Gray;
            this.gridViewTransRenranixVouchers.Appearance.HorzLine.Options.UseBackColor = true;
            this.gridViewTransRenranixVouchers.Appearance.HorzLine.Options.UseForeColor = true;
            this.gridViewTransRenranixVouchers.Appearance.OddRow.BackColor = System.Drawing.Color.White;
            this.gridViewTransRenranixVouchers.Appearance.OddRow.BackColor2 = System.Drawing.Color.White;
            this.gridViewTransRenranixVouchers.Appearance.OddRow.ForeColor = System.Drawing.Color.Black;
            this.gridViewTransRenranixVouchers.Appearance.OddRow.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.BackwardDiagonal;
            this.gridViewTransRenranixVouchers.Appearance.OddRow.Options.UseBackColor = true;
            this.gridViewTransRenranixVouchers.Appearance.OddRow.Options.UseFont = true;
            this.gridViewTransRenranixVouchers.Appearance.OddRow.Options.UseForeColor = true;
            this.gridViewTransRenranixVouchers.Appearance.Preview.BackColor = System.Drawing.Color.White;
            this.gridViewTransRenranixVouchers.Appearance.Preview.BackColor2 = System.Drawing.Color.White;
            this.gridViewTransRenranixVouchers.Appearance.Preview.ForeColor = System.Drawing.Color.Navy;
            this.gridViewTransRenranixVouchers.Appearance.Preview.Options.UseBackColor = true;
            this.gridViewTransRenranixVouchers.Appearance.Preview.Options.UseForeColor = true;
            this.gridViewTransRenranixVouchers.Appearance.Row.BackColor = System.Drawing.Color.White;
            this.gridViewTransRenranixVouchers.Appearance.Row.ForeColor = System.Drawing.Color.Black;
            this.gridViewTransRenranixVouchers.Appearance.Row.Options.UseBackColor = true;
            this.gridViewTransRenranixVouchers.Appearance.Row.Options.UseFont = true;
            this.gridViewTransRenranixVouchers.Appearance.Row.Options.UseForeColor = true;
            this.gridViewTransRenranixVouchers.Appearance.RowSeparator.BackColor = System.Drawing.Color.White;
            this.gridViewTransRenranixVouchers.Appearance.RowSeparator.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
            this.gridViewTransRenranixVouchers.Appearance.RowSeparator.ForeColor = System.Drawing.Color.Gray;
            this.gridViewTransRenranixVouchers.Appearance.RowSeparator.Options.UseBackColor = true;
            this.gridViewTransRenranixVouchers.Appearance.RowSeparator.Options.UseFont = true;
            this.gridViewTransRenranixVouchers.Appearance.RowSeparator.Options.UseForeColor = true;
            this.gridViewTransRenranixVouchers.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(10)))), ((int)(((byte)(138)))));
            this.gridViewTransRenranixVouchers.Appearance.SelectedRow.ForeColor = System.Drawing.Color.White;
            this.gridViewTransRenranixVouchers.Appearance.SelectedRow.Options.UseBackColor = true;
            this.gridViewTransRenranixVouchers.Appearance.SelectedRow.Options.UseFont = true;
            this.gridViewTransRenranixVouchers.Appearance.SelectedRow.Options.UseForeColor = true;
            this.gridViewTransRenranixVouchers.Appearance.VertLine.BackColor = System.Drawing.Color.Silver;
            this.gridViewTransRenranixVouchers.Appearance.VertLine.ForeColor = System.Drawing.Color.Gray;
            this.gridViewTransRenranixVouchers.Appearance.VertLine.Options.UseBackColor = true;
            this.gridViewTransRenranixVouchers.Appearance.VertLine.Options.UseForeColor = true;
            this.gridViewTransRenranixVouchers.GridControl = this.gridTransRenranixVouchers;
            this.gridViewTransRenranixVouchers.Name = "gridViewTransRenranixVouchers";
            this.gridViewTransRenranixVouchers.OptionsCustomization.AllowFilter = false;
            this.gridViewTransRenranixVouchers.OptionsCustomization.AllowGroup = false;
            this.gridViewTransRenranixVouchers.OptionsMenu.EnableColumnMenu = false;
            this.gridViewTransRenranixVouchers.OptionsMenu.EnableFooterMenu = false;
            this.gridViewTransRenranixVouchers.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridViewTransRenranixVouchers.OptionsView.EnableAppearanceEvenRow = true;
            this.gridViewTransRenranixVouchers.OptionsView.EnableAppearanceOddRow = true;
            this.gridViewTransRenranixVouchers.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.gridViewTransRenranixVouchers.OptionsView.ShowGroupPanel = false;
            // 
            // lblElencoOrders
            // 
            this.lblElencoOrders.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.lblElencoOrders.Location = new System.Drawing.Point(9, 858);
            this.lblElencoOrders.Name = "lblElencoOrders";
            this.lblElencoOrders.Size = new System.Drawing.Size(146, 13);
            this.lblElencoOrders.TabIndex = 4;
            this.lblElencoOrders.Text = "Elenco Ordini nella transazione";
            // 
            // gridTransSrookaOrders
            // 
            this.gridTransSrookaOrders.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.gridTransSrookaOrders.CanMerge = false;
            this.gridTransSrookaOrders.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.gridTransSrookaOrders.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("ORDER_ID", "ID Ordine", null, DbSearchMode.None, null, "", null, false, 2147483647, ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("RENRANIX_ID", "ID Renranix", null, DbSearchMode.None, null, "", null, false, 2147483647, ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("DELIVERY_DATE", "Delivery Date", null, DbSearchMode.None, null, "", null, false, 2147483647, ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.DateTime, false, DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("AMOUNT", "Amount", null, DbSearchMode.None, null, "", null, false, 2147483647, ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.Int, false, DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("COVERS", "Coperti", null, DbSearchMode.None, null, "", null, false, 2147483647, ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("DELIVERY_TYPE", "Delivery type", null, DbSearchMode.None, null, "", null, false, 2147483647, ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, DbSortMode.Default)});
            this.gridTransSrookaOrders.DbController = this.dbController;
            this.gridTransSrookaOrders.DbTableName = "TRANS_RENRANIX_ORDERS";
            this.gridTransSrookaOrders.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.gridTransSrookaOrders.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.gridTransSrookaOrders.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.gridTransSrookaOrders.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.gridTransSrookaOrders.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.gridTransSrookaOrders.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.gridTransSrookaOrders.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.gridTransSrookaOrders.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.gridTransSrookaOrders.ForeignKeyField = "TRANSACTION_ID";
            this.gridTransSrookaOrders.Location = new System.Drawing.Point(6, 600);
            this.gridTransSrookaOrders.MainView = this.gridViewTransRenranixOrders;
            this.gridTransSrookaOrders.Name = "gridTransSrookaOrders";
            this.gridTransSrookaOrders.PrimaryKeyField = "HASH_CODE";
            this.gridTransSrookaOrders.Size = new System.Drawing.Size(1540, 240);
            this.gridTransSrookaOrders.TabIndex = 3;
            this.gridTransSrookaOrders.UseEmbeddedNavigator = true;
            this.gridTransSrookaOrders.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewTransRenranixOrders});
            // 
            // gridViewTransRenranixOrders
            // 
            this.gridViewTransRenranixOrders.Appearance.ColumnFilterButton.BackColor = System.Drawing.Color.Silver;
            this.gridViewTransRenranixOrders.Appearance.ColumnFilterButton.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(212)))), ((int)(((byte)(212)))));
            this.gridViewTransRenranixOrders.Appearance.ColumnFilterButton.BorderColor = System.Drawing.Color.Silver;
            this.gridViewTransRenranixOrders.Appearance.ColumnFilterButton.ForeColor = System.Drawing.Color.Gray;
            this.gridViewTransRenranixOrders.Appearance.ColumnFilterButton.Options.UseBackColor = true;
            this.gridViewTransRenranixOrders.Appearance.ColumnFilterButton.Options.UseBorderColor = true;
            this.gridViewTransRenranixOrders.Appearance.ColumnFilterButton.Options.UseForeColor = true;
            this.gridViewTransRenranixOrders.Appearance.ColumnFilterButtonActive.BackColor = System.Drawing.Color.LightGray;
            this.gridViewTransRenranixOrders.Appearance.ColumnFilterButtonActive.BackColor2 = System.Drawing.Color.WhiteSmoke;
            this.gridViewTransRenranixOrders.Appearance.ColumnFilterButtonActive.BorderColor = System.Drawing.Color.LightGray;
            this.gridViewTransRenranixOrders.Appearance.ColumnFilterButtonActive.Options.UseBackColor = true;
            this.gridViewTransRenranixOrders.Appearance.ColumnFilterButtonActive.Options.UseBorderColor = true;
            this.gridViewTransRenranixOrders.Appearance.DetailTip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(225)))));
            this.gridViewTransRenranixOrders.Appearance.DetailTip.ForeColor = System.Drawing.Color.Black;
            this.gridViewTransRenranixOrders.Appearance.DetailTip.Options.UseBackColor = true;
            this.gridViewTransRenranixOrders.Appearance.DetailTip.Options.UseForeColor = true;
            this.gridViewTransRenranixOrders.Appearance.Empty.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
            this.gridViewTransRenranixOrders.Appearance.Empty.ForeColor = System.Drawing.Color.White;
            this.gridViewTransRenranixOrders.Appearance.Empty.Options.UseBackColor = true;
            this.gridViewTransRenranixOrders.Appearance.Empty.Options.UseForeColor = true;
            this.gridViewTransRenranixOrders.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.gridViewTransRenranixOrders.Appearance.EvenRow.BackColor2 = System.Drawing.Color.GhostWhite;
            this.gridViewTransRenranixOrders.Appearance.EvenRow.ForeColor = System.Drawing.Color.Black;
            this.gridViewTransRenranixOrders.Appearance.EvenRow.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            this.gridViewTransRenranixOrders.Appearance.EvenRow.Options.UseBackColor = true;
            this.gridViewTransRenranixOrders.Appearance.EvenRow.Options.UseFont = true;
            this.gridViewTransRenranixOrders.Appearance.EvenRow.Options.UseForeColor = true;
            this.gridViewTransRenranixOrders.Appearance.FilterCloseButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.gridViewTransRenranixOrders.Appearance.FilterCloseButton.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(118)))), ((int)(((byte)(170)))), ((int)(((byte)(225)))));
            this.gridViewTransRenranixOrders.Appearance.FilterCloseButton.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.gridViewTransRenranixOrders.Appearance.FilterCloseButton.ForeColor = System.Drawing.Color.Black;
            this.gridViewTransRenranixOrders.Appearance.FilterCloseButton.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            this.gridViewTransRenranixOrders.Appearance.FilterCloseButton.Options.UseBackColor = true;
            this.gridViewTransRenranixOrders.Appearance.FilterCloseButton.Options.UseBorderColor = true;
            this.gridViewTransRenranixOrders.Appearance.FilterCloseButton.Options.UseForeColor = true;
            this.gridViewTransRenranixOrders.Appearance.FilterPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(80)))), ((int)(((byte)(135)))));
            this.gridViewTransRenranixOrders.Appearance.FilterPanel.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.gridViewTransRenranixOrders.Appearance.FilterPanel.ForeColor = System.Drawing.Color.White;
            this.gridViewTransRenranixOrders.Appearance.FilterPanel.Options.UseBackColor = true;
            this.gridViewTransRenranixOrders.Appearance.FilterPanel.Options.UseForeColor = true;
            this.gridViewTransRenranixOrders.Appearance.FixedLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(58)))), ((int)(((byte)(58)))));
            this.gridViewTransRenranixOrders.Appearance.FixedLine.ForeColor = System.Drawing.Color.Black;
            this.gridViewTransRenranixOrders.Appearance.FixedLine.Options.UseBackColor = true;
            this.gridViewTransRenranixOrders.Appearance.FixedLine.Options.UseForeColor = true;
            this.gridViewTransRenranixOrders.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(225)))));
            this.gridViewTransRenranixOrders.Appearance.FocusedCell.ForeColor = System.Drawing.Color.Black;
            this.gridViewTransRenranixOrders.Appearance.FocusedCell.Options.UseBackColor = true;
            this.gridViewTransRenranixOrders.Appearance.FocusedCell.Options.UseFont = true;
            this.gridViewTransRenranixOrders.Appearance.FocusedCell.Options.UseForeColor = true;
            this.gridViewTransRenranixOrders.Appearance.FocusedRow.BackColor = System.Drawing.Color.Navy;
            this.gridViewTransRenranixOrders.Appearance.FocusedRow.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(178)))));
            this.gridViewTransRenranixOrders.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
            this.gridViewTransRenranixOrders.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gridViewTransRenranixOrders.Appearance.FocusedRow.Options.UseFont = true;
            this.gridViewTransRenranixOrders.Appearance.FocusedRow.Options.UseForeColor = true;
            this.gridViewTransRenranixOrders.Appearance.FooterPanel.BackColor = System.Drawing.Color.Silver;
            this.gridViewTransRenranixOrders.Appearance.FooterPanel.BorderColor = System.Drawing.Color.Silver;
            this.gridViewTransRenranixOrders.Appearance.FooterPanel.ForeColor = System.Drawing.Color.Black;
            this.gridViewTransRenranixOrders.Appearance.FooterPanel.Options.UseBackColor = true;
            this.gridViewTransRenranixOrders.Appearance.FooterPanel.Options.UseBorderColor = true;
            this.gridViewTransRenranixOrders.Appearance.FooterPanel.Options.UseForeColor = true;
            this.gridViewTransRenranixOrders.Appearance.GroupButton.BackColor = System.Drawing.Color.Silver;
            this.gridViewTransRenranixOrders.Appearance.GroupButton.BorderColor = System.Drawing.Color.Silver;
            this.gridViewTransRenranixOrders.Appearance.GroupButton.ForeColor = System.Drawing.Color.Black;
            this.gridViewTransRenranixOrders.Appearance.GroupButton.Options.UseBackColor = true;
            this.gridViewTransRenranixOrders.Appearance.GroupButton.Options.UseBorderColor = true;
            this.gridViewTransRenranixOrders.Appearance.GroupButton.Options.UseForeColor = true;
            this.gridViewTransRenranixOrders.Appearance.GroupFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(202)))), ((int)(((byte)(202)))));
            this.gridViewTransRenranixOrders.Appearance.GroupFooter.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(202)))), ((int)(((byte)(202)))));
            this.gridViewTransRenranixOrders.Appearance.GroupFooter.ForeColor = System.Drawing.Color.Black;
            this.gridViewTransRenranixOrders.Appearance.GroupFooter.Options.UseBackColor = true;
            this.gridViewTransRenranixOrders.Appearance.GroupFooter.Options.UseBorderColor = true;
            this.gridViewTransRenranixOrders.Appearance.GroupFooter.Options.UseForeColor = true;
            this.gridViewTransRenranixOrders.Appearance.GroupPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(110)))), ((int)(((byte)(165)))));
            this.gridViewTransRenranixOrders.Appearance.GroupPanel.BackColor2 = System.Drawing.Color.White;
            this.gridViewTransRenranixOrders.Appearance.GroupPanel.ForeColor = System.Drawing.Color.White;
            this.gridViewTransRenranixOrders.Appearance.GroupPanel.Options.UseBackColor = true;
            this.gridViewTransRenranixOrders.Appearance.GroupPanel.Options.UseForeColor = true;
            this.gridViewTransRenranixOrders.Appearance.GroupRow.BackColor = System.Drawing.Color.Gray;
            this.gridViewTransRenranixOrders.Appearance.GroupRow.ForeColor = System.Drawing.Color.Silver;
            this.gridViewTransRenranixOrders.Appearance.GroupRow.Options.UseBackColor = true;
            this.gridViewTransRenranixOrders.Appearance.GroupRow.Options.UseForeColor = true;
            this.gridViewTransRenranixOrders.Appearance.HeaderPanel.BackColor = System.Drawing.Color.Silver;
            this.gridViewTransRenranixOrders.Appearance.HeaderPanel.BorderColor = System.Drawing.Color.Silver;
            this.gridViewTransRenranixOrders.Appearance.HeaderPanel.ForeColor = System.Drawing.Color.Black;
            this.gridViewTransRenranixOrders.Appearance.HeaderPanel.Options.UseBackColor = true;
            this.gridViewTransRenranixOrders.Appearance.HeaderPanel.Options.UseBorderColor = true;
            this.gridViewTransRenranixOrders.Appearance.HeaderPanel.Options.UseForeColor = true;
            this.gridViewTransRenranixOrders.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.Gray;
            this.gridViewTransRenranixOrders.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.gridViewTransRenranixOrders.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.gridViewTransRenranixOrders.Appearance.HideSelectionRow.Options.UseFont = true;
            this.gridViewTransRenranixOrders.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.gridViewTransRenranixOrders.Appearance.HorzLine.BackColor = System.Drawing.Color.Silver;
            this.gridViewTransRenranixOrders.Appearance.HorzLine.ForeColor = System.Drawing.Color.Gray;
            this.gridViewTransRenranixOrders.Appearance.HorzLine.Options.UseBackColor = true;
            this.gridViewTransRenranixOrders.Appearance.HorzLine.Options.UseForeColor = true;
            this.gridViewTransRenranixOrders.Appearance.OddRow.BackColor = System.Drawing.Color.White;
            this.gridViewTransRenranixOrders.Appearance.OddRow.BackColor2 = System.Drawing.Color.White;
            this.gridViewTransRenranixOrders.Appearance.OddRow.ForeColor = System.Drawing.Color.Black;
            this.gridViewTransRenranixOrders.Appearance.OddRow.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.BackwardDiagonal;
            this.gridViewTransRenranixOrders.Appearance.OddRow.Options.UseBackColor = true;
            this.gridViewTransRenranixOrders.Appearance.OddRow.Options.UseFont = true;
            this.gridViewTransRenranixOrders.Appearance.OddRow.Options.UseForeColor = true;
            this.gridViewTransRenranixOrders.Appearance.Preview.BackColor = System.Drawing.Color.White;
            this.gridViewTransRenranixOrders.Appearance.Preview.BackColor2 = System.Drawing.Color.White;
            this.gridViewTransRenranixOrders.Appearance.Preview.ForeColor = System.Drawing.Color.Navy;
            this.gridViewTransRenranixOrders.Appearance.Preview.Options.UseBackColor = true;
            this.gridViewTransRenranixOrders.Appearance.Preview.Options.UseForeColor = true;
            this.gridViewTransRenranixOrders.Appearance.Row.BackColor = System.Drawing.Color.White;
            this.gridViewTransRenranixOrders.Appearance.Row.ForeColor = System.Drawing.Color.Black;
            this.gridViewTransRenranixOrders.Appearance.Row.Options.UseBackColor = true;
            this.gridViewTransRenranixOrders.Appearance.Row.Options.UseFont = true;
            this.gridViewTransRenranixOrders.Appearance.Row.Options.UseForeColor = true;
            this.gridViewTransRenranixOrders.Appearance.RowSeparator.BackColor = System.Drawing.Color.White;
            this.gridViewTransRenranixOrders.Appearance.RowSeparator.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
            this.gridViewTransRenranixOrders.Appearance.RowSeparator.ForeColor = System.Drawing.Color.Gray;
            this.gridViewTransRenranixOrders.Appearance.RowSeparator.Options.UseBackColor = true;
            this.gridViewTransRenranixOrders.Appearance.RowSeparator.Options.UseFont = true;
            this.gridViewTransRenranixOrders.Appearance.RowSeparator.Options.UseForeColor = true;
            this.gridViewTransRenranixOrders.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(10)))), ((int)(((byte)(138)))));
            this.gridViewTransRenranixOrders.Appearance.SelectedRow.ForeColor = System.Drawing.Color.White;
            this.gridViewTransRenranixOrders.Appearance.SelectedRow.Options.UseBackColor = true;
            this.gridViewTransRenranixOrders.Appearance.SelectedRow.Options.UseFont = true;
            this.gridViewTransRenranixOrders.Appearance.SelectedRow.Options.UseForeColor = true;
            this.gridViewTransRenranixOrders.Appearance.VertLine.BackColor = System.Drawing.Color.Silver;
            this.gridViewTransRenranixOrders.Appearance.VertLine.ForeColor = System.Drawing.Color.Gray;
            this.gridViewTransRenranixOrders.Appearance.VertLine.Options.UseBackColor = true;
            this.gridViewTransRenranixOrders.Appearance.VertLine.Options.UseForeColor = true;
            this.gridViewTransRenranixOrders.GridControl = this.gridTransSrookaOrders;
            this.gridViewTransRenranixOrders.Name = "gridViewTransRenranixOrders";
            this.gridViewTransRenranixOrders.OptionsCustomization.AllowFilter = false;
            this.gridViewTransRenranixOrders.OptionsCustomization.AllowGroup = false;
            this.gridViewTransRenranixOrders.OptionsMenu.EnableColumnMenu = false;
            this.gridViewTransRenranixOrders.OptionsMenu.EnableFooterMenu = false;
            this.gridViewTransRenranixOrders.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridViewTransRenranixOrders.OptionsView.EnableAppearanceEvenRow = true;
            this.gridViewTransRenranixOrders.OptionsView.EnableAppearanceOddRow = true;
            this.gridViewTransRenranixOrders.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.gridViewTransRenranixOrders.OptionsView.ShowGroupPanel = false;
            // 
            // lblElencoVouchersSell
            // 
            this.lblElencoVouchersSell.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.lblElencoVouchersSell.Location = new System.Drawing.Point(17, 26);
            this.lblElencoVouchersSell.Name = "lblElencoVouchersSell";
            this.lblElencoVouchersSell.Size = new System.Drawing.Size(117, 13);
            this.lblElencoVouchersSell.TabIndex = 2;
            this.lblElencoVouchersSell.Text = "Elenco Vouchers Venduti";
            // 
            // gridSrookaVouchers
            // 
            this.gridSrookaVouchers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.gridSrookaVouchers.CanMerge = false;
            this.gridSrookaVouchers.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.gridSrookaVouchers.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("RENRANIX_BARCODE", "Barcode", null, DbSearchMode.None, null, "", null, false, 2147483647, ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("AMOUNT", "Amount", null, DbSearchMode.None, null, "", null, false, 2147483647, ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.Int, false, DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("VALID_FROM", "Valid From", null, DbSearchMode.Like, null, "", null, false, 2147483647, ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.Date, false, DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("VALID_TO", "Valid To", null, DbSearchMode.None, null, "", null, false, 2147483647, ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.Date, false, DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("RENRANIX_ID", "Renranix Id", null, DbSearchMode.None, null, "", null, false, 2147483647, ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("IS_USED", "Is Used", null, DbSearchMode.None, null, "", null, false, 2147483647, ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.Bool, false, DbSortMode.Default)});
            this.gridSrookaVouchers.DbController = this.dbController;
            this.gridSrookaVouchers.DbTableName = "RENRANIX_VOUCHERS";
            this.gridSrookaVouchers.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.gridSrookaVouchers.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.gridSrookaVouchers.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.gridSrookaVouchers.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.gridSrookaVouchers.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.gridSrookaVouchers.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.gridSrookaVouchers.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.gridSrookaVouchers.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.gridSrookaVouchers.ForeignKeyField = "TRANSACTION_ID";
            this.gridSrookaVouchers.Location = new System.Drawing.Point(6, 45);
            this.gridSrookaVouchers.MainView = this.gridViewRenranixVouchers;
            this.gridSrookaVouchers.Name = "gridSrookaVouchers";
            this.gridSrookaVouchers.Size = new System.Drawing.Size(1540, 240);
            this.gridSrookaVouchers.TabIndex = 1;
            this.gridSrookaVouchers.UseEmbeddedNavigator = true;
            this.gridSrookaVouchers.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewRenranixVouchers});
            // 
            // gridViewRenranixVouchers
            // 
            this.gridViewRenranixVouchers.Appearance.ColumnFilterButton.BackColor = System.Drawing.Color.Silver;
            this.gridViewRenranixVouchers.Appearance.ColumnFilterButton.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(212)))), ((int)(((byte)(212)))));
            this.gridViewRenranixVouchers.Appearance.ColumnFilterButton.BorderColor = System.Drawing.Color.Silver;
            this.gridViewRenranixVouchers.Appearance.ColumnFilterButton.ForeColor = System.Drawing.Color.Gray;
            this.gridViewRenranixVouchers.Appearance.ColumnFilterButton.Options.UseBackColor = true;
            this.gridViewRenranixVouchers.Appearance.ColumnFilterButton.Options.UseBorderColor = true;
            this.gridViewRenranixVouchers.Appearance.ColumnFilterButton.Options.UseForeColor = true;
            this.gridViewRenranixVouchers.Appearance.ColumnFilterButtonActive.BackColor = System.Drawing.Color.LightGray;
            this.gridViewRenranixVouchers.Appearance.ColumnFilterButtonActive.BackColor2 = System.Drawing.Color.WhiteSmoke;
            this.gridViewRenranixVouchers.Appearance.ColumnFilterButtonActive.BorderColor = System.Drawing.Color.LightGray;
            this.gridViewRenranixVouchers.Appearance.ColumnFilterButtonActive.Options.UseBackColor = true;
            this.gridViewRenranixVouchers.Appearance.ColumnFilterButtonActive.Options.UseBorderColor = true;
            this.gridViewRenranixVouchers.Appearance.DetailTip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(225)))));
            this.gridViewRenranixVouchers.Appearance.DetailTip.ForeColor = System.Drawing.Color.Black;
            this.gridViewRenranixVouchers.Appearance.DetailTip.Options.UseBackColor = true;
            this.gridViewRenranixVouchers.Appearance.DetailTip.Options.UseForeColor = true;
            this.gridViewRenranixVouchers.Appearance.Empty.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
            this.gridViewRenranixVouchers.Appearance.Empty.ForeColor = System.Drawing.Color.White;
            this.gridViewRenranixVouchers.Appearance.Empty.Options.UseBackColor = true;
            this.gridViewRenranixVouchers.Appearance.Empty.Options.UseForeColor = true;
            this.gridViewRenranixVouchers.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.gridViewRenranixVouchers.Appearance.EvenRow.BackColor2 = System.Drawing.Color.GhostWhite;
            this.gridViewRenranixVouchers.Appearance.EvenRow.ForeColor = System.Drawing.Color.Black;
            this.gridViewRenranixVouchers.Appearance.EvenRow.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            this.gridViewRenranixVouchers.Appearance.EvenRow.Options.UseBackColor = true;
            this.gridViewRenranixVouchers.Appearance.EvenRow.Options.UseFont = true;
            this.gridViewRenranixVouchers.Appearance.EvenRow.Options.UseForeColor = true;
            this.gridViewRenranixVouchers.Appearance.FilterCloseButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.gridViewRenranixVouchers.Appearance.FilterCloseButton.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(118)))), ((int)(((byte)(170)))), ((int)(((byte)(225)))));
            this.gridViewRenranixVouchers.Appearance.FilterCloseButton.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.gridViewRenranixVouchers.Appearance.FilterCloseButton.ForeColor = System.Drawing.Color.Black;
            this.gridViewRenranixVouchers.Appearance.FilterCloseButton.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            this.gridViewRenranixVouchers.Appearance.FilterCloseButton.Options.UseBackColor = true;
            this.gridViewRenranixVouchers.Appearance.FilterCloseButton.Options.UseBorderColor = true;
            this.gridViewRenranixVouchers.Appearance.FilterCloseButton.Options.UseForeColor = true;
            this.gridViewRenranixVouchers.Appearance.FilterPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(80)))), ((int)(((byte)(135)))));
            this.gridViewRenranixVouchers.Appearance.FilterPanel.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.gridViewRenranixVouchers.Appearance.FilterPanel.ForeColor = System.Drawing.Color.White;
            this.gridViewRenranixVouchers.Appearance.FilterPanel.Options.UseBackColor = true;
            this.gridViewRenranixVouchers.Appearance.FilterPanel.Options.UseForeColor = true;
            this.gridViewRenranixVouchers.Appearance.FixedLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(58)))), ((int)(((byte)(58)))));
            this.gridViewRenranixVouchers.Appearance.FixedLine.ForeColor = System.Drawing.Color.Black;
            this.gridViewRenranixVouchers.Appearance.FixedLine.Options.UseBackColor = true;
            this.gridViewRenranixVouchers.Appearance.FixedLine.Options.UseForeColor = true;
            this.gridViewRenranixVouchers.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(225)))));
            this.gridViewRenranixVouchers.Appearance.FocusedCell.ForeColor = System.Drawing.Color.Black;
            this.gridViewRenranixVouchers.Appearance.FocusedCell.Options.UseBackColor = true;
            this.gridViewRenranixVouchers.Appearance.FocusedCell.Options.UseFont = true;
            this.gridViewRenranixVouchers.Appearance.FocusedCell.Options.UseForeColor = true;
            this.gridViewRenranixVouchers.Appearance.FocusedRow.BackColor = System.Drawing.Color.Navy;
            this.gridViewRenranixVouchers.Appearance.FocusedRow.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(178)))));
            this.gridViewRenranixVouchers.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
            this.gridViewRenranixVouchers.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gridViewRenranixVouchers.Appearance.FocusedRow.Options.UseFont = true;
            this.gridViewRenranixVouchers.Appearance.FocusedRow.Options.UseForeColor = true;
            this.gridViewRenranixVouchers.Appearance.FooterPanel.BackColor = System.Drawing.Color.Silver;
            this.gridViewRenranixVouchers.Appearance.FooterPanel.BorderColor = System.Drawing.Color.Silver;
            this.gridViewRenranixVouchers.Appearance.FooterPanel.ForeColor = System.Drawing.Color.Black;
            this.gridViewRenranixVouchers.Appearance.FooterPanel.Options.UseBackColor = true;
            this.gridViewRenranixVouchers.Appearance.FooterPanel.Options.UseBorderColor = true;
            this.gridViewRenranixVouchers.Appearance.FooterPanel.Options.UseForeColor = true;
            this.gridViewRenranixVouchers.Appearance.GroupButton.BackColor = System.Drawing.Color.Silver;
            this.gridViewRenranixVouchers.Appearance.GroupButton.BorderColor = System.Drawing.Color.Silver;
            this.gridViewRenranixVouchers.Appearance.GroupButton.ForeColor = System.Drawing.Color.Black;
            this.gridViewRenranixVouchers.Appearance.GroupButton.Options.UseBackColor = true;
            this.gridViewRenranixVouchers.Appearance.GroupButton.Options.UseBorderColor = true;
            this.gridViewRenranixVouchers.Appearance.GroupButton.Options.UseForeColor = true;
            this.gridViewRenranixVouchers.Appearance.GroupFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(202)))), ((int)(((byte)(202)))));
            this.gridViewRenranixVouchers.Appearance.GroupFooter.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(202)))), ((int)(((byte)(202)))));
            this.gridViewRenranixVouchers.Appearance.GroupFooter.ForeColor = System.Drawing.Color.Black;
            this.gridViewRenranixVouchers.Appearance.GroupFooter.Options.UseBackColor = true;
            this.gridViewRenranixVouchers.Appearance.GroupFooter.Options.UseBorderColor = true;
            this.gridViewRenranixVouchers.Appearance.GroupFooter.Options.UseForeColor = true;
            this.gridViewRenranixVouchers.Appearance.GroupPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(110)))), ((int)(((byte)(165)))));
            this.gridViewRenranixVouchers.Appearance.GroupPanel.BackColor2 = System.Drawing.Color.White;
            this.gridViewRenranixVouchers.Appearance.GroupPanel.ForeColor = System.Drawing.Color.White;
            this.gridViewRenranixVouchers.Appearance.GroupPanel.Options.UseBackColor = true;
            this.gridViewRenranixVouchers.Appearance.GroupPanel.Options.UseForeColor = true;
            this.gridViewRenranixVouchers.Appearance.GroupRow.BackColor = System.Drawing.Color.Gray;
            this.gridViewRenranixVouchers.Appearance.GroupRow.ForeColor = System.Drawing.Color.Silver;
            this.gridViewRenranixVouchers.Appearance.GroupRow.Options.UseBackColor = true;
            this.gridViewRenranixVouchers.Appearance.GroupRow.Options.UseForeColor = true;
            this.gridViewRenranixVouchers.Appearance.HeaderPanel.BackColor = System.Drawing.Color.Silver;
            this.gridViewRenranixVouchers.Appearance.HeaderPanel.BorderColor = System.Drawing.Color.Silver;
            this.gridViewRenranixVouchers.Appearance.HeaderPanel.ForeColor = System.Drawing.Color.Black;
            this.gridViewRenranixVouchers.Appearance.HeaderPanel.Options.UseBackColor = true;
            this.gridViewRenranixVouchers.Appearance.HeaderPanel.Options.UseBorderColor = true;
            this.gridViewRenranixVouchers.Appearance.HeaderPanel.Options.UseForeColor = true;
            this.gridViewRenranixVouchers.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.Gray;
            this.gridViewRenranixVouchers.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.gridViewRenranixVouchers.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.gridViewRenranixVouchers.Appearance.HideSelectionRow.Options.UseFont = true;
            this.gridViewRenranixVouchers.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.gridViewRenranixVouchers.Appearance.HorzLine.BackColor = System.Drawing.Color.Silver;
            this.gridViewRenranixVouchers.Appearance.HorzLine.ForeColor = System.Drawing.Color.Gray;
            this.gridViewRenranixVouchers.Appearance.HorzLine.Options.UseBackColor = true;
            this.gridViewRenranixVouchers.Appearance.HorzLine.Options.UseForeColor = true;
            this.gridViewRenranixVouchers.Appearance.OddRow.BackColor = System.Drawing.Color.White;
            this.gridViewRenranixVouchers.Appearance.OddRow.BackColor2 = System.Drawing.Color.White;
            this.gridViewRenranixVouchers.Appearance.OddRow.ForeColor = System.Drawing.Color.Black;
            this.gridViewRenranixVouchers.Appearance.OddRow.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.BackwardDiagonal;
            this.gridViewRenranixVouchers.Appearance.OddRow.Options.UseBackColor = true;
            this.gridViewRenranixVouchers.Appearance.OddRow.Options.UseFont = true;
            this.gridViewRenranixVouchers.Appearance.OddRow.Options.UseForeColor = true;
            this.gridViewRenranixVouchers.Appearance.Preview.BackColor = System.Drawing.Color.White;
            this.gridViewRenranixVouchers.Appearance.Preview.BackColor2 = System.Drawing.Color.White;
            this.gridViewRenranixVouchers.Appearance.Preview.ForeColor = System.Drawing.Color.Navy;
            this.gridViewRenranixVouchers.Appearance.Preview.Options.UseBackColor = true;
            this.gridViewRenranixVouchers.Appearance.Preview.Options.UseForeColor = true;
            this.gridViewRenranixVouchers.Appearance.Row.BackColor = System.Drawing.Color.White;
            this.gridViewRenranixVouchers.Appearance.Row.ForeColor = System.Drawing.Color.Black;
            this.gridViewRenranixVouchers.Appearance.Row.Options.UseBackColor = true;
            this.gridViewRenranixVouchers.Appearance.Row.Options.UseFont = true;
            this.gridViewRenranixVouchers.Appearance.Row.Options.UseForeColor = true;
            this.gridViewRenranixVouchers.Appearance.RowSeparator.BackColor = System.Drawing.Color.White;
            this.gridViewRenranixVouchers.Appearance.RowSeparator.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
            this.gridViewRenranixVouchers.Appearance.RowSeparator.ForeColor = System.Drawing.Color.Gray;
            this.gridViewRenranixVouchers.Appearance.RowSeparator.Options.UseBackColor = true;
            this.gridViewRenranixVouchers.Appearance.RowSeparator.Options.UseFont = true;
            this.gridViewRenranixVouchers.Appearance.RowSeparator.Options.UseForeColor = true;
            this.gridViewRenranixVouchers.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(10)))), ((int)(((byte)(138)))));
            this.gridViewRenranixVouchers.Appearance.SelectedRow.ForeColor = System.Drawing.Color.White;
            this.gridViewRenranixVouchers.Appearance.SelectedRow.Options.UseBackColor = true;
            this.gridViewRenranixVouchers.Appearance.SelectedRow.Options.UseFont = true;
            this.gridViewRenranixVouchers.Appearance.SelectedRow.Options.UseForeColor = true;
            this.gridViewRenranixVouchers.Appearance.VertLine.BackColor = System.Drawing.Color.Silver;
            this.gridViewRenranixVouchers.Appearance.VertLine.ForeColor = System.Drawing.Color.Gray;
            this.gridViewRenranixVouchers.Appearance.VertLine.Options.UseBackColor = true;
            this.gridViewRenranixVouchers.Appearance.VertLine.Options.UseForeColor = true;
            this.gridViewRenranixVouchers.GridControl = this.gridSrookaVouchers;
            this.gridViewRenranixVouchers.Name = "gridViewRenranixVouchers";
            this.gridViewRenranixVouchers.OptionsCustomization.AllowFilter = false;
            this.gridViewRenranixVouchers.OptionsCustomization.AllowGroup = false;
            this.gridViewRenranixVouchers.OptionsMenu.EnableColumnMenu = false;
            this.gridViewRenranixVouchers.OptionsMenu.EnableFooterMenu = false;
            this.gridViewRenranixVouchers.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridViewRenranixVouchers.OptionsView.EnableAppearanceEvenRow = true;
            this.gridViewRenranixVouchers.OptionsView.EnableAppearanceOddRow = true;
            this.gridViewRenranixVouchers.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.gridViewRenranixVouchers.OptionsView.ShowGroupPanel = false;
            // 
            // tabPriceLevels
            // 
            this.tabPriceLevels.Controls.Add(this.dbGrid2);
            this.tabPriceLevels.Controls.Add(this.grdDeliveryPartners);
            this.tabPriceLevels.Controls.Add(this.cbRenranixDeliveryType);
            this.tabPriceLevels.Controls.Add(this.lblRenranixDelieryType);
            this.tabPriceLevels.Controls.Add(this.cbRenranixDeliveryPartner);
            this.tabPriceLevels.Controls.Add(this.lblRenranixDelieryPartner);
            this.tabPriceLevels.Controls.Add(this.dbChkIsOnLine);
            this.tabPriceLevels.Name = "tabPriceLevels";
            this.tabPriceLevels.Size = new System.Drawing.Size(761, 563);
            this.tabPriceLevels.Text = "Renranix";
            // 
            // dbGrid2
            // 
            this.dbGrid2.CanMerge = false;
            this.dbGrid2.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.dbGrid2.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("STK_PL_DEL_TYPE_ID", "Delivery Type", new string[] {
                        "SELECT id, code, description",
                        "FROM renranix_pl_del_types",
                        "ORDER BY description"}, DbSearchMode.None, null, "", null, false, 2147483647, ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, DbSortMode.Default)});
            this.dbGrid2.DbController = this.dbController;
            this.dbGrid2.DbTableName = "PL_DELIVERY_TYPES";
            this.dbGrid2.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.dbGrid2.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.dbGrid2.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.dbGrid2.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.dbGrid2.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.dbGrid2.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.dbGrid2.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.dbGrid2.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.dbGrid2.ForeignKeyField = "PRICELEVEL_ID";
            this.dbGrid2.Location = new System.Drawing.Point(255, 42);
            this.dbGrid2.MainView = this.gridView2;
            this.dbGrid2.Name = "dbGrid2";
            this.dbGrid2.Size = new System.Drawing.Size(241, 165);
            this.dbGrid2.TabIndex = 37;
            this.dbGrid2.UseEmbeddedNavigator = true;
            this.dbGrid2.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView2});
            // 
            // gridView2
            // 
            this.gridView2.GridControl = this.dbGrid2;
            this.gridView2.Name = "gridView2";
            this.gridView2.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.gridView2.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            this.gridView2.OptionsBehavior.AllowFixedGroups = DevExpress.Utils.DefaultBoolean.False;
            this.gridView2.OptionsCustomization.AllowGroup = false;
            this.gridView2.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.gridView2.OptionsView.ShowGroupPanel = false;
            // 
            // grdDeliveryPartners
            // 
            this.grdDeliveryPartners.CanMerge = false;
            this.grdDeliveryPartners.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdDeliveryPartners.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("STK_DEL_PARTNER_ID", "Partner", new string[] {
                        "SELECT id, description",
                        "FROM renranix_delivery_partners",
                        "ORDER BY description"}, DbSearchMode.None, null, "", null, false, 2147483647, ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, DbSortMode.Default)});
            this.grdDeliveryPartners.DbController = this.dbController;
            this.grdDeliveryPartners.DbTableName = "PL_DELIVERY_PARTNERS";
            this.grdDeliveryPartners.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdDeliveryPartners.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdDeliveryPartners.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdDeliveryPartners.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdDeliveryPartners.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdDeliveryPartners.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdDeliveryPartners.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdDeliveryPartners.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdDeliveryPartners.ForeignKeyField = "PRICELEVEL_ID";
            this.grdDeliveryPartners.Location = new System.Drawing.Point(9, 42);
            this.grdDeliveryPartners.MainView = this.vwDeliveryPartners;
            this.grdDeliveryPartners.Name = "grdDeliveryPartners";
            this.grdDeliveryPartners.Size = new System.Drawing.Size(241, 165);
            this.grdDeliveryPartners.TabIndex = 36;
            this.grdDeliveryPartners.UseEmbeddedNavigator = true;
            this.grdDeliveryPartners.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwDeliveryPartners});
            // 
            // vwDeliveryPartners
            // 
            this.vwDeliveryPartners.GridControl = this.grdDeliveryPartners;
            this.vwDeliveryPartners.Name = "vwDeliveryPartners";
            this.vwDeliveryPartners.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.vwDeliveryPartners.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            this.vwDeliveryPartners.OptionsBehavior.AllowFixedGroups = DevExpress.Utils.DefaultBoolean.False;
            this.vwDeliveryPartners.OptionsCustomization.AllowGroup = false;
            this.vwDeliveryPartners.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwDeliveryPartners.OptionsView.ShowGroupPanel = false;
            // 
            // cbRenranixDeliveryType
            // 
            this.cbRenranixDeliveryType.ComboFillSql = new string[] {
        "SELECT id, description",
        "FROM renranix_pl_del_types",
        "ORDER BY code"};
            this.cbRenranixDeliveryType.DbController = this.dbController;
            this.cbRenranixDeliveryType.DbFieldName = "DELIVERY_TYPE_ID";
            this.cbRenranixDeliveryType.DefaultValue = -1;
            this.cbRenranixDeliveryType.Enabled = false;
            this.cbRenranixDeliveryType.Location = new System.Drawing.Point(255, 211);
            this.cbRenranixDeliveryType.Name = "cbRenranixDeliveryType";
            this.cbRenranixDeliveryType.NullDescription = "Nessuno";
            this.cbRenranixDeliveryType.Properties.AccessibleName = "cbRenranixDeliveryType";
            this.cbRenranixDeliveryType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)});
            this.cbRenranixDeliveryType.Properties.NullText = "Nessuno";
            this.cbRenranixDeliveryType.Properties.PopupSizeable = true;
            this.cbRenranixDeliveryType.Size = new System.Drawing.Size(176, 20);
            this.cbRenranixDeliveryType.TabIndex = 34;
            // 
            // lblRenranixDelieryType
            // 
            this.lblRenranixDelieryType.Appearance.Options.UseTextOptions = true;
            this.lblRenranixDelieryType.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblRenranixDelieryType.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblRenranixDelieryType.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblRenranixDelieryType.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblRenranixDelieryType.Location = new System.Drawing.Point(255, 24);
            this.lblRenranixDelieryType.Name = "lblRenranixDelieryType";
            this.lblRenranixDelieryType.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblRenranixDelieryType.Size = new System.Drawing.Size(71, 17);
            this.lblRenranixDelieryType.TabIndex = 35;
            this.lblRenranixDelieryType.Text = "Delivery Type";
            this.lblRenranixDelieryType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbRenranixDeliveryPartner
            // 
            this.cbRenranixDeliveryPartner.ComboFillSql = new string[] {
        "SELECT id, cast(code as varchar(8))||\' - \'||description",
        "FROM renranix_delivery_partners",
        "ORDER BY code"};
            this.cbRenranixDeliveryPartner.DbController = this.dbController;
            this.cbRenranixDeliveryPartner.DbFieldName = "DELIVERY_PARTNER_ID";
            this.cbRenranixDeliveryPartner.DefaultValue = -1;
            this.cbRenranixDeliveryPartner.Enabled = false;
            this.cbRenranixDeliveryPartner.Location = new System.Drawing.Point(9, 211);
            this.cbRenranixDeliveryPartner.Name = "cbRenranixDeliveryPartner";
            this.cbRenranixDeliveryPartner.NullDescription = "Nessuno";
            this.cbRenranixDeliveryPartner.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)});
            this.cbRenranixDeliveryPartner.Properties.NullText = "Nessuno";
            this.cbRenranixDeliveryPartner.Properties.PopupSizeable = true;
            this.cbRenranixDeliveryPartner.Size = new System.Drawing.Size(176, 20);
            this.cbRenranixDeliveryPartner.TabIndex = 32;
            // 
            // lblRenranixDelieryPartner
            // 
            this.lblRenranixDelieryPartner.Appearance.Options.UseTextOptions = true;
            this.lblRenranixDelieryPartner.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblRenranixDelieryPartner.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblRenranixDelieryPartner.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblRenranixDelieryPartner.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblRenranixDelieryPartner.Location = new System.Drawing.Point(9, 24);
            this.lblRenranixDelieryPartner.Name = "lblRenranixDelieryPartner";
            this.lblRenranixDelieryPartner.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblRenranixDelieryPartner.Size = new System.Drawing.Size(71, 17);
            this.lblRenranixDelieryPartner.TabIndex = 33;
            this.lblRenranixDelieryPartner.Text = "Delivery Partner";
            this.lblRenranixDelieryPartner.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dbChkIsOnLine
            // 
            this.dbChkIsOnLine.DbController = this.dbController;
            this.dbChkIsOnLine.DbFieldName = "IS_ON_LINE";
            this.dbChkIsOnLine.Location = new System.Drawing.Point(9, 6);
            this.dbChkIsOnLine.Name = "dbChkIsOnLine";
            this.dbChkIsOnLine.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.dbChkIsOnLine.Properties.Appearance.Options.UseFont = true;
            this.dbChkIsOnLine.Properties.Caption = "Listino On Line";
            this.dbChkIsOnLine.Size = new System.Drawing.Size(95, 19);
            this.dbChkIsOnLine.TabIndex = 31;
            // 
            // tabPagePromotionRenranix
            // 
            this.tabPagePromotionRenranix.Controls.Add(this.chkAddPromoOnRenranixOrder);
            this.tabPagePromotionRenranix.Name = "tabPagePromotionRenranix";
            this.tabPagePromotionRenranix.Size = new System.Drawing.Size(761, 563);
            this.tabPagePromotionRenranix.Text = "Renranix Promotion Integration";
            // 
            // chkAddPromoOnRenranixOrder
            // 
            this.chkAddPromoOnRenranixOrder.AutoSizeInLayoutControl = true;
            this.chkAddPromoOnRenranixOrder.DbController = this.dbController;
            this.chkAddPromoOnRenranixOrder.DbFieldName = "APPLY_PROMO_RENRANIX_ORDER";
            this.chkAddPromoOnRenranixOrder.Location = new System.Drawing.Point(13, 16);
            this.chkAddPromoOnRenranixOrder.Name = "chkAddPromoOnRenranixOrder";
            this.chkAddPromoOnRenranixOrder.Properties.Caption = "Add This Customer\'s Promotion On Transaction";
            this.chkAddPromoOnRenranixOrder.Size = new System.Drawing.Size(648, 19);
            this.chkAddPromoOnRenranixOrder.TabIndex = 0;
            // 
            // CustomizationsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1013, 562);
            this.Name = "CustomizationsForm";
            this.Text = "Form1";
            this.Controls.SetChildIndex(this.pnlControls, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TabControl)).EndInit();
            this.TabControl.ResumeLayout(false);
            this.tabPageShopRenranix.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tbSocketIOAuthPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbSocketIOAuthUsername.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gboxTillTokens)).EndInit();
            this.gboxTillTokens.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlAssortments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewAssortments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlShopsHallToSync)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewShopHallToSync)).EndInit();
            this.tabPageArticleRenranix.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcAssortmentManagement)).EndInit();
            this.gcAssortmentManagement.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbRenranixArticleGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlArticleAssortment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewArticleAssortment)).EndInit();
            this.tabPageTillRenranix.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tbRenranixWebSocketPasswd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbRenranixWebSocketUsername.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbRenranixCanOpenSocket.Properties)).EndInit();
            this.tabPageTransactionRenranix.ResumeLayout(false);
            this.tabPageTransactionRenranix.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridTransRenranixVouchers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewTransRenranixVouchers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridTransSrookaOrders)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewTransRenranixOrders)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridSrookaVouchers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewRenranixVouchers)).EndInit();
            this.tabPriceLevels.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dbGrid2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDeliveryPartners)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwDeliveryPartners)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbRenranixDeliveryType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbRenranixDeliveryPartner.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbChkIsOnLine.Properties)).EndInit();
            this.tabPagePromotionRenranix.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkAddPromoOnRenranixOrder.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        public DevExpress.XtraTab.XtraTabControl TabControl;
        public DevExpress.XtraTab.XtraTabPage tabPageShopRenranix;
        private QUAVORIXLabelControl lblRenranixSocketUserName;
        private QUAVORIXLabelControl lblRenranixSocketUserPwd;
        public QUAVORIXGroupControl gboxTillTokens;
        private QUAVORIXLabelControl lblRenranixShopHalls;
        private DevExpress.XtraGrid.GridControl gridControlShopsHallToSync;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewShopHallToSync;
        private DevExpress.XtraGrid.GridControl gridControlAssortments;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewAssortments;
        private QUAVORIXLabelControl lblRenranixShopAssortments;
        private DevExpress.XtraEditors.SimpleButton btnRenranixShopWizard;
        private DbTextEdit tbSocketIOAuthUsername;
        private DbTextEdit tbSocketIOAuthPassword;
        private DevExpress.XtraEditors.SimpleButton btnDeleteSelectedRow;
        public QUAVORIXGroupControl gcAssortmentManagement;
        private DevExpress.XtraEditors.SimpleButton btnRenranixArticleWizard;
        private DevExpress.XtraGrid.GridControl gridControlArticleAssortment;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewArticleAssortment;
        private QUAVORIXLabelControl lblRenranixArticleTitle;
        public DevExpress.XtraTab.XtraTabPage tabPageArticleRenranix;
        private DbComboBox cbRenranixArticleGroup;
        private QUAVORIXLabelControl lblRenranixArticleGroup;
        public DevExpress.XtraTab.XtraTabPage tabPageTillRenranix;
        private DbCheckEdit dbRenranixCanOpenSocket;
        private DbTextEdit tbRenranixWebSocketPasswd;
        private QUAVORIXLabelControl lbRenranixWebSocketPasswd;
        private DbTextEdit tbRenranixWebSocketUsername;
        private QUAVORIXLabelControl lblRenranixWebSocketUser;
        private DevExpress.XtraTab.XtraTabPage tabPageTransactionRenranix;
        private DevExpress.XtraEditors.LabelControl lblElencoOrders;
        private DbGrid gridTransSrookaOrders;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewTransRenranixOrders;
        private DevExpress.XtraEditors.LabelControl lblElencoVouchersSell;
        private DbGrid gridSrookaVouchers;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewRenranixVouchers;
        private DevExpress.XtraEditors.LabelControl lblVoucherUsed;
        private DbGrid gridTransRenranixVouchers;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewTransRenranixVouchers;
        private DevExpress.XtraTab.XtraTabPage tabPriceLevels;
        private DbComboBox cbRenranixDeliveryType;
        private QUAVORIXLabelControl lblRenranixDelieryType;
        private DbComboBox cbRenranixDeliveryPartner;
        private QUAVORIXLabelControl lblRenranixDelieryPartner;
        private DbCheckEdit dbChkIsOnLine;
        private DbGrid dbGrid2;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DbGrid grdDeliveryPartners;
        private DevExpress.XtraGrid.Views.Grid.GridView vwDeliveryPartners;
        private DevExpress.XtraTab.XtraTabPage tabPagePromotionRenranix;
        private QUAVORIX.Admin.Components.DbCheckEdit chkAddPromoOnRenranixOrder;
    }
}
