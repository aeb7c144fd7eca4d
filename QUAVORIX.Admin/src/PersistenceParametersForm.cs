/*
 * Edits the persistence user name and password of the PERSISTENCE_PARAMETERS record, keeping the
 * password encrypted and never showing it. The password editor has no controller binding, so three
 * controller events carry it. Loading shows a placeholder and caches the stored ciphertext, input
 * checking validates and confirms a new password, and saving writes its ciphertext. Focus handlers
 * clear the editor on entry and restore the placeholder when it is left empty.
 */
using DevExpress.XtraEditors.Repository;
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.SharedData;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    public partial class PersistenceParametersForm : FormBase
	{
		#region  members

		/// <summary>
		/// Ciphertext last loaded or saved; stays empty until a record with a password is loaded.
		/// </summary>
		private string _encryptedPassword = "";

		private const string PlaceholderPassword = "•••••••";
		#endregion

		#region Constructor
		public PersistenceParametersForm()
		{
			InitializeComponent();
		}

		#endregion

		#region Events

		private void dbController_LoadExtraRecordData(DbDataRecord record)
		{
			if (record["USER_PASSWORD"] != DBNull.Value)
			{
				// The editor only ever shows the placeholder; the real value is held in
				// _encryptedPassword.
				edPassword.DbValue = PlaceholderPassword;
				_encryptedPassword = SafeConvert.ToString(record["USER_PASSWORD"]);
			}
		}

		private void dbController_SaveExtraRecordData(DbDataRecord record)
		{
			// Store the new password encrypted
			if (edPassword.Text.Equals(_encryptedPassword) ||
				edPassword.Text.Equals(PlaceholderPassword))
			{
				// The text is unchanged, so the record's password field keeps its loaded value.
				return;
			}

			string s = Encryption.EncryptString(edPassword.Text, null);
			if (!_encryptedPassword.Equals(s))
			{
				// Written only when the result differs from the cached ciphertext.
				record["USER_PASSWORD"] = s;
				_encryptedPassword = s;
			}

		}

		private bool dbController_CheckUserInput()
		{

			if (edPassword.Text.Equals(_encryptedPassword)
				|| edPassword.Text.Equals(PlaceholderPassword))
			{
				// Same test as in saving, so an untouched editor passes without any prompt.
				return true;
			}

			// Validate the new password
			if (string.IsNullOrWhiteSpace(edPassword.Text))
			{
				QUAVORIXMessageBox.Show(this,
					Translation.Trl.T("You can not set an empty password."),
					Translation.Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			else
			{
				// For example, abc123 passes, while abc 123 or pass_1 fails.
				Match m = Regex.Match(edPassword.Text, @"^[a-zA-Z0-9]+$", RegexOptions.IgnoreCase);
				if (!m.Success)
				{
					QUAVORIXMessageBox.Show(this,
						Translation.Trl.T("Password can contain only letters and numbers."),
						Translation.Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
			}

			string s = Encryption.EncryptString(edPassword.Text, null);
			if (!_encryptedPassword.Equals(s))
			{
				// No is the default button, and answering No returns false.
				DialogResult result = QUAVORIXMessageBox.Show(this,
					Translation.Trl.T("You are changing the encrypted password for CouchDb.\nAre you sure you want to proceed ?"),
					Translation.Trl.T("Question"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
				if (result != DialogResult.Yes)
				{
					return false;
				}
			}

			return true;
		}

		private void edPassword_Enter(object sender, EventArgs e)
		{
			// Clears the placeholder so the user types a fresh password.
			edPassword.ResetText();
		}

		private void edPassword_Leave(object sender, EventArgs e)
		{
			if (string.IsNullOrEmpty(edPassword.Text) && !string.IsNullOrEmpty(_encryptedPassword))
			{
				// Only when a password exists; with none stored, an empty editor stays empty.
				edPassword.Text = PlaceholderPassword;
				if (!tabMainParameters.ContainsFocus)
				{
					tabMainParameters.Focus();  // removing focus to make the edit inner text visible
				}
			}
		}

		#endregion

	}
}
