using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin
{
  /// <summary>
  /// Counters shared by the tills (table shared_counters): values, reset and offline
  /// confirmation.
  /// </summary>
  public class SharedCountersForm : FormBase
  {
    private QUAVORIXLabelControl lblCode;
    private DbTextEdit edCode;
    private QUAVORIXLabelControl lblDescription;
    private DbTextEdit edDescription;
    private QUAVORIXLabelControl lblLastValue;
    private DbTextEdit edLastValue;
    private QUAVORIXLabelControl lblMaxValue;
    private DbTextEdit edMaxValue;
    private QUAVORIXLabelControl lblResetValue;
    private DbTextEdit edResetValue;
    private QUAVORIXLabelControl lblCyclicResetValue;
    private DbTextEdit edCyclicResetValue;
    private DbCheckEdit chkConfirmOfflineValues;
    private QUAVORIXLabelControl lblVisibilityCriteria;
    private DbSearchComboBox cbVisibilityCriteria;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    public SharedCountersForm()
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
      this.lblLastValue = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edLastValue = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblMaxValue = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edMaxValue = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblResetValue = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edResetValue = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblCyclicResetValue = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edCyclicResetValue = new QUAVORIX.Admin.Components.DbTextEdit();
      this.chkConfirmOfflineValues = new QUAVORIX.Admin.Components.DbCheckEdit();
      this.lblVisibilityCriteria = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.cbVisibilityCriteria = new QUAVORIX.Admin.Components.DbSearchComboBox();
      ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
      this.pnlControls.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edLastValue.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edMaxValue.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edResetValue.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edCyclicResetValue.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkConfirmOfflineValues.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
      this.SuspendLayout();
      //
      // pnlControls
      //
      this.pnlControls.Controls.Add(this.lblCode);
      this.pnlControls.Controls.Add(this.edCode);
      this.pnlControls.Controls.Add(this.lblDescription);
      this.pnlControls.Controls.Add(this.edDescription);
      this.pnlControls.Controls.Add(this.lblLastValue);
      this.pnlControls.Controls.Add(this.edLastValue);
      this.pnlControls.Controls.Add(this.lblMaxValue);
      this.pnlControls.Controls.Add(this.edMaxValue);
      this.pnlControls.Controls.Add(this.lblResetValue);
      this.pnlControls.Controls.Add(this.edResetValue);
      this.pnlControls.Controls.Add(this.lblCyclicResetValue);
      this.pnlControls.Controls.Add(this.edCyclicResetValue);
      this.pnlControls.Controls.Add(this.chkConfirmOfflineValues);
      this.pnlControls.Controls.Add(this.lblVisibilityCriteria);
      this.pnlControls.Controls.Add(this.cbVisibilityCriteria);
      this.pnlControls.Size = new System.Drawing.Size(587, 484);
      //
      // dbController
      //
      this.dbController.DbTableName = "SHARED_COUNTERS";
      this.dbController.SearchColumnNames = new string[] {
        "Code",
        "Description"};
      this.dbController.SearchStatement = new string[] {
        "SELECT id, code, description, !!ReadOnlyVisibility(s.) ",
        "FROM shared_counters s ",
        "WHERE 1=1 ",
        "!!VisibilityChildFilter(s.) ",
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
      // lblLastValue
      //
      this.lblLastValue.Appearance.Options.UseTextOptions = true;
      this.lblLastValue.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblLastValue.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblLastValue.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblLastValue.Location = new System.Drawing.Point(17, 80);
      this.lblLastValue.Name = "lblLastValue";
      this.lblLastValue.Size = new System.Drawing.Size(150, 26);
      this.lblLastValue.TabIndex = 4;
      this.lblLastValue.Text = "Last value";
      //
      // edLastValue
      //
      this.edLastValue.DbController = this.dbController;
      this.edLastValue.DbFieldName = "LAST_VALUE";
      this.edLastValue.LabelControl = this.lblLastValue;
      this.edLastValue.Location = new System.Drawing.Point(171, 84);
      this.edLastValue.Name = "edLastValue";
      this.edLastValue.Size = new System.Drawing.Size(120, 20);
      this.edLastValue.TabIndex = 5;
      //
      // lblMaxValue
      //
      this.lblMaxValue.Appearance.Options.UseTextOptions = true;
      this.lblMaxValue.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblMaxValue.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblMaxValue.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblMaxValue.Location = new System.Drawing.Point(17, 110);
      this.lblMaxValue.Name = "lblMaxValue";
      this.lblMaxValue.Size = new System.Drawing.Size(150, 26);
      this.lblMaxValue.TabIndex = 6;
      this.lblMaxValue.Text = "Maximum value";
      //
      // edMaxValue
      //
      this.edMaxValue.DbController = this.dbController;
      this.edMaxValue.DbFieldName = "MAX_VALUE";
      this.edMaxValue.LabelControl = this.lblMaxValue;
      this.edMaxValue.Location = new System.Drawing.Point(171, 114);
      this.edMaxValue.Name = "edMaxValue";
      this.edMaxValue.Size = new System.Drawing.Size(120, 20);
      this.edMaxValue.TabIndex = 7;
      //
      // lblResetValue
      //
      this.lblResetValue.Appearance.Options.UseTextOptions = true;
      this.lblResetValue.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblResetValue.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblResetValue.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblResetValue.Location = new System.Drawing.Point(17, 140);
      this.lblResetValue.Name = "lblResetValue";
      this.lblResetValue.Size = new System.Drawing.Size(150, 26);
      this.lblResetValue.TabIndex = 8;
      this.lblResetValue.Text = "Reset value";
      //
      // edResetValue
      //
      this.edResetValue.DbController = this.dbController;
      this.edResetValue.DbFieldName = "RESET_VALUE";
      this.edResetValue.LabelControl = this.lblResetValue;
      this.edResetValue.Location = new System.Drawing.Point(171, 144);
      this.edResetValue.Name = "edResetValue";
      this.edResetValue.Size = new System.Drawing.Size(120, 20);
      this.edResetValue.TabIndex = 9;
      //
      // lblCyclicResetValue
      //
      this.lblCyclicResetValue.Appearance.Options.UseTextOptions = true;
      this.lblCyclicResetValue.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblCyclicResetValue.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblCyclicResetValue.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblCyclicResetValue.Location = new System.Drawing.Point(17, 170);
      this.lblCyclicResetValue.Name = "lblCyclicResetValue";
      this.lblCyclicResetValue.Size = new System.Drawing.Size(150, 26);
      this.lblCyclicResetValue.TabIndex = 10;
      this.lblCyclicResetValue.Text = "Cyclic reset value";
      //
      // edCyclicResetValue
      //
      this.edCyclicResetValue.DbController = this.dbController;
      this.edCyclicResetValue.DbFieldName = "CYCLIC_RESET_VALUE";
      this.edCyclicResetValue.LabelControl = this.lblCyclicResetValue;
      this.edCyclicResetValue.Location = new System.Drawing.Point(171, 174);
      this.edCyclicResetValue.Name = "edCyclicResetValue";
      this.edCyclicResetValue.Size = new System.Drawing.Size(120, 20);
      this.edCyclicResetValue.TabIndex = 11;
      //
      // chkConfirmOfflineValues
      //
      this.chkConfirmOfflineValues.DbController = this.dbController;
      this.chkConfirmOfflineValues.DbFieldName = "CONFIRM_OFFLINE_VALUES";
      this.chkConfirmOfflineValues.Location = new System.Drawing.Point(171, 204);
      this.chkConfirmOfflineValues.Name = "chkConfirmOfflineValues";
      this.chkConfirmOfflineValues.Properties.Caption = "Confirm offline values";
      this.chkConfirmOfflineValues.Size = new System.Drawing.Size(260, 19);
      this.chkConfirmOfflineValues.TabIndex = 12;
      //
      // lblVisibilityCriteria
      //
      this.lblVisibilityCriteria.Appearance.Options.UseTextOptions = true;
      this.lblVisibilityCriteria.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblVisibilityCriteria.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblVisibilityCriteria.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblVisibilityCriteria.Location = new System.Drawing.Point(17, 230);
      this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
      this.lblVisibilityCriteria.Size = new System.Drawing.Size(150, 26);
      this.lblVisibilityCriteria.TabIndex = 13;
      this.lblVisibilityCriteria.Text = "Visibility criteria";
      //
      // cbVisibilityCriteria
      //
      this.cbVisibilityCriteria.ComboFillSql = new string[] {
        "SELECT visibility_criteria.id, visibility_criteria.code, visibility_criteria.description, !!ReadOnlyVisibilityTable",
        "FROM visibility_criteria",
        "WHERE 1=1",
        "!!VisibilityTableFilter"};
      this.cbVisibilityCriteria.SearchColumnNames = new string[] {
        "Code",
        "Description"};
      this.cbVisibilityCriteria.ToOpenFormName = null;
      this.cbVisibilityCriteria.EditWidth = 80;
      this.cbVisibilityCriteria.DbController = this.dbController;
      this.cbVisibilityCriteria.DbFieldName = "VISIBILITY_CRITERIA_ID";
      this.cbVisibilityCriteria.LabelControl = this.lblVisibilityCriteria;
      this.cbVisibilityCriteria.Location = new System.Drawing.Point(171, 234);
      this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
      this.cbVisibilityCriteria.Size = new System.Drawing.Size(260, 20);
      this.cbVisibilityCriteria.TabIndex = 14;
      //
      // SharedCountersForm
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.ClientSize = new System.Drawing.Size(784, 484);
      this.MenuText = "Shared counters";
      this.MinimumSize = new System.Drawing.Size(640, 516);
      this.Name = "SharedCountersForm";
      this.RibbonPageGroupName = "General";
      this.RibbonPageName = "System";
      this.Text = "Shared counters definition";
      ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
      this.pnlControls.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edLastValue.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edMaxValue.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edResetValue.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edCyclicResetValue.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkConfirmOfflineValues.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion
  }
}
