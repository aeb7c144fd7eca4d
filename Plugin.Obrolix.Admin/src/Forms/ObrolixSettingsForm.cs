/*
 * Keeps a period stored in seconds in the minutes box, which the designer leaves unbound, so the
 * record handlers move it by hand. Loading reads the seconds, remembers them for undo and shows
 * whole minutes. Undo shows the remembered value again, and saving writes the box back as seconds.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms;
using QUAVORIX.SharedData;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Utilities;
using QUAVORIX.Core.Debug;

namespace Plugin.Obrolix.Admin.Forms
{
    public partial class ObrolixSettingsForm : FormBase
    {
        const string _columnRestoreConnectionPeriod = "restore_connection_period";

        public ObrolixSettingsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stores the box as seconds: 5 minutes becomes 300. A box that does not parse falls back
        /// to 5 minutes and is saved as 300 seconds.
        /// </summary>
        private void DbController_SaveExtraRecordData(DbDataRecord record)
        {
            // Convert minutes to seconds
            record[_columnRestoreConnectionPeriod] = SafeConvert.ToString(((SafeConvert.ToInt32(this.txtServiceUnavailable.Text, 5) * 60)));
        }

        private void DbController_LoadExtraRecordData(DbDataRecord record)
        {
            // The loaded seconds are kept so that undo can show them again without rereading the
            // record.
            _timerCurrentValue = SafeConvert.ToInt32(record[_columnRestoreConnectionPeriod]);
            SetTimerValue(SafeConvert.ToInt32(record[_columnRestoreConnectionPeriod]));
        }

        /// <summary>
        /// Integer division drops leftover seconds: 90 seconds shows as 1 minute, so saving then
        /// writes 60.
        /// </summary>
        private void SetTimerValue(int value)
        {
            //minutes
            txtServiceUnavailable.Text = SafeConvert.ToString(value/60);
        }

        #region UI handling
        /// <summary>
        /// Seconds that undo shows; 300 until a record loads.
        /// </summary>
        private int _timerCurrentValue = 300;

        private void dbController_UndoExtraControls()
        {
            SetTimerValue(_timerCurrentValue);
        }
        #endregion //UI handling
    }
}
