/*
 * Validates a point campaign's date ranges when the data controller raises CheckUserInput, which
 * InitializeComponent wires to dbController_CheckUserInput. The first failing check shows a
 * translated error, focuses a start-date editor and returns false; true comes back only if all
 * three pass.
 */
using System;
using System.Windows.Forms;
using System.Data.Common;
using DevExpress.XtraEditors;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.SharedData;
using QUAVORIX.DbHelper;
using QUAVORIX.Admin.Components;
using QUAVORIX.Translation;
using QUAVORIX.Admin.StandardForms;
using DevExpress.XtraPrinting;
using QUAVORIX.Core.Debug;
using DevExpress.XtraReports.UI;

namespace Plugin.PointsManagement.Admin
{
    public partial class PointCampaignsForm : FormBase
    {
        public PointCampaignsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each comparison is strict, so equal dates pass; e.g. usage starting the same moment as
        /// acquisition is accepted.
        /// </summary>
        private bool dbController_CheckUserInput()
        {
            if (edPointAcquisitionTo.DateTime < edPointAcquisitionFrom.DateTime)
            {
                XtraMessageBox.Show(this, Trl.T("Check the acquisition period"), Trl.T("Dates mismatch"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                edPointAcquisitionFrom.Focus();
                return false;
            }
            if (edPointUsageTo.DateTime < edPointUsageFrom.DateTime)
            {
                XtraMessageBox.Show(this, Trl.T("Check the usage period"), Trl.T("Dates mismatch"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                edPointUsageFrom.Focus();
                return false;
            }
            // Usage may not start before acquisition starts; nothing compares the two end dates.
            if (edPointUsageFrom.DateTime < edPointAcquisitionFrom.DateTime)
            {
                XtraMessageBox.Show(this, Trl.T("Check the acquisition and usage period"), Trl.T("Dates mismatch"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                edPointUsageFrom.Focus();
                return false;
            }

            return true;
        }
    }
}
