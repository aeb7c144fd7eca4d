using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Properties;
using QUAVORIX.Translation;
namespace QUAVORIX.Admin.StandardForms.Scheduler
{
    public partial class SchedulerParametersSet : FormBase
    {
        // Form overrides dispose to clean up the component list.
        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SchedulerParametersSet));
            this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edDescription = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblDll = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbScheduler = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblScheduler = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.ckActive = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabReportParameters = new DevExpress.XtraTab.XtraTabPage();
            this.edOperator = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblOperator = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbOperationTo = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblToDate = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbOperationFrom = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblFromDate = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbSelectTo = new QUAVORIX.Admin.Components.DbComboBox();
            this.components = new System.ComponentModel.Container();
            this.paramsToolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.cbSelectFrom = new QUAVORIX.Admin.Components.DbComboBox();
            this.edValueTo = new QUAVORIX.Admin.Components.DbTextEdit();
            this.edValueFrom = new QUAVORIX.Admin.Components.DbTextEdit();
            this.cbUnitTo = new QUAVORIX.Admin.Components.DbComboBox();
            this.cbUnitFrom = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblParameter = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbParameter = new QUAVORIX.Admin.Components.DbComboBox();
            this.tabCustomParameters = new DevExpress.XtraTab.XtraTabPage();
            this.tabUsageView = new DevExpress.XtraTab.XtraTabPage();
            this.grdParams = new QUAVORIX.Admin.Components.QUAVORIXGridControl();
            this.grdParamsUsage = new QUAVORIX.Admin.Components.QUAVORIXGridControl();
            this.vwParams = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.vwParamsUsage = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.lookUpEditJobDll = new DevExpress.XtraEditors.LookUpEdit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbScheduler.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckActive.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabReportParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edOperator.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbOperationTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbOperationFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSelectTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSelectFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edValueTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edValueFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbUnitTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbUnitFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbParameter.Properties)).BeginInit();
            this.tabCustomParameters.SuspendLayout();
            this.tabUsageView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdParams)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdParamsUsage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwParams)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwParamsUsage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEditJobDll.Properties)).BeginInit();
            this.SuspendLayout();
            //
            //pnlControls
            //
            this.pnlControls.Controls.Add(this.tabControl);
            this.pnlControls.Controls.Add(this.ckActive);
            this.pnlControls.Controls.Add(this.cbScheduler);
            this.pnlControls.Controls.Add(this.lblScheduler);
            this.pnlControls.Controls.Add(this.lblDll);
            this.pnlControls.Controls.Add(this.edDescription);
            this.pnlControls.Controls.Add(this.lblDescription);
            this.pnlControls.Controls.Add(this.lblCode);
            this.pnlControls.Controls.Add(this.edCode);
            this.pnlControls.Controls.Add(this.lookUpEditJobDll);
            this.pnlControls.Size = new System.Drawing.Size(820, 676);
            //
            //dbController
            //
            this.dbController.DbTableName = "SCHEDULER_PARAMSET";
            this.dbController.SearchColumnNames = new string[] {
        "Code",
        "Description",
        "Scheduler"};
            this.dbController.SearchStatement = new string[] {
        "SELECT id, code, description, (Select name from schedulers Where id = scheduler_id) as Scheduler",
        "FROM scheduler_paramset",
        "ORDER BY id"};
            this.dbController.MultipleSelection = false;
            this.dbController.LoadExtraRecordData += new QUAVORIX.Admin.Components.RecordHandlingEvent(this.DbController_LoadExtraRecordData);
            this.dbController.SaveExtraRecordData += new QUAVORIX.Admin.Components.RecordHandlingEvent(this.DbController_SaveExtraRecordData);
            this.dbController.AssignUnboundedControls += new QUAVORIX.Admin.Components.TableHandlingEvent(this.DbController_AssignUnboundedControls);
            this.dbController.CheckUserInput += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.DbController_CheckUserInput);
            this.dbController.AfterInsert += new QUAVORIX.Admin.Components.RecordHandlingEvent(this.DbController_AfterInsert);
            this.dbController.AfterUpdate += new QUAVORIX.Admin.Components.RecordHandlingEvent(this.DbController_AfterUpdate);
            //
            //lblCode
            //
            this.lblCode.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblCode.Appearance.Options.UseBackColor = true;
            this.lblCode.Appearance.Options.UseTextOptions = true;
            this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCode.Location = new System.Drawing.Point(15, 20);
            this.lblCode.Name = "lblCode";
            this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCode.Size = new System.Drawing.Size(102, 26);
            this.lblCode.TabIndex = 27;
            this.lblCode.Text = "Code";
            this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            //edCode
            //
            this.edCode.DbController = this.dbController;
            this.edCode.DbFieldName = "CODE";
            this.edCode.LabelControl = this.lblCode;
            this.edCode.Location = new System.Drawing.Point(123, 24);
            this.edCode.Name = "edCode";
            this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edCode.Size = new System.Drawing.Size(219, 20);
            this.edCode.TabIndex = 1;
            //
            //lblDescription
            //
            this.lblDescription.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblDescription.Appearance.Options.UseBackColor = true;
            this.lblDescription.Appearance.Options.UseTextOptions = true;
            this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDescription.Location = new System.Drawing.Point(15, 52);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDescription.Size = new System.Drawing.Size(102, 26);
            this.lblDescription.TabIndex = 29;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            //edDescription
            //
            this.edDescription.DbController = this.dbController;
            this.edDescription.DbFieldName = "DESCRIPTION";
            this.edDescription.LabelControl = this.lblDescription;
            this.edDescription.Location = new System.Drawing.Point(123, 56);
            this.edDescription.Name = "edDescription";
            this.edDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edDescription.Size = new System.Drawing.Size(334, 20);
            this.edDescription.TabIndex = 3;
            //
            //lblDll
            //
            this.lblDll.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblDll.Appearance.ForeColor = System.Drawing.Color.Blue;
            this.lblDll.Appearance.Options.UseBackColor = true;
            this.lblDll.Appearance.Options.UseForeColor = true;
            this.lblDll.Appearance.Options.UseTextOptions = true;
            this.lblDll.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDll.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDll.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblDll.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDll.Location = new System.Drawing.Point(15, 113);
            this.lblDll.Name = "lblDll";
            this.lblDll.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDll.Size = new System.Drawing.Size(102, 26);
            this.lblDll.TabIndex = 49;
            this.lblDll.Text = "Job Dll";
            this.lblDll.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            //cbScheduler
            //
            this.cbScheduler.ComboFillSql = new string[] {
        "SELECT id, name ||\' - \'|| CAST(IP AS VARCHAR(16)) ||\':\'|| CAST(PORT AS VARCHAR(6))",
        "FROM schedulers",
        "ORDER BY id"};
            this.cbScheduler.DbController = this.dbController;
            this.cbScheduler.DbFieldName = "SCHEDULER_ID";
            this.cbScheduler.EditValue = "";
            this.cbScheduler.LabelControl = this.lblScheduler;
            this.cbScheduler.Location = new System.Drawing.Point(123, 88);
            this.cbScheduler.Name = "cbScheduler";
            this.cbScheduler.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbScheduler.Size = new System.Drawing.Size(334, 20);
            this.cbScheduler.TabIndex = 4;
            this.cbScheduler.SelectedIndexChanged += new System.EventHandler(this.CbScheduler_SelectedIndexChanged);
            //
            //lblScheduler
            //
            this.lblScheduler.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblScheduler.Appearance.Options.UseBackColor = true;
            this.lblScheduler.Appearance.Options.UseTextOptions = true;
            this.lblScheduler.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblScheduler.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblScheduler.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblScheduler.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblScheduler.Location = new System.Drawing.Point(15, 84);
            this.lblScheduler.Name = "lblScheduler";
            this.lblScheduler.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblScheduler.Size = new System.Drawing.Size(62, 26);
            this.lblScheduler.TabIndex = 64;
            this.lblScheduler.Text = "Service";
            this.lblScheduler.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            //ckActive
            //
            this.ckActive.DbController = this.dbController;
            this.ckActive.DbFieldName = "STATUS";
            this.ckActive.DefaultValue = true;
            this.ckActive.Location = new System.Drawing.Point(504, 25);
            this.ckActive.Name = "ckActive";
            this.ckActive.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.ckActive.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ckActive.Properties.Appearance.Options.UseBackColor = true;
            this.ckActive.Properties.Appearance.Options.UseFont = true;
            this.ckActive.Properties.Caption = "Active";
            this.ckActive.Size = new System.Drawing.Size(81, 19);
            this.ckActive.TabIndex = 2;
            //
            //tabControl
            //
            this.tabControl.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right);
            this.tabControl.Location = new System.Drawing.Point(2, 165);
            this.tabControl.Margin = new System.Windows.Forms.Padding(4);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.tabReportParameters;
            this.tabControl.Size = new System.Drawing.Size(820, 510);
            this.tabControl.TabIndex = 65;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabReportParameters,
            this.tabCustomParameters,
            this.tabUsageView});
            //
            //tabReportParameters
            //
            this.tabReportParameters.Controls.Add(this.edOperator);
            this.tabReportParameters.Controls.Add(this.cbOperationTo);
            this.tabReportParameters.Controls.Add(this.cbOperationFrom);
            this.tabReportParameters.Controls.Add(this.cbSelectTo);
            this.tabReportParameters.Controls.Add(this.cbSelectFrom);
            this.tabReportParameters.Controls.Add(this.edValueTo);
            this.tabReportParameters.Controls.Add(this.edValueFrom);
            this.tabReportParameters.Controls.Add(this.lblToDate);
            this.tabReportParameters.Controls.Add(this.lblFromDate);
            this.tabReportParameters.Controls.Add(this.cbUnitTo);
            this.tabReportParameters.Controls.Add(this.cbUnitFrom);
            this.tabReportParameters.Controls.Add(this.lblOperator);
            this.tabReportParameters.Controls.Add(this.lblParameter);
            this.tabReportParameters.Controls.Add(this.cbParameter);
            this.tabReportParameters.Name = "tabReportParameters";
            this.tabReportParameters.Size = new System.Drawing.Size(814, 482);
            this.tabReportParameters.Text = "Report parameters";
            //
            //edOperator
            //
            this.edOperator.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right);
            this.edOperator.DbController = null;
            this.edOperator.DbFieldName = "";
            this.edOperator.LabelControl = this.lblOperator;
            this.edOperator.Location = new System.Drawing.Point(120, 60);
            this.edOperator.Name = "edOperator";
            this.edOperator.Properties.ReadOnly = true;
            this.edOperator.Size = new System.Drawing.Size(245, 20);
            this.edOperator.TabIndex = 64;
            //
            //lblOperator
            //
            this.lblOperator.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblOperator.Appearance.Options.UseBackColor = true;
            this.lblOperator.Appearance.Options.UseTextOptions = true;
            this.lblOperator.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblOperator.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblOperator.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblOperator.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblOperator.Location = new System.Drawing.Point(12, 56);
            this.lblOperator.Name = "lblOperator";
            this.lblOperator.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblOperator.Size = new System.Drawing.Size(112, 26);
            this.lblOperator.TabIndex = 74;
            this.lblOperator.Text = "Operator";
            this.lblOperator.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            //cbOperationTo
            //
            this.cbOperationTo.ComboFillSql = null;
            this.cbOperationTo.DbController = null;
            this.cbOperationTo.DbFieldName = "";
            this.cbOperationTo.LabelControl = this.lblToDate;
            this.cbOperationTo.Location = new System.Drawing.Point(260, 158);
            this.cbOperationTo.Name = "cbOperationTo";
            this.cbOperationTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbOperationTo.Properties.PopupSizeable = true;
            this.cbOperationTo.Size = new System.Drawing.Size(112, 20);
            this.cbOperationTo.TabIndex = 70;
            //
            //lblToDate
            //
            this.lblToDate.Appearance.Options.UseTextOptions = true;
            this.lblToDate.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblToDate.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblToDate.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblToDate.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblToDate.Location = new System.Drawing.Point(12, 154);
            this.lblToDate.Name = "lblToDate";
            this.lblToDate.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblToDate.Size = new System.Drawing.Size(96, 26);
            this.lblToDate.TabIndex = 76;
            this.lblToDate.Text = "Date To";
            this.lblToDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            //cbOperationFrom
            //
            this.cbOperationFrom.ComboFillSql = null;
            this.cbOperationFrom.DbController = null;
            this.cbOperationFrom.DbFieldName = "";
            this.cbOperationFrom.LabelControl = this.lblFromDate;
            this.cbOperationFrom.Location = new System.Drawing.Point(260, 112);
            this.cbOperationFrom.Name = "cbOperationFrom";
            this.cbOperationFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbOperationFrom.Properties.PopupSizeable = true;
            this.cbOperationFrom.Size = new System.Drawing.Size(112, 20);
            this.cbOperationFrom.TabIndex = 66;
            //
            //lblFromDate
            //
            this.lblFromDate.Appearance.Options.UseTextOptions = true;
            this.lblFromDate.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblFromDate.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblFromDate.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblFromDate.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblFromDate.Location = new System.Drawing.Point(12, 108);
            this.lblFromDate.Name = "lblFromDate";
            this.lblFromDate.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblFromDate.Size = new System.Drawing.Size(96, 26);
            this.lblFromDate.TabIndex = 75;
            this.lblFromDate.Text = "Date From";
            this.lblFromDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            //cbSelectTo
            //
            this.cbSelectTo.ComboFillSql = null;
            this.cbSelectTo.DbController = null;
            this.cbSelectTo.DbFieldName = "";
            this.cbSelectTo.LabelControl = this.lblToDate;
            this.cbSelectTo.Location = new System.Drawing.Point(120, 158);
            this.cbSelectTo.Name = "cbSelectTo";
            this.cbSelectTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbSelectTo.Properties.PopupSizeable = true;
            this.cbSelectTo.Size = new System.Drawing.Size(134, 20);
            this.cbSelectTo.TabIndex = 69;
            this.cbSelectTo.ToolTipController = this.paramsToolTipController;
            this.cbSelectTo.SelectedIndexChanged += new System.EventHandler(this.CbSelectTo_SelectedIndexChanged);
            //
            //paramsToolTipController
            //
            this.paramsToolTipController.AutoPopDelay = 15000;
            this.paramsToolTipController.CloseOnClick = DevExpress.Utils.DefaultBoolean.True;
            this.paramsToolTipController.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
            this.paramsToolTipController.GetActiveObjectInfo += this.ParamsToolTipController_GetActiveObjectInfo;
            //
            //cbSelectFrom
            //
            this.cbSelectFrom.ComboFillSql = null;
            this.cbSelectFrom.DbController = null;
            this.cbSelectFrom.DbFieldName = "";
            this.cbSelectFrom.LabelControl = this.lblFromDate;
            this.cbSelectFrom.Location = new System.Drawing.Point(120, 112);
            this.cbSelectFrom.Name = "cbSelectFrom";
            this.cbSelectFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbSelectFrom.Properties.PopupSizeable = true;
            this.cbSelectFrom.Size = new System.Drawing.Size(134, 20);
            this.cbSelectFrom.TabIndex = 65;
            this.cbSelectFrom.ToolTipController = this.paramsToolTipController;
            this.cbSelectFrom.SelectedIndexChanged += new System.EventHandler(this.CbSelectFrom_SelectedIndexChanged);
            //
            //edValueTo
            //
            this.edValueTo.DbController = null;
            this.edValueTo.DbFieldName = "";
            this.edValueTo.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Integer;
            this.edValueTo.LabelControl = this.lblToDate;
            this.edValueTo.Location = new System.Drawing.Point(378, 158);
            this.edValueTo.Name = "edValueTo";
            this.edValueTo.Properties.Appearance.Options.UseTextOptions = true;
            this.edValueTo.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.edValueTo.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edValueTo.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edValueTo.Properties.MaxLength = 3;
            this.edValueTo.Size = new System.Drawing.Size(52, 20);
            this.edValueTo.TabIndex = 71;
            //
            //edValueFrom
            //
            this.edValueFrom.DbController = null;
            this.edValueFrom.DbFieldName = "";
            this.edValueFrom.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Integer;
            this.edValueFrom.LabelControl = this.lblFromDate;
            this.edValueFrom.Location = new System.Drawing.Point(378, 112);
            this.edValueFrom.Name = "edValueFrom";
            this.edValueFrom.Properties.Appearance.Options.UseTextOptions = true;
            this.edValueFrom.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.edValueFrom.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edValueFrom.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edValueFrom.Properties.MaxLength = 3;
            this.edValueFrom.Size = new System.Drawing.Size(52, 20);
            this.edValueFrom.TabIndex = 67;
            //
            //cbUnitTo
            //
            this.cbUnitTo.ComboFillSql = null;
            this.cbUnitTo.DbController = null;
            this.cbUnitTo.DbFieldName = "";
            this.cbUnitTo.LabelControl = this.lblToDate;
            this.cbUnitTo.Location = new System.Drawing.Point(436, 158);
            this.cbUnitTo.Name = "cbUnitTo";
            this.cbUnitTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbUnitTo.Properties.PopupSizeable = true;
            this.cbUnitTo.Size = new System.Drawing.Size(96, 20);
            this.cbUnitTo.TabIndex = 72;
            //
            //cbUnitFrom
            //
            this.cbUnitFrom.ComboFillSql = null;
            this.cbUnitFrom.DbController = null;
            this.cbUnitFrom.DbFieldName = "";
            this.cbUnitFrom.LabelControl = this.lblFromDate;
            this.cbUnitFrom.Location = new System.Drawing.Point(436, 112);
            this.cbUnitFrom.Name = "cbUnitFrom";
            this.cbUnitFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbUnitFrom.Properties.PopupSizeable = true;
            this.cbUnitFrom.Size = new System.Drawing.Size(96, 20);
            this.cbUnitFrom.TabIndex = 68;
            //
            //lblParameter
            //
            this.lblParameter.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblParameter.Appearance.Options.UseBackColor = true;
            this.lblParameter.Appearance.Options.UseTextOptions = true;
            this.lblParameter.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblParameter.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblParameter.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblParameter.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblParameter.Location = new System.Drawing.Point(12, 14);
            this.lblParameter.Name = "lblParameter";
            this.lblParameter.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblParameter.Size = new System.Drawing.Size(102, 26);
            this.lblParameter.TabIndex = 73;
            this.lblParameter.Text = "Parameter";
            this.lblParameter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            //cbParameter
            //
            this.cbParameter.ComboFillSql = null;
            this.cbParameter.DbController = null;
            this.cbParameter.DbFieldName = "";
            this.cbParameter.EditValue = "";
            this.cbParameter.LabelControl = this.lblParameter;
            this.cbParameter.Location = new System.Drawing.Point(120, 18);
            this.cbParameter.Name = "cbParameter";
            this.cbParameter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbParameter.Properties.PopupSizeable = true;
            this.cbParameter.Size = new System.Drawing.Size(243, 20);
            this.cbParameter.TabIndex = 63;
            //
            //tabCustomParameters
            //
            this.tabCustomParameters.Controls.Add(this.grdParams);
            this.tabCustomParameters.Name = "tabCustomParameters";
            this.tabCustomParameters.Size = new System.Drawing.Size(771, 407);
            this.tabCustomParameters.Text = "Custom parameters";
            //
            //tabUsageView
            //
            this.tabUsageView.Controls.Add(this.grdParamsUsage);
            this.tabUsageView.Name = "tabUsageView";
            this.tabUsageView.Size = new System.Drawing.Size(771, 407);
            this.tabUsageView.Text = "Usage view";
            //
            //grdParams
            //
            this.grdParams.Location = new System.Drawing.Point(5, 5);
            this.grdParams.MainView = this.vwParams;
            this.grdParams.Name = "grdParams";
            this.grdParams.Size = new System.Drawing.Size(804, 470);
            this.grdParams.TabIndex = 2;
            this.grdParams.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwParams});
            //
            //vwParams
            //
            this.vwParams.GridControl = this.grdParams;
            this.vwParams.Name = "vwParams";
            this.vwParams.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.vwParams.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.vwParams.OptionsLayout.Columns.AddNewColumns = false;
            this.vwParams.OptionsLayout.Columns.RemoveOldColumns = false;
            this.vwParams.OptionsMenu.EnableColumnMenu = false;
            this.vwParams.OptionsMenu.EnableFooterMenu = false;
            this.vwParams.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwParams.OptionsView.ShowGroupPanel = false;
            //
            //grdParamsUsage
            //
            this.grdParamsUsage.Location = new System.Drawing.Point(5, 5);
            this.grdParamsUsage.MainView = this.vwParamsUsage;
            this.grdParamsUsage.Name = "grdParamsUsage";
            this.grdParamsUsage.Size = new System.Drawing.Size(804, 470);
            this.grdParamsUsage.TabIndex = 2;
            this.grdParamsUsage.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwParamsUsage});
            //
            //vwParamsUsage
            //
            this.vwParamsUsage.GridControl = this.grdParamsUsage;
            this.vwParamsUsage.Name = "vwParamsUsage";
            this.vwParamsUsage.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.vwParamsUsage.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.vwParamsUsage.OptionsLayout.Columns.AddNewColumns = false;
            this.vwParamsUsage.OptionsLayout.Columns.RemoveOldColumns = false;
            this.vwParamsUsage.OptionsMenu.EnableColumnMenu = false;
            this.vwParamsUsage.OptionsMenu.EnableFooterMenu = false;
            this.vwParamsUsage.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwParamsUsage.OptionsView.ShowGroupPanel = false;
            //
            //lookUpEditJobDll
            //
            this.lookUpEditJobDll.Name = "lueJobDll";
            this.lookUpEditJobDll.Location = new System.Drawing.Point(123, 117);
            this.lookUpEditJobDll.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lookUpEditJobDll.Properties.PopupWidth = 200;
            this.lookUpEditJobDll.Size = new System.Drawing.Size(334, 20);
            this.lookUpEditJobDll.TabIndex = 5;
            this.lookUpEditJobDll.EditValueChanged += new System.EventHandler(this.LookUpEditJobDll_EditValueChanged);
            //
            //SchedulerParametersSet
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1017, 676);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "Parameter Sets";
            this.Name = "SchedulerParametersSet";
            this.RelativeRibbonPageGroupName = "Jobs";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Settings";
            this.RibbonPageName = "Scheduler";
            this.Text = "Parameters Sets";
            this.Load += new System.EventHandler(this.SchedulerParametersSet_Load);
            this.FillingSearchGrid += new QUAVORIX.Admin.Components.FormBase.FillSearchGridEvent(this.SchedulerParametersSet_FillingSearchGrid);
            this.BeforeActionSearch += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.SchedulerParametersSet_BeforeActionSearch);
            this.SelectionChanged += new QUAVORIX.Admin.Components.FormBase.SelectionChangedEvent(this.SchedulerParametersSet_SelectionChanged);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbScheduler.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckActive.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabReportParameters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edOperator.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbOperationTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbOperationFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSelectTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSelectFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edValueTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edValueFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbUnitTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbUnitFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbParameter.Properties)).EndInit();
            this.tabCustomParameters.ResumeLayout(false);
            this.tabUsageView.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdParams)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdParamsUsage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwParams)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwParamsUsage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEditJobDll.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        protected QUAVORIXLabelControl lblDescription;
        protected QUAVORIXLabelControl lblCode;
        protected DbTextEdit edCode;
        protected DbTextEdit edDescription;
        protected QUAVORIXLabelControl lblDll;
        protected DbComboBox cbScheduler;
        protected QUAVORIXLabelControl lblScheduler;
        protected DbCheckEdit ckActive;
        private XtraTabControl tabControl;
        private XtraTabPage tabReportParameters;
        private XtraTabPage tabCustomParameters;
        private XtraTabPage tabUsageView;
        private QUAVORIXGridControl grdParams;
        private QUAVORIXGridControl grdParamsUsage;
        private GridView vwParams;
        private GridView vwParamsUsage;
        private DbTextEdit edOperator;
        protected QUAVORIXLabelControl lblOperator;
        private DbComboBox cbOperationTo;
        private QUAVORIXLabelControl lblToDate;
        private DbComboBox cbOperationFrom;
        private QUAVORIXLabelControl lblFromDate;
        private DbComboBox cbSelectTo;
        private DbComboBox cbSelectFrom;
        private DbTextEdit edValueTo;
        private DbTextEdit edValueFrom;
        private DbComboBox cbUnitTo;
        private DbComboBox cbUnitFrom;
        protected QUAVORIXLabelControl lblParameter;
        protected DbComboBox cbParameter;
        protected ToolTipController paramsToolTipController;
        private LookUpEdit lookUpEditJobDll;
    }
}
