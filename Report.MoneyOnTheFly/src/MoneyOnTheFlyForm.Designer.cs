namespace Report.MoneyOnTheFly
{
	public class MoneyOnTheFlyForm : QUAVORIX.Admin.Components.ReportParameterForm, QUAVORIX.Admin.Components.IScheduledReport
	{
		private QUAVORIX.Admin.Components.QUAVORIXLabelControl LblDate;
		private DevExpress.XtraEditors.GroupControl GbCompanies;
		private QUAVORIX.Admin.Components.DbCheckedListBox clbCompanies;
		private DevExpress.XtraEditors.GroupControl GbCustomer;
		private QUAVORIX.Admin.Components.DbSearchComboBox cbCustomer;
		private QUAVORIX.Admin.Components.DbDateEdit edReferenceDate;
		protected QUAVORIX.Admin.Components.DbSearchComboBox cbVisibilityCriteria;
		protected QUAVORIX.Admin.Components.QUAVORIXLabelControl LblVisibilityCriteria;
		private QUAVORIX.Admin.Components.DbCheckEdit ChkHideNonzeroCards;
		private DevExpress.XtraEditors.GroupControl grpCardNumber;
		private DevExpress.XtraEditors.TextEdit edCardNumber;
		private QUAVORIX.Admin.Components.DbCheckEdit rbShowGrandtotal;
		private DevExpress.XtraEditors.GroupControl grpReportDetail;
		private QUAVORIX.Admin.Components.DbCheckEdit rbShowCustomers;
		private QUAVORIX.Admin.Components.DbCheckEdit rbShowCompanies;
		private DevExpress.XtraEditors.GroupControl GroupBox1;
		private QUAVORIX.Admin.Components.QUAVORIXLabelControl Label1;
		private QUAVORIX.Admin.Components.DbDateEdit edCardValidDate;
		private QUAVORIX.Admin.Components.DbComboBox cbCardValid;
		protected QUAVORIX.Admin.Components.DbSearchComboBox cbVisibilityCriteriaCompany;
		protected QUAVORIX.Admin.Components.QUAVORIXLabelControl label2;
		private QUAVORIX.Admin.Components.DbCheckEdit chkIncludeHigherVisibilities;
		private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblParametersSet;
		private QUAVORIX.Admin.Components.DbReportParameterSaver dbReportParameterSaver;
		private DevExpress.XtraEditors.SimpleButton btnClear;

		public override System.Type MasterReportType
		{
			get { return typeof(MoneyOnTheFlyReport); }
		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public MoneyOnTheFlyForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.LblDate = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.GbCompanies = new DevExpress.XtraEditors.GroupControl();
			this.clbCompanies = new QUAVORIX.Admin.Components.DbCheckedListBox();
			this.cbCustomer = new QUAVORIX.Admin.Components.DbSearchComboBox();
			this.GbCustomer = new DevExpress.XtraEditors.GroupControl();
			this.edReferenceDate = new QUAVORIX.Admin.Components.DbDateEdit();
			this.cbVisibilityCriteria = new QUAVORIX.Admin.Components.DbSearchComboBox();
			this.LblVisibilityCriteria = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.ChkHideNonzeroCards = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.grpCardNumber = new DevExpress.XtraEditors.GroupControl();
			this.edCardNumber = new DevExpress.XtraEditors.TextEdit();
			this.rbShowGrandtotal = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.grpReportDetail = new DevExpress.XtraEditors.GroupControl();
			this.rbShowCustomers = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.rbShowCompanies = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.GroupBox1 = new DevExpress.XtraEditors.GroupControl();
			this.cbCardValid = new QUAVORIX.Admin.Components.DbComboBox();
			this.Label1 = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.edCardValidDate = new QUAVORIX.Admin.Components.DbDateEdit();
			this.cbVisibilityCriteriaCompany = new QUAVORIX.Admin.Components.DbSearchComboBox();
			this.label2 = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.chkIncludeHigherVisibilities = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.lblParametersSet = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.dbReportParameterSaver = new QUAVORIX.Admin.Components.DbReportParameterSaver();
			this.btnClear = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)this.gcPageOrientation).BeginInit();
			this.gcPageOrientation.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.rdGroupPortrait.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rdGroupLandscape.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbReportLanguage.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.GbCompanies)).BeginInit();
			this.GbCompanies.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.clbCompanies)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbCustomer.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.GbCustomer)).BeginInit();
			this.GbCustomer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edReferenceDate.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edReferenceDate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ChkHideNonzeroCards.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grpCardNumber)).BeginInit();
			this.grpCardNumber.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edCardNumber.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbShowGrandtotal.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grpReportDetail)).BeginInit();
			this.grpReportDetail.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.rbShowCustomers.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbShowCompanies.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.GroupBox1)).BeginInit();
			this.GroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cbCardValid.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edCardValidDate.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edCardValidDate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteriaCompany.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkIncludeHigherVisibilities.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(683, 486);
			this.btnClose.Size = new System.Drawing.Size(100, 38);
			// 
			// btnStart
			// 
			this.btnStart.Location = new System.Drawing.Point(11, 486);
			this.btnStart.Size = new System.Drawing.Size(100, 38);
			this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
			// 
			// lblTitle
			// 
			this.lblTitle.Appearance.Font = new System.Drawing.Font("Tahoma", 18F);
			this.lblTitle.Appearance.ForeColor = System.Drawing.Color.Firebrick;
			this.lblTitle.Appearance.Options.UseFont = true;
			this.lblTitle.Appearance.Options.UseForeColor = true;
			this.lblTitle.Appearance.Options.UseTextOptions = true;
			this.lblTitle.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.lblTitle.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblTitle.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblTitle.Size = new System.Drawing.Size(798, 52);
			this.lblTitle.Text = "Money on the fly";
			// 
			// gcPageOrientation
			// 
			this.gcPageOrientation.Location = new System.Drawing.Point(407, 479);
			this.gcPageOrientation.Visible = true;
			// 
			// lCustomReports
			// 
			this.lCustomReports.Appearance.Options.UseTextOptions = true;
			this.lCustomReports.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.lCustomReports.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lCustomReports.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lCustomReports.Location = new System.Drawing.Point(390, 76);
			this.lCustomReports.Size = new System.Drawing.Size(146, 20);
			this.lCustomReports.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lCustomReports.Visible = true;
			// 
			// cbCustomReports
			// 
			this.cbCustomReports.Location = new System.Drawing.Point(542, 76);
			this.cbCustomReports.Size = new System.Drawing.Size(238, 20);
			this.cbCustomReports.Visible = true;
			// 
			// cbReportLanguage
			// 
			this.cbReportLanguage.Location = new System.Drawing.Point(146, 111);
			this.cbReportLanguage.Size = new System.Drawing.Size(238, 20);
			// 
			// lblReportLanguage
			// 
			this.lblReportLanguage.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblReportLanguage.Appearance.Options.UseBackColor = true;
			this.lblReportLanguage.Appearance.Options.UseTextOptions = true;
			this.lblReportLanguage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblReportLanguage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblReportLanguage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblReportLanguage.Location = new System.Drawing.Point(8, 116);
			// 
			// cbCurrency
			// 
			this.cbCurrency.Location = new System.Drawing.Point(542, 105);
			this.cbCurrency.Size = new System.Drawing.Size(238, 20);
			// 
			// lblCurrency
			// 
			this.lblCurrency.Appearance.Options.UseTextOptions = true;
			this.lblCurrency.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.lblCurrency.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblCurrency.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblCurrency.Location = new System.Drawing.Point(390, 107);
			this.lblCurrency.Size = new System.Drawing.Size(144, 20);
			this.lblCurrency.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LblDate
			// 
			this.LblDate.Appearance.Options.UseTextOptions = true;
			this.LblDate.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.LblDate.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.LblDate.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
			this.LblDate.Location = new System.Drawing.Point(8, 45);
			this.LblDate.Name = "LblDate";
			this.LblDate.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.LblDate.Size = new System.Drawing.Size(132, 26);
			this.LblDate.TabIndex = 3;
			this.LblDate.Text = "Date";
			this.LblDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// GbCompanies
			// 
			this.GbCompanies.Controls.Add(this.clbCompanies);
			this.GbCompanies.Location = new System.Drawing.Point(12, 166);
			this.GbCompanies.Name = "GbCompanies";
			this.GbCompanies.Size = new System.Drawing.Size(389, 304);
			this.GbCompanies.TabIndex = 10;
			this.GbCompanies.Text = "Optional companies selection";
			// 
			// clbCompanies
			// 
			this.clbCompanies.CheckOnClick = true;
			this.clbCompanies.Dock = System.Windows.Forms.DockStyle.Fill;
			this.clbCompanies.ListFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
        "FROM companies",
        "!!VisibilityChildFilter",
        "ORDER BY code"};
			this.clbCompanies.Location = new System.Drawing.Point(2, 20);
			this.clbCompanies.Name = "clbCompanies";
			this.clbCompanies.NullDescription = null;
			this.clbCompanies.SearchMinNumChars = 0;
			this.clbCompanies.SearchText = "";
			this.clbCompanies.SelectedIndex = -1;
			this.clbCompanies.ShowSearchEdit = true;
			this.clbCompanies.Size = new System.Drawing.Size(385, 282);
			this.clbCompanies.TabIndex = 0;
			// 
			// cbCustomer
			// 
			this.cbCustomer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.cbCustomer.ComboFillSql = new string[] {
        "SELECT id, card_num,code, description",
        "FROM customers",
        "!!VisibilityChildFilter",
        "ORDER BY card_num"};
			this.cbCustomer.DbController = null;
			this.cbCustomer.DbFieldName = null;
			this.cbCustomer.EditWidth = 80;
			this.cbCustomer.Location = new System.Drawing.Point(8, 25);
			this.cbCustomer.Name = "cbCustomer";
			this.cbCustomer.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbCustomer.SearchColumnNames = new string[] {
        "Card Number",
        "Code",
        "Description"};
			this.cbCustomer.Size = new System.Drawing.Size(360, 20);
			this.cbCustomer.TabIndex = 0;
			this.cbCustomer.ToOpenFormName = null;
			this.cbCustomer.OnFieldChanged += new QUAVORIX.Admin.Components.FieldChanged(this.cbCustomer_OnFieldChanged);
			// 
			// GbCustomer
			// 
			this.GbCustomer.Controls.Add(this.cbCustomer);
			this.GbCustomer.Location = new System.Drawing.Point(407, 166);
			this.GbCustomer.Name = "GbCustomer";
			this.GbCustomer.Size = new System.Drawing.Size(376, 50);
			this.GbCustomer.TabIndex = 11;
			this.GbCustomer.Text = "Optional customer selection";
			// 
			// edReferenceDate
			// 
			this.edReferenceDate.DbController = null;
			this.edReferenceDate.DbFieldName = null;
			this.edReferenceDate.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
			this.edReferenceDate.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
			this.edReferenceDate.Location = new System.Drawing.Point(146, 48);
			this.edReferenceDate.Name = "edReferenceDate";
			this.edReferenceDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.edReferenceDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.edReferenceDate.Properties.Mask.BeepOnError = true;
			this.edReferenceDate.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;
			this.edReferenceDate.Properties.NullDate = "";
			this.edReferenceDate.Size = new System.Drawing.Size(86, 20);
			this.edReferenceDate.TabIndex = 4;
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
			this.cbVisibilityCriteria.LabelControl = this.LblVisibilityCriteria;
			this.cbVisibilityCriteria.Location = new System.Drawing.Point(146, 78);
			this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
			this.cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbVisibilityCriteria.SearchColumnNames = new string[] {
        "Code",
        "Description"};
			this.cbVisibilityCriteria.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.cbVisibilityCriteria.Size = new System.Drawing.Size(238, 20);
			this.cbVisibilityCriteria.TabIndex = 6;
			this.cbVisibilityCriteria.ToOpenFormName = null;
			this.cbVisibilityCriteria.EditValueChanged += new System.EventHandler(this.CbVisibilityCriteria_EditValueChanged);
			// 
			// LblVisibilityCriteria
			// 
			this.LblVisibilityCriteria.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.LblVisibilityCriteria.Appearance.Options.UseBackColor = true;
			this.LblVisibilityCriteria.Appearance.Options.UseTextOptions = true;
			this.LblVisibilityCriteria.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.LblVisibilityCriteria.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.LblVisibilityCriteria.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
			this.LblVisibilityCriteria.Location = new System.Drawing.Point(8, 75);
			this.LblVisibilityCriteria.Name = "LblVisibilityCriteria";
			this.LblVisibilityCriteria.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.LblVisibilityCriteria.Size = new System.Drawing.Size(132, 26);
			this.LblVisibilityCriteria.TabIndex = 5;
			this.LblVisibilityCriteria.Text = "Visibility criteria";
			this.LblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ChkHideNonzeroCards
			// 
			this.ChkHideNonzeroCards.DbController = null;
			this.ChkHideNonzeroCards.DbFieldName = null;
			this.ChkHideNonzeroCards.Location = new System.Drawing.Point(407, 395);
			this.ChkHideNonzeroCards.Name = "ChkHideNonzeroCards";
			this.ChkHideNonzeroCards.Properties.Caption = "Show only customers with balance different than zero";
			this.ChkHideNonzeroCards.Size = new System.Drawing.Size(368, 19);
			this.ChkHideNonzeroCards.TabIndex = 14;
			// 
			// grpCardNumber
			// 
			this.grpCardNumber.Controls.Add(this.edCardNumber);
			this.grpCardNumber.Location = new System.Drawing.Point(407, 221);
			this.grpCardNumber.Name = "grpCardNumber";
			this.grpCardNumber.Size = new System.Drawing.Size(376, 50);
			this.grpCardNumber.TabIndex = 12;
			this.grpCardNumber.Text = "Optional card number selection";
			// 
			// edCardNumber
			// 
			this.edCardNumber.Location = new System.Drawing.Point(8, 25);
			this.edCardNumber.Name = "edCardNumber";
			this.edCardNumber.Size = new System.Drawing.Size(360, 20);
			this.edCardNumber.TabIndex = 0;
			this.edCardNumber.TextChanged += new System.EventHandler(this.edCardNumber_TextChanged);
			// 
			// rbShowGrandtotal
			// 
			this.rbShowGrandtotal.DbController = null;
			this.rbShowGrandtotal.DbFieldName = null;
			this.rbShowGrandtotal.Location = new System.Drawing.Point(6, 24);
			this.rbShowGrandtotal.Name = "rbShowGrandtotal";
			this.rbShowGrandtotal.Properties.Caption = "Show grand total only";
			this.rbShowGrandtotal.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.rbShowGrandtotal.Properties.RadioGroupIndex = 1;
			this.rbShowGrandtotal.Size = new System.Drawing.Size(362, 19);
			this.rbShowGrandtotal.TabIndex = 0;
			this.rbShowGrandtotal.TabStop = false;
			// 
			// grpReportDetail
			// 
			this.grpReportDetail.Controls.Add(this.rbShowCustomers);
			this.grpReportDetail.Controls.Add(this.rbShowCompanies);
			this.grpReportDetail.Controls.Add(this.rbShowGrandtotal);
			this.grpReportDetail.Location = new System.Drawing.Point(407, 281);
			this.grpReportDetail.Name = "grpReportDetail";
			this.grpReportDetail.Size = new System.Drawing.Size(376, 97);
			this.grpReportDetail.TabIndex = 13;
			this.grpReportDetail.Text = "Report detail level";
			// 
			// rbShowCustomers
			// 
			this.rbShowCustomers.DbController = null;
			this.rbShowCustomers.DbFieldName = null;
			this.rbShowCustomers.Location = new System.Drawing.Point(6, 74);
			this.rbShowCustomers.Name = "rbShowCustomers";
			this.rbShowCustomers.Properties.Caption = "Show customer details";
			this.rbShowCustomers.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.rbShowCustomers.Properties.RadioGroupIndex = 1;
			this.rbShowCustomers.Size = new System.Drawing.Size(362, 19);
			this.rbShowCustomers.TabIndex = 2;
			this.rbShowCustomers.TabStop = false;
			this.rbShowCustomers.CheckedChanged += new System.EventHandler(this.rbShowCustomers_CheckedChanged);
			// 
			// rbShowCompanies
			// 
			this.rbShowCompanies.DbController = null;
			this.rbShowCompanies.DbFieldName = null;
			this.rbShowCompanies.Location = new System.Drawing.Point(6, 49);
			this.rbShowCompanies.Name = "rbShowCompanies";
			this.rbShowCompanies.Properties.Caption = "Show company details";
			this.rbShowCompanies.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.rbShowCompanies.Properties.RadioGroupIndex = 1;
			this.rbShowCompanies.Size = new System.Drawing.Size(362, 19);
			this.rbShowCompanies.TabIndex = 1;
			this.rbShowCompanies.TabStop = false;
			// 
			// GroupBox1
			// 
			this.GroupBox1.Controls.Add(this.cbCardValid);
			this.GroupBox1.Controls.Add(this.Label1);
			this.GroupBox1.Controls.Add(this.edCardValidDate);
			this.GroupBox1.Location = new System.Drawing.Point(407, 422);
			this.GroupBox1.Name = "GroupBox1";
			this.GroupBox1.Size = new System.Drawing.Size(376, 48);
			this.GroupBox1.TabIndex = 15;
			this.GroupBox1.Text = "Customer is valid";
			// 
			// cbCardValid
			// 
			this.cbCardValid.ComboFillSql = null;
			this.cbCardValid.DbController = null;
			this.cbCardValid.DbFieldName = null;
			this.cbCardValid.EditValue = "";
			this.cbCardValid.Location = new System.Drawing.Point(6, 23);
			this.cbCardValid.Name = "cbCardValid";
			this.cbCardValid.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbCardValid.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("All Cards", 0, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Only Valid", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Only  Not Valid", 2, -1)});
			this.cbCardValid.Properties.PopupSizeable = true;
			this.cbCardValid.Size = new System.Drawing.Size(159, 20);
			this.cbCardValid.TabIndex = 0;
			this.cbCardValid.SelectedIndexChanged += new System.EventHandler(this.dbCardValid_SelectedIndexChanged);
			// 
			// Label1
			// 
			this.Label1.Appearance.Options.UseTextOptions = true;
			this.Label1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.Label1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.Label1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
			this.Label1.Location = new System.Drawing.Point(182, 20);
			this.Label1.Name = "Label1";
			this.Label1.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.Label1.Size = new System.Drawing.Size(77, 26);
			this.Label1.TabIndex = 1;
			this.Label1.Text = "Card Date";
			this.Label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// edCardValidDate
			// 
			this.edCardValidDate.DbController = null;
			this.edCardValidDate.DbFieldName = null;
			this.edCardValidDate.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
			this.edCardValidDate.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
			this.edCardValidDate.Location = new System.Drawing.Point(265, 23);
			this.edCardValidDate.Name = "edCardValidDate";
			this.edCardValidDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.edCardValidDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.edCardValidDate.Properties.Mask.BeepOnError = true;
			this.edCardValidDate.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;
			this.edCardValidDate.Properties.NullDate = "";
			this.edCardValidDate.Size = new System.Drawing.Size(102, 20);
			this.edCardValidDate.TabIndex = 2;
			// 
			// cbVisibilityCriteriaCompany
			// 
			this.cbVisibilityCriteriaCompany.AlphanumericSort = true;
			this.cbVisibilityCriteriaCompany.ComboFillSql = new string[] {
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
			this.cbVisibilityCriteriaCompany.DbController = null;
			this.cbVisibilityCriteriaCompany.DbFieldName = "VISIBILITY_CRITERIA_ID";
			this.cbVisibilityCriteriaCompany.EditValue = "";
			this.cbVisibilityCriteriaCompany.EditWidth = 80;
			this.cbVisibilityCriteriaCompany.LabelControl = this.label2;
			this.cbVisibilityCriteriaCompany.Location = new System.Drawing.Point(542, 136);
			this.cbVisibilityCriteriaCompany.Name = "cbVisibilityCriteriaCompany";
			this.cbVisibilityCriteriaCompany.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbVisibilityCriteriaCompany.SearchColumnNames = new string[] {
        "Code",
        "Description"};
			this.cbVisibilityCriteriaCompany.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.cbVisibilityCriteriaCompany.Size = new System.Drawing.Size(238, 20);
			this.cbVisibilityCriteriaCompany.TabIndex = 9;
			this.cbVisibilityCriteriaCompany.ToOpenFormName = null;
			this.cbVisibilityCriteriaCompany.EditValueChanged += new System.EventHandler(this.CbVisibilityCriteriaCompany_EditValueChanged);
			// 
			// label2
			// 
			this.label2.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.label2.Appearance.Options.UseBackColor = true;
			this.label2.Appearance.Options.UseTextOptions = true;
			this.label2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.label2.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.label2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
			this.label2.Location = new System.Drawing.Point(390, 131);
			this.label2.Name = "label2";
			this.label2.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.label2.Size = new System.Drawing.Size(144, 26);
			this.label2.TabIndex = 8;
			this.label2.Text = "Visibility criteria companies";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// chkIncludeHigherVisibilities
			// 
			this.chkIncludeHigherVisibilities.DbController = null;
			this.chkIncludeHigherVisibilities.DbFieldName = null;
			this.chkIncludeHigherVisibilities.EditValue = true;
			this.chkIncludeHigherVisibilities.Location = new System.Drawing.Point(144, 137);
			this.chkIncludeHigherVisibilities.Name = "chkIncludeHigherVisibilities";
			this.chkIncludeHigherVisibilities.Properties.Caption = "Include higher (read-only) visibilities";
			this.chkIncludeHigherVisibilities.Size = new System.Drawing.Size(231, 19);
			this.chkIncludeHigherVisibilities.TabIndex = 7;
			// 
			// lblParametersSet
			// 
			this.lblParametersSet.Appearance.Options.UseTextOptions = true;
			this.lblParametersSet.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.lblParametersSet.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblParametersSet.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
			this.lblParametersSet.Location = new System.Drawing.Point(390, 51);
			this.lblParametersSet.Name = "lblParametersSet";
			this.lblParametersSet.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblParametersSet.Size = new System.Drawing.Size(144, 20);
			this.lblParametersSet.TabIndex = 6;
			this.lblParametersSet.Text = "Parameters set";
			this.lblParametersSet.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// dbReportParameterSaver
			// 
			this.dbReportParameterSaver.Location = new System.Drawing.Point(542, 48);
			this.dbReportParameterSaver.Name = "dbReportParameterSaver";
			this.dbReportParameterSaver.SelectedIndex = -1;
			this.dbReportParameterSaver.Size = new System.Drawing.Size(238, 20);
			this.dbReportParameterSaver.TabIndex = 7;
			// 
			// btnClear
			// 
			this.btnClear.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnClear.Enabled = false;
			this.btnClear.Location = new System.Drawing.Point(117, 486);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new System.Drawing.Size(100, 38);
			this.btnClear.TabIndex = 16;
			this.btnClear.Text = "Clear all";
			this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
			// 
			// MoneyOnTheFlyForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(798, 536);
			this.Controls.Add(this.btnClear);
			this.Controls.Add(this.lblParametersSet);
			this.Controls.Add(this.chkIncludeHigherVisibilities);
			this.Controls.Add(this.dbReportParameterSaver);
			this.Controls.Add(this.cbVisibilityCriteriaCompany);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.GroupBox1);
			this.Controls.Add(this.grpReportDetail);
			this.Controls.Add(this.grpCardNumber);
			this.Controls.Add(this.ChkHideNonzeroCards);
			this.Controls.Add(this.cbVisibilityCriteria);
			this.Controls.Add(this.LblVisibilityCriteria);
			this.Controls.Add(this.edReferenceDate);
			this.Controls.Add(this.GbCustomer);
			this.Controls.Add(this.GbCompanies);
			this.Controls.Add(this.LblDate);
			this.IsMultiLanguageEnabled = true;
			this.MenuText = "Money on the fly";
			this.MinimumSize = new System.Drawing.Size(400, 350);
			this.Name = "MoneyOnTheFlyForm";
			this.ReportName = "MoneyOnTheFly";
			this.RibbonBigButton = true;
			this.RibbonPageGroupName = "Customers";
			this.Text = "Report money on the fly";
			this.Load += new System.EventHandler(this.MoneyOnTheFlyForm_Load);
			this.Shown += new System.EventHandler(this.MoneyOnTheFlyForm_Shown);
			this.Controls.SetChildIndex(this.cbCustomReports, 0);
			this.Controls.SetChildIndex(this.lCustomReports, 0);
			this.Controls.SetChildIndex(this.gcPageOrientation, 0);
			this.Controls.SetChildIndex(this.cbCurrency, 0);
			this.Controls.SetChildIndex(this.lblCurrency, 0);
			this.Controls.SetChildIndex(this.lblReportLanguage, 0);
			this.Controls.SetChildIndex(this.cbReportLanguage, 0);
			this.Controls.SetChildIndex(this.btnStart, 0);
			this.Controls.SetChildIndex(this.btnClose, 0);
			this.Controls.SetChildIndex(this.lblTitle, 0);
			this.Controls.SetChildIndex(this.LblDate, 0);
			this.Controls.SetChildIndex(this.GbCompanies, 0);
			this.Controls.SetChildIndex(this.GbCustomer, 0);
			this.Controls.SetChildIndex(this.edReferenceDate, 0);
			this.Controls.SetChildIndex(this.LblVisibilityCriteria, 0);
			this.Controls.SetChildIndex(this.cbVisibilityCriteria, 0);
			this.Controls.SetChildIndex(this.ChkHideNonzeroCards, 0);
			this.Controls.SetChildIndex(this.grpCardNumber, 0);
			this.Controls.SetChildIndex(this.grpReportDetail, 0);
			this.Controls.SetChildIndex(this.GroupBox1, 0);
			this.Controls.SetChildIndex(this.label2, 0);
			this.Controls.SetChildIndex(this.cbVisibilityCriteriaCompany, 0);
			this.Controls.SetChildIndex(this.dbReportParameterSaver, 0);
			this.Controls.SetChildIndex(this.chkIncludeHigherVisibilities, 0);
			this.Controls.SetChildIndex(this.lblParametersSet, 0);
			this.Controls.SetChildIndex(this.btnClear, 0);
			((System.ComponentModel.ISupportInitialize)(this.gcPageOrientation)).EndInit();
			this.gcPageOrientation.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.rdGroupPortrait.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rdGroupLandscape.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbReportLanguage.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.GbCompanies)).EndInit();
			this.GbCompanies.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.clbCompanies)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbCustomer.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.GbCustomer)).EndInit();
			this.GbCustomer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.edReferenceDate.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edReferenceDate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ChkHideNonzeroCards.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grpCardNumber)).EndInit();
			this.grpCardNumber.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.edCardNumber.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbShowGrandtotal.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grpReportDetail)).EndInit();
			this.grpReportDetail.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.rbShowCustomers.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbShowCompanies.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.GroupBox1)).EndInit();
			this.GroupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.cbCardValid.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edCardValidDate.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edCardValidDate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteriaCompany.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkIncludeHigherVisibilities.Properties)).EndInit();
			this.ResumeLayout(false);
		}

		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad(e);
			edReferenceDate.DbValue = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, 1).AddDays(-1);
			rbShowCustomers.Checked = true;
			edCardValidDate.DbValue = System.DateTime.Now.Date;
			edCardValidDate.Enabled = false;
			BindDbCheckedListEvent();
		}

		private string CreateQueryForBalanceOnCard()
		{
			string whereClause = string.Format(
				"SELECT 'true' balance_type, tc.customer_code code, t.card_num card_num, tc.cash_balance cash_balance, c.description description, " +
				"CAST(cm.code AS VARCHAR(30)) || ' ' || cm.description company, COALESCE(tc.voucher_balance,0) voucher_balance, " +
				"COALESCE(tc.bonus_balance,0) bonus_balance, NULL total_balance " +
				"FROM transactions t " +
				"INNER JOIN trans_cards tc ON (t.id = tc.transaction_id AND tc.balance_on_card = 1) " +
				"INNER JOIN (SELECT it.card_num, MAX(it.trans_date) last_date FROM transactions it INNER JOIN trans_cards itc ON (it.id = itc.transaction_id) " +
				"WHERE it.bookkeeping_date <= {0} AND itc.balance_on_card = 1 AND it.delete_operator_id IS null GROUP BY it.card_num) last_trans ON (last_trans.card_num = t.card_num AND last_trans.last_date = t.trans_date) " +
				"LEFT JOIN companies cm ON (cm.id = tc.company_id) " +
				"LEFT JOIN customers c ON (c.card_num=t.card_num) " +
				"WHERE t.card_num IS NOT null AND t.delete_operator_id IS null ",
				QUAVORIX.DbHelper.SqlHelper.ToChar(edReferenceDate.DbValue));

			string add = QUAVORIX.Admin.VisibilityAnalyser.GetShopIDMacroFromVisibility(GetVisibilityCriteriaId().ToString());
			add = add.Replace("SHOPS.ID", "t.shop_id");
			whereClause += add;

			if (System.Text.RegularExpressions.Regex.IsMatch(cbCustomer.EditText, @"[\?\*]") || edCardNumber.Text != "")
			{
				string cardNumber = edCardNumber.Text != "" ? edCardNumber.Text : cbCustomer.EditText;
				cardNumber = cardNumber.Replace('?', '_');
				cardNumber = cardNumber.Replace('*', '%');
				whereClause += string.Format("AND t.card_num LIKE {0} ", QUAVORIX.DbHelper.SqlHelper.Quote(cardNumber));
			}
			else if (cbCustomer.EditText != "")
			{
				whereClause += string.Format("AND t.card_num LIKE {0} ", QUAVORIX.DbHelper.SqlHelper.Quote(cbCustomer.EditText));
			}

			if (cbCardValid.SelectedIndex == 1)
			{
				whereClause += "AND c.is_valid = 1 ";
				if (edCardValidDate.DbValue != System.DBNull.Value)
					whereClause += string.Format("AND COALESCE(c.valid_from, {0}) <= {0} and COALESCE(c.valid_to, {0}) >= {0} ",
						QUAVORIX.DbHelper.SqlHelper.TO_DATE(System.Convert.ToDateTime(edCardValidDate.DbValue), false));
			}

			if (cbCardValid.SelectedIndex == 2)
			{
				whereClause +=
					string.Format("AND (c.is_valid = 0 OR (c.is_valid = 1 AND COALESCE(c.valid_to, {0}) < {1})) ",
					QUAVORIX.DbHelper.SqlHelper.TO_DATE(System.DateTime.Now.Date.AddDays(1), false),
					QUAVORIX.DbHelper.SqlHelper.TO_DATE(System.DateTime.Now.Date, false));
			}

			string vcQuery;
			if (chkIncludeHigherVisibilities.Checked)
				vcQuery = QUAVORIX.Admin.VisibilityAnalyser.GetCompatibleVisibilities(GetVisibilityCriteriaId().ToString()) + " ";
			else
				vcQuery = QUAVORIX.Admin.VisibilityAnalyser.GetCompatibleVisibilitiesReadWrite(GetVisibilityCriteriaId().ToString()) + " ";

			whereClause += vcQuery
				.ToLower()
				.Replace("visibility_criteria_id", "c.visibility_criteria_id");

			whereClause += QUAVORIX.DbHelper.SqlHelper.GetIdListSqlFilter("tc.company_id", new System.Collections.Specialized.StringCollection[] { clbCompanies.GetSelectedItemsIDs() });
			whereClause += " ";
			whereClause += "ORDER BY company, card_num";

			return whereClause;
		}

		private string CreateWebPaymentsQuery()
		{
			string whereClause = string.Format(
				"SELECT wp.card_num, SUM(wp.amount) amount, SUM(wp.bonus_amount) bonus_amount " +
				"FROM web_payments wp " +
				"INNER JOIN customers c ON (wp.card_num = c.card_num) " +
				"WHERE wp.authorization_state = 4 AND c.balance_on_card = 1 AND wp.balance_write_till_id IS null " +
				"AND wp.payment_timestamp < {0} ",
				QUAVORIX.DbHelper.SqlHelper.ToChar(edReferenceDate.DbValue));

			if (System.Text.RegularExpressions.Regex.IsMatch(cbCustomer.EditText, @"[\?\*]") || edCardNumber.Text != "")
			{
				string cardNumber = edCardNumber.Text != "" ? edCardNumber.Text : cbCustomer.EditText;
				cardNumber = cardNumber.Replace('?', '_');
				cardNumber = cardNumber.Replace('*', '%');
				whereClause += string.Format("AND wp.card_num LIKE {0} ", QUAVORIX.DbHelper.SqlHelper.Quote(cardNumber));
			}
			else if (cbCustomer.EditText != "")
			{
				whereClause += string.Format("AND wp.card_num LIKE {0} ", QUAVORIX.DbHelper.SqlHelper.Quote(cbCustomer.EditText));
			}

			if (cbCardValid.SelectedIndex == 1)
			{
				whereClause += "AND c.is_valid = 1 ";
				if (edCardValidDate.DbValue != System.DBNull.Value)
					whereClause += string.Format("AND COALESCE(c.valid_from, {0}) <= {0} and COALESCE(c.valid_to, {0}) >= {0} ",
						QUAVORIX.DbHelper.SqlHelper.TO_DATE(System.Convert.ToDateTime(edCardValidDate.DbValue), false));
			}

			if (cbCardValid.SelectedIndex == 2)
			{
				whereClause +=
					string.Format("AND (c.is_valid = 0 OR (c.is_valid = 1 AND COALESCE(c.valid_to, {0}) < {1})) ",
					QUAVORIX.DbHelper.SqlHelper.TO_DATE(System.DateTime.Now.Date.AddDays(1), false),
					QUAVORIX.DbHelper.SqlHelper.TO_DATE(System.DateTime.Now.Date, false));
			}

			whereClause += QUAVORIX.DbHelper.SqlHelper.GetIdListSqlFilter("c.company_id", new System.Collections.Specialized.StringCollection[] { clbCompanies.GetSelectedItemsIDs() });
			whereClause += "GROUP BY wp.card_num ";
			whereClause += "ORDER BY wp.card_num ";

			return whereClause;
		}

		private string CreateQueryForBalanceOnDB()
		{
			string add = QUAVORIX.Admin.VisibilityAnalyser.GetShopIDMacroFromVisibility(GetVisibilityCriteriaId().ToString());
			add = add.Replace("SHOPS.ID", "t.shop_id");

			string whereClause = string.Format("SELECT 'false' balance_type, c.code code, c.card_num card_num, c.description description, CAST(cp.code AS VARCHAR(30)) || ' ' || cp.description company," +
				"c.prepay_balance_cash    + COALESCE(customer_trans.cash_amount, 0) - COALESCE(customer_trans.cash_load, 0) cash_balance, " +
				"c.prepay_balance_voucher + COALESCE(customer_trans.voucher_amount, 0) - COALESCE(customer_trans.voucher_load, 0) voucher_balance, " +
				"c.prepay_balance_bonus   + COALESCE(customer_trans.bonus_amount, 0) - COALESCE(customer_trans.bonus_load, 0) bonus_balance, NULL total_balance " +
				"FROM customers c " +
				"LEFT JOIN " +
				"(SELECT t.card_num, " +
				"SUM(COALESCE(tc.cash_load, 0)) cash_load, " +
				"SUM(COALESCE(tc.voucher_load, 0)) voucher_load, " +
				"SUM(COALESCE(tc.bonus_load, 0)) bonus_load, " +
				"SUM(COALESCE(tc.cash_amount, 0)) cash_amount, " +
				"SUM(COALESCE(tc.voucher_amount, 0)) voucher_amount, " +
				"SUM(COALESCE(tc.bonus_amount, 0)) bonus_amount " +
				"FROM transactions t " +
				"INNER JOIN trans_cards tc ON (tc.transaction_id = t.id) " +
				"WHERE t.bookkeeping_date > {0} AND t.card_num IS NOT null AND tc.card_type = 2 AND " +
				"t.delete_operator_id IS null AND tc.balance_on_card = 0 {1} " +
				"GROUP BY t.card_num) customer_trans ON (customer_trans.card_num = c.card_num) " +
				"LEFT JOIN companies cp ON (c.company_id = cp.id) " +
				"WHERE c.balance_on_card = 0 AND c.card_num IS NOT null AND " +
				"(c.card_type = 2 OR c.card_type = 3 OR c.card_type = 5) ",
				QUAVORIX.DbHelper.SqlHelper.TO_DATE(ToDate, false),
				add);

			if (System.Text.RegularExpressions.Regex.IsMatch(cbCustomer.EditText, @"[\?\*]") || edCardNumber.Text != "")
			{
				string cardNumber = edCardNumber.Text != "" ? edCardNumber.Text : cbCustomer.EditText;
				cardNumber = cardNumber.Replace('?', '_');
				cardNumber = cardNumber.Replace('*', '%');
				whereClause += string.Format("AND c.card_num LIKE {0} ", QUAVORIX.DbHelper.SqlHelper.Quote(cardNumber));
			}
			else if (cbCustomer.EditText != "")
			{
				whereClause += string.Format("AND c.card_num LIKE {0} ", QUAVORIX.DbHelper.SqlHelper.Quote(cbCustomer.EditText));
			}

			if (cbCardValid.SelectedIndex == 1)
			{
				whereClause += "AND c.is_valid = 1 ";
				if (edCardValidDate.DbValue != System.DBNull.Value)
					whereClause += string.Format("AND COALESCE(c.valid_from, {0}) <= {0} and COALESCE(c.valid_to, {0}) >= {0} ",
						QUAVORIX.DbHelper.SqlHelper.TO_DATE(System.Convert.ToDateTime(edCardValidDate.DbValue), false));
			}

			if (cbCardValid.SelectedIndex == 2)
			{
				whereClause +=
					string.Format("AND (c.is_valid = 0 OR (c.is_valid = 1 AND COALESCE(c.valid_to, {0}) < {1})) ",
					QUAVORIX.DbHelper.SqlHelper.TO_DATE(System.DateTime.Now.Date.AddDays(1), false),
					QUAVORIX.DbHelper.SqlHelper.TO_DATE(System.DateTime.Now.Date, false));
			}

			string vcQuery;
			if (chkIncludeHigherVisibilities.Checked)
				vcQuery = QUAVORIX.Admin.VisibilityAnalyser.GetCompatibleVisibilities(GetVisibilityCriteriaId().ToString()) + " ";
			else
				vcQuery = QUAVORIX.Admin.VisibilityAnalyser.GetCompatibleVisibilitiesReadWrite(GetVisibilityCriteriaId().ToString()) + " ";

			whereClause += vcQuery
				.ToLower()
				.Replace("visibility_criteria_id", "c.visibility_criteria_id");

			whereClause += QUAVORIX.DbHelper.SqlHelper.GetIdListSqlFilter("c.company_id", new System.Collections.Specialized.StringCollection[] { clbCompanies.GetSelectedItemsIDs() });
			whereClause += " ";
			whereClause += "ORDER BY company, card_num";

			return whereClause;
		}

		private void SetReportLayoutVariables(MoneyOnTheFlyReport report)
		{
			if (ReportLogo != null)
			{
				report.xpbLogo.Image = ReportLogo;
			}

			report.xrlPrintedBy.Text = TranslateReport("Printed by {0} {1}", QUAVORIX.Admin.Components.Globals.Operator["code"].ToString(), QUAVORIX.Admin.Components.Globals.Operator["description"].ToString());

			report.xrlDate.Text = string.Format("{0:dd.MM.yyyy}", edReferenceDate.DateTime.Date);

			string companiesList = QUAVORIX.Admin.Components.ReportParameterForm.GetCodesFromIDs("companies", clbCompanies.GetSelectedItemsIDs(), TranslateReport("All"), true);
			report.xrlCompanies.Text = companiesList;

			QUAVORIX.SharedData.DbData.DbDataRecord record = QUAVORIX.Admin.Components.Globals.SelectRecord(string.Format("select code, description from visibility_criteria where id = {0}", GetVisibilityCriteriaId()));
			report.xrlVisibilityCriteria.Text = string.Format("{0} {1}", record["code"].ToString(), record["description"].ToString());

			if (cbCustomer.DbValue != System.DBNull.Value)
			{
				string code, description;
				cbCustomer.GetCodeDescription(out code, out description);
				report.xrlCustomer.Text = string.Format("{0} {1}", code, description);
			}

			report.xrlCardNumber.Text = edCardNumber.Text;
			report.xrlShowOnlyCustomersNotZero.Text = TranslateReport(ChkHideNonzeroCards.Checked ? "Yes" : "No");
			report.xrlDetailLevel.Text = TranslateReport(report.Details.ToString());

			if (cbCardValid.SelectedIndex == 1)
			{
				if (edCardValidDate.DbValue != System.DBNull.Value)
					report.lblOnlyCustomerValid.Text += TranslateReport(" and with date: {0:dd.MM.yyyy}", edCardValidDate.DateTime.Date);
			}
			else if (cbCardValid.SelectedIndex == 2)
			{
				if (edCardValidDate.DbValue != System.DBNull.Value)
					report.lblOnlyCustomerValidLbl.Text = TranslateReport("Only not valid");
			}
			else
			{
				report.lblOnlyCustomerValidLbl.Text = TranslateReport("Customer valid and not valid");
			}
		}

		private void btnStart_Click(object sender, System.EventArgs e)
		{
			DevExpress.XtraReports.UI.XtraReport report;
			System.Data.DataSet data;
			if (PrepareReport(out report, out data))
			{
				if (ChkHideNonzeroCards.Checked)
				{
					System.Data.DataTable dataTable = data.Tables["money_on_the_fly"];
					for (int i = dataTable.Rows.Count - 1; i >= 0; i--)
					{
						System.Data.DataRow row = dataTable.Rows[i];
						if (QUAVORIX.Utilities.SafeConvert.ToDecimal(row["cash_balance"], null) +
							QUAVORIX.Utilities.SafeConvert.ToDecimal(row["voucher_balance"], null) +
							QUAVORIX.Utilities.SafeConvert.ToDecimal(row["bonus_balance"], null) == 0)
						{
							dataTable.Rows.RemoveAt(i);
						}
					}
				}
				ExecuteReport(report, data, true, null, true);
			}
		}

		protected override bool PrepareReport(out DevExpress.XtraReports.UI.XtraReport report, out System.Data.DataSet data)
		{
			MoneyOnTheFlyDataset ds = new MoneyOnTheFlyDataset();
			MoneyOnTheFlyReport reportTyped = new MoneyOnTheFlyReport();
			report = reportTyped;
			data = ds;

			this.cbCustomReports.LoadReportState(report);

			QUAVORIX.Admin.Components.ReportQueries queries = new QUAVORIX.Admin.Components.ReportQueries();
			queries.Add(ds, "saldo_on_card", CreateQueryForBalanceOnCard());
			queries.Add(ds, "saldo_on_db", CreateQueryForBalanceOnDB());
			if (QUAVORIX.Admin.Components.Globals.Server.TableExists(QUAVORIX.Admin.Components.Globals.DbAlias, "web_payments"))
			{
				queries.Add(ds, "web_payments", CreateWebPaymentsQuery());
			}

			bool dataSelected = SelectDataTables(queries);

			if (!dataSelected)
				return false;

			if (rbShowCompanies.Checked)
				reportTyped.Details = DetailLevel.Company;
			else if (rbShowCustomers.Checked)
				reportTyped.Details = DetailLevel.Customer;
			else
				reportTyped.Details = DetailLevel.GlobalTotal;

			SetReportLayoutVariables(reportTyped);

			MergeCustomerData(ds);

			return true;
		}

		private void MergeCustomerData(MoneyOnTheFlyDataset moneyData)
		{
			System.Collections.Generic.Dictionary<string, System.Collections.Generic.KeyValuePair<decimal, decimal>> webPaymentsData = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.KeyValuePair<decimal, decimal>>();

			foreach (MoneyOnTheFlyDataset.web_paymentsRow row in moneyData.web_payments)
			{
				webPaymentsData.Add(row.card_num, new System.Collections.Generic.KeyValuePair<decimal, decimal>(row.amount, row.bonus_amount));
			}

			foreach (MoneyOnTheFlyDataset.saldo_on_cardRow rowSoC in moneyData.saldo_on_card)
			{
				MoneyOnTheFlyDataset.money_on_the_flyRow rowMotF = moneyData.money_on_the_fly.Newmoney_on_the_flyRow();

				if (!rowSoC.IscodeNull()) rowMotF.code = rowSoC.code;
				if (!rowSoC.IsdescriptionNull()) rowMotF.description = rowSoC.description;

				if (!rowSoC.Iscash_balanceNull()) rowMotF.cash_balance = QUAVORIX.Utilities.SafeConvert.ToDecimal(rowSoC.cash_balance, null);
				if (!rowSoC.Isvoucher_balanceNull()) rowMotF.voucher_balance = QUAVORIX.Utilities.SafeConvert.ToDecimal(rowSoC.voucher_balance, null);
				if (!rowSoC.Isbonus_balanceNull()) rowMotF.bonus_balance = QUAVORIX.Utilities.SafeConvert.ToDecimal(rowSoC.bonus_balance, null);

				if (!rowSoC.Iscard_numNull())
				{
					rowMotF.card_num = rowSoC.card_num;
					System.Collections.Generic.KeyValuePair<decimal, decimal> webPayment;
					if (webPaymentsData.TryGetValue(rowSoC.card_num, out webPayment))
					{
						rowMotF.cash_balance += webPayment.Key;
						rowMotF.bonus_balance += webPayment.Value;
					}
				}

				if (!rowSoC.IscompanyNull()) rowMotF.company = rowSoC.company;
				if (!rowSoC.Isbalance_typeNull()) rowMotF.balance_type = rowSoC.balance_type;

				moneyData.money_on_the_fly.Addmoney_on_the_flyRow(rowMotF);
			}

			foreach (MoneyOnTheFlyDataset.saldo_on_dbRow rowSoD in moneyData.saldo_on_db)
			{
				MoneyOnTheFlyDataset.money_on_the_flyRow rowMotF = moneyData.money_on_the_fly.Newmoney_on_the_flyRow();

				if (!rowSoD.IscodeNull()) rowMotF.code = rowSoD.code;
				if (!rowSoD.IsdescriptionNull()) rowMotF.description = rowSoD.description;

				if (!rowSoD.Iscash_balanceNull()) rowMotF.cash_balance = QUAVORIX.Utilities.SafeConvert.ToDecimal(rowSoD.cash_balance, null);
				if (!rowSoD.Isvoucher_balanceNull()) rowMotF.voucher_balance = QUAVORIX.Utilities.SafeConvert.ToDecimal(rowSoD.voucher_balance, null);
				if (!rowSoD.Isbonus_balanceNull()) rowMotF.bonus_balance = QUAVORIX.Utilities.SafeConvert.ToDecimal(rowSoD.bonus_balance, null);

				if (!rowSoD.Iscard_numNull()) rowMotF.card_num = rowSoD.card_num;
				if (!rowSoD.IscompanyNull()) rowMotF.company = rowSoD.company;
				if (!rowSoD.Isbalance_typeNull()) rowMotF.balance_type = rowSoD.balance_type;

				moneyData.money_on_the_fly.Addmoney_on_the_flyRow(rowMotF);
			}
		}

		private void CbVisibilityCriteria_EditValueChanged(object sender, System.EventArgs e)
		{
			QUAVORIX.Admin.VisibilityAnalyser.RefreshVisibilityMacros(GetVisibilityCriteriaId().ToString(), QUAVORIX.Admin.Admin.ReadOnlyPricelevelIDs);

			cbCustomer.Clear();
			cbCustomer.FillComboBox();

			QUAVORIX.Admin.VisibilityAnalyser.RefreshVisibilityMacros(QUAVORIX.Admin.Components.Globals.Operator["visibility_criteria_id"].ToString(), QUAVORIX.Admin.Admin.ReadOnlyPricelevelIDs);
		}

		/// <summary>
		/// To Date  defined by ReferenceDate
		/// </summary>
		public override System.DateTime ToDate
		{
			get
			{
				return edReferenceDate.DateTime;
			}
			set
			{
				edReferenceDate.DateTime = value;
			}
		}

		/// <summary>
		/// From Date defined by ReferenceDate
		/// </summary>
		public override System.DateTime FromDate
		{
			get
			{
				return edReferenceDate.DateTime;
			}
			set
			{
				edReferenceDate.DateTime = value;
			}
		}

		private void edCardNumber_TextChanged(object sender, System.EventArgs e)
		{
			this.GbCustomer.Enabled = this.edCardNumber.Text?.Length == 0;
		}

		private void cbCustomer_OnFieldChanged(string fieldName, object fieldValue)
		{
			this.grpCardNumber.Enabled = fieldValue.ToString()?.Length == 0;
		}

		private void MoneyOnTheFlyForm_Shown(object sender, System.EventArgs e)
		{
			cbVisibilityCriteria.DbValue = System.Convert.ToInt32(QUAVORIX.Admin.Components.Globals.Operator["visibility_criteria_id"]);
			chkIncludeHigherVisibilities.Checked = true;
		}

		private void rbShowCustomers_CheckedChanged(object sender, System.EventArgs e)
		{
			ChkHideNonzeroCards.Enabled = rbShowCustomers.Checked;
		}

		private void dbCardValid_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			edCardValidDate.Enabled = cbCardValid.SelectedIndex == 1;
		}

		private void CbVisibilityCriteriaCompany_EditValueChanged(object sender, System.EventArgs e)
		{
			QUAVORIX.Admin.VisibilityAnalyser.RefreshVisibilityMacros(cbVisibilityCriteriaCompany.DbValue.ToString(), QUAVORIX.Admin.Admin.ReadOnlyPricelevelIDs);

			clbCompanies.FillListBox();

			QUAVORIX.Admin.VisibilityAnalyser.RefreshVisibilityMacros(QUAVORIX.Admin.Components.Globals.Operator["visibility_criteria_id"].ToString(), QUAVORIX.Admin.Admin.ReadOnlyPricelevelIDs);
		}

		/// <summary>
		/// Returns visibility criteria ID from cbVisibilityCriteria, default - current visibility
		/// </summary>
		private int GetVisibilityCriteriaId()
		{
			int defaultCriteriaId = QUAVORIX.Utilities.SafeConvert.ToInt32(QUAVORIX.Admin.Components.Globals.Operator["visibility_criteria_id"]);
			int reportCriteriaId = (cbVisibilityCriteria.DbValue != System.DBNull.Value ?
				QUAVORIX.Utilities.SafeConvert.ToInt32(cbVisibilityCriteria.DbValue) : defaultCriteriaId);
			return reportCriteriaId;
		}

		/// <summary>
		/// Attaches the search event and itemcheck event to all the dbCheckedListBox objects
		/// </summary>
		private void BindDbCheckedListEvent()
		{
			foreach (QUAVORIX.Admin.Components.DbCheckedListBox lb in this.CheckedListBoxes)
			{
				lb.SearchTextChanged += new System.EventHandler(this.SearchTextChanged);
				lb.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.ItemCheck);
			}
		}

		/// <summary>
		/// Enable Clear button when a checkbox gets selected
		/// </summary>
		private void ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
		{
			EnableClearButton();
		}

		/// <summary>
		/// Enable Clear button when user does search
		/// </summary>
		private void SearchTextChanged(object sender, System.EventArgs e)
		{
			EnableClearButton();
		}

		/// <summary>
		/// Clears the selected checkbox, removes the search and resets scroll to 0
		/// </summary>
		private void btnClear_Click(object sender, System.EventArgs e)
		{
			foreach (QUAVORIX.Admin.Components.DbCheckedListBox lb in this.CheckedListBoxes)
			{
				lb.Clear();
			}
		}

		/// <summary>
		/// Determine if clear button should be enabled
		/// </summary>
		private void EnableClearButton()
		{
			bool hasCheckedOrSearch = false;

			foreach (QUAVORIX.Admin.Components.DbCheckedListBox lb in this.CheckedListBoxes)
			{
				hasCheckedOrSearch = !string.IsNullOrEmpty(lb.SearchText) || lb.GetSelectedItemsIDs().Count > 0;
				if (hasCheckedOrSearch)
					break;
			}

			this.btnClear.Enabled = hasCheckedOrSearch;
		}

		private void MoneyOnTheFlyForm_Load(object sender, System.EventArgs e)
		{
			this.RemoveUnusedControls(0);
		}

		#region IScheduledReport implementation

		string QUAVORIX.Admin.Components.IScheduledReport.ReportName
		{
			get { return base.ReportName; }
			set { base.ReportName = value; }
		}

		string QUAVORIX.Admin.Components.IScheduledReport.ReportParameters
		{
			get { return base.ReportParameters; }
			set { base.ReportParameters = value; }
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
