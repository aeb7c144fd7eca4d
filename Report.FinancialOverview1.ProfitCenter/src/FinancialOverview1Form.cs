/*
 * Collects the parameters for a multi-section financial report: date range, visibility criteria,
 * shops, tills, operators, profit centers, profit activities and the optional sections to include.
 * It turns them into SQL text. btnStart_Click calls PrepareReport, which registers one query per
 * data table with ReportQueries and runs them through SelectDataTables. It then adjusts the rows
 * in memory and binds each typed dataset to its subreport. Every query builder reads the controls
 * directly, mostly through the shared filters property, so the SQL reflects the control state when
 * PrepareReport runs. System parameters read at load choose the VAT query variant and the rounding
 * method, and set the decimal count used for rounding.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.XtraReports.UI;
using QUAVORIX.SharedData;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.DbHelper;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms;
using QUAVORIX.Utilities;

namespace Report.FinancialOverview1.ProfitCenter
{
	/// <summary>
	/// Parameter form for the profit-center financial overview. The IScheduledReport members at the
	/// end forward to the inherited ReportName, ReportParameters, Print, SendByMail and Save
	/// members.
	/// </summary>
	public class FinancialOverview1Form : ReportParameterForm, IScheduledReport
	{
		private DbDateEdit edDateFrom;
		private DbDateEdit edDateTo;
		private DbReportParameterSaver dbReportParameterSaver;
		private Label lblDateFrom;
		private Label lblDateTo;
		private Label lblParametersSet;
		/// <summary>
		/// The fill SQL ends with the !!ShopsFilter macro, as does the tills list, so both lists
		/// depend on the current macro values; cbVisibilityCriteria_EditValueChanged refills them.
		/// </summary>
		private DbCheckedListBox clbShops;
		private DbCheckedListBox clbTills;
		/// <summary>
		/// The fill SQL carries the !!VisibilityChildFilter macro before its ORDER BY, so the
		/// listed operators follow the visibility macros in force when FillListBox runs.
		/// </summary>
		private DbCheckedListBox clbOperators;
		private DbCheckEdit chkIncludeWithdrawal;
		private DevExpress.XtraEditors.GroupControl groupBox1;
		private DbCheckEdit chkVoucherReport;
		private DbCheckEdit chkCreditCardReport;
		private DbCheckEdit chkCurrencyReport;
		private DbCheckEdit chkVATReport;
		/// <summary>
		/// When its DbValue is DBNull, GetVisibilityCriteriaId falls back to the logged-in
		/// operator's visibility criteria.
		/// </summary>
		protected DbSearchComboBox cbVisibilityCriteria;
		protected Label lblVisibilityCriteria;
		private DbCheckEdit chkArticleCausalsReport;
		private DevExpress.XtraEditors.GroupControl groupControl1;
		/// <summary>
		/// Its selected IDs become a t.profit_center_id filter in every transaction-based query
		/// whenever profitCenter is not empty.
		/// </summary>
		private DbCheckedListBox cbProfitCenter;
		private DevExpress.XtraEditors.GroupControl groupControl2;
		private DevExpress.XtraEditors.GroupControl groupControl3;
		private DevExpress.XtraEditors.GroupControl groupControl4;
		private DevExpress.XtraEditors.GroupControl gpActivities;
		/// <summary>
		/// The designer fill SQL is replaced in FinancialOverview1_Load with one that uses the
		/// report language.
		/// </summary>
		private DbCheckedListBox clbActivities;
		/// <summary>
		/// Starts checked. It switches the tills and operators queries between one row per till or
		/// operator and one row per till or operator and profit activity. When unchecked,
		/// PrepareReport hides both detail bands.
		/// </summary>
		private DbCheckEdit chkDetailsByProfitActivities;
		private System.ComponentModel.IContainer components;

		// used for reports selection
		private string profitCenter;
		/// <summary>
		/// Read from system_parameters and compared with fixed codes in VatToResume, the rounding
		/// choice and the VAT checkbox default.
		/// </summary>
		int countryCode;
		/// <summary>
		/// Stays 2 until GetSystemParameters reads num_decimals, and drives CentFactor.
		/// </summary>
		int numDecimals = 2;
		/// <summary>
		/// Read from system_parameters and shown in the currencies subreport's amount column
		/// header.
		/// </summary>
		string localCurrencyDescription = "";

		public FinancialOverview1Form()
		{
			InitializeComponent();
			


		}

		protected override void OnLoad(EventArgs e)
		{
			
			base.OnLoad(e);
			RegisterCurrencyFilterControls(clbShops,clbTills,cbVisibilityCriteria);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. The fixed dates set here are overwritten with today in
		/// FinancialOverview1_Load. The visibility combo lists only criteria whose category has
		/// apply_reports 1 or no category at all, and appends !!FullAccessVisibilityTableFilter.
		/// The activities SQL here hard-codes language_id=1 and is replaced at load. Start, Load,
		/// Shown and the visibility combo's EditValueChanged are wired to the handlers below.
		/// </summary>
		private void InitializeComponent()
		{
			this.edDateFrom = new QUAVORIX.Admin.Components.DbDateEdit();
			this.edDateTo = new QUAVORIX.Admin.Components.DbDateEdit();
			this.dbReportParameterSaver = new QUAVORIX.Admin.Components.DbReportParameterSaver();
			this.lblDateFrom = new System.Windows.Forms.Label();
			this.lblDateTo = new System.Windows.Forms.Label();
			this.lblParametersSet = new System.Windows.Forms.Label();
			this.clbShops = new QUAVORIX.Admin.Components.DbCheckedListBox();
			this.clbTills = new QUAVORIX.Admin.Components.DbCheckedListBox();
			this.clbOperators = new QUAVORIX.Admin.Components.DbCheckedListBox();
			this.chkIncludeWithdrawal = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.groupBox1 = new DevExpress.XtraEditors.GroupControl();
			this.chkArticleCausalsReport = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.chkVoucherReport = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.chkCreditCardReport = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.chkCurrencyReport = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.chkVATReport = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.cbVisibilityCriteria = new QUAVORIX.Admin.Components.DbSearchComboBox();
			this.lblVisibilityCriteria = new System.Windows.Forms.Label();
			this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
			this.cbProfitCenter = new QUAVORIX.Admin.Components.DbCheckedListBox();
			this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
			this.groupControl3 = new DevExpress.XtraEditors.GroupControl();
			this.groupControl4 = new DevExpress.XtraEditors.GroupControl();
			this.gpActivities = new DevExpress.XtraEditors.GroupControl();
			this.clbActivities = new QUAVORIX.Admin.Components.DbCheckedListBox();
			this.chkDetailsByProfitActivities = new QUAVORIX.Admin.Components.DbCheckEdit();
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
			((System.ComponentModel.ISupportInitialize)(this.clbShops)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.clbTills)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.clbOperators)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkIncludeWithdrawal.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.chkArticleCausalsReport.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkVoucherReport.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkCreditCardReport.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkCurrencyReport.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkVATReport.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
			this.groupControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cbProfitCenter)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
			this.groupControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupControl3)).BeginInit();
			this.groupControl3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupControl4)).BeginInit();
			this.groupControl4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gpActivities)).BeginInit();
			this.gpActivities.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.clbActivities)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkDetailsByProfitActivities.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(681, 529);
			this.btnClose.Size = new System.Drawing.Size(96, 38);
			this.btnClose.TabIndex = 15;
			// 
			// btnStart
			// 
			this.btnStart.Location = new System.Drawing.Point(23, 529);
			this.btnStart.Size = new System.Drawing.Size(96, 38);
			this.btnStart.TabIndex = 14;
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
			this.lblTitle.Size = new System.Drawing.Size(800, 52);
			this.lblTitle.TabIndex = 21;
			this.lblTitle.Text = "Financial overview";
			// 
			// lCustomReports
			// 
			this.lCustomReports.Appearance.Options.UseTextOptions = true;
			this.lCustomReports.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lCustomReports.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lCustomReports.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			// 
			// cbReportLanguage
			// 
			this.cbReportLanguage.Location = new System.Drawing.Point(124, 338);
			this.cbReportLanguage.Size = new System.Drawing.Size(128, 20);
			this.cbReportLanguage.TabIndex = 8;
			// 
			// lblReportLanguage
			// 
			this.lblReportLanguage.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblReportLanguage.Appearance.Options.UseBackColor = true;
			this.lblReportLanguage.Appearance.Options.UseTextOptions = true;
			this.lblReportLanguage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblReportLanguage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblReportLanguage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblReportLanguage.Location = new System.Drawing.Point(20, 341);
			// 
			// cbCurrency
			// 
			this.cbCurrency.Location = new System.Drawing.Point(396, 338);
			this.cbCurrency.Size = new System.Drawing.Size(128, 20);
			this.cbCurrency.TabIndex = 9;
			// 
			// lblCurrency
			// 
			this.lblCurrency.Appearance.Options.UseTextOptions = true;
			this.lblCurrency.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblCurrency.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblCurrency.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblCurrency.Location = new System.Drawing.Point(292, 341);
			// 
			// edDateFrom
			// 
			this.edDateFrom.DbController = null;
			this.edDateFrom.DbFieldName = null;
			this.edDateFrom.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
			this.edDateFrom.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
			this.edDateFrom.Location = new System.Drawing.Point(160, 72);
			this.edDateFrom.Name = "edDateFrom";
			this.edDateFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.edDateFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.edDateFrom.Properties.Mask.BeepOnError = true;
			this.edDateFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
			this.edDateFrom.Size = new System.Drawing.Size(92, 20);
			this.edDateFrom.TabIndex = 0;
			// 
			// edDateTo
			// 
			this.edDateTo.DbController = null;
			this.edDateTo.DbFieldName = null;
			this.edDateTo.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
			this.edDateTo.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
			this.edDateTo.Location = new System.Drawing.Point(435, 72);
			this.edDateTo.Name = "edDateTo";
			this.edDateTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.edDateTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.edDateTo.Properties.Mask.BeepOnError = true;
			this.edDateTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
			this.edDateTo.Size = new System.Drawing.Size(92, 20);
			this.edDateTo.TabIndex = 1;
			// 
			// dbReportParameterSaver
			// 
			this.dbReportParameterSaver.Location = new System.Drawing.Point(160, 124);
			this.dbReportParameterSaver.Name = "dbReportParameterSaver";
			this.dbReportParameterSaver.SelectedIndex = -1;
			this.dbReportParameterSaver.Size = new System.Drawing.Size(232, 20);
			this.dbReportParameterSaver.TabIndex = 2;
			// 
			// lblDateFrom
			// 
			this.lblDateFrom.Location = new System.Drawing.Point(21, 69);
			this.lblDateFrom.Name = "lblDateFrom";
			this.lblDateFrom.Size = new System.Drawing.Size(90, 26);
			this.lblDateFrom.TabIndex = 13;
			this.lblDateFrom.Text = "Date from";
			this.lblDateFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblDateTo
			// 
			this.lblDateTo.Location = new System.Drawing.Point(290, 69);
			this.lblDateTo.Name = "lblDateTo";
			this.lblDateTo.Size = new System.Drawing.Size(96, 26);
			this.lblDateTo.TabIndex = 14;
			this.lblDateTo.Text = "Date to";
			this.lblDateTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblParametersSet
			// 
			this.lblParametersSet.Location = new System.Drawing.Point(21, 121);
			this.lblParametersSet.Name = "lblParametersSet";
			this.lblParametersSet.Size = new System.Drawing.Size(131, 26);
			this.lblParametersSet.TabIndex = 15;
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
			this.clbShops.Size = new System.Drawing.Size(245, 66);
			this.clbShops.TabIndex = 5;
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
			this.clbTills.Size = new System.Drawing.Size(245, 66);
			this.clbTills.TabIndex = 6;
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
			this.clbOperators.Size = new System.Drawing.Size(245, 66);
			this.clbOperators.TabIndex = 7;
			// 
			// chkIncludeWithdrawal
			// 
			this.chkIncludeWithdrawal.DbController = null;
			this.chkIncludeWithdrawal.DbFieldName = null;
			this.chkIncludeWithdrawal.Location = new System.Drawing.Point(30, 476);
			this.chkIncludeWithdrawal.Name = "chkIncludeWithdrawal";
			this.chkIncludeWithdrawal.Properties.Caption = "Include withdrawal/deposit in cash amount";
			this.chkIncludeWithdrawal.Size = new System.Drawing.Size(272, 19);
			this.chkIncludeWithdrawal.TabIndex = 11;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.chkArticleCausalsReport);
			this.groupBox1.Controls.Add(this.chkVoucherReport);
			this.groupBox1.Controls.Add(this.chkCreditCardReport);
			this.groupBox1.Controls.Add(this.chkCurrencyReport);
			this.groupBox1.Controls.Add(this.chkVATReport);
			this.groupBox1.Location = new System.Drawing.Point(24, 364);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(500, 106);
			this.groupBox1.TabIndex = 10;
			this.groupBox1.Text = "Included reports";
			// 
			// chkArticleCausalsReport
			// 
			this.chkArticleCausalsReport.DbController = null;
			this.chkArticleCausalsReport.DbFieldName = null;
			this.chkArticleCausalsReport.Location = new System.Drawing.Point(283, 52);
			this.chkArticleCausalsReport.Name = "chkArticleCausalsReport";
			this.chkArticleCausalsReport.Properties.Caption = "Article Causals Report";
			this.chkArticleCausalsReport.Size = new System.Drawing.Size(152, 19);
			this.chkArticleCausalsReport.TabIndex = 3;
			// 
			// chkVoucherReport
			// 
			this.chkVoucherReport.DbController = null;
			this.chkVoucherReport.DbFieldName = null;
			this.chkVoucherReport.Location = new System.Drawing.Point(6, 78);
			this.chkVoucherReport.Name = "chkVoucherReport";
			this.chkVoucherReport.Properties.Caption = "Voucher Report";
			this.chkVoucherReport.Size = new System.Drawing.Size(160, 19);
			this.chkVoucherReport.TabIndex = 4;
			// 
			// chkCreditCardReport
			// 
			this.chkCreditCardReport.DbController = null;
			this.chkCreditCardReport.DbFieldName = null;
			this.chkCreditCardReport.Location = new System.Drawing.Point(6, 52);
			this.chkCreditCardReport.Name = "chkCreditCardReport";
			this.chkCreditCardReport.Properties.Caption = "Credit Card Report";
			this.chkCreditCardReport.Size = new System.Drawing.Size(160, 19);
			this.chkCreditCardReport.TabIndex = 2;
			// 
			// chkCurrencyReport
			// 
			this.chkCurrencyReport.DbController = null;
			this.chkCurrencyReport.DbFieldName = null;
			this.chkCurrencyReport.Location = new System.Drawing.Point(6, 26);
			this.chkCurrencyReport.Name = "chkCurrencyReport";
			this.chkCurrencyReport.Properties.Caption = "Currency Report";
			this.chkCurrencyReport.Size = new System.Drawing.Size(160, 19);
			this.chkCurrencyReport.TabIndex = 0;
			// 
			// chkVATReport
			// 
			this.chkVATReport.DbController = null;
			this.chkVATReport.DbFieldName = null;
			this.chkVATReport.Location = new System.Drawing.Point(283, 26);
			this.chkVATReport.Name = "chkVATReport";
			this.chkVATReport.Properties.Caption = "VAT Report";
			this.chkVATReport.Size = new System.Drawing.Size(152, 19);
			this.chkVATReport.TabIndex = 1;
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
			this.cbVisibilityCriteria.Label = this.lblVisibilityCriteria;
			this.cbVisibilityCriteria.Location = new System.Drawing.Point(160, 98);
			this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
			this.cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbVisibilityCriteria.SearchColumnNames = new string[] {
        "Code",
        "Description"};
			this.cbVisibilityCriteria.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.cbVisibilityCriteria.Size = new System.Drawing.Size(366, 20);
			this.cbVisibilityCriteria.TabIndex = 3;
			this.cbVisibilityCriteria.ToOpenFormName = null;
			this.cbVisibilityCriteria.EditValueChanged += new System.EventHandler(this.cbVisibilityCriteria_EditValueChanged);
			// 
			// lblVisibilityCriteria
			// 
			this.lblVisibilityCriteria.BackColor = System.Drawing.Color.Transparent;
			this.lblVisibilityCriteria.Location = new System.Drawing.Point(21, 95);
			this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
			this.lblVisibilityCriteria.Size = new System.Drawing.Size(130, 26);
			this.lblVisibilityCriteria.TabIndex = 43;
			this.lblVisibilityCriteria.Text = "Visibility criteria";
			this.lblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupControl1
			// 
			this.groupControl1.Controls.Add(this.cbProfitCenter);
			this.groupControl1.Location = new System.Drawing.Point(277, 150);
			this.groupControl1.Name = "groupControl1";
			this.groupControl1.Size = new System.Drawing.Size(249, 88);
			this.groupControl1.TabIndex = 4;
			this.groupControl1.Text = "Profit Center";
			// 
			// cbProfitCenter
			// 
			this.cbProfitCenter.AlphanumericSort = true;
			this.cbProfitCenter.CheckOnClick = true;
			this.cbProfitCenter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cbProfitCenter.ListFillSql = new string[] {
        "SELECT ",
        "profit_centers.id,",
        "CAST(profit_centers.code AS VARCHAR(30)) ||\' \'|| ",
        "profit_centers.description ",
        "FROM profit_centers "};
			this.cbProfitCenter.Location = new System.Drawing.Point(2, 20);
			this.cbProfitCenter.Name = "cbProfitCenter";
			this.cbProfitCenter.NullDescription = null;
			this.cbProfitCenter.SearchMinNumChars = 0;
			this.cbProfitCenter.SearchText = "";
			this.cbProfitCenter.SelectedIndex = -1;
			this.cbProfitCenter.Size = new System.Drawing.Size(245, 66);
			this.cbProfitCenter.TabIndex = 4;
			// 
			// groupControl2
			// 
			this.groupControl2.Controls.Add(this.clbShops);
			this.groupControl2.Location = new System.Drawing.Point(24, 150);
			this.groupControl2.Name = "groupControl2";
			this.groupControl2.Size = new System.Drawing.Size(249, 88);
			this.groupControl2.TabIndex = 44;
			this.groupControl2.Text = "Shops";
			// 
			// groupControl3
			// 
			this.groupControl3.Controls.Add(this.clbOperators);
			this.groupControl3.Location = new System.Drawing.Point(24, 244);
			this.groupControl3.Name = "groupControl3";
			this.groupControl3.Size = new System.Drawing.Size(249, 88);
			this.groupControl3.TabIndex = 45;
			this.groupControl3.Text = "Operators";
			// 
			// groupControl4
			// 
			this.groupControl4.Controls.Add(this.clbTills);
			this.groupControl4.Location = new System.Drawing.Point(275, 244);
			this.groupControl4.Name = "groupControl4";
			this.groupControl4.Size = new System.Drawing.Size(249, 88);
			this.groupControl4.TabIndex = 46;
			this.groupControl4.Text = "Tills";
			// 
			// gpActivities
			// 
			this.gpActivities.Controls.Add(this.clbActivities);
			this.gpActivities.Location = new System.Drawing.Point(532, 150);
			this.gpActivities.Name = "gpActivities";
			this.gpActivities.Size = new System.Drawing.Size(249, 88);
			this.gpActivities.TabIndex = 75;
			this.gpActivities.Text = "Profit Activities";
			// 
			// clbActivities
			// 
			this.clbActivities.AlphanumericSort = true;
			this.clbActivities.CheckOnClick = true;
			this.clbActivities.Dock = System.Windows.Forms.DockStyle.Fill;
			this.clbActivities.ListFillSql = new string[] {"SELECT a.id,CAST(a.code AS VARCHAR(30))||\' \'||COALESCE(la.description, a.description) description",
                                                                 "FROM profit_activities a",
                                                                 "LEFT JOIN profit_lan_activities la ON la.parent_id = a.id AND la.field_name='DESCRIPTION' AND la.language_id=1",
                                                                 "ORDER BY a.code"};
			this.clbActivities.Location = new System.Drawing.Point(2, 20);
			this.clbActivities.Name = "clbActivities";
			this.clbActivities.NullDescription = null;
			this.clbActivities.SearchMinNumChars = 0;
			this.clbActivities.SearchText = "";
			this.clbActivities.SelectedIndex = -1;
			this.clbActivities.Size = new System.Drawing.Size(245, 66);
			this.clbActivities.TabIndex = 26;
			// 
			// chkDetailsByProfitActivities
			// 
			this.chkDetailsByProfitActivities.DbController = null;
			this.chkDetailsByProfitActivities.DbFieldName = null;
			this.chkDetailsByProfitActivities.EditValue = true;
			this.chkDetailsByProfitActivities.Location = new System.Drawing.Point(30, 501);
			this.chkDetailsByProfitActivities.Name = "chkDetailsByProfitActivities";
			this.chkDetailsByProfitActivities.Properties.Caption = "Show details by profit activities";
			this.chkDetailsByProfitActivities.Size = new System.Drawing.Size(272, 19);
			this.chkDetailsByProfitActivities.TabIndex = 11;
			// 
			// FinancialOverview1Form
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(800, 588);
			this.Controls.Add(this.gpActivities);
			this.Controls.Add(this.groupControl2);
			this.Controls.Add(this.groupControl1);
			this.Controls.Add(this.cbVisibilityCriteria);
			this.Controls.Add(this.lblVisibilityCriteria);
			this.Controls.Add(this.chkDetailsByProfitActivities);
			this.Controls.Add(this.chkIncludeWithdrawal);
			this.Controls.Add(this.lblParametersSet);
			this.Controls.Add(this.lblDateFrom);
			this.Controls.Add(this.dbReportParameterSaver);
			this.Controls.Add(this.edDateFrom);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.lblDateTo);
			this.Controls.Add(this.edDateTo);
			this.Controls.Add(this.groupControl4);
			this.Controls.Add(this.groupControl3);
			this.IsMultiLanguageEnabled = true;
			this.MenuText = "Financial overview Profit Center";
			this.Name = "FinancialOverview1Form";
			this.ReportName = "FinancialOverviewProfitCenter";
			this.RibbonBigButton = true;
			this.RibbonPageGroupName = "Bookkeeping";
			this.Text = "Report Financial Overview Profit Center";
			this.Load += new System.EventHandler(this.FinancialOverview1_Load);
			this.Shown += new EventHandler(this.FinancialOverview1Form_Shown);
			this.Controls.SetChildIndex(this.gcPageOrientation, 0);
			this.Controls.SetChildIndex(this.cbCustomReports, 0);
			this.Controls.SetChildIndex(this.lCustomReports, 0);
			this.Controls.SetChildIndex(this.groupControl3, 0);
			this.Controls.SetChildIndex(this.groupControl4, 0);
			this.Controls.SetChildIndex(this.edDateTo, 0);
			this.Controls.SetChildIndex(this.lblDateTo, 0);
			this.Controls.SetChildIndex(this.lblReportLanguage, 0);
			this.Controls.SetChildIndex(this.cbReportLanguage, 0);
			this.Controls.SetChildIndex(this.cbCurrency, 0);
			this.Controls.SetChildIndex(this.lblCurrency, 0);
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.Controls.SetChildIndex(this.edDateFrom, 0);
			this.Controls.SetChildIndex(this.dbReportParameterSaver, 0);
			this.Controls.SetChildIndex(this.lblDateFrom, 0);
			this.Controls.SetChildIndex(this.lblParametersSet, 0);
			this.Controls.SetChildIndex(this.chkIncludeWithdrawal, 0);
			this.Controls.SetChildIndex(this.chkDetailsByProfitActivities, 0);
			this.Controls.SetChildIndex(this.btnStart, 0);
			this.Controls.SetChildIndex(this.btnClose, 0);
			this.Controls.SetChildIndex(this.lblTitle, 0);
			this.Controls.SetChildIndex(this.lblVisibilityCriteria, 0);
			this.Controls.SetChildIndex(this.cbVisibilityCriteria, 0);
			this.Controls.SetChildIndex(this.groupControl1, 0);
			this.Controls.SetChildIndex(this.groupControl2, 0);
			this.Controls.SetChildIndex(this.gpActivities, 0);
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
			((System.ComponentModel.ISupportInitialize)(this.clbShops)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.clbTills)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.clbOperators)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkIncludeWithdrawal.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.chkArticleCausalsReport.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkVoucherReport.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkCreditCardReport.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkCurrencyReport.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkVATReport.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
			this.groupControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.cbProfitCenter)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
			this.groupControl2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.groupControl3)).EndInit();
			this.groupControl3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.groupControl4)).EndInit();
			this.groupControl4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gpActivities)).EndInit();
			this.gpActivities.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.clbActivities)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkDetailsByProfitActivities.Properties)).EndInit();
			this.ResumeLayout(false);

		}

		#region Report Parameter Form

		/// <summary>
		/// Sets both dates to today and reads system parameters, which also sets the VAT checkbox
		/// default. It then rebuilds the activities SQL so translations are looked up with the
		/// language hash of ReportLanguage, and refills the list. COALESCE falls back to the base
		/// activity description when no translation row exists.
		/// </summary>
		private void FinancialOverview1_Load(object sender, System.EventArgs e)
		{
			edDateFrom.DbValue = DateTime.Now.Date;
			edDateTo.DbValue = DateTime.Now.Date;

			GetSystemParameters();

			clbActivities.ListFillSql = new string[] { "SELECT a.id,CAST(a.code AS VARCHAR(30))||' '||COALESCE(la.description, a.description) description " +
                                              "FROM profit_activities a " +
                                              "LEFT JOIN profit_lan_activities la ON la.parent_id = a.id AND la.field_name = 'DESCRIPTION' "+
                                              String.Format("AND la.language_id = {0} ", QUAVORIX.Translation.Trl.LanguageCodeToHash(ReportLanguage))+
                                              "ORDER BY a.code" };
            clbActivities.FillListBox();
        }
        #endregion

        #region "Query utilities"
        /// <summary>
        /// Joins the selected profit center IDs with ", ". A selection of "3" and "7" gives "3, 7",
        /// a single "3" gives "3", and no selection gives "". The separator is skipped after the
        /// last item by comparing i + 1 with the count.
        /// </summary>
        private string idProfitCenterChoose()
        {
            string comma = "";
            StringCollection  idsProfitCenter = cbProfitCenter.GetSelectedItemsIDs();
            int nTotItemSel = idsProfitCenter.Count;

            // below code computes comma separated list
            for (int i = 0; i < nTotItemSel; i++)
            {
                comma += idsProfitCenter[i].ToString();
                if (i + 1 != nTotItemSel)
                {
                    comma += ", ";
                }
            }

            // return the final string
            return comma;
        }

        /// <summary>
        /// Column list shared by both payments queries, in the same order as the null columns of
        /// the base queries. The non-payment amounts are null placeholders filled by other queries
        /// or in memory. Each payment column sums tp.amount under one payment_type condition.
        /// voucher_amount (type 4) and card_amount (type 2) leave out prepayment rows. Those rows
        /// are counted in other_prepayment_amount or cash_prepayment_amount. The €[...] expressions
        /// are handed to ApplyChangeRatio with alias t.
        /// </summary>
        private string paymentFields
		{
			get {
				return ApplyChangeRatio(
					"null dummy," + 
					"null gross_amount," +
					"null tip_amount," +
					"null discount_amount," +
					"null withdrawal_amount," +
					"null deposit_amount," +
					"null as depwith_included_sign," +
					"SUM(€[CASE WHEN p.payment_type=3 THEN tp.amount ELSE NULL END]) credit_card_amount," +
					"SUM(€[CASE WHEN p.payment_type=4 AND tp.is_prepayment = 0 THEN tp.amount ELSE NULL END]) voucher_amount," +
					"SUM(€[CASE WHEN p.payment_type IN (6,7) THEN tp.amount ELSE NULL END]) debitor_amount," +
					"SUM(€[CASE WHEN p.payment_type=2 AND tp.is_prepayment = 0 THEN tp.amount ELSE NULL END]) card_amount," +
					"SUM(€[CASE WHEN p.payment_type=1 THEN tp.amount ELSE NULL END]) cash_amount," +
					"SUM(€[CASE WHEN p.payment_type <> 1 AND tp.is_prepayment = 1 THEN tp.amount ELSE NULL END]) other_prepayment_amount," +
					"SUM(€[CASE WHEN p.payment_type = 1 AND tp.is_prepayment = 1 THEN tp.amount ELSE NULL END]) cash_prepayment_amount, " +
					"NULL cash_to_give ", "t");
			}
		}

		/// <summary>
		/// Opens the WHERE clause used by every transaction query. It keeps transactions that are
		/// not deleted and whose causal counts in statistics; a transaction with no causal counts,
		/// through COALESCE to 1. bookkeeping_date must fall inclusively between both dates. Then
		/// come the !!ShopsFilter macro, a shop macro from the selected visibility criteria, and
		/// ID-list filters for shops, tills, operators and activities. Because it starts with
		/// WHERE, anything appended after it must begin with AND. Any query using it needs the
		/// aliases t and tcau.
		/// </summary>
		private string filters
		{
			get {
				return
					"WHERE t.delete_operator_id IS NULL AND COALESCE(tcau.in_statistics,1)=1 AND t.bookkeeping_date BETWEEN " + SqlHelper.ToChar(edDateFrom.DbValue) + " AND " + SqlHelper.ToChar(edDateTo.DbValue) + "!!ShopsFilter " +
					VisibilityAnalyser.GetShopIDMacroFromVisibility(GetVisibilityCriteriaId().ToString()) +
					SqlHelper.GetIdListSqlFilter("t.shop_id", new StringCollection[1] { clbShops.GetSelectedItemsIDs() }) +
					SqlHelper.GetIdListSqlFilter("t.till_id", new StringCollection[1] { clbTills.GetSelectedItemsIDs() }) +
					SqlHelper.GetIdListSqlFilter("t.operator_id", new StringCollection[1] { clbOperators.GetSelectedItemsIDs() }) +
					SqlHelper.GetIdListSqlFilter("t.profit_center_activity_id", new StringCollection[1] { clbActivities.GetSelectedItemsIDs() });
			}
		}

		/// <summary>
		/// Leading select columns that key the tills and operators rows. Without activity details,
		/// unique_id is just the ID, such as "5", and both activity columns are empty strings. With
		/// details, the activity ID is appended: operator 5 with activity 2 gives "5_2". A row with
		/// no activity gives "5_0", with empty code and NoValue as description.
		/// </summary>
		private string FieldsForSelect(string idFieldName)
		{
			if (!chkDetailsByProfitActivities.Checked)
				return String.Format("CAST({0} AS VARCHAR(30)) unique_id, '' activity_code, '' activity_descr, ", idFieldName);

			return String.Format("CAST({0} AS VARCHAR(30)) || '_' || CAST(COALESCE(pa.id, 0) AS VARCHAR(30)) unique_id, COALESCE(pa.code, '') activity_code, COALESCE(pa.description, {1}) activity_descr, ", idFieldName, SqlHelper.Quote(NoValue));
		}

		/// <summary>
		/// Translated "None", used as the activity description for rows without an activity. It is
		/// quoted with SqlHelper.Quote because it is embedded in SQL.
		/// </summary>
		string NoValue
		{
			get { return TranslateReport("None"); }
		}

		/// <summary>
		/// Repeats the unaliased expressions of FieldsForSelect so the GROUP BY matches the select
		/// list. Changing one method without the other breaks the payments and articles queries.
		/// </summary>
		private string FieldsForGroupBy(string idFieldName)
		{
			if (!chkDetailsByProfitActivities.Checked)
				return String.Format("CAST({0} AS VARCHAR(30)) ", idFieldName);

			return String.Format("CAST({0} AS VARCHAR(30)) || '_' || CAST(COALESCE(pa.id, 0) AS VARCHAR(30)), COALESCE(pa.code, ''), COALESCE(pa.description, {1}) ", idFieldName, SqlHelper.Quote(NoValue));
		}

		/// <summary>
		/// Supplies the pa alias that FieldsForSelect and FieldsForGroupBy reference when details
		/// are on. With details off, neither method uses pa, so no join is added.
		/// </summary>
		private string ActivityTableForSelect
		{
			get
			{
				if (!chkDetailsByProfitActivities.Checked)
					return "";

				return "LEFT JOIN profit_activities pa ON t.profit_center_activity_id = pa.id \n";
            }
		}

        /// <summary>
        /// Lists each operator that has a matching transaction or a non-deleted withdrawal in the
        /// date range, with every amount column null. An operator therefore gets a row even without
        /// payments or sales. With details on, the join condition COALESCE(pa.id, 0) IS NOT NULL is
        /// true for every activity row, so each operator repeats once per profit activity, giving
        /// keys such as "5_1" and "5_2". If profit_activities is empty, the left join keeps one row
        /// keyed "5_0".
        /// </summary>
        private string CreateOperatorsBaseQuery()
        {
            var query =
                "SELECT DISTINCT " + FieldsForSelect("o.id") +
                    "o.id operator_id," +
                    "o.code operator_code," +
                    "o.description operator_description," +
                    "null dummy," +
                    "null gross_amount," +
                    "null tip_amount," +
                    "null discount_amount," +
                    "null withdrawal_amount," +
                    "null deposit_amount," +
                    "null as depwith_included_sign," +
                    "null credit_card_amount," +
                    "null voucher_amount," +
                    "null debitor_amount," +
                    "null card_amount," +
                    "null cash_amount," +
                    "null other_prepayment_amount," +
                    "null cash_prepayment_amount, " +
                    "null cash_to_give " +
                    "FROM operators o " +
                    (chkDetailsByProfitActivities.Checked ? "LEFT JOIN profit_activities pa ON COALESCE(pa.id, 0) IS NOT NULL " : "") +
                    "WHERE o.id IN " +
                    "(SELECT DISTINCT operator_id " +
                    "FROM shops " +
                    "INNER JOIN transactions t ON shops.id = t.shop_id " +
                    "LEFT JOIN transaction_causals tcau ON tcau.id = t.transaction_causal_id " +
                    // inizio profit Center
                    "LEFT JOIN profit_centers pc ON pc.id = t.profit_center_id " +
                    // fine profit Center
                    filters;


            // Appended before the UNION, so the profit center filter limits only the transaction
            // half of the IN subquery.
            if (profitCenter != "")
            {
                 query+=SqlHelper.GetIdListSqlFilter("t.profit_center_id", new StringCollection[1] { cbProfitCenter.GetSelectedItemsIDs() });
            }

           // Adds operators found in withdrawal_transactions, filtered by date, shop, till and
           // operator selections. The final parenthesis after !!ShopsFilter closes the IN subquery
           // opened in the base select.
           query+=" UNION " + "SELECT DISTINCT operator_id " +
                "FROM withdrawal_transactions w " +
                "INNER JOIN shops ON shops.id = w.shop_id " +
                "INNER JOIN tills tl ON tl.id = w.till_id " +
                "WHERE " +
                " w.delete_operator_id IS NULL AND w.bookkeeping_date BETWEEN " + SqlHelper.ToChar(edDateFrom.DbValue) + " AND " + SqlHelper.ToChar(edDateTo.DbValue) +
                SqlHelper.GetIdListSqlFilter("w.shop_id", new StringCollection[1] { clbShops.GetSelectedItemsIDs() }) +
                SqlHelper.GetIdListSqlFilter("w.till_id", new StringCollection[1] { clbTills.GetSelectedItemsIDs() }) +
                SqlHelper.GetIdListSqlFilter("w.operator_id", new StringCollection[1] { clbOperators.GetSelectedItemsIDs() }) + "!!ShopsFilter )";

            return query;
        }

        /// <summary>
        /// Sums payments per operator, and per activity when details are on, through trans_payments
        /// and payments. The left joins keep transactions without payments, which yield groups with
        /// null sums. The select starts with FieldsForSelect and ends with paymentFields.
        /// </summary>
        private string CreateOperatorsPaymentsQuery()
        {
            var query = "SELECT " + FieldsForSelect("o.id") + "o.id operator_id, " +
                    paymentFields +
                "FROM shops " +
                "INNER JOIN transactions t ON shops.id = t.shop_id " +
                ActivityTableForSelect +
                "LEFT JOIN transaction_causals tcau ON tcau.id = t.transaction_causal_id " +
                "LEFT JOIN operators o ON o.id = t.operator_id " +
                "LEFT JOIN trans_payments tp ON tp.transaction_id = t.id " +
                "LEFT JOIN payments p ON p.id = tp.payment_id "+
                // inizio profit Center
                "LEFT JOIN profit_centers pc ON pc.id = t.profit_center_id " +
                // fine profit Center
                filters;

            if (profitCenter != "")
            {
                query += SqlHelper.GetIdListSqlFilter("t.profit_center_id", new StringCollection[1] { cbProfitCenter.GetSelectedItemsIDs() });
            }

            // The GROUP BY is appended after the optional profit center filter because both must
            // follow the WHERE that filters opens.
            query = query+"GROUP BY o.id, " + FieldsForGroupBy("o.id");

            return query;
        }

		/// <summary>
		/// Same shape as CreateOperatorsBaseQuery, but per till, and it also returns the shop code.
		/// Tills come from the tills table joined to shops, so a till is listed only when its shop
		/// row exists.
		/// </summary>
		private string CreateTillsBaseQuery()
        {
            var query = "SELECT DISTINCT " + FieldsForSelect("tl.id") +
                    "tl.id till_id," +
                    "shops.code shop_code," +
                    "tl.code till_code," +
                    "tl.description till_description," +
                    "null dummy," +
                    "null gross_amount," +
                    "null tip_amount," +
                    "null discount_amount," +
                    "null withdrawal_amount," +
                    "null deposit_amount," +
                    "null as depwith_included_sign," +
                    "null credit_card_amount," +
                    "null voucher_amount," +
                    "null debitor_amount," +
                    "null card_amount," +
                    "null cash_amount," +
                    "null other_prepayment_amount," +
                    "null cash_prepayment_amount, " +
                    "null cash_to_give " +
                "FROM shops " +
                "INNER JOIN tills tl ON shops.id = tl.shop_id " +
                (chkDetailsByProfitActivities.Checked ? "LEFT JOIN profit_activities pa ON COALESCE(pa.id, 0) IS NOT NULL " : "") +
                "WHERE tl.id IN " +
                "(SELECT DISTINCT till_id " +
                "FROM shops " +
                "INNER JOIN transactions t ON shops.id = t.shop_id " +
                "LEFT JOIN transaction_causals tcau ON tcau.id = t.transaction_causal_id "+
                // aggiunta profit_center
                "LEFT JOIN profit_centers pc ON pc.id = t.profit_center_id " +
                filters;

            if (profitCenter != "")
            {
                query += SqlHelper.GetIdListSqlFilter("t.profit_center_id", new StringCollection[1] { cbProfitCenter.GetSelectedItemsIDs() });
            }



           // Adds tills that appear only in withdrawal_transactions; the closing parenthesis ends
           // the IN subquery.
           query+= " UNION " + " SELECT DISTINCT w.till_id " +
                " FROM withdrawal_transactions w " +
                " INNER JOIN shops ON shops.id = w.shop_id " +
                " INNER JOIN tills tl ON tl.id = w.till_id " +
                " WHERE " +
                "w.delete_operator_id IS NULL AND w.bookkeeping_date BETWEEN " + SqlHelper.ToChar(edDateFrom.DbValue) + " AND " + SqlHelper.ToChar(edDateTo.DbValue) +
                SqlHelper.GetIdListSqlFilter("w.shop_id", new StringCollection[1] { clbShops.GetSelectedItemsIDs() }) +
                SqlHelper.GetIdListSqlFilter("w.till_id", new StringCollection[1] { clbTills.GetSelectedItemsIDs() }) +
                SqlHelper.GetIdListSqlFilter("w.operator_id", new StringCollection[1] { clbOperators.GetSelectedItemsIDs() }) + "!!ShopsFilter )";

            return query;
        }

        /// <summary>
        /// Per-till counterpart of CreateOperatorsPaymentsQuery. ActivityTableForSelect follows
        /// FROM transactions t directly, so pa exists before the later joins and the GROUP BY.
        /// </summary>
        private string CreateTillsPaymentsQuery()
        {
            var query = "SELECT " + FieldsForSelect("tl.id") +
                    "tl.id till_id, " +
                    paymentFields +
                "FROM transactions t " +
                ActivityTableForSelect +
                "INNER JOIN shops ON shops.id = t.shop_id " +
                "INNER JOIN tills tl ON tl.id = t.till_id " +
                "LEFT JOIN transaction_causals tcau on tcau.id = t.transaction_causal_id " +
                "LEFT JOIN trans_payments tp ON tp.transaction_id = t.id " +
                "LEFT JOIN payments p ON p.id = tp.payment_id "+
                // profitcenter
                "LEFT JOIN profit_centers pc ON pc.id = t.profit_center_id " + 
                filters;

            if (profitCenter != "")
            {
                query += SqlHelper.GetIdListSqlFilter("t.profit_center_id", new StringCollection[1] { cbProfitCenter.GetSelectedItemsIDs() });
            }

            query = query+ "GROUP BY tl.id, " + FieldsForGroupBy("tl.id");

            return query;
        }
	
		/// <summary>
		/// Sums withdrawal_type 1 into withdrawal_amount and withdrawal_type 2 into deposit_amount
		/// per till. unique_id is the plain till ID here and the activity columns are empty strings
		/// whatever the details checkbox says. Amounts go through ApplyChangeRatio with alias w.
		/// </summary>
		private string CreateTillsWithdrawalQuery()
		{
			string query =
			"SELECT CAST(tl.id AS VARCHAR(30)) unique_id, '' activity_code, '' activity_descr, " +
			" w.till_id till_id, "+
			" null as depwith_included_sign, "+
			" SUM(CASE WHEN w.withdrawal_type=1 THEN €[w.amount] ELSE NULL END) withdrawal_amount, "+
			" SUM(CASE WHEN w.withdrawal_type=2 THEN €[w.amount] ELSE NULL END) deposit_amount "+
			" FROM "+
			" withdrawal_transactions w "+
			" INNER JOIN shops ON shops.id = w.shop_id "+
			" INNER JOIN tills tl ON tl.id = w.till_id "+
			" WHERE "+
			"w.bookkeeping_date BETWEEN " + SqlHelper.ToChar(edDateFrom.DbValue) + " AND " + SqlHelper.ToChar(edDateTo.DbValue) +
				SqlHelper.GetIdListSqlFilter("w.shop_id", new StringCollection[1] { clbShops.GetSelectedItemsIDs() }) +
				SqlHelper.GetIdListSqlFilter("w.till_id", new StringCollection[1] { clbTills.GetSelectedItemsIDs() }) +
				SqlHelper.GetIdListSqlFilter("w.operator_id", new StringCollection[1] { clbOperators.GetSelectedItemsIDs() }) +
				"AND w.delete_operator_id IS NULL " +
				"!!ShopsFilter " +
			" GROUP BY w.till_id, CAST(tl.id AS VARCHAR(30))";

			return ApplyChangeRatio(query, "w");
		}

		/// <summary>
		/// Per till, splits article lines that have a causal into offer figures (causal_type 1) and
		/// discard figures (any other type). Amounts are price plus discount, with a null discount
		/// counted as 0. The INNER JOIN to article_causals drops lines without a causal. The ELSE 0
		/// branches keep each sum numeric. PrepareReport sorts the result again by shop and till
		/// code.
		/// </summary>
		private string CreateTillsArticleCausalsQuery()
		{
			// profit_center
			string query =
			"SELECT " +
			"null dummy," +
			"tl.id till_id," +
			"shops.code shop_code," +
			"tl.code till_code," +
			"tl.description till_description, " +
			"SUM(CASE WHEN ac.causal_type = 1 THEN ta.qty_weight ELSE 0 END) offer_quantity," +
			"SUM(CASE WHEN ac.causal_type = 1 THEN €[ta.price + COALESCE(ta.discount,0)] ELSE 0 END) offer_amount, " +
			"SUM(CASE WHEN ac.causal_type = 1 THEN 0 ELSE ta.qty_weight END) discard_quantity," +
			"SUM(CASE WHEN ac.causal_type = 1 THEN 0 ELSE €[ta.price + COALESCE(ta.discount,0)] END) discard_amount " +
			"FROM transactions t " +
			"INNER JOIN shops ON shops.id = t.shop_id " +
			"INNER JOIN tills tl ON tl.id = t.till_id " +
			"INNER JOIN trans_articles ta ON ta.transaction_id = t.id " +
			"INNER JOIN article_causals ac ON ac.id = ta.causal_id " +
			"LEFT JOIN transaction_causals tcau ON tcau.id = t.transaction_causal_id " +
				// inizio aggiunta profit center
				"LEFT JOIN profit_centers pc ON pc.id = t.profit_center_id " +
				// fine aggiunta profit center
				filters;

			if (profitCenter != "")
			{
				query += SqlHelper.GetIdListSqlFilter("t.profit_center_id", new StringCollection[1] { cbProfitCenter.GetSelectedItemsIDs() });
			}

			query += "AND ta.delete_operator_id IS NULL " +
				"GROUP BY tl.id, shops.code, tl.code, tl.description " +
			"ORDER BY shops.code, tl.code";

			return ApplyChangeRatio(query, "t");
		}

		/// <summary>
		/// Same offer and discard split as CreateTillsArticleCausalsQuery, grouped per operator and
		/// ordered by operator code. The INNER JOIN to operators drops transactions whose operator
		/// row is missing.
		/// </summary>
		private string CreateOperatorsArticleCausalsQuery()
		{
			// profit_center
			string query =
			"SELECT " +
			"null dummy," +
			"op.id operator_id," +
			"op.code operator_code," +
			"op.description operator_description, " +
			"SUM(CASE WHEN ac.causal_type = 1 THEN ta.qty_weight ELSE 0 END) offer_quantity," +
			"SUM(CASE WHEN ac.causal_type = 1 THEN €[ta.price + COALESCE(ta.discount,0)] ELSE 0 END) offer_amount, " +
			"SUM(CASE WHEN ac.causal_type = 1 THEN 0 ELSE ta.qty_weight END) discard_quantity," +
			"SUM(CASE WHEN ac.causal_type = 1 THEN 0 ELSE €[ta.price + COALESCE(ta.discount,0)] END) discard_amount " +
			"FROM transactions t " +
			"INNER JOIN shops ON shops.id = t.shop_id " +
			"INNER JOIN operators op ON op.id = t.operator_id " +
			"INNER JOIN trans_articles ta ON ta.transaction_id = t.id " +
			"INNER JOIN article_causals ac ON ac.id = ta.causal_id " +
			"LEFT JOIN transaction_causals tcau ON tcau.id = t.transaction_causal_id " +
				// aggiunta pecialità per profit center
				"LEFT JOIN profit_centers pc ON pc.id = t.profit_center_id " +
				// fine aggiunta profit center
				filters;


			if (profitCenter != "")
			{
				query += SqlHelper.GetIdListSqlFilter("t.profit_center_id", new StringCollection[1] { cbProfitCenter.GetSelectedItemsIDs() });
			}

			query += "AND ta.delete_operator_id IS NULL " +
				"GROUP BY op.id, op.code, op.description " +
			"ORDER BY op.code";

			return ApplyChangeRatio(query, "t");
		}

		/// <summary>
		/// Per-operator counterpart of CreateTillsWithdrawalQuery. unique_id is the plain operator
		/// ID, with empty activity columns.
		/// </summary>
		private string CreateOperatorsWithdrawalQuery()
		{
			string query =
			"SELECT CAST(w.operator_id AS VARCHAR(30)) unique_id, '' activity_code, '' activity_descr, " +
			"w.operator_id operator_id, "+
			"null as depwith_included_sign, "+
			"SUM(CASE WHEN w.withdrawal_type=1 THEN €[w.amount] ELSE NULL END) withdrawal_amount, "+
			"SUM(CASE WHEN w.withdrawal_type=2 THEN €[w.amount] ELSE NULL END) deposit_amount "+
			"FROM "+
			"withdrawal_transactions w "+
			"INNER JOIN shops ON shops.id = w.shop_id "+
			"INNER JOIN tills tl ON tl.id = w.till_id "+
			"WHERE "+
			 "w.bookkeeping_date BETWEEN "+ SqlHelper.ToChar(edDateFrom.DbValue) +" AND " + SqlHelper.ToChar(edDateTo.DbValue)+
			SqlHelper.GetIdListSqlFilter("w.shop_id", new StringCollection[1] { clbShops.GetSelectedItemsIDs() } ) +
			SqlHelper.GetIdListSqlFilter("w.till_id", new StringCollection[1] { clbTills.GetSelectedItemsIDs() } ) +
			SqlHelper.GetIdListSqlFilter("w.operator_id", new StringCollection[1] { clbOperators.GetSelectedItemsIDs() }) +
			"AND w.delete_operator_id IS NULL " +
			"!!ShopsFilter " +
			" GROUP BY w.operator_id, CAST(w.operator_id AS VARCHAR(30))";

			return ApplyChangeRatio(query, "w");
		}

		/// <summary>
		/// Per till, and per activity when details are on: gross_amount sums line prices,
		/// tip_amount sums prices of articles with ARTICLE_TYPE 2, and discount_amount sums negated
		/// discounts. A discount stored as -3 therefore adds 3.
		/// </summary>
		private string CreateTillsArticlesQuery()
		{
			// profit_center
			string query =
				"SELECT " + FieldsForSelect("t.till_id") +
				"t.till_id till_id," +
				"SUM(€[ta.price]) gross_amount," +
				"SUM(€[CASE WHEN a.ARTICLE_TYPE=2 THEN ta.price ELSE NULL END]) tip_amount," +
				"SUM(€[-ta.discount]) discount_amount " +
				"FROM transactions t " +
				ActivityTableForSelect +
				"INNER JOIN shops ON shops.id = t.shop_id " +
				"INNER JOIN trans_articles ta ON ta.transaction_id = t.id " +
				"INNER JOIN articles a ON a.id = ta.article_id " +
				"LEFT JOIN transaction_causals tcau ON tcau.id = t.transaction_causal_id " +
					// aggiunta specifica profit center
					"LEFT JOIN profit_centers pc ON pc.id = t.profit_center_id " +
					// fine aggiunta profit center
					filters;

			if (profitCenter != "")
			{
				query += SqlHelper.GetIdListSqlFilter("t.profit_center_id", new StringCollection[1] { cbProfitCenter.GetSelectedItemsIDs() });
			}

			// Deleted lines and lines carrying a causal_operator_id are left out. Both conditions
			// start with AND because filters has already opened the WHERE.
			query += "AND ta.delete_operator_id IS NULL " +
				"AND ta.causal_operator_id IS NULL " +
				"GROUP BY t.till_id, " + FieldsForGroupBy("t.till_id");

			return ApplyChangeRatio(query, "t");
		}

		/// <summary>
		/// Per-operator counterpart of CreateTillsArticlesQuery. The tip sum places €[...] around
		/// the price inside the CASE rather than around the whole CASE.
		/// </summary>
		private string CreateOperatorsArticlesQuery()
		{
			// profit_center
			string query =
				"SELECT " + FieldsForSelect("t.operator_id") +
				"t.operator_id operator_id," +
				"SUM(€[ta.price]) gross_amount," +
				"SUM(CASE WHEN a.ARTICLE_TYPE=2 THEN €[ta.price] ELSE NULL END) tip_amount," +
				"SUM(€[-ta.discount]) discount_amount " +
				"FROM transactions t " +
				ActivityTableForSelect +
				"INNER JOIN shops ON shops.id = t.shop_id " +
				"INNER JOIN trans_articles ta ON ta.transaction_id = t.id " +
				"INNER JOIN articles a ON a.id = ta.article_id " +
				"LEFT JOIN transaction_causals tcau ON tcau.id = t.transaction_causal_id " +
					// aggiunta specifica profit center
					"LEFT JOIN profit_centers pc ON pc.id = t.profit_center_id " +
					// fine aggiunta profit center
					filters;


			if (profitCenter != "")
			{
				query += SqlHelper.GetIdListSqlFilter("t.profit_center_id", new StringCollection[1] { cbProfitCenter.GetSelectedItemsIDs() });
			}

			query += "AND ta.delete_operator_id IS NULL " +
				"AND ta.causal_operator_id IS NULL " +
				"GROUP BY t.operator_id, " + FieldsForGroupBy("t.operator_id");

			return ApplyChangeRatio(query, "t");
		}

		/// <summary>
		/// Sums article lines per article group, VAT rate and VAT code. For measure_unit_type 1,
		/// sum_quantity adds qty_weight. For other units it adds SIGN(qty_weight), so lines of 2, 3
		/// and -1 give 1 + 1 - 1 = 1. discount is the negated line discount. The INNER JOIN to
		/// measure_units drops articles without one. The null VAT and percentage columns are filled
		/// by UpdateGroupsCalculatedFields.
		/// </summary>
		private string CreateGroupsQuery()
		{
			// profit_center
			string query =
 				"SELECT null dummy," +
				"g.code group_code," +
				"g.description group_description," +
				"ta.vat_percent vat_percent," +
				"v.code vat_code," +
				"SUM(CASE WHEN mu.measure_unit_type = 1 THEN ta.qty_weight ELSE SIGN(ta.qty_weight) END) sum_quantity," +
				"SUM(€[ta.price]) gross_amount," +
				"SUM(€[-ta.discount]) discount," +
				"NULL vat_amount, " +
				"NULL group_percent," +
				"NULL discount_percent," +
				"NULL gross_discount_percent " +
				"FROM transactions t " +
				"INNER JOIN shops ON shops.id = t.shop_id " +
				"INNER JOIN trans_articles ta ON ta.transaction_id = t.id " +
				"LEFT JOIN vats v ON v.id = ta.vat_id "+
				"LEFT JOIN transaction_causals tcau ON tcau.id = t.transaction_causal_id " +
					// aggiunta specifica profit center
					"LEFT JOIN profit_centers pc ON pc.id = t.profit_center_id " +
					// fine aggiunta profit center
					"INNER JOIN articles a ON a.id = ta.article_id " +
				"LEFT JOIN groups g ON g.id = a.group_a_id " +
				"INNER JOIN measure_units mu ON a.measure_unit_id = mu.id " +
				filters;

			if (profitCenter != "")
			{
				query += SqlHelper.GetIdListSqlFilter("t.profit_center_id", new StringCollection[1] { cbProfitCenter.GetSelectedItemsIDs() });
			}

			query += "AND ta.delete_operator_id IS NULL " +
					"AND ta.causal_operator_id IS NULL " +
				"GROUP BY g.code, g.description, ta.vat_percent, v.code";

			return ApplyChangeRatio(query, "t");
		}

		/// <summary>
		/// True for two fixed country codes. In that case, outside prepay mode, the VAT section
		/// reads stored totals from trans_vats, and PrepareReport skips UpdateVatsCalculatedFields.
		/// </summary>
		private bool VatToResume
		{
			get
			{
				return countryCode == 826 ||
					countryCode == 528;

			}
		}
		
		/// <summary>
		/// Chooses one of three SQL variants in order: prepay mode first, whatever the country,
		/// then VatToResume, then the article-based default. Each returns vat_code,
		/// vat_description, vat_percent, gross_amount, vat_amount and net_amount. Descriptions
		/// prefer the menu VAT, then the translation in the report language, then the main
		/// multilanguage language, then the base description.
		/// </summary>
		private string CreateVATsQuery()
		{

			string query;
			if (CustomersForm.UsePrepayMode)
			{
				// The share of a line taxed at its own VAT. The full price, discount, promotion
				// discount and service are used when taxable_amount is null, or when it is zero on
				// a line that already uses the shop's prepay article VAT. Otherwise taxable_amount
				// is used.
				string valTaxable = 
					@"CASE WHEN ta.taxable_amount IS NULL 
					OR (ta.taxable_amount = 0 AND ta.vat_id = shops.prepay_article_vat_id) THEN 
				€[(COALESCE(ta.price, 0) + COALESCE(ta.discount, 0) + COALESCE(ta.promotion_discount, 0) + COALESCE(ta.service,0))] ELSE €[ta.taxable_amount] END";
				// The inner union's first part books valTaxable at the article or menu VAT. The
				// second part books the rest at the shop's prepay_article_vat_id rate. For
				// example, a line with price 100 and taxable_amount 60 adds 60 at its own rate and
				// 100 - 60 = 40 at the prepay rate. The second part skips lines with a null
				// taxable_amount, a zero remainder, or VAT already equal to the prepay VAT. {0} is
				// filters plus the profit center filter, {1} the report language hash and {2} the
				// main language ID.
				query = string.Format(@"SELECT NULL dummy, vat_code, vat_description, vat_percent, SUM(gross_amount) gross_amount, NULL vat_amount, NULL net_amount FROM (" +
				"SELECT " + valTaxable + @" gross_amount, 
				COALESCE(tm.vat_percent, ta.vat_percent ) as vat_percent, 
				COALESCE(mv.description, lv1.description, lv2.description, v.description) AS vat_description,
				COALESCE(mv.CODE , v.code) as vat_code
				" +
				@"FROM transactions t 
				LEFT JOIN transaction_causals tcau ON (tcau.id = t.transaction_causal_id) 
				INNER JOIN trans_articles ta ON (ta.transaction_id = t.id) 
				LEFT JOIN article_causals ac ON (ac.id = ta.causal_id)
				INNER JOIN articles a ON a.id = ta.article_id 
				INNER JOIN vats v on (ta.vat_id = v.id) 
				INNER JOIN shops on (t.shop_id = shops.id) 
				LEFT JOIN lan_vats lv1 ON (lv1.parent_id = v.id AND lv1.field_name = 'DESCRIPTION' AND lv1.language_id = {1}) 
				LEFT JOIN lan_vats lv2 ON (lv2.parent_id = v.id AND lv2.field_name = 'DESCRIPTION' AND lv2.language_id = {2}) 
				LEFT JOIN trans_menus tm ON (tm.transaction_id = t.id) and (tm.hash_code = ta.owner_hash_code)
				LEFT JOIN vats mv ON (mv.id = tm.vat_id)
				" +
				"	{0} " +
				@" 
				AND ta.delete_operator_id IS NULL
				UNION ALL
				SELECT €[(COALESCE(ta.price, 0) + COALESCE(ta.discount, 0) + COALESCE(ta.promotion_discount, 0)
				- COALESCE(ta.taxable_amount, 0))] gross_amount,  
				COALESCE(tm.vat_percent, v.vat_percent ) as vat_percent,
				COALESCE(mv.description, lv1.description, lv2.description, v.description) AS vat_description,
				COALESCE(mv.CODE, v.code) as vat_code
				FROM transactions t 
				LEFT JOIN transaction_causals tcau ON (tcau.id = t.transaction_causal_id) 
				INNER JOIN trans_articles ta ON (ta.transaction_id = t.id) 
				INNER JOIN articles a ON (a.id = ta.article_id)
				INNER JOIN shops ON (t.shop_id = shops.id) 
				INNER JOIN vats v ON (shops.prepay_article_vat_id = v.id) 
				LEFT JOIN lan_vats lv1 ON (lv1.parent_id = v.id AND lv1.field_name = 'DESCRIPTION' AND lv1.language_id = {1}) 
				LEFT JOIN lan_vats lv2 ON (lv2.parent_id = v.id AND lv2.field_name = 'DESCRIPTION' AND lv2.language_id = {2}) 
				LEFT JOIN trans_menus tm ON (tm.transaction_id = t.id) and (tm.hash_code = ta.owner_hash_code)
				LEFT JOIN vats mv ON (mv.id = tm.vat_id) " +
				"	{0} " +
				@" 
				AND ta.delete_operator_id IS NULL
				AND ta.taxable_amount IS NOT NULL
				AND (COALESCE(ta.price, 0) + COALESCE(ta.discount, 0) + COALESCE(ta.promotion_discount, 0)
 				-  COALESCE(ta.taxable_amount, 0)) <> 0
				AND ta.vat_id <> shops.prepay_article_vat_id
				",

				filters + (profitCenter != "" ? SqlHelper.GetIdListSqlFilter(" t.profit_center_id", new StringCollection[1] { cbProfitCenter.GetSelectedItemsIDs() }) : ""), 
					QUAVORIX.Translation.Trl.LanguageCodeToHash(ReportLanguage), Globals.MainMultilanguageLanguageID);

				// Versamenti
				query += String.Format(
				"UNION ALL " +
				"SELECT SUM(€[tp.amount]) gross_amount," +
				"COALESCE(tm.vat_percent, v.vat_percent, -1 ) as vat_percent," +
				"COALESCE(mv.description, lv1.description, lv2.description, v.description) AS vat_description, " +
				" COALESCE(mv.CODE , v.code) as vat_code " +
				"FROM shops " +
				"INNER JOIN transactions t ON (shops.id=t.shop_id) " +
				"INNER JOIN trans_payments tp ON (t.id = tp.transaction_id) AND tp.voucher_id is null AND tp.is_prepayment = 1 " +
				"INNER JOIN trans_cards tc ON tc.transaction_id = t.id AND tc.prepay_mode =1 " +
				"LEFT JOIN transaction_causals tcau ON (tcau.id = t.transaction_causal_id) " +
				"LEFT JOIN vats v ON (v.id = shops.prepay_recharge_vat_id) " +
				"LEFT JOIN lan_vats lv1 ON (lv1.parent_id = v.id AND lv1.field_name = 'DESCRIPTION' AND lv1.language_id = {0}) " +
				"LEFT JOIN lan_vats lv2 ON (lv2.parent_id = v.id AND lv2.field_name = 'DESCRIPTION' AND lv2.language_id = {1}) " +
				"LEFT JOIN trans_menus tm ON (tm.transaction_id = t.id) " +
				"LEFT JOIN vats mv ON (mv.id = tm.vat_id) " +
				filters +
				(profitCenter != "" ? SqlHelper.GetIdListSqlFilter(" t.profit_center_id", new StringCollection[1] { cbProfitCenter.GetSelectedItemsIDs() }) : "") +
				"GROUP BY t.bookkeeping_date, COALESCE(mv.CODE , v.code), COALESCE(mv.description, lv1.description, lv2.description, v.description), COALESCE(tm.vat_percent, v.vat_percent, -1 ) "+
					") vat_table ",
					QUAVORIX.Translation.Trl.LanguageCodeToHash(ReportLanguage), Globals.MainMultilanguageLanguageID);
				// The third union part adds prepayment payments without a voucher on transactions
				// that have a prepay-mode card. They are booked at the shop's
				// prepay_recharge_vat_id rate, or vat_percent -1 when there is none, grouped
				// inside per bookkeeping date. The parenthesis and alias vat_table close the inner
				// union, so this outer GROUP BY merges all three parts into one row per code,
				// description and rate.
				query += "GROUP BY ";
				query += "vat_code, vat_description, vat_percent ";
				query += "ORDER BY ";
				query += "vat_code, vat_percent";
			}
			else if (VatToResume)
			{
				// Takes gross, VAT and net amounts already stored per transaction in trans_vats.
				// trans_vats is comma-joined, and its link tv.transaction_id=t.id is appended
				// after filters as an AND condition.
				query =
					"SELECT null dummy,";
                query += "v.code vat_code, COALESCE(lv1.description, lv2.description, v.description) vat_description, tv.vat_percent vat_percent, SUM(€[tv.gross_amount]) gross_amount, SUM(€[tv.vat_amount]) vat_amount, SUM(€[tv.net_amount]) net_amount FROM shops INNER JOIN transactions t ON t.shop_id = shops.id " +
                    "LEFT JOIN transaction_causals tcau ON tcau.id=t.transaction_causal_id, trans_vats tv " +
                    "LEFT JOIN vats v ON (v.id = tv.vat_id) " +
                    "LEFT JOIN lan_vats lv1 ON (lv1.parent_id = v.id AND lv1.field_name = 'DESCRIPTION' AND lv1.language_id = " + QUAVORIX.Translation.Trl.LanguageCodeToHash(ReportLanguage).ToString() + ") " +
                    "LEFT JOIN lan_vats lv2 ON (lv2.parent_id = v.id AND lv2.field_name = 'DESCRIPTION' AND lv2.language_id = " + Globals.MainMultilanguageLanguageID.ToString() + ") " +
                    filters + (profitCenter != "" ? SqlHelper.GetIdListSqlFilter(" t.profit_center_id", new StringCollection[1] { cbProfitCenter.GetSelectedItemsIDs() }) : "") +
                    "AND tv.transaction_id=t.id GROUP BY v.code, COALESCE(lv1.description, lv2.description, v.description), tv.vat_percent ORDER BY v.code, tv.vat_percent";
			}
			else
			{
				// profit_center
				query =
					"SELECT null dummy,";
				// Sums each line's taxable_amount, or its full price including service when that
				// is null, per menu or article VAT. Lines whose article causal has in_vat_report 0
				// are left out; lines without a causal count. VAT and net stay null here and are
				// computed later in UpdateVatsCalculatedFields.
				query += 
					"COALESCE(mv.CODE , v.code) as vat_code, COALESCE(mv.description, lv1.description, lv2.description, v.description) AS vat_description, COALESCE(tm.vat_percent, ta.vat_percent ) as vat_percent," +
					"SUM(CASE WHEN ta.taxable_amount IS NULL THEN " +
					"€[(ta.price + COALESCE(ta.discount,0) + COALESCE(ta.promotion_discount,0) + COALESCE(ta.service,0))] "+
					"ELSE €[ta.taxable_amount] END) gross_amount," +
					"NULL vat_amount," +
					"NULL net_amount " +
					"FROM shops " +
					"INNER JOIN transactions t ON t.shop_id = shops.id " +
					"JOIN trans_articles ta ON (t.id = ta.transaction_id) " +
					"LEFT JOIN vats v ON (v.id = ta.vat_id) " +
					"LEFT JOIN lan_vats lv1 ON (lv1.parent_id = v.id AND lv1.field_name = 'DESCRIPTION' AND lv1.language_id = "+QUAVORIX.Translation.Trl.LanguageCodeToHash(ReportLanguage).ToString()+ ") " +
					"LEFT JOIN lan_vats lv2 ON (lv2.parent_id = v.id AND lv2.field_name = 'DESCRIPTION' AND lv2.language_id = "+Globals.MainMultilanguageLanguageID.ToString()+ ") " +
					"LEFT JOIN article_causals ac ON (ac.id = ta.causal_id) " +
					"LEFT JOIN transaction_causals tcau ON (tcau.id = t.transaction_causal_id) " +
					"LEFT JOIN trans_menus tm ON (tm.transaction_id = t.id) and (tm.hash_code = ta.owner_hash_code) " +
					"LEFT JOIN vats mv ON (mv.id = tm.vat_id)  " +
					filters +
					(profitCenter != "" ? SqlHelper.GetIdListSqlFilter(" t.profit_center_id", new StringCollection[1] { cbProfitCenter.GetSelectedItemsIDs() }) : "") +
					"AND ta.delete_operator_id IS NULL " +
					"AND COALESCE(ac.in_vat_report, 1) = 1 " +
					"GROUP BY ";
				query +=
					"coalesce(mv.CODE , v.code), coalesce(mv.DESCRIPTION, lv1.description, lv2.description, v.description), coalesce(tm.VAT_PERCENT, ta.vat_percent)";
				query += "ORDER BY ";
				query += "coalesce(mv.CODE , v.code), coalesce(tm.VAT_PERCENT, ta.vat_percent)";
			}

			// All three variants pass through ApplyChangeRatio with alias t.
			return ApplyChangeRatio(query, "t");
		}

		/// <summary>
		/// The INNER JOIN to credit_cards after the left join to trans_payments keeps only payments
		/// with a credit_card_id. COUNT(*) therefore counts payment rows per card, not
		/// transactions.
		/// </summary>
		private string CreateCreditCardsQuery()
		{
			// profit_center
			string query =
				"SELECT NULL dummy," +
				"cc.code creditcard_code," +
				"cc.description creditcard_description," +
				"COUNT(*) num_transactions," +
				"SUM(€[tp.amount]) sum_amounts " +
				"FROM transactions t " +
				"INNER JOIN shops ON shops.id = t.shop_id " +
				"LEFT JOIN trans_payments tp ON tp.transaction_id = t.id " +
				"INNER JOIN credit_cards cc ON cc.id = tp.credit_card_id\n"+
				"LEFT JOIN transaction_causals tcau ON tcau.id = t.transaction_causal_id " +
				"LEFT JOIN payments p ON p.id = tp.payment_id " +
					// aggiunta in creditcards query
					"LEFT JOIN profit_centers pc ON pc.id = t.profit_center_id " +
					// fine aggiunta profit center
					filters;

			if (profitCenter != "")
			{
				query += SqlHelper.GetIdListSqlFilter("t.profit_center_id", new StringCollection[1] { cbProfitCenter.GetSelectedItemsIDs() });
			}

			query += "GROUP BY cc.code,cc.description " +
				"ORDER BY cc.code ";
			
			return ApplyChangeRatio(query, "t");
		}
		
		/// <summary>
		/// Like CreateCreditCardsQuery but keyed on voucher_id. COALESCE turns a null sum into 0.
		/// </summary>
		private string CreateVouchersQuery()
		{
			// profit_center
			string query =
				"SELECT NULL dummy," +
				"vc.code voucher_code," +
				"vc.description voucher_description," +
				"COUNT(*) num_transactions," +
				"COALESCE(SUM(€[tp.amount]),0) sum_amounts " +
				"FROM transactions t " +
				"INNER JOIN shops ON shops.id = t.shop_id " +
				"LEFT JOIN trans_payments tp ON tp.transaction_id = t.id " +
				"INNER JOIN vouchers vc ON vc.id = tp.voucher_id " +
				"LEFT JOIN transaction_causals tcau ON tcau.id = t.transaction_causal_id " +
				"LEFT JOIN payments p ON p.id = tp.payment_id "+
				// profit_center
				"LEFT JOIN profit_centers pc ON pc.id = t.profit_center_id " +
				// fine aggiunta profit center
				filters;

			if(profitCenter != "")
			{
				query += SqlHelper.GetIdListSqlFilter("t.profit_center_id", new StringCollection[1] { cbProfitCenter.GetSelectedItemsIDs() });
			}

			query += "GROUP BY vc.code,vc.description " +
				"ORDER BY vc.code ";

			return ApplyChangeRatio(query, "t");
		}

		/// <summary>
		/// Sums tp.currency_amount and tp.amount per currency; the INNER JOIN to currencies keeps
		/// only payments with a currency_id.
		/// </summary>
		private string CreateCurrenciesQuery()
		{
			// profit_center
			string query =
				"SELECT NULL dummy," +
				"cu.code currency_code," +
				"cu.description currency_description," +
				"SUM(tp.currency_amount) currency_amount," +
				"SUM(tp.amount) local_currency_value " +
				"FROM transactions t " +
				"INNER JOIN shops ON shops.id = t.shop_id " +
				"LEFT JOIN trans_payments tp ON tp.transaction_id = t.id " +
				"INNER JOIN currencies cu ON cu.id = tp.currency_id " +
				"LEFT JOIN transaction_causals tcau ON tcau.id = t.transaction_causal_id " +
				"LEFT JOIN payments p ON p.id = tp.payment_id " +
				// aggiunta profit center
				"LEFT JOIN profit_centers pc ON pc.id = t.profit_center_id " +
				// fine aggiunta profit center
				filters;

			if (profitCenter != "")
			{
				query += SqlHelper.GetIdListSqlFilter("t.profit_center_id", new StringCollection[1] { cbProfitCenter.GetSelectedItemsIDs() });
			}

			query += "GROUP BY cu.code, cu.description " +
				"ORDER BY cu.code ";

			// this report doesn't support changechange ratio
			return query;
		}
	
		/// <summary>
		/// For each row, cash_to_give is cash_amount minus tip_amount: cash 50 and tip 5 give 45.
		/// PrepareReport calls it after ReCalculateCashIncludingWithdrawal, so the result includes
		/// deposits and withdrawals when that option is checked.
		/// </summary>
		private void CalculateCashToGive(DataSet dataSet)
		{
			foreach(DataRow dataRow in dataSet.Tables[0].Rows)
			{
				dataRow["cash_to_give"] = ObjectToDecimal(dataRow["cash_amount"]) - ObjectToDecimal(dataRow["tip_amount"]);
			}
		}

		/// <summary>
		/// For each row, adds deposits to cash and subtracts withdrawals. Cash 100, deposit 20 and
		/// withdrawal 30 give 90, and the row is marked with "*" for the withdrawal legend. A row
		/// with neither amount keeps its cash and gets no mark. PrepareReport calls it only when
		/// chkIncludeWithdrawal is checked.
		/// </summary>
		private void ReCalculateCashIncludingWithdrawal(DataSet dataSet)
		{
			foreach (DataRow dataRow in dataSet.Tables[0].Rows)
			{
				dataRow["cash_amount"] = ObjectToDecimal(dataRow["cash_amount"]) + ObjectToDecimal(dataRow["deposit_amount"]) - ObjectToDecimal(dataRow["withdrawal_amount"]);
				if ( ObjectToDecimal(dataRow["deposit_amount"]) != 0 || ObjectToDecimal(dataRow["withdrawal_amount"]) != 0)
				{
					dataRow["depwith_included_sign"] = "*";
				}
			}
		}

		/// <summary>
		/// Works in two passes because each group's share of the totals needs the totals first. The
		/// first pass fills per-row values and accumulates gross and discount totals; the second
		/// sets group_percent and discount_percent.
		/// </summary>
		private void UpdateGroupsCalculatedFields(DataSet dataSet)
		{
			DataTable dataTable = dataSet.Tables[0];
			decimal sumGrossAmount = 0.0M;
			decimal sumDiscounts = 0.0M;
			foreach(DataRow dataRow in dataTable.Rows)
			{
				// Rows from articles without a group arrive with an empty group_code and get a
				// translated placeholder description.
				if (dataRow["group_code"] == null || dataRow["group_code"].ToString()== "")
				{
					dataRow["group_description"] = TranslateReport("Group not assigned");
				}
				decimal grossAmount = ObjectToDecimal(dataRow["gross_amount"]);
				decimal discount = ObjectToDecimal(dataRow["discount"]);
				sumGrossAmount += grossAmount;
				sumDiscounts += discount;
				if (grossAmount!=0)
				{
					// Example: gross 130 and discount 9 give 9 * 100 / 130, about 6.92 percent. A
					// row with zero gross keeps gross_discount_percent null.
					decimal percDiscount = discount == 0 ? 0 : discount * 100M / grossAmount;
					dataRow["gross_discount_percent"] = percDiscount;
				}
				decimal netAmount = grossAmount - discount;
				decimal vatPercent = ObjectToDecimal(dataRow["vat_percent"]);
				// VAT is extracted from the net amount, which already includes VAT. Net 121 at 21
				// percent gives 121 * 21 / 121 = 21. A zero rate gives zero VAT.
				decimal vatAmount = vatPercent == 0 ? 0 : netAmount * vatPercent / (100 + vatPercent);
				bool lastToEven = countryCode == 380;
				// Rounds to the CentFactor step, for example 0.01 with two decimals. Country code
				// 380 uses the even-cent method and all other codes the normal method.
				vatAmount = Util.Round(vatAmount, CentFactor, lastToEven ? Util.RoundingMethod.EvenCent : Util.RoundingMethod.Normal);
				dataRow["vat_amount"] = vatAmount;
			}
			foreach(DataRow dataRow in dataTable.Rows)
			{
				// When the gross or discount total is zero, the matching share column stays null,
				// which avoids a division by zero.
				if (sumGrossAmount!=0)
				{
					decimal percGroupAmount = ObjectToDecimal(dataRow["gross_amount"]) * 100M / sumGrossAmount;
					dataRow["group_percent"] = percGroupAmount;
				}
				if (sumDiscounts != 0)
				{
					decimal percDiscounts = ObjectToDecimal(dataRow["discount"]) * 100M / sumDiscounts;
					dataRow["discount_percent"] = percDiscounts;
				}
			}
		}

		/// <summary>
		/// Gross here already includes VAT, so VAT is extracted the same way as for groups, and net
		/// is whatever remains after rounding. Example: gross 110.00 at 10% gives VAT 10.00 and net
		/// 100.00. This is skipped when VatToResume is set outside prepay mode, because that query
		/// already supplies VAT and net from trans_vats.
		/// </summary>
		private void UpdateVatsCalculatedFields(DataSet dataSet)
		{
			foreach(DataRow dataRow in dataSet.Tables[0].Rows)
			{
				decimal grossAmount = ObjectToDecimal(dataRow["gross_amount"]);
				decimal vatPercent = ObjectToDecimal(dataRow["vat_percent"]); 
				decimal vatAmount = vatPercent == 0 ? 0 : grossAmount * vatPercent / (100 + vatPercent);
				bool lastToEven = countryCode == 380;
				vatAmount = Util.Round(vatAmount, CentFactor, lastToEven ? Util.RoundingMethod.EvenCent : Util.RoundingMethod.Normal);
				decimal netAmount = grossAmount - vatAmount;
				dataRow["vat_amount"] = vatAmount;
				dataRow["net_amount"] = netAmount;
			}
		}


		#endregion

		#region Report Open

		/// <summary>
		/// Fills the report header labels. Each selection is turned into codes with
		/// GetCodesFromIDs, with a translated "All" passed as the fallback text. Two visibility
		/// lines are printed: the criteria chosen in the form, and the criteria of the logged-in
		/// operator. The withdrawal legend is shown on both subreports only when withdrawals are
		/// included in cash.
		/// </summary>
		private void SetReportLayoutVariables(MainReport report)
		{
			if (chkIncludeWithdrawal.Checked)
			{
				((TillsReport)report.srTills.ReportSource).xrWithdrawalLegenda.Visible = true;
				((OperatorsReport)report.srOperators.ReportSource).xrWithdrawalLegenda.Visible = true;
			}

			if (ReportLogo != null)
			{
				report.xpbLogo.Image = ReportLogo;
			}

			report.xrlPrintedBy.Text = TranslateReport("Printed by {0} {1}", Globals.Operator["code"].ToString(), Globals.Operator["description"].ToString());
			

			string codesText = ReportParameterForm.GetCodesFromIDs("shops", clbShops.GetSelectedItemsIDs(), TranslateReport("All"), true);
			report.xrlShops.Text = TranslateReport("Shops: {0}", codesText);

			codesText = ReportParameterForm.GetCodesFromIDs("tills", clbTills.GetSelectedItemsIDs(), TranslateReport("All"), true);
			report.xrlTills.Text = TranslateReport("Tills: {0}", codesText);

			codesText = ReportParameterForm.GetCodesFromIDs("operators", clbOperators.GetSelectedItemsIDs(), TranslateReport("All"), true);
			report.xrlOperators.Text = TranslateReport("Operators: {0}", codesText);

			report.xrlDateRange.Text = TranslateReport("Date range: {0} - {1}", edDateFrom.DateTime.ToString("d"), edDateTo.DateTime.ToString("d"));

			DbDataRecord visibility;
			visibility = Globals.SelectRecord(String.Format("select code, description from visibility_criteria where id = {0}", GetVisibilityCriteriaId()));
			report.xrlVisibilityCriteria.Text = TranslateReport("Visibility: {0} {1}", visibility["code"].ToString(), visibility["description"].ToString());

			visibility = Globals.SelectRecord("select * from visibility_criteria where id = " + Globals.Operator["visibility_criteria_id"]);
			report.xrlVisibility.Text = TranslateReport("Visibility: {0} {1}", visibility["code"].ToString(), visibility["description"].ToString());

			((CurrenciesReport)report.srCurrencies.ReportSource).xrlLocalCurrency.Text = TranslateReport("Amount\n{0}", localCurrencyDescription);
			codesText = ReportParameterForm.GetCodesFromIDs("profit_centers", cbProfitCenter.GetSelectedItemsIDs(), TranslateReport("All"), true);

            report.xrlProfitCenter.Text = TranslateReport("Profit center: {0}", codesText);

            codesText = ReportParameterForm.GetCodesFromIDs("profit_activities", clbActivities.GetSelectedItemsIDs(), TranslateReport("All"), true);
            report.xrlActivities.Text = (TranslateReport("Profit activities: {0}", codesText));
        }

		/// <summary>
		/// Reads the system_parameters row with id 0. Convert.ToInt32 throws if country or
		/// num_decimals is DBNull. The VAT checkbox default is set to checked only for country code
		/// 380.
		/// </summary>
		private void GetSystemParameters()
		{
			DbDataRecord parameters;
			parameters = Globals.SelectRecord("select * from system_parameters where id = 0");
			countryCode = System.Convert.ToInt32(parameters["country"]);
			numDecimals = System.Convert.ToInt32(parameters["num_decimals"]);
			localCurrencyDescription = parameters["local_currency_description"].ToString();
			chkVATReport.DefaultValue = countryCode == 380;
		}

		private decimal CentFactor
		{
			get
			{
					// 10 to the power of -numDecimals: 2 gives 0.01, 3 gives 0.001 and 0 gives 1.
					return (decimal)Math.Pow(10, -numDecimals);
			}
		}

		private void btnStart_Click(object sender, System.EventArgs e)
		{
			// profitCenter must be set before PrepareReport, because every query builder tests it.
			profitCenter = idProfitCenterChoose();
			if (PrepareReport(out XtraReport report, out DataSet data))
			{
				// ExecuteReport runs only when PrepareReport returns true, that is, when
				// SelectDataTables succeeded.
				ExecuteReport(report, data, true, null, true);
			}
		}

		protected override bool PrepareReport(out XtraReport report, out DataSet data)
		{
			TillsDataset dsTills = new TillsDataset();
			OperatorsDataset dsOperators = new OperatorsDataset();
			GroupsDataset dsGroups = new GroupsDataset();
			CreditCardsDataset dsCreditCards = new CreditCardsDataset();
			VouchersDataset dsVouchers = new VouchersDataset();
			CurrenciesDataset dsCurrencies = new CurrenciesDataset();
			VatsDataset dsVats = new VatsDataset();
			ArticleCausalsTillDataset dsTillArticleCausals = new ArticleCausalsTillDataset();
			ArticleCausalsOperatorDataset dsOpArticleCausals = new ArticleCausalsOperatorDataset();
			ReportQueries query = new ReportQueries();
			// Four queries target the same tills_data table. The base query lists every till with
			// null amounts. The payments, articles and withdrawal queries supply the amount
			// columns, each with a unique_id column. The operators block below follows the same
			// pattern.
			query.Add(dsTills, "tills_data", CreateTillsBaseQuery());
			query.Add(dsTills, "tills_data", CreateTillsPaymentsQuery());
			query.Add(dsTills, "tills_data", CreateTillsArticlesQuery());
			query.Add(dsTills, "tills_data", CreateTillsWithdrawalQuery());

			query.Add(dsOperators, "operators_data", CreateOperatorsBaseQuery());
			query.Add(dsOperators, "operators_data", CreateOperatorsPaymentsQuery());
			query.Add(dsOperators, "operators_data", CreateOperatorsArticlesQuery());
			query.Add(dsOperators, "operators_data", CreateOperatorsWithdrawalQuery());

			// The groups query is always added. The optional sections below are queried only when
			// their checkbox is checked.
			query.Add(dsGroups, "groups_data", CreateGroupsQuery());
			// CreditCards
			if (chkCreditCardReport.Checked)
			{
				query.Add(dsCreditCards, "creditcard_data", CreateCreditCardsQuery());
			}
			// Vouchers
			if (chkVoucherReport.Checked)
			{
				query.Add(dsVouchers, "voucher_data", CreateVouchersQuery());
			}
			// Currencies
			if (chkCurrencyReport.Checked)
			{
				query.Add(dsCurrencies, "currencies_data", CreateCurrenciesQuery());
			}
			// VAT
			if (chkVATReport.Checked)
			{
				query.Add(dsVats, "vats_data", CreateVATsQuery());
			}
			// ArticleCausals
			if (chkArticleCausalsReport.Checked)
			{
				query.Add(dsTillArticleCausals, "till_artcausals_data", CreateTillsArticleCausalsQuery());
				query.Add(dsOpArticleCausals, "op_artcausals_data", CreateOperatorsArticleCausalsQuery());
			}

			// Create the report object
			MainReport rpt = new MainReport();
			report = rpt;
			// data stays null. The datasets are bound to the subreports directly further down.
			data = null;

			// Register currencies label
			RegisterCurrencyLabel(rpt.xrlCurrency, true);

			// Esegue interrogazione nel db
			if (!SelectDataTables(query))
				return false;

			// Modifiche sui dati
			if (chkIncludeWithdrawal.Checked)
			{
				// Must run before CalculateCashToGive so that cash_to_give reflects the adjusted
				// cash.
				ReCalculateCashIncludingWithdrawal(dsTills);
				ReCalculateCashIncludingWithdrawal(dsOperators);
			}
			CalculateCashToGive(dsTills);
			CalculateCashToGive(dsOperators);
			UpdateGroupsCalculatedFields(dsGroups);

			// Calcolo VATs if required
			if (CustomersForm.UsePrepayMode || !VatToResume)
			{
				// Matches the branch choice in CreateVATsQuery. Only the trans_vats variant
				// already returns VAT and net amounts.
				UpdateVatsCalculatedFields(dsVats);
			}

			SortDataTable(dsTillArticleCausals, "till_artcausals_data", new string[] { "shop_code", "till_code" });

			// Add data to Report
			rpt.srOperators.ReportSource.DataSource = dsOperators;
			rpt.srTills.ReportSource.DataSource = dsTills;
			
			rpt.srGroups.ReportSource.DataSource = dsGroups;
			
			// Credit Cards - Vouchers
			if (!chkVoucherReport.Checked || dsVouchers.Tables[0].Rows.Count == 0)
			{
				// A section is hidden when it is unchecked or returned no rows.
				rpt.srVouchers.Visible = false;
			}
			else
			{
				rpt.srVouchers.ReportSource.DataSource = dsVouchers;
			}

			// Currencies
			if (!chkCurrencyReport.Checked || dsCurrencies.Tables[0].Rows.Count == 0)
			{
				rpt.srCurrencies.Visible = false;
			}
			else
			{
				rpt.srCurrencies.ReportSource.DataSource = dsCurrencies;
			}

			// CreditCards
			if (!chkCreditCardReport.Checked || dsCreditCards.Tables[0].Rows.Count == 0)
			{
				rpt.srCreditCards.Visible = false;
			}
			else
			{
				rpt.srCreditCards.ReportSource.DataSource = dsCreditCards;
			}

			// VAT
			if (!chkVATReport.Checked)
			{
				// Unlike the other optional sections, the VAT section stays visible when it
				// returns no rows, as long as it is checked.
				rpt.srVats.Visible = false;
			}
			else
			{
				rpt.srVats.ReportSource.DataSource = dsVats;
			}

			// ArticleCausals
			if (!chkArticleCausalsReport.Checked)
			{
				rpt.srArticleCausalsTills.Visible = false;
				rpt.srArticleCausalsOperators.Visible = false;
			}
			else
			{
				rpt.srArticleCausalsTills.ReportSource.DataSource = dsTillArticleCausals;
				rpt.srArticleCausalsOperators.ReportSource.DataSource = dsOpArticleCausals;
			}
			
			if (!chkDetailsByProfitActivities.Checked)
			{
				((TillsReport)rpt.srTills.ReportSource).DetailBand.Visible = false;
				((OperatorsReport)rpt.srOperators.ReportSource).DetailBand.Visible = false;
			}

			// Runs last, after every subreport has its data source.
			SetReportLayoutVariables(rpt);

			return true;
		}

		#endregion

		/// <summary>
		/// Fills the operators, shops and tills lists while the macros reflect the chosen criteria.
		/// It then resets the macros to the logged-in operator's criteria, so later list fills use
		/// the operator's own visibility again.
		/// </summary>
		private void cbVisibilityCriteria_EditValueChanged(object sender, EventArgs e)
		{
			VisibilityAnalyser.RefreshVisibilityMacros(GetVisibilityCriteriaId().ToString(), Admin.ReadOnlyPricelevelIDs);

			clbOperators.FillListBox();
			clbShops.FillListBox();
			clbTills.FillListBox();

			VisibilityAnalyser.RefreshVisibilityMacros(Globals.Operator["visibility_criteria_id"].ToString(), Admin.ReadOnlyPricelevelIDs);
		}

		private int GetVisibilityCriteriaId()
		{
			// The operator's own criteria is the default. A non-null value in the combo replaces
			// it.
			int visibilityId = SafeConvert.ToInt32(Globals.Operator["visibility_criteria_id"]);
			if (cbVisibilityCriteria.DbValue != DBNull.Value)
			{
				visibilityId = SafeConvert.ToInt32(cbVisibilityCriteria.DbValue);
			}
			return visibilityId;
		}

		private void FinancialOverview1Form_Shown(object sender, EventArgs e)
		{
			// Preselects the logged-in operator's visibility criteria when the form is first
			// shown.
			cbVisibilityCriteria.DbValue = SafeConvert.ToInt32(Globals.Operator["visibility_criteria_id"]);
		}

		#region IScheduledReport Members

		/// <summary>
		/// Explicit IScheduledReport implementation. Each member forwards to the inherited property
		/// or method of the same name.
		/// </summary>
		string IScheduledReport.ReportName
		{
			get
			{
				return ReportName;
			}
			set
			{
				ReportName = value;
			}
		}

		string IScheduledReport.ReportParameters
		{
			get
			{
				return ReportParameters;
			}
			set
			{
				ReportParameters = value;
			}
		}

		void IScheduledReport.Print(string printer)
		{
			Print(printer);
		}

		void IScheduledReport.SendByMail(QUAVORIX.SharedData.MailParameters.SmtpData smtp, List<string> mailRecipients)
		{
			SendByMail(smtp, mailRecipients);
		}

		void IScheduledReport.SendByMail(QUAVORIX.SharedData.MailParameters.SmtpData smtp, List<string> mailRecipients, ReportExportFormat format)
		{
			SendByMail(smtp, mailRecipients, format);
		}

		void IScheduledReport.Save(string path, ReportExportFormat format)
		{
			Save(path, format);
		}

		#endregion
	}
}
