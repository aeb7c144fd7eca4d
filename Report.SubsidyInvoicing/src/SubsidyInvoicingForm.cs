/*
 * Collects a date range, a visibility criterion, shops, companies, subsidies, an optional
 * customer, a grouping mode and display flags, and builds a subsidy invoicing report from them.
 * The start button calls PrepareReport. It loads the chosen saved layout, applies the grouping,
 * and fills a typed DataSet from two queries: a summary per customer, shop and subsidy, and one
 * detail row per transaction subsidy. PostProcess then copies scalable figures from the details
 * onto the summary rows, and the header labels are filled last. The two queries are tied together
 * by their shared datakey format and by the sort order of the details query.
 */
#region namespaces

using System;
using System.Data;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;
using DevExpress.XtraReports.UI;
using QUAVORIX.Utilities;
using QUAVORIX.Translation;
using QUAVORIX.SharedData.MailParameters;
using QUAVORIX.SharedData;

#endregion

namespace Report.SubsidyInvoicing
{
	/// <summary>
	/// Parameter form for the subsidy invoicing report.
	/// </summary>
	public class SubsidyInvoicingForm : ReportParameterForm, IScheduledReport
    {
		#region members declaration
		/// <summary>
		/// Designer container for non-visual components, released in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private QUAVORIX.Admin.Components.DbDateEdit edDateTo;
		private QUAVORIX.Admin.Components.DbDateEdit edDateFrom;
		private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDateTo;
		private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDateFrom;
		private DbReportParameterSaver dbReportParameterSaver;
		private QUAVORIXLabelControl lblParametersSet;
		/// <summary>
		/// Chosen criterion overrides the operator's one in every query and label; see
		/// GetVisibilityCriteriaId.
		/// </summary>
		protected DbSearchComboBox cbVisibilityCriteria;
		protected QUAVORIXLabelControl lblVisibilityCriteria;
		/// <summary>
		/// Checked ids of the shop, company and subsidy lists become id filters in both queries.
		/// </summary>
		private DbCheckedListBox clbShops;
		private DbCheckedListBox clbCompanies;
		/// <summary>
		/// Optional single customer; DbValue is DBNull.Value when none is chosen, which each query
		/// and label tests for.
		/// </summary>
		private DbSearchComboBox cbCustomer;
		private DevExpress.XtraEditors.CheckEdit ckNewPageCompany;
		/// <summary>
		/// rbCompany, rbCostCenter and rbSubsidy are check edits drawn as radio buttons sharing
		/// RadioGroupIndex 1, with rbCompany checked at start.
		/// </summary>
		private DevExpress.XtraEditors.CheckEdit rbCostCenter;
		private DevExpress.XtraEditors.CheckEdit chkShowDetails;
		/// <summary>
		/// Read twice: it drops zero-amount rows from the details query and sets the report's
		/// PrintZeroAmount flag.
		/// </summary>
		private DevExpress.XtraEditors.CheckEdit chkShowZeroAmounts;
		private DevExpress.XtraEditors.CheckEdit rbSubsidy;
		private DevExpress.XtraEditors.GroupControl grpGroupBy;
		private DevExpress.XtraEditors.CheckEdit rbCompany;
		private DevExpress.XtraEditors.GroupControl grpShops;
		private DevExpress.XtraEditors.GroupControl grpCustomer;
		private DevExpress.XtraEditors.GroupControl grpCompanies;
		private DevExpress.XtraEditors.GroupControl grpSubsidies;
		private DbCheckedListBox clbSubsidies;
        /// <summary>
        /// Copied to the report's ShowNotConsumedDetails before anything else is prepared.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit chkShowNotConsumed;
        #endregion

        #region ReportParameterForm members
        /// <summary>
        /// PrepareReport creates an instance of this same report class.
        /// </summary>
        public override Type MasterReportType
        {
            get { return typeof(SubsidyInvoicingReport); }
        }
        #endregion

        #region constructor / OnLoad
        /// <summary>
        /// Only builds the controls; the defaults that depend on the current date or on the data
        /// are set in OnLoad.
        /// </summary>
        public SubsidyInvoicingForm()
		{
			// Required for Windows Form Designer support
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Defaults the range to the first day of the current month through today, which
			// replaces the designer's fixed dates.
			edDateFrom.DateTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
			// Today carries no time part, like the first-of-month value above, so on the 17th the
			// range runs from the 1st to the 17th of this month.
			edDateTo.DateTime = DateTime.Today;

            //Init cbCustomer
            cbCustomer.Clear();
            // Replaces the designer query, which contains WHERE 1 = 0 and so lists no customers,
            // with one filtered only by visibility.
            cbCustomer.ComboFillSql = new string[]{	
				"SELECT id, card_num,code, description ",
				"FROM customers ",	
                "!!VisibilityChildFilter",
				"ORDER BY card_num"
				};
		}
		#endregion

		#region OnCbVisibilityCriteriaEditValueChanged
		/// <summary>
		/// The refill must sit between the two macro refreshes. The lists are filled under the
		/// chosen criterion, then the operator's own macros are put back so that later queries
		/// elsewhere are not left filtered by a temporary choice.
		/// </summary>
		private void cbVisibilityCriteria_EditValueChanged(object sender, System.EventArgs e)
		{
            //refill filters from shops and companies
            VisibilityAnalyser.RefreshVisibilityMacros(GetVisibilityCriteriaId().ToString(), QUAVORIX.Admin.Admin.ReadOnlyPricelevelIDs);
			clbShops.FillListBox();
			clbCompanies.FillListBox();
            cbCustomer.FillComboBox();

            //Set back correct visibility macros
            VisibilityAnalyser.RefreshVisibilityMacros(Globals.Operator["visibility_criteria_id"].ToString(), QUAVORIX.Admin.Admin.ReadOnlyPricelevelIDs);

        }
        #endregion
        #region CreateQuery
        /// <summary>
        /// Builds the summary query. Placeholders {0} and {1} are the bookkeeping date bounds, {2}
        /// is the shop macro for the visibility criterion, and {3} to {5} are the shop, company and
        /// subsidy id filters.
        /// </summary>
        string CreateQuery()
        {
            // The datakey built here must match the one in CreateQueryForDetails,
            // card_num_shopcode_subsidycode, because PostProcess pairs rows by the parts of this
            // key. Scalable columns are left NULL and filled in by PostProcess.
            string sql = string.Format(@"SELECT 
  COALESCE(cust.card_num, t.card_num) || ' ' || COALESCE(cust.description,'') card_num,  
  CAST(comp.code AS VARCHAR(30)) || ' ' || comp.description company,
  cc.code || ' ' || cc.description cc, 
  CAST(shops.code AS VARCHAR(30)) || ' ' || shops.description shop, 
  SUM(COALESCE(ts.num_subsidies, 0)) passages, 
  SUM(COALESCE(ts.subsidy_amount, 0)) amount, 
  SUM(COALESCE(td.amount, 0)) subsidy_discount, 
  CAST(s.code AS VARCHAR(30)) || ' ' || s.description subsidy, 
  s.scaling_period, 
  COALESCE(cust.card_num,t.card_num) || '_' || CAST(shops.code AS VARCHAR(30)) || '_' || CAST(s.code AS VARCHAR(30)) datakey ,
  NULL scalable_passages, 
  NULL scalable_amount 
FROM transactions t 
  INNER JOIN trans_subsidies ts ON(t.id = ts.transaction_id)
  INNER JOIN subsidies s ON (s.id = ts.subsidy_id)
  INNER JOIN shops shops on(t.shop_id = shops.id)
  LEFT JOIN customers cust ON (t.card_num = cust.card_num)   
  LEFT JOIN companies comp ON(comp.id = cust.company_id) 
  LEFT JOIN cost_centers cc ON(cc.id = cust.cost_center_id) 
  LEFT JOIN trans_discounts td ON(td.hash_code = ts.discount_hash_code and td.transaction_id=t.id)   
WHERE  t.bookkeeping_date BETWEEN {0} AND {1} 
  AND t.delete_operator_id IS null 
  !!ShopsFilter      
  {2} {3} {4} {5} ",
                SqlHelper.TO_DATE(edDateFrom.DateTime, false),
                SqlHelper.TO_DATE(edDateTo.DateTime, false),
                VisibilityAnalyser.GetShopIDMacroFromVisibility(GetVisibilityCriteriaId().ToString()),
                SqlHelper.GetIdListSqlFilter("t.shop_id", clbShops.GetSelectedItemsIDs()),
                SqlHelper.GetIdListSqlFilter("cust.company_id", clbCompanies.GetSelectedItemsIDs()),
                SqlHelper.GetIdListSqlFilter("s.id", clbSubsidies.GetSelectedItemsIDs())
                );

            // When a customer is chosen, only transactions tied to a known customer record remain.
            if (cbCustomer.DbValue != DBNull.Value)
            {
                sql += "AND cust.ID = " + SafeConvert.ToInt32(cbCustomer.DbValue) + " ";
            }
            // Rows are split per card, company, cost center, shop and subsidy. The same customer
            // and subsidy at two shops gives two summary rows, which PostProcess treats alike
            // because its key drops the shop.
            sql += @"GROUP BY COALESCE(cust.card_num, t.card_num),  
         cust.description,
         comp.code, 
         comp.description,
         shops.code, 
         shops.description, 
         cc.code, 
         cc.description, 
         s.code, 
         s.description,
         s.scaling_period ";

            // The order starts with company, which groups rows for the company header bands.
            // Changing it can split groups.
            sql += "ORDER BY comp.description, COALESCE(cust.card_num, t.card_num), s.code ";
            return sql;
        }
        #endregion
        #region CreateQueryForDetails
        /// <summary>
        /// Returns one row per transaction subsidy, used for the detail band and as the source of
        /// scalable values. The result must be ordered by customer and subsidy for the early exit in
        /// PostProcess.
        /// </summary>
        private string CreateQueryForDetails()
        {
            // No grouping here: every trans_subsidies row in range gives one row. The inner join
            // on tills keeps only transactions whose till_id has a tills row, while the summary
            // query has no such join.
            string sql = @"SELECT COALESCE(cust.card_num,t.card_num) ||'_'|| cast(shops.code as varchar(30)) ||'_'||cast(s.code as varchar(30)) datakey,t.trans_date transaction_date, ts.NUM_SUBSIDIES passages, tl.description till, 
                          ts.subsidy_amount amount, td.amount subsidy_discount, 
                          t.trans_num trans_num ,ts.scaled_amount, ts.scalable_amount, ts.scaled_passages, ts.scalable_passages
                          FROM transactions t JOIN TRANS_SUBSIDIES ts ON(t.ID = ts.TRANSACTION_ID) 
                          JOIN SHOPS shops ON(t.shop_id=shops.id)
                          LEFT JOIN CUSTOMERS cust ON(t.card_num=cust.card_num) 
                          JOIN subsidies s ON s.id = ts.subsidy_id
                          JOIN tills tl ON t.till_id = tl.id
                          LEFT JOIN trans_discounts td ON td.hash_code = ts.discount_hash_code AND td.transaction_id = t.id
                          WHERE t.BOOKKEEPING_DATE BETWEEN " + SqlHelper.TO_DATE(edDateFrom.DateTime, false) +
                    " AND " + SqlHelper.TO_DATE(edDateTo.DateTime, false) +
                    @" AND t.DELETE_OPERATOR_ID IS NULL
                      !!ShopsFilter " +
                    VisibilityAnalyser.GetShopIDMacroFromVisibility(GetVisibilityCriteriaId().ToString()) +
                    SqlHelper.GetIdListSqlFilter("t.shop_id", clbShops.GetSelectedItemsIDs()) +
                    " " +
                    SqlHelper.GetIdListSqlFilter("s.id", clbSubsidies.GetSelectedItemsIDs()) +
                    " ";

            // Zero-amount rows are filtered in SQL only for details. The summary always keeps them
            // and relies on PrintZeroAmount instead.
            if (!chkShowZeroAmounts.Checked)
            {
                // Detail rows removed here can no longer lend their scalable values, so a summary
                // group whose amounts are all zero keeps NULL scalable columns.
                sql += " AND ts.subsidy_amount<>0 ";
            }
            // Company filtering goes through the customer record, as in the summary query.
            sql += SqlHelper.GetIdListSqlFilter("cust.company_id", clbCompanies.GetSelectedItemsIDs()) + " ";

            if (cbCustomer.DbValue != DBNull.Value)
            {
                sql += "AND cust.ID = " + SafeConvert.ToInt32(cbCustomer.DbValue) + " ";

            }

            // Customer and subsidy must stay the first sort keys, because of the contiguity rule in PostProcess.
            sql += "ORDER BY COALESCE(cust.card_num,t.card_num), s.code, datakey, transaction_date, trans_num";
            return sql;
        }
        #endregion
        #region SetReportLayoutVariables
        /// <summary>
        /// Fills the header labels from the current control values; it only reads the form and
        /// changes no data.
        /// </summary>
        private void SetReportLayoutVariables(SubsidyInvoicingReport report)
        {
            // Without a logo the report keeps whatever image its layout already holds.
            if (ReportLogo != null)
            {
                report.xpbLogo.Image = ReportLogo;
            }

            report.xrlPrintedBy.Text = Trl.T("Printed by {0} {1}", Globals.Operator["code"].ToString(), Globals.Operator["description"].ToString());

            // The same variable is reused below for the companies text.
            string shopsText = GetCodesFromIDs("shops", clbShops.GetSelectedItemsIDs(), Trl.T("All"), true);
            report.xrlShopsText.Text = shopsText;

            shopsText = GetCodesFromIDs("companies", clbCompanies.GetSelectedItemsIDs(), Trl.T("All"), true);
            report.xrlCompaniesText.Text = shopsText;

            // The "d" format gives the short date pattern of the current culture.
            report.xrlDateRangeText.Text = Trl.T("{0} - {1}", edDateFrom.DateTime.ToString("d"), edDateTo.DateTime.ToString("d"));
            // Assumes the visibility criterion id exists, because rec is used without a null
            // check.
            DbDataRecord rec = Globals.SelectRecord(string.Format("select code, description from visibility_criteria where id = {0}", this.GetVisibilityCriteriaId()));
            report.xrlVisibilityCriteriaText.Text = Trl.T("{0} {1}", rec["code"].ToString(), rec["description"].ToString());

            // Code and description are read even when no customer is chosen, but they are only
            // used inside the check below.
            string customerCode, customerDesc;
            cbCustomer.GetCodeDescription(out customerCode, out customerDesc);
            // The customer label is set only when a customer is chosen. Otherwise it keeps the
            // report's default text.
            if (cbCustomer.DbValue != DBNull.Value)
            {
                report.xrlCustomerText.Text = Trl.T("{0} {1}", customerCode, customerDesc);    
            }
            // No group option checked falls through to the subsidy text.
            string group = "";
            if (rbCompany.Checked)
                group = Trl.T("company");
            else if (rbCostCenter.Checked)
                group = Trl.T("company and cost center");
            else
                group = Trl.T("subsidy");

            report.xrlGroupBy.Text = Trl.T("Group by {0}",group);
        }
        #endregion
        #region SetReportGrouping
        /// <summary>
        /// Adapts the loaded layout to the grouping mode. Company mode keeps the layout as it is.
        /// Cost center mode hides the company header table and shows the cost center bands. Subsidy
        /// mode also turns the cost center bands into subsidy bands.
        /// </summary>
        private void SetReportGrouping(SubsidyInvoicingReport report, SubsidyInvoicingDataSet dataset)
        {
            //hide company if group by is cost center or subsidy
            report.xrtCompanyHdr.Visible = (!rbCostCenter.Checked && !rbSubsidy.Checked);
            // Moves the cost center description up by the hidden header's height, so no blank gap
            // is left. Top is adjusted with +=, so this must run only once per report instance.
            report.xrlCompanyCostCenterDesc.Top += (report.xrtCompanyHdr.Visible ? 0 : report.xrtCompanyHdr.Height);
            // The label takes the description's Top after the shift above, so both stay on one
            // line.
            report.xrCompanyCostCenterLabel.Top = report.xrlCompanyCostCenterDesc.Top;
            // Cost center bands are reused for subsidy grouping, with their bindings and labels
            // rebound below.
            report.CostCenterHeader.Visible = report.CostCenterFooter.Visible = (rbCostCenter.Checked || rbSubsidy.Checked);

            // In subsidy grouping the company bands are turned off and their group fields cleared.
            // The detail column shows the company instead, and the cost center header groups by
            // subsidy.
            if (rbSubsidy.Checked)
            {
                // Clearing the group fields, not only hiding the band, removes company as a
                // grouping key so that subsidy becomes the outer grouping.
                report.CompanyHeader.Visible = false;
                report.CompanyHeader.GroupFields.Clear();
                report.CompanyFooter.Visible = false;

                report.xrcSubsidyHeader.Text = Trl.T("Company");

                // The detail column headed Company is rebound to the company text because the
                // subsidy moves up into the group header.
                report.xrcSubsidyDetail.DataBindings.Clear();
                report.xrcSubsidyDetail.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", dataset, "SubsidyDataTable.company")});


                // The group field is the "code description" text of the subsidy, so ordering is
                // textual: "10 X" sorts before "9 Y".
                report.CostCenterHeader.GroupFields.Clear();
                report.CostCenterHeader.GroupFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
                                    new DevExpress.XtraReports.UI.GroupField("subsidy", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});


                report.xrtcHdrCostCenterLabel.Text = Trl.T("Subsidy");
                report.xrcTotalCostCenter.Text = Trl.T("Total subsidy");
                  

                // Header and footer are both bound to the subsidy text, so each subsidy total is
                // labelled with the same value as its header.
                report.xrtcHdrCostCenterCode.DataBindings.Clear();
                report.xrtcHdrCostCenterCode.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", dataset, "SubsidyDataTable.subsidy")});


                report.xrcTotalCostCenterDesc.DataBindings.Clear();
                report.xrcTotalCostCenterDesc.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
                new DevExpress.XtraReports.UI.XRBinding("Text", dataset, "SubsidyDataTable.subsidy")});
            }
        }
        #endregion

        #region btnStart_Click
        /// <summary>
        /// The report is executed only when PrepareReport returns true; a failed query leaves
        /// nothing to show.
        /// </summary>
        void btnStart_Click(object sender, EventArgs e)
        {
            XtraReport report;
            DataSet data;
            if (PrepareReport(out report, out data))
                ExecuteReport(report, data, true, null, true);
        }
        #endregion
        #region PrepareReport
        /// <summary>
        /// Order matters. The saved layout is loaded first, then the grouping is applied on top of
        /// it. Data is selected before PostProcess, and the layout texts come last. Returns false
        /// when a query fails.
        /// </summary>
        protected override bool PrepareReport(out XtraReport report, out DataSet data)
        {
            SubsidyInvoicingDataSet ds = new SubsidyInvoicingDataSet();
            SubsidyInvoicingReport reportTmp = new SubsidyInvoicingReport();
            reportTmp.ShowNotConsumedDetails = chkShowNotConsumed.Checked;

            // Both out parameters are assigned before the early return below, so a caller still
            // gets the report and an empty dataset when a query fails.
            data = ds;
            report = reportTmp;

            // Loads the saved state of the chosen custom report onto the new instance before any
            // grouping change is applied.
            cbCustomReports.LoadReportState(reportTmp);

            SetReportGrouping(reportTmp, ds);


            //fill datatables
            ReportQueries queries = new ReportQueries();
            // The table names must match the typed dataset tables read by PostProcess and by the
            // bindings set in SetReportGrouping, such as "SubsidyDataTable.company".
            queries.Add(data, "SubsidyDataTable", CreateQuery());
            queries.Add(data, "DetailsDataTable", CreateQueryForDetails()); 
            if (!SelectDataTables(queries))
                return false;

            // ds and data are the same object; the cast only restores the typed view.
            PostProcess(data as SubsidyInvoicingDataSet, chkShowZeroAmounts.Checked);
            reportTmp.NewPageAfterCompany = ckNewPageCompany.Checked;
            reportTmp.PrintZeroAmount = chkShowZeroAmounts.Checked;
            reportTmp.DetailReport.Visible = chkShowDetails.Checked;
            SetReportLayoutVariables(reportTmp);

            return true;
        }
        #endregion

        #region ReportFatturaConvenzioniForm_Shown
        /// <summary>
        /// Runs on Shown, after the load handlers, so the lists are first filled under the
        /// operator's criterion.
        /// </summary>
        private void ReportFatturaConvenzioniForm_Shown(object sender, EventArgs e)
        {
            // Setting the criterion raises EditValueChanged, which refills shops, companies and
            // customers for the operator's criterion.
            cbVisibilityCriteria.DbValue = Convert.ToInt32( Globals.Operator["visibility_criteria_id"]);
        }
        #endregion

        #region GetCustomerSubsidyKeyFromDataKey
        /// <summary>
        /// Strips the last two '_' segments from a datakey and rejoins the first part with the last
        /// one. Example: "1234_5_7" gives "1234_7". If the key has fewer than two underscores, or
        /// is null or empty, the result is null, or the key is returned as it stands.
        /// </summary>
        protected string GetCustomerSubsidyKeyFromDataKey(string dataKey)
        {
            // Receives the last segment, which in the datakey format of both queries is the
            // subsidy code.
            string shopId = null;
            int idx = 0;
            if (!string.IsNullOrEmpty(dataKey))
            {
                // Two passes cut from the right. The first keeps the last segment and the second
                // drops the shop segment, so a card number with its own underscores survives:
                // "AB_12_5_7" gives "AB_12_7".
                for (int i = 0; i < 2; i++)
                {
                    idx = dataKey.LastIndexOf('_');
                    // With fewer than two underscores idx ends negative and the method returns
                    // null. For example, "1234_7" loses "7" in the first pass, and the second pass
                    // finds no '_'.
                    if (idx < 0)
                        break;
                    if( i == 0 )
                        shopId = dataKey.Substring(idx + 1);
                    dataKey = dataKey.Substring(0, idx);
                }
            }
            // For a null or empty key the loop never runs and idx stays 0, so the result is "_",
            // because null joined with '_' and null concatenates to that string.
            if (idx >= 0)
                return dataKey + '_' + shopId;
            return null;
        }
        #endregion

        #region PostProcess
        //zero passages if amount is zero
        //take scalable values from the matching details and translate the scaling period
        protected void PostProcess(SubsidyInvoicingDataSet ds, bool PrintZeroAmount)
        {
            // A null dataset is ignored.
            if (ds != null)
            {
                string keyView;
                string scaledPeriod;
                #region find zero amounts plus update scaling period
                // Summary rows are visited once; for each one the whole details table is scanned
                // again from its first row.
                foreach (SubsidyInvoicingDataSet.SubsidyDataTableRow row in ds.SubsidyDataTable.Rows)
                {
                    //zero passages if amount is zero
                    if (row.amount.CompareTo(0) == 0)
                    {
                        // A group with 3 passages but a summed amount of 0 shows 0 passages.
                        row.passages = 0;
                    }
                    //find the details belonging to the same customer and subsidy
                    keyView = GetCustomerSubsidyKeyFromDataKey(row.datakey);
                    bool found = false;
                    foreach(SubsidyInvoicingDataSet.DetailsDataTableRow rowDetails in ds.DetailsDataTable.Rows)
                    {
                        // Zeroing detail passages here runs again for every summary row. Each pass
                        // is repeated work, but the result does not change.
                        if (rowDetails.amount.CompareTo(0) == 0)
                        {
                            // The detail passages column is string-typed, hence the "0" literal.
                            rowDetails.passages = "0";
                        }
                        // Relies on DetailsDataTable being ordered by customer and subsidy. Matching detail
                        // rows are contiguous, so the scan stops at the first non-matching row
                        // after a run of matches. If that order changes, later matches are missed.
                        if (keyView == GetCustomerSubsidyKeyFromDataKey(rowDetails.datakey))
                        {
                            // When several detail rows match, the last non-null value wins, so the
                            // summary row shows the scalable figures of the latest transaction in
                            // that group.
                            if(!rowDetails.Isscalable_amountNull())
                                row.scalable_amount = rowDetails.scalable_amount;
                            if (!rowDetails.Isscalable_passagesNull())
                                row.scalable_passages = rowDetails.scalable_passages;
                            found = true;
                            
                        }
                        else{
                                if (found)
                                    break;
                        }
                    }
                    // Replaces the numeric period with its translated abbreviation in the same
                    // column, for example Month becomes the translation of "M". Running
                    // PostProcess twice on one dataset would then try to parse that abbreviation
                    // as a number.
                    if (!row.Isscaling_periodNull())
                        row.scaling_period = T((DbSubsidy.ScalingPeriod)Convert.ToInt32(row.scaling_period), out scaledPeriod);
                }
                #endregion
            }
        }
        #endregion


        #region T(..)

        /// <summary>
        /// Returns the translated ScalingPeriod abbreviation, both as 'out string tr' and as return value
        /// </summary>
        /// <summary>
        /// The translated name of a scaling period, for the legend of the abbreviations T gives.
        /// </summary>
        public static string PeriodName(DbSubsidy.ScalingPeriod period)
        {
            // An undefined enum value reaches the default branch, where ToString gives its number,
            // so (ScalingPeriod)99 is looked up as "99".
            switch (period)
            {
                case DbSubsidy.ScalingPeriod.Transaction: return Trl.T("Transaction");
                case DbSubsidy.ScalingPeriod.Day: return Trl.T("Day");
                case DbSubsidy.ScalingPeriod.Week: return Trl.T("Week");
                case DbSubsidy.ScalingPeriod.Month: return Trl.T("Month");
                case DbSubsidy.ScalingPeriod.Quarter: return Trl.T("Quarter");
                case DbSubsidy.ScalingPeriod.Semester: return Trl.T("Semester");
                case DbSubsidy.ScalingPeriod.Year: return Trl.T("Year");
                case DbSubsidy.ScalingPeriod.UserDefined: return Trl.T("User defined");
                default: return Trl.T(period.ToString());
            }
        }

        /// <summary>
        /// Returns the translated short form and puts the same string in tr, so callers can use
        /// either one.
        /// </summary>
        public static string T(DbSubsidy.ScalingPeriod period, out string tr)
        {
            // Unknown enum values fall back to translating the enum name.
            switch (period)
            {
                case DbSubsidy.ScalingPeriod.Transaction:
                    tr = Trl.T("T"); break;
                case DbSubsidy.ScalingPeriod.Day:
                    tr = Trl.T("D"); break;
                case DbSubsidy.ScalingPeriod.Week:
                    tr = Trl.T("W"); break;
                case DbSubsidy.ScalingPeriod.Month:
                    tr = Trl.T("M"); break;
                case DbSubsidy.ScalingPeriod.Quarter:
                    tr = Trl.T("Q"); break;
                case DbSubsidy.ScalingPeriod.Semester:
                    tr = Trl.T("S"); break;
                case DbSubsidy.ScalingPeriod.Year:
                    tr = Trl.T("Y"); break;
                case DbSubsidy.ScalingPeriod.UserDefined:
                    tr = Trl.T("UD"); break;
                default:
                    // For a value outside the enum, ToString gives its number, and that number is
                    // the text looked up for translation.
                    tr = Trl.T(period.ToString()); break;
            }
            return tr;
        }
        #endregion
        #region GetVisibilityCriteriaId
        /// <summary>
        /// A value chosen in the combo overrides the operator's default criterion. An empty combo
        /// falls back to the default.
        /// </summary>
        private int GetVisibilityCriteriaId()
        {
            // The operator record supplies the starting value, and SafeConvert turns it into an
            // int.
            int visibilityCriteria = SafeConvert.ToInt32(Globals.Operator["visibility_criteria_id"]);
            if (this.cbVisibilityCriteria.DbValue != DBNull.Value)
                visibilityCriteria = SafeConvert.ToInt32(this.cbVisibilityCriteria.DbValue);
            return visibilityCriteria;
        }

        #endregion

        /// <summary>
        /// Wired to the form's Load event in InitializeComponent.
        /// </summary>
        private void SubsidyInvoicingForm_Load(object sender, EventArgs e)
        {
            // The cashier restriction controls are removed because this report does not use them.
            this.RemoveUnusedControls(0);
        }

        #region Dispose
        /// <summary>
        /// Designer components are released only on explicit disposal, and the base form is
        /// disposed after them.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
                if (components != null)
                {
                    components.Dispose();
                }
			}
			base.Dispose(disposing);
		}
		#endregion
		#region Designer generated code
		/// <summary>
		/// Designer layout. The fixed dates and the customer query it sets are overwritten in
		/// OnLoad. It also wires the start button, the visibility EditValueChanged handler, and the
		/// form's Load and Shown events.
		/// </summary>
		private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            this.edDateTo = new QUAVORIX.Admin.Components.DbDateEdit();
            this.edDateFrom = new QUAVORIX.Admin.Components.DbDateEdit();
            this.lblDateTo = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblDateFrom = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.dbReportParameterSaver = new QUAVORIX.Admin.Components.DbReportParameterSaver();
            this.lblParametersSet = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbVisibilityCriteria = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblVisibilityCriteria = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.clbShops = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.clbCompanies = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.cbCustomer = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.ckNewPageCompany = new DevExpress.XtraEditors.CheckEdit();
            this.rbCostCenter = new DevExpress.XtraEditors.CheckEdit();
            this.chkShowDetails = new DevExpress.XtraEditors.CheckEdit();
            this.chkShowZeroAmounts = new DevExpress.XtraEditors.CheckEdit();
            this.rbSubsidy = new DevExpress.XtraEditors.CheckEdit();
            this.grpGroupBy = new DevExpress.XtraEditors.GroupControl();
            this.rbCompany = new DevExpress.XtraEditors.CheckEdit();
            this.grpShops = new DevExpress.XtraEditors.GroupControl();
            this.grpCustomer = new DevExpress.XtraEditors.GroupControl();
            this.grpCompanies = new DevExpress.XtraEditors.GroupControl();
            this.grpSubsidies = new DevExpress.XtraEditors.GroupControl();
            this.clbSubsidies = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.chkShowNotConsumed = new DevExpress.XtraEditors.CheckEdit();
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
            ((System.ComponentModel.ISupportInitialize)(this.clbShops)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clbCompanies)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCustomer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckNewPageCompany.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbCostCenter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowDetails.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowZeroAmounts.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbSubsidy.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpGroupBy)).BeginInit();
            this.grpGroupBy.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rbCompany.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpShops)).BeginInit();
            this.grpShops.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpCustomer)).BeginInit();
            this.grpCustomer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpCompanies)).BeginInit();
            this.grpCompanies.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpSubsidies)).BeginInit();
            this.grpSubsidies.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbSubsidies)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowNotConsumed.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(594, 551);
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(15, 551);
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
            this.lblTitle.Size = new System.Drawing.Size(708, 52);
            this.lblTitle.Text = "Subsidy Invoicing";
            // 
            // gcPageOrientation
            // 
            this.gcPageOrientation.Location = new System.Drawing.Point(15, 500);
            this.gcPageOrientation.Size = new System.Drawing.Size(312, 45);
            this.gcPageOrientation.Visible = true;
            // 
            // rdGroupPortrait
            // 
            this.rdGroupPortrait.EditValue = true;
            this.rdGroupPortrait.Location = new System.Drawing.Point(182, 23);
            this.rdGroupPortrait.TabStop = true;
            // 
            // rdGroupLandscape
            // 
            this.rdGroupLandscape.EditValue = false;
            this.rdGroupLandscape.Location = new System.Drawing.Point(12, 23);
            this.rdGroupLandscape.TabStop = false;
            // 
            // lCustomReports
            // 
            this.lCustomReports.Appearance.Options.UseTextOptions = true;
            this.lCustomReports.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lCustomReports.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lCustomReports.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lCustomReports.Location = new System.Drawing.Point(12, 176);
            this.lCustomReports.Size = new System.Drawing.Size(106, 20);
            this.lCustomReports.Visible = true;
            // 
            // cbCustomReports
            // 
            this.cbCustomReports.Location = new System.Drawing.Point(124, 176);
            this.cbCustomReports.Size = new System.Drawing.Size(272, 20);
            this.cbCustomReports.Visible = true;
            // 
            // cbReportLanguage
            // 
            this.cbReportLanguage.Location = new System.Drawing.Point(307, 84);
            this.cbReportLanguage.Size = new System.Drawing.Size(89, 20);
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
            this.lblReportLanguage.Location = new System.Drawing.Point(222, 81);
            this.lblReportLanguage.Size = new System.Drawing.Size(106, 26);
            this.lblReportLanguage.Visible = true;
            // 
            // lblCurrency
            // 
            this.lblCurrency.Appearance.Options.UseTextOptions = true;
            this.lblCurrency.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCurrency.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblCurrency.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            // 
            // edDateTo
            // 
            this.edDateTo.DbController = null;
            this.edDateTo.DbFieldName = null;
            this.edDateTo.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateTo.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateTo.Location = new System.Drawing.Point(124, 84);
            this.edDateTo.Name = "edDateTo";
            this.edDateTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edDateTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edDateTo.Properties.Mask.BeepOnError = true;
            this.edDateTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;
            this.edDateTo.Properties.NullDate = "";
            this.edDateTo.Size = new System.Drawing.Size(89, 20);
            this.edDateTo.TabIndex = 6;
            // 
            // edDateFrom
            // 
            this.edDateFrom.DbController = null;
            this.edDateFrom.DbFieldName = null;
            this.edDateFrom.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateFrom.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateFrom.Location = new System.Drawing.Point(124, 58);
            this.edDateFrom.Name = "edDateFrom";
            this.edDateFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edDateFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edDateFrom.Properties.Mask.BeepOnError = true;
            this.edDateFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;
            this.edDateFrom.Properties.NullDate = "";
            this.edDateFrom.Size = new System.Drawing.Size(89, 20);
            this.edDateFrom.TabIndex = 4;
            // 
            // lblDateTo
            // 
            this.lblDateTo.Appearance.Options.UseTextOptions = true;
            this.lblDateTo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDateTo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDateTo.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblDateTo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblDateTo.Location = new System.Drawing.Point(12, 81);
            this.lblDateTo.Name = "lblDateTo";
            this.lblDateTo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDateTo.Size = new System.Drawing.Size(106, 26);
            this.lblDateTo.TabIndex = 5;
            this.lblDateTo.Text = "Date to";
            this.lblDateTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDateFrom
            // 
            this.lblDateFrom.Appearance.Options.UseTextOptions = true;
            this.lblDateFrom.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDateFrom.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDateFrom.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblDateFrom.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblDateFrom.Location = new System.Drawing.Point(12, 55);
            this.lblDateFrom.Name = "lblDateFrom";
            this.lblDateFrom.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDateFrom.Size = new System.Drawing.Size(106, 26);
            this.lblDateFrom.TabIndex = 3;
            this.lblDateFrom.Text = "Date from";
            this.lblDateFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dbReportParameterSaver
            // 
            this.dbReportParameterSaver.Location = new System.Drawing.Point(124, 124);
            this.dbReportParameterSaver.Name = "dbReportParameterSaver";
            this.dbReportParameterSaver.SelectedIndex = -1;
            this.dbReportParameterSaver.Size = new System.Drawing.Size(272, 20);
            this.dbReportParameterSaver.TabIndex = 8;
            // 
            // lblParametersSet
            // 
            this.lblParametersSet.Appearance.Options.UseTextOptions = true;
            this.lblParametersSet.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblParametersSet.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblParametersSet.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblParametersSet.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblParametersSet.Location = new System.Drawing.Point(12, 121);
            this.lblParametersSet.Name = "lblParametersSet";
            this.lblParametersSet.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblParametersSet.Size = new System.Drawing.Size(106, 26);
            this.lblParametersSet.TabIndex = 7;
            this.lblParametersSet.Text = "Parameters set";
            this.lblParametersSet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
            this.cbVisibilityCriteria.Location = new System.Drawing.Point(124, 150);
            this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
            this.cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbVisibilityCriteria.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbVisibilityCriteria.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbVisibilityCriteria.Size = new System.Drawing.Size(272, 20);
            this.cbVisibilityCriteria.TabIndex = 10;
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
            this.lblVisibilityCriteria.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblVisibilityCriteria.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblVisibilityCriteria.Location = new System.Drawing.Point(12, 147);
            this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
            this.lblVisibilityCriteria.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblVisibilityCriteria.Size = new System.Drawing.Size(106, 26);
            this.lblVisibilityCriteria.TabIndex = 9;
            this.lblVisibilityCriteria.Text = "Visibility criteria";
            this.lblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
            this.clbShops.Size = new System.Drawing.Size(338, 120);
            this.clbShops.TabIndex = 0;
            // 
            // clbCompanies
            // 
            this.clbCompanies.CheckOnClick = true;
            this.clbCompanies.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbCompanies.ListFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
        "FROM companies",
        "!!VisibilityChildFilter",
        "ORDER BY code"};
            this.clbCompanies.Location = new System.Drawing.Point(2, 20);
            this.clbCompanies.Name = "clbCompanies";
            this.clbCompanies.NullDescription = null;
            this.clbCompanies.SearchMinNumChars = 0;
            this.clbCompanies.SearchText = "";
            this.clbCompanies.SelectedIndex = -1;
            this.clbCompanies.ShowSearchEdit = true;
            this.clbCompanies.Size = new System.Drawing.Size(312, 78);
            this.clbCompanies.TabIndex = 0;
            // 
            // cbCustomer
            // 
            this.cbCustomer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.cbCustomer.ComboFillSql = new string[] {
        "SELECT id, card_num, code, description",
        "FROM customers",
        "WHERE 1 = 0",
        "!!VisibilityChildFilter",
        "ORDER BY card_num"};
            this.cbCustomer.DbController = null;
            this.cbCustomer.DbFieldName = null;
            this.cbCustomer.EditWidth = 80;
            this.cbCustomer.Location = new System.Drawing.Point(5, 26);
            this.cbCustomer.Name = "cbCustomer";
            this.cbCustomer.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbCustomer.SearchColumnNames = new string[] {
        "Card Number",
        "Code",
        "Description"};
            this.cbCustomer.Size = new System.Drawing.Size(330, 20);
            this.cbCustomer.TabIndex = 0;
            this.cbCustomer.ToOpenFormName = null;
            // 
            // ckNewPageCompany
            // 
            this.ckNewPageCompany.Location = new System.Drawing.Point(20, 472);
            this.ckNewPageCompany.Name = "ckNewPageCompany";
            this.ckNewPageCompany.Properties.Caption = "New page after each company";
            this.ckNewPageCompany.Size = new System.Drawing.Size(200, 19);
            this.ckNewPageCompany.TabIndex = 17;
            // 
            // rbCostCenter
            // 
            this.rbCostCenter.Location = new System.Drawing.Point(14, 50);
            this.rbCostCenter.Name = "rbCostCenter";
            this.rbCostCenter.Properties.Caption = "Company / Cost Center";
            this.rbCostCenter.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbCostCenter.Properties.RadioGroupIndex = 1;
            this.rbCostCenter.Size = new System.Drawing.Size(164, 19);
            this.rbCostCenter.TabIndex = 1;
            this.rbCostCenter.TabStop = false;
            // 
            // chkShowDetails
            // 
            this.chkShowDetails.Location = new System.Drawing.Point(20, 422);
            this.chkShowDetails.Name = "chkShowDetails";
            this.chkShowDetails.Properties.Caption = "Show details";
            this.chkShowDetails.Size = new System.Drawing.Size(177, 19);
            this.chkShowDetails.TabIndex = 15;
            // 
            // chkShowZeroAmounts
            // 
            this.chkShowZeroAmounts.Location = new System.Drawing.Point(20, 447);
            this.chkShowZeroAmounts.Name = "chkShowZeroAmounts";
            this.chkShowZeroAmounts.Properties.Caption = "Show zero amounts";
            this.chkShowZeroAmounts.Size = new System.Drawing.Size(177, 19);
            this.chkShowZeroAmounts.TabIndex = 16;
            // 
            // rbSubsidy
            // 
            this.rbSubsidy.Location = new System.Drawing.Point(184, 25);
            this.rbSubsidy.Name = "rbSubsidy";
            this.rbSubsidy.Properties.Caption = "Subsidy";
            this.rbSubsidy.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbSubsidy.Properties.RadioGroupIndex = 1;
            this.rbSubsidy.Size = new System.Drawing.Size(125, 19);
            this.rbSubsidy.TabIndex = 2;
            this.rbSubsidy.TabStop = false;
            // 
            // grpGroupBy
            // 
            this.grpGroupBy.Controls.Add(this.rbCompany);
            this.grpGroupBy.Controls.Add(this.rbSubsidy);
            this.grpGroupBy.Controls.Add(this.rbCostCenter);
            this.grpGroupBy.Location = new System.Drawing.Point(374, 426);
            this.grpGroupBy.Name = "grpGroupBy";
            this.grpGroupBy.Size = new System.Drawing.Size(314, 81);
            this.grpGroupBy.TabIndex = 18;
            this.grpGroupBy.Text = "Group By";
            // 
            // rbCompany
            // 
            this.rbCompany.EditValue = true;
            this.rbCompany.Location = new System.Drawing.Point(14, 25);
            this.rbCompany.Name = "rbCompany";
            this.rbCompany.Properties.Caption = "Company";
            this.rbCompany.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbCompany.Properties.RadioGroupIndex = 1;
            this.rbCompany.Size = new System.Drawing.Size(164, 19);
            this.rbCompany.TabIndex = 0;
            // 
            // grpShops
            // 
            this.grpShops.Controls.Add(this.clbShops);
            this.grpShops.Location = new System.Drawing.Point(15, 202);
            this.grpShops.Name = "grpShops";
            this.grpShops.Size = new System.Drawing.Size(342, 142);
            this.grpShops.TabIndex = 11;
            this.grpShops.Text = "Shops";
            // 
            // grpCustomer
            // 
            this.grpCustomer.Controls.Add(this.cbCustomer);
            this.grpCustomer.Location = new System.Drawing.Point(17, 350);
            this.grpCustomer.Name = "grpCustomer";
            this.grpCustomer.Size = new System.Drawing.Size(340, 54);
            this.grpCustomer.TabIndex = 12;
            this.grpCustomer.Text = "Optional customer selection";
            // 
            // grpCompanies
            // 
            this.grpCompanies.Controls.Add(this.clbCompanies);
            this.grpCompanies.Location = new System.Drawing.Point(374, 317);
            this.grpCompanies.Name = "grpCompanies";
            this.grpCompanies.Size = new System.Drawing.Size(316, 100);
            this.grpCompanies.TabIndex = 14;
            this.grpCompanies.Text = "Companies";
            // 
            // grpSubsidies
            // 
            this.grpSubsidies.Controls.Add(this.clbSubsidies);
            this.grpSubsidies.Location = new System.Drawing.Point(374, 202);
            this.grpSubsidies.Name = "grpSubsidies";
            this.grpSubsidies.Size = new System.Drawing.Size(316, 109);
            this.grpSubsidies.TabIndex = 13;
            this.grpSubsidies.Text = "Subsidies";
            // 
            // clbSubsidies
            // 
            this.clbSubsidies.CheckOnClick = true;
            this.clbSubsidies.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbSubsidies.ListFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
        "FROM subsidies",
        "WHERE 1=1",
        "!!VisibilityChildFilter",
        "ORDER BY code"};
            this.clbSubsidies.Location = new System.Drawing.Point(2, 20);
            this.clbSubsidies.Name = "clbSubsidies";
            this.clbSubsidies.NullDescription = null;
            this.clbSubsidies.SearchMinNumChars = 0;
            this.clbSubsidies.SearchText = "";
            this.clbSubsidies.SelectedIndex = -1;
            this.clbSubsidies.ShowSearchEdit = true;
            this.clbSubsidies.Size = new System.Drawing.Size(312, 87);
            this.clbSubsidies.TabIndex = 0;
            // 
            // chkShowNotConsumed
            // 
            this.chkShowNotConsumed.Location = new System.Drawing.Point(203, 422);
            this.chkShowNotConsumed.Name = "chkShowNotConsumed";
            this.chkShowNotConsumed.Properties.Caption = "Show not consumed";
            this.chkShowNotConsumed.Size = new System.Drawing.Size(165, 19);
            toolTipTitleItem1.Text = "Show not consumed";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "Applies only to scaled subsidied, and shows number of passages and subsidizable a" +
    "mount still available till the end of scaling period";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.chkShowNotConsumed.SuperTip = superToolTip1;
            this.chkShowNotConsumed.TabIndex = 19;
            // 
            // SubsidyInvoicingForm
            // 
            this.ClientSize = new System.Drawing.Size(708, 598);
            this.Controls.Add(this.chkShowNotConsumed);
            this.Controls.Add(this.grpSubsidies);
            this.Controls.Add(this.grpCompanies);
            this.Controls.Add(this.grpCustomer);
            this.Controls.Add(this.grpShops);
            this.Controls.Add(this.grpGroupBy);
            this.Controls.Add(this.chkShowZeroAmounts);
            this.Controls.Add(this.chkShowDetails);
            this.Controls.Add(this.ckNewPageCompany);
            this.Controls.Add(this.cbVisibilityCriteria);
            this.Controls.Add(this.lblVisibilityCriteria);
            this.Controls.Add(this.dbReportParameterSaver);
            this.Controls.Add(this.lblParametersSet);
            this.Controls.Add(this.edDateTo);
            this.Controls.Add(this.edDateFrom);
            this.Controls.Add(this.lblDateTo);
            this.Controls.Add(this.lblDateFrom);
            this.MenuText = "Report Subsidy Invoicing";
            this.Name = "SubsidyInvoicingForm";
            this.ReportName = "ReportSubsidyInvoicing";
            this.Text = "Report Subsidy Invoicing";
            this.Load += new System.EventHandler(this.SubsidyInvoicingForm_Load);
            this.Shown += new System.EventHandler(this.ReportFatturaConvenzioniForm_Shown);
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
            this.Controls.SetChildIndex(this.lblDateFrom, 0);
            this.Controls.SetChildIndex(this.lblDateTo, 0);
            this.Controls.SetChildIndex(this.edDateFrom, 0);
            this.Controls.SetChildIndex(this.edDateTo, 0);
            this.Controls.SetChildIndex(this.lblParametersSet, 0);
            this.Controls.SetChildIndex(this.dbReportParameterSaver, 0);
            this.Controls.SetChildIndex(this.lblVisibilityCriteria, 0);
            this.Controls.SetChildIndex(this.cbVisibilityCriteria, 0);
            this.Controls.SetChildIndex(this.ckNewPageCompany, 0);
            this.Controls.SetChildIndex(this.chkShowDetails, 0);
            this.Controls.SetChildIndex(this.chkShowZeroAmounts, 0);
            this.Controls.SetChildIndex(this.grpGroupBy, 0);
            this.Controls.SetChildIndex(this.grpShops, 0);
            this.Controls.SetChildIndex(this.grpCustomer, 0);
            this.Controls.SetChildIndex(this.grpCompanies, 0);
            this.Controls.SetChildIndex(this.grpSubsidies, 0);
            this.Controls.SetChildIndex(this.chkShowNotConsumed, 0);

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
            ((System.ComponentModel.ISupportInitialize)(this.clbShops)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clbCompanies)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCustomer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckNewPageCompany.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbCostCenter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowDetails.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowZeroAmounts.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbSubsidy.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpGroupBy)).EndInit();
            this.grpGroupBy.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rbCompany.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpShops)).EndInit();
            this.grpShops.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpCustomer)).EndInit();
            this.grpCustomer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpCompanies)).EndInit();
            this.grpCompanies.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpSubsidies)).EndInit();
            this.grpSubsidies.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbSubsidies)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowNotConsumed.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region ISheduledReport Members
        /// <summary>
        /// Explicit interface members expose the form's own ReportName and ReportParameters values
        /// to scheduling code.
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
        /// Get and set pass straight through to the form's ReportParameters.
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
        /// The scheduled-report members only forward to the base form, so scheduled runs use the
        /// same PrepareReport path.
        /// </summary>
        void IScheduledReport.Print(string printer)
        {
            base.Print(printer);
        }

        void IScheduledReport.SendByMail(SmtpData smtp, System.Collections.Generic.List<string> mailRecipients)
        {
            // Both SendByMail overloads forward unchanged; the one without a format leaves the
            // choice of format to the base form.
            base.SendByMail(smtp, mailRecipients);
        }

        void IScheduledReport.SendByMail(SmtpData smtp, System.Collections.Generic.List<string> mailRecipients, ReportExportFormat format)
        {
            base.SendByMail(smtp, mailRecipients, format);
        }

        void IScheduledReport.Save(string path, ReportExportFormat format)
        {
            // Writes the exported report to path in the given format through the base form.
            base.Save(path, format);
        }

        #endregion
    }
}
