using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Translation;

namespace Report.CostCenterAnalysis
{
	public class ReportCostCenter : ReportParameterForm, IScheduledReport
	{
		private System.ComponentModel.IContainer components = null;
		private QUAVORIXLabelControl lblDateTo;
		private QUAVORIXLabelControl lblDateFrom;
		private DbDateEdit edDateTo;
		private DbDateEdit edDateFrom;
		protected DbSearchComboBox cbVisibilityCriteria;
		protected QUAVORIXLabelControl lblVisibilityCriteria;
		private DevExpress.XtraEditors.GroupControl gbShops;
		private DbCheckedListBox clbShops;
		private DevExpress.XtraEditors.GroupControl gbTills;
		private DbCheckedListBox clbTills;
		private DevExpress.XtraEditors.GroupControl gbOperators;
		private DbCheckedListBox clbOperators;
		private QUAVORIXLabelControl lblParametersSet;
		private DbReportParameterSaver dbReportParameterSaver;
		private DevExpress.XtraEditors.GroupControl gbCustomer;
		private DbSearchComboBox cbCustomer;

		/// <summary>
		/// Gets the type of the master report. The master report is the class which is initialized on click of button &quot;Start report&quot;.
		/// It must be an XtraReport defined by the underlaying report project.
		/// </summary>
		/// <value>
		/// The type of the master report.
		/// </value>
		public override Type MasterReportType
		{
			get
			{
				return typeof(CostCenterReport);
			}
		}

		#region Constructor
		//--------------------------------------------------------------------------------------------------
		public ReportCostCenter()
		{
			InitializeComponent();
		}
		//--------------------------------------------------------------------------------------------------
		#endregion

		private void Report_Load(object sender, EventArgs e)
		{
			edDateFrom.DbValue		= DateTime.Now.Date;
			edDateTo.DbValue		= DateTime.Now.Date;

			RemoveUnusedControls(0);
		}

		/// <summary>
		/// Creates the cost center query.
		/// </summary>
		/// <returns></returns>
		private String CreateCostCenterQuery()
		{
			var sqlString = "select cc.code cost_center_code,  cc.description, c.card_num, t.trans_date, t.total_amount, o.code operator_code, o.description operator_description, ts.code till_code, ts.description till_description, t.guests_num from transactions t, customers c, cost_centers cc, operators o, tills ts, shops ";
			sqlString += " where c.cost_center_id is not null and c.card_num is not null and c.cost_center_id = cc.id and t.delete_operator_id is null and o.id = t.operator_id and ts.id = t.till_id and c.card_num = t.card_num AND t.bookkeeping_date BETWEEN " + QUAVORIX.DbHelper.SqlHelper.ToChar(edDateFrom.DbValue) + " AND " + QUAVORIX.DbHelper.SqlHelper.ToChar(edDateTo.DbValue) + " AND shops.id=t.shop_id !!ShopsFilter " + VisibilityAnalyser.GetShopIDMacroFromVisibility(GetVisibilityCriteriaId().ToString());

			sqlString += QUAVORIX.DbHelper.SqlHelper.GetIdListSqlFilter("t.shop_id", clbShops.GetSelectedItemsIDs())
					  + QUAVORIX.DbHelper.SqlHelper.GetIdListSqlFilter("t.till_id", clbTills.GetSelectedItemsIDs())
					  + QUAVORIX.DbHelper.SqlHelper.GetIdListSqlFilter("t.operator_id", clbOperators.GetSelectedItemsIDs());

			if (!Convert.IsDBNull(cbCustomer.DbValue))
			{
				sqlString += String.Format(" AND c.id = '{0}'", Convert.ToString(cbCustomer.DbValue).Replace("'", "''"));
			}

			sqlString += " order by cc.id, c.card_num, t.trans_date";
			return sqlString;
		}

		/// <summary>
		/// Sets the report layout variables.
		/// </summary>
		/// <param name="report">The report.</param>
		private void SetReportLayoutVariables(CostCenterReport report)
		{
			if (ReportLogo != null)
			{
				report.xpbLogo.Image = ReportLogo;
			}
			report.xrlPrintedBy.Text = Trl.T(
				"Printed by {0} {1}",
				Globals.Operator["code"].ToString(),
				Globals.Operator["description"].ToString()
			);

			var shopText = GetCodesFromIDs(
				"shops",
				clbShops.GetSelectedItemsIDs(),
				Trl.T("All"),
				true
			);
			report.xrlShops.Text = shopText;

			var tillText = GetCodesFromIDs(
				"tills",
				clbTills.GetSelectedItemsIDs(),
				Trl.T("All"),
				true
			);
			report.xrlTills.Text = tillText;

			var operatorText = GetCodesFromIDs(
				"operators",
				clbOperators.GetSelectedItemsIDs(),
				Trl.T("All"),
				true
			);
			report.xrlOperators.Text = operatorText;

			report.xrlDateRange.Text = String.Format("{0} - {1}", edDateFrom.DateTime.ToString("d"), edDateTo.DateTime.ToString("d"));

			var sqlRowVisibility = Globals.Server.SelectRecord(Globals.DbAlias, string.Format("select code, description from visibility_criteria where id = {0}", GetVisibilityCriteriaId()));
			report.xrlVisibilityCriteria.Text = string.Format("{0} {1}", sqlRowVisibility["code"], sqlRowVisibility["description"]);

			var sqlRowVisibility2 = Globals.Server.SelectRecord(Globals.DbAlias, string.Format("select code, description from visibility_criteria where id = {0}", Globals.Operator["visibility_criteria_id"]));
			report.xrlVisibility.Text = Trl.T("Visibility: {0} {1}", sqlRowVisibility2["code"].ToString(), sqlRowVisibility2["description"].ToString());

			if (!Convert.IsDBNull(cbCustomer.DbValue))
			{
				string code;
				string description;
				cbCustomer.GetCodeDescription(out code, out description);
				report.xrlCustomer.Text = String.Format("{0} {1}", code, description);
			}
		}

		private void btnStart_Click(object sender, EventArgs e)
		{
			DevExpress.XtraReports.UI.XtraReport reportObject;
			DataSet dataSetObject;

			if (PrepareReport(out reportObject, out dataSetObject))
				ExecuteReport(reportObject, dataSetObject, true, null, true);
		}

		protected override bool PrepareReport(out DevExpress.XtraReports.UI.XtraReport report, out DataSet data)
		{
			var dataSet = new CostCenterDataSet();
			var reportObject = new CostCenterReport();
			data = dataSet;
			report = reportObject;

			cbCustomReports.LoadReportState(reportObject);

			var queries = new ReportQueries();
			queries.Add(dataSet, "CostCenterDataTable", CreateCostCenterQuery());

			if (!SelectDataTables(queries))
				return false;

			SetReportLayoutVariables(reportObject);

			return true;
		}

		private void Report_Shown(object sender, EventArgs e)
		{
			cbVisibilityCriteria.DbValue = Convert.ToInt32(Globals.Operator["visibility_criteria_id"]);
		}

		private void cbVisibilityCriteria_EditValueChanged(object sender, EventArgs e)
		{
			VisibilityAnalyser.RefreshVisibilityMacros(GetVisibilityCriteriaId().ToString(), Admin.ReadOnlyPricelevelIDs);

			clbShops.FillListBox();
			clbOperators.FillListBox();
			clbTills.FillListBox();

			VisibilityAnalyser.RefreshVisibilityMacros(Globals.Operator["visibility_criteria_id"].ToString(), Admin.ReadOnlyPricelevelIDs);
		}

		private int GetVisibilityCriteriaId()
		{
			var visibilityCriteriaId = QUAVORIX.Utilities.SafeConvert.ToInt32(Globals.Operator["visibility_criteria_id"]);

			if (!Convert.IsDBNull(cbVisibilityCriteria.DbValue))
				visibilityCriteriaId = QUAVORIX.Utilities.SafeConvert.ToInt32(cbVisibilityCriteria.DbValue);

			return visibilityCriteriaId;
		}

		#region Component Designer generated code
		//--------------------------------------------------------------------------------------------------
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportCostCenter));
            this.lblDateTo = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblDateFrom = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edDateTo = new QUAVORIX.Admin.Components.DbDateEdit();
            this.edDateFrom = new QUAVORIX.Admin.Components.DbDateEdit();
            this.cbVisibilityCriteria = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblVisibilityCriteria = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.gbShops = new DevExpress.XtraEditors.GroupControl();
            this.clbShops = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.gbTills = new DevExpress.XtraEditors.GroupControl();
            this.clbTills = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.gbOperators = new DevExpress.XtraEditors.GroupControl();
            this.clbOperators = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.lblParametersSet = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.dbReportParameterSaver = new QUAVORIX.Admin.Components.DbReportParameterSaver();
            this.gbCustomer = new DevExpress.XtraEditors.GroupControl();
            this.cbCustomer = new QUAVORIX.Admin.Components.DbSearchComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.gcPageOrientation)).BeginInit();
            this.gcPageOrientation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupPortrait.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupLandscape.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReportLanguage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbShops)).BeginInit();
            this.gbShops.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbShops)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbTills)).BeginInit();
            this.gbTills.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbTills)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbOperators)).BeginInit();
            this.gbOperators.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbOperators)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbCustomer)).BeginInit();
            this.gbCustomer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbCustomer.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(427, 440);
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(12, 440);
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
            this.lblTitle.Size = new System.Drawing.Size(535, 52);
            this.lblTitle.Text = "Cost Center Report";
            // 
            // gcPageOrientation
            // 
            this.gcPageOrientation.Location = new System.Drawing.Point(267, 292);
            this.gcPageOrientation.Visible = true;
            // 
            // lCustomReports
            // 
            this.lCustomReports.Appearance.Options.UseTextOptions = true;
            this.lCustomReports.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lCustomReports.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lCustomReports.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lCustomReports.Location = new System.Drawing.Point(13, 141);
            this.lCustomReports.Size = new System.Drawing.Size(98, 20);
            this.lCustomReports.Visible = true;
            // 
            // cbCustomReports
            // 
            this.cbCustomReports.Location = new System.Drawing.Point(117, 141);
            this.cbCustomReports.Size = new System.Drawing.Size(232, 20);
            this.cbCustomReports.Visible = true;
            // 
            // lblReportLanguage
            // 
            this.lblReportLanguage.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblReportLanguage.Appearance.Options.UseBackColor = true;
            this.lblReportLanguage.Appearance.Options.UseTextOptions = true;
            this.lblReportLanguage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblReportLanguage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblReportLanguage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            // 
            // lblCurrency
            // 
            this.lblCurrency.Appearance.Options.UseTextOptions = true;
            this.lblCurrency.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCurrency.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblCurrency.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            // 
            // lblDateTo
            // 
            this.lblDateTo.Appearance.Options.UseTextOptions = true;
            this.lblDateTo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDateTo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDateTo.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDateTo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDateTo.Location = new System.Drawing.Point(13, 82);
            this.lblDateTo.Name = "lblDateTo";
            this.lblDateTo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDateTo.Size = new System.Drawing.Size(96, 26);
            this.lblDateTo.TabIndex = 18;
            this.lblDateTo.Text = "Date to";
            this.lblDateTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDateFrom
            // 
            this.lblDateFrom.Appearance.Options.UseTextOptions = true;
            this.lblDateFrom.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDateFrom.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDateFrom.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDateFrom.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDateFrom.Location = new System.Drawing.Point(13, 52);
            this.lblDateFrom.Name = "lblDateFrom";
            this.lblDateFrom.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDateFrom.Size = new System.Drawing.Size(96, 26);
            this.lblDateFrom.TabIndex = 17;
            this.lblDateFrom.Text = "Date from";
            this.lblDateFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edDateTo
            // 
            this.edDateTo.DbController = null;
            this.edDateTo.DbFieldName = null;
            this.edDateTo.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateTo.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateTo.Location = new System.Drawing.Point(117, 85);
            this.edDateTo.Name = "edDateTo";
            this.edDateTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edDateTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edDateTo.Properties.Mask.BeepOnError = true;
            this.edDateTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edDateTo.Size = new System.Drawing.Size(96, 20);
            this.edDateTo.TabIndex = 16;
            // 
            // edDateFrom
            // 
            this.edDateFrom.DbController = null;
            this.edDateFrom.DbFieldName = null;
            this.edDateFrom.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateFrom.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateFrom.Location = new System.Drawing.Point(117, 55);
            this.edDateFrom.Name = "edDateFrom";
            this.edDateFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edDateFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edDateFrom.Properties.Mask.BeepOnError = true;
            this.edDateFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edDateFrom.Size = new System.Drawing.Size(96, 20);
            this.edDateFrom.TabIndex = 15;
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
            this.cbVisibilityCriteria.DbController = null;
            this.cbVisibilityCriteria.DbFieldName = "VISIBILITY_CRITERIA_ID";
            this.cbVisibilityCriteria.EditValue = "";
            this.cbVisibilityCriteria.EditWidth = 80;
            this.cbVisibilityCriteria.ExactMatch = false;
            this.cbVisibilityCriteria.LabelControl = this.lblVisibilityCriteria;
            this.cbVisibilityCriteria.Location = new System.Drawing.Point(117, 167);
            this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
            this.cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbVisibilityCriteria.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbVisibilityCriteria.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbVisibilityCriteria.Size = new System.Drawing.Size(232, 20);
            this.cbVisibilityCriteria.TabIndex = 60;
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
            this.lblVisibilityCriteria.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblVisibilityCriteria.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblVisibilityCriteria.Location = new System.Drawing.Point(12, 167);
            this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
            this.lblVisibilityCriteria.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblVisibilityCriteria.Size = new System.Drawing.Size(96, 20);
            this.lblVisibilityCriteria.TabIndex = 59;
            this.lblVisibilityCriteria.Text = "Visibility criteria";
            this.lblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbShops
            // 
            this.gbShops.Controls.Add(this.clbShops);
            this.gbShops.Location = new System.Drawing.Point(13, 206);
            this.gbShops.Name = "gbShops";
            this.gbShops.Size = new System.Drawing.Size(248, 78);
            this.gbShops.TabIndex = 57;
            this.gbShops.Text = "Shops";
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
            this.clbShops.Size = new System.Drawing.Size(244, 56);
            this.clbShops.TabIndex = 22;
            // 
            // gbTills
            // 
            this.gbTills.Controls.Add(this.clbTills);
            this.gbTills.Location = new System.Drawing.Point(267, 206);
            this.gbTills.Name = "gbTills";
            this.gbTills.Size = new System.Drawing.Size(256, 78);
            this.gbTills.TabIndex = 56;
            this.gbTills.Text = "Tills";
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
            this.clbTills.Size = new System.Drawing.Size(252, 56);
            this.clbTills.TabIndex = 23;
            // 
            // gbOperators
            // 
            this.gbOperators.Controls.Add(this.clbOperators);
            this.gbOperators.Location = new System.Drawing.Point(13, 292);
            this.gbOperators.Name = "gbOperators";
            this.gbOperators.Size = new System.Drawing.Size(248, 77);
            this.gbOperators.TabIndex = 55;
            this.gbOperators.Text = "Operators";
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
            this.clbOperators.Size = new System.Drawing.Size(244, 55);
            this.clbOperators.TabIndex = 24;
            // 
            // lblParametersSet
            // 
            this.lblParametersSet.Appearance.Options.UseTextOptions = true;
            this.lblParametersSet.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblParametersSet.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblParametersSet.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblParametersSet.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblParametersSet.Location = new System.Drawing.Point(13, 112);
            this.lblParametersSet.Name = "lblParametersSet";
            this.lblParametersSet.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblParametersSet.Size = new System.Drawing.Size(96, 26);
            this.lblParametersSet.TabIndex = 51;
            this.lblParametersSet.Text = "Parameters set";
            this.lblParametersSet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dbReportParameterSaver
            // 
            this.dbReportParameterSaver.Location = new System.Drawing.Point(117, 115);
            this.dbReportParameterSaver.Name = "dbReportParameterSaver";
            this.dbReportParameterSaver.SelectedIndex = -1;
            this.dbReportParameterSaver.Size = new System.Drawing.Size(232, 20);
            this.dbReportParameterSaver.TabIndex = 50;
            // 
            // gbCustomer
            // 
            this.gbCustomer.Controls.Add(this.cbCustomer);
            this.gbCustomer.Location = new System.Drawing.Point(13, 378);
            this.gbCustomer.Name = "gbCustomer";
            this.gbCustomer.Size = new System.Drawing.Size(376, 47);
            this.gbCustomer.TabIndex = 61;
            this.gbCustomer.Text = "Optional customer selection";
            // 
            // cbCustomer
            // 
            this.cbCustomer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbCustomer.ComboFillSql = new string[] {
        "SELECT id, card_num,code, description",
        "FROM customers",
        "!!VisibilityChildFilter",
        "ORDER BY card_num"};
            this.cbCustomer.DbController = null;
            this.cbCustomer.DbFieldName = null;
            this.cbCustomer.EditValue = ((object)(resources.GetObject("cbCustomer.EditValue")));
            this.cbCustomer.EditWidth = 80;
            this.cbCustomer.ExactMatch = false;
            this.cbCustomer.Location = new System.Drawing.Point(8, 23);
            this.cbCustomer.Name = "cbCustomer";
            this.cbCustomer.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbCustomer.SearchColumnNames = new string[] {
        "Card Number",
        "Code",
        "Description"};
            this.cbCustomer.Size = new System.Drawing.Size(360, 20);
            this.cbCustomer.TabIndex = 20;
            this.cbCustomer.ToOpenFormName = null;
            // 
            // ReportCostCenter
            // 
            this.ClientSize = new System.Drawing.Size(535, 487);
            this.Controls.Add(this.gbCustomer);
            this.Controls.Add(this.cbVisibilityCriteria);
            this.Controls.Add(this.lblVisibilityCriteria);
            this.Controls.Add(this.gbShops);
            this.Controls.Add(this.gbTills);
            this.Controls.Add(this.gbOperators);
            this.Controls.Add(this.lblParametersSet);
            this.Controls.Add(this.dbReportParameterSaver);
            this.Controls.Add(this.lblDateTo);
            this.Controls.Add(this.lblDateFrom);
            this.Controls.Add(this.edDateTo);
            this.Controls.Add(this.edDateFrom);
            this.MenuText = "Report Cost Center";
            this.Name = "ReportCostCenter";
            this.ReportName = "Report Cost Center";
            this.Text = "Report Cost Center";
            this.Load += new System.EventHandler(this.Report_Load);
            this.Shown += new System.EventHandler(this.Report_Shown);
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
            this.Controls.SetChildIndex(this.edDateFrom, 0);
            this.Controls.SetChildIndex(this.edDateTo, 0);
            this.Controls.SetChildIndex(this.lblDateFrom, 0);
            this.Controls.SetChildIndex(this.lblDateTo, 0);
            this.Controls.SetChildIndex(this.dbReportParameterSaver, 0);
            this.Controls.SetChildIndex(this.lblParametersSet, 0);
            this.Controls.SetChildIndex(this.gbOperators, 0);
            this.Controls.SetChildIndex(this.gbTills, 0);
            this.Controls.SetChildIndex(this.gbShops, 0);
            this.Controls.SetChildIndex(this.lblVisibilityCriteria, 0);
            this.Controls.SetChildIndex(this.cbVisibilityCriteria, 0);
            this.Controls.SetChildIndex(this.gbCustomer, 0);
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
            ((System.ComponentModel.ISupportInitialize)(this.gbShops)).EndInit();
            this.gbShops.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbShops)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbTills)).EndInit();
            this.gbTills.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbTills)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbOperators)).EndInit();
            this.gbOperators.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbOperators)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbCustomer)).EndInit();
            this.gbCustomer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbCustomer.Properties)).EndInit();
            this.ResumeLayout(false);

		}
        #endregion
		//--------------------------------------------------------------------------------------------------


		#region IScheduledReport Member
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

		void IScheduledReport.SendByMail(QUAVORIX.SharedData.MailParameters.SmtpData smtp, System.Collections.Generic.List<string> mailRecipients)
		{
			SendByMail(smtp, mailRecipients);
		}

		void IScheduledReport.SendByMail(QUAVORIX.SharedData.MailParameters.SmtpData smtp, System.Collections.Generic.List<string> mailRecipients, ReportExportFormat format)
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
