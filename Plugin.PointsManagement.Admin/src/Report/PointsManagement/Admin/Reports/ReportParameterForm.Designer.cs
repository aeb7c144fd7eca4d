namespace Report.PointsManagement.Admin.Reports
{
    partial class ReportParameterForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbVisibilityCriteria = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblVisibilityCriteria = new System.Windows.Forms.Label();
            this.lblParametersSet = new System.Windows.Forms.Label();
            this.lblDateTo = new System.Windows.Forms.Label();
            this.lblDateFrom = new System.Windows.Forms.Label();
            this.dbReportParameterSaver = new QUAVORIX.Admin.Components.DbReportParameterSaver();
            this.gbCampaign = new DevExpress.XtraEditors.GroupControl();
            this.clbCampaign = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.edDateTo = new QUAVORIX.Admin.Components.DbDateEdit();
            this.edDateFrom = new QUAVORIX.Admin.Components.DbDateEdit();
            this.gbShops = new DevExpress.XtraEditors.GroupControl();
            this.clbShops = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.groupOperator = new DevExpress.XtraEditors.GroupControl();
            this.clbOperators = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.chkGroupByCampaign = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.cbCardFilter = new QUAVORIX.Admin.Components.DbSearchComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.gcPageOrientation)).BeginInit();
            this.gcPageOrientation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupPortrait.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupLandscape.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReportLanguage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbCampaign)).BeginInit();
            this.gbCampaign.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbCampaign)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbShops)).BeginInit();
            this.gbShops.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbShops)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupOperator)).BeginInit();
            this.groupOperator.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbOperators)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGroupByCampaign.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCardFilter.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(686, 371);
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(20, 371);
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
            this.lblTitle.Size = new System.Drawing.Size(801, 45);
            this.lblTitle.Text = "Points Campaign overview";
            // 
            // lCustomReports
            // 
            this.lCustomReports.Appearance.Options.UseTextOptions = true;
            this.lCustomReports.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lCustomReports.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lCustomReports.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            // 
            // cbReportLanguage
            // 
            this.cbReportLanguage.Location = new System.Drawing.Point(143, 105);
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
            this.lblReportLanguage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblReportLanguage.Location = new System.Drawing.Point(20, 104);
            this.lblReportLanguage.Visible = true;
            // 
            // lblCurrency
            // 
            this.lblCurrency.Appearance.Options.UseTextOptions = true;
            this.lblCurrency.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCurrency.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCurrency.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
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
            this.cbVisibilityCriteria.Location = new System.Drawing.Point(421, 77);
            this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
            this.cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbVisibilityCriteria.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbVisibilityCriteria.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbVisibilityCriteria.Size = new System.Drawing.Size(269, 20);
            this.cbVisibilityCriteria.TabIndex = 26;
            this.cbVisibilityCriteria.ToOpenFormName = null;
            this.cbVisibilityCriteria.EditValueChanged += new System.EventHandler(this.cbVisibilityCriteria_EditValueChanged);
            // 
            // lblVisibilityCriteria
            // 
            this.lblVisibilityCriteria.BackColor = System.Drawing.Color.Transparent;
            this.lblVisibilityCriteria.Location = new System.Drawing.Point(299, 74);
            this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
            this.lblVisibilityCriteria.Size = new System.Drawing.Size(116, 26);
            this.lblVisibilityCriteria.TabIndex = 25;
            this.lblVisibilityCriteria.Text = "Visibility criteria";
            this.lblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblParametersSet
            // 
            this.lblParametersSet.AutoSize = true;
            this.lblParametersSet.Location = new System.Drawing.Point(298, 52);
            this.lblParametersSet.Name = "lblParametersSet";
            this.lblParametersSet.Size = new System.Drawing.Size(80, 13);
            this.lblParametersSet.TabIndex = 23;
            this.lblParametersSet.Text = "Parameters set";
            // 
            // lblDateTo
            // 
            this.lblDateTo.AutoSize = true;
            this.lblDateTo.Location = new System.Drawing.Point(21, 80);
            this.lblDateTo.Name = "lblDateTo";
            this.lblDateTo.Size = new System.Drawing.Size(43, 13);
            this.lblDateTo.TabIndex = 21;
            this.lblDateTo.Text = "Date to";
            // 
            // lblDateFrom
            // 
            this.lblDateFrom.AutoSize = true;
            this.lblDateFrom.Location = new System.Drawing.Point(21, 52);
            this.lblDateFrom.Name = "lblDateFrom";
            this.lblDateFrom.Size = new System.Drawing.Size(55, 13);
            this.lblDateFrom.TabIndex = 20;
            this.lblDateFrom.Text = "Date from";
            // 
            // dbReportParameterSaver
            // 
            this.dbReportParameterSaver.Location = new System.Drawing.Point(421, 48);
            this.dbReportParameterSaver.Name = "dbReportParameterSaver";
            this.dbReportParameterSaver.SelectedIndex = -1;
            this.dbReportParameterSaver.Size = new System.Drawing.Size(269, 20);
            this.dbReportParameterSaver.TabIndex = 24;
            // 
            // gbCampaign
            // 
            this.gbCampaign.Controls.Add(this.clbCampaign);
            this.gbCampaign.Location = new System.Drawing.Point(20, 140);
            this.gbCampaign.Name = "gbCampaign";
            this.gbCampaign.Size = new System.Drawing.Size(250, 193);
            this.gbCampaign.TabIndex = 27;
            this.gbCampaign.Text = "Campaigns";
            // 
            // clbCampaign
            // 
            this.clbCampaign.CheckOnClick = true;
            this.clbCampaign.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbCampaign.ListFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'|| description",
        "FROM point_campaigns ",
        "ORDER BY code"};
            this.clbCampaign.Location = new System.Drawing.Point(2, 20);
            this.clbCampaign.Name = "clbCampaign";
            this.clbCampaign.NullDescription = null;
            this.clbCampaign.SearchMinNumChars = 0;
            this.clbCampaign.SearchText = "";
            this.clbCampaign.SelectedIndex = -1;
            this.clbCampaign.ShowSearchEdit = true;
            this.clbCampaign.Size = new System.Drawing.Size(246, 171);
            this.clbCampaign.TabIndex = 0;
            // 
            // edDateTo
            // 
            this.edDateTo.DbController = null;
            this.edDateTo.DbFieldName = null;
            this.edDateTo.DbValue = new System.DateTime(2099, 7, 10, 0, 0, 0, 0);
            this.edDateTo.EditValue = new System.DateTime(2099, 7, 10, 0, 0, 0, 0);
            this.edDateTo.Label = this.lblDateTo;
            this.edDateTo.Location = new System.Drawing.Point(143, 77);
            this.edDateTo.Name = "edDateTo";
            this.edDateTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edDateTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edDateTo.Properties.Mask.BeepOnError = true;
            this.edDateTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edDateTo.Properties.NullDate = "";
            this.edDateTo.Size = new System.Drawing.Size(96, 20);
            this.edDateTo.TabIndex = 22;
            // 
            // edDateFrom
            // 
            this.edDateFrom.DbController = null;
            this.edDateFrom.DbFieldName = null;
            this.edDateFrom.DbValue = new System.DateTime(2010, 7, 10, 0, 0, 0, 0);
            this.edDateFrom.EditValue = new System.DateTime(2010, 7, 10, 0, 0, 0, 0);
            this.edDateFrom.Label = this.lblDateFrom;
            this.edDateFrom.Location = new System.Drawing.Point(143, 48);
            this.edDateFrom.Name = "edDateFrom";
            this.edDateFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edDateFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edDateFrom.Properties.Mask.BeepOnError = true;
            this.edDateFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edDateFrom.Properties.NullDate = "";
            this.edDateFrom.Size = new System.Drawing.Size(96, 20);
            this.edDateFrom.TabIndex = 19;
            // 
            // gbShops
            // 
            this.gbShops.Controls.Add(this.clbShops);
            this.gbShops.Location = new System.Drawing.Point(276, 140);
            this.gbShops.Name = "gbShops";
            this.gbShops.Size = new System.Drawing.Size(250, 193);
            this.gbShops.TabIndex = 28;
            this.gbShops.Text = "Shops";
            // 
            // clbShops
            // 
            this.clbShops.AlphanumericSort = true;
            this.clbShops.CheckOnClick = true;
            this.clbShops.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbShops.ListFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30)) ||\' \'|| description",
        "FROM shops  ",
        "!!ShopsFilter"};
            this.clbShops.Location = new System.Drawing.Point(2, 20);
            this.clbShops.Name = "clbShops";
            this.clbShops.NullDescription = null;
            this.clbShops.SearchMinNumChars = 0;
            this.clbShops.SearchText = "";
            this.clbShops.SelectedIndex = -1;
            this.clbShops.ShowSearchEdit = true;
            this.clbShops.Size = new System.Drawing.Size(246, 171);
            this.clbShops.TabIndex = 0;
            // 
            // groupOperator
            // 
            this.groupOperator.Controls.Add(this.clbOperators);
            this.groupOperator.Location = new System.Drawing.Point(532, 140);
            this.groupOperator.Name = "groupOperator";
            this.groupOperator.Size = new System.Drawing.Size(250, 193);
            this.groupOperator.TabIndex = 28;
            this.groupOperator.Text = "Operators";
            // 
            // clbOperators
            // 
            this.clbOperators.CheckOnClick = true;
            this.clbOperators.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbOperators.ListFillSql = new string[] {
        "SELECT id, CAST(code AS VARCHAR(30))||\' \'|| description ",
        "FROM operators  ",
        "!!OperatorsFilter ",
        "ORDER BY code"};
            this.clbOperators.Location = new System.Drawing.Point(2, 20);
            this.clbOperators.Name = "clbOperators";
            this.clbOperators.NullDescription = null;
            this.clbOperators.SearchMinNumChars = 0;
            this.clbOperators.SearchText = "";
            this.clbOperators.SelectedIndex = -1;
            this.clbOperators.ShowSearchEdit = true;
            this.clbOperators.Size = new System.Drawing.Size(246, 171);
            this.clbOperators.TabIndex = 0;
            // 
            // chkGroupByCampaign
            // 
            this.chkGroupByCampaign.DbController = null;
            this.chkGroupByCampaign.DbFieldName = null;
            this.chkGroupByCampaign.Location = new System.Drawing.Point(20, 344);
            this.chkGroupByCampaign.Name = "chkGroupByCampaign";
            this.chkGroupByCampaign.Properties.Caption = "Display report grouped by campaign";
            this.chkGroupByCampaign.Size = new System.Drawing.Size(261, 19);
            this.chkGroupByCampaign.TabIndex = 31;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(298, 99);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(116, 26);
            this.label1.TabIndex = 32;
            this.label1.Text = "Card number filter";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbCardFilter
            // 
            this.cbCardFilter.ComboFillSql = new string[] {
        "SELECT  ",
        "c.id, ",
        "c.id code, ",
        "c.card_num",
        "FROM  customers c"};
            this.cbCardFilter.DbController = null;
            this.cbCardFilter.DbFieldName = "";
            this.cbCardFilter.EditValue = "";
            this.cbCardFilter.EditWidth = 80;
            this.cbCardFilter.Location = new System.Drawing.Point(421, 105);
            this.cbCardFilter.Name = "cbCardFilter";
            this.cbCardFilter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbCardFilter.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbCardFilter.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbCardFilter.Size = new System.Drawing.Size(269, 20);
            this.cbCardFilter.TabIndex = 33;
            this.cbCardFilter.ToOpenFormName = "GroupsForm";
            // 
            // ReportParameterForm
            // 
            this.ClientSize = new System.Drawing.Size(801, 418);
            this.Controls.Add(this.cbCardFilter);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.chkGroupByCampaign);
            this.Controls.Add(this.groupOperator);
            this.Controls.Add(this.gbShops);
            this.Controls.Add(this.cbVisibilityCriteria);
            this.Controls.Add(this.lblVisibilityCriteria);
            this.Controls.Add(this.lblParametersSet);
            this.Controls.Add(this.lblDateTo);
            this.Controls.Add(this.lblDateFrom);
            this.Controls.Add(this.dbReportParameterSaver);
            this.Controls.Add(this.gbCampaign);
            this.Controls.Add(this.edDateTo);
            this.Controls.Add(this.edDateFrom);
            this.MenuText = "Campaign Points";
            this.Name = "ReportParameterForm";
            this.ReportName = "CampaignPoints";
            this.RibbonBigButton = true;
            this.RibbonButtonGroupName = "";
            this.RibbonPageGroupName = "Points Management";
            this.Text = "Campaign Points Report";
            this.Load += new System.EventHandler(this.ReportParameterForm_Load);
            this.Shown += new System.EventHandler(this.ReportParameterForm_Shown);
            this.Controls.SetChildIndex(this.cbCurrency, 0);
            this.Controls.SetChildIndex(this.lblCurrency, 0);
            this.Controls.SetChildIndex(this.lblReportLanguage, 0);
            this.Controls.SetChildIndex(this.cbReportLanguage, 0);
            this.Controls.SetChildIndex(this.gcPageOrientation, 0);
            this.Controls.SetChildIndex(this.cbCustomReports, 0);
            this.Controls.SetChildIndex(this.lCustomReports, 0);
            this.Controls.SetChildIndex(this.btnStart, 0);
            this.Controls.SetChildIndex(this.btnClose, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.edDateFrom, 0);
            this.Controls.SetChildIndex(this.edDateTo, 0);
            this.Controls.SetChildIndex(this.gbCampaign, 0);
            this.Controls.SetChildIndex(this.dbReportParameterSaver, 0);
            this.Controls.SetChildIndex(this.lblDateFrom, 0);
            this.Controls.SetChildIndex(this.lblDateTo, 0);
            this.Controls.SetChildIndex(this.lblParametersSet, 0);
            this.Controls.SetChildIndex(this.lblVisibilityCriteria, 0);
            this.Controls.SetChildIndex(this.cbVisibilityCriteria, 0);
            this.Controls.SetChildIndex(this.gbShops, 0);
            this.Controls.SetChildIndex(this.groupOperator, 0);
            this.Controls.SetChildIndex(this.chkGroupByCampaign, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.cbCardFilter, 0);
            ((System.ComponentModel.ISupportInitialize)(this.gcPageOrientation)).EndInit();
            this.gcPageOrientation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupPortrait.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupLandscape.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReportLanguage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbCampaign)).EndInit();
            this.gbCampaign.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbCampaign)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbShops)).EndInit();
            this.gbShops.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbShops)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupOperator)).EndInit();
            this.groupOperator.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbOperators)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGroupByCampaign.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCardFilter.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        protected QUAVORIX.Admin.Components.DbSearchComboBox cbVisibilityCriteria;
        protected System.Windows.Forms.Label lblVisibilityCriteria;
        private System.Windows.Forms.Label lblParametersSet;
        private System.Windows.Forms.Label lblDateTo;
        private System.Windows.Forms.Label lblDateFrom;
        private QUAVORIX.Admin.Components.DbReportParameterSaver dbReportParameterSaver;
        private DevExpress.XtraEditors.GroupControl gbCampaign;
        private QUAVORIX.Admin.Components.DbCheckedListBox clbCampaign;
        private QUAVORIX.Admin.Components.DbDateEdit edDateTo;
        private QUAVORIX.Admin.Components.DbDateEdit edDateFrom;
        private DevExpress.XtraEditors.GroupControl gbShops;
        private QUAVORIX.Admin.Components.DbCheckedListBox clbShops;
        private DevExpress.XtraEditors.GroupControl groupOperator;
        private QUAVORIX.Admin.Components.DbCheckedListBox clbOperators;
        private QUAVORIX.Admin.Components.DbCheckEdit chkGroupByCampaign;
        protected System.Windows.Forms.Label label1;
        protected QUAVORIX.Admin.Components.DbSearchComboBox cbCardFilter;
    }
}
