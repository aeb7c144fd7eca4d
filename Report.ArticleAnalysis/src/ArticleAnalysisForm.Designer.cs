namespace Report.ArticleAnalysis
{
	partial class ArticleAnalysisForm
	{
		private readonly System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.edDateFrom = new QUAVORIX.Admin.Components.DbDateEdit();
			this.edDateTo = new QUAVORIX.Admin.Components.DbDateEdit();
			this.dbReportParameterSaver = new QUAVORIX.Admin.Components.DbReportParameterSaver();
			this.chkPrintArticles = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.chkNoTurnover = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.lblDateFrom = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.lblDateTo = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.lblParametersSet = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.rbGroupA = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.rbGroupB = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.rbGroupC = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.rbGroupD = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.gbArticleGroup = new DevExpress.XtraEditors.GroupControl();
			this.clbShops = new QUAVORIX.Admin.Components.DbCheckedListBox();
			this.clbTills = new QUAVORIX.Admin.Components.DbCheckedListBox();
			this.clbOperators = new QUAVORIX.Admin.Components.DbCheckedListBox();
			this.clbGroups = new QUAVORIX.Admin.Components.DbCheckedListBox();
			this.gbGroups = new DevExpress.XtraEditors.GroupControl();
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
			this.chkUOMDetail = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.gbCustomer = new DevExpress.XtraEditors.GroupControl();
			this.clbCustomers = new QUAVORIX.Admin.Components.DbCheckedListBox();
			this.chkOfferedArticles = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.chkDiscardedArticles = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.sortControl1 = new DevExpress.XtraEditors.GroupControl();
			this.rbSortByArticleCode = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.rbSortByArticleDescription = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.gbCompany = new DevExpress.XtraEditors.GroupControl();
			this.cbCompany = new QUAVORIX.Admin.Components.DbSearchComboBox();
			this.chkIsVatIncludedInAmounts = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.btnClear = new DevExpress.XtraEditors.SimpleButton();
			this.gbReferenceDate = new DevExpress.XtraEditors.GroupControl();
			this.rbTimeEffective = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.rbCalendarDate = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.rbTimeStrip = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.rbBookkeepingDate = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.btnSelectArticles = new DevExpress.XtraEditors.SimpleButton();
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
			((System.ComponentModel.ISupportInitialize)(this.chkNoTurnover.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbGroupA.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbGroupB.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbGroupC.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbGroupD.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gbArticleGroup)).BeginInit();
			this.gbArticleGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.clbShops)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.clbTills)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.clbOperators)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.clbGroups)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gbGroups)).BeginInit();
			this.gbGroups.SuspendLayout();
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
			((System.ComponentModel.ISupportInitialize)(this.chkUOMDetail.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gbCustomer)).BeginInit();
			this.gbCustomer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.clbCustomers)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkOfferedArticles.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkDiscardedArticles.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sortControl1)).BeginInit();
			this.sortControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.rbSortByArticleCode.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbSortByArticleDescription.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gbCompany)).BeginInit();
			this.gbCompany.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cbCompany.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkIsVatIncludedInAmounts.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gbReferenceDate)).BeginInit();
			this.gbReferenceDate.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.rbTimeEffective.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbCalendarDate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbTimeStrip.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbBookkeepingDate.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(411, 683);
			this.btnClose.Size = new System.Drawing.Size(96, 38);
			this.btnClose.TabIndex = 24;
			// 
			// btnStart
			// 
			this.btnStart.Location = new System.Drawing.Point(16, 683);
			this.btnStart.Size = new System.Drawing.Size(96, 38);
			this.btnStart.TabIndex = 23;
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
			this.lblTitle.Size = new System.Drawing.Size(784, 52);
			this.lblTitle.TabIndex = 0;
			this.lblTitle.Text = "Article Analysis";
			// 
			// gcPageOrientation
			// 
			this.gcPageOrientation.Location = new System.Drawing.Point(528, 680);
			this.gcPageOrientation.Size = new System.Drawing.Size(248, 45);
			this.gcPageOrientation.Visible = true;
			// 
			// rdGroupPortrait
			// 
			this.rdGroupPortrait.Location = new System.Drawing.Point(151, 28);
			// 
			// rdGroupLandscape
			// 
			this.rdGroupLandscape.Location = new System.Drawing.Point(6, 28);
			// 
			// lCustomReports
			// 
			this.lCustomReports.Appearance.Options.UseTextOptions = true;
			this.lCustomReports.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.lCustomReports.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lCustomReports.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lCustomReports.Location = new System.Drawing.Point(336, 125);
			this.lCustomReports.Size = new System.Drawing.Size(79, 20);
			this.lCustomReports.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lCustomReports.Visible = true;
			// 
			// cbCustomReports
			// 
			this.cbCustomReports.Location = new System.Drawing.Point(421, 125);
			this.cbCustomReports.Size = new System.Drawing.Size(174, 20);
			this.cbCustomReports.Visible = true;
			// 
			// cbReportLanguage
			// 
			this.cbReportLanguage.Location = new System.Drawing.Point(421, 158);
			this.cbReportLanguage.Size = new System.Drawing.Size(174, 20);
			// 
			// lblReportLanguage
			// 
			this.lblReportLanguage.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblReportLanguage.Appearance.Options.UseBackColor = true;
			this.lblReportLanguage.Appearance.Options.UseTextOptions = true;
			this.lblReportLanguage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.lblReportLanguage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblReportLanguage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblReportLanguage.Location = new System.Drawing.Point(336, 156);
			this.lblReportLanguage.Size = new System.Drawing.Size(79, 20);
			this.lblReportLanguage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cbCurrency
			// 
			this.cbCurrency.Location = new System.Drawing.Point(76, 637);
			// 
			// lblCurrency
			// 
			this.lblCurrency.Appearance.Options.UseTextOptions = true;
			this.lblCurrency.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblCurrency.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.lblCurrency.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblCurrency.Location = new System.Drawing.Point(17, 637);
			// 
			// edDateFrom
			// 
			this.edDateFrom.DbController = null;
			this.edDateFrom.DbFieldName = null;
			this.edDateFrom.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
			this.edDateFrom.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
			this.edDateFrom.Location = new System.Drawing.Point(100, 61);
			this.edDateFrom.Name = "edDateFrom";
			this.edDateFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.edDateFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.edDateFrom.Properties.Mask.BeepOnError = true;
			this.edDateFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
			this.edDateFrom.Properties.NullDate = "";
			this.edDateFrom.Size = new System.Drawing.Size(96, 20);
			this.edDateFrom.TabIndex = 0;
			// 
			// edDateTo
			// 
			this.edDateTo.DbController = null;
			this.edDateTo.DbFieldName = null;
			this.edDateTo.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
			this.edDateTo.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
			this.edDateTo.Location = new System.Drawing.Point(100, 91);
			this.edDateTo.Name = "edDateTo";
			this.edDateTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.edDateTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.edDateTo.Properties.Mask.BeepOnError = true;
			this.edDateTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
			this.edDateTo.Properties.NullDate = "";
			this.edDateTo.Size = new System.Drawing.Size(96, 20);
			this.edDateTo.TabIndex = 1;
			// 
			// dbReportParameterSaver
			// 
			this.dbReportParameterSaver.Location = new System.Drawing.Point(100, 125);
			this.dbReportParameterSaver.Name = "dbReportParameterSaver";
			this.dbReportParameterSaver.SelectedIndex = -1;
			this.dbReportParameterSaver.Size = new System.Drawing.Size(230, 20);
			this.dbReportParameterSaver.TabIndex = 5;
			// 
			// chkPrintArticles
			// 
			this.chkPrintArticles.DbController = null;
			this.chkPrintArticles.DbFieldName = null;
			this.chkPrintArticles.DefaultValue = true;
			this.chkPrintArticles.EditValue = true;
			this.chkPrintArticles.Location = new System.Drawing.Point(16, 579);
			this.chkPrintArticles.Name = "chkPrintArticles";
			this.chkPrintArticles.Properties.Caption = "Print articles";
			this.chkPrintArticles.Size = new System.Drawing.Size(154, 19);
			this.chkPrintArticles.TabIndex = 16;
			// 
			// chkNoTurnover
			// 
			this.chkNoTurnover.DbController = null;
			this.chkNoTurnover.DbFieldName = null;
			this.chkNoTurnover.DefaultValue = true;
			this.chkNoTurnover.EditValue = true;
			this.chkNoTurnover.Location = new System.Drawing.Point(15, 601);
			this.chkNoTurnover.Name = "chkNoTurnover";
			this.chkNoTurnover.Properties.Caption = "Include no turnover articles";
			this.chkNoTurnover.Size = new System.Drawing.Size(186, 19);
			this.chkNoTurnover.TabIndex = 17;
			// 
			// lblDateFrom
			// 
			this.lblDateFrom.Appearance.Options.UseTextOptions = true;
			this.lblDateFrom.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblDateFrom.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblDateFrom.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblDateFrom.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblDateFrom.Location = new System.Drawing.Point(16, 58);
			this.lblDateFrom.Name = "lblDateFrom";
			this.lblDateFrom.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblDateFrom.Size = new System.Drawing.Size(78, 26);
			this.lblDateFrom.TabIndex = 2;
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
			this.lblDateTo.Location = new System.Drawing.Point(16, 87);
			this.lblDateTo.Name = "lblDateTo";
			this.lblDateTo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblDateTo.Size = new System.Drawing.Size(78, 26);
			this.lblDateTo.TabIndex = 3;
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
			this.lblParametersSet.Location = new System.Drawing.Point(16, 122);
			this.lblParametersSet.Name = "lblParametersSet";
			this.lblParametersSet.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblParametersSet.Size = new System.Drawing.Size(84, 26);
			this.lblParametersSet.TabIndex = 15;
			this.lblParametersSet.Text = "Parameters set";
			this.lblParametersSet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// rbGroupA
			// 
			this.rbGroupA.DbController = null;
			this.rbGroupA.DbFieldName = null;
			this.rbGroupA.DefaultValue = true;
			this.rbGroupA.EditValue = true;
			this.rbGroupA.Location = new System.Drawing.Point(15, 28);
			this.rbGroupA.Name = "rbGroupA";
			this.rbGroupA.Properties.Caption = "Group A";
			this.rbGroupA.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.rbGroupA.Properties.RadioGroupIndex = 1;
			this.rbGroupA.Size = new System.Drawing.Size(160, 19);
			this.rbGroupA.TabIndex = 0;
			// 
			// rbGroupB
			// 
			this.rbGroupB.DbController = null;
			this.rbGroupB.DbFieldName = null;
			this.rbGroupB.Location = new System.Drawing.Point(15, 53);
			this.rbGroupB.Name = "rbGroupB";
			this.rbGroupB.Properties.Caption = "Group B";
			this.rbGroupB.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.rbGroupB.Properties.RadioGroupIndex = 1;
			this.rbGroupB.Size = new System.Drawing.Size(160, 19);
			this.rbGroupB.TabIndex = 1;
			this.rbGroupB.TabStop = false;
			// 
			// rbGroupC
			// 
			this.rbGroupC.DbController = null;
			this.rbGroupC.DbFieldName = null;
			this.rbGroupC.Location = new System.Drawing.Point(15, 78);
			this.rbGroupC.Name = "rbGroupC";
			this.rbGroupC.Properties.Caption = "Group C";
			this.rbGroupC.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.rbGroupC.Properties.RadioGroupIndex = 1;
			this.rbGroupC.Size = new System.Drawing.Size(160, 19);
			this.rbGroupC.TabIndex = 2;
			this.rbGroupC.TabStop = false;
			// 
			// rbGroupD
			// 
			this.rbGroupD.DbController = null;
			this.rbGroupD.DbFieldName = null;
			this.rbGroupD.Location = new System.Drawing.Point(15, 103);
			this.rbGroupD.Name = "rbGroupD";
			this.rbGroupD.Properties.Caption = "Group D";
			this.rbGroupD.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.rbGroupD.Properties.RadioGroupIndex = 1;
			this.rbGroupD.Size = new System.Drawing.Size(160, 19);
			this.rbGroupD.TabIndex = 3;
			this.rbGroupD.TabStop = false;
			// 
			// gbArticleGroup
			// 
			this.gbArticleGroup.Controls.Add(this.rbGroupA);
			this.gbArticleGroup.Controls.Add(this.rbGroupB);
			this.gbArticleGroup.Controls.Add(this.rbGroupC);
			this.gbArticleGroup.Controls.Add(this.rbGroupD);
			this.gbArticleGroup.Location = new System.Drawing.Point(528, 475);
			this.gbArticleGroup.Name = "gbArticleGroup";
			this.gbArticleGroup.Size = new System.Drawing.Size(248, 145);
			this.gbArticleGroup.TabIndex = 14;
			this.gbArticleGroup.Text = "Group by";
			// 
			// clbShops
			// 
			this.clbShops.AlphanumericSort = true;
			this.clbShops.CheckOnClick = true;
			this.clbShops.Dock = System.Windows.Forms.DockStyle.Fill;
			this.clbShops.ListFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||' '||description",
        "FROM shops",
        "!!ShopsFilter"};
			this.clbShops.Location = new System.Drawing.Point(2, 20);
			this.clbShops.Name = "clbShops";
			this.clbShops.NullDescription = null;
			this.clbShops.SearchMinNumChars = 0;
			this.clbShops.SearchText = "";
			this.clbShops.SelectedIndex = -1;
			this.clbShops.ShowSearchEdit = true;
			this.clbShops.Size = new System.Drawing.Size(244, 117);
			this.clbShops.TabIndex = 80;
			// 
			// clbTills
			// 
			this.clbTills.AlphanumericSort = true;
			this.clbTills.CheckOnClick = true;
			this.clbTills.Dock = System.Windows.Forms.DockStyle.Fill;
			this.clbTills.ListFillSql = new string[] {
        "SELECT tills.id,CAST(tills.code AS VARCHAR(30))||' '||tills.description",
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
			this.clbTills.Size = new System.Drawing.Size(244, 117);
			this.clbTills.TabIndex = 90;
			// 
			// clbOperators
			// 
			this.clbOperators.CheckOnClick = true;
			this.clbOperators.Dock = System.Windows.Forms.DockStyle.Fill;
			this.clbOperators.ListFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||' '||description",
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
			this.clbOperators.Size = new System.Drawing.Size(244, 117);
			this.clbOperators.TabIndex = 100;
			// 
			// clbGroups
			// 
			this.clbGroups.AlphanumericSort = true;
			this.clbGroups.CheckOnClick = true;
			this.clbGroups.Dock = System.Windows.Forms.DockStyle.Fill;
			this.clbGroups.ListFillSql = new string[] {
        "SELECT g.id,CAST(g.code AS VARCHAR(30))||' '||COALESCE(lol.description, lsl.description, g.description) ",
        "FROM groups g ",
        "LEFT JOIN lan_groups lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = g.id)",
        "LEFT JOIN lan_groups lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = g.id)",
        "WHERE 1=1"};
			this.clbGroups.Location = new System.Drawing.Point(2, 20);
			this.clbGroups.Name = "clbGroups";
			this.clbGroups.NullDescription = null;
			this.clbGroups.SearchMinNumChars = 0;
			this.clbGroups.SearchText = "";
			this.clbGroups.SelectedIndex = -1;
			this.clbGroups.ShowSearchEdit = true;
			this.clbGroups.Size = new System.Drawing.Size(244, 117);
			this.clbGroups.TabIndex = 110;
			// 
			// gbGroups
			// 
			this.gbGroups.Controls.Add(this.clbGroups);
			this.gbGroups.Location = new System.Drawing.Point(16, 329);
			this.gbGroups.Name = "gbGroups";
			this.gbGroups.Size = new System.Drawing.Size(248, 139);
			this.gbGroups.TabIndex = 11;
			this.gbGroups.Text = "Article groups";
			// 
			// gbOperators
			// 
			this.gbOperators.Controls.Add(this.clbOperators);
			this.gbOperators.Location = new System.Drawing.Point(528, 186);
			this.gbOperators.Name = "gbOperators";
			this.gbOperators.Size = new System.Drawing.Size(248, 139);
			this.gbOperators.TabIndex = 10;
			this.gbOperators.Text = "Operators";
			// 
			// gbTills
			// 
			this.gbTills.Controls.Add(this.clbTills);
			this.gbTills.Location = new System.Drawing.Point(272, 186);
			this.gbTills.Name = "gbTills";
			this.gbTills.Size = new System.Drawing.Size(248, 139);
			this.gbTills.TabIndex = 9;
			this.gbTills.Text = "Tills";
			// 
			// gbShops
			// 
			this.gbShops.Controls.Add(this.clbShops);
			this.gbShops.Location = new System.Drawing.Point(16, 186);
			this.gbShops.Name = "gbShops";
			this.gbShops.Size = new System.Drawing.Size(248, 139);
			this.gbShops.TabIndex = 8;
			this.gbShops.Text = "Shops";
			// 
			// gbPricelevels
			// 
			this.gbPricelevels.Controls.Add(this.clbPricelevels);
			this.gbPricelevels.Location = new System.Drawing.Point(274, 329);
			this.gbPricelevels.Name = "gbPricelevels";
			this.gbPricelevels.Size = new System.Drawing.Size(248, 139);
			this.gbPricelevels.TabIndex = 12;
			this.gbPricelevels.Text = "Pricelevels";
			// 
			// clbPricelevels
			// 
			this.clbPricelevels.CheckOnClick = true;
			this.clbPricelevels.Dock = System.Windows.Forms.DockStyle.Fill;
			this.clbPricelevels.ListFillSql = new string[] {
        "SELECT pl.id,",
        "CAST(pl.code AS VARCHAR(30))||' '||COALESCE(lol.description, lsl.description, pl.description) ",
        "FROM pricelevels pl ",
        "LEFT JOIN lan_pricelevels lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = pl.id)",
        "LEFT JOIN lan_pricelevels lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = pl.id)",
        "WHERE 1=1",
        "ORDER BY pl.code"};
			this.clbPricelevels.Location = new System.Drawing.Point(2, 20);
			this.clbPricelevels.Name = "clbPricelevels";
			this.clbPricelevels.NullDescription = null;
			this.clbPricelevels.SearchMinNumChars = 0;
			this.clbPricelevels.SearchText = "";
			this.clbPricelevels.SelectedIndex = -1;
			this.clbPricelevels.ShowSearchEdit = true;
			this.clbPricelevels.Size = new System.Drawing.Size(244, 117);
			this.clbPricelevels.TabIndex = 120;
			// 
			// cbVisibilityCriteria
			// 
			this.cbVisibilityCriteria.AlphanumericSort = true;
			this.cbVisibilityCriteria.ComboFillSql = new string[] {
        "SELECT ",
        "VISIBILITY_CRITERIA.id,",
        "VISIBILITY_CRITERIA.code, ",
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
			this.cbVisibilityCriteria.Location = new System.Drawing.Point(100, 158);
			this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
			this.cbVisibilityCriteria.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
			this.cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbVisibilityCriteria.SearchColumnNames = new string[] {
        "Code",
        "Description"};
			this.cbVisibilityCriteria.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.cbVisibilityCriteria.Size = new System.Drawing.Size(230, 20);
			this.cbVisibilityCriteria.TabIndex = 4;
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
			this.lblVisibilityCriteria.Location = new System.Drawing.Point(16, 154);
			this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
			this.lblVisibilityCriteria.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblVisibilityCriteria.Size = new System.Drawing.Size(96, 26);
			this.lblVisibilityCriteria.TabIndex = 4;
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
			this.lblTimeTo.Location = new System.Drawing.Point(353, 87);
			this.lblTimeTo.Name = "lblTimeTo";
			this.lblTimeTo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblTimeTo.Size = new System.Drawing.Size(62, 26);
			this.lblTimeTo.TabIndex = 46;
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
			this.lblTimeFrom.Location = new System.Drawing.Point(353, 58);
			this.lblTimeFrom.Name = "lblTimeFrom";
			this.lblTimeFrom.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblTimeFrom.Size = new System.Drawing.Size(62, 26);
			this.lblTimeFrom.TabIndex = 45;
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
			this.edTimeTo.Location = new System.Drawing.Point(421, 91);
			this.edTimeTo.Name = "edTimeTo";
			this.edTimeTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.edTimeTo.Properties.Mask.EditMask = "HH:mm";
			this.edTimeTo.Size = new System.Drawing.Size(64, 20);
			this.edTimeTo.TabIndex = 3;
			// 
			// edTimeFrom
			// 
			this.edTimeFrom.DbController = null;
			this.edTimeFrom.DbFieldName = null;
			this.edTimeFrom.DbValue = 0;
			this.edTimeFrom.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
			this.edTimeFrom.Location = new System.Drawing.Point(421, 61);
			this.edTimeFrom.Name = "edTimeFrom";
			this.edTimeFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.edTimeFrom.Properties.Mask.EditMask = "HH:mm";
			this.edTimeFrom.Size = new System.Drawing.Size(64, 20);
			this.edTimeFrom.TabIndex = 2;
			// 
			// chkUOMDetail
			// 
			this.chkUOMDetail.DbController = null;
			this.chkUOMDetail.DbFieldName = null;
			this.chkUOMDetail.Location = new System.Drawing.Point(184, 579);
			this.chkUOMDetail.Name = "chkUOMDetail";
			this.chkUOMDetail.Properties.Caption = "Show unit of measure details";
			this.chkUOMDetail.Size = new System.Drawing.Size(181, 19);
			this.chkUOMDetail.TabIndex = 18;
			// 
			// gbCustomer
			// 
			this.gbCustomer.Controls.Add(this.clbCustomers);
			this.gbCustomer.Location = new System.Drawing.Point(528, 331);
			this.gbCustomer.Name = "gbCustomer";
			this.gbCustomer.Size = new System.Drawing.Size(248, 139);
			this.gbCustomer.TabIndex = 13;
			this.gbCustomer.Text = "Optional customer selection";
			// 
			// clbCustomers
			// 
			this.clbCustomers.CheckOnClick = true;
			this.clbCustomers.Dock = System.Windows.Forms.DockStyle.Fill;
			this.clbCustomers.ListFillSql = new string[] {
        "SELECT id,",
        "COALESCE(CAST(card_num AS VARCHAR(30)),'')||' '||description",
        "FROM customers",
        "!!VisibilityChildFilter",
        "ORDER BY card_num"};
			this.clbCustomers.Location = new System.Drawing.Point(2, 20);
			this.clbCustomers.Name = "clbCustomers";
			this.clbCustomers.NullDescription = null;
			this.clbCustomers.SearchMinNumChars = 0;
			this.clbCustomers.SearchText = "";
			this.clbCustomers.SelectedIndex = -1;
			this.clbCustomers.ShowSearchEdit = true;
			this.clbCustomers.Size = new System.Drawing.Size(244, 117);
			this.clbCustomers.TabIndex = 22;
			// 
			// chkOfferedArticles
			// 
			this.chkOfferedArticles.DbController = null;
			this.chkOfferedArticles.DbFieldName = null;
			this.chkOfferedArticles.Location = new System.Drawing.Point(371, 579);
			this.chkOfferedArticles.Name = "chkOfferedArticles";
			this.chkOfferedArticles.Properties.Caption = "Offered articles";
			this.chkOfferedArticles.Size = new System.Drawing.Size(149, 19);
			this.chkOfferedArticles.TabIndex = 20;
			// 
			// chkDiscardedArticles
			// 
			this.chkDiscardedArticles.DbController = null;
			this.chkDiscardedArticles.DbFieldName = null;
			this.chkDiscardedArticles.Location = new System.Drawing.Point(371, 601);
			this.chkDiscardedArticles.Name = "chkDiscardedArticles";
			this.chkDiscardedArticles.Properties.Caption = "Discarded articles";
			this.chkDiscardedArticles.Size = new System.Drawing.Size(149, 19);
			this.chkDiscardedArticles.TabIndex = 21;
			// 
			// sortControl1
			// 
			this.sortControl1.Controls.Add(this.rbSortByArticleCode);
			this.sortControl1.Controls.Add(this.rbSortByArticleDescription);
			this.sortControl1.Location = new System.Drawing.Point(528, 624);
			this.sortControl1.Name = "sortControl1";
			this.sortControl1.Size = new System.Drawing.Size(248, 51);
			this.sortControl1.TabIndex = 22;
			this.sortControl1.Text = "Sort by";
			// 
			// rbSortByArticleCode
			// 
			this.rbSortByArticleCode.DbController = null;
			this.rbSortByArticleCode.DbFieldName = null;
			this.rbSortByArticleCode.DefaultValue = true;
			this.rbSortByArticleCode.EditValue = true;
			this.rbSortByArticleCode.Location = new System.Drawing.Point(15, 28);
			this.rbSortByArticleCode.Name = "rbSortByArticleCode";
			this.rbSortByArticleCode.Properties.Caption = "Article code";
			this.rbSortByArticleCode.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.rbSortByArticleCode.Properties.RadioGroupIndex = 1;
			this.rbSortByArticleCode.Size = new System.Drawing.Size(106, 19);
			this.rbSortByArticleCode.TabIndex = 0;
			// 
			// rbSortByArticleDescription
			// 
			this.rbSortByArticleDescription.DbController = null;
			this.rbSortByArticleDescription.DbFieldName = null;
			this.rbSortByArticleDescription.Location = new System.Drawing.Point(127, 28);
			this.rbSortByArticleDescription.Name = "rbSortByArticleDescription";
			this.rbSortByArticleDescription.Properties.Caption = "Article description";
			this.rbSortByArticleDescription.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.rbSortByArticleDescription.Properties.RadioGroupIndex = 1;
			this.rbSortByArticleDescription.Size = new System.Drawing.Size(116, 19);
			this.rbSortByArticleDescription.TabIndex = 1;
			this.rbSortByArticleDescription.TabStop = false;
			// 
			// gbCompany
			// 
			this.gbCompany.Controls.Add(this.cbCompany);
			this.gbCompany.Location = new System.Drawing.Point(16, 516);
			this.gbCompany.Name = "gbCompany";
			this.gbCompany.Size = new System.Drawing.Size(504, 53);
			this.gbCompany.TabIndex = 15;
			this.gbCompany.Text = "Optional company selection";
			// 
			// cbCompany
			// 
			this.cbCompany.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cbCompany.ComboFillSql = new string[] {
        "SELECT id, code, description",
        "FROM companies",
        "!!VisibilityChildFilter",
        "ORDER BY code"};
			this.cbCompany.DbController = null;
			this.cbCompany.DbFieldName = null;
			this.cbCompany.EditWidth = 80;
			this.cbCompany.Location = new System.Drawing.Point(3, 23);
			this.cbCompany.Name = "cbCompany";
			this.cbCompany.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbCompany.SearchColumnNames = new string[] {
        "Card Num",
        "Code",
        "Description"};
			this.cbCompany.Size = new System.Drawing.Size(488, 20);
			this.cbCompany.TabIndex = 15;
			this.cbCompany.ToOpenFormName = null;
			// 
			// chkIsVatIncludedInAmounts
			// 
			this.chkIsVatIncludedInAmounts.DbController = null;
			this.chkIsVatIncludedInAmounts.DbFieldName = null;
			this.chkIsVatIncludedInAmounts.DefaultValue = true;
			this.chkIsVatIncludedInAmounts.EditValue = true;
			this.chkIsVatIncludedInAmounts.Location = new System.Drawing.Point(184, 601);
			this.chkIsVatIncludedInAmounts.Name = "chkIsVatIncludedInAmounts";
			this.chkIsVatIncludedInAmounts.Properties.Caption = "Include VAT in amounts";
			this.chkIsVatIncludedInAmounts.Size = new System.Drawing.Size(181, 19);
			this.chkIsVatIncludedInAmounts.TabIndex = 19;
			// 
			// btnClear
			// 
			this.btnClear.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnClear.Enabled = false;
			this.btnClear.Location = new System.Drawing.Point(118, 683);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new System.Drawing.Size(96, 38);
			this.btnClear.TabIndex = 3;
			this.btnClear.Text = "Clear all";
			this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
			// 
			// gbReferenceDate
			// 
			this.gbReferenceDate.Controls.Add(this.rbCalendarDate);
			this.gbReferenceDate.Controls.Add(this.rbBookkeepingDate);
			this.gbReferenceDate.Controls.Add(this.rbTimeStrip);
			this.gbReferenceDate.Controls.Add(this.rbTimeEffective);
			this.gbReferenceDate.Location = new System.Drawing.Point(607, 52);
			this.gbReferenceDate.Name = "gbReferenceDate";
			this.gbReferenceDate.Size = new System.Drawing.Size(167, 128);
			this.gbReferenceDate.TabIndex = 0;
			this.gbReferenceDate.Text = "Reference Date";
			// 
			// rbTimeEffective
			// 
			this.rbTimeEffective.DbController = null;
			this.rbTimeEffective.DbFieldName = null;
			this.rbTimeEffective.Enabled = false;
			this.rbTimeEffective.Location = new System.Drawing.Point(25, 97);
			this.rbTimeEffective.Name = "rbTimeEffective";
			this.rbTimeEffective.Properties.Caption = "Operating Time";
			this.rbTimeEffective.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.rbTimeEffective.Properties.RadioGroupIndex = 2;
			this.rbTimeEffective.Size = new System.Drawing.Size(137, 19);
			this.rbTimeEffective.TabIndex = 66;
			this.rbTimeEffective.TabStop = false;
			// 
			// rbCalendarDate
			// 
			this.rbCalendarDate.DbController = null;
			this.rbCalendarDate.DbFieldName = null;
			this.rbCalendarDate.Location = new System.Drawing.Point(6, 50);
			this.rbCalendarDate.Name = "rbCalendarDate";
			this.rbCalendarDate.Properties.Caption = "Calendar Date";
			this.rbCalendarDate.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.rbCalendarDate.Properties.RadioGroupIndex = 1;
			this.rbCalendarDate.Size = new System.Drawing.Size(107, 19);
			this.rbCalendarDate.TabIndex = 1;
			this.rbCalendarDate.TabStop = false;
			this.rbCalendarDate.CheckedChanged += new System.EventHandler(this.rbCalendarDate_CheckedChanged);
			// 
			// rbTimeStrip
			// 
			this.rbTimeStrip.DbController = null;
			this.rbTimeStrip.DbFieldName = null;
			this.rbTimeStrip.EditValue = true;
			this.rbTimeStrip.Enabled = false;
			this.rbTimeStrip.Location = new System.Drawing.Point(25, 74);
			this.rbTimeStrip.Name = "rbTimeStrip";
			this.rbTimeStrip.Properties.Caption = "Time Strip";
			this.rbTimeStrip.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.rbTimeStrip.Properties.RadioGroupIndex = 2;
			this.rbTimeStrip.Size = new System.Drawing.Size(137, 19);
			this.rbTimeStrip.TabIndex = 65;
			// 
			// rbBookkeepingDate
			// 
			this.rbBookkeepingDate.DbController = null;
			this.rbBookkeepingDate.DbFieldName = null;
			this.rbBookkeepingDate.EditValue = true;
			this.rbBookkeepingDate.Location = new System.Drawing.Point(6, 25);
			this.rbBookkeepingDate.Name = "rbBookkeepingDate";
			this.rbBookkeepingDate.Properties.Caption = "Bookkeeping Date";
			this.rbBookkeepingDate.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.rbBookkeepingDate.Properties.RadioGroupIndex = 1;
			this.rbBookkeepingDate.Size = new System.Drawing.Size(118, 19);
			this.rbBookkeepingDate.TabIndex = 0;
			// 
			// btnSelectArticles
			// 
			this.btnSelectArticles.Location = new System.Drawing.Point(16, 473);
			this.btnSelectArticles.Name = "btnSelectArticles";
			this.btnSelectArticles.Size = new System.Drawing.Size(248, 38);
			this.btnSelectArticles.TabIndex = 67;
			this.btnSelectArticles.Text = "Select articles";
			this.btnSelectArticles.Click += new System.EventHandler(this.btnSelectArticles_Click);
			// 
			// ArticleAnalysisForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(784, 728);
			this.Controls.Add(this.btnSelectArticles);
			this.Controls.Add(this.gbReferenceDate);
			this.Controls.Add(this.chkIsVatIncludedInAmounts);
			this.Controls.Add(this.gbCompany);
			this.Controls.Add(this.sortControl1);
			this.Controls.Add(this.chkDiscardedArticles);
			this.Controls.Add(this.chkOfferedArticles);
			this.Controls.Add(this.gbArticleGroup);
			this.Controls.Add(this.gbCustomer);
			this.Controls.Add(this.chkUOMDetail);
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
			this.Controls.Add(this.gbGroups);
			this.Controls.Add(this.lblParametersSet);
			this.Controls.Add(this.lblDateFrom);
			this.Controls.Add(this.chkNoTurnover);
			this.Controls.Add(this.chkPrintArticles);
			this.Controls.Add(this.dbReportParameterSaver);
			this.Controls.Add(this.edDateFrom);
			this.Controls.Add(this.lblDateTo);
			this.Controls.Add(this.edDateTo);
			this.Controls.Add(this.btnClear);
			this.IsMultiLanguageEnabled = true;
			this.MenuText = "Article Analysis";
			this.Name = "ArticleAnalysisForm";
			this.ReportName = "ArticleAnalysis";
			this.RibbonBigButton = true;
			this.RibbonPageGroupName = "Sales";
			this.Text = "Report Article Analysis";
			this.Shown += new System.EventHandler(this.ArticleAnalysisForm_Shown);
			this.Controls.SetChildIndex(this.btnClear, 0);
			this.Controls.SetChildIndex(this.edDateTo, 0);
			this.Controls.SetChildIndex(this.lblDateTo, 0);
			this.Controls.SetChildIndex(this.edDateFrom, 0);
			this.Controls.SetChildIndex(this.dbReportParameterSaver, 0);
			this.Controls.SetChildIndex(this.chkPrintArticles, 0);
			this.Controls.SetChildIndex(this.chkNoTurnover, 0);
			this.Controls.SetChildIndex(this.lblDateFrom, 0);
			this.Controls.SetChildIndex(this.lblParametersSet, 0);
			this.Controls.SetChildIndex(this.gbGroups, 0);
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
			this.Controls.SetChildIndex(this.chkUOMDetail, 0);
			this.Controls.SetChildIndex(this.gbCustomer, 0);
			this.Controls.SetChildIndex(this.gbArticleGroup, 0);
			this.Controls.SetChildIndex(this.chkOfferedArticles, 0);
			this.Controls.SetChildIndex(this.chkDiscardedArticles, 0);
			this.Controls.SetChildIndex(this.sortControl1, 0);
			this.Controls.SetChildIndex(this.gbCompany, 0);
			this.Controls.SetChildIndex(this.chkIsVatIncludedInAmounts, 0);
			this.Controls.SetChildIndex(this.gbReferenceDate, 0);
			this.Controls.SetChildIndex(this.btnSelectArticles, 0);
			this.Controls.SetChildIndex(this.gcPageOrientation, 0);
			this.Controls.SetChildIndex(this.cbCurrency, 0);
			this.Controls.SetChildIndex(this.lblCurrency, 0);
			this.Controls.SetChildIndex(this.lblReportLanguage, 0);
			this.Controls.SetChildIndex(this.cbReportLanguage, 0);
			this.Controls.SetChildIndex(this.btnStart, 0);
			this.Controls.SetChildIndex(this.btnClose, 0);
			this.Controls.SetChildIndex(this.lblTitle, 0);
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
			((System.ComponentModel.ISupportInitialize)(this.chkNoTurnover.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbGroupA.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbGroupB.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbGroupC.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbGroupD.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gbArticleGroup)).EndInit();
			this.gbArticleGroup.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.clbShops)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.clbTills)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.clbOperators)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.clbGroups)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gbGroups)).EndInit();
			this.gbGroups.ResumeLayout(false);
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
			((System.ComponentModel.ISupportInitialize)(this.chkUOMDetail.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gbCustomer)).EndInit();
			this.gbCustomer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.clbCustomers)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkOfferedArticles.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkDiscardedArticles.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sortControl1)).EndInit();
			this.sortControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.rbSortByArticleCode.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbSortByArticleDescription.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gbCompany)).EndInit();
			this.gbCompany.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.cbCompany.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkIsVatIncludedInAmounts.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gbReferenceDate)).EndInit();
			this.gbReferenceDate.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.rbTimeEffective.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbCalendarDate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbTimeStrip.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbBookkeepingDate.Properties)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private QUAVORIX.Admin.Components.DbDateEdit edDateFrom;
		private QUAVORIX.Admin.Components.DbDateEdit edDateTo;
		private QUAVORIX.Admin.Components.DbReportParameterSaver dbReportParameterSaver;
		private QUAVORIX.Admin.Components.DbCheckEdit chkPrintArticles;
		private QUAVORIX.Admin.Components.DbCheckEdit chkNoTurnover;
		private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDateFrom;
		private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDateTo;
		private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblParametersSet;
		private QUAVORIX.Admin.Components.DbCheckEdit rbGroupA;
		private QUAVORIX.Admin.Components.DbCheckEdit rbGroupB;
		private QUAVORIX.Admin.Components.DbCheckEdit rbGroupC;
		private QUAVORIX.Admin.Components.DbCheckEdit rbGroupD;
		private DevExpress.XtraEditors.GroupControl gbArticleGroup;
		private QUAVORIX.Admin.Components.DbCheckedListBox clbShops;
		private QUAVORIX.Admin.Components.DbCheckedListBox clbTills;
		private QUAVORIX.Admin.Components.DbCheckedListBox clbOperators;
		private QUAVORIX.Admin.Components.DbCheckedListBox clbGroups;
		private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCustomReport;
		private DevExpress.XtraEditors.GroupControl gbGroups;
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
		protected DevExpress.XtraEditors.SimpleButton btnClear;
		private QUAVORIX.Admin.Components.DbCheckEdit chkUOMDetail;
		private QUAVORIX.Admin.Components.DbCheckEdit chkOfferedArticles;
		private QUAVORIX.Admin.Components.DbCheckEdit chkDiscardedArticles;
		private DevExpress.XtraEditors.GroupControl gbCustomer;
		private DevExpress.XtraEditors.GroupControl sortControl1;
		private QUAVORIX.Admin.Components.DbCheckEdit rbSortByArticleCode;
		private QUAVORIX.Admin.Components.DbCheckEdit rbSortByArticleDescription;
		private DevExpress.XtraEditors.GroupControl gbCompany;
		private QUAVORIX.Admin.Components.DbSearchComboBox cbCompany;
		private QUAVORIX.Admin.Components.DbCheckEdit chkIsVatIncludedInAmounts;
		private QUAVORIX.Admin.Components.DbCheckedListBox clbCustomers;
		private DevExpress.XtraEditors.GroupControl gbReferenceDate;
		private QUAVORIX.Admin.Components.DbCheckEdit rbBookkeepingDate;
		private QUAVORIX.Admin.Components.DbCheckEdit rbCalendarDate;
		private QUAVORIX.Admin.Components.DbCheckEdit rbTimeEffective;
		private QUAVORIX.Admin.Components.DbCheckEdit rbTimeStrip;
		protected DevExpress.XtraEditors.SimpleButton btnSelectArticles;
	}
}
