/*
 * Builds and runs a report of deleted transactions from a parameter form. The form collects a date
 * range, shop, till and operator selections, a visibility criteria, deletion types and three
 * optional section boxes. On Start, PrepareReport turns these into up to four SQL queries that all
 * end with GetCommonFilterPart, binds each query's dataset to a subreport of MainReport, fills the
 * header labels and lets SelectDataTables decide whether the report runs. The visibility combo
 * drives the contents of the three lists by switching the shared visibility macros while they
 * refill, and every list change re-evaluates the clear button.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData;
using QUAVORIX.SharedData.MailParameters;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace Report.DeletedTransactions
{
    /// <summary>
    /// Scheduling goes through IScheduledReport, whose members at the end of the class forward to
    /// the base report form, so a scheduled run and an interactive run share name, parameters and
    /// output paths.
    /// </summary>
    public class DeletedTransactionsForm : ReportParameterForm, IScheduledReport
    {
        #region Components

        private QUAVORIXLabelControl lblDateTo;
        private QUAVORIXLabelControl lblDateFrom;
        /// <summary>
        /// The checked ids of this list, and of clbTills and clbOperators, feed both the SQL
        /// filters in GetCommonFilterPart and the header labels in SetReportLayoutVariables.
        /// </summary>
        private DbCheckedListBox clbShops;
        private DbDateEdit edDateTo;
        private DbDateEdit edDateFrom;
        private DbCheckedListBox clbTills;
        private DbCheckedListBox clbOperators;
        private QUAVORIXLabelControl lblParametersSet;
        private DbReportParameterSaver dbReportParameterSaver;
        private DevExpress.XtraEditors.GroupControl groupBox1;
        /// <summary>
        /// This box and the two next to it (returned articles, storno details) each switch one
        /// optional subreport on in PrepareReport.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit chkIncludeDelArticle;
        private DevExpress.XtraEditors.CheckEdit chkIncludeRetArticle;
        /// <summary>
        /// The four chkDelType boxes map to delete_type values by their suffix: 0 Standard, 1
        /// Resume and delete, 2 Resume and modify, 3 Resumed transaction.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit chkDelType2;
        /// <summary>
        /// Dispose only disposes this container when it is not null.
        /// </summary>
        private readonly System.ComponentModel.IContainer components = null;
        protected DbSearchComboBox cbVisibilityCriteria;
        protected QUAVORIXLabelControl lblVisibilityCriteria;
        private DevExpress.XtraEditors.CheckEdit chkDelType3;
        private DevExpress.XtraEditors.CheckEdit chkDelType1;
        private DevExpress.XtraEditors.CheckEdit chkDelType0;
        private DevExpress.XtraEditors.CheckEdit chkIncludeStornoDetails;
        private DevExpress.XtraEditors.GroupControl gcShops;
        private DevExpress.XtraEditors.GroupControl gcTills;
        private DevExpress.XtraEditors.GroupControl gcOperators;
        /// <summary>
        /// Starts disabled in InitializeComponent and is then driven by EnableClearButton.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton btnClear;

        /// <summary>
        /// Same report type that PrepareReport creates with new MainReport().
        /// </summary>
        public override System.Type MasterReportType
        {
            get { return typeof(MainReport); }
        }

        /// <summary>
        /// Short deletion-type labels, translated once per form, used both in the query output and
        /// in the report header.
        /// </summary>
        private readonly string standardDeletionText = Trl.T("STD");
        /// <summary>
        /// Shown for delete_type 1; the next two are for delete_type 2 and 3, and any other value,
        /// NULL included, gets the standard label.
        /// </summary>
        private readonly string resumeAndDeleteDeletionText = Trl.T("R&D");
        private readonly string resumeAndModifyDeletionText = Trl.T("R&M");
        private readonly string resumeDeletionText = Trl.T("RES");

        #endregion Components

        #region Constructors

        public DeletedTransactionsForm() : base()
        {
            // Creates every control this form reads later, so it has to run before OnLoad and the
            // Load and Shown handlers touch the lists and editors.
            InitializeComponent();
        }

        #endregion Constructors
        #region Form Event Methods

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            // Shops, tills and the visibility combo are registered with the base currency
            // filtering once the base load has run.
            base.RegisterCurrencyFilterControls(clbShops, clbTills, cbVisibilityCriteria);
        }

        #endregion Form Event Methods
        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Dispose
        #region Windows Form Designer generated code

        /// <summary>
        /// Besides laying out its own controls, this moves and resizes controls inherited from the
        /// base form (Start, Close, title, page orientation, language, currency, custom reports)
        /// and wires the Start, Clear, visibility-combo, Load and Shown handlers. The list SQL
        /// carries macro tokens such as !!ShopsFilter and !!VisibilityChildFilter instead of
        /// literal conditions, so what the lists offer depends on the macro values in force when
        /// they fill. The fixed dates given to the two date editors here are overwritten with
        /// today's date on Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblDateTo = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblDateFrom = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.clbShops = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.edDateTo = new QUAVORIX.Admin.Components.DbDateEdit();
            this.edDateFrom = new QUAVORIX.Admin.Components.DbDateEdit();
            this.clbTills = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.clbOperators = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.lblParametersSet = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.dbReportParameterSaver = new QUAVORIX.Admin.Components.DbReportParameterSaver();
            this.chkIncludeDelArticle = new DevExpress.XtraEditors.CheckEdit();
            this.chkIncludeRetArticle = new DevExpress.XtraEditors.CheckEdit();
            this.chkDelType2 = new DevExpress.XtraEditors.CheckEdit();
            this.groupBox1 = new DevExpress.XtraEditors.GroupControl();
            this.chkDelType3 = new DevExpress.XtraEditors.CheckEdit();
            this.chkDelType1 = new DevExpress.XtraEditors.CheckEdit();
            this.chkDelType0 = new DevExpress.XtraEditors.CheckEdit();
            this.cbVisibilityCriteria = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblVisibilityCriteria = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.chkIncludeStornoDetails = new DevExpress.XtraEditors.CheckEdit();
            this.gcShops = new DevExpress.XtraEditors.GroupControl();
            this.gcTills = new DevExpress.XtraEditors.GroupControl();
            this.gcOperators = new DevExpress.XtraEditors.GroupControl();
            this.btnClear = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.gcPageOrientation)).BeginInit();
            this.gcPageOrientation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupPortrait.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupLandscape.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReportLanguage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clbShops)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clbTills)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clbOperators)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeDelArticle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeRetArticle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDelType2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkDelType3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDelType1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDelType0.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeStornoDetails.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcShops)).BeginInit();
            this.gcShops.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcTills)).BeginInit();
            this.gcTills.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcOperators)).BeginInit();
            this.gcOperators.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(550, 612);
            this.btnClose.Size = new System.Drawing.Size(96, 37);
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(16, 612);
            this.btnStart.Size = new System.Drawing.Size(96, 37);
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
            this.lblTitle.Size = new System.Drawing.Size(659, 52);
            this.lblTitle.Text = "Deleted Transactions";
            // 
            // gcPageOrientation
            // 
            this.gcPageOrientation.Location = new System.Drawing.Point(316, 496);
            this.gcPageOrientation.Size = new System.Drawing.Size(328, 45);
            this.gcPageOrientation.Visible = true;
            // 
            // rdGroupPortrait
            // 
            this.rdGroupPortrait.Location = new System.Drawing.Point(176, 23);
            // 
            // rdGroupLandscape
            // 
            this.rdGroupLandscape.Location = new System.Drawing.Point(10, 23);
            // 
            // lCustomReports
            // 
            this.lCustomReports.Appearance.Options.UseTextOptions = true;
            this.lCustomReports.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lCustomReports.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lCustomReports.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lCustomReports.Location = new System.Drawing.Point(289, 130);
            this.lCustomReports.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lCustomReports.Visible = true;
            // 
            // cbCustomReports
            // 
            this.cbCustomReports.Location = new System.Drawing.Point(398, 130);
            this.cbCustomReports.Size = new System.Drawing.Size(248, 20);
            this.cbCustomReports.Visible = true;
            // 
            // cbReportLanguage
            // 
            this.cbReportLanguage.Location = new System.Drawing.Point(130, 109);
            this.cbReportLanguage.Size = new System.Drawing.Size(96, 20);
            this.cbReportLanguage.TabIndex = 4;
            // 
            // lblReportLanguage
            // 
            this.lblReportLanguage.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblReportLanguage.Appearance.Options.UseBackColor = true;
            this.lblReportLanguage.Appearance.Options.UseTextOptions = true;
            this.lblReportLanguage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblReportLanguage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblReportLanguage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblReportLanguage.Location = new System.Drawing.Point(16, 112);
            // 
            // cbCurrency
            // 
            this.cbCurrency.Location = new System.Drawing.Point(398, 104);
            this.cbCurrency.Size = new System.Drawing.Size(248, 20);
            this.cbCurrency.TabIndex = 5;
            // 
            // lblCurrency
            // 
            this.lblCurrency.Appearance.Options.UseTextOptions = true;
            this.lblCurrency.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblCurrency.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCurrency.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblCurrency.Location = new System.Drawing.Point(291, 104);
            this.lblCurrency.Size = new System.Drawing.Size(101, 20);
            this.lblCurrency.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblDateTo
            // 
            this.lblDateTo.Appearance.Options.UseTextOptions = true;
            this.lblDateTo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDateTo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDateTo.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblDateTo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDateTo.Location = new System.Drawing.Point(16, 79);
            this.lblDateTo.Name = "lblDateTo";
            this.lblDateTo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDateTo.Size = new System.Drawing.Size(108, 26);
            this.lblDateTo.TabIndex = 15;
            this.lblDateTo.Text = "Date to";
            this.lblDateTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDateFrom
            // 
            this.lblDateFrom.Appearance.Options.UseTextOptions = true;
            this.lblDateFrom.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDateFrom.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDateFrom.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblDateFrom.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDateFrom.Location = new System.Drawing.Point(16, 49);
            this.lblDateFrom.Name = "lblDateFrom";
            this.lblDateFrom.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDateFrom.Size = new System.Drawing.Size(108, 26);
            this.lblDateFrom.TabIndex = 14;
            this.lblDateFrom.Text = "Date from";
            this.lblDateFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
            this.clbShops.Size = new System.Drawing.Size(288, 132);
            this.clbShops.TabIndex = 30;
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
            this.edDateTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;
            this.edDateTo.Size = new System.Drawing.Size(96, 20);
            this.edDateTo.TabIndex = 2;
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
            this.edDateFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;
            this.edDateFrom.Size = new System.Drawing.Size(96, 20);
            this.edDateFrom.TabIndex = 0;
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
            this.clbTills.Size = new System.Drawing.Size(288, 148);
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
            this.clbOperators.Size = new System.Drawing.Size(328, 215);
            this.clbOperators.TabIndex = 39;
            // 
            // lblParametersSet
            // 
            this.lblParametersSet.Appearance.Options.UseTextOptions = true;
            this.lblParametersSet.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblParametersSet.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblParametersSet.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblParametersSet.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblParametersSet.Location = new System.Drawing.Point(288, 49);
            this.lblParametersSet.Name = "lblParametersSet";
            this.lblParametersSet.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblParametersSet.Size = new System.Drawing.Size(104, 26);
            this.lblParametersSet.TabIndex = 43;
            this.lblParametersSet.Text = "Parameters set";
            this.lblParametersSet.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dbReportParameterSaver
            // 
            this.dbReportParameterSaver.Location = new System.Drawing.Point(398, 52);
            this.dbReportParameterSaver.Name = "dbReportParameterSaver";
            this.dbReportParameterSaver.SelectedIndex = -1;
            this.dbReportParameterSaver.Size = new System.Drawing.Size(248, 20);
            this.dbReportParameterSaver.TabIndex = 1;
            // 
            // chkIncludeDelArticle
            // 
            this.chkIncludeDelArticle.Location = new System.Drawing.Point(19, 497);
            this.chkIncludeDelArticle.Name = "chkIncludeDelArticle";
            this.chkIncludeDelArticle.Properties.Caption = "Include deleted articles report";
            this.chkIncludeDelArticle.Size = new System.Drawing.Size(291, 19);
            this.chkIncludeDelArticle.TabIndex = 9;
            // 
            // chkIncludeRetArticle
            // 
            this.chkIncludeRetArticle.Location = new System.Drawing.Point(19, 522);
            this.chkIncludeRetArticle.Name = "chkIncludeRetArticle";
            this.chkIncludeRetArticle.Properties.Caption = "Include returned articles report";
            this.chkIncludeRetArticle.Size = new System.Drawing.Size(287, 19);
            this.chkIncludeRetArticle.TabIndex = 10;
            // 
            // chkDelType2
            // 
            this.chkDelType2.Location = new System.Drawing.Point(178, 26);
            this.chkDelType2.Name = "chkDelType2";
            this.chkDelType2.Properties.Caption = "Resume and modify";
            this.chkDelType2.Size = new System.Drawing.Size(174, 19);
            this.chkDelType2.TabIndex = 1;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkDelType3);
            this.groupBox1.Controls.Add(this.chkDelType1);
            this.groupBox1.Controls.Add(this.chkDelType0);
            this.groupBox1.Controls.Add(this.chkDelType2);
            this.groupBox1.Location = new System.Drawing.Point(314, 404);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(332, 87);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.Text = "Deletion type";
            // 
            // chkDelType3
            // 
            this.chkDelType3.Location = new System.Drawing.Point(178, 55);
            this.chkDelType3.Name = "chkDelType3";
            this.chkDelType3.Properties.Caption = "Resumed transaction";
            this.chkDelType3.Size = new System.Drawing.Size(174, 19);
            this.chkDelType3.TabIndex = 3;
            // 
            // chkDelType1
            // 
            this.chkDelType1.Location = new System.Drawing.Point(12, 55);
            this.chkDelType1.Name = "chkDelType1";
            this.chkDelType1.Properties.Caption = "Resume and delete";
            this.chkDelType1.Size = new System.Drawing.Size(160, 19);
            this.chkDelType1.TabIndex = 2;
            // 
            // chkDelType0
            // 
            this.chkDelType0.Location = new System.Drawing.Point(12, 26);
            this.chkDelType0.Name = "chkDelType0";
            this.chkDelType0.Properties.Caption = "Standard";
            this.chkDelType0.Size = new System.Drawing.Size(160, 19);
            this.chkDelType0.TabIndex = 0;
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
        "VISIBILITY_CRITERIA.visibility_" +
            "category_id = vcat.id",
        "WHERE",
        "COALESCE (vcat.apply_reports, 1) = 1",
        "!!FullAccessVisibilityTableFilter"};
            this.cbVisibilityCriteria.DbController = null;
            this.cbVisibilityCriteria.DbFieldName = "VISIBILITY_CRITERIA_ID";
            this.cbVisibilityCriteria.EditWidth = 80;
            this.cbVisibilityCriteria.ExactMatch = false;
            this.cbVisibilityCriteria.LabelControl = this.lblVisibilityCriteria;
            this.cbVisibilityCriteria.Location = new System.Drawing.Point(398, 78);
            this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
            this.cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbVisibilityCriteria.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbVisibilityCriteria.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbVisibilityCriteria.Size = new System.Drawing.Size(248, 20);
            this.cbVisibilityCriteria.TabIndex = 3;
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
            this.lblVisibilityCriteria.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblVisibilityCriteria.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblVisibilityCriteria.Location = new System.Drawing.Point(288, 79);
            this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
            this.lblVisibilityCriteria.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblVisibilityCriteria.Size = new System.Drawing.Size(104, 19);
            this.lblVisibilityCriteria.TabIndex = 61;
            this.lblVisibilityCriteria.Text = "Visibility criteria";
            this.lblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // chkIncludeStornoDetails
            // 
            this.chkIncludeStornoDetails.Location = new System.Drawing.Point(19, 547);
            this.chkIncludeStornoDetails.Name = "chkIncludeStornoDetails";
            this.chkIncludeStornoDetails.Properties.Caption = "Include storno transactions report";
            this.chkIncludeStornoDetails.Size = new System.Drawing.Size(291, 19);
            this.chkIncludeStornoDetails.TabIndex = 11;
            // 
            // gcShops
            // 
            this.gcShops.Controls.Add(this.clbShops);
            this.gcShops.Location = new System.Drawing.Point(16, 161);
            this.gcShops.Name = "gcShops";
            this.gcShops.Size = new System.Drawing.Size(292, 154);
            this.gcShops.TabIndex = 6;
            this.gcShops.Text = "Shops";
            // 
            // gcTills
            // 
            this.gcTills.Controls.Add(this.clbTills);
            this.gcTills.Location = new System.Drawing.Point(16, 321);
            this.gcTills.Name = "gcTills";
            this.gcTills.Size = new System.Drawing.Size(292, 170);
            this.gcTills.TabIndex = 7;
            this.gcTills.Text = "Tills";
            // 
            // gcOperators
            // 
            this.gcOperators.Controls.Add(this.clbOperators);
            this.gcOperators.Location = new System.Drawing.Point(314, 161);
            this.gcOperators.Name = "gcOperators";
            this.gcOperators.Size = new System.Drawing.Size(332, 237);
            this.gcOperators.TabIndex = 7;
            this.gcOperators.Text = "Operators";
            // 
            // btnClear
            // 
            this.btnClear.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnClear.Enabled = false;
            this.btnClear.Location = new System.Drawing.Point(118, 611);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(96, 38);
            this.btnClear.TabIndex = 3;
            this.btnClear.Text = "Clear all";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // DeletedTransactionsForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(659, 655);
            this.Controls.Add(this.chkIncludeStornoDetails);
            this.Controls.Add(this.cbVisibilityCriteria);
            this.Controls.Add(this.lblVisibilityCriteria);
            this.Controls.Add(this.chkIncludeRetArticle);
            this.Controls.Add(this.chkIncludeDelArticle);
            this.Controls.Add(this.lblParametersSet);
            this.Controls.Add(this.dbReportParameterSaver);
            this.Controls.Add(this.gcOperators);
            this.Controls.Add(this.gcTills);
            this.Controls.Add(this.gcShops);
            this.Controls.Add(this.edDateFrom);
            this.Controls.Add(this.lblDateFrom);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.edDateTo);
            this.Controls.Add(this.lblDateTo);
            this.Controls.Add(this.btnClear);
            this.IsMultiLanguageEnabled = true;
            this.MenuText = "Deleted transactions";
            this.Name = "DeletedTransactionsForm";
            this.ReportName = "DeletedTransactions";
            this.RibbonButtonGroupName = "Other Reports";
            this.RibbonPageGroupName = "Bookkeeping";
            this.Text = "Report Deleted transactions";
            this.Load += new System.EventHandler(this.DeletedTransactionsParameters_Load);
            this.Shown += new System.EventHandler(this.DeletedTransactionsForm_Shown);
            this.Controls.SetChildIndex(this.cbCustomReports, 0);
            this.Controls.SetChildIndex(this.lCustomReports, 0);
            this.Controls.SetChildIndex(this.gcPageOrientation, 0);
            this.Controls.SetChildIndex(this.btnClear, 0);
            this.Controls.SetChildIndex(this.lblDateTo, 0);
            this.Controls.SetChildIndex(this.edDateTo, 0);
            this.Controls.SetChildIndex(this.lblReportLanguage, 0);
            this.Controls.SetChildIndex(this.cbReportLanguage, 0);
            this.Controls.SetChildIndex(this.cbCurrency, 0);
            this.Controls.SetChildIndex(this.lblCurrency, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.lblDateFrom, 0);
            this.Controls.SetChildIndex(this.edDateFrom, 0);
            this.Controls.SetChildIndex(this.gcShops, 0);
            this.Controls.SetChildIndex(this.gcTills, 0);
            this.Controls.SetChildIndex(this.gcOperators, 0);
            this.Controls.SetChildIndex(this.btnStart, 0);
            this.Controls.SetChildIndex(this.btnClose, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.dbReportParameterSaver, 0);
            this.Controls.SetChildIndex(this.lblParametersSet, 0);
            this.Controls.SetChildIndex(this.chkIncludeDelArticle, 0);
            this.Controls.SetChildIndex(this.chkIncludeRetArticle, 0);
            this.Controls.SetChildIndex(this.lblVisibilityCriteria, 0);
            this.Controls.SetChildIndex(this.cbVisibilityCriteria, 0);
            this.Controls.SetChildIndex(this.chkIncludeStornoDetails, 0);
            ((System.ComponentModel.ISupportInitialize)(this.gcPageOrientation)).EndInit();
            this.gcPageOrientation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupPortrait.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupLandscape.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReportLanguage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clbShops)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clbTills)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clbOperators)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeDelArticle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeRetArticle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDelType2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkDelType3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDelType1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDelType0.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeStornoDetails.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcShops)).EndInit();
            this.gcShops.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcTills)).EndInit();
            this.gcTills.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcOperators)).EndInit();
            this.gcOperators.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion Windows Form Designer generated code
        #region Private Methods

        /// <summary>
        /// Hooked to the Load event in InitializeComponent.
        /// </summary>
        private void DeletedTransactionsParameters_Load(object sender, System.EventArgs e)
        {
            // Both dates default to today, so the first run covers a single day.
            edDateFrom.DateTime = System.DateTime.Now.Date;
            edDateTo.DateTime = System.DateTime.Now.Date;
            // Without this binding the clear button would stay disabled whatever is checked.
            BindDbCheckedListEvent();
        }

        /// <summary>
        /// Doubles single quotes so translated labels can sit inside SQL string literals; null
        /// becomes an empty literal. Example: O'K becomes O''K.
        /// </summary>
        private static string ToSqlText(string text)
        {
            return (text ?? string.Empty).Replace("'", "''");
        }

        /// <summary>
        /// Shared WHERE tail for every query: bookkeeping date range plus optional shop, till and
        /// operator id lists. It starts with the shop macro, so callers must already have opened a
        /// WHERE clause.
        /// </summary>
        private string GetCommonFilterPart()
        {
            //let create the common part of the filter
            System.Text.StringBuilder commonFilter = new System.Text.StringBuilder();
            commonFilter.Append(" !!ShopsFilter ");
            // BETWEEN includes both ends, so with both dates set to the same day every transaction
            // booked on that day is selected. The id filters are appended straight after the date
            // range with no separator.
            commonFilter.Append(" AND t.bookkeeping_date BETWEEN " + SqlHelper.ToChar(edDateFrom.DbValue) + " AND " + SqlHelper.ToChar(edDateTo.DbValue)
                                                                   + SqlHelper.GetIdListSqlFilter("t.shop_id", clbShops.GetSelectedItemsIDs())
                                                                   + SqlHelper.GetIdListSqlFilter("t.till_id", clbTills.GetSelectedItemsIDs())
                                                                   + SqlHelper.GetIdListSqlFilter("t.operator_id", clbOperators.GetSelectedItemsIDs()));
            return commonFilter.ToString();
        }

        /// <summary>
        /// Builds the main query of voided transactions, with the deletion-type filter added after
        /// the common filter and before ORDER BY.
        /// </summary>
        private string CreateDeletedTransactionsQuery()
        {
            //let create the first part of the query
            System.Text.StringBuilder query = new System.Text.StringBuilder();
            // The inner join on delop means only transactions whose delete_operator_id matches an
            // operator appear; no other condition here picks deleted rows. The other inner joins
            // also drop a transaction whose till, operator or price level is missing.
            // card_load_amount sums the prepayment payments of the transaction and is 0 when there
            // are none. WHERE 1 = 1 lets every appended fragment start with a macro or AND. The
            // CASE labels come from the translated fields, quoted with ToSqlText.
            query.Append("SELECT " +
                "t.trans_date, " +
                "ti.code AS till_code, " +
                "ti.description AS till_desc, " +
                "shops.code AS shop_code, " +
                "shops.description AS shop_desc, " +
                "op.code AS operator_code, " +
                "op.description AS operator_desc, " +
                "t.trans_num, " +
                "€[t.total_amount] total_amount, " +
                "€[(SELECT COALESCE(SUM(amount), 0) FROM trans_payments WHERE t.id = transaction_id AND is_prepayment = 1)] card_load_amount, " +
                "CAST(pl.code AS VARCHAR(20)) AS pricelevel_code, pl.description AS pricelevel_desc, " +
                "t.card_num, " +
                "delop.code AS delete_operator_code, " +
                "delop.description AS delete_operator_desc, " +
                "t.delete_timestamp, " +
                "t.id AS transaction_id, " +
                "CASE " +
                " WHEN t.delete_type=1 THEN " + "'" + ToSqlText(resumeAndDeleteDeletionText) + "' " +
                " WHEN t.delete_type=2 THEN " + "'" + ToSqlText(resumeAndModifyDeletionText) + "' " +
                " WHEN t.delete_type=3 THEN " + "'" + ToSqlText(resumeDeletionText) + "' " +
                " ELSE " + "'" + ToSqlText(standardDeletionText) + "' END AS delete_type " +
                "FROM transactions t " +
                "INNER JOIN shops ON shops.id = t.shop_id " +
                "INNER JOIN tills ti ON ti.id = t.till_id " +
                "INNER JOIN operators op ON op.id = t.operator_id " +
                "INNER JOIN operators delop ON delop.id = t.delete_operator_id " +
                "INNER JOIN pricelevels pl ON pl.id = t.pricelevel_id " +
                "WHERE 1 = 1 !!ShopsFilter "
                + QUAVORIX.Admin.VisibilityAnalyser.GetShopIDMacroFromVisibility(cbVisibilityCriteria.DbValue.ToString())
                + GetCommonFilterPart());
            //now the second part of the query (delete_type filter), first it is to create part of the query
            System.Text.StringBuilder sbDeletionTypeFilter = new System.Text.StringBuilder();
            // Boxes are tested in value order, so the id list is always ascending, for example
            // "1,3" and never "3,1".
            if (chkDelType0.Checked)
            {
                sbDeletionTypeFilter.Append("0,");
            }
            if (chkDelType1.Checked)
            {
                sbDeletionTypeFilter.Append("1,");
            }
            if (chkDelType2.Checked)
            {
                sbDeletionTypeFilter.Append("2,");
            }
            if (chkDelType3.Checked)
            {
                sbDeletionTypeFilter.Append("3,");
            }

            // The checked deletion types are joined as "0,1," and the trailing comma is cut off;
            // with none checked no delete_type filter is added, so all types are listed. Example:
            // Standard and Resume and modify checked gives "0,2".
            if (sbDeletionTypeFilter.Length > 0)
            {
                sbDeletionTypeFilter.Length--;
                // Standard also matches rows whose delete_type is NULL, so when it is checked
                // those rows are included through a separate IS NULL test, since IN never matches
                // NULL.
                if (chkDelType0.Checked)
                {
                    query.Append(" AND ( t.delete_type IN (" + sbDeletionTypeFilter + ") OR t.delete_type IS NULL )");
                }
                else
                {
                    query.Append(" AND t.delete_type IN (" + sbDeletionTypeFilter + ")");
                }
            }

            query.Append(" ORDER BY t.trans_date ");
            // The query and its amounts are passed through the change-ratio step on alias "t", the
            // alias every query here gives to transactions.
            return ApplyChangeRatio(query.ToString(), "t");
        }

        /// <summary>
        /// Lists articles removed from a sale, one row per article, deleting operator and
        /// transaction. Weight-type measure units add up their weight; other units count 1 per
        /// deleted line.
        /// </summary>
        private string CreateDeletedArticlesQuery()
        {
            //let create the query
            System.Text.StringBuilder query = new System.Text.StringBuilder();
            // Placeholder {0} is the hash of the chosen report language and {1} is the main
            // multilanguage language id; the COALESCE uses the report-language description first,
            // then the main-language one, then the article's own. The operator shown is the one
            // who deleted the line (ta.delete_operator_id), while the operator filter from
            // GetCommonFilterPart still tests the transaction's operator t.operator_id. The whole
            // string, filter included, goes through AppendFormat. Example: two deleted lines of a
            // piece article in one transaction by one operator give a row with qty_weight 2; price
            // 10 with discount null and promotion_discount 1.5 adds 11.5 to price.
            query.AppendFormat("SELECT " +
                                    "ar.code AS article_code, " +
                                    "COALESCE(la1.description, la2.description, ar.description) AS article_desc, " +
                                    "SUM(CASE WHEN ta.delete_operator_id IS NOT NULL AND ta.delete_operator_id IS NOT NULL " +
                                    " THEN (CASE WHEN mu.measure_unit_type = 1 THEN ta.qty_weight ELSE 1 END) END) AS qty_weight, " +
                                    "SUM(CASE WHEN ta.delete_operator_id IS NOT NULL AND ta.delete_operator_id IS NOT NULL " +
                                    " THEN(€[(ta.price + COALESCE(ta.discount,0) + COALESCE(ta.promotion_discount,0))]) END) AS price, " +
                                    "op.code AS operator_code, " +
                                    "op.description AS operator_desc, " +
                                    "t.trans_date AS transaction_date, t.id AS transaction_id, ti.code AS till_code, ti.description AS till_desc, shops.code AS shop_code, shops.description AS shop_desc, t.trans_num " +
                              "FROM trans_articles ta " +
                              "INNER JOIN transactions t ON t.id = ta.transaction_id " +
                              "INNER JOIN articles ar ON ar.id = ta.article_id " +
                              "INNER JOIN operators op ON op.id = ta.delete_operator_id " +
                              "INNER JOIN tills ti ON ti.id = t.till_id " +
                              "INNER JOIN shops ON shops.id = t.shop_id " +
                              "INNER JOIN measure_units mu ON mu.id = ar.measure_unit_id " +
                              "LEFT JOIN lan_articles la1 ON (la1.parent_id = ar.id AND la1.field_name = 'DESCRIPTION' AND la1.language_id = {0}) " +
                              "LEFT JOIN lan_articles la2 ON (la2.parent_id = ar.id AND la2.field_name = 'DESCRIPTION' AND la2.language_id = {1}) " +
                              "WHERE 1 = 1 !!ShopsFilter "
                              + QUAVORIX.Admin.VisibilityAnalyser.GetShopIDMacroFromVisibility(cbVisibilityCriteria.DbValue.ToString())
                                  + GetCommonFilterPart(),
                            Trl.LanguageCodeToHash(ReportLanguage),
                            Globals.MainMultilanguageLanguageID);
            //filter out those articles that have delete_operator_id as null
            query.Append(" AND ta.delete_operator_id IS NOT NULL ");
            //now group up the query
            query.Append(" GROUP BY ar.code, COALESCE(la1.description, la2.description, ar.description), op.code, op.description, t.trans_date, t.id, ti.code, ti.description, shops.code, shops.description, t.trans_num ");
            //let order up the query
            query.Append(" ORDER BY t.trans_date, ar.code ");
            // The GROUP BY keys include the transaction id, so the same article deleted in two
            // transactions yields two rows.
            return ApplyChangeRatio(query.ToString(), "t");
        }

        /// <summary>
        /// Lists articles from sale lines with negative quantity, unlike the deleted articles
        /// query, which keys on a delete operator.
        /// </summary>
        private string CreateReturnedArticlesQuery()
        {
            //let create the query
            System.Text.StringBuilder query = new System.Text.StringBuilder();
            // Rows are not grouped, so each negative-quantity line is its own row with its raw
            // qty_weight and net price. Here the operator shown is the transaction's own operator,
            // not a deleting one, and no deletion condition or deletion-type filter applies.
            // Placeholders {0} and {1} pick descriptions as in CreateDeletedArticlesQuery.
            query.AppendFormat("SELECT " +
                                    "ar.code AS article_code, " +
                                    "COALESCE(la1.description, la2.description, ar.description) AS article_desc, " +
                                    "ta.qty_weight AS qty_weight, " +
                                    "€[ta.price + COALESCE(ta.discount, 0) + COALESCE(ta.promotion_discount, 0)] AS price, " +
                                    "op.code AS operator_code, " +
                                    "op.description AS operator_desc, " +
                                    "t.trans_date AS transaction_date, t.id AS transaction_id, ti.code AS till_code, ti.description AS till_desc, shops.code AS shop_code, shops.description AS shop_desc, t.trans_num " +
                              "FROM trans_articles ta " +
                              "INNER JOIN transactions t ON t.id = ta.transaction_id " +
                              "INNER JOIN articles ar ON ar.id = ta.article_id " +
                              "INNER JOIN operators op ON op.id = t.operator_id " +
                              "INNER JOIN tills ti ON ti.id = t.till_id " +
                              "INNER JOIN shops ON shops.id = t.shop_id " +
                              "LEFT JOIN lan_articles la1 ON (la1.parent_id = ar.id AND la1.field_name = 'DESCRIPTION' AND la1.language_id = {0}) " +
                              "LEFT JOIN lan_articles la2 ON (la2.parent_id = ar.id AND la2.field_name = 'DESCRIPTION' AND la2.language_id = {1}) " +
                              "WHERE 1 = 1 !!ShopsFilter "
                              + QUAVORIX.Admin.VisibilityAnalyser.GetShopIDMacroFromVisibility(cbVisibilityCriteria.DbValue.ToString())
                                  + GetCommonFilterPart(),
                            Trl.LanguageCodeToHash(ReportLanguage),
                            Globals.MainMultilanguageLanguageID);
            //keep only those articles that have quantity smaller than 0
            query.Append(" AND qty_weight < 0 ");
            //let order up the query
            query.Append(" ORDER BY t.trans_date, ar.code ");
            return ApplyChangeRatio(query.ToString(), "t");
        }

        /// <summary>
        /// Lists reversal transactions: t is the original transaction matched to links by date and
        /// till, t2 is the linked reversal whose date and number are shown.
        /// </summary>
        private string CreateReturnedStornoQuery()
        {
            //let create the first part of the query
            System.Text.StringBuilder query = new System.Text.StringBuilder();
            // Links are matched to t by parent trans_date and parent till_id, not by transaction
            // id, and the amount shown is the total of t. The common filter and the visibility
            // macro apply to t, so the date range, shops, tills and operators select by the
            // transaction the link points back to, not by the reversal t2. The deletion-type boxes
            // do not affect this query.
            query.Append("SELECT tl.transaction_id, t.trans_date, t.trans_num, " +
                                "t2.trans_date storno_trans_date, t2.trans_num storno_trans_num, " +
                                "shops.code shop_code, shops.description shop_description, " +
                                "tll.code till_code, tll.description till_description, " +
                                "o.code operator_code, o.description operator_description, " +
                                "t.card_num, CAST(pl.code AS VARCHAR(20)) AS pricelevel_code, pl.description as pricelevel_desc, €[t.total_amount] amount " +
                          "FROM transactions t " +
                          "INNER JOIN transaction_links tl ON (t.trans_date = tl.parent_trans_date AND t.till_id = tl.parent_till_id) " +
                          "INNER JOIN transactions t2 ON t2.id = tl.transaction_id " +
                          "INNER JOIN tills tll ON t.till_id = tll.id " +
                          "INNER JOIN shops ON t.shop_id = shops.id " +
                          "INNER JOIN operators o ON t.operator_id = o.id " +
                          "INNER JOIN pricelevels pl ON pl.id = t.pricelevel_id " +
                          "WHERE 1 = 1 !!ShopsFilter "
                          + QUAVORIX.Admin.VisibilityAnalyser.GetShopIDMacroFromVisibility(cbVisibilityCriteria.DbValue.ToString())
                          + GetCommonFilterPart());

            // Uses the same "t" alias as the other three queries.
            return ApplyChangeRatio(query.ToString(), "t");
        }
        /// <summary>
        /// Fills the header labels of the report; an empty selection in any list is shown as the
        /// translated "All".
        /// </summary>
        private void SetReportLayoutVariables(MainReport report)
        {
            // With no logo set, the report keeps whatever image its layout already holds.
            if (ReportLogo != null) { report.xpbLogo.Image = ReportLogo; }
            //shops label
            string selectedShop = GetCodesFromIDs("shops", clbShops.GetSelectedItemsIDs(), TranslateReport("All"), true);
            report.xrlShops.Text = selectedShop;
            //tills label
            string selectedTill = GetCodesFromIDs("tills", clbTills.GetSelectedItemsIDs(), TranslateReport("All"), true);
            report.xrlTills.Text = selectedTill;
            //operators label
            string selectedOperator = GetCodesFromIDs("operators", clbOperators.GetSelectedItemsIDs(), TranslateReport("All"), true);
            report.xrlOperators.Text = selectedOperator;
            //date range label
            report.xrlDateRange.Text = string.Format("{0} - {1}", edDateFrom.DateTime.ToString("d"), edDateTo.DateTime.ToString("d"));
            //now let create the transaction's deletion label
            System.Text.StringBuilder sbTransDeleType = new System.Text.StringBuilder();
            // Same order and same short labels as the CASE and IN filter in
            // CreateDeletedTransactionsQuery, so the header matches the data.
            if (chkDelType0.Checked)
            {
                sbTransDeleType.Append(standardDeletionText + ",");
            }
            if (chkDelType1.Checked)
            {
                sbTransDeleType.Append(resumeAndDeleteDeletionText + ",");
            }
            if (chkDelType2.Checked)
            {
                sbTransDeleType.Append(resumeAndModifyDeletionText + ",");
            }
            if (chkDelType3.Checked)
            {
                sbTransDeleType.Append(resumeDeletionText + ",");
            }

            // With no deletion type checked the label reads "All", in line with the query, which
            // then adds no type filter.
            if (sbTransDeleType.Length == 0)
            {
                sbTransDeleType.Append(TranslateReport("All"));
            }
            else
            {
                // Drops the trailing comma; with Standard and Resumed checked the label is the two
                // short labels joined by one comma.
                sbTransDeleType.Length--;
            }

            report.xrlTransactionDeletionType.Text = sbTransDeleType.ToString();
            //printed by
            report.xrlPrintedBy.Text = TranslateReport("Printed by {0} {1}", Globals.Operator["code"].ToString(), Globals.Operator["description"].ToString());

            // This label shows the criteria chosen in the combo, or the operator's own while the
            // combo is DBNull, whereas the label filled just below always shows the operator's own
            // criteria.
            var visiblCriteiaData = QUAVORIX.Admin.Components.Globals.SelectRecord($"SELECT code, description FROM visibility_criteria WHERE id = {GetVisibilityCriteriaId()}");
            report.xrlVisibilityCriteria.Text = $"{visiblCriteiaData["code"].ToString()} {visiblCriteiaData["description"].ToString()}";

            var operatorVisibilityCriteria = QUAVORIX.Admin.Components.Globals.SelectRecord($"SELECT code, description FROM visibility_criteria WHERE id = {Globals.Operator["visibility_criteria_id"]}");
            report.xrlVisibility.Text = TranslateReport("Visibility: {0} {1}", operatorVisibilityCriteria["code"].ToString(), operatorVisibilityCriteria["description"].ToString());
        }

        #endregion Private Methods
        #region Button Event Methods

        /// <summary>
        /// When PrepareReport returns false nothing is executed.
        /// </summary>
        private void btnStart_Click(object sender, System.EventArgs e)
        {
            if (PrepareReport(out DevExpress.XtraReports.UI.XtraReport rep, out DataSet d))
            {
                ExecuteReport(rep, d, true, null, true);
            }
        }

        #endregion Button Event Methods
        #region Override Methods

        /// <summary>
        /// Each extra section gets a query and becomes visible only when its box is checked; the
        /// transactions section is always queried. The labels are filled before the data is
        /// selected, and the result of SelectDataTables decides whether the report runs.
        /// </summary>
        protected override bool PrepareReport(out DevExpress.XtraReports.UI.XtraReport report, out DataSet data)
        {
            // Two separate DeletedArticlesDataset instances keep deleted and returned articles
            // from landing in the same table.
            DeletedTransactionsDataset ds = new DeletedTransactionsDataset();
            DeletedArticlesDataset dsArticles = new DeletedArticlesDataset();
            DeletedArticlesDataset dsReturnedArticles = new DeletedArticlesDataset();
            StornoDataSet dsRetStorno = new StornoDataSet();
            MainReport rep = new MainReport();
            report = rep;
            RegisterCurrencyLabel(rep.xrlCurrency, false);
            // Stays null; the rows reach the report through the subreport DataSource properties
            // set below, not through this out value.
            data = null;

            // Load custom report layout
            cbCustomReports.LoadReportState(rep);

            ReportQueries queries = new ReportQueries();

            // Always added; its subreport's visibility is left as the layout has it, while the
            // three optional subreports are made visible only here.
            queries.Add(ds, "DeletedTransactions", CreateDeletedTransactionsQuery());
            rep.srTransactions.ReportSource.DataSource = ds;

            if (chkIncludeDelArticle.Checked)
            {
                queries.Add(dsArticles, "DeletedArticles", CreateDeletedArticlesQuery());
                rep.srDelArticles.Visible = true;
                rep.srDelArticles.ReportSource.DataSource = dsArticles;
            }
            if (chkIncludeRetArticle.Checked)
            {
                // The returned articles share the DeletedArticlesDataset layout and its
                // "DeletedArticles" table name but go into their own dataset instance.
                queries.Add(dsReturnedArticles, "DeletedArticles", CreateReturnedArticlesQuery());
                rep.srRetArticles.Visible = true;
                rep.srRetArticles.ReportSource.DataSource = dsReturnedArticles;
            }
            if (chkIncludeStornoDetails.Checked)
            {
                queries.Add(dsRetStorno, "StornoTransactions", CreateReturnedStornoQuery());
                rep.srStorno.Visible = true;
                rep.srStorno.ReportSource.DataSource = dsRetStorno;
            }

            SetReportLayoutVariables(rep);

            return SelectDataTables(queries);
        }

        #endregion Override Methods

        #region Visiblity Methods
        /// <summary>
        /// Changing the visibility criteria refills operators, shops and tills, so the lists only
        /// offer entries inside the chosen scope.
        /// </summary>
        private void CbVisibilityCriteria_EditValueChanged(object sender, System.EventArgs e)
        {
            // The id comes from GetVisibilityCriteriaId, so an empty combo falls back to the
            // operator's own criteria.
            VisibilityAnalyser.RefreshVisibilityMacros(GetVisibilityCriteriaId().ToString(), QUAVORIX.Admin.Admin.ReadOnlyPricelevelIDs);
            clbOperators.FillListBox();
            clbShops.FillListBox();
            // Tills are refilled last; their list SQL also carries !!ShopsFilter, so they follow
            // the same scope as the shops.
            clbTills.FillListBox();
            // The visibility macros are switched to the chosen criteria only while the three lists
            // refill, then set back to the operator's own criteria, so later code that reads the
            // macros sees the operator's scope.
            VisibilityAnalyser.RefreshVisibilityMacros(QUAVORIX.Admin.Components.Globals.Operator["visibility_criteria_id"].ToString(), QUAVORIX.Admin.Admin.ReadOnlyPricelevelIDs);
        }

        private void DeletedTransactionsForm_Shown(object sender, System.EventArgs e)
        {
            // The combo starts on the operator's own visibility criteria; setting it here raises
            // EditValueChanged, which fills the lists for that scope.
            cbVisibilityCriteria.DbValue = System.Convert.ToInt32(QUAVORIX.Admin.Components.Globals.Operator["visibility_criteria_id"]);
        }

        /// <summary>
        /// Uses the operator's own visibility criteria until the combo holds a value; once the
        /// combo is not DBNull its id takes over.
        /// </summary>
        private int GetVisibilityCriteriaId()
        {
            int val = SafeConvert.ToInt32(QUAVORIX.Admin.Components.Globals.Operator["visibility_criteria_id"]);
            // While the combo holds DBNull the operator's value set above stands.
            if (cbVisibilityCriteria.DbValue != System.DBNull.Value)
            {
                val = SafeConvert.ToInt32(cbVisibilityCriteria.DbValue);
            }
            return val;
        }
        #endregion Visiblity Methods

        #region Checked List Search Implementation

        /// <summary>
        /// Hooked up on load, after the form controls exist, so search or check changes in any list
        /// refresh the clear button.
        /// </summary>
        private void BindDbCheckedListEvent()
        {
            // Every list in CheckedListBoxes gets both handlers, and both lead to
            // EnableClearButton.
            foreach (DbCheckedListBox chkd in CheckedListBoxes)
            {
                chkd.SearchTextChanged += SearchTextChanged;
                chkd.ItemCheck += ItemCheck;
            }
        }

        /// <summary>
        /// A check change re-evaluates the clear button over all lists, not only the one that
        /// raised the event.
        /// </summary>
        private void ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            EnableClearButton();
        }

        /// <summary>
        /// Typing search text alone is enough to enable the clear button.
        /// </summary>
        private void SearchTextChanged(object sender, System.EventArgs e)
        {
            EnableClearButton();
        }

        /// <summary>
        /// Only calls Clear on each list; btnClear.Enabled is not set here.
        /// </summary>
        private void btnClear_Click(object sender, System.EventArgs e)
        {
            foreach (DbCheckedListBox chkd in CheckedListBoxes)
            {
                chkd.Clear();
            }
        }

        /// <summary>
        /// The clear button is enabled while any list has search text or checked items; the loop
        /// stops at the first such list.
        /// </summary>
        private void EnableClearButton()
        {
            // Stays false when CheckedListBoxes has no entries, so the button is then disabled.
            bool chkedItems = false;
            foreach (DbCheckedListBox chkd in CheckedListBoxes)
            {
                // Example: three lists where only the second has one checked shop: the first gives
                // false, the second true and the loop stops, enabling the button.
                chkedItems = !string.IsNullOrEmpty(chkd.SearchText) || chkd.GetSelectedItemsIDs().Count > 0;
                if (chkedItems)
                    break;
            }

            btnClear.Enabled = chkedItems;
        }
        #endregion Checked List Search Implementation
        #region IScheduledReport Members
        /// <summary>
        /// Explicit implementation, so these members are reachable only through an IScheduledReport
        /// reference; both accessors read and write the base form's ReportName.
        /// </summary>
        string IScheduledReport.ReportName
        {
            get { return base.ReportName; }
            set { base.ReportName = value; }
        }

        /// <summary>
        /// The scheduler reads and restores the saved selections through the base form's
        /// ReportParameters.
        /// </summary>
        string IScheduledReport.ReportParameters
        {
            get { return base.ReportParameters; }
            set { base.ReportParameters = value; }
        }

        /// <summary>
        /// Prints through the base form to the named printer.
        /// </summary>
        void IScheduledReport.Print(string printer)
        {
            base.Print(printer);
        }

        /// <summary>
        /// Without a format argument the base form's default export is used for the mail.
        /// </summary>
        void IScheduledReport.SendByMail(SmtpData smtp, List<string> mailRecipients)
        {
            base.SendByMail(smtp, mailRecipients);
        }

        /// <summary>
        /// Same as the overload above but with an explicit export format.
        /// </summary>
        void IScheduledReport.SendByMail(SmtpData smtp, List<string> mailRecipients, ReportExportFormat format)
        {
            base.SendByMail(smtp, mailRecipients, format);
        }

        /// <summary>
        /// Writes the report to the given path in the chosen format through the base form.
        /// </summary>
        void IScheduledReport.Save(string path, ReportExportFormat format)
        {
            base.Save(path, format);
        }
        #endregion IScheduledReport Members
    }
}
