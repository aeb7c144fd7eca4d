namespace QUAVORIX.Admin
{
	partial class PersistenceParametersForm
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

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PersistenceParametersForm));
			this.tabControl = new DevExpress.XtraTab.XtraTabControl();
			this.tabMainParameters = new DevExpress.XtraTab.XtraTabPage();
			this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
			this.frPassword = new QUAVORIX.Admin.Components.DbFieldRepository();
			this.lblPassword = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.lblUserName = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.edPassword = new QUAVORIX.Admin.Components.DbTextEdit();
			this.edUser = new QUAVORIX.Admin.Components.DbTextEdit();
			this.behaviorManager1 = new DevExpress.Utils.Behaviors.BehaviorManager(this.components);
			((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
			this.pnlControls.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
			this.tabControl.SuspendLayout();
			this.tabMainParameters.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
			this.groupControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edPassword.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edUser.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlControls
			// 
			this.pnlControls.Controls.Add(this.tabControl);
			this.pnlControls.Location = new System.Drawing.Point(0, 0);
			this.pnlControls.Size = new System.Drawing.Size(784, 483);
			// 
			// dbController
			// 
			this.dbController.DbTableName = "PERSISTENCE_PARAMETERS";
			this.dbController.MultipleSelection = false;
			this.dbController.LoadExtraRecordData += new QUAVORIX.Admin.Components.RecordHandlingEvent(this.dbController_LoadExtraRecordData);
			this.dbController.SaveExtraRecordData += new QUAVORIX.Admin.Components.RecordHandlingEvent(this.dbController_SaveExtraRecordData);
			this.dbController.CheckUserInput += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_CheckUserInput);
			// 
			// tabControl
			// 
			this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl.Location = new System.Drawing.Point(9, 9);
			this.tabControl.Margin = new System.Windows.Forms.Padding(2);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedTabPage = this.tabMainParameters;
			this.tabControl.Size = new System.Drawing.Size(751, 447);
			this.tabControl.TabIndex = 0;
			this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
			this.tabMainParameters});
			// 
			// tabMainParameters
			// 
			this.tabMainParameters.Controls.Add(this.groupControl1);
			this.tabMainParameters.Margin = new System.Windows.Forms.Padding(2);
			this.tabMainParameters.Name = "tabMainParameters";
			this.tabMainParameters.Size = new System.Drawing.Size(749, 422);
			this.tabMainParameters.Text = "Main parameters";
			// 
			// groupControl1
			// 
			this.groupControl1.Controls.Add(this.frPassword);
			this.groupControl1.Controls.Add(this.lblPassword);
			this.groupControl1.Controls.Add(this.lblUserName);
			this.groupControl1.Controls.Add(this.edPassword);
			this.groupControl1.Controls.Add(this.edUser);
			this.groupControl1.Location = new System.Drawing.Point(14, 34);
			this.groupControl1.Margin = new System.Windows.Forms.Padding(2);
			this.groupControl1.Name = "groupControl1";
			this.groupControl1.Size = new System.Drawing.Size(497, 127);
			this.groupControl1.TabIndex = 0;
			this.groupControl1.Text = "Global persistence user";
			// 
			// frPassword
			// 
			this.frPassword.BackColor = System.Drawing.Color.Red;
			this.frPassword.DbController = this.dbController;
			this.frPassword.DbFieldName = "USER_PASSWORD";
			this.frPassword.LabelControl = this.lblPassword;
			this.frPassword.Location = new System.Drawing.Point(417, 68);
			this.frPassword.Name = "frPassword";
			this.frPassword.Size = new System.Drawing.Size(75, 23);
			this.frPassword.TabIndex = 1;
			// 
			// lblPassword
			// 
			this.lblPassword.Appearance.Options.UseTextOptions = true;
			this.lblPassword.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblPassword.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblPassword.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblPassword.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblPassword.Location = new System.Drawing.Point(21, 68);
			this.lblPassword.Margin = new System.Windows.Forms.Padding(2);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.lblPassword.Size = new System.Drawing.Size(78, 21);
			this.lblPassword.TabIndex = 19;
			this.lblPassword.Text = "Password";
			this.lblPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblUserName
			// 
			this.lblUserName.Appearance.Options.UseTextOptions = true;
			this.lblUserName.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblUserName.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblUserName.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblUserName.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblUserName.Location = new System.Drawing.Point(21, 36);
			this.lblUserName.Margin = new System.Windows.Forms.Padding(2);
			this.lblUserName.Name = "lblUserName";
			this.lblUserName.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.lblUserName.Size = new System.Drawing.Size(78, 21);
			this.lblUserName.TabIndex = 18;
			this.lblUserName.Text = "Username";
			this.lblUserName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// edPassword
			// 
			this.edPassword.DbController = null;
			this.edPassword.DbFieldName = "USER_PASSWORD";
			this.edPassword.LabelControl = this.lblPassword;
			this.edPassword.Location = new System.Drawing.Point(114, 68);
			this.edPassword.Margin = new System.Windows.Forms.Padding(2);
			this.edPassword.Name = "edPassword";
			this.edPassword.Properties.MaxLength = 20;
			this.edPassword.Properties.PasswordChar = '•';
			this.edPassword.Properties.UseSystemPasswordChar = true;
			this.edPassword.Size = new System.Drawing.Size(280, 20);
			this.edPassword.TabIndex = 17;
			this.edPassword.Enter += new System.EventHandler(this.edPassword_Enter);
			this.edPassword.Leave += new System.EventHandler(this.edPassword_Leave);
			// 
			// edUser
			// 
			this.edUser.DbController = this.dbController;
			this.edUser.DbFieldName = "USER_ADMIN";
			this.edUser.LabelControl = this.lblUserName;
			this.edUser.Location = new System.Drawing.Point(114, 38);
			this.edUser.Margin = new System.Windows.Forms.Padding(2);
			this.edUser.Name = "edUser";
			this.edUser.Properties.Mask.EditMask = "[a-zA-Z_0-9]+";
			this.edUser.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
			this.edUser.Size = new System.Drawing.Size(117, 20);
			this.edUser.TabIndex = 16;
			// 
			// PersistenceParametersForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.ClientSize = new System.Drawing.Size(784, 483);
			this.EnableToolbarClean = false;
			this.EnableToolbarDelete = false;
			this.EnableToolbarInsert = false;
			this.EnableToolbarSearch = false;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MenuText = "Persistence parameters";
			this.MinimumSize = new System.Drawing.Size(640, 516);
			this.Name = "PersistenceParametersForm";
			this.RibbonBigButton = true;
			this.RibbonPageGroupName = "Persistence";
			this.RibbonPageName = "Environment";
			this.Text = "Persistence Parameters";
			((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
			this.pnlControls.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
			this.tabControl.ResumeLayout(false);
			this.tabMainParameters.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
			this.groupControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.edPassword.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edUser.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private DevExpress.XtraTab.XtraTabControl tabControl;
		private DevExpress.XtraTab.XtraTabPage tabMainParameters;
		private DevExpress.XtraEditors.GroupControl groupControl1;
		protected QUAVORIX.Admin.Components.DbTextEdit edPassword;
		protected QUAVORIX.Admin.Components.DbTextEdit edUser;
		protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblPassword;
		protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblUserName;
		private QUAVORIX.Admin.Components.DbFieldRepository frPassword;
		private DevExpress.Utils.Behaviors.BehaviorManager behaviorManager1;
	}
}
