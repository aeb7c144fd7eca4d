using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin
{
  /// <summary>
  /// Production centres (table production_centers): printers and their templates, order numbers
  /// and printing behaviour; plug-ins add their pages to the tab control.
  /// </summary>
  public class ProductionCentersForm : FormBase
  {
    private DevExpress.XtraTab.XtraTabControl tabControl;
    private DevExpress.XtraTab.XtraTabPage tabMainDefinitions;
    private QUAVORIXLabelControl lblCode;
    private DbTextEdit edCode;
    private QUAVORIXLabelControl lblDescription;
    private DbTextEdit edDescription;
    private QUAVORIXLabelControl lblPrinter;
    private DbTextEdit edPrinter;
    private QUAVORIXLabelControl lblPrinter1;
    private DbSearchComboBox cbPrinter1;
    private QUAVORIXLabelControl lblPrinter2;
    private DbSearchComboBox cbPrinter2;
    private QUAVORIXLabelControl lblBackupProductionCenter;
    private DbSearchComboBox cbBackupProductionCenter;
    private QUAVORIXLabelControl lblMaxOrderNum;
    private DbTextEdit edMaxOrderNum;
    private DbCheckEdit chkJoinComments;
    private DbCheckEdit chkPrintOnlyNotifies;
    private DbCheckEdit chkRemoveDoublePrintouts;
    private QUAVORIXLabelControl lblNotes;
    private DbTextEdit edNotes;
    private QUAVORIXLabelControl lblVisibilityCriteria;
    private DbSearchComboBox cbVisibilityCriteria;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    public ProductionCentersForm()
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
      this.tabMainDefinitions = new DevExpress.XtraTab.XtraTabPage();
      this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edDescription = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblPrinter = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edPrinter = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblPrinter1 = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.cbPrinter1 = new QUAVORIX.Admin.Components.DbSearchComboBox();
      this.lblPrinter2 = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.cbPrinter2 = new QUAVORIX.Admin.Components.DbSearchComboBox();
      this.lblBackupProductionCenter = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.cbBackupProductionCenter = new QUAVORIX.Admin.Components.DbSearchComboBox();
      this.lblMaxOrderNum = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edMaxOrderNum = new QUAVORIX.Admin.Components.DbTextEdit();
      this.chkJoinComments = new QUAVORIX.Admin.Components.DbCheckEdit();
      this.chkPrintOnlyNotifies = new QUAVORIX.Admin.Components.DbCheckEdit();
      this.chkRemoveDoublePrintouts = new QUAVORIX.Admin.Components.DbCheckEdit();
      this.lblNotes = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edNotes = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblVisibilityCriteria = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.cbVisibilityCriteria = new QUAVORIX.Admin.Components.DbSearchComboBox();
      ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
      this.pnlControls.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
      this.tabControl.SuspendLayout();
      this.tabMainDefinitions.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edPrinter.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbPrinter1.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbPrinter2.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbBackupProductionCenter.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edMaxOrderNum.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkJoinComments.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkPrintOnlyNotifies.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkRemoveDoublePrintouts.Properties)).BeginInit();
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
      this.tabControl.SelectedTabPage = this.tabMainDefinitions;
      this.tabControl.TabIndex = 0;
      this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
      this.tabMainDefinitions});
      //
      // tabMainDefinitions
      //
      this.tabMainDefinitions.Name = "tabMainDefinitions";
      this.tabMainDefinitions.Text = "Main definitions";
      this.tabMainDefinitions.Controls.Add(this.lblCode);
      this.tabMainDefinitions.Controls.Add(this.edCode);
      this.tabMainDefinitions.Controls.Add(this.lblDescription);
      this.tabMainDefinitions.Controls.Add(this.edDescription);
      this.tabMainDefinitions.Controls.Add(this.lblPrinter);
      this.tabMainDefinitions.Controls.Add(this.edPrinter);
      this.tabMainDefinitions.Controls.Add(this.lblPrinter1);
      this.tabMainDefinitions.Controls.Add(this.cbPrinter1);
      this.tabMainDefinitions.Controls.Add(this.lblPrinter2);
      this.tabMainDefinitions.Controls.Add(this.cbPrinter2);
      this.tabMainDefinitions.Controls.Add(this.lblBackupProductionCenter);
      this.tabMainDefinitions.Controls.Add(this.cbBackupProductionCenter);
      this.tabMainDefinitions.Controls.Add(this.lblMaxOrderNum);
      this.tabMainDefinitions.Controls.Add(this.edMaxOrderNum);
      this.tabMainDefinitions.Controls.Add(this.chkJoinComments);
      this.tabMainDefinitions.Controls.Add(this.chkPrintOnlyNotifies);
      this.tabMainDefinitions.Controls.Add(this.chkRemoveDoublePrintouts);
      this.tabMainDefinitions.Controls.Add(this.lblNotes);
      this.tabMainDefinitions.Controls.Add(this.edNotes);
      this.tabMainDefinitions.Controls.Add(this.lblVisibilityCriteria);
      this.tabMainDefinitions.Controls.Add(this.cbVisibilityCriteria);
      //
      // dbController
      //
      this.dbController.DbTableName = "PRODUCTION_CENTERS";
      this.dbController.SearchColumnNames = new string[] {
        "Code",
        "Description"};
      this.dbController.SearchStatement = new string[] {
        "SELECT id, code, description, !!ReadOnlyVisibility(p.) ",
        "FROM production_centers p ",
        "WHERE 1=1 ",
        "!!VisibilityChildFilter(p.) ",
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
      // lblPrinter
      //
      this.lblPrinter.Appearance.Options.UseTextOptions = true;
      this.lblPrinter.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblPrinter.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblPrinter.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblPrinter.Location = new System.Drawing.Point(17, 80);
      this.lblPrinter.Name = "lblPrinter";
      this.lblPrinter.Size = new System.Drawing.Size(150, 26);
      this.lblPrinter.TabIndex = 4;
      this.lblPrinter.Text = "Printer";
      //
      // edPrinter
      //
      this.edPrinter.DbController = this.dbController;
      this.edPrinter.DbFieldName = "PRINTER";
      this.edPrinter.LabelControl = this.lblPrinter;
      this.edPrinter.Location = new System.Drawing.Point(171, 84);
      this.edPrinter.Name = "edPrinter";
      this.edPrinter.Size = new System.Drawing.Size(260, 20);
      this.edPrinter.TabIndex = 5;
      //
      // lblPrinter1
      //
      this.lblPrinter1.Appearance.Options.UseTextOptions = true;
      this.lblPrinter1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblPrinter1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblPrinter1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblPrinter1.Location = new System.Drawing.Point(17, 110);
      this.lblPrinter1.Name = "lblPrinter1";
      this.lblPrinter1.Size = new System.Drawing.Size(150, 26);
      this.lblPrinter1.TabIndex = 6;
      this.lblPrinter1.Text = "Printer 1";
      //
      // cbPrinter1
      //
      this.cbPrinter1.ComboFillSql = new string[] {
        "SELECT shared_printers.id, shared_printers.code, shared_printers.description",
        "FROM shared_printers",
        "ORDER BY code"};
      this.cbPrinter1.SearchColumnNames = new string[] {
        "Code",
        "Description"};
      this.cbPrinter1.ToOpenFormName = "SharedPrintersForm";
      this.cbPrinter1.EditWidth = 80;
      this.cbPrinter1.DbController = this.dbController;
      this.cbPrinter1.DbFieldName = "PRINTER1_ID";
      this.cbPrinter1.LabelControl = this.lblPrinter1;
      this.cbPrinter1.Location = new System.Drawing.Point(171, 114);
      this.cbPrinter1.Name = "cbPrinter1";
      this.cbPrinter1.Size = new System.Drawing.Size(260, 20);
      this.cbPrinter1.TabIndex = 7;
      //
      // lblPrinter2
      //
      this.lblPrinter2.Appearance.Options.UseTextOptions = true;
      this.lblPrinter2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblPrinter2.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblPrinter2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblPrinter2.Location = new System.Drawing.Point(17, 140);
      this.lblPrinter2.Name = "lblPrinter2";
      this.lblPrinter2.Size = new System.Drawing.Size(150, 26);
      this.lblPrinter2.TabIndex = 8;
      this.lblPrinter2.Text = "Printer 2";
      //
      // cbPrinter2
      //
      this.cbPrinter2.ComboFillSql = new string[] {
        "SELECT shared_printers.id, shared_printers.code, shared_printers.description",
        "FROM shared_printers",
        "ORDER BY code"};
      this.cbPrinter2.SearchColumnNames = new string[] {
        "Code",
        "Description"};
      this.cbPrinter2.ToOpenFormName = "SharedPrintersForm";
      this.cbPrinter2.EditWidth = 80;
      this.cbPrinter2.DbController = this.dbController;
      this.cbPrinter2.DbFieldName = "PRINTER2_ID";
      this.cbPrinter2.LabelControl = this.lblPrinter2;
      this.cbPrinter2.Location = new System.Drawing.Point(171, 144);
      this.cbPrinter2.Name = "cbPrinter2";
      this.cbPrinter2.Size = new System.Drawing.Size(260, 20);
      this.cbPrinter2.TabIndex = 9;
      //
      // lblBackupProductionCenter
      //
      this.lblBackupProductionCenter.Appearance.Options.UseTextOptions = true;
      this.lblBackupProductionCenter.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblBackupProductionCenter.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblBackupProductionCenter.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblBackupProductionCenter.Location = new System.Drawing.Point(17, 170);
      this.lblBackupProductionCenter.Name = "lblBackupProductionCenter";
      this.lblBackupProductionCenter.Size = new System.Drawing.Size(150, 26);
      this.lblBackupProductionCenter.TabIndex = 10;
      this.lblBackupProductionCenter.Text = "Backup production center";
      //
      // cbBackupProductionCenter
      //
      this.cbBackupProductionCenter.ComboFillSql = new string[] {
        "SELECT production_centers.id, production_centers.code, production_centers.description",
        "FROM production_centers",
        "ORDER BY code"};
      this.cbBackupProductionCenter.SearchColumnNames = new string[] {
        "Code",
        "Description"};
      this.cbBackupProductionCenter.ToOpenFormName = "ProductionCentersForm";
      this.cbBackupProductionCenter.EditWidth = 80;
      this.cbBackupProductionCenter.DbController = this.dbController;
      this.cbBackupProductionCenter.DbFieldName = "RF_BACKUP_PRODCENT_ID";
      this.cbBackupProductionCenter.LabelControl = this.lblBackupProductionCenter;
      this.cbBackupProductionCenter.Location = new System.Drawing.Point(171, 174);
      this.cbBackupProductionCenter.Name = "cbBackupProductionCenter";
      this.cbBackupProductionCenter.Size = new System.Drawing.Size(260, 20);
      this.cbBackupProductionCenter.TabIndex = 11;
      //
      // lblMaxOrderNum
      //
      this.lblMaxOrderNum.Appearance.Options.UseTextOptions = true;
      this.lblMaxOrderNum.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblMaxOrderNum.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblMaxOrderNum.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblMaxOrderNum.Location = new System.Drawing.Point(17, 200);
      this.lblMaxOrderNum.Name = "lblMaxOrderNum";
      this.lblMaxOrderNum.Size = new System.Drawing.Size(150, 26);
      this.lblMaxOrderNum.TabIndex = 12;
      this.lblMaxOrderNum.Text = "Maximum order number";
      //
      // edMaxOrderNum
      //
      this.edMaxOrderNum.DbController = this.dbController;
      this.edMaxOrderNum.DbFieldName = "MAX_ORDER_NUM";
      this.edMaxOrderNum.LabelControl = this.lblMaxOrderNum;
      this.edMaxOrderNum.Location = new System.Drawing.Point(171, 204);
      this.edMaxOrderNum.Name = "edMaxOrderNum";
      this.edMaxOrderNum.Size = new System.Drawing.Size(120, 20);
      this.edMaxOrderNum.TabIndex = 13;
      //
      // chkJoinComments
      //
      this.chkJoinComments.DbController = this.dbController;
      this.chkJoinComments.DbFieldName = "JOIN_COMMENTS";
      this.chkJoinComments.Location = new System.Drawing.Point(171, 234);
      this.chkJoinComments.Name = "chkJoinComments";
      this.chkJoinComments.Properties.Caption = "Join comments";
      this.chkJoinComments.Size = new System.Drawing.Size(260, 19);
      this.chkJoinComments.TabIndex = 14;
      //
      // chkPrintOnlyNotifies
      //
      this.chkPrintOnlyNotifies.DbController = this.dbController;
      this.chkPrintOnlyNotifies.DbFieldName = "PRINT_ONLY_NOTIFIES";
      this.chkPrintOnlyNotifies.Location = new System.Drawing.Point(171, 264);
      this.chkPrintOnlyNotifies.Name = "chkPrintOnlyNotifies";
      this.chkPrintOnlyNotifies.Properties.Caption = "Print only notifies";
      this.chkPrintOnlyNotifies.Size = new System.Drawing.Size(260, 19);
      this.chkPrintOnlyNotifies.TabIndex = 15;
      //
      // chkRemoveDoublePrintouts
      //
      this.chkRemoveDoublePrintouts.DbController = this.dbController;
      this.chkRemoveDoublePrintouts.DbFieldName = "REMOVE_DOUBLE_PRINTOUTS";
      this.chkRemoveDoublePrintouts.Location = new System.Drawing.Point(171, 294);
      this.chkRemoveDoublePrintouts.Name = "chkRemoveDoublePrintouts";
      this.chkRemoveDoublePrintouts.Properties.Caption = "Remove double printouts";
      this.chkRemoveDoublePrintouts.Size = new System.Drawing.Size(260, 19);
      this.chkRemoveDoublePrintouts.TabIndex = 16;
      //
      // lblNotes
      //
      this.lblNotes.Appearance.Options.UseTextOptions = true;
      this.lblNotes.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblNotes.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblNotes.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblNotes.Location = new System.Drawing.Point(17, 320);
      this.lblNotes.Name = "lblNotes";
      this.lblNotes.Size = new System.Drawing.Size(150, 26);
      this.lblNotes.TabIndex = 17;
      this.lblNotes.Text = "Notes";
      //
      // edNotes
      //
      this.edNotes.DbController = this.dbController;
      this.edNotes.DbFieldName = "NOTES1";
      this.edNotes.LabelControl = this.lblNotes;
      this.edNotes.Location = new System.Drawing.Point(171, 324);
      this.edNotes.Name = "edNotes";
      this.edNotes.Size = new System.Drawing.Size(260, 20);
      this.edNotes.TabIndex = 18;
      //
      // lblVisibilityCriteria
      //
      this.lblVisibilityCriteria.Appearance.Options.UseTextOptions = true;
      this.lblVisibilityCriteria.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblVisibilityCriteria.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblVisibilityCriteria.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblVisibilityCriteria.Location = new System.Drawing.Point(17, 350);
      this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
      this.lblVisibilityCriteria.Size = new System.Drawing.Size(150, 26);
      this.lblVisibilityCriteria.TabIndex = 19;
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
      this.cbVisibilityCriteria.Location = new System.Drawing.Point(171, 354);
      this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
      this.cbVisibilityCriteria.Size = new System.Drawing.Size(260, 20);
      this.cbVisibilityCriteria.TabIndex = 20;
      //
      // ProductionCentersForm
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.ClientSize = new System.Drawing.Size(784, 484);
      this.MenuText = "Production centers";
      this.MinimumSize = new System.Drawing.Size(640, 516);
      this.Name = "ProductionCentersForm";
      this.RibbonPageGroupName = "Devices";
      this.RibbonPageName = "System";
      this.Text = "Production centers definition";
      ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
      this.pnlControls.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
      this.tabControl.ResumeLayout(false);
      this.tabMainDefinitions.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edPrinter.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbPrinter1.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbPrinter2.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbBackupProductionCenter.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edMaxOrderNum.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkJoinComments.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkPrintOnlyNotifies.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkRemoveDoublePrintouts.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edNotes.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion
  }
}
