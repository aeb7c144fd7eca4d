using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin
{
  /// <summary>
  /// Report schedulings (table report_scheduling): for an operator on a host, when the reports
  /// run (schedule type, schedule, time), the period they cover, and whether they are printed
  /// or mailed (printer, mail sender and SMTP settings). ReportScheduler reads these rows.
  /// </summary>
  public class ReportSchedulingForm : FormBase
  {
    private DevExpress.XtraTab.XtraTabControl tabControl;
    private DevExpress.XtraTab.XtraTabPage tabMainDefinitions;
    private QUAVORIXLabelControl lblCode;
    private DbTextEdit edCode;
    private QUAVORIXLabelControl lblDescription;
    private DbTextEdit edDescription;
    private QUAVORIXLabelControl lblOperator;
    private DbSearchComboBox cbOperator;
    private QUAVORIXLabelControl lblHost;
    private DbTextEdit edHost;
    private QUAVORIXLabelControl lblScheduleType;
    private DbTextEdit edScheduleType;
    private QUAVORIXLabelControl lblSchedule;
    private DbTextEdit edSchedule;
    private QUAVORIXLabelControl lblScheduleTime;
    private DbTextEdit edScheduleTime;
    private QUAVORIXLabelControl lblTimeUnit;
    private DbTextEdit edTimeUnit;
    private QUAVORIXLabelControl lblTimeLowerBound;
    private DbTextEdit edTimeLowerBound;
    private QUAVORIXLabelControl lblTimeUnitUB;
    private DbTextEdit edTimeUnitUB;
    private QUAVORIXLabelControl lblTimeUpperBound;
    private DbTextEdit edTimeUpperBound;
    private QUAVORIXLabelControl lblScheduleAction;
    private DbTextEdit edScheduleAction;
    private QUAVORIXLabelControl lblPrinter;
    private DbTextEdit edPrinter;
    private QUAVORIXLabelControl lblMailSender;
    private DbTextEdit edMailSender;
    private QUAVORIXLabelControl lblSmtpServer;
    private DbTextEdit edSmtpServer;
    private QUAVORIXLabelControl lblSmtpPort;
    private DbTextEdit edSmtpPort;
    private QUAVORIXLabelControl lblSmtpUserName;
    private DbTextEdit edSmtpUserName;
    private QUAVORIXLabelControl lblSmtpPassword;
    private DbTextEdit edSmtpPassword;
    private DbCheckEdit chkEnableSSL;
    private DevExpress.XtraTab.XtraTabPage tabReports;
    private DbGrid grdDetails;
    private DevExpress.XtraGrid.Views.Grid.GridView vwDetails;
    private DbGrid grdRecipients;
    private DevExpress.XtraGrid.Views.Grid.GridView vwRecipients;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    public ReportSchedulingForm()
    {
      InitializeComponent();
    }

    /// <summary>
    /// A report is chosen by its name among the schedulable reports; its type (what /GenerateReport
    /// names) goes with it.
    /// </summary>
    private void vwDetails_CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
    {
      if (e.Column.FieldName != "REPORT_NAME")
        return;
      var reports = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
      foreach (var kvp in Admin.SchedulableReports)
        reports.Items.Add(QUAVORIX.Translation.Trl.T(kvp.Value));
      e.RepositoryItem = reports;
    }

    private void vwDetails_CellValueChanging(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
    {
      System.Data.DataRow row = this.vwDetails.GetDataRow(e.RowHandle);
      if (row == null || e.Column.FieldName != "REPORT_NAME")
        return;
      row["REPORT_TYPE"] = System.DBNull.Value;
      foreach (var kvp in Admin.SchedulableReports)
        if (QUAVORIX.Translation.Trl.T(kvp.Value) == System.Convert.ToString(e.Value))
          row["REPORT_TYPE"] = kvp.Key;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.tabControl = new DevExpress.XtraTab.XtraTabControl();
      this.tabMainDefinitions = new DevExpress.XtraTab.XtraTabPage();
      this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edDescription = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblOperator = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.cbOperator = new QUAVORIX.Admin.Components.DbSearchComboBox();
      this.lblHost = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edHost = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblScheduleType = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edScheduleType = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblSchedule = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edSchedule = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblScheduleTime = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edScheduleTime = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblTimeUnit = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edTimeUnit = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblTimeLowerBound = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edTimeLowerBound = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblTimeUnitUB = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edTimeUnitUB = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblTimeUpperBound = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edTimeUpperBound = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblScheduleAction = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edScheduleAction = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblPrinter = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edPrinter = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblMailSender = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edMailSender = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblSmtpServer = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edSmtpServer = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblSmtpPort = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edSmtpPort = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblSmtpUserName = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edSmtpUserName = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblSmtpPassword = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edSmtpPassword = new QUAVORIX.Admin.Components.DbTextEdit();
      this.chkEnableSSL = new QUAVORIX.Admin.Components.DbCheckEdit();
      ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
      this.pnlControls.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
      this.tabControl.SuspendLayout();
      this.tabMainDefinitions.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbOperator.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edHost.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edScheduleType.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edSchedule.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edScheduleTime.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edTimeUnit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edTimeLowerBound.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edTimeUnitUB.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edTimeUpperBound.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edScheduleAction.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edPrinter.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edMailSender.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edSmtpServer.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edSmtpPort.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edSmtpUserName.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edSmtpPassword.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkEnableSSL.Properties)).BeginInit();
      this.SuspendLayout();
      //
      // pnlControls
      //
      this.pnlControls.Controls.Add(this.tabControl);
      this.pnlControls.Size = new System.Drawing.Size(587, 484);
      //
      // tabControl
      //
      this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabControl.Name = "tabControl";
      this.tabControl.SelectedTabPage = this.tabMainDefinitions;
      this.tabControl.TabIndex = 0;
      this.tabReports = new DevExpress.XtraTab.XtraTabPage();
      this.grdDetails = new QUAVORIX.Admin.Components.DbGrid();
      this.vwDetails = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.grdRecipients = new QUAVORIX.Admin.Components.DbGrid();
      this.vwRecipients = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
      this.tabMainDefinitions,
      this.tabReports});
      //
      // tabReports: the reports run (report_scheduling_details) and the mail recipients (report_scheduling_recip)
      //
      this.tabReports.Name = "tabReports";
      this.tabReports.Text = "Reports";
      this.tabReports.Controls.Add(this.grdRecipients);
      this.tabReports.Controls.Add(this.grdDetails);
      this.grdDetails.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
        new QUAVORIX.Admin.Components.GridColumnData("REPORT_NAME", "Report"),
        new QUAVORIX.Admin.Components.GridColumnData("REPORT_TYPE", "Report type"),
        new QUAVORIX.Admin.Components.GridColumnData("PARAMETERS_SET", "Parameter set")});
      this.grdDetails.DbController = this.dbController;
      this.grdDetails.DbTableName = "REPORT_SCHEDULING_DETAILS";
      this.grdDetails.Dock = System.Windows.Forms.DockStyle.Fill;
      this.grdDetails.ForeignKeyField = "REPORT_SCHEDULING_ID";
      this.grdDetails.MainView = this.vwDetails;
      this.grdDetails.Name = "grdDetails";
      this.grdDetails.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.vwDetails });
      this.vwDetails.GridControl = this.grdDetails;
      this.vwDetails.Name = "vwDetails";
      this.vwDetails.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
      this.vwDetails.OptionsView.ShowGroupPanel = false;
      this.vwDetails.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.vwDetails_CustomRowCellEdit);
      this.vwDetails.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.vwDetails_CellValueChanging);
      this.grdRecipients.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
        new QUAVORIX.Admin.Components.GridColumnData("MAIL_RECIPIENT", "Mail recipient")});
      this.grdRecipients.DbController = this.dbController;
      this.grdRecipients.DbTableName = "REPORT_SCHEDULING_RECIP";
      this.grdRecipients.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.grdRecipients.ForeignKeyField = "REPORT_SCHEDULING_ID";
      this.grdRecipients.MainView = this.vwRecipients;
      this.grdRecipients.Name = "grdRecipients";
      this.grdRecipients.Size = new System.Drawing.Size(587, 160);
      this.grdRecipients.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.vwRecipients });
      this.vwRecipients.GridControl = this.grdRecipients;
      this.vwRecipients.Name = "vwRecipients";
      this.vwRecipients.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
      this.vwRecipients.OptionsView.ShowGroupPanel = false;
      //
      // tabMainDefinitions
      //
      this.tabMainDefinitions.Name = "tabMainDefinitions";
      this.tabMainDefinitions.Text = "Main definitions";
      this.tabMainDefinitions.Controls.Add(this.lblCode);
      this.tabMainDefinitions.Controls.Add(this.edCode);
      this.tabMainDefinitions.Controls.Add(this.lblDescription);
      this.tabMainDefinitions.Controls.Add(this.edDescription);
      this.tabMainDefinitions.Controls.Add(this.lblOperator);
      this.tabMainDefinitions.Controls.Add(this.cbOperator);
      this.tabMainDefinitions.Controls.Add(this.lblHost);
      this.tabMainDefinitions.Controls.Add(this.edHost);
      this.tabMainDefinitions.Controls.Add(this.lblScheduleType);
      this.tabMainDefinitions.Controls.Add(this.edScheduleType);
      this.tabMainDefinitions.Controls.Add(this.lblSchedule);
      this.tabMainDefinitions.Controls.Add(this.edSchedule);
      this.tabMainDefinitions.Controls.Add(this.lblScheduleTime);
      this.tabMainDefinitions.Controls.Add(this.edScheduleTime);
      this.tabMainDefinitions.Controls.Add(this.lblTimeUnit);
      this.tabMainDefinitions.Controls.Add(this.edTimeUnit);
      this.tabMainDefinitions.Controls.Add(this.lblTimeLowerBound);
      this.tabMainDefinitions.Controls.Add(this.edTimeLowerBound);
      this.tabMainDefinitions.Controls.Add(this.lblTimeUnitUB);
      this.tabMainDefinitions.Controls.Add(this.edTimeUnitUB);
      this.tabMainDefinitions.Controls.Add(this.lblTimeUpperBound);
      this.tabMainDefinitions.Controls.Add(this.edTimeUpperBound);
      this.tabMainDefinitions.Controls.Add(this.lblScheduleAction);
      this.tabMainDefinitions.Controls.Add(this.edScheduleAction);
      this.tabMainDefinitions.Controls.Add(this.lblPrinter);
      this.tabMainDefinitions.Controls.Add(this.edPrinter);
      this.tabMainDefinitions.Controls.Add(this.lblMailSender);
      this.tabMainDefinitions.Controls.Add(this.edMailSender);
      this.tabMainDefinitions.Controls.Add(this.lblSmtpServer);
      this.tabMainDefinitions.Controls.Add(this.edSmtpServer);
      this.tabMainDefinitions.Controls.Add(this.lblSmtpPort);
      this.tabMainDefinitions.Controls.Add(this.edSmtpPort);
      this.tabMainDefinitions.Controls.Add(this.lblSmtpUserName);
      this.tabMainDefinitions.Controls.Add(this.edSmtpUserName);
      this.tabMainDefinitions.Controls.Add(this.lblSmtpPassword);
      this.tabMainDefinitions.Controls.Add(this.edSmtpPassword);
      this.tabMainDefinitions.Controls.Add(this.chkEnableSSL);
      //
      // dbController
      //
      this.dbController.DbTableName = "REPORT_SCHEDULING";
      this.dbController.SearchColumnNames = new string[] {
        "Code",
        "Description"};
      this.dbController.SearchStatement = new string[] {
        "SELECT id, code, description ",
        "FROM report_scheduling r ",
        "ORDER BY code"};
      //
      // lblCode
      //
      this.lblCode.Appearance.Options.UseTextOptions = true;
      this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblCode.Location = new System.Drawing.Point(17, 20);
      this.lblCode.Name = "lblCode";
      this.lblCode.Size = new System.Drawing.Size(150, 26);
      this.lblCode.TabIndex = 0;
      this.lblCode.Text = "Code";
      //
      // edCode
      //
      this.edCode.DbController = this.dbController;
      this.edCode.DbFieldName = "CODE";
      this.edCode.LabelControl = this.lblCode;
      this.edCode.Location = new System.Drawing.Point(171, 24);
      this.edCode.Name = "edCode";
      this.edCode.Size = new System.Drawing.Size(120, 20);
      this.edCode.TabIndex = 1;
      //
      // lblDescription
      //
      this.lblDescription.Appearance.Options.UseTextOptions = true;
      this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblDescription.Location = new System.Drawing.Point(17, 50);
      this.lblDescription.Name = "lblDescription";
      this.lblDescription.Size = new System.Drawing.Size(150, 26);
      this.lblDescription.TabIndex = 2;
      this.lblDescription.Text = "Description";
      //
      // edDescription
      //
      this.edDescription.DbController = this.dbController;
      this.edDescription.DbFieldName = "DESCRIPTION";
      this.edDescription.LabelControl = this.lblDescription;
      this.edDescription.Location = new System.Drawing.Point(171, 54);
      this.edDescription.Name = "edDescription";
      this.edDescription.Size = new System.Drawing.Size(260, 20);
      this.edDescription.TabIndex = 3;
      //
      // lblOperator
      //
      this.lblOperator.Appearance.Options.UseTextOptions = true;
      this.lblOperator.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblOperator.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblOperator.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblOperator.Location = new System.Drawing.Point(17, 80);
      this.lblOperator.Name = "lblOperator";
      this.lblOperator.Size = new System.Drawing.Size(150, 26);
      this.lblOperator.TabIndex = 4;
      this.lblOperator.Text = "Operator";
      //
      // cbOperator
      //
      this.cbOperator.ComboFillSql = new string[] {
        "SELECT operators.id, operators.code, operators.description",
        "FROM operators",
        "ORDER BY code"};
      this.cbOperator.SearchColumnNames = new string[] {
        "Code",
        "Description"};
      this.cbOperator.ToOpenFormName = "OperatorsForm";
      this.cbOperator.EditWidth = 80;
      this.cbOperator.DbController = this.dbController;
      this.cbOperator.DbFieldName = "OPERATOR_ID";
      this.cbOperator.LabelControl = this.lblOperator;
      this.cbOperator.Location = new System.Drawing.Point(171, 84);
      this.cbOperator.Name = "cbOperator";
      this.cbOperator.Size = new System.Drawing.Size(260, 20);
      this.cbOperator.TabIndex = 5;
      //
      // lblHost
      //
      this.lblHost.Appearance.Options.UseTextOptions = true;
      this.lblHost.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblHost.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblHost.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblHost.Location = new System.Drawing.Point(17, 110);
      this.lblHost.Name = "lblHost";
      this.lblHost.Size = new System.Drawing.Size(150, 26);
      this.lblHost.TabIndex = 6;
      this.lblHost.Text = "Host";
      //
      // edHost
      //
      this.edHost.DbController = this.dbController;
      this.edHost.DbFieldName = "HOST";
      this.edHost.LabelControl = this.lblHost;
      this.edHost.Location = new System.Drawing.Point(171, 114);
      this.edHost.Name = "edHost";
      this.edHost.Size = new System.Drawing.Size(260, 20);
      this.edHost.TabIndex = 7;
      //
      // lblScheduleType
      //
      this.lblScheduleType.Appearance.Options.UseTextOptions = true;
      this.lblScheduleType.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblScheduleType.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblScheduleType.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblScheduleType.Location = new System.Drawing.Point(17, 140);
      this.lblScheduleType.Name = "lblScheduleType";
      this.lblScheduleType.Size = new System.Drawing.Size(150, 26);
      this.lblScheduleType.TabIndex = 8;
      this.lblScheduleType.Text = "Schedule type";
      //
      // edScheduleType
      //
      this.edScheduleType.DbController = this.dbController;
      this.edScheduleType.DbFieldName = "SCHEDULE_TYPE";
      this.edScheduleType.LabelControl = this.lblScheduleType;
      this.edScheduleType.Location = new System.Drawing.Point(171, 144);
      this.edScheduleType.Name = "edScheduleType";
      this.edScheduleType.Size = new System.Drawing.Size(120, 20);
      this.edScheduleType.TabIndex = 9;
      //
      // lblSchedule
      //
      this.lblSchedule.Appearance.Options.UseTextOptions = true;
      this.lblSchedule.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblSchedule.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblSchedule.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblSchedule.Location = new System.Drawing.Point(17, 170);
      this.lblSchedule.Name = "lblSchedule";
      this.lblSchedule.Size = new System.Drawing.Size(150, 26);
      this.lblSchedule.TabIndex = 10;
      this.lblSchedule.Text = "Schedule";
      //
      // edSchedule
      //
      this.edSchedule.DbController = this.dbController;
      this.edSchedule.DbFieldName = "SCHEDULE";
      this.edSchedule.LabelControl = this.lblSchedule;
      this.edSchedule.Location = new System.Drawing.Point(171, 174);
      this.edSchedule.Name = "edSchedule";
      this.edSchedule.Size = new System.Drawing.Size(120, 20);
      this.edSchedule.TabIndex = 11;
      //
      // lblScheduleTime
      //
      this.lblScheduleTime.Appearance.Options.UseTextOptions = true;
      this.lblScheduleTime.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblScheduleTime.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblScheduleTime.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblScheduleTime.Location = new System.Drawing.Point(17, 200);
      this.lblScheduleTime.Name = "lblScheduleTime";
      this.lblScheduleTime.Size = new System.Drawing.Size(150, 26);
      this.lblScheduleTime.TabIndex = 12;
      this.lblScheduleTime.Text = "Schedule time";
      //
      // edScheduleTime
      //
      this.edScheduleTime.DbController = this.dbController;
      this.edScheduleTime.DbFieldName = "SCHEDULE_TIME";
      this.edScheduleTime.LabelControl = this.lblScheduleTime;
      this.edScheduleTime.Location = new System.Drawing.Point(171, 204);
      this.edScheduleTime.Name = "edScheduleTime";
      this.edScheduleTime.Size = new System.Drawing.Size(120, 20);
      this.edScheduleTime.TabIndex = 13;
      //
      // lblTimeUnit
      //
      this.lblTimeUnit.Appearance.Options.UseTextOptions = true;
      this.lblTimeUnit.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblTimeUnit.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblTimeUnit.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblTimeUnit.Location = new System.Drawing.Point(17, 230);
      this.lblTimeUnit.Name = "lblTimeUnit";
      this.lblTimeUnit.Size = new System.Drawing.Size(150, 26);
      this.lblTimeUnit.TabIndex = 14;
      this.lblTimeUnit.Text = "Period from unit";
      //
      // edTimeUnit
      //
      this.edTimeUnit.DbController = this.dbController;
      this.edTimeUnit.DbFieldName = "TIME_UNIT";
      this.edTimeUnit.LabelControl = this.lblTimeUnit;
      this.edTimeUnit.Location = new System.Drawing.Point(171, 234);
      this.edTimeUnit.Name = "edTimeUnit";
      this.edTimeUnit.Size = new System.Drawing.Size(120, 20);
      this.edTimeUnit.TabIndex = 15;
      //
      // lblTimeLowerBound
      //
      this.lblTimeLowerBound.Appearance.Options.UseTextOptions = true;
      this.lblTimeLowerBound.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblTimeLowerBound.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblTimeLowerBound.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblTimeLowerBound.Location = new System.Drawing.Point(17, 260);
      this.lblTimeLowerBound.Name = "lblTimeLowerBound";
      this.lblTimeLowerBound.Size = new System.Drawing.Size(150, 26);
      this.lblTimeLowerBound.TabIndex = 16;
      this.lblTimeLowerBound.Text = "Period from";
      //
      // edTimeLowerBound
      //
      this.edTimeLowerBound.DbController = this.dbController;
      this.edTimeLowerBound.DbFieldName = "TIME_LOWER_BOUND";
      this.edTimeLowerBound.LabelControl = this.lblTimeLowerBound;
      this.edTimeLowerBound.Location = new System.Drawing.Point(171, 264);
      this.edTimeLowerBound.Name = "edTimeLowerBound";
      this.edTimeLowerBound.Size = new System.Drawing.Size(120, 20);
      this.edTimeLowerBound.TabIndex = 17;
      //
      // lblTimeUnitUB
      //
      this.lblTimeUnitUB.Appearance.Options.UseTextOptions = true;
      this.lblTimeUnitUB.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblTimeUnitUB.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblTimeUnitUB.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblTimeUnitUB.Location = new System.Drawing.Point(17, 290);
      this.lblTimeUnitUB.Name = "lblTimeUnitUB";
      this.lblTimeUnitUB.Size = new System.Drawing.Size(150, 26);
      this.lblTimeUnitUB.TabIndex = 18;
      this.lblTimeUnitUB.Text = "Period to unit";
      //
      // edTimeUnitUB
      //
      this.edTimeUnitUB.DbController = this.dbController;
      this.edTimeUnitUB.DbFieldName = "TIME_UNIT_UB";
      this.edTimeUnitUB.LabelControl = this.lblTimeUnitUB;
      this.edTimeUnitUB.Location = new System.Drawing.Point(171, 294);
      this.edTimeUnitUB.Name = "edTimeUnitUB";
      this.edTimeUnitUB.Size = new System.Drawing.Size(120, 20);
      this.edTimeUnitUB.TabIndex = 19;
      //
      // lblTimeUpperBound
      //
      this.lblTimeUpperBound.Appearance.Options.UseTextOptions = true;
      this.lblTimeUpperBound.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblTimeUpperBound.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblTimeUpperBound.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblTimeUpperBound.Location = new System.Drawing.Point(17, 320);
      this.lblTimeUpperBound.Name = "lblTimeUpperBound";
      this.lblTimeUpperBound.Size = new System.Drawing.Size(150, 26);
      this.lblTimeUpperBound.TabIndex = 20;
      this.lblTimeUpperBound.Text = "Period to";
      //
      // edTimeUpperBound
      //
      this.edTimeUpperBound.DbController = this.dbController;
      this.edTimeUpperBound.DbFieldName = "TIME_UPPER_BOUND";
      this.edTimeUpperBound.LabelControl = this.lblTimeUpperBound;
      this.edTimeUpperBound.Location = new System.Drawing.Point(171, 324);
      this.edTimeUpperBound.Name = "edTimeUpperBound";
      this.edTimeUpperBound.Size = new System.Drawing.Size(120, 20);
      this.edTimeUpperBound.TabIndex = 21;
      //
      // lblScheduleAction
      //
      this.lblScheduleAction.Appearance.Options.UseTextOptions = true;
      this.lblScheduleAction.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblScheduleAction.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblScheduleAction.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblScheduleAction.Location = new System.Drawing.Point(17, 350);
      this.lblScheduleAction.Name = "lblScheduleAction";
      this.lblScheduleAction.Size = new System.Drawing.Size(150, 26);
      this.lblScheduleAction.TabIndex = 22;
      this.lblScheduleAction.Text = "Action";
      //
      // edScheduleAction
      //
      this.edScheduleAction.DbController = this.dbController;
      this.edScheduleAction.DbFieldName = "SCHEDULE_ACTION";
      this.edScheduleAction.LabelControl = this.lblScheduleAction;
      this.edScheduleAction.Location = new System.Drawing.Point(171, 354);
      this.edScheduleAction.Name = "edScheduleAction";
      this.edScheduleAction.Size = new System.Drawing.Size(120, 20);
      this.edScheduleAction.TabIndex = 23;
      //
      // lblPrinter
      //
      this.lblPrinter.Appearance.Options.UseTextOptions = true;
      this.lblPrinter.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblPrinter.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblPrinter.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblPrinter.Location = new System.Drawing.Point(17, 380);
      this.lblPrinter.Name = "lblPrinter";
      this.lblPrinter.Size = new System.Drawing.Size(150, 26);
      this.lblPrinter.TabIndex = 24;
      this.lblPrinter.Text = "Printer";
      //
      // edPrinter
      //
      this.edPrinter.DbController = this.dbController;
      this.edPrinter.DbFieldName = "PRINTER_NAME";
      this.edPrinter.LabelControl = this.lblPrinter;
      this.edPrinter.Location = new System.Drawing.Point(171, 384);
      this.edPrinter.Name = "edPrinter";
      this.edPrinter.Size = new System.Drawing.Size(260, 20);
      this.edPrinter.TabIndex = 25;
      //
      // lblMailSender
      //
      this.lblMailSender.Appearance.Options.UseTextOptions = true;
      this.lblMailSender.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblMailSender.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblMailSender.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblMailSender.Location = new System.Drawing.Point(17, 410);
      this.lblMailSender.Name = "lblMailSender";
      this.lblMailSender.Size = new System.Drawing.Size(150, 26);
      this.lblMailSender.TabIndex = 26;
      this.lblMailSender.Text = "Mail sender";
      //
      // edMailSender
      //
      this.edMailSender.DbController = this.dbController;
      this.edMailSender.DbFieldName = "MAIL_SENDER";
      this.edMailSender.LabelControl = this.lblMailSender;
      this.edMailSender.Location = new System.Drawing.Point(171, 414);
      this.edMailSender.Name = "edMailSender";
      this.edMailSender.Size = new System.Drawing.Size(260, 20);
      this.edMailSender.TabIndex = 27;
      //
      // lblSmtpServer
      //
      this.lblSmtpServer.Appearance.Options.UseTextOptions = true;
      this.lblSmtpServer.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblSmtpServer.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblSmtpServer.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblSmtpServer.Location = new System.Drawing.Point(17, 440);
      this.lblSmtpServer.Name = "lblSmtpServer";
      this.lblSmtpServer.Size = new System.Drawing.Size(150, 26);
      this.lblSmtpServer.TabIndex = 28;
      this.lblSmtpServer.Text = "SMTP server";
      //
      // edSmtpServer
      //
      this.edSmtpServer.DbController = this.dbController;
      this.edSmtpServer.DbFieldName = "SMTP_SERVER";
      this.edSmtpServer.LabelControl = this.lblSmtpServer;
      this.edSmtpServer.Location = new System.Drawing.Point(171, 444);
      this.edSmtpServer.Name = "edSmtpServer";
      this.edSmtpServer.Size = new System.Drawing.Size(260, 20);
      this.edSmtpServer.TabIndex = 29;
      //
      // lblSmtpPort
      //
      this.lblSmtpPort.Appearance.Options.UseTextOptions = true;
      this.lblSmtpPort.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblSmtpPort.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblSmtpPort.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblSmtpPort.Location = new System.Drawing.Point(17, 470);
      this.lblSmtpPort.Name = "lblSmtpPort";
      this.lblSmtpPort.Size = new System.Drawing.Size(150, 26);
      this.lblSmtpPort.TabIndex = 30;
      this.lblSmtpPort.Text = "SMTP port";
      //
      // edSmtpPort
      //
      this.edSmtpPort.DbController = this.dbController;
      this.edSmtpPort.DbFieldName = "SMTP_PORT";
      this.edSmtpPort.LabelControl = this.lblSmtpPort;
      this.edSmtpPort.Location = new System.Drawing.Point(171, 474);
      this.edSmtpPort.Name = "edSmtpPort";
      this.edSmtpPort.Size = new System.Drawing.Size(120, 20);
      this.edSmtpPort.TabIndex = 31;
      //
      // lblSmtpUserName
      //
      this.lblSmtpUserName.Appearance.Options.UseTextOptions = true;
      this.lblSmtpUserName.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblSmtpUserName.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblSmtpUserName.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblSmtpUserName.Location = new System.Drawing.Point(17, 500);
      this.lblSmtpUserName.Name = "lblSmtpUserName";
      this.lblSmtpUserName.Size = new System.Drawing.Size(150, 26);
      this.lblSmtpUserName.TabIndex = 32;
      this.lblSmtpUserName.Text = "SMTP user name";
      //
      // edSmtpUserName
      //
      this.edSmtpUserName.DbController = this.dbController;
      this.edSmtpUserName.DbFieldName = "SMTP_USERNAME";
      this.edSmtpUserName.LabelControl = this.lblSmtpUserName;
      this.edSmtpUserName.Location = new System.Drawing.Point(171, 504);
      this.edSmtpUserName.Name = "edSmtpUserName";
      this.edSmtpUserName.Size = new System.Drawing.Size(260, 20);
      this.edSmtpUserName.TabIndex = 33;
      //
      // lblSmtpPassword
      //
      this.lblSmtpPassword.Appearance.Options.UseTextOptions = true;
      this.lblSmtpPassword.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblSmtpPassword.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblSmtpPassword.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblSmtpPassword.Location = new System.Drawing.Point(17, 530);
      this.lblSmtpPassword.Name = "lblSmtpPassword";
      this.lblSmtpPassword.Size = new System.Drawing.Size(150, 26);
      this.lblSmtpPassword.TabIndex = 34;
      this.lblSmtpPassword.Text = "SMTP password";
      //
      // edSmtpPassword
      //
      this.edSmtpPassword.DbController = this.dbController;
      this.edSmtpPassword.DbFieldName = "SMTP_PASSWORD";
      this.edSmtpPassword.LabelControl = this.lblSmtpPassword;
      this.edSmtpPassword.Location = new System.Drawing.Point(171, 534);
      this.edSmtpPassword.Name = "edSmtpPassword";
      this.edSmtpPassword.Properties.PasswordChar = '*';
      this.edSmtpPassword.Size = new System.Drawing.Size(260, 20);
      this.edSmtpPassword.TabIndex = 35;
      //
      // chkEnableSSL
      //
      this.chkEnableSSL.DbController = this.dbController;
      this.chkEnableSSL.DbFieldName = "ENABLE_SSL";
      this.chkEnableSSL.Location = new System.Drawing.Point(171, 564);
      this.chkEnableSSL.Name = "chkEnableSSL";
      this.chkEnableSSL.Properties.Caption = "Enable SSL";
      this.chkEnableSSL.Size = new System.Drawing.Size(260, 19);
      this.chkEnableSSL.TabIndex = 36;
      //
      // ReportSchedulingForm
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.ClientSize = new System.Drawing.Size(784, 484);
      this.MenuText = "Report scheduling";
      this.MinimumSize = new System.Drawing.Size(640, 516);
      this.Name = "ReportSchedulingForm";
      this.RibbonPageGroupName = "Report scheduling service";
      this.RibbonPageName = "Scheduler";
      this.RibbonButtonGroupName = "Report scheduling service";
      this.Text = "Report scheduling definition";
      ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
      this.pnlControls.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
      this.tabControl.ResumeLayout(false);
      this.tabMainDefinitions.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbOperator.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edHost.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edScheduleType.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edSchedule.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edScheduleTime.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edTimeUnit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edTimeLowerBound.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edTimeUnitUB.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edTimeUpperBound.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edScheduleAction.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edPrinter.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edMailSender.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edSmtpServer.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edSmtpPort.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edSmtpUserName.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edSmtpPassword.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkEnableSSL.Properties)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion
  }
}
