using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin.StandardForms.Scheduler
{
  /// <summary>
  /// Timetables of the scheduler (table scheduler_timetables): code, description, type
  /// (Timetable.TimeTableType) and status.
  /// </summary>
  public class SchedulerTimetables : FormBase
  {
    private QUAVORIXLabelControl lblCode;
    private DbTextEdit edCode;
    private QUAVORIXLabelControl lblDescription;
    private DbTextEdit edDescription;
    private QUAVORIXLabelControl lblType;
    private DbTextEdit edType;
    private QUAVORIXLabelControl lblStatus;
    private DbTextEdit edStatus;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    public SchedulerTimetables()
    {
      InitializeComponent();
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
      this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edDescription = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblType = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edType = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblStatus = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edStatus = new QUAVORIX.Admin.Components.DbTextEdit();
      ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
      this.pnlControls.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edType.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edStatus.Properties)).BeginInit();
      this.SuspendLayout();
      //
      // pnlControls
      //
      this.pnlControls.Controls.Add(this.lblCode);
      this.pnlControls.Controls.Add(this.edCode);
      this.pnlControls.Controls.Add(this.lblDescription);
      this.pnlControls.Controls.Add(this.edDescription);
      this.pnlControls.Controls.Add(this.lblType);
      this.pnlControls.Controls.Add(this.edType);
      this.pnlControls.Controls.Add(this.lblStatus);
      this.pnlControls.Controls.Add(this.edStatus);
      this.pnlControls.Size = new System.Drawing.Size(587, 484);
      //
      // dbController
      //
      this.dbController.DbTableName = "SCHEDULER_TIMETABLES";
      this.dbController.SearchColumnNames = new string[] {
        "Code",
        "Description"};
      this.dbController.SearchStatement = new string[] {
        "SELECT id, code, description ",
        "FROM scheduler_timetables t ",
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
      // lblType
      //
      this.lblType.Appearance.Options.UseTextOptions = true;
      this.lblType.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblType.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblType.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblType.Location = new System.Drawing.Point(17, 80);
      this.lblType.Name = "lblType";
      this.lblType.Size = new System.Drawing.Size(150, 26);
      this.lblType.TabIndex = 4;
      this.lblType.Text = "Type";
      //
      // edType
      //
      this.edType.DbController = this.dbController;
      this.edType.DbFieldName = "TYPE";
      this.edType.LabelControl = this.lblType;
      this.edType.Location = new System.Drawing.Point(171, 84);
      this.edType.Name = "edType";
      this.edType.Size = new System.Drawing.Size(120, 20);
      this.edType.TabIndex = 5;
      //
      // lblStatus
      //
      this.lblStatus.Appearance.Options.UseTextOptions = true;
      this.lblStatus.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblStatus.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblStatus.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblStatus.Location = new System.Drawing.Point(17, 110);
      this.lblStatus.Name = "lblStatus";
      this.lblStatus.Size = new System.Drawing.Size(150, 26);
      this.lblStatus.TabIndex = 6;
      this.lblStatus.Text = "Status";
      //
      // edStatus
      //
      this.edStatus.DbController = this.dbController;
      this.edStatus.DbFieldName = "STATUS";
      this.edStatus.LabelControl = this.lblStatus;
      this.edStatus.Location = new System.Drawing.Point(171, 114);
      this.edStatus.Name = "edStatus";
      this.edStatus.Size = new System.Drawing.Size(120, 20);
      this.edStatus.TabIndex = 7;
      //
      // SchedulerTimetables
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.ClientSize = new System.Drawing.Size(784, 484);
      this.MenuText = "Timetables";
      this.MinimumSize = new System.Drawing.Size(640, 516);
      this.Name = "SchedulerTimetables";
      this.RibbonPageGroupName = "Jobs";
      this.RibbonPageName = "Scheduler";
      this.Text = "Timetables";
      ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
      this.pnlControls.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edType.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edStatus.Properties)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion
  }
}
