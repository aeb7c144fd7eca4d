/*
 * Edits one scheduler job set: its code, description, active and silence-emails flags and
 * scheduler, plus its detail rows in a grid linked by JOBSET_ID. The grid's combo editors are
 * shared by every row, so they are refilled before each edit with queries built from the selected
 * scheduler and the focused row's job. One edit rule, CanEditCell and ValidateColumn, both locks
 * cells in ShowingEditor and paints them in CustomDrawCell. Before a save, CheckUserInput runs a
 * chain of validators over the grid and marks the cell named by the first message. Clearing the
 * form empties the per-record combo lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms.Scheduler.Validators;
using QUAVORIX.DbHelper;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin.StandardForms.Scheduler
{
    /// <summary>
    /// Derives from FormBase, which supplies dbController and pnlControls, both configured in
    /// InitializeComponent.
    /// </summary>
    public class SchedulerJobSets: FormBase
	{
		public SchedulerJobSets()
		{
			InitializeComponent();
			// vwJobSets is only created inside InitializeComponent, so the grid handlers must be
			// attached after that call.
			vwJobSets.ShowingEditor += VwJobSets_ShowingEditor;
			vwJobSets.CustomDrawCell += VwJobSets_CustomDrawCell;
			vwJobSets.CustomRowCellEdit += VwJobSets_CustomRowCellEdit;
			dbController.ClearExtraControls += DbController_ClearExtraControls;
			dbController.CheckUserInput += DbController_CheckUserInput;
		}

		/// <summary>
		/// When the form is cleared, these per-record lists are emptied so entries from the
		/// previous job set are not offered.
		/// </summary>
		private void DbController_ClearExtraControls()
		{
			ResetJobNameCombo();
			ResetParamSetCombo();
			ResetActionSetCombo();
			ResetComboForColumn("JOB_ID");
		}

		private bool DbController_CheckUserInput()
		{
			// One JobSet built from the scheduler combo is shared by every validator that takes
			// it, so they all check against the same scheduler.
			var schedulerId = new JobSet(cbScheduler.EditValue);

			// Only this head validator is called directly, and the others run through the SetNext
			// links. A new validator takes part only if it is linked into this chain.
			var jobExistsValidator = new JobExistsValidator();
			var jobOfAnotherSchedulerValidator = new JobOfAnotherSchedulerValidator(schedulerId);
			jobExistsValidator.SetNext(jobOfAnotherSchedulerValidator);
			var actionSetValidator = new ActionSetValidator(schedulerId);
			jobOfAnotherSchedulerValidator.SetNext(actionSetValidator);
			var recipientValidator = new RecipientValidator(schedulerId);
			actionSetValidator.SetNext(recipientValidator);
			var timeTableValidator = new TimeTableValidator();
			recipientValidator.SetNext(timeTableValidator);
			var dependsOnJobValidator = new DependsOnJobValidator(schedulerId);
			timeTableValidator.SetNext(dependsOnJobValidator);
			var paramsValidator = new ParamsValidator(schedulerId);
			dependsOnJobValidator.SetNext(paramsValidator);

			// The validators run in the order they are chained above. The first non-empty message
			// stops the save.
			var result = jobExistsValidator.HandleValidation(vwJobSets);
			if (result.Count > 0)
			{
				// The key holds "rowHandle;fieldName", for example "3;ACTION_ID", which marks that
				// cell. An empty key shows the message without marking a cell.
				var errorMessage = result.First(k => k.Value.Length > 0).Value;
				var mapping = result.First(k => k.Value.Length > 0).Key;
				QUAVORIXMessageBox.Show(this, 
											errorMessage,
											_warningHeader, 
											MessageBoxButtons.OK,
											MessageBoxIcon.Warning);
				// Only split when there is a mapping, because an empty key has no second part.
				if (mapping.Length > 0)
				{
					// SetCellError marks the cell at that row handle and field with the same text
					// shown in the message box.
					grdJobs.SetCellError(SafeConvert.ToInt32(mapping.Split(';')[0]), mapping.Split(';')[1], errorMessage);
				}
				// Returning false tells dbController not to save.
				return false;
			}
			return true;
		}

		private void CbScheduler_SelectedIndexChanged(object sender, EventArgs e)
		{
			// A value that converts to 0 means no scheduler is selected, so the job list is left
			// as it is.
			if (SafeConvert.ToInt32(cbScheduler.EditValue) == 0)
			{
				return;
			}
			// A direct cast, so a DLL_ID editor of any other type throws InvalidCastException
			// here.
			var comboJobName = (GridComboBox) vwJobSets.Columns["DLL_ID"].ColumnEdit;
			FillJobsForScheduler(comboJobName);
		}

		private void VwJobSets_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
		{
			if (vwJobSets.GetDataRow(e.RowHandle) == null) 
				return;
			// The combo editors are shared by every row, so they are refilled from the focused
			// row's job before each edit.
			var jobId = vwJobSets.GetFocusedRowCellValue("DLL_ID");
			// With no job on the focused row, no list is refilled and the editors keep their
			// previous items.
			if (JobIdNotSet(jobId))
				return;
			if (e.Column.FieldName == "ACTION_ID")
			{
				// The action list is built from the job's type as worked out for this scheduler,
				// not from the raw DLL_ID value.
				var jobIdType = new JobSet(cbScheduler.EditValue).AsJobType(vwJobSets.GetFocusedRowCellValue("DLL_ID"));
				FillActionSetForJob(jobIdType);
			}
			if (e.Column.FieldName == "JOB_ID")
			{
				var timeTableId = vwJobSets.GetFocusedRowCellValue("TIMETABLE_ID");
				// The "Depends on" list is filled only once the row has a timetable.
				if (timeTableId == null || timeTableId.Equals(DBNull.Value))
					return;
				var comboContinueWith = vwJobSets.Columns["JOB_ID"].ColumnEdit as GridComboBox;
				// The row's own detail ID is passed as the exclusion, so a job cannot be offered
				// as its own prerequisite.
				var jobSetDetailId = (int) vwJobSets.GetFocusedRowCellValue("ID");
				FillContinueWithJobs(comboContinueWith, jobSetDetailId);
			}
			if (e.Column.FieldName == "PARAMS_ID")
				FillParametersForJob(jobId);
		}
		
		private bool JobIdNotSet(object jobId)
		{
			// null covers a missing cell value, and DBNull covers an empty database field.
			return jobId == null || jobId.Equals(DBNull.Value);
		}

		private void VwJobSets_ShowingEditor(object sender, CancelEventArgs e)
		{
			var jobId = vwJobSets.GetFocusedRowCellValue("DLL_ID");
			if(JobIdNotSet(jobId))
				return;
			// The display text is passed so the job_id branch of ValidateColumn can copy it into
			// JOB_ID_LOOKUP.
			e.Cancel = !CanEditItemCell(vwJobSets.FocusedColumn.FieldName, vwJobSets.FocusedRowHandle, vwJobSets.GetRowCellDisplayText(vwJobSets.FocusedRowHandle, vwJobSets.FocusedColumn));
		}
		
		private void VwJobSets_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
		{
			// JOB_ID_LOOKUP is never shaded, because the check below writes to that column.
			if (e.Column.FieldName == "JOB_ID_LOOKUP")
				return;
			
			if (!CanEditItemCell(e.Column.FieldName, e.RowHandle, e.DisplayText))
			{
				// Cells the edit rule rejects are painted over. The same rule cancels the editor
				// in VwJobSets_ShowingEditor, so painted cells and locked cells always match.
				e.Graphics.FillRectangle(Brushes.DarkRed, e.Bounds);
			}
		}

		private bool CanEditItemCell(string columnName, int focusedRowHandle, string displayText)
		{
			// CustomDrawCell passes the row being drawn, so despite the parameter name this handle
			// is not always the focused row.
			var row = vwJobSets.GetDataRow(focusedRowHandle);
			if (row == null)
			{
				// A handle with no data row, such as the new-item row, is treated as editable.
				return true;
			}
			return CanEditCell(columnName, row, displayText);
		}
	
		private bool CanEditCell(string columnName, DataRow row, string displayText)
		{
			// Lower-casing lets the checks below compare against fixed lower-case names, for
			// example "ACTION_ID" becomes "action_id". row["dll_id"] still finds an upper-case
			// column because DataTable column lookup by name ignores case.
			columnName = columnName.ToLower();
										
			// The job name is always editable. Until a job is chosen, every other cell stays
			// editable too.
			if (columnName == "dll_id" || row["dll_id"] is DBNull)
				return true;
					
			return ValidateColumn(columnName, row, displayText);
		}

		private bool ValidateColumn(string columnName, DataRow row, string displayText)
		{
			// A recipient applies only when the row's action set is an email action.
			if (columnName == "recip_group_id")
				return ActionSet.IsEmail(row["action_id"]);
			if (columnName == "job_id")
			{
				// This is a side effect of the edit check. It copies the displayed "Depends on"
				// text into JOB_ID_LOOKUP, and only when the text differs, so repeated repaints do
				// not keep changing the row.
				if (SafeConvert.ToString(row["JOB_ID_LOOKUP"]) != displayText)
					row["JOB_ID_LOOKUP"] = displayText;
				// A prerequisite applies only when the row's timetable is of job type.
				return Timetable.IsJobType(row["timetable_id"]);
			}
			// Columns with no rule of their own, such as TIMETABLE_ID and PARAMS_ID, are editable
			// once a job is set.
			return true;
		}

		private void FillJobsForScheduler(GridComboBox combo)
		{
			// The query depends on the selected scheduler, and FillComboBox reloads the items from
			// it.
			combo.ComboFillSql = new SqlParser(new[] { new JobSet(cbScheduler.EditValue).GetJobsForSchedulerQuery() });
			combo.FillComboBox();
		}

		private void FillContinueWithJobs(GridComboBox comboContinueWith, int excludeJobId)
		{
			// excludeJobId is the detail row's own ID, which the query leaves out.
			comboContinueWith.ComboFillSql = new SqlParser(new[] { new JobSet(cbScheduler.EditValue).GetContinueWithJobsQuery(excludeJobId) });
			comboContinueWith.FillComboBox();
		}

		private void FillParametersForJob(object jobId)
		{
			var combo = (GridComboBox) vwJobSets.Columns["PARAMS_ID"].ColumnEdit;
			combo.ComboFillSql = new SqlParser(new[] { ParameterSet.GetParametersQuery(jobId, cbScheduler.EditValue) });
			combo.FillComboBox();
		}

		private void FillActionSetForJob(JobType jobType)
		{
			var combo = (GridSearchComboBox) vwJobSets.Columns["ACTION_ID"].ColumnEdit;
			combo.ComboFillSql = new SqlParser(new[] { ActionSet.GetActionsQuery(jobType) });
			// The action editor is a GridSearchComboBox, so it loads through LoadPopupData instead
			// of FillComboBox.
			combo.LoadPopupData();
		}

		private void ResetComboForColumn(string columnName)
		{
			var gridComboBox = vwJobSets.Columns[columnName].ColumnEdit as GridSearchComboBox;
			// Because of "as" and "?.", a JOB_ID editor of another type is left as it is instead
			// of throwing.
			gridComboBox?.Clear();
		}
		
		private void ResetJobNameCombo()
		{
			var comboJobName = (GridComboBox) vwJobSets.Columns["DLL_ID"].ColumnEdit;
			// The list stays empty until a scheduler change refills it through
			// FillJobsForScheduler.
			comboJobName.Items.Clear();
		}

		private void ResetParamSetCombo()
		{
			var comboJobName = (GridComboBox) vwJobSets.Columns["PARAMS_ID"].ColumnEdit;
			// Refilled by FillParametersForJob the next time a PARAMS_ID cell is edited.
			comboJobName.Items.Clear();
		}

		private void ResetActionSetCombo()
		{
			var comboActionSet = (GridSearchComboBox) vwJobSets.Columns["ACTION_ID"].ColumnEdit;
			// The design-time lookup for the column is restored before clearing, replacing any
			// job-specific query set by FillActionSetForJob.
			comboActionSet.ComboFillSql = grdJobs.DbColumns["ACTION_ID"].ParsedLookup;
			comboActionSet.Clear();
		}

		/// <summary>
		/// The search list is ordered by code, ascending.
		/// </summary>
		private void SchedulerJobSets_FillingSearchGrid(GridControl grdSearch, GridView vwSearch)
		{
			ApplySpecialSortToSearchGrid("CODE", DbSortMode.Default);
		}
		
		protected override void Dispose(bool disposing)
		{
			// components holds the designer-created components and is disposed only on an explicit
			// Dispose, not from a finalizer.
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private readonly System.ComponentModel.IContainer components;
		/// <summary>
		/// Translated once, when the form instance is created.
		/// </summary>
		private string _warningHeader = Trl.T("Warning");
		private DevExpress.XtraTab.XtraTabControl tabControl;
        private DevExpress.XtraTab.XtraTabPage tabContent;
		protected DbCheckEdit ckActive;
		protected DbTextEdit edDescription;
		protected QUAVORIXLabelControl lblDescription;
		protected QUAVORIXLabelControl lblCode;
		protected DbTextEdit edCode;
		protected QUAVORIXLabelControl lblScheduler;
		protected DbComboBox cbScheduler;
		protected DevExpress.XtraEditors.GroupControl grpServices;
        protected DbGrid grdJobs;
        protected GridView vwJobSets;
		protected DbCheckEdit ckSilenceEmails;

		/// <summary>
		/// Sets the header table SCHEDULER_JOBSETS and the detail table SCHEDULER_JOBSET_DETAILS,
		/// which is joined on JOBSET_ID. The ACTION_ID and JOB_ID lookups given here are replaced
		/// at edit time by the Fill methods, and ResetActionSetCombo restores the ACTION_ID one.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(SchedulerJobSets));
			this.tabControl = new DevExpress.XtraTab.XtraTabControl();
			this.tabContent = new DevExpress.XtraTab.XtraTabPage();
			this.ckSilenceEmails = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.grpServices = new DevExpress.XtraEditors.GroupControl();
			this.grdJobs = new QUAVORIX.Admin.Components.DbGrid();
			this.vwJobSets = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.cbScheduler = new QUAVORIX.Admin.Components.DbComboBox();
			this.lblScheduler = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.ckActive = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.edDescription = new QUAVORIX.Admin.Components.DbTextEdit();
			this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
			((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
			this.pnlControls.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
			this.tabControl.SuspendLayout();
			this.tabContent.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ckSilenceEmails.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grpServices)).BeginInit();
			this.grpServices.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdJobs)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.vwJobSets)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbScheduler.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ckActive.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlControls
			// 
			this.pnlControls.Controls.Add(this.tabControl);
			this.pnlControls.Location = new System.Drawing.Point(235, 0);
			this.pnlControls.Size = new System.Drawing.Size(659, 572);
			// 
			// dbController
			// 
			this.dbController.DbTableName = "SCHEDULER_JOBSETS";
			this.dbController.MultipleSelection = false;
			this.dbController.SearchColumnNames = new[] {
        "Code",
        "Description"};
			this.dbController.SearchStatement = new[] {
        "SELECT id, code, description",
        "FROM SCHEDULER_JOBSETS",
        "ORDER BY code"};
			// 
			// tabControl
			// 
			this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl.Location = new System.Drawing.Point(0, 0);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedTabPage = this.tabContent;
			this.tabControl.Size = new System.Drawing.Size(659, 575);
			this.tabControl.TabIndex = 0;
			this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabContent});
			// 
			// tabContent
			// 
			this.tabContent.Controls.Add(this.ckSilenceEmails);
			this.tabContent.Controls.Add(this.grpServices);
			this.tabContent.Controls.Add(this.cbScheduler);
			this.tabContent.Controls.Add(this.lblScheduler);
			this.tabContent.Controls.Add(this.ckActive);
			this.tabContent.Controls.Add(this.edDescription);
			this.tabContent.Controls.Add(this.lblDescription);
			this.tabContent.Controls.Add(this.lblCode);
			this.tabContent.Controls.Add(this.edCode);
			this.tabContent.Name = "tabContent";
			this.tabContent.Size = new System.Drawing.Size(653, 547);
			this.tabContent.Text = "Content";
			// 
			// ckSilenceEmails
			// 
			this.ckSilenceEmails.DbController = this.dbController;
			this.ckSilenceEmails.DbFieldName = "SILENCE_EMAILS";
			this.ckSilenceEmails.Location = new System.Drawing.Point(424, 19);
			this.ckSilenceEmails.Name = "ckSilenceEmails";
			this.ckSilenceEmails.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.ckSilenceEmails.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ckSilenceEmails.Properties.Appearance.Options.UseBackColor = true;
			this.ckSilenceEmails.Properties.Appearance.Options.UseFont = true;
			this.ckSilenceEmails.Properties.Caption = "Silence emails";
			this.ckSilenceEmails.Size = new System.Drawing.Size(151, 19);
			this.ckSilenceEmails.TabIndex = 99;
			// 
			// grpServices
			// 
			this.grpServices.Controls.Add(this.grdJobs);
			this.grpServices.Location = new System.Drawing.Point(3, 122);
			this.grpServices.Name = "grpServices";
			this.grpServices.Size = new System.Drawing.Size(648, 426);
			this.grpServices.TabIndex = 98;
			this.grpServices.Text = "Available Jobs";
			// 
			// grdJobs
			// 
			this.grdJobs.CanMerge = false;
			this.grdJobs.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
			this.grdJobs.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("DLL_ID", "Job name", new string[] {
                        "SELECT sd.id, sd.title FROM scheduler_dlls sd WHERE sd.status=-1"}, QUAVORIX.Admin.Components.DbSearchMode.Equal, null, "", new string[] {
                        "Description"}, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("ACTION_ID", "Action set", new string[] {
                        "SELECT sa.id, sa.code, sa.description",
                        "FROM scheduler_actionset sa",
                        "WHERE sa.id=-1"}, QUAVORIX.Admin.Components.DbSearchMode.Equal, null, "", new string[] {
                        "Code",
                        "Description"}, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("RECIP_GROUP_ID", "Recipient", new string[] {
                        "SELECT srg.id, srg.code, srg.description",
                        "FROM scheduler_recip_groups srg",
                        "ORDER BY srg.code"}, QUAVORIX.Admin.Components.DbSearchMode.Equal, null, "", new string[] {
                        "Code",
                        "Description"}, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("TIMETABLE_ID", "Timetable", new string[] {
                        "SELECT st.id, st.code, st.description",
                        "FROM scheduler_timetables st",
                        "WHERE st.status = 1",
                        "ORDER BY st.code"}, QUAVORIX.Admin.Components.DbSearchMode.Equal, null, "", new string[] {
                        "Code",
                        "Description"}, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("JOB_ID", "Depends on", new string[] {
                        "SELECT sjd.id, CAST(sjd.id AS VARCHAR(5)) ||' - '|| ''",
                        "FROM scheduler_jobset_details sjd",
                        "WHERE sjd.id=-1",
                        "ORDER BY sjd.id"}, QUAVORIX.Admin.Components.DbSearchMode.Equal, null, "", new string[] {
                        "Code",
                        "Description"}, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("PARAMS_ID", "Parameter Set", new string[] {
                        "SELECT sp.id, sp.description",
                        "FROM scheduler_paramset sp",
                        "WHERE sp.status = -1",
                        "ORDER BY sp.code"}, QUAVORIX.Admin.Components.DbSearchMode.Equal, null, "", new string[] {
                        "Code",
                        "Description"}, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
			this.grdJobs.DbController = this.dbController;
			this.grdJobs.DbTableName = "SCHEDULER_JOBSET_DETAILS";
			this.grdJobs.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdJobs.EmbeddedNavigator.Buttons.Append.Visible = false;
			this.grdJobs.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
			this.grdJobs.EmbeddedNavigator.Buttons.Edit.Visible = false;
			this.grdJobs.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
			this.grdJobs.EmbeddedNavigator.Buttons.Next.Visible = false;
			this.grdJobs.EmbeddedNavigator.Buttons.Prev.Visible = false;
			this.grdJobs.EmbeddedNavigator.Buttons.Remove.Visible = false;
			this.grdJobs.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
			this.grdJobs.ForeignKeyField = "JOBSET_ID";
			this.grdJobs.Location = new System.Drawing.Point(2, 20);
			this.grdJobs.MainView = this.vwJobSets;
			this.grdJobs.Name = "grdJobs";
			this.grdJobs.Size = new System.Drawing.Size(644, 404);
			this.grdJobs.TabIndex = 5;
			this.grdJobs.UseEmbeddedNavigator = true;
			this.grdJobs.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwJobSets});
			// 
			// vwJobSets
			// 
			this.vwJobSets.GridControl = this.grdJobs;
			this.vwJobSets.Name = "vwJobSets";
			this.vwJobSets.OptionsCustomization.AllowFilter = false;
			this.vwJobSets.OptionsCustomization.AllowGroup = false;
			this.vwJobSets.OptionsMenu.EnableColumnMenu = false;
			this.vwJobSets.OptionsMenu.EnableFooterMenu = false;
			this.vwJobSets.OptionsMenu.EnableGroupPanelMenu = false;
			this.vwJobSets.OptionsView.EnableAppearanceEvenRow = true;
			this.vwJobSets.OptionsView.EnableAppearanceOddRow = true;
			this.vwJobSets.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
			this.vwJobSets.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
			this.vwJobSets.OptionsView.ShowGroupPanel = false;
			// 
			// cbScheduler
			// 
			this.cbScheduler.ComboFillSql = new string[] {
        "SELECT id, name ||' - '|| CAST(IP AS VARCHAR(16)) ||':'|| CAST(PORT AS VARCHAR(6))",
        "FROM schedulers",
        "ORDER BY id"};
			this.cbScheduler.DbController = this.dbController;
			this.cbScheduler.DbFieldName = "SCHEDULER_ID";
			this.cbScheduler.EditValue = "";
			this.cbScheduler.LabelControl = this.lblScheduler;
			this.cbScheduler.Location = new System.Drawing.Point(83, 83);
			this.cbScheduler.Name = "cbScheduler";
			this.cbScheduler.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbScheduler.Size = new System.Drawing.Size(334, 20);
			this.cbScheduler.TabIndex = 63;
			this.cbScheduler.SelectedIndexChanged += this.CbScheduler_SelectedIndexChanged;
			// 
			// lblScheduler
			// 
			this.lblScheduler.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblScheduler.Appearance.Options.UseBackColor = true;
			this.lblScheduler.Appearance.Options.UseTextOptions = true;
			this.lblScheduler.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.lblScheduler.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblScheduler.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblScheduler.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lblScheduler.Location = new System.Drawing.Point(6, 79);
			this.lblScheduler.Name = "lblScheduler";
			this.lblScheduler.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblScheduler.Size = new System.Drawing.Size(62, 26);
			this.lblScheduler.TabIndex = 62;
			this.lblScheduler.Text = "Scheduler";
			this.lblScheduler.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ckActive
			// 
			this.ckActive.DbController = this.dbController;
			this.ckActive.DbFieldName = "STATUS";
			this.ckActive.Location = new System.Drawing.Point(339, 19);
			this.ckActive.Name = "ckActive";
			this.ckActive.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.ckActive.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.ckActive.Properties.Appearance.Options.UseBackColor = true;
			this.ckActive.Properties.Appearance.Options.UseFont = true;
			this.ckActive.Properties.Caption = "Active";
			this.ckActive.Size = new System.Drawing.Size(81, 19);
			this.ckActive.TabIndex = 31;
			// 
			// edDescription
			// 
			this.edDescription.DbController = this.dbController;
			this.edDescription.DbFieldName = "DESCRIPTION";
			this.edDescription.LabelControl = this.lblDescription;
			this.edDescription.Location = new System.Drawing.Point(83, 51);
			this.edDescription.Name = "edDescription";
			this.edDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.edDescription.Size = new System.Drawing.Size(334, 20);
			this.edDescription.TabIndex = 32;
			// 
			// lblDescription
			// 
			this.lblDescription.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblDescription.Appearance.Options.UseBackColor = true;
			this.lblDescription.Appearance.Options.UseTextOptions = true;
			this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lblDescription.Location = new System.Drawing.Point(6, 47);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblDescription.Size = new System.Drawing.Size(62, 26);
			this.lblDescription.TabIndex = 34;
			this.lblDescription.Text = "Description";
			this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblCode
			// 
			this.lblCode.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblCode.Appearance.Options.UseBackColor = true;
			this.lblCode.Appearance.Options.UseTextOptions = true;
			this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lblCode.Location = new System.Drawing.Point(6, 15);
			this.lblCode.Name = "lblCode";
			this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblCode.Size = new System.Drawing.Size(47, 26);
			this.lblCode.TabIndex = 33;
			this.lblCode.Text = "Code";
			this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// edCode
			// 
			this.edCode.DbController = this.dbController;
			this.edCode.DbFieldName = "CODE";
			this.edCode.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.String;
			this.edCode.LabelControl = this.lblCode;
			this.edCode.Location = new System.Drawing.Point(83, 19);
			this.edCode.Name = "edCode";
			this.edCode.Properties.Appearance.Options.UseTextOptions = true;
			this.edCode.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.edCode.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.edCode.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.edCode.Size = new System.Drawing.Size(219, 20);
			this.edCode.TabIndex = 30;
			// 
			// SchedulerJobSets
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.ClientSize = new System.Drawing.Size(894, 572);
			this.EnableToolbarUndo = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ListSize = 230;
			this.MenuText = "Job Sets";
			this.MinimumSize = new System.Drawing.Size(899, 598);
			this.Name = "SchedulerJobSets";
			this.RibbonBigButton = true;
			this.RibbonPageGroupName = "Jobs";
			this.RibbonPageName = "Scheduler";
			this.Text = "Job Sets";
			this.FillingSearchGrid += this.SchedulerJobSets_FillingSearchGrid;
			((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
			this.pnlControls.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
			this.tabControl.ResumeLayout(false);
			this.tabContent.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ckSilenceEmails.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grpServices)).EndInit();
			this.grpServices.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grdJobs)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.vwJobSets)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbScheduler.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ckActive.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
