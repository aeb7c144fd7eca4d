/*
 * Modal dialog that takes a new superuser password twice, checks it and stores only its hash in
 * the parameter record. Clicking OK, or pressing Enter since OK is the AcceptButton, runs
 * btnOK_Click. That handler checks for an empty entry, then checks that both entries match, and
 * only then calls UpdatePassword; each failed check shows its own error and refocuses a field.
 * Setup lets the caller disable Cancel, and the Load handler translates the captions.
 */
using DevExpress.XtraEditors;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Utilities;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.Translation;

namespace Plugin.WebOrderAndDelivery.Admin
{
    /// <summary>
    /// Dialog that replaces the superuser password hash in the zensaro_parameters record.
    /// </summary>
    public class ChangeSUPasswordForm : GenericAdminForm
    {
        private System.ComponentModel.IContainer components;
        protected SimpleButton btnCancel;
        protected SimpleButton btnOK;
        private QUAVORIXLabelControl lblNewPassword;
        private DbTextEdit edNewPassword;
        private QUAVORIXLabelControl lblRptNewPassword;
        private DbTextEdit edRptNewPassword;

        public ChangeSUPasswordForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Passing false changes nothing, so this never re-enables a Cancel button disabled
        /// earlier.
        /// </summary>
        public void Setup(bool mustInsert)
        {
            if (mustInsert)
            {
                // When a password must be inserted, disabling Cancel leaves OK as the only way to
                // close through the buttons.
                this.btnCancel.Enabled = false;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Only the first field is read here; the repeat field is read inside
            // CheckNewPasswordConsistency.
            string newPassword = edNewPassword.Text;
            // The check helpers return true when they reject the entry, so each stops the handler;
            // emptiness is checked before the repeat so an empty pair is never stored.
            if (CheckNewPassword(newPassword)) return;
            if (CheckNewPasswordConsistency(newPassword)) return;
            UpdatePassword(newPassword);
        }

        private void UpdatePassword(string newPassword)
        {
            // Reads the single parameter record with key 0, replaces only the hash field, then
            // writes the record back.
            var wondpData = Globals.SelectRecord("zensaro_parameters", 0);
            // The plain password itself is never written; only the result of ComputeHash goes into
            // the field.
            wondpData["superuser_password"] = Encryption.ComputeHash(newPassword, 0, 
                Algorithm.Default);
            Globals.UpdateRecord(ref wondpData);
            QUAVORIXMessageBox.Show(this, Trl.T("The password was updated successfully"), Trl.T("Information"),
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            // Setting DialogResult closes the modal dialog with OK only after the record is
            // written; a failed update leaves the form open.
            DialogResult = DialogResult.OK;
        }

        private bool CheckNewPasswordConsistency(string newPassword)
        {
            // Plain string equality is case-sensitive, so "Abc" and "abc" count as a mismatch.
            if (newPassword != edRptNewPassword.Text)
            {
                QUAVORIXMessageBox.Show(this, Trl.T("The new password was not entered correctly"), Trl.T("Error"),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Focus moves to the repeat field so only the repetition has to be retyped.
                edRptNewPassword.Focus();
                return true;
            }
            return false;
        }

        private bool CheckNewPassword(string newPassword)
        {
            // Only the exact empty string is rejected; no trimming is done, so a password made
            // only of spaces passes.
            if (newPassword == "")
            {
                QUAVORIXMessageBox.Show(this, Trl.T("The new password cannot be empty"), Trl.T("Error"),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                edNewPassword.Focus();
                return true;
            }
            return false;
        }

        private void ChangeSUPasswordForm_Load(object sender, EventArgs e)
        {
            // Runs on Load so translated captions replace the English texts set in
            // InitializeComponent before the form is shown.
            Globals.TranslateForm(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Both password edits mask their input and cap it at 100 characters; btnCancel carries
        /// DialogResult.Cancel, so it closes the dialog without reading or writing the record.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblNewPassword = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edNewPassword = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblRptNewPassword = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edRptNewPassword = new QUAVORIX.Admin.Components.DbTextEdit();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.edNewPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edRptNewPassword.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblNewPassword
            // 
            this.lblNewPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblNewPassword.Appearance.Options.UseTextOptions = true;
            this.lblNewPassword.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblNewPassword.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblNewPassword.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblNewPassword.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblNewPassword.Location = new System.Drawing.Point(8, 16);
            this.lblNewPassword.Margin = new System.Windows.Forms.Padding(2);
            this.lblNewPassword.Name = "lblNewPassword";
            this.lblNewPassword.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblNewPassword.Size = new System.Drawing.Size(123, 26);
            this.lblNewPassword.TabIndex = 0;
            this.lblNewPassword.Text = "New password";
            this.lblNewPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edNewPassword
            // 
            this.edNewPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.edNewPassword.DbController = null;
            this.edNewPassword.DbFieldName = "";
            this.edNewPassword.Location = new System.Drawing.Point(141, 20);
            this.edNewPassword.Margin = new System.Windows.Forms.Padding(2);
            this.edNewPassword.Name = "edNewPassword";
            this.edNewPassword.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.edNewPassword.Properties.Appearance.Options.UseFont = true;
            this.edNewPassword.Properties.Appearance.Options.UseTextOptions = true;
            this.edNewPassword.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.edNewPassword.Properties.MaxLength = 100;
            this.edNewPassword.Properties.PasswordChar = '*';
            this.edNewPassword.Properties.UseSystemPasswordChar = true;
            this.edNewPassword.Size = new System.Drawing.Size(160, 20);
            this.edNewPassword.TabIndex = 1;
            // 
            // lblRptNewPassword
            // 
            this.lblRptNewPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblRptNewPassword.Appearance.Options.UseTextOptions = true;
            this.lblRptNewPassword.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblRptNewPassword.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblRptNewPassword.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblRptNewPassword.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblRptNewPassword.Location = new System.Drawing.Point(8, 48);
            this.lblRptNewPassword.Margin = new System.Windows.Forms.Padding(2);
            this.lblRptNewPassword.Name = "lblRptNewPassword";
            this.lblRptNewPassword.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblRptNewPassword.Size = new System.Drawing.Size(123, 26);
            this.lblRptNewPassword.TabIndex = 2;
            this.lblRptNewPassword.Text = "Repeat new password";
            this.lblRptNewPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edRptNewPassword
            // 
            this.edRptNewPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.edRptNewPassword.DbController = null;
            this.edRptNewPassword.DbFieldName = "";
            this.edRptNewPassword.Location = new System.Drawing.Point(141, 51);
            this.edRptNewPassword.Margin = new System.Windows.Forms.Padding(2);
            this.edRptNewPassword.Name = "edRptNewPassword";
            this.edRptNewPassword.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.edRptNewPassword.Properties.Appearance.Options.UseFont = true;
            this.edRptNewPassword.Properties.Appearance.Options.UseTextOptions = true;
            this.edRptNewPassword.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.edRptNewPassword.Properties.MaxLength = 100;
            this.edRptNewPassword.Properties.PasswordChar = '*';
            this.edRptNewPassword.Properties.UseSystemPasswordChar = true;
            this.edRptNewPassword.Size = new System.Drawing.Size(160, 20);
            this.edRptNewPassword.TabIndex = 3;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnOK.Location = new System.Drawing.Point(9, 89);
            this.btnOK.Margin = new System.Windows.Forms.Padding(2);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(96, 32);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "&OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(205, 89);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(2);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(96, 32);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "&Cancel";
            // 
            // ChangeSUPasswordForm
            // 
            this.AcceptButton = this.btnOK;
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(310, 138);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblRptNewPassword);
            this.Controls.Add(this.edRptNewPassword);
            this.Controls.Add(this.lblNewPassword);
            this.Controls.Add(this.edNewPassword);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MenuText = "Change Password";
            this.MinimizeBox = false;
            this.Name = "ChangeSUPasswordForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Change Password";
            this.Load += new System.EventHandler(this.ChangeSUPasswordForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.edNewPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edRptNewPassword.Properties)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
