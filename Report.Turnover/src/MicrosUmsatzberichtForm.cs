/*
 * Builds the parameter form for a turnover report: the user picks a date range, a minute-of-day
 * window, a visibility criteria and optional shops, tills, operators and price levels, and
 * PrepareReport turns these into eleven SQL strings queued into one TurnoverDataSet. Each
 * Create...Query method reads the same editors and checked lists, adds most of the same shop,
 * till, operator and price-level filters and, for the transaction-based ones, the same time-window
 * clause. Ten of the eleven pass through ApplyChangeRatio with the alias t. Once the tables are
 * filled, Reduce caps the long lists, the subreports are translated and SetReportLayoutVariables
 * writes the header labels. Load sets the default dates, Shown sets the visibility criteria, and
 * its change event refills the lists; the IScheduledReport members forward to inherited methods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using QUAVORIX.Admin;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData;
using QUAVORIX.Translation;
using static QUAVORIX.Admin.Admin;
using static QUAVORIX.Admin.Components.Globals;
using static QUAVORIX.Admin.VisibilityAnalyser;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms;
using QUAVORIX.Utilities;
using Admin = QUAVORIX.Admin;

namespace Report.Turnover
{
    /// <summary>
    /// Members used through this but not declared here, such as btnStart, btnClose, lblTitle,
    /// cbCustomReports, cbCurrency and gcPageOrientation, come from ReportParameterForm; this class
    /// adds the filter controls, the query builders and PrepareReport.
    /// </summary>
    public class MicrosUmsatzberichtForm : ReportParameterForm, IScheduledReport
    {
        /// <summary>
        /// Start of the date range. Its DbValue goes through SqlHelper.ToChar into the
        /// bookkeeping_date BETWEEN clause of every query except the open-tables one, which has no
        /// date filter.
        /// </summary>
        DbDateEdit edDateFrom;
        /// <summary>
        /// End of the date range. BETWEEN includes both bounds, so with both editors on the same
        /// day only that day's bookkeeping_date rows count.
        /// </summary>
        DbDateEdit edDateTo;
        DbReportParameterSaver dbReportParameterSaver;
        Admin.Components.QUAVORIXLabelControl lblDateFrom;
        Admin.Components.QUAVORIXLabelControl lblDateTo;
        Admin.Components.QUAVORIXLabelControl lblParametersSet;
        System.Windows.Forms.GroupBox gbPricelevels;
        /// <summary>
        /// GetSelectedItemsIDs from this list feeds the t.pricelevel_id filter of the
        /// transaction-based queries and the price-level header text; the open-tables query does
        /// not read it.
        /// </summary>
        DbCheckedListBox clbPricelevels;
        System.Windows.Forms.GroupBox gbShops;
        /// <summary>
        /// Selected shop IDs filter t.shop_id in every query, including the subquery of the
        /// open-tables query. The fill SQL carries the !!ShopsFilter macro token, and the macros in
        /// effect at fill time shape the list.
        /// </summary>
        DbCheckedListBox clbShops;
        System.Windows.Forms.GroupBox gbTills;
        /// <summary>
        /// Selected till IDs filter t.till_id in the transaction queries, and t.id in the
        /// open-tables subquery, where t is the alias of tills rather than transactions.
        /// </summary>
        DbCheckedListBox clbTills;
        System.Windows.Forms.GroupBox gbOperators;
        /// <summary>
        /// Its fill SQL holds the !!VisibilityChildFilter token, so the operators offered depend on
        /// the visibility macros set when cbVisibilityCriteria_EditValueChanged refills the list.
        /// </summary>
        DbCheckedListBox clbOperators;
        Admin.Components.QUAVORIXLabelControl lblTimeTo;
        Admin.Components.QUAVORIXLabelControl lblTimeFrom;
        /// <summary>
        /// DbValue is read with Convert.ToInt32 as a minute of the day; the DefaultValue of 1439 is
        /// 23 * 60 + 59, i.e. 23:59.
        /// </summary>
        DbTimeEdit edTimeTo;
        /// <summary>
        /// Has no DefaultValue; its DbValue starts at 0, which is 00:00 as a minute of the day.
        /// </summary>
        DbTimeEdit edTimeFrom;
        /// <summary>
        /// Its fill SQL offers only criteria whose category has apply_reports 1, or that have no
        /// category, since the LEFT JOIN then gives null and COALESCE turns it into 1. The chosen
        /// value drives GetVisibilityCriteriaId and so the visibility macro of every query.
        /// </summary>
        protected DbSearchComboBox cbVisibilityCriteria;
        protected Admin.Components.QUAVORIXLabelControl lblVisibilityCriteria;

        /// <summary>
        /// Type of the report shown in the form.
        /// </summary>
        public override Type MasterReportType
        {
            // Matches the MainReport instance that PrepareReport creates and hands back as report.
            get { return typeof(MainReport); }
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Only builds the controls. The date defaults are set in the Load handler, and the lists
        /// are filled once Shown sets the visibility criteria.
        /// </summary>
        public MicrosUmsatzberichtForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so the null-conditional call keeps
            // this from throwing. The child controls are left to base.Dispose.
            if (disposing)
                components?.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.edDateFrom = new Admin.Components.DbDateEdit();
            this.edDateTo = new Admin.Components.DbDateEdit();
            this.dbReportParameterSaver = new Admin.Components.DbReportParameterSaver();
            this.lblDateFrom = new Admin.Components.QUAVORIXLabelControl();
            this.lblDateTo = new Admin.Components.QUAVORIXLabelControl();
            this.lblParametersSet = new Admin.Components.QUAVORIXLabelControl();
            this.gbPricelevels = new System.Windows.Forms.GroupBox();
            this.clbPricelevels = new Admin.Components.DbCheckedListBox();
            this.gbShops = new System.Windows.Forms.GroupBox();
            this.clbShops = new Admin.Components.DbCheckedListBox();
            this.gbTills = new System.Windows.Forms.GroupBox();
            this.clbTills = new Admin.Components.DbCheckedListBox();
            this.gbOperators = new System.Windows.Forms.GroupBox();
            this.clbOperators = new Admin.Components.DbCheckedListBox();
            this.lblTimeTo = new Admin.Components.QUAVORIXLabelControl();
            this.lblTimeFrom = new Admin.Components.QUAVORIXLabelControl();
            this.edTimeTo = new Admin.Components.DbTimeEdit();
            this.edTimeFrom = new Admin.Components.DbTimeEdit();
            this.cbVisibilityCriteria = new Admin.Components.DbSearchComboBox();
            this.lblVisibilityCriteria = new Admin.Components.QUAVORIXLabelControl();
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
            this.gbPricelevels.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbPricelevels)).BeginInit();
            this.gbShops.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbShops)).BeginInit();
            this.gbTills.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbTills)).BeginInit();
            this.gbOperators.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbOperators)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTimeTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTimeFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(336, 407);
            this.btnClose.Size = new System.Drawing.Size(96, 38);
            this.btnClose.TabIndex = 23;
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(64, 407);
            this.btnStart.Size = new System.Drawing.Size(96, 38);
            this.btnStart.TabIndex = 22;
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
            this.lblTitle.Size = new System.Drawing.Size(522, 37);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Turnover system";
            // 
            // gcPageOrientation
            // 
            this.gcPageOrientation.Location = new System.Drawing.Point(139, 354);
            this.gcPageOrientation.Visible = true;
            // 
            // lCustomReports
            // 
            this.lCustomReports.Appearance.Options.UseTextOptions = true;
            this.lCustomReports.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lCustomReports.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lCustomReports.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lCustomReports.Location = new System.Drawing.Point(16, 165);
            this.lCustomReports.Size = new System.Drawing.Size(98, 20);
            this.lCustomReports.Visible = true;
            // 
            // cbCustomReports
            // 
            this.cbCustomReports.Location = new System.Drawing.Point(120, 165);
            this.cbCustomReports.Size = new System.Drawing.Size(232, 20);
            this.cbCustomReports.Visible = true;
            // 
            // cbReportLanguage
            // 
            this.cbReportLanguage.Location = new System.Drawing.Point(414, 105);
            this.cbReportLanguage.Size = new System.Drawing.Size(96, 20);
            this.cbReportLanguage.Visible = true;
            // 
            // lblReportLanguage
            // 
            this.lblReportLanguage.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblReportLanguage.Appearance.Options.UseBackColor = true;
            this.lblReportLanguage.Appearance.Options.UseTextOptions = true;
            this.lblReportLanguage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblReportLanguage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblReportLanguage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblReportLanguage.Location = new System.Drawing.Point(360, 104);
            this.lblReportLanguage.Visible = true;
            // 
            // cbCurrency
            // 
            this.cbCurrency.Location = new System.Drawing.Point(414, 136);
            this.cbCurrency.Visible = true;
            // 
            // lblCurrency
            // 
            this.lblCurrency.Appearance.Options.UseTextOptions = true;
            this.lblCurrency.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCurrency.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblCurrency.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCurrency.Location = new System.Drawing.Point(360, 139);
            this.lblCurrency.Visible = true;
            // 
            // edDateFrom
            // 
            this.edDateFrom.DbController = null;
            this.edDateFrom.DbFieldName = null;
            this.edDateFrom.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateFrom.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateFrom.Location = new System.Drawing.Point(120, 45);
            this.edDateFrom.Name = "edDateFrom";
            this.edDateFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edDateFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edDateFrom.Properties.Mask.BeepOnError = true;
            this.edDateFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edDateFrom.Properties.NullDate = "";
            this.edDateFrom.Size = new System.Drawing.Size(96, 20);
            this.edDateFrom.TabIndex = 2;
            // 
            // edDateTo
            // 
            this.edDateTo.DbController = null;
            this.edDateTo.DbFieldName = null;
            this.edDateTo.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateTo.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateTo.Location = new System.Drawing.Point(120, 71);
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
            this.dbReportParameterSaver.Location = new System.Drawing.Point(120, 105);
            this.dbReportParameterSaver.Name = "dbReportParameterSaver";
            this.dbReportParameterSaver.SelectedIndex = -1;
            this.dbReportParameterSaver.Size = new System.Drawing.Size(232, 20);
            this.dbReportParameterSaver.TabIndex = 10;
            // 
            // lblDateFrom
            // 
            this.lblDateFrom.Appearance.Options.UseTextOptions = true;
            this.lblDateFrom.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDateFrom.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDateFrom.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDateFrom.Location = new System.Drawing.Point(16, 45);
            this.lblDateFrom.Name = "lblDateFrom";
            this.lblDateFrom.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDateFrom.Size = new System.Drawing.Size(96, 17);
            this.lblDateFrom.TabIndex = 1;
            this.lblDateFrom.Text = "Date from";
            this.lblDateFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDateTo
            // 
            this.lblDateTo.Appearance.Options.UseTextOptions = true;
            this.lblDateTo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDateTo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDateTo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDateTo.Location = new System.Drawing.Point(16, 71);
            this.lblDateTo.Name = "lblDateTo";
            this.lblDateTo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDateTo.Size = new System.Drawing.Size(96, 17);
            this.lblDateTo.TabIndex = 5;
            this.lblDateTo.Text = "Date to";
            this.lblDateTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblParametersSet
            // 
            this.lblParametersSet.Appearance.Options.UseTextOptions = true;
            this.lblParametersSet.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblParametersSet.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblParametersSet.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblParametersSet.Location = new System.Drawing.Point(16, 99);
            this.lblParametersSet.Name = "lblParametersSet";
            this.lblParametersSet.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblParametersSet.Size = new System.Drawing.Size(88, 26);
            this.lblParametersSet.TabIndex = 9;
            this.lblParametersSet.Text = "Parameters set";
            this.lblParametersSet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbPricelevels
            // 
            this.gbPricelevels.Controls.Add(this.clbPricelevels);
            this.gbPricelevels.Location = new System.Drawing.Point(262, 271);
            this.gbPricelevels.Name = "gbPricelevels";
            this.gbPricelevels.Size = new System.Drawing.Size(248, 77);
            this.gbPricelevels.TabIndex = 16;
            this.gbPricelevels.TabStop = false;
            this.gbPricelevels.Text = "Pricelevels";
            // 
            // clbPricelevels
            // 
            this.clbPricelevels.CheckOnClick = true;
            this.clbPricelevels.ListFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
        "FROM pricelevels",
        "ORDER BY code"};
            this.clbPricelevels.Location = new System.Drawing.Point(8, 17);
            this.clbPricelevels.Name = "clbPricelevels";
            this.clbPricelevels.NullDescription = null;
            this.clbPricelevels.SearchMinNumChars = 0;
            this.clbPricelevels.SearchText = "";
            this.clbPricelevels.SelectedIndex = -1;
            this.clbPricelevels.Size = new System.Drawing.Size(232, 52);
            this.clbPricelevels.TabIndex = 0;
            // 
            // gbShops
            // 
            this.gbShops.Controls.Add(this.clbShops);
            this.gbShops.Location = new System.Drawing.Point(14, 193);
            this.gbShops.Name = "gbShops";
            this.gbShops.Size = new System.Drawing.Size(248, 78);
            this.gbShops.TabIndex = 13;
            this.gbShops.TabStop = false;
            this.gbShops.Text = "Shops";
            // 
            // clbShops
            // 
            this.clbShops.AlphanumericSort = true;
            this.clbShops.CheckOnClick = true;
            this.clbShops.ListFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
        "FROM shops",
        "!!ShopsFilter"};
            this.clbShops.Location = new System.Drawing.Point(8, 17);
            this.clbShops.Name = "clbShops";
            this.clbShops.NullDescription = null;
            this.clbShops.SearchMinNumChars = 0;
            this.clbShops.SearchText = "";
            this.clbShops.SelectedIndex = -1;
            this.clbShops.Size = new System.Drawing.Size(232, 52);
            this.clbShops.TabIndex = 0;
            // 
            // gbTills
            // 
            this.gbTills.Controls.Add(this.clbTills);
            this.gbTills.Location = new System.Drawing.Point(262, 193);
            this.gbTills.Name = "gbTills";
            this.gbTills.Size = new System.Drawing.Size(248, 78);
            this.gbTills.TabIndex = 14;
            this.gbTills.TabStop = false;
            this.gbTills.Text = "Tills";
            // 
            // clbTills
            // 
            this.clbTills.AlphanumericSort = true;
            this.clbTills.CheckOnClick = true;
            this.clbTills.ListFillSql = new string[] {
        "SELECT tills.id,CAST(tills.code AS VARCHAR(30))||\' \'||tills.description",
        "FROM tills, shops ",
        "WHERE shops.id=tills.shop_id ",
        "!!ShopsFilter"};
            this.clbTills.Location = new System.Drawing.Point(8, 17);
            this.clbTills.Name = "clbTills";
            this.clbTills.NullDescription = null;
            this.clbTills.SearchMinNumChars = 0;
            this.clbTills.SearchText = "";
            this.clbTills.SelectedIndex = -1;
            this.clbTills.Size = new System.Drawing.Size(232, 52);
            this.clbTills.TabIndex = 0;
            // 
            // gbOperators
            // 
            this.gbOperators.Controls.Add(this.clbOperators);
            this.gbOperators.Location = new System.Drawing.Point(14, 271);
            this.gbOperators.Name = "gbOperators";
            this.gbOperators.Size = new System.Drawing.Size(248, 77);
            this.gbOperators.TabIndex = 15;
            this.gbOperators.TabStop = false;
            this.gbOperators.Text = "Operators";
            // 
            // clbOperators
            // 
            this.clbOperators.CheckOnClick = true;
            this.clbOperators.ListFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
        "FROM operators",
        "!!VisibilityChildFilter",
        "ORDER BY code"};
            this.clbOperators.Location = new System.Drawing.Point(8, 17);
            this.clbOperators.Name = "clbOperators";
            this.clbOperators.NullDescription = null;
            this.clbOperators.SearchMinNumChars = 0;
            this.clbOperators.SearchText = "";
            this.clbOperators.SelectedIndex = -1;
            this.clbOperators.Size = new System.Drawing.Size(232, 52);
            this.clbOperators.TabIndex = 0;
            // 
            // lblTimeTo
            // 
            this.lblTimeTo.Appearance.Options.UseTextOptions = true;
            this.lblTimeTo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTimeTo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTimeTo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTimeTo.Location = new System.Drawing.Point(280, 71);
            this.lblTimeTo.Name = "lblTimeTo";
            this.lblTimeTo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTimeTo.Size = new System.Drawing.Size(72, 17);
            this.lblTimeTo.TabIndex = 7;
            this.lblTimeTo.Text = "Time to";
            this.lblTimeTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTimeFrom
            // 
            this.lblTimeFrom.Appearance.Options.UseTextOptions = true;
            this.lblTimeFrom.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTimeFrom.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTimeFrom.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTimeFrom.Location = new System.Drawing.Point(280, 45);
            this.lblTimeFrom.Name = "lblTimeFrom";
            this.lblTimeFrom.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTimeFrom.Size = new System.Drawing.Size(64, 17);
            this.lblTimeFrom.TabIndex = 3;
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
            this.edTimeTo.Location = new System.Drawing.Point(360, 71);
            this.edTimeTo.Name = "edTimeTo";
            this.edTimeTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edTimeTo.Properties.Mask.EditMask = "HH:mm";
            this.edTimeTo.Size = new System.Drawing.Size(64, 20);
            this.edTimeTo.TabIndex = 8;
            // 
            // edTimeFrom
            // 
            this.edTimeFrom.DbController = null;
            this.edTimeFrom.DbFieldName = null;
            this.edTimeFrom.DbValue = 0;
            this.edTimeFrom.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edTimeFrom.Location = new System.Drawing.Point(360, 45);
            this.edTimeFrom.Name = "edTimeFrom";
            this.edTimeFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edTimeFrom.Properties.Mask.EditMask = "HH:mm";
            this.edTimeFrom.Size = new System.Drawing.Size(64, 20);
            this.edTimeFrom.TabIndex = 4;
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
            this.cbVisibilityCriteria.Location = new System.Drawing.Point(120, 136);
            this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
            this.cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbVisibilityCriteria.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbVisibilityCriteria.SearchMode = DbSearchMode.Like;
            this.cbVisibilityCriteria.Size = new System.Drawing.Size(232, 20);
            this.cbVisibilityCriteria.TabIndex = 12;
            this.cbVisibilityCriteria.ToOpenFormName = null;
            this.cbVisibilityCriteria.EditValueChanged += new System.EventHandler(this.cbVisibilityCriteria_EditValueChanged);
            // 
            // lblVisibilityCriteria
            // 
            this.lblVisibilityCriteria.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblVisibilityCriteria.Appearance.Options.UseBackColor = true;
            this.lblVisibilityCriteria.Appearance.Options.UseTextOptions = true;
            this.lblVisibilityCriteria.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblVisibilityCriteria.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblVisibilityCriteria.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblVisibilityCriteria.Location = new System.Drawing.Point(16, 131);
            this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
            this.lblVisibilityCriteria.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblVisibilityCriteria.Size = new System.Drawing.Size(96, 29);
            this.lblVisibilityCriteria.TabIndex = 11;
            this.lblVisibilityCriteria.Text = "Visibility criteria";
            this.lblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // MicrosUmsatzberichtForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(522, 455);
            this.Controls.Add(this.cbVisibilityCriteria);
            this.Controls.Add(this.lblVisibilityCriteria);
            this.Controls.Add(this.gbPricelevels);
            this.Controls.Add(this.gbShops);
            this.Controls.Add(this.gbTills);
            this.Controls.Add(this.gbOperators);
            this.Controls.Add(this.lblTimeTo);
            this.Controls.Add(this.lblTimeFrom);
            this.Controls.Add(this.edTimeTo);
            this.Controls.Add(this.edTimeFrom);
            this.Controls.Add(this.lblParametersSet);
            this.Controls.Add(this.lblDateTo);
            this.Controls.Add(this.lblDateFrom);
            this.Controls.Add(this.dbReportParameterSaver);
            this.Controls.Add(this.edDateTo);
            this.Controls.Add(this.edDateFrom);
            this.MenuText = "Turnover system";
            this.Name = "MicrosUmsatzberichtForm";
            this.ReportName = "Turnover system";
            this.Text = "Turnover system";
            this.Load += new System.EventHandler(this.BestWorstCustomer_Load);
            this.Shown += new System.EventHandler(this.BestWorstCustomer_Shown);
            this.Controls.SetChildIndex(this.cbCustomReports, 0);
            this.Controls.SetChildIndex(this.lCustomReports, 0);
            this.Controls.SetChildIndex(this.cbCurrency, 0);
            this.Controls.SetChildIndex(this.lblCurrency, 0);
            this.Controls.SetChildIndex(this.lblReportLanguage, 0);
            this.Controls.SetChildIndex(this.cbReportLanguage, 0);
            this.Controls.SetChildIndex(this.gcPageOrientation, 0);
            this.Controls.SetChildIndex(this.edDateFrom, 0);
            this.Controls.SetChildIndex(this.edDateTo, 0);
            this.Controls.SetChildIndex(this.dbReportParameterSaver, 0);
            this.Controls.SetChildIndex(this.lblDateFrom, 0);
            this.Controls.SetChildIndex(this.lblDateTo, 0);
            this.Controls.SetChildIndex(this.lblParametersSet, 0);
            this.Controls.SetChildIndex(this.btnStart, 0);
            this.Controls.SetChildIndex(this.btnClose, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.edTimeFrom, 0);
            this.Controls.SetChildIndex(this.edTimeTo, 0);
            this.Controls.SetChildIndex(this.lblTimeFrom, 0);
            this.Controls.SetChildIndex(this.lblTimeTo, 0);
            this.Controls.SetChildIndex(this.gbOperators, 0);
            this.Controls.SetChildIndex(this.gbTills, 0);
            this.Controls.SetChildIndex(this.gbShops, 0);
            this.Controls.SetChildIndex(this.gbPricelevels, 0);
            this.Controls.SetChildIndex(this.lblVisibilityCriteria, 0);
            this.Controls.SetChildIndex(this.cbVisibilityCriteria, 0);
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
            this.gbPricelevels.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbPricelevels)).EndInit();
            this.gbShops.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbShops)).EndInit();
            this.gbTills.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbTills)).EndInit();
            this.gbOperators.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbOperators)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTimeTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTimeFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Wired to the form's Load event in InitializeComponent. It replaces the fixed DateTime
        /// values that InitializeComponent gives both date editors.
        /// </summary>
        private void BestWorstCustomer_Load(object sender, System.EventArgs e)
        {
            // Sets the default range from the first of the current month through today. For
            // example, on the 17th, 17-1 = 16 days are subtracted.
            edDateFrom.DbValue = DateTime.Now.Date.AddDays(-(DateTime.Now.Date).Day + 1);
            // Only the date part is used, so the end bound of BETWEEN is today with no time of
            // day.
            edDateTo.DbValue = DateTime.Now.Date;
            // Registers the shop, till and visibility controls with the currency filter. This runs
            // during Load, before Shown sets the visibility criteria.
            RegisterCurrencyFilterControls(clbShops, clbTills, cbVisibilityCriteria);
        }


        /// <summary>
        /// Sums the sale lines of non-deleted, non-causal, counted transactions in the date and
        /// time window, split by article_type: 1 counts as net turnover, 3 as in-drawer
        /// no-turnover, 2 as no-drawer no-turnover. Each line amount is price plus discount plus
        /// promotion discount, with a null discount counting as zero. The average and turnover
        /// columns are returned as null: TurnoverDataSet computes them from the other figures.
        /// </summary>
        private string CreateTurnoverQuery()
        {
            // Money columns are wrapped in €[...] markers and left in the SQL text for
            // ApplyChangeRatio at the end. COUNT(distinct t.id) counts each transaction once,
            // although the join with trans_articles yields one row per line. For example, a
            // receipt with three lines adds 1 to TransactionsCount but three amounts to the sums.
            string query =
                "SELECT COUNT(distinct(t.id)) AS TransactionsCount," +
                "SUM (CASE WHEN a.article_type = 1 THEN " +
                "  €[ta.price] + COALESCE(€[ta.discount],0) + COALESCE(€[ta.promotion_discount],0) ELSE 0 END) AS NettoAmount, " +
                "SUM (CASE WHEN a.article_type = 3 THEN " +
                "  €[ta.price] + COALESCE(€[ta.discount],0) + COALESCE(€[ta.promotion_discount],0) ELSE 0 END) AS InDrawerNoTurnover, " +
                "SUM (CASE WHEN a.article_type = 2 THEN " +
                "  €[ta.price] + COALESCE(€[ta.discount],0) + COALESCE(€[ta.promotion_discount],0) ELSE 0 END) AS NoDrawerNoTurnover, " +
                "SUM(COALESCE(€[ta.discount],0) + COALESCE(€[ta.promotion_discount],0)) AS Discounts, " +
                "null AveragePerTransaction, " +
                "null Turnover " +
                "FROM trans_articles ta, transactions t " +
                "LEFT JOIN transaction_causals tcau ON tcau.id = t.transaction_causal_id, " +
                "articles a, " +
                "shops " +
                "WHERE t.id = ta.transaction_id " +
                "AND a.id = ta.article_id " +
                "AND t.delete_operator_id IS NULL " +
                "AND ta.causal_operator_id IS NULL " +
                "AND ta.delete_operator_id IS NULL " +
                "AND COALESCE(tcau.in_statistics,1) = 1 " +

                "AND t.bookkeeping_date BETWEEN " + SqlHelper.ToChar(edDateFrom.DbValue) + " AND " + SqlHelper.ToChar(edDateTo.DbValue) +
                "AND shops.id=t.shop_id !!ShopsFilter " +

                VisibilityAnalyser.GetShopIDMacroFromVisibility(GetVisibilityCriteriaId().ToString()) +             // viene utilizzato per confrontare il SHOP_ID della transazione con i suoi eventuali figli rappresentati nella tabella VISIBILITY_CHILDS
                SqlHelper.GetIdListSqlFilter("t.shop_id", clbShops.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("t.till_id", clbTills.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("t.operator_id", clbOperators.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("t.pricelevel_id", clbPricelevels.GetSelectedItemsIDs());
                // Convert.ToInt32 throws for a DBNull value, so both time editors must hold a
                // value when the query is built.
                int fromMin = Convert.ToInt32(edTimeFrom.DbValue);
                int toMin = Convert.ToInt32(edTimeTo.DbValue);
            // Minutes of the day run from 0 to 1439; edTimeTo defaults to 1439. When to is after
            // from, the window lies within one day, e.g. 480..1020 keeps 08:00 to 17:00.
            if (toMin > fromMin)
            {
            // Both bounds are inclusive. With from 480 and to 1020, a row at minute 1020 (17:00)
            // is kept and one at 1021 is not. The trailing space lets the next appended text
            // follow directly.
            query = query + string.Format("AND (DATE_MINUTES(t.trans_date) >={0} AND DATE_MINUTES(t.trans_date) <={1}) ", fromMin, toMin) ;

            }
            else
            {
                // When to is not after from, the window wraps past midnight and the two bounds are
                // joined with OR. For example, from 1320 and to 120 keeps 22:00 to 23:59 and 00:00
                // to 02:00. Equal bounds also take this branch.
                if (fromMin >= 0)
                {
                    // The opening parenthesis is added here and closed only by the OR clause
                    // below, so both conditions must hold for the SQL to be balanced. The appended
                    // text carries no trailing space before "OR".
                    query = query + "AND (DATE_MINUTES(t.trans_date)>=" + fromMin;
                }
                // For any minute value from 0 to 1439 both guards pass, so the opening clause and
                // the OR clause are appended together.
                if (toMin <= 1439)
                {
                    query = query + "OR DATE_MINUTES(t.trans_date)<=" + toMin + ")";
                }

            }
            // Runs last, so the currency conversion of the €[...] amount markers covers every
            // clause appended above, with "t" as the transactions alias.
            return ApplyChangeRatio(query, "t");
        }

        /// <summary>
        /// Unlike the turnover query, deleted transactions and deleted lines are not excluded here.
        /// Each column decides for itself with its own CASE whether deleted rows count. Articles
        /// with measure_unit_id 1 count by qty_weight, all others count as 1 per line.
        /// </summary>
        private string CreateDeletionsQuery()
        {
            // Returns one row of aggregates. CASE without ELSE yields NULL for rows that do not
            // match, and SUM skips those, so a column with no matching rows comes back NULL rather
            // than 0. StornoTransactionsCount counts distinct transactions that have a
            // transaction_links row through the LEFT JOIN and does not leave out deleted ones,
            // while StornoTransactionsAmount does. The two Cancelled columns are returned as null.
            string query =
                "SELECT " +
                "SUM(CASE WHEN ac.causal_type = 2 AND t.delete_operator_id IS NULL " +
                "         AND ta.delete_operator_id IS NULL THEN " +
                " (CASE WHEN a.measure_unit_id = 1 THEN ta.qty_weight ELSE 1 END) END) DiscardedArticlesCount, " +
                "SUM(CASE WHEN ac.causal_type = 2 AND t.delete_operator_id IS NULL " +
                "         AND ta.delete_operator_id IS NULL THEN " +
                " (€[ta.price]" +
                "+ COALESCE(€[ta.discount],0) + COALESCE(€[ta.promotion_discount],0)) END) DiscardedArticlesAmount, " +

                "SUM(CASE WHEN ac.causal_type = 1 AND t.delete_operator_id IS NULL " +
                "         AND ta.delete_operator_id IS NULL THEN (CASE WHEN a.measure_unit_id = 1 THEN ta.qty_weight ELSE 1 END) END) OfferedArticlesCount, " +
                "SUM(CASE WHEN ac.causal_type = 1 AND t.delete_operator_id IS NULL " +
                "         AND ta.delete_operator_id IS NULL THEN (€[ta.price]" +
                "+ COALESCE(€[ta.discount],0) + COALESCE(€[ta.promotion_discount],0)) END) OfferedArticlesAmount, " +

                "COUNT(DISTINCT(CASE WHEN t.delete_operator_id IS NOT NULL THEN t.id END)) DeletedTransactionsCount, " +
                "SUM(CASE WHEN t.delete_operator_id IS NOT NULL THEN " +
                " (€[ta.price]" +
                "+ COALESCE(€[ta.discount],0) + COALESCE(€[ta.promotion_discount],0)) END) DeletedTransactionsAmount, " +

                "COUNT(distinct(tl.transaction_id)) StornoTransactionsCount, " +
                "SUM(CASE WHEN tl.transaction_id is not null AND ta.delete_operator_id IS NULL " +
                "         AND t.delete_operator_id IS NULL THEN (€[ta.price]" +
                "+ COALESCE(€[ta.discount],0) + COALESCE(€[ta.promotion_discount],0)) END) StornoTransactionsAmount, " +

                "SUM(CASE WHEN ta.delete_operator_id IS NOT NULL THEN " +
                " (CASE WHEN a.measure_unit_id = 1 THEN ta.qty_weight ELSE 1 END) END) DeletedArticlesCount, " +
                "SUM(CASE WHEN ta.delete_operator_id IS NOT NULL THEN " +
                " ((€[ta.price]" +
                "+ COALESCE(€[ta.discount],0) + COALESCE(€[ta.promotion_discount],0))) END) DeletedArticlesAmount, " +
                "null CancelledTransactionsCount, " +
                "null CancelledTransactionsAmount " +
                "FROM transactions t " +
                "LEFT JOIN transaction_causals tcau ON tcau.id =t.transaction_causal_id " +
                "LEFT JOIN transaction_links tl ON t.id =tl.transaction_id, " +
                "articles a, trans_articles ta " +
                "LEFT JOIN article_causals ac ON (ta.causal_id = ac.id), " +
                "shops " +
                "WHERE t.id = ta.transaction_id AND ta.article_id = a.id " +
                "AND COALESCE(tcau.in_statistics,1) = 1 " +

                "AND t.bookkeeping_date BETWEEN " + SqlHelper.ToChar(edDateFrom.DbValue) + " AND " + SqlHelper.ToChar(edDateTo.DbValue) +
                " AND shops.id=t.shop_id " +
                "!!ShopsFilter" +

                VisibilityAnalyser.GetShopIDMacroFromVisibility(GetVisibilityCriteriaId().ToString()) +           // viene utilizzato per confrontare il SHOP_ID della transazione con i suoi eventuali figli rappresentati nella tabella VISIBILITY_CHILDS
                SqlHelper.GetIdListSqlFilter("t.shop_id", clbShops.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("t.till_id", clbTills.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("t.operator_id", clbOperators.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("t.pricelevel_id", clbPricelevels.GetSelectedItemsIDs());
                int fromMin = Convert.ToInt32(edTimeFrom.DbValue);
                int toMin = Convert.ToInt32(edTimeTo.DbValue);
            // This is the same time window as in CreateTurnoverQuery. Every builder carries its
            // own copy of this block, so a change to the window logic has to be made in each one
            // to keep the report's sections in step.
            if (toMin > fromMin)
            {
            query = query + string.Format("AND (DATE_MINUTES(t.trans_date) >={0} AND DATE_MINUTES(t.trans_date) <={1}) ", fromMin, toMin) ;

            }
            else
            {
                if (fromMin >= 0)
                {
                    query = query + "AND (DATE_MINUTES(t.trans_date)>=" + fromMin;
                }
                if (toMin <= 1439)
                {
                    query = query + "OR DATE_MINUTES(t.trans_date)<=" + toMin + ")";
                }

            }
            // Passed through ApplyChangeRatio with the alias t, the same as the turnover query.
            return ApplyChangeRatio(query, "t");
        }


        /// <summary>
        /// Only transactions with a trans_tables row are counted, one row per table entry. FakeKey
        /// is a constant 1 so these closed-table figures can be matched with the open-table row
        /// from CreateOpenTablesQuery, which fills the same table.
        /// </summary>
        private string CreateTablesQuery()
        {
            // The inner join with trans_tables yields one row per table entry. A transaction with
            // two trans_tables rows therefore adds its guests_num and total_amount twice and
            // counts as two closed tables. The null Open columns are filled by the second query
            // into the same table.
            string query =
                "SELECT" +
                " SUM(t.guests_num) AS GuestsCount," +
                " COUNT(t.id) ClosedTablesCount," +
                " SUM(€[t.total_amount]) ClosedTablesAmount," +
                " null OpenTablesCount," +
                " null OpenTablesAmount," +
                " null AveragePerGuest," +
                " null AveragePerTable," +
                " 1 FakeKey " +
                " FROM transactions t " +
                " LEFT JOIN transaction_causals tcau ON tcau.id =t.transaction_causal_id " +
                " , trans_tables tt, shops WHERE t.id = tt.transaction_id AND t.delete_operator_id IS NULL" +
                " AND COALESCE(tcau.in_statistics,1) = 1 " +

                "AND t.bookkeeping_date BETWEEN " + SqlHelper.ToChar(edDateFrom.DbValue) + " AND " + SqlHelper.ToChar(edDateTo.DbValue) +
                "AND shops.id=t.shop_id " +
                "!!ShopsFilter " +

                VisibilityAnalyser.GetShopIDMacroFromVisibility(GetVisibilityCriteriaId().ToString()) +             // viene utilizzato per confrontare il SHOP_ID della transazione con i suoi eventuali figli rappresentati nella tabella VISIBILITY_CHILDS
                SqlHelper.GetIdListSqlFilter("t.shop_id", clbShops.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("t.till_id", clbTills.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("t.operator_id", clbOperators.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("t.pricelevel_id", clbPricelevels.GetSelectedItemsIDs());
                int fromMin = Convert.ToInt32(edTimeFrom.DbValue);
                int toMin = Convert.ToInt32(edTimeTo.DbValue);
            // Same inclusive or wrap-around minute window as the other builders, applied to
            // t.trans_date.
            if (toMin > fromMin)
            {
            query = query + string.Format("AND (DATE_MINUTES(t.trans_date) >={0} AND DATE_MINUTES(t.trans_date) <={1}) ", fromMin, toMin) ;

            }
            else
            {
                if (fromMin >= 0)
                {
                    query = query + "AND (DATE_MINUTES(t.trans_date)>=" + fromMin;
                }
                if (toMin <= 1439)
                {
                    query = query + "OR DATE_MINUTES(t.trans_date)<=" + toMin + ")";
                }

            }
            // Only the transaction-based table figures get the ApplyChangeRatio step.
            return ApplyChangeRatio(query, "t");
        }

        /// <summary>
        /// Open tables are read from su_tables, with no date, time, operator or price level filter.
        /// The shop and till filters apply only through the halls assigned to the tills.
        /// su_tables.subtotal is summed without €[...], and ApplyChangeRatio is not applied to this
        /// query.
        /// </summary>
        private string CreateOpenTablesQuery()
        {
            // Each su_tables row counts once. EXISTS keeps a table if at least one till assigned
            // to its hall passes the shop, till and visibility filters, so a hall linked to
            // several tills does not count its tables more than once. Without a date filter, it
            // counts every su_tables row that passes the hall filter.
            string query =
                "SELECT" +
                " null ClosedTablesCount," +
                " null ClosedTablesAmount," +
                " COUNT(st.guid) OpenTablesCount," +
                " SUM(st.subtotal) OpenTablesAmount," +
                " 1 FakeKey " +
                " FROM su_tables st, restaurant_tables rt, restaurant_halls rh " +
                " WHERE st.table_id = rt.id AND rt.hall_id = rh.id AND EXISTS " +
                " (SELECT 1 FROM till_halls th, tills t, shops "+
                "             WHERE th.hall_id = rh.id " +
                "             AND th.till_id = t.id " +
                "             AND t.shop_id = shops.id " +
                "             !!ShopsFilter " +

                VisibilityAnalyser.GetShopIDMacroFromVisibility(GetVisibilityCriteriaId().ToString()) +
                SqlHelper.GetIdListSqlFilter("t.shop_id", clbShops.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("t.id", clbTills.GetSelectedItemsIDs()) +
                ") ";
            // Returned unchanged. There are no €[...] markers in this text, and it skips the
            // ApplyChangeRatio step that the other builders run.
            return query;
        }

        /// <summary>
        /// Groups by currency description, largest converted amount first, so that Reduce later
        /// keeps the top four and folds the rest.
        /// </summary>
        private string CreateCurrenciesQuery()
        {
            // currency_amount is summed as stored, while amount goes through €[...]. c.description
            // is the grouping key, so two currencies that share a description merge into one row.
            string query =
                "select 1 FakeKey,c.description CurrencyDescription, count(*) CurrencyCount, sum(tp.currency_amount) CurrencyAmount,"+
                " sum(€[tp.amount]) ConvertedAmount" +

                " from trans_payments tp, currencies c, transactions t" +
                " LEFT JOIN transaction_causals tcau ON tcau.id =t.transaction_causal_id, shops"+
                " WHERE t.id = tp.transaction_id AND t.delete_operator_id IS NULL" +
                " AND c.id = tp.currency_id AND COALESCE(tcau.in_statistics,1) = 1 " +

                "AND t.bookkeeping_date BETWEEN " + SqlHelper.ToChar(edDateFrom.DbValue) + " AND " + SqlHelper.ToChar(edDateTo.DbValue) +
                "AND shops.id=t.shop_id " +
                "!!ShopsFilter " +

                VisibilityAnalyser.GetShopIDMacroFromVisibility(GetVisibilityCriteriaId().ToString()) +             // viene utilizzato per confrontare il SHOP_ID della transazione con i suoi eventuali figli rappresentati nella tabella VISIBILITY_CHILDS
                SqlHelper.GetIdListSqlFilter("t.shop_id", clbShops.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("t.till_id", clbTills.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("t.operator_id", clbOperators.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("t.pricelevel_id", clbPricelevels.GetSelectedItemsIDs());
                int fromMin = Convert.ToInt32(edTimeFrom.DbValue);
                int toMin = Convert.ToInt32(edTimeTo.DbValue);
            // Same minute window as the other builders. The GROUP BY appended below follows
            // directly after whatever this block appends.
            if (toMin > fromMin)
            {
            query = query + string.Format("AND (DATE_MINUTES(t.trans_date) >={0} AND DATE_MINUTES(t.trans_date) <={1}) ", fromMin, toMin) ;

            }
            else
            {
                if (fromMin >= 0)
                {
                    query = query + "AND (DATE_MINUTES(t.trans_date)>=" + fromMin;
                }
                if (toMin <= 1439)
                {
                    query = query + "OR DATE_MINUTES(t.trans_date)<=" + toMin + ")";
                }

            }
            // GROUP BY is appended after the time filter, so the filter must end with a closing
            // parenthesis or a space before it.
            query+="group by c.description ";
            // Largest converted amount first, with count as the tie-break, so Reduce keeps the
            // four biggest currencies.
            query+="order by ConvertedAmount desc, CurrencyCount desc";
            // Runs after GROUP BY and ORDER BY are appended, so the €[...] marker inside the SUM
            // is handled along with the rest.
            return ApplyChangeRatio(query, "t");
        }

        /// <summary>
        /// Groups card payments by credit card description. Only payments whose credit_card_id
        /// joins a credit_cards row are counted, because the join is an inner one. Results are
        /// ordered for Reduce to keep twelve rows.
        /// </summary>
        private string CreateCreditCardsQuery()
        {
            // FakeKey is the constant 1 that the other single-table builders also return. count(*)
            // counts payment rows, not transactions, so a receipt paid with two card slips adds 2.
            string query =
                "select 1 FakeKey, cc.description CreditCardDescription, count(*) CreditCardCount, sum(€[tp.amount]) CreditCardAmount" +
                " from trans_payments tp, credit_cards cc, transactions t" +
                " LEFT JOIN transaction_causals tcau ON tcau.id =t.transaction_causal_id, shops"+
                " WHERE t.id = tp.transaction_id AND cc.id = tp.credit_card_id AND t.delete_operator_id IS NULL" +
                " AND COALESCE(tcau.in_statistics,1) = 1 " +

                "AND t.bookkeeping_date BETWEEN " + SqlHelper.ToChar(edDateFrom.DbValue) + " AND " + SqlHelper.ToChar(edDateTo.DbValue) +
                "AND shops.id=t.shop_id " +
                "!!ShopsFilter " +

                VisibilityAnalyser.GetShopIDMacroFromVisibility(GetVisibilityCriteriaId().ToString()) +             // viene utilizzato per confrontare il SHOP_ID della transazione con i suoi eventuali figli rappresentati nella tabella VISIBILITY_CHILDS
                SqlHelper.GetIdListSqlFilter("t.shop_id", clbShops.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("t.till_id", clbTills.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("t.operator_id", clbOperators.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("t.pricelevel_id", clbPricelevels.GetSelectedItemsIDs());
                int fromMin = Convert.ToInt32(edTimeFrom.DbValue);
                int toMin = Convert.ToInt32(edTimeTo.DbValue);
            // Same minute window as the other builders.
            if (toMin > fromMin)
            {
            query = query + string.Format("AND (DATE_MINUTES(t.trans_date) >={0} AND DATE_MINUTES(t.trans_date) <={1}) ", fromMin, toMin) ;

            }
            else
            {
                if (fromMin >= 0)
                {
                    query = query + "AND (DATE_MINUTES(t.trans_date)>=" + fromMin;
                }
                if (toMin <= 1439)
                {
                    query = query + "OR DATE_MINUTES(t.trans_date)<=" + toMin + ")";
                }

            }
            // Cards with the same description end up in one row whatever their id.
            query+="group by cc.description ";
            // Descending, so Reduce keeps the twelve largest cards and folds the rest into the
            // twelfth row.
            query+="order by CreditCardAmount desc, CreditCardCount desc";
            return ApplyChangeRatio(query, "t");
        }

        /// <summary>
        /// Cash is payment_type 1 without a currency_id; type 1 with a currency_id is counted as
        /// currencies instead. The in-drawer no-turnover columns are set to 0 here and come from
        /// CreateInDrawerNoTurnoverQuery, which writes into the same table.
        /// </summary>
        private string CreatePaymentsQuery()
        {
            // Every column is a SUM of CASE ... ELSE 0, so a payment type with no rows gives 0
            // rather than null, as long as at least one payment matches. If no payment matches at
            // all, the aggregate row has nulls. Payment types 1, 2, 4, 5, 6 and 7 are split out
            // here, and rows of any other type join in but add to no column. The Total columns are
            // left null by the query.
            string query =
                "select 1 FakeKey, " +
                "SUM(CASE WHEN p.payment_type = 1 AND tp.currency_id is null THEN 1 ELSE 0 END) CashCount, " +
                "SUM(CASE WHEN p.payment_type = 1 AND tp.currency_id is null THEN €[tp.amount] ELSE 0 END) CashAmount, " +
                "SUM(CASE WHEN p.payment_type = 5 THEN 1 ELSE 0 END) ChequesCount, " +
                "SUM(CASE WHEN p.payment_type = 5 THEN €[tp.amount] ELSE 0 END) ChequesAmount, " +
                "0 InDrawerNoTurnoverCount, " +
                "0 InDrawerNoTurnoverAmount, " +
                "SUM(CASE WHEN p.payment_type = 1 AND tp.currency_id is not null THEN 1 ELSE 0 END) CurrenciesCount, "+
                "SUM(CASE WHEN p.payment_type = 1 AND tp.currency_id is not null THEN €[tp.amount] ELSE 0 END) CurrenciesAmount, " +

                "SUM(CASE WHEN p.payment_type = 4 THEN 1 ELSE 0 END) VouchersCount, " +
                "SUM(CASE WHEN p.payment_type = 4 THEN €[tp.amount] ELSE 0 END) VouchersAmount, " +

                "SUM(CASE WHEN p.payment_type = 2 THEN 1 ELSE 0 END) CardsCount, " +
                "SUM(CASE WHEN p.payment_type = 2 THEN €[tp.amount] ELSE 0 END) CardsAmount, " +

                "SUM(CASE WHEN p.payment_type = 6 THEN 1 ELSE 0 END) DebitorsCount, " +
                "SUM(CASE WHEN p.payment_type = 6 THEN €[tp.amount] ELSE 0 END) DebitorsAmount, " +

                "SUM(CASE WHEN p.payment_type = 7 THEN 1 ELSE 0 END) SubsidiesCount, " +
                "SUM(CASE WHEN p.payment_type = 7 THEN €[tp.amount] ELSE 0 END) SubsidiesAmount, " +

                "null TotalToDeposit, " +
                "null TotalOtherPayments, " +
                "null TotalCreditCards, " +
                "null TotalCurrencies, " +
                "null TotalPayments " +

                " FROM trans_payments tp, payments p, transactions t "+
                "LEFT JOIN transaction_causals tcau ON tcau.id =t.transaction_causal_id, shops "+

                "WHERE t.id = tp.transaction_id AND p.id = tp.payment_id " +
                "AND t.delete_operator_id IS NULL " +
                "AND COALESCE(tcau.in_statistics,1) = 1 " +

                "AND t.bookkeeping_date BETWEEN " + SqlHelper.ToChar(edDateFrom.DbValue) + " AND " + SqlHelper.ToChar(edDateTo.DbValue) +
                "AND shops.id=t.shop_id " +
                "!!ShopsFilter " +

                VisibilityAnalyser.GetShopIDMacroFromVisibility(GetVisibilityCriteriaId().ToString()) +             // viene utilizzato per confrontare il SHOP_ID della transazione con i suoi eventuali figli rappresentati nella tabella VISIBILITY_CHILDS
                SqlHelper.GetIdListSqlFilter("t.shop_id", clbShops.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("t.till_id", clbTills.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("t.operator_id", clbOperators.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("t.pricelevel_id", clbPricelevels.GetSelectedItemsIDs());
                int fromMin = Convert.ToInt32(edTimeFrom.DbValue);
                int toMin = Convert.ToInt32(edTimeTo.DbValue);
            // Same minute window as the other builders.
            if (toMin > fromMin)
            {
            query = query + string.Format("AND (DATE_MINUTES(t.trans_date) >={0} AND DATE_MINUTES(t.trans_date) <={1}) ", fromMin, toMin) ;

            }
            else
            {
                if (fromMin >= 0)
                {
                    query = query + "AND (DATE_MINUTES(t.trans_date)>=" + fromMin;
                }
                if (toMin <= 1439)
                {
                    query = query + "OR DATE_MINUTES(t.trans_date)<=" + toMin + ")";
                }

            }
            // Converts the €[tp.amount] markers in every payment column with the alias t.
            return ApplyChangeRatio(query, "t");
        }

        /// <summary>
        /// Measured articles (measure_unit_id 1) count by qty_weight, others count as 1 per line.
        /// </summary>
        private string CreateInDrawerNoTurnoverQuery()
        {
            // Its WHERE has the same article filters as CreateTurnoverQuery, so
            // InDrawerNoTurnoverAmount equals the turnover query's InDrawerNoTurnover for the same
            // parameters. The ta.delete_operator_id check inside the CASE is already enforced by
            // the WHERE. As a count example, two lines of a measured article with qty_weight 1.5
            // and 0.5 plus one line of a piece article give 1.5 + 0.5 + 1 = 3.
            string query =
                "select 1 FakeKey, " +
                "SUM (CASE WHEN a.article_type = 3 AND ta.delete_operator_id IS NULL THEN " +
                " (CASE WHEN a.measure_unit_id = 1 THEN ta.qty_weight ELSE 1 END) ELSE 0 END) AS InDrawerNoTurnoverCount, " +
                "SUM (CASE WHEN a.article_type = 3 AND ta.delete_operator_id IS NULL THEN " +
                " €[ta.price] + COALESCE(€[ta.discount],0) + COALESCE(€[ta.promotion_discount],0) ELSE 0 END) AS InDrawerNoTurnoverAmount " +
                "from trans_articles ta, articles a, transactions t" +
                " LEFT JOIN transaction_causals tcau ON tcau.id =t.transaction_causal_id, shops"+
                " WHERE t.id = ta.transaction_id AND a.id = ta.article_id" +
                " AND t.delete_operator_id IS NULL AND ta.causal_operator_id IS NULL" +
                " AND ta.delete_operator_id IS NULL" +
                " AND COALESCE(tcau.in_statistics,1) = 1 " +

                "AND t.bookkeeping_date BETWEEN " + SqlHelper.ToChar(edDateFrom.DbValue) + " AND " + SqlHelper.ToChar(edDateTo.DbValue) +
                "AND shops.id=t.shop_id " +
                "!!ShopsFilter " +

                VisibilityAnalyser.GetShopIDMacroFromVisibility(GetVisibilityCriteriaId().ToString()) +             // viene utilizzato per confrontare il SHOP_ID della transazione con i suoi eventuali figli rappresentati nella tabella VISIBILITY_CHILDS
                SqlHelper.GetIdListSqlFilter("t.shop_id", clbShops.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("t.till_id", clbTills.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("t.operator_id", clbOperators.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("t.pricelevel_id", clbPricelevels.GetSelectedItemsIDs());
                int fromMin = Convert.ToInt32(edTimeFrom.DbValue);
                int toMin = Convert.ToInt32(edTimeTo.DbValue);
            // Same minute window as the other builders.
            if (toMin > fromMin)
            {
            query = query + string.Format("AND (DATE_MINUTES(t.trans_date) >={0} AND DATE_MINUTES(t.trans_date) <={1}) ", fromMin, toMin) ;

            }
            else
            {
                if (fromMin >= 0)
                {
                    query = query + "AND (DATE_MINUTES(t.trans_date)>=" + fromMin;
                }
                if (toMin <= 1439)
                {
                    query = query + "OR DATE_MINUTES(t.trans_date)<=" + toMin + ")";
                }

            }
            // Converts the €[...] markers in the amount column with the alias t.
            return ApplyChangeRatio(query, "t");
        }
        
        /// <summary>
        /// Transaction discounts and promotions are merged with UNION into one list. Identical rows
        /// from the two sides collapse into one.
        /// </summary>
        private string CreateDiscountsQuery()
        {
            // count(*) counts trans_discounts rows. Because the grouping key is d.description,
            // discounts that share a description land in one row.
            string query =
                "select d.description DiscountDescription, count(*) DiscountCount, sum(€[td.amount]) DiscountAmount" +
                " FROM trans_discounts td, discounts d, transactions t"+
                " LEFT JOIN transaction_causals tcau ON tcau.id =t.transaction_causal_id, shops"+
                " WHERE t.id = td.transaction_id AND td.discount_id = d.id AND t.delete_operator_id IS NULL" +
                " AND COALESCE(tcau.in_statistics,1) = 1 " +

                "AND t.bookkeeping_date BETWEEN " + SqlHelper.ToChar(edDateFrom.DbValue) + " AND " + SqlHelper.ToChar(edDateTo.DbValue) +
                "AND shops.id=t.shop_id " +
                "!!ShopsFilter " +

                VisibilityAnalyser.GetShopIDMacroFromVisibility(GetVisibilityCriteriaId().ToString()) +            // viene utilizzato per confrontare il SHOP_ID della transazione con i suoi eventuali figli rappresentati nella tabella VISIBILITY_CHILDS
                SqlHelper.GetIdListSqlFilter("t.shop_id", clbShops.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("t.till_id", clbTills.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("t.operator_id", clbOperators.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("t.pricelevel_id", clbPricelevels.GetSelectedItemsIDs());
                // fromMin and toMin are declared once here and used again for the promotions half
                // below.
                int fromMin = Convert.ToInt32(edTimeFrom.DbValue);
                int toMin = Convert.ToInt32(edTimeTo.DbValue);
            if (toMin > fromMin)
            {
            query = query + string.Format("AND (DATE_MINUTES(t.trans_date) >={0} AND DATE_MINUTES(t.trans_date) <={1}) ", fromMin, toMin) ;

            }
            else
            {
                if (fromMin >= 0)
                {
                    query = query + "AND (DATE_MINUTES(t.trans_date)>=" + fromMin;
                }
                if (toMin <= 1439)
                {
                    query = query + "OR DATE_MINUTES(t.trans_date)<=" + toMin + ")";
                }

            }
            // Each half of the UNION needs its own GROUP BY before the UNION keyword. The single
            // ORDER BY at the end applies to the combined result.
            query+="group by d.description ";
            // Column names come from the first SELECT, so the second must keep the same number of
            // columns in the same order with compatible types.
            query+="UNION ";
            // Here tp is the alias of trans_promotions, whereas in the payment builders tp stands
            // for trans_payments.
            query+=
                "select p.description DiscountDescription, count(*) DiscountCount, sum(€[tp.amount]) DiscountAmount" +
                " FROM trans_promotions tp, promotions p, transactions t"+
                " LEFT JOIN transaction_causals tcau ON tcau.id =t.transaction_causal_id, shops"+
                " WHERE t.id = tp.transaction_id AND tp.promotion_id = p.id" +
                " AND t.delete_operator_id IS NULL" +
                " AND COALESCE(tcau.in_statistics,1) = 1 " +

                "AND t.bookkeeping_date BETWEEN " + SqlHelper.ToChar(edDateFrom.DbValue) + " AND " + SqlHelper.ToChar(edDateTo.DbValue) +
                "AND shops.id=t.shop_id " +
                "!!ShopsFilter " +

                VisibilityAnalyser.GetShopIDMacroFromVisibility(GetVisibilityCriteriaId().ToString()) +            // viene utilizzato per confrontare il SHOP_ID della transazione con i suoi eventuali figli rappresentati nella tabella VISIBILITY_CHILDS
                SqlHelper.GetIdListSqlFilter("t.shop_id", clbShops.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("t.till_id", clbTills.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("t.operator_id", clbOperators.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("t.pricelevel_id", clbPricelevels.GetSelectedItemsIDs());
            // Reuses fromMin and toMin from the first half, so the time window is the same on both
            // sides of the UNION.
            if (toMin > fromMin)
            {
                query = query + string.Format("AND (DATE_MINUTES(t.trans_date) >={0} AND DATE_MINUTES(t.trans_date) <={1}) ", fromMin, toMin) ;

            }
            else
            {
                if (fromMin >= 0)
                {
                    query = query + "AND (DATE_MINUTES(t.trans_date)>=" + fromMin;
                }
                if (toMin <= 1439)
                {
                    query = query + "OR DATE_MINUTES(t.trans_date)<=" + toMin + ")";
                }

            }
            // Groups the promotions half by promotion description, parallel to the discounts half.
            query+="group by p.description ";
            // Sorts ascending by amount. Since Reduce keeps the first twelve rows, which rows are
            // kept depends on the sign of the stored amounts.
            query+="ORDER BY DiscountAmount, DiscountCount ";
            // A single ApplyChangeRatio call covers the €[...] markers of both halves, since they
            // are one string by now.
            return ApplyChangeRatio(query, "t");
        }

        /// <summary>
        /// Lists net-turnover lines (article_type 1) per article group taken from a.group_a_id.
        /// Lines whose article has no group are collected under the translated "No group". Results
        /// are ordered largest amount first and later capped at ten by Reduce.
        /// </summary>
        private string CreateGroupsInTurnoverQuery()
        {
            // The "No group" label is translated into the report language and used both in SELECT
            // and in GROUP BY, so the two expressions must stay identical.
            string query =
                "SELECT COALESCE(g.description, " + SqlHelper.Quote(Trl.TL("No group", ReportLanguage)) + ") GroupDescription, count(*) GroupCount, " +
                "SUM (€[ta.price] + COALESCE(€[ta.discount],0) + COALESCE(€[ta.promotion_discount],0)) GroupAmount " +
                "FROM transactions t " +
                "INNER JOIN trans_articles ta ON ta.transaction_id = t.id " +
                "INNER JOIN articles a ON a.id = ta.article_id " +
                "LEFT JOIN groups g ON g.id = a.group_a_id " +
                "LEFT JOIN transaction_causals tcau ON tcau.id = t.transaction_causal_id " +
                "INNER JOIN shops ON shops.id = t.shop_id " +
                "WHERE t.delete_operator_id IS NULL " +
                "AND ta.causal_operator_id IS NULL " +
                "AND ta.delete_operator_id IS NULL " +
                "AND COALESCE(tcau.in_statistics,1) = 1 " +
                "AND a.article_type = 1 " +

                "AND t.bookkeeping_date BETWEEN " + SqlHelper.ToChar(edDateFrom.DbValue) + " AND " + SqlHelper.ToChar(edDateTo.DbValue) +
                "!!ShopsFilter " +

                VisibilityAnalyser.GetShopIDMacroFromVisibility(GetVisibilityCriteriaId().ToString()) +             // viene utilizzato per confrontare il SHOP_ID della transazione con i suoi eventuali figli rappresentati nella tabella VISIBILITY_CHILDS
                SqlHelper.GetIdListSqlFilter("t.shop_id", clbShops.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("t.till_id", clbTills.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("t.operator_id", clbOperators.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("t.pricelevel_id", clbPricelevels.GetSelectedItemsIDs());
                int fromMin = Convert.ToInt32(edTimeFrom.DbValue);
                int toMin = Convert.ToInt32(edTimeTo.DbValue);
            // Same minute window as the other builders.
            if (toMin > fromMin)
            {
            query = query + string.Format("AND (DATE_MINUTES(t.trans_date) >={0} AND DATE_MINUTES(t.trans_date) <={1}) ", fromMin, toMin) ;

            }
            else
            {
                if (fromMin >= 0)
                {
                    query = query + "AND (DATE_MINUTES(t.trans_date)>=" + fromMin;
                }
                if (toMin <= 1439)
                {
                    query = query + "OR DATE_MINUTES(t.trans_date)<=" + toMin + ")";
                }

            }
            // Must match the SELECT expression word for word, or the database rejects the
            // non-aggregated column.
            query += "GROUP BY COALESCE(g.description, " + SqlHelper.Quote(Trl.TL("No group", ReportLanguage)) + ") ";
            // Descending, so Reduce keeps the nine largest groups as they are and folds the rest
            // into the tenth row as "Other groups".
            query += "ORDER BY GroupAmount desc, GroupCount desc ";

            // Converts the €[...] markers in GroupAmount with the alias t.
            return ApplyChangeRatio(query, "t");
        }

        /// <summary>
        /// Covers article types 2 and 3, the two no-turnover kinds split out in
        /// CreateTurnoverQuery.
        /// </summary>
        private string CreateArticlesNotInTurnoverQuery()
        {
            // Grouped by article description, so different articles with one description share a
            // row. count(*) counts lines, not quantities, unlike the qty_weight counts in the
            // deletions and in-drawer queries.
            string query =
                "SELECT a.description ArticleDescription, count(*) ArticleCount, " +
                "SUM (€[ta.price] + COALESCE(€[ta.discount],0) + COALESCE(€[ta.promotion_discount],0)) ArticleAmount " +
                "FROM transactions t " +
                "INNER JOIN trans_articles ta ON ta.transaction_id = t.id " +
                "INNER JOIN articles a ON a.id = ta.article_id " +
                "LEFT JOIN transaction_causals tcau ON tcau.id = t.transaction_causal_id " +
                "INNER JOIN shops ON shops.id = t.shop_id " +
                "WHERE t.delete_operator_id IS NULL " +
                "AND ta.causal_operator_id IS NULL " +
                "AND ta.delete_operator_id IS NULL " +
                "AND COALESCE(tcau.in_statistics,1) = 1 " +
                "AND a.article_type IN (2, 3) " +

                "AND t.bookkeeping_date BETWEEN " + SqlHelper.ToChar(edDateFrom.DbValue) + " AND " + SqlHelper.ToChar(edDateTo.DbValue) +
                "!!ShopsFilter " +

                VisibilityAnalyser.GetShopIDMacroFromVisibility(GetVisibilityCriteriaId().ToString()) +            // viene utilizzato per confrontare il SHOP_ID della transazione con i suoi eventuali figli rappresentati nella tabella VISIBILITY_CHILDS
                SqlHelper.GetIdListSqlFilter("t.shop_id", clbShops.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("t.till_id", clbTills.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("t.operator_id", clbOperators.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("t.pricelevel_id", clbPricelevels.GetSelectedItemsIDs());
                int fromMin = Convert.ToInt32(edTimeFrom.DbValue);
                int toMin = Convert.ToInt32(edTimeTo.DbValue);
            // Same minute window as the other builders.
            if (toMin > fromMin)
            {
            query = query + string.Format("AND (DATE_MINUTES(t.trans_date) >={0} AND DATE_MINUTES(t.trans_date) <={1}) ", fromMin, toMin) ;

            }
            else
            {
                if (fromMin >= 0)
                {
                    query = query + "AND (DATE_MINUTES(t.trans_date)>=" + fromMin;
                }
                if (toMin <= 1439)
                {
                    query = query + "OR DATE_MINUTES(t.trans_date)<=" + toMin + ")";
                }

            }
            // Rows are grouped by description text, as in the other list queries that Reduce caps.
            query += "GROUP BY a.description ";
            query += "ORDER BY ArticleAmount desc, ArticleCount desc ";
            // Converts the €[...] markers in ArticleAmount with the alias t.
            return ApplyChangeRatio(query, "t");
        }

        /// <summary>
        /// Fills the header labels from the current selections. An empty selection shows the
        /// translated "All".
        /// </summary>
        private void SetReportLayoutVariables(MainReport report)
        {
            // ReportLogo is optional; the picture box is left untouched when none is set.
            if (ReportLogo != null)
                report.xpbLogo.Image = ReportLogo;

            // The false argument is passed as is to the inherited currency-label registration.
            RegisterCurrencyLabel(report.xrlCurrencyTxt, false);

            // Operator is read by column name; its code and description follow the translated
            // prefix.
            report.xrlPrintedBy.Text = Trl.TL("Printed by", ReportLanguage) + String.Format(" {0} {1}", Operator["code"], Operator["description"]);

            // GetCodesFromIDs gets the table name, the selected IDs and the text to show when
            // nothing is selected. The leading space added below separates the value from its
            // caption.
            string codes = GetCodesFromIDs("shops", clbShops.GetSelectedItemsIDs(), Trl.TL("All", ReportLanguage), true);
            report.xrlShopsTxt.Text = " " + codes;

            codes = GetCodesFromIDs("tills", clbTills.GetSelectedItemsIDs(), Trl.TL("All", ReportLanguage), true);
            report.xrlTillsTxt.Text = " " + codes;

            codes = GetCodesFromIDs("operators", clbOperators.GetSelectedItemsIDs(), Trl.TL("All", ReportLanguage), true);
            report.xrlOperatorsTxt.Text = " " + codes;

            // Uses the editors' DateTime values with the "d" short date pattern of the current
            // culture.
            report.xrlDateRangeTxt.Text =
                edDateFrom.DateTime.ToString("d") + " - " + edDateTo.DateTime.ToString("d");

            // Reads the chosen visibility criteria and the operator's own criteria as two separate
            // records. The first is the scope of the report; the second is printed as the user's
            // visibility.
            QUAVORIX.SharedData.DbData.DbDataRecord  drVisibilityCriteria = SelectRecord(
                string.Format("select code, description from visibility_criteria where id = {0}"
                               ,GetVisibilityCriteriaId()));
            // Code and description are joined with a leading space, like the other header values.
            report.xrlVisibilityCriteriaTxt.Text = String.Format(" {0} {1}", drVisibilityCriteria["code"], drVisibilityCriteria["description"]);


            QUAVORIX.SharedData.DbData.DbDataRecord drUserVisibilityCriteria = SelectRecord(
                string.Format("select code, description from visibility_criteria where id = {0}"
                          ,Operator["visibility_criteria_id"])
                               );
            // The operator's own criteria is printed even when the report runs for a different one
            // chosen in the combo.
            report.xrlVisibility.Text = Trl.TL("Visibility : ", ReportLanguage) + String.Format(" {0} {1}", drUserVisibilityCriteria["code"], drUserVisibilityCriteria["description"]);


            // Both editor times are printed with the "t" format and a leading space.
            report.xrlTimeFrameTxt.Text =
                " " + edTimeFrom.Time.ToString("t") + " - " + edTimeTo.Time.ToString("t");

            // The price-level text is built in the same way as the shop, till and operator texts.
            report.xrlPriceLevelsTxt.Text = " " + GetCodesFromIDs("priceLevels", clbPricelevels.GetSelectedItemsIDs(), Trl.TL("All", ReportLanguage), true);
        }


        /// <summary>
        /// Limits table to specified size by accumulating trailing rows.
        /// </summary>
        /// <param name="table">Table to be reduced.</param>
        /// <param name="size">Specified size.</param>
        /// <param name="othersDescription">Description of the remaining rows to be cinched.</param>
	    private static void Reduce(DataTable table, int size, string othersDescription)
        {
            // Folds every row past index size-1 into the row at size-1, summing only decimal and
            // int columns, so the totals survive the cut. For example, with size 4 and six
            // currency rows, rows 5 and 6 are added into row 4 and then removed. Columns of any
            // other type keep the value of the row that stays. Input is expected sorted with the
            // largest rows first, as the ORDER BY clauses produce it, so the kept rows are the top
            // ones.
            bool folded = table.Rows.Count > size;
            // size must be at least 1. With 0, Rows[size - 1] is Rows[-1] and throws as soon as
            // any row exists.
            while (table.Rows.Count > size)
            {
                foreach (DataColumn col in table.Columns)
                {
                    if (col.DataType == typeof(decimal))
                    {
                        // The decimal cast throws if either cell is DBNull, so a SUM that came
                        // back null in a surviving or folded row stops the fold.
                        table.Rows[size - 1][col.ColumnName] = ((decimal)table.Rows[size - 1][col.ColumnName]) + ((decimal)table.Rows[size][col.ColumnName]);
                    }
                    else if (col.DataType == typeof(int))
                    {
                        // C# int addition is unchecked by default, so a count sum beyond
                        // int.MaxValue wraps around instead of throwing.
                        table.Rows[size - 1][col.ColumnName] = ((int)table.Rows[size - 1][col.ColumnName]) + ((int)table.Rows[size][col.ColumnName]);
                    }
                }
                // Removing index size shifts the next surplus row into that slot, so the loop
                // always reads the following row at the same index until the count is down to
                // size.
                table.Rows.RemoveAt(size);
            }
            // The last kept row is relabelled only when the first column is text and rows were
            // folded into it. A table that had size rows or fewer keeps its real last
            // description.
            if ((table.Columns[0].DataType == typeof(string)) && folded)
            {
                // With size 4, the fourth currency's description becomes "Other currencies", and
                // its figures now include those of rows 5 and 6.
                table.Rows[size - 1][0] = othersDescription;
            }
        }

        /// <summary>
        /// Wired to btnStart in InitializeComponent. It builds the report and hands it to
        /// ExecuteReport only when PrepareReport returns true.
        /// </summary>
        private void btnStart_Click(object sender, System.EventArgs e)
        {
            XtraReport report;
            DataSet data;

            if (PrepareReport(out report, out data))
            {
                // data is null here, since PrepareReport binds the dataset to the subreports
                // rather than returning it.
                ExecuteReport(report, data, true, null, true);
            }
        }

        /// <summary>
        /// Queries are queued first and run together in SelectDataTables; two of them feed each of
        /// TablesDetailsTable and PaymentsDetailsTable. data stays null, and the report reads
        /// dataSet through its subreports.
        /// </summary>
        protected override bool PrepareReport(out XtraReport report, out DataSet data)
        {
            // The table names passed to Add below must exist in TurnoverDataSet, because Reduce
            // later looks the tables up by those names.
            TurnoverDataSet dataSet = new TurnoverDataSet();
            ReportQueries reportQueries = new ReportQueries();

            // Each builder reads the editors and lists at the moment it is called, so all eleven
            // queries reflect the form's state at the time PrepareReport starts.
            reportQueries.Add(dataSet, "TurnoverDetailsTable", CreateTurnoverQuery());
            reportQueries.Add(dataSet, "DeletionsDetailsTable", CreateDeletionsQuery());
            reportQueries.Add(dataSet, "TablesDetailsTable", CreateTablesQuery());
            // Second query into TablesDetailsTable. Both return FakeKey 1 and leave null the
            // columns that the other one supplies.
            reportQueries.Add(dataSet, "TablesDetailsTable", CreateOpenTablesQuery());
            reportQueries.Add(dataSet, "CurrenciesDetailsTable", CreateCurrenciesQuery());
            reportQueries.Add(dataSet, "PaymentsDetailsTable", CreatePaymentsQuery());
            // Second query into PaymentsDetailsTable. The payments query returns 0 for the
            // in-drawer columns that this query supplies.
            reportQueries.Add(dataSet, "PaymentsDetailsTable", CreateInDrawerNoTurnoverQuery());
            reportQueries.Add(dataSet, "CreditCardsDetailsTable", CreateCreditCardsQuery());
            reportQueries.Add(dataSet, "DiscountsDetailsTable", CreateDiscountsQuery());
            reportQueries.Add(dataSet, "ArticleGroupsDetailsTable", CreateGroupsInTurnoverQuery());
            reportQueries.Add(dataSet, "ArticlesDetailsTable", CreateArticlesNotInTurnoverQuery());

            MainReport theReport = new MainReport();
            report = theReport;
            // Only report is meaningful to callers; the figures reach it through the subreport
            // data sources below.
            data = null;

            // Applies the chosen custom layout before the data sources are bound, so the bindings
            // below still point at dataSet.
            cbCustomReports.LoadReportState(theReport);

            // Every subreport gets the same TurnoverDataSet instance, so filling the tables
            // afterwards through SelectDataTables also fills what the subreports see.
            theReport.srTurnoverDetails.ReportSource.DataSource = dataSet;
            theReport.srDeletionDetails.ReportSource.DataSource = dataSet;
            theReport.srTables.ReportSource.DataSource = dataSet;
            theReport.srCurrencies.ReportSource.DataSource = dataSet;
            theReport.srPayments1.ReportSource.DataSource = dataSet;
            theReport.srCreditCards.ReportSource.DataSource = dataSet;
            // srPayments1, srPayments2 and srPaymentsTotals all read from the one dataset.
            theReport.srPayments2.ReportSource.DataSource = dataSet;
            theReport.srPaymentsTotals.ReportSource.DataSource = dataSet;
            theReport.srDiscountsDetails.ReportSource.DataSource = dataSet;
            theReport.srGroups.ReportSource.DataSource = dataSet;
            theReport.srArticles.ReportSource.DataSource = dataSet;
            theReport.srTotals.ReportSource.DataSource = dataSet;
            // srTotals and srAverages are bound like the others, with no query of their own.
            theReport.srAverages.ReportSource.DataSource = dataSet;

            // Reduce and translation run only after all tables are filled. On failure the method
            // returns false, and the report object is already created and set as report.
            if (SelectDataTables(reportQueries) == false)
                return false;

            // Row caps per table: 4 currencies, 12 cards, 12 discounts, 10 groups, 12 articles.
            // The surplus rows are summed into the last row kept.
            Reduce(dataSet.Tables["CurrenciesDetailsTable"], 4, Trl.TL("Other currencies", ReportLanguage));
            // Cards are capped at twelve; the twelfth row absorbs the rest.
            Reduce(dataSet.Tables["CreditCardsDetailsTable"], 12, Trl.TL("Other credit cards", ReportLanguage));
            Reduce(dataSet.Tables["DiscountsDetailsTable"], 12, Trl.TL("Other discounts", ReportLanguage));
            Reduce(dataSet.Tables["ArticleGroupsDetailsTable"], 10, Trl.TL("Other groups", ReportLanguage));
            Reduce(dataSet.Tables["ArticlesDetailsTable"], 12, Trl.TL("Other articles", ReportLanguage));

            // srAverages is bound to the data but not translated here.
            Globals.TranslateForm(theReport.srTurnoverDetails.ReportSource, false, ReportLanguage);
            // Each subreport's ReportSource is translated on its own, with false as the second
            // argument.
            Globals.TranslateForm(theReport.srDeletionDetails.ReportSource, false, ReportLanguage);
            Globals.TranslateForm(theReport.srTables.ReportSource, false, ReportLanguage);
            Globals.TranslateForm(theReport.srCurrencies.ReportSource, false, ReportLanguage);
            Globals.TranslateForm(theReport.srPayments1.ReportSource, false, ReportLanguage);
            Globals.TranslateForm(theReport.srCreditCards.ReportSource, false, ReportLanguage);
            Globals.TranslateForm(theReport.srPayments2.ReportSource, false, ReportLanguage);
            Globals.TranslateForm(theReport.srPaymentsTotals.ReportSource, false, ReportLanguage);
            Globals.TranslateForm(theReport.srDiscountsDetails.ReportSource, false, ReportLanguage);
            Globals.TranslateForm(theReport.srGroups.ReportSource, false, ReportLanguage);
            Globals.TranslateForm(theReport.srArticles.ReportSource, false, ReportLanguage);
            Globals.TranslateForm(theReport.srTotals.ReportSource, false, ReportLanguage);

            // Runs last, so a failed SelectDataTables leaves the header labels unset.
            SetReportLayoutVariables(theReport);

            // Reached only after the queries succeed and the tables have been reduced and
            // translated.
            return true;
        }

        /// <summary>
        /// Switches the visibility macros to the chosen criteria just long enough to refill the
        /// four lists, then sets them back to the operator's own criteria. The query builders call
        /// GetShopIDMacroFromVisibility with the chosen id themselves.
        /// </summary>
        private void cbVisibilityCriteria_EditValueChanged(object sender, System.EventArgs e)
        {
            // The macros switch to the chosen criteria so that the !! tokens in the four fill SQLs
            // expand for that scope. ReadOnlyPricelevelIDs from Admin.Admin is passed on both
            // calls.
            VisibilityAnalyser.RefreshVisibilityMacros(GetVisibilityCriteriaId().ToString(), Admin.Admin.ReadOnlyPricelevelIDs);
            clbOperators.FillListBox();
            // The shops list is refilled before the tills list, and each refill clears any earlier
            // check marks only if FillListBox does so.
            clbShops.FillListBox();
            clbTills.FillListBox();
            clbPricelevels.FillListBox();
            // Sets the macros back to the operator's own criteria. If one of the refills above
            // throws, this line is not reached.
            VisibilityAnalyser.RefreshVisibilityMacros(Operator["visibility_criteria_id"].ToString(), Admin.Admin.ReadOnlyPricelevelIDs);
        }

        /// <summary>
        /// Wired to the Shown event in InitializeComponent, which fires after Load has set the
        /// dates and registered the currency filter controls.
        /// </summary>
        private void BestWorstCustomer_Shown(object sender, System.EventArgs e)
        {
            // Runs after Load, so setting the value raises EditValueChanged and fills the lists
            // for the operator's own criteria.
            cbVisibilityCriteria.DbValue = Convert.ToInt32(Operator["visibility_criteria_id"]);
        }

        /// <summary>
        /// Uses the combo value when one is set, and otherwise falls back to the operator's
        /// visibility_criteria_id.
        /// </summary>
        private int GetVisibilityCriteriaId()
        {
            // The operator's criteria is the default, and a combo value that is not DBNull
            // replaces it. For example, an operator with criteria 5 and an empty combo gives 5,
            // while the combo set to 8 gives 8.
            int value = SafeConvert.ToInt32(Operator["visibility_criteria_id"]);
            if (cbVisibilityCriteria.DbValue!=DBNull.Value)
                value = SafeConvert.ToInt32(cbVisibilityCriteria.DbValue);
            return value;
        }

        #region IScheduledReport Members

        /// <summary>
        /// Explicit implementation, reachable only through an IScheduledReport reference. It reads
        /// and writes the form's own ReportName.
        /// </summary>
        string IScheduledReport.ReportName
        {
            get { return ReportName; }
            set { ReportName = value; }
        }

        /// <summary>
        /// Forwards to the inherited ReportParameters in both directions.
        /// </summary>
        string IScheduledReport.ReportParameters
        {
            get { return ReportParameters; }
            set { ReportParameters = value; }
        }

        /// <summary>
        /// Forwards the printer name to the inherited Print.
        /// </summary>
        void IScheduledReport.Print(string printer)
        {
            Print(printer);
        }

        /// <summary>
        /// Overload without a format; the choice of export format is left to the inherited
        /// SendByMail.
        /// </summary>
        void IScheduledReport.SendByMail(QUAVORIX.SharedData.MailParameters.SmtpData smtp, List<string> mailRecipients)
        {
            SendByMail(smtp, mailRecipients);
        }

        /// <summary>
        /// Passes the export format through to the inherited SendByMail.
        /// </summary>
        void IScheduledReport.SendByMail(QUAVORIX.SharedData.MailParameters.SmtpData smtp, List<string> mailRecipients, ReportExportFormat format)
        {
            SendByMail(smtp, mailRecipients, format);
        }

        /// <summary>
        /// Forwards the path and export format to the inherited Save.
        /// </summary>
        void IScheduledReport.Save(string path, ReportExportFormat format)
        {
            Save(path, format);
        }

        #endregion

    }
}
