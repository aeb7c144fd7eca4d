namespace QUAVORIX.Admin
{
    partial class SmtpSettingsForm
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
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions3 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions4 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SmtpSettingsForm));
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject9 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject10 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject11 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject12 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject13 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject14 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject15 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject16 = new DevExpress.Utils.SerializableAppearanceObject();
            this.edMailSender = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblMailSender = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.grpSMTPPrimary = new DevExpress.XtraEditors.GroupControl();
            this.lblSMTPPasswordPrimaryConfirm = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edSMTPPasswordPrimaryConfirm = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblSMTPPasswordPrimary = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edSMTPPasswordPrimary = new QUAVORIX.Admin.Components.DbTextEdit();
            this.edSMTPPrimary = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblSMTPPrimary = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edSmtpPortPrimary = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblSmtpPortPrimary = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.chkEnableSSLPrimary = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.edSMTPUsernamePrimary = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblSMTPUsernamePrimary = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.grpSMTPBackup = new DevExpress.XtraEditors.GroupControl();
            this.lblSMTPPasswordBackupConfirm = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edSMTPPasswordBackupConfirm = new QUAVORIX.Admin.Components.DbTextEdit();
            this.edSMTPPasswordBackup = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblSMTPPasswordBackup = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edSMTPBackup = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblSMTPBackup = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edSmtpPortBackup = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblSmtpPortBackup = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.chkEnableSSLBackup = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.edSMTPUsernameBackup = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblSMTPUsernameBackup = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edDescription = new QUAVORIX.Admin.Components.DbTextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edMailSender.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpSMTPPrimary)).BeginInit();
            this.grpSMTPPrimary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edSMTPPasswordPrimaryConfirm.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSMTPPasswordPrimary.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSMTPPrimary.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSmtpPortPrimary.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEnableSSLPrimary.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSMTPUsernamePrimary.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpSMTPBackup)).BeginInit();
            this.grpSMTPBackup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edSMTPPasswordBackupConfirm.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSMTPPasswordBackup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSMTPBackup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSmtpPortBackup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEnableSSLBackup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSMTPUsernameBackup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.lblDescription);
            this.pnlControls.Controls.Add(this.edDescription);
            this.pnlControls.Controls.Add(this.edCode);
            this.pnlControls.Controls.Add(this.lblCode);
            this.pnlControls.Controls.Add(this.grpSMTPBackup);
            this.pnlControls.Controls.Add(this.edMailSender);
            this.pnlControls.Controls.Add(this.lblMailSender);
            this.pnlControls.Controls.Add(this.grpSMTPPrimary);
            this.pnlControls.Location = new System.Drawing.Point(210, 0);
            this.pnlControls.Margin = new System.Windows.Forms.Padding(2);
            this.pnlControls.Size = new System.Drawing.Size(778, 562);
            // 
            // dbController
            // 
            this.dbController.DbTableName = "SMTP_SETTINGS";
            this.dbController.SearchColumnNames = new string[] {
        "Description"};
            this.dbController.SearchStatement = new string[] {
        "SELECT",
        "id, code, mail_sender",
        "FROM SMTP_SETTINGS",
        "ORDER BY code"};
            this.dbController.AssignUnboundedControls += new QUAVORIX.Admin.Components.TableHandlingEvent(this.dbController_AssignUnboundedControls);
            this.dbController.CheckUserInput += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_CheckUserInput);
            this.dbController.ClearExtraControls += new QUAVORIX.Admin.Components.SimpleEvent(this.dbController_ClearExtraControls);
            // 
            // edMailSender
            // 
            this.edMailSender.DbController = this.dbController;
            this.edMailSender.DbFieldName = "MAIL_SENDER";
            this.edMailSender.EditValue = "";
            this.edMailSender.LabelControl = this.lblMailSender;
            this.edMailSender.Location = new System.Drawing.Point(102, 95);
            this.edMailSender.Margin = new System.Windows.Forms.Padding(2);
            this.edMailSender.Name = "edMailSender";
            this.edMailSender.Size = new System.Drawing.Size(458, 20);
            this.edMailSender.TabIndex = 23;
            // 
            // lblMailSender
            // 
            this.lblMailSender.Appearance.Options.UseTextOptions = true;
            this.lblMailSender.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblMailSender.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblMailSender.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblMailSender.Location = new System.Drawing.Point(10, 93);
            this.lblMailSender.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblMailSender.Name = "lblMailSender";
            this.lblMailSender.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblMailSender.Size = new System.Drawing.Size(90, 17);
            this.lblMailSender.TabIndex = 31;
            this.lblMailSender.Text = "Mail sender";
            this.lblMailSender.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // grpSMTPPrimary
            // 
            this.grpSMTPPrimary.Controls.Add(this.lblSMTPPasswordPrimaryConfirm);
            this.grpSMTPPrimary.Controls.Add(this.edSMTPPasswordPrimaryConfirm);
            this.grpSMTPPrimary.Controls.Add(this.edSMTPPasswordPrimary);
            this.grpSMTPPrimary.Controls.Add(this.edSMTPPrimary);
            this.grpSMTPPrimary.Controls.Add(this.edSmtpPortPrimary);
            this.grpSMTPPrimary.Controls.Add(this.lblSMTPPrimary);
            this.grpSMTPPrimary.Controls.Add(this.lblSmtpPortPrimary);
            this.grpSMTPPrimary.Controls.Add(this.chkEnableSSLPrimary);
            this.grpSMTPPrimary.Controls.Add(this.edSMTPUsernamePrimary);
            this.grpSMTPPrimary.Controls.Add(this.lblSMTPUsernamePrimary);
            this.grpSMTPPrimary.Controls.Add(this.lblSMTPPasswordPrimary);
            this.grpSMTPPrimary.Location = new System.Drawing.Point(4, 123);
            this.grpSMTPPrimary.Margin = new System.Windows.Forms.Padding(2);
            this.grpSMTPPrimary.Name = "grpSMTPPrimary";
            this.grpSMTPPrimary.Size = new System.Drawing.Size(763, 119);
            this.grpSMTPPrimary.TabIndex = 35;
            this.grpSMTPPrimary.Text = "Primary SMTP";
            // 
            // lblSMTPPasswordPrimaryConfirm
            // 
            this.lblSMTPPasswordPrimaryConfirm.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblSMTPPasswordPrimaryConfirm.Appearance.Options.UseBackColor = true;
            this.lblSMTPPasswordPrimaryConfirm.Appearance.Options.UseTextOptions = true;
            this.lblSMTPPasswordPrimaryConfirm.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblSMTPPasswordPrimaryConfirm.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblSMTPPasswordPrimaryConfirm.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblSMTPPasswordPrimaryConfirm.Location = new System.Drawing.Point(343, 82);
            this.lblSMTPPasswordPrimaryConfirm.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblSMTPPasswordPrimaryConfirm.Name = "lblSMTPPasswordPrimaryConfirm";
            this.lblSMTPPasswordPrimaryConfirm.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblSMTPPasswordPrimaryConfirm.Size = new System.Drawing.Size(126, 17);
            this.lblSMTPPasswordPrimaryConfirm.TabIndex = 45;
            this.lblSMTPPasswordPrimaryConfirm.Text = "Confirm Password";
            this.lblSMTPPasswordPrimaryConfirm.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edSMTPPasswordPrimaryConfirm
            // 
            this.edSMTPPasswordPrimaryConfirm.DbController = null;
            this.edSMTPPasswordPrimaryConfirm.DbFieldName = "";
            this.edSMTPPasswordPrimaryConfirm.LabelControl = this.lblSMTPPasswordPrimaryConfirm;
            this.edSMTPPasswordPrimaryConfirm.Location = new System.Drawing.Point(473, 82);
            this.edSMTPPasswordPrimaryConfirm.Margin = new System.Windows.Forms.Padding(2);
            this.edSMTPPasswordPrimaryConfirm.Name = "edSMTPPasswordPrimaryConfirm";
            editorButtonImageOptions3.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("editorButtonImageOptions3.SvgImage")));
            editorButtonImageOptions3.SvgImageSize = new System.Drawing.Size(12, 12);
            this.edSMTPPasswordPrimaryConfirm.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions3, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.edSMTPPasswordPrimaryConfirm.Properties.MaxLength = 30;
            this.edSMTPPasswordPrimaryConfirm.Properties.PasswordChar = '•';
            this.edSMTPPasswordPrimaryConfirm.Size = new System.Drawing.Size(226, 20);
            this.edSMTPPasswordPrimaryConfirm.TabIndex = 44;
            this.edSMTPPasswordPrimaryConfirm.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.edSMTPPasswordPrimaryConfirm_ButtonPressed);
            this.edSMTPPasswordPrimaryConfirm.Click += new System.EventHandler(this.edSMTPPasswordPrimaryConfirm_Click);
            this.edSMTPPasswordPrimaryConfirm.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edSMTPPasswordPrimaryConfirm_KeyPress);
            this.edSMTPPasswordPrimaryConfirm.MouseUp += new System.Windows.Forms.MouseEventHandler(this.edSMTPPasswordPrimaryConfirm_MouseUp);
            // 
            // lblSMTPPasswordPrimary
            // 
            this.lblSMTPPasswordPrimary.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblSMTPPasswordPrimary.Appearance.Options.UseBackColor = true;
            this.lblSMTPPasswordPrimary.Appearance.Options.UseTextOptions = true;
            this.lblSMTPPasswordPrimary.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblSMTPPasswordPrimary.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblSMTPPasswordPrimary.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblSMTPPasswordPrimary.Location = new System.Drawing.Point(343, 53);
            this.lblSMTPPasswordPrimary.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblSMTPPasswordPrimary.Name = "lblSMTPPasswordPrimary";
            this.lblSMTPPasswordPrimary.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblSMTPPasswordPrimary.Size = new System.Drawing.Size(112, 17);
            this.lblSMTPPasswordPrimary.TabIndex = 2;
            this.lblSMTPPasswordPrimary.Text = "Password";
            this.lblSMTPPasswordPrimary.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edSMTPPasswordPrimary
            // 
            this.edSMTPPasswordPrimary.DbController = this.dbController;
            this.edSMTPPasswordPrimary.DbFieldName = "SMTP_PASSWORD";
            this.edSMTPPasswordPrimary.LabelControl = this.lblSMTPPasswordPrimary;
            this.edSMTPPasswordPrimary.Location = new System.Drawing.Point(473, 53);
            this.edSMTPPasswordPrimary.Margin = new System.Windows.Forms.Padding(2);
            this.edSMTPPasswordPrimary.Name = "edSMTPPasswordPrimary";
            editorButtonImageOptions4.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("editorButtonImageOptions4.SvgImage")));
            editorButtonImageOptions4.SvgImageSize = new System.Drawing.Size(12, 12);
            this.edSMTPPasswordPrimary.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions4, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.edSMTPPasswordPrimary.Properties.MaxLength = 30;
            this.edSMTPPasswordPrimary.Properties.PasswordChar = '•';
            this.edSMTPPasswordPrimary.Size = new System.Drawing.Size(226, 20);
            this.edSMTPPasswordPrimary.TabIndex = 30;
            this.edSMTPPasswordPrimary.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.edSMTPPasswordPrimary_ButtonPressed);
            this.edSMTPPasswordPrimary.Click += new System.EventHandler(this.edSMTPPasswordPrimary_Click);
            this.edSMTPPasswordPrimary.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edSMTPPasswordPrimary_KeyPress);
            this.edSMTPPasswordPrimary.MouseUp += new System.Windows.Forms.MouseEventHandler(this.edSMTPPasswordPrimary_MouseUp);
            // 
            // edSMTPPrimary
            // 
            this.edSMTPPrimary.DbController = this.dbController;
            this.edSMTPPrimary.DbFieldName = "SMTP_SERVER";
            this.edSMTPPrimary.EditValue = "";
            this.edSMTPPrimary.LabelControl = this.lblSMTPPrimary;
            this.edSMTPPrimary.Location = new System.Drawing.Point(98, 25);
            this.edSMTPPrimary.Margin = new System.Windows.Forms.Padding(2);
            this.edSMTPPrimary.Name = "edSMTPPrimary";
            this.edSMTPPrimary.Size = new System.Drawing.Size(228, 20);
            this.edSMTPPrimary.TabIndex = 26;
            // 
            // lblSMTPPrimary
            // 
            this.lblSMTPPrimary.Appearance.Options.UseTextOptions = true;
            this.lblSMTPPrimary.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblSMTPPrimary.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblSMTPPrimary.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblSMTPPrimary.Location = new System.Drawing.Point(6, 25);
            this.lblSMTPPrimary.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblSMTPPrimary.Name = "lblSMTPPrimary";
            this.lblSMTPPrimary.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblSMTPPrimary.Size = new System.Drawing.Size(87, 17);
            this.lblSMTPPrimary.TabIndex = 40;
            this.lblSMTPPrimary.Text = "SMTP server";
            this.lblSMTPPrimary.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edSmtpPortPrimary
            // 
            this.edSmtpPortPrimary.DbController = this.dbController;
            this.edSmtpPortPrimary.DbFieldName = "SMTP_PORT";
            this.edSmtpPortPrimary.LabelControl = this.lblSmtpPortPrimary;
            this.edSmtpPortPrimary.Location = new System.Drawing.Point(473, 25);
            this.edSmtpPortPrimary.Margin = new System.Windows.Forms.Padding(2);
            this.edSmtpPortPrimary.Name = "edSmtpPortPrimary";
            this.edSmtpPortPrimary.Properties.Appearance.Options.UseTextOptions = true;
            this.edSmtpPortPrimary.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.edSmtpPortPrimary.Properties.MaxLength = 40;
            this.edSmtpPortPrimary.Size = new System.Drawing.Size(136, 20);
            this.edSmtpPortPrimary.TabIndex = 27;
            // 
            // lblSmtpPortPrimary
            // 
            this.lblSmtpPortPrimary.Appearance.Options.UseTextOptions = true;
            this.lblSmtpPortPrimary.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblSmtpPortPrimary.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblSmtpPortPrimary.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblSmtpPortPrimary.Location = new System.Drawing.Point(343, 25);
            this.lblSmtpPortPrimary.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblSmtpPortPrimary.Name = "lblSmtpPortPrimary";
            this.lblSmtpPortPrimary.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblSmtpPortPrimary.Size = new System.Drawing.Size(112, 17);
            this.lblSmtpPortPrimary.TabIndex = 43;
            this.lblSmtpPortPrimary.Text = "SMTP Port";
            this.lblSmtpPortPrimary.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkEnableSSLPrimary
            // 
            this.chkEnableSSLPrimary.DbController = this.dbController;
            this.chkEnableSSLPrimary.DbFieldName = "ENABLE_SSL";
            this.chkEnableSSLPrimary.Location = new System.Drawing.Point(623, 24);
            this.chkEnableSSLPrimary.Margin = new System.Windows.Forms.Padding(2);
            this.chkEnableSSLPrimary.Name = "chkEnableSSLPrimary";
            this.chkEnableSSLPrimary.Properties.Caption = "Enable SSL";
            this.chkEnableSSLPrimary.Size = new System.Drawing.Size(107, 20);
            this.chkEnableSSLPrimary.TabIndex = 28;
            // 
            // edSMTPUsernamePrimary
            // 
            this.edSMTPUsernamePrimary.DbController = this.dbController;
            this.edSMTPUsernamePrimary.DbFieldName = "SMTP_USERNAME";
            this.edSMTPUsernamePrimary.LabelControl = this.lblSMTPUsernamePrimary;
            this.edSMTPUsernamePrimary.Location = new System.Drawing.Point(98, 53);
            this.edSMTPUsernamePrimary.Margin = new System.Windows.Forms.Padding(2);
            this.edSMTPUsernamePrimary.Name = "edSMTPUsernamePrimary";
            this.edSMTPUsernamePrimary.Properties.MaxLength = 30;
            this.edSMTPUsernamePrimary.Size = new System.Drawing.Size(228, 20);
            this.edSMTPUsernamePrimary.TabIndex = 29;
            // 
            // lblSMTPUsernamePrimary
            // 
            this.lblSMTPUsernamePrimary.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblSMTPUsernamePrimary.Appearance.Options.UseBackColor = true;
            this.lblSMTPUsernamePrimary.Appearance.Options.UseTextOptions = true;
            this.lblSMTPUsernamePrimary.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblSMTPUsernamePrimary.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblSMTPUsernamePrimary.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblSMTPUsernamePrimary.Location = new System.Drawing.Point(6, 53);
            this.lblSMTPUsernamePrimary.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblSMTPUsernamePrimary.Name = "lblSMTPUsernamePrimary";
            this.lblSMTPUsernamePrimary.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblSMTPUsernamePrimary.Size = new System.Drawing.Size(86, 17);
            this.lblSMTPUsernamePrimary.TabIndex = 0;
            this.lblSMTPUsernamePrimary.Text = "User name";
            this.lblSMTPUsernamePrimary.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // grpSMTPBackup
            // 
            this.grpSMTPBackup.Controls.Add(this.lblSMTPPasswordBackupConfirm);
            this.grpSMTPBackup.Controls.Add(this.edSMTPPasswordBackupConfirm);
            this.grpSMTPBackup.Controls.Add(this.edSMTPPasswordBackup);
            this.grpSMTPBackup.Controls.Add(this.edSMTPBackup);
            this.grpSMTPBackup.Controls.Add(this.edSmtpPortBackup);
            this.grpSMTPBackup.Controls.Add(this.lblSMTPBackup);
            this.grpSMTPBackup.Controls.Add(this.lblSmtpPortBackup);
            this.grpSMTPBackup.Controls.Add(this.chkEnableSSLBackup);
            this.grpSMTPBackup.Controls.Add(this.edSMTPUsernameBackup);
            this.grpSMTPBackup.Controls.Add(this.lblSMTPUsernameBackup);
            this.grpSMTPBackup.Controls.Add(this.lblSMTPPasswordBackup);
            this.grpSMTPBackup.Location = new System.Drawing.Point(4, 257);
            this.grpSMTPBackup.Margin = new System.Windows.Forms.Padding(2);
            this.grpSMTPBackup.Name = "grpSMTPBackup";
            this.grpSMTPBackup.Size = new System.Drawing.Size(763, 116);
            this.grpSMTPBackup.TabIndex = 44;
            this.grpSMTPBackup.Text = "Backup SMTP";
            // 
            // lblSMTPPasswordBackupConfirm
            // 
            this.lblSMTPPasswordBackupConfirm.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblSMTPPasswordBackupConfirm.Appearance.Options.UseBackColor = true;
            this.lblSMTPPasswordBackupConfirm.Appearance.Options.UseTextOptions = true;
            this.lblSMTPPasswordBackupConfirm.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblSMTPPasswordBackupConfirm.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblSMTPPasswordBackupConfirm.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblSMTPPasswordBackupConfirm.Location = new System.Drawing.Point(343, 82);
            this.lblSMTPPasswordBackupConfirm.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblSMTPPasswordBackupConfirm.Name = "lblSMTPPasswordBackupConfirm";
            this.lblSMTPPasswordBackupConfirm.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblSMTPPasswordBackupConfirm.Size = new System.Drawing.Size(126, 17);
            this.lblSMTPPasswordBackupConfirm.TabIndex = 48;
            this.lblSMTPPasswordBackupConfirm.Text = "Confirm Password";
            this.lblSMTPPasswordBackupConfirm.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edSMTPPasswordBackupConfirm
            // 
            this.edSMTPPasswordBackupConfirm.DbController = null;
            this.edSMTPPasswordBackupConfirm.DbFieldName = "";
            this.edSMTPPasswordBackupConfirm.LabelControl = this.lblSMTPPasswordBackupConfirm;
            this.edSMTPPasswordBackupConfirm.Location = new System.Drawing.Point(473, 82);
            this.edSMTPPasswordBackupConfirm.Margin = new System.Windows.Forms.Padding(2);
            this.edSMTPPasswordBackupConfirm.Name = "edSMTPPasswordBackupConfirm";
            editorButtonImageOptions1.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("editorButtonImageOptions1.SvgImage")));
            editorButtonImageOptions1.SvgImageSize = new System.Drawing.Size(12, 12);
            this.edSMTPPasswordBackupConfirm.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject9, serializableAppearanceObject10, serializableAppearanceObject11, serializableAppearanceObject12, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.edSMTPPasswordBackupConfirm.Properties.MaxLength = 30;
            this.edSMTPPasswordBackupConfirm.Properties.PasswordChar = '•';
            this.edSMTPPasswordBackupConfirm.Size = new System.Drawing.Size(226, 20);
            this.edSMTPPasswordBackupConfirm.TabIndex = 47;
            this.edSMTPPasswordBackupConfirm.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.edSMTPPasswordBackupConfirm_ButtonPressed);
            this.edSMTPPasswordBackupConfirm.Click += new System.EventHandler(this.edSMTPPasswordBackupConfirm_Click);
            this.edSMTPPasswordBackupConfirm.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edSMTPPasswordBackupConfirm_KeyPress);
            this.edSMTPPasswordBackupConfirm.MouseUp += new System.Windows.Forms.MouseEventHandler(this.edSMTPPasswordBackupConfirm_MouseUp);
            // 
            // edSMTPPasswordBackup
            // 
            this.edSMTPPasswordBackup.DbController = this.dbController;
            this.edSMTPPasswordBackup.DbFieldName = "SMTP_PASSWORD_BACKUP";
            this.edSMTPPasswordBackup.LabelControl = this.lblSMTPPasswordBackup;
            this.edSMTPPasswordBackup.Location = new System.Drawing.Point(473, 53);
            this.edSMTPPasswordBackup.Margin = new System.Windows.Forms.Padding(2);
            this.edSMTPPasswordBackup.Name = "edSMTPPasswordBackup";
            editorButtonImageOptions2.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("editorButtonImageOptions2.SvgImage")));
            editorButtonImageOptions2.SvgImageSize = new System.Drawing.Size(12, 12);
            this.edSMTPPasswordBackup.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions2, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject13, serializableAppearanceObject14, serializableAppearanceObject15, serializableAppearanceObject16, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.edSMTPPasswordBackup.Properties.MaxLength = 30;
            this.edSMTPPasswordBackup.Properties.PasswordChar = '•';
            this.edSMTPPasswordBackup.Size = new System.Drawing.Size(226, 20);
            this.edSMTPPasswordBackup.TabIndex = 30;
            this.edSMTPPasswordBackup.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.edSMTPPasswordBackup_ButtonPressed);
            this.edSMTPPasswordBackup.Click += new System.EventHandler(this.edSMTPPasswordBackup_Click);
            this.edSMTPPasswordBackup.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edSMTPPasswordBackup_KeyPress);
            this.edSMTPPasswordBackup.MouseUp += new System.Windows.Forms.MouseEventHandler(this.edSMTPPasswordBackup_MouseUp);
            // 
            // lblSMTPPasswordBackup
            // 
            this.lblSMTPPasswordBackup.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblSMTPPasswordBackup.Appearance.Options.UseBackColor = true;
            this.lblSMTPPasswordBackup.Appearance.Options.UseTextOptions = true;
            this.lblSMTPPasswordBackup.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblSMTPPasswordBackup.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblSMTPPasswordBackup.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblSMTPPasswordBackup.Location = new System.Drawing.Point(343, 53);
            this.lblSMTPPasswordBackup.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblSMTPPasswordBackup.Name = "lblSMTPPasswordBackup";
            this.lblSMTPPasswordBackup.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblSMTPPasswordBackup.Size = new System.Drawing.Size(96, 17);
            this.lblSMTPPasswordBackup.TabIndex = 2;
            this.lblSMTPPasswordBackup.Text = "Password";
            this.lblSMTPPasswordBackup.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edSMTPBackup
            // 
            this.edSMTPBackup.DbController = this.dbController;
            this.edSMTPBackup.DbFieldName = "SMTP_SERVER_BACKUP";
            this.edSMTPBackup.EditValue = "";
            this.edSMTPBackup.LabelControl = this.lblSMTPBackup;
            this.edSMTPBackup.Location = new System.Drawing.Point(98, 25);
            this.edSMTPBackup.Margin = new System.Windows.Forms.Padding(2);
            this.edSMTPBackup.Name = "edSMTPBackup";
            this.edSMTPBackup.Size = new System.Drawing.Size(228, 20);
            this.edSMTPBackup.TabIndex = 26;
            // 
            // lblSMTPBackup
            // 
            this.lblSMTPBackup.Appearance.Options.UseTextOptions = true;
            this.lblSMTPBackup.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblSMTPBackup.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblSMTPBackup.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblSMTPBackup.Location = new System.Drawing.Point(6, 25);
            this.lblSMTPBackup.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblSMTPBackup.Name = "lblSMTPBackup";
            this.lblSMTPBackup.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblSMTPBackup.Size = new System.Drawing.Size(87, 17);
            this.lblSMTPBackup.TabIndex = 40;
            this.lblSMTPBackup.Text = "SMTP server";
            this.lblSMTPBackup.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edSmtpPortBackup
            // 
            this.edSmtpPortBackup.DbController = this.dbController;
            this.edSmtpPortBackup.DbFieldName = "SMTP_PORT_BACKUP";
            this.edSmtpPortBackup.LabelControl = this.lblSmtpPortBackup;
            this.edSmtpPortBackup.Location = new System.Drawing.Point(473, 25);
            this.edSmtpPortBackup.Margin = new System.Windows.Forms.Padding(2);
            this.edSmtpPortBackup.Name = "edSmtpPortBackup";
            this.edSmtpPortBackup.Properties.Appearance.Options.UseTextOptions = true;
            this.edSmtpPortBackup.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.edSmtpPortBackup.Properties.MaxLength = 40;
            this.edSmtpPortBackup.Size = new System.Drawing.Size(136, 20);
            this.edSmtpPortBackup.TabIndex = 27;
            // 
            // lblSmtpPortBackup
            // 
            this.lblSmtpPortBackup.Appearance.Options.UseTextOptions = true;
            this.lblSmtpPortBackup.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblSmtpPortBackup.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblSmtpPortBackup.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblSmtpPortBackup.Location = new System.Drawing.Point(343, 25);
            this.lblSmtpPortBackup.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblSmtpPortBackup.Name = "lblSmtpPortBackup";
            this.lblSmtpPortBackup.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblSmtpPortBackup.Size = new System.Drawing.Size(96, 17);
            this.lblSmtpPortBackup.TabIndex = 43;
            this.lblSmtpPortBackup.Text = "SMTP Port";
            this.lblSmtpPortBackup.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkEnableSSLBackup
            // 
            this.chkEnableSSLBackup.DbController = this.dbController;
            this.chkEnableSSLBackup.DbFieldName = "ENABLE_SSL_BACKUP";
            this.chkEnableSSLBackup.Location = new System.Drawing.Point(634, 25);
            this.chkEnableSSLBackup.Margin = new System.Windows.Forms.Padding(2);
            this.chkEnableSSLBackup.Name = "chkEnableSSLBackup";
            this.chkEnableSSLBackup.Properties.Caption = "Enable SSL";
            this.chkEnableSSLBackup.Size = new System.Drawing.Size(96, 20);
            this.chkEnableSSLBackup.TabIndex = 28;
            // 
            // edSMTPUsernameBackup
            // 
            this.edSMTPUsernameBackup.DbController = this.dbController;
            this.edSMTPUsernameBackup.DbFieldName = "SMTP_USERNAME_BACKUP";
            this.edSMTPUsernameBackup.LabelControl = this.lblSMTPUsernameBackup;
            this.edSMTPUsernameBackup.Location = new System.Drawing.Point(98, 53);
            this.edSMTPUsernameBackup.Margin = new System.Windows.Forms.Padding(2);
            this.edSMTPUsernameBackup.Name = "edSMTPUsernameBackup";
            this.edSMTPUsernameBackup.Properties.MaxLength = 30;
            this.edSMTPUsernameBackup.Size = new System.Drawing.Size(228, 20);
            this.edSMTPUsernameBackup.TabIndex = 29;
            // 
            // lblSMTPUsernameBackup
            // 
            this.lblSMTPUsernameBackup.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblSMTPUsernameBackup.Appearance.Options.UseBackColor = true;
            this.lblSMTPUsernameBackup.Appearance.Options.UseTextOptions = true;
            this.lblSMTPUsernameBackup.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblSMTPUsernameBackup.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblSMTPUsernameBackup.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblSMTPUsernameBackup.Location = new System.Drawing.Point(6, 53);
            this.lblSMTPUsernameBackup.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblSMTPUsernameBackup.Name = "lblSMTPUsernameBackup";
            this.lblSMTPUsernameBackup.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblSMTPUsernameBackup.Size = new System.Drawing.Size(86, 17);
            this.lblSMTPUsernameBackup.TabIndex = 0;
            this.lblSMTPUsernameBackup.Text = "User name";
            this.lblSMTPUsernameBackup.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edCode
            // 
            this.edCode.DbController = this.dbController;
            this.edCode.DbFieldName = "CODE";
            this.edCode.EditValue = "";
            this.edCode.LabelControl = this.lblCode;
            this.edCode.Location = new System.Drawing.Point(102, 29);
            this.edCode.Margin = new System.Windows.Forms.Padding(2);
            this.edCode.Name = "edCode";
            this.edCode.Size = new System.Drawing.Size(200, 20);
            this.edCode.TabIndex = 45;
            // 
            // lblCode
            // 
            this.lblCode.Appearance.Options.UseTextOptions = true;
            this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblCode.Location = new System.Drawing.Point(10, 27);
            this.lblCode.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblCode.Name = "lblCode";
            this.lblCode.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblCode.Size = new System.Drawing.Size(90, 17);
            this.lblCode.TabIndex = 46;
            this.lblCode.Text = "Code";
            this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDescription
            // 
            this.lblDescription.Appearance.Options.UseTextOptions = true;
            this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblDescription.Location = new System.Drawing.Point(9, 54);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDescription.Size = new System.Drawing.Size(91, 26);
            this.lblDescription.TabIndex = 47;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edDescription
            // 
            this.edDescription.DbController = this.dbController;
            this.edDescription.DbFieldName = "DESCRIPTION";
            this.edDescription.LabelControl = this.lblDescription;
            this.edDescription.Location = new System.Drawing.Point(102, 56);
            this.edDescription.Name = "edDescription";
            this.edDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.edDescription.Size = new System.Drawing.Size(458, 20);
            this.edDescription.TabIndex = 48;
            // 
            // SmtpSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(988, 562);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ListSize = 200;
            this.MenuText = "SMTP \nSettings";
            this.MinimumSize = new System.Drawing.Size(899, 598);
            this.Name = "SmtpSettingsForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "General";
            this.RibbonPageName = "System";
            this.Text = "SMTP Settings";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edMailSender.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpSMTPPrimary)).EndInit();
            this.grpSMTPPrimary.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edSMTPPasswordPrimaryConfirm.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSMTPPasswordPrimary.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSMTPPrimary.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSmtpPortPrimary.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEnableSSLPrimary.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSMTPUsernamePrimary.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpSMTPBackup)).EndInit();
            this.grpSMTPBackup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edSMTPPasswordBackupConfirm.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSMTPPasswordBackup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSMTPBackup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSmtpPortBackup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEnableSSLBackup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSMTPUsernameBackup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl grpSMTPBackup;
        protected QUAVORIX.Admin.Components.DbTextEdit edSMTPPasswordBackup;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblSMTPPasswordBackup;
        private QUAVORIX.Admin.Components.DbTextEdit edSMTPBackup;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblSMTPBackup;
        private QUAVORIX.Admin.Components.DbTextEdit edSmtpPortBackup;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblSmtpPortBackup;
        private QUAVORIX.Admin.Components.DbCheckEdit chkEnableSSLBackup;
        protected QUAVORIX.Admin.Components.DbTextEdit edSMTPUsernameBackup;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblSMTPUsernameBackup;
        private QUAVORIX.Admin.Components.DbTextEdit edMailSender;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblMailSender;
        private DevExpress.XtraEditors.GroupControl grpSMTPPrimary;
        protected QUAVORIX.Admin.Components.DbTextEdit edSMTPPasswordPrimary;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblSMTPPasswordPrimary;
        private QUAVORIX.Admin.Components.DbTextEdit edSMTPPrimary;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblSMTPPrimary;
        private QUAVORIX.Admin.Components.DbTextEdit edSmtpPortPrimary;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblSmtpPortPrimary;
        private QUAVORIX.Admin.Components.DbCheckEdit chkEnableSSLPrimary;
        protected QUAVORIX.Admin.Components.DbTextEdit edSMTPUsernamePrimary;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblSMTPUsernamePrimary;
        private QUAVORIX.Admin.Components.DbTextEdit edCode;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCode;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDescription;
        protected QUAVORIX.Admin.Components.DbTextEdit edDescription;
        protected QUAVORIX.Admin.Components.DbTextEdit edSMTPPasswordPrimaryConfirm;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblSMTPPasswordPrimaryConfirm;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblSMTPPasswordBackupConfirm;
        protected QUAVORIX.Admin.Components.DbTextEdit edSMTPPasswordBackupConfirm;
    }
}
