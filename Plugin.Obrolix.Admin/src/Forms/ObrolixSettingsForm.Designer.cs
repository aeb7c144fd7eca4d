namespace Plugin.Obrolix.Admin.Forms
{
    public partial class ObrolixSettingsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.quavorixLabelControlWs = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.dbComboBoxWebServiceProfiles = new QUAVORIX.Admin.Components.DbComboBox();
            this.dbCheckEditIsPromoBlocked = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.dbSearchComboBoxDiscountId = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.quavorixLabelControl1 = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.quavorixLabelControlPromoBlocked = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblCouponPattern = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.txtCouponPattern = new QUAVORIX.Admin.Components.DbTextEdit();
            this.txtCustomerPattern = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblCustomerPattern = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.txtMaxAttempts = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblMaxAttempts = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.giftCausalLabel = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.causalComboBox = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.txtServiceUnavailable = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblTimerService = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dbComboBoxWebServiceProfiles.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbCheckEditIsPromoBlocked.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbSearchComboBoxDiscountId.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCouponPattern.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCustomerPattern.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMaxAttempts.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.causalComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtServiceUnavailable.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.txtServiceUnavailable);
            this.pnlControls.Controls.Add(this.lblTimerService);
            this.pnlControls.Controls.Add(this.giftCausalLabel);
            this.pnlControls.Controls.Add(this.causalComboBox);
            this.pnlControls.Controls.Add(this.txtMaxAttempts);
            this.pnlControls.Controls.Add(this.lblMaxAttempts);
            this.pnlControls.Controls.Add(this.txtCustomerPattern);
            this.pnlControls.Controls.Add(this.lblCustomerPattern);
            this.pnlControls.Controls.Add(this.txtCouponPattern);
            this.pnlControls.Controls.Add(this.lblCouponPattern);
            this.pnlControls.Controls.Add(this.quavorixLabelControl1);
            this.pnlControls.Controls.Add(this.dbSearchComboBoxDiscountId);
            this.pnlControls.Controls.Add(this.dbCheckEditIsPromoBlocked);
            this.pnlControls.Controls.Add(this.dbComboBoxWebServiceProfiles);
            this.pnlControls.Controls.Add(this.quavorixLabelControlPromoBlocked);
            this.pnlControls.Controls.Add(this.quavorixLabelControlWs);
            this.pnlControls.Location = new System.Drawing.Point(0, 0);
            this.pnlControls.Size = new System.Drawing.Size(884, 561);
            // 
            // DbController
            // 
            this.dbController.DbTableName = "OBROLIX_SETTINGS";
            this.dbController.SearchStatement = new string[]{
        "SELECT id, webservice_profile_id, is_promotion_blocked, default_discount",
        "FROM obrolix_settings",
        "WHERE id = 0"};
            this.dbController.LoadExtraRecordData += new QUAVORIX.Admin.Components.RecordHandlingEvent(this.DbController_LoadExtraRecordData);
            this.dbController.SaveExtraRecordData += new QUAVORIX.Admin.Components.RecordHandlingEvent(this.DbController_SaveExtraRecordData);
            this.dbController.UndoExtraControls += new QUAVORIX.Admin.Components.SimpleEvent(this.dbController_UndoExtraControls);
            // 
            // quavorixLabelControlWs
            // 
            this.quavorixLabelControlWs.Appearance.Options.UseTextOptions = true;
            this.quavorixLabelControlWs.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.quavorixLabelControlWs.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.quavorixLabelControlWs.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.quavorixLabelControlWs.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.quavorixLabelControlWs.Location = new System.Drawing.Point(12, 19);
            this.quavorixLabelControlWs.Name = "quavorixLabelControlWs";
            this.quavorixLabelControlWs.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.quavorixLabelControlWs.Size = new System.Drawing.Size(123, 14);
            this.quavorixLabelControlWs.TabIndex = 0;
            this.quavorixLabelControlWs.Text = "Web Service Profile";
            this.quavorixLabelControlWs.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // dbComboBoxWebServiceProfiles
            // 
            this.dbComboBoxWebServiceProfiles.ComboFillSql = new string[]{
        "SELECT id,CAST(code AS VARCHAR(30))||' '||description",
        "FROM obrolix_ws_profiles",
        "ORDER BY code"};
            this.dbComboBoxWebServiceProfiles.DbController = this.dbController;
            this.dbComboBoxWebServiceProfiles.DbFieldName = "WEBSERVICE_PROFILE_ID";
            this.dbComboBoxWebServiceProfiles.LabelControl = this.quavorixLabelControlWs;
            this.dbComboBoxWebServiceProfiles.Location = new System.Drawing.Point(141, 16);
            this.dbComboBoxWebServiceProfiles.Name = "dbComboBoxWebServiceProfiles";
            this.dbComboBoxWebServiceProfiles.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dbComboBoxWebServiceProfiles.Properties.PopupSizeable = true;
            this.dbComboBoxWebServiceProfiles.Size = new System.Drawing.Size(308, 20);
            this.dbComboBoxWebServiceProfiles.TabIndex = 5;
            // 
            // dbCheckEditIsPromoBlocked
            // 
            this.dbCheckEditIsPromoBlocked.DbController = this.dbController;
            this.dbCheckEditIsPromoBlocked.DbFieldName = "IS_PROMOTION_BLOCKED";
            this.dbCheckEditIsPromoBlocked.Location = new System.Drawing.Point(141, 98);
            this.dbCheckEditIsPromoBlocked.Name = "dbCheckEditIsPromoBlocked";
            this.dbCheckEditIsPromoBlocked.Properties.Caption = "";
            this.dbCheckEditIsPromoBlocked.Size = new System.Drawing.Size(208, 20);
            this.dbCheckEditIsPromoBlocked.TabIndex = 13;
            // 
            // dbSearchComboBoxDiscountId
            // 
            this.dbSearchComboBoxDiscountId.ComboFillSql = new string[]{
        "SELECT id, code, description ",
        "FROM discounts  ",
        "WHERE is_valid = 1 ",
        "AND discount_type = 1"};
            this.dbSearchComboBoxDiscountId.DbController = this.dbController;
            this.dbSearchComboBoxDiscountId.DbFieldName = "DEFAULT_DISCOUNT";
            this.dbSearchComboBoxDiscountId.EditWidth = 80;
            this.dbSearchComboBoxDiscountId.LabelControl = this.quavorixLabelControl1;
            this.dbSearchComboBoxDiscountId.Location = new System.Drawing.Point(141, 57);
            this.dbSearchComboBoxDiscountId.Name = "dbSearchComboBoxDiscountId";
            this.dbSearchComboBoxDiscountId.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dbSearchComboBoxDiscountId.SearchColumnNames = new string[]{
        "Code",
        "Description"};
            this.dbSearchComboBoxDiscountId.Size = new System.Drawing.Size(308, 20);
            this.dbSearchComboBoxDiscountId.TabIndex = 14;
            this.dbSearchComboBoxDiscountId.ToOpenFormName = null;
            // 
            // quavorixLabelControl1
            // 
            this.quavorixLabelControl1.Appearance.Options.UseTextOptions = true;
            this.quavorixLabelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.quavorixLabelControl1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.quavorixLabelControl1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.quavorixLabelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.quavorixLabelControl1.Location = new System.Drawing.Point(12, 60);
            this.quavorixLabelControl1.Name = "quavorixLabelControl1";
            this.quavorixLabelControl1.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.quavorixLabelControl1.Size = new System.Drawing.Size(123, 14);
            this.quavorixLabelControl1.TabIndex = 15;
            this.quavorixLabelControl1.Text = "Discount used by Obrolix";
            this.quavorixLabelControl1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // quavorixLabelControlPromoBlocked
            // 
            this.quavorixLabelControlPromoBlocked.Appearance.Options.UseTextOptions = true;
            this.quavorixLabelControlPromoBlocked.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.quavorixLabelControlPromoBlocked.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.quavorixLabelControlPromoBlocked.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.quavorixLabelControlPromoBlocked.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.quavorixLabelControlPromoBlocked.Location = new System.Drawing.Point(12, 101);
            this.quavorixLabelControlPromoBlocked.Name = "quavorixLabelControlPromoBlocked";
            this.quavorixLabelControlPromoBlocked.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.quavorixLabelControlPromoBlocked.Size = new System.Drawing.Size(96, 14);
            this.quavorixLabelControlPromoBlocked.TabIndex = 4;
            this.quavorixLabelControlPromoBlocked.Text = "Is Promo Blocked";
            this.quavorixLabelControlPromoBlocked.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // lblCouponPattern
            // 
            this.lblCouponPattern.Appearance.Options.UseTextOptions = true;
            this.lblCouponPattern.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCouponPattern.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblCouponPattern.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCouponPattern.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblCouponPattern.Location = new System.Drawing.Point(12, 139);
            this.lblCouponPattern.Name = "lblCouponPattern";
            this.lblCouponPattern.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCouponPattern.Size = new System.Drawing.Size(95, 14);
            this.lblCouponPattern.TabIndex = 16;
            this.lblCouponPattern.Text = "Coupon pattern";
            this.lblCouponPattern.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // txtCouponPattern
            // 
            this.txtCouponPattern.DbController = this.dbController;
            this.txtCouponPattern.DbFieldName = "COUPON_PATTERN";
            this.txtCouponPattern.LabelControl = this.lblCouponPattern;
            this.txtCouponPattern.Location = new System.Drawing.Point(141, 136);
            this.txtCouponPattern.Name = "txtCouponPattern";
            this.txtCouponPattern.Size = new System.Drawing.Size(308, 20);
            this.txtCouponPattern.TabIndex = 17;
            // 
            // txtCustomerPattern
            // 
            this.txtCustomerPattern.DbController = this.dbController;
            this.txtCustomerPattern.DbFieldName = "CUSTOMER_PATTERN";
            this.txtCustomerPattern.LabelControl = this.lblCustomerPattern;
            this.txtCustomerPattern.Location = new System.Drawing.Point(142, 177);
            this.txtCustomerPattern.Name = "txtCustomerPattern";
            this.txtCustomerPattern.Size = new System.Drawing.Size(307, 20);
            this.txtCustomerPattern.TabIndex = 19;
            // 
            // lblCustomerPattern
            // 
            this.lblCustomerPattern.Appearance.Options.UseTextOptions = true;
            this.lblCustomerPattern.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCustomerPattern.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblCustomerPattern.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCustomerPattern.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblCustomerPattern.Location = new System.Drawing.Point(13, 180);
            this.lblCustomerPattern.Name = "lblCustomerPattern";
            this.lblCustomerPattern.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCustomerPattern.Size = new System.Drawing.Size(95, 14);
            this.lblCustomerPattern.TabIndex = 18;
            this.lblCustomerPattern.Text = "Customer pattern";
            this.lblCustomerPattern.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // txtMaxAttempts
            // 
            this.txtMaxAttempts.DbController = this.dbController;
            this.txtMaxAttempts.DbFieldName = "MAX_ATTEMPTS_NUM";
            this.txtMaxAttempts.LabelControl = this.lblMaxAttempts;
            this.txtMaxAttempts.Location = new System.Drawing.Point(142, 216);
            this.txtMaxAttempts.Name = "txtMaxAttempts";
            this.txtMaxAttempts.Size = new System.Drawing.Size(64, 20);
            this.txtMaxAttempts.TabIndex = 21;
            // 
            // lblMaxAttempts
            // 
            this.lblMaxAttempts.Appearance.Options.UseTextOptions = true;
            this.lblMaxAttempts.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblMaxAttempts.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblMaxAttempts.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblMaxAttempts.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblMaxAttempts.Location = new System.Drawing.Point(13, 218);
            this.lblMaxAttempts.Name = "lblMaxAttempts";
            this.lblMaxAttempts.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblMaxAttempts.Size = new System.Drawing.Size(95, 17);
            this.lblMaxAttempts.TabIndex = 20;
            this.lblMaxAttempts.Text = "Max attempts";
            this.lblMaxAttempts.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // giftCausalLabel
            // 
            this.giftCausalLabel.Appearance.Options.UseTextOptions = true;
            this.giftCausalLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.giftCausalLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.giftCausalLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.giftCausalLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.giftCausalLabel.Location = new System.Drawing.Point(12, 259);
            this.giftCausalLabel.Name = "giftCausalLabel";
            this.giftCausalLabel.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.giftCausalLabel.Size = new System.Drawing.Size(123, 14);
            this.giftCausalLabel.TabIndex = 23;
            this.giftCausalLabel.Text = "Gift Causal";
            this.giftCausalLabel.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // causalComboBox
            // 
            this.causalComboBox.ComboFillSql = new string[]{
        "SELECT id, code, description ",
        "FROM article_causals",
        "WHERE causal_type = 1",
        ""};
            this.causalComboBox.DbController = this.dbController;
            this.causalComboBox.DbFieldName = "GIFT_CAUSAL_ID";
            this.causalComboBox.EditWidth = 80;
            this.causalComboBox.LabelControl = this.giftCausalLabel;
            this.causalComboBox.Location = new System.Drawing.Point(141, 256);
            this.causalComboBox.Name = "causalComboBox";
            this.causalComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.causalComboBox.SearchColumnNames = new string[]{
        "Code",
        "Description"};
            this.causalComboBox.Size = new System.Drawing.Size(308, 20);
            this.causalComboBox.TabIndex = 22;
            this.causalComboBox.ToOpenFormName = null;
            // 
            // txtServiceUnavailable
            // 
            this.txtServiceUnavailable.DbController = null;
            this.txtServiceUnavailable.DbFieldName = "";
            this.txtServiceUnavailable.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Integer;
            this.txtServiceUnavailable.LabelControl = this.lblTimerService;
            this.txtServiceUnavailable.Location = new System.Drawing.Point(141, 309);
            this.txtServiceUnavailable.Name = "txtServiceUnavailable";
            this.txtServiceUnavailable.Properties.Appearance.Options.UseTextOptions = true;
            this.txtServiceUnavailable.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.txtServiceUnavailable.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtServiceUnavailable.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtServiceUnavailable.Size = new System.Drawing.Size(308, 20);
            this.txtServiceUnavailable.TabIndex = 25;
            // 
            // lblTimerService
            // 
            this.lblTimerService.Appearance.Options.UseTextOptions = true;
            this.lblTimerService.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTimerService.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblTimerService.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblTimerService.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblTimerService.Location = new System.Drawing.Point(12, 304);
            this.lblTimerService.Name = "lblTimerService";
            this.lblTimerService.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTimerService.Size = new System.Drawing.Size(123, 30);
            this.lblTimerService.TabIndex = 24;
            this.lblTimerService.Text = "Timer service unavailable(minutes)";
            this.lblTimerService.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // ObrolixSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 561);
            this.EnableToolbarClean = false;
            this.EnableToolbarDelete = false;
            this.EnableToolbarInsert = false;
            this.EnableToolbarSearch = false;
            this.HideSearchGrid = true;
            this.MenuText = "General Settings";
            this.Name = "ObrolixSettingsForm";
            this.RelativeItemPosition = QUAVORIX.Admin.Components.RelativeItemPositionStyle.Before;
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Settings";
            this.RibbonPageName = "Obrolix";
            this.Text = "Obrolix General Settings";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dbComboBoxWebServiceProfiles.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbCheckEditIsPromoBlocked.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbSearchComboBoxDiscountId.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCouponPattern.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCustomerPattern.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMaxAttempts.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.causalComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtServiceUnavailable.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        private QUAVORIX.Admin.Components.DbComboBox dbComboBoxWebServiceProfiles;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl quavorixLabelControlWs;
        private QUAVORIX.Admin.Components.DbCheckEdit dbCheckEditIsPromoBlocked;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl quavorixLabelControl1;
        private QUAVORIX.Admin.Components.DbSearchComboBox dbSearchComboBoxDiscountId;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl quavorixLabelControlPromoBlocked;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCouponPattern;
        private QUAVORIX.Admin.Components.DbTextEdit txtCouponPattern;
        private QUAVORIX.Admin.Components.DbTextEdit txtCustomerPattern;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCustomerPattern;
        private QUAVORIX.Admin.Components.DbTextEdit txtMaxAttempts;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblMaxAttempts;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl giftCausalLabel;
        private QUAVORIX.Admin.Components.DbSearchComboBox causalComboBox;
        private QUAVORIX.Admin.Components.DbTextEdit txtServiceUnavailable;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblTimerService;
    }
}
