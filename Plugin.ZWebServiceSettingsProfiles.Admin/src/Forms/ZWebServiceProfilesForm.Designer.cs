namespace Plugin.ZWebServiceSettingsProfiles.Admin.Forms
{
	partial class ZWebServiceProfilesForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dbTextEditCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.quavorixLabelControlCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.quavorixLabelControlDescr = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.dbTextEditDescription = new QUAVORIX.Admin.Components.DbTextEdit();
            this.groupBoxCredentials = new System.Windows.Forms.GroupBox();
            this.quavorixLabelControlUrl = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.dbTextEditUrl = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblPassword = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.txtPassword = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblUsername = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.txtUsername = new QUAVORIX.Admin.Components.DbTextEdit();
            this.quavorixLabelControlClientSecret = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.dbTextEditClientSecret = new QUAVORIX.Admin.Components.DbTextEdit();
            this.quavorixLabelControlClientId = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.dbTextEditClientId = new QUAVORIX.Admin.Components.DbTextEdit();
            this.groupBoxAdditional = new System.Windows.Forms.GroupBox();
            this.quavorixGridControlAdditionalParameters = new DevExpress.XtraGrid.GridControl();
            this.additionaParamsCollectionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.gridViewControlAdditionalParam = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colKey = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.lblAddInfo = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dbTextEditCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbTextEditDescription.Properties)).BeginInit();
            this.groupBoxCredentials.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dbTextEditUrl.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUsername.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbTextEditClientSecret.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbTextEditClientId.Properties)).BeginInit();
            this.groupBoxAdditional.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.quavorixGridControlAdditionalParameters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.additionaParamsCollectionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewControlAdditionalParam)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.groupBoxAdditional);
            this.pnlControls.Controls.Add(this.groupBoxCredentials);
            this.pnlControls.Controls.Add(this.quavorixLabelControlCode);
            this.pnlControls.Controls.Add(this.quavorixLabelControlDescr);
            this.pnlControls.Controls.Add(this.dbTextEditDescription);
            this.pnlControls.Controls.Add(this.dbTextEditCode);
            this.pnlControls.Size = new System.Drawing.Size(682, 561);
            // 
            // dbController
            // 
            this.dbController.DbTableName = "ZWS_SETTINGS_PROFILES";
            this.dbController.SearchStatement = new string[] {
        "SELECT id, code, description",
        "FROM zws_settings_profiles",
        "ORDER BY code, description"};
            this.dbController.LoadExtraRecordData += new QUAVORIX.Admin.Components.RecordHandlingEvent(this.dbController_LoadExtraRecordData);
            this.dbController.SaveExtraRecordData += new QUAVORIX.Admin.Components.RecordHandlingEvent(this.dbController_SaveExtraRecordData);
            this.dbController.ClearExtraControls += new QUAVORIX.Admin.Components.SimpleEvent(this.dbController_ClearExtraControls);
            // 
            // dbTextEditCode
            // 
            this.dbTextEditCode.DbController = this.dbController;
            this.dbTextEditCode.DbFieldName = "CODE";
            this.dbTextEditCode.LabelControl = this.quavorixLabelControlCode;
            this.dbTextEditCode.Location = new System.Drawing.Point(129, 24);
            this.dbTextEditCode.Name = "dbTextEditCode";
            this.dbTextEditCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.dbTextEditCode.Size = new System.Drawing.Size(133, 20);
            this.dbTextEditCode.TabIndex = 1;
            // 
            // quavorixLabelControlCode
            // 
            this.quavorixLabelControlCode.Appearance.Options.UseTextOptions = true;
            this.quavorixLabelControlCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.quavorixLabelControlCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.quavorixLabelControlCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.quavorixLabelControlCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.quavorixLabelControlCode.Location = new System.Drawing.Point(30, 27);
            this.quavorixLabelControlCode.Name = "quavorixLabelControlCode";
            this.quavorixLabelControlCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.quavorixLabelControlCode.Size = new System.Drawing.Size(77, 14);
            this.quavorixLabelControlCode.TabIndex = 3;
            this.quavorixLabelControlCode.Text = "Code";
            this.quavorixLabelControlCode.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // quavorixLabelControlDescr
            // 
            this.quavorixLabelControlDescr.Appearance.Options.UseTextOptions = true;
            this.quavorixLabelControlDescr.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.quavorixLabelControlDescr.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.quavorixLabelControlDescr.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.quavorixLabelControlDescr.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.quavorixLabelControlDescr.Location = new System.Drawing.Point(302, 27);
            this.quavorixLabelControlDescr.Name = "quavorixLabelControlDescr";
            this.quavorixLabelControlDescr.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.quavorixLabelControlDescr.Size = new System.Drawing.Size(77, 14);
            this.quavorixLabelControlDescr.TabIndex = 5;
            this.quavorixLabelControlDescr.Text = "Description";
            this.quavorixLabelControlDescr.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // dbTextEditDescription
            // 
            this.dbTextEditDescription.DbController = this.dbController;
            this.dbTextEditDescription.DbFieldName = "DESCRIPTION";
            this.dbTextEditDescription.LabelControl = this.quavorixLabelControlDescr;
            this.dbTextEditDescription.Location = new System.Drawing.Point(379, 24);
            this.dbTextEditDescription.Name = "dbTextEditDescription";
            this.dbTextEditDescription.Size = new System.Drawing.Size(202, 20);
            this.dbTextEditDescription.TabIndex = 2;
            // 
            // groupBoxCredentials
            // 
            this.groupBoxCredentials.Controls.Add(this.quavorixLabelControlUrl);
            this.groupBoxCredentials.Controls.Add(this.dbTextEditUrl);
            this.groupBoxCredentials.Controls.Add(this.lblPassword);
            this.groupBoxCredentials.Controls.Add(this.txtPassword);
            this.groupBoxCredentials.Controls.Add(this.lblUsername);
            this.groupBoxCredentials.Controls.Add(this.txtUsername);
            this.groupBoxCredentials.Controls.Add(this.quavorixLabelControlClientSecret);
            this.groupBoxCredentials.Controls.Add(this.dbTextEditClientSecret);
            this.groupBoxCredentials.Controls.Add(this.quavorixLabelControlClientId);
            this.groupBoxCredentials.Controls.Add(this.dbTextEditClientId);
            this.groupBoxCredentials.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxCredentials.Location = new System.Drawing.Point(17, 61);
            this.groupBoxCredentials.Name = "groupBoxCredentials";
            this.groupBoxCredentials.Size = new System.Drawing.Size(658, 243);
            this.groupBoxCredentials.TabIndex = 25;
            this.groupBoxCredentials.TabStop = false;
            this.groupBoxCredentials.Text = "Credentials";
            // 
            // quavorixLabelControlUrl
            // 
            this.quavorixLabelControlUrl.Appearance.Options.UseTextOptions = true;
            this.quavorixLabelControlUrl.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.quavorixLabelControlUrl.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.quavorixLabelControlUrl.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.quavorixLabelControlUrl.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.quavorixLabelControlUrl.Location = new System.Drawing.Point(12, 36);
            this.quavorixLabelControlUrl.Name = "quavorixLabelControlUrl";
            this.quavorixLabelControlUrl.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.quavorixLabelControlUrl.Size = new System.Drawing.Size(77, 14);
            this.quavorixLabelControlUrl.TabIndex = 32;
            this.quavorixLabelControlUrl.Text = "Url";
            this.quavorixLabelControlUrl.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // dbTextEditUrl
            // 
            this.dbTextEditUrl.DbController = this.dbController;
            this.dbTextEditUrl.DbFieldName = "URL";
            this.dbTextEditUrl.LabelControl = this.quavorixLabelControlUrl;
            this.dbTextEditUrl.Location = new System.Drawing.Point(107, 33);
            this.dbTextEditUrl.Name = "dbTextEditUrl";
            this.dbTextEditUrl.Size = new System.Drawing.Size(384, 20);
            this.dbTextEditUrl.TabIndex = 31;
            // 
            // lblPassword
            // 
            this.lblPassword.Appearance.Options.UseTextOptions = true;
            this.lblPassword.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblPassword.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblPassword.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblPassword.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblPassword.Location = new System.Drawing.Point(12, 116);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblPassword.Size = new System.Drawing.Size(93, 14);
            this.lblPassword.TabIndex = 30;
            this.lblPassword.Text = "Password";
            this.lblPassword.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // txtPassword
            // 
            this.txtPassword.DbController = this.dbController;
            this.txtPassword.DbFieldName = "PASSWORD";
            this.txtPassword.LabelControl = this.lblPassword;
            this.txtPassword.Location = new System.Drawing.Point(107, 113);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Properties.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(384, 20);
            this.txtPassword.TabIndex = 28;
            // 
            // lblUsername
            // 
            this.lblUsername.Appearance.Options.UseTextOptions = true;
            this.lblUsername.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblUsername.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblUsername.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblUsername.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblUsername.Location = new System.Drawing.Point(12, 77);
            this.lblUsername.Name = "lblUsername";
            this.lblUsername.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblUsername.Size = new System.Drawing.Size(77, 14);
            this.lblUsername.TabIndex = 29;
            this.lblUsername.Text = "Username";
            this.lblUsername.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // txtUsername
            // 
            this.txtUsername.DbController = this.dbController;
            this.txtUsername.DbFieldName = "USERNAME";
            this.txtUsername.LabelControl = this.lblUsername;
            this.txtUsername.Location = new System.Drawing.Point(107, 74);
            this.txtUsername.Name = "txtUsername";
            this.txtUsername.Size = new System.Drawing.Size(188, 20);
            this.txtUsername.TabIndex = 27;
            // 
            // quavorixLabelControlClientSecret
            // 
            this.quavorixLabelControlClientSecret.Appearance.Options.UseTextOptions = true;
            this.quavorixLabelControlClientSecret.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.quavorixLabelControlClientSecret.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.quavorixLabelControlClientSecret.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.quavorixLabelControlClientSecret.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.quavorixLabelControlClientSecret.Location = new System.Drawing.Point(12, 202);
            this.quavorixLabelControlClientSecret.Name = "quavorixLabelControlClientSecret";
            this.quavorixLabelControlClientSecret.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.quavorixLabelControlClientSecret.Size = new System.Drawing.Size(93, 14);
            this.quavorixLabelControlClientSecret.TabIndex = 26;
            this.quavorixLabelControlClientSecret.Text = "Client Secret";
            this.quavorixLabelControlClientSecret.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // dbTextEditClientSecret
            // 
            this.dbTextEditClientSecret.DbController = this.dbController;
            this.dbTextEditClientSecret.DbFieldName = "CLIENT_SECRET";
            this.dbTextEditClientSecret.LabelControl = this.quavorixLabelControlClientSecret;
            this.dbTextEditClientSecret.Location = new System.Drawing.Point(107, 199);
            this.dbTextEditClientSecret.Name = "dbTextEditClientSecret";
            this.dbTextEditClientSecret.Size = new System.Drawing.Size(384, 20);
            this.dbTextEditClientSecret.TabIndex = 24;
            // 
            // quavorixLabelControlClientId
            // 
            this.quavorixLabelControlClientId.Appearance.Options.UseTextOptions = true;
            this.quavorixLabelControlClientId.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.quavorixLabelControlClientId.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.quavorixLabelControlClientId.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.quavorixLabelControlClientId.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.quavorixLabelControlClientId.Location = new System.Drawing.Point(12, 163);
            this.quavorixLabelControlClientId.Name = "quavorixLabelControlClientId";
            this.quavorixLabelControlClientId.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.quavorixLabelControlClientId.Size = new System.Drawing.Size(77, 14);
            this.quavorixLabelControlClientId.TabIndex = 25;
            this.quavorixLabelControlClientId.Text = "Client ID";
            this.quavorixLabelControlClientId.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // dbTextEditClientId
            // 
            this.dbTextEditClientId.DbController = this.dbController;
            this.dbTextEditClientId.DbFieldName = "CLIENT_ID";
            this.dbTextEditClientId.LabelControl = this.quavorixLabelControlClientId;
            this.dbTextEditClientId.Location = new System.Drawing.Point(107, 160);
            this.dbTextEditClientId.Name = "dbTextEditClientId";
            this.dbTextEditClientId.Size = new System.Drawing.Size(188, 20);
            this.dbTextEditClientId.TabIndex = 23;
            // 
            // groupBoxAdditional
            // 
            this.groupBoxAdditional.Controls.Add(this.quavorixGridControlAdditionalParameters);
            this.groupBoxAdditional.Controls.Add(this.lblAddInfo);
            this.groupBoxAdditional.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxAdditional.Location = new System.Drawing.Point(3, 314);
            this.groupBoxAdditional.Name = "groupBoxAdditional";
            this.groupBoxAdditional.Size = new System.Drawing.Size(658, 235);
            this.groupBoxAdditional.TabIndex = 26;
            this.groupBoxAdditional.TabStop = false;
            this.groupBoxAdditional.Text = "Additional info";
            // 
            // quavorixGridControlAdditionalParameters
            // 
            this.quavorixGridControlAdditionalParameters.DataSource = this.additionaParamsCollectionBindingSource;
            this.quavorixGridControlAdditionalParameters.Location = new System.Drawing.Point(13, 32);
            this.quavorixGridControlAdditionalParameters.MainView = this.gridViewControlAdditionalParam;
            this.quavorixGridControlAdditionalParameters.Name = "quavorixGridControlAdditionalParameters";
            this.quavorixGridControlAdditionalParameters.Size = new System.Drawing.Size(639, 186);
            this.quavorixGridControlAdditionalParameters.TabIndex = 31;
            this.quavorixGridControlAdditionalParameters.UseEmbeddedNavigator = true;
            this.quavorixGridControlAdditionalParameters.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewControlAdditionalParam});
            // 
            // additionaParamsCollectionBindingSource
            // 
            this.additionaParamsCollectionBindingSource.DataSource = typeof(Plugin.ZWebServiceSettingsProfiles.Admin.Forms.AdditionaParamsCollection);
            // 
            // gridViewControlAdditionalParam
            // 
            this.gridViewControlAdditionalParam.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colKey,
            this.colValue});
            this.gridViewControlAdditionalParam.GridControl = this.quavorixGridControlAdditionalParameters;
            this.gridViewControlAdditionalParam.Name = "gridViewControlAdditionalParam";
            this.gridViewControlAdditionalParam.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.gridViewControlAdditionalParam.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            this.gridViewControlAdditionalParam.OptionsNavigation.AutoFocusNewRow = true;
            this.gridViewControlAdditionalParam.OptionsView.ShowGroupPanel = false;
            // 
            // colKey
            // 
            this.colKey.FieldName = "Key";
            this.colKey.Name = "colKey";
            this.colKey.Visible = true;
            this.colKey.VisibleIndex = 0;
            // 
            // colValue
            // 
            this.colValue.FieldName = "Value";
            this.colValue.Name = "colValue";
            this.colValue.Visible = true;
            this.colValue.VisibleIndex = 1;
            // 
            // lblAddInfo
            // 
            this.lblAddInfo.Appearance.Options.UseTextOptions = true;
            this.lblAddInfo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblAddInfo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblAddInfo.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblAddInfo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblAddInfo.Location = new System.Drawing.Point(12, 36);
            this.lblAddInfo.Name = "lblAddInfo";
            this.lblAddInfo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblAddInfo.Size = new System.Drawing.Size(93, 14);
            this.lblAddInfo.TabIndex = 28;
            this.lblAddInfo.Text = "Additional info";
            this.lblAddInfo.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // ZWebServiceProfilesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 561);
            this.MenuText = "Web Services Profiles";
            this.Name = "ZWebServiceProfilesForm";
            this.RelativeItemPosition = QUAVORIX.Admin.Components.RelativeItemPositionStyle.After;
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Web Service profiles";
            this.RibbonPageName = "System";
            this.Text = "Web Services Profiles";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dbTextEditCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbTextEditDescription.Properties)).EndInit();
            this.groupBoxCredentials.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dbTextEditUrl.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUsername.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbTextEditClientSecret.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbTextEditClientId.Properties)).EndInit();
            this.groupBoxAdditional.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.quavorixGridControlAdditionalParameters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.additionaParamsCollectionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewControlAdditionalParam)).EndInit();
            this.ResumeLayout(false);

		}
	}
}
