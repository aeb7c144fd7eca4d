/*
 * Shows the scheduler picked in the form's record list, asks that scheduler over HTTP for its
 * state, and lets the user stop, suspend, resume or reload it, or start a single job. A selection
 * change clears the job grid, queries the state, and then fills a master-detail grid of job sets,
 * where each job carries its latest history row. Loading a record also fills the registered files
 * grid. Every HTTP call goes through RequestSchedulerStatus, which keeps the current request's
 * CancellationTokenSource in a shared field that CancelOnGoingRequests cancels. Scheduler replies
 * 1, 2 and 3 drive the shared _connected state and the buttons through UpdateButtonsForStatus, and
 * deleting a scheduler removes its dependent rows in a background task chain.
 */
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Properties;
using QUAVORIX.DbHelper;
using DevExpress.Utils;
using System.Net;
using System.IO;
using QUAVORIX.SharedData;
using QUAVORIX.Admin.StandardForms.Extensions;
using static QUAVORIX.Admin.Components.Globals;
using DbDataRecord = QUAVORIX.SharedData.DbData.DbDataRecord;
using DbDataTable = QUAVORIX.SharedData.DbData.DbDataTable;
using Trl = QUAVORIX.Translation.Trl;
using QUAVORIX.Core.DataClasses;
using System.Xml;
using System.Threading;
using System.Threading.Tasks;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Controls;
using System.Collections.Generic;
using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities;
using System.Linq;

namespace QUAVORIX.Admin.StandardForms.Scheduler
{
    public class SchedulerJobMonitor : FormBase
    {
        #region enums
        /// <summary>
        /// Last known state of the scheduler. Its integer values (Undefined 0, Connected 1,
        /// NotConnected 2, Suspended 3) are a separate scale from the scheduler's replies (1 up, 2
        /// suspended, 3 down). Only Connected lines up, so (int)SchedulerStatus.Connected is used
        /// where reply 1 is meant.
        /// </summary>
        enum SchedulerStatus
        {
            Undefined,
            Connected,
            NotConnected,
            Suspended
        }
        #endregion
        #region member variables
        /// <summary>
        /// Source for the one HTTP request in flight. RequestSchedulerStatus creates it,
        /// CancelOnGoingRequests cancels it, and it is disposed and set back to null when that
        /// request ends.
        /// </summary>
        private CancellationTokenSource _cancellationToken;
        /// <summary>
        /// Text shown in the status image's tooltip: one of the translated status strings below, or
        /// "status - message" from the last WebException.
        /// </summary>
        private string _currentStatus;
        /// <summary>
        /// Written by CheckSchedulerStatus, UpdateButtonsForStatus and RequestSchedulerStatus.
        /// BtnOn_Click reads it to choose between stopping and resuming, and a job's Start button
        /// is enabled only while it is Connected.
        /// </summary>
        private SchedulerStatus _connected = SchedulerStatus.Undefined;
        private readonly System.ComponentModel.IContainer components = null;
        private DevExpress.XtraTab.XtraTabControl tabControl;
        private DevExpress.XtraTab.XtraTabControl tabSchedulerInfo;
        private DevExpress.XtraTab.XtraTabPage tabContent;
        private DevExpress.XtraTab.XtraTabPage tabSchedulerStatusContent;
        private DevExpress.XtraTab.XtraTabPage tabSchedulerRegisteredContent;
        protected DbTextEdit edDescription;
        protected QUAVORIXLabelControl lblName;
        protected QUAVORIXLabelControl lblPort;
        protected DbTextEdit edPort;
        protected DevExpress.XtraEditors.SimpleButton btnReload;
        protected DevExpress.XtraEditors.SimpleButton btnSuspend;
        protected DevExpress.XtraEditors.SimpleButton btnOnOff;
        private QUAVORIXGridControl grdJobsStatus;
        private QUAVORIXGridControl grdRegisteredContent;
        private GridView vwJobsStatus;
        private GridView vwRegisteredContent;
        protected QUAVORIXLabelControl lblIp;
        protected DbTextEdit edIp;
        protected DevExpress.XtraWaitForm.ProgressPanel progressPanelStatus;
        private PictureBox imgStatus;
        readonly string SuccessStatus = Trl.T("Scheduler is up and running");
        readonly string StoppedStatus = Trl.T("The scheduler is up but it has been stopped");
        readonly string SuspendedStatus = Trl.T("The scheduler is up but it has been suspended");
        readonly string _msgDeleteSheduler = Trl.T("The selected scheduler and all its data will be deleted ! Continue ?");
        ToolTip schedulerStatus = new ToolTip();
        #endregion
        #region constructor
        /// <summary>
        /// The record events are hooked first, then DbController_ClearExtraControls runs once, so
        /// the form opens with empty grids and hidden buttons, status image and progress panel
        /// until a scheduler is chosen.
        /// </summary>
        public SchedulerJobMonitor()
        {
            InitializeComponent();
            progressPanelStatus.Caption = Trl.T("Checking status...");
            dbController.ClearExtraControls += DbController_ClearExtraControls;
            dbController.LoadExtraRecordData += DbController_LoadExtraRecordData;
            vwJobsStatus.RowCellStyle += VwJobs_RowCellStyle;
            DbController_ClearExtraControls();
        }      

        /// <summary>
        /// Empties the registered files grid before refilling it from the loaded record's id. If
        /// the scheduler has no registered files, the grid stays empty.
        /// </summary>
        private void DbController_LoadExtraRecordData(DbDataRecord record)
        {
            vwRegisteredContent.Columns.Clear();
            grdRegisteredContent.ViewCollection.Clear();
            grdRegisteredContent.Invoke(new Action(() => { PopulateRegisteredFile(record["id"]); }));
        }

        /// <summary>
        /// Goes through Invoke on the panel so the change runs on the control's thread, whichever
        /// thread calls it.
        /// </summary>
        private void ShowProgressStatus(bool visible)
        {
            progressPanelStatus.Invoke(new Action(() => { progressPanelStatus.Visible = visible; }));
        }
        /// <summary>
        /// Picks the status icon. Reply codes 2 (suspended) and 3 (down) always show the warning
        /// sign, whatever state is passed. Any other code, such as 0 or 1, shows the icon for the
        /// state, and that icon is null (no image) for Undefined or Suspended.
        /// </summary>
        private void ShowConnectedStatus(SchedulerStatus connected, int status)
        {
            switch (status)
            {
                case 3:
                case 2:
                    {
                        imgStatus.Invoke(new Action(() =>
                        {
                            imgStatus.SuspendLayout();
                            imgStatus.Visible = true;
                            imgStatus.Image = Resources.sign_warning;
                            imgStatus.ResumeLayout();
                        }));

                    }
                    break;
                default:
                     imgStatus.Invoke(new Action(() =>
                        {
                            imgStatus.SuspendLayout();
                            imgStatus.Visible = true;
                            imgStatus.Image = GetImagePerState(connected);
                            imgStatus.ResumeLayout();
                        }));
                    break;
            }
        }
        /// <summary>
        /// Connected maps to the green check and NotConnected to the red cross. Undefined and
        /// Suspended get no image.
        /// </summary>
        private static Bitmap GetImagePerState(SchedulerStatus connected)
        {
            if (connected == SchedulerStatus.Connected)
            {
                return Resources.check_true;
            }
            else if (connected == SchedulerStatus.NotConnected)
            {
                return Resources.check_false;
            }
            return null;
        }        
        /// <summary>
        /// Before a search, hides the buttons, the status image and the progress panel. It always
        /// returns true.
        /// </summary>
        private bool FormSchedulerJobMonitor_BeforeActionSearch()
        {
           ToggleAllButtons(false);
            ToggleStatusImages(false);
            return true;
        }
        private void ClearJobsStatusData()
        {
            vwJobsStatus.Columns.Clear();
            vwJobsStatus.CollapseAllDetails();
            grdJobsStatus.ViewCollection.Clear();
        }
        /// <summary>
        /// Builds the master-detail data for the jobs grid. Job sets of the given scheduler are the
        /// master rows, and latest job results are the detail rows, joined by the "JobDetails"
        /// relation. Every column is made read-only, ID and RESULT are hidden, and STATUS shows
        /// through a lookup. BeginUpdate and EndUpdate hold off repaints while the columns are set
        /// up.
        /// </summary>
        private void PopulateJobSetsStatus(object schedulerId)
        {
            grdJobsStatus.BeginUpdate();
            DataSet dataSet = new DataSet();
            DataTable parentViewData = GetJobData(schedulerId);
            // The detail query is not limited to one scheduler. The relation below shows under
            // each job set only the detail rows whose jobset_id matches.
            DataTable childViewData = GetJobDetailsData();
            // Empty column that the detail view later fills with a Start button editor per job.
            childViewData.Columns.Add("MANUAL_START");
            dataSet.Tables.Add(parentViewData);
            dataSet.Tables.Add(childViewData);
            // These lookups find the tables only if SelectDataTable gives them the names "jobs"
            // and "job_history".
            DataColumn parentColumn = dataSet.Tables["jobs"].Columns["id"];
            DataColumn childColumn = dataSet.Tables["job_history"].Columns["jobset_id"];
            // createConstraints is false, so detail rows with no matching job set, such as those
            // of other schedulers, are allowed in the DataSet without raising a constraint error.
            dataSet.Relations.Add("JobDetails", parentColumn, childColumn, false);
            grdJobsStatus.DataSource = parentViewData;
            grdJobsStatus.ForceInitialize();
            var cols = vwJobsStatus.Columns;
            for (var i = 0; i < cols.Count; i++)
            {
                var col = cols[i];
                col.OptionsColumn.ReadOnly = true;
                col.OptionsColumn.AllowEdit = false;
            }
            vwJobsStatus.Columns["ID"].Visible = false;
            vwJobsStatus.Columns["RESULT"].Visible = false;
            vwJobsStatus.Columns["CODE"].Caption = Trl.T("Code");
            vwJobsStatus.Columns["DESCRIPTION"].Caption = Trl.T("Description");
            vwJobsStatus.Columns["STATUS"].Caption = Trl.T("Status");

            // Shows STATUS 0 as "Not active" and 1 as "Active" by matching the value against
            // JobResult.Status and displaying JobResult.Message.
            RepositoryItemLookUpEdit riCboStatus = new RepositoryItemLookUpEdit();
            riCboStatus.DataSource = new List<JobResult>() { new JobResult(0, Trl.T("Not active")), new JobResult(1, Trl.T("Active")) };
            riCboStatus.NullText = "";
            riCboStatus.ValueMember = "Status";
            riCboStatus.DisplayMember = "Message";
            grdJobsStatus.RepositoryItems.Add(riCboStatus);
            vwJobsStatus.Columns["STATUS"].ColumnEdit = riCboStatus;
            vwJobsStatus.Columns["STATUS"].OptionsColumn.ReadOnly = true;
            vwJobsStatus.Columns["STATUS"].OptionsColumn.AllowEdit = false;

            vwJobsStatus.BestFitColumns();
            grdJobsStatus.EndUpdate();
        }
        /// <summary>
        /// One row per job detail whose module has status 1, carrying only its most recent history
        /// row, ordered by execution descending. The join is inner, so a job with no history row at
        /// all is left out.
        /// </summary>
        private DataTable GetJobDetailsData()
        {
            if (DbProviderType == ProviderType.Postgres)
            {
                return SelectDataTable(@"SELECT job_history.id, job_history.jobset_id, dll.title, jbd.execution, jbd.result_message , jbd.result FROM scheduler_jobset_details job_history INNER JOIN scheduler_dlls dll ON (job_history.dll_id = dll.id) INNER JOIN LATERAL (SELECT execution, result, result_message, job_id FROM scheduler_job_history WHERE job_id = job_history.id ORDER BY execution DESC LIMIT 1) as jbd ON jbd.job_id = job_history.id WHERE dll.status=1");
            }
            else
            {

                // On SqlServer the subquery ends with "fetch first 1 row only". On any other
                // non-Postgres provider it starts with "TOP 1" instead, so each provider gets only
                // one latest row.
                return SelectDataTable(@"SELECT jbd.id, jbd.jobset_id, dll.title, job_history.execution, job_history.result_message , job_history.result FROM scheduler_jobset_details jbd INNER JOIN scheduler_dlls dll ON (jbd.dll_id = dll.id) CROSS APPLY (SELECT " + (DbProviderType == ProviderType.SqlServer ? "" : "TOP 1 ") + @"execution, result, result_message FROM scheduler_job_history WHERE job_id = jbd.id ORDER BY execution DESC " + (DbProviderType == ProviderType.SqlServer ? "fetch first 1 row only" : "") + @") job_history WHERE dll.status=1");
            }
        }
        /// <summary>
        /// One row per job set of the scheduler, with the result of its latest history row. Job
        /// sets that have never run produce no row, because the LATERAL join and CROSS APPLY drop
        /// them.
        /// </summary>
        private DataTable GetJobData(object schedulerId)
        {
            if (DbProviderType == ProviderType.Postgres)
            {
                return SelectDataTable(@"SELECT jobs.id, jobs.code, jobs.description, jobs.status, sjh.result FROM scheduler_jobsets jobs INNER JOIN LATERAL (SELECT execution, result, result_message, jobset_id FROM scheduler_job_history WHERE jobset_id = jobs.id ORDER BY execution DESC LIMIT 1) as sjh ON sjh.jobset_id = jobs.id " +
                $"WHERE scheduler_id = {ToSqlId(schedulerId)}");
            }
            else
            {
                return SelectDataTable(@"SELECT sj.id, sj.code, sj.description, sj.status, jobs.result FROM scheduler_jobsets sj CROSS APPLY (SELECT " + (DbProviderType == ProviderType.SqlServer ? "" : "TOP 1 ") + @"execution, result, result_message FROM scheduler_job_history WHERE jobset_id = sj.id ORDER BY execution DESC " + (DbProviderType == ProviderType.SqlServer ? "fetch first 1 row only" : "") + @") jobs " +
                $"WHERE scheduler_id = {ToSqlId(schedulerId)}");
            }
        }
        /// <summary>
        /// Turns an id into a number literal for the SQL text. For example, "42" becomes 42, while
        /// null or a non-numeric value becomes NULL. A comparison such as scheduler_id = NULL
        /// matches no row, so such an id selects or deletes nothing.
        /// </summary>
        private static string ToSqlId(object value)
        {
            return long.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), out long id) ? id.ToString(CultureInfo.InvariantCulture) : "NULL";
        }
        /// <summary>
        /// The caller clears the view first. When the query returns no rows, the method returns
        /// before touching the grid, so the grid stays empty.
        /// </summary>
        private void PopulateRegisteredFile(object schedulerId)
        {
            DataSet dataSet = new DataSet();

            DataTable registeredContent = GetRegisteredContent(schedulerId);
            if (registeredContent.Rows.Count == 0) { return; }
            grdRegisteredContent.BeginUpdate();
            dataSet.Tables.Add(registeredContent);
            grdRegisteredContent.DataSource = registeredContent;
            grdRegisteredContent.ForceInitialize();

            var cols = vwRegisteredContent.Columns;
            for (var i = 0; i < cols.Count; i++)
            {
                var col = cols[i];
                col.OptionsColumn.ReadOnly = true;
                col.OptionsColumn.AllowEdit = false;
            }         
            vwRegisteredContent.Columns["TITLE"].Caption = Trl.T("Title");
            vwRegisteredContent.Columns["DESCRIPTION"].Caption = Trl.T("Description");
            vwRegisteredContent.Columns["PATH"].Caption = Trl.T("Path");
            vwRegisteredContent.Columns["CLASS"].Caption = Trl.T("Class");
            vwRegisteredContent.Columns["TYPE"].Caption = Trl.T("Type");
            vwRegisteredContent.Columns["VERSION"].Caption = Trl.T("Version");

            vwRegisteredContent.BestFitColumns();
            grdRegisteredContent.EndUpdate();
        }
        private DataTable GetRegisteredContent(object schedulerId)
        {
            // Module type 1 is shown as 'Custom ' and any other type as 'Report'.
            return SelectDataTable("SELECT title, description, path, class, version, CASE WHEN type = 1 THEN 'Custom ' ELSE 'Report' END as type FROM scheduler_dlls " +
                $"WHERE scheduler_id = {ToSqlId(schedulerId)}");
        }
        /// <summary>
        /// Handler for the controller clearing the record: empties both grids and hides the
        /// buttons, status image and progress panel.
        /// </summary>
        private void DbController_ClearExtraControls()
        {
            ClearJobsStatusData();
            vwRegisteredContent.Columns.Clear();
            grdRegisteredContent.ViewCollection.Clear();
            ToggleAllButtons(false);
            ToggleStatusImages(false);
        }
        private void ToggleAllButtons(bool enabled)
        {
            btnOnOff.Visible = enabled;
            btnSuspend.Visible = enabled;
            btnReload.Visible = enabled;
        }
        private void ToggleStatusImages(bool visible)
        {
            progressPanelStatus.Visible = visible;
            imgStatus.Visible = visible;
        }
        /// <summary>
        /// Gets ready for a new state query. It clears the job grid, hides the image and buttons,
        /// cancels any request still running, and shows the progress panel until
        /// CheckSchedulerStatus hides it in its finally block.
        /// </summary>
        private void BeforeCheckingSchedulerStatus()
        {
            ClearJobsStatusData();
            imgStatus.Visible = false;
            ToggleAllButtons(false);
            CancelOnGoingRequests();
            ShowProgressStatus(true);
        }
        /// <summary>
        /// Only cancels; disposing the source and clearing the field is left to the finally blocks
        /// of the request methods.
        /// </summary>
        void CancelOnGoingRequests()
        {
            if (_cancellationToken != null && !_cancellationToken.IsCancellationRequested)
            {
                _cancellationToken.Cancel();
            }
        }
        /// <summary>
        /// The On/Off button toggles between stopping and resuming, and only UpdateButtonsForStatus
        /// shows it, for replies 1 or 2.
        /// </summary>
        private void BtnOn_Click(object sender, EventArgs e)
        {
            // The test is true for every state except Suspended, so Connected, Undefined and
            // NotConnected all take the stop branch, and only Suspended resumes.
            if (_connected == SchedulerStatus.Connected || _connected != SchedulerStatus.Suspended)
            {
                if (QUAVORIXMessageBox.Show( this, Trl.T("Once the scheduler is stopped, it cannot be started again! Continue?"),
                    Trl.T("Warning"), MessageBoxButtons.OKCancel, MessageBoxIcon.Hand) == DialogResult.OK)
                {
                    // ChangeSchedulerStatus is async void and is not awaited, so the buttons and
                    // icon below change to "down" straight away, before the scheduler has replied.
                    ChangeSchedulerStatus(3);
                    UpdateButtonsForStatus(3);
                    ShowConnectedStatus(SchedulerStatus.NotConnected, 3);
                }
            }
            else
            {
                // (int)SchedulerStatus.Connected is 1, the scheduler's "up" code, so this sends
                // changeState 1 and sets the buttons for reply 1.
                ChangeSchedulerStatus((int)SchedulerStatus.Connected);
                UpdateButtonsForStatus((int)SchedulerStatus.Connected);
                ShowConnectedStatus(SchedulerStatus.Connected, (int)SchedulerStatus.Connected);
            }
        }
        /// <summary>
        /// Sends changeState 2 and right away shows the suspended buttons and the warning icon,
        /// without waiting for the reply.
        /// </summary>
        private void BtnSuspend_Click(object sender, EventArgs e)
        {
            ChangeSchedulerStatus(2);
            UpdateButtonsForStatus(2);
            ShowConnectedStatus(SchedulerStatus.Connected, 2);
        }
        /// <summary>
        /// Packs the request settings in the order RequestSchedulerStatus expects: port text, IP
        /// text, the name field's text, then param, request type, HTTP method and message. A null
        /// method leaves the request's default method.
        /// </summary>
        private (string, string, string, string, string, string, string) GetSchedulerSettings(string requestType, string method, string param, string errorMessage)
        {
            return (edPort.Text, edIp.Text, edDescription.Text, param, requestType, method, errorMessage);
        }    
        /// <summary>
        /// Sets up a job set's detail view each time its master row expands. Updates to the grid
        /// are held from BeginUpdate until after the awaited state check, and CancelOnGoingRequests
        /// first stops any request still running.
        /// </summary>
        async void VwJobs_MasterRowExpandedAsync(object sender, CustomMasterRowEventArgs e)
        {
            CancelOnGoingRequests();
            grdJobsStatus.BeginUpdate();
            GridView vwJobDetails = vwJobsStatus.GetDetailView(e.RowHandle, 0) as GridView;
            vwJobDetails.Columns["JOBSET_ID"].Visible = false;
            vwJobDetails.Columns["ID"].Visible = false;
            vwJobDetails.Columns["TITLE"].Caption = Trl.T("Title");
            vwJobDetails.Columns["EXECUTION"].Caption = Trl.T("Last Execution");
            vwJobDetails.Columns["RESULT"].Caption = Trl.T("Result");
            vwJobDetails.Columns["RESULT_MESSAGE"].Caption = Trl.T("Result Message");
            vwJobDetails.Columns["MANUAL_START"].Caption = Trl.T("Manual Start");
            vwJobDetails.Columns["EXECUTION"].DisplayFormat.FormatType = FormatType.DateTime;
            vwJobDetails.Columns["EXECUTION"].DisplayFormat.FormatString = "dd/MM/yyyy HH:mm:ss";
            RepositoryItemLookUpEdit riCboStatus = new RepositoryItemLookUpEdit();
            // Detail RESULT values display as 0 Error, 1 Success and 2 Warning.
            riCboStatus.DataSource = new List<JobResult>() { new JobResult(0, Trl.T("Error")), new JobResult(1, Trl.T("Success")), new JobResult(2, Trl.T("Warning")) };
            riCboStatus.NullText = "";
            riCboStatus.ValueMember = "Status";
            riCboStatus.DisplayMember = "Message";
            grdJobsStatus.RepositoryItems.Add(riCboStatus);
            vwJobDetails.Columns["RESULT"].ColumnEdit = riCboStatus;
            vwJobDetails.Columns["RESULT"].OptionsColumn.ReadOnly = true;
            vwJobDetails.Columns["RESULT"].OptionsColumn.AllowEdit = false;
            var cols = vwJobDetails.Columns;
            for (var i = 0; i < cols.Count; i++)
            {
                var col = cols[i];
                col.OptionsColumn.ReadOnly = true;
                col.OptionsColumn.AllowEdit = false;
            }
            RepositoryItemButtonEdit riBtnStart = new RepositoryItemButtonEdit();
            riBtnStart.Buttons[0].Caption = Trl.T("Start");
            riBtnStart.Buttons[0].Kind = ButtonPredefines.Glyph;

            // The Start button is enabled only if the last known state is Connected and a fresh
            // state query also returns reply 1. When the first test fails, no request is sent.
            bool enabled = _connected == SchedulerStatus.Connected;
            if (enabled) { enabled = await CheckSchedulerStatus() == (int)SchedulerStatus.Connected; };
            riBtnStart.Buttons[0].Enabled = enabled;

            riBtnStart.TextEditStyle = TextEditStyles.DisableTextEditor;
            riBtnStart.ButtonClick += RiBtnStart_ButtonClickAsync;
            grdJobsStatus.RepositoryItems.Add(riBtnStart);
            vwJobDetails.Columns["MANUAL_START"].ColumnEdit = riBtnStart;
            vwJobDetails.Columns["MANUAL_START"].OptionsColumn.ReadOnly = false;
            vwJobDetails.Columns["MANUAL_START"].OptionsColumn.AllowEdit = true;
            vwJobDetails.RowCellStyle += VwJobDetails_RowCellStyle;
            vwJobDetails.DoubleClick += VwJobDetails_DoubleClick;
            vwJobDetails.BestFitColumns();
            grdJobsStatus.EndUpdate();
        }
        /// <summary>
        /// A double-click on a detail row or cell opens the job history dialog for that job's ID.
        /// Clicks elsewhere in the view do nothing.
        /// </summary>
        void VwJobDetails_DoubleClick(object sender, EventArgs e)
        {
            GridView view = sender as GridView;
            DXMouseEventArgs mouseEventArgs = e as DXMouseEventArgs;
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hitInfo = view.CalcHitInfo(mouseEventArgs.Location);
            if (hitInfo.InRow || hitInfo.InRowCell)
            {
                SchedulerJobHistory form = new SchedulerJobHistory(((DataRowView)view.GetRow(hitInfo.RowHandle))["ID"]);
                form.ShowDialog();
            }
        }
        /// <summary>
        /// Colours the focused detail row red in every cell except the focused one when RESULT is 0
        /// (Error). A row whose RESULT text is empty keeps its default style.
        /// </summary>
        void VwJobDetails_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            GridView view = sender as GridView;
            DataRowView rowView = (DataRowView)(view != null ? view.GetRow(e.RowHandle) : null);
            if (rowView?["RESULT"].ToString()?.Length == 0)
            {
                return;
            }
            if (view.FocusedRowHandle == e.RowHandle && !view.FocusedColumn.Equals(e.Column))
            {
                if (Utilities.SafeConvert.ToInt32(rowView["RESULT"]) == 0) 
                {
                    e.Appearance.ForeColor = System.Drawing.Color.Red;
                }
            }
        }
        /// <summary>
        /// Same rule for the master rows, where RESULT is the job set's latest result.
        /// </summary>
        private void VwJobs_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            GridView view = sender as GridView;
            DataRowView rowView = (DataRowView)(view != null ? view.GetRow(e.RowHandle) : null);
            if (rowView?["RESULT"].ToString()?.Length == 0)
            {
                return;
            }
            if (view.FocusedRowHandle == e.RowHandle && !view.FocusedColumn.Equals(e.Column))
            {
                if (SafeConvert.ToInt32(rowView["RESULT"]) == 0)
                {
                    e.Appearance.ForeColor = System.Drawing.Color.Red;
                }
            }
        }
        void VwJobs_MasterRowGetRelatiralvoTorCaption(object sender, MasterRowGetRelationNameEventArgs e)
        {
            e.RelationName = "Jobs";
        }
        /// <summary>
        /// Runs when the selected scheduler changes. After the reset, the state query is awaited,
        /// and only then is the job grid filled for the first selected record. The grid is filled
        /// whatever the state result, even when the scheduler cannot be reached.
        /// </summary>
        async void SchedulerJobMonitor_SelectionChanged()
        {
            BeforeCheckingSchedulerStatus();
            if (dbController.SelectedRecords.RecordCount == 0)
            {
                return;
            }
            await CheckSchedulerStatus();
            ClearJobsStatusData();
            if (dbController.SelectedRecords != null && dbController.SelectedRecords.RecordCount > 0)
            {
                object schedulerId = dbController.SelectedRecords.GetRecord(0)["id"];
                grdJobsStatus.Invoke(new Action(() => { PopulateJobSetsStatus(schedulerId); }));
            }
        }
        /// <summary>
        /// Sends the "state" request and returns the scheduler's reply code. It returns 0 when the
        /// request is cancelled or fails. The icon and progress panel are always updated in the
        /// finally block, whether the call succeeds, fails or is cancelled.
        /// </summary>
        async Task<int> CheckSchedulerStatus()
        {
            var schedulerSettings = GetSchedulerSettings("state", null, null, Trl.T("State of the scheduler could not be retrieved!"));
            var status = 0;
            try
            {
                using (var response = await RequestSchedulerStatus(schedulerSettings))
                {
                    if (response != null)
                    {
                        string status_result;
                        using (var responseStream = response.GetResponseStream())
                        {
                            // The reply must be XML whose text is an integer such as 1. Anything
                            // else makes LoadXml or Convert.ToInt32 throw, and the catch below
                            // handles only WebException.
                            status_result = new StreamReader(responseStream).ReadToEnd();
                        }
                        XmlDocument xmlDoc = new XmlDocument();
                        // With no resolver, the parser does not fetch external entities or DTDs
                        // named in the reply.
                        xmlDoc.XmlResolver = null;
                        xmlDoc.LoadXml(status_result);
                        status = Convert.ToInt32(xmlDoc.InnerText);
                        // Runs before UpdateButtonsForStatus, so the Suspended or NotConnected
                        // state that call sets for replies 2 and 3 stands.
                        _connected = SchedulerStatus.Connected;
                        UpdateButtonsForStatus(status);
                    }
                }
            }
            catch (WebException ex)
            {
                using (ex.Response)
                {
                    // Stores the failure text for the tooltip, for example "ConnectFailure - "
                    // followed by the exception message.
                    _currentStatus = $"{ex.Status} - {ex.Message}";
                    Trace.Log("Status code: " + _currentStatus);
                    // RequestSchedulerStatus's finally block has already cleared the field, so the
                    // state becomes Undefined only when a newer request has set a new source in
                    // the meantime. Otherwise it is NotConnected.
                    _connected = _cancellationToken != null ? SchedulerStatus.Undefined : SchedulerStatus.NotConnected;
                }
            }
            finally
            {
                // A failure or a cancellation leaves status at 0, so the icon follows _connected
                // through the default branch of ShowConnectedStatus.
                ShowConnectedStatus(_connected, status);
                ShowProgressStatus(false);
                _cancellationToken?.Dispose();
                _cancellationToken = null;
            }
            return status;
        }
        /// <summary>
        /// Maps a reply code to buttons, tooltip text and _connected. Reply 1 shows all buttons
        /// with On/Off reading "Off", reply 2 shows them with "On", and reply 3 hides them all. Any
        /// other code, such as 0 or -1, changes nothing. Only the button changes go through Invoke;
        /// the two fields are set on the calling thread.
        /// </summary>
        private void UpdateButtonsForStatus(int status)
        {
            switch (status)
            {
                case 1: //schedueler is up
                    {
                        btnOnOff.Invoke(new Action(() =>
                        {
                            btnSuspend.Visible = true;
                            btnReload.Visible = true;
                            btnOnOff.Visible = true;
                            btnOnOff.Text = Trl.T("Off");
                        }));
                        _currentStatus = SuccessStatus;
                        _connected = SchedulerStatus.Connected;
                        break;
                    }
                case 2://schedueler is suspended
                    {
                        btnOnOff.Invoke(new Action(() =>
                        {
                            btnSuspend.Visible = true;
                            btnReload.Visible = true;
                            btnOnOff.Visible = true;
                            btnOnOff.Text = Trl.T("On");
                        }));
                        _currentStatus = SuspendedStatus;
                        _connected = SchedulerStatus.Suspended;
                        break;
                    }
                case 3: // schedueler is down
                    {
                        btnOnOff.Invoke(new Action(() =>
                        {
                            btnSuspend.Visible = false;
                            btnReload.Visible = false;
                            btnOnOff.Visible = false;
                        }));
                        _currentStatus = StoppedStatus;
                        _connected = SchedulerStatus.NotConnected;
                        break;
                    }
            }
        }
        /// <summary>
        /// Starts the job on the focused row of the focused job set's detail view by POSTing
        /// startJob with the job ID. The reply is not read; a WebException only updates the tooltip
        /// text and the trace log.
        /// </summary>
        async void RiBtnStart_ButtonClickAsync(object sender, ButtonPressedEventArgs e)
        {
            var detailView = vwJobsStatus.GetDetailView(vwJobsStatus.FocusedRowHandle, 0) as GridView;
            // ID is the scheduler_jobset_details id from GetJobDetailsData, which is also the
            // job_id of that job's history rows.
            string param = (detailView.GetRowCellValue(detailView.FocusedRowHandle, "ID")).ToString();
            var schedulerSettings = GetSchedulerSettings("startJob", "POST", param, Trl.T("Start of job failed!"));
            try
            {
                await RequestSchedulerStatus(schedulerSettings);
            }
            catch (WebException ex)
            {
                using (ex.Response)
                {
                    _currentStatus = $"{ex.Status} - {ex.Message}";
                    Trace.Log("Status code: " + _currentStatus);
                    return;
                }
            }
        }
        /// <summary>
        /// Asks the scheduler to reload its configuration. A reply of -1 shows a warning, and any
        /// other number shows an info box. When no response comes back (cancelled), nothing is
        /// shown.
        /// </summary>
        async void BtnReload_Click(object sender, EventArgs e)
        {
            var schedulerSettings = GetSchedulerSettings("reload", null, null, Trl.T("Reload configuration of scheduler failed!"));
            var response = await RequestSchedulerStatus(schedulerSettings);
            if (response != null)
            {
                string reloadcfgStatus = new StreamReader(response.GetResponseStream()).ReadToEnd();
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(reloadcfgStatus);
                if (Convert.ToInt32(xmlDoc.InnerText) == -1)
                {
                    QUAVORIXMessageBox.Show( this, Trl.T("Reload of the configuration failed!"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    QUAVORIXMessageBox.Show( this, Trl.T("Configuration reload finished!"), Trl.T("Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }
        /// <summary>
        /// Collapses all detail rows, which holds Start buttons built for the earlier state, then
        /// POSTs changeState with the code, for example "changeState/…/3" to stop. Callers do not
        /// wait for it to finish.
        /// </summary>
        async void ChangeSchedulerStatus(int status)
        {
            vwJobsStatus.CollapseAllDetails();
            await RequestSchedulerStatus(GetSchedulerSettings("changeState", "POST", status.ToString(), Trl.T("Update status of scheduler failed!")));
        }        
        async Task<WebResponse> RequestSchedulerStatus((string port, string ip, string code, string param, string requestType, string method, string message) schedulerSettings)
        {
            try
            {
                string url = "http://" + schedulerSettings.ip + ":" + schedulerSettings.port + "/" + schedulerSettings.requestType + "/" + QUAVORIX.Admin.Components.Globals.DbAlias;
                if (!string.IsNullOrEmpty(schedulerSettings.param))
                {
                    url += "/" + schedulerSettings.param;
                }
                QUAVORIX.Core.Debug.Trace.Trc("Send request to scheduler: " + url);
                var scheduler = WebRequest.Create(url);
                if (!string.IsNullOrEmpty(schedulerSettings.method))
                {
                    scheduler.Method = schedulerSettings.method;
                    // Bodyless POSTs send a Content-Length of 0.
                    if (schedulerSettings.method.Equals("POST"))
                    {
                        scheduler.ContentLength = 0;
                    }
                }
                // Stored in the shared field so CancelOnGoingRequests can cancel it. A newer
                // request overwrites the field, so only the latest request can be cancelled
                // through it.
                _cancellationToken = new CancellationTokenSource();
                return await scheduler.GetResponseAsync(_cancellationToken.Token);
            }
            catch (OperationCanceledException)
            {
                // A cancelled request is treated as an unknown state and falls through to return
                // null.
                _connected = SchedulerStatus.Undefined;
            }
            catch (AggregateException ex)
            {
                // Drops the cancellations from the aggregate and rethrows the rest flattened. If
                // every inner exception was a cancellation, the method returns null.
                var notTaskCancelled = ex.InnerExceptions.Where(x => !(x is OperationCanceledException)).ToArray();
                if (notTaskCancelled.Length > 0)
                    throw new AggregateException(notTaskCancelled).Flatten();
            }
            catch (WebException ex)
            {
                throw ex;
            }
            finally
            {
                // Runs on success, failure and cancellation alike, so the field is null once this
                // call has ended.
                if (_cancellationToken != null)
                {
                    _cancellationToken.Dispose();
                    _cancellationToken = null;
                }
            }
            return await Task.FromResult<WebResponse>(null);
        }
        /// <summary>
        /// The tooltip shows whatever status text was stored last, so it is empty until a state
        /// query or a failure has set one.
        /// </summary>
        void imgStatus_MouseHover(object sender, EventArgs e)
        {
            schedulerStatus.SetToolTip(imgStatus, _currentStatus);
        }
        /// <summary>
        /// Runs before the controller deletes. It stops state queries and asks for confirmation;
        /// answering No returns false. After Yes, the scheduler id is read before the background
        /// chain starts, and true is returned at once, without waiting for the chain.
        /// </summary>
        bool SchedulerJobMonitor_BeforeActionDelete()
        {
            StopCheckingSchedulerStatus();
            if (QUAVORIXMessageBox.Show(this, Trl.T(_msgDeleteSheduler),
                           Trl.T("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
            {
                return false;
            };
            object schedulerId = dbController.SelectedRecords.GetRecord(0)["id"];
            // The history, the parameter sets (each one together with the jobset details that
            // refer to it), the job sets and then the modules are removed in this order, each
            // continuation running after the previous task, so that history rows go before the
            // jobset details and jobsets they belong to.
            Task.Factory.StartNew(() => 
            {
                    DeleteSchedulerHistory(schedulerId);
            }).ContinueWith(p => { DeleteSchedulerParameters(schedulerId); }).ContinueWith(j => { DeleteSchedulerJobs(schedulerId); }).ContinueWith(d => { DeleteSchedulerDlls(schedulerId); }).ConfigureAwait(true);
            return true;
        }
        /// <summary>
        /// Deletes, for each parameter set of the scheduler, the jobset details that point to it,
        /// then the parameter set itself. It has no await, so it runs to the end before the
        /// continuation that calls it returns, which keeps the chain in order.
        /// </summary>
        async Task DeleteSchedulerParameters(object schedulerId)
        {
            DbDataTable paramSetsData = SelectTable($"SELECT * FROM  scheduler_paramset WHERE scheduler_id={ToSqlId(schedulerId)}");
            for (int i = 0; i < paramSetsData.RecordCount; i++)
            {
                DbDataRecord record = paramSetsData.GetRecord(i);
                DbDataTable jobsetDetailsData = SelectTable($"SELECT * FROM  scheduler_jobset_details WHERE params_id={ToSqlId(record["id"])}");
                for (int j = 0; j < jobsetDetailsData.RecordCount; j++)
                {
                    DeleteRecord(jobsetDetailsData.GetRecord(j));
                }
                DeleteRecord(record);
            }
        }
        /// <summary>
        /// Every delete helper takes the id of the scheduler being deleted, read from the selection
        /// before the delete, so the background helpers do not depend on the selection when they run.
        /// </summary>
        void DeleteSchedulerJobs(object schedulerId)
        {
            // Deletes each job set row of the scheduler one at a time through DeleteRecord. No
            // rows means nothing is deleted.
            DbDataTable jobsetsData = SelectTable($"SELECT * FROM  scheduler_jobsets WHERE scheduler_id={ToSqlId(schedulerId)}");
            for (int i = 0; i < jobsetsData.RecordCount; i++)
            {
                DeleteRecord(jobsetsData.GetRecord(i));
            }
        }
        /// <summary>
        /// Deletes each module row registered for the scheduler one at a time.
        /// </summary>
        void DeleteSchedulerDlls(object schedulerId)
        {
            DbDataTable dllsData = SelectTable($"SELECT * FROM  scheduler_dlls WHERE scheduler_id={ToSqlId(schedulerId)}");
            for (int i = 0; i < dllsData.RecordCount; i++)
            {
                DeleteRecord(dllsData.GetRecord(i));
            }
        }
        /// <summary>
        /// Finds the jobset detail ids that belong to the scheduler's job sets and sends one DELETE
        /// of their history rows per id. With no job sets or details, no statement runs.
        /// </summary>
        void DeleteSchedulerHistory(object schedulerId)
        {
            DataTable jobsetDetailsData = SelectDataTable("SELECT sjd.id FROM scheduler_jobsets sj INNER JOIN scheduler_jobset_details sjd ON sj.id = sjd.jobset_id " +
                $"WHERE scheduler_id = {ToSqlId(schedulerId)}");
            for (int i = 0; i < jobsetDetailsData.Rows.Count; i++)
            {
                string query = $"DELETE FROM scheduler_job_history WHERE job_id = {ToSqlId(jobsetDetailsData.Rows[i]["id"])}";
                Globals.Server.ExecuteSql(DbAlias, query);
            }
        }
        /// <summary>
        /// Like BeforeCheckingSchedulerStatus, but it hides the progress panel and keeps the job
        /// grid as it is.
        /// </summary>
        void StopCheckingSchedulerStatus()
        {
            imgStatus.Visible = false;
            ToggleAllButtons(false);
            CancelOnGoingRequests();
            ShowProgressStatus(false);
        }
        #endregion
        #region designer
        /// <summary>
        /// Frees the designer container's components when disposing, then lets the base form
        /// dispose the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Creates and lays out the controls and wires the event handlers. The controller works on
        /// SCHEDULERS, one record at a time, searching by name, port and IP. The port, IP and name
        /// editors are disabled, bound fields whose text GetSchedulerSettings reads for each HTTP
        /// request.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SchedulerJobMonitor));
            grdJobsStatus = new QUAVORIXGridControl();
            vwJobsStatus = new GridView();
            grdRegisteredContent = new QUAVORIXGridControl();
            vwRegisteredContent = new GridView();
            tabControl = new DevExpress.XtraTab.XtraTabControl();
            tabContent = new DevExpress.XtraTab.XtraTabPage();
            imgStatus = new PictureBox();
            lblIp = new QUAVORIXLabelControl();
            edIp = new DbTextEdit();
            btnReload = new DevExpress.XtraEditors.SimpleButton();
            btnSuspend = new DevExpress.XtraEditors.SimpleButton();
            btnOnOff = new DevExpress.XtraEditors.SimpleButton();
            edDescription = new DbTextEdit();
            lblName = new QUAVORIXLabelControl();
            lblPort = new QUAVORIXLabelControl();
            edPort = new DbTextEdit();
            progressPanelStatus = new DevExpress.XtraWaitForm.ProgressPanel();
            tabSchedulerInfo = new DevExpress.XtraTab.XtraTabControl();
            tabSchedulerStatusContent = new DevExpress.XtraTab.XtraTabPage();
            tabSchedulerRegisteredContent = new DevExpress.XtraTab.XtraTabPage();
            ((System.ComponentModel.ISupportInitialize)pnlControls).BeginInit();
            pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)grdJobsStatus).BeginInit();
            ((System.ComponentModel.ISupportInitialize)vwJobsStatus).BeginInit();
            ((System.ComponentModel.ISupportInitialize)grdRegisteredContent).BeginInit();
            ((System.ComponentModel.ISupportInitialize)vwRegisteredContent).BeginInit();
            ((System.ComponentModel.ISupportInitialize)tabControl).BeginInit();
            tabControl.SuspendLayout();
            tabContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)imgStatus).BeginInit();
            ((System.ComponentModel.ISupportInitialize)edIp.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)edDescription.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)edPort.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)tabSchedulerInfo).BeginInit();
            tabSchedulerInfo.SuspendLayout();
            tabSchedulerStatusContent.SuspendLayout();
            tabSchedulerRegisteredContent.SuspendLayout();
            SuspendLayout();
            // 
            // pnlControls
            // 
            pnlControls.Controls.Add(tabControl);
            pnlControls.Margin = new System.Windows.Forms.Padding(4);
            // 
            // dbController
            // 
            dbController.DbTableName = "SCHEDULERS";
            dbController.MultipleSelection = false;
            dbController.SearchColumnNames = new string[] { "Name", "Port", "IP" };
            dbController.SearchStatement = new string[] { "SELECT id, name, port, ip", "FROM schedulers" };
            // 
            // grdJobsStatus
            // 
            grdJobsStatus.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            grdJobsStatus.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] { gridLevelNode1 });
            grdJobsStatus.Location = new System.Drawing.Point(0, 0);
            grdJobsStatus.MainView = vwJobsStatus;
            grdJobsStatus.Name = "grdJobsStatus";
            grdJobsStatus.Size = new System.Drawing.Size(770, 370);
            grdJobsStatus.TabIndex = 102;
            grdJobsStatus.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { vwJobsStatus });
            // 
            // vwJobsStatus
            // 
            vwJobsStatus.GridControl = grdJobsStatus;
            vwJobsStatus.Name = "vwJobsStatus";
            vwJobsStatus.OptionsBehavior.AllowAddRows = DefaultBoolean.False;
            vwJobsStatus.OptionsBehavior.AllowDeleteRows = DefaultBoolean.False;
            vwJobsStatus.OptionsLayout.Columns.AddNewColumns = false;
            vwJobsStatus.OptionsLayout.Columns.RemoveOldColumns = false;
            vwJobsStatus.OptionsMenu.EnableColumnMenu = false;
            vwJobsStatus.OptionsMenu.EnableFooterMenu = false;
            vwJobsStatus.OptionsMenu.EnableGroupPanelMenu = false;
            vwJobsStatus.OptionsView.ShowGroupPanel = false;
            vwJobsStatus.MasterRowExpanded += VwJobs_MasterRowExpandedAsync;
            // 
            // grdRegisteredContent
            // 
            grdRegisteredContent.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            grdRegisteredContent.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] { gridLevelNode1 });
            grdRegisteredContent.Location = new System.Drawing.Point(0, 0);
            grdRegisteredContent.MainView = vwRegisteredContent;
            grdRegisteredContent.Name = "grdRegisteredContent";
            grdRegisteredContent.Size = new System.Drawing.Size(770, 370);
            grdRegisteredContent.TabIndex = 102;
            grdRegisteredContent.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { vwRegisteredContent });
            // 
            // vwRegisteredContent
            // 
            vwRegisteredContent.GridControl = grdRegisteredContent;
            vwRegisteredContent.Name = "vwRegisteredContent";
            vwRegisteredContent.OptionsBehavior.AllowAddRows = DefaultBoolean.False;
            vwRegisteredContent.OptionsBehavior.AllowDeleteRows = DefaultBoolean.False;
            vwRegisteredContent.OptionsLayout.Columns.AddNewColumns = false;
            vwRegisteredContent.OptionsLayout.Columns.RemoveOldColumns = false;
            vwRegisteredContent.OptionsMenu.EnableColumnMenu = false;
            vwRegisteredContent.OptionsMenu.EnableFooterMenu = false;
            vwRegisteredContent.OptionsMenu.EnableGroupPanelMenu = false;
            vwRegisteredContent.OptionsView.ShowGroupPanel = false;
            // 
            // tabControl
            // 
            tabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tabControl.Location = new System.Drawing.Point(0, 0);
            tabControl.Margin = new System.Windows.Forms.Padding(4);
            tabControl.Name = "tabControl";
            tabControl.SelectedTabPage = tabContent;
            tabControl.Size = new System.Drawing.Size(777, 605);
            tabControl.TabIndex = 0;
            tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { tabContent });
            // 
            // tabContent
            // 
            tabContent.Controls.Add(imgStatus);
            tabContent.Controls.Add(lblIp);
            tabContent.Controls.Add(edIp);
            tabContent.Controls.Add(btnReload);
            tabContent.Controls.Add(btnSuspend);
            tabContent.Controls.Add(btnOnOff);
            tabContent.Controls.Add(edDescription);
            tabContent.Controls.Add(lblName);
            tabContent.Controls.Add(lblPort);
            tabContent.Controls.Add(edPort);
            tabContent.Controls.Add(progressPanelStatus);
            tabContent.Controls.Add(tabSchedulerInfo);
            tabContent.Margin = new System.Windows.Forms.Padding(4);
            tabContent.Name = "tabContent";
            tabContent.Size = new System.Drawing.Size(771, 577);
            tabContent.Text = "Scheduler information";
            // 
            // imgStatus
            // 
            imgStatus.Location = new System.Drawing.Point(483, 59);
            imgStatus.Name = "imgStatus";
            imgStatus.Size = new System.Drawing.Size(32, 32);
            imgStatus.SizeMode = PictureBoxSizeMode.AutoSize;
            imgStatus.TabIndex = 105;
            imgStatus.TabStop = false;
            imgStatus.MouseHover += imgStatus_MouseHover;
            // 
            // lblIp
            // 
            lblIp.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblIp.Appearance.Options.UseBackColor = true;
            lblIp.Appearance.Options.UseTextOptions = true;
            lblIp.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            lblIp.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            lblIp.Appearance.TextOptions.WordWrap = WordWrap.NoWrap;
            lblIp.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblIp.Location = new System.Drawing.Point(299, 19);
            lblIp.Margin = new System.Windows.Forms.Padding(4);
            lblIp.Name = "lblIp";
            lblIp.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblIp.Size = new System.Drawing.Size(33, 32);
            lblIp.TabIndex = 104;
            lblIp.Text = "IP";
            lblIp.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // edIp
            // 
            edIp.DbController = dbController;
            edIp.DbFieldName = "IP";
            edIp.EditType = TextEditEditTypes.String;
            edIp.Enabled = false;
            edIp.LabelControl = lblIp;
            edIp.Location = new System.Drawing.Point(355, 24);
            edIp.Margin = new System.Windows.Forms.Padding(4);
            edIp.Name = "edIp";
            edIp.Properties.Appearance.Options.UseTextOptions = true;
            edIp.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            edIp.Properties.DisplayFormat.FormatType = FormatType.Numeric;
            edIp.Properties.EditFormat.FormatType = FormatType.Numeric;
            edIp.SearchMode = DbSearchMode.Like;
            edIp.Size = new System.Drawing.Size(167, 20);
            edIp.TabIndex = 103;
            // 
            // btnReload
            // 
            btnReload.Anchor = AnchorStyles.None;
            btnReload.Location = new System.Drawing.Point(440, 115);
            btnReload.Name = "btnReload";
            btnReload.Size = new System.Drawing.Size(82, 31);
            btnReload.TabIndex = 101;
            btnReload.Text = "Reload";
            btnReload.Click += BtnReload_Click;
            // 
            // btnSuspend
            // 
            btnSuspend.Anchor = AnchorStyles.None;
            btnSuspend.Location = new System.Drawing.Point(276, 115);
            btnSuspend.Name = "btnSuspend";
            btnSuspend.Size = new System.Drawing.Size(82, 31);
            btnSuspend.TabIndex = 100;
            btnSuspend.Text = "Suspend";
            btnSuspend.Click += BtnSuspend_Click;
            // 
            // btnOnOff
            // 
            btnOnOff.Anchor = AnchorStyles.None;
            btnOnOff.Location = new System.Drawing.Point(104, 115);
            btnOnOff.Name = "btnOnOff";
            btnOnOff.Size = new System.Drawing.Size(82, 31);
            btnOnOff.TabIndex = 99;
            btnOnOff.Text = "On";
            btnOnOff.Click += BtnOn_Click;
            // 
            // edDescription
            // 
            edDescription.DbController = dbController;
            edDescription.DbFieldName = "NAME";
            edDescription.Enabled = false;
            edDescription.EnterMoveNextControl = true;
            edDescription.LabelControl = lblName;
            edDescription.Location = new System.Drawing.Point(104, 64);
            edDescription.Margin = new System.Windows.Forms.Padding(4);
            edDescription.Name = "edDescription";
            edDescription.SearchMode = DbSearchMode.Like;
            edDescription.Size = new System.Drawing.Size(340, 20);
            edDescription.TabIndex = 32;
            // 
            // lblName
            // 
            lblName.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblName.Appearance.Options.UseBackColor = true;
            lblName.Appearance.Options.UseTextOptions = true;
            lblName.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            lblName.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            lblName.Appearance.TextOptions.WordWrap = WordWrap.NoWrap;
            lblName.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblName.Location = new System.Drawing.Point(8, 59);
            lblName.Margin = new System.Windows.Forms.Padding(4);
            lblName.Name = "lblName";
            lblName.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblName.Size = new System.Drawing.Size(78, 32);
            lblName.TabIndex = 34;
            lblName.Text = "Name";
            lblName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblPort
            // 
            lblPort.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblPort.Appearance.Options.UseBackColor = true;
            lblPort.Appearance.Options.UseTextOptions = true;
            lblPort.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            lblPort.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            lblPort.Appearance.TextOptions.WordWrap = WordWrap.NoWrap;
            lblPort.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblPort.Location = new System.Drawing.Point(8, 19);
            lblPort.Margin = new System.Windows.Forms.Padding(4);
            lblPort.Name = "lblPort";
            lblPort.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblPort.Size = new System.Drawing.Size(59, 32);
            lblPort.TabIndex = 33;
            lblPort.Text = "Port";
            lblPort.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // edPort
            // 
            edPort.DbController = dbController;
            edPort.DbFieldName = "PORT";
            edPort.EditType = TextEditEditTypes.Float;
            edPort.Enabled = false;
            edPort.LabelControl = lblPort;
            edPort.Location = new System.Drawing.Point(104, 24);
            edPort.Margin = new System.Windows.Forms.Padding(4);
            edPort.Name = "edPort";
            edPort.Properties.Appearance.Options.UseTextOptions = true;
            edPort.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            edPort.Properties.DisplayFormat.FormatType = FormatType.Numeric;
            edPort.Properties.EditFormat.FormatType = FormatType.Numeric;
            edPort.SearchMode = DbSearchMode.Like;
            edPort.Size = new System.Drawing.Size(144, 20);
            edPort.TabIndex = 30;
            // 
            // progressPanelStatus
            // 
            progressPanelStatus.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            progressPanelStatus.Appearance.BackColor = System.Drawing.Color.Transparent;
            progressPanelStatus.Appearance.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
            progressPanelStatus.Appearance.Options.UseBackColor = true;
            progressPanelStatus.Appearance.Options.UseForeColor = true;
            progressPanelStatus.Appearance.Options.UseImage = true;
            progressPanelStatus.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8F);
            progressPanelStatus.AppearanceCaption.ForeColor = System.Drawing.Color.Black;
            progressPanelStatus.AppearanceCaption.Options.UseFont = true;
            progressPanelStatus.AppearanceCaption.Options.UseForeColor = true;
            progressPanelStatus.AppearanceCaption.Options.UseImage = true;
            progressPanelStatus.BackgroundImageLayout = ImageLayout.Center;
            progressPanelStatus.BarAnimationElementThickness = 2;
            progressPanelStatus.ContentAlignment = ContentAlignment.MiddleCenter;
            progressPanelStatus.Description = "";
            progressPanelStatus.Location = new System.Drawing.Point(544, 17);
            progressPanelStatus.Name = "progressPanelStatus";
            progressPanelStatus.ShowDescription = false;
            progressPanelStatus.Size = new System.Drawing.Size(194, 119);
            progressPanelStatus.TabIndex = 0;
            progressPanelStatus.WaitAnimationType = DevExpress.Utils.Animation.WaitingAnimatorType.Ring;
            // 
            // tabSchedulerInfo
            // 
            tabSchedulerInfo.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tabSchedulerInfo.Location = new System.Drawing.Point(0, 184);
            tabSchedulerInfo.Margin = new System.Windows.Forms.Padding(4);
            tabSchedulerInfo.Name = "tabSchedulerInfo";
            tabSchedulerInfo.SelectedTabPage = tabSchedulerStatusContent;
            tabSchedulerInfo.Size = new System.Drawing.Size(777, 394);
            tabSchedulerInfo.TabIndex = 0;
            tabSchedulerInfo.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { tabSchedulerStatusContent, tabSchedulerRegisteredContent });
            // 
            // tabSchedulerStatusContent
            // 
            tabSchedulerStatusContent.Controls.Add(grdJobsStatus);
            tabSchedulerStatusContent.Margin = new System.Windows.Forms.Padding(4);
            tabSchedulerStatusContent.Name = "tabSchedulerStatusContent";
            tabSchedulerStatusContent.Size = new System.Drawing.Size(771, 366);
            tabSchedulerStatusContent.Text = "Job sets status";
            // 
            // tabSchedulerRegisteredContent
            // 
            tabSchedulerRegisteredContent.Controls.Add(grdRegisteredContent);
            tabSchedulerRegisteredContent.Margin = new System.Windows.Forms.Padding(4);
            tabSchedulerRegisteredContent.Name = "tabSchedulerRegisteredContent";
            tabSchedulerRegisteredContent.Size = new System.Drawing.Size(771, 366);
            tabSchedulerRegisteredContent.Text = "Registered files";
            // 
            // SchedulerJobMonitor
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(974, 601);
            EnableToolbarDelete = true;
            EnableToolbarInsert = false;
            EnableToolbarUndo = false;
            EnableToolbarUpdate = false;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            MenuText = "Monitor";
            Name = "SchedulerJobMonitor";
            RelativeRibbonPageGroupName = "Job Sets";
            RibbonBigButton = true;
            RibbonPageGroupName = "Jobs";
            RibbonPageName = "Scheduler";
            Text = "Monitor";
            BeforeActionSearch += FormSchedulerJobMonitor_BeforeActionSearch;
            SelectionChanged += SchedulerJobMonitor_SelectionChanged;
            dbController.BeforeDelete += SchedulerJobMonitor_BeforeActionDelete;
            ((System.ComponentModel.ISupportInitialize)pnlControls).EndInit();
            pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)grdJobsStatus).EndInit();
            ((System.ComponentModel.ISupportInitialize)vwJobsStatus).EndInit();
            ((System.ComponentModel.ISupportInitialize)grdRegisteredContent).EndInit();
            ((System.ComponentModel.ISupportInitialize)vwRegisteredContent).EndInit();
            ((System.ComponentModel.ISupportInitialize)tabControl).EndInit();
            tabControl.ResumeLayout(false);
            tabContent.ResumeLayout(false);
            tabContent.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)imgStatus).EndInit();
            ((System.ComponentModel.ISupportInitialize)edIp.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)edDescription.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)edPort.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)tabSchedulerInfo).EndInit();
            tabSchedulerInfo.ResumeLayout(false);
            tabSchedulerStatusContent.ResumeLayout(false);
            tabSchedulerRegisteredContent.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion
    }
}
