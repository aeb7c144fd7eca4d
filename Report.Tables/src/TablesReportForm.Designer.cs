namespace Report.Tables
{
	partial class TablesReportForm
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private QUAVORIX.Admin.Components.DbDateEdit edDateTo;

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
		#region Components declaration

		QUAVORIX.Admin.Components.QUAVORIXLabelControl lblParametersSet;
		QUAVORIX.Admin.Components.QUAVORIXLabelControl lblTimeTo;
		QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDateTo;
		QUAVORIX.Admin.Components.QUAVORIXLabelControl lblTimeFrom;
		QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDateFrom;
		QUAVORIX.Admin.Components.DbReportParameterSaver dbReportParameterSaver;
		QUAVORIX.Admin.Components.DbTimeEdit edTimeTo;
		QUAVORIX.Admin.Components.DbTimeEdit edTimeFrom;
		QUAVORIX.Admin.Components.DbDateEdit edDateFrom;
		protected QUAVORIX.Admin.Components.DbSearchComboBox cbVisibilityCriteria;
		protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblVisibilityCriteria;
		private QUAVORIX.Admin.Components.DbCheckedListBox clbOperators;
		private QUAVORIX.Admin.Components.DbCheckedListBox clbTables;
		private QUAVORIX.Admin.Components.DbCheckedListBox clbHalls;
		private QUAVORIX.Admin.Components.DbCheckEdit ckArticleDetail;
		private DevExpress.XtraEditors.GroupControl gcHalls;
		private DevExpress.XtraEditors.GroupControl gcTables;
		private DevExpress.XtraEditors.GroupControl gcOperators;
		private DevExpress.XtraEditors.SimpleButton btnClear;
        

		#endregion

		#region InitializeComponent
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.edDateTo = new QUAVORIX.Admin.Components.DbDateEdit();
            this.lblParametersSet = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblTimeTo = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblDateTo = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblTimeFrom = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblDateFrom = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.dbReportParameterSaver = new QUAVORIX.Admin.Components.DbReportParameterSaver();
            this.edTimeTo = new QUAVORIX.Admin.Components.DbTimeEdit();
            this.edTimeFrom = new QUAVORIX.Admin.Components.DbTimeEdit();
            this.edDateFrom = new QUAVORIX.Admin.Components.DbDateEdit();
            this.cbVisibilityCriteria = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblVisibilityCriteria = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.clbOperators = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.clbTables = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.clbHalls = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.ckArticleDetail = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.gcHalls = new DevExpress.XtraEditors.GroupControl();
            this.gcTables = new DevExpress.XtraEditors.GroupControl();
            this.gcOperators = new DevExpress.XtraEditors.GroupControl();
            this.btnClear = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.gcPageOrientation)).BeginInit();
            this.gcPageOrientation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupPortrait.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupLandscape.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReportLanguage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTimeTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTimeFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clbOperators)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clbTables)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clbHalls)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckArticleDetail.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcHalls)).BeginInit();
            this.gcHalls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcTables)).BeginInit();
            this.gcTables.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcOperators)).BeginInit();
            this.gcOperators.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(676, 521);
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(16, 521);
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
            this.lblTitle.Size = new System.Drawing.Size(784, 52);
            this.lblTitle.Text = "Tables report";
            // 
            // gcPageOrientation
            // 
            this.gcPageOrientation.Location = new System.Drawing.Point(272, 471);
            this.gcPageOrientation.Visible = true;
            // 
            // lCustomReports
            // 
            this.lCustomReports.Appearance.Options.UseTextOptions = true;
            this.lCustomReports.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lCustomReports.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lCustomReports.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lCustomReports.Location = new System.Drawing.Point(410, 82);
            this.lCustomReports.Size = new System.Drawing.Size(124, 20);
            this.lCustomReports.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lCustomReports.Visible = true;
            // 
            // cbCustomReports
            // 
            this.cbCustomReports.Location = new System.Drawing.Point(540, 82);
            this.cbCustomReports.Size = new System.Drawing.Size(236, 20);
            this.cbCustomReports.Visible = true;
            // 
            // cbReportLanguage
            // 
            this.cbReportLanguage.Location = new System.Drawing.Point(107, 440);
            this.cbReportLanguage.Size = new System.Drawing.Size(210, 20);
            // 
            // lblReportLanguage
            // 
            this.lblReportLanguage.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblReportLanguage.Appearance.Options.UseBackColor = true;
            this.lblReportLanguage.Appearance.Options.UseTextOptions = true;
            this.lblReportLanguage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblReportLanguage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblReportLanguage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblReportLanguage.Location = new System.Drawing.Point(16, 443);
            // 
            // cbCurrency
            // 
            this.cbCurrency.Location = new System.Drawing.Point(455, 440);
            this.cbCurrency.Size = new System.Drawing.Size(208, 20);
            // 
            // lblCurrency
            // 
            this.lblCurrency.Appearance.Options.UseTextOptions = true;
            this.lblCurrency.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCurrency.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblCurrency.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCurrency.Location = new System.Drawing.Point(391, 443);
            // 
            // edDateTo
            // 
            this.edDateTo.DbController = null;
            this.edDateTo.DbFieldName = null;
            this.edDateTo.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateTo.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateTo.Location = new System.Drawing.Point(130, 82);
            this.edDateTo.Name = "edDateTo";
            this.edDateTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edDateTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edDateTo.Properties.Mask.BeepOnError = true;
            this.edDateTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edDateTo.Size = new System.Drawing.Size(96, 20);
            this.edDateTo.TabIndex = 51;
            this.edDateTo.EditValueChanged += new System.EventHandler(this.edDateTo_EditValueChanged);
            // 
            // lblParametersSet
            // 
            this.lblParametersSet.Appearance.Options.UseTextOptions = true;
            this.lblParametersSet.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblParametersSet.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblParametersSet.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblParametersSet.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblParametersSet.Location = new System.Drawing.Point(409, 51);
            this.lblParametersSet.Name = "lblParametersSet";
            this.lblParametersSet.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblParametersSet.Size = new System.Drawing.Size(125, 20);
            this.lblParametersSet.TabIndex = 46;
            this.lblParametersSet.Text = "Parameters set";
            this.lblParametersSet.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblTimeTo
            // 
            this.lblTimeTo.Appearance.Options.UseTextOptions = true;
            this.lblTimeTo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblTimeTo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTimeTo.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblTimeTo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblTimeTo.Location = new System.Drawing.Point(250, 79);
            this.lblTimeTo.Name = "lblTimeTo";
            this.lblTimeTo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTimeTo.Size = new System.Drawing.Size(80, 26);
            this.lblTimeTo.TabIndex = 48;
            this.lblTimeTo.Text = "Time to";
            this.lblTimeTo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblDateTo
            // 
            this.lblDateTo.Appearance.Options.UseTextOptions = true;
            this.lblDateTo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDateTo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDateTo.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDateTo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblDateTo.Location = new System.Drawing.Point(16, 79);
            this.lblDateTo.Name = "lblDateTo";
            this.lblDateTo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDateTo.Size = new System.Drawing.Size(108, 26);
            this.lblDateTo.TabIndex = 45;
            this.lblDateTo.Text = "Date to";
            this.lblDateTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTimeFrom
            // 
            this.lblTimeFrom.Appearance.Options.UseTextOptions = true;
            this.lblTimeFrom.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblTimeFrom.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTimeFrom.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblTimeFrom.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblTimeFrom.Location = new System.Drawing.Point(250, 49);
            this.lblTimeFrom.Name = "lblTimeFrom";
            this.lblTimeFrom.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTimeFrom.Size = new System.Drawing.Size(80, 26);
            this.lblTimeFrom.TabIndex = 47;
            this.lblTimeFrom.Text = "Time from";
            this.lblTimeFrom.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblDateFrom
            // 
            this.lblDateFrom.Appearance.Options.UseTextOptions = true;
            this.lblDateFrom.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDateFrom.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDateFrom.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDateFrom.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblDateFrom.Location = new System.Drawing.Point(16, 49);
            this.lblDateFrom.Name = "lblDateFrom";
            this.lblDateFrom.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDateFrom.Size = new System.Drawing.Size(108, 26);
            this.lblDateFrom.TabIndex = 44;
            this.lblDateFrom.Text = "Date from";
            this.lblDateFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dbReportParameterSaver
            // 
            this.dbReportParameterSaver.Location = new System.Drawing.Point(540, 52);
            this.dbReportParameterSaver.Name = "dbReportParameterSaver";
            this.dbReportParameterSaver.SelectedIndex = -1;
            this.dbReportParameterSaver.Size = new System.Drawing.Size(236, 20);
            this.dbReportParameterSaver.TabIndex = 43;
            // 
            // edTimeTo
            // 
            this.edTimeTo.DbController = null;
            this.edTimeTo.DbFieldName = null;
            this.edTimeTo.DbValue = 0;
            this.edTimeTo.DefaultValue = 1439;
            this.edTimeTo.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edTimeTo.Location = new System.Drawing.Point(340, 82);
            this.edTimeTo.Name = "edTimeTo";
            this.edTimeTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edTimeTo.Properties.Mask.EditMask = "HH:mm";
            this.edTimeTo.Size = new System.Drawing.Size(64, 20);
            this.edTimeTo.TabIndex = 42;
            // 
            // edTimeFrom
            // 
            this.edTimeFrom.DbController = null;
            this.edTimeFrom.DbFieldName = null;
            this.edTimeFrom.DbValue = 0;
            this.edTimeFrom.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edTimeFrom.Location = new System.Drawing.Point(340, 52);
            this.edTimeFrom.Name = "edTimeFrom";
            this.edTimeFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edTimeFrom.Properties.Mask.EditMask = "HH:mm";
            this.edTimeFrom.Size = new System.Drawing.Size(64, 20);
            this.edTimeFrom.TabIndex = 41;
            // 
            // edDateFrom
            // 
            this.edDateFrom.DbController = null;
            this.edDateFrom.DbFieldName = null;
            this.edDateFrom.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateFrom.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateFrom.Location = new System.Drawing.Point(130, 52);
            this.edDateFrom.Name = "edDateFrom";
            this.edDateFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edDateFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edDateFrom.Properties.Mask.BeepOnError = true;
            this.edDateFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edDateFrom.Size = new System.Drawing.Size(96, 20);
            this.edDateFrom.TabIndex = 40;
            this.edDateFrom.EditValueChanged += new System.EventHandler(this.edDateFrom_EditValueChanged);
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
            this.cbVisibilityCriteria.EditWidth = 80;
            this.cbVisibilityCriteria.LabelControl = this.lblVisibilityCriteria;
            this.cbVisibilityCriteria.Location = new System.Drawing.Point(540, 112);
            this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
            this.cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbVisibilityCriteria.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbVisibilityCriteria.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbVisibilityCriteria.Size = new System.Drawing.Size(236, 20);
            this.cbVisibilityCriteria.TabIndex = 59;
            this.cbVisibilityCriteria.ToOpenFormName = null;
            this.cbVisibilityCriteria.EditValueChanged += new System.EventHandler(this.CbVisibilityCriteria_EditValueChanged);
            // 
            // lblVisibilityCriteria
            // 
            this.lblVisibilityCriteria.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblVisibilityCriteria.Appearance.Options.UseBackColor = true;
            this.lblVisibilityCriteria.Appearance.Options.UseTextOptions = true;
            this.lblVisibilityCriteria.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblVisibilityCriteria.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblVisibilityCriteria.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblVisibilityCriteria.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblVisibilityCriteria.Location = new System.Drawing.Point(409, 111);
            this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
            this.lblVisibilityCriteria.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblVisibilityCriteria.Size = new System.Drawing.Size(125, 20);
            this.lblVisibilityCriteria.TabIndex = 58;
            this.lblVisibilityCriteria.Text = "Visibility criteria";
            this.lblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // clbOperators
            // 
            this.clbOperators.CheckOnClick = true;
            this.clbOperators.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbOperators.ListFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
        "FROM operators",
        "!!VisibilityChildFilter",
        "ORDER BY code"};
            this.clbOperators.Location = new System.Drawing.Point(2, 20);
            this.clbOperators.Name = "clbOperators";
            this.clbOperators.NullDescription = null;
            this.clbOperators.SearchMinNumChars = 0;
            this.clbOperators.SearchText = "";
            this.clbOperators.SelectedIndex = -1;
            this.clbOperators.ShowSearchEdit = true;
            this.clbOperators.Size = new System.Drawing.Size(244, 231);
            this.clbOperators.TabIndex = 57;
            // 
            // clbTables
            // 
            this.clbTables.CheckOnClick = true;
            this.clbTables.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbTables.ListFillSql = new string[] {
        "SELECT rt.id,",
        "\'(\' || CAST(rh.code AS VARCHAR(30)) || \')\' ||",
        "CAST(rt.code AS VARCHAR(30))||\' \'||rt.description",
        "FROM restaurant_tables rt, restaurant_halls rh",
        "WHERE ",
        "rh.id = rt.hall_id AND",
        "hall_id IN",
        "(SELECT id ",
        "FROM restaurant_halls)",
        "!!VisibilityChildFilter",
        "ORDER BY rh.code, rt.code"};
            this.clbTables.Location = new System.Drawing.Point(2, 20);
            this.clbTables.Name = "clbTables";
            this.clbTables.NullDescription = null;
            this.clbTables.SearchMinNumChars = 0;
            this.clbTables.SearchText = "";
            this.clbTables.SelectedIndex = -1;
            this.clbTables.ShowSearchEdit = true;
            this.clbTables.Size = new System.Drawing.Size(244, 231);
            this.clbTables.TabIndex = 56;
            // 
            // clbHalls
            // 
            this.clbHalls.CheckOnClick = true;
            this.clbHalls.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbHalls.ListFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
        "FROM restaurant_halls",
        "!!VisibilityChildFilter",
        "ORDER BY code"};
            this.clbHalls.Location = new System.Drawing.Point(2, 20);
            this.clbHalls.Name = "clbHalls";
            this.clbHalls.NullDescription = null;
            this.clbHalls.SearchMinNumChars = 0;
            this.clbHalls.SearchText = "";
            this.clbHalls.SelectedIndex = -1;
            this.clbHalls.ShowSearchEdit = true;
            this.clbHalls.Size = new System.Drawing.Size(244, 231);
            this.clbHalls.TabIndex = 55;
            // 
            // ckArticleDetail
            // 
            this.ckArticleDetail.DbController = null;
            this.ckArticleDetail.DbFieldName = null;
            this.ckArticleDetail.Location = new System.Drawing.Point(14, 409);
            this.ckArticleDetail.Name = "ckArticleDetail";
            this.ckArticleDetail.Properties.Caption = "Article type Details";
            this.ckArticleDetail.Size = new System.Drawing.Size(248, 19);
            this.ckArticleDetail.TabIndex = 60;
            // 
            // gcHalls
            // 
            this.gcHalls.Controls.Add(this.clbHalls);
            this.gcHalls.Location = new System.Drawing.Point(16, 145);
            this.gcHalls.Name = "gcHalls";
            this.gcHalls.Size = new System.Drawing.Size(248, 253);
            this.gcHalls.TabIndex = 61;
            this.gcHalls.Text = "Halls";
            // 
            // gcTables
            // 
            this.gcTables.Controls.Add(this.clbTables);
            this.gcTables.Location = new System.Drawing.Point(272, 145);
            this.gcTables.Name = "gcTables";
            this.gcTables.Size = new System.Drawing.Size(248, 253);
            this.gcTables.TabIndex = 62;
            this.gcTables.Text = "Tables";
            // 
            // gcOperators
            // 
            this.gcOperators.Controls.Add(this.clbOperators);
            this.gcOperators.Location = new System.Drawing.Point(528, 145);
            this.gcOperators.Name = "gcOperators";
            this.gcOperators.Size = new System.Drawing.Size(248, 253);
            this.gcOperators.TabIndex = 63;
            this.gcOperators.Text = "Operators";
            // 
            // btnClear
            // 
            this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.btnClear.Enabled = false;
            this.btnClear.Location = new System.Drawing.Point(118, 521);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(96, 35);
            this.btnClear.TabIndex = 76;
            this.btnClear.Text = "Clear all";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // TablesReportForm
            // 
            this.ClientSize = new System.Drawing.Size(784, 568);
            this.Controls.Add(this.lblDateTo);
            this.Controls.Add(this.edDateTo);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.gcOperators);
            this.Controls.Add(this.gcTables);
            this.Controls.Add(this.gcHalls);
            this.Controls.Add(this.ckArticleDetail);
            this.Controls.Add(this.cbVisibilityCriteria);
            this.Controls.Add(this.lblVisibilityCriteria);
            this.Controls.Add(this.lblParametersSet);
            this.Controls.Add(this.lblTimeTo);
            this.Controls.Add(this.lblTimeFrom);
            this.Controls.Add(this.lblDateFrom);
            this.Controls.Add(this.dbReportParameterSaver);
            this.Controls.Add(this.edTimeTo);
            this.Controls.Add(this.edTimeFrom);
            this.Controls.Add(this.edDateFrom);
            this.IsMultiLanguageEnabled = true;
            this.MenuText = "Tables report";
            this.Name = "TablesReportForm";
            this.ReportName = "TablesReport";
            this.RibbonPageGroupName = "Tasks";
            this.Text = "Tables report";
            this.Load += new System.EventHandler(this.TablesReportForm_Load);
            this.Shown += new System.EventHandler(this.TablesReportForm_Shown);
            this.Controls.SetChildIndex(this.cbCustomReports, 0);
            this.Controls.SetChildIndex(this.lCustomReports, 0);
            this.Controls.SetChildIndex(this.cbCurrency, 0);
            this.Controls.SetChildIndex(this.lblCurrency, 0);
            this.Controls.SetChildIndex(this.lblReportLanguage, 0);
            this.Controls.SetChildIndex(this.cbReportLanguage, 0);
            this.Controls.SetChildIndex(this.gcPageOrientation, 0);
            this.Controls.SetChildIndex(this.btnStart, 0);
            this.Controls.SetChildIndex(this.btnClose, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.edDateFrom, 0);
            this.Controls.SetChildIndex(this.edTimeFrom, 0);
            this.Controls.SetChildIndex(this.edTimeTo, 0);
            this.Controls.SetChildIndex(this.dbReportParameterSaver, 0);
            this.Controls.SetChildIndex(this.lblDateFrom, 0);
            this.Controls.SetChildIndex(this.lblTimeFrom, 0);
            this.Controls.SetChildIndex(this.lblTimeTo, 0);
            this.Controls.SetChildIndex(this.lblParametersSet, 0);
            this.Controls.SetChildIndex(this.lblVisibilityCriteria, 0);
            this.Controls.SetChildIndex(this.cbVisibilityCriteria, 0);
            this.Controls.SetChildIndex(this.ckArticleDetail, 0);
            this.Controls.SetChildIndex(this.gcHalls, 0);
            this.Controls.SetChildIndex(this.gcTables, 0);
            this.Controls.SetChildIndex(this.gcOperators, 0);
            this.Controls.SetChildIndex(this.btnClear, 0);
            this.Controls.SetChildIndex(this.edDateTo, 0);
            this.Controls.SetChildIndex(this.lblDateTo, 0);
            ((System.ComponentModel.ISupportInitialize)(this.gcPageOrientation)).EndInit();
            this.gcPageOrientation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupPortrait.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupLandscape.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReportLanguage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTimeTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTimeFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clbOperators)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clbTables)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clbHalls)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckArticleDetail.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcHalls)).EndInit();
            this.gcHalls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcTables)).EndInit();
            this.gcTables.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcOperators)).EndInit();
            this.gcOperators.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion

		#endregion

		#region IScheduledReport Members

		string QUAVORIX.Admin.Components.IScheduledReport.ReportName
		{
			get
			{
				return base.ReportName;
			}
			set
			{
				base.ReportName = value;
			}
		}

		string QUAVORIX.Admin.Components.IScheduledReport.ReportParameters
		{
			get
			{
				return base.ReportParameters;
			}
			set
			{
				base.ReportParameters = value;
			}
		}

		void QUAVORIX.Admin.Components.IScheduledReport.Print(string printer)
		{
			base.Print(printer);
		}

		void QUAVORIX.Admin.Components.IScheduledReport.SendByMail(QUAVORIX.SharedData.MailParameters.SmtpData smtp, System.Collections.Generic.List<string> mailRecipients)
		{
			base.SendByMail(smtp, mailRecipients);
		}

		void QUAVORIX.Admin.Components.IScheduledReport.SendByMail(QUAVORIX.SharedData.MailParameters.SmtpData smtp, System.Collections.Generic.List<string> mailRecipients, QUAVORIX.Admin.Components.ReportExportFormat format)
		{
			base.SendByMail(smtp, mailRecipients, format);
		}

		void QUAVORIX.Admin.Components.IScheduledReport.Save(string path, QUAVORIX.Admin.Components.ReportExportFormat format)
		{
			base.Save(path, format);
		}

		#endregion
	}
}
