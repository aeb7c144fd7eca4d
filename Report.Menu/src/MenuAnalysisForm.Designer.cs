namespace Report.Menu
{
    partial class MenuAnalysisForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.edDateFrom = new QUAVORIX.Admin.Components.DbDateEdit();
            this.edDateTo = new QUAVORIX.Admin.Components.DbDateEdit();
            this.dbReportParameterSaver = new QUAVORIX.Admin.Components.DbReportParameterSaver();
            this.chkPrintArticles = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.lblDateFrom = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblDateTo = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblParametersSet = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.clbShops = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.clbTills = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.clbOperators = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.lblCustomReport = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.gbOperators = new DevExpress.XtraEditors.GroupControl();
            this.gbTills = new DevExpress.XtraEditors.GroupControl();
            this.gbShops = new DevExpress.XtraEditors.GroupControl();
            this.gbPricelevels = new DevExpress.XtraEditors.GroupControl();
            this.clbPricelevels = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.cbVisibilityCriteria = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblVisibilityCriteria = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblTimeTo = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblTimeFrom = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edTimeTo = new QUAVORIX.Admin.Components.DbTimeEdit();
            this.edTimeFrom = new QUAVORIX.Admin.Components.DbTimeEdit();
            this.gbCustomer = new DevExpress.XtraEditors.GroupControl();
            this.cbCustomer = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.grpMenus = new DevExpress.XtraEditors.GroupControl();
            this.cbSearchMenu = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.clbMenus = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.chkOrderByArticleQuantity = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.btnClear = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.gcPageOrientation)).BeginInit();
            this.gcPageOrientation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupPortrait.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupLandscape.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReportLanguage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPrintArticles.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clbShops)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clbTills)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clbOperators)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbOperators)).BeginInit();
            this.gbOperators.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbTills)).BeginInit();
            this.gbTills.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbShops)).BeginInit();
            this.gbShops.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbPricelevels)).BeginInit();
            this.gbPricelevels.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbPricelevels)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTimeTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTimeFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbCustomer)).BeginInit();
            this.gbCustomer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbCustomer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpMenus)).BeginInit();
            this.grpMenus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbSearchMenu.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clbMenus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOrderByArticleQuantity.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(672, 597);
            this.btnClose.Size = new System.Drawing.Size(95, 36);
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(6, 597);
            this.btnStart.Size = new System.Drawing.Size(96, 36);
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
            this.lblTitle.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblTitle.Size = new System.Drawing.Size(782, 52);
            this.lblTitle.Text = "Menu Analysis";
            // 
            // gcPageOrientation
            // 
            this.gcPageOrientation.Location = new System.Drawing.Point(209, 588);
            this.gcPageOrientation.Visible = true;
            // 
            // lCustomReports
            // 
            this.lCustomReports.Appearance.Options.UseTextOptions = true;
            this.lCustomReports.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lCustomReports.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lCustomReports.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            // 
            // cbCustomReports
            // 
            this.cbCustomReports.Location = new System.Drawing.Point(537, 82);
            this.cbCustomReports.Size = new System.Drawing.Size(236, 20);
            this.cbCustomReports.TabIndex = 16;
            this.cbCustomReports.Visible = true;
            // 
            // cbReportLanguage
            // 
            this.cbReportLanguage.Location = new System.Drawing.Point(537, 112);
            this.cbReportLanguage.Size = new System.Drawing.Size(236, 20);
            // 
            // lblReportLanguage
            // 
            this.lblReportLanguage.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblReportLanguage.Appearance.Options.UseBackColor = true;
            this.lblReportLanguage.Appearance.Options.UseTextOptions = true;
            this.lblReportLanguage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblReportLanguage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblReportLanguage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblReportLanguage.Location = new System.Drawing.Point(424, 116);
            // 
            // cbCurrency
            // 
            this.cbCurrency.Location = new System.Drawing.Point(537, 142);
            this.cbCurrency.Size = new System.Drawing.Size(236, 20);
            // 
            // lblCurrency
            // 
            this.lblCurrency.Appearance.Options.UseTextOptions = true;
            this.lblCurrency.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCurrency.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCurrency.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblCurrency.Location = new System.Drawing.Point(424, 146);
            // 
            // edDateFrom
            // 
            this.edDateFrom.DbController = null;
            this.edDateFrom.DbFieldName = null;
            this.edDateFrom.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateFrom.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateFrom.Location = new System.Drawing.Point(116, 52);
            this.edDateFrom.Name = "edDateFrom";
            this.edDateFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edDateFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edDateFrom.Properties.Mask.BeepOnError = true;
            this.edDateFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edDateFrom.Properties.NullDate = "";
            this.edDateFrom.Size = new System.Drawing.Size(96, 20);
            this.edDateFrom.TabIndex = 4;
            // 
            // edDateTo
            // 
            this.edDateTo.DbController = null;
            this.edDateTo.DbFieldName = null;
            this.edDateTo.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateTo.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateTo.Location = new System.Drawing.Point(116, 82);
            this.edDateTo.Name = "edDateTo";
            this.edDateTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edDateTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edDateTo.Properties.Mask.BeepOnError = true;
            this.edDateTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edDateTo.Properties.NullDate = "";
            this.edDateTo.Size = new System.Drawing.Size(96, 20);
            this.edDateTo.TabIndex = 6;
            // 
            // dbReportParameterSaver
            // 
            this.dbReportParameterSaver.Location = new System.Drawing.Point(537, 52);
            this.dbReportParameterSaver.Name = "dbReportParameterSaver";
            this.dbReportParameterSaver.SelectedIndex = -1;
            this.dbReportParameterSaver.Size = new System.Drawing.Size(236, 20);
            this.dbReportParameterSaver.TabIndex = 14;
            // 
            // chkPrintArticles
            // 
            this.chkPrintArticles.DbController = null;
            this.chkPrintArticles.DbFieldName = null;
            this.chkPrintArticles.DefaultValue = true;
            this.chkPrintArticles.EditValue = true;
            this.chkPrintArticles.Location = new System.Drawing.Point(529, 560);
            this.chkPrintArticles.Name = "chkPrintArticles";
            this.chkPrintArticles.Properties.Caption = "Print articles";
            this.chkPrintArticles.Size = new System.Drawing.Size(244, 19);
            this.chkPrintArticles.TabIndex = 26;
            // 
            // lblDateFrom
            // 
            this.lblDateFrom.Appearance.Options.UseTextOptions = true;
            this.lblDateFrom.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDateFrom.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDateFrom.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblDateFrom.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDateFrom.Location = new System.Drawing.Point(8, 49);
            this.lblDateFrom.Name = "lblDateFrom";
            this.lblDateFrom.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDateFrom.Size = new System.Drawing.Size(104, 26);
            this.lblDateFrom.TabIndex = 3;
            this.lblDateFrom.Text = "Date from";
            this.lblDateFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDateTo
            // 
            this.lblDateTo.Appearance.Options.UseTextOptions = true;
            this.lblDateTo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDateTo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDateTo.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblDateTo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDateTo.Location = new System.Drawing.Point(8, 79);
            this.lblDateTo.Name = "lblDateTo";
            this.lblDateTo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDateTo.Size = new System.Drawing.Size(104, 26);
            this.lblDateTo.TabIndex = 5;
            this.lblDateTo.Text = "Date to";
            this.lblDateTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblParametersSet
            // 
            this.lblParametersSet.Appearance.Options.UseTextOptions = true;
            this.lblParametersSet.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblParametersSet.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblParametersSet.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblParametersSet.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblParametersSet.Location = new System.Drawing.Point(424, 49);
            this.lblParametersSet.Name = "lblParametersSet";
            this.lblParametersSet.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblParametersSet.Size = new System.Drawing.Size(106, 26);
            this.lblParametersSet.TabIndex = 13;
            this.lblParametersSet.Text = "Parameters set";
            this.lblParametersSet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // clbShops
            // 
            this.clbShops.AlphanumericSort = true;
            this.clbShops.CheckOnClick = true;
            this.clbShops.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbShops.ListFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
        "FROM shops",
        "!!ShopsFilter"};
            this.clbShops.Location = new System.Drawing.Point(2, 20);
            this.clbShops.Name = "clbShops";
            this.clbShops.NullDescription = null;
            this.clbShops.SearchMinNumChars = 0;
            this.clbShops.SearchText = "";
            this.clbShops.SelectedIndex = -1;
            this.clbShops.ShowSearchEdit = true;
            this.clbShops.Size = new System.Drawing.Size(244, 138);
            this.clbShops.TabIndex = 0;
            // 
            // clbTills
            // 
            this.clbTills.AlphanumericSort = true;
            this.clbTills.CheckOnClick = true;
            this.clbTills.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbTills.ListFillSql = new string[] {
        "SELECT tills.id,CAST(tills.code AS VARCHAR(30))||\' \'||tills.description",
        "FROM tills, shops ",
        "WHERE shops.id=tills.shop_id ",
        "!!ShopsFilter"};
            this.clbTills.Location = new System.Drawing.Point(2, 20);
            this.clbTills.Name = "clbTills";
            this.clbTills.NullDescription = null;
            this.clbTills.SearchMinNumChars = 0;
            this.clbTills.SearchText = "";
            this.clbTills.SelectedIndex = -1;
            this.clbTills.ShowSearchEdit = true;
            this.clbTills.Size = new System.Drawing.Size(244, 138);
            this.clbTills.TabIndex = 0;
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
            this.clbOperators.Size = new System.Drawing.Size(244, 138);
            this.clbOperators.TabIndex = 0;
            // 
            // lblCustomReport
            // 
            this.lblCustomReport.Appearance.Options.UseTextOptions = true;
            this.lblCustomReport.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCustomReport.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCustomReport.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblCustomReport.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCustomReport.Location = new System.Drawing.Point(424, 79);
            this.lblCustomReport.Name = "lblCustomReport";
            this.lblCustomReport.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCustomReport.Size = new System.Drawing.Size(106, 26);
            this.lblCustomReport.TabIndex = 15;
            this.lblCustomReport.Text = "Report version";
            this.lblCustomReport.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbOperators
            // 
            this.gbOperators.Controls.Add(this.clbOperators);
            this.gbOperators.Location = new System.Drawing.Point(6, 351);
            this.gbOperators.Name = "gbOperators";
            this.gbOperators.Size = new System.Drawing.Size(248, 160);
            this.gbOperators.TabIndex = 20;
            this.gbOperators.Text = "Operators";
            // 
            // gbTills
            // 
            this.gbTills.Controls.Add(this.clbTills);
            this.gbTills.Location = new System.Drawing.Point(271, 176);
            this.gbTills.Name = "gbTills";
            this.gbTills.Size = new System.Drawing.Size(248, 160);
            this.gbTills.TabIndex = 21;
            this.gbTills.Text = "Tills";
            // 
            // gbShops
            // 
            this.gbShops.Controls.Add(this.clbShops);
            this.gbShops.Location = new System.Drawing.Point(8, 176);
            this.gbShops.Name = "gbShops";
            this.gbShops.Size = new System.Drawing.Size(248, 160);
            this.gbShops.TabIndex = 19;
            this.gbShops.Text = "Shops";
            // 
            // gbPricelevels
            // 
            this.gbPricelevels.Controls.Add(this.clbPricelevels);
            this.gbPricelevels.Location = new System.Drawing.Point(271, 351);
            this.gbPricelevels.Name = "gbPricelevels";
            this.gbPricelevels.Size = new System.Drawing.Size(248, 160);
            this.gbPricelevels.TabIndex = 22;
            this.gbPricelevels.Text = "Pricelevels";
            // 
            // clbPricelevels
            // 
            this.clbPricelevels.CheckOnClick = true;
            this.clbPricelevels.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbPricelevels.ListFillSql = new string[] {
        "SELECT pl.id,",
        "CAST(pl.code AS VARCHAR(30))||\' \'||COALESCE(lol.description, lsl.description, pl.description) ",
        "FROM pricelevels pl ",
        "LEFT JOIN lan_pricelevels lol ON (lol.field_name = \'DESCRIPTION\' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = pl.id)",
        "LEFT JOIN lan_pricelevels lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = pl.id)",
        "WHERE 1=1",
        "ORDER BY pl.code"};
            this.clbPricelevels.Location = new System.Drawing.Point(2, 20);
            this.clbPricelevels.Name = "clbPricelevels";
            this.clbPricelevels.NullDescription = null;
            this.clbPricelevels.SearchMinNumChars = 0;
            this.clbPricelevels.SearchText = "";
            this.clbPricelevels.SelectedIndex = -1;
            this.clbPricelevels.ShowSearchEdit = true;
            this.clbPricelevels.Size = new System.Drawing.Size(244, 138);
            this.clbPricelevels.TabIndex = 0;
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
        "!!FullAccessVisibilityTableFilter",
        "ORDER BY VISIBILITY_CRITERIA.code"};
            this.cbVisibilityCriteria.DbController = null;
            this.cbVisibilityCriteria.DbFieldName = "VISIBILITY_CRITERIA_ID";
            this.cbVisibilityCriteria.EditValue = "";
            this.cbVisibilityCriteria.EditWidth = 80;
            this.cbVisibilityCriteria.LabelControl = this.lblVisibilityCriteria;
            this.cbVisibilityCriteria.Location = new System.Drawing.Point(116, 112);
            this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
            this.cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbVisibilityCriteria.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbVisibilityCriteria.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbVisibilityCriteria.Size = new System.Drawing.Size(280, 20);
            this.cbVisibilityCriteria.TabIndex = 12;
            this.cbVisibilityCriteria.ToOpenFormName = null;
            this.cbVisibilityCriteria.EditValueChanged += new System.EventHandler(this.CbVisibilityCriteria_EditValueChanged);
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
            this.lblVisibilityCriteria.Location = new System.Drawing.Point(8, 109);
            this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
            this.lblVisibilityCriteria.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblVisibilityCriteria.Size = new System.Drawing.Size(104, 26);
            this.lblVisibilityCriteria.TabIndex = 11;
            this.lblVisibilityCriteria.Text = "Visibility criteria";
            this.lblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTimeTo
            // 
            this.lblTimeTo.Appearance.Options.UseTextOptions = true;
            this.lblTimeTo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblTimeTo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTimeTo.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblTimeTo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTimeTo.Location = new System.Drawing.Point(232, 79);
            this.lblTimeTo.Name = "lblTimeTo";
            this.lblTimeTo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTimeTo.Size = new System.Drawing.Size(90, 26);
            this.lblTimeTo.TabIndex = 9;
            this.lblTimeTo.Text = "Time to";
            this.lblTimeTo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblTimeFrom
            // 
            this.lblTimeFrom.Appearance.Options.UseTextOptions = true;
            this.lblTimeFrom.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblTimeFrom.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTimeFrom.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblTimeFrom.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTimeFrom.Location = new System.Drawing.Point(232, 49);
            this.lblTimeFrom.Name = "lblTimeFrom";
            this.lblTimeFrom.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTimeFrom.Size = new System.Drawing.Size(90, 26);
            this.lblTimeFrom.TabIndex = 7;
            this.lblTimeFrom.Text = "Time from";
            this.lblTimeFrom.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // edTimeTo
            // 
            this.edTimeTo.DbController = null;
            this.edTimeTo.DbFieldName = null;
            this.edTimeTo.DbValue = 0;
            this.edTimeTo.DefaultValue = 1439;
            this.edTimeTo.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edTimeTo.Location = new System.Drawing.Point(328, 82);
            this.edTimeTo.Name = "edTimeTo";
            this.edTimeTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edTimeTo.Properties.Mask.EditMask = "HH:mm";
            this.edTimeTo.Size = new System.Drawing.Size(64, 20);
            this.edTimeTo.TabIndex = 10;
            // 
            // edTimeFrom
            // 
            this.edTimeFrom.DbController = null;
            this.edTimeFrom.DbFieldName = null;
            this.edTimeFrom.DbValue = 0;
            this.edTimeFrom.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edTimeFrom.Location = new System.Drawing.Point(328, 52);
            this.edTimeFrom.Name = "edTimeFrom";
            this.edTimeFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edTimeFrom.Properties.Mask.EditMask = "HH:mm";
            this.edTimeFrom.Size = new System.Drawing.Size(64, 20);
            this.edTimeFrom.TabIndex = 8;
            // 
            // gbCustomer
            // 
            this.gbCustomer.Controls.Add(this.cbCustomer);
            this.gbCustomer.Location = new System.Drawing.Point(6, 525);
            this.gbCustomer.Name = "gbCustomer";
            this.gbCustomer.Size = new System.Drawing.Size(513, 54);
            this.gbCustomer.TabIndex = 24;
            this.gbCustomer.Text = "Optional customer selection";
            // 
            // cbCustomer
            // 
            this.cbCustomer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbCustomer.ComboFillSql = new string[] {
        "SELECT id, card_num,code, description",
        "FROM customers",
        "ORDER BY card_num"};
            this.cbCustomer.DbController = null;
            this.cbCustomer.DbFieldName = null;
            this.cbCustomer.EditWidth = 80;
            this.cbCustomer.Location = new System.Drawing.Point(8, 26);
            this.cbCustomer.Name = "cbCustomer";
            this.cbCustomer.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbCustomer.SearchColumnNames = new string[] {
        "Card Number",
        "Code",
        "Description"};
            this.cbCustomer.Size = new System.Drawing.Size(497, 20);
            this.cbCustomer.TabIndex = 0;
            this.cbCustomer.ToOpenFormName = null;
            // 
            // grpMenus
            // 
            this.grpMenus.Controls.Add(this.cbSearchMenu);
            this.grpMenus.Controls.Add(this.clbMenus);
            this.grpMenus.Location = new System.Drawing.Point(525, 176);
            this.grpMenus.Name = "grpMenus";
            this.grpMenus.Size = new System.Drawing.Size(248, 335);
            this.grpMenus.TabIndex = 23;
            this.grpMenus.Text = "Menus";
            // 
            // cbSearchMenu
            // 
            this.cbSearchMenu.AutomaticLookup = false;
            this.cbSearchMenu.ComboFillSql = new string[] {
        "SELECT id,code,description",
        "FROM menus",
        "!!VisibilityChildFilter",
        "ORDER BY code"};
            this.cbSearchMenu.DbController = null;
            this.cbSearchMenu.DbFieldName = "SEARCHMENU";
            this.cbSearchMenu.EditWidth = 80;
            this.cbSearchMenu.Location = new System.Drawing.Point(6, 17);
            this.cbSearchMenu.Name = "cbSearchMenu";
            this.cbSearchMenu.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbSearchMenu.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbSearchMenu.Size = new System.Drawing.Size(237, 20);
            this.cbSearchMenu.TabIndex = 0;
            this.cbSearchMenu.ToOpenFormName = null;
            this.cbSearchMenu.OnFieldChanged += new QUAVORIX.Admin.Components.FieldChanged(this.cbSearchMenu_OnFieldChanged);
            // 
            // clbMenus
            // 
            this.clbMenus.CheckOnClick = true;
            this.clbMenus.ListFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
        "FROM menus",
        "!!VisibilityChildFilter",
        "ORDER BY code"};
            this.clbMenus.Location = new System.Drawing.Point(6, 43);
            this.clbMenus.Name = "clbMenus";
            this.clbMenus.NullDescription = null;
            this.clbMenus.SearchMinNumChars = 0;
            this.clbMenus.SearchText = "";
            this.clbMenus.SelectedIndex = -1;
            this.clbMenus.ShowSearchEdit = true;
            this.clbMenus.Size = new System.Drawing.Size(237, 287);
            this.clbMenus.TabIndex = 1;
            // 
            // chkOrderByArticleQuantity
            // 
            this.chkOrderByArticleQuantity.DbController = null;
            this.chkOrderByArticleQuantity.DbFieldName = null;
            this.chkOrderByArticleQuantity.Location = new System.Drawing.Point(529, 529);
            this.chkOrderByArticleQuantity.Name = "chkOrderByArticleQuantity";
            this.chkOrderByArticleQuantity.Properties.Caption = "Order by article quantites";
            this.chkOrderByArticleQuantity.Size = new System.Drawing.Size(244, 19);
            this.chkOrderByArticleQuantity.TabIndex = 25;
            // 
            // btnClear
            // 
            this.btnClear.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnClear.Enabled = false;
            this.btnClear.Location = new System.Drawing.Point(107, 597);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(96, 36);
            this.btnClear.TabIndex = 27;
            this.btnClear.Text = "Clear all";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // MenuAnalysisForm
            // 
            this.Appearance.Options.UseFont = true;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(782, 647);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.gbCustomer);
            this.Controls.Add(this.chkOrderByArticleQuantity);
            this.Controls.Add(this.grpMenus);
            this.Controls.Add(this.lblTimeTo);
            this.Controls.Add(this.lblTimeFrom);
            this.Controls.Add(this.edTimeTo);
            this.Controls.Add(this.edTimeFrom);
            this.Controls.Add(this.cbVisibilityCriteria);
            this.Controls.Add(this.lblVisibilityCriteria);
            this.Controls.Add(this.gbPricelevels);
            this.Controls.Add(this.gbShops);
            this.Controls.Add(this.gbTills);
            this.Controls.Add(this.gbOperators);
            this.Controls.Add(this.lblCustomReport);
            this.Controls.Add(this.lblParametersSet);
            this.Controls.Add(this.lblDateFrom);
            this.Controls.Add(this.chkPrintArticles);
            this.Controls.Add(this.dbReportParameterSaver);
            this.Controls.Add(this.edDateFrom);
            this.Controls.Add(this.lblDateTo);
            this.Controls.Add(this.edDateTo);
            this.IsMultiLanguageEnabled = true;
            this.MenuText = "Menu Analysis";
            this.Name = "MenuAnalysisForm";
            this.ReportName = "Report Menu Analysis";
            this.RibbonPageGroupName = "Sales";
            this.Text = "Report Menu Analysis";
            this.Shown += new System.EventHandler(this.MenuAnalysisForm_Shown);
            this.Controls.SetChildIndex(this.cbCustomReports, 0);
            this.Controls.SetChildIndex(this.lCustomReports, 0);
            this.Controls.SetChildIndex(this.gcPageOrientation, 0);
            this.Controls.SetChildIndex(this.edDateTo, 0);
            this.Controls.SetChildIndex(this.lblDateTo, 0);
            this.Controls.SetChildIndex(this.cbCurrency, 0);
            this.Controls.SetChildIndex(this.lblCurrency, 0);
            this.Controls.SetChildIndex(this.lblReportLanguage, 0);
            this.Controls.SetChildIndex(this.cbReportLanguage, 0);
            this.Controls.SetChildIndex(this.edDateFrom, 0);
            this.Controls.SetChildIndex(this.dbReportParameterSaver, 0);
            this.Controls.SetChildIndex(this.chkPrintArticles, 0);
            this.Controls.SetChildIndex(this.lblDateFrom, 0);
            this.Controls.SetChildIndex(this.lblParametersSet, 0);
            this.Controls.SetChildIndex(this.lblCustomReport, 0);
            this.Controls.SetChildIndex(this.gbOperators, 0);
            this.Controls.SetChildIndex(this.gbTills, 0);
            this.Controls.SetChildIndex(this.gbShops, 0);
            this.Controls.SetChildIndex(this.gbPricelevels, 0);
            this.Controls.SetChildIndex(this.lblVisibilityCriteria, 0);
            this.Controls.SetChildIndex(this.cbVisibilityCriteria, 0);
            this.Controls.SetChildIndex(this.edTimeFrom, 0);
            this.Controls.SetChildIndex(this.edTimeTo, 0);
            this.Controls.SetChildIndex(this.lblTimeFrom, 0);
            this.Controls.SetChildIndex(this.lblTimeTo, 0);
            this.Controls.SetChildIndex(this.grpMenus, 0);
            this.Controls.SetChildIndex(this.chkOrderByArticleQuantity, 0);
            this.Controls.SetChildIndex(this.btnStart, 0);
            this.Controls.SetChildIndex(this.gbCustomer, 0);
            this.Controls.SetChildIndex(this.btnClose, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.btnClear, 0);
            ((System.ComponentModel.ISupportInitialize)(this.gcPageOrientation)).EndInit();
            this.gcPageOrientation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupPortrait.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupLandscape.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReportLanguage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPrintArticles.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clbShops)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clbTills)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clbOperators)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbOperators)).EndInit();
            this.gbOperators.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gbTills)).EndInit();
            this.gbTills.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gbShops)).EndInit();
            this.gbShops.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gbPricelevels)).EndInit();
            this.gbPricelevels.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbPricelevels)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTimeTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTimeFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbCustomer)).EndInit();
            this.gbCustomer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbCustomer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpMenus)).EndInit();
            this.grpMenus.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbSearchMenu.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clbMenus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOrderByArticleQuantity.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        private QUAVORIX.Admin.Components.DbDateEdit edDateFrom;
        private QUAVORIX.Admin.Components.DbDateEdit edDateTo;
        private QUAVORIX.Admin.Components.DbReportParameterSaver dbReportParameterSaver;
        private QUAVORIX.Admin.Components.DbCheckEdit chkPrintArticles;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDateFrom;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDateTo;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblParametersSet;
        private QUAVORIX.Admin.Components.DbCheckedListBox clbShops;
        private QUAVORIX.Admin.Components.DbCheckedListBox clbTills;
        private QUAVORIX.Admin.Components.DbCheckedListBox clbOperators;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCustomReport;
        private DevExpress.XtraEditors.GroupControl gbOperators;
        private DevExpress.XtraEditors.GroupControl gbTills;
        private DevExpress.XtraEditors.GroupControl gbShops;
        private DevExpress.XtraEditors.GroupControl gbPricelevels;
        private QUAVORIX.Admin.Components.DbCheckedListBox clbPricelevels;
        protected QUAVORIX.Admin.Components.DbSearchComboBox cbVisibilityCriteria;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblVisibilityCriteria;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblTimeTo;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblTimeFrom;
        private QUAVORIX.Admin.Components.DbTimeEdit edTimeTo;
        private QUAVORIX.Admin.Components.DbTimeEdit edTimeFrom;
        private DevExpress.XtraEditors.GroupControl gbCustomer;
        private QUAVORIX.Admin.Components.DbSearchComboBox cbCustomer;
        private DevExpress.XtraEditors.GroupControl grpMenus;
        private QUAVORIX.Admin.Components.DbCheckedListBox clbMenus;
        private QUAVORIX.Admin.Components.DbSearchComboBox cbSearchMenu;
        private QUAVORIX.Admin.Components.DbCheckEdit chkOrderByArticleQuantity;
        protected DevExpress.XtraEditors.SimpleButton btnClear;
    }
}
