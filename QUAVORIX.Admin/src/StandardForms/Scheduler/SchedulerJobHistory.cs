/*
 * Shows the execution log of one job in a read-only grid, newest first, and lets the user purge
 * entries. The job id is stored before the designer controls are built. SetupGrid then queries
 * scheduler_job_history, binds the result, and sets captions, formats and the result lookup on its
 * columns. The delete handler removes rows and calls SetupGrid again to rebind.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.Admin.Components;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin.StandardForms.Scheduler
{
    public partial class SchedulerJobHistory : XtraForm
    {
        private object _jobId;

        public SchedulerJobHistory(object jobId)
        {
            // Stored first because SetupGrid reads it, and SetupGrid in turn needs the controls
            // that InitializeComponent creates.
            _jobId = jobId;
            this.InitializeComponent();
            SetupGrid();
        }

        private void SetupGrid()
        {
            var query = $"SELECT execution, result, result_message FROM scheduler_job_history WHERE job_id = {SafeConvert.ToInt32(_jobId)} ORDER BY execution DESC";

            this.grdHistory.BeginUpdate();
            this.grdHistory.DataSource = Globals.SelectDataTable(query);

            // Every column is locked as well as the view, so no cell can be opened for editing.
            var columns = vwHistory.Columns;
            for (var i = 0; i < columns.Count; i++)
            {
                var col = columns[i];

                col.OptionsColumn.ReadOnly = true;
                col.OptionsColumn.AllowEdit = false;
            }

            // Column lookups use the upper-case names EXECUTION, RESULT and RESULT_MESSAGE, so the
            // bound table must expose them that way or these lines fail.
            vwHistory.Columns["EXECUTION"].Caption = Trl.T("Execution");
            vwHistory.Columns["RESULT"].Caption = Trl.T("Result");
            vwHistory.Columns["RESULT_MESSAGE"].Caption = Trl.T("Result Message");

            vwHistory.Columns["EXECUTION"].DisplayFormat.FormatType = FormatType.DateTime;
            vwHistory.Columns["EXECUTION"].DisplayFormat.FormatString = "dd/MM/yyyy HH:mm:ss";

            // Maps the integer RESULT code to a translated word: 0 shows Error, 1 Success, 2
            // Warning, and a null result shows blank.
            var results = new RepositoryItemLookUpEdit();
            var comboItems = new List<JobResult>();

            comboItems.Add(new JobResult(0, Trl.T("Error")));
            comboItems.Add(new JobResult(1, Trl.T("Success")));
            comboItems.Add(new JobResult(2, Trl.T("Warning")));

            results.DataSource = comboItems;
            results.NullText = "";
            results.ValueMember = "Status";
            results.DisplayMember = "Message";

            this.grdHistory.RepositoryItems.Add(results);
            vwHistory.Columns["RESULT"].ColumnEdit = results;

            vwHistory.BestFitColumns();

            this.grdHistory.EndUpdate();
        }

        private void BtnClose_ItemClick(object sender, ItemClickEventArgs e)
        {
            Close();
        }

        private void BtnDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            var history = Globals.SelectTable($"SELECT * FROM scheduler_job_history WHERE job_id = {SafeConvert.ToInt32(_jobId)} ORDER BY execution DESC");

            for (var i = 1; i < history.RecordCount; i++)
            {
                Globals.DeleteRecord(history.GetRecord(i));
            }

            // Rebinds the grid so the deleted rows disappear from view.
            SetupGrid();
        }

        private void FormSchedulerJobHistory_Load(object sender, EventArgs e)
        {
            Globals.TranslateForm(this);
        }
    }
}
