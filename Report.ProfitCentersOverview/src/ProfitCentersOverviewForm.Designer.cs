using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUAVORIX.Admin.Components;
using QUAVORIX.Utilities;

namespace Report.ProfitCentersOverview
{
    partial class ProfitCentersOverviewForm
    {
        private System.ComponentModel.IContainer components;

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

        #region Codice generato da Progettazione Windows Form

        /// <summary>
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProfitCentersOverviewForm));

            this.gpProfitCenters = new DevExpress.XtraEditors.GroupControl();
            this.clbProfitCenters = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.gbShops = new DevExpress.XtraEditors.GroupControl();
            this.clbShops = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.gbTills = new DevExpress.XtraEditors.GroupControl();
            this.clbTills = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.gbOperators = new DevExpress.XtraEditors.GroupControl();
            this.clbOperators = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.lblParametersSet = new System.Windows.Forms.Label();
            this.lblDateTo = new System.Windows.Forms.Label();
            this.lblDateFrom = new System.Windows.Forms.Label();
            this.dbReportParameterSaver = new QUAVORIX.Admin.Components.DbReportParameterSaver();
            this.edDateTo = new QUAVORIX.Admin.Components.DbDateEdit();
            this.edDateFrom = new QUAVORIX.Admin.Components.DbDateEdit();
            this.cbVisibilityCriteria = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblVisibilityCriteria = new System.Windows.Forms.Label();
            this.gpActivities = new DevExpress.XtraEditors.GroupControl();
            this.clbActivities = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.dataViewMode = new DevExpress.XtraEditors.GroupControl();
            this.rbRevenueMode = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.rbTurnoverMode = new QUAVORIX.Admin.Components.DbCheckEdit();

            ((System.ComponentModel.ISupportInitialize)(this.gcPageOrientation)).BeginInit();
            this.gcPageOrientation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupPortrait.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupLandscape.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReportLanguage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gpProfitCenters)).BeginInit();
            this.gpProfitCenters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbProfitCenters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbShops)).BeginInit();
            this.gbShops.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbShops)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbTills)).BeginInit();
            this.gbTills.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbTills)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbOperators)).BeginInit();
            this.gbOperators.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbOperators)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gpActivities)).BeginInit();
            this.gpActivities.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbActivities)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataViewMode)).BeginInit();
            this.dataViewMode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rbRevenueMode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbTurnoverMode.Properties)).BeginInit();
            this.SuspendLayout();

            this.btnClose.Location = new System.Drawing.Point(409, 564);

            this.btnStart.Location = new System.Drawing.Point(24, 564);
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);

            this.lblTitle.Appearance.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Appearance.ForeColor = System.Drawing.Color.Firebrick;
            this.lblTitle.Appearance.Options.UseFont = true;
            this.lblTitle.Appearance.Options.UseForeColor = true;
            this.lblTitle.Appearance.Options.UseTextOptions = true;
            this.lblTitle.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblTitle.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTitle.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblTitle.Size = new System.Drawing.Size(529, 52);
            this.lblTitle.Text = "Profit Centers Overview";

            this.rdGroupPortrait.Size = new System.Drawing.Size(75, 20);

            this.rdGroupLandscape.Size = new System.Drawing.Size(75, 20);

            this.lCustomReports.Appearance.Options.UseTextOptions = true;
            this.lCustomReports.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lCustomReports.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lCustomReports.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lCustomReports.Location = new System.Drawing.Point(9, 138);
            this.lCustomReports.Visible = true;
            this.cbCustomReports.Location = new System.Drawing.Point(116, 138);
            this.cbCustomReports.Size = new System.Drawing.Size(232, 20);
            this.cbCustomReports.Visible = true;

            this.cbReportLanguage.Location = new System.Drawing.Point(116, 190);
            this.cbReportLanguage.Size = new System.Drawing.Size(232, 20);
            this.cbReportLanguage.TabIndex = 5;
            this.lblReportLanguage.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblReportLanguage.Appearance.Options.UseBackColor = true;
            this.lblReportLanguage.Appearance.Options.UseTextOptions = true;
            this.lblReportLanguage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblReportLanguage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblReportLanguage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblReportLanguage.Location = new System.Drawing.Point(12, 193);

            this.cbCurrency.Location = new System.Drawing.Point(116, 217);
            this.cbCurrency.Size = new System.Drawing.Size(232, 20);
            this.cbCurrency.TabIndex = 6;
            this.lblCurrency.Appearance.Options.UseTextOptions = true;
            this.lblCurrency.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCurrency.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCurrency.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCurrency.Location = new System.Drawing.Point(12, 220);

            this.gpProfitCenters.Controls.Add(this.clbProfitCenters);
            this.gpProfitCenters.Location = new System.Drawing.Point(271, 397);
            this.gpProfitCenters.Name = "gpProfitCenters";
            this.gpProfitCenters.Size = new System.Drawing.Size(248, 77);
            this.gpProfitCenters.TabIndex = 10;
            this.gpProfitCenters.Text = "Profit centers";

            this.clbProfitCenters.AlphanumericSort = true;
            this.clbProfitCenters.CheckOnClick = true;
            this.clbProfitCenters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbProfitCenters.ListFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
        "FROM profit_centers",
        "ORDER BY code"};
            this.clbProfitCenters.Location = new System.Drawing.Point(2, 23);
            this.clbProfitCenters.Name = "clbProfitCenters";
            this.clbProfitCenters.NullDescription = null;
            this.clbProfitCenters.SearchMinNumChars = 0;
            this.clbProfitCenters.SearchText = "";
            this.clbProfitCenters.SelectedIndex = -1;
            this.clbProfitCenters.Size = new System.Drawing.Size(244, 52);
            this.clbProfitCenters.TabIndex = 26;

            this.gbShops.Controls.Add(this.clbShops);
            this.gbShops.Location = new System.Drawing.Point(15, 318);
            this.gbShops.Name = "gbShops";
            this.gbShops.Size = new System.Drawing.Size(248, 78);
            this.gbShops.TabIndex = 7;
            this.gbShops.Text = "Shops";

            this.clbShops.AlphanumericSort = true;
            this.clbShops.CheckOnClick = true;
            this.clbShops.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbShops.ListFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
        "FROM shops",
        "!!ShopsFilter"};
            this.clbShops.Location = new System.Drawing.Point(2, 23);
            this.clbShops.Name = "clbShops";
            this.clbShops.NullDescription = null;
            this.clbShops.SearchMinNumChars = 0;
            this.clbShops.SearchText = "";
            this.clbShops.SelectedIndex = -1;
            this.clbShops.Size = new System.Drawing.Size(244, 53);
            this.clbShops.TabIndex = 22;

            this.gbTills.Controls.Add(this.clbTills);
            this.gbTills.Location = new System.Drawing.Point(271, 318);
            this.gbTills.Name = "gbTills";
            this.gbTills.Size = new System.Drawing.Size(248, 78);
            this.gbTills.TabIndex = 8;
            this.gbTills.Text = "Tills";

            this.clbTills.AlphanumericSort = true;
            this.clbTills.CheckOnClick = true;
            this.clbTills.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbTills.ListFillSql = new string[] {
        "SELECT tills.id,CAST(tills.code AS VARCHAR(30))||\' \'||tills.description",
        "FROM tills, shops ",
        "WHERE shops.id=tills.shop_id ",
        "!!ShopsFilter"};
            this.clbTills.Location = new System.Drawing.Point(2, 23);
            this.clbTills.Name = "clbTills";
            this.clbTills.NullDescription = null;
            this.clbTills.SearchMinNumChars = 0;
            this.clbTills.SearchText = "";
            this.clbTills.SelectedIndex = -1;
            this.clbTills.Size = new System.Drawing.Size(244, 53);
            this.clbTills.TabIndex = 23;

            this.gbOperators.Controls.Add(this.clbOperators);
            this.gbOperators.Location = new System.Drawing.Point(15, 397);
            this.gbOperators.Name = "gbOperators";
            this.gbOperators.Size = new System.Drawing.Size(248, 77);
            this.gbOperators.TabIndex = 9;
            this.gbOperators.Text = "Operators";

            this.clbOperators.CheckOnClick = true;
            this.clbOperators.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbOperators.ListFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
        "FROM operators",
        "!!VisibilityChildFilter",
        "ORDER BY code"};
            this.clbOperators.Location = new System.Drawing.Point(2, 23);
            this.clbOperators.Name = "clbOperators";
            this.clbOperators.NullDescription = null;
            this.clbOperators.SearchMinNumChars = 0;
            this.clbOperators.SearchText = "";
            this.clbOperators.SelectedIndex = -1;
            this.clbOperators.Size = new System.Drawing.Size(244, 52);
            this.clbOperators.TabIndex = 24;

            this.lblParametersSet.Location = new System.Drawing.Point(12, 109);
            this.lblParametersSet.Name = "lblParametersSet";
            this.lblParametersSet.Size = new System.Drawing.Size(96, 26);
            this.lblParametersSet.TabIndex = 40;
            this.lblParametersSet.Text = "Parameters set";
            this.lblParametersSet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.lblDateTo.Location = new System.Drawing.Point(12, 75);
            this.lblDateTo.Name = "lblDateTo";
            this.lblDateTo.Size = new System.Drawing.Size(96, 26);
            this.lblDateTo.TabIndex = 39;
            this.lblDateTo.Text = "Date to";
            this.lblDateTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.lblDateFrom.Location = new System.Drawing.Point(12, 49);
            this.lblDateFrom.Name = "lblDateFrom";
            this.lblDateFrom.Size = new System.Drawing.Size(96, 26);
            this.lblDateFrom.TabIndex = 38;
            this.lblDateFrom.Text = "Date from";
            this.lblDateFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.dbReportParameterSaver.Location = new System.Drawing.Point(116, 112);
            this.dbReportParameterSaver.Name = "dbReportParameterSaver";
            this.dbReportParameterSaver.SelectedIndex = -1;
            this.dbReportParameterSaver.Size = new System.Drawing.Size(232, 20);
            this.dbReportParameterSaver.TabIndex = 2;

            this.edDateTo.DbController = null;
            this.edDateTo.DbFieldName = null;
            this.edDateTo.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateTo.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateTo.Location = new System.Drawing.Point(116, 78);
            this.edDateTo.Name = "edDateTo";
            this.edDateTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edDateTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edDateTo.Properties.Mask.BeepOnError = true;
            this.edDateTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edDateTo.Properties.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.edDateTo.Size = new System.Drawing.Size(96, 20);
            this.edDateTo.TabIndex = 1;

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
            this.edDateFrom.Properties.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.edDateFrom.Size = new System.Drawing.Size(96, 20);
            this.edDateFrom.TabIndex = 0;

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
            this.cbVisibilityCriteria.Location = new System.Drawing.Point(116, 164);
            this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
            this.cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbVisibilityCriteria.SearchColumnNames = new string[] {
            "Code",
            "Description"};
            this.cbVisibilityCriteria.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbVisibilityCriteria.Size = new System.Drawing.Size(232, 20);
            this.cbVisibilityCriteria.TabIndex = 4;
            this.cbVisibilityCriteria.ToOpenFormName = null;
            this.cbVisibilityCriteria.EditValueChanged += new System.EventHandler(this.cbVisibilityCriteria_EditValueChanged);

            this.lblVisibilityCriteria.BackColor = System.Drawing.Color.Transparent;
            this.lblVisibilityCriteria.Location = new System.Drawing.Point(12, 161);
            this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
            this.lblVisibilityCriteria.Size = new System.Drawing.Size(96, 26);
            this.lblVisibilityCriteria.TabIndex = 47;
            this.lblVisibilityCriteria.Text = "Visibility criteria";
            this.lblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.gpActivities.Controls.Add(this.clbActivities);
            this.gpActivities.Location = new System.Drawing.Point(270, 475);
            this.gpActivities.Name = "gpActivities";
            this.gpActivities.Size = new System.Drawing.Size(248, 77);
            this.gpActivities.TabIndex = 74;
            this.gpActivities.Text = "Profit Activities";

            this.clbActivities.AlphanumericSort = true;
            this.clbActivities.CheckOnClick = true;
            this.clbActivities.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbActivities.ListFillSql = new string[] {
                "SELECT a.id,CAST(a.code AS VARCHAR(30))||\' \'||COALESCE(la.description, a.description) AS description",
                "FROM profit_activities a",
                "LEFT JOIN profit_lan_activities la ON la.parent_id = a.id AND la.field_name=\'DESCRIPTION\' AND la.language_id=1",
                "ORDER BY a.code"};
            this.clbActivities.Location = new System.Drawing.Point(2, 23);
            this.clbActivities.Name = "clbActivities";
            this.clbActivities.NullDescription = null;
            this.clbActivities.SearchMinNumChars = 0;
            this.clbActivities.SearchText = "";
            this.clbActivities.SelectedIndex = -1;
            this.clbActivities.Size = new System.Drawing.Size(244, 52);
            this.clbActivities.TabIndex = 26;

            this.dataViewMode.Controls.Add(this.rbRevenueMode);
            this.dataViewMode.Controls.Add(this.rbTurnoverMode);
            this.dataViewMode.Location = new System.Drawing.Point(102, 261);
            this.dataViewMode.Name = "dataViewMode";
            this.dataViewMode.Size = new System.Drawing.Size(248, 51);
            this.dataViewMode.TabIndex = 75;
            this.dataViewMode.Text = "Data view";

            this.rbRevenueMode.DbController = null;
            this.rbRevenueMode.DbFieldName = null;
            this.rbRevenueMode.Location = new System.Drawing.Point(15, 28);
            this.rbRevenueMode.Name = "rbRevenueMode";
            this.rbRevenueMode.Properties.Caption = "Revenue";
            this.rbRevenueMode.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbRevenueMode.Properties.RadioGroupIndex = 1;
            this.rbRevenueMode.Size = new System.Drawing.Size(106, 20);
            this.rbRevenueMode.TabIndex = 0;

            this.rbTurnoverMode.DbController = null;
            this.rbTurnoverMode.DbFieldName = null;
            this.rbTurnoverMode.DefaultValue = true;
            this.rbTurnoverMode.EditValue = true;
            this.rbTurnoverMode.Location = new System.Drawing.Point(127, 28);
            this.rbTurnoverMode.Name = "rbTurnoverMode";
            this.rbTurnoverMode.Properties.Caption = "Turnover";
            this.rbTurnoverMode.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbTurnoverMode.Properties.RadioGroupIndex = 1;
            this.rbTurnoverMode.Size = new System.Drawing.Size(116, 20);
            this.rbTurnoverMode.TabIndex = 1;
            this.rbTurnoverMode.TabStop = false;

            this.ClientSize = new System.Drawing.Size(529, 623);
            this.Controls.Add(this.dataViewMode);
            this.Controls.Add(this.gpActivities);
            this.Controls.Add(this.cbVisibilityCriteria);
            this.Controls.Add(this.lblVisibilityCriteria);
            this.Controls.Add(this.gpProfitCenters);
            this.Controls.Add(this.gbShops);
            this.Controls.Add(this.gbTills);
            this.Controls.Add(this.gbOperators);
            this.Controls.Add(this.lblParametersSet);
            this.Controls.Add(this.dbReportParameterSaver);
            this.Controls.Add(this.lblDateFrom);
            this.Controls.Add(this.edDateFrom);
            this.Controls.Add(this.lblDateTo);
            this.Controls.Add(this.edDateTo);
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("ProfitCentersOverviewForm.IconOptions.Icon")));
            this.IsMultiLanguageEnabled = true;
            this.MenuText = "Profit Centers Overview";
            this.Name = "ProfitCentersOverviewForm";
            this.ReportName = "ProfitCentersOverview";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Bookkeeping";
            this.Load += new System.EventHandler(this.ProfitCentersOverviewForm_Load);
            this.Shown += new System.EventHandler(this.ProfitCentersOverviewForm_Shown);
            this.Controls.SetChildIndex(this.gcPageOrientation, 0);
            this.Controls.SetChildIndex(this.cbCustomReports, 0);
            this.Controls.SetChildIndex(this.lCustomReports, 0);
            this.Controls.SetChildIndex(this.edDateTo, 0);
            this.Controls.SetChildIndex(this.lblDateTo, 0);
            this.Controls.SetChildIndex(this.lblReportLanguage, 0);
            this.Controls.SetChildIndex(this.cbReportLanguage, 0);
            this.Controls.SetChildIndex(this.edDateFrom, 0);
            this.Controls.SetChildIndex(this.lblDateFrom, 0);
            this.Controls.SetChildIndex(this.cbCurrency, 0);
            this.Controls.SetChildIndex(this.lblCurrency, 0);
            this.Controls.SetChildIndex(this.btnStart, 0);
            this.Controls.SetChildIndex(this.btnClose, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.dbReportParameterSaver, 0);
            this.Controls.SetChildIndex(this.lblParametersSet, 0);
            this.Controls.SetChildIndex(this.gbOperators, 0);
            this.Controls.SetChildIndex(this.gbTills, 0);
            this.Controls.SetChildIndex(this.gbShops, 0);
            this.Controls.SetChildIndex(this.gpProfitCenters, 0);
            this.Controls.SetChildIndex(this.lblVisibilityCriteria, 0);
            this.Controls.SetChildIndex(this.cbVisibilityCriteria, 0);
            this.Controls.SetChildIndex(this.gpActivities, 0);
            this.Controls.SetChildIndex(this.dataViewMode, 0);

            ((System.ComponentModel.ISupportInitialize)(this.gcPageOrientation)).EndInit();
            this.gcPageOrientation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupPortrait.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupLandscape.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReportLanguage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gpProfitCenters)).EndInit();
            this.gpProfitCenters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbProfitCenters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbShops)).EndInit();
            this.gbShops.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbShops)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbTills)).EndInit();
            this.gbTills.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbTills)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbOperators)).EndInit();
            this.gbOperators.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbOperators)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gpActivities)).EndInit();
            this.gpActivities.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbActivities)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataViewMode)).EndInit();
            this.dataViewMode.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rbRevenueMode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbTurnoverMode.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private GroupControl gpProfitCenters;
        private DbCheckedListBox clbProfitCenters;
        private GroupControl gbShops;
        private DbCheckedListBox clbShops;
        private GroupControl gbTills;
        private DbCheckedListBox clbTills;
        private GroupControl gbOperators;
        private DbCheckedListBox clbOperators;
        private Label lblParametersSet;
        private Label lblDateTo;
        private Label lblDateFrom;
        private DbReportParameterSaver dbReportParameterSaver;
        private DbDateEdit edDateTo;
        private DbDateEdit edDateFrom;

        /// <summary>
        /// Le label e i combo dei visibility criteria
        /// </summary>
        protected DbSearchComboBox cbVisibilityCriteria;
        protected Label lblVisibilityCriteria;

        private GroupControl gpActivities;
        private DbCheckedListBox clbActivities;
        private GroupControl dataViewMode;
        private DbCheckEdit rbRevenueMode;
        private DbCheckEdit rbTurnoverMode;
    }
}
