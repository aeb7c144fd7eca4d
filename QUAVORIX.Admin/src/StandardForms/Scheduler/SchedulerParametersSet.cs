/*
 * Edits scheduler parameter sets. Each set belongs to a scheduler and a job DLL and holds either
 * custom name/value rows (scheduler_ps_values) or one report date-range row
 * (scheduler_report_params), chosen by the DLL's type in scheduler_dlls. Picking a job in
 * lookUpEditJobDll sets _jobType, fills either the custom grid or the report controls, and shows
 * the matching tab. The dbController events drive the record lifecycle: load and update attach the
 * stored helper rows, save and insert write them, and delete removes them first. Before each
 * search the controller switches between listing parameter sets and listing job-set entries that
 * use the chosen DLL; a selection then fills the usage grid.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Properties;
using QUAVORIX.Admin.StandardForms.Extensions;
using QUAVORIX.Admin.StandardForms.Scheduler.Validators;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin.StandardForms.Scheduler
{
    public partial class SchedulerParametersSet : FormBase
    {
        /// <summary>
        /// Set before each search by SwitchDbControllerContext and reset to Params when extra
        /// controls are cleared. Jobs means the search grid lists scheduler_jobset_details rows,
        /// not parameter sets, which changes how clearing and selection behave. An enum field
        /// starts at member 0, so this begins as Params.
        /// </summary>
        private ParamsSearchMode _currentSearchMode;
        /// <summary>
        /// Decides which helper table is loaded, validated, saved and deleted. Only the job lookup
        /// handler assigns it. That handler returns early when the lookup is emptied, so the last
        /// job type stays in effect.
        /// </summary>
        private JobType _jobType = JobType.Undefined;
        /// <summary>
        /// Re-entry guard for VwParams_CellValueChanged. That handler writes the normalised date
        /// back with SetRowCellValue, which raises CellValueChanged again.
        /// </summary>
        private bool lockevent = false;

        private enum ParamsSearchMode
        {
            Params,
            Jobs,
            Undefined
        }
        
        /// <summary>
        /// Translated once, when the form is built, and reused by both validation message boxes.
        /// </summary>
        private readonly string _warningHeader = Trl.T("Warning");
        
        /// <summary>
        /// These handlers are attached after InitializeComponent because dbController and vwParams
        /// must exist first. The remaining controller and form events are wired in
        /// InitializeComponent.
        /// </summary>
        public SchedulerParametersSet()
        {
            
            InitializeComponent();
            dbController.BeforeDelete += new CheckUserInputEvent(DbController_BeforeDelete);
            dbController.ClearExtraControls += new SimpleEvent(DbController_ClearExtraControls);

            vwParams.CellValueChanged += VwParams_CellValueChanged;
            BeforeActionClear += SchedulerParametersSet_BeforeActionClear;
        } 

        /// <summary>
        /// Row shape bound to lookUpEditJobDll. PopulateColumns makes one column per property, and
        /// SchedulerId and TitleId are hidden. TitleId is the ValueMember, so the lookup's
        /// EditValue is a scheduler_dlls id held as a string.
        /// </summary>
        private class Record
        {
            public string Scheduler { get; set; }
            public string SchedulerId { get; set; }
            public string Title { get; set; }
            public string TitleId { get; set; }
        }

        /// <summary>
        /// In Jobs mode the search-grid filter, the selection and the controller are reset here,
        /// and the method returns false. In every other mode it returns true and does nothing.
        /// </summary>
        private bool SchedulerParametersSet_BeforeActionClear()
        {
            if (_currentSearchMode == ParamsSearchMode.Jobs)
            {
                GetSearchGridView().ClearColumnsFilter();
                dbController.SelectedRecords.Clear();
                dbController.Clear();
                return false;
            }
            
            return true;
        }
        
        private void SchedulerParametersSet_Load(object sender, EventArgs e)
        {
            // Fills the fixed report-option combos once, because their items never depend on the
            // record.
            PopulateReportParamsOptions();
        }

        /// <summary>
        /// The second ImageComboBoxItem argument is the integer saved to the select_*, operation_*
        /// and unit_* columns by SaveReportsParametersData and restored by SelectItemById.
        /// Renumbering or reordering items changes what stored rows mean. In the select combos,
        /// index 0 carries value 1 and index 1 carries value 2, so ResetReportParameters' index 1
        /// means value 2, "Scheduled Time".
        /// </summary>
        private void PopulateReportParamsOptions()
        {
            // The first From option is labelled with the opposite end of the range. Selecting it
            // (index 0) disables the From operation, value and unit controls through
            // EnableFromChoice.
            cbSelectFrom.Properties.Items.Add(new ImageComboBoxItem(Trl.T("DateTo"), 1, -1));
            cbSelectFrom.Properties.Items.Add(new ImageComboBoxItem(Trl.T("Scheduled Time"), 2, -1));
            cbSelectTo.Properties.Items.Add(new ImageComboBoxItem(Trl.T("DateFrom"), 1, -1));
            cbSelectTo.Properties.Items.Add(new ImageComboBoxItem(Trl.T("Scheduled Time"), 2, -1));
            
            // Operations 0 to 10. Each list is built separately, so the From and To combos do not
            // share item objects.
            cbOperationFrom.Properties.Items.Add(new ImageComboBoxItem(Trl.T("None"), 0, -1));
            cbOperationFrom.Properties.Items.Add(new ImageComboBoxItem(Trl.T("+"), 1, -1));
            cbOperationFrom.Properties.Items.Add(new ImageComboBoxItem(Trl.T("-"), 2, -1));
            cbOperationFrom.Properties.Items.Add(new ImageComboBoxItem(Trl.T("Current Day"), 3, -1));
            cbOperationFrom.Properties.Items.Add(new ImageComboBoxItem(Trl.T("Yesterday"), 4, -1));
            cbOperationFrom.Properties.Items.Add(new ImageComboBoxItem(Trl.T("Current Week"), 5, -1));
            cbOperationFrom.Properties.Items.Add(new ImageComboBoxItem(Trl.T("Last Week"), 6, -1));
            cbOperationFrom.Properties.Items.Add(new ImageComboBoxItem(Trl.T("First of month"), 7, -1));
            cbOperationFrom.Properties.Items.Add(new ImageComboBoxItem(Trl.T("Last of month"), 8, -1));
            cbOperationFrom.Properties.Items.Add(new ImageComboBoxItem(Trl.T("First of year"), 9, -1));
            cbOperationFrom.Properties.Items.Add(new ImageComboBoxItem(Trl.T("Last of year"), 10, -1));

            cbOperationTo.Properties.Items.Add(new ImageComboBoxItem(Trl.T("None"), 0, -1));
            cbOperationTo.Properties.Items.Add(new ImageComboBoxItem(Trl.T("+"), 1, -1));
            cbOperationTo.Properties.Items.Add(new ImageComboBoxItem(Trl.T("-"), 2, -1));
            cbOperationTo.Properties.Items.Add(new ImageComboBoxItem(Trl.T("Current Day"), 3, -1));
            cbOperationTo.Properties.Items.Add(new ImageComboBoxItem(Trl.T("Yesterday"), 4, -1));
            cbOperationTo.Properties.Items.Add(new ImageComboBoxItem(Trl.T("Current Week"), 5, -1));
            cbOperationTo.Properties.Items.Add(new ImageComboBoxItem(Trl.T("Last Week"), 6, -1));
            cbOperationTo.Properties.Items.Add(new ImageComboBoxItem(Trl.T("First of month"), 7, -1));
            cbOperationTo.Properties.Items.Add(new ImageComboBoxItem(Trl.T("Last of month"), 8, -1));
            cbOperationTo.Properties.Items.Add(new ImageComboBoxItem(Trl.T("First of year"), 9, -1));
            cbOperationTo.Properties.Items.Add(new ImageComboBoxItem(Trl.T("Last of year"), 10, -1));

            // Units 0 to 4. They pair with the three-digit integer value edits from the designer,
            // for example 2 with Week(s).
            cbUnitFrom.Properties.Items.Add(new ImageComboBoxItem(Trl.T("None"), 0, -1));
            cbUnitFrom.Properties.Items.Add(new ImageComboBoxItem(Trl.T("Day(s)"), 1, -1));
            cbUnitFrom.Properties.Items.Add(new ImageComboBoxItem(Trl.T("Week(s)"), 2, -1));
            cbUnitFrom.Properties.Items.Add(new ImageComboBoxItem(Trl.T("Month(s)"), 3, -1));
            cbUnitFrom.Properties.Items.Add(new ImageComboBoxItem(Trl.T("Year(s)"), 4, -1));
            
            cbUnitTo.Properties.Items.Add(new ImageComboBoxItem(Trl.T("None"), 0, -1));
            cbUnitTo.Properties.Items.Add(new ImageComboBoxItem(Trl.T("Day(s)"), 1, -1));
            cbUnitTo.Properties.Items.Add(new ImageComboBoxItem(Trl.T("Week(s)"), 2, -1));
            cbUnitTo.Properties.Items.Add(new ImageComboBoxItem(Trl.T("Month(s)"), 3, -1));
            cbUnitTo.Properties.Items.Add(new ImageComboBoxItem(Trl.T("Year(s)"), 4, -1));
        }

        /// <summary>
        /// Rebuilds the job lookup from GetJobsQuery and copies every field into a Record as a
        /// string, so SelectJob later compares ids as strings. EditValue is set back to null at the
        /// end. Any EditValueChanged raised by that reset returns early in its handler.
        /// </summary>
        private void LoadJobsForScheduler()
        {
            var jobs = GetJobsQuery();
            var list = new List<Record>();
            
            for (int i = 0; i < jobs.Rows.Count; i++)
            {
                list.Add(new Record
                {
                    SchedulerId = jobs.Rows[i]["SchedulerId"].ToString(),
                    Scheduler = jobs.Rows[i]["Scheduler"].ToString(),
                    Title = jobs.Rows[i]["Title"].ToString(),
                    TitleId = jobs.Rows[i]["TitleId"].ToString()
                });
            }
            
            lookUpEditJobDll.Properties.DataSource = list;
            lookUpEditJobDll.Properties.NullText = "";
            lookUpEditJobDll.Properties.DisplayMember = "Title";
            lookUpEditJobDll.Properties.ValueMember = "TitleId";
            // PopulateColumns must run before the columns are hidden, because the columns are
            // found by the Record property names.
            lookUpEditJobDll.Properties.PopulateColumns();
            lookUpEditJobDll.Properties.Columns["SchedulerId"].Visible = false;
            lookUpEditJobDll.Properties.Columns["TitleId"].Visible = false;
            lookUpEditJobDll.EditValue = null;
        }

        /// <summary>
        /// With no scheduler selected (SelectedIndex -1), active DLLs of every scheduler are
        /// listed. Otherwise the list is filtered to cbScheduler's id. The aliases must match the
        /// names read in LoadJobsForScheduler.
        /// </summary>
        private DataTable GetJobsQuery()
        {
            return cbScheduler.SelectedIndex == -1
                ? Globals.SelectDataTable(
                    $@"SELECT s.Id as SchedulerId, s.Name as Scheduler, Title, sd.Id as TitleId FROM scheduler_dlls sd INNER JOIN schedulers s ON sd.scheduler_id=s.id WHERE status=1 ORDER BY s.Id")
                : Globals.SelectDataTable(
                    $@"SELECT s.Id as SchedulerId, s.Name as Scheduler, Title, sd.Id as TitleId FROM scheduler_dlls sd INNER JOIN schedulers s ON sd.scheduler_id=s.id WHERE status=1 " +
                    $@"AND s.Id={cbScheduler.EditValue} " +
                    $@"ORDER BY s.Id");
        }


        /// <summary>
        /// Runs before each search and always lets it proceed. Its only job is to point the
        /// controller at the right table first.
        /// </summary>
        private bool SchedulerParametersSet_BeforeActionSearch()
        {
            SwitchDbControllerContext();
            return true;
        }

        /// <summary>
        /// With no job chosen, the controller searches scheduler_paramset, ckActive and cbScheduler
        /// are bound to STATUS and SCHEDULER_ID again, and the toolbar actions are enabled. With a
        /// job chosen, it searches job-set detail rows for that DLL instead, detaches both controls
        /// from the controller and disables insert, update and delete, since those rows are not
        /// parameter sets.
        /// </summary>
        private void SwitchDbControllerContext()
        {
            if (lookUpEditJobDll.EditValue == null || lookUpEditJobDll.EditValue == string.Empty)
            {
                dbController.DbTableName = "SCHEDULER_PARAMSET";
                dbController.SearchStatement = new string[]
                {
                    "SELECT id, code, description, (Select name from schedulers Where id = scheduler_id) as Scheduler",
                    "FROM scheduler_paramset",
                    "ORDER BY id"
                };
                ckActive.DbController = dbController;
                ckActive.DbFieldName = "STATUS";
                cbScheduler.DbController = dbController;
                cbScheduler.DbFieldName = "SCHEDULER_ID";
                EnableToolbarInsert = true;
                EnableToolbarUpdate = true;
                EnableToolbarDelete = true;
                _currentSearchMode = ParamsSearchMode.Params;
            }
            else
            {
                dbController.DbTableName = "SCHEDULER_JOBSETS";
                // The DLL id is the text before the first hyphen of EditValue; "12" stays "12".
                // The scheduler filter is added only when a scheduler is selected. The first
                // column, sjd.id, is what SelectionChanged reads at index 0.
                dbController.SearchStatement = new string[]
                {
                    "SELECT sjd.id, sj.code, sj.description, s.Name ",
                    "FROM scheduler_jobset_details sjd INNER JOIN scheduler_jobsets sj ON sjd.jobset_id = sj.id",
                    "INNER JOIN schedulers s ON sj.scheduler_id = s.id",
                    "INNER JOIN scheduler_paramset sp on sjd.params_id = sp.id",
                    "WHERE sjd.dll_id = " + lookUpEditJobDll.EditValue.ToString().Split('-')[0] + " " +
                    (cbScheduler.SelectedIndex != -1 ? "AND s.id=" + cbScheduler.EditValue : "")
                };
                ckActive.DbController = null;
                ckActive.DbFieldName = "";
                cbScheduler.DbController = null;
                cbScheduler.DbFieldName = "";
                EnableToolbarInsert = false;
                EnableToolbarUpdate = false;
                EnableToolbarDelete = false;
                _currentSearchMode = ParamsSearchMode.Jobs;
            }
        }

        /// <summary>
        /// In Jobs mode the controller holds no selected record. Instead, the focused search-grid
        /// row's sjd.id loads the detail and job-set fields, fills the header and parameter
        /// controls, and yields params_id. After that, both modes refill the usage grid for one
        /// parameter set id.
        /// </summary>
        private void SchedulerParametersSet_SelectionChanged()
        {
            string paramsSetId = "";
            
            if (dbController.SelectedRecords.RecordCount == 0 && _currentSearchMode == ParamsSearchMode.Jobs)
            {
                var searchGrid = GetSearchGridView();
                var record = (DataRowView)searchGrid.GetRow(searchGrid.FocusedRowHandle);

                if (record != null)
                {
                    var searchGridRowValues = record.Row.ItemArray;
                    
                    // Joins the detail row to its job set so that code, description, scheduler and
                    // status come back with dll_id and params_id in one record.
                    var recordDetails = Globals.SelectRecord("SELECT dll_id,params_id,code,description, scheduler_id, status " +
                                                             "FROM scheduler_jobset_details sjd INNER JOIN scheduler_jobsets sj ON sjd.jobset_id = sj.id " +
                                                             $@"WHERE sjd.id = {searchGridRowValues.GetValue(0)}");

                    paramsSetId = SafeConvert.ToString(recordDetails["PARAMS_ID"]);
                    // PopulateJobInfo must run first. Its SelectJob call changes the lookup's
                    // EditValue, which runs LookUpEditJobDll_EditValueChanged and sets the
                    // _jobType that PopulateParamsInfo branches on.
                    PopulateJobInfo(recordDetails);
                    PopulateParamsInfo(paramsSetId, SafeConvert.ToString(recordDetails["DLL_ID"]));
                }
            }

            // && binds tighter than ||. The method returns when there is no selection in Params
            // mode, or whenever the mode is Undefined.
            if (dbController.SelectedRecords.RecordCount == 0 && _currentSearchMode == ParamsSearchMode.Params || _currentSearchMode == ParamsSearchMode.Undefined)
            {
                return;
            }

            // Covers Jobs mode with no focused row: paramsSetId is still empty, so there is no set
            // to show usage for.
            if (dbController.SelectedRecords.RecordCount == 0 && string.IsNullOrEmpty(paramsSetId))
            {
                return;
            }
            
            ClearParamsUsageView();

            // In Jobs mode the id is params_id from the detail row. In Params mode it is the "id"
            // column of the first selected set.
            paramsSetId = string.IsNullOrEmpty(paramsSetId) ? SafeConvert.ToString(dbController.SelectedRecords.GetRecord(0)["id"]) : paramsSetId;
            
            // Invoke runs the delegate synchronously on the thread that owns the grid.
            grdParamsUsage.Invoke(new System.Action(() => { PopulateParamsUsage(paramsSetId); }));
        }
        
        /// <summary>
        /// Writes the job-set header fields straight into the controls. The scheduler id is set as
        /// an integer and then turned back into a string, for example 3 becomes "3", so that
        /// SelectJob can match Record.SchedulerId.
        /// </summary>
        private void PopulateJobInfo(DbDataRecord selectedJob)
        {
            edCode.Text = selectedJob["CODE"].ToString();
            edDescription.Text = selectedJob["DESCRIPTION"].ToString();
            ckActive.Checked = selectedJob["STATUS"].ToBoolean();
            cbScheduler.EditValue = selectedJob["SCHEDULER_ID"].ToInt32();
            SelectJob(cbScheduler.EditValue.ToString(), SafeConvert.ToString(selectedJob["DLL_ID"]));
        }

        /// <summary>
        /// An empty result returns before binding, leaving the grid as ClearParamsUsageView left
        /// it. ForceInitialize creates the columns so the loop can lock them. Captions are looked
        /// up by the upper-case names JOBSET, JOBTITLE and PARAMSET.
        /// </summary>
        private void PopulateParamsUsage(string paramSetId)
        {
            var paramsData = new DataSet();
            DataTable data = GetParamsUsageQuery(paramSetId);

            if (data.Rows.Count == 0)
            {
                return;
            }

            grdParamsUsage.BeginUpdate();
            paramsData.Tables.Add(data);
            grdParamsUsage.DataSource = data;

            grdParamsUsage.ForceInitialize();

            for (int i = 0; i < vwParamsUsage.Columns.Count; i++)
            {
                var column = vwParamsUsage.Columns[i];
                column.OptionsColumn.ReadOnly = true;
                column.OptionsColumn.AllowEdit = false;
            }


            vwParamsUsage.Columns["JOBSET"].Caption = Trl.T("Job Set");
            vwParamsUsage.Columns["JOBTITLE"].Caption = Trl.T("Job Title");
            vwParamsUsage.Columns["PARAMSET"].Caption = Trl.T("Parameter Set");
            vwParamsUsage.BestFitColumns();
            grdParamsUsage.EndUpdate();
            grdParamsUsage.Refresh();
        }

        private DataTable GetParamsUsageQuery(string paramSetId)
        {
            // The concatenation operator follows the provider: SQL Server uses +, the others use
            // ||. For example, code "A1" and description "Daily" both give "A1 Daily".
            var concat = Globals.DbProviderType == ProviderType.SqlServer ? "+' '+" : "|| ' ' ||";
            return Globals.SelectDataTable(
                                   $"SELECT sj.code{concat}sj.description as Jobset, " +
                                   $"sd.title as JobTitle," +
                                   $"sp.code{concat}sp.description as Paramset " +
                                   $"FROM scheduler_jobset_details sjd INNER JOIN scheduler_dlls sd on sd.id = sjd.dll_id " +
                                   $"INNER JOIN scheduler_jobsets sj on sj.id = sjd.jobset_id " +
                                   $"INNER JOIN scheduler_paramset sp on sp.id = sjd.params_id " +
                                   $"WHERE sjd.params_id = {paramSetId} " +
                                   $"ORDER BY sj.code");
        }

        /// <summary>
        /// Uses the record's DLL_ID when a record is passed, otherwise the lookup's EditValue. The
        /// TYPE column is turned into a JobType by ParseToJobType.
        /// </summary>
        private JobType GetJobType(DbDataRecord record)
        {
            var type = Globals.SelectRecord("SELECT type FROM scheduler_dlls " +
                                            $"WHERE id={(record != null ? record["DLL_ID"] : lookUpEditJobDll.EditValue)}")["TYPE"];

            return type.ParseToJobType();
        }

        /// <summary>
        /// Attaches the set's existing helper rows to the record so the save step can compare
        /// against them. Only the table that matches the current job type is loaded. A record
        /// without a stored ID (a new one has ID 0) is left unchanged.
        /// </summary>
        private void UpdateHelperTables(DbDataRecord record)
        {
            if (!record.FieldPresent("ID") || record.ID <= 0)
            {
                return;
            }

            DbDataTable table;
            if (_jobType == JobType.Custom)
            {
                table = Globals.SelectTable($"SELECT * FROM scheduler_ps_values WHERE paramset_id={record["ID"]}");
            }
            else
            {
                table = Globals.SelectTable($"SELECT * FROM scheduler_report_params WHERE paramset_id={record["ID"]}");
            }

            // The attached table is later found by name through GetTable in the save methods and
            // in ClearPendingParameters.
            record.AddOrReplaceTable(table);
        }

        /// <summary>
        /// Binds the custom grid to the query result and makes every column read-only except VALUE
        /// and OPTIONAL. Both callers' queries must return ID, NAME, VALUE, DESCRIPTION, OPTIONAL,
        /// COMBO_FILL_SQL, LIST_VALUES, MULTI_SELECT and TYPE, or the column lookups fail.
        /// </summary>
        private void SetupCustomJobParameters(string sql)
        {
            var data = Globals.SelectDataTable(sql);

            grdParams.BeginUpdate();

            grdParams.DataSource = data;

            for (int i = 0; i < vwParams.Columns.Count; i++)
            {
                var column = vwParams.Columns[i];
                column.OptionsColumn.ReadOnly = true;
                column.OptionsColumn.AllowEdit = false;
            }

            vwParams.Columns["NAME"].Caption = Trl.T("Name");
            vwParams.Columns["DESCRIPTION"].Caption = Trl.T("Description");
            vwParams.Columns["VALUE"].Caption = Trl.T("Value");
            vwParams.Columns["OPTIONAL"].Caption = Trl.T("Optional");

            vwParams.Columns["ID"].Visible = false;
            vwParams.Columns["COMBO_FILL_SQL"].Visible = false;
            vwParams.Columns["LIST_VALUES"].Visible = false;
            vwParams.Columns["MULTI_SELECT"].Visible = false;
            vwParams.Columns["TYPE"].Visible = false;

            vwParams.Columns["VALUE"].OptionsColumn.ReadOnly = false;
            vwParams.Columns["VALUE"].OptionsColumn.AllowEdit = true;

            var checkBox = new RepositoryItemCheckEdit
            {
                ValueChecked = true,
                ValueUnchecked = false
            };

            grdParams.RepositoryItems.Add(checkBox);
            vwParams.Columns["OPTIONAL"].ColumnEdit = checkBox;
            // OPTIONAL is edited with a true/false checkbox. The save paths skip or delete
            // optional rows left blank, while required rows are saved even when empty.
            vwParams.Columns["OPTIONAL"].OptionsColumn.AllowEdit = true;

            // Unsubscribe, then subscribe, so repeated calls leave exactly one handler attached.
            vwParams.CustomRowCellEdit -= VwParms_CustomRowCellEdit;
            vwParams.CustomRowCellEdit += VwParms_CustomRowCellEdit;

            // Each empty VALUE runs one query for default_value. The default is written only when
            // exactly one non-empty default is found. It goes into the DataTable, so it is shown,
            // validated and saved like a typed value.
            foreach (DataRow dataRow in data.Rows)
            {
                if (String.IsNullOrEmpty(SafeConvert.ToString(dataRow["VALUE"])))
                {
                    sql = $"SELECT default_value FROM scheduler_dll_params WHERE id={dataRow["ID"]}";
                    var defaultValue = Globals.SelectDataTable(sql);

                    if (defaultValue?.Rows.Count == 1)
                    {
                        var value = SafeConvert.ToString(defaultValue.Rows[0]["DEFAULT_VALUE"]);
                        if (!String.IsNullOrEmpty(value))
                            dataRow["VALUE"] = value;
                    }
                }
            }

            // Column widths are fitted after the defaults are written, so they cover the filled
            // values.
            vwParams.BestFitColumns();

            grdParams.EndUpdate();
        }

        /// <summary>
        /// Expects one row per set. SetupReportJobParameters ignores results with zero or several
        /// rows.
        /// </summary>
        private string GetReportParamsQuery(string paramsetId)
        {
            return "SELECT report_params_id, operator_id, select_from, operation_from, value_from, unit_from, select_to, operation_to, value_to, unit_to " +
                   "FROM scheduler_report_params srp " +
                   $"WHERE paramset_id = {paramsetId}";
        }

        /// <summary>
        /// VALUE is a NULL cast, so a newly chosen DLL starts with empty values that
        /// SetupCustomJobParameters fills from defaults. The rows are limited to the chosen DLL and
        /// scheduler.
        /// </summary>
        private string GetCustomJobParametersQuery()
        {
            return @"SELECT sdp.id, sdp.name, CAST(null as VARCHAR(10)) as value, sdp.description, sdp.optional, sdp.combo_fill_sql, sdp.list_values, sdp.multi_select, sdp.type 
                   FROM scheduler_dll_params sdp INNER JOIN scheduler_dlls sd ON sdp.dll_id = sd.id " +
                   $"WHERE dll_id = {lookUpEditJobDll.EditValue} AND scheduler_id = {cbScheduler.EditValue}";
        }

        /// <summary>
        /// Called from AfterInsert once the new set has its ID. One scheduler_ps_values row is
        /// inserted per grid row; ID -1 marks it as new.
        /// </summary>
        private void UpdateCustomParametersData(DbDataRecord record)
        {
            foreach (DataRow dataRow in ((DataTable)grdParams.DataSource).Rows)
            {
                // Optional rows are skipped when blank, when a lookup is left at the -1
                // placeholder, or when a list value is empty. A required row with an empty value
                // is still inserted with "".
                if (dataRow["OPTIONAL"].ToBoolean() && String.IsNullOrEmpty(SafeConvert.ToString(dataRow["VALUE"])))
                    continue;

                if (dataRow["OPTIONAL"].ToBoolean() && (!String.IsNullOrEmpty(SafeConvert.ToString(dataRow["COMBO_FILL_SQL"])) && SafeConvert.ToString(dataRow["VALUE"]).Equals("-1")))
                    continue;

                if (dataRow["OPTIONAL"].ToBoolean() && (!String.IsNullOrEmpty(SafeConvert.ToString(dataRow["LIST_VALUES"])) && String.IsNullOrEmpty(SafeConvert.ToString(dataRow["VALUE"]))))
                    continue;

                var table = new DbDataRecord("scheduler_ps_values");
                table.ID = -1;
                table["PARAMSET_ID"] = record["ID"].ToInt32();
                table["PARAMETER"] = SafeConvert.ToString(dataRow["NAME"]);
                table["VALUE"] = SafeConvert.ToString(dataRow["VALUE"]);
                Globals.InsertRecord(ref table, true);
            }
        }

        /// <summary>
        /// Drops the usage grid's columns and views, so the next data source builds its columns
        /// afresh.
        /// </summary>
        private void ClearParamsUsageView()
        {
            vwParamsUsage.Columns.Clear();
            grdParamsUsage.ViewCollection.Clear();
            grdParamsUsage.Refresh();
        }

        /// <summary>
        /// Finds the Record whose SchedulerId and TitleId equal both strings. With no match, or no
        /// data source, EditValue becomes null and the lookup is emptied; two matches make
        /// SingleOrDefault throw. For example, dllId "" never matches.
        /// </summary>
        private void SelectJob(string schedulerId, string dllId)
        {
            var job = (lookUpEditJobDll.Properties.DataSource as IList)
                ?.Cast<Record>()
                .SingleOrDefault(k => Equals(k.SchedulerId, schedulerId) && Equals(k.TitleId, dllId));

            lookUpEditJobDll.EditValue = job?.TitleId;
            lookUpEditJobDll.SelectedText = job?.Title;
        }

        /// <summary>
        /// Hides both parameter tabs and disables the usage tab until a job is chosen; ToggleTabs
        /// turns them back on. It also resets the search mode and reloads the job list, which
        /// empties the lookup.
        /// </summary>
        private void DbController_ClearExtraControls()
        {
            tabControl.TabPages[0].PageVisible = false;
            tabControl.TabPages[1].PageVisible = false;
            tabControl.TabPages[2].PageEnabled = false;
            cbParameter.Properties.Items.Clear();

            _currentSearchMode = ParamsSearchMode.Params;
            
            ClearParamsUsageView();
            LoadJobsForScheduler();
        }

        private void DbController_LoadExtraRecordData(DbDataRecord record)
        {
            // Attaches the stored helper rows when a record loads, for the later save comparison.
            UpdateHelperTables(record);
        }

        /// <summary>
        /// Reloads the job list first, which empties the lookup, then selects the job from the
        /// first record's scheduler_id and dll_id. With no record it uses cbScheduler's value and
        /// an empty dll id, so nothing matches and the lookup stays empty.
        /// </summary>
        private void DbController_AssignUnboundedControls(DbDataTable table)
        {
            LoadJobsForScheduler();
            
            var recordData = table.RecordCount > 0 ? table.GetRecord(0) : null;

            string schedulerId = recordData != null ? recordData["scheduler_id"].ToString() : cbScheduler.EditValue.ToString();
            string dllId = recordData != null ? recordData["dll_id"].ToString() : "";

            SelectJob(schedulerId, dllId);
            if (recordData != null)
            {
                // Runs only for a loaded record. It relies on _jobType having been set by the
                // lookup change that SelectJob caused.
                PopulateParamsInfo(recordData["ID"].ToString(), dllId);
            }
        }

        /// <summary>
        /// For Custom, the LEFT JOIN lists every parameter the DLL defines, matched to stored
        /// values by name; missing values come back null and are then filled from defaults. For
        /// other types, the report controls are reset and then loaded from the stored row.
        /// </summary>
        private void PopulateParamsInfo(string paramSetId, string dllId)
        {
            if (_jobType == JobType.Custom)
            {
                var sql = @"SELECT sdp.id, sdp.name, spv.value, sdp.description, sdp.optional, sdp.combo_fill_sql, sdp.list_values, sdp.multi_select, sdp.type 
                       FROM scheduler_dll_params sdp LEFT JOIN scheduler_ps_values spv ON spv.paramset_id="
                          + $"{paramSetId} AND sdp.name=spv.parameter WHERE dll_id = {dllId}";

                SetupCustomJobParameters(sql);
                return;
            }

            ResetReportParameters();
            SetupReportJobParameters(GetReportParamsQuery(paramSetId));
        }

        /// <summary>
        /// New sets get their helper rows here, because SaveExtraRecordData skips records without a
        /// positive ID.
        /// </summary>
        private void DbController_AfterInsert(DbDataRecord record)
        {
            if (_jobType == JobType.Custom)
            {
                UpdateCustomParametersData(record);
            }
            else
            {
                SaveReportsParametersData(record);
            }
        }


        /// <summary>
        /// Deletes the helper rows of each selected set before the set itself, using the table
        /// picked by _jobType for all of them. A negative ExecuteSql result shows a warning and
        /// returns false at that set; sets handled earlier in the loop already have their helper
        /// rows deleted.
        /// </summary>
        private bool DbController_BeforeDelete()
        {
            for (int i = 0; i < dbController.SelectedRecords.RecordCount; i++)
            {
                var record = dbController.SelectedRecords.GetRecord(i);
                string query = _jobType == JobType.Custom
                    ? $"DELETE FROM scheduler_ps_values WHERE paramset_id={record["id"]}"
                    : $"DELETE FROM scheduler_report_params WHERE paramset_id={record["id"]}";

                if (Globals.Server.ExecuteSql(Globals.DbAlias, query) < 0)
                {
                    QUAVORIXMessageBox.Show(Trl.T("Cannot delete the current parameter set !"), Trl.T("Warning"),
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Helper rows are saved only when exactly one existing record (one with a stored id; a new
        /// one has id 0) is being saved. New sets are handled in AfterInsert.
        /// </summary>
        private void DbController_SaveExtraRecordData(DbDataRecord record)
        {
            // Copies the lookup's TitleId into DLL_ID on every save, whether the record is new or
            // existing.
            record["DLL_ID"] = lookUpEditJobDll.EditValue;
            
            if (dbController.SelectedRecords.RecordCount == 1 && record.FieldPresent("id") && record.ID > 0)
            {
                // Reloads the helper rows from the database so the save compares against current
                // data rather than what was loaded when the record was opened.
                UpdateHelperTables(record);

                if (_jobType == JobType.Custom)
                {
                    SaveCustomParametersData(record);
                }
                else
                {
                    SaveReportsParametersData(record);
                }
            }
        }
        
        private void DbController_AfterUpdate(DbDataRecord record)
        {
            // Re-attaches the helper rows after an update, the same way a load does.
            DbController_LoadExtraRecordData(record);
        }

        private bool DbController_CheckUserInput()
        {
            // Only Report goes to the report validator. Custom and Undefined both go to the custom
            // validator.
            return _jobType == JobType.Report ? ValidateReportJob() : ValidateCustomJob();
        }

        /// <summary>
        /// The validator receives the chosen DLL id, the label text and the grid's rows. Any
        /// entries mean failure, and the first entry with a non-empty message is shown.
        /// </summary>
        private bool ValidateCustomJob()
        {
            var validationErrors = new CustomJobParamsValidator(lookUpEditJobDll.EditValue, lblDll.Text)
                .HandleValidation((DataTable)grdParams.DataSource);

            if (validationErrors.Count > 0)
            {
                var firstError = validationErrors.First(k => k.Value.Length > 0).Value;
                QUAVORIXMessageBox.Show(this, firstError, _warningHeader, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }
        
        private bool ValidateReportJob()
        {
            // Takes both select combos, then the From and To groups of select, operation, value
            // and unit. It is also handed the custom grid's table.
            var validator = new ReportJobParamsValidator(cbSelectFrom, cbSelectTo);
            validator.SetFromRangeValidator(cbSelectFrom, cbOperationFrom, edValueFrom, cbUnitFrom);
            validator.SetToRangeValidator(cbSelectTo, cbOperationTo, edValueTo, cbUnitTo);

            var validationErrors = validator.HandleValidation((DataTable)grdParams.DataSource);

            if (validationErrors.Count > 0)
            {
                var firstError = validationErrors.First(k => k.Value.Length > 0).Value;
                QUAVORIXMessageBox.Show(this, firstError, _warningHeader, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return false;
            }

            return true;
        }


        /// <summary>
        /// Chooses the VALUE cell editor per row, in priority order: COMBO_FILL_SQL (a checked
        /// combo when multi-select, else a lookup), then LIST_VALUES split on ';', then a date
        /// editor for Date/DateTime, then a numeric mask for Int/List. Any other row keeps the
        /// default editor. Each call runs the SQL again and adds a new repository item.
        /// </summary>
        private void VwParms_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            if (e.Column.FieldName.Equals("VALUE"))
            {
                var view = (DataRowView)vwParams.GetRow(e.RowHandle);

                string comboFillSql = SafeConvert.ToString(view["COMBO_FILL_SQL"]);
                string listValues = SafeConvert.ToString(view["LIST_VALUES"]);
                bool multiSelect = view["MULTI_SELECT"].ToBoolean();
                // When TYPE does not parse, type keeps the enum's zero value.
                Enum.TryParse(SafeConvert.ToString(view["TYPE"]), out ParameterSet.CustomJobParameterType type);

                if (!String.IsNullOrEmpty(comboFillSql))
                {
                    // The SQL must return ID and DESCRIPTION columns, because both editors bind to
                    // those names.
                    var dataTable = Globals.SelectDataTable(comboFillSql);
                    if (multiSelect)
                    {
                        var checkedCombo = new RepositoryItemCheckedComboBoxEdit();

                        checkedCombo.DataSource = dataTable;
                        checkedCombo.ValueMember = "ID";
                        checkedCombo.DisplayMember = "DESCRIPTION";
						
                        grdParams.RepositoryItems.Add(checkedCombo);
                        e.RepositoryItem = checkedCombo;
                    }
                    else
                    {
                        var lookUpEdit = new RepositoryItemLookUpEdit();
                        
                        lookUpEdit.DataSource = dataTable;
                        lookUpEdit.PopulateColumns();
                        lookUpEdit.NullText = "";
                        lookUpEdit.ValueMember = "ID";
                        lookUpEdit.DisplayMember = "DESCRIPTION";
                        lookUpEdit.ShowHeader = false;
                        lookUpEdit.Columns["ID"].Visible = false;

                        // Optional lookups get a blank first row with ID -1. Choosing it stores
                        // "-1", which both save paths treat as no value.
                        if (view["OPTIONAL"].ToBoolean())
                        {
                            var row = dataTable.NewRow();
                            row["ID"] = -1;
                            row["DESCRIPTION"] = "";
                            dataTable.Rows.InsertAt(row, 0);
                        }
						
                        grdParams.RepositoryItems.Add(lookUpEdit);
                        e.RepositoryItem = lookUpEdit;
                    }
                }
                else if (!String.IsNullOrEmpty(listValues))
                {
                    if (multiSelect)
                    {
                        var checkedComboBoxEdit = new RepositoryItemCheckedComboBoxEdit();
                        // "A;B;C" gives three items. SeparatorChar matches, so the checked items
                        // are joined with ';' in the stored value.
                        var values = listValues.Split(';');
                        
                        checkedComboBoxEdit.SeparatorChar = ';';
                        checkedComboBoxEdit.AllowMultiSelect = false;
                        
                        foreach (string value in values)
                        {
                            checkedComboBoxEdit.Items.Add(value);
                        }

                        grdParams.RepositoryItems.Add(checkedComboBoxEdit);
                        e.RepositoryItem = checkedComboBoxEdit;
                    }
                    else
                    {
                        var repositoryItem = new RepositoryItemComboBox();
                        var values = listValues.Split(';');

                        // Optional single lists get an empty first item. Picking it leaves VALUE
                        // empty, which the save paths skip or delete.
                        if (view["OPTIONAL"].ToBoolean())
                        {
                            repositoryItem.Items.Add("");
                        }

                        foreach (string value in values)
                        {
                            repositoryItem.Items.Add(value);
                        }

                        grdParams.RepositoryItems.Add(repositoryItem);
                        e.RepositoryItem = repositoryItem;
                    }
                }

                else if (type == ParameterSet.CustomJobParameterType.Date || type == ParameterSet.CustomJobParameterType.DateTime)
                {
                    var dateEdit = new RepositoryItemDateEdit();
                    grdParams.RepositoryItems.Add(dateEdit);
                    e.RepositoryItem = dateEdit;
                }

                else if (type == ParameterSet.CustomJobParameterType.Int || type == ParameterSet.CustomJobParameterType.List)
                {
                    // Int and List parameters get a numeric mask on a plain text editor.
                    var spinEdit = new RepositoryItemTextEdit();
                    spinEdit.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
                    grdParams.RepositoryItems.Add(spinEdit);
                    e.RepositoryItem = spinEdit;
                }
            }
        }

        /// <summary>
        /// Rewrites Date values as yyyy-MM-dd and DateTime values as yyyy-MM-dd HH:mm:ss, parsing
        /// with DateTime.TryParse. Text that does not parse is left as typed. lockevent is set
        /// around SetRowCellValue so the nested event returns at once.
        /// </summary>
        private void VwParams_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if (lockevent) return;
            if (sender is GridView)
            {
                GridView view = sender as GridView;
                if (view.FocusedColumn.FieldName == "VALUE")
                {
                    var rowView = (DataRowView)vwParams.GetRow(e.RowHandle);
                    Enum.TryParse(SafeConvert.ToString(rowView["TYPE"]), out ParameterSet.CustomJobParameterType type);

                    if (type == ParameterSet.CustomJobParameterType.Date)
                    {
                        lockevent = true;
                        if (DateTime.TryParse(e.Value.ToString(), out DateTime value))
                        {
                            var dateValue = value.ToString("yyyy-MM-dd");
                            view.SetRowCellValue(e.RowHandle, e.Column, dateValue);
                            
                        }
                        lockevent = false;
                    }
                    
                    if (type == ParameterSet.CustomJobParameterType.DateTime)
                    {
                        lockevent = true;
                        if (DateTime.TryParse(e.Value.ToString(), out DateTime value))
                        {
                            var timeValue = value.ToString("yyyy-MM-dd HH:mm:ss");
                            view.SetRowCellValue(e.RowHandle, e.Column, timeValue);
                            
                        }
                        lockevent = false;
                    }
                }
            }
        }
        /// <summary>
        /// Shows the logged-in operator and clears the combos. Setting the select combos to index 1
        /// (value 2) raises their SelectedIndexChanged, which enables and clears the matching
        /// operation, value and unit controls.
        /// </summary>
        private void ResetReportParameters()
        {
            edOperator.Text = $"{Globals.Operator["code"]} {Globals.Operator["description"]}";
            cbParameter.SelectedIndex = -1;
            cbOperationFrom.SelectedIndex = -1;
            cbOperationTo.SelectedIndex = -1;
            cbSelectFrom.SelectedIndex = 1;
            cbSelectTo.SelectedIndex = 1;
            edValueFrom.EditValue = null;
            edValueTo.EditValue = null;

            cbUnitFrom.SelectedIndex = -1;
            cbUnitTo.SelectedIndex = -1;
        }

        /// <summary>
        /// Tab indices follow the designer order: 0 report, 1 custom, 2 usage. Custom shows only
        /// tab 1; any other type shows only tab 0. The usage tab is enabled in both cases.
        /// </summary>
        private void ToggleTabs(JobType jobType)
        {
            if (jobType == JobType.Custom)
            {
                tabControl.TabPages[0].PageVisible = false;
                tabControl.TabPages[1].PageVisible = true;
                tabControl.SelectedTabPage = tabControl.TabPages[1];
            }
            else
            {
                tabControl.TabPages[0].PageVisible = true;
                tabControl.SelectedTabPage = tabControl.TabPages[0];
                tabControl.TabPages[1].PageVisible = false;
            }

            tabControl.TabPages[2].PageEnabled = true;
        }

        /// <summary>
        /// Clears the three controls whether it enables or disables them, so a select change always
        /// throws away the old operation, value and unit.
        /// </summary>
        private void EnableFromChoice(bool enabled)
        {
            cbOperationFrom.SelectedIndex = -1;
            edValueFrom.EditValue = null;
            cbUnitFrom.SelectedIndex = -1;

            cbOperationFrom.Enabled = enabled;
            edValueFrom.Enabled = enabled;
            cbUnitFrom.Enabled = enabled;
        }

        /// <summary>
        /// When a record is selected the job list is left alone, because reloading sets the lookup
        /// back to null.
        /// </summary>
        private void CbScheduler_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (dbController.SelectedRecords.RecordCount == 0)
            {
                LoadJobsForScheduler();
            }
        }

        /// <summary>
        /// An empty value returns early and keeps the previous _jobType and tabs. For Custom, the
        /// DLL's parameter definitions load with empty values. Otherwise the report parameter combo
        /// is refilled and the controls reset; SetupReportJobParameters("") returns at once, since
        /// a fresh choice has no stored row.
        /// </summary>
        private void LookUpEditJobDll_EditValueChanged(object sender, EventArgs e)
        {
            if (lookUpEditJobDll.EditValue == null || lookUpEditJobDll.EditValue == String.Empty)
            {
                return;
            }

            _jobType = GetJobType(null);

            if (_jobType == JobType.Custom)
            {
                var sql = GetCustomJobParametersQuery();
                SetupCustomJobParameters(sql);
            }
            else
            {
                PopulateReportParametersCombo();
                ResetReportParameters();
                SetupReportJobParameters("");
            }

            ToggleTabs(_jobType);
        }

        private void CbSelectFrom_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 disables the From controls. Any other index, including -1, enables them.
            if (cbSelectFrom.SelectedIndex == 0)
            {
                EnableFromChoice(false);
            }
            else
            {
                EnableFromChoice(true);
            }
        }

        private void CbSelectTo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Mirrors the From handler for the To combos.
            if (cbSelectTo.SelectedIndex == 0)
            {
                EnableToChoice(false);
            }
            else
            {
                EnableToChoice(true);
            }
        }

        private void EnableToChoice(bool enabled)
        {
            cbOperationTo.SelectedIndex = -1;
            edValueTo.EditValue = null;
            cbUnitTo.SelectedIndex = -1;

            cbOperationTo.Enabled = enabled;
            edValueTo.Enabled = enabled;
            cbUnitTo.Enabled = enabled;
        }

        /// <summary>
        /// Lists the current operator's report parameters whose report_name equals the title of the
        /// active DLL chosen for the selected scheduler. FillComboBox runs the SQL.
        /// </summary>
        private void PopulateReportParametersCombo()
        {
            cbParameter.ComboFillSql = new string[]
            {
                "SELECT id, description FROM ad_report_parameters "
                + $"WHERE operator_id = {Globals.Operator["id"]} AND report_name = (SELECT title FROM scheduler_dlls "
                + $"WHERE scheduler_id =  {cbScheduler.EditValue} AND id = {lookUpEditJobDll.EditValue} AND status=1)"
            };

            cbParameter.FillComboBox();
        }

        /// <summary>
        /// Needs an SQL string that returns exactly one row. The operator shown is the one stored
        /// on the row, not the current one. Each select combo is set before its operation, value
        /// and unit, because changing the select clears them.
        /// </summary>
        private void SetupReportJobParameters(string sql)
        {
            if (sql.Length == 0)
            {
                return;
            }

            var dataTable = Globals.SelectDataTable(sql);
            if (dataTable.Rows.Count == 0 || dataTable.Rows.Count > 1)
            {
                return;
            }

            var row = dataTable.Rows[0];

            var operatorRecord = Globals.SelectRecord($"SELECT code, description FROM operators "
                                                      + $"WHERE id = {row["operator_id"]}");
            edOperator.Text = $"{operatorRecord["code"]} {operatorRecord["description"]}";

            cbParameter.SelectItemById(row["report_params_id"]);
            cbSelectFrom.SelectItemById(row["select_from"]);
            cbOperationFrom.SelectItemById(row["operation_from"]);
            edValueFrom.EditValue = row["value_from"];
            cbUnitFrom.SelectItemById(row["unit_from"]);
            cbSelectTo.SelectItemById(row["select_to"]);
            cbOperationTo.SelectItemById(row["operation_to"]);
            edValueTo.EditValue = row["value_to"];
            cbUnitTo.SelectItemById(row["unit_to"]);
        }

        private void SaveCustomParametersData(DbDataRecord record)
        {
            // Removes the other job type's attached rows first, then reconciles the custom values.
            ClearPendingParameters(JobType.Custom, record);
            UpdateGridAndSaveParameters(record);
        }

        /// <summary>
        /// Matches grid rows to the attached scheduler_ps_values rows by parameter name. An
        /// existing optional row that is blank, -1 or an empty list value is deleted; any other
        /// existing row has its VALUE updated. A missing row is added with ID -1 unless it is
        /// optional and blank. The changes go into the attached table.
        /// </summary>
        private void UpdateGridAndSaveParameters(DbDataRecord record)
        {
            var arrayTable =  record.GetTable("scheduler_ps_values");
            
            foreach (DataRow dataRow in ((DataTable)grdParams.DataSource).Rows)
            {
                // The table comes from UpdateHelperTables, which the save path calls just before
                // this.
                var paramSetRecord = arrayTable.GetRecordByFieldValue("PARAMETER", dataRow["NAME"]);

                if (paramSetRecord != null)
                {
                    //Delete record
                    if (dataRow["OPTIONAL"].ToBoolean())
                    {
                        if (String.IsNullOrEmpty(SafeConvert.ToString(dataRow["VALUE"])))
                        {
                            arrayTable.DeleteRecord(paramSetRecord);
                        }
                        else if (!String.IsNullOrEmpty(SafeConvert.ToString(dataRow["COMBO_FILL_SQL"])) && SafeConvert.ToString(dataRow["VALUE"]).Equals("-1"))
                        {
                            arrayTable.DeleteRecord(paramSetRecord);
                        }
                        else if (!String.IsNullOrEmpty(SafeConvert.ToString(dataRow["LIST_VALUES"])) && String.IsNullOrEmpty(SafeConvert.ToString(dataRow["VALUE"])))
                        {
                            arrayTable.DeleteRecord(paramSetRecord);
                        }
                        else
                        {
                            //change parameter value
                            paramSetRecord["VALUE"] = SafeConvert.ToString(dataRow["VALUE"]);
                        }
                    }
                    else
                    {
                        //Change parameter value
                        paramSetRecord["VALUE"] = SafeConvert.ToString(dataRow["VALUE"]);
                    }
                }

                else
                {
                    //Insert new value
                    if (dataRow["OPTIONAL"].ToBoolean() && String.IsNullOrEmpty(SafeConvert.ToString(dataRow["VALUE"])))
                        continue;

                    if (dataRow["OPTIONAL"].ToBoolean() && !String.IsNullOrEmpty(SafeConvert.ToString(dataRow["COMBO_FILL_SQL"])) && SafeConvert.ToString(dataRow["VALUE"]).Equals("-1"))
                        continue;

                    if (dataRow["OPTIONAL"].ToBoolean() && !String.IsNullOrEmpty(SafeConvert.ToString(dataRow["LIST_VALUES"])) && String.IsNullOrEmpty(SafeConvert.ToString(dataRow["VALUE"])))
                        continue;

                    paramSetRecord = new DbDataRecord("scheduler_ps_values");
                    paramSetRecord.ID = -1;
                    paramSetRecord["PARAMSET_ID"] = record["ID"];
                    paramSetRecord["PARAMETER"] = SafeConvert.ToString(dataRow["NAME"]);
                    paramSetRecord["VALUE"] = SafeConvert.ToString(dataRow["VALUE"]);

                    arrayTable.AddRecord(paramSetRecord);
                }
            }
        }

        /// <summary>
        /// Keeps one report row per set. When nothing is attached, a new record with ID -1 is
        /// inserted; otherwise the row matching paramset_id is updated. For example, an existing
        /// row with id 17 goes through UpdateRecord, and a new set goes through InsertRecord.
        /// </summary>
        private void SaveReportsParametersData(DbDataRecord record)
        {
            ClearPendingParameters(JobType.Report, record);
            
            var arrayTable = record.GetTable("scheduler_report_params");

            var paramSetReport = arrayTable == null || arrayTable.RecordCount == 0
                ? new DbDataRecord("scheduler_report_params")
                : arrayTable.GetRecordByFieldValue("paramset_id", record["id"]); 
            
            // True only for a record that already carries a positive id. All other cases are
            // treated as new.
            bool saveMode = paramSetReport.FieldPresent("id") && paramSetReport.ID > 0;
            paramSetReport.ID = saveMode ? paramSetReport.ID : -1;

            paramSetReport["paramset_id"] = record["id"];
            paramSetReport["dll_id"] = lookUpEditJobDll.EditValue.ToInt32();
            paramSetReport["report_params_id"] = cbParameter.EditValue.ToInt32();
            paramSetReport["operator_id"] = Globals.Operator.ID;
            paramSetReport["select_from"] = cbSelectFrom.EditValue.ToInt32();
            paramSetReport["operation_from"] = cbOperationFrom.EditValue.ToInt32();
            paramSetReport["value_from"] = edValueFrom.EditValue.ToInt32();
            paramSetReport["unit_from"] = cbUnitFrom.EditValue.ToInt32();
            paramSetReport["select_to"] = cbSelectTo.EditValue.ToInt32();
            paramSetReport["operation_to"] = cbOperationTo.EditValue.ToInt32();
            paramSetReport["value_to"] = edValueTo.EditValue.ToInt32();
            paramSetReport["unit_to"] = cbUnitTo.EditValue.ToInt32();

            if (saveMode)
            {
                Globals.UpdateRecord(ref paramSetReport);
            }
            else
            {
                Globals.InsertRecord(ref paramSetReport, true);
            }
        }

        /// <summary>
        /// Deletes every attached row of the other job type's table: report rows for Custom, custom
        /// value rows for Report. When that table is not attached, i &lt; null is false and the
        /// loop does not run.
        /// </summary>
        private void ClearPendingParameters(JobType job, DbDataRecord record)
        {
            var paramsTable = job == JobType.Custom
                ? record.GetTable("scheduler_report_params")
                : record.GetTable("scheduler_ps_values");

            for (int i = 0; i < paramsTable?.RecordCount; i++)
            {
                Globals.DeleteRecord(paramsTable.GetRecord(i));
            }
        }

        private void ParamsToolTipController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            // The designer assigns this controller only to the two select combos, and the check
            // keeps the tip off any other control.
            if (e.SelectedControl != cbSelectFrom && e.SelectedControl != cbSelectTo)
                return;

            var message = Trl.T("The 'Date From' could depend on the date of the execution of the report (Scheduled Time) or could be equal to 'Date From' respectively 'Date To' values.");
            // Builds a SuperTip with a header, the explanation, three captioned example images, a
            // separator and a note on what Current Day and Current Week mean.
            var ttci = new ToolTipControlInfo(e.SelectedControl, message);
            ttci.SuperTip = new SuperToolTip();

            var header = new ToolTipTitleItem
            {
                Text = Trl.T("Date range settings examples"),
                ImageOptions = { Image = Resources.UserPreferences }
            };
            ttci.SuperTip.Items.Add(header);
            ttci.SuperTip.Items.Add(GetToolTipTextItem(message));
            ttci.SuperTip.Items.Add(GetToolTipTextItem(Trl.T("Example 1 - report contains data from today only:")));
            ttci.SuperTip.Items.Add(GetToolTipImageItem(Resources.sched_report_ex1));
            ttci.SuperTip.Items.Add(GetToolTipTextItem(Trl.T("Example 2 - report contains data from current month:")));
            ttci.SuperTip.Items.Add(GetToolTipImageItem(Resources.sched_report_ex2));
            ttci.SuperTip.Items.Add(GetToolTipTextItem(Trl.T("Example 3 - report contains data from last month:")));
            ttci.SuperTip.Items.Add(GetToolTipImageItem(Resources.sched_report_ex3));
            ttci.SuperTip.Items.AddSeparator();
            ttci.SuperTip.Items.Add(GetToolTipTextItem(Trl.T("Current Day: day of execution \nCurrent Week: Monday of the current week of the execution")));
            e.Info = ttci;
        }

        /// <summary>
        /// Each tip item carries either text or an image, never both.
        /// </summary>
        private ToolTipItem GetToolTipTextItem(string itemText)
        {
            return new ToolTipItem() {Text = itemText};
        }

        private ToolTipItem GetToolTipImageItem(Bitmap img)
        {
            return new ToolTipItem() {Image = img};
        }

        private void SchedulerParametersSet_FillingSearchGrid(GridControl grdSearch, GridView vwSearch)
        {
            // The search grid is sorted by CODE every time it is filled.
            ApplySpecialSortToSearchGrid("CODE");
        }
    }
}
