namespace Report.OrderAndDelivery
{
    partial class OrdersReportForm
    {
        private System.ComponentModel.IContainer components;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OrdersReportForm));
            this.lblDateTo = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblDateFrom = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edDateTo = new QUAVORIX.Admin.Components.DbDateEdit();
            this.edDateFrom = new QUAVORIX.Admin.Components.DbDateEdit();
            this.cbVisibilityCriteria = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblVisibilityCriteria = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.gcShops = new DevExpress.XtraEditors.GroupControl();
            this.clbShops = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.gcConceptStores = new DevExpress.XtraEditors.GroupControl();
            this.clbConceptStores = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.lblParametersSet = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.dbReportParameterSaver = new QUAVORIX.Admin.Components.DbReportParameterSaver();
            this.gcServiceTypes = new DevExpress.XtraEditors.GroupControl();
            this.clbServiceTypes = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.gcOrderStatus = new DevExpress.XtraEditors.GroupControl();
            this.clbOrderStatuses = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.gcPaymentTypes = new DevExpress.XtraEditors.GroupControl();
            this.clbPaymentTypes = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.gcPayments = new DevExpress.XtraEditors.GroupControl();
            this.clbPayments = new QUAVORIX.Admin.Components.DbCheckedListBox();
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
            ((System.ComponentModel.ISupportInitialize)(this.gcShops)).BeginInit();
            this.gcShops.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbShops)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcConceptStores)).BeginInit();
            this.gcConceptStores.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbConceptStores)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcServiceTypes)).BeginInit();
            this.gcServiceTypes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbServiceTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcOrderStatus)).BeginInit();
            this.gcOrderStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbOrderStatuses)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcPaymentTypes)).BeginInit();
            this.gcPaymentTypes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbPaymentTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcPayments)).BeginInit();
            this.gcPayments.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbPayments)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(573, 374);
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(24, 374);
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
            this.lblTitle.Size = new System.Drawing.Size(691, 52);
            this.lblTitle.Text = "Orders Report";
            // 
            // gcPageOrientation
            // 
            this.gcPageOrientation.Location = new System.Drawing.Point(42, 492);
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
            this.lCustomReports.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lCustomReports.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lCustomReports.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lCustomReports.Location = new System.Drawing.Point(356, 500);
            // 
            // cbCustomReports
            // 
            this.cbCustomReports.Location = new System.Drawing.Point(463, 500);
            // 
            // cbReportLanguage
            // 
            this.cbReportLanguage.Location = new System.Drawing.Point(92, 500);
            // 
            // lblReportLanguage
            // 
            this.lblReportLanguage.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblReportLanguage.Appearance.Options.UseBackColor = true;
            this.lblReportLanguage.Appearance.Options.UseTextOptions = true;
            this.lblReportLanguage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblReportLanguage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblReportLanguage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblReportLanguage.Location = new System.Drawing.Point(19, 500);
            // 
            // cbCurrency
            // 
            this.cbCurrency.Location = new System.Drawing.Point(245, 500);
            // 
            // lblCurrency
            // 
            this.lblCurrency.Appearance.Options.UseTextOptions = true;
            this.lblCurrency.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCurrency.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCurrency.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblCurrency.Location = new System.Drawing.Point(188, 500);
            // 
            // lblDateTo
            // 
            this.lblDateTo.Appearance.Options.UseTextOptions = true;
            this.lblDateTo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDateTo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDateTo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDateTo.Location = new System.Drawing.Point(356, 56);
            this.lblDateTo.Name = "lblDateTo";
            this.lblDateTo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDateTo.Size = new System.Drawing.Size(96, 26);
            this.lblDateTo.TabIndex = 97;
            this.lblDateTo.Text = "Date to";
            this.lblDateTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDateFrom
            // 
            this.lblDateFrom.Appearance.Options.UseTextOptions = true;
            this.lblDateFrom.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDateFrom.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDateFrom.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDateFrom.Location = new System.Drawing.Point(24, 55);
            this.lblDateFrom.Name = "lblDateFrom";
            this.lblDateFrom.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDateFrom.Size = new System.Drawing.Size(96, 26);
            this.lblDateFrom.TabIndex = 95;
            this.lblDateFrom.Text = "Date from";
            this.lblDateFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edDateTo
            // 
            this.edDateTo.DbController = null;
            this.edDateTo.DbFieldName = null;
            this.edDateTo.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateTo.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateTo.Location = new System.Drawing.Point(452, 59);
            this.edDateTo.Name = "edDateTo";
            this.edDateTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edDateTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edDateTo.Properties.Mask.BeepOnError = true;
            this.edDateTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edDateTo.Properties.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.edDateTo.Properties.NullDate = "";
            this.edDateTo.Size = new System.Drawing.Size(96, 20);
            this.edDateTo.TabIndex = 98;
            // 
            // edDateFrom
            // 
            this.edDateFrom.DbController = null;
            this.edDateFrom.DbFieldName = null;
            this.edDateFrom.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateFrom.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateFrom.Location = new System.Drawing.Point(120, 58);
            this.edDateFrom.Name = "edDateFrom";
            this.edDateFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edDateFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edDateFrom.Properties.Mask.BeepOnError = true;
            this.edDateFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edDateFrom.Properties.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.edDateFrom.Properties.NullDate = "";
            this.edDateFrom.Size = new System.Drawing.Size(96, 20);
            this.edDateFrom.TabIndex = 96;
            // 
            // cbVisibilityCriteria
            // 
            this.cbVisibilityCriteria.ComboFillSql = new string[] {
        "SELECT ",
        "VISIBILITY_CRITERIA.id,",
        "CAST(VISIBILITY_CRITERIA.code AS VARCHAR(30)) ||\' \'|| ",
        "VISIBILITY_CRITERIA.description ",
        "FROM visibility_criteria",
        "LEFT OUTER JOIN visibility_categories vcat ON ",
        "VISIBILITY_CRITERIA.visibility_category_id = vcat.id",
        "WHERE",
        "COALESCE (vcat.apply_reports, 1) = 1",
        "!!FullAccessVisibilityTableFilter",
        "ORDER BY VISIBILITY_CRITERIA.code"};
            this.cbVisibilityCriteria.DbController = null;
            this.cbVisibilityCriteria.DbFieldName = "VISIBILITY_CRITERIA_ID";
            this.cbVisibilityCriteria.EditValue = "";
            this.cbVisibilityCriteria.LabelControl = this.lblVisibilityCriteria;
            this.cbVisibilityCriteria.Location = new System.Drawing.Point(120, 94);
            this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
            this.cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbVisibilityCriteria.Properties.PopupSizeable = true;
            this.cbVisibilityCriteria.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbVisibilityCriteria.Size = new System.Drawing.Size(217, 20);
            this.cbVisibilityCriteria.TabIndex = 107;
            this.cbVisibilityCriteria.SelectedIndexChanged += new System.EventHandler(this.cbVisibilityCriteria_SelectedIndexChanged);
            // 
            // lblVisibilityCriteria
            // 
            this.lblVisibilityCriteria.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblVisibilityCriteria.Appearance.Options.UseBackColor = true;
            this.lblVisibilityCriteria.Appearance.Options.UseTextOptions = true;
            this.lblVisibilityCriteria.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblVisibilityCriteria.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblVisibilityCriteria.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblVisibilityCriteria.Location = new System.Drawing.Point(24, 91);
            this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
            this.lblVisibilityCriteria.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblVisibilityCriteria.Size = new System.Drawing.Size(88, 26);
            this.lblVisibilityCriteria.TabIndex = 106;
            this.lblVisibilityCriteria.Text = "Visibility criteria";
            this.lblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gcShops
            // 
            this.gcShops.Controls.Add(this.clbShops);
            this.gcShops.Location = new System.Drawing.Point(24, 134);
            this.gcShops.Name = "gcShops";
            this.gcShops.Size = new System.Drawing.Size(313, 109);
            this.gcShops.TabIndex = 108;
            this.gcShops.Text = "Shops";
            // 
            // clbShops
            // 
            this.clbShops.CheckOnClick = true;
            this.clbShops.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbShops.ListFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
        "FROM shops",
        "!!ShopsFilter",
        "ORDER BY code"};
            this.clbShops.Location = new System.Drawing.Point(2, 23);
            this.clbShops.Name = "clbShops";
            this.clbShops.NullDescription = null;
            this.clbShops.SearchMinNumChars = 0;
            this.clbShops.SearchText = "";
            this.clbShops.SelectedIndex = -1;
            this.clbShops.ShowSearchEdit = true;
            this.clbShops.Size = new System.Drawing.Size(309, 84);
            this.clbShops.TabIndex = 24;
            // 
            // gcConceptStores
            // 
            this.gcConceptStores.Controls.Add(this.clbConceptStores);
            this.gcConceptStores.Location = new System.Drawing.Point(356, 134);
            this.gcConceptStores.Name = "gcConceptStores";
            this.gcConceptStores.Size = new System.Drawing.Size(313, 109);
            this.gcConceptStores.TabIndex = 109;
            this.gcConceptStores.Text = "Concept Stores";
            // 
            // clbConceptStores
            // 
            this.clbConceptStores.CheckOnClick = true;
            this.clbConceptStores.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbConceptStores.ListFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
        "FROM concept_stores",
        "ORDER BY code"};
            this.clbConceptStores.Location = new System.Drawing.Point(2, 23);
            this.clbConceptStores.Name = "clbConceptStores";
            this.clbConceptStores.NullDescription = null;
            this.clbConceptStores.SearchMinNumChars = 0;
            this.clbConceptStores.SearchText = "";
            this.clbConceptStores.SelectedIndex = -1;
            this.clbConceptStores.ShowSearchEdit = true;
            this.clbConceptStores.Size = new System.Drawing.Size(309, 84);
            this.clbConceptStores.TabIndex = 24;
            // 
            // lblParametersSet
            // 
            this.lblParametersSet.Appearance.Options.UseTextOptions = true;
            this.lblParametersSet.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblParametersSet.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblParametersSet.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblParametersSet.Location = new System.Drawing.Point(356, 91);
            this.lblParametersSet.Name = "lblParametersSet";
            this.lblParametersSet.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblParametersSet.Size = new System.Drawing.Size(96, 26);
            this.lblParametersSet.TabIndex = 110;
            this.lblParametersSet.Text = "Parameters set";
            this.lblParametersSet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dbReportParameterSaver
            // 
            this.dbReportParameterSaver.Location = new System.Drawing.Point(452, 94);
            this.dbReportParameterSaver.Name = "dbReportParameterSaver";
            this.dbReportParameterSaver.SelectedIndex = -1;
            this.dbReportParameterSaver.Size = new System.Drawing.Size(216, 20);
            this.dbReportParameterSaver.TabIndex = 111;
            // 
            // gcServiceTypes
            // 
            this.gcServiceTypes.Controls.Add(this.clbServiceTypes);
            this.gcServiceTypes.Location = new System.Drawing.Point(26, 249);
            this.gcServiceTypes.Name = "gcServiceTypes";
            this.gcServiceTypes.Size = new System.Drawing.Size(150, 109);
            this.gcServiceTypes.TabIndex = 112;
            this.gcServiceTypes.Text = "Service types";
            // 
            // clbServiceTypes
            // 
            this.clbServiceTypes.CheckOnClick = true;
            this.clbServiceTypes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbServiceTypes.ListFillSql = new string[] {
        "SELECT id, CAST(code AS VARCHAR(30))||\' \'||description",
        "FROM ond_order_types",
        "ORDER BY code"};
            this.clbServiceTypes.Location = new System.Drawing.Point(2, 23);
            this.clbServiceTypes.Name = "clbServiceTypes";
            this.clbServiceTypes.NullDescription = null;
            this.clbServiceTypes.SearchMinNumChars = 0;
            this.clbServiceTypes.SearchText = "";
            this.clbServiceTypes.SelectedIndex = -1;
            this.clbServiceTypes.Size = new System.Drawing.Size(146, 84);
            this.clbServiceTypes.TabIndex = 24;
            // 
            // gcOrderStatus
            // 
            this.gcOrderStatus.Controls.Add(this.clbOrderStatuses);
            this.gcOrderStatus.Location = new System.Drawing.Point(185, 249);
            this.gcOrderStatus.Name = "gcOrderStatus";
            this.gcOrderStatus.Size = new System.Drawing.Size(150, 109);
            this.gcOrderStatus.TabIndex = 113;
            this.gcOrderStatus.Text = "Order statuses";
            // 
            // clbOrderStatuses
            // 
            this.clbOrderStatuses.CheckOnClick = true;
            this.clbOrderStatuses.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbOrderStatuses.ListFillSql = new string[0];
            this.clbOrderStatuses.Location = new System.Drawing.Point(2, 23);
            this.clbOrderStatuses.Name = "clbOrderStatuses";
            this.clbOrderStatuses.NullDescription = null;
            this.clbOrderStatuses.SearchMinNumChars = 0;
            this.clbOrderStatuses.SearchText = "";
            this.clbOrderStatuses.SelectedIndex = -1;
            this.clbOrderStatuses.Size = new System.Drawing.Size(146, 84);
            this.clbOrderStatuses.TabIndex = 24;
            // 
            // gcPaymentTypes
            // 
            this.gcPaymentTypes.Controls.Add(this.clbPaymentTypes);
            this.gcPaymentTypes.Location = new System.Drawing.Point(356, 249);
            this.gcPaymentTypes.Name = "gcPaymentTypes";
            this.gcPaymentTypes.Size = new System.Drawing.Size(150, 109);
            this.gcPaymentTypes.TabIndex = 114;
            this.gcPaymentTypes.Text = "Payment types";
            // 
            // clbPaymentTypes
            // 
            this.clbPaymentTypes.CheckOnClick = true;
            this.clbPaymentTypes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbPaymentTypes.ListFillSql = new string[0];
            this.clbPaymentTypes.Location = new System.Drawing.Point(2, 23);
            this.clbPaymentTypes.Name = "clbPaymentTypes";
            this.clbPaymentTypes.NullDescription = null;
            this.clbPaymentTypes.SearchMinNumChars = 0;
            this.clbPaymentTypes.SearchText = "";
            this.clbPaymentTypes.SelectedIndex = -1;
            this.clbPaymentTypes.Size = new System.Drawing.Size(146, 84);
            this.clbPaymentTypes.TabIndex = 24;
            // 
            // gcPayments
            // 
            this.gcPayments.Controls.Add(this.clbPayments);
            this.gcPayments.Location = new System.Drawing.Point(517, 249);
            this.gcPayments.Name = "gcPayments";
            this.gcPayments.Size = new System.Drawing.Size(150, 109);
            this.gcPayments.TabIndex = 115;
            this.gcPayments.Text = "Payments";
            // 
            // clbPayments
            // 
            this.clbPayments.CheckOnClick = true;
            this.clbPayments.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbPayments.ListFillSql = new string[0];
            this.clbPayments.Location = new System.Drawing.Point(2, 23);
            this.clbPayments.Name = "clbPayments";
            this.clbPayments.NullDescription = null;
            this.clbPayments.SearchMinNumChars = 0;
            this.clbPayments.SearchText = "";
            this.clbPayments.SelectedIndex = -1;
            this.clbPayments.Size = new System.Drawing.Size(146, 84);
            this.clbPayments.TabIndex = 24;
            // 
            // OrdersReportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(691, 420);
            this.Controls.Add(this.gcPayments);
            this.Controls.Add(this.gcPaymentTypes);
            this.Controls.Add(this.gcOrderStatus);
            this.Controls.Add(this.gcServiceTypes);
            this.Controls.Add(this.lblParametersSet);
            this.Controls.Add(this.dbReportParameterSaver);
            this.Controls.Add(this.gcConceptStores);
            this.Controls.Add(this.gcShops);
            this.Controls.Add(this.cbVisibilityCriteria);
            this.Controls.Add(this.lblVisibilityCriteria);
            this.Controls.Add(this.lblDateTo);
            this.Controls.Add(this.lblDateFrom);
            this.Controls.Add(this.edDateTo);
            this.Controls.Add(this.edDateFrom);
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("OrdersReportForm.IconOptions.Icon")));
            this.MenuText = "Orders Report";
            this.Name = "OrdersReportForm";
            this.ReportName = "OrderAndDeliveryOrdersReport";
            this.RibbonBigButton = true;
            this.Text = "Orders Report";
            this.Load += new System.EventHandler(this.OrdersReportForm_Load);
            this.Controls.SetChildIndex(this.btnStart, 0);
            this.Controls.SetChildIndex(this.btnClose, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.cbCurrency, 0);
            this.Controls.SetChildIndex(this.lblCurrency, 0);
            this.Controls.SetChildIndex(this.lblReportLanguage, 0);
            this.Controls.SetChildIndex(this.cbReportLanguage, 0);
            this.Controls.SetChildIndex(this.gcPageOrientation, 0);
            this.Controls.SetChildIndex(this.cbCustomReports, 0);
            this.Controls.SetChildIndex(this.lCustomReports, 0);
            this.Controls.SetChildIndex(this.edDateFrom, 0);
            this.Controls.SetChildIndex(this.edDateTo, 0);
            this.Controls.SetChildIndex(this.lblDateFrom, 0);
            this.Controls.SetChildIndex(this.lblDateTo, 0);
            this.Controls.SetChildIndex(this.lblVisibilityCriteria, 0);
            this.Controls.SetChildIndex(this.cbVisibilityCriteria, 0);
            this.Controls.SetChildIndex(this.gcShops, 0);
            this.Controls.SetChildIndex(this.gcConceptStores, 0);
            this.Controls.SetChildIndex(this.dbReportParameterSaver, 0);
            this.Controls.SetChildIndex(this.lblParametersSet, 0);
            this.Controls.SetChildIndex(this.gcServiceTypes, 0);
            this.Controls.SetChildIndex(this.gcOrderStatus, 0);
            this.Controls.SetChildIndex(this.gcPaymentTypes, 0);
            this.Controls.SetChildIndex(this.gcPayments, 0);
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
            ((System.ComponentModel.ISupportInitialize)(this.gcShops)).EndInit();
            this.gcShops.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbShops)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcConceptStores)).EndInit();
            this.gcConceptStores.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbConceptStores)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcServiceTypes)).EndInit();
            this.gcServiceTypes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbServiceTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcOrderStatus)).EndInit();
            this.gcOrderStatus.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbOrderStatuses)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcPaymentTypes)).EndInit();
            this.gcPaymentTypes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbPaymentTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcPayments)).EndInit();
            this.gcPayments.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbPayments)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDateTo;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDateFrom;
        private QUAVORIX.Admin.Components.DbDateEdit edDateTo;
        private QUAVORIX.Admin.Components.DbDateEdit edDateFrom;
        protected QUAVORIX.Admin.Components.DbComboBox cbVisibilityCriteria;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblVisibilityCriteria;
        private DevExpress.XtraEditors.GroupControl gcShops;
        private QUAVORIX.Admin.Components.DbCheckedListBox clbShops;
        private DevExpress.XtraEditors.GroupControl gcConceptStores;
        private QUAVORIX.Admin.Components.DbCheckedListBox clbConceptStores;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblParametersSet;
        private QUAVORIX.Admin.Components.DbReportParameterSaver dbReportParameterSaver;
        private DevExpress.XtraEditors.GroupControl gcServiceTypes;
        private QUAVORIX.Admin.Components.DbCheckedListBox clbServiceTypes;
        private DevExpress.XtraEditors.GroupControl gcOrderStatus;
        private QUAVORIX.Admin.Components.DbCheckedListBox clbOrderStatuses;
        private DevExpress.XtraEditors.GroupControl gcPaymentTypes;
        private QUAVORIX.Admin.Components.DbCheckedListBox clbPaymentTypes;
        private DevExpress.XtraEditors.GroupControl gcPayments;
        private QUAVORIX.Admin.Components.DbCheckedListBox clbPayments;
    }
}
