/*
 * Edits the single SUPPORT_PARAMS record through the inherited dbController. The mail receiver
 * grid, the FTP upload check box and the SMTP settings combo are bound to that controller. The
 * four FTP editors are unbound and are kept in the support_ftp table instead. The controller's
 * AssignUnboundedControls event fills them on load, and its BeforeUpdate event writes them back,
 * encrypting a non-empty password, before the bound record is saved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.SharedLogic;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// This form edits SUPPORT_PARAMS, its SUPPORT_MAIL_RECEIVERS grid, and the separate
    /// support_ftp row.
    /// </summary>
    public class SupportParamsForm : FormBase
    {
        private DbGrid grdSupportMailReceivers;
        /// <summary>
        /// Main view of grdSupportMailReceivers; it shows only the MAIL_ADDRESS column and places
        /// the new-item row at the bottom.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView vwEmailParameters;
        /// <summary>
        /// Bound to FTP_UPLOAD in SUPPORT_PARAMS, so it is saved with the main record, unlike the
        /// FTP editors in the group below it.
        /// </summary>
        private DbCheckEdit chkFTPUpload;
        private DevExpress.XtraEditors.GroupControl grpFTPConnection;
        protected QUAVORIXLabelControl lblFTPUserName;
        protected DbTextEdit edFTPPassword;
        protected QUAVORIXLabelControl lblFTPPassword;
        protected DbTextEdit edFTPUserName;
        private QUAVORIXLabelControl lblFTPServer;
        private DbTextEdit edFTPServer;
        protected DbSearchComboBox cbSmtpSettings;
        protected QUAVORIXLabelControl lblSmtpSettings;
        protected QUAVORIXLabelControl lblFTPPort;
        protected DbTextEdit edFTPPort;
        private System.ComponentModel.IContainer components;

        public SupportParamsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The FTP editors have no DbController or field name, so they are not bound to
        /// SUPPORT_PARAMS. This handler fills them from support_ftp instead.
        /// </summary>
        private void dbController_AssignUnboundedControls(DbDataTable table)
        {
            // This read has no filter, unlike the id = 0 lookup in dbController_BeforeUpdate.
            DbDataTable tableFTP = Globals.SelectTable("SELECT * FROM support_ftp");
            if (tableFTP == null || tableFTP.RecordCount == 0)
            {
                // With no FTP row, the editors are cleared so values from an earlier load do not
                // remain.
                edFTPServer.DbValue = "";
                edFTPPort.DbValue = "";
                edFTPUserName.DbValue = "";
                edFTPPassword.DbValue = "";
                return;
            }
            edFTPServer.DbValue = tableFTP["ftp_server"];
            edFTPPort.DbValue = tableFTP["ftp_port"];
            edFTPUserName.DbValue = tableFTP["ftp_username"];
            // First check if the PW field contains a '*'
            if (SafeConvert.ToString(tableFTP["ftp_passwd"]) == "*")
            {
                // this means that the PW is encrypted and ftp_password contains the encrypted PW
                edFTPPassword.DbValue = tableFTP["ftp_password"];
            }
            else if (tableFTP["ftp_passwd"] == DBNull.Value)
            {
                // there is no PW defined, use ftp_passwd to set the value
                edFTPPassword.DbValue = tableFTP["ftp_passwd"];
            }
            else
            {
                // decrypt the password stored in ftp_passwd
                string sNewPw = Encryption.DecryptString(SafeConvert.ToString(tableFTP["ftp_passwd"]), out Exception ex, null);
                // Failure is detected through the out exception, not a try/catch; sNewPw is used
                // only when ex is null.
                if (ex == null)
                {
                    edFTPPassword.DbValue = sNewPw;
                }
                else
                {
                    QUAVORIXMessageBox.Show(Trl.T("Error during decrypting FTP password from the DB!"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // The field is blanked after a failed decrypt. Saving the form afterwards
                    // overwrites the stored password with "".
                    edFTPPassword.DbValue = "";

                }
            }

        }

        /// <summary>
        /// This writes the unbound FTP editors to support_ftp before the bound SUPPORT_PARAMS
        /// record is saved.
        /// </summary>
        private bool dbController_BeforeUpdate()
        {
            // support_ftp holds a single row with id 0. When it is missing, one is created with ID
            // 0 and inserted instead of updated.
            DbDataRecord recordFTP = QUAVORIX.Admin.Components.Globals.SelectRecord("SELECT * FROM support_ftp WHERE id = 0");
            // Records whether the row came from the database, which later chooses between
            // InsertRecord and UpdateRecord.
            bool bInsert = false;
            if (recordFTP == null)
            {
                recordFTP = new DbDataRecord("support_ftp");
                recordFTP["ID"] = 0;
                bInsert = true;
            }
            // Editor values are copied as they are, DBNull included, so an untouched empty field
            // can stay NULL for the delete check below.
            recordFTP["ftp_server"] = edFTPServer.DbValue;
            recordFTP["ftp_port"] = edFTPPort.DbValue;
            recordFTP["ftp_username"] = edFTPUserName.DbValue;
            // Encrypt the password
            if (edFTPPassword.DbValue == DBNull.Value)
            {
                // DBNull is passed through unencrypted, which keeps ftp_passwd NULL and lets the
                // all-NULL delete check match.
                recordFTP["ftp_passwd"] = edFTPPassword.DbValue;
            }
            else
            {
                string sPw = SafeConvert.ToString(edFTPPassword.DbValue);
                // Example: a DbValue of "" gives sPw "", which is stored as "" without encryption,
                // so the row is never deleted by the check below.
                if (string.IsNullOrEmpty(sPw))
                {
                    recordFTP["ftp_passwd"] = "";
                }
                else
                {
                    // Each save writes the encrypted text into ftp_passwd, so the next load reads
                    // it back through the decrypt branch.
                    recordFTP["ftp_passwd"] = Encryption.EncryptString(sPw, null);
                }
            }

            // The row is deleted only when all four values are DBNull. An empty password is
            // written as "" rather than DBNull, so a row with a cleared password but otherwise
            // empty fields is still kept.
            if (recordFTP["ftp_server"] == DBNull.Value &&
                recordFTP["ftp_port"] == DBNull.Value &&
                recordFTP["ftp_username"] == DBNull.Value &&
                recordFTP["ftp_passwd"] == DBNull.Value)
            {
                // After this, a later load finds no id 0 row; if support_ftp has no other rows,
                // the load takes the empty-table branch and clears the editors.
                Globals.DeleteRecord(recordFTP);
            }
            else if (bInsert)
            {
                Globals.InsertRecord(ref recordFTP, false);
            }
            else
            {
                Globals.UpdateRecord(ref recordFTP);
            }

            // Always returns true, so a failure here never blocks the main save.
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            // components holds designer-created non-visual components; it can be null when none
            // were created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Besides layout, this sets the bindings: controls given dbController and a DbFieldName
        /// follow SUPPORT_PARAMS. The two event subscriptions to dbController are the only link
        /// between the FTP editors and support_ftp. Without them, those editors would stay empty on
        /// load and would not be saved.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SupportParamsForm));
            this.grdSupportMailReceivers = new DbGrid();
            this.vwEmailParameters = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.chkFTPUpload = new DbCheckEdit();
            this.grpFTPConnection = new DevExpress.XtraEditors.GroupControl();
            this.lblFTPPort = new QUAVORIXLabelControl();
            this.edFTPPort = new DbTextEdit();
            this.lblFTPPassword = new QUAVORIXLabelControl();
            this.lblFTPUserName = new QUAVORIXLabelControl();
            this.edFTPPassword = new DbTextEdit();
            this.edFTPUserName = new DbTextEdit();
            this.lblFTPServer = new QUAVORIXLabelControl();
            this.edFTPServer = new DbTextEdit();
            this.cbSmtpSettings = new DbSearchComboBox();
            this.lblSmtpSettings = new QUAVORIXLabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdSupportMailReceivers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwEmailParameters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFTPUpload.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpFTPConnection)).BeginInit();
            this.grpFTPConnection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edFTPPort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFTPPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFTPUserName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFTPServer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSmtpSettings.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.cbSmtpSettings);
            this.pnlControls.Controls.Add(this.lblSmtpSettings);
            this.pnlControls.Controls.Add(this.grpFTPConnection);
            this.pnlControls.Controls.Add(this.chkFTPUpload);
            this.pnlControls.Controls.Add(this.grdSupportMailReceivers);
            this.pnlControls.Location = new System.Drawing.Point(0, 0);
            this.pnlControls.Margin = new System.Windows.Forms.Padding(4);
            this.pnlControls.Size = new System.Drawing.Size(981, 598);
            // 
            // dbController
            // 
            this.dbController.DbTableName = "SUPPORT_PARAMS";
            this.dbController.MultipleSelection = false;
            this.dbController.AssignUnboundedControls += new TableHandlingEvent(this.dbController_AssignUnboundedControls);
            this.dbController.BeforeUpdate += new CheckUserInputEvent(this.dbController_BeforeUpdate);
            // 
            // grdSupportMailReceivers
            // 
            this.grdSupportMailReceivers.CanMerge = false;
            this.grdSupportMailReceivers.ChildGrids = new DbGrid[0];
            this.grdSupportMailReceivers.DbColumns.AddRange(new GridColumnData[] {
            new GridColumnData("MAIL_ADDRESS", "Email address", null, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default)});
            this.grdSupportMailReceivers.DbController = this.dbController;
            this.grdSupportMailReceivers.DbTableName = "SUPPORT_MAIL_RECEIVERS";
            this.grdSupportMailReceivers.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdSupportMailReceivers.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdSupportMailReceivers.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdSupportMailReceivers.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdSupportMailReceivers.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdSupportMailReceivers.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdSupportMailReceivers.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdSupportMailReceivers.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdSupportMailReceivers.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4);
            this.grdSupportMailReceivers.Location = new System.Drawing.Point(15, 84);
            this.grdSupportMailReceivers.MainView = this.vwEmailParameters;
            this.grdSupportMailReceivers.Margin = new System.Windows.Forms.Padding(4);
            this.grdSupportMailReceivers.Name = "grdSupportMailReceivers";
            this.grdSupportMailReceivers.Size = new System.Drawing.Size(950, 221);
            this.grdSupportMailReceivers.TabIndex = 5;
            this.grdSupportMailReceivers.UseEmbeddedNavigator = true;
            this.grdSupportMailReceivers.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwEmailParameters});
            // 
            // vwEmailParameters
            // 
            this.vwEmailParameters.DetailHeight = 437;
            this.vwEmailParameters.GridControl = this.grdSupportMailReceivers;
            this.vwEmailParameters.Name = "vwEmailParameters";
            this.vwEmailParameters.OptionsCustomization.AllowFilter = false;
            this.vwEmailParameters.OptionsCustomization.AllowGroup = false;
            this.vwEmailParameters.OptionsMenu.EnableColumnMenu = false;
            this.vwEmailParameters.OptionsMenu.EnableFooterMenu = false;
            this.vwEmailParameters.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwEmailParameters.OptionsView.EnableAppearanceEvenRow = true;
            this.vwEmailParameters.OptionsView.EnableAppearanceOddRow = true;
            this.vwEmailParameters.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwEmailParameters.OptionsView.ShowGroupPanel = false;
            // 
            // chkFTPUpload
            // 
            this.chkFTPUpload.DbController = this.dbController;
            this.chkFTPUpload.DbFieldName = "FTP_UPLOAD";
            this.chkFTPUpload.Location = new System.Drawing.Point(15, 316);
            this.chkFTPUpload.Margin = new System.Windows.Forms.Padding(4);
            this.chkFTPUpload.Name = "chkFTPUpload";
            this.chkFTPUpload.Properties.Caption = "Upload till support data to FTP support site";
            this.chkFTPUpload.Size = new System.Drawing.Size(954, 20);
            this.chkFTPUpload.TabIndex = 6;
            // 
            // grpFTPConnection
            // 
            this.grpFTPConnection.Controls.Add(this.lblFTPPort);
            this.grpFTPConnection.Controls.Add(this.edFTPPort);
            this.grpFTPConnection.Controls.Add(this.lblFTPUserName);
            this.grpFTPConnection.Controls.Add(this.edFTPPassword);
            this.grpFTPConnection.Controls.Add(this.edFTPUserName);
            this.grpFTPConnection.Controls.Add(this.lblFTPServer);
            this.grpFTPConnection.Controls.Add(this.edFTPServer);
            this.grpFTPConnection.Controls.Add(this.lblFTPPassword);
            this.grpFTPConnection.Location = new System.Drawing.Point(15, 359);
            this.grpFTPConnection.Margin = new System.Windows.Forms.Padding(4);
            this.grpFTPConnection.Name = "grpFTPConnection";
            this.grpFTPConnection.Size = new System.Drawing.Size(950, 173);
            this.grpFTPConnection.TabIndex = 7;
            this.grpFTPConnection.Text = "FTP connection";
            // 
            // lblFTPPort
            // 
            this.lblFTPPort.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblFTPPort.Appearance.Options.UseBackColor = true;
            this.lblFTPPort.Appearance.Options.UseTextOptions = true;
            this.lblFTPPort.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblFTPPort.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblFTPPort.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblFTPPort.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblFTPPort.Location = new System.Drawing.Point(417, 29);
            this.lblFTPPort.Margin = new System.Windows.Forms.Padding(4);
            this.lblFTPPort.Name = "lblFTPPort";
            this.lblFTPPort.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblFTPPort.Size = new System.Drawing.Size(88, 32);
            this.lblFTPPort.TabIndex = 11;
            this.lblFTPPort.Text = "Port";
            this.lblFTPPort.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // edFTPPort
            // 
            this.edFTPPort.DbController = null;
            this.edFTPPort.DbFieldName = "";
            this.edFTPPort.EditType = TextEditEditTypes.Float;
            this.edFTPPort.LabelControl = this.lblFTPPort;
            this.edFTPPort.Location = new System.Drawing.Point(534, 34);
            this.edFTPPort.Margin = new System.Windows.Forms.Padding(4);
            this.edFTPPort.Name = "edFTPPort";
            this.edFTPPort.Properties.Appearance.Options.UseTextOptions = true;
            this.edFTPPort.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.edFTPPort.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edFTPPort.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edFTPPort.Properties.MaxLength = 5;
            this.edFTPPort.Size = new System.Drawing.Size(52, 22);
            this.edFTPPort.TabIndex = 10;
            // 
            // lblFTPPassword
            // 
            this.lblFTPPassword.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblFTPPassword.Appearance.Options.UseBackColor = true;
            this.lblFTPPassword.Appearance.Options.UseTextOptions = true;
            this.lblFTPPassword.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblFTPPassword.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblFTPPassword.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblFTPPassword.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblFTPPassword.Location = new System.Drawing.Point(6, 131);
            this.lblFTPPassword.Margin = new System.Windows.Forms.Padding(4);
            this.lblFTPPassword.Name = "lblFTPPassword";
            this.lblFTPPassword.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblFTPPassword.Size = new System.Drawing.Size(121, 32);
            this.lblFTPPassword.TabIndex = 6;
            this.lblFTPPassword.Text = "Password";
            this.lblFTPPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblFTPUserName
            // 
            this.lblFTPUserName.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblFTPUserName.Appearance.Options.UseBackColor = true;
            this.lblFTPUserName.Appearance.Options.UseTextOptions = true;
            this.lblFTPUserName.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblFTPUserName.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblFTPUserName.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblFTPUserName.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblFTPUserName.Location = new System.Drawing.Point(6, 81);
            this.lblFTPUserName.Margin = new System.Windows.Forms.Padding(4);
            this.lblFTPUserName.Name = "lblFTPUserName";
            this.lblFTPUserName.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblFTPUserName.Size = new System.Drawing.Size(121, 32);
            this.lblFTPUserName.TabIndex = 4;
            this.lblFTPUserName.Text = "User name";
            this.lblFTPUserName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edFTPPassword
            // 
            this.edFTPPassword.DbController = null;
            this.edFTPPassword.DbFieldName = "";
            this.edFTPPassword.LabelControl = this.lblFTPPassword;
            this.edFTPPassword.Location = new System.Drawing.Point(135, 135);
            this.edFTPPassword.Margin = new System.Windows.Forms.Padding(4);
            this.edFTPPassword.Name = "edFTPPassword";
            this.edFTPPassword.Properties.MaxLength = 30;
            this.edFTPPassword.Properties.PasswordChar = '•';
            this.edFTPPassword.Size = new System.Drawing.Size(248, 22);
            this.edFTPPassword.TabIndex = 8;
            // 
            // edFTPUserName
            // 
            this.edFTPUserName.DbController = null;
            this.edFTPUserName.DbFieldName = "";
            this.edFTPUserName.LabelControl = this.lblFTPUserName;
            this.edFTPUserName.Location = new System.Drawing.Point(135, 85);
            this.edFTPUserName.Margin = new System.Windows.Forms.Padding(4);
            this.edFTPUserName.Name = "edFTPUserName";
            this.edFTPUserName.Properties.MaxLength = 30;
            this.edFTPUserName.Size = new System.Drawing.Size(248, 22);
            this.edFTPUserName.TabIndex = 5;
            // 
            // lblFTPServer
            // 
            this.lblFTPServer.Appearance.Options.UseTextOptions = true;
            this.lblFTPServer.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblFTPServer.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblFTPServer.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblFTPServer.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblFTPServer.Location = new System.Drawing.Point(6, 29);
            this.lblFTPServer.Margin = new System.Windows.Forms.Padding(4);
            this.lblFTPServer.Name = "lblFTPServer";
            this.lblFTPServer.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblFTPServer.Size = new System.Drawing.Size(121, 32);
            this.lblFTPServer.TabIndex = 7;
            this.lblFTPServer.Text = "FTP server";
            this.lblFTPServer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edFTPServer
            // 
            this.edFTPServer.DbController = null;
            this.edFTPServer.DbFieldName = "";
            this.edFTPServer.EditValue = "";
            this.edFTPServer.LabelControl = this.lblFTPServer;
            this.edFTPServer.Location = new System.Drawing.Point(135, 34);
            this.edFTPServer.Margin = new System.Windows.Forms.Padding(4);
            this.edFTPServer.Name = "edFTPServer";
            this.edFTPServer.Size = new System.Drawing.Size(248, 22);
            this.edFTPServer.TabIndex = 9;
            // 
            // cbSmtpSettings
            // 
            this.cbSmtpSettings.AlphanumericSort = true;
            this.cbSmtpSettings.ComboFillSql = new string[] {
        "SELECT ",
        "s.id,",
        "s.code,",
        "s.description,",
        "FROM smtp_settings s"};
            this.cbSmtpSettings.DbController = this.dbController;
            this.cbSmtpSettings.DbFieldName = "SMTP_SETTINGS_ID";
            this.cbSmtpSettings.EditWidth = 100;
            this.cbSmtpSettings.LabelControl = this.lblSmtpSettings;
            this.cbSmtpSettings.Location = new System.Drawing.Point(160, 32);
            this.cbSmtpSettings.Margin = new System.Windows.Forms.Padding(4);
            this.cbSmtpSettings.Name = "cbSmtpSettings";
            this.cbSmtpSettings.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbSmtpSettings.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbSmtpSettings.Size = new System.Drawing.Size(460, 22);
            this.cbSmtpSettings.TabIndex = 29;
            this.cbSmtpSettings.ToOpenFormName = null;
            // 
            // lblSmtpSettings
            // 
            this.lblSmtpSettings.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblSmtpSettings.Appearance.Options.UseBackColor = true;
            this.lblSmtpSettings.Appearance.Options.UseTextOptions = true;
            this.lblSmtpSettings.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblSmtpSettings.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblSmtpSettings.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblSmtpSettings.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblSmtpSettings.Location = new System.Drawing.Point(15, 25);
            this.lblSmtpSettings.Margin = new System.Windows.Forms.Padding(4);
            this.lblSmtpSettings.Name = "lblSmtpSettings";
            this.lblSmtpSettings.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSmtpSettings.Size = new System.Drawing.Size(142, 36);
            this.lblSmtpSettings.TabIndex = 28;
            this.lblSmtpSettings.Text = "SMTP Settings";
            this.lblSmtpSettings.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // SupportParamsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.ClientSize = new System.Drawing.Size(981, 598);
            this.EnableToolbarClean = false;
            this.EnableToolbarDelete = false;
            this.EnableToolbarInsert = false;
            this.EnableToolbarSearch = false;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MenuText = "Support parameters";
            this.MinimumSize = new System.Drawing.Size(796, 635);
            this.Name = "SupportParamsForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Support";
            this.RibbonPageName = "System";
            this.Text = "Support Parameters";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdSupportMailReceivers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwEmailParameters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFTPUpload.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpFTPConnection)).EndInit();
            this.grpFTPConnection.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edFTPPort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFTPPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFTPUserName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFTPServer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSmtpSettings.Properties)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
