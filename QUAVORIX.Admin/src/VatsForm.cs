using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin
{
  /// <summary>
  /// VAT rates (table vats): code, description, percentage, tax rebate and notes, on the main
  /// page of the tab control where plug-ins add theirs.
  /// </summary>
  public class VatsForm : FormBase
  {
    private DevExpress.XtraTab.XtraTabControl tabControl;
    private DevExpress.XtraTab.XtraTabPage tabPageMain;
    private QUAVORIXLabelControl lblCode;
    private DbTextEdit edCode;
    private QUAVORIXLabelControl lblDescription;
    private DbTextEdit edDescription;
    private QUAVORIXLabelControl lblVatPercent;
    private DbTextEdit edVatPercent;
    private QUAVORIXLabelControl lblTaxRebatePercent;
    private DbTextEdit edTaxRebatePercent;
    private QUAVORIXLabelControl lblTaxRebateThreshold;
    private DbTextEdit edTaxRebateThreshold;
    private QUAVORIXLabelControl lblNotes;
    private DbTextEdit edNotes;
    private QUAVORIXLabelControl lblVisibilityCriteria;
    private DbSearchComboBox cbVisibilityCriteria;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    public VatsForm()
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
      this.tabControl = new DevExpress.XtraTab.XtraTabControl();
      this.tabPageMain = new DevExpress.XtraTab.XtraTabPage();
      this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edDescription = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblVatPercent = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edVatPercent = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblTaxRebatePercent = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edTaxRebatePercent = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblTaxRebateThreshold = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edTaxRebateThreshold = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblNotes = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edNotes = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblVisibilityCriteria = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.cbVisibilityCriteria = new QUAVORIX.Admin.Components.DbSearchComboBox();
      ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
      this.pnlControls.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
      this.tabControl.SuspendLayout();
      this.tabPageMain.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edVatPercent.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edTaxRebatePercent.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edTaxRebateThreshold.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edNotes.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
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
      this.tabControl.SelectedTabPage = this.tabPageMain;
      this.tabControl.TabIndex = 0;
      this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
      this.tabPageMain});
      //
      // tabPageMain
      //
      this.tabPageMain.Name = "tabPageMain";
      this.tabPageMain.Text = "Main definitions";
      this.tabPageMain.Controls.Add(this.lblCode);
      this.tabPageMain.Controls.Add(this.edCode);
      this.tabPageMain.Controls.Add(this.lblDescription);
      this.tabPageMain.Controls.Add(this.edDescription);
      this.tabPageMain.Controls.Add(this.lblVatPercent);
      this.tabPageMain.Controls.Add(this.edVatPercent);
      this.tabPageMain.Controls.Add(this.lblTaxRebatePercent);
      this.tabPageMain.Controls.Add(this.edTaxRebatePercent);
      this.tabPageMain.Controls.Add(this.lblTaxRebateThreshold);
      this.tabPageMain.Controls.Add(this.edTaxRebateThreshold);
      this.tabPageMain.Controls.Add(this.lblNotes);
      this.tabPageMain.Controls.Add(this.edNotes);
      this.tabPageMain.Controls.Add(this.lblVisibilityCriteria);
      this.tabPageMain.Controls.Add(this.cbVisibilityCriteria);
      //
      // dbController
      //
      this.dbController.DbTableName = "VATS";
      this.dbController.SearchColumnNames = new string[] {
        "Code",
        "Description"};
      this.dbController.SearchStatement = new string[] {
        "SELECT id, code, description, !!ReadOnlyVisibility(v.) ",
        "FROM vats v ",
        "WHERE 1=1 ",
        "!!VisibilityChildFilter(v.) ",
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
      // lblVatPercent
      //
      this.lblVatPercent.Appearance.Options.UseTextOptions = true;
      this.lblVatPercent.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblVatPercent.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblVatPercent.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblVatPercent.Location = new System.Drawing.Point(17, 80);
      this.lblVatPercent.Name = "lblVatPercent";
      this.lblVatPercent.Size = new System.Drawing.Size(150, 26);
      this.lblVatPercent.TabIndex = 4;
      this.lblVatPercent.Text = "VAT percent";
      //
      // edVatPercent
      //
      this.edVatPercent.DbController = this.dbController;
      this.edVatPercent.DbFieldName = "VAT_PERCENT";
      this.edVatPercent.LabelControl = this.lblVatPercent;
      this.edVatPercent.Location = new System.Drawing.Point(171, 84);
      this.edVatPercent.Name = "edVatPercent";
      this.edVatPercent.Size = new System.Drawing.Size(120, 20);
      this.edVatPercent.TabIndex = 5;
      //
      // lblTaxRebatePercent
      //
      this.lblTaxRebatePercent.Appearance.Options.UseTextOptions = true;
      this.lblTaxRebatePercent.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblTaxRebatePercent.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblTaxRebatePercent.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblTaxRebatePercent.Location = new System.Drawing.Point(17, 110);
      this.lblTaxRebatePercent.Name = "lblTaxRebatePercent";
      this.lblTaxRebatePercent.Size = new System.Drawing.Size(150, 26);
      this.lblTaxRebatePercent.TabIndex = 6;
      this.lblTaxRebatePercent.Text = "Tax rebate percent";
      //
      // edTaxRebatePercent
      //
      this.edTaxRebatePercent.DbController = this.dbController;
      this.edTaxRebatePercent.DbFieldName = "TAX_REBATE_PERCENT";
      this.edTaxRebatePercent.LabelControl = this.lblTaxRebatePercent;
      this.edTaxRebatePercent.Location = new System.Drawing.Point(171, 114);
      this.edTaxRebatePercent.Name = "edTaxRebatePercent";
      this.edTaxRebatePercent.Size = new System.Drawing.Size(120, 20);
      this.edTaxRebatePercent.TabIndex = 7;
      //
      // lblTaxRebateThreshold
      //
      this.lblTaxRebateThreshold.Appearance.Options.UseTextOptions = true;
      this.lblTaxRebateThreshold.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblTaxRebateThreshold.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblTaxRebateThreshold.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblTaxRebateThreshold.Location = new System.Drawing.Point(17, 140);
      this.lblTaxRebateThreshold.Name = "lblTaxRebateThreshold";
      this.lblTaxRebateThreshold.Size = new System.Drawing.Size(150, 26);
      this.lblTaxRebateThreshold.TabIndex = 8;
      this.lblTaxRebateThreshold.Text = "Tax rebate threshold";
      //
      // edTaxRebateThreshold
      //
      this.edTaxRebateThreshold.DbController = this.dbController;
      this.edTaxRebateThreshold.DbFieldName = "TAX_REBATE_THRESHOLD";
      this.edTaxRebateThreshold.LabelControl = this.lblTaxRebateThreshold;
      this.edTaxRebateThreshold.Location = new System.Drawing.Point(171, 144);
      this.edTaxRebateThreshold.Name = "edTaxRebateThreshold";
      this.edTaxRebateThreshold.Size = new System.Drawing.Size(120, 20);
      this.edTaxRebateThreshold.TabIndex = 9;
      //
      // lblNotes
      //
      this.lblNotes.Appearance.Options.UseTextOptions = true;
      this.lblNotes.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblNotes.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblNotes.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblNotes.Location = new System.Drawing.Point(17, 170);
      this.lblNotes.Name = "lblNotes";
      this.lblNotes.Size = new System.Drawing.Size(150, 26);
      this.lblNotes.TabIndex = 10;
      this.lblNotes.Text = "Notes";
      //
      // edNotes
      //
      this.edNotes.DbController = this.dbController;
      this.edNotes.DbFieldName = "NOTES";
      this.edNotes.LabelControl = this.lblNotes;
      this.edNotes.Location = new System.Drawing.Point(171, 174);
      this.edNotes.Name = "edNotes";
      this.edNotes.Size = new System.Drawing.Size(260, 20);
      this.edNotes.TabIndex = 11;
      //
      // lblVisibilityCriteria
      //
      this.lblVisibilityCriteria.Appearance.Options.UseTextOptions = true;
      this.lblVisibilityCriteria.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblVisibilityCriteria.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblVisibilityCriteria.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblVisibilityCriteria.Location = new System.Drawing.Point(17, 200);
      this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
      this.lblVisibilityCriteria.Size = new System.Drawing.Size(150, 26);
      this.lblVisibilityCriteria.TabIndex = 12;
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
      this.cbVisibilityCriteria.Location = new System.Drawing.Point(171, 204);
      this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
      this.cbVisibilityCriteria.Size = new System.Drawing.Size(260, 20);
      this.cbVisibilityCriteria.TabIndex = 13;
      //
      // VatsForm
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.ClientSize = new System.Drawing.Size(784, 484);
      this.MenuText = "VAT rates";
      this.MinimumSize = new System.Drawing.Size(640, 516);
      this.Name = "VatsForm";
      this.RibbonPageGroupName = "Sale items";
      this.RibbonPageName = "Sale items";
      this.Text = "VAT rates definition";
      ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
      this.pnlControls.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
      this.tabControl.ResumeLayout(false);
      this.tabPageMain.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edVatPercent.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edTaxRebatePercent.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edTaxRebateThreshold.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edNotes.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion
  }
}
