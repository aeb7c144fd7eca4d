using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
	/// <summary>
	/// Sets a new password for an operator (or a customer): the new password twice, and the current
	/// one when its hash is given (the operator changes his own expired password at login). An
	/// operator's password goes through the plug-ins' check and the password policy of his
	/// permission profile.
	/// </summary>
	public class ChangePasswordForm : XtraForm
	{
		private readonly TextEdit edOldPassword;
		private readonly TextEdit edNewPassword;
		private readonly TextEdit edNewPassword2;
		private readonly LabelControl lblOldPassword;
		private readonly PasswordMeter.PasswordStrengthControl pwdStrengthControl;

		private int recordID;
		private string currentPasswordHash;
		private bool isCustomer;
		private DbPasswordPolicies passwordPolicy;

		public ChangePasswordForm()
		{
			this.lblOldPassword = new LabelControl { Text = Trl.T("Old password"), Location = new Point(12, 15) };
			this.edOldPassword = new TextEdit { Location = new Point(150, 12), Width = 200 };
			var lblNewPassword = new LabelControl { Text = Trl.T("New password"), Location = new Point(12, 45) };
			this.edNewPassword = new TextEdit { Location = new Point(150, 42), Width = 200 };
			var lblNewPassword2 = new LabelControl { Text = Trl.T("Repeat new password"), Location = new Point(12, 75) };
			this.edNewPassword2 = new TextEdit { Location = new Point(150, 72), Width = 200 };
			this.pwdStrengthControl = new PasswordMeter.PasswordStrengthControl { Location = new Point(150, 100), Size = new Size(200, 12), Visible = false };
			this.edOldPassword.Properties.PasswordChar = this.edNewPassword.Properties.PasswordChar = this.edNewPassword2.Properties.PasswordChar = '*';
			this.edNewPassword.EditValueChanged += this.edNewPassword_EditValueChanged;
			var btnOK = new SimpleButton { Text = Trl.T("OK"), Location = new Point(194, 125) };
			var btnCancel = new SimpleButton { Text = Trl.T("Cancel"), Location = new Point(275, 125), DialogResult = DialogResult.Cancel };
			btnOK.Click += this.btnOK_Click;
			this.Controls.AddRange(new Control[] { this.lblOldPassword, this.edOldPassword, lblNewPassword, this.edNewPassword, lblNewPassword2, this.edNewPassword2, this.pwdStrengthControl, btnOK, btnCancel });
			this.AcceptButton = btnOK;
			this.CancelButton = btnCancel;
			this.Text = Trl.T("Change password");
			this.ClientSize = new Size(365, 160);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MinimizeBox = this.MaximizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
		}

		/// <summary>
		/// Prepares the form.
		/// </summary>
		/// <param name="id">The operator's (or customer's) ID</param>
		/// <param name="passwordHash">The current password's hash, asked for again; null: not asked</param>
		/// <param name="insert">True when the record is new</param>
		/// <param name="customer">True for a customer's password</param>
		public void Setup(int id, string passwordHash, bool insert, bool customer)
		{
			this.recordID = id;
			this.currentPasswordHash = passwordHash;
			this.isCustomer = customer;
			this.lblOldPassword.Visible = this.edOldPassword.Visible = passwordHash != null;
			if (insert)
				this.Text = Trl.T("Set password");

			this.passwordPolicy = null;
			if (!customer)
			{
				DbDataRecord profile = Globals.SelectRecord(string.Format("SELECT password_policy_id FROM permission_profiles WHERE id = (SELECT permission_profile_id FROM operators WHERE id = {0})", id));
				if (profile != null && SafeConvert.ToInt32(profile["password_policy_id"]) > 0)
					this.passwordPolicy = LocalDatabase.GetRecord<DbPasswordPolicies>(Globals.SelectRecord("password_policies", SafeConvert.ToInt32(profile["password_policy_id"])));
			}
			this.pwdStrengthControl.Visible = this.passwordPolicy != null;
		}

		private void edNewPassword_EditValueChanged(object sender, EventArgs e)
		{
			if (this.passwordPolicy == null)
				return;
			DbOperator dbOperator = LocalDatabase.GetRecord<DbOperator>(Globals.SelectRecord("operators", this.recordID));
			this.passwordPolicy.PasswordCheck(dbOperator, this.edNewPassword.Text, null, true, out int strength, out _);
			this.pwdStrengthControl.SetPassword(this.edNewPassword.Text, strength);
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (this.currentPasswordHash != null && !Encryption.VerifyHash(this.edOldPassword.Text, this.currentPasswordHash, this.recordID))
			{
				QUAVORIXMessageBox.Show(this, Trl.T("The old password does not match"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				this.edOldPassword.Focus();
				return;
			}
			string newPassword = this.edNewPassword.Text;
			if (newPassword == "")
			{
				QUAVORIXMessageBox.Show(this, Trl.T("The new password cannot be empty"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				this.edNewPassword.Focus();
				return;
			}
			if (newPassword != this.edNewPassword2.Text)
			{
				QUAVORIXMessageBox.Show(this, Trl.T("The new password was not entered correctly"), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				this.edNewPassword2.Focus();
				return;
			}

			var algorithm = Algorithm.SHA256;
			if (Globals.TillsPrevToSha256Present())
				algorithm = Algorithm.SHA1;

			if (this.isCustomer)
			{
				DbDataRecord customer = Globals.SelectRecord("customers", this.recordID);
				customer["password"] = Encryption.ComputeHash(newPassword, this.recordID, algorithm);
				Globals.UpdateRecord(ref customer);
			}
			else
			{
				bool isPasswordValid = true;
				DateTime? nextChangePasswordDate = null;
				Admin.PM.ValidatePasswordChange(this.recordID, newPassword, ref isPasswordValid, ref nextChangePasswordDate);
				if (!isPasswordValid)
					return;

				DbDataRecord destinationOperator = Globals.SelectRecord("operators", this.recordID);
				int changeOperatorID = Globals.Operator != null ? Globals.Operator.ID : this.recordID;
				if (!Admin.ChangePassword(destinationOperator, changeOperatorID, newPassword, nextChangePasswordDate, this.passwordPolicy, Globals.AuthenticatedUserUsername, algorithm))
					return;
			}
			this.DialogResult = DialogResult.OK;
		}
	}
}
