/*
 * Builds and runs a points campaign report from the parameters on this form. When the form is
 * shown, the visibility combo is set to the operator's own criteria. Each change of that combo
 * refills the campaign, shop and operator lists under the chosen criteria. Start checks both
 * dates, then PrepareReport turns the dates, card number, visibility and checked IDs into one SQL
 * query and selects it into the dataset's "points_campaign" table. It then writes the header
 * labels and sets grouping on the report before ExecuteReport runs it.
 */
namespace Report.PointsManagement.Admin.Reports
{
    using System;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using Plugin.PointsManagement.Admin.Reports;
    using QUAVORIX.Admin;
    using QUAVORIX.Admin.Components;
    using QUAVORIX.DbHelper;
    using QUAVORIX.SharedData.DbData;
    using QUAVORIX.Translation;
    using QUAVORIX.Utilities;
    using DevExpress.XtraReports.UI;
    using System.Collections.Specialized;
    using System.Collections.Generic;
    using System.Linq;

    public partial class ReportParameterForm : QUAVORIX.Admin.Components.ReportParameterForm
    {
        public ReportParameterForm()
        {
            InitializeComponent();

            // alphanumeric sorting check lists
            clbShops.AlphanumericSort = true;
        }

        /// <summary>
        /// Gets the filters.
        /// </summary>
        /// <value>The filters.</value>
        private string filters
        {
            // The text starts with AND because CreatePointsCampaignQuery appends it after a WHERE
            // clause that already has conditions.
            get
            {
                // remove deleted transactions
                return "AND t.delete_operator_id IS NULL ";
            }
        }

        /// <summary>
        /// Prepares the report.
        /// </summary>
        /// <param name="report">The report.</param>
        /// <param name="data">The data.</param>
        protected override bool PrepareReport(out XtraReport report, out DataSet data)
        {
            // Both out parameters are assigned before any query runs, so they are set even when
            // false is returned; btnStart_Click only executes the report on true.
            PointsCampaignDataset pointsCampaignDataset = new PointsCampaignDataset();
            PointsCampaignReport pointsCampaignReport = new PointsCampaignReport();

            data = pointsCampaignDataset;
            report = pointsCampaignReport;

            ReportQueries queries = new ReportQueries();
            queries.Add(pointsCampaignDataset, "points_campaign", CreatePointsCampaignQuery());

            // If selecting the data fails, the method returns before any labels or grouping are
            // applied to the report.
            if (!this.SelectDataTables(queries))
                return false;

            SetReportLayoutVariables(pointsCampaignReport);
            SetGroupingAndVisibility(pointsCampaignReport);

            return true;
        }
        /// <summary>
        /// Checked adds a campaign group header and drops the campaign columns that the header now
        /// shows; unchecked removes that grouping.
        /// </summary>
        private void SetGroupingAndVisibility(PointsCampaignReport report)
        {
            if (chkGroupByCampaign.Checked)
            {
                report.AddCampaignHeaderGrouping();
                // In the detail table, index 1 is removed before index 0 so both indexes still
                // point at the original first two columns; removing 0 first would shift the old
                // column 2 into index 1 and remove it instead.
                RemoveColumnFromTable(report.xrtCampaignHeader, 0);
                RemoveColumnFromTable(report.xrtCampaignDetailTable, 1);
                RemoveColumnFromTable(report.xrtCampaignDetailTable, 0);
            }
            else
            {
                report.RemoveCampaignHeaderGrouping();
            }
        }

        private void SetReportLayoutVariables(PointsCampaignReport report)
        {
            // Without a form logo the report keeps whatever image its own layout has.
            if (this.ReportLogo != null)
                report.xpbLogo.Image = this.ReportLogo;

            report.xrlPrintedBy.Text = Trl.TL("Printed by {0} {1}", this.ReportLanguage, Globals.Operator["code"], Globals.Operator["description"]);

            // Campaigns are described by code and description, while shops and operators go
            // through GetCodesFromIDs, both falling back to a translated "All".
            report.xrlCampaigns.Text = GetCampaignLayoutValue();

            string shops = GetCodesFromIDs("shops", this.clbShops.GetSelectedItemsIDs(), Trl.TL("All", this.ReportLanguage), true);
            report.xrlShops.Text = shops;

            //Operators
            string operators = GetCodesFromIDs("operators", this.clbOperators.GetSelectedItemsIDs(), Trl.TL("All", this.ReportLanguage), true);
            report.xrlOperators.Text = operators;


            //Date range
            report.xrlDateRange.Text = string.Format(
                "{0} - {1}",
                edDateFrom.DateTime.ToString("d"),
                edDateTo.DateTime.ToString("d"));

            //Card Number Filter
            report.xrlCardFilter.Text = cbCardFilter.Description;

            // Uses the effective criteria, either the combo value or the operator's own, while the
            // next lookup always uses the operator's criteria, so the two labels can differ.
            DbDataRecord visibilityCriteria = Globals.SelectRecord(String.Format("select code, description from visibility_criteria where id = {0}", GetVisibilityCriteriaId()));
            report.xrlVisibilityCriteria.Text = string.Format("{0} {1}", visibilityCriteria["code"], visibilityCriteria["description"]);

            DbDataRecord operatorVisibilityCriteria = Globals.SelectRecord("SELECT * FROM visibility_criteria where id = " + Globals.Operator["visibility_criteria_id"]);

            report.xrlVisibility.Text = string.Format("{0} {1}", operatorVisibilityCriteria["code"], operatorVisibilityCriteria["description"]);
        }

        /// <summary>
        /// No checked campaigns gives the translated "All". Otherwise the IDs are joined into an IN
        /// list, for example checked IDs "3" and "7" give "IN (3,7)". The rows, ordered by
        /// description, become "code description" pairs joined with ", ".
        /// </summary>
        private string GetCampaignLayoutValue()
        {
            StringCollection campaignSelectedItems = this.clbCampaign.GetSelectedItemsIDs();
            if(campaignSelectedItems.Count == 0)
            {
                return Trl.TL("All", this.ReportLanguage);
            }
            string campaignFilterValues = string.Join(",", campaignSelectedItems.OfType<string>());

            string SQL = "SELECT code, description FROM point_campaigns WHERE id IN (" + campaignFilterValues + ") ORDER BY description";
            DataTable dt = Globals.SelectDataTable(SQL);

            List<string> strings = new List<string>();
            foreach (DataRow row in dt.Rows)
            {
                if(row["code"] == null || row["description"] == null)
                {
                    return null;
                }
                
                strings.Add(string.Format("{0} {1}", row["code"], row["description"]));

            }

            return string.Join(", ", strings);
        }
        /// <summary>
        /// Creates the points campaign query.
        /// </summary>
        private string CreatePointsCampaignQuery()
        {
            // Tables are joined through WHERE conditions: each trans_point_campaigns row links a
            // transaction, its campaign, the customer by card number, the operator and the shop.
            // Filters for card, bookkeeping date, visibility and the checked shop, operator and
            // campaign IDs follow. Rows are sorted by campaign description and then bookkeeping
            // date, which keeps each campaign's rows together for the optional campaign grouping.
            string SQL =
                "SELECT pc.code campaign_code, pc.description campaign_description, " +
                        "o.code operator_code, o.description  operator_description, " +
                        "c.code customer_code, c.description customer_description, " + 
                        "tpc.points_card_num, " +
                        "t.trans_date," +
                       "tpc.points_gained  points_gained," +
                       "tpc.points_spent   points_spent," +
                       "tpc.points_balance points_balance, " +
                        "t.id               trans_id, " +
                        "t.trans_num, " +
                        "shops.code         shop_code, " +
                        "shops.description  shop_description " +
                "from  point_campaigns        pc, " +
                        "customers              c, " +
                        "trans_point_campaigns  tpc, " +
                        "transactions       t, " +
                        "operators              o,  " +
                        "shops " +
                    "where t.id = tpc.transaction_id " +
                        "and c.card_num = tpc.points_card_num " +
                        "and pc.id = tpc.point_campaign_id " +
                        "and t.delete_operator_id is null " +
                        "and o.id = t.operator_id " +
                        "and shops.id = t.shop_id " +
                        GetCardNumberFilter() +
                        GetDateTimeFilters("t.bookkeeping_date") +
                        this.filters +
                        "!!ShopsFilter " + VisibilityAnalyser.GetShopIDMacroFromVisibility(this.GetVisibilityCriteriaId().ToString()) + " " +
                        SqlHelper.GetIdListSqlFilter("shops.id", this.clbShops.GetSelectedItemsIDs()) + " " +
                        SqlHelper.GetIdListSqlFilter("t.operator_id", this.clbOperators.GetSelectedItemsIDs()) + " " +
                        SqlHelper.GetIdListSqlFilter("pc.id", this.clbCampaign.GetSelectedItemsIDs()) + " " +
                "order by pc.description ASC, t.bookkeeping_date";

            return SQL;
        }

        /// <summary>
        /// The combo's Description is used as the card number. Single quotes are doubled, so a
        /// value O'1 becomes 'O''1' in the SQL. An empty description adds no card condition.
        /// </summary>
        private string GetCardNumberFilter()
        {
            string selectedCard = cbCardFilter.Description;

            if(!string.IsNullOrEmpty(selectedCard))
            {
                return String.Format("and c.card_num = '{0}' ", selectedCard.Replace("'", "''"));
            }
            return "";
        }

        /// <summary>
        /// With the default isFirstFilter false, a leading AND is added because the caller appends
        /// this after other conditions. The upper bound is cut to its date part, while the lower
        /// bound is passed as stored.
        /// </summary>
        private string GetDateTimeFilters(string bookkeepingDateField, bool isFirstFilter = false)
        {
            string filter = "";

            if (!isFirstFilter)
            {
                filter += " AND ";
            }

            filter +=
                 (bookkeepingDateField + " BETWEEN " + SqlHelper.ToChar(this.edDateFrom.DbValue) +
                 " AND " + SqlHelper.ToChar(Convert.ToDateTime(this.edDateTo.DbValue).Date) + " ");
            return filter;
        }

        /// <summary>
        /// Handles the Load event of the ReportParameterForm control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ReportParameterForm_Load(object sender, EventArgs e)
        {
            // Replaces the designer's fixed dates with a range from January 1 of the current year
            // to today.
            this.edDateFrom.DbValue = new DateTime(DateTime.Now.Year, 1, 1);
            this.edDateTo.DbValue = DateTime.Today;
        }

        /// <summary>
        /// Handles the EditValueChanged event of the cbVisibilityCriteria control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void cbVisibilityCriteria_EditValueChanged(object sender, EventArgs e)
        {
            // The macros are pointed at the chosen criteria only while the three lists refill.
            // They are then set back to the operator's own criteria, so later list fills use the
            // operator's visibility again.
            VisibilityAnalyser.RefreshVisibilityMacros(
                this.GetVisibilityCriteriaId().ToString(),
                QUAVORIX.Admin.Admin.ReadOnlyPricelevelIDs);
            clbCampaign.FillListBox();
            clbShops.FillListBox();
            clbOperators.FillListBox();

            VisibilityAnalyser.RefreshVisibilityMacros(
                Globals.Operator["visibility_criteria_id"].ToString(),
                QUAVORIX.Admin.Admin.ReadOnlyPricelevelIDs);
        }


        /// <summary>
        /// Handles the Shown event of the ReportParameterForm control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ReportParameterForm_Shown(object sender, EventArgs e)
        {
            // Starts the report at the operator's own visibility criteria.
            this.cbVisibilityCriteria.DbValue = Convert.ToInt32(Globals.Operator["visibility_criteria_id"]);

        }
        /// <summary>
        /// Gets the visibility criteria id.
        /// </summary>
        private int GetVisibilityCriteriaId()
        {
            // The operator's criteria is the fallback, and it is used only when the combo holds
            // DBNull.
            int visibilityCriteriaId = SafeConvert.ToInt32(Globals.Operator["visibility_criteria_id"]);
            if (this.cbVisibilityCriteria.DbValue != DBNull.Value)
                visibilityCriteriaId = SafeConvert.ToInt32(this.cbVisibilityCriteria.DbValue);

            return visibilityCriteriaId;
        }
        private void btnStart_Click(object sender, EventArgs e)
        {
            // If either date is empty, nothing happens and no message is shown.
            if (this.edDateFrom.DbValue == DBNull.Value || this.edDateTo.DbValue == DBNull.Value)
                return;

            XtraReport report;
            DataSet data;
            if (PrepareReport(out report, out data))
            {
                ExecuteReport(report, data, true, null, true);
            }
        }
    }
}
