/*
 * Builds the withdrawal transactions report from a parameter form with date and time ranges, shop,
 * till and operator check lists, a visibility criteria combo and a detail toggle. On Load both
 * dates are set to today and the list events are hooked; on Shown the combo is set to the
 * operator's visibility, which refills the three lists. Start calls PrepareReport, which runs a
 * header query and an item query into one WithdrawalDataset, rewrites item payment texts and fills
 * the report labels before ExecuteReport shows it. Both queries read the same date, time and
 * visibility state, so they pick matching transactions, and scheduled runs reach the same base
 * report methods through IScheduledReport.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using DevExpress.XtraReports.UI;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;
using QUAVORIX.SharedData.MailParameters;

namespace Report.WithdrawalTrans
{
    public class WithdrawalForm : ReportParameterForm, IScheduledReport
    {
        private DbDateEdit edDateFrom;
        /// <summary>
        /// DbValue is read as whole minutes after midnight by both query builders through
        /// Convert.ToInt32.
        /// </summary>
        private DbTimeEdit edTimeFrom;
        /// <summary>
        /// The designer default of 1439 makes the end of the window 23:59 unless the user changes
        /// it.
        /// </summary>
        private DbTimeEdit edTimeTo;
        /// <summary>
        /// Sits beside the "Parameters set" label; nothing in this class reads or writes it after
        /// layout.
        /// </summary>
        private DbReportParameterSaver dbReportParameterSaver;
        private QUAVORIXLabelControl lblDateFrom;
        private QUAVORIXLabelControl lblTimeFrom;
        private QUAVORIXLabelControl lblDateTo;
        private QUAVORIXLabelControl lblTimeTo;
        private QUAVORIXLabelControl lblParametersSet;
        private DbCheckedListBox clbOperators;
        private DbCheckedListBox clbTills;
        private DbCheckedListBox clbShops;
        private DbDateEdit edDateTo;
        protected DbSearchComboBox cbVisibilityCriteria;
        protected QUAVORIXLabelControl lblVisibilityCriteria;
        /// <summary>
        /// Read only in SetReportLayoutVariables, where it sets whether the detail band is visible.
        /// </summary>
        private CheckEdit ckShowWithdrawalDetails;
        private DevExpress.XtraEditors.GroupControl gcShops;
        private DevExpress.XtraEditors.GroupControl gcTills;
        private DevExpress.XtraEditors.GroupControl gcOperators;
        /// <summary>
        /// Starts disabled; EnableClearButton turns it on once any list has search text or a
        /// checked item.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton btnClear;
        private readonly System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The base form uses this type as the master report for this parameter form.
        /// </summary>
        public override Type MasterReportType => typeof(WithdrawalReport);

        private IEnumerable<DbCheckedListBox> clbCollection = new DbCheckedListBox[0];

        /// <summary>
        /// Only these four payment codes get replacement text in SetItemDescription; every other
        /// code is left as the query returned it.
        /// </summary>
        private enum ItemPaymentMethod
        {
            Cash = 1,
            Card = 3,
            Voucher = 4,
            Currency = 8
        }

        public WithdrawalForm()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Links the shop and till lists and the visibility combo to the base form's currency
        /// handling. This runs after base.OnLoad.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            RegisterCurrencyFilterControls(clbShops, clbTills, cbVisibilityCriteria);
        }

        /// <summary>
        /// Disposes the designer container when it exists, then lets the base form dispose its own
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout: it also moves and resizes controls inherited from the base form, such
        /// as btnStart, btnClose and the currency and language combos, and wires the Start, Clear,
        /// visibility combo, Load and Shown handlers. Each list's fill SQL ends in a !!-prefixed
        /// macro line that stays in the text as written.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WithdrawalForm));
            this.edDateFrom = new QUAVORIX.Admin.Components.DbDateEdit();
            this.edTimeFrom = new QUAVORIX.Admin.Components.DbTimeEdit();
            this.edTimeTo = new QUAVORIX.Admin.Components.DbTimeEdit();
            this.dbReportParameterSaver = new QUAVORIX.Admin.Components.DbReportParameterSaver();
            this.lblDateFrom = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblTimeFrom = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblDateTo = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblTimeTo = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblParametersSet = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.clbOperators = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.clbTills = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.clbShops = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.edDateTo = new QUAVORIX.Admin.Components.DbDateEdit();
            this.cbVisibilityCriteria = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblVisibilityCriteria = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.ckShowWithdrawalDetails = new DevExpress.XtraEditors.CheckEdit();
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
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTimeFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTimeTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clbOperators)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clbTills)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clbShops)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckShowWithdrawalDetails.Properties)).BeginInit();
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
            this.btnClose.Location = new System.Drawing.Point(680, 453);
            this.btnClose.Size = new System.Drawing.Size(96, 37);
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(16, 453);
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
            this.lblTitle.Size = new System.Drawing.Size(784, 52);
            this.lblTitle.Text = "Withdrawal transactions";
            // 
            // gcPageOrientation
            // 
            this.gcPageOrientation.Location = new System.Drawing.Point(272, 402);
            this.gcPageOrientation.Size = new System.Drawing.Size(248, 45);
            this.gcPageOrientation.Visible = true;
            // 
            // rdGroupPortrait
            // 
            this.rdGroupPortrait.Size = new System.Drawing.Size(75, 20);
            // 
            // rdGroupLandscape
            // 
            this.rdGroupLandscape.Size = new System.Drawing.Size(75, 20);
            // 
            // lCustomReports
            // 
            this.lCustomReports.Appearance.Options.UseTextOptions = true;
            this.lCustomReports.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lCustomReports.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lCustomReports.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lCustomReports.Location = new System.Drawing.Point(425, 82);
            this.lCustomReports.Size = new System.Drawing.Size(109, 20);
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
            this.cbReportLanguage.Location = new System.Drawing.Point(130, 112);
            this.cbReportLanguage.Size = new System.Drawing.Size(96, 20);
            this.cbReportLanguage.TabIndex = 6;
            // 
            // lblReportLanguage
            // 
            this.lblReportLanguage.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblReportLanguage.Appearance.Options.UseBackColor = true;
            this.lblReportLanguage.Appearance.Options.UseTextOptions = true;
            this.lblReportLanguage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblReportLanguage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblReportLanguage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblReportLanguage.Location = new System.Drawing.Point(16, 111);
            // 
            // cbCurrency
            // 
            this.cbCurrency.Location = new System.Drawing.Point(340, 112);
            this.cbCurrency.Size = new System.Drawing.Size(64, 20);
            this.cbCurrency.TabIndex = 7;
            // 
            // lblCurrency
            // 
            this.lblCurrency.Appearance.Options.UseTextOptions = true;
            this.lblCurrency.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCurrency.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblCurrency.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblCurrency.Location = new System.Drawing.Point(279, 115);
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
            this.edDateFrom.TabIndex = 0;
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
            this.edTimeFrom.TabIndex = 1;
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
            this.edTimeTo.TabIndex = 4;
            // 
            // dbReportParameterSaver
            // 
            this.dbReportParameterSaver.Location = new System.Drawing.Point(540, 52);
            this.dbReportParameterSaver.Name = "dbReportParameterSaver";
            this.dbReportParameterSaver.SelectedIndex = -1;
            this.dbReportParameterSaver.Size = new System.Drawing.Size(236, 20);
            this.dbReportParameterSaver.TabIndex = 2;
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
            this.lblDateFrom.TabIndex = 13;
            this.lblDateFrom.Text = "Date from";
            this.lblDateFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTimeFrom
            // 
            this.lblTimeFrom.Appearance.Options.UseTextOptions = true;
            this.lblTimeFrom.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblTimeFrom.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTimeFrom.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblTimeFrom.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTimeFrom.Location = new System.Drawing.Point(250, 49);
            this.lblTimeFrom.Name = "lblTimeFrom";
            this.lblTimeFrom.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTimeFrom.Size = new System.Drawing.Size(80, 26);
            this.lblTimeFrom.TabIndex = 19;
            this.lblTimeFrom.Text = "Time from";
            this.lblTimeFrom.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
            this.lblDateTo.TabIndex = 14;
            this.lblDateTo.Text = "Date to";
            this.lblDateTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTimeTo
            // 
            this.lblTimeTo.Appearance.Options.UseTextOptions = true;
            this.lblTimeTo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblTimeTo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTimeTo.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblTimeTo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTimeTo.Location = new System.Drawing.Point(250, 79);
            this.lblTimeTo.Name = "lblTimeTo";
            this.lblTimeTo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTimeTo.Size = new System.Drawing.Size(80, 26);
            this.lblTimeTo.TabIndex = 20;
            this.lblTimeTo.Text = "Time to";
            this.lblTimeTo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblParametersSet
            // 
            this.lblParametersSet.Appearance.Options.UseTextOptions = true;
            this.lblParametersSet.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblParametersSet.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblParametersSet.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblParametersSet.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblParametersSet.Location = new System.Drawing.Point(425, 49);
            this.lblParametersSet.Name = "lblParametersSet";
            this.lblParametersSet.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblParametersSet.Size = new System.Drawing.Size(110, 26);
            this.lblParametersSet.TabIndex = 15;
            this.lblParametersSet.Text = "Parameters set";
            this.lblParametersSet.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
            this.clbOperators.Location = new System.Drawing.Point(2, 23);
            this.clbOperators.Name = "clbOperators";
            this.clbOperators.NullDescription = null;
            this.clbOperators.SearchMinNumChars = 0;
            this.clbOperators.SearchText = "";
            this.clbOperators.SelectedIndex = -1;
            this.clbOperators.ShowSearchEdit = true;
            this.clbOperators.Size = new System.Drawing.Size(244, 228);
            this.clbOperators.TabIndex = 0;
            // 
            // clbTills
            // 
            this.clbTills.CheckOnClick = true;
            this.clbTills.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbTills.ListFillSql = new string[] {
        "SELECT tills.id,CAST(tills.code AS VARCHAR(30))||' '||tills.description",
        "FROM tills, shops ",
        "WHERE shops.id=tills.shop_id ",
        "!!ShopsFilter"};
            this.clbTills.Location = new System.Drawing.Point(2, 23);
            this.clbTills.Name = "clbTills";
            this.clbTills.NullDescription = null;
            this.clbTills.SearchMinNumChars = 0;
            this.clbTills.SearchText = "";
            this.clbTills.SelectedIndex = -1;
            this.clbTills.ShowSearchEdit = true;
            this.clbTills.Size = new System.Drawing.Size(244, 228);
            this.clbTills.TabIndex = 0;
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
            this.clbShops.Location = new System.Drawing.Point(2, 23);
            this.clbShops.Name = "clbShops";
            this.clbShops.NullDescription = null;
            this.clbShops.SearchMinNumChars = 0;
            this.clbShops.SearchText = "";
            this.clbShops.SelectedIndex = -1;
            this.clbShops.ShowSearchEdit = true;
            this.clbShops.Size = new System.Drawing.Size(244, 228);
            this.clbShops.TabIndex = 36;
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
            this.edDateTo.TabIndex = 3;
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
            this.cbVisibilityCriteria.TabIndex = 8;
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
            this.lblVisibilityCriteria.Location = new System.Drawing.Point(425, 109);
            this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
            this.lblVisibilityCriteria.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblVisibilityCriteria.Size = new System.Drawing.Size(110, 26);
            this.lblVisibilityCriteria.TabIndex = 43;
            this.lblVisibilityCriteria.Text = "Visibility criteria";
            this.lblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ckShowWithdrawalDetails
            // 
            this.ckShowWithdrawalDetails.Location = new System.Drawing.Point(14, 409);
            this.ckShowWithdrawalDetails.Name = "ckShowWithdrawalDetails";
            this.ckShowWithdrawalDetails.Properties.Caption = "Show withdrawal details";
            this.ckShowWithdrawalDetails.Size = new System.Drawing.Size(250, 20);
            this.ckShowWithdrawalDetails.TabIndex = 45;
            // 
            // gcShops
            // 
            this.gcShops.Controls.Add(this.clbShops);
            this.gcShops.Location = new System.Drawing.Point(16, 145);
            this.gcShops.Name = "gcShops";
            this.gcShops.Size = new System.Drawing.Size(248, 253);
            this.gcShops.TabIndex = 9;
            this.gcShops.Text = "Shops";
            // 
            // gcTills
            // 
            this.gcTills.Controls.Add(this.clbTills);
            this.gcTills.Location = new System.Drawing.Point(272, 145);
            this.gcTills.Name = "gcTills";
            this.gcTills.Size = new System.Drawing.Size(248, 253);
            this.gcTills.TabIndex = 10;
            this.gcTills.Text = "Tills";
            // 
            // gcOperators
            // 
            this.gcOperators.Controls.Add(this.clbOperators);
            this.gcOperators.Location = new System.Drawing.Point(528, 145);
            this.gcOperators.Name = "gcOperators";
            this.gcOperators.Size = new System.Drawing.Size(248, 253);
            this.gcOperators.TabIndex = 11;
            this.gcOperators.Text = "Operators";
            // 
            // btnClear
            // 
            this.btnClear.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnClear.Enabled = false;
            this.btnClear.Location = new System.Drawing.Point(118, 453);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(96, 37);
            this.btnClear.TabIndex = 49;
            this.btnClear.Text = "Clear all";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // WithdrawalForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(784, 500);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.gcOperators);
            this.Controls.Add(this.gcTills);
            this.Controls.Add(this.gcShops);
            this.Controls.Add(this.ckShowWithdrawalDetails);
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
            this.Controls.Add(this.edDateTo);
            this.Controls.Add(this.lblDateTo);
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("WithdrawalForm.IconOptions.Icon")));
            this.IsMultiLanguageEnabled = true;
            this.MenuText = "Withdrawal transactions";
            this.Name = "WithdrawalForm";
            this.ReportName = "WithdrawalTransactions";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Bookkeeping";
            this.Text = "Report Withdrawal transactions";
            this.Load += new System.EventHandler(this.WithDrawalForm_Load);
            this.Shown += new System.EventHandler(this.WithdrawalForm_Shown);
            this.Controls.SetChildIndex(this.cbCustomReports, 0);
            this.Controls.SetChildIndex(this.lCustomReports, 0);
            this.Controls.SetChildIndex(this.gcPageOrientation, 0);
            this.Controls.SetChildIndex(this.lblDateTo, 0);
            this.Controls.SetChildIndex(this.edDateTo, 0);
            this.Controls.SetChildIndex(this.lblReportLanguage, 0);
            this.Controls.SetChildIndex(this.cbReportLanguage, 0);
            this.Controls.SetChildIndex(this.cbCurrency, 0);
            this.Controls.SetChildIndex(this.lblCurrency, 0);
            this.Controls.SetChildIndex(this.edDateFrom, 0);
            this.Controls.SetChildIndex(this.edTimeFrom, 0);
            this.Controls.SetChildIndex(this.edTimeTo, 0);
            this.Controls.SetChildIndex(this.dbReportParameterSaver, 0);
            this.Controls.SetChildIndex(this.lblDateFrom, 0);
            this.Controls.SetChildIndex(this.lblTimeFrom, 0);
            this.Controls.SetChildIndex(this.lblTimeTo, 0);
            this.Controls.SetChildIndex(this.lblParametersSet, 0);
            this.Controls.SetChildIndex(this.btnStart, 0);
            this.Controls.SetChildIndex(this.btnClose, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.lblVisibilityCriteria, 0);
            this.Controls.SetChildIndex(this.cbVisibilityCriteria, 0);
            this.Controls.SetChildIndex(this.ckShowWithdrawalDetails, 0);
            this.Controls.SetChildIndex(this.gcShops, 0);
            this.Controls.SetChildIndex(this.gcTills, 0);
            this.Controls.SetChildIndex(this.gcOperators, 0);
            this.Controls.SetChildIndex(this.btnClear, 0);
            ((System.ComponentModel.ISupportInitialize)(this.gcPageOrientation)).EndInit();
            this.gcPageOrientation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupPortrait.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupLandscape.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReportLanguage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTimeFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTimeTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clbOperators)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clbTills)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clbShops)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckShowWithdrawalDetails.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcShops)).EndInit();
            this.gcShops.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcTills)).EndInit();
            this.gcTills.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcOperators)).EndInit();
            this.gcOperators.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Both dates start at today. The event hookup runs here so that the checked lists already
        /// exist.
        /// </summary>
        private void WithDrawalForm_Load(object sender, EventArgs e)
        {
            edDateFrom.DbValue = DateTime.Now.Date;
            edDateTo.DbValue = DateTime.Now.Date; 

            // Runs once per load; a second call would attach each handler again and run
            // EnableClearButton twice per event.
            BindDbCheckedListEvent();
        }

        /// <summary>
        /// Builds the header rows of the report. Each row is one withdrawal transaction that is not
        /// deleted and whose bookkeeping date falls in the chosen dates. Rows are narrowed by the
        /// chosen shops, tills and operators; an empty selection in a list adds no filter for it.
        /// </summary>
        private string CreateWithdrawalQuery()
        {
            // The translated labels are quoted and inserted as {0} and {1}, so withdrawal_type 1
            // prints as "Withdrawals" and any other value prints as "Deposits".
            var withdrawalStr = SqlHelper.Quote(TranslateReport("Withdrawals"));
            var depositStr = SqlHelper.Quote(TranslateReport("Deposits"));
            // Operators are LEFT JOINed, so a transaction with no operator still appears with
            // empty operator code and description, while withdrawals, tills and shops are inner
            // joins made in the WHERE clause.
            var query = string.Format("select " +
                "wdt.id wdt_trans_id, " +
                "wdt.withdrawal_date date_wdt, " +
                "shops.code code_s, " +
                "shops.description description_s, " +
                "t.code code_c, " +
                "t.description description_c, " +
                "o.code code_o," +
                "o.description description_o, " +
                "wdt.withdrawal_num num_wdt, " +
                "wd.code code_wd, " +
                "wd.description description_wd, " +
                "€[wdt.amount] amount_wdt, " +
                "CASE WHEN wdt.withdrawal_type = 1 THEN {0} ELSE {1} END type_wdt, " +
                "wdt.comment_text comment_wdt " +
                "FROM withdrawal_transactions wdt " +
                "LEFT JOIN operators o ON o.id = wdt.operator_id, " +
                "withdrawals wd, " +
                "tills t, " +
                "shops ", withdrawalStr, depositStr);
            // The visibility shop macro uses GetVisibilityCriteriaId, so an empty combo falls back
            // to the operator's own criteria; each list filter is added in turn from its checked
            // IDs.
            query += "where wdt.till_id = t.id and wdt.withdrawal_id = wd.id " +
                "and wdt.shop_id = shops.id " +
                "and wdt.delete_operator_id is null " +
                "and wdt.bookkeeping_date BETWEEN " + SqlHelper.ToChar(edDateFrom.DbValue) + " AND " + SqlHelper.ToChar(edDateTo.DbValue) +
                "!!ShopsFilter " +
                VisibilityAnalyser.GetShopIDMacroFromVisibility(GetVisibilityCriteriaId().ToString()) +
                SqlHelper.GetIdListSqlFilter("wdt.shop_id",clbShops.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("wdt.till_id", clbTills.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("wdt.operator_id", clbOperators.GetSelectedItemsIDs());

            // Both values come straight from the editors' DbValue, so the header and item queries
            // see the same two numbers on a run.
            var timeFrom = Convert.ToInt32(edTimeFrom.DbValue);
            var timeTo = Convert.ToInt32(edTimeTo.DbValue);

            // Times are minutes after midnight, from 0 to 1439 (23:59). When the end is later than
            // the start, the range is a plain inclusive window: 480 to 1020 keeps 08:00 through
            // 17:00.
            if(timeTo > timeFrom)
            {
                query += string.Format("AND (DATE_MINUTES(wdt.withdrawal_date) >={0} AND DATE_MINUTES(wdt.withdrawal_date) <={1}) ", timeFrom, timeTo);
            }
            else
            {
                // When the end is not later than the start, the window wraps past midnight as an
                // OR: 1320 to 120 keeps 22:00 to 23:59 and 00:00 to 02:00, and equal values such
                // as 600 and 600 match every minute.
                if (timeFrom >= 0)
                    query += "AND (DATE_MINUTES(wdt.withdrawal_date)>=" + timeFrom + " ";

                if (timeTo <= 1439)
                    query += "OR DATE_MINUTES(wdt.withdrawal_date)<=" + timeTo + ")"; 
            }
            // The GROUP BY lists every selected column, so each transaction stays one row.
            query +=
                " GROUP BY wdt.id, " +
                "wdt.withdrawal_date, " +
                "shops.code, " +
                "shops.description , " +
                "t.code, " +
                "t.description, " +
                "o.code ," +
                "o.description, " +
                "wdt.withdrawal_num, " +
                "wd.code, " +
                "wd.description, " +
                "€[wdt.amount], " +
                "wdt.withdrawal_type, " +
                "wdt.comment_text ";
            
            // PrepareReport sorts the loaded table again on date_wdt, code_s, code_c and code_o,
            // which are these same keys.
            query += "ORDER BY wdt.withdrawal_date, shops.code, " +
                        "t.code, o.code";

            // ApplyChangeRatio is given the table alias used in this query ("wdt" here, "wt" in
            // the item query).
            return ApplyChangeRatio(query, "wdt");
        }

        /// <summary>
        /// Fills the header labels from the current form state. An empty selection in a list is
        /// printed as the translated "All".
        /// </summary>
        private void SetReportLayoutVariables(WithdrawalReport report)
        {
            // Without a logo the image control keeps whatever the report layout gives it.
            if (ReportLogo != null)
            {
                report.xpbLogo.Image = ReportLogo;
            }

            // The printed-by text comes from the logged-in operator record, so it names who ran
            // the report and not who created the transactions.
            report.xrlPrintedBy.Text = TranslateReport("Printed by {0} {1}", Globals.Operator["code"].ToString(), Globals.Operator["description"].ToString());

            // Each list is turned into a text of codes looked up by ID in its own table, with the
            // translated "All" when the selection is empty.
            string listcodes = GetCodesFromIDs("shops", clbShops.GetSelectedItemsIDs(), TranslateReport("All"), true);

            report.xrlShops.Text = listcodes;
            
            listcodes = GetCodesFromIDs("tills", clbTills.GetSelectedItemsIDs(), TranslateReport("All"), true);

            report.xrlTills.Text = listcodes;

            listcodes = GetCodesFromIDs("operators", clbOperators.GetSelectedItemsIDs(), TranslateReport("All"), true);

            report.xrlOperators.Text = listcodes;

            // The "d" and "t" format strings give the current culture's short date and short time.
            report.xrlDateRange.Text = string.Format("{0} - {1}", edDateFrom.DateTime.ToString("d"), edDateTo.DateTime.ToString("d"));

            report.xrlTimeFrame.Text = string.Format("{0} - {1}", edTimeFrom.Time.ToString("t"), edTimeTo.Time.ToString("t"));

            // The report shows two values: the visibility criteria used for this run, and the
            // operator's own visibility.
            var visCrit = Globals.SelectRecord(string.Format("select code, description from visibility_criteria where id = {0}", GetVisibilityCriteriaId()));

            report.xrlVisibilityCriteria.Text = visCrit["code"].ToString() + " " + visCrit["description"].ToString();

            var operatorVisibility = Globals.SelectRecord(string.Format("select code, description from visibility_criteria where id = {0}", Globals.Operator["visibility_criteria_id"]));

            report.xrlVisibility.Text = TranslateReport("Visibility: {0} {1}", operatorVisibility["code"].ToString(), operatorVisibility["description"].ToString());

            // Detail lines are always queried. This flag only hides or shows the detail band.
            report.DetailReport.Visible = ckShowWithdrawalDetails.Checked;
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            // The report runs only when preparation succeeds, so a failed query shows nothing.
            if (PrepareReport(out var report, out var data))
                ExecuteReport(report, data, true, null, true);
        }

        /// <summary>
        /// Both tables are loaded before any layout work. If SelectDataTables fails, nothing is
        /// sorted or labelled and false is returned.
        /// </summary>
        protected override bool PrepareReport(out DevExpress.XtraReports.UI.XtraReport report, out System.Data.DataSet data)
        {
            var dataSet = new WithdrawalDataset();
            var withdrawalReport = new WithdrawalReport();
            // The out parameters are set before any return, so on a false return the caller still
            // gets the empty dataset and report objects.
            data = dataSet;
            report = withdrawalReport;

            RegisterCurrencyLabel(withdrawalReport.xrlCurrency, false);

            cbCustomReports.LoadReportState(withdrawalReport);

            var queries = new ReportQueries();
            // The header query is added before the item query; both go to SelectDataTables in one
            // call.
            queries.Add(dataSet, "Withdrawal_data", CreateWithdrawalQuery());
            queries.Add(dataSet, "withdrawal_trans_item", CreateWithdrawalTransItemQuery());

            if (!SelectDataTables(queries))
                return false;

            // Sorts again on the client with the same keys as the SQL ORDER BY.
            SortDataTable(dataSet, "withdrawal_data",
                new[]{
                    "date_wdt",
                    "code_s",
                    "code_c",
                    "code_o"
                });

            // This must run after the data is loaded, because it overwrites payment_desc in the
            // fetched rows.
            SetItemDescription(dataSet);

            SetReportLayoutVariables(withdrawalReport);

            return true;
        }

        /// <summary>
        /// The enum values match the payment_type codes stored in withdrawal_trans_items. For Cash
        /// the text is replaced by a translated word. For Card, Voucher and Currency it is replaced
        /// by the matching joined description. Any other code keeps the localized payment
        /// description from the query.
        /// </summary>
        private void SetItemDescription(WithdrawalDataset dataSet)
        {
            foreach (WithdrawalDataset.withdrawal_trans_itemRow row in dataSet.withdrawal_trans_item)
            {
                switch (SafeConvert.ToInt32(row["payment_type"]))
                {
                    case (int)ItemPaymentMethod.Cash:
                        row["payment_desc"] = TranslateReport("Cash");
                        break;
                    case (int)ItemPaymentMethod.Card:
                        // The credit card, voucher and currency descriptions come from LEFT JOINs,
                        // so a missing joined row leaves payment_desc null for that line.
                        row["payment_desc"] = row["credit_card_desc"];
                        break;
                    case (int)ItemPaymentMethod.Voucher:
                        row["payment_desc"] = row["voucher_desc"];
                        break;
                    case (int)ItemPaymentMethod.Currency:
                        row["payment_desc"] = row["currency_desc"];
                        break;
                }
            }
        }

        /// <summary>
        /// Builds the detail lines for each transaction. They link to header rows through
        /// withdrawal_transaction_id. Payment and voucher names use the operator-language
        /// translation where one exists, and fall back to the base description.
        /// </summary>
        private string CreateWithdrawalTransItemQuery()
        {
            // Only the date range, deletion, time window and !!ShopsFilter narrow this query; the
            // checked shops, tills and operators and the visibility shop macro from the header
            // query are not added here. The inner join on items means a transaction with no items
            // adds no rows here.
            string query = $@"SELECT 
                wti.id withdrawal_trans_item_id, 
                wti.withdrawal_trans_id withdrawal_transaction_id, 
                wti.payment_type payment_type, 
                COALESCE(lp.description, p.description) payment_desc, 
                c.description currency_desc, 
                COALESCE(lv.description, v.description) voucher_desc, 
                cc.description credit_card_desc, 
                wti.quantity quantity, 
                €[wti.value] as value
                FROM withdrawal_transactions wt 
                INNER JOIN withdrawal_trans_items wti ON (wti.withdrawal_trans_id = wt.id)
                INNER JOIN shops ON (wt.shop_id = shops.id)
                LEFT JOIN payments p on p.id = wti.payment_id 
                LEFT JOIN lan_payments lp ON lp.parent_id = p.id AND lp.field_name='DESCRIPTION' AND lp.language_id = {QUAVORIX.Translation.Trl.OperatorLanguageID}
                LEFT JOIN currencies c on c.id = wti.currency_id 
                LEFT JOIN vouchers v on v.id = wti.voucher_id 
                LEFT JOIN lan_vouchers lv ON lv.parent_id = v.id AND lv.field_name='DESCRIPTION' AND lv.language_id = {QUAVORIX.Translation.Trl.OperatorLanguageID}
                LEFT JOIN credit_cards cc on cc.id = wti.credit_card_id 
                WHERE wt.bookkeeping_date BETWEEN {SqlHelper.ToChar(edDateFrom.DbValue)} AND {SqlHelper.ToChar(edDateTo.DbValue)} AND wt.delete_operator_id IS null !!ShopsFilter ";

            // Read from the same editors as CreateWithdrawalQuery, so both window branches choose
            // the same case for a given pair.
            var timeFrom = Convert.ToInt32(edTimeFrom.DbValue);
            var timeTo = Convert.ToInt32(edTimeTo.DbValue);
            // This time window must stay in step with the one in CreateWithdrawalQuery. Otherwise
            // detail lines would be picked by different hours than their header rows.
            if (timeTo > timeFrom)
            {
                query += $"AND (DATE_MINUTES(wt.withdrawal_date) >= {timeFrom} AND DATE_MINUTES(wt.withdrawal_date) <= {timeTo}) ";
            }
            else
            {
                // Same wrap rule as the header query: 1320 to 120 keeps minutes from 22:00 on and
                // up to 02:00.
                if (timeFrom >= 0)
                    query += $"AND (DATE_MINUTES(wt.withdrawal_date) >= {timeFrom} ";
                if (timeTo <= 1439)
                    query += "OR DATE_MINUTES(wt.withdrawal_date) <= " + timeTo + ")";
            }

            return ApplyChangeRatio(query, "wt");
        }

        /// <summary>
        /// The list queries expand visibility macros, so the macros are switched to the chosen
        /// criteria only while the three lists refill.
        /// </summary>
        private void CbVisibilityCriteria_EditValueChanged(object sender, EventArgs e)
        {
            VisibilityAnalyser.RefreshVisibilityMacros(GetVisibilityCriteriaId().ToString(), Admin.ReadOnlyPricelevelIDs);

            clbOperators.FillListBox();
            clbShops.FillListBox();
            clbTills.FillListBox();

            // This restores the operator's own visibility macros, so later queries are not left
            // scoped to the criteria picked here. It must run after the FillListBox calls.
            VisibilityAnalyser.RefreshVisibilityMacros(Globals.Operator["visibility_criteria_id"].ToString(), Admin.ReadOnlyPricelevelIDs);
        }

        /// <summary>
        /// Setting the combo raises EditValueChanged, which fills the shop, till and operator lists
        /// for the operator's own visibility.
        /// </summary>
        private void WithdrawalForm_Shown(object sender, EventArgs e)
        {
            cbVisibilityCriteria.DbValue = Convert.ToInt32(Globals.Operator["visibility_criteria_id"]);
        }

        /// <summary>
        /// When nothing is chosen in the combo (DBNull), the operator's own visibility criteria is
        /// used instead.
        /// </summary>
        private int GetVisibilityCriteriaId()
        {
            int vizId = SafeConvert.ToInt32(Globals.Operator["visibility_criteria_id"]);
            if (cbVisibilityCriteria.DbValue != DBNull.Value)
                vizId = SafeConvert.ToInt32(cbVisibilityCriteria.DbValue); //Selected value
            return vizId;
        }

        /// <summary>
        /// Hooks every list returned by CheckedListBoxes so any check or search change updates the
        /// Clear button.
        /// </summary>
        private void BindDbCheckedListEvent()
        {
            foreach (var item in CheckedListBoxes)
            {
                item.SearchTextChanged += SearchTextChanged;
                item.ItemCheck += ItemCheck;
            }
        }

        /// <summary>
        /// Both handlers only re-evaluate the Clear button across all lists, not just the sender.
        /// </summary>
        private void ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            EnableClearButton();
        }

        private void SearchTextChanged(object sender, EventArgs e)
        {
            EnableClearButton();
        }

        /// <summary>
        /// Clearing the lists does not change the date, time or visibility fields.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            // No EnableClearButton call follows, so the button state after clearing depends on the
            // events the lists raise while clearing.
            foreach (var item in CheckedListBoxes)
            {
                item.Clear();
            }
        }

        /// <summary>
        /// The Clear button is enabled as soon as any list has search text or a checked item. The
        /// loop stops at the first one found.
        /// </summary>
        private void EnableClearButton()
        {
            var enableButton = false;
            foreach (var item in CheckedListBoxes)
            {
                // Each pass overwrites the flag, so the break is what keeps a true found in an
                // earlier list from being reset by a later empty one.
                enableButton = !String.IsNullOrEmpty(item.SearchText) || (item.GetSelectedItemsIDs().Count > 0);

                if (enableButton)
                    break;
            }

            btnClear.Enabled = enableButton;
        }

        #region IScheduledReport Members

        /// <summary>
        /// Scheduled runs reach the base form's report name, parameters and output methods through
        /// these explicit members.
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

        /// <summary>
        /// The parameters text is read and written through the base form's ReportParameters, so a
        /// scheduled run sees the same value as the form.
        /// </summary>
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

        /// <summary>
        /// Prints to the named printer through the base form's Print.
        /// </summary>
        void IScheduledReport.Print(string printer)
        {
            Print(printer);
        }

        void IScheduledReport.SendByMail(SmtpData smtp, System.Collections.Generic.List<string> mailRecipients)
        {
            SendByMail(smtp, mailRecipients);
        }

        /// <summary>
        /// This overload also passes the export format to the base SendByMail.
        /// </summary>
        void IScheduledReport.SendByMail(SmtpData smtp, System.Collections.Generic.List<string> mailRecipients, ReportExportFormat format)
        {
            SendByMail(smtp, mailRecipients, format);
        }

        /// <summary>
        /// Saves the report to the given path in the given format through the base form's Save.
        /// </summary>
        void IScheduledReport.Save(string path, ReportExportFormat format)
        {
            Save(path, format);
        }
                
        #endregion
    }
}
