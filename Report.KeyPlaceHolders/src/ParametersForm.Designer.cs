namespace Report.KeyPlaceHolders
{
    partial class ParametersForm
  {
        private QUAVORIX.Admin.Components.DbReportParameterSaver dbReportParameterSaver;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblParametersSet;
        protected QUAVORIX.Admin.Components.DbSearchComboBox cbVisibilityCriteria;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblVisibilityCriteria;
        private QUAVORIX.Admin.Components.DbController dbController1;
        private QUAVORIX.Admin.Components.DbBoundCheckedListBox clbShops;
        private QUAVORIX.Admin.Components.DbBoundCheckedListBox clbPlaceholders;
        private QUAVORIX.Admin.Components.DbBoundCheckedListBox clbLocations;
        private QUAVORIX.Admin.Components.DbDateEdit dtEdt;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblReferenceDate;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
    private System.ComponentModel.IContainer components = null;

    #region Windows Form Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParametersForm));
        this.dbReportParameterSaver = new QUAVORIX.Admin.Components.DbReportParameterSaver();
        this.lblParametersSet = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
        this.cbVisibilityCriteria = new QUAVORIX.Admin.Components.DbSearchComboBox();
        this.lblVisibilityCriteria = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
        this.dbController1 = new QUAVORIX.Admin.Components.DbController();
        this.clbShops = new QUAVORIX.Admin.Components.DbBoundCheckedListBox();
        this.clbPlaceholders = new QUAVORIX.Admin.Components.DbBoundCheckedListBox();
        this.clbLocations = new QUAVORIX.Admin.Components.DbBoundCheckedListBox();
        this.dtEdt = new QUAVORIX.Admin.Components.DbDateEdit();
        this.lblReferenceDate = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
        ((System.ComponentModel.ISupportInitialize)(this.gcPageOrientation)).BeginInit();
        this.gcPageOrientation.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.rdGroupPortrait.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.rdGroupLandscape.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.cbReportLanguage.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.dtEdt.Properties.CalendarTimeProperties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.dtEdt.Properties)).BeginInit();
        this.SuspendLayout();
        // 
        // btnClose
        // 
        resources.ApplyResources(this.btnClose, "btnClose");
        this.btnClose.Location = new System.Drawing.Point(411, 553);
        this.btnClose.Size = new System.Drawing.Size(96, 38);
        this.btnClose.TabIndex = 8;
        // 
        // btnStart
        // 
        resources.ApplyResources(this.btnStart, "btnStart");
        this.btnStart.Location = new System.Drawing.Point(16, 553);
        this.btnStart.Size = new System.Drawing.Size(96, 38);
        this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
        // 
        // lblTitle
        // 
        this.lblTitle.Appearance.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblTitle.Appearance.ForeColor = System.Drawing.Color.Firebrick;
        this.lblTitle.Appearance.Options.UseFont = true;
        this.lblTitle.Appearance.Options.UseForeColor = true;
        this.lblTitle.Appearance.Options.UseTextOptions = true;
        this.lblTitle.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
        this.lblTitle.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
        this.lblTitle.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
        this.lblTitle.Size = new System.Drawing.Size(517, 52);
        this.lblTitle.TabIndex = 21;
        this.lblTitle.Text = "Key Placeholders";
        // 
        // gcPageOrientation
        // 
        this.gcPageOrientation.Location = new System.Drawing.Point(131, 547);
        this.gcPageOrientation.TabIndex = 1;
        this.gcPageOrientation.Visible = true;
        // 
        // rdGroupPortrait
        // 
        this.rdGroupPortrait.EditValue = true;
        this.rdGroupPortrait.TabStop = true;
        // 
        // rdGroupLandscape
        // 
        this.rdGroupLandscape.EditValue = false;
        this.rdGroupLandscape.TabStop = false;
        // 
        // lCustomReports
        // 
        this.lCustomReports.Appearance.Options.UseTextOptions = true;
        this.lCustomReports.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
        this.lCustomReports.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
        this.lCustomReports.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
        this.lCustomReports.Location = new System.Drawing.Point(16, 78);
        this.lCustomReports.Size = new System.Drawing.Size(109, 20);
        this.lCustomReports.TabIndex = 5;
        this.lCustomReports.Visible = true;
        // 
        // cbCustomReports
        // 
        this.cbCustomReports.Location = new System.Drawing.Point(131, 78);
        this.cbCustomReports.Size = new System.Drawing.Size(374, 20);
        this.cbCustomReports.TabIndex = 3;
        this.cbCustomReports.Visible = true;
        // 
        // cbReportLanguage
        // 
        this.cbReportLanguage.Location = new System.Drawing.Point(131, 130);
        this.cbReportLanguage.Size = new System.Drawing.Size(131, 20);
        this.cbReportLanguage.TabIndex = 6;
        // 
        // lblReportLanguage
        // 
        this.lblReportLanguage.Appearance.BackColor = System.Drawing.Color.Transparent;
        this.lblReportLanguage.Appearance.Options.UseBackColor = true;
        this.lblReportLanguage.Appearance.Options.UseTextOptions = true;
        this.lblReportLanguage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
        this.lblReportLanguage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
        this.lblReportLanguage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
        this.lblReportLanguage.Location = new System.Drawing.Point(16, 130);
        this.lblReportLanguage.Size = new System.Drawing.Size(109, 20);
        this.lblReportLanguage.TabIndex = 6;
        // 
        // cbCurrency
        // 
        this.cbCurrency.Location = new System.Drawing.Point(339, 130);
        this.cbCurrency.Size = new System.Drawing.Size(166, 20);
        this.cbCurrency.TabIndex = 2;
        // 
        // lblCurrency
        // 
        this.lblCurrency.Appearance.Options.UseTextOptions = true;
        this.lblCurrency.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
        this.lblCurrency.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
        this.lblCurrency.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
        this.lblCurrency.Location = new System.Drawing.Point(268, 133);
        this.lblCurrency.TabIndex = 13;
        // 
        // dbReportParameterSaver
        // 
        this.dbReportParameterSaver.Location = new System.Drawing.Point(131, 52);
        this.dbReportParameterSaver.Name = "dbReportParameterSaver";
        this.dbReportParameterSaver.SelectedIndex = -1;
        this.dbReportParameterSaver.Size = new System.Drawing.Size(375, 20);
        this.dbReportParameterSaver.TabIndex = 2;
        // 
        // lblParametersSet
        // 
        this.lblParametersSet.Appearance.Options.UseTextOptions = true;
        this.lblParametersSet.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
        this.lblParametersSet.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
        this.lblParametersSet.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
        this.lblParametersSet.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
        this.lblParametersSet.Location = new System.Drawing.Point(16, 49);
        this.lblParametersSet.Name = "lblParametersSet";
        this.lblParametersSet.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
        this.lblParametersSet.Size = new System.Drawing.Size(109, 26);
        this.lblParametersSet.TabIndex = 15;
        this.lblParametersSet.Text = "Parameters set";
        this.lblParametersSet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // cbVisibilityCriteria
        // 
        this.cbVisibilityCriteria.AlphanumericSort = true;
        this.cbVisibilityCriteria.ComboFillSql = new string[] {
        "SELECT ",
        "VISIBILITY_CRITERIA.id,",
        "VISIBILITY_CRITERIA.code,",
        "VISIBILITY_CRITERIA.description ",
        "FROM visibility_criteria",
        "LEFT OUTER JOIN visibility_categories vcat ON ",
        "VISIBILITY_CRITERIA.visibility_category_id = vcat.id",
        "WHERE",
        "COALESCE (vcat.apply_reports, 1) = 1",
        "!!FullAccessVisibilityTableFilter"};
        this.cbVisibilityCriteria.DbController = null;
        this.cbVisibilityCriteria.DbFieldName = "VISIBILITY_CRITERIA_ID";
        this.cbVisibilityCriteria.EditValue = "";
        this.cbVisibilityCriteria.EditWidth = 80;
        this.cbVisibilityCriteria.LabelControl = this.lblVisibilityCriteria;
        this.cbVisibilityCriteria.Location = new System.Drawing.Point(131, 104);
        this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
        this.cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
        this.cbVisibilityCriteria.SearchColumnNames = new string[] {
        "Code",
        "Description"};
        this.cbVisibilityCriteria.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
        this.cbVisibilityCriteria.Size = new System.Drawing.Size(374, 20);
        this.cbVisibilityCriteria.TabIndex = 4;
        this.cbVisibilityCriteria.ToOpenFormName = null;
        this.cbVisibilityCriteria.EditValueChanged += new System.EventHandler(this.SetVisibility);
        // 
        // lblVisibilityCriteria
        // 
        this.lblVisibilityCriteria.Appearance.BackColor = System.Drawing.Color.Transparent;
        this.lblVisibilityCriteria.Appearance.Options.UseBackColor = true;
        this.lblVisibilityCriteria.Appearance.Options.UseTextOptions = true;
        this.lblVisibilityCriteria.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
        this.lblVisibilityCriteria.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
        this.lblVisibilityCriteria.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
        this.lblVisibilityCriteria.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
        this.lblVisibilityCriteria.Location = new System.Drawing.Point(15, 104);
        this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
        this.lblVisibilityCriteria.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
        this.lblVisibilityCriteria.Size = new System.Drawing.Size(109, 20);
        this.lblVisibilityCriteria.TabIndex = 41;
        this.lblVisibilityCriteria.Text = "Visibility criteria";
        this.lblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // dbController1
        // 
        this.dbController1.DbLanguageTableName = "";
        this.dbController1.DbTableName = "";
        this.dbController1.SearchColumnNames = new string[] {
        "Code",
        "Description"};
        this.dbController1.SearchStatement = null;
        // 
        // clbShops
        // 
        this.clbShops.AlphanumericSort = true;
        this.clbShops.Caption = "Outlets";
        this.clbShops.DbController = null;
        this.clbShops.DbFieldName = null;
        this.clbShops.DbValue = ((object)(resources.GetObject("clbShops.DbValue")));
        this.clbShops.Label = null;
        this.clbShops.LabelControl = null;
        this.clbShops.ListFillSql = new string[] {
        "SELECT ",
        "  id, CAST(code AS VARCHAR(30)) || ' ' || description ",
        "FROM ",
        "  shops ",
        "WHERE ",
        "  id=0"};
        this.clbShops.Location = new System.Drawing.Point(268, 156);
        this.clbShops.Name = "clbShops";
        this.clbShops.Nullable = false;
        this.clbShops.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
        this.clbShops.ShowSearchEdit = true;
        this.clbShops.Size = new System.Drawing.Size(239, 172);
        this.clbShops.TabIndex = 1;
        // 
        // clbPlaceholders
        // 
        this.clbPlaceholders.Caption = "Placeholders";
        this.clbPlaceholders.DbController = null;
        this.clbPlaceholders.DbFieldName = null;
        this.clbPlaceholders.DbValue = ((object)(resources.GetObject("clbPlaceholders.DbValue")));
        this.clbPlaceholders.Label = null;
        this.clbPlaceholders.LabelControl = null;
        this.clbPlaceholders.ListFillSql = new string[] {
        "SELECT id, CAST(code AS VARCHAR(10)) || ' ' || description",
        "FROM key_placeholders",
        "ORDER BY code"};
        this.clbPlaceholders.Location = new System.Drawing.Point(15, 334);
        this.clbPlaceholders.Name = "clbPlaceholders";
        this.clbPlaceholders.Nullable = false;
        this.clbPlaceholders.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
        this.clbPlaceholders.ShowSearchEdit = true;
        this.clbPlaceholders.Size = new System.Drawing.Size(492, 175);
        this.clbPlaceholders.TabIndex = 2;
        // 
        // clbLocations
        // 
        this.clbLocations.AlphanumericSort = true;
        this.clbLocations.Caption = "Locations";
        this.clbLocations.DbController = null;
        this.clbLocations.DbFieldName = null;
        this.clbLocations.DbValue = ((object)(resources.GetObject("clbLocations.DbValue")));
        this.clbLocations.Label = null;
        this.clbLocations.LabelControl = null;
        this.clbLocations.ListFillSql = new string[] {
        "SELECT id, CAST(code AS VARCHAR(20)) || ' ' || description",
        "FROM locations"};
        this.clbLocations.Location = new System.Drawing.Point(15, 156);
        this.clbLocations.Name = "clbLocations";
        this.clbLocations.Nullable = false;
        this.clbLocations.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
        this.clbLocations.ShowSearchEdit = true;
        this.clbLocations.Size = new System.Drawing.Size(247, 172);
        this.clbLocations.TabIndex = 0;
        // 
        // dtEdt
        // 
        this.dtEdt.DbController = null;
        this.dtEdt.DbFieldName = null;
        this.dtEdt.DbValue = ((object)(resources.GetObject("dtEdt.DbValue")));
        this.dtEdt.EditValue = null;
        this.dtEdt.Location = new System.Drawing.Point(131, 520);
        this.dtEdt.Name = "dtEdt";
        this.dtEdt.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
        this.dtEdt.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
        new DevExpress.XtraEditors.Controls.EditorButton()});
        this.dtEdt.Properties.Mask.BeepOnError = true;
        this.dtEdt.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;
        this.dtEdt.Properties.NullDate = "";
        this.dtEdt.Size = new System.Drawing.Size(157, 20);
        this.dtEdt.TabIndex = 3;
        // 
        // lblReferenceDate
        // 
        this.lblReferenceDate.Appearance.Options.UseTextOptions = true;
        this.lblReferenceDate.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
        this.lblReferenceDate.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
        this.lblReferenceDate.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
        this.lblReferenceDate.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
        this.lblReferenceDate.Location = new System.Drawing.Point(16, 517);
        this.lblReferenceDate.Name = "lblReferenceDate";
        this.lblReferenceDate.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
        this.lblReferenceDate.Size = new System.Drawing.Size(109, 26);
        this.lblReferenceDate.TabIndex = 42;
        this.lblReferenceDate.Text = "Reference date";
        this.lblReferenceDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // ParametersForm
        // 
        this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
        this.ClientSize = new System.Drawing.Size(517, 597);
        this.Controls.Add(this.lblReferenceDate);
        this.Controls.Add(this.cbVisibilityCriteria);
        this.Controls.Add(this.lblVisibilityCriteria);
        this.Controls.Add(this.clbPlaceholders);
        this.Controls.Add(this.dtEdt);
        this.Controls.Add(this.clbShops);
        this.Controls.Add(this.clbLocations);
        this.Controls.Add(this.lblParametersSet);
        this.Controls.Add(this.dbReportParameterSaver);
        this.IsMultiLanguageEnabled = true;
        this.MenuText = "Key Placeholders";
        this.Name = "ParametersForm";
        this.ReportName = "Key placeholders";
        this.RibbonPageGroupName = "Tasks";
        this.Text = this.MenuText;
        this.Load += new System.EventHandler(this.EFTPaymentForm_Load);
        this.Shown += new System.EventHandler(this.SummaryForm_Shown);
        this.Controls.SetChildIndex(this.cbCustomReports, 0);
        this.Controls.SetChildIndex(this.lCustomReports, 0);
        this.Controls.SetChildIndex(this.gcPageOrientation, 0);
        this.Controls.SetChildIndex(this.cbCurrency, 0);
        this.Controls.SetChildIndex(this.lblCurrency, 0);
        this.Controls.SetChildIndex(this.lblReportLanguage, 0);
        this.Controls.SetChildIndex(this.cbReportLanguage, 0);
        this.Controls.SetChildIndex(this.dbReportParameterSaver, 0);
        this.Controls.SetChildIndex(this.lblParametersSet, 0);
        this.Controls.SetChildIndex(this.btnClose, 0);
        this.Controls.SetChildIndex(this.clbLocations, 0);
        this.Controls.SetChildIndex(this.clbShops, 0);
        this.Controls.SetChildIndex(this.dtEdt, 0);
        this.Controls.SetChildIndex(this.clbPlaceholders, 0);
        this.Controls.SetChildIndex(this.lblVisibilityCriteria, 0);
        this.Controls.SetChildIndex(this.cbVisibilityCriteria, 0);
        this.Controls.SetChildIndex(this.btnStart, 0);
        this.Controls.SetChildIndex(this.lblTitle, 0);
        this.Controls.SetChildIndex(this.lblReferenceDate, 0);
        ((System.ComponentModel.ISupportInitialize)(this.gcPageOrientation)).EndInit();
        this.gcPageOrientation.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.rdGroupPortrait.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.rdGroupLandscape.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.cbReportLanguage.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.dtEdt.Properties.CalendarTimeProperties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.dtEdt.Properties)).EndInit();
        this.ResumeLayout(false);

    }
    #endregion
  }
}
