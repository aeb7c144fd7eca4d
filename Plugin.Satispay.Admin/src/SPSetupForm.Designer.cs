namespace Plugin.Satispay.Admin
{
    partial class SPSetupForm
    {
        private System.ComponentModel.IContainer components = null;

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
            this.label1 = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbPayment = new QUAVORIX.Admin.Components.DbComboBox();
            this.chkAcceptPaymentIfEqual = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.label2 = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbCreditCard = new QUAVORIX.Admin.Components.DbComboBox();
            this.label3 = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblDatabase = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.dbcDatabaseType = new QUAVORIX.Admin.Components.DbComboBox();
            this.posLabel1 = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edSatyspayEndPoint = new QUAVORIX.Admin.Components.DbTextEdit();
            this.grpTokensSatispay = new QUAVORIX.Admin.Components.QUAVORIXGroupControl();
            this.cbMealVoucher = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblVoucherArticle = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbMealVoucherPayment = new QUAVORIX.Admin.Components.DbComboBox();
            this.quavorixLabelControl1 = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.chkMealVoucherEnabled = new QUAVORIX.Admin.Components.DbCheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbPayment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAcceptPaymentIfEqual.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCreditCard.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbcDatabaseType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSatyspayEndPoint.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpTokensSatispay)).BeginInit();
            this.grpTokensSatispay.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbMealVoucher.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbMealVoucherPayment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMealVoucherEnabled.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // dbController
            // 
            this.dbController.DbTableName = "SP_SETUP";
            this.dbController.SearchColumnNames = new string[0];
            this.dbController.BeforeUpdate += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_BeforeUpdate);
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.grpTokensSatispay);
            this.pnlControls.Controls.Add(this.edSatyspayEndPoint);
            this.pnlControls.Controls.Add(this.posLabel1);
            this.pnlControls.Controls.Add(this.dbcDatabaseType);
            this.pnlControls.Controls.Add(this.lblDatabase);
            this.pnlControls.Controls.Add(this.label3);
            this.pnlControls.Controls.Add(this.cbCreditCard);
            this.pnlControls.Controls.Add(this.label2);
            this.pnlControls.Controls.Add(this.chkAcceptPaymentIfEqual);
            this.pnlControls.Controls.Add(this.cbPayment);
            this.pnlControls.Controls.Add(this.label1);
            this.pnlControls.Location = new System.Drawing.Point(0, 0);
            this.pnlControls.Size = new System.Drawing.Size(974, 601);
            this.dbController.DbTableName = "SP_SETUP";
            this.dbController.SearchColumnNames = new string[0];
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(24, 39);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(93, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Satispay Payment";
            // 
            // cbPayment
            // 
            this.cbPayment.ComboFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
        "FROM payments",
        "WHERE (payment_type = 3 AND authorization_immediate = 0) OR (payment_type <> 3)",
        "ORDER BY code"};
            this.cbPayment.DbController = this.dbController;
            this.cbPayment.DbFieldName = "SATISPAY_PAYMENT_ID";
            this.cbPayment.Location = new System.Drawing.Point(155, 36);
            this.cbPayment.Name = "cbPayment";
            this.cbPayment.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbPayment.Properties.PopupSizeable = true;
            this.cbPayment.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbPayment.Size = new System.Drawing.Size(326, 20);
            this.cbPayment.TabIndex = 4;
            // 
            // chkAcceptPaymentIfEqual
            // 
            this.chkAcceptPaymentIfEqual.DbController = this.dbController;
            this.chkAcceptPaymentIfEqual.DbFieldName = "ACCEPT_PAYMENT_IF_EQUAL";
            this.chkAcceptPaymentIfEqual.DefaultValue = true;
            this.chkAcceptPaymentIfEqual.Location = new System.Drawing.Point(27, 161);
            this.chkAcceptPaymentIfEqual.Name = "chkAcceptPaymentIfEqual";
            this.chkAcceptPaymentIfEqual.Properties.Caption = "Accept payment only if equal to transaction amount to pay";
            this.chkAcceptPaymentIfEqual.Size = new System.Drawing.Size(454, 19);
            this.chkAcceptPaymentIfEqual.TabIndex = 8;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(24, 78);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(106, 13);
            this.label2.TabIndex = 9;
            this.label2.Text = "Satispay Credit Card";
            // 
            // cbCreditCard
            // 
            this.cbCreditCard.ComboFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
        "FROM credit_cards",
        "ORDER BY code"};
            this.cbCreditCard.DbController = this.dbController;
            this.cbCreditCard.DbFieldName = "SATISPAY_CREDITCARD_ID";
            this.cbCreditCard.Location = new System.Drawing.Point(155, 75);
            this.cbCreditCard.Name = "cbCreditCard";
            this.cbCreditCard.NullDescription = "Not specified";
            this.cbCreditCard.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbCreditCard.Properties.PopupSizeable = true;
            this.cbCreditCard.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbCreditCard.Size = new System.Drawing.Size(326, 20);
            this.cbCreditCard.TabIndex = 10;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(487, 78);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(218, 13);
            this.label3.TabIndex = 11;
            this.label3.Text = "(used only if payment is of type CreditCard)";
            // 
            // lblDatabase
            // 
            this.lblDatabase.BackColor = System.Drawing.Color.Transparent;
            this.lblDatabase.Location = new System.Drawing.Point(29, 215);
            this.lblDatabase.Name = "lblDatabase";
            this.lblDatabase.Size = new System.Drawing.Size(101, 20);
            this.lblDatabase.TabIndex = 12;
            this.lblDatabase.Text = "Database Type";
            // 
            // dbcDatabaseType
            // 
            this.dbcDatabaseType.ComboFillSql = null;
            this.dbcDatabaseType.DbController = this.dbController;
            this.dbcDatabaseType.DbFieldName = "DATABASE_TYPE";
            this.dbcDatabaseType.DefaultValue = 1;
            this.dbcDatabaseType.Location = new System.Drawing.Point(155, 212);
            this.dbcDatabaseType.Name = "dbcDatabaseType";
            this.dbcDatabaseType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dbcDatabaseType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Oracle", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("SqlServer", 2, -1)});
            this.dbcDatabaseType.Properties.PopupSizeable = true;
            this.dbcDatabaseType.Size = new System.Drawing.Size(231, 20);
            this.dbcDatabaseType.TabIndex = 13;
            // 
            // posLabel1
            // 
            this.posLabel1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.posLabel1.Location = new System.Drawing.Point(29, 270);
            this.posLabel1.Name = "posLabel1";
            this.posLabel1.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.posLabel1.Size = new System.Drawing.Size(93, 13);
            this.posLabel1.TabIndex = 14;
            this.posLabel1.Text = "Satispay EndPoint";
            this.posLabel1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // edSatyspayEndPoint
            // 
            this.edSatyspayEndPoint.DbController = this.dbController;
            this.edSatyspayEndPoint.DbFieldName = "SP_ENDPOINT";
            this.edSatyspayEndPoint.Location = new System.Drawing.Point(155, 267);
            this.edSatyspayEndPoint.Name = "edSatyspayEndPoint";
            this.edSatyspayEndPoint.Properties.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.edSatyspayEndPoint.Size = new System.Drawing.Size(550, 20);
            this.edSatyspayEndPoint.TabIndex = 15;
            // 
            // grpTokensSatispay
            // 
            this.grpTokensSatispay.Controls.Add(this.cbMealVoucher);
            this.grpTokensSatispay.Controls.Add(this.lblVoucherArticle);
            this.grpTokensSatispay.Controls.Add(this.cbMealVoucherPayment);
            this.grpTokensSatispay.Controls.Add(this.quavorixLabelControl1);
            this.grpTokensSatispay.Controls.Add(this.chkMealVoucherEnabled);
            this.grpTokensSatispay.Location = new System.Drawing.Point(27, 341);
            this.grpTokensSatispay.Name = "grpTokensSatispay";
            this.grpTokensSatispay.Size = new System.Drawing.Size(678, 221);
            this.grpTokensSatispay.TabIndex = 16;
            this.grpTokensSatispay.Text = "Meal Voucher";
            // 
            // cbMealVoucher
            // 
            this.cbMealVoucher.ComboFillSql = new string[] {
        "SELECT id, cast(code as varchar(8))||\' - \'||description",
        "from vouchers order by code"};
            this.cbMealVoucher.DbController = this.dbController;
            this.cbMealVoucher.DbFieldName = "MEAL_VOUCHER_VOUCHER_ID";
            this.cbMealVoucher.Location = new System.Drawing.Point(168, 127);
            this.cbMealVoucher.Name = "cbMealVoucher";
            this.cbMealVoucher.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbMealVoucher.Properties.PopupSizeable = true;
            this.cbMealVoucher.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbMealVoucher.Size = new System.Drawing.Size(312, 20);
            this.cbMealVoucher.TabIndex = 93;
            // 
            // lblVoucherArticle
            // 
            this.lblVoucherArticle.Appearance.Options.UseTextOptions = true;
            this.lblVoucherArticle.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblVoucherArticle.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblVoucherArticle.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblVoucherArticle.Location = new System.Drawing.Point(17, 123);
            this.lblVoucherArticle.Name = "lblVoucherArticle";
            this.lblVoucherArticle.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblVoucherArticle.Size = new System.Drawing.Size(124, 26);
            this.lblVoucherArticle.TabIndex = 92;
            this.lblVoucherArticle.Text = "Meal Voucher";
            this.lblVoucherArticle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbMealVoucherPayment
            // 
            this.cbMealVoucherPayment.ComboFillSql = new string[] {
        "SELECT id, cast(code as varchar(8))||\' - \'||description",
        "from payments  where payment_type = 4 ",
        "order by code"};
            this.cbMealVoucherPayment.DbController = this.dbController;
            this.cbMealVoucherPayment.DbFieldName = "MEAL_VOUCHER_PAYMENT_ID";
            this.cbMealVoucherPayment.Location = new System.Drawing.Point(168, 83);
            this.cbMealVoucherPayment.Name = "cbMealVoucherPayment";
            this.cbMealVoucherPayment.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbMealVoucherPayment.Properties.PopupSizeable = true;
            this.cbMealVoucherPayment.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbMealVoucherPayment.Size = new System.Drawing.Size(312, 20);
            this.cbMealVoucherPayment.TabIndex = 73;
            this.cbMealVoucherPayment.EditValueChanged += new System.EventHandler(this.cbMealVoucherPayment_EditValueChanged);
            // 
            // quavorixLabelControl1
            // 
            this.quavorixLabelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.quavorixLabelControl1.Location = new System.Drawing.Point(17, 86);
            this.quavorixLabelControl1.Name = "quavorixLabelControl1";
            this.quavorixLabelControl1.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.quavorixLabelControl1.Size = new System.Drawing.Size(145, 17);
            this.quavorixLabelControl1.TabIndex = 10;
            this.quavorixLabelControl1.Text = "Meal Voucher Payment";
            this.quavorixLabelControl1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // chkMealVoucherEnabled
            // 
            this.chkMealVoucherEnabled.DbController = this.dbController;
            this.chkMealVoucherEnabled.DbFieldName = "MEAL_VOUCHER_ENABLED";
            this.chkMealVoucherEnabled.DefaultValue = true;
            this.chkMealVoucherEnabled.Location = new System.Drawing.Point(17, 40);
            this.chkMealVoucherEnabled.Name = "chkMealVoucherEnabled";
            this.chkMealVoucherEnabled.Properties.Caption = "Enable Meal Voucher";
            this.chkMealVoucherEnabled.Size = new System.Drawing.Size(167, 20);
            this.chkMealVoucherEnabled.TabIndex = 9;
            // 
            // SPSetupForm
            // 
            this.ClientSize = new System.Drawing.Size(974, 601);
            this.EnableToolbarClean = false;
            this.EnableToolbarDelete = false;
            this.EnableToolbarInsert = false;
            this.EnableToolbarSearch = false;
            this.MenuText = "Setup";
            this.Name = "SPSetupForm";
            this.RibbonBigButton = true;
            this.RibbonPageName = "Satispay";
            this.Text = "Satispay Setup";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbPayment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAcceptPaymentIfEqual.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCreditCard.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbcDatabaseType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSatyspayEndPoint.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpTokensSatispay)).EndInit();
            this.grpTokensSatispay.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbMealVoucher.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbMealVoucherPayment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMealVoucherEnabled.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        private QUAVORIX.Admin.Components.QUAVORIXLabelControl label1;
        protected QUAVORIX.Admin.Components.DbComboBox cbPayment;
        protected QUAVORIX.Admin.Components.DbCheckEdit chkAcceptPaymentIfEqual;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl label3;
        protected QUAVORIX.Admin.Components.DbComboBox cbCreditCard;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl label2;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDatabase;
        private QUAVORIX.Admin.Components.DbComboBox dbcDatabaseType;
        private QUAVORIX.Admin.Components.DbTextEdit edSatyspayEndPoint;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl posLabel1;
        public QUAVORIX.Admin.Components.QUAVORIXGroupControl grpTokensSatispay;
        protected QUAVORIX.Admin.Components.DbCheckEdit chkMealVoucherEnabled;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl quavorixLabelControl1;
        protected QUAVORIX.Admin.Components.DbComboBox cbMealVoucherPayment;
        protected QUAVORIX.Admin.Components.DbComboBox cbMealVoucher;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblVoucherArticle;
    }
}
