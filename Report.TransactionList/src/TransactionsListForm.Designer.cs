using System.Collections.Generic;
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData.MailParameters;

namespace Report.TransactionList
{
    partial class TransactionsListForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Ablauf-gesteuerter Codebereich

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TransactionsListForm));
            this.lblDateTo = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblDateFrom = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edDateTo = new QUAVORIX.Admin.Components.DbDateEdit();
            this.edDateFrom = new QUAVORIX.Admin.Components.DbDateEdit();
            this.cbVisibilityCriteria = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblVisibilityCriteria = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblParametersSet = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.dbReportParameterSaver = new QUAVORIX.Admin.Components.DbReportParameterSaver();
            this.lblTimeTo = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblTimeFrom = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edTimeTo = new QUAVORIX.Admin.Components.DbTimeEdit();
            this.edTimeFrom = new QUAVORIX.Admin.Components.DbTimeEdit();
            this.gcShops = new DevExpress.XtraEditors.GroupControl();
            this.clbShops = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.gcTills = new DevExpress.XtraEditors.GroupControl();
            this.clbTills = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.gcOperators = new DevExpress.XtraEditors.GroupControl();
            this.clbOperators = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.gbCustomer = new DevExpress.XtraEditors.GroupControl();
            this.lblWildcardNumber = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edWildcardNmber = new QUAVORIX.Admin.Components.DbTextEdit();
            this.cbCustomer = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.clbPaymentTypes = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.gcPaymentTypes = new DevExpress.XtraEditors.GroupControl();
            this.gcPayments = new DevExpress.XtraEditors.GroupControl();
            this.clbPayments = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.edTransNumTo = new QUAVORIX.Admin.Components.DbTextEdit();
            this.edTransNumFrom = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblTransNumTo = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblTransNumFrom = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.chkIncludeDeletedTransactions = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.chkIncludeTransactionComments = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.btnClear = new DevExpress.XtraEditors.SimpleButton();
            this.chkForceGstCalculation = new QUAVORIX.Admin.Components.DbCheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.gcPageOrientation)).BeginInit();
            this.gcPageOrientation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupPortrait.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupLandscape.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReportLanguage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTimeTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTimeFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcShops)).BeginInit();
            this.gcShops.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbShops)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcTills)).BeginInit();
            this.gcTills.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbTills)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcOperators)).BeginInit();
            this.gcOperators.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbOperators)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbCustomer)).BeginInit();
            this.gbCustomer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edWildcardNmber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCustomer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clbPaymentTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcPaymentTypes)).BeginInit();
            this.gcPaymentTypes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcPayments)).BeginInit();
            this.gcPayments.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbPayments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edTransNumTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTransNumFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeDeletedTransactions.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeTransactionComments.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkForceGstCalculation.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(680, 536);
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(16, 536);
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
            this.lblTitle.Text = "Transactions list";
            // 
            // gcPageOrientation
            // 
            this.gcPageOrientation.Location = new System.Drawing.Point(220, 536);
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
            this.lCustomReports.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lCustomReports.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lCustomReports.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lCustomReports.Location = new System.Drawing.Point(437, 78);
            this.lCustomReports.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lCustomReports.Visible = true;
            // 
            // cbCustomReports
            // 
            this.cbCustomReports.Location = new System.Drawing.Point(544, 78);
            this.cbCustomReports.Size = new System.Drawing.Size(232, 20);
            this.cbCustomReports.Visible = true;
            // 
            // cbReportLanguage
            // 
            this.cbReportLanguage.Location = new System.Drawing.Point(130, 138);
            this.cbReportLanguage.Size = new System.Drawing.Size(134, 20);
            this.cbReportLanguage.TabIndex = 8;
            // 
            // lblReportLanguage
            // 
            this.lblReportLanguage.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblReportLanguage.Appearance.Options.UseBackColor = true;
            this.lblReportLanguage.Appearance.Options.UseTextOptions = true;
            this.lblReportLanguage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblReportLanguage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblReportLanguage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblReportLanguage.Location = new System.Drawing.Point(16, 141);
            // 
            // cbCurrency
            // 
            this.cbCurrency.Location = new System.Drawing.Point(331, 138);
            this.cbCurrency.Size = new System.Drawing.Size(134, 20);
            this.cbCurrency.TabIndex = 9;
            // 
            // lblCurrency
            // 
            this.lblCurrency.Appearance.Options.UseTextOptions = true;
            this.lblCurrency.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCurrency.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblCurrency.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblCurrency.Location = new System.Drawing.Point(274, 141);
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
            this.lblDateTo.Size = new System.Drawing.Size(106, 26);
            this.lblDateTo.TabIndex = 7;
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
            this.lblDateFrom.Size = new System.Drawing.Size(106, 26);
            this.lblDateFrom.TabIndex = 5;
            this.lblDateFrom.Text = "Date from";
            this.lblDateFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
            this.edDateTo.Properties.NullDate = "";
            this.edDateTo.Size = new System.Drawing.Size(96, 20);
            this.edDateTo.TabIndex = 3;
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
            this.edDateFrom.Properties.NullDate = "";
            this.edDateFrom.Size = new System.Drawing.Size(96, 20);
            this.edDateFrom.TabIndex = 6;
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
        "!!VisibilityTableFilter"};
            this.cbVisibilityCriteria.Cursor = System.Windows.Forms.Cursors.Default;
            this.cbVisibilityCriteria.DbController = null;
            this.cbVisibilityCriteria.DbFieldName = "VISIBILITY_CRITERIA_ID";
            this.cbVisibilityCriteria.EditValue = "";
            this.cbVisibilityCriteria.EditWidth = 80;
            this.cbVisibilityCriteria.LabelControl = this.lblVisibilityCriteria;
            this.cbVisibilityCriteria.Location = new System.Drawing.Point(130, 112);
            this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
            this.cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbVisibilityCriteria.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbVisibilityCriteria.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbVisibilityCriteria.Size = new System.Drawing.Size(275, 20);
            this.cbVisibilityCriteria.TabIndex = 16;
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
            this.lblVisibilityCriteria.Location = new System.Drawing.Point(16, 109);
            this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
            this.lblVisibilityCriteria.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblVisibilityCriteria.Size = new System.Drawing.Size(106, 26);
            this.lblVisibilityCriteria.TabIndex = 15;
            this.lblVisibilityCriteria.Text = "Visibility criteria";
            this.lblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblParametersSet
            // 
            this.lblParametersSet.Appearance.Options.UseTextOptions = true;
            this.lblParametersSet.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblParametersSet.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblParametersSet.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblParametersSet.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblParametersSet.Location = new System.Drawing.Point(432, 52);
            this.lblParametersSet.Name = "lblParametersSet";
            this.lblParametersSet.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblParametersSet.Size = new System.Drawing.Size(106, 20);
            this.lblParametersSet.TabIndex = 11;
            this.lblParametersSet.Text = "Parameters set";
            this.lblParametersSet.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dbReportParameterSaver
            // 
            this.dbReportParameterSaver.Location = new System.Drawing.Point(544, 52);
            this.dbReportParameterSaver.Name = "dbReportParameterSaver";
            this.dbReportParameterSaver.SelectedIndex = -1;
            this.dbReportParameterSaver.Size = new System.Drawing.Size(232, 20);
            this.dbReportParameterSaver.TabIndex = 2;
            // 
            // lblTimeTo
            // 
            this.lblTimeTo.Appearance.Options.UseTextOptions = true;
            this.lblTimeTo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblTimeTo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTimeTo.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblTimeTo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTimeTo.Location = new System.Drawing.Point(249, 79);
            this.lblTimeTo.Name = "lblTimeTo";
            this.lblTimeTo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTimeTo.Size = new System.Drawing.Size(80, 26);
            this.lblTimeTo.TabIndex = 62;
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
            this.lblTimeFrom.Location = new System.Drawing.Point(249, 49);
            this.lblTimeFrom.Name = "lblTimeFrom";
            this.lblTimeFrom.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTimeFrom.Size = new System.Drawing.Size(80, 26);
            this.lblTimeFrom.TabIndex = 61;
            this.lblTimeFrom.Text = "Time from";
            this.lblTimeFrom.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // edTimeTo
            // 
            this.edTimeTo.DbController = null;
            this.edTimeTo.DbFieldName = null;
            this.edTimeTo.DbValue = ((object)(0));
            this.edTimeTo.DefaultValue = 1439;
            this.edTimeTo.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edTimeTo.Location = new System.Drawing.Point(341, 82);
            this.edTimeTo.Name = "edTimeTo";
            this.edTimeTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edTimeTo.Properties.Mask.EditMask = "HH:mm";
            this.edTimeTo.Size = new System.Drawing.Size(64, 20);
            this.edTimeTo.TabIndex = 4;
            // 
            // edTimeFrom
            // 
            this.edTimeFrom.DbController = null;
            this.edTimeFrom.DbFieldName = null;
            this.edTimeFrom.DbValue = ((object)(0));
            this.edTimeFrom.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edTimeFrom.Location = new System.Drawing.Point(341, 52);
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
            this.gcShops.Location = new System.Drawing.Point(16, 172);
            this.gcShops.Name = "gcShops";
            this.gcShops.Size = new System.Drawing.Size(248, 130);
            this.gcShops.TabIndex = 10;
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
            this.clbShops.ShowSearchEdit = true;
            this.clbShops.Size = new System.Drawing.Size(244, 108);
            this.clbShops.TabIndex = 22;
            // 
            // gcTills
            // 
            this.gcTills.Controls.Add(this.clbTills);
            this.gcTills.Location = new System.Drawing.Point(275, 172);
            this.gcTills.Name = "gcTills";
            this.gcTills.Size = new System.Drawing.Size(248, 130);
            this.gcTills.TabIndex = 11;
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
            this.clbTills.ShowSearchEdit = true;
            this.clbTills.Size = new System.Drawing.Size(244, 108);
            this.clbTills.TabIndex = 23;
            // 
            // gcOperators
            // 
            this.gcOperators.Controls.Add(this.clbOperators);
            this.gcOperators.Location = new System.Drawing.Point(528, 172);
            this.gcOperators.Name = "gcOperators";
            this.gcOperators.Size = new System.Drawing.Size(248, 263);
            this.gcOperators.TabIndex = 12;
            this.gcOperators.Text = "Operators";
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
            this.clbOperators.Size = new System.Drawing.Size(244, 241);
            this.clbOperators.TabIndex = 0;
            // 
            // gbCustomer
            // 
            this.gbCustomer.Controls.Add(this.lblWildcardNumber);
            this.gbCustomer.Controls.Add(this.edWildcardNmber);
            this.gbCustomer.Controls.Add(this.cbCustomer);
            this.gbCustomer.Location = new System.Drawing.Point(16, 441);
            this.gbCustomer.Name = "gbCustomer";
            this.gbCustomer.Size = new System.Drawing.Size(507, 85);
            this.gbCustomer.TabIndex = 15;
            this.gbCustomer.Text = "Optional customer selection";
            // 
            // lblWildcardNumber
            // 
            this.lblWildcardNumber.Appearance.Options.UseTextOptions = true;
            this.lblWildcardNumber.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblWildcardNumber.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblWildcardNumber.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblWildcardNumber.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblWildcardNumber.Location = new System.Drawing.Point(3, 55);
            this.lblWildcardNumber.Name = "lblWildcardNumber";
            this.lblWildcardNumber.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblWildcardNumber.Size = new System.Drawing.Size(129, 26);
            this.lblWildcardNumber.TabIndex = 21;
            this.lblWildcardNumber.Text = "Wildcard number";
            this.lblWildcardNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edWildcardNmber
            // 
            this.edWildcardNmber.DbController = null;
            this.edWildcardNmber.DbFieldName = null;
            this.edWildcardNmber.Location = new System.Drawing.Point(138, 58);
            this.edWildcardNmber.Name = "edWildcardNmber";
            this.edWildcardNmber.Size = new System.Drawing.Size(355, 20);
            this.edWildcardNmber.TabIndex = 1;
            // 
            // cbCustomer
            // 
            this.cbCustomer.ComboFillSql = new string[] {
        "SELECT id, card_num,code, description",
        "FROM customers",
        "!!VisibilityChildFilter",
        "ORDER BY card_num"};
            this.cbCustomer.DbController = null;
            this.cbCustomer.DbFieldName = null;
            this.cbCustomer.EditValue = ((object)(resources.GetObject("cbCustomer.EditValue")));
            this.cbCustomer.EditWidth = 80;
            this.cbCustomer.Location = new System.Drawing.Point(5, 28);
            this.cbCustomer.Name = "cbCustomer";
            this.cbCustomer.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbCustomer.SearchColumnNames = new string[] {
        "Card Num",
        "Code",
        "Description"};
            this.cbCustomer.Size = new System.Drawing.Size(488, 20);
            this.cbCustomer.TabIndex = 20;
            this.cbCustomer.ToOpenFormName = null;
            // 
            // clbPaymentTypes
            // 
            this.clbPaymentTypes.CheckOnClick = false;
            this.clbPaymentTypes.Cursor = System.Windows.Forms.Cursors.Default;
            this.clbPaymentTypes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbPaymentTypes.ListFillSql = new string[0];
            this.clbPaymentTypes.Location = new System.Drawing.Point(2, 20);
            this.clbPaymentTypes.Name = "clbPaymentTypes";
            this.clbPaymentTypes.NullDescription = null;
            this.clbPaymentTypes.SearchMinNumChars = 0;
            this.clbPaymentTypes.SearchText = "";
            this.clbPaymentTypes.SelectedIndex = -1;
            this.clbPaymentTypes.ShowSearchEdit = true;
            this.clbPaymentTypes.Size = new System.Drawing.Size(244, 108);
            this.clbPaymentTypes.TabIndex = 68;
            this.clbPaymentTypes.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.clbPaymentTypes_ItemCheck);
            // 
            // gcPaymentTypes
            // 
            this.gcPaymentTypes.Controls.Add(this.clbPaymentTypes);
            this.gcPaymentTypes.Location = new System.Drawing.Point(16, 305);
            this.gcPaymentTypes.Name = "gcPaymentTypes";
            this.gcPaymentTypes.Size = new System.Drawing.Size(248, 130);
            this.gcPaymentTypes.TabIndex = 13;
            this.gcPaymentTypes.Text = "Payment types";
            // 
            // gcPayments
            // 
            this.gcPayments.Controls.Add(this.clbPayments);
            this.gcPayments.Location = new System.Drawing.Point(275, 305);
            this.gcPayments.Name = "gcPayments";
            this.gcPayments.Size = new System.Drawing.Size(248, 130);
            this.gcPayments.TabIndex = 14;
            this.gcPayments.Text = "Payments";
            // 
            // clbPayments
            // 
            this.clbPayments.CheckOnClick = true;
            this.clbPayments.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbPayments.ListFillSql = new string[0];
            this.clbPayments.Location = new System.Drawing.Point(2, 20);
            this.clbPayments.Name = "clbPayments";
            this.clbPayments.NullDescription = null;
            this.clbPayments.SearchMinNumChars = 0;
            this.clbPayments.SearchText = "";
            this.clbPayments.SelectedIndex = -1;
            this.clbPayments.ShowSearchEdit = true;
            this.clbPayments.Size = new System.Drawing.Size(244, 108);
            this.clbPayments.TabIndex = 22;
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.edTransNumTo);
            this.groupControl1.Controls.Add(this.edTransNumFrom);
            this.groupControl1.Controls.Add(this.lblTransNumTo);
            this.groupControl1.Controls.Add(this.lblTransNumFrom);
            this.groupControl1.Location = new System.Drawing.Point(530, 441);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(246, 85);
            this.groupControl1.TabIndex = 16;
            this.groupControl1.Text = "Transaction number";
            // 
            // edTransNumTo
            // 
            this.edTransNumTo.DbController = null;
            this.edTransNumTo.DbFieldName = null;
            this.edTransNumTo.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Integer;
            this.edTransNumTo.Location = new System.Drawing.Point(104, 58);
            this.edTransNumTo.Name = "edTransNumTo";
            this.edTransNumTo.Properties.Appearance.Options.UseTextOptions = true;
            this.edTransNumTo.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.edTransNumTo.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edTransNumTo.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edTransNumTo.Size = new System.Drawing.Size(83, 20);
            this.edTransNumTo.TabIndex = 0;
            // 
            // edTransNumFrom
            // 
            this.edTransNumFrom.DbController = null;
            this.edTransNumFrom.DbFieldName = null;
            this.edTransNumFrom.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Integer;
            this.edTransNumFrom.Location = new System.Drawing.Point(104, 28);
            this.edTransNumFrom.Name = "edTransNumFrom";
            this.edTransNumFrom.Properties.Appearance.Options.UseTextOptions = true;
            this.edTransNumFrom.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.edTransNumFrom.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edTransNumFrom.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edTransNumFrom.Size = new System.Drawing.Size(83, 20);
            this.edTransNumFrom.TabIndex = 23;
            // 
            // lblTransNumTo
            // 
            this.lblTransNumTo.Appearance.Options.UseTextOptions = true;
            this.lblTransNumTo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTransNumTo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTransNumTo.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblTransNumTo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTransNumTo.Location = new System.Drawing.Point(8, 55);
            this.lblTransNumTo.Name = "lblTransNumTo";
            this.lblTransNumTo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTransNumTo.Size = new System.Drawing.Size(85, 26);
            this.lblTransNumTo.TabIndex = 9;
            this.lblTransNumTo.Text = "To";
            this.lblTransNumTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTransNumFrom
            // 
            this.lblTransNumFrom.Appearance.Options.UseTextOptions = true;
            this.lblTransNumFrom.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTransNumFrom.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTransNumFrom.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblTransNumFrom.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTransNumFrom.Location = new System.Drawing.Point(8, 25);
            this.lblTransNumFrom.Name = "lblTransNumFrom";
            this.lblTransNumFrom.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTransNumFrom.Size = new System.Drawing.Size(85, 26);
            this.lblTransNumFrom.TabIndex = 8;
            this.lblTransNumFrom.Text = "From";
            this.lblTransNumFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkIncludeDeletedTransactions
            // 
            this.chkIncludeDeletedTransactions.DbController = null;
            this.chkIncludeDeletedTransactions.DbFieldName = null;
            this.chkIncludeDeletedTransactions.Location = new System.Drawing.Point(471, 101);
            this.chkIncludeDeletedTransactions.Name = "chkIncludeDeletedTransactions";
            this.chkIncludeDeletedTransactions.Properties.Caption = "Include deleted transactions";
            this.chkIncludeDeletedTransactions.Size = new System.Drawing.Size(305, 19);
            this.chkIncludeDeletedTransactions.TabIndex = 5;
            // 
            // chkIncludeTransactionComments
            // 
            this.chkIncludeTransactionComments.DbController = null;
            this.chkIncludeTransactionComments.DbFieldName = null;
            this.chkIncludeTransactionComments.Location = new System.Drawing.Point(471, 120);
            this.chkIncludeTransactionComments.Name = "chkIncludeTransactionComments";
            this.chkIncludeTransactionComments.Properties.Caption = "Include transaction comments";
            this.chkIncludeTransactionComments.Size = new System.Drawing.Size(305, 19);
            this.chkIncludeTransactionComments.TabIndex = 7;
            // 
            // btnClear
            // 
            this.btnClear.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnClear.Enabled = false;
            this.btnClear.Location = new System.Drawing.Point(118, 536);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(96, 35);
            this.btnClear.TabIndex = 3;
            this.btnClear.Text = "Clear all";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // chkForceGstCalculation
            // 
            this.chkForceGstCalculation.DbController = null;
            this.chkForceGstCalculation.DbFieldName = null;
            this.chkForceGstCalculation.Location = new System.Drawing.Point(471, 139);
            this.chkForceGstCalculation.Name = "chkForceGstCalculation";
            this.chkForceGstCalculation.Properties.Caption = "Force GST calculation";
            this.chkForceGstCalculation.Size = new System.Drawing.Size(305, 19);
            this.chkForceGstCalculation.TabIndex = 74;
            // 
            // TransactionsListForm
            // 
            this.ClientSize = new System.Drawing.Size(784, 585);
            this.Controls.Add(this.chkForceGstCalculation);
            this.Controls.Add(this.chkIncludeTransactionComments);
            this.Controls.Add(this.chkIncludeDeletedTransactions);
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.gcPayments);
            this.Controls.Add(this.gcPaymentTypes);
            this.Controls.Add(this.gbCustomer);
            this.Controls.Add(this.gcShops);
            this.Controls.Add(this.gcTills);
            this.Controls.Add(this.gcOperators);
            this.Controls.Add(this.lblTimeTo);
            this.Controls.Add(this.lblTimeFrom);
            this.Controls.Add(this.edTimeTo);
            this.Controls.Add(this.edTimeFrom);
            this.Controls.Add(this.cbVisibilityCriteria);
            this.Controls.Add(this.lblVisibilityCriteria);
            this.Controls.Add(this.lblParametersSet);
            this.Controls.Add(this.dbReportParameterSaver);
            this.Controls.Add(this.lblDateTo);
            this.Controls.Add(this.lblDateFrom);
            this.Controls.Add(this.edDateTo);
            this.Controls.Add(this.edDateFrom);
            this.Controls.Add(this.btnClear);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "Transactions list";
            this.Name = "TransactionsListForm";
            this.ReportName = "TransactionsList";
            this.RibbonButtonGroupName = "Other Reports";
            this.RibbonPageGroupName = "Bookkeeping";
            this.Text = "Transactions list";
            this.Load += new System.EventHandler(this.TransactionsListForm_Load);
            this.Shown += new System.EventHandler(this.TransactionsListForm_Shown);
            this.Controls.SetChildIndex(this.cbCustomReports, 0);
            this.Controls.SetChildIndex(this.lCustomReports, 0);
            this.Controls.SetChildIndex(this.gcPageOrientation, 0);
            this.Controls.SetChildIndex(this.btnClear, 0);
            this.Controls.SetChildIndex(this.cbCurrency, 0);
            this.Controls.SetChildIndex(this.lblCurrency, 0);
            this.Controls.SetChildIndex(this.lblReportLanguage, 0);
            this.Controls.SetChildIndex(this.cbReportLanguage, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.edDateFrom, 0);
            this.Controls.SetChildIndex(this.edDateTo, 0);
            this.Controls.SetChildIndex(this.lblDateFrom, 0);
            this.Controls.SetChildIndex(this.lblDateTo, 0);
            this.Controls.SetChildIndex(this.dbReportParameterSaver, 0);
            this.Controls.SetChildIndex(this.lblParametersSet, 0);
            this.Controls.SetChildIndex(this.lblVisibilityCriteria, 0);
            this.Controls.SetChildIndex(this.cbVisibilityCriteria, 0);
            this.Controls.SetChildIndex(this.edTimeFrom, 0);
            this.Controls.SetChildIndex(this.edTimeTo, 0);
            this.Controls.SetChildIndex(this.lblTimeFrom, 0);
            this.Controls.SetChildIndex(this.lblTimeTo, 0);
            this.Controls.SetChildIndex(this.gcOperators, 0);
            this.Controls.SetChildIndex(this.gcTills, 0);
            this.Controls.SetChildIndex(this.gcShops, 0);
            this.Controls.SetChildIndex(this.gbCustomer, 0);
            this.Controls.SetChildIndex(this.gcPaymentTypes, 0);
            this.Controls.SetChildIndex(this.gcPayments, 0);
            this.Controls.SetChildIndex(this.groupControl1, 0);
            this.Controls.SetChildIndex(this.chkIncludeDeletedTransactions, 0);
            this.Controls.SetChildIndex(this.chkIncludeTransactionComments, 0);
            this.Controls.SetChildIndex(this.btnStart, 0);
            this.Controls.SetChildIndex(this.btnClose, 0);
            this.Controls.SetChildIndex(this.chkForceGstCalculation, 0);
            ((System.ComponentModel.ISupportInitialize)(this.gcPageOrientation)).EndInit();
            this.gcPageOrientation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupPortrait.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupLandscape.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReportLanguage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTimeTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTimeFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcShops)).EndInit();
            this.gcShops.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbShops)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcTills)).EndInit();
            this.gcTills.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbTills)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcOperators)).EndInit();
            this.gcOperators.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbOperators)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbCustomer)).EndInit();
            this.gbCustomer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edWildcardNmber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCustomer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clbPaymentTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcPaymentTypes)).EndInit();
            this.gcPaymentTypes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcPayments)).EndInit();
            this.gcPayments.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbPayments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edTransNumTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTransNumFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeDeletedTransactions.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeTransactionComments.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkForceGstCalculation.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region IScheduledReport Members

        string QUAVORIX.Admin.Components.IScheduledReport.ReportName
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

        string QUAVORIX.Admin.Components.IScheduledReport.ReportParameters
        {
            get
            {
                return this.ReportParameters;
            }

            set
            {
                this.ReportParameters = value;
            }
        }

        void QUAVORIX.Admin.Components.IScheduledReport.Print(string printer)
        {
            this.Print(printer);
        }

        void QUAVORIX.Admin.Components.IScheduledReport.SendByMail(SmtpData smtp, List<string> mailRecipients)
        {
            this.SendByMail(smtp, mailRecipients);
        }

        void QUAVORIX.Admin.Components.IScheduledReport.SendByMail(SmtpData smtp, List<string> mailRecipients, ReportExportFormat format)
        {
            this.SendByMail(smtp, mailRecipients, format);
        }

        void QUAVORIX.Admin.Components.IScheduledReport.Save(string path, ReportExportFormat format)
        {
            this.Save(path, format);
        }
        #endregion

        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDateTo;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDateFrom;
        private QUAVORIX.Admin.Components.DbDateEdit edDateTo;
        private QUAVORIX.Admin.Components.DbDateEdit edDateFrom;
        protected QUAVORIX.Admin.Components.DbSearchComboBox cbVisibilityCriteria;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblVisibilityCriteria;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblParametersSet;
        private QUAVORIX.Admin.Components.DbReportParameterSaver dbReportParameterSaver;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblTimeTo;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblTimeFrom;
        private QUAVORIX.Admin.Components.DbTimeEdit edTimeTo;
        private QUAVORIX.Admin.Components.DbTimeEdit edTimeFrom;
        private DevExpress.XtraEditors.GroupControl gcShops;
        private QUAVORIX.Admin.Components.DbCheckedListBox clbShops;
        private DevExpress.XtraEditors.GroupControl gcTills;
        private QUAVORIX.Admin.Components.DbCheckedListBox clbTills;
        private DevExpress.XtraEditors.GroupControl gcOperators;
        private QUAVORIX.Admin.Components.DbCheckedListBox clbOperators;
        private DevExpress.XtraEditors.GroupControl gbCustomer;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblWildcardNumber;
        private QUAVORIX.Admin.Components.DbTextEdit edWildcardNmber;
        private QUAVORIX.Admin.Components.DbSearchComboBox cbCustomer;
        private QUAVORIX.Admin.Components.DbCheckedListBox clbPaymentTypes;
        private DevExpress.XtraEditors.GroupControl gcPaymentTypes;
        private DevExpress.XtraEditors.GroupControl gcPayments;
        private QUAVORIX.Admin.Components.DbCheckedListBox clbPayments;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblTransNumTo;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblTransNumFrom;
        private QUAVORIX.Admin.Components.DbTextEdit edTransNumTo;
        private QUAVORIX.Admin.Components.DbTextEdit edTransNumFrom;
        private QUAVORIX.Admin.Components.DbCheckEdit chkIncludeDeletedTransactions;
        private QUAVORIX.Admin.Components.DbCheckEdit chkIncludeTransactionComments;
        private DevExpress.XtraEditors.SimpleButton btnClear;
        private QUAVORIX.Admin.Components.DbCheckEdit chkForceGstCalculation;
    }
}
