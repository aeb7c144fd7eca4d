using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin
{
  /// <summary>
  /// Subsidies (table subsidies): code, description, type, payment, price level, discount,
  /// periods, amounts and notes, with the validity flag chkValid.
  /// </summary>
  public class SubsidiesForm : FormBase
  {
    private DevExpress.XtraTab.XtraTabControl tabControl;
    private DevExpress.XtraTab.XtraTabPage tabMainDefinitions;
    private QUAVORIXLabelControl lblCode;
    private DbTextEdit edCode;
    private QUAVORIXLabelControl lblDescription;
    private DbTextEdit edDescription;
    private DbCheckEdit chkValid;
    private QUAVORIXLabelControl lblSubsidyType;
    private DbTextEdit edSubsidyType;
    private QUAVORIXLabelControl lblPayment;
    private DbComboBox cbPayment;
    private QUAVORIXLabelControl lblPricelevel;
    private DbSearchComboBox cbPricelevel;
    private QUAVORIXLabelControl lblDiscount;
    private DbSearchComboBox cbDiscount;
    private QUAVORIXLabelControl lblScalingPeriod;
    private DbTextEdit edScalingPeriod;
    private QUAVORIXLabelControl lblValidityPeriod;
    private DbTextEdit edValidityPeriod;
    private QUAVORIXLabelControl lblCheckAmount;
    private DbTextEdit edCheckAmount;
    private QUAVORIXLabelControl lblCheckPeriod;
    private DbTextEdit edCheckPeriod;
    private QUAVORIXLabelControl lblNotes;
    private DbTextEdit edNotes;
    private QUAVORIXLabelControl lblVisibilityCriteria;
    private DbSearchComboBox cbVisibilityCriteria;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    public SubsidiesForm()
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
      this.chkValid = new QUAVORIX.Admin.Components.DbCheckEdit();
      this.lblSubsidyType = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edSubsidyType = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblPayment = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.cbPayment = new QUAVORIX.Admin.Components.DbComboBox();
      this.lblPricelevel = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.cbPricelevel = new QUAVORIX.Admin.Components.DbSearchComboBox();
      this.lblDiscount = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.cbDiscount = new QUAVORIX.Admin.Components.DbSearchComboBox();
      this.lblScalingPeriod = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edScalingPeriod = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblValidityPeriod = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edValidityPeriod = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblCheckAmount = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edCheckAmount = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblCheckPeriod = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edCheckPeriod = new QUAVORIX.Admin.Components.DbTextEdit();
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
      ((System.ComponentModel.ISupportInitialize)(this.chkValid.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edSubsidyType.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbPayment.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbPricelevel.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbDiscount.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edScalingPeriod.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edValidityPeriod.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edCheckAmount.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edCheckPeriod.Properties)).BeginInit();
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
      this.tabMainDefinitions.Controls.Add(this.chkValid);
      this.tabMainDefinitions.Controls.Add(this.lblSubsidyType);
      this.tabMainDefinitions.Controls.Add(this.edSubsidyType);
      this.tabMainDefinitions.Controls.Add(this.lblPayment);
      this.tabMainDefinitions.Controls.Add(this.cbPayment);
      this.tabMainDefinitions.Controls.Add(this.lblPricelevel);
      this.tabMainDefinitions.Controls.Add(this.cbPricelevel);
      this.tabMainDefinitions.Controls.Add(this.lblDiscount);
      this.tabMainDefinitions.Controls.Add(this.cbDiscount);
      this.tabMainDefinitions.Controls.Add(this.lblScalingPeriod);
      this.tabMainDefinitions.Controls.Add(this.edScalingPeriod);
      this.tabMainDefinitions.Controls.Add(this.lblValidityPeriod);
      this.tabMainDefinitions.Controls.Add(this.edValidityPeriod);
      this.tabMainDefinitions.Controls.Add(this.lblCheckAmount);
      this.tabMainDefinitions.Controls.Add(this.edCheckAmount);
      this.tabMainDefinitions.Controls.Add(this.lblCheckPeriod);
      this.tabMainDefinitions.Controls.Add(this.edCheckPeriod);
      this.tabMainDefinitions.Controls.Add(this.lblNotes);
      this.tabMainDefinitions.Controls.Add(this.edNotes);
      this.tabMainDefinitions.Controls.Add(this.lblVisibilityCriteria);
      this.tabMainDefinitions.Controls.Add(this.cbVisibilityCriteria);
      //
      // dbController
      //
      this.dbController.DbTableName = "SUBSIDIES";
      this.dbController.SearchColumnNames = new string[] {
        "Code",
        "Description"};
      this.dbController.SearchStatement = new string[] {
        "SELECT id, code, description, !!ReadOnlyVisibility(s.) ",
        "FROM subsidies s ",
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
      // chkValid
      //
      this.chkValid.DbController = this.dbController;
      this.chkValid.DbFieldName = "IS_VALID";
      this.chkValid.Location = new System.Drawing.Point(171, 84);
      this.chkValid.Name = "chkValid";
      this.chkValid.Properties.Caption = "Valid";
      this.chkValid.Size = new System.Drawing.Size(260, 19);
      this.chkValid.TabIndex = 4;
      //
      // lblSubsidyType
      //
      this.lblSubsidyType.Appearance.Options.UseTextOptions = true;
      this.lblSubsidyType.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblSubsidyType.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblSubsidyType.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblSubsidyType.Location = new System.Drawing.Point(17, 110);
      this.lblSubsidyType.Name = "lblSubsidyType";
      this.lblSubsidyType.Size = new System.Drawing.Size(150, 26);
      this.lblSubsidyType.TabIndex = 5;
      this.lblSubsidyType.Text = "Subsidy type";
      //
      // edSubsidyType
      //
      this.edSubsidyType.DbController = this.dbController;
      this.edSubsidyType.DbFieldName = "SUBSIDY_TYPE";
      this.edSubsidyType.LabelControl = this.lblSubsidyType;
      this.edSubsidyType.Location = new System.Drawing.Point(171, 114);
      this.edSubsidyType.Name = "edSubsidyType";
      this.edSubsidyType.Size = new System.Drawing.Size(120, 20);
      this.edSubsidyType.TabIndex = 6;
      //
      // lblPayment
      //
      this.lblPayment.Appearance.Options.UseTextOptions = true;
      this.lblPayment.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblPayment.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblPayment.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblPayment.Location = new System.Drawing.Point(17, 140);
      this.lblPayment.Name = "lblPayment";
      this.lblPayment.Size = new System.Drawing.Size(150, 26);
      this.lblPayment.TabIndex = 7;
      this.lblPayment.Text = "Payment";
      //
      // cbPayment
      //
      this.cbPayment.ComboFillSql = new string[] {
        "SELECT pay.id, CAST(pay.code AS VARCHAR(30))||' '||pay.description",
        "FROM payments pay",
        "ORDER BY pay.code"};
      this.cbPayment.DbController = this.dbController;
      this.cbPayment.DbFieldName = "PAYMENT_ID";
      this.cbPayment.LabelControl = this.lblPayment;
      this.cbPayment.Location = new System.Drawing.Point(171, 144);
      this.cbPayment.Name = "cbPayment";
      this.cbPayment.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cbPayment.Properties.PopupSizeable = true;
      this.cbPayment.Size = new System.Drawing.Size(260, 20);
      this.cbPayment.TabIndex = 8;
      //
      // lblPricelevel
      //
      this.lblPricelevel.Appearance.Options.UseTextOptions = true;
      this.lblPricelevel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblPricelevel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblPricelevel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblPricelevel.Location = new System.Drawing.Point(17, 170);
      this.lblPricelevel.Name = "lblPricelevel";
      this.lblPricelevel.Size = new System.Drawing.Size(150, 26);
      this.lblPricelevel.TabIndex = 9;
      this.lblPricelevel.Text = "Price level";
      //
      // cbPricelevel
      //
      this.cbPricelevel.ComboFillSql = new string[] {
        "SELECT pricelevels.id, pricelevels.code, pricelevels.description",
        "FROM pricelevels",
        "ORDER BY code"};
      this.cbPricelevel.SearchColumnNames = new string[] {
        "Code",
        "Description"};
      this.cbPricelevel.ToOpenFormName = "PricelevelsForm";
      this.cbPricelevel.EditWidth = 80;
      this.cbPricelevel.DbController = this.dbController;
      this.cbPricelevel.DbFieldName = "PRICELEVEL_ID";
      this.cbPricelevel.LabelControl = this.lblPricelevel;
      this.cbPricelevel.Location = new System.Drawing.Point(171, 174);
      this.cbPricelevel.Name = "cbPricelevel";
      this.cbPricelevel.Size = new System.Drawing.Size(260, 20);
      this.cbPricelevel.TabIndex = 10;
      //
      // lblDiscount
      //
      this.lblDiscount.Appearance.Options.UseTextOptions = true;
      this.lblDiscount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblDiscount.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblDiscount.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblDiscount.Location = new System.Drawing.Point(17, 200);
      this.lblDiscount.Name = "lblDiscount";
      this.lblDiscount.Size = new System.Drawing.Size(150, 26);
      this.lblDiscount.TabIndex = 11;
      this.lblDiscount.Text = "Discount";
      //
      // cbDiscount
      //
      this.cbDiscount.ComboFillSql = new string[] {
        "SELECT discounts.id, discounts.code, discounts.description",
        "FROM discounts",
        "ORDER BY code"};
      this.cbDiscount.SearchColumnNames = new string[] {
        "Code",
        "Description"};
      this.cbDiscount.ToOpenFormName = "DiscountsForm";
      this.cbDiscount.EditWidth = 80;
      this.cbDiscount.DbController = this.dbController;
      this.cbDiscount.DbFieldName = "DISCOUNT_ID";
      this.cbDiscount.LabelControl = this.lblDiscount;
      this.cbDiscount.Location = new System.Drawing.Point(171, 204);
      this.cbDiscount.Name = "cbDiscount";
      this.cbDiscount.Size = new System.Drawing.Size(260, 20);
      this.cbDiscount.TabIndex = 12;
      //
      // lblScalingPeriod
      //
      this.lblScalingPeriod.Appearance.Options.UseTextOptions = true;
      this.lblScalingPeriod.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblScalingPeriod.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblScalingPeriod.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblScalingPeriod.Location = new System.Drawing.Point(17, 230);
      this.lblScalingPeriod.Name = "lblScalingPeriod";
      this.lblScalingPeriod.Size = new System.Drawing.Size(150, 26);
      this.lblScalingPeriod.TabIndex = 13;
      this.lblScalingPeriod.Text = "Scaling period";
      //
      // edScalingPeriod
      //
      this.edScalingPeriod.DbController = this.dbController;
      this.edScalingPeriod.DbFieldName = "SCALING_PERIOD";
      this.edScalingPeriod.LabelControl = this.lblScalingPeriod;
      this.edScalingPeriod.Location = new System.Drawing.Point(171, 234);
      this.edScalingPeriod.Name = "edScalingPeriod";
      this.edScalingPeriod.Size = new System.Drawing.Size(120, 20);
      this.edScalingPeriod.TabIndex = 14;
      //
      // lblValidityPeriod
      //
      this.lblValidityPeriod.Appearance.Options.UseTextOptions = true;
      this.lblValidityPeriod.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblValidityPeriod.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblValidityPeriod.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblValidityPeriod.Location = new System.Drawing.Point(17, 260);
      this.lblValidityPeriod.Name = "lblValidityPeriod";
      this.lblValidityPeriod.Size = new System.Drawing.Size(150, 26);
      this.lblValidityPeriod.TabIndex = 15;
      this.lblValidityPeriod.Text = "Validity period";
      //
      // edValidityPeriod
      //
      this.edValidityPeriod.DbController = this.dbController;
      this.edValidityPeriod.DbFieldName = "VALIDITY_PERIOD";
      this.edValidityPeriod.LabelControl = this.lblValidityPeriod;
      this.edValidityPeriod.Location = new System.Drawing.Point(171, 264);
      this.edValidityPeriod.Name = "edValidityPeriod";
      this.edValidityPeriod.Size = new System.Drawing.Size(120, 20);
      this.edValidityPeriod.TabIndex = 16;
      //
      // lblCheckAmount
      //
      this.lblCheckAmount.Appearance.Options.UseTextOptions = true;
      this.lblCheckAmount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblCheckAmount.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblCheckAmount.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblCheckAmount.Location = new System.Drawing.Point(17, 290);
      this.lblCheckAmount.Name = "lblCheckAmount";
      this.lblCheckAmount.Size = new System.Drawing.Size(150, 26);
      this.lblCheckAmount.TabIndex = 17;
      this.lblCheckAmount.Text = "Check amount";
      //
      // edCheckAmount
      //
      this.edCheckAmount.DbController = this.dbController;
      this.edCheckAmount.DbFieldName = "CHECK_AMOUNT";
      this.edCheckAmount.LabelControl = this.lblCheckAmount;
      this.edCheckAmount.Location = new System.Drawing.Point(171, 294);
      this.edCheckAmount.Name = "edCheckAmount";
      this.edCheckAmount.Size = new System.Drawing.Size(120, 20);
      this.edCheckAmount.TabIndex = 18;
      //
      // lblCheckPeriod
      //
      this.lblCheckPeriod.Appearance.Options.UseTextOptions = true;
      this.lblCheckPeriod.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblCheckPeriod.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblCheckPeriod.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblCheckPeriod.Location = new System.Drawing.Point(17, 320);
      this.lblCheckPeriod.Name = "lblCheckPeriod";
      this.lblCheckPeriod.Size = new System.Drawing.Size(150, 26);
      this.lblCheckPeriod.TabIndex = 19;
      this.lblCheckPeriod.Text = "Check period";
      //
      // edCheckPeriod
      //
      this.edCheckPeriod.DbController = this.dbController;
      this.edCheckPeriod.DbFieldName = "CHECK_PERIOD";
      this.edCheckPeriod.LabelControl = this.lblCheckPeriod;
      this.edCheckPeriod.Location = new System.Drawing.Point(171, 324);
      this.edCheckPeriod.Name = "edCheckPeriod";
      this.edCheckPeriod.Size = new System.Drawing.Size(120, 20);
      this.edCheckPeriod.TabIndex = 20;
      //
      // lblNotes
      //
      this.lblNotes.Appearance.Options.UseTextOptions = true;
      this.lblNotes.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblNotes.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblNotes.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblNotes.Location = new System.Drawing.Point(17, 350);
      this.lblNotes.Name = "lblNotes";
      this.lblNotes.Size = new System.Drawing.Size(150, 26);
      this.lblNotes.TabIndex = 21;
      this.lblNotes.Text = "Notes";
      //
      // edNotes
      //
      this.edNotes.DbController = this.dbController;
      this.edNotes.DbFieldName = "NOTES1";
      this.edNotes.LabelControl = this.lblNotes;
      this.edNotes.Location = new System.Drawing.Point(171, 354);
      this.edNotes.Name = "edNotes";
      this.edNotes.Size = new System.Drawing.Size(260, 20);
      this.edNotes.TabIndex = 22;
      //
      // lblVisibilityCriteria
      //
      this.lblVisibilityCriteria.Appearance.Options.UseTextOptions = true;
      this.lblVisibilityCriteria.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblVisibilityCriteria.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblVisibilityCriteria.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblVisibilityCriteria.Location = new System.Drawing.Point(17, 380);
      this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
      this.lblVisibilityCriteria.Size = new System.Drawing.Size(150, 26);
      this.lblVisibilityCriteria.TabIndex = 23;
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
      this.cbVisibilityCriteria.Location = new System.Drawing.Point(171, 384);
      this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
      this.cbVisibilityCriteria.Size = new System.Drawing.Size(260, 20);
      this.cbVisibilityCriteria.TabIndex = 24;
      //
      // SubsidiesForm
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.ClientSize = new System.Drawing.Size(784, 484);
      this.MenuText = "Subsidies";
      this.MinimumSize = new System.Drawing.Size(640, 516);
      this.Name = "SubsidiesForm";
      this.RibbonPageGroupName = "Customers";
      this.RibbonPageName = "Environment";
      this.Text = "Subsidies definition";
      ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
      this.pnlControls.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
      this.tabControl.ResumeLayout(false);
      this.tabMainDefinitions.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkValid.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edSubsidyType.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbPayment.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbPricelevel.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbDiscount.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edScalingPeriod.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edValidityPeriod.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edCheckAmount.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edCheckPeriod.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edNotes.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion
  }
}
