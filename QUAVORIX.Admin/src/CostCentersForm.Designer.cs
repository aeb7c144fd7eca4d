using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin
{
  partial class CostCentersForm
  {
    private QUAVORIXLabelControl lblCode;
    private QUAVORIXLabelControl lblDescription;
    private QUAVORIXLabelControl lblNotes;

    private DbTextEdit edCode;
    private DbTextEdit edDescription;
    private DbTextEdit edNotes;

    private DbCheckEdit chkIsValid;

    protected DbSearchComboBox cbVisibilityCriteria;
    protected QUAVORIXLabelControl lblVisibilityCriteria;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    public CostCentersForm()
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CostCentersForm));
      this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edDescription = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edNotes = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblNotes = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.chkIsValid = new QUAVORIX.Admin.Components.DbCheckEdit();
      this.cbVisibilityCriteria = new QUAVORIX.Admin.Components.DbSearchComboBox();
      this.lblVisibilityCriteria = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
      this.pnlControls.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edNotes.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkIsValid.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
      this.SuspendLayout();
      // 
      // pnlControls
      // 
      this.pnlControls.Controls.Add(this.cbVisibilityCriteria);
      this.pnlControls.Controls.Add(this.chkIsValid);
      this.pnlControls.Controls.Add(this.lblVisibilityCriteria);
      this.pnlControls.Controls.Add(this.lblNotes);
      this.pnlControls.Controls.Add(this.lblDescription);
      this.pnlControls.Controls.Add(this.lblCode);
      this.pnlControls.Controls.Add(this.edNotes);
      this.pnlControls.Controls.Add(this.edDescription);
      this.pnlControls.Controls.Add(this.edCode);
      this.pnlControls.Size = new System.Drawing.Size(587, 484);
      // 
      // dbController
      // 
      this.dbController.DbTableName = "COST_CENTERS";
      this.dbController.SearchColumnNames = new string[] {
        "Code",
        "Description"};
      this.dbController.SearchStatement = new string[] {
        "SELECT id,code,description, !!ReadOnlyVisibility(c.) ",
        "FROM cost_centers c ",
        "WHERE 1=1 ",
        "!!VisibilityChildFilter(c.) ",
        "ORDER BY code"};
      // 
      // edCode
      // 
      this.edCode.DbController = this.dbController;
      this.edCode.DbFieldName = "CODE";
      this.edCode.LabelControl = this.lblCode;
      this.edCode.Location = new System.Drawing.Point(121, 24);
      this.edCode.Name = "edCode";
      this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
      this.edCode.Size = new System.Drawing.Size(104, 20);
      this.edCode.TabIndex = 1;
      // 
      // lblCode
      // 
      this.lblCode.Appearance.Options.UseTextOptions = true;
      this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblCode.Location = new System.Drawing.Point(17, 20);
      this.lblCode.Name = "lblCode";
      this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblCode.Size = new System.Drawing.Size(100, 26);
      this.lblCode.TabIndex = 0;
      this.lblCode.Text = "Code";
      this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // edDescription
      // 
      this.edDescription.DbController = this.dbController;
      this.edDescription.DbFieldName = "DESCRIPTION";
      this.edDescription.LabelControl = this.lblDescription;
      this.edDescription.Location = new System.Drawing.Point(121, 68);
      this.edDescription.Name = "edDescription";
      this.edDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
      this.edDescription.Size = new System.Drawing.Size(248, 20);
      this.edDescription.TabIndex = 3;
      // 
      // lblDescription
      // 
      this.lblDescription.Appearance.Options.UseTextOptions = true;
      this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblDescription.Location = new System.Drawing.Point(17, 64);
      this.lblDescription.Name = "lblDescription";
      this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblDescription.Size = new System.Drawing.Size(100, 26);
      this.lblDescription.TabIndex = 2;
      this.lblDescription.Text = "Description";
      this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // edNotes
      // 
      this.edNotes.DbController = this.dbController;
      this.edNotes.DbFieldName = "NOTES1";
      this.edNotes.LabelControl = this.lblNotes;
      this.edNotes.Location = new System.Drawing.Point(121, 158);
      this.edNotes.Name = "edNotes";
      this.edNotes.Size = new System.Drawing.Size(248, 20);
      this.edNotes.TabIndex = 5;
      // 
      // lblNotes
      // 
      this.lblNotes.Appearance.Options.UseTextOptions = true;
      this.lblNotes.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblNotes.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblNotes.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblNotes.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblNotes.Location = new System.Drawing.Point(17, 154);
      this.lblNotes.Name = "lblNotes";
      this.lblNotes.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblNotes.Size = new System.Drawing.Size(100, 26);
      this.lblNotes.TabIndex = 4;
      this.lblNotes.Text = "Notes";
      this.lblNotes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // chkIsValid
      // 
      this.chkIsValid.DbController = this.dbController;
      this.chkIsValid.DbFieldName = "IS_VALID";
      this.chkIsValid.DefaultValue = true;
      this.chkIsValid.Location = new System.Drawing.Point(377, 25);
      this.chkIsValid.Name = "chkIsValid";
      this.chkIsValid.Properties.Caption = "Cost center enabled";
      this.chkIsValid.Size = new System.Drawing.Size(136, 19);
      this.chkIsValid.TabIndex = 6;
      // 
      // cbVisibilityCriteria
      // 
      this.cbVisibilityCriteria.AlphanumericSort = true;
      this.cbVisibilityCriteria.ComboFillSql = new string[] {
        "SELECT ",
        "visibility_criteria.id,",
        "  visibility_criteria.code,",
        "  visibility_criteria.description,",
        "  !!ReadOnlyVisibilityTable",
        "FROM visibility_criteria",
        "LEFT OUTER JOIN visibility_categories vc ON ",
        "  visibility_criteria.visibility_category_id = vc.id",
        "WHERE",
        "  COALESCE (vc.apply_customers, 1) = 1",
        "!!VisibilityTableFilter"};
      this.cbVisibilityCriteria.DbController = this.dbController;
      this.cbVisibilityCriteria.DbFieldName = "VISIBILITY_CRITERIA_ID";
      this.cbVisibilityCriteria.EditValue = "";
      this.cbVisibilityCriteria.EditWidth = 80;
      this.cbVisibilityCriteria.LabelControl = this.lblVisibilityCriteria;
      this.cbVisibilityCriteria.Location = new System.Drawing.Point(121, 113);
      this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
      this.cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cbVisibilityCriteria.SearchColumnNames = new string[] {
        "Code",
        "Description"};
      this.cbVisibilityCriteria.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
      this.cbVisibilityCriteria.Size = new System.Drawing.Size(248, 20);
      this.cbVisibilityCriteria.TabIndex = 12;
      this.cbVisibilityCriteria.ToOpenFormName = null;
      // 
      // lblVisibilityCriteria
      // 
      this.lblVisibilityCriteria.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.lblVisibilityCriteria.Appearance.Options.UseBackColor = true;
      this.lblVisibilityCriteria.Appearance.Options.UseTextOptions = true;
      this.lblVisibilityCriteria.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblVisibilityCriteria.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblVisibilityCriteria.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
      this.lblVisibilityCriteria.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblVisibilityCriteria.Location = new System.Drawing.Point(17, 109);
      this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
      this.lblVisibilityCriteria.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblVisibilityCriteria.Size = new System.Drawing.Size(98, 26);
      this.lblVisibilityCriteria.TabIndex = 13;
      this.lblVisibilityCriteria.Text = "Visibility criteria";
      this.lblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // CostCentersForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.ClientSize = new System.Drawing.Size(784, 484);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MenuText = "Cost centers";
      this.MinimumSize = new System.Drawing.Size(640, 516);
      this.Name = "CostCentersForm";
      this.RibbonPageGroupName = "Customers";
      this.RibbonPageName = "Environment";
      this.Text = "Cost centers definition";
      this.FillingSearchGrid += new QUAVORIX.Admin.Components.FormBase.FillSearchGridEvent(this.CostCentersForm_FillingSearchGrid);
      ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
      this.pnlControls.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edNotes.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkIsValid.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion
  }
}
