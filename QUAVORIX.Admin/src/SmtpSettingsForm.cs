/*
 * Edits SMTP_SETTINGS records for a primary and a backup mail server through the form's
 * dbController, which binds most editors; the two confirm-password editors are unbound and kept in
 * step here. When a record is assigned, the eye button on all four password editors is disabled
 * and each confirm editor is filled from its password, so a stored password passes the match check
 * unchanged. The first click or key press in either editor of a pair clears both and re-enables
 * their eye buttons, so a new password must be typed twice. Saving is refused while either pair
 * differs.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using DevExpress.XtraEditors.Controls;
using QUAVORIX.Admin.StandardForms;
using DevExpress.Utils.Menu;
using QUAVORIX.Admin.Server;

namespace QUAVORIX.Admin
{
    public partial class SmtpSettingsForm : FormBase
    {
        public SmtpSettingsForm()
        {
            InitializeComponent();
        }

        #region DbController methods

        /// <summary>
        /// Returning false rejects the user input. The primary pair is checked first, so a primary
        /// mismatch hides any backup mismatch until it is fixed. The comparison is ordinal on Text,
        /// so two empty fields match.
        /// </summary>
        private bool dbController_CheckUserInput()
        {
            if (edSMTPPasswordPrimary.Text != edSMTPPasswordPrimaryConfirm.Text)
            {                
                QUAVORIXMessageBox.Show(this, Trl.T("Primary SMTP passwords do not match!"), Trl.T("Error"),
                  MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Focus ends in the confirm editor. Focus alone does not clear a locked field,
                // because only the Click and KeyPress handlers call ClearTextAndUnlockEye.
                edSMTPPasswordPrimary.Focus();
                edSMTPPasswordPrimaryConfirm.Focus();
                return false;
            }

            if (edSMTPPasswordBackup.Text != edSMTPPasswordBackupConfirm.Text)
            {
                QUAVORIXMessageBox.Show(this, Trl.T("Backup SMTP passwords do not match!"), Trl.T("Error"),
                 MessageBoxButtons.OK, MessageBoxIcon.Error);
                edSMTPPasswordBackup.Focus();
                edSMTPPasswordBackupConfirm.Focus();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only the unbound confirm editors are emptied here; the bound password editors are not
        /// touched.
        /// </summary>
        private void dbController_ClearExtraControls()
        {
            edSMTPPasswordPrimaryConfirm.Text = string.Empty;            
            edSMTPPasswordBackupConfirm.Text = string.Empty;            
        }

        /// <summary>
        /// A disabled first button marks a field that still holds the loaded password. Only in that
        /// state is the text erased and the button re-enabled, so later clicks and keys in a field
        /// already being edited keep its text. First throws if the editor has no buttons.
        /// </summary>
        private void ClearTextAndUnlockEye(DbTextEdit dbTextEdit)
        {
            if (!dbTextEdit.Properties.Buttons.First().Enabled)
            {
                dbTextEdit.Text = string.Empty;
                dbTextEdit.Properties.Buttons.First().Enabled = true;
            }
        }
        /// <summary>
        /// Reads the bound password editors' Text, so the copies into the confirm editors are only
        /// correct once those editors hold the record's values. Equal pairs let an unchanged record
        /// pass CheckUserInput.
        /// </summary>
        private void dbController_AssignUnboundedControls(DbDataTable table)
        {
            // Locking the eye buttons keeps a loaded password from being revealed, and the lock is
            // also the flag ClearTextAndUnlockEye tests.
            edSMTPPasswordPrimary.Properties.Buttons.First().Enabled = false;
            edSMTPPasswordPrimaryConfirm.Properties.Buttons.First().Enabled = false;
            edSMTPPasswordBackup.Properties.Buttons.First().Enabled = false;
            edSMTPPasswordBackupConfirm.Properties.Buttons.First().Enabled = false;

            edSMTPPasswordPrimaryConfirm.Text = edSMTPPasswordPrimary.Text;            
            edSMTPPasswordBackupConfirm.Text = edSMTPPasswordBackup.Text;
        }
        #endregion

        /// <summary>
        /// Both editors of a pair are cleared together. Example: after a load, both fields hold the
        /// stored value; a click in either one empties both and unlocks both eyes, and later clicks
        /// change nothing.
        /// </summary>
        private void edSMTPPasswordPrimary_Click(object sender, EventArgs e)
        {
            ClearTextAndUnlockEye(edSMTPPasswordPrimary);
            ClearTextAndUnlockEye(edSMTPPasswordPrimaryConfirm);
        }

        private void edSMTPPasswordPrimary_KeyPress(object sender, KeyPressEventArgs e)
        {
            ClearTextAndUnlockEye(edSMTPPasswordPrimary);
            ClearTextAndUnlockEye(edSMTPPasswordPrimaryConfirm);
        }

        /// <summary>
        /// A PasswordChar of '\0' shows the text unmasked; the editor's MouseUp handler puts the
        /// mask character back.
        /// </summary>
        private void edSMTPPasswordPrimary_ButtonPressed(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
           edSMTPPasswordPrimary.Properties.PasswordChar = '\0';
        }

        private void edSMTPPasswordPrimary_MouseUp(object sender, MouseEventArgs e)
        {
            edSMTPPasswordPrimary.Properties.PasswordChar = '•';
        }

        private void edSMTPPasswordPrimaryConfirm_Click(object sender, EventArgs e)
        {
            ClearTextAndUnlockEye(edSMTPPasswordPrimary);
            ClearTextAndUnlockEye(edSMTPPasswordPrimaryConfirm);
        }

        private void edSMTPPasswordPrimaryConfirm_KeyPress(object sender, KeyPressEventArgs e)
        {
            ClearTextAndUnlockEye(edSMTPPasswordPrimary);
            ClearTextAndUnlockEye(edSMTPPasswordPrimaryConfirm);
        }

        private void edSMTPPasswordPrimaryConfirm_ButtonPressed(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            edSMTPPasswordPrimaryConfirm.Properties.PasswordChar = '\0';
        }

        private void edSMTPPasswordPrimaryConfirm_MouseUp(object sender, MouseEventArgs e)
        {
            edSMTPPasswordPrimaryConfirm.Properties.PasswordChar = '•';
        }
        /// <summary>
        /// The backup handlers repeat the primary ones, and each touches only its own two editors.
        /// </summary>
        private void edSMTPPasswordBackup_Click(object sender, EventArgs e)
        {
           ClearTextAndUnlockEye(edSMTPPasswordBackup);
           ClearTextAndUnlockEye(edSMTPPasswordBackupConfirm);
        }

        private void edSMTPPasswordBackup_KeyPress(object sender, KeyPressEventArgs e)
        {
            ClearTextAndUnlockEye(edSMTPPasswordBackup);
            ClearTextAndUnlockEye(edSMTPPasswordBackupConfirm);
        }

        private void edSMTPPasswordBackup_ButtonPressed(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
                edSMTPPasswordBackup.Properties.PasswordChar = '\0';
        }

        private void edSMTPPasswordBackup_MouseUp(object sender, MouseEventArgs e)
        {
                edSMTPPasswordBackup.Properties.PasswordChar = '•';
        }

        private void edSMTPPasswordBackupConfirm_Click(object sender, EventArgs e)
        {
            ClearTextAndUnlockEye(edSMTPPasswordBackup);
            ClearTextAndUnlockEye(edSMTPPasswordBackupConfirm);
        }

        private void edSMTPPasswordBackupConfirm_KeyPress(object sender, KeyPressEventArgs e)
        {
            ClearTextAndUnlockEye(edSMTPPasswordBackup);
            ClearTextAndUnlockEye(edSMTPPasswordBackupConfirm);
        }

        private void edSMTPPasswordBackupConfirm_ButtonPressed(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            edSMTPPasswordBackupConfirm.Properties.PasswordChar = '\0';
        }

        private void edSMTPPasswordBackupConfirm_MouseUp(object sender, MouseEventArgs e)
        {
            edSMTPPasswordBackupConfirm.Properties.PasswordChar = '•';
        }


    }
}
