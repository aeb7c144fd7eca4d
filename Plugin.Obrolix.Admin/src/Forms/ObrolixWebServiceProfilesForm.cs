/*
 * An admin form for editing rows of the OBROLIX_WS_PROFILES table through the dbController
 * inherited from FormBase. Each editor's DbFieldName ties it to one column. Search lists id, code
 * and description, sorted by code and then by description. The upper panel holds the main
 * connection settings. A group docked at the bottom holds separate URL, client ID and client
 * secret columns for training mode. The form places itself under Settings on the Obrolix ribbon
 * page.
 */
using DevExpress.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.Debug;
using System.Security.Policy;
using QUAVORIX.SharedData;
using System.Runtime.Remoting.Messaging;
using QUAVORIX.Utilities;

namespace Plugin.Obrolix.Admin.Forms
{
	/// <summary>
	/// Admin screen for one OBROLIX_WS_PROFILES row per profile; each editor is bound to a column
	/// through dbController. The security protocol combo stores the numeric SecurityProtocolType
	/// value (768, 3072 or 12288 for TLS 1.1, 1.2 or 1.3) and defaults to 3072, so the stored
	/// values must stay in step with that enum.
	/// </summary>
	public class ObrolixWebServiceProfilesForm : FormBase
	{
		#region Members

		/// <summary>
		/// Holds designer-created components; it may stay null, which Dispose checks for.
		/// </summary>
		private IContainer components;
		private QUAVORIXLabelControl quavorixLabelControlClientSecret;
		private DbTextEdit dbTextEditClientSecret;
		private QUAVORIXLabelControl quavorixLabelControlClientId;
		private DbTextEdit dbTextEditClientId;
		private QUAVORIXLabelControl quavorixLabelControlUrl;
		private DbTextEdit dbTextEditUrl;
		private QUAVORIXLabelControl quavorixLabelControlDescr;
		private DbTextEdit dbTextEditDescription;
		private QUAVORIXLabelControl quavorixLabelControlCode;
		private DbTextEdit dbTextEditCode;
		private QUAVORIXLabelControl quavorixLabelControlSecurity;
		private DbComboBox cboxSecurityProtocol;
		private QUAVORIXLabelControl quavorixLabelTimout;
		/// <summary>
		/// Bound to WS_TIMEOUT and searched with Like matching, the same as the code field.
		/// </summary>
		private DbTextEdit dbTextEditTimeout;
		/// <summary>
		/// Docked to the bottom of pnlControls, so it stays below the main editors when the panel
		/// resizes.
		/// </summary>
		private GroupBox grpObrolixTrainingMode;
		private QUAVORIXLabelControl lblObrolixTrainingClientSecret;
		private DbTextEdit txtObrolixTrainingClientSecret;
		private QUAVORIXLabelControl lblObrolixTrainingClientId;
		/// <summary>
		/// The name is spelled CliendId, but the editor is bound to TRAINING_CLIENT_ID.
		/// </summary>
		private DbTextEdit txtObrolixTrainingCliendId;
		private QUAVORIXLabelControl lblObrolixTrainingUrl;
		private DbTextEdit txtObrolixTrainingUrl;

		#endregion

		public ObrolixWebServiceProfilesForm()
		{
			// Binds every editor to the inherited dbController, so it must run before the form
			// loads any row.
			InitializeComponent();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// Only release managed components when called from Dispose(), not from the finalizer.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			// Runs after the components are released so that FormBase can free its own controls as
			// well.
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.dbTextEditCode = new QUAVORIX.Admin.Components.DbTextEdit();
			this.quavorixLabelControlCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.quavorixLabelControlDescr = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.dbTextEditDescription = new QUAVORIX.Admin.Components.DbTextEdit();
			this.quavorixLabelControlUrl = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.dbTextEditUrl = new QUAVORIX.Admin.Components.DbTextEdit();
			this.quavorixLabelControlClientId = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.dbTextEditClientId = new QUAVORIX.Admin.Components.DbTextEdit();
			this.quavorixLabelControlClientSecret = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.dbTextEditClientSecret = new QUAVORIX.Admin.Components.DbTextEdit();
			this.quavorixLabelControlSecurity = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.cboxSecurityProtocol = new QUAVORIX.Admin.Components.DbComboBox();
			this.quavorixLabelTimout = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.dbTextEditTimeout = new QUAVORIX.Admin.Components.DbTextEdit();
			this.grpObrolixTrainingMode = new System.Windows.Forms.GroupBox();
			this.lblObrolixTrainingClientSecret = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.txtObrolixTrainingClientSecret = new QUAVORIX.Admin.Components.DbTextEdit();
			this.lblObrolixTrainingClientId = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.txtObrolixTrainingCliendId = new QUAVORIX.Admin.Components.DbTextEdit();
			this.lblObrolixTrainingUrl = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.txtObrolixTrainingUrl = new QUAVORIX.Admin.Components.DbTextEdit();
			((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
			this.pnlControls.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dbTextEditCode.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dbTextEditDescription.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dbTextEditUrl.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dbTextEditClientId.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dbTextEditClientSecret.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cboxSecurityProtocol.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dbTextEditTimeout.Properties)).BeginInit();
			this.grpObrolixTrainingMode.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtObrolixTrainingClientSecret.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtObrolixTrainingCliendId.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtObrolixTrainingUrl.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlControls
			// 
			this.pnlControls.Controls.Add(this.grpObrolixTrainingMode);
			this.pnlControls.Controls.Add(this.quavorixLabelTimout);
			this.pnlControls.Controls.Add(this.dbTextEditTimeout);
			this.pnlControls.Controls.Add(this.quavorixLabelControlCode);
			this.pnlControls.Controls.Add(this.cboxSecurityProtocol);
			this.pnlControls.Controls.Add(this.quavorixLabelControlSecurity);
			this.pnlControls.Controls.Add(this.quavorixLabelControlClientSecret);
			this.pnlControls.Controls.Add(this.dbTextEditClientSecret);
			this.pnlControls.Controls.Add(this.quavorixLabelControlClientId);
			this.pnlControls.Controls.Add(this.dbTextEditClientId);
			this.pnlControls.Controls.Add(this.quavorixLabelControlUrl);
			this.pnlControls.Controls.Add(this.dbTextEditUrl);
			this.pnlControls.Controls.Add(this.quavorixLabelControlDescr);
			this.pnlControls.Controls.Add(this.dbTextEditDescription);
			this.pnlControls.Controls.Add(this.dbTextEditCode);
			this.pnlControls.Size = new System.Drawing.Size(682, 561);
			// 
			// dbController
			// 
			this.dbController.DbTableName = "OBROLIX_WS_PROFILES";
			this.dbController.SearchStatement = new string[] {
        "SELECT id, code, description",
        "FROM obrolix_ws_profiles",
        "ORDER BY code, description"};
      // 
      // dbTextEditCode
      // 
      this.dbTextEditCode.DbController = this.dbController;
      this.dbTextEditCode.DbFieldName = "CODE";
      this.dbTextEditCode.LabelControl = this.quavorixLabelControlCode;
      this.dbTextEditCode.Location = new System.Drawing.Point(126, 26);
      this.dbTextEditCode.Name = "dbTextEditCode";
      this.dbTextEditCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
      this.dbTextEditCode.Size = new System.Drawing.Size(188, 20);
      this.dbTextEditCode.TabIndex = 1;
      // 
      // quavorixLabelControlCode
      // 
      this.quavorixLabelControlCode.Appearance.Options.UseTextOptions = true;
      this.quavorixLabelControlCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.quavorixLabelControlCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
      this.quavorixLabelControlCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.quavorixLabelControlCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.quavorixLabelControlCode.Location = new System.Drawing.Point(26, 29);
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
      this.quavorixLabelControlDescr.Location = new System.Drawing.Point(26, 65);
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
      this.dbTextEditDescription.Location = new System.Drawing.Point(126, 62);
      this.dbTextEditDescription.Name = "dbTextEditDescription";
      this.dbTextEditDescription.Size = new System.Drawing.Size(188, 20);
      this.dbTextEditDescription.TabIndex = 2;
      // 
      // quavorixLabelControlUrl
      // 
      this.quavorixLabelControlUrl.Appearance.Options.UseTextOptions = true;
      this.quavorixLabelControlUrl.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.quavorixLabelControlUrl.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
      this.quavorixLabelControlUrl.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.quavorixLabelControlUrl.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.quavorixLabelControlUrl.Location = new System.Drawing.Point(26, 101);
      this.quavorixLabelControlUrl.Name = "quavorixLabelControlUrl";
      this.quavorixLabelControlUrl.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.quavorixLabelControlUrl.Size = new System.Drawing.Size(77, 14);
      this.quavorixLabelControlUrl.TabIndex = 7;
      this.quavorixLabelControlUrl.Text = "Url";
      this.quavorixLabelControlUrl.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // dbTextEditUrl
      // 
      this.dbTextEditUrl.DbController = this.dbController;
      this.dbTextEditUrl.DbFieldName = "URL";
      this.dbTextEditUrl.LabelControl = this.quavorixLabelControlUrl;
      this.dbTextEditUrl.Location = new System.Drawing.Point(126, 98);
      this.dbTextEditUrl.Name = "dbTextEditUrl";
      this.dbTextEditUrl.Size = new System.Drawing.Size(384, 20);
      this.dbTextEditUrl.TabIndex = 3;
      // 
      // quavorixLabelControlClientId
      // 
      this.quavorixLabelControlClientId.Appearance.Options.UseTextOptions = true;
      this.quavorixLabelControlClientId.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.quavorixLabelControlClientId.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
      this.quavorixLabelControlClientId.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.quavorixLabelControlClientId.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.quavorixLabelControlClientId.Location = new System.Drawing.Point(26, 137);
      this.quavorixLabelControlClientId.Name = "quavorixLabelControlClientId";
      this.quavorixLabelControlClientId.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.quavorixLabelControlClientId.Size = new System.Drawing.Size(77, 14);
      this.quavorixLabelControlClientId.TabIndex = 9;
      this.quavorixLabelControlClientId.Text = "Client ID";
      this.quavorixLabelControlClientId.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // dbTextEditClientId
      // 
      this.dbTextEditClientId.DbController = this.dbController;
      this.dbTextEditClientId.DbFieldName = "CLIENT_ID";
      this.dbTextEditClientId.LabelControl = this.quavorixLabelControlClientId;
      this.dbTextEditClientId.Location = new System.Drawing.Point(126, 134);
      this.dbTextEditClientId.Name = "dbTextEditClientId";
      this.dbTextEditClientId.Size = new System.Drawing.Size(188, 20);
      this.dbTextEditClientId.TabIndex = 4;
      // 
      // quavorixLabelControlClientSecret
      // 
      this.quavorixLabelControlClientSecret.Appearance.Options.UseTextOptions = true;
      this.quavorixLabelControlClientSecret.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.quavorixLabelControlClientSecret.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
      this.quavorixLabelControlClientSecret.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.quavorixLabelControlClientSecret.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.quavorixLabelControlClientSecret.Location = new System.Drawing.Point(26, 176);
      this.quavorixLabelControlClientSecret.Name = "quavorixLabelControlClientSecret";
      this.quavorixLabelControlClientSecret.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.quavorixLabelControlClientSecret.Size = new System.Drawing.Size(93, 14);
      this.quavorixLabelControlClientSecret.TabIndex = 11;
      this.quavorixLabelControlClientSecret.Text = "Client Secret";
      this.quavorixLabelControlClientSecret.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // dbTextEditClientSecret
      // 
      this.dbTextEditClientSecret.DbController = this.dbController;
      this.dbTextEditClientSecret.DbFieldName = "CLIENT_SECRET";
      this.dbTextEditClientSecret.LabelControl = this.quavorixLabelControlClientSecret;
      this.dbTextEditClientSecret.Location = new System.Drawing.Point(126, 173);
      this.dbTextEditClientSecret.Name = "dbTextEditClientSecret";
      this.dbTextEditClientSecret.Size = new System.Drawing.Size(384, 20);
      this.dbTextEditClientSecret.TabIndex = 5;
      // 
      // quavorixLabelControlSecurity
      // 
      this.quavorixLabelControlSecurity.Appearance.Options.UseTextOptions = true;
      this.quavorixLabelControlSecurity.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.quavorixLabelControlSecurity.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
      this.quavorixLabelControlSecurity.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.quavorixLabelControlSecurity.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.quavorixLabelControlSecurity.Location = new System.Drawing.Point(26, 220);
      this.quavorixLabelControlSecurity.Name = "quavorixLabelControlSecurity";
      this.quavorixLabelControlSecurity.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.quavorixLabelControlSecurity.Size = new System.Drawing.Size(93, 14);
      this.quavorixLabelControlSecurity.TabIndex = 17;
      this.quavorixLabelControlSecurity.Text = "Security Protocol";
      this.quavorixLabelControlSecurity.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // cboxSecurityProtocol
      // 
      this.cboxSecurityProtocol.ComboFillSql = null;
      this.cboxSecurityProtocol.DbController = this.dbController;
      this.cboxSecurityProtocol.DbFieldName = "SECURITY_PROTOCOL";
      this.cboxSecurityProtocol.DefaultValue = 3072;
      this.cboxSecurityProtocol.LabelControl = this.quavorixLabelControlSecurity;
      this.cboxSecurityProtocol.Location = new System.Drawing.Point(126, 217);
      this.cboxSecurityProtocol.Name = "cboxSecurityProtocol";
      this.cboxSecurityProtocol.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cboxSecurityProtocol.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Tls 1.1", 768, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Tls 1.2", 3072, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Tls 1.3", 12288, -1)});
      this.cboxSecurityProtocol.Properties.PopupSizeable = true;
      this.cboxSecurityProtocol.Size = new System.Drawing.Size(188, 20);
      this.cboxSecurityProtocol.TabIndex = 18;
      // 
      // quavorixLabelTimout
      // 
      this.quavorixLabelTimout.Appearance.Options.UseTextOptions = true;
      this.quavorixLabelTimout.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.quavorixLabelTimout.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
      this.quavorixLabelTimout.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.quavorixLabelTimout.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.quavorixLabelTimout.Location = new System.Drawing.Point(26, 266);
      this.quavorixLabelTimout.Name = "quavorixLabelTimout";
      this.quavorixLabelTimout.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.quavorixLabelTimout.Size = new System.Drawing.Size(77, 14);
      this.quavorixLabelTimout.TabIndex = 22;
      this.quavorixLabelTimout.Text = "Timeout";
      this.quavorixLabelTimout.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // dbTextEditTimeout
      // 
      this.dbTextEditTimeout.DbController = this.dbController;
      this.dbTextEditTimeout.DbFieldName = "WS_TIMEOUT";
      this.dbTextEditTimeout.LabelControl = this.quavorixLabelTimout;
      this.dbTextEditTimeout.Location = new System.Drawing.Point(126, 263);
      this.dbTextEditTimeout.Name = "dbTextEditTimeout";
      this.dbTextEditTimeout.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
      this.dbTextEditTimeout.Size = new System.Drawing.Size(188, 20);
      this.dbTextEditTimeout.TabIndex = 21;
      // 
      // grpObrolixTrainingMode
      // 
      this.grpObrolixTrainingMode.Controls.Add(this.lblObrolixTrainingClientSecret);
      this.grpObrolixTrainingMode.Controls.Add(this.txtObrolixTrainingClientSecret);
      this.grpObrolixTrainingMode.Controls.Add(this.lblObrolixTrainingClientId);
      this.grpObrolixTrainingMode.Controls.Add(this.txtObrolixTrainingCliendId);
      this.grpObrolixTrainingMode.Controls.Add(this.lblObrolixTrainingUrl);
      this.grpObrolixTrainingMode.Controls.Add(this.txtObrolixTrainingUrl);
      this.grpObrolixTrainingMode.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.grpObrolixTrainingMode.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
      this.grpObrolixTrainingMode.Location = new System.Drawing.Point(2, 339);
      this.grpObrolixTrainingMode.Name = "grpObrolixTrainingMode";
      this.grpObrolixTrainingMode.Size = new System.Drawing.Size(678, 220);
      this.grpObrolixTrainingMode.TabIndex = 23;
      this.grpObrolixTrainingMode.TabStop = false;
      this.grpObrolixTrainingMode.Text = "Training mode";
      // 
      // lblObrolixTrainingClientSecret
      // 
      this.lblObrolixTrainingClientSecret.Appearance.Options.UseTextOptions = true;
      this.lblObrolixTrainingClientSecret.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblObrolixTrainingClientSecret.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
      this.lblObrolixTrainingClientSecret.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblObrolixTrainingClientSecret.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblObrolixTrainingClientSecret.Location = new System.Drawing.Point(15, 112);
      this.lblObrolixTrainingClientSecret.Name = "lblObrolixTrainingClientSecret";
      this.lblObrolixTrainingClientSecret.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblObrolixTrainingClientSecret.Size = new System.Drawing.Size(93, 14);
      this.lblObrolixTrainingClientSecret.TabIndex = 17;
      this.lblObrolixTrainingClientSecret.Text = "Client Secret";
      this.lblObrolixTrainingClientSecret.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // txtObrolixTrainingClientSecret
      // 
      this.txtObrolixTrainingClientSecret.DbController = this.dbController;
      this.txtObrolixTrainingClientSecret.DbFieldName = "TRAINING_CLIENT_SECRET";
      this.txtObrolixTrainingClientSecret.LabelControl = this.lblObrolixTrainingClientSecret;
      this.txtObrolixTrainingClientSecret.Location = new System.Drawing.Point(115, 109);
      this.txtObrolixTrainingClientSecret.Name = "txtObrolixTrainingClientSecret";
      this.txtObrolixTrainingClientSecret.Size = new System.Drawing.Size(384, 20);
      this.txtObrolixTrainingClientSecret.TabIndex = 14;
      // 
      // lblObrolixTrainingClientId
      // 
      this.lblObrolixTrainingClientId.Appearance.Options.UseTextOptions = true;
      this.lblObrolixTrainingClientId.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblObrolixTrainingClientId.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
      this.lblObrolixTrainingClientId.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblObrolixTrainingClientId.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblObrolixTrainingClientId.Location = new System.Drawing.Point(15, 73);
      this.lblObrolixTrainingClientId.Name = "lblObrolixTrainingClientId";
      this.lblObrolixTrainingClientId.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblObrolixTrainingClientId.Size = new System.Drawing.Size(77, 14);
      this.lblObrolixTrainingClientId.TabIndex = 16;
      this.lblObrolixTrainingClientId.Text = "Client ID";
      this.lblObrolixTrainingClientId.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // txtObrolixTrainingCliendId
      // 
      this.txtObrolixTrainingCliendId.DbController = this.dbController;
      this.txtObrolixTrainingCliendId.DbFieldName = "TRAINING_CLIENT_ID";
      this.txtObrolixTrainingCliendId.LabelControl = this.lblObrolixTrainingClientId;
      this.txtObrolixTrainingCliendId.Location = new System.Drawing.Point(115, 70);
      this.txtObrolixTrainingCliendId.Name = "txtObrolixTrainingCliendId";
      this.txtObrolixTrainingCliendId.Size = new System.Drawing.Size(188, 20);
      this.txtObrolixTrainingCliendId.TabIndex = 13;
      // 
      // lblObrolixTrainingUrl
      // 
      this.lblObrolixTrainingUrl.Appearance.Options.UseTextOptions = true;
      this.lblObrolixTrainingUrl.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblObrolixTrainingUrl.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
      this.lblObrolixTrainingUrl.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblObrolixTrainingUrl.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblObrolixTrainingUrl.Location = new System.Drawing.Point(15, 37);
      this.lblObrolixTrainingUrl.Name = "lblObrolixTrainingUrl";
      this.lblObrolixTrainingUrl.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblObrolixTrainingUrl.Size = new System.Drawing.Size(77, 14);
      this.lblObrolixTrainingUrl.TabIndex = 15;
      this.lblObrolixTrainingUrl.Text = "Url";
      this.lblObrolixTrainingUrl.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // txtObrolixTrainingUrl
      // 
      this.txtObrolixTrainingUrl.DbController = this.dbController;
      this.txtObrolixTrainingUrl.DbFieldName = "TRAINING_URL";
      this.txtObrolixTrainingUrl.LabelControl = this.lblObrolixTrainingUrl;
      this.txtObrolixTrainingUrl.Location = new System.Drawing.Point(115, 34);
      this.txtObrolixTrainingUrl.Name = "txtObrolixTrainingUrl";
      this.txtObrolixTrainingUrl.Size = new System.Drawing.Size(384, 20);
      this.txtObrolixTrainingUrl.TabIndex = 12;
      // 
      // ObrolixWebServiceProfilesForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(884, 561);
      this.MenuText = "Web Services Profiles";
      this.Name = "ObrolixWebServiceProfilesForm";
      this.RelativeItemPosition = QUAVORIX.Admin.Components.RelativeItemPositionStyle.After;
      this.RibbonBigButton = true;
      this.RibbonPageGroupName = "Settings";
      this.RibbonPageName = "Obrolix";
      this.Text = "Web Services Profiles";
      ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
      this.pnlControls.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.dbTextEditCode.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dbTextEditDescription.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dbTextEditUrl.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dbTextEditClientId.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dbTextEditClientSecret.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cboxSecurityProtocol.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dbTextEditTimeout.Properties)).EndInit();
      this.grpObrolixTrainingMode.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.txtObrolixTrainingClientSecret.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtObrolixTrainingCliendId.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtObrolixTrainingUrl.Properties)).EndInit();
      this.ResumeLayout(false);

    }
  }
}
