/*
 * Lets a user push back the points expiry of campaigns whose POINT_USAGE_TO date is already past.
 * The grid reads POINT_CAMPAIGNS through an expired-only filter, and only the date column can be
 * edited. On update, open edits are committed, changed dates are checked against today and
 * confirmed, the table is written, and each changed date is copied into trans_point_campaigns
 * before the grid reloads.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace Plugin.PointsManagement.Admin
{
    public partial class ExpiredCampaignsForm : FormBase
    {
        public ExpiredCampaignsForm()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it needs the grid that call creates.
            InitializeCustomization();
        }

        private void vwExpiredCampaigns_ShowingEditor(object sender, CancelEventArgs e)
        {
            // Cancels the editor in every column except the expiration date, so the other columns
            // stay read-only.
            if (vwExpiredCampaigns.FocusedColumn != vwExpiredCampaigns.Columns["POINT_USAGE_TO"])
            {
                e.Cancel = true;
            }
        }

        private bool ExpiredCampaignsForm_BeforeActionSearch()
        {
            // Loads the rows itself with the expired-only filter set in InitializeCustomization.
            grdExpiredCampaigns.DataSource = grdExpiredCampaigns.SelectData(-1);
            return false;
        }

        private bool ExpiredCampaignsForm_BeforeActionUpdate()
        {
            // Commits the value still in an open cell editor; otherwise the last edit would be
            // missing from the checks below.
            CloseEditors();
            if (!CheckUserInput())
            {
                return false;
            }

            DialogResult saveChanges = QUAVORIXMessageBox.Show(this, Trl.T("Do you want to save the modified validity?"), Trl.T("Expired Campaigns"),
            MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (saveChanges == DialogResult.Cancel)
            {
                return false;
            }
            Globals.UpdateTable(grdExpiredCampaigns.DataSource);
            // Only rows whose expiration date differs from its original value get the follow-up
            // statement.
            foreach (DbDataRecord campaign in grdExpiredCampaigns.DataSource)
            {
                DbDataField field = campaign.GetField("POINT_USAGE_TO");
                DateTime dateAfterEdit = Convert.ToDateTime(field.NewValue);
                DateTime dateBeforeEdit = Convert.ToDateTime(field.OriginalValue);
                if (dateAfterEdit != dateBeforeEdit)
                {
                    UpdateTransPointCampaigns(campaign);
                }
            }
            // Reloads with the expired-only filter, so a campaign moved to today or later drops
            // out of the list.
            grdExpiredCampaigns.DataSource = grdExpiredCampaigns.SelectData(-1);
            return false;
        }

        private void InitializeCustomization()
        {
            // Keeps only campaigns whose usage end date is before today: a date of yesterday is
            // listed, today's is not.
            grdExpiredCampaigns.ExtraFilter = new string[] { string.Format("AND POINT_USAGE_TO < {0}", SqlHelper.TO_DATE(DateTime.Today, false)) };
        }

        private void UpdateTransPointCampaigns(DbDataRecord campaign)
        {
            string statement = string.Format(
                "UPDATE trans_point_campaigns SET points_expiration_date = {1} WHERE point_campaign_id = {0}",
                SafeConvert.ToInt32(campaign["ID"]), SqlHelper.TO_DATE(SafeConvert.ToDate(campaign["POINT_USAGE_TO"], DateTime.Today, null), false)
            );
            Globals.Server.ExecuteSql(Globals.DbAlias, statement);
        }

        private bool CheckUserInput()
        {
            bool result = true;
            int index = 0;
            foreach (DbDataRecord camapign in grdExpiredCampaigns.DataSource)
            {
                DbDataField field = camapign.GetField("POINT_USAGE_TO");
                DateTime dateAfterEdit = Convert.ToDateTime(field.NewValue);
                DateTime dateBeforeEdit = Convert.ToDateTime(field.OriginalValue);
                // Unchanged rows are skipped, so the past dates the filter lists never raise
                // errors on their own.
                if (dateAfterEdit != dateBeforeEdit)
                {
                    // Today itself passes; only a date before today, such as yesterday, is
                    // rejected.
                    if (dateAfterEdit < DateTime.Today)
                    {
                        grdExpiredCampaigns.SetCellError(index, "POINT_USAGE_TO", Trl.T("The expiration date must be in the future."));
                        result = false;
                    }
                }
                // Counts every row, changed or not, so it stays the row position passed to
                // SetCellError.
                index++;
            }
            if (!result)
            {
                QUAVORIXMessageBox.Show(this, Trl.T("The expiration date must be in the future."),
                            Trl.T("Expired Campaigns"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
           
            return result;
        }

        private void CloseEditors()
        {
            vwExpiredCampaigns.CloseEditor();
            vwExpiredCampaigns.UpdateCurrentRow();
        }

    }
}
