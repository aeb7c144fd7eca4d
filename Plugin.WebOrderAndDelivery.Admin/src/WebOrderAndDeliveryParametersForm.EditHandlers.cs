/*
 * Holds the setup code and event handlers for the web order and delivery parameters form. The
 * language combo editor is built from the available translation languages and attached to the
 * mapping grid's QUAVORIX_LAN_ID column. One handler turns the forced-approval limit controls on
 * and off. Another handler asks the user before a category change clears the custom attribute
 * records.
 */
namespace Plugin.WebOrderAndDelivery.Admin
{
    #region Imports

    using System;
    using System.Windows.Forms;
    using QUAVORIX.Admin;
    using QUAVORIX.Admin.Components;
    using QUAVORIX.SharedData.DbData;
    using QUAVORIX.Translation;
    using QUAVORIX.Utilities;

    #endregion

    public partial class WebOrderAndDeliveryParametersForm : FormBase
    {
        #region Methods

        void SetupQuavorixCodeComboBox()
        {
            var languages = Trl.GetAvailableLanguages();
            var languageCombo = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            foreach (string key in languages.Keys)
            {
                // Keys of five characters that contain a hyphen are skipped, so "ab-cd" is left
                // out and "ab" is kept. Each item shows the language name and stores the hash of
                // its code as the value.
                if (!(key.Contains("-") && key.Length == 5))
                    languageCombo.Items.Add(languages[key.ToString()], Trl.LanguageCodeToHash(key.ToString()), -1);
            }
            // The editor is added to the grid's repository before it is assigned to the column.
            grdLanguageMapping.RepositoryItems.Add(languageCombo);
            vwLanguageMapping.Columns["QUAVORIX_LAN_ID"].ColumnEdit = languageCombo;
        }

        void ckTableItemsApproval_CheckedChanged(object sender, EventArgs e)
        {
            // The limit controls are enabled only while table item approval is unchecked.
            this.lblMaxItemsForceApprove.Enabled = !this.ckTableItemsApproval.Checked;
            this.dbMaxItemsForceApprove.Enabled = !this.ckTableItemsApproval.Checked;
        }

        void cbCustomAttributesCategories_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            int oldValue = SafeConvert.ToInt32(e.OldValue);
            int newValue = SafeConvert.ToInt32(e.NewValue);
            // When the old value converts to 0, the change goes through with no prompt and no
            // records are deleted.
            if (oldValue == 0)
            {
                return;
            }
            if (oldValue != newValue && ucCustomAttributes.grdCustomAttributes.DataSource.RecordCount > 0)
            {
                if (QUAVORIXMessageBox.Show(Trl.T("Changing the cateogry will delete all the custom attributes already set. Would you like to continue?"),
                    Trl.T("Warning"),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.No)
                {
                    // Cancelling keeps the previous category and the existing records.
                    e.Cancel = true; return;
                }
                foreach (DbDataRecord record in ucCustomAttributes.grdCustomAttributes.DataSource.GetRecords())
                {
                    ucCustomAttributes.grdCustomAttributes.DataSource.DeleteRecord(record);
                }
                // The data source is assigned back to itself after the deletions, so the grid
                // rebinds to the changed records.
                ucCustomAttributes.grdCustomAttributes.DataSource = ucCustomAttributes.grdCustomAttributes.DataSource;
            }

        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // The designer components are disposed only when disposing is true; the base class is
            // called in both cases.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
