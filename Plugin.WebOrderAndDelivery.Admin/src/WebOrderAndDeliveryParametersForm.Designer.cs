namespace Plugin.WebOrderAndDelivery.Admin
{
    public partial class WebOrderAndDeliveryParametersForm : QUAVORIX.Admin.Components.FormBase
    {
        private void InitializeComponent()
        {
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(WebOrderAndDeliveryParametersForm));
            this.pnlCustomer = new DevExpress.XtraEditors.GroupControl();
            this.lblCreditLimitHigh = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edCreditLimitHigh = new QUAVORIX.Admin.Components.DbTextEdit();
            this.edPrepayLimitHigh = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblPrepayLimitHigh = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edPrepayLimitLow = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblPrepayLimitLow = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.chkVerifyCustomersViaEmail = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.lblCustomerPayment = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbPrepaymentPayment = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblCustomerVisibility = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbCustomerVisibilityCriteria = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.cbWebOperator = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblWebOperator = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbWebCashPayment = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblWebCashPayment = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblCreditCard = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbWebCreditCard = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.pnlWebTransactions = new DevExpress.XtraEditors.GroupControl();
            this.lblTopupPrepayment = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbTopupPrepayment = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.dbMaxItemsForceApprove = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblMaxItemsForceApprove = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.ckTableItemsApproval = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.chkSplitKeeporder = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.chkKeepTableOwnership = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.cbVoucher = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblVoucher = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblWebDebitorPayment = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbWebDebitorPayment = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblWebChequePayment = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbWebChequePayment = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblWebVoucherPayment = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbWebVoucherPayment = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblWebCreditCardPayment = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbWebCreditCardPayment = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.pnlTcpIntrnalConnection = new DevExpress.XtraEditors.GroupControl();
            this.pnlOverrideTcpConnection = new DevExpress.XtraEditors.GroupControl();
            this.edOverrideServerAddress = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblOverrideAddress = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.btnOverrideZensaroRefresh = new DevExpress.XtraEditors.SimpleButton();
            this.edOverrideAddressClient = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblOverrideAddressClient = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edOverrideTcpPort = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblOverrideTcpPort = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edOverrideVersion = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblOverrideVersion = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.btnDbRefresh = new DevExpress.XtraEditors.SimpleButton();
            this.edtcpServerAddressXClients = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lbltcpServerAddressXClients = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edtcpInternalServerPort = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lbltcpServerPort = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edtcpInternalServerAddress = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lbltcpServerAddress = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabMainParameters = new DevExpress.XtraTab.XtraTabPage();
            this.pnlDiscount = new DevExpress.XtraEditors.GroupControl();
            this.dbDiscountedItemsReadonly = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.lblZensaroDiscount = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbZensaroDiscount = new QUAVORIX.Admin.Components.DbComboBox();
            this.grpUserFields = new DevExpress.XtraEditors.GroupControl();
            this.grdLanguageMapping = new QUAVORIX.Admin.Components.DbGrid();
            this.vwLanguageMapping = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.pnlAuth = new DevExpress.XtraEditors.GroupControl();
            this.btnChgSUPassword = new DevExpress.XtraEditors.SimpleButton();
            this.edSuperUserUsername = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblSingleUserName = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.tabMailParameters = new DevExpress.XtraTab.XtraTabPage();
            this.pnlSendMailParameters = new DevExpress.XtraEditors.GroupControl();
            this.lblZensaroMailParametersByTransType = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.gdZensaroEmailParameters = new QUAVORIX.Admin.Components.DbGrid();
            this.vwZensaroEmailParameters = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.cbSmtpSettings = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblSmtpSettings = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edSupportREceivers = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblSupportReceivers = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblMailBodyTEmplate = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbMailBodyTemplate = new QUAVORIX.Admin.Components.DbComboBox();
            this.tabAdditionalParameters = new DevExpress.XtraTab.XtraTabPage();
            this.grpCustomAttributes = new DevExpress.XtraEditors.GroupControl();
            this.lblCustomAttributesCategory = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbCustomAttributesCategories = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.ucCustomAttributes = new QUAVORIX.Admin.CustomAttributes();
            this.entityInstantFeedbackSource1 = new DevExpress.Data.Linq.EntityInstantFeedbackSource();
            this.ckFreezeOrderItems = new QUAVORIX.Admin.Components.DbCheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlCustomer)).BeginInit();
            this.pnlCustomer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edCreditLimitHigh.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPrepayLimitHigh.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPrepayLimitLow.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkVerifyCustomersViaEmail.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPrepaymentPayment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCustomerVisibilityCriteria.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbWebOperator.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbWebCashPayment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbWebCreditCard.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlWebTransactions)).BeginInit();
            this.pnlWebTransactions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbTopupPrepayment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbMaxItemsForceApprove.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckTableItemsApproval.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSplitKeeporder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkKeepTableOwnership.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVoucher.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbWebDebitorPayment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbWebChequePayment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbWebVoucherPayment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbWebCreditCardPayment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlTcpIntrnalConnection)).BeginInit();
            this.pnlTcpIntrnalConnection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlOverrideTcpConnection)).BeginInit();
            this.pnlOverrideTcpConnection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edOverrideServerAddress.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edOverrideAddressClient.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edOverrideTcpPort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edOverrideVersion.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtcpServerAddressXClients.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtcpInternalServerPort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtcpInternalServerAddress.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabMainParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlDiscount)).BeginInit();
            this.pnlDiscount.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dbDiscountedItemsReadonly.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbZensaroDiscount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpUserFields)).BeginInit();
            this.grpUserFields.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdLanguageMapping)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwLanguageMapping)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlAuth)).BeginInit();
            this.pnlAuth.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edSuperUserUsername.Properties)).BeginInit();
            this.tabMailParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlSendMailParameters)).BeginInit();
            this.pnlSendMailParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gdZensaroEmailParameters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwZensaroEmailParameters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSmtpSettings.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSupportREceivers.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbMailBodyTemplate.Properties)).BeginInit();
            this.tabAdditionalParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpCustomAttributes)).BeginInit();
            this.grpCustomAttributes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbCustomAttributesCategories.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckFreezeOrderItems.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.tabControl);
            this.pnlControls.Location = new System.Drawing.Point(0, 0);
            this.pnlControls.Size = new System.Drawing.Size(975, 593);
            // 
            // dbController
            // 
            this.dbController.DbTableName = "ZENSARO_PARAMETERS";
            this.dbController.AfterSetupControls += new QUAVORIX.Admin.Components.SimpleEvent(this.dbController_AfterSetupControls);
            this.dbController.ClearExtraControls += new QUAVORIX.Admin.Components.SimpleEvent(this.dbController_ClearExtraControls);
            // 
            // pnlCustomer
            // 
            this.pnlCustomer.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pnlCustomer.Appearance.Options.UseBackColor = true;
            this.pnlCustomer.Controls.Add(this.lblCreditLimitHigh);
            this.pnlCustomer.Controls.Add(this.edCreditLimitHigh);
            this.pnlCustomer.Controls.Add(this.edPrepayLimitHigh);
            this.pnlCustomer.Controls.Add(this.lblPrepayLimitHigh);
            this.pnlCustomer.Controls.Add(this.edPrepayLimitLow);
            this.pnlCustomer.Controls.Add(this.lblPrepayLimitLow);
            this.pnlCustomer.Controls.Add(this.chkVerifyCustomersViaEmail);
            this.pnlCustomer.Controls.Add(this.lblCustomerPayment);
            this.pnlCustomer.Controls.Add(this.cbPrepaymentPayment);
            this.pnlCustomer.Controls.Add(this.lblCustomerVisibility);
            this.pnlCustomer.Controls.Add(this.cbCustomerVisibilityCriteria);
            this.pnlCustomer.Location = new System.Drawing.Point(3, 234);
            this.pnlCustomer.Name = "pnlCustomer";
            this.pnlCustomer.Padding = new System.Windows.Forms.Padding(3);
            this.pnlCustomer.Size = new System.Drawing.Size(957, 90);
            this.pnlCustomer.TabIndex = 1;
            this.pnlCustomer.Text = "New customer default parameters";
            // 
            // lblCreditLimitHigh
            // 
            this.lblCreditLimitHigh.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblCreditLimitHigh.Appearance.Options.UseBackColor = true;
            this.lblCreditLimitHigh.Appearance.Options.UseTextOptions = true;
            this.lblCreditLimitHigh.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCreditLimitHigh.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCreditLimitHigh.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblCreditLimitHigh.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCreditLimitHigh.Location = new System.Drawing.Point(684, 51);
            this.lblCreditLimitHigh.Name = "lblCreditLimitHigh";
            this.lblCreditLimitHigh.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCreditLimitHigh.Size = new System.Drawing.Size(175, 26);
            this.lblCreditLimitHigh.TabIndex = 10;
            this.lblCreditLimitHigh.Text = "Credit balance limit high";
            this.lblCreditLimitHigh.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edCreditLimitHigh
            // 
            this.edCreditLimitHigh.DbController = this.dbController;
            this.edCreditLimitHigh.DbFieldName = "CREDIT_LIMIT_HIGH";
            this.edCreditLimitHigh.EditValue = "";
            this.edCreditLimitHigh.LabelControl = this.lblCreditLimitHigh;
            this.edCreditLimitHigh.Location = new System.Drawing.Point(865, 54);
            this.edCreditLimitHigh.Name = "edCreditLimitHigh";
            this.edCreditLimitHigh.Size = new System.Drawing.Size(80, 20);
            this.edCreditLimitHigh.TabIndex = 9;
            // 
            // edPrepayLimitHigh
            // 
            this.edPrepayLimitHigh.DbController = this.dbController;
            this.edPrepayLimitHigh.DbFieldName = "PREPAY_LIMIT_HIGH";
            this.edPrepayLimitHigh.EditValue = "";
            this.edPrepayLimitHigh.LabelControl = this.lblPrepayLimitHigh;
            this.edPrepayLimitHigh.Location = new System.Drawing.Point(587, 54);
            this.edPrepayLimitHigh.Name = "edPrepayLimitHigh";
            this.edPrepayLimitHigh.Size = new System.Drawing.Size(80, 20);
            this.edPrepayLimitHigh.TabIndex = 7;
            // 
            // lblPrepayLimitHigh
            // 
            this.lblPrepayLimitHigh.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblPrepayLimitHigh.Appearance.Options.UseBackColor = true;
            this.lblPrepayLimitHigh.Appearance.Options.UseTextOptions = true;
            this.lblPrepayLimitHigh.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblPrepayLimitHigh.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblPrepayLimitHigh.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblPrepayLimitHigh.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblPrepayLimitHigh.Location = new System.Drawing.Point(378, 50);
            this.lblPrepayLimitHigh.Name = "lblPrepayLimitHigh";
            this.lblPrepayLimitHigh.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblPrepayLimitHigh.Size = new System.Drawing.Size(205, 26);
            this.lblPrepayLimitHigh.TabIndex = 6;
            this.lblPrepayLimitHigh.Text = "Prepayment balance limit high";
            this.lblPrepayLimitHigh.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edPrepayLimitLow
            // 
            this.edPrepayLimitLow.DbController = this.dbController;
            this.edPrepayLimitLow.DbFieldName = "PREPAY_LIMIT_LOW";
            this.edPrepayLimitLow.DefaultValue = "0";
            this.edPrepayLimitLow.EditValue = "";
            this.edPrepayLimitLow.LabelControl = this.lblPrepayLimitLow;
            this.edPrepayLimitLow.Location = new System.Drawing.Point(587, 28);
            this.edPrepayLimitLow.Name = "edPrepayLimitLow";
            this.edPrepayLimitLow.Size = new System.Drawing.Size(80, 20);
            this.edPrepayLimitLow.TabIndex = 5;
            // 
            // lblPrepayLimitLow
            // 
            this.lblPrepayLimitLow.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblPrepayLimitLow.Appearance.Options.UseBackColor = true;
            this.lblPrepayLimitLow.Appearance.Options.UseTextOptions = true;
            this.lblPrepayLimitLow.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblPrepayLimitLow.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblPrepayLimitLow.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblPrepayLimitLow.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblPrepayLimitLow.Location = new System.Drawing.Point(378, 24);
            this.lblPrepayLimitLow.Name = "lblPrepayLimitLow";
            this.lblPrepayLimitLow.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblPrepayLimitLow.Size = new System.Drawing.Size(204, 26);
            this.lblPrepayLimitLow.TabIndex = 4;
            this.lblPrepayLimitLow.Text = "Prepayment balance limit low";
            this.lblPrepayLimitLow.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkVerifyCustomersViaEmail
            // 
            this.chkVerifyCustomersViaEmail.DbController = this.dbController;
            this.chkVerifyCustomersViaEmail.DbFieldName = "VERIFY_CUSTOMERS_VIA_EMAIL";
            this.chkVerifyCustomersViaEmail.Location = new System.Drawing.Point(684, 29);
            this.chkVerifyCustomersViaEmail.Name = "chkVerifyCustomersViaEmail";
            this.chkVerifyCustomersViaEmail.Properties.Caption = "Enable 2 step activation account";
            this.chkVerifyCustomersViaEmail.Size = new System.Drawing.Size(261, 20);
            this.chkVerifyCustomersViaEmail.TabIndex = 8;
            this.chkVerifyCustomersViaEmail.ToolTip = "When true the cutomers identity is verified via e-mail";
            // 
            // lblCustomerPayment
            // 
            this.lblCustomerPayment.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblCustomerPayment.Appearance.Options.UseBackColor = true;
            this.lblCustomerPayment.Appearance.Options.UseTextOptions = true;
            this.lblCustomerPayment.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCustomerPayment.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCustomerPayment.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCustomerPayment.Location = new System.Drawing.Point(9, 53);
            this.lblCustomerPayment.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCustomerPayment.Name = "lblCustomerPayment";
            this.lblCustomerPayment.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblCustomerPayment.Size = new System.Drawing.Size(119, 21);
            this.lblCustomerPayment.TabIndex = 2;
            this.lblCustomerPayment.Text = "Payment";
            this.lblCustomerPayment.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbPrepaymentPayment
            // 
            this.cbPrepaymentPayment.ComboFillSql = new string[]
            {
                "SELECT id,code,description", "FROM payments", "WHERE payment_type = 2", "ORDER BY code"
            };
            this.cbPrepaymentPayment.DbController = this.dbController;
            this.cbPrepaymentPayment.DbFieldName = "CUSTOMER_PAYMENT_ID";
            this.cbPrepaymentPayment.EditWidth = 80;
            this.cbPrepaymentPayment.LabelControl = this.lblCustomerPayment;
            this.cbPrepaymentPayment.Location = new System.Drawing.Point(162, 55);
            this.cbPrepaymentPayment.Name = "cbPrepaymentPayment";
            this.cbPrepaymentPayment.Properties.Buttons.AddRange(
                new DevExpress.XtraEditors.Controls.EditorButton[]
                {
                    new DevExpress.XtraEditors.Controls.EditorButton(
                        DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
                });
            this.cbPrepaymentPayment.SearchColumnNames =
                new string[] {
                    "Code",
                    "Description"
                };
            this.cbPrepaymentPayment.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbPrepaymentPayment.Size = new System.Drawing.Size(211, 20);
            this.cbPrepaymentPayment.TabIndex = 3;
            this.cbPrepaymentPayment.ToOpenFormName = null;
            // 
            // lblCustomerVisibility
            // 
            this.lblCustomerVisibility.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblCustomerVisibility.Appearance.Options.UseBackColor = true;
            this.lblCustomerVisibility.Appearance.Options.UseTextOptions = true;
            this.lblCustomerVisibility.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCustomerVisibility.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCustomerVisibility.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCustomerVisibility.Location = new System.Drawing.Point(7, 24);
            this.lblCustomerVisibility.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCustomerVisibility.Name = "lblCustomerVisibility";
            this.lblCustomerVisibility.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblCustomerVisibility.Size = new System.Drawing.Size(143, 21);
            this.lblCustomerVisibility.TabIndex = 0;
            this.lblCustomerVisibility.Text = "Visibility criteria";
            this.lblCustomerVisibility.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbCustomerVisibilityCriteria
            // 
            this.cbCustomerVisibilityCriteria.AlphanumericSort = true;
            this.cbCustomerVisibilityCriteria.ComboFillSql = new string[]
            {
                "SELECT ", "visibility_criteria.id,",
                "visibility_criteria.code, visibility_criteria.description as description,",
                "  !!ReadOnlyVisibilityTable", "FROM visibility_criteria",
                "LEFT OUTER JOIN visibility_categories vc ON ", "  visibility_criteria.visibility_category_id = vc.id",
                "WHERE",
                "  COALESCE (vc.apply_customers, 1) = 1", "!!VisibilityTableFilter"
            };
            this.cbCustomerVisibilityCriteria.DbController = this.dbController;
            this.cbCustomerVisibilityCriteria.DbFieldName = "CUSTOMER_VISIBILITY_ID";
            this.cbCustomerVisibilityCriteria.EditWidth = 80;
            this.cbCustomerVisibilityCriteria.LabelControl = this.lblCustomerVisibility;
            this.cbCustomerVisibilityCriteria.Location = new System.Drawing.Point(162, 26);
            this.cbCustomerVisibilityCriteria.Name = "cbCustomerVisibilityCriteria";
            this.cbCustomerVisibilityCriteria.Properties.Buttons.AddRange(
                new DevExpress.XtraEditors.Controls.EditorButton[]
                {
                    new DevExpress.XtraEditors.Controls.EditorButton(
                        DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
                });
            this.cbCustomerVisibilityCriteria.SearchColumnNames =
                new string[] { "Code", "Description" };
            this.cbCustomerVisibilityCriteria.Size = new System.Drawing.Size(211, 20);
            this.cbCustomerVisibilityCriteria.TabIndex = 1;
            this.cbCustomerVisibilityCriteria.ToOpenFormName = null;
            // 
            // cbWebOperator
            // 
            this.cbWebOperator.ComboFillSql = new string[]
            {
                "SELECT id,code,description", "FROM operators", "ORDER BY code"
            };
            this.cbWebOperator.DbController = this.dbController;
            this.cbWebOperator.DbFieldName = "OPERATOR_ID";
            this.cbWebOperator.EditWidth = 80;
            this.cbWebOperator.LabelControl = this.lblWebOperator;
            this.cbWebOperator.Location = new System.Drawing.Point(105, 26);
            this.cbWebOperator.Name = "cbWebOperator";
            this.cbWebOperator.Properties.Buttons.AddRange(
                new DevExpress.XtraEditors.Controls.EditorButton[]
                {
                    new DevExpress.XtraEditors.Controls.EditorButton(
                        DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
                });
            this.cbWebOperator.SearchColumnNames =
                new string[] { "Code", "Description" };
            this.cbWebOperator.Size = new System.Drawing.Size(139, 20);
            this.cbWebOperator.TabIndex = 1;
            this.cbWebOperator.ToOpenFormName = null;
            // 
            // lblWebOperator
            // 
            this.lblWebOperator.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblWebOperator.Appearance.Options.UseBackColor = true;
            this.lblWebOperator.Appearance.Options.UseTextOptions = true;
            this.lblWebOperator.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblWebOperator.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblWebOperator.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblWebOperator.Location = new System.Drawing.Point(7, 24);
            this.lblWebOperator.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblWebOperator.Name = "lblWebOperator";
            this.lblWebOperator.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblWebOperator.Size = new System.Drawing.Size(91, 21);
            this.lblWebOperator.TabIndex = 0;
            this.lblWebOperator.Text = "Operator";
            this.lblWebOperator.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbWebCashPayment
            // 
            this.cbWebCashPayment.ComboFillSql = new string[]
            {
                "SELECT id,code,description", "FROM payments", "WHERE 1 = 1", "ORDER BY code"
            };
            this.cbWebCashPayment.DbController = this.dbController;
            this.cbWebCashPayment.DbFieldName = "WEBORDERS_PAYMENT_ID";
            this.cbWebCashPayment.EditWidth = 80;
            this.cbWebCashPayment.LabelControl = this.lblWebCashPayment;
            this.cbWebCashPayment.Location = new System.Drawing.Point(443, 26);
            this.cbWebCashPayment.Name = "cbWebCashPayment";
            this.cbWebCashPayment.Properties.Buttons.AddRange(
                new DevExpress.XtraEditors.Controls.EditorButton[]
                {
                    new DevExpress.XtraEditors.Controls.EditorButton(
                        DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
                });
            this.cbWebCashPayment.SearchColumnNames =
                new string[] { "Code", "Description" };
            this.cbWebCashPayment.Size = new System.Drawing.Size(139, 20);
            this.cbWebCashPayment.TabIndex = 12;
            this.cbWebCashPayment.ToOpenFormName = null;
            // 
            // lblWebCashPayment
            // 
            this.lblWebCashPayment.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblWebCashPayment.Appearance.Options.UseBackColor = true;
            this.lblWebCashPayment.Appearance.Options.UseTextOptions = true;
            this.lblWebCashPayment.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblWebCashPayment.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblWebCashPayment.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblWebCashPayment.Location = new System.Drawing.Point(288, 24);
            this.lblWebCashPayment.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblWebCashPayment.Name = "lblWebCashPayment";
            this.lblWebCashPayment.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblWebCashPayment.Size = new System.Drawing.Size(143, 21);
            this.lblWebCashPayment.TabIndex = 11;
            this.lblWebCashPayment.Text = "Web cash payment (default)";
            this.lblWebCashPayment.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCreditCard
            // 
            this.lblCreditCard.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblCreditCard.Appearance.Options.UseBackColor = true;
            this.lblCreditCard.Appearance.Options.UseTextOptions = true;
            this.lblCreditCard.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCreditCard.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCreditCard.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCreditCard.Location = new System.Drawing.Point(7, 50);
            this.lblCreditCard.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCreditCard.Name = "lblCreditCard";
            this.lblCreditCard.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblCreditCard.Size = new System.Drawing.Size(91, 21);
            this.lblCreditCard.TabIndex = 2;
            this.lblCreditCard.Text = "Creditcard";
            this.lblCreditCard.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbWebCreditCard
            // 
            this.cbWebCreditCard.ComboFillSql = new string[]
            {
                "SELECT id,code,description", "FROM credit_cards", "ORDER BY code"
            };
            this.cbWebCreditCard.DbController = this.dbController;
            this.cbWebCreditCard.DbFieldName = "CREDITCARD_ID";
            this.cbWebCreditCard.EditWidth = 80;
            this.cbWebCreditCard.LabelControl = this.lblCreditCard;
            this.cbWebCreditCard.Location = new System.Drawing.Point(105, 50);
            this.cbWebCreditCard.Name = "cbWebCreditCard";
            this.cbWebCreditCard.Properties.Buttons.AddRange(
                new DevExpress.XtraEditors.Controls.EditorButton[]
                {
                    new DevExpress.XtraEditors.Controls.EditorButton(
                        DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
                });
            this.cbWebCreditCard.SearchColumnNames =
                new string[] { "Code", "Description" };
            this.cbWebCreditCard.Size = new System.Drawing.Size(139, 20);
            this.cbWebCreditCard.TabIndex = 3;
            this.cbWebCreditCard.ToOpenFormName = null;
            // 
            // pnlWebTransactions
            // 
            this.pnlWebTransactions.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pnlWebTransactions.Appearance.Options.UseBackColor = true;
            this.pnlWebTransactions.Controls.Add(this.ckFreezeOrderItems);
            this.pnlWebTransactions.Controls.Add(this.lblTopupPrepayment);
            this.pnlWebTransactions.Controls.Add(this.cbTopupPrepayment);
            this.pnlWebTransactions.Controls.Add(this.dbMaxItemsForceApprove);
            this.pnlWebTransactions.Controls.Add(this.lblMaxItemsForceApprove);
            this.pnlWebTransactions.Controls.Add(this.ckTableItemsApproval);
            this.pnlWebTransactions.Controls.Add(this.chkSplitKeeporder);
            this.pnlWebTransactions.Controls.Add(this.chkKeepTableOwnership);
            this.pnlWebTransactions.Controls.Add(this.cbVoucher);
            this.pnlWebTransactions.Controls.Add(this.lblVoucher);
            this.pnlWebTransactions.Controls.Add(this.lblWebDebitorPayment);
            this.pnlWebTransactions.Controls.Add(this.cbWebDebitorPayment);
            this.pnlWebTransactions.Controls.Add(this.lblWebChequePayment);
            this.pnlWebTransactions.Controls.Add(this.cbWebChequePayment);
            this.pnlWebTransactions.Controls.Add(this.lblWebVoucherPayment);
            this.pnlWebTransactions.Controls.Add(this.cbWebVoucherPayment);
            this.pnlWebTransactions.Controls.Add(this.lblWebCreditCardPayment);
            this.pnlWebTransactions.Controls.Add(this.cbWebCreditCardPayment);
            this.pnlWebTransactions.Controls.Add(this.cbWebCreditCard);
            this.pnlWebTransactions.Controls.Add(this.lblCreditCard);
            this.pnlWebTransactions.Controls.Add(this.lblWebCashPayment);
            this.pnlWebTransactions.Controls.Add(this.cbWebCashPayment);
            this.pnlWebTransactions.Controls.Add(this.lblWebOperator);
            this.pnlWebTransactions.Controls.Add(this.cbWebOperator);
            this.pnlWebTransactions.Location = new System.Drawing.Point(3, 0);
            this.pnlWebTransactions.Name = "pnlWebTransactions";
            this.pnlWebTransactions.Padding = new System.Windows.Forms.Padding(3);
            this.pnlWebTransactions.Size = new System.Drawing.Size(593, 228);
            this.pnlWebTransactions.TabIndex = 29;
            this.pnlWebTransactions.Text = "Transactions default values";
            // 
            // lblTopupPrepayment
            // 
            this.lblTopupPrepayment.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblTopupPrepayment.Appearance.Options.UseBackColor = true;
            this.lblTopupPrepayment.Appearance.Options.UseTextOptions = true;
            this.lblTopupPrepayment.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTopupPrepayment.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTopupPrepayment.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTopupPrepayment.Location = new System.Drawing.Point(288, 145);
            this.lblTopupPrepayment.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTopupPrepayment.Name = "lblTopupPrepayment";
            this.lblTopupPrepayment.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblTopupPrepayment.Size = new System.Drawing.Size(143, 21);
            this.lblTopupPrepayment.TabIndex = 21;
            this.lblTopupPrepayment.Text = "Topup Prepayment payment";
            this.lblTopupPrepayment.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbTopupPrepayment
            // 
            this.cbTopupPrepayment.ComboFillSql = new string[]
            {
                "SELECT id,code,description", "FROM payments", "WHERE payment_type IN (3, 4, 6)", "ORDER BY code"
            };
            this.cbTopupPrepayment.DbController = this.dbController;
            this.cbTopupPrepayment.DbFieldName = "CUSTOMER_TOPUP_PAY_ID";
            this.cbTopupPrepayment.EditWidth = 80;
            this.cbTopupPrepayment.LabelControl = this.lblTopupPrepayment;
            this.cbTopupPrepayment.Location = new System.Drawing.Point(444, 146);
            this.cbTopupPrepayment.Name = "cbTopupPrepayment";
            this.cbTopupPrepayment.PageSize = 10023;
            this.cbTopupPrepayment.Properties.Buttons.AddRange(
                new DevExpress.XtraEditors.Controls.EditorButton[]
                {
                    new DevExpress.XtraEditors.Controls.EditorButton(
                        DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
                });
            this.cbTopupPrepayment.SearchColumnNames =
                new string[] { "Code", "Description" };
            this.cbTopupPrepayment.Size = new System.Drawing.Size(139, 20);
            this.cbTopupPrepayment.TabIndex = 22;
            this.cbTopupPrepayment.ToOpenFormName = null;
            // 
            // dbMaxItemsForceApprove
            // 
            this.dbMaxItemsForceApprove.DbController = this.dbController;
            this.dbMaxItemsForceApprove.DbFieldName = "TABLE_NUMITEMS_APPROVAL";
            this.dbMaxItemsForceApprove.EditValue = "";
            this.dbMaxItemsForceApprove.LabelControl = this.lblMaxItemsForceApprove;
            this.dbMaxItemsForceApprove.Location = new System.Drawing.Point(444, 172);
            this.dbMaxItemsForceApprove.Name = "dbMaxItemsForceApprove";
            this.dbMaxItemsForceApprove.Size = new System.Drawing.Size(138, 20);
            this.dbMaxItemsForceApprove.TabIndex = 10;
            // 
            // lblMaxItemsForceApprove
            // 
            this.lblMaxItemsForceApprove.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblMaxItemsForceApprove.Appearance.Options.UseBackColor = true;
            this.lblMaxItemsForceApprove.Appearance.Options.UseTextOptions = true;
            this.lblMaxItemsForceApprove.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblMaxItemsForceApprove.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblMaxItemsForceApprove.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblMaxItemsForceApprove.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblMaxItemsForceApprove.Location = new System.Drawing.Point(288, 169);
            this.lblMaxItemsForceApprove.Name = "lblMaxItemsForceApprove";
            this.lblMaxItemsForceApprove.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblMaxItemsForceApprove.Size = new System.Drawing.Size(123, 26);
            this.lblMaxItemsForceApprove.TabIndex = 9;
            this.lblMaxItemsForceApprove.Text = "Max items per guest";
            this.lblMaxItemsForceApprove.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblMaxItemsForceApprove.ToolTip =
                "Indicate the maximum number of items per guest without requiring approval." +
                "\\nIf the number of articles is greater, the approval will be forced." +
                "\\nIf not defined, an approval will never be required.";
            // 
            // ckTableItemsApproval
            // 
            this.ckTableItemsApproval.DbController = this.dbController;
            this.ckTableItemsApproval.DbFieldName = "TABLE_ITEMS_APPROVAL";
            this.ckTableItemsApproval.Location = new System.Drawing.Point(6, 146);
            this.ckTableItemsApproval.Name = "ckTableItemsApproval";
            this.ckTableItemsApproval.Properties.Caption = "Operator Suspension Approval";
            this.ckTableItemsApproval.Size = new System.Drawing.Size(227, 20);
            this.ckTableItemsApproval.TabIndex = 8;
            this.ckTableItemsApproval.ToolTip =
                "If checked, the items added by a customer using the app must be approved by an operator ";
            // 
            // chkSplitKeeporder
            // 
            this.chkSplitKeeporder.DbController = this.dbController;
            this.chkSplitKeeporder.DbFieldName = "SPLIT_KEEPORDER";
            this.chkSplitKeeporder.Location = new System.Drawing.Point(6, 121);
            this.chkSplitKeeporder.Name = "chkSplitKeeporder";
            this.chkSplitKeeporder.Properties.Caption = "Keep order as a block during split";
            this.chkSplitKeeporder.Size = new System.Drawing.Size(227, 20);
            this.chkSplitKeeporder.TabIndex = 7;
            this.chkSplitKeeporder.ToolTip =
                "If checked, when performing a split within the\r\ncash register, all the items belonging to a web\r\norder are moved together, preventing to move\r\npartially a web order.";
            // 
            // chkKeepTableOwnership
            // 
            this.chkKeepTableOwnership.DbController = this.dbController;
            this.chkKeepTableOwnership.DbFieldName = "KEEP_TABLE_OWNERSHIP";
            this.chkKeepTableOwnership.Location = new System.Drawing.Point(6, 98);
            this.chkKeepTableOwnership.Name = "chkKeepTableOwnership";
            this.chkKeepTableOwnership.Properties.Caption = "Keep table ownership";
            this.chkKeepTableOwnership.Size = new System.Drawing.Size(227, 20);
            this.chkKeepTableOwnership.TabIndex = 6;
            this.chkKeepTableOwnership.ToolTip =
                "If not checked, the ownership of tables \r\ncreated by the ZENSARO operator is transferred\r\nto the operator retrieving the table.";
            // 
            // cbVoucher
            // 
            this.cbVoucher.ComboFillSql = new string[]
            {
                "SELECT id,code,description", "FROM vouchers", "ORDER BY code"
            };
            this.cbVoucher.DbController = this.dbController;
            this.cbVoucher.DbFieldName = "VOUCHER_ID";
            this.cbVoucher.EditWidth = 80;
            this.cbVoucher.LabelControl = this.lblVoucher;
            this.cbVoucher.Location = new System.Drawing.Point(105, 75);
            this.cbVoucher.Name = "cbVoucher";
            this.cbVoucher.Properties.Buttons.AddRange(
                new DevExpress.XtraEditors.Controls.EditorButton[]
                {
                    new DevExpress.XtraEditors.Controls.EditorButton(
                        DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
                });
            this.cbVoucher.SearchColumnNames =
                new string[] { "Code", "Description" };
            this.cbVoucher.Size = new System.Drawing.Size(139, 20);
            this.cbVoucher.TabIndex = 5;
            this.cbVoucher.ToOpenFormName = null;
            // 
            // lblVoucher
            // 
            this.lblVoucher.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblVoucher.Appearance.Options.UseBackColor = true;
            this.lblVoucher.Appearance.Options.UseTextOptions = true;
            this.lblVoucher.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblVoucher.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblVoucher.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblVoucher.Location = new System.Drawing.Point(7, 73);
            this.lblVoucher.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblVoucher.Name = "lblVoucher";
            this.lblVoucher.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblVoucher.Size = new System.Drawing.Size(96, 21);
            this.lblVoucher.TabIndex = 4;
            this.lblVoucher.Text = "Voucher";
            this.lblVoucher.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblWebDebitorPayment
            // 
            this.lblWebDebitorPayment.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblWebDebitorPayment.Appearance.Options.UseBackColor = true;
            this.lblWebDebitorPayment.Appearance.Options.UseTextOptions = true;
            this.lblWebDebitorPayment.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblWebDebitorPayment.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblWebDebitorPayment.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblWebDebitorPayment.Location = new System.Drawing.Point(288, 120);
            this.lblWebDebitorPayment.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblWebDebitorPayment.Name = "lblWebDebitorPayment";
            this.lblWebDebitorPayment.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblWebDebitorPayment.Size = new System.Drawing.Size(143, 21);
            this.lblWebDebitorPayment.TabIndex = 19;
            this.lblWebDebitorPayment.Text = "Web debitor payment";
            this.lblWebDebitorPayment.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbWebDebitorPayment
            // 
            this.cbWebDebitorPayment.ComboFillSql = new string[]
            {
                "SELECT id,code,description", "FROM payments", "WHERE payment_type = 6", "ORDER BY code"
            };
            this.cbWebDebitorPayment.DbController = this.dbController;
            this.cbWebDebitorPayment.DbFieldName = "DEBITOR_PAYMENT_ID";
            this.cbWebDebitorPayment.EditWidth = 80;
            this.cbWebDebitorPayment.LabelControl = this.lblWebDebitorPayment;
            this.cbWebDebitorPayment.Location = new System.Drawing.Point(443, 122);
            this.cbWebDebitorPayment.Name = "cbWebDebitorPayment";
            this.cbWebDebitorPayment.Properties.Buttons.AddRange(
                new DevExpress.XtraEditors.Controls.EditorButton[]
                {
                    new DevExpress.XtraEditors.Controls.EditorButton(
                        DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
                });
            this.cbWebDebitorPayment.SearchColumnNames =
                new string[] { "Code", "Description" };
            this.cbWebDebitorPayment.Size = new System.Drawing.Size(139, 20);
            this.cbWebDebitorPayment.TabIndex = 20;
            this.cbWebDebitorPayment.ToOpenFormName = null;
            // 
            // lblWebChequePayment
            // 
            this.lblWebChequePayment.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblWebChequePayment.Appearance.Options.UseBackColor = true;
            this.lblWebChequePayment.Appearance.Options.UseTextOptions = true;
            this.lblWebChequePayment.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblWebChequePayment.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblWebChequePayment.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblWebChequePayment.Location = new System.Drawing.Point(288, 96);
            this.lblWebChequePayment.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblWebChequePayment.Name = "lblWebChequePayment";
            this.lblWebChequePayment.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblWebChequePayment.Size = new System.Drawing.Size(143, 21);
            this.lblWebChequePayment.TabIndex = 17;
            this.lblWebChequePayment.Text = "Web cheque payment";
            this.lblWebChequePayment.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbWebChequePayment
            // 
            this.cbWebChequePayment.ComboFillSql = new string[]
            {
                "SELECT id,code,description", "FROM payments", "WHERE payment_type = 5", "ORDER BY code"
            };
            this.cbWebChequePayment.DbController = this.dbController;
            this.cbWebChequePayment.DbFieldName = "CHEQUE_PAYMENT_ID";
            this.cbWebChequePayment.EditWidth = 80;
            this.cbWebChequePayment.LabelControl = this.lblWebChequePayment;
            this.cbWebChequePayment.Location = new System.Drawing.Point(443, 98);
            this.cbWebChequePayment.Name = "cbWebChequePayment";
            this.cbWebChequePayment.Properties.Buttons.AddRange(
                new DevExpress.XtraEditors.Controls.EditorButton[]
                {
                    new DevExpress.XtraEditors.Controls.EditorButton(
                        DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
                });
            this.cbWebChequePayment.SearchColumnNames =
                new string[] { "Code", "Description" };
            this.cbWebChequePayment.Size = new System.Drawing.Size(139, 20);
            this.cbWebChequePayment.TabIndex = 18;
            this.cbWebChequePayment.ToOpenFormName = null;
            // 
            // lblWebVoucherPayment
            // 
            this.lblWebVoucherPayment.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblWebVoucherPayment.Appearance.Options.UseBackColor = true;
            this.lblWebVoucherPayment.Appearance.Options.UseTextOptions = true;
            this.lblWebVoucherPayment.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblWebVoucherPayment.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblWebVoucherPayment.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblWebVoucherPayment.Location = new System.Drawing.Point(288, 72);
            this.lblWebVoucherPayment.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblWebVoucherPayment.Name = "lblWebVoucherPayment";
            this.lblWebVoucherPayment.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblWebVoucherPayment.Size = new System.Drawing.Size(143, 21);
            this.lblWebVoucherPayment.TabIndex = 15;
            this.lblWebVoucherPayment.Text = "Web voucher payment";
            this.lblWebVoucherPayment.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbWebVoucherPayment
            // 
            this.cbWebVoucherPayment.ComboFillSql = new string[]
            {
                "SELECT id,code,description", "FROM payments", "WHERE payment_type = 4", "ORDER BY code"
            };
            this.cbWebVoucherPayment.DbController = this.dbController;
            this.cbWebVoucherPayment.DbFieldName = "VOUCHER_PAYMENT_ID";
            this.cbWebVoucherPayment.EditWidth = 80;
            this.cbWebVoucherPayment.LabelControl = this.lblWebVoucherPayment;
            this.cbWebVoucherPayment.Location = new System.Drawing.Point(443, 74);
            this.cbWebVoucherPayment.Name = "cbWebVoucherPayment";
            this.cbWebVoucherPayment.Properties.Buttons.AddRange(
                new DevExpress.XtraEditors.Controls.EditorButton[]
                {
                    new DevExpress.XtraEditors.Controls.EditorButton(
                        DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
                });
            this.cbWebVoucherPayment.SearchColumnNames =
                new string[] { "Code", "Description" };
            this.cbWebVoucherPayment.Size = new System.Drawing.Size(139, 20);
            this.cbWebVoucherPayment.TabIndex = 16;
            this.cbWebVoucherPayment.ToOpenFormName = null;
            // 
            // lblWebCreditCardPayment
            // 
            this.lblWebCreditCardPayment.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblWebCreditCardPayment.Appearance.Options.UseBackColor = true;
            this.lblWebCreditCardPayment.Appearance.Options.UseTextOptions = true;
            this.lblWebCreditCardPayment.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblWebCreditCardPayment.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblWebCreditCardPayment.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblWebCreditCardPayment.Location = new System.Drawing.Point(288, 48);
            this.lblWebCreditCardPayment.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblWebCreditCardPayment.Name = "lblWebCreditCardPayment";
            this.lblWebCreditCardPayment.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblWebCreditCardPayment.Size = new System.Drawing.Size(143, 21);
            this.lblWebCreditCardPayment.TabIndex = 13;
            this.lblWebCreditCardPayment.Text = "Web creditcard payment";
            this.lblWebCreditCardPayment.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbWebCreditCardPayment
            // 
            this.cbWebCreditCardPayment.ComboFillSql = new string[]
            {
                "SELECT id,code,description", "FROM payments", "WHERE payment_type = 3", "ORDER BY code"
            };
            this.cbWebCreditCardPayment.DbController = this.dbController;
            this.cbWebCreditCardPayment.DbFieldName = "CREDITCARD_PAYMENT_ID";
            this.cbWebCreditCardPayment.EditWidth = 80;
            this.cbWebCreditCardPayment.LabelControl = this.lblWebCreditCardPayment;
            this.cbWebCreditCardPayment.Location = new System.Drawing.Point(443, 50);
            this.cbWebCreditCardPayment.Name = "cbWebCreditCardPayment";
            this.cbWebCreditCardPayment.Properties.Buttons.AddRange(
                new DevExpress.XtraEditors.Controls.EditorButton[]
                {
                    new DevExpress.XtraEditors.Controls.EditorButton(
                        DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
                });
            this.cbWebCreditCardPayment.SearchColumnNames =
                new string[] { "Code", "Description" };
            this.cbWebCreditCardPayment.Size = new System.Drawing.Size(139, 20);
            this.cbWebCreditCardPayment.TabIndex = 14;
            this.cbWebCreditCardPayment.ToOpenFormName = null;
            // 
            // pnlTcpIntrnalConnection
            // 
            this.pnlTcpIntrnalConnection.Controls.Add(this.pnlOverrideTcpConnection);
            this.pnlTcpIntrnalConnection.Controls.Add(this.btnDbRefresh);
            this.pnlTcpIntrnalConnection.Controls.Add(this.edtcpServerAddressXClients);
            this.pnlTcpIntrnalConnection.Controls.Add(this.lbltcpServerAddressXClients);
            this.pnlTcpIntrnalConnection.Controls.Add(this.edtcpInternalServerPort);
            this.pnlTcpIntrnalConnection.Controls.Add(this.lbltcpServerPort);
            this.pnlTcpIntrnalConnection.Controls.Add(this.edtcpInternalServerAddress);
            this.pnlTcpIntrnalConnection.Controls.Add(this.lbltcpServerAddress);
            this.pnlTcpIntrnalConnection.Location = new System.Drawing.Point(3, 329);
            this.pnlTcpIntrnalConnection.Name = "pnlTcpIntrnalConnection";
            this.pnlTcpIntrnalConnection.Padding = new System.Windows.Forms.Padding(3);
            this.pnlTcpIntrnalConnection.Size = new System.Drawing.Size(957, 148);
            this.pnlTcpIntrnalConnection.TabIndex = 2;
            this.pnlTcpIntrnalConnection.Text = "(Obsolete) Web order and delivery Internal tcp connection";
            // 
            // pnlOverrideTcpConnection
            // 
            this.pnlOverrideTcpConnection.Controls.Add(this.edOverrideServerAddress);
            this.pnlOverrideTcpConnection.Controls.Add(this.btnOverrideZensaroRefresh);
            this.pnlOverrideTcpConnection.Controls.Add(this.lblOverrideAddress);
            this.pnlOverrideTcpConnection.Controls.Add(this.edOverrideAddressClient);
            this.pnlOverrideTcpConnection.Controls.Add(this.lblOverrideAddressClient);
            this.pnlOverrideTcpConnection.Controls.Add(this.edOverrideTcpPort);
            this.pnlOverrideTcpConnection.Controls.Add(this.lblOverrideTcpPort);
            this.pnlOverrideTcpConnection.Controls.Add(this.edOverrideVersion);
            this.pnlOverrideTcpConnection.Controls.Add(this.lblOverrideVersion);
            this.pnlOverrideTcpConnection.Location = new System.Drawing.Point(15, 59);
            this.pnlOverrideTcpConnection.Margin = new System.Windows.Forms.Padding(2);
            this.pnlOverrideTcpConnection.Name = "pnlOverrideTcpConnection";
            this.pnlOverrideTcpConnection.Padding = new System.Windows.Forms.Padding(2);
            this.pnlOverrideTcpConnection.Size = new System.Drawing.Size(772, 82);
            this.pnlOverrideTcpConnection.TabIndex = 7;
            this.pnlOverrideTcpConnection.Text = "Configuration for alternative version";
            // 
            // edOverrideServerAddress
            // 
            this.edOverrideServerAddress.DbController = this.dbController;
            this.edOverrideServerAddress.DbFieldName = "OVER_TCP_INT_ADDRESS";
            this.edOverrideServerAddress.EditValue = "*";
            this.edOverrideServerAddress.LabelControl = this.lblOverrideAddress;
            this.edOverrideServerAddress.Location = new System.Drawing.Point(193, 24);
            this.edOverrideServerAddress.Margin = new System.Windows.Forms.Padding(2);
            this.edOverrideServerAddress.Name = "edOverrideServerAddress";
            this.edOverrideServerAddress.Size = new System.Drawing.Size(121, 20);
            this.edOverrideServerAddress.TabIndex = 3;
            // 
            // lblOverrideAddress
            // 
            this.lblOverrideAddress.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblOverrideAddress.Location = new System.Drawing.Point(103, 24);
            this.lblOverrideAddress.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblOverrideAddress.Name = "lblOverrideAddress";
            this.lblOverrideAddress.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblOverrideAddress.Size = new System.Drawing.Size(89, 21);
            this.lblOverrideAddress.TabIndex = 2;
            this.lblOverrideAddress.Text = "Server address";
            this.lblOverrideAddress.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // btnOverrideZensaroRefresh
            // 
            this.btnOverrideZensaroRefresh.Location = new System.Drawing.Point(651, 20);
            this.btnOverrideZensaroRefresh.Margin = new System.Windows.Forms.Padding(2);
            this.btnOverrideZensaroRefresh.Name = "btnOverrideZensaroRefresh";
            this.btnOverrideZensaroRefresh.Size = new System.Drawing.Size(104, 26);
            this.btnOverrideZensaroRefresh.TabIndex = 0;
            this.btnOverrideZensaroRefresh.Text = "Altern. WS DB Refresh";
            this.btnOverrideZensaroRefresh.Click += 
                new System.EventHandler(this.btnOverrideZensaroRefresh_Click);
            // 
            // edOverrideAddressClient
            // 
            this.edOverrideAddressClient.DbController = this.dbController;
            this.edOverrideAddressClient.DbFieldName = "OVER_TCP_INT_ADRS_XCLINT";
            this.edOverrideAddressClient.EditValue = "localhost";
            this.edOverrideAddressClient.LabelControl = this.lblOverrideAddressClient;
            this.edOverrideAddressClient.Location = new System.Drawing.Point(372, 24);
            this.edOverrideAddressClient.Margin = new System.Windows.Forms.Padding(2);
            this.edOverrideAddressClient.Name = "edOverrideAddressClient";
            this.edOverrideAddressClient.Size = new System.Drawing.Size(160, 20);
            this.edOverrideAddressClient.TabIndex = 6;
            // 
            // lblOverrideAddressClient
            // 
            this.lblOverrideAddressClient.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblOverrideAddressClient.Location = new System.Drawing.Point(318, 24);
            this.lblOverrideAddressClient.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblOverrideAddressClient.Name = "lblOverrideAddressClient";
            this.lblOverrideAddressClient.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblOverrideAddressClient.Size = new System.Drawing.Size(61, 21);
            this.lblOverrideAddressClient.TabIndex = 4;
            this.lblOverrideAddressClient.Text = "for clients";
            this.lblOverrideAddressClient.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // edOverrideTcpPort
            // 
            this.edOverrideTcpPort.DbController = this.dbController;
            this.edOverrideTcpPort.DbFieldName = "OVER_TCP_INT_PORT";
            this.edOverrideTcpPort.EditValue = "9194";
            this.edOverrideTcpPort.LabelControl = this.lblOverrideTcpPort;
            this.edOverrideTcpPort.Location = new System.Drawing.Point(572, 24);
            this.edOverrideTcpPort.Margin = new System.Windows.Forms.Padding(2);
            this.edOverrideTcpPort.Name = "edOverrideTcpPort";
            this.edOverrideTcpPort.Size = new System.Drawing.Size(70, 20);
            this.edOverrideTcpPort.TabIndex = 8;
            // 
            // lblOverrideTcpPort
            // 
            this.lblOverrideTcpPort.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblOverrideTcpPort.Location = new System.Drawing.Point(535, 22);
            this.lblOverrideTcpPort.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblOverrideTcpPort.Name = "lblOverrideTcpPort";
            this.lblOverrideTcpPort.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblOverrideTcpPort.Size = new System.Drawing.Size(32, 21);
            this.lblOverrideTcpPort.TabIndex = 7;
            this.lblOverrideTcpPort.Text = "port";
            this.lblOverrideTcpPort.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // edOverrideVersion
            // 
            this.edOverrideVersion.DbController = this.dbController;
            this.edOverrideVersion.DbFieldName = "OVERRIDE_VERSION";
            this.edOverrideVersion.EditValue = "4.5.19.0";
            this.edOverrideVersion.LabelControl = this.lblOverrideVersion;
            this.edOverrideVersion.Location = new System.Drawing.Point(51, 25);
            this.edOverrideVersion.Margin = new System.Windows.Forms.Padding(2);
            this.edOverrideVersion.Name = "edOverrideVersion";
            this.edOverrideVersion.Size = new System.Drawing.Size(42, 20);
            this.edOverrideVersion.TabIndex = 1;
            // 
            // lblOverrideVersion
            // 
            this.lblOverrideVersion.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblOverrideVersion.Location = new System.Drawing.Point(6, 24);
            this.lblOverrideVersion.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblOverrideVersion.Name = "lblOverrideVersion";
            this.lblOverrideVersion.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblOverrideVersion.Size = new System.Drawing.Size(41, 21);
            this.lblOverrideVersion.TabIndex = 0;
            this.lblOverrideVersion.Text = "Version";
            this.lblOverrideVersion.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // btnDbRefresh
            // 
            this.btnDbRefresh.Location = new System.Drawing.Point(807, 25);
            this.btnDbRefresh.Name = "btnDbRefresh";
            this.btnDbRefresh.Size = new System.Drawing.Size(138, 32);
            this.btnDbRefresh.TabIndex = 6;
            this.btnDbRefresh.Text = "WS DB Refresh";
            this.btnDbRefresh.Click += new System.EventHandler(this.btnForceDBRefresh_Click);
            // 
            // edtcpServerAddressXClients
            // 
            this.edtcpServerAddressXClients.DbController = this.dbController;
            this.edtcpServerAddressXClients.DbFieldName = "TCP_INTERNAL_SVR_ADRS_XCLINT";
            this.edtcpServerAddressXClients.EditValue = "localhost";
            this.edtcpServerAddressXClients.LabelControl = this.lbltcpServerAddressXClients;
            this.edtcpServerAddressXClients.Location = new System.Drawing.Point(437, 32);
            this.edtcpServerAddressXClients.Name = "edtcpServerAddressXClients";
            this.edtcpServerAddressXClients.Size = new System.Drawing.Size(200, 20);
            this.edtcpServerAddressXClients.TabIndex = 3;
            // 
            // lbltcpServerAddressXClients
            // 
            this.lbltcpServerAddressXClients.Appearance.Options.UseTextOptions = true;
            this.lbltcpServerAddressXClients.Appearance.TextOptions.HAlignment 
                = DevExpress.Utils.HorzAlignment.Near;
            this.lbltcpServerAddressXClients.Appearance.TextOptions.VAlignment 
                = DevExpress.Utils.VertAlignment.Center;
            this.lbltcpServerAddressXClients.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lbltcpServerAddressXClients.Location = new System.Drawing.Point(368, 30);
            this.lbltcpServerAddressXClients.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lbltcpServerAddressXClients.Name = "lbltcpServerAddressXClients";
            this.lbltcpServerAddressXClients.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbltcpServerAddressXClients.Size = new System.Drawing.Size(64, 21);
            this.lbltcpServerAddressXClients.TabIndex = 2;
            this.lbltcpServerAddressXClients.Text = "for clients";
            this.lbltcpServerAddressXClients.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edtcpInternalServerPort
            // 
            this.edtcpInternalServerPort.DbController = this.dbController;
            this.edtcpInternalServerPort.DbFieldName = "TCP_INTERNAL_SERVER_PORT";
            this.edtcpInternalServerPort.EditValue = "9193";
            this.edtcpInternalServerPort.LabelControl = this.lbltcpServerPort;
            this.edtcpInternalServerPort.Location = new System.Drawing.Point(699, 32);
            this.edtcpInternalServerPort.Name = "edtcpInternalServerPort";
            this.edtcpInternalServerPort.Size = new System.Drawing.Size(88, 20);
            this.edtcpInternalServerPort.TabIndex = 5;
            // 
            // lbltcpServerPort
            // 
            this.lbltcpServerPort.Appearance.Options.UseTextOptions = true;
            this.lbltcpServerPort.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lbltcpServerPort.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lbltcpServerPort.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lbltcpServerPort.Location = new System.Drawing.Point(651, 30);
            this.lbltcpServerPort.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lbltcpServerPort.Name = "lbltcpServerPort";
            this.lbltcpServerPort.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbltcpServerPort.Size = new System.Drawing.Size(40, 21);
            this.lbltcpServerPort.TabIndex = 4;
            this.lbltcpServerPort.Text = "port";
            this.lbltcpServerPort.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edtcpInternalServerAddress
            // 
            this.edtcpInternalServerAddress.DbController = this.dbController;
            this.edtcpInternalServerAddress.DbFieldName = "TCP_INTERNAL_SERVER_ADDRESS";
            this.edtcpInternalServerAddress.EditValue = "*";
            this.edtcpInternalServerAddress.LabelControl = this.lbltcpServerAddress;
            this.edtcpInternalServerAddress.Location = new System.Drawing.Point(162, 32);
            this.edtcpInternalServerAddress.Name = "edtcpInternalServerAddress";
            this.edtcpInternalServerAddress.Size = new System.Drawing.Size(200, 20);
            this.edtcpInternalServerAddress.TabIndex = 1;
            // 
            // lbltcpServerAddress
            // 
            this.lbltcpServerAddress.Appearance.Options.UseTextOptions = true;
            this.lbltcpServerAddress.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lbltcpServerAddress.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lbltcpServerAddress.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lbltcpServerAddress.Location = new System.Drawing.Point(7, 30);
            this.lbltcpServerAddress.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lbltcpServerAddress.Name = "lbltcpServerAddress";
            this.lbltcpServerAddress.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbltcpServerAddress.Size = new System.Drawing.Size(144, 21);
            this.lbltcpServerAddress.TabIndex = 0;
            this.lbltcpServerAddress.Text = "tcp internal server address";
            this.lbltcpServerAddress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabControl
            // 
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(2, 2);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.tabMainParameters;
            this.tabControl.Size = new System.Drawing.Size(971, 589);
            this.tabControl.TabIndex = 42;
            this.tabControl.TabPages.AddRange(
                new DevExpress.XtraTab.XtraTabPage[]
                {
                    this.tabMainParameters, this.tabMailParameters, this.tabAdditionalParameters
                });
            // 
            // tabMainParameters
            // 
            this.tabMainParameters.Controls.Add(this.pnlDiscount);
            this.tabMainParameters.Controls.Add(this.grpUserFields);
            this.tabMainParameters.Controls.Add(this.pnlAuth);
            this.tabMainParameters.Controls.Add(this.pnlWebTransactions);
            this.tabMainParameters.Controls.Add(this.pnlTcpIntrnalConnection);
            this.tabMainParameters.Controls.Add(this.pnlCustomer);
            this.tabMainParameters.Name = "tabMainParameters";
            this.tabMainParameters.Size = new System.Drawing.Size(969, 564);
            this.tabMainParameters.Text = "Main parameters";
            // 
            // pnlDiscount
            // 
            this.pnlDiscount.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pnlDiscount.Appearance.Options.UseBackColor = true;
            this.pnlDiscount.Controls.Add(this.dbDiscountedItemsReadonly);
            this.pnlDiscount.Controls.Add(this.lblZensaroDiscount);
            this.pnlDiscount.Controls.Add(this.cbZensaroDiscount);
            this.pnlDiscount.Location = new System.Drawing.Point(3, 482);
            this.pnlDiscount.Name = "pnlDiscount";
            this.pnlDiscount.Padding = new System.Windows.Forms.Padding(3);
            this.pnlDiscount.Size = new System.Drawing.Size(557, 77);
            this.pnlDiscount.TabIndex = 3;
            this.pnlDiscount.Text = "Discounts";
            // 
            // dbDiscountedItemsReadonly
            // 
            this.dbDiscountedItemsReadonly.DbController = this.dbController;
            this.dbDiscountedItemsReadonly.DbFieldName = "DISCOUNTED_ITEMS_READONLY";
            this.dbDiscountedItemsReadonly.Location = new System.Drawing.Point(268, 31);
            this.dbDiscountedItemsReadonly.Margin = new System.Windows.Forms.Padding(4);
            this.dbDiscountedItemsReadonly.Name = "dbDiscountedItemsReadonly";
            this.dbDiscountedItemsReadonly.Properties.Caption =
                "Items discounted by ZENSARO are readonly in FrontEnd";
            this.dbDiscountedItemsReadonly.Size = new System.Drawing.Size(283, 20);
            this.dbDiscountedItemsReadonly.TabIndex = 2;
            // 
            // lblZensaroDiscount
            // 
            this.lblZensaroDiscount.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblZensaroDiscount.Appearance.Options.UseBackColor = true;
            this.lblZensaroDiscount.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblZensaroDiscount.Location = new System.Drawing.Point(8, 27);
            this.lblZensaroDiscount.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblZensaroDiscount.Name = "lblZensaroDiscount";
            this.lblZensaroDiscount.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblZensaroDiscount.Size = new System.Drawing.Size(90, 26);
            this.lblZensaroDiscount.TabIndex = 0;
            this.lblZensaroDiscount.Text = "ZENSARO Discount";
            this.lblZensaroDiscount.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // cbZensaroDiscount
            // 
            this.cbZensaroDiscount.ComboFillSql = new string[]
                {
                    "SELECT id, cast(code as VARCHAR(10)) ||' '|| description ", "FROM discounts",
                    "ORDER BY code"
                };
            this.cbZensaroDiscount.DbController = this.dbController;
            this.cbZensaroDiscount.DbFieldName = "ZENSARO_DISCOUNT_ID";
            this.cbZensaroDiscount.LabelControl = this.lblZensaroDiscount;
            this.cbZensaroDiscount.Location = new System.Drawing.Point(107, 30);
            this.cbZensaroDiscount.Name = "cbZensaroDiscount";
            this.cbZensaroDiscount.Properties.Buttons.AddRange(
                new DevExpress.XtraEditors.Controls.EditorButton[]
                {
                    new DevExpress.XtraEditors.Controls.EditorButton(
                        DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
                });
            this.cbZensaroDiscount.Properties.PopupSizeable = true;
            this.cbZensaroDiscount.Size = new System.Drawing.Size(154, 20);
            this.cbZensaroDiscount.TabIndex = 1;
            // 
            // grpUserFields
            // 
            this.grpUserFields.Controls.Add(this.grdLanguageMapping);
            this.grpUserFields.Location = new System.Drawing.Point(600, 0);
            this.grpUserFields.Name = "grpUserFields";
            this.grpUserFields.Size = new System.Drawing.Size(360, 228);
            this.grpUserFields.TabIndex = 0;
            this.grpUserFields.Text = "Language Code Mapping";
            // 
            // grdLanguageMapping
            // 
            this.grdLanguageMapping.CanMerge = false;
            this.grdLanguageMapping.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdLanguageMapping.DbColumns.AddRange(
                new QUAVORIX.Admin.Components.GridColumnData[]
                {
                    new QUAVORIX.Admin.Components.GridColumnData(
                        "QUAVORIX_LAN_ID", "QUAVORIX Language Code", 
                        null, QUAVORIX.Admin.Components.DbSearchMode.Like,
                        null, "", null, false, int.MaxValue,
                            QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, 
                            QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, 
                            QUAVORIX.Admin.Components.DbSortMode.Default),
                    new QUAVORIX.Admin.Components.GridColumnData(
                        "ISO_CODE", "ISO Language Code", null, 
                        QUAVORIX.Admin.Components.DbSearchMode.Like,
                        null, "", null, false, int.MaxValue, 
                        QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, 
                        QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, 
                        QUAVORIX.Admin.Components.DbSortMode.Default)
                });
            this.grdLanguageMapping.DbController = this.dbController;
            this.grdLanguageMapping.DbTableName = "ZENSARO_LAN_MAPPING";
            this.grdLanguageMapping.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdLanguageMapping.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdLanguageMapping.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdLanguageMapping.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdLanguageMapping.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdLanguageMapping.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdLanguageMapping.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdLanguageMapping.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdLanguageMapping.EmbeddedNavigator.CustomButtons.AddRange(
                new DevExpress.XtraEditors.NavigatorCustomButton[]
                {
                    new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, 
                                                                     "Export grid data", (object)"export")
                });
            this.grdLanguageMapping.ForeignKeyField = "PARAMS_ID";
            this.grdLanguageMapping.Location = new System.Drawing.Point(2, 23);
            this.grdLanguageMapping.MainView = this.vwLanguageMapping;
            this.grdLanguageMapping.Name = "grdLanguageMapping";
            this.grdLanguageMapping.Size = new System.Drawing.Size(356, 203);
            this.grdLanguageMapping.TabIndex = 0;
            this.grdLanguageMapping.UseEmbeddedNavigator = true;
            this.grdLanguageMapping.ViewCollection.AddRange(
                new DevExpress.XtraGrid.Views.Base.BaseView[] { this.vwLanguageMapping });
            // 
            // vwLanguageMapping
            // 
            this.vwLanguageMapping.GridControl = this.grdLanguageMapping;
            this.vwLanguageMapping.Name = "vwLanguageMapping";
            this.vwLanguageMapping.OptionsDetail.EnableMasterViewMode = false;
            this.vwLanguageMapping.OptionsView.NewItemRowPosition =
                DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwLanguageMapping.OptionsView.ShowGroupPanel = false;
            // 
            // pnlAuth
            // 
            this.pnlAuth.Controls.Add(this.btnChgSUPassword);
            this.pnlAuth.Controls.Add(this.edSuperUserUsername);
            this.pnlAuth.Controls.Add(this.lblSingleUserName);
            this.pnlAuth.Location = new System.Drawing.Point(565, 482);
            this.pnlAuth.Margin = new System.Windows.Forms.Padding(2);
            this.pnlAuth.Name = "pnlAuth";
            this.pnlAuth.Size = new System.Drawing.Size(395, 77);
            this.pnlAuth.TabIndex = 4;
            this.pnlAuth.Text = "Single user login";
            // 
            // btnChgSUPassword
            // 
            this.btnChgSUPassword.Location = new System.Drawing.Point(262, 24);
            this.btnChgSUPassword.Name = "btnChgSUPassword";
            this.btnChgSUPassword.Size = new System.Drawing.Size(121, 32);
            this.btnChgSUPassword.TabIndex = 2;
            this.btnChgSUPassword.Text = "Change Password";
            this.btnChgSUPassword.Click += 
                new System.EventHandler(this.btnChangeSUPassword_Click);
            // 
            // edSuperUserUsername
            // 
            this.edSuperUserUsername.DbController = this.dbController;
            this.edSuperUserUsername.DbFieldName = "SUPERUSER_USERNAME";
            this.edSuperUserUsername.LabelControl = this.lblSingleUserName;
            this.edSuperUserUsername.Location = new System.Drawing.Point(80, 30);
            this.edSuperUserUsername.Name = "edSuperUserUsername";
            this.edSuperUserUsername.Properties.MaxLength = 30;
            this.edSuperUserUsername.Size = new System.Drawing.Size(176, 20);
            this.edSuperUserUsername.TabIndex = 1;
            // 
            // lblSingleUserName
            // 
            this.lblSingleUserName.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblSingleUserName.Appearance.Options.UseBackColor = true;
            this.lblSingleUserName.Appearance.Options.UseTextOptions = true;
            this.lblSingleUserName.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblSingleUserName.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblSingleUserName.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblSingleUserName.Location = new System.Drawing.Point(7, 27);
            this.lblSingleUserName.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblSingleUserName.Name = "lblSingleUserName";
            this.lblSingleUserName.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblSingleUserName.Size = new System.Drawing.Size(138, 21);
            this.lblSingleUserName.TabIndex = 0;
            this.lblSingleUserName.Text = "User name";
            this.lblSingleUserName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabMailParameters
            // 
            this.tabMailParameters.Controls.Add(this.pnlSendMailParameters);
            this.tabMailParameters.Name = "tabMailParameters";
            this.tabMailParameters.Size = new System.Drawing.Size(766, 572);
            this.tabMailParameters.Text = "EMail parameters";
            // 
            // pnlSendMailParameters
            // 
            this.pnlSendMailParameters.Controls.Add(this.lblZensaroMailParametersByTransType);
            this.pnlSendMailParameters.Controls.Add(this.gdZensaroEmailParameters);
            this.pnlSendMailParameters.Controls.Add(this.cbSmtpSettings);
            this.pnlSendMailParameters.Controls.Add(this.lblSmtpSettings);
            this.pnlSendMailParameters.Controls.Add(this.edSupportREceivers);
            this.pnlSendMailParameters.Controls.Add(this.lblMailBodyTEmplate);
            this.pnlSendMailParameters.Controls.Add(this.cbMailBodyTemplate);
            this.pnlSendMailParameters.Controls.Add(this.lblSupportReceivers);
            this.pnlSendMailParameters.Location = new System.Drawing.Point(4, 6);
            this.pnlSendMailParameters.Name = "pnlSendMailParameters";
            this.pnlSendMailParameters.Padding = new System.Windows.Forms.Padding(3);
            this.pnlSendMailParameters.Size = new System.Drawing.Size(956, 539);
            this.pnlSendMailParameters.TabIndex = 41;
            this.pnlSendMailParameters.Text = "Mail sending parameters";
            // 
            // lblZensaroMailParametersByTransType
            // 
            this.lblZensaroMailParametersByTransType.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblZensaroMailParametersByTransType.Appearance.Options.UseBackColor = true;
            this.lblZensaroMailParametersByTransType.Appearance.Options.UseTextOptions = true;
            this.lblZensaroMailParametersByTransType.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblZensaroMailParametersByTransType.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblZensaroMailParametersByTransType.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblZensaroMailParametersByTransType.Location = new System.Drawing.Point(9, 150);
            this.lblZensaroMailParametersByTransType.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblZensaroMailParametersByTransType.Name = "lblZensaroMailParametersByTransType";
            this.lblZensaroMailParametersByTransType.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblZensaroMailParametersByTransType.Size = new System.Drawing.Size(233, 21);
            this.lblZensaroMailParametersByTransType.TabIndex = 54;
            this.lblZensaroMailParametersByTransType.Text = "Mail parameters by transaction type : ";
            this.lblZensaroMailParametersByTransType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gdZensaroEmailParameters
            // 
            this.gdZensaroEmailParameters.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                              | System.Windows.Forms.AnchorStyles.Left;
            this.gdZensaroEmailParameters.CanMerge = false;
            this.gdZensaroEmailParameters.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.gdZensaroEmailParameters.DbColumns.AddRange(
                new QUAVORIX.Admin.Components.GridColumnData[]
                {
                    new QUAVORIX.Admin.Components.GridColumnData(
                        "TRANS_TYPE", "Transaction Type", null, 
                        QUAVORIX.Admin.Components.DbSearchMode.Like,
                        new QUAVORIX.Admin.Components.ComboItem[]
                        {
                            new QUAVORIX.Admin.Components.ComboItem(0, "Sale Transaction"),
                            new QUAVORIX.Admin.Components.ComboItem(1, "Deposit transaction"),
                            new QUAVORIX.Admin.Components.ComboItem(2, "Prepayment transaction")
                        }, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, 
                        QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, 
                        QUAVORIX.Admin.Components.DbSortMode.Default),
                    new QUAVORIX.Admin.Components.GridColumnData(
                        "TEMPLATE_ID", "Template Pdf",
                        new string[]
                        {
                            "SELECT ptt.id,", "CAST(ptt.code AS VARCHAR(30))||' '|| ptt.description",
                            "FROM printout_templates ptt", "WHERE ptt.template_type=4", "ORDER BY ptt.code"
                        }, QUAVORIX.Admin.Components.DbSearchMode.Like,
                        null, "", null, false, int.MaxValue, 
                        QUAVORIX.Admin.Components.ColumnModes.Normal, null, 
                        System.Drawing.Color.Red, 
                        QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, 
                        QUAVORIX.Admin.Components.DbSortMode.Default),
                    new QUAVORIX.Admin.Components.GridColumnData(
                        "TEMPLATE_MAIL_ID", "Template Body",
                        new string[]
                        {
                            "SELECT ptb.id,", "CAST(ptb.code AS VARCHAR(30))||' '|| ptb.description",
                            "FROM printout_templates ptb", "WHERE ptb.template_type=6", "ORDER BY ptb.code"
                        }, QUAVORIX.Admin.Components.DbSearchMode.Like,
                        null, "", null, false, int.MaxValue,
                        QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, 
                        QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, 
                        QUAVORIX.Admin.Components.DbSortMode.Default),
                    new QUAVORIX.Admin.Components.GridColumnData(
                        "MAIL_SUBJECT", "Mail Subject", null,
                        QUAVORIX.Admin.Components.DbSearchMode.Like,
                        null, "", null, false, int.MaxValue,
                        QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, 
                        QUAVORIX.Admin.Components.GridColumnFieldTypes.MemoString, false, 
                        QUAVORIX.Admin.Components.DbSortMode.Default),
                    new QUAVORIX.Admin.Components.GridColumnData(
                        "MESSAGE_BODY", "Message Body", null,
                        QUAVORIX.Admin.Components.DbSearchMode.Like,
                        null, "", null, false, int.MaxValue,
                        QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, 
                        QUAVORIX.Admin.Components.GridColumnFieldTypes.MemoString, false,
                        QUAVORIX.Admin.Components.DbSortMode.Default)
                });
            this.gdZensaroEmailParameters.DbController = this.dbController;
            this.gdZensaroEmailParameters.DbLanguageTableName = "LAN_ZENSARO_EMAIL_PARAMS";
            this.gdZensaroEmailParameters.DbTableName = "ZENSARO_EMAIL_PARAMETERS";
            this.gdZensaroEmailParameters.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.gdZensaroEmailParameters.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.gdZensaroEmailParameters.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.gdZensaroEmailParameters.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.gdZensaroEmailParameters.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.gdZensaroEmailParameters.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.gdZensaroEmailParameters.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.gdZensaroEmailParameters.EmbeddedNavigator.CustomButtons.AddRange(
                new DevExpress.XtraEditors.NavigatorCustomButton[]
                {
                    new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, 
                                                                     "Export grid data", "export")
                });
            this.gdZensaroEmailParameters.Location = new System.Drawing.Point(9, 198);
            this.gdZensaroEmailParameters.MainView = this.vwZensaroEmailParameters;
            this.gdZensaroEmailParameters.Name = "gdZensaroEmailParameters";
            this.gdZensaroEmailParameters.Size = new System.Drawing.Size(929, 159);
            this.gdZensaroEmailParameters.TabIndex = 53;
            this.gdZensaroEmailParameters.UseEmbeddedNavigator = true;
            this.gdZensaroEmailParameters.ViewCollection.AddRange(
                new DevExpress.XtraGrid.Views.Base.BaseView[] { this.vwZensaroEmailParameters });
            // 
            // vwZensaroEmailParameters
            // 
            this.vwZensaroEmailParameters.GridControl = this.gdZensaroEmailParameters;
            this.vwZensaroEmailParameters.Name = "vwZensaroEmailParameters";
            this.vwZensaroEmailParameters.OptionsCustomization.AllowGroup = false;
            this.vwZensaroEmailParameters.OptionsMenu.EnableColumnMenu = false;
            this.vwZensaroEmailParameters.OptionsMenu.EnableFooterMenu = false;
            this.vwZensaroEmailParameters.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwZensaroEmailParameters.OptionsView.EnableAppearanceEvenRow = true;
            this.vwZensaroEmailParameters.OptionsView.EnableAppearanceOddRow = true;
            this.vwZensaroEmailParameters.OptionsView.NewItemRowPosition =
                DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwZensaroEmailParameters.OptionsView.ShowGroupPanel = false;
            // 
            // cbSmtpSettings
            // 
            this.cbSmtpSettings.AlphanumericSort = true;
            this.cbSmtpSettings.ComboFillSql =
                new string[]
                {
                    "SELECT ", "s.id,", "s.code,", "s.description",
                    "FROM smtp_settings s"
                };
            this.cbSmtpSettings.DbController = this.dbController;
            this.cbSmtpSettings.DbFieldName = "SMTP_SETTINGS_ID";
            this.cbSmtpSettings.EditWidth = 80;
            this.cbSmtpSettings.LabelControl = this.lblSmtpSettings;
            this.cbSmtpSettings.Location = new System.Drawing.Point(125, 36);
            this.cbSmtpSettings.Name = "cbSmtpSettings";
            this.cbSmtpSettings.Properties.Buttons.AddRange(
                new DevExpress.XtraEditors.Controls.EditorButton[]
                {
                    new DevExpress.XtraEditors.Controls.EditorButton(
                        DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
                });
            this.cbSmtpSettings.SearchColumnNames =
                new string[] { "Code", "Description" };
            this.cbSmtpSettings.Size = new System.Drawing.Size(368, 20);
            this.cbSmtpSettings.TabIndex = 51;
            this.cbSmtpSettings.ToOpenFormName = null;
            // 
            // lblSmtpSettings
            // 
            this.lblSmtpSettings.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblSmtpSettings.Appearance.Options.UseBackColor = true;
            this.lblSmtpSettings.Appearance.Options.UseTextOptions = true;
            this.lblSmtpSettings.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblSmtpSettings.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblSmtpSettings.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblSmtpSettings.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblSmtpSettings.Location = new System.Drawing.Point(9, 30);
            this.lblSmtpSettings.Name = "lblSmtpSettings";
            this.lblSmtpSettings.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblSmtpSettings.Size = new System.Drawing.Size(114, 29);
            this.lblSmtpSettings.TabIndex = 50;
            this.lblSmtpSettings.Text = "SMTP Settings";
            this.lblSmtpSettings.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edSupportREceivers
            // 
            this.edSupportREceivers.DbController = this.dbController;
            this.edSupportREceivers.DbFieldName = "MAIL_SUPPORT_RECEIVERS";
            this.edSupportREceivers.EditValue = "";
            this.edSupportREceivers.LabelControl = this.lblSupportReceivers;
            this.edSupportREceivers.Location = new System.Drawing.Point(125, 71);
            this.edSupportREceivers.Name = "edSupportREceivers";
            toolTipTitleItem2.Text = "support e-mail receivers";
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text =
                "Insert the list of e-mail, separated by ;, that are supposed to receive the support e-mail. Warning for shop concentrator not reachable.";
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            this.edSupportREceivers.SuperTip = superToolTip2;
            this.edSupportREceivers.Size = new System.Drawing.Size(717, 20);
            this.edSupportREceivers.TabIndex = 24;
            // 
            // lblSupportReceivers
            // 
            this.lblSupportReceivers.Appearance.Options.UseTextOptions = true;
            this.lblSupportReceivers.Appearance.TextOptions.HAlignment 
                = DevExpress.Utils.HorzAlignment.Near;
            this.lblSupportReceivers.Appearance.TextOptions.VAlignment 
                = DevExpress.Utils.VertAlignment.Center;
            this.lblSupportReceivers.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblSupportReceivers.Location = new System.Drawing.Point(8, 68);
            this.lblSupportReceivers.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblSupportReceivers.Name = "lblSupportReceivers";
            this.lblSupportReceivers.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblSupportReceivers.Size = new System.Drawing.Size(113, 21);
            this.lblSupportReceivers.TabIndex = 47;
            this.lblSupportReceivers.Text = "Support rec.";
            this.lblSupportReceivers.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblMailBodyTEmplate
            // 
            this.lblMailBodyTEmplate.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblMailBodyTEmplate.Appearance.Options.UseBackColor = true;
            this.lblMailBodyTEmplate.Appearance.Options.UseTextOptions = true;
            this.lblMailBodyTEmplate.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblMailBodyTEmplate.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblMailBodyTEmplate.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblMailBodyTEmplate.Location = new System.Drawing.Point(9, 104);
            this.lblMailBodyTEmplate.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblMailBodyTEmplate.Name = "lblMailBodyTEmplate";
            this.lblMailBodyTEmplate.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblMailBodyTEmplate.Size = new System.Drawing.Size(112, 21);
            this.lblMailBodyTEmplate.TabIndex = 49;
            this.lblMailBodyTEmplate.Text = "Default Mail Template";
            this.lblMailBodyTEmplate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbMailBodyTemplate
            // 
            this.cbMailBodyTemplate.ComboFillSql = new string[]
                {
                    "SELECT id,CAST(code AS VARCHAR(30))||' '||description",
                    "FROM printout_templates", "WHERE template_type = 6", "ORDER BY code"
                };
            this.cbMailBodyTemplate.DbController = this.dbController;
            this.cbMailBodyTemplate.DbFieldName = "EMAIL_TEMPLATE_ID";
            this.cbMailBodyTemplate.LabelControl = this.lblMailBodyTEmplate;
            this.cbMailBodyTemplate.Location = new System.Drawing.Point(125, 106);
            this.cbMailBodyTemplate.Name = "cbMailBodyTemplate";
            this.cbMailBodyTemplate.Properties.Buttons.AddRange(
                new DevExpress.XtraEditors.Controls.EditorButton[]
                {
                    new DevExpress.XtraEditors.Controls.EditorButton(
                        DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
                });
            this.cbMailBodyTemplate.Properties.PopupSizeable = true;
            this.cbMailBodyTemplate.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbMailBodyTemplate.Size = new System.Drawing.Size(234, 20);
            this.cbMailBodyTemplate.TabIndex = 25;
            // 
            // tabAdditionalParameters
            // 
            this.tabAdditionalParameters.Controls.Add(this.grpCustomAttributes);
            this.tabAdditionalParameters.Name = "tabAdditionalParameters";
            this.tabAdditionalParameters.Size = new System.Drawing.Size(766, 572);
            this.tabAdditionalParameters.Text = "Additional parameters";
            // 
            // grpCustomAttributes
            // 
            this.grpCustomAttributes.Controls.Add(this.lblCustomAttributesCategory);
            this.grpCustomAttributes.Controls.Add(this.cbCustomAttributesCategories);
            this.grpCustomAttributes.Controls.Add(this.ucCustomAttributes);
            this.grpCustomAttributes.Location = new System.Drawing.Point(2, 3);
            this.grpCustomAttributes.Name = "grpCustomAttributes";
            this.grpCustomAttributes.Size = new System.Drawing.Size(964, 404);
            this.grpCustomAttributes.TabIndex = 2;
            this.grpCustomAttributes.Text = "Custom Attributes";
            // 
            // lblCustomAttributesCategory
            // 
            this.lblCustomAttributesCategory.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblCustomAttributesCategory.Appearance.Options.UseBackColor = true;
            this.lblCustomAttributesCategory.Appearance.Options.UseTextOptions = true;
            this.lblCustomAttributesCategory.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCustomAttributesCategory.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCustomAttributesCategory.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCustomAttributesCategory.Location = new System.Drawing.Point(5, 25);
            this.lblCustomAttributesCategory.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCustomAttributesCategory.Name = "lblCustomAttributesCategory";
            this.lblCustomAttributesCategory.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblCustomAttributesCategory.Size = new System.Drawing.Size(91, 21);
            this.lblCustomAttributesCategory.TabIndex = 2;
            this.lblCustomAttributesCategory.Text = "Category";
            this.lblCustomAttributesCategory.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbCustomAttributesCategories
            // 
            this.cbCustomAttributesCategories.ComboFillSql = new string[]
            {
                "SELECT id,code,description", "FROM custom_attr_categories", "WHERE is_system = 1", "ORDER BY code"
            };
            this.cbCustomAttributesCategories.DbController = this.dbController;
            this.cbCustomAttributesCategories.DbFieldName = "CUST_ATTR_CATEGORY_ID";
            this.cbCustomAttributesCategories.EditWidth = 80;
            this.cbCustomAttributesCategories.LabelControl = this.lblCustomAttributesCategory;
            this.cbCustomAttributesCategories.Location = new System.Drawing.Point(117, 26);
            this.cbCustomAttributesCategories.Name = "cbCustomAttributesCategories";
            this.cbCustomAttributesCategories.Properties.Buttons.AddRange(
                new DevExpress.XtraEditors.Controls.EditorButton[]
                {
                    new DevExpress.XtraEditors.Controls.EditorButton(
                        DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
                });
            this.cbCustomAttributesCategories.SearchColumnNames =
                new string[] { "Code", "Description" };
            this.cbCustomAttributesCategories.Size = new System.Drawing.Size(254, 20);
            this.cbCustomAttributesCategories.TabIndex = 3;
            this.cbCustomAttributesCategories.ToOpenFormName = null;
            this.cbCustomAttributesCategories.EditValueChanging += 
                new DevExpress.XtraEditors.Controls.ChangingEventHandler(
                    this.cbCustomAttributesCategories_EditValueChanging);
            // 
            // ucCustomAttributes
            // 
            this.ucCustomAttributes.DbController = this.dbController;
            this.ucCustomAttributes.ForeignKeyField = "";
            this.ucCustomAttributes.Location = new System.Drawing.Point(1, 65);
            this.ucCustomAttributes.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.ucCustomAttributes.Name = "ucCustomAttributes";
            this.ucCustomAttributes.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.ucCustomAttributes.Size = new System.Drawing.Size(958, 333);
            this.ucCustomAttributes.SystemCustomAttributes = true;
            this.ucCustomAttributes.TabIndex = 1;
            // 
            // ckFreezeOrderItems
            // 
            this.ckFreezeOrderItems.DbController = this.dbController;
            this.ckFreezeOrderItems.DbFieldName = "FREEZE_ORDER_ITEMS";
            this.ckFreezeOrderItems.Location = new System.Drawing.Point(6, 172);
            this.ckFreezeOrderItems.Name = "ckFreezeOrderItems";
            this.ckFreezeOrderItems.Properties.Caption = "Freeze order";
            this.ckFreezeOrderItems.Size = new System.Drawing.Size(227, 20);
            this.ckFreezeOrderItems.TabIndex = 23;
            // 
            // WebOrderAndDeliveryParametersForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(975, 593);
            this.EnableToolbarClean = false;
            this.EnableToolbarDelete = false;
            this.EnableToolbarInsert = false;
            this.EnableToolbarSearch = false;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "Web Order And Delivery Parameters";
            this.MinimumSize = new System.Drawing.Size(898, 597);
            this.Name = "WebOrderAndDeliveryParametersForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Web Order And Delivery";
            this.RibbonPageName = "Order And Delivery";
            this.Text = "Web Order And Delivery Parameters";
            this.Load += new System.EventHandler(this.WebOrderAndDeliveryParametersForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlCustomer)).EndInit();
            this.pnlCustomer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edCreditLimitHigh.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPrepayLimitHigh.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPrepayLimitLow.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkVerifyCustomersViaEmail.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPrepaymentPayment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCustomerVisibilityCriteria.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbWebOperator.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbWebCashPayment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbWebCreditCard.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlWebTransactions)).EndInit();
            this.pnlWebTransactions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbTopupPrepayment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbMaxItemsForceApprove.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckTableItemsApproval.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSplitKeeporder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkKeepTableOwnership.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVoucher.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbWebDebitorPayment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbWebChequePayment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbWebVoucherPayment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbWebCreditCardPayment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlTcpIntrnalConnection)).EndInit();
            this.pnlTcpIntrnalConnection.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlOverrideTcpConnection)).EndInit();
            this.pnlOverrideTcpConnection.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edOverrideServerAddress.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edOverrideAddressClient.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edOverrideTcpPort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edOverrideVersion.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtcpServerAddressXClients.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtcpInternalServerPort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtcpInternalServerAddress.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabMainParameters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlDiscount)).EndInit();
            this.pnlDiscount.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dbDiscountedItemsReadonly.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbZensaroDiscount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpUserFields)).EndInit();
            this.grpUserFields.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdLanguageMapping)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwLanguageMapping)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlAuth)).EndInit();
            this.pnlAuth.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edSuperUserUsername.Properties)).EndInit();
            this.tabMailParameters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlSendMailParameters)).EndInit();
            this.pnlSendMailParameters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gdZensaroEmailParameters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwZensaroEmailParameters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSmtpSettings.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSupportREceivers.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbMailBodyTemplate.Properties)).EndInit();
            this.tabAdditionalParameters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpCustomAttributes)).EndInit();
            this.grpCustomAttributes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbCustomAttributesCategories.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckFreezeOrderItems.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
