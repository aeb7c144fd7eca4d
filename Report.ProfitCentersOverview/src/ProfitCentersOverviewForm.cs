/*
 * Builds and runs a profit center overview report from the form's date range, visibility
 * criterion, checked shops, tills, operators, profit centers and activities, and its
 * Revenue/Turnover choice. Pressing Start calls PrepareReport, which gets its SQL from CreateQuery
 * and fills the typed dataset through SelectDataTables. It then computes the averages in
 * CalculateProfitCenterAverageAmount and fills the header labels in SetReportLayoutVariables
 * before ExecuteReport shows the result. Changing the visibility combo switches the shared
 * visibility macros to the chosen criterion, refills the shop, till and operator lists, and
 * switches them back to the logged-in operator's criterion. The scheduled-report interface members
 * pass straight through to the base form's members of the same name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms;
using QUAVORIX.DbHelper;
using QUAVORIX.Translation;
using System.Linq;
using QUAVORIX.Utilities;

namespace Report.ProfitCentersOverview
{
    public partial class ProfitCentersOverviewForm : QUAVORIX.Admin.Components.ReportParameterForm, IScheduledReport
    {
        /// <summary>
        /// Untranslated key for rows with no profit center or activity. CreateQuery and
        /// PrepareReport both pass it through TranslateReport, so the label written by SQL and the
        /// one compared in memory stay equal only while both keep translating it the same way.
        /// </summary>
        public const string DefaultNoneReport = "None";

        public ProfitCentersOverviewForm()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            RegisterCurrencyFilterControls(clbShops, clbTills, cbVisibilityCriteria);
        }

        /// <summary>
        /// Both dates default to today. The activity list is then rebuilt so its descriptions
        /// follow the report language instead of the fixed language_id=1 set in the designer.
        /// </summary>
        private void ProfitCentersOverviewForm_Load(object sender, EventArgs e)
        {
            edDateFrom.DbValue = DateTime.Now.Date;
            edDateTo.DbValue = DateTime.Now.Date;

            // The language id is the hash of ReportLanguage. COALESCE falls back to the activity's
            // own description when no translated row exists.
            string SQLQueryAct = @"SELECT a.id,CAST(a.code AS VARCHAR(30))||' '||COALESCE(la.description, a.description) description " +
                                  @"FROM profit_activities a " +
                                  @"LEFT JOIN profit_lan_activities la ON la.parent_id = a.id AND la.field_name = 'DESCRIPTION' " + 
                                $@"AND la.language_id = {Trl.LanguageCodeToHash(this.ReportLanguage)} " +
                                  @"ORDER BY a.code";

            clbActivities.ListFillSql = new string[] { SQLQueryAct };
            clbActivities.FillListBox();
        }

        /// <summary>
        /// The three FillListBox calls must stay between the two RefreshVisibilityMacros calls.
        /// That way the lists are filled under the selected criterion, and the macros are restored
        /// to the operator's criterion before any other query runs.
        /// </summary>
        private void cbVisibilityCriteria_EditValueChanged(object sender, EventArgs e)
        {
            // First change to the visibility combo   
            VisibilityAnalyser.RefreshVisibilityMacros(GetVisibilityCriteriaId().ToString(), QUAVORIX.Admin.Admin.ReadOnlyPricelevelIDs);

            this.clbOperators.FillListBox();
            this.clbShops.FillListBox();
            this.clbTills.FillListBox();

            // Second change to the visibility of the logged in operator
            VisibilityAnalyser.RefreshVisibilityMacros(Globals.Operator["visibility_criteria_id"].ToString(), QUAVORIX.Admin.Admin.ReadOnlyPricelevelIDs);
        }

        /// <summary>
        /// Returns the full report SQL, one row per profit center and activity pair. The LEFT JOINs
        /// keep transactions that have no profit center or activity, and their description becomes
        /// the translated None label. The inner join to the article subquery drops every
        /// transaction without at least one article row whose delete_operator_id is null. A null
        /// guests_num counts as one guest. The two average columns are selected as NULL so the
        /// dataset has them, and they are filled later in memory.
        /// </summary>
        private string CreateQuery()
        {
            string ProfitCenterNull = TranslateReport(DefaultNoneReport);
            string query = $@"SELECT COALESCE(CAST(p.code AS VARCHAR(30)), '') profit_code, COALESCE(p.description, {SqlHelper.Quote(ProfitCenterNull)}) profit_description, " +
                             @"COALESCE(CAST(pa.code AS VARCHAR(30)), '') profit_activity_code, COALESCE(pa.description, " + $"{SqlHelper.Quote(ProfitCenterNull)}" + ") profit_activity_description, " + 
                             @"COUNT(t.id) num_trans, SUM(COALESCE(t.guests_num,1)) guests, SUM(€[t.total_amount]) total_amount, " + 
                             @"NULL average_amount, NULL grouped_average_amount " +
                             @"FROM transactions t " +
                             @"INNER JOIN shops ON shops.id = t.shop_id " + 
                             @"LEFT JOIN profit_centers p ON p.id = t.profit_center_id " +
                             @"LEFT JOIN profit_activities pa ON pa.id = t.profit_center_activity_id " +
                             @"LEFT JOIN transaction_causals tcau ON tcau.id = t.transaction_causal_id " + 
                            @"INNER JOIN ( " +
                            @"SELECT ta.transaction_id, COUNT(hash_code) num_valid_articles " +
                             @"FROM trans_articles ta " +
                             @"WHERE ta.delete_operator_id IS NULL " +
                             @"GROUP BY ta.transaction_id " +
                            @") trans_novoidedall " +
                              @"ON trans_novoidedall.transaction_id = t.id ";
            // Drops deleted transactions and those whose causal has in_statistics other than 1. A
            // transaction with no causal counts as in statistics. BETWEEN includes both dates.
            query += " WHERE t.delete_operator_id IS NULL AND COALESCE(tcau.in_statistics,1) = 1 AND t.bookkeeping_date BETWEEN " +
                SqlHelper.ToChar(edDateFrom.DbValue) + " AND " + SqlHelper.ToChar(edDateTo.DbValue);

            // In Turnover mode, any transaction linked with link_type 1 is dropped. That covers a
            // transaction matched as a parent through trans_date and till_id, and one listed as
            // transaction_id. Revenue mode keeps them.
            if (rbTurnoverMode.Checked)
            {
                query += @"AND NOT EXISTS " +
                         @"( " +
                         @"SELECT NULL " +
                         @"FROM transaction_links " +
                         @"WHERE parent_trans_date = t.trans_date " +
                         @"AND parent_till_id = t.till_id " +
                         @"AND link_type = 1 " +
                         @") " +
                         @"AND NOT EXISTS " +
                         @"( " +
                         @"SELECT NULL " +
                         @"FROM transaction_links " +
                         @"WHERE transaction_id = t.id " +
                         @"AND link_type = 1 " +
                         @") ";
            }

            // The shop restriction from the chosen visibility criterion comes first. It is
            // followed by one id-list filter per checked list box, each applied to its own
            // transaction column.
            query += @"!!ShopsFilter " +
                VisibilityAnalyser.GetShopIDMacroFromVisibility(GetVisibilityCriteriaId().ToString()) +
                SqlHelper.GetIdListSqlFilter("t.shop_id", clbShops.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("t.till_id", clbTills.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("t.operator_id", clbOperators.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("t.profit_center_id", clbProfitCenters.GetSelectedItemsIDs()) +
                SqlHelper.GetIdListSqlFilter("t.profit_center_activity_id", clbActivities.GetSelectedItemsIDs());

            query += @"GROUP BY p.code, p.description, pa.code, pa.description ";
            query += @"ORDER BY p.code, pa.code ";

            return ApplyChangeRatio(query, "t");
        }

        /// <summary>
        /// Fills the report header: logo if present, printing operator, selected codes per list
        /// with "All" as the fallback text, and the date range in short date format. It also shows
        /// two visibility lines, one for the criterion used by the query and one for the operator's
        /// own criterion.
        /// </summary>
        private void SetReportLayoutVariables(ProfitCentersOverviewReport report)
        {
            if (ReportLogo != null)
            {
                report.xpbLogo.Image = ReportLogo;
            }

            report.xrlPrintedBy.Text = TranslateReport("Printed by {0} {1}",
                Globals.Operator["code"].ToString(),
                Globals.Operator["description"].ToString());

            string shopCodes = GetCodesFromIDs("shops", clbShops.GetSelectedItemsIDs(), TranslateReport("All"), true);
            report.xrlShops.Text = TranslateReport("Shops: {0}", shopCodes);

            string tillCodes = GetCodesFromIDs("tills", clbTills.GetSelectedItemsIDs(), TranslateReport("All"), true);
            report.xrlTills.Text = TranslateReport("Tills: {0}", tillCodes);

            string operatorCodes = GetCodesFromIDs("operators", clbOperators.GetSelectedItemsIDs(), TranslateReport("All"), true);
            report.xrlOperators.Text = TranslateReport("Operators: {0}", operatorCodes);

            string profitCenterCodes = GetCodesFromIDs("profit_centers", clbProfitCenters.GetSelectedItemsIDs(), TranslateReport("All"), true);
            report.xrlProfitCenters.Text = TranslateReport("Profit centers: {0}", profitCenterCodes);

            string profitActivitiesCodes = GetCodesFromIDs("profit_activities", this.clbActivities.GetSelectedItemsIDs(), TranslateReport("All"), true);
            report.xrlActivities.Text = TranslateReport("Profit activities: {0}", profitActivitiesCodes);

            report.xrlDateRange.Text = TranslateReport("Date range: {0} - {1}",
                edDateFrom.DateTime.ToString("d"),
                edDateTo.DateTime.ToString("d"));

            // The id is an int from GetVisibilityCriteriaId, so it is interpolated into the SQL
            // directly.
            var vc = Globals.SelectRecord($"select code, description from visibility_criteria where id = {this.GetVisibilityCriteriaId()}");

            report.xrlVisibilityCriteria.Text = TranslateReport("Visibility: {0} {1}", vc["code"].ToString(), vc["description"].ToString());

            var vcOp = Globals.SelectRecord("select * from visibility_criteria where id = " + Globals.Operator["visibility_criteria_id"]);
            report.xrlVisibility.Text = TranslateReport("Visibility: {0} {1}", vcOp["code"].ToString(), vcOp["description"].ToString());
        }

        /// <summary>
        /// Calculating Total Amount Average for each profit centers activities
        /// </summary>
        /// <param name="dataSet">Report dataset</param>
        /// <param name="report">Report</param>
        private static void CalculateProfitCenterAverageAmount(ProfitCentersOverviewDataset dataSet, ProfitCentersOverviewReport report)
        {
            DataTable dt = dataSet.Tables[0];

            // Sums total_amount and guests per profit description. The later lookups match groups
            // ignoring case, while this grouping uses the default string comparison.
            var groupData = dt.AsEnumerable().GroupBy(r => new {
                            GroupDescription = r["profit_description"].ToString() }).Select(g =>
                            new
                            {
                                Group = g.Key.GroupDescription,
                                TotalAmountAvg = g.Sum(a => Convert.ToDouble(a["total_amount"])),
                                Guests = g.Sum(ao => Convert.ToDouble(ao["guests"]))
                            }).ToList();

            List<object> groups = dt.AsEnumerable().Select(r => r["profit_description"]).Distinct().ToList();


            // A RoundFactor of zero or below falls back to 0.01.
            decimal roundFactor = QUAVORIX.Admin.Admin.RoundFactor > 0m ? QUAVORIX.Admin.Admin.RoundFactor : 0.01m;

            foreach (DataRow row in dt.Rows)
            {
                // Guests are read as an integer and widened to decimal. For example, total 100
                // with 3 guests gives 33.333… before rounding, and the rounded value is stored as
                // text with at most three decimals. Zero guests stores DBNull.
                decimal value = SafeConvert.ToDecimal(row["total_amount"]);
                decimal guests = SafeConvert.ToInt32(row["guests"]);

                if (guests != 0m)
                {
                    row["average_amount"] = Util.Round(value / guests, roundFactor).ToString("0.###");
                }
                else
                {
                    row["average_amount"] = DBNull.Value;
                }
            }

            // Each group's average goes only into the first row of that group, in the order the
            // query returned them, and the other rows keep NULL. Rows 60/2 and 40/3 in one group
            // give 100/5 = 20. A group whose guest sum is not positive gets no value.
            for (int i = 0; i < groups.Count(); i++)
            {
                var averages = groupData.FirstOrDefault(r => string.Equals(r.Group, groups[i].ToString(), StringComparison.InvariantCultureIgnoreCase));
                var rows = dt.AsEnumerable().Where(t => string.Equals(t["profit_description"].ToString(), groups[i].ToString(), StringComparison.InvariantCultureIgnoreCase)).ToList();

                if (averages != null && rows.Count() > 0)
                {
                    if (averages.Guests > 0)
                    {
                        var groupAverage = Util.Round((decimal)(averages.TotalAmountAvg / averages.Guests), roundFactor);
                        rows[0]["grouped_average_amount"] = groupAverage;
                    }
                }
            }
        }

        /// <summary>
        /// The report runs only if PrepareReport returned true.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            if (PrepareReport(out var report, out var data))
            {
                ExecuteReport(report, data, true, null, true);
            }
        }

        /// <summary>
        /// Loads the custom report state and registers the currency label before the query runs. It
        /// returns false and stops if SelectDataTables fails. The averages and labels run
        /// afterwards because they read the filled table.
        /// </summary>
        protected override bool PrepareReport(out DevExpress.XtraReports.UI.XtraReport report, out DataSet data)
        {
            var dataSet = new ProfitCentersOverviewDataset();
            var r = new ProfitCentersOverviewReport();

            data = dataSet;
            report = r;

            cbCustomReports.LoadReportState(r);
            RegisterCurrencyLabel(r.xrlCurrency, true);

            ReportQueries queries = new ReportQueries();
            queries.Add(dataSet, "profitcenters_data", CreateQuery());

            if (!SelectDataTables(queries))
            {
                return false;
            }

            // Check if there is data to show visible elements in report
            if (dataSet.profitcenters_data.Where(p => p.profit_activity_description != TranslateReport(DefaultNoneReport)).Any())
            {
                // Detail is made visible only when at least one row has an activity other than the
                // translated None label. Otherwise it keeps the visibility the report class gives
                // it.
                r.Detail.Visible = true;
            }

            CalculateProfitCenterAverageAmount(dataSet, r);
            SetReportLayoutVariables(r);

            return true;
        }

        /// <summary>
        /// Uses the combo's value when it is not DBNull, otherwise the logged-in operator's
        /// criterion.
        /// </summary>
        private int GetVisibilityCriteriaId()
        {
            int visibilityCriteriaId = SafeConvert.ToInt32(Globals.Operator["visibility_criteria_id"]);

            if (this.cbVisibilityCriteria.DbValue != DBNull.Value)
                visibilityCriteriaId = SafeConvert.ToInt32(this.cbVisibilityCriteria.DbValue);

            return visibilityCriteriaId;
        }

        #region scheduled report

        string IScheduledReport.ReportName
        {
            get => ReportName;
            set => ReportName = value;
        }

        string IScheduledReport.ReportParameters
        {
            get => ReportParameters;
            set => ReportParameters = value;
        }

        void IScheduledReport.Print(string printer) => Print(printer);

        void IScheduledReport.SendByMail(QUAVORIX.SharedData.MailParameters.SmtpData smtp, System.Collections.Generic.List<string> mailRecipients) =>
            SendByMail(smtp, mailRecipients);

        void IScheduledReport.SendByMail(QUAVORIX.SharedData.MailParameters.SmtpData smtp, System.Collections.Generic.List<string> mailRecipients,
            ReportExportFormat format) => SendByMail(smtp, mailRecipients, format);

        void IScheduledReport.Save(string path, ReportExportFormat format) => Save(path, format);

        #region stimul

        public override Type MasterReportType => typeof(ProfitCentersOverviewReport);

        private void ProfitCentersOverviewForm_Shown(object sender, EventArgs e)
        {
            // After the form appears, the combo is set to the operator's own visibility criterion.
            this.cbVisibilityCriteria.DbValue = Convert.ToInt32(Globals.Operator["visibility_criteria_id"]);
        }

        #endregion
        #endregion scheduled report

    }
}
