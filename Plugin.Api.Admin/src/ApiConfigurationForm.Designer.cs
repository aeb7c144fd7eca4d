using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData;
using QUAVORIX.Translation;

namespace Plugin.Api.Admin
{
    public class ApiConfigurationForm : FormBase
    {
        private DevExpress.XtraTab.XtraTabControl tabParameters;
        public DevExpress.XtraTab.XtraTabPage apiConfigurationPage;
        private DevExpress.XtraEditors.GroupControl grpConfiguration;
        protected DbSearchComboBox cbVisibilityCriteria;
        protected QUAVORIXLabelControl lblVisibilityCriteria;
        private QUAVORIXLabelControl lblShop;
        protected DbSearchComboBox cbShop;
        protected DbSearchComboBox cbRegion;
        protected QUAVORIXLabelControl lblRegion;
        protected DevExpress.XtraEditors.GroupControl gcMainConfiguration;
        protected DevExpress.XtraEditors.GroupControl gcCurrencyConfiguration;
        protected QUAVORIXLabelControl lblCurrencyConfPayment;
        protected DbComboBox cbCurrencyConfPayment;
        protected DevExpress.XtraEditors.GroupControl gcCustomerConfiguration;
        protected QUAVORIXLabelControl lblCustomerConfCredit;
        protected DbComboBox cbCustomerConfCredit;
        protected QUAVORIXLabelControl lblCustomerConfPrepay;
        protected DbComboBox cbCustomerConfPrepay;
        protected DevExpress.XtraEditors.GroupControl gcDebitorPaymentConfiguration;
        protected QUAVORIXLabelControl lblDebitorPaymentConfBehavior;
        protected DbComboBox cbDebitorPaymentConfBehavior;
        protected DevExpress.XtraEditors.GroupControl gcOperatorsConfiguration;       
        private QUAVORIXLabelControl lblPermissionProfile;
        protected DbSearchComboBox cbPermissionProfile;
        private System.ComponentModel.IContainer components;

        public ApiConfigurationForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApiConfigurationForm));
            this.tabParameters = new DevExpress.XtraTab.XtraTabControl();
            this.apiConfigurationPage = new DevExpress.XtraTab.XtraTabPage();
            this.grpConfiguration = new DevExpress.XtraEditors.GroupControl();
            this.gcOperatorsConfiguration = new DevExpress.XtraEditors.GroupControl();
            this.lblPermissionProfile = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbPermissionProfile = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblShop = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.gcDebitorPaymentConfiguration = new DevExpress.XtraEditors.GroupControl();
            this.lblDebitorPaymentConfBehavior = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbDebitorPaymentConfBehavior = new QUAVORIX.Admin.Components.DbComboBox();
            this.gcCustomerConfiguration = new DevExpress.XtraEditors.GroupControl();
            this.lblCustomerConfCredit = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbCustomerConfCredit = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblCustomerConfPrepay = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbCustomerConfPrepay = new QUAVORIX.Admin.Components.DbComboBox();
            this.gcMainConfiguration = new DevExpress.XtraEditors.GroupControl();
            this.cbRegion = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblRegion = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbShop = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.cbVisibilityCriteria = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblVisibilityCriteria = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.gcCurrencyConfiguration = new DevExpress.XtraEditors.GroupControl();
            this.lblCurrencyConfPayment = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbCurrencyConfPayment = new QUAVORIX.Admin.Components.DbComboBox();


            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabParameters)).BeginInit();
            this.tabParameters.SuspendLayout();
            this.apiConfigurationPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpConfiguration)).BeginInit();
            this.grpConfiguration.SuspendLayout();

            ((System.ComponentModel.ISupportInitialize)(this.gcOperatorsConfiguration)).BeginInit();
            this.gcOperatorsConfiguration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbPermissionProfile.Properties)).BeginInit();

            ((System.ComponentModel.ISupportInitialize)(this.gcDebitorPaymentConfiguration)).BeginInit();
            this.gcDebitorPaymentConfiguration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbDebitorPaymentConfBehavior.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcCustomerConfiguration)).BeginInit();
            this.gcCustomerConfiguration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbCustomerConfCredit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCustomerConfPrepay.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcMainConfiguration)).BeginInit();
            this.gcMainConfiguration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbRegion.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbShop.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcCurrencyConfiguration)).BeginInit();
            this.gcCurrencyConfiguration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbCurrencyConfPayment.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.tabParameters);
            this.pnlControls.Location = new System.Drawing.Point(0, 0);
            this.pnlControls.Margin = new System.Windows.Forms.Padding(2);
            this.pnlControls.Size = new System.Drawing.Size(884, 521);
            // 
            // dbController
            // 
            this.dbController.DbTableName = "TCPOSAPI_PARAMS";
            this.dbController.AfterSetupControls += new QUAVORIX.Admin.Components.SimpleEvent(this.dbController_AfterSetupControls);
            // 
            // tabParameters
            // 
            this.tabParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabParameters.Location = new System.Drawing.Point(2, 2);
            this.tabParameters.Name = "tabParameters";
            this.tabParameters.SelectedTabPage = this.apiConfigurationPage;
            this.tabParameters.Size = new System.Drawing.Size(880, 517);
            this.tabParameters.TabIndex = 1;
            this.tabParameters.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.apiConfigurationPage});
            // 
            // apiConfigurationPage
            // 
            this.apiConfigurationPage.Controls.Add(this.grpConfiguration);
            this.apiConfigurationPage.Name = "apiConfigurationPage";
            this.apiConfigurationPage.Size = new System.Drawing.Size(878, 492);
            this.apiConfigurationPage.Text = "Configuration";
            // 
            // grpConfiguration
            // 
            this.grpConfiguration.Controls.Add(this.gcOperatorsConfiguration);
            this.grpConfiguration.Controls.Add(this.gcDebitorPaymentConfiguration);
            this.grpConfiguration.Controls.Add(this.gcCustomerConfiguration);
            this.grpConfiguration.Controls.Add(this.gcMainConfiguration);
            this.grpConfiguration.Controls.Add(this.gcCurrencyConfiguration);
            this.grpConfiguration.Location = new System.Drawing.Point(5, 3);
            this.grpConfiguration.Name = "grpConfiguration";
            this.grpConfiguration.Size = new System.Drawing.Size(866, 573);
            this.grpConfiguration.TabIndex = 67;
            this.grpConfiguration.Text = "Defaults";
            // 
            // gcOperatorsConfiguration
            // 
            this.gcOperatorsConfiguration.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.gcOperatorsConfiguration.Appearance.Options.UseBackColor = true;
            this.gcOperatorsConfiguration.Controls.Add(this.lblPermissionProfile);
            this.gcOperatorsConfiguration.Controls.Add(this.cbPermissionProfile);
            this.gcOperatorsConfiguration.Location = new System.Drawing.Point(415, 290);
            this.gcOperatorsConfiguration.Name = "gcOperatorsConfiguration";
            this.gcOperatorsConfiguration.Size = new System.Drawing.Size(446, 82);
            this.gcOperatorsConfiguration.TabIndex = 76;
            this.gcOperatorsConfiguration.Text = "Operators Configuration";
            // 
            // lblPermissionProfile
            // 
            this.lblPermissionProfile.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblPermissionProfile.Appearance.Options.UseBackColor = true;
            this.lblPermissionProfile.Appearance.Options.UseTextOptions = true;
            this.lblPermissionProfile.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblPermissionProfile.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblPermissionProfile.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblPermissionProfile.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblPermissionProfile.Location = new System.Drawing.Point(10, 27);
            this.lblPermissionProfile.Name = "lblPermissionProfile";
            this.lblPermissionProfile.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblPermissionProfile.Size = new System.Drawing.Size(90, 26);
            this.lblPermissionProfile.TabIndex = 73;
            this.lblPermissionProfile.Text = "Permission Profile";
            this.lblPermissionProfile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbPermissionProfile
            // 
            this.cbPermissionProfile.AlphanumericSort = true;
            this.cbPermissionProfile.ComboFillSql = new string[] {
            "SELECT id, code , description",
            "FROM permission_profiles",
            "!!PermissionProfilesLevel",
            "ORDER BY code"};
            this.cbPermissionProfile.DbController = this.dbController;
            this.cbPermissionProfile.DbFieldName = "PERMISSION_PROFILE_ID";
            this.cbPermissionProfile.EditValue = "";
            this.cbPermissionProfile.EditWidth = 80;
            this.cbPermissionProfile.LabelControl = this.lblPermissionProfile;
            this.cbPermissionProfile.Location = new System.Drawing.Point(108, 30);
            this.cbPermissionProfile.Name = "cbPermissionProfile";
            this.cbPermissionProfile.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbPermissionProfile.SearchColumnNames = new string[] {
            "Code",
            "Description"};
            this.cbPermissionProfile.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbPermissionProfile.Size = new System.Drawing.Size(249, 20);
            this.cbPermissionProfile.TabIndex = 72;
            this.cbPermissionProfile.ToOpenFormName = null;
            // 
            // lblShop
            // 
            this.lblShop.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblShop.Appearance.Options.UseBackColor = true;
            this.lblShop.Appearance.Options.UseTextOptions = true;
            this.lblShop.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblShop.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblShop.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblShop.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblShop.Location = new System.Drawing.Point(6, 91);
            this.lblShop.Name = "lblShop";
            this.lblShop.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblShop.Size = new System.Drawing.Size(90, 26);
            this.lblShop.TabIndex = 70;
            this.lblShop.Text = "Shop";
            this.lblShop.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;          
            // 
            // gcDebitorPaymentConfiguration
            // 
            this.gcDebitorPaymentConfiguration.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.gcDebitorPaymentConfiguration.Appearance.Options.UseBackColor = true;
            this.gcDebitorPaymentConfiguration.Controls.Add(this.lblDebitorPaymentConfBehavior);
            this.gcDebitorPaymentConfiguration.Controls.Add(this.cbDebitorPaymentConfBehavior);
            this.gcDebitorPaymentConfiguration.Location = new System.Drawing.Point(10, 290);
            this.gcDebitorPaymentConfiguration.Name = "gcDebitorPaymentConfiguration";
            this.gcDebitorPaymentConfiguration.Size = new System.Drawing.Size(399, 82);
            this.gcDebitorPaymentConfiguration.TabIndex = 75;
            this.gcDebitorPaymentConfiguration.Text = "Debitor Payment Configuration";
            // 
            // lblDebitorPaymentConfBehavior
            // 
            this.lblDebitorPaymentConfBehavior.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblDebitorPaymentConfBehavior.Appearance.Options.UseBackColor = true;
            this.lblDebitorPaymentConfBehavior.Appearance.Options.UseTextOptions = true;
            this.lblDebitorPaymentConfBehavior.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDebitorPaymentConfBehavior.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDebitorPaymentConfBehavior.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDebitorPaymentConfBehavior.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDebitorPaymentConfBehavior.Location = new System.Drawing.Point(10, 24);
            this.lblDebitorPaymentConfBehavior.Name = "lblDebitorPaymentConfBehavior";
            this.lblDebitorPaymentConfBehavior.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDebitorPaymentConfBehavior.Size = new System.Drawing.Size(90, 26);
            this.lblDebitorPaymentConfBehavior.TabIndex = 0;
            this.lblDebitorPaymentConfBehavior.Text = "Behavior";
            this.lblDebitorPaymentConfBehavior.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbDebitorPaymentConfBehavior
            // 
            this.cbDebitorPaymentConfBehavior.ComboFillSql = null;
            this.cbDebitorPaymentConfBehavior.DbController = this.dbController;
            this.cbDebitorPaymentConfBehavior.DbFieldName = "DEBITOR_PAYMENT_BEHAVIOR";
            this.cbDebitorPaymentConfBehavior.EditValue = "";
            this.cbDebitorPaymentConfBehavior.LabelControl = this.lblDebitorPaymentConfBehavior;
            this.cbDebitorPaymentConfBehavior.Location = new System.Drawing.Point(108, 28);
            this.cbDebitorPaymentConfBehavior.Name = "cbDebitorPaymentConfBehavior";
            this.cbDebitorPaymentConfBehavior.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbDebitorPaymentConfBehavior.Properties.PopupSizeable = true;
            this.cbDebitorPaymentConfBehavior.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbDebitorPaymentConfBehavior.Size = new System.Drawing.Size(242, 20);
            this.cbDebitorPaymentConfBehavior.TabIndex = 0;
            // 
            // gcCustomerConfiguration
            // 
            this.gcCustomerConfiguration.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.gcCustomerConfiguration.Appearance.Options.UseBackColor = true;
            this.gcCustomerConfiguration.Controls.Add(this.lblCustomerConfCredit);
            this.gcCustomerConfiguration.Controls.Add(this.cbCustomerConfCredit);
            this.gcCustomerConfiguration.Controls.Add(this.lblCustomerConfPrepay);
            this.gcCustomerConfiguration.Controls.Add(this.cbCustomerConfPrepay);
            this.gcCustomerConfiguration.Location = new System.Drawing.Point(415, 166);
            this.gcCustomerConfiguration.Name = "gcCustomerConfiguration";
            this.gcCustomerConfiguration.Size = new System.Drawing.Size(446, 118);
            this.gcCustomerConfiguration.TabIndex = 75;
            this.gcCustomerConfiguration.Text = "Customer Configuration";
            // 
            // lblCustomerConfCredit
            // 
            this.lblCustomerConfCredit.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblCustomerConfCredit.Appearance.Options.UseBackColor = true;
            this.lblCustomerConfCredit.Appearance.Options.UseTextOptions = true;
            this.lblCustomerConfCredit.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCustomerConfCredit.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCustomerConfCredit.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCustomerConfCredit.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCustomerConfCredit.Location = new System.Drawing.Point(10, 68);
            this.lblCustomerConfCredit.Name = "lblCustomerConfCredit";
            this.lblCustomerConfCredit.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCustomerConfCredit.Size = new System.Drawing.Size(90, 26);
            this.lblCustomerConfCredit.TabIndex = 1;
            this.lblCustomerConfCredit.Text = "Credit Payment";
            this.lblCustomerConfCredit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbCustomerConfCredit
            // 
            this.cbCustomerConfCredit.ComboFillSql = new string[] {
            "SELECT ",
            "pay.id,",
            "CAST(pay.code AS VARCHAR(30))||\' \'||COALESCE(lol.description, lsl.description" +
                ", pay.description)",
            "FROM payments pay",
            "LEFT JOIN lan_payments lol ON (lol.field_name = \'DESCRIPTION\' AND lol.language_id" +
                " = !!CurrentLanguageID AND lol.parent_id = pay.id)",
            "LEFT JOIN lan_payments lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language_id " +
                "= !!MainLanguageID AND lsl.parent_id = pay.id)",
            "WHERE pay.payment_type = 2",
            "ORDER BY pay.code"};
            this.cbCustomerConfCredit.DbController = this.dbController;
            this.cbCustomerConfCredit.DbFieldName = "CREDIT_PAYMENT_ID";
            this.cbCustomerConfCredit.EditValue = "";
            this.cbCustomerConfCredit.LabelControl = this.lblCustomerConfCredit;
            this.cbCustomerConfCredit.Location = new System.Drawing.Point(108, 71);
            this.cbCustomerConfCredit.Name = "cbCustomerConfCredit";
            this.cbCustomerConfCredit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbCustomerConfCredit.Properties.PopupSizeable = true;
            this.cbCustomerConfCredit.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbCustomerConfCredit.Size = new System.Drawing.Size(169, 20);
            this.cbCustomerConfCredit.TabIndex = 2;
            // 
            // lblCustomerConfPrepay
            // 
            this.lblCustomerConfPrepay.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblCustomerConfPrepay.Appearance.Options.UseBackColor = true;
            this.lblCustomerConfPrepay.Appearance.Options.UseTextOptions = true;
            this.lblCustomerConfPrepay.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCustomerConfPrepay.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCustomerConfPrepay.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCustomerConfPrepay.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCustomerConfPrepay.Location = new System.Drawing.Point(10, 25);
            this.lblCustomerConfPrepay.Name = "lblCustomerConfPrepay";
            this.lblCustomerConfPrepay.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCustomerConfPrepay.Size = new System.Drawing.Size(90, 26);
            this.lblCustomerConfPrepay.TabIndex = 0;
            this.lblCustomerConfPrepay.Text = "Prepay Payment";
            this.lblCustomerConfPrepay.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblCustomerConfPrepay.ToolTipIconType = DevExpress.Utils.ToolTipIconType.None;
            // 
            // cbCustomerConfPrepay
            // 
            this.cbCustomerConfPrepay.ComboFillSql = new string[] {
            "SELECT ",
            "pay.id,",
            "CAST(pay.code AS VARCHAR(30))||\' \'||COALESCE(lol.description, lsl.description" +
                ", pay.description)",
            "FROM payments pay",
            "LEFT JOIN lan_payments lol ON (lol.field_name = \'DESCRIPTION\' AND lol.language_id" +
                " = !!CurrentLanguageID AND lol.parent_id = pay.id)",
            "LEFT JOIN lan_payments lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language_id " +
                "= !!MainLanguageID AND lsl.parent_id = pay.id)",
            "WHERE pay.payment_type = 2",
            "ORDER BY pay.code"};
            this.cbCustomerConfPrepay.DbController = this.dbController;
            this.cbCustomerConfPrepay.DbFieldName = "PREPAY_PAYMENT_ID";
            this.cbCustomerConfPrepay.EditValue = "";
            this.cbCustomerConfPrepay.LabelControl = this.lblCustomerConfPrepay;
            this.cbCustomerConfPrepay.Location = new System.Drawing.Point(108, 28);
            this.cbCustomerConfPrepay.Name = "cbCustomerConfPrepay";
            this.cbCustomerConfPrepay.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbCustomerConfPrepay.Properties.PopupSizeable = true;
            this.cbCustomerConfPrepay.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbCustomerConfPrepay.Size = new System.Drawing.Size(169, 20);
            this.cbCustomerConfPrepay.TabIndex = 0;
            // 
            // gcMainConfiguration
            // 
            this.gcMainConfiguration.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.gcMainConfiguration.Appearance.Options.UseBackColor = true;
            this.gcMainConfiguration.Controls.Add(this.cbRegion);
            this.gcMainConfiguration.Controls.Add(this.lblRegion);
            this.gcMainConfiguration.Controls.Add(this.lblShop);
            this.gcMainConfiguration.Controls.Add(this.cbShop);
            this.gcMainConfiguration.Controls.Add(this.cbVisibilityCriteria);
            this.gcMainConfiguration.Controls.Add(this.lblVisibilityCriteria);
            this.gcMainConfiguration.Location = new System.Drawing.Point(10, 32);
            this.gcMainConfiguration.Name = "gcMainConfiguration";
            this.gcMainConfiguration.Size = new System.Drawing.Size(851, 128);
            this.gcMainConfiguration.TabIndex = 75;
            this.gcMainConfiguration.Text = "Main Configuration";
            // 
            // cbRegion
            // 
            this.cbRegion.AlphanumericSort = true;
            this.cbRegion.ComboFillSql = new string[] {
            "SELECT id, code, description ",
            "FROM regions ",
            "!!RegionsFilter"};
            this.cbRegion.DbController = this.dbController;
            this.cbRegion.DbFieldName = "REGION_ID";
            this.cbRegion.EditWidth = 80;
            this.cbRegion.LabelControl = this.lblRegion;
            this.cbRegion.Location = new System.Drawing.Point(102, 31);
            this.cbRegion.Name = "cbRegion";
            this.cbRegion.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});            
            this.cbRegion.SearchColumnNames = new string[] {
            "Code",
            "Description"};
            this.cbRegion.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbRegion.Size = new System.Drawing.Size(248, 20);
            this.cbRegion.TabIndex = 73;
            this.cbRegion.ToOpenFormName = null;
            // 
            // lblRegion
            // 
            this.lblRegion.Appearance.Options.UseTextOptions = true;
            this.lblRegion.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblRegion.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblRegion.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblRegion.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblRegion.Location = new System.Drawing.Point(6, 27);
            this.lblRegion.Name = "lblRegion";
            this.lblRegion.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblRegion.Size = new System.Drawing.Size(90, 26);
            this.lblRegion.TabIndex = 72;
            this.lblRegion.Text = "Region";
            this.lblRegion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;         
            // 
            // cbShop
            // 
            this.cbShop.AlphanumericSort = true;
            this.cbShop.ComboFillSql = new string[] {
            "SELECT id, code , description",
                "FROM shops"};
            this.cbShop.DbController = this.dbController;
            this.cbShop.DbFieldName = "SHOP_ID";
            this.cbShop.EditValue = "";
            this.cbShop.EditWidth = 80;
            this.cbShop.LabelControl = this.lblShop;
            this.cbShop.Location = new System.Drawing.Point(101, 93);
            this.cbShop.Name = "cbShop";
            this.cbShop.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbShop.SearchColumnNames = new string[] {
            "Code",
            "Description"};
            this.cbShop.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbShop.Size = new System.Drawing.Size(249, 20);
            this.cbShop.TabIndex = 71;
            this.cbShop.ToOpenFormName = null;
            // 
            // cbVisibilityCriteria
            // 
            this.cbVisibilityCriteria.AlphanumericSort = true;
            this.cbVisibilityCriteria.ComboFillSql = new string[] {
            "SELECT ",
            "visibility_criteria.id,",
            "  visibility_criteria.code,",
            "  visibility_criteria.description,",
            "  !!ReadOnlyVisibilityTable",
            "FROM visibility_criteria",
            "WHERE",
            "!!VisibilityTableFilter"};
            this.cbVisibilityCriteria.DbController = this.dbController;
            this.cbVisibilityCriteria.DbFieldName = "VISIBILITY_ID";
            this.cbVisibilityCriteria.EditValue = "";
            this.cbVisibilityCriteria.EditWidth = 80;
            this.cbVisibilityCriteria.LabelControl = this.lblVisibilityCriteria;
            this.cbVisibilityCriteria.Location = new System.Drawing.Point(102, 62);
            this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
            this.cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbVisibilityCriteria.SearchColumnNames = new string[] {
            "Code",
            "Description"};
            this.cbVisibilityCriteria.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbVisibilityCriteria.Size = new System.Drawing.Size(248, 20);
            this.cbVisibilityCriteria.TabIndex = 68;
            this.cbVisibilityCriteria.ToOpenFormName = null;
            // 
            // lblVisibilityCriteria
            // 
            this.lblVisibilityCriteria.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblVisibilityCriteria.Appearance.Options.UseBackColor = true;
            this.lblVisibilityCriteria.Appearance.Options.UseTextOptions = true;
            this.lblVisibilityCriteria.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblVisibilityCriteria.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblVisibilityCriteria.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblVisibilityCriteria.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblVisibilityCriteria.Location = new System.Drawing.Point(6, 59);
            this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
            this.lblVisibilityCriteria.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblVisibilityCriteria.Size = new System.Drawing.Size(90, 26);
            this.lblVisibilityCriteria.TabIndex = 69;
            this.lblVisibilityCriteria.Text = "Visibility criteria";
            this.lblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;           
            // 
            // gcCurrencyConfiguration
            // 
            this.gcCurrencyConfiguration.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.gcCurrencyConfiguration.Appearance.Options.UseBackColor = true;
            this.gcCurrencyConfiguration.Controls.Add(this.lblCurrencyConfPayment);
            this.gcCurrencyConfiguration.Controls.Add(this.cbCurrencyConfPayment);
            this.gcCurrencyConfiguration.Location = new System.Drawing.Point(10, 166);
            this.gcCurrencyConfiguration.Name = "gcCurrencyConfiguration";
            this.gcCurrencyConfiguration.Size = new System.Drawing.Size(399, 118);           
            this.gcCurrencyConfiguration.TabIndex = 74;
            this.gcCurrencyConfiguration.Text = "Currency Configuration";
            // 
            // lblCurrencyConfPayment
            // 
            this.lblCurrencyConfPayment.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblCurrencyConfPayment.Appearance.Options.UseBackColor = true;
            this.lblCurrencyConfPayment.Appearance.Options.UseTextOptions = true;
            this.lblCurrencyConfPayment.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCurrencyConfPayment.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCurrencyConfPayment.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCurrencyConfPayment.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCurrencyConfPayment.Location = new System.Drawing.Point(10, 25);
            this.lblCurrencyConfPayment.Name = "lblCurrencyConfPayment";
            this.lblCurrencyConfPayment.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCurrencyConfPayment.Size = new System.Drawing.Size(90, 26);
            this.lblCurrencyConfPayment.TabIndex = 0;
            this.lblCurrencyConfPayment.Text = "Payment";
            this.lblCurrencyConfPayment.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbCurrencyConfPayment
            // 
            this.cbCurrencyConfPayment.ComboFillSql = new string[] {
            "SELECT ",
            "pay.id,",
            "CAST(pay.code AS VARCHAR(30))||\' \'||COALESCE(lol.description, lsl.description" +
                ", pay.description)",
            "FROM payments pay",
            "LEFT JOIN lan_payments lol ON (lol.field_name = \'DESCRIPTION\' AND lol.language_id" +
                " = !!CurrentLanguageID AND lol.parent_id = pay.id)",
            "LEFT JOIN lan_payments lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language_id " +
                "= !!MainLanguageID AND lsl.parent_id = pay.id)",
            "WHERE pay.payment_type = 1",
            "ORDER BY pay.code"};
            this.cbCurrencyConfPayment.DbController = this.dbController;
            this.cbCurrencyConfPayment.DbFieldName = "PAYMENT_ID";
            this.cbCurrencyConfPayment.EditValue = "";
            this.cbCurrencyConfPayment.LabelControl = this.lblCurrencyConfPayment;
            this.cbCurrencyConfPayment.Location = new System.Drawing.Point(108, 28);
            this.cbCurrencyConfPayment.Name = "cbCurrencyConfPayment";
            this.cbCurrencyConfPayment.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbCurrencyConfPayment.Properties.PopupSizeable = true;
            this.cbCurrencyConfPayment.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbCurrencyConfPayment.Size = new System.Drawing.Size(169, 20);
            this.cbCurrencyConfPayment.TabIndex = 0;


            #region Generation
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ClientSize = new System.Drawing.Size(884, 521);
            this.EnableToolbarClean = false;
            this.EnableToolbarDelete = false;
            this.EnableToolbarInsert = false;
            this.EnableToolbarSearch = false;
            this.HideSearchGrid = true;
            this.ListSize = 215;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MenuText = "API Configuration";
            this.MinimumSize = new System.Drawing.Size(800, 560);
            this.Name = "ApiConfigurationForm";
            this.RelativeItemTypeName = "";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "General";
            this.RibbonPageName = "System";
            this.Text = "API Configuration";
            this.Load += new System.EventHandler(this.ParametersFormLoad);
            #endregion


            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabParameters)).EndInit();
            this.tabParameters.ResumeLayout(false);
            this.apiConfigurationPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpConfiguration)).EndInit();
            this.grpConfiguration.ResumeLayout(false);

            ((System.ComponentModel.ISupportInitialize)(this.gcOperatorsConfiguration)).EndInit();
            this.gcOperatorsConfiguration.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbPermissionProfile.Properties)).EndInit();

            ((System.ComponentModel.ISupportInitialize)(this.gcDebitorPaymentConfiguration)).EndInit();
            this.gcDebitorPaymentConfiguration.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbDebitorPaymentConfBehavior.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcCustomerConfiguration)).EndInit();
            this.gcCustomerConfiguration.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbCustomerConfCredit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCustomerConfPrepay.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcMainConfiguration)).EndInit();
            this.gcMainConfiguration.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbRegion.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbShop.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcCurrencyConfiguration)).EndInit();
            this.gcCurrencyConfiguration.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbCurrencyConfPayment.Properties)).EndInit();
            this.ResumeLayout(false);
        }        
        
        private void ParametersFormLoad(object sender, EventArgs e)
        {           
            if (!this.DesignMode)
            {                
                Globals.TranslateForm(this, false, null, null);                
            }
        }

        private void dbController_AfterSetupControls()
        {
            SetupDebitorPaymentBehaviors();
        }

        private void SetupDebitorPaymentBehaviors()
        {
            cbDebitorPaymentConfBehavior.Properties.Items.Add(Trl.T("Standard"), 0, -1);
            cbDebitorPaymentConfBehavior.Properties.Items.Add(Trl.T("Only this payment in transaction"), 1, -1);
            cbDebitorPaymentConfBehavior.Properties.Items.Add(Trl.T("Other software debitor"), 2, -1);
        }        
    }
}
