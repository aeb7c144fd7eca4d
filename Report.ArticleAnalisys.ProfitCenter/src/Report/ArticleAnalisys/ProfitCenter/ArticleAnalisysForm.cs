/*
 * Collects the filter and layout choices for an article sales analysis broken down by profit
 * centre and activity, then builds and prints the report. When the user presses start,
 * PrepareReport asks CreateArticlesQuery for one aggregated SQL statement assembled from the
 * editors and lists on the form. It reads that data together with the unit table, then runs the
 * dataset's VAT, unit, average and percent steps in a fixed order before sorting.
 * SetReportLayoutVariables then writes the chosen filters into the report header labels. Changing
 * the visibility combo refills the filter lists under that visibility, and the IScheduledReport
 * members pass scheduled calls straight to the form's own members.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;

using DevExpress.XtraEditors;

using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;
using QUAVORIX.Translation;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.SharedData.MailParameters;

namespace Report.ArticleAnalisys.ProfitCenter
{
	/// <summary>
	/// Parameter form for the profit centre article analysis; it also implements IScheduledReport,
	/// so the same parameters can drive printing, mailing and saving through that interface.
	/// </summary>
	public class ArticleAnalisysForm : ReportParameterForm, IScheduledReport
	{
		/// <summary>
		/// The two date editors hold the bookkeeping date range; OnLoad sets both to today, and the
		/// query passes them through SqlHelper.ToChar as the BETWEEN bounds.
		/// </summary>
		private DbDateEdit edDateFrom;
		private DbDateEdit edDateTo;
		private DbReportParameterSaver dbReportParameterSaver;
		/// <summary>
		/// When unchecked, PrepareReport hides the detail band; the query itself does not change.
		/// </summary>
		private DbCheckEdit chkPrintArticles;
		/// <summary>
		/// Checked by default; when unchecked, the query keeps only rows with article_type 1.
		/// </summary>
		private DbCheckEdit chkNoTurnover;
		private Label lblDateFrom;
		private Label lblDateTo;
		private Label lblParametersSet;
		/// <summary>
		/// The four group radios share radio group 1 and Group A starts checked; the checked one
		/// picks which article group column the query joins and which letter the header prints.
		/// </summary>
		private DbCheckEdit rbGroupA;
		private DbCheckEdit rbGroupB;
		private DbCheckEdit rbGroupC;
		private DbCheckEdit rbGroupD;
		/// <summary>
		/// Holds a visibility criteria id; Shown sets it to the operator's own value, and
		/// GetVisibilityCriteriaId falls back to that value when the combo holds DBNull.
		/// </summary>
		protected DbSearchComboBox cbVisibilityCriteria;
		protected Label lblVisibilityCriteria;
		private Label lblTimeTo;
		private Label lblTimeFrom;
		/// <summary>
		/// The integer DbValue feeds the query's minute comparisons, while the header prints the
		/// Time property as a clock time.
		/// </summary>
		private DbTimeEdit edTimeTo;
		private DbTimeEdit edTimeFrom;
		private GroupControl gcShops;
		/// <summary>
		/// OnLoad passes the shop and till lists to RegisterCurrencyFilterControls together with
		/// the visibility combo.
		/// </summary>
		private DbCheckedListBox clbShops;
		private GroupControl gcTills;
		private DbCheckedListBox clbTills;
		private GroupControl gbOperators;
		private DbCheckedListBox clbOperators;
		private GroupControl gbGroups;
		private DbCheckedListBox clbGroups;
		private GroupControl gbPricelevels;
		private DbCheckedListBox clbPricelevels;
		/// <summary>
		/// Its default comes from the constructor's country test, which replaces the designer
		/// default of true.
		/// </summary>
		private DbCheckEdit chkIsVatIncludedInAmounts;
		/// <summary>
		/// This check box and chkOfferedArticles together choose the causal type filter in
		/// CreateArticlesQuery.
		/// </summary>
		private DbCheckEdit chkDiscardedArticles;
		private DbCheckEdit chkOfferedArticles;
		/// <summary>
		/// When unchecked, amounts are merged into default units and the unit column is removed
		/// from the four article tables.
		/// </summary>
		private DbCheckEdit chkUOMDetail;
		private GroupControl gbArticleGroup;
		private GroupControl sortControl1;
		/// <summary>
		/// The two sort radios share radio group 1 inside their own panel; article code starts
		/// checked, and both the SQL ORDER BY and the in-memory sort follow this choice.
		/// </summary>
		private QUAVORIX.Admin.Components.DbCheckEdit rbSortByArticleCode;
		private QUAVORIX.Admin.Components.DbCheckEdit rbSortByArticleDescription;
		private GroupControl groupControl1;
		private GroupControl gpActivities;
		/// <summary>
		/// The Load handler replaces this list's designer SQL so that descriptions come in the
		/// report language.
		/// </summary>
		private DbCheckedListBox clbActivities;
		/// <summary>
		/// Despite the combo-style prefix, this is a checked list; its selected ids filter pc.id in
		/// the query and are listed in the header.
		/// </summary>
		private DbCheckedListBox cbProfitCenter;
		/// <summary>
		/// Disposed in Dispose only when the designer created a container.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Names the report class this form produces; PrepareReport creates an instance of it.
		/// </summary>
		public override Type MasterReportType => typeof(ArticleAnalisysReport);

		public ArticleAnalisysForm()
		{
			// Must run first, so the VAT check box exists before its default is overwritten below.
			InitializeComponent();

			// VAT is excluded by default for Finland and Canada, and included by default for every
			// other country.
			chkIsVatIncludedInAmounts.DefaultValue = QUAVORIX.Admin.Admin.SystemParameters.Country != DbSystemParameters.CountryCodes.Finland &&
				QUAVORIX.Admin.Admin.SystemParameters.Country != DbSystemParameters.CountryCodes.Canada;
		}

		/// <summary>
		/// Releases the designer components before the base form disposes itself.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		protected override void OnLoad(System.EventArgs e)
		{
			// base.OnLoad raises the Load event, so ArticleAnalisysForm_Load has already refilled
			// the activities list before the dates are set below.
			base.OnLoad(e);

			// Both dates start at today, replacing the fixed designer value.
			edDateFrom.DbValue = DateTime.Now.Date;
			edDateTo.DbValue = DateTime.Now.Date;

			// Hands the shop and till lists and the visibility combo to the base form's currency
			// filter handling.
			RegisterCurrencyFilterControls(clbShops, clbTills, this.cbVisibilityCriteria);
		}

		#region Display
		/// <summary>
		/// Designer layout code: it creates every editor, sets the list SQL with !! macro tokens
		/// such as !!ShopsFilter, wires btnStart, the visibility change and the Load and Shown
		/// handlers, and repositions inherited controls such as the currency and language combos.
		/// </summary>
		private void InitializeComponent()
		{
			this.gcShops = new DevExpress.XtraEditors.GroupControl();
			this.clbShops = new QUAVORIX.Admin.Components.DbCheckedListBox();
			this.gcTills = new DevExpress.XtraEditors.GroupControl();
			this.clbTills = new QUAVORIX.Admin.Components.DbCheckedListBox();
			this.gbOperators = new DevExpress.XtraEditors.GroupControl();
			this.clbOperators = new QUAVORIX.Admin.Components.DbCheckedListBox();
			this.gbGroups = new DevExpress.XtraEditors.GroupControl();
			this.clbGroups = new QUAVORIX.Admin.Components.DbCheckedListBox();
			this.gbPricelevels = new DevExpress.XtraEditors.GroupControl();
			this.clbPricelevels = new QUAVORIX.Admin.Components.DbCheckedListBox();
			this.chkIsVatIncludedInAmounts = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.chkDiscardedArticles = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.chkOfferedArticles = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.chkUOMDetail = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.gbArticleGroup = new DevExpress.XtraEditors.GroupControl();
			this.rbGroupD = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.rbGroupC = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.rbGroupB = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.rbGroupA = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.sortControl1 = new DevExpress.XtraEditors.GroupControl();
			this.rbSortByArticleCode = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.rbSortByArticleDescription = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.edDateFrom = new QUAVORIX.Admin.Components.DbDateEdit();
			this.edDateTo = new QUAVORIX.Admin.Components.DbDateEdit();
			this.dbReportParameterSaver = new QUAVORIX.Admin.Components.DbReportParameterSaver();
			this.chkPrintArticles = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.chkNoTurnover = new QUAVORIX.Admin.Components.DbCheckEdit();
			this.lblDateFrom = new System.Windows.Forms.Label();
			this.lblDateTo = new System.Windows.Forms.Label();
			this.lblParametersSet = new System.Windows.Forms.Label();
			this.cbVisibilityCriteria = new QUAVORIX.Admin.Components.DbSearchComboBox();
			this.lblVisibilityCriteria = new System.Windows.Forms.Label();
			this.lblTimeTo = new System.Windows.Forms.Label();
			this.lblTimeFrom = new System.Windows.Forms.Label();
			this.edTimeTo = new QUAVORIX.Admin.Components.DbTimeEdit();
			this.edTimeFrom = new QUAVORIX.Admin.Components.DbTimeEdit();
			this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
			this.cbProfitCenter = new QUAVORIX.Admin.Components.DbCheckedListBox();
			this.gpActivities = new DevExpress.XtraEditors.GroupControl();
			this.clbActivities = new QUAVORIX.Admin.Components.DbCheckedListBox();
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
			((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edTimeTo.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edTimeFrom.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gcShops)).BeginInit();
			this.gcShops.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.clbShops)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gcTills)).BeginInit();
			this.gcTills.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.clbTills)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gbOperators)).BeginInit();
			this.gbOperators.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.clbOperators)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gbGroups)).BeginInit();
			this.gbGroups.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.clbGroups)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gbPricelevels)).BeginInit();
			this.gbPricelevels.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.clbPricelevels)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkIsVatIncludedInAmounts.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkDiscardedArticles.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkOfferedArticles.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkUOMDetail.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gbArticleGroup)).BeginInit();
			this.gbArticleGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.sortControl1)).BeginInit();
			this.sortControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.rbSortByArticleCode.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbSortByArticleDescription.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
			this.groupControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cbProfitCenter)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gpActivities)).BeginInit();
			this.gpActivities.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.clbActivities)).BeginInit();
			this.SuspendLayout();
			this.btnClose.Location = new System.Drawing.Point(664, 653);
			this.btnClose.Size = new System.Drawing.Size(96, 38);
			this.btnClose.TabIndex = 38;
			this.btnStart.Location = new System.Drawing.Point(24, 653);
			this.btnStart.Size = new System.Drawing.Size(96, 38);
			this.btnStart.TabIndex = 37;
			this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
			this.lblTitle.Appearance.Font = new System.Drawing.Font("Tahoma", 18F);
			this.lblTitle.Appearance.ForeColor = System.Drawing.Color.Firebrick;
			this.lblTitle.Appearance.Options.UseFont = true;
			this.lblTitle.Appearance.Options.UseForeColor = true;
			this.lblTitle.Appearance.Options.UseTextOptions = true;
			this.lblTitle.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.lblTitle.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblTitle.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblTitle.Size = new System.Drawing.Size(784, 52);
			this.lblTitle.TabIndex = 21;
			this.lblTitle.Text = "Article Analysis";
			this.lCustomReports.Appearance.Options.UseTextOptions = true;
			this.lCustomReports.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lCustomReports.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lCustomReports.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lCustomReports.Location = new System.Drawing.Point(14, 165);
			this.lCustomReports.Size = new System.Drawing.Size(110, 20);
			this.lCustomReports.Visible = true;
			this.cbCustomReports.Location = new System.Drawing.Point(130, 165);
			this.cbCustomReports.Size = new System.Drawing.Size(277, 20);
			this.cbCustomReports.Visible = true;
			this.cbReportLanguage.Location = new System.Drawing.Point(369, 576);
			this.cbReportLanguage.Size = new System.Drawing.Size(145, 20);
			this.cbReportLanguage.TabIndex = 18;
			this.lblReportLanguage.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblReportLanguage.Appearance.Options.UseBackColor = true;
			this.lblReportLanguage.Appearance.Options.UseTextOptions = true;
			this.lblReportLanguage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblReportLanguage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblReportLanguage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblReportLanguage.Location = new System.Drawing.Point(275, 579);
			this.cbCurrency.Location = new System.Drawing.Point(369, 600);
			this.cbCurrency.Size = new System.Drawing.Size(145, 20);
			this.cbCurrency.TabIndex = 19;
			this.lblCurrency.Appearance.Options.UseTextOptions = true;
			this.lblCurrency.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblCurrency.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblCurrency.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblCurrency.Location = new System.Drawing.Point(275, 603);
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
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.edDateFrom.Properties.Mask.BeepOnError = true;
			this.edDateFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;
			this.edDateFrom.Size = new System.Drawing.Size(96, 20);
			this.edDateFrom.TabIndex = 0;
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
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.edDateTo.Properties.Mask.BeepOnError = true;
			this.edDateTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;
			this.edDateTo.Size = new System.Drawing.Size(165, 20);
			this.edDateTo.TabIndex = 2;
			// 
			// dbReportParameterSaver
			// 
			this.dbReportParameterSaver.Location = new System.Drawing.Point(130, 139);
			this.dbReportParameterSaver.Name = "dbReportParameterSaver";
			this.dbReportParameterSaver.SelectedIndex = -1;
			this.dbReportParameterSaver.Size = new System.Drawing.Size(277, 20);
			this.dbReportParameterSaver.TabIndex = 5;
			// 
			// chkPrintArticles
			// 
			this.chkPrintArticles.DbController = null;
			this.chkPrintArticles.DbFieldName = null;
			this.chkPrintArticles.DefaultValue = true;
			this.chkPrintArticles.EditValue = true;
			this.chkPrintArticles.Location = new System.Drawing.Point(14, 504);
			this.chkPrintArticles.Name = "chkPrintArticles";
			this.chkPrintArticles.Properties.Caption = "Print articles";
			this.chkPrintArticles.Size = new System.Drawing.Size(154, 19);
			this.chkPrintArticles.TabIndex = 10;
			// 
			// chkNoTurnover
			// 
			this.chkNoTurnover.DbController = null;
			this.chkNoTurnover.DbFieldName = null;
			this.chkNoTurnover.DefaultValue = true;
			this.chkNoTurnover.EditValue = true;
			this.chkNoTurnover.Location = new System.Drawing.Point(14, 526);
			this.chkNoTurnover.Name = "chkNoTurnover";
			this.chkNoTurnover.Properties.Caption = "Include no turnover articles";
			this.chkNoTurnover.Size = new System.Drawing.Size(162, 19);
			this.chkNoTurnover.TabIndex = 13;
			// 
			// lblDateFrom
			// 
			this.lblDateFrom.Location = new System.Drawing.Point(16, 49);
			this.lblDateFrom.Name = "lblDateFrom";
			this.lblDateFrom.Size = new System.Drawing.Size(106, 26);
			this.lblDateFrom.TabIndex = 0;
			this.lblDateFrom.Text = "Date from";
			this.lblDateFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblDateTo
			// 
			this.lblDateTo.Location = new System.Drawing.Point(16, 79);
			this.lblDateTo.Name = "lblDateTo";
			this.lblDateTo.Size = new System.Drawing.Size(106, 26);
			this.lblDateTo.TabIndex = 2;
			this.lblDateTo.Text = "Date to";
			this.lblDateTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblParametersSet
			// 
			this.lblParametersSet.Location = new System.Drawing.Point(16, 139);
			this.lblParametersSet.Name = "lblParametersSet";
			this.lblParametersSet.Size = new System.Drawing.Size(81, 26);
			this.lblParametersSet.TabIndex = 10;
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
			this.rbGroupA.TabIndex = 33;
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
			this.rbGroupB.TabIndex = 34;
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
			this.rbGroupC.TabIndex = 35;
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
			this.rbGroupD.TabIndex = 36;
			this.rbGroupD.TabStop = false;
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
			this.cbVisibilityCriteria.Location = new System.Drawing.Point(130, 112);
			this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
			this.cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbVisibilityCriteria.SearchColumnNames = new string[] {
        "Code",
        "Description"};
			this.cbVisibilityCriteria.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
			this.cbVisibilityCriteria.Size = new System.Drawing.Size(277, 20);
			this.cbVisibilityCriteria.TabIndex = 4;
			this.cbVisibilityCriteria.ToOpenFormName = null;
			this.cbVisibilityCriteria.EditValueChanged += new System.EventHandler(this.cbVisibilityCriteria_EditValueChanged);
			// 
			// lblVisibilityCriteria
			// 
			this.lblVisibilityCriteria.BackColor = System.Drawing.Color.Transparent;
			this.lblVisibilityCriteria.Location = new System.Drawing.Point(16, 108);
			this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
			this.lblVisibilityCriteria.Size = new System.Drawing.Size(106, 26);
			this.lblVisibilityCriteria.TabIndex = 8;
			this.lblVisibilityCriteria.Text = "Visibility criteria";
			this.lblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblTimeTo
			// 
			this.lblTimeTo.Location = new System.Drawing.Point(336, 79);
			this.lblTimeTo.Name = "lblTimeTo";
			this.lblTimeTo.Size = new System.Drawing.Size(80, 26);
			this.lblTimeTo.TabIndex = 6;
			this.lblTimeTo.Text = "Time to";
			this.lblTimeTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblTimeFrom
			// 
			this.lblTimeFrom.Location = new System.Drawing.Point(336, 49);
			this.lblTimeFrom.Name = "lblTimeFrom";
			this.lblTimeFrom.Size = new System.Drawing.Size(80, 26);
			this.lblTimeFrom.TabIndex = 4;
			this.lblTimeFrom.Text = "Time from";
			this.lblTimeFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// edTimeTo
			// 
			this.edTimeTo.DbController = null;
			this.edTimeTo.DbFieldName = null;
			this.edTimeTo.DbValue = 0;
			this.edTimeTo.DefaultValue = 1439;
			this.edTimeTo.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
			this.edTimeTo.Location = new System.Drawing.Point(422, 83);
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
			this.edTimeFrom.Location = new System.Drawing.Point(422, 53);
			this.edTimeFrom.Name = "edTimeFrom";
			this.edTimeFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.edTimeFrom.Properties.Mask.EditMask = "HH:mm";
			this.edTimeFrom.Size = new System.Drawing.Size(64, 20);
			this.edTimeFrom.TabIndex = 1;
			// 
			// gcShops
			// 
			this.gcShops.Controls.Add(this.clbShops);
			this.gcShops.Location = new System.Drawing.Point(12, 212);
			this.gcShops.Name = "gcShops";
			this.gcShops.Size = new System.Drawing.Size(248, 139);
			this.gcShops.TabIndex = 7;
			this.gcShops.Text = "Shops";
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
			this.clbShops.Size = new System.Drawing.Size(244, 117);
			this.clbShops.TabIndex = 17;
			// 
			// gcTills
			// 
			this.gcTills.Controls.Add(this.clbTills);
			this.gcTills.Location = new System.Drawing.Point(268, 212);
			this.gcTills.Name = "gcTills";
			this.gcTills.Size = new System.Drawing.Size(248, 139);
			this.gcTills.TabIndex = 8;
			this.gcTills.Text = "Tills";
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
			this.clbTills.Size = new System.Drawing.Size(244, 117);
			this.clbTills.TabIndex = 19;
			// 
			// gbOperators
			// 
			this.gbOperators.Controls.Add(this.clbOperators);
			this.gbOperators.Location = new System.Drawing.Point(524, 282);
			this.gbOperators.Name = "gbOperators";
			this.gbOperators.Size = new System.Drawing.Size(248, 212);
			this.gbOperators.TabIndex = 10;
			this.gbOperators.Text = "Operators";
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
			this.clbOperators.Size = new System.Drawing.Size(244, 190);
			this.clbOperators.TabIndex = 0;
			// 
			// gbGroups
			// 
			this.gbGroups.Controls.Add(this.clbGroups);
			this.gbGroups.Location = new System.Drawing.Point(12, 355);
			this.gbGroups.Name = "gbGroups";
			this.gbGroups.Size = new System.Drawing.Size(248, 139);
			this.gbGroups.TabIndex = 9;
			this.gbGroups.Text = "Article groups";
			// 
			// clbGroups
			// 
			this.clbGroups.AlphanumericSort = true;
			this.clbGroups.CheckOnClick = true;
			this.clbGroups.Dock = System.Windows.Forms.DockStyle.Fill;
			this.clbGroups.ListFillSql = new string[] {
        "SELECT g.id,CAST(g.code AS VARCHAR(30))||' '||",
        "COALESCE(lgcl.description, lgml.description, g.description)",
        "FROM groups g",
        "LEFT JOIN group_categories gc ON gc.id = g.group_category_id",
        "LEFT JOIN grp_categories_item_types gcit ON gcit.group_category_id = gc.id ",
        "LEFT JOIN ad_item_types ait ON ait.ID = gcit.item_type_id ",
        "LEFT JOIN lan_groups lgcl ON (lgcl.field_name = 'DESCRIPTION' AND lgcl.language_id" +
            " = !!CurrentLanguageID AND lgcl.parent_id = g.id)",
        "LEFT JOIN lan_groups lgml ON (lgml.field_name = 'DESCRIPTION' AND lgml.language_id" +
            " = !!MainLanguageID AND lgml.parent_id = g.id)",
        "WHERE (ait.table_name = 'ARTICLES' OR g.group_category_id IS null) ",
        "!!VisibilityChildFilter\t  ",
        "GROUP BY g.id, g.code, COALESCE(lgcl.description, lgml.description, g.description" +
            ")"};
			this.clbGroups.Location = new System.Drawing.Point(2, 20);
			this.clbGroups.Name = "clbGroups";
			this.clbGroups.NullDescription = null;
			this.clbGroups.SearchMinNumChars = 0;
			this.clbGroups.SearchText = "";
			this.clbGroups.SelectedIndex = -1;
			this.clbGroups.Size = new System.Drawing.Size(244, 117);
			this.clbGroups.TabIndex = 21;
			// 
			// gbPricelevels
			// 
			this.gbPricelevels.Controls.Add(this.clbPricelevels);
			this.gbPricelevels.Location = new System.Drawing.Point(270, 355);
			this.gbPricelevels.Name = "gbPricelevels";
			this.gbPricelevels.Size = new System.Drawing.Size(248, 139);
			this.gbPricelevels.TabIndex = 12;
			this.gbPricelevels.Text = "Pricelevels";
			// 
			// clbPricelevels
			// 
			this.clbPricelevels.AlphanumericSort = true;
			this.clbPricelevels.CheckOnClick = true;
			this.clbPricelevels.Dock = System.Windows.Forms.DockStyle.Fill;
			this.clbPricelevels.ListFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(20))||' '||description",
        "FROM pricelevels"};
			this.clbPricelevels.Location = new System.Drawing.Point(2, 20);
			this.clbPricelevels.Name = "clbPricelevels";
			this.clbPricelevels.NullDescription = null;
			this.clbPricelevels.SearchMinNumChars = 0;
			this.clbPricelevels.SearchText = "";
			this.clbPricelevels.SelectedIndex = -1;
			this.clbPricelevels.Size = new System.Drawing.Size(244, 117);
			this.clbPricelevels.TabIndex = 0;
			// 
			// chkIsVatIncludedInAmounts
			// 
			this.chkIsVatIncludedInAmounts.DbController = null;
			this.chkIsVatIncludedInAmounts.DbFieldName = null;
			this.chkIsVatIncludedInAmounts.DefaultValue = true;
			this.chkIsVatIncludedInAmounts.EditValue = true;
			this.chkIsVatIncludedInAmounts.Location = new System.Drawing.Point(182, 526);
			this.chkIsVatIncludedInAmounts.Name = "chkIsVatIncludedInAmounts";
			this.chkIsVatIncludedInAmounts.Properties.Caption = "Include VAT in amounts";
			this.chkIsVatIncludedInAmounts.Size = new System.Drawing.Size(181, 19);
			this.chkIsVatIncludedInAmounts.TabIndex = 14;
			// 
			// chkDiscardedArticles
			// 
			this.chkDiscardedArticles.DbController = null;
			this.chkDiscardedArticles.DbFieldName = null;
			this.chkDiscardedArticles.Location = new System.Drawing.Point(369, 526);
			this.chkDiscardedArticles.Name = "chkDiscardedArticles";
			this.chkDiscardedArticles.Properties.Caption = "Discarded articles";
			this.chkDiscardedArticles.Size = new System.Drawing.Size(149, 19);
			this.chkDiscardedArticles.TabIndex = 15;
			// 
			// chkOfferedArticles
			// 
			this.chkOfferedArticles.DbController = null;
			this.chkOfferedArticles.DbFieldName = null;
			this.chkOfferedArticles.Location = new System.Drawing.Point(369, 504);
			this.chkOfferedArticles.Name = "chkOfferedArticles";
			this.chkOfferedArticles.Properties.Caption = "Offered articles";
			this.chkOfferedArticles.Size = new System.Drawing.Size(149, 19);
			this.chkOfferedArticles.TabIndex = 12;
			// 
			// chkUOMDetail
			// 
			this.chkUOMDetail.DbController = null;
			this.chkUOMDetail.DbFieldName = null;
			this.chkUOMDetail.Location = new System.Drawing.Point(182, 504);
			this.chkUOMDetail.Name = "chkUOMDetail";
			this.chkUOMDetail.Properties.Caption = "Show unit of measure details";
			this.chkUOMDetail.Size = new System.Drawing.Size(181, 19);
			this.chkUOMDetail.TabIndex = 11;
			// 
			// gbArticleGroup
			// 
			this.gbArticleGroup.Controls.Add(this.rbGroupD);
			this.gbArticleGroup.Controls.Add(this.rbGroupC);
			this.gbArticleGroup.Controls.Add(this.rbGroupB);
			this.gbArticleGroup.Controls.Add(this.rbGroupA);
			this.gbArticleGroup.Location = new System.Drawing.Point(524, 501);
			this.gbArticleGroup.Name = "gbArticleGroup";
			this.gbArticleGroup.Size = new System.Drawing.Size(248, 135);
			this.gbArticleGroup.TabIndex = 16;
			this.gbArticleGroup.Text = "Group by";
			// 
			// sortControl1
			// 
			this.sortControl1.Controls.Add(this.rbSortByArticleCode);
			this.sortControl1.Controls.Add(this.rbSortByArticleDescription);
			this.sortControl1.Location = new System.Drawing.Point(14, 572);
			this.sortControl1.Name = "sortControl1";
			this.sortControl1.Size = new System.Drawing.Size(248, 51);
			this.sortControl1.TabIndex = 17;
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
			// groupControl1
			// 
			this.groupControl1.Controls.Add(this.cbProfitCenter);
			this.groupControl1.Location = new System.Drawing.Point(522, 56);
			this.groupControl1.Name = "groupControl1";
			this.groupControl1.Size = new System.Drawing.Size(248, 139);
			this.groupControl1.TabIndex = 40;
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
			this.cbProfitCenter.Size = new System.Drawing.Size(244, 117);
			this.cbProfitCenter.TabIndex = 0;
			// 
			// gpActivities
			// 
			this.gpActivities.Controls.Add(this.clbActivities);
			this.gpActivities.Location = new System.Drawing.Point(522, 199);
			this.gpActivities.Name = "gpActivities";
			this.gpActivities.Size = new System.Drawing.Size(248, 77);
			this.gpActivities.TabIndex = 75;
			this.gpActivities.Text = "Profit Activities";
			// 
			// clbActivities
			// 
			this.clbActivities.AlphanumericSort = true;
			this.clbActivities.CheckOnClick = true;
			this.clbActivities.Dock = System.Windows.Forms.DockStyle.Fill;
			this.clbActivities.ListFillSql = new string[] {
        "SELECT a.id,CAST(a.code AS VARCHAR(30))||\' \'||COALESCE(la.description, a.descripti" +
            "on) description",
        "FROM profit_activities a",
        "LEFT JOIN profit_lan_activities la ON la.parent_id = a.id AND la.field_name=\'DES" +
            "CRIPTION\' AND la.language_id=1",
        "ORDER BY a.code"};
			this.clbActivities.Location = new System.Drawing.Point(2, 20);
			this.clbActivities.Name = "clbActivities";
			this.clbActivities.NullDescription = null;
			this.clbActivities.SearchMinNumChars = 0;
			this.clbActivities.SearchText = "";
			this.clbActivities.SelectedIndex = -1;
			this.clbActivities.Size = new System.Drawing.Size(244, 55);
			this.clbActivities.TabIndex = 26;
			// 
			// ArticleAnalisysForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(784, 705);
			this.Controls.Add(this.gpActivities);
			this.Controls.Add(this.groupControl1);
			this.Controls.Add(this.sortControl1);
			this.Controls.Add(this.gbArticleGroup);
			this.Controls.Add(this.gbPricelevels);
			this.Controls.Add(this.gbGroups);
			this.Controls.Add(this.gbOperators);
			this.Controls.Add(this.gcTills);
			this.Controls.Add(this.gcShops);
			this.Controls.Add(this.lblTimeTo);
			this.Controls.Add(this.lblTimeFrom);
			this.Controls.Add(this.edTimeTo);
			this.Controls.Add(this.edTimeFrom);
			this.Controls.Add(this.cbVisibilityCriteria);
			this.Controls.Add(this.lblVisibilityCriteria);
			this.Controls.Add(this.lblParametersSet);
			this.Controls.Add(this.lblDateFrom);
			this.Controls.Add(this.chkNoTurnover);
			this.Controls.Add(this.chkPrintArticles);
			this.Controls.Add(this.dbReportParameterSaver);
			this.Controls.Add(this.edDateFrom);
			this.Controls.Add(this.lblDateTo);
			this.Controls.Add(this.edDateTo);
			this.Controls.Add(this.chkIsVatIncludedInAmounts);
			this.Controls.Add(this.chkDiscardedArticles);
			this.Controls.Add(this.chkOfferedArticles);
			this.Controls.Add(this.chkUOMDetail);
			this.IsMultiLanguageEnabled = true;
			this.MenuText = "Article Analysis Profit Center";
			this.Name = "ArticleAnalisysForm";
			this.ReportName = "ArticleAnalisysProfitCenter";
			this.RibbonBigButton = true;
			this.RibbonPageGroupName = "Sales";
			this.Text = "Report Article Analysis Profit Center";
			this.Load += new System.EventHandler(this.ArticleAnalisysForm_Load);
			this.Shown += new System.EventHandler(this.ArticleAnalisysForm_Shown);
			this.Controls.SetChildIndex(this.gcPageOrientation, 0);
			this.Controls.SetChildIndex(this.cbCustomReports, 0);
			this.Controls.SetChildIndex(this.lCustomReports, 0);
			this.Controls.SetChildIndex(this.chkUOMDetail, 0);
			this.Controls.SetChildIndex(this.chkOfferedArticles, 0);
			this.Controls.SetChildIndex(this.chkDiscardedArticles, 0);
			this.Controls.SetChildIndex(this.chkIsVatIncludedInAmounts, 0);
			this.Controls.SetChildIndex(this.edDateTo, 0);
			this.Controls.SetChildIndex(this.lblDateTo, 0);
			this.Controls.SetChildIndex(this.lblReportLanguage, 0);
			this.Controls.SetChildIndex(this.cbReportLanguage, 0);
			this.Controls.SetChildIndex(this.cbCurrency, 0);
			this.Controls.SetChildIndex(this.lblCurrency, 0);
			this.Controls.SetChildIndex(this.edDateFrom, 0);
			this.Controls.SetChildIndex(this.dbReportParameterSaver, 0);
			this.Controls.SetChildIndex(this.chkPrintArticles, 0);
			this.Controls.SetChildIndex(this.chkNoTurnover, 0);
			this.Controls.SetChildIndex(this.lblDateFrom, 0);
			this.Controls.SetChildIndex(this.lblParametersSet, 0);
			this.Controls.SetChildIndex(this.btnStart, 0);
			this.Controls.SetChildIndex(this.btnClose, 0);
			this.Controls.SetChildIndex(this.lblTitle, 0);
			this.Controls.SetChildIndex(this.lblVisibilityCriteria, 0);
			this.Controls.SetChildIndex(this.cbVisibilityCriteria, 0);
			this.Controls.SetChildIndex(this.edTimeFrom, 0);
			this.Controls.SetChildIndex(this.edTimeTo, 0);
			this.Controls.SetChildIndex(this.lblTimeFrom, 0);
			this.Controls.SetChildIndex(this.lblTimeTo, 0);
			this.Controls.SetChildIndex(this.gcShops, 0);
			this.Controls.SetChildIndex(this.gcTills, 0);
			this.Controls.SetChildIndex(this.gbOperators, 0);
			this.Controls.SetChildIndex(this.gbGroups, 0);
			this.Controls.SetChildIndex(this.gbPricelevels, 0);
			this.Controls.SetChildIndex(this.gbArticleGroup, 0);
			this.Controls.SetChildIndex(this.sortControl1, 0);
			this.Controls.SetChildIndex(this.groupControl1, 0);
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
			((System.ComponentModel.ISupportInitialize)(this.chkPrintArticles.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkNoTurnover.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbGroupA.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbGroupB.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbGroupC.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbGroupD.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edTimeTo.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edTimeFrom.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gcShops)).EndInit();
			this.gcShops.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.clbShops)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gcTills)).EndInit();
			this.gcTills.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.clbTills)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gbOperators)).EndInit();
			this.gbOperators.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.clbOperators)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gbGroups)).EndInit();
			this.gbGroups.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.clbGroups)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gbPricelevels)).EndInit();
			this.gbPricelevels.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.clbPricelevels)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkIsVatIncludedInAmounts.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkDiscardedArticles.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkOfferedArticles.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkUOMDetail.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gbArticleGroup)).EndInit();
			this.gbArticleGroup.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.sortControl1)).EndInit();
			this.sortControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.rbSortByArticleCode.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbSortByArticleDescription.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
			this.groupControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.cbProfitCenter)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gpActivities)).EndInit();
			this.gpActivities.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.clbActivities)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Implementation
        /// <summary>
        /// Builds one SELECT that sums article lines per group, article, unit, VAT rate, causal
        /// type and activity. It then appends, in order, the visibility and list filters, the
        /// causal filter, the time window, the article type filter, GROUP BY and ORDER BY; every
        /// WHERE condition has to come before the GROUP BY text.
        /// </summary>
        private string CreateArticlesQuery()
        {
            // The single letter goes into a.group_{2}_id; for example, with Group C checked the
            // join reads a.group_c_id, and D is the fallback when none of A to C is checked.
            string groupNumber;
            if (rbGroupA.Checked)
                groupNumber = "a";
            else if (rbGroupB.Checked)
                groupNumber = "b";
            else if (rbGroupC.Checked)
                groupNumber = "c";
            else
                groupNumber = "d";

            // Placeholders: {0} is the report language hash, {1} the main language id used as
            // fallback, {2} picks the article group column suffix a to d, {3} and {4} are the
            // bookkeeping date bounds, and {5} and {6} hold the profit centre and activity
            // filters. Amounts wrapped in the euro-sign brackets are later rewritten by
            // ApplyChangeRatio for the chosen currency.
            string query = string.Format(
@"	SELECT g.code group_code, 
	COALESCE(lg1.description, lg2.description, g.description) group_description,
	a.code article_code,
	COALESCE(la1.description, la2.description, a.description) article_description,
	COALESCE(ln11.description, ln12.description, a.notes1) article_notes1,
    COALESCE(ln21.description, ln22.description, a.notes2) article_notes2,
    COALESCE(ln31.description, ln32.description, a.notes3) article_notes3,
    SUM(€[ta.price]) amount_sold,
    SUM(€[ta.price + COALESCE(ta.discount,0) + COALESCE(ta.promotion_discount,0)]) amount_net,
	SUM(CASE WHEN mu.measure_unit_type=1 THEN ta.qty_weight ELSE SIGN(ta.qty_weight) END) pieces_sold,
	SUM(CASE WHEN mu.measure_unit_type<>1 THEN ta.qty_weight ELSE NULL END) quantity_sold,
	SUM(€[ta.price]) average_price,
	SUM(€[COALESCE(ta.discount,0) + COALESCE(ta.promotion_discount,0)]) amount_discounted,
	SUM(€[COALESCE(ta.discount,0) + COALESCE(ta.promotion_discount,0)]) average_discount,
	SUM(€[COALESCE (ta.reference_price, ta.price)]) reference_price,
	SUM(€[COALESCE(ta.reference_price,ta.price)]) reference_price_percent,
	null amount_percent,
	ta.uom_id UOM_id,	
	uom.display_description UOM_display_description,
	acau.causal_type,
	ta.vat_percent vat_percent,
	pa.code activity_code, 
    COALESCE(pla1.description, pla2.description, pa.description) activity_description
FROM trans_articles ta 
INNER JOIN transactions t ON (ta.transaction_id = t.id)
INNER JOIN articles a ON (a.id = ta.article_id)
INNER JOIN shops ON (shops.id = t.shop_id)
LEFT JOIN lan_articles la1 ON (la1.parent_id = a.id AND la1.field_name = 'DESCRIPTION' AND la1.language_id = {0})
LEFT JOIN lan_articles la2 ON (la2.parent_id = a.id AND la2.field_name = 'DESCRIPTION' AND la2.language_id = {1})
LEFT JOIN lan_articles ln11 ON (ln11.parent_id = a.id AND ln11.field_name = 'NOTES1' AND ln11.language_id = {0})
LEFT JOIN lan_articles ln12 ON (ln12.parent_id = a.id AND ln12.field_name = 'NOTES1' AND ln12.language_id = {1})
LEFT JOIN lan_articles ln21 ON (ln21.parent_id = a.id AND ln21.field_name = 'NOTES2' AND ln21.language_id = {0})
LEFT JOIN lan_articles ln22 ON (ln22.parent_id = a.id AND ln22.field_name = 'NOTES2' AND ln22.language_id = {1})
LEFT JOIN lan_articles ln31 ON (ln31.parent_id = a.id AND ln31.field_name = 'NOTES3' AND ln31.language_id = {0})
LEFT JOIN lan_articles ln32 ON (ln32.parent_id = a.id AND ln32.field_name = 'NOTES3' AND ln32.language_id = {1})
LEFT JOIN uom_units uom ON (ta.uom_id = uom.id)
LEFT JOIN article_causals acau ON (acau.id = ta.causal_id)
LEFT JOIN transaction_causals tcau ON (tcau.id = t.transaction_causal_id)
LEFT JOIN customers c ON (c.card_num = t.card_num)
LEFT JOIN companies c2 ON (c2.id = c.company_id)
LEFT JOIN groups g ON (g.id = a.group_{2}_id)
LEFT JOIN lan_groups lg1 ON (lg1.parent_id = g.id AND lg1.field_name = 'DESCRIPTION' AND lg1.language_id = {0})
LEFT JOIN lan_groups lg2 ON (lg2.parent_id = g.id AND lg2.field_name = 'DESCRIPTION' AND lg2.language_id = {1})
INNER JOIN measure_units mu ON (a.measure_unit_id = mu.id)
LEFT JOIN profit_centers pc ON (pc.id = COALESCE(ta.profit_center_id, t.profit_center_id))
LEFT JOIN profit_activities pa ON pa.id = COALESCE(ta.profit_center_activity_id, t.profit_center_activity_id)
LEFT JOIN profit_lan_activities pla1 ON (pla1.parent_id = pa.id AND pla1.field_name = 'DESCRIPTION' AND pla1.language_id = {0})
LEFT JOIN profit_lan_activities pla2 ON (pla2.parent_id = pa.id AND pla2.field_name = 'DESCRIPTION' AND pla2.language_id = {1})
WHERE t.delete_operator_id IS null AND ta.delete_operator_id IS null 
    AND COALESCE(tcau.in_statistics, 1) = 1 AND t.bookkeeping_date BETWEEN {3} AND {4}
    {5} {6} !!ShopsFilter ",
                QUAVORIX.Translation.Trl.LanguageCodeToHash(this.ReportLanguage),
                Globals.MainMultilanguageLanguageID,
                groupNumber,
                SqlHelper.ToChar(edDateFrom.DbValue), SqlHelper.ToChar(edDateTo.DbValue),
                SqlHelper.GetIdListSqlFilter("pc.id", cbProfitCenter.GetSelectedItemsIDs()),
                SqlHelper.GetIdListSqlFilter("pa.id", clbActivities.GetSelectedItemsIDs()));


            // Add sql filters
            query += (
                VisibilityAnalyser.GetShopIDMacroFromVisibility(GetVisibilityCriteriaId().ToString()) +
                SqlHelper.GetIdListSqlFilter("t.shop_id", clbShops.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("t.till_id", clbTills.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("t.operator_id", clbOperators.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("g.id", clbGroups.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("COALESCE(ta.pricelevel_id, t.pricelevel_id)", clbPricelevels.GetSelectedItemsIDs()));

            // Rows without a causal type are always kept; checking "offered" adds causal type 1,
            // "discarded" adds type 2, and checking both applies no causal filter.
            if (chkDiscardedArticles.Checked && chkOfferedArticles.Checked)
                query += "";
            else if (chkOfferedArticles.Checked)
                query += "AND (acau.causal_type IS NULL OR acau.causal_type = 1) ";
            else if (chkDiscardedArticles.Checked)
                query += "AND (acau.causal_type IS NULL OR acau.causal_type = 2) ";
            else
                query += "AND acau.causal_type IS NULL ";



            // Times are minutes since midnight, from 0 to 1439; the "to" editor defaults to 1439,
            // which is 23:59.
            int timeFrom = Convert.ToInt32(edTimeFrom.DbValue);
            int timeTo = Convert.ToInt32(edTimeTo.DbValue);

            // Equal values fall into the wrapping branch; with both at 0 the condition becomes
            // minutes >= 0 OR minutes <= 0, which keeps every minute of the day.
            if (timeTo > timeFrom)
            {
                // A range where timeTo exceeds timeFrom is treated as a window within one day,
                // inclusive at both ends; e.g. 480 to 1020 keeps sales from 08:00 to 17:00.
                query += string.Format("AND (DATE_MINUTES(t.trans_date) >={0} AND DATE_MINUTES(t.trans_date) <={1}) ", timeFrom, timeTo);
            }
            else
            {
                // Otherwise the window wraps past midnight and becomes "from timeFrom OR up to
                // timeTo"; e.g. 1320 to 120 keeps 22:00 to 23:59 and 00:00 to 02:00. The opening
                // bracket added here is closed only by the next branch, so the two conditions must
                // be changed together.
                if (timeFrom >= 0)
                    query += "AND (DATE_MINUTES(t.trans_date) >= " + timeFrom.ToString() + " ";

                if (timeTo <= 1439)
                    query += "OR DATE_MINUTES(t.trans_date) <= " + timeTo.ToString() + ") ";
            }

            // When checked, no article type condition is added, so articles of any type remain.
            if (!chkNoTurnover.Checked)
                query += "AND a.article_type = 1 ";

            // Every non-aggregated expression in the select list has to appear here verbatim,
            // including each COALESCE over language joins; adding a column to the select without
            // adding it here makes the query fail.
            query += " GROUP BY acau.causal_type, g.code, COALESCE(lg1.description, lg2.description, g.description), a.code, COALESCE(la1.description, la2.description, a.description), " +
                "COALESCE(ln11.description, ln12.description, a.notes1), " +
                "COALESCE(ln21.description, ln22.description, a.notes2), " +
                "COALESCE(ln31.description, ln32.description, a.notes3), " +
                "ta.uom_id, uom.display_description, " +
                "ta.vat_percent, pa.code, COALESCE(pla1.description, pla2.description, pa.description) ";

            // Causal type sorts descending so rows with a causal come before plain sales within
            // the order. The two radios share a group, so exactly one ORDER BY is appended.
            if (this.rbSortByArticleCode.Checked) query += "ORDER BY acau.causal_type DESC, g.code, a.code, COALESCE(la1.description, la2.description, a.description)";
            if (this.rbSortByArticleDescription.Checked) query += "ORDER BY acau.causal_type DESC, g.code, COALESCE(la1.description, la2.description, a.description), a.code";

            // The currency ratio is applied to the whole text last, so every amount expression
            // built above is converted with the transaction table alias "t".
            return ApplyChangeRatio(query, "t");
        }

        /// <summary>
        /// Lists every unit by unit group, with each group's default unit first; PrepareReport
        /// reads it into the uom_units table.
        /// </summary>
        private string CreateUOMQuery()
        {
            return "SELECT * FROM uom_units ORDER BY uom_group_id, is_default DESC";
        }

		/// <summary>
		/// Fills the report's header labels from the current form state, translated into the report
		/// language. Each list filter is turned into codes by GetCodesFromIDs, which is given the
		/// translated word All as its alternative text.
		/// </summary>
		private void SetReportLayoutVariables(ArticleAnalisysReport report)
		{
			// Logo
			if (ReportLogo != null)
			{
				// The logo is replaced only when the form has one; otherwise the layout's own
				// image stays.
				report.xpbLogo.Image = this.ReportLogo;
			}

            // Print by
            report.xrlPrintedBy.Text = this.TranslateReport("Printed by {0} {1}",
                Globals.Operator["code"].ToString(), Globals.Operator["description"].ToString());

            // Shops
			string shopsText = GetCodesFromIDs("shops", this.clbShops.GetSelectedItemsIDs(), 
				this.TranslateReport("All"), true);
			report.xrlShops.Text = this.TranslateReport("Shops: {0}", shopsText);

			// Tills
			string tillsText = GetCodesFromIDs("tills", this.clbTills.GetSelectedItemsIDs(), 
				this.TranslateReport("All"), true);
			report.xrlTills.Text = this.TranslateReport("Tills: {0}", tillsText);

			// Operators
			string operatorsText = GetCodesFromIDs("operators", this.clbOperators.GetSelectedItemsIDs(), 
				this.TranslateReport("All"), true);
			report.xrlOperators.Text = this.TranslateReport("Operators: {0}", operatorsText);

			// Pricelevels
			string pricelevelsText = GetCodesFromIDs("pricelevels", this.clbPricelevels.GetSelectedItemsIDs(), 
				this.TranslateReport("All"), true);
			report.xrlPricelevels.Text = this.TranslateReport("Pricelevels: {0}", pricelevelsText);

			// Date range
			report.xrlDateRange.Text = this.TranslateReport("Date range: {0} - {1}",
				edDateFrom.DateTime.ToString("d"), edDateTo.DateTime.ToString("d"));

			// Time range
			report.xrlTimeFrame.Text = this.TranslateReport("Time frame: {0} - {1}",
				edTimeFrom.Time.ToString("t"), edTimeTo.Time.ToString("t"));

			// Groups
			string groupsText = GetCodesFromIDs("groups", this.clbGroups.GetSelectedItemsIDs(), 
				this.TranslateReport("All"), true);
			report.xrlGroups.Text = this.TranslateReport("Groups: {0}", groupsText);

            // Visibility Criteria
            DbDataRecord visibility = Globals.SelectRecord(string.Format("select code, description from visibility_criteria where id = {0}", GetVisibilityCriteriaId()));
            // Shows the criteria chosen in the combo, or the operator's own criteria when the
            // combo is empty, because it uses GetVisibilityCriteriaId.
            report.xrlVisibilityCriteria.Text =
                this.TranslateReport("Visibility: {0} {1}", visibility["code"].ToString(), visibility["description"].ToString());

            // Visibility Criteria
            DbDataRecord visibilityOperator = Globals.SelectRecord("SELECT * FROM visibility_criteria WHERE id = " + Globals.Operator["visibility_criteria_id"]?.ToString());
            // This second label always shows the operator's own visibility, whatever the combo
            // holds.
            report.xrlVisibility.Text =
                this.TranslateReport("Visibility: {0} {1}", visibilityOperator["code"].ToString(), visibilityOperator["description"].ToString());

            // Profit center.
            var selectedProfitCenters = cbProfitCenter.GetSelectedItemsIDs();
            // The profit centre and activity labels use the same selected ids that filter pc.id
            // and pa.id in the query, so the header matches the data.
            string profitCenterText = GetCodesFromIDs("profit_centers", selectedProfitCenters, TranslateReport("All"), true);
            report.xrlProfitCenter.Text = TranslateReport("Profit center: {0}", profitCenterText);

            StringCollection selectedProfitActivities = clbActivities.GetSelectedItemsIDs();
            string activitiesText = GetCodesFromIDs("profit_activities", selectedProfitActivities, this.TranslateReport("All"), true);
            report.xrlActivities.Text = this.TranslateReport("Profit activities: {0}", activitiesText);

			// Print articles
			report.xrlPrintArticles.Text =
				Trl.TL("Print articles: {0}", this.ReportLanguage,
					Trl.TL(chkPrintArticles.Checked ? "Yes" : "No", this.ReportLanguage));

			// Report parameters
			report.xrlIncludeNoTurnoverArticles.Text =
				Trl.TL("Include no turnover articles: {0}", this.ReportLanguage,
					Trl.TL(chkNoTurnover.Checked ? "Yes" : "No", this.ReportLanguage));

			// These yes or no labels call Trl.TL with the report language directly rather than
			// TranslateReport.
			report.xrlUOMDetails.Text =
				Trl.TL("Show unit of measure: {0}", this.ReportLanguage,
					Trl.TL(chkUOMDetail.Checked ? "Yes" : "No", this.ReportLanguage));

			report.xrlIsVatIncludedInAmounts.Text =
				Trl.TL("Is VAT included in amounts: {0}", this.ReportLanguage,
					Trl.TL(chkIsVatIncludedInAmounts.Checked ? "Yes" : "No", this.ReportLanguage));

			// Must match the group letter chosen in CreateArticlesQuery, so the header states the
			// same grouping as the data.
			string groupBy = "";
			if (rbGroupA.Checked)
				groupBy = "A";
			else if (rbGroupB.Checked)
				groupBy = "B";
			else if (rbGroupC.Checked)
				groupBy = "C";
			else
				groupBy = "D";
			// The header uses upper case letters, while the query inserts the lower case letter
			// into the column name.
			report.xrlGroupBy.Text =
				Trl.TL("Group by: group {0}", this.ReportLanguage, groupBy);
		}

		/// <summary>
		/// Creates the report and its typed dataset and returns them through the out parameters
		/// before any query runs. It returns false when reading fails, and btnStart_Click then
		/// skips execution.
		/// </summary>
		protected override bool PrepareReport(out DevExpress.XtraReports.UI.XtraReport report, out System.Data.DataSet data)
		{
			ArticleAnalisysDataset dataSet = new ArticleAnalisysDataset();
			ArticleAnalisysReport rep = new ArticleAnalisysReport();
			report = rep;
			data = dataSet;

			// Loads the custom report combo's saved state into the new report before later steps
			// change its labels, bands and tables.
			cbCustomReports.LoadReportState(rep);

			// Print currency Label
			RegisterCurrencyLabel(rep.xrlCurrency, true);

            // data and dataSet refer to the same object, so both queries fill tables in one
            // dataset.
            ReportQueries queries = new ReportQueries();
			queries.Add(dataSet, "articles_data", CreateArticlesQuery());
			// The unit table is read in the same batch so that the conversion into default units
			// can use it.
			queries.Add(data, "uom_units", CreateUOMQuery());

			// When reading fails, no post-processing runs and the method returns false.
			if (!SelectDataTables(queries))
				return false;

			// VAT is removed before unit conversion and before averages and percentages, so that
			// those derived figures use the net amounts.
			if (!chkIsVatIncludedInAmounts.Checked)
			{
				dataSet.RemoveVatFromAmounts();
			}
		
			// Without unit detail, rows are merged into each group's default unit before averages
			// are calculated; doing it later would average over mixed units.
			if (!chkUOMDetail.Checked)
			{
				dataSet.ConvertAllInDefaultUOMs();
			}
			// Averages and group percents depend on the final amounts, so they run after the VAT
			// and unit steps and before sorting.
			dataSet.CalculateAverages();
			dataSet.CalculateGroupPercents(rep);
            // Sorting by description omits the code as a tie-break, unlike the SQL ORDER BY.
            if(rbSortByArticleCode.Checked)
                this.SortDataTable(dataSet, "articles_data", new string[] { "causal_type", "group_code", "article_code", "article_description" });
            else
                this.SortDataTable(dataSet, "articles_data", new string[] { "causal_type", "group_code", "article_description" });

            // Print details etc
            SetReportLayoutVariables(rep);

			// Hiding the detail band keeps group and total rows; the column header text is blanked
			// so no empty article heading prints.
			if (!chkPrintArticles.Checked)
			{
				rep.detailBand.Visible = false;
				rep.xrcArticleHeader.Text = "";
			}

			if (!chkUOMDetail.Checked)
			{
				// The column indexes differ between header and detail tables because each layout
				// places the unit column at a different position; these tables must stay in sync
				// with the report layout.
				ReportParameterForm.RemoveColumnFromTable(rep.xrtArticleHeader, 3, 0);
				ReportParameterForm.RemoveColumnFromTable(rep.xrtArticleDetail, 4, 1);
				ReportParameterForm.RemoveColumnFromTable(rep.xrtArticleFooter, 3, 0);
				ReportParameterForm.RemoveColumnFromTable(rep.xrtArticleGrandTotal, 3, 0);
			}
            
			return true;
		}

		/// <summary>
		/// Macros are switched to the chosen visibility so that the lists refill under that filter,
		/// then set back to the operator's own visibility so that other forms are not affected.
		/// </summary>
		private void cbVisibilityCriteria_EditValueChanged(object sender, System.EventArgs e)
		{
			VisibilityAnalyser.RefreshVisibilityMacros(GetVisibilityCriteriaId().ToString(), QUAVORIX.Admin.Admin.ReadOnlyPricelevelIDs);
			this.clbOperators.FillListBox();
			this.clbShops.FillListBox();
			this.clbTills.FillListBox();
			this.clbGroups.FillListBox();
			this.clbPricelevels.FillListBox();
            VisibilityAnalyser.RefreshVisibilityMacros(Globals.Operator["visibility_criteria_id"].ToString(), QUAVORIX.Admin.Admin.ReadOnlyPricelevelIDs);
        }

        /// <summary>
        /// ExecuteReport runs only when PrepareReport returned true, so a failed read shows
        /// nothing.
        /// </summary>
        private void btnStart_Click(object sender, System.EventArgs e)
		{
			DevExpress.XtraReports.UI.XtraReport report;
			System.Data.DataSet data;
			if (this.PrepareReport(out report, out data))
				this.ExecuteReport(report, data, true, null, true);
        }

		private void ArticleAnalisysForm_Shown(object sender, System.EventArgs e)
		{
			// Set on Shown rather than Load so that the change event fires and fills the lists
			// under the operator's visibility.
			cbVisibilityCriteria.DbValue = Convert.ToInt32(Globals.Operator["visibility_criteria_id"]);
		}

		/// <summary>
		/// Falls back to the operator's visibility when the combo is empty, so the filter and the
		/// report header never use a null id.
		/// </summary>
		private int GetVisibilityCriteriaId()
		{
			// Starts from the operator's id and replaces it with the combo value unless that value
			// is DBNull; for example, operator 3 with an empty combo gives 3, and a combo value of
			// 7 gives 7.
			int visibilityCriteriaId = SafeConvert.ToInt32(Globals.Operator["visibility_criteria_id"]);
			if (cbVisibilityCriteria.DbValue != DBNull.Value)
			{
				visibilityCriteriaId = SafeConvert.ToInt32(cbVisibilityCriteria.DbValue);
			}
			return visibilityCriteriaId;
		}

        /// <summary>
        /// The language id written here is the hash of ReportLanguage, the same value
        /// CreateArticlesQuery uses for its {0} placeholder.
        /// </summary>
        private void ArticleAnalisysForm_Load(object sender, EventArgs e)
        {
            // The designer list uses language id 1; this replaces it with the report language
            // before the first fill.
            this.clbActivities.ListFillSql = new string[]
            {
                "SELECT a.id,CAST(a.code AS VARCHAR(30))||' '||COALESCE(la.description, a.description) description",
                "FROM profit_activities a",
                "LEFT JOIN profit_lan_activities la ON la.parent_id = a.id AND la.field_name = 'DESCRIPTION' ",
                string.Format("AND la.language_id = {0} ", QUAVORIX.Translation.Trl.LanguageCodeToHash(ReportLanguage)),
                "ORDER BY a.code"
            };

            // Refills the list at once, so the new SQL takes effect before the form is shown.
            this.clbActivities.FillListBox();
        }
        #endregion

        #region IScheduledReport implementation
        /// <summary>
        /// The explicit IScheduledReport members forward to the form's own properties and methods,
        /// so code holding only the interface can set saved parameters and then print, mail or
        /// save.
        /// </summary>
        string IScheduledReport.ReportName
        {
            get { return this.ReportName; }
            set { this.ReportName = value; }
        }

        string IScheduledReport.ReportParameters
        {
            get { return this.ReportParameters; }
            set { this.ReportParameters = value; }
        }

        void IScheduledReport.Print(string printer)
        {
            this.Print(printer);
        }
        /// <summary>
        /// There are two mail overloads, one without and one with an export format; each passes its
        /// arguments straight to the matching SendByMail method.
        /// </summary>
        void IScheduledReport.SendByMail(SmtpData smtp, System.Collections.Generic.List<string> mailRecipients)
        {
            this.SendByMail(smtp, mailRecipients);
        }
        void IScheduledReport.SendByMail(QUAVORIX.SharedData.MailParameters.SmtpData smtp, List<string> mailRecipients, ReportExportFormat format)
        {
            this.SendByMail(smtp, mailRecipients, format);
        }

        void IScheduledReport.Save(string path, ReportExportFormat format)
        {
            this.Save(path, format);
        }
        #endregion
    }
}
